/*
 * Handles a navigation-bar link click that updates the approval status code of the tasks selected
 * in the task grid, and takes one of two paths depending on how many rows are selected. With
 * several rows, every row must share one status, each document task is checked against its status
 * rules, and accepted rows go into DsToValidate and the comma list sTaskIds. A document query then
 * checks customer-validation permission, lets the user drop refused tasks, and opens
 * frmMultipleCustumerWS. With one row, the task is checked for route sub type, status, held state
 * and rights, then the customer-validation right is worked out before the workspace is shown
 * through DocumentTools and CWTools, with the grid refreshed afterwards. Any thrown exception ends
 * in one warning box, and sWhereCondition is always cleared on exit.
 */
using System;
using System.Data;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraGrid;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.SqlClient;
using Utilities;
using DevExpress.Data;
using WMsg;
namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : System.Windows.Forms.Form, ITaskworkspace
    {
        /// <summary>
        /// Runs when the update-approval-code link is clicked. Every refusal shows a message and
        /// returns at once, so nothing is opened or saved for a selection that fails any check.
        /// </summary>
        private void monbiUpdateAppCode_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMsg = "";
            GridView oGdv = null;
            DataRow r = null;
            int nRoutingID = 0;
            int nTaskID = -1;
            int nWBSID = -1;
            int iRoute_sub_type = -1, iCnt = -1;
            DataSet oDs = new DataSet();
            int iRetCode = -1;
            // Declared with a fixed size of 100 and not read anywhere in this handler.
            int[] iArrRows = new int[100];
            DataSet oDsRetrieveIDs;
            // Used only in the single-task transmittal branch for the ValidateCustomer check on
            // the task's object details.
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            bool bCanUserUpdate = false;

            try
            {
                string[] strSQLS;
                System.Data.DataSet oDsToValidate = new System.Data.DataSet();
                string sTaskIds = string.Empty;
                System.Data.DataSet DsToValidate = new System.Data.DataSet();
                System.Data.DataRow dr = null;
                int iFirstOrder_id = 0;
                oGdv = (GridView)grdTasks.FocusedView;
                System.Data.DataSet Ds_Tasks = new System.Data.DataSet();
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                // Fills Ds_Tasks by reference from the focused grid view. Both paths read columns
                // such as STATUS, TASK_ID, ORDER_ID, ROUTING_ID and APP_STATUS_CODE from its first
                // table.
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView, "OBJECT_ID", ref Ds_Tasks, "");
                // Called before any validation, so it runs even when the selection is later
                // refused.
                CheckAndUpdateReadStatus();
 
                
                // More than one selected row takes the bulk path. Exactly one row takes the
                // single-task path. No table or zero rows matches neither branch, so the handler
                // does nothing except clear sWhereCondition in finally.
                if (Ds_Tasks != null && Ds_Tasks.Tables.Count > 0 && Ds_Tasks.Tables[0].Rows.Count > 1)
                {
                    // DsToValidate holds one row per accepted task with only its routing keys.
                    // This is the set later handed to frmMultipleCustumerWS.
                    DsToValidate.Tables.Add();
                    DsToValidate.Tables[0].Columns.Add("ROUTING_ID", typeof(int));
                    DsToValidate.Tables[0].Columns.Add("ROUTING_SUB_ID", typeof(int));
                    DsToValidate.Tables[0].Columns.Add("TASK_ID", typeof(int));
                    int iTskStatusPrevious = -1;
                    int iTskStatusCurrent = -1;
                    bool bIsActive = false;
                    // Created once and reused for every row in the loop below.
                    Workflow.cWorkFlow oWork = new Workflow.cWorkFlow(ref oTools);
                    WSecurity.CSecurity oSec = new WSecurity.CSecurity(ref oTools);
                    int iWBSId = -1;
                    int iTaskId = -1;
                    int iRowCntr = -1;
                    // Rows whose IS_DOCUMENTTASK is not 1 are neither checked nor added. Document
                    // tasks with status 4, or with status 3 that are not external, are also
                    // skipped without a message.
                    foreach (DataRow row in Ds_Tasks.Tables[0].Rows)
                    {
                        // iRowCntr starts at -1, so the first row gets index 0.
                        iRowCntr++;
                        int.TryParse(row["STATUS"].ToString(), out iTskStatusCurrent);
                        // The first row always differs from the initial -1, but index 0 lets it
                        // pass. For example, statuses 3, 3, 5 pass the first two rows, and the
                        // third row shows M_3341 and stops the whole update.
                        if (iTskStatusCurrent != iTskStatusPrevious)
                        {
                            if (iRowCntr > 0)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_3341"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        iTskStatusPrevious = iTskStatusCurrent;
                        // int.Parse throws on an empty or non-numeric IS_DOCUMENTTASK. The catch
                        // block then shows the exception message.
                        if (int.Parse(row["IS_DOCUMENTTASK"].ToString()) == 1)
                        {
                            if (iTskStatusCurrent == 3)
                            {
                                // The empty-string test comes first because int.Parse would throw
                                // on an empty IS_EXTERNAL.
                                if (row["IS_EXTERNAL"].ToString() != "" && int.Parse(row["IS_EXTERNAL"].ToString()) == 1)
                                {
                                    int.TryParse(row["TASK_ID"].ToString(), out iTaskId);
                                    string sErr = string.Empty;
                                    // Asks the workflow whether the current user is in an active
                                    // stage of this task. Any error text it returns is shown and
                                    // stops the update before the active flag is looked at.
                                    oWork.CurrUsrInActStage(iTaskId, "TSK", ref bIsActive, ref sErr);
                                    if (sErr.Trim().Length > 0)
                                    {
                                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }
                                    if (bIsActive == false)
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_4518"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }
                                    // The first accepted task also fixes iFirstOrder_id, which is
                                    // later passed to the dialog as OrderID. Later tasks are only
                                    // appended, so a selection of tasks 12 and 15 gives "12,15".
                                    if (sTaskIds == string.Empty)
                                    {
                                        sTaskIds = row["TASK_ID"].ToString();
                                        iFirstOrder_id = int.Parse(row["ORDER_ID"].ToString());
                                    }
                                    else
                                        sTaskIds = sTaskIds + ',' + row["TASK_ID"].ToString();
                                    dr = DsToValidate.Tables[0].NewRow();
                                    dr["ROUTING_ID"] = row["ROUTING_ID"];
                                    dr["ROUTING_SUB_ID"] = row["ROUTING_SUB_ID"];
                                    dr["TASK_ID"] = row["TASK_ID"];
                                    DsToValidate.Tables[0].Rows.Add(dr);
                                }
                            }
                            else if (iTskStatusCurrent != 4)
                            {
                                string sErr = string.Empty;
                                if (row["APP_STATUS_CODE"].ToString().Trim().Length > 0)
                                {
                                    int.TryParse(row["TASK_ID"].ToString(), out iTaskId);
                                    sErr = string.Empty;
                                    // sErr is reused for both security calls, and only the message
                                    // of the failing call is shown.
                                    bool bStatus = oSec.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Task, iTaskId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref sErr);
                                    if (!bStatus)
                                    {
                                        MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        return;
                                    }

                                    int.TryParse(row["WBS_ID"].ToString(), out iWBSId);
                                    bStatus = oSec.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Project, iWBSId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref sErr);
                                    if (!bStatus)
                                    {
                                        MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        return;
                                    }

                                    if (row["APP_STATUS_CODE"].ToString().Trim().Length > 0)
                                    {
                                        if (sTaskIds == string.Empty)
                                        {
                                            sTaskIds = row["TASK_ID"].ToString();
                                            iFirstOrder_id = int.Parse(row["ORDER_ID"].ToString());
                                        }
                                        else
                                            sTaskIds = sTaskIds + ',' + row["TASK_ID"].ToString();
                                        dr = DsToValidate.Tables[0].NewRow();
                                        dr["ROUTING_ID"] = row["ROUTING_ID"];
                                        dr["ROUTING_SUB_ID"] = row["ROUTING_SUB_ID"];
                                        dr["TASK_ID"] = row["TASK_ID"];
                                        DsToValidate.Tables[0].Rows.Add(dr);
                                    }
                                    else
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_165"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }
                                }
                                else
                                {
                                    // M_9314 is shown when the document task has no approval
                                    // status code.
                                    MessageBox.Show(MsgManager.GetMessage("M_9314"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }

                        }
                    }
                    // Commits the added rows so later Delete calls mark them as deleted instead of
                    // removing them outright.
                    DsToValidate.AcceptChanges();

                    iRetCode = -1;
                    bool isValidateCustomerAllowed = false;
                    string strWhere = string.Empty;
                    string strErr = string.Empty;
                    string[] strSQL = new string[1];
                    DataSet oDataSet = new DataSet();

                    // Empty means no row passed validation, which ends with M_165.
                    if (sTaskIds != string.Empty)
                    {
                        // The query covers every selected task, not only the accepted ones.
                        // Field<int> requires TASK_ID to be a non-null int column, or it throws
                        // into the catch block.
                        strWhere = string.Join<int>(",", Ds_Tasks.Tables[0].AsEnumerable().Select<DataRow, int>(oTaskRow => oTaskRow.Field<int>("TASK_ID")));
                        // Lists each task's linked documents (link type 0, object type 0) with
                        // document number and genealogy, sorted by task and then by object.
                        strSQL[0] = "*,SELECT WO.OBJECT_ID,WD.TASK_ID, WD.TASK_NAME,DI.DOC_NO,GL.GENEALOGY_STRING " +
                                 " FROM WBS_DETAILS WD INNER JOIN WBS_OBJECTS WO ON WD.TASK_ID=WO.TASK_ID AND WO.LINK_TYPE=0 AND WO.OBJECT_TYPE=0" +
                                 "  INNER JOIN DOC_INFO DI ON DI.IDOC_ID =WO.OBJECT_ID INNER JOIN GENEALOGY GL ON DI.GENO_KEY=GL.GENO_KEY " +
                                 " WHERE WD.TASK_ID IN (" + strWhere + ") ORDER BY WD.TASK_ID,WO.OBJECT_ID";
                        // If the query fails, strErr is thrown and shown by the catch block.
                        iRetCode = oTools.GetData(oTools.Native, strSQL, ref oDataSet, ref strErr);
                        if (iRetCode != 1)
                            throw (new Exception(strErr));

                        if (oSec == null)
                            oSec = new WSecurity.CSecurity(ref oTools);

                        // This overload takes the document set by reference. The code below reads
                        // OBJECT_PERMISSION and SEC_MESSAGE from it to find which documents were
                        // refused.
                        bool chkPermission = oSec.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.None, ref oDataSet, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ValidateCustomer);
                        if (chkPermission)
                        {
                            isValidateCustomerAllowed = true;
                        }
                        else
                        {
                            isValidateCustomerAllowed = false;
                        }
                        if (!isValidateCustomerAllowed)
                        {
                            // When permission is denied but the result has no OBJECT_PERMISSION
                            // column, or has no rows, there are no details to show: M_166 is shown
                            // and the update is refused, as when no row is marked refused.
                            if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0 && oDataSet.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                            {
                                DataSet oDsDetails = new DataSet();
                                oDsDetails.Tables.Add();
                                // After the rename below, the SEC_MESSAGE column takes this
                                // column's Caption. With no caption set, Caption equals
                                // ColumnName, so Merge lines the two up by the name "Error
                                // Description".
                                DataColumn col = new DataColumn("Error Description", typeof(string));
                                col.DefaultValue = "Non Document task";
                                oDsDetails.Tables[0].Columns.Add(col);
                                // r1 holds every refused document row. A task with several refused
                                // documents appears more than once here.
                                DataRow[] r1 = oDataSet.Tables[0].Select("OBJECT_PERMISSION=0");
                                if (r1.Length > 0)
                                {
                                    DataTable selectedDataTable = new DataTable();
                                    // The view keeps only refused rows. ToTable(true, …) drops
                                    // rows that are identical across the five listed columns, so
                                    // each refused document of a task stays as its own row.
                                    selectedDataTable = new DataView(oDataSet.Tables[0], "OBJECT_PERMISSION=0", "", DataViewRowState.CurrentRows).ToTable(true, new string[] { "TASK_ID", "TASK_NAME", "DOC_NO", "GENEALOGY_STRING", "SEC_MESSAGE" });
                                    selectedDataTable.Columns["SEC_MESSAGE"].ColumnName = col.Caption;
                                    selectedDataTable.Columns["TASK_NAME"].ColumnName = "Task Name";
                                    selectedDataTable.Columns["DOC_NO"].ColumnName = "Document Number";
                                    selectedDataTable.Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                                    // Merge adds the renamed task and document columns, since this
                                    // table so far has only Error Description.
                                    oDsDetails.Tables[0].Merge(selectedDataTable);
                                    if (oDsDetails != null && oDsDetails.Tables.Count > 0 && oDsDetails.Tables[0].Rows.Count > 0)
                                    {
                                        // Moves Error Description to the last position so it shows
                                        // after the task and document columns.
                                        oDsDetails.Tables[0].Columns["Error Description"].SetOrdinal(oDsDetails.Tables[0].Columns.Count - 1);

                                        // The count of distinct refused tasks is compared with the number of
                                        // selected tasks. If they differ, some tasks remain and
                                        // the user may go on with the rest. If they are equal,
                                        // everything is refused and the method only offers the
                                        // details.
                                        if (oDsDetails.Tables[0].AsEnumerable().Select(oDetRow => oDetRow["TASK_ID"]).Distinct().Count() != Ds_Tasks.Tables[0].Rows.Count)
                                        {
                                            // Example: five tasks selected, refused documents on
                                            // tasks 7 and 9, gives 2 against 5, so this dialog
                                            // offers to go on with the other three.
                                            frmMessageDetails oframeMsg = new frmMessageDetails(System.Windows.Forms.MessageBoxIcon.Question, ref  oTools);
                                            oframeMsg.UIFrom = "BULK_ASC";
                                            oframeMsg.sShowMessage = "Approval Status Code can not be updated for some of the selected tasks." + '\n' + " Do you want to proceed with other tasks?";
                                            oframeMsg.sDetailedMsg = "Please see the 'Error Description' column of the following tasks for more information.";
                                            oframeMsg.oDsDetails = oDsDetails;
                                            oframeMsg.vsKeyColumnForHelpGrid = "TASK_ID";
                                            oframeMsg.ShowDialog();
                                            // DialogResult is compared with the string "OK" here,
                                            // so it is a string member of frmMessageDetails, not
                                            // the Form enum. Anything else ends the update.
                                            if (oframeMsg.DialogResult != "OK")
                                                return;
                                            // Removes every accepted row of each refused task.
                                            // Select skips rows already marked deleted, so a task
                                            // listed twice in r1 is only deleted once.
                                            foreach (DataRow oRefusedRow in r1)
                                            {
                                                foreach (DataRow oValRow in DsToValidate.Tables[0].Select("TASK_ID=" + oRefusedRow["TASK_ID"].ToString()))
                                                    oValRow.Delete();
                                            }
                                            // Drops the deleted rows for good, so the list and
                                            // order lookups below see only the remaining tasks.
                                            DsToValidate.AcceptChanges();
                                            // Rebuilds the comma list from what is left. For
                                            // example, "7,8,9" with 7 and 9 refused becomes "8".
                                            sTaskIds = string.Join(",", DsToValidate.Tables[0].AsEnumerable().Select(oKeptRow => oKeptRow["TASK_ID"].ToString()));
                                            if (sTaskIds == string.Empty)
                                            {
                                                MessageBox.Show(MsgManager.GetMessage("M_165"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                return;
                                            }
                                            // OrderID is reset to the ORDER_ID of the first
                                            // remaining task, found again in the full selection.
                                            iFirstOrder_id = int.Parse(Ds_Tasks.Tables[0].Select("TASK_ID=" + DsToValidate.Tables[0].Rows[0]["TASK_ID"].ToString())[0]["ORDER_ID"].ToString());
                                        }
                                        else
                                        {
                                            // Every selected task is refused, so nothing can
                                            // proceed. The No button is the default, and the
                                            // method returns whether or not the details grid is
                                            // shown.
                                            if (MessageBox.Show("Approval Status Code cannot be updated for selected tasks.  Do you want to see the details?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                                            {
                                                string sMsgToDisplay = "Please see the 'Error Description' column of the following tasks for more information.";
                                                frmHelpGrid oHelpGrid = new frmHelpGrid(sMsgToDisplay, oDsDetails, "TASK_ID");
                                                oHelpGrid.ShowDialog();
                                            }
                                            return;
                                        }
                                    }

                                }
                                else
                                {
                                    // Permission was denied but no document row carries
                                    // OBJECT_PERMISSION = 0, so there are no details to list.
                                    iRetCode = -1;
                                    MessageBox.Show(MsgManager.GetMessage("M_166"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            else
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_166"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        // The dialog gets only the rows accepted above, in DsToValidate, less any
                        // tasks listed in the refusal details.
                        WorkspaceCustomer.frmMultipleCustumerWS frmobj = new WorkspaceCustomer.frmMultipleCustumerWS(DsToValidate, ref oTools);
                        frmobj.TaskID = sTaskIds;
                        // CalledForTask is set to 1 on this bulk path.
                        frmobj.CalledForTask = 1;
                        frmobj.OrderID = iFirstOrder_id;
                        frmobj.ShowDialog();
                    }
                    else
                    {
                        // No selected row was accepted by the validation loop.
                        MessageBox.Show(MsgManager.GetMessage("M_165"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else if (Ds_Tasks != null && Ds_Tasks.Tables.Count > 0 && Ds_Tasks.Tables[0].Rows.Count == 1)
                {
                    int iWBSId = -1;
                    bool bIsActive = false;
                    Workflow.cWorkFlow oWork = new Workflow.cWorkFlow(ref oTools);
                    WSecurity.CSecurity oSec = new WSecurity.CSecurity(ref oTools);
                    r = Ds_Tasks.Tables[0].Rows[0];
                    nTaskID = oTools.ConvertToInt(r["TASK_ID"].ToString());
                    int iTskStatus = -1;
                    int.TryParse(r["STATUS"].ToString(), out iTskStatus);
                    int iIsExternal = -1;
                    int.TryParse(r["IS_EXTERNAL"].ToString(), out iIsExternal);
                    // Convert.ToInt32 throws on an empty string, which sends the handler to the
                    // catch block.
                    iRoute_sub_type = System.Convert.ToInt32(r["ROUTE_SUB_TYPE"].ToString());
                    // Route sub type 1 is refused outright with M_170.
                    if (iRoute_sub_type == 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_170"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else
                    {
                        // Status 3 needs an external stage (otherwise M_9602) and the current user
                        // in an active stage of the task. Status 4 skips all of these checks.
                        if (iTskStatus == 3)
                        {
                            if (iIsExternal != 1)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_9602"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            string sErr = string.Empty;
                            oWork.CurrUsrInActStage(nTaskID, "TSK", ref bIsActive, ref sErr);
                            if (sErr.Trim().Length > 0)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;

                            }
                            if (bIsActive == false)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_4518"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        else if (iTskStatus != 4)
                        {
                            string sErr = string.Empty;
                            // Unlike the bulk path, a missing approval status code here shows
                            // M_166, and it is checked before the security calls.
                            if (r["APP_STATUS_CODE"].ToString().Trim().Length == 0)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_166"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            bool bStatus = oSec.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Task, nTaskID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref sErr);
                            if (!bStatus)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                return;
                            }
                            int.TryParse(r["WBS_ID"].ToString(), out iWBSId);
                            bStatus = oSec.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Project, iWBSId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref sErr);
                            if (!bStatus)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    // Replaces the earlier empty set with a one-row table that carries more
                    // columns, including stage, external flag and approval code. Both workspace
                    // calls below read it.
                    DsToValidate = new DataSet();
                    bool isValidateCustomerAllowed = false;

                    WorkspaceCustomer.CWTools oCWTools = new WorkspaceCustomer.CWTools(ref oTools);
                    int iIsHeld = -1;
                    int.TryParse(r["IS_HELD"].ToString(), out iIsHeld);

                    // Held tasks are refused after the status and security checks, with M_4212.
                    if (iIsHeld == 1)
                    {
                        iRetCode = -1;
                        MessageBox.Show(MsgManager.GetMessage("M_4212"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    nRoutingID = oTools.ConvertToInt(r["ROUTING_ID"].ToString());
                    int nRoutingSubID = oTools.ConvertToInt(r["ROUTING_SUB_ID"].ToString());
                    int iIsDoctask = 0;
                    int.TryParse(r["IS_DOCUMENTTASK"].ToString(), out iIsDoctask);
                    int iIsInspection = 0;
                    int.TryParse(r["IS_DOCUMENTTASK"].ToString(), out iIsInspection);

                    // sWhereCondition is a member of the form, not a local. It carries these run
                    // and routing filters only until the finally block resets it.
                    sWhereCondition = "AND WFRH.RUN_ID = " + r["RUN_ID"] + " AND WFRH.ROUTING_ID = " + r["ROUTING_ID"] + " AND WFRH.ROUTING_SUB_ID = " + r["ROUTING_SUB_ID"] + " ";

                    DsToValidate.Tables.Add();
                    DsToValidate.Tables[0].Columns.Add("TASK_ID", typeof(int));
                    DsToValidate.Tables[0].Columns.Add("ROUTING_ID", typeof(int));
                    DsToValidate.Tables[0].Columns.Add("ROUTING_SUB_ID", typeof(int));
                    DsToValidate.Tables[0].Columns.Add("STAGE_TYPE", typeof(int));
                    DsToValidate.Tables[0].Columns.Add("IS_EXTERNAL", typeof(int));
                    DsToValidate.Tables[0].Columns.Add("OBJECT_GUID_UNGUIDED", typeof(int));
                    DsToValidate.Tables[0].Columns.Add("APP_STATUS_CODE", typeof(string));
                    dr = DsToValidate.Tables[0].NewRow();
                    dr["TASK_ID"] = nTaskID;
                    dr["ROUTING_ID"] = nRoutingID;
                    dr["ROUTING_SUB_ID"] = nRoutingSubID;
                    dr["STAGE_TYPE"] = r["STAGE_TYPE"];
                    dr["IS_EXTERNAL"] = r["IS_EXTERNAL"];
                    dr["OBJECT_GUID_UNGUIDED"] = r["OBJECT_GUID_UNGUIDED"];
                    dr["APP_STATUS_CODE"] = r["APP_STATUS_CODE"];
                    DsToValidate.Tables[0].Rows.Add(dr);
                    DsToValidate.AcceptChanges();

                    // An external stage grants customer validation at once. Otherwise it starts
                    // false and is set only by the transmittal checks below.
                    if (iIsExternal == 1)
                        isValidateCustomerAllowed = true;
                    else
                    {
                        DataSet oDsRetrieveIDs1 = new DataSet();
                        strSQLS = new string[1];
                        strSQLS[0] = "*,SELECT COUNT(*) AS CNT FROM TRANS_QUEUE WHERE OBJECT_ID=" + nTaskID + " AND STATUS=2"; //Checking task is a transmittal task
                        iRetCode = oTools.GetData(oTools.Native, strSQLS, ref oDsRetrieveIDs1, ref sMsg);
                        if (iRetCode != 1)
                            throw (new Exception(sMsg));
                        // A count query always returns one row, so an empty result is treated as
                        // an error and raised with M_6107.
                        if (oDsRetrieveIDs1 == null || oDsRetrieveIDs1.Tables.Count == 0 || oDsRetrieveIDs1.Tables[0].Rows.Count == 0)
                            throw (new Exception(MsgManager.GetMessage("M_6107")));
                        int iCount = 0;
                        int.TryParse(oDsRetrieveIDs1.Tables[0].Rows[0]["CNT"].ToString(), out iCount);
                        // When the task has a queued transmittal entry with status 2, the right is
                        // checked against the task's object details instead of the workflow.
                        if (iCount > 0) //If task is a transmittal task
                        {
                            EPCBL.WBS oWbs = new EPCBL.WBS(ref  oTools);
                            iRetCode = oWbs.GetObjectDetails(System.Convert.ToInt32(r["TASK_ID"].ToString()), ref oDs, ref sMsg);
                            // The ValidateCustomer check reads OBJECT_ID, as in the bulk path, so
                            // the IDOC_ID column is renamed when no OBJECT_ID column exists.
                            if (!oDs.Tables[0].Columns.Contains("OBJECT_ID"))
                                oDs.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                            isValidateCustomerAllowed = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.None, ref oDs, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ValidateCustomer);
                            if (isValidateCustomerAllowed)
                            {
                                isValidateCustomerAllowed = true;
                            }
                            else
                            {
                                isValidateCustomerAllowed = false;
                            }

                        }
                        else //If task is not a trasmittal task
                        {
                            bool bHasWorkFlow = false;
                            int iWFId = 0;
                            string[] strSQLs = new string[1];
                            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                            // If HasWorkFlow returns anything but 1, or finds no workflow, or the
                            // count below is zero, customer validation stays false. sMsg is not
                            // shown in these cases.
                            iRetCode = oWorkFlow.HasWorkFlow(nTaskID, "TSK", ref bHasWorkFlow, ref iWFId, ref sMsg);
                            if (iRetCode == 1)
                            {
                                if (bHasWorkFlow)
                                {
                                    strSQLS = new string[1];
                                    oDsRetrieveIDs1 = new DataSet();
                                    // Counts documents linked to the task that belong to a
                                    // transmittal of category 2.
                                    strSQLS[0] = "*,SELECT COUNT(*) AS CNT FROM TRANS_DOC_DET TDE " +
                                                 " INNER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID = TDE.TRANS_ID " +
                                                 " INNER JOIN WBS_OBJECTS WO ON  WO.OBJECT_TYPE=0 AND  WO.OBJECT_ID = TDE.IDOC_ID " +
                                                 " WHERE  WO.TASK_ID =" + nTaskID + " AND TM.TRANS_CATEGORY = 2 AND WO.LINK_TYPE = 0 ";
                                    iRetCode = oTools.GetData(oTools.Native, strSQLS, ref oDsRetrieveIDs1, ref sMsg);
                                    if (iRetCode != 1)
                                        throw (new Exception(sMsg));
                                    if (oDsRetrieveIDs1 == null || oDsRetrieveIDs1.Tables.Count == 0 || oDsRetrieveIDs1.Tables[0].Rows.Count == 0)
                                        throw (new Exception(MsgManager.GetMessage("M_6107")));
                                    int.TryParse(oDsRetrieveIDs1.Tables[0].Rows[0]["CNT"].ToString(), out iCount);
                                    if (iCount > 0) //If task is a transmittal task
                                    {
                                        WSecurity.CSecurity oSecurityI = new WSecurity.CSecurity(ref oTools);
                                        // The right is checked on the document's genealogy key.
                                        // Convert.ToInt32 throws InvalidCastException when
                                        // DOC_GENO_KEY is DBNull, which ends in the catch block.
                                        if (oSecurityI.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Genealogy, System.Convert.ToInt32(r["DOC_GENO_KEY"]), oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ValidateCustomer, ref sMsg))
                                            isValidateCustomerAllowed = true;
                                        else
                                            isValidateCustomerAllowed = false;
                                    }
                                }
                            }
                        }
                    }
                    DataSet oDsDocTree = null;
                    DataSet oDsSecurity = null;
                    if (oDsDocTree == null)
                    {
                        EPCBL.WBS oWBS = new EPCBL.WBS(ref oTools);
                        // Loads the task's document details. Their IDOC_ID values become the rows
                        // of the security set below.
                        oWBS.GetObjectDetails(nTaskID, ref oDsDocTree, ref sMsg);
                    }
                    if (oDsDocTree != null && oDsDocTree.Tables.Count > 0 && oDsDocTree.Tables[0].Rows.Count > 0)
                    {
                        oDsSecurity = new DataSet();
                        // Builds a one-column set with one OBJECT_ID row per document. It stays
                        // null when the task has no documents.
                        oDsSecurity.Tables.Add("IDOC_ID");
                        oDsSecurity.Tables[0].Columns.Add("OBJECT_ID");
                        // Creating security to validate customer
                        foreach (DataRow oDocRow in oDsDocTree.Tables[0].Rows)
                        {
                            DataRow oSecRow = oDsSecurity.Tables[0].NewRow();
                            oSecRow["OBJECT_ID"] = oDocRow["IDOC_ID"];
                            oDsSecurity.Tables[0].Rows.Add(oSecRow);
                        }
                        oDsSecurity.Tables[0].AcceptChanges();
                    }
                    Utilities.DocumentTools oclsDocTool = new Utilities.DocumentTools(ref oTools);
                    int bReadTask = -1;
                    int bCanModify = 0;
                    bool bViewForDocumentTask = false;
                    if (iIsDoctask == 1)
                        bViewForDocumentTask = true;
                    int bCanUpdateVendorVoucherNo = 0;
                    // isValidateCustomerAllowed is passed by reference, so this call can change
                    // the result worked out above. bReadTask and bCanUpdateVendorVoucherNo come
                    // back to feed CWTools.
                    oclsDocTool.ShowTaskWorkSpace(DsToValidate, oDsSecurity, nTaskID, bViewForDocumentTask, iIsInspection, 0, ref bReadTask, ref isValidateCustomerAllowed, ref bCanModify, ref bCanUpdateVendorVoucherNo);
                    // The refusal check below reads the security set kept by DocumentTools, not
                    // the one built above.
                    oDsSecurity = oclsDocTool.oDsSec;
                    oCWTools.IsExternalStage = iIsExternal;
                    oCWTools.CanUpdateClientRef = bReadTask;
                    oCWTools.CanUpdateClientDetails = bCanUpdateVendorVoucherNo;

                    // Same refusal reporting as the bulk path, here based on the security set
                    // returned by DocumentTools.
                    if (!isValidateCustomerAllowed)
                    {
                        if (oDsSecurity != null && oDsSecurity.Tables.Count > 0 && oDsSecurity.Tables[0].Rows.Count > 0 && oDsSecurity.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                        {
                            DataSet oDsDetails = new DataSet();
                            oDsDetails.Tables.Add();
                            DataColumn col = new DataColumn("Error Description", typeof(string));
                            col.DefaultValue = "Non Document task";
                            oDsDetails.Tables[0].Columns.Add(col);
                            DataRow[] r1 = oDsSecurity.Tables[0].Select("OBJECT_PERMISSION=0");
                            if (r1.Length > 0)
                            {
                                DataTable selectedDataTable = new DataTable();
                                selectedDataTable = new DataView(oDsSecurity.Tables[0]).ToTable(true, new string[] { "TASK_ID", "TASK_NAME", "DOC_NO", "GENEALOGY_STRING", "SEC_MESSAGE" });
                                selectedDataTable.Columns["SEC_MESSAGE"].ColumnName = col.Caption;
                                selectedDataTable.Columns["TASK_NAME"].ColumnName = "Task Name";
                                selectedDataTable.Columns["DOC_NO"].ColumnName = "Document Number";
                                selectedDataTable.Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                                oDsDetails.Tables[0].Merge(selectedDataTable);
                                if (oDsDetails != null && oDsDetails.Tables.Count > 0 && oDsDetails.Tables[0].Rows.Count > 0)
                                {
                                    oDsDetails.Tables[0].Columns["Error Description"].SetOrdinal(oDsDetails.Tables[0].Columns.Count - 1);

                                    // DsToValidate holds one row, so any other number of detail
                                    // rows opens the proceed dialog. For example, three refused
                                    // documents give 3 against 1.
                                    if (oDsDetails.Tables[0].Rows.Count != DsToValidate.Tables[0].Rows.Count)
                                    {
                                        frmMessageDetails oframeMsg = new frmMessageDetails(System.Windows.Forms.MessageBoxIcon.Question, ref  oTools);
                                        oframeMsg.UIFrom = "BULK_ASC";
                                        oframeMsg.sShowMessage = "Approval Status Code can not be updated for some of the selected tasks." + '\n' + " Do you want to proceed with other tasks?";
                                        oframeMsg.sDetailedMsg = "Please see the 'Error Description' column of the following tasks for more information.";
                                        oframeMsg.oDsDetails = oDsDetails;
                                        oframeMsg.vsKeyColumnForHelpGrid = "TASK_ID";
                                        oframeMsg.ShowDialog();
                                        // Choosing OK lets the workspace open with customer
                                        // validation still false.
                                        if (oframeMsg.DialogResult != "OK")
                                            return;
                                    }
                                    else
                                    {
                                        if (MessageBox.Show("Approval Status Code cannot be updated for selected tasks.  Do you want to see the details?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            string sMsgToDisplay = "Please see the 'Error Description' column of the following tasks for more information.";
                                            frmHelpGrid oHelpGrid = new frmHelpGrid(sMsgToDisplay, oDsDetails, "TASK_ID");
                                            oHelpGrid.ShowDialog();
                                        }
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                iRetCode = -1;
                                MessageBox.Show(MsgManager.GetMessage("M_166"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    // Opens the customer workspace for the task, with or without the validation
                    // right.
                    iRetCode = oCWTools.ShowTaskWorkspace(nTaskID, DsToValidate, isValidateCustomerAllowed, ref sMsg); //ShowTaskWorkspace-returns-1-if-sucess-0-if-failure-(Error-message-will-be-in-sMsg-if-failure)
                    if (iRetCode != 1)
                        throw (new Exception(sMsg));
                    // The task grid is refreshed only when validation was allowed and the
                    // workspace was not cancelled.
                    if (isValidateCustomerAllowed == true)
                    {
                        if (((WorkspaceCustomer.CWTools)oCWTools).bIsCancelled == false)
                        {
                            bOnLoad = false;
                            // iOtherTask_Details is set to 1 only while the refresh runs and reset
                            // to 0 afterwards.
                            iOtherTask_Details = 1;
                            if (iAdvancedView == 1)
                            {
                                // In advanced view the current layout is saved before the refresh
                                // and loaded again after it, so the user's layout comes back once
                                // the grid is rebuilt.
                                SaveTemporaryLayout();
                                DisplayTaskWorkspaceDetails();
                                ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK_WORKSPACE, false);
                                LoadTemporaryLayout();
                            }
                            else
                            {
                                DisplayTaskWorkspaceDetails();
                                ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK_WORKSPACE, false);
                            }
                            iOtherTask_Details = 0;
                        }
                    }
                }
            }
            catch (System.Exception f)
            {
                // Query failures, parse errors and non-1 return codes all end here as one warning
                // box with the exception text.
                sMsg = f.Message;
                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs on every exit, including the early returns, so the filters set for the
                // single task never outlive this click.
                sWhereCondition = string.Empty;
            }
        }
    }
}
