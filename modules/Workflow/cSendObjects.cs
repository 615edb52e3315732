/*
 * Checks and acts on the workspace rows handed in as DataSets or DataTables whose first table
 * carries ROUTING_ID and ROUTING_SUB_ID. The checks query each row's routing-history entry and its
 * stage, and return eRetCodes values with the reason in sErr. The actions gather SQL strings built
 * by Db.Sql into a list and pass them to Db.Exec in one call. ValidateOnComplete runs
 * ValidateOnSend first and then, for tasks only, the checkout check of the wrapped cWorkFlow.
 * SendCopies is static, so it can be called without an instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace Workflow
{
    /// <summary>Checks and actions on the workspace rows (open routing rows) the user sends, copies or completes.</summary>
    public class cSendObjects
    {
        private Tools oTools;
        private readonly cWorkFlow oWorkFlow;

        /// <summary>Creates the object on the shared Tools.</summary>
        public cSendObjects(ref Tools oTools)
        {
            this.oTools = oTools;
            // The cWorkFlow is built on the same Tools, so its queries go to the same connection;
            // ValidateOnComplete uses it for the checkout check.
            oWorkFlow = new cWorkFlow(ref oTools);
        }

        #region Checks

        /// <summary>The rows must still be open and their stage not held. 1 (eRetCodes.Success) when they can be sent.</summary>
        public int ValidateOnSend(cWorkFlow.SendOption eOption, DataSet dsWorkspace, string sObjectName, ref string sErr)
        {
            if (!Db.HasRows(dsWorkspace)) { sErr = "Nothing selected."; return (int)cWorkFlow.eRetCodes.Failure; }
            foreach (DataRow oRow in dsWorkspace.Tables[0].Rows)
            {
                int iRouting = Db.Col(oRow, "ROUTING_ID");
                // Rows without a routing id are skipped, so a set made only of such rows returns
                // Success.
                if (iRouting <= 0) continue;
                string sMsg = string.Empty;
                // Errors go into sMsg so that sErr is only overwritten when the check fails.
                DataTable oDt = Db.Table(oTools, ref sMsg, "SELECT RH.STATUS, WRSS.IS_HELD FROM WF_RUN_ROUTING_HISTORY RH INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WRSS.ROUTING_ID = RH.ROUTING_ID WHERE RH.ROUTING_ID = {0} AND RH.ROUTING_SUB_ID = {1}",
                    iRouting, Db.Col(oRow, "ROUTING_SUB_ID"));
                if (oDt == null) { sErr = sMsg; return (int)cWorkFlow.eRetCodes.Failure; }
                // Only the first joined row is checked. A missing row or a STATUS other than 0
                // means the step was already closed.
                if (oDt.Rows.Count == 0 || Db.ToInt(oDt.Rows[0]["STATUS"], 0) != 0) { sErr = sObjectName + ": already routed."; return (int)cWorkFlow.eRetCodes.Failure; }
                // The hold test comes after the open test, so a closed row whose stage is held
                // reports "already routed".
                if (Db.ToInt(oDt.Rows[0]["IS_HELD"], 0) == 1) { sErr = sObjectName + ": the stage is on hold."; return (int)cWorkFlow.eRetCodes.Failure; }
            }
            return (int)cWorkFlow.eRetCodes.Success;
        }

        /// <summary>As ValidateOnSend, and no linked document of the tasks may be checked out.</summary>
        public int ValidateOnComplete(DataSet dsSelected, string sObjectName, string sObjectType, ref string sErr)
        {
            if (ValidateOnSend(cWorkFlow.SendOption.Normal, dsSelected, sObjectName, ref sErr) != 1) return -1;
            // Non-task objects skip the checkout check and pass. For tasks, validateCheckOut
            // returns 0 when documents are checked out, so callers can get 0 here as well as -1.
            return sObjectType == "TSK" ? oWorkFlow.validateCheckOut(dsSelected, 11, ref sErr) : 1;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Completes the run at the current stage: all its open rows close, its stages end and the run ends (a task run
        /// completes its task).
        /// </summary>
        public int CompleteObject(int iRunId, int iRoutingId, cWorkFlow.WorkflowType eType, DataSet dsSelected, DataTable dtAttributes, DataTable dtOSV, DataSet dsOSV, ref string sErr)
        {
            DataTable oRun = Db.Table(oTools, ref sErr, "SELECT RUN_ID, OBJECT_TYPE, OBJECT_ID FROM WF_RUN WHERE RUN_ID = {0}", iRunId);
            if (oRun == null) return -1;
            // A null table means the query failed and Db.Table has already set sErr. An empty
            // table means the run id does not exist.
            if (oRun.Rows.Count == 0) { sErr = "Workflow run " + iRunId + " not found."; return -1; }
            // One timestamp is used for every statement, so all the closed rows share the same
            // ACTION_DATE.
            DateTime dtNow = Db.Now(oTools);
            // Every open row of the run is closed with ROUTE_STATUS 5, whatever its routing. Every
            // stage of the run and the run itself are ended too.
            List<string> lstSql = new List<string>
            {
                Db.Sql(oTools, "UPDATE WF_RUN_ROUTING_HISTORY SET STATUS = 1, ROUTE_STATUS = 5, ACTION_DATE = {1} WHERE RUN_ID = {0} AND STATUS = 0", iRunId, dtNow),
                Db.Sql(oTools, "UPDATE WF_RUN_STAGE_STATUS SET STATUS = 1 WHERE RUN_ID = {0}", iRunId),
                Db.Sql(oTools, "UPDATE WF_RUN SET STATUS = 1 WHERE RUN_ID = {0}", iRunId)
            };
            // The object type is read from WF_RUN, not from the selected rows.
            if (Db.Str(oRun.Rows[0], "OBJECT_TYPE") == "TSK")
            {
                // COALESCE keeps an actual finish date that is already set, while CLOSED_ON is
                // always set to now.
                lstSql.Add(Db.Sql(oTools, "UPDATE WBS_DETAILS SET STATUS = {0}, PERCENT_COMPLETED = 100, ACT_FINISH_DATE = COALESCE(ACT_FINISH_DATE, {1}), CLOSED_BY = {2}, CLOSED_ON = {1} WHERE TASK_ID = {3}",
                    (int)Shared.NucleusEnumerators.TaskStatus.CMPD, dtNow, oTools.LoginName, Db.Col(oRun.Rows[0], "OBJECT_ID")));
            }
            return Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        /// <summary>Gives a copy of each row (same stage, a new ROUTING_SUB_ID) to each of the users.</summary>
        internal static int SendCopies(Tools oTools, DataTable dtRows, IEnumerable<string> lstUsers, string sComments, ref string sErr)
        {
            DateTime dtNow = Db.Now(oTools);
            List<string> lstSql = new List<string>();
            foreach (DataRow oRow in dtRows.Rows)
            {
                int iRouting = Db.Col(oRow, "ROUTING_ID");
                if (iRouting <= 0) continue;
                // The highest existing sub id is read once per row, and each user takes the next
                // number. For example, with a maximum of 3 and two users, the copies get sub ids 4
                // and 5. Db.Int returns 0 when the routing has no rows.
                int iSub = Db.Int(oTools, 0, "SELECT MAX(ROUTING_SUB_ID) FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = {0}", iRouting);
                foreach (string sUser in lstUsers)
                {
                    iSub++;
                    // The copy takes the routing, run, guided flag and sequence from the row being
                    // copied. Both stage columns are set to that row's SENT_TO_STAGE_ID, so the
                    // copy stays at the same stage, open (STATUS 0) with ROUTE_SUB_TYPE 1.
                    lstSql.Add(Db.Sql(oTools,
                        "INSERT INTO WF_RUN_ROUTING_HISTORY (ROUTING_ID, ROUTING_SUB_ID, RUN_ID, GUIDED_UNGUIDED, SENT_BY, SENT_DATE, FROM_STAGE_ID, SENT_TO_STAGE_ID, SENT_TO, ROUTING_COMMENTS, SEQUENCE, STATUS, ROUTE_STATUS, IS_READ, ROUTE_SUB_TYPE, PROGRESS_MODE) " +
                        "SELECT ROUTING_ID, {1}, RUN_ID, GUIDED_UNGUIDED, {2}, {3}, SENT_TO_STAGE_ID, SENT_TO_STAGE_ID, {4}, {5}, SEQUENCE, 0, 0, 0, 1, 0 FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = {0} AND ROUTING_SUB_ID = {6}",
                        iRouting, iSub, oTools.LoginName, dtNow, sUser, sComments, Db.Col(oRow, "ROUTING_SUB_ID")));
                }
            }
            // This also happens when the user list is empty, because no INSERT is queued.
            if (lstSql.Count == 0) { sErr = "The selected items have no open workflow step."; return -1; }
            return Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        /// <summary>Draws the routing history (from GetRoutHistory) into the diagram control: one box per step, top to bottom.</summary>
        public void DrawRoutingHistory(Lassalle.Flow.AddFlow afDiagram, DataSet dsHistory)
        {
            if (afDiagram == null) return;
            // The diagram is cleared before the data check, so an empty history leaves it blank.
            afDiagram.Controls.Clear();
            if (!Db.HasRows(dsHistory)) return;
            int iTop = 8;
            foreach (DataRow oRow in dsHistory.Tables[0].Rows)
            {
                // STATUS defaults to 1, so only rows that are explicitly open (0) are shown in
                // yellow.
                Label lblStep = new Label
                {
                    AutoSize = true,
                    BorderStyle = BorderStyle.FixedSingle,
                    BackColor = Db.Col(oRow, "STATUS", 1) == 0 ? Color.LightYellow : Color.Honeydew,
                    Location = new Point(8, iTop),
                    Text = Db.Str(oRow, "FROM_STAGE_NAME") + " \u2192 " + Db.Str(oRow, "TO_STAGE_NAME") + "   " + Db.Str(oRow, "SENT_BY") + " \u2192 " + Db.Str(oRow, "SENT_TO")
                        + "   " + Db.Str(oRow, "SENT_DATE") + (Db.Str(oRow, "ROUTING_COMMENTS").Length > 0 ? "   \u201C" + Db.Str(oRow, "ROUTING_COMMENTS") + "\u201D" : "")
                };
                afDiagram.Controls.Add(lblStep);
                // Each step sits 28 pixels below the one before it; the third step is placed at 8
                // + 2 × 28 = 64.
                iTop += 28;
            }
        }

        #endregion
    }
}
