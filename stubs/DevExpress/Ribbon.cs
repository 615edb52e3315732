// Stand-in for DevExpress.XtraBars.Ribbon (ribbon control, pages, groups, quick access toolbar, gallery drop-down):
// the ribbon is a control with ToolStrips for the quick access toolbar, the page tabs and the selected page's groups;
// each item link becomes a ToolStrip item raising ItemClick. Plain WinForms-based code, only what WorkBreakdown uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    #region Enums

    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013 }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum GallerySizeMode { None, Vertical, Both }

    #endregion

    #region Pages and groups

    /// <summary>A tab of the ribbon: its groups are shown when it is selected.</summary>
    public class RibbonPage
    {
        private string sText = "";
        private bool bVisible = true;

        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public RibbonPage(string sCaption) : this() { sText = sCaption ?? ""; }

        public RibbonControl Ribbon { get; internal set; }
        public RibbonPageGroupCollection Groups { get; }
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public string Text { get { return sText; } set { sText = value ?? ""; Ribbon?.RebuildView(); } }
        public bool Visible { get { return bVisible; } set { bVisible = value; Ribbon?.RebuildView(); } }
        public override string ToString() { return sText.Length > 0 ? sText : Name; }
    }

    /// <summary>The groups of a page.</summary>
    public class RibbonPageGroupCollection : List<RibbonPageGroup>
    {
        private readonly RibbonPage oPage;
        internal RibbonPageGroupCollection(RibbonPage oOwner) { oPage = oOwner; }
        public new void Add(RibbonPageGroup oGroup) { base.Add(oGroup); oGroup.Page = oPage; oPage.Ribbon?.RebuildView(); }
        public void AddRange(RibbonPageGroup[] arrGroups) { foreach (RibbonPageGroup o in arrGroups) Add(o); }
    }

    /// <summary>A group of item links on a page.</summary>
    public class RibbonPageGroup
    {
        private string sText = "";
        private bool bVisible = true;

        public RibbonPageGroup() { ItemLinks = new BarItemLinkCollection(() => Page?.Ribbon?.RebuildView()); }
        public RibbonPageGroup(string sCaption) : this() { sText = sCaption ?? ""; }

        public RibbonPage Page { get; internal set; }
        public BarItemLinkCollection ItemLinks { get; }
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        /// <summary>
        /// AllowMinimize, AllowTextClipping, ShowCaptionButton and Glyph are only stored here, and
        /// Text is never drawn: BuildView merges the visible groups' links into one ToolStrip,
        /// marking each group start with a separator. DevExpress draws each group as a separate box
        /// with its caption.
        /// </summary>
        public bool AllowMinimize { get; set; } = true;
        public bool AllowTextClipping { get; set; } = true;
        public bool ShowCaptionButton { get; set; } = true;
        public Image Glyph { get; set; }
        public string Text { get { return sText; } set { sText = value ?? ""; } }
        public bool Visible { get { return bVisible; } set { bVisible = value; Page?.Ribbon?.RebuildView(); } }
    }

    /// <summary>The pages of a ribbon.</summary>
    public class RibbonPageCollection : List<RibbonPage>
    {
        private readonly RibbonControl oRibbon;
        internal RibbonPageCollection(RibbonControl oOwner) { oRibbon = oOwner; }
        public new void Add(RibbonPage oPage) { base.Add(oPage); oPage.Ribbon = oRibbon; oRibbon.RebuildView(); }
        public void AddRange(RibbonPage[] arrPages) { foreach (RibbonPage o in arrPages) Add(o); }
        public RibbonPage this[string sText] { get { return Find(o => o.Text == sText || o.Name == sText); } }
    }

    /// <summary>Items of a ribbon; adding one makes the ribbon its owner.</summary>
    public class RibbonBarItems : BarItems
    {
        private readonly RibbonControl oRibbon;
        internal RibbonBarItems(RibbonControl oOwner) { oRibbon = oOwner; }
        public new void Add(BarItem oItem) { if (oItem == null) return; base.Add(oItem); oItem.Ribbon = oRibbon; }
        public void AddRange(BarItem[] arrItems) { foreach (BarItem o in arrItems) Add(o); }
    }

    /// <summary>The quick access toolbar: links shown above or below the ribbon.</summary>
    public class RibbonQuickAccessToolbar
    {
        private readonly RibbonControl oRibbon;

        internal RibbonQuickAccessToolbar(RibbonControl oOwner)
        {
            oRibbon = oOwner;
            ItemLinks = new BarItemLinkCollection(() => oRibbon.RebuildView());
        }

        public BarItemLinkCollection ItemLinks { get; }

        /// <summary>Writes the names of the toolbar's items (and group starts) to an XML file.</summary>
        public void SaveLayoutToXml(string sPath)
        {
            XmlDocument oDoc = new XmlDocument();
            XmlElement oRoot = oDoc.CreateElement("QuickAccessToolbar");
            oDoc.AppendChild(oRoot);
            foreach (BarItemLink l in ItemLinks)
            {
                XmlElement x = oDoc.CreateElement("Link");
                x.SetAttribute("Item", l.Item.Name);
                x.SetAttribute("BeginGroup", l.BeginGroup ? "1" : "0");
                oRoot.AppendChild(x);
            }
            oDoc.Save(sPath);
        }

        /// <summary>Shows the items named in a file written by SaveLayoutToXml (items of the ribbon only).</summary>
        public void RestoreLayoutFromXml(string sPath)
        {
            XmlDocument oDoc = new XmlDocument();
            oDoc.Load(sPath);
            List<BarItemLink> lstOld = ItemLinks.ToList();
            foreach (BarItemLink l in lstOld) ItemLinks.Remove(l);
            foreach (XmlElement x in oDoc.DocumentElement.SelectNodes("Link"))
            {
                string sName = x.GetAttribute("Item");
                BarItem oItem = oRibbon.Items.FirstOrDefault(o => o.Name == sName) ?? lstOld.Select(l => l.Item).FirstOrDefault(o => o.Name == sName);
                if (oItem != null) ItemLinks.Add(oItem, x.GetAttribute("BeginGroup") == "1");
            }
        }
    }

    #endregion

    #region Ribbon control

    /// <summary>
    /// Ribbon: quick access toolbar, a strip of page tabs (with the page header links at the right) and the selected
    /// page's groups as ToolStrip items; Minimized hides the groups until a tab is clicked.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        #region Fields

        private readonly ToolStrip tsQuick = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = false };
        private readonly ToolStrip tsTabs = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = false };
        private readonly ToolStrip tsContent = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = false, LayoutStyle = ToolStripLayoutStyle.Flow };
        private RibbonPage oSelectedPage;
        private bool bInit, bMinimized, bRebuildPending, bQuickShown, bContentShown;
        private RibbonQuickAccessToolbarLocation eToolbarLocation;

        #endregion

        public RibbonControl()
        {
            Pages = new RibbonPageCollection(this);
            Items = new RibbonBarItems(this);
            Toolbar = new RibbonQuickAccessToolbar(this);
            PageHeaderItemLinks = new BarItemLinkCollection(() => RebuildView());
            ExpandCollapseItem = new BarButtonItem { Name = "ExpandCollapseItem", Caption = "^" };
            ExpandCollapseItem.ItemClick += (s, e) => Minimized = !Minimized;
            Dock = DockStyle.Top;
            Controls.Add(tsQuick); Controls.Add(tsTabs); Controls.Add(tsContent);
            RebuildView();
        }

        #region Properties

        public RibbonPageCollection Pages { get; }
        public RibbonBarItems Items { get; }
        public RibbonQuickAccessToolbar Toolbar { get; }
        public BarItemLinkCollection PageHeaderItemLinks { get; }
        public BarButtonItem ExpandCollapseItem { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public int MaxItemId { get; set; }
        /// <summary>ImageList for items' ImageIndex.</summary>
        public object Images { get; set; }
        /// <summary>ImageList for items' LargeImageIndex.</summary>
        public object LargeImages { get; set; }
        /// <summary>
        /// RibbonStyle, ShowApplicationButton and ShowToolbarCustomizeItem are stored but ignored
        /// by this stub. DevExpress uses them to choose the ribbon's paint style and to show the
        /// application button and the quick access toolbar's customize drop-down.
        /// </summary>
        public RibbonControlStyle RibbonStyle { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; } = DefaultBoolean.Default;
        public bool ShowApplicationButton { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; } = true;

        public RibbonPage SelectedPage
        {
            get { return oSelectedPage ?? Pages.FirstOrDefault(p => p.Visible); }
            set
            {
                if (value == oSelectedPage) return;
                oSelectedPage = value;
                RebuildView();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Hides the groups; only the page tabs stay.</summary>
        public bool Minimized { get { return bMinimized; } set { bMinimized = value; RebuildView(); } }

        public RibbonQuickAccessToolbarLocation ToolbarLocation { get { return eToolbarLocation; } set { eToolbarLocation = value; RebuildView(); } }

        public event EventHandler SelectedPageChanged;

        #endregion

        #region Building the view

        public void BeginInit() { bInit = true; }
        public void EndInit() { bInit = false; RebuildView(); }

        /// <summary>Makes the ToolStrips again (later, when shown: a click handler may be running on an old view).</summary>
        internal void RebuildView()
        {
            if (bInit) return;
            if (!IsHandleCreated || IsDisposed || Disposing) { BuildView(); return; }
            if (bRebuildPending) return;
            bRebuildPending = true;
            BeginInvoke((MethodInvoker)(() => { bRebuildPending = false; if (!IsDisposed) BuildView(); }));
        }

        /// <summary>Makes the ToolStrips from the pages, groups and links.</summary>
        private void BuildView()
        {
            RibbonPage oPage = SelectedPage;
            if (oPage != null && !oPage.Visible) oPage = Pages.FirstOrDefault(p => p.Visible);
            SuspendLayout();
            try
            {
                PopupMenu.Fill(Toolbar.ItemLinks, tsQuick.Items, false);
                bQuickShown = tsQuick.Visible = eToolbarLocation != RibbonQuickAccessToolbarLocation.Hidden && Toolbar.ItemLinks.Count > 0;

                foreach (ToolStripItem o in tsTabs.Items.Cast<ToolStripItem>().ToList()) o.Dispose();
                tsTabs.Items.Clear();
                foreach (RibbonPage p in Pages.Where(p => p.Visible))
                {
                    RibbonPage oTabPage = p;
                    ToolStripButton b = new ToolStripButton(p.ToString()) { Checked = p == oPage && !bMinimized };
                    // Clicking a tab clears Minimized in this stub, so the ribbon stays expanded
                    // afterwards. A minimized DevExpress ribbon stays minimized and shows the
                    // clicked page's groups in a popup.
                    b.Click += (s, e) => { bMinimized = false; oSelectedPage = oTabPage; RebuildView(); SelectedPageChanged?.Invoke(this, EventArgs.Empty); };
                    tsTabs.Items.Add(b);
                }
                List<BarItemLink> lstRight = PageHeaderItemLinks.ToList();
                if (ShowExpandCollapseButton == DefaultBoolean.True) lstRight.Add(new BarItemLink(ExpandCollapseItem, false));
                for (int i = lstRight.Count - 1; i >= 0; i--)
                {
                    ToolStripItem o = lstRight[i].Item.CreateView(lstRight[i], false);
                    o.Alignment = ToolStripItemAlignment.Right;
                    tsTabs.Items.Add(o);
                }

                List<BarItemLink> lstLinks = new List<BarItemLink>();
                if (oPage != null && !bMinimized)
                {
                    foreach (RibbonPageGroup g in oPage.Groups.Where(g => g.Visible))
                    {
                        bool bFirst = true;
                        foreach (BarItemLink l in g.ItemLinks)
                        {
                            lstLinks.Add(new BarItemLink(l.Item, l.BeginGroup || (bFirst && lstLinks.Count > 0)) { Visible = l.Visible });
                            bFirst = false;
                        }
                    }
                }
                PopupMenu.Fill(lstLinks, tsContent.Items, false);
                bContentShown = tsContent.Visible = lstLinks.Count > 0;
            }
            finally { ResumeLayout(true); }
            PerformLayout();
        }

        /// <summary>Stacks the quick access toolbar, tabs and groups and sizes the ribbon to them.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int y = 0, w = Math.Max(ClientSize.Width, 100);
            List<ToolStrip> lst = new List<ToolStrip>();
            if (eToolbarLocation != RibbonQuickAccessToolbarLocation.Below) lst.Add(tsQuick);
            lst.Add(tsTabs); lst.Add(tsContent);
            if (eToolbarLocation == RibbonQuickAccessToolbarLocation.Below) lst.Add(tsQuick);
            foreach (ToolStrip t in lst)
            {
                if ((t == tsQuick && !bQuickShown) || (t == tsContent && !bContentShown)) continue;
                int h = Math.Max(25, t.GetPreferredSize(new Size(w, 0)).Height);
                t.SetBounds(0, y, w, h);
                y += h;
            }
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom || Dock == DockStyle.None) { if (Height != y) Height = y; }
        }

        #endregion
    }

    #endregion

    #region Gallery drop-down

    /// <summary>An item of a gallery.</summary>
    public class GalleryItem
    {
        public GalleryItem() { }
        public GalleryItem(Image oImage, string sCaption, string sDescription) { Image = oImage; Caption = sCaption; Description = sDescription; }
        public string Caption { get; set; } = "";
        public string Description { get; set; } = "";
        public string Hint { get; set; } = "";
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool Checked { get; set; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
    }

    /// <summary>Items of a gallery group.</summary>
    public class GalleryItemCollection : List<GalleryItem>
    {
        public void AddRange(GalleryItem[] arrItems) { base.AddRange(arrItems); }
    }

    /// <summary>A captioned group of gallery items.</summary>
    public class GalleryItemGroup
    {
        public string Caption { get; set; } = "";
        public bool Visible { get; set; } = true;
        public GalleryItemCollection Items { get; } = new GalleryItemCollection();
    }

    /// <summary>Groups of a gallery.</summary>
    public class GalleryItemGroupCollection : List<GalleryItemGroup>
    {
        public void AddRange(GalleryItemGroup[] arrGroups) { base.AddRange(arrGroups); }
    }

    /// <summary>Settings and groups of the gallery a GalleryDropDown shows.</summary>
    public class InDropDownGallery
    {
        public GalleryItemGroupCollection Groups { get; } = new GalleryItemGroupCollection();
        /// <summary>
        /// AutoSize, ColumnCount, RowCount, DrawImageBackground, FilterCaption and
        /// ItemImageLocation are only stored: FillItems lists the items as plain menu entries.
        /// DevExpress lays the gallery out as a grid sized by these settings.
        /// </summary>
        public GallerySizeMode AutoSize { get; set; }
        public int ColumnCount { get; set; } = 1;
        public int RowCount { get; set; } = 1;
        public bool DrawImageBackground { get; set; } = true;
        public string FilterCaption { get; set; } = "";
        /// <summary>ImageList for items' ImageIndex.</summary>
        public object Images { get; set; }
        public Locations ItemImageLocation { get; set; }
        public bool ShowGroupCaption { get; set; } = true;
        public bool ShowItemText { get; set; }
    }

    /// <summary>Arguments of GalleryItemClick.</summary>
    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItem Item { get; }
        public InDropDownGallery Gallery { get; }
        public GalleryItemClickEventArgs(InDropDownGallery oGallery, GalleryItem oItem) { Gallery = oGallery; Item = oItem; }
    }

    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    /// <summary>A drop-down that shows gallery items (as menu entries with their images) and raises GalleryItemClick.</summary>
    public class GalleryDropDown : PopupMenu
    {
        public GalleryDropDown() { }
        public GalleryDropDown(IContainer oContainer) : base(oContainer) { }

        public InDropDownGallery Gallery { get; } = new InDropDownGallery();
        public event GalleryItemClickEventHandler GalleryItemClick;

        internal override void FillItems(ToolStripItemCollection oItems)
        {
            base.FillItems(oItems);
            foreach (GalleryItemGroup g in Gallery.Groups.Where(g => g.Visible))
            {
                if (oItems.Count > 0) oItems.Add(new ToolStripSeparator());
                if (Gallery.ShowGroupCaption && g.Caption.Length > 0) oItems.Add(new ToolStripLabel(g.Caption) { Font = new Font(SystemFonts.MenuFont, FontStyle.Bold) });
                foreach (GalleryItem i in g.Items.Where(i => i.Visible))
                {
                    GalleryItem oItem = i;
                    Image oImage = i.Image ?? (i.ImageIndex >= 0 && Gallery.Images is ImageList l && i.ImageIndex < l.Images.Count ? l.Images[i.ImageIndex] : null);
                    ToolStripMenuItem m = new ToolStripMenuItem(Gallery.ShowItemText || oImage == null ? i.Caption : "", oImage) { Checked = i.Checked, ToolTipText = i.Hint.Length > 0 ? i.Hint : i.Description };
                    m.Click += (s, e) => GalleryItemClick?.Invoke(this, new GalleryItemClickEventArgs(Gallery, oItem));
                    oItems.Add(m);
                }
            }
        }
    }

    #endregion
}
