/*
 * Runs a modal dialog where the user picks how an export template is produced: basic, advanced, or
 * from a saved template chosen in a combo box, plus an optional Excel save path and genealogy. The
 * constructor's object type drives both the layout set in Load and the query that fills the
 * template list. The radio handlers switch between the combo box and the genealogy buttons. The OK
 * handler checks the choices, may prompt for a file, and may load the chosen template's mapped
 * fields before closing. The caller then reads the outcome from the public fields.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBreakdown
{
    public partial class frmGenerateTemplate : Form
    {
        #region "Variable Declaration"
            Shared.Tools oTools;
            /// <summary>
            /// Set to true as soon as OK is pressed and to false by Cancel; the caller reads it
            /// together with DialogResult.
            /// </summary>
            public bool bOk = false;
            /// <summary>
            /// Changed only when the Basic or Advanced option is checked at OK; in saved-template
            /// mode it keeps its earlier value, which starts as true.
            /// </summary>
            public bool bBasic = true;
            /// <summary>
            /// True only when OK was accepted with neither Basic nor Advanced checked, meaning the
            /// field list comes from oDsTemplateFiels.
            /// </summary>
            public bool bChooseCols = false;
            /// <summary>
            /// Used by FillImportTemplate for the RelationShipSync query, so the caller must set it
            /// before the form loads.
            /// </summary>
            public int iWbsId = 0;
            /// <summary>
            /// Replaced with an empty DataSet on each OK press and filled only in saved-template
            /// mode, from EXPORT_TEMPLATE_MAPPING_FIELDS.
            /// </summary>
            public DataSet oDsTemplateFiels = new DataSet();
            /// <summary>
            /// Target Excel path, always ending in .xlsx or .xls once set by a dialog; cleared by
            /// btnClear.
            /// </summary>
            public string sFilePath = string.Empty;
            /// <summary>
            /// Stays -1 with the parameterless constructor, so Load then applies none of its
            /// type-specific layouts.
            /// </summary>
            private int iExportTemplateObjectType = -1;
            /// <summary>
            /// Genealogy key picked through btnBrowseGeno, or -1 after btnDel or when nothing was
            /// picked.
            /// </summary>
            public int iGeno_key = -1;
            bool bHasGenoChange = false;
            /// <summary>
            /// Last key taken from the genealogy search, so that picking the same key again does
            /// not raise bHasGenoChange.
            /// </summary>
            int iOldGenoKey = -1;
        #endregion

        #region "Constructors"
            /// <summary>
            /// Leaves oTools null, and the handlers that read oTools depend on the other
            /// constructor.
            /// </summary>
            public frmGenerateTemplate()
            {
                InitializeComponent();
            }

            public frmGenerateTemplate(ref Shared.Tools voTools,int riExportTemplateObjectType)
            {
                // Only the reference is kept; the handlers use it for queries, messages and error
                // logging.
                oTools = voTools;
                InitializeComponent();
                iExportTemplateObjectType = riExportTemplateObjectType;
            }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Validates the choices, fills the public result fields and closes with DialogResult.OK.
        /// Any exception is shown and logged and the dialog stays open. An early return also keeps
        /// it open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                int iRetVal = -1;
                string[] stemp = new string[1];
                string sErrMsg = string.Empty;
                
                // A fresh DataSet is needed so that a previous press cannot leave stale mapping
                // rows behind when no template is queried.
                oDsTemplateFiels = new DataSet();     
                
                bOk = true;
                bChooseCols = false;
               

                // RelationShipSync hides the save-path controls in Load, so only the other types
                // ask for a file here.
                if (iExportTemplateObjectType != (int)Shared.Enumerators.EnumExportTemplateObjectType.RelationShipSync)
                {
                    if (txtSavePath.Text.Length == 0)
                    {
                        SaveFileDialog ofd = new SaveFileDialog();
                        ofd.RestoreDirectory = true;
                        ofd.Filter = "Excel files (*.xlsx)|*.xlsx|Excel files (*.xls)|*.xls"; ;
                        ofd.FileName = "";

                        // Cancelling the file dialog aborts the whole OK action through the catch
                        // block below.
                        if (ofd.ShowDialog() == DialogResult.Cancel)
                            throw new Exception(WMsg.MsgManager.GetMessage("M_17005"));
                            
                        sFilePath = ofd.FileName.ToString().Trim();
                        
                        // Adds .xlsx unless the name already ends in .xls or .xlsx; "report.csv"
                        // becomes "report.csv.xlsx", and "data.xls" is kept.
                        if (!sFilePath.EndsWith(".xlsx") && !sFilePath.EndsWith(".xls"))
                              sFilePath +=".xlsx";

                        txtSavePath.Text = sFilePath;
                    }
                }
                if (rdbBasic.Checked)
                    bBasic = true;

                else if (rdbAdvanced.Checked)
                    bBasic = false;
                else
                {
                    // Falls through to here when neither Basic nor Advanced is checked, the case
                    // of the saved-template option.
                    bChooseCols = true;
                    if (rdbSelectTemp.Checked && cbTemplate.SelectedIndex < 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_5088"),  oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (cbTemplate.SelectedIndex != -1)
                    {
                        // The leading "*," is part of the command-string format that GetData
                        // receives; the selected TEMPLATE_ID is added as plain text.
                        stemp[0] = "*, SELECT TEMPLATE_ID,FIELD_NAME,FIELD_DESC,SL_NO,IS_RULE_CUSTOM,IS_HIDDEN " +
                                   "FROM EXPORT_TEMPLATE_MAPPING_FIELDS WHERE TEMPLATE_ID=" + cbTemplate.SelectedValue.ToString();
                        
                        iRetVal = oTools.GetData(oTools.Native, stemp, ref oDsTemplateFiels, ref sErrMsg);
                        
                        // GetData reports failure as -1 here, and its message becomes the
                        // exception text shown by the catch block.
                        if (iRetVal == -1) throw new Exception(sErrMsg);
                    }
                    
                }
                
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception Ex)
            {
                // The message is shown before logging, and a failure while logging is ignored so
                // it cannot hide the first error.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
            }
        }
       
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                bOk = false;
                
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
            
            }

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Order matters: Localise runs first, then the per-type layout, then the combo box is
        /// filled. Any exception is swallowed, so the form still opens.
        /// </summary>
        private void frmGenerateTemplate_Load(object sender, EventArgs e)
        {
            try
            {
                Localise();

                // The RelationShipSync layout shrinks the form and hides the genealogy and
                // save-path controls. btnOk reads this type again and skips the file prompt for
                // it.
                if (iExportTemplateObjectType == (int)Shared.Enumerators.EnumExportTemplateObjectType.RelationShipSync) 
                {
                    this.Width = 435;
                    this.Height = 271;
                    btnOk.Location = new Point(243,200);
                    btnCancel.Location = new Point(324,200);

                    label4.Visible = false;
                    txtGenealogy.Visible = false;
                    btnDel.Visible = false;
                    btnBrowseGeno.Visible = false;
                    lblSaveIn.Visible = false;
                    txtSavePath.Visible = false;
                    btnBrowse.Visible = false;
                    btnClear.Visible = false;
                    
                }
                else if (iExportTemplateObjectType == (int)Shared.Enumerators.EnumExportTemplateObjectType.ExportMaster)
                {
                    this.Width = 440;
                    this.Height = 328;
                    btnOk.Location = new Point(251, 259);
                    btnCancel.Location = new Point(332, 259);

                    label4.Visible = true;
                    txtGenealogy.Visible = true;
                    btnDel.Visible = true;
                    btnBrowseGeno.Visible = true;
                    lblSaveIn.Visible = true;
                    txtSavePath.Visible = true;
                    btnBrowse.Visible = true;
                    btnClear.Visible = true;
                    label2.Text = WMsg.MsgManager.GetCaptions("M_8225");                    
                   
                }
                // A separate if rather than else-if, but it tests a third object type. AddImport
                // also hides the saved-template option and the combo box.
                if (iExportTemplateObjectType == (int)Shared.Enumerators.EnumExportTemplateObjectType.AddImport)
                {
                    this.Width = 425;
                    this.Height = 269;
                    btnOk.Location = new Point(236, 199);
                    btnCancel.Location = new Point(317, 199);

                    label4.Visible = false;
                    txtGenealogy.Visible = false;
                    btnDel.Visible = false;
                    btnBrowseGeno.Visible = false;
                    lblSaveIn.Visible = false;
                    txtSavePath.Visible = false;
                    btnBrowse.Visible = false;
                    rdbSelectTemp.Visible=false;
                    cbTemplate.Visible = false;
                    btnClear.Visible = false;
                    label2.Text=WMsg.MsgManager.GetMessage("M_9154");
                }
                // Disabling the combo box before FillImportTemplate binds its data means
                // SelectedIndexChanged, which fires during binding, skips its genealogy query.
                cbTemplate.Enabled = false;
                FillImportTemplate();

                Shared.CWEIManager oCWEIManager = null;
                object oStatusUpdater = null;

                oCWEIManager = new Shared.CWEIManager(ref oTools);
                oStatusUpdater = this;
                string sErrMsg = string.Empty;

                // The form passes itself as the status updater; a non-success result is ignored.
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,
                    this.Name, ref oStatusUpdater, ref sErrMsg) != ((int)Shared.Enumerators.EnumErrorType.Success))
                {
                }
            }
            catch { }
        
        
        }

        /// <summary>
        /// Lets the shared GUI API adjust this form's captions; its result and any exception are
        /// ignored.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi oGUIApi = new Shared.CGuiApi();
            System.Windows.Forms.Form oForm = null;
            string sErrMsg = string.Empty;


            try
            {
                oForm = this;

                if (oGUIApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    ref oForm, ref sErrMsg) != ((int)Shared.Enumerators.EnumErrorType.Success))
                {
                }
            }
            catch { }
            finally
            {
            }
        }

        /// <summary>
        /// Binds TEMPLATE_NAME as text and TEMPLATE_ID as value to the combo box. RelationShipSync
        /// lists only TEMP_TYPE 1 templates linked to iWbsId. Every other type lists templates
        /// whose OBJECT_TYPE equals the ExportMaster value.
        /// </summary>
        private void FillImportTemplate()
        {
            int iRetVal = 0;
            string[] stemp = new string[1];
            string sErrMsg = string.Empty;
            const string sProcName = "FillImportTemplate";
            try
            {
                DataSet oDsTemp = new DataSet();

                if (iExportTemplateObjectType == (int)Shared.Enumerators.EnumExportTemplateObjectType.RelationShipSync)
                    stemp[0] = "*,SELECT ETM.TEMPLATE_NAME,ETM.TEMPLATE_ID from EXPORT_TEMPLATE_MST ETM inner join EXPORT_TEMPLATE_WBS_LINK ETW  ON ETM.TEMPLATE_ID=ETW.TEMPLATE_ID where TEMP_TYPE=1 and wbs_id ="+iWbsId;
                else
                    stemp[0] = "*,SELECT TEMPLATE_NAME,TEMPLATE_ID FROM EXPORT_TEMPLATE_MST WHERE OBJECT_TYPE =  N'" + 
                                        ((int)Shared.Enumerators.EnumExportTemplateObjectType.ExportMaster).ToString() + "'";
                
                iRetVal = oTools.GetData(oTools.Native, stemp, ref oDsTemp, ref sErrMsg);
                
                // A failed query only shows a message; the code below still binds whatever tables
                // the DataSet holds.
                if (iRetVal < 0)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (oDsTemp != null && oDsTemp.Tables.Count > 0)
                {
                    cbTemplate.DataSource = oDsTemp.Tables[0];
                    cbTemplate.DisplayMember = "TEMPLATE_NAME";
                    cbTemplate.ValueMember = "TEMPLATE_ID";
                    // Nothing starts selected, so the user must pick a template before btnOk
                    // accepts saved-template mode.
                    cbTemplate.SelectedIndex = -1;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, sProcName, this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            { }
        }

        /// <summary>
        /// CheckedChanged fires on both uncheck and check, so only the check is handled. While a
        /// saved template is in use, its genealogy is shown through the combo box handler, and the
        /// manual genealogy buttons are disabled.
        /// </summary>
        private void rdbSelectTemp_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbSelectTemp.Checked)
            {
                cbTemplate.Enabled = true;

                btnBrowseGeno.Enabled = false;
                btnDel.Enabled = false;
            }
        }

        /// <summary>
        /// Sets the save path without closing the dialog. Cancelling leaves the current path
        /// unchanged, and errors are ignored.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog ofd = new SaveFileDialog();
                ofd.RestoreDirectory = true;
                ofd.Filter = "Excel files (*.xlsx)|*.xlsx|Excel files (*.xls)|*.xls"; ;
                ofd.FileName = "";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    sFilePath = ofd.FileName.ToString().Trim();
                    if (!sFilePath.EndsWith(".xlsx") && !sFilePath.EndsWith(".xls"))
                        sFilePath += ".xlsx";

                    txtSavePath.Text = sFilePath;
                }
                
            }
            catch (Exception Ex) { }
            finally { }
        }

        /// <summary>
        /// Emptying the path makes btnOk show the save dialog again for non-RelationShipSync types.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtSavePath.Text = string.Empty;
                sFilePath = string.Empty;
            }
            catch (Exception Ex) { }
            finally { }
        }

        /// <summary>
        /// Enables the genealogy buttons again and disables the combo box; the earlier combo
        /// selection and genealogy text stay as they were.
        /// </summary>
        private void rdbAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbAdvanced.Checked)
            {
                cbTemplate.Enabled = false;

                btnBrowseGeno.Enabled = true;
                btnDel.Enabled = true;
            }
        }

        private void rdbBasic_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbBasic.Checked)
            {
                btnBrowseGeno.Enabled = true;
                btnDel.Enabled = true;
                cbTemplate.Enabled = false;
            }
        }

        /// <summary>
        /// Does nothing when the genealogy box is blank. Otherwise it resets the key to -1 and
        /// marks the genealogy as changed.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtGenealogy.Text.Trim() != "")
                {
                    this.Cursor = Cursors.WaitCursor;

                    iGeno_key = -1;
                    bHasGenoChange = true;
                    txtGenealogy.Text = "";

                    this.Cursor = Cursors.Default;
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens the shared genealogy search and takes the key from iID and the text from the first
        /// result row.
        /// </summary>
        private void btnBrowseGeno_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErrMsg = string.Empty;
            DataTable dttemp = new DataTable();
            string sType = string.Empty;
            int iID = -1;
            try
            {
                Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref oTools);
                oCommomSearch.bShowAllGen = true;
                oCommomSearch.CalledFromBulkDocTempCreate = true;
                iRetVal = oCommomSearch.Get_Genealogy(Shared.Enumerators.Objects.Generic, false, ref iID, ref sType, ref dttemp, ref sErrMsg);

                // A non-success result with an empty message is not treated as an error; the row
                // check below then decides.
                if (iRetVal != ((int)Shared.Enumerators.EnumErrorType.Success) && sErrMsg != string.Empty)
                    throw new Exception(sErrMsg);

                if (dttemp != null && dttemp.Rows.Count > 0)
                {
                    iGeno_key = iID;
                    // For example, with iOldGenoKey 12, picking key 12 again leaves the flag as it
                    // was, while picking 15 sets it.
                    if (iOldGenoKey != iGeno_key) bHasGenoChange = true;

                    iOldGenoKey = iGeno_key;

                    txtGenealogy.Text = dttemp.Rows[0]["GENEALOGY_STRING"].ToString();
                }
            }
            catch { }
        }

        private void cbTemplate_SelectedValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs only while the combo box is enabled, and shows the chosen template's stored
        /// genealogy. It changes only the displayed text, not iGeno_key.
        /// </summary>
        private void cbTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cbTemplate.Enabled)
                {
                    string[] sqlstr = new string[1];
                    DataSet dsTemp = new DataSet();
                    string sErrMsg = string.Empty;
                    string sErrorMess = string.Empty;

                    sqlstr[0] = string.Format(@"*,SELECT ETM.GENO_KEY,G.GENEALOGY_STRING FROM EXPORT_TEMPLATE_MST ETM 
                                            INNER JOIN GENEALOGY G ON ETM.GENO_KEY=G.GENO_KEY
                                             WHERE ETM.TEMPLATE_ID={0}", cbTemplate.SelectedValue.ToString());

                    // This query counts any result below 1 as failure. The thrown message is empty
                    // and the exception is swallowed below.
                    if (oTools.GetData(oTools.Native, sqlstr, ref dsTemp, ref sErrMsg) < 1)
                        throw new System.ApplicationException(sErrorMess);

                    if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                    {
                        // An empty genealogy string leaves the text box as it was instead of
                        // clearing it.
                        if (dsTemp.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString() != "")
                        {
                            txtGenealogy.Text = dsTemp.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                        }
                    }
                }
            }
            catch { }
        }
        #endregion
    }
}
