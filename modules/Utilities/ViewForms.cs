/*
 * Provides utility dialogs built on frmUtilityDialog. Two of them save a window's layout file as a
 * named view, and two let a user tick and order the items of a context menu or a nav bar. The view
 * dialogs store the file with Document.DocVault.Store, fill the schema from
 * cUtilities.GetSchemaUpdateView and hand it to UpdateView, adding a user-default row when asked.
 * The configuration dialogs keep a checked list in step with a parallel name list. On Save they
 * write names and ticks through DocumentTools.SaveMenuItems, then re-apply them to the live menu
 * or nav bar. Errors appear in a message box, and DialogResult.None keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Nucleus_GateWay;
using Shared;
using NE = Shared.NucleusEnumerators;

namespace Utilities
{
    #region Views
    /// <summary>
    /// Saves the layout file of a window as a named view (OBJECT_VIEWS, file in the file store):
    /// a new view (frmCreateView) or, in frmSaveView, over an existing one.
    /// </summary>
    public abstract class frmViewBase : frmUtilityDialog
    {
        protected Tools oTools;
        protected readonly string sLayoutFile;
        protected readonly int iObjectType, iAdvancedView;
        /// <summary>
        /// The view type used when the caller sets none; the constructors pass their view argument
        /// here.
        /// </summary>
        protected int iKind;
        protected readonly TextBox txtName = new TextBox { Width = 300 };
        protected readonly CheckBox chkShared = new CheckBox { Text = "Share with all users", AutoSize = true };
        protected readonly CheckBox chkDefault = new CheckBox { Text = "Use as my default view", AutoSize = true };
        protected readonly FlowLayoutPanel pnlInput = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 64, Padding = new Padding(8) };

        protected frmViewBase(Tools roTools, int iActiveView, string sFile, int iObjType, int iAdvanced)
        {
            oTools = roTools;
            sLayoutFile = sFile;
            iObjectType = iObjType;
            iAdvancedView = iAdvanced;
            iKind = iActiveView;
            Text = roTools.ApplicationName;
            pnlInput.Controls.AddRange(new Control[] { new Label { Text = "View name", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, txtName, chkShared, chkDefault });
            Controls.Add(pnlInput);
            // WinForms docks controls from the back of the z-order forward, so bringing pnlInput
            // and then grdDetails to the front makes the grid dock after the top panel.
            pnlInput.BringToFront();
            grdDetails.BringToFront();
        }

        /// <summary>Stores the layout file and creates (iViewId &lt;= 0) or replaces a view; returns its id.</summary>
        protected int SaveView(int iViewId, string sName, int iViewType, int iDefaultObjectId)
        {
            // Checked before storing, so a missing file fails with its path in the message.
            if (!File.Exists(sLayoutFile)) throw new FileNotFoundException("The layout file " + sLayoutFile + " does not exist.");
            Tools o = oTools;
            string sErr = string.Empty;
            // The file is stored before the view row is built. A negative id means Store failed,
            // and sErr carries the reason.
            int iFile = Document.DocVault.Store(o, sLayoutFile, (int)NE.Document.DocumentType.NORMAL, ref sErr);
            if (iFile < 0) throw new Exception(sErr);
            cUtilities oUtil = new cUtilities(ref o);
            DataSet oDs = new DataSet();
            oUtil.GetSchemaUpdateView(ref oDs, ref sErr);
            // The schema from GetSchemaUpdateView has to contain INPUT_MAIN and
            // INPUT_VIEW_USER_DEFAULTS_ADD for these NewRow calls to work.
            DataRow r = oDs.Tables["INPUT_MAIN"].NewRow();
            r["PROCESS_ID"] = 1; r["VIEW_ID"] = iViewId; r["FILE_ID"] = iFile; r["USAGE"] = iAdvancedView;
            // Name, type, object type and sharing are set only for a new view. A replace sends
            // just the id, file and usage, so the existing view keeps its name.
            if (iViewId <= 0)
            {
                r["VIEW_NAME"] = sName; r["VIEW_TYPE"] = iViewType; r["OBJECT_TYPE"] = iObjectType; r["ACCESSIBILITY"] = chkShared.Checked ? 1 : 0;
            }
            oDs.Tables["INPUT_MAIN"].Rows.Add(r);
            // A default row is added when the box is ticked or a positive object id is given.
            // OBJECT_ID is clamped to at least 0, so -1 becomes 0.
            if (chkDefault.Checked || iDefaultObjectId > 0)
            {
                DataRow u = oDs.Tables["INPUT_VIEW_USER_DEFAULTS_ADD"].NewRow();
                u["PROCESS_ID"] = 1; u["LOGIN_NAME"] = oTools.LoginName; u["OBJECT_ID"] = Math.Max(0, iDefaultObjectId);
                oDs.Tables["INPUT_VIEW_USER_DEFAULTS_ADD"].Rows.Add(u);
            }
            if (oUtil.UpdateView(ref oDs, ref sErr) != NE.ReturnCode_Nucleus.Success) throw new Exception(sErr);
            // The id is read back from the row after UpdateView, so for a new view it is whatever
            // UpdateView left in VIEW_ID.
            return GwDb.Int(oDs.Tables["INPUT_MAIN"].Rows[0]["VIEW_ID"]);
        }
    }

    /// <summary>Saves the current layout as a new view.</summary>
    public class frmCreateView : frmViewBase
    {
        /// <summary>View type of the new view (set by the WBS window).</summary>
        public int ViewCategory = -1;
        /// <summary>
        /// Set to true only after SaveView returns without throwing; callers read it once the
        /// dialog has closed.
        /// </summary>
        public bool bViewSavetSucceeded;

        public frmCreateView(ref Tools roTools, int iActiveView, string sFile, int iObjectType, int iAdvancedView)
            : base(roTools, iActiveView, sFile, iObjectType, iAdvancedView) { Build(); }

        /// <summary>
        /// Report form: object type 6 and usage 0, with the view type serving both as iKind and as
        /// ViewCategory.
        /// </summary>
        public frmCreateView(ref Tools roTools, string sFile, int iViewType)
            : base(roTools, iViewType, sFile, 6, 0) { ViewCategory = iViewType; Build(); }

        private void Build()
        {
            lblMessage.Text = "Save the current layout as a new view.";
            CancelButton = AddButton("Cancel", DialogResult.Cancel);
            AcceptButton = AddButton("Save", DialogResult.OK, (s, e) =>
            {
                try
                {
                    if (txtName.Text.Trim().Length == 0) throw new Exception("Enter a name for the view.");
                    // A ViewCategory of 0 or more overrides iKind as the view type.
                    SaveView(0, txtName.Text.Trim(), ViewCategory >= 0 ? ViewCategory : iKind, 0);
                    bViewSavetSucceeded = true;
                }
                catch (Exception oEx)
                {
                    MessageBox.Show(oEx.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // None cancels the close that the Save button's OK result would cause, so the
                    // user can correct the input.
                    DialogResult = DialogResult.None;
                }
            });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            grdDetails.Visible = false;
            // With the grid hidden, the dialog shrinks to the input strip and the buttons.
            ClientSize = new Size(440, 170);
        }
    }

    /// <summary>Saves the current layout over a view the user picks (or as a new one).</summary>
    public class frmSaveView : frmViewBase
    {
        /// <summary>
        /// When true, the name and share inputs are disabled, and Save can only replace the
        /// selected view.
        /// </summary>
        public bool bWindowCallOnlyforReplace;
        public int iViewType = -1;
        /// <summary>The view to select at first.</summary>
        public int iSelectedFileID = -1;
        /// <summary>The object (e.g. WBS) whose default view the saved one becomes.</summary>
        public int ObjectId;

        public frmSaveView(ref Tools roTools, int iActiveView, string sFile, int iObjectType, int iAdvancedView)
            : base(roTools, iActiveView, sFile, iObjectType, iAdvancedView) { Build(); }

        public frmSaveView(ref Tools roTools, string sFile, int iViewTypeOfReport)
            : base(roTools, iViewTypeOfReport, sFile, 6, 0) { iViewType = iViewTypeOfReport; Build(); }

        private void Build()
        {
            lblMessage.Text = "Select the view to replace with the current layout.";
            CancelButton = AddButton("Cancel", DialogResult.Cancel);
            AcceptButton = AddButton("Save", DialogResult.OK, (s, e) =>
            {
                try
                {
                    DataRowView v = grdDetails.CurrentRow != null ? grdDetails.CurrentRow.DataBoundItem as DataRowView : null;
                    // A typed name wins over the grid selection and saves a new view, but only
                    // when replace-only is off. Otherwise the selected row's VIEW_ID is replaced,
                    // and with neither a name nor a selection, Save reports an error.
                    if (txtName.Text.Trim().Length > 0 && !bWindowCallOnlyforReplace) SaveView(0, txtName.Text.Trim(), iViewType >= 0 ? iViewType : iKind, ObjectId);
                    else if (v != null) SaveView(GwDb.Int(v["VIEW_ID"]), null, iViewType, ObjectId);
                    else throw new Exception("Select a view.");
                }
                catch (Exception oEx)
                {
                    MessageBox.Show(oEx.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.None;
                }
            });
        }

        protected override void OnLoad(EventArgs e)
        {
            // Read here rather than in the constructor because callers set
            // bWindowCallOnlyforReplace after construction.
            txtName.Enabled = chkShared.Enabled = !bWindowCallOnlyforReplace;
            try
            {
                Tools o = oTools;
                DataSet oDs = new DataSet();
                string sErr = string.Empty;
                // Views are fetched for the object type and ObjectId. When a view type is set,
                // rows of other types are removed locally.
                new cUtilities(ref o).GetViewDetails(ref oDs, iViewType, iObjectType, 0, ObjectId, 0, ref sErr, -1);
                DataTable oDt = oDs.Tables.Count > 0 ? oDs.Tables[0] : new DataTable();
                if (iViewType >= 0 && oDt.Columns.Contains("VIEW_TYPE"))
                    foreach (DataRow r in oDt.Rows.Cast<DataRow>().Where(x => GwDb.Int(x["VIEW_TYPE"], -1) != iViewType).ToList()) oDt.Rows.Remove(r);
                DataSet oShow = new DataSet();
                // Only VIEW_ID and VIEW_NAME are shown, and VIEW_ID is passed to ShowTable as the
                // key column.
                oShow.Tables.Add(oDt.DefaultView.ToTable(false, oDt.Columns.Contains("VIEW_ID") ? new[] { "VIEW_ID", "VIEW_NAME" } : new string[0]));
                ShowTable(oShow, "VIEW_ID");
            }
            catch (Exception oEx)
            {
                // A load error goes to the label instead of a message box, and the dialog still
                // opens.
                lblMessage.Text = oEx.Message;
            }
            base.OnLoad(e);
            // Each time binding completes, the row whose VIEW_ID equals iSelectedFileID becomes
            // current. Setting CurrentCell is what moves the current row that Save reads.
            grdDetails.DataBindingComplete += (s, a) =>
            {
                foreach (DataGridViewRow r in grdDetails.Rows)
                    if (r.DataBoundItem is DataRowView && GwDb.Int(((DataRowView)r.DataBoundItem)["VIEW_ID"]) == iSelectedFileID) grdDetails.CurrentCell = r.Cells[r.Cells.Count - 1];
            };
        }
    }
    #endregion

    #region Menu and nav bar configuration
    /// <summary>Checked list of named items with Up/Down, the base of the configuration dialogs.</summary>
    public abstract class frmConfigureBase : frmUtilityDialog
    {
        protected readonly CheckedListBox lstItems = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        /// <summary>
        /// Item names in list order. Index i always matches item i of lstItems, because Move
        /// changes both lists together.
        /// </summary>
        protected readonly List<string> lNames = new List<string>();

        protected frmConfigureBase()
        {
            Controls.Add(lstItems);
            lstItems.BringToFront();
            CancelButton = AddButton("Cancel", DialogResult.Cancel);
            AcceptButton = AddButton("Save", DialogResult.OK, (s, e) => SaveConfiguration());
            AddButton("Down", DialogResult.None, (s, e) => Move(1));
            AddButton("Up", DialogResult.None, (s, e) => Move(-1));
        }

        protected void AddItem(string sName, string sCaption, bool bVisible)
        {
            lNames.Add(sName);
            // Ampersands are removed so mnemonic markers do not show; for example, "&Open" is
            // listed as "Open".
            lstItems.Items.Add(sCaption.Replace("&", string.Empty), bVisible);
        }

        private void Move(int iStep)
        {
            // An iStep of -1 moves the selected item up and 1 moves it down. Nothing happens with
            // no selection or at either end, so moving the first item up does nothing.
            int i = lstItems.SelectedIndex, j = i + iStep;
            if (i < 0 || j < 0 || j >= lstItems.Items.Count) return;
            object o = lstItems.Items[i]; bool b = lstItems.GetItemChecked(i); string s = lNames[i];
            lstItems.Items.RemoveAt(i); lNames.RemoveAt(i);
            lstItems.Items.Insert(j, o); lNames.Insert(j, s);
            // The check state is saved and set again because Insert adds the item unchecked.
            lstItems.SetItemChecked(j, b);
            lstItems.SelectedIndex = j;
        }

        protected IEnumerable<KeyValuePair<string, bool>> Items()
        {
            // The sequence is lazy: the ticks are read when it is enumerated, which
            // SaveConfiguration does right away.
            return lNames.Select((s, i) => new KeyValuePair<string, bool>(s, lstItems.GetItemChecked(i)));
        }

        protected abstract void SaveConfiguration();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            grdDetails.Visible = false;
            ClientSize = new Size(380, 380);
        }
    }

    /// <summary>Which items of a context menu the user sees, and in which order (saved per user).</summary>
    public class frmConfigureDetails : frmConfigureBase
    {
        private Tools oTools;
        private ContextMenuStrip oMenu;
        private readonly string sProject, sMenuName, sFormName;
        private readonly int iObject;
        /// <summary>Names of the menu's items as the window keeps them (its objCmnu), whose index is an item's SL_NO.</summary>
        private readonly List<string> lOriginalNames;

        public frmConfigureDetails(ref ContextMenuStrip roMenu, ref object[] roItems, ref Tools roTools, ref string rsProject, ref string rsMenuName, ref string rsFormName, Enum eConfigure)
        {
            oTools = roTools; oMenu = roMenu; sProject = rsProject; sMenuName = rsMenuName; sFormName = rsFormName;
            // The WBS window keeps its task menu under the task object (JOB); the other menus under their own kind.
            iObject = eConfigure.Equals(Shared.Enumerators.ConfigureDetail.Task) ? (int)Shared.NucleusEnumerators.Nucleus_Objects.JOB : Convert.ToInt32(eConfigure);
            Text = roTools.ApplicationName;
            lblMessage.Text = "Tick the menu items to show and order them.";
            // Saved rows for this form, menu, project and object supply the order and the VISIBLE
            // flags.
            DataTable oSaved = DocumentTools.MenuItems(roTools, sFormName, sMenuName, sProject, iObject);
            // Items passed in are used instead of the menu's own Items whenever the array is
            // non-empty.
            object[] aMenuItems = roItems != null && roItems.Length > 0 ? roItems : roMenu.Items.Cast<object>().ToArray();
            // Entries that are not ToolStripItems keep a null name, so positions still line up
            // with SL_NO.
            lOriginalNames = aMenuItems.Select(o => (o as ToolStripItem)?.Name).ToList();
            // Separators and unnamed items are not offered for configuration.
            IEnumerable<ToolStripItem> oItems = aMenuItems.OfType<ToolStripItem>().Where(i => !(i is ToolStripSeparator) && i.Name.Length > 0);
            // Items found in the saved rows come first, in saved order. Unsaved items sort last
            // with int.MaxValue and keep their menu order, because OrderBy is stable.
            foreach (ToolStripItem i in oItems.OrderBy(i => oSaved.Rows.Cast<DataRow>().Select(r => r["MENU_ITEM_NAME"].ToString()).ToList().IndexOf(i.Name) is int p && p >= 0 ? p : int.MaxValue))
            {
                DataRow[] a = oSaved.Select("MENU_ITEM_NAME = '" + i.Name.Replace("'", "''") + "'");
                // An item with no saved row starts ticked.
                AddItem(i.Name, i.Text, a.Length == 0 || GwDb.Int(a[0]["VISIBLE"], 1) == 1);
            }
        }

        protected override void SaveConfiguration()
        {
            try
            {
                // The configuration is saved first, then CorrectMenuPosition re-applies the saved
                // order to the live menu. iObject is cast back to ConfigureDetail for that call.
                DocumentTools.SaveMenuItems(oTools, sFormName, sMenuName, sProject, iObject, Items(), lOriginalNames);
                Tools o = oTools;
                new DocumentTools(ref o).CorrectMenuPosition(ref oMenu, sFormName, sMenuName, sProject, (Shared.Enumerators.ConfigureDetail)iObject);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
            }
        }
    }

    /// <summary>Which operations (items) of a nav bar the user sees (saved per user).</summary>
    public class frmConfigureOperations : frmConfigureBase
    {
        public string sControlPath = string.Empty;
        private Tools oTools;
        private NavBarControl oNavBar;
        private readonly string sFormName, sModule;
        private readonly int iObject;

        public frmConfigureOperations(ref Tools roTools, ref NavBarControl roNavBar, string sForm, string sModuleName, int iObjectType)
        {
            oTools = roTools; oNavBar = roNavBar; sFormName = sForm; sModule = sModuleName; iObject = iObjectType;
            Text = roTools.ApplicationName;
            lblMessage.Text = "Tick the operations to show.";
            DataTable oSaved = DocumentTools.MenuItems(roTools, sFormName, roNavBar.Name, sModule, iObject);
            // Unnamed nav bar items are skipped.
            foreach (NavBarItem i in roNavBar.Items.Where(i => !string.IsNullOrEmpty(i.Name)))
            {
                DataRow[] a = oSaved.Select("MENU_ITEM_NAME = '" + i.Name.Replace("'", "''") + "'");
                // Without a saved row, the item's current Visible value decides the tick.
                AddItem(i.Name, i.Caption, a.Length == 0 ? i.Visible : GwDb.Int(a[0]["VISIBLE"], 1) == 1);
            }
        }

        protected override void SaveConfiguration()
        {
            try
            {
                // Unlike the menu dialog, no original-name list is passed here.
                DocumentTools.SaveMenuItems(oTools, sFormName, oNavBar.Name, sModule, iObject, Items());
                string sErr = string.Empty;
                Tools o = oTools;
                // Reloads the nav bar from the saved rows so the change shows at once.
                new DocumentTools(ref o).LoadCustomisedNavBar(ref oNavBar, sFormName, sModule, iObject, ref sErr);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
            }
        }
    }
    #endregion
}
