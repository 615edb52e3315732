/*
 * Handles the task details form's rule-set work and document actions: the beta distribution
 * dialog, edits to actual finish dates in the rule tree, Excel export and import of manual rules,
 * custom date fields, mailing selected documents or correspondences, and releasing documents. The
 * rules live in the shared oDsRules DataSet, which the xtlRuleSet tree list shows through the
 * first table's DefaultView. New and changed rows in that table are marked through its ROW_STATUS
 * and EDIT_STATUS columns, and the tree's view hides rows marked 'D'. Database reads go through
 * oTools.GetData with the current iTask_ID and iTaskRevNo. Most handlers catch their own
 * exceptions, then show the message or pass it to oTools.ErrorLog inside a try block of its own,
 * so a logging failure is never raised.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Collections.Generic;
using WSecurity;
using System.Reflection;
using System.IO;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Controls;
using Shared;
using WMsg;
using System.Globalization;


namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Creates the beta distribution.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Link event argument.</param>
        private void nbiBetaDistribution_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Declared before the try block so the finally block can reach it and clear it.
            DataTable oDTTaskForBD = new DataTable();
            try
            {
                List<Shared.NucleusEnumerators.Task.TaskProperties> oTaskProperties = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
                DataSet oDsTask = new DataSet();
                DataTable oDTTask = new DataTable();
                // In multiple-update mode the task rows come from oDtTaskForMU; otherwise they
                // come from the rows the schedule grid currently shows.
                if (bMultipleUpdate)
                {
                    if (oDtTaskForMU != null && oDtTaskForMU.Rows.Count > 0)
                    {
                        // A copy is added because a DataTable that already belongs to another
                        // DataSet cannot be added to a second one.
                        oDTTaskForBD = oDtTaskForMU.Copy();
                        oDsTask.Tables.Add(oDTTaskForBD);
                    }
                }
                else
                {
                    // ToTable turns the grid's DataView into a new table that holds only the rows
                    // and order of that view.
                    oDTTask = ((DataView)gcSchedule.DataSource).ToTable().Copy();
                    if (oDTTask != null && oDTTask.Rows.Count > 0)
                    {
                        oDsTask.Tables.Add(oDTTask);
                    }
                }
              
                // The dialog opens for a saved task or for more than one task row. For example,
                // iTask_ID 0 with a single row shows message M_17257 and changes nothing.
                if (iTask_ID > 0 || oDsTask.Tables[0].Rows.Count > 1)
                {
                    frmBetaDistribution oBeta = new frmBetaDistribution(ref oTools);
                    // The dialog works on its own copy of the task rows.
                    oBeta.oDsTasks = oDsTask.Copy();
                    oBeta.ShowDialog();
                    
                    // The gateway is created on first use and kept in the field for later calls.
                    if (oNucleus_Task == null)
                        oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                    // Only the task_properties group is requested when the task details are
                    // reloaded.
                    oTaskProperties.Add(NucleusEnumerators.Task.TaskProperties.task_properties);

                    string sErr = string.Empty;

                    // After the dialog closes, the task's details are read again into oDsRules. A
                    // failure code turns sErr into an exception, which is only logged, and
                    // LoadDetails is skipped.
                    if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, oTaskProperties, ref oDsRules, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(sErr);
                    }                    
   
                    LoadDetails();
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Errors from this handler are logged under the name
                    // tsmBetaDistribution_Click, so search the log by that name.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmBetaDistribution_Click", this.Name, "WBS");
                }
                catch { }
            }
            finally
            {

                oDTTaskForBD = null;
            }
        }
        /// <summary>
        /// Actual finish date EditValueChanged event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event argument.</param>
        private void rpidteActFinDtAdv_EditValueChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// RuleName_Validanting Event
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event argument.</param>
        private void rpRuleName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        /// <summary>
        /// RuleName_KeyPress Event
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event argument</param>
        private void rpRuleName_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // An apostrophe keystroke is turned into the null character, so the editor does
                // not insert it and rule names typed here get no single quote.
                if (e.KeyChar == '\'')
                {
                    e.KeyChar = '\0';
                }
            }
            catch (Exception ex)
            {
                // A failure is shown to the user and also logged. The log call has its own try
                // block so it cannot raise a second error.
                MessageBox.Show("Error : " + ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpRuleName_KeyPress", this.Name, "WBS");
                }
                catch { }
            }
        }
        /// <summary>
        /// ForeCastFinishDaTE_KeyUp Event
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Key event argument.</param>
        private void rpidteForCastFinDtAdv_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // End-of-day handling of the typed forecast finish time is delegated. Any error is
                // swallowed and the key is left unhandled so the editor still processes it.
                SetFinishTimeToEndOfDay_OnKeyUp(sender, e);
            }
            catch
            {
                e.Handled = false;
            }
        }
        /// <summary>
        /// Gets the type of the progress.
        /// </summary>
        private void getProgressType()
        {
            try
            {
                // Timing trace: the start time is appended to TaskLoadTime.txt in the startup
                // folder. Write errors are ignored so tracing never stops the load.
                File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails \r\nEVENT : getProgressType \r\nOBJECT NAME : " + this.Text + "  \r\nStart Time : " + System.DateTime.Now + "\r\n");
            }
            catch { }
            int iError = 0;
            DataSet dsProgType = new DataSet();
            int iPTy = 0;
            string[] sSql = new string[1];
            // Query errors are swallowed so the end time below is still written.
            try
            {
                // Only a saved task (id above zero) is queried; otherwise iProgressType keeps
                // whatever value it had.
                if (iTask_ID > 0)
                {
                    sSql[0] = "*,SELECT PROGRESS_VALUE_TYPE FROM WBS_DETAILS WHERE TASK_ID =" + iTask_ID;
                    iError = oTools.GetData(oTools.Native, sSql, ref dsProgType, ref sErr);
                    // iProgressType changes only when a row comes back and PROGRESS_VALUE_TYPE
                    // parses as an integer; a null or non-numeric value leaves it as it was.
                    if (dsProgType != null && dsProgType.Tables.Count > 0 && dsProgType.Tables[0].Rows.Count > 0 && int.TryParse(dsProgType.Tables[0].Rows[0]["PROGRESS_VALUE_TYPE"].ToString(), out iPTy))
                    {
                        iProgressType = iPTy;
                    }

                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Writes the closing timestamp that pairs with the start entry written above.
                File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + System.DateTime.Now + "\r\n");
            }
            catch { }
        }
        /// <summary>
        /// Handles the NodeCellStyle event of the Rule Set Tree List.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs.</param>
        private void xtlRuleSet_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            try
            {

            }
            catch { }
        }
        /// <summary>
        /// Custom Date Edit control leaving event handler
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">EventArgs.</param>
        private void rpiCustDate_Leave(object sender, EventArgs e)
        {
            DataTable dtFields = new DataTable();
            try
            {
                // PostEditor pushes the date being edited into the grid's data source before any
                // values are read.
                grdTaskProperties.MainView.PostEditor();
                oDsFields.AcceptChanges();
                // These steps build a one-row table: ToTable supplies the columns, Rows.Clear
                // drops the rows, and ImportRow copies in only the focused row.
                dtFields = ((DataView)grdTaskProperties.FocusedView.DataSource).ToTable();
                dtFields.AcceptChanges();
                dtFields.Rows.Clear();
                dtFields.ImportRow((grdTaskProperties.FocusedView as ColumnView).GetDataRow((grdTaskProperties.FocusedView as ColumnView).FocusedRowHandle));
                if (dtFields == null) return;
                if (dtFields.Rows.Count > 0)
                {
                    // The work is done only when the focused field is a characteristic whose
                    // FIELD_NAME starts with "CHAR_".
                    if (dtFields.Rows[0]["FIELD_NAME"].ToString().StartsWith("CHAR_"))
                    {
                        DataRow[] drCharacter = null; int iError = -1; int iDataType = 0;
                        // Every characteristic row in oDsFields is reformatted, not just the
                        // focused one.
                        DataRow[] dr = oDsFields.Tables[0].Select("CHAR_ID > 0");
                        if (dr != null && dr.Length > 0)
                        {
                            for (int iRow = 0; iRow < dr.Length; iRow++)
                            {
                                // iDataType holds the row's CHAR_ID. It is used to find the
                                // characteristic in oDsCharacters, whose DATA_TYPE is then read
                                // into iError.
                                iDataType = oTools.ConvertToInt(dr[iRow]["CHAR_ID"].ToString());
                                drCharacter = oDsCharacters.Tables[0].Select("CHAR_ID = '" + iDataType.ToString() + "'");
                                iError = oTools.ConvertToInt(drCharacter[0]["DATA_TYPE"].ToString());
                                // Only characteristics whose DATA_TYPE is 3 are treated as dates
                                // here.
                                if (iError == 3)
                                {
                                    DateTime dtCustDate = new DateTime();
                                    // Empty values are skipped. Values that do not parse as dates
                                    // stay as they are, and any error for one row is swallowed so
                                    // the other rows are still processed.
                                    if (dr[iRow]["VALUE"].ToString() != string.Empty)
                                    {
                                        try
                                        {
                                            if (DateTime.TryParse(dr[iRow]["VALUE"].ToString(), out dtCustDate))
                                            {
                                                // VALUE gets the user's local display format.
                                                // KEY_FIELD gets a fixed "yyyy/MM/dd HH:mm" string
                                                // in en-US culture, so the key does not depend on
                                                // local settings.
                                                dr[iRow]["VALUE"] = dtCustDate.ToString(oTools.sLocalDateTimeFormat);
                                                dr[iRow]["KEY_FIELD"] = dtCustDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }

                                }

                            }
                        }
                    }
                }
                // The reformatted values are committed, and the task details grid is refreshed so
                // it shows them.
                oDsFields.AcceptChanges();
                gvTaskDetails.PostEditor();
                gvTaskDetails.RefreshData();
            }
            catch (Exception ex)
            {
                // Any failure is only shown to the user; nothing is logged here.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Converts the editor's text to a DateTime in the current culture. A stored custom time
        /// can then replace the parsed value.
        /// </summary>
        private void rpiCustDate_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime odttime;
                odttime = default(DateTime);
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out odttime))
                {
                    e.Value = Convert.ToDateTime(e.Value.ToString(), DateTimeFormatInfo.CurrentInfo);
                }
                // The stored odttimeCustomDate replaces the parsed value only when its hour and
                // its minute are both non-zero. For example, 10:15 is used, but 10:00 or 0:30 is
                // not.
                if (odttimeCustomDate.Hour != 0 && odttimeCustomDate.Minute != 0)
                    e.Value = odttimeCustomDate;
            }
            catch { }
            finally
            {
                // The field is reset in finally, so a stored time applies to one parse only.
                odttimeCustomDate = default(DateTime);
            }
        }
        private void xtlRuleSet_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            DataRow oDrWC = null;
            DataRow[] oDrSele = null;
               
            try
            {
                // Runs only for the Actual Finish Date column, only when progress type is Manual,
                // and only while bAskRuleSetPrompt is still true.
                if (e.Column == tlcActualFinishDate && iProgressType == (int)NucleusEnumerators.Task.TaskProgress.Manual && bAskRuleSetPrompt)
                {
                    if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                    {
                        if (xtlRuleSet.Nodes.Count == 0) return;
                        if (xtlRuleSet == null || xtlRuleSet.Selection == null || xtlRuleSet.Selection.Count == 0) return;
                        // The selected node's Id is used as a row index into a new table built
                        // from the tree's DataView, so the row read here is a copy and is used
                        // only for its SL_NO.
                        oDrWC = (xtlRuleSet.Selection[0].TreeList.DataSource as DataView).ToTable().Rows[xtlRuleSet.Selection[0].Id];
                        // oDtTimeActRuleDate must hold a real date; DateTime.MinValue means
                        // nothing has been set, and the step is skipped.
                        if (oDtTimeActRuleDate != DateTime.MinValue && oDrWC != null)
                        {
                            // If any rule has a parent id other than -1, -2 or 0, earlier rules
                            // are not filled in at all.
                            oDrSele = oDsRules.Tables[0].Select("PARENT_RULE_ID <> -1 AND PARENT_RULE_ID <> -2 AND PARENT_RULE_ID <> 0");
                            if (oDrSele != null && oDrSele.Length > 0)
                            {
                                return;
                            }
                            oDrSele = null;
                            // Selects earlier rules that have no actual finish date yet. For
                            // example, editing SL_NO 4 picks rows with SL_NO 1 to 3 whose
                            // ACT_FINISH_DATE is null.
                            oDrSele = oDsRules.Tables[0].Select("SL_NO > 0 AND SL_NO <" + oDrWC["SL_NO"] + " AND ACT_FINISH_DATE is null");
                            if (oDrSele != null && oDrSele.Length > 0)
                            {
                                // Answering No clears bAskRuleSetPrompt, so later edits skip this
                                // whole step while the flag stays false.
                                if (MessageBox.Show(MsgManager.GetMessage("M_9534"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    bAskRuleSetPrompt = false;
                                    return;
                                }
                                for (int iDr = 0; iDr < oDrSele.Length; iDr++)
                                {
                                    // Answering Yes writes the same actual date straight into each
                                    // of those earlier rows in oDsRules.
                                    oDrSele[iDr]["ACT_FINISH_DATE"] = oDtTimeActRuleDate;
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
                    oTools.ErrorLog(ex.ToString(), ex.Message, MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

            }
           
        }
        /// <summary>
        /// Export_Rules
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DevExpress.XtraNavBar.NavBarLinkEventArgs</param>
        private void nbiExportRules_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string[] sQuery = new string[1];
            string sErr = string.Empty;
            DataSet dsExtract= new DataSet();
            try
            {
                // Reads only the manual rules (RULE_TYPE 1) of the current task, ordered by SL_NO.
                // The column aliases match the columns the import handler requires, so an exported
                // sheet can be read back in.
                sQuery[0] = string.Format(@"*,
                    SELECT	SL_NO, RULE_DESCRIPTION AS RULE_NAME, COMPLETION_PERCENTAGE AS PERCENTAGE, 
                            CAST(PLAN_FINISH_DATE AS DATE) AS PLAN_FINISH_DATE, FORECAST_FINISH_DATE, ACT_FINISH_DATE
                    FROM	WBS_TASK_RULES
                    WHERE	TASK_ID = {0}
		                    AND RULE_TYPE = 1
                    ORDER	BY SL_NO", iTask_ID.ToString());
                // Any GetData result other than 1 counts as a failure, and sErr becomes the
                // message shown to the user.
                if (oTools.GetData(oTools.Native, sQuery, ref dsExtract, ref sErr) != 1)
                {
                    throw new Exception(sErr);
                }
                else
                {
                    Utilities.Excel_Interface oExcel = new Utilities.Excel_Interface();
                    DataTable oDt = dsExtract.Tables[0];
                    // The table is renamed before it is handed to the Excel writer.
                    oDt.TableName = "Manual Rules";
                    oExcel.WriteToExcel(oDt, ref sErr);
                }
            }
            catch (Exception oException)
            {
                MessageBox.Show(oException.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    // Only the message text is logged here, not the full exception with its stack
                    // trace.
                    oTools.ErrorLog(oException.Message.ToString(), oException.Message.ToString(), "nbiExportRules_LinkClicked", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Import Rules
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DevExpress.XtraNavBar.NavBarLinkEventArgs</param>
        private void nbiImportManualRules_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string[] sQuery = new string[1];
            string sErr = string.Empty;
            string sColumnSelected = string.Empty;
            DataSet dsExtract = new DataSet();
            DataSet dsTemp = new DataSet();
            int iRowsSelected;
            int iRuleMax = 0;


            try
            {
                // Older revisions cannot be changed; the user is told why and the import stops.
                if (bIsCalledForOldRevision)
                {

                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Without full edit permission the import stops. The message names the first
                // missing right; when both flags are true, it stops with no message.
                if (this.Det_Edit_Perm != Details_Edit_Permission.Full_Permission)
                {

                    if (!b_CanEditTask)
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (!b_CanEditWbs)
                        MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }
                OpenFileDialog oOpenFileDialog = new OpenFileDialog();
                // The filter lists files that match *.xls*, which covers both .xls and .xlsx.
                oOpenFileDialog.Filter = "Excel Files(*.xlsx*)|*.xls*";
                if (oOpenFileDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                sColumnSelected = oOpenFileDialog.FileName;
                // A file that cannot be written to (open elsewhere or read-only) stops the import
                // before anything is read.
                if (!oTools.CanWrite(sColumnSelected, ref sErr))
                    throw new Exception("The selected file is opened outside wrench or READ-ONLY. Close the file and try again.");

                Utilities.Excel_Interface oExcel = new Utilities.Excel_Interface();
                // ReadExcel fills dsExtract, and only its first table is used. An empty sheet ends
                // the import with no message.
                iRowsSelected = oExcel.ReadExcel(ref dsExtract, sColumnSelected, ref sErr);
                if (dsExtract != null && dsExtract.Tables.Count > 0 && dsExtract.Tables[0].Rows.Count > 0)
                {
                    // All six exported columns must be present; any missing one fails with the
                    // same template message.
                    if (!dsExtract.Tables[0].Columns.Contains("SL_NO"))
                        throw new Exception("Please select a valid template." );

                    if (!dsExtract.Tables[0].Columns.Contains("RULE_NAME"))
                        throw new Exception("Please select a valid template.");

                    if (!dsExtract.Tables[0].Columns.Contains("PERCENTAGE"))
                        throw new Exception("Please select a valid template.");

                    if (!dsExtract.Tables[0].Columns.Contains("PLAN_FINISH_DATE"))
                        throw new Exception("Please select a valid template.");

                    if (!dsExtract.Tables[0].Columns.Contains("FORECAST_FINISH_DATE"))
                        throw new Exception("Please select a valid template.");

                    if (!dsExtract.Tables[0].Columns.Contains("ACT_FINISH_DATE"))
                        throw new Exception("Please select a valid template.");

                    // A single percentage below 0 or above 100, such as 150 or -5, rejects the
                    // whole file before any rule is changed.
                    DataRow[] drCkecck = dsExtract.Tables[0].Select("PERCENTAGE < 0 OR PERCENTAGE > 100");
                    if(drCkecck.Length > 0)
                    {
                        throw new Exception("Invalid percentage specified for some of the rules.\nPercentage should be in between 0 and 100.\nPlease correct the data and try again.");
                    }
                    // When no rules are loaded, oDsRules is filled from the rule query so the
                    // table has every column the import writes. A result of zero or less ends the
                    // import silently.
                    if (oDsRules == null || oDsRules.Tables.Count == 0)
                    {
                        oDsRules = new DataSet();
                        sQuery[0] = "*,SELECT  TASK_ID,WTR.SL_NO, ORDER_RULE.RULE_SET_ID, WTR.STAGE_NAME,  WTR.LCS_CODE,WTR.ACT_FINISH_DATE, WTR.APP_STAT_CODE,WTR.RULE_DESCRIPTION ,  " +
                                        "WTR.FORECAST_FINISH_DATE,  WTR.EARLY_FINISH_DATE,  WTR.LATE_FINISH_DATE,  WTR.COMPLETION_PERCENTAGE , WTR.PLAN_FINISH_DATE,  WTR.TASK_REV_NO," +
                                        "WTR.RULE_ID,'O' AS ROW_STATUS,  WTR.WF_TEAM_ID,  WTR.USER_REV_NO_VALUE,WTR.INTR_STAT_CODE  ,WTR.RULE_TYPE,WFT.WF_TEAM_NAME , " +
                                        "CASE WHEN RULE_TYPE  =0 THEN 'Project Rules' else 'Manual Rules' end as MANUAL_PLAN_STAGE_STR  FROM WBS_TASK_RULES WTR" +
                                        "  LEFT JOIN WF_TEAM_MST WFT ON WFT.WF_TEAM_ID=WTR.WF_TEAM_ID  INNER JOIN " +
                                        "ORDER_RULE ORDER_RULE ON ORDER_RULE.RULE_ID = WTR.RULE_ID WHERE WTR.TASK_ID=-111";

                        iRowsSelected = oTools.GetData(oTools.Native, sQuery, ref oDsRules, ref sErr);
                        if (iRowsSelected <= 0)
                            return;
                    }
                    // EDIT_STATUS is added if missing; every rule the import touches gets 1 in it.
                    if (!oDsRules.Tables[0].Columns.Contains("EDIT_STATUS"))
                        oDsRules.Tables[0].Columns.Add("EDIT_STATUS", typeof(int));
                    oDsRules.AcceptChanges();


                    if (oDsRules.Tables[0].Rows.Count > 0)
                    {
                        // iRuleMax becomes the highest SL_NO among manual rules not marked
                        // deleted. If there are none, Compute returns DBNull, TryParse fails and
                        // iRuleMax stays 0.
                        int.TryParse(oDsRules.Tables[0].Compute("MAX(SL_NO)", " RULE_TYPE <> 0 and ROW_STATUS <> 'D'").ToString(), out iRuleMax);
                    }
                    int iRowCount = dsExtract.Tables[0].Rows.Count;
                    string sRuleName = string.Empty;
                    DataRow drD; DateTime dtPlan, dtFore, dtAct, dtEarly, dtLate;
                    decimal decPer;
                    decPer = default(decimal);
                    DataRow drE;
                    for (int iRow = 0; iRow < iRowCount; iRow++)
                    {
                        drE = dsExtract.Tables[0].Rows[iRow];
                        sRuleName = drE["RULE_NAME"].ToString();
                        // Sheet rows with a blank rule name are skipped.
                        if (sRuleName.Trim() == string.Empty)
                            continue;
                        // A sheet row matches an existing manual rule, not marked deleted, by its
                        // exact description; apostrophes are doubled for the filter syntax, and
                        // only the first match is updated.
                        DataRow[] drwRules = oDsRules.Tables[0].Select("RULE_TYPE <> 0 and ROW_STATUS <> 'D' AND RULE_DESCRIPTION = '" + sRuleName.Replace("'", "''") + "'");
                        if (drwRules.Length > 0)
                        {
                            drD = drwRules[0];
                            drD["EDIT_STATUS"] = 1;
                            // An existing rule is marked 'U'. Each date is overwritten only when
                            // its cell parses, so a blank cell keeps the stored date.
                            drD["ROW_STATUS"] = "U";

                            if (DateTime.TryParse(drE["PLAN_FINISH_DATE"].ToString(), out dtPlan))
                            {
                                drD["PLAN_FINISH_DATE"] = dtPlan;
                            }
                            if (DateTime.TryParse(drE["FORECAST_FINISH_DATE"].ToString(), out dtFore))
                            {
                                drD["FORECAST_FINISH_DATE"] = dtFore;
                            }
                            if (DateTime.TryParse(drE["ACT_FINISH_DATE"].ToString(), out dtAct))
                            {
                                drD["ACT_FINISH_DATE"] = dtAct;
                            }
                            // A blank percentage sets 0. Text that is not a number makes
                            // Convert.ToDecimal throw, which ends the import, but rows already
                            // processed stay changed.
                            if (drE["PERCENTAGE"].ToString() != string.Empty)
                            {
                                decPer = Convert.ToDecimal(drE["PERCENTAGE"].ToString());
                            }
                            else
                            {
                                decPer = 0;
                            }
                            drD["COMPLETION_PERCENTAGE"] = decPer;
                        }
                        else
                        {
                            // No match was found, so a new manual rule row marked 'A' is created.
                            drD = oDsRules.Tables[0].NewRow();
                            // iRuleMax is increased here and again for RULE_ID. With iRuleMax 4
                            // the new row gets SL_NO 5 and RULE_ID 6, and the next new row starts
                            // at SL_NO 7.
                            drD["SL_NO"] = ++iRuleMax;
                            drD["TASK_ID"] = iTask_ID;
                            drD["EDIT_STATUS"] = 1;
                            drD["TASK_REV_NO"] = iTaskRevNo;
                            drD["ROW_STATUS"] = "A";
                            drD["RULE_SET_ID"] = System.DBNull.Value;
                            drD["RULE_ID"] = ++iRuleMax;
                            drD["WF_TEAM_ID"] = 0;
                            drD["RULE_TYPE"] = 1;
                            drD["MANUAL_PLAN_STAGE_STR"] = "Manual Rules";
                            drD["RULE_DESCRIPTION"] = drE["RULE_NAME"].ToString();
                            // For a new rule, a cell that does not parse gives DBNull rather than
                            // a default date.
                            if (DateTime.TryParse(drE["PLAN_FINISH_DATE"].ToString(), out dtPlan))
                            {
                                drD["PLAN_FINISH_DATE"] = dtPlan;
                            }
                            else
                            {
                                drD["PLAN_FINISH_DATE"] = System.DBNull.Value;
                            }
                            if (DateTime.TryParse(drE["FORECAST_FINISH_DATE"].ToString(), out dtFore))
                            {
                                drD["FORECAST_FINISH_DATE"] = dtFore;
                            }
                            else
                            {
                                drD["FORECAST_FINISH_DATE"] = System.DBNull.Value;
                            }
                            if (DateTime.TryParse(drE["ACT_FINISH_DATE"].ToString(), out dtAct))
                            {
                                drD["ACT_FINISH_DATE"] = dtAct;
                            }
                            else
                            {
                                drD["ACT_FINISH_DATE"] = System.DBNull.Value;
                            }
                            // Early and late finish dates are optional sheet columns, and they are
                            // read only for new rules.
                            if (dsExtract.Tables[0].Columns.Contains("EARLY_FINISH_DATE"))
                            {
                                if (DateTime.TryParse(drE["EARLY_FINISH_DATE"].ToString(), out dtEarly))
                                {
                                    drD["EARLY_FINISH_DATE"] = dtEarly;
                                }
                                else
                                {
                                    drD["EARLY_FINISH_DATE"] = System.DBNull.Value;
                                }
                            }
                            if (dsExtract.Tables[0].Columns.Contains("LATE_FINISH_DATE"))
                            {
                                if (DateTime.TryParse(drE["LATE_FINISH_DATE"].ToString(), out dtLate))
                                {
                                    drD["LATE_FINISH_DATE"] = dtLate;
                                }
                                else
                                {
                                    drD["LATE_FINISH_DATE"] = System.DBNull.Value;
                                }
                            }
                            if (drE["PERCENTAGE"].ToString() != string.Empty)
                            {
                                decPer = Convert.ToDecimal(drE["PERCENTAGE"].ToString());
                            }
                            else
                            {
                                decPer = 0;
                            }
                            drD["COMPLETION_PERCENTAGE"] = decPer;
                            oDsRules.Tables[0].Rows.Add(drD);
                        }
                        // Changes are accepted after each row, so pending work is tracked only by
                        // the ROW_STATUS and EDIT_STATUS values, not by DataRow.RowState.
                        oDsRules.AcceptChanges();
                    }
                    // The view hides rows marked 'D' and sorts by rule set (descending) and then
                    // serial number, and it is then bound to the tree again.
                    oDsRules.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                    oDsRules.Tables[0].DefaultView.Sort = "RULE_SET_ID DESC,SL_NO ASC";
                    xtlRuleSet.DataSource = oDsRules.Tables[0].DefaultView;
                    xtlRuleSet.RefreshDataSource();
                    ((Control)xtlRuleSet).Refresh();
                    xtlRuleSet.BestFitColumns();
                    MessageBox.Show("Manual rules successfully imported", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception oException)
            {
                MessageBox.Show(oException.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(oException.Message.ToString(), oException.Message.ToString(), "nbiImportManualRules_LinkClicked", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Handles the ValidatingEditor event of the xtlRuleSet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs"/> instance containing the event data.</param>
        private void xtlRuleSet_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {

        }
        /// <summary>
        /// Handles the ValueChanged event of the rpNewQuantity control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rpNewQuantity_ValueChanged(object sender, EventArgs e)
        {
            // Only raises the flag that the new quantity was changed.
            bUpdateQuantity = true;
        }
        /// <summary>
        /// Validates the new quantity.
        /// </summary>
        private void rpNewQuantity_Validating()
        {
        }
        /// <summary>
        /// Handles the Click event of the cmnuSendMail control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmnuSendMail_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DataSet dsGridRows = new DataSet();
            Utilities.DocumentTools oTools_Document = new Utilities.DocumentTools(ref oTools);
            GridView oSelectedgrid = null;
            DataRow[] oNewRow = null;
            DataTable dtSelectedItems = new DataTable();
            try
            {
                // The selected tab decides the source grid. On any other tab dtSelectedItems stays
                // the empty table created above and is still passed to SendDocMail.
                if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                {
                    oSelectedgrid = gdcDoc.FocusedView as GridView;
                    // Collects the selected rows, plus the rows under selected groups, keyed by
                    // OBJECT_ID.
                    oTools_Document.GetGridsSelectedObjectsAndGroupedObjects(oSelectedgrid, "OBJECT_ID", ref dsGridRows, "");
                    if (dsGridRows == null || dsGridRows.Tables.Count == 0 || dsGridRows.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show("Please select at least one object.", oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // A single selected object whose OBJECT_TYPE is not 0 rejects the whole
                    // selection.
                    if (dsGridRows.Tables[0].Select("OBJECT_TYPE<>0").Length > 0)
                    {
                        MessageBox.Show("Selected object(s) is not a document.", oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    oNewRow = dsGridRows.Tables[0].Select("OBJECT_TYPE=0");
                    if (oNewRow.Length == 0)
                    {
                        MessageBox.Show("Please select at least one object.", oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    dtSelectedItems = oNewRow.CopyToDataTable();
                    // Any existing IDOC_ID column is dropped first, because renaming OBJECT_ID to
                    // a column name already in the table would throw.
                    if (dtSelectedItems.Columns.Contains("IDOC_ID")) dtSelectedItems.Columns.Remove("IDOC_ID");
                    dtSelectedItems.Columns["OBJECT_ID"].Caption = "IDOC_ID";
                    dtSelectedItems.Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                }
                else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                {
                    oSelectedgrid = gdcCorrespondence.FocusedView as GridView;
                    // Correspondence rows are keyed by CORR_ID instead.
                    oTools_Document.GetGridsSelectedObjectsAndGroupedObjects(oSelectedgrid, "CORR_ID", ref dsGridRows, "");
                    if (dsGridRows == null || dsGridRows.Tables.Count == 0 || dsGridRows.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show("Please select at least one object.", oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // A single selected row whose DOC_TYPE is not 2 rejects the whole selection as
                    // not a correspondence.
                    if (dsGridRows.Tables[0].Select("DOC_TYPE<>2").Length > 0)
                    {
                        MessageBox.Show("Selected object(s) is not a correspondence.", oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    oNewRow = dsGridRows.Tables[0].Select("DOC_TYPE=2");
                    if (oNewRow.Length == 0)
                    {
                        MessageBox.Show("Please select at least one object.", oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    dtSelectedItems = oNewRow.CopyToDataTable();
                }
                Document.DocumentTools documentTools = new Document.DocumentTools(ref oTools);
                int iReturn = documentTools.SendDocMail(dtSelectedItems, ref sErr);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message.ToString(), oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    // Errors from this handler are logged under the name
                    // nbiImportManualRules_LinkClicked.
                    oTools.ErrorLog(Ex.Message.ToString(), Ex.Message.ToString(), "nbiImportManualRules_LinkClicked", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Releases the documnt.
        /// </summary>
        private void ReleaseDocumnt()
        {
            string sErr = string.Empty;
            DataTable dtSelectedRows = new DataTable();
            DataSet dsReleaseSelection = new DataSet();
            string SRowCount = string.Empty;
            try
            {
                // An empty grid or a grid with no selection raises M_17311, which the catch block
                // shows to the user.
                if (gvMainDoc.RowCount == 0)
                {
                    throw new Exception(MsgManager.GetMessage("M_17311"));
                }
                if (gvMainDoc.SelectedRowsCount == 0)
                {
                    throw new Exception(MsgManager.GetMessage("M_17311"));
                }
                dtSelectedRows = ((DataView)gvMainDoc.DataSource).ToTable();
                dtSelectedRows.Rows.Clear();
                dsReleaseSelection.Merge(dtSelectedRows);
                int[] iRowHandles = gvMainDoc.GetSelectedRows();
                // A negative first handle, such as a selected group row, stops the release
                // silently.
                if (iRowHandles[0] < 0) return;
                int iRowHandle = 0;
                bool IsCorrespondence = true;
                for (int index = 0; index < iRowHandles.Length; index++)
                {
                    int DocumentType = -1;
                    // The IDOC_ID of each selected row is added to a comma-separated list, for
                    // example "12,15,20".
                    int.TryParse(gvMainDoc.GetRowCellValue(iRowHandles[index], "IDOC_ID").ToString(), out iRowHandle);
                    // A single selected row whose OBJECT_TYPE is not 0 clears IsCorrespondence.
                    int.TryParse(gvMainDoc.GetRowCellValue(iRowHandles[index], "OBJECT_TYPE").ToString(), out DocumentType);                    if (DocumentType != 0) IsCorrespondence = false;
                    if (SRowCount == string.Empty)
                        SRowCount = iRowHandle.ToString();
                    else
                        SRowCount = SRowCount + "," + iRowHandle.ToString();
                }
                // If that flag was cleared, message M_9349 is shown and no document is released.
                if (IsCorrespondence == false)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_9349"), oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                // A result below 1 raises sErr as an error, unless sErr is empty, in which case
                // nothing is shown. On success, any text left in sErr is shown as information.
                if (oDocumentTools.ReleaseDocuments(SRowCount, ref sErr, false) < 1)
                {
                    if (sErr != string.Empty)
                        throw new Exception(sErr);
                }
                else
                {
                    if (sErr != string.Empty)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Handles the Click event of the xtcTaskProperties control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void xtcTaskProperties_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Handles the Click event of the lblMsg control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lblMsg_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles the MouseDown event of the afWFPreview control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void afWFPreview_MouseDown(object sender, MouseEventArgs e)
        {

        }
        /// <summary>
        /// Handles the Click event of the cmnuRelease control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmnuRelease_Click(object sender, EventArgs e)
        {
            try
            {
                // Anything that escapes ReleaseDocumnt is swallowed here, so the menu click never
                // fails.
                ReleaseDocumnt();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Handles the Click event of the cmnuAttachmentsMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmnuAttachmentsMain_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Handles the Click event of the tsmAddReferencedDocumentNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tsmAddReferencedDocumentNew_Click(object sender, EventArgs e)
        {
            // Both add-reference menu items share AddReferenceAndRefresh and differ only in the
            // ReferenceAddType they pass.
            AddReferenceAndRefresh(Document.DocumentTools.ReferenceAddType.NewReference, "");
        }
        /// <summary>
        /// Handles the Click event of the tsmAddReferencedDocumentExisting control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tsmAddReferencedDocumentExisting_Click(object sender, EventArgs e)
        {
            AddReferenceAndRefresh(Document.DocumentTools.ReferenceAddType.ExistingReference, "");
        }
        /// <summary>
        /// Handles the Click event of the cmnuReferencedDocument control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmnuReferencedDocument_Click(object sender, EventArgs e)
        {
            try
            {
                // Referenced document details open only when the attachment check passes for View
                // access. The document list is then shown again.
                if (IsAttachementValid(CSecurity.SecurityAccess.View, OperationMode.View))
                {
                    DocumentDetailsReferencedDocument(Shared.Enumerators.WorkBreakdown.ObjectType.wiReferenced);
                    Display_Documents();
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; errors are not handled in this method.
                throw;
            }
        }
    }
}
