/*
 * Sets up and persists the task details form. It shows or hides rule-set tree-list columns for
 * each progress value type and saves the grid view preference through the document tools. It reads
 * and writes two cache entries (types 4 and 5) that drive the "show details" link and the splitter
 * positions. It loads task details and action items from the work breakdown gateway into datasets
 * bound to grids, and it clears child controls recursively. CacheVisibleItems stores the link
 * state as an enum name, and LoadVisibleItemsFromCache parses that name back, so both depend on
 * the captions M_8414 and M_8415 staying in step. Get_TaskDetails shares oTools, oNucleus_Task,
 * oDsTasks and the task id and revision with the rest of the form.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using WSecurity;
using DevExpress.XtraTreeList;
using System.Linq;
using WMsg;
using System.Text;
namespace WorkBreakdown
{
# region additional
    public partial class frmTaskDetails : Form
    {
        #region developer function

        /// <summary>
        /// Disabling and Hiding column on changing progress value/type
        /// </summary>
        /// <param name="iProgressValueType"> progress value type</param>
        private void RuleLayoutShowInCustomisation(int iProgressValueType)
        {

            // Any exception here is only logged, and a failure inside the logger is swallowed too,
            // so the caller never sees an error from a layout change. A value other than 0, 1, 2
            // or 3 matches no branch and leaves the current layout exactly as it was.
            try
            {
                // Type 2 is the quantity layout. tlcPercent is relabelled "Estimated Quantity",
                // and the quantity, planned, forecast and progress columns are offered in the
                // customisation form.
                if (iProgressValueType == 2)
                {
                    tlcManualPlanStage.OptionsColumn.ShowInCustomizationForm = false;
                    tlcRuleName.OptionsColumn.ShowInCustomizationForm = true;
                    tlcPlannedPerc.OptionsColumn.ShowInCustomizationForm = true;
                    tlcPercent.Caption = "Estimated Quantity";
                    tlcPercent.OptionsColumn.ShowInCustomizationForm = true;
                    tlcPlanFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcFPercentage.OptionsColumn.ShowInCustomizationForm = true;
                    tlcForecastQuantity.OptionsColumn.ShowInCustomizationForm = true;
                    tlcCustomerPercent.OptionsColumn.ShowInCustomizationForm = true;
                    tlcForecastFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcNewQuantity.Caption = "New Quantity";
                    tlcNewQuantity.OptionsColumn.ShowInCustomizationForm = true;
                    tlcAchievedQuantity.OptionsColumn.ShowInCustomizationForm = true;
                    tlcActualFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcForecastPercentage.OptionsColumn.ShowInCustomizationForm = false;
                    tlcPercentageProgress.OptionsColumn.ShowInCustomizationForm = true;
                    tlcRemark.OptionsColumn.ShowInCustomizationForm = true;
                    tlcScheduleCode.OptionsColumn.ShowInCustomizationForm = false;
                    // Unlike most lines in these branches, these lines also set Visible to false,
                    // so treeListColumn5 and the overridden-by, overridden-on and
                    // earned-percentage columns disappear even if the user had shown them. Lines
                    // that only change ShowInCustomizationForm leave a column's current visibility
                    // alone.
                    treeListColumn5.Visible=false;
                    treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
                    tlcOverriddenby.Visible = false;
                    tlcOverriddenby.OptionsColumn.ShowInCustomizationForm = false;
                    tlcOverriddenon.Visible = false;
                    tlcOverriddenon.OptionsColumn.ShowInCustomizationForm = false;
                    tlcEarnedPercentage.Visible = false;
                    tlcEarnedPercentage.OptionsColumn.ShowInCustomizationForm = false;
                    xtlRuleSet.OptionsMenu.EnableColumnMenu = true;
                }
                else if (iProgressValueType == 1)
                {
                    // Type 1 is the weightage layout. The planned-stage column is hidden outright,
                    // and tlcNewQuantity is reused to show "Earned Percentage".
                    tlcManualPlanStage.Visible = false;
                    tlcManualPlanStage.OptionsColumn.ShowInCustomizationForm = false;
                    tlcSlNo.OptionsColumn.ShowInCustomizationForm = false;
                    tlcRuleName.OptionsColumn.ShowInCustomizationForm = true;
                    tlcPercent.Caption = "Weightage";
                    tlcPercent.OptionsColumn.ShowInCustomizationForm = true;
                    tlcCustomerPercent.OptionsColumn.ShowInCustomizationForm = true;
                    tlcPlanFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcForecastFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcActualFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcScheduleCode.OptionsColumn.ShowInCustomizationForm = false;
                    treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
                    tlcNewQuantity.Caption = "Earned Percentage";
                    // AllowEdit is set only in this branch. Switching later to type 0, 2 or 3 does
                    // not reset it, so the column keeps whatever edit state it last had.
                    tlcNewQuantity.OptionsColumn.AllowEdit = true;
                    tlcNewQuantity.OptionsColumn.ShowInCustomizationForm = true;
                    tlcAchievedQuantity.OptionsColumn.ShowInCustomizationForm = false;
                    tlcPlannedPerc.OptionsColumn.ShowInCustomizationForm = false;
                    tlcPercentageProgress.OptionsColumn.ShowInCustomizationForm = false;
                    tlcForecastQuantity.OptionsColumn.ShowInCustomizationForm = false;
                    tlcForecastPercentage.OptionsColumn.ShowInCustomizationForm = false;
                    // Only the type 1 layout offers the overridden-by and overridden-on columns in
                    // the customisation form.
                    tlcOverriddenby.OptionsColumn.ShowInCustomizationForm = true;
                    tlcOverriddenon.OptionsColumn.ShowInCustomizationForm = true;
                    tlcEarnedPercentage.OptionsColumn.ShowInCustomizationForm = false;
                    tlcRemark.OptionsColumn.ShowInCustomizationForm = false;
                    tlcFPercentage.OptionsColumn.ShowInCustomizationForm = false;
                    xtlRuleSet.OptionsMenu.EnableColumnMenu = true;
                }
                else if (iProgressValueType == 0) //schedule codes
                {
                    // Type 0 (schedule codes) captions tlcPercent as "Percentage" and offers the
                    // schedule code column. All quantity, override, earned and remark columns are
                    // withheld from the customisation form.
                    tlcManualPlanStage.OptionsColumn.ShowInCustomizationForm = false;
                    tlcSlNo.OptionsColumn.ShowInCustomizationForm = false;
                    tlcRuleName.OptionsColumn.ShowInCustomizationForm = true;
                    tlcPercent.Caption = "Percentage";
                    tlcPercent.OptionsColumn.ShowInCustomizationForm = true;
                    tlcCustomerPercent.OptionsColumn.ShowInCustomizationForm = true;
                    tlcPlanFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcForecastFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcActualFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcScheduleCode.OptionsColumn.ShowInCustomizationForm = true;
                    treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
                    tlcNewQuantity.OptionsColumn.ShowInCustomizationForm = false;
                    tlcAchievedQuantity.OptionsColumn.ShowInCustomizationForm = false;
                    tlcPlannedPerc.OptionsColumn.ShowInCustomizationForm = false;
                    tlcPercentageProgress.OptionsColumn.ShowInCustomizationForm = false;
                    tlcForecastQuantity.OptionsColumn.ShowInCustomizationForm = false;
                    tlcForecastPercentage.OptionsColumn.ShowInCustomizationForm = false;
                    tlcOverriddenby.OptionsColumn.ShowInCustomizationForm = false;
                    tlcOverriddenon.OptionsColumn.ShowInCustomizationForm = false;
                    tlcEarnedPercentage.OptionsColumn.ShowInCustomizationForm = false;
                    tlcFPercentage.OptionsColumn.ShowInCustomizationForm = false;
                    tlcRemark.OptionsColumn.ShowInCustomizationForm = false;
                    xtlRuleSet.OptionsMenu.EnableColumnMenu = true;
                }
                else if (iProgressValueType == 3)
                {
                
                    // Type 3 forces the rule name column visible and locks it against editing and
                    // moving. tlcNewQuantity becomes "Earned Quantity", shown alongside the earned
                    // percentage column.
                    tlcManualPlanStage.OptionsColumn.ShowInCustomizationForm = false;
                    tlcSlNo.OptionsColumn.ShowInCustomizationForm = false;
                    tlcRuleName.Visible = true;
                    tlcRuleName.OptionsColumn.AllowEdit = false;
                    tlcRuleName.OptionsColumn.AllowMove = false;
                    tlcPercent.Caption = "Percentage";
                    tlcPercent.OptionsColumn.ShowInCustomizationForm = true;
                    tlcPlanFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcNewQuantity.Caption = "Earned Quantity";
                    tlcNewQuantity.OptionsColumn.ShowInCustomizationForm = true;
                    tlcEarnedPercentage.OptionsColumn.ShowInCustomizationForm = true;
                    tlcForecastFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcActualFinishDate.OptionsColumn.ShowInCustomizationForm = true;
                    tlcCustomerPercent.OptionsColumn.ShowInCustomizationForm = true;
                    tlcScheduleCode.OptionsColumn.ShowInCustomizationForm = true;
                    tlcRemark.OptionsColumn.ShowInCustomizationForm = true;
                    treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
                    tlcAchievedQuantity.OptionsColumn.ShowInCustomizationForm = false;
                    tlcPlannedPerc.OptionsColumn.ShowInCustomizationForm = false;
                    tlcPercentageProgress.OptionsColumn.ShowInCustomizationForm = false;
                    tlcForecastQuantity.OptionsColumn.ShowInCustomizationForm = false;
                    tlcForecastPercentage.OptionsColumn.ShowInCustomizationForm = false;
                    tlcOverriddenby.OptionsColumn.ShowInCustomizationForm = false;
                    tlcOverriddenon.OptionsColumn.ShowInCustomizationForm = false;
                    tlcFPercentage.OptionsColumn.ShowInCustomizationForm = false;
                    // Every branch that runs turns the column menu on, so users can open the
                    // customisation form to show the columns offered above.
                    xtlRuleSet.OptionsMenu.EnableColumnMenu = true;
                  
                }
             
              
            }
            catch (Exception Ex)
            {
                try
                {
                    // The method name comes from reflection, so the log entry names this method
                    // without a hard-coded string.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name,
       this.Name, this.GetType().Namespace);
                }
                catch { }
            }
        }

        // save user preference
        private void CacheView()
        {
            int iStatus=-1;
            int iFK;
            int iTaskExists = -1;
            try
            {
                // The key field is read from the TASK_GENEALOGY_STRING UI customisation entry.
                // TryParse leaves iFK at 0 when the text is not a number, and in that case nothing
                // is saved.
                int.TryParse(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(),
                                        ref sUICErr).Trim(), out iFK); // based on key columns of Task grid view
                //if view management exists for Task grid then save the columns.
                if (iFK > 0) 
                {
                    Document.DocumentTools oDoc = new Document.DocumentTools(ref oTools);
                    if (bIsPersonalizedView)
                        iTaskExists = 1;  //user view 
                    else 
                        iTaskExists = 0; //default view 
                    // The second argument is 5 in Add mode and 4 in every other mode. Both calls
                    // pass the personalised flag, the selected view id and the login name.
                    if (eOperationMode == OperationMode.Add)
                        iStatus = oDoc.SaveViewsforAddandUpdate(iFK, 5, iTaskExists, iSelectedViewID, oTools.LoginName, ref sErr);
                    else
                        iStatus = oDoc.SaveViewsforAddandUpdate(iFK, 4, iTaskExists, iSelectedViewID, oTools.LoginName, ref sErr);
                }
            }
            catch (Exception Ex)
            {
            }
        }

        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is null when the designer created no components, so the null check
                // avoids a NullReferenceException.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base Dispose runs on both paths, so the form's own handles are released even
            // when disposing is false.
            base.Dispose(disposing);
        }


        private void LoadVisibleItemsFromCache()
        {

            // Timing entries are appended to a text file in the application folder, both before
            // and after the load. A failure writing this file is ignored.
            try { File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt",
                "\r\nFORM NAME : frmTaskDetails \r\nEVENT : LoadVisibleItemsFromCache \r\nOBJECT NAME : " + this.Text +
                "  \r\nStart Time : " + DateTime.Now + "\r\n"); } catch { }

            // sTagValue[1] will hold the type 4 cache value and sTagValue[0] the type 5 value.
            // They are parsed into iSL and iRL below.
            string[] sTagValue = new string[2];
            string sXMLSearch = string.Empty;
            DataSet oDS = new System.Data.DataSet();
            DataSet oDS1 = new System.Data.DataSet();
            int iReturn = -1;
            int iSL = 0;
            int iRL = 0;
            int iRC = 0;
            string sAC = string.Empty;
            string sUC = string.Empty; 
            Nucleus_GateWay.cUtilities oTag = new Nucleus_GateWay.cUtilities(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus eRC = NucleusEnumerators.ReturnCode_Nucleus.FAILED;
            int iCacheType = -1;
            int iCacheItemType = -1;

            try
            {
                // The type 4 entry (item type 0) is fetched first. The type 5 entry is requested
                // only if this call succeeds.
                iCacheType = 4;
                iCacheItemType = 0;

                eRC = oTag.GetCacheDetails(ref oDS, iCacheType, iCacheItemType, "", ref sXMLSearch);
                if (eRC == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    iCacheType = 5;
                    iCacheItemType = 0;
                    eRC = eRC = NucleusEnumerators.ReturnCode_Nucleus.FAILED;
                    eRC = oTag.GetCacheDetails(ref oDS1, iCacheType, iCacheItemType, "", ref sXMLSearch);
                    if (eRC == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        iReturn = 1;
                    }
                    else
                    {
                        iReturn = -1;
                    }
                }
                else
                {
                    iReturn = -1;
                }

                // iReturn is 1 only when both cache reads succeeded. Otherwise an exception is
                // raised with the gateway's error text from sXMLSearch, or with message M_16937
                // when that text is empty, and the catch shows and logs it.
                if (!(iReturn == -1))
                {
                     // If either dataset has no table or no rows, the method leaves the layout and
                     // link untouched and reports no error.
                     if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0 && oDS != null && oDS1.Tables.Count > 0 && oDS1.Tables[0].Rows.Count > 0)
                    {
                        sTagValue[1] = oDS.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                        sTagValue[0] = oDS1.Tables[0].Rows[0]["CACHE_VALUE"].ToString();

                        // Enum.Parse turns the stored name (as written by CacheVisibleItems with
                        // ToString) back into the enum value. A string that is not a member name
                        // throws ArgumentException, which ends up in the message box below.
                        iSL = (int)Enum.Parse(typeof(NucleusEnumerators.Utilities.Yes_No), sTagValue[1]);
                        iRL = (int)Enum.Parse(typeof(NucleusEnumerators.Utilities.Yes_No), sTagValue[0]);

                        // iRC starts at 0 and is not changed in this method, so the else-if branch
                        // runs: the main splitter is set to 91 and splitContainer6 to 15.
                        if (iRC == 1)
                        {
                            scScheduleMain.SplitterDistance = 91;
                        }
                        else if (iRC == 0)
                        {
                            scScheduleMain.SplitterDistance = 91;
                            splitContainer6.SplitterDistance = 15;
                        }

                        // Yes sets the link caption to M_8414 and enables the detail columns, and
                        // No sets M_8415 and disables them. CacheVisibleItems maps the caption
                        // back to Yes or No, so the two captions must stay distinct.
                        if (iSL == (int)NucleusEnumerators.Utilities.Yes)
                        {
                            lnkShwDetails.Text = WMsg.MsgManager.GetCaptions("M_8414");
                            EnableColumns(LinkButton.ShowDetails, true);
                        }
                        else if (iSL == (int)NucleusEnumerators.Utilities.No)
                        {
                            lnkShwDetails.Text = WMsg.MsgManager.GetCaptions("M_8415"); 
                            EnableColumns(LinkButton.ShowDetails, false);
                        }

                    }
                }
                else
                {
                    if (sXMLSearch.Length > 0) throw new Exception(sXMLSearch);
                    else throw new Exception(WMsg.MsgManager.GetMessage("M_16937"));
                }

            }
            catch (Exception Ex)
            {
                // The user is warned first, then the error is logged under fixed method, form and
                // module names. A logging failure is ignored.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "LoadVisibleItemsFromCache",
                        "frmTaskDetails", "WorkBreakDown");

                }
                catch { }
            }

            // Because the catch above does not rethrow, the end time is appended even after a
            // failed load.
            try { File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt",
                "End Time : " + DateTime.Now + "\r\n"); } catch { }
        }

        private void CacheVisibleItems()
        {
            // Only sUC, sAC, sXMLSearch and the cache dataset and row feed the cache write. The
            // other locals are set but not read in this method.
            string[] sEA = new string[1];
            System.Text.StringBuilder sbSearchCriteria = new System.Text.StringBuilder();
            int iReturn = 0; int iSV = 0; int iRC = 0;
            int iStatusforCacheObj = -1;
            string[] sError = new string[1];
            string sXMLSearch = string.Empty;
            string sAC = string.Empty;
            string sUC = string.Empty;
            Nucleus_GateWay.cUtilities oCacheTag = new Nucleus_GateWay.cUtilities(ref oTools);
            DataSet odsTag = null;
            DataRow odrTag = null;

            NucleusEnumerators.ReturnCode_Nucleus eRC = NucleusEnumerators.ReturnCode_Nucleus.FAILED;

            try
            {
                // Link caption M_8414 is stored as the name of Yes and M_8415 as the name of No.
                // If the caption matches neither, sUC stays empty and the empty string is written
                // to the type 4 entry.
                if (lnkShwDetails.Text.Equals(WMsg.MsgManager.GetCaptions("M_8414"))) sUC = ((NucleusEnumerators.Utilities.Yes_No)NucleusEnumerators.Utilities.Yes).ToString();
                else if (lnkShwDetails.Text.Equals(WMsg.MsgManager.GetCaptions("M_8415"))) sUC = ((NucleusEnumerators.Utilities.Yes_No)NucleusEnumerators.Utilities.No).ToString();

                odsTag = new DataSet();


                // GetSchemaCreateCache fills odsTag with the input schema. On failure, the gateway
                // message is shown as information and the method returns without logging or
                // writing anything.
                if (oCacheTag.GetSchemaCreateCache(ref odsTag, ref sXMLSearch) == NucleusEnumerators.ReturnCode_Nucleus.FAILED)
                {
                    MessageBox.Show(sXMLSearch, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }


                
                // The row with PROCESS_ID 1 writes cache type 4, item type 0. This is the entry
                // LoadVisibleItemsFromCache reads first and parses into iSL.
                odrTag = odsTag.Tables["INPUT_MAIN"].NewRow();
                odrTag["PROCESS_ID"] = 1;
                odrTag["CACHE_TYPE"] = 4;
                odrTag["CACHE_ITEM_TYPE"] = 0;
                odrTag["CACHE_VALUE"] = sUC;
                odsTag.Tables["INPUT_MAIN"].Rows.Add(odrTag);
                odsTag.AcceptChanges();

                // The row with PROCESS_ID 2 writes cache type 5 with sAC.
                // LoadVisibleItemsFromCache reads this entry into sTagValue[0].
                odrTag = odsTag.Tables["INPUT_MAIN"].NewRow();
                odrTag["PROCESS_ID"] = 2;
                odrTag["CACHE_TYPE"] = 5;
                odrTag["CACHE_ITEM_TYPE"] = 0;
                odrTag["CACHE_VALUE"] = sAC;
                odsTag.Tables["INPUT_MAIN"].Rows.Add(odrTag);
                odsTag.AcceptChanges();

                // Only a SUCCESS return sets the status flag. Any other result raises an exception
                // with the gateway's error text, or with M_16938 when that text is empty.
                eRC = oCacheTag.CreateCache(ref odsTag, ref sXMLSearch);
                if (eRC == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    iStatusforCacheObj = 1;
                }

                if (!(iStatusforCacheObj == 1))
                {
                    if (sXMLSearch.Length > 0) throw new Exception(sXMLSearch);
                    else throw new Exception(WMsg.MsgManager.GetMessage("M_16938"));
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "CacheVisibleItems",
                        "frmTaskDetails", "WorkBreakDown");

                }
                catch { }
            }
            finally
            {
                // The finally block only drops the builder reference. Messages and logging happen
                // in the catch.
                sbSearchCriteria = null;
            }
        }

        //Form_Load->Populate
        public int Get_TaskDetails(ref string rsErr)
        {
            // Returns 1 on success, or -1 with rsErr set to the exception message. Unlike the
            // other loaders, it neither logs nor shows the error, so the caller must report it.
            string sErr = "";
            string[] pcWhereClause = new string[1];
            string[] sArguments = new string[1];
            try
            {
                // A status message and the wait cursor are shown while loading. The finally block
                // clears both on every path.
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                Cursor.Current = Cursors.WaitCursor;

                // oDsTasks is created once and reused across calls, so a TASKS table from an
                // earlier call stays available when iTask_ID is not positive.
                if (oDsTasks == null) oDsTasks = new DataSet();

                List<NucleusEnumerators.Task.TaskProperties> eTaskProperties = new List<NucleusEnumerators.Task.TaskProperties>();
                string sXMl = string.Empty;

                // Task details are fetched only for a positive task id. Otherwise, the permission
                // steps below work on whatever TASKS table oDsTasks already holds.
                if (iTask_ID > 0)
                {
                    if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                    eTaskProperties.Add(NucleusEnumerators.Task.TaskProperties.LATESTREVISION); //Get latest task
                    eTaskProperties.Add(NucleusEnumerators.Task.TaskProperties.OPTIONAL_FIELDS);
                    eTaskProperties.Add(NucleusEnumerators.Task.TaskProperties.COMPLETE);

                    // The request asks for the latest revision, the optional fields and the
                    // complete property set. Any non-success return throws with the gateway's
                    // text.
                    if (oNucleus_Task.GetTaskDetails(iTask_ID,iTaskRevNo, eTaskProperties, ref oDsTaskDetails_Nucleus, ref sXMl) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        throw new Exception(sXMl);
                    }

                    if (oDsTaskDetails_Nucleus != null && oDsTaskDetails_Nucleus.Tables.Count > 0 &&
                        oDsTaskDetails_Nucleus.Tables.Contains("TASK_DETAILS"))
                    {
                        // The old TASKS table is removed so the add cannot clash by name. The
                        // gateway table is copied, renamed to TASKS and keyed on TASK_ID so rows
                        // can be looked up with Rows.Find.
                        if (oDsTasks.Tables.Contains("TASKS")) oDsTasks.Tables.Remove("TASKS");
                        oDsTasks.Tables.Add(oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Copy());
                        oDsTasks.Tables["TASK_DETAILS"].TableName = "TASKS";
                        oDsTasks.Tables["TASKS"].PrimaryKey = new DataColumn[] { oDsTasks.Tables["TASKS"].Columns["TASK_ID"] };
                    }


                    // show related files

                    if (oDsTaskDetails_Nucleus != null && oDsTaskDetails_Nucleus.Tables.Count > 0 &&
                      oDsTaskDetails_Nucleus.Tables.Contains("RELATED_FILE_DETAILS"))
                    {
                        // The related files grid is bound only when rows exist. An empty table
                        // disables the related files context menu, and an absent table changes
                        // neither.
                        if (oDsTaskDetails_Nucleus.Tables["RELATED_FILE_DETAILS"].Rows.Count > 0)
                        {
                            grdRelatedFiles.DataSource = oDsTaskDetails_Nucleus.Tables["RELATED_FILE_DETAILS"];
                        }
                        else 
                        {
                            cmnuRelatedFiles.Enabled = false;
                        }
                    }

                   
                   
                    
                }

                // Each permission column is added only if missing, and its value is written only
                // to Rows[0]. Other rows keep DBNull in the new column.
                if (!oDsTasks.Tables["TASKS"].Columns.Contains("CAN_VIEW"))
                {
                    oDsTasks.Tables["TASKS"].Columns.Add("CAN_VIEW", typeof(int));
                    oDsTasks.Tables["TASKS"].Rows[0]["CAN_VIEW"] = (int)NucleusEnumerators.Utilities.Yes;
                }
                if (!oDsTasks.Tables["TASKS"].Columns.Contains("CANT_VIEW_ALL_CHILD"))
                {
                    oDsTasks.Tables["TASKS"].Columns.Add("CANT_VIEW_ALL_CHILD", typeof(int));
                    oDsTasks.Tables["TASKS"].Rows[0]["CANT_VIEW_ALL_CHILD"] = (int)NucleusEnumerators.Utilities.No;
                } 
                // CAN_EDIT is Yes when SM_CheckSecurity returns true for Modify access to this
                // task by the logged-in user, and No otherwise.
                if (!oDsTasks.Tables["TASKS"].Columns.Contains("CAN_EDIT"))
                {
                    oDsTasks.Tables["TASKS"].Columns.Add("CAN_EDIT", typeof(int));
                    bool isAdminCheckErr = false;
                    oSecurityCSecurity = new CSecurity(ref oTools);
                    isAdminCheckErr = oSecurityCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.TASK, iTask_ID,
                    oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sErr);
                    if (!isAdminCheckErr)
                    {
                        oDsTasks.Tables["TASKS"].Rows[0]["CAN_EDIT"] = (int)NucleusEnumerators.Utilities.No;
                    }
                    else
                    {
                        oDsTasks.Tables["TASKS"].Rows[0]["CAN_EDIT"] = (int)NucleusEnumerators.Utilities.Yes;
                    }
                    // AcceptChanges marks the added values as unchanged, so they do not show up as
                    // pending edits in TASKS.
                    oDsTasks.Tables["TASKS"].AcceptChanges();
                }


                return 1;

            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                return -1;
            }
            finally
            {
                // The status bar and cursor are reset whether the load succeeded or threw.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                sErr = null;
                pcWhereClause = null;
                sArguments = null;
            }
        }


        /// <summary>
        /// Loads the task's action items into oDsActionDtl and binds them to the action item grid.
        /// Returns 1 on success, or -1 after logging the error and showing it to the user.
        /// </summary>
        private int GetActionDetails()
        {
            try
            {
                List<NucleusEnumerators.Task.TaskProperties> eCheckListProperties = new List<NucleusEnumerators.Task.TaskProperties>();
                string sErr = string.Empty;
                if (iTask_ID > 0)
                {
                    if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                    // Only the ACTION_ITEM property is requested, so the gateway returns just the
                    // action item data for this task revision.
                    eCheckListProperties.Add(NucleusEnumerators.Task.TaskProperties.ACTION_ITEM);

                    if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, eCheckListProperties, ref oDsActionDtl, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        throw new Exception(sErr);
                    }

                    // ITEM_ID becomes the primary key so rows can be found by item. The grid is
                    // bound to the DefaultView, so any sort or filter applied to the view carries
                    // through to the grid.
                    oDsActionDtl.Tables["ACTION_ITEM_DETAILS"].PrimaryKey = new[] { oDsActionDtl.Tables[0].Columns["ITEM_ID"] };
                    grdActionItem.DataSource = oDsActionDtl.Tables["ACTION_ITEM_DETAILS"].DefaultView;
                }
                // The tab flag is set to 1 even when iTask_ID is 0 and nothing was fetched.
                iTab_ActionItem = 1;
                return 1;
            }
            catch (Exception Ex)
            {
                try
                {
                    // The log entry passes an empty method name and the module name "WBS", unlike
                    // the other loaders in this form.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
            finally
            {
                // The status message and cursor are reset even though this method does not set
                // them itself.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Walks the control tree depth-first. It empties text boxes and their tags, unchecks check
        /// boxes, clears tree lists, unbinds grids and disables three specific buttons.
        /// </summary>
        private void ClearSubControls(Control oCtrl, string sCurrentDate)
        {
            foreach (Control oCntrl in oCtrl.Controls)
            {
                // Containers are recursed into. NumericUpDown has child controls but is excluded,
                // and since no later branch handles it, its value is left as it is.
                if (oCntrl.HasChildren && !(oCntrl is NumericUpDown))
                {
                    ClearSubControls(oCntrl, sCurrentDate);
                }
                else if (oCntrl is Button)
                {
                    // Only these three named buttons are disabled. Every other button keeps its
                    // current Enabled state.
                    if (oCntrl.Name == "btnChecklist"
                        || oCntrl.Name == "btnRemoveWFTeam"
                        || oCntrl.Name == "btnRemoveChecklist"
                        )
                    {
                        oCntrl.Enabled = false;
                    }
                }
                else if (oCntrl is TextBox)
                {
                    ((TextBox)oCntrl).Text = "";
                    ((TextBox)oCntrl).Tag = "";
                }
                else if (oCntrl is CheckBox)
                {
                    ((CheckBox)oCntrl).Checked = false;
                }
                else if (oCntrl is TreeList)
                {
                    ((TreeList)oCntrl).Nodes.Clear();
                }
                else if (oCntrl is DevExpress.XtraGrid.GridControl)
                {
                    ((DevExpress.XtraGrid.GridControl)oCntrl).DataSource = null;
                }
            }
        }

        #endregion
    }   //class
    #endregion additional
}   //namespace
