/*
 * Methods of the task details form that open the customer workspace for a task, check the stage
 * type of a task's current routing, flush a task's workflow, and load the task's custom property
 * values. ShowCustomerWorkspace turns the task's linked objects into a list of ids, gets
 * permission flags from DocumentTools, may stop after showing which documents are denied, then
 * opens the workspace through CWTools and copies freshly read task values into oDsFields.
 * FlushWorkflow checks the approval code, asks the user to confirm and makes sure no linked
 * document is in a transmittal before calling Flush, then resets the task row and the screen to
 * the unscheduled state. ShowCustomProperties works out an edit mode from the caller, security and
 * task status, passes it to Custom.ShowCustomCharValues, and saves through FillCustomProperty when
 * values come back. The form-level oDsObjects and oSecurityCSecurity are created only when null,
 * so later calls reuse them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.IO;

using Utilities;
using Shared;
using Shared.NucleusEnumerators;
using Shared.Enumerators;
using Nucleus_GateWay;
using System.Collections.Generic;
using DevExpress.XtraEditors.Repository;
using System.Linq;
using DevExpress.XtraGrid.Locations;


namespace WorkBreakdown
{  
    public partial class frmTaskDetails : System.Windows.Forms.Form 
    {

        //--------------------------------------------------------------------------------------------------
        #region  Methods and functions 
        //--------------------------------------------------------------------------------------------------


        private void ShowCustomerWorkspace()
        {
            int iReturn = -1;
            int iSuccess = -1;
            string sErr = "";
            string[] sSQLProperty = new string[1];
            DataSet oDsObjectDetails = new DataSet();

            
            // These three flags and canUpdateClientStatus hold only defaults here;
            // ShowTaskWorkSpace overwrites them through out parameters, and they are later copied
            // onto CWTools.
            bool bCanModifyDocumentGen = false;
            int iCanUpdateClientRef = 0;
            int iEnableSignaturePad = 0;

            string[] sSQL = new string[1];
            DataSet oDsApprovalStatCode = null;
            DataRow[] oDrApprovalStatCode = null;
            System.Text.StringBuilder sbbldr;

            DataSet DBS = new DataSet();
            DataSet oDsCarrners = new DataSet();
            int iDocNO = -1;

            WorkspaceCustomer.CWTools CWTools = new WorkspaceCustomer.CWTools(ref oTools);
            DataSet oDsGenoDetails = null;
            EPCBL.WBS WBS = null;
            EPCBL.WBS oCWBS = new EPCBL.WBS(ref oTools);
            try
            {
                // The task's linked objects are read only when the form-level cache is empty, so
                // FlushWorkflow and repeated calls reuse the same rows.
                if (oDsObjects == null)
                {
                    WBS = new EPCBL.WBS(ref oTools);
                    WBS.GetObjectDetails(iTask_ID, ref oDsObjects, ref sErr);
                }

                if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                {
                            // Builds a one-column table named "IDOC_ID" with an OBJECT_ID column,
                            // one row per object row, copying each IDOC_ID. For example, object
                            // rows with IDOC_ID 10, 11 and 12 give three rows with OBJECT_ID 10,
                            // 11 and 12. With no object rows oDsGenoDetails stays null and is
                            // passed that way to ShowTaskWorkSpace.
                            oDsGenoDetails = new DataSet();
                            oDsGenoDetails.Tables.Add("IDOC_ID");
                            oDsGenoDetails.Tables[0].Columns.Add("OBJECT_ID");

                            foreach (DataRow oDrowObject in oDsObjects.Tables[0].Rows)
                            {
                                
                                DataRow oDrowNewGDR = oDsGenoDetails.Tables[0].NewRow();
                                oDrowNewGDR["OBJECT_ID"] = oDrowObject["IDOC_ID"];
                                oDsGenoDetails.Tables[0].Rows.Add(oDrowNewGDR);
                                
                            }

                            // Marks the added rows as unchanged, so the table carries no pending
                            // Added state when it is handed on.
                            oDsGenoDetails.Tables[0].AcceptChanges();
                }

                
                Utilities.DocumentTools DocTools = new Utilities.DocumentTools(ref oTools);

                int canUpdateClientStatus = 0;
                    bool documentedTask = false;
                    // The task counts as a document task only when the UI customization value,
                    // after trimming, is exactly "1".
                    if (GetValue("IS_DOCUMENTTASK", (UICustomizationDSColumns.VALUE).ToString(), ref sUICErr).Trim() == "1") documentedTask = true;
                    else documentedTask = false;

                    DataSet oDsUserWorkflow = new DataSet();
                    // Clone copies only the schema, so this set starts with an empty table of the
                    // same columns and receives at most one row below.
                    oDsUserWorkflow = oDsWorkflow.Clone();

                    if(oDsWorkflow!=null && oDsWorkflow.Tables.Count>0)
                    {
                        // Looks for routing rows sent to the current login with ROUTE_SUB_TYPE 2.
                        // The login name goes through CompileSQL before it is put into the filter,
                        // and only the first match is imported.
                        DataRow[] foundObjectRows_FLOW = oDsWorkflow.Tables[0].Select("SENT_TO='" + oTools.CompileSQL(oTools.LoginName) + "' AND ROUTE_SUB_TYPE = 2");
                        if (foundObjectRows_FLOW != null && foundObjectRows_FLOW.Length >0)
                        {
                            oDsUserWorkflow.Tables[0].ImportRow(foundObjectRows_FLOW[0]);
                        }
                    }

                    // Fills four out values (client reference flag, modify flag, signature pad
                    // flag, client status flag) that decide what the workspace allows.
                    DocTools.ShowTaskWorkSpace(oDsUserWorkflow, oDsGenoDetails, iTask_ID, documentedTask,
                    iTaskStatus, (int)eOperationMode, out iCanUpdateClientRef, out bCanModifyDocumentGen, out iEnableSignaturePad, out canUpdateClientStatus);

                    // From here on the security result table from DocTools replaces the id list
                    // built above, and it is the one checked for OBJECT_PERMISSION.
                    oDsGenoDetails = DocTools.oDsSec;

                    // When modification is not allowed and the table carries per-object
                    // permissions, a summary of the denied documents is built and the method may
                    // stop before the workspace opens.
                    if(!bCanModifyDocumentGen)
                    {
                        if (oDsGenoDetails != null && oDsGenoDetails.Tables.Count>0 && oDsGenoDetails.Tables[0].Rows.Count>0 && oDsGenoDetails.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                        { 
                            DataSet dstmp2 = new DataSet();
                            dstmp2.Tables.Add();
                            // The column is named "Error Description", the same name SEC_MESSAGE
                            // is renamed to below, so Merge fills it with each row's message; the
                            // default text only applies to rows added without a value.
                            DataColumn dc = new DataColumn("Error Description", typeof(string));
                            dc.DefaultValue = "Non Document task";
                            dstmp2.Tables[0].Columns.Add(dc);

                            DataRow[] foundObject = oDsGenoDetails.Tables[0].Select("OBJECT_PERMISSION=0");
                            if (foundObject.Length != 0)
                            {  
                                  DataTable dtTemp = new DataTable(oDsGenoDetails.Tables[0].TableName);
                                    // ToTable(true, ...) keeps distinct rows of the whole security
                                    // table over these five columns. The renames give the merged
                                    // table readable headers, and Merge adds the missing columns
                                    // to dstmp2.
                                    dtTemp = new DataView(oDsGenoDetails.Tables[0]).ToTable(true, new string[] { "TASK_ID", "TASK_NAME","DOC_NO", "GENEALOGY_STRING", "SEC_MESSAGE" });

                                dtTemp.Columns["SEC_MESSAGE"].ColumnName = dc.Caption;
                                dtTemp.Columns["TASK_NAME"].ColumnName = "Task Name";
                                dtTemp.Columns["DOC_NO"].ColumnName = "Document Number";
                                dtTemp.Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";

                                dstmp2.Tables[0].Merge(dtTemp);
                            }
                            else 
                            {
                                // No object has permission 0, so the method shows a message and
                                // returns without opening the workspace.
                                iReturn = -1;
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_166"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                            if (dstmp2 != null && dstmp2.Tables.Count > 0 && dstmp2.Tables[0].Rows.Count > 0)
                            {
                                // Moves the description column to the end, after the columns that
                                // Merge appended.
                                dstmp2.Tables[0].Columns["Error Description"].SetOrdinal(dstmp2.Tables[0].Columns.Count - 1);
                                // oDsUserWorkflow holds zero or one row. Example: two summary rows
                                // against one workflow row differ, so the details dialog offers to
                                // continue; one summary row against one workflow row goes to the
                                // else branch, which always returns.
                                if (dstmp2.Tables[0].Rows.Count != oDsUserWorkflow.Tables[0].Rows.Count)
                                {
                                    frmMessageDetails oMsgDetails = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);

                                    oMsgDetails.UIFrom = "BULK_ASC";
                                    oMsgDetails.sShowMessage = "Approval Status Code can not be updated for some of the selected tasks.\n Do you want to proceed with other tasks?";
                                    oMsgDetails.sDetailedMsg = "Please see the 'Error Description' column of the following tasks for more information.";
                                    oMsgDetails.oDsDetails = dstmp2;
                                    oMsgDetails.vsKeyColumnForHelpGrid = "TASK_ID";

                                    oMsgDetails.ShowDialog();
                                    // Only an "OK" result from the details dialog lets execution
                                    // fall through to open the workspace.
                                    if (oMsgDetails.DialogResult != "OK") return;

                                }
                                else
                                {
                                    DialogResult _result = MessageBox.Show("Approval Status Code cannot be updated for selected tasks.  Do you want to see the details?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                                    if (_result == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        string sDesc = "Please see the 'Error Description' column of the following tasks for more information.";

                                        Utilities.frmHelpGrid oFrmHlpGrid = new Utilities.frmHelpGrid(sDesc, dstmp2, "TASK_ID");
                                        oFrmHlpGrid.ShowDialog();
                                    }
                                    // Whether or not the user views the details, the workspace is
                                    // not opened in this case.
                                    return;
                                }
                            }
                        }
                    }
                // A routing row for the current user opens the workspace with that row. A result
                // other than 1 throws, so the catch shows sErr and the document and detail refresh
                // below is skipped.
                if (oDsUserWorkflow != null && oDsUserWorkflow.Tables.Count > 0 && oDsUserWorkflow.Tables[0].Rows.Count > 0)
                {
                    CWTools.IsExternalStage = iEnableSignaturePad;
                    CWTools.CanUpdateClientRef = iCanUpdateClientRef;
                    CWTools.CanUpdateClientDetails = canUpdateClientStatus;

                    iSuccess = CWTools.ShowTaskWorkspace(iTask_ID, oDsUserWorkflow, bCanModifyDocumentGen, ref sErr);
                    if (iSuccess != 1) throw (new Exception(sErr));
                }
                else
                {
                    // No routing row for the user: only document tasks go on, and the extra
                    // transmittal check runs only when the task is completed or bNeedToUpdateCW is
                    // set.
                    if(GetValue("IS_DOCUMENTTASK", (UICustomizationDSColumns.VALUE).ToString(), ref sUICErr).Trim() == "1")
                    {
                        if (this.iTaskStatus == (int)Shared.Enumerators.TaskStatus.Completed || this.bNeedToUpdateCW)
                        {
                            oDsGenoDetails = new DataSet();
                            sSQL = new string[1];
                            iReturn = 0;
                            sErr = string.Empty;
                            // Reads the ids of the document objects linked to this task with
                            // LINK_TYPE 0, which become the input of the security check.
                            sSQL[0] = "*,SELECT WO.OBJECT_ID  FROM WBS_DETAILS WD " +
                                       "INNER JOIN WBS_OBJECTS WO ON WD.TASK_ID=WO.TASK_ID AND WO.LINK_TYPE=0 AND WO.OBJECT_TYPE=" + (int)Shared.Enumerators.ObjectType.Document + " " +
                                       "WHERE WD.TASK_ID=" + this.iTask_ID + "";

                            iReturn = oTools.GetData(oTools.Native, sSQL, out oDsGenoDetails, out sErr);

                            if (iReturn == 1 && oDsGenoDetails != null && oDsGenoDetails.Tables.Count > 0 && oDsGenoDetails.Tables[0].Rows.Count > 0)
                            {
                                // The security object is created once and kept on the form for
                                // later calls.
                                if (oSecurityCSecurity == null)
                                {
                                    oSecurityCSecurity = new WSecurity.CSecurity(ref oTools);
                                }

                                //Here objects are only documents

                                bool bCanModifyDocServiceTask = oSecurityCSecurity.SM_CheckSecurity(Nucleus_Objects.Doc, ref oDsGenoDetails, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.SendWorkflow);

                                // With send-workflow rights on the documents, the task can still
                                // be edited if any linked document sits in a high-level or
                                // low-level transmittal.
                                if (bCanModifyDocServiceTask)
                                {
                                    #region Check if Document is under transmittal
                                    oDsApprovalStatCode = new DataSet();
                                    sSQL = new string[1];
                                    iReturn = 0;
                                    sErr = string.Empty;
                                    sSQL[0] = "*,SELECT TM.TRANS_ID,TM.TRANS_CATEGORY,TD.APP_STAT_CODE FROM WBS_OBJECTS WO " +
                                              " INNER JOIN  TRANS_DOC_DET TD ON WO.OBJECT_ID=TD.IDOC_ID AND WO.OBJECT_TYPE=" + (int)Shared.Enumerators.ObjectType.Document + " AND WO.LINK_TYPE=" + (int)Shared.Enumerators.LinkType.Document +
                                            "  INNER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID=TD.TRANS_ID AND TM.TRANS_CATEGORY IN (" + (int)Shared.Enumerators.Transmittal.TransType.HighlevelTransmittal + "," + (int)Shared.Enumerators.Transmittal.TransType.LowlevelTransmittal + ") "
                                            +
                                            " WHERE WO.TASK_ID=" + this.iTask_ID + "";

                                    iReturn = oTools.GetData(oTools.Native, sSQL, out oDsApprovalStatCode, out sErr);

                                    // Any transmittal row turns on the signature pad, client
                                    // status and document modification. iCanUpdateClientRef keeps
                                    // the value ShowTaskWorkSpace returned.
                                    if (iReturn == 1 && oDsApprovalStatCode != null && oDsApprovalStatCode.Tables.Count > 0 && oDsApprovalStatCode.Tables[0].Rows.Count > 0)
                                    {
                                        iEnableSignaturePad = 1;
                                        canUpdateClientStatus = 1;
                                        bCanModifyDocumentGen = true;
                                    }

                                    #endregion
                                }
                            }
                        }

                        CWTools.CanUpdateClientRef = iCanUpdateClientRef;
                        CWTools.IsExternalStage = iEnableSignaturePad;
                        CWTools.CanUpdateClientDetails = canUpdateClientStatus;

                        // This overload gets true where the other call passes the routing row,
                        // because the user has no routing row here.
                        iSuccess = CWTools.ShowTaskWorkspace(iTask_ID, true, bCanModifyDocumentGen, ref sErr);
                        if (iSuccess != 1) throw (new Exception(sErr));
                    }
                }

                // These refreshes run whether or not a workspace was opened. bRetainOpenedTab is
                // true while LoadDetails runs and is reset in finally, so it is false again even
                // after an exception.
                Display_Documents();
                Display_OldTaskRevisions();
                bRetainOpenedTab = true;
                LoadDetails();

                // Only after a successful workspace call are the basic task properties read again,
                // so values changed in the workspace show up in the field grid.
                if (iSuccess == 1)
                {
                    DataSet ODS = new DataSet();
                    if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);


                    List<NucleusEnumerators.Task.TaskProperties> oListTaskProperty = new List<NucleusEnumerators.Task.TaskProperties>();
                    string sError = string.Empty;
                    oListTaskProperty.Add(NucleusEnumerators.Task.TaskProperties.Basic);

                    ReturnCode_Nucleus eReturn = oNucleus_Task.GetTaskDetails(this.iTask_ID, this.iTaskRevNo, oListTaskProperty, out ODS, out sError);
                    if (eReturn != ReturnCode_Nucleus.Success)
                    {
                        throw (new Exception(sError));
                    }
                    if (ODS != null && ODS.Tables.Count > 0 && ODS.Tables[0].Rows.Count > 0)
                    {

                        // The field rows are updated only when the reloaded task has a non-empty
                        // approval status code.
                        if (ODS.Tables[0].Rows[0]["APP_STATUS_CODE"].ToString().Length > 0)
                        {
                            if (oDsFields != null && oDsFields.Tables.Count > 0 && oDsFields.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] foundApprReq = oDsFields.Tables[0].Select("FIELD_NAME='APP_STATUS_CODE'");
                                if (foundApprReq.Length != 0)
                                {
                                    for (int i = 0; i < foundApprReq.Length; i++)
                                    {

                                        // Every field row with this FIELD_NAME gets the same
                                        // value; the same pattern repeats for each field below.
                                        foundApprReq[i]["VALUE"] = ODS.Tables[0].Rows[0]["APP_STATUS_CODE"];

                                    }
                                }

                                foundApprReq = oDsFields.Tables[0].Select("FIELD_NAME='REV_REQ'");
                                if (foundApprReq.Length != 0)
                                {
                                    for (int i = 0; i < foundApprReq.Length; i++)
                                    {
                                        // REV_REQ equal to 1 shows "Yes" with key 1; any other
                                        // value shows "No" with key 0.
                                        if (oTools.ConvertToInt(ODS.Tables[0].Rows[0]["REV_REQ"].ToString()) == 1)
                                        {
                                            foundApprReq[i]["VALUE"] = "Yes";
                                            foundApprReq[i]["KEY_FIELD"] = 1;
                                        }
                                        else
                                        {
                                            foundApprReq[i]["VALUE"] = "No";
                                            foundApprReq[i]["KEY_FIELD"] = 0;
                                        }

                                    }
                                }

                                foundApprReq = oDsFields.Tables[0].Select("FIELD_NAME='DESCRIPTION'");
                                if (foundApprReq.Length != 0)
                                {
                                    for (int i = 0; i < foundApprReq.Length; i++)
                                    {
                                        foundApprReq[i]["VALUE"] = ODS.Tables[0].Rows[0]["DESCRIPTION"];
                                    }
                                }

                                foundApprReq = oDsFields.Tables[0].Select("FIELD_NAME='CLIENT_CODE'");
                                if (foundApprReq.Length != 0)
                                {
                                    for (int i = 0; i < foundApprReq.Length; i++)
                                    {
                                        foundApprReq[i]["VALUE"] = ODS.Tables[0].Rows[0]["CLIENT_CODE"];
                                    }
                                }

                                foundApprReq = oDsFields.Tables[0].Select("FIELD_NAME='CLIENT_REF'");
                                if (foundApprReq.Length != 0)
                                {
                                    for (int i = 0; i < foundApprReq.Length; i++)
                                    {
                                        foundApprReq[i]["VALUE"] = ODS.Tables[0].Rows[0]["CLIENT_REF"];
                                    }
                                }

                                foundApprReq = oDsFields.Tables[0].Select("FIELD_NAME='RECIVE_BACK_ON'");
                                if (foundApprReq.Length != 0)
                                {
                                    for (int i = 0; i < foundApprReq.Length; i++)
                                    {
                                        foundApprReq[i]["VALUE"] = ODS.Tables[0].Rows[0]["RECIVE_BACK_ON"];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure above ends here, including the exceptions built from sErr after a
                // failed workspace call.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Runs on every exit, including the early returns, so bRetainOpenedTab never stays
                // true.
                bRetainOpenedTab = false;
                sErr = null;
                CWTools = null;
            }   
        }

        /// <summary>
        /// Runs only for an unguided task (0) with a positive id. It clears bCanUpdateStatus when
        /// the newest open routing is in an external stage and never sets it to true, so otherwise
        /// the caller's value is kept. It returns 1 when the query succeeded, even with no rows, 0
        /// when skipped or when GetData does not return 1, and -1 on an exception.
        /// </summary>
        private int CheckUnguidedTaskInTransSatge(int iGUIDED_UNGUIDED, int iTaskId, ref bool bCanUpdateStatus)
        {
            int iReturn = -1;
            int iSuccess = 0;
            string[] sSQL = new string[1];
            DataSet DBS = new DataSet();

            try
            {
                if (iGUIDED_UNGUIDED == 0 && iTaskId > 0)
                {

                    #region Checking Stage

                    // Joins the task's runs to routing history rows with STATUS 0 and their stage
                    // status, newest ROUTING_ID first, so row 0 is the latest routing.
                    sSQL[0] = "*,SELECT WRSS.STAGE_TYPE  FROM WF_RUN WR " +
                              " INNER JOIN WF_RUN_ROUTING_HISTORY RH " +
                              " ON RH.RUN_ID=WR.RUN_ID " +
                              " AND RH.STATUS=0" +
                              "  INNER JOIN WF_TEAM_STAGE_DET WTSD ON WTSD.WF_TEAM_ID=WR.WF_TEAM_ID " +
                              " INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WRSS.ROUTING_ID= RH.ROUTING_ID " +
                              " AND WTSD.STAGE_ID=RH.SENT_TO_STAGE_ID " +
                              " WHERE WR.OBJECT_TYPE='TSK' " +
                              " AND WR.OBJECT_ID= " + iTaskId +
                              "   ORDER BY WRSS.ROUTING_ID DESC ";

                    iReturn = oTools.GetData(oTools.Native, sSQL, out DBS, out sErr);

                    if (iReturn == 1)
                    {
                        if (DBS != null && DBS.Tables.Count > 0 && DBS.Tables[0].Rows.Count > 0)
                        {
                            int iStageType = 0;
                            // A STAGE_TYPE that cannot be parsed leaves iStageType at 0.
                            int.TryParse(DBS.Tables[0].Rows[0]["STAGE_TYPE"].ToString(), out iStageType);
                            if (iStageType == (int)Shared.Enumerators.Stage_Type.External)
                            {
                                bCanUpdateStatus = false;
                            }
                        }
                        iSuccess = 1;
                    }
                    #endregion

                }

            }
            catch (Exception _ex)
            {
                iSuccess = -1;
                // Logging has its own try so that a failure while logging cannot escape from the
                // error handler.
                try
                {
                    oTools.ErrorLog(_ex.ToString(), _ex.Message, "CheckUnguidedTaskInTransSatge", this.Name, "WorkBreakDown");
                }
                catch { }
            }

            return iSuccess;

        }

        /// <summary>
        /// Flushes the task's workflow only after the approval check, a user confirmation when the
        /// workflow is unfinished, and a check that no linked document is in a transmittal. On
        /// success it resets the cached task row to status 0 with cleared actual dates and updates
        /// the screen to match.
        /// </summary>
        private void FlushWorkflow()
        {
            int iReturn = -1;
            string sErr = "";
            string[] sSQL = new string[2];
            string[] sSQLWf = new string[1];
            string sTaskName = "";
            DataSet DBS = new DataSet();
            int iApproveResult = 0;

            Workflow.cWorkFlow WF = new Workflow.cWorkFlow(ref oTools);

            Document.DocumentTools DocTool = new Document.DocumentTools(ref oTools);
            ObjectType _Objecttype = ObjectType.Task;
            Shared.Enumerators.Workflow_operation eObjectState = Shared.Enumerators.Workflow_operation.Flushed;

            EPCBL.WBS oWBS = new EPCBL.WBS(ref oTools);
            try
            {
                // Returns only when there is neither a task row nor a task id.
                if (oDrTaskRow == null && iTask_ID == 0) return;

                sSQL[0] = "*,SELECT * FROM WBS_DETAILS WHERE TASK_ID = " + iTask_ID;

                iReturn = oTools.GetData(oTools.Native, sSQL, out DBS, out sErr);
                if (iReturn == -1) throw (new Exception(sErr));

                int iCheckApproveResult;
                // Reads the first row of the query; a missing or non-numeric APP_STATUS_CODE
                // leaves 0.
                int.TryParse(DBS.Tables[0].Rows[0]["APP_STATUS_CODE"].ToString(), out iCheckApproveResult);

                string sTempTaskName = DBS.Tables[0].Rows[0]["TASK_NAME"].ToString();
                // A task with status 3 and approval code 0 is not flushed; the user gets a message
                // naming the task.
                if (iCheckApproveResult == 0 && iTaskStatus == 3)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16971") + " " + _Objecttype + ": " + sTempTaskName + WMsg.MsgManager.GetMessage("M_16972"), 713006, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (!bWorkflowCompleted)
                {
                    // The confirmation defaults to No, and answering No leaves the workflow
                    // untouched.
                    if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16973"), 2100319, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
                }



                if (oDsObjects == null)
                {
                    oWBS.GetObjectDetails(iTask_ID, ref oDsObjects, ref sErr);
                }

                if(oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                {
                    // Only objects linked as documents and of document type are checked. The first
                    // one in a transmittal (1) or with an error (-1) throws, so Flush is never
                    // called.
                    foreach(DataRow oDrowObject in oDsObjects.Tables[0].Select(("LINK_TYPE = " + (int)Shared.Enumerators.LinkType.Document + " AND OBJECT_TYPE="+(int)ObjectType.Document)))
                    {
                        //Check whether related document to the current task has been transmitted or not
                        iReturn = DocTool.CheckDocumetInTransmittal(Convert.ToInt32(oDrowObject["OBJECT_ID"].ToString()), out sErr);

                        if (iReturn == 1)
                        {
                            throw (new Exception(oTools.GetMessage("Related Document is added to Transmittal.", 713006, true)));
                        }

                        if (iReturn == -1)
                        {
                            throw (new Exception(sErr));
                        }
                    }
                }

                // The task is flushed under the "TSK" object type. On failure sErr is shown when
                // present, otherwise a generic message, and the task row is left as it was.
                iReturn = WF.Flush(iTask_ID, "TSK", out sErr, false);
                if (iReturn != 1)
                {
                    if (sErr.Length > 0) MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else MessageBox.Show(WMsg.MsgManager.GetMessage("M_17043"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                string sDate = string.Empty;
                // The date from GetDate is used as LAST_EDITED_ON; failing to get it throws before
                // any task row value changes.
                iReturn = oWBSFunctions.GetDate(ref sDate, ref sErr);
                if (iReturn != 1) throw (new Exception(sErr));

                // Status 0 goes with the "Unscheduled" text set below, and the actual start and
                // finish dates are cleared because the workflow was reset.
                oDrTaskRow["STATUS"] = 0;
                oDrTaskRow["LAST_EDITED_BY"] = oTools.LoginName;

                oDrTaskRow["LAST_EDITED_ON"] = sDate;

                oDrTaskRow["ACT_START_DATE"] = System.DBNull.Value;
                oDrTaskRow["ACT_FINISH_DATE"] = System.DBNull.Value;
                oDrTaskRow["ACT_START_DATE_MANUAL"] = System.DBNull.Value;
                oDrTaskRow["ACT_FINISH_DATE_MANUAL"] = System.DBNull.Value;
                // AcceptChanges leaves the row with no pending changes after these edits.
                oDrTaskRow.AcceptChanges();

                // Keeps the status field's key and text in line with STATUS 0 on the row.
                SetValue("STATUS", (UICustomizationDSColumns.KEY_FIELD).ToString(), 0, ref sUICErr);
                SetValue("STATUS", (UICustomizationDSColumns.VALUE).ToString(), "Unscheduled", ref sUICErr);

                // Both flags are read elsewhere on the form after the flush.
                iRefreshWSAftRoute = 1;
                BTaskOkApply = true;    // The WBS window reloads the flushed task when the form closes.
                iTaskStatus = (int)Shared.Enumerators.TaskStatus.UnScheduled;     // The route status has been changed.

                // The workflow clear and select buttons are enabled again only when a workflow
                // name is shown.
                if (txtWF.Text != String.Empty)
                {
                    btnWFClear.Enabled = true;
                    btnWFSelect.Enabled = true;
                }
                // Percent completed and the four actual date columns become read-only, matching
                // the cleared dates.
                SetValue("PERCENT_COMPLETED", (UICustomizationDSColumns.ENABLED).ToString(), false, ref sUICErr);

                gvScheduleGen.Columns["ACT_START_DATE"].OptionsColumn.AllowEdit = false;
                gvScheduleGen.Columns["ACT_FINISH_DATE"].OptionsColumn.AllowEdit = false;
                gvScheduleGen.Columns["ACT_START_DATE_MANUAL"].OptionsColumn.AllowEdit = false;
                gvScheduleGen.Columns["ACT_FINISH_DATE_MANUAL"].OptionsColumn.AllowEdit = false;


                MessageBox.Show("\u00A0The workflow of the selected task is flushed successfully.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // Asks for a full workspace refresh so other views pick up the new status.
                oTools.RefreshWorkspace_Event((Tools.RefreshWS.All), 0, 0, 0, false);

                string _ErrMsg = string.Empty;
                // Writes a Flush log entry for this task and revision; the error text from the log
                // call is not checked.
                oTools.WriteLog(LogOperations.Flush, Shared.Enumerators.Objects.Task, iTask_ID, iTaskRevNo, 0, "Workflow flushed", out _ErrMsg);



            }
            catch (Exception e)
            {
                // Transmittal, query and date failures from above all end here with a generic
                // prefix plus the exception message.
                MessageBox.Show(oTools.GetMessage("Failed to flush workflow.", 2100320, true) + "\n\n" + e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                sErr = null;
                sSQL = null;
                sSQLWf = null;
                WF = null;
            }
        }

        /// <summary>
        /// Timing lines are appended to TaskLoadTime.txt in the startup folder before and after the
        /// work; write failures are ignored so they never stop loading.
        /// </summary>
        private void ShowCustomProperties(bool bShowFailureMessage)
        {
            try { File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails \r\nEVENT : ShowCustomProperties \r\nOBJECT NAME : " + this.Text + "  \r\nStart Time : " + DateTime.Now + "\r\n"); } catch { }

            int iReturn = -1;
            string sErr = "";

            CustomProperties.Custom Custom = new CustomProperties.Custom(ref oTools);

            DataSet DS_UserPermission = null;

            try
            {
                DS_UserPermission = new DataSet();

                // The characters set is kept on the form across calls and passed by ref, so
                // ShowCustomCharValues fills the same instance.
                if(oDsCharacters == null)oDsCharacters = new DataSet();

                // This return is inside the try, so the finally block and the closing timing line
                // still run.
                if (iTask_ID == 0 || oDrTaskRow == null) return;

                // The genealogy value comes from the KEY_FIELD column; a non-numeric value throws
                // and is reported by the catch.
                int taskGeno = Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", (UICustomizationDSColumns.KEY_FIELD).ToString(), ref sUICErr).ToString());

                //Checking permissions
                if (iCalledFromWS == 1)
                {
                    // iReturn becomes the mode argument of ShowCustomCharValues. It is 1 when
                    // called from the workspace; in the other branch the security and view checks
                    // set it to -1.
                    iReturn = 1;
                }
                else
                {
                    if (oSecurityCSecurity == null) oSecurityCSecurity = new WSecurity.CSecurity(ref oTools);
                    bool bCanModifyTask = oSecurityCSecurity.SM_CheckSecurity(Nucleus_Objects.Task, iWBS_ID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, out sErr);
                    if (!bCanModifyTask)
                    {
                        iReturn = -1;
                    }
                    if (eOperationMode == OperationMode.View)
                    {
                        iReturn = -1;
                    }
                }

                // Status 4 sets the mode to 0, overriding any earlier value; a non-numeric STATUS
                // throws from int.Parse.
                if (int.Parse(oDrTaskRow["STATUS"].ToString()) == 4) iReturn = 0;

                Custom.OpenShowDialogue = false;
                // A negative result throws, a positive one saves the values, and 0 does neither.
                iReturn = Custom.ShowCustomCharValues(taskGeno, iTask_ID, (int)UI.WorkBreakDown, iTaskRevNo, ref oDsCharacters, iReturn, 0, false, out sErr, false,false);
                if (iReturn < 0) throw (new Exception("Error in retrieving custom properties values."));

                //Update into tables every time with Datasets Changes.
                if (iReturn > 0)
                {
                    FillCustomProperty(iTask_ID, iTaskRevNo, oDsCharacters, 0);
                }
            }
            catch (Exception _e)
            {
                // Failures are reported only when the caller asks for it, so loads can run
                // silently.
                if(bShowFailureMessage)MessageBox.Show(oTools.GetMessage("Failed to get custom properties.", 2100322, true) + "\n\n" + _e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // iTaskGenoChanges is set to 1 on every exit, including the early return and
                // failures.
                iTaskGenoChanges = 1;
                sErr = null;
                Custom = null;
                DS_UserPermission = null;
            }
            try { File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n"); } catch { }
        }

        #endregion
        //--------------------------------------------------------------------------------------------------

    }
}
