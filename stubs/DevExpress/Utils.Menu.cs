// Stand-in for DevExpress.Utils.Menu (menu items of grid/tree context menus): shown through a ContextMenuStrip. Only what WorkBreakdown uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>A command of a popup menu.</summary>
    public class DXMenuItem
    {
        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public event EventHandler Click;

        public DXMenuItem() { }
        public DXMenuItem(string sCaption) { Caption = sCaption; }
        public DXMenuItem(string sCaption, EventHandler oClick) : this(sCaption) { if (oClick != null) Click += oClick; }

        /// <summary>Runs the item's Click handlers as if it was chosen.</summary>
        public void GenerateClickEvent() { Click?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>The items of a popup menu.</summary>
    public class DXMenuItemCollection : List<DXMenuItem> { }

    /// <summary>A popup menu of DXMenuItems (base of the grid's menus).</summary>
    public class DXPopupMenu
    {
        public string Caption { get; set; }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        /// <summary>Shows the visible items at a point of a control; a choice raises the item's Click.</summary>
        public void ShowPopup(Control oControl, Point oPoint)
        {
            ContextMenuStrip cms = new ContextMenuStrip();
            foreach (DXMenuItem oItem in Items)
            {
                if (!oItem.Visible) continue;
                if (oItem.BeginGroup && cms.Items.Count > 0) cms.Items.Add(new ToolStripSeparator());
                DXMenuItem oThis = oItem;
                ToolStripItem tsi = cms.Items.Add(oItem.Caption, oItem.Image, (s, e) => oThis.GenerateClickEvent());
                tsi.Enabled = oItem.Enabled;
            }
            cms.Closed += (s, e) => oControl.BeginInvoke(new Action(cms.Dispose));
            if (cms.Items.Count > 0) cms.Show(oControl, oPoint); else cms.Dispose();
        }
    }
}
