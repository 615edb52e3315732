/*
 * Builds the modal dialogs of the utility module: a base form lays out a message label, a data
 * grid and a right-to-left button row, and each derived form fills them in. Callers construct a
 * dialog, set its public fields, show it modally and then read the result fields that the button
 * Click handlers wrote. Most of those fields are set after the constructor, so the derived forms
 * read them in OnLoad and then call the base OnLoad. The base OnLoad hides the grid and shrinks
 * the height when no table is bound, so forms that need a fixed size set it again afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nucleus_GateWay;
using Shared;

namespace Utilities
{
    #region Dialog base
    /// <summary>Layout shared by the utility dialogs: a message on top, a body, a button row.</summary>
    public class frmUtilityDialog : Form
    {
        /// <summary>
        /// Fixed at 48 pixels; the base OnLoad adds this height when it sizes a dialog that has no
        /// grid.
        /// </summary>
        protected readonly Label lblMessage = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 48, Padding = new Padding(8) };
        protected readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
        /// <summary>
        /// Whole-row selection lets the list dialogs read the chosen record from CurrentRow.
        /// </summary>
        protected readonly DataGridView grdDetails = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells, SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };

        public frmUtilityDialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(560, 320);
            // The order of adding matters: WinForms docks the last added control first, so the
            // label takes the top, the button row the bottom, and the grid, added first, fills
            // what is left. Added last, the grid would take the whole area before the other two.
            Controls.Add(grdDetails);
            Controls.Add(pnlButtons);
            Controls.Add(lblMessage);
        }

        /// <summary>Adds a button to the button row (right to left in call order).</summary>
        protected Button AddButton(string sText, DialogResult eResult, EventHandler oClick = null)
        {
            Button b = new Button { Text = sText, DialogResult = eResult, AutoSize = true, MinimumSize = new Size(80, 26) };
            // A button's DialogResult is set on the form before its Click handler runs, so a modal
            // dialog closes after the handler unless the handler sets the form's result back to
            // None.
            if (oClick != null) b.Click += oClick;
            pnlButtons.Controls.Add(b);
            return b;
        }

        /// <summary>Shows Tables[0] of a DataSet in the grid without the key column.</summary>
        protected void ShowTable(DataSet oDs, string sKeyColumn)
        {
            // A null DataSet, or one without tables, unbinds the grid, and OnLoad then hides it.
            grdDetails.DataSource = oDs != null && oDs.Tables.Count > 0 ? oDs.Tables[0] : null;
            // The key column is hidden only when it exists and is not the only column, so the grid
            // never ends up with nothing visible; a null or empty key name hides nothing.
            if (!string.IsNullOrEmpty(sKeyColumn) && grdDetails.Columns.Contains(sKeyColumn) && grdDetails.Columns.Count > 1) grdDetails.Columns[sKeyColumn].Visible = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after derived forms have bound their data in their own OnLoad overrides.
            grdDetails.Visible = grdDetails.DataSource != null;
            // Example with no table: the height becomes 48 + 40 + 40 = 128 pixels, and the width
            // is kept.
            if (!grdDetails.Visible) ClientSize = new Size(ClientSize.Width, lblMessage.Height + pnlButtons.Height + 40);
        }
    }
    #endregion

    #region frmHelpGrid
    /// <summary>Read-only list of rows (failed objects, skipped tasks ...) under a message.</summary>
    public class frmHelpGrid : frmUtilityDialog
    {
        /// <summary>When set, the user confirms with OK or stops with Cancel.</summary>
        public bool bAskToContinue;

        /// <summary>
        /// No key column, so every column of the table stays visible.
        /// </summary>
        public frmHelpGrid(string sMessage, DataSet oDs) : this(sMessage, oDs, null) { }

        public frmHelpGrid(string sMessage, DataSet oDs, string sKeyColumn)
        {
            Text = sMessage;
            lblMessage.Text = sMessage;
            ShowTable(oDs, sKeyColumn);
            AcceptButton = AddButton("OK", DialogResult.OK);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Checked here because callers set bAskToContinue after the constructor. Cancel is
            // added after OK, so it sits to the left of OK; without the flag only OK is offered.
            if (bAskToContinue) CancelButton = AddButton("Cancel", DialogResult.Cancel);
            base.OnLoad(e);
        }
    }
    #endregion

    #region frmMessageBox
    /// <summary>
    /// Yes/No question with a "do not show again" box. iMessageBoxResult is 0 (Yes) / 1 (No), or
    /// 1 (Yes) / 2 (No) when bIsFromNucleus is set; iDontShow is 1 when the box was ticked.
    /// </summary>
    public class frmMessageBox : frmUtilityDialog
    {
        public enum MessageBoxReturnType
        {
            EventMessageBox_YES = 0,
            EventMessageBox_NO = 1
        }

        public bool bIsFromNucleus;
        public string sFrom = string.Empty;
        public int iDontShow;
        /// <summary>
        /// Stays -1 when the dialog is closed from the title bar. Escape clicks the CancelButton
        /// (No), so it counts as a No answer.
        /// </summary>
        public int iMessageBoxResult = -1;
        private readonly CheckBox chkDontShow = new CheckBox { Text = "Do not show this message again", AutoSize = true, Dock = DockStyle.Left };

        public frmMessageBox(ref Tools roTools, int iType, string sMessage, ref int riResult) { Build(roTools, sMessage); }

        /// <summary>Same dialog; the last argument only receives (the message is taken as any object).</summary>
        public frmMessageBox(ref Tools roTools, int iType, object oMessage, out int riDontShow)
        {
            riDontShow = 0;
            Build(roTools, Convert.ToString(oMessage));
        }

        private void Build(Tools oTools, string sMessage)
        {
            Text = oTools != null ? oTools.ApplicationName : string.Empty;
            lblMessage.Text = sMessage;
            // With the grid hidden, the label fills the space between the top and the button row.
            lblMessage.Dock = DockStyle.Fill;
            grdDetails.Visible = false;
            ClientSize = new Size(420, 130);
            // No is added first, so it sits rightmost, with Yes to its left and the check box
            // after them.
            CancelButton = AddButton("No", DialogResult.No, (s, e) => Answer(false));
            AcceptButton = AddButton("Yes", DialogResult.Yes, (s, e) => Answer(true));
            pnlButtons.Controls.Add(chkDontShow);
        }

        private void Answer(bool bYes)
        {
            // bIsFromNucleus is read at click time, so it may be set at any point before the user
            // answers.
            iMessageBoxResult = bIsFromNucleus ? (bYes ? 1 : 2) : (bYes ? (int)MessageBoxReturnType.EventMessageBox_YES : (int)MessageBoxReturnType.EventMessageBox_NO);
            iDontShow = chkDontShow.Checked ? 1 : 0;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The base OnLoad shrinks the height because no table is bound; this line restores the
            // fixed 420 by 130 size.
            ClientSize = new Size(420, 130);
        }
    }
    #endregion

    #region frmMessageDetails
    /// <summary>
    /// Question with details: the message, an optional explanation and a grid of the affected rows
    /// (oDsDetails or oDsValues). DialogResult is the text "OK" or "Cancel"; bNoclick is set when
    /// the user declined; isShowMessage when "do not show again" was ticked.
    /// </summary>
    public class frmMessageDetails : frmUtilityDialog
    {
        public string sShowMessage = string.Empty;
        public string sDetailedMsg = string.Empty;
        public DataSet oDsDetails;
        public DataSet oDsValues;
        public string vsKeyColumnForHelpGrid = string.Empty;
        public string UIFrom = string.Empty;
        public bool bNoclick;
        public bool isShowMessage;
        /// <summary>
        /// Hides Form.DialogResult with a string, so inside this class the name means this field,
        /// and the button code must spell out System.Windows.Forms.DialogResult. The buttons still
        /// set the form's enum result, which closes the dialog, while callers read this text.
        /// </summary>
        public new string DialogResult = "Cancel";
        private readonly CheckBox chkDontShow = new CheckBox { Text = "Do not show this message again", AutoSize = true };
        private readonly MessageBoxIcon eIcon;

        public frmMessageDetails(MessageBoxIcon eMessageIcon, ref Tools roTools)
        {
            eIcon = eMessageIcon;
            Text = roTools != null ? roTools.ApplicationName : string.Empty;
            // Both buttons copy the check box state, so isShowMessage is only updated when one of
            // them is clicked.
            CancelButton = AddButton("No", System.Windows.Forms.DialogResult.No, (s, e) => { DialogResult = "Cancel"; bNoclick = true; isShowMessage = chkDontShow.Checked; });
            AcceptButton = AddButton("Yes", System.Windows.Forms.DialogResult.Yes, (s, e) => { DialogResult = "OK"; isShowMessage = chkDontShow.Checked; });
            pnlButtons.Controls.Add(chkDontShow);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Built here because callers fill sShowMessage and sDetailedMsg after the constructor;
            // an empty detail adds no second line.
            lblMessage.Text = sShowMessage + (sDetailedMsg.Length > 0 ? Environment.NewLine + sDetailedMsg : string.Empty);
            // Set before the base OnLoad, so a dialog without a table gets a height of 64 + 40 +
            // 40 = 144 pixels.
            lblMessage.Height = 64;
            // Shown only for the exact text PROJECT; elsewhere the box stays unticked, so
            // isShowMessage ends up false.
            chkDontShow.Visible = UIFrom == "PROJECT";
            // oDsDetails wins when both are set; with neither, the base OnLoad hides the grid.
            ShowTable(oDsDetails ?? oDsValues, vsKeyColumnForHelpGrid);
            if (eIcon == MessageBoxIcon.Warning || eIcon == MessageBoxIcon.Error) System.Media.SystemSounds.Exclamation.Play();
            base.OnLoad(e);
        }
    }
    #endregion

    #region frmSchedulingError
    /// <summary>The date checks a task failed (DATE, REASON).</summary>
    public class frmSchedulingError : frmUtilityDialog
    {
        public frmSchedulingError(ref Tools roTools, DataSet oDsErrors)
        {
            Text = roTools != null ? roTools.ApplicationName : string.Empty;
            lblMessage.Text = "The dates of the task break the following scheduling rules.";
            // No key column, so every column of the first table stays visible.
            ShowTable(oDsErrors, null);
            AcceptButton = AddButton("OK", System.Windows.Forms.DialogResult.OK);
        }
    }
    #endregion

    #region frmTaskDeleteOption
    /// <summary>
    /// Lists the tasks an operation will skip (with the reason) and asks whether to go on with the
    /// others: iCanDelete is 1 to continue, -1 to stop.
    /// </summary>
    public class frmTaskDeleteOption : frmUtilityDialog
    {
        public string sLabelMsg = string.Empty;
        /// <summary>
        /// Only the Yes click sets 1, so closing from the title bar or with Escape means stop.
        /// </summary>
        public int iCanDelete = -1;
        public int iCallForBulkUpdIntStat;
        private readonly int iSelected;

        public frmTaskDeleteOption(ref Tools roTools, DataTable oDtSkipped, string sCaption, bool bReadOnly, string sKeyColumn, int iSelectedCount)
        {
            Text = sCaption.Length > 0 ? sCaption : (roTools != null ? roTools.ApplicationName : string.Empty);
            iSelected = iSelectedCount;
            DataSet oDs = new DataSet();
            // A copy is added because a DataTable can belong to only one DataSet, and the caller's
            // table may already belong to one.
            if (oDtSkipped != null) oDs.Tables.Add(oDtSkipped.Copy());
            // An empty key name falls back to TASK_ID, which is then hidden.
            ShowTable(oDs, sKeyColumn.Length > 0 ? sKeyColumn : "TASK_ID");
            CancelButton = AddButton("No", System.Windows.Forms.DialogResult.No, (s, e) => iCanDelete = -1);
            // In read-only mode only No is offered, so the user can see the list but iCanDelete
            // stays -1.
            if (!bReadOnly) AcceptButton = AddButton("Yes", System.Windows.Forms.DialogResult.Yes, (s, e) => iCanDelete = 1);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Set here because callers assign sLabelMsg after the constructor; an empty text falls
            // back to the default question.
            lblMessage.Text = sLabelMsg.Length > 0 ? sLabelMsg : "The following tasks cannot be processed. Do you want to continue with the other tasks?";
            base.OnLoad(e);
        }
    }
    #endregion

    #region frmCopyComplete
    /// <summary>
    /// After an export or copy: open the file, open its folder or do nothing; with "remember" the
    /// choice is kept (cache type 10) and no longer asked.
    /// </summary>
    public class frmCopyComplete : frmUtilityDialog
    {
        public bool IsExportCopyOpt;
        private readonly Tools oTools;
        private readonly string sTargetPath;
        private readonly CheckBox chkRemember = new CheckBox { Text = "Do not ask again", AutoSize = true };

        public frmCopyComplete(ref Tools roTools, int iActivityType, string sPath)
        {
            oTools = roTools;
            sTargetPath = sPath ?? string.Empty;
            Text = roTools != null ? roTools.ApplicationName : string.Empty;
            // Activity type 1 reads as a copy; every other value reads as an export.
            lblMessage.Text = (iActivityType == 1 ? "The file was copied to " : "The file was exported to ") + sTargetPath;
            grdDetails.Visible = false;
            // Each button passes its option to Choose: 3 for Close, 2 for Open folder, 1 for Open
            // file. Close sits rightmost and Open file leftmost, as the default button.
            CancelButton = AddButton("Close", System.Windows.Forms.DialogResult.Cancel, (s, e) => Choose(3));
            AddButton("Open folder", System.Windows.Forms.DialogResult.OK, (s, e) => Choose(2));
            AcceptButton = AddButton("Open file", System.Windows.Forms.DialogResult.OK, (s, e) => Choose(1));
            pnlButtons.Controls.Add(chkRemember);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Callers set IsExportCopyOpt after the constructor; while the box is hidden it cannot
            // be ticked, so Choose stores no choice.
            chkRemember.Visible = IsExportCopyOpt;
            base.OnLoad(e);
            // Reapplied because the base OnLoad shrinks the height when no table is bound.
            ClientSize = new Size(520, 110);
        }

        private void Choose(int iOption)
        {
            string sErr = string.Empty;
            DocumentTools oDoc = new DocumentTools();
            // Option 3 opens nothing. Only opening a file reports an error through sErr, which is
            // then shown as information.
            if (iOption == 1) oDoc.OpenFile(sTargetPath, ref sErr);
            else if (iOption == 2) oDoc.OpenFolder(sTargetPath);
            if (sErr.Length > 0) MessageBox.Show(sErr, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // A choice is remembered only when the box is ticked and a Tools object was given.
            if (!chkRemember.Checked || oTools == null) return;
            // A readonly field cannot be passed by ref outside the constructor, so it is copied to
            // a local first.
            Tools o = oTools;
            cUtilities oUtil = new cUtilities(ref o);
            DataSet oDs = new DataSet();
            // The schema call fills oDs with the cache input tables, and the lines below need
            // INPUT_MAIN among them.
            oUtil.GetSchemaCreateCache(ref oDs, ref sErr);
            DataRow r = oDs.Tables["INPUT_MAIN"].NewRow();
            r["PROCESS_ID"] = 1; r["CACHE_TYPE"] = 10; r["CACHE_ITEM_TYPE"] = 0;
            // Stores the WBS_ExportCopyOption member name for the option, or the plain number when
            // the enum has no member with that value.
            r["CACHE_VALUE"] = Enum.GetName(typeof(Shared.NucleusEnumerators.Utilities.WBS_ExportCopyOption), iOption) ?? iOption.ToString();
            oDs.Tables["INPUT_MAIN"].Rows.Add(r);
            // Errors from the schema and cache calls land in sErr and are not shown.
            oUtil.CreateCache(ref oDs, ref sErr);
        }
    }
    #endregion
}
