using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Shared;
namespace WorkBreakdown
{

   public class frmExportTemplateEdit : Form
    {

        Tools oTools;
        #region Variable Declaration
        #region Enum
        private enum IsRuleCustom : int
        {
            Default = 0,
            Rule = 1,
            custom = 2,
        }
        public string sTemplateName = string.Empty;
        public int isCreateFrom = 0;

        enum Mode : int
        {
            New = 0,
            Edit = 1,
            CreateFrom = 2

        }
        #endregion

        #region DataSet
        DataSet oDsSelectedCol = null;
        DataSet oDsSelectedProject = null;
        private DataSet oDsDefaultCol = new DataSet();
        int iTemplateId = 0;
        int iOldTemplateId = 0;
        #endregion
        DataSet oDsRuleSet = null;
        public int iWbsId = 0;
        public string sWbsrefNo = string.Empty;
        public DataRow oAddedRow = null;
        private string sProjectID = string.Empty;
        public int iMode = (int)Mode.New;
        public int iIsFromSameWBS = 0;
        public string sTempType = string.Empty;
        int iExportTemplateObjectType = -1;
        public int iGeno_key = -1;
        public int iPackageBasedProgress = 0;
        public int iOldGenoKey = 0;
        public bool bHasGenoChange = false;
        #endregion

        #region Controls
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TextBox txtwbs;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtTemplate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraGrid.GridControl grdSelColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView grvSelectedColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.GridControl grdUnselColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView grvUnselectedColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnDeSelectMultiple;
        private System.Windows.Forms.Button btnSelectMultiple;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gcSerialNumber;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtGenealogy;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblMandatory;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region "Constructor"
        public frmExportTemplateEdit(Tools roTools, int iTempId, int riExportTemplateObjectType)
        {
            oTools = roTools;
            iTemplateId = iTempId;
            InitializeComponent();
            iExportTemplateObjectType = riExportTemplateObjectType;
        }
        #endregion

        #region  --  Form Load  --

        private void frmExportTemplateEdit_Load(object sender, EventArgs e)
        {
            if (sTempType == "Import")
            {
                this.Text = WMsg.MsgManager.GetCaptions("M_538");
            }
            else
            {
                this.Text = WMsg.MsgManager.GetCaptions("M_539");
            }
            if (iExportTemplateObjectType == (int)Enumerators.Objects.Part)
            {
                label2.Visible = false;
                txtwbs.Visible = false;
                gridColumn1.Caption = WMsg.MsgManager.GetCaptions("M_8226");
            }
            else
            {
                label2.Visible = true;
                txtwbs.Visible = true;
            }
            if (isCreateFrom == 1)
            {
                if (oDsSelectedCol == null || oDsSelectedCol.Tables.Count == 0)
                {
                    oDsSelectedCol = new DataSet();
                    oDsSelectedCol.Tables.Add();
                    oDsSelectedCol.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsSelectedCol.Tables[0].Columns.Add("FIELD_DESC", typeof(string));
                    oDsSelectedCol.Tables[0].Columns.Add("SL_NO", typeof(int));
                    oDsSelectedCol.Tables[0].Columns.Add("IS_RULE_CUSTOM", typeof(int));
                    oDsSelectedCol.Tables[0].Columns.Add("RULE_ID", typeof(int));
                    oDsSelectedCol.Tables[0].Columns.Add("RULE_SET_ID", typeof(int));
                    grdSelColumns.DataSource = oDsSelectedCol.Tables[0];
                }
                if (iIsFromSameWBS == 0)
                {
                    iOldTemplateId = iTemplateId;
                    iTemplateId = 0;
                }             
                else
                {
                    iOldTemplateId = iTemplateId;
                    iTemplateId = 0;
                }
                CreateFrom();
            }
            else if (isCreateFrom == (int)Mode.New)
            {
                LoadData();
            }

            if (sTempType == "Export")
            {
                txtGenealogy.Visible = false;
                btnDel.Visible = false;
                btnBrowse.Visible = false;
                label4.Visible = false;
            }
            if (iGeno_key > 0)
                GetGenoString();
        }

        #endregion

        #region -- MOD - New Template Creation -- 

        private void LoadData()
        {
            try
            {
                if (!(iMode == (int)Mode.CreateFrom))
                    txtTemplate.Text = sTemplateName;

                if (oDsSelectedCol == null || oDsSelectedCol.Tables.Count == 0)
                {
                    oDsSelectedCol = new DataSet();
                    oDsSelectedCol.Tables.Add();
                    oDsSelectedCol.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsSelectedCol.Tables[0].Columns.Add("FIELD_DESC", typeof(string));
                    oDsSelectedCol.Tables[0].Columns.Add("SL_NO", typeof(int));
                    oDsSelectedCol.Tables[0].Columns.Add("IS_RULE_CUSTOM", typeof(int));
                    oDsSelectedCol.Tables[0].Columns.Add("RULE_ID", typeof(int));
                    oDsSelectedCol.Tables[0].Columns.Add("RULE_SET_ID", typeof(int));
                    grdSelColumns.DataSource = oDsSelectedCol.Tables[0];
                }

                FillColumns(iTemplateId);
                FillRuleCustom();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch
                {
                }
            }
        }

       
        private void CreateFrom()
        {
            try
            {
                FillColumns(iOldTemplateId);
                FillRuleCustom();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch
                {
                }
            }

        }


        #endregion
        #region -- MOD - W2 XL Template rule

        private void FillRuleCustom()
        {
           
           
                int iRet = 0;
                int iPackageBasedProg = 0;
            try
            {
                string sPath = string.Empty;

                string[] asSQL = null;


                if (iWbsId > 0)
                {
                    asSQL = new string[1];


                    asSQL[0] = @"*,SELECT ORSM.RULE_SET_NAME,ORR.RULE_DESCRIPTION,
                                ORSM.RULE_SET_NAME+'-'+ ORR.RULE_DESCRIPTION AS FIELD_DESC,ORSM.RULE_SET_ID ,ORR.RULE_ID,ORSM.PROGRESS_VALUE_TYPE FROM ORDER_RULE_SET_MSTR  ORSM INNER JOIN 
                                ORDER_RULE ORR ON ORSM.RULE_SET_ID =ORR.RULE_SET_ID INNER JOIN WBS_HEADER WH ON WH.ORDER_ID = ORSM.ORDER_ID  where WH.WBS_ID=" + iWbsId;

                    iRet = oTools.GetData(oTools.Native, asSQL, ref oDsRuleSet, ref sPath);

                    if (oDsRuleSet != null && oDsRuleSet.Tables.Count > 0 && oDsRuleSet.Tables[0].Rows.Count > 0)
                    {

                        DataSet dsRuleSetCol = new DataSet();
                        dsRuleSetCol.Tables.Add();

                        dsRuleSetCol.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                        dsRuleSetCol.Tables[0].Columns.Add("FIELD_DESC", typeof(string));
                        dsRuleSetCol.Tables[0].Columns.Add("SL_NO", typeof(int));
                        dsRuleSetCol.Tables[0].Columns.Add("IS_RULE_CUSTOM", typeof(int));
                        dsRuleSetCol.Tables[0].Columns.Add("RULE_ID", typeof(int));
                        dsRuleSetCol.Tables[0].Columns.Add("RULE_SET_ID", typeof(int));

                        DataRow oDrNewRow;
                        for (int index = 0; index < oDsRuleSet.Tables[0].Rows.Count; index++)
                        {

                            oDrNewRow = dsRuleSetCol.Tables[0].NewRow();

                            

                            oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Planned)";
                            oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Planned)";
                            oDrNewRow["SL_NO"] = 0;
                            oDrNewRow["IS_RULE_CUSTOM"] = 1;
                            oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                            oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                            dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);

                            oDrNewRow = dsRuleSetCol.Tables[0].NewRow();
                            oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Forecasted)";
                            oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Forecasted)";
                            oDrNewRow["SL_NO"] = 0;
                            oDrNewRow["IS_RULE_CUSTOM"] = 1;
                            oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                            oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                            dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);

                            if (sTempType != "Import")
                            {
                                oDrNewRow = dsRuleSetCol.Tables[0].NewRow();
                                oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Actual)";
                                oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Actual)";
                                oDrNewRow["SL_NO"] = 0;
                                oDrNewRow["IS_RULE_CUSTOM"] = 1;
                                oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                                oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                                dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);
                            }
                            oDrNewRow = dsRuleSetCol.Tables[0].NewRow();
                            oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Schedule_Code)";
                            oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Schedule Code)";
                            oDrNewRow["SL_NO"] = 0;
                            oDrNewRow["IS_RULE_CUSTOM"] = 1;
                            oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                            oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                            dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);

                            oDrNewRow = dsRuleSetCol.Tables[0].NewRow();
                            oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Late)";
                            oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Late)";
                            oDrNewRow["SL_NO"] = 0;
                            oDrNewRow["IS_RULE_CUSTOM"] = 1;
                            oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                            oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                            dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);

                            oDrNewRow = dsRuleSetCol.Tables[0].NewRow();
                            oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Early)";
                            oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Early)";
                            oDrNewRow["SL_NO"] = 0;
                            oDrNewRow["IS_RULE_CUSTOM"] = 1;
                            oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                            oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                            dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);
                            if(oDsRuleSet.Tables[0].Columns.Contains("PROGRESS_VALUE_TYPE"))
                            {
                                if (Int32.TryParse(oDsRuleSet.Tables[0].Rows[index]["PROGRESS_VALUE_TYPE"].ToString(), out iPackageBasedProg))
                                {
                                    if (iPackageBasedProg == 0)
                                    {
                                        oDrNewRow = dsRuleSetCol.Tables[0].NewRow();
                                        oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Percentage)";
                                        oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Percentage)";
                                        oDrNewRow["SL_NO"] = 0;
                                        oDrNewRow["IS_RULE_CUSTOM"] = 1;
                                        oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                                        oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                                        dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);
                                    }
                                    else if (iPackageBasedProg == 1)
                                    {
                                        oDrNewRow = dsRuleSetCol.Tables[0].NewRow();
                                        oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Weightage)";
                                        oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Weightage)";
                                        oDrNewRow["SL_NO"] = 0;
                                        oDrNewRow["IS_RULE_CUSTOM"] = 1;
                                        oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                                        oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                                        dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);
                                    }
                                    else if (iPackageBasedProg == 2)
                                    {
                                        oDrNewRow = dsRuleSetCol.Tables[0].NewRow();
                                        oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Estimated_Quantity)";
                                        oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Estimated Quantity)";
                                        oDrNewRow["SL_NO"] = 0;
                                        oDrNewRow["IS_RULE_CUSTOM"] = 1;
                                        oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                                        oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                                        dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);
                                    }
                                    // Progress type 3 (percentage, quantity based) fetches percentage and new quantity
                                    else if (iPackageBasedProg == 3)
                                    {
                                        oDrNewRow = dsRuleSetCol.Tables[0].NewRow();
                                        oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Percentage)";
                                        oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(Percentage)";
                                        oDrNewRow["SL_NO"] = 0;
                                        oDrNewRow["IS_RULE_CUSTOM"] = 1;
                                        oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                                        oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                                        dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);

                                        // New quantity is not fetched in Import mode
                                        if (sTempType != "Import")
                                        {
                                            oDrNewRow = dsRuleSetCol.Tables[0].NewRow();
                                            oDrNewRow["FIELD_NAME"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(New_Quantity)";
                                            oDrNewRow["FIELD_DESC"] = oDsRuleSet.Tables[0].Rows[index]["FIELD_DESC"] + "(New Quantity)";
                                            oDrNewRow["SL_NO"] = 0;
                                            oDrNewRow["IS_RULE_CUSTOM"] = 1;
                                            oDrNewRow["RULE_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_ID"].ToString());
                                            oDrNewRow["RULE_SET_ID"] = Convert.ToInt32(oDsRuleSet.Tables[0].Rows[index]["RULE_SET_ID"].ToString());
                                            dsRuleSetCol.Tables[0].Rows.Add(oDrNewRow);
                                        }


                                    }
                                }
                            }
                        }
                        if (oDsDefaultCol != null && oDsDefaultCol.Tables.Count > 0)
                        {
                            if (iMode == (int)Mode.New)
                            {
                                if (oDsSelectedCol != null && oDsSelectedCol.Tables.Count > 0 && oDsSelectedCol.Tables[0].Rows.Count > 0)
                                {
                                    DataRow dr;
                                    for (int iIndx = 0; iIndx < dsRuleSetCol.Tables[0].Rows.Count; iIndx++)
                                    {
                                    DataRow[] dr4 = oDsSelectedCol.Tables[0].Select("FIELD_DESC='" + oTools.CompileSQL(dsRuleSetCol.Tables[0].Rows[iIndx]["FIELD_DESC"].ToString()) + "'  AND IS_RULE_CUSTOM=1");
                                    if (dr4.Length > 0)
                                        continue;
                                    dr = oDsDefaultCol.Tables[0].NewRow();
                                    dr["FIELD_NAME"] = dsRuleSetCol.Tables[0].Rows[iIndx]["FIELD_NAME"];
                                    dr["FIELD_DESC"] = dsRuleSetCol.Tables[0].Rows[iIndx]["FIELD_DESC"];
                                    dr["SL_NO"] = 0;
                                    dr["IS_RULE_CUSTOM"] = dsRuleSetCol.Tables[0].Rows[iIndx]["IS_RULE_CUSTOM"];
                                    dr["RULE_ID"] = Convert.ToInt32(dsRuleSetCol.Tables[0].Rows[iIndx]["RULE_ID"].ToString());
                                    dr["RULE_SET_ID"] = Convert.ToInt32(dsRuleSetCol.Tables[0].Rows[iIndx]["RULE_SET_ID"].ToString());
                                    oDsDefaultCol.Tables[0].Rows.Add(dr);
                                    }
                                }
                                else
                                {
                                    oDsDefaultCol.Tables[0].Merge(dsRuleSetCol.Tables[0]);
                                }
                                grdSelColumns.RefreshDataSource();
                            }
                            else
                            {
                                DataRow dr1;
                                for (int iIndx = 0; iIndx < dsRuleSetCol.Tables[0].Rows.Count; iIndx++)
                                {
                                  DataRow[] dr4 = oDsSelectedCol.Tables[0].Select("FIELD_DESC='" + oTools.CompileSQL(dsRuleSetCol.Tables[0].Rows[iIndx]["FIELD_DESC"].ToString()) + "'  AND IS_RULE_CUSTOM=1");

                                    if (dr4.Length > 0)
                                        continue;

                                    dr1 = oDsDefaultCol.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = dsRuleSetCol.Tables[0].Rows[iIndx]["FIELD_NAME"];
                                    dr1["FIELD_DESC"] = dsRuleSetCol.Tables[0].Rows[iIndx]["FIELD_DESC"];
                                    dr1["SL_NO"] = 0;
                                    dr1["IS_RULE_CUSTOM"] = dsRuleSetCol.Tables[0].Rows[iIndx]["IS_RULE_CUSTOM"];
                                    dr1["RULE_ID"] = Convert.ToInt32(dsRuleSetCol.Tables[0].Rows[iIndx]["RULE_ID"].ToString());
                                    dr1["RULE_SET_ID"] = Convert.ToInt32(dsRuleSetCol.Tables[0].Rows[iIndx]["RULE_SET_ID"].ToString());
                                    oDsDefaultCol.Tables[0].Rows.Add(dr1);
                                }
                            }
                        }
                    }
                    if (sTempType != "Import" && iExportTemplateObjectType == (int)Enumerators.Objects.Task)
                    {
                        if (oDsDefaultCol != null && oDsDefaultCol.Tables.Count > 0)
                        {
                            DataRow dr9 = null;
                            int iMaxLevel = -1;
                            string[] asSQL1 = new string[1];
                            DataSet oDs = new DataSet();
                            asSQL1[0] = "*,SELECT MAX(TASK_LEVEL) AS MAX_TASK_LEVEL FROM WBS_DETAILS WHERE WBS_ID=" + iWbsId + "";
                            iRet = oTools.GetData(oTools.Native, asSQL1, ref oDs, ref sPath);
                            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                            {
                                Int32.TryParse(oDs.Tables[0].Rows[0]["MAX_TASK_LEVEL"].ToString(), out iMaxLevel);
                            }
                            for (int index = 0; index <= iMaxLevel; index++)
                            {
                                DataRow[] dr10 = oDsSelectedCol.Tables[0].Select("FIELD_DESC='WBS Level " + index.ToString() + "'"
                                    + "  AND IS_RULE_CUSTOM=0");
                                if (dr10.Length > 0)
                                    continue;
                                else
                                {
                                    dr9 = oDsDefaultCol.Tables[0].NewRow();
                                    dr9["FIELD_NAME"] = "LEVEL_CODE_" + index.ToString();
                                    dr9["FIELD_DESC"] = "WBS Level " + index.ToString();
                                    dr9["SL_NO"] = 0;
                                    dr9["IS_RULE_CUSTOM"] = 0;
                                    oDsDefaultCol.Tables[0].Rows.Add(dr9);
                                }
                            }

                            for (int index = 0; index <= iMaxLevel; index++)
                            {
                                DataRow[] dr11 = oDsSelectedCol.Tables[0].Select("FIELD_DESC='Task Level " + index.ToString() + "'"
                                    + "  AND IS_RULE_CUSTOM=0");
                                if (dr11.Length > 0)
                                    continue;
                                else
                                {
                                    dr9 = oDsDefaultCol.Tables[0].NewRow();
                                    dr9["FIELD_NAME"] = "LEVEL_DESC_" + index.ToString();
                                    dr9["FIELD_DESC"] = "Task Level " + index.ToString();
                                    dr9["SL_NO"] = 0;
                                    dr9["IS_RULE_CUSTOM"] = 0;
                                    oDsDefaultCol.Tables[0].Rows.Add(dr9);
                                }
                            }
                            grdSelColumns.DataSource = oDsSelectedCol.Tables[0];
                        }
                    }

                    DataSet oDsCustomChar = new DataSet();

                    DataSet dsCust = new DataSet();
                    dsCust.Tables.Add();
                    dsCust.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    dsCust.Tables[0].Columns.Add("FIELD_DESC", typeof(string));
                    dsCust.Tables[0].Columns.Add("SL_NO", typeof(int));
                    dsCust.Tables[0].Columns.Add("IS_RULE_CUSTOM", typeof(int));



                    GetTaskCustomProperty(ref oDsCustomChar, ref sPath);


                    if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                    {
                        object obj;
                        int iStart = 0, iSelectedStart = 0;
                        if (oDsDefaultCol.Tables[0].Rows.Count > 0)
                        {
                            obj = oDsDefaultCol.Tables[0].Compute("MAX(SL_NO)", string.Empty);
                            iStart = (int)obj;
                        }
                            
                                 

                        DataRow dr, _newRow;
                        if (oDsSelectedCol.Tables[0].Rows.Count > 0) { obj = oDsSelectedCol.Tables[0].Compute("MAX(SL_NO)", string.Empty); iSelectedStart = (int)obj; }
                        else iSelectedStart = 0;
                        dr = dsCust.Tables[0].NewRow();
                        _newRow = oDsSelectedCol.Tables[0].NewRow();
                        int IsMandatory = 0;
                        if (sTempType == "Import")
                        {

                            for (int index = 0; index < oDsCustomChar.Tables[2].Rows.Count; index++)
                            {
                                IsMandatory = 0;
                                DataRow[] _asRow = oDsSelectedCol.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(oDsCustomChar.Tables[2].Rows[index]["FIELD_NAME"].ToString()) + "'");
                                if (_asRow.Length > 0)
                                    continue;

                                dr = dsCust.Tables[0].NewRow();
                                if (IsMandatory == 1)
                                    dr["FIELD_DESC"] = oDsCustomChar.Tables[2].Rows[index]["CHAR_NAME"].ToString() + "*";
                                else
                                    dr["FIELD_DESC"] = oDsCustomChar.Tables[2].Rows[index]["CHAR_NAME"].ToString();
                                dr["FIELD_NAME"] = oDsCustomChar.Tables[2].Rows[index]["FIELD_NAME"].ToString();
                                dr["SL_NO"] = ++iStart;
                                dr["IS_RULE_CUSTOM"] = 2;
                                dsCust.Tables[0].Rows.Add(dr);

                            }
                        }

                        else
                        {

                            for (int index = 0; index < oDsCustomChar.Tables[2].Rows.Count; index++)
                            {
                                if (oDsCustomChar.Tables[2].Rows[index]["IS_MANDATORY"].ToString() != string.Empty && Convert.ToInt32(oDsCustomChar.Tables[2].Rows[index]["IS_MANDATORY"].ToString()) == 1)
                                {
                                    if (iMode == 0 && iIsFromSameWBS == 0)
                                    {
                                        _newRow = oDsSelectedCol.Tables[0].NewRow();
                                        _newRow["FIELD_DESC"] = oDsCustomChar.Tables[2].Rows[index]["CHAR_NAME"].ToString() + " *";
                                        _newRow["FIELD_NAME"] = oDsCustomChar.Tables[2].Rows[index]["FIELD_NAME"].ToString();
                                        _newRow["SL_NO"] = ++iSelectedStart;
                                        _newRow["IS_RULE_CUSTOM"] = 2;
                                        oDsSelectedCol.Tables[0].Rows.Add(_newRow);
                                    }
                                    else
                                    {
                                        DataRow[] _asRow = oDsSelectedCol.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(oDsCustomChar.Tables[2].Rows[index]["FIELD_NAME"].ToString()) + "'");
                                        if (_asRow.Length > 0)
                                            continue;
                                        _newRow = oDsSelectedCol.Tables[0].NewRow();
                                        _newRow["FIELD_DESC"] = oDsCustomChar.Tables[2].Rows[index]["CHAR_NAME"].ToString() + " *";
                                        _newRow["FIELD_NAME"] = oDsCustomChar.Tables[2].Rows[index]["FIELD_NAME"].ToString();
                                        _newRow["SL_NO"] = ++iSelectedStart;
                                        _newRow["IS_RULE_CUSTOM"] = 2;
                                        oDsSelectedCol.Tables[0].Rows.Add(_newRow);
                                    }

                                }
                                else
                                {
                                    DataRow[] _asRow = oDsSelectedCol.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(oDsCustomChar.Tables[2].Rows[index]["FIELD_NAME"].ToString()) + "'");
                                    if (_asRow.Length > 0)
                                        continue;
                                    dr = dsCust.Tables[0].NewRow();
                                    dr["FIELD_DESC"] = oDsCustomChar.Tables[2].Rows[index]["CHAR_NAME"].ToString();
                                    dr["FIELD_NAME"] = oDsCustomChar.Tables[2].Rows[index]["FIELD_NAME"].ToString();
                                    dr["SL_NO"] = ++iStart;
                                    dr["IS_RULE_CUSTOM"] = 2;
                                    dsCust.Tables[0].Rows.Add(dr);
                                }
                            }
                        }

                    }


                    if (iMode == 0)
                    {
                        if (oDsSelectedCol != null && oDsSelectedCol.Tables.Count > 0)
                        {
                            grdSelColumns.DataSource = oDsSelectedCol.Tables[0];
                        }
                    }
                    if (dsCust != null && dsCust.Tables.Count > 0 && dsCust.Tables[0].Rows.Count > 0)
                    {
                        oDsDefaultCol.Tables[0].Merge(dsCust.Tables[0]);
                        grdUnselColumns.RefreshDataSource();
                       
                    }
                }

                Cursor.Current = Cursors.Default;


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch
                {
                }
            }

        }

        private void GetTaskCustomProperty(ref DataSet oDsCustomChar, ref string rsErr)
        {
            Int32 iRet = -1;
            string sObjTypeId = string.Empty;
            string sPath = string.Empty;
            string sObjTypeId1 = string.Empty;
            string[] asSQLs = new string[5];
            string[] asSel = new string[2];

            DataSet oDs = new DataSet();
            
            try
            {
                oDsCustomChar = new DataSet();

                asSel[0] = @"*,SELECT STUFF((SELECT (',' +CONVERT(NVARCHAR, GENO_KEY)) FROM (SELECT DISTINCT GENO_KEY  FROM WBS_DETAILS  WHERE WBS_ID=" + iWbsId + " ) as T1 FOR XML PATH('')), 1,1, '') As OBJ_TYPE_ID";

                asSel[1] = @"*,SELECT STUFF((SELECT (',' +CONVERT(NVARCHAR, GENO_KEY)) FROM (SELECT DISTINCT GENO_KEY FROM WBS_DETAILS WHERE WBS_ID="+ iWbsId + ")as T2 FOR XML PATH('')), 1,1, '') As OBJ_TYPE_ID";
           

                iRet = oTools.GetData(oTools.Native, asSel, ref oDs, ref sPath);
                if (iRet != -1 && oDs != null)
                {
                    if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        sObjTypeId = oDs.Tables[0].Rows[0]["OBJ_TYPE_ID"].ToString();
                    if (sObjTypeId.Length < 1) sObjTypeId = "''";

                    if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                        sObjTypeId1 = oDs.Tables[1].Rows[0]["OBJ_TYPE_ID"].ToString();
                    if (sObjTypeId1.Length < 1)
                        sObjTypeId1 = "''";
                }

                asSQLs[0] = "*,SELECT ISNULL(MAX(TABLE_ID),0) AS MAX_TABLE_ID FROM CUSTOM_CHAR_MSTR";

                asSQLs[4] = @"*,SELECT DISTINCT FIELD_NAME FROM CUSTOM_CHAR_MSTR ";

                iRet = oTools.GetData(oTools.Native, asSQLs, ref oDsCustomChar, ref rsErr);
                if (iRet != 1)
                    throw (new Exception(rsErr));
                if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0
                    && oDsCustomChar.Tables[0].Rows[0][0].ToString().Length > 0 && Convert.ToInt32(oDsCustomChar.Tables[0].Rows[0][0].ToString()) > 1)
                {
                    try
                    {
                        StringBuilder asFinal = null;
                        if (oDsCustomChar != null && oDsCustomChar.Tables.Count == 2 && oDsCustomChar.Tables[1].Rows.Count > 0)
                        {
                            asFinal = new StringBuilder();
                            asFinal.Append(@"*,SELECT DISTINCT WD.TASK_ID as OBJECT_ID, WD.TASK_REVNO AS OBJECT_REV_NO ");
                            for (int index = 0; index < oDsCustomChar.Tables[1].Rows.Count; index++)
                            {
                                asFinal.Append(",");
                                asFinal.Append(oDsCustomChar.Tables[1].Rows[index]["FIELD_NAME"].ToString());
                            }

                            asFinal.Append(@" FROM WBS_DETAILS AS WD ");
                            int imax = -1; string[] _CustomPropertyTable = null;
                            if (oDsCustomChar.Tables[0].Rows.Count > 0)
                                imax = Convert.ToInt32(oDsCustomChar.Tables[0].Rows[0][0].ToString());
                            if (imax > 1)
                            {
                                _CustomPropertyTable = new string[imax];
                                string sTblText = string.Empty;
                                for (int index = 1; index <= imax; index++)
                                {
                                    sTblText = "CUSTOM_TASK_CHAR_DETAILS";
                                    _CustomPropertyTable[index - 1] = " LEFT OUTER JOIN " + sTblText + " ON WD.TASK_ID = " + sTblText + ".OBJECT_ID AND WD.TASK_REVNO = " + sTblText + ".OBJECT_REV_NO AND " + sTblText + ".OBJECT_TYPE = 1 ";

                                    if (index == 1)
                                        asFinal.Append(_CustomPropertyTable[index - 1].ToString());
                                }
                                asFinal.Append("WHERE(WD.WBS_ID = " + iWbsId + ")");
                                asFinal.Append("ORDER BY WD.TASK_ID, WD.TASK_REVNO");
                            }
                            asSQLs[1] = asFinal.ToString();
                        }
                        else
                        {
                            asSQLs[1] = "*, IF (SELECT MAX(TABLE_ID) FROM CUSTOM_CHAR_MSTR) >0  SELECT * FROM CUSTOM_TASK_CHAR_DETAILS ELSE SELECT 1";
                        }
                    }
                    catch
                    {
                        asSQLs[1] = "*, IF (SELECT MAX(TABLE_ID) FROM CUSTOM_CHAR_MSTR) >0  SELECT * FROM CUSTOM_TASK_CHAR_DETAILS ELSE SELECT 1";
                    }
                }
                else
                {
                    asSQLs[1] = "*, IF (SELECT MAX(TABLE_ID) FROM CUSTOM_CHAR_MSTR) >0  SELECT * FROM CUSTOM_TASK_CHAR_DETAILS ELSE SELECT 1";
                }

                asSQLs[2] = "*,SELECT DISTINCT CM.CHAR_NAME, CM.CHAR_ID, CM.LOV_TYPE,0 AS LOV ,COT.FIELD_NAME,CM.DATA_TYPE, 0 AS IS_MANDATORY,0 AS IS_SELECTED  FROM  "
                               + "CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT OUTER JOIN CUSTOM_CLASS_CHAR_MSTR CLC ON CL.CLASS_ID = CLC.CLASS_ID "
                               + "LEFT OUTER JOIN CUSTOM_CHAR_MSTR CM ON CLC.CHAR_ID = CM.CHAR_ID "
                               + "LEFT JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 1 "
                               + "WHERE   (CL.OBJ_TYPE = 1) AND (CM.FIELD_NAME IS NOT NULL)  ORDER BY CM.CHAR_NAME";

                asSQLs[3] = "*,SELECT CHAR_ID,LOV_VALUE FROM CUSTOM_LOV_MSTR WHERE CHAR_ID IN " +
                    " (SELECT DISTINCT CM.CHAR_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT JOIN " +
                    " CUSTOM_CLASS_CHAR_MSTR CLC ON CL.CLASS_ID=CLC.CLASS_ID LEFT JOIN " +
                    "CUSTOM_CHAR_MSTR CM ON CLC.CHAR_ID=CM.CHAR_ID WHERE (CL.OBJ_TYPE=1 ) AND CM.FIELD_NAME IS NOT NULL)" +
                    " AND CLASS_ID IN (SELECT DISTINCT CLASS_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK" +
                    "  WHERE OBJ_TYPE=1)";

                oDsCustomChar = new DataSet();

                iRet = oTools.GetData(oTools.Native, asSQLs, ref oDsCustomChar, ref rsErr);

                if (iRet != 1)
                    throw (new Exception(rsErr));
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch
                {
                }
            }
            finally
            {
                asSQLs = null;
            }
        }
        private void FillColumns(int iTemp)
        {
            StringBuilder _asFinalForColMapping = null;
            bool blnisFirstTimeSerialNumber = false;
            int iRet = 0;
            string[] asSQL = null;
            string rsErr = string.Empty;
            try
            {
                asSQL = new string[3];

                if (sTempType == "Import")
                {
                    FillImportColumns(ref oDsDefaultCol, iTemp, ref rsErr); 
                }
                else
                {
                    #region -- Export template columns
                    #region Task (WBS)
                    if (iExportTemplateObjectType == (int)Enumerators.Objects.Task) //TASK
                    {
                        if (iMode == (int)Mode.New)
                        {
                            if (isCreateFrom == (int)Mode.New)
                            {
                                if (iIsFromSameWBS == 0)
                                {
                                    asSQL[0] = @"*,SELECT FIELD_NAME,FIELD_DESC,SL_NO,IS_RULE_CUSTOM,NULL RULE_ID,NULL RULE_SET_ID 
                                                FROM EXPORT_TEMPLATE_DEFAULT_COLUMN WHERE FIELD_NAME NOT IN 
                                                (SELECT FIELD_NAME FROM EXPORT_TEMPLATE_MAPPING_FIELDS WHERE TEMPLATE_ID=" + iTemp + ") AND OBJECT_TYPE = " + (int)Enumerators.Objects.Task + " ";

                                    asSQL[1] = @"*,SELECT FIELD_NAME,FIELD_DESC,SL_NO,IS_RULE_CUSTOM,NULL RULE_ID,NULL RULE_SET_ID,IS_MANDATORY 
                                            FROM EXPORT_TEMPLATE_MAPPING_FIELDS WHERE TEMPLATE_ID=" + iTemp + " AND IS_HIDDEN=0";
                                }
                                else
                                {
                                    asSQL[0] = @"*,SELECT FIELD_NAME,FIELD_DESC,SL_NO,IS_RULE_CUSTOM,NULL RULE_ID,NULL RULE_SET_ID FROM EXPORT_TEMPLATE_DEFAULT_COLUMN where FIELD_NAME not in 
                                (select FIELD_NAME from EXPORT_TEMPLATE_MAPPING_FIELDS where template_id=" + iTemp + ") AND OBJECT_TYPE = " + (int)Enumerators.Objects.Task + " ";

                                    asSQL[1] = "*,select FIELD_NAME,FIELD_DESC,SL_NO,IS_RULE_CUSTOM,NULL RULE_ID,NULL RULE_SET_ID,IS_MANDATORY from EXPORT_TEMPLATE_MAPPING_FIELDS where template_id=" + iTemp + " AND IS_HIDDEN=0";
                                }
                            }
                            else if (isCreateFrom == 1)
                            {

                                asSQL[0] = @"*,SELECT FIELD_NAME,FIELD_DESC,SL_NO,IS_RULE_CUSTOM,NULL RULE_ID,NULL RULE_SET_ID FROM EXPORT_TEMPLATE_DEFAULT_COLUMN where
                                   FIELD_NAME not in (select FIELD_NAME from EXPORT_TEMPLATE_MAPPING_FIELDS where template_id=" + iTemp + " and IS_RULE_CUSTOM=0 AND IS_HIDDEN=0) AND OBJECT_TYPE = " + (int)Enumerators.Objects.Task + " ";
                                asSQL[1] = @"*,select FIELD_NAME,FIELD_DESC,SL_NO,IS_RULE_CUSTOM,NULL RULE_ID,NULL RULE_SET_ID from EXPORT_TEMPLATE_MAPPING_FIELDS where template_id=" + iTemp + " AND IS_HIDDEN=0";

                            }     
                        }
                        else if (iMode == (int)Mode.Edit)
                        {
                            asSQL[0] = @"*,SELECT FIELD_NAME,FIELD_DESC,SL_NO,IS_RULE_CUSTOM,NULL RULE_ID,NULL RULE_SET_ID FROM EXPORT_TEMPLATE_DEFAULT_COLUMN where
                                   FIELD_NAME not in (select FIELD_NAME from EXPORT_TEMPLATE_MAPPING_FIELDS where template_id=" + iTemp + ") AND OBJECT_TYPE = " + (int)Enumerators.Objects.Task + " ";

                            asSQL[1] = "*,select FIELD_NAME,FIELD_DESC,SL_NO,IS_RULE_CUSTOM,NULL RULE_ID,NULL RULE_SET_ID,IS_MANDATORY from EXPORT_TEMPLATE_MAPPING_FIELDS where template_id=" + iTemp + " AND IS_HIDDEN=0";
                        }
                    }
                    #endregion

                    #region Part (BOM)
                    else if (iExportTemplateObjectType == (int)Enumerators.Objects.Part) //PART
                    {
                        // Query resulting two tables: one for the available columns and one for the selected columns
                        if (iMode == (int)Mode.New || iMode == (int)Mode.Edit || iMode == (int)Mode.CreateFrom)
                        {
                            _asFinalForColMapping = new StringBuilder();
                            // Query for dropdown of custom properties generation
                            if (iGeno_key <= 0)
                            {
                                _asFinalForColMapping.Append("*,SELECT -1 AS CHAR_ID, ");
                            }
                            else
                            {
                                _asFinalForColMapping.Append("*,IF OBJECT_ID('tempdb..#tempGeno') IS NOT NULL");
                                _asFinalForColMapping.Append(" drop table #tempGeno");
                                _asFinalForColMapping.Append(" ;with CTE as (select geno_key,Parent_geno_key,object,Level_Code,Level_DEscription,GEnealogy_String from Genealogy where geno_key=" + iGeno_key + "");
                                _asFinalForColMapping.Append(" union ALL ");
                                _asFinalForColMapping.Append(" select G.geno_key,G.Parent_geno_key,G.object,G.Level_Code,G.Level_DEscription,G.GEnealogy_String from Genealogy G");
                                _asFinalForColMapping.Append(" inner join CTE c on G.parent_geno_key=c.geno_key)select geno_key into #tempGeno from CTE");
                                _asFinalForColMapping.Append("; SELECT -1 AS CHAR_ID, ");
                            }
                            _asFinalForColMapping.Append(" FIELD_NAME, ");
                            _asFinalForColMapping.Append(" FIELD_DESC, ");
                            _asFinalForColMapping.Append(" SL_NO,  ");
                            _asFinalForColMapping.Append(" 0  AS IS_RULE_CUSTOM  ");
                            _asFinalForColMapping.Append(" FROM   EXPORT_TEMPLATE_DEFAULT_COLUMN  ");
                            _asFinalForColMapping.Append(" WHERE  OBJECT_TYPE =  N'" + Convert.ToInt32(Enumerators.Objects.Part).ToString() + "'  ");
                            _asFinalForColMapping.Append(" AND FIELD_NAME NOT IN (SELECT FIELD_NAME  ");
                            _asFinalForColMapping.Append(" FROM   EXPORT_TEMPLATE_MAPPING_FIELDS  ");
                            _asFinalForColMapping.Append(" WHERE  TEMPLATE_ID =  N'" + iTemp.ToString() + "'  ");
                            _asFinalForColMapping.Append(" UNION  ");
                            _asFinalForColMapping.Append(" SELECT FIELD_NAME  ");
                            _asFinalForColMapping.Append(" FROM   EXPORT_TEMPLATE_DEFAULT_COLUMN  ");
                            _asFinalForColMapping.Append(" WHERE  OBJECT_TYPE =  N'" + Convert.ToInt32(Enumerators.Objects.Part).ToString() + "'  ");
                            _asFinalForColMapping.Append(" AND IS_MANDATORY = 1)  ");
                            _asFinalForColMapping.Append(" UNION  ");
                            _asFinalForColMapping.Append(" SELECT DISTINCT CUSTOM_CHAR_MSTR.CHAR_ID,  ");
                            _asFinalForColMapping.Append(" COT.FIELD_NAME,  ");
                            _asFinalForColMapping.Append(" CUSTOM_CHAR_MSTR.CHAR_NAME AS FIELD_DESC,  ");
                            _asFinalForColMapping.Append(" 0 AS SL_NO,  ");
                            _asFinalForColMapping.Append(" 1 AS IS_RULE_CUSTOM  ");
                            _asFinalForColMapping.Append(" FROM   CUSTOM_CHAR_MSTR  ");
                            _asFinalForColMapping.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR  ");
                            _asFinalForColMapping.Append(" ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID  ");
                            _asFinalForColMapping.Append(" INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK  ");
                            _asFinalForColMapping.Append(" ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID =  ");
                            _asFinalForColMapping.Append(" CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID  ");
                            _asFinalForColMapping.Append(" INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CUSTOM_OBJ_TYPE_CLASS_LINK.FIELD_OBJECT_TYPE");
                            if (iGeno_key <= 0)
                            {
                                _asFinalForColMapping.Append(" WHERE  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN(SELECT DISTINCT G.GENO_KEY  ");
                                _asFinalForColMapping.Append(" FROM   GENEALOGY G  ");
                                _asFinalForColMapping.Append(" INNER JOIN DP_LEVEL_DOC D " );
                                _asFinalForColMapping.Append(" ON  " );
                                _asFinalForColMapping.Append(" G.GENO_KEY = D.GENO_KEY  " );
                                _asFinalForColMapping.Append(" WHERE  " );
                                _asFinalForColMapping.Append(" G.GENO_KEY NOT IN (SELECT PARENT_GENO_KEY  " );
                                _asFinalForColMapping.Append(" FROM   GENEALOGY  " );
                                _asFinalForColMapping.Append(" WHERE  OBJECT = 0))  ");
                            }
                            else
                            {
                                _asFinalForColMapping.Append(" WHERE  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN (SELECT t.GENO_KEY from #tempGeno t INNER JOIN DP_LEVEL_DOC D on t.GENO_KEY = D.GENO_KEY )");
                            }
                            _asFinalForColMapping.Append(" AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE = 0  ");

                            if (!bHasGenoChange)
                            {
                                _asFinalForColMapping.Append(" AND COT.FIELD_NAME NOT IN (SELECT FIELD_NAME  ");
                                _asFinalForColMapping.Append(" FROM   EXPORT_TEMPLATE_MAPPING_FIELDS  ");
                                _asFinalForColMapping.Append(" WHERE  TEMPLATE_ID =  N'" + iTemp.ToString() + "')  ");
                            }
                            asSQL[0] = _asFinalForColMapping.ToString();

                            // Query for the selected columns
                            _asFinalForColMapping = new StringBuilder();
                            _asFinalForColMapping.Append("*,IF EXISTS(SELECT * ");
                            _asFinalForColMapping.Append(" FROM   EXPORT_TEMPLATE_MAPPING_FIELDS ");
                            _asFinalForColMapping.Append(" WHERE  TEMPLATE_ID =  N'" + iTemp.ToString() + "') ");
                            _asFinalForColMapping.Append(" BEGIN ");
                            _asFinalForColMapping.Append(" SELECT FIELD_NAME, ");
                            _asFinalForColMapping.Append(" FIELD_DESC, ");
                            _asFinalForColMapping.Append(" IS_RULE_CUSTOM,");
                            _asFinalForColMapping.Append(" IS_MANDATORY, ");
                            _asFinalForColMapping.Append(" SL_NO ");
                            _asFinalForColMapping.Append(" FROM   EXPORT_TEMPLATE_MAPPING_FIELDS ");
                            _asFinalForColMapping.Append(" WHERE  TEMPLATE_ID =  N'" + iTemp.ToString() + "' ");
                            _asFinalForColMapping.Append(" ORDER  BY SL_NO ");
                            _asFinalForColMapping.Append(" END ");
                            _asFinalForColMapping.Append(" ELSE ");
                            _asFinalForColMapping.Append(" BEGIN ");
                            _asFinalForColMapping.Append(" SELECT -1 AS CHAR_ID, ");
                            _asFinalForColMapping.Append(" FIELD_NAME, ");
                            _asFinalForColMapping.Append(" FIELD_DESC, ");
                            _asFinalForColMapping.Append(" IS_RULE_CUSTOM,");
                            _asFinalForColMapping.Append(" IS_MANDATORY, ");
                            _asFinalForColMapping.Append(" SL_NO ");
                            _asFinalForColMapping.Append(" FROM   EXPORT_TEMPLATE_DEFAULT_COLUMN ");
                            _asFinalForColMapping.Append(" WHERE  OBJECT_TYPE =  N'" + Convert.ToInt32(Enumerators.Objects.Part).ToString() + "' ");
                            _asFinalForColMapping.Append(" AND IS_MANDATORY = 1 ");
                            _asFinalForColMapping.Append(" END  ");     
                            asSQL[1] = _asFinalForColMapping.ToString();
                        }

                    }

                    #endregion
                    #endregion

                    iRet = oTools.GetData(oTools.Native, asSQL, ref oDsDefaultCol, ref rsErr);
                    if (iRet <= 0)
                        MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                    {
                        object obj;
                        int iSerialNumber = -1;
                        if (oDsDefaultCol.Tables[1].Rows.Count > 0)
                        {
                            obj = oDsDefaultCol.Tables[1].Compute("MAX(SL_NO)", string.Empty);
                            iSerialNumber = (int)obj;
                            if (iSerialNumber == 0)
                                blnisFirstTimeSerialNumber = true;
                        }
                    }
                }



                if (iExportTemplateObjectType == (int)Enumerators.Objects.Task && iPackageBasedProgress == (int)Enumerators.ExportTemplate_PackageBase.NO)
                {
                    if (oDsDefaultCol != null && oDsDefaultCol.Tables.Count > 0 && oDsDefaultCol.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] _asRows2 = null;
                        _asRows2 = oDsDefaultCol.Tables[0].Select("FIELD_NAME='CONTRIBUTION_TOWARDS_STRING'");
                        if (_asRows2 != null && _asRows2.Length == 1)
                            oDsDefaultCol.Tables[0].Rows.Remove(_asRows2[0]);
                    }
                }
                else if (iExportTemplateObjectType == (int)Enumerators.Objects.Task && iPackageBasedProgress == (int)Enumerators.ExportTemplate_PackageBase.YES)
                {
                    if (oDsDefaultCol != null && oDsDefaultCol.Tables.Count > 0 && oDsDefaultCol.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] _asRows2 = null;
                        _asRows2 = oDsDefaultCol.Tables[0].Select("FIELD_NAME='PROGRESS_TOWARDS'");
                        if (_asRows2 != null && _asRows2.Length == 1)
                            oDsDefaultCol.Tables[0].Rows.Remove(_asRows2[0]);

                        _asRows2 = oDsDefaultCol.Tables[0].Select("FIELD_NAME='PARENT_WBS_CODE'");
                        if (_asRows2 != null && _asRows2.Length == 1)
                            oDsDefaultCol.Tables[0].Rows.Remove(_asRows2[0]);

                        _asRows2 = oDsDefaultCol.Tables[0].Select("FIELD_NAME='WBS_CODE'");
                        if (_asRows2 != null && _asRows2.Length == 1)
                            oDsDefaultCol.Tables[0].Rows.Remove(_asRows2[0]);

                        _asRows2 = oDsDefaultCol.Tables[0].Select("FIELD_NAME='PLANNING_MODE'");
                        if (_asRows2 != null && _asRows2.Length == 1)
                            oDsDefaultCol.Tables[0].Rows.Remove(_asRows2[0]);
                    }
                }

                if (iExportTemplateObjectType == (int)Enumerators.Objects.Task)
                {
                    if (oDsDefaultCol != null && oDsDefaultCol.Tables.Count > 0 && oDsDefaultCol.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] _asRows2 = null;
                        _asRows2 = oDsDefaultCol.Tables[0].Select("FIELD_NAME='PR_TASK'");
                        if (_asRows2 != null && _asRows2.Length == 1)
                            oDsDefaultCol.Tables[0].Rows.Remove(_asRows2[0]);
                        _asRows2 = null;

                        _asRows2 = oDsDefaultCol.Tables[0].Select("FIELD_NAME='SUC_TASK'");
                        if (_asRows2 != null && _asRows2.Length == 1)
                            oDsDefaultCol.Tables[0].Rows.Remove(_asRows2[0]);
                    }
                    if (oDsDefaultCol != null && oDsDefaultCol.Tables.Count > 0 && oDsDefaultCol.Tables[1].Rows.Count > 0)
                    {
                        DataRow[] _asRows2 = null;
                        _asRows2 = oDsDefaultCol.Tables[1].Select("FIELD_NAME='PR_TASK'");
                        if (_asRows2 != null && _asRows2.Length == 1)
                            oDsDefaultCol.Tables[1].Rows.Remove(_asRows2[0]);
                        _asRows2 = null;

                        _asRows2 = oDsDefaultCol.Tables[1].Select("FIELD_NAME='SUC_TASK'");
                        if (_asRows2 != null && _asRows2.Length == 1)
                            oDsDefaultCol.Tables[1].Rows.Remove(_asRows2[0]);
                    }
                }
                grdUnselColumns.DataSource = oDsDefaultCol.Tables[0];

                if (sTempType != "Import")
                {
                    if (iMode == (int)Mode.New || iMode == (int)Mode.Edit || iMode == (int)Mode.CreateFrom || isCreateFrom == 1)
                    {
                        if (oDsDefaultCol.Tables.Count > 1)
                        {
                            if (oDsSelectedCol != null && oDsSelectedCol.Tables.Count > 0)
                            {
                                if (sTempType != "Export")
                                {
                                    oDsSelectedCol.Clear();
                                    if (bHasGenoChange)
                                    {
                                        DataSet ds = new DataSet();
                                        DataTable dtt = oDsDefaultCol.Tables[1];
                                        ds = oDsDefaultCol;
                                        ds.Tables[1].DefaultView.RowFilter = "IS_MANDATORY=1";
                                        dtt = ds.Tables[1].DefaultView.ToTable();
                                        oDsSelectedCol.Tables[0].Merge(dtt);

                                    }
                                    else
                                        oDsSelectedCol.Tables[0].Merge(oDsDefaultCol.Tables[1]);
                                }
                                else
                                {
                                    if (oDsSelectedCol.Tables[0].Rows.Count == oDsDefaultCol.Tables[1].Rows.Count)
                                    {
                                        oDsSelectedCol.Clear();
                                        oDsSelectedCol.Tables[0].Merge(oDsDefaultCol.Tables[1]);                                                
                                    }
                                    else
                                        oDsSelectedCol.Tables[0].Merge(oDsDefaultCol.Tables[1]);

                                }
                                if (iExportTemplateObjectType == (int)Enumerators.Objects.Part)
                                {
                                    if (!oDsSelectedCol.Tables[0].Columns.Contains("ORIGINAL_FIELD_DESC"))
                                        oDsSelectedCol.Tables[0].Columns.Add("ORIGINAL_FIELD_DESC", typeof(string));
                                    for (int _i = 0; _i < oDsSelectedCol.Tables[0].Rows.Count; _i++)
                                    {
                                        if (blnisFirstTimeSerialNumber == true)
                                            oDsSelectedCol.Tables[0].Rows[_i]["SL_NO"] = _i;
                                        oDsSelectedCol.Tables[0].Rows[_i]["ORIGINAL_FIELD_DESC"] = oDsSelectedCol.Tables[0].Rows[_i]["FIELD_DESC"].ToString().Trim();
                                        if (oDsSelectedCol.Tables[0].Rows[_i]["IS_MANDATORY"].ToString().Trim().Equals("1"))
                                            oDsSelectedCol.Tables[0].Rows[_i]["FIELD_DESC"] = oDsSelectedCol.Tables[0].Rows[_i]["FIELD_DESC"].ToString().Trim() + " *";
                                    }
                                }
                                grdSelColumns.DataSource = oDsSelectedCol.Tables[0];
                            }
                        }
                    }
                }
                txtwbs.Text = sWbsrefNo;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch
                {
                }
            }

        }

        private void MoveRight()
        {
            int iCnt = 0;

            try
            {
                if (grvUnselectedColumn.SelectedRowsCount == 0)
                {
                    if (grvUnselectedColumn.FocusedRowHandle >= 0)
                    {
                        grvUnselectedColumn.SelectRow(grvUnselectedColumn.FocusedRowHandle);
                    }
                }

                if (grvUnselectedColumn.SelectedRowsCount > 0)
                {
                    int[] iSelectedRows = grvUnselectedColumn.GetSelectedRows();
                    if (iSelectedRows[0] < 0)
                        return;
                    DataRow oNewRow;
                    object obj;
                    if (oDsSelectedCol.Tables[0].Rows.Count > 0)
                    {
                        obj = oDsSelectedCol.Tables[0].Compute("MAX(SL_NO)", string.Empty);
                        iCnt = (int)obj;
                    }
                    else
                        iCnt = 0;
                    DataRow dr = null;

                    for (int i = 0; i < iSelectedRows.Length; i++)
                    {
                        DataRow[] asRow = oDsDefaultCol.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME").ToString()) + "'");
                        if (asRow.Length > 0)
                        {
                            if (grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME").ToString() == "RULE_SET_NAME")
                            {
                                if (oDsSelectedCol != null && oDsSelectedCol.Tables.Count > 0)
                                {
                                    if (oDsSelectedCol.Tables[0].Select("FIELD_NAME = 'RULE_SET_NAME'").Length > 0)
                                        continue;
                                }
                            }
                            oNewRow = oDsSelectedCol.Tables[0].NewRow();
                            oNewRow["FIELD_NAME"] = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME");
                            oNewRow["FIELD_DESC"] = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_DESC");
                            if (grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME").ToString().Contains("(Actual)")
                                || grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME").ToString().Contains("(Planned)")
                                || grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME").ToString().Contains("(Forecasted)")
                                || grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME").ToString().Contains("(Schedule_Code)"))
                            {

                                if (oDsSelectedCol.Tables[0].Select("FIELD_NAME = 'RULE_SET_NAME'").Length == 0 && oDsSelectedCol.Tables[0].Select("FIELD_NAME = 'Rule Set Name'").Length == 0)
                                {
                                    dr = oDsSelectedCol.Tables[0].NewRow();
                                    dr["FIELD_NAME"] = "RULE_SET_NAME";
                                    dr["FIELD_DESC"] = "Rule Set Name";
                                    dr["SL_NO"] = ++iCnt;
                                    dr["IS_RULE_CUSTOM"] = 0;
                                    oDsSelectedCol.Tables[0].Rows.Add(dr);
                                }
                            }
                            string sFieldName = string.Empty;
                            if (oDsSelectedCol.Tables[0].Columns.Contains("FIELD_NAME") && ((DataView)grvUnselectedColumn.DataSource).ToTable().Columns.Contains("FIELD_NAME"))
                                sFieldName = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME").ToString();

                            if (sFieldName.Equals("Rule Set Name") && oDsSelectedCol.Tables[0].Select("FIELD_NAME = 'RULE_SET_NAME'").Length == 0 &&
                                oDsSelectedCol.Tables[0].Select("FIELD_NAME = 'Rule Set Name'").Length == 0)
                            {
                                if (oDsSelectedCol.Tables[0].Columns.Contains("ORIGINAL_FIELD_DESC"))
                                    oNewRow["ORIGINAL_FIELD_DESC"] = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_DESC");
                                oNewRow["SL_NO"] = ++iCnt;
                                if (oDsSelectedCol.Tables[0].Columns.Contains("IS_RULE_CUSTOM") && ((DataView)grvUnselectedColumn.DataSource).ToTable().Columns.Contains("IS_RULE_CUSTOM"))
                                    oNewRow["IS_RULE_CUSTOM"] = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "IS_RULE_CUSTOM");
                                if (oDsSelectedCol.Tables[0].Columns.Contains("RULE_ID") && ((DataView)grvUnselectedColumn.DataSource).ToTable().Columns.Contains("RULE_ID"))
                                    oNewRow["RULE_ID"] = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "RULE_ID");
                                if (oDsSelectedCol.Tables[0].Columns.Contains("RULE_SET_ID") && ((DataView)grvUnselectedColumn.DataSource).ToTable().Columns.Contains("RULE_SET_ID"))
                                    oNewRow["RULE_SET_ID"] = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "RULE_SET_ID");
                                oDsSelectedCol.Tables[0].Rows.Add(oNewRow);

                            }
                            else if (!sFieldName.Equals("Rule Set Name"))
                            {
                                if (oDsSelectedCol.Tables[0].Columns.Contains("ORIGINAL_FIELD_DESC"))
                                    oNewRow["ORIGINAL_FIELD_DESC"] = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_DESC");
                                oNewRow["SL_NO"] = ++iCnt;
                                if (oDsSelectedCol.Tables[0].Columns.Contains("IS_RULE_CUSTOM") && ((DataView)grvUnselectedColumn.DataSource).ToTable().Columns.Contains("IS_RULE_CUSTOM"))
                                    oNewRow["IS_RULE_CUSTOM"] = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "IS_RULE_CUSTOM");
                                if (oDsSelectedCol.Tables[0].Columns.Contains("RULE_ID") && ((DataView)grvUnselectedColumn.DataSource).ToTable().Columns.Contains("RULE_ID"))
                                    oNewRow["RULE_ID"] = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "RULE_ID");
                                if (oDsSelectedCol.Tables[0].Columns.Contains("RULE_SET_ID") && ((DataView)grvUnselectedColumn.DataSource).ToTable().Columns.Contains("RULE_SET_ID"))
                                    oNewRow["RULE_SET_ID"] = grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "RULE_SET_ID");
                                oDsSelectedCol.Tables[0].Rows.Add(oNewRow);
                            }
                        }
                    }

                    Array.Sort(iSelectedRows);
                    for (int i = iSelectedRows.Length - 1; i >= 0; i--)
                    {
                        DataRow[] asRow = oDsDefaultCol.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(grvUnselectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME").ToString()) + "'");
                        if (asRow.Length > 0)
                        {
                            oDsDefaultCol.Tables[0].Rows.Remove(asRow[0]);
                        }
                    }
                    grvUnselectedColumn.ClearSelection();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch
                {
                }
            }
        }

        private void MoveLeft()
        {
            try
            {
                if (grvSelectedColumn.SelectedRowsCount == 0)
                {
                    if (grvSelectedColumn.FocusedRowHandle >= 0)
                    {
                        grvSelectedColumn.SelectRow(grvSelectedColumn.FocusedRowHandle);
                    }
                }

                if (grvSelectedColumn.SelectedRowsCount > 0)
                {
                    int[] iSelectedRows = grvSelectedColumn.GetSelectedRows();
                    if (iSelectedRows[0] < 0)
                        return;
                    Array.Sort(iSelectedRows);
                    DataRow oNewRow;
                    bool bRulesetPosted = false;
                    DataRow dr = null;

                    for (int i = iSelectedRows.Length - 1; i >= 0; i--)
                    {
                        if (grvSelectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_DESC").ToString().Contains("*"))
                            continue;
                        DataRow[] asRow = oDsSelectedCol.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(grvSelectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME").ToString()) + "'");
                        if (asRow.Length > 0)
                        {
                            if (grvSelectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME").ToString() == "RULE_SET_NAME")
                            {
                                bRulesetPosted = true;
                            }
                            else
                            {
                                oNewRow = oDsDefaultCol.Tables[0].NewRow();
                                oNewRow["FIELD_NAME"] = grvSelectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_NAME");
                                oNewRow["FIELD_DESC"] = grvSelectedColumn.GetRowCellValue(iSelectedRows[i], "FIELD_DESC");
                                oNewRow["SL_NO"] = 0;
                                if (oDsDefaultCol.Tables[0].Columns.Contains("IS_RULE_CUSTOM") && ((DataView)grvSelectedColumn.DataSource).ToTable().Columns.Contains("IS_RULE_CUSTOM"))
                                    oNewRow["IS_RULE_CUSTOM"] = grvSelectedColumn.GetRowCellValue(iSelectedRows[i], "IS_RULE_CUSTOM");
                                if (oDsDefaultCol.Tables[0].Columns.Contains("RULE_ID") && ((DataView)grvSelectedColumn.DataSource).ToTable().Columns.Contains("RULE_ID"))
                                    oNewRow["RULE_ID"] = grvSelectedColumn.GetRowCellValue(iSelectedRows[i], "RULE_ID");
                                if (oDsDefaultCol.Tables[0].Columns.Contains("RULE_SET_ID") && ((DataView)grvSelectedColumn.DataSource).ToTable().Columns.Contains("RULE_SET_ID"))
                                    oNewRow["RULE_SET_ID"] = grvSelectedColumn.GetRowCellValue(iSelectedRows[i], "RULE_SET_ID");
                                oDsDefaultCol.Tables[0].Rows.Add(oNewRow);
                                oDsSelectedCol.Tables[0].Rows.Remove(asRow[0]);
                            }
                        }

                    }
                    DataRow[] asRows = null;
                    if (bRulesetPosted)
                    {
                        if (oDsSelectedCol != null && oDsSelectedCol.Tables.Count > 0)
                        {
                            if (oDsSelectedCol.Tables[0].Select("FIELD_NAME like '%(Actual)'OR FIELD_NAME like '%(Planned)' OR  FIELD_NAME like '%(Forecasted)' OR FIELD_NAME like '%(Schedule_Code)'").Length == 0)
                            {
                                if (oDsDefaultCol.Tables[0].Select("FIELD_DESC='Rule Set Name'").Length == 0)
                                {
                                    dr = oDsDefaultCol.Tables[0].NewRow();
                                    dr["FIELD_NAME"] = "RULE_SET_NAME";
                                    dr["FIELD_DESC"] = "Rule Set Name";
                                    oDsDefaultCol.Tables[0].Rows.Add(dr);
                                }

                                asRows = oDsSelectedCol.Tables[0].Select("FIELD_NAME = 'RULE_SET_NAME'");
                                if (asRows != null && asRows.Length > 0)
                                    oDsSelectedCol.Tables[0].Rows.Remove(asRows[0]);
                            }
                        }

                    }

                }

                grdSelColumns.DataSource = oDsSelectedCol.Tables[0];
                grdSelColumns.RefreshDataSource();
                grdUnselColumns.RefreshDataSource();
                grvSelectedColumn.ClearSelection();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch
                {
                }
            }
        }

        #endregion

        #region -- btn & general events --
        private void btnSelectMultiple_Click(object sender, EventArgs e)
        {
            MoveRight();
        }

        private void btnDeSelectMultiple_Click(object sender, EventArgs e)
        {
            MoveLeft();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveUpDown("UP");
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveUpDown("DOWN");
        }

        private void MoveUpDown(string sUpDown)
        {
            try
            {
                int iSlNo1 = 0, iSlNo2 = 0;
                DataRow dr1;
                if (grvSelectedColumn.SelectedRowsCount > 0)
                {
                    int iCurFocusedRow = grvSelectedColumn.FocusedRowHandle;
                    if (iCurFocusedRow == 0 && sUpDown == "UP")
                    {
                        return;
                    }
                    if (iCurFocusedRow > 0 && iCurFocusedRow == grvSelectedColumn.RowCount)
                    {
                        return;
                    }
                    int[] iSelectedRows = grvSelectedColumn.GetSelectedRows();
                    if (iSelectedRows.Length != 1)
                        return;
                    DataRow dr2 = grvSelectedColumn.GetDataRow(iCurFocusedRow);
                    if (dr2 != null)
                    {
                        Int32.TryParse(dr2["SL_NO"].ToString(), out iSlNo2);
                    }
                    for (int i = 0; i < iSelectedRows.Length; i++)
                    {
                        if (sUpDown == "UP")
                        {
                            iCurFocusedRow--;
                            dr1 = grvSelectedColumn.GetDataRow(iCurFocusedRow);
                            if (dr1 != null)
                            {
                                Int32.TryParse(dr1["SL_NO"].ToString(), out iSlNo1);
                                dr1["SL_NO"] = iSlNo2;
                                dr2["SL_NO"] = iSlNo1;
                            }
                        }
                        else if (sUpDown == "DOWN")
                        {
                            iCurFocusedRow++;
                            dr1 = grvSelectedColumn.GetDataRow(iCurFocusedRow);
                            if (dr1 != null)
                            {
                                Int32.TryParse(dr1["SL_NO"].ToString(), out iSlNo1);
                                dr1["SL_NO"] = iSlNo2;
                                dr2["SL_NO"] = iSlNo1;
                            }
                        }
                    }

                    grdSelColumns.DataSource = oDsSelectedCol.Tables[0];
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch
                {
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            AddUpdateTemplate();
        }

        private int CheckDuplication(int iTempTypeValue)
        {

            string[] asSQL = new string[1];
            DataSet oDs = new DataSet();
            string sPath = string.Empty;
            int iRet = 0;

            try
            {
                if (iMode == (int)Mode.Edit)
                {
                    if (iExportTemplateObjectType == (int)Enumerators.Objects.Part)
                    {
                        asSQL[0] = "*,SELECT * FROM EXPORT_TEMPLATE_MST WHERE OBJECT_TYPE =  N'" + ((int)Enumerators.Objects.Part).ToString() + "' AND TEMPLATE_NAME= N'"
                                        + oTools.CompileSQL(txtTemplate.Text) + "'  AND TEMPLATE_ID <> " + iTemplateId + "";
                    }
                    else if (iExportTemplateObjectType == (int)Enumerators.Objects.Task)
                    {
                        if (sTempType == "Import")
                        {
                            asSQL[0] = "*,SELECT ETM.TEMPLATE_NAME,ETM.TEMPLATE_ID,LAST_EDITED_ON,LAST_EDITED_BY from EXPORT_TEMPLATE_MST ETM inner join EXPORT_TEMPLATE_WBS_LINK ETW  ON ETM.TEMPLATE_ID=ETW.TEMPLATE_ID where TEMP_TYPE=1 and TEMPLATE_NAME= N'"
                                         + oTools.CompileSQL(txtTemplate.Text) + "' AND ETM.TEMPLATE_ID <> " + iTemplateId + "";
                        }
                        else
                        {
                            asSQL[0] = "*,SELECT ETM.TEMPLATE_NAME,ETM.TEMPLATE_ID,LAST_EDITED_ON,LAST_EDITED_BY from EXPORT_TEMPLATE_MST ETM inner join EXPORT_TEMPLATE_WBS_LINK ETW  ON ETM.TEMPLATE_ID=ETW.TEMPLATE_ID where  TEMP_TYPE=0 and TEMPLATE_NAME= N'"
                                         + oTools.CompileSQL(txtTemplate.Text) + "' AND ETM.TEMPLATE_ID <> " + iTemplateId + "";
                        }
                    }
                }
                else
                {
                    if (iExportTemplateObjectType == (int)Enumerators.Objects.Part)
                    {
                        asSQL[0] = "*,SELECT * FROM EXPORT_TEMPLATE_MST WHERE OBJECT_TYPE =  N'" + ((int)Enumerators.Objects.Part).ToString() + "' AND TEMPLATE_NAME= N'"
                                            + oTools.CompileSQL(txtTemplate.Text) + "'";
                    }
                    else if (iExportTemplateObjectType == (int)Enumerators.Objects.Task)
                    {
                        if (sTempType == "Import")
                        {
                            asSQL[0] = "*,SELECT ETM.TEMPLATE_NAME,ETM.TEMPLATE_ID,LAST_EDITED_ON,LAST_EDITED_BY from EXPORT_TEMPLATE_MST ETM inner join EXPORT_TEMPLATE_WBS_LINK ETW  ON ETM.TEMPLATE_ID=ETW.TEMPLATE_ID where TEMP_TYPE=1 and TEMPLATE_NAME= N'" + oTools.CompileSQL(txtTemplate.Text) + "'";
                        }
                        else
                        {
                            asSQL[0] = "*,SELECT ETM.TEMPLATE_NAME,ETM.TEMPLATE_ID,LAST_EDITED_ON,LAST_EDITED_BY from EXPORT_TEMPLATE_MST ETM inner join EXPORT_TEMPLATE_WBS_LINK ETW  ON ETM.TEMPLATE_ID=ETW.TEMPLATE_ID where  TEMP_TYPE=0 and TEMPLATE_NAME= N'" + oTools.CompileSQL(txtTemplate.Text) + "'";
                        }
                    }
                }

                iRet = oTools.GetData(oTools.Native, asSQL, ref oDs, ref sPath);
                if (iRet <= 0)
                    throw new Exception(sPath);

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1592"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iRet = -1;
                }

                return iRet;
            }
            catch (Exception)
            {
                iRet = -1;
                MessageBox.Show( WMsg.MsgManager.GetMessage("M_1593") + sPath
                    , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return iRet;
            }
        }
        #endregion

        #region AddUpdateTemplate
        private void AddUpdateTemplate()
        {
            string sMsg = string.Empty;
            string sCurrDateTime = string.Empty;
            List<string> asSQL = new List<string>();
            try
            {
                if (oTools.GetDate(ref sCurrDateTime, ref sMsg) <= 0)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                int iTempTypeValue = 0;
                if (sTempType == "Import") iTempTypeValue = 1; else iTempTypeValue = 0;
                if (isCreateFrom == (int)Mode.New)
                {
                    if (iMode == (int)Mode.New || iMode == (int)Mode.CreateFrom)
                    {
                        if (txtTemplate.Text.Trim() == string.Empty)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2532"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        if (oDsSelectedCol.Tables[0].Rows.Count == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2886"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        if (CheckDuplication(iTempTypeValue) == -1)
                            return;
                        if (oTools.GetNextID("NEXT_EXPORT_TEMPLATE_ID", "WBS_COUNTERS", ref iTemplateId, ref sMsg) < 1)
                        {
                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        asSQL.Add("INSERT INTO EXPORT_TEMPLATE_MST (TEMPLATE_NAME, TEMPLATE_ID, LAST_EDITED_BY, LAST_EDITED_ON,TEMP_TYPE,OBJECT_TYPE,GENO_KEY)"
                                 + " VALUES( N'" + oTools.CompileSQL(txtTemplate.Text) + "'," + iTemplateId
                                 + ", N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + sCurrDateTime + "'," + iTempTypeValue
                                 + ",  N'" + iExportTemplateObjectType.ToString().Trim() + "'," + iGeno_key + ")");
                        if (iExportTemplateObjectType == (int)Enumerators.Objects.Task)
                            asSQL.Add("INSERT INTO EXPORT_TEMPLATE_WBS_LINK (TEMPLATE_ID,WBS_ID) VALUES (" + iTemplateId + "," + iWbsId + ")");
                    }
                    else if (iMode == (int)Mode.Edit)
                    {
                        if (txtTemplate.Text.Trim() == string.Empty)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2532"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        if (oDsSelectedCol.Tables[0].Rows.Count == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2886"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        if (CheckDuplication(iTempTypeValue) == -1)
                            return;
                        asSQL.Add("DELETE FROM EXPORT_TEMPLATE_MAPPING_FIELDS WHERE TEMPLATE_ID=" + iTemplateId);
                        asSQL.Add("UPDATE EXPORT_TEMPLATE_MST SET TEMPLATE_NAME= N'" + oTools.CompileSQL(txtTemplate.Text) + "',LAST_EDITED_BY= N'"
                                 + oTools.CompileSQL(oTools.LoginName) + "',LAST_EDITED_ON= N'" + sCurrDateTime + "',GENO_KEY=" + iGeno_key + " WHERE TEMPLATE_ID=" + iTemplateId + "");

                    }
                }
                else if (isCreateFrom == 1)
                {
                    if (txtTemplate.Text.Trim() == string.Empty)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2532"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (oDsSelectedCol.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2886"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (CheckDuplication(iTempTypeValue) == -1)
                        return;
                    if (oTools.GetNextID("NEXT_EXPORT_TEMPLATE_ID", "WBS_COUNTERS", ref iTemplateId, ref sMsg) < 1)
                    {
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    asSQL.Add("INSERT INTO EXPORT_TEMPLATE_MST (TEMPLATE_NAME, TEMPLATE_ID, LAST_EDITED_BY, LAST_EDITED_ON,TEMP_TYPE,OBJECT_TYPE,GENO_KEY)"
                             + " VALUES( N'" + oTools.CompileSQL(txtTemplate.Text) + "'," + iTemplateId
                             + ", N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + sCurrDateTime + "'," + iTempTypeValue + ", N'"
                             + iExportTemplateObjectType.ToString().Trim() + "'," + iGeno_key + ")");
                    asSQL.Add("INSERT INTO EXPORT_TEMPLATE_WBS_LINK (TEMPLATE_ID,WBS_ID) VALUES (" + iTemplateId + "," + iWbsId + ")");

                }
                if (oDsSelectedCol != null && oDsSelectedCol.Tables.Count > 0 && oDsSelectedCol.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsSelectedCol.Tables[0].Rows.Count; i++)
                    {
                        if (iExportTemplateObjectType == (int)Enumerators.Objects.Task)
                        {
                            if (Convert.ToInt32(oDsSelectedCol.Tables[0].Rows[i]["IS_RULE_CUSTOM"].ToString()) == (int)IsRuleCustom.Default)
                            {
                                asSQL.Add("INSERT INTO EXPORT_TEMPLATE_MAPPING_FIELDS (TEMPLATE_ID, FIELD_NAME, FIELD_DESC, SL_NO, IS_RULE_CUSTOM,IS_HIDDEN) "
                                            + "VALUES (" + iTemplateId + ", N'" + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["FIELD_NAME"].ToString())
                                            + "', N'" + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["FIELD_DESC"].ToString()) + "'," + oDsSelectedCol.Tables[0].Rows[i]["SL_NO"].ToString()
                                            + "," + oDsSelectedCol.Tables[0].Rows[i]["IS_RULE_CUSTOM"].ToString() + ",0) ");
                            }
                            else if (Convert.ToInt32(oDsSelectedCol.Tables[0].Rows[i]["IS_RULE_CUSTOM"].ToString()) == (int)IsRuleCustom.Rule)
                            {
                                if (oDsSelectedCol.Tables[0].Rows[i]["RULE_ID"].ToString().Length == 0)
                                    oDsSelectedCol.Tables[0].Rows[i]["RULE_ID"] = 0;
                                if (oDsSelectedCol.Tables[0].Rows[i]["RULE_SET_ID"].ToString().Length == 0)
                                    oDsSelectedCol.Tables[0].Rows[i]["RULE_SET_ID"] = 0;
                                asSQL.Add("INSERT INTO EXPORT_TEMPLATE_MAPPING_FIELDS (TEMPLATE_ID, FIELD_NAME, FIELD_DESC, SL_NO, IS_RULE_CUSTOM, RULE_ID, RULE_SET_ID,IS_HIDDEN) "
                                            + "VALUES (" + iTemplateId + ", N'" + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["FIELD_NAME"].ToString())
                                            + "', N'" + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["FIELD_DESC"].ToString()) + "'," + oDsSelectedCol.Tables[0].Rows[i]["SL_NO"].ToString()
                                            + "," + oDsSelectedCol.Tables[0].Rows[i]["IS_RULE_CUSTOM"].ToString() + "," + oDsSelectedCol.Tables[0].Rows[i]["RULE_ID"].ToString() + ","
                                            + oDsSelectedCol.Tables[0].Rows[i]["RULE_SET_ID"].ToString() + ",0) ");
                            }
                            else if (Convert.ToInt32(oDsSelectedCol.Tables[0].Rows[i]["IS_RULE_CUSTOM"].ToString()) == (int)IsRuleCustom.custom)
                            {
                                asSQL.Add("INSERT INTO EXPORT_TEMPLATE_MAPPING_FIELDS (TEMPLATE_ID, FIELD_NAME, FIELD_DESC, SL_NO, IS_RULE_CUSTOM,IS_HIDDEN) "
                                            + "VALUES (" + iTemplateId + ", N'" + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["FIELD_NAME"].ToString())
                                            + "', N'" + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["FIELD_DESC"].ToString()) + "'," + oDsSelectedCol.Tables[0].Rows[i]["SL_NO"].ToString()
                                            + "," + oDsSelectedCol.Tables[0].Rows[i]["IS_RULE_CUSTOM"].ToString() + ",0) ");
                            }
                        }
                        else if (iExportTemplateObjectType == (int)Enumerators.Objects.Part)
                        {
                            asSQL.Add("INSERT INTO EXPORT_TEMPLATE_MAPPING_FIELDS (TEMPLATE_ID, FIELD_NAME, FIELD_DESC, SL_NO, IS_MANDATORY,IS_RULE_CUSTOM) "
                            + "VALUES ( N'" + iTemplateId.ToString().Trim() + "', N'" 
                            + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["FIELD_NAME"].ToString())
                            + "', N'" + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["ORIGINAL_FIELD_DESC"].ToString()) + "', N'" + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["SL_NO"].ToString()) + "', N'" + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["IS_MANDATORY"].ToString()) + "', N'" + oTools.CompileSQL(oDsSelectedCol.Tables[0].Rows[i]["IS_RULE_CUSTOM"].ToString()) + "'"
                            + ")");
                        }

                    }
                    if (iExportTemplateObjectType == (int)Enumerators.Objects.Task)
                    {
                        object obj = oDsSelectedCol.Tables[0].Compute("MAX(SL_NO)", string.Empty);
                        int iSerialNumber = (int)obj;
                        asSQL.Add("INSERT INTO EXPORT_TEMPLATE_MAPPING_FIELDS (TEMPLATE_ID, FIELD_NAME, FIELD_DESC, SL_NO, IS_RULE_CUSTOM,IS_HIDDEN) "
                            + "VALUES (" + iTemplateId + ",'TASK_ID','Task Identifier'," + ++iSerialNumber + "," + 0 + ",1) ");

                        asSQL.Add("INSERT INTO EXPORT_TEMPLATE_MAPPING_FIELDS (TEMPLATE_ID, FIELD_NAME, FIELD_DESC, SL_NO, IS_RULE_CUSTOM,IS_HIDDEN) "
                                + "VALUES (" + iTemplateId + ",'WBS_ID','WBS Identifier'," + ++iSerialNumber + "," + 0 + ",1) ");

                        asSQL.Add("INSERT INTO EXPORT_TEMPLATE_MAPPING_FIELDS (TEMPLATE_ID, FIELD_NAME, FIELD_DESC, SL_NO, IS_RULE_CUSTOM,IS_HIDDEN) "
                                + "VALUES (" + iTemplateId + ",'PARENT_ID','Parent Identifier'," + ++iSerialNumber + "," + 0 + ",1) ");

                        asSQL.Add("INSERT INTO EXPORT_TEMPLATE_MAPPING_FIELDS (TEMPLATE_ID, FIELD_NAME, FIELD_DESC, SL_NO, IS_RULE_CUSTOM,IS_HIDDEN) "
                                + "VALUES (" + iTemplateId + ",'GENO_KEY','Genealogy Identifier'," + ++iSerialNumber + "," + 0 + ",1) ");

                    }
                }
                string[] sSql = new string[asSQL.Count];
                string[] sPath = new string[asSQL.Count];
                asSQL.CopyTo(sSql);
                if (oTools.ExecuteSQL(oTools.Native, sSql, ref sPath, ref sMsg) <= 0)
                {
                    if (sMsg.Contains(WMsg.MsgManager.GetMessage("M_16796")))
                    {
                        MessageBox.Show( WMsg.MsgManager.GetMessage("M_1593") 
                            + sMsg,
                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1592") + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (isCreateFrom == (int)Mode.New)
                {
                    oAddedRow["TEMPLATE_ID"] = iTemplateId;
                    oAddedRow["TEMPLATE_NAME"] = txtTemplate.Text;
                    oAddedRow["LAST_EDITED_BY"] = oTools.LoginName;
                    oAddedRow["LAST_EDITED_ON"] = sCurrDateTime;

                }
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch
                {
                }
            }
        }
        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        //Fill Columns for Import
        private void FillImportColumns(ref DataSet oDs, int iTemp, ref string rsErr)
        {

            string[] asCols = null;
            string sColNames = string.Empty;
            DataTable oDt = new DataTable();
            DataTable odtSelected = new DataTable();

            DataSet oDsImp = new DataSet();


            if (oTools != null &&  oTools.IntegratePart == 0)
            {
                if (iPackageBasedProgress == (int)Enumerators.ExportTemplate_PackageBase.NO)
                    sColNames = "Task Code,Task Revision Number,Task Priority,Forecasted Start,Forecasted Finish,Planned Start,Planned Finish,Internal Start,Internal Finish," +
                                "Early Start Date,Early Finish Date,Early Percentage,Late Start Date,Late Finish Date,Late Percentage,Created By,Created On,Customer Weightage Factor,Area Description(Area Code),System Code,Document Task,Document Genealogy,Document Number," +
                                "Sheet Number,Client Document Number,Vendor Document Number,Origin Type,Origin Name,Approval Requirement Code,Task Workflow Team,Document Workflow Team,Milestone Task,Customer Schedule,Task Remarks,Weightage,Progress Captured As,Task UOM," +
                                "Budgeted Quantity,As Built Quantity,Conversion Factor,Rule Set Name,Alpha,Beta,Interval,Distribution Type,WBS Level Code,Parent WBS Level Code,Is WBS Level,Forecasted Duration,Forecasted Cost,Forecasted Quantity,Actual Cost,Actual Quantity,Budgeted Duration,Edit Schedule Dates,Edit Actual Dates";
                else if (iPackageBasedProgress == (int)Enumerators.ExportTemplate_PackageBase.YES)
                    sColNames = "Task Code,Task Revision Number,Task Priority,Forecasted Start,Forecasted Finish,Planned Start,Planned Finish,Internal Start,Internal Finish," +
                                "Early Start Date,Early Finish Date,Early Percentage,Late Start Date,Late Finish Date,Late Percentage,Created By,Created On,Customer Weightage Factor,Area Description(Area Code),System Code,Document Task,Document Genealogy,Document Number," +
                                "Sheet Number,Client Document Number,Vendor Document Number,Origin Type,Origin Name,Approval Requirement Code,Task Workflow Team,Document Workflow Team,Milestone Task,Customer Schedule,Task Remarks,Weightage,Progress Contribution Towards,Progress Captured As,Task UOM," +
                                "Budgeted Quantity,As Built Quantity,Conversion Factor,Rule Set Name,Alpha,Beta,Interval,Distribution Type,Forecasted Duration,Forecasted Cost,Forecasted Quantity,Actual Cost,Actual Quantity,Budgeted Duration";
            }
            else
            {
                if (iPackageBasedProgress == (int)Enumerators.ExportTemplate_PackageBase.NO)
                    sColNames = "Task Code,Task Revision Number,Task Priority,Forecasted Start,Forecasted Finish,Planned Start,Planned Finish,Internal Start,Internal Finish," +
                                "Early Start Date,Early Finish Date,Early Percentage,Late Start Date,Late Finish Date,Late Percentage,Created By,Created On,Customer Weightage Factor,Area Description(Area Code),System Code,Part Number,Document Task,Document Genealogy,Document Number," +
                                "Sheet Number,Client Document Number,Vendor Document Number,Origin Type,Origin Name,Approval Requirement Code,Task Workflow Team,Document Workflow Team,Milestone Task,Customer Schedule,Task Remarks,Part Genealogy,Weightage,Progress Captured As,Task UOM," +
                                "Budgeted Quantity,As Built Quantity,Conversion Factor,Rule Set Name,Alpha,Beta,Interval,Distribution Type,WBS Level Code,Parent WBS Level Code,Is WBS Level,Forecasted Duration,Forecasted Cost,Forecasted Quantity,Actual Cost,Actual Quantity,Budgeted Duration,Edit Schedule Dates,Edit Actual Dates";
                if (iPackageBasedProgress == (int)Enumerators.ExportTemplate_PackageBase.YES)
                    sColNames = "Task Code,Task Revision Number,Task Priority,Forecasted Start,Forecasted Finish,Planned Start,Planned Finish,Internal Start,Internal Finish," +
                                "Early Start Date,Early Finish Date,Early Percentage,Late Start Date,Late Finish Date,Late Percentage,Created By,Created On,Customer Weightage Factor,Area Description(Area Code),System Code,Part Number,Document Task,Document Genealogy,Document Number," +
                                "Sheet Number,Client Document Number,Vendor Document Number,Origin Type,Origin Name,Approval Requirement Code,Task Workflow Team,Document Workflow Team,Milestone Task,Customer Schedule,Task Remarks,Part Genealogy,Weightage,Progress Contribution Towards,Progress Captured As,Task UOM," +
                                "Budgeted Quantity,As Built Quantity,Conversion Factor,Rule Set Name,Alpha,Beta,Interval,Distribution Type,Forecasted Duration,Forecasted Cost,Forecasted Quantity,Actual Cost,Actual Quantity,Budgeted Duration";

            }
            asCols = sColNames.Split(',');

            DataColumn dcFieldName = new DataColumn("FIELD_NAME", typeof(string));
            DataColumn dcFieldDesc = new DataColumn("FIELD_DESC", typeof(string));
            DataColumn dcSlNo = new DataColumn("SL_NO", typeof(Int32));
            DataColumn dcIsRuleCustom = new DataColumn("IS_RULE_CUSTOM", typeof(Int32));
            dcIsRuleCustom.DefaultValue = 0;
            DataColumn dcRuleId = new DataColumn("RULE_ID", typeof(Int32));
            dcRuleId.DefaultValue = 0;
            DataColumn dcRuleSetId = new DataColumn("RULE_SET_ID", typeof(Int32));
            dcRuleSetId.DefaultValue = 0;

            oDt.Columns.Add(dcFieldName);
            oDt.Columns.Add(dcFieldDesc);
            oDt.Columns.Add(dcSlNo);
            oDt.Columns.Add(dcIsRuleCustom);
            oDt.Columns.Add(dcRuleId);
            oDt.Columns.Add(dcRuleSetId);
            DataRow oDr;
            int iSl = 1;


            if (asCols.Length != 0)
            {
                for (int i = 0; i < asCols.Length; i++)
                {
                    oDr = oDt.NewRow();
                    oDr["SL_NO"] = iSl++;
                    oDr["FIELD_NAME"] = asCols[i].ToString();
                    oDr["FIELD_DESC"] = asCols[i].ToString();
                    oDt.Rows.Add(oDr);
                }
            }

            if (iTemp > 0)
            {
                string[] asSQL = new string[1];
                string sPath = string.Empty;
                int iRet = 0;
                asSQL[0] = "*,select FIELD_NAME,FIELD_DESC,SL_NO,IS_RULE_CUSTOM,NULL RULE_ID,NULL RULE_SET_ID from EXPORT_TEMPLATE_MAPPING_FIELDS where template_id="
                            + iTemp + " AND IS_HIDDEN=0";
                iRet = oTools.GetData(oTools.Native, asSQL, ref oDsImp, ref sPath);
                if (iRet <= 0)
                    MessageBox.Show(sPath, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                var _allCharIds = oDsImp.Tables[0].AsEnumerable().Select(Row => Row.Field<string>("FIELD_NAME")).ToArray();
                var _unSelectedRows = oDt.AsEnumerable().Where(Row => !_allCharIds.Contains(Row.Field<string>("FIELD_NAME")));
                oDsImp.Tables[0].TableName = "SelectedValue";
                if (_unSelectedRows.Count() > 0)
                {
                    DataTable oDtUnselcted = _unSelectedRows.CopyToDataTable();
                    oDs.Tables.Add(oDtUnselcted);
                }
                else
                {
                    oDt.Rows.Clear();
                    oDs.Tables.Add(oDt);
                }

                if (!oDs.Tables.Contains("SelectedValue"))
                {
                    oDs.Tables.Add(oDsImp.Tables["SelectedValue"].Copy());
                    if (oDsSelectedCol != null && oDsSelectedCol.Tables.Count > 0)
                    {
                        oDsSelectedCol.Tables[0].Merge(oDs.Tables[1]);
                    }
                }
            }
            else
            {
                if (!bHasGenoChange)
                {
                    oDs.Tables.Add(oDt);
                    DataColumn _dcFieldName = new DataColumn("FIELD_NAME", typeof(string));
                    DataColumn _dcFieldDesc = new DataColumn("FIELD_DESC", typeof(string));
                    DataColumn _dcSlNo = new DataColumn("SL_NO", typeof(Int32));
                    DataColumn _dcIsRuleCustom = new DataColumn("IS_RULE_CUSTOM", typeof(Int32));
                    _dcIsRuleCustom.DefaultValue = 0;
                    DataColumn _dcRuleId = new DataColumn("RULE_ID", typeof(Int32));
                    _dcRuleId.DefaultValue = 0;
                    DataColumn _dcRuleSetId = new DataColumn("RULE_SET_ID", typeof(Int32));
                    _dcRuleSetId.DefaultValue = 0;

                    odtSelected.Columns.Add(_dcFieldName);
                    odtSelected.Columns.Add(_dcFieldDesc);
                    odtSelected.Columns.Add(_dcSlNo);
                    odtSelected.Columns.Add(_dcIsRuleCustom);
                    odtSelected.Columns.Add(_dcRuleId);
                    odtSelected.Columns.Add(_dcRuleSetId);

                    oDr = odtSelected.NewRow();
                    oDr["SL_NO"] = iSl++; // For Sl no
                    oDr["FIELD_NAME"] = "Sl. No:*";
                    oDr["FIELD_DESC"] = "Sl. No:*";
                    odtSelected.Rows.Add(oDr);

                    oDr = odtSelected.NewRow();
                    oDr["SL_NO"] = iSl++;
                    oDr["FIELD_NAME"] = "Task Name:*";
                    oDr["FIELD_DESC"] = "Task Name:*";
                    odtSelected.Rows.Add(oDr);

                    oDr = odtSelected.NewRow();
                    oDr["SL_NO"] = iSl++;
                    oDr["FIELD_NAME"] = "Task Genealogy:*";
                    oDr["FIELD_DESC"] = "Task Genealogy:*";
                    odtSelected.Rows.Add(oDr);

                    oDs.Tables.Add(odtSelected);
                    if (oDsSelectedCol != null && oDsSelectedCol.Tables.Count > 0)
                    {
                        oDsSelectedCol.Tables[0].Merge(oDs.Tables[1]);
                    }
                }



            }

        }

        private void grvSelectedColumn_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                if (iExportTemplateObjectType == (int)Enumerators.Objects.Part)
                {
                    if ((grvSelectedColumn.GetDataRow(e.FocusedRowHandle)["IS_MANDATORY"]).ToString().Trim().Equals("1"))
                        btnDeSelectMultiple.Enabled = false;
                    else
                        btnDeSelectMultiple.Enabled = true;
                }
            }
            catch (ApplicationException)
            {
                
            }
            catch (Exception)
            {
                
            }
        }

        private void GetGenoString()
        {
            try
            {
                string[] asSQL = new string[1];
                DataSet ods = new DataSet();
                string sPath = string.Empty;
                asSQL[0] = "*,SELECT GENEALOGY_STRING FROM GENEALOGY WHERE GENO_KEY=" + iGeno_key + "";
                if (oTools.GetData(oTools.Native, asSQL, ref ods, ref sPath) < 1)
                    throw new ApplicationException(sPath);
                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                {
                    txtGenealogy.Text = ods.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                }
            }
            catch
            {
 
            }


        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            int iRet = -1;
            string sErr = string.Empty;
            DataTable odt = new DataTable();
            string sStr = string.Empty;
            int m_geno_key = -1;
            try
            {
                bHasGenoChange = false;
                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                oSearch.bShowAllGen = true;
                iRet = oSearch.Get_Genealogy(default(Shared.Enumerators.Objects), false, ref m_geno_key, ref sStr, ref odt, ref sErr);
                if (iRet != 1 && sErr != string.Empty)
                    throw new Exception(sErr);
                if (odt != null && odt.Rows.Count > 0)
                {
                    iGeno_key = m_geno_key;
                    if (iOldGenoKey != iGeno_key)
                        bHasGenoChange = true;
                    iOldGenoKey = iGeno_key;
                    txtGenealogy.Text = odt.Rows[0]["GENEALOGY_STRING"].ToString();
                    FillColumns(iTemplateId);

                }
            }
            catch
            {
                
              
            }
        }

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
                    FillColumns(iTemplateId);
                    this.Cursor = Cursors.Default;
                }
            }
            catch
            {
 
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportTemplateEdit));
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtGenealogy = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTemplate = new System.Windows.Forms.TextBox();
            this.txtwbs = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnDeSelectMultiple = new System.Windows.Forms.Button();
            this.btnSelectMultiple = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grdUnselColumns = new DevExpress.XtraGrid.GridControl();
            this.grvUnselectedColumn = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.grdSelColumns = new DevExpress.XtraGrid.GridControl();
            this.grvSelectedColumn = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblMandatory = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdUnselColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvUnselectedColumn)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSelColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvSelectedColumn)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lblMandatory);
            this.splitContainer1.Panel2.Controls.Add(this.btnOk);
            this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnDel);
            this.groupBox1.Controls.Add(this.btnBrowse);
            this.groupBox1.Controls.Add(this.txtGenealogy);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtTemplate);
            this.groupBox1.Controls.Add(this.txtwbs);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnDel
            // 
            resources.ApplyResources(this.btnDel, "btnDel");
            this.btnDel.Name = "btnDel";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtGenealogy
            // 
            resources.ApplyResources(this.txtGenealogy, "txtGenealogy");
            this.txtGenealogy.Name = "txtGenealogy";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtTemplate
            // 
            resources.ApplyResources(this.txtTemplate, "txtTemplate");
            this.txtTemplate.Name = "txtTemplate";
            // 
            // txtwbs
            // 
            resources.ApplyResources(this.txtwbs, "txtwbs");
            this.txtwbs.Name = "txtwbs";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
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
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnDown);
            this.groupBox2.Controls.Add(this.btnUp);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.btnDeSelectMultiple);
            this.groupBox2.Controls.Add(this.btnSelectMultiple);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Controls.Add(this.panel3);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // btnDeSelectMultiple
            // 
            resources.ApplyResources(this.btnDeSelectMultiple, "btnDeSelectMultiple");
            this.btnDeSelectMultiple.Name = "btnDeSelectMultiple";
            this.btnDeSelectMultiple.UseVisualStyleBackColor = true;
            this.btnDeSelectMultiple.Click += new System.EventHandler(this.btnDeSelectMultiple_Click);
            // 
            // btnSelectMultiple
            // 
            resources.ApplyResources(this.btnSelectMultiple, "btnSelectMultiple");
            this.btnSelectMultiple.Name = "btnSelectMultiple";
            this.btnSelectMultiple.UseVisualStyleBackColor = true;
            this.btnSelectMultiple.Click += new System.EventHandler(this.btnSelectMultiple_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grdUnselColumns);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // grdUnselColumns
            // 
            resources.ApplyResources(this.grdUnselColumns, "grdUnselColumns");
            this.grdUnselColumns.MainView = this.grvUnselectedColumn;
            this.grdUnselColumns.Name = "grdUnselColumns";
            this.grdUnselColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvUnselectedColumn});
            // 
            // grvUnselectedColumn
            // 
            this.grvUnselectedColumn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn9,
            this.gridColumn10});
            this.grvUnselectedColumn.GridControl = this.grdUnselColumns;
            this.grvUnselectedColumn.Name = "grvUnselectedColumn";
            this.grvUnselectedColumn.OptionsMenu.EnableColumnMenu = false;
            this.grvUnselectedColumn.OptionsMenu.EnableFooterMenu = false;
            this.grvUnselectedColumn.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvUnselectedColumn.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.grvUnselectedColumn.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.grvUnselectedColumn.OptionsMenu.ShowGroupSummaryEditorItem = true;
            this.grvUnselectedColumn.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grvUnselectedColumn.OptionsSelection.EnableAppearanceHideSelection = false;
            this.grvUnselectedColumn.OptionsSelection.MultiSelect = true;
            this.grvUnselectedColumn.OptionsView.ShowAutoFilterRow = true;
            this.grvUnselectedColumn.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "FIELD_DESC";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.FixedWidth = true;
            this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "IS_RULE_SET";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.FieldName = "RULE_ID";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn10
            // 
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.FieldName = "RULE_SET_ID";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.grdSelColumns);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // grdSelColumns
            // 
            resources.ApplyResources(this.grdSelColumns, "grdSelColumns");
            this.grdSelColumns.MainView = this.grvSelectedColumn;
            this.grdSelColumns.Name = "grdSelColumns";
            this.grdSelColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvSelectedColumn});
            // 
            // grvSelectedColumn
            // 
            this.grvSelectedColumn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn4,
            this.gridColumn3,
            this.gridColumn7,
            this.gridColumn8,
            this.gcSerialNumber});
            this.grvSelectedColumn.GridControl = this.grdSelColumns;
            this.grvSelectedColumn.Name = "grvSelectedColumn";
            this.grvSelectedColumn.OptionsMenu.EnableColumnMenu = false;
            this.grvSelectedColumn.OptionsMenu.EnableFooterMenu = false;
            this.grvSelectedColumn.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvSelectedColumn.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.grvSelectedColumn.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.grvSelectedColumn.OptionsMenu.ShowGroupSummaryEditorItem = true;
            this.grvSelectedColumn.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grvSelectedColumn.OptionsSelection.EnableAppearanceHideSelection = false;
            this.grvSelectedColumn.OptionsSelection.MultiSelect = true;
            this.grvSelectedColumn.OptionsView.ShowAutoFilterRow = true;
            this.grvSelectedColumn.OptionsView.ShowGroupPanel = false;
            this.grvSelectedColumn.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcSerialNumber, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.grvSelectedColumn.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grvSelectedColumn_FocusedRowChanged);
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "FIELD_DESC";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn2.OptionsColumn.AllowMove = false;
            this.gridColumn2.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "IS_RULE_SET";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn4.OptionsColumn.AllowMove = false;
            this.gridColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "FIELD_NAME";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "RULE_ID";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn8
            // 
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.FieldName = "RULE_SET_ID";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcSerialNumber
            // 
            this.gcSerialNumber.FieldName = "SL_NO";
            this.gcSerialNumber.Name = "gcSerialNumber";
            this.gcSerialNumber.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // lblMandatory
            // 
            resources.ApplyResources(this.lblMandatory, "lblMandatory");
            this.lblMandatory.Name = "lblMandatory";
            // 
            // frmExportTemplateEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportTemplateEdit";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmExportTemplateEdit_Load);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdUnselColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvUnselectedColumn)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSelColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvSelectedColumn)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


    }
}
