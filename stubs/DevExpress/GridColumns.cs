// Stand-in for DevExpress.XtraGrid.Columns (grid columns, their options, sort and filter info):
// plain code on WinForms, only the members WorkBreakdown uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    #region Enums

    /// <summary>How the auto-filter row compares a typed value.</summary>
    public enum AutoFilterCondition { Default, Like, Equals, Contains }

    #endregion

    #region GridColumn

    /// <summary>
    /// A column of a view: the data field it shows, its caption, place, width, sort, group and
    /// editor. Changing a layout property tells the owning view to redraw.
    /// </summary>
    [DesignTimeVisible(false), ToolboxItem(false)]
    public class GridColumn : Component
    {
        #region Fields

        private string sFieldName = "", sCaption = "";
        private bool bVisible = true;
        private int iVisibleIndex = -1, iWidth = 75, iGroupIndex = -1, iSortIndex = -1;
        private ColumnSortOrder eSortOrder = ColumnSortOrder.None;
        private ColumnFilterInfo oFilterInfo = ColumnFilterInfo.Empty;
        private RepositoryItem oColumnEdit;

        #endregion

        #region Constructor

        public GridColumn() { }

        #endregion

        #region Properties

        /// <summary>The view that owns the column (set when added to its Columns).</summary>
        [Browsable(false)]
        public ColumnView View { get; internal set; }

        /// <summary>Name of the column (designer name).</summary>
        public string Name { get; set; } = "";

        /// <summary>Data field shown in the column.</summary>
        public string FieldName { get { return sFieldName; } set { sFieldName = value ?? ""; Changed(true); } }

        /// <summary>Header text; the field name when empty.</summary>
        public string Caption { get { return sCaption; } set { sCaption = value ?? ""; Changed(false); } }

        /// <summary>Text shown in the header: Caption, else FieldName.</summary>
        [Browsable(false)]
        public string GetCaption() { return string.IsNullOrEmpty(sCaption) ? sFieldName : sCaption; }

        /// <summary>Whether the column is shown. Showing a column without a place puts it last.</summary>
        public bool Visible
        {
            get { return bVisible && iVisibleIndex >= 0; }
            set
            {
                bVisible = value;
                if (value && iVisibleIndex < 0) iVisibleIndex = View != null ? View.NextVisibleIndex() : 0;
                if (!value) iVisibleIndex = -1;
                Changed(false);
            }
        }

        /// <summary>Place among the visible columns; -1 hides the column.</summary>
        public int VisibleIndex
        {
            get { return bVisible ? iVisibleIndex : -1; }
            set
            {
                bVisible = value >= 0;
                if (value >= 0 && View != null) View.MoveColumn(this, value); else iVisibleIndex = value;
                Changed(false);
            }
        }

        public int Width { get { return iWidth; } set { iWidth = Math.Max(value, MinWidth); Changed(false); } }
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }

        /// <summary>Grouping level; -1 when the view is not grouped by the column.</summary>
        public int GroupIndex { get { return iGroupIndex; } set { iGroupIndex = value; Changed(true); } }
        public ColumnGroupInterval GroupInterval { get; set; }

        /// <summary>Sort direction of the column's values.</summary>
        public ColumnSortOrder SortOrder
        {
            get { return eSortOrder; }
            set
            {
                eSortOrder = value;
                if (value == ColumnSortOrder.None) iSortIndex = -1;
                else if (iSortIndex < 0) iSortIndex = View != null ? View.NextSortIndex() : 0;
                Changed(true);
            }
        }

        /// <summary>Order of the column among the sorted columns.</summary>
        public int SortIndex { get { return iSortIndex; } set { iSortIndex = value; if (value < 0) eSortOrder = ColumnSortOrder.None; else if (eSortOrder == ColumnSortOrder.None) eSortOrder = ColumnSortOrder.Ascending; Changed(true); } }
        public ColumnSortMode SortMode { get; set; }

        /// <summary>Filter applied to the column's values.</summary>
        public ColumnFilterInfo FilterInfo { get { return oFilterInfo; } set { oFilterInfo = value ?? ColumnFilterInfo.Empty; Changed(true); View?.RaiseColumnFilterChanged(); } }

        /// <summary>Editor used to show and edit the cells.</summary>
        public RepositoryItem ColumnEdit { get { return oColumnEdit; } set { oColumnEdit = value; Changed(false); } }

        /// <summary>Format of the displayed values.</summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public string ToolTip { get; set; } = "";

        /// <summary>Type of an unbound column's values (Bound: the column reads its field).</summary>
        public UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; } = "";
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;

        /// <summary>Type of the values: the data column's type, else object.</summary>
        [Browsable(false)]
        public Type ColumnType { get { return View != null ? View.GetColumnType(this) : typeof(object); } }

        /// <summary>Position of the column in the view's column collection.</summary>
        [Browsable(false)]
        public int AbsoluteIndex { get { return View != null ? View.Columns.IndexOf(this) : -1; } }

        #endregion

        #region Methods

        /// <summary>Width that fits the header and the widest displayed value.</summary>
        public int GetBestWidth()
        {
            Font oFont = AppearanceCell.Font;
            int iBest = System.Windows.Forms.TextRenderer.MeasureText(GetCaption(), oFont).Width + 20;
            if (View != null)
            {
                for (int iRow = 0; iRow < View.DataRowCount && iRow < 1000; iRow++)
                    iBest = Math.Max(iBest, System.Windows.Forms.TextRenderer.MeasureText(View.GetRowCellDisplayText(iRow, this), oFont).Width + 10);
            }
            if (MaxWidth > 0) iBest = Math.Min(iBest, MaxWidth);
            return Math.Max(iBest, MinWidth);
        }

        /// <summary>Sizes the column to its best width.</summary>
        public void BestFit() { Width = GetBestWidth(); }

        public override string ToString() { return GetCaption(); }

        /// <summary>Sets the place without moving other columns (the view renumbers).</summary>
        internal void SetVisibleIndexRaw(int iIndex) { iVisibleIndex = iIndex; }

        /// <summary>Tells the owning view the layout (and, for data changes, the row order) changed.</summary>
        private void Changed(bool bData) { View?.OnColumnChanged(this, bData); }

        #endregion
    }

    #endregion

    #region Options

    /// <summary>Per-column behaviour options.</summary>
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowMerge { get; set; } = DefaultBoolean.Default;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool TabStop { get; set; } = true;
    }

    /// <summary>Per-column filter options.</summary>
    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
        public bool ShowAllTableValuesInFilterPopup { get; set; }
    }

    #endregion

    #region Filter and sort info

    /// <summary>A column filter: a DataView-style filter expression and the text shown for it.</summary>
    public class ColumnFilterInfo
    {
        public static readonly ColumnFilterInfo Empty = new ColumnFilterInfo();
        public string FilterString { get; } = "";
        public string DisplayText { get; } = "";
        public ColumnFilterInfo() { }
        public ColumnFilterInfo(string sFilterString) : this(sFilterString, sFilterString) { }
        public ColumnFilterInfo(string sFilterString, string sDisplayText) { FilterString = sFilterString ?? ""; DisplayText = sDisplayText ?? ""; }
        public override string ToString() { return DisplayText; }
    }

    /// <summary>A column and its sort direction (designer sort lists).</summary>
    public class GridColumnSortInfo
    {
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
        public GridColumnSortInfo(GridColumn oColumn, ColumnSortOrder eSortOrder) { Column = oColumn; SortOrder = eSortOrder; }
    }

    /// <summary>The sorted columns of a view, in sort order; adding one sorts the view by it.</summary>
    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        private readonly ColumnView oView;
        internal GridColumnSortInfoCollection(ColumnView oOwner) { oView = oOwner; }

        public new void Add(GridColumnSortInfo oInfo) { AddRange(new[] { oInfo }); }

        /// <summary>Adds the columns after those already sorted and sorts the view by them.</summary>
        public new void AddRange(IEnumerable<GridColumnSortInfo> oInfos)
        {
            foreach (GridColumnSortInfo oInfo in oInfos)
            {
                if (oInfo?.Column == null) continue;
                base.Add(oInfo);
                if (oView != null && Count - 1 < oView.iGroupCountSetting) oInfo.Column.GroupIndex = Count - 1;
                oInfo.Column.SortIndex = Count - 1;
                oInfo.Column.SortOrder = oInfo.SortOrder;
            }
            oView?.OnColumnChanged(null, true);
        }

        /// <summary>Removes every sort.</summary>
        public new void Clear()
        {
            base.Clear();
            if (oView == null) return;
            foreach (GridColumn oColumn in oView.Columns) oColumn.SortOrder = ColumnSortOrder.None;
        }
    }

    /// <summary>A read-only list of columns (e.g. the visible columns in display order).</summary>
    public class GridColumnReadOnlyCollection : System.Collections.ObjectModel.ReadOnlyCollection<GridColumn>
    {
        public GridColumnReadOnlyCollection(IList<GridColumn> oList) : base(oList) { }

        /// <summary>The column with the given field name, or null.</summary>
        public GridColumn this[string sFieldName] { get { foreach (GridColumn oColumn in this) if (oColumn.FieldName == sFieldName) return oColumn; return null; } }
    }

    #endregion

    #region GridColumnCollection

    /// <summary>The columns of a view; the string indexer finds a column by field name.</summary>
    public class GridColumnCollection : System.Collections.ObjectModel.Collection<GridColumn>
    {
        internal GridColumnCollection(ColumnView oView) { View = oView; }

        /// <summary>The view that owns the columns.</summary>
        public ColumnView View { get; }

        /// <summary>The column bound to the field (or, failing that, named so); null when none is.</summary>
        public GridColumn this[string sFieldName] { get { return ColumnByFieldName(sFieldName) ?? ColumnByName(sFieldName); } }

        public GridColumn ColumnByFieldName(string sFieldName)
        {
            foreach (GridColumn oColumn in this) if (string.Equals(oColumn.FieldName, sFieldName, StringComparison.OrdinalIgnoreCase)) return oColumn;
            return null;
        }

        public GridColumn ColumnByName(string sName)
        {
            foreach (GridColumn oColumn in this) if (oColumn.Name == sName) return oColumn;
            return null;
        }

        /// <summary>Adds a new visible column for the field.</summary>
        public GridColumn AddField(string sFieldName)
        {
            GridColumn oColumn = new GridColumn { FieldName = sFieldName, Name = "col" + sFieldName };
            Add(oColumn);
            oColumn.Visible = true;
            return oColumn;
        }

        /// <summary>Adds a new visible column for the field with a caption.</summary>
        public GridColumn AddVisible(string sFieldName, string sCaption)
        {
            GridColumn oColumn = AddField(sFieldName);
            oColumn.Caption = sCaption;
            return oColumn;
        }

        public void AddRange(GridColumn[] oColumns) { foreach (GridColumn oColumn in oColumns) Add(oColumn); }

        protected override void InsertItem(int iIndex, GridColumn oColumn)
        {
            base.InsertItem(iIndex, oColumn);
            oColumn.View = View;
            View?.OnColumnChanged(oColumn, true);
        }

        protected override void RemoveItem(int iIndex)
        {
            GridColumn oColumn = this[iIndex];
            base.RemoveItem(iIndex);
            oColumn.View = null;
            View?.OnColumnChanged(null, true);
        }

        protected override void ClearItems()
        {
            foreach (GridColumn oColumn in this) oColumn.View = null;
            base.ClearItems();
            View?.OnColumnChanged(null, true);
        }

        protected override void SetItem(int iIndex, GridColumn oColumn)
        {
            base.SetItem(iIndex, oColumn);
            oColumn.View = View;
            View?.OnColumnChanged(oColumn, true);
        }
    }

    #endregion
}
