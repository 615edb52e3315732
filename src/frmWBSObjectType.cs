using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBreakdown
{
    /// <summary>
    /// Asks whether a new WBS is made for an order or for an enquiry (frmWBSDetails.btnOrder). The choice is
    /// read from emObjectType after the dialog closes; None when it was cancelled.
    /// </summary>
    public class frmWBSObjectType : Form
    {
        /// <summary>Object types a WBS can belong to (the numbers are the object ids the search uses).</summary>
        public enum WBSObjectTypes { None = 0, Order = 5, Enquiry = 28 }

        #region Member Variables
        public WBSObjectTypes emObjectType = WBSObjectTypes.None;
        private Shared.Tools oTools;
        private RadioButton rbOrder;
        private RadioButton rbEnquiry;
        #endregion

        public frmWBSObjectType(ref Shared.Tools roTools)
        {
            oTools = roTools;
            Text = oTools.ApplicationName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 120);
            rbOrder = new RadioButton { Text = "Order", Location = new Point(20, 15), AutoSize = true, Checked = true };
            rbEnquiry = new RadioButton { Text = "Enquiry", Location = new Point(20, 45), AutoSize = true };
            Button btnOK = new Button { Text = "OK", Location = new Point(90, 82), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(172, 82), DialogResult = DialogResult.Cancel };
            btnOK.Click += delegate
            {
                emObjectType = rbOrder.Checked ? WBSObjectTypes.Order : WBSObjectTypes.Enquiry;
                Close();
            };
            btnCancel.Click += delegate { emObjectType = WBSObjectTypes.None; Close(); };
            Controls.AddRange(new Control[] { rbOrder, rbEnquiry, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
