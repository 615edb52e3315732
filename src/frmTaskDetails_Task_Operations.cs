/*
 * Builds and submits a bulk update for each task row in oDtTaskForMU that carries no ERROR text,
 * using the values entered on this form. After ValidateTask_BulkUpdate passes, it fetches an
 * update schema from cWorkBreakdownStructure. For every task it fills one INPUT_MAIN row, one
 * INPUT_TASK_DETAILS row and any resource and custom-property rows, all tied together by a
 * PROCESS_ID counted from 1, and sends them through ManageTask. Tasks the server marks as failed
 * or warned are shown in a help window and removed from oDtTaskForMU. Documents linked only to the
 * remaining tasks are then updated through cDocument, and the surviving task ids are left in
 * sUpdatedTaskId.
 */
using System;
using System.Data;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using Shared;
using Nucleus_GateWay;
//---------------------------------------------------------
// Namepsaces needed for integration with ProCADDE
//---------------------------------------------------------
using WSecurity;
using WMsg;
using WIP;
//---------------------------------------------------------
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.Pivot.Core;
using System.Collections.Generic;
using System.Linq;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {


        /// <summary>
        /// Returns -1 when validation fails or any exception is caught. Returns 1 once the flow
        /// reaches its end, whatever status the server gave for individual tasks or documents.
        /// Returns -1 directly if the document schema cannot be fetched. If the task schema cannot
        /// be fetched, it returns whatever ValidateTask_BulkUpdate produced.
        /// </summary>
        private int Update_MultipleTasks()
        {
            //--------------------------
            // Variable declarations
            //--------------------------
            cWorkBreakdownStructure oWF = null;
            cUtilities oUtilities = null;
            cDocument oDoc = null;

            NucleusEnumerators.ReturnCode_Nucleus iRet;
            DataSet dsUpdate = null;
            DataRow drUpdateRow = null;

            //Item Schedule data
            string sStartDate_Item = string.Empty;
            string sFinishDate_Item = string.Empty;

            string sStartDate_Intr = string.Empty;
            string sFinishDate_Intr = string.Empty;

            string sStartDate_Plan = string.Empty;
            string sFinishDate_Plan = string.Empty;

            //Resourses Details
            DataSet dsResourceChanges = new DataSet();
            //
            DataSet dsError = new DataSet();
            DataRow[] drError;

            DataRow[] drSelResourse;
            DataRow[] drSelTaskResourse;

            DataRow drResourseUpdate;

            DataRow drError1;

            // Holds the validation result until the final return overwrites it with 1 or -1. The
            // early return after a failed schema fetch hands back this validation value unchanged.
            int iRet_Process = -1;
            int iWF_ID = -1;
            int iOriginName_ID = -1;

            // Per-task PROCESS_ID counter. Every row built for one task (main, details, resources,
            // custom properties, error) carries the same value, so the server and the help window
            // can group them.
            int iPK_Main = 0;
            int iGeno_Task = -1;
            int iGeno_Doc = -1;

            // Passed unchanged to each ShowHelpWindow call below.
            bool bShowIndividualError = false;
            bool bInvalidObjects = false;
            ArrayList arlFailureProcesses = new ArrayList();
            string sLOVobjectIds = string.Empty;
            string sLOVobjectType = string.Empty;
            string sDocIds = string.Empty;
            bool bAllParentTasks = true;

            string[] AssignArr = null;
            string[] OwnArr = null;
            string[] VerifyArr = null;

            string sToIsMileston = string.Empty;
            string sToIsCustSch = string.Empty;
            string sToDocumentTask = string.Empty;
            try
            {
                // The workflow id lives in the text box's Tag. It stays -1 when the Tag is empty,
                // and that disables both the resource collection and the move-to-workflow block
                // inside the loop.
                if (txtWF.Tag != null && txtWF.Tag.ToString() != "")
                {
                    iWF_ID = Convert.ToInt32(txtWF.Tag);
                }

                // Check for validations
                iRet_Process = ValidateTask_BulkUpdate();
                // A -1 from validation stops the update before anything is sent to the server.
                if (iRet_Process == -1)
                {
                    return iRet_Process;
                }

                //--------------------------
                // Schema Retrieval
                //--------------------------
                oWF = new cWorkBreakdownStructure(ref oTools);
                dsUpdate = new DataSet();

                // Fills dsUpdate with the empty tables the loop writes into: INPUT_MAIN,
                // INPUT_TASK_DETAILS, TASK_CUSTOM_PROPERTY and the two resource tables.
                iRet = oWF.GetSchema_Task(NucleusEnumerators.Task.Operations.Update, ref dsUpdate, ref sErr);

                if (iRet != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    return iRet_Process;
                }

                //--------------------------------
                // Inputing the required schedule values to the dataset for multiple task update/ bulk update
                //
                //---------------------------------

                if (oDsScheduledDetails != null && oDsScheduledDetails.Tables.Count > 0 && oDsScheduledDetails.Tables[0].Rows.Count > 0)
                {

                    // Only the first row of oDsScheduledDetails is read. Each start/finish pair is
                    // copied only when both dates are non-null, so a half-filled pair leaves both
                    // strings empty and those columns untouched on every task.
                    if (oDsScheduledDetails.Tables[0].Rows[0]["FORECAST_START_DATE"] != DBNull.Value && oDsScheduledDetails.Tables[0].Rows[0]["FORECAST_FINISH_DATE"] != DBNull.Value)
                    {
                        sStartDate_Item = oDsScheduledDetails.Tables[0].Rows[0]["FORECAST_START_DATE"].ToString();
                        sFinishDate_Item = oDsScheduledDetails.Tables[0].Rows[0]["FORECAST_FINISH_DATE"].ToString();
                    }

                    if (oDsScheduledDetails.Tables[0].Rows[0]["INTR_START_DATE"] != DBNull.Value && oDsScheduledDetails.Tables[0].Rows[0]["INTR_FINISH_DATE"] != DBNull.Value)
                    {
                        sStartDate_Intr = oDsScheduledDetails.Tables[0].Rows[0]["INTR_START_DATE"].ToString();
                        sFinishDate_Intr = oDsScheduledDetails.Tables[0].Rows[0]["INTR_FINISH_DATE"].ToString();
                    }

                    if (oDsScheduledDetails.Tables[0].Rows[0]["PLAN_START_DATE"] != DBNull.Value && oDsScheduledDetails.Tables[0].Rows[0]["PLAN_FINISH_DATE"] != DBNull.Value)
                    {
                        sStartDate_Plan = oDsScheduledDetails.Tables[0].Rows[0]["PLAN_START_DATE"].ToString();
                        sFinishDate_Plan = oDsScheduledDetails.Tables[0].Rows[0]["PLAN_FINISH_DATE"].ToString();
                    }

                }
                //
                if (iWF_ID > 0)
                {
                    // Cleared first so that, unless CollectResourseInformationforTaskBulkUpdate
                    // fills it again, no resource rows from an earlier run reach the add-resources
                    // step in the loop.
                    oDsTaskBasedResourse = null;
                    CollectResourseInformationforTaskBulkUpdate();
                    // sTaskList is a form field. When it is empty, dsResourceChanges stays an
                    // empty DataSet and no resources are queued for removal.
                    if (sTaskList.Length > 0)
                        iRet_Process = collectResourseInformationfromDurTable(sTaskList, ref dsResourceChanges, ref sErr);

                }
                //Collect the Task Origination value
                if (GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                {
                    // Read once before the loop. The loop writes this same value into
                    // DOC_ORGIN_CODE for every task.
                    iOriginName_ID = Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                }
                //-----------------------------------------------------------------------
                // Build information to be sent to the get characteristics class library
                //-----------------------------------------------------------------------
                iPK_Main = 1; //PROCESS_ID for single Task

                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim().ToString().Length > 0)
                    sLOVobjectIds += "GENO_KEY=" + Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) + " ";

                //---------------------------------------------
                // Creating the schema for HELP_DATASET table
                //---------------------------------------------
                oUtilities = new cUtilities(ref oTools);
                // The error table starts empty. Each task gets a row carrying its PROCESS_ID and
                // TASK_NAME, so later merges of failed INPUT_MAIN rows can be shown together with
                // task names.
                oUtilities.CreateHelpDataSet(ref dsError, ref sErr);

                //------------------------------
                // Loop to form the XML values
                //------------------------------
                for (int iPK_Counter = 0; iPK_Counter < oDtTaskForMU.Rows.Count; iPK_Counter++)
                {
                    drError1 = null;
                    drError1 = dsError.Tables[0].NewRow();
                    // A task with text in ERROR is skipped entirely. For example, with three tasks
                    // where the second is flagged, the others get PROCESS_IDs 1 and 2. The error
                    // row created just above is then never added.
                    if ((oDtTaskForMU.Rows[iPK_Counter]["ERROR"].ToString()).Trim().Length > 0)
                        continue;

                    //In Task Details Table
                    drUpdateRow = dsUpdate.Tables["INPUT_MAIN"].NewRow();
                    drUpdateRow["PROCESS_ID"] = iPK_Main;
                    // Convert.ToInt32 throws on a non-numeric TASK_ID. The outer catch then logs
                    // it and the whole method returns -1.
                    drUpdateRow["TASK_ID"] = Convert.ToInt32(oDtTaskForMU.Rows[iPK_Counter]["TASK_ID"].ToString());
                    dsUpdate.Tables["INPUT_MAIN"].Rows.Add(drUpdateRow);

                    //
                    //Error Tables
                    drError1["PROCESS_ID"] = iPK_Main;
                    drError1["OBJECT_NAME"] = oDtTaskForMU.Rows[iPK_Counter]["TASK_NAME"].ToString();
                    dsError.Tables[0].Rows.Add(drError1);

                    //In Task Details Table
                    drUpdateRow = dsUpdate.Tables["INPUT_TASK_DETAILS"].NewRow();
                    drUpdateRow["PROCESS_ID"] = iPK_Main;

                    //UPDATING THE TASK NAME
                    if (txtTaskName.Text.Trim().Length > 0)
                        drUpdateRow["TASK_NAME"] = txtTaskName.Text;

                    //UPDATE PARENT ID
                    if (bUpdateParentId)
                    {
                        drUpdateRow["PARENT_ID"] = iParent_ID;
                    }
                    // Only fields the user filled are written. An unset column in the row tells
                    // the update which values to keep. The same rule holds for every GetValue
                    // check below.
                    if (GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim().ToString().Length > 0)
                    {
                        drUpdateRow["GENO_KEY"] = Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                        iGeno_Task = Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                    }
                    if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim().ToString().Length > 0)
                        drUpdateRow["DOC_GENO_KEY"] = Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                    // KEY_FIELD gives the stored code behind a lookup rather than its display
                    // text. Numeric keys go through Convert.ToInt32; ORIGIN_NAME and APR_REQ_DESC
                    // are stored as returned.
                    if (GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                        drUpdateRow["SYSTEM_ID"] = Convert.ToInt32(GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                    if (GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                        drUpdateRow["DOC_ORGIN_CODE"] = iOriginName_ID;
                    if (GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                        drUpdateRow["ORGIN_NAME_CODE"] = GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr);
                    if (GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                        drUpdateRow["AREACODE_ID"] = Convert.ToInt32(GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                    if (GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                        drUpdateRow["APR_REQ_CODE"] = GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr);

                    //--------------------
                    // Scheduling
                    //--------------------
                    if (sStartDate_Item.Length > 0)
                        drUpdateRow["FORECAST_START_DATE"] = Convert.ToDateTime(sStartDate_Item).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                    if (sFinishDate_Item.Length > 0)
                        drUpdateRow["FORECAST_FINISH_DATE"] = Convert.ToDateTime(sFinishDate_Item).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                    if (sStartDate_Intr.Length > 0)
                        drUpdateRow["INTR_START_DATE"] = Convert.ToDateTime(sStartDate_Intr).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                    if (sFinishDate_Intr.Length > 0)
                        drUpdateRow["INTR_FINISH_DATE"] = Convert.ToDateTime(sFinishDate_Intr).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                    if (sStartDate_Plan.Length > 0)
                        drUpdateRow["PLAN_START_DATE"] = Convert.ToDateTime(sStartDate_Plan).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                    if (sFinishDate_Plan.Length > 0)
                        drUpdateRow["PLAN_FINISH_DATE"] = Convert.ToDateTime(sFinishDate_Plan).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                    //Priority
                    string sPriority = GetValue("PRIORITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    // Maps the displayed priority to a number: Low 0, Medium 1, High 2. Any other
                    // text, including an empty value, leaves PRIORITY unset.
                    if (sPriority == "Medium")
                        drUpdateRow["PRIORITY"] = 1;
                    else if (sPriority == "Low")
                        drUpdateRow["PRIORITY"] = 0;
                    else if (sPriority == "High")
                        drUpdateRow["PRIORITY"] = 2;

                    //is milestone flg
                    if (GetValue("IS_MILESTONE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        sToIsMileston = GetValue("IS_MILESTONE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    // In bulk mode only a "1" is written, so switching the flag on sets it on
                    // every task, while leaving it off keeps each task's existing value. In single
                    // mode the value is always written, even when empty. IS_CUST_SCH and
                    // IS_DOCUMENTTASK below follow the same rule.
                    if (bMultiple_Update && sToIsMileston == "1")
                    {
                        drUpdateRow["IS_MILESTONE"] = sToIsMileston;
                    }
                    else if (!bMultiple_Update)
                    {
                        drUpdateRow["IS_MILESTONE"] = sToIsMileston;
                    }

                    //is cusromer schedule flg
                    if (GetValue("IS_CUST_SCH", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        sToIsCustSch = GetValue("IS_CUST_SCH", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (bMultiple_Update && sToIsCustSch == "1")
                    {
                        drUpdateRow["IS_CUST_SCH"] = sToIsCustSch;
                    }
                    else if (!bMultiple_Update)
                    {
                        drUpdateRow["IS_CUST_SCH"] = sToIsCustSch;
                    }

                    //Is Document task flg
                    if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        sToDocumentTask = GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (bMultiple_Update && sToDocumentTask == "1")
                    {
                        drUpdateRow["IS_DOCUMENTTASK"] = sToDocumentTask;
                    }
                    else if (!bMultiple_Update)
                    {
                        drUpdateRow["IS_DOCUMENTTASK"] = sToDocumentTask;
                    }

                    if (GetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["CUST_WEIGHTAGE"] = GetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                    if (GetValue("TASK_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["TASK_CODE"] = GetValue("TASK_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim();

                    //Contribution
                    string sConTow = GetValue("CONTRIBUTION_TOWARDS", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                    // Maps the contribution choice: "Planned and Actual" 0, "Planned" 1, "Actual"
                    // 2. Any other text leaves the column unset.
                    if (sConTow == "Planned and Actual")
                        drUpdateRow["CONTRIBUTION_TOWARDS"] = 0;
                    else if (sConTow == "Planned")
                        drUpdateRow["CONTRIBUTION_TOWARDS"] = 1;
                    else if (sConTow == "Actual")
                        drUpdateRow["CONTRIBUTION_TOWARDS"] = 2;

                    //Progress Value Type
                    string sProgessValType = GetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                    // Maps the progress type: Date 0, Percentage 1, Quantity 2, Hybrid 3. Anything
                    // else leaves PROGRESS_VALUE_TYPE unset.
                    if (sProgessValType == "Date")
                        drUpdateRow["PROGRESS_VALUE_TYPE"] = 0;
                    else if (sProgessValType == "Percentage")
                        drUpdateRow["PROGRESS_VALUE_TYPE"] = 1;
                    else if (sProgessValType == "Quantity")
                        drUpdateRow["PROGRESS_VALUE_TYPE"] = 2;
                    else if (sProgessValType == "Hybrid")
                        drUpdateRow["PROGRESS_VALUE_TYPE"] = 3;


                    if (GetValue("WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["WEIGHTAGE"] = GetValue("WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("AS_BUILT_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["AS_BUILT_QUANTITY"] = GetValue("AS_BUILT_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("BUDGETED_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["BUDGETED_QUANTITY"] = GetValue("BUDGETED_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["PERCENT_COMPLETED"] = GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["CONTRIBUTION_TO_PROJECT"] = GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("CONVERSION_FACTOR", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["CONVERSION_FACTOR"] = GetValue("CONVERSION_FACTOR", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    // The check reads the displayed UOM value, but the row receives its KEY_FIELD
                    // code. An empty display explicitly writes "", unlike the other quantity
                    // fields, which are simply left unset.
                    if (GetValue("TASK_UOM", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["UOM"] = GetValue("TASK_UOM", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr);
                    else
                        drUpdateRow["UOM"] = "";

                    if (GetValue("ACTUAL_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["ACTUAL_COST"] = GetValue("ACTUAL_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("ACTUAL_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["ACTUAL_DURATION"] = GetValue("ACTUAL_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("ACTUAL_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["ACTUAL_QUANTITY"] = GetValue("ACTUAL_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("BUDGETED_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["BUDGETED_DURATION"] = GetValue("BUDGETED_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("FORECAST_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["FORECAST_COST"] = GetValue("FORECAST_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("FORECAST_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["FORECAST_DURATION"] = GetValue("FORECAST_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    if (GetValue("FORECAST_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        drUpdateRow["FORECAST_QUANTITY"] = GetValue("FORECAST_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                    // Set to DBNull for every task first, so only tasks allowed to change workflow
                    // carry a WF_TEAM_ID.
                    drUpdateRow["WF_TEAM_ID"] = DBNull.Value;
                    // CAN_UPDATE_WF must be non-empty and equal to 1. An empty value skips the
                    // block without trying to convert it.
                    if (iWF_ID > 0 && oDtTaskForMU.Rows[iPK_Counter]["CAN_UPDATE_WF"].ToString().Length > 0 && Convert.ToInt32(oDtTaskForMU.Rows[iPK_Counter]["CAN_UPDATE_WF"].ToString()) == 1)
                    {
                        //Move to another workflow-START

                        //Delete all the Resources
                        drUpdateRow["WF_TEAM_ID"] = iWF_ID;
                        if (dsResourceChanges != null && dsResourceChanges.Tables.Count > 0 && dsResourceChanges.Tables[0].Rows.Count > 0)
                        {
                            // Every resource listed for this task in dsResourceChanges becomes a
                            // removal row under the task's PROCESS_ID, with no duplicate check.
                            drSelResourse = dsResourceChanges.Tables[0].Select("TASK_ID =" + Convert.ToInt32(oDtTaskForMU.Rows[iPK_Counter]["TASK_ID"].ToString()));
                            if (drSelResourse != null && drSelResourse.Length > 0)
                            {
                                for (int i = 0; i < drSelResourse.Length; i++)
                                {
                                    drResourseUpdate = dsUpdate.Tables["INPUT_TASK_RESOURCES_REMOVE"].NewRow();
                                    drResourseUpdate["PROCESS_ID"] = iPK_Main;
                                    drResourseUpdate["LOGIN_NAME"] = drSelResourse[i]["LOGIN_NAME"].ToString();
                                    dsUpdate.Tables["INPUT_TASK_RESOURCES_REMOVE"].Rows.Add(drResourseUpdate);
                                }
                            }
                        }
                        //Add the following Resources
                        if (oDsTaskBasedResourse != null && oDsTaskBasedResourse.Tables.Count > 0 && oDsTaskBasedResourse.Tables[0].Rows.Count > 0)
                        {
                            drSelTaskResourse = oDsTaskBasedResourse.Tables[0].Select("TASK_ID =" + Convert.ToInt32(oDtTaskForMU.Rows[iPK_Counter]["TASK_ID"].ToString()));
                            if (drSelTaskResourse != null && drSelTaskResourse.Length > 0)
                            {
                                for (int i = 0; i < drSelTaskResourse.Length; i++)
                                {
                                    // A login is added only once per PROCESS_ID. A login name
                                    // containing an apostrophe has it doubled so the Select filter
                                    // string stays valid, e.g. O'Neil becomes 'O''Neil'.
                                    if (dsUpdate.Tables["INPUT_TASK_RESOURCES_CREATE"].Select("LOGIN_NAME='" + drSelTaskResourse[i]["LOGIN_NAME"].ToString().Replace("'", "''")
                                        + "' AND PROCESS_ID=" + iPK_Main).Length == 0)
                                    {
                                        drResourseUpdate = dsUpdate.Tables["INPUT_TASK_RESOURCES_CREATE"].NewRow();
                                        drResourseUpdate["PROCESS_ID"] = iPK_Main;
                                        drResourseUpdate["LOGIN_NAME"] = drSelTaskResourse[i]["LOGIN_NAME"].ToString();
                                        drResourseUpdate["DURATION"] = drSelTaskResourse[i]["DURATION"].ToString();
                                        dsUpdate.Tables["INPUT_TASK_RESOURCES_CREATE"].Rows.Add(drResourseUpdate);
                                    }
                                }
                            }
                        }

                        //Move to another workflow-END
                    }

                    //Planning Mode
                    if (chkEditSchedulesDates.CheckState == System.Windows.Forms.CheckState.Checked)
                        drUpdateRow["PLANNING_MODE"] = 1;
                    else if (chkEditSchedulesDates.CheckState == System.Windows.Forms.CheckState.Unchecked)
                        drUpdateRow["PLANNING_MODE"] = 0;

                    //Add to the schema
                    dsUpdate.Tables["INPUT_TASK_DETAILS"].Rows.Add(drUpdateRow);

                    // Find the Genotype(top level parent node) value of the current Update set

                    if (oDtTaskForMU != null && oDtTaskForMU.Rows.Count > 0 && oDtTaskForMU.Columns.Contains("GENO_KEY"))
                    {
                        // Reads GENO_KEY from the first task row on every pass, not from the
                        // current row.
                        Int32.TryParse(oDtTaskForMU.Rows[0]["GENO_KEY"].ToString(), out iGeno_Doc);
                    }
                    #region "Task Custom Properties"

                    if (oDsCharacters != null && oDsCharacters.Tables.Count > 0 && oDsCharacters.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] drTemp = null;
                        for (int iCounter = 0; iCounter < oDsCharacters.Tables[0].Rows.Count; iCounter++)
                        {

                            VerifyArr = null;

                            // LOV_TYPE "1" marks a list-backed characteristic. Those are written
                            // from oDtSelectedLOVs, one row per selected entry. All other
                            // characteristics are written from the CHAR_VALUE column.
                            if (oDsCharacters.Tables[0].Rows[iCounter]["LOV_TYPE"].ToString().Equals("1"))
                            {
                                if (oDtSelectedLOVs != null)
                                {
                                    #region LOV TYPE

                                    // The continue here moves on to the next characteristic, not
                                    // the next task. A list field whose VALUE in oDsFields is
                                    // empty is therefore left unchanged.
                                    drTemp = oDsFields.Tables[0].Select("FIELD_NAME='" + oDsCharacters.Tables[0].Rows[iCounter]["FIELD_NAME"].ToString() + "'");
                                    if (drTemp.Length != 0 && drTemp[0]["VALUE"].ToString().Length == 0)
                                        continue;

                                    if (oDtSelectedLOVs.Rows.Count > 0)
                                    {
                                        // Matches on both CHAR_ID and CLASS_ID. Each matching
                                        // selection produces its own TASK_CUSTOM_PROPERTY row, so
                                        // a multi-select field with three picks yields three rows
                                        // for this task.
                                        drTemp = oDtSelectedLOVs.Select("CHAR_ID=" + oDsCharacters.Tables[0].Rows[iCounter]["CHAR_ID"].ToString() + " AND CLASS_ID = " + oDsCharacters.Tables[0].Rows[iCounter]["CLASS_ID"].ToString());

                                        if (drTemp.Length != 0)
                                        {
                                            for (int iSubCounter = 0; iSubCounter < drTemp.Length; iSubCounter++)
                                            {
                                                drUpdateRow = dsUpdate.Tables["TASK_CUSTOM_PROPERTY"].NewRow();
                                                //
                                                drUpdateRow["PROCESS_ID"] = iPK_Main;
                                                drUpdateRow["OBJECT_ID"] = Convert.ToInt32(oDtTaskForMU.Rows[iPK_Counter]["TASK_ID"].ToString());
                                                drUpdateRow["OBJECT_TYPE"] = (int)NucleusEnumerators.Characteristics.ObjectType.Task;
                                                drUpdateRow["CHAR_FIELD"] = oDsCharacters.Tables[0].Rows[iCounter]["FIELD_NAME"].ToString();
                                                drUpdateRow["CHAR_VALUE"] = drTemp[iSubCounter]["LOV_DISPLAY"];
                                                drUpdateRow["LOV_ID"] = drTemp[iSubCounter]["LOV_ID"];
                                                //
                                                dsUpdate.Tables["TASK_CUSTOM_PROPERTY"].Rows.Add(drUpdateRow);
                                            }
                                        }
                                    }
                                    #endregion
                                }
                            }
                            else
                            {
                                // An empty CHAR_VALUE writes nothing, so the task keeps its
                                // existing value for that characteristic.
                                if (oDsCharacters.Tables[0].Rows[iCounter]["CHAR_VALUE"].ToString().Length > 0)
                                {
                                    drUpdateRow = dsUpdate.Tables["TASK_CUSTOM_PROPERTY"].NewRow();
                                    //
                                    drUpdateRow["PROCESS_ID"] = iPK_Main;
                                    drUpdateRow["OBJECT_ID"] = Convert.ToInt32(oDtTaskForMU.Rows[iPK_Counter]["TASK_ID"].ToString());
                                    drUpdateRow["OBJECT_TYPE"] = (int)NucleusEnumerators.Characteristics.ObjectType.Task;
                                    drUpdateRow["CHAR_FIELD"] = oDsCharacters.Tables[0].Rows[iCounter]["FIELD_NAME"].ToString();
                                    // DATA_TYPE "3" values are reformatted to "yyyy/MM/dd HH:mm"
                                    // in the same way as the schedule dates. Other types are
                                    // passed on as text.
                                    if (oDsCharacters.Tables[0].Rows[iCounter]["DATA_TYPE"].ToString().Trim() == "3" && !oDsCharacters.Tables[0].Rows[iCounter]["LOV_TYPE"].ToString().Trim().Equals("1")
                                        && oDsCharacters.Tables[0].Rows[iCounter]["CHAR_VALUE"].ToString().Trim().Length > 0)
                                        drUpdateRow["CHAR_VALUE"] = Convert.ToDateTime(oDsCharacters.Tables[0].Rows[iCounter]["CHAR_VALUE"].ToString()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                    else
                                        drUpdateRow["CHAR_VALUE"] = oDsCharacters.Tables[0].Rows[iCounter]["CHAR_VALUE"].ToString();
                                    dsUpdate.Tables["TASK_CUSTOM_PROPERTY"].Rows.Add(drUpdateRow);
                                }
                            }
                        }
                    }
                    #endregion
                    //Update the PROCESS_ID
                    iPK_Main = iPK_Main + 1;
                }

                // ManageTaskRules runs on the fully built dsUpdate before it is sent, so any
                // changes it makes to the rows reach the server.
                ManageTaskRules(OperationMode.Update, ref dsUpdate);

                // Nothing is sent when the first schema table has no rows, for example when every
                // task carried ERROR text. In that case iRet still holds the schema fetch result.
                if (dsUpdate != null && dsUpdate.Tables.Count > 0 && dsUpdate.Tables[0].Rows.Count > 0)
                {
                    iRet = oWF.ManageTask(NucleusEnumerators.Task.Operations.Update, ref dsUpdate, ref sErr);
                    if ((int)iRet == -1)
                    {
                        // On a -1 return, the detail window appears only when PROCESS_DETAILS has
                        // more than one row.
                        if (dsUpdate.Tables.Contains("PROCESS_DETAILS") && dsUpdate.Tables["PROCESS_DETAILS"].Rows.Count > 1)
                        {
                            DataSet dsDetailError = new DataSet();
                            oUtilities.ShowHelpWindow(ref dsUpdate, dsDetailError, "Task update operation failed for the followings tasks.", bShowIndividualError, ref bInvalidObjects, true, false);
                        }
                    }

                    //Tasks error processes
                    drError = dsUpdate.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = '-1' OR _PROCESS_STATUS_ = '2'");
                    // Create a new empty datatable named dtTempRelations, for storing Selected task relation information
                    DataTable dtFailedTask = new DataTable();
                    // Clone copies only the INPUT_MAIN columns, not its rows. Only the failed and
                    // warned rows are then imported.
                    dtFailedTask = dsUpdate.Tables["INPUT_MAIN"].Clone();
                    //
                    string sTaskFailedList = string.Empty;
                    if (drError != null && drError.Length > 0)
                    {

                        for (int i = 0; i < drError.Length; i++)
                        {
                            dtFailedTask.ImportRow(drError[i]);
                        }
                        // Constraint checking is switched off so merging rows with a different
                        // column set into the help table does not raise a ConstraintException.
                        dsError.EnforceConstraints = false;
                        dsError.Tables[0].Merge(dtFailedTask);
                        oUtilities.ShowHelpWindow(ref dsUpdate, dsError, "Task update operation failed/warning for the followings tasks.", bShowIndividualError, ref bInvalidObjects, true, true);

                        for (int i = 0; i < drError.Length; i++)
                        {
                            // Builds a comma list such as "10,12" for the IN filter below.
                            if (sTaskFailedList.Length == 0)
                                sTaskFailedList = drError[i]["TASK_ID"].ToString();
                            else
                                sTaskFailedList += "," + drError[i]["TASK_ID"].ToString();
                        }
                    }

                    if (sTaskFailedList.Length > 0)
                    {
                        // Warned tasks are removed as well as failed ones. Only tasks that ended
                        // with neither status stay in oDtTaskForMU and are reported as updated.
                        drError = oDtTaskForMU.Select("TASK_ID IN (" + sTaskFailedList + ")");
                        if (drError != null && drError.Length > 0)
                        {
                            for (int i = 0; i < drError.Length; i++)
                                oDtTaskForMU.Rows.Remove(drError[i]);
                        }
                    }

                    //Create documents
                    drError = dsUpdate.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> '-1'");
                    // Every row not marked -1, warnings included, moves on to the document step.
                    if (drError != null && drError.Length > 0)
                    {
                        oDoc = new cDocument(ref oTools);

                        DataSet dsCreateDoc = new DataSet();

                        iRet = oDoc.GetSchemaUpdateDocument(ref dsCreateDoc, ref sErr);

                        // Failure to fetch the document schema ends the method with -1 before
                        // sUpdatedTaskId is rebuilt.
                        if ((int)iRet == -1)
                        {
                            return -1;
                        }

                        if (oDsGenoInfo != null && oDsGenoInfo.Tables.Count > 0 && oDsGenoInfo.Tables.Contains("TASK_BASED_OBJECTS") && oDsGenoInfo.Tables["TASK_BASED_OBJECTS"].Rows.Count > 0)
                        {
                            for (int i = 0; i < drError.Length; i++)
                            {
                                // Reset per task so each task's document check starts from its own
                                // linked objects only.
                                sLOVobjectIds = string.Empty;
                                sDocIds = string.Empty;
                                bAllParentTasks = true;

                                // Collects the OBJECT_IDs linked to this task from
                                // TASK_BASED_OBJECTS into a comma list.
                                DataRow[] drCTTasks = oDsGenoInfo.Tables["TASK_BASED_OBJECTS"].Select("TASK_ID=" + Convert.ToInt32(drError[i]["TASK_ID"].ToString()));

                                if (drCTTasks != null && drCTTasks.Length > 0)
                                {
                                    for (int j = 0; j < drCTTasks.Length; j++)
                                    {
                                        if (sLOVobjectIds.Length == 0)
                                            sLOVobjectIds = drCTTasks[j]["OBJECT_ID"].ToString();
                                        else
                                            sLOVobjectIds = sLOVobjectIds + "," + drCTTasks[j]["OBJECT_ID"].ToString();
                                    }
                                }

                                if (sLOVobjectIds.Length > 0)
                                {
                                    // If any other task in TASK_BASED_OBJECTS links to one of
                                    // these objects, this task's documents are not touched. For
                                    // example, if task 10 links objects 5 and 7 and task 11 also
                                    // links 7, nothing is queued for task 10.
                                    drCTTasks = oDsGenoInfo.Tables["TASK_BASED_OBJECTS"].Select("TASK_ID <>" + Convert.ToInt32(drError[i]["TASK_ID"].ToString()) + " AND OBJECT_ID IN(" + sLOVobjectIds + ")");
                                    if (drCTTasks != null && drCTTasks.Length > 0)
                                        bAllParentTasks = false;
                                }

                                if (bAllParentTasks && sLOVobjectIds.Length > 0)
                                {
                                    //--------------------
                                    // Update Document
                                    //--------------------
                                    AssignArr = new string[1];
                                    AssignArr = sLOVobjectIds.Split(new char[] { ',' });

                                    foreach (string sAssign in AssignArr)
                                    {
                                        drUpdateRow = dsCreateDoc.Tables["INPUT_MAIN"].NewRow();
                                        // The object id is used as both PROCESS_ID and IDOC_ID, so
                                        // each document forms its own process in the update.
                                        drUpdateRow["PROCESS_ID"] = Convert.ToInt32(sAssign.ToString());
                                        drUpdateRow["IDOC_ID"] = Convert.ToInt32(sAssign.ToString());

                                        if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                                            drUpdateRow["GENO_KEY"] = Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                                        if (GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                                            drUpdateRow["APR_REQ_CODE"] = GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr);
                                        // A document row is added only when a document genealogy
                                        // key or an approval code is set. Otherwise there is
                                        // nothing for it to change.
                                        if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0
                                            || GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                                            dsCreateDoc.Tables["INPUT_MAIN"].Rows.Add(drUpdateRow);
                                    }
                                }
                            }
                        }

                        if (dsCreateDoc != null && dsCreateDoc.Tables.Count > 0 && dsCreateDoc.Tables["INPUT_MAIN"].Rows.Count > 0)
                        {
                            if ((int)oDoc.UpdateDocument(ref dsCreateDoc, ref sErr, false) == -1)
                            {
                                // An empty PROCESS_DETAILS table is removed before the error rows
                                // are gathered.
                                if (dsCreateDoc.Tables.Contains("PROCESS_DETAILS") && dsCreateDoc.Tables["PROCESS_DETAILS"].Rows.Count < 1)
                                    dsCreateDoc.Tables.Remove("PROCESS_DETAILS");

                                drError1 = null;
                                // A fresh help dataset replaces the task error table so only
                                // document failures are listed.
                                dsError = new DataSet();
                                oUtilities.CreateHelpDataSet(ref dsError, ref sErr);
                                // Any status other than 1 is treated as a failed document.
                                DataRow[] RowsError = dsCreateDoc.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1");

                                string sDocNo = string.Empty;
                                DataRow[] drGenoDocInfo = null;
                                if (RowsError != null && RowsError.Length > 0)
                                {
                                    for (int i = 0; i < RowsError.Length; i++)
                                    {
                                        sDocNo = string.Empty;
                                        drError1 = dsError.Tables[0].NewRow();
                                        //Take Doc number form the input data set
                                        if (oDsGenoInfo != null && oDsGenoInfo.Tables.Count > 0 && oDsGenoInfo.Tables.Contains("TASK_BASED_OBJECTS") && oDsGenoInfo.Tables["TASK_BASED_OBJECTS"].Rows.Count > 0)
                                        {
                                            // The document number shown in the window is looked up
                                            // from TASK_BASED_OBJECTS by OBJECT_ID. It stays empty
                                            // when no row matches.
                                            drGenoDocInfo = oDsGenoInfo.Tables["TASK_BASED_OBJECTS"].Select("OBJECT_ID=" + Convert.ToInt32(RowsError[i]["IDOC_ID"].ToString()));
                                            if (drGenoDocInfo != null && drGenoDocInfo.Length > 0)
                                            {
                                                sDocNo = drGenoDocInfo[0]["DOC_NO"].ToString();
                                            }
                                        }
                                        // PROCESS_ID here is the zero-based position in the
                                        // failure list, not the document id.
                                        drError1["PROCESS_ID"] = i;
                                        drError1["OBJECT_NAME"] = sDocNo;
                                        drError1["_NUCLEUS_ERROR_MESSAGE_"] = RowsError[i]["_NUCLEUS_ERROR_MESSAGE_"].ToString();
                                        drError1["_PROCESS_STATUS_DESC_"] = "Failure";

                                        dsError.Tables[0].Rows.Add(drError1);
                                    }
                                    int bHideSelect_Ex = -1;
                                    oUtilities.ShowHelpWindow(dsError, "Document update operation failed for the followings documents.", 0, ref bHideSelect_Ex);
                                }
                            }
                        }
                    }
                }

                // The tasks left in oDtTaskForMU are the updated ones; the WBS window reads them
                // back from the server by these ids.
                sUpdatedTaskId = string.Empty;
                // Rebuilt from scratch on every call. Two remaining tasks 10 and 12 give "10,12",
                // and an empty table gives "".
                foreach (DataRow drTask in oDtTaskForMU.Rows)
                    sUpdatedTaskId += (sUpdatedTaskId.Length > 0 ? "," : "") + drTask["TASK_ID"].ToString();

                // iRet is the last assigned status: ManageTask's result, the document schema
                // fetch's result when documents were processed, or the task schema result when
                // nothing was sent. The UpdateDocument result is never stored in it.
                if (iRet == NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3673"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Also sets iRet_Process so the returned value and the field agree.
                return iRet_Process = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    // The inner try keeps a failure while logging from escaping the catch block.
                    // Without it the caller would get an exception instead of -1.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnClear_Click", this.Name, "frmTaskDetails");
                }
                catch
                {
                    //
                }
                return iRet_Process = -1;
            }
            finally
            {
                // Runs on every exit path, including the early returns inside the try.
                oUtilities = null;
                oWF = null;
            }


        }
    }
}
