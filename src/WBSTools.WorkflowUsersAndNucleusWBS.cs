/*
 * Builds the resource list for a workflow task, splits the workflow's lead time across the pooled
 * users, adds project positions and works out budgeted hours and cost from the order's man-hour
 * rate. It also opens the customer workspace for one or several tasks, and it wraps create, update
 * and delete of a work breakdown structure through the Nucleus gateway. Get_UsersFromWorkflow runs
 * the main path: it reads the order's system and area filter flags, fetches the pool, and merges
 * pool users into oDsResources keyed on LOGIN_NAME. It then hands the set to
 * Get_Task_Users_DurationNew and finishes with SetResourceProjectPosition followed by
 * CalculateBudgettedDuration. The three WBS wrappers share the lazily created oNucleus_Task field
 * and follow the same schema-then-manage sequence. Failures come back through ref error strings
 * and integer results, where -1 marks a failure.
 */
namespace WorkBreakdown
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Lassalle.Flow;
    using WSecurity;
    using EPCBL;
    using WorkspaceCustomer;
    using Workflow;
    using cWorkFlow = Workflow.cWorkFlow;
    using Utilities;
    using WMsg;
    using Nucleus_GateWay;


    public partial class WBSTools
    {
        /// <summary>
        /// Fills oDsResources with one row per pooled user, keeping rows the caller already had,
        /// and returns budgeted cost and hours through the ref decimals. For non-document tasks it
        /// also sets riTotalLeadTime. Any exception is caught and not rethrown. sErr gets message
        /// M_5851 only when riDoNotCalculateBudgetted is 0; otherwise sErr keeps whatever an inner
        /// call wrote, so callers must check sErr rather than rely on an exception.
        /// </summary>
        public void Get_UsersFromWorkflow(int riWFTeamId, int riTaskId, int riTaskRevNo, bool rbDocumentTask, int riDocumentGenealogyId, int riOrderId, int riSystemId, int riAreaId, int riDoNotCalculateBudgetted, ref decimal riBudgettedCost, ref decimal riBudgettedHrs, ref decimal riTotalLeadTime, ref DataSet oDsResources, ref DataSet oDsResGrpDetails, ref DataSet oDsCopyTaskRes, ref string sErr)
        {
            int iTotalUsers;
            Int32 iRet = 0;
            string sMessage = "";
            // Running sum of every non-blank TIME_ALLOT value returned by GetLeadTime.
            decimal deTotalDurations = 0;
            decimal deDuration;
            decimal dTotalDuration;
            DataRow newDr = null;
            DataRow drResource = null;

            DataRow[] dr = null;
            DataSet dsResourcePool = null;
            DataSet dsTaskTime = null;
            cWorkFlow oWorkflow = new cWorkFlow(ref oTools);
            DataSet dsGroupRes = null;
            // Stays -1 unless the task is a document task, in which case it takes the document
            // genealogy id before being passed on.
            int iWFTeamId = -1;

            // Both filter ids stay 0 unless the order row flags filtering, and 0 is what
            // GetResourcePool then receives for that dimension.
            int iFilterTaskResSystem = 0;
            int iFilterTaskResArea = 0;
            // One statement slot, reused by the system lookup and then the area lookup, so the
            // second query overwrites the first.
            string[] sSQLs = new string[1];
            DataSet dsSQL = new DataSet();
            WBSFunctions objWBSTools = new WBSFunctions(ref oTools);

            string sDate = string.Empty;
            try
            {

                #region Get Resources from Order_System Filter Table

                // Reads the order system's FILTER_TASK_RES_SYSTEM flag; only a stored value of 1
                // makes riSystemId a pool filter.
                if (riSystemId.ToString().Length > 0)
                { 
                    sSQLs[0] = "*,SELECT FILTER_TASK_RES_SYSTEM FROM ORDER_SYSTEM WHERE ORDER_ID =" + riOrderId + " AND ORD_SYS_ID =" + System.Convert.ToInt32(riSystemId); 
                    // A GetData result other than 1, or an empty result, leaves the system filter
                    // at 0 without raising an error.
                    if (oTools.GetData(oTools.Native, sSQLs, ref dsSQL, ref sErr) == 1)
                    {
                        if (dsSQL != null && dsSQL.Tables.Count > 0 && dsSQL.Tables[0].Rows.Count > 0)
                        {
                            if (System.Convert.ToInt32(dsSQL.Tables[0].Rows[0]["FILTER_TASK_RES_SYSTEM"].ToString()) == 1)
                            {
                                iFilterTaskResSystem = System.Convert.ToInt32(riSystemId); 
                            }
                        }
                    }
                }
               
                #endregion

                #region Get Resources from Order_Area Filter Table
                // Same lookup for the order area: only FILTER_TASK_RES_AREA equal to 1 turns
                // riAreaId into a pool filter.
                if (riAreaId.ToString().Length > 0)
                {                   
                    sSQLs[0] = "*,SELECT FILTER_TASK_RES_AREA FROM ORDER_AREA WHERE ORDER_ID =" + riOrderId + " AND ORD_AREA_ID =" + System.Convert.ToInt32(riAreaId); 
                    if (oTools.GetData(oTools.Native, sSQLs, ref dsSQL, ref sErr) == 1)
                    {
                        if (dsSQL != null && dsSQL.Tables.Count > 0 && dsSQL.Tables[0].Rows.Count > 0)
                        {
                            if (System.Convert.ToInt32(dsSQL.Tables[0].Rows[0]["FILTER_TASK_RES_AREA"].ToString()) == 1)
                            {
                                iFilterTaskResArea = System.Convert.ToInt32(riAreaId);
                            }
                        }
                    }
                    
                }
                #endregion

                // The pool query takes the team, the order and the two filters; a -1 result turns
                // sErr into an exception that the catch below absorbs.
                iRet = oWorkflow.GetResourcePool(riWFTeamId, riOrderId, iFilterTaskResSystem, iFilterTaskResArea, ref dsResourcePool, ref sErr);
                if (iRet == -1) throw new Exception(sErr);
                // When the caller supplies no table, one is built with these columns, and
                // LOGIN_NAME is made the primary key so Rows.Find below can match users and each
                // login appears once.
                if (oDsResources == null || oDsResources.Tables.Count == 0)
                {
                    if (oDsResources == null) oDsResources = new DataSet();
                    oDsResources.Tables.Add(new DataTable());
                    oDsResources.Tables[0].Columns.Add("TASK_ID", typeof(System.Int32));
                    oDsResources.Tables[0].Columns.Add("TASK_REVNO", typeof(System.Int32));
                    oDsResources.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
                    oDsResources.Tables[0].Columns.Add("USER_NAME", typeof(string));
                    oDsResources.Tables[0].Columns.Add("DURATION", typeof(decimal));
                    oDsResources.Tables[0].Columns.Add("LAST_EDITED_BY", typeof(string));
                    oDsResources.Tables[0].Columns.Add("LAST_EDITED_ON", typeof(DateTime));
                    oDsResources.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                    oDsResources.Tables[0].Columns.Add("A_DURATION", typeof(decimal));
                    oDsResources.AcceptChanges();
                    oDsResources.Tables[0].PrimaryKey = new DataColumn[1] { oDsResources.Tables[0].Columns["LOGIN_NAME"] };
                }

                // sDate is the edit stamp written to LAST_EDITED_ON; the DataColumn converts the
                // string to DateTime when it is assigned.
                if (objWBSTools.GetDate(ref sDate, ref sErr) != 1) throw new Exception(sErr);

                if (dsResourcePool != null && dsResourcePool.Tables.Count > 0 && dsResourcePool.Tables[0].Rows.Count > 0)
                {
                    deDuration = 0;
                    foreach (DataRow drPool in dsResourcePool.Tables[0].Rows)
                    {
                        // A table supplied by the caller may lack a primary key, and Rows.Find
                        // needs one, so LOGIN_NAME is set here.
                        if (oDsResources.Tables[0].PrimaryKey.Length == 0)
                        {
                            oDsResources.Tables[0].PrimaryKey = new DataColumn[1] { oDsResources.Tables[0].Columns["LOGIN_NAME"] };
                        }
                        // Users already in the table keep their row untouched; only new login
                        // names are added, with zero duration and ROW_STATUS "A".
                        drResource = oDsResources.Tables[0].Rows.Find(drPool["LOGIN_NAME"].ToString());
                        if (drResource == null)
                        {
                            newDr = oDsResources.Tables[0].NewRow();
                            // A task that is not yet saved (id 0 or below) gets TASK_ID -1 on its
                            // new rows.
                            newDr["TASK_ID"] = riTaskId > 0 ? riTaskId : -1;
                            newDr["TASK_REVNO"] = riTaskRevNo;
                            newDr["LOGIN_NAME"] = drPool["LOGIN_NAME"];
                            newDr["USER_NAME"] = drPool["USER_NAME"];
                            newDr["DURATION"] = deDuration;
                            newDr["LAST_EDITED_BY"] = oTools.LoginName;
                            newDr["LAST_EDITED_ON"] = sDate;
                            newDr["ROW_STATUS"] = "A";
                            oDsResources.Tables[0].Rows.Add(newDr);
                        }

                        // AcceptChanges clears DataRowState after each pool row, so the ROW_STATUS
                        // column, not the row state, is what records inserts and updates.
                        oDsResources.AcceptChanges();
                    }
                }
                // Document tasks use the document genealogy id as the team and pass true to
                // Get_Task_Users_DurationNew; this branch does no lead-time split and leaves
                // riTotalLeadTime as the caller passed it.
                if (rbDocumentTask)
                {
                    if (riDocumentGenealogyId.ToString().Length == 0) throw new Exception(oTools.GetMessage("Specify Document Genealogy for the task.", 2100314, true));

                    if (riDocumentGenealogyId.ToString().Length > 0)
                    {
                        iWFTeamId = riDocumentGenealogyId;
                    }

                    WBSTools objTaskTools = new WBSTools(ref oTools);
                    // oDsCopyTaskRes is a snapshot taken straight after the call, before positions
                    // are added, and it is taken even when the call failed.
                    iRet = objTaskTools.Get_Task_Users_DurationNew(riOrderId, riTaskId, ref oDsResources, ref oDsResGrpDetails, iWFTeamId, true, ref sErr);
                    oDsCopyTaskRes = oDsResources.Copy();


                    // A result other than 1 only stops processing when sErr holds text; with an
                    // empty sErr the method carries on.
                    if (iRet != 1)
                    {
                        if (sErr.Length > 0)
                        {
                            throw new Exception(sErr);
                        }
                    }
                }
                else
                {
                    WBSTools objTaskTools = new WBSTools(ref oTools);
                    // Non-document tasks pass team 0 and false, and after this call the workflow's
                    // lead time is shared among the pooled users.
                    iRet = objTaskTools.Get_Task_Users_DurationNew(riOrderId, riTaskId, ref oDsResources, ref oDsResGrpDetails, 0, false, ref sErr);
                    oDsCopyTaskRes = oDsResources.Copy();
                    if (iRet != 1)
                    {
                        if (sErr.Length > 0)
                        {
                            throw new Exception(sErr);
                        }
                    }

                    // GetLeadTime returns the allotted time per workflow step; a -1 result raises
                    // sErr to the catch.
                    iRet = oWorkflow.GetLeadTime(riWFTeamId, ref dsTaskTime, ref sErr);
                    if (iRet == -1) throw new Exception(sErr);

                    // Blank TIME_ALLOT values are skipped, so steps with no allotment add nothing
                    // to the total.
                    foreach (DataRow drTaskTime in dsTaskTime.Tables[0].Rows)
                    {
                        if (drTaskTime["TIME_ALLOT"].ToString() != "")
                            deTotalDurations += Convert.ToDecimal(drTaskTime["TIME_ALLOT"].ToString());
                    }

                    dTotalDuration = 0;


                    // Example: steps of 10 and 5 give a total of 15, and with 4 pooled users each
                    // gets 3.75 while riTotalLeadTime is set to -1. With 0 pooled users nothing is
                    // split and 15 is returned as riTotalLeadTime.
                    iTotalUsers = dsResourcePool.Tables[0].Rows.Count;
                    //if no users pools exist in the task the  total duration should be available for display and it should be for all
                    //the users added
                    if (iTotalUsers == 0)
                    {
                        riTotalLeadTime = deTotalDurations;
                    }
                    else
                    {
                        riTotalLeadTime = -1;
                    }


                    // Division happens only when users exist, so an empty pool never divides by
                    // zero.
                    if (iTotalUsers > 0) dTotalDuration = (deTotalDurations / iTotalUsers);

                    if (objWBSTools.GetDate(ref sDate, ref sErr) != 1) throw new Exception(sErr);
                    // Only logins found in the pool get the share; rows that came from the caller
                    // or from Get_Task_Users_DurationNew but are not in the pool keep their
                    // DURATION.
                    foreach (DataRow drPool in dsResourcePool.Tables[0].Rows)
                    {
                        drResource = oDsResources.Tables[0].Rows.Find(drPool["LOGIN_NAME"].ToString());
                        if (drResource != null)
                        {

                            // The share is rounded to two places as text and converted back by the
                            // decimal column, for example 10 / 3 is stored as 3.33.
                            drResource["DURATION"] = dTotalDuration.ToString("0.00");
                            drResource["LAST_EDITED_BY"] = oTools.LoginName;
                            drResource["LAST_EDITED_ON"] = sDate;
                            // Rows added in this call keep "A", while rows that already existed
                            // become "U", so later saves can tell inserts from updates.
                            if (drResource["ROW_STATUS"].ToString() != "A") drResource["ROW_STATUS"] = "U";
                            drResource.AcceptChanges();
                        }
                        oDsResources.AcceptChanges();
                    }
                }
                // SetResourceProjectPosition writes its failures into sErr without throwing, so
                // the budget step below still runs.
                SetResourceProjectPosition(riOrderId, ref oDsResources, ref sErr);
                // The budget is computed from the DURATION of every row in oDsResources, including
                // rows not in the pool.
                CalculateBudgettedDuration(riOrderId, ref oDsResources, ref riBudgettedCost, ref riBudgettedHrs);
            }
            catch (Exception)
            {
                // The exception itself is dropped; only the M_5851 message is reported, and only
                // when budgets were requested.
                if (riDoNotCalculateBudgetted == 0)
                {
                    sErr = MsgManager.GetMessage("M_5851");
                }
            }
            finally
            {
                sMessage = null;
                newDr = null;
                drResource = null;
                dr = null;
                dsResourcePool = null;
                dsTaskTime = null;
                oWorkflow = null;
                dsGroupRes = null;
            }
        }

        /// <summary>
        /// Adds POSITION_CODE and POSITION_NAME columns when missing and copies them from the first
        /// ORDER_RESOURCES row with the same login. Logins with no match keep their previous
        /// values. If the position query fails or returns no rows, oDsRes is left unchanged and
        /// rsErr is not set; rsErr is written only when an exception occurs.
        /// </summary>
        public void SetResourceProjectPosition(int riOrderId, ref DataSet oDsRes, ref string  rsErr )
        {
            DataSet oDsPosition = null;
            DataRow[] oDrPosition = null;
            string sErr = string.Empty;
            int iRet = -1;
            try
            {

                // Query errors land in the local sErr, so a failed lookup does not reach the
                // caller's rsErr.
                iRet = GetResourceProjectPosition(riOrderId, ref oDsPosition, ref sErr);
                if (iRet != -1)
                {
                    if (oDsPosition != null && oDsPosition.Tables.Count > 0 && oDsPosition.Tables[0].Rows.Count > 0)
                    {
                        if (!oDsRes.Tables[0].Columns.Contains("POSITION_CODE"))
                        {
                            oDsRes.Tables[0].Columns.Add("POSITION_CODE", typeof(string));
                        }
                        if (!oDsRes.Tables[0].Columns.Contains("POSITION_NAME"))
                        {
                            oDsRes.Tables[0].Columns.Add("POSITION_NAME", typeof(string));
                        }
                        foreach (DataRow oDr in oDsRes.Tables[0].Rows)
                        {
                            // Single quotes are doubled for the DataTable.Select filter, so a
                            // login such as O'Neil becomes the literal 'O''Neil'.
                            oDrPosition = oDsPosition.Tables[0].Select("LOGIN_NAME='" + oDr["LOGIN_NAME"].ToString().Replace("'", "''") + "'");
                            if (oDrPosition.Length > 0)
                            {
                                oDr["POSITION_CODE"] = oDrPosition[0]["POSITION_CODE"].ToString();
                                oDr["POSITION_NAME"] = oDrPosition[0]["POSITION_NAME"].ToString();
                            }
                            // AcceptChanges commits the copied values so rows do not show as
                            // modified to later change-tracking code.
                            oDsRes.AcceptChanges();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
                sErr = null;
                oDsPosition = null;
                oDrPosition = null;
            }

        }
        /// <summary>
        /// Loads login, position code and position name for every resource on the order. The LEFT
        /// JOIN keeps resources whose position code has no PROJECT_POSITION row, and for those
        /// POSITION_NAME comes back null. Returns GetData's result, or -1 with the message in
        /// rsErr.
        /// </summary>
        private int GetResourceProjectPosition(int iOrderId, ref DataSet roDsPosition, ref string  rsErr)
        {

            string[] sSQLs = new string[1];
            int iRet = 1;
            try
            {
                sSQLs[0] = "*,SELECT LOGIN_NAME,ORDER_RESOURCES.POSITION_CODE,POSITION_NAME FROM ORDER_RESOURCES LEFT JOIN " +
                           "PROJECT_POSITION  ON ORDER_RESOURCES.POSITION_CODE=PROJECT_POSITION.POSITION_CODE WHERE ORDER_ID=" + iOrderId;
                
                iRet = oTools.GetData(oTools.Native, sSQLs, ref roDsPosition, ref rsErr);
                if (iRet == -1)
                {
                    throw new Exception(rsErr);
                }
                return iRet;

            }
            catch (Exception ex)
            {
                iRet = -1;
                rsErr = ex.Message;
                return iRet;
            }
            finally
            {
                sSQLs = null;

            }
        }
        /// <summary>
        /// Adds up DURATION over all rows and multiplies the total by the order's man-hour rate.
        /// Example: three rows of 3.75 give 11.25 hours, and a rate of 40 gives a cost of 450. The
        /// ref outputs stay unchanged when there are no rows, when the hours total 0, or when the
        /// rate lookup returns -1. Exceptions are logged, not rethrown.
        /// </summary>
        private void CalculateBudgettedDuration(int riOrderId, ref DataSet oDsResources, ref decimal riBudgettedCost, ref decimal riBudgettedHrs)
        {
            string sErr = "";
            decimal deDuration = 0;
            decimal dMhRate = 0;
            decimal dMhCost = 0;
            decimal deBudgettedCost = 0;
            decimal deBudgettedHrs = 0;

            try
            {
                Utilities.OrderTools oOrderUtil = new Utilities.OrderTools(ref oTools);

                // Returns before any calculation when the dataset, its first table or its rows are
                // absent.
                if (!(oDsResources != null && oDsResources.Tables.Count > 0) || oDsResources.Tables[0].Rows.Count == 0) return;
                deBudgettedCost = 0;


                foreach (DataRow oDr in oDsResources.Tables[0].Rows)
                {
                    deDuration += System.Convert.ToDecimal(oDr["DURATION"].ToString());
                }
                if (Convert.ToDecimal(deBudgettedHrs) == 0)
                {
                    deBudgettedHrs = 0;
                }
                // A zero hours total returns early, so zero-duration resources never overwrite an
                // earlier budget.
                if (deDuration == 0) return;

                if (oOrderUtil.Get_ManHourRate(riOrderId, ref dMhRate, ref sErr) != -1)
                {
                    dMhCost = deDuration * dMhRate;
                    deBudgettedCost = dMhCost;
                    deBudgettedHrs = deDuration;
                    // A value whose text is "0.00" is written as plain 0; any other value passes
                    // through unchanged.
                    riBudgettedCost = deBudgettedCost.ToString() != "0.00" ? Convert.ToDecimal(deBudgettedCost) : 0;
                    riBudgettedHrs = deBudgettedHrs.ToString() != "0.00" ? Convert.ToDecimal(deBudgettedHrs) : 0;
                }
            }
            catch (Exception oException)
            {
                // Logging is wrapped in its own try so a failure to log cannot escape the method.
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "", "WBS Tools", "WorkBreakDown");
                }
                catch
                {
                }
            }
            finally
            {
                sErr = null;

            }
        }
        /// <summary>
        /// Opens a customer workspace for the given task rows and returns 1 when a workspace was
        /// shown, -1 otherwise. With several rows it collects the external document tasks and opens
        /// the multi-task dialog. With one row it checks hold status, decides visibility from
        /// transmittal queue or genealogy security, and then calls DocumentTools and CWTools in
        /// that order. Empty or null input returns -1 and leaves rsErr untouched.
        /// </summary>
        public int ShowCustomerWorkspace(DataSet voDsTaskWSDetails, ref string rsErr)
        {
           
            DataSet oDsTemp = new DataSet();
            DataRow oCurrRow = null;

            DataRow oNewRow = null;
            string sTaskId = string.Empty;

            int iOrderId = -2;
            int iRet = -1;

            try
            {
                if (voDsTaskWSDetails != null && voDsTaskWSDetails.Tables.Count > 0 && voDsTaskWSDetails.Tables[0].Rows.Count > 0)
                {
                    // The multi-row path shows only tasks marked both external and document tasks;
                    // other rows are skipped.
                    if (voDsTaskWSDetails.Tables[0].Rows.Count > 1)
                    {
                        oDsTemp.Tables.Add();
                        oDsTemp.Tables[0].Columns.Add("ROUTING_ID", typeof(Int32));
                        oDsTemp.Tables[0].Columns.Add("ROUTING_SUB_ID", typeof(Int32));
                        oDsTemp.Tables[0].Columns.Add("TASK_ID", typeof(Int32));

                        foreach (DataRow oDr in voDsTaskWSDetails.Tables[0].Rows)
                        {
                            // Rows with a blank IS_EXTERNAL are skipped before parsing, but a
                            // non-blank row must hold numeric IS_EXTERNAL and IS_DOCUMENTTASK for
                            // Int32.Parse.
                            if (oDr["IS_EXTERNAL"].ToString() != "" && Int32.Parse(oDr["IS_EXTERNAL"].ToString()) == 1
                                && Int32.Parse(oDr["IS_DOCUMENTTASK"].ToString()) == 1)
                            {
                                // Builds a comma-separated id list, for example tasks 11 and 12
                                // give "11,12".
                                if (sTaskId == string.Empty)
                                {
                                    sTaskId = oDr["TASK_ID"].ToString();
                                    iOrderId = Int32.Parse(oDr["ORDER_ID"].ToString());
                                }
                                else
                                    sTaskId += "," + oDr["TASK_ID"].ToString();

                                oCurrRow = oDsTemp.Tables[0].NewRow();
                                oCurrRow["ROUTING_ID"] = oDr["ROUTING_ID"];
                                oCurrRow["ROUTING_SUB_ID"] = oDr["ROUTING_SUB_ID"];
                                oCurrRow["TASK_ID"] = oDr["TASK_ID"];
                                oDsTemp.Tables[0].Rows.Add(oCurrRow);
                            }
                        }
                        oDsTemp.AcceptChanges();
                        // The order id is taken again from the first input row, replacing the one
                        // read from the first qualifying row; a non-numeric value leaves 0.
                        Int32.TryParse(voDsTaskWSDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                        if (sTaskId != string.Empty)
                        {
                            WorkspaceCustomer.frmMultipleCustumerWS oFrmMultipleWs = new WorkspaceCustomer.frmMultipleCustumerWS(oDsTemp, ref oTools);
                            oFrmMultipleWs.TaskID = sTaskId;
                            oFrmMultipleWs.CalledForTask = 1;
                            oFrmMultipleWs.OrderID = iOrderId;
                            // The dialog is modal, and 1 is returned once it closes, whatever the
                            // user did in it.
                            oFrmMultipleWs.ShowDialog();
                            iRet = 1;
                        }
                        else
                        {
                            // No external document task among the rows: M_3471 is returned with -1
                            // and no dialog opens.
                            rsErr = MsgManager.GetMessage("M_3471");
                            return iRet;

                        }
                    }
                    else
                    {
                        WorkspaceCustomer.CWTools oCustTools = new WorkspaceCustomer.CWTools(ref oTools);
                        WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                        cWorkFlow oWorkFlow;
                        WBS objWBS;
                        DocumentTools objDocTools;

                        string sWS = string.Empty;
                        string[] sSQLs = null;
                        int iHold = -1;
                        int iTaskId = -1;
                        int iRoutingId = -1;
                        int iRoutingSubId = -1;
                        int iDocTask = 0;
                        int iIsDocumentTask = 0;
                        int iIsExternal = -1;
                        int iCount = 0;
                        bool bShowWS = false;
                        DataSet dsTemp = new DataSet();
                        DataSet dsTemp1 = new DataSet();
                        try
                        {
                            oCurrRow = voDsTaskWSDetails.Tables[0].Rows[0];
                            // A held task returns -1 with this message before any query or
                            // security check runs.
                            Int32.TryParse(oCurrRow["IS_HELD"].ToString(), out iHold);
                            if (iHold == 1)
                            {
                                rsErr = "This task is in 'Hold' status. Please 'Un hold/Resume the task and try again";
                                return iRet;
                            }

                            Int32.TryParse(oCurrRow["TASK_ID"].ToString(), out iTaskId);
                            Int32.TryParse(oCurrRow["ROUTING_ID"].ToString(), out iRoutingId);
                            Int32.TryParse(oCurrRow["ROUTING_SUB_ID"].ToString(), out iRoutingSubId);
                            // Both values come from IS_DOCUMENTTASK: iDocTask becomes the bool
                            // passed to ShowTaskWorkSpace, and iIsDocumentTask is passed as the
                            // int.
                            Int32.TryParse(oCurrRow["IS_DOCUMENTTASK"].ToString(), out iDocTask);
                            Int32.TryParse(oCurrRow["IS_DOCUMENTTASK"].ToString(), out iIsDocumentTask);
                            Int32.TryParse(oCurrRow["IS_EXTERNAL"].ToString(), out iIsExternal);

                            sWS = "AND WFRH.RUN_ID = " + oCurrRow["RUN_ID"].ToString() + " AND WFRH.ROUTING_ID = " + iRoutingId + " AND WFRH.ROUTING_SUB_ID = " + iRoutingSubId + " ";
                            // This one-row table of task, routing and stage details is what both
                            // workspace calls receive.
                            oDsTemp.Tables.Add();
                            oDsTemp.Tables[0].Columns.Add("TASK_ID", typeof(Int32));
                            oDsTemp.Tables[0].Columns.Add("ROUTING_ID", typeof(Int32));
                            oDsTemp.Tables[0].Columns.Add("ROUTING_SUB_ID", typeof(Int32));
                            oDsTemp.Tables[0].Columns.Add("STAGE_TYPE", typeof(Int32));
                            oDsTemp.Tables[0].Columns.Add("IS_EXTERNAL", typeof(Int32));
                            oDsTemp.Tables[0].Columns.Add("OBJECT_GUID_UNGUIDED", typeof(Int32));
                            oDsTemp.Tables[0].Columns.Add("APP_STATUS_CODE", typeof(string));

                            oNewRow = oDsTemp.Tables[0].NewRow();
                            oNewRow["TASK_ID"] = iTaskId;
                            oNewRow["ROUTING_ID"] = iRoutingId;
                            oNewRow["ROUTING_SUB_ID"] = iRoutingSubId;
                            oNewRow["STAGE_TYPE"] = oCurrRow["STAGE_TYPE"];
                            oNewRow["IS_EXTERNAL"] = iIsExternal;
                            oNewRow["OBJECT_GUID_UNGUIDED"] = oCurrRow["OBJECT_GUID_UNGUIDED"];
                            oNewRow["APP_STATUS_CODE"] = oCurrRow["APP_STATUS_CODE"];
                            oDsTemp.Tables[0].Rows.Add(oNewRow);
                            oDsTemp.AcceptChanges();

                            
                            // An external stage shows the workspace with no further check;
                            // internal stages are decided by the transmittal queue and security
                            // below.
                            if (iIsExternal == 1)
                            {
                                bShowWS = true;
                            }
                            else
                            {
                                sSQLs = new string[1];
                                // Counts queue entries for this task whose STATUS is 2.
                                sSQLs[0] = "*,SELECT COUNT(*) AS CNT FROM TRANS_QUEUE WHERE OBJECT_ID=" + iTaskId + " AND STATUS=2";

                                if (oTools.GetData(oTools.Native, sSQLs, ref dsTemp, ref rsErr) != 1) return iRet;

                                // A query that returns no row at all is reported with M_6107 and
                                // -1.
                                if (dsTemp == null || dsTemp.Tables.Count == 0 || dsTemp.Tables[0].Rows.Count == 0)
                                {
                                    rsErr = MsgManager.GetMessage("M_6107");
                                    return iRet;
                                }

                                Int32.TryParse(dsTemp.Tables[0].Rows[0]["CNT"].ToString(), out iCount);

                                // When queued entries exist, visibility depends on Document
                                // selection rights over the task's objects, checked for the
                                // current login.
                                if (iCount > 0)
                                {
                                    objWBS = new WBS(ref oTools);
                                    objWBS.GetObjectDetails(Convert.ToInt32(oCurrRow["TASK_ID"].ToString()), ref dsTemp1, ref rsErr);
                                    // The object details carry IDOC_ID, which is renamed to
                                    // OBJECT_ID when that column is absent, before the dataset
                                    // goes to the security check.
                                    if (!dsTemp1.Tables[0].Columns.Contains("OBJECT_ID")) dsTemp1.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                                    bool bRes = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, ref dsTemp1, oTools.LoginName, CSecurity.SecurityAccess.Selection);
                                    
                                    if (bRes)
                                    {
                                        bShowWS = true;
                                    }
                                    else
                                    {
                                        bShowWS = false;
                                    }
                                }
                                else
                                {
                                    // With no queued entries, only a task that has a "TSK"
                                    // workflow is checked further. If HasWorkFlow does not return
                                    // 1 or finds none, bShowWS stays false.
                                    bool bPresent = false;
                                    int iCtrlFolder = 0;

                                    oWorkFlow = new cWorkFlow(ref oTools);

                                    if (oWorkFlow.HasWorkFlow(iTaskId, "TSK", ref bPresent, ref iCtrlFolder, ref rsErr) == 1)
                                    {
                                        if (bPresent)
                                        {
                                            sSQLs = new string[1];
                                            dsTemp = new DataSet();
                                            // Counts transmittals of category 2 that hold
                                            // documents linked to the task through WBS_OBJECTS
                                            // with object type 0 and link type 0.
                                            sSQLs[0] = "*,SELECT COUNT(*) AS CNT FROM TRANS_DOC_DET TDE " +
                                                " INNER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID = TDE.TRANS_ID " +
                                                " INNER JOIN WBS_OBJECTS WO ON WO.OBJECT_ID = TDE.IDOC_ID " +
                                                " AND  WO.OBJECT_TYPE=0  WHERE  WO.TASK_ID =" + iTaskId + " AND TM.TRANS_CATEGORY = 2 AND WO.LINK_TYPE = 0 ";
                                            if (oTools.GetData(oTools.Native, sSQLs, ref dsTemp, ref rsErr) != 1) return iRet;

                                            if (dsTemp == null || dsTemp.Tables.Count == 0 || dsTemp.Tables[0].Rows.Count == 0)
                                            {
                                                rsErr = MsgManager.GetMessage("M_6107");
                                                return iRet;
                                            }

                                            Int32.TryParse(dsTemp.Tables[0].Rows[0]["CNT"].ToString(), out iCount); 
                                            // At least one such transmittal means
                                            // DocumentGenealogy selection rights on the row's
                                            // DOC_GENO_KEY decide visibility; a count of 0 leaves
                                            // bShowWS false.
                                            if (iCount > 0)
                                            {
                                                if(oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DocumentGenealogy, Convert.ToInt32(oCurrRow["DOC_GENO_KEY"]), oTools.LoginName, CSecurity.SecurityAccess.Selection,ref rsErr))
                                                    bShowWS = true;
                                                else
                                                    bShowWS = false;
                                            }
                                        }
                                    }
                                }
                            }

                            DataSet oDsObjectDetails = null;
                            DataSet dsNetObjectDetails = null;
                            // The object details are loaded again here, and their IDOC_ID values
                            // are copied into an OBJECT_ID column; a task with no objects leaves
                            // dsNetObjectDetails null.
                            if (oDsObjectDetails == null)
                            {

                                objWBS = new WBS(ref oTools);
                                objWBS.GetObjectDetails(iTaskId, ref oDsObjectDetails, ref rsErr);
                            }

                            if (oDsObjectDetails != null && oDsObjectDetails.Tables.Count > 0 && oDsObjectDetails.Tables[0].Rows.Count > 0)
                            {
                                dsNetObjectDetails = new DataSet();
                                dsNetObjectDetails.Tables.Add("IDOC_ID");
                                dsNetObjectDetails.Tables[0].Columns.Add("OBJECT_ID");

                                foreach (DataRow oDr in oDsObjectDetails.Tables[0].Rows)
                                {
                                    oNewRow = dsNetObjectDetails.Tables[0].NewRow();
                                    oNewRow["OBJECT_ID"] = oDr["IDOC_ID"];
                                    dsNetObjectDetails.Tables[0].Rows.Add(oNewRow);
                                }
                                dsNetObjectDetails.Tables[0].AcceptChanges();
                            }
                            objDocTools = new DocumentTools(ref oTools);
                           
                            int iCanUpdateClientRef = -1;
                            int iOffsetType = 0;
                            bool bIsDocTask = false;
                            if (iDocTask == 1)
                                bIsDocTask = true;

                            int iCanUpdateClientDetails = 0;
                            
                            // bShowWS and the client-reference flags are passed by ref, and the
                            // values that come back are copied onto CWTools before the visibility
                            // check below.
                            objDocTools.ShowTaskWorkSpace(oDsTemp, dsNetObjectDetails, iTaskId, bIsDocTask, iIsDocumentTask, 0, ref iCanUpdateClientRef, ref bShowWS, ref iOffsetType, ref iCanUpdateClientDetails);
                            oCustTools.IsExternalStage = iIsExternal;
                            oCustTools.CanUpdateClientRef = iCanUpdateClientRef;
                            oCustTools.CanUpdateClientDetails = iCanUpdateClientDetails;
                            // Visibility false at this point returns M_5379 and -1 without opening
                            // anything.
                            if (!bShowWS)
                            {
                                rsErr = MsgManager.GetMessage("M_5379"); 
                                return iRet;
                            }

                            // rsErr is cleared so only a message from ShowTaskWorkspace can remain
                            // after a successful display.
                            rsErr = string.Empty;
                            if (oCustTools.ShowTaskWorkspace(iTaskId, oDsTemp, bShowWS, ref rsErr) != 1)
                            {
                                return iRet;
                            }
                            iRet = 1;
                        }
                        finally
                        {
                            oCustTools = null;
                            oSecurity = null;
                            oWorkFlow = null;
                            objWBS = null;
                            objDocTools = null;
                            sWS = string.Empty;
                            sSQLs = null;
                            dsTemp = null;
                            dsTemp1 = null;
                        }
                    }
                }

            }
            finally
            {
                oDsTemp = null;
                oCurrRow = null;

                oNewRow = null;
                sTaskId = string.Empty;
            }
            return iRet;
        }

        /// <summary>
        /// Asks the gateway for the Create schema, fills one INPUT_MAIN row with PROCESS_ID 1, then
        /// calls ManageWBS with the same operation. Returns the gateway code cast to int, or -1
        /// when the schema call fails or an exception occurs. roDsSchema receives a copy of the
        /// working dataset on every path, since it is assigned in finally. ORDER_ID is left unset
        /// when iOrderId is 0 or less.
        /// </summary>
        public int Nucleus_CreateWBS(string sWBSName, string sWBSRefNo, int iOrderId, string sRemarks, out DataSet roDsSchema, ref string rsError)
        {
            // oNucleus_Task is created on first use and then reused by the create, update and
            // delete wrappers.
            if (oNucleus_Task == null) oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

            Shared.NucleusEnumerators.ReturnCode_Nucleus oReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.OperationFailed;
            DataSet oDsWBSDetails = new DataSet();
            DataRow oDr;

            int iRet = -1;

            try
            {
                oReturnCode = oNucleus_Task.GetSchema_WBS(Shared.NucleusEnumerators.WorkbreakdownStructure.Operations.Create, ref oDsWBSDetails, ref rsError);
                // Without a successful schema there is no INPUT_MAIN table to fill, so -1 is
                // returned, and rsError holds whatever the gateway wrote.
                if (oReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.OperationSuccess) return iRet;


                oDr = oDsWBSDetails.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = 1;
                oDr["WBS_NAME"] = sWBSName;
                oDr["WBS_REF_NO"] = sWBSRefNo;
                if(iOrderId>0) oDr["ORDER_ID"] = iOrderId;
                oDr["REMARKS"] = sRemarks;
                oDsWBSDetails.Tables["INPUT_MAIN"].Rows.Add(oDr);
                oDsWBSDetails.AcceptChanges();

                oReturnCode = oNucleus_Task.ManageWBS(Shared.NucleusEnumerators.WorkbreakdownStructure.Operations.Create, ref oDsWBSDetails, ref rsError);
                iRet = (int)oReturnCode;
                
            }
            catch (Exception oException)
            {
                // The exception message is appended after a line break, so text already placed in
                // rsError by the gateway is kept.
                rsError += "\r\n" + oException.Message;
            }
            finally
            {
                roDsSchema = oDsWBSDetails.Copy();
                oDsWBSDetails = null;
                oDr = null;
            }
            return iRet;
        }



        /// <summary>
        /// Sends a WBS update through the gateway. Only name, reference, order and remarks values
        /// that are given are set, and the rest are left blank. Each user row marked "A" becomes a
        /// resource-create row with WBS_PERMISSION 1. A row marked "D" becomes a resource-remove
        /// row unless it is the current login; that row is relabelled "O" in the caller's dataset
        /// and not sent. Rows with any other status are ignored.
        /// </summary>
        public int Nucleus_UpdateWBS(int iWBSId, string sWBSName, string sWBSRefNo, int iOrderId, string sRemarks, DataSet oDsWBSUsers, out DataSet roDsSchema, ref string rsError)
        {
            if (oNucleus_Task == null) oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

            Shared.NucleusEnumerators.ReturnCode_Nucleus oReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.OperationFailed;
            DataSet oDsWBSDetails = new DataSet();
            DataRow oDr;

            int iRet = -1;

            try
            {
                oReturnCode = oNucleus_Task.GetSchema_WBS(Shared.NucleusEnumerators.WorkbreakdownStructure.Operations.Update, ref oDsWBSDetails, ref rsError);
                if (oReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.OperationSuccess) return iRet;
                oDr = oDsWBSDetails.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = 1;       
                // WBS_ID is set unconditionally, since it identifies the structure being updated.
                oDr["WBS_ID"] = iWBSId;
                if (!string.IsNullOrEmpty(sWBSName)) oDr["WBS_NAME"] = sWBSName;
                if (!string.IsNullOrEmpty(sWBSRefNo)) oDr["WBS_REF_NO"] = sWBSRefNo;
                if(iOrderId>0) oDr["ORDER_ID"] = iOrderId;
                if(sRemarks.Length>0) oDr["REMARKS"] = sRemarks;
                oDsWBSDetails.Tables["INPUT_MAIN"].Rows.Add(oDr);
                if (oDsWBSUsers != null && oDsWBSUsers.Tables.Count > 0 && oDsWBSUsers.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow oWBSUsers in oDsWBSUsers.Tables[0].Rows)
                    {
                        switch(oWBSUsers["ROW_STATUS"].ToString())
                        {
                            case "A":
                                oDr = oDsWBSDetails.Tables["INPUT_RESOURCE_CREATE"].NewRow();
                                oDr["PROCESS_ID"] = 1; 
                                oDr["WBS_ID"] = iWBSId;
                                oDr["LOGIN_NAME"] = oWBSUsers["LOGIN_NAME"].ToString();
                                oDr["WBS_PERMISSION"] = 1;
                                oDsWBSDetails.Tables["INPUT_RESOURCE_CREATE"].Rows.Add(oDr);
                                break;

                            case "D":
                                // The current user cannot remove themselves, and the "O" status
                                // written back into the caller's dataset records that the removal
                                // was refused.
                                if (oTools.LoginName == oWBSUsers["LOGIN_NAME"].ToString())
                                {
                                    oWBSUsers["ROW_STATUS"] = "O";
                                    oWBSUsers.AcceptChanges();
                                    // continue skips the break below; the net effect is the same,
                                    // because nothing follows the switch inside the loop.
                                    continue;
                                }
                                else
                                {
                                    oDr = oDsWBSDetails.Tables["INPUT_RESOURCE_REMOVE"].NewRow();
                                    oDr["PROCESS_ID"] = 1;
                                    oDr["WBS_ID"] = iWBSId;
                                    oDr["LOGIN_NAME"] = oWBSUsers["LOGIN_NAME"].ToString();
                                    oDsWBSDetails.Tables["INPUT_RESOURCE_REMOVE"].Rows.Add(oDr);
                                }
                                break;
                        }
                    }
                }
                oDsWBSDetails.AcceptChanges();

                // Main, create and remove rows all go to the gateway in a single ManageWBS call.
                oReturnCode = oNucleus_Task.ManageWBS(Shared.NucleusEnumerators.WorkbreakdownStructure.Operations.Update, ref oDsWBSDetails, ref rsError);
                iRet = (int)oReturnCode;
            }
            catch (Exception oException)
            {
                rsError += "\r\n" + oException.Message;
            }
            finally
            {
                roDsSchema = oDsWBSDetails.Copy();
                oDsWBSDetails = null;
                oDr = null;
            }
            return iRet;
        }

        /// <summary>
        /// Deletes a WBS through the gateway by sending one INPUT_MAIN row with PROCESS_ID 1 and
        /// WBS_ID. It follows the same schema-then-manage order as create and update, returns the
        /// gateway code or -1, and always hands back a copy of the working dataset.
        /// </summary>
        public int Nucleus_DeleteWBS(int iWBSId, out DataSet roDsSchema, ref string rsError)
        {
            if (oNucleus_Task == null) oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

            Shared.NucleusEnumerators.ReturnCode_Nucleus oReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.OperationFailed;
            DataSet oDsWBSDetails = new DataSet();
            DataRow oDr;

            int iRet = -1;

            try
            {
                oReturnCode = oNucleus_Task.GetSchema_WBS(Shared.NucleusEnumerators.WorkbreakdownStructure.Operations.Delete, ref oDsWBSDetails, ref rsError);
                if (oReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.OperationSuccess) return iRet;

                oDr = oDsWBSDetails.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = 1;
                oDr["WBS_ID"] = iWBSId;
                oDsWBSDetails.Tables["INPUT_MAIN"].Rows.Add(oDr);
                oDsWBSDetails.AcceptChanges();

                oReturnCode = oNucleus_Task.ManageWBS(Shared.NucleusEnumerators.WorkbreakdownStructure.Operations.Delete, ref oDsWBSDetails, ref rsError);
                iRet = (int)oReturnCode;
            }
            catch (Exception oException)
            {
                rsError += "\r\n" + oException.Message;
            }
            finally
            {
                roDsSchema = oDsWBSDetails.Copy();
                oDsWBSDetails = null;
                oDr = null;
            }
            return iRet;
        }


        public int SetRuleset(int iTaskId, ref string sErr)
        {
            int iRetVal = -1;
            string sGuid = string.Empty;
            cWorkBreakdownStructure oNTask = null;
            Shared.NucleusEnumerators.ReturnCode_Nucleus oReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Error;
            try
            {

            }
            catch (Exception oException)
            {
                // A failure while logging is swallowed, so the method still returns its code of
                // -1.
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "SetRuleset", "WBSTools", "WorkBreakDown");
                }
                catch (Exception)
                {
                }
            
                iRetVal = -1;
            }
            finally
            {
                oNTask = null;
            }
            return iRetVal;
        }
    }
}
