/*
 * Reacts to export/copy completion, form activation, grid summary calculation and tree collapse in
 * the WBS main form. After a file export or copy, a cached preference decides whether to ask the
 * user, open the file, open its folder, or do nothing. On activation the form checks that its WBS
 * header row still exists, and refreshes after a pending clipboard operation. The task grid's
 * group summary is built in three DevExpress phases that share form-level accumulators: Start
 * resets them and reloads display flags from the cache, Calculate adds each row, and Finalize
 * turns the totals into weighted percentages and date ranges, so the phases must run in that
 * order. Menu handlers wrap validation methods and report exceptions by message box and error log.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Lassalle.Flow;
using Microsoft.Win32;
using Nucleus_GateWay;
using Shared;
using Utilities;
using WBizLogics;
using WMsg;
using System.Diagnostics;
using System.Web.Services;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Collections;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Data.Filtering;
using System.Collections.Generic;
using System.Linq;
using WMsg;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using Microsoft.Win32;
using Lassalle.Flow; //Needed for Process Chart
using DevExpress.Utils;
using SharedMethods;
#endregion

namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS
    {
        /// <summary>
        /// Reads the export/copy option from the cache (type 10, module 0, empty object id) and
        /// acts on sTargetPath. A failed lookup, an empty dataset or a table with no rows all fall
        /// back to option 0, which shows the choice dialog. Any exception is shown to the user and
        /// logged under "OpenFile_Folder". A failure inside the logging call itself is swallowed,
        /// so this method never rethrows.
        /// </summary>
        public void OpenFile_FolderOptions(string sTargetPath)
        {
            DataSet oData = new DataSet();

            string[] sSQLString = new string[1];
            int iExportCopyID = 0;
            int iActivityType = 0;
            int iReturn = -1;
            string sErr = "";
            String[] arConfigValue = new String[1];
            string sDestinationFilePath = string.Empty;
            string sValue = string.Empty;
            // The utility object is built on the form's own oTools by reference, so it works with
            // the same tool object the rest of the form uses.
            cUtilities oUtility = new cUtilities(ref this.oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus rc = (Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1);
            int iCacheType = -1;
            int iModuleId = -1;
            string sObjectId = string.Empty;
            try
            {
                iCacheType = 10;
                iModuleId = 0;
                // GetCacheDetails fills oData and also writes sDestinationFilePath by reference.
                // That path is passed on to OpenFile in the automatic open-file case.
                rc = oUtility.GetCacheDetails(ref oData, iCacheType, iModuleId, sObjectId, ref sDestinationFilePath);

                if (rc == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    if (oData != null && oData.Tables.Count > 0 && oData.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row's CACHE_VALUE is read; any further rows are ignored.
                        sValue = oData.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                        // The cached text is parsed as a WBS_ExportCopyOption member, and
                        // Enum.Parse accepts either a member name or a numeric string, then the
                        // result is converted to its integer. Text that matches neither makes
                        // Enum.Parse throw, which goes to the catch, so nothing is opened and no
                        // dialog appears.
                        iExportCopyID = (int)Enum.Parse(typeof(Shared.NucleusEnumerators.Utilities.WBS_ExportCopyOption), sValue);
                    }
                    else
                    {
                        iExportCopyID = 0;
                    }
                }
                else
                {
                    iExportCopyID = 0;
                }
                #region Clip-Board cut/Copy  related
                // The document tools serve only the automatic open-file and open-folder branches
                // below.
                Utilities.DocumentTools oDocTools = new DocumentTools(ref this.oTools);
                // Option 0 and any value outside 0..3 show frmCopyComplete modally, 1 opens the
                // file, 2 opens the folder that holds it, and 3 returns without any action. For
                // example, a cached member whose integer value is 2 goes straight to OpenFolder
                // with no dialog.
                switch (iExportCopyID)
                {
                    case 0:         // Ask the user everytime whether he wants us to open the file or Open the folder in which file is there
                        // iActivityType is still 0 at this point. It is passed to the dialog
                        // together with the target path.
                        Utilities.frmCopyComplete oFrmCopyComplete = new frmCopyComplete(ref this.oTools, iActivityType, sTargetPath);
                        // Only this branch sets IsExportCopyOpt. The default branch shows the same
                        // dialog without setting it.
                        oFrmCopyComplete.IsExportCopyOpt = true;
                        // ShowDialog blocks until the user closes the dialog, so the method
                        // returns only after the user has chosen.
                        oFrmCopyComplete.ShowDialog();
                        break;
                    case 1:     // Automatically open the file
                        oDocTools.OpenFile(sTargetPath, ref sDestinationFilePath);
                        break;
                    case 2:     // Automatically open the folder
                        oDocTools.OpenFolder(sTargetPath);
                        break;
                    case 3:     //Do nothing
                        break;
                    default: //By default open ask the user
                        // Switch sections share one scope, so the variable declared in case 0 is
                        // visible here and is simply assigned a new dialog.
                        oFrmCopyComplete = new frmCopyComplete(ref this.oTools, iActivityType, sTargetPath);
                        oFrmCopyComplete.ShowDialog();
                        break;
                }
                #endregion
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    // The method name passed to the log identifies this routine in the error log.
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "OpenFile_Folder", this.Name, "WorkbreakDown");
                }
                catch (Exception innerEx)
                {
                }
            }

        }

        /// <summary>
        /// Starts a cut by calling ValidateAndCutCopy with 0. Any exception from it is shown in a
        /// message box and logged with an empty method name, and a failing log call is ignored.
        /// </summary>
        private void tsmCut_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndCutCopy(0);
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WorkbreakDown");
                }
                catch (Exception innerEx)
                {
                }
            }
        }

        /// <summary>
        /// Runs each time the form becomes active. When a WBS is loaded (iWBS_ID greater than 0),
        /// it looks up that id in WBS_HEADER. If no row comes back, it clears the WBS, refreshes
        /// the explorer and stops. Otherwise, when iTaskOperation is 2 and the clipboard file no
        /// longer exists, it refreshes the WBS once. Errors here are only logged, never shown to
        /// the user.
        /// </summary>
        private void frmWBSMain_Activated(object sender, EventArgs e)
        {
            string[] sSQLString = new string[1];
            string sErr = "";
            int iNoOfRecords = -1;
            DataSet ds = new DataSet();
            try
            {
                if (iWBS_ID > 0)
                {
                    // The numeric id is written directly into the query text.
                    sSQLString[0] = "*,Select ORDER_ID from WBS_HEADER where WBS_ID = " + iWBS_ID + "";
                    // GetData returns a record count that is negative on failure, with the error
                    // text in sErr. A negative count is turned into an exception so that it
                    // reaches the log below.
                    iNoOfRecords = this.oTools.GetData(this.oTools.Native, sSQLString, ref ds, ref sErr);
                    if (iNoOfRecords < 0)
                        throw new System.Exception(sErr);
                    // Only a table with zero rows triggers the clear. A null dataset or a result
                    // with no tables skips it and falls through to the clipboard check.
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count == 0)
                    {
                        ClearWbsAndRefreshExplorer();
                        // Returning here skips the clipboard check, because the loaded WBS has
                        // just been cleared.
                        return;
                    }
                }

                // Resetting iTaskOperation to 0 after the refresh means the refresh runs on one
                // activation only, not on every later one while the clipboard file is absent.
                if (iTaskOperation == 2 && !File.Exists(sClipBoardFileName))
                {
                    RefreshWBS();
                    iTaskOperation = 0;
                }

            }
            catch (Exception Ex)
            {
                try { this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "frmWBSMain_Activated", "frmWBSMain", "WorkBreakdown"); }
                catch (Exception rlEx) { ;}
            }
        }

        /// <summary>
        /// DevExpress calls this handler in phases for each summary: Start once, Calculate once per
        /// row, then Finalize. All accumulators are form fields, so Start must reset them, or
        /// values from the previous group would leak into the next. Start also reloads the
        /// show/hide flags for the current WBS from the cache. Calculate gathers weights,
        /// percentages and date extremes from qualifying rows. Finalize builds the group summary
        /// text from them. Any exception is logged, and no text is set.
        /// </summary>
        private void gvTasks_CustomSummaryCalculate(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            int iLevel = -1;
            DataRow[] dr = null;
            int iIsFolder = 0;
            DataSet oData = new DataSet();
            string[] sSQLString = new string[1];
            string sErr = string.Empty;
            try
            {
                #region Initialize
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
                {
                    // The lists hold raw string values and are parsed again in Finalize.
                    // arBudDurAct pairs with arActualPer, and arBudDurPlan pairs with arScheduPer,
                    // arForecastPer, arEarlyPer and arLatePer, index for index. Any Add to one
                    // list of a set must be matched in the others.
                    arBudDur = new ArrayList(0);
                    arBudDurAct = new ArrayList(0);
                    arBudDurPlan = new ArrayList(0);
                    arTotalBDur = new ArrayList(0);
                    arActualPer = new ArrayList(0);
                    arScheduPer = new ArrayList(0);
                    arForecastPer = new ArrayList(0);
                    arEarlyPer = new ArrayList(0);
                    arLatePer = new ArrayList(0);
                    dEarlyPer = 0;
                    dLatePer = 0;
                    dBudDur = 0;
                    dTotalBudDur = 0;
                    dActualPer = 0;
                    dScheduPer = 0;
                    dForecastPer = 0;
                    dTotalBudDurAct = 0;
                    dCumActualPer = 0;
                    dCumScdPer = 0;
                    dCumForecastPer = 0;
                    dCumEarlyPer = 0;
                    dCumLatePer = 0;
                    iCumActualPer = 0;
                    iCumScdPer = 0;
                    iCumForecastPer = 0;
                    // A null date means no value has been seen yet in this group. The first
                    // non-empty date in Calculate seeds it.
                    dtPlannedStartDate = null;
                    dtPlannedFinishDate = null;
                    dtActualStartDate = null;
                    dtActualFinishDate = null;
                    dtForecastStartDate = null;
                    dtForecastFinishDate = null;
                    dtLateStartDate = null;
                    dtLateFinishDate = null;
                    dtEarlyStartDate = null;
                    dtEarlyFinishDate = null;
                    //Set Column visible
                    cUtilities oUtility = new cUtilities(ref this.oTools);
                    DataSet ds = new DataSet();
                    string sObjectId = string.Empty;
                    // Sixteen cache types are requested, one per summary part that can be shown.
                    // arConfigValue is sized to match and is indexed by result row.
                    int[] arrCacheType = new int[16];
                    String[] arConfigValue = new String[16];
                    int iModuleId = -1;
                    string sValue = string.Empty;
                    arrCacheType[0] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.EARNED_PERCENT_SUMMARY_SHOW;
                    arrCacheType[1] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.PLANTED_PERCENT_SUMMARY_SHOW;
                    arrCacheType[2] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.FORECAST_PERCENT_SUMMARY_SHOW;
                    arrCacheType[3] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.CTP_PERCENT_SUMMARY_SHOW;
                    arrCacheType[4] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.ACTUAL_START_DATE_SUMMARY_SHOW;
                    arrCacheType[5] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.PLANNED_START_DATE_SUMMARY_SHOW;
                    arrCacheType[6] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.FORECAST_START_DATE_SUMMARY_SHOW;
                    arrCacheType[7] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.ACTUAL_FINISH_DATE_SUMMARY_SHOW;
                    arrCacheType[8] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.PLANNED_FINISH_DATE_SUMMARY_SHOW;
                    arrCacheType[9] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.FORECAST_FINISH_DATE_SUMMARY_SHOW;
                    arrCacheType[10] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.EARLY_START_DATE_SUMMARY_SHOW;
                    arrCacheType[11] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.LATE_START_DATE_SUMMARY_SHOW;
                    arrCacheType[12] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.EARLY_PERCENT_SUMMARY_SHOW;
                    arrCacheType[13] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.LATE_FINISH_DATE_SUMMARY_SHOW;
                    arrCacheType[14] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.EARLY_FINISH_DATE_SUMMARY_SHOW;
                    arrCacheType[15] = (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.LATE_PERCENT_SUMMARY_SHOW;
                    iModuleId = 0;
                    // The flags are stored per WBS, so the object id is the current WBS id and the
                    // module is 0.
                    sObjectId = iWBS_ID.ToString();
                    // This overload takes an array of cache types and returns one row per stored
                    // setting.
                    Shared.NucleusEnumerators.ReturnCode_Nucleus rc = oUtility.GetCacheDetails(ref ds, arrCacheType, iModuleId, sObjectId, ref sValue);

                    if (rc == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            // Each row's CACHE_TYPE chooses which flag it sets, so row order does
                            // not matter. A flag becomes 1 only when CACHE_VALUE is exactly "Yes"
                            // (ordinal, case-sensitive comparison), and any other text gives 0. A
                            // cache type with no row keeps whatever value its flag already had.
                            for (int iIndex = 0; iIndex < ds.Tables[0].Rows.Count; iIndex++)
                            {
                                arConfigValue[iIndex] = ds.Tables[0].Rows[iIndex]["CACHE_VALUE"].ToString();

                                // Convert.ToInt32 throws on non-numeric CACHE_TYPE text. That ends
                                // the whole handler in the outer catch, and the remaining flags
                                // for this group are not read.
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.EARNED_PERCENT_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iEarnedPercentage = 1;
                                    else
                                        iEarnedPercentage = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.PLANTED_PERCENT_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iPlannedPercentage = 1;
                                    else
                                        iPlannedPercentage = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.FORECAST_PERCENT_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iForecastPercentage = 1;
                                    else
                                        iForecastPercentage = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.CTP_PERCENT_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iCTP = 1;
                                    else
                                        iCTP = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.ACTUAL_START_DATE_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iActualStartDate = 1;
                                    else
                                        iActualStartDate = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.PLANNED_START_DATE_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iPlannedStartDate = 1;
                                    else
                                        iPlannedStartDate = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.FORECAST_START_DATE_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iForecastStartDate = 1;
                                    else
                                        iForecastStartDate = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.ACTUAL_FINISH_DATE_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iActualFinishDate = 1;
                                    else
                                        iActualFinishDate = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.EARLY_START_DATE_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iEarlyStartDate = 1;
                                    else
                                        iEarlyStartDate = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.EARLY_FINISH_DATE_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iEarlyFinishDate = 1;
                                    else
                                        iEarlyFinishDate = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.EARLY_PERCENT_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iEarlyPercentage = 1;
                                    else
                                        iEarlyPercentage = 0;
                                }

                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.LATE_START_DATE_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iLateStartDate = 1;
                                    else
                                        iLateStartDate = 0;
                                }

                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.LATE_FINISH_DATE_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iLateFinishDate = 1;
                                    else
                                        iLateFinishDate = 0;
                                }

                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.LATE_PERCENT_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iLatePercentage = 1;
                                    else
                                        iLatePercentage = 0;
                                }
                                // The planned and forecast finish checks come after the others.
                                // Each check is independent, so their order has no effect.
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.PLANNED_FINISH_DATE_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iPlannedFinishDate = 1;
                                    else
                                        iPlannedFinishDate = 0;
                                }
                                if (Convert.ToInt32(ds.Tables[0].Rows[iIndex]["CACHE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.Utilities.WBS_Column_SummaryShow.FORECAST_FINISH_DATE_SUMMARY_SHOW)
                                {
                                    if (arConfigValue[iIndex] == "Yes")
                                        iForecastFinishDate = 1;
                                    else
                                        iForecastFinishDate = 0;
                                }
                            }
                        }
                        else
                        {
                            // With no stored rows, only the three percentage flags and the
                            // contribution flag are forced to 1. The date flags keep their earlier
                            // values.
                            iEarnedPercentage = 1;
                            iPlannedPercentage = 1;
                            iForecastPercentage = 1;
                            iCTP = 1;
                        }
                    }
                    else
                    {
                        // A failed lookup uses the same defaults as an empty result: only the
                        // percentage and contribution flags are forced on.
                        iEarnedPercentage = 1;
                        iPlannedPercentage = 1;
                        iForecastPercentage = 1;
                        iCTP = 1;
                    }
                }
                #endregion
                #region Calculate
                // A row whose summary field value is null is skipped entirely. None of its weight,
                // percentages or dates are counted.
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate)
                {
                    if (e.FieldValue == null)
                        return;
                    // If a GetValue call returns null, ToString throws and this inner catch skips
                    // the rest of the block, including any dates not yet read. The accumulation
                    // below still runs with the values already assigned, some of which may come
                    // from an earlier row. DateTime.Parse follows the current culture, and text it
                    // cannot read also lands in this catch.
                    try
                    {
                        // iCalcProgressBasedOn selects the weight column: 1 uses CUST_WEIGHTAGE
                        // and 0 uses CONTRIBUTION_TO_PROJECT. With any other value, sBudjeDuration
                        // keeps the text set for a previous row.
                        if (iCalcProgressBasedOn == 1)
                            sBudjeDuration = e.GetValue("CUST_WEIGHTAGE").ToString();
                        if (iCalcProgressBasedOn == 0)
                            sBudjeDuration = e.GetValue("CONTRIBUTION_TO_PROJECT").ToString();
                        // The percentages are kept as text here and parsed only in Finalize.
                        sActualPer = e.GetValue("PERCENT_COMPLETED").ToString();
                        sScheduPer = e.GetValue("PLANNED_PERCENT").ToString();
                        sEarlyPer = e.GetValue("EARLY_PERCENT").ToString();
                        sLatePer = e.GetValue("LATE_PERCENT").ToString();
                        sForecastPer = e.GetValue("FORECAST_PERCENT").ToString();
                        // int.TryParse sets its out value to 0 when the text is not an integer. So
                        // a blank TASK_LEVEL counts as level 0 and passes the level check below.
                        int.TryParse(e.GetValue("TASK_LEVEL").ToString(), out iLevel);
                        int.TryParse(e.GetValue("PLANNING_MODE").ToString(), out iPlanningMode);
                        int.TryParse(e.GetValue("IS_SUMMARY").ToString(), out iIsSummary);

                        sContributionTowards = e.GetValue("CONTRIBUTION_TOWARDS").ToString();
                        // One temporary is reused for every date column and reset between columns,
                        // so a value from one column never compares against another.
                        DateTime? dtTempDate = default(DateTime?);
                        #region Date Calculate
                        //Calculate Planned Start Date

                        if (!string.IsNullOrEmpty(e.GetValue("PLAN_START_DATE").ToString()))
                        {
                            // The first non-empty date seeds the minimum. Comparing it against
                            // itself on the next step then changes nothing.
                            if (!dtPlannedStartDate.HasValue)
                                dtPlannedStartDate = DateTime.Parse(e.GetValue("PLAN_START_DATE").ToString());

                            dtTempDate = DateTime.Parse(e.GetValue("PLAN_START_DATE").ToString());

                            // Start dates keep the earliest value seen. For example, planned
                            // starts on day 5, then day 3, then day 7 leave day 3.
                            if (dtPlannedStartDate > dtTempDate)
                            {
                                dtPlannedStartDate = dtTempDate;
                            }
                        }
                        dtTempDate = default(DateTime?);
                        //Calculate Planned Finish Date
                        if (!string.IsNullOrEmpty(e.GetValue("PLAN_FINISH_DATE").ToString()))
                        {
                            if (!dtPlannedFinishDate.HasValue)
                                dtPlannedFinishDate = DateTime.Parse(e.GetValue("PLAN_FINISH_DATE").ToString());

                            dtTempDate = DateTime.Parse(e.GetValue("PLAN_FINISH_DATE").ToString());
                            // Finish dates keep the latest value seen. For example, finishes on
                            // day 10, then day 12, then day 8 leave day 12.
                            if (dtPlannedFinishDate < dtTempDate)
                            {
                                dtPlannedFinishDate = dtTempDate;
                            }
                        }
                        dtTempDate = default(DateTime?);
                        //Compute forecast Start Date
                        if (!string.IsNullOrEmpty(e.GetValue("FORECAST_START_DATE").ToString()))
                        {
                            if (!dtForecastStartDate.HasValue)
                                dtForecastStartDate = DateTime.Parse(e.GetValue("FORECAST_START_DATE").ToString());

                            dtTempDate = DateTime.Parse(e.GetValue("FORECAST_START_DATE").ToString());
                            // Forecast start follows the same earliest-wins rule.
                            if (dtForecastStartDate > dtTempDate)
                            {
                                dtForecastStartDate = dtTempDate;
                            }
                        }
                        dtTempDate = default(DateTime?);
                        //Calculate Forecast Finish Date
                        if (!string.IsNullOrEmpty(e.GetValue("FORECAST_FINISH_DATE").ToString()))
                        {
                            if (!dtForecastFinishDate.HasValue)
                                dtForecastFinishDate = DateTime.Parse(e.GetValue("FORECAST_FINISH_DATE").ToString());

                            dtTempDate = DateTime.Parse(e.GetValue("FORECAST_FINISH_DATE").ToString());
                            // Forecast finish keeps the latest value.
                            if (dtForecastFinishDate < dtTempDate)
                            {
                                dtForecastFinishDate = dtTempDate;
                            }
                        }
                        dtTempDate = default(DateTime?);
                        //Calculate Actual Start Date
                        if (!string.IsNullOrEmpty(e.GetValue("ACT_START_DATE").ToString()))
                        {
                            if (!dtActualStartDate.HasValue)
                                dtActualStartDate = DateTime.Parse(e.GetValue("ACT_START_DATE").ToString());

                            dtTempDate = DateTime.Parse(e.GetValue("ACT_START_DATE").ToString());
                            // Actual start keeps the earliest value.
                            if (dtActualStartDate > dtTempDate)
                            {
                                dtActualStartDate = dtTempDate;
                            }
                        }
                        dtTempDate = default(DateTime?);
                        //Calculate Actual Finsh Date
                        if (!string.IsNullOrEmpty(e.GetValue("ACT_FINISH_DATE").ToString()))
                        {
                            if (!dtActualFinishDate.HasValue)
                                dtActualFinishDate = DateTime.Parse(e.GetValue("ACT_FINISH_DATE").ToString());
                            dtTempDate = DateTime.Parse(e.GetValue("ACT_FINISH_DATE").ToString());
                            // Actual finish keeps the latest value.
                            if (dtActualFinishDate < dtTempDate)
                            {
                                dtActualFinishDate = dtTempDate;
                            }
                        }

                        dtTempDate = default(DateTime?);
                        //Calculate EarlyStartate
                        if (!string.IsNullOrEmpty(e.GetValue("EARLY_START_DATE").ToString()))
                        {
                            if (!dtEarlyStartDate.HasValue)
                                dtEarlyStartDate = DateTime.Parse(e.GetValue("EARLY_START_DATE").ToString());
                            dtTempDate = DateTime.Parse(e.GetValue("EARLY_START_DATE").ToString());
                            // Early start keeps the earliest value.
                            if (dtEarlyStartDate > dtTempDate)
                            {
                                dtEarlyStartDate = dtTempDate;
                            }
                        }
                        dtTempDate = default(DateTime?);
                        //Calculate EarlyFinsh Date
                        if (!string.IsNullOrEmpty(e.GetValue("EARLY_FINISH_DATE").ToString()))
                        {
                            if (!dtEarlyFinishDate.HasValue)
                                dtEarlyFinishDate = DateTime.Parse(e.GetValue("EARLY_FINISH_DATE").ToString());
                            dtTempDate = DateTime.Parse(e.GetValue("EARLY_FINISH_DATE").ToString());
                            // Early finish keeps the latest value.
                            if (dtEarlyFinishDate < dtTempDate)
                            {
                                dtEarlyFinishDate = dtTempDate;
                            }
                        }

                        dtTempDate = default(DateTime?);
                        //Calculate LateStartate
                        if (!string.IsNullOrEmpty(e.GetValue("LATE_START_DATE").ToString()))
                        {
                            if (!dtLateStartDate.HasValue)
                                dtLateStartDate = DateTime.Parse(e.GetValue("LATE_START_DATE").ToString());
                            dtTempDate = DateTime.Parse(e.GetValue("LATE_START_DATE").ToString());
                            // Late start keeps the earliest value.
                            if (dtLateStartDate > dtTempDate)
                            {
                                dtLateStartDate = dtTempDate;
                            }
                        }

                        dtTempDate = default(DateTime?);
                        //Calculate Latefinish Date
                        if (!string.IsNullOrEmpty(e.GetValue("LATE_FINISH_DATE").ToString()))
                        {
                            if (!dtLateFinishDate.HasValue)
                                dtLateFinishDate = DateTime.Parse(e.GetValue("LATE_FINISH_DATE").ToString());
                            dtTempDate = DateTime.Parse(e.GetValue("LATE_FINISH_DATE").ToString());
                            // Late finish keeps the latest value.
                            if (dtLateFinishDate < dtTempDate)
                            {
                                dtLateFinishDate = dtTempDate;
                            }
                        }
                        dtTempDate = default(DateTime?);
                        #endregion


                    }
                    catch (Exception exdate)
                    {

                    }
                    // Weights and percentages are collected only for top-level rows (TASK_LEVEL
                    // 0), or for every row when progress is based on CONTRIBUTION_TO_PROJECT. A
                    // row whose weight does not parse, or is zero or negative, adds nothing to
                    // either side.
                    if (iLevel == 0 || iCalcProgressBasedOn == 0)
                    {

                        if (decimal.TryParse(sBudjeDuration.ToString(), out dBudDur) && dBudDur > 0)
                        {
                            // Actual side: the row counts unless CONTRIBUTION_TOWARDS is the PLAN
                            // value, and only when IS_SUMMARY is 0. The comparison is between
                            // strings, so CONTRIBUTION_TOWARDS must hold the enum's integer as
                            // text.
                            if (sContributionTowards != ((int)Shared.NucleusEnumerators.Utilities.CONTRIBUTION_TOWARDS.PLAN).ToString() && iIsSummary == 0) // If Contribution towards is Schedule Vary dont cosider it for actual
                            {
                                arBudDurAct.Add(sBudjeDuration);
                                arActualPer.Add(sActualPer);
                                //Calculate Cum.
                                dTotalBudDurAct = dTotalBudDurAct + dBudDur;
                            }
                            // Plan side: the row counts unless CONTRIBUTION_TOWARDS is the ACTUAL
                            // value, and only when it is not a summary task or planning mode is 1.
                            // A row can qualify for both the actual side and the plan side.
                            if (sContributionTowards != ((int)Shared.NucleusEnumerators.Utilities.CONTRIBUTION_TOWARDS.ACTUAL).ToString() && (iIsSummary == 0 || iPlanningMode == 1))//If Mode = Hammock Consider summary tasks
                            {
                                // Without package-based progress, PROGRESS_TOWARDS must also equal
                                // the ProgressTowards.Plan member name or "Plan & Actual" after
                                // trimming. With package-based progress, this filter does not
                                // apply.
                                if (iPackageBasedProgress == 0)
                                {
                                    if (e.GetValue("PROGRESS_TOWARDS").ToString().Trim().Equals(Shared.NucleusEnumerators.Utilities.ProgressTowards.Plan.ToString()) || e.GetValue("PROGRESS_TOWARDS").ToString().Trim().Equals("Plan & Actual"))
                                    {
                                        // dTotalBudDur is the denominator for every plan-side
                                        // percentage in Finalize.
                                        dTotalBudDur = dTotalBudDur + dBudDur;

                                        arBudDurPlan.Add(sBudjeDuration);
                                        arScheduPer.Add(sScheduPer);
                                        arEarlyPer.Add(sEarlyPer);
                                        arLatePer.Add(sLatePer);
                                        arForecastPer.Add(sForecastPer);
                                    }
                                }
                                else
                                {
                                    // The package-based branch adds the same five values as the
                                    // filtered branch, so the parallel lists stay the same length.
                                    dTotalBudDur = dTotalBudDur + dBudDur;
                                    //Add To array list
                                    arBudDurPlan.Add(sBudjeDuration);
                                    arScheduPer.Add(sScheduPer);
                                    arForecastPer.Add(sForecastPer);
                                    arEarlyPer.Add(sEarlyPer);
                                    arLatePer.Add(sLatePer);

                                }
                            }
                        }

                    }

                }
                #endregion
                #region CustomSummaryProcess.Finalize
                // Finalize reads only the accumulated fields. It relies on Start having reset them
                // and on Calculate having filled them for this group.
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    // Only group summaries get the built text. A total summary receives the fixed
                    // value at the end.
                    if (e.IsGroupSummary)
                    {

                        // Earned % is a weighted average: each row's actual percent times its
                        // share of the total weight. For example, weights 2 and 6 with 50% and
                        // 100% give 50×2/8 + 100×6/8 = 12.5 + 75 = 87.5. With package-based
                        // progress, the denominator is the plan-side total dTotalBudDur instead.
                        if (arBudDurAct.Count > 0)
                        {
                            dWeightage = 0;
                            for (int iIndex = 0; iIndex < arBudDurAct.Count; iIndex++)
                            {
                                decimal.TryParse(arBudDurAct[iIndex].ToString(), out dBudDur);
                                decimal.TryParse(arActualPer[iIndex].ToString(), out dActualPer);
                                // Decimal division by a zero total throws DivideByZeroException,
                                // and this catch skips that row's term. That can happen when
                                // package-based progress divides by dTotalBudDur and no row met
                                // the plan-side conditions.
                                try
                                {
                                    if (iPackageBasedProgress == 0)
                                        dCumActualPer = dCumActualPer + (dActualPer * (dBudDur / dTotalBudDurAct));
                                    else
                                        dCumActualPer = dCumActualPer + (dActualPer * (dBudDur / dTotalBudDur));

                                    //Weightage
                                    dWeightage = dWeightage + dBudDur;
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            dWeightage = 0.000M;
                        }
                        // Planned, forecast, early and late percents are weighted the same way
                        // against dTotalBudDur. dWeightage restarts here and sums the plan-side
                        // weights, and that is the value shown as the contribution.
                        if (arBudDurPlan.Count > 0)
                        {
                            dWeightage = 0;
                            for (int i = 0; i < arBudDurPlan.Count; i++)
                            {

                                decimal.TryParse(arBudDurPlan[i].ToString(), out dBudDur);
                                decimal.TryParse(arScheduPer[i].ToString(), out dScheduPer);
                                decimal.TryParse(arForecastPer[i].ToString(), out dForecastPer);
                                decimal.TryParse(arEarlyPer[i].ToString(), out dEarlyPer);
                                decimal.TryParse(arLatePer[i].ToString(), out dLatePer);
                                try
                                {
                                    // For example, plan weights 4 and 4 with planned 20% and 60%
                                    // give 20×0.5 + 60×0.5 = 40.
                                    dCumScdPer = dCumScdPer + (dScheduPer * (dBudDur / dTotalBudDur));
                                    dCumForecastPer = dCumForecastPer + (dForecastPer * (dBudDur / dTotalBudDur));
                                    dCumEarlyPer = dCumEarlyPer + (dEarlyPer * (dBudDur / dTotalBudDur));
                                    dCumLatePer = dCumLatePer + (dLatePer * (dBudDur / dTotalBudDur));
                                    //Weightage
                                    dWeightage = dWeightage + dBudDur;
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            dWeightage = 0.000M;

                        }
                        // Values are rounded to iDecimalPercentageValue places with banker's
                        // rounding. With 2 places, 12.345 becomes 12.34 and 12.355 becomes 12.36.
                        dCumActualPer = Math.Round(dCumActualPer, iDecimalPercentageValue, MidpointRounding.ToEven);
                        dCumScdPer = Math.Round(dCumScdPer, iDecimalPercentageValue, MidpointRounding.ToEven);
                        dCumForecastPer = Math.Round(dCumForecastPer, iDecimalPercentageValue, MidpointRounding.ToEven);
                        dCumEarlyPer = Math.Round(dCumEarlyPer, iDecimalPercentageValue, MidpointRounding.ToEven);
                        dCumLatePer = Math.Round(dCumLatePer, iDecimalPercentageValue, MidpointRounding.ToEven);
                        dWeightage = Math.Round(dWeightage, iDecimalPercentageValue, MidpointRounding.ToEven);
                        #region Show Date Based on Settings
                        // Parts are appended in this fixed order, whatever order the cache rows
                        // came in. Each enabled flag adds its label and value, and a date never
                        // seen in the group prints as an empty value.
                        string sTempValue = string.Empty;
                        if (iPlannedPercentage == 1) sTempValue = sTempValue + " Planned % = " + dCumScdPer + ", ";
                        if (iForecastPercentage == 1) sTempValue = sTempValue + " Forecasted % = " + dCumForecastPer + ", ";
                        if (iEarnedPercentage == 1) sTempValue = sTempValue + " Earned % = " + dCumActualPer + ", ";
                        // The contribution is the rounded plan-side weight sum with a percent sign
                        // appended.
                        if (iCTP == 1) sTempValue = sTempValue + " Progress Contribution to Project = " + dWeightage + "% ,";
                        if (iEarlyPercentage == 1) sTempValue = sTempValue + " Early % = " + dCumEarlyPer + ", ";
                        if (iLatePercentage == 1) sTempValue = sTempValue + " Late % = " + dCumLatePer + ", ";
                        if (iPlannedStartDate == 1) sTempValue = sTempValue + " Planned Start = " + (dtPlannedStartDate != null ? dtPlannedStartDate.Value.ToShortDateString() : "") + ",";
                        if (iPlannedFinishDate == 1) sTempValue = sTempValue + " Planned Finish = " + (dtPlannedFinishDate != null ? dtPlannedFinishDate.Value.ToShortDateString() : "") + ", ";
                        if (iForecastStartDate == 1) sTempValue = sTempValue + " Forecast Start =" + (dtForecastStartDate != null ? dtForecastStartDate.Value.ToShortDateString() : "") + ", ";
                        if (iForecastFinishDate == 1) sTempValue = sTempValue + " Forecast Finish =" + (dtForecastFinishDate != null ? dtForecastFinishDate.Value.ToShortDateString() : "") + ", ";
                        if (iActualStartDate == 1) sTempValue = sTempValue + " Actual Start = " + (dtActualStartDate != null ? dtActualStartDate.Value.ToShortDateString() : "") + ", ";
                        if (iActualFinishDate == 1) sTempValue = sTempValue + " Actual Finish = " + (dtActualFinishDate != null ? dtActualFinishDate.Value.ToShortDateString() : "") + "";
                        if (iEarlyStartDate == 1) sTempValue = sTempValue + " Early Start =" + (dtEarlyStartDate != null ? dtEarlyStartDate.Value.ToShortDateString() : "") + ", ";
                        if (iEarlyFinishDate == 1) sTempValue = sTempValue + " Early Finish =" + (dtEarlyFinishDate != null ? dtEarlyFinishDate.Value.ToShortDateString() : "") + ", ";
                        if (iLateStartDate == 1) sTempValue = sTempValue + " Late Start =" + (dtLateStartDate != null ? dtLateStartDate.Value.ToShortDateString() : "") + ", ";
                        if (iLateFinishDate == 1) sTempValue = sTempValue + " Late Finish =" + (dtLateFinishDate != null ? dtLateFinishDate.Value.ToShortDateString() : "") + ", ";
                        // The summary value is set to a string, which the grid shows as the group
                        // summary text.
                        e.TotalValue = sTempValue;
                        #endregion

                    }
                    if (e.IsTotalSummary)
                        e.TotalValue = 111;
                }
                #endregion
            }
            catch (System.Exception Ex)
            {

                // Exceptions from any phase are logged under the WBS module name. No message box
                // is shown, so the summary is simply left without new text.
                try { this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvTasks_CustomSummaryCalculate", this.Name, "WBS"); }
                catch (Exception rlEx) { ;}
            }
        }

        /// <summary>
        /// Looks up WBS_OBJECTS rows for the task with object_type 0 and Link_type 0. It returns 1
        /// when at least one row exists, and -1 when the query succeeds but returns no rows, or
        /// when any exception occurs. A GetData result of -1, or a dataset with no tables, falls
        /// through to return 1. sErr receives GetData's error text.
        /// </summary>
        private int CheckLinkedDocs(int iTasksID, ref string sErr)
        {
            DataSet dsTasks = new DataSet();
            string[] sSQLString = new string[1];
            int iNoOfRecords = -1;
            sSQLString[0] = "*,select OBJECT_ID  from WBS_OBJECTS where Task_id = "
                + iTasksID + " and object_type = 0 and  Link_type = 0";
            try
            {
                iNoOfRecords = oTools.GetData(oTools.Native, sSQLString, ref dsTasks, ref sErr);
                if (iNoOfRecords != -1)
                {
                    if (dsTasks.Tables.Count > 0)
                    {
                        if (dsTasks.Tables[0].Rows.Count > 0)
                            return 1;
                        else
                            return -1;
                    }
                }
                return 1;
            }
            catch { return -1; }
            finally
            {
                // The dataset is disposed on every path, including the early returns and the
                // exception path.
                if (dsTasks != null)
                {
                    dsTasks.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs ValidateAndUpdateAppStatus. Any exception is shown in a message box and logged with
        /// an empty method name, and a failing log call is ignored.
        /// </summary>
        private void tsmUpdateAppStatus_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndUpdateAppStatus();
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WorkbreakDown");
                }
                catch (Exception innerEx)
                {
                }
            }
        }

        /// <summary>
        /// When a tree node collapses, removes that node's TASK_ID from lstExpTaskId if the list
        /// contains it. Errors are only logged.
        /// </summary>
        private void xtlTasks_AfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            try
            {
                int iTaskId = 0;
                // TryParse yields 0 for non-numeric text, but Convert.ToInt32 on the next line
                // throws for the same text, which sends control to the catch before anything is
                // removed.
                int.TryParse(e.Node.GetValue("TASK_ID").ToString(), out iTaskId);

                // The Contains check converts the same TASK_ID value again, so the id that is
                // tested and the id that is removed are always the same number.
                if (e.Node != null && lstExpTaskId.Contains(Convert.ToInt32(e.Node.GetValue("TASK_ID").ToString())))
                    lstExpTaskId.Remove(iTaskId);
            }
            catch (System.Exception Ex)
            {
                try { this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WBS"); }
                catch (Exception rlEx) { ;}
            }
        }
    }
}
