/*
 * Handles the task-detail form's actions for choosing a traffic (workflow) team, reordering rule
 * stages, choosing resources and access users, enabling document-number fields, reacting to
 * resource duration edits and opening related-object details. Button click handlers pass control
 * to the Select methods. Those call search and helper objects, which fill DataSets passed by ref,
 * and the results are then bound to tree lists or written to the txtWF box. The methods share form
 * state: the oDsResources snapshot in oDsCopyTaskRes, the oDsOrderDuration cache, the team id in
 * txtWF.Tag and the ICalledFrom flag on the shared search object. Failures go into a message box
 * or, in event handlers, into the error log.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using DevExpress.Data.Filtering;

using Shared;
using WBSEnumerators = Shared.Enumerators.WorkBreakdown;
using Search;
using WSecurity;
using Utilities;
using Workflow;

namespace WorkBreakdown
{
    /// <summary>This class is to enter/update the task information for the task</summary> 
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Method to select traffic team for the task
        /// </summary>
        private void SelectWorkFlowTeam()
        {
            // Holds helper return codes. Get_WFTeam reports failure as a negative value, while
            // DocumentRelatedTaskHaveWF is treated as failed below 1 and is otherwise compared
            // with iTask_ID.
            int nRetVal = -1;
            // Stays -1 until a team id is read from txtWF.Tag. The value -1 is what sends the
            // single-task path through the blocking checks further down.
            int iWFID = -1;
            string sMsg = string.Empty;
            // When a team is chosen, Get_WFTeam puts it in the first row of the first table, with
            // WF_TEAM_ID and WF_TEAM_NAME columns.
            System.Data.DataSet ods = new System.Data.DataSet();
            // Set from IS_DOCUMENTTASK in inverted form: "1" passes false and "0" passes true. It
            // is passed by ref, so Get_WFTeam may change it.
            bool bDocumentOnly = false;
            // Filled by DocumentRelatedTaskHaveWF and read together with its return value.
            bool bIsDocTaskWithWF = false;
            {
                // The finally block resets ICalledFrom on every exit, including the early returns
                // and thrown messages below.
                try
                {
                    // A status value of 4 is treated as completed. Returning here happens before
                    // any helper object is created, so the finally block must check for null.
                    if (iTaskStatus == 4)
                    {
                        MessageBox.Show("Task is in completed status. You cannot perform this operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else
                    {
                        //--Creating for once per instance of the class
                        if (oWBSFunctions == null)
                            oWBSFunctions = new WBSFunctions(ref oTools);
                        if (oUtilWBSPublicTools == null)
                            oUtilWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
                        if (oWFCommenSearch == null)
                            oWFCommenSearch = new Workflow.CommonSearch(ref oTools);
                        if (ocWorkFlow == null)
                            ocWorkFlow = new cWorkFlow(ref oTools);
                        if (oSecurityCSecurity == null)
                            oSecurityCSecurity = new CSecurity(ref oTools);
                        // The multiple-update path skips all task-specific workflow checks. It
                        // writes the chosen team directly into txtWF and re-enables both buttons,
                        // whereas the single-task path goes through SetClearWorkflow.
                        if (bMultiple_Update)
                        {
                            //--Only Users those are having privilege to create/modify the object 
                            //--on which traffic team is going to be attached are the valid users
                            //--to which traffic team can be attched.To fulfil this criteria we will bring
                            //--only that traffic team which match the criteria defined above

                            //--Bring the traffic team's those are defined
                            //--for the "TSK" type of object and which are attachable to the task types of objects only
                            oWFCommenSearch.ICalledFrom = Workflow.CalledFrom.WBS;
                            // iWFID is still -1 here because txtWF.Tag is not read on this path.
                            // The form field bOnlyNonDocumentTasks is passed by ref, so the search
                            // can change it.
                            nRetVal = oWFCommenSearch.Get_WFTeam(ref ods, ref bOnlyNonDocumentTasks, ref sMsg, iWFID);
                            // A negative result carries its text in sMsg; the catch block shows
                            // that text to the user.
                            if (nRetVal < 0)
                                throw new Exception(sMsg);
                            // An empty result means no team was picked, so txtWF keeps whatever it
                            // showed before.
                            if (ods == null || ods.Tables.Count == 0 || ods.Tables[0].Rows.Count == 0)
                                return;
                            //--It means traffic team has been successefully selected
                            txtWF.Tag = ods.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                            // The Tag holds the team id and the Text holds the name; the
                            // single-task path later reads the id back from the Tag.
                            txtWF.Text = ods.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                            btnWFSelect.Enabled = true;
                            btnWFClear.Enabled = true;
                        }
                        else
                        {
                            //--Check that whether the task has any related objects WF or not
                            //--If any related object has WF attachment than you can not select WF in
                            //--parent task anymore
                            //--If task is doc. type of task then do not check the existance of doc
                            //--because doc task should not maintain the "WF" the doc task directly take the project
                            //--or module or MilestoneprojectWF only
                            if (oWBSFunctions.Task_Has_Objects(iTask_ID, WBSEnumerators.SelectedItem.Document) == 1)
                            {
                                // When a related document already has a workflow, select and clear
                                // are disabled, but the method keeps going and the checks below
                                // can still stop it.
                                if (oWBSFunctions.Documents_Has_WF(iTask_ID) == 1)
                                {
                                    btnWFSelect.Enabled = false;
                                    btnWFClear.Enabled = false;
                                }
                                // Results below 1 abort with sMsg. Any higher result is compared
                                // with iTask_ID below.
                                nRetVal = oUtilWBSPublicTools.DocumentRelatedTaskHaveWF(NucleusEnumerators.Nucleus_Objects.Task, iTask_ID, ref bIsDocTaskWithWF, ref sMsg);
                                if (nRetVal < 1)
                                    throw new Exception(sMsg);
                                //--If we are not providing any access right to object and it is dissconnected from
                                //--the task than user can pass iTask_ID as parameter(not this one)
                                if ((nRetVal > 1 && nRetVal != iTask_ID) && bIsDocTaskWithWF)
                                {
                                    btnWFSelect.Enabled = false;
                                    btnWFClear.Enabled = false;
                                }
                            }
                            //--Check whether task has workflow or not
                            if (oWBSFunctions.HasWorkflow(iTask_ID, true) == 1)
                                throw new Exception(oTools.GetMessage("Task got an active workflow, cannot change", 2100331, true));

                            //--Check wheteher the workflow selection has been done by the user
                            if (oWFCommenSearch != null)
                            {
                                oWFCommenSearch.ICalledFrom = Workflow.CalledFrom.WBS;
                            }
                            // Reads the team already on the form. A non-numeric Tag makes
                            // Convert.ToInt32 throw, and that error ends in the message box.
                            if (txtWF.Tag != null && txtWF.Tag.ToString() != "")
                                iWFID = Convert.ToInt32(txtWF.Tag);
                            //--W.r.t TrafficTeamV2.0
                            if (iWFID > 0)
                                sTskWF = "TSK";
                            // With no team chosen yet, three blocking checks run in order: the
                            // task's documents have a workflow (M_7739), a document-related task
                            // other than this one has a workflow (M_7738), and a linked task has a
                            // workflow (M_7740). Each check shows its message and returns before
                            // the search opens.
                            if (iWFID == -1)
                            {
                                if (oWBSFunctions.Documents_Has_WF(iTask_ID) == 1)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7739"),
                                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                nRetVal = oUtilWBSPublicTools.DocumentRelatedTaskHaveWF(NucleusEnumerators.Nucleus_Objects.Task, iTask_ID, ref bIsDocTaskWithWF, ref sMsg);
                                // On this path the return value is only compared with iTask_ID
                                // alongside the flag; it is not tested for the below-1 failure
                                // case.
                                if (bIsDocTaskWithWF && nRetVal != iTask_ID)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7738"),
                                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                if (oWBSFunctions.LinkedTaskHasWF(iTask_ID) == 1)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7740"),
                                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }

                            // If IS_DOCUMENTTASK is neither "1" nor "0", neither call runs and ods
                            // stays an empty DataSet. The method then stops at the empty check
                            // below, or at the throw before it if nRetVal is still negative from
                            // earlier steps.
                            if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                            {
                                bDocumentOnly = false;
                                nRetVal = oWFCommenSearch.Get_WFTeam(ref ods, ref bDocumentOnly, ref sMsg, iWFID);
                            }
                            else if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "0")
                            {
                                bDocumentOnly = true;
                                nRetVal = oWFCommenSearch.Get_WFTeam(ref ods, ref bDocumentOnly, ref sMsg, iWFID);
                            }

                            // Any negative result throws with the helper's message.
                            if (nRetVal < 0)
                                throw new Exception(sMsg);
                            if (ods == null || ods.Tables.Count == 0 || ods.Tables[0].Rows.Count == 0)
                                return;
                            //--It means traffic team has been successefully selected
                            SetClearWorkflow(ods.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), ods.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString(), 0);

                            //--If WF selected then Get user from WF team and display message
                            //--No need to show message for module and milestone as for them resources are not selected in new task dialog
                            if (txtWF.Text != "" && iOrder_ID > 0)
                            {
                                lblMsg.Text = WMsg.MsgManager.GetMessage("M_8085");
                                lblMsg.Visible = true;
                                Get_UsersFromWorkflow();

                                //--New Resource view addition 
                                if (txtWF.Tag != null && txtWF.Tag.ToString() != "")
                                    iWFID = Convert.ToInt32(txtWF.Tag);
                                //--W.r.t TrafficTeamV2.0
                                if (iWFID > 0)
                                    sTskWF = "TSK";
                                //Show WF details if any 
                                ShowWorkflow();
                            }
                        }
                    }

                }
                catch (Exception Ex)
                {
                    // Every failure in the method ends here as an exclamation box, including the
                    // thrown helper messages. Nothing is rethrown.
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                finally
                {
                    // Resetting to None stops the shared search object from keeping the WBS
                    // context for later callers. The null check is needed because the
                    // completed-status return can happen before the object exists.
                    if (oWFCommenSearch != null)
                    {
                        oWFCommenSearch.ICalledFrom = Workflow.CalledFrom.None;
                    }
                }
            }
        }

        /// <summary>
        /// Method to move rule stage up down in treeview
        /// </summary>
        /// <param name="sOperMode">to indentify operation mode.</param>
        private void MoveStageUpDown(string sOperMode)
        {
            // TryParse leaves 0 when SL_NO is empty or not numeric.
            int iCurSlNo = 0;
            int iNewSlNo = 0;
            System.Data.DataRow oDr = null; //Used to bind selected item's all values
            System.Data.DataRow[] oDrArray = null;

            try
            {
                // Only the first selected node is moved. Its Id is used as a row index into the
                // bound view, so the row read here belongs to oDsRules and the SL_NO written to
                // it below reaches the bound table.
                if (xtlRuleSet.Selection.Count > 0)
                    oDr = ((System.Data.DataView)xtlRuleSet.Selection[0].TreeList.DataSource)[Convert.ToInt32(xtlRuleSet.Selection[0].Id)].Row;
                // Nothing is selected, or the selected node maps to no row.
                if (oDr == null)
                    return;

                int.TryParse(oDr["SL_NO"].ToString(), out iCurSlNo);
                // "UP" lowers the serial number; any other mode string raises it.
                iNewSlNo = iCurSlNo;
                // Example: the selected row has SL_NO 3 and the mode is "UP". The row of the same
                // RULE_TYPE that is not marked 'D' and has SL_NO 2 is found; it gets 3 and the
                // selected row gets 2. At SL_NO 1 no row 0 exists, so nothing changes.
                if (sOperMode == "UP")
                {
                    //For descreasing serial number by 1
                    iNewSlNo = iNewSlNo - 1;
                    //Select next/previous value
                    oDrArray = oDsRules.Tables[0].Select("ROW_STATUS <> 'D' and RULE_TYPE=" + oDr["RULE_TYPE"].ToString() + " and SL_NO=" + iNewSlNo);
                    //Assign the value 
                    if (oDrArray.Length != 0)
                    {
                        // The two rows swap numbers, so no serial number is duplicated within the
                        // rule type.
                        oDrArray[0]["SL_NO"] = iCurSlNo;
                        oDr["SL_NO"] = iNewSlNo;
                    }
                }
                else
                {
                    //For incrasing serial number by 1
                    iNewSlNo = iNewSlNo + 1;
                    //Select next/previous value
                    oDrArray = oDsRules.Tables[0].Select("ROW_STATUS <> 'D' and RULE_TYPE=" + oDr["RULE_TYPE"].ToString() + " and SL_NO=" + iNewSlNo);
                    //Assign the value 
                    if (oDrArray.Length != 0)
                    {
                        // Mirror of the "UP" case. Example: from 3 the row with 4 becomes 3 and
                        // the selected row becomes 4; at the last number no match exists and both
                        // stay put.
                        oDrArray[0]["SL_NO"] = iCurSlNo;
                        oDr["SL_NO"] = iNewSlNo;
                    }
                }
                // AcceptChanges marks the swapped rows as Unchanged in the DataSet's change
                // tracking. ROW_STATUS is not touched by this method.
                oDsRules.AcceptChanges();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                oDrArray = null;
                oDr = null;
            }
        }

        /// <summary>
        /// Method to select task resources from workflow/static organization/mom base model.
        /// </summary>
        private void SelectResources()
        {
            // Holds helper return codes; 1 means success.
            int result = -1;
            string strMessage = "";
            string sDate = string.Empty;

            // Every exit, including the early returns, still runs CalculateBudgettedDuration in
            // the finally block.
            try
            {
                //For getting the current time 
                if (oWBSFunctions.GetDate(ref sDate, ref strMessage) != 1)
                    throw new Exception(strMessage);

                // A new search object is built for each call. It shares oTools by ref.
                Search.CommomSearch oCommomSearch = new CommomSearch(ref oTools);
                // Fills oDsResources by ref with users for this task and order as a Tsk object.
                // Any result other than 1 throws strMessage.
                result = oCommomSearch.Get_SelectUsers(iTask_ID, iOrder_ID, Shared.Enumerators.ObjectType.Tsk, false, ref oDsResources, ref strMessage);
                if (result != 1) throw new Exception(strMessage);

                // Returning here happens before BeginUpdate, so the tree list is never left in
                // update mode by this path.
                if (oDsResources == null || oDsResources.Tables.Count == 0)
                    return;

                // The order-level duration table is loaded once, the first time it is missing or
                // has no tables, and reused afterwards.
                if (oDsOrderDuration == null || oDsOrderDuration.Tables.Count==0)
                {
                    CollectOrderResourceDurationDetails(ref strMessage);
                }

                // The data source is cleared, then updates are suspended so the tree list redraws
                // only once, at EndUpdate near the end.
                xtlTaskResources.DataSource = null;
                xtlTaskResources.BeginUpdate();
                // Rows marked 'D' stay in the table, but the bound view hides them.
                oDsResources.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                xtlTaskResources.KeyFieldName = "LOGIN_NAMe";
                xtlTaskResources.DataSource = oDsResources.Tables[0].DefaultView;

                // Missing task-side columns are added so the stamping below can write to them.
                // DURATION and A_DURATION are Decimal, so the "0.00" strings are converted on
                // assignment.
                if (oDsResources != null && oDsResources.Tables.Count > 0)
                {
                    if (!oDsResources.Tables[0].Columns.Contains("TASK_ID"))
                        oDsResources.Tables[0].Columns.Add("TASK_ID", typeof(System.Int32));
                    if (!oDsResources.Tables[0].Columns.Contains("TASK_REVNO"))
                        oDsResources.Tables[0].Columns.Add("TASK_REVNO", typeof(System.Int32));
                    if (!oDsResources.Tables[0].Columns.Contains("DURATION"))
                        oDsResources.Tables[0].Columns.Add("DURATION", typeof(System.Decimal));
                    if (!oDsResources.Tables[0].Columns.Contains("LAST_EDITED_BY"))
                        oDsResources.Tables[0].Columns.Add("LAST_EDITED_BY", typeof(System.String));
                    if (!oDsResources.Tables[0].Columns.Contains("LAST_EDITED_ON"))
                        oDsResources.Tables[0].Columns.Add("LAST_EDITED_ON", typeof(System.DateTime));
                    if (!oDsResources.Tables[0].Columns.Contains("POSITION_CODE"))
                        oDsResources.Tables[0].Columns.Add("POSITION_CODE", typeof(System.String));
                    if (!oDsResources.Tables[0].Columns.Contains("POSITION_NAME"))
                        oDsResources.Tables[0].Columns.Add("POSITION_NAME", typeof(System.String));
                    if (!oDsResources.Tables[0].Columns.Contains("A_DURATION"))
                        oDsResources.Tables[0].Columns.Add("A_DURATION", typeof(System.Decimal));

                    // Only rows whose ROW_STATUS is "A" are stamped; rows with any other status
                    // keep their loaded values.
                    if (oDsResources.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow oDr in oDsResources.Tables[0].Rows)
                        {
                            if (oDr["ROW_STATUS"].ToString() == "A")
                            {
                                oDr["DURATION"] = "0.00";
                                // A task that has not been saved yet (iTask_ID 0 or less) gets -1
                                // as its TASK_ID.
                                oDr["TASK_ID"] = iTask_ID > 0 ? iTask_ID : -1;
                                oDr["TASK_REVNO"] = iTaskRevNo;

                                if (oDr["DURATION"] == null || oDr["DURATION"].ToString() == "")
                                    oDr["DURATION"] = 0;

                                oDr["LAST_EDITED_BY"] = oTools.LoginName;
                                // sDate is a string stored in a DateTime column, so DataColumn
                                // converts it. A string it cannot convert throws, and that error
                                // ends in the message box.
                                oDr["LAST_EDITED_ON"] = sDate;

                                // A_DURATION comes from the order table row with the same
                                // LOGIN_NAME, escaped with CompileSQL. A login with no such row
                                // gets 0.00. If the order table is empty, A_DURATION stays DBNull.
                                if (oDsOrderDuration != null &&
                                    oDsOrderDuration.Tables.Count > 0 &&
                                    oDsOrderDuration.Tables[0].Rows.Count > 0)
                                {
                                    DataRow[] drs = oDsOrderDuration.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(oDr["LOGIN_NAME"].ToString()) + "'");
                                    if (drs.Length > 0)
                                    {
                                        oDr["A_DURATION"] = drs[0]["A_DURATION"];
                                    }
                                    else
                                        oDr["A_DURATION"] = "0.00";
                                }
                                oDr["DURATION"] = "0.00";
                            }

                        }
                    }
                    else
                    {
                        // An empty user list also clears the group details, so no group durations
                        // remain from an earlier selection.
                        if (oDsResGrpDetails != null && oDsResGrpDetails.Tables.Count > 0)
                            oDsResGrpDetails.Tables[0].Clear();
                    }
                }
                // Commits the stamps in DataSet change tracking; ROW_STATUS keeps its "A" value.
                oDsResources.AcceptChanges();

                // Defaults to -1 when the genealogy key is blank. If the key is present but not
                // numeric, TryParse sets it to 0.
                int iGeno = -1;
                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null &&
                    GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim() != "")
                {
                    int.TryParse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim(), out iGeno);
                }

                string sFunctionResponse = string.Empty;
                WBSTools oWBSTools = new WBSTools(ref oTools);
                //here we are calling this method to find order level resource durations
                if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                {
                    result = oWBSTools.Get_Task_Users_DurationNew(iOrder_ID, iTask_ID, ref oDsResources, ref oDsResGrpDetails, iGeno, true, ref sFunctionResponse);
                }
                else
                {
                    result = oWBSTools.Get_Task_Users_DurationNew(iOrder_ID, iTask_ID, ref oDsResources, ref oDsResGrpDetails, 0, false, ref sFunctionResponse);
                }
                // The snapshot is taken right after the duration call and before its result is
                // checked. The CellValueChanged handler compares later edits against this copy.
                oDsCopyTaskRes = oDsResources.Copy();
                // A failing result with an empty message is not treated as an error, and execution
                // goes on to EndUpdate.
                if (result != 1)
                {
                    if (sFunctionResponse.Length > 0)
                    {
                        throw new Exception(sFunctionResponse);
                    }
                }
                oDsResources.AcceptChanges();

                xtlTaskResources.EndUpdate();
            }
            catch (Exception cException)
            {
                // An empty message shows no box.
                if (cException.Message.Length > 0)
                    MessageBox.Show(cException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                CalculateBudgettedDuration();
            }
        }

        /// <summary>
        /// Method to select users from central repository can be associated with task.
        /// from organization structure/MOM base model.
        /// </summary>
        private void SelectTaskAccessUsers()
        {
            // Holds the helper's return code; 1 means success.
            int iNumRow = -1;
            // Counts the rows stamped as "A". The current user is added only if this count is
            // above zero.
            int iCount = 0;
            string sMessage = "";
            string sDate = string.Empty;

            try
            {
                if (oWBSFunctions.GetDate(ref sDate, ref sMessage) != 1)
                    throw new Exception(sMessage);

                // Fills oDsTaskAccessUsers by ref with candidate users for this order and WBS id.
                iNumRow = oWBSFunctions.Get_SelectUsers(iOrder_ID, iWBS_ID, ref oDsTaskAccessUsers, ref sMessage);
                if (iNumRow != 1)
                    throw new Exception(sMessage);
                if (oDsTaskAccessUsers == null || oDsTaskAccessUsers.Tables.Count == 0)
                    return;

                xtlTaskAccessUsers.BeginUpdate();
                // Rows marked 'D' are hidden from view but kept in the table.
                oDsTaskAccessUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                xtlTaskAccessUsers.KeyFieldName = "LOGIN_NAMe";
                xtlTaskAccessUsers.DataSource = oDsTaskAccessUsers.Tables[0];

                // Columns are added and stamping happens only when the returned table has rows.
                if (oDsTaskAccessUsers != null && oDsTaskAccessUsers.Tables.Count > 0 && oDsTaskAccessUsers.Tables[0].Rows.Count > 0)
                {
                    //--Adding those columns in user's dataset which are not their 
                    //--in there structure .This is being done because these 
                    //--columns are their in task_access_user table only
                    if (!oDsTaskAccessUsers.Tables[0].Columns.Contains("TASK_ID"))
                        oDsTaskAccessUsers.Tables[0].Columns.Add("TASK_ID", typeof(System.Int32));
                    if (!oDsTaskAccessUsers.Tables[0].Columns.Contains("TASK_REVNO"))
                        oDsTaskAccessUsers.Tables[0].Columns.Add("TASK_REVNO", typeof(System.Int32));
                    if (!oDsTaskAccessUsers.Tables[0].Columns.Contains("LAST_EDITED_BY"))
                        oDsTaskAccessUsers.Tables[0].Columns.Add("LAST_EDITED_BY", typeof(System.String));
                    if (!oDsTaskAccessUsers.Tables[0].Columns.Contains("LAST_EDITED_ON"))
                        oDsTaskAccessUsers.Tables[0].Columns.Add("LAST_EDITED_ON", typeof(System.DateTime));

                    foreach (System.Data.DataRow oDr in oDsTaskAccessUsers.Tables[0].Rows)
                    {
                        // Only "A" rows get the task id, revision and edit stamps. A TASK_ID of -1
                        // stands for a task that has not been saved.
                        if (oDr["ROW_STATUS"].ToString() == "A")
                        {
                            oDr["TASK_ID"] = iTask_ID > 0 ? iTask_ID : -1;
                            oDr["TASK_REVNO"] = iTaskRevNo;

                            oDr["LAST_EDITED_BY"] = oTools.LoginName;
                            oDr["LAST_EDITED_ON"] = sDate;
                            iCount++;
                        }
                    }
                    // Commits the stamped rows before the current user can be added.
                    oDsTaskAccessUsers.AcceptChanges();

                    if (iCount > 0)
                    {
                        // Apostrophes are doubled inside the filter literal, so a login containing
                        // one still matches exactly. A null login name is searched as an empty
                        // string.
                        System.Data.DataRow[] oDr = oDsTaskAccessUsers.Tables[0].Select("LOGIN_NAME='" + (oTools.LoginName ?? "").Replace("'", "''") + "'");
                        if (oDr.Length == 0)
                        {
                            // The signed-in user is added as an "A" row whenever the selection is
                            // non-empty and does not already include them. This row is not counted
                            // in iCount.
                            System.Data.DataRow oDr1 = oDsTaskAccessUsers.Tables[0].NewRow();
                            oDr1["TASK_ID"] = iTask_ID > 0 ? iTask_ID : -1;
                            oDr1["LOGIN_NAME"] = oTools.LoginName;
                            oDr1["USER_NAME"] = oTools.UserName;
                            oDr1["LAST_EDITED_BY"] = oTools.LoginName;
                            oDr1["LAST_EDITED_ON"] = sDate;
                            oDr1["TASK_REVNO"] = iTaskRevNo;
                            oDr1["ROW_STATUS"] = "A";
                            oDsTaskAccessUsers.Tables[0].Rows.Add(oDr1);
                        }
                    }
                }
                // Commits the added current-user row as well.
                oDsTaskAccessUsers.AcceptChanges();
                xtlTaskAccessUsers.EndUpdate();
            }
            catch (Exception cException)
            {
                // Errors are shown to the user; this method has no finally block.
                MessageBox.Show(cException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Enables the document number fields depending on whether the task is a document task
        /// </summary>
        private void CheckChange()
        {
            try
            {
                // For document tasks, the client and vendor numbers are always enabled, and DOC_NO
                // is enabled only while it is empty. SHEET_NO is enabled only once DOC_NO has a
                // value. Example: an empty DOC_NO enables DOC_NO and disables SHEET_NO. For other
                // tasks only SHEET_NO is changed (disabled).
                if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                {
                    SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length == 0)
                        SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length == 0)
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    if (GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length == 0)
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                    {
                        SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    }
                    else
                    {
                        SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                }
                else
                {
                    // Every exception is swallowed. If GetValue returned null, Trim would throw
                    // and the remaining SetValue calls would be skipped without notice.
                    SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Method to select task genealogy
        /// </summary>
        private void btnTaskGeno_Click(object sender, System.EventArgs e)
        {
            //--Calling routine for selecting the task genealogy
            SelectTaskGenealogy();
        }

        /// <summary>
        /// Select workflow for the task
        /// </summary>
        private void btnWFTeam_Click(object sender, System.EventArgs e)
        {
            // The completed-status check for this action is inside SelectWorkFlowTeam itself.
            SelectWorkFlowTeam();
        }

        /// <summary>
        /// Method to select users who can interact with this task
        /// </summary>
        private void btnResources_Click(object sender, System.EventArgs e)
        {
            // The completed-status check (status 4) is done here because SelectResources has no
            // check of its own.
            if (iTaskStatus == 4)
            {
                MessageBox.Show("Task is in completed status. You cannot perform this operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
                SelectResources();
        }

        /// <summary>
        /// Method to select users who can access this task
        /// </summary>
        private void btnAccessUsers_Click(object sender, System.EventArgs e)
        {
            // Same guard as for resources; SelectTaskAccessUsers does not check status itself.
            if (iTaskStatus == 4)
            {
                MessageBox.Show("Task is in completed status. You cannot perform this operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
                SelectTaskAccessUsers();
        }

        /// <summary>
        /// Method to select risk check list applicable to this task
        /// </summary>
        private void btnChecklist_Click(object sender, System.EventArgs e)
        {
            SelectChecklist();
        }

        /// <summary>
        /// Method to select specified Doc. Origin
        /// </summary>
        private void btnDocOrgin_Click(object sender, System.EventArgs e)
        {
            SelectDocOrgin();
        }

        /// <summary>
        /// Method to select specified Appr. Req. Code
        /// </summary>
        private void btnApprReq_Click(object sender, System.EventArgs e)
        {
            SelectApprReqCode();
        }

        /// <summary>
        /// Method to select specified Orgin Name
        /// </summary>
        private void btnOrginName_Click(object sender, System.EventArgs e)
        {
            SelectOrginName();
        }

        /// <summary>
        /// Method to recalculate budget duration.
        /// </summary>
        private void xtlTaskResources_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            try
            {
                // An edited row loaded with status "O" is marked "U"; rows with other statuses,
                // such as "A", keep theirs.
                if ((xtlTaskResources.Selection.Count > 0) && (xtlTaskResources.Selection[0]["ROW_STATUS"].ToString() == "O"))
                    xtlTaskResources.Selection[0]["ROW_STATUS"] = "U";

                // Posts the pending editor value to the row before totals are recalculated and
                // before DURATION is read below.
                xtlTaskResources.EndCurrentEdit();

                CalculateBudgettedDuration();
                // Nothing here checks that the selection is non-empty; if it is empty, this line
                // throws and the catch logs the error.
                DevExpress.XtraTreeList.Nodes.TreeListNode oTlNode = xtlTaskResources.Selection[0];
                float nPrevDuration = 0;
                float nCurDuration = 0;

                // A DURATION that cannot be parsed is read as 0.
                float.TryParse((oTlNode["DURATION"]).ToString(), out nCurDuration);

                if (oDsCopyTaskRes != null && oDsCopyTaskRes.Tables.Count > 0 && oDsCopyTaskRes.Tables[0].Rows.Count > 0)
                {
                    // The edited login is looked up in the snapshot taken in SelectResources. If
                    // it is absent there, tmpRow[0] throws and the error is logged.
                    System.Data.DataRow[] tmpRow = oDsCopyTaskRes.Tables[0].Select("LOGIN_NAME ='" + (oTlNode["LOGIN_NAME"]).ToString().Replace("'", "''") + "'");
                    float.TryParse(tmpRow[0]["DURATION"].ToString(), out nPrevDuration);
                    // Only a real change updates the snapshot and recalculates the group
                    // durations. Example: snapshot 4 edited to 6.5 stores 6.5 and passes that row
                    // on; editing back to the same value does nothing.
                    if (nPrevDuration != nCurDuration)
                    {
                        tmpRow[0]["DURATION"] = nCurDuration;
                        oDsCopyTaskRes.AcceptChanges();
                        RecalculateUserGrpDuration(tmpRow);
                    }
                }
            }
            catch (Exception cException)
            {
                try
                {
                    // Errors in this handler are logged, not shown. A failure of the logging
                    // itself is ignored.
                    oTools.ErrorLog(cException.Message, cException.ToString(), "xtlTaskResources_CellValueChanged", "", "wbs");
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Method to display corresponding document detail
        /// </summary>
        private void cmnuShowDetails_Click(object sender, System.EventArgs e)
        {
            try
            {
                // What happens depends on the active tab: the related-items tab works on the
                // document grid, and the correspondence tab on the correspondence grid.
                if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                {
                    //Code modified for getting object type , if doc grid view then get the information for creation of objects 
                    GridView gvGridDoc = gdcDoc.FocusedView as GridView;

                    // Stops when nothing is focused, nothing is selected, or the first selected
                    // handle is negative. If the focused view is not a GridView, gvGridDoc is null
                    // and the resulting exception is logged.
                    if ((gvGridDoc.FocusedValue == null) || (gvGridDoc.FocusedValue != null && gvGridDoc.SelectedRowsCount < 1) || gvGridDoc.GetSelectedRows()[0] < 0)
                    {
                        MessageBox.Show("Please select at least one object.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (gvGridDoc.FocusedValue != null)
                    {
                        //--Can show only one document/correspondence details in one time
                        if (gvGridDoc.SelectedRowsCount > 1)
                        {
                            MessageBox.Show("Please select only one document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        if (gvGridDoc.SelectedRowsCount == 1)
                        {
                            DataRow oDr = null;
                            oDr = gvGridDoc.GetDataRow(gvGridDoc.GetSelectedRows()[0]);
                        }
                    }

                    // ObjectDetails receives only the document object type and null.
                    ObjectDetails(WBSEnumerators.ObjectType.Document, null);
                }
                else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                {
                    //--If correspondance doesnot exist than throw error message
                    if (gvCorrespondence.RowCount <= 0)
                    {
                        MessageBox.Show("Correspondence does not exist for this task", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    //--Condition for minimum one correspondence must be selected to proceed
                    if (gvCorrespondence.GetSelectedRows()[0] < 0)
                    {
                        MessageBox.Show("Please select a correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // The single-selection checks run only in Update and View modes; other modes
                    // go straight to ObjectDetails.
                    if (eOperationMode == OperationMode.Update || eOperationMode == OperationMode.View)
                    {

                        GridView gvGridCorr = gdcCorrespondence.FocusedView as GridView;
                        int iSelectedRowsCount = gvGridCorr.SelectedRowsCount;
                        //--Can show only one document/correspondence details in one time
                        if (xtlCorrespondance.Selection.Count > 1)
                        {
                            MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        // Both the correspondence grid and the focused view of its grid control
                        // must have a focused value.
                        if (gvCorrespondence.FocusedValue == null || gvGridCorr.FocusedValue == null)
                        {
                            MessageBox.Show("Please select a correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        if (gvGridCorr.FocusedValue != null && gvGridCorr.SelectedRowsCount < 1)
                        {
                            MessageBox.Show("Please select at least one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        if (gvGridCorr.FocusedValue != null && gvGridCorr.SelectedRowsCount > 1)
                        {
                            MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }

                    ObjectDetails(WBSEnumerators.ObjectType.Correspondence, null);
                    // Grid groups are expanded again after the details call.
                    gvCorrespondence.ExpandAllGroups();
                }
            }
            catch (Exception cException)
            {
                //To get assembly name and method for error log purpose
                string sNameSpace = Assembly.GetExecutingAssembly().GetName().Name;
                string sMethodname = MethodBase.GetCurrentMethod().Name;

                try
                {
                    // Here the full exception text goes first and the message second, the reverse
                    // of the order used in the resource edit handler. A failure of the logging
                    // itself is ignored.
                    oTools.ErrorLog(cException.ToString(), cException.Message, sMethodname, this.Name, sNameSpace);
                }
                catch
                {
                }
            }
        }
    }
}
