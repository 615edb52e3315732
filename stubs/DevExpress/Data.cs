// Stand-in for DevExpress.Data and DevExpress.Data.PivotGrid (data-side enums and event args): only what WorkBreakdown uses.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    /// <summary>
    /// One step of a custom summary: Start once, Calculate for each row (FieldValue, GetValue read that row), Finalize once;
    /// the handler leaves the result in TotalValue. The grid fills the properties and ValueGetter before each step.
    /// </summary>
    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryProcess SummaryProcess { get; set; }
        public object FieldValue { get; set; }
        public object TotalValue { get; set; }
        public bool TotalValueReady { get; set; }
        public bool IsGroupSummary { get; set; }
        public bool IsTotalSummary { get { return !IsGroupSummary; } }
        public object Item { get; set; }
        public int RowHandle { get; set; }
        public int GroupRowHandle { get; set; }
        public int GroupLevel { get; set; }

        /// <summary>Reads a field of the current row (set by the grid).</summary>
        public Func<string, object> ValueGetter { get; set; }

        /// <summary>The value of a field in the current row.</summary>
        public object GetValue(string sFieldName) { return ValueGetter != null ? ValueGetter(sFieldName) : null; }
    }
    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);

    /// <summary>The selection of rows changed (ControllerRow is the row added/removed, or an invalid handle for many).</summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, int.MinValue) { }
        public SelectionChangedEventArgs(CollectionChangeAction eAction, int iControllerRow) { Action = eAction; ControllerRow = iControllerRow; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.Data.PivotGrid
{
    public enum PivotSummaryType { Count, Sum, Min, Max, Average, StdDev, StdDevp, Var, Varp, Custom }
}
