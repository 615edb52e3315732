/*
 * Fills and resets the resource list and workflow team of a task on the task details form.
 * GetDefaultWorkflow looks up the default team for the task's genealogy keys, marks the existing
 * resource rows "D", and then sets or clears the team through SetClearWorkflow, asking for
 * confirmation when requested. After that it calls Get_UsersFromWorkflow, which reads the team id
 * from txtWF.Tag and merges the team's resource pool into oDsResources by LOGIN_NAME. For
 * non-document tasks it also splits the team's lead time evenly across the pool before binding the
 * grid. ROW_STATUS holds each row's state, because AcceptChanges is called after every edit, and
 * the grid's row filter hides "D" rows. RemoveResources and RemoveChecklist delete a task's stored
 * resource durations and its checklist, then clear the matching in-memory data.
 */
using Shared;
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds oDsResources from the workflow team shown in txtWF. Pool members are added or
        /// re-marked, durations are loaded, and for non-document tasks the lead time is split
        /// evenly. The view is then bound to xtlTaskResources. Errors are shown in a message box
        /// only when iDoNotCalculateBudgetted is 0; otherwise they are swallowed. It returns
        /// without doing anything when txtWF.Tag is empty or the order id is 0. This matters
        /// because SetClearWorkflow empties the Tag, so after a clear this method leaves every row
        /// in its current status.
        /// </summary>
        private void Get_UsersFromWorkflow()
        {
            int iWFTeamID = System.Convert.ToInt32(0);
            int iSelectedUsers = System.Convert.ToInt32(0);
            int iRetVal = System.Convert.ToInt32(-1);
            string sErrorMsg = "";
            string sCode = "";
            decimal dDurEpecUnit = System.Convert.ToDecimal(0);
            decimal dTimeAllot = System.Convert.ToDecimal(0);
            decimal dbudgetted = System.Convert.ToDecimal(0);
            System.Data.DataRow oDr = null;
            System.Data.DataRow oDrNewRes = null;
            System.Data.DataRow oDrCheck = null;
            System.Data.DataRow[] oDrRes = null;
            System.Data.DataSet oDsRes = null;
            System.Data.DataSet oDsLT = null;

            Workflow.cWorkFlow ocFlow = new Workflow.cWorkFlow(ref this.oTools);
            System.Data.DataSet oDsLookup = null;
            int iDocGenKey = System.Convert.ToInt32(-1);
            // iRegionFilter and iSysfilter are passed to GetResourcePool. Each stays 0 unless the
            // order's area or system row has its filter flag set to 1.
            int iRegionFilter = 0;
            int iSysfilter = 0;
            string[] sSQL = new string[1];
            var ds = new DataSet();
            WBSTools oWBSTools = new WBSTools(ref this.oTools);
            try
            {
                //Teams
                if (!(txtWF.Tag != null && !txtWF.Tag.ToString().Equals("")) || iOrder_ID == 0) return;
                // The Tag must hold a numeric team id. A non-numeric Tag throws here and ends in
                // the catch below.
                iWFTeamID = System.Convert.ToInt32(txtWF.Tag.ToString());

                sCode = GetValue("PART_NO", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr).Trim();

                // The group code becomes the system filter only when FILTER_TASK_RES_SYSTEM on the
                // matching ORDER_SYSTEM row equals 1. An empty code or no matching row leaves
                // iSysfilter at 0.
                if (!(GetValue("GROUP_CODE", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).Trim() == null))
                {
                    if (!GetValue("GROUP_CODE", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).Trim().ToString().Equals(""))
                    {
                        // The group code is converted to an integer before it is concatenated, so
                        // only a number reaches the SQL text. A non-numeric code throws.
                        sSQL[0] = "*,SELECT FILTER_TASK_RES_SYSTEM FROM ORDER_SYSTEM WHERE ORDER_ID =" + iOrder_ID + " AND ORD_SYS_ID =" + System.Convert.ToInt32(GetValue("GROUP_CODE", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).Trim().ToString());

                        if (oTools.GetData(oTools.Native, sSQL, ref ds, ref sErrorMsg) == 1)
                        {
                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                // The flag is read as text and converted. A DBNull flag gives an
                                // empty string, which makes Convert.ToInt32 throw.
                                if (System.Convert.ToInt32(ds.Tables[0].Rows[0]["FILTER_TASK_RES_SYSTEM"].ToString()) == 1)
                                {
                                    iSysfilter = System.Convert.ToInt32(GetValue("GROUP_CODE", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).Trim().ToString());
                                }
                            }
                        }
                    }
                }



                string sdate = string.Empty;

                // Every new or edited resource row is stamped with this date in LAST_EDITED_ON.
                // Failing to get the date aborts the whole load.
                if (oWBSFunctions == null) oWBSFunctions = new WBSFunctions(ref oTools);
                if (!(oWBSFunctions.GetDate(ref sdate, ref sErrorMsg) == 1))
                {
                    throw new System.Exception(sErrorMsg);
                }

                // This works like the group-code block above, but with AREA_CODE, ORDER_AREA and
                // FILTER_TASK_RES_AREA, and it sets iRegionFilter.
                if (!(GetValue("AREA_CODE", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr) == null))
                {
                    if (!GetValue("AREA_CODE", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Equals(""))
                    {
                        sSQL[0] = "*,SELECT FILTER_TASK_RES_AREA FROM ORDER_AREA WHERE ORDER_ID =" + iOrder_ID + " AND ORD_AREA_ID =" + System.Convert.ToInt32(GetValue("AREA_CODE", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString());

                        if (oTools.GetData(oTools.Native, sSQL, ref ds, ref sErrorMsg) == 1)
                        {
                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                if (System.Convert.ToInt32(ds.Tables[0].Rows[0]["FILTER_TASK_RES_AREA"].ToString()) == 1)
                                {
                                    iRegionFilter = System.Convert.ToInt32(GetValue("AREA_CODE", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString());
                                }
                            }
                        }
                    }
                }

                // A return value of -1 is the only failure checked here. Any other value
                // continues, with oDsLookup holding the pool rows.
                iRetVal = ocFlow.GetResourcePool(iWFTeamID, iOrder_ID, iSysfilter, iRegionFilter, ref oDsLookup, ref sErrorMsg);
                if (iRetVal == -1) throw new System.Exception(sErrorMsg);

                // When no resource table is loaded yet, Display_Resources_Users gets a first
                // chance to fill oDsResources. Only if that still leaves no table is an empty
                // table built here with the columns the merge below writes.
                if ((oDsResources == null) || (oDsResources.Tables.Count == 0))
                {
                    Display_Resources_Users();

                    if ((oDsResources == null) || (oDsResources.Tables.Count == 0))
                    {

                        // The columns match what the merge and duration code below read and write.
                        // A_DURATION is added for the schema but is not set in this method.
                        oDsResources.Tables.Add(new System.Data.DataTable());

                        oDsResources.Tables[0].Columns.Add("TASK_ID", System.Type.GetType("System.Int32"));
                        oDsResources.Tables[0].Columns.Add("TASK_REVNO", System.Type.GetType("System.Int32"));
                        oDsResources.Tables[0].Columns.Add("LOGIN_NAME", System.Type.GetType("System.String"));
                        oDsResources.Tables[0].Columns.Add("USER_NAME", System.Type.GetType("System.String"));
                        oDsResources.Tables[0].Columns.Add("DURATION", System.Type.GetType("System.Decimal"));
                        oDsResources.Tables[0].Columns.Add("LAST_EDITED_BY", System.Type.GetType("System.String"));
                        oDsResources.Tables[0].Columns.Add("LAST_EDITED_ON", System.Type.GetType("System.DateTime"));
                        oDsResources.Tables[0].Columns.Add("ROW_STATUS", System.Type.GetType("System.String"));
                        oDsResources.Tables[0].Columns.Add("A_DURATION", System.Type.GetType("System.Decimal"));
                        oDsResources.AcceptChanges();

                        // LOGIN_NAME is the key, so Rows.Find below can match pool users. It also
                        // means a login can appear only once in the table.
                        oDsResources.Tables[0].PrimaryKey = new System.Data.DataColumn[] { oDsResources.Tables[0].Columns["LOGIN_NAME"] };
                    }
                }

                // Resource Pool Users
                if (oDsLookup != null && oDsLookup.Tables.Count > 0 && oDsLookup.Tables[0].Rows.Count > 0)
                {
                    // A table supplied by Display_Resources_Users may come without a key.
                    // Rows.Find throws on a keyless table, so the key is set here before the loop.
                    if (oDsResources.Tables[0].PrimaryKey.Length == 0)
                    {
                        oDsResources.Tables[0].PrimaryKey = new DataColumn[]
                        { oDsResources.Tables[0].Columns["LOGIN_NAME"] };
                    }

                    // do not add duplicates
                    if (oDsResources != null && oDsResources.Tables.Count > 0 && oDsResources.Tables[0].Columns.Contains("TASK_ID"))
                    {
                        dbudgetted = System.Convert.ToDecimal(0);
                        foreach (System.Data.DataRow oDr_loopVariable in oDsLookup.Tables[0].Rows)
                        {
                            oDr = oDr_loopVariable;
                            oDrCheck = null;
                            // The pool is matched to existing rows by LOGIN_NAME through
                            // Rows.Find, which depends on the primary key set just above; a login
                            // already on the task is only marked "O" instead of being added again
                            // (one still "A", picked and not yet saved, keeps "A"), so each login
                            // appears once.
                            oDrCheck = oDsResources.Tables[0].Rows.Find(oDr["LOGIN_NAME"].ToString());
                            if (oDrCheck == null)
                            {
                                oDrNewRes = oDsResources.Tables[0].NewRow();
                                // A task that is not yet saved has no id, so new rows get -1 as
                                // TASK_ID.
                                oDrNewRes["TASK_ID"] = iTask_ID > 0 ? iTask_ID : -1;
                                oDrNewRes["TASK_REVNO"] = iTaskRevNo;
                                oDrNewRes["LOGIN_NAME"] = oDr["LOGIN_NAME"];
                                oDrNewRes["USER_NAME"] = oDr["USER_NAME"];
                                // Pool users are added with a duration of 0. Non-document tasks
                                // get their share of the lead time further down.
                                oDrNewRes["DURATION"] = dbudgetted;
                                oDrNewRes["LAST_EDITED_BY"] = oTools.LoginName;
                                oDrNewRes["LAST_EDITED_ON"] = sdate;
                                // GetDefaultWorkflow marks every existing row "D" before calling
                                // this method. Pool logins found there therefore become "O", while
                                // logins not in the pool stay "D" and are hidden by the row
                                // filter.
                                oDrNewRes["ROW_STATUS"] = "A";
                                oDsResources.Tables[0].Rows.Add(oDrNewRes);
                            }
                            else
                            {
                                if (!(oDrCheck["ROW_STATUS"].ToString() == "A")) oDrCheck["ROW_STATUS"] = "O";
                            }
                            // Committing after each row resets DataRowState to Unchanged, so only
                            // ROW_STATUS records which rows were added or changed.
                            oDsResources.AcceptChanges();
                        }
                    }
                }

                
                // Document tasks take their durations from Get_Task_Users_DurationNew with the
                // document genealogy key. Other tasks take them from the team's lead time.
                if (GetValue("IS_DOCUMENTTASK", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr).Trim() == "1")
                {
                    // A document task with no genealogy text returns here unless the task is being
                    // loaded (iTaskLoad is 1). The grid is then not rebound and
                    // CalculateBudgettedDuration is not called.
                    if (GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr).Trim().Length < 1 &&
     !(iTaskLoad == 1))
                    {
                        return;
                    }

                    if (!(GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr) == null))
                    {
                        if (!GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Trim().Equals(""))
                        {
                            // TryParse leaves iDocGenKey at 0 when the key is not numeric. When
                            // the key is empty, the -1 set at the top is passed instead.
                            int.TryParse(GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Trim(), out iDocGenKey);
                        }
                    }

                    // The call returns oDsResources and oDsResGrpDetails by reference. A return
                    // value other than 1 is treated as an error only when an error message came
                    // back; a result that is not 1 with an empty message carries on.
                    iRetVal = oWBSTools.Get_Task_Users_DurationNew(iOrder_ID, iTask_ID, ref oDsResources, ref oDsResGrpDetails, iDocGenKey, true, ref sErrorMsg);
                    // The copy is taken right after loading, so for non-document tasks it holds
                    // the durations before the even split below.
                    oDsCopyTaskRes = oDsResources.Copy();
                    if (!(iRetVal == 1))
                    {
                        if (sErrorMsg.Length > 0)
                        {
                            throw new System.Exception(sErrorMsg);
                        }
                    }
                }
                else
                {
                    iRetVal = oWBSTools.Get_Task_Users_DurationNew(iOrder_ID, iTask_ID, ref oDsResources, ref oDsResGrpDetails, 0, false, ref sErrorMsg);
                    oDsCopyTaskRes = oDsResources.Copy();
                    if (!(iRetVal == 1))
                    {
                        if (sErrorMsg.Length > 0)
                        {
                            throw new System.Exception(sErrorMsg);
                        }
                    }
                    // The team's lead-time rows provide TIME_ALLOT values, and their sum is the
                    // total to share out.
                    iRetVal = ocFlow.GetLeadTime(iWFTeamID, ref oDsLT, ref sErrorMsg);
                    if (iRetVal == -1) throw new System.Exception(sErrorMsg);

                    foreach (System.Data.DataRow oDr_loopVariable in oDsLT.Tables[0].Rows)
                    {
                        oDr = oDr_loopVariable;
                        // Empty TIME_ALLOT values are skipped. For example, 10, an empty value and
                        // 5.5 give a total of 15.5.
                        if (!(oDr["TIME_ALLOT"].ToString() == ""))
                            dTimeAllot = dTimeAllot + System.Convert.ToDecimal(oDr["TIME_ALLOT"].ToString());
                    }

                    // dist even per user

                    dDurEpecUnit = System.Convert.ToDecimal(0);
                    // The divisor is the number of pool users, not the number of rows in
                    // oDsResources. Rows that came only from stored durations do not take a share.
                    iSelectedUsers = oDsLookup.Tables[0].Rows.Count;
                    // With no pool users, the whole lead time goes to the budgeted cost and to
                    // both the value and key of the contribution field.
                    if (iSelectedUsers == 0)
                    {
                        SetValue("BUDGETED_COST", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), dTimeAllot.ToString("0.00"), ref this.sUICErr);
                        SetValue("CONTRIBUTION_TO_PROJECT", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), dTimeAllot.ToString("0.00"), ref this.sUICErr);
                        SetValue("CONTRIBUTION_TO_PROJECT", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), dTimeAllot.ToString("0.00"), ref this.sUICErr);
                    }

                    // For example, 15.5 split over 4 users gives 3.875 per user.
                    if (iSelectedUsers > 0)
                        dDurEpecUnit = dTimeAllot / System.Convert.ToDecimal(iSelectedUsers);

                    foreach (System.Data.DataRow oDr_loopVariable in oDsLookup.Tables[0].Rows)
                    {
                        oDr = oDr_loopVariable;
                        // Only logins found in oDsResources get a share. The merge above put every
                        // pool login there.
                        oDrCheck = oDsResources.Tables[0].Rows.Find(oDr["LOGIN_NAME"].ToString());
                        if (oDrCheck != null)
                        {
                            // The share is rounded to two places as text, so 3.875 is stored as
                            // 3.88. Four users then add up to 15.52, not 15.5.
                            oDrCheck["DURATION"] = dDurEpecUnit.ToString("0.00");
                            oDrCheck["LAST_EDITED_BY"] = oTools.LoginName;
                            oDrCheck["LAST_EDITED_ON"] = sdate;
                            // A row still marked "A" keeps that status. Any other row, including
                            // an "O" row from the merge, becomes "U" so the change can be seen
                            // after AcceptChanges.
                            if (!(oDrCheck["ROW_STATUS"].ToString() == "A")) oDrCheck["ROW_STATUS"] = "U";
                            // Committing here clears DataRowState again, so ROW_STATUS is the only
                            // record of the edit.
                            oDrCheck.AcceptChanges();
                        }
                        oDsResources.AcceptChanges();
                    }
                }

                // SetResourceProjectPosition receives the merged table by reference before
                // binding. Its return value is not checked.
                oWBSTools.SetResourceProjectPosition(iOrder_ID, ref oDsResources, ref sErrorMsg);

                xtlTaskResources.KeyFieldName = "LOGIN_NAMe";
                // The filter hides rows marked "D", so the grid shows only resources that are
                // kept.
                oDsResources.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                // The grid is bound to the table's DefaultView. Status changes made later, for
                // example by GetDefaultWorkflow, show up through the same view.
                xtlTaskResources.DataSource = oDsResources.Tables[0].DefaultView;

                //to see if it came from reousrce pool
                if (oDsResources != null && oDsResources.Tables.Count > 0 && oDsResources.Tables[0].Rows.Count > 0) bResoursefromResoursefool = true;

                // CalculateBudgettedDuration runs only when the load reaches this point. The early
                // returns and exceptions above skip it.
                CalculateBudgettedDuration();
            }

            catch (System.Exception excep)
            {
                // When iDoNotCalculateBudgetted is not 0, errors are dropped without any message,
                // and the grid and durations stay as they were when the error occurred.
                if (iDoNotCalculateBudgetted == 0)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1175"), 2100313, true) + "\n\n" + excep.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                sErrorMsg = null;
                sCode = null;
                oDr = null;
                oDrNewRes = null;
                oDrCheck = null;
                oDrRes = null;
                oDsRes = null;
                oDsLT = null;
                ocFlow = null;
                oDsLookup = null;
            }
            return;
        }

        /// <summary>
        /// Applies the default workflow team for the task's genealogy keys and then reloads the
        /// resources. When blnAskConfirmation is false, oDR stays Yes, so each confirmation path
        /// acts as if the user agreed. bTaskGenChange lets a default team replace a team that is
        /// already shown. Without it, a non-document task keeps its current team unless that team
        /// is cleared.
        /// </summary>
        private void GetDefaultWorkflow(bool blnAskConfirmation, bool bTaskGenChange = false)
        {
            int iRetVal = System.Convert.ToInt32(0);
            int iWFTeamID_Doc = System.Convert.ToInt32(0);
            bool bLeadTimeFlag = false;
            string sErrorMsg = "";
            string sCode = "";
            string[] strSQL = new string[3];
            System.Data.DataSet oDs = null;
            System.Data.DataTable oDt = null;
            try
            {
                // The helper objects are created on first use and kept in fields for later calls.
                if (oLevelTools == null) oLevelTools = new LevelManager.LevelTools(ref oTools);
                if (ocWorkFlow == null) ocWorkFlow = new Workflow.cWorkFlow(ref oTools);

                // A saved task for which HasWorkflow reports 1 keeps its workflow untouched.
                // Nothing is marked, cleared or reloaded.
                if (iTask_ID > 0 && oWBSFunctions.HasWorkflow(iTask_ID, true) == 1)
                {
                    return;
                }

                bool bSysAreaWFAssigned = false;
                // A lookup failure (-1) is treated as "no system or area workflow" and processing
                // continues. Only a successful lookup that reports an assignment stops here.
                if (IsSysAreaWfAssignedToTask(ref bSysAreaWFAssigned) != -1 && bSysAreaWFAssigned)
                    return;

                // The status message and wait cursor are reset in the finally block, which also
                // runs on the early returns that follow.
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16969"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                lblMsg.Visible = false;

                // Document tasks query the document level and, when a task genealogy key is also
                // present, the task level in the same GetData call. oDs.Tables[0] then holds the
                // document row and Tables[1] the task row.
                if (GetValue("IS_DOCUMENTTASK", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr).Trim() == "1")
                {


                    if (!(GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr) == null))
                    {
                        if (!GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Trim().Equals(""))
                        {
                            // The document key is embedded as a Unicode string literal with single
                            // quotes doubled. For example, A'B becomes N'A''B'.
                            strSQL[0] = "*, SELECT LD.WORK_FLOW_TEAM_ID, WT.WF_TEAM_NAME, AR.APR_REQ_CODE, AR.APR_REQ_DESC, " + " DOC_ORIGIN_CODE, OM.DESCR  FROM DP_LEVEL_DOC LD LEFT OUTER JOIN WF_TEAM_MST WT ON " + " LD.WORK_FLOW_TEAM_ID = WT.WF_TEAM_ID " + " LEFT JOIN DOC_APR_REQ_CODES_MSTR AR ON AR.APR_REQ_CODE = LD.APR_REQ_CODE " + " LEFT JOIN DOC_ORG_MSTR OM ON OM.ID = LD.DOC_ORIGIN_CODE " + " WHERE LD.GENO_KEY= N'" + GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Replace("'", "''") + "'";


                            if (!(GetValue("TASK_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr) == null))
                            {
                                if (!GetValue("TASK_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Equals(""))
                                {
                                    // The task key is converted to Int64 before concatenation. A
                                    // non-numeric key throws and reaches the catch, which shows a
                                    // message box.
                                    strSQL[1] = "*,SELECT DT.WORK_FLOW_TEAM_ID, WF_TEAM_NAME,DEF_DOC_GENO_KEY, '' APR_REQ_CODE, '' APR_REQ_DESC, '' DOC_ORIGIN_CODE, '' DESCR FROM DP_LEVEL_TASK DT LEFT JOIN WF_TEAM_MST TM ON DT.WORK_FLOW_TEAM_ID=TM.WF_TEAM_ID " + " WHERE GENO_KEY=" + System.Convert.ToInt64(GetValue("TASK_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString());
                                }
                            }
                            iRetVal = oTools.GetData(oTools.Native, strSQL, ref oDs, ref sErrorMsg);
                            if (!(iRetVal > 0)) throw new System.Exception(sErrorMsg);
                        }
                        else if (!(GetValue("TASK_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr) == null))
                        {
                            if (!GetValue("TASK_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Equals(""))
                            {
                                // Without a document key, only the task-level query runs, and its
                                // row ends up in Tables[0].
                                strSQL[0] = "*,SELECT DT.WORK_FLOW_TEAM_ID, WF_TEAM_NAME,DEF_DOC_GENO_KEY, '' APR_REQ_CODE, '' APR_REQ_DESC, '' DOC_ORIGIN_CODE, '' DESCR " + " FROM DP_LEVEL_TASK DT LEFT JOIN " + " WF_TEAM_MST TM ON DT.WORK_FLOW_TEAM_ID=TM.WF_TEAM_ID " + " WHERE GENO_KEY=" + System.Convert.ToInt64(GetValue("TASK_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString());
                                iRetVal = oTools.GetData(oTools.Native, strSQL, ref oDs, ref sErrorMsg);
                                if (!(iRetVal > 0)) throw new System.Exception(sErrorMsg);
                            }
                        }
                    }
                }
                else

                {
                    // A non-document task without a task genealogy key returns here, before any
                    // resource is marked "D".
                    if (GetValue("TASK_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr) == null || GetValue("TASK_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString() == "") return;
                    // The comma join returns a row only when the task's team exists in
                    // WF_TEAM_MST. Otherwise the no-row path below handles the task, just as it
                    // would with no team at all.
                    strSQL[0] = "*,SELECT DT.WORK_FLOW_TEAM_ID, WF_TEAM_NAME,DEF_DOC_GENO_KEY FROM DP_LEVEL_TASK DT, WF_TEAM_MST TM WHERE DT.WORK_FLOW_TEAM_ID=TM.WF_TEAM_ID " + " AND GENO_KEY=" + System.Convert.ToInt64(GetValue("TASK_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString());
                    iRetVal = oTools.GetData(oTools.Native, strSQL, ref oDs, ref sErrorMsg);
                    if (!(iRetVal > 0)) throw new System.Exception(sErrorMsg);
                }

                // The default answer is Yes, so paths that do not ask (blnAskConfirmation false)
                // still apply their change.
                System.Windows.Forms.DialogResult oDR = System.Windows.Forms.DialogResult.Yes;

                // Every current resource is marked "D" before the team is resolved.
                // Get_UsersFromWorkflow later restores pool members as "O" and leaves all other
                // rows hidden as "D".
                if (oDsResources != null && oDsResources.Tables.Count > 0 && oDsResources.Tables[0].Rows.Count > 0)
                {
                    for (int iCnt = 0; iCnt <= oDsResources.Tables[0].Rows.Count - 1; iCnt++)
                    {
                        oDsResources.Tables[0].Rows[iCnt]["ROW_STATUS"] = "D";
                    }
                }



                // The group details are cleared here in every case that reaches this point,
                // including the null-oDs return just below.
                oDsResGrpDetails.Clear();

                // A document task with neither genealogy key leaves oDs null. It returns here with
                // all resources already marked "D" and without calling Get_UsersFromWorkflow.
                if (oDs == null)
                    return;

                if (GetValue("IS_DOCUMENTTASK", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                {

                    // Only a genealogy change lets the task-level team replace or clear the
                    // current one. The approval fields below are updated in both cases.
                    if (bTaskGenChange)
                    {
                        // Tables[1] exists only when both genealogy keys produced queries. A blank
                        // task-level team name takes the clearing path.
                        if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0 && oDs.Tables[1].Rows[0]["WF_TEAM_NAME"].ToString().Trim() != "")
                        {
                            if (!string.IsNullOrWhiteSpace(txtWF.Text.Trim()))
                            {
                                // A different team already in the box needs confirmation (M_775)
                                // before it is replaced. The same name leaves everything as it is.
                                if ((txtWF.Text != oDs.Tables[1].Rows[0]["WF_TEAM_NAME"].ToString().Trim()))
                                {
                                    if (blnAskConfirmation) oDR = System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_775"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                    if (oDR == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        SetClearWorkflow(oDs.Tables[1].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), oDs.Tables[1].Rows[0]["WF_TEAM_NAME"].ToString(), 0);
                                    }
                                }
                            }
                            else
                            {
                                // An empty team box takes the default team without asking.
                                SetClearWorkflow(oDs.Tables[1].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), oDs.Tables[1].Rows[0]["WF_TEAM_NAME"].ToString(), 0);
                            }
                        }
                        else
                        {
                            // With no task-level team, a team that is shown is cleared after
                            // confirmation (M_741). An empty box stays empty.
                            if (txtWF.Text.ToString().Trim().Length > 0)
                            {
                                if (blnAskConfirmation) oDR = System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_741"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                if (oDR == System.Windows.Forms.DialogResult.Yes)
                                {
                                    SetClearWorkflow("", "", 0);
                                }
                            }
                        }
                    }

                    // When the document query ran, Tables[0] is its row, with the approval
                    // requirement code and description. When only the task query ran, that query
                    // selects these columns as '', so the fields end up blank.
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        SetValue("APR_REQ_DESC", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), oDs.Tables[0].Rows[0]["APR_REQ_DESC"].ToString(), ref this.sUICErr);
                        SetValue("APR_REQ_DESC", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), oDs.Tables[0].Rows[0]["APR_REQ_CODE"].ToString(), ref this.sUICErr);
                    }
                }

                else
                {
                    // Non-document tasks never carry an approval requirement, so both its value
                    // and key are emptied.
                    SetValue("APR_REQ_DESC", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref this.sUICErr);
                    SetValue("APR_REQ_DESC", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), string.Empty, ref this.sUICErr);
                    // This is the case of no default team: no row, or a row with an empty team id.
                    // Only the team currently shown is considered.
                    if (oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0 || oDs.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString() == "")
                    {
                        if (!string.IsNullOrWhiteSpace(txtWF.Text.Trim()))
                        {
                            // A current team for which IsNonDocTskWF returns 1 with the lead-time
                            // flag false is cleared without asking. Any other result asks (M_741)
                            // before clearing.
                            iRetVal = ocWorkFlow.IsNonDocTskWF(int.Parse(txtWF.Tag.ToString()), ref bLeadTimeFlag, ref sErrorMsg);
                            // If the call does not return 1, the flag is not trusted and the
                            // confirmation path is used.
                            if (iRetVal == 1 && !bLeadTimeFlag)
                            {
                                SetClearWorkflow("", "", 0);
                            }
                            else
                            {
                                if (blnAskConfirmation) oDR = System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_741"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                if (oDR == System.Windows.Forms.DialogResult.Yes)
                                {
                                    SetClearWorkflow("", "", 0);
                                }
                            }
                        }
                    }
                    else
                    {


                        // Even when a default team exists, a current team that fails the same
                        // lead-time test is first dropped without asking.
                        if (!string.IsNullOrWhiteSpace(txtWF.Text.Trim()))
                        {
                            iRetVal = ocWorkFlow.IsNonDocTskWF(int.Parse(txtWF.Tag.ToString()), ref bLeadTimeFlag, ref sErrorMsg);
                            if (iRetVal == 1 & !bLeadTimeFlag)
                            {
                                SetClearWorkflow("", "", 0);
                            }
                        }

                        // The default team id must be numeric, because the row came back with a
                        // non-empty WORK_FLOW_TEAM_ID.
                        iWFTeamID_Doc = System.Convert.ToInt32(oDs.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString());
                        iRetVal = ocWorkFlow.IsNonDocTskWF(iWFTeamID_Doc, ref bLeadTimeFlag, ref sErrorMsg);
                        // A default team that IsNonDocTskWF returns as 1 with the flag false is
                        // not applied. Instead, any team still shown is cleared after
                        // confirmation. If the current team was already dropped above, the box is
                        // empty and no prompt appears.
                        if (iRetVal == 1 && !bLeadTimeFlag)
                        {
                            if (!string.IsNullOrWhiteSpace(txtWF.Text.Trim()))
                            {
                                if (blnAskConfirmation) oDR = System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_741"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                if (oDR == System.Windows.Forms.DialogResult.Yes)
                                {
                                    SetClearWorkflow("", "", 0);
                                }
                            }
                        }
                        else
                        {
                            // Without bTaskGenChange, a usable default team is not applied here,
                            // and the team shown stays as it is.
                            if (bTaskGenChange && oDs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString().Trim() != "")
                            {
                                // A different team already in the box needs confirmation (M_775).
                                // lblMsg is emptied only when the replacement actually happens.
                                if (!string.IsNullOrWhiteSpace(txtWF.Text.Trim()) && txtWF.Text != oDs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString())
                                {
                                    if (blnAskConfirmation) oDR = System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_775"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                    if (oDR == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        SetClearWorkflow(oDs.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), oDs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString(), 0);
                                        lblMsg.Text = string.Empty;
                                    }
                                }
                                else
                                {
                                    // This branch covers an empty box or the same name, and the
                                    // default is applied without asking. For an identical name, it
                                    // simply writes the same values again.
                                    SetClearWorkflow(oDs.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), oDs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString(), 0);
                                    lblMsg.Text = string.Empty;
                                }
                            }
                        }
                    }
                }


                // Runs after the team is settled. With an empty Tag it returns at once, so the
                // rows marked "D" above stay hidden.
                Get_UsersFromWorkflow();

                // The M_16970 text is not kept in the label after a reload.
                if (lblMsg.Text == WMsg.MsgManager.GetMessage("M_16970")) lblMsg.Text = string.Empty;
                if (sCode.Length > 0)
                    lblMsg.Text = WMsg.MsgManager.GetMessage(sCode);
                else if (lblMsg.Text.Length <= 0 && !(sCode.Length > 0))
                    lblMsg.Text = sCode;
                lblMsg.Visible = true;
            }

            catch (System.Exception excep)
            {
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                // The no-argument call undoes the status message set before the queries.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                sErrorMsg = null;
                sCode = null;
                oDs = null;
                oDt = null;
            }
        }

        /// <summary>
        /// Sets the team when sWFTeamName is not blank. Otherwise it clears the team and the
        /// dependent controls, whatever sWFTeamID holds. The emptied Tag is what makes
        /// Get_UsersFromWorkflow skip its reload.
        /// </summary>
        private void SetClearWorkflow(string sWFTeamID, string sWFTeamName, int iTaskAlreadyHaveWF)
        {
            try
            {
                // The decision rests on the name alone. A blank name with a non-empty id still
                // clears the team.
                if (sWFTeamName.ToString().Trim() != "")
                {
                    txtWF.Tag = sWFTeamID.ToString();
                    txtWF.Text = sWFTeamName.ToString();
                    btnWFSelect.Enabled = true;
                    btnWFClear.Enabled = true;
                }
                else
                {
                    // An empty Tag is the signal the other methods check to mean "no team".
                    txtWF.Tag = string.Empty;
                    txtWF.Text = string.Empty;
                    btnWFSelect.Enabled = false;
                    btnWFClear.Enabled = false;
                    // After a clear, choosing a team stays possible only while iTaskStatus is 0.
                    if (iTaskStatus == 0) btnWFSelect.Enabled = true;
                    // The preview form is hidden and the reference dropped, so later code sees no
                    // open preview.
                    if (!(ofPreview == null))
                    {
                        ofPreview.Visible = false;
                        ofPreview.SendToBack();
                        ofPreview = null;
                    }
                    pnlOptions.Visible = false;
                    lblMsg.Text = string.Empty;
                    lblMsg.Visible = false;
                }
            }
            catch (System.Exception excep)
            {
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Deletes every stored resource duration for the task and then empties oDsResources and
        /// oDsResGrpDetails. When bPromptUser is false, it deletes without asking. All errors are
        /// swallowed by the empty catch, without a message.
        /// </summary>
        private void RemoveResources(bool bPromptUser)
        {
            int iRetVal = System.Convert.ToInt32(0);
            string sErrorMsg = "";
            string[] sUpdSQL = new string[1];
            string[] sErrorMsg2 = new string[1];
            try
            {
                // A missing or empty dataset gets a chance to be filled by Display_Resources_Users
                // first. The delete below runs only if oDsResources then holds rows.
                if (oDsResources == null || !(oDsResources.Tables.Count > 0))
                {
                    Display_Resources_Users();
                }

                if (oDsResources != null && oDsResources.Tables.Count > 0 && oDsResources.Tables[0].Rows.Count > 0)
                {
                    // The prompt defaults to No (Button2), so pressing Enter keeps the resources.
                    if (bPromptUser)
                        if (MessageBox.Show("Do you want to remove the resources in the task?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No) return;

                    // The delete removes all duration rows for this TASK_ID in the database,
                    // whichever rows are currently loaded in memory.
                    sUpdSQL[0] = "DELETE FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = " + iTask_ID;
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sUpdSQL, ref sErrorMsg2, ref sErrorMsg);

                    // A failed delete jumps to the empty catch. The in-memory data is then left
                    // uncleared and no message is shown.
                    if (!(iRetVal == 1)) throw new System.Exception(sErrorMsg);

                    // DataSet.Clear removes the rows but keeps the tables and columns, so later
                    // code can still use Tables[0] and its key.
                    oDsResources.Clear();
                    oDsResGrpDetails.Clear();
                }
            }
            catch
            {
            }
            finally
            {
                sErrorMsg = null;
                sUpdSQL = null;
                sErrorMsg2 = null;
            }
        }

        /// <summary>
        /// Removes the task's checklist in two steps. First it saves the task with an empty
        /// CHECKLIST_ID through ManageTask, then it drops the checklist transaction, and only then
        /// clears the form fields and oDrTaskRow. If the drop fails, the task update has already
        /// gone through, but the form still shows the checklist.
        /// </summary>
        private void RemoveChecklist()
        {
            string sErrMsg = "";

            WBizLogics.CChecklist ocCheckList = new WBizLogics.CChecklist();
            WBizLogics.CEnum.ReturnCodes iReturnCode = WBizLogics.CEnum.ReturnCodes.ReturnFailure;

            try
            {
                // Nothing happens for an unloaded or unsaved task (no oDrTaskRow, or iTask_ID 0)
                // or when no checklist key is set.
                if (!(oDrTaskRow != null && iTask_ID != 0) || GetValue("CHECK_LIST_DESC", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString() == "") return;

                // The confirmation defaults to No, so pressing Enter keeps the checklist.
                if (System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_269"), 2100317, false), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No) return;

                string sErrorMessage = string.Empty;
                System.Data.DataSet ds = new System.Data.DataSet();
                System.Data.DataRow oDr = null;
                if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                // The Modify schema supplies the INPUT_MAIN and INPUT_TASK_DETAILS tables filled
                // in below. Any result other than Success aborts the removal before anything is
                // changed.
                if (!(oNucleus_Task.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.Modify, ref ds, ref sErrorMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
                {
                    throw new System.Exception(sErrorMessage);
                }

                // A single main row names the UpdateBasicDetails process and the task that
                // ManageTask should change.
                oDr = ds.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = (int)Shared.NucleusEnumerators.Task.ProcessIds.UpdateBasicDetails;
                oDr["TASK_ID"] = iTask_ID;
                ds.Tables["INPUT_MAIN"].Rows.Add(oDr);

                oDr = ds.Tables["INPUT_TASK_DETAILS"].NewRow();
                // An empty CHECKLIST_ID in the details row is what detaches the checklist from the
                // task.
                oDr["CHECKLIST_ID"] = string.Empty;
                ds.Tables["INPUT_TASK_DETAILS"].Rows.Add(oDr);

                // The new rows are committed, so they reach ManageTask with DataRowState
                // Unchanged.
                ds.AcceptChanges();
                if (!(oNucleus_Task.ManageTask(Shared.NucleusEnumerators.Task.Operations.Modify, ref ds, ref sErrorMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
                {
                    throw new System.Exception(sErrorMessage);
                }

                // The checklist key must parse as an int. This runs only after the task update
                // succeeded.
                iReturnCode = ocCheckList.DropCheckListTRN(int.Parse(GetValue("CHECK_LIST_DESC", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString()), ref sErrMsg);
                // Only -1 is treated as failure. Any other return code carries on to clear the
                // form.
                if ((int)iReturnCode == -1) throw new System.Exception(sErrMsg);


                SetValue("CHECK_LIST_DESC", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref this.sUICErr);
                SetValue("CHECK_LIST_DESC", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), string.Empty, ref this.sUICErr);

                // The cached task row is nulled to match the database.
                oDrTaskRow["CHECKLIST_ID"] = System.DBNull.Value;
                oDrTaskRow["CHECK_LIST_DESC"] = System.DBNull.Value;
                // AcceptChanges keeps the cleared row from counting as a pending modification.
                oDrTaskRow.AcceptChanges();
            }

            catch (System.Exception excep)
            {
                // Any failure at any step ends here with message M_559, followed by the underlying
                // error text.
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_559"), 2100318, true) + "\n\n" + excep.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                sErrMsg = null;
            }
        }
    }
}
