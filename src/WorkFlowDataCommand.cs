using System;
using Shared;

namespace WorkBreakdown
{
    /// <summary>
    /// Workflow data checks of the task workspace.
    /// </summary>
    public class WorkFlowDataCommand
    {
        private Tools oTools;

        /// <summary>Creates the checks on the session's Tools.</summary>
        public WorkFlowDataCommand(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Checks that time may be booked on a task of a guided workflow: the routing iRoutingId of run
        /// iRunId on task iTaskId must still be pending for the signed-in user (not yet moved to the
        /// history by a route). Returns 1 when it is, -1 when it is not or the check fails.
        /// </summary>
        public int CheckInsertTSS(int iRoutingId, int iRunId, int iTaskId)
        {
            string sValue = string.Empty;
            string sErr = string.Empty;
            try
            {
                string sSql = "SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WFRH INNER JOIN WF_RUN WR ON WR.RUN_ID = WFRH.RUN_ID" +
                              " WHERE WFRH.ROUTING_ID = " + iRoutingId + " AND WFRH.RUN_ID = " + iRunId +
                              " AND WR.OBJECT_ID = " + iTaskId + " AND WR.OBJECT_TYPE = 'TSK' AND WFRH.STATUS = 0" +
                              " AND WFRH.SENT_TO = N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                if (oTools.GetFieldValue(sSql, ref sValue, ref sErr) != 1)
                    throw new Exception(sErr);
                return oTools.ConvertToInt(sValue) > 0 ? 1 : -1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckInsertTSS", "WorkFlowDataCommand", "WorkBreakdown");
                }
                catch { }
                return -1;
            }
        }
    }
}
