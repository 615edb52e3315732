/*
 * Flags rule-validation problems on tasks in one work breakdown structure and attaches them as a
 * COMMENT column on the caller's task list. ValidateRules first runs one SQL batch through
 * oTools.GetData that collects, per task, each failed rule check into a temporary table. It then
 * joins the messages into one string per task. The flagged task ids become a TaskId filter row for
 * oNCLWBS.GetTaskList, which fills oDsTasksDummy with the listed columns for those tasks. The
 * COMMENT values are then merged onto the matching rows by TASK_ID. The enums beside it are plain
 * value sets used elsewhere in the partial class.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Shared;

namespace WorkBreakdown
{
    public partial class WBSTools
    {
        /// <summary>
        /// Marks a pending clipboard action on tasks; None (0) means nothing is pending.
        /// </summary>
        public enum TaskOperation
        {
            None = 0,
            Copy = 1,
            Cut = 2,
        }

        /// <summary>
        /// Selects which of the three date sets a value refers to, numbered 0 to 2.
        /// </summary>
        public enum PFA
        {
            PLAN = 0,
            FORECAST = 1,
            ACTUAL = 2,
        }

        /// <summary>
        /// Reporting period length; only the two values 0 and 1 exist.
        /// </summary>
        public enum Interval
        {
            Weekly = 0,
            Monthly = 1
        }

        /// <summary>
        /// Answer from a message window; Unknown is -1, kept apart from Not_specified (0) so an
        /// unset answer differs from an unanswered one.
        /// </summary>
        public enum MessageWindowStatus
        {
            Unknown = -1,
            Not_specified = 0,
            Yes = 1,
            No = 2,
            YesToAll = 3,
            NoToAll = 4
        }

        /// <summary>
        /// oDsTasksDummy is filled only when at least one task fails a check. With nothing flagged,
        /// or with iWBS_ID not above zero, it is left untouched. iTASK_ID above zero narrows every
        /// check to that single task.
        /// </summary>
        public void ValidateRules(ref DataSet oDsTasksDummy, int iWBS_ID, int iTASK_ID)
        {

            string[] sSql = new string[2];
            DataSet dsTemp = new DataSet();
            string sMsg = string.Empty;
            int iRtnVal = -1;

            try
            {
                // A zero or negative structure id skips all work, so no query runs and no message
                // is shown.
                if (iWBS_ID > 0)
                {
                    // The first check flags a task when two of its rules in the same revision are
                    // out of order. A rule with a higher completion percentage must not finish
                    // earlier. For example, a 50% rule planned for 10 March beside a 25% rule
                    // planned for 20 March marks the task.
                    sSql[0] = "*," +
                            " SELECT DISTINCT TASK_ID,COMMENT INTO #TASK_COMMENT FROM  (" +
                            " SELECT DISTINCT TASK_ID,'Planned dates for the rules are not sequential' COMMENT" +
                            " FROM WBS_DETAILS WHERE TASK_ID IN " +
                            " (SELECT DISTINCT WR.TASK_ID " +
                            " FROM WBS_TASK_RULES WR " +
                            " INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=WR.TASK_ID " +
                            " INNER JOIN WBS_TASK_RULES WR1 ON WR1.TASK_ID=WR.TASK_Id " +
                            " AND WR1.TASK_REV_NO=WR.TASK_REV_NO " +
                            " AND WR1.RULE_ID<>WR.RULE_ID " +
                            " AND ISNULL(WR.COMPLETION_PERCENTAGE,0)>ISNULL(WR1.COMPLETION_PERCENTAGE,0) " +
                            " AND WR.PLAN_FINISH_DATE<WR1.PLAN_FINISH_DATE " +
                            " WHERE WD.WBS_ID=" + iWBS_ID +
                            " AND WR.PLAN_FINISH_DATE IS NOT NULL ";
                    // The same task filter is appended inside each of the four subqueries, so
                    // every check is narrowed the same way.
                    if (iTASK_ID > 0)
                        sSql[0] += " AND WR.TASK_ID =" + iTASK_ID;

                    sSql[0] += ")" +
                        " UNION " +
                        " SELECT DISTINCT TASK_ID,'Forecast dates for the rules are not sequential' COMMENT" +
                        " FROM WBS_DETAILS " +
                        " WHERE TASK_ID IN " +
                        "	( SELECT DISTINCT WR.TASK_ID " +
                        "	FROM WBS_TASK_RULES WR " +
                        "	INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=WR.TASK_ID " +
                        "	INNER JOIN WBS_TASK_RULES WR1 ON WR1.TASK_ID=WR.TASK_Id " +
                        "	AND WR1.TASK_REV_NO=WR.TASK_REV_NO " +
                        "	AND WR1.RULE_ID<>WR.RULE_ID " +
                        "	AND ISNULL(WR.COMPLETION_PERCENTAGE,0)>ISNULL(WR1.COMPLETION_PERCENTAGE,0) " +
                        "	AND WR.FORECAST_FINISH_DATE<WR1.FORECAST_FINISH_DATE " +
                        "	WHERE WD.WBS_ID=" + iWBS_ID + " AND WR.FORECAST_FINISH_DATE IS NOT NULL ";
                    if (iTASK_ID > 0)
                        sSql[0] += " AND WR.TASK_ID =" + iTASK_ID;

                    // Treats a null completion percentage the same as zero, so both count as
                    // missing.
                    sSql[0] += ")" +
                        " UNION " +
                        " SELECT DISTINCT TASK_ID,'Planned Percentage missing for some rules' COMMENT" +
                        " FROM WBS_DETAILS " +
                        " WHERE TASK_ID IN " +
                        "	( SELECT DISTINCT WR.TASK_ID" +
                        "		FROM WBS_TASK_RULES WR" +
                        "		INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=WR.TASK_ID  " +
                        "		WHERE WD.WBS_ID=" + iWBS_ID +
                        "		AND ISNULL(WR.COMPLETION_PERCENTAGE,0)= 0 ";
                    if (iTASK_ID > 0)
                        sSql[0] += " AND WR.TASK_ID =" + iTASK_ID;

                    // The missing-date check only looks at rules whose RULE_TYPE is 0; rules of
                    // other types may lack a plan date without being flagged.
                    sSql[0]+=")"+
                        " UNION " +
                        " SELECT DISTINCT TASK_ID,  "+
                        " 'Planned dates missing for some rules' COMMENT  " +
                        " FROM WBS_DETAILS  " +
                        " WHERE TASK_ID IN " +
                        " (SELECT DISTINCT WR.TASK_ID  " +
                        " FROM WBS_TASK_RULES WR  " +
                        " INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=WR.TASK_ID  " +
                        " WHERE WD.WBS_ID=" + iWBS_ID +
                        "	AND ISNULL(WR.PLAN_FINISH_DATE,0)= 0 AND WR.RULE_TYPE = 0";
                    if (iTASK_ID > 0)
                        sSql[0] += " AND WR.TASK_ID =" + iTASK_ID;

                    // Closes the UNION into #TASK_COMMENT, then folds each task's messages into
                    // one string. FOR XML PATH yields ", A, B", and STUFF removes the first two
                    // characters to leave "A, B". The temporary table is dropped in the same
                    // batch.
                    sSql[0] += "))  AA" +

 "  SELECT A.TASK_ID  " +
 "  ,  " +
 "  COMMENT =  " +
 "   STUFF((SELECT ', ' + COMMENT  " +
 "   FROM #TASK_COMMENT B  " +
 "   WHERE B.TASK_ID = A.TASK_ID  " +
 "   FOR XML PATH('')), 1, 2, '')  " +
 "  FROM #TASK_COMMENT A  " +
 "  GROUP BY A.TASK_ID "+
 "   DROP TABLE #TASK_COMMENT ";

                    // Only a return of 1 is treated as success; any other value ends the method
                    // silently, with no message shown.
                    iRtnVal = oTools.GetData(oTools.Native, sSql, ref dsTemp, ref sMsg);

                    // An empty result means no task broke a rule, and nothing further is fetched.
                    if (iRtnVal == 1)
                    {
                        if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                        {
                            bool bTaskField = false;

                            string sField = string.Empty;
                            string sTaskIds = string.Empty;
                            string sMsg1 = string.Empty;

                            DataSet oDsWbs = new DataSet();

                            Nucleus_GateWay.cWorkBreakdownStructure oNCLWBS = null;

                            DataRow drOUT = null;

                            if (oNCLWBS == null)
                                oNCLWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                            // Builds the filter value from the flagged ids, e.g. tasks 5 and 9
                            // give "5,9".
                            sTaskIds = string.Join(",", dsTemp.Tables[0].AsEnumerable().Select(r => r.Field<int>("TASK_ID")));

                            // A failure to get the filter schema is raised here and reported by
                            // the catch block below.
                            if (oNCLWBS.GetSchemaWBSFilter(ref oDsWbs, ref sMsg1) != NucleusEnumerators.ReturnCode_Nucleus.DBSqlexecutesuccessfully)
                                throw new Exception(sMsg1);

                            // A single INPUT_MAIN row with the TaskId condition limits GetTaskList
                            // to the flagged tasks.
                            drOUT = oDsWbs.Tables["INPUT_MAIN"].NewRow();
                            drOUT["CONDITION"] = (int)EnumWBSFilter.TaskId;
                            drOUT["VALUE"] = sTaskIds.ToString();

                            oDsWbs.Tables["INPUT_MAIN"].Rows.Add(drOUT);

                            // Commits the added filter row so oDsWbs reaches GetTaskList with no
                            // pending changes.
                            oDsWbs.AcceptChanges();

                            // Column list for GetTaskList; it is split on commas, so the embedded
                            // spaces and line breaks stay part of the names.
                            sField = "IS_CHECKEDOUT, TASK_ID, WBS_ID, TASK_REVNO, SLNO, PARENT_ID, TASK_NAME, STATUS, FORECAST_START_DATE,      \r\n                            FORECAST_FINISH_DATE, ACT_START_DATE,CLIENT_REF, ACT_FINISH_DATE, INTR_START_DATE, INTR_FINISH_DATE,PLAN_START_DATE,PLAN_FINISH_DATE, DOC_CREATED_ON,     \r\n                            FORCAST_DATE,  MEETING_DATE, PERCENT_COMPLETED, REMARKS, WF_TEAM_ID, PRIORITY, ACT_START_DATE_MANUAL, ACT_FINISH_DATE_MANUAL,     \r\n                            STATUS_UPDATE_METHOD,  IS_MILESTONE, IS_CUST_SCH, IS_EXPORTABLE, IS_DOCUMENTTASK, IS_SUMMARY,   \r\n                            CUST_WEIGHTAGE,  CONTRIBUTION_TO_PROJECT, BUDGETED_COST, KEY_TASK_ID, BASELINE_START_DATE,  DOC_TASK,     \r\n                            BASELINE_FINISH_DATE, BASELINE_DURATION,CHECKLIST_ID, CHECK_LIST_DESC, DOC_ORGIN_CODE,     \r\n                            ORGIN_NAME_CODE, ORIGIN_NAME " +
                                ", APR_REQ_CODE,  CONSTRAINT_START, CONSTRAINT_FINISH, CONSTRAINT_CREATED_BY,      \r\n                            DOC_NO, SHEET_NO, CLIENT_DOC_NO, VENDOR_DOC_NO, TASK_CHAR_GROUP_ID,  SYSTEM_ID,SYSTEM_CODE,SYSTEM_DESCRIPTION, APP_STATUS_CODE,\r\n                            EXTERNAL_APPLINK_ID, LAST_EDITED_BY, LAST_EDITED_ON, RECIVE_BACK_ON, APPROVED_BY,  APPROVED_BY    \r\n                            ,APPROVED_ON, CLOSED_BY, CLOSED_ON, TASK_LEVEL, TASK_CODE, WORK_PERCENT,    \r\n                            PLANNED_PERCENT, FORECAST_PERCENT, SI_NO, GROUP_CODE,  UOM, QTY, PART_NO, GROUP_DESC, PART_DESCR,    \r\n                            SYS_PART_GENEALOGY_STRING, HAS_DOCUMENT, WF_TEAM_NAME" +
                                ", APR_REQ_DESC,  \r\n                            DOC_ORG_DESC,  GENO_KEY, GENEALOGY_STRING, DOC_GENO_KEY,  DOC_GENEALOGY_STRING,     \r\n                            PART_GENO_KEY,PART_GENEALOGY_STRING, AREACODE_ID, AREA_CODE, AREA_DESCRIPTION, NEXT_MAND_DATE,  \r\n                            HAS_LINKED_TASK, PREDECESSORS, PRED_TASK_IDS, PRED_DETAILS,CAN_VIEW,CAN_EDIT,CANT_VIEW_ALL_CHILD,CLIENT_CODE,RULE_SET_NAME,PROGRESS_VALUE_TYPE,BUDGETED_QUANTITY,WEIGHTAGE,CONVERSION_FACTOR,AS_BUILT_QUANTITY,TASK_UOM,CONTRIBUTION_TOWARDS,ALPHA_VALUE,BETA_VALUE,BETA_INTERVAL,BETA_DISTRIBUTION_TYPE,ORDER_ID";

                            // A result of zero or below is treated as failure, and sMsg carries
                            // the reason.
                            iRtnVal = (int)oNCLWBS.GetTaskList(iWBS_ID, sField.Split(','), bTaskField, ref oDsTasksDummy, ref oDsWbs, ref sMsg);

                            if (iRtnVal <= 0)
                                throw new Exception(sMsg);

                            // Merging needs rows on both sides; an empty task list leaves the
                            // comments unattached.
                            if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0 &&
                                oDsTasksDummy != null && oDsTasksDummy.Tables.Count > 0 && oDsTasksDummy.Tables[0].Rows.Count > 0)
                            {
                                // The key on TASK_ID lets Merge match comment rows to existing
                                // task rows instead of appending them.
                                oDsTasksDummy.Tables[0].PrimaryKey = new DataColumn[] { oDsTasksDummy.Tables[0].Columns["TASK_ID"] };
                                // ToTable(true, ...) keeps distinct TASK_ID and COMMENT pairs.
                                // Merge adds the COMMENT column to the task table if it lacks one.
                                oDsTasksDummy.Tables[0].Merge(new DataView(dsTemp.Tables[0]).ToTable(true, "TASK_ID", "COMMENT"));

                                // Accepting changes keeps the merged comments from showing as
                                // pending edits to callers.
                                oDsTasksDummy.AcceptChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the explicit throws above, ends here as a message box,
                // and the method returns without rethrowing.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    // A failure while writing the error log is ignored, so it cannot replace the
                    // error already shown.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateRules", "frmWBSMain", "WorkbreakDown");
                }
                catch { }
            }
        }
    }
}
