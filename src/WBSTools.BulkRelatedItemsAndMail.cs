/*
 * Prepares grid and workflow data for work breakdown tasks and sends related mail. Two helpers
 * rewrite a grid DataSet in place. One prefixes each group caption with a letter, using
 * ConVertValuetoStrig to turn a count into that letter. The other adds a display-name column that
 * marks mandatory fields with an asterisk. Lookup methods build SQL text and read through
 * oTools.GetData or GetFieldValue, and most of them catch their own errors and report them through
 * a message box, oTools.ErrorLog or both. BulkAddRelatedItem merges copied rows into a task list
 * for BulkAddItem, which checks document access before opening a bulk attachment form;
 * AssignStartWorkflow fills a start-workflow schema per task with mail text from GetMailMessage,
 * and SendTimeSheetAlert mails the user budgeted against logged hours.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Shared;
using Shared.Enumerators;
using Shared.NucleusEnumerators;
using Utilities;
using DevExpress.XtraGrid.Views.Grid;
using EPCBL;
using Workflow;
using WSecurity;

namespace WorkBreakdown
{
    public partial class WBSTools
    {
        /// <summary>
        /// Prefixes every GROUP_NAME in Tables[0] with a letter for its group, so captions read "A.
        /// ...", "B. ..." in the order each group first appears when rows are sorted by SL_NO.
        /// Distinct names come from the sorted view, and matching rows of the underlying table are
        /// then renamed in place. Errors are only logged. Example: groups "Design" then "B. Build"
        /// give "A. Design", while "B. Build" already has its letter and stays as it is.
        /// </summary>
        private void PropertiesShowBasedOnGroupCaption(ref DataSet oDsGridData)
        {
            DataTable hTable = null;
            DataRow[] hTasks = null; 
            DataTable oDtRefreshedWBSTable;
            int i = 0;
            String sLetter = string.Empty;
            string sErr = string.Empty;
            string sOld = string.Empty;
            try
            {
                // The sort fixes the order of the distinct list built below, which in turn decides
                // which letter each group receives.
                oDsGridData.Tables[0].DefaultView.Sort = frmTaskDetails.UICustomizationDSColumns.SL_NO.ToString();
                if (oDsGridData != null && oDsGridData.Tables.Count > 0 && oDsGridData.Tables[0].Rows.Count > 0)
                {
                    oDtRefreshedWBSTable = oDsGridData.Tables[0].DefaultView.ToTable();
                    hTable = new DataTable();
                    // ToTable(true, column) keeps one row per distinct GROUP_NAME from the sorted
                    // view, so hTable is a separate snapshot of the old names and does not change
                    // as rows are renamed below.
                    hTable = oDsGridData.Tables[0].DefaultView.ToTable(true, frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString());
                }
                if (hTable != null && hTable.Rows.Count > 0)
                {
                    for (int iRowIDx = 0; iRowIDx < hTable.Rows.Count; iRowIDx++)
                    {
                        // i counts groups from 1, so the first group gets "A", the second "B", and
                        // so on.
                        i = i + 1;
                        ConVertValuetoStrig(i, ref sLetter, ref sErr);

                        // The old group name goes through oTools.CompileSQL before being quoted in
                        // the filter, and Select searches the whole table, so every row with that
                        // exact name is found wherever it sits.
                        hTasks = oDsGridData.Tables[0].DefaultView.Table.Select(frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString() + "='" + oTools.CompileSQL(hTable.Rows[iRowIDx][frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()].ToString()) + "'");
                        for (int iIDx = 0; iIDx < hTasks.Length; iIDx++)
                        {
                            // This check makes the step repeatable: a name that already starts
                            // with its own letter and a dot is not prefixed again.
                            if (!hTasks[iIDx][frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()].ToString().StartsWith(sLetter + "."))
                            {
                                // A name with a dot keeps everything after its first dot and gets
                                // the new letter in front; with letter "A", "C. Design" yields "
                                // Design" and becomes "A. Design", keeping the original spacing.
                                if (hTasks[iIDx][frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()].ToString().Contains("."))
                                {
                                    sOld = hTasks[iIDx][frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()].ToString().Substring(hTasks[iIDx][frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()].ToString().IndexOf(".") + 1, hTasks[iIDx][frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()].ToString().Length - 1 - hTasks[iIDx][frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()].ToString().IndexOf("."));
                                    hTasks[iIDx][frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()] = sLetter + "." + sOld;
                                }
                                else
                                {
                                    // A name with no dot gets the letter, a dot and a space, so
                                    // "Design" becomes "A. Design".
                                    hTasks[iIDx][frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()] = sLetter + ". " + hTasks[iIDx][frmTaskDetails.UICustomizationDSColumns.GROUP_NAME.ToString()].ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Logging sits in its own try so that a failure while logging cannot escape
                    // the method.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowBasedOnGroupCaption", "WBSTools", "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                hTable = null;
                hTasks = null;
                oDtRefreshedWBSTable = null;
            }
        }

        /// <summary>
        /// Adds FIELD_DISPLAY_NAME to Tables[0] and Tables[2] and fills it from FIELD_DESC,
        /// appending "*" when IS_MANDATORY trims to "1"; "Start Date" with IS_MANDATORY " 1" shows
        /// as "Start Date*". Nothing happens unless the DataSet has at least three tables and both
        /// Tables[0] and Tables[2] have rows, and Tables[1] is never touched. Exceptions are caught
        /// and ignored, so a missing source column leaves the new column unfilled from the failing
        /// row on.
        /// </summary>
        private void SetDisplayNames(ref DataSet oDsGridData)
        {
            try
            {
                if (oDsGridData != null && oDsGridData.Tables.Count > 2 && oDsGridData.Tables[0].Rows.Count > 0 && oDsGridData.Tables[2].Rows.Count > 0)
                {
                    // The column is added only when absent, so calling the method again on the
                    // same DataSet simply overwrites the earlier values.
                    if (!oDsGridData.Tables[0].Columns.Contains(frmTaskDetails.UICustomizationDSColumns.FIELD_DISPLAY_NAME.ToString()))
                    {
                        oDsGridData.Tables[0].Columns.Add(frmTaskDetails.UICustomizationDSColumns.FIELD_DISPLAY_NAME.ToString(), typeof(string));
                    }

                    for (int i = 0; i < oDsGridData.Tables[0].Rows.Count; i++)
                    {
                        if (oDsGridData.Tables[0].Rows[i][frmTaskDetails.UICustomizationDSColumns.IS_MANDATORY.ToString()].ToString().Trim().Equals("1"))
                        {
                            oDsGridData.Tables[0].Rows[i][frmTaskDetails.UICustomizationDSColumns.FIELD_DISPLAY_NAME.ToString()] = oDsGridData.Tables[0].Rows[i][frmTaskDetails.UICustomizationDSColumns.FIELD_DESC.ToString()] + "*";
                        }
                        else
                        {
                            oDsGridData.Tables[0].Rows[i][frmTaskDetails.UICustomizationDSColumns.FIELD_DISPLAY_NAME.ToString()] = oDsGridData.Tables[0].Rows[i][frmTaskDetails.UICustomizationDSColumns.FIELD_DESC.ToString()];
                        }
                    }

                    // The same steps as for Tables[0], repeated for Tables[2].
                    if (!oDsGridData.Tables[2].Columns.Contains(frmTaskDetails.UICustomizationDSColumns.FIELD_DISPLAY_NAME.ToString()))
                    {
                        oDsGridData.Tables[2].Columns.Add(frmTaskDetails.UICustomizationDSColumns.FIELD_DISPLAY_NAME.ToString(), typeof(string));
                    }

                    for (int i = 0; i < oDsGridData.Tables[2].Rows.Count; i++)
                    {
                        if (oDsGridData.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.IS_MANDATORY.ToString()].ToString().Trim().Equals("1"))
                        {
                            oDsGridData.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.FIELD_DISPLAY_NAME.ToString()] = oDsGridData.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.FIELD_DESC.ToString()]+"*";
                        }
                        else
                        {
                            oDsGridData.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.FIELD_DISPLAY_NAME.ToString()] = oDsGridData.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.FIELD_DESC.ToString()];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Turns a 1-based count into one uppercase letter by adding 64, so 1 gives 65 ("A") and 3
        /// gives 67 ("C"); 1 has its own branch, but the general formula would give the same value.
        /// The letter goes to sValue and 1 is returned, or -1 after logging if an exception occurs.
        /// Counts above 26 give characters past "Z", for example "[" for 27. rsErr is never
        /// written.
        /// </summary>
        private int ConVertValuetoStrig(int iCount, ref String sValue, ref string rsErr)
        {
            int iValue = 0;
            try
            {
                if (iCount == 1)
                {
                    iValue = 65;
                }
                else
                {
                    iValue = iCount + 64;
                }
                sValue = new String((char)iValue, 1);
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ConVertValuetoStrig", "WBSTools", "WorkBreakDown");
                }
                catch { }
                return -1;
            }
        }
        /// <summary>
        /// Fetches the workflow team linked to a task's order system, order area, document and
        /// task, passing all four queries to oTools.GetData in one call that fills Existing_WFInfo
        /// by ref. Each query renames its team id to WFT_ID, so results can be read with one column
        /// name. The system query needs a PART_GROUP_MSTR row whose GROUP_CODE matches SYSTEM_CODE.
        /// Errors are shown in a message box and logged.
        /// </summary>
        public void GetExistingTaskWfInfo(int SysId, int AreaId, int DocGenoKey, int TaskGenoKey, int iOrderId, ref DataSet Existing_WFInfo)
        {
            string sErr = string.Empty;
            string[] Sql = new string[4];
            try
            {

                //Workflow Team Info
                Sql[0] = "*, " +
                               "SELECT " +
                                   "ORDER_SYSTEM.ORD_SYS_ID," +
                                   "ORDER_SYSTEM.SYSTEM_CODE, " +
                                   "ORDER_SYSTEM.DESCRIPTION, " +
                                   "ORDER_SYSTEM.WF_TEAM_ID AS WFT_ID ," +
                                   "WTM.WF_TEAM_NAME, " +
                                   "ORDER_SYSTEM.FILTER_TASK_RES_SYSTEM " +
                               " FROM " +
                                   "ORDER_SYSTEM " +
                               "INNER JOIN PART_GROUP_MSTR ON  " +
                                   "ORDER_SYSTEM.SYSTEM_CODE = PART_GROUP_MSTR.GROUP_CODE " +
                               "LEFT JOIN WF_TEAM_MST WTM ON " +
                                   "ORDER_SYSTEM.WF_TEAM_ID = WTM.WF_TEAM_ID " +
                                " WHERE ORDER_SYSTEM.ORDER_ID=" + iOrderId + " AND ORD_SYS_ID =" + SysId;

                // The LEFT JOIN keeps the area row even when it has no team, leaving WF_TEAM_NAME
                // and WFT_ID null; the system query above joins its team the same way.
                Sql[1] = "*," +
                                "SELECT " +
                                    "ORD_AREA_ID,AREA_CODE,AREA_DESCRIPTION , WF_TEAM_NAME, " +
                                    "ORDER_AREA.WF_TEAM_ID AS WFT_ID " +
                                "FROM " +
                                    "ORDER_AREA  " +
                                "LEFT JOIN WF_TEAM_MST ON " +
                                    "WF_TEAM_MST.WF_TEAM_ID = ORDER_AREA.WF_TEAM_ID  " +
                                "WHERE " +
                                    "ORDER_AREA.ORDER_ID = " + iOrderId +
                               " AND ORD_AREA_ID = " + AreaId;
                // The document and task queries use INNER JOIN to WF_TEAM_MST, so a record whose
                // WORK_FLOW_TEAM_ID has no team row returns no row at all.
                Sql[2] = "*,"+
                            "SELECT " +
                                "WORK_FLOW_TEAM_ID AS WFT_ID,WTM.WF_TEAM_NAME " +
                            "FROM DP_LEVEL_DOC DLD  " +
                            "INNER JOIN WF_TEAM_MST WTM ON " +
                                "WTM.WF_TEAM_ID = DLD.WORK_FLOW_TEAM_ID " +
                            " WHERE GENO_KEY = " + DocGenoKey;
                Sql[3] = "*,"+
                            "SELECT " +
                                "WORK_FLOW_TEAM_ID AS WFT_ID,WTM.WF_TEAM_NAME " +
                            "FROM DP_LEVEL_TASK DLT  " +
                            "INNER JOIN WF_TEAM_MST WTM ON " +
                                "WTM.WF_TEAM_ID = DLT.WORK_FLOW_TEAM_ID " +
                            " WHERE GENO_KEY = " + TaskGenoKey;
                // A negative return from GetData becomes an exception carrying sErr, so it reaches
                // the message-and-log handling below.
                if (oTools.GetData(oTools.Native, Sql, ref Existing_WFInfo, ref sErr) < 0)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetExistingWfInfo", "WBSTools", "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                Sql = null;
            }

        }
        /// <summary>
        /// Reads TASK_REVNO from WBS_DETAILS for the given TASK_ID through oTools.GetFieldValue.
        /// iRevisionNo starts at -1, and the caller gets that value unless GetFieldValue writes
        /// one.
        /// </summary>
        public int GetTasksLatestRevNo(int TaskId)
        {
            string sErr = string.Empty;
            int iRevisionNo = -1;
            try
            {
                // Only a failure that also comes with error text is raised; a non-success code
                // with an empty sErr passes through with no message box.
                if ((oTools.GetFieldValue("TASK_REVNO", "WBS_DETAILS", "TASK_ID = " + TaskId, ref iRevisionNo, ref sErr) != ReturnCodes.SUCCESS && sErr.Length > 0))
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetTasksLatestRevNo", "WBSTools", "WorkBreakdown");
                }
                catch { }
            }
            return iRevisionNo;
        }
        /// <summary>
        /// Mails the logged-in user an HTML table comparing each task's budgeted hours
        /// (CONTRIBUTION_TO_PROJECT) with the hours logged in TSHT_TIME_LOGS. Only the TASK_ID
        /// column of oDsTable is used, to choose which tasks to query. The mail goes through
        /// MailTools.SendMailToOutlook with the current login as the only TO recipient, and its
        /// status is stored but not checked. Exceptions are shown and logged.
        /// </summary>
        public void SendTimeSheetAlert(DataTable oDsTable)
        {
            try
            {
                string[] Sql = new string[1];
                int iStatus = 1;
                DataSet oDsUser = new DataSet();
                string sErr = string.Empty;
                int iDenyExtMail = 0;
                DataSet oDsMailContent = new DataSet();
                DataTable dtTo = new DataTable("TO");
                DataTable dtCc = new DataTable("CC");
                DataTable dtAttachment = new DataTable("ATTACHMENTS");
                DataTable dtBody = oDsTable;
                string sTaskId = string.Empty;
                // The login name goes through CompileSQL and is quoted as a Unicode literal with
                // N'...'.
                Sql[0] = "*,SELECT DENY_EXT_MAIL FROM USER_MSTR WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                iStatus = oTools.GetData(oTools.Native, Sql, ref oDsUser, ref sErr);
                // A status other than 1 only shows message M_6139; the method still goes on to
                // build and send the mail.
                if (iStatus != 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_6139"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                if (oDsUser != null && oDsUser.Tables.Count > 0 && oDsUser.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsUser.Tables[0].Rows[0]["DENY_EXT_MAIL"].ToString(), out iDenyExtMail);
                }
                // Joins the TASK_IDs into a comma list for the IN clause, so rows 12 and 15 give
                // "12,15". A value that does not parse as an int is added as 0.
                for (int iRowIDx = 0; iRowIDx < dtBody.Rows.Count; iRowIDx++)
                {
                    int iTaskIdValue = 0;
                    int.TryParse(dtBody.Rows[iRowIDx]["TASK_ID"].ToString(), out iTaskIdValue);
                    if (iRowIDx == 0)
                        sTaskId = iTaskIdValue.ToString();
                    else
                        sTaskId = sTaskId + "," + iTaskIdValue.ToString();
                }

                Sql[0] = string.Empty;
                // For each task, ACTUAL_DURATION is the sum of logged DURATION (0 when none), and
                // BUDGET_UTILIZATION is the contribution minus that sum, with a null contribution
                // counted as 0. A contribution of 40 with logs of 12 and 10 gives 22 consumed and
                // a balance of 18. ROW_NUMBER fills SL_NO in TASK_ID order.
                Sql[0] = "*,SELECT  ROW_NUMBER() OVER(ORDER BY WD.TASK_ID) AS SL_NO,WD.TASK_NAME, WD.CONTRIBUTION_TO_PROJECT,  ISNULL((SELECT SUM(DURATION)  FROM TSHT_TIME_LOGS WHERE TASK_ID = WD.TASK_ID),0) AS ACTUAL_DURATION, (ISNULL(WD.CONTRIBUTION_TO_PROJECT,0) -  ISNULL((SELECT SUM(DURATION) AS TOTAL_DURATION FROM TSHT_TIME_LOGS WHERE TASK_ID = WD.TASK_ID),0)) AS BUDGET_UTILIZATION FROM  WBS_DETAILS WD WHERE WD.TASK_ID IN(" + sTaskId + ") ORDER BY WD.TASK_ID ASC";
                // The result is fetched into oDsUser, the DataSet used for the user lookup, and
                // the rows below are read from its Tables[0].
                iStatus = oTools.GetData(oTools.Native, Sql, ref oDsUser, ref sErr);

                string sSubject = "Budget Utilization Alert";
                string sBody = " Greetings, <br>\n&nbsp&nbsp&nbsp&nbsp&nbsp Below is the statistics of man hours budgeted for tasks and the actual hours consumed against the same. <br>";
                // The five headers match the five fields written for each row below, in the same
                // order.
                sBody += "\n<table border=\"1\" cellspacing=\"0\" cellpadding=\"1\" style=\"width:1200; border:0.5px solid black;\"><tr bgcolor=\"lightblue\"><th>SL No</th><th>Task Name</th><th>Contribution to Project</th><th>Consumed</th><th>Balance</th></tr>";

                if (oDsUser != null && oDsUser.Tables.Count > 0 && oDsUser.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsUser.Tables[0].Rows.Count; i++)
                    {
                        // Values are written as returned by ToString, so null fields appear as
                        // empty cells.
                        sBody = sBody + "<tr align=\"center\"><td>" + oDsUser.Tables[0].Rows[i]["SL_NO"].ToString() + "</td><td>"
                                        + oDsUser.Tables[0].Rows[i]["TASK_NAME"].ToString() + "</td> <td>"
                                        + oDsUser.Tables[0].Rows[i]["CONTRIBUTION_TO_PROJECT"].ToString() + "</td><td>"
                                        + oDsUser.Tables[0].Rows[i]["ACTUAL_DURATION"].ToString() + "</td> <td>"
                                        + oDsUser.Tables[0].Rows[i]["BUDGET_UTILIZATION"].ToString() + "</td></tr>";
                    }
                }
                sBody += " </table>";
                // The mail DataSet carries three tables named TO, CC and ATTACHMENTS; only TO gets
                // a column and a row, while the other two are added empty.
                oDsMailContent.Tables.Add(dtTo);
                oDsMailContent.Tables.Add(dtCc);
                oDsMailContent.Tables.Add(dtAttachment);
                oDsMailContent.Tables["TO"].Columns.Add("LOGIN_NAME");
                DataRow oDRToNew = oDsMailContent.Tables["TO"].NewRow();
                oDRToNew["LOGIN_NAME"] = oTools.LoginName;
                oDsMailContent.Tables["TO"].Rows.Add(oDRToNew);
                // AcceptChanges marks the new TO row as unchanged before the DataSet is handed to
                // the mailer.
                oDsMailContent.AcceptChanges();
                MailTools oMail = new MailTools(ref oTools);
                iStatus = oMail.SendMailToOutlook(oTools.LoginName, oDsMailContent, sSubject, sBody, 1, ref sErr, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "SendTimeSheetAlert", "WBSTools", "WorkBreakdown");
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Builds the task list for a bulk add of related items and passes it to BulkAddItem, but
        /// only when the class field iStatus is nonzero. oDsCopiedRows is copied first, so
        /// BulkAddItem gets both the merged list and an untouched copy of the input. Returns 1
        /// whether or not any work was done, and -1 after an exception, with sErr set to its
        /// message.
        /// </summary>
        public int BulkAddRelatedItem(Form oFrmMdiParent, DataSet oDsCopiedRows, int iOrderId, string sOrderNo, string sOrderName, ref string sErr)
        {
            WBSFunctions oWBSFunctions = null;
            System.Data.DataSet oDsMultitasks = new DataSet();
            System.Data.DataSet oDsCopiedTasks = new DataSet();
            int iRetVal = -1;
            try
            {
                if (iStatus != 0)
                {
                    oDsCopiedTasks = oDsCopiedRows.Copy();
                    // GetTaskList fills oDsMultitasks by ref, using the copied rows as its input.
                    GetTaskList(ref oDsMultitasks, oDsCopiedRows);
                    try
                    {
                        // The copied rows are merged into the first table, adding any columns it
                        // lacks. Because preserveChanges is false, incoming values overwrite rows
                        // with matching keys. Any merge failure, including oDsMultitasks having no
                        // table, is ignored and the method carries on.
                        oDsMultitasks.Tables[0].Merge(oDsCopiedRows.Tables[0], false, MissingSchemaAction.Add);
                    }
                    catch { }
                    BulkAddItem(oFrmMdiParent, oDsMultitasks, oDsCopiedTasks, iOrderId, sOrderNo, sOrderName);
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                if (sErr.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddRelatedItem", "WBSTools", "WorkBreakdown");
                }
                catch { }
                return -1;

            }

        }
        /// <summary>
        /// Checks that the user may act on the documents of the selected tasks, then opens the bulk
        /// document attachment form for them. The first row supplies TASK_REVNO, WBS_ID and
        /// IS_SUMMARY, each left at -1 if it does not parse. Nothing happens when oDsTasksDummy has
        /// no rows. Errors are shown in a message box, and those outside the security step are also
        /// logged.
        /// </summary>
        private void BulkAddItem(Form oFrmMdiParent, DataSet oDsTasksDummy, DataSet oDsCopiedRows, int iOrderId, string sOrderNo, string sOrderName)
        {
            int iStageId = -1;
            int iTaskRevNo = -1;
            int iWbsId = -1;
            int iIsSummary = -1;
            int iBulkTaskField = 0;
            int iBulkSecuretyMgmt = 0;
            bool bIsFormAvilable = false;
            string sTaskIds = string.Empty;
            string sTaskUniqueId = string.Empty;
            string sErr = string.Empty;
            string sWBSItemType = string.Empty;
            string[] g_ParameterName = new string[1];
            string[] g_ProcParameters = new string[1];
            DataSet oDsTask = new DataSet();
            DataSet oDsParameters = new DataSet();
            DataSet oDsTaskResult = new DataSet();
            DataSet oDsOrderResult = new DataSet();
            DataSet oDsFmFieldSearch = new DataSet();
            DataTable dtTask = new DataTable();
            DataRow oDrTask;
            CSecurity oSecurity = new CSecurity(ref oTools);
            WBSPublicTools oWBSPublicTools = new WBSPublicTools(ref oTools);

            WBSFunctions oWBSFunctions = null;
            try
            {
                if (oDsTasksDummy != null && oDsTasksDummy.Tables.Count > 0 && oDsTasksDummy.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsTasksDummy.Tables[0].Rows[0]["TASK_REVNO"].ToString(), out iTaskRevNo);
                    int.TryParse(oDsTasksDummy.Tables[0].Rows[0]["WBS_ID"].ToString(), out iWbsId);
                    int.TryParse(oDsTasksDummy.Tables[0].Rows[0]["IS_SUMMARY"].ToString(), out iIsSummary);
                    
                    if (oWBSFunctions == null)
                        oWBSFunctions = new WBSFunctions(ref oTools, ref iStatus);


                    DataSet odsResult = null;
                    DataTable dtFMGSecurity = null;
                    bool bAccess = false;
                    bool bIsUserIn_Active = false;
                    string sSecrtyMsg = string.Empty;

                    DataSet oDsTaskIds = new DataSet();
                    DataTable oDTTasksIds = new DataTable();
                    DataTable oDTSelectedTasksIds = new DataTable();


                    try
                    {
                        odsResult = new DataSet();
                        dtFMGSecurity = new DataTable();
                        dtFMGSecurity.Columns.Add("OBJECT_ID", typeof(int));
                        dtFMGSecurity.Columns.Add("GENO_KEY", typeof(int));

                        oDTSelectedTasksIds = new DataTable();
                        oDTSelectedTasksIds.Columns.Add("OBJECT_ID", typeof(int));
                        oDTSelectedTasksIds.Columns.Add("GENO_KEY", typeof(int));
                        DataRow dRow;
                        // Each task becomes an OBJECT_ID/GENO_KEY pair, and the typed int columns
                        // convert the string values as rows are filled; a value that cannot
                        // convert throws into the inner catch, which shows it and stops.
                        for (int Cnt = 0; Cnt < oDsTasksDummy.Tables[0].Rows.Count; Cnt++)
                        {
                            dRow = oDTSelectedTasksIds.NewRow();
                            dRow["OBJECT_ID"] = oDsTasksDummy.Tables[0].Rows[Cnt]["TASK_ID"].ToString();
                            dRow["GENO_KEY"] = oDsTasksDummy.Tables[0].Rows[Cnt]["GENO_KEY"].ToString();
                            oDTSelectedTasksIds.Rows.Add(dRow);
                            oDTSelectedTasksIds.AcceptChanges();
                        }
                        // Only the distinct GENO_KEY column is sent for the security check, so
                        // tasks sharing a GENO_KEY are checked once.
                        oDTTasksIds = oDTSelectedTasksIds.DefaultView.ToTable(true, "GENO_KEY");

                        oDsTaskIds.Tables.Add(oDTTasksIds);
                        // DELETE access on DOCUMENT objects is tested for all keys in one call;
                        // oDsTaskIds is passed by ref, and the USER_IN_ACTIVE and SEC_MESSAGE
                        // columns read next are used only if the returned table has them.
                        bAccess = oSecurity.SM_CheckGenealogySecurity(Nucleus_Objects.DOCUMENT, ref oDsTaskIds, oTools.LoginName, CSecurity.SecurityAccess.DELETE);
                        if (oDsTaskIds.Tables[0].Columns.Contains("USER_IN_ACTIVE") && oDsTaskIds.Tables[0].Rows.Count > 0)
                        {
                            int iValue = -1;
                            int.TryParse(oDsTaskIds.Tables[0].Rows[0]["USER_IN_ACTIVE"].ToString(), out iValue);
                            // A USER_IN_ACTIVE of 1 in the first returned row sets the flag that
                            // lets the method go on even when access is denied.
                            bIsUserIn_Active = iValue == 1 ? true : false;
                        }
                        if (!bAccess)
                        {
                            if (oDsTaskIds.Tables[0].Columns.Contains("SEC_MESSAGE") && oDsTaskIds.Tables[0].Rows.Count > 0)
                            {
                                // The message shown comes from the first row with
                                // OBJECT_PERMISSION 0 and a non-empty SEC_MESSAGE.
                                DataRow[] drResult = oDsTaskIds.Tables[0].Select("OBJECT_PERMISSION =0 and  SEC_MESSAGE is not null and SEC_MESSAGE<>''");
                                if (drResult.Length > 0) sSecrtyMsg = drResult[0]["SEC_MESSAGE"].ToString();
                            }
                        }

                        // Stops only when access is denied and the in-active flag is not set; a
                        // message box appears only if a security message was found, otherwise the
                        // method returns silently.
                        if (!bIsUserIn_Active && !bAccess)
                        {
                            if (!bAccess && sSecrtyMsg.Trim().Length > 0)
                            {

                                MessageBox.Show(sSecrtyMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the security step are shown but not logged, and they end
                        // the method before any form opens.
                        MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    finally
                    {
                        odsResult = null;
                        dtFMGSecurity = null;
                    }

                    bool bIsMDI = true;
                    Shared.UIOperations oUIOperations = new Shared.UIOperations();
                    // A new form is built only when ShowExistingForm returns less than 1 for the
                    // "Attach Documents" caption, and the same caption is set as the form Text
                    // below, keeping the two in step.
                    if (oUIOperations.ShowExistingForm("Attach Documents") < 1)
                    {
                        // The task DataSet is handed to the form by ref, and the flags set next
                        // put the form into its bulk related-item mode for several tasks of this
                        // order.
                        Document.frmBulkDocumentHandling oBulkAttachDocuments = new Document.frmBulkDocumentHandling(ref oTools, ref oDsTasksDummy);
                        oBulkAttachDocuments.bBulkAttachDocsToMultyTasks = true;
                        oBulkAttachDocuments.Text = "Attach Documents";
                        oBulkAttachDocuments.iWbsId = this.iWbsId;
                        oBulkAttachDocuments.OrderID = iOrderId;
                        oBulkAttachDocuments.bWBSBulkAddRlatedItmUI = true;
                        oBulkAttachDocuments.ECallFrom = WBizLogics.CEnum.MultipleDocumentAccessMode.EXISTING_FORM_FINDDOC;
                        // UIOperations.Load gets the caption and the bIsMDI flag by ref, and it
                        // runs before MdiParent is set and Show is called.
                        Shared.UIOperations.Load(oBulkAttachDocuments.Text, oBulkAttachDocuments, ref bIsMDI);
                        oBulkAttachDocuments.MdiParent = oFrmMdiParent;
                        oBulkAttachDocuments.CalledForTask = true;
                        oBulkAttachDocuments.Show();
                    }

                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                if (sErr.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddRelatedItem", "WBSTools", "WorkBreakdown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Starts workflows for the tasks in oDtTasks through one batch call. It loads the input
        /// schema into oDsInput, adds rows to INPUT_MAIN, INPUT_RESOURCES and INPUT_MAIL for each
        /// task, then passes the DataSet to TaskStartWorkFlow. Returns 1 unless that call reports
        /// Error. Any exception is caught without a message and gives -1, including an Error from
        /// the schema call or an empty oDtTasks failing on Rows[0].
        /// </summary>
        public int AssignStartWorkflow(System.Data.DataTable oDtTasks, ref DataSet oDsInput, ref string sErr)
        {
            int iRetVal = -1;
            int iTaskId = -1;
            int iWfTeamId = -1;
            cWorkFlow oWorkFlow = new cWorkFlow(ref oTools);
            ReturnCode_Nucleus ret = ReturnCode_Nucleus.Error;
            Nucleus_GateWay.cWorkBreakdownStructure oNucleus_GW = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
            try
            {

                // The first row is read here, then read again as the first item of the loop.
                int.TryParse(oDtTasks.Rows[0]["TASK_ID"].ToString(), out iTaskId);
                int.TryParse(oDtTasks.Rows[0]["WF_TEAM_ID"].ToString(), out iWfTeamId);
                string sNextStageNote = string.Empty;
                string sConfSub = string.Empty;
                string sConfContent = string.Empty;
                string sObjType = string.Empty;
                string sMailSub = string.Empty;
                string sMailContent = string.Empty;
                DataSet oDsResult = null;
                DataRow oDrInput;
                string sErrFound = string.Empty;
                Nucleus_GateWay.cWorkFlow oWF_N = new Nucleus_GateWay.cWorkFlow(ref oTools);

                // The returned schema must contain tables named INPUT_MAIN, INPUT_RESOURCES and
                // INPUT_MAIL, because rows are added to them by name below.
                ret = oNucleus_GW.GetSchemaStartWorkFlow(ref oDsInput, ref sErr);
                if (ret == ReturnCode_Nucleus.Error)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                }

                for (int i = 0; i < oDtTasks.Rows.Count; i++)
                {
                    int.TryParse(oDtTasks.Rows[i]["TASK_ID"].ToString(), out iTaskId);
                    int.TryParse(oDtTasks.Rows[i]["WF_TEAM_ID"].ToString(), out iWfTeamId);

                    //GET MESSAGE START
                    oWorkFlow.GetMessage(iTaskId, "TSK", iWfTeamId, sObjType, ref sConfSub, ref sNextStageNote, ref sConfContent);
                    //GET MESSAGE END

                    //MAIL CONFIGURATION START
                    sMailContent = string.Empty;
                    // Subject and content are cleared before each call because GetMailMessage
                    // leaves them unchanged when neither of its queries finds a row, which would
                    // otherwise carry the previous task's mail into this one.
                    sMailSub = string.Empty;
                    GetMailMessage(iWfTeamId, 1, iTaskId, "TSK", ref sMailSub, ref sMailContent);
                    //MAIL CONFIGURATION END
                    oDrInput = oDsInput.Tables["INPUT_MAIN"].NewRow();
                    // PROCESS_ID is the task's 1-based position and ties its main, resource and
                    // mail rows together; with three tasks the values are 1, 2 and 3, and every
                    // resource row of the second task carries 2.
                    oDrInput["PROCESS_ID"] = i + 1;
                    oDrInput["WF_ID"] = iWfTeamId;
                    oDrInput["OBJECT_ID"] = iTaskId;
                    oDrInput["OBJECT_TYPE"] = 1;
                    oDrInput["APPROVAL_OF_STAGE"] = 0;
                    // The confirmation subject is used when it is not empty, otherwise the
                    // next-stage note; the note also becomes the routing comment.
                    if (sConfSub.Length > 0)
                    {
                        oDrInput["TASK_FOR_NEXT_STAGE"] = oTools.CompileSQL(sConfSub);
                    }
                    else
                    {
                        oDrInput["TASK_FOR_NEXT_STAGE"] = oTools.CompileSQL(sNextStageNote);
                    }

                    oDrInput["TASK_FOR_NEXT_STAGE_CC_USER"] = oTools.CompileSQL(sConfContent);
                    oDrInput["ROUTING_COMMENTS"] = oTools.CompileSQL(sNextStageNote);
                    oDsInput.Tables["INPUT_MAIN"].Rows.Add(oDrInput);
                    // Resources are fetched per task for its team; a non-success result throws, so
                    // the whole batch returns -1 and no workflow starts for any task.
                    if (oWF_N.GetWFresources(iTaskId, 1, iWfTeamId, ref oDsResult, false, ref sErrFound) != ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17315") + "\n\n", 305071, true) + sErr);
                    }
                    // Each resource row is copied under the same PROCESS_ID with its stage, login,
                    // type and sequence fields.
                    foreach (DataRow aRow in oDsResult.Tables[0].Rows)
                    {
                        oDrInput = oDsInput.Tables["INPUT_RESOURCES"].NewRow();
                        oDrInput["PROCESS_ID"] = i + 1;
                        oDrInput["STAGE_ID"] = aRow["STAGE_ID"];
                        oDrInput["LOGIN_NAME"] = aRow["LOGIN_NAME"];
                        oDrInput["RESOURCE_TYPE"] = aRow["RESOURCE_TYPE"];
                        oDrInput["SEQUENCE"] = aRow["SEQUENCE"];
                        oDrInput["LOCK_SEQUENCE"] = aRow["LOCK_SEQUENCE"];
                        oDsInput.Tables["INPUT_RESOURCES"].Rows.Add(oDrInput);
                    }
                    oDrInput = oDsInput.Tables["INPUT_MAIL"].NewRow();
                    oDrInput["PROCESS_ID"] = i + 1;
                    // A mail row is added for every task, but subject and content are filled only
                    // when content was found; otherwise both keep their column defaults.
                    if (sMailContent.Length > 0)
                    {
                        oDrInput["MAIL_SUBJECT"] = sMailSub;
                        oDrInput["MAIL_CONTENT"] = sMailContent;
                    }
                    oDsInput.Tables["INPUT_MAIL"].Rows.Add(oDrInput);
                }

                // AcceptChanges leaves every added row in the Unchanged state before the DataSet
                // is sent to TaskStartWorkFlow.
                oDsInput.AcceptChanges();
                ret = oNucleus_GW.TaskStartWorkFlow(ref oDsInput, ref sErr);

                if (ret == ReturnCode_Nucleus.Error)
                {
                    iRetVal = -1;
                }
                else
                {
                    iRetVal = 1;
                }

            }
            catch (Exception ex)
            {

            }
            finally
            {

            }
            return iRetVal;
        }

        /// <summary>
        /// Finds the start mail for a workflow object, the entry with SOURCE_STAGE_ID -1 and
        /// RESPONSE 0. The object's own entry in WF_OBJECT_CONFIG_MAIL is used first, and the team
        /// entry from WF_TEAM_MAIL_MAPPING_DTLS only when the object query has no rows; in both
        /// cases only the first row is read. With no rows from either, sConfSub and sConfContent
        /// keep the caller's values. Query status codes are not checked.
        /// </summary>
        public void GetMailMessage(int iWfTeamId, int iObjectType, int iObjectTid, string sObjType, ref string sConfSub, ref string sConfContent)
        {
            string[] Sql = new string[1];
            DataSet oDsResult = new DataSet();
            DataSet oDsResultObj = new DataSet();
            int iStatus = -1;
            string sErr = string.Empty;
            // The team-level query is filtered by numeric team id and object type.
            Sql[0] = "*,SELECT SUBJECT, MESSAGE, SOURCE_STAGE_ID, DESTINATION_STAGE_ID, RESPONSE, WF_TEAM_ID " +
                "FROM " +
                    " WF_TEAM_MAIL_MAPPING_DTLS WHERE SOURCE_STAGE_ID = -1 AND RESPONSE=0" +
                    " AND WF_TEAM_ID = " + iWfTeamId + " AND OBJECT_TYPE=" + iObjectType;
            iStatus = oTools.GetData(oTools.Native, Sql, ref oDsResult, ref sErr);
            // In the object-level query the object type string goes through CompileSQL into a
            // Unicode literal, while the object id is numeric.
            Sql[0] = "*,SELECT MAIL_SUBJECT, MAIL_CONTENT, SOURCE_STAGE_ID, DESTINATION_STAGE_ID, RESPONSE,REMINDER_DATE " +
            " FROM " +
            " WF_OBJECT_CONFIG_MAIL WHERE " +
            " SOURCE_STAGE_ID = -1 and RESPONSE=0 and OBJECT_ID=" + iObjectTid + " AND OBJECT_TYPE= N'" + oTools.CompileSQL(sObjType) + "'";
            iStatus = oTools.GetData(oTools.Native, Sql, ref oDsResultObj, ref sErr);
            if (oDsResultObj != null && oDsResultObj.Tables.Count > 0 && oDsResultObj.Tables[0].Rows.Count > 0)
            {
                sConfSub = oDsResultObj.Tables[0].Rows[0]["MAIL_SUBJECT"].ToString();
                sConfContent = oDsResultObj.Tables[0].Rows[0]["MAIL_CONTENT"].ToString();
            }
            else if (oDsResult != null && oDsResult.Tables.Count > 0 && oDsResult.Tables[0].Rows.Count > 0)
            {
                sConfSub = oDsResult.Tables[0].Rows[0]["SUBJECT"].ToString();
                sConfContent = oDsResult.Tables[0].Rows[0]["MESSAGE"].ToString();
            }
        }
    }
}
