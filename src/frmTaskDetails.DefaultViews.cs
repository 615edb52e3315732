/*
 * Handles several parts of the task details form: which schedule and actual date columns and
 * rule-set controls can be edited, the user's primary group, picking a default view for a
 * genealogy key, changes to the progress value type, and loading a reference-document row.
 * GetUserPrimaryGroup stores the group code in the field iPrimaryGrp, and the view queries in
 * GetDefaultViewslist filter restricted views by that field, so the group lookup must run first.
 * GetDefaultViewslist fills the shared DataSet oDsDefaultViewsList with seven named tables.
 * GetDefaultView reuses that DataSet while it belongs to the same genealogy key and works through
 * its tables in a fixed priority order. eOperationMode decides whether the view queries pass 5 or
 * 4 as the CUSTOMIZE_OBJECT value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Shared;
using WMsg;
using System.Data;
using WBizLogics;
using Lassalle.Flow;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using System.IO;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.OleDb;
using WorkBreakdown.DataProvider;
using DevExpress.XtraGrid.Repository;
using System.Data.SqlClient;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using Shared.Inbox;
using Nucleus_GateWay;
namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Recomputes editability from the current state of both date checkboxes, not from which
        /// one changed, and only for summary tasks (iSummaryTask == 1); for other tasks nothing is
        /// touched. Worked case: with both boxes checked, the first branch opens the plan and
        /// forecast columns and skips locking the actual ones, and the second branch opens the
        /// actual columns and skips locking the plan ones, so every date column ends up editable.
        /// </summary>
        private void chkEditSchedulesDates_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {

                if (iSummaryTask == 1)
                {
                    // Schedule dates on: plan and forecast columns become editable in both the
                    // grid and the tree list, and the whole rule toolbar is enabled.
                    if (chkEditSchedulesDates.CheckState == CheckState.Checked)
                    {
                        gcSchedule.Enabled = true;
                        gcPlanStrDate.OptionsColumn.AllowEdit = true;
                        gcPlanFinDate.OptionsColumn.AllowEdit = true;
                        gcForcastDate.OptionsColumn.AllowEdit = true;
                        gcForecastFinish.OptionsColumn.AllowEdit = true;
                        tlcPlanFinishDate.OptionsColumn.AllowEdit = true;
                        tlcForecastFinishDate.OptionsColumn.AllowEdit = true;

                        // Actual columns are locked only when the actual-dates box is off, so this
                        // branch never takes back what the actual-dates branch below grants.
                        if (chkEditActualDates.CheckState == CheckState.Unchecked)
                        {
                            gcActStrDate.OptionsColumn.AllowEdit = false;
                            gcActFinDate.OptionsColumn.AllowEdit = false;
                            tlcActualFinishDate.OptionsColumn.AllowEdit = false;
                        }

                        xtlRuleSet.Enabled = true;
                        nbiAddRule.Enabled = true;
                        nbiRemoveRule.Enabled = true;
                        nbiExportRules.Enabled = true;

                    }


                    // Actual dates on: actual columns become editable, and plan and forecast
                    // columns are locked only if schedule dates are off. This branch leaves
                    // nbiAddRule and nbiRemoveRule as they were, so with only actual dates checked
                    // the rule list and export are enabled but adding and removing rules depends
                    // on earlier state.
                    if (chkEditActualDates.CheckState == CheckState.Checked)
                    {
                        gcSchedule.Enabled = true;
                        if (chkEditSchedulesDates.CheckState == CheckState.Unchecked)
                        {
                            gcPlanStrDate.OptionsColumn.AllowEdit = false;
                            gcPlanFinDate.OptionsColumn.AllowEdit = false;
                            gcForcastDate.OptionsColumn.AllowEdit = false;
                            gcForecastFinish.OptionsColumn.AllowEdit = false;
                            tlcPlanFinishDate.OptionsColumn.AllowEdit = false;
                            tlcForecastFinishDate.OptionsColumn.AllowEdit = false;
                        }
                        tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                        gcActStrDate.OptionsColumn.AllowEdit = true;
                        gcActFinDate.OptionsColumn.AllowEdit = true;
                        xtlRuleSet.Enabled = true;
                        nbiExportRules.Enabled = true;
                    }

                    // Both boxes off: the grid and all rule controls are disabled, while each
                    // column's AllowEdit flag keeps whatever value it last had.
                    if ((chkEditSchedulesDates.CheckState == CheckState.Unchecked) && (chkEditActualDates.CheckState == CheckState.Unchecked))
                    {
                        gcSchedule.Enabled = false;
                        xtlRuleSet.Enabled = false;
                        nbiAddRule.Enabled = false;
                        nbiRemoveRule.Enabled = false;
                        nbiExportRules.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only shown to the user in a message box and are not rethrown, so the
                // controls may be left partly updated.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Returns the GetData status code, not the group. As a side effect, it stores the
        /// GROUP_CODE of the user's primary membership in iPrimaryGrp. If the query returns no
        /// rows, or no row has IS_PRIMARY=1, iPrimaryGrp keeps its previous value.
        /// </summary>
        private int GetUserPrimaryGroup(ref string sErr)
        {
            int iRetVal = -1;
            string[] sSqlStmt = new string[1];

            try
            {
                DataSet ds = new DataSet();
                // The login name goes through oTools.CompileSQL before it is concatenated, and the
                // N prefix makes it a Unicode literal.
                sSqlStmt[0] = "*,SELECT GROUP_CODE, IS_PRIMARY FROM USERS_IN_GROUP WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                iRetVal = oTools.GetData(Tools.DataBaseType.Native, sSqlStmt, ref ds, ref sErr);
                // A failed call returns its status straight away and leaves iPrimaryGrp untouched.
                if (iRetVal != (int)CommonDataBaseConnectivity.DatabaseCall.Success)
                    return iRetVal;
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // If several memberships are flagged primary, only the first row returned by
                    // Select is used.
                    DataRow[] drLevelId = ds.Tables[0].Select("IS_PRIMARY=1");
                    if (drLevelId != null && drLevelId.Length > 0)
                    {
                        // Because int.TryParse always writes its out parameter, a GROUP_CODE that
                        // cannot be parsed sets iPrimaryGrp to 0.
                        int.TryParse(drLevelId[0]["GROUP_CODE"].ToString(), out iPrimaryGrp);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is stored in sErr for the caller and the exception is then
                // rethrown, so callers see an exception rather than a return code.
                sErr = ex.ToString();
                iRetVal = -1;
                throw ex;
            }
            return iRetVal;
        }
        /// <summary>
        /// Returns a view id for the genealogy key, or -1 when none is found. Priority runs user
        /// cache, then group default (LOCK_DEFAULT_VIEW), then selected-field view
        /// (GENO_DEFAULT_VIEW), then a project override when iOrderID &gt; 0, and finally
        /// WRENCH_DEFAULT_VIEW. Each earlier source is only replaced while the result is still
        /// &lt;= 0, except for the project override.
        /// </summary>
        private int GetDefaultView(int iGenoKey, int iOrderID = -1)
        {
            int d_iViewId = -1;
            try
            {
                // If nothing is cached yet, the lists are loaded for this key.
                if (oDsDefaultViewsList == null || oDsDefaultViewsList.Tables.Count == 0 || oDsDefaultViewsList.Tables[0].Rows.Count == 0)
                {
                    GetDefaultViewslist(iGenoKey);
                }
                else
                {
                    // The cache holds one genealogy key at a time. If the cached GENO_DET row
                    // belongs to another key, the cache is reset and reloaded.
                    if (!(oTools.ConvertToInt(oDsDefaultViewsList.Tables["GENO_DET"].Rows[0]["GENO_KEY"].ToString()) == iGenoKey))
                    {
                        oDsDefaultViewsList = new DataSet();
                        GetDefaultViewslist(iGenoKey);
                    }
                }
                // An empty GENO_DET means DP_LEVEL_TASK has no row for this key, so -1 is returned
                // without checking any other source.
                if (oDsDefaultViewsList == null || oDsDefaultViewsList.Tables.Count == 0 || !oDsDefaultViewsList.Tables.Contains("GENO_DET") || oDsDefaultViewsList.Tables["GENO_DET"].Rows.Count == 0)
                {
                    return d_iViewId;
                }
                if (oDsDefaultViewsList.Tables.Contains("CACHE_VIEW") && oDsDefaultViewsList.Tables["CACHE_VIEW"].Rows.Count > 0)
                    d_iViewId = oTools.ConvertToInt(oDsDefaultViewsList.Tables["CACHE_VIEW"].Rows[0]["VIEW_ID"].ToString());
                if (d_iViewId <= 0 && oDsDefaultViewsList.Tables.Contains("LOCK_DEFAULT_VIEW") && oDsDefaultViewsList.Tables["LOCK_DEFAULT_VIEW"].Rows.Count > 0)
                    d_iViewId = oTools.ConvertToInt(oDsDefaultViewsList.Tables["LOCK_DEFAULT_VIEW"].Rows[0]["VIEW_ID"].ToString());
                if (d_iViewId <= 0 && oDsDefaultViewsList.Tables.Contains("GENO_DEFAULT_VIEW") && oDsDefaultViewsList.Tables["GENO_DEFAULT_VIEW"].Rows.Count > 0)
                    d_iViewId = oTools.ConvertToInt(oDsDefaultViewsList.Tables["GENO_DEFAULT_VIEW"].Rows[0]["VIEW_ID"].ToString());
                // Project-specific views are considered only when a positive order id is passed.
                // The default of -1 skips this step.
                if (iOrderID > 0)
                {
                    if (oDsDefaultViewsList.Tables.Contains("PROJECT_GENO_VIEW") && oDsDefaultViewsList.Tables["PROJECT_GENO_VIEW"].Rows.Count > 0)
                    {
                        DataRow[] drow = null;
                        int i_Result = 0;
                        // If the view chosen so far is one of this project's views for this key
                        // and order, it is kept (i_Result = 1).
                        if (d_iViewId > 0)
                        {
                            drow = oDsDefaultViewsList.Tables["PROJECT_GENO_VIEW"].Select("GENO_KEY=" + iGenoKey + " AND ORDER_ID=" + iOrderID + " AND VIEW_ID=" + d_iViewId);
                            if (drow != null && drow.Length > 0)
                            {
                                i_Result = 1;
                            }
                        }
                        // Otherwise the first project row with a positive VIEW_ID replaces the
                        // choice. Example: the cache gives view 12 and order 7 lists views 30 and
                        // 12, so 12 stays; if order 7 listed only 30, the result becomes 30.
                        if (i_Result != 1)
                        {
                            drow = oDsDefaultViewsList.Tables["PROJECT_GENO_VIEW"].Select("GENO_KEY=" + iGenoKey + " AND ORDER_ID=" + iOrderID);
                            if (drow != null && drow.Length > 0 && oTools.ConvertToInt(drow[0]["VIEW_ID"].ToString()) > 0)
                                d_iViewId = oTools.ConvertToInt(drow[0]["VIEW_ID"].ToString());
                        }
                    }
                }
                // Last fallback, used only when no earlier source produced a positive id. The
                // value comes from the first row of WRENCH_DEFAULT_VIEW.
                if (d_iViewId <= 0 && oDsDefaultViewsList.Tables.Contains("WRENCH_DEFAULT_VIEW") && oDsDefaultViewsList.Tables["WRENCH_DEFAULT_VIEW"].Rows.Count > 0)
                    d_iViewId = oTools.ConvertToInt(oDsDefaultViewsList.Tables["WRENCH_DEFAULT_VIEW"].Rows[0]["VIEW_ID"].ToString());
            }
            catch (Exception ex)
            {
                // On error, the user sees a message and the error is logged. The method then
                // returns whatever id had been found before the exception. Any failure inside the
                // logging call itself is ignored.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1247"), 2100073, true) + "\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
            return d_iViewId;
        }
        /// <summary>
        /// Builds seven queries, runs them in a single GetData call into oDsDefaultViewsList, and
        /// names the resulting tables for GetDefaultView. Returns the GetData status. Every query
        /// except statement 5 drops views listed in OBJECT_GENO_VIEW_RESTRICTED_GROUPS for
        /// iPrimaryGrp and the same CUSTOMIZE_OBJECT value.
        /// </summary>
        private int GetDefaultViewslist(int iGeno_key)
        {
            int iRetVal = -1;
            string[] sSqlStmt = new string[7];
            string sErr = string.Empty;
            // The shared DataSet is replaced before loading, so a failed load leaves
            // GetDefaultView with an empty cache and a result of -1, not stale tables from another
            // key.
            oDsDefaultViewsList = new DataSet();

            try
            {
                if (oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Count > 0 && oDsDefaultViewsList.Tables.Contains("GENO_DET") && oDsDefaultViewsList.Tables["GENO_DET"].Rows.Count > 0)
                {
                    if (oDsDefaultViewsList.Tables["GENO_DET"].Rows[0]["GENO_KEY"].ToString().Equals(iGeno_key.ToString()))
                    {
                        return 1;
                    }
                }

                if (Tools.oDsGenealogy != null && Tools.oDsGenealogy.Tables.Count > 0 && Tools.oDsGenealogy.Tables[0].Rows.Count > 0 && Tools.oDsGenealogy.Tables[0].Columns.Contains("PARENT_GENO_KEY"))
                {
                    DataRow[] drRow = Tools.oDsGenealogy.Tables[0].Select("PARENT_GENO_KEY=" + iGeno_key);
                    if (drRow != null && drRow.Length > 0)
                    {
                        oDsDefaultViewsList = new DataSet();
                    }
                }
                // Statement 0 becomes GENO_DET. It returns the key only if DP_LEVEL_TASK has a row
                // for it.
                sSqlStmt[0] = string.Format("*,SELECT GENO_KEY FROM DP_LEVEL_TASK WHERE GENO_KEY={0}", iGeno_key);
                // Statement 1 becomes CACHE_VIEW, the view cached for this login name. Format
                // arguments: {0} CUSTOMIZE_OBJECT, {1} login, {2} group, {3} genealogy key.
                if (eOperationMode == OperationMode.Add)
                {
                    sSqlStmt[1] = string.Format(@"*,SELECT OVC.VIEW_ID, OVC.GENO_KEY 
                        FROM OBJECT_VIEWS_CACHE OVC
                        WHERE OVC.CUSTOMIZE_OBJECT = {0} AND OVC.LOGIN_NAME = N'{1}' AND OVC.GENO_KEY={3}
                        AND NOT EXISTS
                            (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                WHERE RV.GENO_KEY =OVC.GENO_KEY AND RV.VIEW_ID =OVC.VIEW_ID 
                                AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                            )", 5, oTools.CompileSQL(oTools.LoginName), iPrimaryGrp, iGeno_key);
                }
                else
                {
                    sSqlStmt[1] = string.Format(@"*,SELECT OVC.VIEW_ID, OVC.GENO_KEY 
                        FROM OBJECT_VIEWS_CACHE OVC
                        WHERE OVC.CUSTOMIZE_OBJECT = {0} AND OVC.LOGIN_NAME = N'{1}' AND OVC.GENO_KEY={3}
                        AND NOT EXISTS
                            (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                WHERE RV.GENO_KEY =OVC.GENO_KEY AND RV.VIEW_ID =OVC.VIEW_ID 
                                AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                            )", 4, oTools.CompileSQL(oTools.LoginName), iPrimaryGrp, iGeno_key);
                }
                // Statement 2 becomes LOCK_DEFAULT_VIEW, the default view set for the user's
                // primary group.
                if (eOperationMode == OperationMode.Add)
                {
                    sSqlStmt[2] = string.Format(@"*,SELECT OGD.VIEW_ID, OGD.GENO_KEY 
                    FROM OBJECT_GENO_GROUPS_DEFAULT_VIEW OGD
                    WHERE OGD.CUSTOMIZE_OBJECT = {0} AND OGD.GROUP_CODE = {1} AND OGD.GENO_KEY={2}
                     AND NOT EXISTS
                            (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                WHERE RV.GENO_KEY =OGD.GENO_KEY AND RV.VIEW_ID =OGD.VIEW_ID 
                                AND  RV.GROUP_CODE={1} AND RV.CUSTOMIZE_OBJECT= {0}
                            )", 5, iPrimaryGrp, iGeno_key);
                }
                else
                {
                    sSqlStmt[2] = string.Format(@"*,SELECT OGD.VIEW_ID, OGD.GENO_KEY 
                    FROM OBJECT_GENO_GROUPS_DEFAULT_VIEW OGD
                    WHERE OGD.CUSTOMIZE_OBJECT = {0} AND OGD.GROUP_CODE = {1} AND OGD.GENO_KEY={2}
                     AND NOT EXISTS
                            (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                WHERE RV.GENO_KEY =OGD.GENO_KEY AND RV.VIEW_ID =OGD.VIEW_ID 
                                AND  RV.GROUP_CODE={1} AND RV.CUSTOMIZE_OBJECT= {0}
                            )", 4, iPrimaryGrp, iGeno_key);
                }
                // Statement 3 becomes GENO_DEFAULT_VIEW, made of views with IS_SELECTED_VIEW=1.
                // DISTINCT returns each view once even when several field rows flag it. Here {1}
                // is the key and {2} is the group, which is the reverse of statement 1.
                if (eOperationMode == OperationMode.Add)
                {
                    sSqlStmt[3] = string.Format(@"*,SELECT DISTINCT OGF.GENO_KEY, OGF.VIEW_ID
                        FROM OBJECT_GENO_FIELDS OGF
                        WHERE OGF.IS_SELECTED_VIEW=1 AND OGF.CUSTOMIZE_OBJECT={0} AND OGF.GENO_KEY={1}
                            AND NOT EXISTS
                                (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                    WHERE RV.GENO_KEY =OGF.GENO_KEY AND RV.VIEW_ID =OGF.VIEW_ID 
                                    AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                                )", 5, iGeno_key, iPrimaryGrp);
                }
                else
                {
                    sSqlStmt[3] = string.Format(@"*,SELECT DISTINCT OGF.GENO_KEY, OGF.VIEW_ID
                        FROM OBJECT_GENO_FIELDS OGF
                        WHERE OGF.IS_SELECTED_VIEW=1 AND OGF.CUSTOMIZE_OBJECT={0} AND OGF.GENO_KEY={1}
                            AND NOT EXISTS
                                (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                    WHERE RV.GENO_KEY =OGF.GENO_KEY AND RV.VIEW_ID =OGF.VIEW_ID 
                                    AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                                )", 4, iGeno_key, iPrimaryGrp);
                }
                // Statement 4 becomes PROJECT_GENO_VIEW: project views with ORDER_ID>0 that are
                // linked to this key. Its ORDER_ID column is what GetDefaultView filters on.
                if (eOperationMode == OperationMode.Add)
                {
                    sSqlStmt[4] = string.Format(@"*,SELECT  OGVL.GENO_KEY, PV.VIEW_ID,PV.ORDER_ID FROM  PROJECT_VIEW PV
                            INNER JOIN  OBJECT_GENO_VIEW_LINK OGVL ON OGVL.VIEW_ID=PV.VIEW_ID
                            WHERE PV.OBJECT_TYPE=0 AND OGVL.CUSTOMIZE_OBJECT={0} AND OGVL.GENO_KEY={1} and PV.ORDER_ID>0 
                             AND NOT EXISTS
                                    (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                        WHERE RV.GENO_KEY =OGVL.GENO_KEY AND RV.VIEW_ID =OGVL.VIEW_ID 
                                        AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                                    )", 5, iGeno_key, iPrimaryGrp);
                }
                else
                {
                    sSqlStmt[4] = string.Format(@"*,SELECT  OGVL.GENO_KEY, PV.VIEW_ID,PV.ORDER_ID FROM  PROJECT_VIEW PV
                            INNER JOIN  OBJECT_GENO_VIEW_LINK OGVL ON OGVL.VIEW_ID=PV.VIEW_ID
                            WHERE PV.OBJECT_TYPE=0 AND OGVL.CUSTOMIZE_OBJECT={0} AND OGVL.GENO_KEY={1} and PV.ORDER_ID>0 
                             AND NOT EXISTS
                                    (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                        WHERE RV.GENO_KEY =OGVL.GENO_KEY AND RV.VIEW_ID =OGVL.VIEW_ID 
                                        AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                                    )", 4, iGeno_key, iPrimaryGrp);
                }
                // Statement 5 becomes WRENCH_DEFAULT_VIEW and is the same in both modes. It has no
                // CUSTOMIZE_OBJECT or restriction filter. Through the CROSS APPLY it returns
                // non-basic customizable views, other than 'CUSTOM VIEW', only when the key exists
                // in DP_LEVEL_TASK.
                sSqlStmt[5] = string.Format(@"*, SELECT DISTINCT DP.GENO_KEY, OGV.VIEW_ID
                            FROM OBJECT_GENO_VIEWS OGV 
                            CROSS APPLY
                            ( SELECT DP.GENO_KEY FROM DP_LEVEL_TASK DP WHERE  DP.GENO_KEY={0}) DP
                            WHERE OGV.CUSTOMIZE_VIEW=1 AND OGV.IS_BASIC=0 AND OGV.VIEW_NAME<>'CUSTOM VIEW' 
                            AND DP.GENO_KEY={0} ", iGeno_key);
                // Statement 6 becomes AVAILABLE_VIEWS. It is the union of the non-basic views from
                // statement 5 and the basic views that have fields for this key and
                // CUSTOMIZE_OBJECT, minus restricted views. UNION removes duplicate rows. Here {0}
                // is the key and {1} is CUSTOMIZE_OBJECT.
                if (eOperationMode == OperationMode.Add)
                {
                    sSqlStmt[6] = string.Format(@"*,
                            SELECT GENO_KEY,VIEW_ID,VIEW_NAME,IS_BASIC 
                            FROM
                            (
	                            SELECT DISTINCT DP.GENO_KEY, OGV.VIEW_ID,OGV.VIEW_NAME,OGV.IS_BASIC
	                            FROM OBJECT_GENO_VIEWS OGV 
	                            CROSS APPLY
		                            ( 
			                            SELECT DP.GENO_KEY FROM DP_LEVEL_TASK DP 
			                            WHERE	DP.GENO_KEY={0}
		                            ) DP
	                            WHERE OGV.CUSTOMIZE_VIEW=1 AND OGV.IS_BASIC=0 AND OGV.VIEW_NAME<>'CUSTOM VIEW'	
	                            AND DP.GENO_KEY={0} 
	                            UNION
	                            SELECT  distinct {0} GENO_KEY ,OGV.VIEW_ID,OGV.VIEW_NAME,OGV.IS_BASIC
	                            FROM OBJECT_GENO_VIEWS OGV
	                            WHERE CUSTOMIZE_VIEW =1 AND IS_BASIC=1 AND 
	                            EXISTS 
		                            (
			                            SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS OGF 
			                            WHERE  CUSTOMIZE_OBJECT= {1}  AND GENO_KEY={0} AND OGV.VIEW_ID=OGF.VIEW_ID
		                            )
		
	                        ) GENO_VIEWS 
                            WHERE NOT EXISTS 
	                            (
		                            SELECT GENO_KEY FROM OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
		                            WHERE RV.GROUP_CODE={2} AND RV.GENO_KEY=GENO_VIEWS.GENO_KEY AND RV.VIEW_ID=GENO_VIEWS.VIEW_ID AND RV.CUSTOMIZE_OBJECT= {1}
	                            )
                            ", iGeno_key, 5, iPrimaryGrp);
                }
                else
                {
                    sSqlStmt[6] = string.Format(@"*,
                            SELECT GENO_KEY,VIEW_ID,VIEW_NAME,IS_BASIC 
                            FROM
                            (
	                            SELECT DISTINCT DP.GENO_KEY, OGV.VIEW_ID,OGV.VIEW_NAME,OGV.IS_BASIC
	                            FROM OBJECT_GENO_VIEWS OGV 
	                            CROSS APPLY
		                            ( 
			                            SELECT DP.GENO_KEY FROM DP_LEVEL_TASK DP 
			                            WHERE	DP.GENO_KEY={0}
		                            ) DP
	                            WHERE OGV.CUSTOMIZE_VIEW=1 AND OGV.IS_BASIC=0 AND OGV.VIEW_NAME<>'CUSTOM VIEW'	
	                            AND DP.GENO_KEY={0} 
	                            UNION
	                            SELECT  DISTINCT {0} GENO_KEY ,OGV.VIEW_ID,OGV.VIEW_NAME,OGV.IS_BASIC
	                            FROM OBJECT_GENO_VIEWS OGV
	                            WHERE CUSTOMIZE_VIEW =1 AND IS_BASIC=1 AND 
	                            EXISTS 
		                            (
			                            SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS OGF 
			                            WHERE  CUSTOMIZE_OBJECT= {1}  AND GENO_KEY={0} AND OGV.VIEW_ID=OGF.VIEW_ID
		                            )
		
	                        ) GENO_VIEWS 
                            WHERE NOT EXISTS 
	                            (
		                            SELECT GENO_KEY FROM OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
		                            WHERE RV.GROUP_CODE={2} AND RV.GENO_KEY=GENO_VIEWS.GENO_KEY AND RV.VIEW_ID=GENO_VIEWS.VIEW_ID AND RV.CUSTOMIZE_OBJECT= {1}
	                            )
                            ", iGeno_key, 4, iPrimaryGrp);
                }
                // All seven statements go in one call. The table renaming below assumes the result
                // tables come back in statement order.
                iRetVal = oTools.GetData(Tools.DataBaseType.Native, sSqlStmt, ref oDsDefaultViewsList, ref sErr);
                // A failed call is turned into an exception so that the catch block shows and logs
                // sErr.
                if (iRetVal != (int)CommonDataBaseConnectivity.DatabaseCall.Success)
                {
                    throw new Exception(sErr);
                }
                // Names are applied only when at least seven tables came back. GetDefaultView
                // looks tables up only by these names, so a shorter result yields -1 there.
                if (oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Count > 6)
                {
                    oDsDefaultViewsList.Tables[0].TableName = "GENO_DET";
                    oDsDefaultViewsList.Tables[1].TableName = "CACHE_VIEW";
                    oDsDefaultViewsList.Tables[2].TableName = "LOCK_DEFAULT_VIEW";
                    oDsDefaultViewsList.Tables[3].TableName = "GENO_DEFAULT_VIEW";
                    oDsDefaultViewsList.Tables[4].TableName = "PROJECT_GENO_VIEW";
                    oDsDefaultViewsList.Tables[5].TableName = "WRENCH_DEFAULT_VIEW";
                    oDsDefaultViewsList.Tables[6].TableName = "AVAILABLE_VIEWS";
                    // Marks the freshly loaded rows as unchanged.
                    oDsDefaultViewsList.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                // Load errors are shown and logged here, not rethrown, so callers learn of failure
                // only through the returned status and an empty or partial cache.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1247"), 2100073, true) + "\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
            return iRetVal;
        }

        /// <summary>
        /// Runs when the focused property row is PROGRESS_VALUE_TYPE. If the task already has a
        /// rule set, a change of type is refused and the combo reverts. Otherwise the text is
        /// stored in VALUE and a number in KEY_FIELD: Date 0, Percentage 1, Quantity 2, Hybrid 3.
        /// The rule tree-list layout for that type is then restored, preferring the current-view
        /// file over the default one.
        /// </summary>
        private void rpiCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                string sProgressValueType = string.Empty;
                string sFieldName = string.Empty;
                int iProgIntValue = -1;
                string[] sSQl = new string[1];
                DataSet ds = new DataSet();
                int iRetVal = -1;
                int iRulesAvailable = -1;

                // iRulesAvailable stays -1 when the task has no WBS_TASK_RULE_SET row, and becomes
                // 0 if RULE_SET_ID cannot be parsed. Both cases count as "no rules" below.
                sSQl[0] = "*,SELECT RULE_SET_ID FROM WBS_TASK_RULE_SET WHERE TASK_ID = " + iTask_ID;
                iRetVal = oTools.GetData(Tools.DataBaseType.Native, sSQl, ref ds, ref sErr);
                if (iRetVal != (int)CommonDataBaseConnectivity.DatabaseCall.Success)
                {
                    throw new Exception(sErr);
                }
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(ds.Tables[0].Rows[0]["RULE_SET_ID"].ToString(), out iRulesAvailable);
                }
                // Only the first selected row of the focused grid view is inspected.
                int[] rows = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTaskProperties.FocusedView).GetSelectedRows();
                if (rows.Length > 0)
                {
                    DataRow[] drProperties = new DataRow[rows.Length];
                    drProperties[0] = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTaskProperties.FocusedView).GetDataRow(rows[0]);
                    if (drProperties != null && drProperties.Length > 0)
                    {
                        sFieldName = drProperties[0][UICustomizationDSColumns.FIELD_NAME.ToString()].ToString();
                        if (sFieldName == "PROGRESS_VALUE_TYPE")
                        {
                            ComboBoxEdit selection = (ComboBoxEdit)sender;
                            sProgressValueType = selection.EditValue.ToString();
                            // The change is blocked only when the new text is non-empty, the
                            // stored VALUE is non-empty and different, and a rule set exists.
                            // Example: stored "Date", the user picks "Quantity", RULE_SET_ID is 8,
                            // so a message is shown, the text goes back to "Date", and the handler
                            // returns.
                            if (sProgressValueType != string.Empty && sProgressValueType.Length > 0 && GetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Length > 0 && sProgressValueType != GetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString())
                            {
                                if (iRulesAvailable > 0)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_9535"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    selection.Text = GetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                                    return;
                                }
                            }
                            // Values go through only when no rule set exists. If a rule set exists
                            // and the value is unchanged, nothing below runs.
                            if (iRulesAvailable == 0 || iRulesAvailable == -1)
                            {
                                // Text that matches none of the four names leaves iProgIntValue at
                                // -1. That -1 is stored as KEY_FIELD and no layout is restored.
                                if (sProgressValueType == "Date")
                                    iProgIntValue = 0;
                                else if (sProgressValueType == "Percentage")
                                    iProgIntValue = 1;
                                else if (sProgressValueType == "Quantity")
                                    iProgIntValue = 2;
                                else if (sProgressValueType == "Hybrid")
                                    iProgIntValue = 3;
                                SetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.VALUE.ToString(), sProgressValueType, ref sUICErr);
                                SetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.KEY_FIELD.ToString(), iProgIntValue, ref sUICErr);

                                GetRuleDetails();
                                iProgressType = iProgIntValue;
                                // iProgressType and iQuantity both receive the same numeric
                                // progress type.
                                iQuantity = iProgIntValue;
                                // For each type, the current-view layout file is used if it
                                // exists, otherwise the default file. If neither exists, the tree
                                // list keeps its present layout.
                                if (iProgIntValue == 2)
                                {
                                    if (File.Exists(sCurrentViewRuleQuantity))
                                    {
                                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleQuantity);
                                    }
                                    else if (File.Exists(sDefaultViewRuleQuantity))
                                    {
                                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleQuantity);
                                    }
                                }
                                else if (iProgIntValue == 1)
                                {
                                    if (File.Exists(sCurrentViewRuleParallel))
                                    {
                                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleParallel);
                                    }
                                    else if (File.Exists(sDefaultViewRuleParallel))
                                    {
                                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleParallel);
                                    }
                                }
                                else if (iProgIntValue == 0)
                                {
                                    if (File.Exists(sCurrentViewRuleSeq))
                                    {
                                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleSeq);
                                    }
                                    else if (File.Exists(sDefaultViewRuleSeq))
                                    {
                                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleSeq);
                                    }
                                }
                                else if (iProgIntValue == 3)
                                {
                                    if (File.Exists(sCurrentViewRuleHybrid))
                                    {
                                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleHybrid);
                                    }
                                    else if (File.Exists(sDefaultViewRuleHybrid))
                                    {
                                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleHybrid);
                                    }
                                }
                                // After the layout changes, the tree is refreshed, column
                                // editability is recomputed, and the rule-set combo's selection is
                                // cleared to -1.
                                xtlRuleSet.Refresh();

                                EnableDisableColumns();
                                cmbRuleSet.SelectedValue = -1;
                            }
                        }
                    }

                }

            }
            catch (Exception Ex)
            {
                try
                {
                    // Errors in this handler are only logged, under the reflected method name, and
                    // the user is not told. Any failure inside the logging call is ignored.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Loads the DOC_REF_DOC link between the main document at the given internal revision and
        /// one reference document into the caller's oDsRts. The join to DOC_INFO adds SHEET_NO and
        /// DOC_NO. Every exception is discarded, including a failed status, so callers must check
        /// oDsRts for tables and rows rather than rely on an error.
        /// </summary>
        private void GetReferenceDocumentDetails(int iMainDocId, int iReferenceDocId, int iMainDocInvRevNo, ref DataSet oDsRts)
        {
            try
            {
                string[] sRef_qry = new string[1] { "" };
                DataSet oDs_Rev_Ref = new DataSet();
                sRef_qry[0] = "*,SELECT DRD.IDOC_ID,REF_IDOC_ID,REF_VERSION_NO,REF_INT_REV_NO,SHEET_NO,DOC_NO FROM DOC_REF_DOC DRD INNER JOIN DOC_INFO DI ON DI.IDOC_ID=REF_IDOC_ID WHERE DRD.IDOC_ID=" + iMainDocId + " AND REF_IDOC_ID= " + iReferenceDocId + " AND DRD.DOC_INT_REV_NO = " + iMainDocInvRevNo;
                // The status starts as Fail and is overwritten by the call. Any error text lands
                // in the form-level sErr.
                int iRetVal = (int)CommonDataBaseConnectivity.DatabaseCall.Fail;
                iRetVal = oTools.GetData(CommonDataBaseConnectivity.DataBaseType.Native, sRef_qry, ref oDsRts, ref sErr);
                if (iRetVal != (int)CommonDataBaseConnectivity.DatabaseCall.Success) throw new Exception(sErr);
            }
            catch
            {
            }

        }

    }
}
