// Stand-in for DevExpress.XtraTreeList (nodes, columns, options, event arguments): plain WinForms-based code,
// only what WorkBreakdown uses. The control itself is in TreeList.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    #region Options and appearance

    /// <summary>Display options of a TreeList.</summary>
    public class TreeListOptionsView
    {
        public bool ShowRoot { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowSummaryFooter { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
    }

    /// <summary>Behaviour options of a TreeList.</summary>
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AutoChangeParent { get; set; } = true;
        public bool AutoFocusNewNode { get; set; }
        public bool AutoMoveRowFocus { get; set; }
        public bool PopulateServiceColumns { get; set; }
        public bool KeepSelectedOnClick { get; set; } = true;
        public bool ImmediateEditor { get; set; } = true;
        public bool DragNodes { get; set; }
        public bool EnableFiltering { get; set; }
    }

    /// <summary>Selection options of a TreeList.</summary>
    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool UseIndicatorForSelection { get; set; }
        public bool InvertSelection { get; set; }
    }

    /// <summary>Context-menu options of a TreeList.</summary>
    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    /// <summary>Appearances of the parts of a TreeList.</summary>
    public class TreeListAppearanceCollection
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    #endregion

    #region Hit information

    /// <summary>Part of a TreeList a point lies on.</summary>
    public enum HitInfoType { None, Empty, Cell, Button, Column, RowIndicator, Row }

    /// <summary>What lies under a point of a TreeList.</summary>
    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public Point MousePoint { get; internal set; }
    }

    /// <summary>Selected nodes of a TreeList, in the order they were selected.</summary>
    public class TreeListMultiSelection : TreeListNodes
    {
        internal TreeListMultiSelection(TreeList oTree) : base(oTree, null) { }

        /// <summary>Clears the selection.</summary>
        public override void Clear() { TreeList.SetSelection(new List<TreeListNode>()); }

        /// <summary>Adds a node to the selection.</summary>
        public new void Add(TreeListNode oNode)
        {
            if (oNode == null || Contains(oNode)) return;
            List<TreeListNode> lst = new List<TreeListNode>(this);
            if (!TreeList.OptionsSelection.MultiSelect) lst.Clear();
            lst.Add(oNode);
            TreeList.SetSelection(lst);
        }

        /// <summary>Removes a node from the selection.</summary>
        public new void Remove(TreeListNode oNode)
        {
            List<TreeListNode> lst = new List<TreeListNode>(this);
            if (lst.Remove(oNode)) TreeList.SetSelection(lst);
        }

        /// <summary>Selects exactly the given nodes.</summary>
        public void Set(IEnumerable<TreeListNode> oNodes) { TreeList.SetSelection(new List<TreeListNode>(oNodes)); }
    }

    #endregion

    #region Event arguments and delegates

    /// <summary>Arguments naming a node.</summary>
    public class NodeEventArgs : EventArgs
    {
        public TreeListNode Node { get; }
        public NodeEventArgs(TreeListNode oNode) { Node = oNode; }
    }

    /// <summary>Arguments of FocusedNodeChanged: the node that lost and the one that got the focus.</summary>
    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public TreeListNode OldNode { get; }
        public FocusedNodeChangedEventArgs(TreeListNode oOldNode, TreeListNode oNode) : base(oNode) { OldNode = oOldNode; }
    }

    /// <summary>Arguments naming a cell (node and column).</summary>
    public class CellEventArgs : NodeEventArgs
    {
        public TreeListColumn Column { get; }
        public CellEventArgs(TreeListColumn oColumn, TreeListNode oNode) : base(oNode) { Column = oColumn; }
    }

    /// <summary>Arguments of CellValueChanged: the cell and its new value.</summary>
    public class CellValueChangedEventArgs : CellEventArgs
    {
        public object Value { get; }
        /// <summary>Id of the node (its index in the data source).</summary>
        public int RowHandle { get { return Node == null ? -1 : Node.Id; } }
        public CellValueChangedEventArgs(TreeListColumn oColumn, TreeListNode oNode, object oValue) : base(oColumn, oNode) { Value = oValue; }
    }

    /// <summary>Arguments of BeforeExpand: the handler may forbid it.</summary>
    public class BeforeExpandEventArgs : NodeEventArgs
    {
        public bool CanExpand { get; set; } = true;
        public BeforeExpandEventArgs(TreeListNode oNode) : base(oNode) { }
    }

    /// <summary>Arguments of BeforeCollapse: the handler may forbid it.</summary>
    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public bool CanCollapse { get; set; } = true;
        public BeforeCollapseEventArgs(TreeListNode oNode) : base(oNode) { }
    }

    /// <summary>Arguments of NodeCellStyle: the handler changes the appearance a cell is drawn with.</summary>
    public class GetCustomNodeCellStyleEventArgs : CellEventArgs
    {
        public AppearanceObject Appearance { get; }
        public GetCustomNodeCellStyleEventArgs(TreeListColumn oColumn, TreeListNode oNode, AppearanceObject oAppearance) : base(oColumn, oNode) { Appearance = oAppearance; }
    }

    /// <summary>Arguments of ValidateNode: the handler clears Valid to keep the focus on the node.</summary>
    public class ValidateNodeEventArgs : NodeEventArgs
    {
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; } = "";
        public ValidateNodeEventArgs(TreeListNode oNode) : base(oNode) { }
    }

    /// <summary>Arguments of InvalidNodeException: how a node that failed validation is handled.</summary>
    public class InvalidNodeExceptionEventArgs : NodeEventArgs
    {
        public string ErrorText { get; set; }
        public string WindowCaption { get; set; } = "";
        public DevExpress.XtraEditors.Controls.ExceptionMode ExceptionMode { get; set; } = DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError;
        public InvalidNodeExceptionEventArgs(TreeListNode oNode, string sErrorText) : base(oNode) { ErrorText = sErrorText; }
    }

    /// <summary>Arguments of FocusedColumnChanged.</summary>
    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public TreeListColumn Column { get; }
        public TreeListColumn OldColumn { get; }
        public FocusedColumnChangedEventArgs(TreeListColumn oOld, TreeListColumn oColumn) { OldColumn = oOld; Column = oColumn; }
    }

    /// <summary>Arguments of DragObjectDrop: the column the user moved or hid.</summary>
    public class DragObjectDropEventArgs : EventArgs
    {
        public object DragObject { get; }
        public DragObjectDropEventArgs(object oDragObject) { DragObject = oDragObject; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
    public delegate void ValidateNodeEventHandler(object sender, ValidateNodeEventArgs e);
    public delegate void InvalidNodeExceptionEventHandler(object sender, InvalidNodeExceptionEventArgs e);
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
    public delegate void DragObjectDropEventHandler(object sender, DragObjectDropEventArgs e);

    #endregion

    #region Customization form

    /// <summary>Small window listing the hidden columns that may be shown (ShowInCustomizationForm); double-click shows one.</summary>
    public class TreeListCustomizationForm : Form
    {
        private readonly TreeList oTree;

        /// <summary>The list of hidden columns.</summary>
        public ListBox ActiveListBox { get; } = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Caption" };

        internal TreeListCustomizationForm(TreeList oTreeList)
        {
            oTree = oTreeList;
            Text = "Customization";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Size = new Size(200, 260);
            Controls.Add(ActiveListBox);
            ActiveListBox.MouseDoubleClick += (s, e) =>
            {
                TreeListColumn oColumn = ActiveListBox.SelectedItem as TreeListColumn;
                if (oColumn == null) return;
                oColumn.Visible = true;
                RefreshList();
                oTree.RaiseDragObjectDrop(oColumn);
            };
            RefreshList();
        }

        /// <summary>Lists the hidden columns again.</summary>
        public void RefreshList()
        {
            ActiveListBox.Items.Clear();
            foreach (TreeListColumn oColumn in oTree.Columns)
            {
                if (!oColumn.Visible && oColumn.OptionsColumn.ShowInCustomizationForm) ActiveListBox.Items.Add(oColumn);
            }
        }
    }

    #endregion
}

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>Column options of a TreeList column.</summary>
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
    }

    /// <summary>Column of a TreeList: the data field it shows, its caption, place, width, format and editor.</summary>
    public class TreeListColumn
    {
        #region Fields

        private string sCaption, sFieldName = "";
        private int iVisibleIndex = -1, iWidth = 75, iSortIndex = -1;
        private SortOrder eSortOrder = SortOrder.None;
        private DevExpress.XtraEditors.Repository.RepositoryItem oColumnEdit;

        #endregion

        /// <summary>The TreeList the column belongs to.</summary>
        public TreeList TreeList { get; internal set; }
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int MinWidth { get; set; } = 20;
        public FormatInfo Format { get; } = new FormatInfo();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }

        /// <summary>Data field shown; an unknown field keeps its values in the nodes.</summary>
        public string FieldName { get { return sFieldName; } set { sFieldName = value ?? ""; Changed(); } }
        public string Caption { get { return string.IsNullOrEmpty(sCaption) ? sFieldName : sCaption; } set { sCaption = value; Changed(); } }
        public int Width { get { return iWidth; } set { iWidth = Math.Max(MinWidth, value); Changed(); } }
        public int SortIndex { get { return iSortIndex; } set { iSortIndex = value; if (value >= 0 && eSortOrder == SortOrder.None) eSortOrder = SortOrder.Ascending; TreeList?.OnSortChanged(); } }
        public SortOrder SortOrder { get { return eSortOrder; } set { eSortOrder = value; if (value == SortOrder.None) iSortIndex = -1; else if (iSortIndex < 0) iSortIndex = TreeList == null ? 0 : TreeList.NextSortIndex(); TreeList?.OnSortChanged(); } }
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get { return oColumnEdit; } set { if (oColumnEdit == value) return; oColumnEdit = value; Changed(); } }

        internal int VisibleIndexValue { set { iVisibleIndex = value; } }

        /// <summary>Position among the shown columns; -1 hides the column.</summary>
        public int VisibleIndex { get { return iVisibleIndex; } set { iVisibleIndex = value < 0 ? -1 : value; Changed(); } }

        /// <summary>Whether the column is shown (VisibleIndex >= 0); showing puts it last.</summary>
        public bool Visible
        {
            get { return iVisibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                iVisibleIndex = value ? (TreeList == null ? 0 : TreeList.VisibleColumnCount) : -1;
                Changed();
            }
        }

        /// <summary>Index of the column in the TreeList's column collection.</summary>
        public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }

        /// <summary>Sizes the column to its widest text.</summary>
        public void BestFit() { TreeList?.BestFitColumn(this); }

        private void Changed() { TreeList?.OnColumnsChanged(); }

        public override string ToString() { return Caption; }
    }

    /// <summary>Columns of a TreeList, found by index, field name or name.</summary>
    public class TreeListColumnCollection : CollectionBase
    {
        private readonly TreeList oTree;
        internal TreeListColumnCollection(TreeList oTreeList) { oTree = oTreeList; }

        public TreeListColumn this[int i] { get { return (TreeListColumn)List[i]; } }

        /// <summary>The column with this field name (or, failing that, this name); null if none.</summary>
        public TreeListColumn this[string sFieldName]
        {
            get
            {
                foreach (TreeListColumn o in List) if (string.Equals(o.FieldName, sFieldName, StringComparison.OrdinalIgnoreCase)) return o;
                return ColumnByName(sFieldName);
            }
        }

        public TreeListColumn ColumnByName(string sName)
        {
            foreach (TreeListColumn o in List) if (o.Name == sName) return o;
            return null;
        }

        public TreeListColumn ColumnByFieldName(string sFieldName)
        {
            foreach (TreeListColumn o in List) if (string.Equals(o.FieldName, sFieldName, StringComparison.OrdinalIgnoreCase)) return o;
            return null;
        }

        public int Add(TreeListColumn oColumn) { return List.Add(oColumn); }
        public void AddRange(TreeListColumn[] oColumns) { foreach (TreeListColumn o in oColumns) List.Add(o); }
        public void Remove(TreeListColumn oColumn) { if (List.Contains(oColumn)) List.Remove(oColumn); }
        public int IndexOf(TreeListColumn oColumn) { return List.IndexOf(oColumn); }
        public bool Contains(TreeListColumn oColumn) { return List.Contains(oColumn); }

        /// <summary>Adds a shown column for a data field.</summary>
        public TreeListColumn AddField(string sFieldName)
        {
            TreeListColumn o = new TreeListColumn { FieldName = sFieldName, Name = sFieldName };
            List.Add(o);
            o.Visible = true;
            return o;
        }

        protected override void OnInsertComplete(int index, object value) { ((TreeListColumn)value).TreeList = oTree; oTree.OnColumnsChanged(); }
        protected override void OnRemoveComplete(int index, object value) { ((TreeListColumn)value).TreeList = null; oTree.OnColumnsChanged(); }
        protected override void OnClearComplete() { oTree.OnColumnsChanged(); }
    }
}

namespace DevExpress.XtraTreeList.Data
{
    /// <summary>Value type of a column whose field is not in the data source.</summary>
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraTreeList.Nodes
{
    using DevExpress.XtraTreeList.Data;

    /// <summary>
    /// One node of a TreeList: a record of the data source (Id = its index there), its parent and children,
    /// and the values of unbound columns.
    /// </summary>
    public class TreeListNode
    {
        #region Fields

        private bool bExpanded;
        private Dictionary<string, object> dicUnbound;

        #endregion

        internal TreeListNode(TreeList oTree, int iId, object oRecord, TreeListNode oParent)
        {
            TreeList = oTree; Id = iId; Record = oRecord; ParentNode = oParent;
            Nodes = new TreeListNodes(oTree, this);
        }

        /// <summary>The data record (a DataRowView for DataTable/DataView sources).</summary>
        internal object Record { get; }
        internal string Key { get; set; }
        internal string ParentKey { get; set; }

        public int Id { get; }
        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; }
        public object Tag { get; set; }
        public bool Checked { get; set; }
        public bool HasChildren { get { return Nodes.Count > 0; } }
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

        /// <summary>Collection that holds this node (its parent's children or the roots).</summary>
        public TreeListNodes Owner { get { return ParentNode == null ? TreeList.Nodes : ParentNode.Nodes; } }

        public TreeListNode NextNode { get { int i = Owner.IndexOf(this); return i >= 0 && i + 1 < Owner.Count ? Owner[i + 1] : null; } }
        public TreeListNode PrevNode { get { int i = Owner.IndexOf(this); return i > 0 ? Owner[i - 1] : null; } }
        public TreeListNode FirstNode { get { return Nodes.FirstNode; } }
        public TreeListNode LastNode { get { return Nodes.LastNode; } }

        /// <summary>Whether the children are shown.</summary>
        public bool Expanded { get { return bExpanded; } set { TreeList.SetExpanded(this, value); } }
        internal bool ExpandedState { get { return bExpanded; } set { bExpanded = value; } }

        /// <summary>Whether the node is in the TreeList's selection.</summary>
        public bool Selected
        {
            get { return TreeList.Selection.Contains(this); }
            set { if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); }
        }

        /// <summary>Value of a cell: the column may be a TreeListColumn, a field name or a column index.</summary>
        public object this[object oColumn] { get { return GetValue(oColumn); } set { SetValue(oColumn, value); } }

        /// <summary>Value of a cell: the column may be a TreeListColumn, a field name or a column index.</summary>
        public object GetValue(object oColumn)
        {
            string sField = TreeList.FieldOf(oColumn);
            if (sField == null) return null;
            PropertyDescriptor oProp = TreeList.IsUnbound(sField) ? null : TreeList.PropertyOf(sField);
            if (oProp != null && Record != null) return oProp.GetValue(Record);
            object oValue = null;
            if (dicUnbound != null) dicUnbound.TryGetValue(sField, out oValue);
            return oValue;
        }

        /// <summary>Stores a cell value in the record (or, for an unbound column, in the node) and shows it.</summary>
        public void SetValue(object oColumn, object oValue)
        {
            string sField = TreeList.FieldOf(oColumn);
            if (sField == null) return;
            PropertyDescriptor oProp = TreeList.IsUnbound(sField) ? null : TreeList.PropertyOf(sField);
            if (oProp != null && Record != null)
            {
                object oConverted = ConvertTo(oValue, oProp.PropertyType);
                if (Record is System.Data.DataRowView oView) oView.Row[oProp.Name] = oConverted ?? DBNull.Value;
                else oProp.SetValue(Record, oConverted);
            }
            else
            {
                if (dicUnbound == null) dicUnbound = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                dicUnbound[sField] = oValue;
            }
            TreeList.InvalidateNode(this);
        }

        /// <summary>Text the cell shows (through the column's editor or format).</summary>
        public string GetDisplayText(object oColumn)
        {
            TreeListColumn oCol = oColumn as TreeListColumn ?? TreeList.ColumnOf(oColumn);
            object oValue = GetValue(oColumn);
            return oCol == null ? Convert.ToString(oValue) : TreeList.GetDisplayText(oCol, oValue);
        }

        /// <summary>Expands the node and all nodes below it.</summary>
        public void ExpandAll() { TreeList.SetExpandedDeep(this, true); }

        /// <summary>Collapses the node and all nodes below it.</summary>
        public void CollapseAll() { TreeList.SetExpandedDeep(this, false); }

        /// <summary>Whether oNode lies below this node.</summary>
        public bool HasAsParent(TreeListNode oNode)
        {
            for (TreeListNode o = ParentNode; o != null; o = o.ParentNode) if (o == oNode) return true;
            return false;
        }

        internal static object ConvertTo(object oValue, Type oType)
        {
            if (oValue == null || oValue is DBNull) return null;
            Type oTarget = Nullable.GetUnderlyingType(oType) ?? oType;
            if (oTarget == typeof(object) || oTarget.IsInstanceOfType(oValue)) return oValue;
            if (oValue is string s && s.Trim().Length == 0 && oTarget != typeof(string)) return null;
            try { return Convert.ChangeType(oValue, oTarget); }
            catch (Exception) { return oValue; }
        }
    }

    /// <summary>Child nodes of a node, or the root nodes of a TreeList.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>, IEnumerable
    {
        internal readonly List<TreeListNode> lstNodes = new List<TreeListNode>();

        internal TreeListNodes(TreeList oTree, TreeListNode oParent) { TreeList = oTree; ParentNode = oParent; }

        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public int Count { get { return lstNodes.Count; } }
        public TreeListNode this[int i] { get { return lstNodes[i]; } }
        public TreeListNode FirstNode { get { return lstNodes.Count > 0 ? lstNodes[0] : null; } }
        public TreeListNode LastNode { get { return lstNodes.Count > 0 ? lstNodes[lstNodes.Count - 1] : null; } }
        public int IndexOf(TreeListNode oNode) { return lstNodes.IndexOf(oNode); }
        public bool Contains(TreeListNode oNode) { return lstNodes.Contains(oNode); }

        /// <summary>Removes the nodes (the data source keeps its records).</summary>
        public virtual void Clear()
        {
            if (ParentNode == null) TreeList.ClearNodes();
            else { lstNodes.Clear(); TreeList.RefreshView(); }
        }

        public IEnumerator<TreeListNode> GetEnumerator() { return new List<TreeListNode>(lstNodes).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>Action run on each node by TreeListNodesIterator.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);

        /// <summary>Whether the iterator goes into the children of a node.</summary>
        public virtual bool NeedsVisitChildren(TreeListNode node) { return true; }
    }

    /// <summary>Runs an operation on every node of a TreeList, parents before children.</summary>
    public class TreeListNodesIterator
    {
        private readonly TreeList oTree;
        public TreeListNodesIterator(TreeList oTreeList) { oTree = oTreeList; }

        public void DoOperation(TreeListOperation oOperation) { DoOperation(oTree.Nodes, oOperation); }

        public void DoOperation(TreeListNodes oNodes, TreeListOperation oOperation)
        {
            foreach (TreeListNode oNode in oNodes)
            {
                oOperation.Execute(oNode);
                if (oOperation.NeedsVisitChildren(oNode)) DoOperation(oNode.Nodes, oOperation);
            }
        }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>Identifies the cell a tooltip belongs to.</summary>
    public class TreeListCellToolTipInfo
    {
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public object Object { get; }
        public TreeListCellToolTipInfo(TreeListNode oNode, TreeListColumn oColumn, object oObject) { Node = oNode; Column = oColumn; Object = oObject; }
        public override bool Equals(object obj) { return obj is TreeListCellToolTipInfo o && o.Node == Node && o.Column == Column; }
        public override int GetHashCode() { return (Node?.GetHashCode() ?? 0) ^ (Column?.GetHashCode() ?? 0); }
    }

    /// <summary>The shown columns of a TreeList, in display order.</summary>
    public class VisibleColumnsList : List<TreeListColumn>
    {
        public VisibleColumnsList() { }
        public VisibleColumnsList(IEnumerable<TreeListColumn> oColumns) : base(oColumns) { }
    }
}
