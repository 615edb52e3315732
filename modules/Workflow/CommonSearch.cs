using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Shared;
using ModuleKit;

namespace Workflow
{
    /// <summary>
    /// The workflow windows of the module: routing the selected objects to their next stage (one or many), showing an
    /// object's workflow (stages, open holders, routing history) and picking a workflow team.
    /// </summary>
    public class CommonSearch
    {
        #region Fields and properties

        private Tools oTools;
        private readonly cWorkFlow oWorkFlow;

        /// <summary>Bulk route started by "bypass first stage on start".</summary>
        public bool bBulkRouteFromBypassOnStartWf { get; set; }
        /// <summary>Window opened from the workflow configuration alert.</summary>
        public bool CallFromWFConfigAlert { get; set; }
        /// <summary>Caller of the team search.</summary>
        public CalledFrom ICalledFrom { get; set; } = CalledFrom.None;
        /// <summary>1 when a mail goes out with the routing.</summary>
        public int iMailRequired { get; set; }
        /// <summary>Sequence of the routing row the window opens on (-1 = none).</summary>
        public int iSelectedSequence { get; set; } = -1;
        /// <summary>Text of the "apply to all" question.</summary>
        public string MsgToApplyAll { get; set; } = string.Empty;
        /// <summary>Kind of object shown ("Task", "link").</summary>
        public string sObj { get; set; } = string.Empty;
        /// <summary>User chosen with "apply to all".</summary>
        public string UserInApplyAll { get; set; }
        /// <summary>1 when opened from the outbox.</summary>
        public int WS_CalledFromOutBox { get; set; }

        /// <summary>Creates the search on the shared Tools.</summary>
        public CommonSearch(ref Tools oTools)
        {
            this.oTools = oTools;
            oWorkFlow = new cWorkFlow(ref oTools);
        }

        #endregion

        #region Routing

        /// <summary>
        /// The open routing rows the given rows stand for: their own ROUTING_ID/RUN_ID when they carry one, else the current
        /// user's open rows of the object (OBJECT_ID or TASK_ID).
        /// </summary>
        private DataTable RoutingRows(DataTable dtRows, string sObjectType, ref string sErr)
        {
            DataTable oOut = null;
            foreach (DataRow oRow in dtRows.Rows)
            {
                int iObject = Db.Col(oRow, "OBJECT_ID", Db.Col(oRow, "TASK_ID"));
                string sType = Db.Str(oRow, "OBJECT_TYPE");
                DataTable oDt = oWorkFlow.OpenRows(sType.Length > 1 ? sType : sObjectType, new[] { iObject }, oTools.LoginName, ref sErr);
                if (oDt == null) return null;
                int iRouting = Db.Col(oRow, "ROUTING_ID");
                if (iRouting > 0) foreach (DataRow r in oDt.Select("ROUTING_ID <> " + iRouting)) oDt.Rows.Remove(r);
                if (!oDt.Columns.Contains("TASK_NAME")) oDt.Columns.Add("TASK_NAME", typeof(string));
                foreach (DataRow r in oDt.Rows) r["TASK_NAME"] = Db.Str(oRow, "TASK_NAME");
                if (oOut == null) oOut = oDt.Clone();
                foreach (DataRow r in oDt.Rows) oOut.ImportRow(r);
            }
            return oOut ?? new DataTable();
        }

        /// <summary>Routes every row of <paramref name="dtRouting"/>; the rows that fail go to <paramref name="dtFailed"/> (TASK_ID, ERROR_TEXT).</summary>
        private int RouteAll(DataTable dtRouting, int iNextStageId, string sComments, DataTable dtFailed)
        {
            int iFailed = 0;
            foreach (DataRow oRow in dtRouting.Rows)
            {
                string sErr = string.Empty;
                if (oWorkFlow.RouteRun(Db.Col(oRow, "RUN_ID"), Db.Col(oRow, "ROUTING_ID"), iNextStageId, sComments, ref sErr) != 1)
                {
                    iFailed++;
                    dtFailed?.Rows.Add(Db.Col(oRow, "OBJECT_ID"), sErr);
                }
            }
            return iFailed;
        }

        /// <summary>
        /// Routes all selected objects to their next stage after the user confirms. 1 = all routed, -3 cancelled, -1 nothing
        /// to route (message in <paramref name="sMessage"/>), -2 some failed (rows in <paramref name="dsFailed"/>: TASK_ID, ERROR_TEXT).
        /// </summary>
        public int BulkRoute(ref DataSet dsSelected, string sObjectType, ref DataSet dsFailed, ref string sMessage)
        {
            if (!Db.HasRows(dsSelected)) return -4;
            string sErr = string.Empty;
            DataTable oRows = RoutingRows(dsSelected.Tables[0], sObjectType, ref sErr);
            if (oRows == null) { sMessage = sErr; return (int)cWorkFlow.eRetCodes.Failure; }
            if (oRows.Rows.Count == 0) { sMessage = "None of the selected items waits on you in a workflow."; return (int)cWorkFlow.eRetCodes.Failure; }
            string sComments = string.Empty;
            int iNext = -1;
            if (!frmRoute.Ask(oWorkFlow, oRows, false, ref sComments, ref iNext)) return (int)cWorkFlow.eRetCodes.Cancel;
            DataTable oFailed = new DataTable();
            oFailed.Columns.Add("TASK_ID", typeof(int));
            oFailed.Columns.Add("ERROR_TEXT", typeof(string));
            int iFailed = RouteAll(oRows, -1, sComments, oFailed);
            dsFailed = new DataSet();
            dsFailed.Tables.Add(oFailed);
            return iFailed == 0 ? (int)cWorkFlow.eRetCodes.Success : (int)cWorkFlow.eRetCodes.Errors;
        }

        /// <summary>Forwards the user's open rows of the objects in <paramref name="dsWorkflow"/> to another user, keeping the stage.</summary>
        public int SendOption(DataSet dsWorkflow, cWorkFlow.SendOption eOption, ref int iOption, ref string sErr)
        {
            if (!Db.HasRows(dsWorkflow)) { sErr = "Nothing to forward."; return -1; }
            DataTable oRows = RoutingRows(dsWorkflow.Tables[0], "TSK", ref sErr);
            if (oRows == null || oRows.Rows.Count == 0) return -1;
            DataTable oUsers = Db.Table(oTools, ref sErr, "SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE COALESCE(USERDISABLED, 0) = 0 AND LOGIN_NAME <> {0} ORDER BY LOGIN_NAME", oTools.LoginName);
            DataTable oPick = frmPick.Pick("Forward to", oUsers);
            if (oPick == null) { iOption = 0; return 0; }
            iOption = 1;
            List<string> lstSql = new List<string>();
            foreach (DataRow oRow in oRows.Rows)
            {
                lstSql.Add(Db.Sql(oTools, "UPDATE WF_RUN_ROUTING_HISTORY SET SENT_TO = {0}, SENT_BY = {1}, SENT_DATE = {4}, IS_READ = 0 WHERE ROUTING_ID = {2} AND ROUTING_SUB_ID = {3}",
                    oPick.Rows[0]["LOGIN_NAME"].ToString(), oTools.LoginName, Db.Col(oRow, "ROUTING_ID"), Db.Col(oRow, "ROUTING_SUB_ID"), Db.Now(oTools)));
            }
            return Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        /// <summary>
        /// Opens the routing window for the objects of <paramref name="dsWorkflow"/> (routing tabs), or shows their workflow
        /// (other tabs). 1 on success with <paramref name="iCancel"/> 1 when the user cancelled; -1 on failure.
        /// </summary>
        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab eTab, DataSet dsWorkflow, cWorkFlow.SendUIOption eUIOption, ref int iCancel, ref string sErr)
        {
            if (!Db.HasRows(dsWorkflow)) { sErr = "No workflow item selected."; return -1; }
            if (!IsRoutingTab(eTab)) return ShowObjects(eTab, dsWorkflow.Tables[0], ref sErr);
            DataTable oRows = RoutingRows(dsWorkflow.Tables[0], "TSK", ref sErr);
            if (oRows == null) return -1;
            if (oRows.Rows.Count == 0) { sErr = "The item does not wait on you in its workflow."; return -1; }
            string sComments = string.Empty;
            int iNext = -1;
            if (!frmRoute.Ask(oWorkFlow, oRows, eUIOption == cWorkFlow.SendUIOption.WithButton || eUIOption == cWorkFlow.SendUIOption.UI, ref sComments, ref iNext))
            {
                iCancel = 1;
                return 1;
            }
            iCancel = 0;
            if (iNext == -2) return oWorkFlow.CloseRoute(oRows, ref sErr);
            DataTable oFailed = new DataTable();
            oFailed.Columns.Add("TASK_ID", typeof(int));
            oFailed.Columns.Add("ERROR_TEXT", typeof(string));
            if (RouteAll(oRows, iNext, sComments, oFailed) > 0)
            {
                sErr = string.Join(Environment.NewLine, oFailed.AsEnumerable().Select(r => r["ERROR_TEXT"].ToString()).ToArray());
                return -1;
            }
            return 1;
        }

        /// <summary>As the routing window without the cancel flag.</summary>
        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab eTab, DataSet dsWorkflow, cWorkFlow.SendUIOption eUIOption, ref string sErr)
        {
            int iCancel = 0;
            return ShowWorkFlow(eTab, dsWorkflow, eUIOption, ref iCancel, ref sErr);
        }

        /// <summary>Opens the tab for the objects of <paramref name="dsWorkflow"/> (routing tabs route, others show the workflow).</summary>
        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab eTab, DataSet dsWorkflow, ref string sErr)
        {
            int iCancel = 0;
            return ShowWorkFlow(eTab, dsWorkflow, cWorkFlow.SendUIOption.UI, ref iCancel, ref sErr);
        }

        /// <summary>Shows one object's workflow on the given tab.</summary>
        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab eTab, int iObjectId, string sObjectType, ref string sErr)
        {
            DataTable oDt = new DataTable();
            oDt.Columns.Add("OBJECT_ID", typeof(int));
            oDt.Columns.Add("OBJECT_TYPE", typeof(string));
            oDt.Rows.Add(iObjectId, sObjectType);
            if (IsRoutingTab(eTab))
            {
                DataSet oDs = new DataSet();
                oDs.Tables.Add(oDt);
                return ShowWorkFlow(eTab, oDs, cWorkFlow.SendUIOption.UI, ref sErr);
            }
            return ShowObjects(eTab, oDt, ref sErr);
        }

        /// <summary>Tabs that route the objects.</summary>
        private static bool IsRoutingTab(cWorkFlow.DefaultWorkflowTab eTab)
        {
            return eTab == cWorkFlow.DefaultWorkflowTab.ROUTE || eTab == cWorkFlow.DefaultWorkflowTab.Send || eTab == cWorkFlow.DefaultWorkflowTab.RouteOptions
                || eTab == cWorkFlow.DefaultWorkflowTab.optRouteOption || eTab == cWorkFlow.DefaultWorkflowTab.Quick || eTab == cWorkFlow.DefaultWorkflowTab.Sequence;
        }

        /// <summary>Shows the workflow of the first object of the rows: its stages and open holders, or its routing history.</summary>
        private int ShowObjects(cWorkFlow.DefaultWorkflowTab eTab, DataTable dtRows, ref string sErr)
        {
            DataRow oRow = dtRows.Rows[0];
            int iObject = Db.Col(oRow, "OBJECT_ID", Db.Col(oRow, "TASK_ID"));
            string sType = Db.Str(oRow, "OBJECT_TYPE");
            if (sType.Length < 2) sType = "TSK";
            DataSet oDs = null;
            DataTable oShow;
            string sCaption;
            if (eTab == cWorkFlow.DefaultWorkflowTab.TRANSACTIONLOG)
            {
                if (oWorkFlow.GetRoutHistory(iObject, sType, ref oDs, ref sErr) != 1) return -1;
                oShow = oDs.Tables[0];
                sCaption = "Routing history";
            }
            else if (eTab == cWorkFlow.DefaultWorkflowTab.Current_Stage || eTab == cWorkFlow.DefaultWorkflowTab.Inbox_c || eTab == cWorkFlow.DefaultWorkflowTab.Tasks)
            {
                oShow = oWorkFlow.OpenRows(sType, new[] { iObject }, eTab == cWorkFlow.DefaultWorkflowTab.Inbox_c ? oTools.LoginName : null, ref sErr);
                if (oShow == null) return -1;
                sCaption = "Current stage";
            }
            else
            {
                oShow = Db.Table(oTools, ref sErr,
                    "SELECT SD.SL_NO, SD.STAGE_NAME, SD.TIME_ALLOT, CASE WHEN EXISTS (SELECT 1 FROM WF_RUN_STAGE_STATUS S WHERE S.RUN_ID = WR.RUN_ID AND S.STAGE_ID = SD.STAGE_ID AND S.STATUS = 0) THEN 'Current' " +
                    "WHEN EXISTS (SELECT 1 FROM WF_RUN_STAGE_STATUS S WHERE S.RUN_ID = WR.RUN_ID AND S.STAGE_ID = SD.STAGE_ID) THEN 'Done' ELSE '' END AS STAGE_STATUS " +
                    "FROM WF_RUN WR INNER JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID = WR.WF_TEAM_ID WHERE WR.OBJECT_TYPE = {0} AND WR.OBJECT_ID = {1} " +
                    "AND WR.RUN_ID = (SELECT MAX(RUN_ID) FROM WF_RUN WHERE OBJECT_TYPE = {0} AND OBJECT_ID = {1}) ORDER BY SD.SL_NO", sType, iObject);
                if (oShow == null) return -1;
                sCaption = "Workflow";
            }
            if (oShow.Rows.Count == 0 && eTab != cWorkFlow.DefaultWorkflowTab.TRANSACTIONLOG)
            {
                bool bHas = false; int iActive = 0;
                oWorkFlow.HasWorkFlow(iObject, sType, ref bHas, ref iActive, ref sErr);
                if (!bHas) { sErr = "No workflow is assigned."; System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName); return 0; }
            }
            frmPick.ShowRows(sCaption, oShow);
            return 1;
        }

        #endregion

        #region Teams

        /// <summary>
        /// Lets the user pick a workflow team (WF_TEAM_MST); with <paramref name="bOnlyNonDocumentTasks"/> only the teams for tasks
        /// without documents, else the others. The picked team is the first row of <paramref name="dsTeam"/>.
        /// </summary>
        public int Get_WFTeam(ref DataSet dsTeam, ref bool bOnlyNonDocumentTasks, ref string sErr, int iCurrentTeamId)
        {
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT WF_TEAM_ID, WF_TEAM_NAME, WF_ID FROM WF_TEAM_MST WHERE COALESCE(IS_NON_DOC_TASK, 0) = {0} ORDER BY WF_TEAM_NAME",
                bOnlyNonDocumentTasks ? 1 : 0);
            if (oDt == null) return -1;
            DataTable oPick = frmPick.Pick("Workflow teams", oDt);
            dsTeam = new DataSet();
            if (oPick != null) dsTeam.Tables.Add(oPick);
            return 1;
        }

        #endregion
    }
}

// Extension methods in the global namespace, so the callers find them without importing the module.
/// <summary>The variants of the calls that hand their results back through out parameters.</summary>
public static class CommonSearchOutCalls
{
    /// <summary>BulkRoute with out parameters.</summary>
    public static int BulkRoute(this Workflow.CommonSearch oSearch, ref DataSet dsSelected, string sObjectType, out DataSet dsFailed, out string sMessage)
    {
        dsFailed = new DataSet();
        sMessage = string.Empty;
        return oSearch.BulkRoute(ref dsSelected, sObjectType, ref dsFailed, ref sMessage);
    }

    /// <summary>ShowWorkFlow (routing window) with out parameters.</summary>
    public static int ShowWorkFlow(this Workflow.CommonSearch oSearch, Workflow.cWorkFlow.DefaultWorkflowTab eTab, DataSet dsWorkflow, Workflow.cWorkFlow.SendUIOption eUIOption, out int iCancel, out string sErr)
    {
        iCancel = 0;
        sErr = string.Empty;
        return oSearch.ShowWorkFlow(eTab, dsWorkflow, eUIOption, ref iCancel, ref sErr);
    }
}
