/*
 * Part of the WBS main form that resets and applies grid layouts, copies and pastes tasks through
 * a clipboard file, keeps a per-user list of recently opened WBS records, launches the task import
 * wizard and checks predecessor links. iActiveView decides whether the tree (xtlTasks) or the grid
 * (grdTasks) supplies the selected rows. Copying writes those rows to sClipBoardFileName through
 * WBSTools, and pasting reads that same file back under the selected row using the pending
 * iTaskOperation. PasteTask resets iTaskOperation afterwards. The recent list lives in the XML
 * file sWBS_RecentList and is rebuilt into the pmOpen menu each time a WBS is recorded.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;
using Utilities;

namespace WorkBreakdown
{
    public partial class frmWBSMain
    {
        /// <summary>
        /// Resets the form to the default grid layout, then overlays the saved view chosen by
        /// iApplythisViewID if one has a stored file. Any exception is shown in a message box, and in that case
        /// the task controls are enabled again in the catch block.
        /// </summary>
        private void DefaultView()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Forces the grid view and clears the view state; iViewFileId -1 means no saved
                // view file has been resolved yet.
                iActiveView = (int)Enumerators.WorkBreakdown.WBSView.grdView;
                iViewType = 0;
                iViewFileId = -1;
                iAdvancedView = 0;
                // Both task controls stay disabled while the layout is rebuilt and are enabled
                // again once the details are displayed, or in the catch block on failure.
                xtlTasks.Enabled = false;
                grdTasks.Enabled = false;

                string sFileName = string.Empty;
                // The application-wide default layout is applied only if the file exists;
                // otherwise the grid keeps whatever layout it already had.
                sFileName = oTools.ApplicationPath + "\\DefaultView\\WBSDefaultView.xml";
                if (System.IO.File.Exists(sFileName))
                {
                    gvTasks.RestoreLayoutFromXml(sFileName);
                    gvTasks.OptionsView.ShowAutoFilterRow = true;
                }
                RemoveCustumCharColumns();
                Utilities.DocumentTools oCheckout = new Utilities.DocumentTools(ref oTools);
                string sErrorMsg = string.Empty;

                DataRow[] oDrViews = null;
                // The saved view is looked up only when the view details dataset has a first table
                // with rows; otherwise oDrViews stays null and the saved-view step is skipped.
                if (oDsCurrentViewDetails != null && oDsCurrentViewDetails.Tables.Count > 0 && oDsCurrentViewDetails.Tables[0].Rows.Count > 0)
                    oDrViews = oDsCurrentViewDetails.Tables[0].Select("VIEW_ID=" + iApplythisViewID);
                if (oDrViews != null && oDrViews.Length > 0)
                {
                    // FILE_ID is read through ToString, so a null value becomes an empty string
                    // and Convert.ToInt32 throws, which lands in the outer catch.
                    iViewFileId = Convert.ToInt32(oDrViews[0]["FILE_ID"].ToString());
                    if (iViewFileId > 0)
                    {
                        // The cache file is deleted before copying, so any file at this path
                        // afterwards comes only from this copy.
                        sFileName = oTools.LocalUserAppDataPath + "\\Cache\\CurrentView.xml";
                        if (System.IO.File.Exists(sFileName)) System.IO.File.Delete(sFileName);
                        // A return below 1 from Copy_File counts as failure; the exception is then
                        // caught by the outer catch, which shows it.
                        if (oCheckout.Copy_File(iViewFileId, ref sFileName, ref sErrorMsg) < 1) throw new ApplicationException(WMsg.MsgManager.GetMessage("M_3985"));
                    }
                }

                // The current view layout is applied whether or not a saved view file was found
                // and copied.
                SetCurrentViewLayout();

                // Tree list columns are disabled only when IntegratePart is 0.
                if (oTools.IntegratePart == 0)
                {
                    DisableTreelistcolumns();
                }
                // Details are loaded while both controls are still disabled; they are enabled only
                // after this call returns.
                DisplayWBSDetails();
                xtlTasks.Enabled = true;
                grdTasks.Enabled = true;
                FillFilterColumns();
                // The current stage user column can still be chosen from the customization form
                // but starts hidden.
                gcCurrentStageUser.OptionsColumn.ShowInCustomizationForm = true;
                gcCurrentStageUser.Visible = false;
            }
            catch (Exception ex)
            {
                // Re-enabling here keeps the controls usable after any failure above; the cursor
                // is restored in finally.
                xtlTasks.Enabled = true;
                grdTasks.Enabled = true;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void tsmCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // A failure is shown to the user and then logged; a failure of the logging itself
                // is swallowed, so the click handler never throws.
                ValidateAndCutCopy(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkbreakDown");
                }
                catch { }
            }
        }

        private void tsmPaste_Click(object sender, EventArgs e)
        {
            try
            {
                // Same error handling as the copy handler: show the message, then log it, ignoring
                // any logging failure.
                ValidateAndPaste();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkbreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Records viWBSID as the user's most recently opened WBS in the XML file and rebuilds the
        /// pmOpen menu from that file. Passing -1 only rebuilds the menu.
        /// </summary>
        private void SaveAndUpdate_RecentList(int viWBSID)
        {
            int icount = 0;
            // The configured list length replaces this default; a missing or non-numeric setting
            // keeps 5.
            int ipref_listwbs = 5;
            string sErr = "";
            string[] sarr = new string[1];
            DataRow oRow;

            DataSet oDs = null;
            DataSet ods1 = new DataSet();

            try
            {
                try
                {
                    ipref_listwbs = Convert.ToInt32(oTools.get_SysConfigData(Tools.SysConfig_FieldName.LIST_OF_RECENT_WBS));
                }
                catch
                {
                    ipref_listwbs = 5;
                }

                // On first use the file is created with its schema and a composite key on WBS_ID
                // and LOGIN_NAME. Because the schema is written, the ReadXml call below restores
                // that key, which Rows.Find relies on.
                if (!System.IO.File.Exists(sWBS_RecentList))
                {
                    oDs = new DataSet();
                    oDs.Tables.Add("RecentList");
                    oDs.AcceptChanges();
                    oDs.Tables[0].Columns.Add("WBS_ID", typeof(int));
                    oDs.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
                    oDs.Tables[0].Columns.Add("OPENED_ON", typeof(System.DateTime));
                    oDs.AcceptChanges();
                    oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["WBS_ID"], oDs.Tables[0].Columns["LOGIN_NAME"] };
                    oDs.WriteXml(sWBS_RecentList, XmlWriteMode.WriteSchema);
                }
                else
                {
                    oDs = new DataSet();
                    oDs.ReadXml(sWBS_RecentList, XmlReadMode.ReadSchema);
                }

                if (viWBSID != -1)
                {
                    try
                    {
                        // An existing entry for this WBS and user is removed before the new row is
                        // added, so the key is not duplicated and the entry gets a fresh
                        // timestamp. Any error here is swallowed.
                        DataRow drdelete = oDs.Tables[0].Rows.Find(new Object[] { viWBSID, oTools.LoginName });

                        if (drdelete != null) drdelete.Delete();
                        oDs.AcceptChanges();
                        drdelete = null;
                    }
                    catch { }

                    oRow = oDs.Tables[0].NewRow();
                    oRow["WBS_ID"] = viWBSID;
                    oRow["LOGIN_NAME"] = oTools.CompileSQL(oTools.LoginName);
                    oRow["OPENED_ON"] = DateTime.Now;
                    oDs.Tables[0].Rows.Add(oRow);
                    oDs.AcceptChanges();
                    // The file is saved right away, so the entry persists even if the menu query
                    // below fails.
                    oDs.WriteXml(sWBS_RecentList, XmlWriteMode.WriteSchema);
                }
                // Old menu entries are cleared so the rebuilt menu never holds duplicates.
                pmOpen.ItemLinks.Clear();
                sarr[0] = "*, SELECT WH.WBS_ID,OM.ORDER_NO AS WBS_REF_NO FROM WBS_HEADER WH," +
                          "                     ORDER_MASTER OM WHERE OM.ORDER_ID=WH.ORDER_ID AND WH.WBS_ID IN (";
                // Appends this user's WBS ids newest first, each followed by a comma. For ids 12
                // then 7 the list becomes "IN (12,7,-999)".
                foreach (DataRow dr in oDs.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(oTools.LoginName) + "'", "OPENED_ON DESC"))
                {
                    sarr[0] = sarr[0] + Convert.ToInt32(dr["WBS_ID"].ToString()) + ",";
                }
                // The -999 closes the list after the trailing comma and keeps it non-empty when
                // the user has no entries, giving "IN (-999)".
                sarr[0] += "-999)";

                // GetData returns 1 on success; any other value leaves the menu empty.
                if (oTools.GetData(oTools.Native, sarr, ref ods1, ref sErr) == 1)
                {
                    if (ods1 != null && ods1.Tables.Count > 0 && ods1.Tables[0].Rows.Count > 0)
                    {
                        DataSet oDsSorted = null;

                        {
                            // The query result and the recent-list table are passed with WBS_ID as
                            // the key, and the sorted output supplies both the rows and the order
                            // of the menu items.
                            oWFTools.SortRecentList(oDs.Tables[0], "WBS_ID", ods1.Tables[0], ref oDsSorted);
                            foreach (DataRow oSorted in oDsSorted.Tables[0].Rows)
                            {
                                // Stops adding items once ipref_listwbs are in the menu, for
                                // example after 5 with the default.
                                if (icount < ipref_listwbs)
                                {
                                    DevExpress.XtraBars.BarButtonItem oItem = null;

                                    oItem = new DevExpress.XtraBars.BarButtonItem();
                                    // The WBS id is kept as a string in Tag; oRecentOpened_Click
                                    // parses it back.
                                    oItem.Tag = oSorted["WBS_ID"].ToString();
                                    oItem.Caption = oSorted["WBS_REF_NO"].ToString();
                                    oItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(oRecentOpened_Click);
                                    pmOpen.AddItem(oItem);
                                    icount++;
                                }
                                else break;
                            }
                            oDsSorted = null;
                        }
                    }
                }
            }
            catch { }
            finally
            {
                sarr = null;
                oRow = null;
                oDs = null;
                ods1 = null;
            }
        }

        /// <summary>
        /// Opens a WBS chosen from the recent menu in this form, but only when CloseOpenedWBS
        /// returns 1 for the one currently open.
        /// </summary>
        private void oRecentOpened_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                iNewOpen = 0;
                if (CloseOpenedWBS() == 1)
                {
                    oTools.Msg("Loading WBS of the current order, please wait...");
                    Cursor.Current = Cursors.WaitCursor; 
                    // The id comes from the Tag set when the menu item was built in
                    // SaveAndUpdate_RecentList.
                    iWBS_ID = Convert.ToInt32(e.Item.Tag.ToString());
                    if (this.Text != "Work Breakdown Structure")
                    {
                        Tag = this.Text;
                    }
                    SetCurrentViewLayout();
                    ExecuteFunction("DisplayWBSDetails");
                    if (this.Text != "Work Breakdown Structure")
                    {
                        // When the newly loaded WBS code does not match the title and
                        // ShowExistingForm returns 1 for the new title, this form closes instead
                        // of being renamed. The finally block still clears the message and the
                        // cursor.
                        if ("WBS-" + txtWBSCode.Text.ToString() != this.Text)
                        {
                            Shared.UIOperations oform = new Shared.UIOperations();
                            if(oform.ShowExistingForm("WBS-" + txtWBSCode.Text.ToString()) == 1)
                            {
                                this.Close();
                                return;
                            }
                            this.Text = "WBS-" + txtWBSCode.Text.ToString();
                            Shared.UIOperations.Rename(this.Text, this);
                        }
                    }
                    this.Tag = this.Text;
                    // Recording the opened WBS moves it to the top of the recent menu.
                    SaveAndUpdate_RecentList(iWBS_ID);
                    ActivateTaskSearch();
                }
            }
            catch
            {
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the selected tasks from the active view to the clipboard file without their
        /// resources. Nothing is written when no rows are selected.
        /// </summary>
        private void CopyTask()
        {
            int iretval = -1;
            string sres = "";
            string errMsg = string.Empty;
            DataSet oDs = new DataSet();

            try
            {
                oTools.Msg("Copying to clipboard");
                Cursor.Current = Cursors.WaitCursor;

                if (iActiveView == (int)Enumerators.WorkBreakdown.WBSView.treeView)
                {
                    if (xtlTasks.Nodes.Count < 1 || xtlTasks.Selection.Count < 1) return;
                    // The target table takes only the schema of the tree's data source; rows are
                    // imported one by one below.
                    oDs.Tables.Add(((DataView)xtlTasks.DataSource).ToTable().Clone());

                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in xtlTasks.Selection)
                    {
                        // Each node's row is taken by position, using the node Id as the index
                        // into a fresh table built from the tree's data view on every pass.
                        oDs.Tables[0].ImportRow(((DataView)oNode.TreeList.DataSource).ToTable().Rows[oNode.Id]);
                    }
                }
                else if (iActiveView == (int)Enumerators.WorkBreakdown.WBSView.grdView)
                {
                    DataRow oRow = null;
                    // Selected grid row handles are mapped back to their data rows through the
                    // focused view.
                    int[] iRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView).GetSelectedRows();
                    if (iRows == null || iRows.Length == 0) return;
                    else
                    {
                        oDs.Tables.Add(((DataView)grdTasks.DataSource).ToTable().Clone());
                        for (int i = 0; i < iRows.Length; i++)
                        {
                            oRow = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView).GetDataRow(iRows[i]);
                            oDs.Tables[0].ImportRow(oRow);
                        }
                    }
                }

                // An empty selection returns silently without showing any message.
                if (!(oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0))
                {
                    return;
                }

                WBSTools oTool = new WBSTools(ref oTools);
                // WBSTools writes the rows to sClipBoardFileName together with the WBS id and the
                // pending operation. A return value below 1 means failure, and errMsg holds the
                // reason.
                iretval = oTool.CopyTask(oDs, sClipBoardFileName, iWBS_ID, iTaskOperation, ref errMsg);
                if (iretval < 1) throw new Exception(errMsg);
            }
            catch (Exception ex)
            {
                errMsg = ex.Message.ToString();
                // A message is shown only when the error text is non-empty; logging happens in
                // either case.
                if (errMsg.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "CopyTask", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Copies the selected tasks together with their resources, using a second clipboard file
        /// for the resources. In the tree view the selection must all come from one level,
        /// otherwise nothing is copied.
        /// </summary>
        private void CopyTaskWithResources()
        {
            int iretval = -1;
            string sres = "";
            string errMsg = string.Empty;
            string sOldFile = string.Empty;
            bool bIsPartCopy = false;
            DataSet oDsChildren = null;
            DataSet oDsFull = null;
            WBSTools oTool = null;
            try
            {
                oTools.Msg("Copying to clipboard");
                Cursor.Current = Cursors.WaitCursor;

                DataSet oDsTasks = new DataSet();
                DataSet oDsResources = null;
                if (iActiveView == (int)Enumerators.WorkBreakdown.WBSView.treeView)
                {
                    {
                        DataSet ods1 = new DataSet();
                        // The schema clone is made before the selection checks, so an early return
                        // simply discards it.
                        oDsTasks.Tables.Add(((DataView)xtlTasks.DataSource).ToTable().Clone());
                        if (xtlTasks.Nodes.Count < 1 || xtlTasks.Selection.Count < 1) return;

                        if (!XTreeTools.IsSelectionFromSameLevel(xtlTasks.Selection)) return;
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in xtlTasks.Selection)
                        {
                            oDsTasks.Tables[0].ImportRow(((DataView)oNode.TreeList.DataSource).ToTable().Rows[oNode.Id]);
                        }
                        // Sorting by TASK_LEVEL and then SLNO puts the copied rows into hierarchy
                        // order. Rows at levels 2 and 1 are written with the level 1 row first.
                        oDsTasks.Tables[0].DefaultView.Sort = "TASK_LEVEL,SLNO";
                        ods1.Tables.Add(oDsTasks.Tables[0].DefaultView.ToTable());
                        // oDsTasks is replaced by a copy holding only the sorted table.
                        oDsTasks = ods1.Copy();
                    }
                }
                else if (iActiveView == (int)Enumerators.WorkBreakdown.WBSView.grdView)
                {
                    {
                        DataTable oTempDataTable = new DataTable();
                        oDsTasks.Tables.Add(((DataView)grdTasks.DataSource).ToTable().Clone());
                        int[] iRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView).GetSelectedRows();

                        if (iRows == null || iRows.Length == 0) return;
                        for (int i = 0; i < iRows.Length; i++)
                        {
                            try
                            {
                                // Each grid row goes through a one-row staging table so that some
                                // of its values can be cleared before it is imported.
                                DataRow oRow = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView).GetDataRow(iRows[i]);
                                DataTable oTempDataTableto = oDsTasks.Tables[0].Clone();
                                oTempDataTableto.ImportRow(oRow);
                                DevExpress.XtraGrid.Views.Base.ColumnView gv = (DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.MainView;
                                if (oTempDataTableto != null && oTempDataTableto.Rows.Count > 0)
                                {
                                    if (gv != null)
                                    {
                                        foreach (DevExpress.XtraGrid.Columns.GridColumn oColumn in gv.Columns)
                                        {
                                            // Every grid column whose control name contains
                                            // "gcChar_1" has its field set to null in the staging
                                            // row, so those values are not carried into the copy.
                                            if (oColumn.Name.Contains("gcChar_1"))
                                            {
                                                if (oTempDataTableto.Columns.Contains(oColumn.FieldName))
                                                    oTempDataTableto.Rows[0][oColumn.FieldName] = DBNull.Value;
                                                oTempDataTableto.AcceptChanges();
                                            }
                                        }
                                    }
                                    // A row that fails anywhere in this block is skipped by the
                                    // empty catch, and the loop continues with the next row.
                                    oDsTasks.Tables[0].ImportRow(oTempDataTableto.Rows[0]);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                }

                oDsTasks.AcceptChanges();



                if (oTool == null) oTool = new WBSTools(ref oTools);
                // bIsPartCopy is never set to true in this method, so the overload that takes both
                // the task and the resource clipboard files is always called.
                if (!bIsPartCopy)
                    iretval = oTool.CopyTask(oDsTasks, sClipBoardFileName, sClipBoardFileName_Resource, iTaskOperation, ref errMsg);

                // If CopyTask reports failure, or was not called, iretval stays below 1 and errMsg
                // becomes the exception message.
                if (iretval < 1) throw new Exception(errMsg);

            }
            catch (Exception ex)
            {
                errMsg = ex.Message.ToString();
                if (errMsg.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "CopyTask", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oDsChildren = null;
                oDsFull = null;
            }
        }
        /// <summary>
        /// Pastes the clipboard file inside the first selected task, asks the user whether to
        /// continue, and refreshes the WBS on Yes.
        /// </summary>
        private void PasteTask()
        {
            // Selection-change handling is switched off during the paste and switched back on in
            // finally, even if the paste fails.
            bEnableSelectionChange = false;
            oTools.Msg("Initilizing paste...");
            Cursor.Current = Cursors.WaitCursor;

            int iRet = -1;
            string sErrMsg = string.Empty;
            DataRow oRow = null;
            WBSTools oTool = null;
            try
            {
                if (iActiveView == (int)Enumerators.WorkBreakdown.WBSView.treeView)
                {
                    if (xtlTasks != null && xtlTasks.Nodes.Count > 0 && xtlTasks.Selection.Count > 0)
                    {
                        // Only the first selected node is used as the paste target; with no
                        // selection oRow stays null and is passed as null.
                        oRow = ((DataView)xtlTasks.Selection[0].TreeList.DataSource).ToTable().Rows[xtlTasks.Selection[0].Id];
                    }
                }
                else if (iActiveView == (int)Enumerators.WorkBreakdown.WBSView.grdView)
                {
                    if (grdTasks != null && grdTasks.DataSource != null && grdTasks.MainView.RowCount > 0 &&
                        gvTasks.SelectedRowsCount > 0)
                    {
                        int[] iRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView).GetSelectedRows();
                        oRow = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView).GetDataRow(iRows[0]);
                    }
                }

                if (oTool == null) oTool = new WBSTools(ref oTools);

                // A return value below 1 means the paste failed, and sErrMsg carries the reason.
                iRet = oTool.PasteTask(Shared.NucleusEnumerators.Task.PasteOption.InsideSelected, sClipBoardFileName, iTaskOperation, iWBS_ID, oRow, ref sErrMsg);
                if (iRet < 1) throw new Exception(sErrMsg);

                // Answering No returns without refreshing; the finally block still resets the
                // pending operation.
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_760"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                // bRefresh is cleared only for the duration of RefreshWBS and then set back to
                // true.
                bRefresh = false;
                RefreshWBS();
                bRefresh = true;

                HidePredecessorDetails();

            }
            catch (Exception ex)
            {
                if (ex.Message.ToString().Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                bEnableSelectionChange = true;
                // The pending cut or copy operation is always cleared after a paste attempt, so a
                // later paste passes the "nothing" operation until a new cut or copy is made.
                iTaskOperation = (int)Enumerators.WorkBreakdown.EventReporting.nothing;
                
                oRow = null;
            }
        }

        /// <summary>
        /// Returns 1 when oRowSelected may take child tasks, or -1 with the reason in rsErr.
        /// Document tasks are always refused. Non-summary tasks are refused if they have a workflow
        /// or linked document objects; summary tasks skip those two checks.
        /// </summary>
        private int CanAddAsChild(DataRow oRowSelected, DataTable oDataTable, ref string rsErr)
        {
            try
            {
                // int.Parse throws on a null or non-numeric flag, and the catch turns that into -1
                // with the parse error text.
                if (int.Parse(oRowSelected["IS_DOCUMENTTASK"].ToString()) == 1)
                {
                    throw new ApplicationException(oTools.GetMessage("Proposed parent task is a document task and you cannot add child tasks to it", 2100245, true));
                }
                if (int.Parse(oRowSelected["IS_SUMMARY"].ToString()) == 0)
                {
                    if (oWFTools.HasWorkflow(int.Parse(oRowSelected["TASK_ID"].ToString()), true) == 1)
                        throw new ApplicationException(oTools.GetMessage("Proposed parent task got a workflow and you cannot add child tasks to it", 2100246, true));

                    if (oWFTools.Task_Has_Objects(int.Parse(oRowSelected["TASK_ID"].ToString()), Shared.Enumerators.WorkBreakdown.SelectedItem.Document) == 1)
                        throw new ApplicationException("Proposed parent task got objects linked to it and you cannot add child tasks to it");
                }
                return 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message.ToString();
                return -1;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Loads the resource durations of every task in the WBS into oDsResources. Unlike most
        /// methods here, failure is thrown to the caller rather than shown.
        /// </summary>
        public void GetTaskResources(int iWbsId, ref DataSet oDsResources)
        {
            int lRet = -1;
            string errMsg = "";
            string[] oSArr = new string[1];

            // ROW_STATUS 'O' and TASK_REVNO '0' are constant columns added to each row; iWbsId is
            // an int, so only digits enter the query text.
            oSArr[0] = "*, SELECT WBS_TASK_RESOURCE_DUR.TASK_ID, WBS_TASK_RESOURCE_DUR.LOGIN_NAME, " +
                " WBS_TASK_RESOURCE_DUR.DURATION, WBS_TASK_RESOURCE_DUR.LAST_EDITED_BY, " +
                " WBS_TASK_RESOURCE_DUR.LAST_EDITED_ON, 'O' AS ROW_STATUS,GROUP_CODE ,'0' as TASK_REVNO " +
                " FROM WBS_DETAILS INNER JOIN WBS_TASK_RESOURCE_DUR ON " +
                " WBS_DETAILS.TASK_ID = WBS_TASK_RESOURCE_DUR.TASK_ID " +
                " WHERE WBS_DETAILS.WBS_ID=" + iWbsId;

            lRet = oTools.GetData(oTools.Native, oSArr, ref oDsResources, ref errMsg);
            if (lRet != 1) throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16942"), 2100247, true) + "\n\n" + errMsg);
        }

        private void GetTaskWFStages(string sTaskID, ref DataSet oDsWFStages)
        {
            string[] oSArr = new string[1];
            int iRet = -1;
            string sErr = "";
            try
            {
                StringBuilder sbTaskIds = new StringBuilder();
                // Null input is treated as empty; each comma-separated part is trimmed and kept
                // only if it parses as an integer. "5, x,12" becomes "5,12".
                foreach (string sId in (sTaskID ?? string.Empty).Split(','))
                {
                    int iId;
                    if (int.TryParse(sId.Trim(), out iId)) sbTaskIds.Append(sbTaskIds.Length > 0 ? "," : "").Append(iId);
                }
                oSArr[0] = "*, SELECT PLAN_ID, TASK_ID, SL_NO, STAGE_NAME, DESCRIPTION, 'O' ROW_STATUS " +
                " FROM WBS_WFSTAGEDETAILS " +
                " WHERE TASK_ID IN (" + sbTaskIds.ToString() + ")";
                iRet = oTools.GetData(oTools.Native, oSArr, ref oDsWFStages, ref sErr);
                // A failed query is shown in a message box and not rethrown, so the caller gets
                // whatever GetData left in oDsWFStages.
                if (iRet != 1) throw new ApplicationException(sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Opens the import wizard for spreadsheets or project plans. When it is a project sub-task
        /// import and the selected task carries an external link id, the existing link is updated;
        /// with bUpdate the tasks the file names are updated; in every other case the tasks are
        /// imported in bulk or, for a project sub-task import, under the selected task.
        /// </summary>
        private void TaskLink_ImportFromExcel(bool bSubTask, bool bForProject, bool bUpdate = false)
        {
            string sErr = "";
            DataSet oDsMain = new DataSet();
            DataTable oDT = new DataTable();

            WSecurity.CSecurity oSec = new WSecurity.CSecurity(ref oTools);

            bool bIsPermitted = false;
            int iExtApplinkID = -1;
            DataRow drSelectedTask = null;

            int[] iRows = null;

            bool bWithProjectLinkInfo = false;

            int iWbsId = 0;
            int iTask_Id = 0;

            try
            {
                if ((xtlTasks.Selection != null) && (xtlTasks.Selection.Count > 0))
                {
                    // TryParse sets iExtApplinkID to 0 when the tree selection has no usable link
                    // id.
                    int.TryParse(xtlTasks.Selection[0]["EXTERNAL_APPLINK_ID"].ToString(), out iExtApplinkID);

                    // When the tree has a selection but table 1 of oDsTasks is empty, the user is
                    // told and the import does not start.
                    if (oDsTasks.Tables[1].Rows.Count < 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4459"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Existing tasks are the rows of table 1 plus the number in the first cell of
                // table 2 when it is present and non-empty; 40 rows and "10" give 50.
                int iExistingTasks = oDsTasks.Tables[1].Rows.Count;
                if (oDsTasks.Tables.Count > 2 && oDsTasks.Tables[2].Rows.Count > 0 && oDsTasks.Tables[2].Rows[0][0].ToString().Length > 0)
                {
                    iExistingTasks = iExistingTasks + Convert.ToInt32(oDsTasks.Tables[2].Rows[0][0].ToString());
                }

                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                
                // The wizard works on a copy, so the columns added below never reach oDsTasks.
                oDsMain = oDsTasks.Copy(); 

                oDT.Columns.Add("START_DATE_CONSTRAINT");
                oDT.Columns.Add("FINISH_DATE_CONSTRAINT");
                oDT.Columns.Add("PR_TASK");
                oDT.Columns.Add("SUC_TASK");
                oDT.Columns.Add("RES_NAME");

                // Merging an empty table adds these five string columns to table 1 of the copy
                // without adding rows.
                oDsMain.Tables[1].Merge(oDT);

                // With no WBS loaded the method returns here; the finally block still clears the
                // status message.
                if (iWBS_ID == 0) return;

                bIsPermitted = bEdit_Wbs_Permission;
                if (!bIsPermitted) throw new ApplicationException(sEditWBSPermissionMsg);

                // Linked-project handling applies only when both flags are set; & on two bools
                // gives the same result as && here.
                if (bForProject & bSubTask)
                {
                    // The tree path assumes at least one selected node and uses the first one as
                    // the parent task.
                    if (iActiveView == (int)Enumerators.WorkBreakdown.WBSView.treeView) drSelectedTask = ((DataView)xtlTasks.Selection[0].TreeList.DataSource).ToTable().Rows[xtlTasks.Selection[0].Id];
                    else if (iActiveView == (int)Enumerators.WorkBreakdown.WBSView.grdView)
                    {
                        iRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView).GetSelectedRows();
                        drSelectedTask = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView).GetDataRow(iRows[0]);
                    }

                    if (drSelectedTask != null && drSelectedTask["EXTERNAL_APPLINK_ID"].ToString().Length > 0)
                        bWithProjectLinkInfo = true;
                }

                ImportWizard.frmImportWizard oImportWiz;
                if (bWithProjectLinkInfo)
                {
                    iWbsId = Convert.ToInt32(drSelectedTask["WBS_ID"].ToString());
                    iTask_Id = Convert.ToInt32(drSelectedTask["TASK_ID"].ToString());

                    // This path hands the wizard the original oDsTasks plus the link id, with
                    // CallForUpdate 1 and eOperation 3, to update an existing project link.
                    oImportWiz = new ImportWizard.frmImportWizard(iWbsId, iOrderId, iTask_Id, oDsTasks, ref oTools);
                    oImportWiz.CallForUpdate = 1;
                    oImportWiz.ExtApplinkID = Convert.ToInt32(drSelectedTask["EXTERNAL_APPLINK_ID"].ToString());
                    oImportWiz.oImportFileType = ImportWizard.frmImportWizard.ImportFileTypes.ProjectPlanning;
                    oImportWiz.eOperation = 3;
                    oImportWiz.ShowDialog();
                }
                else
                {
                    if (bForProject)
                    {
                        // For a project import the copy is first filled with the WBS task details.
                        GetWBSTaskDetails(ref oDsMain, ref sErr);
                    }

                    oImportWiz = new ImportWizard.frmImportWizard(ref oDsMain, iWBS_ID, iOrderId, ref oTools);

                    if (!bSubTask)
                    {
                        // Only a top-level import uses bulk copy; a sub-task import instead passes
                        // the selected task as the parent.
                        oImportWiz.iBulkCopy = 1;
                    }

                    if (bForProject) oImportWiz.oImportFileType = ImportWizard.frmImportWizard.ImportFileTypes.ProjectPlanning;
                    if (drSelectedTask != null) oImportWiz.iParentTaskIdForSubTasks = Convert.ToInt32(drSelectedTask["TASK_ID"].ToString());
                    // eOperation is 3 for an update and 2 for a plain import.
                    oImportWiz.eOperation = bUpdate ? 3 : 2;
                    oImportWiz.iOrderId = iOrderId;
                    oImportWiz.sOrderNoForImport = sOrderNo;
                    oImportWiz.iPackageBasedProgress = iPackageBasedProgress;
                    oImportWiz.ShowDialog();
                }

                // The import is logged only on success, but the WBS is refreshed either way once
                // the wizard closes.
                if (oImportWiz.bImportSucceeded)
                {
                    int iEventReporting = 0;
                    if (txtIssueLevel.Text != string.Empty && txtIssueLevel.Text != "")
                    {
                        // A non-numeric issue level makes Convert.ToInt32 throw; the catch then
                        // shows the error and the refresh below is skipped.
                        iEventReporting = Convert.ToInt32(this.txtIssueLevel.Text);
                    }
                    oTools.WriteLog(Shared.Enumerators.LogOperations.Import, Shared.Enumerators.Objects.WBS, this.iWBS_ID, 0, 0, this.sOperation, iEventReporting, ref sErr);
                }
                RefreshWBS();

                oImportWiz = null;
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                oTools.Msg();
            }
        }

        /// <summary>
        /// Looks for iTask_Id in the PRED_TASK_IDS lists of every task in the WBS. If any task
        /// names it as a predecessor, the remember-able prompt about updating planned dates on
        /// schedule changes is shown. Errors are only logged.
        /// </summary>
        private void CheckForTaskLinkInfo(int iTask_Id, int iWbsId)
        {
            string[] sArr = new string[1];
            string sErr = string.Empty;
            int iRes = -1;
            DataSet oDs = new DataSet();
            bool isExists = false;
            int iExistedTskId = 0;
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            bool bIsForAll = false;

            try
            {
                // Both ids must be positive, otherwise nothing is queried.
                if (iTask_Id > 0 && iWbsId > 0)
                {
                    sArr[0] = "*,SELECT PRED_TASK_IDS FROM WBS_DETAILS WHERE WBS_ID = " + iWbsId + " AND PRED_TASK_IDS IS NOT NULL ";
                    iRes = oTools.GetData(oTools.Native, sArr, ref oDs, ref sErr);

                    if (iRes == 1 && oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        char[] spearator = { ',' };
                        foreach (DataRow dr in oDs.Tables[0].Rows)
                        {
                            string[] task_ids = dr["PRED_TASK_IDS"].ToString().Split(spearator);

                            if (task_ids != null && task_ids.Length > 0)
                            {
                                foreach (string sTskId in task_ids)
                                {
                                    // A part that does not parse becomes 0, which never matches
                                    // because iTask_Id is positive. With "3,17" and iTask_Id 17
                                    // the match is found and both loops stop.
                                    int.TryParse(sTskId, out iExistedTskId);
                                    if (iTask_Id == iExistedTskId)
                                    {
                                        isExists = true;
                                        break;
                                    }
                                }

                                if (isExists)
                                {
                                    break;
                                }
                            }
                        }

                        if (isExists)
                        {
                            iRes = oDocTools.ShowRememberMessage(false, Shared.Enumerators.MessagesDialog.MessageType.UpdatePlannedDatesOnScheduleChanges, ref bIsForAll);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "CheckForTaskLinkInfo", this.Name, "WorkBreakeDown");
                }
                catch { }
            }
            finally
            {
                isExists = false;
                // The form-level bIsSchDateChanged flag is cleared on every call, whether or not
                // the prompt was shown or an error occurred.
                bIsSchDateChanged = false;
                bIsForAll = false;
            }
        }
    }
}
