/*
 * Drives the task grid and tree of the work breakdown form through four actions. They pick the
 * editor and edit rights for the focused custom characteristic cell, send selected tasks to bulk
 * numbering, open automatic task initiation, and flush workflow for selected tasks. Every method
 * reads the current selection from the tree list xtlTasks or from the grid grdTasks/gvTasks,
 * chosen by iActiveView (0 for tree, 1 for grid) or by which control is visible. They share form
 * state such as oTools for data access, messages and logging, and the permission flags and ids
 * held on the form. Numbering and initiation first run SM_CheckSecurity and list any denied rows
 * through ShowErrorDetails before opening their dialogs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using WSecurity;
using Shared;
using Task = System.Threading.Tasks.Task;

namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, IWBS
    {
        #region CustomCharacteristics

        /// <summary>
        /// Sets the editor and edit rights of the focused column for the focused row. It finds the
        /// column's definition in oDsCustum.Tables[1] by the row's Geno_Key (as OBJ_TYPE_ID) and
        /// the column's FieldName. A definition picks a shared repository item by LOV_TYPE first
        /// and DATA_TYPE second. Without a definition, only "gcChar" columns are handled. Nothing
        /// happens unless oDsCustum has a first table with at least one row. Any exception,
        /// including Convert.ToInt32 on an empty or non-numeric value, is logged and reported with
        /// message M_1649.
        /// </summary>
        private void ShowCustomCharacteristics()
        {
            System.Data.DataTable dtCustmLoV = new System.Data.DataTable();
            // Stays -1 when the row's Geno_Key is empty, so the lookup then filters on
            // OBJ_TYPE_ID=-1.
            int iOBJ_TYPE_ID = -1;
            string strCClassName = string.Empty;
            string strFieldName = string.Empty;
            string strName = string.Empty;
            System.Data.DataRow[] CustomPropertyRow = null;
            int bObsolete = 0;

            try
            {
                if (oDsCustum != null)
                {
                    if (oDsCustum.Tables.Count > 0)
                    {
                        if (oDsCustum.Tables[0].Rows.Count > 0)
                        {
                            // Copies the schema and rows of the focused view's DataView, clears
                            // the rows and imports only the focused row, so Rows[0] below is the
                            // focused record. The cast requires the focused view's DataSource to
                            // be a DataView.
                            dtCustmLoV = ((System.Data.DataView)grdTasks.FocusedView.DataSource).ToTable();
                            dtCustmLoV.Rows.Clear();
                            dtCustmLoV.ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).FocusedRowHandle));
                            // Stops when no row was imported, so the Rows[0] reads below always
                            // have a row to read.
                            if (dtCustmLoV == null || dtCustmLoV.Rows.Count == 0) return;
                            if (dtCustmLoV.Rows[0]["Geno_Key"].ToString() != string.Empty)
                            {
                                iOBJ_TYPE_ID = Convert.ToInt32(dtCustmLoV.Rows[0]["Geno_Key"].ToString());
                            }
                            gvTasks.RefreshData();

                            // Without a focused column there is no field to look up, and the
                            // method ends here.
                            if (gvTasks.FocusedColumn != null)
                            {
                                #region Get column id
                                strCClassName = gvTasks.FocusedColumn.Caption;
                                // FieldName is the key for the definition lookup and for the
                                // Columns indexer. Name is used only for the "gcChar" test further
                                // down.
                                strFieldName = gvTasks.FocusedColumn.FieldName;
                                strName = gvTasks.FocusedColumn.Name;

                                // Builds a DataTable filter expression. For example, Geno_Key 12
                                // and field CHAR_5 give "OBJ_TYPE_ID=12 and FIELD_NAME='CHAR_5'".
                                // Only the first match is used below.
                                CustomPropertyRow = oDsCustum.Tables[1].Select("OBJ_TYPE_ID=" + iOBJ_TYPE_ID + " and FIELD_NAME='" + strFieldName + "'");
                                #endregion
                                // A row with STATUS 4 locks every column except the ten listed
                                // fields, then returns before any editor is assigned. The listed
                                // fields keep whatever AllowEdit they already had. An empty STATUS
                                // makes Convert.ToInt32 throw, which ends in the catch block.
                                if (Convert.ToInt32(gvTasks.GetDataRow(gvTasks.FocusedRowHandle)["STATUS"].ToString()) == 4)
                                {
                                    if (strFieldName != "TASK_NAME" && strFieldName != "TASK_CODE" && strFieldName != "CONTRIBUTION_TO_PROJECT" && strFieldName != "AREA_DESCRIPTION" && strFieldName != "IS_MILESTONE" && strFieldName != "PRIORITY" && strFieldName != "ORIGIN_NAME" && strFieldName != "DOC_ORG_DESC" && strFieldName != "GROUP_DESC" && strFieldName != "GROUP_CODE") gvTasks.Columns[strFieldName].OptionsColumn.AllowEdit = false;
                                    return;
                                }
                                if (CustomPropertyRow != null && CustomPropertyRow.Length > 0)
                                {
                                    #region Obsolete
                                    // An empty IS_OBSOLETE, or any value other than 1, leaves
                                    // bObsolete at 0 and the column stays editable.
                                    if (CustomPropertyRow[0]["IS_OBSOLETE"].ToString() != string.Empty)
                                    {
                                        if (Convert.ToInt32(CustomPropertyRow[0]["IS_OBSOLETE"].ToString()) == 1)
                                        {
                                            bObsolete = 1;
                                        }
                                    }
                                    #endregion

                                    #region LOV Text

                                    // LOV_TYPE 1 uses the plain list combo. Because the next check
                                    // is an else if, a LOV_TYPE 1 field skips the DATA_TYPE
                                    // branches and keeps the combo set here.
                                    if (Convert.ToInt32(CustomPropertyRow[0]["LOV_TYPE"].ToString()) == 1)
                                    {
                                        // The four repository items are shared across columns, and
                                        // the no-definition branch below can set them all
                                        // ReadOnly. Clearing ReadOnly here undoes that before the
                                        // item is attached to this column.
                                        ribLoVcombo.ReadOnly = false;
                                        gvTasks.Columns[strFieldName].ColumnEdit = (DevExpress.XtraEditors.Repository.RepositoryItem)ribLoVcombo;
                                        if (CustomPropertyRow[0]["CLASS_ID"].ToString() != string.Empty)
                                        {
                                            // Class and characteristic ids are kept in form
                                            // fields. An empty value leaves the previous column's
                                            // id in place rather than resetting it.
                                            iCurClassId = Convert.ToInt32(CustomPropertyRow[0]["CLASS_ID"].ToString());
                                        }
                                        if (CustomPropertyRow[0]["CHAR_ID"].ToString() != string.Empty)
                                        {
                                            icurCharId = Convert.ToInt32(CustomPropertyRow[0]["CHAR_ID"].ToString());
                                        }
                                    }
                                    #endregion
                                    #region Wrench button

                                    else if (Convert.ToInt32(CustomPropertyRow[0]["LOV_TYPE"].ToString()) == 2)
                                    {
                                        // LOV_TYPE 2 gets the wrench combo instead of the plain
                                        // one and stores the same two ids. A LOV_TYPE that is
                                        // neither 1 nor 2 falls through to the DATA_TYPE checks.
                                        ribWrenchLoVcombo.ReadOnly = false;
                                        gvTasks.Columns[strFieldName].ColumnEdit = (DevExpress.XtraEditors.Repository.RepositoryItem)ribWrenchLoVcombo;
                                        if (CustomPropertyRow[0]["CLASS_ID"].ToString() != string.Empty)
                                        {
                                            iCurClassId = Convert.ToInt32(CustomPropertyRow[0]["CLASS_ID"].ToString());
                                        }
                                        if (CustomPropertyRow[0]["CHAR_ID"].ToString() != string.Empty)
                                        {
                                            icurCharId = Convert.ToInt32(CustomPropertyRow[0]["CHAR_ID"].ToString());
                                        }
                                    }
                                    #endregion
                                    #region Numeric
                                    else if (Convert.ToInt32(CustomPropertyRow[0]["DATA_TYPE"].ToString()) == 0)
                                    {
                                        // DATA_TYPE 0 and DATA_TYPE 2 both use the numeric text
                                        // editor. Any DATA_TYPE other than 0, 2 or 3 leaves the
                                        // column's current ColumnEdit untouched, though edit
                                        // rights are still set below.
                                        riNumericText.ReadOnly = false;
                                        gvTasks.Columns[strFieldName].ColumnEdit = (DevExpress.XtraEditors.Repository.RepositoryItem)riNumericText;
                                    }
                                    #endregion
                                    #region Percentage
                                    else if (Convert.ToInt32(CustomPropertyRow[0]["DATA_TYPE"].ToString()) == 2)
                                    {
                                        riNumericText.ReadOnly = false;
                                        gvTasks.Columns[strFieldName].ColumnEdit = (DevExpress.XtraEditors.Repository.RepositoryItem)riNumericText;
                                    }
                                    #endregion
                                    #region Date
                                    else if (Convert.ToInt32(CustomPropertyRow[0]["DATA_TYPE"].ToString()) == 3)
                                    {
                                        // DATA_TYPE 3 gets the date editor.
                                        riCustomDate.ReadOnly = false;
                                        gvTasks.Columns[strFieldName].ColumnEdit = (DevExpress.XtraEditors.Repository.RepositoryItem)riCustomDate;
                                    }

                                    #endregion

                                    // An obsolete definition still receives its editor but is made
                                    // read-only. Every other definition is made editable here,
                                    // subject to the "Not Applicable" check at the end.
                                    if (bObsolete == 1)
                                    {
                                        gvTasks.Columns[strFieldName].OptionsColumn.AllowEdit = false;
                                    }
                                    #region Allow edit
                                    else
                                    {
                                        gvTasks.Columns[strFieldName].OptionsColumn.AllowEdit = true;
                                    }
                                    #endregion
                                }
                                #region Disble if row is not custom charecteristics
                                else
                                {
                                    // Columns without a definition are only touched when their
                                    // Name contains "gcChar". Other standard columns keep their
                                    // current settings.
                                    if (strName.Contains("gcChar"))
                                    {
                                        // Unless both iActiveView and iAdvancedView are 1, all
                                        // four shared editors become read-only and the column is
                                        // locked. Because the items are shared, this also affects
                                        // other columns using them until a definition branch above
                                        // clears ReadOnly again.
                                        if (iActiveView != 1 || iAdvancedView != 1)
                                        {
                                            ribWrenchLoVcombo.ReadOnly = true;
                                            ribLoVcombo.ReadOnly = true;
                                            riCustomDate.ReadOnly = true;
                                            riNumericText.ReadOnly = true;
                                            gvTasks.Columns[strFieldName].OptionsColumn.AllowEdit = false;
                                        }
                                        else
                                        {
                                            gvTasks.Columns[strFieldName].OptionsColumn.AllowEdit = true;
                                        }
                                    }
                                }
                                #endregion

                                // Final override for the grid in advanced view. A cell whose value
                                // reads "Not Applicable" is locked even when a branch above has
                                // just set AllowEdit to true.
                                if (iActiveView == 1 && iAdvancedView == 1)
                                {
                                    if (gvTasks.FocusedValue != null)
                                    {
                                        if (gvTasks.FocusedValue.ToString() == "Not Applicable") gvTasks.Columns[strFieldName].OptionsColumn.AllowEdit = false;
                                    }
                                }
                            }

                        }
                    }
                }

            }
            catch (Exception err)
            {
                try
                {
                    // A failure while logging is swallowed, so the user still sees the message
                    // below.
                    oTools.ErrorLog(err.ToString(), err.Message, "CustomCharacteristics", this.Name, "Document");
                }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1649"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion
        #region 06-JUN-2009 Gen Nos
        /// <summary>
        /// Gathers the selected tasks and keeps those whose STATUS is neither 3 nor 4. It then
        /// drops any task that has a WBS_OBJECTS row with OBJECT_TYPE 0 and LINK_TYPE 0, and checks
        /// per-task edit security and the form's bEdit_Wbs_Permission. A copy of the remaining rows
        /// goes to the bulk numbering dialog. When that dialog reports iUpdatedValues 1, the view
        /// is refreshed and one GenNumbers log entry is written per kept task.
        /// </summary>
        private void GenerateNumberforTask()
        {
            int iReturnVal = -1;
            string[] sSQL = new string[2];
            string sMessage = string.Empty;
            System.Data.DataSet dsSelectedTasks = new System.Data.DataSet();
            System.Data.DataSet dsTasks = new System.Data.DataSet();
            System.Data.DataSet dsTaskSecurityvalidate = null;
            // The status text and wait cursor are set before the try, so the finally block resets
            // them on every exit path.
            oTools.Msg("Reading task details");
            Cursor.Current = Cursors.WaitCursor;
            int[] selectedRows = new int[100];
            System.Data.DataTable dtTaskDetails = new System.Data.DataTable();
            int iUpdatedValues = 0;
            WBSFunctions oWbsFuncs = new WBSFunctions(ref oTools);
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            System.Data.DataSet dsSecData = null;
            bool bEdit_Wbs_Permission = false;
            string sTaskIDCheckList = string.Empty;
            try
            {
                try
                {
                    System.Data.DataTable dtSelectedTasks = null;
                    System.Data.DataRow[] rows;
                    ////Copy selected tasks
                    if (iActiveView == 0)//TreeView
                    {
                        // In tree view, the schema comes from the first selected node's data
                        // source, so an empty selection throws and is logged. Each node's Id is
                        // used as the row index into a fresh ToTable copy of that source.
                        dtSelectedTasks = ((System.Data.DataView)xtlTasks.Selection[0].TreeList.DataSource).ToTable().Clone();
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in xtlTasks.Selection)
                            dtSelectedTasks.ImportRow(((System.Data.DataView)item.TreeList.DataSource).ToTable().Rows[item.Id]);
                    }
                    else if (iActiveView == 1)//GridView
                    {
                        // In grid view, the schema comes from grdTasks.DataSource, but the rows
                        // come from the focused view's selected row handles.
                        dtSelectedTasks = ((System.Data.DataView)grdTasks.DataSource).ToTable().Clone();
                        selectedRows = ((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetSelectedRows();
                        for (int i = 0; i < selectedRows.Length; i++)
                            dtSelectedTasks.ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetDataRow(selectedRows[i]));
                    }


                    // Any other iActiveView value leaves the table null, and the method returns
                    // with nothing shown.
                    if (dtSelectedTasks == null || dtSelectedTasks.Rows.Count == 0) return;

                    try
                    {
                        // An empty table with the selection's schema becomes
                        // dsSelectedTasks.Tables[0], so the later Merge has a matching target
                        // table. Any failure here is ignored.
                        System.Data.DataTable Newdt = new System.Data.DataTable();
                        Newdt = dtSelectedTasks.Clone();
                        dsSelectedTasks.Tables.Add(Newdt);
                        dsSelectedTasks.AcceptChanges();
                    }
                    catch { }
                    ////Select Deleted And ClosedTask 
                    rows = dtSelectedTasks.Select("STATUS <> 3 AND STATUS <> 4 ");//For Closed Task
                    if (rows.Length != 0)
                    {
                        foreach (System.Data.DataRow dr in rows) // Search all DataRows
                        {
                            int iCheckTaskId;
                            // A TASK_ID that is not an integer is skipped. The rest are joined
                            // with commas, for example "101,102,103".
                            if (!int.TryParse(dr["TASK_ID"].ToString(), out iCheckTaskId)) continue;
                            if (sTaskIDCheckList == string.Empty)
                                sTaskIDCheckList = iCheckTaskId.ToString();
                            else
                                sTaskIDCheckList = sTaskIDCheckList + "," + iCheckTaskId.ToString();
                        }

                        sSQL = new string[1];
                        // Asks for the selected tasks that have a WBS_OBJECTS row with OBJECT_TYPE
                        // 0 and LINK_TYPE 0. The string array is the command list that
                        // oTools.GetData expects.
                        sSQL[0] = "*," + "SELECT DISTINCT TASK_ID " +
                                          "FROM WBS_OBJECTS " +
                                          "WHERE TASK_ID IN(" + sTaskIDCheckList + ")" +
                                          "  AND OBJECT_TYPE = " + 0 + " AND LINK_TYPE = 0 ";

                        iReturnVal = oTools.GetData(oTools.Native, sSQL, ref dsTasks, ref sMessage);
                        // GetData returns 1 on success. Any other value shows the returned message
                        // and stops before any dialog opens.
                        if (iReturnVal != 1)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        // The id list is reused to hold the ids the query returned.
                        sTaskIDCheckList = string.Empty;
                        if (dsTasks != null && dsTasks.Tables.Count > 0 && dsTasks.Tables[0].Rows.Count > 0)//Task Exists
                        {
                            foreach (System.Data.DataRow dr in dsTasks.Tables[0].Rows) // Search all DataRows
                            {
                                if (sTaskIDCheckList == string.Empty)
                                    sTaskIDCheckList = dr["TASK_ID"].ToString();
                                else
                                    sTaskIDCheckList = sTaskIDCheckList + "," + dr["TASK_ID"].ToString();
                            }
                        }
                        // Removes the returned ids from the candidates. For example, selected 101,
                        // 102 and 103 with 102 returned leave 101 and 103. With no ids returned,
                        // every task whose STATUS is neither 3 nor 4 stays. These rows are also
                        // the ones logged after numbering.
                        if (sTaskIDCheckList != string.Empty)
                            rows = dtSelectedTasks.Select("STATUS <> 3 AND STATUS <> 4  AND TASK_ID NOT IN ( " + sTaskIDCheckList + ")");
                        else rows = dtSelectedTasks.Select("STATUS <> 3 AND STATUS <> 4 ");//For Closed Task

                        if (rows != null && rows.Length > 0)//Copy TaskID which doesnt have parent
                        {
                            // Copies the kept rows into dsSelectedTasks, whose first table was
                            // prepared above with the same schema.
                            dsSelectedTasks.Merge(rows);
                        }


                    }

                    // When every selected task was filtered out, or none had an allowed status,
                    // the warning M_7674 is shown instead.
                    if (dsSelectedTasks != null && dsSelectedTasks.Tables.Count > 0 && dsSelectedTasks.Tables[0].Rows.Count > 0)
                    {
                        System.Data.DataSet dsSendValues = new System.Data.DataSet();
                        dsSendValues = dsSelectedTasks.Clone();
                        // Copy replaces the Clone result, so the dialog gets its own
                        // schema-and-data copy, independent of dsSelectedTasks.
                        dsSendValues = dsSelectedTasks.Copy();

                        if (oUtilWbsTools == null)
                            oUtilWbsTools = new Utilities.WBSPublicTools(ref oTools);
                        System.Data.DataTable dtTaskSecurityData = new System.Data.DataTable();
                        dsTaskSecurityvalidate = new System.Data.DataSet();
                        // Builds the security input table from the kept tasks' Task_id values.
                        // CreateTaskSecurityDataStructure fills dtTaskSecurityData through its ref
                        // parameter.
                        oUtilWbsTools.CreateTaskSecurityDataStructure(ref dtTaskSecurityData, dsSelectedTasks.Tables[0], "Task_id", ref sMessage);

                        dsTaskSecurityvalidate.Tables.Add(dtTaskSecurityData);
                        dsTaskSecurityvalidate.AcceptChanges();

                        if (oSecurity == null)
                            oSecurity = new WSecurity.CSecurity(ref oTools);
                        // A failed check stops the action only when the returned table has
                        // OBJECT_PERMISSION rows equal to 0. A false result without such rows
                        // continues to the form-level permission check.
                        if (!oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.TASK, ref dsTaskSecurityvalidate, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.EDIT))//check permissions
                        {
                            if (dsTaskSecurityvalidate != null)
                            {
                                if (dsTaskSecurityvalidate.Tables.Count > 0)
                                {
                                    if (dsTaskSecurityvalidate.Tables[0].Rows.Count > 0)
                                    {
                                        if (dsTaskSecurityvalidate.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                                        {
                                            System.Data.DataRow[] drDeniedRights = dsTaskSecurityvalidate.Tables[0].Select("OBJECT_PERMISSION=0");
                                            if (drDeniedRights.Length > 0)
                                            {
                                                System.Data.DataSet dsPermissionData = new System.Data.DataSet();
                                                dsPermissionData.Merge(drDeniedRights);
                                                ShowErrorDetails(dsPermissionData, "You do not have the Edit permission on some of the selected task(s) genealogy. Please contact your Administrator.");
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The form-wide bEdit_Wbs_Permission flag is checked after the per-task
                        // check, and its own message is shown when it is false.
                        bEdit_Wbs_Permission = this.bEdit_Wbs_Permission;
                        if (!bEdit_Wbs_Permission)
                        {
                            MessageBox.Show(sEditWBSPermissionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        if (dsSendValues != null && dsSendValues.Tables.Count > 0 && dsSendValues.Tables[0].Rows.Count > 0)
                        {
                            Document.frmBulknumberingOption frmNumoption = new Document.frmBulknumberingOption(ref oTools, dsSendValues);
                            #region Pass OrderID and OrderNo to project naming convention tokens

                            // The order id is passed only when txtOrderNo.Tag holds a value, while
                            // the order number text is always passed.
                            if (txtOrderNo.Tag != null && txtOrderNo.Tag.ToString() != string.Empty) frmNumoption.iOrderID = Convert.ToInt32(txtOrderNo.Tag);
                            frmNumoption.sOrderNo = txtOrderNo.Text;

                            #endregion
                            frmNumoption.bHasProjectType = this.bHasProjectType;
                            frmNumoption.bFromProjTask = this.bFromProjTask;
                            // The dialog is modal. Its iUpdatedValues result is read after it
                            // closes and before Dispose.
                            frmNumoption.ShowDialog();
                            iUpdatedValues = frmNumoption.iUpdatedValues;
                            frmNumoption.Dispose();
                            if (iUpdatedValues == 1)
                            {
                                // The view is refreshed first, then each kept task gets a log
                                // entry. A TASK_ID or TASK_REVNO that fails to parse leaves tid or
                                // revs holding the previous row's value, or -1 on the first row.
                                RefreshWBS();
                                int tid = -1;
                                int revs = -1;
                                string msg = string.Empty;
                                if (rows.Length != 0)
                                {
                                    for (int i = 0; i < rows.Length; i++)
                                    {
                                        int.TryParse(rows[i]["TASK_ID"].ToString(), out tid);
                                        int.TryParse(rows[i]["TASK_REVNO"].ToString(), out revs);
                                        oTools.WriteLog(Shared.Enumerators.LogOperations.GenNumbers, Shared.Enumerators.Objects.TASK, tid, revs, 0, "Number generated", ref msg);
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_7674"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else { MessageBox.Show(WMsg.MsgManager.GetMessage("M_7674"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                }

                catch (Exception err)
                {
                    try
                    {
                        // Errors are only logged here. Unlike ShowCustomCharacteristics, no
                        // message is shown to the user.
                        oTools.ErrorLog(err.ToString(), err.Message, "frmWBSMain", this.Name, "WorkBreakDown");
                    }
                    catch { }
                }
            }

            finally
            {
                // Runs on every exit, including the early returns. It calls oTools.Msg() with no
                // text and restores the default cursor.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }

        }
        #endregion
        #region Fill Details of Selected Task
        /// <summary>
        /// To fill details of all selected non closed and delete task
        /// </summary>
        private void FillSelectedTaskDetails(ref System.Data.DataSet oDsTaskDet)
        {
            try
            {
                // Replaces the caller's DataSet with a new one holding a single table with
                // TASK_ID, TASK_NAME and WBS_ID. Only tasks with STATUS 0 are added. Tree view
                // wins when it is visible and has a selection; otherwise the grid is used if
                // visible. If neither applies, the table stays empty.
                oDsTaskDet = new System.Data.DataSet();
                System.Data.DataTable oDtTasks = new System.Data.DataTable(); /* task id and task name passed to the auto task initiation form */
                oDtTasks.Columns.Add("TASK_ID", typeof(Int32));
                oDtTasks.Columns.Add("TASK_NAME", typeof(string));
                oDtTasks.Columns.Add("WBS_ID", typeof(Int32));
                oDsTaskDet.Tables.Add(oDtTasks);
                int iTaskStatus = 0;
                if (xtlTasks.Visible && xtlTasks.Selection.Count > 0)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNodes selNodes = xtlTasks.Selection;
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode task in selNodes)
                    {
                        // TryParse sets iTaskStatus to 0 when STATUS cannot be parsed, so a task
                        // with an empty status is treated as status 0. The tree branch also skips
                        // rows with an empty TASK_ID or WBS_ID.
                        int.TryParse(task.GetValue("STATUS").ToString(), out iTaskStatus);
                        if (task.GetValue("TASK_ID").ToString() != string.Empty && task.GetValue("WBS_ID").ToString() != string.Empty && iTaskStatus == 0)
                        {
                            System.Data.DataRow dr = oDtTasks.NewRow();
                            // String values are converted to the Int32 column types when they are
                            // assigned.
                            dr["TASK_ID"] = task.GetValue("TASK_ID").ToString();
                            dr["TASK_NAME"] = task.GetValue("TASK_NAME").ToString();
                            dr["WBS_ID"] = task.GetValue("WBS_ID").ToString();
                            oDtTasks.Rows.Add(dr);
                        }
                    }
                    oDsTaskDet.AcceptChanges();
                }
                else if (grdTasks.Visible)
                {
                    // The grid branch reads STATUS, TASK_ID, TASK_NAME and WBS_ID from each
                    // selected row of the focused view. It does not apply the empty-id check used
                    // in the tree branch.
                    int[] RowHandles = ((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetSelectedRows();//For Multipal Selectioon
                    for (int i = 0; i < RowHandles.Length; i++)
                    {
                        int.TryParse(((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetDataRow(RowHandles[i])["STATUS"].ToString(), out iTaskStatus);
                        if (iTaskStatus == 0)
                        {
                            System.Data.DataRow dr = oDtTasks.NewRow();
                            dr["TASK_ID"] = ((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetDataRow(RowHandles[i])["TASK_ID"].ToString();
                            dr["TASK_NAME"] = ((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetDataRow(RowHandles[i])["TASK_NAME"].ToString();
                            dr["WBS_ID"] = ((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetDataRow(RowHandles[i])["WBS_ID"].ToString();
                            oDtTasks.Rows.Add(dr);
                        }
                    }
                    oDsTaskDet.AcceptChanges();
                }
            }
            catch (Exception err)
            {
                // After an error, the caller receives whatever rows were added to oDsTaskDet
                // before the exception.
                oTools.ErrorLog(err.ToString(), err.Message, "FillSelectedTaskDetails", this.Name, "WorkBreakDown");
            }
        }

        #endregion

        #region Procedure to call Auto Task initiation form
        /// <summary>
        /// With bIsFrmTaskOption true, it collects the selected STATUS 0 tasks and checks edit
        /// security on them. It then opens frmAutoScheduleOptions with those tasks and the WBS id.
        /// With bIsFrmTaskOption false, it opens the same form with only the WBS id. An empty task
        /// selection returns without showing the form.
        /// </summary>
        private void AutoInitiationOfTasks(bool bIsFrmTaskOption)
        {
            System.Data.DataSet dsTaskDet = null;
            frmAutoScheduleOptions frmTaskDet = null;
            WSecurity.CSecurity oSec = null;
            bool bEdit_Wbs_Permission = false;
            System.Data.DataSet dsSecData;
            System.Data.DataSet dsPermissionData;
            System.Data.DataRow[] drDeniedRights;
            try
            {
                // The form is created before either branch. It is shown only on paths that reach
                // ShowDialog.
                frmTaskDet = new frmAutoScheduleOptions(ref oTools);

                if (bIsFrmTaskOption == true)
                {
                    FillSelectedTaskDetails(ref dsTaskDet);
                    if (dsTaskDet != null && dsTaskDet.Tables.Count > 0 && dsTaskDet.Tables[0].Rows.Count > 0)
                    {
                        if (oSec == null)
                            oSec = new WSecurity.CSecurity(ref oTools);
                        dsSecData = new System.Data.DataSet();
                        dsSecData.Tables.Add(dsTaskDet.Tables[0].Copy());
                        // The security call reads object ids from a column named OBJECT_ID.
                        // Renaming it in a copy leaves dsTaskDet with its TASK_ID column for the
                        // form.
                        dsSecData.Tables[0].Columns["TASK_ID"].ColumnName = "OBJECT_ID";
                        bEdit_Wbs_Permission = oSec.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.TASK, ref dsSecData, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.EDIT);
                        // As in GenerateNumberforTask, only rows the check marks
                        // OBJECT_PERMISSION=0 abort. A false result with no such rows still opens
                        // the form.
                        if (!bEdit_Wbs_Permission)
                        {
                            if (dsSecData != null)
                            {
                                if (dsSecData.Tables.Count > 0)
                                {
                                    if (dsSecData.Tables[0].Rows.Count > 0)
                                    {
                                        if (dsSecData.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                                        {
                                            drDeniedRights = dsSecData.Tables[0].Select("OBJECT_PERMISSION=0");
                                            if (drDeniedRights.Length > 0)
                                            {
                                                dsPermissionData = new System.Data.DataSet();
                                                dsPermissionData.Merge(drDeniedRights);
                                                ShowErrorDetails(dsPermissionData, "You do not have edit permission on the selected task(s). Please contact your Administrator.");
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else return;
                    if (dsTaskDet != null && dsTaskDet.Tables.Count > 0 && dsTaskDet.Tables[0].Rows.Count > 0)
                    {
                        // The form receives the filtered task set and the current iWBS_ID, and
                        // BIsFrmTaskOption marks it as started from selected tasks.
                        frmTaskDet.ODsTasks = dsTaskDet;
                        frmTaskDet.IWbsId = iWBS_ID;
                        frmTaskDet.BIsFrmTaskOption = true;
                        frmTaskDet.ShowDialog();
                    }
                }
                else
                {
               
                    // Without a task list, the form works from the WBS id alone.
                    frmTaskDet.IWbsId = iWBS_ID;
                    frmTaskDet.BIsFrmTaskOption = false;
                    frmTaskDet.ShowDialog();
                }

            }

            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "AutoInitiationOfTasks", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                // Drops local references once the method ends; the dialog object itself is not
                // disposed here.
                dsTaskDet = null;
                frmTaskDet = null;
                oSec = null;
                dsSecData = null;
                dsPermissionData = null;
                drDeniedRights = null;
            }
        }
        #endregion

        #region Procedure to call Workflow
        /// <summary>
        /// Procedure to call Workflow
        /// </summary>
        private void FlushWorkflow()
        {
            // Builds a DataSet of tasks and passes it, together with iOrderId, to
            // WBSTools.FlushWorkflow. Tasks queued in oDtTasks_ToFlushWF_OnRevise come first. Then
            // the tree selection or the grid selection is added, depending on iActiveView. When
            // FlushWorkflow reports iFlushed 1, the view is refreshed.
            System.Data.DataSet oDs = null;
            System.Data.DataTable oDt = null;
            WBSTools oWbsTools = null;
            int iFlushed = -1;

            try
            {
                string sTaskIdCollection = string.Empty;
                string sOut = string.Empty;
                System.Text.StringBuilder sTaskIds = new System.Text.StringBuilder();
                int selected_rows = 0;
                int iTaskId = -1;
                DataRow row = null;
                int total_rows = 0;

                oDs = new System.Data.DataSet();
                oDt = new System.Data.DataTable();


                if (oDtTasks_ToFlushWF_OnRevise != null && oDtTasks_ToFlushWF_OnRevise.Rows.Count > 0)
                {
                    // The form's queued table object itself, not a copy, becomes the first table
                    // of oDs.
                    oDs.Tables.Add(oDtTasks_ToFlushWF_OnRevise);
                    oDs.AcceptChanges();
                    selected_rows = oDs.Tables[0].Rows.Count;
                }

                if (iActiveView == 0)//When flushing to TREE VIEW
                {
                    // In tree view, an empty selection shows message M_2825 and returns without
                    // flushing.
                    total_rows = xtlTasks.Selection.Count;
                    if (total_rows < 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2825"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The tree branch needs the second table of oDsTasks for its schema. Without
                    // it, the method returns silently.
                    if (oDsTasks == null || oDsTasks.Tables.Count < 2)//Reinitialization issue
                        return;

                    oDt = oDsTasks.Tables[1].Clone();

                    for (int i = 0; i < total_rows; i++)
                    {
                        // Each selected node's Id is used as the row index into a fresh ToTable
                        // copy of the tree's data source.
                        row = ((System.Data.DataView)xtlTasks.DataSource).ToTable().Rows[xtlTasks.Selection[i].Id];
                        oDt.ImportRow(row);
                    }
                    oDt.AcceptChanges();
                    oDs.Tables.Add(oDt);
                    oDs.AcceptChanges();
                    foreach (DataRow r in oDs.Tables[0].Rows)
                    {
                        selected_rows++;
                    }
                }

                if (iActiveView == 1)//When flushing to PROJECT TASKS
                {
                    // In grid view, an empty selection skips this block, and oDs is still passed
                    // to FlushWorkflow below.
                    int[] selected = ((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetSelectedRows();
                    if (selected.Length != 0)
                    {
                        //Preserve the sequence of records for later operation, if needed.
                        DataRow[] dr = new DataRow[selected.Length];

                        for (int i = 0; i < selected.Length; i++)
                        {
                            // Rows are kept in selection order in dr and merged into oDs
                            // afterwards. The ids are joined with a trailing comma that is trimmed
                            // next.
                            dr[i] = ((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetDataRow(selected[i]);
                            sTaskIds.Append(((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetDataRow(selected[i])["Task_id"].ToString() + ",");
                        }

                        // Drops the final comma. For example, ids 5 and 7 build "5,7," and end up
                        // as "5,7".
                        sTaskIdCollection = sTaskIds.ToString().Substring(0, sTaskIds.Length - 1);

                        //Copy to list of records to datatable
                        oDs.Merge(dr);
                        selected_rows = selected.Length;
                    }
                }

                if (oWbsTools == null)
                    oWbsTools = new WBSTools(ref oTools);

                // iFlushed starts at -1. Only a result of 1 refreshes the view; any other result
                // leaves it unchanged.
                oWbsTools.FlushWorkflow(oDs, iOrderId, ref sOut, ref iFlushed);
                if (iFlushed == 1)
                    RefreshWBS();
            }

            catch (Exception err)
            {
                try
                {
                    // Errors are logged without a message to the user.
                    oTools.ErrorLog(err.ToString(), err.Message, "WorkBreakdown", this.Name, "Wbs");
                }
                catch { }
            }
            finally
            {
                oDs = null;
                oDt = null;
            }
        }

        #endregion

        #region Export Menu Event

        /// <summary>
        /// Menu handler for flushing workflow. Any exception from ValidateAndFlushWF is shown to
        /// the user with its message and then logged; a failed log is ignored.
        /// </summary>
        private void tsmFlushWorkflow_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndFlushWF();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "WorkbreakDown");
                }
                catch { }
            }
        }

        #endregion

    }
}
