// Stand-in for DevExpress.XtraTreeList.TreeList: a tree of nodes built from a DataSource (KeyFieldName/ParentFieldName),
// shown with its visible columns in a virtual-mode DataGridView; editors come from the columns' repository items.
// Plain WinForms-based code, only what WorkBreakdown uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Tree list: each record of the DataSource becomes a node (Id = its index in the list), placed under the node whose
    /// KeyFieldName value equals its ParentFieldName value; a record whose parent is not found or equals RootValue is a root.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        #region Fields

        private const int INDENT = 16;
        private readonly TreeGrid oGrid = new TreeGrid();
        private readonly List<TreeListNode> lstRows = new List<TreeListNode>();
        private readonly Dictionary<int, TreeListNode> dicById = new Dictionary<int, TreeListNode>();
        private readonly Dictionary<string, TreeListNode> dicByKey = new Dictionary<string, TreeListNode>();
        private object oDataSource;
        private IList oList;
        private PropertyDescriptorCollection oProps;
        private TreeListNode oFocused;
        private TreeListColumn oFocusedColumn;
        private DevExpress.Utils.ToolTipController oToolTipController;
        private int iUpdate, iSync;
        private bool bInit, bLayoutDirty, bNodeModified, bValidating, bLayout, bPosting;
        private BaseEdit oEditor;
        private TreeListNode oEditNode;
        private TreeListColumn oEditColumn;

        #endregion

        #region Construction

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            Selection = new TreeListMultiSelection(this);
            oGrid.Dock = DockStyle.Fill;
            oGrid.VirtualMode = true;
            oGrid.ReadOnly = true;
            oGrid.AllowUserToAddRows = false;
            oGrid.AllowUserToDeleteRows = false;
            oGrid.AllowUserToResizeRows = false;
            oGrid.AllowUserToOrderColumns = true;
            oGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            oGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            oGrid.BorderStyle = BorderStyle.None;
            oGrid.BackgroundColor = SystemColors.Window;
            oGrid.RowHeadersWidth = 24;
            oGrid.RowTemplate.Height = 20;
            oGrid.StandardTab = true;
            oGrid.EnableHeadersVisualStyles = false;
            oGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            oGrid.ColumnHeadersHeight = 22;
            oGrid.CellValueNeeded += Grid_CellValueNeeded;
            oGrid.CellFormatting += Grid_CellFormatting;
            oGrid.CellPainting += Grid_CellPainting;
            oGrid.CellMouseDown += Grid_CellMouseDown;
            oGrid.CellClick += Grid_CellClick;
            oGrid.CurrentCellChanged += Grid_CurrentCellChanged;
            oGrid.SelectionChanged += Grid_SelectionChanged;
            oGrid.RowValidating += Grid_RowValidating;
            oGrid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
            oGrid.ColumnWidthChanged += (s, e) => { if (!bLayout && e.Column.Tag is TreeListColumn c) c.Width = e.Column.Width; };
            oGrid.ColumnDisplayIndexChanged += Grid_ColumnDisplayIndexChanged;
            oGrid.Scroll += (s, e) => CloseEditor(true);
            oGrid.KeyDown += Grid_KeyDown;
            oGrid.KeyUp += (s, e) => OnKeyUp(e);
            oGrid.KeyPress += (s, e) => OnKeyPress(e);
            oGrid.MouseDown += (s, e) => OnMouseDown(e);
            oGrid.MouseUp += (s, e) => OnMouseUp(e);
            oGrid.MouseMove += (s, e) => OnMouseMove(e);
            oGrid.MouseClick += (s, e) => OnMouseClick(e);
            oGrid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            oGrid.MouseEnter += (s, e) => OnMouseEnter(e);
            oGrid.MouseLeave += (s, e) => OnMouseLeave(e);
            oGrid.Click += (s, e) => OnClick(e);
            oGrid.DoubleClick += (s, e) => OnDoubleClick(e);
            oGrid.DragEnter += (s, e) => OnDragEnter(e);
            oGrid.DragOver += (s, e) => OnDragOver(e);
            oGrid.DragDrop += (s, e) => OnDragDrop(e);
            oGrid.DragLeave += (s, e) => OnDragLeave(e);
            Controls.Add(oGrid);
            Size = new Size(300, 200);
        }

        /// <summary>DataGridView that shows the rows without flicker; eDownButton is the button of the mouse-down it handles.</summary>
        private class TreeGrid : DataGridView
        {
            public TreeGrid() { DoubleBuffered = true; }
            internal MouseButtons eDownButton;
            protected override void OnMouseDown(MouseEventArgs e) { eDownButton = e.Button; try { base.OnMouseDown(e); } finally { eDownButton = MouseButtons.None; } }
        }

        #endregion

        #region Properties

        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public TreeListMultiSelection Selection { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public object RootValue { get; set; } = 0;
        public string ImageIndexFieldName { get; set; } = "";
        public string DataMember { get; set; } = "";
        /// <summary>ImageList whose image (index from ImageIndexFieldName) is drawn before a node's text.</summary>
        public object SelectImageList { get; set; }
        /// <summary>
        /// Only stored: nothing in this stub reads StateImageList or ColumnsImageList, so no state
        /// images beside nodes and no header images are drawn. DevExpress draws the images of both
        /// lists.
        /// </summary>
        public object StateImageList { get; set; }
        public object ColumnsImageList { get; set; }
        public TreeListCustomizationForm CustomizationForm { get; private set; }

        /// <summary>DataTable, DataView, DataSet (with DataMember) or any list; setting it rebuilds the nodes.</summary>
        public object DataSource
        {
            get { return oDataSource; }
            set
            {
                CloseEditor(false);
                if (oList is IBindingList oOld) oOld.ListChanged -= List_ListChanged;
                oDataSource = value;
                oList = null; oProps = null;
                if (value != null)
                {
                    oList = ListBindingHelper.GetList(value, string.IsNullOrEmpty(DataMember) ? null : DataMember) as IList;
                    if (value is System.Data.DataSet oDs && oDs.Tables.Count > 0 && string.IsNullOrEmpty(DataMember)) oList = oDs.Tables[0].DefaultView;
                    if (oList != null) oProps = ListBindingHelper.GetListItemProperties(oList);
                    if (oList is IBindingList oNew) oNew.ListChanged += List_ListChanged;
                }
                Rebuild(false);
            }
        }

        /// <summary>The focused node; setting it expands its parents and shows it.</summary>
        public TreeListNode FocusedNode
        {
            get { return oFocused; }
            set
            {
                if (value != null && value.TreeList != this) return;
                if (value != null) ExpandParents(value);
                ChangeFocus(value, true);
            }
        }

        /// <summary>The focused column.</summary>
        public TreeListColumn FocusedColumn
        {
            get { return oFocusedColumn; }
            set
            {
                if (value == oFocusedColumn) return;
                TreeListColumn oOld = oFocusedColumn;
                oFocusedColumn = value;
                int iCol = GridColumnOf(value), iRow = lstRows.IndexOf(oFocused);
                if (iCol >= 0 && iRow >= 0) { iSync++; try { oGrid.CurrentCell = oGrid[iCol, iRow]; } catch (Exception) { } finally { iSync--; } }
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(oOld, value));
            }
        }

        /// <summary>Shown columns in display order.</summary>
        public VisibleColumnsList VisibleColumns { get { return new VisibleColumnsList(Columns.Cast<TreeListColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ThenBy(c => Columns.IndexOf(c))); } }
        public int VisibleColumnCount { get { return Columns.Cast<TreeListColumn>().Count(c => c.Visible); } }

        public DevExpress.Utils.ToolTipController ToolTipController
        {
            get { return oToolTipController; }
            set { oToolTipController?.DetachControl(this); oToolTipController = value; oToolTipController?.AttachControl(this); }
        }

        public override ContextMenuStrip ContextMenuStrip { get { return base.ContextMenuStrip; } set { base.ContextMenuStrip = value; oGrid.ContextMenuStrip = value; } }
        public override bool AllowDrop { get { return base.AllowDrop; } set { base.AllowDrop = value; oGrid.AllowDrop = value; } }

        #endregion

        #region Events

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler AfterFocusNode;
        public event EventHandler SelectionChanged;
        public event BeforeExpandEventHandler BeforeExpand;
        public event NodeEventHandler AfterExpand;
        public event BeforeCollapseEventHandler BeforeCollapse;
        public event NodeEventHandler AfterCollapse;
        public event CellValueChangedEventHandler CellValueChanged;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event ValidateNodeEventHandler ValidateNode;
        public event InvalidNodeExceptionEventHandler InvalidNodeException;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event DragObjectDropEventHandler DragObjectDrop;
        public event CancelEventHandler ShowingEditor;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event KeyPressEventHandler EditorKeyPress;
        public event EventHandler ShowCustomizationForm;

        internal void RaiseDragObjectDrop(TreeListColumn oColumn) { DragObjectDrop?.Invoke(this, new DragObjectDropEventArgs(oColumn)); }

        #endregion

        #region Initialization and updates

        public void BeginInit() { bInit = true; }

        public void EndInit()
        {
            bInit = false;
            LayoutColumns();
            Rebuild(true);
        }

        /// <summary>Stops redrawing until EndUpdate (nodes are still built at once).</summary>
        public void BeginUpdate() { iUpdate++; }

        public void EndUpdate()
        {
            if (iUpdate > 0) iUpdate--;
            if (iUpdate > 0 || bInit) return;
            if (bLayoutDirty) { bLayoutDirty = false; LayoutColumns(); }
            RefreshView();
        }

        /// <summary>Builds the nodes again from the data source, keeping expanded, focused and selected nodes.</summary>
        public void RefreshDataSource() { Rebuild(true); }

        internal void OnColumnsChanged()
        {
            if (bInit || iUpdate > 0) { bLayoutDirty = true; return; }
            LayoutColumns();
            RefreshView();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            LayoutColumns();
            RefreshView();
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); oGrid.Focus(); }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                // A changed key or parent moves the node; any other change only needs a redraw.
                TreeListNode oNode;
                if (e.NewIndex >= 0 && e.NewIndex < oList.Count && dicById.TryGetValue(e.NewIndex, out oNode) && ReferenceEquals(oNode.Record, oList[e.NewIndex])
                    && KeyOf(oList[e.NewIndex], KeyFieldName) == oNode.Key && KeyOf(oList[e.NewIndex], ParentFieldName) == oNode.ParentKey)
                {
                    InvalidateNode(oNode);
                    return;
                }
            }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
            {
                oProps = ListBindingHelper.GetListItemProperties(oList);
            }
            Rebuild(true);
        }

        #endregion

        #region Building nodes

        private static string KeyOf(object oRecord, PropertyDescriptor oProp)
        {
            if (oProp == null) return null;
            object o = oProp.GetValue(oRecord);
            return o == null || o is DBNull ? null : Convert.ToString(o, CultureInfo.InvariantCulture);
        }

        private string KeyOf(object oRecord, string sField) { return KeyOf(oRecord, PropertyOf(sField)); }

        /// <summary>Builds the nodes from the list; bKeepState keeps expanded, focused and selected nodes (by key).</summary>
        private void Rebuild(bool bKeepState)
        {
            if (bInit) return;
            CloseEditor(false);
            HashSet<string> setExpanded = new HashSet<string>(dicByKey.Values.Where(n => n.ExpandedState).Select(n => n.Key));
            List<string> lstSelected = Selection.Select(n => n.Key).ToList();
            string sFocusedKey = oFocused?.Key;
            int iFocusedId = oFocused == null ? -1 : oFocused.Id;
            TreeListNode oOldFocus = oFocused;
            int iTop = oGrid.RowCount > 0 ? Math.Max(0, oGrid.FirstDisplayedScrollingRowIndex) : 0;

            Nodes.lstNodes.Clear(); dicById.Clear(); dicByKey.Clear(); Selection.lstNodes.Clear();
            oFocused = null;
            if (oList != null)
            {
                PropertyDescriptor oKey = PropertyOf(KeyFieldName), oParent = PropertyOf(ParentFieldName);
                string sRoot = RootValue == null || RootValue is DBNull ? null : Convert.ToString(RootValue, CultureInfo.InvariantCulture);
                List<TreeListNode> lstAll = new List<TreeListNode>(oList.Count);
                for (int i = 0; i < oList.Count; i++)
                {
                    TreeListNode oNode = new TreeListNode(this, i, oList[i], null);
                    oNode.Key = oKey == null ? i.ToString(CultureInfo.InvariantCulture) : KeyOf(oList[i], oKey);
                    oNode.ParentKey = KeyOf(oList[i], oParent);
                    lstAll.Add(oNode);
                    dicById[i] = oNode;
                    if (oNode.Key != null && !dicByKey.ContainsKey(oNode.Key)) dicByKey[oNode.Key] = oNode;
                }
                foreach (TreeListNode oNode in lstAll)
                {
                    TreeListNode oParentNode = null;
                    if (oNode.ParentKey != null && oNode.ParentKey != sRoot && dicByKey.TryGetValue(oNode.ParentKey, out oParentNode))
                    {
                        // A parent chain that leads back to the node makes it a root.
                        for (TreeListNode o = oParentNode; o != null; o = o.ParentNode) if (o == oNode) { oParentNode = null; break; }
                    }
                    oNode.ParentNode = oParentNode;
                    (oParentNode == null ? Nodes : oParentNode.Nodes).lstNodes.Add(oNode);
                    if (bKeepState && oNode.Key != null && setExpanded.Contains(oNode.Key)) oNode.ExpandedState = true;
                }
                SortNodes(Nodes);
            }
            TreeListNode oNewFocus = null;
            if (bKeepState && sFocusedKey != null) dicByKey.TryGetValue(sFocusedKey, out oNewFocus);
            if (bKeepState && oNewFocus == null && iFocusedId >= 0 && oList != null && iFocusedId < oList.Count) dicById.TryGetValue(iFocusedId, out oNewFocus);
            if (bKeepState)
            {
                foreach (string sKey in lstSelected)
                {
                    if (sKey != null && dicByKey.TryGetValue(sKey, out TreeListNode o)) Selection.lstNodes.Add(o);
                }
            }
            if (oNewFocus != null)
            {
                ExpandParents(oNewFocus);
                oFocused = oNewFocus;
                RefreshView(iTop);
            }
            else
            {
                RefreshView(iTop);
                ChangeFocus(Nodes.FirstNode, oOldFocus != null || Nodes.Count > 0);
            }
        }

        /// <summary>Removes all nodes.</summary>
        internal void ClearNodes()
        {
            CloseEditor(false);
            Nodes.lstNodes.Clear(); dicById.Clear(); dicByKey.Clear(); Selection.lstNodes.Clear();
            TreeListNode oOld = oFocused;
            oFocused = null;
            RefreshView();
            if (oOld != null) FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(oOld, null));
        }

        private void SortNodes(TreeListNodes oNodes)
        {
            List<TreeListColumn> lstSort = Columns.Cast<TreeListColumn>().Where(c => c.SortOrder != SortOrder.None).OrderBy(c => c.SortIndex).ToList();
            if (lstSort.Count > 0)
            {
                List<TreeListNode> lst = oNodes.lstNodes.OrderBy(n => n.Id).ToList();
                lst.Sort((a, b) =>
                {
                    foreach (TreeListColumn c in lstSort)
                    {
                        int i = CompareValues(a.GetValue(c), b.GetValue(c));
                        if (i != 0) return c.SortOrder == SortOrder.Descending ? -i : i;
                    }
                    return a.Id.CompareTo(b.Id);
                });
                oNodes.lstNodes.Clear(); oNodes.lstNodes.AddRange(lst);
            }
            foreach (TreeListNode o in oNodes.lstNodes) SortNodes(o.Nodes);
        }

        private static int CompareValues(object a, object b)
        {
            bool bNullA = a == null || a is DBNull, bNullB = b == null || b is DBNull;
            if (bNullA || bNullB) return bNullA == bNullB ? 0 : bNullA ? -1 : 1;
            if (a.GetType() == b.GetType() && a is IComparable oA) return oA.CompareTo(b);
            if (double.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out double dA)
                && double.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out double dB)) return dA.CompareTo(dB);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }

        internal int NextSortIndex() { return Columns.Cast<TreeListColumn>().Select(c => c.SortIndex).DefaultIfEmpty(-1).Max() + 1; }

        internal void OnSortChanged()
        {
            if (bInit) return;
            SortNodes(Nodes);
            RefreshView();
        }

        /// <summary>Removes the sorting of all columns.</summary>
        public void ClearSorting()
        {
            foreach (TreeListColumn c in Columns) c.SortOrder = SortOrder.None;
        }

        #endregion

        #region Field access (used by the nodes)

        internal PropertyDescriptor PropertyOf(string sField)
        {
            return oProps == null || string.IsNullOrEmpty(sField) ? null : oProps.Find(sField, true);
        }

        internal bool IsUnbound(string sField)
        {
            TreeListColumn c = Columns.ColumnByFieldName(sField);
            return c != null && c.UnboundType != Data.UnboundColumnType.Bound;
        }

        internal string FieldOf(object oColumn)
        {
            if (oColumn is TreeListColumn c) return c.FieldName;
            if (oColumn is string s) return s;
            if (oColumn is int i) return i >= 0 && i < Columns.Count ? Columns[i].FieldName : null;
            return oColumn == null ? null : oColumn.ToString();
        }

        internal TreeListColumn ColumnOf(object oColumn)
        {
            if (oColumn is TreeListColumn c) return c;
            if (oColumn is int i) return i >= 0 && i < Columns.Count ? Columns[i] : null;
            return oColumn == null ? null : Columns.ColumnByFieldName(oColumn.ToString());
        }

        /// <summary>Text a cell of the column shows for a value.</summary>
        internal string GetDisplayText(TreeListColumn oColumn, object oValue)
        {
            if (oColumn.ColumnEdit != null) return oColumn.ColumnEdit.GetDisplayText(oValue);
            if (oValue == null || oValue is DBNull) return "";
            if (oColumn.Format.FormatType != FormatType.None && !string.IsNullOrEmpty(oColumn.Format.FormatString)) return oColumn.Format.GetDisplayText(oValue);
            if (oValue is DateTime dt) return dt.TimeOfDay == TimeSpan.Zero ? dt.ToShortDateString() : dt.ToString("g");
            return Convert.ToString(oValue);
        }

        #endregion

        #region Finding nodes

        public TreeListNode FindNodeByID(int iId) { return dicById.TryGetValue(iId, out TreeListNode o) ? o : null; }

        /// <summary>The node whose KeyFieldName value equals oKey.</summary>
        public TreeListNode FindNodeByKeyID(object oKey)
        {
            if (oKey == null || oKey is DBNull) return null;
            return dicByKey.TryGetValue(Convert.ToString(oKey, CultureInfo.InvariantCulture), out TreeListNode o) ? o : null;
        }

        /// <summary>The first node (in tree order) whose field has the value.</summary>
        public TreeListNode FindNodeByFieldValue(string sField, object oValue)
        {
            string sValue = oValue == null || oValue is DBNull ? null : Convert.ToString(oValue, CultureInfo.InvariantCulture);
            foreach (TreeListNode o in AllNodes(Nodes))
            {
                object v = o.GetValue(sField);
                string s = v == null || v is DBNull ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
                if (s == sValue || (s != null && sValue != null && CompareValues(v, oValue) == 0 && v.GetType() != typeof(string))) return o;
            }
            return null;
        }

        /// <summary>The data record of a node (a DataRowView for DataTable/DataView sources).</summary>
        public object GetDataRecordByNode(TreeListNode oNode) { return oNode?.Record; }

        private static IEnumerable<TreeListNode> AllNodes(TreeListNodes oNodes)
        {
            foreach (TreeListNode o in oNodes.lstNodes)
            {
                yield return o;
                foreach (TreeListNode c in AllNodes(o.Nodes)) yield return c;
            }
        }

        #endregion

        #region Expanding

        public void ExpandAll() { foreach (TreeListNode o in AllNodes(Nodes)) o.ExpandedState = true; RefreshView(); }

        public void CollapseAll()
        {
            foreach (TreeListNode o in AllNodes(Nodes)) o.ExpandedState = false;
            RefreshView();
            if (oFocused != null && oFocused.ParentNode != null)
            {
                TreeListNode oRoot = oFocused;
                while (oRoot.ParentNode != null) oRoot = oRoot.ParentNode;
                ChangeFocus(oRoot, true);
            }
        }

        internal void SetExpandedDeep(TreeListNode oNode, bool bExpand)
        {
            oNode.ExpandedState = bExpand;
            foreach (TreeListNode o in AllNodes(oNode.Nodes)) o.ExpandedState = bExpand;
            RefreshView();
        }

        /// <summary>Expands or collapses a node, asking BeforeExpand/BeforeCollapse first.</summary>
        internal void SetExpanded(TreeListNode oNode, bool bExpand)
        {
            if (oNode.ExpandedState == bExpand) return;
            if (bExpand)
            {
                BeforeExpandEventArgs e = new BeforeExpandEventArgs(oNode);
                BeforeExpand?.Invoke(this, e);
                if (!e.CanExpand) return;
            }
            else
            {
                BeforeCollapseEventArgs e = new BeforeCollapseEventArgs(oNode);
                BeforeCollapse?.Invoke(this, e);
                if (!e.CanCollapse) return;
            }
            CloseEditor(true);
            oNode.ExpandedState = bExpand;
            RefreshView();
            if (!bExpand && oFocused != null && oFocused.HasAsParent(oNode)) ChangeFocus(oNode, true);
            (bExpand ? AfterExpand : AfterCollapse)?.Invoke(this, new NodeEventArgs(oNode));
        }

        private static void ExpandParents(TreeListNode oNode)
        {
            for (TreeListNode o = oNode.ParentNode; o != null; o = o.ParentNode) o.ExpandedState = true;
        }

        /// <summary>Expands the node's parents and scrolls it into view.</summary>
        public void MakeNodeVisible(TreeListNode oNode)
        {
            if (oNode == null) return;
            bool bHidden = !IsShown(oNode);
            ExpandParents(oNode);
            if (bHidden) RefreshView();
            int i = lstRows.IndexOf(oNode);
            if (i < 0 || oGrid.RowCount == 0) return;
            int iShown = Math.Max(1, oGrid.DisplayedRowCount(false));
            int iFirst = oGrid.FirstDisplayedScrollingRowIndex;
            if (i < iFirst || i >= iFirst + iShown) { try { oGrid.FirstDisplayedScrollingRowIndex = i; } catch (Exception) { } }
        }

        #endregion

        #region View (rows of the grid)

        /// <summary>Lists the nodes whose parents are all expanded, in tree order.</summary>
        private void Flatten()
        {
            lstRows.Clear();
            AddRows(Nodes);
        }

        private void AddRows(TreeListNodes oNodes)
        {
            foreach (TreeListNode o in oNodes.lstNodes)
            {
                lstRows.Add(o);
                if (o.ExpandedState) AddRows(o.Nodes);
            }
        }

        /// <summary>Shows the current nodes again (after expanding, sorting or node changes).</summary>
        internal void RefreshView() { RefreshView(oGrid.RowCount > 0 ? Math.Max(0, oGrid.FirstDisplayedScrollingRowIndex) : 0); }

        private void RefreshView(int iTop)
        {
            if (bInit || iUpdate > 0) return;
            Flatten();
            ShowRows(Math.Min(iTop, Math.Max(0, lstRows.Count - 1)));
            SyncGridFocus();
            SyncGridSelection();
        }

        private void ShowRows(int iTop)
        {
            iSync++;
            try
            {
                oGrid.RowCount = 0;
                if (oGrid.ColumnCount > 0 && lstRows.Count > 0)
                {
                    oGrid.RowCount = lstRows.Count;
                    if (iTop > 0 && iTop < lstRows.Count) oGrid.FirstDisplayedScrollingRowIndex = iTop;
                }
                oGrid.Invalidate();
            }
            catch (Exception) { }
            finally { iSync--; }
        }

        internal void InvalidateNode(TreeListNode oNode)
        {
            int i = lstRows.IndexOf(oNode);
            if (i >= 0 && i < oGrid.RowCount && iUpdate == 0) oGrid.InvalidateRow(i);
        }

        /// <summary>Makes the grid's columns from the visible TreeList columns.</summary>
        private void LayoutColumns()
        {
            if (bInit) return;
            CloseEditor(true);
            bLayout = true;
            iSync++;
            try
            {
                oGrid.MultiSelect = OptionsSelection.MultiSelect;
                oGrid.RowHeadersVisible = OptionsView.ShowIndicator;
                oGrid.ColumnHeadersVisible = OptionsView.ShowColumns;
                oGrid.CellBorderStyle = OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleHorizontal;
                oGrid.AutoSizeColumnsMode = OptionsView.AutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                oGrid.Columns.Clear();
                foreach (TreeListColumn c in VisibleColumns)
                {
                    DataGridViewTextBoxColumn g = new DataGridViewTextBoxColumn
                    {
                        Tag = c,
                        Name = c.Name,
                        HeaderText = c.OptionsColumn.ShowCaption ? c.Caption : "",
                        Width = c.Width,
                        MinimumWidth = Math.Max(2, c.MinWidth),
                        FillWeight = Math.Max(1, c.Width),
                        SortMode = DataGridViewColumnSortMode.Programmatic,
                        Resizable = c.OptionsColumn.AllowSize && !c.OptionsColumn.FixedWidth ? DataGridViewTriState.True : DataGridViewTriState.False,
                        ReadOnly = true,
                    };
                    Color oHeadFore = c.AppearanceHeader.Options.UseForeColor ? c.AppearanceHeader.ForeColor : Appearance.HeaderPanel.Options.UseForeColor ? Appearance.HeaderPanel.ForeColor : Color.Empty;
                    if (!oHeadFore.IsEmpty) g.HeaderCell.Style.ForeColor = oHeadFore;
                    if (Appearance.HeaderPanel.Options.UseBackColor) g.HeaderCell.Style.BackColor = Appearance.HeaderPanel.BackColor;
                    if (Appearance.HeaderPanel.Options.UseFont) g.HeaderCell.Style.Font = Appearance.HeaderPanel.Font;
                    g.HeaderCell.SortGlyphDirection = c.SortOrder;
                    oGrid.Columns.Add(g);
                }
            }
            finally { iSync--; bLayout = false; }
        }

        private int GridColumnOf(TreeListColumn oColumn)
        {
            foreach (DataGridViewColumn g in oGrid.Columns) if (oColumn != null && g.Tag == oColumn) return g.Index;
            return TreeColumnIndex;
        }

        /// <summary>Grid column index that draws the tree (the first displayed column).</summary>
        private int TreeColumnIndex
        {
            get
            {
                DataGridViewColumn g = null;
                foreach (DataGridViewColumn o in oGrid.Columns) if (o.Visible && (g == null || o.DisplayIndex < g.DisplayIndex)) g = o;
                return g == null ? -1 : g.Index;
            }
        }

        private int TextOffset(TreeListNode oNode) { return (oNode.Level + (OptionsView.ShowRoot ? 1 : 0)) * INDENT + 2; }

        /// <summary>Whether all parents of the node are expanded.</summary>
        private static bool IsShown(TreeListNode oNode)
        {
            for (TreeListNode o = oNode.ParentNode; o != null; o = o.ParentNode) if (!o.ExpandedState) return false;
            return true;
        }

        private void SyncGridFocus()
        {
            if (bInit || iUpdate > 0) return;
            int iRow = lstRows.IndexOf(oFocused);
            iSync++;
            try
            {
                if (iRow < 0 || oGrid.ColumnCount == 0) { if (oGrid.CurrentCell != null) oGrid.CurrentCell = null; }
                else
                {
                    int iCol = GridColumnOf(oFocusedColumn);
                    if (oGrid.CurrentCell == null || oGrid.CurrentCell.RowIndex != iRow) oGrid.CurrentCell = oGrid[iCol, iRow];
                }
            }
            catch (Exception) { }
            finally { iSync--; }
        }

        private void SyncGridSelection()
        {
            if (bInit || iUpdate > 0) return;
            iSync++;
            try
            {
                oGrid.ClearSelection();
                List<TreeListNode> lst = Selection.lstNodes.Count > 0 || oFocused == null ? Selection.lstNodes : new List<TreeListNode> { oFocused };
                foreach (TreeListNode o in lst)
                {
                    int i = lstRows.IndexOf(o);
                    if (i >= 0 && i < oGrid.RowCount) oGrid.Rows[i].Selected = true;
                }
            }
            catch (Exception) { }
            finally { iSync--; }
        }

        /// <summary>Sets the selection (from code) and shows it.</summary>
        internal void SetSelection(List<TreeListNode> lstNew)
        {
            bool bChanged = !lstNew.SequenceEqual(Selection.lstNodes);
            Selection.lstNodes.Clear();
            Selection.lstNodes.AddRange(lstNew.Distinct());
            SyncGridSelection();
            if (bChanged) SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Moves the focus to a node (a changed node refused by ValidateNode keeps it); raises FocusedNodeChanged and AfterFocusNode when bRaise.</summary>
        private void ChangeFocus(TreeListNode oNode, bool bRaise)
        {
            if (oNode == oFocused && (oNode == null || IsShown(oNode))) return;
            CloseEditor(true);
            if (!ValidateFocusedNode()) { SyncGridFocus(); SyncGridSelection(); return; }
            TreeListNode oOld = oFocused;
            if (oNode != null && !IsShown(oNode)) { ExpandParents(oNode); RefreshView(); }
            oFocused = oNode;
            bNodeModified = false;
            SyncGridFocus();
            bool bSelChanged = false;
            if (oNode != null && (!OptionsSelection.MultiSelect || (Control.ModifierKeys & (Keys.Control | Keys.Shift)) == 0) && !(Selection.lstNodes.Count == 1 && Selection.lstNodes[0] == oNode)
                && !(oGrid.eDownButton == MouseButtons.Right && Selection.lstNodes.Contains(oNode)))
            {
                Selection.lstNodes.Clear(); Selection.lstNodes.Add(oNode); bSelChanged = true;
            }
            else if (oNode == null && Selection.lstNodes.Count > 0) { Selection.lstNodes.Clear(); bSelChanged = true; }
            SyncGridSelection();
            if (!bRaise) return;
            if (bSelChanged) SelectionChanged?.Invoke(this, EventArgs.Empty);
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(oOld, oNode));
            AfterFocusNode?.Invoke(this, new NodeEventArgs(oNode));
        }

        #endregion

        #region Grid events

        private void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= lstRows.Count || !(oGrid.Columns[e.ColumnIndex].Tag is TreeListColumn c)) return;
            try { e.Value = GetDisplayText(c, lstRows[e.RowIndex].GetValue(c)); }
            catch (Exception) { e.Value = ""; }
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= lstRows.Count || !(oGrid.Columns[e.ColumnIndex].Tag is TreeListColumn c)) return;
            AppearanceObject oApp = new AppearanceObject();
            oApp.Assign(Appearance.Row);
            if (OptionsView.EnableAppearanceEvenRow && e.RowIndex % 2 == 0) oApp.Assign(Appearance.EvenRow);
            if (c.AppearanceCell.Options.UseBackColor || c.AppearanceCell.Options.UseForeColor || c.AppearanceCell.Options.UseFont) oApp.Assign(c.AppearanceCell);
            if (NodeCellStyle != null)
            {
                try { NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(c, lstRows[e.RowIndex], oApp)); }
                catch (Exception) { }
            }
            if (oApp.Options.UseBackColor && !oApp.BackColor.IsEmpty) e.CellStyle.BackColor = oApp.BackColor;
            if (oApp.Options.UseForeColor && !oApp.ForeColor.IsEmpty) e.CellStyle.ForeColor = oApp.ForeColor;
            if (oApp.Options.UseFont) e.CellStyle.Font = oApp.Font;
            HorzAlignment eAlign = c.AppearanceCell.TextOptions.HAlignment;
            if (eAlign == HorzAlignment.Far) e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            else if (eAlign == HorzAlignment.Center) e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        /// <summary>Draws the tree column: indent, expand button, node image and text.</summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= lstRows.Count || e.ColumnIndex != TreeColumnIndex) return;
            TreeListNode oNode = lstRows[e.RowIndex];
            bool bSelected = (e.State & DataGridViewElementStates.Selected) != 0;
            Rectangle r = e.CellBounds;
            using (Brush oBack = new SolidBrush(bSelected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor)) e.Graphics.FillRectangle(oBack, r);
            int x = r.X + TextOffset(oNode);
            if (oNode.HasChildren && OptionsView.ShowButtons && (OptionsView.ShowRoot || oNode.Level > 0))
            {
                Rectangle b = new Rectangle(x - INDENT + 2, r.Y + (r.Height - 9) / 2, 9, 9);
                e.Graphics.FillRectangle(Brushes.White, b);
                e.Graphics.DrawRectangle(Pens.Gray, b);
                e.Graphics.DrawLine(Pens.Black, b.X + 2, b.Y + 4, b.X + 6, b.Y + 4);
                if (!oNode.ExpandedState) e.Graphics.DrawLine(Pens.Black, b.X + 4, b.Y + 2, b.X + 4, b.Y + 6);
            }
            if (SelectImageList is ImageList oImages && !string.IsNullOrEmpty(ImageIndexFieldName))
            {
                object v = oNode.GetValue(ImageIndexFieldName);
                if (v != null && !(v is DBNull) && int.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), out int iImage) && iImage >= 0 && iImage < oImages.Images.Count)
                {
                    e.Graphics.DrawImage(oImages.Images[iImage], x, r.Y + (r.Height - oImages.ImageSize.Height) / 2, oImages.ImageSize.Width, oImages.ImageSize.Height);
                    x += oImages.ImageSize.Width + 2;
                }
            }
            Rectangle t = new Rectangle(x, r.Y, Math.Max(0, r.Right - x - 2), r.Height);
            TextFormatFlags eFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, t, bSelected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, eFlags);
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.Focus);
            e.Handled = true;
        }

        private void Grid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= lstRows.Count || e.ColumnIndex != TreeColumnIndex || e.Button != MouseButtons.Left) return;
            TreeListNode oNode = lstRows[e.RowIndex];
            int x = TextOffset(oNode);
            if (oNode.HasChildren && e.X >= x - INDENT && e.X < x) SetExpanded(oNode, !oNode.ExpandedState);
        }

        private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= lstRows.Count || e.ColumnIndex < 0) return;
            TreeListNode oNode = lstRows[e.RowIndex];
            Point p = oGrid.PointToClient(Control.MousePosition);
            Rectangle r = oGrid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            if (e.ColumnIndex == TreeColumnIndex && p.X - r.X < TextOffset(oNode)) return;
            if (oNode == oFocused) ShowEditor();
        }

        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (iSync > 0 || oGrid.CurrentCell == null) return;
            int iRow = oGrid.CurrentCell.RowIndex;
            TreeListColumn oColumn = oGrid.Columns[oGrid.CurrentCell.ColumnIndex].Tag as TreeListColumn;
            if (iRow >= 0 && iRow < lstRows.Count && lstRows[iRow] != oFocused) ChangeFocus(lstRows[iRow], true);
            if (oColumn != oFocusedColumn)
            {
                TreeListColumn oOld = oFocusedColumn;
                oFocusedColumn = oColumn;
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(oOld, oColumn));
            }
        }

        /// <summary>Takes the user's selection from the grid: kept nodes first, newly selected ones after; a right-click keeps the tree's own.</summary>
        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            if (iSync > 0) return;
            if (oGrid.eDownButton == MouseButtons.Right) { BeginInvoke((MethodInvoker)SyncGridSelection); return; }
            HashSet<TreeListNode> setGrid = new HashSet<TreeListNode>();
            foreach (DataGridViewRow r in oGrid.SelectedRows) if (r.Index >= 0 && r.Index < lstRows.Count) setGrid.Add(lstRows[r.Index]);
            HashSet<TreeListNode> setShown = new HashSet<TreeListNode>(lstRows);
            List<TreeListNode> lst = Selection.lstNodes.Where(n => setGrid.Contains(n) || (OptionsSelection.MultiSelect && !setShown.Contains(n))).ToList();
            lst.AddRange(lstRows.Where(n => setGrid.Contains(n) && !lst.Contains(n)));
            if (lst.SequenceEqual(Selection.lstNodes)) return;
            Selection.lstNodes.Clear(); Selection.lstNodes.AddRange(lst);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Leaving a node the user changed raises ValidateNode; an invalid node keeps the focus.</summary>
        private void Grid_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (iSync > 0 || bValidating) return;
            CloseEditor(true);
            e.Cancel = !ValidateFocusedNode();
        }

        /// <summary>Raises ValidateNode for the focused node when the user changed it; false when the node is refused.</summary>
        private bool ValidateFocusedNode()
        {
            if (bValidating || !bNodeModified || oFocused == null || ValidateNode == null) return true;
            bValidating = true;
            try
            {
                ValidateNodeEventArgs a = new ValidateNodeEventArgs(oFocused);
                ValidateNode(this, a);
                if (a.Valid) { bNodeModified = false; return true; }
                InvalidNodeExceptionEventArgs x = new InvalidNodeExceptionEventArgs(oFocused, a.ErrorText);
                InvalidNodeException?.Invoke(this, x);
                if (x.ExceptionMode == ExceptionMode.Ignore) { bNodeModified = false; return true; }
                if (x.ExceptionMode == ExceptionMode.DisplayError || x.ExceptionMode == ExceptionMode.Default)
                {
                    string sText = x.ErrorText;
                    BeginInvoke((MethodInvoker)(() => MessageBox.Show(this, sText, x.WindowCaption, MessageBoxButtons.OK, MessageBoxIcon.Error)));
                }
                else if (x.ExceptionMode == ExceptionMode.ThrowException) throw new InvalidOperationException(x.ErrorText);
                return false;
            }
            finally { bValidating = false; }
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!(oGrid.Columns[e.ColumnIndex].Tag is TreeListColumn c)) return;
            if (e.Button == MouseButtons.Right && OptionsMenu.EnableColumnMenu) { ShowColumnMenu(c, e.Location); return; }
            if (e.Button != MouseButtons.Left || !c.OptionsColumn.AllowSort) return;
            SortOrder eOrder = c.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            BeginUpdate();
            if ((Control.ModifierKeys & Keys.Shift) == 0) foreach (TreeListColumn o in Columns) if (o != c) o.SortOrder = SortOrder.None;
            c.SortOrder = eOrder;
            EndUpdate();
            foreach (DataGridViewColumn g in oGrid.Columns) g.HeaderCell.SortGlyphDirection = ((TreeListColumn)g.Tag).SortOrder;
        }

        /// <summary>Header menu: hide the column or open the column chooser.</summary>
        private void ShowColumnMenu(TreeListColumn oColumn, Point p)
        {
            // This header menu offers only Hide This Column and Column Chooser. The DevExpress
            // column header menu also has sorting and best-fit items.
            ContextMenuStrip oMenu = new ContextMenuStrip();
            ToolStripItem oHide = oMenu.Items.Add("Hide This Column", null, (s, a) =>
            {
                oColumn.Visible = false;
                CustomizationForm?.RefreshList();
                RaiseDragObjectDrop(oColumn);
            });
            oHide.Enabled = oColumn.OptionsColumn.AllowMove && oColumn.OptionsColumn.AllowMoveToCustomizationForm;
            oMenu.Items.Add("Column Chooser", null, (s, a) => ColumnsCustomization());
            oMenu.Closed += (s, a) => BeginInvoke((MethodInvoker)oMenu.Dispose);
            oMenu.Show(oGrid, oGrid.PointToClient(Control.MousePosition));
        }

        private void Grid_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (bLayout || iSync > 0) return;
            foreach (DataGridViewColumn g in oGrid.Columns) if (g.Tag is TreeListColumn c) c.VisibleIndexValue = g.DisplayIndex;
            TreeListColumn oMoved = e.Column.Tag as TreeListColumn;
            BeginInvoke((MethodInvoker)(() => { oGrid.Invalidate(); if (oMoved != null) RaiseDragObjectDrop(oMoved); }));
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
            if (e.Handled || oFocused == null) return;
            switch (e.KeyCode)
            {
                case Keys.Add:
                case Keys.Right when oFocused.HasChildren && !oFocused.ExpandedState:
                    SetExpanded(oFocused, true); e.Handled = true; break;
                case Keys.Subtract:
                case Keys.Left when oFocused.ExpandedState:
                    SetExpanded(oFocused, false); e.Handled = true; break;
                case Keys.Left when oFocused.ParentNode != null:
                    ChangeFocus(oFocused.ParentNode, true); e.Handled = true; break;
                case Keys.F2:
                case Keys.Enter when OptionsBehavior.Editable:
                    ShowEditor(); e.Handled = true; break;
            }
        }

        #endregion

        #region Hit information, columns and layout

        /// <summary>What lies under a point (client coordinates).</summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            // Only Empty, Cell, Button, Column and RowIndicator are reported here, so a point over
            // a node image counts as Cell. DevExpress reports more kinds, such as SelectImage for
            // the node image.
            TreeListHitInfo oInfo = new TreeListHitInfo { MousePoint = pt, HitInfoType = HitInfoType.Empty };
            DataGridView.HitTestInfo h = oGrid.HitTest(pt.X, pt.Y);
            TreeListColumn c = h.ColumnIndex >= 0 ? oGrid.Columns[h.ColumnIndex].Tag as TreeListColumn : null;
            TreeListNode n = h.RowIndex >= 0 && h.RowIndex < lstRows.Count ? lstRows[h.RowIndex] : null;
            switch (h.Type)
            {
                case DataGridViewHitTestType.Cell:
                    oInfo.Node = n; oInfo.Column = c;
                    oInfo.HitInfoType = h.ColumnIndex == TreeColumnIndex && n != null && n.HasChildren && pt.X - h.ColumnX < TextOffset(n) && pt.X - h.ColumnX >= TextOffset(n) - INDENT
                        ? HitInfoType.Button : HitInfoType.Cell;
                    break;
                case DataGridViewHitTestType.ColumnHeader: oInfo.Column = c; oInfo.HitInfoType = HitInfoType.Column; break;
                case DataGridViewHitTestType.RowHeader: oInfo.Node = n; oInfo.HitInfoType = HitInfoType.RowIndicator; break;
            }
            return oInfo;
        }

        /// <summary>Sizes every shown column to its widest text.</summary>
        public void BestFitColumns() { foreach (TreeListColumn c in VisibleColumns) BestFitColumn(c); }

        internal void BestFitColumn(TreeListColumn oColumn)
        {
            if (!oColumn.Visible) return;
            int iWidth = TextRenderer.MeasureText(oColumn.Caption ?? "", Font).Width + 16;
            foreach (TreeListNode n in lstRows.Take(2000))
            {
                int w = TextRenderer.MeasureText(GetDisplayText(oColumn, n.GetValue(oColumn)), Font).Width + 8;
                if (GridColumnOf(oColumn) == TreeColumnIndex) w += TextOffset(n);
                iWidth = Math.Max(iWidth, w);
            }
            oColumn.Width = iWidth;
        }

        /// <summary>Shows the column chooser (hidden columns that may be shown).</summary>
        public void ColumnsCustomization()
        {
            if (CustomizationForm == null || CustomizationForm.IsDisposed)
            {
                CustomizationForm = new TreeListCustomizationForm(this);
                CustomizationForm.FormClosed += (s, e) => CustomizationForm = null;
            }
            Form oOwner = FindForm();
            if (!CustomizationForm.Visible)
            {
                CustomizationForm.StartPosition = FormStartPosition.Manual;
                CustomizationForm.Location = PointToScreen(new Point(Math.Max(0, Width - CustomizationForm.Width), 0));
                CustomizationForm.Show(oOwner);
            }
            ShowCustomizationForm?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Closes the column chooser.</summary>
        public void DestroyCustomization() { CustomizationForm?.Close(); }

        /// <summary>Writes the columns' places, widths and sorting to an XML file.</summary>
        public void SaveLayoutToXml(string sPath)
        {
            // Only each column's name, field name, visible index, width, sort index and sort order
            // are written, under a TreeListLayout root. DevExpress serializes the whole layout,
            // options and appearance included, in its own XtraSerializer format, which this stub
            // does not produce.
            XmlDocument oDoc = new XmlDocument();
            XmlElement oRoot = oDoc.CreateElement("TreeListLayout");
            oDoc.AppendChild(oRoot);
            foreach (TreeListColumn c in Columns)
            {
                XmlElement x = oDoc.CreateElement("Column");
                x.SetAttribute("Name", c.Name);
                x.SetAttribute("FieldName", c.FieldName);
                x.SetAttribute("VisibleIndex", c.VisibleIndex.ToString(CultureInfo.InvariantCulture));
                x.SetAttribute("Width", c.Width.ToString(CultureInfo.InvariantCulture));
                x.SetAttribute("SortIndex", c.SortIndex.ToString(CultureInfo.InvariantCulture));
                x.SetAttribute("SortOrder", c.SortOrder.ToString());
                oRoot.AppendChild(x);
            }
            oDoc.Save(sPath);
        }

        /// <summary>Reads a layout written by SaveLayoutToXml; columns are matched by name, else by field name.</summary>
        public void RestoreLayoutFromXml(string sPath)
        {
            // Only the Column elements written by SaveLayoutToXml are read. The VisibleIndex and
            // Width attributes must parse as invariant integers, or int.Parse throws; the finally
            // block still marks the layout dirty and ends the update. A layout saved by the
            // DevExpress control, whose format differs, has no such elements, so no column
            // changes.
            XmlDocument oDoc = new XmlDocument();
            oDoc.Load(sPath);
            BeginUpdate();
            try
            {
                foreach (XmlElement x in oDoc.DocumentElement.SelectNodes("Column"))
                {
                    TreeListColumn c = Columns.ColumnByName(x.GetAttribute("Name"));
                    if (c == null || string.IsNullOrEmpty(c.Name)) c = Columns.ColumnByFieldName(x.GetAttribute("FieldName"));
                    if (c == null) continue;
                    c.VisibleIndex = int.Parse(x.GetAttribute("VisibleIndex"), CultureInfo.InvariantCulture);
                    c.Width = int.Parse(x.GetAttribute("Width"), CultureInfo.InvariantCulture);
                    if (Enum.TryParse(x.GetAttribute("SortOrder"), out SortOrder eOrder)) c.SortOrder = eOrder;
                    if (int.TryParse(x.GetAttribute("SortIndex"), NumberStyles.Integer, CultureInfo.InvariantCulture, out int iSort) && eOrder != SortOrder.None) c.SortIndex = iSort;
                }
            }
            finally
            {
                bLayoutDirty = true;
                EndUpdate();
            }
        }

        /// <summary>Writes the nodes (all, in tree order) with the shown columns' texts to an Excel 97-2003 (XML) file.</summary>
        public void ExportToXls(string sPath) { TreeListExport.Write(sPath, ExportTable(), false); }

        /// <summary>Writes the nodes (all, in tree order) with the shown columns' texts to an .xlsx file.</summary>
        public void ExportToXlsx(string sPath) { TreeListExport.Write(sPath, ExportTable(), true); }

        private List<string[]> ExportTable()
        {
            List<TreeListColumn> lstCols = VisibleColumns;
            List<string[]> lst = new List<string[]> { lstCols.Select(c => c.Caption).ToArray() };
            foreach (TreeListNode n in AllNodes(Nodes))
            {
                lst.Add(lstCols.Select((c, i) => (i == 0 ? new string(' ', n.Level * 2) : "") + GetDisplayText(c, n.GetValue(c))).ToArray());
            }
            return lst;
        }

        #endregion

        #region Editing

        /// <summary>Opens the editor of the focused cell (when the tree and the column allow editing).</summary>
        public void ShowEditor()
        {
            TreeListColumn c = oFocusedColumn ?? VisibleColumns.FirstOrDefault();
            TreeListNode n = oFocused;
            if (oEditor != null || c == null || n == null || !OptionsBehavior.Editable || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly) return;
            if (c.ColumnEdit != null && c.ColumnEdit.ReadOnly) return;
            int iCol = GridColumnOf(c), iRow = lstRows.IndexOf(n);
            if (iCol < 0 || iRow < 0) return;
            CancelEventArgs oCancel = new CancelEventArgs();
            ShowingEditor?.Invoke(this, oCancel);
            if (oCancel.Cancel) return;
            object oValue = n.GetValue(c);
            if (c.ColumnEdit is RepositoryItemCheckEdit oCheck)
            {
                // A check cell toggles at once.
                CommitValue(n, c, oCheck.IsChecked(oValue) ? oCheck.ValueUnchecked : oCheck.ValueChecked);
                return;
            }
            oEditor = (c.ColumnEdit ?? new RepositoryItemTextEdit()).CreateEditor();
            oEditNode = n; oEditColumn = c;
            oEditor.LoadValue(oValue);
            Rectangle r = oGrid.GetCellDisplayRectangle(iCol, iRow, false);
            if (iCol == TreeColumnIndex) { int x = TextOffset(n); r.X += x; r.Width = Math.Max(20, r.Width - x); }
            oEditor.Bounds = r;
            oEditor.KeyDown += Editor_KeyDown;
            oEditor.KeyPress += Editor_KeyPress;
            oEditor.Leave += Editor_Leave;
            oGrid.Controls.Add(oEditor);
            oEditor.Focus();
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && !(sender is MemoEdit)) { e.Handled = true; CloseEditor(true); oGrid.Focus(); }
            else if (e.KeyCode == Keys.Escape) { e.Handled = true; CloseEditor(false); oGrid.Focus(); }
        }

        private void Editor_KeyPress(object sender, KeyPressEventArgs e) { EditorKeyPress?.Invoke(this, e); }

        private void Editor_Leave(object sender, EventArgs e) { if (sender == oEditor) CloseEditor(true); }

        /// <summary>Writes the active editor's value (its typed text taken first) to the node; the editor stays open. False when refused.</summary>
        public bool PostEditor()
        {
            BaseEdit oEdit = oEditor;
            if (oEdit == null || bPosting) return true;
            bPosting = true;
            try
            {
                if (!oEdit.DoValidate()) return false;
                if (oEdit != oEditor) return true;
                object oOld = oEditNode.GetValue(oEditColumn), oNew = oEdit.EditValue;
                if (Equals(Convert.ToString(oOld), Convert.ToString(oNew))) return true;
                BaseContainerValidateEditorEventArgs v = new BaseContainerValidateEditorEventArgs(oNew);
                ValidatingEditor?.Invoke(this, v);
                if (v.Valid) { CommitValue(oEditNode, oEditColumn, v.Value); return true; }
                if (!string.IsNullOrEmpty(v.ErrorText)) MessageBox.Show(this, v.ErrorText, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { bPosting = false; }
        }

        /// <summary>Ends the editing of the focused node: posts the active editor.</summary>
        public void EndCurrentEdit()
        {
            PostEditor();
            if (oFocused?.Record is IEditableObject oEdit) oEdit.EndEdit();
        }

        /// <summary>Closes the editor without keeping its value.</summary>
        public void HideEditor() { CloseEditor(false); }

        /// <summary>Closes the active editor; with bPost its value is validated and stored.</summary>
        private bool CloseEditor(bool bPost)
        {
            BaseEdit oEdit = oEditor;
            if (oEdit == null) return true;
            bool bOk = true;
            try
            {
                if (bPost) bOk = PostEditor();
            }
            finally
            {
                if (oEditor == oEdit)
                {
                    oEditor = null;
                    oEdit.KeyDown -= Editor_KeyDown; oEdit.KeyPress -= Editor_KeyPress; oEdit.Leave -= Editor_Leave;
                    oGrid.Controls.Remove(oEdit);
                    if (IsHandleCreated) BeginInvoke((MethodInvoker)oEdit.Dispose); else oEdit.Dispose();
                    oEditNode = null; oEditColumn = null;
                }
            }
            return bOk;
        }

        /// <summary>Stores a value the user entered and raises CellValueChanged.</summary>
        private void CommitValue(TreeListNode oNode, TreeListColumn oColumn, object oValue)
        {
            oNode.SetValue(oColumn, oValue);
            bNodeModified = true;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(oColumn, oNode, oNode.GetValue(oColumn)));
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (oList is IBindingList o) o.ListChanged -= List_ListChanged;
                oToolTipController?.DetachControl(this);
                CustomizationForm?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
