/*
 * Saves, completes and inspects a task from the task-details form. ProcessOkApply takes an Ok or
 * Apply request through several stages in order: the multiple-update shortcut, a document-workflow
 * probe, document property and duplicate-number checks, and custom property validation. It then
 * runs the add, update or view branch chosen by eOperationMode, and its finally block always
 * reapplies rights on Apply and logs updates. CompleteTask packs one or many task ids into a table
 * for WBSTools.Complete, and ValidateCompleteTask tests the task's relationship rows against the
 * related tasks' statuses. CheckAndUpdateTaskName and ShowDocWorkflow read document data for the
 * form, and all the methods share form state such as iTask_ID, bMultiple_Update, oWBSTools and
 * oDsTaskDetails_Nucleus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Shared;
using Shared.Enumerators;
using Shared.TypedDataSets;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Base;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Ok closes the dialog with DialogResult.OK once the save succeeds, and Apply keeps it
        /// open and reloads the details. Exceptions are shown in a warning box and not rethrown.
        /// The finally block also runs after every early return, so Apply always reapplies rights,
        /// and an Ok or Apply in Update mode writes a "Task updated" log entry even when validation
        /// stopped the save.
        /// </summary>
        private void ProcessOkApply(OperationRequested oOperReq)
        {
            int iResult = -1;
            string sErr = string.Empty;
            WBSTools oWBSTools = new WBSTools(ref oTools);
            CustomProperties.Custom oCustom;
            bool bHasDocProp = false;
            DataRow[] drows = null;
            string[] strSql = new string[1];
            string sClientDoc = string.Empty;
            string sVendorDoc = string.Empty;
            string sTitle1 = string.Empty;
            string sTitle2 = string.Empty;
            string sTitle3 = string.Empty;
            string sSizeCode = string.Empty;
            string sSheet = string.Empty;
            int iDocRefNo = -1;
            Utilities.DocumentTools uDocTools = new Utilities.DocumentTools(ref oTools);
            Document.DocumentTools oDocTool = new Document.DocumentTools(ref oTools);
            string[] strSQLArr = null;
            decimal decValue = new decimal();
            oWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
            string sErrMEssage = string.Empty;

            // The security object is created only when the form has none yet, so an existing
            // instance is reused across calls.
            if (oSecurityCSecurity == null)
                oSecurityCSecurity = new WSecurity.CSecurity(ref oTools);
          
            try
            {
                // A task flagged for document workflow by an earlier call has its workflow text
                // and tag cleared before this save runs.
                if (sDocWF=="DOC")
                {
                    txtWF.Text = string.Empty;
                    txtWF.Tag = string.Empty;
                }
                // Multiple-update mode skips every single-task check below. Update_MultipleTasks
                // returning 1 clears the selected LOV table, and with Ok the form then closes. The
                // method returns here whatever the result, so none of the later stages run for
                // multiple updates.
                if (bMultiple_Update)
                {
                    iResult = Update_MultipleTasks();
                    if (iResult == 1)
                        oDtSelectedLOVs.Clear();
                    if (OperationRequested.Ok == oOperReq && iResult == 1)
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Close();
                    }
                    return;
                }

                // Counts workflow runs on the objects linked to this task with LINK_TYPE 0 and
                // OBJECT_TYPE 0. Any count above zero sets sDocWF to "DOC", which the next call of
                // this method uses to clear the workflow fields.
                strSql[0] = string.Format(@" SELECT COUNT(OBJECT_ID) CNT FROM WF_RUN WHERE OBJECT_ID IN(
                    SELECT OBJECT_ID FROM WBS_OBJECTS WHERE TASK_ID={0} AND LINK_TYPE=0 AND OBJECT_TYPE=0)", iTask_ID);
                string sValue = string.Empty;
                oTools.GetFieldValue(strSql[0], ref sValue, ref sErr);
                if (oTools.ConvertToInt(sValue) > 0)
                {
                    sDocWF = "DOC";
                }
                // Posts any value still open in the rule-set tree's active editor, so a
                // half-finished cell edit is part of the data being saved.
                xtlRuleSet.PostEditor();
                #region bHasDocProp
                // Fills the change flag and the document fields by reference; of these outputs,
                // only the flag is read in this method.
                HasDocumentPropertyChange(ref bHasDocProp, ref sClientDoc, ref sVendorDoc, ref sTitle1, ref sTitle2, ref sSizeCode, ref sSheet, ref iDocRefNo);
                if (bHasDocProp)
                {
                    # region Get Genealogy objects
                    // Genealogy objects are loaded only when a document genealogy key is
                    // configured. GetValue is called once to rule out null before the second call
                    // is converted to a string and its length checked.
                    if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null
                        && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                    {
                        DataSet oDsGenealogyDocDetails = new DataSet();
                        oDsGenealogyDocDetails.Tables.Add("DOC");
                        oDsGenealogyDocDetails.Tables[0].Columns.Add("OBJECT_ID", typeof(int));
                        if ((oDsObjects == null) || (oDsObjects.Tables.Count < 0))
                        {
                            List<Shared.NucleusEnumerators.Task.TaskProperties> oTaskProperties = new List<Shared.NucleusEnumerators.Task.TaskProperties>();

                            // The gateway is created lazily, and objects are fetched only for a
                            // saved task (id above 0), asking for just the Objects property. A
                            // non-Success return is raised as an exception carrying sErrMEssage,
                            // which the outer catch then shows.
                            if (oNucleus_Task == null)
                                oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                            if (iTask_ID > 0)
                            {

                                oDsObjects = new DataSet();
                                oTaskProperties.Add(Shared.NucleusEnumerators.Task.TaskProperties.Objects);
                                if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, oTaskProperties, ref oDsObjects, ref sErrMEssage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                    throw new Exception(sErrMEssage);

                            }

                        }
                    }
                    #endregion
                }
                #endregion
                #region  Check For Duplication

                // The duplicate check runs only when a client or vendor document number is entered
                // and the DOC_NO field is enabled ("TRUE" after upper-casing). Any result other
                // than 1 from CheckClientVenderDocNoDuplication ends the save here without a
                // message from this method.
                if ((GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() != string.Empty
                    || GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() != string.Empty)
                    && GetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr).ToUpper() == "TRUE")
                {
                    DataSet oDsReturn = new DataSet();
                    if (oDocTool.CheckClientVenderDocNoDuplication(iWBS_ID, iTask_ID, GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), true, ref oDsReturn, ref sErr) != 1)
                        return;
                }

                #endregion

                // Custom properties are handled when task details have been loaded, or when the
                // task is new (id below 1).
                if ((oDsTaskDetails_Nucleus != null && oDsTaskDetails_Nucleus.Tables.Count > 0 && oDsTaskDetails_Nucleus.Tables[0].Rows.Count > 0) || iTask_ID < 1)
                {
                    if (oFrmCustom != null)
                    {
                        // With the custom property form open and the form editable, a
                        // SaveCustomPropertyValues result of 0 stops the save. Before returning,
                        // the grid selects the first custom row (CHAR_ID not -1) so the user is
                        // taken to it.
                        if (Det_Edit_Perm != Details_Edit_Permission.ReadOnly)
                        {
                            if (oFrmCustom.SaveCustomPropertyValues() == 0)
                            {
                                if (gvTaskDetails.DataSource != null)
                                {
                                    gvTaskDetails.ClearSelection();
                                    DataRow[] oCustomRows = ((DataView)gvTaskDetails.DataSource).Table.Select("CHAR_ID <> -1");
                                    if (oCustomRows.Length > 0)
                                    {
                                        int iFocuseRow = -1;
                                        // Scans the grid rows for the first custom data row. If it
                                        // is not found, iFocuseRow ends equal to RowCount, for
                                        // example 5 with 5 rows, and the range check below skips
                                        // the selection.
                                        for (iFocuseRow = 0; iFocuseRow < gvTaskDetails.RowCount; iFocuseRow++)
                                            if (gvTaskDetails.GetDataRow(iFocuseRow) == oCustomRows[0])
                                                break;
                                        if (iFocuseRow >= 0 && iFocuseRow < gvTaskDetails.RowCount)
                                            gvTaskDetails.SelectRow(gvTaskDetails.GetRowHandle(iFocuseRow));
                                    }
                                }
                                return;
                            }
                            // On success, the characteristics entered in the custom form become
                            // the form's own dataset for the update.
                            oDsCharacters = oFrmCustom.oDsCharacters;
                        }
                    }
                    else if (oFrmCustom == null && eOperationMode == OperationMode.Update)
                    {
                        // In Update mode without a custom form, characteristics are loaded with
                        // the dialog suppressed for the task genealogy key and then checked for
                        // mandatory values. A key of 0 or below skips this whole step.
                        oCustom = new CustomProperties.Custom(ref oTools);
                        int iTaskGenealogyStr = oTools.ConvertToInt(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                        if (iTaskGenealogyStr > 0)
                        {
                            if (iTaskGenealogyStr != -1)
                            {
                                // Characteristics are loaded only when none are cached. A result
                                // of 1 from ShowCustomCharValues fills them, and
                                // FillCustomProperty then merges the stored values of a saved
                                // task, or uses -1, -1 for a new one.
                                if (!(oDsCharacters != null && oDsCharacters.Tables.Count > 0 && oDsCharacters.Tables[0].Rows.Count > 0))
                                {
                                    oDsCharacters = new DataSet();
                                    oCustom.OpenShowDialogue = false;
                                    if (oCustom.ShowCustomCharValues(iTaskGenealogyStr, -1, 1, 0, ref oDsCharacters, 1, 1, false, ref sErr, false, false) == 1)
                                    {
                                        if (iTask_ID > 0)
                                        {
                                            FillCustomProperty(iTask_ID, iTaskRevNo, oDsCharacters, 0);
                                        }
                                        else
                                        {
                                            FillCustomProperty(-1, -1, oDsCharacters, 0);
                                        }
                                    }
                                }
                            
                                // When a mandatory value is missing (result 0), the details tab is
                                // selected and ValidateTaskProperties runs. Only a -1 from that
                                // call stops the save; any other result lets it continue.
                                if (oCustom.CheckMandatoryEntered(oDsCharacters, ref sErr) == 0)
                                {
                                    xtcTaskProperties.SelectedTabPage = xtpTaskDetails;
                                    if (ValidateTaskProperties() == -1) return;
                                }
                            }
                        }
                    }
                }

                switch (eOperationMode)
                {
                    case OperationMode.Update:
                        // The threshold duration must validate to 1, or the update stops before
                        // anything is written.
                        if (ValidateThresholdDuraion() != 1)
                            return;

                        // Summary tasks also have their schedule actual dates validated. The
                        // schedule grid's view is copied into a detached table; with no data
                        // source bound, an empty table is validated instead.
                        if (iSummaryTask == 1)
                        {
                            DataTable oDtWarning = new DataTable();

                            DataTable oClone = new DataTable();
                            DataSet oDsWarning = new DataSet();
                            if (gcSchedule.DataSource != null)
                            {
                                oClone = ((DataView)gcSchedule.DataSource).ToTable().Copy();
                            }                            
                            if (oWBSTools == null)
                                oWBSTools = new WBSTools(ref oTools);
                            // A result other than 1 is a hard failure and stops the save, while
                            // soft problems come back as rows in oDtWarning.
                            if (oWBSTools.ValidateScheduleActualDates(oClone, ref oDtWarning, true) != 1)
                                return;

                            // Warning rows are shown in a details dialog that asks whether to
                            // proceed, with WBSTools' completion message added in front when one
                            // is set. Answering "Cancel" ends the save.
                            if (oDtWarning != null && oDtWarning.Rows.Count > 0)
                            {
                                oDsWarning = new DataSet();
                                oDsWarning.Tables.Add(oDtWarning);
                                Utilities.frmMessageDetails oFrmMsg = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                                if (oWBSTools.sCompleteMsg != string.Empty)
                                {
                                    oFrmMsg.sShowMessage = oWBSTools.sCompleteMsg + "\nThe following dates have warnings. Do you want to proceed?";
                                }
                                else
                                {
                                    oFrmMsg.sShowMessage = "The following dates have warnings. Do you want to proceed?";
                                }
                                oFrmMsg.UIFrom = "Schedule Violated Errors";
                                oFrmMsg.oDsValues = oDsWarning;
                                oFrmMsg.ShowDialog();
                                if (oFrmMsg.DialogResult == "Cancel")
                                    return;

                            }
                            else
                            {
                                // With no warning rows but a completion message set, the message
                                // is shown alone with the same proceed question, and "Cancel"
                                // again ends the save.
                                if (oWBSTools.sCompleteMsg != string.Empty)
                                {
                                    Utilities.frmMessageDetails oFrmMsg = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                                    oFrmMsg.sShowMessage = oWBSTools.sCompleteMsg + "Do you want to proceed?";
                                    oFrmMsg.UIFrom = "Schedule Violated Message";
                                    oFrmMsg.ShowDialog();
                                    if (oFrmMsg.DialogResult == "Cancel")
                                        return;
                                }

                            }

                        }

                        // UpdateTask records its outcome in iUpdateSucceeded, where -1 means
                        // failure. Ok closes the form only when the update did not fail.
                        UpdateTask(oOperReq);

                        if (iUpdateSucceeded != -1)
                        {
                            if (oOperReq == OperationRequested.Ok)
                            {
                                this.DialogResult = System.Windows.Forms.DialogResult.OK;                                
                                this.Close();
                            }
                        }
                        // The Apply refresh also runs after a failed update. The rule filter still
                        // hides rows marked 'D', but the details reload only when the update
                        // succeeded.
                        if (oOperReq == OperationRequested.Apply)
                        {
                            #region Workflow UI refresh

                            if (oDsRules != null && oDsRules.Tables.Count > 0)
                                oDsRules.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                            if (!bMultipleUpdate)
                            {
                                // bRetainOpenedTab is forced to true during the reload so the
                                // current tab stays open, and its earlier value is then restored.
                                // bApplyorOK is true only for the duration of LoadDetails.
                                bool RetainOpenedTab = bRetainOpenedTab;
                                bRetainOpenedTab = true;
                                if (iUpdateSucceeded != -1)
                                {
                                    bApplyorOK = true;
                                    LoadDetails();
                                    bApplyorOK = false;
                                }
                                bRetainOpenedTab = RetainOpenedTab;
                                EnableDisableColumns();
                            }
                            // The workflow is redrawn only when the workflow tab is enabled and
                            // currently selected.
                            if (iWorkflowTab == 1 && xtcTaskProperties.SelectedTabPage == xtpWorkflow)
                                ShowWorkflow();
                            #endregion
                        }
                        break;

                    case OperationMode.Add:
                    case OperationMode.InsertBefore:
                    case OperationMode.InsertAfter:
                        // Add and both insert modes share AddNewTask. When the form has a personal
                        // folder and the new task received an id, the task is registered in that
                        // folder. A negative result shows the error and returns before CacheView.
                        AddNewTask(oOperReq);
                        if (FolderID > 0 && iTask_ID > 0)
                        {
                            if (oU_DocumentTools == null)
                                oU_DocumentTools = new Utilities.DocumentTools(ref oTools);

                            if (oU_DocumentTools.UpdateInPersonalFolder(FolderID, iTask_ID, ref sErr, -1, -1, false) < 0)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        break;

                    case OperationMode.View:
                        // View mode never saves. It shows the first denial reason that applies,
                        // checked in this order: WBS edit right, task genealogy right,
                        // current-stage user, old revision. If none applies, a generic permission
                        // message is shown instead.
                        if (b_CanEditWbs==false)
                            MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else if (b_CanEditTask == false)
                            MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else if (b_Active_CurrentStageUser == false)
                            MessageBox.Show(sDenyCurrentStageMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else if (bIsCalledForOldRevision == true)
                            MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else
                            MessageBox.Show("You do not have enough permission to perform this operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                }//..... end of switch().

                if (iResult > 0)
                {
                    if (strSQLArr != null && strSQLArr.Length > 0)
                    {
                        String[] strErr = new String[strSQLArr.Length];
                        iResult = oTools.ExecuteSQL(oTools.Native, strSQLArr, ref strErr, ref sErr);
                    }
                    oDtSelectedLOVs.Clear();
                }
                // CacheView is reached only when the chosen branch finished without an early
                // return.
                CacheView();

            }
            catch (Exception ex)
            {
                // Any failure in the stages above, including the gateway error raised earlier,
                // ends up in this warning box.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (oOperReq == OperationRequested.Apply)
                    SetUI_BasedOnRights();

                if ((oOperReq == OperationRequested.Ok || oOperReq == OperationRequested.Apply) && eOperationMode == OperationMode.Update)
                {
                    string sLogMsg = string.Empty;
                    oTools.WriteLog(Shared.Enumerators.LogOperations.Save, Shared.Enumerators.Objects.Task,
                                       this.iTask_ID, iTaskRevNo, 0, "Task updated", ref sLogMsg);
                }
            }
        }

        /// <summary>
        /// Sets the task name from the database when the document description follows the task name.
        /// </summary>
        /// <param name="iDocId"></param>
        private void CheckAndUpdateTaskName(int iDocId)
        {
            // Sets the task name from the database when the document description follows the task
            // name. Both queries go to a single GetData call, and their results come back as
            // tables 0 and 1 in the order given.
            string[] strSQL = new string[2];
            int iResult;
            DataSet oDs = new DataSet();
            int iDocDescReflForTask = -1;
            string sErrMessage = string.Empty;
            try
            {
                strSQL[0] = "*,SELECT DLD.DOC_DESCRIPTION_EQUALS_TASK_NAME  FROM DOC_INFO DI  INNER JOIN DP_LEVEL_DOC DLD ON DI.GENO_KEY = DLD.GENO_KEY  WHERE IDOC_ID =  N'" + iDocId + "' ";
                strSQL[1] = "*,SELECT TASK_NAME FROM WBS_DETAILS WHERE TASK_ID =  N'" + iTask_ID.ToString()  + "'";

                iResult = oTools.GetData(oTools.Native, strSQL, ref oDs, ref sErrMessage);

                if (iResult > 0)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // A blank flag leaves iDocDescReflForTask at -1, and a non-numeric flag
                        // makes TryParse leave 0; only a positive value copies the task name. For
                        // example, "1" updates the name, while "0" or text leaves it as it is.
                        if (oDs.Tables[0].Rows[0]["DOC_DESCRIPTION_EQUALS_TASK_NAME"].ToString().Trim().Length > 0)
                        {
                            int.TryParse(oDs.Tables[0].Rows[0]["DOC_DESCRIPTION_EQUALS_TASK_NAME"].ToString().Trim(), out iDocDescReflForTask);

                            if (iDocDescReflForTask > 0)
                            {
                                if (oDs.Tables.Count>1 && oDs.Tables[1].Rows.Count > 0)
                                {
                                    // The name goes both into the text box and into the UI
                                    // customization value, so the save path that reads TASK_NAME
                                    // sees the same text.
                                    txtTaskName.Text = oDs.Tables[1].Rows[0]["TASK_NAME"].ToString().Trim();
                                    SetValue("TASK_NAME", UICustomizationDSColumns.VALUE.ToString(), oDs.Tables[1].Rows[0]["TASK_NAME"].ToString().Trim(), ref sUICErr);
                                }
                               
                            }
                        }
                    }

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Completes the current task, or all tasks selected for multiple update.
        /// </summary>
        /// <param name="iIsRouted"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        private int CompleteTask(int iIsRouted, ref string rsErr)
        {
            // Returns 1 when WBSTools.Complete reports true, 0 when it reports false, and -1 with
            // rsErr set when an exception is thrown.
            int functionReturnValue = 0;
            string sErrMessage = "";
            string strErrMessage = string.Empty;
            DataSet oDs = new DataSet();
            DataSet oDsWBS_OBJ = new DataSet();
            DataSet oDsComOBj = new DataSet();
            string TaskComment = string.Empty;
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);

            DataSet ds_UsersTasks = new DataSet();
            DataTable dtTask = new DataTable();
            DataRow dr = null;
            try
            {
                // Completing a single task needs a saved task id; in multiple-update mode the ids
                // come from oDtTaskForMU instead.
                if (bMultiple_Update == false)
                {
                    if (!(iTask_ID > 0))
                        throw new System.Exception(oTools.GetMessage("Task is not available", 2100325, true));
                }

                if (oWBSTools == null)
                    oWBSTools = new WBSTools(ref oTools);

                // Builds the table handed to Complete, with the columns TASK_ID, WBS_ID and
                // TASK_NAME.
                ds_UsersTasks.Tables.Add();
                ds_UsersTasks.Tables[0].Columns.Add("TASK_ID", typeof(int));
                ds_UsersTasks.Tables[0].Columns.Add("WBS_ID", typeof(int));
                ds_UsersTasks.Tables[0].Columns.Add("TASK_NAME", typeof(string));

                if (bMultiple_Update)
                {
                    // Adds one row for each task chosen for multiple update, copying the id, WBS
                    // id and name as stored.
                    for (int i = 0; i < oDtTaskForMU.Rows.Count; i++)
                    {
                        dr = ds_UsersTasks.Tables[0].NewRow();
                        dr["TASK_ID"] = oDtTaskForMU.Rows[i]["TASK_ID"];
                        dr["WBS_ID"] = oDtTaskForMU.Rows[i]["WBS_ID"];
                        dr["TASK_NAME"] = oDtTaskForMU.Rows[i]["TASK_NAME"];
                        ds_UsersTasks.Tables[0].Rows.Add(dr);
                    }
                }
                else
                {
                    // A single task uses the form's ids and takes its name from the first row of
                    // the loaded task details.
                    dr = ds_UsersTasks.Tables[0].NewRow();
                    dr["TASK_ID"] = iTask_ID;
                    dr["WBS_ID"] = IWBS_ID;
                    dr["TASK_NAME"] = oDsTaskDetails_Nucleus.Tables[0].Rows[0]["TASK_NAME"];
                    ds_UsersTasks.Tables[0].Rows.Add(dr);
                }
                // AcceptChanges marks the new rows Unchanged before the table is passed on.
                ds_UsersTasks.AcceptChanges();


                if (oWBSTools.Complete(ds_UsersTasks, ref sErrMessage) == true)
                    functionReturnValue = 1;


            }
            catch (Exception ex)
            {

                rsErr = oTools.GetMessage("Failed to complete task.", 2100329, true) + ex.Message;
                functionReturnValue = -1;
            }
            finally
            {

                // oWBSTools is set to null, so the next caller that checks it for null creates a
                // new instance.
                sErrMessage = null;
                oWorkFlow = null;
                oWBSTools = null;

            }
            return functionReturnValue;
        }

        /// <summary>
        /// Checks the task relationships before the task is completed.
        /// </summary>
        /// <returns></returns>
        private int ValidateCompleteTask()
        {
            // Returns 1 when the task may be completed and -1 otherwise; it also returns -1 when
            // iTaskCompleted is not 0, because the checks run only for an uncompleted task. Each
            // failing rule shows its message, sets iCompleteTask to 0 and throws an empty
            // exception. The bare catch absorbs it, leaving -1.
            int functionReturnValue = -1;

            try
            {
                Boolean bIsCompletable = true;

                if (iTaskCompleted == 0)
                {

                    string[] strSql = new string[1];
                    string strErr = string.Empty;
                    DataSet dsData = null;
                    DataSet dsRelData = null;

                    // Reads every relationship row of the task in oDrTaskRow.
                    strSql[0] = "*,SELECT * FROM TASK_RELATIONSHIP WHERE TASK_ID=" + oTools.ConvertToInt(oDrTaskRow["TASK_ID"].ToString());
                    oTools.GetData(oTools.Native, strSql, ref dsData, ref strErr);

                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsData.Tables[0].Rows)
                        {
                            // Rows with a blank relation type are skipped, and types not named in
                            // the switch pass without a check.
                            if (!dr["RELATE_TASK_TYPE"].ToString().Equals(""))
                            {
                                switch (dr["RELATE_TASK_TYPE"].ToString())
                                {
                                    // Finish-to-finish: the related task must have STATUS "4",
                                    // which the message treats as completed.
                                    case "Finish-to-Finish (FF)":

                                        #region FF
                                        strSql[0] = "*,SELECT STATUS,TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = " + oTools.ConvertToInt(dr["RELATE_TASK_ID"].ToString()) ?? "";

                                        oTools.GetData(oTools.Native, strSql, ref dsRelData, ref strErr);
                                        // A related task with no row in WBS_DETAILS blocks
                                        // completion for every relation type.
                                        if (dsRelData == null || dsRelData.Tables.Count == 0 || dsRelData.Tables[0].Rows.Count == 0)
                                        {
                                            MessageBox.Show("Unable to identify the related task. It might be a deleted task. The task cannot be started.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            iCompleteTask = 0;
                                            throw new Exception("");
                                        }

                                        if (!dsRelData.Tables[0].Rows[0]["STATUS"].ToString().Equals("4"))
                                        {
                                            MessageBox.Show("Task '" + oDrTaskRow["TASK_NAME"].ToString() + "' cannot be completed, since the task '" + dsRelData.Tables[0].Rows[0]["TASK_NAME"].ToString() + "' is not completed.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            iCompleteTask = 0;
                                            throw new Exception("");
                                        }

                                        #endregion
                                        break;

                                    // Start-to-finish: a related STATUS of "0" or "1" counts as
                                    // not started and blocks completion. Any other value, such as
                                    // "2" or "4", passes.
                                    case "Start-to-Finish (SF)":

                                        #region SF
                                        strSql[0] = "*,SELECT STATUS,TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = " + oTools.ConvertToInt(dr["RELATE_TASK_ID"].ToString()) ?? "";

                                        oTools.GetData(oTools.Native, strSql, ref dsRelData, ref strErr);
                                        if (dsRelData == null || dsRelData.Tables.Count == 0 || dsRelData.Tables[0].Rows.Count == 0)
                                        {
                                            MessageBox.Show("Unable to identify the related task. It might be a deleted task. The task cannot be started.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            iCompleteTask = 0;
                                            throw new Exception("");
                                        }

                                        if (dsRelData.Tables[0].Rows[0]["STATUS"].ToString().Equals("0") || dsRelData.Tables[0].Rows[0]["STATUS"].ToString().Equals("1"))
                                        {
                                            MessageBox.Show("Task '" + oDrTaskRow["TASK_NAME"].ToString() + "' cannot be completed, since the task '" + dsRelData.Tables[0].Rows[0]["TASK_NAME"].ToString() + "' is not started.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            iCompleteTask = 0;
                                            throw new Exception("");
                                        }
                                        #endregion
                                        break;
                                    // Start-to-start follows the same status rule as
                                    // start-to-finish and differs only in its message.
                                    case "Start-to-Start (SS)":

                                        #region SS
                                        strSql[0] = "*,SELECT STATUS,TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = " + oTools.ConvertToInt(dr["RELATE_TASK_ID"].ToString()) ?? "";
                                        oTools.GetData(oTools.Native, strSql, ref dsRelData, ref strErr);
                                        if (dsRelData == null || dsRelData.Tables.Count == 0 || dsRelData.Tables[0].Rows.Count == 0)
                                        {
                                            MessageBox.Show("Unable to identify the related task. It might be a deleted task. The task cannot be started.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            iCompleteTask = 0;
                                            throw new Exception("");
                                        }

                                        if (dsRelData.Tables[0].Rows[0]["STATUS"].ToString().Equals("0") || dsRelData.Tables[0].Rows[0]["STATUS"].ToString().Equals("1"))
                                        {
                                            MessageBox.Show("Task '" + oDrTaskRow["TASK_NAME"].ToString() + "' cannot be start, since the task '" + dsRelData.Tables[0].Rows[0]["TASK_NAME"].ToString() + "' is not started.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            iCompleteTask = 0;
                                            throw new Exception("");
                                        }

                                        #endregion
                                        break;
                                    // Finish-to-start: as with finish-to-finish, only a related
                                    // STATUS of "4" passes.
                                    case "Finish-to-Start (FS)":

                                        #region FS
                                        strSql[0] = "*,SELECT STATUS,TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = " + oTools.ConvertToInt(dr["RELATE_TASK_ID"].ToString()) ?? "";

                                        oTools.GetData(oTools.Native, strSql, ref dsRelData, ref strErr);
                                        if (dsRelData == null || dsRelData.Tables.Count == 0 || dsRelData.Tables[0].Rows.Count == 0)
                                        {
                                            MessageBox.Show("Unable to identify the related task. It might be a deleted task. The task cannot be started.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            iCompleteTask = 0;
                                            throw new Exception("");
                                        }

                                        if (!dsRelData.Tables[0].Rows[0]["STATUS"].ToString().Equals("4"))
                                        {
                                            MessageBox.Show("Task '" + oDrTaskRow["TASK_NAME"].ToString() + "' cannot be start, since the task '" + dsRelData.Tables[0].Rows[0]["TASK_NAME"].ToString() + "' is not completed.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            iCompleteTask = 0;
                                            throw new Exception("");
                                        }
                                        #endregion
                                        break;
                                }
                            }
                        }
                    }


                    // Reached when every relationship row passes, and also when the relationship
                    // query returned no rows.
                    functionReturnValue = 1;

                }
            }
            catch
            {
            }

            return functionReturnValue;
        }

        # region ShowDocWorkflow
        /// <summary>
        /// Opens the workflow view for the document selected in the document grid. Before that it
        /// checks, in order, that the document exists, that the user has a role on it, and that it
        /// has a workflow.
        /// </summary>
        private void ShowDocWorkflow()
        {
            bool bIsExist = false;
            bool bHasRole = false;
            int iDocId = 0;
            int iResult = -1;
            int iDocRefNo = 0;
            DataRow oRow;
            string sResult = "";

            // The status message and wait cursor set here are reset in finally, including after
            // the silent returns.
            oTools.Msg("Initialising");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            Document.DocumentTools uDocTools = new Document.DocumentTools(ref oTools);
            Workflow.CommonSearch uCmnSearch = new Workflow.CommonSearch(ref oTools);
            GridView gvView = gdcDoc.FocusedView as GridView;
            try
            {
                if (ocWorkFlow == null)
                    ocWorkFlow = new Workflow.cWorkFlow(ref oTools);

                // An empty grid or no selection returns without a message; only the first selected
                // row is used.
                if (gvView.RowCount == 0 || gvView.SelectedRowsCount == 0)
                    return;

                oRow = gvView.GetDataRow(gvView.GetSelectedRows()[0]);

                // A document id of 0 is reported through the catch block as a prompt to select a
                // document.
                iDocId = Convert.ToInt32(oRow["IDOC_ID"].ToString());
                if (iDocId == 0)
                    throw new System.Exception("Select a document to show workflow.");

                // IsDocumentExists returns 1 on success and reports role membership through
                // bHasRole. Each failure shows its own message and stops.
                iResult = uDocTools.IsDocumentExists(iDocId, ref bHasRole, ref sResult);

                if (iResult != 1)
                {
                    MessageBox.Show(sResult, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (bHasRole == false)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 708010, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }


                // HasWorkFlow is asked about the document as object type "DOC"; when no workflow
                // exists, a message is shown instead of the view.
                iResult = ocWorkFlow.HasWorkFlow(iDocId, "DOC", ref bIsExist, ref iDocRefNo, ref sResult);
                if (iResult != 1)
                {
                    MessageBox.Show(sResult, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (bIsExist == false)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_8098"), 708011, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }

                // Opens the workflow view on its current-stage tab, and a result other than 1
                // shows sResult.
                iResult = uCmnSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Current_Stage, iDocId, "DOC", ref sResult); //GECSOFT-860
                if (iResult != 1)
                {
                    MessageBox.Show(sResult, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            finally
            {
                // The helpers are released, and the status bar and cursor are restored on every
                // exit path.
                uDocTools = null;
                oRow = null;
                uCmnSearch = null;
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        # endregion
    }
}
