/*
 * Loads the user's pending tasks into the grid and keeps each selected task's read flag in step
 * with WF_RUN_ROUTING_HISTORY. A full load reads every task and trims it to the chosen period. A
 * load with sWhereCondition set reads one routing into a copy of the current data set instead.
 * GetSelectedDataRows gathers the distinct data rows behind the focused view's selection, which
 * both GetSelectedRows and SetReadStatus work from. The event handlers route menu and nav bar
 * clicks to these methods and to other methods of the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraNavBar;
using Shared;
using static WorkBreakdown.Comments;

namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : System.Windows.Forms.Form, ITaskworkspace
    {
        #region Workspace Data

        /// <summary>
        /// Reads the user's pending tasks (WBSTools.GetTaskWorkspaceData) and shows them. With
        /// sWhereCondition set (one routing) only that routing is read again and merged into the
        /// current rows; otherwise the whole list is read and cut to the period chosen under
        /// Workspace view (sWSViewSelcted). An empty result empties the grid.
        /// </summary>
        private void DisplayTaskWorkspaceDetails()
        {
            string sErr = string.Empty;
            string sColumns = string.Empty;
            string[] saSql = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Merging needs both a non-blank condition and an already loaded data set; a
                // condition given before any tables exist falls back to a full read.
                bool bMerge = (sWhereCondition ?? string.Empty).Trim().Length > 0 && oDSTaskWorkspace != null && oDSTaskWorkspace.Tables.Count > 0;
                // Copy gives GetTaskWorkspaceData a separate data set to fill, so oDSTaskWorkspace
                // stays untouched if the read fails and the method returns early.
                DataSet oDs = bMerge ? oDSTaskWorkspace.Copy() : new DataSet();
                // sColumns is filled by ref here and passed as the last argument of the read.
                GetVisibleColumnsList(ref sColumns);
                WBSTools oWBSTools = new WBSTools(ref oTools);
                // GetTaskWorkspaceData shows its own error, so a failure is only logged here.
                if (oWBSTools.GetTaskWorkspaceData(0, ref saSql, string.Empty, ref oDs, string.Empty, string.Empty, -1,
                    bMerge ? sWhereCondition : string.Empty, ref sErr, sColumns) != 1)
                {
                    oTools.ErrorLog(sErr, sErr, "DisplayTaskWorkspaceDetails", this.Name, "WorkBreakdown");
                    return;
                }
                // A null or table-less result returns quietly and leaves the grid as it was.
                if (oDs == null || oDs.Tables.Count == 0)
                    return;
                // Only a full read is trimmed by period; a merged routing is kept whatever its
                // SENT_DATE.
                if (!bMerge)
                    ApplyPeriodFilter(oDs.Tables[(int)WorkspaceTables.Task]);

                if (oDs.Tables[(int)WorkspaceTables.Task].Rows.Count > 0)
                {
                    // When rows remain, FillTaskWorkSpace receives the whole data set.
                    FillTaskWorkSpace(oDs);
                }
                else
                {
                    // With no rows, the empty set is still stored and bound, and the counters drop
                    // to zero, so each label shows its caption followed by 0.
                    oDSTaskWorkspace = oDs;
                    iTotalTask = iDelayedTask = 0;
                    iPerDelTask = 0;
                    if (lbTotalTask != null) lbTotalTask.Text = WMsg.MsgManager.GetCaptions("M_8459") + iTotalTask;
                    if (lbDelayedTask != null) lbDelayedTask.Text = WMsg.MsgManager.GetCaptions("M_8460") + iDelayedTask;
                    if (lbDelPerTask != null) lbDelPerTask.Text = WMsg.MsgManager.GetCaptions("M_8461") + iPerDelTask;
                    grdTasks.DataSource = oDSTaskWorkspace.Tables[(int)WorkspaceTables.Task].DefaultView;
                    bIsASncCallCompleted = true;
                }
            }
            catch (Exception ex)
            {
                // The message is shown first; logging is wrapped so a failure there cannot escape
                // the handler.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DisplayTaskWorkspaceDetails", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                // Runs on every path, including the early returns, so the wait cursor never stays
                // on.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Keeps the tasks received (SENT_DATE) within the chosen period, counted in whole days up to
        /// the server date: "1 Day" is today, "2 Weeks" the last 14 days, "3 Months" since the same
        /// day three months ago. "All", an empty or any other view name keeps every task.
        /// </summary>
        private void ApplyPeriodFilter(DataTable oDt)
        {
            int iCount;
            DateTime dtToday;
            // A view name such as "2 Weeks" splits into a count and a unit; "All" gives one part
            // and fails the length check below.
            string[] saPart = (sWSViewSelcted ?? string.Empty).Trim().Split(' ');
            if (saPart.Length != 2 || !int.TryParse(saPart[0], out iCount) || iCount < 1 || !oDt.Columns.Contains("SENT_DATE"))
                return;
            // The server date is expected as yyyy-MM-dd; if it does not parse, the local date is
            // used.
            if (!DateTime.TryParseExact(sCurrentDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtToday))
                dtToday = DateTime.Today;
            DateTime dtFrom;
            // The window includes today: "1 Day" gives from = today, and "2 Weeks" gives 1 - 14 =
            // -13, so from = today minus 13 days. "3 Months" gives from = today minus three months
            // plus one day. Both sources give midnight, so any time on the from day is kept.
            if (saPart[1].StartsWith("Day")) dtFrom = dtToday.AddDays(1 - iCount);
            else if (saPart[1].StartsWith("Week")) dtFrom = dtToday.AddDays(1 - 7 * iCount);
            else if (saPart[1].StartsWith("Month")) dtFrom = dtToday.AddMonths(-iCount).AddDays(1);
            else return;

            // Select() returns a snapshot array, so rows can be deleted while looping; a SENT_DATE
            // that is neither a DateTime nor parseable (DBNull converts to an empty string) keeps
            // its row.
            foreach (DataRow oRow in oDt.Select())
            {
                object oSent = oRow["SENT_DATE"];
                DateTime dtSent;
                if (oSent is DateTime) dtSent = (DateTime)oSent;
                else if (!DateTime.TryParse(Convert.ToString(oSent), out dtSent)) continue;
                if (dtSent < dtFrom) oRow.Delete();
            }
            // Commits the deletions so the rows leave the table instead of lingering as Deleted;
            // any other pending changes in the table are accepted too.
            oDt.AcceptChanges();
        }

        #endregion

        #region Selection and Read Status

        /// <summary>
        /// Copies the selected data rows of the focused view into roDs (table 0), with their number in
        /// riCount and their read state in riReadState: 0 all unread, 1 all read, 2 both, -1 none.
        /// Returns 1, or -1 on failure.
        /// </summary>
        private int GetSelectedRows(ref DataSet roDs, ref int riCount, ref int riReadState)
        {
            try
            {
                List<DataRow> lstRows = GetSelectedDataRows();
                bool bRead = false, bUnread = false;
                foreach (DataRow oRow in lstRows)
                {
                    // A row without an IS_READ column, or with any value other than "1", counts as
                    // unread.
                    if (oRow.Table.Columns.Contains("IS_READ") && oRow["IS_READ"].ToString() == "1") bRead = true;
                    else bUnread = true;
                }
                roDs = new DataSet();
                // Merge creates table 0 from the rows' schema; with nothing selected it is
                // skipped, so roDs then has no tables at all.
                if (lstRows.Count > 0)
                    roDs.Merge(lstRows.ToArray());
                riCount = lstRows.Count;
                // For example, two read rows and one unread row give 2, only unread rows give 0,
                // and an empty selection gives -1.
                riReadState = bRead && bUnread ? 2 : bRead ? 1 : bUnread ? 0 : -1;
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetSelectedRows", this.Name, "WorkBreakdown");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>The data rows behind the selected rows of the focused view (group rows are left out).</summary>
        private List<DataRow> GetSelectedDataRows()
        {
            List<DataRow> lstRows = new List<DataRow>();
            // Falls back to gridView1 when the focused view is not a ColumnView.
            ColumnView oView = (grdTasks.FocusedView as ColumnView) ?? gridView1;
            foreach (int iHandle in oView.GetSelectedRows())
            {
                // Negative handles are group rows and have no data row; the Contains check keeps
                // each row once.
                DataRow oRow = iHandle >= 0 ? oView.GetDataRow(iHandle) : null;
                if (oRow != null && !lstRows.Contains(oRow)) lstRows.Add(oRow);
            }
            return lstRows;
        }

        /// <summary>Marks the selected unread tasks as read (called before an action on the selection).</summary>
        private void CheckAndUpdateReadStatus()
        {
            // bOnlyChanged is true here, so rows already read produce no SQL and no database call.
            SetReadStatus(1, true);
        }

        /// <summary>
        /// Stores IS_READ = iIsRead on the user's routings (WF_RUN_ROUTING_HISTORY) of the selected rows,
        /// only on rows in the other state when bOnlyChanged, and shows the new state in the grid.
        /// Returns 1, or -1 with the error logged.
        /// </summary>
        private int SetReadStatus(int iIsRead, bool bOnlyChanged)
        {
            string sErr = string.Empty;
            string[] saOut = null;
            try
            {
                List<DataRow> lstRows = new List<DataRow>();
                List<string> lstSql = new List<string>();
                foreach (DataRow oRow in GetSelectedDataRows())
                {
                    // Rows lacking IS_READ or ROUTING_ID are skipped and stay as they are in the
                    // grid.
                    if (!oRow.Table.Columns.Contains("IS_READ") || !oRow.Table.Columns.Contains("ROUTING_ID")) continue;
                    if (bOnlyChanged && oTools.ConvertToInt(oRow["IS_READ"]) == iIsRead) continue;
                    // Each statement touches only the logged-in user's routing, matched by run,
                    // routing and sub id, with the login name passed through oTools.CompileSQL
                    // before it is embedded.
                    lstSql.Add("UPDATE WF_RUN_ROUTING_HISTORY SET IS_READ = " + iIsRead +
                               " WHERE RUN_ID = " + oTools.ConvertToInt(oRow["RUN_ID"]) +
                               " AND ROUTING_ID = " + oTools.ConvertToInt(oRow["ROUTING_ID"]) +
                               " AND ROUTING_SUB_ID = " + oTools.ConvertToInt(oRow["ROUTING_SUB_ID"]) +
                               " AND SENT_TO = N'" + oTools.CompileSQL(oTools.LoginName) + "'");
                    lstRows.Add(oRow);
                }
                // An empty batch returns success without a database call or a grid refresh.
                if (lstSql.Count == 0)
                    return 1;
                // All statements go out in one ExecuteSQL call; a -1 result becomes an exception
                // so the catch below logs it and returns -1.
                if (oTools.ExecuteSQL(oTools.Native, lstSql.ToArray(), ref saOut, ref sErr) == -1)
                    throw new Exception(sErr);
                // The grid rows change only after the database write succeeded.
                foreach (DataRow oRow in lstRows)
                {
                    oRow["IS_READ"] = iIsRead;
                    // AcceptChanges keeps the local edit from remaining as a pending row change.
                    oRow.AcceptChanges();
                }
                gridView1.RefreshData();
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SetReadStatus", this.Name, "WorkBreakdown");
                }
                catch { }
                return -1;
            }
        }

        #endregion

        #region Search

        /// <summary>Forgets the matches of the last search, so the next Find starts afresh.</summary>
        private void ClearTaskSearch()
        {
            // Clears the previous word, key and project id along with the match position and
            // count.
            sPrevSearchWord = string.Empty;
            sPrevSearchKey = string.Empty;
            sProjectid = string.Empty;
            iSearchCurrentRow = -1;
            iSearchRowCount = 0;
            // Rows.Clear keeps the search table's columns, so it can be refilled later.
            if (oDsTaskSearch != null && oDsTaskSearch.Tables.Count > 0)
                oDsTaskSearch.Tables[0].Rows.Clear();
        }

        #endregion

        #region Legends

        /// <summary>
        /// Shows what the icons of the task grid stand for: the image and description of every item of
        /// the grid's image columns (status, priority, delay, document, sent to).
        /// </summary>
        private void ShowLegends()
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (Form frmLegend = new Form())
            {
                ImageList oImages = new ImageList();
                ListView lvLegend = new ListView { Dock = DockStyle.Fill, View = View.Details, SmallImageList = oImages, HeaderStyle = ColumnHeaderStyle.None, FullRowSelect = true };
                lvLegend.Columns.Add(string.Empty, 300);
                // Items from all six image editors are listed in this order, each with its
                // description.
                foreach (RepositoryItemImageComboBox oEdit in new[] { riicTaskStatus, riicPriority, repositoryItemImageComboBoxDelayed, repositoryItemImageComboBoxDoc, riicSentTo, riicCustSch })
                {
                    ImageList oSource = oEdit.SmallImages as ImageList;
                    foreach (ImageComboBoxItem oItem in oEdit.Items)
                    {
                        int iIndex = -1;
                        // An image is copied only when the item's index falls inside the editor's
                        // image list; otherwise the item is listed with index -1 and no icon.
                        if (oSource != null && oItem.ImageIndex >= 0 && oItem.ImageIndex < oSource.Images.Count)
                        {
                            oImages.Images.Add(oSource.Images[oItem.ImageIndex]);
                            iIndex = oImages.Images.Count - 1;
                        }
                        lvLegend.Items.Add(new ListViewItem(oItem.Description ?? string.Empty, iIndex));
                    }
                }
                // The dialog borrows its title from the Legends nav bar item when that item
                // exists.
                frmLegend.Text = monbiLegends != null ? monbiLegends.Caption : string.Empty;
                frmLegend.StartPosition = FormStartPosition.CenterParent;
                frmLegend.Size = new System.Drawing.Size(340, 360);
                frmLegend.MinimizeBox = frmLegend.MaximizeBox = false;
                frmLegend.Controls.Add(lvLegend);
                frmLegend.ShowDialog(this);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// After switching layouts, search is activated again for the task workspace module.
        /// </summary>
        private void tsmNormal_Click(object sender, EventArgs e)
        {
            try
            {
                NormalView();
                ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK_WORKSPACE, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Switches to the advanced grid and makes it the view of the next start.</summary>
        private void tsmAdvancedView_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // The choice is written under TSK_WS_VIEW / FILE_ID in WrenchConfig.xml beside the
                // executable, which is how it carries over to the next start.
                iViewFileId = (int)DocTypes.Files.AdvancedView;
                Manager.WriteData("TSK_WS_VIEW", "FILE_ID", iViewFileId.ToString(), System.IO.Path.Combine(Application.StartupPath, "WrenchConfig.xml"), ref sErr);
                // Existing view marks are cleared before the advanced layout is applied and the
                // label is set.
                ClearViewMarks();
                AdvancedView();
                if (lbSelectedView != null) lbSelectedView.Text = WMsg.MsgManager.GetCaptions("M_8467") + tsmAdvancedView.Text;
                ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK_WORKSPACE, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Choosing columns reuses the Add New handler with the same sender and arguments.
        /// </summary>
        private void tsmChooseColumns_Click(object sender, EventArgs e)
        {
            tsmAddNew_Click(sender, e);
        }

        /// <summary>
        /// Also empties the search box text, so the next search starts from nothing.
        /// </summary>
        private void tsmClear_Click(object sender, EventArgs e)
        {
            ClearTaskSearch();
            tsmLook.Text = string.Empty;
        }

        /// <summary>
        /// The menu items pass bOnlyChanged false, so every selected row with the needed columns
        /// gets a statement, even rows already in that state.
        /// </summary>
        private void tsmMarkAsRead_Click(object sender, EventArgs e)
        {
            SetReadStatus(1, false);
        }

        private void tsmMarkAsUnread_Click(object sender, EventArgs e)
        {
            SetReadStatus(0, false);
        }

        /// <summary>
        /// The context menu entries call the same SetReadStatus as the toolbar items.
        /// </summary>
        private void cMnuMarkAsRead_Click(object sender, EventArgs e)
        {
            SetReadStatus(1, false);
        }

        private void cMnuMarkAsUnread_Click(object sender, EventArgs e)
        {
            SetReadStatus(0, false);
        }

        /// <summary>Offers Mark as read / unread as the selection needs them.</summary>
        private void tsmOptions_DropDownOpening(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            // The options are toggled each time the drop-down opens, so they reflect the current
            // selection; the error text is not used here.
            Toggle_Task_Options(true, false, ref sErr);
        }

        private void monbiHoldTask_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Hold passes 1 and resume passes 0 to HoldResume.
            HoldResume(1);
        }

        private void monbiResumeTask_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            HoldResume(0);
        }

        private void monbiSendACopy_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // The nav bar link goes through the toolbar's Send a Copy handler.
            tsmSendACopy_Click(sender, EventArgs.Empty);
        }

        private void monbiShowWF_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowSelectedTaskWf();
        }

        private void monbiLegends_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // A legend failure is only logged; no message is shown to the user.
            try
            {
                ShowLegends();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "monbiLegends_LinkClicked", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        #endregion
    }
}
