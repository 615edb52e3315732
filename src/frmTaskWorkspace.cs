/*
 * Part of the task workspace form: it adds related items to the selected task, sets up the form on
 * load, refreshes the task list on a timer, and handles keys and navigation-bar links.
 * AddRelatedItem checks the user's right to change the task. It then copies the selected grid row
 * into a one-row DataSet, hands it to WBSFunctions with the task details from EPCBL.WBS, and
 * reloads the grid with focus restored. frmTaskWorkspace_Load reads user settings and cached
 * preview state, and starts the refresh timer whose ticks call AutoRefresh. Both AutoRefresh and
 * AddRelatedItem use the shared sWhereCondition field. The bOnLoad flag is set while loading and
 * during an F5 refresh.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Shared;
using Nucleus_GateWay;
using WMsg;
using Shared.NucleusEnumerators;
using Workflow;
using Utilities;
using WSecurity;


namespace WorkBreakdown
{
    /// <summary>
    /// This is the form class.
    /// </summary>
	public partial class frmTaskWorkspace : System.Windows.Forms.Form,ITaskworkspace
	{
        /// <summary>
        /// Adds related items to the task in the first selected row. Steps: check workflow or
        /// security access, build a one-row table from the grid row, load the task details, disable
        /// the old linked document, call AddRelatedItemsToTask, update approval codes, then reload
        /// the workspace. Every exception not caught inside ends in the outer catch, which shows
        /// the message and logs it.
        /// </summary>
        private void AddRelatedItem()
        {
            // Gets a single table with one row that describes the selected task. This DataSet is
            // the input to AddRelatedItemsToTask.
            DataSet ds_linkedDoc = new DataSet();
            DataRow dr = null;
            EPCBL.WBS oWbs = null;
            string swbsErrorMsg = string.Empty;
            int iReturnCODE = -1;
            // Keeps the value 0 when the row has no TASK_REVNO.
            int revno = 0;
            DataSet oSoltionCyclDs = new DataSet();
            DataSet ds_messageDs = new DataSet();
            DataSet ds_DataForDocInfo = new DataSet();
			DataRow rowSelected;
			int iRHandle;
            WBSFunctions oWbsFunc;
            // AddRelatedItemsToTask sets this by ref. A value of 1 makes the method return before
            // the grid is reloaded.
            int iReAddReferDoc = 0;
            bool iIsDupNotAllow = false;
            try
            {
                // This is an explicit cast. If the focused view is not a GridView, it throws
                // InvalidCastException, and the outer catch reports it.
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdTasks.FocusedView;

                // When there is no view or no selected row, the method returns without a message.
                if (oView == null)
                    return;
                if (oView.SelectedRowsCount == 0)
                    return;

               
				//Begin Enhancement - 20090919 - For Applying Locks - Enabling while Adding Tasks 
				iRHandle  = oView.FocusedRowHandle;
				// End 
				
				rowSelected  = oView.GetDataRow(oView.GetSelectedRows()[0]);

                //Begin SQC Enhancement - 20080520 - Checking the Task Access

                int iTaskId = -1;
                // int.TryParse sets the out value to 0 on failure, so an empty or non-numeric
                // TASK_ID gives 0, not the initial -1.
                int.TryParse(rowSelected["TASK_ID"].ToString(), out iTaskId);

                bool bUserAsigned = false;
                string sMsg = string.Empty;
                Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
                // Fills bUserAsigned and sMsg. A user who is assigned in the task's active
                // workflow stage skips the security checks below.
                oWF.CurrUsrInActStage(iTaskId, "TSK", ref bUserAsigned, ref sMsg);

                // A user who is not assigned needs MODIFY rights on both the task and its WBS.
                if (bUserAsigned == false)
                {
                    int iWbsId = -1;
                    int.TryParse(rowSelected["WBS_ID"].ToString(), out iWbsId);

                    WSecurity.CSecurity oSec = new WSecurity.CSecurity(ref oTools);
                    string sErrWF = string.Empty;
                    // The task right is checked first, and the WBS right only if the task passes.
                    // So sErrWF shows the message for whichever check failed first, and the method
                    // returns.
                    bool secTask = oSec.SM_CheckSecurity(Nucleus_Objects.TASK, iTaskId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.MODIFY, ref sErrWF);
                    bool secWBS = false;
                    if (secTask == true)
                    {
                        secWBS = oSec.SM_CheckSecurity(Nucleus_Objects.WBS, iWbsId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.MODIFY, ref sErrWF);
                        if (secWBS == false)
                        {
                            MessageBox.Show(sErrWF, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(sErrWF, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (!(secWBS && secTask))
                    {
                        if (sMsg.Length == 0)
                            sMsg = MsgManager.GetMessage("M_17041");
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    oSec = null;
                   
                }

                //End SQC Enhancement - 20080520 - Checking the Task Access

                ds_linkedDoc.Tables.Add();

                // Defines the columns of the row passed on. Some names differ from the grid's
                // columns: GENO_STRING comes from DOC_GENEALOGY_STRING and SUMM_TASK from
                // IS_SUMMARY.
                ds_linkedDoc.Tables[0].Columns.Add("ICALLED_FROM_WBS", typeof(int));
                ds_linkedDoc.Tables[0].Columns.Add("WBS_ID", typeof(int));
                ds_linkedDoc.Tables[0].Columns.Add("GENO_KEY", typeof(int));
                ds_linkedDoc.Tables[0].Columns.Add("TASK_ID", typeof(int));
                ds_linkedDoc.Tables[0].Columns.Add("ORDER_ID", typeof(int));
                ds_linkedDoc.Tables[0].Columns.Add("DOC_GENO_KEY", typeof(int));
                ds_linkedDoc.Tables[0].Columns.Add("GENO_STRING", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("SDOC_NO", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("SCLIENT_DOC_NO", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("SVEND_DOC", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("APP_REQ_CODE", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("WF_TEAM_ID", typeof(int));
                ds_linkedDoc.Tables[0].Columns.Add("SUMM_TASK", typeof(int));
                ds_linkedDoc.Tables[0].Columns.Add("AREA_CODE", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("SYSTEM_CODE", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("IS_DOCUMENTTASK", typeof(int));
                ds_linkedDoc.Tables[0].Columns.Add("SSHEET_NO", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("PART_GENO_KEY", typeof(int));
                //Begin Enhancement - 20090518 - For Order Related Fields Addition
                ds_linkedDoc.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("ORDER_DESCRIPTION", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("ORDER_NUMBER", typeof(string));
                ds_linkedDoc.Tables[0].Columns.Add("ORGIN_NAME_CODE", typeof(string));
               
                // Commits the empty schema before any row exists, so the table starts with no
                // pending changes.
                ds_linkedDoc.AcceptChanges();
                // NewRow gives a row with this schema. It is not part of the table until Rows.Add
                // below.
                dr = ds_linkedDoc.Tables[0].NewRow();
              
                // A DBNull value's ToString is empty, so null or empty order numbers become "".
                if (rowSelected["ORDER_NO"].ToString() != "")
                    dr["ORDER_NO"] = rowSelected["ORDER_NO"].ToString();
                else 
                    dr["ORDER_NO"] = "";

                // The description is copied only when ORDER_NO is not empty. A row with a
                // description but no order number therefore gets a blank description.
                if (rowSelected["ORDER_NO"].ToString() != "")
                    dr["ORDER_DESCRIPTION"] = rowSelected["ORDER_DESCRIPTION"].ToString();
                else
                    dr["ORDER_DESCRIPTION"] = "";

                if (rowSelected["ORGIN_NAME_CODE"].ToString() != "")
                    dr["ORGIN_NAME_CODE"] = rowSelected["ORGIN_NAME_CODE"].ToString();
                else
                    dr["ORGIN_NAME_CODE"] = "";
				//End Enhancement - 20090518 - For Order Related Fields Addition
                dr["ICALLED_FROM_WBS"] = 1;
                // The numeric columns follow one pattern: an empty value becomes 0, and other text
                // goes through Convert.ToInt32, which throws FormatException on non-numeric text.
                if (rowSelected["WBS_ID"].ToString() != "")
                    dr["WBS_ID"] = System.Convert.ToInt32(rowSelected["WBS_ID"].ToString());
                else
                    dr["WBS_ID"] = 0;
                if (rowSelected["GENO_KEY"].ToString() != "")
                    dr["GENO_KEY"] = System.Convert.ToInt32(rowSelected["GENO_KEY"].ToString());
                else
                    dr["GENO_KEY"] = 0;
                if (rowSelected["TASK_ID"].ToString() != "")
                    dr["TASK_ID"] = System.Convert.ToInt32(rowSelected["TASK_ID"].ToString());
                else
                    dr["TASK_ID"] = 0;
                // ORDER_ID has no empty-value branch. An empty or DBNull ORDER_ID raises
                // FormatException, and the outer catch ends the method.
                dr["ORDER_ID"] = System.Convert.ToInt32(rowSelected["ORDER_ID"].ToString());
                if (rowSelected["DOC_GENO_KEY"].ToString() != "")
                    dr["DOC_GENO_KEY"] = System.Convert.ToInt32(rowSelected["DOC_GENO_KEY"].ToString());
                else
                    dr["DOC_GENO_KEY"] = 0;
                // The text columns are copied as strings, so DBNull becomes "".
                dr["GENO_STRING"] = rowSelected["DOC_GENEALOGY_STRING"].ToString();
                dr["SDOC_NO"] = rowSelected["DOC_NO"].ToString();
                dr["SVEND_DOC"] = rowSelected["VENDOR_DOC_NO"].ToString();
                dr["SCLIENT_DOC_NO"] = rowSelected["CLIENT_DOC_NO"].ToString();
                dr["APP_REQ_CODE"] = rowSelected["APR_REQ_CODE"].ToString();
                // WF_TEAM_ID falls back to -1 instead of 0 when empty.
                if (rowSelected["WF_TEAM_ID"].ToString() != "")
                    dr["WF_TEAM_ID"] = System.Convert.ToInt32(rowSelected["WF_TEAM_ID"].ToString());
                else
                    dr["WF_TEAM_ID"] = -1;
                if (rowSelected["IS_SUMMARY"].ToString() != "")
                    dr["SUMM_TASK"] = System.Convert.ToInt32(rowSelected["IS_SUMMARY"].ToString());
                else
                    dr["SUMM_TASK"] = 0;
                dr["AREA_CODE"] = rowSelected["AREA_CODE"].ToString();
                dr["SYSTEM_CODE"] = rowSelected["SYSTEM_CODE"].ToString();
                // These two values are copied as raw objects, so DBNull passes through unchanged.
                dr["IS_DOCUMENTTASK"] = rowSelected["IS_DOCUMENTTASK"];
                dr["SSHEET_NO"] = rowSelected["SHEET_NO"];
                // The row enters the table and is committed. Later writes to dr still reach
                // ds_linkedDoc because dr is that same row.
                ds_linkedDoc.Tables[0].Rows.Add(dr);
                ds_linkedDoc.AcceptChanges();
                
                // For example, a TASK_REVNO of "2" passes revno = 2 to AddRelatedItemsToTask. An
                // empty value leaves 0.
                if (rowSelected["TASK_REVNO"].ToString() != "")
                    revno = System.Convert.ToInt32(rowSelected["TASK_REVNO"].ToString());
				// PART_GENO_KEY is set after AcceptChanges, so this row's RowState becomes
				// Modified. The value is always numeric here, either the converted key or 0.
				if (rowSelected["PART_GENO_KEY"].ToString() != "")
                    dr["PART_GENO_KEY"] = System.Convert.ToInt32(rowSelected["PART_GENO_KEY"].ToString());
                else
                    dr["PART_GENO_KEY"] = 0;
               
                oWbs = new EPCBL.WBS(ref oTools);
                // Fills ds_DataForDocInfo with the task's details. This DataSet is passed to
                // AddRelatedItemsToTask and later to Update_ApprovalCodes. Any return code other
                // than OK throws, combining message M_5871 with the detail text.
                iReturnCODE = oWbs.GetObjectDetails(System.Convert.ToInt32(rowSelected["TASK_ID"].ToString()), ref ds_DataForDocInfo, ref swbsErrorMsg);
                oWbs = null;

                if (iReturnCODE != (int)Shared.Enumerators.WorkBreakdown.ObjectDetailsType.OK)
                    throw new Exception(MsgManager.GetMessage("M_5871") + "\n" + swbsErrorMsg);

                /*Enhancement 20080513 for doc attachment*/
                 oWbsFunc = new WBSFunctions(ref oTools);
                // The result of disabling the current linked document is kept in ib and passed on
                // to AddRelatedItemsToTask.
                bool ib=oWbsFunc.DisableLinkedDoc(System.Convert.ToInt32(rowSelected["TASK_ID"].ToString()),ref swbsErrorMsg);

                /*Enhancement 20080513 for doc attachment*/ 
                oWbsFunc = new WBSFunctions(ref oTools);
                // int.Parse cannot fail here, because PART_GENO_KEY was always set to an integer
                // above.
                oWbsFunc.iPart_Geno_key = int.Parse(dr["PART_GENO_KEY"].ToString());
                // Only a SQL_ERROR return throws. Any other code continues to the refresh.
                // sAddDocFilePath and eAddFileType are form fields passed through unchanged.
                if (oWbsFunc.AddRelatedItemsToTask(Shared.Enumerators.WorkBreakdown.ObjectType.TASK, ds_linkedDoc, ref ds_DataForDocInfo, ref ds_messageDs, revno, ref oSoltionCyclDs, ref swbsErrorMsg, ref iReAddReferDoc,ib,sAddDocFilePath,eAddFileType) ==
                (int)Shared.Enumerators.WorkBreakdown.ObjectDetailsType.SQL_ERROR)
                {
                    throw new Exception(swbsErrorMsg);
                }

                // When the called code reports 1 here, the method returns early. It does not
                // reload, restore focus or clear sWhereCondition.
                if (iReAddReferDoc == 1)
                    return;

                // The approval code update runs only for a non-empty APR_REQ_CODE. Its exceptions
                // are swallowed, so a failure there does not stop the reload below.
                try
                {
                    // This branch uses the same ds_DataForDocInfo that GetObjectDetails filled,
                    // together with the row's approval code.
                    if (rowSelected["APR_REQ_CODE"].ToString()!=null && rowSelected["APR_REQ_CODE"].ToString()!="")
                    { 
                        Utilities.DocumentTools odoc=new Utilities.DocumentTools(ref this.oTools);

						odoc.Update_ApprovalCodes(ds_DataForDocInfo, rowSelected["APR_REQ_CODE"].ToString(), Type.Missing, Type.Missing, Type.Missing, -1, ref swbsErrorMsg, true);
                    }

                }
                catch
                {

                }
                

                try
                {
                    // Builds a filter that narrows the reload to the selected task's routing. For
                    // example, RUN_ID 12, ROUTING_ID 3 and ROUTING_SUB_ID 1 give "AND WFRH.RUN_ID
                    // = 12 AND WFRH.ROUTING_ID = 3 AND WFRH.ROUTING_SUB_ID = 1 ". The field is
                    // cleared again after the reload.
                    sWhereCondition="AND WFRH.RUN_ID = " + rowSelected["RUN_ID"].ToString() + " " +
                                    "AND WFRH.ROUTING_ID = " + rowSelected["ROUTING_ID"].ToString() + " " +
                                    "AND WFRH.ROUTING_SUB_ID = " +  rowSelected["ROUTING_SUB_ID"].ToString() + " " + "";
                }
                catch (Exception err)
                {
                    try
                    {
                        // If building the filter fails, the error is only logged and the previous
                        // value of sWhereCondition stays in place.
                        oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "WorkBreakdown");

                    }
                    catch
                    {
                    }
                }

                // In the advanced view, the grid layout is saved before the reload and restored
                // after the search runs, so the rebuild does not lose the user's layout.
                if (iAdvancedView == 1)
                {
                    SaveTemporaryLayout();
                    DisplayTaskWorkspaceDetails();
                    ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK, false);
					//Begin Enhancement - 20090821 For Advandced View Not Coming After Switch our
					LoadTemporaryLayout();
					//End Enhancement - 20090821 For Advandced View Not Coming After Switch our
                }
                else
                {
                    // The normal view reloads and reruns the search without saving or restoring a
                    // layout.
                    DisplayTaskWorkspaceDetails();
                    ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK, false);
                }

				//Begin Enhancement - 20090919 - For Applying Locks - Enabling while Adding Tasks 								
				oView.FocusedRowHandle = iRHandle;
                // Restores focus and selection to the row handle captured at the start. This is a
                // position, so after the reload it selects whatever row is now at that handle.
                oView.SelectRow(iRHandle); 
				
				// End 

                sWhereCondition = string.Empty;

            }
            catch (Exception exc)
            {
                // Reached for every exception not caught inside the method, including access
                // failures from the conversions and service calls. The user sees the message
                // first, then the error is logged, and any logging failure is ignored.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name,"WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        #region Measure of User Defined Number

        /// <summary>
        /// Sets the display format of the shared numeric repository item, depending on the user's
        /// setting. With commas on, the custom format "##,##0.##" and the invariant culture turn
        /// 1234567.891 into "1,234,567.89", 5 into "5" and 0.5 into "0.5".
        /// </summary>
        public void SetRepositoryForCommaSeperated()
        {
            try
            {
                if (oTools.UseCommaNumericValuesUser == 1)
                {
                    riseCommaSeperatedNumericVal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                    riseCommaSeperatedNumericVal.DisplayFormat.FormatString = "##,##0.##";
                    riseCommaSeperatedNumericVal.DisplayFormat.Format = System.Globalization.CultureInfo.InvariantCulture;
                    riseCommaSeperatedNumericVal.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                }
                else
                {
                    // Without the comma setting, only the format type is changed to Numeric. Any
                    // custom format string set before stays on the item.
                    riseCommaSeperatedNumericVal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    riseCommaSeperatedNumericVal.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Attaches the formatted repository item to the BUDGETED_COST column. Any exception, such
        /// as the column not being present, is swallowed.
        /// </summary>
        public void SetRepositioryForCommaSeperatedColumns()
        {
            try
            {
                gridView1.Columns["BUDGETED_COST"].ColumnEdit = riseCommaSeperatedNumericVal;
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Initialises the task workspace once the form is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmTaskWorkspace_Load(object sender, System.EventArgs e)
		{

            // sPubllicDll later names the assembly given to CWEIManager.Initialise.
            string sPubllicDll = string.Empty;
            string sSql = String.Empty;
            // to avoid autoquery, bOnload is in function
            bOnLoad = true;
            DocumentTools oDocumentTools = null;
            string sErrMsg = string.Empty;
            // On any failure in the steps below, the message is shown. The finally block still
            // localises the form and clears bOnLoad.
            try
            {

                // The custom numeric values must load first. A return below 1 throws, which skips
                // the whole rest of the setup.
                if (oTools.GetCustomNumericValueWithoutMultipleLOV(ref oDsCustmNumeric, ref sErrCustNum) < 1)
                    throw new ApplicationException(sErrCustNum);
            
                // The comma format is applied right after the custom numeric values are read.
                SetRepositoryForCommaSeperated();
				/*Correct Custom Menu position */
                Utilities.DocumentTools ooDocTools = new DocumentTools(ref oTools);
                // Moves custom entries in the task context menu into place, using the form name
                // and the menu and WBS fields.
                ooDocTools.CorrectMenuPosition(ref cmnuTask, this.Name.ToString(), sMenuName, sProject_WBS, Shared.Enumerators.ConfigureDetail.CUSTOM_MENU_STRIP);
                iWSPreview = 0;
                String sValue =String.Empty ;
                // Reads the user's workflow-pane setting for the task control. Single quotes in
                // the login are doubled, so a'b becomes a''b inside the N'...' literal. An empty
                // result leaves iWSPreview at 0.
                sSql = "SELECT IS_WF_PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "' AND TYPE=" + (int)NucleusEnumerators.ControlType.TASK_CONTROL;
                oTools.GetFieldValue(sSql, ref sValue, ref sErrMsg);
                if (sValue.Trim().Length > 0)
                {
                    iWSPreview = oTools.ConvertToInt(sValue);
                }

                sPubllicDll = "WorkBreakdown.dll";

                // Marks the form as loaded before the menu and search setup that follows.
                iLoad = 1;

                // Sizes objCmnu to the current number of context-menu items before
                // ConfigureSearchMenu runs.
                objCmnu = new object[cmnuTask.Items.Count];
                ConfigureSearchMenu();

                cmnuTask.Hide();
                // The refresh timer is created before the cached preview state is read and the
                // views are built.
                InitialiseRefreshTimer();
                 
                // Reads the preview page selection from cache
                oDocumentTools = new DocumentTools(ref oTools);
                // With READ, the cached preview settings are loaded into the ref fields: pages,
                // splitter distance, nav-bar state and workflow zoom.
                oDocumentTools.CachePrviewPage(ref sMainPage,ref sSubPage,ref sSpliterDis,ref sNavBarStatus,ref iWFZoom,
                    Shared.Enumerators.ObjectType.TASK,Utilities.DocumentTools.PreviewCacheOperation.READ,ref sInternalSpliterDistance,ref sErrMsg);
                 
                 // A splitter distance that is missing or non-numeric leaves iSpltDistance at 0.
                 int.TryParse(sSpliterDis,out iSpltDistance);
                //Function for intal operation
                InitailOperation();

                
                //function to make user default view setting as current
                SetDefaultWorkspaceView();
                // The default view is set first, then its layout applied, events attached and the
                // task search run. The search fills the grid that is checked below.
                SetCurrentViewLayout();
                HandleEvents();
                ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK,false);               

                //new instance from my class file for Interfaces is created

                CWEIManager oCW = null; ;
                object iTasform = null;
                oCW = new CWEIManager(ref oTools);
                iTasform = this;
                // Passes this form, boxed as an object, so the interface manager can bind to it
                // through the named assembly and form name.
                if (oCW.Initialise(sPubllicDll, "frmTaskWorkspace", ref iTasform, ref sErrMsg) != 1)
                {
                }

				 // Turns off automatic column sizing, so columns keep their own widths and the
				 // grid can scroll sideways.
				 gridView1.OptionsView.ColumnAutoWidth=false;

                //Enhancement - 20080904 - For showing the visible first record
                if (gridView1 != null && gridView1.RowCount > 0)
                {
                    try
                    {
                        // The cached nav-bar state is compared to the enum name "Collapsed". Any
                        // other value, including an empty one, expands the pane.
                        if (sNavBarStatus == DevExpress.XtraNavBar.NavPaneState.Collapsed.ToString())
                            nbcContainer.OptionsNavPane.NavPaneState = DevExpress.XtraNavBar.NavPaneState.Collapsed;
                        else
                            nbcContainer.OptionsNavPane.NavPaneState = DevExpress.XtraNavBar.NavPaneState.Expanded;
                        
						//Begin Enhancement - 20090821 - For Adding WorkFlow Pane in Workspace 
						gridView1.ClearSelection();
                        // Focuses and selects the first row, then returns. The normal-view
                        // fallback below is then skipped.
                        gridView1.FocusedRowHandle = 0;
                        gridView1.SelectRow(0);
						///End
                        return;
                    }
                    catch { }
                }
                /// This code shows normalview if view file is not present
                if (iViewFileId == -1)
                {
                    // Runs only when the grid is empty, no view file is set, and no cached
                    // normal-view file exists in the user's Cache folder.
                    if (!System.IO.File.Exists(oTools.LocalUserAppDataPath + "\\Cache\\NormalWorkspaceViewT.xml"))
                    {
                        NormalView();
                    }
                }

            }
            catch (Exception exc)
            {
                // Failures during load are shown to the user but not logged.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Localise runs on every path, success or failure. bOnLoad is then cleared, so
                // later events behave normally.
                oDocumentTools = null;
                Localise();
                bOnLoad = false;
            }

        }

        #region Autorefesh from setting Table

        /// <summary>
        /// This method retrieves the Property set by the user in the configuration setting
        /// Sets the Timer for the inteval specified.
        /// </summary>

        private void InitialiseRefreshTimer()
        {
            // Reads the user's AUTO_REFRESH_WS value from USER_MSTR, in minutes, and starts a
            // Windows Forms timer when it is 1 or more.
            String[] oChildren = new String[1];
            string sErrMsg = string.Empty;
            int iInterval = 0;
            int iReturnVal = -1;
            string sReVal = string.Empty;

            string sCondition = string.Empty;
            try
            {
                Shared.Enumerators.ReturnCodes oReturnCode = Shared.Enumerators.ReturnCodes.FAILURE;
                sCondition = "LOGIN_NAME =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                // A lookup that does not return SUCCESS throws. The error is then shown and
                // logged, and no timer is created.
                oReturnCode = oTools.GetFieldValue("AUTO_REFRESH_WS", "USER_MSTR", sCondition, ref sReVal, ref sErrMsg);

                if (oReturnCode != Shared.Enumerators.ReturnCodes.SUCCESS)
                    throw new Exception(sErrMsg);

                // An empty or non-numeric value parses to 0. That value, or any negative one,
                // returns without creating a timer.
                int.TryParse(sReVal, out iInterval);
                if (iInterval < 1)
                    return;
                oTimer = new Timer();
                // Converts minutes to milliseconds. For example, 5 gives 5 * 60 * 1000 = 300000.
                oTimer.Interval = iInterval * 60 * 1000;//1000 = 1 sec

                // The handler is attached after Start. A Windows Forms timer raises Tick through
                // the message loop, so no tick can run before this method finishes.
                oTimer.Start();
                // Each call creates and starts a new timer with its own handler.
                oTimer.Tick += new System.EventHandler(this.oTimer_Tick);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Handles the Timer elapsed event.
        /// </summary>
        /// <param name="sender">trigger event</param>
        /// <param name="e">variable that contains the event data</param>
        private void oTimer_Tick(object sender, System.EventArgs e)
        {

            // Each tick hands off to AutoRefresh.
            AutoRefresh();

        }

        /// <summary>
        /// This procedure handles the timer tick event with the specified refresh interval and updatesnew task.
        /// </summary>
        
        public void AutoRefresh()
        {


            // sWfZoom stays empty and is passed as the zoom argument.
            string sLFileName = string.Empty;
            string sWfZoom = string.Empty;
            try
            {
                // The refresh is skipped while the previous async fetch has not completed. This
                // keeps ticks from piling up requests.
                if (bIsASncCallCompleted == true)
                {
                    // The refresh runs only when the task workspace is the active workspace form.
                    // Otherwise the missed tick is recorded in bTimerTickedWhenNotActive.
                    if (oTools.WSActiveForm == (int)WBSFunctions.WSForms.TASK)
                    {
                        //Setting the flag as false, when selected form is task work space.
                        bTimerTickedWhenNotActive = false;

                        string sVisibleColumns = string.Empty;
                        // If the visible column list cannot be read, an empty list is sent
                        // instead.
                        int iReturnValue = GetVisibleColumnsList(ref sVisibleColumns);
                        if (iReturnValue != 1)
                             sVisibleColumns = string.Empty;

                        // The form is registered on oTools before the async call, so this
                        // workspace is the one known there.
                        oTools.oTaskWKSpace = this;
                        cWorkBreakdownStructure oWBS = new cWorkBreakdownStructure(ref this.oTools);
                        // Starts the async fetch for the user, using the shared sWhereCondition
                        // and the form's oDSTaskWorkspace.
                        oWBS.GetTaskWorkspaceAsync(oTools.LoginName,0, sVisibleColumns, sWhereCondition, oDSTaskWorkspace, sWfZoom);
                    }

                    else
                        bTimerTickedWhenNotActive = true;//Setting the flag as TRUE, when current form is not task work space.
                }
            }
            catch
            {
            }

        }

        #endregion

        /// <summary>
        /// Applies UI customisation for this assembly to the form. A return other than 1 and any
        /// exception both end the method quietly.
        /// </summary>
        private void Localise()
        {
            CGuiApi oEngine = new CGuiApi();
            System.Windows.Forms.Form frmTemp = null;
            string sLocalisationCache = string.Empty;

            try
            {
                frmTemp = this;
                // frmTemp refers to this form and is passed by ref, as CustomiseUI requires.
                int iReturnValue = oEngine.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref frmTemp, ref  sLocalisationCache);
                if (iReturnValue != 1)
                {
                    return;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Right arrow expands the focused master row and Left arrow collapses it. F5 reloads the
        /// workspace with bOnLoad set.
        /// </summary>
        private void grdTasks_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Right)
                {
                    // The 'as' cast gives null when the main view is not a GridView.
                    // ExpandFocusedRow then throws inside its try and logs the error.
                    ExpandFocusedRow(grdTasks.MainView as DevExpress.XtraGrid.Views.Grid.GridView);
                }

                else if (e.KeyCode == Keys.Left)
                {
                    CollapseFocusedRow(grdTasks.MainView as DevExpress.XtraGrid.Views.Grid.GridView);
                }
                else if (e.KeyCode == Keys.F5)
                {
                    // bOnLoad is set for the refresh, and the finally block clears it after every
                    // key press.
                    bOnLoad = true;
                    RefreshTaskWorkSpace();

                }
            }
            catch
            {
            }
            finally
            {
                bOnLoad = false;
            }
        }

        /// <summary>
        /// Expands the focused master row. Errors are logged, not shown, unlike CollapseFocusedRow,
        /// which shows a message box.
        /// </summary>
        public void ExpandFocusedRow(DevExpress.XtraGrid.Views.Grid.GridView oView)
        {
            try
            {
                // The focused row handle decides which master row opens.
                oView.SetMasterRowExpanded(oView.FocusedRowHandle, true);
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " WorkBreakDown");

                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Collapses the FocusedRow
        /// </summary>
        /// <param name="oView"></param>
        public void CollapseFocusedRow(DevExpress.XtraGrid.Views.Grid.GridView oView)
        {
            try
            {
                // Errors here go to a message box and are not logged.
                oView.CollapseMasterRow(oView.FocusedRowHandle);

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Finds each navigation-bar item by its Name, keeps a reference to it in a field, and
        /// attaches its click handler. Items with unknown names are ignored. Each call adds the
        /// handlers again, so one click then runs a handler once per call.
        /// </summary>
        public void AddMenuItem()
        {
            try
            {
                // The names are matched exactly and case-sensitively. An item renamed in the
                // designer loses both its field and its handler.
                foreach (DevExpress.XtraNavBar.NavBarItem nbi in monbCtrl.Items)
                {
                    switch (nbi.Name)
                    {
                        case "nbiTaskRoute":
                            monbiRoute = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiRoute_LinkClicked);
                            break;
                        case "nbiTaskRouteAll":
                            monbiRouteAll = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiRouteAll_LinkClicked);
                            break;
                        case "nbiTaskAcknowledge":
                            monbiAcknowledge = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiAcknowledge_LinkClicked);
                            break;
                        case "nbiTaskRegret":
                            monbiRegret = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiRegret_LinkClicked);
                            break;
                        case "nbiTaskShowDetails":
                            monbiShowDetails = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiShowDetails_LinkClicked);
                            break;
                        case "nbiSendToPFolderTask":
                            monbiSendToPFolder = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSendToPFolder_LinkClicked);
                            break;
                        case "nbiTaskSpecterFiles":
                            monbiSpectorFile = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSpectorFile_LinkClicked);
                            break;
                        case "nbiTaskCommnetFiles":
                            monbiCommentFile = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiCommentFile_LinkClicked);
                            break;
                        case "nbiTaskUpdateAppCode":
                            monbiUpdateAppCode = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiUpdateAppCode_LinkClicked);
                            break;
                        case "nbiTaskCheckOut":
                            monbiCheckOut = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiCheckOut_LinkClicked);
                            break;
                        case "nbiTaskCheckIn":
                            monbiCheckIn = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiCheckIn_LinkClicked);
                            break;
                        case "nbiTaskReplace":
                            monbiReplace = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiReplace_LinkClicked);
                            break;
                        case "nbiExportToTemplate":
                            monbiExport = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiExport_LinkClicked);
                            break;
                        case "nbiAttachDocs":
                            monbiAttachDocumnet = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiAttachDocumnet_LinkClicked);
                            break;
                        case "nbiAddRelatedObject":
                            monbiAddRelObject = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiAddRelObject_LinkClicked);
                            break;
                        case "nbiTaskUpdateReceiptDetails":
                            monbiUpdateReceiptDetails = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiUpdateReceiptDetails_LinkClicked);
                            break;
                        case "nbiLegendsTask":
                            monbiLegends = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiLegends_LinkClicked);
                            break;
                        case "nbiShowWorkflowTask":
                            monbiShowWF = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiShowWF_LinkClicked);
                            break;
                        case "nbiTaskSendACopy":
                            monbiSendACopy = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSendACopy_LinkClicked);
                            break;
                        case "nbiHoldTask":
                            monbiHoldTask = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiHoldTask_LinkClicked);
                            break;
                        case "nbiResumeTask":
                            monbiResumeTask = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiResumeTask_LinkClicked);
                            break;
                        case "nbiTimesheet":
                            monbiTimesheet = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiTimesheet_LinkClicked);
                            break;
                        case "nbiExpandall":
                            monbiExplandAll = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiExplandAll_LinkClicked);
                            break;
                        case "nbiCollapse":
                            monbiCollapseAll = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiCollapseAll_LinkClicked);
                            break;
                        case "nbiClose":
                            monbiClose = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiClose_LinkClicked);
                            break;
                        case "nbiPercentage":
                            monbiPerentage = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiPerentage_LinkClicked);
                            break;
                        case "nbiReassign":
                            monbiReAssign = nbi;
                            nbi.LinkClicked +=new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiReAssign_LinkClicked);
                            break;
                        case "nbiComplete":
                            monbiComplete = nbi;
                            nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiComplete_LinkClicked);
                            break;
                        case "nbiUpdIntResponse":
                            monbiUpdIntResponse = nbi;
                            nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiUpdIntResponse_LinkClicked);
                            break;
                        case "nbiTaskSquardCheckFiles":
                            monbiSquardCheckFile = nbi;
                            nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSquardCheckFile_LinkClicked);
                            break;
                        case "nbiTaskAttachmentFiles":
                            monbiAttachmentFile = nbi;
                            nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiAttachmentFile_LinkClicked);
                            break;
                        case "nbiViewLinkedDocs":
                            monbiViewLink = nbi;
                            nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiViewLink_LinkClicked);
                            break;
                        case "nbiViewReferDoc":
                            monbiViewRefer = nbi;
                            nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiViewRefer_LinkClicked);
                            break;
                         case "nbiTaskOpenCheckOutFile":
                            monbiOpenCheckoutDoc = nbi;
                            nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiOpenCheckoutDoc_LinkClicked);
                            break;
                         case "nbiTaskCopySpecter":
                            monbiCopySpector = nbi;
                            nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiCopySpector_LinkClicked);
                            break;
                    }
                }

                // Runs after all items are wired. If an exception occurs in the loop, the catch
                // skips it.
                AddDetailOption();
            }
            catch (Exception exc)
            {
                // The error is shown and then logged under the WorkSpace module name.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "WorkSpace");
                }
                catch { }
            }
        }
		
		
    }
}
