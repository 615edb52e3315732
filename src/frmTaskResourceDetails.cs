/*
 * Shows the resources of a task in a grid, bound to the first table of oDsResourceDetails, and
 * lets the user edit the budgeted DURATION when the form is opened as editable. Before showing the
 * form, callers fill oDsResourceDetails and a snapshot copy, oDsCopyResourceDetails, whose rows
 * are in the same order, and may also fill oDsPublicResources. OK compares each row with the
 * snapshot row at the same index and marks changed rows. It then totals DURATION across every row
 * of each changed login and writes that total into the matching row of oDsPublicResources. Cancel
 * swaps oDsResourceDetails for a fresh copy of the snapshot, and errors are logged through oTools
 * and shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using WorkBreakdown;

namespace WorkBreakdown
{
    public class frmTaskResourceDetails : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraGrid.GridControl gcTaskResourceDetails;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTaskResDetails;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraGrid.Columns.GridColumn gcRole;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserName;
        private DevExpress.XtraGrid.Columns.GridColumn gcLoginName;
        private DevExpress.XtraGrid.Columns.GridColumn gcBudgetedDuration;
        private DevExpress.XtraGrid.Columns.GridColumn gcActualDuration;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repBudgDur;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repActualDur;
        private TextBox txtFocus;

        private Shared.Tools oTools;
        /// <summary>
        /// Receives the per-login duration totals on OK; when it is null or empty, the totals are
        /// computed but not written anywhere.
        /// </summary>
        public DataSet oDsPublicResources;
        private Panel panel1;
        private Panel panel2;
        private System.ComponentModel.Container components = null;

        public DataSet oDsResourceDetails = new DataSet();
        /// <summary>
        /// Snapshot of the original values; btnOk_Click pairs its rows with oDsResourceDetails by
        /// position, so both first tables need the same row count and order.
        /// </summary>
        public DataSet oDsCopyResourceDetails = new DataSet(); 

        public bool sUpdate = false;
        /// <summary>
        /// Set only by the two-argument constructor, so the parameterless constructor leaves the
        /// form read-only.
        /// </summary>
        private bool bAllowEdit = false;
        
        /// <summary>
        /// Leaves oTools null and bAllowEdit false.
        /// </summary>
        public frmTaskResourceDetails()
        {
            InitializeComponent();          
        }

        /// <summary>
        /// The same Tools instance is used for error logging and passed to the WEI manager in the
        /// Load handler.
        /// </summary>
        public frmTaskResourceDetails(ref Shared.Tools roTools, bool bIsEditable)
        {
            InitializeComponent();
            oTools = roTools;
            bAllowEdit = bIsEditable;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// DURATION is the only column left editable, and ACTUAL_DURATION is marked read-only; the
        /// role sort applies to the view only, so the DataTable row order that btnOk_Click relies
        /// on stays unchanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskResourceDetails));
            this.gcTaskResourceDetails = new DevExpress.XtraGrid.GridControl();
            this.gvTaskResDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcRole = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLoginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBudgetedDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repBudgDur = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcActualDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repActualDur = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtFocus = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gcTaskResourceDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTaskResDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repBudgDur)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repActualDur)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcTaskResourceDetails
            // 
            resources.ApplyResources(this.gcTaskResourceDetails, "gcTaskResourceDetails");
            this.gcTaskResourceDetails.MainView = this.gvTaskResDetails;
            this.gcTaskResourceDetails.Name = "gcTaskResourceDetails";
            this.gcTaskResourceDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repBudgDur,
            this.repActualDur});
            this.gcTaskResourceDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTaskResDetails});
            // 
            // gvTaskResDetails
            // 
            this.gvTaskResDetails.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcRole,
            this.gcUserName,
            this.gcLoginName,
            this.gcBudgetedDuration,
            this.gcActualDuration});
            this.gvTaskResDetails.GridControl = this.gcTaskResourceDetails;
            this.gvTaskResDetails.Name = "gvTaskResDetails";
            this.gvTaskResDetails.OptionsMenu.EnableColumnMenu = false;
            this.gvTaskResDetails.OptionsMenu.EnableFooterMenu = false;
            this.gvTaskResDetails.OptionsView.ColumnAutoWidth = false;
            this.gvTaskResDetails.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcRole, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gcRole
            // 
            resources.ApplyResources(this.gcRole, "gcRole");
            this.gcRole.FieldName = "GROUP_DESC";
            this.gcRole.Name = "gcRole";
            this.gcRole.OptionsColumn.AllowEdit = false;
            this.gcRole.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcRole.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcRole.OptionsColumn.ShowInCustomizationForm = false;
            this.gcRole.OptionsFilter.AllowAutoFilter = false;
            this.gcRole.OptionsFilter.AllowFilter = false;
            // 
            // gcUserName
            // 
            resources.ApplyResources(this.gcUserName, "gcUserName");
            this.gcUserName.FieldName = "USER_NAME";
            this.gcUserName.Name = "gcUserName";
            this.gcUserName.OptionsColumn.AllowEdit = false;
            this.gcUserName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcUserName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcUserName.OptionsColumn.ShowInCustomizationForm = false;
            this.gcUserName.OptionsFilter.AllowAutoFilter = false;
            this.gcUserName.OptionsFilter.AllowFilter = false;
            // 
            // gcLoginName
            // 
            resources.ApplyResources(this.gcLoginName, "gcLoginName");
            this.gcLoginName.FieldName = "LOGIN_NAME";
            this.gcLoginName.Name = "gcLoginName";
            this.gcLoginName.OptionsColumn.AllowEdit = false;
            this.gcLoginName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcLoginName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcLoginName.OptionsColumn.ShowInCustomizationForm = false;
            this.gcLoginName.OptionsFilter.AllowAutoFilter = false;
            this.gcLoginName.OptionsFilter.AllowFilter = false;
            // 
            // gcBudgetedDuration
            // 
            resources.ApplyResources(this.gcBudgetedDuration, "gcBudgetedDuration");
            this.gcBudgetedDuration.ColumnEdit = this.repBudgDur;
            this.gcBudgetedDuration.FieldName = "DURATION";
            this.gcBudgetedDuration.Name = "gcBudgetedDuration";
            this.gcBudgetedDuration.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcBudgetedDuration.OptionsColumn.AllowMove = false;
            this.gcBudgetedDuration.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcBudgetedDuration.OptionsColumn.ShowInCustomizationForm = false;
            this.gcBudgetedDuration.OptionsFilter.AllowAutoFilter = false;
            this.gcBudgetedDuration.OptionsFilter.AllowFilter = false;
            // 
            // repBudgDur
            // 
            resources.ApplyResources(this.repBudgDur, "repBudgDur");
            this.repBudgDur.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repBudgDur.Mask.EditMask = resources.GetString("repBudgDur.Mask.EditMask");
            this.repBudgDur.MaxLength = 18;
            this.repBudgDur.MaxValue = new decimal(new int[] {
            1874919423,
            2328306,
            0,
            0});
            this.repBudgDur.Name = "repBudgDur";
            // 
            // gcActualDuration
            // 
            resources.ApplyResources(this.gcActualDuration, "gcActualDuration");
            this.gcActualDuration.ColumnEdit = this.repActualDur;
            this.gcActualDuration.FieldName = "ACTUAL_DURATION";
            this.gcActualDuration.Name = "gcActualDuration";
            this.gcActualDuration.OptionsColumn.AllowEdit = false;
            this.gcActualDuration.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcActualDuration.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcActualDuration.OptionsColumn.ReadOnly = true;
            this.gcActualDuration.OptionsColumn.ShowInCustomizationForm = false;
            this.gcActualDuration.OptionsFilter.AllowAutoFilter = false;
            this.gcActualDuration.OptionsFilter.AllowFilter = false;
            // 
            // repActualDur
            // 
            resources.ApplyResources(this.repActualDur, "repActualDur");
            this.repActualDur.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repActualDur.Name = "repActualDur";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtFocus
            // 
            resources.ApplyResources(this.txtFocus, "txtFocus");
            this.txtFocus.Name = "txtFocus";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.txtFocus);
            this.panel1.Controls.Add(this.btnOk);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gcTaskResourceDetails);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // frmTaskResourceDetails
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTaskResourceDetails";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmTaskResourceDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gcTaskResourceDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTaskResDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repBudgDur)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repActualDur)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Localisation
        /// <summary>
        /// Hands the form to CGuiApi.CustomiseUI; a result other than 1 and any exception are
        /// ignored, so the form still opens uncustomised.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi oStudio = new Shared.CGuiApi();
            System.Windows.Forms.Form oForm = null;
            string sType = string.Empty;

            try
            {
                oForm = this;

                if (oStudio.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oForm, ref sType) != 1)
                    return;
            }
            catch
            {
            }
        }
        #endregion

        #region Form Load
        private void frmTaskResourceDetails_Load(object sender, EventArgs e)
        {
            try
            {
                this.StartPosition = FormStartPosition.CenterScreen;

                if (oDsResourceDetails != null && oDsResourceDetails.Tables.Count > 0)
                {
                    // Binding to DefaultView writes grid edits straight into the rows of
                    // Tables[0], which btnOk_Click then reads.
                    gcTaskResourceDetails.DataSource = oDsResourceDetails.Tables[0].DefaultView;
                }

                // Both the OK button and grid editing follow bAllowEdit, so a read-only form can
                // only be closed through Cancel.
                if (bAllowEdit == false)
                {
                    btnOk.Enabled = false;
                    gvTaskResDetails.OptionsBehavior.Editable = false;
                }
                else
                {
                    btnOk.Enabled = true;
                    gvTaskResDetails.OptionsBehavior.Editable = true;
                }
                #region WEI Code
                Shared.CWEIManager Wei = null;
                object FormReference;

                Wei = new Shared.CWEIManager(ref oTools);
                FormReference = this;
                string sErrorMessage = string.Empty;

                // A result other than 1 from Initialise is ignored and the load carries on.
                if (Wei.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref FormReference, ref sErrorMessage) != 1)
                {

                }
                #endregion
            }
            catch (Exception ex)
            {
                // A failure while logging is swallowed so that the message box is still shown.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, " WBS");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Localise the user interface
            Localise();
        }
        #endregion

        #region Cancel Button
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Discards the user's edits by replacing the reference rather than reverting rows;
                // AcceptChanges leaves the copy with every row in the Unchanged state.
                oDsResourceDetails = null;
                oDsResourceDetails = oDsCopyResourceDetails.Copy();
                oDsResourceDetails.AcceptChanges();
                this.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, " WBS");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region Ok Button
        private void btnOk_Click(object sender, EventArgs e)
        {
            int iCount = 0;
            string sLoginName = string.Empty;

            try
            {
                // Moving focus off the grid closes an open cell editor so its value is posted to
                // the row before DURATION is read.
                txtFocus.Focus();

                // With no rows there is nothing to compare, so the form just closes.
                if (oDsResourceDetails == null || oDsResourceDetails.Tables.Count == 0 || oDsResourceDetails.Tables[0].Rows.Count == 0)
                {
                    this.Close();
                    return;
                }

                // Sized for the worst case; only the first iCount entries are filled.
                DataRow[] foundRows = new DataRow[oDsResourceDetails.Tables[0].Rows.Count];
                for (int i = 0; i < oDsResourceDetails.Tables[0].Rows.Count; i++)
                {
                    double dBudgDur = 0;
                    double dBudgDur_New = 0;
                    DataRow drCopyRow = oDsCopyResourceDetails.Tables[0].Rows[i];
                    DataRow drRow = oDsResourceDetails.Tables[0].Rows[i];

                    // TryParse yields 0 for DBNull or unparsable text, so a blank changed to 0
                    // counts as unchanged, while 8 changed to 10 counts as a change.
                    double.TryParse(drCopyRow["DURATION"].ToString(), out dBudgDur);
                    double.TryParse(drRow["DURATION"].ToString(), out dBudgDur_New);

                    if (dBudgDur != dBudgDur_New)
                    {
                        // Rows with status "A" keep it; every other changed row becomes "U".
                        if(drRow["ROW_STATUS"].ToString() != "A")
                        {
                            drRow["ROW_STATUS"] = "U";
                        }
                        foundRows[iCount] = drRow;
                        iCount++;
                    }
                }
                // Once accepted, DataRowState no longer shows the edits, so ROW_STATUS is the only
                // remaining change marker.
                oDsResourceDetails.Tables[0].AcceptChanges();

                if (iCount > 0)
                {
                    if(oDsResourceDetails != null && oDsResourceDetails.Tables.Count > 0 && oDsResourceDetails.Tables[0].Rows.Count > 0)
                    {
                        for (int iCnt = 0; iCnt < iCount; iCnt++)
                        {
                            sLoginName = string.Empty;
                            sLoginName = foundRows[iCnt]["LOGIN_NAME"].ToString();
                            // Quotes are doubled for the Select filter expression, so O'Neil
                            // becomes O''Neil.
                            string sFilterLogin = sLoginName.Replace("'", "''");
                            DataRow[] foundLoginRows = new DataRow[oDsResourceDetails.Tables[0].Rows.Count];
                            // Select returns every row for this login, unchanged ones included, so
                            // the total covers all of the login's roles: rows of 8 and 10 give 18.
                            // A login changed in two rows is totalled and written twice, with the
                            // same result.
                            foundLoginRows = oDsResourceDetails.Tables[0].Select("LOGIN_NAME='" + sFilterLogin + "'");

                            double dDuration = 0;

                            foreach (DataRow drRow in foundLoginRows)
                            {
                                double dBudgDur = 0;
                                double.TryParse(drRow["DURATION"].ToString(), out dBudgDur);
                                dDuration = dDuration + dBudgDur;
                            }

                            DataRow[] foundRes = new DataRow[1];
                            if(oDsPublicResources != null && oDsPublicResources.Tables.Count > 0 && oDsPublicResources.Tables[0].Rows.Count > 0)
                            {
                                // Only the first matching public row receives the total; any "A"
                                // status on it is kept, as for the detail rows.
                                foundRes = oDsPublicResources.Tables[0].Select("LOGIN_NAME='" + sFilterLogin + "'");
                                foundRes[0]["DURATION"] = dDuration;
                                if (foundRes[0]["ROW_STATUS"].ToString() != "A")
                                    foundRes[0]["ROW_STATUS"] = "U";
                                // Accepts changes across the whole public DataSet, so callers also
                                // have to rely on ROW_STATUS there.
                                oDsPublicResources.AcceptChanges();
                            }
                        }
                    }
                }
                this.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, " WBS");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion
    }
}
