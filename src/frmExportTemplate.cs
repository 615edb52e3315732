/*
 * Shows export templates in a DevExpress grid and lets the user add, edit, delete or copy one,
 * handing the actual editing to frmExportTemplateEdit. The object type given to the constructor
 * picks the path: for Document, rows are templates linked to the WBS in iWbsId, with TEMP_TYPE 1
 * when sTempType is "Import" and 0 otherwise; for Project, rows are every template with the
 * Project object type. FillExportTemplate rebuilds oDsExport and rebinds the grid on load and
 * after each add, edit or copy. RemoveTemplate and AddEditTemplate change that same bound table in
 * place. Callers set iWbsId, sTempType, sWBSRefno and iPackageBased before the form loads, because
 * the load query reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WMsg;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;

namespace WorkBreakdown
{
    /// <summary>
    /// <Description>Form to list all export templates</Description>
    /// </summary>
    public class frmExportTemplate : Form
    {
        /// <summary>
        /// Shared helper used for every query, delete, message caption, help call and error log in
        /// this form; only the two-argument constructor assigns it.
        /// </summary>
        Shared.Tools oTools;

        /// <summary>
        /// Cast to int and passed to frmExportTemplateEdit as iMode, so the numbering New = 0, Edit
        /// = 1, CreateFrom = 2 is part of that contract.
        /// </summary>
        private enum Mode
        {
            New = 0,
            Edit,
            CreateFrom
        };
    
        /// <summary>
        /// Holds the grid's data source; Tables[0] is the table bound to grdTemplate, and a fresh
        /// DataSet replaces it on every FillExportTemplate call.
        /// </summary>
        DataSet oDsExport = null;
        public int iWbsId = 0;
        public string sTempType = string.Empty;
        public string sWBSRefno = string.Empty;
        /// <summary>
        /// The default -1 matches neither Document nor Project, so nothing is loaded or created
        /// until the constructor stores a real type.
        /// </summary>
        int iExportTemplateObjectType = -1;
        /// <summary>
        /// Forwarded to the edit dialog as iPackageBasedProgress, and only for Document templates
        /// on add or edit.
        /// </summary>
        public int iPackageBased = 0;

        public frmExportTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// oTools is stored before InitializeComponent so it is ready for any handler; the object
        /// type is stored before Load fires, which is what FillExportTemplate branches on.
        /// </summary>
        public frmExportTemplate(ref Shared.Tools roTools, int riExportTemplateObjectType)
        {
            oTools = roTools;
            InitializeComponent();
            iExportTemplateObjectType = riExportTemplateObjectType;
        }
        /// <summary>
        /// <Description>Loading export templates</Description>
        /// </summary>
        private void frmExportTemplate_Load(object sender, EventArgs e)
        {
            // Load is wired in InitializeComponent, so the grid fills the first time the form is
            // shown.
            FillExportTemplate();
        }

        /// <summary>
        /// <Description>Delete an export template</Description>
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // With no focused cell the handler returns without any message.
                if (grvTemplate.FocusedValue == null) return;
                int[] focusedrow = (grdTemplate.FocusedView as GridView).GetSelectedRows();
                if (focusedrow == null || focusedrow.Length == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2691"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Only the first selected row is deleted, even when several rows are selected.
                DataRow drTempDetail = grvTemplate.GetDataRow(grvTemplate.GetSelectedRows()[0]);
                if (drTempDetail == null)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2691"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (focusedrow.Length != 0)
                {
                    if (MessageBox.Show(MsgManager.GetMessage("M_294"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                        return;
                }

                if (drTempDetail != null)
                {
                    // Convert.ToInt32 throws on a non-numeric TEMPLATE_ID; the catch below then
                    // shows the error message.
                    RemoveTemplate(Convert.ToInt32(drTempDetail["TEMPLATE_ID"].ToString()));
                }
            }
            catch (Exception ex)
            {
                // The error is shown first; a failure while logging is swallowed so it cannot
                // raise a second error.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch { }
            }
        }
        /// <summary>
        /// <Description>Create a new export template</Description>
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddEditTemplate((int)Mode.New);
        }

        /// <summary>
        /// <Description>Edit an existing export template</Description>
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            AddEditTemplate((int)Mode.Edit);
        }


        /// <summary>
        /// <Description>Create from an existing export template</Description>
        /// </summary>
        private void tsbCreateFrom_Click(object sender, EventArgs e)
        {
            CreateFrom();
        }

        /// <summary>
        /// <Description>To close the export template form</Description>
        /// </summary>
        private void tsbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// <Description>To navigate to help</Description>
        /// </summary>
        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }


        /// <summary>
        /// <Description>To create a new export template from an existing template</Description>
        /// </summary>
        private void CreateFrom()
        {
            // Document templates are copied through frmTemplateList, which is given templates of
            // the same TEMP_TYPE linked to any WBS, plus this form's WBS id and reference. Project
            // templates are copied by opening the selected template in the edit dialog in
            // CreateFrom mode. In both cases the grid is reloaded afterwards.
            string sError = string.Empty;
            try
            {
                if (iExportTemplateObjectType == (int)ExportTemplateObjectType.Document)
                {
                    Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                    DataSet oDsList = new DataSet();
                    int iRowIndex = 0;
                    string[] sSearch = new string[1];
                    DataSet oDsResultant = new DataSet();
                    if (sTempType == "Import")
                        sSearch[0] = "*,SELECT TEMPLATE_NAME,ETM.TEMPLATE_ID,ETW.WBS_ID , WH.WBS_NAME,OM.ORDER_NO FROM   " +
                                "EXPORT_TEMPLATE_MST ETM INNER JOIN EXPORT_TEMPLATE_WBS_LINK ETW ON ETM.TEMPLATE_ID =  ETW.TEMPLATE_ID " +
                                "INNER JOIN WBS_HEADER WH ON WH.WBS_ID=ETW.WBS_ID " +
                                "left join ORDER_MASTER OM ON OM.ORDER_ID=WH.ORDER_ID where TEMP_TYPE=1 ";
                    else

                    sSearch[0] = "*,SELECT TEMPLATE_NAME,ETM.TEMPLATE_ID,ETW.WBS_ID , WH.WBS_NAME,OM.ORDER_NO FROM   " +
                                "EXPORT_TEMPLATE_MST ETM INNER JOIN EXPORT_TEMPLATE_WBS_LINK ETW ON ETM.TEMPLATE_ID =  ETW.TEMPLATE_ID " +
                                "INNER JOIN WBS_HEADER WH ON WH.WBS_ID=ETW.WBS_ID " +
                                "left join ORDER_MASTER OM ON OM.ORDER_ID=WH.ORDER_ID where TEMP_TYPE=0 ";
                    // A GetData result below 1 counts as failure here, and its error text is
                    // shown.
                    if (oTools.GetData(oTools.Native, sSearch, ref oDsResultant, ref sError) < 1)
                    {
                        MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // An empty result gets a message that depends on the template type: M_9008 for
                    // Import, M_3954 otherwise.
                    if (oDsResultant == null || oDsResultant.Tables.Count == 0 || oDsResultant.Tables[0].Rows.Count == 0)
                    {
                        if (sTempType == "Import")
                            MessageBox.Show(MsgManager.GetMessage("M_9008"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else
                            MessageBox.Show(MsgManager.GetMessage("M_3954"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    frmTemplateList oTempList = new frmTemplateList(ref oTools);
                    oTempList.iOriginalWbsId = iWbsId;
                    oTempList.sWBSRefNo = sWBSRefno;
                    oTempList.oDsTemplate = oDsResultant;
                    oTempList.sTempType = sTempType;
                    oTempList.ShowDialog();
                    // ShowDialog blocks until the list form is dismissed, so the reload below sees
                    // whatever it saved.
                    oTempList.Close();

                }
                else if (iExportTemplateObjectType == (int)ExportTemplateObjectType.Project)
                {
                    int iTemplateId = -1;
                    // Validation failures are thrown so the shared catch shows the message text,
                    // here as an error box.
                    if (grvTemplate.FocusedValue == null) throw (new Exception (MsgManager.GetMessage("M_2690")));
                    int[] focusedrow = (grdTemplate.FocusedView as GridView).GetSelectedRows();
                    if (focusedrow.Length > 1) throw (new Exception(MsgManager.GetMessage("M_2675")));
                    DataRow drTempDetail = grvTemplate.GetDataRow(grvTemplate.GetSelectedRows()[0]);
                    if (drTempDetail != null)
                    {
                        // A TEMPLATE_ID that does not parse leaves iTemplateId at -1, which the
                        // next check rejects.
                        int.TryParse(drTempDetail["TEMPLATE_ID"].ToString(), out iTemplateId);
                        if (iTemplateId <= 0) throw (new Exception(MsgManager.GetMessage("M_3941")));
                        frmExportTemplateEdit oEdit = new frmExportTemplateEdit(oTools, iTemplateId, iExportTemplateObjectType);
                        oEdit.sTemplateName = drTempDetail["TEMPLATE_NAME"].ToString();
                        if (iExportTemplateObjectType == (int)ExportTemplateObjectType.Document)
                        { oEdit.sWbsrefNo = sWBSRefno;
                            oEdit.iWbsId = iWbsId;
                        }
                        oEdit.sTempType = sTempType;
                        oEdit.iMode = (int)frmExportTemplate.Mode.CreateFrom;
                        // The selected row is passed as the source that the dialog copies from.
                        oEdit.oAddedRow = drTempDetail;
                        oEdit.ShowDialog();
                    }

                }

                // Runs after either branch, so any template the dialogs created appears in the
                // grid.
                FillExportTemplate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch { }
            }

        }

        /// <summary>
        /// <Description>To fill export templates</Description>
        /// </summary>
      
        private int FillExportTemplate()
        {
            // Returns the GetData result. A negative value means the query failed, and -1 is
            // returned when an exception is caught.
            int i = 0;
            string[] sSearch = new string[1];
            string sError = string.Empty;
            // A new DataSet is created before querying, so the previous data is dropped even if
            // the query fails.
            oDsExport = new DataSet();
            try
            {
                if (iExportTemplateObjectType == (int)ExportTemplateObjectType.Document)
                {
                    if (sTempType == "Import")
                    {
                        // The Import and export queries differ only in TEMP_TYPE (1 or 0) and the
                        // window caption; iWbsId limits rows to links to that WBS, for example
                        // wbs_id=42.
                        sSearch[0] = "*,SELECT ETM.TEMPLATE_NAME,ETM.TEMPLATE_ID,LAST_EDITED_ON,LAST_EDITED_BY,ETM.GENO_KEY from EXPORT_TEMPLATE_MST ETM inner join EXPORT_TEMPLATE_WBS_LINK ETW  ON ETM.TEMPLATE_ID=ETW.TEMPLATE_ID where TEMP_TYPE=1 and wbs_id=" + iWbsId;
                        this.Text = MsgManager.GetCaptions("M_540");
                    }
                    else
                    {
                        sSearch[0] = "*,SELECT ETM.TEMPLATE_NAME,ETM.TEMPLATE_ID,LAST_EDITED_ON,LAST_EDITED_BY,ETM.GENO_KEY from EXPORT_TEMPLATE_MST ETM inner join EXPORT_TEMPLATE_WBS_LINK ETW  ON ETM.TEMPLATE_ID=ETW.TEMPLATE_ID where TEMP_TYPE=0 and wbs_id=" + iWbsId;
                        this.Text = MsgManager.GetCaptions("M_541");
                    }
                    i = oTools.GetData(oTools.Native, sSearch, ref oDsExport, ref sError);
                    if (i < 0)
                    {
                       MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                       return i;
                    }
                    // The grid is rebound only when a table came back; otherwise it keeps its
                    // previous DataSource.
                    if (oDsExport != null && (oDsExport.Tables.Count > 0))
                    {
                        grdTemplate.DataSource = oDsExport.Tables[0];
                    }
                }
                else if (iExportTemplateObjectType == (int)ExportTemplateObjectType.Project)
                {
                    // The Project object type's integer value is compared as a Unicode string
                    // literal in OBJECT_TYPE.
                    sSearch[0] = "*,SELECT * FROM EXPORT_TEMPLATE_MST WHERE OBJECT_TYPE =  N'" + ((int)ExportTemplateObjectType.Project).ToString () + "'";
                    i = oTools.GetData(oTools.Native, sSearch, ref oDsExport, ref sError);
                    if (i < 0)
                    {
                       MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                       return i;
                    }
                    if (oDsExport != null && (oDsExport.Tables.Count > 0))
                    {
                        grdTemplate.DataSource = oDsExport.Tables[0];
                    }
                }
                // A zero or positive count is returned, and the grid has been rebound by this
                // point.
                return i;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return i = -1;
            }
            finally
            {

            }
        }

        /// <summary>
        /// <Description>To delete an export template</Description>
        /// </summary>
        /// <param name="iTemplateId">iTemplateId</param>
        private void RemoveTemplate(int iTemplateId)
        {
            // Deletes the template's master row, its mapping fields and its WBS links in one
            // ExecuteSQL batch. It then drops the matching row from the bound table instead of
            // querying again.
            try
            {
                string[] sSql = new string[3];
                int iCount = 0;

                sSql[0] = "DELETE FROM EXPORT_TEMPLATE_MST WHERE TEMPLATE_ID=" + iTemplateId;
                sSql[1] = "DELETE FROM EXPORT_TEMPLATE_MAPPING_FIELDS WHERE TEMPLATE_ID=" + iTemplateId;
                sSql[2] = "DELETE FROM EXPORT_TEMPLATE_WBS_LINK WHERE TEMPLATE_ID=" + iTemplateId;


                string serror = string.Empty;
                string[] sOutput = new string[3];
                // sOutput is sized to match the three statements in the batch.
                iCount = oTools.ExecuteSQL(oTools.Native, sSql, ref sOutput, ref serror);

                // A count of zero or less is treated as failure; the error text is shown and the
                // local table is left unchanged.
                if (iCount <= 0)
                {
                    MessageBox.Show(serror, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // For iTemplateId 12 the filter is "TEMPLATE_ID=12"; only the first matching row
                // is removed from Tables[0].
                DataRow[] d = oDsExport.Tables[0].Select("TEMPLATE_ID=" + iTemplateId);
                if (d.Length > 0)
                {
                    oDsExport.Tables[0].Rows.Remove(d[0]);
                    grdTemplate.Refresh();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch { }
            }

        }

        /// <summary>
        /// <Description>To create and edit export templates</Description>
        /// </summary>
        private int AddEditTemplate(int iMode)
        {
            // In Edit mode, the single selected row's id, name and GENO_KEY are passed to the edit
            // dialog. In New mode, id 0 and a detached row built from the bound table's schema are
            // passed instead. In both modes the grid is reloaded afterwards. The result is -1 when
            // validation stops early and 1 otherwise, including when an exception is caught.
            int iTemplateId = 0;
            string sTemplateName = string.Empty;
            try
            {
                int iGeno_key = 0;
                if (iMode == (int)Mode.Edit)
                {
                    if (grvTemplate.FocusedValue == null)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2690"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                    int[] focusedrow = (grdTemplate.FocusedView as GridView).GetSelectedRows();
                    // Editing refuses multiple selection; a single selected row passes.
                    if (focusedrow.Length > 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2675"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                    // Reading index 0 relies on the focused-value check above, which ensures some
                    // row is current.
                    DataRow drTempDetail = grvTemplate.GetDataRow(grvTemplate.GetSelectedRows()[0]);

                    if (drTempDetail != null)
                    {
                        int.TryParse(drTempDetail["TEMPLATE_ID"].ToString(), out iTemplateId);
                        // A DBNull GENO_KEY turns into "" through ToString, so it stays 0; any
                        // other value must be numeric or Convert.ToInt32 throws into the catch.
                        if (drTempDetail["GENO_KEY"].ToString() != "")
                            iGeno_key = Convert.ToInt32(drTempDetail["GENO_KEY"].ToString());
                        // TryParse leaves 0 on bad input, so an unparsable id and a non-positive
                        // id both show M_3941.
                        if (iTemplateId <= 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_3941"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return -1;
                        }
                        frmExportTemplateEdit oDocTempEdit = new frmExportTemplateEdit(oTools, iTemplateId, iExportTemplateObjectType);
                        sTemplateName = drTempDetail["TEMPLATE_NAME"].ToString();
                        oDocTempEdit.sTemplateName = sTemplateName;
                        if (iExportTemplateObjectType == (int)ExportTemplateObjectType.Document)
                        { oDocTempEdit.iPackageBasedProgress = iPackageBased; oDocTempEdit.sWbsrefNo = sWBSRefno; oDocTempEdit.iWbsId = iWbsId; }
                        oDocTempEdit.sTempType = sTempType;
                        oDocTempEdit.iMode = iMode;
                        oDocTempEdit.oAddedRow = drTempDetail;
                        // Passed through so the dialog gets the selected row's GENO_KEY, or 0 if
                        // it was empty.
                        oDocTempEdit.iGeno_key = iGeno_key;
                        oDocTempEdit.ShowDialog();
                    }
                }
                else if (iMode == (int)Mode.New)
                {
                    // iTemplateId is still 0 here, which this form also passes for a template that
                    // does not exist yet.
                    frmExportTemplateEdit oTempEdit = new frmExportTemplateEdit(oTools, iTemplateId, iExportTemplateObjectType);
                    oTempEdit.iMode = iMode;
                    if (iExportTemplateObjectType == (int)ExportTemplateObjectType.Document)
                    {
                        oTempEdit.iWbsId = iWbsId;
                        oTempEdit.sWbsrefNo = sWBSRefno;
                        oTempEdit.iPackageBasedProgress = iPackageBased;

                    }
                    oTempEdit.sTempType = sTempType;
                    oTempEdit.sTemplateName = sTemplateName;
                    // NewRow gives a detached row with the grid table's columns, which the dialog
                    // can fill in.
                    DataRow drow = oDsExport.Tables[0].NewRow();
                    oTempEdit.oAddedRow = drow;
                    oTempEdit.ShowDialog();
                    if (drow["TEMPLATE_ID"].ToString() != string.Empty || drow["TEMPLATE_ID"] != DBNull.Value)
                    {
                        // The row the dialog leaves in oAddedRow is added to the local table; the
                        // reload below then rebuilds the table from the database.
                        drow = oTempEdit.oAddedRow;
                        oDsExport.Tables[0].Rows.Add(drow);
                    }

                }
                // The dataset is reloaded before AcceptChanges, so AcceptChanges runs on the
                // freshly loaded table.
                FillExportTemplate();
                oDsExport.Tables[0].AcceptChanges();
                grdTemplate.Refresh();
            }
            catch (Exception ex)
            {
                // M_14 is put in front of the exception text and shown as a warning rather than an
                // error.
                MessageBox.Show(MsgManager.GetMessage("M_14") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ExportTemplate", this.Name, "Masters");
                }
                catch { }
            }
            // Reached after both success and a caught exception, so callers cannot use 1 to mean
            // the save succeeded.
            return 1;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes designer-created components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar and grid and wires each button to its handler. Text, images and
        /// layout come from the form's resources. The grid allows inverted selection, shows an
        /// auto-filter row, hides the group panel and makes every column read-only and fixed in
        /// place.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportTemplate));
            this.TSUsers = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.tsbCreateFrom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.grdTemplate = new DevExpress.XtraGrid.GridControl();
            this.grvTemplate = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grcTemplateName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcTemplateId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcLastEditedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcLastEditedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TSUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // TSUsers
            // 
            this.TSUsers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnEdit,
            this.btnDelete,
            this.tsbCreateFrom,
            this.toolStripSeparator1,
            this.tsbHelp,
            this.tsbClose});
            resources.ApplyResources(this.TSUsers, "TSUsers");
            this.TSUsers.Name = "TSUsers";
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tsbCreateFrom
            // 
            resources.ApplyResources(this.tsbCreateFrom, "tsbCreateFrom");
            this.tsbCreateFrom.Name = "tsbCreateFrom";
            this.tsbCreateFrom.Click += new System.EventHandler(this.tsbCreateFrom_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // tsbClose
            // 
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // grdTemplate
            // 
            resources.ApplyResources(this.grdTemplate, "grdTemplate");
            this.grdTemplate.MainView = this.grvTemplate;
            this.grdTemplate.Name = "grdTemplate";
            this.grdTemplate.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvTemplate});
            // 
            // grvTemplate
            // 
            this.grvTemplate.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grcTemplateName,
            this.grcTemplateId,
            this.grcLastEditedOn,
            this.grcLastEditedBy});
            this.grvTemplate.GridControl = this.grdTemplate;
            this.grvTemplate.Name = "grvTemplate";
            this.grvTemplate.OptionsSelection.InvertSelection = true;
            this.grvTemplate.OptionsView.ShowAutoFilterRow = true;
            this.grvTemplate.OptionsView.ShowGroupPanel = false;
            // 
            // grcTemplateName
            // 
            resources.ApplyResources(this.grcTemplateName, "grcTemplateName");
            this.grcTemplateName.FieldName = "TEMPLATE_NAME";
            this.grcTemplateName.Name = "grcTemplateName";
            this.grcTemplateName.OptionsColumn.AllowEdit = false;
            this.grcTemplateName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grcTemplateName.OptionsColumn.AllowMove = false;
            this.grcTemplateName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcTemplateId
            // 
            resources.ApplyResources(this.grcTemplateId, "grcTemplateId");
            this.grcTemplateId.Name = "grcTemplateId";
            this.grcTemplateId.OptionsColumn.AllowEdit = false;
            this.grcTemplateId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grcTemplateId.OptionsColumn.AllowMove = false;
            this.grcTemplateId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcLastEditedOn
            // 
            resources.ApplyResources(this.grcLastEditedOn, "grcLastEditedOn");
            this.grcLastEditedOn.FieldName = "LAST_EDITED_ON";
            this.grcLastEditedOn.Name = "grcLastEditedOn";
            this.grcLastEditedOn.OptionsColumn.AllowEdit = false;
            this.grcLastEditedOn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grcLastEditedOn.OptionsColumn.AllowMove = false;
            this.grcLastEditedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcLastEditedBy
            // 
            resources.ApplyResources(this.grcLastEditedBy, "grcLastEditedBy");
            this.grcLastEditedBy.FieldName = "LAST_EDITED_BY";
            this.grcLastEditedBy.Name = "grcLastEditedBy";
            this.grcLastEditedBy.OptionsColumn.AllowEdit = false;
            this.grcLastEditedBy.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grcLastEditedBy.OptionsColumn.AllowMove = false;
            this.grcLastEditedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // frmExportTemplate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdTemplate);
            this.Controls.Add(this.TSUsers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmExportTemplate";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmExportTemplate_Load);
            this.TSUsers.ResumeLayout(false);
            this.TSUsers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvTemplate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Toolbar holding the add, edit, delete, create-from, help and close buttons.
        /// </summary>
        private System.Windows.Forms.ToolStrip TSUsers;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripButton tsbHelp;
        private System.Windows.Forms.ToolStripButton tsbCreateFrom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Grid control whose main view, grvTemplate, is used by every handler for focus and
        /// selection.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdTemplate;
        private DevExpress.XtraGrid.Views.Grid.GridView grvTemplate;
        private DevExpress.XtraGrid.Columns.GridColumn grcTemplateName;
        private DevExpress.XtraGrid.Columns.GridColumn grcTemplateId;
        private DevExpress.XtraGrid.Columns.GridColumn grcLastEditedOn;
        private DevExpress.XtraGrid.Columns.GridColumn grcLastEditedBy;
        private System.Windows.Forms.ToolStripButton tsbClose;
    }
}
