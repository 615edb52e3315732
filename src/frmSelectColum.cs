/*
 * Shows a checklist of the columns passed in and reports which ones the user unchecked. Load
 * builds one table from the column captions of the task table plus the custom characteristic rows
 * in table 2 of the custom dataset, binds it to the tree list, then calls CWEIManager.Initialise
 * and Localise. The Select and Deselect buttons and the checkbox editor all change the SELECT
 * values of that one table, and rows marked mandatory stay checked. OK turns unchecked
 * non-mandatory rows into two comma-separated name lists in public fields, sets bIsColumns, and
 * closes with DialogResult.OK, while Close returns Cancel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


using Shared;

namespace WorkBreakdown
{
	public class frmSelectColum : System.Windows.Forms.Form
    {
        #region "DECLARATIONS"
        /// <summary>
        /// Only the columns of this table are read, never its rows. Each column's Caption becomes
        /// the visible text and its ColumnName is what gets reported back.
        /// </summary>
        private DataTable oDtTaskColumns = null;
        /// <summary>
        /// Built in Load with the checklist table at index 0. Both buttons and OK read that index,
        /// so they depend on Load having added it.
        /// </summary>
        DataSet oDscolumnNames;
        Shared.Tools oTools;
        /// <summary>
        /// Only Tables[2] is read, using its FIELD_NAME, CHAR_NAME and IS_MANDATORY fields.
        /// </summary>
        private DataSet oDsCustomChars=null;
        /// <summary>
        /// OK sets this to true only when at least one non-mandatory row is unchecked. Close sets
        /// it back to false.
        /// </summary>
        public bool bIsColumns = false;


        /// <summary>
        /// After OK this holds the COL_NAME values of the unchecked rows that came from the task
        /// table, joined with commas and with no trailing comma.
        /// </summary>
        public string sSelectedColumns = string.Empty;
               
       
        #endregion

        #region "CONSTRUCTOR/DISTRUCTOR"

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Parameterless designer constructor. It assigns no task table, no custom dataset and no
		/// tools object.
		/// </summary>
		public frmSelectColum()
		{
            InitializeComponent();
		}

        /// <summary>
        /// Stores the references passed in. Nothing is read until Load runs when the form is shown,
        /// so the fields are always set by the time they are used.
        /// </summary>
        public frmSelectColum(ref Tools  oTols,DataTable oDtSelectColumns,DataSet oDsCustom)
        {
            InitializeComponent();
            this.oDtTaskColumns = oDtSelectColumns;
            this.oDsCustomChars=oDsCustom;
            oTools=oTols;
        }
        #endregion
        private DevExpress.XtraTreeList.TreeList xtlExcelClone;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcSerialNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcExcelColumns;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnDeselect;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rCESelect;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcMandatory;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcSelect;
        #region "METHODS"
        /// <summary>
        /// The same kind of list as sSelectedColumns, but built from unchecked rows that came from
        /// the custom characteristics (IS_CUSTOM 1).
        /// </summary>
        public string sSelectedCustomCharColumns=string.Empty;  

        /// <summary>
        /// Method for loading form and its controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSelectColum_Load(object sender, System.EventArgs e)
        {
            DataTable oDtColData;
            DataColumn oDcLink;
            DataColumn oDcFields;
            DataColumn oDcSelect;
            DataColumn oDcMendatory;
            DataColumn dcData;
            DataColumn dcIsCustm;
            DataRow oDrNew;

            Shared.CWEIManager oCWEIManager;
            object oForm;
            string bReturn;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                oDscolumnNames = new DataSet();
                oDtColData = new DataTable();
                oDcLink = new DataColumn("FIELD", typeof(string));
                oDcFields = new DataColumn("LINK", typeof(Int32));
                oDcSelect = new DataColumn("SELECT", typeof(Int32));
                oDcMendatory = new DataColumn("MANDATORY", typeof(Int32));
                dcData = new DataColumn("COL_NAME", typeof(string));
                dcIsCustm = new DataColumn("IS_CUSTOM", typeof(Int32));

                // Any column whose Caption is found in this comma-joined string is marked
                // mandatory and shown with a trailing " *".
                string oManCol = "WBS Identifier,Task Identifier,Parent Task Identifier,Genealogy Identifier,Workflow Team Name";
               
                try
                {
                    // LINK numbering runs on across both loops. With three task columns, those
                    // rows get 1 to 3 and the first custom row gets 4.
                    int iLink = 1;


                    oDtColData.Columns.Add(oDcLink);
                    oDtColData.Columns.Add(oDcFields);
                    oDtColData.Columns.Add(oDcSelect);
                    oDtColData.Columns.Add(oDcMendatory);
                    oDtColData.Columns.Add(dcData);
                    oDtColData.Columns.Add(dcIsCustm);
                    // Every row starts checked (SELECT 1) with IS_CUSTOM 0. CANT_VIEW_ALL_CHILD is
                    // never listed, and PART_GENEALOGY_STRING is left out when
                    // oTools.IntegratePart is 0.
                    foreach (DataColumn oDCdr in this.oDtTaskColumns.Columns)
                    {
                        if (oDCdr.ColumnName != null)
                        {
                            if (oDCdr.ColumnName == ("CANT_VIEW_ALL_CHILD"))
                                continue;
                            if (oDCdr.ColumnName == ("PART_GENEALOGY_STRING"))
                            {
                                if (oTools.IntegratePart == 0)
                                    continue;
                            }
                            oDrNew = oDtColData.NewRow();
                            oDrNew["LINK"] = iLink++;
                            oDrNew["SELECT"] = 1;
                            oDrNew["COL_NAME"] = oDCdr.ColumnName;
                            if (oManCol.Contains(oDCdr.Caption))
                            {
                                oDrNew["MANDATORY"] = 1;
                                oDrNew["FIELD"] = oDCdr.Caption + " *";
                            }
                            else
                            {
                                oDrNew["MANDATORY"] = 0;
                                oDrNew["FIELD"] = oDCdr.Caption;
                            }
                            oDrNew["IS_CUSTOM"] =0;
                            oDtColData.Rows.Add(oDrNew);
                        }
                    }


                    string colName = string.Empty;
                    // Only consecutive repeats of FIELD_NAME are merged, because colName remembers
                    // just the previous row. Rows A, A, B give two entries, but A, B, A give
                    // three.
                    foreach (DataRow oDrNewChar in this.oDsCustomChars.Tables[2].Rows)
                    {
                        if (colName != oDrNewChar["FIELD_NAME"].ToString())
                        {
                            colName = oDrNewChar["FIELD_NAME"].ToString();
                            oDrNew = oDtColData.NewRow();
                            oDrNew["LINK"] = iLink++;
                            oDrNew["SELECT"] = 1;
                            oDrNew["COL_NAME"] = oDrNewChar["FIELD_NAME"];
                            // An empty IS_MANDATORY, which is also what a DBNull gives through
                            // ToString, counts as not mandatory. A value that is not numeric makes
                            // Convert.ToInt32 throw, which goes to the catch below.
                            if (oDrNewChar["IS_MANDATORY"].ToString() != string.Empty && Convert.ToInt32(oDrNewChar["IS_MANDATORY"].ToString()) == 1)
                            {
                                oDrNew["MANDATORY"] = 1;
                                oDrNew["FIELD"] = oDrNewChar["CHAR_NAME"].ToString() + " *";
                            }
                            else
                            {
                                oDrNew["MANDATORY"] = 0;
                                oDrNew["FIELD"] = oDrNewChar["CHAR_NAME"].ToString();
                            }
                            oDrNew["IS_CUSTOM"] = 1;
                            oDtColData.Rows.Add(oDrNew);
                        }

                    }

                    oDscolumnNames.Tables.Add(oDtColData);

                    this.xtlExcelClone.DataSource = null;
                    // The tree list is bound to the table's DefaultView, so ticking a checkbox
                    // writes 0 or 1 into that row's SELECT field. That field is what the buttons
                    // and OK read.
                    xtlExcelClone.DataSource = oDscolumnNames.Tables[0].DefaultView;
                    xtlExcelClone.KeyFieldName = "LINk";
                    oManCol = null;             
                }
                catch (Exception ex)
                {
                    
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                    }
                    catch
                    {
                    }
                    // The error is logged, then thrown again as a plain Exception carrying only
                    // the message. This skips the binding and Initialise steps, and the outer
                    // catch then shows M_1435 and logs it a second time.
                    throw new Exception(ex.Message);
                }

                oCWEIManager = null;
                oForm = null;

                oCWEIManager = new Shared.CWEIManager(ref oTools);
                oForm = (System.Windows.Forms.Form)this;
                bReturn = string.Empty;


                // Receives the manifest module name, the form name and the form itself by
                // reference. The result is compared with 1, but the branch is empty.
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oForm, ref bReturn) != 1)
                {
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1435") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
            // Runs after both a normal load and a failed one, because the outer catch does not
            // return.
            Localise();
        }

        /// <summary>
        /// Hands the form to CGuiApi.CustomiseUI together with the assembly name. Any exception is
        /// swallowed, so a failure here never stops the form from opening.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi objGui = new Shared.CGuiApi();
            Form myForm = null;
            string sError = string.Empty;
            try
            { 
                myForm = (Form)this;

              
                if (objGui.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,ref myForm, ref sError) != 1)
                {
                    return;
                }
            }
            catch
            { 
            }


        }

        
        /// <summary>
        /// Method for selecting all the Columns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelect_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Sets SELECT to 1 on every row, mandatory ones included. If Load failed before
                // the table was added, the Tables[0] lookup throws and the message is shown.
                foreach (DataRow orw in oDscolumnNames.Tables[0].Rows)
                {
                        orw["SELECT"] = 1;
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Method for deselecting all the Columns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeselect_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (DataRow orw in oDscolumnNames.Tables[0].Rows)
                {
                    // Only rows whose MANDATORY is 0 are cleared, so mandatory rows keep SELECT at
                    // 1.
                    if (orw["MANDATORY"].ToString().Equals("0"))
                        orw["SELECT"] = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Method for closing the form	 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            int iCI;
            DataRow[] orwNest=null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (oDscolumnNames.Tables.Count > 0)
                {
                    if (oDscolumnNames.Tables[0].Rows.Count > 0)
                    {
                        iCI = oDscolumnNames.Tables.Count;
                        oDscolumnNames.Tables[0].AcceptChanges();
                        // Picks the rows the user left unchecked that are not mandatory. If there
                        // are none, bIsColumns and both lists keep whatever values they had, which
                        // is false and empty on a first use.
                        orwNest = oDscolumnNames.Tables[0].Select("SELECT=0 AND MANDATORY=0");
                        if(orwNest.Length !=0)
                        {
                            bIsColumns = true;
                            sSelectedColumns = string.Empty;
                            sSelectedCustomCharColumns = string.Empty;
                            foreach (DataRow orw in orwNest)
                            {
                                // Sorts each unchecked row into one of the two lists using
                                // IS_CUSTOM. For example, unchecked task column A and custom
                                // fields B and C give sSelectedColumns "A" and
                                // sSelectedCustomCharColumns "B,C" once the trailing commas are
                                // cut.
                                if (Convert.ToInt32(orw["IS_CUSTOM"].ToString()) == 1)
                                    sSelectedCustomCharColumns += orw["COL_NAME"].ToString() + ",";
                                else
                                    sSelectedColumns += orw["COL_NAME"].ToString() + ",";
                            }

                            if (sSelectedColumns.Length > 0)
                                sSelectedColumns =sSelectedColumns.Substring(0, sSelectedColumns.Length - 1);

                            if (sSelectedCustomCharColumns.Length > 0)
                                sSelectedCustomCharColumns = sSelectedCustomCharColumns.Substring(0, sSelectedCustomCharColumns.Length - 1);
                        }
                        
                    }
                }

                this.DialogResult = DialogResult.OK; //so close( as in this.Close() ) will return Dialog.OK back to the caller
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
        }
        #endregion

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clears sSelectedColumns and bIsColumns before closing with DialogResult.Cancel.
                // Any exception while closing is swallowed.
                sSelectedColumns = string.Empty;
                bIsColumns = false;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch
            {
            }
        }

        #region "Events"


        /// <summary>
        /// Cancels a checkbox change when the first node in the tree list's selection has MANDATORY
        /// 1, so mandatory rows cannot be unchecked from the grid. When nothing is selected, the
        /// change goes through.
        /// </summary>
        private void rCESelect_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                if (xtlExcelClone.Selection.Count  > 0)
                {
                    if (Convert.ToInt32(xtlExcelClone.Selection[0].GetValue("MANDATORY").ToString())==1)
                    {
                        e.Cancel = true;
                    }
                    
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        #endregion

        private void rCESelect_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Disposes the designer container only when called with disposing true, then always passes
        /// the call on to the base form.
        /// </summary>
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectColum));
            this.xtlExcelClone = new DevExpress.XtraTreeList.TreeList();
            this.xtlcSerialNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtlcExcelColumns = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtlcMandatory = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtlcSelect = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rCESelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDeselect = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.xtlExcelClone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCESelect)).BeginInit();
            this.SuspendLayout();
            // 
            // xtlExcelClone
            // 
            this.xtlExcelClone.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.xtlcSerialNo,
            this.xtlcExcelColumns,
            this.xtlcMandatory,
            this.xtlcSelect});
            resources.ApplyResources(this.xtlExcelClone, "xtlExcelClone");
            this.xtlExcelClone.Name = "xtlExcelClone";
            this.xtlExcelClone.OptionsBehavior.AutoFocusNewNode = true;
            this.xtlExcelClone.OptionsBehavior.AutoMoveRowFocus = true;
            this.xtlExcelClone.OptionsMenu.EnableColumnMenu = false;
            this.xtlExcelClone.OptionsMenu.EnableFooterMenu = false;
            this.xtlExcelClone.OptionsView.ShowRoot = false;
            this.xtlExcelClone.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rCESelect});
            // 
            // xtlcSerialNo
            // 
            resources.ApplyResources(this.xtlcSerialNo, "xtlcSerialNo");
            this.xtlcSerialNo.FieldName = "LINK";
            this.xtlcSerialNo.Name = "xtlcSerialNo";
            this.xtlcSerialNo.OptionsColumn.AllowEdit = false;
            this.xtlcSerialNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // xtlcExcelColumns
            // 
            resources.ApplyResources(this.xtlcExcelColumns, "xtlcExcelColumns");
            this.xtlcExcelColumns.FieldName = "FIELD";
            this.xtlcExcelColumns.Name = "xtlcExcelColumns";
            this.xtlcExcelColumns.OptionsColumn.AllowEdit = false;
            this.xtlcExcelColumns.OptionsColumn.AllowMove = false;
            this.xtlcExcelColumns.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.xtlcExcelColumns.OptionsColumn.AllowSort = false;
            // 
            // xtlcMandatory
            // 
            resources.ApplyResources(this.xtlcMandatory, "xtlcMandatory");
            this.xtlcMandatory.FieldName = "MANDATORY";
            this.xtlcMandatory.Name = "xtlcMandatory";
            // 
            // xtlcSelect
            // 
            resources.ApplyResources(this.xtlcSelect, "xtlcSelect");
            this.xtlcSelect.ColumnEdit = this.rCESelect;
            this.xtlcSelect.FieldName = "SELECT";
            this.xtlcSelect.Name = "xtlcSelect";
            this.xtlcSelect.OptionsColumn.AllowMove = false;
            this.xtlcSelect.OptionsColumn.AllowSort = false;
            // 
            // rCESelect
            // 
            resources.ApplyResources(this.rCESelect, "rCESelect");
            this.rCESelect.Name = "rCESelect";
            this.rCESelect.ValueChecked = ((object)(1));
            this.rCESelect.ValueUnchecked = ((object)(0));
            this.rCESelect.CheckStateChanged += new System.EventHandler(this.rCESelect_CheckStateChanged);
            this.rCESelect.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rCESelect_EditValueChanging);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnDeselect
            // 
            resources.ApplyResources(this.btnDeselect, "btnDeselect");
            this.btnDeselect.Name = "btnDeselect";
            this.btnDeselect.UseVisualStyleBackColor = true;
            this.btnDeselect.Click += new System.EventHandler(this.btnDeselect_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // frmSelectColum
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnDeselect);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.xtlExcelClone);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectColum";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSelectColum_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlExcelClone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCESelect)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Created and placed on the form in InitializeComponent alongside label1. Its text comes
        /// from the form's resources.
        /// </summary>
        private System.Windows.Forms.Label label2;
    }
}
