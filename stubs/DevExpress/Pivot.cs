// Stand-in for DevExpress.XtraPivotGrid: a pivot table on WinForms. The DataSource rows are grouped by the row-area and
// column-area fields; each data-area field gives one aggregated cell (SummaryType) per row group and column group,
// shown in a DataGridView. Cells can be drilled down to their source rows and edited through the field's FieldEdit.
// Only what WorkBreakdown uses.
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
using DevExpress.Data.PivotGrid;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraPivotGrid
{
    #region Enums

    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }
    [Flags] public enum PivotGridAllowedAreas { All = 15, RowArea = 1, ColumnArea = 2, FilterArea = 4, DataArea = 8 }
    public enum PivotGridScrolling { CellsArea, Control }
    public enum PivotTotalsVisibility { AutomaticTotals, CustomTotals, None }

    #endregion

    #region Fields

    /// <summary>Field options: editing, dragging and which totals show.</summary>
    public class PivotGridFieldOptionsEx
    {
        public bool AllowEdit { get; set; } = true;
        public DefaultBoolean AllowDrag { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowDragInCustomizationForm { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowFilter { get; set; } = DefaultBoolean.Default;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowTotals { get; set; } = true;
        public bool ShowGrandTotal { get; set; } = true;
        public bool ShowCustomTotals { get; set; } = true;
        public bool ShowValues { get; set; } = true;
        public bool ShowUnboundExpressionMenu { get; set; }
    }

    /// <summary>Formats of a field's tooltips.</summary>
    public class PivotGridFieldToolTips
    {
        public FormatInfo ValueFormat { get; } = new FormatInfo();
        public FormatInfo CellFormat { get; } = new FormatInfo();
    }

    /// <summary>A field: the data column it reads, the area it is placed in, and how its values are summarised and shown.</summary>
    [DesignTimeVisible(false), ToolboxItem(false)]
    public class PivotGridFieldBase : Component
    {
        private static int iStampCounter;
        private PivotArea eArea = PivotArea.FilterArea;
        private int iAreaIndex = -1;
        private bool bVisible = true;
        private string sFieldName = "", sCaption = "";
        internal int iStamp;
        internal PivotGridControl oOwner;

        public PivotGridFieldBase() { }
        public PivotGridFieldBase(string sFieldName, PivotArea eArea) { this.sFieldName = sFieldName ?? ""; this.eArea = eArea; }

        public string Name { get; set; } = "";
        public string FieldName { get { return sFieldName; } set { sFieldName = value ?? ""; Changed(); } }
        public string Caption { get { return sCaption; } set { sCaption = value ?? ""; Changed(); } }
        public PivotArea Area { get { return eArea; } set { eArea = value; Changed(); } }

        /// <summary>Place in the area; a field set to a taken place goes before the field already there.</summary>
        public int AreaIndex { get { return iAreaIndex; } set { iAreaIndex = value; iStamp = ++iStampCounter; Changed(); } }
        public bool Visible { get { return bVisible; } set { bVisible = value; Changed(); } }
        public int Width { get; set; } = 100;
        public PivotGridAllowedAreas AllowedAreas { get; set; } = PivotGridAllowedAreas.All;
        public PivotSummaryType SummaryType { get { return eSummaryType; } set { eSummaryType = value; Changed(); } }
        private PivotSummaryType eSummaryType = PivotSummaryType.Sum;
        public FormatInfo CellFormat { get; } = new FormatInfo();
        public FormatInfo ValueFormat { get; } = new FormatInfo();
        public PivotGridFieldToolTips ToolTips { get; } = new PivotGridFieldToolTips();
        public PivotGridFieldOptionsEx Options { get; } = new PivotGridFieldOptionsEx();
        /// <summary>
        /// Read by nothing in this stub. Whatever it and the ShowTotals and ShowGrandTotal options
        /// are set to, the stub shows no total or grand-total rows or columns, whereas DevExpress
        /// adds them.
        /// </summary>
        public PivotTotalsVisibility TotalsVisibility { get; set; }
        /// <summary>
        /// Has no effect in this stub. DevExpress accumulates the field's cell values along the row
        /// or column when this is true.
        /// </summary>
        public bool RunningTotal { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        /// <summary>
        /// UnboundType and UnboundExpression are ignored here: every field value is read from the
        /// data source by FieldName. DevExpress computes unbound fields from the expression.
        /// </summary>
        public string UnboundExpression { get; set; } = "";
        public object Tag { get; set; }

        /// <summary>Header text: Caption, else FieldName.</summary>
        public string GetCaption() { return string.IsNullOrEmpty(sCaption) ? sFieldName : sCaption; }
        public override string ToString() { return GetCaption(); }

        private void Changed() { oOwner?.ScheduleRefresh(); }

        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing && oOwner != null) oOwner.Fields.Remove(this as PivotGridField);
            base.Dispose(bDisposing);
        }
    }

    /// <summary>A field of a PivotGridControl; FieldEdit edits its data cells.</summary>
    public class PivotGridField : PivotGridFieldBase
    {
        public PivotGridField() { }
        public PivotGridField(string sFieldName, PivotArea eArea) : base(sFieldName, eArea) { }
        public RepositoryItem FieldEdit { get; set; }
    }

    /// <summary>The fields of a pivot grid.</summary>
    public class PivotGridFieldCollection : System.Collections.ObjectModel.Collection<PivotGridField>
    {
        private readonly PivotGridControl oOwner;
        internal PivotGridFieldCollection(PivotGridControl oControl) { oOwner = oControl; }

        /// <summary>The field bound to a data column, or null.</summary>
        public PivotGridField this[string sFieldName] { get { return this.FirstOrDefault(f => f.FieldName == sFieldName) ?? this.FirstOrDefault(f => f.Name == sFieldName); } }

        /// <summary>Adds a field for a data column, last in the area.</summary>
        public PivotGridField Add(string sFieldName, PivotArea eArea)
        {
            PivotGridField oField = new PivotGridField(sFieldName, eArea) { Name = "field" + sFieldName };
            Add(oField);
            return oField;
        }

        public bool Contains(PivotGridFieldBase oField) { return oField is PivotGridField && base.Contains((PivotGridField)oField); }
        public void AddRange(PivotGridField[] arrFields) { foreach (PivotGridField oField in arrFields) Add(oField); }

        protected override void InsertItem(int iIndex, PivotGridField oField)
        {
            base.InsertItem(iIndex, oField);
            oField.oOwner = oOwner;
            if (oField.AreaIndex < 0)
            {
                int iMax = this.Where(f => f != oField && f.Area == oField.Area).Select(f => f.AreaIndex).DefaultIfEmpty(-1).Max();
                oField.AreaIndex = iMax + 1;
            }
            oOwner.ScheduleRefresh();
        }

        protected override void RemoveItem(int iIndex)
        {
            this[iIndex].oOwner = null;
            base.RemoveItem(iIndex);
            oOwner.ScheduleRefresh();
        }

        protected override void ClearItems()
        {
            foreach (PivotGridField oField in this) oField.oOwner = null;
            base.ClearItems();
            oOwner.ScheduleRefresh();
        }
    }

    #endregion

    #region Drill-down

    /// <summary>A source row under a cell; the indexers read and write its fields.</summary>
    public class PivotDrillDownDataRow
    {
        private readonly object oItem;
        internal PivotDrillDownDataRow(object oListItem, int iListIndex) { oItem = oListItem; ListSourceRowIndex = iListIndex; }

        /// <summary>Position of the row in the data source.</summary>
        public int ListSourceRowIndex { get; }

        public object this[string sFieldName]
        {
            get
            {
                DataRowView oRow = oItem as DataRowView;
                if (oRow != null) return oRow.Row.Table.Columns.Contains(sFieldName) ? oRow.Row[sFieldName] : null;
                return TypeDescriptor.GetProperties(oItem).Find(sFieldName, true)?.GetValue(oItem);
            }
            set
            {
                DataRowView oRow = oItem as DataRowView;
                if (oRow != null)
                {
                    if (!oRow.Row.Table.Columns.Contains(sFieldName)) throw new ArgumentException("No column " + sFieldName);
                    oRow.Row[sFieldName] = ColumnView.ConvertValue(value, oRow.Row.Table.Columns[sFieldName].DataType);
                    return;
                }
                PropertyDescriptor oProp = TypeDescriptor.GetProperties(oItem).Find(sFieldName, true);
                oProp?.SetValue(oItem, ColumnView.ConvertValue(value, oProp.PropertyType));
            }
        }

        public object this[PivotGridFieldBase oField] { get { return this[oField.FieldName]; } set { this[oField.FieldName] = value; } }
    }

    /// <summary>The source rows summarised in one cell.</summary>
    public class PivotDrillDownDataSource : IEnumerable<PivotDrillDownDataRow>
    {
        private readonly List<PivotDrillDownDataRow> lstRows;
        internal PivotDrillDownDataSource(List<PivotDrillDownDataRow> lstSourceRows) { lstRows = lstSourceRows; }

        public int RowCount { get { return lstRows.Count; } }
        public PivotDrillDownDataRow this[int iIndex] { get { return lstRows[iIndex]; } }
        public object GetValue(int iRow, string sFieldName) { return lstRows[iRow][sFieldName]; }
        public object GetValue(int iRow, PivotGridFieldBase oField) { return lstRows[iRow][oField]; }
        public void SetValue(int iRow, string sFieldName, object oValue) { lstRows[iRow][sFieldName] = oValue; }
        public void SetValue(int iRow, PivotGridFieldBase oField, object oValue) { lstRows[iRow][oField] = oValue; }
        public IEnumerator<PivotDrillDownDataRow> GetEnumerator() { return lstRows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    #endregion

    #region Cells and event args

    /// <summary>A data cell: its place (column X, row Y among the data cells), fields, value and text.</summary>
    public class PivotCellEventArgs : EventArgs
    {
        private readonly PivotGridControl oOwner;
        internal PivotCellEventArgs(PivotGridControl oControl, int iColumnIndex, int iRowIndex)
        {
            oOwner = oControl;
            ColumnIndex = iColumnIndex;
            RowIndex = iRowIndex;
            DataField = oControl.GetDataField(iColumnIndex);
            RowField = oControl.GetFieldsByArea(PivotArea.RowArea).LastOrDefault();
            ColumnField = oControl.GetFieldsByArea(PivotArea.ColumnArea).LastOrDefault();
            Value = oControl.GetCellValue(iColumnIndex, iRowIndex);
            DisplayText = oControl.GetCellText(iColumnIndex, iRowIndex);
        }

        public int ColumnIndex { get; }
        public int RowIndex { get; }
        public PivotGridField DataField { get; }
        public PivotGridField RowField { get; }
        public PivotGridField ColumnField { get; }
        public object Value { get; }
        public string DisplayText { get; }

        /// <summary>The source rows summarised in the cell.</summary>
        public PivotDrillDownDataSource CreateDrillDownDataSource() { return oOwner.CreateDrillDownDataSource(ColumnIndex, RowIndex); }
    }

    /// <summary>Drawing of a data cell: set Appearance to colour it.</summary>
    public class PivotCustomDrawCellEventArgs : PivotCellEventArgs
    {
        internal PivotCustomDrawCellEventArgs(PivotGridControl oControl, int iColumnIndex, int iRowIndex) : base(oControl, iColumnIndex, iRowIndex) { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// Handled is never read in this stub, and the event only sets colours and font. In
        /// DevExpress, setting Handled means the handler painted the cell itself and default
        /// drawing is skipped.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>A cell editor's value was changed and posted.</summary>
    public class EditValueChangedEventArgs : PivotCellEventArgs
    {
        internal EditValueChangedEventArgs(PivotGridControl oControl, int iColumnIndex, int iRowIndex, BaseEdit oEditor) : base(oControl, iColumnIndex, iRowIndex) { Editor = oEditor; }
        public BaseEdit Editor { get; }
    }

    public delegate void PivotCellEventHandler(object sender, PivotCellEventArgs e);
    public delegate void PivotCustomDrawCellEventHandler(object sender, PivotCustomDrawCellEventArgs e);
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    /// <summary>The data cells: focus, selection and cell info (X = data column, Y = row).</summary>
    public class PivotGridCells
    {
        private readonly PivotGridControl oOwner;
        internal PivotGridCells(PivotGridControl oControl) { oOwner = oControl; }

        public int ColumnCount { get { return oOwner.DataColumnCount; } }
        public int RowCount { get { return oOwner.DataRowCount; } }

        /// <summary>The focused data cell.</summary>
        public Point FocusedCell { get { return oOwner.GetFocusedCell(); } set { oOwner.SetFocusedCell(value); } }

        /// <summary>The block of selected data cells; empty when one cell or none is selected.</summary>
        public Rectangle Selection { get { return oOwner.GetSelection(); } }

        public PivotCellEventArgs GetCellInfo(int iColumnIndex, int iRowIndex) { return new PivotCellEventArgs(oOwner, iColumnIndex, iRowIndex); }
    }

    public class PivotGridOptionsBehavior
    {
        /// <summary>
        /// Both options are stored but never read in this stub. DevExpress applies them to
        /// scrolling and clipboard copies.
        /// </summary>
        public PivotGridScrolling HorizontalScrolling { get; set; }
        public bool CopyToClipboardWithFieldValues { get; set; }
    }

    #endregion

    #region PivotGridControl

    /// <summary>The pivot grid: row groups down, column groups (times data fields) across, aggregated data cells.</summary>
    [ToolboxItem(true)]
    public class PivotGridControl : UserControl, ISupportInitialize
    {
        #region Fields

        private readonly DataGridView oGrid;
        private object oDataSource;
        private IList oList;
        private bool bDirty = true, bRefreshPending;
        private int iUpdate;
        private List<PivotGridField> lstRowFields = new List<PivotGridField>(), lstDataFields = new List<PivotGridField>();
        private List<object[]> lstRowKeys = new List<object[]>(), lstColKeys = new List<object[]>();
        private List<Dictionary<int, List<int>>> lstCells = new List<Dictionary<int, List<int>>>();
        private BaseEdit oActiveEditor;
        private Point oEditCell;
        private object oEditOldValue;

        #endregion

        public PivotGridControl()
        {
            Fields = new PivotGridFieldCollection(this);
            Cells = new PivotGridCells(this);
            oGrid = new DataGridView
            {
                Dock = DockStyle.Fill, VirtualMode = true, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.CellSelect,
                BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None
            };
            oGrid.CellValueNeeded += Grid_CellValueNeeded;
            oGrid.CellFormatting += Grid_CellFormatting;
            oGrid.CellMouseClick += Grid_CellMouseClick;
            oGrid.CellMouseDoubleClick += (s, e) => { if (IsDataCell(e.ColumnIndex, e.RowIndex)) CellDoubleClick?.Invoke(this, new PivotCellEventArgs(this, e.ColumnIndex - lstRowFields.Count, e.RowIndex)); };
            oGrid.KeyDown += (s, e) => OnKeyDown(e);
            oGrid.Click += (s, e) => OnClick(e);
            oGrid.MouseDown += (s, e) => OnMouseDown(e);
            oGrid.Scroll += (s, e) => PostEditor();
            oGrid.HandleCreated += (s, e) => RefreshNow();
            Controls.Add(oGrid);
        }

        #region Properties and events

        public PivotGridFieldCollection Fields { get; }
        public PivotGridCells Cells { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public PivotGridOptionsBehavior OptionsBehavior { get; } = new PivotGridOptionsBehavior();

        /// <summary>The rows to summarise (DataTable, DataView, DataSet or list).</summary>
        public object DataSource
        {
            get { return oDataSource; }
            set
            {
                if (oList is IBindingList) ((IBindingList)oList).ListChanged -= List_ListChanged;
                oDataSource = value;
                object oSource = value is DataSet && ((DataSet)value).Tables.Count > 0 ? ((DataSet)value).Tables[0] : value;
                oList = oSource is IListSource ? ((IListSource)oSource).GetList() : oSource as IList;
                if (oList is IBindingList) ((IBindingList)oList).ListChanged += List_ListChanged;
                RefreshData();
            }
        }

        public event PivotCellEventHandler CellClick;
        public event PivotCellEventHandler CellDoubleClick;
        public event PivotCustomDrawCellEventHandler CustomDrawCell;
        public event EditValueChangedEventHandler EditValueChanged;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        protected override void OnContextMenuStripChanged(EventArgs e) { base.OnContextMenuStripChanged(e); oGrid.ContextMenuStrip = ContextMenuStrip; }

        #endregion

        #region Building

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) { oGrid.Invalidate(); return; }
            bDirty = true;
            ScheduleRefresh();
        }

        /// <summary>Refreshes at the next idle moment.</summary>
        internal void ScheduleRefresh()
        {
            bDirty = true;
            if (iUpdate > 0 || bRefreshPending || !oGrid.IsHandleCreated) return;
            bRefreshPending = true;
            oGrid.BeginInvoke((MethodInvoker)(() => { bRefreshPending = false; RefreshNow(); }));
        }

        /// <summary>Groups and summarises the data again and redraws.</summary>
        public void RefreshData() { bDirty = true; RefreshNow(); }

        public void BeginUpdate() { iUpdate++; }
        public void EndUpdate() { if (iUpdate > 0) iUpdate--; if (iUpdate == 0) RefreshNow(); }
        public void BeginInit() { iUpdate++; }
        public void EndInit() { EndUpdate(); }

        /// <summary>The visible fields of an area in their order.</summary>
        public List<PivotGridField> GetFieldsByArea(PivotArea eArea)
        {
            return Fields.Where(f => f.Visible && f.Area == eArea).OrderBy(f => f.AreaIndex).ThenByDescending(f => f.iStamp).ToList();
        }

        /// <summary>Sorts the source rows into row groups and column groups.</summary>
        private void EnsureBuilt()
        {
            if (!bDirty) return;
            bDirty = false;
            // Filter-area fields are collected by nothing here, so no source rows are ever
            // filtered out. In DevExpress, a filter-area field can exclude rows through its filter
            // values.
            lstRowFields = GetFieldsByArea(PivotArea.RowArea);
            List<PivotGridField> lstColFields = GetFieldsByArea(PivotArea.ColumnArea);
            lstDataFields = GetFieldsByArea(PivotArea.DataArea);
            IComparer<object[]> oComparer = Comparer<object[]>.Create((a, b) =>
            {
                for (int i = 0; i < a.Length; i++) { int c = ColumnView.CompareValues(a[i], b[i]); if (c != 0) return c; }
                return 0;
            });
            SortedDictionary<object[], Dictionary<object[], List<int>>> dicRows = new SortedDictionary<object[], Dictionary<object[], List<int>>>(oComparer);
            SortedSet<object[]> hsCols = new SortedSet<object[]>(oComparer);
            int iCount = oList != null ? oList.Count : 0;
            for (int i = 0; i < iCount; i++)
            {
                object oItem = oList[i];
                // Each distinct combination of all row-field values becomes one flat grid row,
                // with no nesting. DevExpress shows outer field values as merged headers that can
                // be expanded and collapsed.
                object[] arrRowKey = lstRowFields.Select(f => GetItemValue(oItem, f.FieldName)).ToArray();
                object[] arrColKey = lstColFields.Select(f => GetItemValue(oItem, f.FieldName)).ToArray();
                Dictionary<object[], List<int>> dicCols;
                if (!dicRows.TryGetValue(arrRowKey, out dicCols)) dicRows[arrRowKey] = dicCols = new Dictionary<object[], List<int>>(new KeyEquality(oComparer));
                List<int> lstItems;
                if (!dicCols.TryGetValue(arrColKey, out lstItems)) dicCols[arrColKey] = lstItems = new List<int>();
                lstItems.Add(i);
                hsCols.Add(arrColKey);
            }
            if (hsCols.Count == 0) hsCols.Add(new object[lstColFields.Count]);
            lstColKeys = hsCols.ToList();
            lstRowKeys = dicRows.Keys.ToList();
            lstCells = dicRows.Values.Select(d => d.ToDictionary(k => lstColKeys.FindIndex(c => oComparer.Compare(c, k.Key) == 0), k => k.Value)).ToList();
            lstColHeaders = lstColKeys.Select(k => string.Join(" | ", k.Select((v, i) => lstColFields[i].ValueFormat.GetDisplayText(v)))).ToList();
        }

        private List<string> lstColHeaders = new List<string>();

        private class KeyEquality : IEqualityComparer<object[]>
        {
            private readonly IComparer<object[]> oComparer;
            public KeyEquality(IComparer<object[]> oCompare) { oComparer = oCompare; }
            public bool Equals(object[] a, object[] b) { return oComparer.Compare(a, b) == 0; }
            public int GetHashCode(object[] a) { return a.Aggregate(17, (h, v) => h * 31 + (v == null || v is DBNull ? 0 : Convert.ToString(v).ToUpperInvariant().GetHashCode())); }
        }

        private static object GetItemValue(object oItem, string sField)
        {
            DataRowView oRow = oItem as DataRowView;
            if (oRow != null) return oRow.Row.Table.Columns.Contains(sField) ? oRow.Row[sField] : null;
            return oItem == null ? null : TypeDescriptor.GetProperties(oItem).Find(sField, true)?.GetValue(oItem);
        }

        /// <summary>Brings the DataGridView in line: row-field columns, then one column per column group and data field.</summary>
        private void RefreshNow()
        {
            if (iUpdate > 0) return;
            HideEditor();
            EnsureBuilt();
            oGrid.RowCount = 0;
            oGrid.Columns.Clear();
            foreach (PivotGridField f in lstRowFields)
                oGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = f.GetCaption(), Width = Math.Max(f.Width, 20), Frozen = true, SortMode = DataGridViewColumnSortMode.NotSortable });
            for (int c = 0; c < DataColumnCount; c++)
            {
                PivotGridField f = GetDataField(c);
                string sHeader = lstColHeaders[c / lstDataFields.Count];
                sHeader = sHeader.Trim().Length == 0 ? f.GetCaption() : lstDataFields.Count > 1 ? sHeader + " | " + f.GetCaption() : sHeader;
                oGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = sHeader, Width = Math.Max(f.Width, 20), SortMode = DataGridViewColumnSortMode.NotSortable });
            }
            if (oGrid.Columns.Count > 0) oGrid.RowCount = lstRowKeys.Count;
            oGrid.Invalidate();
        }

        #endregion

        #region Cells

        internal int DataColumnCount { get { EnsureBuilt(); return lstColKeys.Count * lstDataFields.Count; } }
        internal int DataRowCount { get { EnsureBuilt(); return lstRowKeys.Count; } }

        internal PivotGridField GetDataField(int iColumnIndex)
        {
            EnsureBuilt();
            return lstDataFields.Count > 0 && iColumnIndex >= 0 ? lstDataFields[iColumnIndex % lstDataFields.Count] : null;
        }

        private List<int> GetCellRows(int iColumnIndex, int iRowIndex)
        {
            EnsureBuilt();
            List<int> lstItems;
            if (iRowIndex < 0 || iRowIndex >= lstCells.Count || lstDataFields.Count == 0 || iColumnIndex < 0) return new List<int>();
            return lstCells[iRowIndex].TryGetValue(iColumnIndex / lstDataFields.Count, out lstItems) ? lstItems : new List<int>();
        }

        /// <summary>The source rows of a data cell.</summary>
        public PivotDrillDownDataSource CreateDrillDownDataSource(int iColumnIndex, int iRowIndex)
        {
            return new PivotDrillDownDataSource(GetCellRows(iColumnIndex, iRowIndex).Select(i => new PivotDrillDownDataRow(oList[i], i)).ToList());
        }

        /// <summary>The summary of a data cell by its field's SummaryType.</summary>
        internal object GetCellValue(int iColumnIndex, int iRowIndex)
        {
            PivotGridField f = GetDataField(iColumnIndex);
            if (f == null) return null;
            List<int> lstItems = GetCellRows(iColumnIndex, iRowIndex);
            if (f.SummaryType == PivotSummaryType.Count) return lstItems.Count;
            List<object> lstValues = lstItems.Select(i => GetItemValue(oList[i], f.FieldName)).Where(v => v != null && !(v is DBNull)).ToList();
            if (lstValues.Count == 0) return null;
            switch (f.SummaryType)
            {
                case PivotSummaryType.Min: return lstValues.Aggregate((a, b) => ColumnView.CompareValues(a, b) <= 0 ? a : b);
                case PivotSummaryType.Max: return lstValues.Aggregate((a, b) => ColumnView.CompareValues(a, b) >= 0 ? a : b);
                case PivotSummaryType.Sum: return lstValues.Sum(v => ToDecimal(v));
                case PivotSummaryType.Average: return lstValues.Average(v => ToDecimal(v));
                // Gives null for a Custom summary, whereas DevExpress raises its CustomSummary
                // event so the handler can supply the cell value.
                case PivotSummaryType.Custom: return null;
            }
            decimal dAvg = lstValues.Average(v => ToDecimal(v));
            decimal dVar = lstValues.Sum(v => (ToDecimal(v) - dAvg) * (ToDecimal(v) - dAvg));
            int n = lstValues.Count;
            switch (f.SummaryType)
            {
                case PivotSummaryType.Var: return n > 1 ? dVar / (n - 1) : (object)null;
                case PivotSummaryType.Varp: return dVar / n;
                case PivotSummaryType.StdDev: return n > 1 ? (decimal)Math.Sqrt((double)(dVar / (n - 1))) : (object)null;
                default: return (decimal)Math.Sqrt((double)(dVar / n));
            }
        }

        private static decimal ToDecimal(object oValue) { decimal d; return decimal.TryParse(Convert.ToString(oValue), out d) ? d : 0; }

        internal string GetCellText(int iColumnIndex, int iRowIndex)
        {
            PivotGridField f = GetDataField(iColumnIndex);
            object oValue = GetCellValue(iColumnIndex, iRowIndex);
            if (f == null || oValue == null) return "";
            return f.FieldEdit != null ? f.FieldEdit.GetDisplayText(oValue) : f.CellFormat.GetDisplayText(oValue);
        }

        private bool IsDataCell(int iGridColumn, int iGridRow) { return iGridRow >= 0 && iGridColumn >= lstRowFields.Count && iGridRow < lstRowKeys.Count; }

        internal Point GetFocusedCell()
        {
            DataGridViewCell oCell = oGrid.CurrentCell;
            return oCell != null && IsDataCell(oCell.ColumnIndex, oCell.RowIndex) ? new Point(oCell.ColumnIndex - lstRowFields.Count, oCell.RowIndex) : Point.Empty;
        }

        internal void SetFocusedCell(Point oCell)
        {
            int iCol = oCell.X + lstRowFields.Count;
            if (iCol < oGrid.ColumnCount && oCell.Y >= 0 && oCell.Y < oGrid.RowCount) oGrid.CurrentCell = oGrid[iCol, oCell.Y];
        }

        internal Rectangle GetSelection()
        {
            List<DataGridViewCell> lstCellsSel = oGrid.SelectedCells.Cast<DataGridViewCell>().Where(c => IsDataCell(c.ColumnIndex, c.RowIndex)).ToList();
            if (lstCellsSel.Count <= 1) return Rectangle.Empty;
            int iLeft = lstCellsSel.Min(c => c.ColumnIndex), iTop = lstCellsSel.Min(c => c.RowIndex);
            return new Rectangle(iLeft - lstRowFields.Count, iTop, lstCellsSel.Max(c => c.ColumnIndex) - iLeft + 1, lstCellsSel.Max(c => c.RowIndex) - iTop + 1);
        }

        private void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (bDirty) { ScheduleRefresh(); return; }
            if (e.RowIndex >= lstRowKeys.Count) return;
            if (e.ColumnIndex < lstRowFields.Count)
            {
                PivotGridField f = lstRowFields[e.ColumnIndex];
                object oValue = lstRowKeys[e.RowIndex][e.ColumnIndex];
                e.Value = f.FieldEdit != null ? f.FieldEdit.GetDisplayText(oValue) : f.ValueFormat.GetDisplayText(oValue);
                return;
            }
            e.Value = GetCellText(e.ColumnIndex - lstRowFields.Count, e.RowIndex);
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (bDirty) { ScheduleRefresh(); return; }
            if (!IsDataCell(e.ColumnIndex, e.RowIndex)) { if (e.RowIndex >= 0) e.CellStyle.BackColor = SystemColors.Control; return; }
            if (CustomDrawCell == null) return;
            PivotCustomDrawCellEventArgs oArgs = new PivotCustomDrawCellEventArgs(this, e.ColumnIndex - lstRowFields.Count, e.RowIndex);
            CustomDrawCell(this, oArgs);
            if (oArgs.Appearance.Options.UseBackColor && !oArgs.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = oArgs.Appearance.BackColor;
            if (oArgs.Appearance.Options.UseForeColor && !oArgs.Appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = oArgs.Appearance.ForeColor;
            if (oArgs.Appearance.Options.UseFont) e.CellStyle.Font = oArgs.Appearance.Font;
        }

        /// <summary>A click raises CellClick; then an editable data field opens its FieldEdit in the cell.</summary>
        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!IsDataCell(e.ColumnIndex, e.RowIndex)) return;
            int iCol = e.ColumnIndex - lstRowFields.Count;
            CellClick?.Invoke(this, new PivotCellEventArgs(this, iCol, e.RowIndex));
            PivotGridField f = GetDataField(iCol);
            if (e.Button != MouseButtons.Left || f == null || f.FieldEdit == null || !f.Options.AllowEdit || GetCellRows(iCol, e.RowIndex).Count == 0) return;
            BaseEdit oEditor = f.FieldEdit.CreateEditor();
            oEditor.Bounds = oGrid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            oEditOldValue = GetCellValue(iCol, e.RowIndex);
            oEditor.EditValue = oEditOldValue;
            oEditCell = new Point(iCol, e.RowIndex);
            oActiveEditor = oEditor;
            oEditor.KeyDown += (s, k) =>
            {
                if (k.KeyCode == Keys.Enter) { PostEditor(); oGrid.Focus(); k.Handled = true; }
                else if (k.KeyCode == Keys.Escape) { HideEditor(); oGrid.Focus(); k.Handled = true; }
            };
            oEditor.Leave += (s, a) => { if (s == oActiveEditor && !oEditor.ContainsFocus) PostEditor(); };
            oGrid.Controls.Add(oEditor);
            oEditor.Focus();
        }

        /// <summary>Closes the cell editor; a changed value passes ValidatingEditor and raises EditValueChanged.</summary>
        public void PostEditor()
        {
            BaseEdit oEditor = oActiveEditor;
            if (oEditor == null) return;
            oActiveEditor = null;
            object oValue = oEditor.EditValue;
            if (!Equals(Convert.ToString(oValue), Convert.ToString(oEditOldValue)))
            {
                BaseContainerValidateEditorEventArgs oValidate = new BaseContainerValidateEditorEventArgs(oValue);
                ValidatingEditor?.Invoke(this, oValidate);
                if (oValidate.Valid) EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(this, oEditCell.X, oEditCell.Y, oEditor));
                else if (!string.IsNullOrEmpty(oValidate.ErrorText)) MessageBox.Show(oValidate.ErrorText, Text);
            }
            oGrid.Controls.Remove(oEditor);
            oEditor.Dispose();
            oGrid.Invalidate();
        }

        private void HideEditor()
        {
            if (oActiveEditor == null) return;
            oGrid.Controls.Remove(oActiveEditor);
            oActiveEditor.Dispose();
            oActiveEditor = null;
        }

        #endregion

        #region Layout and export

        /// <summary>Saves the fields' places (area, index, visibility, width) to an XML file.</summary>
        public void SaveLayoutToXml(string sFilePath)
        {
            // Only Name, FieldName, Area, AreaIndex, Visible and Width are written per field, in
            // this stub's own XML shape. DevExpress layout files hold more state in another
            // format.
            XElement oRoot = new XElement("PivotLayout");
            foreach (PivotGridField f in Fields)
                oRoot.Add(new XElement("Field", new XAttribute("Name", f.Name ?? ""), new XAttribute("FieldName", f.FieldName), new XAttribute("Area", f.Area),
                    new XAttribute("AreaIndex", f.AreaIndex), new XAttribute("Visible", f.Visible), new XAttribute("Width", f.Width)));
            string sDir = Path.GetDirectoryName(sFilePath);
            if (!string.IsNullOrEmpty(sDir)) Directory.CreateDirectory(sDir);
            oRoot.Save(sFilePath);
        }

        /// <summary>Applies a layout saved by SaveLayoutToXml to the fields of the same name (or data column).</summary>
        public void RestoreLayoutFromXml(string sFilePath)
        {
            XElement oRoot = XElement.Load(sFilePath);
            BeginUpdate();
            try
            {
                foreach (XElement x in oRoot.Elements("Field").OrderBy(x => (int?)x.Attribute("AreaIndex") ?? 0))
                {
                    PivotGridField f = Fields.FirstOrDefault(o => o.Name == (string)x.Attribute("Name") && o.Name.Length > 0) ?? Fields[(string)x.Attribute("FieldName")];
                    if (f == null) continue;
                    PivotArea eArea;
                    if (Enum.TryParse((string)x.Attribute("Area"), out eArea)) f.Area = eArea;
                    f.AreaIndex = (int?)x.Attribute("AreaIndex") ?? f.AreaIndex;
                    f.Visible = (bool?)x.Attribute("Visible") ?? f.Visible;
                    f.Width = (int?)x.Attribute("Width") ?? f.Width;
                }
            }
            finally { EndUpdate(); }
        }

        /// <summary>Exports the shown table (row values and data cells) to an Excel (SpreadsheetML) file.</summary>
        public void ExportToXls(string sFilePath)
        {
            EnsureBuilt();
            List<string> lstHeader = oGrid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();
            List<string[]> lstRows = new List<string[]>();
            for (int r = 0; r < lstRowKeys.Count; r++)
                lstRows.Add(lstRowFields.Select((f, i) => f.ValueFormat.GetDisplayText(lstRowKeys[r][i])).Concat(Enumerable.Range(0, DataColumnCount).Select(c => GetCellText(c, r))).ToArray());
            DevExpress.XtraGrid.GridControl.WriteSpreadsheet(sFilePath, lstHeader, lstRows);
        }

        #endregion
    }

    #endregion
}
