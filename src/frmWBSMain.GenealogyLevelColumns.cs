/*
 * Builds a task's resource list from its workflow team and derives budget figures, sets or clears
 * a task's workflow team, deletes stored resource durations, and manages genealogy level columns
 * in the task views. Get_UsersFromWorkflow reads system and area filter flags, fetches the team's
 * resource pool, merges those users into the shared oDsResources table keyed by LOGIN_NAME and
 * loads stored durations. For tasks that are not document tasks it also spreads the team's summed
 * lead time evenly over the users, then hands the task row to CalculateBudgettedDuration, which
 * multiplies total duration by the order's man-hour rate. Genealogy grid columns are built from
 * LEVEL_MASTER into grdColCollectionGenealogy, and the hide, customisation and refresh methods
 * then work from that collection and from the values in oDsTasks. The methods share form state:
 * oDsTasks, oDsResources, iActiveView and sViewColumns.
 */
#region Using directives

using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using WorkspaceCustomer;
using Workflow;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Utilities;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraNavBar;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Collections.Generic;
using LevelManager;

#endregion

namespace WorkBreakdown
{
    #region frmWBSMain

    public partial class frmWBSMain : System.Windows.Forms.Form, IWBS
    {

        /// <summary>
        /// Fills oDsResources for the task in oRow and keeps a copy in oDsCopyTaskRes. It also
        /// writes CONTRIBUTION_TO_PROJECT and BUDGETED_COST back to oRow. Any exception is shown in
        /// a message box and not rethrown, so the caller always continues.
        /// </summary>
        private void Get_UsersFromWorkflow(DataRow oRow)
        {
            int iRetval = 0;
            int iProj = 0;
            int iUserCount = -1;
            string sMessage = "";
            decimal decManHours;
            decimal decIndividual;
            decimal decContribution = 0;
            DataRow dtRow1 = null;
            DataRow dtFndRow = null;
            DataSet oWFUsers = null;
            DataSet oDsLeadTime = null;
            // Used twice: for the team's resource pool and, for non-document tasks, for the team's
            // lead time.
            cWorkFlow oWorkFlow = new cWorkFlow(ref oTools);
            WBSTools oWTools = new WBSTools(ref oTools);
            int iAreaCodeId = 0;
            int iSystemId = 0;
            // Both filter queries reuse this one-element statement array and the same result set,
            // oDsManageResourcesSettings.
            String[] sqlState = new string[1];
            DataSet oDsManageResourcesSettings = new DataSet();
            int iOrderID = 0;
            int iTask_ID = 0;
            int iTask_RevNo = -1;
            try
            {
                // The order id comes from the first HEADER row. A missing or non-numeric value
                // makes int.Parse throw, which ends in the message box in the catch.
                iOrderID = int.Parse(oDsTasks.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString());
                iTask_ID = int.Parse(oRow["TASK_ID"].ToString());
                iTask_RevNo = int.Parse(oRow["TASK_REVNO"].ToString());

                //If the no workgroup assigned to task, then return
                if (oRow["WF_TEAM_ID"] == null || oRow["WF_TEAM_ID"].ToString() == "" || iOrderID == 0)
                    return;

                //Get the selected workflow team Users
                iProj = System.Convert.ToInt32(oRow["WF_TEAM_ID"].ToString());
                //Check for filter system and set it
                if (oRow.Table.Columns.Contains("GROUP_CODE"))
                {
                    // The system filter is considered only when the row has a GROUP_CODE column
                    // and a non-empty group code.
                    if (oRow["GROUP_CODE"] != null && oRow["GROUP_CODE"].ToString() != "")
                    {
                        // Reads the per-system flag that decides whether the resource pool is
                        // narrowed to this task's system.
                        sqlState[0] = "*,SELECT FILTER_TASK_RES_SYSTEM"
                                                                + " FROM ORDER_SYSTEM"
                                                                + " WHERE ORDER_ID =" + iOrderID + " AND ORD_SYS_ID =" + System.Convert.ToInt32(oRow["SYSTEM_ID"].ToString());
                        if (oTools.GetData(oTools.Native, sqlState, ref oDsManageResourcesSettings, ref sMessage) == 1)
                        {
                            if (oDsManageResourcesSettings != null && oDsManageResourcesSettings.Tables.Count > 0 && oDsManageResourcesSettings.Tables[0].Rows.Count > 0)
                            {
                                // Only a flag of 1 sets iSystemId. Any other value, or no row,
                                // leaves it at 0 for GetResourcePool.
                                if (System.Convert.ToInt32(oDsManageResourcesSettings.Tables[0].Rows[0]["FILTER_TASK_RES_SYSTEM"].ToString()) == 1)
                                {
                                    iSystemId = System.Convert.ToInt32(oRow["SYSTEM_ID"].ToString());
                                }

                            }
                        }
                    }
                }
                //Check for filter area and set it
                if (oRow["AREACODE_ID"] != null && oRow["AREACODE_ID"].ToString() != "")
                {
                    // Same pattern as the system check, but it reads the area flag from ORDER_AREA
                    // for the task's AREACODE_ID.
                    sqlState[0] = "*,SELECT FILTER_TASK_RES_AREA"
                            + " FROM ORDER_AREA"
                            + " WHERE ORDER_ID =" + iOrderID + " AND ORD_AREA_ID =" + System.Convert.ToInt32(oRow["AREACODE_ID"].ToString());
                    if (oTools.GetData(oTools.Native, sqlState, ref oDsManageResourcesSettings, ref sMessage) == 1)
                    {
                        if (oDsManageResourcesSettings != null && oDsManageResourcesSettings.Tables.Count > 0 && oDsManageResourcesSettings.Tables[0].Rows.Count > 0)
                        {
                            // A flag of 1 passes the task's area id on. Otherwise iAreaCodeId
                            // stays 0.
                            if (System.Convert.ToInt32(oDsManageResourcesSettings.Tables[0].Rows[0]["FILTER_TASK_RES_AREA"].ToString()) == 1)
                            {
                                iAreaCodeId = System.Convert.ToInt32(oRow["AREACODE_ID"].ToString());
                            }

                        }
                    }
                }
                //Get WF team users
                iRetval = oWorkFlow.GetResourcePool(iProj, iOrderID, iSystemId, iAreaCodeId, ref oWFUsers, ref sMessage);
                // Only -1 counts as failure here. Other return codes go on with whatever oWFUsers
                // holds.
                if (iRetval == -1) throw new Exception(sMessage);

                //Initialise the daaset for the first time
                if (oDsResources == null || oDsResources.Tables.Count == 0)
                {
                    // Built only on first use. LOGIN_NAME becomes the primary key so that
                    // Rows.Find works and the same login cannot appear twice.
                    if (oDsResources == null) oDsResources = new DataSet();
                    oDsResources.Tables.Add(new DataTable());
                    oDsResources.Tables[0].Columns.Add("TASK_ID", typeof(int));
                    oDsResources.Tables[0].Columns.Add("TASK_REVNO", typeof(int));
                    oDsResources.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
                    oDsResources.Tables[0].Columns.Add("USER_NAME", typeof(string));
                    oDsResources.Tables[0].Columns.Add("DURATION", typeof(decimal));
                    oDsResources.Tables[0].Columns.Add("LAST_EDITED_BY", typeof(string));
                    oDsResources.Tables[0].Columns.Add("LAST_EDITED_ON", typeof(DateTime));
                    oDsResources.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                    oDsResources.Tables[0].Columns.Add("A_DURATION", typeof(decimal));
                    // AcceptChanges runs on the empty schema before the key is set, so the new
                    // table starts with no pending changes.
                    oDsResources.AcceptChanges();
                    oDsResources.Tables[0].PrimaryKey = new DataColumn[] { oDsResources.Tables[0].Columns["LOGIN_NAME"] };
                }

                // Merges the team users into oDsResources. An empty or missing pool skips the
                // merge, and existing rows are left untouched.
                if (oWFUsers != null && oWFUsers.Tables.Count > 0 && oWFUsers.Tables[0].Rows.Count > 0)
                {

                    //Initialise the durations
                    string sCurrentDate = string.Empty;
                    // The date string is later stored in LAST_EDITED_ON, a DateTime column, so it
                    // must be in a form the DataTable can convert.
                    if (oWFTools.GetDate(ref sCurrentDate, ref sMessage) != 1) throw new Exception(sMessage);

                    // New users start with zero DURATION. Durations are set later from stored data
                    // or from the lead-time split.
                    decManHours = 0;
                    foreach (DataRow dtWFRow in oWFUsers.Tables[0].Rows)
                    {
                        //Initialise the primary key column of the changeset. 
                        //This activity is required for primary key constraint at any point of the function or the calling function. 
                        //Otherwise the "Find" methods will be invoked on a initialised dimensionless sheet, which will raise critical errors.
                        if (oDsResources.Tables[0].PrimaryKey.Length == 0)
                        {
                            oDsResources.Tables[0].PrimaryKey = new DataColumn[] { oDsResources.Tables[0].Columns["LOGIN_NAME"] };
                        }
                        // A user already in the table is not re-added, so their existing duration
                        // and ROW_STATUS survive the merge.
                        dtFndRow = oDsResources.Tables[0].Rows.Find(dtWFRow["LOGIN_NAME"].ToString());
                        if (dtFndRow == null)
                        {
                            dtRow1 = oDsResources.Tables[0].NewRow();
                            // A task id of 0 or below is stored as -1.
                            dtRow1["TASK_ID"] = iTask_ID > 0 ? iTask_ID : -1;
                            dtRow1["TASK_REVNO"] = iTask_RevNo;
                            dtRow1["LOGIN_NAME"] = dtWFRow["LOGIN_NAME"];
                            dtRow1["USER_NAME"] = dtWFRow["USER_NAME"];
                            dtRow1["DURATION"] = decManHours;
                            dtRow1["LAST_EDITED_BY"] = oTools.LoginName;
                            dtRow1["LAST_EDITED_ON"] = sCurrentDate;
                            // "A" marks the row as added. The update step further down keeps "A"
                            // rather than turning it into "U".
                            dtRow1["ROW_STATUS"] = "A";
                            oDsResources.Tables[0].Rows.Add(dtRow1);
                        }
                        // Accepting after each row leaves every DataRow in the Unchanged state, so
                        // the ROW_STATUS column, not the row state, carries the add or update
                        // marker.
                        oDsResources.AcceptChanges();
                    }
                }

                // A document task loads stored durations with its document genealogy key and skips
                // the lead-time split. Other tasks get the split in the else branch.
                if (int.Parse(oRow["IS_DOCUMENTTASK"].ToString()) == 1)
                {
                    int GenoKey = -1;
                    // GenoKey stays -1 when DOC_GENO_KEY is blank or cannot be parsed.
                    if (oRow["DOC_GENO_KEY"] != null && oRow["DOC_GENO_KEY"].ToString().Trim() != "")
                    {
                        int.TryParse(oRow["DOC_GENO_KEY"].ToString().Trim(), out GenoKey);
                    }

                    WBSTools oWBSTools = new WBSTools(ref oTools);
                    // The true flag and GenoKey are passed for document tasks. The call fills
                    // oDsResources and oDsResGrpDetails by reference.
                    iRetval = oWBSTools.Get_Task_Users_DurationNew(iOrderID, iTask_ID, ref oDsResources, ref oDsResGrpDetails, GenoKey, true, ref sMessage);//need to pass flag with true

                    // The copy is taken before the return code is checked, so it exists even when
                    // loading reported a failure.
                    oDsCopyTaskRes = oDsResources.Copy();

                    // A failure code with an empty message does not throw. Processing then goes on
                    // with the table as it stands.
                    if (iRetval != 1)
                    {
                        if (sMessage.Length > 0)
                        {
                            throw new Exception(sMessage);
                        }
                    }
                }
                else
                {

                    WBSTools oWBSTools = new WBSTools(ref oTools);
                    iRetval = oWBSTools.Get_Task_Users_DurationNew(iOrderID, iTask_ID, ref oDsResources, ref oDsResGrpDetails, 0, false, ref sMessage);//need to pass flag with false

                    oDsCopyTaskRes = oDsResources.Copy();

                    if (iRetval != 1)
                    {
                        if (sMessage.Length > 0)
                        {
                            throw new Exception(sMessage);
                        }
                    }

                    // The lead-time result is tested only after the date lookup, so a date failure
                    // is reported first.
                    iRetval = oWorkFlow.GetLeadTime(iProj, ref oDsLeadTime, ref sMessage);

                    string sDate = string.Empty;
                    if (oWFTools.GetDate(ref sDate, ref sMessage) != 1) throw new Exception(sMessage);

                    if (iRetval == -1) throw new Exception(sMessage);

                    // Sums TIME_ALLOT and skips blank values. For example, allotments 4, blank and
                    // 6 give a total of 10.
                    foreach (DataRow dtRow in oDsLeadTime.Tables[0].Rows)
                    {
                        if (dtRow["TIME_ALLOT"].ToString() != "")
                            decContribution += System.Convert.ToDecimal(dtRow["TIME_ALLOT"].ToString());
                    }

                    //Initialise the durations
                    decIndividual = 0;
                    if (oWFUsers != null && oWFUsers.Tables.Count > 0)
                    {
                        iUserCount = oWFUsers.Tables[0].Rows.Count;

                        // With no users there is nothing to split, so the whole lead time becomes
                        // both contribution and budgeted cost. CalculateBudgettedDuration then
                        // runs and first writes 0 to BUDGETED_COST.
                        if (iUserCount == 0)
                        {
                            oRow["CONTRIBUTION_TO_PROJECT"] = decContribution.ToString("0.00");
                            oRow["BUDGETED_COST"] = decContribution.ToString("0.00");
                        }

                        // Equal share per user. For example, 10 hours over 4 users gives 2.5,
                        // stored as "2.50". 10 over 3 users gives "3.33" each, so the stored parts
                        // total 9.99.
                        if (iUserCount > 0)
                            decIndividual = decContribution / iUserCount;
                        foreach (DataRow dtWFRow in oWFUsers.Tables[0].Rows)
                        {
                            // Only users present in oDsResources receive the share. A pool user
                            // missing from the table is skipped.
                            dtFndRow = oDsResources.Tables[0].Rows.Find(dtWFRow["LOGIN_NAME"].ToString());
                            if (dtFndRow != null)
                            {
                                dtFndRow["DURATION"] = decIndividual.ToString("0.00");
                                dtFndRow["LAST_EDITED_BY"] = oTools.LoginName;
                                dtFndRow["LAST_EDITED_ON"] = sDate;
                                // Rows added in this call keep "A". Any other row becomes "U" so
                                // the change can be told apart later.
                                if (dtFndRow["ROW_STATUS"].ToString() != "A") dtFndRow["ROW_STATUS"] = "U";
                                dtFndRow.AcceptChanges();
                            }
                            oDsResources.AcceptChanges();
                        }
                    }

                }

                // Runs on the final resource table, after both branches. Its return value and
                // message are not inspected.
                oWTools.SetResourceProjectPosition(iOrderID, ref oDsResources, ref sMessage);
                // Recomputes the task's budgeted cost from the durations now in oDsResources.
                this.CalculateBudgettedDuration(oRow);
            }
            catch (Exception _Ex)
            {
                // Every failure in this method, whether a parse, query or thrown message, ends
                // here as an information box.
                MessageBox.Show(_Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {

                // The finally block also runs on the early returns inside the try, so sViewColumns
                // is cleared on every exit.
                sViewColumns = string.Empty;
            }
        }

        /// <summary>
        /// Calculates the budgetted cost and duration of workgroup based on the hour rate.
        /// </summary>
        private void CalculateBudgettedDuration(DataRow oRow)
        {
            string sMessage = "";
            decimal decAllwdDurationCheck = 0;
            decimal decManHourRate = 0;
            decimal _BudgetDuration = 0;
            OrderTools oOrdTools;


            try
            {

                // Written first so that an empty resource table, a zero total or a failed rate
                // lookup leaves "0" rather than an earlier value.
                oRow["BUDGETED_COST"] = "0";
                oOrdTools = new OrderTools(ref oTools);
                // Throws if oDsResources has no table. The empty catch below swallows that,
                // leaving BUDGETED_COST at "0".
                if (this.oDsResources.Tables[0].Rows.Count == 0) return;
                foreach (DataRow sdRow in this.oDsResources.Tables[0].Rows)
                {
                    // A DBNull DURATION turns into an empty string, which makes Convert.ToDecimal
                    // throw. The silent catch then ends the calculation with BUDGETED_COST at "0".
                    decAllwdDurationCheck = decAllwdDurationCheck + System.Convert.ToDecimal(sdRow["DURATION"].ToString());
                }

                // A zero total stops before the rate lookup, so CONTRIBUTION_TO_PROJECT keeps its
                // earlier value.
                if (decAllwdDurationCheck == decimal.Zero) return;

                // Retrieve Man-hour rate of the order.
                if (oOrdTools.Get_ManHourRate(iOrderId, ref decManHourRate, ref sMessage) != -1)
                {
                    // For example, 12.5 total hours at a rate of 40 gives "500.00" as
                    // BUDGETED_COST and "12.50" as CONTRIBUTION_TO_PROJECT. The rate comes from
                    // the form's iOrderId field.
                    _BudgetDuration = decAllwdDurationCheck * decManHourRate;
                    oRow["BUDGETED_COST"] = _BudgetDuration.ToString("0.00");
                    oRow["CONTRIBUTION_TO_PROJECT"] = decAllwdDurationCheck.ToString("0.00");
                }

            }

            catch
            {

            }
            finally
            {
                sMessage = null;
                oOrdTools = null;
            }
        }

        /// <summary>
        /// Sets or clears the workflow team on a task row. The id parsing happens before the try,
        /// so a bad TASK_ID or TASK_REVNO throws to the caller instead of showing a message box.
        /// </summary>
        private void SetClearWorkflow(string sWFTeamID, string sWFTeamName, int iTaskAlreadyHaveWF, DataRow oDrow)
        {
            int iTaskID; int iTaskRevNo;
            iTaskID = int.Parse(oDrow["TASK_ID"].ToString());
            iTaskRevNo = int.Parse(oDrow["TASK_REVNO"].ToString());

            try
            {
                // The team name alone decides. A blank name clears both columns even if an id was
                // passed.
                if (sWFTeamName.ToString().Trim() != "")
                {
                    oDrow["WF_TEAM_ID"] = sWFTeamID.ToString();
                    oDrow["WF_TEAM_NAME"] = sWFTeamName.ToString();
                }
                else
                {
                    // DBNull converts to an empty string, which Get_UsersFromWorkflow reads as a
                    // task with no team and returns early.
                    oDrow["WF_TEAM_ID"] = System.DBNull.Value;
                    oDrow["WF_TEAM_NAME"] = System.DBNull.Value;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {

                // Cleared on every exit, as in Get_UsersFromWorkflow.
                sViewColumns = string.Empty;
            }
        }

        /// <summary>
        /// Deletes the stored resource durations of one task revision. When bPromptUser is set, the
        /// user is asked first. The id parsing happens outside the try, so parse failures reach the
        /// caller.
        /// </summary>
        private void RemoveResources(bool bPromptUser, DataRow oDrow)
        {
            int iRetVal = 0;
            string sErrorMsg = "";
            string[] sqlStatement = new string[1];
            string[] sqlStatement1 = new string[1];
            int iTaskID = int.Parse(oDrow["TASK_ID"].ToString());
            int iTaskRevno = int.Parse(oDrow["TASK_REVNO"].ToString());
            DataSet oDsTask = new DataSet();

            try
            {
                // The select counts rows for this task id and revision only. The delete below uses
                // the same task id and revision.
                sqlStatement[0] = "*,SELECT COUNT(*)AS 'ROWCOUNT' FROM WBS_TASK_RESOURCE_DUR WHERE TASK_REVNO=" + iTaskRevno + " AND TASK_ID=" + iTaskID + "";
                // Whether to go on depends on a count row coming back, not on iRetVal.
                iRetVal = oTools.GetData(oTools.Native, sqlStatement, ref oDsTask, ref sErrorMsg);
                if (oDsTask != null && oDsTask.Tables.Count > 0 && oDsTask.Tables[0].Rows.Count > 0)
                {
                    // A count of zero means nothing is stored, so the method neither prompts nor
                    // deletes.
                    if (int.Parse(oDsTask.Tables[0].Rows[0]["ROWCOUNT"].ToString()) > 0)
                    {
                        // No is the default button. Answering No returns without deleting
                        // anything.
                        if (bPromptUser)
                            if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_768"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;

                        sqlStatement[0] = "DELETE FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = " + iTaskID + " AND TASK_REVNO = " + iTaskRevno;
                        // The statement array is reused for the delete. Any return code other than
                        // 1 becomes an exception and is shown with the Hand icon.
                        iRetVal = oTools.ExecuteSQL(oTools.Native, sqlStatement, ref sqlStatement1, ref sErrorMsg);
                        if (iRetVal != 1) throw new Exception(sErrorMsg);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }



        // To remove Genealogy Columns in the Grid View and in the Tree List.
        [Obsolete("not used")]
        private void RemoveGenealogyLvls()
        {
            // Removes the genealogy columns from whichever view is active and drops their data
            // columns from the second table of oDsTasks.
            try
            {
                // Resetting to -1 makes the column-adding loops in
                // GetDataSetForWBSGenealogyColumnsToView, which run from 0 up to these values, add
                // nothing.
                iMaxDocGenLevel = -1;
                iMaxTaskGenLevel = -1;


                // View 1 is handled through the grid gvTasks and view 0 through the tree list
                // xtlTasks.
                if (iActiveView == 1)
                {
                    if (grdColCollectionGenealogy != null && grdColCollectionGenealogy.Count > 0)
                    {
                        // Loops over an array copy because columns are removed from the collection
                        // inside the loop.
                        GridColumn[] arrGridCol = grdColCollectionGenealogy.ToArray();
                        GridColumn gridColTemp = null;
                        foreach (GridColumn grdCol in arrGridCol)
                        {
                            // Matches by the column's Name. A collection column not found in the
                            // view stays in the collection.
                            gridColTemp = gvTasks.Columns.ColumnByName(grdCol.Name);
                            if (gridColTemp != null)
                            {
                                if (oDsTasks != null && oDsTasks.Tables.Count > 1)
                                    if (oDsTasks.Tables[1].Columns.Contains(gridColTemp.FieldName))
                                        oDsTasks.Tables[1].Columns.Remove(gridColTemp.FieldName.ToString());
                                gvTasks.Columns.Remove(gridColTemp);
                                grdColCollectionGenealogy.Remove(grdCol);
                            }
                        }
                        // Reached only when the grid collection had entries, and it throws if
                        // oDsTasks is null. The empty catch absorbs that.
                        oDsTasks.AcceptChanges();
                    }
                }
                else if (iActiveView == 0)
                {
                    if (treeListColCollectionGenealogy != null && treeListColCollectionGenealogy.Count > 0)
                    {
                        TreeListColumn[] arrTLCol = treeListColCollectionGenealogy.ToArray();
                        TreeListColumn treeColTemp = null;
                        foreach (TreeListColumn tlCol in arrTLCol)
                        {
                            treeColTemp = null;
                            // Reset above on every pass so that a failed lookup cannot reuse the
                            // previous column.
                            treeColTemp = xtlTasks.Columns.ColumnByName(tlCol.Name);
                            if (treeColTemp != null)
                            {
                                xtlTasks.Columns.Remove(treeColTemp);
                                if (oDsTasks != null && oDsTasks.Tables.Count > 1)
                                    if (oDsTasks.Tables[1].Columns.Contains(treeColTemp.FieldName))
                                        oDsTasks.Tables[1].Columns.Remove(treeColTemp.FieldName.ToString());
                                // Removes the instance found in the tree list, not the one taken
                                // from the array copy.
                                treeListColCollectionGenealogy.Remove(treeColTemp);
                            }
                        }
                        oDsTasks.AcceptChanges();
                    }
                }

            }
            catch
            {

            }
            finally
            {

            }
        }

        // To display Genelaogy levels that are defined. When we have cloned the Activity Plan.
        // This is because the newly cloned Activity Plan. Defintiion might be different.
        private void HideOrDisplyGenoLevelColsInGridAndTreelist()
        {
            // Shows genealogy grid columns that have data and hides those without. It does nothing
            // unless the collection and the TASKS table both have rows.
            try
            {
                if (grdColCollectionGenealogy != null && grdColCollectionGenealogy.Count > 0 && oDsTasks != null && oDsTasks.Tables.Contains("TASKS") && oDsTasks.Tables["TASKS"].Rows.Count > 0)
                {
                    GridColumn[] arrGridCol = grdColCollectionGenealogy.ToArray();
                    for (int i = 0; i < arrGridCol.Length; i++)
                    {
                        // A column counts as having data when at least one TASKS row has a value
                        // that is neither null nor empty. The filter is built from the field name,
                        // for example "LEVEL_1_0 IS NOT NULL AND LEVEL_1_0 <>''".
                        if (oDsTasks.Tables["TASKS"].Columns.Contains(arrGridCol[i].FieldName) && oDsTasks.Tables["TASKS"].Select(arrGridCol[i].FieldName + " IS NOT NULL AND " + arrGridCol[i].FieldName + " <>''").Length > 0)
                        {
                            if (gvTasks.Columns.Contains(arrGridCol[i]))
                            {
                                // Re-shows only columns that are hidden and also out of the
                                // customisation form, the state the else branch sets. Columns in
                                // the customisation form that the user hid stay hidden.
                                if (!gvTasks.Columns[arrGridCol[i].FieldName].Visible && !gvTasks.Columns[arrGridCol[i].FieldName].OptionsColumn.ShowInCustomizationForm)
                                    gvTasks.Columns[arrGridCol[i].FieldName].Visible = true;
                            }
                        }
                        else
                        {
                            if (gvTasks.Columns.Contains(arrGridCol[i]))
                            {
                                if (gvTasks.Columns[arrGridCol[i].FieldName].Visible)
                                {
                                    // Hiding and removing the column from the customisation form
                                    // together marks it as hidden here, so the branch above can
                                    // show it again later.
                                    gvTasks.Columns[arrGridCol[i].FieldName].Visible = false;
                                    gvTasks.Columns[arrGridCol[i].FieldName].OptionsColumn.ShowInCustomizationForm = false;
                                }
                            }
                        }
                    }
                    arrGridCol = null;
                }
            }
            catch
            {
            }
            finally
            {

            }
        }

        // To keep the Genealogy level columns out of the customisation form.
        private void ClearCustomisationOfGenoLevelColsInGridAndTreelist()
        {
            // Takes every genealogy column in the grid out of the customisation form, but only
            // when TASKS has rows. Afterwards any hidden genealogy column meets the re-show test
            // in HideOrDisplyGenoLevelColsInGridAndTreelist.
            try
            {
                if (grdColCollectionGenealogy != null && grdColCollectionGenealogy.Count > 0 && oDsTasks != null && oDsTasks.Tables.Contains("TASKS") && oDsTasks.Tables["TASKS"].Rows.Count > 0)
                {
                    GridColumn[] arrGridCol = grdColCollectionGenealogy.ToArray();
                    for (int i = 0; i < arrGridCol.Length; i++)
                    {
                        // Contains checks the column instance, while the indexer looks the column
                        // up by FieldName.
                        if (gvTasks.Columns.Contains(arrGridCol[i]))
                            gvTasks.Columns[arrGridCol[i].FieldName].OptionsColumn.ShowInCustomizationForm = false;
                    }
                    arrGridCol = null;
                }
            }
            catch
            {

            }
            finally
            {
            }
        }

        // To Add Genealogy Levels that are defined for an Activity Plan.
        private void AddGenealogyLevelColumnstoGridAndTreelist()
        {
            // Rebuilds grdColCollectionGenealogy from LEVEL_MASTER and adds the new columns to
            // gvTasks. Any failure, including a failed query, is swallowed and leaves the grid as
            // it was.
            string sMessage = string.Empty;
            string[] sqlStatement = new string[2];
            int iRetVal = -1;
            int iActiveViewCols = 0;
            int iActiveVieTreelisttCols = 0;
            DataSet oDsLevels = null;

            try
            {
                if (gvTasks.VisibleColumns.Count > 0)
                    iActiveViewCols = gvTasks.VisibleColumns.Count;
                else
                    iActiveViewCols = xtlTasks.VisibleColumns.Count;

                if (xtlTasks.VisibleColumns.Count > 0)
                    iActiveVieTreelisttCols = xtlTasks.VisibleColumns.Count;

                // Reads task levels (OBJECT 1) and document levels (OBJECT 0) with non-negative
                // level numbers.
                sqlStatement[0] = "*,SELECT LEVEL_FIELD_NAME,LEVEL_NAME,OBJECT FROM LEVEL_MASTER WHERE (OBJECT=1 OR OBJECT=0) AND LEVEL_NUMBER>=0";
                iRetVal = oTools.GetData(oTools.Native, sqlStatement, ref oDsLevels, ref sMessage);
                if (iRetVal == 1)
                {
                    if (oDsLevels != null && oDsLevels.Tables.Count > 0 && oDsLevels.Tables[0].Rows.Count > 0)
                    {
                        // Clearing avoids duplicates across calls. The collection must already
                        // exist, because the Add calls below use it without a null check.
                        if (grdColCollectionGenealogy != null)
                            grdColCollectionGenealogy.Clear();

                        DataRow[] dtrRows;
                        // Task levels get a "Task Genealogy" caption and names such as
                        // "tlcChar_1_LEVEL_1_0" and "tlcChar_1_LEVEL_1_1". Document levels use
                        // "LEVEL_0_" instead, so the two groups never share a name.
                        dtrRows = oDsLevels.Tables[0].Select("OBJECT=1");
                        for (int index = 0; index < dtrRows.Length; index++)
                        {
                            gridColGenealogy = new GridColumn();
                            gridColGenealogy.Caption = "Task Genealogy " + dtrRows[index]["LEVEL_NAME"].ToString();
                            gridColGenealogy.FieldName = dtrRows[index]["LEVEL_FIELD_NAME"].ToString();
                            gridColGenealogy.Name = "tlcChar_1_LEVEL_1_" + index.ToString();
                            gridColGenealogy.OptionsColumn.AllowEdit = false;
                            gridColGenealogy.OptionsColumn.ShowInCustomizationForm = true;
                            // Columns start hidden but listed in the customisation form.
                            // HideOrDisplyGenoLevelColsInGridAndTreelist later decides what to
                            // show from the data.
                            gridColGenealogy.Visible = false;
                            gridColGenealogy.Width = 100;
                            grdColCollectionGenealogy.Add(gridColGenealogy);
                            gridColGenealogy = null;
                        }
                        dtrRows = null;
                        dtrRows = oDsLevels.Tables[0].Select("OBJECT=0");
                        for (int index = 0; index < dtrRows.Length; index++)
                        {
                            gridColGenealogy = new GridColumn();
                            gridColGenealogy.Caption = "Document " + dtrRows[index]["LEVEL_NAME"].ToString();
                            gridColGenealogy.FieldName = dtrRows[index]["LEVEL_FIELD_NAME"].ToString();
                            gridColGenealogy.Name = "tlcChar_1_LEVEL_0_" + index.ToString();
                            gridColGenealogy.OptionsColumn.AllowEdit = false;
                            gridColGenealogy.OptionsColumn.ShowInCustomizationForm = true;
                            gridColGenealogy.Visible = false;
                            gridColGenealogy.Width = 100;
                            grdColCollectionGenealogy.Add(gridColGenealogy);
                            gridColGenealogy = null;
                        }
                        dtrRows = null;

                        if (grdColCollectionGenealogy != null && grdColCollectionGenealogy.Count > 0)
                        {
                            GridColumn[] toArray = grdColCollectionGenealogy.ToArray();
                            // All new columns are added in one call and the grid data is then
                            // refreshed.
                            gvTasks.Columns.AddRange(toArray);
                            gvTasks.RefreshData();
                            toArray = null;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                sqlStatement = null;
                oDsLevels = null;
            }
        }

        // To get for the update for the dataset for document generalogy
        [Obsolete("not used")]
        private void GetDataSetForWBSGenealogyColumnsToView(ref DataSet oDsTasks, int iTaksIdForUpdate)
        {
            try
            {

                // This is to get the proper genealogy values of the root tasks.
                // This are special tasks which are created as the root levels for the tasks.
                // This is done when we switch between task plans.
                if (iTaksIdForUpdate > 0)
                {
                    if (oDsTasks != null && oDsTasks.Tables.Count > 1 && oDsTasks.Tables[1].Rows.Count > 0)
                    {
                        // Only the first matching row is updated.
                        DataRow[] dtrRows = oDsTasks.Tables[1].Select("TASK_ID=" + iTaksIdForUpdate);
                        if (dtrRows != null && dtrRows.Length > 0)
                        {
                            if (dtrRows[0]["GENEALOGY_STRING"].ToString() != string.Empty)
                            {
                                // Element 0 is skipped and element k+1 goes to LEVEL_1_k. For
                                // example, "A-->B-->C" sets LEVEL_1_0 to "B" and LEVEL_1_1 to "C".
                                string[] arrGenealogy = Split(dtrRows[0]["GENEALOGY_STRING"].ToString());
                                if (arrGenealogy != null && arrGenealogy.Length > 1)
                                {
                                    for (int iTaskIndex = 0; iTaskIndex < arrGenealogy.Length - 1; iTaskIndex++)
                                    {
                                        try
                                        {
                                            // Only existing columns are written. In this branch,
                                            // missing level columns are not created.
                                            if (oDsTasks.Tables[1].Columns.Contains("LEVEL_1_" + iTaskIndex.ToString()))
                                            {
                                                dtrRows[0]["LEVEL_1_" + iTaskIndex.ToString()] = arrGenealogy[iTaskIndex + 1];
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                arrGenealogy = null;
                            }

                            // Same mapping as above, from DOC_GENEALOGY_STRING into the LEVEL_0_
                            // columns.
                            if (dtrRows[0]["DOC_GENEALOGY_STRING"].ToString() != string.Empty)
                            {
                                string[] arrGenealogy = Split(dtrRows[0]["DOC_GENEALOGY_STRING"].ToString());
                                if (arrGenealogy != null && arrGenealogy.Length > 1)
                                {
                                    for (int iTaskIndex = 0; iTaskIndex < arrGenealogy.Length - 1; iTaskIndex++)
                                    {
                                        try
                                        {
                                            if (oDsTasks.Tables[1].Columns.Contains("LEVEL_0_" + iTaskIndex.ToString()))
                                            {
                                                dtrRows[0]["LEVEL_0_" + iTaskIndex.ToString()] = arrGenealogy[iTaskIndex + 1];
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                arrGenealogy = null;
                            }
                            oDsTasks.Tables[1].AcceptChanges();
                        }
                        dtrRows = null;
                    }
                }
                else
                {
                    // Creates the columns up to iMaxTaskGenLevel and iMaxDocGenLevel, then fills
                    // them. A maximum of -1 creates none.
                    if (oDsTasks != null && oDsTasks.Tables.Count > 1 && oDsTasks.Tables[1].Rows.Count > 0)
                    {
                        // This is to add columns to the dataset.
                        for (int iTaskIndex = 0; iTaskIndex <= iMaxTaskGenLevel; iTaskIndex++)
                        {
                            if (!oDsTasks.Tables[1].Columns.Contains("LEVEL_1_" + iTaskIndex.ToString()))
                            {
                                oDsTasks.Tables[1].Columns.Add("LEVEL_1_" + iTaskIndex.ToString(), typeof(string));
                            }
                        }
                        // Document Genealogy
                        for (int iTaskIndex = 0; iTaskIndex <= iMaxDocGenLevel; iTaskIndex++)
                        {
                            if (!oDsTasks.Tables[1].Columns.Contains("LEVEL_0_" + iTaskIndex.ToString()))
                            {
                                oDsTasks.Tables[1].Columns.Add("LEVEL_0_" + iTaskIndex.ToString(), typeof(string));
                            }
                        }
                        oDsTasks.Tables[1].AcceptChanges();

                        // To update the dataset with level values.
                        foreach (DataRow dtrRow in oDsTasks.Tables[1].Rows)
                        {
                            // Same skip-the-first mapping as the single-task branch. Levels beyond
                            // the created columns are ignored.
                            if (dtrRow["GENEALOGY_STRING"].ToString() != string.Empty)
                            {
                                string[] arrGenealogy = Split(dtrRow["GENEALOGY_STRING"].ToString());
                                if (arrGenealogy != null && arrGenealogy.Length > 1)
                                {
                                    for (int iTaskIndex = 0; iTaskIndex < arrGenealogy.Length - 1; iTaskIndex++)
                                    {
                                        try
                                        {
                                            if (oDsTasks.Tables[1].Columns.Contains("LEVEL_1_" + iTaskIndex.ToString()))
                                            {
                                                dtrRow["LEVEL_1_" + iTaskIndex.ToString()] = arrGenealogy[iTaskIndex + 1];
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                arrGenealogy = null;
                            }

                            // Document genealogy
                            if (dtrRow["DOC_GENEALOGY_STRING"].ToString() != string.Empty)
                            {
                                string[] arrGenealogy = Split(dtrRow["DOC_GENEALOGY_STRING"].ToString());
                                if (arrGenealogy != null && arrGenealogy.Length > 1)
                                {
                                    for (int iTaskIndex = 0; iTaskIndex < arrGenealogy.Length - 1; iTaskIndex++)
                                    {
                                        try
                                        {
                                            if (oDsTasks.Tables[1].Columns.Contains("LEVEL_0_" + iTaskIndex.ToString()))
                                            {
                                                dtrRow["LEVEL_0_" + iTaskIndex.ToString()] = arrGenealogy[iTaskIndex + 1];
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                arrGenealogy = null;
                            }
                        }
                        // Accepting here leaves the filled values without pending changes.
                        oDsTasks.Tables[1].AcceptChanges();
                    }
                }
            }
            catch
            {
            }
            finally
            {

            }
        }

        // Used in Genalogy
        private string[] Split(string sGenoString)
        {
            // Returns null for an empty string, which is why callers test for null. A null
            // argument throws and is rethrown.
            string[] returnArr = null;
            try
            {
                string[] sSpliter = { "-->" };
                if (sGenoString.Length > 0)
                {
                    // StringSplitOptions.None keeps empty parts, so "A-->-->C" gives "A", "" and
                    // "C", and the level positions stay aligned.
                    returnArr = sGenoString.Split(sSpliter, StringSplitOptions.None);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return returnArr;
        }

        /// <summary>
        /// To refresh advanced view.
        /// </summary>
        private void RefreshAdvancedView()
        {
            // Shows a processing form while the genealogy column visibility is reapplied and the
            // active view is refreshed.
            frmProcessing _frmProcessing = new frmProcessing();

            try
            {
                _frmProcessing.Show();
                _frmProcessing.BringToFront();
                _frmProcessing.Refresh();

                // Visibility is reapplied before the refresh, so the refreshed view already
                // reflects which genealogy columns have data.
                HideOrDisplyGenoLevelColsInGridAndTreelist();
                if (iActiveView == 0)
                {
                    xtlTasks.RefreshDataSource();
                    xtlTasks.Refresh();
                }
                else if (iActiveView == 1)
                {
                    gvTasks.RefreshData();
                }

                // Any exception is swallowed by the empty catch below.
                _frmProcessing.Close();

            }
            catch (Exception)
            {
            }
        }

    }


    #endregion

}
