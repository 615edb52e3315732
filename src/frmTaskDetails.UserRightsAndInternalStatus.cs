/*
 * Works out the current user's edit rights on a task, adjusts the task form's controls to match,
 * and bulk-updates a task's internal status code. CheckAndSetUserRights reads security and
 * workflow-stage checks into the b_CanEditWbs, b_CanEditTask and b_Active_CurrentStageUser flags.
 * It then folds them into Det_Edit_Perm, which SetUI_BasedOnRights reads to enable or disable
 * buttons, tabs and fields through SetValue. BulkUpdateInternalStatusDetails loads the form's
 * task, splits it into eligible and rejected entries, and hands eligible ids to a document-tools
 * dialog. After a successful update it copies the refreshed status values back into oDsFields and
 * oDrTaskRow so the open form shows them.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Nucleus_GateWay;
using Shared;
using WSecurity;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraNavBar;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using Nucleus_GateWay.SchedulingUser;
using Nucleus_GateWay.Schedule_Factory;
using EPCBL;
using Utilities;
using CustomProperties;
using MOM;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        #region Methods

        /// <summary>
        /// Loads the form's own task (iTask_ID), separates tasks that may take an internal status
        /// update from those that may not, runs the bulk-update dialog for the eligible ones, and
        /// then refreshes the form's field data from the database. Rejected tasks are collected in
        /// the shared oDtHelps table with a reason, for display to the user.
        /// </summary>
        private void BulkUpdateInternalStatusDetails()
        {
            DataSet oDs = new DataSet();
            string sMsg = string.Empty;
            string sRetMsg = string.Empty;
            int iRetVal = -1;
            int iSummary = -1;
            int iTaskId = -1;
            int iStatus = -1;
            int iWFTeamDefn = -1;
            int iGenoKey = 0;
            bool bHasWF = false;
            int iWFStepDefnId = -1;
            string[] sSql = new string[1];
            int iSlNo = 0;
            int i_Cnt = 0;

            WSecurity.CSecurity oWSec = new WSecurity.CSecurity(ref oTools);
            // oDtHelps is a form-level table that is reset here, so rows from an earlier call
            // never carry over.
            oDtHelps = null;
            Workflow.cWorkFlow oWfl = new Workflow.cWorkFlow(ref oTools);

            try
            {

                // The column names of oDtHelps are the captions shown by frmTaskDeleteOption and
                // frmHelpGrid, so renaming them changes what the user sees.
                oDtHelps = new DataTable();

                oDtHelps.Columns.Add("TASK_ID", typeof(int));
                oDtHelps.Columns.Add("Comments");
                oDtHelps.Columns.Add("Serial Number");
                oDtHelps.Columns.Add("Task Name");
                oDtHelps.Columns.Add("Task Code");

                //Get the selected tasks.
                sSql[0] = "*,select TASK_ID,STATUS,WF_TEAM_ID,IS_SUMMARY,GENO_KEY,TASK_NAME,TASK_CODE,SLNO " +
                    "from WBS_DETAILS where TASK_ID= " + iTask_ID;

                iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref sMsg);
                // A failed read is only logged and execution continues; oDs then has no rows, and
                // the check further down skips all of the work.
                if (iRetVal != 1)
                {
                    sRetMsg = "Failed to retrieve the receipt stage tasks";
                    iRetVal = -1;
                    try
                    {
                        oTools.ErrorLog(sMsg, sRetMsg, "", "DocumentTools", "Document");
                    }
                    catch { }
                }

                // Both arrays get one slot per table in oDs. Eligible task ids are written from
                // index 0 upward using i_Cnt, with a sync flag of 0 stored beside each one.
                int[] iAffectedTasks = new int[oDs.Tables.Count];
                int[] iSync = new int[oDs.Tables.Count];

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDs.Tables[0].Rows)
                    {
                        // TryParse writes 0 when a column is empty or non-numeric, so a missing
                        // IS_SUMMARY reads as a non-summary task.
                        int.TryParse(dr["TASK_ID"].ToString(), out iTaskId);
                        int.TryParse(dr["STATUS"].ToString(), out iStatus);
                        int.TryParse(dr["WF_TEAM_ID"].ToString(), out iWFTeamDefn);
                        int.TryParse(dr["IS_SUMMARY"].ToString(), out iSummary);
                        int.TryParse(dr["GENO_KEY"].ToString(), out iGenoKey);

                        iRetVal = oWfl.HasWorkFlow(iTaskId, "TSK", ref bHasWF, ref iWFStepDefnId, ref sMsg);

                        // A task is eligible only when it is not completed (status 4) and not a
                        // summary. For example, status 2 with summary 0 is eligible; status 4, or
                        // summary 1, goes to oDtHelps instead.
                        if (iStatus != 4 && iSummary == 0)
                        {
                            int.TryParse(dr["TASK_ID"].ToString(), out iAffectedTasks[i_Cnt]);
                            iSync[i_Cnt] = 0;
                            i_Cnt++;
                        }
                        else
                        {
                            // iSlNo is reset for each row so that a row without SLNO shows 0
                            // rather than the previous row's serial number.
                            iSlNo = 0;
                            DataRow drNew = oDtHelps.NewRow();
                            drNew["TASK_ID"] = (iTaskId).ToString();
                            if (dr.Table.Columns.Contains("SLNO") && dr["SLNO"].ToString().Length > 0)
                                int.TryParse(dr["SLNO"].ToString(), out iSlNo);

                            drNew["Serial Number"] = iSlNo;
                            drNew["Task Name"] = dr["TASK_NAME"].ToString();
                            if (dr.Table.Columns.Contains("TASK_CODE") && dr["TASK_CODE"].ToString().Length > 0)
                                drNew["Task Code"] = dr["TASK_CODE"].ToString();
                            else
                                drNew["Task Code"] = "";
                            // The summary test comes first, so a completed parent task is reported
                            // with the parent-task message.
                            if (iSummary != 0)
                                drNew["Comments"] = "You can't update Internal Status Code for a Parent Task.";
                            else if (iStatus == 4)
                            {
                                drNew["Comments"] = "You can't update Internal Status Code for a Completed Task.";
                            }
                            oDtHelps.Rows.Add(drNew);
                        }
                    }

                    // The first slot stays 0 when no row was eligible, so this choice means "at
                    // least one task can be updated".
                    if (iAffectedTasks[0] > 0)
                    {
                        // When some tasks were also rejected, the user first sees them listed and
                        // must agree to continue with the rest.
                        if (oDtHelps != null && oDtHelps.Rows.Count > 0)
                        {
                            frmTaskDeleteOption oFrmOpt = new frmTaskDeleteOption(ref oTools, oDtHelps, "", false, "", oDtHelps.Rows.Count);
                            oFrmOpt.sLabelMsg = "You can not update Internal Status Code for the following Task(s).\r\n Do you want to continue ?";
                            oFrmOpt.iCallForBulkUpdIntStat = 1;
                            oFrmOpt.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                            oFrmOpt.ShowDialog();

                            // An iCanDelete of -1 means the user declined; returning here still
                            // runs the finally block.
                            if (oFrmOpt.iCanDelete == -1)
                                return;
                        }

                        Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                        // The call with "TKI" performs the update itself. Any return other than 1
                        // is shown and logged, and the form data is left unchanged.
                        iRetVal = oDocTools.ShowBulkUpdateReceiptDetails("TKI", iAffectedTasks, iSync, ref sMsg);
                        if (iRetVal != 1)
                        {
                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            try
                            {
                                oTools.ErrorLog(sMsg, sMsg, "", this.Name, "WorkBreakdown");
                            }
                            catch { }
                        }
                        else
                        {
                            // After a successful update, the task is read again with full details
                            // so the form reflects the stored values rather than its earlier copy.
                            if (oNucleus_Task == null)
                                oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

                            DataSet oDsTemp = new DataSet();
                            List<Shared.NucleusEnumerators.Task.TaskProperties> oFields = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
                            string sTempMsg = string.Empty;

                            oFields.Add(Shared.NucleusEnumerators.Task.TaskProperties.FULL_DETAILS);
                            if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, oFields, ref oDsTemp, ref sTempMsg)
                                != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                // A failed read is thrown, so the user sees the generic
                                // bulk-update failure message from the catch block below.
                                throw new Exception(sTempMsg);
                            }

                            if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                            {
                                // The form fields are refreshed only when the stored
                                // INT_STATUS_CODE is non-empty; otherwise both INT_STATUS_CODE and
                                // REV_REQ_INTERNAL keep their current form values.
                                if (oDsTemp.Tables[0].Rows[0]["INT_STATUS_CODE"].ToString().Length > 0)
                                {
                                    if (oDsFields != null && oDsFields.Tables.Count > 0 && oDsFields.Tables[0].Rows.Count > 0)
                                    {
                                        DataRow[] drow;
                                        drow = oDsFields.Tables[0].Select("FIELD_NAME='INT_STATUS_CODE'");
                                        if (drow.Length > 0)
                                        {
                                            for (int j = 0; j < drow.Length; j++)
                                            {

                                                // Every INT_STATUS_CODE row in oDsFields gets the
                                                // new value, and the row bound to the task
                                                // (oDrTaskRow) is updated too when it has that
                                                // column.
                                                drow[j]["VALUE"] = oDsTemp.Tables[0].Rows[0]["INT_STATUS_CODE"];
                                                if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("INT_STATUS_CODE"))
                                                    oDrTaskRow["INT_STATUS_CODE"] = oDsTemp.Tables[0].Rows[0]["INT_STATUS_CODE"];
                                            }
                                        }

                                        drow = oDsFields.Tables[0].Select("FIELD_NAME='REV_REQ_INTERNAL'");
                                        if (drow.Length > 0)
                                        {
                                            for (int j = 0; j < drow.Length; j++)
                                            {

                                                // REV_REQ_INTERNAL is shown as text but kept as a
                                                // flag. A stored value of 1 gives VALUE "Yes" with
                                                // KEY_FIELD 1, and anything else gives "No" with
                                                // KEY_FIELD 0.
                                                if (oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["REV_REQ_INTERNAL"].ToString()) == 1)
                                                {
                                                    drow[j]["VALUE"] = "Yes";
                                                    drow[j]["KEY_FIELD"] = 1;
                                                    if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("REV_REQ_INTERNAL"))
                                                        oDrTaskRow["REV_REQ_INTERNAL"] = 1;
                                                }
                                                else
                                                {
                                                    drow[j]["VALUE"] = "No";
                                                    drow[j]["KEY_FIELD"] = 0;
                                                    if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("REV_REQ_INTERNAL"))
                                                        oDrTaskRow["REV_REQ_INTERNAL"] = 0;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when no task was eligible; the user may choose to view the
                        // rejection reasons.
                        if (oDtHelps != null && oDtHelps.Rows.Count > 0)
                        {
                            DialogResult iAsk = MessageBox.Show(oTools.GetMessage("Update Internal Response failed.Do you want to see the details?", 2100155, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (iAsk == DialogResult.Yes)
                            {
                                DataSet ds = new DataSet();
                                // A DataTable can belong to only one DataSet, so a copy is added
                                // here to leave oDtHelps itself without an owning set.
                                DataTable dt = oDtHelps.Copy();
                                ds.Tables.Add(dt);
                                frmHelpGrid Show_Grid = new frmHelpGrid("Update Internal Response.", ds, "TASK_ID");
                                Show_Grid.ShowDialog();
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception in the steps above ends here with a fixed message, while the full
                // exception text goes to the error log.
                MessageBox.Show("Failed to bulk update internal status details", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                oDs = null;
                sMsg = null;
                sSql = null;
            }
        }

        /// <summary>
        /// Sets the rights flags and Det_Edit_Perm for the open task. It also sets iCalledFromWS,
        /// and may fill iWBS_ID and iOrder_ID from the database. Errors are shown in a message box,
        /// and the rest of the checks are skipped.
        /// </summary>
        private void CheckAndSetUserRights()
        {
            // Appends timing entries to a file in the startup folder on every call; an I/O error
            // here is ignored.
            try { File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt",
                "\r\nFORM NAME : frmTaskDetails " +
                "\r\nEVENT : CheckAndSetUserRights " +
                "\r\nOBJECT NAME : " + this.Text + "  " +
                "\r\nStart Time : " + DateTime.Now + "\r\n"
                ); } catch { }


            CSecurity oSecurity = null;
            Shared.NucleusEnumerators.SecurityAccess SecClsWF = Shared.NucleusEnumerators.SecurityAccess.NO_ACCESS;
            try
            {
                oSecurity = new CSecurity(ref oTools);

                // When the WBS or order id is not yet known but a task id is, both are read from
                // the WBS header joined to the task's detail row.
                if (iWBS_ID <= 0 || IORDER_ID <= 0)
                {
                    if (iTask_ID > 0)
                    {
                        string[] arrSql = new string[1];
                        DataSet ds = new DataSet();
                        int iRetval = -1;
                        string sMsg = String.Empty;

                        arrSql[0] = "*,select * from WBS_HEADER WH  INNER JOIN WBS_DETAILS WD ON WH.WBS_ID = WD.WBS_ID " +
                           " where WD.TASK_ID = " + iTask_ID;

                        iRetval = oTools.GetData(oTools.Native, arrSql, ref ds, ref sMsg);

                        if (iRetval != 1)
                            throw new Exception(sMsg);

                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(ds.Tables[0].Rows[0]["WBS_ID"].ToString(), out iWBS_ID);
                            int.TryParse(ds.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrder_ID);
                        }

                    }
                }

                if (oNucSecurity == null)
                {
                    oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
                }

                // The WBS edit check sets b_CanEditWbs only for NO_ACCESS (false) or ALL_ACCESS
                // (true); any other access level leaves the flag as it was.
                if (iWBS_ID > 0)
                {
                    eSuccess = oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.WorkbreakdownStructure.Security>
                    (iWBS_ID, Shared.NucleusEnumerators.Nucleus_Objects.WORK_BREAKDOWN_STRUCTURE,
                    Shared.NucleusEnumerators.WorkbreakdownStructure.Security.EDIT, oTools.LoginName, ref SecClsWF, ref sDenyWbsEditMsg);
                    if (SecClsWF == Shared.NucleusEnumerators.SecurityAccess.NO_ACCESS)
                        b_CanEditWbs = false;
                    else if (SecClsWF == Shared.NucleusEnumerators.SecurityAccess.ALL_ACCESS)
                    {
                        b_CanEditWbs = true;
                    }
                }
                else
                    throw new Exception("Unable to get WBS deatils.");

                if (iTask_ID > 0)
                {
                    // Editing the task itself needs full access on the TASK object; a denial text
                    // is returned in sDenyTaskGenoMsg.
                    b_CanEditTask = oSecurity.SM_CheckSecurity
                    (Shared.NucleusEnumerators.Nucleus_Objects.TASK, iTask_ID, oTools.LoginName,
                    CSecurity.SecurityAccess.ALL_ACCESS, ref sDenyTaskGenoMsg);

                    Workflow.cWorkFlow oWFlow = new Workflow.cWorkFlow(ref oTools);

                    //Check whether current user is in the current stage of the task.
                    oWFlow.CurrUsrInActStage(iTask_ID, "TSK", ref b_Active_CurrentStageUser, ref sDenyCurrentStageMsg);

                    // Any message from the stage check is shown at once. For a user who is not in
                    // the current stage, it is then replaced by a fixed denial text that other
                    // code can reuse.
                    if (sDenyCurrentStageMsg.Trim().Length > 0)
                        MessageBox.Show(sDenyCurrentStageMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    if (!b_Active_CurrentStageUser)
                        sDenyCurrentStageMsg = "You are not the current stage user.";
                }
                else
                {
                    // A new task has no id yet, so in the insert modes its rights follow the WBS
                    // right: a user who may edit the WBS may edit the new task and counts as a
                    // current-stage user.
                    if (b_CanEditWbs && (eOperationMode == OperationMode.Insert || eOperationMode == OperationMode.InsertAfter || eOperationMode == OperationMode.InsertBefore))
                    {
                        b_CanEditTask = true;
                        b_Active_CurrentStageUser = true;
                    }
                }

                sDenyOldRevisionMsg = "You are viewing old revision details of task.\n Your request could be done only for latest revision details.";

                // Full permission needs both WBS and task edit rights; otherwise being the
                // current-stage user gives partial rights. For example, WBS editable, task not,
                // and user in the current stage gives Partial_Permission.
                if (b_CanEditWbs && b_CanEditTask)
                    Det_Edit_Perm = Details_Edit_Permission.Full_Permission;
                else if (b_Active_CurrentStageUser)
                    Det_Edit_Perm = Details_Edit_Permission.Partial_Permission;
                else
                    Det_Edit_Perm = Details_Edit_Permission.No_Permission;

                // iCalledFromWS is 1 only for partial permission and 0 for the other two levels.
                iCalledFromWS = ((Det_Edit_Perm == Details_Edit_Permission.Partial_Permission) ? 1 : 0);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            finally
            {
                oSecurity = null;
            }
            // Because all exceptions are caught above, the end-time entry is written on every
            // call.
            try { File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n"); } catch { }
        }

        /// <summary>
        /// Applies Det_Edit_Perm and the task's workflow state to the form's controls, so it
        /// depends on CheckAndSetUserRights having set the rights first. Field enabling goes
        /// through SetValue on the UI customization data, with errors collected in sUICErr.
        /// </summary>
        private void SetUI_BasedOnRights()
        {

            // Writes the same kind of timing entry as CheckAndSetUserRights, tagged with this
            // method's name.
            try { File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt",
                "\r\nFORM NAME : frmTaskDetails " +
                "\r\nEVENT : SetUI_BasedOnRights " +
                "\r\nOBJECT NAME : " + this.Text + "  " +
                "\r\nStart Time : " + DateTime.Now + "\r\n"
                ); } catch { }

            try
            {
                btnCancel.Enabled = true;
                nbiProjID.Enabled = false;

                // An old revision is always view-only. The early return skips the
                // summary/completed rule and also the end-time log entry.
                if (bIsCalledForOldRevision)
                {
                    eOperationMode = OperationMode.View;
                    btnOk.Enabled = false;
                    btnApply.Enabled = false;
                    return;
                }

                if (Det_Edit_Perm == Details_Edit_Permission.No_Permission)
                {
                    btnOk.Enabled = false;
                    btnApply.Enabled = false;

                    xtlRuleSet.OptionsBehavior.Editable = false;

                }
                else if (Det_Edit_Perm == Details_Edit_Permission.Full_Permission)
                {
                    if (oWBSFunctions == null)
                        oWBSFunctions = new WBSFunctions(ref oTools);

                    // A return of 1 means the task itself has a workflow. Only when it has none
                    // are the documents linked to the task examined.
                    int iTskTrans = oWBSFunctions.HasWorkflow(ITask_ID, true);
                    bool bDocsTrans = false;
                    if (iTskTrans != 1)
                    {
                        int iDocTrans = oWBSFunctions.Task_Has_Objects(ITask_ID, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT);
                        if (iDocTrans == 1)
                        {
                            // A linked document with its own workflow marks the task as
                            // workflow-controlled through its documents (bDocsTrans).
                            if (oWBSFunctions.Documents_Has_WF(ITask_ID) == 1)
                                bDocsTrans = true;
                            else
                            {
                                WBSPublicTools oWBSVld = new WBSPublicTools(ref oTools);
                                string sMsg = string.Empty;
                                int isVldSuccess = oWBSVld.DocumentRelatedTaskHaveWF(Shared.NucleusEnumerators.Nucleus_Objects.TASK, ITask_ID,
                                     ref bHasWF, ref sMsg);
                                // bDocsTrans is also set when the returned value is greater than
                                // 1, bHasWF is true and the returned value differs from ITask_ID.
                                if (isVldSuccess > 1 && bHasWF)
                                {
                                    //Documnet related to Task found and Documnet have Workflow
                                    if (isVldSuccess != ITask_ID)
                                        bDocsTrans = true;
                                }

                            }
                        }
                    }
                    // Percent completed stays editable when the task has a workflow and the user
                    // is in its current stage, or when neither the task nor its documents have a
                    // workflow.
                    if ((iTskTrans == 1 && b_Active_CurrentStageUser) || (iTskTrans != 1 && !bDocsTrans))
                    {
                        int iWFStepDefn = -1;
                        // A workflow step id above 1 in txtWF.Tag disables percent completed. For
                        // example, tag "3" disables it, while a non-empty text with tag "1" leaves
                        // it as it is.
                        if (txtWF.Text.Trim().Length > 0 && txtWF.Tag != null && int.TryParse(txtWF.Tag.ToString(), out iWFStepDefn) && (iWFStepDefn > 1))
                        {
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }

                        else
                        {
                            if (txtWF.Text.Trim().Length == 0)
                            {
                                // With no workflow text, percent completed is enabled except in
                                // plain Insert mode, where the field keeps its current state.
                                if (eOperationMode != OperationMode.Insert)
                                {
                                    SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                }
                            }
                        }

                        SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);

                    }
                    else
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                }
                else if (Det_Edit_Perm == Details_Edit_Permission.Partial_Permission)
                {
                    // With partial rights the user may still save, and may edit the name, remarks
                    // and the listed tabs, but not resources, the genealogy strings or most
                    // rule-set columns.
                    xtlTaskResources.OptionsBehavior.Editable = false;
                    btnOk.Enabled = true;
                    btnApply.Enabled = true;

                    SetValue("TASK_NAME", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);

                    txtRemarks.Enabled = true;
                    txtRemarks.ReadOnly = false;
                    xtpRelatedItem.PageEnabled = true;
                    xtpNotes.PageEnabled = true;
                    xtpChecklist.PageEnabled = true;
                    xtpCorrespondence.PageEnabled = true;
                    xtpSchedule.PageEnabled = true;


                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    string sColName = string.Empty;
                    string sColField = string.Empty;
                    // Every rule-set column is locked, then the column whose Name (not FieldName)
                    // is gcActualFinishDate is unlocked again.
                    for (int i = 0; i < xtlRuleSet.Columns.Count; i++)
                    {
                        sColName = xtlRuleSet.Columns[i].Name;
                        sColField = xtlRuleSet.Columns[i].FieldName;
                        xtlRuleSet.Columns[i].OptionsColumn.AllowEdit = false;
                        if (sColName.Equals("gcActualFinishDate"))
                        {
                            xtlRuleSet.Columns[i].OptionsColumn.AllowEdit = true;
                        }
                    }
                }

                // This runs after every permission branch, so a summary or completed task never
                // has an editable percent completed, even with full rights.
                if (iSummaryTask == 1 || iTaskStatus == 4)// If summary task or completed
                {
                    SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }



            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
            }
            try { File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n"); } catch { }
        }

        private void btnStructureClear_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the area selection by emptying both the stored key and the shown value of
        /// AREA_CODE, and the matching description.
        /// </summary>
        private void btnAreaClear_Click(object sender, EventArgs e)
        {
            SetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), string.Empty, ref sUICErr);
            SetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);
            SetValue("AREA_DESCRIPTION", UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);
        }

        private void txtSheetNo_TextChanged(object sender, EventArgs e)
        {
        }

        private void gvCorrespondence_DoubleClick(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
