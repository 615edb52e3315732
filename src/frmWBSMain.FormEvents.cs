/*
 * Sets up and drives the main work breakdown form: applying the user's display settings, loading
 * per-user and per-WBS options from the database, and handling form, key and task-update events.
 * The load handler configures the grid columns, ribbon and editors, reads a cached layout file and
 * queries order data for the current WBS. It then raises a flag that the first VisibleChanged call
 * consumes to run the initial data load. Later visibility changes and the task-detail callbacks
 * refresh the in-memory TASKS table and redraw the tree. Most handlers catch their own exceptions
 * and either log them or drop them, so a failure in one step does not stop the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Nucleus_GateWay;
using Shared;
using Utilities;
using WBizLogics;
using WMsg;
using WSecurity;
using DevExpress.XtraCharts;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, IWBS
    {
        /// <summary>
        /// Passes the executing assembly's name and this form by reference to CGuiApi.CustomiseUI
        /// so the UI can be customised for this assembly; any exception is dropped, so the form
        /// keeps its designer layout.
        /// </summary>
        private void Localise()
        {
            CGuiApi goCGuiApi = new CGuiApi();
            Form loForm = null;
            
            string lsCustomName = String.Empty;
            try
            {
                // CustomiseUI takes the form by ref, so it is copied into a Form variable first.
                loForm = this;
                //get information about the current loaded assembly 
                //and customise the UI of current assembly

                if (goCGuiApi.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref loForm, 
                    ref lsCustomName) == (int)NucleusEnumerators.ReturnValue.SUCCESS)
                {
                }
            }
            catch 
            {
            }
        }
        //displays the ListView values in the format "##,##0.##" in case of value greater than 1000
        public void SetRepositoryForCommaSeperated()
        {
            // Switches the shared numeric repository item between a grouped custom format and the
            // plain numeric format, depending on the user's comma option.
            try
            {
                if (oTools.UseCommaNumericValuesUser == 1)
                {
                    // With the option set, 1234567.891 shows as "1,234,567.89" and 12.5 as "12.5";
                    // the invariant culture fixes the separators to comma and point whatever the
                    // machine locale.
                    riseCommaSeperatedNumericValue.DisplayFormat.FormatType = FormatType.Custom;
                    riseCommaSeperatedNumericValue.DisplayFormat.FormatString = "##,##0.##";
                    riseCommaSeperatedNumericValue.DisplayFormat.Format = System.Globalization.CultureInfo.InvariantCulture;
                    riseCommaSeperatedNumericValue.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
                }
                else
                {
                    // Only the format type changes here, so any FormatString left from an earlier
                    // call with the option set stays on the item.
                    riseCommaSeperatedNumericValue.DisplayFormat.FormatType = FormatType.Numeric;
                    riseCommaSeperatedNumericValue.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
                }
            }
            catch
            {
            }
        }
        #region Form Events
        /// <summary>
        /// Load runs in two guarded stages. The first reads custom numeric settings, applies the
        /// comma format, checks edit permission and reads the user's load-time logging flag. The
        /// second sets up the ribbon, columns, editors and saved layout, then reads order and
        /// custom-property data when iWBS_ID is positive. The finally block always marks loading as
        /// done.
        /// </summary>
        private void frmWBS_Load(object sender, System.EventArgs e)
        {
            #region Load Times calculations
            // Slot 0 holds the load-time query and slot 1 later holds the order query; both go to
            // the same GetData call further down.
            String[] saSQL = new String[2];
            String[] saSQLPackage = new String[1];
            String[] saSQLUserOption = new String[1];
            DataSet dsLoadTimes = new DataSet();
            String sErrMsg = string.Empty;
            int iRetValue = -1;
            // Stays -1 unless the query returns a row; Int32.TryParse writes 0 when the value does
            // not parse, so only a stored 1 turns timing on.
            int iWBSLoadTime = -1;
            String swbsid = string.Empty;


            try
            {
                //To Get CUstomNumeric Values Without MultipleLOV
               
                if (oTools.GetCustomNumericValueWithoutMultipleLOV(ref oDsCustmNumeric, ref sErrCustNum) < 1)
                    throw new ApplicationException(sErrCustNum);

                // Runs only after the custom numeric values were fetched; a failure there throws
                // and skips the rest of this first stage.
                SetRepositoryForCommaSeperated();
                CSecurity oCSecurity = null;
                String sErrMsg1 = string.Empty;

                if (oCSecurity == null)
                    oCSecurity = new CSecurity(ref oTools);
                // The result decides whether the user may modify this WBS, and the message
                // explaining a refusal goes into sEditWBSPermissionMsg for later use.
                bEdit_Wbs_Permission = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.WorkBreakDown, iWBS_ID, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sEditWBSPermissionMsg);
                // Single quotes in the login name are doubled so the value stays inside the N'...'
                // literal; a null login becomes an empty string.
                saSQL[0] = "*,SELECT WBS_LOADING_TIME FROM USER_MSTR WHERE LOGIN_NAME =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                iRetValue = oTools.GetData(oTools.Native, saSQL, ref dsLoadTimes, ref sErrMsg);
                if (iRetValue == 1)
                {
                    if (dsLoadTimes != null && dsLoadTimes.Tables.Count > 0 && dsLoadTimes.Tables[0].Rows.Count > 0)
                    {
                        // A null cell gives an empty string, so TryParse fails and iWBSLoadTime
                        // becomes 0.
                        Int32.TryParse(dsLoadTimes.Tables[0].Rows[0]["WBS_LOADING_TIME"].ToString(), out iWBSLoadTime);
                    }
                }
                //Flag From USER_MSTR table Write Load time in Text file
                if (iWBSLoadTime == 1)
                {
                    // Appends a start marker to WBSLoadTime.txt in the startup folder; the finally
                    // block at the end of load appends the matching end time.
                    File.AppendAllText(Application.StartupPath + @"\\WBSLoadTime.txt", "\r\nFORM NAME : frmWBSMain " + "\r\nEVENT : frmWBS_Load " + "\r\nOBJECT NAME : " + this.Text + "  \r\nStart Time : " + DateTime.Now + "\r\n");
                }
            }
            catch { }
            #endregion

                try
                {
                    //to correct menu positions if changed during form kept in office server
                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                    // Moves the task context menu items back to their configured positions before
                    // the menu is used.
                    oDocumentTools.CorrectMenuPosition(ref cmnuTaskMenu, this.Name.ToString(), "cmnuTaskMenu", "WorkBreakDown", Enumerators.ConfigureDetail.CONTEXTMENU);


                    //adding toolbar to new ribbon
                    rcWBS.Toolbar.ItemLinks.Add(bbiNew);
                    rcWBS.Toolbar.ItemLinks.Add(bbiOpen);
                    rcWBS.Toolbar.ItemLinks.Add(bbiFind);
                    rcWBS.Toolbar.ItemLinks.Add(bbiShowEnqProj);
                    rcWBS.Toolbar.ItemLinks.Add(bbiInfo);//5 
                    rcWBS.Toolbar.ItemLinks.Add(bbiClose);//6
                    // The second argument begins a new item group, so the percentage item is
                    // separated from the buttons before it.
                    rcWBS.Toolbar.ItemLinks.Add(bsiPercentage, true);//7
                    rcWBS.Toolbar.ItemLinks.Add(bbiRefresh);
                    // The saved quick access layout is restored only after the default links are
                    // added, so a saved file takes precedence over those defaults.
                    if (System.IO.File.Exists(Application.StartupPath + "\\WBS_QuickAccessToolbar.xml"))
                    {
                        rcWBS.Toolbar.RestoreLayoutFromXml(Application.StartupPath + "\\WBS_QuickAccessToolbar.xml");
                    }
                       
                    CWEIManager woWEI = null;      //  WEI implementation
                    Object oMdiParent = null;
                    String sErrorMsg = String.Empty;


                    // Each date column takes the user's local date-time format, so every date in
                    // the grid follows the same pattern.
                    gcActFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcActFinishDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcActStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcActStartDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcBaselineFinish.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcBaselineFinish.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcBaselineStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcBaselineStart.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcCustRecDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcCustRecDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcForecast.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcForecast.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcMeetingDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcMeetingDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcSchFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcSchFinishDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcSchStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcSchStartDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcIntFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcIntFinishDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcIntStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcIntStartDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcPlanStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcPlanStartDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcPlanFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcPlanFinishDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;


                    gcDocCreatedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcDocCreatedOn.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcActualStartDateManual.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcActualStartDateManual.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcActualFinishDateManual.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcActualFinishDateManual.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcEarlyFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcEarlyFinishDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcLateFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcLateFinishDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcEarlyStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcEarlyStartDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    gcLateStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gcLateStartDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    // Shows only the date but edits with the full date-time format and mask, so
                    // time parts can still be entered.
                    riCustomDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    riCustomDate.DisplayFormat.FormatString = oTools.sLocalDateFormat;
                    riCustomDate.EditFormat.FormatString = oTools.sLocalDateTimeFormat;
                    riCustomDate.EditMask = oTools.sLocalDateTimeFormat;


                    gcTaskName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;

                    //read config file and set End Date for overdue tasks
                    ReadConfigrationFile();


                    // Editor limits: percentage 0 to 100, weightage 0 to 99999, and text lengths
                    // for task name, remarks, code, document number and sheet number.
                    risePercentage.MaxValue = 100;
                    risePercentage.MinValue = 0;
                    riseWeightage.MaxValue = 99999;
                    riseWeightage.MinValue = 0;
                    riteTaskName.MaxLength = 255;
                    riteTaskRemarks.MaxLength = 2000;
                    riteTaskCode.MaxLength = 25;
                    riteDocNo.MaxLength = 64;
                    riseBudgettedDuration.MinValue = 0;
                    riseBudgettedDuration.MaxValue = 9999999;
                    riseCustomerWeightage.MinValue = 0;
                    riseCustomerWeightage.MaxValue = 9999999;
                    risePercentage.MinValue = 0;
                    risePercentage.MaxValue = 100;
                    riteSheetNo.MaxLength = 15;

                    ricbIsTaskDoc.AutoHeight = false;
                    // The Yes/No combo is read-only text, so the value can only change through the
                    // list; its change handler flips the task's document flag.
                    ricbIsTaskDoc.Items.AddRange(new object[] { "Yes", "No" });
                    ricbIsTaskDoc.Name = "ricbIsTaskDoc";
                    ricbIsTaskDoc.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                    ricbIsTaskDoc.EditValueChanged += new System.EventHandler(ricbIsTaskDoc_EditValueChanged);
                    // Binds the column to DOC_TASK, which the Yes/No handler keeps in step with
                    // IS_DOCUMENTTASK.
                    gcIsDocTask.Caption = WMsg.MsgManager.GetCaptions("M_370");
                    gcIsDocTask.FieldName = "DOC_TASK";
                    gcIsDocTask.Name = "gcIsDocTask";
                    gcIsDocTask.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                    gcIsDocTask.Visible = true;
                    gcIsDocTask.VisibleIndex = 4;
                    gcIsDocTask.Width = 50;
                    gcIsDocTask.MinWidth = 100;
                    gcIsDocTask.ColumnEdit = ricbIsTaskDoc;

                    gcComments.Caption = WMsg.MsgManager.GetCaptions("M_348");
                    // The comments column shows the ERROR field of each row.
                    gcComments.FieldName = "ERROR";
                    gcComments.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                    gcComments.MinWidth = 350;
                    gcComments.Visible = true;
                    gcComments.VisibleIndex = -1;
                    ribeDocumentNumber.MaxLength = 60;
                    ribeClientNumber.MaxLength = 60;
                    ribeVendorNumber.MaxLength = 60;

                    // Make panel1 collapsed
                    splitContainer1.Panel1Collapsed = true;
                    // Make panel2 collapsed
                    splitContainer2.Panel2Collapsed = true;
                    //adding functionality of Expand Button
                    bbiInfo.Down = false;

                    // Starts on the Home page with the comments panel hidden, then starts the
                    // asynchronous WBS percentage update.
                    rcWBS.SelectedPage = rpHome;
                    tlcComments.Visible = false;
                    UpdateWBSPercentageAsyn();
                    // When iDisplayWBSForOrder is 0 the form is placed at the top-left corner.
                    if (iDisplayWBSForOrder == 0)// this will use for design space reached to wbs from detail screen
                    {
                        this.Left = 0;
                        this.Top = 0;
                    }

                    //  WEI implementation 
                    //  Initialise CWEIManager class
                    woWEI = new CWEIManager(ref oTools);

                    // Initialise takes the parent by ref, so the form is passed through an object
                    // variable.
                    oMdiParent = this;
                    //  Look for any plugin's with the assembly and class name specified and call it if found.
                    if (woWEI.Initialise("WorkBreakdown.dll", "frmWBSMain", ref oMdiParent, ref sErrorMsg) == 1)
                    {
                        // Do nothing, each plugin is expected to do somethign so we don't want to execute any other code.
                    }

                // bIsFormLoad marks that loading has reached this point, before the search panel
                // is hidden and the task search cleared.
                bIsFormLoad = true;

                tscmbColumnFilter.SelectedIndex =-1;

                pnlFindTask.Visible = false;
                ClearTaskSearch();

                // Localise runs after the control setup above, so its customisation is applied on
                // top of it.
                Localise();
                // Defaults (minimized ribbon, toolbar below) that the per-user cache file below
                // can override.
                rcWBS.Minimized = true;
                //ribbon Location
                rcWBS.ToolbarLocation = RibbonQuickAccessToolbarLocation.Below;

                // The cache file holds one row; it is applied only when its user field matches the
                // current login, so a file left by another login has no effect.
                if (File.Exists(oTools.LocalUserAppDataPath + @"\Cache\" + oTools.LoginName + "_wbsmainformsize.xml"))
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(oTools.LocalUserAppDataPath + @"\Cache\" + oTools.LoginName + "_wbsmainformsize.xml");
                    DataRow dr = ds.Tables[0].Rows[0];
                    if (dr["user"].ToString() == oTools.LoginName)
                    {
                        // Only the exact text "true" expands the ribbon; any other value leaves it
                        // minimized.
                        if (dr["expand"].ToString() == "true")
                        {
                            rcWBS.Minimized = false;
                        }
                        else
                        {
                            rcWBS.Minimized = true;
                        }
                        //ribbon Location
                        if (dr["toolbar"].ToString() == "above")
                        {
                            rcWBS.ToolbarLocation = RibbonQuickAccessToolbarLocation.Above;
                        }
                        else if (dr["toolbar"].ToString() == "below")
                        {
                            rcWBS.ToolbarLocation = RibbonQuickAccessToolbarLocation.Below;
                        }
                        else if (dr["toolbar"].ToString() == MsgManager.GetCaptions("M_8359"))
                        {
                            rcWBS.ToolbarLocation = RibbonQuickAccessToolbarLocation.Default;
                        }
                        else
                        {
                            rcWBS.ToolbarLocation = RibbonQuickAccessToolbarLocation.Hidden;
                        }
                        // Splitter distance and selected tab index are stored for later use; a
                        // value that fails to parse becomes 0.
                        Int32.TryParse(dr["distance"].ToString(), out iSelectedtabsplitterdistance);
                        Int32.TryParse(dr["tab"].ToString(), out iSelectedtabno);
                    }
                }

                    // The array is sized to the current number of context menu items before
                    // ConfigureSearchMenu runs.
                    objCmnu = new object[cmnuTaskMenu.Items.Count];
                    ConfigureSearchMenu();
                    cmnuTaskMenu.Hide();
                    //Progressbar
                        CustomProgressbar obCustomProgressbar = new CustomProgressbar();
                        // Replaces the percentage progress bar editor with the one built by
                        // CustomProgressbar, and shows its title.
                        ripbPercentage = obCustomProgressbar.GetCustomProgressBar();
                        ripbPercentage.ShowTitle =true;

                    // Group rows show the group image followed by the grouped value text, without
                    // the column caption.
                    gvTasks.GroupFormat = "[#image]{1}";
                    bbiEVMSdetails.Down = false;

                    //for Refresh Issue
                    formattingEnabled = !formattingEnabled;
                    gvTasks.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(gvTasks_CustomDrawGroupRow);
                    // Read by VisibleChanged: the first time the form becomes visible it runs
                    // InitialOperations instead of a refresh.
                    bIsJustAfterFormLoad = true;
                    if (iWBS_ID > 0)
                    {
                        // Uses slot 1 while slot 0 still holds the load-time query, so GetData
                        // returns two tables and the order data is read from Tables[1].
                        saSQL[1] = "*,SELECT  OM.ORDER_NO AS WBS_REF_NO,OM.ORDER_ID FROM WBS_HEADER WH\r\n" +
                                    " INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID = WH.ORDER_ID   \r\n" +
                                    " WHERE WH.WBS_ID  = " + iWBS_ID;
                        // On success the first returned row is read directly, and the order id is
                        // kept in iOrderId.
                        if (oTools.GetData(oTools.Native, saSQL, ref oDsTemp, ref sErrorMsg) == 1)
                        {
                            string swbsrefno = string.Empty; ;
                            swbsrefno =oDsTemp.Tables[1].Rows[0]["WBS_REF_NO"].ToString();
                            iOrderId = oTools.ConvertToInt(oDsTemp.Tables[1].Rows[0]["ORDER_ID"].ToString());                            
                            // Rename is called while Tag still holds the old title and Open after
                            // Tag holds the new "WBS-" title; the calls see Tag in that order.
                            this.Tag = this.Text;
                            this.Text = "WBS-" + swbsrefno.ToString();
                            Shared.UIOperations.Rename(this.Text, this);
                            this.Tag = "WBS-" + swbsrefno.ToString();
                            Shared.UIOperations.Open(this.Text, this);

                        }

                        // Reads the package-based progress flag and decimal precision of the order
                        // linked to this WBS.
                        saSQLPackage[0] = "*,SELECT IS_PACKAGE_BASED_PROGRESS,DECIMAL_PRECISION   FROM  ORDER_MASTER OM INNER JOIN WBS_HEADER WH ON WH.ORDER_ID = OM.ORDER_ID WHERE WBS_ID= " + iWBS_ID;
                        if (oTools.GetData(oTools.Native, saSQLPackage, ref oDsPackage, ref sErrorMsg) == 1)
                        {
                            if (oDsPackage != null && oDsPackage.Tables.Count > 0 && oDsPackage.Tables[0].Rows.Count > 0)
                            {
                                // Each value is parsed only when the column exists and the cell is
                                // not empty, so otherwise the fields keep their previous values.
                                if (oDsPackage.Tables[0].Columns.Contains("IS_PACKAGE_BASED_PROGRESS"))
                                    if (oDsPackage.Tables[0].Rows[0]["IS_PACKAGE_BASED_PROGRESS"].ToString() != "")
                                        Int32.TryParse(oDsPackage.Tables[0].Rows[0]["IS_PACKAGE_BASED_PROGRESS"].ToString(), out iPackageBasedProgress);

                                if (oDsPackage.Tables[0].Columns.Contains("DECIMAL_PRECISION"))
                                    if (oDsPackage.Tables[0].Rows[0]["DECIMAL_PRECISION"].ToString() != "")
                                        Int32.TryParse(oDsPackage.Tables[0].Rows[0]["DECIMAL_PRECISION"].ToString(), out iDecimalPercentageValue);
                            }
                        }
                        // With package-based progress, the contribution column can be picked in
                        // the customization form and the WBS master import and export items are
                        // shown; otherwise the progress column can be picked and both items are
                        // hidden.
                        if (iPackageBasedProgress == 1)
                        {
                            gcContributionTowards.OptionsColumn.ShowInCustomizationForm = true;
                            bsiImpWBSMst.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            bbiExpWBSMaster.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        }
                        else
                        {
                            gcProgressTowards.OptionsColumn.ShowInCustomizationForm = true;
                            bsiImpWBSMst.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            bbiExpWBSMaster.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        }


                        //Added for custom property nd field 
                        saSQLUserOption[0] = "*,SELECT DISTINCT CL.OBJ_TYPE_ID AS GENO_KEY,CCM.CLASS_ID, CCM.CHAR_ID,COT.FIELD_NAME,CCM.IS_MANDATORY" +
                        " FROM  CUSTOM_OBJ_TYPE_CLASS_LINK CL" +
                        " INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CL.CLASS_ID" +
                        " INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=CCM.CHAR_ID" +
                        " INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = " + 1 +
                        " WHERE CL.OBJ_TYPE=" + 1 + " ";

                        // The return value of this call is not checked; the same error variable is
                        // then used for GetCustomProperties.
                        oTools.GetData(oTools.Native, saSQLUserOption, ref oDsCustPropertyList, ref sErrorMsg);

                        GetCustomProperties(ref oDsCustomProperties, ref sErrorMsg);
                        // Any message left in sErrorMsg is thrown so it reaches the log in the
                        // catch block below.
                        if (sErrorMsg.Length > 0)
                        {
                            throw new Exception(sErrorMsg);
                        }

                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                    }
                    catch { }

                }
                finally
                {
                    // Set in finally, so loading counts as finished even when a step above failed.
                    iLoadEventStatus = 1;
                    //Write End load time To Text file
                    if (iWBSLoadTime == 1)
                    {
                        File.AppendAllText(Application.StartupPath + @"\\WBSLoadTime.txt", "End Time : " + DateTime.Now + "\r\n");
                    }
                }
        }

        /// <summary>
        /// Toggles the focused task between document and non-document task, starting from the
        /// cell's displayed value.
        /// </summary>
        private void ricbIsTaskDoc_EditValueChanged(Object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DataRow dr = gvTasks.GetDataRow(gvTasks.FocusedRowHandle);
                if (dr != null)
                {
                    // A current "Yes" becomes "No" with IS_DOCUMENTTASK 0 and locks the document
                    // number columns; anything else becomes "Yes" with IS_DOCUMENTTASK 1.
                    if (gvTasks.FocusedValue.ToString() == "Yes")
                    {
                        dr["DOC_TASK"] = "No";
                        dr["IS_DOCUMENTTASK"] = 0;
                        DisableDocumentColumns();
                    }
                    else
                    {
                        dr["DOC_TASK"] = "Yes";
                        dr["IS_DOCUMENTTASK"] = 1;
                    }
                    // Called after the flag is set, so the default workflow is looked up for the
                    // row's new document setting.
                    GetDefaultWorkflow(true, dr);

                    // AcceptChanges clears the row's DataRowState, so ROW_STATUS "U" is what marks
                    // the row as updated.
                    dr["ROW_STATUS"] = "U";
                    dr.AcceptChanges();
                    gvTasks.RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Errors, including a null focused value, are shown to the user as a warning
                // rather than logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Makes the document, vendor, client and sheet number columns read-only; no method shown
        /// here makes them editable again.
        /// </summary>
        private void DisableDocumentColumns()
        {
            gcDocNo.OptionsColumn.AllowEdit = false;
            gcVendorDocNo.OptionsColumn.AllowEdit = false;
            gcClientDocNo.OptionsColumn.AllowEdit = false;
            gcSheetNo.OptionsColumn.AllowEdit = false;
        }
        /// <summary>
        /// The first time the form becomes visible after load it runs InitialOperations; later
        /// changes refresh the WBS unless the controls have been disposed. Groups are collapsed
        /// each time.
        /// </summary>
        private void frmWBSMain_VisibleChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (bIsJustAfterFormLoad)
                {
                    InitialOperations();
                    bIsJustAfterFormLoad = false;
                }
                else
                {
                    if (bControlsDisposed == false) ExecuteFunction("Refresh");
                }
                gvTasks.CollapseAllGroups();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }

            }
        }

        /// <summary>
        /// Ctrl+F opens and activates the task search panel and presses the Find button; F5
        /// validates and refreshes the WBS.
        /// </summary>
        private void frmWBSMain_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control == true && e.KeyCode == Keys.F)
                {
                    ActivateTaskSearch();
                    pnlFindTask.Visible = true;
                    bbiFind.Down = true;
                }
                else if (e.KeyCode == Keys.F5)
                {
                    ValidateAndRefreshWBS(sender);
                }
            }
            catch { }
        } 
        #endregion

        #region Task Event Handeler
        /// <summary>
        /// Reloads one task's status fields from WBS_DETAILS and copies them into the matching row
        /// of the in-memory TASKS table.
        /// </summary>
        private void UpdateTaskStatus_Taskevent(object sender, WBSPublicTools.TaskArgs te)
        {
            int iRetValue = -1;
            String sELMsg = "";
            String[] saSQL = new String[1];
            DataSet dsTask = new DataSet();
            DataRow drTask = null;

            try
            {
                saSQL[0] = "*,SELECT STATUS, TASK_REVNO, ACT_START_DATE, ACT_FINISH_DATE, PERCENT_COMPLETED, RELEASED_BY, RELEASED_ON, CLOSED_BY, CLOSED_ON, APP_STATUS_CODE, REV_REQ, CLIENT_REF, RECIVE_BACK_ON, APR_REQ_CODE, WORK_PERCENT FROM WBS_DETAILS WHERE TASK_ID=" + te.iTaskId;
                iRetValue = oTools.GetData(oTools.Native, saSQL, ref dsTask, ref sELMsg);
                // A failed query throws into the empty catch below, so the in-memory row keeps its
                // old values.
                if (iRetValue != (int)NucleusEnumerators.ReturnValue.SUCCESS) throw new Exception(sELMsg);

                if (dsTask == null || dsTask.Tables.Count == 0 || dsTask.Tables[0].Rows.Count == 0) return;

                // Rows.Find looks the task up by the TASKS table's primary key; a task not in the
                // table is ignored.
                drTask = oDsTasks.Tables["TASKS"].Rows.Find(te.iTaskId);

                if (drTask != null)
                {
                    drTask["STATUS"] = dsTask.Tables[0].Rows[0]["STATUS"];
                    drTask["TASK_REVNO"] = dsTask.Tables[0].Rows[0]["TASK_REVNO"];
                    drTask["ACT_START_DATE"] = dsTask.Tables[0].Rows[0]["ACT_START_DATE"];
                    drTask["ACT_FINISH_DATE"] = dsTask.Tables[0].Rows[0]["ACT_FINISH_DATE"];
                    drTask["PERCENT_COMPLETED"] = dsTask.Tables[0].Rows[0]["PERCENT_COMPLETED"];
                    drTask["CLOSED_BY"] = dsTask.Tables[0].Rows[0]["CLOSED_BY"];
                    drTask["CLOSED_ON"] = dsTask.Tables[0].Rows[0]["CLOSED_ON"];
                    drTask["APP_STATUS_CODE"] = dsTask.Tables[0].Rows[0]["APP_STATUS_CODE"];
                    drTask["RECIVE_BACK_ON"] = dsTask.Tables[0].Rows[0]["RECIVE_BACK_ON"];
                    drTask["APR_REQ_CODE"] = dsTask.Tables[0].Rows[0]["APR_REQ_CODE"];
                    drTask["WORK_PERCENT"] = dsTask.Tables[0].Rows[0]["WORK_PERCENT"];

                    // Accepting the copied values keeps these refreshed fields from showing as
                    // pending edits.
                    drTask.AcceptChanges();

                    // Only a child task with a non-empty status causes the tree to be traced
                    // again.
                    if (drTask["PARENT_ID"] != DBNull.Value && !drTask["STATUS"].ToString().Equals("")) TraceTreeList(false);
                }
            }
            catch { }
        }
        /// <summary>
        /// After the task details form saves, only the scheduled dates in the tree are traced
        /// again.
        /// </summary>
        private void frmTaskDetails_UpdateEvent(object sender, frmTaskDetails.UpdateArgs e)
        {
            try
            {
                ExecuteFunction("TraceTreeListOnlySchDates");
            }

            catch { }
        }
        /// <summary>
        /// Reloads the WBS for the task changed in the details form, reapplies that task's custom
        /// values in the advanced grid view, restores the grid focus and runs the tree's
        /// focus-change handler again.
        /// </summary>
        private void frmTaskDetails_UpdatebasedonTabUpdationinWBS(string sSelectedTaskID)
        {
            try
            {
                sTaskIdsSelected = sSelectedTaskID;
                // bRefresh is false only for the duration of RefreshWBS and is set back to true
                // right after.
                bRefresh = false;
                RefreshWBS();
                bRefresh = true;
                if (iActiveView == 1 && iAdvancedView == 1)
                {
                    // Selects by "TASK_ID=" plus the id; an empty or non-numeric id makes the
                    // filter throw, which the outer catch drops.
                    DataRow[] drcheckslected = oDsTasks.Tables["TASKS"].Select("TASK_ID=" +sTaskIdsSelected);
                    foreach (DataRow dr in drcheckslected)
                    {
                        setCustomValues(dr);
                    }
                }
                // Cleared after use so later refreshes do not act on this task id.
                sTaskIdsSelected = string.Empty;
                if (iActiveView == 1)
                {
                    try
                    {
                        // iRowSelect of -1 means no row to restore; other values are applied to
                        // the grid's focused row.
                        if (!(iRowSelect == -1))
                        {
                            gvTasks.FocusedRowHandle = iRowSelect;
                        }
                    }
                    catch
                    {
                        
                    }
                }
                // Passes the current focused node as both old and new, so the handler reloads the
                // details for the node that already has focus.
                FocusedNodeChangedEventArgs e =new FocusedNodeChangedEventArgs(xtlTasks.FocusedNode,xtlTasks.FocusedNode);
                xtlTasks_FocusedNodeChanged(this, e);
            }

            catch { }
        } 
        #endregion

        /// <summary>
        /// Disposes the designer components container when disposing is true, then lets the base
        /// form release the rest.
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

        #region Controls Events
        /// <summary>
        /// On Enter, looks up the WBS id for the typed code; Find_WBSId writes iWBS_ID by reference
        /// and a positive return shows that WBS.
        /// </summary>
        private void txtWBSCode_KeyDown(object sender, KeyEventArgs e)
        {
            string sErrMsg = "";
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (oWFTools.Find_WBSId(ref iWBS_ID, txtWBSCode.Text, ref sErrMsg) > 0) DisplayWBSDetails();
                }
            }
            catch(Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }

            }
        } 
        #endregion
    }
}
