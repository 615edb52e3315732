// Stand-in for DevExpress.XtraBars (bar items, item links, popup menus, bar manager): each link of an item is shown as a
// WinForms ToolStrip item (button, split/drop-down button, label, hosted editor or menu item) that raises ItemClick with
// the item. Plain WinForms-based code, only what WorkBreakdown uses; the ribbon is in Ribbon.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    #region Enums, arguments and delegates

    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    /// <summary>Arguments of ItemClick, ItemPress and DownChanged: the item and the link used.</summary>
    public class ItemClickEventArgs : EventArgs
    {
        public BarItem Item { get; }
        public BarItemLink Link { get; }
        public ItemClickEventArgs(BarItem oItem, BarItemLink oLink) { Item = oItem; Link = oLink; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    #endregion

    #region Items

    /// <summary>
    /// A command of bars, ribbons and popup menus. Each link that shows the item creates a ToolStrip item (a view);
    /// changing Caption, images, Enabled or Visibility updates every view.
    /// </summary>
    [ToolboxItem(false)]
    public class BarItem : Component
    {
        #region Fields

        private readonly List<ToolStripItem> lstViews = new List<ToolStripItem>();
        private string sCaption = "", sHint = "";
        private Image oGlyph, oLargeGlyph;
        private int iImageIndex = -1, iLargeImageIndex = -1;
        private bool bEnabled = true;
        private BarItemVisibility eVisibility = BarItemVisibility.Always;

        #endregion

        #region Properties

        public string Name { get; set; } = "";
        public int Id { get; set; }
        public object Tag { get; set; }
        public RibbonItemStyles RibbonStyle { get; set; } = RibbonItemStyles.All;
        public Keys ItemShortcut { get; set; }
        /// <summary>Ribbon or manager the item belongs to (sender of its events, source of image lists).</summary>
        public RibbonControl Ribbon { get; set; }
        public BarManager Manager { get; set; }
        public string Caption { get { return sCaption; } set { sCaption = value ?? ""; UpdateViews(); } }
        public string Hint { get { return sHint; } set { sHint = value ?? ""; UpdateViews(); } }
        public Image Glyph { get { return oGlyph; } set { oGlyph = value; UpdateViews(); } }
        public Image LargeGlyph { get { return oLargeGlyph; } set { oLargeGlyph = value; UpdateViews(); } }
        public int ImageIndex { get { return iImageIndex; } set { iImageIndex = value; UpdateViews(); } }
        public int LargeImageIndex { get { return iLargeImageIndex; } set { iLargeImageIndex = value; UpdateViews(); } }
        public bool Enabled { get { return bEnabled; } set { bEnabled = value; UpdateViews(); } }
        public BarItemVisibility Visibility { get { return eVisibility; } set { eVisibility = value; UpdateViews(); } }

        /// <summary>The links that show this item (in every collection it was added to).</summary>
        public List<BarItemLink> Links { get; } = new List<BarItemLink>();

        #endregion

        #region Events

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;

        /// <summary>Runs the item's command as if the user clicked it.</summary>
        public void PerformClick() { OnClick(null); }

        internal virtual void OnClick(BarItemLink oLink)
        {
            if (!bEnabled) return;
            ItemClickEventArgs e = new ItemClickEventArgs(this, oLink);
            ItemPress?.Invoke(Sender, e);
            ItemClick?.Invoke(Sender, e);
        }

        internal object Sender { get { return (object)Ribbon ?? (object)Manager ?? this; } }

        #endregion

        #region Views

        /// <summary>Creates the ToolStrip item that shows a link (bMenu: inside a drop-down menu).</summary>
        internal virtual ToolStripItem CreateView(BarItemLink oLink, bool bMenu)
        {
            ToolStripItem o = bMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            return RegisterView(o, oLink, true);
        }

        internal ToolStripItem RegisterView(ToolStripItem o, BarItemLink oLink, bool bClick)
        {
            o.Tag = oLink;
            lstViews.Add(o);
            o.Disposed += (s, e) => lstViews.Remove(o);
            if (bClick) o.Click += (s, e) => OnClick(oLink);
            o.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left && this is BarEditItem) ItemPress?.Invoke(Sender, new ItemClickEventArgs(this, oLink)); };
            ApplyView(o);
            return o;
        }

        /// <summary>Text shown for the item: its caption, else its name.</summary>
        internal string DisplayText { get { return sCaption.Length > 0 ? sCaption : Name; } }

        internal bool IsShown { get { return eVisibility != BarItemVisibility.Never && eVisibility != BarItemVisibility.OnlyInCustomizing; } }

        /// <summary>Picks the image: large glyph for large ribbon buttons, else the glyph, else the ribbon's image lists.</summary>
        internal Image ViewImage(bool bLarge)
        {
            if (bLarge && oLargeGlyph != null) return oLargeGlyph;
            if (oGlyph != null) return oGlyph;
            if (bLarge && oLargeGlyph == null && iLargeImageIndex >= 0 && Ribbon?.LargeImages is ImageList oLarge && iLargeImageIndex < oLarge.Images.Count) return oLarge.Images[iLargeImageIndex];
            if (iImageIndex >= 0 && Ribbon?.Images is ImageList oSmall && iImageIndex < oSmall.Images.Count) return oSmall.Images[iImageIndex];
            return oLargeGlyph;
        }

        internal virtual void ApplyView(ToolStripItem o)
        {
            BarItemLink oLink = o.Tag as BarItemLink;
            bool bMenu = o is ToolStripMenuItem;
            bool bLarge = !bMenu && (RibbonStyle & RibbonItemStyles.Large) != 0;
            o.Text = DisplayText;
            o.ToolTipText = sHint.Length > 0 ? sHint : DisplayText;
            o.Image = ViewImage(bLarge);
            o.ImageScaling = ToolStripItemImageScaling.None;
            o.TextImageRelation = bLarge ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            o.DisplayStyle = o.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            o.Enabled = bEnabled;
            o.Visible = IsShown && (oLink == null || oLink.Visible);
        }

        internal void UpdateViews() { foreach (ToolStripItem o in lstViews.ToArray()) ApplyView(o); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (ToolStripItem o in lstViews.ToArray()) o.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }

    /// <summary>A button: plain, check (Down) or with a drop-down (DropDownControl).</summary>
    public class BarButtonItem : BarItem
    {
        private bool bDown;

        public BarButtonStyle ButtonStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
        /// <summary>Popup menu or gallery shown by the drop-down part.</summary>
        public PopupMenu DropDownControl { get; set; }

        /// <summary>Pressed state of a check button; changing it raises DownChanged.</summary>
        public bool Down
        {
            get { return bDown; }
            set
            {
                if (bDown == value) return;
                bDown = value;
                UpdateViews();
                DownChanged?.Invoke(Sender, new ItemClickEventArgs(this, null));
            }
        }

        public event ItemClickEventHandler DownChanged;

        internal override void OnClick(BarItemLink oLink)
        {
            if (!Enabled) return;
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown) Down = !Down;
            base.OnClick(oLink);
        }

        internal override ToolStripItem CreateView(BarItemLink oLink, bool bMenu)
        {
            bool bDrop = (ButtonStyle == BarButtonStyle.DropDown || ButtonStyle == BarButtonStyle.CheckDropDown) && DropDownControl != null;
            if (!bDrop) return base.CreateView(oLink, bMenu);
            ToolStripDropDownItem o;
            if (bMenu) o = new ToolStripMenuItem();
            else if (ActAsDropDown) o = new ToolStripDropDownButton();
            else
            {
                ToolStripSplitButton oSplit = new ToolStripSplitButton();
                oSplit.ButtonClick += (s, e) => OnClick(oLink);
                o = oSplit;
            }
            PopupMenu oPopup = DropDownControl;
            oPopup.FillItems(o.DropDownItems);
            o.DropDownOpening += (s, e) => oPopup.FillItems(o.DropDownItems);
            return RegisterView(o, oLink, false);
        }

        internal override void ApplyView(ToolStripItem o)
        {
            base.ApplyView(o);
            if (o is ToolStripButton b) b.Checked = bDown;
            else if (o is ToolStripMenuItem m && !m.HasDropDownItems) m.Checked = bDown;
        }
    }

    /// <summary>A sub-menu: its links open as a drop-down.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem() { LinksPersistInfo = new LinksInfo(this); ItemLinks = new BarItemLinkCollection(null); }

        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }

        public BarItemLink AddItem(BarItem oItem) { return ItemLinks.Add(oItem); }

        internal override ToolStripItem CreateView(BarItemLink oLink, bool bMenu)
        {
            ToolStripDropDownItem o = bMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            PopupMenu.Fill(ItemLinks, o.DropDownItems, true);
            o.DropDownOpening += (s, e) => PopupMenu.Fill(ItemLinks, o.DropDownItems, true);
            return RegisterView(o, oLink, false);
        }
    }

    /// <summary>Designer list of a sub-menu's links; adding to it adds to ItemLinks.</summary>
    public class LinksInfo : List<LinkPersistInfo>
    {
        private readonly BarSubItem oOwner;
        internal LinksInfo(BarSubItem oSubItem) { oOwner = oSubItem; }

        public new void Add(LinkPersistInfo oInfo) { base.Add(oInfo); oOwner.ItemLinks.Add(oInfo.Item, oInfo.BeginGroup); }
        public new void AddRange(IEnumerable<LinkPersistInfo> oInfos) { foreach (LinkPersistInfo o in oInfos) Add(o); }
    }

    /// <summary>A link as the designer writes it: the item and whether a group begins with it.</summary>
    public class LinkPersistInfo
    {
        public BarItem Item { get; }
        public bool BeginGroup { get; }
        public LinkPersistInfo(BarItem oItem) : this(oItem, false) { }
        public LinkPersistInfo(BarItem oItem, bool bBeginGroup) { Item = oItem; BeginGroup = bBeginGroup; }
    }

    /// <summary>A text label.</summary>
    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        public bool ShowImageInToolbar { get; set; } = true;
        public bool AutoSize { get; set; } = true;

        internal override ToolStripItem CreateView(BarItemLink oLink, bool bMenu)
        {
            return RegisterView(new ToolStripLabel(), oLink, true);
        }

        internal override void ApplyView(ToolStripItem o)
        {
            base.ApplyView(o);
            if (!ShowImageInToolbar) { o.Image = null; o.DisplayStyle = ToolStripItemDisplayStyle.Text; }
        }
    }

    /// <summary>An item that hosts the editor of its repository item (Edit); EditValue follows the editor.</summary>
    public class BarEditItem : BarItem
    {
        private object oEditValue;
        private bool bSetting;

        public RepositoryItem Edit { get; set; }
        public int EditHeight { get; set; } = -1;
        public int Width { get; set; } = 100;
        public int EditWidth { get { return Width; } set { Width = value; } }

        public event EventHandler EditValueChanged;

        /// <summary>Value shown by every editor of the item.</summary>
        public object EditValue
        {
            get { return oEditValue; }
            set
            {
                if (Equals(oEditValue, value)) return;
                oEditValue = value;
                if (!bSetting) UpdateViews();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override ToolStripItem CreateView(BarItemLink oLink, bool bMenu)
        {
            BaseEdit oEditor = (Edit ?? new RepositoryItemTextEdit()).CreateEditor();
            oEditor.Width = Width;
            if (EditHeight > 0) oEditor.Height = EditHeight;
            oEditor.EditValue = oEditValue;
            oEditor.EditValueChanged += (s, e) =>
            {
                bSetting = true;
                try { EditValue = oEditor.EditValue; }
                finally { bSetting = false; }
            };
            ToolStripControlHost o = new ToolStripControlHost(oEditor) { AutoSize = false, Size = oEditor.Size };
            return RegisterView(o, oLink, false);
        }

        internal override void ApplyView(ToolStripItem o)
        {
            o.Enabled = Enabled;
            o.Visible = IsShown && (!(o.Tag is BarItemLink l) || l.Visible);
            o.ToolTipText = Hint;
            if (o is ToolStripControlHost h && h.Control is BaseEdit e && !Equals(e.EditValue, oEditValue)) e.EditValue = oEditValue;
        }
    }

    #endregion

    #region Links and collections

    /// <summary>One appearance of an item in a ribbon group, toolbar or menu.</summary>
    public class BarItemLink
    {
        private bool bVisible = true;

        internal BarItemLink(BarItem oItem, bool bBeginGroup) { Item = oItem; BeginGroup = bBeginGroup; }

        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public bool Visible { get { return bVisible; } set { bVisible = value; Item.UpdateViews(); } }
        public string Caption { get { return Item.Caption; } }
    }

    /// <summary>Links of a ribbon group, toolbar or menu; changes notify the owner.</summary>
    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> lstLinks = new List<BarItemLink>();
        private readonly Action oChanged;

        internal BarItemLinkCollection(Action oOnChanged) { oChanged = oOnChanged; }

        public int Count { get { return lstLinks.Count; } }
        public BarItemLink this[int i] { get { return lstLinks[i]; } }

        public BarItemLink Add(BarItem oItem) { return Add(oItem, false); }

        public BarItemLink Add(BarItem oItem, bool bBeginGroup)
        {
            BarItemLink o = new BarItemLink(oItem, bBeginGroup);
            lstLinks.Add(o);
            oItem.Links.Add(o);
            oChanged?.Invoke();
            return o;
        }

        public void AddRange(BarItem[] arrItems) { foreach (BarItem o in arrItems) Add(o); }

        public void Remove(BarItemLink oLink)
        {
            if (oLink != null && lstLinks.Remove(oLink)) { oLink.Item.Links.Remove(oLink); oChanged?.Invoke(); }
        }

        public void Clear()
        {
            foreach (BarItemLink o in lstLinks) o.Item.Links.Remove(o);
            lstLinks.Clear();
            oChanged?.Invoke();
        }

        public IEnumerator<BarItemLink> GetEnumerator() { return lstLinks.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The items of a bar manager or ribbon.</summary>
    public class BarItems : List<BarItem>
    {
        public BarItem this[string sName] { get { return Find(o => o.Name == sName); } }
    }

    /// <summary>Holds the bar items of a form (item ids and the form they belong to).</summary>
    public class BarManager : Component
    {
        public BarManager() { }
        public BarManager(IContainer oContainer) { oContainer?.Add(this); }
        public BarItems Items { get; } = new BarItems();
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
    }

    #endregion

    #region Popup menu

    /// <summary>A menu of item links, shown as the drop-down of a button or as a context menu (ShowPopup).</summary>
    [ToolboxItem(false)]
    public class PopupMenu : Component, ISupportInitialize
    {
        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() { }

        private ContextMenuStrip oMenu;

        public PopupMenu() { ItemLinks = new BarItemLinkCollection(null); }
        public PopupMenu(IContainer oContainer) : this() { oContainer?.Add(this); }

        public string Name { get; set; } = "";
        public BarItemLinkCollection ItemLinks { get; }
        public RibbonControl Ribbon { get; set; }
        public BarManager Manager { get; set; }

        public BarItemLink AddItem(BarItem oItem) { return ItemLinks.Add(oItem); }
        public void AddItems(BarItem[] arrItems) { ItemLinks.AddRange(arrItems); }

        /// <summary>Shows the menu at a screen point.</summary>
        public void ShowPopup(Point oScreenPoint)
        {
            if (oMenu == null) oMenu = new ContextMenuStrip();
            FillItems(oMenu.Items);
            oMenu.Show(oScreenPoint);
        }

        public void HidePopup() { oMenu?.Close(); }

        /// <summary>Puts the menu's entries into a drop-down (replacing what was there).</summary>
        internal virtual void FillItems(ToolStripItemCollection oItems) { Fill(ItemLinks, oItems, true); }

        /// <summary>Puts views of the links into a ToolStrip item collection; a separator comes before each group.</summary>
        internal static void Fill(IEnumerable<BarItemLink> oLinks, ToolStripItemCollection oItems, bool bMenu)
        {
            foreach (ToolStripItem o in oItems.Cast<ToolStripItem>().ToList()) o.Dispose();
            oItems.Clear();
            foreach (BarItemLink l in oLinks)
            {
                if (l.BeginGroup && oItems.Count > 0) oItems.Add(new ToolStripSeparator());
                oItems.Add(l.Item.CreateView(l, bMenu));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) oMenu?.Dispose();
            base.Dispose(disposing);
        }
    }

    #endregion
}
