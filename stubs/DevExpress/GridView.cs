// Stand-in for DevExpress.XtraGrid.Views.Grid (GridView, its options, appearances and event args),
// .Views.Grid.ViewInfo (hit and row info), .Views.Card (CardView) and .Menu (GridViewMenu): plain code on WinForms,
// the behaviour lives in ColumnView. Only what WorkBreakdown uses.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    #region Enums

    public enum DrawFocusRectStyle { Default, RowFocus, CellFocus, RowFullFocus, None }
    public enum GroupDrawMode { Default, Standard, Office2003, Office }
    public enum GridMenuType { User, Column, Group, Row, Summary }

    #endregion

    #region GridView

    /// <summary>The table view: rows and columns, group rows, master/detail levels (see ColumnView).</summary>
    public class GridView : ColumnView
    {
        public GridView() { }
        public GridView(GridControl oGrid) : base(oGrid) { }
    }

    #endregion

    #region Options

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool RowAutoHeight { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public GroupDrawMode GroupDrawMode { get; set; }
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public DefaultBoolean AllowDeleteRows { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowAddRows { get; set; } = DefaultBoolean.Default;
        public bool CopyToClipboardWithColumnHeaders { get; set; } = true;
        public bool KeepGroupExpandedOnSorting { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool ImmediateUpdateRowPosition { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowRowSizing { get; set; }
    }

    public class GridOptionsDetail
    {
        public bool ShowDetailTabs { get; set; } = true;
        public bool EnableMasterViewMode { get; set; } = true;
        public bool EnableDetailToolTip { get; set; }
        public bool AllowExpandEmptyDetails { get; set; }
        public bool SmartDetailExpand { get; set; } = true;
    }

    public class GridOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool ShowAllTableValuesInFilterPopup { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowGroupSummaryEditorItem { get; set; }
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
    }

    /// <summary>The appearances of the parts of a view.</summary>
    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    #endregion

    #region Event args

    /// <summary>Lets a handler pick the editor of one cell.</summary>
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
        public CustomRowCellEditEventArgs(int iRowHandle, GridColumn oColumn, RepositoryItem oItem) { RowHandle = iRowHandle; Column = oColumn; RepositoryItem = oItem; }
    }

    /// <summary>A context menu is about to open; the handler may replace Menu or forbid it (Allow = false).</summary>
    public class GridMenuEventArgs : EventArgs
    {
        public GridMenuType MenuType { get; }
        public GridViewMenu Menu { get; set; }
        public Point Point { get; }
        public GridHitInfo HitInfo { get; }
        public bool Allow { get; set; } = true;
        public GridMenuEventArgs(GridMenuType eType, GridViewMenu oMenu, Point oPoint, GridHitInfo oHitInfo) { MenuType = eType; Menu = oMenu; Point = oPoint; HitInfo = oHitInfo; }
    }

    /// <summary>Appearance of the group rows of one level.</summary>
    public class GroupLevelStyleEventArgs : EventArgs
    {
        public int Level { get; }
        public AppearanceObject LevelAppearance { get; }
        public GroupLevelStyleEventArgs(int iLevel, AppearanceObject oAppearance) { Level = iLevel; LevelAppearance = oAppearance; }
    }

    /// <summary>Appearance of one row.</summary>
    public class RowStyleEventArgs : EventArgs
    {
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
        public RowStyleEventArgs(int iRowHandle, AppearanceObject oAppearance) { RowHandle = iRowHandle; Appearance = oAppearance; }
    }

    /// <summary>A click on a cell (grid coordinates).</summary>
    public class RowCellClickEventArgs : MouseEventArgs
    {
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public bool Handled { get; set; }
        public RowCellClickEventArgs(MouseEventArgs e, int iRowHandle, GridColumn oColumn) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = iRowHandle; Column = oColumn; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
    public delegate void GroupLevelStyleEventHandler(object sender, GroupLevelStyleEventArgs e);
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    #endregion
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>
    /// This stub names fewer hit parts than the DevExpress enum, which also has values for footers,
    /// the filter panel and group panel columns.
    /// </summary>
    public enum GridHitTest { None, RowCell, Row, RowIndicator, Column, ColumnPanel, GroupPanel, EmptyRow, MasterTabPageHeader }

    /// <summary>What lies under a point of a view.</summary>
    public class GridHitInfo
    {
        public ColumnView View { get; internal set; }
        public Point HitPoint { get; internal set; }
        public GridHitTest HitTest { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public bool InRow { get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.Row || HitTest == GridHitTest.RowIndicator; } }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
        public bool InGroupRow { get { return InRow && RowHandle < 0 && RowHandle != GridControl.InvalidRowHandle; } }
        public bool InDataRow { get { return InRow && RowHandle >= 0; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column; } }
        public bool InColumnPanel { get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnPanel; } }
        public bool IsValid { get { return HitTest != GridHitTest.None; } }
    }

    /// <summary>A group row as CustomDrawGroupRow sees it; GroupText is what the row shows.</summary>
    public class GridGroupRowInfo
    {
        public int RowHandle { get; internal set; }
        public int Level { get; internal set; }
        public GridColumn Column { get; internal set; }
        public object EditValue { get; internal set; }
        public string GroupText { get; set; } = "";
    }

    /// <summary>A cell as CustomDrawCell sees it; an empty CellButtonRect hides a master row's expand box.</summary>
    public class GridCellInfo
    {
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public Rectangle Bounds { get; internal set; }
        public Rectangle CellButtonRect { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>The card view (shown as a table like the grid view).</summary>
    public class CardView : ColumnView
    {
        public CardView() { }
        public CardView(GridControl oGrid) : base(oGrid) { }
        public int FocusedCardTopFieldIndex { get; set; }
        public string CardCaptionFormat { get; set; } = "";
        /// <summary>
        /// CardWidth, CardCaptionFormat and FocusedCardTopFieldIndex are only stored: this stub
        /// draws the card view as a table like the grid view, whereas DevExpress lays out cards by
        /// these settings.
        /// </summary>
        public int CardWidth { get; set; } = 200;
    }
}

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>A context menu of a grid view.</summary>
    public class GridViewMenu : DXPopupMenu
    {
        public Views.Grid.GridView View { get; }
        public GridViewMenu(Views.Grid.GridView oView) { View = oView; }

        /// <summary>Shows the menu at a point of a control.</summary>
        public void Show(Control oControl, Point oPoint) { ShowPopup(oControl, oPoint); }
    }
}
