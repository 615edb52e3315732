/*
 * Handles three navigation-bar links on the task workspace that check out, check in or replace the
 * documents linked to the tasks selected in grdTasks. Each handler expands the focused grid's
 * selection through DocumentTools.GetGridsSelectedObjectsAndGroupedObjects into a DataSet whose
 * first table carries TASK_ID values. It then queries the documents linked to those tasks by
 * joining WBS_OBJECTS, DOC_INFO, FILE_INDEX and GENEALOGY, and passes the resulting OBJECT_ID list
 * to the check-out, check-in or replace routine. When nothing qualifies, it shows a message
 * explaining why. Check-out and replace first read the user's ASSIGNED_DOC_CHECKOUT_MODE, which
 * decides the query filter. Check-in sets the form-level sWhereCondition for a single selected row
 * and clears it before ending, and all three handlers end by calling CheckAndUpdateReadStatus.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Web;
using Shared;
using Utilities;
using DevExpress.XtraPivotGrid;
using DevExpress.PivotGrid.ServerMode;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using System.Collections.Generic;
using DevExpress.PivotGrid.DataSources;

namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : Form, ITaskworkspace
    {
        #region NavBar Events

        /// <summary>
        /// Builds one query per expanded selection row, filtered by the user's check-out mode, and
        /// runs them all in a single GetData call. It collects the distinct OBJECT_IDs from every
        /// returned table and passes them to MultipleCheckOutTask together with the mode value and
        /// the comma-separated task list. When no document qualifies, it looks at the last task's
        /// documents to choose a message. Exceptions in the main body are swallowed without a
        /// message, and the finally block still refreshes the read status.
        /// </summary>
        private void monbiCheckOut_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ArrayList alCheckOutFileList = new ArrayList();
            ArrayList alCheckOutRevList = new ArrayList();
            string sCheckOutFileIds = string.Empty;
            //for check out list
            int[] iaSelRows = new int[100];
            // Holds distinct document object IDs gathered from all result tables; it is handed by
            // reference to MultipleCheckOutTask.
            List<int> lObject = new List<int>();
            // Receives each selected task ID in row order as the selection is walked.
            List<int> lTaskId = new List<int>();
            DevExpress.XtraGrid.Views.Grid.GridView gridView;
            DataRow dr;
            string sErrorMessage = string.Empty;
            int iRetVal = 0;
            string[] sArrBobj = null;
            DataSet dsBobj = null;
            // Keeps -1 when the mode lookup fails, and iDocCheckOutForReference below then also
            // stays -1.
            int iCheckoutModeRet = -1;
            DataSet dsCheckoutMode = null;
            // Chooses which query variant is built per task: 0, 1 or 2. Any other value, including
            // the initial -1, builds no query, so the matching sArrBobj entries remain null.
            int iDocCheckOutForReference = -1;
            string[] sArrSqlBilInfo = new string[1];
            int iTaskId = -1;
            // Set only from a non-empty ASSIGNED_DOC_CHECKOUT_MODE value. It is passed to
            // MultipleCheckOutTask and, when it equals 1, selects message M_17109 instead of
            // M_7882 in the fallback.
            int iCheckoutFrom = -1;
            // Grows with a trailing comma after every task; for tasks 12 and 15 it becomes
            // "12,15,", which is trimmed to "12,15" before use.
            string sTaskIds = string.Empty;

            try
            {
                // The focused view is cast with "as"; if it is not a ColumnView, the resulting
                // exception lands in the outer empty catch and only the finally block runs.
                iaSelRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                gridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.DefaultView;

                DevExpress.XtraGrid.Views.Base.ColumnView oView = grdTasks.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView;
                int[] rowHandles = oView.GetSelectedRows();

                // This first size follows the grid selection and is replaced below by one slot per
                // expanded row.
                sArrBobj = new string[iaSelRows.Length];

                // With nothing selected the handler does no work apart from the read-status
                // refresh in finally.
                if (iaSelRows.Length != 0)
                {
                    DataSet oSelectedObjectDS = new DataSet();
                    try
                    {
                        // DocumentTools receives the shared oTools by reference and fills
                        // oSelectedObjectDS from the focused grid, keyed on OBJECT_ID.
                        DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                        oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView, "OBJECT_ID", ref oSelectedObjectDS, "");

                        // Stops when the expansion produced no table or no rows; the finally block
                        // still calls CheckAndUpdateReadStatus.
                        if (!(oSelectedObjectDS != null && oSelectedObjectDS.Tables.Count != 0) || oSelectedObjectDS.Tables[0].Rows.Count == 0)
                            return;

                        // Single-statement batch for the current login, with the name passed
                        // through oTools.CompileSQL before being placed in the N'' literal.
                        sArrSqlBilInfo[0] = "*,SELECT ASSIGNED_DOC_CHECKOUT_MODE FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                        // A return value of 1 is treated as success; any other value shows
                        // sErrorMessage and leaves both mode variables at -1.
                        iCheckoutModeRet = oTools.GetData(oTools.Native, sArrSqlBilInfo, ref dsCheckoutMode, ref sErrorMessage);
                        if (iCheckoutModeRet == 1)
                        {
                            // This reads Rows[0] before the row-count test below. If the user row
                            // is missing, the exception goes to the empty catch, and both mode
                            // values keep -1 while processing continues.
                            if (dsCheckoutMode.Tables[0].Rows[0]["ASSIGNED_DOC_CHECKOUT_MODE"] != DBNull.Value && dsCheckoutMode.Tables[0].Rows[0]["ASSIGNED_DOC_CHECKOUT_MODE"].ToString().Length > 0)
                                iCheckoutFrom = System.Convert.ToInt32(dsCheckoutMode.Tables[0].Rows[0]["ASSIGNED_DOC_CHECKOUT_MODE"].ToString());
                            // A DBNull mode falls back to 0, the variant that ignores link type.
                            if (dsCheckoutMode != null && dsCheckoutMode.Tables.Count > 0 && dsCheckoutMode.Tables[0].Rows.Count > 0 && (dsCheckoutMode.Tables[0].Rows[0][0] != DBNull.Value))
                            {
                                // The same column is read a second time, so when it holds a value,
                                // iCheckoutFrom and iDocCheckOutForReference carry the same
                                // number.
                                iDocCheckOutForReference = System.Convert.ToInt32(dsCheckoutMode.Tables[0].Rows[0]["ASSIGNED_DOC_CHECKOUT_MODE"]);

                            }
                            else
                                iDocCheckOutForReference = 0;
                        }
                        else
                            MessageBox.Show(sErrorMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    catch (Exception ex)
                    {

                    }
                    // One query slot per expanded row. For example, three selected task rows give
                    // three queries, all sent in the single GetData call below.
                    sArrBobj = new string[oSelectedObjectDS.Tables[0].Rows.Count];
                    for (int i = 0; i < oSelectedObjectDS.Tables[0].Rows.Count; i++)
                    {
                        dr = oSelectedObjectDS.Tables[0].Rows[i];
                        // ConvertToInt works on the string form of TASK_ID; the value is also kept
                        // in iTaskId after the loop ends.
                        iTaskId = oTools.ConvertToInt(dr["TASK_ID"].ToString());
                        sTaskIds = sTaskIds + iTaskId + ",";
                        lTaskId.Add(iTaskId);

                        try
                        {
                            // Mode 0 returns every document link (OBJECT_TYPE 0) of the task. The
                            // COUT_BY condition follows the SQL "--" line comment, so documents
                            // already checked out are returned too.
                            if (iDocCheckOutForReference == 0)
                            {
                                sArrBobj[i] = "*, SELECT OBJECT_ID," +
                                    "D.DOC_NO OBJ_NO," +
                                    "DOC_DESCRIPTION ITEM_DESCRIPTION, " +
                                    "D.USER_REV_NO_VALUE, " +
                                    "REV_NO_VALUE," +
                                    "SHEET_NO ," +
                                    "LINK_TYPE, " +
                                    "CASE LINK_TYPE WHEN 0 THEN 'Link' WHEN 1 THEN 'Refer' END LINK_TYPE_DESC,  " +
                                    "OBJECT_TYPE," +
                                    "'Document' OBJECT_TYPE_DESC,  " +
                                    "W.WEIGHTAGE, " +
                                    "W.PERCENTAGE_PROGRESS," +
                                    "D.GENO_KEY," +
                                    "GL.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, " +
                                    "D.IDOC_ID," +
                                    "D.VERSION_NO, " +
                                    "D.REV_REQ, " +
                                    "FI.ORIGINAL_F_NAME," +
                                    "D.FILE_ID," +
                                    "D.NO_OF_SHEETS," +
                                    "FI.COUT_BY," +
                                    "FI.COUT_ON,  " +
                                    "FI.COUT_MCID," +
                                    "FI.COUT_PATH," +
                                    "FI.COUT_COMMENT,  " +
                                    "FI.CIN_COMMENT," +
                                    "D.DOC_STATUS," +
                                    "FI.FILE_TYPE,  " +
                                    "FI.DOC_TYPE,  " +
                                    "D.ORDER_ID," +
                                    "D.SRV_ID,   " +
                                    "D.CREATED_BY," +
                                    "D.CREATED_ON,  " +
                                    "D.APPROVED_BY," +
                                    "D.APPROVED_ON,  " +
                                    "D.RELEASED_BY," +
                                    "D.RELEASED_ON," +
                                    "D.LAST_EDITED_BY," +
                                    "D.LAST_EDITED_ON,  " +
                                    "'O' ROW_STATUS," +
                                    "W.LAST_EDITED_BY W_EDITED_BY,  " +
                                    "D.CLIENT_DOC_NO," +
                                    "D.VENDOR_DOC_NO" +
                                    "  FROM WBS_OBJECTS W  " +
                                    "INNER JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID INNER JOIN FILE_INDEX FI " +
                                    " ON FI.FILE_ID = D.FILE_ID   LEFT JOIN GENEALOGY GL ON GL.GENO_KEY = D.GENO_KEY " +
                                    " WHERE W.TASK_ID =" + iTaskId + " AND OBJECT_TYPE = 0 -- AND COUT_BY is null";
                            }
                            else if (iDocCheckOutForReference == 1)
                            {
                                // Mode 1 keeps only documents not checked out (COUT_BY null) whose
                                // LINK_TYPE is 0, the value the CASE labels 'Link'.
                                sArrBobj[i] = "*, SELECT OBJECT_ID," +
                                     "D.DOC_NO OBJ_NO," +
                                     "DOC_DESCRIPTION ITEM_DESCRIPTION, " +
                                      "D.USER_REV_NO_VALUE, " +
                                     "REV_NO_VALUE," +
                                     "SHEET_NO ," +
                                     "LINK_TYPE, " +
                                     "CASE LINK_TYPE WHEN 0 THEN 'Link' WHEN 1 THEN 'Refer' END LINK_TYPE_DESC,  " +
                                     "OBJECT_TYPE," +
                                     "'Document' OBJECT_TYPE_DESC,  " +
                                     "W.WEIGHTAGE, " +
                                     "W.PERCENTAGE_PROGRESS," +
                                     "D.GENO_KEY," +
                                     "GL.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, " +
                                     "D.IDOC_ID," +
                                     "D.VERSION_NO, " +
                                     "D.REV_REQ, " +
                                     "FI.ORIGINAL_F_NAME," +
                                     "D.FILE_ID," +
                                     "D.NO_OF_SHEETS," +
                                     "FI.COUT_BY," +
                                     "FI.COUT_ON,  " +
                                     "FI.COUT_MCID," +
                                     "FI.COUT_PATH," +
                                     "FI.COUT_COMMENT," +
                                     "FI.CIN_COMMENT," +
                                     "D.DOC_STATUS," +
                                     "FI.FILE_TYPE,  " +
                                     "FI.DOC_TYPE,  " +
                                     "D.ORDER_ID," +
                                     "D.SRV_ID,   " +
                                     "D.CREATED_BY," +
                                     "D.CREATED_ON,  " +
                                     "D.APPROVED_BY," +
                                     "D.APPROVED_ON,  " +
                                     "D.RELEASED_BY," +
                                     "D.RELEASED_ON," +
                                     "D.LAST_EDITED_BY," +
                                     "D.LAST_EDITED_ON,  " +
                                     "'O' ROW_STATUS," +
                                     "W.LAST_EDITED_BY W_EDITED_BY,  " +
                                     "D.CLIENT_DOC_NO," +
                                     "D.VENDOR_DOC_NO" +
                                     "  FROM WBS_OBJECTS W  " +
                                     "INNER JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID INNER JOIN FILE_INDEX FI " +
                                     " ON FI.FILE_ID = D.FILE_ID   LEFT JOIN GENEALOGY GL ON GL.GENO_KEY = D.GENO_KEY " +
                                     " WHERE W.TASK_ID =" + iTaskId + " AND OBJECT_TYPE =0 AND COUT_BY is null AND LINK_TYPE = 0";
                            }
                            else if (iDocCheckOutForReference == 2)
                            {
                                // Mode 2 keeps only documents not checked out whose LINK_TYPE is
                                // 1, the value the CASE labels 'Refer'.
                                sArrBobj[i] = "*, SELECT OBJECT_ID," +
                                      "D.DOC_NO OBJ_NO," +
                                      "DOC_DESCRIPTION ITEM_DESCRIPTION, " +
                                      "D.USER_REV_NO_VALUE, " +
                                      "REV_NO_VALUE," +
                                      "SHEET_NO ," +
                                      "LINK_TYPE, " +
                                      "CASE LINK_TYPE WHEN 0 THEN 'Link' WHEN 1 THEN 'Refer' END LINK_TYPE_DESC,  " +
                                      "OBJECT_TYPE," +
                                      "'Document' OBJECT_TYPE_DESC,  " +
                                      "W.WEIGHTAGE, " +
                                      "W.PERCENTAGE_PROGRESS," +
                                      "D.GENO_KEY," +
                                      "GL.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, " +
                                      "D.IDOC_ID," +
                                      "D.VERSION_NO, " +
                                      "D.REV_REQ, " +
                                      "FI.ORIGINAL_F_NAME," +
                                      "D.FILE_ID," +
                                      "D.NO_OF_SHEETS," +
                                      "FI.COUT_BY," +
                                      "FI.COUT_ON,  " +
                                      "FI.COUT_MCID," +
                                      "FI.COUT_PATH," +
                                      "FI.COUT_COMMENT," +
                                      "FI.CIN_COMMENT," +
                                      "D.DOC_STATUS," +
                                      "FI.FILE_TYPE,  " +
                                      "FI.DOC_TYPE,  " +
                                      "D.ORDER_ID," +
                                      "D.SRV_ID,   " +
                                      "D.CREATED_BY," +
                                      "D.CREATED_ON,  " +
                                      "D.APPROVED_BY," +
                                      "D.APPROVED_ON,  " +
                                      "D.RELEASED_BY," +
                                      "D.RELEASED_ON," +
                                      "D.LAST_EDITED_BY," +
                                      "D.LAST_EDITED_ON,  " +
                                      "'O' ROW_STATUS," +
                                      "W.LAST_EDITED_BY W_EDITED_BY,  " +
                                      "D.CLIENT_DOC_NO," +
                                      "D.VENDOR_DOC_NO" +
                                      "  FROM WBS_OBJECTS W  " +
                                      "INNER JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID INNER JOIN FILE_INDEX FI " +
                                      " ON FI.FILE_ID = D.FILE_ID   LEFT JOIN GENEALOGY GL ON GL.GENO_KEY = D.GENO_KEY " +
                                      " WHERE W.TASK_ID =" + iTaskId + " AND OBJECT_TYPE =0 AND COUT_BY is null AND LINK_TYPE = 1";
                            }
                        }
                        catch (Exception ex)
                        {
                            // The message is recorded and the loop moves on to the next row.
                            sErrorMessage = ex.Message;
                        }
                    }

                    // All per-task queries run in one call. A result other than 1 throws into the
                    // outer empty catch, so the user sees no message for this failure.
                    iRetVal = oTools.GetData(oTools.Native, sArrBobj, ref dsBobj, ref sErrorMessage);
                    if (!(iRetVal == 1))
                        throw new Exception(sErrorMessage);

                    // Removes the trailing comma; with "12,15," this yields "12,15". At least one
                    // row exists here, so the string is never empty.
                    string sTaskIds_filter = sTaskIds.Remove(sTaskIds.Length - 1, 1);


                    // Every result table is walked, and the Contains check keeps each document
                    // once. For example, task 12 linking documents 100 and 101 and task 15 linking
                    // 101 yields {100, 101}.
                    foreach (DataTable dt in dsBobj.Tables)
                    {
                        foreach (DataRow drd in dt.Rows)
                        {
                            // int.Parse on the string form is used for the lookup and
                            // Convert.ToInt32 for the stored value; a null OBJECT_ID would throw
                            // into the outer catch.
                            if (!lObject.Contains(int.Parse(drd["OBJECT_ID"].ToString())))
                                lObject.Add(System.Convert.ToInt32(drd["OBJECT_ID"]));
                        }
                    }
                    // Check-out runs only when at least one document passed the mode filter;
                    // otherwise the code below explains why none did.
                    if (lObject.Count > 0)
                        MultipleCheckOutTask(ref lObject, iCheckoutFrom, sTaskIds_filter);
                    else
                    {
                        // Fallback diagnosis, which inspects only the task left in iTaskId,
                        // meaning the last row of the expanded selection.
                        DataSet dscheckbyperson = new DataSet();
                        string[] sArrcheckbyperson = new string[1];
                        // iTaskId is still -1 only when no row was processed, which leads to
                        // M_4003.
                        if (!(iTaskId == -1))
                        {
                            // Reads COUT_BY for every document of that task, with no link-type
                            // filter.
                            sArrcheckbyperson[0] = "*,SELECT COUT_BY FROM DOC_INFO DI INNER JOIN  WBS_OBJECTS WO " + " ON WO.OBJECT_ID =DI.IDOC_ID " + " INNER JOIN FILE_INDEX FI " + " ON FI.FILE_ID = DI.FILE_ID " + " WHERE WO.TASK_ID =" + iTaskId;
                            iRetVal = oTools.GetData(oTools.Native, sArrcheckbyperson, ref dscheckbyperson, ref sErrorMessage);
                            // This test proceeds for any return value except -1, unlike the checks
                            // against 1 elsewhere in the handler.
                            if (!(iRetVal == -1))
                            {
                                if (dscheckbyperson != null && dscheckbyperson.Tables.Count > 0 && dscheckbyperson.Tables[0].Rows.Count > 0)
                                {
                                    // Only the first returned row decides the outcome. A non-empty
                                    // COUT_BY shows M_815; otherwise the message depends on
                                    // whether iCheckoutFrom is 1.
                                    if (dscheckbyperson.Tables[0].Rows[0][0] != DBNull.Value && dscheckbyperson.Tables[0].Rows[0][0].ToString().Length > 0)
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    else
                                    {
                                        string sMessage = string.Empty;
                                        if (iCheckoutFrom == 1)
                                            sMessage = WMsg.MsgManager.GetMessage("M_17109");
                                        else
                                            sMessage = WMsg.MsgManager.GetMessage("M_7882");

                                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                }
                                else
                                {
                                    // No documents found for the task.
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4003"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                            else
                            {
                                // GetData returned -1 for the diagnosis query.
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4003"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            // No task ID was read from the selection.
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4003"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch { }
            finally
            {
                // Runs on normal completion, on the early return and after any swallowed
                // exception; a failure of the refresh itself is ignored.
                try
                {
                    CheckAndUpdateReadStatus();
                }
                catch { }
            }

        }

        /// <summary>
        /// Checks in documents that the current login has checked out across all selected tasks,
        /// using one IN-list query and no check-out mode. The object list and task list go to
        /// MultipleCheckInTask. If nothing is held by this user, it lists documents held by other
        /// users in a help grid, or shows M_2107 when none are checked out. Errors are shown and
        /// written through oTools.ErrorLog, and finally resets the shared state and refreshes read
        /// status.
        /// </summary>
        private void monbiCheckIn_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ArrayList alCheckOutFileList = new ArrayList();
            ArrayList alCheckOutRevList = new ArrayList();
            string sCheckOutFileIds = string.Empty;
            //for check out list
            int[] iaSelRows = new int[100];
            // Filled with one entry per returned row, without removing duplicates, and passed by
            // reference to MultipleCheckInTask.
            List<int> lObjectid = new List<int>();
            // A DBNull TASK_ID is stored as -1 so the list stays aligned with the expanded rows.
            List<int> lTaskId = new List<int>();
            DevExpress.XtraGrid.Views.Grid.GridView gridView;
            DataRow dr;
            string sErrorMessage = string.Empty;
            int iRetVal = 0;
            string[] sArrBobj = null;
            DataSet dsBobj = null;
            DataSet ds = null;
            string sTaskId = string.Empty;
            // Builds the IN-list; a comma is added before every item except the first, so tasks 12
            // and 15 give "12,15".
            System.Text.StringBuilder sbrTaskId = new System.Text.StringBuilder();

            try
            {
                iaSelRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                gridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.DefaultView;

                DevExpress.XtraGrid.Views.Base.ColumnView oView = grdTasks.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView;
                int[] rowHandles = oView.GetSelectedRows();

                // Only a null array returns here; an empty selection continues and is caught by
                // the Length test further down.
                if (iaSelRows == null)
                    return;

                // Only index 0 is filled by the check-in query; with several selected rows the
                // remaining slots stay null.
                sArrBobj = new string[iaSelRows.Length];

                if ((oView) != null)
                {
                    int i = 0;
                    DataRow dr2 = null;

                    // The workflow filter is built only when exactly one row is selected, and it
                    // is taken from the focused row.
                    if ((oView).GetSelectedRows().Length == 1)
                    {
                        i = oView.FocusedRowHandle;
                        bool bIsReference = true;
                        dr2 = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(i);
                        if (dr2 != null)
                        {
                            // sWhereCondition is a form-level field, so it stays set for
                            // everything called during this handler and is cleared in finally.
                            // With RUN_ID 7, ROUTING_ID 2 and ROUTING_SUB_ID 1, it reads "AND
                            // WFRH.RUN_ID = 7 AND WFRH.ROUTING_ID = 2 AND WFRH.ROUTING_SUB_ID = 1
                            // ".
                            sWhereCondition = "AND WFRH.RUN_ID = " + dr2["RUN_ID"].ToString() + " " + "AND WFRH.ROUTING_ID = " + dr2["ROUTING_ID"].ToString() + " " + "AND WFRH.ROUTING_SUB_ID = " + dr2["ROUTING_SUB_ID"].ToString() + " ";
                        }
                    }
                }


                DataSet oSelectedObjectDS = new DataSet();
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // Unlike the other two handlers, this expansion is not wrapped in its own try, so
                // a failure reaches the outer catch, which shows and logs it.
                oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView, "OBJECT_ID", ref oSelectedObjectDS, "");

                // Nothing to check in; finally still clears the state and refreshes read status.
                if (!(oSelectedObjectDS != null && oSelectedObjectDS.Tables.Count != 0) || oSelectedObjectDS.Tables[0].Rows.Count == 0)
                    return;

                for (int i = 0; i < oSelectedObjectDS.Tables[0].Rows.Count; i++)
                {
                    dr = oSelectedObjectDS.Tables[0].Rows[i];
                    if (i > 0)
                    {
                        sbrTaskId.Append(",");
                    }
                    sbrTaskId.Append(dr["TASK_ID"].ToString());
                    // Task IDs are collected in the same order as the IN-list string.
                    lTaskId.Add((dr["TASK_ID"] != DBNull.Value) ? System.Convert.ToInt32(dr["TASK_ID"].ToString()) : -1);

                }
                sTaskId = sbrTaskId.ToString();
                // Skips the check-in entirely when the grid has no selected rows, even if the
                // expansion returned rows.
                if (iaSelRows.Length != 0)
                {
                    // Returns every document link of the listed tasks that is checked out by the
                    // current login, regardless of link type.
                    sArrBobj[0] = "*, SELECT OBJECT_ID,D.DOC_NO OBJ_NO,DOC_DESCRIPTION ITEM_DESCRIPTION, D.USER_REV_NO_VALUE, REV_NO_VALUE,SHEET_NO ,LINK_TYPE, CASE LINK_TYPE WHEN 0 THEN 'Link' WHEN 1 THEN 'Refer' END LINK_TYPE_DESC,  OBJECT_TYPE,'Document' OBJECT_TYPE_DESC,  W.WEIGHTAGE, W.PERCENTAGE_PROGRESS,D.GENO_KEY,GL.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, D.IDOC_ID, D.VERSION_NO, D.REV_REQ, FI.ORIGINAL_F_NAME, D.FILE_ID, D.NO_OF_SHEETS, FI.COUT_BY, FI.COUT_ON,  FI.COUT_MCID, FI.COUT_PATH, FI.COUT_COMMENT,  FI.CIN_COMMENT, D.DOC_STATUS, FI.FILE_TYPE,  FI.DOC_TYPE,  D.ORDER_ID, D.SRV_ID,     D.CREATED_BY, D.CREATED_ON,  D.APPROVED_BY, D.APPROVED_ON,  D.RELEASED_BY, D.RELEASED_ON, D.LAST_EDITED_BY, D.LAST_EDITED_ON,   'O' ROW_STATUS, W.LAST_EDITED_BY W_EDITED_BY,  D.CLIENT_DOC_NO, D.VENDOR_DOC_NO  FROM WBS_OBJECTS W  INNER JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID INNER JOIN FILE_INDEX FI  ON FI.FILE_ID = D.FILE_ID  LEFT JOIN GENEALOGY GL ON GL.GENO_KEY = D.GENO_KEY  Where OBJECT_TYPE =0 AND COUT_BY = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND W.TASK_ID IN(" + sTaskId + ")";

                    iRetVal = oTools.GetData(oTools.Native, sArrBobj, ref dsBobj, ref sErrorMessage);
                    // A result other than 1 throws into the outer catch, which displays the
                    // message and logs it.
                    if (!(iRetVal == 1))
                        throw new Exception(sErrorMessage);

                    if (dsBobj != null && dsBobj.Tables.Count > 0 && dsBobj.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drd in dsBobj.Tables[0].Rows)
                        {
                            lObjectid.Add(System.Convert.ToInt32(drd["OBJECT_ID"]));
                        }
                    }
                    // Check-in proceeds only when the current user holds at least one of the
                    // documents.
                    if (lObjectid.Count > 0)
                        MultipleCheckInTask(ref lObjectid, ref lTaskId);
                    else
                    {
                        sTaskId = sbrTaskId.ToString();

                        sArrBobj = new string[1];
                        // Finds documents of the same tasks that are checked out by someone other
                        // than the current login, to explain why nothing could be checked in.
                        sArrBobj[0] = "*,SELECT  OBJECT_ID,D.DOC_NO ,COUT_BY ,DOC_DESCRIPTION ITEM_DESCRIPTION  FROM WBS_OBJECTS W  INNER JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID INNER JOIN FILE_INDEX FI  ON FI.FILE_ID = D.FILE_ID   LEFT JOIN GENEALOGY GL ON GL.GENO_KEY = D.GENO_KEY  Where OBJECT_TYPE =0 AND COUT_BY  <>  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND COUT_BY IS NOT NULL  AND W.TASK_ID IN (" + sTaskId + ")";

                        iRetVal = oTools.GetData(oTools.Native, sArrBobj, ref ds, ref sErrorMessage);
                        if (!(iRetVal == 1))
                            throw new Exception(sErrorMessage);

                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            // The columns are renamed to display headers before the grid is shown;
                            // OBJECT_ID keeps its name because the help grid is keyed on it.
                            ds.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                            ds.Tables[0].Columns["COUT_BY"].ColumnName = "Check out By";
                            ds.Tables[0].Columns["ITEM_DESCRIPTION"].ColumnName = "Task Name";

                            // Modal list of the documents held by other users, titled with message
                            // M_17134.
                            Utilities.frmHelpGrid oHelpGrid = new Utilities.frmHelpGrid(WMsg.MsgManager.GetMessage("M_17134"), ds, "OBJECT_ID");
                            oHelpGrid.ShowDialog();
                        }
                        else
                        {
                            // None of the tasks' documents is checked out by anyone.
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2107"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }



                }
            }
            catch (Exception err)
            {
                // Shows the error and then logs it with the form name; a failure while logging is
                // ignored.
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                // Resets the per-click state, including clearing sWhereCondition so a single-row
                // workflow filter does not carry into later actions.
                ds = null;
                sTaskId = string.Empty;
                sbrTaskId = null;
                sWhereCondition = string.Empty;
                try
                {
                    // Read status is refreshed after every attempt; errors from the refresh are
                    // ignored.
                    CheckAndUpdateReadStatus();
                }
                catch { }
            }
        }

        /// <summary>
        /// Collects, per selected task, the document links allowed by the user's check-out mode,
        /// with no COUT_BY filter in any mode, and runs them in one GetData call. Replacement
        /// proceeds only when none of the returned documents is checked out: one document goes to
        /// SingleReplaceTask, several go to MultipleReplaceTask. Otherwise a message is chosen from
        /// how many rows came back and whether any are checked out. Exceptions in the main body are
        /// swallowed, and the read-status refresh at the end runs after the try/catch rather than
        /// in a finally block.
        /// </summary>
        private void monbiReplace_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ArrayList alCheckOutFileList = new ArrayList();
            ArrayList alCheckOutRevList = new ArrayList();
            string sCheckOutFileIds = string.Empty;
            //for check out list
            int[] iaSelRows = new int[100];
            // Receives OBJECT_IDs of rows that are not checked out, one per row, without removing
            // duplicates.
            List<int> lobjectids = new List<int>();
            // Set to 1 as soon as any returned row has a COUT_BY value; this blocks the replace.
            int c_by_lck = 0;
            // Counts every returned row, checked out or not, to choose between messages M_3540 and
            // M_828.
            int j = 0;
            DevExpress.XtraGrid.Views.Grid.GridView gridView;
            DataRow dr;
            string sErrorMessage = string.Empty;
            int iRetVal = 0;
            string[] sArrBobj = null;
            DataSet dsBobj = null;
            int iCheckoutModeRet = -1;
            DataSet dsCheckoutMode = null;
            int iDocCheckOutForReference = -1;
            string[] sArrTask = new string[1];

            try
            {

                // A failure here goes to the empty outer catch; the refresh after it still runs.
                iaSelRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                gridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.DefaultView;

                DevExpress.XtraGrid.Views.Base.ColumnView oView = grdTasks.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView;
                int[] rowHandles = oView.GetSelectedRows();

                sArrBobj = new string[iaSelRows.Length];

                if (iaSelRows.Length != 0)
                {
                    DataSet oSelectedObjectDS = new DataSet();
                    try
                    {
                        DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                        // Expands the grid selection into rows carrying TASK_ID, using the shared
                        // oTools.
                        oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView, "OBJECT_ID", ref oSelectedObjectDS, "");

                        // Returning here also skips the CheckAndUpdateReadStatus call at the end,
                        // because that call is not inside a finally block.
                        if (!(oSelectedObjectDS != null && oSelectedObjectDS.Tables.Count != 0) || oSelectedObjectDS.Tables[0].Rows.Count == 0)
                            return;

                        // Reads the current user's check-out mode, which decides the link-type
                        // filter below.
                        sArrTask[0] = "*,SELECT ASSIGNED_DOC_CHECKOUT_MODE FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                        iCheckoutModeRet = oTools.GetData(oTools.Native, sArrTask, ref dsCheckoutMode, ref sErrorMessage);
                        if (iCheckoutModeRet == 1)
                        {
                            // Here a missing user row or a DBNull value gives mode 0; only a
                            // lookup that returns something other than 1, or an exception, leaves
                            // it at -1.
                            if (dsCheckoutMode != null && dsCheckoutMode.Tables.Count > 0 && dsCheckoutMode.Tables[0].Rows.Count > 0 && (dsCheckoutMode.Tables[0].Rows[0][0] != DBNull.Value))
                            {
                                iDocCheckOutForReference = System.Convert.ToInt32(dsCheckoutMode.Tables[0].Rows[0]["ASSIGNED_DOC_CHECKOUT_MODE"]);

                            }
                            else
                                iDocCheckOutForReference = 0;


                        }
                        else
                            MessageBox.Show(sErrorMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    catch (Exception ex)
                    {

                    }
                    // One query slot per expanded row; a mode other than 0, 1 or 2 leaves every
                    // slot null.
                    sArrBobj = new string[oSelectedObjectDS.Tables[0].Rows.Count];
                    for (int i = 0; i < oSelectedObjectDS.Tables[0].Rows.Count; i++)
                    {
                        dr = oSelectedObjectDS.Tables[0].Rows[i];
                        int iTaskId = oTools.ConvertToInt(dr["TASK_ID"].ToString());
                        try
                        {
                            // Mode 0 returns every document link of the task, whatever its link
                            // type or check-out state.
                            if (iDocCheckOutForReference == 0)
                            {
                                sArrBobj[i] = "*, SELECT OBJECT_ID," +
                                    "D.DOC_NO OBJ_NO," +
                                    "DOC_DESCRIPTION ITEM_DESCRIPTION, " +
                                    "D.USER_REV_NO_VALUE, " +
                                    "REV_NO_VALUE," +
                                    "SHEET_NO ," +
                                    "LINK_TYPE, " +
                                    "CASE LINK_TYPE WHEN 0 THEN 'Link' WHEN 1 THEN 'Refer' END LINK_TYPE_DESC,  " +
                                    "OBJECT_TYPE," +
                                    "'Document' OBJECT_TYPE_DESC,  " +
                                    "W.WEIGHTAGE, " +
                                    "W.PERCENTAGE_PROGRESS," +
                                    "D.GENO_KEY," +
                                    "GL.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, " +
                                    "D.IDOC_ID," +
                                    "D.VERSION_NO, " +
                                    "D.REV_REQ, " +
                                    "FI.ORIGINAL_F_NAME," +
                                    "D.FILE_ID," +
                                    "D.NO_OF_SHEETS," +
                                    "FI.COUT_BY," +
                                    "FI.COUT_ON,  " +
                                    "FI.COUT_MCID," +
                                    "FI.COUT_PATH," +
                                    "FI.COUT_COMMENT,  " +
                                    "FI.CIN_COMMENT," +
                                    "D.DOC_STATUS," +
                                    "FI.FILE_TYPE,  " +
                                    "FI.DOC_TYPE,  " +
                                    "D.ORDER_ID," +
                                    "D.SRV_ID,     " +
                                    "D.CREATED_BY," +
                                    "D.CREATED_ON,  " +
                                    "D.APPROVED_BY," +
                                    "D.APPROVED_ON,  " +
                                    "D.RELEASED_BY," +
                                    "D.RELEASED_ON," +
                                    "D.LAST_EDITED_BY," +
                                    "D.LAST_EDITED_ON,  " +
                                    "'O' ROW_STATUS," +
                                    "W.LAST_EDITED_BY W_EDITED_BY,  " +
                                    "D.CLIENT_DOC_NO," +
                                    "D.VENDOR_DOC_NO" +
                                    "  FROM WBS_OBJECTS W  " +
                                    "INNER JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID INNER JOIN FILE_INDEX FI " +
                                    " ON FI.FILE_ID = D.FILE_ID   LEFT JOIN GENEALOGY GL ON GL.GENO_KEY = D.GENO_KEY " +
                                    " WHERE W.TASK_ID =" + iTaskId + " AND OBJECT_TYPE =0 ";
                            }
                            else if (iDocCheckOutForReference == 1)
                            {
                                // Mode 1 limits the rows to LINK_TYPE 0 ('Link') but still
                                // includes checked-out documents, so the lock test below can see
                                // them.
                                sArrBobj[i] = "*, SELECT OBJECT_ID," +
                                    "D.DOC_NO OBJ_NO," +
                                    "DOC_DESCRIPTION ITEM_DESCRIPTION, " +
                                    "D.USER_REV_NO_VALUE, " +
                                    "REV_NO_VALUE," +
                                    "SHEET_NO ," +
                                    "LINK_TYPE, " +
                                    "CASE LINK_TYPE WHEN 0 THEN 'Link' WHEN 1 THEN 'Refer' END LINK_TYPE_DESC,  " +
                                    "OBJECT_TYPE," +
                                    "'Document' OBJECT_TYPE_DESC,  " +
                                    "W.WEIGHTAGE, " +
                                    "W.PERCENTAGE_PROGRESS," +
                                    "D.GENO_KEY," +
                                    "GL.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, " +
                                    "D.IDOC_ID," +
                                    "D.VERSION_NO, " +
                                    "D.REV_REQ, " +
                                    "FI.ORIGINAL_F_NAME," +
                                    "D.FILE_ID," +
                                    "D.NO_OF_SHEETS," +
                                    "FI.COUT_BY," +
                                    "FI.COUT_ON,  " +
                                    "FI.COUT_MCID," +
                                    "FI.COUT_PATH," +
                                    "FI.COUT_COMMENT,  " +
                                    "FI.CIN_COMMENT," +
                                    "D.DOC_STATUS," +
                                    "FI.FILE_TYPE,  " +
                                    "FI.DOC_TYPE,  " +
                                    "D.ORDER_ID," +
                                    "D.SRV_ID,    " +
                                    "D.CREATED_BY," +
                                    "D.CREATED_ON," +
                                    "D.APPROVED_BY," +
                                    "D.APPROVED_ON,  " +
                                    "D.RELEASED_BY," +
                                    "D.RELEASED_ON," +
                                    "D.LAST_EDITED_BY," +
                                    "D.LAST_EDITED_ON,  " +
                                    "'O' ROW_STATUS," +
                                    "W.LAST_EDITED_BY W_EDITED_BY,  " +
                                    "D.CLIENT_DOC_NO," +
                                    "D.VENDOR_DOC_NO" +
                                    "  FROM WBS_OBJECTS W  " +
                                    "INNER JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID INNER JOIN FILE_INDEX FI " +
                                    " ON FI.FILE_ID = D.FILE_ID   LEFT JOIN GENEALOGY GL ON GL.GENO_KEY = D.GENO_KEY " +
                                    " WHERE W.TASK_ID =" + iTaskId + " AND OBJECT_TYPE = 0  AND LINK_TYPE = 0";
                            }
                            else if (iDocCheckOutForReference == 2)
                            {
                                // Mode 2 limits the rows to LINK_TYPE 1 ('Refer'), again without
                                // excluding checked-out documents.
                                sArrBobj[i] = "*, SELECT OBJECT_ID," +
                                    "D.DOC_NO OBJ_NO," +
                                    "DOC_DESCRIPTION ITEM_DESCRIPTION, " +
                                    "D.USER_REV_NO_VALUE, " +
                                    "REV_NO_VALUE," +
                                    "SHEET_NO ," +
                                    "LINK_TYPE, " +
                                    "CASE LINK_TYPE WHEN 0 THEN 'Link' WHEN 1 THEN 'Refer' END LINK_TYPE_DESC,  " +
                                    "OBJECT_TYPE," +
                                    "'Document' OBJECT_TYPE_DESC,  " +
                                    "W.WEIGHTAGE, " +
                                    "W.PERCENTAGE_PROGRESS," +
                                    "D.GENO_KEY," +
                                    "GL.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, " +
                                    "D.IDOC_ID," +
                                    "D.VERSION_NO, " +
                                    "D.REV_REQ, " +
                                    "FI.ORIGINAL_F_NAME," +
                                    "D.FILE_ID," +
                                    "D.NO_OF_SHEETS," +
                                    "FI.COUT_BY," +
                                    "FI.COUT_ON,  " +
                                    "FI.COUT_MCID," +
                                    "FI.COUT_PATH," +
                                    "FI.COUT_COMMENT,  " +
                                    "FI.CIN_COMMENT," +
                                    "D.DOC_STATUS," +
                                    "FI.FILE_TYPE,  " +
                                    "FI.DOC_TYPE,  " +
                                    "D.ORDER_ID," +
                                    "D.SRV_ID,    " +
                                    "D.CREATED_BY," +
                                    "D.CREATED_ON,  " +
                                    "D.APPROVED_BY," +
                                    "D.APPROVED_ON,  " +
                                    "D.RELEASED_BY," +
                                    "D.RELEASED_ON," +
                                    "D.LAST_EDITED_BY," +
                                    "D.LAST_EDITED_ON,  " +
                                    "'O' ROW_STATUS," +
                                    "W.LAST_EDITED_BY W_EDITED_BY,  " +
                                    "D.CLIENT_DOC_NO," +
                                    "D.VENDOR_DOC_NO" +
                                    "  FROM WBS_OBJECTS W  " +
                                    "INNER JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID INNER JOIN FILE_INDEX FI " +
                                    " ON FI.FILE_ID = D.FILE_ID   LEFT JOIN GENEALOGY GL ON GL.GENO_KEY = D.GENO_KEY " +
                                    " WHERE W.TASK_ID =" + iTaskId + " AND OBJECT_TYPE = 0  AND LINK_TYPE = 1";
                            }
                        }
                        catch (Exception ex)
                        {
                            // The message is recorded and the next row is still processed.
                            sErrorMessage = ex.Message;
                        }
                    }


                    // All per-task queries run together; a result other than 1 throws into the
                    // empty outer catch.
                    iRetVal = oTools.GetData(oTools.Native, sArrBobj, ref dsBobj, ref sErrorMessage);
                    if (!(iRetVal == 1))
                        throw new Exception(sErrorMessage);

                    // Walks every result table so that documents from all selected tasks are
                    // considered.
                    foreach (DataTable dt in dsBobj.Tables)
                    {
                        foreach (DataRow drd in dt.Rows)
                        {
                            j++;
                            // Any checked-out row blocks the whole replace; rows that are not
                            // checked out are queued for replacement.
                            if (!(drd["COUT_BY"] == DBNull.Value))
                            {
                                c_by_lck = 1;
                            }
                            else
                                lobjectids.Add(System.Convert.ToInt32(drd["OBJECT_ID"]));
                        }
                    }
                    // Chooses the outcome by count. For example, one free document calls
                    // SingleReplaceTask, three free ones call MultipleReplaceTask, and zero rows
                    // show M_2109.
                    if (c_by_lck == 0)
                    {
                        if (lobjectids.Count == 1)
                        {
                            int iObjectId = 0;
                            iObjectId = lobjectids[0];
                            SingleReplaceTask(iObjectId);
                        }
                        else if (lobjectids.Count > 1)
                        {
                            MultipleReplaceTask(ref lobjectids);
                        }
                        else
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2109"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (j > 1)
                    {
                        // Some documents are checked out and more than one row came back; for
                        // example, three rows with one checked out reach this message.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3540"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        // Exactly one row came back and it is checked out.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_828"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch { }
            // Runs after normal completion and after an exception caught above, but not after the
            // early return when the selection expands to nothing.
            try
            {
                CheckAndUpdateReadStatus();
            }
            catch { }
        }
        #endregion
    }
}
