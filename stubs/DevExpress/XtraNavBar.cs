// Stand-in for DevExpress.XtraNavBar (navigation bar): groups with headers that expand/collapse, item links shown as
// LinkLabels that raise LinkClicked, and control-container groups. Built on a WinForms Panel. Only what WorkBreakdown uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar
{
    #region Enums and args

    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum NavPaneState { Expanded, Collapsed }

    [Flags]
    public enum NavBarDragDrop { Default = 0, None = 1, AllowDrag = 2, AllowDrop = 4, AllowOuterDrop = 8 }

    /// <summary>A link was clicked: Link is the clicked link, Item its item.</summary>
    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarItemLink Link { get; }
        public NavBarItem Item { get { return Link?.Item; } }
        public NavBarLinkEventArgs(NavBarItemLink oLink) { Link = oLink; }
    }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    #endregion

    #region Elements

    /// <summary>Common part of groups and items. Changes re-lay the owning NavBarControl.</summary>
    [ToolboxItem(false)]
    public class NavElement : Component
    {
        private string sCaption = "";
        private bool bVisible = true;
        private Image oSmallImage;

        internal NavBarControl NavBar { get; set; }

        public string Name { get; set; }
        public string Caption { get { return sCaption; } set { sCaption = value ?? ""; Changed(); } }
        public bool Visible { get { return bVisible; } set { bVisible = value; Changed(); } }
        public Image SmallImage { get { return oSmallImage; } set { oSmallImage = value; Changed(); } }
        /// <summary>
        /// Stored only: the stub shows every link with SmallImage and never draws LargeImage, which
        /// the DevExpress control uses for large-icon group styles.
        /// </summary>
        public Image LargeImage { get; set; }
        /// <summary>
        /// Stored only: no tooltip shows this text in the stub, whereas DevExpress shows an
        /// element's Hint as its tooltip.
        /// </summary>
        public string Hint { get; set; }
        public object Tag { get; set; }

        protected void Changed() { NavBar?.RefreshNav(); }
        public override string ToString() { return Caption; }
    }

    /// <summary>A command of the navigation bar, shown through its links.</summary>
    public class NavBarItem : NavElement
    {
        private bool bEnabled = true;

        public event NavBarLinkEventHandler LinkClicked;

        public NavBarItem() { }
        public NavBarItem(string sCaption) { Caption = sCaption; }

        public bool Enabled { get { return bEnabled; } set { bEnabled = value; Changed(); } }
        /// <summary>
        /// Stored only, like DragDropFlags: the stub lets no link be dragged.
        /// </summary>
        public bool CanDrag { get; set; } = true;
        /// <summary>
        /// Neither appearance is applied here: RefreshNav sets only text, image and Enabled on the
        /// LinkLabel, unlike DevExpress, which paints links with these appearances.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();

        internal void RaiseLinkClicked(NavBarItemLink oLink) { LinkClicked?.Invoke(this, new NavBarLinkEventArgs(oLink)); }
    }

    /// <summary>An item shown in a group.</summary>
    public class NavBarItemLink
    {
        private bool bVisible = true;

        public NavBarItemLink(NavBarItem oItem) { Item = oItem; }

        public NavBarItem Item { get; }
        public NavBarGroup Group { get; internal set; }
        public string Caption { get { return Item?.Caption; } }
        public bool Enabled { get { return Item == null || Item.Enabled; } }
        public bool Visible { get { return bVisible && (Item == null || Item.Visible); } set { bVisible = value; Group?.NavBar?.RefreshNav(); } }
    }

    /// <summary>The links of a group.</summary>
    public class NavLinkCollection : Collection<NavBarItemLink>
    {
        private readonly NavBarGroup oGroup;
        internal NavLinkCollection(NavBarGroup oOwner) { oGroup = oOwner; }

        public void AddRange(NavBarItemLink[] arrLinks) { foreach (NavBarItemLink oLink in arrLinks) Add(oLink); }
        public NavBarItemLink Add(NavBarItem oItem) { NavBarItemLink oLink = new NavBarItemLink(oItem); Add(oLink); return oLink; }

        protected override void InsertItem(int iIndex, NavBarItemLink oLink) { oLink.Group = oGroup; base.InsertItem(iIndex, oLink); oGroup.NavBar?.RefreshNav(); }
        protected override void RemoveItem(int iIndex) { base.RemoveItem(iIndex); oGroup.NavBar?.RefreshNav(); }
        protected override void ClearItems() { base.ClearItems(); oGroup.NavBar?.RefreshNav(); }
    }

    /// <summary>Panel that holds the controls of a ControlContainer group.</summary>
    public class NavBarGroupControlContainer : Panel { }

    /// <summary>A group of the navigation bar: a header and, when expanded, its links or its control container.</summary>
    public class NavBarGroup : NavElement
    {
        private bool bExpanded;
        private NavBarGroupStyle eGroupStyle;
        private NavBarGroupControlContainer oContainer;
        private int iGroupClientHeight = 100;

        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavBarGroup(string sCaption) : this() { Caption = sCaption; }

        public NavLinkCollection ItemLinks { get; }
        public bool Expanded { get { return bExpanded; } set { bExpanded = value; Changed(); } }
        /// <summary>
        /// Only ControlContainer changes what the stub shows: every other style gives the same list
        /// of small-image LinkLabels, while DevExpress lays out large or small icons, as text or as
        /// a list, by this value.
        /// </summary>
        public NavBarGroupStyle GroupStyle { get { return eGroupStyle; } set { eGroupStyle = value; Changed(); } }
        public int GroupClientHeight { get { return iGroupClientHeight; } set { iGroupClientHeight = value; Changed(); } }
        /// <summary>
        /// Stored only: the stub does no drag and drop of links, which the DevExpress control
        /// allows between groups as these flags permit.
        /// </summary>
        public NavBarDragDrop DragDropFlags { get; set; }

        /// <summary>The container of a ControlContainer group (made on first use).</summary>
        public NavBarGroupControlContainer ControlContainer
        {
            get
            {
                if (oContainer == null) { oContainer = new NavBarGroupControlContainer(); if (NavBar != null) NavBar.Controls.Add(oContainer); }
                return oContainer;
            }
            set { oContainer = value; Changed(); }
        }

        internal NavBarGroupControlContainer ContainerIfAny { get { return oContainer; } }
    }

    /// <summary>Collection of groups or items that ties each element to the navigation bar.</summary>
    public class NavElementCollection<T> : Collection<T> where T : NavElement
    {
        private readonly NavBarControl oNavBar;
        internal NavElementCollection(NavBarControl oOwner) { oNavBar = oOwner; }

        public void AddRange(T[] arrElements) { foreach (T o in arrElements) Add(o); }
        protected override void InsertItem(int iIndex, T oElement)
        {
            oElement.NavBar = oNavBar;
            base.InsertItem(iIndex, oElement);
            NavBarGroup oGroup = oElement as NavBarGroup;
            if (oGroup?.ContainerIfAny != null && oGroup.ContainerIfAny.Parent != oNavBar) oNavBar.Controls.Add(oGroup.ContainerIfAny);
            oNavBar.RefreshNav();
        }
        protected override void RemoveItem(int iIndex) { base.RemoveItem(iIndex); oNavBar.RefreshNav(); }
        protected override void ClearItems() { base.ClearItems(); oNavBar.RefreshNav(); }
    }

    /// <summary>Settings of the navigation pane look.</summary>
    public class NavPaneOptions
    {
        private readonly NavBarControl oNavBar;
        private NavPaneState eState;
        internal NavPaneOptions(NavBarControl oOwner) { oNavBar = oOwner; }

        public int ExpandedWidth { get; set; }

        /// <summary>Collapsed narrows the bar to its edge and hides the groups; Expanded restores the width.</summary>
        public NavPaneState NavPaneState
        {
            get { return eState; }
            set
            {
                if (eState == value) return;
                eState = value;
                if (value == NavPaneState.Collapsed) { if (oNavBar.Width > 30) ExpandedWidth = oNavBar.Width; oNavBar.Width = 24; }
                else if (ExpandedWidth > 0) oNavBar.Width = ExpandedWidth;
                oNavBar.RefreshNav();
            }
        }
    }

    #endregion

    #region NavBarControl

    /// <summary>The navigation bar: shows visible groups top-down, each header toggles Expanded, links raise LinkClicked.</summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        /// <summary>
        /// Empty in this stub, so designer BeginInit/EndInit calls batch nothing, and each property
        /// set in between re-lays the bar at once; the DevExpress control defers its updates until
        /// EndInit.
        /// </summary>
        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() { }

        #region Fields

        private readonly Dictionary<NavBarGroup, Button> dicHeaders = new Dictionary<NavBarGroup, Button>();
        private readonly Dictionary<NavBarItemLink, LinkLabel> dicLinks = new Dictionary<NavBarItemLink, LinkLabel>();
        private int iUpdating;

        #endregion

        public NavBarControl()
        {
            Groups = new NavElementCollection<NavBarGroup>(this);
            Items = new NavElementCollection<NavBarItem>(this);
            OptionsNavPane = new NavPaneOptions(this);
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        #region Properties

        public NavElementCollection<NavBarGroup> Groups { get; }
        public NavElementCollection<NavBarItem> Items { get; }
        public NavPaneOptions OptionsNavPane { get; }
        public NavBarGroup ActiveGroup { get; set; }
        public string ContentButtonHint { get; set; }
        /// <summary>
        /// A plain setting here: the stub's look never changes with it, whereas in DevExpress the
        /// registrator chooses how the bar is painted.
        /// </summary>
        public BaseViewInfoRegistrator View { get; set; }

        #endregion

        #region Layout

        /// <summary>Brings the shown headers and links in line with the groups and items.</summary>
        internal void RefreshNav()
        {
            if (iUpdating > 0) return;
            iUpdating++;
            SuspendLayout();
            try
            {
                bool bCollapsed = OptionsNavPane.NavPaneState == NavPaneState.Collapsed;
                HashSet<Control> lstWanted = new HashSet<Control>();
                foreach (NavBarGroup oGroup in Groups)
                {
                    if (!oGroup.Visible || bCollapsed) continue;
                    Button btnHeader = GetHeader(oGroup);
                    btnHeader.Text = oGroup.Caption;
                    btnHeader.Image = oGroup.SmallImage;
                    lstWanted.Add(btnHeader);
                    if (!oGroup.Expanded) continue;
                    if (oGroup.GroupStyle == NavBarGroupStyle.ControlContainer) { if (oGroup.ContainerIfAny != null) lstWanted.Add(oGroup.ContainerIfAny); continue; }
                    foreach (NavBarItemLink oLink in oGroup.ItemLinks)
                    {
                        if (!oLink.Visible) continue;
                        LinkLabel lnk = GetLink(oLink);
                        lnk.Text = oLink.Caption;
                        lnk.Image = oLink.Item.SmallImage;
                        lnk.Enabled = oLink.Enabled;
                        lstWanted.Add(lnk);
                    }
                }
                foreach (Control oControl in dicHeaders.Values) oControl.Visible = lstWanted.Contains(oControl);
                foreach (Control oControl in dicLinks.Values) oControl.Visible = lstWanted.Contains(oControl);
                foreach (NavBarGroup oGroup in Groups)
                    if (oGroup.ContainerIfAny != null) oGroup.ContainerIfAny.Visible = lstWanted.Contains(oGroup.ContainerIfAny);
            }
            finally
            {
                iUpdating--;
                ResumeLayout(true);
            }
        }

        private Button GetHeader(NavBarGroup oGroup)
        {
            Button btn;
            if (dicHeaders.TryGetValue(oGroup, out btn)) return btn;
            btn = new Button { Height = 24, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText, FlatStyle = FlatStyle.Flat, BackColor = SystemColors.ControlLight, Font = new Font(Font, FontStyle.Bold) };
            btn.Click += (s, e) => { ActiveGroup = oGroup; oGroup.Expanded = !oGroup.Expanded; };
            dicHeaders[oGroup] = btn;
            Controls.Add(btn);
            return btn;
        }

        private LinkLabel GetLink(NavBarItemLink oLink)
        {
            LinkLabel lnk;
            if (dicLinks.TryGetValue(oLink, out lnk)) return lnk;
            lnk = new LinkLabel { Height = 20, AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft, LinkBehavior = LinkBehavior.HoverUnderline };
            lnk.LinkClicked += (s, e) => { if (oLink.Enabled) oLink.Item.RaiseLinkClicked(oLink); };
            dicLinks[oLink] = lnk;
            Controls.Add(lnk);
            return lnk;
        }

        /// <summary>Places headers, links (indented by their bounds: a padded LinkLabel takes no click on its text) and containers top-down in group order.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (Groups == null) return;
            int iY = AutoScrollPosition.Y, iWidth = ClientSize.Width;
            foreach (NavBarGroup oGroup in Groups)
            {
                Button btnHeader;
                if (!dicHeaders.TryGetValue(oGroup, out btnHeader) || !btnHeader.Visible) continue;
                btnHeader.SetBounds(0, iY, iWidth, btnHeader.Height);
                iY += btnHeader.Height;
                if (!oGroup.Expanded) continue;
                if (oGroup.GroupStyle == NavBarGroupStyle.ControlContainer)
                {
                    if (oGroup.ContainerIfAny != null && oGroup.ContainerIfAny.Visible) { oGroup.ContainerIfAny.SetBounds(0, iY, iWidth, oGroup.GroupClientHeight); iY += oGroup.GroupClientHeight; }
                    continue;
                }
                foreach (NavBarItemLink oLink in oGroup.ItemLinks)
                {
                    LinkLabel lnk;
                    if (!dicLinks.TryGetValue(oLink, out lnk) || !lnk.Visible) continue;
                    lnk.SetBounds(20, iY, iWidth - 20, lnk.Height);
                    iY += lnk.Height;
                }
                iY += 4;
            }
        }

        protected override void OnCreateControl() { base.OnCreateControl(); RefreshNav(); }

        #endregion

        /// <summary>Writes the layout (groups with their links, items) to an XML file.</summary>
        public void SaveToXml(string sFilePath)
        {
            // Writes the stub's own schema (NavBarLayout, Group, Link and Item elements with a few
            // attributes), not the layout format DevExpress's own SaveToXml writes.
            using (XmlWriter oWriter = XmlWriter.Create(sFilePath, new XmlWriterSettings { Indent = true }))
            {
                oWriter.WriteStartElement("NavBarLayout");
                oWriter.WriteAttributeString("Name", Name);
                foreach (NavBarGroup oGroup in Groups)
                {
                    oWriter.WriteStartElement("Group");
                    oWriter.WriteAttributeString("Name", oGroup.Name ?? "");
                    oWriter.WriteAttributeString("Caption", oGroup.Caption);
                    oWriter.WriteAttributeString("Visible", oGroup.Visible.ToString());
                    oWriter.WriteAttributeString("Expanded", oGroup.Expanded.ToString());
                    foreach (NavBarItemLink oLink in oGroup.ItemLinks)
                    {
                        oWriter.WriteStartElement("Link");
                        oWriter.WriteAttributeString("Item", oLink.Item?.Name ?? "");
                        oWriter.WriteAttributeString("Visible", oLink.Visible.ToString());
                        oWriter.WriteEndElement();
                    }
                    oWriter.WriteEndElement();
                }
                foreach (NavBarItem oItem in Items)
                {
                    oWriter.WriteStartElement("Item");
                    oWriter.WriteAttributeString("Name", oItem.Name ?? "");
                    oWriter.WriteAttributeString("Caption", oItem.Caption);
                    oWriter.WriteAttributeString("Visible", oItem.Visible.ToString());
                    oWriter.WriteAttributeString("Enabled", oItem.Enabled.ToString());
                    oWriter.WriteEndElement();
                }
                oWriter.WriteEndElement();
            }
        }
    }

    #endregion
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>Names the paint style of a navigation bar (kept as a plain setting).</summary>
    public class BaseViewInfoRegistrator
    {
        /// <summary>
        /// The stub only derives a name from the class name; DevExpress registrators also supply
        /// the painters of their view.
        /// </summary>
        public virtual string ViewName { get { return GetType().Name.Replace("ViewInfoRegistrator", ""); } }
    }

    public class XPExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { }
}
