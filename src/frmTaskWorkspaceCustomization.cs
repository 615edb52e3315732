/*
 * Drop-down menu handlers for the task workspace grid. They cover opening the bulk document form
 * for selected tasks, bulk receipt-detail updates, time-window views and custom characteristic
 * columns. Add-documents copies the focused view's selected rows, drops duplicates and STATUS 3
 * rows, and fills REV_ID and REV_NO from two queries. It then replaces the single form held in
 * oAddMultipleDocument. Receipt details sums document-link counts per task before calling
 * ShowBulkUpdateReceiptDetails. Each view item passes its caption to SetWorkspaceView, which marks
 * the item, sets the label and reloads. ReadCustomChar fills grdlstcl, and RemoveCustomCharFields
 * later empties it.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

//User Defined Namespaces
using Shared;
using Microsoft.Win32;

namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : System.Windows.Forms.Form, Shared.ITaskworkspace
    {
        #region DropDown Menu
        /// <summary>
        /// Builds a DataSet of the selected tasks with added REV_ID and REV_NO columns and hands it
        /// to a new frmBulkDocumentHandling in ADD mode. Any exception is logged and answered with
        /// message M_4256, including a failed cast or a TASK_ID that isn't an integer. The finally
        /// block runs on every exit, including the early returns.
        /// </summary>
        private void addDocumentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Declared outside the try so the finally block can clear them. The empty table first
            // assigned to dtCloned is replaced once rows are selected.
            DataTable dtSearchResult = null;
            DataTable dtCloned = new DataTable("TaskDetails");
            DataSet ds = new DataSet();

            try
            {
                DataRow oDr = null;
                int nIsDocTask = -1;
                DevExpress.XtraGrid.Views.Grid.GridView oGrid = null;

                // The cast throws if the focused view is not a GridView, and the catch below then
                // handles it.
                oGrid = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdTasks.FocusedView;

                DataSet oDsSelectedRows = new DataSet();
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref this.oTools);

                // Fills oDsSelectedRows by reference from the grid's selection, keyed on the
                // OBJECT_ID column. Here it is read only for the group-row check.
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects(oGrid, "OBJECT_ID", ref oDsSelectedRows, "");

                //If the user selects a group row. we must inform him
                if (oDsSelectedRows != null && oDsSelectedRows.Tables.Count > 0 && oDsSelectedRows.Tables[0].Rows.Count > 1 && oGrid.IsGroupRow(oGrid.GetSelectedRows()[0]))
                {
                    // More than one returned row while the first selected handle is a group row
                    // means a group was picked. The user is warned and nothing is opened.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;                
                }

                // These row handles, not oDsSelectedRows, decide which rows are copied below.
                int[] IRow = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdTasks.FocusedView).GetSelectedRows();

                // IS_DOCUMENTTASK is read only for a single selection. A value that doesn't parse
                // leaves nIsDocTask at 0.
                if (IRow.Length == 1)
                {
                    oGrid = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdTasks.FocusedView;
                    oDr = oGrid.GetDataRow(oGrid.GetSelectedRows()[0]);

                    int.TryParse(oDr["IS_DOCUMENTTASK"].ToString(), out nIsDocTask);
                }
               
                // With no selection the handler ends silently, without a message.
                if (IRow.Length > 0)
                {
                    // Runs before any row is copied, on every non-empty selection.
                    CheckAndUpdateReadStatus();

                    // ToTable gives a detached table with the view's columns. Clearing its rows
                    // keeps only the schema for the imports that follow.
                    dtCloned = ((DataView)((DevExpress.XtraGrid.Views.Grid.GridView)this.grdTasks.FocusedView).DataSource).ToTable();
                    dtCloned.Rows.Clear();

                    for (int ICnt = 0; ICnt < IRow.Length; ICnt++)
                    {
                        // ImportRow copies each selected row's values into dtCloned, so later
                        // edits to ds do not touch the grid's source table.
                        dtCloned.ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)this.grdTasks.FocusedView).GetDataRow(IRow[ICnt]));
                    }

                    ds.Tables.Add(dtCloned);
                    // Marks the imported rows unchanged before the schema and row edits that
                    // follow.
                    ds.AcceptChanges();

                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        DataSet dsDocInfo = new DataSet();
                        string sErrDesc = string.Empty;
                        int nResult = -1;
                        string[] aStrQuery = new string[2];

                        // Added empty. A row's REV_ID and REV_NO are set only when one of the two
                        // queries below yields a revision series; otherwise they stay DBNull.
                        ds.Tables[0].Columns.Add("REV_NO", typeof(string));
                        ds.Tables[0].Columns.Add("REV_ID", typeof(int));
                        ds.AcceptChanges();

                        string sRowsAdded = string.Empty;
                        DataRow[] aDrArr = null;

                        // The loop walks this copy so rows can be removed from ds while the index
                        // over the copy stays stable.
                        DataSet dsClone = ds.Copy();
                        DataRow[] foundRows;
                        int nStatus = 0;
                        int nDUCnt = 0;
                        for (int i = 0; i < dsClone.Tables[0].Rows.Count; i++)
                        {
                            // Builds sRowsAdded as a comma list of distinct TASK_ID values with a
                            // trailing comma. Wrapping both sides in commas keeps 12 from matching
                            // inside 112. After "12," the test of ",12," for ",112," fails, so 112
                            // is added. A second 12 then matches ",12,112," and goes to the else
                            // branch. A TASK_ID that isn't an integer throws in Convert.ToInt32.
                            if (!("," + sRowsAdded).Contains("," + dsClone.Tables[0].Rows[i]["TASK_ID"].ToString() + ","))
                                sRowsAdded += Convert.ToInt32(dsClone.Tables[0].Rows[i]["TASK_ID"].ToString()) + ",";
                            else
                            {
                                //if the Doc is already added to dataset after taking REV from PDMS or LEVEL then remove the row
                                aDrArr = ds.Tables[0].Select("OBJECT_ID=" + Convert.ToInt32(dsClone.Tables[0].Rows[i]["TASK_ID"].ToString()));
                                // The duplicate lookup filters ds on OBJECT_ID equal to the
                                // TASK_ID. Only when two or more rows match is the first one
                                // removed, so one of them remains.
                                if (aDrArr.Length > 1)
                                {
                                    ds.Tables[0].Rows.Remove(aDrArr[0]);
                                }
                            }
                        }
                        // Commits the removals before the STATUS pass reads the remaining rows.
                        ds.AcceptChanges();
                        // Sized to the row count and filled from index 0 with STATUS 3 rows; slots
                        // past nDUCnt stay null. With five rows where the second and fifth have
                        // STATUS 3, it holds row2, row5 and three nulls.
                        foundRows = new DataRow[ds.Tables[0].Rows.Count];
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // A STATUS that doesn't parse gives 0, so that row is kept.
                            int.TryParse(ds.Tables[0].Rows[i]["STATUS"].ToString(), out nStatus);
                            if (nStatus == 3)
                            {
                                foundRows[nDUCnt] = ds.Tables[0].Rows[i];
                                nDUCnt = nDUCnt + 1;
                            }
                        }

                        // Removal happens after the scan, so the indexed loop above never sees a
                        // shrinking Rows collection. Null slots are skipped.
                        foreach (DataRow row in foundRows)
                        {                            
                            if (row != null)
                            {
                                ds.Tables[0].Rows.Remove(row);
                            }
                        }
                        ds.AcceptChanges();

                        // Drops the trailing comma, so "12,112," becomes "12,112" for the IN lists
                        // of both queries.
                        if (sRowsAdded != string.Empty)
                            sRowsAdded = sRowsAdded.Substring(0, sRowsAdded.Length - 1);


                        if (sRowsAdded != string.Empty)
                        {
                            // First query returns, per task, the order's DOC_REV_SERIES_ID and the
                            // EXTERNAL_REV_NO of that series, reached through WBS_HEADER and
                            // WBS_DETAILS.
                            aStrQuery[0] = "*," + "SELECT OM.DOC_REV_SERIES_ID,WD.TASK_ID,OM.ORDER_ID,RSDM.EXTERNAL_REV_NO FROM ORDER_MASTER OM "
                                        + "LEFT OUTER JOIN WBS_HEADER WH ON WH.ORDER_ID = OM.ORDER_ID  "
                                        + "INNER JOIN WBS_DETAILS WD ON WD.WBS_ID = WH.WBS_ID "
                                        + "LEFT OUTER JOIN REV_SERIES_DTL_MSTR RSDM ON RSDM.REV_SERIES_ID = OM.DOC_REV_SERIES_ID "
                                        + "WHERE WD.TASK_ID IN(" + sRowsAdded + ")";

                            // Second query returns, per task, the revision series and
                            // EXTERNAL_REV_NO of the level document whose GENO_KEY matches the
                            // task's DOC_GENO_KEY, along with sheet size columns.
                            aStrQuery[1] = "*," + "SELECT WD.TASK_ID,SHT_SIZE,SHT_DESC,REV_SERIES_DTL_MSTR.REV_SERIES_ID,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO, DP_LEVEL_DOC.GENO_KEY "
                                        + " FROM DP_LEVEL_DOC LEFT OUTER JOIN " + " REV_SERIES_DTL_MSTR ON " + "DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID"
                                        + " LEFT OUTER JOIN DOC_SIZE_MSTR ON DOC_SIZE_MSTR.SHT_SIZE = DP_LEVEL_DOC.SHEET_SIZE_ID"
                                        + " LEFT OUTER JOIN WBS_DETAILS WD ON WD.DOC_GENO_KEY = DP_LEVEL_DOC.GENO_KEY "                                        
                                        + "WHERE WD.TASK_ID IN(" + sRowsAdded + ")";

                            // Both queries go in one GetData call. The code below reads the first
                            // query's columns from Tables[0] and the second's from Tables[1].
                            nResult = oTools.GetData(oTools.Native, aStrQuery, ref dsDocInfo, ref sErrDesc);
                            // Only a result of 1 fills revisions. Any other result leaves REV_ID
                            // and REV_NO empty, and the form still opens without a message.
                            if (nResult == 1)
                            {

                                // Both tables must exist and the first must have rows. If the
                                // order query returns nothing, no row gets revision data, even
                                // when the level-document table has matches.
                                if (dsDocInfo != null && dsDocInfo.Tables.Count > 1 && dsDocInfo.Tables[0].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in ds.Tables[0].Rows)
                                    {
                                        // Only the first matching order row is used for each task.
                                        aDrArr = dsDocInfo.Tables[0].Select("TASK_ID=" + Convert.ToInt32(dr["Task_id"].ToString()));
                                        if (aDrArr.Length > 0)
                                        {
                                            // The order's series wins when it is neither empty nor
                                            // "0". For example, a DOC_REV_SERIES_ID of 0 falls
                                            // through to the level-document lookup, while 7 sets
                                            // REV_ID to 7.
                                            if (aDrArr[0]["DOC_REV_SERIES_ID"].ToString() != string.Empty && aDrArr[0]["DOC_REV_SERIES_ID"].ToString() != "0")
                                            {
                                                dr["REV_ID"] = Convert.ToInt32(aDrArr[0]["DOC_REV_SERIES_ID"].ToString());

                                                // REV_NO is set only from a non-empty
                                                // EXTERNAL_REV_NO, so a row can carry REV_ID while
                                                // its REV_NO is still DBNull.
                                                if (aDrArr[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                                                    dr["REV_NO"] = aDrArr[0]["EXTERNAL_REV_NO"].ToString();
                                            }
                                            else
                                            {
                                                // Falls back to the level document's series, taking
                                                // the first row for the task. An empty REV_SERIES_ID
                                                // leaves both columns unset.
                                                if (dsDocInfo.Tables[1].Rows.Count > 0)
                                                {
                                                    aDrArr = dsDocInfo.Tables[1].Select("TASK_ID=" + Convert.ToInt32(dr["Task_id"].ToString()));
                                                    if (aDrArr.Length > 0)
                                                    {
                                                        if (aDrArr[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                                        {
                                                            dr["REV_ID"] = Convert.ToInt32(aDrArr[0]["REV_SERIES_ID"].ToString());

                                                            if (aDrArr[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                                                                dr["REV_NO"] = aDrArr[0]["EXTERNAL_REV_NO"].ToString();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // When the task is missing from the order result, the
                                            // same level-document fallback applies.
                                            if (dsDocInfo.Tables[1].Rows.Count > 0)
                                            {
                                                aDrArr = dsDocInfo.Tables[1].Select("TASK_ID=" + Convert.ToInt32(dr["Task_id"].ToString()));
                                                if (aDrArr.Length > 0)
                                                {
                                                    if (aDrArr[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                                    {
                                                        dr["REV_ID"] = Convert.ToInt32(aDrArr[0]["REV_SERIES_ID"].ToString());

                                                        if (aDrArr[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                                                            dr["REV_NO"] = aDrArr[0]["EXTERNAL_REV_NO"].ToString();
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }

                            }
                        }
                    }

                    // Passed by reference to UIOperations.Load together with the form and its
                    // caption.
                    bool bIsUICall = true;
                    //Checking if the data set is null and if there are no rows then show a message and return.
                    if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                    {
                        // Reached, for example, when every selected row had STATUS 3 and was
                        // removed above.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9042"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }


                    // A single document form is kept. ds is passed only to the constructor, so an
                    // open form is closed and a new one is made with the current data set.
                    if (oAddMultipleDocument == null)
                        oAddMultipleDocument = new Document.frmBulkDocumentHandling(ref oTools, ref ds);
                    else
                    {
                        // A form the user already closed is disposed, so Close is called only on a
                        // live one. Either way a new form replaces it.
                        if (!oAddMultipleDocument.IsDisposed)
                            oAddMultipleDocument.Close();
                        oAddMultipleDocument = new Document.frmBulkDocumentHandling(ref oTools, ref ds);
                    }
                    // The access mode is set after construction and before the form is loaded and
                    // shown.
                    oAddMultipleDocument.AccessMode = WBizLogics.CEnum.MultipleDocumentAccessMode.ADD;

                    oAddMultipleDocument.WindowState = FormWindowState.Normal;
                    // Called before MdiParent is assigned and before Show.
                    UIOperations.Load(oAddMultipleDocument.Text, oAddMultipleDocument, ref bIsUICall);

                    // The MDI parent is taken from the form that hosts this workspace. If
                    // ParentForm is null this throws, and the catch shows M_4256.
                    oAddMultipleDocument.MdiParent = this.ParentForm.MdiParent;
                    oAddMultipleDocument.StartPosition = FormStartPosition.CenterScreen;
                    oAddMultipleDocument.Show();
                    oAddMultipleDocument.BringToFront();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // A failure while logging is swallowed so the user still gets the message
                    // below.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "TaskWorkspace", this.Name, "Document");
                }
                catch { }

                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4256"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // A ref parameter can't be kept in a field, so clearing these locals doesn't reach
                // any reference the new form kept from its constructor.
                dtCloned = null;
                ds = null;
            }
        }

        /// <summary>
        /// Delegates to BulkUpdateReceiptDetails, which handles and logs its own errors. This catch
        /// only logs, without a message.
        /// </summary>
        private void tsmUpdateReceiptDetails_Click(object sender, EventArgs e)
        {
            try
            {
                this.BulkUpdateReceiptDetails();

            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Counts document links (LINK_TYPE 0) for every selected task. When the total is above
        /// zero, it opens the bulk receipt-details UI for all of them; otherwise it shows message
        /// M_3935.
        /// </summary>
        private void BulkUpdateReceiptDetails()
        {
            string[] aStrQuery = new string[1];
            string sErrDesc = string.Empty;
            string xCnt = string.Empty;
            int nResult = -1;
            int nTaskID = 0;
            int nCnt = 0;
            int nLinkCount = 0;
            int nLinkCountTemp = 0;
            DataSet dsLink = null;
            DataSet dsSelectedRow = new DataSet();
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref this.oTools);

            try
            {
                //To get the data of selected rows

                oDocTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)this.grdTasks.FocusedView, "OBJECT_ID", ref dsSelectedRow, "");

                // Runs before the emptiness check, so it is called even when nothing is selected.
                CheckAndUpdateReadStatus();

                // With no selected rows the method returns silently.
                if (dsSelectedRow == null || dsSelectedRow.Tables.Count == 0 || dsSelectedRow.Tables[0].Rows.Count == 0)
                    return;

                // Parallel arrays: index i holds row i's TASK_ID and GUIDED_UNGUIDED value, in the
                // order they are passed to ShowBulkUpdateReceiptDetails.
                int[] nUG = new int[dsSelectedRow.Tables[0].Rows.Count];
                int[] nTaskList = new int[dsSelectedRow.Tables[0].Rows.Count];


                //Check the tasks are having atleast one document.
                for (int i = 0; i < dsSelectedRow.Tables[0].Rows.Count; i++)
                {
                    // A TASK_ID that doesn't parse becomes 0 and is still queried and passed on.
                    int.TryParse(dsSelectedRow.Tables[0].Rows[i]["TASK_ID"].ToString(), out nTaskID);
                    nTaskList[i] = nTaskID;
                    nUG[i] = this.oTools.ConvertToInt(dsSelectedRow.Tables[0].Rows[i]["GUIDED_UNGUIDED"].ToString());
                    // A fresh DataSet per task, so there is one database round trip per selected
                    // row.
                    dsLink = new DataSet();
                    //To get the count of doc links for the corresponding tasks
                    aStrQuery[0] = "*," + "SELECT COUNT(*) DOC_COUNT FROM WBS_OBJECTS WHERE TASK_ID = " + nTaskID + " AND LINK_TYPE=0";
                    nResult = this.oTools.GetData(this.oTools.Native, aStrQuery, ref dsLink, ref sErrDesc);
                    // A failed count query adds nothing to the total and is not reported.
                    if (nResult == 1)
                    {
                        if (dsLink != null && dsLink.Tables.Count > 0 && dsLink.Tables[0].Rows.Count > 0)
                        {
                            xCnt = dsLink.Tables[0].Rows[0]["DOC_COUNT"].ToString();
                            int.TryParse(xCnt, out nLinkCountTemp);
                            // Counts are summed over all tasks, so the check below tests the
                            // total. If tasks 10 and 11 have 2 and 0 links, nLinkCount is 2 and
                            // both tasks are passed on, including 11.
                            nLinkCount += nLinkCountTemp;
                        }
                    }
                   
                }

                if (nLinkCount > 0)
                {
                    //To Show the RecptDetailsUI.
                    Document.DocumentTools oDocmentTool = new Document.DocumentTools(ref this.oTools);
                    // Called with "TSK" and both arrays. sErrDesc receives the error text when the
                    // result is not 1.
                    nResult = oDocmentTool.ShowBulkUpdateReceiptDetails("TSK",nTaskList,nUG,ref sErrDesc);
                    if (nResult != 1)
                    {
                        // The error text is shown and then logged; a logging failure is ignored.
                        MessageBox.Show(sErrDesc, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                        try
                        {
                            this.oTools.ErrorLog(sErrDesc, sErrDesc, "", this.Name, "WorkBreakdown");
                        }
                        catch { }
                    }
                }
                else if (nLinkCount == 0)
                {
                    // None of the selected tasks has a document link.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3935"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

            }
            catch (Exception ex)
            {
                // Any exception gives the generic M_1170 message and is then logged.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1170"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                sErrDesc = null;
                aStrQuery = null;
                dsLink = null;
                oDocTools = null;
                dsSelectedRow = null;
            }
        }

        /// <summary>
        /// Every workspace-view item follows this pattern. bFromView is raised around the
        /// SetWorkspaceView call, and the item's Text is the name SetWorkspaceView matches.
        /// SetWorkspaceView catches its own exceptions, so the flag is lowered again after it
        /// returns.
        /// </summary>
        private void tsmWVAll_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // The caption "All" bullets this item, keeps the label text and removes the label.
                SetWorkspaceView(tsmWVAll.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV1Day_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // The Text must be "1 Day" to bullet this item and show caption M_8482.
                SetWorkspaceView(tsmWV1Day.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV2Days_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // Matches "2 Days", giving caption M_8483.
                SetWorkspaceView(tsmWV2Days.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV3Days_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // Matches "3 Days", giving caption M_8484.
                SetWorkspaceView(tsmWV3Days.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV4Days_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // Matches "4 Days", giving caption M_8485.
                SetWorkspaceView(tsmWV4Days.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV1Week_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // Matches "1 Week", giving caption M_8486.
                SetWorkspaceView(tsmWV1Week.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV2Weeks_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // Matches "2 Weeks", giving caption M_8487.
                SetWorkspaceView(tsmWV2Weeks.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV3Weeks_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // Matches "3 Weeks", giving caption M_8488.
                SetWorkspaceView(tsmWV3Weeks.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV1Month_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // Matches "1 Month", giving caption M_8489.
                SetWorkspaceView(tsmWV1Month.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV3Month_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // The item's Text must read "3 Months", plural, for the switch to bullet it and
                // show caption M_8490.
                SetWorkspaceView(tsmWV3Month.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV6Month_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // The Text must read "6 Months" to match and show caption M_8491.
                SetWorkspaceView(tsmWV6Month.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void tsmWV12Month_Click(object sender, EventArgs e)
        {
            try
            {
                bFromView = true;
                // The Text must read "12 Months" to match and show caption M_8492.
                SetWorkspaceView(tsmWV12Month.Text);
                bFromView = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Applies a workspace time view. It stores the name in sWSViewSelcted and moves the bullet
        /// image to the matching menu item. It then sets lbTaskDetails to the view's caption, shows
        /// or hides that label and reloads the task data. Exceptions are logged, not shown.
        /// </summary>
        private void SetWorkspaceView(string sViewName)
        {
            try
            {
                // Stored first, so even a name that no case matches becomes the selected view.
                sWSViewSelcted = sViewName;
                // Every menu item first gets the blank image. Separators and other
                // non-ToolStripMenuItem entries fail the exact type-name test and are skipped.
                for (int i = 0; i < workspaceViewToolStripMenuItem.DropDownItems.Count; i++)
                {
                    if (workspaceViewToolStripMenuItem.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((ToolStripMenuItem)workspaceViewToolStripMenuItem.DropDownItems[i]).Image = oBlankImage;
                }

                // A name that matches no case leaves every item blank and the label text
                // unchanged.
                switch (sViewName)
                {
                    // "All" sets no caption, because the label is removed below.
                    case "All":
                        {
                            tsmWVAll.Image = oBulletWSView;
                            break;
                        }
                    case "1 Day":
                        {
                            tsmWV1Day.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8482");
                            break;
                        }
                    case "2 Days":
                        {
                            tsmWV2Days.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8483");
                            break;
                        }
                    case "3 Days":
                        {
                            tsmWV3Days.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8484");
                            break;
                        }
                    case "4 Days":
                        {
                            tsmWV4Days.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8485");
                            break;
                        }
                    case "1 Week":
                        {
                            tsmWV1Week.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8486");
                            break;
                        }
                    case "2 Weeks":
                        {
                            tsmWV2Weeks.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8487");
                            break;
                        }
                    case "3 Weeks":
                        {
                            tsmWV3Weeks.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8488");
                            break;
                        }
                    case "1 Month":
                        {
                            tsmWV1Month.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8489");
                            break;
                        }
                    case "3 Months":
                        {
                            tsmWV3Month.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8490");
                            break;
                        }
                    case "6 Months":
                        {
                            tsmWV6Month.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8491");
                            break;
                        }
                    case "12 Months":
                        {
                            tsmWV12Month.Image = oBulletWSView;
                            lbTaskDetails.Text = WMsg.MsgManager.GetCaptions("M_8492");
                            break;
                        }
                }
                // "All" or a blank name hides the label and uses height 110. Every other name,
                // including one the switch didn't match, shows the label at height 135. A null
                // name throws at Trim, is logged, and no reload happens.
                if (sViewName == "All" || sViewName.Trim().Length == 0)
                {
                    // The Contains tests keep both branches repeatable when the same kind of view
                    // is chosen twice in a row.
                    if (this.monbgDetail.ControlContainer.Controls.Contains(this.lbTaskDetails))
                        this.monbgDetail.ControlContainer.Controls.Remove(this.lbTaskDetails);

                    this.monbgDetail.ControlContainer.Height = 110;
                }
                else
                {
                    if (!this.monbgDetail.ControlContainer.Controls.Contains(this.lbTaskDetails))
                        this.monbgDetail.ControlContainer.Controls.Add(this.lbTaskDetails);

                    this.monbgDetail.ControlContainer.Height = 135;
                }

                // The field is cleared before DisplayTaskWorkspaceDetails runs, so that call
                // starts without the data set of the previous view.
                oDSTaskWorkspace = null;
                this.DisplayTaskWorkspaceDetails();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Appends the qualified custom characteristic field names to sCustomFields, both strings
        /// passed by reference. When needed it also appends the LEFT JOIN to
        /// CUSTOM_TASK_CHAR_DETAILS to sCustomJoinQuery. It builds grid columns for fields
        /// gridView1 lacks. On an exception the strings keep whatever was appended before it.
        /// </summary>
        private void ReadCustomChar(ref string sCustomFields, ref string sCustomJoinQuery)
        {
            try
            {
                string[] oQryArr = new string[1];
                DataSet dsResult = null;
                int nResult = -1;
                int nVisblColCount = 0;
                string sErrDesc = string.Empty;

                // Selects distinct task characteristics (object type 1) of tasks routed to the
                // current login, with WFRH.STATUS 0, ROUTE_STATUS 0 and object type 'TSK'. The
                // login name goes through oTools.CompileSQL before it is placed in the N''
                // literal.
                oQryArr[0] = "*," + "SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, CCM.TABLE_ID,CCM.DATA_TYPE "
                                  + " FROM CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN "
                                  + "CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID  "
                                  + "LEFT OUTER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID "
                                  + "INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 1 "
                                  + "INNER join WBS_DETAILS AS WD ON  WD.GENO_KEY=COTCL.OBJ_TYPE_ID "
                                  + "INNER JOIN (SELECT WR.OBJECT_ID FROM WF_RUN_ROUTING_HISTORY WFRH INNER JOIN "
                                  + " WF_RUN_STAGE_STATUS WRSS ON "
                                  + " WFRH.ROUTING_ID = WRSS.ROUTING_ID INNER JOIN WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID "
                                  + " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=WFRH.SENT_BY WHERE WFRH.SENT_TO =  N'" + this.oTools.CompileSQL(this.oTools.LoginName) + "' "
                                  + "AND WFRH.STATUS = 0 "
                                  + "AND WR.OBJECT_TYPE = 'TSK' "
                                  + " AND WFRH.ROUTE_STATUS=0) WS ON WS.OBJECT_ID=WD.TASK_ID "
                                  + "WHERE     (COTCL.OBJ_TYPE = 1)";

                nResult = oTools.GetData(oTools.Native, oQryArr, ref dsResult, ref sErrDesc);
                // Any other result, or an empty result, leaves both strings and grdlstcl
                // untouched.
                if (nResult == 1)
                {
                    if (dsResult != null && dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
                    {
                        if (gridView1.VisibleColumns.Count > 0)
                        {
                            // Starting point for the visible indexes of new columns.
                            nVisblColCount = gridView1.VisibleColumns.Count;
                        }
                        // grdlstcl is replaced on each call that returns rows, so it lists only
                        // columns created by that call.
                        grdlstcl = new System.Collections.Generic.List<DevExpress.XtraGrid.Columns.GridColumn>();
                        for (int i = 0; i < dsResult.Tables[0].Rows.Count; i++)
                        {
                            // Every field goes into the select list, even when the grid already
                            // has its column. With fields CHAR_1 and CHAR_2 and an empty input,
                            // the result is
                            // "CUSTOM_TASK_CHAR_DETAILS.CHAR_1,CUSTOM_TASK_CHAR_DETAILS.CHAR_2"
                            // once the trailing comma is removed.
                            sCustomFields = sCustomFields + "CUSTOM_TASK_CHAR_DETAILS." + dsResult.Tables[0].Rows[i]["FIELD_NAME"].ToString() + ",";
                            // A column is built only when gridView1 has no column for this field
                            // name.
                            if (gridView1.Columns[dsResult.Tables[0].Rows[i]["FIELD_NAME"].ToString()] == null)
                            {
                                gridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
                                gridColumn.Caption = dsResult.Tables[0].Rows[i]["CHAR_NAME"].ToString();
                                gridColumn.FieldName = dsResult.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                                // The column's Name is "tlcChar_1" followed by the trimmed field
                                // name.
                                gridColumn.Name = "tlcChar" + "_1" + dsResult.Tables[0].Rows[i]["FIELD_NAME"].ToString().Trim();
                                gridColumn.OptionsColumn.AllowEdit = false;
                                gridColumn.Width = 100;
                                // When tsmAdvancedView shows an image, new columns take visible
                                // indexes after the existing ones: eight visible columns give 9,
                                // then 10. Otherwise the new columns are hidden.
                                if (tsmAdvancedView.Image != null) { gridColumn.VisibleIndex = nVisblColCount = nVisblColCount + 1; }
                                else gridColumn.Visible = false;
                                // Columns are only collected here; nothing in this method adds
                                // them to gridView1.Columns.
                                grdlstcl.Add(gridColumn);
                            }
                        }

                        if (sCustomFields.Length > 0)
                        {
                            sCustomFields = sCustomFields.Substring(0, sCustomFields.Length - 1);
                        }

                        // Takes the highest TABLE_ID among the rows. If every TABLE_ID is null,
                        // the empty string fails Convert.ToInt32 and the catch logs it, after
                        // sCustomFields was already filled.
                        int nTable_Id = Convert.ToInt32(dsResult.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());

                        // The LEFT JOIN is added once when the highest TABLE_ID is 1 or more. A
                        // maximum of 0 gives none.
                        for (int j = 1; j <= nTable_Id; j++)
                        {
                            // An empty input receives the join. A non-empty one gets it appended
                            // only if it doesn't already contain it, so a join added by an earlier
                            // call is not repeated.
                            if (sCustomJoinQuery == string.Empty)
                                sCustomJoinQuery = "  LEFT JOIN CUSTOM_TASK_CHAR_DETAILS" + " ON CUSTOM_TASK_CHAR_DETAILS.OBJECT_ID=WBS_DETAILS.TASK_ID " +
                                                    "  AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_TYPE=1 AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_REV_NO=WBS_DETAILS.TASK_REVNO ";
                            else if (!sCustomJoinQuery.Contains("JOIN CUSTOM_TASK_CHAR_DETAILS "))
                                sCustomJoinQuery = sCustomJoinQuery + "  LEFT JOIN CUSTOM_TASK_CHAR_DETAILS " + " ON CUSTOM_TASK_CHAR_DETAILS.OBJECT_ID=WBS_DETAILS.TASK_ID " +
                                                    "  AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_TYPE=1 AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_REV_NO=WBS_DETAILS.TASK_REVNO ";
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Removes from gridView1 the columns listed in grdlstcl, drops them from the list, then
        /// refreshes the grid data. Errors are logged.
        /// </summary>
        private void RemoveCustomCharFields()
        {
            try
            {
                if (grdlstcl != null && grdlstcl.Count > 0)
                {
                    // Iterates over an array copy because entries are removed from grdlstcl inside
                    // the loop.
                    DevExpress.XtraGrid.Columns.GridColumn[] tmpGrdClm = grdlstcl.ToArray();
                    DevExpress.XtraGrid.Columns.GridColumn gdcColumn = null;

                    for (int i = 0; i < tmpGrdClm.Length; i++)
                    {
                        // The lookup is by field name, so whichever grid column has that field is
                        // removed. A list entry whose field isn't in the grid stays in grdlstcl.
                        gdcColumn = gridView1.Columns.ColumnByFieldName(tmpGrdClm[i].FieldName);
                        if (gdcColumn != null)
                        {
                            gridView1.Columns.Remove(gdcColumn);
                            grdlstcl.Remove(tmpGrdClm[i]);
                        }
                    }
                    // The refresh runs only when the list had entries.
                    gridView1.RefreshData();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        #endregion


    }
}
