/*
 * Dialog that creates or edits a single WBS record, holding its code, name and remarks plus an
 * optional linked order. Before showing the form, the caller sets Action ("A" to create, "E" to
 * edit), sets WBSID for an edit and sets FolderID for a create. On load, DisplayHeader fills the
 * fields from the database when WBSID is positive. The OK button validates the code and name
 * through CheckMandatoryFields, then calls CreateWBS or UpdateWBS, which pass the field values and
 * the order ID held in txtOrderNo.Tag to WBSTools. On success, both refresh the explorer view and
 * hide the form rather than closing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using WMsg;
using Search;
using Utilities;
using Shared;
using WBizLogics;
using WorkBreakdown.Properties;
namespace WorkBreakdown
{

	public class frmWBSDetails : System.Windows.Forms.Form
	{
        System.Windows.Forms.Label label6;
        System.Windows.Forms.TextBox txtRemarks;
        System.Windows.Forms.TextBox txtWBSCode;
        System.Windows.Forms.Label label1;
        System.Windows.Forms.Label label13;
        System.Windows.Forms.TextBox txtWBSName;
        System.Windows.Forms.Button btnOK;
        System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Shared tools object passed in by reference at construction; the form uses it for data
		/// access, messages, localisation and error logging.
		/// </summary>
		private Shared.Tools oTools;		
        /// <summary>
        /// Created in the Load handler rather than the constructor, so it is null until the form
        /// has loaded.
        /// </summary>
        WBSFunctions oWFTools;
		private System.Windows.Forms.TextBox txtOrderName;
		private System.Windows.Forms.TextBox txtOrderNo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnOrder;
        /// <summary>
        /// FolderID of Related WBS
        /// </summary>
		public int FolderID
		{
			get
			{
				return iFolderID;
			}
			set
			{
				iFolderID= value;
			}
		}
		/// <summary>
		/// -1 means no folder. CreateWBS files the new WBS into a personal folder only when this is
		/// above 0, and resets it to -1 in its finally block after every attempt, so the caller
		/// must set FolderID again before each create.
		/// </summary>
		private int iFolderID=-1;
		/// <summary>
		/// Filled from WBS_REVNO by DisplayHeader when that column exists.
		/// </summary>
		private int iWbsRev_No=0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private int iIsToBeHidden=0;
		/// <summary>
		/// 0 means no WBS is loaded, and DisplayHeader and UpdateWBS both return early on it. It is
		/// set through WBSID for an edit, and by CreateWBS from the returned data after a create.
		/// </summary>
		private int iWBS_ID=0;
		/// <summary>
		/// Chooses what OK does: "A" creates, "E" updates, and any other value makes OK do nothing
		/// after validation.
		/// </summary>
		private string sAction="A";
		/// <summary>
		/// Only stores the tools reference and builds the controls; no data is read until the Load
		/// event.
		/// </summary>
		public frmWBSDetails(ref Shared.Tools roTools)
		{
			//
			// Required for Windows Form Designer support
			//
			oTools=roTools;
			InitializeComponent();
		}
		private void Localise()
		{
			CGuiApi oGuiApi = new CGuiApi();
			System.Windows.Forms.Form oForm = null;
			string sMsg=string.Empty;
			try
			{
				oForm = this;

				// Passes the executing assembly's name and this form to CGuiApi.CustomiseUI; a -1
				// result and any exception are both ignored.
				if (oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,ref oForm,ref sMsg) == -1 ) 
					return;
			}
			catch
			{
			}
		}
		/// <summary>
		/// Order matters here: oWFTools and the first localisation come first, then DisplayHeader
		/// reads the record, then the second localisation and the WEI manager run. Any exception is
		/// swallowed, so a failure leaves the form open with whatever had been filled so far.
		/// </summary>
		private void frmWBSDetails_Load(object sender, System.EventArgs e)
        {           
            try
            {
                oWFTools = new WBSFunctions(ref oTools);
                oTools.Localize(this, Enumerators.FormID.WBS);
                DisplayHeader();

                #region "Localization and WEI"
                Localise();
                CWEIManager oManager = null;
                object this_Object = null;
               
                    oManager = new CWEIManager(ref oTools);
                    this_Object=this;
                    string sLogString=string.Empty;
                    if (oManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,this.Name,ref this_Object,ref sLogString)==1)
                    {
                    }
                #endregion
            }
            catch{}
            
		}
		#region Create Tasks
		/// <summary>
		/// Creates a new WBS from the field values through Nucleus_CreateWBS and, when FolderID is
		/// positive, files the new ID into that personal folder. A status message and the wait
		/// cursor stay up for the whole call and are reset in finally.
		/// </summary>
		private void CreateWBS()
		{
			int iReturn = -1;
			string sOutID=string.Empty;
			string sMsg=string.Empty;
            DocumentTools oTools1 = new DocumentTools(ref oTools);
			int iOrderTemp= -1;
			WBSTools oWBSTools=new WBSTools(ref oTools);
			string sMessage=string.Empty;

            DataSet oParentWBS_Ref = new DataSet();

			try
			{
				oTools.Msg(MsgManager.GetMessage("M_17141"));

				Cursor.Current  = Cursors.WaitCursor;

				// A missing or empty tag means no order was picked and is sent as 0; a tag of "42"
				// sends order 42.
				string sOrderID= (txtOrderNo.Tag == null || txtOrderNo.Tag.ToString() == "")? "0" : txtOrderNo.Tag.ToString();

				// If the tag is not an integer, no create call is made, iReturn stays -1 and the
				// else branch shows sMessage.
				if (int.TryParse(sOrderID,out iOrderTemp))
					iReturn = oWBSTools.Nucleus_CreateWBS(txtWBSName.Text.Trim(),txtWBSCode.Text.Trim(),iOrderTemp,txtRemarks.Text,out oParentWBS_Ref,ref sMessage);

				if (iReturn >0)
				{
                    // The new ID is read from row 0 of the INPUT_MAIN table in the returned data
                    // set. If the column is missing or its value is not an integer, iWBS_ID stays
                    // unchanged and no folder update happens.
                    if (oParentWBS_Ref.Tables["INPUT_MAIN"].Columns.Contains("WBS_ID"))
                        if (int.TryParse(oParentWBS_Ref.Tables["INPUT_MAIN"].Rows[0]["WBS_ID"].ToString(), out iWBS_ID))
                        {
                            if (FolderID > 0)
                            {
                                if (oTools1.UpdateInPersonalFolder(FolderID, iWBS_ID, ref sMsg, -1, -1, false) < 0)
                                {
                                    // This is thrown after the WBS already exists, so the catch
                                    // block reports the folder error and resets iWBS_ID to 0 even
                                    // though the create itself succeeded.
                                    throw (new Exception(sMsg));
                                }
                            }
                        }

                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2040"), 2100109, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.Refresh);
					// Hides rather than closes, so the form object and its WBSID stay available to
					// the code that showed it.
					this.Hide();
				}
				else
				{
					MessageBox.Show(sMessage,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				} 
			}
			catch ( Exception ex )
			{
				// Any exception clears the stored ID, so WBSID then reads 0.
				iWBS_ID=0;
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                { }
			}
			finally
			{
				oTools.Msg();		
				Cursor.Current  = Cursors.Default;
                FolderID = -1;
			}
		}
        #endregion
        #region Update WBS
        /// <summary>
        /// Saves the edited fields to the WBS held in iWBS_ID through Nucleus_UpdateWBS; the order
        /// ID is derived from txtOrderNo.Tag in the same way as in CreateWBS.
        /// </summary>
        private void UpdateWBS()
		{
			int iReturn = -1;
			int iOrderTemp = -1;
			string sMessage = string.Empty;
			WBSTools oWBSTools=new WBSTools(ref oTools);
			DataSet myOWBSS;
			try
			{
				// Returns before any server call when no WBS is loaded; the finally block still
				// runs and resets the status message and the cursor.
				if(iWBS_ID==0)
					return;
				Cursor.Current  = Cursors.WaitCursor;

				oTools.Msg(MsgManager.GetMessage("M_17142"));
				string sOrderID= (txtOrderNo.Tag == null || txtOrderNo.Tag.ToString() == "")? "0" : txtOrderNo.Tag.ToString();

				if (int.TryParse(sOrderID, out iOrderTemp))
					iReturn = oWBSTools.Nucleus_UpdateWBS(iWBS_ID, txtWBSName.Text.Trim(), txtWBSCode.Text.Trim(), iOrderTemp, txtRemarks.Text, null, out myOWBSS, ref sMessage);

				if (iReturn>0)
				{
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4371"), 2100110, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.Refresh);
					this.Hide();
				}
				else
				{
					MessageBox.Show(sMessage,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				} 
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);				
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                { }
			}
			finally
			{
				oTools.Msg();		
				Cursor.Current  = Cursors.Default;
				oWBSTools = null;
				myOWBSS=null;
			}
		}
		#endregion
		#region Populate the Screen
		/// <summary>
		/// Loads the record for iWBS_ID in one GetData call with two queries. The first is the WBS
		/// header left-joined to its order, so a WBS without an order still returns a row; the
		/// second is the AUTO_GEN_WBS setting.
		/// </summary>
		private void DisplayHeader()
		{
			string sMessage="";
			int iReturn = -1;
			string[] sSQL=new string[2];
			DataSet odsHeader = new DataSet();
			try
			{
				// Nothing is loaded for a new WBS, where iWBS_ID is 0.
				if(iWBS_ID <= 0)
					return;
				
                //This SQL helps to decide whether WBS is allowed to be edited or not
					sSQL[0]="*,SELECT WBS_HEADER.*,ORDER_MASTER.ORDER_DESCRIPTION, ORDER_MASTER.ORDER_NO ,ORDER_MASTER.START_DATE, ORDER_MASTER.END_DATE "+
                        " FROM WBS_HEADER LEFT OUTER JOIN "+
                        " ORDER_MASTER ON WBS_HEADER.ORDER_ID = ORDER_MASTER.ORDER_ID " +
					    " where WBS_HEADER.WBS_ID = "+iWBS_ID+"";
                    sSQL[1] = "*,select AUTO_GEN_WBS from CONFIG_ORDER";

				iReturn = oTools.GetData(oTools.Native,sSQL,ref odsHeader,ref sMessage);

                // Any result other than 1 counts as failure, and the message is shown through the
                // catch block.
                if (iReturn != 1)
					throw new Exception(sMessage);

				txtOrderName.Text="";
				txtOrderNo.Text="";
				txtOrderNo.Tag="";
				txtWBSCode.Text="";
				txtWBSName.Text="";

				// The first table is renamed so the lookups below can use the name HEADER. Row 0
				// must exist; otherwise the index error is shown as a message.
				odsHeader.Tables[0].TableName="HEADER";

				txtWBSCode.Text=odsHeader.Tables["HEADER"].Rows[0]["WBS_REF_NO"].ToString();
				txtWBSName.Text=odsHeader.Tables["HEADER"].Rows[0]["WBS_NAME"].ToString();
				txtOrderNo.Tag = odsHeader.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString();
				txtOrderNo.Text = odsHeader.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();

                // The tag was just assigned a string, so this block runs on every successful load.
                // The name becomes read-only, and the code does too when the AUTO_GEN_WBS setting
                // is "1".
                if (txtOrderNo.Tag != null)
                {
                        if (odsHeader != null && odsHeader.Tables.Count > 1 && odsHeader.Tables[1].Rows.Count > 0)
                            if (odsHeader.Tables[1].Rows[0]["AUTO_GEN_WBS"].ToString() == "1")
                                txtWBSCode.ReadOnly = true;

                        txtWBSName.ReadOnly=true;
                }

				txtOrderName.Text=odsHeader.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString();
				
				if(odsHeader.Tables["HEADER"].Columns.Contains("WBS_REVNO"))
				{
					// Convert.ToInt32 parses the text, so a non-numeric value throws and is
					// reported by the catch block.
					iWbsRev_No= Convert.ToInt32(odsHeader.Tables["HEADER"].Rows[0]["WBS_REVNO"].ToString());
				}

				// Bare line feeds are widened to CR LF so that a TextBox shows them as line
				// breaks.
				txtRemarks.Text=odsHeader.Tables["HEADER"].Rows[0]["REMARKS"].ToString().Replace("\n","\r\n");

				// Once an order is linked, the order button is disabled, so the link can't be
				// changed from this dialog.
				if(txtOrderNo.Text!="")btnOrder.Enabled=false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);				
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                { }
			}
		}
        #endregion
        #region Check Mandatory Fields
        /// <summary>
        /// Returns 1 when both the code and the name give a non-empty result from
        /// oTools.CompileSQL. Otherwise it focuses the first failing box, shows and logs the
        /// localised message, and returns -1.
        /// </summary>
        private int CheckMandatoryFields()
		{
			try
			{
				if(oTools.CompileSQL(txtWBSCode.Text)=="")
				{
					txtWBSCode.Select();
                    throw (new Exception(oTools.GetMessage(MsgManager.GetMessage("M_17143"), 2100111, true)));
				}
				if(oTools.CompileSQL(txtWBSName.Text)=="")
				{
					txtWBSName.Select();
                    throw (new Exception(oTools.GetMessage(MsgManager.GetMessage("M_17144"), 2100112, true)));
				}
			
				return 1;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);				
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                { }
				return -1;
			}
		}
		#endregion
		#region Buttons

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Nothing is saved unless validation returns 1.
			if(CheckMandatoryFields()!=1)
				return;
			if(sAction=="A")
			{
				CreateWBS();
				
			}
			else if(sAction == "E")
			{
				UpdateWBS();
			}
		}

		/// <summary>
		/// Shows the object-type picker modally, then reads its emObjectType. Value 5 calls
		/// Get_Order_UnAttached, 28 calls Get_Enquiry_UnAttached, and any other value changes
		/// nothing.
		/// </summary>
		private void btnOrder_Click(object sender, EventArgs e)
		{
			int iOrderOption;
			int iReturn = -1;
			string sMessage = "";

            try
            {
                DataSet ods_Order_Enquiry = new System.Data.DataSet();
                frmWBSObjectType oObject = new frmWBSObjectType(ref oTools);
                oObject.StartPosition = FormStartPosition.CenterScreen;
                oObject.ShowDialog();

                iOrderOption = (int)oObject.emObjectType;
                CommomSearch oCommomSearch = new CommomSearch(ref oTools);
                if (iOrderOption == 5)
                {
                    iReturn = oCommomSearch.Get_Order_UnAttached(ref ods_Order_Enquiry, ref sMessage);
                    if (iReturn != 1)
                        throw new Exception(sMessage);
                    if (ods_Order_Enquiry == null || ods_Order_Enquiry.Tables.Count == 0 || ods_Order_Enquiry.Tables[0].Rows.Count == 0)
                    {
                        // An empty search result leaves the current order fields untouched.
                        return;
                    }
                    if (ods_Order_Enquiry != null && ods_Order_Enquiry.Tables.Count > 0 && ods_Order_Enquiry.Tables[0].Rows.Count > 0)
                    {
                        // Only the first returned row is used. Its ORDER_ID goes into the tag that
                        // CreateWBS and UpdateWBS send, and its description becomes both the order
                        // name and the WBS name, which is then locked.
                        txtOrderNo.Tag = ods_Order_Enquiry.Tables[0].Rows[0]["ORDER_ID"].ToString();
                        txtOrderNo.Text = ods_Order_Enquiry.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        txtOrderName.Text = ods_Order_Enquiry.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                        txtWBSName.Text = ods_Order_Enquiry.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                        txtWBSName.ReadOnly = true;
                    }

                   
                }
                if (iOrderOption == 28)
                {
                    iReturn = oCommomSearch.Get_Enquiry_UnAttached(ref ods_Order_Enquiry, false, ref sMessage);
                    if (iReturn != 1)
                        throw new Exception(sMessage);
                    if (ods_Order_Enquiry == null || ods_Order_Enquiry.Tables.Count == 0 || ods_Order_Enquiry.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }
                    if (ods_Order_Enquiry != null && ods_Order_Enquiry.Tables.Count > 0 && ods_Order_Enquiry.Tables[0].Rows.Count > 0)
                    {
                        txtOrderNo.Tag = ods_Order_Enquiry.Tables[0].Rows[0]["ORDER_ID"].ToString();
                        txtOrderNo.Text = ods_Order_Enquiry.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        txtOrderName.Text = ods_Order_Enquiry.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                        txtWBSName.Text = ods_Order_Enquiry.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                        // This branch disables the name box, whereas the order branch sets it
                        // read-only.
                        txtWBSName.Enabled = false;
                    }

                }
            
            }
            catch (Exception ex)
            {
                // Errors here are only logged; no message is shown.
                try
                { 
                oTools.ErrorLog(ex.ToString(), ex.Message, "btnOrder", this.Name, "WBS");
                }
                catch (Exception)
                {
                }
            }

        }
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
		
			// Closes without saving anything.
			this.Close();
		}
		#endregion

		#region Form Controls
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on explicit disposal, not during finalisation.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmWBSDetails));
            this.label6 = new System.Windows.Forms.Label();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.txtWBSCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtWBSName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOrder = new System.Windows.Forms.Button();
            this.txtOrderName = new System.Windows.Forms.TextBox();
            this.txtOrderNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtRemarks
            // 
            resources.ApplyResources(this.txtRemarks, "txtRemarks");
            this.txtRemarks.Name = "txtRemarks";
            // 
            // txtWBSCode
            // 
            resources.ApplyResources(this.txtWBSCode, "txtWBSCode");
            this.txtWBSCode.Name = "txtWBSCode";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // txtWBSName
            // 
            resources.ApplyResources(this.txtWBSName, "txtWBSName");
            this.txtWBSName.Name = "txtWBSName";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOrder);
            this.groupBox1.Controls.Add(this.txtOrderName);
            this.groupBox1.Controls.Add(this.txtOrderNo);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtWBSName);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtWBSCode);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtRemarks);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnOrder
            // 
            resources.ApplyResources(this.btnOrder, "btnOrder");
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.Click += new System.EventHandler(this.btnOrder_Click);
            // 
            // txtOrderName
            // 
            resources.ApplyResources(this.txtOrderName, "txtOrderName");
            this.txtOrderName.Name = "txtOrderName";
            this.txtOrderName.ReadOnly = true;
            // 
            // txtOrderNo
            // 
            resources.ApplyResources(this.txtOrderNo, "txtOrderNo");
            this.txtOrderNo.Name = "txtOrderNo";
            this.txtOrderNo.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // frmWBSDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWBSDetails";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmWBSDetails_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        } 

		#region Properties
		public int Hidden
		{
			get
			{
				return iIsToBeHidden;
			}
			set
			{
                iIsToBeHidden = value;
			}
		}
		/// <summary>
		/// Set this before showing the form for an edit so that DisplayHeader can load the record.
		/// After a successful create it holds the new ID, and after an exception in CreateWBS it is
		/// 0.
		/// </summary>
		public int WBSID
		{
			get
			{
				return iWBS_ID;
			}
			set
			{
				iWBS_ID=value;
			}
		}
		#endregion
		public string Action
		{
			get
			{
				return sAction;
			}
			set
			{
				sAction=value;
			}
		}

		#endregion
	}
 
}
