/*
 * Edits the notification mail subject and HTML body stored per mail event for one work breakdown
 * structure, for either the task set (object type 1) or the rule set (44) chosen by the radio
 * buttons. The radio handlers load the object and property lists and call FillMessageDetails. That
 * method fetches the stored contents, binds the event list and writes the chosen event's body to a
 * local HTML file that the editor opens. btnInsert puts a property tag into whichever target was
 * last clicked, tracked in oTextBox1. OK and Apply convert the editor text with ReplaceTags and
 * check that subject and body are both filled or both empty. SaveMessageConfiguration then queues
 * a create, update or delete row for ManageWBS.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Nucleus_GateWay;
using Shared;
using System.IO;

namespace WorkBreakdown
{
    public partial class frmNotificationMailConfig : Form
    {
        /// <summary>
        /// Identifies the structure whose notification contents are read and saved; set it before
        /// the form loads, because Load's security check and FillMessageDetails query with it.
        /// </summary>
        public int ipWBS_ID { get { return iWBS_ID; } set { iWBS_ID = value; } }
        /// <summary>
        /// Shared services for data access, tag conversion, messages and error logging; only the
        /// constructors that take a Tools set it, and almost every handler uses it, including
        /// inside its catch blocks.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Current insertion target for btnInsert: txtSubject after a click on the subject, or a
        /// new unattached TextBox named txtMessage after a click on or validation of the editor. It
        /// is null until one of those happens, and btnInsert then shows message M_2843 instead of
        /// inserting.
        /// </summary>
        private TextBox oTextBox1;
        int iWBS_ID;
        /// <summary>
        /// Filled by FillObjectCmbBoxForMailConfig; table 0 feeds cboObject.
        /// </summary>
        private DataSet oDsObject = new DataSet();
        /// <summary>
        /// Table 0 is bound when the M_8362 caption is chosen as object; table 1 holds per-object
        /// rows that FilterCombo filters by OBJECT_NAME.
        /// </summary>
        private DataSet oDsProperties = new DataSet();
        /// <summary>
        /// Refilled on every FillMessageDetails call: table 0 lists events with OBJECT_TYPE, table
        /// 1 holds subject and message per MAIL_EVENT.
        /// </summary>
        private DataSet oDsMailConfig = new DataSet();
        /// <summary>
        /// 1 for tasks, 44 for rules, as the radio handlers set it. Load checks rbTask before its
        /// own calls, so by then the value is 1 whatever a constructor stored.
        /// </summary>
        public int iObjectType = 1;
        /// <summary>
        /// The editor's DocumentText as the designer left it, captured in Load before any content
        /// replaces it; FillMessageDetails writes it out as the page for an event with no stored
        /// contents.
        /// </summary>
        private string sLambdaEditorNullText = string.Empty;
        /// <summary>
        /// Reset at the start of each SaveMessageConfiguration and set in its catch; btnOK closes
        /// the dialog only while it is false.
        /// </summary>
        private bool bSaveFailed = false;
        /// <summary>
        /// Members take the default values 0 through 7 in declaration order; the event numbers used
        /// in this form come from the MAIL_EVENT column, not from this enum.
        /// </summary>
        public enum MailEvants
        {
           Task_Scheduling ,
           Task_start,
           Task_Completion,
           Task_Delay,
           Before_Schedule_Start,
           Before_Schedule_Finish,
           After_Actual_Start,
           After_Actual_Finsh,
        }

        /// <summary>
        /// Leaves oTools unset; the other two constructors are the ones that supply it.
        /// </summary>
        public frmNotificationMailConfig()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Stores the caller's Tools and the object type as its enum number; rbTask's handler sets
        /// iObjectType again during Load.
        /// </summary>
        public frmNotificationMailConfig(ref Tools roTools, NucleusEnumerators.Nucleus_Objects eObject)
        {
            InitializeComponent();
            oTools = roTools;
            iObjectType = (int)eObject;
        }
        public frmNotificationMailConfig(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
       
        #region
        
        /// <summary>
        /// Inserts the property chosen in cboProperties as a tag. With the editor as target the tag
        /// goes in at the editor's caret. With the subject it is spliced at the text box's caret:
        /// for example "Name" at caret 4 in "Task due" gives "Task&lt;&lt;Name&gt;&gt; due". Either
        /// insert is skipped when it would pass the target's MaxLength.
        /// </summary>
        private void btnInsert_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                string sTag = string.Empty;
                string sInputStr = string.Empty;

                // When the property combo shows the M_8362 caption, which FilterCombo also treats
                // as its special entry, no tag is built and nothing happens.
                if (cboProperties.Text != WMsg.MsgManager.GetCaptions("M_8362"))
                {
                    if (oTextBox1 != null)
                    {
                        // An empty property selection leaves both targets untouched and shows no
                        // message.
                        if (cboProperties.Text != "" && cboProperties.Text.ToString() != string.Empty)
                        {
                            
                            // The Name txtMessage, given by the editor's Click and Validated
                            // handlers, is how this method picks the editor branch.
                            if (oTextBox1.Name == "txtMessage")
                            {
                                // The editor holds HTML, so the brackets go in as &lt/&gt entity
                                // text and show as angle brackets rather than being read as a tag.
                                // The subject is plain text and takes literal << >>.
                                sTag = "&lt" + "&lt" + cboProperties.Text + "&gt" + "&gt";                               
                                // The editor target is a detached TextBox holding a copy of
                                // DocumentText, so MaxLength is the TextBox default of 32767. For
                                // example, 32760 characters plus the 16-character tag
                                // "&lt&ltName&gt&gt" (6 + 4 + 6) gives 32776, and the insert is
                                // skipped without any message.
                                if (oTextBox1.Text.Length + sTag.Length > oTextBox1.MaxLength)
                                    return;                                
                                sInputStr = lambEditor.DocumentText;                                                              
                                lambEditor.InsertTextAtPosition(sTag);
                            }
                            else
                            {
                                // Linked Documents is refused for the subject with message M_9549;
                                // only the editor branch above accepts it.
                                if (cboProperties.Text != "Linked Documents")
                                {
                                    sTag = "<<" + cboProperties.Text + ">>";
                                    if (oTextBox1.Text.Length + sTag.Length > oTextBox1.MaxLength)
                                        return;                                    
                                    sInputStr = oTextBox1.Text;
                                    oTextBox1.Text = oTextBox1.Text.Insert(oTextBox1.SelectionStart, sTag);
                                }
                                else
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_9549"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2843"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(f.ToString(), f.Message, "", this.Name, "WBS"); }
                catch { }
            }
        }
        /// <summary>
        /// Makes the subject the insertion target; its caret position at the moment of insert
        /// decides where the tag lands.
        /// </summary>
        private void txtSubject_Click(object sender, EventArgs e)
        {
            oTextBox1 = txtSubject;
        }
        private void txtMailBody_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Order matters: capture the editor's initial text before anything replaces it, then check
        /// rbTask so the task lists and event combo are bound, then apply security, reload details
        /// and lists, and set up tool tips. Localise runs last, outside the try, so it runs even if
        /// an earlier step failed.
        /// </summary>
        private void frmNotificationMailConfig_Load(object sender, EventArgs e)
        {           
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            string sMessage = string.Empty;
            int iReturncode = -1;
            CenterToParent();            
            sLambdaEditorNullText = lambEditor.DocumentText;
            // Checking rbTask here fires rbTask_CheckedChanged before the try below runs. That
            // loads the task combos and mail events.
            rbTask.Checked = true;
                        
            try
            {
                //Checking for Edit Security
                if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.iWork_Flow, iWBS_ID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.sa_Edit, ref sMessage))
                {                    
                    btnApply.Enabled = false;
                    btnOK.Enabled = false;                   
                }
                else
                {
                    btnApply.Enabled = true;
                    btnOK.Enabled = true;
                }
                // Rebinds the event combo and loads a message; the event number is read from the
                // combo before the call rebinds it.
                FillMessageDetails(iObjectType, Convert.ToInt32(cboMailEvents.SelectedValue), true);
                //Getting the Objects And Properties Data 
                if (iObjectType > -1)
                {
                    // Refetches the object and property sets for the current type; a return below
                    // 1 shows the service message and leaves the combos as the radio handler bound
                    // them.
                    iReturncode = oWorkFlow.FillObjectCmbBoxForMailConfig(iObjectType, ref oDsObject, ref oDsProperties, ref sMessage);
                }
                //Filling The CmbBox
                if (iReturncode < 1)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (oDsObject != null && oDsObject.Tables.Count > 0 && oDsObject.Tables[0].Rows.Count > 0)
                    {                        
                        cboObject.DataSource = oDsObject.Tables[0].DefaultView;
                        cboObject.DisplayMember = "OBJECT_NAME";
                        cboObject.ValueMember = "OBJECT_NAME";                        
                    }
                    // The property combo starts on table 1 until the user commits a choice in
                    // cboObject.
                    if (oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[1].Rows.Count > 0)                    
                    {
                        cboProperties.DataSource = oDsProperties.Tables[1].DefaultView;
                        cboProperties.DisplayMember = "FIELD_DESCR";
                        cboProperties.ValueMember = "FIELD_DESCR";                  
                    }
                }               
                //Enable The ToolTip's     
                CWEIManager oWEITool = null;
                Object oWMSForm = null;
                oWEITool = new CWEIManager(ref oTools);
                oWMSForm = this;               
                string sFileName = string.Empty;
                // The result of the tool tip setup is not acted on.
                if (oWEITool.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, Name, ref oWMSForm, ref sFileName) == 1)
                {
                }              
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(f.ToString(), f.Message, "", this.Name, "WBS"); }
                catch { }
            }
            Localise();
        }
        /// <summary>
        /// Applies UI customisation for this assembly to the form; a result other than 1, or an
        /// exception, leaves the form unchanged and shows nothing.
        /// </summary>
        private void Localise()
        {
            CGuiApi oGuiApi = new CGuiApi();
            Form sender = null;
            string sMessage = string.Empty;
            try
            {
                sender = this;
                if (oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref sender, ref sMessage) != 1)
                    return;
            }
            catch { }

        }
        /// <summary>
        /// SelectionChangeCommitted fires only for user choices, so binding cboObject in code never
        /// refilters the properties.
        /// </summary>
        private void cboObject_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string sObject = string.Empty;
            sObject = cboObject.Text;
            FilterCombo(sObject);
        }       
        /// <summary>
        /// int.TryParse yields 0 when the value is not a number, so event 0 is then looked up.
        /// Passing false keeps the event combo's binding, so loading a message does not rebind the
        /// list that raised this event.
        /// </summary>
        private void cboMailEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iMailEvent = -1;
            int.TryParse(cboMailEvents.SelectedValue.ToString(), out iMailEvent);
            FillMessageDetails(iObjectType,iMailEvent, false); 
        }
       
        /// <summary>
        /// The designer also sets this as the form's CancelButton with DialogResult Cancel, so
        /// Escape lands here; FormClosing then deletes the empty-content page.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Both subject and body empty means the stored content is removed; both filled means it is
        /// saved. If only one is filled, the dialog warns and stays open. Either way OK closes
        /// after a successful save.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            string sModifiedMessage = string.Empty;
            int iObjtype = 1;
            

            try
            {
                // Object type for tag conversion follows the radio buttons: 1 for task, 44 for
                // rule, and 1 if neither is checked.
                if (rbTask.Checked)
                {
                    iObjtype = 1;
                }
                else if (rbRule.Checked)
                {
                    iObjtype = 44;
                }

                // The body is tested after ReplaceTags, while the subject is compared untrimmed,
                // so a subject of only spaces counts as filled and, with an empty body, gets the
                // warning.
                sModifiedMessage = oTools.ReplaceTags(lambEditor.DocumentText.Trim(), true, ref sMessage, iObjtype);
                if (txtSubject.Text == string.Empty || sModifiedMessage == string.Empty)
                {
                    if (txtSubject.Text == string.Empty && sModifiedMessage == string.Empty)
                    {
                        SaveMessageConfiguration();
                        // A failed save leaves bSaveFailed set, so the dialog stays open with the
                        // user's edits.
                        if (!bSaveFailed) Close();
                    }
                    else
                    {
                        MessageBox.Show("Mandatory details are not  supplied for performing this operation", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {
                    SaveMessageConfiguration();
                    if (!bSaveFailed) Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WBS"); }
                catch { }
            }
        }
        /// <summary>
        /// Same check and save as btnOK but never closes the dialog; a failed save is reported
        /// inside SaveMessageConfiguration.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            string sModifiedMessage = string.Empty;
            int iObjtype = 1;
            try
            {
                if (rbTask.Checked)
                {
                    iObjtype = 1;
                }
                else if (rbRule.Checked)
                {
                    iObjtype = 44;
                }

                sModifiedMessage = oTools.ReplaceTags(lambEditor.DocumentText.Trim(), true, ref sMessage, iObjtype);
                if (txtSubject.Text == string.Empty || sModifiedMessage == string.Empty)
                {
                    if (txtSubject.Text == string.Empty && sModifiedMessage == string.Empty)
                    {
                        SaveMessageConfiguration();
                    }
                    else
                    {
                        MessageBox.Show("Mandatory details are not  supplied for performing this operation", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {                   
                    SaveMessageConfiguration();
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(f.ToString(), f.Message, "", this.Name, "WBS"); }
                catch { }
            }
        }
        #endregion

        #region 
        /// <summary>
        /// Rebinds cboProperties for the chosen object. The M_8362 caption binds table 0
        /// unfiltered. Any other name takes the table 1 rows whose OBJECT_NAME is '1' or that name,
        /// sorted by OBJECT_NAME ascending; choosing Phase, for example, keeps rows named '1' and
        /// rows named 'Phase'.
        /// </summary>
        private void FilterCombo(string sObject)
        {
            DataSet oDataSet = new DataSet();
            string sSortExpression = string.Empty;
            try
            {                
                sSortExpression = "OBJECT_NAME ASC";              
                if (sObject == WMsg.MsgManager.GetCaptions("M_8362"))
                {
                    cboProperties.DataSource = oDsProperties.Tables[0].DefaultView;
                    cboProperties.DisplayMember = "FIELD_DESCR";
                    cboProperties.ValueMember = "FIELD_DESCR"; 
                }
                else
                {
                    DataRow[] dr = oDsProperties.Tables[1].Select("OBJECT_NAME='1' or " + "OBJECT_NAME='" + sObject + "'", sSortExpression);                    
                    if (dr != null && dr.Length != 0)
                    {
                        // Merge copies the selected rows into a new DataSet, so the combo binds to
                        // a table holding only those rows.
                        oDataSet.Merge(dr);
                    }
                    // The combo is unbound first; when no row matched it stays empty.
                    cboProperties.DataSource = null;
                    if (dr.Length != 0)
                    {
                        cboProperties.DataSource = oDataSet.Tables[0].DefaultView;
                        cboProperties.DisplayMember = "FIELD_DESCR";
                        cboProperties.ValueMember = "FIELD_DESCR";
                    }
                }                
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(f.ToString(), f.Message, "", this.Name, "WBS"); }
                catch { }
            }
        }
        /// <summary>
        /// Fetches the notification contents for iWBS_ID, binds the event combo for iObjType when
        /// bOnLoad is true, and loads the subject and body stored for iMailEvent. A service return
        /// below 1 becomes an exception that the catch shows and logs, leaving the controls as they
        /// were.
        /// </summary>
        private void FillMessageDetails(int iObjType,int iMailEvent, bool bOnLoad=false)
        {
            string[] aActionCodes = new string[1];
            int iReturnCode = -1;
            string sRetMessage = string.Empty;
            cWorkBreakdownStructure oWBS_Services = null;
            List<NucleusEnumerators.WorkbreakdownStructure.WBSProperties> arrWBSTypes = new List<NucleusEnumerators.WorkbreakdownStructure.WBSProperties>();            
            try
            {               
                oWBS_Services = new cWorkBreakdownStructure(ref oTools);          
                arrWBSTypes.Add(NucleusEnumerators.WorkbreakdownStructure.WBSProperties.NotificationContents);
                    
                iReturnCode = oWBS_Services.GetWBSDetails(iWBS_ID, null, false, ref oDsMailConfig, ref sRetMessage, null, arrWBSTypes);                               
                // Throwing here sends the service message to the catch below rather than
                // continuing with stale data.
                if (iReturnCode < 1) throw (new Exception(sRetMessage));
                
                //Filling The Mail Events CmbBox
                if (oDsMailConfig != null && oDsMailConfig.Tables.Count > 0 && oDsMailConfig.Tables[0].Rows.Count > 0 && oDsMailConfig.Tables[0].Select("OBJECT_TYPE=" + iObjectType).Length != 0)
                {
                    if (bOnLoad == true)
                    {
                        oDsMailConfig.Tables[0].DefaultView.RowFilter = "OBJECT_TYPE=" + iObjType;
                        // ValueMember is set before DataSource, so a SelectedIndexChanged raised
                        // while binding already sees MAIL_EVENT as the selected value.
                        cboMailEvents.ValueMember = "MAIL_EVENT";
                        cboMailEvents.DataSource = oDsMailConfig.Tables[0].DefaultView;
                        cboMailEvents.DisplayMember = "EVENT_DESCRIPTION";
                    }                    
                }
               
                //Filling The Mail Message
                if (oDsMailConfig != null && oDsMailConfig.Tables.Count > 0 && oDsMailConfig.Tables[0].Rows.Count > 0 && oDsMailConfig.Tables[0].Select("MAIL_EVENT=" + iMailEvent).Length != 0)
                {
                    DataRow[] drSelectedRow = oDsMailConfig.Tables[1].Select("MAIL_EVENT=" + iMailEvent);
                    if (drSelectedRow != null && drSelectedRow.Length != 0)
                    {
                        txtSubject.Text = drSelectedRow[0]["MAIL_SUBJECT"].ToString();                       
                        lambEditor.DocumentText = string.Empty;
                        // The content folder is emptied and removed before being recreated, so
                        // only the page for the current event remains. Directory.Delete here is
                        // non-recursive, so a subfolder inside it throws and the message is not
                        // loaded.
                        if (System.IO.Directory.Exists(oTools.LocalUserAppDataPath + "\\WrenchHtmlMailContent"))
                        {
                            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(oTools.LocalUserAppDataPath + "\\WrenchHtmlMailContent");
                            foreach (System.IO.FileInfo file in di.GetFiles())
                            {                               
                                file.Delete();
                            }
                            System.IO.Directory.Delete(oTools.LocalUserAppDataPath + "\\WrenchHtmlMailContent");
                        }
                        if (!System.IO.Directory.Exists(oTools.LocalUserAppDataPath + "\\WrenchHtmlMailContent")) System.IO.Directory.CreateDirectory(oTools.LocalUserAppDataPath + "\\WrenchHtmlMailContent");
                        if (System.IO.File.Exists(oTools.LocalUserAppDataPath + "\\WrenchHtmlMailContent\\HtmlMailContent.html")) System.IO.File.Delete(oTools.LocalUserAppDataPath + "\\WrenchHtmlMailContent\\HtmlMailContent.html");
                        // Stored text passes through ReplaceTags with false before display, the
                        // reverse of the true flag used when saving.
                        File.WriteAllText(oTools.LocalUserAppDataPath + "\\WrenchHtmlMailContent\\HtmlMailContent.html", oTools.ReplaceTags(drSelectedRow[0]["MAIL_MESSAGE"].ToString(), false, ref sRetMessage));                       
                        // The editor shows the body by loading this file through URI, not through
                        // DocumentText.
                        lambEditor.URI = "" + oTools.LocalUserAppDataPath + "\\WrenchHtmlMailContent\\HtmlMailContent.html" + "";
                    }
                    else
                    {
                        // Event listed but no stored contents: the designer's initial page from
                        // sLambdaEditorNullText is written to a separate file, which FormClosing
                        // deletes.
                        txtSubject.Text = string.Empty;
                        lambEditor.DocumentText = string.Empty;
                        File.WriteAllText(oTools.LocalUserAppDataPath + "\\HtmlEmptyMailContent.html", oTools.ReplaceTags(sLambdaEditorNullText, false, ref sRetMessage));
                        lambEditor.URI = oTools.LocalUserAppDataPath + "\\HtmlEmptyMailContent.html";
                    }                   
                }
                else
                {
                    txtSubject.Text = string.Empty;
                    lambEditor.DocumentText = string.Empty;
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WBS"); }
                catch { }
            }
            finally
            {
				oWBS_Services = null;
                arrWBSTypes = null;
            }
        }
        /// <summary>
        /// Writes the current subject and body for the selected event. It reads whether a row
        /// exists and the header ORDER_ID, then queues a delete (both empty, row exists), an update
        /// (row exists) or a create (no row). With both empty and no row nothing is queued and
        /// ManageWBS is not called.
        /// </summary>
        private void SaveMessageConfiguration()
        {
            int iReturnCode = -1;
            string sRetMessage = string.Empty;
            string[] aActionCodes = new string[2];
            string[] aDataParticle = new string[1];
            System.Text.StringBuilder oStrBuilder = new System.Text.StringBuilder();
            cWorkBreakdownStructure oWBS_Services = null;
            DataSet oInfoSet = null;
            string sResults = string.Empty;
            DataRow drRow = null;
            DataSet DsData = new DataSet();
            bool bNotificationNot = false;
            int iCount = 0;
            int iOrderId = 0;
            cUtilities oUtilities = new cUtilities(ref oTools);

            try
            {
                bSaveFailed = false;
                string[] arrInputParam = new string[2];

                if (txtSubject.Text.Trim() != string.Empty)
                {
                    arrInputParam[0] = txtSubject.Text.Trim();
                }
                else
                {
                    arrInputParam[0] = string.Empty;
                }
                if (lambEditor.DocumentText.Trim() != string.Empty)
                {
                    int iMessageObjtype = 1;

                    if (rbTask.Checked)
                    {
                        iMessageObjtype = 1;
                    }
                    else if (rbRule.Checked)
                    {
                        iMessageObjtype = 44;
                    }
                    arrInputParam[1] = oTools.ReplaceTags(lambEditor.DocumentText.Trim(), true, ref sRetMessage, iMessageObjtype);
                }
                else
                {
                    arrInputParam[1] = string.Empty;
                }

                oWBS_Services = new cWorkBreakdownStructure(ref oTools);
                oInfoSet = new DataSet();
                sResults = string.Empty;

                //Get The Schema 
                if (oWBS_Services.GetSchema_WBS(NucleusEnumerators.WorkbreakdownStructure.Operations.CreateUpdateDeleteMailTrigger, ref oInfoSet, ref sResults) != NucleusEnumerators.ReturnCode_Nucleus.Successfull)
                {
                    throw new Exception(sResults);
                }

                // Both queries go in one GetData call and come back as table 0 (CNT) and table 1
                // (ORDER_ID). A missing result leaves the count and the order id at 0; any count
                // above 0 means an update.
                aActionCodes[0] = "*,SELECT COUNT(*) CNT FROM WBS_NOTIFICATION_CONTENTS WHERE MAIL_EVENT= " + Convert.ToInt32(cboMailEvents.SelectedValue) + " AND WBS_ID=" + iWBS_ID + "";
                aActionCodes[1] = "*,SELECT ORDER_ID FROM WBS_HEADER WHERE  WBS_ID=" + iWBS_ID + "";
                iReturnCode = oTools.GetData(oTools.Native, aActionCodes, ref DsData, ref sRetMessage);
                if (DsData != null && DsData.Tables.Count > 0 && DsData.Tables[0].Rows.Count > 0) int.TryParse(DsData.Tables[0].Rows[0]["CNT"].ToString(), out iCount);
                if (iCount > 0) bNotificationNot = true;
                if (DsData != null && DsData.Tables.Count > 1 && DsData.Tables[1].Rows.Count > 0) int.TryParse(DsData.Tables[1].Rows[0]["ORDER_ID"].ToString(), out iOrderId);


                int iObjtype = 1;                

                if (rbTask.Checked)
                {
                    iObjtype = 1;
                }
                else if (rbRule.Checked)
                {
                    iObjtype = 44;
                }

                // The empty test uses the converted, trimmed body, matching the check in btnOK and
                // btnApply.
                string sDocumentText = oTools.ReplaceTags(lambEditor.DocumentText.Trim(), true, ref sRetMessage, iObjtype);

                if (txtSubject.Text == string.Empty && sDocumentText == string.Empty)
                {
                    if (bNotificationNot == true)
                    {
                        drRow = null;
                        // A delete row carries only PROCESS_ID, set to the structure id, and
                        // MAIL_EVENT.
                        drRow = oInfoSet.Tables["INPUT_NOTIFICATION_CONTENTS_DELETE"].NewRow();
                        drRow["PROCESS_ID"] = iWBS_ID;

                        drRow["MAIL_EVENT"] = Convert.ToInt32(cboMailEvents.SelectedValue);
                        oInfoSet.Tables["INPUT_NOTIFICATION_CONTENTS_DELETE"].Rows.Add(drRow);
                        oInfoSet.AcceptChanges();
                    }
                }
                else
                {
                    if (bNotificationNot == true)
                    {
                        drRow = null;
                        drRow = oInfoSet.Tables["INPUT_NOTIFICATION_CONTENTS_UPDATE"].NewRow();
                        drRow["PROCESS_ID"] = iWBS_ID;
                        drRow["MAIL_EVENT"] = Convert.ToInt32(cboMailEvents.SelectedValue);
                        drRow["MAIL_SUBJECT"] = txtSubject.Text;
                        drRow["MAIL_MESSAGE"] = oTools.ReplaceTags(lambEditor.DocumentText, true, ref sRetMessage, iObjtype);
                        oInfoSet.Tables["INPUT_NOTIFICATION_CONTENTS_UPDATE"].Rows.Add(drRow);
                        oInfoSet.AcceptChanges();
                    }
                    else
                    {
                        drRow = null;
                        drRow = oInfoSet.Tables["INPUT_NOTIFICATION_CONTENTS_CREATE"].NewRow();
                        drRow["PROCESS_ID"] = iWBS_ID;
                        drRow["MAIL_EVENT"] = Convert.ToInt32(cboMailEvents.SelectedValue);
                        drRow["MAIL_SUBJECT"] = txtSubject.Text;
                        drRow["MAIL_MESSAGE"] = oTools.ReplaceTags(lambEditor.DocumentText.Trim(), true, ref sRetMessage, iObjtype);
                        oInfoSet.Tables["INPUT_NOTIFICATION_CONTENTS_CREATE"].Rows.Add(drRow);
                        oInfoSet.AcceptChanges();
                    }
                }    
                // INPUT_MAIN is added only when a content row was queued; ORDER_ID is left unset
                // unless a positive value was read.
                if (oInfoSet.Tables["INPUT_NOTIFICATION_CONTENTS_UPDATE"].Rows.Count > 0 || oInfoSet.Tables["INPUT_NOTIFICATION_CONTENTS_CREATE"].Rows.Count > 0 || oInfoSet.Tables["INPUT_NOTIFICATION_CONTENTS_DELETE"].Rows.Count > 0)
                {
                    drRow = oInfoSet.Tables["INPUT_MAIN"].NewRow();
                    
                    drRow["PROCESS_ID"] = iWBS_ID;
                    drRow["WBS_ID"] = iWBS_ID;
                    if (iOrderId > 0) drRow["ORDER_ID"] = iOrderId;
                    oInfoSet.Tables["INPUT_MAIN"].Rows.Add(drRow);
                    oInfoSet.AcceptChanges();

                    // Errors are reported inside this method and never rethrown. A failure sets
                    // bSaveFailed, so btnOK keeps the dialog open.
                    if (oWBS_Services.ManageWBS(NucleusEnumerators.WorkbreakdownStructure.Operations.CreateUpdateDeleteMailTrigger, ref oInfoSet, ref sResults) != NucleusEnumerators.ReturnCode_Nucleus.Successfull) throw (new Exception(sResults));
                }
            }
            catch (Exception f)
            {
                bSaveFailed = true;
                MessageBox.Show(f.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(f.ToString(), f.Message, "", this.Name, "WBS"); }
                catch { }
            }
        }
        #endregion
       
        /// <summary>
        /// Makes the editor the insertion target by creating a TextBox named txtMessage, which
        /// btnInsert recognises by that name.
        /// </summary>
        private void lambEditor_Click(object sender, EventArgs e)
        {
            try
            {
                oTextBox1 = new TextBox();
                oTextBox1.Name = "txtMessage";
                oTextBox1.Text = lambEditor.DocumentText.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WBS"); }
                catch { }
            }                
        }
        /// <summary>
        /// Repeats the Click setup when focus leaves the editor, so the insert length check works
        /// from the text as it was at that point.
        /// </summary>
        private void lambEditor_Validated(object sender, EventArgs e)
        {
           try
            {
                oTextBox1 = new TextBox();
                oTextBox1.Name = "txtMessage";
                oTextBox1.Text = lambEditor.DocumentText.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WBS"); }
                catch { }
            }       
        }
        /// <summary>
        /// Reloads lists and event details for whichever button is now checked: 1 for task, 44 for
        /// rule. Switching raises CheckedChanged on both buttons, and rbRule_CheckedChanged runs
        /// the same branches, so one switch reloads twice. Exceptions are dropped without any
        /// message.
        /// </summary>
        private void rbTask_CheckedChanged(object sender, EventArgs e)
        {
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
            int iReturnCode = -1;
            string sMessage = string.Empty;
            try
            {
                if (rbTask.Checked)
                {
                    string sTask = string.Empty;
                    sTask = "TASK";
                    iObjectType =1;
                     iReturnCode = oWorkFlow.FillObjectCmbBoxForMailConfig( 1, ref oDsObject, ref oDsProperties, ref sMessage);
                     // During Load the event combo is still unbound, so SelectedValue is null and
                     // Convert.ToInt32 gives 0; the binding inside FillMessageDetails then selects
                     // a real event.
                     FillMessageDetails(1, Convert.ToInt32(cboMailEvents.SelectedValue), true);
                     if (oDsObject != null && oDsObject.Tables.Count > 0 && oDsObject.Tables[0].Rows.Count > 0)
                     {
                         cboObject.DataSource = oDsObject.Tables[0].DefaultView;
                         cboObject.DisplayMember = "OBJECT_NAME";
                         cboObject.ValueMember = "OBJECT_NAME";
                     }
                     if (oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[1].Rows.Count > 0)
                     {
                         cboProperties.DataSource = oDsProperties.Tables[1].DefaultView;
                         cboProperties.DisplayMember = "FIELD_DESCR";
                         cboProperties.ValueMember = "FIELD_DESCR";
                     }
                }
                else if (rbRule.Checked)
                {
                    string sTask = string.Empty;
                    sTask = "RULE";
                    iObjectType = 44;
                    iReturnCode = oWorkFlow.FillObjectCmbBoxForMailConfig(44, ref oDsObject, ref oDsProperties, ref sMessage);
                    FillMessageDetails(44, Convert.ToInt32(cboMailEvents.SelectedValue), true);
                    if (oDsObject != null && oDsObject.Tables.Count > 0 && oDsObject.Tables[0].Rows.Count > 0)
                    {
                        cboObject.DataSource = oDsObject.Tables[0].DefaultView;
                        cboObject.DisplayMember = "OBJECT_NAME";
                        cboObject.ValueMember = "OBJECT_NAME";
                    }
                    if (oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[1].Rows.Count > 0)
                    {
                        cboProperties.DataSource = oDsProperties.Tables[1].DefaultView;
                        cboProperties.DisplayMember = "FIELD_DESCR";
                        cboProperties.DisplayMember = "FIELD_DESCR";
                    }
                }
            }
            catch (Exception)
            {
            }            
        }
        /// <summary>
        /// Same branches as rbTask_CheckedChanged, chosen by the buttons' current state rather than
        /// by which button raised the event.
        /// </summary>
        private void rbRule_CheckedChanged(object sender, EventArgs e)
        {
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
            int iReturnCode = -1;
            string sMessage = string.Empty;
            try
            {
                if (rbTask.Checked)
                {
                    string sTask = string.Empty;
                    sTask = "TASK";
                    iObjectType = 1;
                    iReturnCode = oWorkFlow.FillObjectCmbBoxForMailConfig( 1, ref oDsObject, ref oDsProperties, ref sMessage);
                    FillMessageDetails(1, Convert.ToInt32(cboMailEvents.SelectedValue), true);
                    if (oDsObject != null && oDsObject.Tables.Count > 0 && oDsObject.Tables[0].Rows.Count > 0)
                    {
                        cboObject.DataSource = oDsObject.Tables[0].DefaultView;
                        cboObject.DisplayMember = "OBJECT_NAME";
                        cboObject.ValueMember = "OBJECT_NAME";
                    }
                    if (oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[1].Rows.Count > 0)
                    {
                        cboProperties.DataSource = oDsProperties.Tables[1].DefaultView;
                        cboProperties.DisplayMember = "FIELD_DESCR";
                        cboProperties.ValueMember = "FIELD_DESCR";
                    }
                }
                else if (rbRule.Checked)
                {
                    string sTask = string.Empty;
                    sTask = "RULE";
                    iObjectType = 44;
                    iReturnCode = oWorkFlow.FillObjectCmbBoxForMailConfig(44, ref oDsObject, ref oDsProperties, ref sMessage);
                    FillMessageDetails(44, Convert.ToInt32(cboMailEvents.SelectedValue), true);
                    if (oDsObject != null && oDsObject.Tables.Count > 0 && oDsObject.Tables[0].Rows.Count > 0)
                    {
                        cboObject.DataSource = oDsObject.Tables[0].DefaultView;
                        cboObject.DisplayMember = "OBJECT_NAME";
                        cboObject.ValueMember = "OBJECT_NAME";
                    }
                    if (oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[1].Rows.Count > 0)
                    {
                        cboProperties.DataSource = oDsProperties.Tables[1].DefaultView;
                        cboProperties.DisplayMember = "FIELD_DESCR";
                        cboProperties.ValueMember = "FIELD_DESCR";
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Deletes the empty-content page. The WrenchHtmlMailContent folder stays and is emptied
        /// the next time a stored message loads. Errors are only logged.
        /// </summary>
        private void frmNotificationMailConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                 if (System.IO.File.Exists(oTools.LocalUserAppDataPath + "\\HtmlEmptyMailContent.html")) System.IO.File.Delete(oTools.LocalUserAppDataPath + "\\HtmlEmptyMailContent.html");
                
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace); }
                catch { }
            }
        }
    }
}
