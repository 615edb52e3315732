/*
 * Event handlers and helpers of the task details window for removing rules, updating progress,
 * recomputing the completion percentage, checking rule finish dates, sending document
 * notifications and keeping the budget and weightage fields in step. The rule set dataset oDsRules
 * is shared state. Rule removal and the progress dialog change data on the server, then reload
 * RULE_DETAILS into oDsRules, call GetRuleDetails to refresh the grid, and then call
 * SetTaskPercentage_BasedOnRulesRemaining so the percentage field matches the reloaded rules. That
 * method calls ValidateRuleSet before it writes anything, and it can finish the task and close the
 * window. Field values are read and written by name through GetValue and SetValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using EPCBL;
using Nucleus_GateWay;
using Shared;
using System.Linq;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Removes the rules selected in the rule set tree from the current task by sending one
        /// server request. A selection is refused as a whole if it holds only fixed rules (RULE_ID
        /// -1 or -2) or any predecessor rule. After a successful removal the rules are reloaded and
        /// the percentage is recomputed.
        /// </summary>
        private void nbiRemoveRule_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            const int PROCESS_ID = 1;
            int index = -1;
            int index1 = -1;
            int index2 = -1;
            int[] iTmp;
            int iLoop = 0;
            int iLoop1 = 0;
            DataRow dr;
            DataRow[] drsHnc = null;
            DataRow drM = null;
            DataRow drC = null;

            DataSet oDs = null;
            Nucleus_GateWay.cWorkBreakdownStructure oWBS = null;
            string sErr = string.Empty;
            List<NucleusEnumerators.Task.TaskProperties> lProperties = new List<NucleusEnumerators.Task.TaskProperties>();

            try
            {
                // Old revisions are read-only, so the handler stops before it touches any data.
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }

                // Only Full_Permission may remove rules. Any lesser permission returns here. When
                // both b_CanEditTask and b_CanEditWbs are true, it returns with no message.
                if (Det_Edit_Perm != Details_Edit_Permission.Full_Permission)
                {
                    if (!b_CanEditTask)
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    else if (!b_CanEditWbs)
                        MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    return;
                }

                int.TryParse(cmbRuleSet.SelectedIndex.ToString(), out iLoop1);

                // With no rule rows there is nothing to remove. An informational message is shown
                // and the handler stops.
                if ((oDsRules == null) || oDsRules.Tables.Count == 0 || (oDsRules.Tables[0].Rows.Count == 0))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17255"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }


                // If no node is selected, none of the branches below run and the click does
                // nothing.
                if ((xtlRuleSet.Nodes.Count > 0) && (xtlRuleSet.Selection.Count > 0))
                {
                    DataTable dtRule = new DataTable();


                    int predRuleCount = 0;
                    int TotalRuleCount = 0;
                    ArrayList arHNCrule = new ArrayList();
                    ArrayList arHNCRuleSlNo = new ArrayList();

                    // Each selected node falls into exactly one group, checked in this order:
                    // RULE_ID -1 or -2, then RULE_ID below -2, then RULE_TYPE 0 (predecessor),
                    // then everything else. Only the last group is queued for removal. Because
                    // RULE_ID is tested first, a -1 rule with RULE_TYPE 0 counts as fixed, not as
                    // a predecessor.
                    for (int i = 0, HNCRuleCount2 = 0; i < xtlRuleSet.Selection.Count; i++)
                    {
                        if (oTools.ConvertToInt(xtlRuleSet.Selection[i]["RULE_ID"].ToString()) == -1 || oTools.ConvertToInt(xtlRuleSet.Selection[i]["RULE_ID"].ToString()) == -2)
                        {
                            TotalRuleCount = TotalRuleCount + 1;
                        }
                        else if (oTools.ConvertToInt(xtlRuleSet.Selection[i]["RULE_ID"].ToString()) < -2)// HNC ::"-3" 
                        {
                            HNCRuleCount2 = HNCRuleCount2 + 1;
                            arHNCRuleSlNo.Add(xtlRuleSet.Selection[i]["SL_NO"].ToString());
                        }
                        else if (oTools.ConvertToInt(xtlRuleSet.Selection[i]["RULE_TYPE"].ToString()) == 0)//predecessor
                        {
                            predRuleCount = predRuleCount + 1;
                        }
                        else
                        {
                            arHNCrule.Add(xtlRuleSet.Selection[i]["RULE_ID"]);
                        }
                    }

                    // Example: two nodes selected, both with RULE_ID -2, gives TotalRuleCount 2,
                    // which equals the selection count, so the message is shown and nothing is
                    // removed.
                    if (TotalRuleCount == xtlRuleSet.Selection.Count)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9309"), oTools.ApplicationName, MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        return;
                    }
                    // One predecessor rule anywhere blocks the whole removal. Example: nodes -1, 5
                    // (type 1) and 7 (type 0) give predRuleCount 1 with three selected, so the
                    // second message is shown and rule 5 is not removed either.
                    if (predRuleCount > 0 && xtlRuleSet.Selection.Count == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17256"), oTools.ApplicationName, MessageBoxButtons.OK, 
                            MessageBoxIcon.Information);
                        return;
                    }
                    else if (predRuleCount > 0) 
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9310"), oTools.ApplicationName, MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        return;
                    }


                    // A selection made only of RULE_ID values below -2, or of those mixed with
                    // -1/-2 rules, leaves this list empty. The handler then ends without a message
                    // or a server call.
                    if (arHNCrule.Count > 0)
                    {
                        if (oWBS == null) oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                        // The Add schema supplies the empty INPUT_MAIN and INPUT_RULE_REMOVE
                        // tables filled below. A return of -1 raises sErr to the catch block.
                        if ((int)oWBS.GetSchema_Task(NucleusEnumerators.Task.Operations.Add, ref oDs, ref sErr) == -1)
                            throw new Exception(sErr);
                       
                        //TASK
                        drM = oDs.Tables["INPUT_MAIN"].NewRow();
                        // PROCESS_ID 1 on the task row and on every rule row groups them as one
                        // request for the server call.
                        drM["PROCESS_ID"] = PROCESS_ID;
                        drM["TASK_ID"] = iTask_ID;
                        oDs.Tables["INPUT_MAIN"].Rows.Add(drM);

                        for (int j = 0; j < arHNCrule.Count; j++)
                        {
                            dr = oDs.Tables["INPUT_RULE_REMOVE"].NewRow();
                            dr["PROCESS_ID"] = PROCESS_ID;
                            dr["RULE_ID"] = arHNCrule[j];
                            oDs.Tables["INPUT_RULE_REMOVE"].Rows.Add(dr);
                        }

                        // All rule rows go out in this single ManageTask call. If it does not
                        // succeed, the error text is raised, and the grid and percentage stay as
                        // they were.
                        if (
                            !(oWBS.ManageTask(NucleusEnumerators.Task.Operations.Add, ref oDs, ref sErr) ==
                             NucleusEnumerators.ReturnCode_Nucleus.Succeeded))
                        {
                            throw new Exception(sErr);
                        }

                        //REFRESH RULESET GRID
                       
                        lProperties.Add(NucleusEnumerators.Task.TaskProperties.RULE_DETAILS);
                        string sGetTaskDetailsMessage = string.Empty;
                        // Only RULE_DETAILS is requested, so only oDsRules is replaced by the
                        // server's current rules before GetRuleDetails redraws the tree from it.
                        if (!(oWBS.GetTaskDetails(iTask_ID, iTaskRevNo, lProperties, ref oDsRules, ref sGetTaskDetailsMessage) ==
                        NucleusEnumerators.ReturnCode_Nucleus.Succeeded))
                        {
                            throw new Exception(sGetTaskDetailsMessage);
                        } 
                        GetRuleDetails();
                        // The window reckons the percentage from the rules left, as the removal left the task, so Ok does not write back the one it loaded.
                        if (!SetTaskPercentage_BasedOnRulesRemaining(ref sGetTaskDetailsMessage) && sGetTaskDetailsMessage.Length > 0)
                            throw new Exception(sGetTaskDetailsMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in this handler, whether from the server, the schema or the
                // percentage step, reaches the user as a warning box carrying the exception text.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                drsHnc = null;
            }
        }
        /// <summary>
        /// Reads SET_BUD_AS_WEIGHTAGE from CONFIG_WBS into iChkBudDurAsCustWeight. When the setting
        /// is 1, it copies CUST_WEIGHTAGE into CONTRIBUTION_TO_PROJECT, and
        /// txtBudgettedHrs_ValueChanged uses the same flag to copy the other way.
        /// </summary>
        private void ChkBudDurationControlSetting()
        {
            try
            {
                // Start and end times go to TaskLoadTime.txt beside the executable. Any failure to
                // write the file is swallowed so timing never stops the setting check.
                File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "\r\nFORM NAME : " + "frmTaskDetails "
                                + "\r\nEVENT : " + "ChkBudDurationControlSetting " + "\r\nOBJECT NAME : " + this.Text.ToString() + "  "
                                + "\r\n" + "Start Time : " + DateTime.Now + "\r\n");
            }
            catch
            {
            }

            string[] sTemp = new string[1];
            string sErr = string.Empty;
            DataSet dsTemp = new DataSet();
            int iTry = -1;
            try
            {
                // GetData takes an array of command strings. Here it holds one query, and a return
                // of 1 marks success.
                sTemp[0] = "*" + ", SELECT SET_BUD_AS_WEIGHTAGE FROM CONFIG_WBS";
                iTry = oTools.GetData(oTools.Native, sTemp, ref dsTemp, ref sErr);
                if (iTry == 1)
                {
                    if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                    {
                        // TryParse writes 0 into the field when the value is empty or not a
                        // number, so such a setting turns the copy off.
                        int.TryParse(dsTemp.Tables[0].Rows[0]["SET_BUD_AS_WEIGHTAGE"].ToString(), out iChkBudDurAsCustWeight);
                    }
                }

                // Trim drops surrounding spaces from the weightage text before it becomes the
                // contribution value.
                if (iChkBudDurAsCustWeight == 1)
                {
                    SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), GetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), ref sUICErr);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChkBudDurationControlSetting");
                }
                catch
                {
                }

            }
            try
            {
                File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n");
            }
            catch
            {
            }
        }
        /// <summary>
        /// Redraws the S-curve only when this option becomes checked. The event also fires when it
        /// is unchecked, and that case does nothing.
        /// </summary>
        private void ribHideLable_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (ribHideLable.Checked)
                    DrawScurve();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ribHideLable_CheckedChanged", this.Name, "WBS");
                }
                catch
                {
                }
            }
            finally
            {

            }
        }
        /// <summary>
        /// Same rule as the hide option: only the turn to checked triggers a redraw.
        /// </summary>
        private void ribShowLabel_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (ribShowLabel.Checked)
                    DrawScurve();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ribShowLabel_CheckedChanged", this.Name, "WBS");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Sends workflow notifications for the documents selected in the document grid's focused
        /// view. Several rows go out in one multiple call as comma lists. A single row must be a
        /// document with all three ids positive.
        /// </summary>
        private void cmnuNotification_Click(object sender, EventArgs e)
        {
            int iDocID = -1;
            int iGenoKey = -1;
            int iStampID = -1;

            try
            {
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                DataSet dsTemp = new DataSet();
                Utilities.DocumentTools oDcTool = new Utilities.DocumentTools(ref oTools);
                try
                {
                    // Exceptions from collecting the selection are swallowed here. If dsTemp then
                    // has no table, the next access throws and the outer catch logs it.
                    oDcTool.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)gdcDoc.FocusedView, "IDOC_ID", ref dsTemp, "");
                    if (dsTemp == null || dsTemp.Tables.Count == 0 || dsTemp.Tables[0].Rows.Count == 0)
                        return;
                }
                catch
                {
                }

                string sTmp = string.Empty;
                string sStampID = string.Empty;
                string sGenoKey = string.Empty;
                DevExpress.XtraGrid.Views.Grid.GridView gvTemp = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // Blank or missing IDOC_ID, GENO_KEY and ORDER_ID values are each skipped on their
                // own. Example: rows with ORDER_ID 4 and 9 give "4,9".
                if (dsTemp.Tables[0].Rows.Count > 1)
                {
                    foreach (DataRow dr2 in dsTemp.Tables[0].Rows)
                    {
                        if (dr2.Table.Columns.Contains("IDOC_ID") && dr2["IDOC_ID"].ToString().Length > 0)
                        {
                            if (sTmp.Length == 0)
                                sTmp = dr2["IDOC_ID"].ToString();
                            else
                                sTmp = sTmp + "," + dr2["IDOC_ID"].ToString();
                        }
                        if (dr2.Table.Columns.Contains("GENO_KEY") && dr2["GENO_KEY"].ToString().Length > 0)
                        {
                            if (sGenoKey.Length == 0)
                                sGenoKey = dr2["GENO_KEY"].ToString();
                            else
                                sGenoKey = sGenoKey + "," + dr2["GENO_KEY"].ToString();
                        }
                        if (dr2.Table.Columns.Contains("ORDER_ID") && dr2["ORDER_ID"].ToString().Length > 0)
                        {
                            if (sStampID.Length == 0)
                                sStampID = dr2["ORDER_ID"].ToString();
                            else
                                sStampID = sStampID + "," + dr2["ORDER_ID"].ToString();
                        }
                    }

                    // The ORDER_ID list is passed as the stamp ids, next to the GENO_KEY and
                    // IDOC_ID lists.
                    Workflow.cWorkFlow ocFlow = new Workflow.cWorkFlow(ref oTools);
                    ocFlow.SendNotificationMultiple(sStampID, sGenoKey, sTmp, NucleusEnumerators.Nucleus_Objects.DOCUMENT);
                    ocFlow = null;
                }
                else if (dsTemp.Tables[0].Rows.Count == 1)
                {
                    // A single selection is handled with integer ids instead of lists.
                    foreach (DataRow dr2 in dsTemp.Tables[0].Rows)
                    {
                        // Only OBJECT_TYPE 0 is accepted. A missing or non-numeric value throws
                        // here and is logged by the outer catch.
                        if (Convert.ToInt32(dr2["OBJECT_TYPE"].ToString()) != 0)
                        {
                            MessageBox.Show("Selected object is not a document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        if (dr2.Table.Columns.Contains("IDOC_ID") && dr2["IDOC_ID"].ToString().Length > 0)
                            iDocID = Convert.ToInt32(dr2["IDOC_ID"].ToString());
                        if (dr2.Table.Columns.Contains("GENO_KEY") && dr2["GENO_KEY"].ToString().Length > 0)
                            iGenoKey = Convert.ToInt32(dr2["GENO_KEY"].ToString());
                        if (dr2.Table.Columns.Contains("ORDER_ID") && dr2["ORDER_ID"].ToString().Length > 0)
                            iStampID = Convert.ToInt32(dr2["ORDER_ID"].ToString());
                    }

                    // Ids left at -1, because their column was absent or empty, keep the
                    // notification from being sent, and the user sees no message.
                    if (iDocID > 0 && iGenoKey > 0 && iStampID > 0)
                    {
                        Workflow.cWorkFlow ocFlow = new Workflow.cWorkFlow(ref oTools);
                        ocFlow.SendNotification(iStampID, iGenoKey, iDocID, NucleusEnumerators.Nucleus_Objects.DOCUMENT);

                        ocFlow = null;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ribShowLabel_CheckedChanged", this.Name, "WBS");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Keeps the date label centred in the panel. Example: panel width 400 and label width 100
        /// give Left = 150, and the height is handled the same way.
        /// </summary>
        private void pnlXtltime_Resize(object sender, EventArgs e)
        {
            lblDate_unspcfd.Left = (pnlXtltime.Width - lblDate_unspcfd.Width) / 2;
            lblDate_unspcfd.Top = (pnlXtltime.Height - lblDate_unspcfd.Height) / 2;
        }
        /// <summary>
        /// When budget-as-weightage is on, each change to the budgeted hours copies
        /// CONTRIBUTION_TO_PROJECT into CUST_WEIGHTAGE. decimal.Parse throws on empty or
        /// non-numeric text, and that error is only logged.
        /// </summary>
        private void txtBudgettedHrs_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (iChkBudDurAsCustWeight == 1)
                {
                    decimal dBudTasksHrs = decimal.Parse(GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));
                    SetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), dBudTasksHrs, ref sUICErr);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "txtBudgettedHrs_ValueChanged", this.Name, "Task Details");
                }
                catch
                {
                }

            }
        }
        private void gdcDoc_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Opens the progress update dialog for a task that has an active workflow, when the
        /// current user is in the active stage. It then reloads the rules and recomputes the
        /// completion percentage. Progress types 1, 2 and 3 are refused.
        /// </summary>
        private void nbiUpdatePercentage_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            int iTempProgressType = 0;
            int iTemp = 0;
            DataSet dsProgressValuetype = new DataSet();
            string[] s_CmdTxt = new string[1];

            string[] sTmp = new string[1];
            string sErr = string.Empty;
            DataSet oTmp = new DataSet();
            DataRow dr = null;
            DataRow drM = null;


            DataSet oDs = new DataSet();
            List<NucleusEnumerators.Task.TaskProperties> lProperties = new List<NucleusEnumerators.Task.TaskProperties>();

            try
            {
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }

                bool bHasWF = false;
                if (oWBSFunctions == null)
                    oWBSFunctions = new WBSFunctions(ref oTools);

                // HasWorkflow must return exactly 1. Any other value counts as no active workflow.
                if (oWBSFunctions.HasWorkflow(iTask_ID, true) == 1)
                    bHasWF = true;
                if (!bHasWF)
                {
                    MessageBox.Show("This operation can be performed only on task with active workflow.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (!b_Active_CurrentStageUser)
                {
                    MessageBox.Show(sDenyCurrentStageMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                } 
                // Commits any value still being edited in the rule tree so the check below sees
                // it.
                xtlRuleSet.PostEditor();
                frmUpdateProgress oFrm;
                string sTemp;
                if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                {
                    decimal d;
                    d = 0;
                    // Compute returns DBNull when no finished, undeleted rule exists. Its empty
                    // text fails TryParse, so d stays 0 and the dialog is allowed.
                    decimal.TryParse(oDsRules.Tables[0].Compute("MAX(COMPLETION_PERCENTAGE)", " ACT_FINISH_DATE is not null AND ROW_STATUS <> 'D'").ToString(), out d);
                    if (d == 100)
                    {
                        MessageBox.Show("Task has attained maximum percentage.", oTools.ApplicationName, MessageBoxButtons.OK,
                  MessageBoxIcon.Information);
                        return;
                    }
                }
                // The dialog gets oDsRules by reference and this window, so what it does can reach
                // the same rule data. It is shown only further down.
                oFrm = new frmUpdateProgress(ref oTools, ref oDsRules, this, ITask_ID);


                if (iTask_ID > 0)
                {
                    sTmp = new string[1];
                    // The task id is an int, so the query text holds only digits for it.
                    sTmp[0] = "*" + ",SELECT TASK_ID,PROGRESS_VALUE_TYPE FROM WBS_DETAILS WHERE TASK_ID =" + iTask_ID;
                    iTemp = oTools.GetData(oTools.Native, sTmp, ref oTmp, ref this.sErr);
                    if (oTmp != null && oTmp.Tables.Count > 0 && oTmp.Tables[0].Rows.Count > 0)
                    {
                        // If PROGRESS_VALUE_TYPE is null or not a number, iProgressType keeps the
                        // value it already had on this form.
                        if (int.TryParse(oTmp.Tables[0].Rows[0]["PROGRESS_VALUE_TYPE"].ToString(), out iTempProgressType))
                        {
                            iProgressType = iTempProgressType;
                        }
                    }

                    // Progress types 1, 2 and 3 are refused. A type outside 0–3 skips both this
                    // refusal and the dialog and goes on to the percentage step.
                    if (iProgressType == 1 || iProgressType == 2 || iProgressType == 3)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17226"), oTools.ApplicationName, MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        return;
                    }
                    //If this is for old data set it to linear (Since the data will be null as the user has not updated the progress feature since the old data was getting updated.
                    if (iProgressType == 0 || oTmp.Tables[0].Rows[0]["PROGRESS_VALUE_TYPE"] == System.DBNull.Value)
                    {
                        // For a null value, one INPUT_MAIN row and one INPUT_TASK_DETAILS row with
                        // PROGRESS_VALUE_TYPE 0 are sent for each row read, which is one row for
                        // this task id.
                        if (oTmp.Tables[0].Rows[0]["PROGRESS_VALUE_TYPE"] == System.DBNull.Value)//Only for old tasks to be set to LINEAR
                        {
                            if (oNucleusWBS == null)
                                oNucleusWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                            if ((int)oNucleusWBS.GetSchema_Task(NucleusEnumerators.Task.Operations.Add, ref oDs, ref sErr) == -1)
                                throw new Exception(sErr);
                            //WBS_DETAILS
                            if (oTmp != null && oTmp.Tables.Count > 0 && oTmp.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow DrC1 in oTmp.Tables[0].Rows)
                                {
                                    drM = oDs.Tables["INPUT_MAIN"].NewRow();
                                    // TASK_ID also serves as PROCESS_ID, which pairs each main row
                                    // with its details row in the request.
                                    drM["PROCESS_ID"] = DrC1["TASK_ID"].ToString();
                                    drM["TASK_ID"] = DrC1["TASK_ID"].ToString();
                                    oDs.Tables["INPUT_MAIN"].Rows.Add(drM);
                                    dr = oDs.Tables["INPUT_TASK_DETAILS"].NewRow();
                                    dr["PROCESS_ID"] = DrC1["TASK_ID"].ToString();
                                    dr["PROGRESS_VALUE_TYPE"] = 0;
                                    oDs.Tables["INPUT_TASK_DETAILS"].Rows.Add(dr);
                                }
                            }

                            if (
                                             !(oNucleusWBS.ManageTask(NucleusEnumerators.Task.Operations.Add, ref oDs, ref sErr) ==
                                              NucleusEnumerators.ReturnCode_Nucleus.Succeeded))
                            {
                                throw new Exception(sErr);
                            }
                        }
                        // The dialog is modal. The rules are reloaded only after it closes, so the
                        // grid reflects whatever it saved.
                        oFrm.ShowDialog();
                       
                        // Update rule set grid.
                        if (oNucleusWBS == null)
                            oNucleusWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                        lProperties.Add(NucleusEnumerators.Task.TaskProperties.RULE_DETAILS);
                        string sGetTaskDetailsMessage = string.Empty;
                        if (!(oNucleusWBS.GetTaskDetails(iTask_ID, iTaskRevNo, lProperties, ref oDsRules, ref sGetTaskDetailsMessage) ==
                        NucleusEnumerators.ReturnCode_Nucleus.Succeeded))
                        {
                            throw new Exception(sGetTaskDetailsMessage);
                        }
                        GetRuleDetails(); 
                    }
                }
                 
                sTemp = string.Empty;
                // This runs even when the dialog was not shown. A false result with an empty
                // message means ValidateRuleSet already showed its own message, so nothing more is
                // displayed.
                if (!SetTaskPercentage_BasedOnRulesRemaining(ref sTemp))
                    if (!sTemp.Equals(string.Empty))
                        MessageBox.Show(sTemp, oTools.ApplicationName, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }
        /// <summary>
        /// Sets PERCENT_COMPLETED to the highest COMPLETION_PERCENTAGE among rules that have an
        /// actual finish date and are not marked deleted. When that newly reaches 100, it may ask
        /// to complete the task and close the window. It returns false with an empty sErr when
        /// validation fails, and false with the exception text when an error occurs.
        /// </summary>
        private bool SetTaskPercentage_BasedOnRulesRemaining(ref string sErr)
        {
            sErr = string.Empty;
            int iRetVal = -1;
            try
            {
                // A task already completed, by status id or by a STATUS field reading "completed"
                // in any case, is left unchanged and counts as success.
                if (iTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.Completed || GetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().ToUpper().Equals("COMPLETED"))
                    return true;

                decimal dTaskPercentageAlreadyCompleted;
                dTaskPercentageAlreadyCompleted = 0;
                // The value before recomputing is kept so the completion prompt appears only when
                // the percentage changes to 100.
                decimal.TryParse(GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr), out dTaskPercentageAlreadyCompleted);
                 xtlRuleSet.PostEditor();
                if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                {
                    // AcceptChanges makes the current values the original ones and clears every
                    // row's change state. ROW_STATUS 'D' rows stay in the table and are filtered
                    // out by the expressions.
                    oDsRules.Tables[0].AcceptChanges();

                    int iRes = 0;
                    // On -1 the method returns before PERCENT_COMPLETED is written, so the field
                    // keeps its old value.
                    iRes = ValidateRuleSet();
                    if (iRes == -1)
                    {
                        return false;
                    }
                   
                    decimal dTemp;
                    dTemp = 0;
                    // The column check keeps Compute from throwing on a table without these
                    // columns. When no row matches, dTemp stays 0, which sets the field to 0.
                    if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Columns.Contains("ACT_FINISH_DATE") && oDsRules.Tables[0].Columns.Contains("COMPLETION_PERCENTAGE") && oDsRules.Tables[0].Rows.Count > 0)
                        decimal.TryParse(oDsRules.Tables[0].Compute("MAX(COMPLETION_PERCENTAGE)", " ACT_FINISH_DATE is not null AND ROW_STATUS <> 'D'").ToString(), out dTemp);

                    SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), dTemp, ref sUICErr);
                    // Example: previously "60", rules now give 100, so the field reads "100" and
                    // the prompt is considered. If it already read "100", no prompt appears. The
                    // comparison is on text.
                    if (GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sErr) == "100" && dTaskPercentageAlreadyCompleted.ToString() != GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sErr))
                    {

                        Workflow.cWorkFlow ocFlow = new Workflow.cWorkFlow(ref oTools);
                        bool bTSKHasWorkFlow = false;
                        bool bTSKisObjGuided = false;
                        int iWorkFlowID = -1;
                        string sGuidedWFCmplStage = string.Empty;
                        bool bTSKUsrInActStage = false;
                        string sUsrStgName = string.Empty;


                        // Finds out whether the task has a workflow and whether that workflow is
                        // guided. The current user's stage is looked up only for a non-guided
                        // workflow.
                        ocFlow.HasWorkFlowIsGuidedWorkflow(iTask_ID, "TSK", ref bTSKHasWorkFlow, ref bTSKisObjGuided, ref iWorkFlowID, ref sGuidedWFCmplStage);
                        if (bTSKHasWorkFlow && !bTSKisObjGuided)
                            ocFlow.CurrUsrInActStage(iTask_ID, "TSK", ref bTSKUsrInActStage, ref sUsrStgName);
                        // The prompt appears when the task has no workflow. With a non-guided
                        // workflow it appears only when the user is in the active stage and the
                        // task is on Hold. A guided workflow never prompts here.
                        if (((bTSKHasWorkFlow && !bTSKisObjGuided) && bTSKUsrInActStage && iTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.Hold) || !bTSKHasWorkFlow)
                        {
                            // No is the default button, so pressing Enter does not complete the
                            // task.
                            if (MessageBox.Show(oTools.GetMessage("Are you sure to complete the selected task?", 2100327, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), 100, ref sUICErr);
                                // A result of -1 raises sErr, so the method returns false with
                                // that text. Answering No leaves the percentage at 100 without
                                // completing the task.
                                iRetVal = CompleteTask(1, ref sErr);
                                if (iRetVal == -1)
                                {
                                    throw new Exception(sErr);
                                }
                                if (iRetVal == 1)
                                {
                                    // On success the refresh flag is set before the window closes.
                                    iRefreshWSAftRoute = 1;
                                    Close(); //close the form
                                }
                            }
                        }
                    }
                }
                // Also reached when there are no rule rows, leaving PERCENT_COMPLETED untouched.
                return true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return false;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Returns 1 unless some finished, undeleted rule has an actual finish day later than the
        /// server's date. In that case it shows one message for the first such rule and returns -1.
        /// Any exception is logged and also gives -1, with no message.
        /// </summary>
        private int ValidateRuleSet()
        {
            int iRetVal = 1;
            try
            {
                DataRow[] drSetError = null;
                string sSysdate = string.Empty;
                string sFinishDate = string.Empty;
                int iLoop = 0;
                if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                {
                    xtlRuleSet.PostEditor();
                    oDsRules.AcceptChanges();

                    if (oWBSFunctions == null)
                        oWBSFunctions = new WBSFunctions(ref oTools);
                    if (oWBSFunctions != null)
                    {
                        // The date comes from the server through GetDate, not from the local
                        // clock. Any result other than 1 aborts the check through the catch block.
                        if (!(oWBSFunctions.GetDate(ref sSysdate, ref sErr) == 1))
                            throw new Exception(sErr);
                    }

                    // Rules with no actual finish date or with ROW_STATUS 'D' are not checked.
                    drSetError = oDsRules.Tables[0].Select("ACT_FINISH_DATE is not null AND ROW_STATUS <> 'D'");

                    if (drSetError != null && drSetError.Length > 0)
                    {
                        for (iLoop = 0; iLoop < drSetError.Length; iLoop++)
                        {
                            // Both dates are cut to the day by formatting them as dd-MMM-yyyy in
                            // the current culture and parsing them back. A finish later on today's date passes,
                            // and only a later day fails.
                            sFinishDate = Convert.ToDateTime(drSetError[iLoop]["ACT_FINISH_DATE"]).ToString("dd-MMM-yyyy");
                            sSysdate = Convert.ToDateTime(sSysdate).ToString("dd-MMM-yyyy");
                            if (Convert.ToDateTime(sFinishDate) > Convert.ToDateTime(sSysdate))
                            {
                                // The loop stops at the first late rule, so the message is shown
                                // only once.
                                iRetVal = -1;
                                MessageBox.Show("Actual finish date cannot be greater than the current date.\r\n Please change the actual finish dates of the rules.", oTools.ApplicationName, MessageBoxButtons.OK,
                           MessageBoxIcon.Information); break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An unparsable date ends up here, so the caller sees -1 without a dialog.
                oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateRuleSet", "frmTaskDetails", "WorkBreakdown");
                iRetVal = -1;
            }
            finally
            {
            }
            return iRetVal;
        }
        /// <summary>
        /// Opens the bulk update of internal status details for an existing task that is not an old
        /// revision.
        /// </summary>
        private void nbiInternalStatusCode_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Refused when there is no saved task row, or while the form is creating a node or
                // inserting before or after one. Example: iTask_ID 0 fails the inner test, and
                // InsertAfter is refused even with a valid row.
                if (!(iTask_ID != 0 && oDrTaskRow != null && eOperationMode != OperationMode.NODE_CREATION && eOperationMode != OperationMode.InsertBefore)
                    || eOperationMode == OperationMode.InsertAfter)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                // Any one of task edit, WBS edit or active current-stage user is enough here,
                // unlike rule removal, which needs Full_Permission.
                if (!b_CanEditWbs && !b_CanEditTask && !b_Active_CurrentStageUser)
                {
                    MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                BulkUpdateInternalStatusDetails();

            }
            catch (Exception ex)
            {
                try
                {
                    // Errors here are only logged, so the user gets no message when the bulk
                    // update fails.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WBS");
                }
                catch
                {
                }
            }

        }
    }
}
