/*
 * Shows the users assigned to one work-breakdown item in a tree list, with a permission checkbox
 * and duration columns, and lets that user list be changed and saved. The dataset constructor
 * copies the caller's user table into moDsWBSUsers. Load binds that table, and the Users button
 * hands the same dataset to a search dialog and re-binds it afterwards. Rows carry a ROW_STATUS
 * value: 'D' rows stay hidden by the view filter, and only after Update saves the set through
 * WBSTools are they removed and 'A' rows turned into 'O'. iIsUpdated and moDsWBSUsers are public
 * so the caller can read the outcome once the dialog closes.
 */
namespace WorkBreakdown
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.ViewInfo;
    using global::WMsg;
    using global::Search;
    using global::Shared;
    using global::Utilities;
    using global::WSecurity;

    public class frmWBSUsers : Form
    {
        /// <summary>
        /// Mouse arguments from the latest MouseDown on the tree; the double-click handler
        /// hit-tests with these rather than its own arguments.
        /// </summary>
        private MouseEventArgs oMEA;
        private RepositoryItemCheckEdit riceWBS_Permission;
        private ToolTipController toolTipController;
        private TreeListColumn tlcThresholdDuration;
        private TreeListColumn tlcSheduledDuration;
        private TreeListColumn tlcA_Duration;
        private Button btnUpdate;
        private Button btnClose;
        private TreeList xtlWBSUsers;
        private TreeListColumn tlcLoginName;
        private TreeListColumn tlcWBSPermission;
        private TreeListColumn tlcUserName;
        private Label lblCaption;
        private Button btnUsers;
        private IContainer components;
        private global::Shared.Tools oTools;
        private WBSFunctions oWFTools;
        /// <summary>
        /// True while Shift alone is held over the tree: set in KeyDown, cleared in KeyUp and after
        /// the details dialog opens. It gates the double-click that opens user details.
        /// </summary>
        private bool bShift = false;
        private DataSet oDs = new DataSet();
        /// <summary>
        /// Stays -1 until btnUpdate_Click saves successfully and sets it to 1, so the caller can
        /// tell after closing whether a save happened.
        /// </summary>
        public int iIsUpdated = -1;
        /// <summary>
        /// Working copy of the user list that the grid binds to, the search dialog edits and Update
        /// sends; public so the caller can read the result.
        /// </summary>
        public DataSet moDsWBSUsers = new DataSet();
        /// <summary>
        /// True only when the dataset constructor was used; Load binds and displays rows only in
        /// that case.
        /// </summary>
        private readonly bool rbUsersCollectedbyNucleus = false;
        private DataSet oDsWBSUsers = new DataSet();
        private int iWBS_ID = 0;
        /// <summary>
        /// Zero means a plain WBS, whose list can be edited and saved; above zero, Load disables
        /// Update and Users, and new rows default to no permission.
        /// </summary>
        private int iORDER_ID = 0;
        /// <summary>
        /// Index of the last baseline revision column; SetColumnAndDuration creates columns 0
        /// through this value.
        /// </summary>
        private int iColumnNo = 0;
        /// <summary>
        /// Public switch the caller must set to 1 before the form loads, or Update and Users are
        /// disabled when the order is zero.
        /// </summary>
        public int iISEditMode = 0;
        private TreeListColumn tlcBaselineDuration = null;
        /// <summary>
        /// Collects the baseline columns built in SetColumnAndDuration so they can be added to the
        /// tree in one AddRange call.
        /// </summary>
        private List<TreeListColumn> lstcl = new List<TreeListColumn>();

        public frmWBSUsers(ref global::Shared.Tools roTools, int iWBSID)
        {
            this.InitializeComponent();
            this.oTools = roTools;
            this.iWBS_ID = iWBSID;
            this.iORDER_ID = 0;
        }

        /// <summary>
        /// DataSet.Copy duplicates schema and rows, so edits made here leave the caller's dataset
        /// untouched until the caller reads moDsWBSUsers back.
        /// </summary>
        public frmWBSUsers(ref global::Shared.Tools roTools, DataSet roDsWBSUsers, int iOrderID, int iWBSID)
        {
            this.InitializeComponent();
            this.oTools = roTools;
            this.moDsWBSUsers = roDsWBSUsers.Copy();
            this.rbUsersCollectedbyNucleus = true;
            this.iORDER_ID = iOrderID;
            this.iWBS_ID = iWBSID;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout, with text and positions taken from resources. The tree is not editable,
        /// and the permission column shows a read-only checkbox. Tree, tooltip, button and Load
        /// events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmWBSUsers));
            this.riceWBS_Permission = new RepositoryItemCheckEdit();
            this.btnUpdate = new Button();
            this.btnClose = new Button();
            this.xtlWBSUsers = new TreeList();
            this.tlcLoginName = new TreeListColumn();
            this.tlcUserName = new TreeListColumn();
            this.tlcWBSPermission = new TreeListColumn();
            this.tlcThresholdDuration = new TreeListColumn();
            this.tlcSheduledDuration = new TreeListColumn();
            this.tlcA_Duration = new TreeListColumn();
            this.toolTipController = new ToolTipController(this.components);
            this.lblCaption = new Label();
            this.btnUsers = new Button();
            this.riceWBS_Permission.BeginInit();
            this.xtlWBSUsers.BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.riceWBS_Permission, "riceWBS_Permission");
            this.riceWBS_Permission.Name = "riceWBS_Permission";
            this.riceWBS_Permission.ValueChecked = 1m;
            this.riceWBS_Permission.ValueUnchecked = 0;
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.xtlWBSUsers.Columns.AddRange(new TreeListColumn[] { this.tlcLoginName, this.tlcUserName, this.tlcWBSPermission, this.tlcThresholdDuration, this.tlcSheduledDuration, this.tlcA_Duration });
            resources.ApplyResources(this.xtlWBSUsers, "xtlWBSUsers");
            this.xtlWBSUsers.Name = "xtlWBSUsers";
            this.xtlWBSUsers.OptionsBehavior.Editable = false;
            this.xtlWBSUsers.OptionsMenu.EnableColumnMenu = false;
            this.xtlWBSUsers.OptionsMenu.EnableFooterMenu = false;
            this.xtlWBSUsers.OptionsView.AutoWidth = false;
            this.xtlWBSUsers.OptionsView.ShowRoot = false;
            this.xtlWBSUsers.ToolTipController = this.toolTipController;
            this.xtlWBSUsers.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.xtlWBSUsers_FocusedNodeChanged);
            this.xtlWBSUsers.KeyDown += new KeyEventHandler(this.xtlWBSUsers_KeyDown);
            this.xtlWBSUsers.KeyUp += new KeyEventHandler(this.xtlWBSUsers_KeyUp);
            this.xtlWBSUsers.MouseDoubleClick += new MouseEventHandler(this.xtlWBSUsers_MouseDoubleClick);
            this.xtlWBSUsers.MouseDown += new MouseEventHandler(this.xtlWBSUsers_MouseDown);
            resources.ApplyResources(this.tlcLoginName, "tlcLoginName");
            this.tlcLoginName.FieldName = "LOGIN_NAME";
            this.tlcLoginName.Name = "tlcLoginName";
            this.tlcLoginName.OptionsColumn.AllowEdit = false;
            this.tlcLoginName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLoginName.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcUserName, "tlcUserName");
            this.tlcUserName.FieldName = "USER_NAME";
            this.tlcUserName.Name = "tlcUserName";
            this.tlcUserName.OptionsColumn.AllowEdit = false;
            this.tlcUserName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcUserName.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcWBSPermission, "tlcWBSPermission");
            this.tlcWBSPermission.ColumnEdit = this.riceWBS_Permission;
            this.tlcWBSPermission.FieldName = "WBS_PERMISSION";
            this.tlcWBSPermission.Name = "tlcWBSPermission";
            this.tlcWBSPermission.OptionsColumn.AllowEdit = false;
            this.tlcWBSPermission.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWBSPermission.OptionsColumn.ReadOnly = true;
            this.tlcWBSPermission.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcThresholdDuration, "tlcThresholdDuration");
            this.tlcThresholdDuration.FieldName = "B_DURATION";
            this.tlcThresholdDuration.Name = "tlcThresholdDuration";
            this.tlcThresholdDuration.OptionsColumn.AllowEdit = false;
            this.tlcThresholdDuration.OptionsColumn.AllowMove = false;
            this.tlcThresholdDuration.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcThresholdDuration.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcSheduledDuration, "tlcSheduledDuration");
            this.tlcSheduledDuration.FieldName = "S_DURATION";
            this.tlcSheduledDuration.Name = "tlcSheduledDuration";
            resources.ApplyResources(this.tlcA_Duration, "tlcA_Duration");
            this.tlcA_Duration.FieldName = "A_WBS_DUR";
            this.tlcA_Duration.Name = "tlcA_Duration";
            this.toolTipController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            resources.ApplyResources(this.btnUsers, "btnUsers");
            this.btnUsers.Name = "btnUsers";
            this.btnUsers.Click += new EventHandler(this.btnUsers_Click);
            resources.ApplyResources(this, "$this");
            base.Controls.Add(this.btnUsers);
            base.Controls.Add(this.lblCaption);
            base.Controls.Add(this.xtlWBSUsers);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnUpdate);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmWBSUsers";
            base.ShowInTaskbar = false;
            base.Load += new EventHandler(this.frmWBSUsers_Load);
            this.riceWBS_Permission.EndInit();
            this.xtlWBSUsers.EndInit();
            base.ResumeLayout(false);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Passes the form to CGuiApi.CustomiseUI under this assembly's name. The return code is
        /// ignored and any exception is swallowed, so a failure leaves the form as it is.
        /// </summary>
        private void Localise()
        {
            CGuiApi thiz = new CGuiApi();
            Form rofrm = null;
            string rsMessageOut = string.Empty;
            try
            {
                rofrm = this;
                if (thiz.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref rofrm, ref rsMessageOut) == 1)
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Localises the form, swaps in the type-matched checkbox editor, and then binds the
        /// supplied user list. The order and edit-mode checks only decide whether Update and Users
        /// stay enabled. A final CWEIManager initialisation runs with its result ignored. Any
        /// exception is logged, not shown.
        /// </summary>
        private void frmWBSUsers_Load(object sender, EventArgs e)
        {
            try
            {
                this.oTools.Localize(this, Enumerators.FormID.formWBSEditUsersTool);
                this.oWFTools = new WBSFunctions(ref this.oTools);
                this.SetRepository4TreeList();
                if ((this.rbUsersCollectedbyNucleus && (this.moDsWBSUsers != null)) && (this.moDsWBSUsers.Tables.Count > 0))
                {
                    // For an order the list is read-only. With order zero, editing stays on only
                    // when the caller set iISEditMode to 1.
                    if (this.iORDER_ID > 0)
                    {
                        this.btnUpdate.Enabled = false;
                        this.btnUsers.Enabled = false;
                    }
                    if (this.iORDER_ID == 0)
                    {
                        this.lblCaption.Text = MsgManager.GetCaptions("M_8543");
                        if (this.iISEditMode != 1)
                        {
                            this.btnUpdate.Enabled = false;
                            this.btnUsers.Enabled = false;
                        }
                    }
                    this.DisplaySelectedList();
                }
                this.Localise();
                CWEIManager thiz = new CWEIManager(ref this.oTools);
                object roForm = this;
                string rsMessage = string.Empty;
                if (thiz.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref roForm, ref rsMessage) == 1)
                {
                }
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Does nothing unless the order is zero. It saves moDsWBSUsers through Nucleus_UpdateWBS,
        /// and any return other than 1 is thrown and shown. After a save, the local copy is brought
        /// into line with what was stored, the success message appears and the form closes.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            global::Shared.NucleusEnumerators.SecurityAccess nAccessType = (global::Shared.NucleusEnumerators.SecurityAccess)0;
            DataSet nDataSet;
            string rsMessage = string.Empty;
            DataRow[] drf = null;
            DataRow[] drfDeleted = null;
            try
            {
                WSecurity.CSecurity security = new WSecurity.CSecurity(ref this.oTools);
                if (this.iORDER_ID == 0)
                {
                    WBSTools wbsTool = new WBSTools(ref this.oTools);
                    if (wbsTool.Nucleus_UpdateWBS(this.iWBS_ID, "", "", 0, "", this.moDsWBSUsers, out nDataSet, ref rsMessage) != 1)
                    {
                        throw new Exception(rsMessage);
                    }
                    // Set before the local cleanup, so the caller sees the save even if a later
                    // step throws.
                    this.iIsUpdated = 1;
                    if ((this.moDsWBSUsers != null) && (this.moDsWBSUsers.Tables.Count > 0))
                    {
                        // Newly added rows become ordinary 'O' rows, so a later save does not send
                        // them as additions again.
                        drf = this.moDsWBSUsers.Tables[0].Select("ROW_STATUS = 'A'");
                        if ((drf != null) && (drf.Length != 0))
                        {
                            for (int i = 0; i < drf.Length; i++)
                            {
                                drf[i]["ROW_STATUS"] = 'O';
                            }
                            this.moDsWBSUsers.AcceptChanges();
                        }
                        // Rows marked deleted were only hidden by the view filter. Now that the
                        // deletion is saved, they are removed from the table itself.
                        drfDeleted = this.moDsWBSUsers.Tables[0].Select("ROW_STATUS = 'D'");
                        if ((drfDeleted != null) && (drfDeleted.Length != 0))
                        {
                            for (int i = 0; i < drfDeleted.Length; i++)
                            {
                                this.moDsWBSUsers.Tables[0].Rows.Remove(drfDeleted[i]);
                            }
                            this.moDsWBSUsers.AcceptChanges();
                        }
                    }
                    MessageBox.Show(MsgManager.GetMessage("M_4474"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        private void btnUsers_Click(object sender, EventArgs e)
        {
            this.SelectUsers();
        }

        /// <summary>
        /// Shows a wait message and cursor while the search dialog edits moDsWBSUsers by reference.
        /// A non-1 result is an error only when errMsg has text; otherwise the flow goes on. The
        /// grid is rebuilt whenever the dataset still has rows, and the finally block restores the
        /// message bar and cursor on every path.
        /// </summary>
        private void SelectUsers()
        {
            int k = -1;
            string errMsg = "";
            try
            {
                try
                {
                    this.oTools.Msg(MsgManager.GetMessage("M_16939"));
                    Cursor.Current = Cursors.WaitCursor;
                    CommomSearch oCommSearch = new CommomSearch(ref this.oTools);
                    k = oCommSearch.Get_SelectUsers(ref this.moDsWBSUsers, ref errMsg, false, null);
                    if (k != 1)
                    {
                        if (errMsg.Trim().Length > 0) throw new Exception(errMsg);
                    }
                    if (!(this.moDsWBSUsers == null || this.moDsWBSUsers.Tables.Count == 0 ||
                        this.moDsWBSUsers.Tables[0].Rows.Count == 0))
                    {
                        this.DisplaySelectedList();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    try
                    {
                        this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                this.oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }



       /// <summary>
       /// Adds one decimal column per baseline revision to oDsWBSUsers and to the tree, fills each
       /// with "0.00", and then copies B_DURATION from Tables[1] rows whose WBS_REVNO matches,
       /// matched on LOGIN_NAME. Any exception, including a missing Tables[1], is swallowed. k is
       /// never changed, so every path returns -1.
       /// </summary>
       private int SetColumnAndDuration()
       {
           int k = -1;
           int revNo=-1;
           int wbsStatus=-1;

           int w = 5;
           try
           {
               if (this.oDsWBSUsers != null && this.oDsWBSUsers.Tables.Count > 0 && this.oDsWBSUsers.Tables[0].Rows.Count > 0)
               {
                   int.TryParse(this.oDsWBSUsers.Tables[0].Rows[0]["WBS_REVNO"].ToString(), out revNo);
                   int.TryParse(this.oDsWBSUsers.Tables[0].Rows[0]["STATUS"].ToString(), out wbsStatus);
                   // Example: WBS_REVNO 2 with STATUS 0 gives iColumnNo 1, so columns _0 and _1.
                   // With STATUS 1 it gives 2, so columns _0 to _2. REVNO 0 with STATUS 0 gives
                   // -1, and the loop adds nothing.
                   if (revNo >= 0||wbsStatus >0)
                   {
                       if (wbsStatus == 0)

                           this.iColumnNo =revNo-1;

                       else if (wbsStatus>0)

                           this.iColumnNo = revNo;

                       
                       // New columns are placed after the existing visible ones. With six visible
                       // columns, w is 5 and the first baseline column gets visible index 6. With
                       // none visible, w stays 5 and the same index 6 results.
                       if (this.xtlWBSUsers.VisibleColumnCount > 0)

                           w = this.xtlWBSUsers.VisibleColumnCount - 1;

                       for (int i = 0; i <= this.iColumnNo; i++)
                       {

                           this.oDsWBSUsers.Tables[0].Columns.Add("BASELINE_DURATION_" + i, typeof (decimal));

                           this.tlcBaselineDuration = new TreeListColumn();

                           this.tlcBaselineDuration.Caption = "Baseline duration_" + i;

                           this.tlcBaselineDuration.FieldName = "BASELINE_DURATION_" + i;

                           this.tlcBaselineDuration.Name = "tlcChar" + this.tlcBaselineDuration.FieldName;

                           this.tlcBaselineDuration.OptionsColumn.AllowEdit = false;

                           this.tlcBaselineDuration.OptionsColumn.AllowMoveToCustomizationForm = false;

                           this.tlcBaselineDuration.Width = 115;

                          w=tlcBaselineDuration.VisibleIndex = w + 1;

                           this.lstcl.Add(this.tlcBaselineDuration);


                           foreach (DataRow dr in this.oDsWBSUsers.Tables[0].Rows)
                           {
                               // The string is converted to the column's decimal type on
                               // assignment, so every user starts at zero for each revision.
                               dr["BASELINE_DURATION_" + i] = "0.00";
                           }


                       }

                       TreeListColumn[] tlC = this.lstcl.ToArray();

                       this.xtlWBSUsers.Columns.AddRange(tlC);

                       this.oDsWBSUsers.AcceptChanges();

                       if (this.oDsWBSUsers.Tables[1].Rows.Count > 0)
                       {
                           for (int i = 0; i <= this.iColumnNo; i++)
                           {
                               DataRow[] drf = this.oDsWBSUsers.Tables[1].Select("WBS_REVNO="+i);
                               if (drf.Length != 0)
                               {
                                   foreach (DataRow dritem in drf)
                                   {
                                       // The login is passed through oTools.CompileSQL before
                                       // being embedded in the filter. Only the first matching
                                       // user row receives the revision's value.
                                       DataRow[] result = this.oDsWBSUsers.Tables[0].Select("LOGIN_NAME='"+this.oTools.CompileSQL(dritem["LOGIN_NAME"].ToString())+"'");

                                       if (result.Length != 0)

                                           result[0]["BASELINE_DURATION_" + i] = dritem["B_DURATION"];
                                   }
                               }
                           
                           
                           }
                       }
                       return k;
                   }
               }
           }
           catch (Exception)
           {
           }
           return k;
       }


        /// <summary>
        /// Sets the three duration column captions to include the sum of their fields over all
        /// rows. When a sum has only nulls, Compute returns DBNull, which prints as empty. Errors
        /// are swallowed, so the captions keep their previous text.
        /// </summary>
        private void AssignColumnDetails()
        {
            string sSql = string.Empty;
            int k = -1;
            object oDbet = 0;
            try
            {
                if (this.oDsWBSUsers != null && this.oDsWBSUsers.Tables.Count > 0 && this.oDsWBSUsers.Tables[0].Rows.Count > 0)
                {
                    oDbet = this.oDsWBSUsers.Tables[0].Compute("SUM(B_DURATION)", "");
                    this.tlcThresholdDuration.Caption = "Contribution to Project (Threshold)(" + oDbet.ToString() + ")";
                    oDbet = this.oDsWBSUsers.Tables[0].Compute("SUM(S_DURATION)", "");
                    this.tlcSheduledDuration.Caption = MsgManager.GetCaptions("M_331") + oDbet.ToString() + ")";
                    if (this.oDsWBSUsers.Tables[0].Columns.Contains("ACT_DUR_BASED_ON"))
                    {
                        // ACT_DUR_BASED_ON in the first row picks the actual-duration field: 0
                        // binds A_PROJECT_DUR and 1 binds A_WBS_DUR. Other values, or a missing
                        // column, keep the current field name. The sum below uses whichever field
                        // is bound.
                        if (int.TryParse(this.oDsWBSUsers.Tables[0].Rows[0]["ACT_DUR_BASED_ON"].ToString(), out k))
                        {
                            if (k == 0) this.tlcA_Duration.FieldName = "A_PROJECT_DUR";
                            else if (k == 1) this.tlcA_Duration.FieldName = "A_WBS_DUR";
                        }
                    }
                    oDbet = this.oDsWBSUsers.Tables[0].Compute("SUM(" + this.tlcA_Duration.FieldName + ")", "");
                    this.tlcA_Duration.Caption = MsgManager.GetCaptions("M_309") + oDbet.ToString() + ")";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces the designer's permission editor. Int 1/0 is used for SQL Server and decimal
        /// otherwise, because a boxed int and a boxed decimal of the same number do not compare
        /// equal, so the checked values must match the type the permission column holds.
        /// </summary>
        private void SetRepository4TreeList()
        {

            RepositoryItemCheckEdit reCheckEditWBSEdit = new RepositoryItemCheckEdit();
            reCheckEditWBSEdit.AutoHeight = false;
            if (this.oTools.DB_Type == Enumerators.ControlData.DatabaseType.MsSqlServer)
            {
                reCheckEditWBSEdit.ValueChecked = (1);
                reCheckEditWBSEdit.ValueUnchecked = (0);
            }
            else
            {
                reCheckEditWBSEdit.ValueChecked = (1m);
                reCheckEditWBSEdit.ValueUnchecked = (0m);
            }
            this.xtlWBSUsers.RepositoryItems.Add(reCheckEditWBSEdit);
            this.xtlWBSUsers.Columns["WBS_PERMISSION"].ColumnEdit = reCheckEditWBSEdit;
        }

        /// <summary>
        /// Callers make sure Tables[0] exists. The table must have EDIT_WBS or WBS_PERMISSION, or
        /// the row loop throws into the caller's handler.
        /// </summary>
        private void DisplaySelectedList()
        {
            if (this.moDsWBSUsers.Tables[0].Columns.Contains("EDIT_WBS"))
            {
                // Renamed so the bound permission column, whose field name is WBS_PERMISSION,
                // finds its data.
                this.moDsWBSUsers.Tables[0].Columns["EDIT_WBS"].ColumnName = "WBS_PERMISSION";
            }
            foreach (DataRow dr in this.moDsWBSUsers.Tables[0].Rows)
            {
                if (dr["ROW_STATUS"].ToString() == "A")
                {
                    // Only new rows with no permission value get a default: 1 when there is no
                    // order, 0 when there is one. Existing rows keep their stored value.
                    if (dr["WBS_PERMISSION"].ToString() == "" && this.iORDER_ID == 0)
                    {
                        dr["WBS_PERMISSION"] = 1;
                    }
                    else if (dr["WBS_PERMISSION"].ToString() == "" && this.iORDER_ID != 0)
                    {
                        dr["WBS_PERMISSION"] = 0;
                    }
                }
            }
            this.moDsWBSUsers.AcceptChanges();
            this.xtlWBSUsers.KeyFieldName = "LOGIN_NAMe";
            // Rows marked 'D' remain in the table, so they can be sent on Update, but are hidden
            // from the tree.
            this.moDsWBSUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
            this.xtlWBSUsers.DataSource = this.moDsWBSUsers.Tables[0].DefaultView;
            if (this.xtlWBSUsers.Nodes.Count > 0)
            {
                this.xtlWBSUsers.Nodes.FirstNode.Selected = true;
            }
        }

        /// <summary>
        /// Acts only when Shift is held, exactly one node is selected, and the stored MouseDown was
        /// a left double-click on a login or user-name cell. It then opens that user's details
        /// modally.
        /// </summary>
        private void xtlWBSUsers_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.oMEA != null)
                {
                    TreeListHitInfo hitInfo;
                    Point point = new Point(this.oMEA.X, this.oMEA.Y);
                    hitInfo = this.xtlWBSUsers.CalcHitInfo(point);
                    if (hitInfo != null)
                    {
                        if (hitInfo.HitInfoType == HitInfoType.Cell)
                        {
                            if (this.xtlWBSUsers.Selection.Count == 1)
                            {
                                if (this.oMEA.Clicks == 2 && this.oMEA.Button == MouseButtons.Left)
                                {
                                    if (this.bShift)
                                    {
                                        if (hitInfo.Column.FieldName == "LOGIN_NAME" || hitInfo.Column.FieldName == "USER_NAME")
                                        {
                                            string sLoginName = this.xtlWBSUsers.Selection[0]["LOGIN_NAME"].ToString();
                                            frmBasicDetails frm = new frmBasicDetails(ref this.oTools, sLoginName);
                                            frm.ShowDialog();
                                            // Cleared here because Shift may be released while the
                                            // modal dialog has focus, in which case the tree's
                                            // KeyUp never arrives.
                                            this.bShift = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void xtlWBSUsers_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                this.oMEA = e;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the M_16486 tooltip over login and user-name cells, and only while exactly one
        /// node is selected. The cell tooltip object lets the controller tell one cell from
        /// another, so the text refreshes when the pointer moves between cells.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                string sToolTipText = string.Empty;
                if (e.SelectedControl == this.xtlWBSUsers)
                {
                    if (this.xtlWBSUsers.Selection.Count != 1) return;
                    TreeList tree = e.SelectedControl as TreeList;
                    TreeListHitInfo info = tree.CalcHitInfo(e.ControlMousePosition);
                    if (info.HitInfoType == HitInfoType.Cell)
                    {
                        object t = new TreeListCellToolTipInfo(info.Node, info.Column, null);

                        if (info.Column == this.tlcLoginName || info.Column == this.tlcUserName)
                        {
                            sToolTipText = MsgManager.GetMessage("M_16486");
                            e.Info = new ToolTipControlInfo(t, sToolTipText);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void xtlWBSUsers_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only a bare Shift counts; Shift combined with Alt or Control clears the flag.
                if (!e.Alt && !e.Control && e.Shift)
                {
                    this.bShift = true;
                }
                else
                {
                    this.bShift = false;
                }
            }
            catch
            {
            }
        }

        private void xtlWBSUsers_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
        }

        private void xtlWBSUsers_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                this.bShift = false;
            }
            catch
            {
            }
        }
    }
}
