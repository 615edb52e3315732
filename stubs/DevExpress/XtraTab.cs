// Stand-in for DevExpress.XtraTab (tab control and pages): built on WinForms TabControl/TabPage. Only what WorkBreakdown uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
    public enum TabOrientation { Default, Horizontal, Vertical }

    /// <summary>The selected page changed from PrevPage to Page.</summary>
    public class TabPageChangedEventArgs : EventArgs
    {
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
        public TabPageChangedEventArgs(XtraTabPage oPrevPage, XtraTabPage oPage) { PrevPage = oPrevPage; Page = oPage; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    /// <summary>Appearance of a page: its header (and client area).</summary>
    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    /// <summary>A page of an XtraTabControl. PageVisible takes the page out of (and back into) its tab control.</summary>
    public class XtraTabPage : TabPage
    {
        private bool bPageVisible = true;
        private XtraTabControl oHiddenFrom;
        private int iHiddenIndex;

        public XtraTabPage() { UseVisualStyleBackColor = true; }

        public PageAppearance Appearance { get; } = new PageAppearance();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>False keeps the page from being selected and disables its content.</summary>
        public bool PageEnabled { get { return Enabled; } set { Enabled = value; } }

        public bool PageVisible
        {
            get { return bPageVisible; }
            set
            {
                if (bPageVisible == value) return;
                bPageVisible = value;
                XtraTabControl oTab = Parent as XtraTabControl;
                if (!value && oTab != null)
                {
                    oHiddenFrom = oTab; iHiddenIndex = oTab.TabPages.IndexOf(this);
                    oTab.TabPages.Remove(this);
                }
                else if (value && oHiddenFrom != null && Parent == null)
                {
                    oHiddenFrom.TabPages.Insert(Math.Min(iHiddenIndex, oHiddenFrom.TabPages.Count), this);
                    oHiddenFrom = null;
                }
            }
        }
    }

    /// <summary>The pages of an XtraTabControl (typed view of its TabPages).</summary>
    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly TabControl.TabPageCollection oPages;
        internal XtraTabPageCollection(TabControl.TabPageCollection oBase) { oPages = oBase; }

        public XtraTabPage this[int iIndex] { get { return (XtraTabPage)oPages[iIndex]; } }
        public int Count { get { return oPages.Count; } }
        public void Add(XtraTabPage oPage) { oPages.Add(oPage); }
        public void AddRange(XtraTabPage[] arrPages) { oPages.AddRange(arrPages); }
        public void Insert(int iIndex, XtraTabPage oPage) { oPages.Insert(iIndex, oPage); }
        public void Remove(XtraTabPage oPage) { oPages.Remove(oPage); }
        public bool Contains(XtraTabPage oPage) { return oPages.Contains(oPage); }
        public int IndexOf(XtraTabPage oPage) { return oPages.IndexOf(oPage); }
        public void Clear() { oPages.Clear(); }
        public IEnumerator<XtraTabPage> GetEnumerator() { foreach (TabPage oPage in oPages) yield return (XtraTabPage)oPage; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Tab control switching XtraTabPages; raises SelectedPageChanged.</summary>
    public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() { }

        private XtraTabPage oPrevPage;

        public event TabPageChangedEventHandler SelectedPageChanged;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(base.TabPages);
            Selecting += (s, e) => { if (e.TabPage != null && !e.TabPage.Enabled) e.Cancel = true; };
        }

        public new XtraTabPageCollection TabPages { get; }

        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
        public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }
        public string PaintStyleName { get; set; } = "";
        public DefaultBoolean HeaderAutoFill { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean MultiLine { get { return Multiline ? DefaultBoolean.True : DefaultBoolean.False; } set { Multiline = value == DefaultBoolean.True; } }

        public TabHeaderLocation HeaderLocation
        {
            get { return Alignment == TabAlignment.Bottom ? TabHeaderLocation.Bottom : Alignment == TabAlignment.Left ? TabHeaderLocation.Left : Alignment == TabAlignment.Right ? TabHeaderLocation.Right : TabHeaderLocation.Top; }
            set { Alignment = value == TabHeaderLocation.Bottom ? TabAlignment.Bottom : value == TabHeaderLocation.Left ? TabAlignment.Left : value == TabHeaderLocation.Right ? TabAlignment.Right : TabAlignment.Top; }
        }

        public TabOrientation HeaderOrientation { get; set; }

        /// <summary>The page whose header is at the point (client coordinates).</summary>
        public XtraTabHitInfo CalcHitInfo(Point oPoint)
        {
            XtraTabHitInfo oInfo = new XtraTabHitInfo();
            for (int i = 0; i < TabCount; i++)
                if (GetTabRect(i).Contains(oPoint)) { oInfo.Page = base.TabPages[i] as XtraTabPage; break; }
            return oInfo;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (oPrevPage == null) oPrevPage = SelectedTabPage;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            XtraTabPage oPage = SelectedTabPage;
            if (oPage == oPrevPage) return;
            XtraTabPage oPrev = oPrevPage;
            oPrevPage = oPage;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(oPrev, oPage));
        }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    /// <summary>What lies at a point of a tab control.</summary>
    public class XtraTabHitInfo
    {
        public XtraTabPage Page { get; set; }
    }
}
