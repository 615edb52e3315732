// Stand-in for DevExpress.XtraGrid.Views.Base: BaseView and ColumnView (the data engine of the grid views: rows of the
// DataSource filtered, sorted and grouped, row handles, focus, selection, cell values, in-cell editors) shown through a
// WinForms DataGridView in virtual mode, plus the event args and delegates. Only what WorkBreakdown uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    #region Enums

    public enum ScrollVisibility { Auto, Always, Never }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    #endregion

    #region BaseView

    /// <summary>A view of a GridControl: its name, grid and the mouse/keyboard events the grid forwards to it.</summary>
    [DesignTimeVisible(false), ToolboxItem(false)]
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl oGridControl;

        public string Name { get; set; } = "";
        public object Tag { get; set; }

        /// <summary>The grid that shows the view.</summary>
        public GridControl GridControl
        {
            get { return oGridControl; }
            set
            {
                oGridControl = value;
                if (value != null && !value.ViewCollection.Contains(this)) value.ViewCollection.Add(this);
            }
        }

        /// <summary>The list the view shows (a DataView for table sources).</summary>
        public abstract object DataSource { get; }

        /// <summary>True while the view is the expanded detail of a master row.</summary>
        public bool IsDetailView { get; internal set; }

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler GotFocus;

        internal void RaiseClick(EventArgs e) { Click?.Invoke(this, e); }
        internal void RaiseDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }
        internal void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
        internal void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
        internal void RaiseMouseMove(MouseEventArgs e) { MouseMove?.Invoke(this, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }
        internal void RaiseKeyUp(KeyEventArgs e) { KeyUp?.Invoke(this, e); }
        internal void RaiseKeyPress(KeyPressEventArgs e) { KeyPress?.Invoke(this, e); }
        internal void RaiseGotFocus() { GotFocus?.Invoke(this, EventArgs.Empty); }

        /// <summary>Reads the data again and redraws.</summary>
        public abstract void RefreshData();

        /// <summary>Number of shown rows.</summary>
        public abstract int RowCount { get; }

        /// <summary>The view's columns.</summary>
        public abstract GridColumnCollection Columns { get; }

        /// <summary>Writes the open editor's value into its cell.</summary>
        public abstract bool PostEditor();

        /// <summary>Control that draws the view (created on first use).</summary>
        internal abstract Control HostControl { get; }

        /// <summary>The grid's data source changed.</summary>
        internal abstract void OnGridDataSourceChanged();

        public virtual void BeginInit() { }
        public virtual void EndInit() { }

        public virtual void BeginUpdate() { }
        public virtual void EndUpdate() { }

        public void Focus() { HostControl.Focus(); }
        public void Invalidate() { HostControl.Invalidate(); }
        /// <summary>
        /// In this stub this rereads and rebuilds the rows through RefreshData; DevExpress's
        /// LayoutChanged only recomputes the view's layout and does not reread the data.
        /// </summary>
        public void LayoutChanged() { RefreshData(); }
    }

    #endregion

    #region ColumnView

    /// <summary>
    /// A view of rows and columns. Row handles: 0..DataRowCount-1 are the data rows in shown (filtered, sorted) order,
    /// -1, -2, ... the group rows in shown order, GridControl.InvalidRowHandle none. The rows come from the grid's
    /// DataSource (DataTable, DataView, DataSet + DataMember or any list) or, for a detail view, from the master row.
    /// </summary>
    public class ColumnView : BaseView
    {
        #region Row model

        /// <summary>A group row: rows sharing the value of one grouped column under their parent group.</summary>
        internal class GroupRow
        {
            public int Handle, Level;
            public GridColumn Column;
            public object Value;
            public string Key;
            public bool Expanded;
            public GroupRow Parent;
            public List<int> Children = new List<int>();
            public List<int> DataRows = new List<int>();
        }

        private IList oList;
        private bool bOwnList, bDirty = true, bLayoutDirty = true;
        private List<int> lstData = new List<int>();
        private List<object> lstKeys = new List<object>();
        private List<GroupRow> lstGroups = new List<GroupRow>();
        private List<int> lstTop = new List<int>();
        private List<int> lstVisible = new List<int>();
        private Dictionary<int, int> dicVisibleIndex = new Dictionary<int, int>();
        private readonly HashSet<string> hsExpanded = new HashSet<string>();
        private readonly HashSet<int> hsSelected = new HashSet<int>();
        private int iFocusedRowHandle = GridControl.InvalidRowHandle, iUpdate;
        private GridColumn oFocusedColumn;
        private object oExpandedMasterKey;
        private readonly Dictionary<string, string> dicColumnErrors = new Dictionary<string, string>();

        #endregion

        #region Constructor

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
            ActiveFilter = new ViewFilter(this);
        }

        public ColumnView(GridControl oGrid) : this() { GridControl = oGrid; }

        #endregion

        #region Columns, options and appearance

        public override GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public ViewFilter ActiveFilter { get; }

        /// <summary>The visible columns in shown order.</summary>
        public GridColumnReadOnlyCollection VisibleColumns
        {
            get { return new GridColumnReadOnlyCollection(Columns.Where(o => o.Visible).OrderBy(o => o.VisibleIndex).ThenBy(o => Columns.IndexOf(o)).ToList()); }
        }

        /// <summary>The grouped columns in grouping order.</summary>
        public GridColumnReadOnlyCollection GroupedColumns
        {
            get { return new GridColumnReadOnlyCollection(Columns.Where(o => o.GroupIndex >= 0).OrderBy(o => o.GroupIndex).ToList()); }
        }

        /// <summary>Number of grouped columns. Set before SortInfo.AddRange (as designers do), the first sorted columns become the grouped ones.</summary>
        public int GroupCount
        {
            get { return Columns.Count(o => o.GroupIndex >= 0); }
            set
            {
                iGroupCountSetting = value;
                foreach (GridColumn c in Columns) if (c.GroupIndex >= value) c.GroupIndex = -1;
            }
        }
        internal int iGroupCountSetting;

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();

        public ScrollVisibility VertScrollVisibility { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        /// <summary>
        /// Only stored: in this stub a group row's text is built by GetGroupRowText as caption,
        /// value and summaries, whatever this pattern holds. DevExpress formats group rows by
        /// GroupFormat.
        /// </summary>
        public string GroupFormat { get; set; } = "{0}: [#image]{1} {2}";
        public string ViewCaption { get; set; } = "";

        /// <summary>Images for the column headers (GridColumn.ImageIndex).</summary>
        public object Images { get; set; }

        /// <summary>Height of a row in pixels (-1: default; never lower than the row's text needs).</summary>
        public int RowHeight
        {
            get { return iRowHeight; }
            set { iRowHeight = value; if (oHost != null && value > 0) oHost.RowTemplate.Height = Math.Max(value, oHost.Font.Height + 6); InvalidateHost(); }
        }
        private int iRowHeight = -1;

        /// <summary>A new column, the next free visible place.</summary>
        internal int NextVisibleIndex() { return Columns.Count == 0 ? 0 : Columns.Max(o => o.VisibleIndex) + 1; }

        /// <summary>Puts a column at a place among the visible columns; the others move up (renumbered 0..n-1).</summary>
        internal void MoveColumn(GridColumn oColumn, int iIndex)
        {
            List<GridColumn> lstVisibleCols = Columns.Where(o => o != oColumn && o.Visible).OrderBy(o => o.VisibleIndex).ThenBy(o => Columns.IndexOf(o)).ToList();
            lstVisibleCols.Insert(Math.Min(iIndex, lstVisibleCols.Count), oColumn);
            for (int i = 0; i < lstVisibleCols.Count; i++) lstVisibleCols[i].SetVisibleIndexRaw(i);
        }

        /// <summary>The next free sort place.</summary>
        internal int NextSortIndex() { return Columns.Count == 0 ? 0 : Columns.Max(o => o.SortIndex) + 1; }

        /// <summary>A column's layout changed; a data change (field, sort, group, filter) also reorders the rows.</summary>
        internal void OnColumnChanged(GridColumn oColumn, bool bData)
        {
            bLayoutDirty = true;
            if (bData) bDirty = true;
            ScheduleRefresh();
        }

        internal void RaiseColumnFilterChanged() { ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>Type of the column's values: the data column's type, else the property's, else object.</summary>
        internal Type GetColumnType(GridColumn oColumn)
        {
            DataTable oTable = (oList as DataView)?.Table;
            if (oTable != null && oTable.Columns.Contains(oColumn.FieldName)) return oTable.Columns[oColumn.FieldName].DataType;
            switch (oColumn.UnboundType)
            {
                case UnboundColumnType.Integer: return typeof(int);
                case UnboundColumnType.Decimal: return typeof(decimal);
                case UnboundColumnType.DateTime: return typeof(DateTime);
                case UnboundColumnType.String: return typeof(string);
                case UnboundColumnType.Boolean: return typeof(bool);
            }
            PropertyDescriptor oProp = GetItemProperty(oColumn.FieldName);
            return oProp != null ? oProp.PropertyType : typeof(object);
        }

        private PropertyDescriptor GetItemProperty(string sField)
        {
            if (oList is ITypedList) return ((ITypedList)oList).GetItemProperties(null).Find(sField, true);
            return oList != null && oList.Count > 0 && oList[0] != null ? TypeDescriptor.GetProperties(oList[0]).Find(sField, true) : null;
        }

        #endregion

        #region Data source

        /// <summary>The list the view shows: for table sources the DataView (as DevExpress gives it).</summary>
        public override object DataSource { get { EnsureList(); return oList; } }

        /// <summary>Gives a detail view its own rows (the master row's child rows).</summary>
        internal void SetList(IList oNewList)
        {
            if (oList is IBindingList) ((IBindingList)oList).ListChanged -= List_ListChanged;
            oList = oNewList;
            bOwnList = true;
            if (oList is IBindingList) ((IBindingList)oList).ListChanged += List_ListChanged;
            bDirty = bLayoutDirty = true;
            PopulateIfNoColumns();
            RefreshNow();
        }

        internal override void OnGridDataSourceChanged()
        {
            if (bOwnList) return;
            if (oList is IBindingList) ((IBindingList)oList).ListChanged -= List_ListChanged;
            oList = null;
            bDirty = bLayoutDirty = true;
            EnsureList();
            RefreshNow();
        }

        private void EnsureList()
        {
            if (oList != null || bOwnList || GridControl == null || GridControl.MainView != this) return;
            oList = GridControl.GetDataList();
            if (oList is IBindingList) ((IBindingList)oList).ListChanged += List_ListChanged;
            PopulateIfNoColumns();
        }

        /// <summary>A view without columns shows every field of its source.</summary>
        private void PopulateIfNoColumns()
        {
            if (Columns.Count > 0 || oList == null) return;
            PopulateColumns();
        }

        /// <summary>Creates a visible column for every field of the source.</summary>
        public void PopulateColumns()
        {
            EnsureList();
            if (oList == null) return;
            PropertyDescriptorCollection oProps = oList is ITypedList ? ((ITypedList)oList).GetItemProperties(null)
                : oList.Count > 0 && oList[0] != null ? TypeDescriptor.GetProperties(oList[0]) : null;
            if (oProps == null) return;
            Columns.Clear();
            foreach (PropertyDescriptor oProp in oProps)
            {
                if (typeof(IList).IsAssignableFrom(oProp.PropertyType)) continue;
                Columns.AddField(oProp.Name);
            }
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) { InvalidateHost(); return; }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged) bLayoutDirty = true;
            bDirty = true;
            ScheduleRefresh();
        }

        /// <summary>Reads the data again and redraws.</summary>
        public override void RefreshData()
        {
            bDirty = true;
            RefreshNow();
        }

        public override void BeginUpdate() { iUpdate++; }
        public override void EndUpdate() { if (iUpdate > 0) iUpdate--; if (iUpdate == 0) RefreshNow(); }
        public void BeginDataUpdate() { BeginUpdate(); }
        public void EndDataUpdate() { EndUpdate(); }
        public void BeginSort() { BeginUpdate(); }
        public void EndSort() { EndUpdate(); }
        public override void EndInit() { bLayoutDirty = true; ScheduleRefresh(); }

        #endregion

        #region Building the rows

        /// <summary>Builds the row lists again when the data, sort, group or filter changed.</summary>
        private void EnsureData()
        {
            EnsureList();
            if (!bDirty) return;
            bDirty = false;
            object oFocusedKey = iFocusedRowHandle >= 0 && iFocusedRowHandle < lstKeys.Count ? lstKeys[iFocusedRowHandle] : null;
            int iOldFocused = iFocusedRowHandle;
            HashSet<object> hsSelectedKeys = new HashSet<object>(hsSelected.Where(h => h >= 0 && h < lstKeys.Count).Select(h => lstKeys[h]));

            // Filter
            List<int> lstRows = new List<int>();
            int iCount = oList != null ? oList.Count : 0;
            HashSet<DataRow> hsPass = null;
            string sFilter = ActiveFilter.Expression;
            DataTable oTable = (oList as DataView)?.Table;
            // In this stub column filters apply only to DataView sources, as DataTable.Select
            // expressions, and an expression that Select rejects leaves all rows shown. DevExpress
            // filters any list and reads filters in its own criteria language.
            if (sFilter.Length > 0 && oTable != null)
            {
                try { hsPass = new HashSet<DataRow>(oTable.Select(sFilter)); }
                catch (Exception) { hsPass = null; }
            }
            for (int i = 0; i < iCount; i++)
                if (hsPass == null || hsPass.Contains(GetItemKey(oList[i]) as DataRow)) lstRows.Add(i);

            // Sort: grouped columns first, then the sorted ones
            List<GridColumn> lstGroupCols = GroupedColumns.ToList();
            List<GridColumn> lstSortCols = lstGroupCols.Concat(Columns.Where(o => o.SortIndex >= 0 && o.GroupIndex < 0 && o.SortOrder != ColumnSortOrder.None).OrderBy(o => o.SortIndex)).ToList();
            if (lstSortCols.Count > 0)
            {
                Dictionary<int, object[]> dicValues = lstRows.ToDictionary(i => i, i => lstSortCols.Select(c => GetListValue(i, c)).ToArray());
                lstRows.Sort((a, b) =>
                {
                    for (int c = 0; c < lstSortCols.Count; c++)
                    {
                        int iCmp = CompareValues(dicValues[a][c], dicValues[b][c]);
                        if (iCmp != 0) return lstSortCols[c].SortOrder == ColumnSortOrder.Descending ? -iCmp : iCmp;
                    }
                    return a.CompareTo(b);
                });
            }
            lstData = lstRows;
            lstKeys = lstRows.Select(i => GetItemKey(oList[i])).ToList();

            // Groups
            lstGroups = new List<GroupRow>();
            lstTop = new List<int>();
            if (lstGroupCols.Count > 0) BuildGroups(Enumerable.Range(0, lstData.Count).ToList(), 0, null, lstGroupCols, lstTop);
            else lstTop = Enumerable.Range(0, lstData.Count).ToList();
            BuildVisible();

            // Keep focus and selection on the same records
            hsSelected.Clear();
            for (int h = 0; h < lstKeys.Count; h++) if (hsSelectedKeys.Contains(lstKeys[h])) hsSelected.Add(h);
            int iNewFocused = oFocusedKey != null ? lstKeys.IndexOf(oFocusedKey) : -1;
            // as the real grid, which follows the data source's position: a new list focuses its first data row, not a group row
            if (iNewFocused < 0) iNewFocused = lstData.Count > 0 ? 0 : lstVisible.Count > 0 ? lstVisible[0] : GridControl.InvalidRowHandle;
            if (oExpandedMasterKey != null && !lstKeys.Contains(oExpandedMasterKey)) CollapseDetail();
            iFocusedRowHandle = iNewFocused;
            if (iNewFocused != iOldFocused || (oFocusedKey == null && iNewFocused >= 0))
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(iOldFocused, iNewFocused));
        }

        private void BuildGroups(List<int> lstRange, int iLevel, GroupRow oParent, List<GridColumn> lstGroupCols, List<int> lstOut)
        {
            GridColumn oColumn = lstGroupCols[iLevel];
            int iStart = 0;
            while (iStart < lstRange.Count)
            {
                object oValue = GetRowCellValue(lstRange[iStart], oColumn);
                int iEnd = iStart + 1;
                while (iEnd < lstRange.Count && CompareValues(GetRowCellValue(lstRange[iEnd], oColumn), oValue) == 0) iEnd++;
                GroupRow oGroup = new GroupRow { Handle = -(lstGroups.Count + 1), Level = iLevel, Column = oColumn, Value = oValue, Parent = oParent };
                oGroup.Key = (oParent != null ? oParent.Key : "") + "\u0001" + oColumn.FieldName + "=" + Convert.ToString(oValue);
                oGroup.Expanded = hsExpanded.Contains(oGroup.Key);
                oGroup.DataRows = lstRange.GetRange(iStart, iEnd - iStart);
                lstGroups.Add(oGroup);
                lstOut.Add(oGroup.Handle);
                if (iLevel + 1 < lstGroupCols.Count) BuildGroups(oGroup.DataRows, iLevel + 1, oGroup, lstGroupCols, oGroup.Children);
                else oGroup.Children = oGroup.DataRows;
                iStart = iEnd;
            }
        }

        private void BuildVisible()
        {
            lstVisible = new List<int>();
            AddVisible(lstTop);
            dicVisibleIndex = new Dictionary<int, int>();
            for (int i = 0; i < lstVisible.Count; i++) dicVisibleIndex[lstVisible[i]] = i;
        }

        private void AddVisible(List<int> lstHandles)
        {
            foreach (int h in lstHandles)
            {
                lstVisible.Add(h);
                GroupRow oGroup = GetGroup(h);
                if (oGroup != null && oGroup.Expanded) AddVisible(oGroup.Children);
            }
        }

        private GroupRow GetGroup(int iRowHandle)
        {
            int iIndex = -iRowHandle - 1;
            return iRowHandle < 0 && iIndex < lstGroups.Count ? lstGroups[iIndex] : null;
        }

        /// <summary>The record an item stands for (the DataRow of a DataRowView), kept across rebuilds.</summary>
        private static object GetItemKey(object oItem) { return oItem is DataRowView ? ((DataRowView)oItem).Row : oItem; }

        /// <summary>Orders values: empty first, then by the values' own order, else by their text.</summary>
        internal static int CompareValues(object a, object b)
        {
            bool bNullA = a == null || a is DBNull, bNullB = b == null || b is DBNull;
            if (bNullA || bNullB) return bNullA == bNullB ? 0 : bNullA ? -1 : 1;
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }

        private static bool IsNumber(object o) { return o is int || o is long || o is short || o is decimal || o is double || o is float || o is byte; }

        /// <summary>Value of a field in the list item at a list position.</summary>
        private object GetListValue(int iListIndex, GridColumn oColumn) { return GetItemValue(oList[iListIndex], oColumn.FieldName); }

        private object GetItemValue(object oItem, string sField)
        {
            if (oItem == null || string.IsNullOrEmpty(sField)) return null;
            DataRowView oRowView = oItem as DataRowView;
            if (oRowView != null)
            {
                DataRow oRow = oRowView.Row;
                if (!oRow.Table.Columns.Contains(sField)) return null;
                return oRow.RowState == DataRowState.Deleted || oRow.RowState == DataRowState.Detached ? null : oRow[sField];
            }
            PropertyDescriptor oProp = TypeDescriptor.GetProperties(oItem).Find(sField, true);
            return oProp?.GetValue(oItem);
        }

        #endregion

        #region Rows and handles

        public bool IsEmpty { get { return DataRowCount == 0; } }

        /// <summary>Number of shown rows (group rows and the data rows of expanded groups).</summary>
        public override int RowCount { get { EnsureData(); return lstVisible.Count; } }

        /// <summary>Number of data rows passing the filter.</summary>
        public int DataRowCount { get { EnsureData(); return lstData.Count; } }

        public bool IsValidRowHandle(int iRowHandle) { EnsureData(); return (iRowHandle >= 0 && iRowHandle < lstData.Count) || GetGroup(iRowHandle) != null; }
        public bool IsDataRow(int iRowHandle) { EnsureData(); return iRowHandle >= 0 && iRowHandle < lstData.Count; }
        public bool IsGroupRow(int iRowHandle) { EnsureData(); return GetGroup(iRowHandle) != null; }

        /// <summary>Handle of the row shown at a position.</summary>
        public int GetVisibleRowHandle(int iVisibleIndex) { EnsureData(); return iVisibleIndex >= 0 && iVisibleIndex < lstVisible.Count ? lstVisible[iVisibleIndex] : GridControl.InvalidRowHandle; }

        /// <summary>Position at which a row is shown, -1 when hidden.</summary>
        public int GetVisibleIndex(int iRowHandle) { EnsureData(); int i; return dicVisibleIndex.TryGetValue(iRowHandle, out i) ? i : -1; }

        /// <summary>Handle of the data row that shows the list item at a list position.</summary>
        public int GetRowHandle(int iDataSourceIndex) { EnsureData(); int h = lstData.IndexOf(iDataSourceIndex); return h >= 0 ? h : GridControl.InvalidRowHandle; }

        /// <summary>List position of the item a data row shows.</summary>
        public int GetDataSourceRowIndex(int iRowHandle) { EnsureData(); return iRowHandle >= 0 && iRowHandle < lstData.Count ? lstData[iRowHandle] : -1; }

        public bool IsFirstRow { get { return GetVisibleIndex(FocusedRowHandle) == 0; } }
        public bool IsLastRow { get { int i = GetVisibleIndex(FocusedRowHandle); return i >= 0 && i == RowCount - 1; } }

        /// <summary>The list item a data row shows.</summary>
        public object GetRow(int iRowHandle) { EnsureData(); return iRowHandle >= 0 && iRowHandle < lstData.Count && lstData[iRowHandle] < oList.Count ? oList[lstData[iRowHandle]] : null; }

        /// <summary>The DataRow a data row shows; null for group rows, invalid handles and non-table sources.</summary>
        public DataRow GetDataRow(int iRowHandle) { return (GetRow(iRowHandle) as DataRowView)?.Row; }

        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }
        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }

        /// <summary>Value of a cell: the field of a data row, or the group value in a group row's own column.</summary>
        public object GetRowCellValue(int iRowHandle, GridColumn oColumn)
        {
            if (oColumn == null) return null;
            EnsureData();
            GroupRow oGroup = GetGroup(iRowHandle);
            if (oGroup != null) return oGroup.Column == oColumn ? oGroup.Value : null;
            return GetItemValue(GetRow(iRowHandle), oColumn.FieldName);
        }

        /// <summary>Value of a field of a row (the field need not have a column).</summary>
        public object GetRowCellValue(int iRowHandle, string sFieldName)
        {
            GridColumn oColumn = Columns.ColumnByFieldName(sFieldName);
            if (oColumn != null) return GetRowCellValue(iRowHandle, oColumn);
            return GetItemValue(GetRow(iRowHandle), sFieldName);
        }

        public object GetFocusedRowCellValue(GridColumn oColumn) { return GetRowCellValue(FocusedRowHandle, oColumn); }
        public object GetFocusedRowCellValue(string sFieldName) { return GetRowCellValue(FocusedRowHandle, sFieldName); }

        /// <summary>Text a cell shows: by the column's editor, else by its display format.</summary>
        public string GetRowCellDisplayText(int iRowHandle, GridColumn oColumn)
        {
            if (oColumn == null) return "";
            return GetDisplayText(oColumn, GetRowCellValue(iRowHandle, oColumn), GetRowCellRepositoryItem(iRowHandle, oColumn));
        }

        public string GetRowCellDisplayText(int iRowHandle, string sFieldName) { return GetRowCellDisplayText(iRowHandle, Columns[sFieldName]); }
        public string GetFocusedRowCellDisplayText(GridColumn oColumn) { return GetRowCellDisplayText(FocusedRowHandle, oColumn); }
        public string GetFocusedRowCellDisplayText(string sFieldName) { return GetRowCellDisplayText(FocusedRowHandle, sFieldName); }

        private static string GetDisplayText(GridColumn oColumn, object oValue, RepositoryItem oItem)
        {
            if (oItem != null && !(oItem is RepositoryItemCheckEdit)) return oItem.GetDisplayText(oValue);
            if (oValue == null || oValue is DBNull) return "";
            return oColumn.DisplayFormat.GetDisplayText(oValue);
        }

        /// <summary>Writes a value into a data row's field and raises CellValueChanged.</summary>
        public void SetRowCellValue(int iRowHandle, GridColumn oColumn, object oValue)
        {
            if (oColumn == null) return;
            object oItem = GetRow(iRowHandle);
            if (oItem == null) return;
            DataRowView oRowView = oItem as DataRowView;
            if (oRowView != null)
            {
                DataRow oRow = oRowView.Row;
                if (!oRow.Table.Columns.Contains(oColumn.FieldName)) return;
                oRow[oColumn.FieldName] = ConvertValue(oValue, oRow.Table.Columns[oColumn.FieldName].DataType);
            }
            else
            {
                PropertyDescriptor oProp = TypeDescriptor.GetProperties(oItem).Find(oColumn.FieldName, true);
                if (oProp == null || oProp.IsReadOnly) return;
                oProp.SetValue(oItem, ConvertValue(oValue, oProp.PropertyType));
            }
            bRowModified = true;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(iRowHandle, oColumn, oValue));
            InvalidateHost();
        }

        public void SetRowCellValue(int iRowHandle, string sFieldName, object oValue) { SetRowCellValue(iRowHandle, Columns[sFieldName] ?? new GridColumn { FieldName = sFieldName }, oValue); }
        public void SetFocusedRowCellValue(GridColumn oColumn, object oValue) { SetRowCellValue(FocusedRowHandle, oColumn, oValue); }
        public void SetFocusedRowCellValue(string sFieldName, object oValue) { SetRowCellValue(FocusedRowHandle, sFieldName, oValue); }

        /// <summary>Converts an entered value to a field type; empty text and null become DBNull.</summary>
        internal static object ConvertValue(object oValue, Type oType)
        {
            if (oValue == null || oValue is DBNull || (oValue is string && ((string)oValue).Length == 0 && oType != typeof(string)))
                return oType.IsValueType && Nullable.GetUnderlyingType(oType) == null && oType != typeof(object) ? (object)DBNull.Value : null;
            Type oTarget = Nullable.GetUnderlyingType(oType) ?? oType;
            if (oTarget == typeof(object) || oTarget.IsInstanceOfType(oValue)) return oValue;
            if (oTarget == typeof(bool) && !(oValue is string)) return Convert.ToDecimal(oValue) != 0;
            return Convert.ChangeType(oValue, oTarget, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>Removes a data row from the source.</summary>
        public void DeleteRow(int iRowHandle)
        {
            object oItem = GetRow(iRowHandle);
            if (oItem == null) return;
            if (oItem is DataRowView) ((DataRowView)oItem).Delete();
            else if (!oList.IsReadOnly && !oList.IsFixedSize) oList.Remove(oItem);
            RefreshData();
        }

        public void DeleteSelectedRows()
        {
            object[] arrItems = GetSelectedRows().Select(h => GetRow(h)).Where(o => o != null).ToArray();
            foreach (object oItem in arrItems)
            {
                if (oItem is DataRowView) ((DataRowView)oItem).Delete();
                else if (!oList.IsReadOnly && !oList.IsFixedSize) oList.Remove(oItem);
            }
            RefreshData();
        }

        /// <summary>First data row, from a start handle on, whose value in the column equals the value.</summary>
        public int LocateByValue(int iStartRowHandle, GridColumn oColumn, object oValue)
        {
            EnsureData();
            for (int h = Math.Max(iStartRowHandle, 0); h < lstData.Count; h++)
            {
                object oCell = GetRowCellValue(h, oColumn);
                if (Equals(oCell, oValue) || (oCell != null && oValue != null && !(oCell is DBNull) && CompareValues(oCell, oValue) == 0)) return h;
            }
            return GridControl.InvalidRowHandle;
        }

        public int LocateByValue(string sFieldName, object oValue) { return LocateByValue(0, Columns[sFieldName] ?? new GridColumn { FieldName = sFieldName }, oValue); }

        /// <summary>First data row, from a start handle on, whose shown text in the column equals the text.</summary>
        public int LocateByDisplayText(int iStartRowHandle, GridColumn oColumn, string sText)
        {
            EnsureData();
            for (int h = Math.Max(iStartRowHandle, 0); h < lstData.Count; h++)
                if (string.Equals(GetRowCellDisplayText(h, oColumn), sText, StringComparison.CurrentCultureIgnoreCase)) return h;
            return GridControl.InvalidRowHandle;
        }

        #endregion

        #region Groups

        /// <summary>Number of direct children of a group row (sub-groups or data rows).</summary>
        public int GetChildRowCount(int iRowHandle) { EnsureData(); GroupRow oGroup = GetGroup(iRowHandle); return oGroup != null ? oGroup.Children.Count : 0; }

        /// <summary>Handle of a direct child of a group row.</summary>
        public int GetChildRowHandle(int iRowHandle, int iChildIndex)
        {
            EnsureData();
            GroupRow oGroup = GetGroup(iRowHandle);
            return oGroup != null && iChildIndex >= 0 && iChildIndex < oGroup.Children.Count ? oGroup.Children[iChildIndex] : GridControl.InvalidRowHandle;
        }

        /// <summary>The group row a row belongs to, InvalidRowHandle at the top level.</summary>
        public int GetParentRowHandle(int iRowHandle)
        {
            EnsureData();
            GroupRow oGroup = GetGroup(iRowHandle);
            if (oGroup != null) return oGroup.Parent != null ? oGroup.Parent.Handle : GridControl.InvalidRowHandle;
            GroupRow oParent = lstGroups.LastOrDefault(g => g.Level == GroupCount - 1 && g.Children.Contains(iRowHandle));
            return oParent != null ? oParent.Handle : GridControl.InvalidRowHandle;
        }

        public int GetRowLevel(int iRowHandle) { EnsureData(); GroupRow oGroup = GetGroup(iRowHandle); return oGroup != null ? oGroup.Level : GroupCount; }

        public bool GetRowExpanded(int iRowHandle) { EnsureData(); GroupRow oGroup = GetGroup(iRowHandle); return oGroup != null && oGroup.Expanded; }

        /// <summary>Expands or collapses a group row (and, when asked, its sub-groups).</summary>
        public void SetRowExpanded(int iRowHandle, bool bExpanded, bool bRecursive = false)
        {
            EnsureData();
            GroupRow oGroup = GetGroup(iRowHandle);
            if (oGroup == null) return;
            SetExpanded(oGroup, bExpanded, bRecursive);
            BuildVisible();
            RefreshHost();
        }

        private void SetExpanded(GroupRow oGroup, bool bExpanded, bool bRecursive)
        {
            oGroup.Expanded = bExpanded;
            if (bExpanded) hsExpanded.Add(oGroup.Key); else hsExpanded.Remove(oGroup.Key);
            if (bRecursive) foreach (int h in oGroup.Children) { GroupRow oChild = GetGroup(h); if (oChild != null) SetExpanded(oChild, bExpanded, true); }
        }

        public void ExpandGroupRow(int iRowHandle) { SetRowExpanded(iRowHandle, true); }
        public void ExpandGroupRow(int iRowHandle, bool bRecursive) { SetRowExpanded(iRowHandle, true, bRecursive); }
        public void CollapseGroupRow(int iRowHandle) { SetRowExpanded(iRowHandle, false); }

        public void ExpandAllGroups() { SetAllExpanded(true); }
        public void CollapseAllGroups() { SetAllExpanded(false); }

        private void SetAllExpanded(bool bExpanded)
        {
            EnsureData();
            foreach (GroupRow oGroup in lstGroups) { oGroup.Expanded = bExpanded; if (bExpanded) hsExpanded.Add(oGroup.Key); }
            if (!bExpanded) hsExpanded.Clear();
            BuildVisible();
            RefreshHost();
        }

        /// <summary>Expands the groups above a row so it is shown, and scrolls to it.</summary>
        public void MakeRowVisible(int iRowHandle, bool bInvalidate = false)
        {
            EnsureData();
            bool bChanged = false;
            for (int h = GetParentRowHandle(iRowHandle); h != GridControl.InvalidRowHandle; h = GetParentRowHandle(h))
            {
                GroupRow oGroup = GetGroup(h);
                if (!oGroup.Expanded) { SetExpanded(oGroup, true, false); bChanged = true; }
            }
            if (bChanged) { BuildVisible(); RefreshHost(); }
            int iVisible = GetVisibleIndex(iRowHandle);
            if (oHost != null && iVisible >= 0 && iVisible < oHost.RowCount && !oHost.Rows[iVisible].Displayed)
                oHost.FirstDisplayedScrollingRowIndex = iVisible;
        }

        /// <summary>Text of a summary item over a group's data rows: the display format applied to the value.</summary>
        public string GetGroupSummaryDisplayText(int iRowHandle, GridSummaryItem oItem)
        {
            EnsureData();
            GroupRow oGroup = GetGroup(iRowHandle);
            if (oGroup == null || oItem == null) return "";
            object oValue = CalcSummary(oItem, oGroup.DataRows, oGroup);
            string sFormat = string.IsNullOrEmpty(oItem.DisplayFormat) ? "{0}" : oItem.DisplayFormat.Contains("{") ? oItem.DisplayFormat : oItem.DisplayFormat + " {0}";
            try { return " (" + string.Format(sFormat, oValue) + ")"; }
            catch (FormatException) { return " (" + Convert.ToString(oValue) + ")"; }
        }

        /// <summary>Computes Sum/Count/Min/Max/Average over rows, or asks CustomSummaryCalculate for Custom items.</summary>
        internal object CalcSummary(GridSummaryItem oItem, List<int> lstRows, GroupRow oGroup)
        {
            string sField = oItem.FieldName;
            if (oItem.SummaryType == SummaryItemType.Custom)
            {
                CustomSummaryEventArgs e = new CustomSummaryEventArgs { Item = oItem, IsGroupSummary = oGroup != null, SummaryProcess = CustomSummaryProcess.Start, RowHandle = GridControl.InvalidRowHandle,
                    GroupRowHandle = oGroup != null ? oGroup.Handle : GridControl.InvalidRowHandle, GroupLevel = oGroup != null ? oGroup.Level : 0 };
                CustomSummaryCalculate?.Invoke(this, e);
                e.SummaryProcess = CustomSummaryProcess.Calculate;
                foreach (int h in lstRows)
                {
                    int iRow = h;
                    e.RowHandle = h;
                    e.FieldValue = GetRowCellValue(h, sField);
                    e.ValueGetter = f => GetRowCellValue(iRow, f);
                    CustomSummaryCalculate?.Invoke(this, e);
                }
                e.SummaryProcess = CustomSummaryProcess.Finalize;
                e.RowHandle = GridControl.InvalidRowHandle;
                e.FieldValue = null;
                e.ValueGetter = null;
                CustomSummaryCalculate?.Invoke(this, e);
                return e.TotalValue;
            }
            if (oItem.SummaryType == SummaryItemType.Count) return lstRows.Count;
            List<object> lstValues = lstRows.Select(h => GetRowCellValue(h, sField)).Where(v => v != null && !(v is DBNull)).ToList();
            if (oItem.SummaryType == SummaryItemType.None || lstValues.Count == 0) return null;
            switch (oItem.SummaryType)
            {
                case SummaryItemType.Min: return lstValues.Aggregate((a, b) => CompareValues(a, b) <= 0 ? a : b);
                case SummaryItemType.Max: return lstValues.Aggregate((a, b) => CompareValues(a, b) >= 0 ? a : b);
                case SummaryItemType.Sum: return lstValues.Sum(v => ToDecimal(v));
                case SummaryItemType.Average: return lstValues.Average(v => ToDecimal(v));
            }
            return null;
        }

        private static decimal ToDecimal(object oValue) { decimal d; return decimal.TryParse(Convert.ToString(oValue), out d) ? d : 0; }

        /// <summary>Text of a group row: caption, value and the group summaries (or the row count), then CustomDrawGroupRow.</summary>
        internal string GetGroupRowText(int iRowHandle)
        {
            GroupRow oGroup = GetGroup(iRowHandle);
            if (oGroup == null) return "";
            string sValue = GetDisplayText(oGroup.Column, oGroup.Value, oGroup.Column.ColumnEdit);
            string sSummary = GroupSummary.Count > 0 ? string.Concat(GroupSummary.Select(o => GetGroupSummaryDisplayText(iRowHandle, o))) : " (" + oGroup.DataRows.Count + ")";
            GridGroupRowInfo oInfo = new GridGroupRowInfo { RowHandle = iRowHandle, Column = oGroup.Column, EditValue = oGroup.Value, Level = oGroup.Level, GroupText = oGroup.Column.GetCaption() + ": " + sValue + sSummary };
            CustomDrawGroupRow?.Invoke(this, new RowObjectCustomDrawEventArgs(iRowHandle, oInfo));
            return oInfo.GroupText;
        }

        #endregion

        #region Master/detail

        /// <summary>The grid level whose relation gives a data row its detail rows.</summary>
        private GridLevelNode GetDetailLevel(int iRowHandle)
        {
            DataRow oRow = GetDataRow(iRowHandle);
            if (oRow == null || GridControl == null || IsDetailView) return null;
            // In this stub a row is a master row only when it is a DataRow whose table has a child
            // relation named by a level, and a detail view never has details of its own.
            // DevExpress also takes details from list properties of objects and nests levels.
            return GridControl.LevelTree.Nodes.FirstOrDefault(n => !string.IsNullOrEmpty(n.RelationName) && oRow.Table.ChildRelations.Contains(n.RelationName));
        }

        /// <summary>True when the row has a detail level (a child relation named by the grid's level tree).</summary>
        public bool IsMasterRow(int iRowHandle) { return GetDetailLevel(iRowHandle) != null; }

        /// <summary>True when the master row has no detail rows.</summary>
        public bool IsMasterRowEmpty(int iRowHandle)
        {
            GridLevelNode oLevel = GetDetailLevel(iRowHandle);
            return oLevel == null || GetDataRow(iRowHandle).GetChildRows(oLevel.RelationName).Length == 0;
        }

        public bool GetMasterRowExpanded(int iRowHandle) { return oExpandedMasterKey != null && GetRow(iRowHandle) != null && Equals(GetItemKey(GetRow(iRowHandle)), oExpandedMasterKey); }

        /// <summary>Shows (or hides) the detail rows of a master row in the level's view under the grid.</summary>
        public void SetMasterRowExpanded(int iRowHandle, bool bExpanded)
        {
            GridLevelNode oLevel = GetDetailLevel(iRowHandle);
            if (oLevel == null) return;
            if (!bExpanded) { if (GetMasterRowExpanded(iRowHandle)) CollapseDetail(); return; }
            DataRowView oRowView = (DataRowView)GetRow(iRowHandle);
            // In this stub one master row is expanded at a time, since this key names it, and its
            // rows show in one view that GridControl.ShowDetail places under the grid. DevExpress
            // expands details inline and can keep several master rows open at once.
            oExpandedMasterKey = oRowView.Row;
            // The level's template view itself receives the child rows here, whereas DevExpress
            // shows each detail in a copy of the template view.
            ColumnView oDetail = oLevel.LevelTemplate as ColumnView ?? new GridView();
            oDetail.IsDetailView = true;
            oDetail.SetList(oRowView.CreateChildView(oLevel.RelationName));
            GridControl.ShowDetail(oDetail);
            InvalidateHost();
        }

        public void ExpandMasterRow(int iRowHandle) { SetMasterRowExpanded(iRowHandle, true); }
        public void CollapseMasterRow(int iRowHandle) { SetMasterRowExpanded(iRowHandle, false); }

        private void CollapseDetail()
        {
            oExpandedMasterKey = null;
            GridControl?.ShowDetail(null);
            InvalidateHost();
        }

        #endregion

        #region Focus and selection

        /// <summary>The focused row; setting it raises FocusedRowChanged and shows the row.</summary>
        public int FocusedRowHandle
        {
            get { EnsureData(); return iFocusedRowHandle; }
            set
            {
                EnsureData();
                int iNew = IsValidRowHandle(value) ? value : (lstVisible.Count > 0 && value >= lstData.Count ? lstData.Count - 1 : GridControl.InvalidRowHandle);
                if (iNew == iFocusedRowHandle) return;
                if (!ValidateFocusedRow()) return;
                int iOld = iFocusedRowHandle;
                iFocusedRowHandle = iNew;
                if (MultiSelect && (hsSelected.Count == 0 || (hsSelected.Count == 1 && hsSelected.Contains(iOld))))
                {
                    hsSelected.Clear();
                    if (iNew != GridControl.InvalidRowHandle) hsSelected.Add(iNew);
                    SyncHostSelection();
                }
                if (iNew != GridControl.InvalidRowHandle) MakeRowVisible(iNew);
                SyncHostFocus();
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(iOld, iNew));
            }
        }

        /// <summary>The focused column; setting it raises FocusedColumnChanged.</summary>
        public GridColumn FocusedColumn
        {
            get { return oFocusedColumn ?? VisibleColumns.FirstOrDefault(); }
            set
            {
                if (value == oFocusedColumn) return;
                GridColumn oOld = oFocusedColumn;
                oFocusedColumn = value;
                SyncHostFocus();
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(oOld, value));
            }
        }

        /// <summary>Value of the focused cell.</summary>
        public object FocusedValue { get { return GetRowCellValue(FocusedRowHandle, FocusedColumn); } }

        /// <summary>Position of the first row scrolled into view.</summary>
        public int TopRowIndex
        {
            get { return oHost != null && oHost.RowCount > 0 ? Math.Max(0, oHost.FirstDisplayedScrollingRowIndex) : 0; }
            set { if (oHost != null && value >= 0 && value < oHost.RowCount) oHost.FirstDisplayedScrollingRowIndex = value; }
        }

        public void MoveFirst() { FocusedRowHandle = GetVisibleRowHandle(0); }
        public void MoveLast() { FocusedRowHandle = GetVisibleRowHandle(RowCount - 1); }
        public void MoveNext() { int i = GetVisibleIndex(FocusedRowHandle); if (i + 1 < RowCount) FocusedRowHandle = GetVisibleRowHandle(i + 1); }
        public void MovePrev() { int i = GetVisibleIndex(FocusedRowHandle); if (i > 0) FocusedRowHandle = GetVisibleRowHandle(i - 1); }

        private bool MultiSelect { get { return OptionsSelection.MultiSelect; } }

        /// <summary>Handles of the selected rows (the focused row when multi-select is off).</summary>
        public int[] GetSelectedRows()
        {
            EnsureData();
            if (!MultiSelect || hsSelected.Count == 0) return IsValidRowHandle(iFocusedRowHandle) ? new[] { iFocusedRowHandle } : new int[0];
            return hsSelected.Where(IsValidRowHandle).OrderBy(h => GetVisibleIndex(h) < 0 ? int.MaxValue : GetVisibleIndex(h)).ToArray();
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public bool IsRowSelected(int iRowHandle) { return GetSelectedRows().Contains(iRowHandle); }

        /// <summary>The selected cells (each selected row with the focused column).</summary>
        public GridCell[] GetSelectedCells() { return GetSelectedRows().Select(h => new GridCell(h, FocusedColumn)).ToArray(); }

        public void SelectRow(int iRowHandle) { if (hsSelected.Add(iRowHandle)) OnSelectionChanged(CollectionChangeAction.Add, iRowHandle); }
        public void UnselectRow(int iRowHandle) { if (hsSelected.Remove(iRowHandle)) OnSelectionChanged(CollectionChangeAction.Remove, iRowHandle); }

        public void SelectRange(int iStartRowHandle, int iEndRowHandle)
        {
            int a = GetVisibleIndex(iStartRowHandle), b = GetVisibleIndex(iEndRowHandle);
            for (int i = Math.Min(a, b); i <= Math.Max(a, b) && i >= 0; i++) hsSelected.Add(GetVisibleRowHandle(i));
            OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        public void SelectAll() { EnsureData(); foreach (int h in lstVisible) hsSelected.Add(h); OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle); }

        public void ClearSelection() { if (hsSelected.Count == 0) return; hsSelected.Clear(); OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle); }

        private void OnSelectionChanged(CollectionChangeAction eAction, int iRowHandle)
        {
            int iRow = GetVisibleIndex(iRowHandle);
            if (eAction != CollectionChangeAction.Refresh && oHost != null && MultiSelect && iRow >= 0 && iRow < oHost.RowCount)
            {
                bSyncing = true;
                try { oHost.Rows[iRow].Selected = eAction == CollectionChangeAction.Add; }
                finally { bSyncing = false; }
            }
            else SyncHostSelection();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(eAction, iRowHandle));
        }

        #endregion

        #region Validation and errors

        private bool bRowModified;

        /// <summary>Raises ValidateRow for a modified focused row; an invalid row raises InvalidRowException and keeps focus.</summary>
        private bool ValidateFocusedRow()
        {
            if (!bRowModified || ValidateRow == null) { bRowModified = false; return true; }
            ValidateRowEventArgs e = new ValidateRowEventArgs(iFocusedRowHandle, GetRow(iFocusedRowHandle));
            ValidateRow(this, e);
            if (e.Valid) { bRowModified = false; return true; }
            InvalidRowExceptionEventArgs oArgs = new InvalidRowExceptionEventArgs(e.ErrorText, e.Row);
            InvalidRowException?.Invoke(this, oArgs);
            // This stub shows a plain message box with the error text. For DisplayError,
            // DevExpress instead asks whether the user wants to correct the value and keeps focus
            // only on yes.
            if (oArgs.ExceptionMode == ExceptionMode.DisplayError || oArgs.ExceptionMode == ExceptionMode.Default)
                MessageBox.Show(string.IsNullOrEmpty(oArgs.ErrorText) ? "Invalid row." : oArgs.ErrorText, ViewCaption);
            else if (oArgs.ExceptionMode == ExceptionMode.ThrowException) throw new Exception(oArgs.ErrorText);
            if (oArgs.ExceptionMode == ExceptionMode.Ignore) { bRowModified = false; return true; }
            return false;
        }

        /// <summary>Marks a cell of the focused row with an error text (shown as the cell's tooltip).</summary>
        public void SetColumnError(GridColumn oColumn, string sErrorText)
        {
            string sKey = oColumn != null ? oColumn.FieldName : "";
            if (string.IsNullOrEmpty(sErrorText)) dicColumnErrors.Remove(sKey); else dicColumnErrors[sKey] = sErrorText;
            InvalidateHost();
        }

        /// <summary>
        /// The error type is ignored in this stub, so every error looks alike. DevExpress draws a
        /// different icon for each type and shows it in the cell.
        /// </summary>
        public void SetColumnError(GridColumn oColumn, string sErrorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType eType) { SetColumnError(oColumn, sErrorText); }

        public string GetColumnError(GridColumn oColumn) { string s; return dicColumnErrors.TryGetValue(oColumn != null ? oColumn.FieldName : "", out s) ? s : ""; }
        public bool HasColumnErrors { get { return dicColumnErrors.Count > 0; } }
        public void ClearColumnErrors() { dicColumnErrors.Clear(); InvalidateHost(); }

        #endregion

        #region Events

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        /// <summary>
        /// In this stub PostEditor raises this once, just before a changed value is written.
        /// DevExpress raises it each time the active editor's value changes while the user edits.
        /// </summary>
        public event CellValueChangedEventHandler CellValueChanging;
        public event SelectionChangedEventHandler SelectionChanged;
        public event RowCellClickEventHandler RowCellClick;
        public event RowStyleEventHandler RowStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event ValidateRowEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event InvalidValueExceptionEventHandler InvalidValueException;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event CustomSummaryEventHandler CustomSummaryCalculate;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler ShowCustomizationForm;
        public event EventHandler HideCustomizationForm;
        public event GridMenuEventHandler ShowGridMenu;
        public event GroupLevelStyleEventHandler GroupLevelStyle;
        public event DragObjectDropEventHandler DragObjectDrop;
        /// <summary>
        /// Neither this event nor DragObjectStart is raised in this stub. A column moved in the
        /// host raises only DragObjectDrop. DevExpress raises all three while a column is dragged.
        /// </summary>
        public event DragObjectOverEventHandler DragObjectOver;
        public event DragObjectStartEventHandler DragObjectStart;
        public event EventHandler EndSorting;
        public event EventHandler EndGrouping;

        #endregion

        #region Editors

        private BaseEdit oActiveEditor;
        private int iEditRowHandle = GridControl.InvalidRowHandle;
        private GridColumn oEditColumn;

        /// <summary>The editor open in the focused cell, or null.</summary>
        public BaseEdit ActiveEditor { get { return oActiveEditor; } }
        public bool IsEditing { get { return oActiveEditor != null; } }
        public object EditingValue { get { return oActiveEditor?.EditValue; } set { if (oActiveEditor != null) oActiveEditor.EditValue = value; } }

        /// <summary>The editor item of a cell: CustomRowCellEdit's choice, else the column's ColumnEdit.</summary>
        public RepositoryItem GetRowCellRepositoryItem(int iRowHandle, GridColumn oColumn)
        {
            if (oColumn == null) return null;
            if (CustomRowCellEdit == null || iRowHandle < 0) return oColumn.ColumnEdit;
            CustomRowCellEditEventArgs e = new CustomRowCellEditEventArgs(iRowHandle, oColumn, oColumn.ColumnEdit);
            CustomRowCellEdit(this, e);
            return e.RepositoryItem;
        }

        private bool CanEdit(int iRowHandle, GridColumn oColumn)
        {
            return oColumn != null && iRowHandle >= 0 && OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && oColumn.OptionsColumn.AllowEdit && !oColumn.OptionsColumn.ReadOnly;
        }

        /// <summary>Opens the editor of the focused cell (ShowingEditor may cancel).</summary>
        public void ShowEditor()
        {
            HideEditor();
            int iRowHandle = FocusedRowHandle;
            GridColumn oColumn = FocusedColumn;
            if (!CanEdit(iRowHandle, oColumn) || oHost == null) return;
            CancelEventArgs e = new CancelEventArgs();
            ShowingEditor?.Invoke(this, e);
            if (e.Cancel) return;
            RepositoryItem oItem = GetRowCellRepositoryItem(iRowHandle, oColumn);
            if (oItem is RepositoryItemCheckEdit)
            {
                RepositoryItemCheckEdit oCheck = (RepositoryItemCheckEdit)oItem;
                SetRowCellValue(iRowHandle, oColumn, oCheck.IsChecked(GetRowCellValue(iRowHandle, oColumn)) ? oCheck.ValueUnchecked : oCheck.ValueChecked);
                return;
            }
            BaseEdit oEditor = oItem != null ? oItem.CreateEditor() : new TextEdit();
            int iCol = HostColumnIndex(oColumn), iRow = GetVisibleIndex(iRowHandle);
            if (iCol < 0 || iRow < 0) { oEditor.Dispose(); return; }
            oEditor.Bounds = oHost.GetCellDisplayRectangle(iCol, iRow, false);
            oEditor.EditValue = GetRowCellValue(iRowHandle, oColumn);
            oActiveEditor = oEditor;
            iEditRowHandle = iRowHandle;
            oEditColumn = oColumn;
            oEditor.KeyDown += Editor_KeyDown;
            oEditor.Leave += Editor_Leave;
            oHost.Controls.Add(oEditor);
            oEditor.Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && !(sender is MemoEdit)) { CloseEditor(); oHost?.Focus(); e.Handled = true; }
            else if (e.KeyCode == Keys.Escape) { HideEditor(); oHost?.Focus(); e.Handled = true; }
        }

        private void Editor_Leave(object sender, EventArgs e)
        {
            if (sender == oActiveEditor && !((Control)sender).ContainsFocus) CloseEditor();
        }

        /// <summary>Writes the active editor's value into its cell; false when the value was refused.</summary>
        public override bool PostEditor()
        {
            if (oActiveEditor == null) return true;
            if (!oActiveEditor.DoValidate()) return false;
            object oValue = oActiveEditor.EditValue;
            BaseContainerValidateEditorEventArgs oValidate = new BaseContainerValidateEditorEventArgs(oValue);
            ValidatingEditor?.Invoke(this, oValidate);
            string sError = oValidate.ErrorText;
            if (oValidate.Valid)
            {
                try
                {
                    object oOld = GetRowCellValue(iEditRowHandle, oEditColumn);
                    if (!Equals(Convert.ToString(oOld), Convert.ToString(oValidate.Value)) || (oOld is DBNull) != (oValidate.Value == null || oValidate.Value is DBNull))
                    {
                        CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(iEditRowHandle, oEditColumn, oValidate.Value));
                        SetRowCellValue(iEditRowHandle, oEditColumn, oValidate.Value);
                    }
                    return true;
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
                {
                    sError = ex.Message;
                }
            }
            InvalidValueExceptionEventArgs e = new InvalidValueExceptionEventArgs(sError ?? "Invalid value.", oValue);
            InvalidValueException?.Invoke(this, e);
            // This stub shows only the error text in a plain message box, unlike DevExpress, which
            // asks whether to correct the value.
            if (e.ExceptionMode == ExceptionMode.DisplayError || e.ExceptionMode == ExceptionMode.Default) MessageBox.Show(e.ErrorText, ViewCaption);
            else if (e.ExceptionMode == ExceptionMode.ThrowException) throw new Exception(e.ErrorText);
            return false;
        }

        /// <summary>Posts the editor's value and closes it.</summary>
        public void CloseEditor() { if (oActiveEditor == null) return; PostEditor(); HideEditor(); }

        /// <summary>Closes the active editor without posting its value.</summary>
        public void HideEditor()
        {
            BaseEdit oEditor = oActiveEditor;
            if (oEditor == null) return;
            oActiveEditor = null;
            oEditor.KeyDown -= Editor_KeyDown;
            oEditor.Leave -= Editor_Leave;
            oEditor.Parent?.Controls.Remove(oEditor);
            oEditor.Dispose();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateCurrentRow() { CloseEditor(); ValidateFocusedRow(); }

        #endregion

        #region Layout, hit test and menus

        /// <summary>Saves the columns' layout (place, width, sort, group, filter) to an XML file.</summary>
        public void SaveLayoutToXml(string sFilePath)
        {
            // In this stub the layout is this file's own XML of column attributes only, so view
            // options and appearances are not saved. DevExpress writes its own layout format,
            // which also holds view settings. The two formats cannot be read in place of each
            // other.
            XElement oRoot = new XElement("GridLayout", new XAttribute("Name", Name ?? ""));
            foreach (GridColumn c in Columns)
                oRoot.Add(new XElement("Column", new XAttribute("Name", c.Name ?? ""), new XAttribute("FieldName", c.FieldName),
                    new XAttribute("Caption", c.Caption), new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width),
                    new XAttribute("SortOrder", c.SortOrder), new XAttribute("SortIndex", c.SortIndex), new XAttribute("GroupIndex", c.GroupIndex),
                    new XAttribute("Filter", c.FilterInfo.FilterString), new XAttribute("FilterText", c.FilterInfo.DisplayText)));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sFilePath)));
            oRoot.Save(sFilePath);
        }

        /// <summary>Applies a layout saved by SaveLayoutToXml to the columns of the same name (or field).</summary>
        public void RestoreLayoutFromXml(string sFilePath)
        {
            // In this stub this reads only the GridLayout format SaveLayoutToXml writes, and a
            // missing GroupIndex, SortOrder or SortIndex attribute clears that setting instead of
            // keeping it.
            XElement oRoot = XElement.Load(sFilePath);
            BeginUpdate();
            try
            {
                foreach (XElement x in oRoot.Elements("Column").OrderBy(x => (int?)x.Attribute("VisibleIndex") ?? -1))
                {
                    string sName = (string)x.Attribute("Name") ?? "";
                    GridColumn c = (sName.Length > 0 ? Columns.ColumnByName(sName) : null) ?? Columns.ColumnByFieldName((string)x.Attribute("FieldName"));
                    if (c == null) continue;
                    c.Caption = (string)x.Attribute("Caption") ?? c.Caption;
                    c.VisibleIndex = (int?)x.Attribute("VisibleIndex") ?? c.VisibleIndex;
                    c.Width = (int?)x.Attribute("Width") ?? c.Width;
                    c.GroupIndex = (int?)x.Attribute("GroupIndex") ?? -1;
                    ColumnSortOrder eOrder;
                    c.SortOrder = Enum.TryParse((string)x.Attribute("SortOrder"), out eOrder) ? eOrder : ColumnSortOrder.None;
                    c.SortIndex = (int?)x.Attribute("SortIndex") ?? -1;
                    string sFilter = (string)x.Attribute("Filter") ?? "";
                    c.FilterInfo = sFilter.Length > 0 ? new ColumnFilterInfo(sFilter, (string)x.Attribute("FilterText")) : ColumnFilterInfo.Empty;
                }
            }
            finally { EndUpdate(); }
        }

        public void ClearSorting() { BeginUpdate(); foreach (GridColumn c in Columns) c.SortOrder = ColumnSortOrder.None; SortInfo.Clear(); EndUpdate(); }
        public void ClearGrouping() { BeginUpdate(); foreach (GridColumn c in Columns) c.GroupIndex = -1; EndUpdate(); }
        public void ClearColumnsFilter() { ActiveFilter.Clear(); }

        /// <summary>Sizes every visible column to its best width.</summary>
        public void BestFitColumns() { BeginUpdate(); foreach (GridColumn c in VisibleColumns) if (!c.OptionsColumn.FixedWidth) c.Width = c.GetBestWidth(); EndUpdate(); }

        /// <summary>What lies under a point given in grid coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point oPoint)
        {
            GridHitInfo oInfo = new GridHitInfo { View = this, HitPoint = oPoint };
            if (oHost == null || GridControl == null) return oInfo;
            // In this stub a view whose host DataGridView has not been created yet gives HitTest
            // None and InvalidRowHandle. GroupPanel and MasterTabPageHeader are never returned,
            // because the host draws no group panel or detail tabs. DevExpress computes all of
            // these from its own view info.
            Point oLocal = oHost.PointToClient(GridControl.PointToScreen(oPoint));
            DataGridView.HitTestInfo oHit = oHost.HitTest(oLocal.X, oLocal.Y);
            if (oHit.ColumnIndex >= 0) oInfo.Column = oHost.Columns[oHit.ColumnIndex].Tag as GridColumn;
            if (oHit.RowIndex >= 0 && oHit.RowIndex < lstVisible.Count) oInfo.RowHandle = lstVisible[oHit.RowIndex];
            switch (oHit.Type)
            {
                case DataGridViewHitTestType.Cell: oInfo.HitTest = IsGroupRow(oInfo.RowHandle) ? GridHitTest.Row : GridHitTest.RowCell; break;
                case DataGridViewHitTestType.ColumnHeader: oInfo.HitTest = GridHitTest.Column; break;
                case DataGridViewHitTestType.RowHeader: oInfo.HitTest = GridHitTest.RowIndicator; break;
                case DataGridViewHitTestType.TopLeftHeader: oInfo.HitTest = GridHitTest.ColumnPanel; break;
                default: oInfo.HitTest = oLocal.Y > oHost.ColumnHeadersHeight && oHost.ClientRectangle.Contains(oLocal) ? GridHitTest.EmptyRow : GridHitTest.None; break;
            }
            return oInfo;
        }

        public GridHitInfo CalcHitInfo(int iX, int iY) { return CalcHitInfo(new Point(iX, iY)); }

        /// <summary>Opens the column chooser: a checked list of the columns that may be shown or hidden.</summary>
        public void ShowCustomization()
        {
            ShowCustomizationForm?.Invoke(this, EventArgs.Empty);
            // In this stub the chooser is a modal checked list, and HideCustomizationForm follows
            // as soon as it closes. DevExpress opens a non-modal form from which hidden columns
            // are dragged back onto the view. Each column checked back on here raises
            // DragObjectDrop instead.
            using (Form oForm = new Form { Text = "Customization", Width = 260, Height = 360, StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.SizableToolWindow })
            {
                CheckedListBox oList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                List<GridColumn> lstColumns = Columns.Where(c => c.OptionsColumn.ShowInCustomizationForm).ToList();
                foreach (GridColumn c in lstColumns) oList.Items.Add(c.GetCaption(), c.Visible);
                oForm.Controls.Add(oList);
                oForm.ShowDialog(GridControl?.FindForm());
                List<GridColumn> lstShown = new List<GridColumn>();
                BeginUpdate();
                for (int i = 0; i < lstColumns.Count; i++)
                {
                    if (lstColumns[i].Visible == oList.GetItemChecked(i)) continue;
                    lstColumns[i].Visible = oList.GetItemChecked(i);
                    if (lstColumns[i].Visible) lstShown.Add(lstColumns[i]);
                }
                EndUpdate();
                foreach (GridColumn c in lstShown) DragObjectDrop?.Invoke(this, new DragObjectDropEventArgs(c, c.VisibleIndex));
            }
            HideCustomizationForm?.Invoke(this, EventArgs.Empty);
        }

        public void ColumnsCustomization() { ShowCustomization(); }

        #endregion

        #region Export

        /// <summary>The shown columns' captions and the shown data rows' texts (for exports).</summary>
        internal void GetExportTable(out List<string> lstHeader, out List<string[]> lstRows)
        {
            List<GridColumn> lstColumns = VisibleColumns.ToList();
            lstHeader = lstColumns.Select(c => c.GetCaption()).ToList();
            lstRows = new List<string[]>();
            EnsureData();
            foreach (int h in lstVisible)
                lstRows.Add(h < 0 ? new[] { GetGroupRowText(h) } : lstColumns.Select(c => GetRowCellDisplayText(h, c)).ToArray());
        }

        public void ExportToXls(string sFilePath) { List<string> h; List<string[]> r; GetExportTable(out h, out r); GridControl.WriteSpreadsheet(sFilePath, h, r); }
        /// <summary>
        /// In this stub both formats go through the same GridControl.WriteSpreadsheet call with the
        /// same arguments. DevExpress writes the XLS and XLSX formats separately.
        /// </summary>
        public void ExportToXlsx(string sFilePath) { ExportToXls(sFilePath); }

        #endregion

        #region Host (DataGridView)

        private HostGrid oHost;
        private bool bSyncing, bRefreshPending;

        /// <summary>The DataGridView that draws the view (virtual mode, read-only: editing goes through ActiveEditor).</summary>
        internal override Control HostControl { get { return Host; } }

        internal HostGrid Host
        {
            get
            {
                if (oHost != null) return oHost;
                oHost = new HostGrid { oView = this, Dock = DockStyle.Fill, VirtualMode = true, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                    AllowUserToResizeRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoGenerateColumns = false,
                    BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None, RowHeadersWidth = 24, StandardTab = true };
                if (iRowHeight > 0) oHost.RowTemplate.Height = Math.Max(iRowHeight, oHost.Font.Height + 6);
                oHost.CellValueNeeded += Host_CellValueNeeded;
                oHost.CellFormatting += Host_CellFormatting;
                oHost.CellPainting += Host_CellPainting;
                oHost.CurrentCellChanged += Host_CurrentCellChanged;
                oHost.SelectionChanged += Host_SelectionChanged;
                oHost.CellMouseClick += Host_CellMouseClick;
                oHost.CellMouseDoubleClick += Host_CellMouseDoubleClick;
                oHost.ColumnHeaderMouseClick += Host_ColumnHeaderMouseClick;
                oHost.ColumnWidthChanged += Host_ColumnWidthChanged;
                oHost.ColumnDisplayIndexChanged += Host_ColumnDisplayIndexChanged;
                oHost.CellToolTipTextNeeded += Host_CellToolTipTextNeeded;
                oHost.Scroll += (s, e) => CloseEditor();
                oHost.Enter += (s, e) => { GridControl?.SetFocusedView(this); RaiseGotFocus(); };
                oHost.HandleCreated += (s, e) => RefreshNow();
                oHost.KeyDown += Host_KeyDown;
                oHost.KeyUp += (s, e) => RaiseKeyUp(e);
                oHost.KeyPress += (s, e) => { RaiseKeyPress(e); if (!e.Handled && !char.IsControl(e.KeyChar) && oActiveEditor == null) ShowEditor(); };
                oHost.Click += (s, e) => { RaiseClick(DXMouseEventArgs.GetMouseArgs(ToGrid(oHost.PointToClient(Control.MousePosition), Control.MouseButtons, 1))); GridControl?.RaiseClick(e); };
                oHost.DoubleClick += (s, e) => { RaiseDoubleClick(DXMouseEventArgs.GetMouseArgs(ToGrid(oHost.PointToClient(Control.MousePosition), MouseButtons.Left, 2))); GridControl?.RaiseDoubleClick(e); };
                oHost.MouseDown += (s, e) => { MouseEventArgs a = ToGrid(e.Location, e.Button, e.Clicks); RaiseMouseDown(a); GridControl?.RaiseMouse(0, a); ShowMenu(e); };
                oHost.MouseUp += (s, e) => { MouseEventArgs a = ToGrid(e.Location, e.Button, e.Clicks); RaiseMouseUp(a); GridControl?.RaiseMouse(1, a); };
                oHost.MouseMove += (s, e) => { MouseEventArgs a = ToGrid(e.Location, e.Button, e.Clicks); RaiseMouseMove(a); GridControl?.RaiseMouse(2, a); };
                oHost.MouseDoubleClick += (s, e) => GridControl?.RaiseMouse(3, ToGrid(e.Location, e.Button, e.Clicks));
                bLayoutDirty = true;
                RefreshNow();
                return oHost;
            }
        }

        /// <summary>Mouse args moved from host to grid coordinates (the grid's events give grid coordinates).</summary>
        private MouseEventArgs ToGrid(Point oPoint, MouseButtons eButtons, int iClicks)
        {
            Point p = GridControl != null && oHost != null ? GridControl.PointToClient(oHost.PointToScreen(oPoint)) : oPoint;
            return new DXMouseEventArgs(eButtons, iClicks, p.X, p.Y, 0);
        }

        private int HostColumnIndex(GridColumn oColumn)
        {
            if (oHost == null) return -1;
            foreach (DataGridViewColumn c in oHost.Columns) if (c.Tag == oColumn) return c.Index;
            return -1;
        }

        private void InvalidateHost() { if (oHost != null && !oHost.IsDisposed) oHost.Invalidate(); }

        /// <summary>Refreshes at the next idle moment (many changes in a row give one refresh).</summary>
        private void ScheduleRefresh()
        {
            if (iUpdate > 0 || bRefreshPending) return;
            if (oHost != null && oHost.IsHandleCreated)
            {
                bRefreshPending = true;
                oHost.BeginInvoke((MethodInvoker)(() => { bRefreshPending = false; RefreshNow(); }));
            }
        }

        /// <summary>Rebuilds rows (if needed) and brings the DataGridView in line: columns, row count, focus, selection.</summary>
        internal void RefreshNow()
        {
            if (iUpdate > 0) return;
            EnsureData();
            RefreshHost();
        }

        private void RefreshHost()
        {
            if (oHost == null || oHost.IsDisposed) return;
            bSyncing = true;
            try
            {
                HideEditor();
                if (bLayoutDirty)
                {
                    bLayoutDirty = false;
                    oHost.RowCount = 0;
                    oHost.Columns.Clear();
                    List<GridColumn> lstShown = VisibleColumns.Where(o => o.GroupIndex < 0 || OptionsView.ShowGroupedColumns).ToList();
                    foreach (GridColumn c in lstShown.Count > 0 ? lstShown : VisibleColumns.ToList())
                    {
                        DataGridViewColumn oCol = new DataGridViewTextBoxColumn
                        {
                            Tag = c, Name = string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name, HeaderText = c.OptionsColumn.ShowCaption ? c.GetCaption() : "",
                            Width = Math.Max(c.Width, 5), MinimumWidth = Math.Max(2, c.MinWidth), SortMode = DataGridViewColumnSortMode.Programmatic, ToolTipText = c.ToolTip,
                            Resizable = c.OptionsColumn.AllowSize && !c.OptionsColumn.FixedWidth ? DataGridViewTriState.True : DataGridViewTriState.False
                        };
                        oHost.Columns.Add(oCol);
                        oCol.HeaderCell.SortGlyphDirection = c.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : c.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                    }
                }
                oHost.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                oHost.RowHeadersVisible = OptionsView.ShowIndicator;
                oHost.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                oHost.MultiSelect = MultiSelect;
                oHost.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
                // Always and Auto give the same result in this stub: with Both, the DataGridView
                // still shows a scroll bar only when the rows or columns overflow. DevExpress
                // keeps an Always scroll bar shown.
                oHost.ScrollBars = VertScrollVisibility == ScrollVisibility.Never ? (HorzScrollVisibility == ScrollVisibility.Never ? ScrollBars.None : ScrollBars.Horizontal)
                    : HorzScrollVisibility == ScrollVisibility.Never ? ScrollBars.Vertical : ScrollBars.Both;
                int iRows = oHost.Columns.Count > 0 ? lstVisible.Count : 0;
                if (oHost.RowCount != iRows) { oHost.ClearSelection(); oHost.RowCount = iRows; }
                oHost.Invalidate();
            }
            finally { bSyncing = false; }
            SyncHostFocus();
            SyncHostSelection();
        }

        private void SyncHostFocus()
        {
            if (oHost == null || bSyncing || oHost.Columns.Count == 0) return;
            int iRow = GetVisibleIndex(iFocusedRowHandle);
            if (iRow < 0 || iRow >= oHost.RowCount) return;
            int iCol = Math.Max(0, HostColumnIndex(FocusedColumn));
            bSyncing = true;
            try { if (oHost.CurrentCell == null || oHost.CurrentCell.RowIndex != iRow || oHost.CurrentCell.ColumnIndex != iCol) oHost.CurrentCell = oHost[iCol, iRow]; }
            catch (InvalidOperationException) { }
            finally { bSyncing = false; }
        }

        private void SyncHostSelection()
        {
            if (oHost == null || bSyncing || !MultiSelect) return;
            bSyncing = true;
            try
            {
                for (int i = 0; i < Math.Min(oHost.RowCount, lstVisible.Count); i++)
                {
                    bool bSelected = hsSelected.Contains(lstVisible[i]) || lstVisible[i] == iFocusedRowHandle && hsSelected.Count == 0;
                    if (oHost.Rows.SharedRow(i).State.HasFlag(DataGridViewElementStates.Selected) != bSelected) oHost.Rows[i].Selected = bSelected;
                }
            }
            finally { bSyncing = false; }
        }

        private void Host_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (bDirty) { ScheduleRefresh(); return; }
            if (e.RowIndex >= lstVisible.Count) return;
            int h = lstVisible[e.RowIndex];
            if (h < 0) { e.Value = e.ColumnIndex == 0 ? new string(' ', GetRowLevel(h) * 3) + (GetRowExpanded(h) ? "▾ " : "▸ ") + GetGroupRowText(h) : ""; return; }
            GridColumn c = oHost.Columns[e.ColumnIndex].Tag as GridColumn;
            RepositoryItem oItem = GetRowCellRepositoryItem(h, c);
            e.Value = GetDisplayText(c, GetRowCellValue(h, c), oItem is RepositoryItemCheckEdit ? oItem : null);
            if (oItem is RepositoryItemCheckEdit) e.Value = ((RepositoryItemCheckEdit)oItem).GetDisplayText(GetRowCellValue(h, c));
        }

        private void Host_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (bDirty) { ScheduleRefresh(); return; }
            if (e.RowIndex < 0 || e.RowIndex >= lstVisible.Count) return;
            int h = lstVisible[e.RowIndex];
            if (h < 0)
            {
                AppearanceObject oGroupApp = new AppearanceObject();
                oGroupApp.Assign(Appearance.GroupRow);
                GroupLevelStyle?.Invoke(this, new GroupLevelStyleEventArgs(GetRowLevel(h), oGroupApp));
                e.CellStyle.BackColor = oGroupApp.Options.UseBackColor && !oGroupApp.BackColor.IsEmpty ? oGroupApp.BackColor : SystemColors.Control;
                if (oGroupApp.Options.UseForeColor) e.CellStyle.ForeColor = oGroupApp.ForeColor;
                if (oGroupApp.Options.UseFont) e.CellStyle.Font = oGroupApp.Font;
                else e.CellStyle.Font = oBoldFont ?? (oBoldFont = new Font(oHost.Font, FontStyle.Bold));
                e.CellStyle.WrapMode = DataGridViewTriState.False;
                return;
            }
            GridColumn c = oHost.Columns[e.ColumnIndex].Tag as GridColumn;
            AppearanceObject oApp = new AppearanceObject();
            // This formatting layers Appearance.Row, the column's AppearanceCell and RowStyle's
            // appearance, and applies no EvenRow, OddRow, FocusedRow or SelectedRow appearance.
            // DevExpress adds those appearances by each row's state.
            oApp.Assign(Appearance.Row);
            if (c != null) Merge(oApp, c.AppearanceCell);
            if (RowStyle != null)
            {
                RowStyleEventArgs oArgs = new RowStyleEventArgs(h, new AppearanceObject());
                RowStyle(this, oArgs);
                Merge(oApp, oArgs.Appearance);
            }
            if (oApp.Options.UseBackColor && !oApp.BackColor.IsEmpty) e.CellStyle.BackColor = oApp.BackColor;
            if (oApp.Options.UseForeColor && !oApp.ForeColor.IsEmpty) e.CellStyle.ForeColor = oApp.ForeColor;
            if (oApp.Options.UseFont) e.CellStyle.Font = oApp.Font;
            if (c != null && c.AppearanceCell.TextOptions.HAlignment != HorzAlignment.Default)
                e.CellStyle.Alignment = c.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight
                    : c.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
        }

        private Font oBoldFont;

        private static void Merge(AppearanceObject oTarget, AppearanceObject oSource)
        {
            if (oSource.Options.UseBackColor) oTarget.BackColor = oSource.BackColor;
            if (oSource.Options.UseForeColor) oTarget.ForeColor = oSource.ForeColor;
            if (oSource.Options.UseFont) oTarget.Font = oSource.Font;
        }

        /// <summary>Raises CustomDrawCell and draws the expand box of master rows in the first column.</summary>
        private void Host_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (bDirty) { ScheduleRefresh(); return; }
            if (e.RowIndex < 0 || e.RowIndex >= lstVisible.Count || e.ColumnIndex < 0) return;
            int h = lstVisible[e.RowIndex];
            if (h < 0) return;
            GridColumn c = oHost.Columns[e.ColumnIndex].Tag as GridColumn;
            bool bMaster = e.ColumnIndex == 0 && GridControl != null && GridControl.LevelTree.Nodes.Count > 0 && IsMasterRow(h);
            GridCellInfo oCell = new GridCellInfo { RowHandle = h, Column = c, Bounds = e.CellBounds,
                CellButtonRect = bMaster ? new Rectangle(e.CellBounds.X + 2, e.CellBounds.Y + (e.CellBounds.Height - 9) / 2, 9, 9) : Rectangle.Empty };
            if (CustomDrawCell != null)
            {
                RowCellCustomDrawEventArgs oArgs = new RowCellCustomDrawEventArgs(h, c, oCell, e.Graphics, e.CellBounds, Convert.ToString(e.FormattedValue));
                CustomDrawCell(this, oArgs);
                if (oArgs.Handled) { e.Handled = true; return; }
            }
            if (!bMaster) return;
            if (!oCell.CellButtonRect.IsEmpty) e.CellStyle.Padding = new Padding(oCell.CellButtonRect.Width + 4, 0, 0, 0);
            e.Paint(e.CellBounds, DataGridViewPaintParts.All);
            if (!oCell.CellButtonRect.IsEmpty)
            {
                Rectangle r = oCell.CellButtonRect;
                e.Graphics.FillRectangle(Brushes.White, r);
                e.Graphics.DrawRectangle(Pens.Gray, r);
                e.Graphics.DrawLine(Pens.Black, r.Left + 2, r.Top + 4, r.Right - 2, r.Top + 4);
                if (!GetMasterRowExpanded(h)) e.Graphics.DrawLine(Pens.Black, r.Left + 4, r.Top + 2, r.Left + 4, r.Bottom - 2);
            }
            oMasterButtons[h] = oCell.CellButtonRect;
            e.Handled = true;
        }

        private readonly Dictionary<int, Rectangle> oMasterButtons = new Dictionary<int, Rectangle>();

        private void Host_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (bDirty) { ScheduleRefresh(); return; }
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= lstVisible.Count || lstVisible[e.RowIndex] != iFocusedRowHandle) return;
            string sError = GetColumnError(oHost.Columns[e.ColumnIndex].Tag as GridColumn);
            if (sError.Length > 0) e.ToolTipText = sError;
        }

        private void Host_CurrentCellChanged(object sender, EventArgs e)
        {
            if (bSyncing || oHost.CurrentCell == null) return;
            CloseEditor();
            int iRow = oHost.CurrentCell.RowIndex;
            if (iRow < 0 || iRow >= lstVisible.Count) return;
            int h = lstVisible[iRow];
            if (h != iFocusedRowHandle)
            {
                if (!ValidateFocusedRow()) { SyncHostFocus(); return; }
                int iOld = iFocusedRowHandle;
                iFocusedRowHandle = h;
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(iOld, h));
            }
            GridColumn c = oHost.CurrentCell.OwningColumn.Tag as GridColumn;
            if (c != null && c != oFocusedColumn)
            {
                GridColumn oOld = oFocusedColumn;
                oFocusedColumn = c;
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(oOld, c));
            }
        }

        private void Host_SelectionChanged(object sender, EventArgs e)
        {
            if (bSyncing || !MultiSelect) return;
            hsSelected.Clear();
            foreach (DataGridViewRow r in oHost.SelectedRows) if (r.Index >= 0 && r.Index < lstVisible.Count) hsSelected.Add(lstVisible[r.Index]);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle));
        }

        private void Host_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= lstVisible.Count) return;
            int h = lstVisible[e.RowIndex];
            if (h < 0) { if (e.ColumnIndex == 0 && e.Button == MouseButtons.Left) SetRowExpanded(h, !GetRowExpanded(h)); return; }
            Rectangle r;
            if (e.ColumnIndex == 0 && oMasterButtons.TryGetValue(h, out r) && !r.IsEmpty)
            {
                Rectangle oBounds = oHost.GetCellDisplayRectangle(0, e.RowIndex, false);
                if (new Rectangle(oBounds.X, oBounds.Y, r.Width + 4, oBounds.Height).Contains(oHost.PointToClient(Control.MousePosition)))
                {
                    SetMasterRowExpanded(h, !GetMasterRowExpanded(h));
                    return;
                }
            }
            GridColumn c = e.ColumnIndex >= 0 ? oHost.Columns[e.ColumnIndex].Tag as GridColumn : null;
            Point p = ToGrid(oHost.PointToClient(Control.MousePosition), e.Button, e.Clicks).Location;
            RowCellClick?.Invoke(this, new RowCellClickEventArgs(new DXMouseEventArgs(e.Button, e.Clicks, p.X, p.Y, 0), h, c));
            // The first click focuses a cell, a further click on it opens the editor (a double click stays a double click).
            Point oCell = new Point(e.ColumnIndex, e.RowIndex);
            bool bSecondClick = oCell == oLastClickedCell;
            oLastClickedCell = oCell;
            if ((bSecondClick || GetRowCellRepositoryItem(h, c) is RepositoryItemCheckEdit) && e.Button == MouseButtons.Left && c != null && CanEdit(h, c) && (Control.ModifierKeys & (Keys.Shift | Keys.Control)) == 0)
            {
                FocusedRowHandle = h;
                FocusedColumn = c;
                if (FocusedRowHandle == h) ShowEditor();
            }
        }

        private Point oLastClickedCell = new Point(-1, -1);

        private void Host_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= lstVisible.Count) return;
            int h = lstVisible[e.RowIndex];
            if (h < 0 && e.ColumnIndex > 0) SetRowExpanded(h, !GetRowExpanded(h));
        }

        /// <summary>A header click sorts by the column (again: the other way).</summary>
        private void Host_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            GridColumn c = oHost.Columns[e.ColumnIndex].Tag as GridColumn;
            if (c == null || e.Button != MouseButtons.Left || c.OptionsColumn.AllowSort == DefaultBoolean.False || !OptionsCustomization.AllowSort || c.SortMode == ColumnSortMode.Custom) return;
            ColumnSortOrder eOrder = c.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            BeginUpdate();
            // In this stub Shift keeps the other sort columns and a plain click replaces them.
            // Ctrl+click does not clear the column's sort here, as it does in DevExpress.
            if ((Control.ModifierKeys & Keys.Shift) == 0) foreach (GridColumn o in Columns) if (o != c && o.GroupIndex < 0) o.SortOrder = ColumnSortOrder.None;
            c.SortOrder = eOrder;
            EndUpdate();
            EndSorting?.Invoke(this, EventArgs.Empty);
        }

        private void Host_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            GridColumn c = e.Column.Tag as GridColumn;
            if (c != null && !bSyncing) { bSyncing = true; c.Width = e.Column.Width; bLayoutDirty = false; bSyncing = false; }
        }

        /// <summary>A column moved by the user takes its new place and raises DragObjectDrop.</summary>
        private void Host_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (bSyncing) return;
            GridColumn c = e.Column.Tag as GridColumn;
            if (c == null) return;
            bSyncing = true;
            foreach (DataGridViewColumn o in oHost.Columns) if (o.Tag is GridColumn) ((GridColumn)o.Tag).SetVisibleIndexRaw(o.DisplayIndex);
            bLayoutDirty = false;
            bSyncing = false;
            DragObjectDrop?.Invoke(this, new DragObjectDropEventArgs(c, e.Column.DisplayIndex));
        }

        private void Host_KeyDown(object sender, KeyEventArgs e)
        {
            RaiseKeyDown(e);
            GridControl?.RaiseKeyDown(e);
            if (e.Handled) return;
            int h = FocusedRowHandle;
            if (e.KeyCode == Keys.F2 || (e.KeyCode == Keys.Enter && CanEdit(h, FocusedColumn))) { ShowEditor(); e.Handled = true; }
            else if (IsGroupRow(h) && (e.KeyCode == Keys.Right || e.KeyCode == Keys.Add)) { SetRowExpanded(h, true); e.Handled = true; }
            else if (IsGroupRow(h) && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Subtract)) { SetRowExpanded(h, false); e.Handled = true; }
            else if (e.KeyCode == Keys.Delete && e.Control && OptionsBehavior.AllowDeleteRows == DefaultBoolean.True) { DeleteSelectedRows(); e.Handled = true; }
        }

        /// <summary>
        /// A right click raises ShowGridMenu and opens the menu the handler leaves (on a header, when the grid has no
        /// context menu of its own, the column menu: sort, group, column chooser, best fit).
        /// </summary>
        private void ShowMenu(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            GridHitInfo oHit = CalcHitInfo(ToGrid(e.Location, e.Button, 1).Location);
            GridViewMenu oMenu = oHit.HitTest == GridHitTest.Column && oHit.Column != null && OptionsMenu.EnableColumnMenu && oHost.ContextMenuStrip == null ? CreateColumnMenu(oHit.Column) : null;
            if (ShowGridMenu == null && oMenu == null) return;
            GridMenuEventArgs oArgs = new GridMenuEventArgs(oHit.HitTest == GridHitTest.Column ? GridMenuType.Column : oHit.InRow ? GridMenuType.Row : GridMenuType.User, oMenu, oHit.HitPoint, oHit);
            ShowGridMenu?.Invoke(this, oArgs);
            if (oArgs.Allow && oArgs.Menu != null) oArgs.Menu.Show(oHost, e.Location);
        }

        private GridViewMenu CreateColumnMenu(GridColumn c)
        {
            GridViewMenu oMenu = new GridViewMenu(this as GridView);
            bool bSort = c.OptionsColumn.AllowSort != DefaultBoolean.False && OptionsCustomization.AllowSort;
            bool bGroup = c.OptionsColumn.AllowGroup != DefaultBoolean.False && OptionsCustomization.AllowGroup;
            oMenu.Items.Add(new DXMenuItem("Sort Ascending", (s, e) => { ClearSorting(); c.SortOrder = ColumnSortOrder.Ascending; }) { Enabled = bSort });
            oMenu.Items.Add(new DXMenuItem("Sort Descending", (s, e) => { ClearSorting(); c.SortOrder = ColumnSortOrder.Descending; }) { Enabled = bSort });
            oMenu.Items.Add(new DXMenuItem("Clear Sorting", (s, e) => ClearSorting()) { Enabled = bSort });
            if (c.GroupIndex < 0) oMenu.Items.Add(new DXMenuItem("Group By This Column", (s, e) => { c.GroupIndex = GroupCount; EndGrouping?.Invoke(this, EventArgs.Empty); }) { Enabled = bGroup, BeginGroup = true });
            else oMenu.Items.Add(new DXMenuItem("Ungroup", (s, e) => { c.GroupIndex = -1; EndGrouping?.Invoke(this, EventArgs.Empty); }) { BeginGroup = true });
            oMenu.Items.Add(new DXMenuItem("Column Chooser", (s, e) => ShowCustomization()) { BeginGroup = true });
            oMenu.Items.Add(new DXMenuItem("Best Fit", (s, e) => c.BestFit()));
            return oMenu;
        }

        /// <summary>A DataGridView that paints without flicker; Enter and Escape in the open editor reach the view before the grid's own moves.</summary>
        internal class HostGrid : DataGridView
        {
            internal ColumnView oView;
            public HostGrid() { DoubleBuffered = true; }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                KeyEventArgs e = new KeyEventArgs(keyData);
                if (oView.IsEditing) oView.Editor_KeyDown(oView.ActiveEditor, e);
                return e.Handled || base.ProcessDialogKey(keyData);
            }
        }

        #endregion

        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                if (oList is IBindingList) ((IBindingList)oList).ListChanged -= List_ListChanged;
                HideEditor();
                oHost?.Dispose();
            }
            base.Dispose(bDisposing);
        }
    }

    #endregion

    #region ViewFilter

    /// <summary>The column filters of a view. Add sets a column's FilterInfo; Expression joins them with AND.</summary>
    public class ViewFilter : IEnumerable<GridColumn>
    {
        private readonly ColumnView oView;
        internal ViewFilter(ColumnView oOwner) { oView = oOwner; }

        private IEnumerable<GridColumn> Filtered { get { return oView.Columns.Where(c => c.FilterInfo.FilterString.Length > 0); } }

        public int Count { get { return Filtered.Count(); } }
        public bool IsEmpty { get { return Count == 0; } }
        public void Add(GridColumn oColumn, ColumnFilterInfo oInfo) { if (oColumn != null) oColumn.FilterInfo = oInfo; }
        public void Remove(GridColumn oColumn) { if (oColumn != null) oColumn.FilterInfo = ColumnFilterInfo.Empty; }
        public void Clear() { foreach (GridColumn c in Filtered.ToList()) c.FilterInfo = ColumnFilterInfo.Empty; }

        /// <summary>The filters as one DataView filter expression.</summary>
        public string Expression { get { return string.Join(" AND ", Filtered.Select(c => "(" + c.FilterInfo.FilterString + ")")); } }

        public IEnumerator<GridColumn> GetEnumerator() { return Filtered.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    #endregion

    #region Cells and event args

    /// <summary>A cell: row handle and column.</summary>
    public class GridCell
    {
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public GridCell(int iRowHandle, GridColumn oColumn) { RowHandle = iRowHandle; Column = oColumn; }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
        public FocusedRowChangedEventArgs(int iPrev, int iFocused) { PrevFocusedRowHandle = iPrev; FocusedRowHandle = iFocused; }
    }

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public GridColumn PrevFocusedColumn { get; }
        public GridColumn FocusedColumn { get; }
        public FocusedColumnChangedEventArgs(GridColumn oPrev, GridColumn oFocused) { PrevFocusedColumn = oPrev; FocusedColumn = oFocused; }
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
        public CellValueChangedEventArgs(int iRowHandle, GridColumn oColumn, object oValue) { RowHandle = iRowHandle; Column = oColumn; Value = oValue; }
    }

    /// <summary>A modified row is about to lose focus; Valid = false keeps it.</summary>
    public class ValidateRowEventArgs : EventArgs
    {
        public int RowHandle { get; }
        public object Row { get; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; } = "";
        public ValidateRowEventArgs(int iRowHandle, object oRow) { RowHandle = iRowHandle; Row = oRow; }
    }

    public class InvalidRowExceptionEventArgs : EventArgs
    {
        public string ErrorText { get; set; }
        public object Row { get; }
        public ExceptionMode ExceptionMode { get; set; } = ExceptionMode.DisplayError;
        public InvalidRowExceptionEventArgs(string sErrorText, object oRow) { ErrorText = sErrorText; Row = oRow; }
    }

    /// <summary>Drawing of a cell: the cell info, where, and Handled to skip the default drawing.</summary>
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Cell { get; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public RowCellCustomDrawEventArgs(int iRowHandle, GridColumn oColumn, object oCell, Graphics oGraphics, Rectangle oBounds, string sText)
        { RowHandle = iRowHandle; Column = oColumn; Cell = oCell; Graphics = oGraphics; Bounds = oBounds; DisplayText = sText; }
    }

    /// <summary>Drawing of a row object (a group row: Info is its GridGroupRowInfo).</summary>
    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        public int RowHandle { get; }
        public object Info { get; }
        public bool Handled { get; set; }
        public RowObjectCustomDrawEventArgs(int iRowHandle, object oInfo) { RowHandle = iRowHandle; Info = oInfo; }
    }

    /// <summary>A column (DragObject) was dropped at a new place.</summary>
    public class DragObjectDropEventArgs : EventArgs
    {
        public object DragObject { get; }
        public int DropInfo { get; }
        public DragObjectDropEventArgs(object oDragObject, int iDropInfo) { DragObject = oDragObject; DropInfo = iDropInfo; }
    }

    public class DragObjectOverEventArgs : EventArgs
    {
        public object DragObject { get; }
        public bool CanDrop { get; set; } = true;
        public DragObjectOverEventArgs(object oDragObject) { DragObject = oDragObject; }
    }

    public class DragObjectStartEventArgs : EventArgs
    {
        public object DragObject { get; }
        public bool Allow { get; set; } = true;
        public DragObjectStartEventArgs(object oDragObject) { DragObject = oDragObject; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
    public delegate void DragObjectDropEventHandler(object sender, DragObjectDropEventArgs e);
    public delegate void DragObjectOverEventHandler(object sender, DragObjectOverEventArgs e);
    public delegate void DragObjectStartEventHandler(object sender, DragObjectStartEventArgs e);

    #endregion
}
