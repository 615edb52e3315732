/*
 * Runs a search over work breakdown header records and returns the rows the user picks. On load,
 * and after each search or clear, SearchWBS builds a query from the name box and the order type
 * held in txtProjectType.Tag, then binds the result table to the tree list. The Select button, or
 * a double-click on a cell, copies the selected rows into coDs and hides the form. Closing is
 * turned into hiding, so the caller can still read coDs after the dialog goes away.
 */
#region Using
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using WMsg;
using Search;
#endregion
namespace WorkBreakdown
{
    public class frmWBSMasterSearch : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtWBSCode;
        private System.Windows.Forms.Label lblWBSCode;
        private System.Windows.Forms.TextBox txtWBSName;
        private System.Windows.Forms.Label lblWBSName;
        private DevExpress.XtraTreeList.TreeList xtlWBS;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtcWBSId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtcWBSName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtcOrderId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtcOrderName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWBSRefNo;
        private System.Windows.Forms.ToolStrip tsWbsSearch;
        private System.Windows.Forms.ToolStripButton tsbSearch;
        private System.Windows.Forms.ToolStripButton tsbSelect;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton tsbClear;
        private System.Windows.Forms.ToolStripButton tsbCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrderTypeId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrderTypeDesc;
        private System.Windows.Forms.TextBox txtProjectType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOrderType;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared helper passed in by the constructor and used for messages, queries, localisation
        /// and error logging in every handler, so it must be set before the form loads.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Holds the latest search result; its first table is keyed on WBS_ID so that selected
        /// nodes can be looked up with Rows.Find.
        /// </summary>
        private System.Data.DataSet oDs;
        private int iWBSId;
        /// <summary>
        /// Mouse-down arguments kept for xtlWBS_MouseUp, which tests this position and click count
        /// rather than its own.
        /// </summary>
        private System.Windows.Forms.MouseEventArgs oMEA;
        /// <summary>
        /// Output for the caller: the same schema as oDs, holding only the rows chosen on the last
        /// selection.
        /// </summary>
        public System.Data.DataSet coDs;



        /// <summary>
        /// Builds the controls. The tree list allows multi-select and is not editable; its columns
        /// bind to the WBS_ID, WBS_REF_NO, ORDER_TYPE_ID, ORDER_TYPE_DESC, WBS_NAME, ORDER_ID and
        /// ORDER_DESCRIPTION fields.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWBSMasterSearch));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOrderType = new System.Windows.Forms.Button();
            this.txtProjectType = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtWBSCode = new System.Windows.Forms.TextBox();
            this.lblWBSCode = new System.Windows.Forms.Label();
            this.txtWBSName = new System.Windows.Forms.TextBox();
            this.lblWBSName = new System.Windows.Forms.Label();
            this.xtlWBS = new DevExpress.XtraTreeList.TreeList();
            this.xtcWBSId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWBSRefNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcOrderTypeId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcOrderTypeDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtcWBSName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtcOrderId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtcOrderName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tsWbsSearch = new System.Windows.Forms.ToolStrip();
            this.tsbSearch = new System.Windows.Forms.ToolStripButton();
            this.tsbSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.tsbCancel = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlWBS)).BeginInit();
            this.tsWbsSearch.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOrderType);
            this.groupBox1.Controls.Add(this.txtProjectType);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtWBSCode);
            this.groupBox1.Controls.Add(this.lblWBSCode);
            this.groupBox1.Controls.Add(this.txtWBSName);
            this.groupBox1.Controls.Add(this.lblWBSName);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnOrderType
            // 
            resources.ApplyResources(this.btnOrderType, "btnOrderType");
            this.btnOrderType.Name = "btnOrderType";
            this.btnOrderType.Click += new System.EventHandler(this.btnOrderType_Click);
            // 
            // txtProjectType
            // 
            resources.ApplyResources(this.txtProjectType, "txtProjectType");
            this.txtProjectType.Name = "txtProjectType";
            this.txtProjectType.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtWBSCode
            // 
            resources.ApplyResources(this.txtWBSCode, "txtWBSCode");
            this.txtWBSCode.Name = "txtWBSCode";
            // 
            // lblWBSCode
            // 
            resources.ApplyResources(this.lblWBSCode, "lblWBSCode");
            this.lblWBSCode.Name = "lblWBSCode";
            // 
            // txtWBSName
            // 
            resources.ApplyResources(this.txtWBSName, "txtWBSName");
            this.txtWBSName.Name = "txtWBSName";
            // 
            // lblWBSName
            // 
            resources.ApplyResources(this.lblWBSName, "lblWBSName");
            this.lblWBSName.Name = "lblWBSName";
            // 
            // xtlWBS
            // 
            this.xtlWBS.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.xtcWBSId,
            this.tlcWBSRefNo,
            this.tlcOrderTypeId,
            this.tlcOrderTypeDesc,
            this.xtcWBSName,
            this.xtcOrderId,
            this.xtcOrderName});
            resources.ApplyResources(this.xtlWBS, "xtlWBS");
            this.xtlWBS.Name = "xtlWBS";
            this.xtlWBS.OptionsBehavior.Editable = false;
            this.xtlWBS.OptionsMenu.EnableColumnMenu = false;
            this.xtlWBS.OptionsMenu.EnableFooterMenu = false;
            this.xtlWBS.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlWBS.OptionsSelection.MultiSelect = true;
            this.xtlWBS.OptionsView.ShowFocusedFrame = false;
            this.xtlWBS.OptionsView.ShowRoot = false;
            this.xtlWBS.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlWBS_MouseDown);
            this.xtlWBS.MouseUp += new System.Windows.Forms.MouseEventHandler(this.xtlWBS_MouseUp);
            // 
            // xtcWBSId
            // 
            resources.ApplyResources(this.xtcWBSId, "xtcWBSId");
            this.xtcWBSId.FieldName = "WBS_ID";
            this.xtcWBSId.Name = "xtcWBSId";
            this.xtcWBSId.OptionsColumn.AllowEdit = false;
            this.xtcWBSId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.xtcWBSId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWBSRefNo
            // 
            resources.ApplyResources(this.tlcWBSRefNo, "tlcWBSRefNo");
            this.tlcWBSRefNo.FieldName = "WBS_REF_NO";
            this.tlcWBSRefNo.Name = "tlcWBSRefNo";
            this.tlcWBSRefNo.OptionsColumn.AllowEdit = false;
            this.tlcWBSRefNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWBSRefNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcOrderTypeId
            // 
            resources.ApplyResources(this.tlcOrderTypeId, "tlcOrderTypeId");
            this.tlcOrderTypeId.FieldName = "ORDER_TYPE_ID";
            this.tlcOrderTypeId.Name = "tlcOrderTypeId";
            // 
            // tlcOrderTypeDesc
            // 
            resources.ApplyResources(this.tlcOrderTypeDesc, "tlcOrderTypeDesc");
            this.tlcOrderTypeDesc.FieldName = "ORDER_TYPE_DESC";
            this.tlcOrderTypeDesc.Name = "tlcOrderTypeDesc";
            this.tlcOrderTypeDesc.OptionsColumn.AllowMove = false;
            // 
            // xtcWBSName
            // 
            resources.ApplyResources(this.xtcWBSName, "xtcWBSName");
            this.xtcWBSName.FieldName = "WBS_NAME";
            this.xtcWBSName.Name = "xtcWBSName";
            this.xtcWBSName.OptionsColumn.AllowEdit = false;
            this.xtcWBSName.OptionsColumn.AllowMove = false;
            this.xtcWBSName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.xtcWBSName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // xtcOrderId
            // 
            resources.ApplyResources(this.xtcOrderId, "xtcOrderId");
            this.xtcOrderId.FieldName = "ORDER_ID";
            this.xtcOrderId.Name = "xtcOrderId";
            this.xtcOrderId.OptionsColumn.AllowEdit = false;
            this.xtcOrderId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.xtcOrderId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // xtcOrderName
            // 
            resources.ApplyResources(this.xtcOrderName, "xtcOrderName");
            this.xtcOrderName.FieldName = "ORDER_DESCRIPTION";
            this.xtcOrderName.Name = "xtcOrderName";
            this.xtcOrderName.OptionsColumn.AllowEdit = false;
            this.xtcOrderName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.xtcOrderName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tsWbsSearch
            // 
            this.tsWbsSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSearch,
            this.tsbSelect,
            this.toolStripButton3,
            this.tsbClear,
            this.tsbCancel});
            resources.ApplyResources(this.tsWbsSearch, "tsWbsSearch");
            this.tsWbsSearch.Name = "tsWbsSearch";
            // 
            // tsbSearch
            // 
            resources.ApplyResources(this.tsbSearch, "tsbSearch");
            this.tsbSearch.Name = "tsbSearch";
            this.tsbSearch.Click += new System.EventHandler(this.tsbSearch_Click);
            // 
            // tsbSelect
            // 
            resources.ApplyResources(this.tsbSelect, "tsbSelect");
            this.tsbSelect.Name = "tsbSelect";
            this.tsbSelect.Click += new System.EventHandler(this.tsbSelect_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // tsbClear
            // 
            this.tsbClear.Image = global::WorkBreakdown.Properties.Resources.clear;
            resources.ApplyResources(this.tsbClear, "tsbClear");
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // tsbCancel
            // 
            resources.ApplyResources(this.tsbCancel, "tsbCancel");
            this.tsbCancel.Name = "tsbCancel";
            this.tsbCancel.Click += new System.EventHandler(this.tsbCancel_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.xtlWBS, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // frmWBSMasterSearch
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.tsWbsSearch);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWBSMasterSearch";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWBSSearch_FormClosing);
            this.Load += new System.EventHandler(this.frmSearchWBS_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlWBS)).EndInit();
            this.tsWbsSearch.ResumeLayout(false);
            this.tsWbsSearch.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Passes the form to the GUI API for a second pass of UI customisation, keyed by this
        /// assembly's name; any failure is ignored and the form keeps its current texts.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi oGUI = new Shared.CGuiApi();
            System.Windows.Forms.Form Form = null;
            string sMessage = string.Empty;
            try
            {
                Form = this;
                oGUI.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref Form, ref sMessage);
            }
            catch
            {
            }
        }

        private string sWBSName = "";
        public int iWBSUnattached = 0;
        /// <summary>
        /// Keeps the caller's Tools instance; nothing here runs a query until the form loads.
        /// </summary>
        public frmWBSMasterSearch(ref Shared.Tools roTools)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            oTools = roTools;
        }

        /// <summary>
        /// Plain storage for the caller; no code in this form assigns it.
        /// </summary>
        public int WBSId
        {
            get
            {
                return iWBSId;
            }
            set
            {
                iWBSId = value;
            }
        }

        public string WBSName
        {
            get
            {
                return sWBSName;
            }
            set
            {
                sWBSName = value;
            }

        }


        /// <summary>
        /// Both datasets are created before the first search so that SearchWBS and the selection
        /// code never meet a null set. The initial search runs with empty filters, so it lists
        /// every header except WBS_ID -999.
        /// </summary>
        private void frmSearchWBS_Load(object sender, System.EventArgs e)
        {
            try
            {
                oDs = new DataSet();
                coDs = new DataSet();
                // Localisation by form ID comes first; Localise then applies its own customisation
                // after the grid has been filled.
                oTools.Localize(this, Shared.Enumerators.FormID.WBS_Search);
                SearchWBS();
                this.Localise();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }


        private void SearchWBS()
        {
            int iRet = -1;
            string sErrMsg = "";
            string[] sSQLStmt = new string[1];

            try
            {
                {
                    oTools.Msg(WMsg.MsgManager.GetMessage("M_17140"));
                    Cursor.Current = Cursors.WaitCursor;

                    // The leading "*," is part of the statement text passed unchanged to GetData.
                    // The base filter leaves out the row with WBS_ID -999.
                    sSQLStmt[0] = "*,SELECT WBS_HEADER_MST.WBS_ID, WBS_HEADER_MST.ORDER_TYPE_ID,  WBS_HEADER_MST.WBS_NAME, WBS_HEADER_MST.WBS_REF_NO,  ORDER_TYPE_MSTR.ORDER_TYPE_DESC FROM WBS_HEADER_MST  LEFT OUTER JOIN ORDER_TYPE_MSTR ON  WBS_HEADER_MST.ORDER_TYPE_ID = ORDER_TYPE_MSTR.ORDER_TYPE_ID  WHERE WBS_ID <> -999 ";


                    if (!txtWBSName.Text.ToString().Trim().Equals(""))
                    {
                        // Prefix match: a name box holding "Road" adds WBS_NAME like N'Road%'. The
                        // entered text goes through CompileSQL before it is embedded in the quoted
                        // literal.
                        sSQLStmt[0] = sSQLStmt[0] + " AND WBS_NAME like  N'" + oTools.CompileSQL(txtWBSName.Text.ToString()) + "%' ";
                    }
                    if (txtProjectType.Tag != null && !txtProjectType.Tag.ToString().Equals(""))
                    {
                        // The order type ID comes from the Tag set by ShowOderTypeSearch and is
                        // appended without quotes. An empty Tag, as set by ClearWBS, adds no order
                        // type filter.
                        sSQLStmt[0] = sSQLStmt[0] + " AND WBS_HEADER_MST.ORDER_TYPE_ID=" + txtProjectType.Tag.ToString();
                    }

                    // Only a return of 1 counts as success; any other value is turned into an
                    // exception carrying sErrMsg, which the catch below shows and logs.
                    iRet = oTools.GetData(oTools.Native, sSQLStmt, ref oDs, ref sErrMsg);
                    if (iRet != 1)
                        throw (new Exception(sErrMsg));

                    // Without this key, Rows.Find in SelectWBS and xtlWBS_MouseUp would throw.
                    oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["WBS_ID"] };

                    xtlWBS.KeyFieldName = "WBS_Id";
                    // The tree binds to the table's default view, so each search replaces the
                    // whole list.
                    xtlWBS.DataSource = oDs.Tables[0].DefaultView;
                }
            }
            catch (Exception Exc)
            {
                MessageBox.Show(Exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// With nothing selected it returns at once and leaves both coDs and the form unchanged.
        /// </summary>
        private void SelectWBS()
        {
            object[] oKey = new object[1];
            try
            {
                if (xtlWBS.Selection.Count == 0)
                    return;

                // Clone copies the schema and primary key but no rows, so earlier selections are
                // dropped.
                coDs = oDs.Clone();
                foreach (TreeListNode oNode in xtlWBS.Selection)
                {
                    // The key is passed to Find as the node's WBS_ID text; a node whose row is not
                    // found is skipped.
                    oKey[0] = oNode["WBS_ID"].ToString();
                    DataRow oRow = oDs.Tables[0].Rows.Find(oKey);
                    if (oRow == null)
                        continue;
                    coDs.Tables[0].ImportRow(oRow);

                }
                // Marks the copied rows as unchanged, so the caller sees them as unmodified data.
                coDs.AcceptChanges();
                // Hides instead of closing so the instance and coDs stay reachable for the caller.
                this.Hide();
            }
            catch (Exception Exc)
            {
                MessageBox.Show(Exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Resets all three filter boxes and their Tags, then searches again. Only the name text
        /// and the order type Tag are read by SearchWBS.
        /// </summary>
        private void ClearWBS()
        {
            try
            {
                txtWBSCode.Tag = "";
                txtWBSCode.Text = "";
                txtWBSName.Tag = "";
                txtWBSName.Text = "";
                txtProjectType.Tag = "";
                txtProjectType.Text = "";
                SearchWBS();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Opens the shared order type lookup and copies the first returned row's ID into
        /// txtProjectType.Tag and its description into the box text.
        /// </summary>
        private void ShowOderTypeSearch()
        {
            try
            {

                int iRet = -1;
                string sErrMsg = "";
                // This local dataset hides the field of the same name, so the lookup never
                // disturbs the search results bound to the tree.
                DataSet oDs = new DataSet();
                Search.CommomSearch DataString = new Search.CommomSearch(ref oTools);

                iRet = DataString.Get_OrderType(ref oDs, 0, ref sErrMsg);
                if (iRet != 1)
                    throw (new Exception(sErrMsg));

                // No rows, such as when the lookup returns nothing, leaves the current order type
                // filter as it was.
                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                    return;
                txtProjectType.Tag = oDs.Tables[0].Rows[0]["ORDER_TYPE_ID"].ToString();
                txtProjectType.Text = oDs.Tables[0].Rows[0]["ORDER_TYPE_DESC"].ToString();
            }
            catch (Exception Exc)
            {
                MessageBox.Show(Exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {

            }

        }

        private void tsbSearch_Click(object sender, System.EventArgs e)
        {
            SearchWBS();
        }

        private void tsbSelect_Click(object sender, System.EventArgs e)
        {
            SelectWBS();
        }

        private void tsbClear_Click(object sender, System.EventArgs e)
        {
            ClearWBS();
        }

        private void tsbCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Every close request, including the Cancel button's Close, is cancelled and turned into a
        /// hide, so the form can be shown again with its last results.
        /// </summary>
        private void frmWBSSearch_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }

        private void xtlWBS_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                oMEA = e;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Acts only when the stored mouse-down hit a cell with a click count of 2. It then copies
        /// the selected rows into coDs and hides the form, like SelectWBS but without the key
        /// array.
        /// </summary>
        private void xtlWBS_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                Point pt = new Point(oMEA.X, oMEA.Y);
                TreeListHitInfo info = xtlWBS.CalcHitInfo(pt);
                if (info.HitInfoType != HitInfoType.Cell || oMEA.Clicks != 2)
                    return;

                if (xtlWBS.Selection.Count == 0)
                    return;
                coDs = oDs.Clone();
                foreach (TreeListNode oNode in xtlWBS.Selection)
                {
                    // Find here receives the WBS_ID text directly rather than in an object array;
                    // for a one-column key both forms look up the same row.
                    DataRow oRow = oDs.Tables[0].Rows.Find(oNode["WBS_ID"].ToString());
                    if (oRow == null)
                        continue;
                    coDs.Tables[0].ImportRow(oRow);
                }
                coDs.AcceptChanges();
                this.Hide();
            }
            catch (Exception Exc)
            {
                MessageBox.Show(Exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        private void btnOrderType_Click(object sender, System.EventArgs e)
        {
            ShowOderTypeSearch();
        }


    }
}
