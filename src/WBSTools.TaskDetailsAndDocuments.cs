/*
 * Connects the work breakdown screens to a schedule-date validation service, the task details
 * dialog, document viewing and a workflow inbox query. ValidateScheduleActualDates sends one
 * task's dates to oNucleus_Task. It turns the per-column violation codes that come back into a
 * DATE/REASON table of localized messages and also sets sCompleteMsg. ViewDocuments looks up
 * documents linked to a task, opens a single match through DocumentTools, and falls back to
 * ShowTaskDetails when there are several. ViewFile checks that a document exists before opening a
 * given revision, and GetWorkFolwDetails loads pending routing entries for the signed-in user
 * across a list of task ids. The UI methods show errors in a message box and log them through
 * oTools, while GetWorkFolwDetails reports them only through sErr and a -1 return.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using Shared;

namespace WorkBreakdown
{
    public partial class WBSTools
    {

        #region "WorkBreakDown Nucleus"

        /// <summary>
        /// Validates one task's schedule and actual dates. It returns 1 when the check ran, whether
        /// or not violations were found, and -1 when the input is empty or any step fails. Only the
        /// first row of oDtTaskList is read. oDtViolated is replaced only when the service reports
        /// violations; otherwise the caller's reference is left as it was. bFromTask decides
        /// whether plan and forecast dates travel with the request.
        /// </summary>
        public int ValidateScheduleActualDates(DataTable oDtTaskList, ref DataTable oDtViolated, bool bFromTask = false)
        {
            try
            {
                int iHaveSummaryChild = -1;
                string sColumn = string.Empty;
                string sErrorMessage = string.Empty;
                string sOut = string.Empty;
                string sReturn = string.Empty;
                int iTaskStatusViolated = -1;
                DataRow oDataRowViolated;
                DataRow oNewInputRow = null;
                DataSet dsTaskList = new DataSet();
                DataSet dsInputSchema = new DataSet();
                DataSet dsViolated = new DataSet();

                // The gateway object is created on first use and then reused by later calls on
                // this instance.
                if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                // The input schema is fetched before the empty-input check, so a schema failure
                // raises even for an empty task list. A non-NoError code turns the service's text
                // into an exception, which the catch below handles.
                if (oNucleus_Task.GetSchemaPrevalidateScheduleDates(ref dsInputSchema, ref sErrorMessage) != NucleusEnumerators.ReturnCode_Nucleus.Err_NoError)
                {
                    throw (new Exception(sErrorMessage));
                }

                // Null or row-less input returns -1 without showing any message.
                if (oDtTaskList == null || oDtTaskList.Rows.Count == 0) return -1;

                if (oDtTaskList != null && oDtTaskList.Rows.Count > 0)
                {
                    // A DataTable can belong to only one DataSet. A table that already sits in
                    // another DataSet makes Add throw, and the catch then shows the message and
                    // returns -1.
                    dsTaskList.Tables.Add(oDtTaskList);
                }

                if (dsTaskList != null && dsTaskList.Tables.Count > 0 && dsTaskList.Tables[0].Rows.Count > 0)
                {
                    // TryParse writes 0 on failure, so a blank, DBNull or non-numeric IS_SUMMARY
                    // becomes 0 and selects the non-summary texts for code 2 below. Only a parsed
                    // 1 enables the summary texts for codes 1 and 2.
                    int.TryParse(dsTaskList.Tables[0].Rows[0]["IS_SUMMARY"].ToString(), out iHaveSummaryChild);

                    // One request row is built from the first task row, with PROCESS_ID fixed at
                    // 1.
                    oNewInputRow = dsInputSchema.Tables["INPUT_MAIN"].NewRow();
                    oNewInputRow["PROCESS_ID"] = 1;

                    // A saved task (id above 0) is sent as TASK_ID; a new one, with no id yet, goes
                    // to the PARENT_ID branch.
                    if (oTools.ConvertToInt(dsTaskList.Tables[0].Rows[0]["TASK_ID"].ToString()) > 0)
                    {
                        oNewInputRow["TASK_ID"] = dsTaskList.Tables[0].Rows[0]["TASK_ID"];
                    }
                    else
                    {
                        // Uses the class's iParent_ID field, so it has to hold the intended parent
                        // before an unsaved task is validated.
                        oNewInputRow["PARENT_ID"] = iParent_ID;
                    }

                    // Outside the task dialog, plan and forecast dates are sent too and
                    // VALIDATE_IF_CHANGED is 0. From the task dialog only actual dates are filled,
                    // the flag is 1, and plan and forecast keep the schema row's defaults.
                    if (!bFromTask)
                    {
                        oNewInputRow["PLAN_START_DATE"] = dsTaskList.Tables[0].Rows[0]["PLAN_START_DATE"];
                        oNewInputRow["PLAN_FINISH_DATE"] = dsTaskList.Tables[0].Rows[0]["PLAN_FINISH_DATE"];
                        oNewInputRow["FORECAST_START_DATE"] = dsTaskList.Tables[0].Rows[0]["FORECAST_START_DATE"];
                        oNewInputRow["FORECAST_FINISH_DATE"] = dsTaskList.Tables[0].Rows[0]["FORECAST_FINISH_DATE"];
                        oNewInputRow["VALIDATE_IF_CHANGED"] = 0;
                    }
                    else
                        oNewInputRow["VALIDATE_IF_CHANGED"] = 1;

                    // Actual dates are sent in both modes.
                    oNewInputRow["ACT_START_DATE"] = dsTaskList.Tables[0].Rows[0]["ACT_START_DATE"];
                    oNewInputRow["ACT_FINISH_DATE"] = dsTaskList.Tables[0].Rows[0]["ACT_FINISH_DATE"];

                    // Add followed by AcceptChanges leaves the request row in the Unchanged state
                    // before it is handed to PrevalidateScheduleDates.
                    dsInputSchema.Tables["INPUT_MAIN"].Rows.Add(oNewInputRow);
                    dsInputSchema.AcceptChanges();

                    // The service fills dsViolated, and a failure code becomes an exception
                    // carrying the returned message.
                    if (oNucleus_Task.PrevalidateScheduleDates(dsInputSchema, ref dsViolated, ref sErrorMessage) != NucleusEnumerators.ReturnCode_Nucleus.Err_NoError)
                    {
                        throw (new Exception(sErrorMessage));
                    }
                }

                // Only the first row of the first result table is inspected. Each of its columns
                // other than the id columns holds a per-date violation code.
                if (dsViolated != null && dsViolated.Tables.Count > 0 && dsViolated.Tables[0].Rows.Count > 0)
                {
                    // A new two-column table replaces whatever oDtViolated referenced, so rows
                    // from an earlier call never mix with these.
                    oDtViolated = new DataTable();
                    oDtViolated.Columns.Add("DATE");
                    oDtViolated.Columns.Add("REASON");
                    oDtViolated.AcceptChanges();

                    // For each date column, the code value and the IS_SUMMARY flag pick a message
                    // pair. A row is kept only if a DATE text was set.
                    for (int i = 0; i < dsViolated.Tables[0].Columns.Count; i++)
                    {
                        sColumn = dsViolated.Tables[0].Columns[i].ColumnName;
                        // Reads the same first-row cell on every pass. A non-numeric value leaves
                        // 0, and a missing column throws into the catch.
                        int.TryParse(dsViolated.Tables[0].Rows[0]["TASK_STATUS_VIOLATED"].ToString(), out iTaskStatusViolated);
                        // TASK_STATUS_VIOLATED and any other non-date column still pass this test,
                        // but they match none of the six date names and so add no row.
                        if (sColumn != "PROCESS_ID" && sColumn != "TASK_ID" && sColumn != "PARENT_ID")
                        {
                            oDataRowViolated = oDtViolated.NewRow();
                            // Code 0 sets nothing, so DATE stays empty and the length test below
                            // drops the row.
                            if (dsViolated.Tables[0].Rows[0][sColumn].ToString() == "0")
                            {

                            }
                            else if (dsViolated.Tables[0].Rows[0][sColumn].ToString() == "1")
                            {
                                // Code 1 yields a row only for a summary task; for any other flag
                                // value the row stays empty and is discarded.
                                if (iHaveSummaryChild == 1)
                                {
                                    if ((sColumn == "PLAN_START_VIOLATED") || (sColumn == "PLAN_FINISH_VIOLATED") || (sColumn == "FORECAST_START_VIOLATED") || (sColumn == "FORECAST_FINISH_VIOLATED") || (sColumn == "ACT_START_VIOLATED") || sColumn == "ACT_FINISH_VIOLATED")
                                    {
                                        // The DATE label depends only on the column, running from
                                        // M_17603 for plan start to M_17608 for actual finish, and
                                        // it is the same for every code. Only the REASON id
                                        // changes with the code and the summary flag.
                                        if (sColumn == "PLAN_START_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17603");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17585");
                                        }
                                        else if (sColumn == "PLAN_FINISH_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17604");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17586");
                                        }
                                        else if (sColumn == "FORECAST_START_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17605");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17587");
                                        }
                                        else if (sColumn == "FORECAST_FINISH_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17606");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17588");
                                        }
                                        else if (sColumn == "ACT_START_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17607");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17589");
                                        }
                                        else if (sColumn == "ACT_FINISH_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17608");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17590");
                                        }
                                    }
                                }
                            }
                            else if (dsViolated.Tables[0].Rows[0][sColumn].ToString() == "2")
                            {
                                // Code 2 is the only code with separate reasons for summary tasks
                                // (M_17591 to M_17596) and non-summary tasks (M_17597 to M_17602).
                                // Example: IS_SUMMARY 0 with PLAN_FINISH_VIOLATED "2" gives DATE
                                // M_17604 and REASON M_17598. An IS_SUMMARY value such as 2
                                // matches neither branch and leaves the row empty.
                                if (iHaveSummaryChild == 1)
                                {
                                    if ((sColumn == "PLAN_START_VIOLATED") || (sColumn == "PLAN_FINISH_VIOLATED") || (sColumn == "FORECAST_START_VIOLATED") || (sColumn == "FORECAST_FINISH_VIOLATED") || (sColumn == "ACT_START_VIOLATED") || sColumn == "ACT_FINISH_VIOLATED")
                                    {
                                        if (sColumn == "PLAN_START_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17603");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17591");
                                        }
                                        else if (sColumn == "PLAN_FINISH_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17604");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17592");
                                        }
                                        else if (sColumn == "FORECAST_START_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17605");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17593");
                                        }
                                        else if (sColumn == "FORECAST_FINISH_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17606");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17594");
                                        }
                                        else if (sColumn == "ACT_START_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17607");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17595");
                                        }
                                        else if (sColumn == "ACT_FINISH_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17608");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17596");
                                        }
                                    }
                                }
                                else if (iHaveSummaryChild == 0)
                                {
                                    if ((sColumn == "PLAN_START_VIOLATED") || (sColumn == "PLAN_FINISH_VIOLATED") || (sColumn == "FORECAST_START_VIOLATED") || (sColumn == "FORECAST_FINISH_VIOLATED") || (sColumn == "ACT_START_VIOLATED") || sColumn == "ACT_FINISH_VIOLATED")
                                    {
                                        if (sColumn == "PLAN_START_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17603");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17597");
                                        }
                                        else if (sColumn == "PLAN_FINISH_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17604");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17598");
                                        }
                                        else if (sColumn == "FORECAST_START_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17605");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17599");
                                        }
                                        else if (sColumn == "FORECAST_FINISH_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17606");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17600");
                                        }
                                        else if (sColumn == "ACT_START_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17607");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17601");
                                        }
                                        else if (sColumn == "ACT_FINISH_VIOLATED")
                                        {
                                            oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17608");
                                            oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17602");
                                        }
                                    }
                                }
                            }
                            else if (dsViolated.Tables[0].Rows[0][sColumn].ToString() == "3")
                            {
                                // Code 3 maps to reasons M_17579 to M_17584 whatever the summary
                                // flag is. Values outside 0 to 3 add no row.
                                if ((sColumn == "PLAN_START_VIOLATED") || (sColumn == "PLAN_FINISH_VIOLATED") || (sColumn == "FORECAST_START_VIOLATED") || (sColumn == "FORECAST_FINISH_VIOLATED") || (sColumn == "ACT_START_VIOLATED") || sColumn == "ACT_FINISH_VIOLATED")
                                {
                                    if (sColumn == "PLAN_START_VIOLATED")
                                    {
                                        oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17603");
                                        oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17579");
                                    }
                                    else if (sColumn == "PLAN_FINISH_VIOLATED")
                                    {
                                        oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17604");
                                        oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17580");
                                    }
                                    else if (sColumn == "FORECAST_START_VIOLATED")
                                    {
                                        oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17605");
                                        oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17581");
                                    }
                                    else if (sColumn == "FORECAST_FINISH_VIOLATED")
                                    {
                                        oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17606");
                                        oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17582");
                                    }
                                    else if (sColumn == "ACT_START_VIOLATED")
                                    {
                                        oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17607");
                                        oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17583");
                                    }
                                    else if (sColumn == "ACT_FINISH_VIOLATED")
                                    {
                                        oDataRowViolated["DATE"] = WMsg.MsgManager.GetMessage("M_17608");
                                        oDataRowViolated["REASON"] = WMsg.MsgManager.GetMessage("M_17584");
                                    }
                                }
                            }

                            // ItemArray[0] is the DATE column. An unset cell holds DBNull, whose
                            // ToString is empty, so rows with no chosen message are not added.
                            if (oDataRowViolated.ItemArray[0].ToString().Length > 0)
                            {
                                oDtViolated.Rows.Add(oDataRowViolated);
                                // Accepting after each add leaves the returned table with no
                                // pending changes.
                                oDtViolated.AcceptChanges();
                            }
                        }
                    }
                    // sCompleteMsg is updated only when the service returned violations; after a
                    // clean check it keeps whatever an earlier call left in it.
                    if (iTaskStatusViolated == 1)
                    {
                        sCompleteMsg = WMsg.MsgManager.GetMessage("M_17609");
                    }
                    else
                        sCompleteMsg = string.Empty;
                }
                // Reached both with and without violations, so the return value alone does not
                // tell the caller whether any were found.
                return 1;
            }
            catch (Exception ex)
            {
                // Logging has its own try, so a failure while logging cannot stop the message box
                // or the -1 return.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, "", this.GetType().Namespace);
                }
                catch { }
                // The message box appears only for a non-blank exception message; -1 is returned
                // either way.
                if (ex.Message.ToString().Trim().Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
        }

        /// <summary>
        /// Opens the task details form modally in view mode for iTaskId. iDocType 2 sets iCorr to 1
        /// and iIsForLinkOrRefer to 0, and any other value sets the reverse. ViewDocuments calls
        /// this when a task has more than one linked document of the requested type.
        /// </summary>
        public void ShowTaskDetails(int iTaskId, int iDocType)
        {
            try
            {
                Form oForm = null;
                UIOperations dOps = new UIOperations();

                bool bSuccessBacthInsert = true;

                // The wait cursor covers form construction and is reset just before ShowDialog, so
                // the dialog does not open under it.
                Cursor.Current = Cursors.WaitCursor;
                frmTaskDetails frm = new frmTaskDetails(ref oTools);
                frm.iTask_ID = iTaskId;
                frm.eOperationMode = frmTaskDetails.OperationMode.View;
                frm.iCalledFromWS = 1;
                frm.iCalledSend = 1;
                if (iDocType == 2)
                {
                    frm.iCorr = 1;
                    frm.iIsForLinkOrRefer = 0;
                }
                else
                {
                    frm.iCorr = 0;
                    frm.iIsForLinkOrRefer = 1;
                }
                frm.bCalledFromTask = true;
                frm.CallForWfDetals = true;// enable viewing wf details from Tree grid
                frm.iCalledFromTaskWorkSpace = 1;
                Cursor.Current = Cursors.Default;
                // ShowDialog blocks until the user closes the form, and the lines after it run
                // only then.
                frm.ShowDialog();
                frm.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                frm.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Here the message is shown before logging, and any logging error is swallowed.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTaskDetails", "Framework");
                }
                catch { }
            }
        }
        /// <summary>
        /// Opens revision iRevNo of document iDoc_id after confirming it exists. If
        /// IsDocumentExists returns anything other than 1, the check itself failed and its error
        /// text is shown. A return of 1 with bExists false means the document is absent, and a
        /// separate lookup message is shown instead.
        /// </summary>
        public void ViewFile(int iDoc_id, int iRevNo)
        {
            bool bExists = false;
            int iBool = -1;
            string sErrMsg = "";
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            // DocumentTools is constructed outside the try, so a constructor failure propagates to
            // the caller instead of reaching the catch below.
            Document.DocumentTools DocOps = new Document.DocumentTools(ref oTools);

            try
            {
                iBool = DocOps.IsDocumentExists(iDoc_id, ref bExists, ref sErrMsg);
                if (iBool != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (!bExists)
                {
                    // Message M_1653 is passed through oTools.GetMessage together with 708017 and
                    // true before it is displayed.
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), 708017, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // A View failure with blank error text ends silently.
                iBool = DocOps.View(iDoc_id, iRevNo, ref sErrMsg);
                if (iBool != 1)
                {
                    if (sErrMsg.Trim().Length > 0)
                    {
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTaskDetails", "Framework");
                }
                catch { }
            }
            finally
            {
                // Runs on every path, including the early returns above, and drops the
                // DocumentTools reference.
                oTools.Msg("Initialising");
                Cursor.Current = Cursors.WaitCursor;
                DocOps = null;
            }
        }
        /// <summary>
        /// Opens the document linked to iTaskId with LINK_TYPE equal to iDocType. One match opens
        /// directly, and several matches open the task details dialog instead. A positive GetData
        /// result with no rows shows M_4066 for type 0 or M_4075 for any other type. Nothing is
        /// shown when GetData returns 0 or less.
        /// </summary>
        public void ViewDocuments(int iDocType, int iTaskId)
        {
            int iDocId;
            int iRevNo;
            int iRow = -1;
            int iRtn = -1;
            string sErr = string.Empty;
            string[] sSql = new string[1];

            DataSet DsOut = new DataSet();
            Document.DocumentTools oDocOps = new Document.DocumentTools(ref oTools);

            try
            {
                // Selects linked objects with OBJECT_TYPE 0, joined to DOC_INFO on the object id.
                // Both integer arguments are written straight into the SQL text.
                sSql[0] = "*,Select WBS_OBJECTS.OBJECT_ID,DOC_INFO.INT_REV_NO from WBS_OBJECTS " +
                            " INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID=WBS_OBJECTS.OBJECT_ID " +
                            " WHERE WBS_OBJECTS.TASK_ID=" + iTaskId + " AND WBS_OBJECTS.LINK_TYPE=" + iDocType + " AND WBS_OBJECTS.OBJECT_TYPE=0";

                iRow = oTools.GetData(oTools.Native, sSql, ref DsOut, ref sErr);

                if (iRow > 0)
                {
                    // Guards against a positive GetData count that comes with no usable table or
                    // rows.
                    if (DsOut != null && DsOut.Tables.Count > 0 && DsOut.Tables[0].Rows.Count > 0)
                    {
                        if (DsOut.Tables[0].Rows.Count == 1)
                        {
                            DataRow oDataRow = DsOut.Tables[0].Rows[0];
                            // A failed parse leaves iDocId at 0, and that value is still passed to
                            // View.
                            int.TryParse(oDataRow["OBJECT_ID"].ToString(), out iDocId);
                            int.TryParse(oDataRow["INT_REV_NO"].ToString(), out iRevNo);
                            // Uses the View overload that takes the id, the error text and two -1
                            // arguments, which differs from the revision-based overload used in
                            // ViewFile.
                            iRtn = oDocOps.View(iDocId, ref sErr, -1, -1);

                            // An error is shown only when its text is non-blank and View did not
                            // return 1.
                            if (sErr.Trim().Length > 0)
                            {
                                if (iRtn != 1) MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            // With two or more matches, the task details dialog opens with the
                            // same document type so the user can choose.
                            ShowTaskDetails(iTaskId, iDocType);
                        }
                    }
                    else
                    {
                        if (iDocType == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4066"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4075"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message box is skipped for an empty exception message, and logging failures
                // are swallowed as in the other methods.
                if (ex.Message.ToString().Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ViewDocuments", "WBSTools", "Framework");
                }
                catch { }
            }
        }
        #endregion "WorkBreakDown Nucleus"
        /// <summary>
        /// Loads pending workflow routing entries addressed to the signed-in user for the tasks in
        /// sTaskID into oDsWorkFolw and returns GetData's result. An empty list returns -1 without
        /// a query and leaves oDsWorkFolw and sErr unchanged. Exceptions, including a null list,
        /// come back as sErr with -1 rather than a message box.
        /// </summary>
        public int GetWorkFolwDetails(List<string> sTaskID, ref DataSet oDsWorkFolw, ref string sErr)
        {
            string[] sSql = new string[1];
            StringBuilder StrSql = new StringBuilder();
            int iVal = -1;
            string parenttask = string.Empty;
            try
            {
                if (sTaskID.Count > 0)
                {
                    foreach (string taskid in sTaskID)
                    {
                        long lTaskIdValue;
                        // Entries that do not parse as long are skipped, so ["12","x","40"] builds
                        // "12,40," and only parsed numbers reach the SQL text.
                        if (long.TryParse(taskid, out lTaskIdValue))
                        {
                            parenttask = parenttask + lTaskIdValue + ",";
                        }
                    }
                    if (parenttask.Length > 0)
                    {
                        // Drops the trailing comma, so "12,40," becomes "12,40".
                        parenttask = parenttask.Substring(0, parenttask.Length - 1);
                    }
                    // Inner query WS takes routing history rows with STATUS 0, sent to the current
                    // login, for 'TSK' runs in the id list. MIN_VALUE is the lowest open sequence
                    // on the same routing, and comments come from MESSAGE_CONTENT_MASTER when
                    // present, otherwise from ROUTING_COMMENTS. The outer query adds task, order
                    // and team-stage data and the open task rule with the lowest SL_NO per stage.
                    // DM unions vendors (1), customers (0), other units (2) and disciplines (3) to
                    // resolve origin names. Quotes in the login are doubled, and rows are sorted
                    // by ORDER_NO, then TASK_NAME.
                    sSql[0] = @"*,SELECT WS.*,NULL AS IS_TRANS, WTSD.STAGE_NAME, WTSD.APPROVAL_OF_PARALLEL_STAGES, WTSD.ACCEPTED, WTSD.REJECTED,  WTSD.
                        MOREINFO, WTSD.TIME_ALLOT,  WTSD.IS_COND, TASKDETAILS_VIEW.*, ORDER_MASTER.CUSTOMER,   ORDER_MASTER.PROJECT_MANAGER, 
                        ORDER_MASTER.PM_DESIGNATION, ORDER_MASTER.AGING_DAYS,WFS.FORECAST_FINISH_DATE,CONVERT(VARCHAR,WFS.
                        FORECAST_FINISH_DATE) AS PLAN_DATE_STR, WTM.WF_ID,DM.DISPLN_NAME  ,WD.PLAN_START_DATE,CONVERT(VARCHAR,WD.
                        PLAN_START_DATE)  AS PLAN_START_DATE_STR,WD.PLAN_FINISH_DATE,CONVERT(VARCHAR,WD.PLAN_FINISH_DATE )AS 
                        PLAN_FINISH_DATE_STR,  PGM.GROUP_DESC,ASM.DESCRIPTION AS ASC_DESCRIPTION,WS.ROUTE_SUB_TYPE SENT_TO_WS,WBS.REMARKS, (SELECT MIN(PLAN_FINISH_DATE) FROM 
                        WBS_TASK_RULES  WHERE WBS_TASK_RULES.TASK_ID=WBS.TASK_ID AND WBS_TASK_RULES.STAGE_NAME=  WTSD.STAGE_NAME AND 
                        WBS_TASK_RULES.ACT_FINISH_DATE IS NULL) AS PLAN_TEMPLATE_DATE, WD.SHEET_NO  FROM (SELECT   WR.OBJECT_TYPE, WR.
                        OBJECT_ID, WFRH.ROUTING_ID,WFRH.ROUTING_SUB_ID, WFRH.RUN_ID, WFRH.GUIDED_UNGUIDED,   WFRH.SENT_BY,UM.USER_NAME,WFRH.
                        SENT_DATE,CONVERT(VARCHAR,WFRH.SENT_DATE) AS SENT_DATE_STR, WFRH.FROM_STAGE_ID, WRSS.IS_EXTERNAL,WFRH.
                        SENT_TO_STAGE_ID, WFRH.SENT_TO,   ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS, WFRH.USR_ACCESS,WFRH.REQUEST, WFRH.PROGRESS_MODE, WRSS.
                        IS_HELD, WRSS.STAGE_ID,WFRH.PROGRESS_AND_CLOSURE, WRSS.APPROVAL_OF_STAGE,WRSS.STAGE_TYPE,WR.WF_TEAM_ID, WR.
                        GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED, WFRH.DUE_DATE,  SEQUENCE,(SELECT MIN(SEQUENCE) FROM WF_RUN_ROUTING_HISTORY I
                        WHERE I.ROUTING_ID =WFRH.ROUTING_ID AND STATUS = 0) MIN_VALUE,WFRH.ROUTE_STATUS,WFRH.IS_READ,WFRH.ROUTE_SUB_TYPE  
                        FROM WF_RUN_ROUTING_HISTORY WFRH OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER  WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID	)MCM  INNER JOIN  WF_RUN_STAGE_STATUS WRSS ON WFRH.ROUTING_ID = WRSS.ROUTING_ID INNER 
                        JOIN  WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID  INNER JOIN  USER_MSTR UM ON UM.LOGIN_NAME=WFRH.SENT_BY WHERE WFRH.
                        SENT_TO =  N'" + oTools.LoginName.ToString().Replace("'", "''") + @"' AND WFRH.STATUS = 0 AND WR.OBJECT_TYPE = 'TSK' AND WR. object_id in (" + parenttask + @")) WS INNER JOIN  
                        TASKDETAILS_VIEW ON WS.OBJECT_ID = TASKDETAILS_VIEW.TASK_ID INNER JOIN ORDER_MASTER ON TASKDETAILS_VIEW.ORDER_ID = 
                        ORDER_MASTER.ORDER_ID LEFT OUTER JOIN WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = WS.WF_TEAM_ID LEFT OUTER JOIN 
                        WF_TEAM_STAGE_DET WTSD ON WS.WF_TEAM_ID = WTSD.WF_TEAM_ID AND WS.STAGE_ID = WTSD.STAGE_ID LEFT OUTER JOIN 
                        WBS_TASK_RULES WFS ON TASKDETAILS_VIEW.TASK_ID=WFS.TASK_ID AND WTSD.STAGE_NAME=WFS.STAGE_NAME AND WFS.ACT_FINISH_DATE
                        IS NULL  AND WFS.SL_NO= (SELECT MIN(SL_NO) FROM WBS_TASK_RULES WFS2  WHERE WFS.STAGE_NAME = WFS2.STAGE_NAME AND WFS.
                        TASK_ID =WFS2.TASK_ID AND WFS2.ACT_FINISH_DATE IS NULL ) LEFT OUTER JOIN   (SELECT     VENDOR_CODE AS DISPLN_CODE, 
                        VENDOR_NAME AS DISPLN_NAME, 1 AS ORIGIN_CODE FROM  VENDOR_HDR_MST UNION SELECT     CUSTOMER_CODE AS DISPLN_CODE,NAME 
                        AS DISPLN_NAME, 0 AS ORIGIN_CODE FROM         CUSTOMER_MSTR UNION SELECT  OTHER_UNIT_CODE AS DISPLN_CODE, 
                        OTHER_UNIT_NAME AS DISPLN_NAME, 2 AS ORIGIN_CODE FROM    OTHUNIT_HDR_MSTR UNION SELECT     DISPLN_CODE AS DISPLN_CODE
                        ,DISPLN_NAME AS DISPLN_NAME, 3 AS ORIGIN_CODE FROM      DISCIPLINE_MSTR) AS DM ON DM.DISPLN_CODE = TASKDETAILS_VIEW.
                        ORGIN_NAME_CODE AND DM.ORIGIN_CODE = TASKDETAILS_VIEW.DOC_ORGIN_CODE  LEFT JOIN WBS_DETAILS WD ON TASKDETAILS_VIEW.
                        TASK_ID = WD.TASK_ID AND TASKDETAILS_VIEW.WBS_ID = WD.WBS_ID LEFT JOIN PART_GROUP_MSTR PGM ON  TASKDETAILS_VIEW.
                        SYSTEM_CODE=PGM.GROUP_CODE LEFT JOIN APPROV_STAT_MSTR ASM ON TASKDETAILS_VIEW.APP_STATUS_CODE = ASM.APP_STAT_CODE 
                        LEFT JOIN WBS_DETAILS WBS ON WBS.TASK_ID = WS.OBJECT_ID  ORDER BY ORDER_MASTER.ORDER_NO,TASK_NAME";

                    // iVal takes GetData's return value, and any error text comes back through
                    // sErr.
                    iVal = oTools.GetData(oTools.Native, sSql, ref oDsWorkFolw, ref sErr);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported only through sErr and the -1 return; no message box is
                // shown here.
                sErr = ex.Message;
                iVal = -1;
            }
            return iVal;
        }
    }
}
