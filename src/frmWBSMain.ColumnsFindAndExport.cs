using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        #region Columns of the task views

        /// <summary>Field of each caption offered in the find bar.</summary>
        private Dictionary<string, string> dicFindFields = new Dictionary<string, string>();

        /// <summary>Area and system columns added to the grid by AddAreaLevelColumnstoGridAndTreelist.</summary>
        private List<GridColumn> lstAreaColumns = new List<GridColumn>();

        /// <summary>Gives the task columns of the grid and tree their editors (text limits, numbers, progress bars) and registers them.</summary>
        private void AssignRepositoryItems()
        {
            var aGrid = new[] {
                new { Col = gcTaskName, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)riteTaskName },
                new { Col = gcRemarks, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)riteTaskRemarks },
                new { Col = gcTaskCode, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)riteTaskCode },
                new { Col = gcDocNo, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)ribeDocumentNumber },
                new { Col = gcClientDocNo, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)ribeClientNumber },
                new { Col = gcVendorDocNo, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)ribeVendorNumber },
                new { Col = gcSheetNo, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)riteSheetNo },
                new { Col = gcCustWeight, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)riseCustomerWeightage },
                new { Col = gcWeightage, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)riseWeightage },
                new { Col = gcContributionToProject, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)riseBudgettedDuration },
                new { Col = gcPerProgress, Item = (DevExpress.XtraEditors.Repository.RepositoryItem)ripbPercentage } };
            foreach (var a in aGrid)
            {
                if (a.Col == null) continue;
                a.Col.ColumnEdit = a.Item;
                if (!grdTasks.RepositoryItems.Contains(a.Item)) grdTasks.RepositoryItems.Add(a.Item);
            }
            foreach (TreeListColumn oCol in xtlTasks.Columns)
            {
                if (oCol.ColumnEdit != null) continue;
                DevExpress.XtraEditors.Repository.RepositoryItem oItem =
                    oCol.FieldName == "TASK_NAME" ? riteTaskName : oCol.FieldName == "REMARKS" ? riteTaskRemarks : oCol.FieldName == "TASK_CODE" ? riteTaskCode
                    : oCol.FieldName == "DOC_NO" ? riteDocNo : oCol.FieldName == "SHEET_NO" ? riteSheetNo : oCol.FieldName == "CUST_WEIGHTAGE" ? riseCustomerWeightage
                    : oCol.FieldName == "WEIGHTAGE" ? riseWeightage : (DevExpress.XtraEditors.Repository.RepositoryItem)null;
                if (oItem == null) continue;
                oCol.ColumnEdit = oItem;
                if (!xtlTasks.RepositoryItems.Contains(oItem)) xtlTasks.RepositoryItems.Add(oItem);
            }
        }

        /// <summary>Removes the custom characteristic columns a view added (tree tlcChar_1*, grid gcChar_1*).</summary>
        private void RemoveCustumCharColumns()
        {
            foreach (GridColumn oCol in gvTasks.Columns.Where(c => c.Name.StartsWith("gcChar_1")).ToList()) gvTasks.Columns.Remove(oCol);
            foreach (TreeListColumn oCol in xtlTasks.Columns.Cast<TreeListColumn>().Where(c => c.Name.StartsWith("tlcChar_1") && !c.Name.Contains("_LEVEL_")).ToList())
                xtlTasks.Columns.Remove(oCol);
        }

        /// <summary>Gives the grid its default layout again: no grouping or sorting, the default view file when there is one.</summary>
        private void RestoreDefaults()
        {
            gvTasks.ClearGrouping();
            gvTasks.ClearSorting();
            string sFileName = oTools.ApplicationPath + "\\DefaultView\\WBSDefaultView.xml";
            if (File.Exists(sFileName)) gvTasks.RestoreLayoutFromXml(sFileName);
            if (gvTasks.Columns["SLNO"] != null) gvTasks.Columns["SLNO"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
        }

        /// <summary>Before cells are pasted into the grid, lets only the columns the focused task may change be edited.</summary>
        private void CustomizeColumns()
        {
            if (gvTasks.FocusedRowHandle >= 0) checkColumnEdit(gvTasks.FocusedRowHandle);
        }

        /// <summary>Removes the area and system columns added by AddAreaLevelColumnstoGridAndTreelist.</summary>
        private void RemoveAreaLvls()
        {
            foreach (GridColumn oCol in lstAreaColumns)
                if (gvTasks.Columns.Contains(oCol)) gvTasks.Columns.Remove(oCol);
            lstAreaColumns.Clear();
        }

        /// <summary>Offers the area and system of the tasks as grid columns (hidden, in the customization list).</summary>
        private void AddAreaLevelColumnstoGridAndTreelist()
        {
            foreach (string[] a in new[] { new[] { "AREA_CODE", "Area" }, new[] { "AREA_DESCRIPTION", "Area Description" },
                new[] { "SYSTEM_CODE", "System" }, new[] { "SYSTEM_DESCRIPTION", "System Description" } })
            {
                if (gvTasks.Columns.ColumnByFieldName(a[0]) != null) continue;
                GridColumn oCol = new GridColumn { Name = "gcAreaLevel_" + a[0], FieldName = a[0], Caption = a[1], Visible = false, Width = 100 };
                oCol.OptionsColumn.AllowEdit = false;
                oCol.OptionsColumn.ShowInCustomizationForm = true;
                lstAreaColumns.Add(oCol);
                gvTasks.Columns.Add(oCol);
            }
        }

        /// <summary>Lists the columns of the active view in the column jump box (COLM_NAME = column name, CAPTION).</summary>
        private void FillFilterColumns()
        {
            oDtTreeColumns = new DataTable();
            oDtTreeColumns.Columns.Add("COLM_NAME", typeof(string));
            oDtTreeColumns.Columns.Add("CAPTION", typeof(string));
            if (iActiveView == 0)
            {
                foreach (TreeListColumn oCol in xtlTasks.Columns)
                    if (oCol.Visible || oCol.OptionsColumn.ShowInCustomizationForm) oDtTreeColumns.Rows.Add(oCol.Name, oCol.Caption);
            }
            else
            {
                foreach (GridColumn oCol in gvTasks.Columns)
                    if (oCol.Visible || oCol.OptionsColumn.ShowInCustomizationForm) oDtTreeColumns.Rows.Add(oCol.Name, oCol.Caption.Length > 0 ? oCol.Caption : oCol.FieldName);
            }
            oDtTreeColumns.DefaultView.Sort = "CAPTION";
            // Binding selects the first column: the jump box starts empty and no column is focused by it.
            tscmbColumnFilter.SelectedIndexChanged -= tscmbColumnFilter_SelectedIndexChanged;
            tscmbColumnFilter.ComboBox.BindingContext = BindingContext;
            tscmbColumnFilter.ComboBox.DataSource = null;
            tscmbColumnFilter.ComboBox.DisplayMember = "CAPTION";
            tscmbColumnFilter.ComboBox.ValueMember = "COLM_NAME";
            tscmbColumnFilter.ComboBox.DataSource = oDtTreeColumns.DefaultView;
            tscmbColumnFilter.SelectedIndex = -1;
            tscmbColumnFilter.SelectedIndexChanged += tscmbColumnFilter_SelectedIndexChanged;
        }

        /// <summary>Brings the grid column named sColumnName into view (showing it when it may be shown) and marks its header.</summary>
        private void FocusGridColumn(string sColumnName)
        {
            if (sColumnName.Length == 0) { clearColumnSearch(); return; }
            GridColumn oCol = gvTasks.Columns.ColumnByName(sColumnName);
            if (oCol == null)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3248"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ResetColHeaderColour();
            if (!oCol.Visible && oCol.OptionsColumn.ShowInCustomizationForm) oCol.VisibleIndex = gvTasks.Columns.Count + 1;
            if (!oCol.Visible) return;
            gvTasks.FocusedColumn = oCol;
            oCol.AppearanceHeader.ForeColor = System.Drawing.Color.Blue;
            tscmbColumnFilter.Text = string.Empty;
        }

        /// <summary>Gives every column header of the tree and grid its normal colour back.</summary>
        private void ResetColHeaderColour()
        {
            foreach (TreeListColumn oCol in xtlTasks.Columns) oCol.AppearanceHeader.ForeColor = DevExpress.Utils.AppearanceDefault.Control.ForeColor;
            foreach (GridColumn oCol in gvTasks.Columns) oCol.AppearanceHeader.ForeColor = DevExpress.Utils.AppearanceDefault.Control.ForeColor;
        }

        /// <summary>Hides the predecessor column of the tree.</summary>
        private void HidePredecessorDetails()
        {
            tcPrdecessors.Visible = false;
        }

        /// <summary>Shows the predecessors of the tasks in the tree, or hides them again.</summary>
        private void DisplayTaskRelations()
        {
            if (tcPrdecessors.Visible) { HidePredecessorDetails(); return; }
            if (!sViewColumns.Contains("PRED_DETAILS")) { sViewColumns = sViewColumns + ",PRED_DETAILS"; RefreshWBS(); }
            DataTable oDt = oDsTasks.Tables["TASKS"];
            if (!oDt.Columns.Contains("PRED_DETAILS_STR")) oDt.Columns.Add("PRED_DETAILS_STR", typeof(string));
            if (oDt.Columns.Contains("PRED_DETAILS"))
                foreach (DataRow oRow in oDt.Rows) oRow["PRED_DETAILS_STR"] = oRow["PRED_DETAILS"];
            oDt.AcceptChanges();
            tcPrdecessors.Visible = true;
        }

        /// <summary>Shows or hides the earned value (EVMS) columns of the grid: early and late dates and percentages.</summary>
        private void ShowEVMSColumns(bool bShow)
        {
            foreach (GridColumn oCol in new[] { gcEarlyStartDate, gcEarlyFinishDate, gcLateStartDate, gcLateFinishDate, gcEarlyPercentage, gcLatePercentage })
            {
                oCol.OptionsColumn.ShowInCustomizationForm = true;
                oCol.Visible = bShow;
            }
        }

        /// <summary>The ids of the tasks the active view lists, comma separated in rsIds; 1 when there is at least one.</summary>
        private int GetAllListedTaskIDs(ref string rsIds)
        {
            List<string> lIds = new List<string>();
            if (iActiveView == 0)
            {
                Stack<TreeListNode> stNodes = new Stack<TreeListNode>(xtlTasks.Nodes);
                while (stNodes.Count > 0)
                {
                    TreeListNode oNode = stNodes.Pop();
                    lIds.Add(oNode["TASK_ID"].ToString());
                    foreach (TreeListNode oChild in oNode.Nodes) stNodes.Push(oChild);
                }
            }
            else
            {
                for (int i = 0; i < gvTasks.RowCount; i++)
                {
                    DataRow oRow = gvTasks.GetDataRow(gvTasks.GetVisibleRowHandle(i));
                    if (oRow != null) lIds.Add(oRow["TASK_ID"].ToString());
                }
            }
            rsIds = string.Join(",", lIds.Where(s => s.Length > 0));
            return rsIds.Length > 0 ? 1 : -1;
        }

        /// <summary>The rows (DataRowView) of a group row of the grid and of the groups inside it.</summary>
        public void getChildRows(GridView view, int groupRowHandle, ref System.Collections.ArrayList childRows)
        {
            if (!view.IsGroupRow(groupRowHandle)) return;
            for (int i = 0; i < view.GetChildRowCount(groupRowHandle); i++)
            {
                int iChild = view.GetChildRowHandle(groupRowHandle, i);
                if (view.IsGroupRow(iChild)) getChildRows(view, iChild, ref childRows);
                else if (view.GetRow(iChild) != null) childRows.Add(view.GetRow(iChild));
            }
        }

        /// <summary>
        /// Micro-scheduling of the listed tasks (bbiAllTasks, bAll) or the selected ones (bbiSelectedTasks): on the date basis
        /// chosen in frmMicoscheduling, the finish dates of the rules of each task's current revision are spread between the
        /// task's start and finish by each rule's COMPLETION_PERCENTAGE (planned on the plan dates, forecast on the forecast
        /// dates, or forecast equal to planned); a basis not chosen keeps its dates. The WBS is refreshed after.
        /// </summary>
        private void MicroScheduleTasks(bool bAll)
        {
            if (oDsTasks == null || !oDsTasks.Tables.Contains("TASKS")) return;
            List<object> lIds = (bAll ? oDsTasks.Tables["TASKS"].DefaultView.ToTable() : SelectedTaskRows()).Rows.Cast<DataRow>().Select(r => r["TASK_ID"]).ToList();
            frmMicoscheduling oMicro = new frmMicoscheduling(ref oTools);
            if (oMicro.ShowDialog(this) != DialogResult.OK) return;
            string sErr = string.Empty;
            DataTable oRules = ModuleKit.Db.Table(oTools, ref sErr, "SELECT TR.TASK_ID, TR.TASK_REV_NO, TR.RULE_ID, TR.COMPLETION_PERCENTAGE, WD.PLAN_START_DATE, WD.PLAN_FINISH_DATE, WD.FORECAST_START_DATE, " +
                "WD.FORECAST_FINISH_DATE FROM WBS_TASK_RULES TR INNER JOIN WBS_DETAILS WD ON WD.TASK_ID = TR.TASK_ID AND WD.TASK_REVNO = TR.TASK_REV_NO WHERE TR.TASK_ID IN ({0})", lIds);
            if (oRules == null) throw new Exception(sErr);
            List<string> lSql = new List<string>();
            foreach (DataRow r in oRules.Rows)
            {
                Func<string, object> fSpread = s => r[s + "_START_DATE"] is DateTime && r[s + "_FINISH_DATE"] is DateTime ? (object)((DateTime)r[s + "_START_DATE"]).AddDays(Math.Round(
                    ((DateTime)r[s + "_FINISH_DATE"] - (DateTime)r[s + "_START_DATE"]).TotalDays * (double)((r["COMPLETION_PERCENTAGE"] as decimal?) ?? 0) / 100)) : null;
                object oPlan = oMicro.bPlannedChecked ? fSpread("PLAN") : null;
                lSql.Add(ModuleKit.Db.Sql(oTools, "UPDATE WBS_TASK_RULES SET PLAN_FINISH_DATE = COALESCE({0}, PLAN_FINISH_DATE), FORECAST_FINISH_DATE = COALESCE({1}, FORECAST_FINISH_DATE), LAST_EDITED_BY = {2}, " +
                    "LAST_EDITED_ON = {3} WHERE TASK_ID = {4} AND TASK_REV_NO = {5} AND RULE_ID = {6}", oPlan, oMicro.bForecastChecked ? fSpread("FORECAST") : oMicro.bForecastEqlsPlanned ? oPlan : null,
                    oTools.LoginName, ModuleKit.Db.Now(oTools), r["TASK_ID"], r["TASK_REV_NO"], r["RULE_ID"]));
            }
            if (lSql.Count > 0 && ModuleKit.Db.Exec(oTools, ref sErr, lSql.ToArray()) != 1) throw new Exception(sErr);
            RefreshWBS();
        }

        /// <summary>
        /// Saves the edited rows of the advanced grid (ROW_STATUS other than 'O') and returns how many
        /// there were; 0 when nothing needed saving.
        /// </summary>
        private int SaveTaskDetails()
        {
            string sErr = string.Empty;
            if (oDsTasks == null || !oDsTasks.Tables.Contains("TASKS") || !oDsTasks.Tables["TASKS"].Columns.Contains("ROW_STATUS")) return 0;
            gvTasks.PostEditor();
            DataRow[] aRows = oDsTasks.Tables["TASKS"].Select("ROW_STATUS <> 'O'");
            if (aRows.Length == 0) return 0;
            if (UpdateTaskToServer(oDsTasks, true, ref sErr) != 1) throw new Exception(sErr);
            foreach (DataRow oRow in aRows) oRow["ROW_STATUS"] = "O";
            oDsTasks.AcceptChanges();
            oDsWBSOriginal = oDsTasks.Copy();
            isaveEnable = 1;
            return aRows.Length;
        }

        #endregion

        #region Find bar

        /// <summary>Readies the find bar: the columns of the active view can be searched, the task name first.</summary>
        private void ActivateTaskSearch()
        {
            string sSelected = tsmFindCriteria.SelectedItem as string;
            dicFindFields.Clear();
            tsmFindCriteria.Items.Clear();
            IEnumerable<KeyValuePair<string, string>> oCols = iActiveView == 0
                ? xtlTasks.VisibleColumns.Cast<TreeListColumn>().Select(c => new KeyValuePair<string, string>(c.Caption, c.FieldName))
                : gvTasks.VisibleColumns.Cast<GridColumn>().Select(c => new KeyValuePair<string, string>(c.Caption.Length > 0 ? c.Caption : c.FieldName, c.FieldName));
            foreach (KeyValuePair<string, string> kv in oCols)
            {
                if (string.IsNullOrEmpty(kv.Key) || string.IsNullOrEmpty(kv.Value) || dicFindFields.ContainsKey(kv.Key)) continue;
                dicFindFields[kv.Key] = kv.Value;
                tsmFindCriteria.Items.Add(kv.Key);
            }
            string sDefault = sSelected != null && dicFindFields.ContainsKey(sSelected) ? sSelected : dicFindFields.FirstOrDefault(kv => kv.Value == "TASK_NAME").Key;
            if (sDefault != null) tsmFindCriteria.SelectedItem = sDefault;
            else if (tsmFindCriteria.Items.Count > 0) tsmFindCriteria.SelectedIndex = 0;
            tsmFind.Enabled = tsmFindPrevious.Enabled = tsmFindCriteria.Items.Count > 0;
            if (tsmFindText.Visible) tsmFindText.Focus();
        }

        /// <summary>Empties the find bar.</summary>
        private void ClearTaskSearch()
        {
            tsmFindText.Text = string.Empty;
            tsmCBStatus.SelectedIndex = -1;
            tsmPriority.SelectedIndex = -1;
            clearColumnSearch();
        }

        /// <summary>Field the find bar searches in.</summary>
        private string FindField
        {
            get
            {
                string sCaption = tsmFindCriteria.SelectedItem as string, sField;
                return sCaption != null && dicFindFields.TryGetValue(sCaption, out sField) ? sField : "TASK_NAME";
            }
        }

        /// <summary>
        /// Focuses the next (or previous) task whose searched column holds the text of the find bar
        /// (for status and priority: has the chosen value), starting after the focused task and wrapping round.
        /// </summary>
        private void FindTask(SearchType eDirection)
        {
            string sField = FindField;
            string sText = sField == "PRIORITY" && tsmPriority.SelectedIndex >= 0 ? tsmPriority.SelectedIndex.ToString() : tsmFindText.Text.Trim();
            if (sText.Length == 0 || oDsTasks == null || !oDsTasks.Tables.Contains("TASKS")) return;
            bool bExact = sField == "STATUS" || sField == "PRIORITY";
            Func<object, string, bool> Matches = (oValue, sDisplay) => bExact ? Convert.ToString(oValue) == sText
                : (sDisplay ?? Convert.ToString(oValue)).IndexOf(sText, StringComparison.CurrentCultureIgnoreCase) >= 0;
            if (iActiveView == 0)
            {
                List<TreeListNode> lNodes = new List<TreeListNode>();
                Action<TreeListNodes> Walk = null;
                Walk = n => { foreach (TreeListNode o in n) { lNodes.Add(o); Walk(o.Nodes); } };
                Walk(xtlTasks.Nodes);
                int iStart = xtlTasks.FocusedNode != null ? lNodes.IndexOf(xtlTasks.FocusedNode) : -1;
                for (int i = 1; i <= lNodes.Count; i++)
                {
                    int iIndex = ((eDirection == SearchType.Next ? iStart + i : iStart - i) % lNodes.Count + lNodes.Count) % lNodes.Count;
                    TreeListNode oNode = lNodes[iIndex];
                    if (!Matches(oNode[sField], xtlTasks.Columns[sField] != null ? oNode.GetDisplayText(sField) : null)) continue;
                    for (TreeListNode p = oNode.ParentNode; p != null; p = p.ParentNode) p.Expanded = true;
                    xtlTasks.Selection.Clear();
                    xtlTasks.FocusedNode = oNode;
                    oNode.Selected = true;
                    return;
                }
            }
            else
            {
                int iCount = gvTasks.RowCount;
                int iStart = gvTasks.GetVisibleIndex(gvTasks.FocusedRowHandle);
                for (int i = 1; i <= iCount; i++)
                {
                    int iHandle = gvTasks.GetVisibleRowHandle(((eDirection == SearchType.Next ? iStart + i : iStart - i) % iCount + iCount) % iCount);
                    if (!gvTasks.IsDataRow(iHandle)) continue;
                    if (!Matches(gvTasks.GetRowCellValue(iHandle, sField), gvTasks.Columns[sField] != null ? gvTasks.GetRowCellDisplayText(iHandle, sField) : null)) continue;
                    gvTasks.ClearSelection();
                    gvTasks.FocusedRowHandle = iHandle;
                    gvTasks.SelectRow(iHandle);
                    return;
                }
            }
            MessageBox.Show("No task matches '" + sText + "'.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region Import and export

        /// <summary>Imports tasks into the WBS from a file (iSource 0) or an Excel template (1), Excel or MS Project (bMSProject).</summary>
        private void ShowImport(int iSource, bool bMSProject)
        {
            TaskLink_ImportFromExcel(false, bMSProject);
        }

        /// <summary>
        /// Copies the task structure of another WBS of the project (picked in the WBS search) into this
        /// empty WBS, through the WBS clipboard and the paste of WBSTools.
        /// </summary>
        private void ShowImportTaskFromOrder()
        {
            DataSet oDsWbs = new DataSet(), oDsTaskList = new DataSet(), oDsFilter = new DataSet();
            string sTables = string.Empty, sErr = string.Empty;
            if (new Search.CommomSearch(ref oTools).Get_WBS(ref oDsWbs, false, ref sTables, ref sErr) != 1 || oDsWbs == null
                || oDsWbs.Tables.Count == 0 || oDsWbs.Tables[0].Select("ICHK = 1").Length == 0)
            {
                if (sErr.Length > 0) throw new Exception(sErr);
                return;
            }
            int iSourceWbs = oTools.ConvertToInt(oDsWbs.Tables[0].Select("ICHK = 1")[0]["WBS_ID"].ToString());
            if (iSourceWbs <= 0 || iSourceWbs == iWBS_ID) return;
            if (oNucleus_WBS.GetTaskList(iSourceWbs, new string[0], false, ref oDsTaskList, ref oDsFilter, ref sErr) < 1) throw new Exception(sErr);
            DataTable oDt = oDsTaskList.Tables["TASKS"];
            if (oDt.Rows.Count == 0) return;
            DataSet oDsCopy = new DataSet();
            oDt.DefaultView.RowFilter = "PARENT_ID IS NULL OR PARENT_ID = 0";
            oDsCopy.Tables.Add(oDt.DefaultView.ToTable());
            WBSTools oTool = new WBSTools(ref oTools);
            if (oTool.CopyTask(oDsCopy, sClipBoardFileName, sClipBoardFileName_Resource, (int)TaskOperation.Copy, ref sErr) < 1) throw new Exception(sErr);
            if (oTool.PasteTask(sClipBoardFileName, (int)TaskOperation.Copy, iWBS_ID, null, ref sErr) < 1 && sErr.Length > 0) throw new Exception(sErr);
            RefreshWBS();
        }

        /// <summary>Exports the selected tasks with their sub-tasks to a WBS master (frmWBSMasterMain).</summary>
        private void Export2WBSMaster()
        {
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            oDs.Tables.Add(oDsTasks.Tables["HEADER"].Copy());
            DataTable oDt = oDsTasks.Tables["TASKS"].Clone();
            HashSet<string> oIds = new HashSet<string>(SelectedTaskRows().Rows.Cast<DataRow>().Select(r => r["TASK_ID"].ToString()));
            bool bAdded = true;
            while (bAdded)
            {
                bAdded = false;
                foreach (DataRow oRow in oDsTasks.Tables["TASKS"].Rows)
                    if (!oIds.Contains(oRow["TASK_ID"].ToString()) && oIds.Contains(oRow["PARENT_ID"].ToString())) { oIds.Add(oRow["TASK_ID"].ToString()); bAdded = true; }
            }
            foreach (DataRow oRow in oDsTasks.Tables["TASKS"].Select("", "SLNO"))
                if (oIds.Contains(oRow["TASK_ID"].ToString())) oDt.ImportRow(oRow);
            oDs.Tables.Add(oDt);
            if (oWFTools.Get_Export2WBSMaster(oDs, ref sErr) != 1) throw new Exception(sErr);
        }

        /// <summary>
        /// Writes the WBS as a Microsoft Project XML file (the tasks with their outline, dates and
        /// progress; with bPercentageOnly just the progress of each task) and offers to open it.
        /// </summary>
        private void Export2MSProject(bool bPercentageOnly)
        {
            string sPath;
            using (SaveFileDialog oDialog = new SaveFileDialog { Filter = "Microsoft Project XML (*.xml)|*.xml", FileName = "WBS-" + txtWBSCode.Text + ".xml" })
            {
                if (oDialog.ShowDialog(this) != DialogResult.OK) return;
                sPath = oDialog.FileName;
            }
            DataTable oDt = oDsTasks.Tables["TASKS"];
            Func<DataRow, string, string> Date = (r, c) =>
            {
                DateTime dt;
                return oDt.Columns.Contains(c) && DateTime.TryParse(r[c].ToString(), out dt) ? dt.ToString("yyyy-MM-ddTHH:mm:ss") : null;
            };
            System.Xml.Linq.XNamespace ns = "http://schemas.microsoft.com/project";
            System.Xml.Linq.XElement oTasks = new System.Xml.Linq.XElement(ns + "Tasks");
            int iId = 0;
            foreach (DataRow oRow in oDt.Select("", "SLNO"))
            {
                decimal dPercent;
                decimal.TryParse(oRow["PERCENT_COMPLETED"].ToString(), out dPercent);
                System.Xml.Linq.XElement oTask = new System.Xml.Linq.XElement(ns + "Task",
                    new System.Xml.Linq.XElement(ns + "UID", oRow["TASK_ID"]), new System.Xml.Linq.XElement(ns + "ID", ++iId),
                    new System.Xml.Linq.XElement(ns + "Name", oRow["TASK_NAME"]),
                    new System.Xml.Linq.XElement(ns + "PercentComplete", (int)Math.Round(dPercent)));
                if (!bPercentageOnly)
                {
                    oTask.Add(new System.Xml.Linq.XElement(ns + "OutlineLevel", oTools.ConvertToInt(oRow["TASK_LEVEL"].ToString()) + 1),
                        new System.Xml.Linq.XElement(ns + "Summary", oRow["IS_SUMMARY"].ToString() == "1" ? 1 : 0));
                    foreach (string[] a in new[] { new[] { "Start", "PLAN_START_DATE" }, new[] { "Finish", "PLAN_FINISH_DATE" },
                        new[] { "ActualStart", "ACT_START_DATE" }, new[] { "ActualFinish", "ACT_FINISH_DATE" } })
                        if (Date(oRow, a[1]) != null) oTask.Add(new System.Xml.Linq.XElement(ns + a[0], Date(oRow, a[1])));
                }
                oTasks.Add(oTask);
            }
            new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement(ns + "Project",
                new System.Xml.Linq.XElement(ns + "Name", txtWBSName.Text), oTasks)).Save(sPath);
            OpenFile_FolderOptions(sPath);
        }

        /// <summary>Headers and cell texts of the rows the active view shows, in its column order.</summary>
        private void GetViewTable(out List<string> lHeaders, out List<string[]> lRows)
        {
            lRows = new List<string[]>();
            if (iActiveView == 0)
            {
                List<TreeListColumn> lCols = xtlTasks.VisibleColumns.Cast<TreeListColumn>().ToList();
                lHeaders = lCols.Select(c => c.Caption).ToList();
                List<string[]> lOut = lRows;
                Action<TreeListNodes, int> Walk = null;
                Walk = (n, l) => { foreach (TreeListNode o in n) { lOut.Add(lCols.Select((c, i) => (i == 0 ? new string(' ', l * 4) : "") + o.GetDisplayText(c)).ToArray()); Walk(o.Nodes, l + 1); } };
                Walk(xtlTasks.Nodes, 0);
            }
            else
            {
                List<GridColumn> lCols = gvTasks.VisibleColumns.Cast<GridColumn>().ToList();
                lHeaders = lCols.Select(c => c.Caption.Length > 0 ? c.Caption : c.FieldName).ToList();
                for (int i = 0; i < gvTasks.RowCount; i++)
                {
                    int iHandle = gvTasks.GetVisibleRowHandle(i);
                    if (gvTasks.IsDataRow(iHandle)) lRows.Add(lCols.Select(c => gvTasks.GetRowCellDisplayText(iHandle, c)).ToArray());
                }
            }
        }

        /// <summary>Exports the rows the active view shows to an HTML page (bPdf false) or a PDF document, then offers to open it.</summary>
        private void ExportActiveView(bool bPdf)
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string sPath;
            using (SaveFileDialog oDialog = new SaveFileDialog { Filter = bPdf ? "PDF (*.pdf)|*.pdf" : "HTML (*.html)|*.html", FileName = "WBS-" + txtWBSCode.Text + (bPdf ? ".pdf" : ".html") })
            {
                if (oDialog.ShowDialog(this) != DialogResult.OK) return;
                sPath = oDialog.FileName;
            }
            List<string> lHeaders;
            List<string[]> lRows;
            GetViewTable(out lHeaders, out lRows);
            string sTitle = "WBS " + txtWBSCode.Text + " - " + txtWBSName.Text;
            if (bPdf) WBSViewExport.WritePdf(sPath, sTitle, lHeaders, lRows);
            else WBSViewExport.WriteHtml(sPath, sTitle, lHeaders, lRows);
            OpenFile_FolderOptions(sPath);
        }

        #endregion

        #region Other ribbon and menu jobs

        /// <summary>Files the selected tasks in one of the user's personal folders.</summary>
        private void SendTasksToPersonalFolder()
        {
            string sErr = string.Empty;
            DataSet oDsFolders = new DataSet();
            DataTable oDtTasks = SelectedTaskRows();
            if (oDtTasks.Rows.Count == 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3327"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataTable oDt = new DataTable();
            oDt.Columns.Add("OBJECT_ID", typeof(int));
            oDt.Columns.Add("OBJECT_NAME", typeof(string));
            foreach (DataRow oRow in oDtTasks.Rows) oDt.Rows.Add(oTools.ConvertToInt(oRow["TASK_ID"].ToString()), oRow["TASK_NAME"].ToString());
            Utilities.frmPersonalFolderList frmFolders = new Utilities.frmPersonalFolderList(ref oTools, oDt);
            frmFolders.bWindowCallForSendToPersonalFolder = true;
            frmFolders.getFolderType = (int)Shared.Tools.DMObjects.TASK;
            if (frmFolders.GetPFolderList(ref oDsFolders, ref sErr) != 1) throw new Exception(sErr);
            if (oDsFolders == null || oDsFolders.Tables.Count == 0 || oDsFolders.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4022"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            frmFolders.ShowDialog(this);
        }

        /// <summary>Lists the revisions of the WBS (WBS_HEADER_REV) with when and by whom they were approved.</summary>
        private void ShowRevisionHistory()
        {
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (ModuleKit.Db.Fill(oTools, ref oDs, ref sErr, "SELECT WBS_REVNO, REVISED_ON, APPROVED_BY, APPROVED_ON FROM WBS_HEADER_REV WHERE WBS_ID = {0} ORDER BY WBS_REVNO", iWBS_ID) != 1)
                throw new Exception(sErr);
            new Utilities.frmHelpGrid("Revisions of WBS " + txtWBSCode.Text, oDs, "WBS_REVNO").ShowDialog(this);
        }

        /// <summary>Shows what the status images and colours of the task tree stand for.</summary>
        private void ShowLegends()
        {
            frmWBSImages oImages = new frmWBSImages();
            using (Form oForm = new Form { Text = oTools.ApplicationName, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(240, 200), MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                ListView lvLegend = new ListView { Dock = DockStyle.Fill, View = View.List, SmallImageList = oImages.imlTasks };
                string[] aStatus = { "Unscheduled", "Scheduled", "Work in progress", "Issued", "Completed" };
                for (int i = 0; i < aStatus.Length; i++) lvLegend.Items.Add(aStatus[i], i);
                lvLegend.Items.Add("Milestone", (int)Enumerators.WBSImages.Milestone);
                lvLegend.Items.Add("Delayed", (int)Enumerators.WBSImages.Delayed);
                oForm.Controls.Add(lvLegend);
                oForm.ShowDialog(this);
            }
        }

        #endregion
    }
}
