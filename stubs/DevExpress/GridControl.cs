// Stand-in for DevExpress.XtraGrid (GridControl, levels, summary items, enums): a WinForms UserControl that shows its
// MainView (a DataGridView host) and, under it, the detail view of an expanded master row. Only what WorkBreakdown uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    #region Enums

    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    #endregion

    #region Summary items

    /// <summary>A summary (Sum, Count, Min, Max, Average or Custom) of a field, shown with DisplayFormat.</summary>
    public class GridSummaryItem
    {
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; } = "";
        public string DisplayFormat { get; set; } = "";
        public object Tag { get; set; }
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType eType, string sFieldName, string sDisplayFormat) { SummaryType = eType; FieldName = sFieldName ?? ""; DisplayFormat = sDisplayFormat ?? ""; }
    }

    /// <summary>A summary computed for each group row; ShowInGroupColumnFooter names the column it belongs under.</summary>
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridColumn ShowInGroupColumnFooter { get; set; }
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(SummaryItemType eType, string sFieldName, GridColumn oShowInGroupColumnFooter, string sDisplayFormat)
            : base(eType, sFieldName, sDisplayFormat) { ShowInGroupColumnFooter = oShowInGroupColumnFooter; }
    }

    /// <summary>The group summaries of a view.</summary>
    public class GridGroupSummaryItemCollection : List<GridSummaryItem>
    {
        public void AddRange(GridSummaryItem[] arrItems) { base.AddRange(arrItems.Where(o => o != null)); }
        public GridGroupSummaryItem Add(SummaryItemType eType, string sFieldName, GridColumn oColumn, string sDisplayFormat)
        {
            GridGroupSummaryItem oItem = new GridGroupSummaryItem(eType, sFieldName, oColumn, sDisplayFormat);
            Add(oItem);
            return oItem;
        }
    }

    #endregion

    #region Levels

    /// <summary>A level of the grid: rows of the relation RelationName are shown by LevelTemplate.</summary>
    public class GridLevelNode
    {
        public string RelationName { get; set; } = "";
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] arrNodes) { base.AddRange(arrNodes); }
    }

    /// <summary>The root level (the main view); its Nodes are the detail levels.</summary>
    public class GridLevelTree : GridLevelNode { }

    /// <summary>The views that belong to a grid.</summary>
    public class ViewRepositoryCollection : List<BaseView>
    {
        public void AddRange(BaseView[] arrViews) { foreach (BaseView oView in arrViews) if (!Contains(oView)) Add(oView); }
    }

    #endregion

    #region GridControl

    /// <summary>
    /// The grid: DataSource (DataTable, DataView, DataSet + DataMember or a list) shown by MainView; the detail view of an
    /// expanded master row is shown under it. Mouse and keyboard input reaches the views and the grid's own events.
    /// </summary>
    [ToolboxItem(true)]
    public class GridControl : UserControl, ISupportInitialize
    {
        /// <summary>Handle of "no row".</summary>
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;

        private object oDataSource;
        private string sDataMember = "";
        private BaseView oMainView, oFocusedView;
        private ColumnView oDetailView;
        private readonly Panel pnlDetail;
        private readonly Splitter oSplitter;
        private int iUpdate;

        public GridControl()
        {
            pnlDetail = new Panel { Dock = DockStyle.Bottom, Height = 150, Visible = false };
            oSplitter = new Splitter { Dock = DockStyle.Bottom, Visible = false };
            Controls.Add(oSplitter);
            Controls.Add(pnlDetail);
        }

        #region Properties

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        /// <summary>Tooltip controller asked for tips while the mouse moves over the grid.</summary>
        public ToolTipController ToolTipController
        {
            get { return oToolTipController; }
            set { oToolTipController?.DetachControl(this); oToolTipController = value; value?.AttachControl(this); }
        }
        private ToolTipController oToolTipController;
        public bool UseEmbeddedNavigator { get; set; }

        /// <summary>The rows to show.</summary>
        public object DataSource
        {
            get { return oDataSource; }
            set { oDataSource = value; OnDataChanged(); }
        }

        /// <summary>Table of a DataSet source.</summary>
        public string DataMember
        {
            get { return sDataMember; }
            set { sDataMember = value ?? ""; OnDataChanged(); }
        }

        /// <summary>The top-level view (a GridView is made when none is set).</summary>
        public BaseView MainView
        {
            get
            {
                if (oMainView == null) MainView = ViewCollection.FirstOrDefault(v => !LevelTree.Nodes.Any(n => n.LevelTemplate == v)) ?? new GridView(this);
                return oMainView;
            }
            set
            {
                if (value == oMainView) return;
                if (oMainView != null) Controls.Remove(oMainView.HostControl);
                oMainView = value;
                if (value == null) return;
                if (value.GridControl != this) value.GridControl = this;
                Control oHost = value.HostControl;
                HookHost(oHost);
                oHost.Dock = DockStyle.Fill;
                Controls.Add(oHost);
                oHost.BringToFront();
                value.OnGridDataSourceChanged();
            }
        }

        public BaseView DefaultView { get { return MainView; } }

        /// <summary>The view that has (or last had) the input focus.</summary>
        public BaseView FocusedView
        {
            get { return oFocusedView != null && (oFocusedView == oMainView || oFocusedView == oDetailView) ? oFocusedView : MainView; }
            set { oFocusedView = value; value?.Focus(); }
        }

        #endregion

        #region Data

        /// <summary>The list behind the DataSource: a table's DefaultView, a DataSet table's, an IListSource's list or the list itself.</summary>
        internal IList GetDataList()
        {
            object oSource = oDataSource;
            if (oSource is DataSet)
            {
                DataSet oDs = (DataSet)oSource;
                DataTable oTable = sDataMember.Length > 0 && oDs.Tables.Contains(sDataMember) ? oDs.Tables[sDataMember] : oDs.Tables.Count > 0 ? oDs.Tables[0] : null;
                return oTable?.DefaultView;
            }
            if (oSource is DataTable) return ((DataTable)oSource).DefaultView;
            if (oSource is IListSource) return ((IListSource)oSource).GetList();
            if (oSource is IList) return (IList)oSource;
            if (oSource is IEnumerable) return new ArrayList(((IEnumerable)oSource).Cast<object>().ToList());
            return null;
        }

        private void OnDataChanged()
        {
            if (iUpdate > 0) return;
            ShowDetail(null);
            MainView.OnGridDataSourceChanged();
        }

        /// <summary>Reads the data source again in every view.</summary>
        public void RefreshDataSource()
        {
            MainView.OnGridDataSourceChanged();
            if (oDetailView != null) oDetailView.RefreshData();
        }

        public void BeginUpdate() { iUpdate++; MainView.BeginUpdate(); }
        public void EndUpdate() { if (iUpdate > 0) iUpdate--; MainView.EndUpdate(); if (iUpdate == 0) MainView.OnGridDataSourceChanged(); }
        public void BeginInit() { }
        public void EndInit() { }

        #endregion

        #region Detail view

        /// <summary>Shows a view (a master row's detail) under the main view; null hides it.</summary>
        internal void ShowDetail(ColumnView oView)
        {
            if (oDetailView != null && oDetailView != oView) pnlDetail.Controls.Remove(oDetailView.HostControl);
            oDetailView = oView;
            if (oView != null && !pnlDetail.Controls.Contains(oView.HostControl))
            {
                HookHost(oView.HostControl);
                oView.HostControl.Dock = DockStyle.Fill;
                pnlDetail.Controls.Add(oView.HostControl);
            }
            pnlDetail.Visible = oSplitter.Visible = oView != null;
            if (oView == null && oFocusedView != oMainView) oFocusedView = oMainView;
        }

        internal void SetFocusedView(BaseView oView) { oFocusedView = oView; }

        /// <summary>The view drawn at a point in grid coordinates.</summary>
        public BaseView GetViewAt(Point oPoint)
        {
            if (oDetailView != null && pnlDetail.Visible && pnlDetail.Bounds.Contains(oPoint)) return oDetailView;
            return MainView;
        }

        #endregion

        #region Events from the views' hosts

        internal void RaiseClick(EventArgs e) { OnClick(e); }
        internal void RaiseDoubleClick(EventArgs e) { OnDoubleClick(e); }
        internal void RaiseKeyDown(KeyEventArgs e) { OnKeyDown(e); }

        /// <summary>0 down, 1 up, 2 move, 3 double click.</summary>
        internal void RaiseMouse(int iKind, MouseEventArgs e)
        {
            if (iKind == 0) OnMouseDown(e);
            else if (iKind == 1) OnMouseUp(e);
            else if (iKind == 2) OnMouseMove(e);
            else OnMouseDoubleClick(e);
        }

        private readonly HashSet<Control> hsHooked = new HashSet<Control>();

        /// <summary>A view's host takes over the grid's context menu and drop settings and passes drag events on.</summary>
        private void HookHost(Control oHost)
        {
            if (!hsHooked.Add(oHost)) return;
            oHost.ContextMenuStrip = ContextMenuStrip;
            oHost.AllowDrop = AllowDrop;
            oHost.DragEnter += (s, e) => OnDragEnter(e);
            oHost.DragOver += (s, e) => OnDragOver(e);
            oHost.DragDrop += (s, e) => OnDragDrop(e);
            oHost.DragLeave += (s, e) => OnDragLeave(e);
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            foreach (BaseView v in new[] { oMainView, oDetailView }) if (v != null) v.HostControl.ContextMenuStrip = ContextMenuStrip;
        }

        /// <summary>The grid losing the focus posts the editor open in its views.</summary>
        protected override void OnLeave(EventArgs e)
        {
            foreach (BaseView v in new[] { oMainView, oDetailView }) (v as ColumnView)?.CloseEditor();
            base.OnLeave(e);
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set { base.AllowDrop = value; foreach (BaseView v in new[] { oMainView, oDetailView }) if (v != null) v.HostControl.AllowDrop = value; }
        }

        #endregion

        #region Export

        /// <summary>Exports the focused view's shown rows to an Excel (SpreadsheetML) file.</summary>
        public void ExportToXls(string sFilePath) { (FocusedView as ColumnView)?.ExportToXls(sFilePath); }
        public void ExportToXlsx(string sFilePath) { ExportToXls(sFilePath); }

        /// <summary>Writes a header and rows of texts as an Excel 2003 XML workbook.</summary>
        internal static void WriteSpreadsheet(string sFilePath, List<string> lstHeader, IEnumerable<string[]> lstRows)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\"?><?mso-application progid=\"Excel.Sheet\"?>");
            sb.AppendLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">");
            sb.AppendLine("<Styles><Style ss:ID=\"h\"><Font ss:Bold=\"1\"/></Style></Styles><Worksheet ss:Name=\"Sheet1\"><Table>");
            Action<IEnumerable<string>, bool> AddRow = (arrCells, bHeader) =>
            {
                sb.Append("<Row>");
                foreach (string sCell in arrCells)
                {
                    decimal d = 0;
                    bool bNumber = !bHeader && decimal.TryParse(sCell, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out d);
                    sb.Append(bHeader ? "<Cell ss:StyleID=\"h\">" : "<Cell>").Append("<Data ss:Type=\"").Append(bNumber ? "Number" : "String").Append("\">")
                      .Append(bNumber ? d.ToString(System.Globalization.CultureInfo.InvariantCulture) : SecurityElement.Escape(sCell ?? "")).Append("</Data></Cell>");
                }
                sb.AppendLine("</Row>");
            };
            AddRow(lstHeader, true);
            foreach (string[] arrRow in lstRows) AddRow(arrRow, false);
            sb.AppendLine("</Table></Worksheet></Workbook>");
            File.WriteAllText(sFilePath, sb.ToString(), Encoding.UTF8);
        }

        #endregion

        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing) foreach (BaseView v in ViewCollection.ToList()) v.Dispose();
            base.Dispose(bDisposing);
        }
    }

    #endregion
}
