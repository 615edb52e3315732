/*
 * Validates and saves edited rows of the task grid gvTasks, keeps a snapshot of the focused row,
 * copies and pastes single cell values across selected rows, and loads origin lookup lists.
 * gvTasks_ValidateRow checks each selected row and writes its messages into the row's ERROR
 * column. It then copies the valid rows into a cloned TASKS table, sends them in one call to
 * UpdateTaskToServer, and merges the result into oDsWBSOriginal. gvTasks_FocusedRowChanged fills
 * oDrSelectedRow, which ValidateRow later uses to compare and revert document numbers. copyCell
 * stores the source text in the shared cellValue field, and pasteCell must run after it to apply
 * that text. showError sets iErr, which pasteCell reports and then clears.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Shared;
using Utilities;
using WSecurity;

using WMsg;

using EPCBL;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, IWBS
    {
        /// <summary>
        /// Acts only when iActiveView and iAdvancedView are both 1. It checks every selected row,
        /// or only the edited row when one row is selected, and stores each row's messages in its
        /// ERROR column. When no row fails, it saves all checked rows in one batch. Both a failed
        /// check and a failed save end with e.Valid set back to true, so the grid never holds the
        /// user on the row. A save failure is turned into an exception and handled by the catch
        /// block.
        /// </summary>
        private void gvTasks_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            int iDataRowIndex = -1;
            int iConnExists = 0;
            int iDBStatus = 0;
            int iErrs = 0;
            int iTaskIndex = -1;
            bool blConnExists = false;
            bool blTaskCodeCreated = false;
            // This flag is cleared here and set to true only after a successful save of a single
            // selected row.
            bGV_FocusedTaskSaved = false;
            // sCommentsColFilter is a shared field that builds the error text for the row being
            // checked. It is cleared again for every row in the loop.
            sCommentsColFilter = string.Empty;
            string sErrMsg = string.Empty;
            string sErr = string.Empty;
            string sEdit = string.Empty;
            string sAdd = string.Empty;
            string sColumnValue = string.Empty;
            string sWBS_NO = string.Empty;
            string sWBK_NO = string.Empty;
            string sProject_Code = string.Empty;
            string sMOM = string.Empty;
            string sWBSTaskCode = string.Empty;
            string[] sSQL = new string[1];
            string[] arrConnection = new string[1];
            DataRow oDataRow = null;
            DataSet dtsTask = null;
            DataSet dtsTasks = null;
            WBS oWBS = new WBS(ref oTools);
            Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
            WBSPublicTools oWBSPublicTools = new WBSPublicTools(ref oTools);
            Utilities.DocumentTools oUDocumentTools = new Utilities.DocumentTools(ref oTools);
            CSecurity Security = new CSecurity(ref oTools);
            // The cursor goes back to the default inside the row loop and again in the catch
            // block.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (iActiveView == 1 && iAdvancedView == 1)
                {
                    // This call is paired with EnableDisableWbsEvents(true, 0) in the finally
                    // block, which also runs on the early returns when the controls are disposed.
                    EnableDisableWbsEvents(false, 0);
                    int[] alSelectedIndex = gvTasks.GetSelectedRows();
                    // The block is entered when a focused-row snapshot exists or at least one row
                    // is selected. With exactly one row selected, that handle is replaced by the
                    // handle being validated, so the edited row is the one checked. The snapshot
                    // falls back to that row when it is missing.
                    if (oDrSelectedRow != null || alSelectedIndex.Length != 0)
                    {
                        if (alSelectedIndex.Length == 1)
                        {
                            if (alSelectedIndex[0] != e.RowHandle)
                                alSelectedIndex[0] = e.RowHandle;
                            if (oDrSelectedRow == null)
                                oDrSelectedRow = gvTasks.GetDataRow(e.RowHandle);
                        }
                        dtsTasks = new DataSet();
                        if (oDsTasks != null)
                        {
                            // Adds ROW_STATUS to the live TASKS table before cloning, so the batch
                            // table gets the column as well. The AcceptChanges call also commits
                            // any pending row changes in TASKS at this point.
                            if (!oDsTasks.Tables["TASKS"].Columns.Contains("ROW_STATUS"))
                            {
                                oDsTasks.Tables["TASKS"].Columns.Add("ROW_STATUS", typeof(string));
                                oDsTasks.Tables["TASKS"].AcceptChanges();
                            }
                            // Clone copies only the schema, so dtsTasks starts with an empty TASKS
                            // table that matches the live table column for column.
                            dtsTasks = oDsTasks.Clone();
                        }
                        //// Collect the validated rows into dtsTasks for a bulk save
                        for (int iRowIndex = 0; iRowIndex < alSelectedIndex.Length; iRowIndex++)
                        {
                            // Returns at once if the form's controls have been disposed. The
                            // finally block still turns events back on and refreshes the grid.
                            if (bControlsDisposed) return;
                            iDataRowIndex = alSelectedIndex[iRowIndex];
                            if (gvTasks.GetDataRow(iDataRowIndex) != null)
                            {
                                //// Check Error Count for this individual record
                                sCommentsColFilter = string.Empty;

                                // The name is trimmed before its length is checked, so 255
                                // characters pass and 256 fail. Once e.Valid is false it stays
                                // false for the rest of the loop, so every row after the first
                                // failure is counted in iErrs and is not imported.
                                if (gvTasks.GetDataRow(iDataRowIndex)["TASK_NAME"].ToString().Trim().Length > 255)
                                {
                                    e.Valid = false;
                                    sCommentsColFilter = "You have exceeded the maximum number of characters allowed for Task Name.";
                                }

                                if (gvTasks.GetDataRow(iDataRowIndex).Table.Columns.Contains("TASK_CODE"))
                                {
                                    if (gvTasks.GetDataRow(iDataRowIndex)["TASK_CODE"].ToString().Trim().Length > 100)
                                    {
                                        e.Valid = false;
                                        // This message replaces any task-name message by
                                        // assignment, while the genealogy check below appends with
                                        // a comma. For example, a blank GENO_KEY on a row with an
                                        // over-long name gives "...for Task Name.,Please Specify a
                                        // Task Genealogy".
                                        sCommentsColFilter = "You have exceeded the maximum number of characters allowed for Task Code.";
                                    }
                                }

                                if (gvTasks.GetDataRow(iDataRowIndex).Table.Columns.Contains("GENO_KEY"))
                                {
                                    if (gvTasks.GetDataRow(iDataRowIndex)["GENO_KEY"].ToString().Trim() == "")
                                    {
                                        e.Valid = false;
                                        if (sCommentsColFilter.ToString().Trim().Length > 0) sCommentsColFilter += ",";
                                        sCommentsColFilter += "Please Specify a Task Genealogy";
                                    }
                                }

                                // The editability of SHEET_NO follows DOC_NO. If tlcDocNo is
                                // editable and DOC_NO is filled, the sheet column can be edited.
                                // If gcDocNo is editable and DOC_NO is empty, the sheet number is
                                // cleared and the column is locked. In all other cases it can be
                                // edited. gcSheetNo is a column setting, so the last row in the
                                // loop decides its final state.
                                if (tlcDocNo.OptionsColumn.AllowEdit && gvTasks.GetDataRow(iDataRowIndex).Table.Columns.Contains("DOC_NO") && gvTasks.GetDataRow(iDataRowIndex)["DOC_NO"].ToString().Trim() != "")
                                {
                                    gcSheetNo.OptionsColumn.AllowEdit = true;
                                }
                                else if (gcDocNo.OptionsColumn.AllowEdit && gvTasks.GetDataRow(iDataRowIndex).Table.Columns.Contains("DOC_NO") && gvTasks.GetDataRow(iDataRowIndex)["DOC_NO"].ToString().Trim() == "")
                                {
                                    if (oDsTasks.Tables[0].Columns.Contains("SHEET_NO"))
                                    {
                                        if (oDsTasks.Tables[0].Columns.Contains("SHEET_NO"))
                                        {
                                            gvTasks.GetDataRow(iDataRowIndex)["SHEET_NO"] = string.Empty;
                                            gcSheetNo.OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                }
                                else
                                {
                                    gcSheetNo.OptionsColumn.AllowEdit = true;

                                }

                                // A sheet number of exactly "0" after trimming is stored as an
                                // empty string.
                                if (oDsTasks.Tables[0].Columns.Contains("SHEET_NO"))
                                {
                                    if (gvTasks.GetDataRow(iDataRowIndex)["SHEET_NO"].ToString().Trim() == "0")
                                    {
                                        gvTasks.GetDataRow(iDataRowIndex)["SHEET_NO"] = string.Empty;
                                    }
                                }

                                // Runs only when the client or vendor document number differs from
                                // the value in the focused-row snapshot.
                                // CheckClientVenderDocNoDuplication is then asked about the pair.
                                // Any result other than 1 puts both numbers back to the snapshot
                                // values, but the row still counts as valid.
                                if (oDrSelectedRow != null && oDrSelectedRow.Table.Columns.Contains("CLIENT_DOC_NO") && oDrSelectedRow.Table.Columns.Contains("VENDOR_DOC_NO"))
                                {
                                    if (gvTasks.GetDataRow(iDataRowIndex).Table.Columns.Contains("CLIENT_DOC_NO") && gvTasks.GetDataRow(iDataRowIndex).Table.Columns.Contains("VENDOR_DOC_NO"))
                                    {
                                        if (gvTasks.GetDataRow(iDataRowIndex)["CLIENT_DOC_NO"].ToString() != oDrSelectedRow["CLIENT_DOC_NO"].ToString() || gvTasks.GetDataRow(iDataRowIndex)["VENDOR_DOC_NO"].ToString() != oDrSelectedRow["VENDOR_DOC_NO"].ToString())
                                        {
                                            DataSet dsDocument = new DataSet();
                                            // iTaskID is a shared field. TryParse sets it to 0
                                            // when TASK_ID is not a valid integer.
                                            int.TryParse(gvTasks.GetDataRow(iDataRowIndex)["TASK_ID"].ToString(), out iTaskID);
                                            if (!(oDocumentTools.CheckClientVenderDocNoDuplication(iWBS_ID, iTaskID, gvTasks.GetDataRow(iDataRowIndex)["CLIENT_DOC_NO"].ToString(), gvTasks.GetDataRow(iDataRowIndex)["VENDOR_DOC_NO"].ToString(), true, ref dsDocument, ref sErrMsg) == 1))
                                            {
                                                gvTasks.GetDataRow(iDataRowIndex)["CLIENT_DOC_NO"] = oDrSelectedRow["CLIENT_DOC_NO"].ToString();
                                                gvTasks.GetDataRow(iDataRowIndex)["VENDOR_DOC_NO"] = oDrSelectedRow["VENDOR_DOC_NO"].ToString();
                                            }
                                        }
                                    }
                                }
                                //// If No Error then import the row into Table
                                if (e.Valid)
                                {
                                    // For the row being validated, the row object is taken from
                                    // e.Row. That is a DataRowView when the grid is bound through
                                    // a view, and a plain DataRow otherwise. The type is matched
                                    // by its exact full name. Other selected rows are read through
                                    // GetDataRow.
                                    oDataRow = null;
                                    if (iDataRowIndex == e.RowHandle)
                                    {
                                        if (e.Row.GetType().ToString().Equals("System.Data.DataRowView"))
                                        {
                                            DataRowView row = (DataRowView)e.Row;
                                            oDataRow = row.Row;
                                        }
                                        else if (e.Row.GetType().ToString().Equals("System.Data.DataRow"))
                                        {
                                            oDataRow = (DataRow)e.Row;
                                        }
                                    }
                                    else
                                    {
                                        oDataRow = gvTasks.GetDataRow(iDataRowIndex);
                                    }

                                    if (oDataRow != null)
                                    {
                                        // "U" marks a row as pending an update. After a successful
                                        // save, the loop further down sets it to "O".
                                        if (oDataRow.Table.Columns.Contains("ROW_STATUS"))
                                            oDataRow["ROW_STATUS"] = "U";

                                        if (oDataRow.Table.Columns.Contains("WF_TEAM_ID"))
                                        {
                                            // A team id of 0 is stored as DBNull. Text that is not
                                            // a number makes Convert.ToInt32 throw, and the outer
                                            // catch handles that.
                                            if (oDataRow["WF_TEAM_ID"] != null && oDataRow["WF_TEAM_ID"].ToString().Trim() != string.Empty && Convert.ToInt32(oDataRow["WF_TEAM_ID"].ToString().Trim()) == 0)
                                                oDataRow["WF_TEAM_ID"] = DBNull.Value;
                                        }
                                        // ImportRow copies the row's RowState, so committing first
                                        // makes the copy arrive as Unchanged in the batch table.
                                        oDataRow.AcceptChanges();
                                        dtsTasks.Tables["TASKS"].ImportRow(oDataRow);
                                        dtsTasks.Tables["TASKS"].AcceptChanges();
                                    }
                                }
                                else
                                {
                                    // iErrs counts the rows that failed a check, and any count
                                    // above zero blocks the save.
                                    iErrs++;
                                }

                                Cursor.Current = Cursors.Default;
                                // A valid row gets an empty string here, which clears any error
                                // left from a previous validation.
                                gvTasks.GetDataRow(iDataRowIndex)["ERROR"] = sCommentsColFilter;
                            }
                            // Commits the live table after each row, so the ERROR, SHEET_NO and
                            // document number changes made above do not remain as pending edits.
                            oDsTasks.AcceptChanges();
                        }
                        //// Check Error Count. Based on that WBS Task will be saved in Database
                        if (e.Valid && !(iErrs > 0))
                        {
                            if (dtsTasks != null && dtsTasks.Tables.Contains("TASKS") && dtsTasks.Tables["TASKS"].Rows.Count > 0)
                            {
                                string sDesc = string.Empty;
                                // UpdateTaskToServer sends the whole batch at once. A return value
                                // of 1 means success, and any other value leaves a description in
                                // sDesc.
                                int iRet = UpdateTaskToServer(dtsTasks, true, ref sDesc);
                                if (iRet != 1)
                                {
                                    bool blFoundErrorRow = false;
                                    DataRow[] oDrChildRow = null;
                                    int iOrgTaskId = -1;
                                    // Copies each batch row's ERROR text back to the live row with
                                    // the same TASK_ID. A TASK_ID that fails TryParse becomes 0,
                                    // so the filter is "TASK_ID = 0".
                                    for (int iRowIndex = 0; iRowIndex < dtsTasks.Tables["TASKS"].Rows.Count; iRowIndex++)
                                    {
                                        int.TryParse(dtsTasks.Tables["TASKS"].Rows[iRowIndex]["TASK_ID"].ToString(), out iOrgTaskId);
                                        oDrChildRow = oDsTasks.Tables["TASKS"].Select("TASK_ID = " + iOrgTaskId);
                                        if (oDrChildRow != null && oDrChildRow.Length > 0)
                                        {
                                            blFoundErrorRow = true;
                                            oDrChildRow[0]["ERROR"] = dtsTasks.Tables["TASKS"].Rows[iRowIndex]["ERROR"].ToString();
                                            oDrChildRow[0].AcceptChanges();
                                        }
                                    }
                                    e.Valid = true;
                                    if (bControlsDisposed) return;
                                    // When no live row matched, sDesc goes into the ERROR cell of
                                    // iDataRowIndex. That holds the last handle the validation
                                    // loop visited.
                                    if (!blFoundErrorRow)
                                    {
                                        gvTasks.GetDataRow(iDataRowIndex)["ERROR"] = sDesc;
                                    }
                                    // The exception hands sDesc to the outer catch. There it is
                                    // shown unless it holds the "could not be saved" text while
                                    // bTaskFtlag is set.
                                    throw new Exception(sDesc);
                                }
                                else///When no errors
                                {
                                    try
                                    {
                                        // Merges the row held in oDataRow, which is the last row
                                        // the loop imported, into oDsWBSOriginal. DataTable.Merge
                                        // matches rows by primary key, updating a row with the
                                        // same key or adding a new one.
                                        DataTable dtOne = new DataTable();
                                        dtOne = oDataRow.Table.Clone();
                                        dtOne.ImportRow(oDataRow);
                                        dtOne.AcceptChanges();
                                        DataColumn[] colPKFirst = oDsWBSOriginal.Tables["TASKS"].PrimaryKey;

                                        if (colPKFirst == null)
                                        {
                                            // Without a primary key, Merge would append a
                                            // duplicate instead of updating the matching task. So
                                            // TASK_ID is set as the key for the duration of the
                                            // merge.
                                            oDsWBSOriginal.Tables["TASKS"].PrimaryKey = new DataColumn[] { oDsWBSOriginal.Tables["TASKS"].Columns["TASK_ID"] };
                                            oDsWBSOriginal.Tables["TASKS"].AcceptChanges();
                                        }

                                        dtOne.PrimaryKey = new DataColumn[] { dtOne.Columns["TASK_ID"] };
                                        dtOne.AcceptChanges();
                                        oDsWBSOriginal.Tables["TASKS"].Merge(dtOne);
                                        oDsWBSOriginal.Tables["TASKS"].AcceptChanges();
                                        // The key is set back to none after the merge.
                                        oDsWBSOriginal.Tables["TASKS"].PrimaryKey = null;

                                    }
                                    catch (Exception exp)
                                    {
                                        // Merge failures are only logged, so the status updates
                                        // and audit log below still run after a successful server
                                        // save.
                                        try
                                        {
                                            oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "WorkBreakdown");
                                        }
                                        catch { }
                                    }

                                    // The focused-task flag is set only for a single-row save.
                                    if (alSelectedIndex.Length == 1)
                                        bGV_FocusedTaskSaved = true;

                                    int iTaskId = -1;
                                    int iTaskRevNo = -1;
                                    string sReasonCode = string.Empty;
                                    DataRow[] oDataRows = null;
                                    // Writes one audit log entry per saved row and marks the
                                    // matching live row "O". A TASK_ID or TASK_REVNO that cannot
                                    // be parsed is logged as 0.
                                    for (int iRowIndex = 0; iRowIndex < dtsTasks.Tables["TASKS"].Rows.Count; iRowIndex++)
                                    {
                                        int.TryParse(dtsTasks.Tables["TASKS"].Rows[iRowIndex]["TASK_ID"].ToString(), out iTaskId);
                                        int.TryParse(dtsTasks.Tables["TASKS"].Rows[iRowIndex]["TASK_REVNO"].ToString(), out iTaskRevNo);
                                        oTools.WriteLog(Enumerators.LogOperations.CREATE, Enumerators.Objects.TASK, iTaskId, iTaskRevNo, 0, "Task Updated", ref sReasonCode);
                                        oDataRows = oDsTasks.Tables["TASKS"].Select("TASK_ID = " + iTaskId);
                                        if (oDataRows != null && oDataRows.Length > 0)
                                        {
                                            oDataRows[0]["ROW_STATUS"] = "O";
                                            oDataRows[0].AcceptChanges();
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // This is the failed-check path. e.Valid is set to true so the grid
                            // does not block leaving the row, the message is skipped while
                            // bTaskFtlag is set, and focus is cleared and then set to gcComments.
                            e.Valid = true;

                            if (!bTaskFtlag)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_3569"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }

                            gvTasks.FocusedColumn = null;
                            gvTasks.FocusedColumn = gcComments;

                        }
                    }
                }
            }


            catch (Exception exp)
            {
                Cursor.Current = Cursors.Default;
                if (iDBStatus == 1)
                {
                    oTools.DBTransaction("R", ref sErrMsg);
                }

                // The message box appears for every exception except the "could not be saved" text
                // while bTaskFtlag is true. That text moves focus to gcComments whether or not a
                // box was shown.
                if (!exp.Message.Contains("Some of the selected tasks could not be saved. Please refer the comments column") || !bTaskFtlag)
                {
                    MessageBox.Show(exp.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                if (exp.Message.Contains("Some of the selected tasks could not be saved. Please refer the comments column"))
                {
                    gvTasks.FocusedColumn = null;
                    gvTasks.FocusedColumn = gcComments;
                }
            }
            finally
            {
                // Runs on every exit path. It turns events back on, refreshes the grid so the
                // values written in code appear, and clears bTaskFtlag so it applies to one
                // validation only.
                EnableDisableWbsEvents(true, 0);
                grdTasks.RefreshDataSource();
                bTaskFtlag = false;
            }
        }

        /// <summary>
        /// Sets ExceptionMode to NoAction, so the grid shows no dialog of its own when a row stays
        /// invalid. Any failure is only logged.
        /// </summary>
        private void gvTasks_InvalidRowException(object sender, DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs e)
        {
            try
            {
                e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Updates the chkTaskInfo caption and tag with the focused task's name and id. The caption
        /// has a "See more about" prefix while the lower panel is collapsed, and task tabs load
        /// only when it is expanded. The second block stores a detached copy of the focused row in
        /// oDrSelectedRow, which ValidateRow uses as the pre-edit values. The two try blocks are
        /// separate, so a failure in the caption update does not stop the snapshot.
        /// </summary>
        private void gvTasks_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                if (gvTasks.GetDataRow(e.FocusedRowHandle) != null)
                {
                    chkTaskInfo.Visible = true;
                    if (!splitContainer2.Panel2Collapsed)
                        chkTaskInfo.Text = gvTasks.GetDataRow(e.FocusedRowHandle)["TASK_NAME"].ToString();
                    else
                        chkTaskInfo.Text = "See more about : " + gvTasks.GetDataRow(e.FocusedRowHandle)["TASK_NAME"].ToString();
                    chkTaskInfo.Tag = gvTasks.GetDataRow(e.FocusedRowHandle)["TASK_ID"].ToString();

                    DataRow oRow = gvTasks.GetDataRow(e.FocusedRowHandle);
                    if (!splitContainer2.Panel2Collapsed)
                    {
                        ShowTaskTabsinWbs(oRow);
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            try
            {
                // int.MinValue is the grid's invalid row handle, so no snapshot is taken when no
                // row has focus.
                if (e.FocusedRowHandle != int.MinValue)
                {
                    DataRow selectedRow = gvTasks.GetDataRow(e.FocusedRowHandle);
                    if (selectedRow != null)
                    {
                        // Importing the row into an empty clone detaches the snapshot from the
                        // grid's table. Later edits to the grid row therefore do not change
                        // oDrSelectedRow.
                        DataTable dtSelectedRow = new DataTable();
                        dtSelectedRow = oDsTasks.Tables["TASKS"].Clone();
                        dtSelectedRow.ImportRow(selectedRow);
                        oDrSelectedRow = dtSelectedRow.Rows[0];
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// Whenever the focused column changes in the advanced grid view, gcCustWeight is made
        /// read-only if iChkBudDurAsCustWeight is 1. Otherwise the column is left as it is. All
        /// errors are ignored.
        /// </summary>
        private void gvTasks_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            int intRowHandle = gvTasks.FocusedRowHandle;
            try
            {
                if (iActiveView == 1 && iAdvancedView == 1)
                {
                    if (iChkBudDurAsCustWeight == 1)
                        gcCustWeight.OptionsColumn.AllowEdit = false;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Copies the focused cell's display text into the shared cellValue field for pasteCell,
        /// after checking the edit permission. Tree view (iActiveView 0) reads the focused node of
        /// xtlTasks, while the grid is read only when iAdvancedView is above 0. When neither path
        /// sets a value, cellValue keeps its previous content.
        /// </summary>
        private void copyCell()
        {
            CSecurity oSecurity = null;
            bool bValue = false;
            string sWBK_NO = string.Empty;

            try
            {
                oSecurity = new CSecurity(ref oTools);

                ///Checks User permitions
                bValue = bEdit_Wbs_Permission;

                if (!bValue)
                {
                    MessageBox.Show(sEditWBSPermissionMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                    return;
                }

                string sRowCellColumnName = string.Empty;

                if (iActiveView == 0)
                {
                    // Returns when the tree is empty or has no selection, leaving cellValue
                    // unchanged.
                    if (xtlTasks.Nodes.Count < 1 || xtlTasks.Selection.Count < 1)
                        return;
                    TreeListColumn oFocsedColumn = new TreeListColumn();

                    if (xtlTasks.FocusedColumn != null)
                    {
                        oFocsedColumn = xtlTasks.FocusedColumn;
                        sRowCellColumnName = oFocsedColumn.FieldName;

                        DevExpress.XtraTreeList.Nodes.TreeListNode oFocusedRow = xtlTasks.FocusedNode;
                        if (oFocusedRow != null)
                        {
                            cellValue = string.Empty;
                            cellValue = oFocusedRow.GetDisplayText(sRowCellColumnName).ToString();
                        }
                    }
                }
                else
                {
                    if (iAdvancedView > 0)
                    {
                        // CONTRIBUTION_TO_PROJECT and CUST_WEIGHTAGE refuse a copy when more than
                        // one grid row is selected.
                        if (gvTasks.FocusedColumn.FieldName.Equals("CONTRIBUTION_TO_PROJECT") || gvTasks.FocusedColumn.FieldName.Equals("CUST_WEIGHTAGE"))
                        {
                            int[] iSelectedRow = gvTasks.GetSelectedRows();
                            if (iSelectedRow.Length > 1)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_9034"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        sRowCellColumnName = gvTasks.FocusedColumn.FieldName;
                        if (sRowCellColumnName.Length > 0)
                        {
                            cellValue = gvTasks.GetFocusedRowCellDisplayText(sRowCellColumnName);
                        }
                    }
                }

                // A "Not Applicable" cell cannot be copied, so cellValue is cleared to empty.
                if (cellValue == "Not Applicable")
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1857"), oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                    cellValue = string.Empty;
                }


            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            }
            finally
            {
                oSecurity = null;
            }
        }

        /// <summary>
        /// Applies cellValue to the focused column of every selected row, after checking the edit
        /// permission. The column's AllowEdit is saved first and restored at the end, because
        /// gcTaskName, CustomizeColumns and checkColumnEdit change column settings along the way.
        /// cellvalues[j] records each row's old value in selection order. j also advances for
        /// skipped rows, so it stays aligned with rowHandle.
        /// </summary>
        private void pasteCell()
        {


            string[] cellvalues = null;
            CSecurity oSecurity = null;

            try
            {
                oSecurity = new CSecurity(ref oTools);
                bool bValue = false;
                string sWBK_NO = string.Empty;


                ///Checks User permitions
                bValue = bEdit_Wbs_Permission;

                if (!bValue)
                {
                    MessageBox.Show(sEditWBSPermissionMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                    return;
                }

                int j = 0;
                DateTime intdate;
                bool colEditable = gvTasks.FocusedColumn.OptionsColumn.AllowEdit;
                string ColumnName = gvTasks.FocusedColumn.FieldName;
                int[] rowHandle = gvTasks.GetSelectedRows();
                int count = gvTasks.SelectedRowsCount;
                cellvalues = new string[count];
                int iTaskId = 0;
                if (!gcTaskName.OptionsColumn.AllowEdit)
                    gcTaskName.OptionsColumn.AllowEdit = true;
                CustomizeColumns();
                foreach (int index in rowHandle)
                {
                    cellvalues[j] = gvTasks.GetRowCellValue(index, gvTasks.FocusedColumn).ToString();
                    DataRow row = gvTasks.GetDataRow(index);

                    // The cast needs TASK_ID to hold a boxed Int32. Any other type throws, and the
                    // outer catch logs it.
                    iTaskId = (Int32)row["TASK_ID"];
                    // With more than one row selected, iPastedata is set to 1 and checkColumnEdit
                    // runs for each row before the editability test.
                    if (gvTasks.SelectedRowsCount > 1)
                    {
                        iPastedata = 1;
                        checkColumnEdit(index);
                    }

                    // A row is changed only when the column allows edits or its name contains
                    // "gcChar", and the row's STATUS is not "4". Cells showing "Not Applicable"
                    // are skipped.
                    if ((gvTasks.FocusedColumn.OptionsColumn.AllowEdit ||
                         gvTasks.FocusedColumn.Name.Contains("gcChar"))
                        && row["STATUS"].ToString() != "4")
                    {
                        string sText = ((object)gvTasks.GetRowCellValue(index, ColumnName)).ToString();
                        if (sText == "Not Applicable")
                        {
                            j++;
                            continue;
                        }
                        if (ColumnName == "DOC_TASK")
                        {
                            try
                            {
                                Cursor.Current = Cursors.WaitCursor;
                                // DOC_TASK acts as a toggle. When the copied value differs from
                                // the row's value, the row flips: "Yes" becomes "No" with
                                // IS_DOCUMENTTASK 0 and document columns disabled, and anything
                                // else becomes "Yes" with 1. For example, copying "Yes" onto a
                                // "No" row makes it "Yes". Equal values leave the row untouched.
                                if (cellValue != cellvalues[j])
                                {
                                    if (cellvalues[j] == "Yes")
                                    {
                                        row["DOC_TASK"] = "No";
                                        row["IS_DOCUMENTTASK"] = 0;
                                        gvTasks.SetRowCellValue(index, "DOC_TASK", "No");
                                        gvTasks.SetRowCellValue(index, "IS_DOCUMENTTASK", 0);
                                        DisableDocumentColumns();
                                    }
                                    else
                                    {
                                        row["DOC_TASK"] = "Yes";
                                        row["IS_DOCUMENTTASK"] = 1;
                                        gvTasks.SetRowCellValue(index, "DOC_TASK", "Yes");
                                        gvTasks.SetRowCellValue(index, "IS_DOCUMENTTASK", 1);
                                    }
                                    GetDefaultWorkflow(true, row);
                                    row["ROW_STATUS"] = "U";
                                }

                            }
                            catch (Exception exp)
                            {
                                MessageBox.Show(exp.Message, oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            }
                            finally
                            {
                                Cursor.Current = Cursors.Default;
                            }
                        }
                        else if (ColumnName == "PRIORITY")
                        {
                            try
                            {
                                // Maps the copied text Low, Medium or High to 0, 1 or 2. Any other
                                // text leaves PRIORITY as it is, but the row is still marked "U".
                                if (cellValue == "Low")
                                {
                                    row["PRIORITY"] = 0;
                                    gvTasks.SetRowCellValue(index, "PRIORITY", 0);
                                }
                                else if (cellValue == "Medium")
                                {
                                    row["PRIORITY"] = 1;
                                    gvTasks.SetRowCellValue(index, "PRIORITY", 1);
                                }
                                else if (cellValue == "High")
                                {
                                    row["PRIORITY"] = 2;
                                    gvTasks.SetRowCellValue(index, "PRIORITY", 2);
                                }

                                row["ROW_STATUS"] = "U";
                            }
                            catch (Exception exp)
                            {
                                MessageBox.Show(exp.Message, oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            }
                        }
                        else
                            pasteData(index);
                    }
                    j++;
                }

                // iErr is set by showError when more than one row is selected. After the message,
                // each selected cell gets back the old value stored for it, with noValidate set to
                // 1 before each write, and then iErr is cleared.
                if (iErr == 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2353"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    GridCell[] SelectedCells = gvTasks.GetSelectedCells();
                    int Index = 0;
                    foreach (GridCell Cell in SelectedCells)
                    {
                        DateTime.TryParse(cellvalues[Index], out intdate);
                        noValidate = 1;
                        gvTasks.SetRowCellValue(Cell.RowHandle, Cell.Column, cellvalues[Index]);
                        Index += 1;
                    }
                    iErr = 0;
                }  
                if (colEditable)
                {
                    gvTasks.FocusedColumn.OptionsColumn.AllowEdit = true;
                }
                else
                {
                    gvTasks.FocusedColumn.OptionsColumn.AllowEdit = false;
                }
            }
            catch (Exception exp)
            {
                // Failures here are logged and not shown, and the finally block releases the value
                // buffer.
                oTools.ErrorLog(exp.ToString(), exp.Message, "pasteCell", this.Name, "WOrkBreakDown");
            }
            finally
            {
                cellvalues = null;
                oSecurity = null;
            }
        }


        /// <summary>
        /// With one row selected and a non-empty cellValue, this marks the focused column with an
        /// error naming its caption and sets the row's status to "O". With several rows selected it
        /// only sets iErr to 1, which pasteCell reports and then reverts. One row with an empty
        /// cellValue changes nothing.
        /// </summary>
        private void showError(int rowHandle)
        {
            try
            {
                if (gvTasks.SelectedRowsCount == 1)
                {
                    if (cellValue != string.Empty)
                    {
                        gvTasks.SetColumnError(gvTasks.FocusedColumn, "This value is not contained in " + gvTasks.FocusedColumn.Caption, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default);
                        gvTasks.GetDataRow(rowHandle)["ROW_STATUS"] = "O";
                    }
                }
                else
                {
                    iErr = 1;
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            }

        }

        /// <summary>
        /// Builds a lookup query from docOriginCode: "0" for customers, "1" for vendors (which also
        /// adds CITY and PHONE), "2" for other units and "3" for disciplines. Each query returns
        /// CODE and ORGIN_DESC, where ORGIN_DESC is the code followed by the name in parentheses;
        /// for example, code C01 with name Alpha gives "C01(Alpha)". The rows are loaded into the
        /// shared oDsOriginName. A GetData result other than 1 is reported in a message box.
        /// </summary>
        private void checkOriginName(string docOriginCode)
        {
            int iRow = -1;
            string sError = "";
            string[] sSQL = new string[1];

            try
            {
                //Get the origin name
                if (docOriginCode == "0")
                {
                    sSQL[0] = "*,SELECT  CUSTOMER_CODE AS CODE,CUSTOMER_CODE+'('+NAME+')' AS ORGIN_DESC  FROM  CUSTOMER_MSTR";
                }

                else if (docOriginCode == "1")
                {
                    sSQL[0] = "*,SELECT VENDOR_CODE AS CODE,VENDOR_CODE+'('+VENDOR_NAME+')' AS ORGIN_DESC,CITY,PHONE FROM  VENDOR_HDR_MST";
                }
                else if (docOriginCode == "2")
                {
                    sSQL[0] = "*,SELECT OTHER_UNIT_CODE AS CODE,OTHER_UNIT_CODE+'('+OTHER_UNIT_NAME+')' AS ORGIN_DESC FROM OTHUNIT_HDR_MSTR";
                }

                else if (docOriginCode == "3")
                {
                    sSQL[0] = "*,SELECT DISPLN_CODE AS CODE ,DISPLN_CODE+'('+DISPLN_NAME+')'AS ORGIN_DESC FROM DISCIPLINE_MSTR";
                }
                iRow = oTools.GetData(oTools.Native, sSQL, ref oDsOriginName, ref sError);
                if (iRow != 1) throw new Exception("Failed to obtain Origin names.");

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
            }

        }

    }
}
