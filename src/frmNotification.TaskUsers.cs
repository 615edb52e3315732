/*
 * Edits in-memory notification recipient lists for the task grid gcTask. Two add paths put picked
 * users into either the first table of oDsGenoNotify or the TASK_NOTIFICATION_DETAILS table of
 * oDsTaskDetails, and two delete paths take the selected recipients back out. Every edit ends with
 * AcceptChanges, so pending state is carried in a ROW_STATUS column instead of DataRowState. On
 * delete, "A" rows are dropped, "O" rows are flagged "D" and hidden through the table's
 * DefaultView.RowFilter. A flagged row becomes an "O" row again, with its old id, when the same
 * user is added back. GetSelectedRowsTSk turns the task grid selection, group rows included, into
 * the table of detail rows that DeleteTskUsers works on.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Search;
using Utilities;
using System.Collections.Generic;
using System.Linq;
using WMsg;
using System.Xml.Serialization;

namespace WorkBreakdown
{
    public partial class frmNotification : System.Windows.Forms.Form
    {
        #region Select Users Genealogy
        /// <summary>
        /// Adds users picked through CommomSearch to oDsGenoNotify, once for every pair of a picked
        /// user and a row selected in the focused view of gcTask. For each pair it inserts a new
        /// "A" row when no row yet has that event type and login. When a flagged "D" row exists for
        /// the pair, it replaces that row with an "O" row under the same NOTIFICATION_GENO_ID.
        /// </summary>
        private void SelectTskNewUsersGenealogy()
        {
            int iRow;
            string sMessageCode = string.Empty;
            System.Data.DataRow dSet = null;
            // oDsNotify is replaced on every call, so only the users picked in this call are
            // added.
            oDsNotify = new System.Data.DataSet();
            
            try
            {
                oTools.Msg(MsgManager.GetMessage("M_16939"));
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
               
                CommomSearch oCommomSearch = new CommomSearch(ref oTools);
                Shared.Enumerators.ObjectType objType = Shared.Enumerators.ObjectType.mUser;

                // This overload fills oDsNotify, and the loops below read LOGIN_NAME and USER_NAME
                // from its first table.
                iRow = oCommomSearch.Get_SelectUsers(ref oDsNotify, ref sMessageCode, false, null);

                // A result other than 1 stops the method only when a message code came back, and
                // the exception goes straight to the catch. With an empty code the method goes on,
                // and an oDsNotify without tables then fails at Tables[0] and ends in the same
                // catch.
                if (iRow != 1)
                {
                    if (sMessageCode.Trim().Length > 0)
                        throw (new System.Exception(sMessageCode));
                }
                DevExpress.XtraGrid.Views.Grid.GridView oSelectedGrid = (DevExpress.XtraGrid.Views.Grid.GridView)gcTask.FocusedView;
                // With no focused view or an empty selection, the picked users are dropped and
                // nothing changes.
                if (oSelectedGrid == null) return;

                if (oSelectedGrid.SelectedRowsCount <= 0) return;

                oSelectedGrid = (DevExpress.XtraGrid.Views.Grid.GridView)gcTask.FocusedView;

                DataSet oDsSelected = new DataSet();

                DocumentTools oDocTools = new DocumentTools(ref oTools);

                // Fills oDsSelected from the grid selection. Only its first table and its
                // NOTIFICATION_EVENT_TYPE column are read below.
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects(oSelectedGrid, "NOTIFICATION_EVENT_TYPE", ref oDsSelected, "");

                if (oDsSelected != null && oDsSelected.Tables.Count > 0 && oDsSelected.Tables[0].Rows.Count > 0)
                {
                    // Example: two picked users and three selected rows give six pairs, and each
                    // pair is checked against the table on its own.
                    for (int iUser = 0; iUser < oDsNotify.Tables[0].Rows.Count; iUser++)
                    {
                        for (int iSelectRoww = 0; iSelectRoww < oDsSelected.Tables[0].Rows.Count; iSelectRoww++)
                        {

                            // Any row with this event type and login counts here, whatever its
                            // ROW_STATUS. A flagged "D" row therefore skips the insert branch and
                            // is handled by the revive branch further down.
                            DataRow[] dataRows = oDsGenoNotify.Tables[0].Select(" NOTIFICATION_EVENT_TYPE = " + oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"] + " AND LOGIN_NAME = '" + oDsNotify.Tables[0].Rows[iUser]["LOGIN_NAME"] + "'");

                            if (dataRows != null && dataRows.Length == 0)
                            {
                                dSet = oDsGenoNotify.Tables[0].NewRow();
                                
                                dSet["NOTIFICATION_EVENT_TYPE"] = oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"];

                                if (oDsGenoNotify != null && oDsGenoNotify.Tables.Count > 0 && oDsGenoNotify.Tables[0].Rows.Count > 0)
                                {
                                    // The row with no login and no group for this event type is
                                    // the placeholder that DeleteTskGenoUsers adds. It is dropped
                                    // once a real recipient exists, and only the first match is
                                    // removed.
                                    DataRow[] drTask = oDsGenoNotify.Tables[0].Select("LOGIN_NAME IS NULL AND GROUP_CODE IS NULL AND NOTIFICATION_EVENT_TYPE = " + oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"]);

                                    if (drTask != null && drTask.Length != 0)
                                    {
                                        oDsGenoNotify.Tables[0].Rows.Remove(drTask[0]);
                                    }
                                }

                                dSet["LOGIN_NAME"] = oDsNotify.Tables[0].Rows[iUser]["LOGIN_NAME"];
                                dSet["USER_NAME"] = oDsNotify.Tables[0].Rows[iUser]["USER_NAME"];
                                // USER_OR_USERGROUP repeats the login, and
                                // USER_OR_GROUP_IDENTIFIER 1 marks a user row. DeleteTskGenoUsers
                                // matches identifier 1 rows by LOGIN_NAME and identifier 0 rows by
                                // GROUP_CODE.
                                dSet["USER_OR_USERGROUP"] = oDsNotify.Tables[0].Rows[iUser]["LOGIN_NAME"];

                                dSet["USER_OR_GROUP_IDENTIFIER"] = 1;
                                
                                dSet["ON_EVENT"] = 0;
                                dSet["AFTER_EVENT"] = 0.0;

                                // Only event types 0 and 2 get BEFORE_EVENT and ON_DELAY_EVENT
                                // set. For types 1 and 3 these columns keep the new row's
                                // defaults, in line with the delete path's placeholders, which
                                // hold a null ON_DELAY_EVENT for those types.
                                if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                {
                                    dSet["BEFORE_EVENT"] = 0.0;
                                    dSet["ON_DELAY_EVENT"] = 0;
                                }
                                // The delete path removes "A" rows outright instead of flagging
                                // them.
                                dSet["ROW_STATUS"] = "A";

                                oDsGenoNotify.Tables[0].Rows.Add(dSet);
                                // AcceptChanges after each add resets RowState to Unchanged, so
                                // ROW_STATUS is the only record of what changed.
                                oDsGenoNotify.AcceptChanges();

                                //Open Groups
                                if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "0") gvTask.ExpandGroupRow(-4);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "1") gvTask.ExpandGroupRow(-2);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "2") gvTask.ExpandGroupRow(-3);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "3") gvTask.ExpandGroupRow(-1);

                            }

                            // Revive branch: a flagged "D" row for this event type and login is
                            // replaced by a fresh row that carries the same NOTIFICATION_GENO_ID.
                            // Right after an insert above, this finds nothing, because the new row
                            // has status "A".
                            DataRow[] drDelete = oDsGenoNotify.Tables[0].Select("ROW_STATUS = 'D' AND NOTIFICATION_EVENT_TYPE = " + oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"] + " AND LOGIN_NAME = '" + oDsNotify.Tables[0].Rows[iUser]["LOGIN_NAME"] + "'");

                            if (drDelete != null && drDelete.Length != 0)
                            {
                                dSet = oDsGenoNotify.Tables[0].NewRow();

                                // The id is copied first, so the revived row keeps the identity of
                                // the flagged row it replaces.
                                dSet["NOTIFICATION_GENO_ID"] = drDelete[0]["NOTIFICATION_GENO_ID"];

                                // The lookup by id runs before the new row is added, so the row
                                // removed here is the flagged row found above.
                                DataRow[] drTask = oDsGenoNotify.Tables[0].Select("NOTIFICATION_GENO_ID = " + drDelete[0]["NOTIFICATION_GENO_ID"]);
                                if (drTask != null && drTask.Length != 0) oDsGenoNotify.Tables[0].Rows.Remove(drTask[0]);

                                dSet["NOTIFICATION_EVENT_TYPE"] = oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"];

                                if (oDsGenoNotify != null && oDsGenoNotify.Tables.Count > 0 && oDsGenoNotify.Tables[0].Rows.Count > 0)
                                {
                                    // The placeholder is checked again because deleting the last
                                    // recipient of an event type adds one. Reviving that recipient
                                    // must then take the placeholder back out.
                                    DataRow[] drTask1 = oDsGenoNotify.Tables[0].Select("LOGIN_NAME IS NULL AND GROUP_CODE IS NULL AND NOTIFICATION_EVENT_TYPE = " + oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"]);

                                    if (drTask1 != null && drTask1.Length != 0)
                                    {
                                        oDsGenoNotify.Tables[0].Rows.Remove(drTask1[0]);
                                    }
                                }

                                dSet["LOGIN_NAME"] = oDsNotify.Tables[0].Rows[iUser]["LOGIN_NAME"];
                                dSet["USER_NAME"] = oDsNotify.Tables[0].Rows[iUser]["USER_NAME"];
                                dSet["USER_OR_USERGROUP"] = oDsNotify.Tables[0].Rows[iUser]["LOGIN_NAME"];

                                dSet["USER_OR_GROUP_IDENTIFIER"] = 1;

                                dSet["ON_EVENT"] = 0;
                                dSet["AFTER_EVENT"] = 0.0;

                                if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                {
                                    dSet["BEFORE_EVENT"] = 0.0;
                                    dSet["ON_DELAY_EVENT"] = 0;
                                }
                                // "O" puts the revived row in the same state as one that was never
                                // deleted, so a later delete flags it again instead of removing
                                // it.
                                dSet["ROW_STATUS"] = "O";

                                oDsGenoNotify.Tables[0].Rows.Add(dSet);
                                oDsGenoNotify.AcceptChanges();

                                //Open Groups
                                if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "0") gvTask.ExpandGroupRow(-4);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "1") gvTask.ExpandGroupRow(-2);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "2") gvTask.ExpandGroupRow(-3);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "3") gvTask.ExpandGroupRow(-1);
                            }
                        }                      
                    }
                    oDsGenoNotify.AcceptChanges();
                }
            }
            catch (System.Exception ex_genNewUser)
            {
                // Any exception ends the method here, and rows added for earlier pairs stay in the
                // table.
                return;
            }
        }
        #endregion Select Users Genealogy

        #region Select Users
        /// <summary>
        /// Runs the same add and revive steps as SelectTskNewUsersGenealogy, but on the
        /// TASK_NOTIFICATION_DETAILS table of oDsTaskDetails. Rows here carry TASK_ID from the
        /// selected grid row and only LOGIN_NAME for the user, with no user name or user/group
        /// identifier. A flagged row is revived under its NOTIFICATION_ID.
        /// </summary>
        private void SelectTskNewUsers()
        {
            int iRow;
            string sMessageCode = string.Empty;
            System.Data.DataRow dSet = null;
            oDsNotify = new System.Data.DataSet();
            
            try
            {
                oTools.Msg(MsgManager.GetMessage("M_16939"));
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
               
                CommomSearch oCommomSearch = new CommomSearch(ref oTools);
                Shared.Enumerators.ObjectType objType = Shared.Enumerators.ObjectType.mUser;

                // This overload passes the first entry of iTASK_ID, iOrder_ID and the user object
                // type, and fills oDsNotify as in the other add path.
                iRow = oCommomSearch.Get_SelectUsers(iTASK_ID[0], iOrder_ID, objType, false, ref oDsNotify, ref sMessageCode);

                if (iRow != 1)
                {
                    if (sMessageCode.Trim().Length > 0)
                        throw (new System.Exception(sMessageCode));
                }
                DevExpress.XtraGrid.Views.Grid.GridView oSelectedGrid = (DevExpress.XtraGrid.Views.Grid.GridView)gcTask.FocusedView;
                if (oSelectedGrid == null) return;

                if (oSelectedGrid.SelectedRowsCount <= 0) return;

                oSelectedGrid = (DevExpress.XtraGrid.Views.Grid.GridView)gcTask.FocusedView;

                DataSet oDsSelected = new DataSet();

                DocumentTools oDocTools = new DocumentTools(ref oTools);

                oDocTools.GetGridsSelectedObjectsAndGroupedObjects(oSelectedGrid, "NOTIFICATION_EVENT_TYPE", ref oDsSelected, "");

                if (oDsSelected != null && oDsSelected.Tables.Count > 0 && oDsSelected.Tables[0].Rows.Count > 0)
                {
                    for (int iUser = 0; iUser < oDsNotify.Tables[0].Rows.Count; iUser++)
                    {
                        for (int iSelectRoww = 0; iSelectRoww < oDsSelected.Tables[0].Rows.Count; iSelectRoww++)
                        {


                            // A flagged "D" row counts as existing here, which sends a returning
                            // user to the revive branch below instead of a second insert.
                            DataRow[] dataRows = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select(" NOTIFICATION_EVENT_TYPE = " + oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"] + " AND LOGIN_NAME = '" + oDsNotify.Tables[0].Rows[iUser]["LOGIN_NAME"] + "'");

                            if (dataRows != null && dataRows.Length == 0)
                            {
                                dSet = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();
                                // TASK_ID is copied from the selected grid row, so the first table
                                // of oDsSelected must carry that column.
                                dSet["TASK_ID"] = oDsSelected.Tables[0].Rows[iSelectRoww]["TASK_ID"];
                                dSet["NOTIFICATION_EVENT_TYPE"] = oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"];

                                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Count > 0)
                                {
                                    // Here the placeholder is the row with neither TASK_ID nor
                                    // LOGIN_NAME for the event type, which is how DeleteTskUsers
                                    // builds it.
                                    DataRow[] drTask = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("TASK_ID IS NULL AND LOGIN_NAME IS NULL AND NOTIFICATION_EVENT_TYPE = " + oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"]);

                                    if (drTask != null && drTask.Length != 0)
                                    {
                                        oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Remove(drTask[0]);
                                    }
                                }

                                dSet["LOGIN_NAME"] = oDsNotify.Tables[0].Rows[iUser]["LOGIN_NAME"];

                                dSet["ON_EVENT"] = 0;
                                dSet["AFTER_EVENT"] = 0.0;

                                if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                {
                                    dSet["BEFORE_EVENT"] = 0.0;
                                    dSet["ON_DELAY_EVENT"] = 0;
                                }
                                dSet["ROW_STATUS"] = "A";

                                oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(dSet);
                                
                                // AcceptChanges keeps RowState at Unchanged, so only ROW_STATUS
                                // tells new, kept and flagged rows apart.
                                oDsTaskDetails.AcceptChanges();

                                //Open Groups
                                if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "0") gvTask.ExpandGroupRow(-4);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "1") gvTask.ExpandGroupRow(-2);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "2") gvTask.ExpandGroupRow(-3);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "3") gvTask.ExpandGroupRow(-1);

                            }

                            // Brings back a row that DeleteTskUsers flagged "D" for this event
                            // type and login.
                            DataRow[] drDelete = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("ROW_STATUS = 'D' AND NOTIFICATION_EVENT_TYPE = " + oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"] + " AND LOGIN_NAME = '" + oDsNotify.Tables[0].Rows[iUser]["LOGIN_NAME"] + "'");

                            if (drDelete != null && drDelete.Length != 0)
                            {
                                dSet = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();
                                dSet["TASK_ID"] = oDsSelected.Tables[0].Rows[iSelectRoww]["TASK_ID"];

                                // NOTIFICATION_ID is carried over, so the revived row keeps the id
                                // of the flagged row.
                                dSet["NOTIFICATION_ID"] = drDelete[0]["NOTIFICATION_ID"];

                                // The row with this id is removed before the add, which leaves one
                                // row per id once the new "O" row takes its place.
                                DataRow[] drTask = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_ID = " + drDelete[0]["NOTIFICATION_ID"]);
                                if (drTask != null && drTask.Length != 0) oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Remove(drTask[0]);

                                dSet["NOTIFICATION_EVENT_TYPE"] = oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"];

                                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Count > 0)
                                {
                                    // As in the insert branch, the placeholder that DeleteTskUsers
                                    // may have added after the flagging is taken out again.
                                    DataRow[] drTask1 = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("TASK_ID IS NULL AND LOGIN_NAME IS NULL AND NOTIFICATION_EVENT_TYPE = " + oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"]);

                                    if (drTask1 != null && drTask1.Length != 0)
                                    {
                                        oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Remove(drTask1[0]);
                                    }
                                }
                                dSet["LOGIN_NAME"] = oDsNotify.Tables[0].Rows[iUser]["LOGIN_NAME"];
                                dSet["ON_EVENT"] = 0;
                                dSet["AFTER_EVENT"] = 0.0;

                                if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                {
                                    dSet["BEFORE_EVENT"] = 0.0;
                                    dSet["ON_DELAY_EVENT"] = 0;
                                }
                                dSet["ROW_STATUS"] = "O";

                                oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(dSet);

                                oDsTaskDetails.AcceptChanges();

                                //Open Groups
                                if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "0") gvTask.ExpandGroupRow(-4);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "1") gvTask.ExpandGroupRow(-2);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "2") gvTask.ExpandGroupRow(-3);

                                else if (oDsSelected.Tables[0].Rows[iSelectRoww]["NOTIFICATION_EVENT_TYPE"].ToString() == "3") gvTask.ExpandGroupRow(-1);
                            }
                        }                      
                    }
                    oDsTaskDetails.AcceptChanges();
                }
            }
            catch (System.Exception ex_newUser)
            {
                // Any exception, including the one raised for a search message code, ends the
                // method here. Rows handled before the failure stay in the table.
                return;
            }
        }
        #endregion Select Users

        #region Delete task for users

        /// <summary>
        /// Takes the recipients selected in the task grid out of TASK_NOTIFICATION_DETAILS. It then
        /// makes sure each event type 0 to 3 still has a visible row, and hides flagged rows
        /// through the default view. The selection comes from GetSelectedRowsTSk, whose first table
        /// must have NOTIFICATION_EVENT_TYPE and LOGIN_NAME columns.
        /// </summary>
        private void DeleteTskUsers()
        {
            DataSet oDsSelected = new System.Data.DataSet();
            DataRow dSet = null;

            try
            {
                this.GetSelectedRowsTSk(ref oDsSelected);

                // When GetSelectedRowsTSk returned early, oDsSelected has no tables. Tables[0]
                // then throws, and the catch leaves the data untouched.
                for (int iRow = 0; iRow < oDsSelected.Tables[0].Rows.Count; iRow++)
                {
                    System.Data.DataRow[] dataRows = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE =  " + oDsSelected.Tables[0].Rows[iRow]["NOTIFICATION_EVENT_TYPE"] + " AND LOGIN_NAME =  '" + oTools.CompileSQL(oDsSelected.Tables[0].Rows[iRow]["LOGIN_NAME"].ToString()) + "'");

                    if (dataRows != null && dataRows.Length != 0)
                    {
                        // Every matching row is handled here, whereas DeleteTskGenoUsers acts on
                        // only the first match.
                        for (int jRow = 0; jRow < dataRows.Length; jRow++)
                        {
                            // An "O" row stays in the table flagged "D", so the add path can later
                            // revive it under its NOTIFICATION_ID. An "A" row is removed outright,
                            // and any other status is left as it is.
                            if (dataRows[jRow]["ROW_STATUS"].ToString() == "O")
                                dataRows[jRow]["ROW_STATUS"] = "D";
                            else if (dataRows[jRow]["ROW_STATUS"].ToString() == "A")
                                oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Remove(dataRows[jRow]);
                        }
                    }
                }
                oDsTaskDetails.AcceptChanges();

                // After the removals, an event type whose only rows are "D" rows would show
                // nothing. A placeholder with no TASK_ID and no LOGIN_NAME is added for it, the
                // kind of row the add path removes again. Example: deleting the only type 0
                // recipient leaves just a "D" row, so a type 0 placeholder is added.
                DataRow[] drTask = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE = 0 AND ROW_STATUS <> 'D'");

                if (drTask != null && drTask.Length == 0)
                {
                    dSet = null;
                    dSet = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();

                    dSet["NOTIFICATION_EVENT_TYPE"] = 0;

                    dSet["ROW_STATUS"] = "O";
                    dSet["ON_EVENT"] = 0;
                    // Types 0 and 2 get ON_DELAY_EVENT 0, while types 1 and 3 below get null. This
                    // mirrors the add path, which sets ON_DELAY_EVENT only for types 0 and 2.
                    dSet["ON_DELAY_EVENT"] = 0;

                    oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(dSet);
                    oDsTaskDetails.AcceptChanges();
                }

                drTask = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE = 1 AND ROW_STATUS <> 'D'");

                if (drTask != null && drTask.Length == 0)
                {
                    dSet = null;
                    dSet = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();

                    dSet["NOTIFICATION_EVENT_TYPE"] = 1;

                    dSet["ROW_STATUS"] = "O";
                    dSet["ON_EVENT"] = 0;
                    dSet["ON_DELAY_EVENT"] = DBNull.Value;

                    oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(dSet);
                    oDsTaskDetails.AcceptChanges();
                }

                drTask = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE = 2 AND ROW_STATUS <> 'D'");

                if (drTask != null && drTask.Length == 0)
                {
                    dSet = null;
                    dSet = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();

                    dSet["NOTIFICATION_EVENT_TYPE"] = 2;

                    dSet["ROW_STATUS"] = "O";
                    dSet["ON_EVENT"] = 0;
                    dSet["ON_DELAY_EVENT"] = 0;

                    oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(dSet);
                    oDsTaskDetails.AcceptChanges();
                }

                drTask = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE = 3 AND ROW_STATUS <> 'D'");

                if (drTask != null && drTask.Length == 0)
                {
                    dSet = null;
                    dSet = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();

                    dSet["NOTIFICATION_EVENT_TYPE"] = 3;

                    dSet["ROW_STATUS"] = "O";
                    dSet["ON_EVENT"] = 0;
                    dSet["ON_DELAY_EVENT"] = DBNull.Value;

                    oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(dSet);
                    oDsTaskDetails.AcceptChanges();
                }

                // Hides flagged rows from anything bound to the default view while keeping them in
                // the table, where the add path can still find them.
                oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
            }
            catch (System.Exception ex_delUser)
            {
                // Any exception ends the method here. Changes made before it, including an
                // AcceptChanges already run, are not undone.
                return;
            }
        }


        #endregion Delete users


        #region Delete task for UserGeno
        /// <summary>
        /// Delete path for oDsGenoNotify, using the same flag-or-remove rule and the same
        /// placeholder refill as DeleteTskUsers. Selected rows come from GetSelectedRowsTSkGeno and
        /// are split by USER_OR_GROUP_IDENTIFIER: "1" rows are matched by LOGIN_NAME and "0" rows
        /// by GROUP_CODE. Rows with any other value are skipped.
        /// </summary>
        private void DeleteTskGenoUsers()
        {
            DataSet oDsSelected = new System.Data.DataSet();
            DataRow dSet = null;

            try
            {
                this.GetSelectedRowsTSkGeno(ref oDsSelected);

                for (int iRow = 0; iRow < oDsSelected.Tables[0].Rows.Count; iRow++)
                {
                    if (oDsSelected.Tables[0].Rows[iRow]["USER_OR_GROUP_IDENTIFIER"].ToString() == "1")
                    {
                        System.Data.DataRow[] dataRows = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE =  " + oDsSelected.Tables[0].Rows[iRow]["NOTIFICATION_EVENT_TYPE"] + " AND LOGIN_NAME =  '" + oTools.CompileSQL(oDsSelected.Tables[0].Rows[iRow]["LOGIN_NAME"].ToString()) + "'");

                        if (dataRows != null && dataRows.Length != 0)
                        {
                            // Only the first matching row is flagged or removed.
                            if (dataRows[0]["ROW_STATUS"].ToString() == "O")
                                dataRows[0]["ROW_STATUS"] = "D";
                            else if (dataRows[0]["ROW_STATUS"].ToString() == "A")
                                oDsGenoNotify.Tables[0].Rows.Remove(dataRows[0]);
                        }
                    }
                    else if (oDsSelected.Tables[0].Rows[iRow]["USER_OR_GROUP_IDENTIFIER"].ToString() == "0")
                    {
                        // Group rows are matched on GROUP_CODE instead of a login, and again only
                        // the first match is changed.
                        System.Data.DataRow[] dataRows = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE =  " + oDsSelected.Tables[0].Rows[iRow]["NOTIFICATION_EVENT_TYPE"] + " AND GROUP_CODE =  " + oDsSelected.Tables[0].Rows[iRow]["GROUP_CODE"]);

                        if (dataRows != null && dataRows.Length != 0)
                        {
                            if (dataRows[0]["ROW_STATUS"].ToString() == "O")
                                dataRows[0]["ROW_STATUS"] = "D";
                            else if (dataRows[0]["ROW_STATUS"].ToString() == "A")
                                oDsGenoNotify.Tables[0].Rows.Remove(dataRows[0]);
                        }
                    }
                }

                oDsGenoNotify.AcceptChanges();

                // Placeholders here have no LOGIN_NAME and no GROUP_CODE, which is what the add
                // path's placeholder lookup looks for.
                DataRow[] drTask = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE = 0 AND ROW_STATUS <> 'D'");

                if (drTask != null && drTask.Length == 0)
                {
                    dSet = null;
                    dSet = oDsGenoNotify.Tables[0].NewRow();

                    dSet["NOTIFICATION_EVENT_TYPE"] = 0;

                    dSet["ROW_STATUS"] = "O";
                    dSet["ON_EVENT"] = 0;
                    dSet["ON_DELAY_EVENT"] = 0;

                    oDsGenoNotify.Tables[0].Rows.Add(dSet);
                    oDsGenoNotify.AcceptChanges();
                }

                drTask = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE = 1 AND ROW_STATUS <> 'D'");

                if (drTask != null && drTask.Length == 0)
                {
                    dSet = null;
                    dSet = oDsGenoNotify.Tables[0].NewRow();

                    dSet["NOTIFICATION_EVENT_TYPE"] = 1;

                    dSet["ROW_STATUS"] = "O";
                    dSet["ON_EVENT"] = 0;
                    dSet["ON_DELAY_EVENT"] = DBNull.Value;

                    oDsGenoNotify.Tables[0].Rows.Add(dSet);
                    oDsGenoNotify.AcceptChanges();
                }

                drTask = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE = 2 AND ROW_STATUS <> 'D'");

                if (drTask != null && drTask.Length == 0)
                {
                    dSet = null;
                    dSet = oDsGenoNotify.Tables[0].NewRow();

                    dSet["NOTIFICATION_EVENT_TYPE"] = 2;

                    dSet["ROW_STATUS"] = "O";
                    dSet["ON_EVENT"] = 0;
                    dSet["ON_DELAY_EVENT"] = 0;

                    oDsGenoNotify.Tables[0].Rows.Add(dSet);
                    oDsGenoNotify.AcceptChanges();
                }

                drTask = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE = 3 AND ROW_STATUS <> 'D'");

                if (drTask != null && drTask.Length == 0)
                {
                    dSet = null;
                    dSet = oDsGenoNotify.Tables[0].NewRow();

                    dSet["NOTIFICATION_EVENT_TYPE"] = 3;

                    dSet["ROW_STATUS"] = "O";
                    dSet["ON_EVENT"] = 0;
                    dSet["ON_DELAY_EVENT"] = DBNull.Value;

                    oDsGenoNotify.Tables[0].Rows.Add(dSet);
                    oDsGenoNotify.AcceptChanges();
                }

                // Flagged rows stay in the table for a later revive but drop out of the default
                // view.
                oDsGenoNotify.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
            }
            catch (System.Exception ex_genDelUser)
            {
                return;
            }
        }


        #endregion Delete users

        #region Select task
        /// <summary>
        /// Builds in oDsSelected one table, shaped like the focused view's DataView, that holds the
        /// rows behind the current selection. Plain selected rows are imported from the grid. For a
        /// selected group row, each child is visited. A nested group is walked one level further,
        /// and a data child leads to a look-up of the group's data rows by event type and login in
        /// TASK_NOTIFICATION_DETAILS. Any early return or exception leaves oDsSelected as a new
        /// DataSet with no tables.
        /// </summary>
        private void GetSelectedRowsTSk(ref DataSet oDsSelected)
        {
            int iIndex = -1;
            DevExpress.XtraGrid.Views.Grid.GridView gvSource = gcTask.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

            // oDsSelected is replaced before any check, so a caller never sees an earlier
            // selection.
            oDsSelected = new System.Data.DataSet();
            System.Data.DataTable dtTaskMemberDetail = null;
            int[] iRowIndexes = null;
            try
            {
                if (gvSource == null || gvSource.DataSource == null) return;

                if (gvSource.IsEmpty) return;

                if (gvSource.SelectedRowsCount == 0) return;

                // Only the first selected row is checked for data. A group row gives null here but
                // goes on, so its child rows are taken below.
                System.Data.DataRow dSelectedRow = gvSource.GetDataRow(gvSource.GetSelectedRows()[0]);

                if (dSelectedRow == null && !gvSource.IsGroupRow(gvSource.GetSelectedRows()[0])) return;

                iRowIndexes = gvSource.GetSelectedRows();

                DataSet xmlSet = new DataSet();

                dtTaskMemberDetail = new System.Data.DataTable();

                if (gvSource.DataSource != null)
                {
                    // ToTable().Clone() copies only the columns, giving an empty table shaped like
                    // the grid's data. The cast expects the view to be bound to a DataView.
                    dtTaskMemberDetail = ((System.Data.DataView)gvSource.DataSource).ToTable().Clone();
                }

                int iRows = -1;
                int iChildRows = -1;
                int iChildRows1 = -1;
                int iParent1 = -1;

                string iNotify_Type = string.Empty;
                string iLogin_Name = string.Empty;

                System.Data.DataRow[] drSelect = null;

                for (int dsRow = 0; dsRow < iRowIndexes.Length; dsRow++)
                {
                    if (gvSource.IsGroupRow(iRowIndexes[dsRow]))
                    {
                        iRows = gvSource.GetChildRowCount(iRowIndexes[dsRow]);
                        for (int iRow = 0; iRow < iRows; iRow++)
                        {
                            iIndex = gvSource.GetChildRowHandle(iRowIndexes[dsRow], iRow);

                            // A nested group is walked one level further. A group nested deeper
                            // than that gives a null data row, and reading a column from it ends
                            // the method through the catch.
                            if (gvSource.IsGroupRow(iIndex))
                            {

                                iChildRows1 = gvSource.GetChildRowCount(iIndex);
                                for (int iChildRow1 = 0; iChildRow1 < iChildRows1; iChildRow1++)
                                {
                                    iParent1 = gvSource.GetChildRowHandle(iIndex, iChildRow1);
                                    dSelectedRow = gvSource.GetDataRow(iParent1);
                                    iNotify_Type = dSelectedRow["NOTIFICATION_EVENT_TYPE"].ToString();
                                    iLogin_Name = dSelectedRow["LOGIN_NAME"].ToString();

                                    // The rows come from TASK_NOTIFICATION_DETAILS rather than
                                    // from the grid row. The check against dtTaskMemberDetail
                                    // keeps at most one row per event type and login. Example: if
                                    // two detail rows share type 1 and login x, the first is
                                    // imported and the second is skipped, because the first now
                                    // matches.
                                    drSelect = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE='" + iNotify_Type + "' AND LOGIN_NAME ='" + iLogin_Name + "'");
                                    if (drSelect.Length != 0)
                                    {
                                        for (int iField = 0; iField < drSelect.Length; iField++)
                                        {
                                            if (dtTaskMemberDetail.Select("NOTIFICATION_EVENT_TYPE='" + iNotify_Type + "'  AND LOGIN_NAME ='" + iLogin_Name + "'").Length == 0)
                                                dtTaskMemberDetail.ImportRow(drSelect[iField]);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // A data child makes this loop visit every child of the group.
                                // Visits for the group's other children then import nothing new
                                // because of the duplicate check.
                                for (int iRow1 = 0; iRow1 < iRows; iRow1++)
                                {
                                    iIndex = gvSource.GetChildRowHandle(iRowIndexes[dsRow], iRow1);
                                    dSelectedRow = gvSource.GetDataRow(iIndex);
                                    iNotify_Type = dSelectedRow["NOTIFICATION_EVENT_TYPE"].ToString();
                                    iLogin_Name = dSelectedRow["LOGIN_NAME"].ToString();

                                    drSelect = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE='" + iNotify_Type + "' AND LOGIN_NAME ='" + iLogin_Name + "'");
                                    if (drSelect.Length != 0)
                                    {
                                        for (int iField = 0; iField < drSelect.Length; iField++)
                                        {
                                            if (dtTaskMemberDetail.Select("NOTIFICATION_EVENT_TYPE='" + iNotify_Type + "'  AND LOGIN_NAME ='" + iLogin_Name + "'").Length == 0)
                                                dtTaskMemberDetail.ImportRow(drSelect[iField]);
                                        }
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // A directly selected data row is imported from the grid row itself, with
                        // no look-up in TASK_NOTIFICATION_DETAILS and no duplicate check.
                        dtTaskMemberDetail.ImportRow(gvSource.GetDataRow(iRowIndexes[dsRow]));
                    }
                }
                dtTaskMemberDetail.AcceptChanges();
                // Copy() hands back an independent copy of the table built here, added as the only
                // table of oDsSelected.
                oDsSelected.Tables.Add(dtTaskMemberDetail.Copy());
            }
            catch (System.Exception ex_selRows)
            {
                return;
            }
        }
        #endregion Select task
    }
}
