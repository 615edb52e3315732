/*
 * Turns the task form's rule grid data into the rule tables of a schema DataSet, and handles the
 * related-item and fast-track-revise commands. ManageTaskRules reads two rule tables. oDsRuleLocal
 * holds the values shown in the grid. oDsRules holds the stored rules and carries a ROW_STATUS
 * flag of 'A', 'U' or 'D'. In update mode the method first compares the two tables to set 'U'
 * flags, and only then copies the 'D', 'U' and 'A' rows into the remove, update and create input
 * tables, so that order must be kept. The event handlers share the form's task id, operation mode
 * and permission fields. The revise handler reloads the details and then calls
 * UpdateDatesAfterRevise to re-read the actual dates and revision number from WBS_DETAILS.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Web.Services.Protocols;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.ViewInfo;

using Services;
using Shared;
using WBizLogics;
using WMsg;
using WSecurity;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        #region "Collects and returns Rule Set Data from active grid. For Nucleus"
        /// <summary>
        /// Fills the INPUT_MAIN, INPUT_RULE_CREATE, INPUT_RULE_UPDATE, INPUT_RULE_REMOVE and
        /// INPUT_RULE_SET_REMOVE tables of roDsSchema_Nucleus, which must already exist there. A
        /// missing table makes Tables[name] null, and the resulting exception is only shown in a
        /// message box. The method then returns normally, so the caller goes on with whatever rows
        /// were added before the failure. The method also changes oDsRules: it sets ROW_STATUS
        /// values, stamps actual finish dates and calls AcceptChanges.
        /// </summary>
        private void ManageTaskRules(frmTaskDetails.OperationMode eOperationMode, ref DataSet roDsSchema_Nucleus)
        {
            DataRow[] oDrTaskRules = null;
            DataRow[] oDrPVTaskRules = null;
            DataRow dr = null;
            Int32 iRow = 0;
            Int32 iProcId = 0;
            decimal decCompPer = 0;
            decimal decPlannedValue = 0;
            decimal decForecastedValue = 0;
            Int32 iRuleId = 0;
            Int32 iSlNo = 0;
            try
            {
                // Runs before the mode check, so with no rule rows nothing is written at all. That
                // includes INPUT_MAIN and the multiple-update path.
                if (oDsRules == null || oDsRules.Tables.Count == 0 || oDsRules.Tables[0].Rows.Count == 0)
                    return;

                if (eOperationMode == OperationMode.Add)
                {
                    // In Add mode only rows flagged 'A' are copied. Rows flagged 'U' or 'D' are
                    // ignored because a new task has nothing stored to change.
                    oDrTaskRules = oDsRules.Tables[0].Select("ROW_STATUS = 'A'");
                    if (oDrTaskRules != null && oDrTaskRules.Length != 0)
                    {
                        // added
                        iProcId = 1;
                        for (iRow = 0; iRow < oDrTaskRules.Length; iRow++)
                        {
                            dr = roDsSchema_Nucleus.Tables["INPUT_RULE_CREATE"].NewRow();

                            // Every created row gets the constant PROCESS_ID 1. The iProcId
                            // counter advanced below is not written into these rows.
                            dr["PROCESS_ID"] = 1;
                            dr["RULE_ID"] = oDrTaskRules[iRow]["RULE_ID"];
                            dr["SL_NO"] = oDrTaskRules[iRow]["SL_NO"];
                            dr["RULE_TYPE"] = oDrTaskRules[iRow]["RULE_TYPE"];
                            dr["RULE_DESCRIPTION"] = oDrTaskRules[iRow]["RULE_DESCRIPTION"];
                            dr["COMPLETION_PERCENTAGE"] = oDrTaskRules[iRow]["COMPLETION_PERCENTAGE"];
                            // CUST_PLANNED_VALUE is copied only when both the source and target
                            // tables have that column, so a schema without it does not throw here.
                            if (oDrTaskRules[iRow].Table.Columns.Contains("CUST_PLANNED_VALUE") && dr.Table.Columns.Contains("CUST_PLANNED_VALUE"))
                                dr["CUST_PLANNED_VALUE"] = oDrTaskRules[iRow]["CUST_PLANNED_VALUE"];
                            dr["FORECAST_FINISH_DATE"] = oDrTaskRules[iRow]["FORECAST_FINISH_DATE"];
                            dr["PLAN_FINISH_DATE"] = oDrTaskRules[iRow]["PLAN_FINISH_DATE"];
                            dr["EARLY_FINISH_DATE"] = oDrTaskRules[iRow]["EARLY_FINISH_DATE"];
                            dr["LATE_FINISH_DATE"] = oDrTaskRules[iRow]["LATE_FINISH_DATE"];
                            dr["ACT_FINISH_DATE"] = oDrTaskRules[iRow]["ACT_FINISH_DATE"];
                            dr["REMARKS"] = oDrTaskRules[iRow]["REMARKS"];

                            iProcId = iProcId + 1;
                            roDsSchema_Nucleus.Tables["INPUT_RULE_CREATE"].Rows.Add(dr);
                        }
                    }
                }

                else if (eOperationMode == OperationMode.Update)
                {
                    // In multiple update, INPUT_MAIN receives one row per task in oDtTaskForMU
                    // with PROCESS_ID counting from 1. For example, three tasks give PROCESS_ID 1,
                    // 2 and 3.
                    if (bMultiple_Update)
                    {
                        // INPUT_MAIN is filled only while it is empty, so a caller that already
                        // added the task rows does not get duplicates.
                        if (roDsSchema_Nucleus.Tables["INPUT_MAIN"].Rows.Count == 0)
                        {
                            if (oDtTaskForMU != null && oDtTaskForMU.Rows.Count > 0)
                            {
                                iProcId = 1;
                                for (iRow = 0; iRow < oDtTaskForMU.Rows.Count; iRow++)
                                {
                                    dr = roDsSchema_Nucleus.Tables["INPUT_MAIN"].NewRow();
                                    dr["PROCESS_ID"] = iProcId;
                                    // The value goes through ToString before Convert.ToInt32, so a
                                    // DBNull TASK_ID becomes an empty string. That raises a
                                    // FormatException, which the outer catch reports.
                                    dr["TASK_ID"] = Convert.ToInt32(oDtTaskForMU.Rows[iRow]["TASK_ID"].ToString());
                                    roDsSchema_Nucleus.Tables["INPUT_MAIN"].Rows.Add(dr);
                                    iProcId = iProcId + 1;
                                }
                            }
                        }
                        // Rule-set data is collected only when cmbRuleSet has an entry past index
                        // 0 selected and rules exist. PostEditor first commits any value still
                        // being edited in an xtlRuleSet cell, so the last keystroke is included.
                        if (cmbRuleSet.SelectedIndex > 0 && (oDsRules != null && oDsRules.Tables.Count != 0 && oDsRules.Tables[0].Rows.Count != 0))
                        {
                            xtlRuleSet.PostEditor();
                            CollectRuleSetforNuclues(ref roDsSchema_Nucleus);
                        }
                    }
                    else
                    {
                        //TASK_ID
                        if (roDsSchema_Nucleus.Tables["INPUT_MAIN"].Rows.Count == 0)
                        {
                            // A single-task update uses one INPUT_MAIN row with PROCESS_ID 1 and
                            // the form's iTask_ID.
                            dr = roDsSchema_Nucleus.Tables["INPUT_MAIN"].NewRow();
                            dr["PROCESS_ID"] = 1;
                            dr["TASK_ID"] = iTask_ID;
                            roDsSchema_Nucleus.Tables["INPUT_MAIN"].Rows.Add(dr);
                        }
                        // Commits the open tree-list editor before oDsRuleLocal is read, so a
                        // value still in the editor is part of the comparison below.
                        xtlRuleSet.PostEditor();
                        //for rules 
                        if (oDsRuleLocal != null && oDsRuleLocal.Tables.Count > 0 && oDsRuleLocal.Tables[0].Rows.Count > 0)
                        {
                            DateTime dtActual, dtPlan, dtForecast;
                            int iTempPerCom = -1;
                            // Int32.TryParse sets its output to 0 on failure, so a blank or
                            // non-numeric percent ends as 0, not -1, and the stamping block below
                            // is skipped.
                            Int32.TryParse(GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sErr), out iTempPerCom);
                            #region "find actual finish date for current rule"

                            //we have to update the actual finish date when we finish the task..but for forest route tracks 
                            //it has happened that the rule is finished but the 100% Rule's actual finish date has not been updated..
                            //so we have to make sure that whatever actual finish data we put in those rules , it needs to match
                            //with the 100% rule's actual finish date ..so that the Delay (Days) is calculated correctly
                            if (iTaskStatus == 0 && iTempPerCom > 0)
                            {
                                // Runs only when iTaskStatus is 0 and the task's percent complete
                                // is above zero. Any exception inside is logged and swallowed, so
                                // a stamping failure never stops the rule collection that follows.
                                try
                                {
                                    // Find completed rules 
                                    DataRow[] oDrFoundRules = null;
                                    DataRow[] oDrRowIsNull = null;
                                    DataSet dsDataSet = new DataSet();

                                    if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                                    {
                                        // Picks the rules whose COMPLETION_PERCENTAGE equals the
                                        // task's percent. For example, a task at 50 uses the
                                        // filter "COMPLETION_PERCENTAGE =50".
                                        oDrFoundRules = oDsRules.Tables[0].Select("COMPLETION_PERCENTAGE =" + iTempPerCom + string.Empty);
                                        if (oDrFoundRules != null && oDrFoundRules.Length != 0)
                                        {
                                            // Merge copies the matched rows into a separate
                                            // DataSet, so the null check runs on that copy and
                                            // leaves oDsRules unchanged.
                                            dsDataSet.Merge(oDrFoundRules);
                                            oDrRowIsNull = dsDataSet.Tables[0].Select("ACT_FINISH_DATE IS NULL");
                                            // A date is stamped only when every matched rule lacks
                                            // an actual finish date. If two rules sit at 50 and
                                            // one already has a date, the counts 1 and 2 differ
                                            // and nothing is written.
                                            if (oDrRowIsNull != null && oDrRowIsNull.Length != 0 && oDrRowIsNull.Length == oDrFoundRules.Length)
                                            {
                                                Int32 iCount = 0;
                                                Int32 iRuleType = 0;

                                                String sCurrDate = string.Empty;

                                                // The current date comes from oTools.GetDate. It is
                                                // reformatted with an en-US month abbreviation and
                                                // no seconds, then parsed back with the same
                                                // culture, so the stamped value is truncated to the
                                                // minute.
                                                oTools.GetDate(ref sCurrDate, ref sErr);
                                                sCurrDate = Convert.ToDateTime(sCurrDate.ToString()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                                                // Only the first matched rule with RULE_TYPE 1
                                                // receives the date; the break stops the loop there.
                                                // If no matched rule has that type, nothing is
                                                // stamped.
                                                for (iCount = 0; iCount < oDrFoundRules.Length; iCount++)
                                                {
                                                    Int32.TryParse(oDrFoundRules[iCount]["RULE_TYPE"].ToString(), out iRuleType);
                                                    if (iRuleType == 1)
                                                    {
                                                        oDrFoundRules[iCount]["ACT_FINISH_DATE"] = Convert.ToDateTime(sCurrDate.ToString(), CultureInfo.CreateSpecificCulture("en-US"));
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // AcceptChanges clears the DataRow change tracking of
                                        // oDsRules. Pending work is carried only by the ROW_STATUS
                                        // column, not by RowState.
                                        oDsRules.AcceptChanges();
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    try
                                    {
                                        // Logging is wrapped in its own try so a failure while
                                        // writing the log cannot escape this block.
                                        oTools.ErrorLog(Ex.ToString(), Ex.Message, "Rule Updaton", this.Name, "WBS");
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            #endregion
                            string sActFinDateFilter = string.Empty;
                            string sPlnFinDateFilter = string.Empty;
                            string sFrcFinDateFilter = string.Empty;
                            string sRemarks = string.Empty;
                            string strScheduleCode = string.Empty;
                            string sCustPlannedValue = string.Empty;
                            // Each grid rule is matched to the stored row with the same RULE_ID,
                            // and the stored row is flagged 'U' when any compared field differs.
                            // Rules flagged 'D' are excluded from every match.
                            for (iRow = 0; iRow < oDsRuleLocal.Tables[0].Rows.Count; iRow++)
                            {
                                // Values that fail TryParse become 0, so a blank percent, planned
                                // value or forecast value is compared as 0.
                                decimal.TryParse(oDsRuleLocal.Tables[0].Rows[iRow]["COMPLETION_PERCENTAGE"].ToString(), out decCompPer);
                                // Reading CUST_PLANNED_VALUE and FORECASTED_VALUE requires both
                                // columns in oDsRuleLocal. A missing column throws
                                // ArgumentException, which the outer catch reports.
                                decimal.TryParse(oDsRuleLocal.Tables[0].Rows[iRow]["CUST_PLANNED_VALUE"].ToString(), out decPlannedValue);
                                decimal.TryParse(oDsRuleLocal.Tables[0].Rows[iRow]["FORECASTED_VALUE"].ToString(), out decForecastedValue);
                                Int32.TryParse(oDsRuleLocal.Tables[0].Rows[iRow]["RULE_ID"].ToString(), out iRuleId);
                                if (oDsRuleLocal.Tables[0].Rows[iRow]["ACT_FINISH_DATE"].ToString().Length > 0)
                                {
                                    // Rewrites a non-empty actual finish date in the grid row into
                                    // a fixed "yyyy/MM/dd HH:mm:ss" en-US form before it is parsed
                                    // and compared.
                                    oDsRuleLocal.Tables[0].Rows[iRow]["ACT_FINISH_DATE"] = (Convert.ToDateTime(oDsRuleLocal.Tables[0].Rows[iRow]["ACT_FINISH_DATE"])).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en-US"));
                                }
                                // DateTime.TryParse uses the current culture. An empty or
                                // unparsable value yields DateTime.MinValue, but the filters below
                                // test the raw string length, not that value.
                                DateTime.TryParse(oDsRuleLocal.Tables[0].Rows[iRow]["ACT_FINISH_DATE"].ToString(), out dtActual);
                                DateTime.TryParse(oDsRuleLocal.Tables[0].Rows[iRow]["PLAN_FINISH_DATE"].ToString(), out dtPlan);
                                DateTime.TryParse(oDsRuleLocal.Tables[0].Rows[iRow]["FORECAST_FINISH_DATE"].ToString(), out dtForecast);
                                Int32.TryParse(oDsRuleLocal.Tables[0].Rows[iRow]["SL_NO"].ToString(), out iSlNo);
                                if (oDsRuleLocal.Tables[0].Columns.Contains("REMARKS"))
                                    sRemarks = oDsRuleLocal.Tables[0].Rows[iRow]["REMARKS"].ToString();
                                // When the grid has a date, the filter matches stored rows whose
                                // date, converted to a string, differs from dtActual's default
                                // string form. When the grid is empty, it matches stored rows that
                                // have any date; ISNULL turns a stored null into '' so that row
                                // does not match.
                                if (oDsRuleLocal.Tables[0].Rows[iRow]["ACT_FINISH_DATE"].ToString().Length > 0)
                                    sActFinDateFilter = "CONVERT(ISNULL(ACT_FINISH_DATE,''),'System.String') <> '" + dtActual + "'";
                                else
                                    sActFinDateFilter = "CONVERT(ISNULL(ACT_FINISH_DATE,''),'System.String') <> ''";

                                if (oDsRuleLocal.Tables[0].Rows[iRow]["PLAN_FINISH_DATE"].ToString().Length > 0)
                                    sPlnFinDateFilter = "CONVERT(ISNULL(PLAN_FINISH_DATE,''),'System.String') <> '" + dtPlan + "'";
                                else
                                    sPlnFinDateFilter = "CONVERT(ISNULL(PLAN_FINISH_DATE,''),'System.String') <> ''";

                                if (oDsRuleLocal.Tables[0].Rows[iRow]["FORECAST_FINISH_DATE"].ToString().Length > 0)
                                    sFrcFinDateFilter = "CONVERT(ISNULL(FORECAST_FINISH_DATE,''),'System.String') <> '" + dtForecast + "'";
                                else
                                    sFrcFinDateFilter = "CONVERT(ISNULL(FORECAST_FINISH_DATE,''),'System.String') <> ''";

                                // Called on every pass so that the ROW_STATUS writes of the
                                // previous rule are accepted before the next Select runs.
                                oDsRules.AcceptChanges();

                                // Find row for early and late finish dates
                                oDrTaskRules = null;
                                // The first check compares the text-like fields and the early and
                                // late finish dates as strings. Only the first matching stored
                                // row, index 0, is flagged.
                                oDrTaskRules = oDsRules.Tables[0].Select("RULE_ID=" + iRuleId + " AND ROW_STATUS <> 'D' ");
                                if (oDrTaskRules != null && oDrTaskRules.Length != 0)
                                {
                                    // Values are compared by their ToString forms. A date that is
                                    // equal but held in a different type or format on each side
                                    // therefore counts as a change.
                                    if (oDrTaskRules[0]["LATE_FINISH_DATE"].ToString() != oDsRuleLocal.Tables[0].Rows[iRow]["LATE_FINISH_DATE"].ToString() ||
                                        oDrTaskRules[0]["EARLY_FINISH_DATE"].ToString() != oDsRuleLocal.Tables[0].Rows[iRow]["EARLY_FINISH_DATE"].ToString() ||
                                        oDrTaskRules[0]["RULE_DESCRIPTION"].ToString() != oDsRuleLocal.Tables[0].Rows[iRow]["RULE_DESCRIPTION"].ToString() ||
                                        oDrTaskRules[0]["SCHEDULE_CODE"].ToString() != oDsRuleLocal.Tables[0].Rows[iRow]["SCHEDULE_CODE"].ToString() ||
                                        oDrTaskRules[0]["REMARKS"].ToString() != oDsRuleLocal.Tables[0].Rows[iRow]["REMARKS"].ToString()
                                        )
                                    {
                                        oDrTaskRules[0]["ROW_STATUS"] = "U";
                                    }
                                }


                                oDrTaskRules = null;
                                // The second check covers percent, the forecast, plan and actual
                                // dates, the forecast value and SL_NO. For example, for rule 7
                                // with a grid percent of 50 and SL_NO 2, the rule is flagged when
                                // its stored percent is not 50, its SL_NO is not 2, or any of
                                // those dates or the forecast value differs.
                                oDrTaskRules = oDsRules.Tables[0].Select("RULE_ID=" + iRuleId + " AND ROW_STATUS <> 'D' AND (COMPLETION_PERCENTAGE <> "
                                        + decCompPer + "OR " + sFrcFinDateFilter + " OR " + sPlnFinDateFilter + " OR FORECASTED_VALUE <> " + decForecastedValue + " OR " + sActFinDateFilter + " OR SL_NO <> " + iSlNo + ")");


                                if (oDrTaskRules != null && oDrTaskRules.Length != 0)
                                {
                                    oDrTaskRules[0]["ROW_STATUS"] = "U";

                                }
                                // Planned value is checked on its own. The filter excludes only
                                // 'D', so a new 'A' row whose planned value differs is switched to
                                // 'U' and then goes out through the update table, not the create
                                // table.
                                oDrPVTaskRules = oDsRules.Tables[0].Select("RULE_ID=" + iRuleId + " AND ROW_STATUS <> 'D' AND (CUST_PLANNED_VALUE <> "
                               + decPlannedValue + ")");
                                if (oDrPVTaskRules != null && oDrPVTaskRules.Length != 0)
                                {
                                    oDrPVTaskRules[0]["ROW_STATUS"] = "U";

                                }
                            }


                        }

                        // Every stored row flagged 'D' becomes an INPUT_RULE_REMOVE entry.
                        // Convert.ToInt32 of its string form fails on an empty RULE_ID.
                        oDrTaskRules = oDsRules.Tables[0].Select("ROW_STATUS = 'D'");
                        if (oDrTaskRules != null && oDrTaskRules.Length != 0)
                        {
                            // deleted
                            iProcId = 1;
                            for (iRow = 0; iRow < oDrTaskRules.Length; iRow++)
                            {
                                dr = roDsSchema_Nucleus.Tables["INPUT_RULE_REMOVE"].NewRow();

                                dr["PROCESS_ID"] = 1;
                                dr["RULE_ID"] = Convert.ToInt32(oDrTaskRules[iRow]["RULE_ID"].ToString());

                                iProcId = iProcId + 1;
                                roDsSchema_Nucleus.Tables["INPUT_RULE_REMOVE"].Rows.Add(dr);
                            }
                            // remove the rule set
                            DataRow[] oRelatedRow = null;
                            // If any deleted row has RULE_TYPE 0, the RULE_SET_ID of the first
                            // such row is queued for removal. At most one rule-set removal is
                            // produced per call.
                            oRelatedRow = oDsRules.Tables[0].Select("ROW_STATUS = 'D' AND RULE_TYPE = 0");
                            if (oRelatedRow != null && oRelatedRow.Length != 0)
                            {
                                dr = roDsSchema_Nucleus.Tables["INPUT_RULE_SET_REMOVE"].NewRow();
                                dr["PROCESS_ID"] = 1;
                                dr["RULE_SET_ID"] = Convert.ToInt32(oRelatedRow[0]["RULE_SET_ID"].ToString());
                                roDsSchema_Nucleus.Tables["INPUT_RULE_SET_REMOVE"].Rows.Add(dr);
                            }
                        }

                        // Rows flagged 'U' are copied to INPUT_RULE_UPDATE. Blank date, percent,
                        // planned value, remarks and schedule fields are sent as empty strings.
                        // Other blank fields are left at the new row's default.
                        oDrTaskRules = oDsRules.Tables[0].Select("ROW_STATUS = 'U'");
                        if (oDrTaskRules != null && oDrTaskRules.Length != 0)
                        {
                            // updated
                            iProcId = 1;
                            for (iRow = 0; iRow < oDrTaskRules.Length; iRow++)
                            {
                                dr = roDsSchema_Nucleus.Tables["INPUT_RULE_UPDATE"].NewRow();

                                dr["PROCESS_ID"] = 1;
                                if (oDrTaskRules[iRow]["RULE_ID"].ToString().Length > 0)
                                    dr["RULE_ID"] = oDrTaskRules[iRow]["RULE_ID"];
                                if (oDrTaskRules[iRow]["SL_NO"].ToString().Length > 0)
                                    dr["SL_NO"] = oDrTaskRules[iRow]["SL_NO"];
                                if (oDrTaskRules[iRow]["RULE_DESCRIPTION"].ToString().Length > 0)
                                    dr["RULE_DESCRIPTION"] = oDrTaskRules[iRow]["RULE_DESCRIPTION"];
                                if (oDrTaskRules[iRow]["COMPLETION_PERCENTAGE"].ToString().Length > 0)
                                    dr["COMPLETION_PERCENTAGE"] = oDrTaskRules[iRow]["COMPLETION_PERCENTAGE"];
                                else
                                    dr["COMPLETION_PERCENTAGE"] = string.Empty;
                                if (oDrTaskRules[iRow]["CUST_PLANNED_VALUE"].ToString().Length > 0)
                                    dr["CUST_PLANNED_VALUE"] = oDrTaskRules[iRow]["CUST_PLANNED_VALUE"];
                                else
                                    dr["CUST_PLANNED_VALUE"] = string.Empty;
                                if (oDrTaskRules[iRow]["FORECASTED_VALUE"].ToString().Length > 0)
                                    dr["FORECASTED_VALUE"] = oDrTaskRules[iRow]["FORECASTED_VALUE"].ToString();
                                // Dates are reformatted to "yyyy/MM/dd HH:mm" in en-US, so seconds
                                // are dropped from the update payload.
                                if (oDrTaskRules[iRow]["FORECAST_FINISH_DATE"].ToString().Length > 0)
                                    dr["FORECAST_FINISH_DATE"] = (Convert.ToDateTime(oDrTaskRules[iRow]["FORECAST_FINISH_DATE"])).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    dr["FORECAST_FINISH_DATE"] = string.Empty;
                                if (oDrTaskRules[iRow]["PLAN_FINISH_DATE"].ToString().Length > 0)
                                    dr["PLAN_FINISH_DATE"] = (Convert.ToDateTime(oDrTaskRules[iRow]["PLAN_FINISH_DATE"])).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    dr["PLAN_FINISH_DATE"] = string.Empty;
                                if (oDrTaskRules[iRow]["ACT_FINISH_DATE"].ToString().Length > 0)
                                    dr["ACT_FINISH_DATE"] = (Convert.ToDateTime(oDrTaskRules[iRow]["ACT_FINISH_DATE"])).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    dr["ACT_FINISH_DATE"] = string.Empty;
                                if (oDrTaskRules[iRow]["REMARKS"].ToString().Length > 0)
                                    dr["REMARKS"] = oDrTaskRules[iRow]["REMARKS"];
                                else
                                    dr["REMARKS"] = string.Empty;
                                if (oDrTaskRules[iRow]["EARLY_FINISH_DATE"].ToString().Length > 0)
                                    dr["EARLY_FINISH_DATE"] = (Convert.ToDateTime(oDrTaskRules[iRow]["EARLY_FINISH_DATE"])).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    dr["EARLY_FINISH_DATE"] = string.Empty;
                                if (oDrTaskRules[iRow]["LATE_FINISH_DATE"].ToString().Length > 0)
                                    dr["LATE_FINISH_DATE"] = (Convert.ToDateTime(oDrTaskRules[iRow]["LATE_FINISH_DATE"])).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    dr["LATE_FINISH_DATE"] = string.Empty;
                                if (oDrTaskRules[iRow]["RULE_TEXT"].ToString().Length > 0)
                                    dr["RULE_TEXT"] = oDrTaskRules[iRow]["RULE_TEXT"].ToString();
                                if (oDrTaskRules[iRow]["WF_TEAM_ID"].ToString().Length > 0)
                                    dr["WF_TEAM_ID"] = oDrTaskRules[iRow]["WF_TEAM_ID"].ToString();
                                if (oDrTaskRules[iRow]["STAGE_NAME"].ToString().Length > 0)
                                    dr["STAGE_NAME"] = oDrTaskRules[iRow]["STAGE_NAME"];
                                // The source column LCS_CODE is written to the target column
                                // STATUS_CODE, and USER_REV_NO_VALUE to USER_REV_NO; the names
                                // differ between the two tables.
                                if (oDrTaskRules[iRow]["LCS_CODE"].ToString().Length > 0)
                                    dr["STATUS_CODE"] = oDrTaskRules[iRow]["LCS_CODE"];
                                if (oDrTaskRules[iRow]["APP_STAT_CODE"].ToString().Length > 0)
                                    dr["APP_STAT_CODE"] = oDrTaskRules[iRow]["APP_STAT_CODE"];
                                if (oDrTaskRules[iRow]["INTR_STAT_CODE"].ToString().Length > 0)
                                    dr["INTR_STAT_CODE"] = oDrTaskRules[iRow]["INTR_STAT_CODE"];
                                if (oDrTaskRules[iRow]["USER_REV_NO_VALUE"].ToString().Length > 0)
                                    dr["USER_REV_NO"] = oDrTaskRules[iRow]["USER_REV_NO_VALUE"];// revision number for Stage card
                                if (oDrTaskRules[iRow]["RULE_TYPE"].ToString().Length > 0)
                                    dr["RULE_TYPE"] = oDrTaskRules[iRow]["RULE_TYPE"];
                                // SCHEDULE_CODE always receives a value in this branch, an empty
                                // string when the source is blank.
                                if (oDrTaskRules[iRow]["SCHEDULE_CODE"].ToString().Length > 0)
                                    dr["SCHEDULE_CODE"] = oDrTaskRules[iRow]["SCHEDULE_CODE"];
                                else if (oDrTaskRules[iRow]["SCHEDULE_CODE"].ToString().Length == 0)
                                    dr["SCHEDULE_CODE"] = string.Empty;

                                iProcId = iProcId + 1;
                                roDsSchema_Nucleus.Tables["INPUT_RULE_UPDATE"].Rows.Add(dr);
                            }
                        }

                        // Rows still flagged 'A' after the comparison pass are created. Unlike Add
                        // mode, CUST_PLANNED_VALUE and SCHEDULE_CODE are copied without a column
                        // check, so both columns must exist in source and target.
                        oDrTaskRules = oDsRules.Tables[0].Select("ROW_STATUS = 'A'");
                        if (oDrTaskRules != null && oDrTaskRules.Length != 0)
                        {
                            // added
                            iProcId = 1;
                            for (iRow = 0; iRow < oDrTaskRules.Length; iRow++)
                            {
                                dr = roDsSchema_Nucleus.Tables["INPUT_RULE_CREATE"].NewRow();

                                dr["PROCESS_ID"] = 1;
                                dr["RULE_ID"] = oDrTaskRules[iRow]["RULE_ID"];
                                dr["SL_NO"] = oDrTaskRules[iRow]["SL_NO"];
                                dr["RULE_TYPE"] = oDrTaskRules[iRow]["RULE_TYPE"];
                                dr["RULE_DESCRIPTION"] = oDrTaskRules[iRow]["RULE_DESCRIPTION"];
                                dr["COMPLETION_PERCENTAGE"] = oDrTaskRules[iRow]["COMPLETION_PERCENTAGE"];
                                dr["CUST_PLANNED_VALUE"] = oDrTaskRules[iRow]["CUST_PLANNED_VALUE"];
                                dr["FORECAST_FINISH_DATE"] = oDrTaskRules[iRow]["FORECAST_FINISH_DATE"];
                                dr["PLAN_FINISH_DATE"] = oDrTaskRules[iRow]["PLAN_FINISH_DATE"];
                                if (oDrTaskRules[iRow]["ACT_FINISH_DATE"].ToString().Length > 0)
                                    dr["ACT_FINISH_DATE"] = (Convert.ToDateTime(oDrTaskRules[iRow]["ACT_FINISH_DATE"])).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                // Early and late finish dates are reformatted to minutes in en-US
                                // only when present. A blank one is left at the new row's default.
                                if (oDrTaskRules[iRow]["EARLY_FINISH_DATE"].ToString().Length > 0)
                                    dr["EARLY_FINISH_DATE"] = (Convert.ToDateTime(oDrTaskRules[iRow]["EARLY_FINISH_DATE"])).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                if (oDrTaskRules[iRow]["LATE_FINISH_DATE"].ToString().Length > 0)
                                    dr["LATE_FINISH_DATE"] = (Convert.ToDateTime(oDrTaskRules[iRow]["LATE_FINISH_DATE"])).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                dr["ACT_FINISH_DATE"] = oDrTaskRules[iRow]["ACT_FINISH_DATE"];
                                dr["SCHEDULE_CODE"] = oDrTaskRules[iRow]["SCHEDULE_CODE"];

                                iProcId = iProcId + 1;
                                roDsSchema_Nucleus.Tables["INPUT_RULE_CREATE"].Rows.Add(dr);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown as a warning and not rethrown, so the caller cannot tell a
                // partial collection from a complete one.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Only clears local references; nothing written to roDsSchema_Nucleus or oDsRules
                // is rolled back.
                oDrTaskRules = null;
                dr = null;
            }
        }
        #endregion
        #region "EVENTS"
        // Navigation bar item click to create new custom relation.
        private void nbiAddRelatedItem_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // The gates run in order: a saved task, then not an old revision, then edit
            // permission. Each failing gate shows its message and stops the handler before any
            // related-item dialog opens.
            try
            {
                // A task id of 0, no loaded task row, or Add mode means the task is not yet saved,
                // so nothing can be related to it.
                if (iTask_ID == 0 || oDrTaskRow == null || eOperationMode == OperationMode.Add)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // With No_Permission the handler always returns. The message shown depends on
                // which flag is false, and if both edit flags are true it returns without any
                // message.
                if (Det_Edit_Perm == Details_Edit_Permission.No_Permission)
                {
                    if (!b_CanEditTask)
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (!b_CanEditWbs)
                        MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Display_Documents runs before ValidateAndAddRelatedItem, so the document list is
                // loaded when the add starts.
                Display_Documents();

                ValidateAndAddRelatedItem();

                // After the add, if any related object has LINK_TYPE 0, the PERCENT_COMPLETED
                // field is disabled through SetValue.
                if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                {
                    DataRow[] oFilteredRows = null;
                    oFilteredRows = oDsObjects.Tables[0].Select("LINK_TYPE = 0");

                    if (oFilteredRows.Length != 0)
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sErr);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same entry checks as the navigation-bar handler, with two differences. Under
        /// No_Permission it stops only when b_CanEditTask is false. It also never disables
        /// PERCENT_COMPLETED afterwards.
        /// </summary>
        private void btnAddRelatedItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (iTask_ID == 0 || oDrTaskRow == null || eOperationMode == OperationMode.Add)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (Det_Edit_Perm == Details_Edit_Permission.No_Permission)
                {
                    if (!b_CanEditTask)
                    {
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                Display_Documents();
                // Sets sSenderText to "Default" before the shared add routine. The navigation-bar
                // path does not set it, so there it keeps whatever value it last had.
                sSenderText = "Default";
                ValidateAndAddRelatedItem();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Runs only when ValidateAndFastTrackRevise returns true. It then fetches the task's
        /// latest revision number, reloads the form, resets actual dates and refreshes the
        /// documents, in that order.
        /// </summary>
        private void cmiFastTrackRevise_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateAndFastTrackRevise())
                {
                    // oWBSTools is created on first use and then kept for later calls.
                    if (oWBSTools == null)
                        oWBSTools = new WBSTools(ref oTools);

                    iTaskRevNo = oWBSTools.GetTasksLatestRevNo(iTask_ID);

                    // Keep the user on the current tab while the details reload.
                    bool retainOpenedTab = bRetainOpenedTab;
                    // Forces bRetainOpenedTab to true for the reload only, then puts back the
                    // caller's value.
                    bRetainOpenedTab = true;
                    LoadDetails();
                    bRetainOpenedTab = retainOpenedTab;

                    // Must follow LoadDetails, because it overwrites fields in the data that
                    // LoadDetails just loaded.
                    UpdateDatesAfterRevise();
                    Display_Documents();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.LoginName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Reads the task's status, actual dates and revision from WBS_DETAILS. Each actual date
        /// that is empty in the database is also cleared in the loaded TASK_DETAILS row, and the
        /// revision number is refreshed. Dates that are present in the database are left as loaded.
        /// </summary>
        private void UpdateDatesAfterRevise()
        {
            Int32 iReturn = -1;
            Int32 iTempStatus = -1;
            Int32 iTempRevNo = -1;
            string[] sQry = new string[1];
            string sErrMsg = string.Empty;
            string sSysDate = string.Empty;
            string sBaseDate = string.Empty;
            string sPrePartitionStartDt = string.Empty;
            string sPartitionEndDt = string.Empty;
            System.Data.DataSet dsTempSet = new System.Data.DataSet();

            try
            {
                iTempStatus = iTaskStatus;

                // The query string is built with the numeric iTask_ID appended and passed
                // unchanged to oTools.GetData.
                sQry[0] = "*, SELECT STATUS,ACT_START_DATE_MANUAL,ACT_FINISH_DATE_MANUAL,ACT_START_DATE,ACT_FINISH_DATE,TASK_REVNO FROM WBS_DETAILS WHERE TASK_ID = " + iTask_ID;
                iReturn = oTools.GetData(oTools.Native, sQry, ref dsTempSet, ref sErrMsg);

                // A -1 result ends the method silently; the text in sErrMsg is not shown.
                if (iReturn == -1)
                    return;

                if (dsTempSet != null && dsTempSet.Tables.Count > 0 && dsTempSet.Tables[0].Rows.Count > 0)
                {
                    // Tables["TASK_DETAILS"] is null when that table is absent, and the resulting
                    // exception goes to the catch below as a warning.
                    if (oDsTaskDetails_Nucleus != null && oDsTaskDetails_Nucleus.Tables.Count > 0 && oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows.Count > 0)
                    {
                        // A database value that is DBNull gives an empty string here, so a null
                        // column clears the field in row 0 of the form's data.
                        if (dsTempSet.Tables[0].Rows[0]["ACT_START_DATE_MANUAL"].ToString().Equals(string.Empty))
                        {
                            oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows[0]["ACT_START_DATE_MANUAL"] = DBNull.Value;
                        }

                        if (dsTempSet.Tables[0].Rows[0]["ACT_FINISH_DATE_MANUAL"].ToString().Equals(string.Empty))
                        {
                            oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows[0]["ACT_FINISH_DATE_MANUAL"] = DBNull.Value;
                        }

                        if (dsTempSet.Tables[0].Rows[0]["ACT_START_DATE"].ToString().Equals(string.Empty))
                        {
                            oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows[0]["ACT_START_DATE"] = DBNull.Value;
                        }

                        if (dsTempSet.Tables[0].Rows[0]["ACT_FINISH_DATE"].ToString().Equals(string.Empty))
                        {
                            oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows[0]["ACT_FINISH_DATE"] = DBNull.Value;
                        }

                        // AcceptChanges keeps these resets from counting as pending user edits.
                        oDsTaskDetails_Nucleus.AcceptChanges();

                        // Refreshes the schedule grid and reloads the scheduled dates so the
                        // cleared values are displayed.
                        gcSchedule.RefreshDataSource();
                        LoadScheduledDates(ref sErrMsg);
                    }
                    // Runs even when TASK_DETAILS was unavailable. It replaces the iTaskRevNo set
                    // by the caller, and a non-numeric value gives 0.
                    Int32.TryParse(dsTempSet.Tables[0].Rows[0]["TASK_REVNO"].ToString(), out iTaskRevNo);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
