/*
 * Builds per-login, per-group duration rows for a task's assigned resources, names genealogy level
 * columns from the highest level numbers, shows the paste-options dialog with the user's saved
 * choices, and loads rule and rule-attribute rows for a list of task ids. The duration method
 * gathers the non-deleted logins from the resources table and runs either five queries (document
 * task with a geno key) or one query. It rebuilds the details data set keyed on task, login and
 * group, then writes each login's summed detail duration back onto its resource rows. Every query
 * goes through oTools.GetData on the Native connection, and the code reads result table N as the
 * answer to query N. GetTaskRuleSets runs its task id string through ToTaskIdList before placing
 * it in an IN clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace WorkBreakdown
{
    /// <summary>
    /// Tools
    /// </summary>
    public partial class WBSTools
    {
        /// <summary>
        /// Get Users Duration New
        /// </summary>
        /// <param name="iPrjId">Project Id.</param>
        /// <param name="iTaskId">Task Id.</param>
        /// <param name="oDsTaskResources">Task resources.</param>
        /// <param name="oDsTaskResDetails">Task resources details.</param>
        /// <param name="iGenoKey">Geno Key.</param>
        /// <param name="bIsDocTask">Is Doc Task.</param>
        /// <param name="rsErr">Error string.</param>
        /// <returns></returns>
        public int Get_Task_Users_DurationNew(int iPrjId, int iTaskId, ref DataSet oDsTaskResources, ref DataSet oDsTaskResDetails,
            int iGenoKey, bool bIsDocTask, ref string rsErr)
        {
            // Return value: -1 when there are no resource rows, 1 when every resource row is
            // marked deleted, and otherwise the value GetData returned; an exception after the
            // query leaves whatever value was already set.
            int iRetVal = -1;
            // The document branch fills all five slots; the other branch fills only sSQL[0] and
            // leaves the rest null.
            string[] sSQL = new string[5];
            string sUpdatedLogins = string.Empty;
            DataSet odsRes = new DataSet();
            string sTempErr = string.Empty;
            try
            {
                // Leaves with -1 before touching the details data set when the resources set is
                // null, has no tables or has no rows.
                if (!(oDsTaskResources != null && oDsTaskResources.Tables.Count > 0
                    && oDsTaskResources.Tables[0].Rows.Count > 0))
                {
                    return iRetVal;
                }

                // Given the guard above this condition always holds here; the loop builds the
                // quoted IN list that every query below uses.
                if (oDsTaskResources != null && oDsTaskResources.Tables.Count > 0
                    && oDsTaskResources.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drow in oDsTaskResources.Tables[0].Rows)
                    {
                        // Rows with ROW_STATUS "D" are left out, so deleted resources get no
                        // detail rows. Each login passes through oTools.CompileSQL and is quoted
                        // with a trailing comma; logins a and b become 'a','b', once the last
                        // comma is removed below.
                        if (drow["ROW_STATUS"].ToString() != "D")
                            sUpdatedLogins = sUpdatedLogins + "'" + oTools.CompileSQL(drow["LOGIN_NAME"].ToString()) + "',";
                    }

                    if (sUpdatedLogins.Length > 0)
                        sUpdatedLogins = sUpdatedLogins.Remove(sUpdatedLogins.Length - 1);
                }

                // When every row was marked deleted no query runs: the first details table is
                // emptied and committed, and 1 is returned with the details set still in place.
                if (sUpdatedLogins.Length < 1)
                {
                    if (oDsTaskResDetails != null && oDsTaskResDetails.Tables.Count > 0)
                    {
                        oDsTaskResDetails.Tables[0].Clear();
                        oDsTaskResDetails.Tables[0].AcceptChanges();
                    }
                    return 1;
                }

                // The five-query document path needs both a positive geno key and the
                // document-task flag; any other combination takes the single membership query.
                if (iGenoKey > 0 & bIsDocTask)
                {
                    // Query 0: durations set per group in the group resource pool for this geno
                    // key; its rows are split across group members below.
                    sSQL[0] = "*,SELECT GROUP_CODE,DURATION FROM DP_LEVEL_DOC_GRP_RESOURCE_POOL " +
                        "WHERE GENO_KEY=" + iGenoKey + " ORDER BY GROUP_CODE ";

                    // Query 1: durations set per login in the login resource pool for this geno
                    // key; each is split across that login's groups below.
                    sSQL[1] = "*,SELECT LOGIN_NAME,DURATION FROM DP_LEVEL_DOC_RESOURCE_POOL " +
                        "WHERE GENO_KEY=" + iGenoKey + " ORDER BY LOGIN_NAME ";

                    // Query 2: the groups of the active logins that are also in the group pool,
                    // only for logins absent from the login pool. A project-specific group from
                    // ORDER_RES_GROUP is used first; USERS_IN_GROUP is used only for logins with
                    // no ORDER_RES_GROUP row for this project.
                    sSQL[2] = @"*,SELECT OG.LOGIN_NAME,OG.USER_GROUP_ID as GROUP_CODE,UGM.GROUP_DESC FROM ORDER_RES_GROUP OG  
                            INNER JOIN USER_GROUP_MSTR UGM ON OG.USER_GROUP_ID=UGM.GROUP_CODE  
                            INNER JOIN DP_LEVEL_DOC_GRP_RESOURCE_POOL GRP ON GRP.GROUP_CODE=OG.USER_GROUP_ID AND GENO_KEY=" + iGenoKey +
                            @" WHERE OG.LOGIN_NAME IN (" + sUpdatedLogins + ") AND ORDER_ID= " + iPrjId +
                            @" AND NOT EXISTS (SELECT LOGIN_NAME FROM DP_LEVEL_DOC_RESOURCE_POOL URP  
                            WHERE GENO_KEY=" + iGenoKey + @" AND URP.LOGIN_NAME=OG.LOGIN_NAME )
                             UNION  
                            SELECT UG.LOGIN_NAME,UG.GROUP_CODE,UGM.GROUP_DESC FROM USERS_IN_GROUP UG  
                            INNER JOIN USER_GROUP_MSTR UGM ON UG.GROUP_CODE=UGM.GROUP_CODE  
                            INNER JOIN DP_LEVEL_DOC_GRP_RESOURCE_POOL GRP ON GRP.GROUP_CODE=UG.GROUP_CODE AND GENO_KEY=" + iGenoKey +
                            @" WHERE UG.LOGIN_NAME IN (" + sUpdatedLogins + @") AND NOT EXISTS( 
                             SELECT OG.LOGIN_NAME  FROM ORDER_RES_GROUP OG WHERE OG.LOGIN_NAME=UG.LOGIN_NAME AND ORDER_ID=" + iPrjId + ") ORDER BY LOGIN_NAME ";

                    // Query 3: the same two membership sources, restricted to logins that are in
                    // the login pool for this geno key, so these logins take their duration from
                    // query 1.
                    sSQL[3] = @"*,SELECT OG.LOGIN_NAME,OG.USER_GROUP_ID as GROUP_CODE,UGM.GROUP_DESC FROM ORDER_RES_GROUP OG  
                            INNER JOIN USER_GROUP_MSTR UGM ON OG.USER_GROUP_ID=UGM.GROUP_CODE  
                            INNER JOIN DP_LEVEL_DOC_RESOURCE_POOL URP ON URP.LOGIN_NAME=OG.LOGIN_NAME AND GENO_KEY=" + iGenoKey +
                            @" WHERE OG.LOGIN_NAME IN (" + sUpdatedLogins + ") AND ORDER_ID=" + iPrjId +
                            @" UNION  
                            SELECT UG.LOGIN_NAME,UG.GROUP_CODE,UGM.GROUP_DESC FROM USERS_IN_GROUP UG  
                            INNER JOIN USER_GROUP_MSTR UGM ON UG.GROUP_CODE=UGM.GROUP_CODE  
                            INNER JOIN DP_LEVEL_DOC_RESOURCE_POOL URP ON URP.LOGIN_NAME=UG.LOGIN_NAME AND GENO_KEY=" + iGenoKey +
                            @" WHERE UG.LOGIN_NAME IN (" + sUpdatedLogins + @") AND NOT EXISTS( 
                             SELECT OG.LOGIN_NAME  FROM ORDER_RES_GROUP OG WHERE OG.LOGIN_NAME=UG.LOGIN_NAME AND ORDER_ID=" + iPrjId + ") ORDER BY LOGIN_NAME";


                    // Query 4: memberships of active logins that have no row in
                    // VIEW_DP_LEVEL_DOC_RESOURCE_POOL for this geno key; these get zero-duration
                    // detail rows.
                    sSQL[4] = @"*,SELECT OG.LOGIN_NAME,OG.USER_GROUP_ID as GROUP_CODE,UGM.GROUP_DESC FROM ORDER_RES_GROUP OG  
                            INNER JOIN USER_GROUP_MSTR UGM ON OG.USER_GROUP_ID=UGM.GROUP_CODE  
                            WHERE OG.LOGIN_NAME IN (" + sUpdatedLogins + ") AND ORDER_ID=" + iPrjId +
                            @" AND NOT EXISTS(SELECT VRP.LOGIN_NAME FROM VIEW_DP_LEVEL_DOC_RESOURCE_POOL VRP WHERE VRP.LOGIN_NAME=OG.LOGIN_NAME AND GENO_KEY=" + iGenoKey + @")
                             UNION  
                            SELECT UG.LOGIN_NAME,UG.GROUP_CODE,UGM.GROUP_DESC FROM USERS_IN_GROUP UG  
                            INNER JOIN USER_GROUP_MSTR UGM ON UG.GROUP_CODE=UGM.GROUP_CODE  
                            WHERE UG.LOGIN_NAME IN (" + sUpdatedLogins + ") AND NOT EXISTS( " +
                            @" SELECT OG.LOGIN_NAME  FROM ORDER_RES_GROUP OG WHERE OG.LOGIN_NAME=UG.LOGIN_NAME AND ORDER_ID=" + iPrjId + ")" +
                            @" AND NOT EXISTS(SELECT VRP.LOGIN_NAME FROM VIEW_DP_LEVEL_DOC_RESOURCE_POOL VRP WHERE VRP.LOGIN_NAME=UG.LOGIN_NAME AND GENO_KEY=" + iGenoKey + @")
                            ORDER BY LOGIN_NAME ";

                }
                else
                {
                    // Single query for other tasks: each active login's groups, taken from the
                    // project's ORDER_RES_GROUP rows when any exist, else from USERS_IN_GROUP.
                    sSQL[0] = @"*,SELECT OG.LOGIN_NAME,OG.USER_GROUP_ID as GROUP_CODE,UGM.GROUP_DESC
                            FROM ORDER_RES_GROUP OG
                            INNER JOIN USER_GROUP_MSTR UGM ON OG.USER_GROUP_ID=UGM.GROUP_CODE
                            WHERE OG.LOGIN_NAME IN (" + sUpdatedLogins + ") AND ORDER_ID = " + iPrjId +
                            @" UNION
                            SELECT UG.LOGIN_NAME,UG.GROUP_CODE,UGM.GROUP_DESC
                            FROM USERS_IN_GROUP UG
                            INNER JOIN USER_GROUP_MSTR UGM ON UG.GROUP_CODE=UGM.GROUP_CODE
                            WHERE UG.LOGIN_NAME IN (" + sUpdatedLogins + @") AND
                            NOT EXISTS (SELECT OG.LOGIN_NAME FROM ORDER_RES_GROUP OG WHERE OG.LOGIN_NAME=UG.LOGIN_NAME
                            AND ORDER_ID =" + iPrjId + " ) ";
                }

                // rsErr is overwritten only when GetData supplied a message, so a caller's earlier
                // text survives a silent failure.
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref odsRes, ref sTempErr);
                if (iRetVal != 1)
                {
                    if (sTempErr.Length > 0)
                        rsErr = sTempErr;
                }
                else
                {
                    // Because the parameter is ref, the caller's reference now points at this new
                    // set and any rows it held before are dropped.
                    oDsTaskResDetails = null;
                    oDsTaskResDetails = new DataSet();
                    oDsTaskResDetails.Tables.Add();
                    oDsTaskResDetails.Tables[0].Columns.Add("TASK_ID", typeof(int));
                    oDsTaskResDetails.Tables[0].Columns.Add("TASK_REVNO", typeof(int));
                    oDsTaskResDetails.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
                    oDsTaskResDetails.Tables[0].Columns.Add("USER_NAME", typeof(string));
                    oDsTaskResDetails.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                    oDsTaskResDetails.Tables[0].Columns.Add("LAST_EDITED_BY", typeof(string));
                    oDsTaskResDetails.Tables[0].Columns.Add("LAST_EDITED_ON", typeof(DateTime));
                    oDsTaskResDetails.Tables[0].Columns.Add("DURATION", typeof(double));
                    oDsTaskResDetails.Tables[0].Columns.Add("GROUP_CODE", typeof(string));
                    oDsTaskResDetails.Tables[0].Columns.Add("GROUP_DESC", typeof(string));
                    oDsTaskResDetails.Tables[0].Columns.Add("ACTUAL_DURATION", typeof(double));
                    oDsTaskResDetails.AcceptChanges();
                    // The key is TASK_ID, LOGIN_NAME and GROUP_CODE. Adding a second row with the
                    // same three values would throw, so each insert below first looks for an
                    // existing login and group pair and skips it.
                    oDsTaskResDetails.Tables[0].PrimaryKey = new DataColumn[] { oDsTaskResDetails.Tables[0].Columns["TASK_ID"], oDsTaskResDetails.Tables[0].Columns["LOGIN_NAME"],oDsTaskResDetails.Tables[0].Columns["GROUP_CODE"] };
                    double dtmpDur = 0;
                    double dtmpeachDur = 0;
                    int iEachNoofRows = 0;
                    DataRow[] dRowTmpGrp = null;
                    DataRow[] drowTemp = null;
                    string sLogin = string.Empty;
                    string sSer = string.Empty;
                    DataRow[] drowDup = null;
                    if (iGenoKey > 0 & bIsDocTask)
                    {
                        if (odsRes != null && odsRes.Tables.Count > 0)
                        {
                            // Group-pool allocation runs only when query 2 returned memberships; a
                            // pool group with no active members adds no rows.
                            if (odsRes.Tables[2].Rows.Count > 0) // Logins group
                            {
                                foreach (DataRow dRow in odsRes.Tables[0].Rows)
                                {
                                    dtmpeachDur = 0;
                                    dtmpDur = 0;
                                    iEachNoofRows = 0;
                                    // Picks the active logins that belong to the current pool
                                    // group.
                                    dRowTmpGrp = odsRes.Tables[2].Select("GROUP_CODE='" + oTools.CompileSQL(dRow["GROUP_CODE"].ToString()) + "'");
                                    // A blank or unparsable duration leaves dtmpDur at 0, and
                                    // TryParse reads the text with the current culture.
                                    double.TryParse(dRow["DURATION"].ToString(), out dtmpDur);
                                    iEachNoofRows = dRowTmpGrp.Length;
                                    if (iEachNoofRows > 0 && dtmpDur > 0)
                                    {
                                        // The group duration is shared equally among its members:
                                        // 10 over 4 members gives 2.5 each, and 10 over 3 gives
                                        // 3.333…, stored as 3.33 below. A zero duration or an
                                        // empty group leaves the share at 0.
                                        dtmpeachDur = dtmpDur / iEachNoofRows;
                                    }

                                    foreach (DataRow dRowsub in dRowTmpGrp)
                                    {
                                        sLogin = oTools.CompileSQL(dRowsub["LOGIN_NAME"].ToString());
                                        // Task id, revision, user name, status and edit stamps are
                                        // copied from the login's first row in the resources
                                        // table.
                                        drowTemp = oDsTaskResources.Tables[0].Select("LOGIN_NAME='" + sLogin + "'");
                                        drowDup = null;
                                        // A login already holding a row for this group keeps it,
                                        // so the first allocation for a pair wins.
                                        drowDup = oDsTaskResDetails.Tables[0].Select("LOGIN_NAME='" + sLogin + "' and GROUP_CODE='" + dRow["GROUP_CODE"] + "'");
                                        if (drowDup.Length != 0)
                                            continue;
                                        DataRow drow = oDsTaskResDetails.Tables[0].NewRow();
                                        drow["TASK_ID"] = drowTemp[0]["TASK_ID"];
                                        drow["TASK_REVNO"] = drowTemp[0]["TASK_REVNO"];
                                        drow["LOGIN_NAME"] = drowTemp[0]["LOGIN_NAME"];
                                        drow["USER_NAME"] = drowTemp[0]["USER_NAME"];
                                        drow["ROW_STATUS"] = drowTemp[0]["ROW_STATUS"];
                                        drow["LAST_EDITED_BY"] = drowTemp[0]["LAST_EDITED_BY"];
                                        drow["LAST_EDITED_ON"] = drowTemp[0]["LAST_EDITED_ON"];
                                        drow["DURATION"] = Math.Round(dtmpeachDur, 2);
                                        drow["GROUP_CODE"] = dRow["GROUP_CODE"];
                                        drow["GROUP_DESC"] = dRowsub["GROUP_DESC"];
                                        drow["ACTUAL_DURATION"] = 0D;
                                        oDsTaskResDetails.Tables[0].Rows.Add(drow);
                                    }
                                }
                                // Commits the group-pool rows so they are in the Unchanged state
                                // before the login-pool pass adds more.
                                oDsTaskResDetails.AcceptChanges();
                            }
                            // Login-pool allocation: a login's pool duration is shared across the
                            // groups query 3 found for it; 6 hours over two groups gives 3 per
                            // group row.
                            if (odsRes.Tables[3].Rows.Count > 0) // Only Login
                            {
                                foreach (DataRow dRow in odsRes.Tables[1].Rows)
                                {
                                    dtmpeachDur = 0;
                                    iEachNoofRows = 0;
                                    dtmpDur = 0;
                                    dRowTmpGrp = odsRes.Tables[3].Select("LOGIN_NAME='" + oTools.CompileSQL(dRow["LOGIN_NAME"].ToString()) + "'");
                                    double.TryParse(dRow["DURATION"].ToString(), out dtmpDur);
                                    iEachNoofRows = dRowTmpGrp.Length;
                                    if (iEachNoofRows > 0 && dtmpDur > 0)
                                    {
                                        dtmpeachDur = dtmpDur / iEachNoofRows;
                                    }

                                    // The escaped login is computed once per pool row and reused
                                    // for both the resource lookup and the duplicate check.
                                    sLogin = oTools.CompileSQL(dRow["LOGIN_NAME"].ToString());
                                    foreach (DataRow dRowsub in dRowTmpGrp)
                                    {
                                        drowTemp = oDsTaskResources.Tables[0].Select("LOGIN_NAME='" + sLogin + "'");
                                        if (drowTemp != null)
                                        {
                                            drowDup = null;
                                            drowDup = oDsTaskResDetails.Tables[0].Select("LOGIN_NAME='" + sLogin + "' and GROUP_CODE='" + dRowsub["GROUP_CODE"] + "'");
                                            if (drowDup.Length != 0)
                                                continue;
                                            DataRow drow = oDsTaskResDetails.Tables[0].NewRow();
                                            drow["TASK_ID"] = drowTemp[0]["TASK_ID"];
                                            drow["TASK_REVNO"] = drowTemp[0]["TASK_REVNO"];
                                            drow["LOGIN_NAME"] = drowTemp[0]["LOGIN_NAME"];
                                            drow["USER_NAME"] = drowTemp[0]["USER_NAME"];
                                            drow["ROW_STATUS"] = drowTemp[0]["ROW_STATUS"];
                                            drow["LAST_EDITED_BY"] = drowTemp[0]["LAST_EDITED_BY"];
                                            drow["LAST_EDITED_ON"] = drowTemp[0]["LAST_EDITED_ON"];
                                            drow["DURATION"] = Math.Round(dtmpeachDur, 2);
                                            drow["GROUP_CODE"] = dRowsub["GROUP_CODE"];
                                            drow["GROUP_DESC"] = dRowsub["GROUP_DESC"];
                                            drow["ACTUAL_DURATION"] = 0D;
                                            oDsTaskResDetails.Tables[0].Rows.Add(drow);
                                        }
                                    }
                                    // Commits after each pool login rather than once at the end of
                                    // the pass.
                                    oDsTaskResDetails.AcceptChanges();
                                }
                            }
                            // Logins with no pool entry at all still get one row per group, with
                            // DURATION 0, so they appear in the breakdown.
                            if (odsRes.Tables[4].Rows.Count > 0) // No match loign or group
                            {
                                foreach (DataRow dRow in odsRes.Tables[4].Rows)
                                {
                                    sLogin = oTools.CompileSQL(dRow["LOGIN_NAME"].ToString());
                                    drowTemp = oDsTaskResources.Tables[0].Select("LOGIN_NAME='" + sLogin + "'");
                                    if (drowTemp != null)
                                    {
                                        drowDup = null;
                                        drowDup = oDsTaskResDetails.Tables[0].Select("LOGIN_NAME='" + sLogin + "' and GROUP_CODE='" + dRow["GROUP_CODE"] + "'");
                                        if (drowDup.Length != 0)
                                            continue;
                                        DataRow drow = oDsTaskResDetails.Tables[0].NewRow();
                                        drow["TASK_ID"] = drowTemp[0]["TASK_ID"];
                                        drow["TASK_REVNO"] = drowTemp[0]["TASK_REVNO"];
                                        drow["LOGIN_NAME"] = drowTemp[0]["LOGIN_NAME"];
                                        drow["USER_NAME"] = drowTemp[0]["USER_NAME"];
                                        drow["ROW_STATUS"] = drowTemp[0]["ROW_STATUS"];
                                        drow["LAST_EDITED_BY"] = drowTemp[0]["LAST_EDITED_BY"];
                                        drow["LAST_EDITED_ON"] = drowTemp[0]["LAST_EDITED_ON"];
                                        drow["DURATION"] = 0D;
                                        drow["GROUP_CODE"] = dRow["GROUP_CODE"];
                                        drow["GROUP_DESC"] = dRow["GROUP_DESC"];
                                        drow["ACTUAL_DURATION"] = 0D;
                                        oDsTaskResDetails.Tables[0].Rows.Add(drow);
                                    }
                                }
                                oDsTaskResDetails.AcceptChanges();
                            }
                        }
                    }
                    else
                    {
                        // For tasks outside the document path every membership becomes a
                        // zero-duration row; durations stay as allocated elsewhere.
                        if (odsRes.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dRow in odsRes.Tables[0].Rows)
                            {
                                sLogin = oTools.CompileSQL(dRow["LOGIN_NAME"].ToString());
                                drowTemp = oDsTaskResources.Tables[0].Select("LOGIN_NAME='" + sLogin + "'");
                                if (drowTemp != null)
                                {
                                    drowDup = null;
                                    drowDup = oDsTaskResDetails.Tables[0].Select("LOGIN_NAME='" + sLogin + "' and GROUP_CODE='" + dRow["GROUP_CODE"] + "'");
                                    if (drowDup.Length != 0)
                                        continue;
                                    DataRow drow = oDsTaskResDetails.Tables[0].NewRow();
                                    drow["TASK_ID"] = drowTemp[0]["TASK_ID"];
                                    drow["TASK_REVNO"] = drowTemp[0]["TASK_REVNO"];
                                    drow["LOGIN_NAME"] = drowTemp[0]["LOGIN_NAME"];
                                    drow["USER_NAME"] = drowTemp[0]["USER_NAME"];
                                    drow["ROW_STATUS"] = drowTemp[0]["ROW_STATUS"];
                                    drow["LAST_EDITED_BY"] = drowTemp[0]["LAST_EDITED_BY"];
                                    drow["LAST_EDITED_ON"] = drowTemp[0]["LAST_EDITED_ON"];
                                    drow["DURATION"] = 0D;
                                    drow["GROUP_CODE"] = dRow["GROUP_CODE"];
                                    drow["GROUP_DESC"] = dRow["GROUP_DESC"];
                                    drow["ACTUAL_DURATION"] = 0D;
                                    oDsTaskResDetails.Tables[0].Rows.Add(drow);
                                }
                            }
                            oDsTaskResDetails.AcceptChanges();
                        }
                    }
                    // Both sets are committed before the totals are written, so the DURATION
                    // updates below show as the only pending changes on the resource rows.
                    oDsTaskResources.AcceptChanges();
                    oDsTaskResDetails.AcceptChanges();
                    // Each resource row gets the sum of its login's detail durations, rounded to
                    // two places; rows of 2.5 and 3 give 5.5. A login with no detail rows, such as
                    // one that appears only in rows marked D, makes Compute return DBNull, whose
                    // empty text fails TryParse and yields 0.
                    if (oDsTaskResDetails != null && oDsTaskResDetails.Tables.Count > 0 && oDsTaskResDetails.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drow in oDsTaskResources.Tables[0].Rows)
                        {
                            dtmpeachDur = 0;
                            sLogin = drow["LOGIN_NAME"].ToString();
                            double.TryParse(oDsTaskResDetails.Tables[0].Compute("SUM(DURATION)", "LOGIN_NAME='" + oTools.CompileSQL(sLogin) + "'").ToString(), out dtmpeachDur);
                            drow["DURATION"] = Math.Round(dtmpeachDur, 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown in a message box and then logged; a failure of the logger
                // itself is swallowed and iRetVal is returned as it stood.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName,
                                   System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "WBSTools", "WorkBreakdown");
                }
                catch { }
            }
            return iRetVal;
        }
        /// <summary>
        /// Get Columns Of Task And Doc Genealogy.
        /// </summary>
        /// <param name="iWBS_ID">WBS Id</param>
        /// <param name="sColumns">columns.</param>
        public void GetColumnsOfTaskAndDocGenealogy(int iWBS_ID, ref string[] sColumns)
        {
            // Reads the highest genealogy level for the WBS's task geno keys and for its document
            // geno keys, and turns each into a run of level column names.
            DataSet oDs = null;
            string rsErr = string.Empty;
            string[] sSQl = new string[2];
            int iRetval = -1;
            System.Collections.ArrayList arrString = new System.Collections.ArrayList();

            try
            {
                // Query 0 uses the GENO_KEY values of the WBS rows with OBJECT = 1; query 1 uses
                // DOC_GENO_KEY with OBJECT = 0.
                sSQl[0] = "*,SELECT MAX(LEVEL_NUMBER)  FROM GENEALOGY " +
                          " WHERE OBJECT = 1 AND GENO_KEY IN " +
                          " (SELECT DISTINCT GENO_KEY FROM WBS_DETAILS WHERE WBS_ID=" + iWBS_ID + ")";

                sSQl[1] = "*,SELECT MAX(LEVEL_NUMBER)  FROM GENEALOGY " +
                          " WHERE OBJECT = 0 AND GENO_KEY IN " +
                          " (SELECT DISTINCT DOC_GENO_KEY FROM WBS_DETAILS WHERE WBS_ID=" + iWBS_ID + ")";

                iRetval = oTools.GetData(oTools.Native, sSQl, ref oDs, ref rsErr);
                if (iRetval == 1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // MAX over no rows gives NULL, which reads as an empty string; then
                        // sColumns is left exactly as the caller passed it, even if the second
                        // query found levels.
                        if (oDs.Tables[0].Rows[0][0].ToString() != string.Empty)
                        {
                            // The range includes zero and the maximum: a maximum of 3 yields
                            // LEVEL_1_0 through LEVEL_1_3, four names.
                            for (int i = 0; i <= Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()); i++)
                            {
                                arrString.Add("LEVEL_1_" + i.ToString());
                            }

                            // Document level names follow the task level names in the same array,
                            // using the same inclusive range.
                            if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                            {
                                if (oDs.Tables[1].Rows[0][0].ToString() != string.Empty)
                                {
                                    for (int i = 0; i <= Convert.ToInt32(oDs.Tables[1].Rows[0][0].ToString()); i++)
                                    {
                                        arrString.Add("LEVEL_0_" + i.ToString());
                                    }
                                }
                            }

                            // sColumns is replaced only on this path; a failed query or any
                            // exception leaves the caller's array untouched.
                            sColumns = (string[])(arrString.ToArray(typeof(string)));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Get paste options.
        /// </summary>
        /// <param name="oDsPasteOptions">The DataSet.</param>
        /// <param name="iShowRuleset">0 or 1.</param>
        public void GetWBSPasteOptions(ref DataSet oDsPasteOptions,int iShowRuleset)
        {
            int iRetval = -1;
            string[] sSQL = new string[1];
            string rsErr = string.Empty;
            string sValue = string.Empty;
            // The output starts as an empty set, so a failure before the query still hands the
            // caller a non-null DataSet.
            oDsPasteOptions = new DataSet();
            DataSet dSetCache = null;
            frmPasteOptions objfrmPasteOptions = null;
            int iCacheValueAsYs = -1;
            Nucleus_GateWay.cUtilities cuObj = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus rCode = (Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1);
            int iCacheType = -1;
            int iCacheCategory = -1;
            string sCacheKey = string.Empty;
            try
            {
                // The cache lookup uses the key frmPasteOptions, with the user-cache and
                // login-name enum values passed as its type and category arguments.
                iCacheType = (int)Shared.NucleusEnumerators.CacheCategory.User_Cache;
                iCacheCategory = (int)Shared.NucleusEnumerators.CacheType.Login_Name;
                sCacheKey = "frmPasteOptions";
                rCode = cuObj.GetCacheDetails(ref dSetCache, iCacheType, iCacheCategory, sCacheKey, ref rsErr);
                if (rCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    if (dSetCache != null && dSetCache.Tables.Count > 0 && dSetCache.Tables[0].Rows.Count > 0)
                    {
                        sValue = string.Empty;
                        sValue = dSetCache.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                        if (sValue.Length > 0)
                        {
                            // CACHE_VALUE is parsed as a Yes_No name or number; text matching
                            // neither throws, which is logged and skips the dialog. With no cached
                            // row the value stays -1.
                            iCacheValueAsYs = (int)Enum.Parse(typeof(Shared.NucleusEnumerators.Utilities.Yes_No), sValue);
                        }
                    }
                }

                // The cached flag becomes the constant REMEMBER_TASK_INFO column and NO_OF_COPIES
                // is always 1; rows are limited to the current login, written as a Unicode
                // literal.
                sSQL[0] = "*,SELECT STATUS,SCHEDULES,RESOURCES,WORKFLOW,SYSTEM,AREA,NOTES,LINK_ITEM, REFER_ITEM,CORRESPONDANCE,CUSTOM_PROP,RULE_OF_CREDIT,1 AS  NO_OF_COPIES, " + iCacheValueAsYs + " AS REMEMBER_TASK_INFO  FROM WBS_PASTE_OPTIONS WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                iRetval = oTools.GetData(oTools.Native, sSQL, ref oDsPasteOptions, ref rsErr);
                // Only negative results abort; a result of 0 still opens the dialog with whatever
                // GetData put in the set.
                if (iRetval < 0) throw new Exception(rsErr);

                // The dialog receives the data set and is shown modally; when it is not closed
                // with OK its first table is emptied, so the caller sees no options.
                objfrmPasteOptions = new frmPasteOptions(ref oTools);
                objfrmPasteOptions.ShowRuleSet = iShowRuleset;
                objfrmPasteOptions.ODsPateOptions = oDsPasteOptions;
                objfrmPasteOptions.ShowDialog();
                if (objfrmPasteOptions.DialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    objfrmPasteOptions.ODsPateOptions.Tables[0].Clear();
                }
                oDsPasteOptions = objfrmPasteOptions.ODsPateOptions;
            }
            catch (Exception ex)
            {
                // Failures are only logged, with no message to the user; the caller keeps whatever
                // the output set held at that point.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetWBSPasteOptions", "WBSTools", "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                dSetCache = null;
                sSQL = null;
                objfrmPasteOptions = null;
            }
        }
        /// <summary>
        /// Get Task RuleSets
        /// </summary>
        /// <param name="sTaskIds">TaskIds</param>
        /// <param name="rsErr">Error</param>
        /// <returns></returns>
        public int GetTaskRuleSets(string sTaskIds,ref string rsErr)
        {
            // Loads rules and rule attributes for the given tasks into the class's oDsCopiedRules
            // set; returns 1 on success and -1 with rsErr set otherwise.
            int iRetValue = -1;
            string[] sSql = new string[2];
            try
            {
                // A null, empty or all-space id string is reported through rsErr as a request to
                // select a task.
                if (sTaskIds != null && sTaskIds.Trim().Length > 0)
                {
                    // Each id is checked and rewritten as an integer before being placed in the
                    // SQL text.
                    string sTaskIdList = ToTaskIdList(sTaskIds);
                    // Rules come from both the current rules table and the revision table; UNION
                    // drops rows identical in both. Every row is marked ROW_STATUS 'O', and
                    // RULE_TYPE 0 shows as 'Project Rules', any other value as 'Manual Rules'.
                    sSql[0] = @"*,SELECT  WTR.RULE_ID,WTR.TASK_ID,WTR.SL_NO, ORDER_RULE.RULE_SET_ID, WTR.STAGE_NAME, WTR.LCS_CODE,WTR.ACT_FINISH_DATE,
                                WTR.APP_STAT_CODE,WTR.RULE_DESCRIPTION , WTR.FORECAST_FINISH_DATE,WTR.COMPLETION_PERCENTAGE ,
                                WTR.PLAN_FINISH_DATE,WTR.TASK_REV_NO,WTR.RULE_ID,'O' AS ROW_STATUS,
                                WTR.WF_TEAM_ID,WTR.USER_REV_NO_VALUE,WTR.INTR_STAT_CODE,
                                WTR.RULE_TYPE,WFT.WF_TEAM_NAME ,CASE WHEN RULE_TYPE=0 
                                THEN 'Project Rules' else 'Manual Rules' end as MANUAL_PLAN_STAGE_STR ,WTR.RULE_TEXT,WTR.RULE_TEXT_INTERNAL
                                FROM WBS_TASK_RULES WTR 
                                LEFT JOIN WF_TEAM_MST WFT ON WFT.WF_TEAM_ID=WTR.WF_TEAM_ID 
                                LEFT JOIN ORDER_RULE ON WTR.RULE_ID = ORDER_RULE.RULE_ID
                                WHERE WTR.TASK_ID IN (" + sTaskIdList + @") 
                                UNION
                                SELECT  WTR.RULE_ID,WTR.TASK_ID,WTR.SL_NO, ORDER_RULE.RULE_SET_ID, WTR.STAGE_NAME, WTR.LCS_CODE,WTR.ACT_FINISH_DATE,
                                WTR.APP_STAT_CODE,WTR.RULE_DESCRIPTION , WTR.FORECAST_FINISH_DATE,WTR.COMPLETION_PERCENTAGE ,
                                WTR.PLAN_FINISH_DATE,WTR.TASK_REV_NO,WTR.RULE_ID,'O' AS ROW_STATUS,
                                WTR.WF_TEAM_ID,WTR.USER_REV_NO_VALUE,WTR.INTR_STAT_CODE,
                                WTR.RULE_TYPE,WFT.WF_TEAM_NAME ,CASE WHEN RULE_TYPE=0 
                                THEN 'Project Rules' else 'Manual Rules' end as MANUAL_PLAN_STAGE_STR ,WTR.RULE_TEXT,WTR.RULE_TEXT_INTERNAL
                                FROM WBS_TASK_RULES_REV WTR 
                                LEFT JOIN WF_TEAM_MST WFT ON WFT.WF_TEAM_ID=WTR.WF_TEAM_ID 
                                LEFT JOIN ORDER_RULE ON WTR.RULE_ID = ORDER_RULE.RULE_ID
                                WHERE WTR.TASK_ID IN (" + sTaskIdList + ")";

                    // Attribute values for the same tasks, each joined to its attribute name.
                    sSql[1] = @"*,SELECT WTRD.RULE_ID,WTRD.ATTRIBUTE_ID,WTRD.ATTRIBUTE_VALUE,ORAM.ATTRIBUTE_NAME FROM
                                WBS_TASK_RULES_DTL WTRD INNER JOIN ORDER_RULE_ATTR_MSTR ORAM ON WTRD.ATTRIBUTE_ID = ORAM.ATTRIBUTE_ID
                                WHERE WTRD.TASK_ID IN (" + sTaskIdList + ")";

                    // Any result other than 1 counts as failure, and its message becomes rsErr
                    // through the catch below.
                    if (oTools.GetData(oTools.Native, sSql, ref oDsCopiedRules, ref rsErr) != 1)
                    {
                        throw new Exception(rsErr);
                    }
                    iRetValue = 1;
                }
                else
                {
                    throw new Exception("Please select atleast one task.");
                }
            }
            catch (Exception ex)
            {
                // The catch turns every failure, including a bad id list, into -1 with the
                // exception text in rsErr.
                iRetValue = -1;
                rsErr = ex.Message;
            }
            finally
            {
                sSql = null;
            }
            return iRetValue;
        }

        /// <summary>
        /// Splits on commas, trims each part and parses it as an invariant-culture integer, then
        /// rejoins the canonical forms: " 12, 007,-3" becomes "12,7,-3". An empty part such as in
        /// "1,,2" or a trailing comma, non-digit text or a value beyond the int range throws
        /// FormatException.
        /// </summary>
        private static string ToTaskIdList(string sTaskIds)
        {
            List<string> lstIds = new List<string>();
            foreach (string sId in sTaskIds.Split(','))
            {
                int iId;
                if (!int.TryParse(sId.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out iId))
                    throw new FormatException("Invalid task id list.");
                lstIds.Add(iId.ToString(CultureInfo.InvariantCulture));
            }
            // The result has exactly as many ids as the input had comma-separated parts, with
            // duplicates kept.
            return string.Join(",", lstIds);
        }
    }
}
