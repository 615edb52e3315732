/*
 * Runs the task workspace's document actions from the task grid: copying specters in bulk for the
 * selected tasks, opening bulk correspondence handling for the current task, linking existing
 * correspondence to one task, showing a task's comments, and refreshing the workspace on F5. Grid
 * selections are read through Utilities.DocumentTools and database reads go through
 * oTools.GetData. Failures end in message boxes or oTools.ErrorLog. BulkCopyDocSpecter and
 * ShowDocDetails share the form members iDocIDList and oDsSelectDocument: the first resets the
 * data set and fills the id list, then calls the second to merge each document's details before
 * the permission and copy steps read them. EnableButtons works out from workflow and stage data
 * which of the send, complete and close actions a task allows, and hands them back through ref
 * flags.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Document;
using System.Collections.Generic;
using System.Linq;
using WBizLogics;
using DevExpress.XtraGrid.Views.Grid;
using Shared;

namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : Form, ITaskworkspace
    {

        /// <summary>
        /// Opens the bulk document form in Copy_From_WBS_ID mode for the current task, passing the
        /// order's revision series data when there is an order. Nothing happens when iTask_ID is 0.
        /// rsErr is passed by ref to ShowWindow, so any error text it sets stays visible to the
        /// caller even though the exception here is only logged.
        /// </summary>
        private void MultipleCorrespondence(ref string rsErr)
        {
            string strErr = string.Empty;
            // These defaults (-1 and empty) are what ShowWindow receives whenever there is no
            // order, the query does not return 1, or a column is empty.
            int iDocRevID = -1;
            string sDocExtRevNo = string.Empty;
            int iInternalRevNo = -1;
            string[] sQuery = null;
            DataSet oDS_VoucherData = new DataSet();
            DataSet oDsMapFields = new DataSet();
            string sOrderNo = string.Empty;
            int iDocTypeID = -1;
            string sDocTypePrefix = string.Empty;
            int iDisciplineID = -1;
            string sDisciplineCode = string.Empty;
            try
            {

                if (iTask_ID != 0)
                {

                    if (iOrder_ID != 0)
                    {
                        sQuery = new string[1];
                        // Rows are ordered by INTERNAL_REV_NO and only row 0 is read below, so the
                        // lowest internal revision of the order's series is used.
                        sQuery[0] = "*, SELECT RSDM.REV_SERIES_ID,RSDM.EXTERNAL_REV_NO,RSDM.INTERNAL_REV_NO,OM.ORDER_NO  FROM REV_SERIES_DTL_MSTR RSDM LEFT OUTER JOIN ORDER_MASTER OM ON OM.DOC_REV_SERIES_ID  = RSDM.REV_SERIES_ID WHERE ORDER_ID =" + iOrder_ID + " ORDER BY RSDM.INTERNAL_REV_NO";

                        int iRowsAffected = oTools.GetData(oTools.Native, sQuery, ref oDS_VoucherData, ref strErr);

                        // The revision values are taken only when GetData returns exactly 1; any
                        // other count leaves every default in place.
                        if (iRowsAffected == 1)
                        {
                            if (oDS_VoucherData != null && oDS_VoucherData.Tables.Count > 0 && oDS_VoucherData.Tables[0].Rows.Count > 0)
                            {
                                // Each column is copied only when it is non-empty, so a row with a
                                // blank EXTERNAL_REV_NO still supplies the other three values.
                                if (oDS_VoucherData.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                {
                                    iDocRevID = Convert.ToInt32(oDS_VoucherData.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                                }
                                if (oDS_VoucherData.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                                {
                                    sDocExtRevNo = oDS_VoucherData.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                }
                                if (oDS_VoucherData.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
                                {
                                    iInternalRevNo = Convert.ToInt32(oDS_VoucherData.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString());
                                }
                                if (oDS_VoucherData.Tables[0].Rows[0]["ORDER_NO"].ToString() != string.Empty)
                                {
                                    sOrderNo = oDS_VoucherData.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                }
                            }

                        }
                    }
                    // The mapped fields are filled before the form is built and are then assigned
                    // to it, so the form has them before ShowWindow runs.
                    MapFields(ref oDsMapFields);

                    Document.frmBulkDocumentHandling obj = new Document.frmBulkDocumentHandling(ref oTools);
                    obj.StartPosition = FormStartPosition.CenterScreen;
                    obj.AccessMode = CEnum.MultipleDocumentAccessMode.Copy_From_WBS_ID;
                    obj.oDsMapFields = oDsMapFields;
                    // A result below 1 is treated as failure and rsErr becomes the exception text,
                    // which the catch below logs.
                    if (obj.ShowWindow(iOrder_ID, sOrderNo, sDocExtRevNo, iInternalRevNo, iDocRevID, 1, iTask_ID, iTaskRevNo, -1, ref rsErr) < 1)
                    {
                        throw new Exception(rsErr);
                    }

                }

            }
            catch (Exception e)
            {
                try
                {
                    // The inner try keeps a failure in the logger from leaving this method.
                    oTools.ErrorLog(e.ToString(), e.Message, "AddMulitpleCorrespondence", this.Name, "WorkBreakDown");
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
        /// Navigation bar entry point for the bulk specter copy. BulkCopyDocSpecter handles its own
        /// errors, so this catch only logs what still escapes it.
        /// </summary>
        private void monbiCopySpector_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                BulkCopyDocSpecter();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "monbiCopySpector_LinkClicked", this.Name, "WorkBreakDown");
                }
                catch
                {

                }

            }

        }

        /// <summary>
        /// Copies specters in bulk for the documents linked to the selected tasks. It collects the
        /// selected OBJECT_IDs, finds their document links in WBS_OBJECTS, loads the document
        /// details, checks view permission, narrows the set to documents that have specters, and
        /// copies them. It then reports either full success or a failure grid.
        /// </summary>
        public void BulkCopyDocSpecter()
        {

            int iReturn = -1;
            bool bHasRight = true;
            string strErr = string.Empty,
                sMesage = string.Empty,
                sDocIDs = string.Empty,
                sMsg = string.Empty;
            string[] sQuery = new string[1];
            DataSet oDSTask = new DataSet();
            DataSet oDSGetSpectreIDs = new DataSet(), oDSSpectreResult = new DataSet(), oDSTemp = new DataSet(), oDSFileRights = new DataSet();
            // oDsSelectDocument is a form member that ShowDocDetails merges into. Replacing it
            // here stops details from an earlier run from being carried into this one.
            oDsSelectDocument = new DataSet();
            Document.DocumentTools.ActionReturn actionReturn = Document.DocumentTools.ActionReturn.Failure;
            Document.DocumentTools objDocumentTools = new Document.DocumentTools(ref oTools);
            Utilities.DocumentTools utilities = new Utilities.DocumentTools(ref oTools);
            try
            {
                utilities.GetGridsSelectedObjectsAndGroupedObjects(((GridView)grdTasks.FocusedView), "OBJECT_ID", ref oDSTask, "");

                // An empty selection stops the method with M_17125, which the catch shows and
                // logs.
                if (oDSTask == null || oDSTask.Tables.Count == 0 || oDSTask.Tables[0].Rows.Count == 0)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17125"));
                }
                // Joins the selected ids into an IN list, for example ids 12 and 15 give "12,15".
                // Field<int> throws if OBJECT_ID is not an int column or is null, and that also
                // ends in the catch.
                sDocIDs = string.Join(",", oDSTask.Tables[0].AsEnumerable().Select(r => r.Field<int>("OBJECT_ID")));
                sQuery[0] = "*, SELECT TASK_ID,OBJECT_ID,LINK_TYPE FROM WBS_OBJECTS WHERE TASK_ID in (" + sDocIDs + ") AND OBJECT_TYPE =0 AND LINK_TYPE = 0 ";

                iReturn = oTools.GetData(oTools.Native, sQuery, ref oDSGetSpectreIDs, ref strErr);
                // No linked rows means there is nothing to copy; M_17126 is raised and shown by
                // the catch.
                if (oDSGetSpectreIDs == null || oDSGetSpectreIDs.Tables.Count == 0 || oDSGetSpectreIDs.Tables[0].Rows.Count == 0)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17126"));
                }
                if (oDSGetSpectreIDs != null && oDSGetSpectreIDs.Tables.Count > 0 && oDSGetSpectreIDs.Tables[0].Rows.Count > 0)
                {
                    // Distinct is used because two selected tasks can link the same document, and
                    // the details must be loaded only once per document.
                    List<int> iSpectreIDs = oDSGetSpectreIDs.Tables[0].AsEnumerable().Select(row => row.Field<int>("OBJECT_ID")).Distinct().ToList();
                    iDocIDList = iSpectreIDs;
                    Mydelegate objMydelegate = new Mydelegate(ShowDocDetails);
                    // ShowDocDetails reads iDocIDList, so the list must be assigned first. A -1
                    // result means it has already shown its own message, and M_17127 is raised on
                    // top of it.
                    iReturn = objMydelegate();
                    if (iReturn == -1)
                    {
                        throw new Exception(WMsg.MsgManager.GetMessage("M_17127"));
                    }

                    iReturn = objDocumentTools.ViewPermission(oDsSelectDocument, ref oDSFileRights, ref bHasRight, ref strErr);
                    // A failed permission check with error text while the user has the right shows
                    // a warning. A failed check without the right returns silently. A non-1 result
                    // with empty text and the right still continues.
                    if (iReturn != 1 && strErr.Length > 0 && bHasRight)
                    {
                        MessageBox.Show(strErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (iReturn != 1 && !bHasRight)
                    {
                        return;
                    }
                    actionReturn = objDocumentTools.GetDocumenHavingSpectreCount(ref oDsSelectDocument, ref strErr);
                    if (actionReturn == Document.DocumentTools.ActionReturn.Failure)
                    {
                        MessageBox.Show(strErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (actionReturn == Document.DocumentTools.ActionReturn.Documentremarks)
                    {
                        return;
                    }
                    // The spectre-count step can leave the data set empty, in which case there is
                    // nothing to copy and the method returns quietly.
                    if (oDsSelectDocument == null || oDsSelectDocument.Tables.Count == 0 || oDsSelectDocument.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }
                    iReturn = objDocumentTools.GetSpectreId(oDsSelectDocument, ref oDSSpectreResult);
                    if (iReturn == -1)
                    {
                        return;
                    }
                    // oDSTemp comes back with one row per attempted copy, and its IS_COPIED column
                    // reports the outcome of each row.
                    iReturn = objDocumentTools.Copy_Bulk_Specter(oDSSpectreResult, ref sMsg, ref oDSTemp, ref strErr);
                    if (iReturn != 1)
                    {
                        MessageBox.Show(strErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (oDSTemp != null && oDSTemp.Tables.Count > 0 && oDSTemp.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] rowSelectCopied = oDSTemp.Tables[0].Select("IS_COPIED=1");
                        // When every row has IS_COPIED=1, for example 3 of 3, M_9153 is shown and
                        // no failure report follows.
                        if (rowSelectCopied != null && rowSelectCopied.Length == oDSTemp.Tables[0].Rows.Count)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_9153"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Only the first row with IS_COPIED other than 1 triggers the prompt, and
                        // the break below ends the loop whatever the answer. So the user is asked
                        // once however many copies failed.
                        foreach (DataRow row in oDSTemp.Tables[0].Rows)
                        {
                            if (!row["IS_COPIED"].ToString().Equals("1"))
                            {
                                sMesage = WMsg.MsgManager.GetMessage("M_17128");
                                // No is the default button, so pressing Enter skips the failure
                                // report.
                                if (MessageBox.Show(oTools.GetMessage(sMesage, 713023, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    sMsg = WMsg.MsgManager.GetMessage("M_17129");
                                    DataSet iCountNew = oDSTemp.Copy();
                                    iCountNew.Tables[0].Columns.Add("REASON_FOR_FAILURE", typeof(string));
                                    // Accepting changes first makes every row Unchanged. Delete
                                    // then only marks a row rather than removing it at once, which
                                    // keeps the foreach over the same rows valid.
                                    iCountNew.AcceptChanges();
                                    foreach (DataRow r in iCountNew.Tables[0].Rows)
                                    {
                                        if (r["IS_COPIED"].ToString().Equals("1"))
                                        {
                                            r.Delete();
                                        }
                                        else
                                        {
                                            // A non-empty NO_SPECTER value selects reason M_17130;
                                            // every other failed row gets M_17131.
                                            if (!r["IS_COPIED"].ToString().Equals("1") && !r["NO_SPECTER"].ToString().Equals(string.Empty))
                                            {
                                                r["REASON_FOR_FAILURE"] = WMsg.MsgManager.GetMessage("M_17130");
                                            }
                                            else
                                            {
                                                r["REASON_FOR_FAILURE"] = WMsg.MsgManager.GetMessage("M_17131");
                                            }
                                        }
                                    }
                                    // This commit removes the rows marked deleted above, leaving
                                    // only the failed rows.
                                    iCountNew.AcceptChanges();
                                    // The internal columns are dropped and the rest are renamed to
                                    // readable headers, so the grid shows only document number,
                                    // description, file name, genealogy and failure reason plus
                                    // any other columns the copy returned.
                                    iCountNew.Tables[0].Columns.Remove("IS_COPIED");
                                    iCountNew.Tables[0].Columns.Remove("TARGET_PATH");
                                    iCountNew.Tables[0].Columns.Remove("FILE_ID");
                                    iCountNew.Tables[0].Columns.Remove("DOC_ID_ASSO");
                                    iCountNew.Tables[0].Columns.Remove("NO_SPECTER");

                                    iCountNew.Tables[0].Columns["DOC_NO"].ColumnName = "Document No.";
                                    iCountNew.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "Document Desc.";
                                    iCountNew.Tables[0].Columns["ORIGINAL_F_NAME"].ColumnName = "File Name";
                                    iCountNew.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                                    iCountNew.Tables[0].Columns["REASON_FOR_FAILURE"].ColumnName = "Reason for Failure";
                                    iCountNew.AcceptChanges();
                                    oDSTemp.AcceptChanges();

                                    Utilities.frmHelpGrid oBuldSpecterPopUP = new Utilities.frmHelpGrid(oTools.GetMessage(sMsg, 713033, false), iCountNew, "LINK_OBJECT_ID");
                                    oBuldSpecterPopUP.ShowDialog();
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception raised above is shown as a warning with its message before it is
                // logged.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {

                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " WorkBreakDown");
                }
                catch
                {
                }
            }
            finally
            {
                // The finally block only clears local references; oDsSelectDocument and iDocIDList
                // stay set on the form.
                utilities = null;
                oDSGetSpectreIDs = null;
                oDSSpectreResult = null;
                oDSTemp = null;
                oDSTask = null;
                objDocumentTools = null;
            }
            // This is reached only after the try block runs to its end or the catch runs. The
            // early returns above leave before it, so in those cases the cursor is not reset here.
            oTools.Msg();
            Cursor.Current = Cursors.Default;

        }


        /// <summary>
        /// Loads the details of each id in iDocIDList and merges them into oDsSelectDocument,
        /// returning 1 on success and -1 on failure. An empty list returns 1 with nothing merged.
        /// The first failing id throws out of ForEach, so later ids are skipped, while details
        /// already merged stay in oDsSelectDocument.
        /// </summary>
        public int ShowDocDetails()
        {
            string rsErr = string.Empty;
            int retCode = -1;
            Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
            // dsLocal is reused for every id and passed by ref, so each merge takes whatever
            // Get_DocumentDetails leaves in it for that id.
            DataSet dsLocal = new DataSet();
            try
            {

                iDocIDList.ForEach(iDOC_ID =>
                {

                    if (oDocumentTools.Get_DocumentDetails(iDOC_ID, ref dsLocal, ref rsErr) < 1)
                    {
                        throw new Exception(rsErr);
                    }
                    oDsSelectDocument.Merge(dsLocal);
                });

                retCode = 1;
            }
            catch (Exception ex)
            {
                if (!ex.ToString().Equals(string.Empty))
                {
                    // The error is shown here, so callers only need to check for -1.
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                retCode = -1;
            }
            finally
            {
            }
            return retCode;
        }

        /// <summary>
        /// Context menu entry point for the same bulk specter copy as the navigation bar link.
        /// </summary>
        private void tsmCopySpecter_Click(object sender, EventArgs e)
        {
            try
            {
                BulkCopyDocSpecter();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmCopySpecter_Click", this.Name, "WorkBreakDown");
                }
                catch
                {

                }

            }
        }
        /// <summary>
        /// F5 refreshes the workspace with bOnLoad raised for the duration of the refresh. The
        /// finally clears it even when the refresh throws, and any exception is discarded.
        /// </summary>
        private void frmTaskWorkspace_KeyDown(object sender, KeyEventArgs e)
        {

            try
            {
                if (e.KeyCode == Keys.F5)
                {
                    bOnLoad = true;
                    RefreshTaskWorkSpace();
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                bOnLoad = false;
            }
        }

        /// <summary>
        /// Sets the send, complete and close flags for the current task from its workflow
        /// properties and stage data. The flags are changed only on the paths below. An approval
        /// type outside 0 to 2, or an exception, leaves the caller's values as they were.
        /// </summary>
        private void EnableButtons(DataRow oDrCurrentTaskDetails, ref bool bSendButtonEnabled, ref bool bCompleteEnabled, ref bool bCloseButtonEnabled)
        {
            Workflow.cWorkFlow objEFlow = new Workflow.cWorkFlow(ref oTools);
            Workflow.cWorkFlow.SequenceStatus lastSeqStatus = Workflow.cWorkFlow.SequenceStatus.LastUser;
            DataSet odsWFRevSteps = null;
            DataRow[] oDrWFRevSteps = null;
            string sErrMsg = string.Empty;
            string[] sQuery;
            int iApprovalType = -1, iWorkflowID = -1, iSequence = -1, iStageID = -1, iStageType = -1;
            bool bHasReturnStep = false, bIsLastUserInStage = false;
            try
            {

                // int.TryParse writes 0 when a value does not parse, so a missing WF_ID, STAGE_ID
                // or STAGE_TYPE becomes 0 rather than the -1 it was initialised with.
                int.TryParse(oDrCurrentTaskDetails["WF_ID"].ToString(), out iWorkflowID);
                int.TryParse(oDrCurrentTaskDetails["STAGE_ID"].ToString(), out iStageID);
                int.TryParse(oDrCurrentTaskDetails["STAGE_TYPE"].ToString(), out iStageType);
                sQuery = new string[1];
                Nucleus_GateWay.cWorkFlow oEFlow = new Nucleus_GateWay.cWorkFlow(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus iReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.Error;
                iReturn = oEFlow.GetWFProperties(iWorkflowID, 0, ref odsWFRevSteps, ref sErrMsg);
                // When the workflow properties cannot be read, only Send is enabled and the method
                // stops before any stage checks.
                if (iReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    // The rows are searched in table 1. Finding a row whose source and stage are
                    // both the current stage with stage type 4 marks the stage as having a return
                    // step.
                    if (odsWFRevSteps != null && odsWFRevSteps.Tables.Count > 2 &&
                        odsWFRevSteps.Tables[1].Rows.Count > 0)
                    {
                        oDrWFRevSteps = odsWFRevSteps.Tables[1].Select("SOURCE_STAGE_ID =" + iStageID +
                                       "AND STAGE_TYPE = 4 AND STAGE_ID =" + iStageID);
                        if (oDrWFRevSteps != null && oDrWFRevSteps.Length > 0)
                        {
                            bHasReturnStep = true;
                        }
                    }
                }
                else
                {
                    bSendButtonEnabled = true;
                    bCloseButtonEnabled = false;
                    bCompleteEnabled = false;
                    return;

                }
                // A missing APPROVAL_OF_STAGE parses to 0 here, so such a task takes the
                // concurrent branch below.
                int.TryParse(oDrCurrentTaskDetails["APPROVAL_OF_STAGE"].ToString(), out iApprovalType);
                int.TryParse(oDrCurrentTaskDetails["SEQUENCE"].ToString(), out iSequence);
                // iRoutingID is a form member rather than a local, so the routing id parsed here
                // stays on the form after this method returns and feeds the last-user checks
                // below.
                int.TryParse(oDrCurrentTaskDetails["ROUTING_ID"].ToString(), out iRoutingID);
                // A return step takes priority over the approval type: stage type 4 enables Send
                // and Complete, and any other stage type enables Send only.
                if (bHasReturnStep)
                {
                    if (iStageType == 4)
                    {
                        bSendButtonEnabled = true;
                        bCompleteEnabled = true;
                        bCloseButtonEnabled = false;
                    }
                    else
                    {
                        bSendButtonEnabled = true;
                        bCompleteEnabled = false;
                        bCloseButtonEnabled = false;
                    }
                    return;
                }
                // Concurrent approval: stage type 4 enables only Complete, and any other stage
                // type enables only Send.
                if (iApprovalType == 0 && !bHasReturnStep)//Concurrent
                {
                    if (iStageType == 4)
                    {
                        bSendButtonEnabled = false;
                        bCompleteEnabled = true;
                        bCloseButtonEnabled = false;
                    }
                    else
                    {
                        bSendButtonEnabled = true;
                        bCompleteEnabled = false;
                        bCloseButtonEnabled = false;
                    }


                }
                else if (iApprovalType == 1)// Sequence
                {

                    // Sequential approval: only the last user in the stage can move on, with
                    // Complete at stage type 4 and Send otherwise; any other user gets only Close.
                    // For example, stage type 2 with the last user enables Send alone.
                    objEFlow.IsLastUserInCurrentStage(iRoutingID, ref bIsLastUserInStage, ref sErrMsg);
                    if (bIsLastUserInStage && !bHasReturnStep)
                    {
                        if (iStageType == 4)
                        {
                            bSendButtonEnabled = false;
                            bCloseButtonEnabled = false;
                            bCompleteEnabled = true;
                        }
                        else
                        {
                            bSendButtonEnabled = true;
                            bCompleteEnabled = false;
                            bCloseButtonEnabled = false;
                        }
                    }
                    else if (!bIsLastUserInStage && !bHasReturnStep)
                    {
                        bSendButtonEnabled = false;
                        bCloseButtonEnabled = true;
                        bCompleteEnabled = false;
                    }
                }
                else if (iApprovalType == 2)//Task Group
                {
                    // Task group approval counts as last user only when IsLastUserInSequence
                    // returns 1 and reports LastUser. Any other result leaves the user as not
                    // last, which enables Close only.
                    if (objEFlow.IsLastUserInSequence(iRoutingID, oTools.LoginName, ref lastSeqStatus, iSequence) == 1)
                    {
                        if (lastSeqStatus == Workflow.cWorkFlow.SequenceStatus.LastUser)
                        {
                            bIsLastUserInStage = true;
                        }
                    }
                    if (bIsLastUserInStage && !bHasReturnStep)
                    {
                        if (iStageType == 4)
                        {
                            bSendButtonEnabled = false;
                            bCloseButtonEnabled = false;
                            bCompleteEnabled = true;
                        }
                        else
                        {

                            bSendButtonEnabled = true;
                            bCompleteEnabled = false;
                            bCloseButtonEnabled = false;


                        }


                    }
                    else if (!bIsLastUserInStage && !bHasReturnStep)
                    {
                        bSendButtonEnabled = false;
                        bCloseButtonEnabled = true;
                        bCompleteEnabled = false;

                    }
                }
            }
            catch (Exception e)
            {
                try
                {

                    oTools.ErrorLog(e.ToString(), e.Message, "EnableButtons", this.Name, "WorkBreakDown");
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
        /// Links existing correspondence to the single selected task. CheckAndUpdateReadStatus runs
        /// before the selection is checked.
        /// </summary>
        private void tsmExistingCorrespondecne_Click(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            try
            {
                DataRow oDrCurrentTaskDetails = null;
                int iObjId = -1;
                int iDocID = -1;
                GridView oGridView = null;
                int iValue = 0;
                string sCurrentTaskStatus = string.Empty;
                string[] sQuery = new string[1];
                DataSet oDSDocID = new DataSet();
                CheckAndUpdateReadStatus();
                int iReturn = -1;
                oGridView = (GridView)(grdTasks.FocusedView);
                DataSet ods = new DataSet();
                Utilities.DocumentTools utilities = new Utilities.DocumentTools(ref oTools);

                utilities.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView, "OBJECT_ID", ref ods, "");


                // A group row whose selection covers more than one object is refused with M_3858.
                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 1 && oGridView.IsGroupRow(oGridView.GetSelectedRows()[0]))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                int[] cellSelect = ((GridView)grdTasks.FocusedView).GetSelectedRows();
                // More than one selected row is refused with M_6684, so only one task id is ever
                // linked.
                if (cellSelect.Length > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_6684"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }


                oGridView = (GridView)(grdTasks.FocusedView);
                // With no row selected, indexing [0] throws, and the catch shows M_17209.
                oDrCurrentTaskDetails = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                int.TryParse(oDrCurrentTaskDetails["TASK_ID"].ToString(), out iObjId);
                // A TASK_ID that is missing or not positive skips the linking without a message.
                if (iObjId > 0)
                {
                    ReferExistingCorrespondence(iObjId);
                }

            }
            catch (Exception ex)
            {
                // Any failure shows the fixed M_17209 text rather than the exception message; the
                // exception message is only logged.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17209"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.Message.ToString(), WMsg.MsgManager.GetMessage("M_17209"), "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;

            }

        }

        /// <summary>
        /// Lets the user pick correspondence through Get_Documents and links every returned CORR_ID
        /// to the task in one call. An empty result returns without a message.
        /// </summary>
        private void ReferExistingCorrespondence(int iObjId)
        {

            int iReturn = -1;
            int iCorrID = -1;
            int[] iRefferedCorrID;
            string strErrMsg = string.Empty;
            DataSet oDsReferExistingCorre = new DataSet();
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            Utilities.WBSPublicTools oWBSTools = new Utilities.WBSPublicTools(ref oTools);

            try
            {
                iReturn = oDocTools.Get_Documents(true, ref oDsReferExistingCorre, ref strErrMsg);

                if (iReturn != 1)
                {
                    // A non-1 result becomes an exception carrying strErrMsg, which the catch
                    // shows and logs.
                    throw new Exception(strErrMsg);
                }
                if (oDsReferExistingCorre == null || oDsReferExistingCorre.Tables.Count < 1 ||
                    oDsReferExistingCorre.Tables[0].Rows.Count < 1)
                {
                    return;
                }
                iReturn = -1;
                iRefferedCorrID = new int[oDsReferExistingCorre.Tables[0].Rows.Count];
                for (int i = 0; i < oDsReferExistingCorre.Tables[0].Rows.Count; i++)
                {
                    iCorrID = -1;
                    // TryParse writes 0 when CORR_ID does not parse, so such a row puts 0, not -1,
                    // into the array.
                    int.TryParse(oDsReferExistingCorre.Tables[0].Rows[i]["CORR_ID"].ToString(), out iCorrID);
                    iRefferedCorrID[i] = iCorrID;
                }

                iReturn = oWBSTools.LinkCorrespondenceToTask(iObjId, iRefferedCorrID, " ", ref strErrMsg);
                // Only -1 counts as failure; any other result shows the success message M_17210.
                if (iReturn == -1)
                {
                    throw new Exception(strErrMsg);
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17210"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.Message.ToString(), WMsg.MsgManager.GetMessage("M_17209"), "ReferExistingCorrespondence)", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shows the comments of the single selected task. Errors are only shown as exclamation
        /// messages and are not logged.
        /// </summary>
        private void tsmViewComments_Click(object sender, EventArgs e)
        {


            DataSet ods = null;
            int iRowsAffected = -1, iCount = -1;
            string sErrMsg = string.Empty;
            int iValue = 0;
            try
            {

                GridView oGridView = (GridView)(grdTasks.FocusedView);
                DataSet odsSelectedRows = new DataSet();
                Utilities.DocumentTools utilities = new Utilities.DocumentTools(ref oTools);
                utilities.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView, "OBJECT_ID", ref odsSelectedRows, "");
                // A selected group row covering more than one object is refused with M_3858, as in
                // the correspondence action.
                if (odsSelectedRows != null && odsSelectedRows.Tables.Count > 0 && odsSelectedRows.Tables[0].Rows.Count > 1 && oGridView.IsGroupRow(oGridView.GetSelectedRows()[0]))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                GetSelectedRows(ref ods, ref iCount, ref iRowsAffected);
                // When GetSelectedRows leaves no data set or no tables, the click does nothing.
                if (ods != null && ods.Tables.Count > 0 )
                {
                    // More than one selected row raises M_17474, so comments are shown for one
                    // task at a time.
                    if (ods.Tables[0].Rows.Count > 1)
                        throw new Exception(WMsg.MsgManager.GetMessage("M_17474"));

                    Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                    iValue = oDocumentTools.ViewComment(Convert.ToInt32(ods.Tables[0].Rows[0]["TASK_ID"].ToString()), ref sErrMsg);
                    // A result of 0 or below is treated as failure and sErrMsg becomes the message
                    // shown.
                    if (iValue <= 0)
                        throw new Exception(sErrMsg);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Releases the form's component container when disposing is true, then lets the base Form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
