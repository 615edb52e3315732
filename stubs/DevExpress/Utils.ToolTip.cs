// Stand-in for DevExpress.Utils tooltips (ToolTipController, SuperToolTip): wraps a WinForms ToolTip, only what WorkBreakdown uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>What a tooltip belongs to (an object that identifies the hot spot) and its text.</summary>
    public class ToolTipControlInfo
    {
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object oObject, string sText) { Object = oObject; Text = sText; }
    }

    /// <summary>Arguments of ToolTipController.GetActiveObjectInfo: the handler sets Info to show a tip.</summary>
    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control oControl, Point oPosition) { SelectedControl = oControl; ControlMousePosition = oPosition; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>One line of a SuperToolTip.</summary>
    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    /// <summary>Title line of a SuperToolTip.</summary>
    public class ToolTipTitleItem : ToolTipItem { }

    /// <summary>Tooltip made of several lines.</summary>
    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();

        /// <summary>The lines joined as one text.</summary>
        public override string ToString()
        {
            return string.Join(Environment.NewLine, Items.ConvertAll(o => o.Text ?? ""));
        }
    }

    /// <summary>
    /// Shows tooltips for controls: fixed texts (SetToolTip/SetSuperTip), texts a handler of GetActiveObjectInfo
    /// supplies for the point under the mouse of an attached control, and free hints (ShowHint/HideHint).
    /// Grid and tree controls call AttachControl when their ToolTipController is set.
    /// </summary>
    public class ToolTipController : Component
    {
        #region Fields

        private readonly ToolTip oToolTip = new ToolTip();
        private readonly HashSet<Control> lstAttached = new HashSet<Control>();
        private object oLastObject;

        #endregion

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public ToolTipController() { }
        public ToolTipController(IContainer oContainer) : this() { oContainer?.Add(this); }

        public int InitialDelay { get { return oToolTip.InitialDelay; } set { oToolTip.InitialDelay = value; } }
        public int AutoPopDelay { get { return oToolTip.AutoPopDelay; } set { oToolTip.AutoPopDelay = value; } }

        /// <summary>Gives a control a fixed tooltip text.</summary>
        public void SetToolTip(Control oControl, string sText)
        {
            if (oControl != null) oToolTip.SetToolTip(oControl, sText);
        }

        /// <summary>Gives a control a fixed multi-line tooltip.</summary>
        public void SetSuperTip(Control oControl, SuperToolTip oTip)
        {
            SetToolTip(oControl, oTip?.ToString());
        }

        /// <summary>Shows a hint at the mouse position.</summary>
        public void ShowHint(string sText)
        {
            Form oForm = Form.ActiveForm;
            if (oForm == null) return;
            Point oPos = oForm.PointToClient(Cursor.Position);
            oToolTip.Show(sText, oForm, oPos.X + 12, oPos.Y + 16, 5000);
        }

        public void HideHint()
        {
            Form oForm = Form.ActiveForm;
            if (oForm != null) oToolTip.Hide(oForm);
        }

        /// <summary>Makes the controller ask GetActiveObjectInfo for tips while the mouse moves over the control.</summary>
        public void AttachControl(Control oControl)
        {
            if (oControl == null || !lstAttached.Add(oControl)) return;
            oControl.MouseMove += Control_MouseMove;
            oControl.MouseLeave += (s, e) => { oLastObject = null; oToolTip.Hide((Control)s); };
        }

        public void DetachControl(Control oControl)
        {
            if (oControl != null && lstAttached.Remove(oControl)) oControl.MouseMove -= Control_MouseMove;
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            Control oControl = (Control)sender;
            if (GetActiveObjectInfo == null) return;
            var oArgs = new ToolTipControllerGetActiveObjectInfoEventArgs(oControl, e.Location);
            GetActiveObjectInfo(this, oArgs);
            if (oArgs.Info == null || string.IsNullOrEmpty(oArgs.Info.Text))
            {
                if (oLastObject != null) oToolTip.Hide(oControl);
                oLastObject = null;
                return;
            }
            if (Equals(oArgs.Info.Object, oLastObject)) return;
            oLastObject = oArgs.Info.Object;
            oToolTip.Show(oArgs.Info.Text, oControl, e.X + 12, e.Y + 16, 5000);
        }

        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing) oToolTip.Dispose();
            base.Dispose(bDisposing);
        }
    }
}
