/*
 * Adds related items to the task shown in the details form, then refreshes the form.
 * ValidateAndAddRelatedItem first turns away calls for an unsaved task, an old revision or a task
 * the user may not edit. It then reads the task's identifiers and document fields from the form's
 * customized fields (GetValue) into a one-row DataSet. In the main-document branch it also copies
 * those fields back into the task's grid row and saves them through ManageTask. The row then goes
 * to AddRelatedItemsToTask, which works on the shared oDsObjects and oDsCorrespondence sets;
 * afterwards the method rebinds the matching grid, disables fields tied to linked objects, merges
 * returned users into oDsResources and reloads task details, while any exception is shown to the
 * user and logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Nucleus_GateWay;
using Shared.Enumerators;
using Shared.Enumerators.WorkBreakdown;
using Shared.NucleusEnumerators;
using WMsg;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Shared;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using ObjectType = Shared.Enumerators.ObjectType;


namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Runs the add-related-item flow for the current task. Every failure after the guard
        /// checks is raised as an exception and ends up in the single catch at the bottom, so a
        /// failed server call stops the remaining steps.
        /// </summary>
        private void ValidateAndAddRelatedItem()
        {
            // One-table, one-row description of the task (WBS, genealogy keys, order, document
            // numbers, workflow team), which AddRelatedItemsToTask receives as its input.
            DataSet loDs = new DataSet();
            // Holds ObjectType's default value; nothing in this method reassigns it, so every
            // later leLinkType check takes the same branch, and this value is what is cast and
            // passed to AddRelatedItemsToTask.
            ObjectType leLinkType = new ObjectType();
            Utilities.WBSPublicTools lo_WBSTools = new Utilities.WBSPublicTools(ref oTools);
            DataRow loDr;
            // Filled by AddRelatedItemsToTask; its first table is read later for LOGIN_NAME and
            // USER_NAME of users to merge into oDsResources.
            DataSet loDsIds = new DataSet();
            // Stays 0 until the main-document display branch counts linked objects, so any earlier
            // use sees 0.
            int iObjLinkedWithTask = 0;
            int liAddItemsRetVal = -1;
            string[] lsWorkFlowParam = new string[1];
            string sErrMsg = string.Empty;
            string[] lsAddItemsParam = new string[1];
            int iLinkedDocsBefore = 0;
            // Set by AddRelatedItemsToTask; a value of 1 makes the method return right after the
            // grids are rebound, which skips the task-details reload and the percent sync.
            int lDef_Lgovsn_No = 0;
            bool lbDisableLinkedDoc_Val = false;
            WBSTools oWBSTools = new WBSTools(ref oTools);

            DataSet loDs_Wf = new DataSet();

            // GetWorkFolwDetails takes a list of task ids; only the current task's id is put in
            // it.
            List<string> TaskIDs = new List<string>();
            TaskIDs.Add(iTask_ID.ToString());
            try
            {
                // The task must already exist (non-zero id and a grid row) and the form must not
                // be in Add mode. For example, iTask_ID 42 with eOperationMode Add is still
                // refused.
                if (!(iTask_ID != 0 && oDrTaskRow != null) || eOperationMode == OperationMode.Add)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_17257"),
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Items can only be linked to the current revision; the denial text is prepared
                // elsewhere in the form.
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // When the task status is 0, the shared oWBSFunctions instance is created here if
                // missing; GetDate and AddRelatedItemsToTask are called on it further down.
                if (iTaskStatus == 0)
                {
                    if (iTaskStatus == 0)
                    {
                        if (oWBSFunctions == null)
                            oWBSFunctions = new WBSFunctions(ref oTools);
                    }
                    else
                    {
                        MessageBox.Show("This operation cannot be performed for unscheduled tasks.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Blocks only when both conditions hold: the details permission is No_Permission
                // and the user also cannot edit the task.
                if (Det_Edit_Perm == Details_Edit_Permission.No_Permission)
                {
                    if (!b_CanEditTask)
                    {
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }

                // Commits any value still in the schedule grid's active editor to its data source
                // before the task row is read below.
                gvScheduleGen.PostEditor();

                // The column set defines the input contract for AddRelatedItemsToTask, and the
                // names must match what it reads.
                loDs.Tables.Add();
                loDs.Tables[0].Columns.Add("ICALLED_FROM_WBS", typeof(Int32));
                loDs.Tables[0].Columns.Add("WBS_ID", typeof(Int32));
                loDs.Tables[0].Columns.Add("GENO_KEY", typeof(Int32));
                loDs.Tables[0].Columns.Add("TASK_ID", typeof(Int32));
                loDs.Tables[0].Columns.Add("ORDER_ID", typeof(Int32));
                loDs.Tables[0].Columns.Add("ORDER_NO", typeof(String));
                loDs.Tables[0].Columns.Add("ORDER_DESCRIPTION", typeof(String));
                loDs.Tables[0].Columns.Add("ORDER_NUMBER", typeof(String));
                loDs.Tables[0].Columns.Add("DOC_GENO_KEY", typeof(Int32));
                loDs.Tables[0].Columns.Add("GENO_STRING", typeof(String));
                loDs.Tables[0].Columns.Add("SDOC_NO", typeof(String));
                loDs.Tables[0].Columns.Add("SSHEET_NO", typeof(String));
                loDs.Tables[0].Columns.Add("SCLIENT_DOC_NO", typeof(String));
                loDs.Tables[0].Columns.Add("SVEND_DOC", typeof(String));
                loDs.Tables[0].Columns.Add("WF_TEAM_ID", typeof(Int32));
                loDs.Tables[0].Columns.Add("SUMM_TASK", typeof(Int32));
                loDs.Tables[0].Columns.Add("AREA_CODE", typeof(String));
                loDs.Tables[0].Columns.Add("SYSTEM_CODE", typeof(String));
                loDs.Tables[0].Columns.Add("IS_DOCUMENTTASK", typeof(Int32));
                loDs.Tables[0].Columns.Add("PART_GENO_KEY", typeof(Int32));
                loDs.Tables[0].Columns.Add("APP_REQ_CODE", typeof(String));
                loDs.Tables[0].Columns.Add("ORGIN_NAME_CODE", typeof(String));
                // Commits the empty schema so the only pending change is the row added below.
                loDs.AcceptChanges();
                loDr = loDs.Tables[0].NewRow();

                loDr["ICALLED_FROM_WBS"] = iCalledFromWS;
                loDr["WBS_ID"] = iWBS_ID;
                // Uses the genealogy field's key, not its display text; a non-numeric key makes
                // Convert.ToInt32 throw, and the outer catch reports it.
                loDr["GENO_KEY"] = Convert.ToInt32(
                    GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr));
                loDr["TASK_ID"] = iTask_ID;
                loDr["ORDER_ID"] = iOrderIds;
                loDr["ORDER_NO"] = sOrderNo;
                loDr["ORDER_DESCRIPTION"] = sOrderName;
                int docGenoKey = 0;
                int PartGenoKey = 0;
                // TryParse leaves 0 when the task row holds DBNull or text, so DOC_GENO_KEY and
                // PART_GENO_KEY are always integers here.
                int.TryParse(oDrTaskRow["DOC_GENO_KEY"].ToString(), out docGenoKey);
                loDr["DOC_GENO_KEY"] = docGenoKey;
                loDr["GENO_STRING"] = oDrTaskRow["DOC_GENEALOGY_STRING"].ToString();
                int.TryParse(oDrTaskRow["PART_GENO_KEY"].ToString(), out PartGenoKey);
                loDr["PART_GENO_KEY"] = PartGenoKey;
                string LsServerDate = string.Empty;

                // The server date is fetched up front because it is used later as the default
                // DOC_CREATED_ON and as LAST_EDITED_ON for new resource rows; any return other
                // than 1 aborts with the server's message.
                if (oWBSFunctions.GetDate(ref LsServerDate, ref sErrMsg) != 1)
                    throw new Exception(sErrMsg);


                loDr["SDOC_NO"] = GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                string sSheetNo = "0";
                sSheetNo = GetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                // An empty sheet number is stored as DBNull rather than an empty string.
                if (sSheetNo.Length > 0)
                {
                    loDr["SSHEET_NO"] = sSheetNo;
                }
                else
                {
                    loDr["SSHEET_NO"] = DBNull.Value;
                }
                // The approval requirement code is copied only when a key exists and its display
                // value is non-empty; otherwise APP_REQ_CODE stays DBNull from NewRow.
                if (GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null
                    && GetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != "")
                {
                    loDr["APP_REQ_CODE"] = GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr);
                }

                loDr["SVEND_DOC"] = GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                loDr["SCLIENT_DOC_NO"] = GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                // With a positive return, the first workflow row supplies the team id, and no rows
                // gives -1. With a return of 0 or less the column is left DBNull.
                if (oWBSTools.GetWorkFolwDetails(TaskIDs, ref loDs_Wf, ref sErrMsg) > 0)
                {
                    if (loDs_Wf != null && loDs_Wf.Tables.Count > 0 && loDs_Wf.Tables[0].Rows.Count > 0)
                    {
                        // The string is converted by the Int32 column when assigned.
                        loDr["WF_TEAM_ID"] = loDs_Wf.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                    }
                    else
                        loDr["WF_TEAM_ID"] = -1;
                }
                loDr["SUMM_TASK"] = iSummaryTask;
                loDr["AREA_CODE"] = GetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                loDr["SYSTEM_CODE"] = GetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim();

                //Rel docs status
                loDr["IS_DOCUMENTTASK"] = GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1" ? 1 : 0;

                // AcceptChanges marks the new row as unchanged.
                loDs.Tables[0].Rows.Add(loDr);
                loDs.AcceptChanges();

                // Counts rel docs already linked (LINK_TYPE 0, OBJECT_TYPE 0) before this add, as
                // a baseline for the DOC_CREATED_ON check below.
                if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                {
                    iLinkedDocsBefore = oDsObjects.Tables[0].Select("LINK_TYPE=0 AND OBJECT_TYPE=0").Length;
                }
                // Written after the row was added, so the origin name code lands directly in the
                // table row; it is set only when the origin key is non-empty.
                if ((GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null) && GetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Trim().Length >= 0 && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                {
                    loDr["ORGIN_NAME_CODE"] = GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim();
                }
                // Main-document branch: mirrors the form's document fields into the task grid row
                // and persists them through the task service before items are added.
                if (leLinkType == ObjectType.MAIN_DOCUMENT)
                {
                    int lDocOrigin_Code = -1;
                    // TryParse overwrites the -1 start value with 0 when the key is not numeric.
                    int.TryParse(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out lDocOrigin_Code);
                    if (oDrTaskRow != null)
                    {
                        // A blank origin key is stored as DBNull even though lDocOrigin_Code holds
                        // 0.
                        if (GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "")
                            oDrTaskRow["DOC_ORGIN_CODE"] = lDocOrigin_Code;
                        else
                            oDrTaskRow["DOC_ORGIN_CODE"] = DBNull.Value;
                        oDrTaskRow["DOC_ORG_DESC"] = GetValue("DOC_ORG_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        // Each "key or DBNull" assignment below follows the same rule: a null or
                        // empty key becomes DBNull, and anything else is stored as given.
                        oDrTaskRow["APR_REQ_CODE"] = (GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") ? GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) : (object)DBNull.Value;
                        oDrTaskRow["APR_REQ_DESC"] = GetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        // Key and text of the document genealogy are set together, or both cleared
                        // to DBNull when the text is blank.
                        if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                        {

                            oDrTaskRow["DOC_GENO_KEY"] = (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") ? GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) : (object)DBNull.Value;
                            oDrTaskRow["DOC_GENEALOGY_STRING"] = GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                        }
                        else
                        {
                            oDrTaskRow["DOC_GENO_KEY"] = DBNull.Value;
                            oDrTaskRow["DOC_GENEALOGY_STRING"] = DBNull.Value;
                        }
                        oDrTaskRow["ORGIN_NAME_CODE"] = (GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") ? GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) : (object)DBNull.Value;
                        // Builds the display form "code(text)", e.g. key "7" and text "Site" give
                        // "7(Site)"; this is skipped when the task table has no ORIGIN_NAME
                        // column.
                        if ((GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null) && (GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") && oDrTaskRow.Table.Columns.Contains("ORIGIN_NAME"))
                            oDrTaskRow["ORIGIN_NAME"] = oDrTaskRow["ORGIN_NAME_CODE"].ToString() + "(" + GetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() + ")";

                        //Rel docs status
                        if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                        {
                            oDrTaskRow["IS_DOCUMENTTASK"] = 1;
                            // At this point iObjLinkedWithTask still holds its initial 0; it is
                            // only counted later in the display branch.
                            oDrTaskRow["HAS_DOCUMENT"] = iObjLinkedWithTask;
                            // DBNull.Value.ToString() is an empty string, so a blank entry is
                            // stored as "" rather than DBNull; the same holds for vendor and
                            // client numbers below.
                            oDrTaskRow["DOC_NO"] = GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() != "" ? GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value.ToString();
                            string sSheetNo1 = "0";
                            sSheetNo1 = GetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                            // A sheet number is kept only alongside a non-blank document number; a
                            // blank document number clears SHEET_NO to DBNull.
                            if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                            {
                                if (sSheetNo1.Length > 0)
                                    oDrTaskRow["SHEET_NO"] = sSheetNo1;
                                else
                                    oDrTaskRow["SHEET_NO"] = DBNull.Value;
                            }
                            else if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length == 0)
                                oDrTaskRow["SHEET_NO"] = DBNull.Value;
                            oDrTaskRow["VENDOR_DOC_NO"] = GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() != "" ? GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value.ToString();
                            oDrTaskRow["CLIENT_DOC_NO"] = GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() != "" ? GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value.ToString();
                        }
                        else
                        {
                            oDrTaskRow["IS_DOCUMENTTASK"] = 0;
                            oDrTaskRow["HAS_DOCUMENT"] = iObjLinkedWithTask;
                        }
                        // Accepting on the row and then the whole task set leaves these copied
                        // values as unchanged rather than pending modifications.
                        oDrTaskRow.AcceptChanges();
                        if (oDsTasks != null)
                        {
                            oDsTasks.AcceptChanges();
                        }
                        // All three must hold: no DOC_CREATED_ON yet, the task is a document task,
                        // and the rel-doc count is now above the baseline taken before this add.
                        if (oDrTaskRow["DOC_CREATED_ON"].ToString().Trim().Length <= 0
                            && GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1"
                            && iLinkedDocsBefore < oDsObjects.Tables[0].Select("LINK_TYPE=0 AND OBJECT_TYPE=0").Length)
                        {
                            // If rel Docs  exist in the task and a rel doc is being added from WorkFlow
                            // Enable DOC_CREATED_ON Editiing  
                            this.gvScheduleGen.Columns["DOC_CREATED_ON"].OptionsColumn.AllowEdit = true;

                            // Need to retain the actula Scheduled date of the Task; 
                            // if the existing rel docs has already been changes on DOC_CREATED_ON date 
                            if (oDsScheduledDetails != null && oDsScheduledDetails.Tables.Count > 0 && oDsScheduledDetails.Tables[0].Rows.Count > 0)
                                if (oDsScheduledDetails.Tables[0].Rows[0]["DOC_CREATED_ON"].ToString().Trim().Length > 0)
                                    oDrTaskRow["DOC_CREATED_ON"] = oDsScheduledDetails.Tables[0].Rows[0]["DOC_CREATED_ON"];



                            // Falls back to the server date fetched at the start when no scheduled
                            // date was restored.
                            if (oDrTaskRow["DOC_CREATED_ON"].ToString().Length == 0)
                            {
                                if (oWBSFunctions == null)
                                    oWBSFunctions = new WBSFunctions(ref oTools);

                                oDrTaskRow["DOC_CREATED_ON"] = LsServerDate;
                            }
                        }


                        string sTaskErrMsg = string.Empty;

                        DataSet loDsTaskDetails = new DataSet();
                        DataRow loRow = null;
                        int liTask_ID = -1;

                        if (oNucleus_Task == null)
                            oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

                        // Fetches the empty UPDATE request layout, which contains the
                        // INPUT_TASK_DETAILS and INPUT_MAIN tables filled below.
                        if (oNucleus_Task.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.UPDATE, ref loDsTaskDetails, ref sTaskErrMsg) != ReturnCode_Nucleus.Success)
                        {
                            throw new Exception(sTaskErrMsg);
                        }

                        // Leaves 0 if the row's TASK_ID is not numeric, replacing the -1 start
                        // value.
                        int.TryParse(oDrTaskRow["TASK_ID"].ToString(), out liTask_ID);

                        loRow = loDsTaskDetails.Tables["INPUT_TASK_DETAILS"].NewRow();
                        // PROCESS_ID 1 appears in both request tables and ties the detail row to
                        // the main row.
                        loRow["PROCESS_ID"] = 1;
                        // A genealogy key of 0 is sent as an empty string; DBNull also becomes
                        // empty through ToString().
                        if (oDrTaskRow["DOC_GENO_KEY"].ToString() == "0")
                        {
                            loRow["DOC_GENO_KEY"] = string.Empty;
                        }
                        else
                        {
                            loRow["DOC_GENO_KEY"] = oDrTaskRow["DOC_GENO_KEY"].ToString();
                        }
                        loRow["DOC_ORGIN_CODE"] = oDrTaskRow["DOC_ORGIN_CODE"].ToString();
                        loRow["APR_REQ_CODE"] = oDrTaskRow["APR_REQ_CODE"].ToString();
                        loRow["ORGIN_NAME_CODE"] = oDrTaskRow["ORGIN_NAME_CODE"].ToString();
                        loRow["DOC_NO"] = oDrTaskRow["DOC_NO"].ToString();
                        loRow["CLIENT_DOC_NO"] = oDrTaskRow["CLIENT_DOC_NO"].ToString();
                        loRow["VENDOR_DOC_NO"] = oDrTaskRow["VENDOR_DOC_NO"].ToString();

                        loDsTaskDetails.Tables["INPUT_TASK_DETAILS"].Rows.Add(loRow);

                        loRow = loDsTaskDetails.Tables["INPUT_MAIN"].NewRow();
                        loRow["PROCESS_ID"] = 1;
                        loRow["TASK_ID"] = liTask_ID;
                        loDsTaskDetails.Tables["INPUT_MAIN"].Rows.Add(loRow);
                        loDsTaskDetails.AcceptChanges();

                        // Saves the document fields on the server; a failed update aborts before
                        // any items are added.
                        if (oNucleus_Task.ManageTask(Shared.NucleusEnumerators.Task.Operations.UPDATE, ref loDsTaskDetails, ref sTaskErrMsg) != ReturnCode_Nucleus.Success)
                        {
                            throw new Exception(sTaskErrMsg);
                        }
                    }
                }


                WBSFunctions lo_WBSFunctions = new WBSFunctions(ref oTools);
                // Asks whether linked documents should be disabled for this task; the flag is
                // passed straight to AddRelatedItemsToTask.
                lbDisableLinkedDoc_Val = lo_WBSFunctions.DisableLinkedDoc(iTask_ID, ref sErrMsg);

                // Set on the shared instance just before the call, from the PART_GENO_KEY parsed
                // earlier (0 when the task row had none).
                oWBSFunctions.iPart_Geno_key = Int32.Parse(loDr["PART_GENO_KEY"].ToString());
                // oDsObjects, oDsCorrespondence, loDsIds, sErrMsg and lDef_Lgovsn_No are passed by
                // ref and can come back changed.
                liAddItemsRetVal = oWBSFunctions.AddRelatedItemsToTask((Shared.Enumerators.WorkBreakdown.ObjectType)leLinkType, loDs, ref oDsObjects, ref oDsCorrespondence, this.iTaskRevNo, ref loDsIds, ref sErrMsg, ref lDef_Lgovsn_No, lbDisableLinkedDoc_Val
                    , sFilePath, eAddFileType);
                Display_Documents();

                // Once a part-type object (OBJECT_TYPE 2 or 3) is directly linked, the part
                // genealogy field is locked, but only if it is currently enabled.
                if (this.GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr).ToString().Trim().ToUpper() == "TRUE")
                {
                    if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] loDrArr = oDsObjects.Tables[0].Select("LINK_TYPE=0 AND (OBJECT_TYPE = 2 OR OBJECT_TYPE =3)");
                        if (loDrArr != null && loDrArr.Length > 0)
                        {
                            this.SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }

                    }
                }

                // DISABLE THE PERCENT COMPLETED TEXT BOX IF UPDATE METHOD IS RELDOC & PERCENTAGE HAS ALREADY BEEN UPDATED FROM THE PUBLISH DOCUMENTS
                if (oWBSFunctions.UpdateMethod == 1 && oWBSFunctions.EnablePercentage == 1)
                {
                    this.SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }

                if (leLinkType == ObjectType.MAIN_DOCUMENT)
                {
                    // Rebinds the document grid to the updated oDsObjects table and groups it by
                    // object type, then by link type.
                    gdcDoc.DataSource = oDsObjects.Tables[0];
                    gvMainDoc.ExpandAllGroups();
                    gdcDoc.MainView = gvMainDoc;
                    gvAttatchemnts.RefreshData();
                    this.gvMainDoc.Columns["OBJECT_TYPE_DESC"].GroupIndex = 0;
                    this.gvMainDoc.Columns["LINK_TYPE_DESC"].GroupIndex = 1;

                    // Counts directly linked objects of any type; with at least one, the empty
                    // document-number fields are locked.
                    DataRow[] arrObjects = oDsObjects.Tables[0].Select("LINK_TYPE = 0 ");
                    iObjLinkedWithTask = arrObjects.Length;

                    if (iObjLinkedWithTask > 0)
                    {
                        if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length == 0)
                        {
                            this.SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }

                        if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length == 0)
                        {
                            this.SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            this.SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }
                        if (GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length == 0)
                        {
                            this.SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            this.SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }
                        if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                        {
                            // The document number goes through oTools.CompileSQL before being
                            // embedded in the Select filter. If a directly linked object already
                            // carries that number, the sheet field is locked.
                            if (oDsObjects.Tables[0].Select("OBJ_NO = '" + oTools.CompileSQL(GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr)) + "'" + "  AND LINK_TYPE = 0 ").Length > 0)
                            {
                                this.SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            }
                        }

                        if (GetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length == 0)
                        {
                            this.SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }
                    }
                    oDsObjects.AcceptChanges();

                    // To get the users of the newly added Rel Docs
                    if (loDsIds != null && loDsIds.Tables.Count > 0 && loDsIds.Tables[0].Rows.Count > 0)
                    {
                        // Builds the resource table when none exists; LOGIN_NAME is the primary
                        // key so Rows.Find below can detect users already assigned.
                        if (oDsResources == null || oDsResources.Tables.Count == 0)
                        {
                            if (oDsResources == null)
                                oDsResources = new DataSet();
                            oDsResources.Tables.Add(new DataTable());
                            oDsResources.Tables[0].Columns.Add("TASK_ID", typeof(int));
                            oDsResources.Tables[0].Columns.Add("TASK_REVNO", typeof(int));
                            oDsResources.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
                            oDsResources.Tables[0].Columns.Add("USER_NAME", typeof(string));
                            oDsResources.Tables[0].Columns.Add("DURATION", typeof(decimal));
                            oDsResources.Tables[0].Columns.Add("LAST_EDITED_BY", typeof(string));
                            oDsResources.Tables[0].Columns.Add("LAST_EDITED_ON", typeof(DateTime));
                            oDsResources.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                            oDsResources.Tables[0].Columns.Add("A_DURATION", typeof(decimal));
                            oDsResources.AcceptChanges();

                            oDsResources.Tables[0].PrimaryKey = new DataColumn[] { oDsResources.Tables[0].Columns["LOGIN_NAME"] };
                        }
                        decimal ldDuration = 0;
                        DataRow loDroldUser = null;
                        foreach (DataRow dr in loDsIds.Tables[0].Rows)
                        {
                            // A login already present is skipped, so duplicates in loDsIds add
                            // only one row.
                            loDroldUser = oDsResources.Tables[0].Rows.Find(dr["LOGIN_NAME"].ToString());
                            if (loDroldUser == null)
                            {
                                DataRow loTemp = oDsResources.Tables[0].NewRow();
                                loTemp["TASK_ID"] = iTask_ID;
                                loTemp["LOGIN_NAME"] = dr["LOGIN_NAME"];
                                loTemp["USER_NAME"] = dr["USER_NAME"];
                                // New users start with zero duration and ROW_STATUS "A".
                                // LAST_EDITED_ON takes the server date string, which the DateTime
                                // column converts.
                                loTemp["DURATION"] = ldDuration;
                                loTemp["LAST_EDITED_BY"] = oTools.LoginName;
                                loTemp["LAST_EDITED_ON"] = LsServerDate;
                                loTemp["ROW_STATUS"] = "A";
                                oDsResources.Tables[0].Rows.Add(loTemp);
                            }
                            oDsResources.AcceptChanges();
                        }
                    }
                    gvMainDoc.ExpandAllGroups();
                }
                else if (leLinkType == ObjectType.OUT_BOUND_CORRESPONDENCE)
                {
                    gdcCorrespondence.DataSource = oDsCorrespondence.Tables[0];
                    gdcCorrespondence.MainView = gvCorrespondence;

                    this.gvCorrespondence.Columns["GENEALOGY_STRING"].GroupIndex = 0;

                    oDsCorrespondence.AcceptChanges();
                    gvCorrespondence.ExpandAllGroups();
                    // Icon lookup errors are swallowed so a missing file icon does not abort the
                    // add.
                    try
                    {
                        DataTable loDt = oDsCorrespondence.Tables[0];

                        Shared.RegTools.GetFileIcon(ref loDt, ref riicCorFileType, "FILE_TYPE", ref imgFileTypes, true);
                    }
                    catch { }
                }

                // Stops here when AddRelatedItemsToTask reported 1, leaving task details and
                // percent untouched.
                if (lDef_Lgovsn_No == 1)
                    return;

                if (leLinkType == ObjectType.MAIN_DOCUMENT)
                {
                    DataRow[] arrObjects = oDsObjects.Tables[0].Select("LINK_TYPE = 0  and DOC_STATUS <>" + 3 + " AND OBJECT_TYPE = " + 0);

                    ArrayList lAddObjListTemp = new ArrayList();
                    List<Shared.NucleusEnumerators.Task.TaskProperties> lstTaskProperties = new List<Shared.NucleusEnumerators.Task.TaskProperties>();

                    //For Getting task basic detail  
                    string sErrMsgLP = string.Empty;
                    // Refetches task number, revision key and type so the general details reflect
                    // the server after the add.
                    if (iTask_ID > 0)
                    {
                        if (oNucleus_Task == null)
                            oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

                        lstTaskProperties.Add(Shared.NucleusEnumerators.Task.TaskProperties.TASK_NO);
                        lstTaskProperties.Add(Shared.NucleusEnumerators.Task.TaskProperties.TASK_REVNO_KEY);
                        lstTaskProperties.Add(Shared.NucleusEnumerators.Task.TaskProperties.TASK_TYPE);

                        if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, lstTaskProperties, ref oDsTaskDetails_Nucleus, ref sErrMsgLP) != ReturnCode_Nucleus.Success)
                        {
                            throw new Exception(sErrMsgLP);
                        }


                        // Drops the cached oDsRules before calling GetRuleSet(true), then redraws
                        // the general details from the task properties just fetched.
                        oDsRules = null;
                        GetRuleSet(true);
                        DisplayGeneralDetails(oDsTaskDetails_Nucleus);
                    }
                }
                // Only the exact text "100" marks the grid row complete; e.g. "100.0" is not
                // matched.
                if (GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sErrMsg) == "100")
                {
                    if (oDrTaskRow != null)
                    {
                        oDrTaskRow["PERCENT_COMPLETED"] = 100;
                        oDrTaskRow.AcceptChanges();
                    }
                }

                // iTaskPercent becomes 0 when the field is not a valid decimal.
                decimal.TryParse(GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr), out iTaskPercent);
            }
            catch (Exception ex)
            {
                // Shows the message first, then logs the full exception text.
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // A logging failure is swallowed so the error path itself cannot throw.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "frmTaskDetails", "WBS");
                }
                catch { }
            }
        }
    }
}
