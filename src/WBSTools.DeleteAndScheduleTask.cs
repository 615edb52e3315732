/*
 * Links a selected WBS task to its related document records, deletes a set of selected tasks,
 * schedules tasks or schedules them and starts their workflows, and checks whether any task in a
 * table has plan status 1. Each public method reads task rows from DataSets handed in by the
 * caller, fills the input table of a schema fetched from the gateway object oNucleus_Task, calls
 * the gateway, and then reads the per-row _PROCESS_STATUS_ column and the PROCESS_DETAILS table to
 * choose which message to show. oNucleus_Task is an instance field that is created on first use
 * and then shared by DeleteTask and SheduleTask. Errors are mostly shown in a message box and
 * logged through oTools.ErrorLog rather than rethrown, while SheduleTask reports them through sErr
 * and a -1 return.
 */
#region NameSpaces
using System;
using System.Data;
using System.Windows.Forms;

using Shared;

using Utilities;
using Nucleus_GateWay;
using WSecurity;
using WMsg;
using Search;

using System.Text;
using WBizLogics;

using System.Xml.Xsl;
#endregion
namespace WorkBreakdown
{
    /// <summary>
    /// Functions controlling the general actions of the Work Breakdown Structure(WBS) module.
    /// </summary>
	public partial class WBSTools
	{
        /// <summary>
        /// To Add related items from Documents
        /// </summary>
        /// <param name="oDsTasksDummy"></param> DataSet to hold the tasks
        private  void  AddRelatedItem(DataSet  oDsTasksDummy, DataSet  oDsCopiedRows , int iSelectedTskId, int iOrderId, string sOrderNo, string sOrderName)
        {

            // This local iStatus holds the results of GetObjectDetails and AddRelatedItemsToTask;
            // the instance field this.iStatus is a separate value, passed by reference to the
            // WBSFunctions constructor below.
            int iStatus = -1;
            // These start at -1, but int.TryParse writes 0 to its out argument when parsing fails,
            // so an empty or non-numeric cell leaves 0 here, not -1.
            int iRevNo = -1, iWbsId = -1, iIs_Summary = -1;
            // iPath is filled by AddRelatedItemsToTask through its out parameter; linkcount counts
            // the existing related records whose LINK_TYPE and OBJECT_TYPE are both 0.
            int iPath = 0, linkcount = 0;
            bool bIsContinueLink = false;
            string sErr = string.Empty;
            string sTaskName = string.Empty;
            string sHeader = string.Empty;
            string sMessage = string.Empty;
            string[] sReceps = new string[1];
            string[] Cc = new string[1];
            DataRow oDrTemp;
            DataTable dtAdditional = new DataTable();



            // oDsTaskRelatedRecords is first filled by GetObjectDetails, then passed by ref to
            // AddRelatedItemsToTask, and finally given to Update_ApprovalCodes, so one DataSet
            // carries the related records through all three calls.
            DataSet oDsTaskRelatedRecords = new DataSet(); 
            DataSet oDsChildRecords = new DataSet(); 
            DataSet oDsTaskLinkRecords = new DataSet();
            DataSet oDsDocLinkRecords = new DataSet();

            DataSet oDsSchema = new DataSet();
     
            EPCBL.WBS WBS_Functions;
            WSecurity.CSecurity oSecurityUsers = new CSecurity(ref oTools);
            Utilities.WBSPublicTools m_oPrTools = new WBSPublicTools(ref oTools);

            WBSFunctions oWBSFunctions = null;

            try
            {
                // With a null DataSet, no tables or no rows, the method returns without a message
                // and changes nothing.
                if ( oDsTasksDummy != null && oDsTasksDummy.Tables.Count > 0 && oDsTasksDummy.Tables[0].Rows.Count > 0)
                {
                    
                    int.TryParse(oDsTasksDummy.Tables[0].Rows[0]["TASK_REVNO"].ToString(), out iRevNo);
                    int.TryParse(oDsTasksDummy.Tables[0].Rows[0]["WBS_ID"].ToString(), out iWbsId);
                    int.TryParse(oDsTasksDummy.Tables[0].Rows[0]["IS_SUMMARY"].ToString(), out iIs_Summary);

                    // The helper receives the instance field iStatus by reference; it is the
                    // object whose AddRelatedItemsToTask runs later, after its iPart_Geno_key has
                    // been set.
                    if (oWBSFunctions == null) oWBSFunctions = new WBSFunctions(ref oTools, ref this.iStatus);
                    //***********************Security Check 
                    DataSet odSetSec = null;
                    DataTable oDTableSec = null;
                    bool canEditItemAsPerSecurity = false;
                    bool isUserInActive = false;
                    bool bUserIsInActive = false;
                    string sSecMessage = string.Empty;

                    // The permission check is skipped when the task has a workflow and the current
                    // user is in its active stage. Otherwise SM_CheckSecurity decides. When
                    // HasWorkFlow or CurrUsrInActStage does not return SUCCESS, no check runs and
                    // linking goes on.
                    try
                    {
                        // SM_CheckSecurity receives a one-row table holding the selected task id
                        // as OBJECT_ID. It may add USER_IN_ACTIVE and SEC_MESSAGE columns to this
                        // table, which are read right after the call.
                        odSetSec = new DataSet();
                        oDTableSec = new DataTable();
                        oDTableSec.Columns.Add("OBJECT_ID", typeof(int));
                        odSetSec.Tables.Add(oDTableSec);
                        DataRow dRow = oDTableSec.NewRow();
                        dRow["OBJECT_ID"] = iSelectedTskId;
                        oDTableSec.Rows.Add(dRow);
                        oDTableSec.AcceptChanges();
                        Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
                        //Check whether the task has associated workflow.
                        if (oWorkflow.HasWorkFlow(iSelectedTskId, "TSK", out bool hasWorkflow, out int iWfTeamId, out sErr) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            if (hasWorkflow == true)
                            {
                                //Check whether current user belongs to the active stage
                                if (oWorkflow.CurrUsrInActStage(iSelectedTskId, "TSK", out bool blnIsInCurrStage, out sErr) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                                {
                                    // Only a user outside the active workflow stage has to pass
                                    // the security check.
                                    if (blnIsInCurrStage == false)
                                    {
                                        //***********************************     Check user's group wether they have Security permission
                                        canEditItemAsPerSecurity = oSecurityUsers.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WORKBREAKDOWNSTRUCTURE, ref odSetSec, oTools.LoginName, CSecurity.SecurityAccess.EDITPROCESS);
                                        if (odSetSec.Tables[0].Columns.Contains("USER_IN_ACTIVE"))
                                        {
                                            if (odSetSec.Tables[0].Rows.Count > 0)
                                            {
                                                int.TryParse(odSetSec.Tables[0].Rows[0]["USER_IN_ACTIVE"].ToString(), out int iUserInActive);
                                                // Only a stored value of exactly 1 sets the flag.
                                                // Any other number, or text that does not parse
                                                // (which TryParse turns into 0), leaves it false.
                                                bUserIsInActive = iUserInActive == 1 ? true : false;
                                            }
                                        }
                                        if (!canEditItemAsPerSecurity)
                                        {
                                            if (odSetSec.Tables[0].Columns.Contains("SEC_MESSAGE"))
                                            {
                                                if (odSetSec.Tables[0].Rows.Count > 0) sSecMessage = odSetSec.Tables[0].Rows[0]["SEC_MESSAGE"].ToString();
                                            }

                                        }
                                        // Linking continues when either flag is true. For example,
                                        // canEditItemAsPerSecurity false with USER_IN_ACTIVE = 1
                                        // goes on with no message, while both false shows
                                        // SEC_MESSAGE and returns.
                                        if (!(bUserIsInActive || canEditItemAsPerSecurity))
                                        {
                                            if (!canEditItemAsPerSecurity) MessageBox.Show(sSecMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //***********************************     Check user's group wether they have Security permission
                                canEditItemAsPerSecurity = oSecurityUsers.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WORKBREAKDOWNSTRUCTURE, ref odSetSec, oTools.LoginName, CSecurity.SecurityAccess.EDITPROCESS);
                                // Path for a task with no workflow: the same permission and
                                // USER_IN_ACTIVE rules as in the workflow branch apply.
                                if (odSetSec.Tables[0].Columns.Contains("USER_IN_ACTIVE"))
                                {
                                    if (odSetSec.Tables[0].Rows.Count > 0)
                                    {
                                        int.TryParse(odSetSec.Tables[0].Rows[0]["USER_IN_ACTIVE"].ToString(), out int iUserInActive);
                                        bUserIsInActive = iUserInActive == 1 ? true : false;
                                    }
                                }
                                if (!canEditItemAsPerSecurity)
                                {
                                    if (odSetSec.Tables[0].Columns.Contains("SEC_MESSAGE"))
                                    {
                                        if (odSetSec.Tables[0].Rows.Count > 0) sSecMessage = odSetSec.Tables[0].Rows[0]["SEC_MESSAGE"].ToString();
                                    }

                                }
                                if (!(bUserIsInActive || canEditItemAsPerSecurity))
                                {
                                    if (!canEditItemAsPerSecurity) MessageBox.Show(sSecMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error in the security check is shown and stops the link.
                        MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The return leaves the method before anything is linked; the finally
                        // block still clears the security references.
                        return;
                    }
                    finally { odSetSec = null; oDTableSec = null; }

                    // Builds a one-row input table that describes the selected task to
                    // AddRelatedItemsToTask; its columns are filled from the matching TASKS row
                    // below.
                    oDsChildRecords.Tables.Add();
                    oDsChildRecords.Tables[0].Columns.Add("ICALLED_FROM_WBS", typeof(int));//To known it is caleed from WBS
                    oDsChildRecords.Tables[0].Columns.Add("WBS_ID", typeof(int));
                    oDsChildRecords.Tables[0].Columns.Add("GENO_KEY", typeof(int));
                    oDsChildRecords.Tables[0].Columns.Add("TASK_ID", typeof(int));
                    oDsChildRecords.Tables[0].Columns.Add("ORDER_ID", typeof(int));
                    oDsChildRecords.Tables[0].Columns.Add("DOC_GENO_KEY", typeof(int));
                    oDsChildRecords.Tables[0].Columns.Add("GENO_STRING", typeof(string));
                    oDsChildRecords.Tables[0].Columns.Add("SDOC_NO", typeof(string));
                    oDsChildRecords.Tables[0].Columns.Add("SSHEET_NO", typeof(string));
                    oDsChildRecords.Tables[0].Columns.Add("SCLIENT_DOC_NO", typeof(string));
                    oDsChildRecords.Tables[0].Columns.Add("SVEND_DOC", typeof(string));
                    oDsChildRecords.Tables[0].Columns.Add("WF_TEAM_ID", typeof(int));
                    oDsChildRecords.Tables[0].Columns.Add("SUMM_TASK", typeof(int));
                    oDsChildRecords.Tables[0].Columns.Add("AREA_CODE", typeof(string));
                    oDsChildRecords.Tables[0].Columns.Add("SYSTEM_CODE", typeof(string));
                    oDsChildRecords.Tables[0].Columns.Add("IS_DOCUMENTTASK", typeof(int));
                    oDsChildRecords.Tables[0].Columns.Add("PART_GENO_KEY", typeof(int));
                    oDsChildRecords.Tables[0].Columns.Add("ORGIN_NAME_CODE", typeof(string));
                    oDsChildRecords.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                    oDsChildRecords.Tables[0].Columns.Add("ORDER_DESCRIPTION", typeof(string));
                    oDsChildRecords.Tables[0].Columns.Add("ORDER_NUMBER", typeof(string));

                    if (!oDsChildRecords.Tables[0].Columns.Contains("APP_REQ_CODE"))  
                    {
                        oDsChildRecords.Tables[0].Columns.Add("APP_REQ_CODE", typeof(string));  
                    }



                    oDsChildRecords.AcceptChanges();

                    oDrTemp = oDsChildRecords.Tables[0].NewRow();
                    // The row is marked with 0 in ICALLED_FROM_WBS.
                    oDrTemp["ICALLED_FROM_WBS"] = 0;

                    oDrTemp["ORDER_ID"] = iOrderId;
                    // A null sOrderNo or sOrderName throws a NullReferenceException here, which
                    // the outer catch shows and logs.
                    if (sOrderNo.Length > 0) oDrTemp["ORDER_NO"] = sOrderNo;
                    if (sOrderName.Length > 0) oDrTemp["ORDER_DESCRIPTION"] = sOrderName;


                    // The task row is looked up in the table named TASKS, while the guard above
                    // only checked Tables[0]. If no row matches, CurTaskRows[0] throws and the
                    // outer catch reports it.
                    DataRow[] CurTaskRows = oDsTasksDummy.Tables["TASKS"].Select("TASK_ID=" + iSelectedTskId);

                    // Empty cells become 0. Non-empty text is converted to the int column type
                    // when assigned, and text that cannot convert throws.
                    if (CurTaskRows[0]["WBS_ID"].ToString().Length > 0)
                        oDrTemp["WBS_ID"] = CurTaskRows[0]["WBS_ID"].ToString();

                    else
                        oDrTemp["WBS_ID"] = 0;

                    if (CurTaskRows[0]["GENO_KEY"].ToString().Length > 0)
                        oDrTemp["GENO_KEY"] = CurTaskRows[0]["GENO_KEY"].ToString();
                    else
                        oDrTemp["GENO_KEY"] = 0;

                    if (CurTaskRows[0]["TASK_ID"].ToString().Length > 0)
                        oDrTemp["TASK_ID"] = CurTaskRows[0]["TASK_ID"].ToString();
                    else
                        oDrTemp["TASK_ID"] = 0;


                    // Convert.ToInt32 throws a FormatException for non-numeric text, which ends
                    // the method through the outer catch.
                    if (CurTaskRows[0]["DOC_GENO_KEY"].ToString().Length > 0)
                        oDrTemp["DOC_GENO_KEY"] = Convert.ToInt32(CurTaskRows[0]["DOC_GENO_KEY"].ToString());
                    else
                        oDrTemp["DOC_GENO_KEY"] = 0;

                    if (CurTaskRows[0]["PART_GENO_KEY"].ToString().Length > 0)
                        oDrTemp["PART_GENO_KEY"] = Convert.ToInt32(CurTaskRows[0]["PART_GENO_KEY"].ToString());
                    else
                        oDrTemp["PART_GENO_KEY"] = 0;

                    // The target column GENO_STRING is filled from DOC_GENEALOGY_STRING in the
                    // source row, so the names differ between the two tables.
                    oDrTemp["GENO_STRING"] = CurTaskRows[0]["DOC_GENEALOGY_STRING"].ToString();

                    oDrTemp["SDOC_NO"] = CurTaskRows[0]["DOC_NO"].ToString();
                    oDrTemp["SSHEET_NO"] = CurTaskRows[0]["SHEET_NO"].ToString();

                    oDrTemp["SVEND_DOC"] = CurTaskRows[0]["VENDOR_DOC_NO"].ToString();
                    oDrTemp["SCLIENT_DOC_NO"] = CurTaskRows[0]["CLIENT_DOC_NO"].ToString();
                    int iWFTeamId = -1;
                    // An empty cell stores -1, but a non-empty cell that fails TryParse stores 0.
                    if (CurTaskRows[0]["WF_TEAM_ID"].ToString().Length > 0)
                    {
                        int.TryParse(CurTaskRows[0]["WF_TEAM_ID"].ToString(), out iWFTeamId);
                        oDrTemp["WF_TEAM_ID"] = iWFTeamId;
                    }
                    else
                        oDrTemp["WF_TEAM_ID"] = -1;

                    int iIsSummary=-1;
                    // An empty IS_SUMMARY stores 0 in SUMM_TASK, while a non-numeric one also ends
                    // as 0 through TryParse.
                    if (CurTaskRows[0]["IS_SUMMARY"].ToString().Length > 0)
                    {

                        int.TryParse(CurTaskRows[0]["IS_SUMMARY"].ToString(), out iIsSummary);
                        oDrTemp["SUMM_TASK"] = iIsSummary;
                    }

                    else
                        oDrTemp["SUMM_TASK"] = 0;

                    // AREA_CODE and SYSTEM_CODE stay DBNull when the source is empty. SYSTEM_CODE
                    // is taken from the GROUP_CODE column.
                    if (CurTaskRows[0]["AREA_CODE"].ToString().Length > 0)
                        oDrTemp["AREA_CODE"] = CurTaskRows[0]["AREA_CODE"].ToString();


                    if (CurTaskRows[0]["GROUP_CODE"].ToString().Length > 0)
                        oDrTemp["SYSTEM_CODE"] = CurTaskRows[0]["GROUP_CODE"].ToString();

                    oDrTemp["IS_DOCUMENTTASK"] = CurTaskRows[0]["IS_DOCUMENTTASK"];

                    // The source column APR_REQ_CODE feeds the target column APP_REQ_CODE; both
                    // are copied only when non-empty.
                    if (CurTaskRows[0]["APR_REQ_CODE"].ToString().Length > 0) oDrTemp["APP_REQ_CODE"] = CurTaskRows[0]["APR_REQ_CODE"];
                    if (CurTaskRows[0]["ORGIN_NAME_CODE"].ToString().Length > 0) oDrTemp["ORGIN_NAME_CODE"] = CurTaskRows[0]["ORGIN_NAME_CODE"];

                    oDsChildRecords.Tables[0].Rows.Add(oDrTemp);
                    oDsChildRecords.AcceptChanges();

                    // Replaces the revision read from the first row with the selected task's own
                    // revision. Non-numeric text throws here.
                    if (CurTaskRows[0]["TASK_REVNO"].ToString() != "")
                        iRevNo = System.Convert.ToInt32(CurTaskRows[0]["TASK_REVNO"].ToString());

                    /************** Get Current Task info from Datbase ***/
                    WBS_Functions = new EPCBL.WBS(ref oTools);

                    // GetObjectDetails fills oDsTaskRelatedRecords with the task's existing
                    // related records; any status other than 1 becomes an exception carrying sErr.
                    iStatus = WBS_Functions.GetObjectDetails(iSelectedTskId, ref oDsTaskRelatedRecords, out sErr);
                    WBS_Functions = null;

                    if (!(iStatus == 1))
                        throw new Exception("Failed to collect object details" + "\n" + sErr);


                    if (oDsTaskRelatedRecords != null && oDsTaskRelatedRecords.Tables.Count > 0 && oDsTaskRelatedRecords.Tables[0].Rows.Count > 0)
                    {
                        // The count is taken before AddRelatedItemsToTask changes
                        // oDsTaskRelatedRecords.
                        linkcount = oDsTaskRelatedRecords.Tables[0].Select("LINK_TYPE=0 AND OBJECT_TYPE=0").Length;
                    }
                    WBSFunctions oWBSFunctions1 = new WBSFunctions(ref oTools);
                    // DisableLinkedDoc runs on a separate WBSFunctions instance, and its result is
                    // passed on as bIsContinueLink. sErr is overwritten by this call.
                    bIsContinueLink = oWBSFunctions1.DisableLinkedDoc(iSelectedTskId, out sErr);
                    // int.Parse succeeds because PART_GENO_KEY was always set to an int above, 0
                    // when the source was empty. The value must be set on oWBSFunctions before
                    // AddRelatedItemsToTask runs.
                    oWBSFunctions.iPart_Geno_key = int.Parse(oDrTemp["PART_GENO_KEY"].ToString()); 

                    // Adds the related items described by oDsChildRecords to the task. The
                    // related, link and document-link DataSets are passed by ref so that the call
                    // can fill or change them.
                    iStatus = oWBSFunctions.AddRelatedItemsToTask(Shared.Enumerators.WorkBreakdown.ObjectType.TASK,
                        oDsChildRecords, ref oDsTaskRelatedRecords,
                        ref oDsTaskLinkRecords, iRevNo, ref oDsDocLinkRecords, out sErr, out iPath, bIsContinueLink,
                        string.Empty, Shared.Enumerators.AddFileType.TASK);



                    // Any status other than 1 is turned into an exception so that the outer catch
                    // shows and logs sErr.
                    if (!(iStatus == 1))
                        throw new Exception(sErr);

                    /////Document Defination
                    if (oDsTaskRelatedRecords !=null 
                        && oDsTaskRelatedRecords.Tables.Count >0 
                        && oDsTaskRelatedRecords.Tables[0].Rows.Count >0)
                    {
                        DataRow [] CurTaskRowsTg = oDsTasksDummy.Tables["TASKS"].Select("TASK_ID=" + iSelectedTskId);
                        CurTaskRowsTg[0]["HAS_DOCUMENT"] = 1;
                        CurTaskRowsTg[0].AcceptChanges();
                    }
                   

                    try
                    {
                        // ToString never returns null, so only the empty-string test matters.
                        // Approval codes are updated only when the task carries an APR_REQ_CODE.
                        if (CurTaskRows[0]["APR_REQ_CODE"].ToString() != null && CurTaskRows[0]["APR_REQ_CODE"].ToString() != "")
                        {
                            DocumentTools docTool = new DocumentTools(ref oTools);
                            // Any exception from this update is caught by the empty catch below,
                            // so it shows no message and does not reach the outer catch.
                            docTool.Update_ApprovalCodes(oDsTaskRelatedRecords, CurTaskRows[0]["APR_REQ_CODE"].ToString(), Type.Missing, Type.Missing, Type.Missing, -1, ref sErr, true);
                        }
                    }
                    catch { }
                }
                      
            }
            catch (Exception ex)
            {
                // The message box appears only for a non-empty exception message. A failure inside
                // ErrorLog is ignored so that it cannot raise a second error from this handler.
                sErr = ex.Message.ToString();
                if (sErr.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddRelatedItem", "WBSTools", "WorkBreakdown");
                }
                catch { }
            }


        }


        /// <summary>
        /// To Delete Tasks
        /// </summary>
        /// <param name="oDsCopiedRows"></param> DataSet containing copied rows
        /// <param name="bServiceSuccess"> </param> to tell wether service is successfull or not
        public  void DeleteTask(DataSet oDsCopiedRows, ref bool bServiceSuccess)
        {
            int iStatus = -1;
            int iLogId = -1;
            string sErr = string.Empty;
            string sMessage = string.Empty;
            string sHeader = string.Empty;
            string sTaskName = string.Empty;
            StringBuilder oSb = new StringBuilder(), oSbDocNo;
            DataTable oDtDuplicate = null;
            DataTable oDtTask = new DataTable();
            DataSet oDsTasks = null;
            DataSet oDsTasksInput = new DataSet();
            DataRow oDr;
            DataSet oDsService = new DataSet();
            DataSet oDsDeleteMulti = new DataSet();
            DataSet oDsDeleteMultiOut = new DataSet();
            Workflow.cWorkFlow oWorkflow = null;
            WBSFunctions oWBSFunctions = null;
            Nucleus_GateWay.cUtilities Nucleus_Utilities = null;

            DataRow[] oDrSummTask = null;
            try
            {
                // A status text is shown before any work starts.
                oTools.Msg("Deleting a task, please wait...");
                Cursor.Current = Cursors.Default;

                oWorkflow = new Workflow.cWorkFlow(ref oTools);
                if (oWBSFunctions == null) oWBSFunctions = new  WBSFunctions(ref oTools);

                // With no copied rows, nothing is deleted and bServiceSuccess keeps the value the
                // caller passed.
                if (oDsCopiedRows != null && oDsCopiedRows.Tables.Count > 0 && oDsCopiedRows.Tables[0].Rows.Count > 0)
                {

                    // Works on a copy, so sorting its DefaultView below leaves the caller's table
                    // untouched.
                    oDtDuplicate = oDsCopiedRows.Tables[0].Copy();


                    if (oDtDuplicate == null || oDtDuplicate.Rows.Count == 0)
                        return;

                    oSb = new StringBuilder();
                    oSbDocNo = new StringBuilder();
                    sMessage = string.Empty;

                    if (oDtDuplicate.Rows.Count > 0)
                    {
                        if (oDtDuplicate.Rows.Count > 0)
                        {
                            // If any selected row has IS_SUMMARY = 1, the confirmation uses
                            // message M_9466; otherwise it uses M_9476.
                            oDrSummTask = oDtDuplicate.Select("IS_SUMMARY = " + 1);

                            if(oDrSummTask!=null && oDrSummTask.Length>0)
                            {
                                sMessage = WMsg.MsgManager.GetMessage("M_9466");
                            }
                            else
                            {
                                sMessage = WMsg.MsgManager.GetMessage("M_9476");
                            }
                        }
                        else
                            sMessage = WMsg.MsgManager.GetCaptions("M_8378");

                        //If user does not want to delete the task/child task, return
                        if (MessageBox.Show(sMessage, oTools.ApplicationName,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2) == DialogResult.No) return;
                    }



                    // The gateway object is created on first use and kept in the instance field
                    // for later calls.
                    if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                    //Get schema for task deletion
                    iStatus = (int)oNucleus_Task.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.DELETE, ref oDsService, out sErr);
                    //Report error and exit fuction.
                    if (iStatus != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        throw new Exception(sErr);


                    DataTable dtSortedTasks = new DataTable();

                    // Rows are sent in ascending SLNO order, and PROCESS_ID numbers them from 1.
                    // For example, SLNO values 7, 3 and 5 are sent as 3, 5 and 7 with PROCESS_ID
                    // 1, 2 and 3.
                    oDtDuplicate.DefaultView.Sort = "SLNO ASC";
                    dtSortedTasks = oDtDuplicate.DefaultView.ToTable();
                    dtSortedTasks.AcceptChanges();

                    for (int iPrTlCount = 0; iPrTlCount < dtSortedTasks.Rows.Count; iPrTlCount++)
                    {
                        oDr = oDsService.Tables["INPUT_MAIN"].NewRow();
                        oDr["PROCESS_ID"] = iPrTlCount + 1;
                        oDr["TASK_ID"] = dtSortedTasks.Rows[iPrTlCount]["TASK_ID"];

                        oDsService.Tables["INPUT_MAIN"].Rows.Add(oDr);
                    }

                    oDsService.AcceptChanges();

                    // Clears the sort again once the sorted copy has been taken.
                    oDtDuplicate.DefaultView.Sort = "";


                    Shared.NucleusEnumerators.ReturnCode_Nucleus eReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.FAILURE;

                    //Call delete tasks function of the WBS class
                    eReturnCode = oNucleus_Task.ManageTask(Shared.NucleusEnumerators.Task.Operations.DELETE, ref oDsService, out sErr);


                    // Success is reported to the caller as soon as any single row has
                    // _PROCESS_STATUS_ 1, even if other rows failed.
                    if (oDsService.Tables.Contains("INPUT_MAIN") && oDsService.Tables["INPUT_MAIN"].Rows.Count > 0 && oDsService.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                    {
                        if (oDsService.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_=1").Length > 0)
                            bServiceSuccess = true;
                    }


                    // A failed call with more than one detail row, or a successful call with at
                    // least one detail row, opens the status window. Every other case goes to the
                    // last branch.
                    if (eReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS && oDsService.Tables.Contains("PROCESS_DETAILS") && oDsService.Tables["PROCESS_DETAILS"].Rows.Count > 1)
                    {
                        oDsDeleteMulti = new DataSet();
                        oDsDeleteMulti.Merge(oDsService.Tables["PROCESS_DETAILS"]);


                        Nucleus_Utilities = new Nucleus_GateWay.cUtilities(ref  oTools);
                        sMessage = "Status of delete operation";
                        // CreateErrorTable reshapes the merged details by ref for display. A -1
                        // status with a message shows that message and returns before the window.
                        iStatus = Nucleus_Utilities.CreateErrorTable(ref  oDsDeleteMulti, out  sErr);
                        if (iStatus == -1 && sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return;
                        }

                        if (oDsDeleteMulti != null && oDsDeleteMulti.Tables.Count > 0 && oDsDeleteMulti.Tables[0].Rows.Count > 0)
                        {
                            // The window opens only when the reshaped table has rows; iLogId is
                            // passed by ref to ShowHelpWindow.
                            Nucleus_Utilities.ShowHelpWindow(oDsDeleteMulti, sMessage, 0, ref iLogId);
                        }
                    }
                    else if (eReturnCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS && oDsService.Tables.Contains("PROCESS_DETAILS") && oDsService.Tables["PROCESS_DETAILS"].Rows.Count > 0)
                    {
                        oDsDeleteMulti = new DataSet();
                        oDsDeleteMulti.Merge(oDsService.Tables["PROCESS_DETAILS"]);


                        Nucleus_Utilities = new Nucleus_GateWay.cUtilities(ref  oTools);
                        sMessage = "Status of delete operation";
                        iStatus = Nucleus_Utilities.CreateErrorTable(ref  oDsDeleteMulti, out  sErr);
                        if (iStatus == -1 && sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return;
                        }

                        if (oDsDeleteMulti != null && oDsDeleteMulti.Tables.Count > 0 && oDsDeleteMulti.Tables[0].Rows.Count > 0)
                        {
                            Nucleus_Utilities.ShowHelpWindow(oDsDeleteMulti, sMessage, 0, ref iLogId);
                        }
                    }
                    else
                    {

                        // Only a non-empty sErr turns a non-SUCCESS code into an exception here;
                        // with an empty sErr the code continues to the lines below.
                        if (eReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            if (sErr != string.Empty)
                            {
                                throw new Exception(sErr);
                            }

                        }

                        // This branch sets bServiceSuccess to true and shows message M_3711.
                        bServiceSuccess = true;
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3711"),
                              oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown with an Information icon and logged; a failure inside
                // ErrorLog is swallowed.
                sErr = ex.Message;
                if (sErr.Length > 0) MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "DeleteTask", "WBSTools", "Framework");
                }
                catch
                {

                }
                
            }
            finally
            {

            }

        }


        /// <summary>
        /// Schedules and/or starts the task(s)
        /// </summary> 
        /// 
        public int SheduleTask(int iScheduleOnly, DataSet oDsCopiedRows, ref string sErr, bool DontShowMsg = false)
        {

            // iUnSchedlCnt counts rows whose STATUS is 1 or more, and iCrtlCnt counts rows whose
            // STATUS is exactly 1.
            int iUnSchedlCnt = 0;
            int iCrtlCnt = 0;
            int iBypassValuefromSetting = -1;
            

            DataSet oDsTasks = new DataSet();
            DataTable dt = new DataTable();
            DataSet oDsAddRemove = new DataSet();
           
            Utilities.WBSPublicTools m_oPrTools = new WBSPublicTools(ref oTools);

            try
            {
                // The setting value is read once. When it equals 1, each row's addition to
                // iUnSchedlCnt is undone in the same pass.
                iBypassValuefromSetting = m_oPrTools.AllowStartWFWithoutScheduling();

                // These two calls fill and then trim oDsAddRemove by ref from the copied rows.
                // Only its first table is read afterwards.
                GetTaskList(ref oDsAddRemove, oDsCopiedRows);
                RemovechildIfExits(ref oDsAddRemove);
                if (oDsAddRemove != null && oDsAddRemove.Tables.Count > 0 && oDsAddRemove.Tables[0].Rows.Count > 0)
                {
                    dt = oDsAddRemove.Tables[0];
                    for (int iIndex = 0; iIndex < dt.Rows.Count; iIndex++)
                    {
                        // For STATUS values 0, 2 and 1 with the setting not 1, the loop ends with
                        // iUnSchedlCnt 2 and iCrtlCnt 1. With the setting 1, iUnSchedlCnt drops
                        // back to 0 after each row, since the decrement never takes it below 0.
                        if (Convert.ToInt32(dt.Rows[iIndex]["STATUS"]) >= 1)
                            iUnSchedlCnt++;
                        if (Convert.ToInt32(dt.Rows[iIndex]["STATUS"]) == 1)
                            iCrtlCnt++;
                        if (iBypassValuefromSetting == 1)
                        {
                            if(iUnSchedlCnt > 0)
                                iUnSchedlCnt--;
                        }

                    }
                }
                else
                    return -1;

                bool bScheduleAndstartWF = false;
                // Only iScheduleOnly = 1 means schedule only. Any other value schedules the tasks
                // and also starts their workflows.
                if (iScheduleOnly != 1)
                {
                    bScheduleAndstartWF = true;
                }
          
                string sMessage = string.Empty;
                DataSet oDsstatus = new DataSet();


                if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                Nucleus_GateWay.cUtilities Nucleus_Utilities = new Nucleus_GateWay.cUtilities(ref oTools);

                var eReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.FAILURE;
                // Only a FAILURE code stops here, by throwing message M_5988; any other code goes
                // on to fill the schema.
                eReturnCode = oNucleus_Task.GetSchemaTaskScheduleAndStartWorkflow(ref oDsstatus, out sMessage);

                if (eReturnCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.FAILURE)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                }

                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int iIndex = 0; iIndex < dt.Rows.Count; iIndex++)
                    {
                        DataRow oDr = oDsstatus.Tables["INPUT_MAIN"].NewRow();
                        // PROCESS_ID starts at 0 here, whereas DeleteTask starts at 1.
                        oDr["PROCESS_ID"] = iIndex;
                        // An empty TASK_ID makes Convert.ToInt32 throw, which leads to the catch
                        // block and a -1 return.
                        oDr["TASK_ID"] = Convert.ToInt32(dt.Rows[iIndex]["TASK_ID"].ToString());
                        oDsstatus.Tables["INPUT_MAIN"].Rows.Add(oDr);
                    }

                }

                eReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.FAILURE;

                // The result is judged from the per-row _PROCESS_STATUS_ values below rather than
                // from eReturnCode.
                eReturnCode = oNucleus_Task.TaskScheduleAndStartWorkflow(bScheduleAndstartWF, ref oDsstatus, out sMessage);


                //SHOW ERROR DETAILS
                if (oDsstatus.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1").Length>0)
                {
                    if (bScheduleAndstartWF)
                        sErr = WMsg.MsgManager.GetMessage("M_6928");
                    else
                        sErr = WMsg.MsgManager.GetMessage("M_6927");

                    // ISNULL treats a detail row with no PROCESS_STATUS as failed.
                    if (oDsstatus.Tables.Contains("PROCESS_DETAILS") && oDsstatus.Tables["PROCESS_DETAILS"].Rows.Count > 0 && oDsstatus.Tables["PROCESS_DETAILS"].Select("ISNULL(PROCESS_STATUS,0) <> 1").Length > 0)
                    {
                        // Answering Yes opens a window that lists only the failed detail rows.
                        if (MessageBox.Show(sErr + WMsg.MsgManager.GetMessage("M_799"),
                        oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {

                            DataSet oDrErrors = new DataSet();
                            int iRowIndex = 0;
                            oDrErrors.Merge(oDsstatus.Tables["PROCESS_DETAILS"].Select("ISNULL(PROCESS_STATUS,0) <> 1"));
                            Nucleus_Utilities.ShowHelpWindow(oDrErrors, "Status of Task Scheduling", 0, ref iRowIndex);
                        }


                        // When the number of failed detail rows equals the number of input tasks,
                        // sErr is cleared and -1 is returned. For example, 3 tasks with 3 failed
                        // details give -1, while 2 failed details go on and return 1 with sErr
                        // still holding the failure text.
                        if (oDsstatus.Tables["PROCESS_DETAILS"].Select("ISNULL(PROCESS_STATUS,0) <> 1").Length== oDsstatus.Tables["INPUT_MAIN"].Rows.Count)
                        {
                            sErr = string.Empty;
                            return -1;
                        }
                    }
                    else
                    {
                        // Without failed detail rows, the gateway's sMessage is appended to the
                        // failure text in a single OK box.
                        MessageBox.Show(sErr + sMessage,
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Question);
                    }

                }
                else
                {
                    // DontShowMsg suppresses only these success messages; failure messages above
                    // are still shown.
                    if (!DontShowMsg)
                    {
                        if (bScheduleAndstartWF)
                        {
                            //Start and Sceduled successfull 
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3728"),
                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            //Scheduled successfull
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3730"),
                             oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }

                // After a start, tasks that succeeded may have their first workflow stage
                // bypassed, depending on the team setting read below.
                if(bScheduleAndstartWF)
                {
                    DataRow[] drSuccess = oDsstatus.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = 1");
                    if (drSuccess!=null && drSuccess.Length>0)
                    {
                        string[] sTasks = new string[drSuccess.Length];
                        for (int i = 0; i < drSuccess.Length; i++)
                        {
                            sTasks[i] = drSuccess[i]["TASK_ID"].ToString();
                        }

                        if (oDsAddRemove != null && oDsAddRemove.Tables.Count > 0 && oDsAddRemove.Tables[0].Rows.Count > 0) 
                        {
                     
                            // The first stage is skipped only when every listed task has the same
                            // WF_TEAM_ID as the first row, which has one; mixed teams skip nothing.
                            if (oDsAddRemove.Tables[0].Rows[0]["WF_TEAM_ID"] != DBNull.Value && oDsAddRemove.Tables[0].Select("WF_TEAM_ID NOT IN ("+ oDsAddRemove.Tables[0].Rows[0]["WF_TEAM_ID"] + ")").Length == 0)
                            {
                                // The flag BYPASS_FIRST_STAGE_ON_START is read from WF_TEAM_MST
                                // for the shared team. Only a value above 0 calls BypassTasks, and
                                // only for the task ids that succeeded.
                                string sFilter = "WF_TEAM_ID = " + oDsAddRemove.Tables[0].Rows[0]["WF_TEAM_ID"];
                                int iBypassValue = -1;

                                // The returned status is not used; iBypassValue alone decides
                                // whether the bypass runs.
                                Shared.Enumerators.ReturnCodes iStatus = oTools.GetFieldValue("BYPASS_FIRST_STAGE_ON_START", "WF_TEAM_MST", sFilter, out iBypassValue, out sErr);
                                if (iBypassValue > 0)
                                    BypassTasks(sTasks, true, 0);


                            }
                        
                         }
                    }
                 }
                // 1 is returned even when some tasks failed, as long as not every input task has a
                // failed detail row.
                return 1;
            }
            catch (Exception ex)
            {
                // Exceptions are reported only through sErr and the -1 return, with no message
                // box, and are also logged.
                sErr = ex.Message.ToString();
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SheduleTask", "WBSTools", "WorkBreakdown");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Returns 1 when at least one task in oDtSel has PLAN_STATUS = 1 in WBS_DETAILS, and -1
        /// otherwise. A query error or an exception also gives -1, so -1 does not tell "none
        /// scheduled" apart from failure.
        /// </summary>
        private int IsScheduled(DataTable oDtSel)
        {
            string[] sSQL = new string[1];
            string sErr = string.Empty;
            int iRetStatus = -1;
            int iTskId = -1;
            DataSet odSetPlanStatus = new DataSet();

            try
            {
                sSQL[0] = "*, SELECT PLAN_STATUS FROM WBS_DETAILS WHERE TASK_ID  IN( ";
                // Appends each TASK_ID followed by a comma. For example, ids 12 and 15 give
                // "12,15," before the trim below.
                for (int iInd = 0; iInd < oDtSel.Rows.Count; iInd++)
                {

                    // A TASK_ID that fails to parse is added to the list as 0.
                    int.TryParse(oDtSel.Rows[iInd]["TASK_ID"].ToString(), out iTskId);
                    sSQL[0] = sSQL[0] + iTskId + ",";

                }
                // Removes the last character, which is the trailing comma when at least one id was
                // added, and then closes the list.
                sSQL[0] = sSQL[0].Substring(0, sSQL[0].Length - 1);
                sSQL[0] = sSQL[0] + ")";
                // The return value iRetStatus is not consulted; the outcome is read only from the
                // rows GetData placed in odSetPlanStatus.
                iRetStatus = oTools.GetData(oTools.Native, sSQL, ref odSetPlanStatus, out sErr);
                if (odSetPlanStatus != null && odSetPlanStatus.Tables.Count > 0 && odSetPlanStatus.Tables[0].Rows.Count > 0)
                {
                    // One matching row is enough to report the selection as scheduled.
                    DataRow[] sDrow = odSetPlanStatus.Tables[0].Select("PLAN_STATUS = 1");
                    if (sDrow.Length > 0)
                    {
                        return 1;
                    }
                }

                return -1;

            }
            catch (Exception)
            {
                return -1;
            }

        }
	}
}
