/*
 * Drives the task workspace's find bar: ActivateTaskSearch fills the column, project and history
 * combos, and SearchGridView uses them to find matching rows and focus them in the grid. Each
 * combo item hides a key after its caption, so a field name or ORDER_ID is read back by skipping a
 * fixed number of leading characters. Matches are copied into oDsTaskSearch and kept across calls
 * while the search word, column and project stay the same. Because of this, repeated
 * First/Next/Previous clicks step through one stored match list. LocateRowByMultipleValues turns a
 * stored match into a grid row handle by comparing ROUTING_ID and ROUTING_SUB_ID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.Utils;
using Shared;

namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : System.Windows.Forms.Form, Shared.ITaskworkspace
    {
        # region Search
        /// <summary>
        /// Which button started the search. Only Next has its own branch below; First and Previous
        /// both take the other branch.
        /// </summary>
        enum SearchType
        {
            First, Next, Previous
        }
        /// <summary>
        /// Runs or continues a search and focuses the current match. The match list, the position
        /// and the previous word, key and project live in form fields, so each call carries on from
        /// the last one. Validation failures and "no match" are raised as exceptions and shown as a
        /// warning by the catch at the end of the method.
        /// </summary>
        void SearchGridView(SearchType eSearchType)
        {
            string sSearchWord = "";
            string strSearchKey = "";
            string strSearchKey1 = "";
            DataRow[] rows = null;
            string sProjectId = "";
            int iCurRowIndex = -1;
            string sProjectRefid = "";
            string sMesg = string.Empty;
            try
            {
                // A column to search in must be chosen before anything else is checked.
                if (tsmSearchin.Text.ToString() == "")
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17116"));
                }
                else
                {
                    // With no workspace data loaded the method does nothing and shows no message.
                    if (oDSTaskWorkspace != null && oDSTaskWorkspace.Tables.Count != 0 && oDSTaskWorkspace.Tables[0].Rows.Count > 0)
                    {
                        #region Getting attributes for search
                         if (tsmProject.Text.ToString().Trim() != "")
                         {
                             // Project items are ORDER_NO, padding and ORDER_ID. Skipping the
                             // first 850 characters and trimming leaves the ORDER_ID. A text
                             // shorter than 850 characters makes Substring throw, and that lands
                             // in the catch below.
                             sProjectId = tsmProject.Text.Substring(850, tsmProject.Text.Length - 850).Trim();
                         }
                        if (tsmSearchin.Text.ToString().Trim() != "")
                        {
                            // Search-in items are caption, padding and FieldName, so this leaves
                            // the DataTable column name to filter on.
                            strSearchKey = tsmSearchin.Text.Substring(850, tsmSearchin.Text.Length - 850).Trim();
                        }
                        // PRIORITY is searched with the priority combo instead of the free-text
                        // box.
                        if (strSearchKey == "PRIORITY")
                        {
                            if (tsmPriority.Text.ToString() == "")
                            {
                                throw new Exception(WMsg.MsgManager.GetMessage("M_17117"));
                            }
                            else
                            {
                                // The selected position, not the displayed text, is what gets
                                // matched against the PRIORITY column. For example, the third
                                // entry searches for 2.
                                sSearchWord = tsmPriority.SelectedIndex.ToString();
                            }
                        }
                        else
                        {
                            if (tsmLook.Text.ToString() == "")
                            {
                                throw new Exception(WMsg.MsgManager.GetMessage("M_17118"));
                            }
                            else
                            {
                                // Free text is matched in upper case after trimming.
                                sSearchWord = tsmLook.Text.Trim().ToUpper();
                            }
                        }
                        // Typed words are added to the search history for this module; priority
                        // picks are not.
                        Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                        if (strSearchKey != "PRIORITY")
                        {
                            oSearch.SaveSearchCombo(tsmLook, Search.CommomSearch.SearhModule.TaskWorkspace);
                        }
                        #endregion
                        #region search from project
                        // A chosen project adds an ORDER_ID filter to every query in this branch.
                        if (sProjectId.Trim() != "")
                        {
                            // The match list is rebuilt only when the word, column or project
                            // changed. Otherwise the stored matches are reused, so repeated clicks
                            // walk through the same result set.
                            if (sPrevSearchWord != sSearchWord || sPrevSearchKey != strSearchKey || sProjectid != sProjectId)
                            {
                                iSearchCurrentRow = -1;
                                // The first search copies the workspace schema with no rows; later
                                // searches empty the existing copy.
                                if (oDsTaskSearch == null || oDsTaskSearch.Tables.Count == 0)
                                {
                                    oDsTaskSearch = oDSTaskWorkspace.Clone();
                                }
                                else
                                {
                                    oDsTaskSearch.Tables["TaskDetails"].Rows.Clear();
                                }
                                // The column's runtime type decides between a prefix LIKE filter
                                // for strings and an equality filter for everything else.
                                switch (oDSTaskWorkspace.Tables[0].Columns[strSearchKey].DataType.ToString())
                                {
                                    case "System.String":
                                        if(strSearchKey == "ST_DATE" ||
                                            strSearchKey == "END_DATE" || 
                                            strSearchKey == "ACT_START_DATE" ||
                                            strSearchKey == "ACT_FINISH_DATE" ||
                                            strSearchKey == "INTR_START_DATE" ||
                                            strSearchKey == "INTR_FINISH_DATE" ||
                                            strSearchKey == "FORCAST_DATE" ||
                                            strSearchKey == "MEETING_DATE" ||
                                            strSearchKey == "BASELINE_START_DATE" ||
                                            strSearchKey == "BASELINE_FINISH_DATE" ||
                                            strSearchKey == "SENT_DATE" )
                                        {
                                        // Date-named and other string columns both get the same
                                        // prefix match, with the word passed through
                                        // oTools.CompileSQL first and the project's ORDER_ID
                                        // appended unquoted.
                                        rows = oDSTaskWorkspace.Tables[0].Select(strSearchKey + " LIKE '" + oTools.CompileSQL(sSearchWord) + "%' " + " and ORDER_ID = " + sProjectId);
                                        }
                                        else
                                            rows = oDSTaskWorkspace.Tables[0].Select(strSearchKey + " LIKE '" + oTools.CompileSQL(sSearchWord) + "%'" + " and ORDER_ID = " + sProjectId);
                                        break;
                                    default:    
                                        // Non-string columns need a numeric word, because it is
                                        // concatenated into the filter without quotes.
                                        if (Tools.IsNumeric(sSearchWord))
                                        {
                                            if (sSearchWord.Contains("."))
                                            {
                                                // A word containing a decimal point also matches
                                                // rows where the column is NULL.
                                                rows = oDSTaskWorkspace.Tables[0].Select("(" + strSearchKey + " = " + sSearchWord + " OR " + strSearchKey + " IS NULL)" + " and ORDER_ID = " + sProjectId);
                                            }
                                            else
                                            {
                                                rows = oDSTaskWorkspace.Tables[0].Select(strSearchKey + " = " + sSearchWord + " and ORDER_ID = " + sProjectId);
                                            }
                                        }
                                        else
                                        {
                                            // A non-numeric word on a non-string column clears the
                                            // search state before reporting, so the next click
                                            // starts a fresh search.
                                            iSearchCurrentRow = -1;
                                            iSearchRowCount = 0;
                                            sPrevSearchWord = "";
                                            sPrevSearchKey = "";
                                            throw new Exception(WMsg.MsgManager.GetMessage("M_17119"));
                                        }
                                        break;
                                }

                                // An empty result resets all search state and reports through the
                                // catch below.
                                if (rows.Length != 0)
                                {
                                    foreach (DataRow dr in rows)
                                    {
                                        // Each match is wrapped in a one-row DataSet and merged
                                        // into the result table with preserveChanges true.
                                        // AcceptChanges then marks the copied rows unchanged.
                                        DataRow[] row = new DataRow[1];
                                        row[0] = dr;
                                        DataSet dataSet = new DataSet();
                                        dataSet.Merge(row);
                                        oDsTaskSearch.Tables[0].Merge(dataSet.Tables[0], true);
                                        oDsTaskSearch.AcceptChanges();
                                    }
                                    // In this branch the position stays -1, so the navigation step
                                    // below picks the first match to show.
                                    iSearchRowCount = rows.Length;
                                }
                                else
                                {
                                    iSearchCurrentRow = -1;
                                    iSearchRowCount = 0;
                                    sPrevSearchWord = "";
                                    sPrevSearchKey = "";
                                    throw new Exception(WMsg.MsgManager.GetMessage("M_17119"));
                                }
                            }
                        }
                        else
                        {
                            // Same rebuild rule as the project branch, but with no ORDER_ID
                            // filter, so matches can come from any project.
                            if (sPrevSearchWord != sSearchWord || sPrevSearchKey != strSearchKey || sProjectid != sProjectId)
                            {
                                iSearchCurrentRow = -1;
                                if (oDsTaskSearch == null || oDsTaskSearch.Tables.Count == 0)
                                {
                                    oDsTaskSearch = oDSTaskWorkspace.Clone();
                                }
                                else
                                {
                                    oDsTaskSearch.Tables[0].Rows.Clear();
                                }
                                switch (oDSTaskWorkspace.Tables[0].Columns[strSearchKey].DataType.ToString())
                                {
                                    case "System.String":
                                        if(strSearchKey == "SCH_START_DATE_STR" ||
                                            strSearchKey == "SCH_FINISH_DATE_STR" ||
                                            strSearchKey == "ACT_START_DATE_STR" ||
                                            strSearchKey == "ACT_FINISH_DATE_STR" ||
                                            strSearchKey == "INTR_START_DATE_STR" ||
                                            strSearchKey == "INTR_FINISH_DATE_STR" ||
                                            strSearchKey == "FORCAST_DATE_STR" ||
                                            strSearchKey == "MEETING_DATE_STR" ||
                                            strSearchKey == "BASELINE_START_DATE_STR"||
                                            strSearchKey == "BASELINE_FINISH_DATE_STR" ||
                                            strSearchKey == "SENT_DATE_STR"  )
                                    {
                                        // Both the _STR date columns and other string columns use
                                        // the same prefix LIKE match across all projects.
                                        rows = oDSTaskWorkspace.Tables[0].Select(strSearchKey + " LIKE '" + oTools.CompileSQL(sSearchWord) + "%'");
                                        }
                                        else
                                            rows = oDSTaskWorkspace.Tables[0].Select(strSearchKey + " LIKE '" + oTools.CompileSQL(sSearchWord) + "%'");
                                        break;
                                    default:
                                        if (Tools.IsNumeric(sSearchWord))
                                        {
                                            if (sSearchWord.Contains("."))
                                            {
                                                // Without a project filter, the decimal-point case
                                                // is simply equality OR IS NULL on the column.
                                                rows = oDSTaskWorkspace.Tables[0].Select(strSearchKey + " = " + sSearchWord + " OR " + strSearchKey + " IS NULL");
                                            }
                                            else
                                            {
                                                rows = oDSTaskWorkspace.Tables[0].Select(strSearchKey + " = " + sSearchWord);
                                            }
                                        }
                                        else
                                        {
                                            iSearchCurrentRow = -1;
                                            iSearchRowCount = 0;
                                            sPrevSearchWord = "";
                                            sPrevSearchKey = "";
                                            throw new Exception(WMsg.MsgManager.GetMessage("M_17119"));
                                        }
                                        break;
                                }

                                // Unlike the project branch, the position starts at the last match
                                // here, and the navigation step then moves from there.
                                if (rows.Length != 0)
                                {
                                    foreach (DataRow dr in rows)
                                    {
                                        DataRow[] row = new DataRow[1];
                                        row[0] = dr;
                                        DataSet dataSet = new DataSet();
                                        dataSet.Merge(row);
                                        oDsTaskSearch.Tables[0].Merge(dataSet.Tables[0], true);
                                        oDsTaskSearch.AcceptChanges();
                                    }
                                    iSearchRowCount = rows.Length;
                                    // With three matches the position becomes 2. Next then moves
                                    // it to 1, while First or Previous wraps it to 0.
                                    iSearchCurrentRow = iSearchRowCount - 1;
                                }
                                else
                                {
                                    iSearchCurrentRow = -1;
                                    iSearchRowCount = 0;
                                    sPrevSearchWord = "";
                                    sPrevSearchKey = "";
                                    throw new Exception(WMsg.MsgManager.GetMessage("M_17119"));
                                }
                            }
                        }
                        #endregion
                        // These are stored before the navigation step so the next call can tell
                        // whether the criteria changed.
                        sPrevSearchWord = sSearchWord;
                        sPrevSearchKey = strSearchKey;
                        #region Operations on next or prev click
                        // The position counts down from the end and wraps from 0 back to the last
                        // match. Previous counts up instead, wrapping from the last match back to
                        // 0, and also resets any out-of-range position.
                        if (eSearchType == SearchType.Next)
                        {
                            // Worked example with three matches and the position at -1 (project
                            // branch): Next gives 2, while First or Previous gives 0.
                            if (iSearchCurrentRow > 0)
                            {
                                iSearchCurrentRow--;
                            }
                            else
                            {
                                iSearchCurrentRow = iSearchRowCount - 1;
                            }
                        }
                        else
                        {
                            // With three matches, positions 0 and 1 advance by one, and 2 or -1
                            // both become 0.
                            if (iSearchCurrentRow >= 0 && iSearchCurrentRow < iSearchRowCount - 1)
                            {
                                iSearchCurrentRow++;
                            }
                            else
                            {
                                iSearchCurrentRow = 0;
                            }
                        }
                        #endregion

                        #region Focusing the matching row in the grid
                        // Guards against an empty match list, where the count is 0 and no row can
                        // be read.
                        if (iSearchCurrentRow > -1 && iSearchCurrentRow < iSearchRowCount)
                        {
                            int iUMid = -1;
                            int iSubUMid = -1;
                            // A match is identified in the grid by its ROUTING_ID and
                            // ROUTING_SUB_ID pair, read here as integers.
                            iSubUMid = System.Convert.ToInt32(oDsTaskSearch.Tables[0].Rows[iSearchCurrentRow]["ROUTING_SUB_ID"].ToString());
                            iUMid = System.Convert.ToInt32(oDsTaskSearch.Tables[0].Rows[iSearchCurrentRow]["ROUTING_ID"].ToString());
                            if(sProjectId == "")
                            {
                                // With no project chosen, the match's own ORDER_ID fills
                                // sProjectId for the rest of this block.
                                iCurRowIndex = System.Convert.ToInt32(oDsTaskSearch.Tables[0].Rows[iSearchCurrentRow]["ORDER_ID"].ToString());
                                sProjectId = iCurRowIndex.ToString();
                            }
                            sProjectRefid = iUMid.ToString();
                            string sCurRowIndex;
                           
                            sCurRowIndex = iCurRowIndex.ToString();
                            // Both casts take the grid's focused view; the GridView reference is
                            // used for focus and selection, and the ColumnView reference for the
                            // row lookup.
                            GridView view = (GridView)grdTasks.FocusedView;
                            ColumnView cView = (ColumnView)grdTasks.FocusedView;               
                            
                            if (view != null)
                            {
                                view.ClearSelection();
                                GridColumn[] columns = new GridColumn[2] 
                                      {
                                      view.Columns["ROUTING_ID"], view.Columns["ROUTING_SUB_ID"]                                                                                     
                                      };
                                // The values are boxed Int32s, so they only match grid cells that
                                // also hold Int32 values.
                                object[] values = new object[2] 
                                      { 
                                          iUMid, iSubUMid                                                                                       
                                      };
                                if (columns != null)
                                {
                                    // The search starts at handle 0. A miss returns Int32.MinValue
                                    // and leaves the current focus and selection cleared.
                                    int iRowHandle = LocateRowByMultipleValues(cView, columns, values, 0);
                                    if (iRowHandle != Int32.MinValue)
                                    {
                                        view.FocusedRowHandle = iRowHandle;
                                        view.MakeRowVisible(iRowHandle, false);
                                        view.SelectRow(iRowHandle);
                                    }
                                }
                            }
                            // In all-projects mode the stored project is reset to "" even though
                            // sProjectId now holds the match's ORDER_ID. This keeps the next
                            // comparison with an empty project equal, so the match list is reused.
                            if (tsmProject.Text.ToString().Trim() != "")
                            {
                                sProjectid = sProjectId;
                            }
                            else
                            {
                                sProjectid = "";
                            }

                        }
                        #endregion
                    }
                }
            }
            catch (Exception exc)
            {
                // The full exception text, not just Message, is checked for the message text
                // M_17120. When found, the fixed message M_2418 is shown instead.
                sMesg = exc.ToString();
                if (sMesg.Contains(WMsg.MsgManager.GetMessage("M_17120")))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2418"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        #region Implementation of Locate Row Based On Multiple Columns.

        /// <summary>
        /// Returns the handle of the first row at or after startRowHandle whose cells equal every
        /// given value, in column order. It returns Int32.MinValue when there is no such row or
        /// when the column and value arrays differ in length.
        /// </summary>
        public int LocateRowByMultipleValues(ColumnView view, GridColumn[] columns, object[] values, int startRowHandle)
        {
            if (columns.Length != values.Length) return Int32.MinValue;

            // For a GridView, DataRowCount counts data rows only, so the loop visits handles from
            // 0 to count minus 1 and never visits group rows.
            int iRows;
            if (view is CardView)
                iRows = (view as CardView).RowCount;
            else iRows = (view as GridView).DataRowCount;
            bool rowFound;
            object currentValue;

            // Each row checks all columns with no early exit; a single mismatch marks the row as
            // not found.
            for (int rowHandle = startRowHandle; rowHandle < iRows; rowHandle++)
            {
                rowFound = true;
                for (int i = 0; i < columns.Length; i++)
                {
                    currentValue = view.GetRowCellValue(rowHandle, columns[i]);
                    // Equals on boxed values needs matching types as well as equal values, so an
                    // Int32 5 does not equal a Decimal 5.
                    if (!currentValue.Equals(values[i]))
                        rowFound = false;
                }
                // The first row that matches is returned, so with duplicate key pairs only the
                // lowest handle is ever found.
                if (rowFound) return rowHandle;
            }
            return Int32.MinValue;
        }
        #endregion Implementation of Locate Row Based On Multiple Columns
        #endregion Search

        /// <summary>
        /// Readies the find bar: resets the text box, optionally reloads the project list, and
        /// rebuilds the column list only when the number of visible grid columns has changed.
        /// Errors are shown as a warning instead of being thrown.
        /// </summary>
        public void ActivateTaskSearch(Search.CommomSearch.SearhModule oSerach, bool bProjectClear)
        {
            try
            {
                // Only the free-text box is shown at this point; the status and priority pickers
                // stay hidden.
                this.tsmStatus.Visible = false;
                this.tsmPriority.Visible = false;
                this.tsmLook.Visible = true;
                this.tsmLook.Text = "";
                if (bProjectClear)
                {
                    this.tsmProject.Items.Clear();
                    // The first item holds only padding, so choosing it leaves an empty project
                    // after trimming and searches across all projects.
                    this.tsmProject.Items.Add(oTools.GetString(" ", 1000));
                    if (oDSTaskWorkspace != null && oDSTaskWorkspace.Tables.Count > 0)
                    {
                        for (int iCount = 0; iCount < oDSTaskWorkspace.Tables[0].Rows.Count; iCount++)
                        {
                            // FindString matches by prefix, so an order is added only when no
                            // existing item begins with its ORDER_NO. Blank ORDER_NO values are
                            // skipped.
                            if (oDSTaskWorkspace.Tables[0].Rows[iCount]["ORDER_NO"].ToString() != String.Empty &&
                                tsmProject.FindString(oDSTaskWorkspace.Tables[0].Rows[iCount]["ORDER_NO"].ToString()) == -1)
                                tsmProject.Items.Add(oDSTaskWorkspace.Tables[0].Rows[iCount]["ORDER_NO"].ToString() +
                                    oTools.GetString(" ", 1000) + oDSTaskWorkspace.Tables[0].Rows[iCount]["ORDER_ID"].ToString());
                        }
                    }
                }

                // The cached visible column count decides whether the column list needs
                // rebuilding.
                if (iVisibleColCount != this.gridView1.Columns.View.VisibleColumns.Count)
                {
                    this.tsmSearchin.Items.Clear();
                    iVisibleColCount = this.gridView1.Columns.View.VisibleColumns.Count;
                }
                else
                {
                    // An unchanged count leaves the column list as it is and returns early, which
                    // also skips reloading the search history below.
                    return;
                }
                this.tsmSearchin.Items.Clear();
                for (int iCount = 0; iCount < this.gridView1.Columns.View.VisibleColumns.Count; iCount++)
                {
                    // Columns that are hidden and ungrouped, have a blank caption, are the first
                    // visible column, or are named grdRcvdDate are left out.
                    if ((this.gridView1.Columns.View.VisibleColumns[iCount].VisibleIndex == -1 && this.gridView1.Columns.View.VisibleColumns[iCount].GroupIndex == -1) ||
                        this.gridView1.Columns.View.VisibleColumns[iCount].Caption.Trim() == "" || this.gridView1.Columns.View.VisibleColumns[iCount].VisibleIndex == 0 || this.gridView1.Columns.View.VisibleColumns[iCount].Name == "grdRcvdDate")
                    { }
                    else
                    {
                        // Columns whose name contains DATE, and gridColumn2 and gridColumn3, are
                        // also left out of the list.
                        if (this.gridView1.Columns.View.VisibleColumns[iCount].Name.ToUpper().Contains("DATE")
                            || this.gridView1.Columns.View.VisibleColumns[iCount].Name == "gridColumn2"
                            || this.gridView1.Columns.View.VisibleColumns[iCount].Name == "gridColumn3")
                        {
                            continue;
                        }
                        else
                            this.tsmSearchin.Items.Add(this.gridView1.Columns.View.VisibleColumns[iCount].Caption + oTools.GetString(" ", 1000) + this.gridView1.Columns.View.VisibleColumns[iCount].FieldName);
                    }
                }

                // Items start with the caption, so sorting orders the list by caption while the
                // field name stays hidden at the end.
                this.tsmSearchin.Sorted = true;

                // Reloads the saved words for this module into the free-text box, the same history
                // that SearchGridView adds to.
                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                oSearch.FillSearchCombo(this.tsmLook, global::Search.CommomSearch.SearhModule.TaskWorkspace);

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


    }
}
