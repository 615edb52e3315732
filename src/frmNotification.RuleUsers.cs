/*
 * Holds the notification form's helpers for choosing and removing notification recipients, built
 * on DevExpress grid selections and ADO.NET tables. GetSelectedRowsTSkGeno and GetSelectedRowsRule
 * turn the selection in gcTask or gcRule into one flat table, expanding group rows into matching
 * rows from oDsGenoNotify or oDsTaskDetails. SelectRuleNewUsers and DeleteRuleUsers call
 * GetSelectedRowsRule first and then edit the TASK_RULE_NOTIFICATION_DETAILS table of
 * oDsTaskDetails in place. Because AcceptChanges runs after each edit, every row stays in the
 * Unchanged state, and the ROW_STATUS column carries the change instead: "O" for a kept row, "A"
 * for one added here, "D" for one marked deleted. SelectUsers fills oDsNotify from the user picker
 * and stamps default values on its new rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Shared;
using System.Data;

namespace WorkBreakdown
{
    public partial class frmNotification : Form
    {
        /// <summary>
        /// Copies the selected rows of gcTask's focused view into one table in a new oDsSelected.
        /// oDsSelected is replaced before any check, so when there is no view, no data, no
        /// selection, or any exception (which is swallowed), the caller gets a DataSet with no
        /// tables.
        /// </summary>
        private void GetSelectedRowsTSkGeno(ref DataSet oDsSelected)
        {
            Int32 iRetVal = -1;
            GridView ogridView = gcTask.FocusedView as GridView;
            oDsSelected = new DataSet();
            DataTable dtSelected = null;
            Int32[] rowIndexCollection = null;

            try
            {
                if ((ogridView == null) || (ogridView.DataSource == null)) return;
                if (ogridView.IsEmpty) return;
                if (ogridView.SelectedRowsCount == 0) return;

                DataRow currentRow = ogridView.GetDataRow(ogridView.GetSelectedRows()[0]);
                // GetDataRow gives no row for a group row handle, so the IsGroupRow test lets a
                // selection that starts with a group row carry on; only a first handle that is
                // neither a data row nor a group row stops here.
                if (currentRow == null && !ogridView.IsGroupRow(ogridView.GetSelectedRows()[0])) return;
                rowIndexCollection = ogridView.GetSelectedRows();
                DataSet ds = new DataSet();
                dtSelected = new DataTable();
                if (ogridView.DataSource != null)
                {
                    // Clone copies only the columns of the grid's table, so dtSelected starts
                    // empty with a matching schema; the cast requires the DataSource to be a
                    // DataView, and any other type throws into the silent catch.
                    dtSelected = ((DataView)ogridView.DataSource).ToTable().Clone();
                }
                Int32 iGroupCount = -1;
                Int32 iRowHandle = -1;
                Int32 iChildHandle = -1;
                Int32 iChildCount = -1;
                string strnotificationType = string.Empty;
                string strLoginName = string.Empty;
                Int32 iGroupCode = 0;
                DataRow[] dr = null;

                for (int i = 0; i < rowIndexCollection.Length; i++)
                {
                    if (ogridView.IsGroupRow(rowIndexCollection[i]) == true)
                    {
                        iGroupCount = ogridView.GetChildRowCount(rowIndexCollection[i]);
                        for (int j = 0; j < iGroupCount; j++)
                        {
                            iRowHandle = ogridView.GetChildRowHandle(rowIndexCollection[i], j);
                            // This supports two levels of grouping: when a child of the selected
                            // group is itself a group, its own children are read as the data rows.
                            if (ogridView.IsGroupRow(iRowHandle) == true)
                            {
                                iChildCount = ogridView.GetChildRowCount(iRowHandle);
                                for (int k = 0; k < iChildCount; k++)
                                {
                                    iChildHandle = ogridView.GetChildRowHandle(iRowHandle, k);
                                    currentRow = ogridView.GetDataRow(iChildHandle);
                                    strnotificationType = currentRow["NOTIFICATION_EVENT_TYPE"].ToString();
                                    strLoginName = currentRow["LOGIN_NAME"].ToString();
                                    iGroupCode = oTools.ConvertToInt(currentRow["GROUP_CODE"].ToString());
                                    // The looked-up rows come from oDsGenoNotify.Tables[0], not
                                    // from the grid. ImportRow then copies their values into
                                    // dtSelected's columns that have the same names.
                                    dr = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE='" + strnotificationType + "' AND LOGIN_NAME ='" + strLoginName + "'");
                                    if (dr.Length != 0)
                                    {
                                        for (int l = 0; l < dr.Length; l++)
                                        {
                                            // The duplicate test checks the event type and login
                                            // pair, not the row, so at most one row per pair is
                                            // imported. For example, if dr holds two rows for the
                                            // same pair, dr[0] is imported, this Select then finds
                                            // it, and dr[1] is skipped.
                                            if (dtSelected.Select("NOTIFICATION_EVENT_TYPE='" +
                                              strnotificationType + "'  AND LOGIN_NAME ='" + strLoginName + "'").Length == 0)
                                                dtSelected.ImportRow(dr[l]);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Here the children are data rows. This loop reads every child of
                                // the selected group, and the duplicate tests below stop a key
                                // that has already been imported from being added again.
                                for (int l = 0; l < iGroupCount; l++)
                                {
                                    iRowHandle = ogridView.GetChildRowHandle(rowIndexCollection[i], l);
                                    currentRow = ogridView.GetDataRow(iRowHandle);
                                    strnotificationType = currentRow["NOTIFICATION_EVENT_TYPE"].ToString();
                                    strLoginName = currentRow["LOGIN_NAME"].ToString();
                                    iGroupCode = oTools.ConvertToInt(currentRow["GROUP_CODE"].ToString());
                                    // An empty LOGIN_NAME marks a recipient row that is keyed by
                                    // group rather than by user, so it is matched on GROUP_CODE.
                                    // The code is spliced unquoted, as a number.
                                    if (strLoginName == string.Empty)
                                    {
                                        dr = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE='" + strnotificationType + "' AND GROUP_CODE =" + iGroupCode);
                                        if (dr.Length != 0)
                                        {
                                            for (int m = 0; m < dr.Length; m++)
                                            {

                                                if (dtSelected.Select("NOTIFICATION_EVENT_TYPE='" +
                                                      strnotificationType + "'  AND GROUP_CODE = " + iGroupCode).Length == 0)
                                                    dtSelected.ImportRow(dr[m]);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        dr = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE='" + strnotificationType + "' AND LOGIN_NAME ='" + strLoginName + "'");
                                        if (dr.Length != 0)
                                        {
                                            for (int m = 0; m < dr.Length; m++)
                                            {

                                                if (dtSelected.Select("NOTIFICATION_EVENT_TYPE='" +
                                                      strnotificationType + "'  AND LOGIN_NAME ='" + strLoginName + "'").Length == 0)
                                                    dtSelected.ImportRow(dr[m]);
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A plain selected data row is copied from the grid as it is, with no
                        // duplicate test.
                        dtSelected.ImportRow(ogridView.GetDataRow(rowIndexCollection[i]));
                    }
                }
                // AcceptChanges leaves the imported rows Unchanged, and the caller receives a copy
                // of the table rather than dtSelected itself.
                dtSelected.AcceptChanges();
                oDsSelected.Tables.Add(dtSelected.Copy());
            }
            catch (Exception err)
            {
            }
        }
        /// <summary>
        /// Turns the selection in gcRule's focused view into one table in a new oDsSelected, in the
        /// same way as GetSelectedRowsTSkGeno, but it expands group rows through oDsTaskDetails'
        /// TASK_RULE_NOTIFICATION_DETAILS. When nothing is selected, or on any swallowed exception,
        /// oDsSelected has no tables, and DeleteRuleUsers relies on indexing Tables[0].
        /// </summary>
        private void GetSelectedRowsRule(ref DataSet oDsSelected)
        {
            Int32 iRetVal = -1;
            GridView ogridView = gcRule.FocusedView as GridView;
            oDsSelected = new DataSet();
            DataTable dtSelected = null;
            Int32[] rowIndexCollection = null;

            try
            {
                if ((ogridView == null) || (ogridView.DataSource == null)) return;
                if (ogridView.IsEmpty) return;
                if (ogridView.SelectedRowsCount == 0) return;

                DataRow currentRow = ogridView.GetDataRow(ogridView.GetSelectedRows()[0]);
                if (currentRow == null && !ogridView.IsGroupRow(ogridView.GetSelectedRows()[0])) return;

                rowIndexCollection = ogridView.GetSelectedRows();
                DataSet ds = new DataSet();
                dtSelected = new DataTable();
                if (ogridView.DataSource != null)
                {
                    dtSelected = ((DataView)ogridView.DataSource).ToTable().Clone();
                }
                Int32 iRuleGrpCount = -1;
                Int32 iRowHandle = -1;
                Int32 iChildHandle = -1;
                Int32 iChildCount = -1;
                string strnotificationType = string.Empty;
                string strLoginName = string.Empty;
                Int32 iRuleID = -1;
                Int32 iRuleSetID = -1;
                DataRow[] dr = null;

                for (int i = 0; i < rowIndexCollection.Length; i++)
                {
                    if (ogridView.IsGroupRow(rowIndexCollection[i]) == true)
                    {
                        iRuleGrpCount = ogridView.GetChildRowCount(rowIndexCollection[i]);
                        for (int j = 0; j < iRuleGrpCount; j++)
                        {
                            iRowHandle = ogridView.GetChildRowHandle(rowIndexCollection[i], j);
                            if (ogridView.IsGroupRow(iRowHandle) == true)
                            {
                                iChildCount = ogridView.GetChildRowCount(iRowHandle);
                                for (int k = 0; k < iChildCount; k++)
                                {
                                    iChildHandle = ogridView.GetChildRowHandle(iRowHandle, k);
                                    currentRow = ogridView.GetDataRow(iChildHandle);
                                    strnotificationType = currentRow["NOTIFICATION_EVENT_TYPE"].ToString();
                                    iRuleID = oTools.ConvertToInt(currentRow["RULE_ID"].ToString());
                                    iRuleSetID = oTools.ConvertToInt(currentRow["RULE_SET_ID"].ToString());
                                    // The filter has no login, so a grouped rule event expands to
                                    // every recipient row stored for that rule, rule set and event
                                    // type.
                                    dr = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("RULE_ID = " + iRuleID + " AND RULE_SET_ID = " + iRuleSetID + " AND NOTIFICATION_EVENT_TYPE='" + strnotificationType + "' ");
                                    if (dr.Length != 0)
                                    {
                                        for (int l = 0; l < dr.Length; l++)
                                        {
                                            // The duplicate key includes each matched row's
                                            // LOGIN_NAME, so each recipient is imported once. For
                                            // example, rule 5, set 1, type '2' with logins a and b
                                            // yields two rows, and a second visit to the same
                                            // children imports nothing.
                                            if (dtSelected.Select("RULE_ID = " + iRuleID + " AND RULE_SET_ID = " + iRuleSetID + " AND NOTIFICATION_EVENT_TYPE='" +
                                              strnotificationType + "'  AND LOGIN_NAME ='" + dr[l]["LOGIN_NAME"].ToString() + "'").Length == 0)
                                                dtSelected.ImportRow(dr[l]);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Children here are data rows. strLoginName is read, but the
                                // lookup and duplicate test go by the rule keys and each matched
                                // row's own login.
                                for (int l = 0; l < iRuleGrpCount; l++)
                                {
                                    iRowHandle = ogridView.GetChildRowHandle(rowIndexCollection[i], l);
                                    currentRow = ogridView.GetDataRow(iRowHandle);
                                    strnotificationType = currentRow["NOTIFICATION_EVENT_TYPE"].ToString();
                                    strLoginName = currentRow["LOGIN_NAME"].ToString();
                                    iRuleID = oTools.ConvertToInt(currentRow["RULE_ID"].ToString());
                                    iRuleSetID = oTools.ConvertToInt(currentRow["RULE_SET_ID"].ToString());
                                    dr = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("RULE_ID = " + iRuleID + " AND RULE_SET_ID = " + iRuleSetID + " AND NOTIFICATION_EVENT_TYPE='" + strnotificationType + "'");
                                    if (dr.Length != 0)
                                    {
                                        for (int m = 0; m < dr.Length; m++)
                                        {
                                            if (dtSelected.Select("RULE_ID = " + iRuleID + " AND RULE_SET_ID = " + iRuleSetID + " AND NOTIFICATION_EVENT_TYPE='" +
                                              strnotificationType + "'  AND LOGIN_NAME ='" + dr[m]["LOGIN_NAME"].ToString() + "'").Length == 0)
                                                dtSelected.ImportRow(dr[m]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A directly selected recipient row is copied with no duplicate test.
                        // SelectRuleNewUsers and DeleteRuleUsers then use its rule keys, and its
                        // login for deletes.
                        dtSelected.ImportRow(ogridView.GetDataRow(rowIndexCollection[i]));
                    }
                }
                dtSelected.AcceptChanges();
                oDsSelected.Tables.Add(dtSelected.Copy());
            }
            catch (Exception err)
            {
            }
        }
        /// <summary>
        /// Lets the user pick people and adds each one to every rule event selected in gcRule. Each
        /// new recipient row is written into oDsTaskDetails, and any exception ends the method
        /// with a message to the user.
        /// </summary>
        private void SelectRuleNewUsers()
        {
            Int32 iRetVal = -1;
            string sErrMsg = string.Empty;
            DataRow drNewRow = null;
            // Results from any earlier picker call are discarded; Get_SelectUsers fills this
            // DataSet by reference.
            oDsNotify = new DataSet();

            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Search.CommomSearch oCS = new Search.CommomSearch(ref oTools);
                Shared.Enumerators.ObjectType objObjectType = Shared.Enumerators.ObjectType.WBS;
                DataSet dsSelected = new DataSet();

                // A return value other than 1 with an empty error message does not stop the
                // method, which goes on with whatever oDsNotify holds.
                iRetVal = oCS.Get_SelectUsers(iTASK_ID[0], iOrder_ID, objObjectType, false, ref oDsNotify, ref sErrMsg);
                if (iRetVal != 1)
                  if (sErrMsg.Trim().Length > 0) throw new Exception(sErrMsg);
                // The rule selection is read after the picker closes. With no selected rule rows,
                // no recipient table is changed.
                GetSelectedRowsRule(ref dsSelected);
                if (dsSelected != null && dsSelected.Tables.Count > 0
                    && dsSelected.Tables[0].Rows.Count > 0)
                {
                    // Every picked user is paired with every selected rule row. For example, 2
                    // users and 3 rule rows give 6 checks and at most 6 new rows.
                    for (int i = 0; i < oDsNotify.Tables[0].Rows.Count; i++)
                    {
                        for (int j = 0; j < dsSelected.Tables[0].Rows.Count; j++)
                        {
                            // The existence test ignores ROW_STATUS, so a user whose row is marked
                            // 'D' counts as present here. Such a user is not added as 'A' but is
                            // handled by the restore block below. The event type is spliced
                            // without quotes.
                            DataRow[] drCtrlLogin = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("RULE_ID = " + dsSelected.Tables[0].Rows[j]["RULE_ID"] + "AND RULE_SET_ID = "
                                   + dsSelected.Tables[0].Rows[j]["RULE_SET_ID"] + " AND NOTIFICATION_EVENT_TYPE = " + dsSelected.Tables[0].Rows[j]["NOTIFICATION_EVENT_TYPE"] + " AND LOGIN_NAME = '" + oDsNotify.Tables[0].Rows[i]["LOGIN_NAME"] + "'");
                            if (drCtrlLogin != null && drCtrlLogin.Length == 0)
                            {
                                drNewRow = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].NewRow();
                                drNewRow["TASK_ID"] = dsSelected.Tables[0].Rows[j]["TASK_ID"];
                                drNewRow["NOTIFICATION_EVENT_TYPE"] = dsSelected.Tables[0].Rows[j]["NOTIFICATION_EVENT_TYPE"];
                                drNewRow["TASK_NAME"] = dsSelected.Tables[0].Rows[j]["TASK_NAME"];
                                drNewRow["RULE_ID"] = dsSelected.Tables[0].Rows[j]["RULE_ID"];
                                drNewRow["RULE_DESCRIPTION"] = dsSelected.Tables[0].Rows[j]["RULE_DESCRIPTION"];
                                drNewRow["RULE_SET_ID"] = dsSelected.Tables[0].Rows[j]["RULE_SET_ID"];
                                drNewRow["RULE_SET_NAME"] = dsSelected.Tables[0].Rows[j]["RULE_SET_NAME"];
                                // Before the real recipient is added, one row with a null
                                // LOGIN_NAME for the same rule event is removed. DeleteRuleUsers
                                // adds such rows when an event has no live recipient, and only the
                                // first match is removed.
                                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count > 0)
                                {
                                    DataRow[] drGetNullUser = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("LOGIN_NAME IS NULL AND RULE_ID = " + dsSelected.Tables[0].Rows[j]["RULE_ID"] + " AND RULE_SET_ID = "
                                     + dsSelected.Tables[0].Rows[j]["RULE_SET_ID"] + "AND NOTIFICATION_EVENT_TYPE = " + dsSelected.Tables[0].Rows[j]["NOTIFICATION_EVENT_TYPE"]);
                                    if (drGetNullUser != null && drGetNullUser.Length != 0)
                                    {
                                        oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Remove(drGetNullUser[0]);
                                    }
                                }
                                drNewRow["LOGIN_NAME"] = oDsNotify.Tables[0].Rows[i]["LOGIN_NAME"];
                                drNewRow["ON_EVENT"] = 0;
                                drNewRow["AFTER_EVENT"] = 0.000000;
                                // BEFORE_EVENT and ON_DELAY_EVENT are set only for event types "0"
                                // and "2"; for other types those columns keep their default.
                                if (dsSelected.Tables[0].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || dsSelected.Tables[0].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                {
                                    drNewRow["BEFORE_EVENT"] = 0.000000;
                                    drNewRow["ON_DELAY_EVENT"] = 0;
                                }
                                // 'A' marks a row created in this session. DeleteRuleUsers removes
                                // 'A' rows outright instead of marking them.
                                drNewRow["ROW_STATUS"] = "A";
                                oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Add(drNewRow);
                                // Calling AcceptChanges after each add keeps every row Unchanged,
                                // so ROW_STATUS is the only record of what was added or deleted.
                                oDsTaskDetails.AcceptChanges();

                            }
                            // Looks for the same user's row on this rule event that
                            // DeleteRuleUsers marked 'D', so the user can be restored.
                            DataRow[] dr = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("ROW_STATUS = 'D' AND RULE_ID = " + dsSelected.Tables[0].Rows[j]["RULE_ID"] + "AND RULE_SET_ID = "
                                    + dsSelected.Tables[0].Rows[j]["RULE_SET_ID"] + " AND NOTIFICATION_EVENT_TYPE = " + dsSelected.Tables[0].Rows[j]["NOTIFICATION_EVENT_TYPE"] + " AND LOGIN_NAME = '" + oDsNotify.Tables[0].Rows[i]["LOGIN_NAME"] + "'");
                            if (dr != null && dr.Length != 0)
                            {
                                drNewRow = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].NewRow();
                                drNewRow["TASK_ID"] = dsSelected.Tables[0].Rows[j]["TASK_ID"];
                                // The new row keeps the deleted row's NOTIFICATION_ID, and the row
                                // with that id is removed. Trace: user u had an 'O' row with id 40
                                // on rule 5/set 1/type 2, and a delete made it 'D'. Picking u
                                // again skips the 'A' block, because the 'D' row matches, and this
                                // block replaces it with a new 'O' row with id 40.
                                drNewRow["NOTIFICATION_ID"] = dr[0]["NOTIFICATION_ID"];
                                DataRow[] drDel = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("NOTIFICATION_ID = " + dr[0]["NOTIFICATION_ID"]);
                                if (drDel != null && drDel.Length != 0)
                                    oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Remove(drDel[0]);
                                drNewRow["NOTIFICATION_EVENT_TYPE"] = dsSelected.Tables[0].Rows[j]["NOTIFICATION_EVENT_TYPE"];
                                drNewRow["TASK_NAME"] = dsSelected.Tables[0].Rows[j]["TASK_NAME"];
                                drNewRow["RULE_ID"] = dsSelected.Tables[0].Rows[j]["RULE_ID"];
                                drNewRow["RULE_DESCRIPTION"] = dsSelected.Tables[0].Rows[j]["RULE_DESCRIPTION"];
                                drNewRow["RULE_SET_ID"] = dsSelected.Tables[0].Rows[j]["RULE_SET_ID"];
                                drNewRow["RULE_SET_NAME"] = dsSelected.Tables[0].Rows[j]["RULE_SET_NAME"];
                                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count > 0)
                                {
                                    DataRow[] drGetNullUser = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("LOGIN_NAME IS NULL AND RULE_ID = " + dsSelected.Tables[0].Rows[j]["RULE_ID"] + " AND RULE_SET_ID = "
                                         + dsSelected.Tables[0].Rows[j]["RULE_SET_ID"] + "AND NOTIFICATION_EVENT_TYPE = " + dsSelected.Tables[0].Rows[j]["NOTIFICATION_EVENT_TYPE"]);
                                    if (drGetNullUser != null && drGetNullUser.Length != 0)
                                    {
                                        oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Remove(drGetNullUser[0]);
                                    }
                                }
                                drNewRow["LOGIN_NAME"] = oDsNotify.Tables[0].Rows[i]["LOGIN_NAME"];
                                drNewRow["ON_EVENT"] = 0;
                                drNewRow["AFTER_EVENT"] = 0.000000;
                                if (dsSelected.Tables[0].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || dsSelected.Tables[0].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                {
                                    drNewRow["BEFORE_EVENT"] = 0.000000;
                                    drNewRow["ON_DELAY_EVENT"] = 0;
                                }
                                // A restored row gets 'O' again, so a later delete marks it 'D'
                                // instead of removing it.
                                drNewRow["ROW_STATUS"] = "O";
                                oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Add(drNewRow);
                                oDsTaskDetails.AcceptChanges();
                            }

                        }
                    }
                    oDsTaskDetails.AcceptChanges();
                }

            }
            catch (Exception exp)
            {
                // The error is shown to the user and then logged; a failure while logging is
                // ignored.
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Removes the selected recipients from TASK_RULE_NOTIFICATION_DETAILS. It then makes sure
        /// every rule in RULE_DETAILS still has a live row for event types 2 and 3, adding
        /// null-login rows where needed. Any exception ends the method silently.
        /// </summary>
        private void DeleteRuleUsers()
        {
            DataSet dsSelected = new DataSet();
            DataRow drNewRow = null;
            DataRow[] dr = null;
            try
            {
                GetSelectedRowsRule(ref dsSelected);
                // If GetSelectedRowsRule returned a DataSet with no table, Tables[0] throws and
                // the silent catch ends the method, so the placeholder pass below does not run
                // either.
                for (int i = 0; i < dsSelected.Tables[0].Rows.Count; i++)
                {
                    // The login is passed through oTools.CompileSQL before quoting. Only the first
                    // matching row, dr[0], is acted on.
                    dr = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("RULE_ID = " + dsSelected.Tables[0].Rows[i]["RULE_ID"] + "AND RULE_SET_ID = "
                        + dsSelected.Tables[0].Rows[i]["RULE_SET_ID"] + " AND NOTIFICATION_EVENT_TYPE =  " + dsSelected.Tables[0].Rows[i]["NOTIFICATION_EVENT_TYPE"] + " AND LOGIN_NAME =  '" + oTools.CompileSQL(dsSelected.Tables[0].Rows[i]["LOGIN_NAME"].ToString()) + "'");
                    if (dr != null && dr.Length != 0)
                    {
                        // A stored 'O' row is kept but marked 'D', which lets SelectRuleNewUsers
                        // restore it. An 'A' row exists only in this session and is removed. Rows
                        // with any other status are left as they are.
                        if (dr[0]["ROW_STATUS"].ToString() == "O")
                            dr[0]["ROW_STATUS"] = "D";
                        else if (dr[0]["ROW_STATUS"].ToString() == "A")
                            oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Remove(dr[0]);
                    }
                }
                oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].AcceptChanges();
                // The placeholder pass walks every rule in RULE_DETAILS, not just the selected
                // ones.
                for (int j = 0; j < oDsTaskDetails.Tables["RULE_DETAILS"].Rows.Count; j++)
                {
                    // Only rows not marked 'D' count. For example, if the only type 2 recipient of
                    // rule 5/set 1 was just marked 'D', the count is 0 and a null-login type 2 row
                    // is added.
                    if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select(
                        "ROW_STATUS <> 'D' AND RULE_ID = " + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_ID"] + " AND RULE_SET_ID = "
                        + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_SET_ID"] + " AND NOTIFICATION_EVENT_TYPE = 2").Length == 0)
                    {
                        drNewRow = null;
                        drNewRow = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].NewRow();
                        drNewRow["NOTIFICATION_EVENT_TYPE"] = 2;
                        drNewRow["RULE_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_ID"];
                        drNewRow["RULE_DESCRIPTION"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_DESCRIPTION"];
                        drNewRow["RULE_SET_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_SET_ID"];
                        drNewRow["RULE_SET_NAME"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_SET_NAME"];
                        drNewRow["ROW_STATUS"] = "O";
                        drNewRow["ON_EVENT"] = 0;
                        // The type 2 placeholder gets ON_DELAY_EVENT 0, while the type 3
                        // placeholder below gets DBNull.
                        drNewRow["ON_DELAY_EVENT"] = 0;
                        oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Add(drNewRow);
                        oDsTaskDetails.AcceptChanges();
                    }
                    if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select(
                        "ROW_STATUS <> 'D' AND RULE_ID = " + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_ID"] + " AND RULE_SET_ID = "
                        + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_SET_ID"] + " AND NOTIFICATION_EVENT_TYPE = 3").Length == 0)
                    {
                        drNewRow = null;
                        drNewRow = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].NewRow();
                        drNewRow["NOTIFICATION_EVENT_TYPE"] = 3;
                        drNewRow["RULE_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_ID"];
                        drNewRow["RULE_DESCRIPTION"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_DESCRIPTION"];
                        drNewRow["RULE_SET_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_SET_ID"];
                        drNewRow["RULE_SET_NAME"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[j]["RULE_SET_NAME"];
                        drNewRow["ROW_STATUS"] = "O";
                        drNewRow["ON_EVENT"] = 0;
                        drNewRow["ON_DELAY_EVENT"] = System.DBNull.Value;
                        oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Add(drNewRow);
                        oDsTaskDetails.AcceptChanges();
                    }
                }
                // The filter hides 'D' rows from views bound to the table's DefaultView, but the
                // rows stay in the table.
                oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
            }
            catch (Exception exp)
            {
            }
        }

        /// <summary>
        /// Opens the user picker, fills oDsNotify, and gives default values to newly added rows for
        /// the first task in iTASK_ID. Errors are shown and logged, and the finally block always
        /// clears the status message and the wait cursor.
        /// </summary>
        private void SelectUsers()
        {
            Int32 iRetVal = -1;
            string sErrMsg = "";

            try
            {

                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Search.CommomSearch oCS = new Search.CommomSearch(ref oTools);
                bool cbIncludeGroupUsers = false;

                // This overload fills oDsNotify by reference, and oDsNotify is not reset first. As
                // in SelectRuleNewUsers, a non-1 result with an empty message goes on.
                iRetVal = oCS.Get_SelectUsers(ref oDsNotify, ref sErrMsg, cbIncludeGroupUsers, null);
                if (iRetVal != 1)
                    if (sErrMsg.Trim().Length > 0) throw new Exception(sErrMsg);

                if (oDsNotify != null && oDsNotify.Tables.Count != 0 && oDsNotify.Tables[0].Rows.Count != 0)
                {
                    // Dropping the primary key removes its uniqueness rule from the table's key
                    // columns.
                    if (oDsNotify.Tables[0].PrimaryKey != null)
                        oDsNotify.Tables[0].PrimaryKey = null;

                    string sCurDate = string.Empty;
                    // The date is fetched once, before any row is edited, so a failure here leaves
                    // every row unchanged.
                    iRetVal = oWFTools.GetDate(ref sCurDate, ref sErrMsg);
                    if (iRetVal != 1) throw new Exception(sErrMsg);

                    foreach (DataRow dRow in oDsNotify.Tables[0].Rows)
                    {
                        // Only 'A' rows without a task are stamped. A DBNull TASK_ID gives "" from
                        // ToString and so counts as empty. Rows with any other status or an
                        // existing task are left alone.
                        if (dRow["ROW_STATUS"].ToString() == "A" && (dRow["TASK_ID"].ToString() == "" || dRow["TASK_ID"].ToString() == null))
                        {
                            dRow["TASK_ID"] = iTASK_ID[0];
                            dRow["ON_START"] = 0;
                            dRow["ON_COMPLETION"] = 0;
                            dRow["ON_DELAY"] = 0;
                            dRow["HOURS_BEFORE_FORECASTED_START"] = 0;
                            dRow["HOURS_BEFORE_FORECASTED_FINISH"] = 0;
                            dRow["HOURS_AFTER_START"] = 0;
                            dRow["HOURS_AFTER_FINISH"] = 0;
                            dRow["LAST_EDITED_BY"] = oTools.LoginName;
                            dRow["LAST_EDITED_ON"] = sCurDate;
                            // AcceptChanges runs after each stamped row, so these edits leave the
                            // rows Unchanged, with ROW_STATUS still 'A'.
                            oDsNotify.AcceptChanges();
                        }


                    }
                    // The filter hides rows marked 'D' from views bound to the DefaultView without
                    // removing them.
                    oDsNotify.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                // Runs on success and on error, clearing the status message shown at the start and
                // restoring the default cursor.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

        }
    }
}
