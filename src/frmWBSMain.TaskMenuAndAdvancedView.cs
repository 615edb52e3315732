/*
 * Handles the main WBS form's task-menu actions and its switches into the advanced views. Most
 * actions first copy the selected task rows into a fresh DataSet. The rows come from the tree list
 * when iActiveView is 0 and from the grid's focused view when it is 1. The DataSet then goes to
 * WBSTools to add related items or to revise tasks, and the tree's expand state is saved and
 * restored around the revise refresh. A genealogy edit-permission check gathers task ids for the
 * security service and, when tasks are denied, shows them in a detail grid through
 * ShowErrorDetails. Other handlers build the export column schema, toggle the window buttons on
 * resize, run schedule-only after a view check, and set the view flags before the advanced normal
 * and grouped displays are built.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WBSDiagram;
using System.Web;
using System.Collections.Generic;
using System.Threading.Tasks;
using EPCBL;
using Shared;
using WBSBLRpt;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        #region - Function for checking the genealogy permission of the tasks -
        /// <summary>
        /// Returns 1 to let the caller go on and -1 to stop it. Distinct GENO_KEY values are
        /// gathered from the rows, limited to one creator when sConstCreatBy is not blank. The user
        /// confirms when any row is flagged, and then an EDIT security check runs on the TASK_ID of
        /// every row in the table. A user prompt, a denied task or any exception makes the result
        /// -1.
        /// </summary>
        private int CheckTaskGenRightofEditConstrain(System.Data.DataTable oDtTask, Shared.Enumerators.LevelSecurity.TaskRights eTRight, string sConstCreatBy)
        {
            string sGenealogys = string.Empty, sGenealogy = string.Empty;
            string sginTasks = string.Empty;
            System.Data.DataSet oDsSecurity = new System.Data.DataSet();
            bool bValue = false;
            System.Data.DataSet ods = null;
            try
            {
                // A null or empty table has nothing to check, so the caller is allowed to proceed.
                if (oDtTask == null || oDtTask.Rows.Count < 1) { return (1); }
                //Genealogy
                foreach (DataRow theDataRow in oDtTask.Rows)
                {
                    // A blank or whitespace creator lets every row count. Otherwise only rows
                    // whose CONSTRAINT_CREATED_BY equals the trimmed creator add their id and
                    // genealogy key.
                    if (sConstCreatBy.Trim() != "")
                    {
                        // DBNull creators never match, so such rows are skipped even when they
                        // would otherwise qualify.
                        if (theDataRow["CONSTRAINT_CREATED_BY"] != System.DBNull.Value && theDataRow["CONSTRAINT_CREATED_BY"].ToString() == sConstCreatBy.Trim())
                        {
                            if (sginTasks != "") sginTasks += ",";
                            sginTasks += theDataRow["TASK_ID"].ToString();
                            // Each key is wrapped in # marks so IndexOf matches a whole key only.
                            // For example, key 12 is not mistaken for "#112#". Keys 5, 5, 12 build
                            // "#5#,#12#" with the duplicate dropped.
                            if (sGenealogys.IndexOf("#" + theDataRow["GENO_KEY"].ToString() + "#") == -1)
                            {
                                if (sGenealogys != "") sGenealogys += ",";
                                sGenealogys = sGenealogys + "#" + theDataRow["GENO_KEY"].ToString() + "#";
                            }
                        }
                    }
                    else
                    {
                        if (sginTasks != "") sginTasks += ",";
                        sginTasks += theDataRow["TASK_ID"].ToString();
                        if (sGenealogys.IndexOf("#" + theDataRow["GENO_KEY"].ToString() + "#") == -1)
                        {
                            if (sGenealogys != "") sGenealogys += ",";
                            sGenealogys = sGenealogys + "#" + theDataRow["GENO_KEY"].ToString() + "#";
                        }
                    }
                    // Any single row with a nonzero value sets the flag, and the prompt is shown
                    // once after the loop. A blank or non-numeric value makes Convert.ToInt32
                    // throw, which the catch turns into -1.
                    if (theDataRow["CANT_VIEW_ALL_CHILD"].ToString() != null && Convert.ToInt32(theDataRow["CANT_VIEW_ALL_CHILD"].ToString()) != 0)
                    {
                        bValue = true;
                    }
                }
                if (bValue)
                {
                    // Answering No stops the whole operation before any security call is made.
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_4913") + WMsg.MsgManager.GetMessage("M_17233"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return -1;
                }

                // Removing the marks leaves a comma-joined key list, so "#5#,#12#" becomes "5,12".
                // An empty list means no row passed the creator filter, and the method then
                // returns 1 without a security check.
                sGenealogys = sGenealogys.Replace("#", "");
                if (sGenealogys == "") { return (1); }

                WBSTools oWBSTools = new WBSTools(ref oTools);
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                bool Rights = false;
                DataSet oDsRegFilter = new DataSet();
                // The security filter table holds one OBJECT_ID row per task in oDtTask, including
                // rows the creator filter skipped.
                oDsRegFilter.Tables.Add("TASKS");
                oDsRegFilter.Tables[0].Columns.Add("OBJECT_ID");
                foreach (DataRow InDr in oDtTask.Rows)
                {
                    DataRow OutDr = oDsRegFilter.Tables[0].NewRow();
                    OutDr["OBJECT_ID"] = InDr["TASK_ID"];
                    oDsRegFilter.Tables[0].Rows.Add(OutDr);
                }
                oDsRegFilter.AcceptChanges();


                // The filter DataSet is passed by ref. After the call, the code reads
                // OBJECT_PERMISSION from it, but only when that column is present.
                Rights = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.TASK, ref oDsRegFilter, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.EDIT);

                if (!Rights)
                {
                    // If the check fails but no OBJECT_PERMISSION column or no row equal to 0
                    // comes back, control falls through and the method still returns 1.
                    if (oDsRegFilter != null && oDsRegFilter.Tables.Count > 0 && oDsRegFilter.Tables[0].Rows.Count > 0 && oDsRegFilter.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                    {
                        System.Data.DataRow[] dRows = oDsRegFilter.Tables[0].Select("OBJECT_PERMISSION=0");
                        if (dRows.Length > 0)
                        {
                            ods = new System.Data.DataSet();
                            // Merging the denied rows copies them, with their table schema, into a
                            // new DataSet for the detail grid, which keeps only the columns it
                            // needs.
                            ods.Merge(dRows);
                            ShowErrorDetails(ods, "You do not have the Edit permission on the selected task(s) genealogy. Please contact your Administrator.");
                            return -1;
                        }
                    }
                }


                return 1;
            }
            catch (Exception ex)
            {
                // Any failure, including a bad CANT_VIEW_ALL_CHILD value, is shown to the user and
                // treated as a stop.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
        }

        #endregion

        #region Function - GetWBSExportColumnsDetails

        /// <summary>
        /// Replaces the caller's table through ref with a new schema-only table of typed, captioned
        /// columns. The schedule columns come first, then the document columns, and then three date
        /// columns for each project stage. Because the new table is assigned before any column is
        /// added, the caller keeps a partly built table if an exception is caught later.
        /// </summary>
        public void GetWBSExportColumnsDetails(ref DataTable oDtData, DataSet oDsMasters)
        {
            try
            {
                oDtData = new DataTable();
                #region Task Schedule Tab

                oDtData.Columns.Add("TASK_SL_NO", typeof(string)).Caption = "Task Serial Number:*";
                oDtData.Columns.Add("TASK_CODE", typeof(string)).Caption = "Task Code";
                oDtData.Columns.Add("TASK_NAME", typeof(string)).Caption = "Task Name";
                oDtData.Columns.Add("TASK_REVNO", typeof(int)).Caption = "Task Revision Number";
                oDtData.Columns.Add("SCH_START_DATE", typeof(DateTime)).Caption = "Forecasted  Start";
                oDtData.Columns.Add("FORECAST_FINISH_DATE", typeof(DateTime)).Caption = "Forecasted Finish";
                oDtData.Columns.Add("PLAN_START_DATE", typeof(DateTime)).Caption = "Planned Start";
                oDtData.Columns.Add("PLAN_FINISH_DATE", typeof(DateTime)).Caption = "Planned Finish";
                oDtData.Columns.Add("PERCENT_COMPLETED", typeof(string)).Caption = "Percentage Completed";
                oDtData.Columns.Add("WORK_PERCENT", typeof(string)).Caption = "Work Completed";
                oDtData.Columns.Add("GENEALOGY_STRING", typeof(string)).Caption = "Task Genealogy *";
                oDtData.Columns.Add("DOC_GENEALOGY_STRING", typeof(string)).Caption = "Document Genealogy";
                oDtData.Columns.Add("PART_GENEALOGY_STRING", typeof(string)).Caption = "Part Genealogy";
                oDtData.Columns.Add("DOC_NO", typeof(string)).Caption = "Document Number";
                oDtData.Columns.Add("SHEET_NO", typeof(string)).Caption = "Sheet Number";
                oDtData.Columns.Add("VENDOR_DOC_NO", typeof(string)).Caption = "Vendor Document Number";
                oDtData.Columns.Add("CLIENT_DOC_NO", typeof(string)).Caption = "Client Document Number";
                oDtData.Columns.Add("GROUP_CODE", typeof(string)).Caption = "System Code";
                oDtData.Columns.Add("GROUP_DESC", typeof(string)).Caption = "System Description";
                oDtData.Columns.Add("AREA_CODE", typeof(string)).Caption = "Area Code";
                oDtData.Columns.Add("AREA_DESCRIPTION", typeof(string)).Caption = "Area Description";
                oDtData.Columns.Add("ORIGIN_NAME", typeof(string)).Caption = "Origin Name";
                oDtData.Columns.Add("ACT_START_DATE", typeof(DateTime)).Caption = "Actual Start";
                oDtData.Columns.Add("ACT_FINISH_DATE", typeof(DateTime)).Caption = "Actual Finish";
                oDtData.Columns.Add("DOC_CREATED_ON", typeof(DateTime)).Caption = "Document Created On";
                oDtData.Columns.Add("CONTRIBUTION_TO_PROJECT", typeof(string)).Caption = "Progress Contribution to Project";
                oDtData.Columns.Add("INTR_START_DATE", typeof(DateTime)).Caption = "Internal Start";
                oDtData.Columns.Add("INTR_FINISH_DATE", typeof(DateTime)).Caption = "Internal Finish";
                oDtData.Columns.Add("PRIORITY", typeof(string)).Caption = "Task Priority";
                oDtData.Columns.Add("IS_MILESTONE", typeof(string)).Caption = "Milestone Task";
                oDtData.Columns.Add("REMARKS", typeof(string)).Caption = "Task Remarks";
                oDtData.Columns.Add("APR_REQ_CODE", typeof(string)).Caption = "Approval Requirement Code";
                oDtData.Columns.Add("TASK_ID", typeof(string)).Caption = "Task Identifier";
                oDtData.Columns.Add("WBS_ID", typeof(string)).Caption = "WBS Identifier";
                oDtData.Columns.Add("STATUS", typeof(string)).Caption = "Task Status";
                oDtData.Columns.Add("TASK_LEVEL", typeof(string)).Caption = "Task Level Number";
                oDtData.Columns.Add("PARENT_ID", typeof(string)).Caption = "Parent Task Identifier";
                oDtData.Columns.Add("PR_TASK", typeof(string)).Caption = "Predecessors";
                oDtData.Columns.Add("SUC_TASK", typeof(string)).Caption = "Successors";
                oDtData.Columns.Add("RES_NAME", typeof(string)).Caption = "Resource Names";
                oDtData.Columns.Add("SLNO", typeof(string)).Caption = "Sl No";
                oDtData.Columns.Add("CONSTRAINT_FINISH", typeof(DateTime)).Caption = "Constraint Finish";
                oDtData.Columns.Add("CONSTRAINT_START", typeof(DateTime)).Caption = "Constraint Start";
                oDtData.Columns.Add("BASELINE_DURATION", typeof(string)).Caption = "Baseline Duration";
                oDtData.Columns.Add("GENO_KEY", typeof(string)).Caption = "Genealogy Identifier";
                oDtData.Columns.Add("CANT_VIEW_ALL_CHILD", typeof(string)).Caption = "Can View";
                oDtData.Columns.Add("CUST_WEIGHTAGE", typeof(string)).Caption = "Customer Weightage Factor";
                oDtData.Columns.Add("WF_TEAM_NAME", typeof(string)).Caption = "Workflow Team Name";
                oDtData.Columns.Add("TASK_RES", typeof(string)).Caption = "Privileged Task Resources";
                oDtData.Columns.Add("ORIGIN_TYPE", typeof(string)).Caption = "Origin Type";
                oDtData.Columns.Add("IS_LATEST", typeof(int)).Caption = "Is Latest";
                oDtData.Columns.Add("CREATED_BY", typeof(string)).Caption = "Created By";
                oDtData.Columns.Add("CREATED_ON", typeof(DateTime)).Caption = "Created On";
                oDtData.Columns.Add("SCHEDULED_BY", typeof(string)).Caption = "Scheduled By";
                oDtData.Columns.Add("SCHEDULED_ON", typeof(DateTime)).Caption = "Scheduled On";
                oDtData.Columns.Add("ISSUED_BY", typeof(string)).Caption = "Issued By";
                oDtData.Columns.Add("ISSUED_ON", typeof(DateTime)).Caption = "Issued On";
                oDtData.Columns.Add("COMPLETED_BY", typeof(string)).Caption = "Completed By";
                oDtData.Columns.Add("COMPLETED_ON", typeof(DateTime)).Caption = "Completed On";
                oDtData.Columns.Add("PART_NO", typeof(string)).Caption = "Part Number";
                oDtData.Columns.Add("IS_DOCUMENTTASK", typeof(int)).Caption = "Document Task";
                oDtData.Columns.Add("APR_STAT_CODE", typeof(string)).Caption = "Approval Status Code";
                oDtData.Columns.Add("RECV_BACK_DATE", typeof(DateTime)).Caption = "Received Back Date";
                oDtData.Columns.Add("WORKSPACE_USER", typeof(string)).Caption = "Workspace User";
                #endregion
                #region Documents Tab
                oDtData.Columns.Add("DOCUMENT_GENEALOGY", typeof(string)).Caption = "Document Genealogy:*";
                oDtData.Columns.Add("DOCUMENT_NO", typeof(string)).Caption = "Document Number:*";
                oDtData.Columns.Add("DOC_DESC", typeof(string)).Caption = "Document Description";
                oDtData.Columns.Add("P_DOC_REV_NO", typeof(string)).Caption = "Document Revision Number";
                // CLIENT_DOC_NO and VENDOR_DOC_NO were already added in the schedule section, so
                // these checks skip them. Adding the same column name twice would throw a
                // DuplicateNameException.
                if (!oDtData.Columns.Contains("CLIENT_DOC_NO"))
                    oDtData.Columns.Add("CLIENT_DOC_NO", typeof(string)).Caption = "Client Document Number";
                if (!oDtData.Columns.Contains("VENDOR_DOC_NO"))
                    oDtData.Columns.Add("VENDOR_DOC_NO", typeof(string)).Caption = "Vendor Document Number";
                oDtData.Columns.Add("DOC_SHEET_NO", typeof(string)).Caption = "Sheet Number";
                oDtData.Columns.Add("DOC_SHEET_SIZE_DESC", typeof(string)).Caption = "Sheet Size";
                oDtData.Columns.Add("NO_OF_SHEETS", typeof(string)).Caption = "Number of sheets";
                oDtData.Columns.Add("DOC_FILE_PATH", typeof(string)).Caption = "File Path:*";
                oDtData.Columns.Add("SPEC_FILE_PATH", typeof(string)).Caption = "Specter File Path";
                oDtData.Columns.Add("LINK_TYPE", typeof(string)).Caption = "Link Type";
                // The named-table indexer returns null for a missing table, so projects without
                // stage data get no stage columns. A null oDsMasters throws and ends in the outer
                // catch.
                if (oDsMasters.Tables["oDtPrStages"] != null && oDsMasters.Tables["oDtPrStages"].Rows.Count > 0)
                {
                    // Each stage row yields three DateTime columns named after its DESCRIPTION.
                    // For example, "Design" gives "Design(Planned)", "Design(Forecasted)" and
                    // "Design(Actual)".
                    foreach (DataRow oDr in oDsMasters.Tables["oDtPrStages"].Rows)
                    {
                        // If a description repeats, the first Add throws a duplicate-name error
                        // and that stage's three columns are skipped. The loop then moves on to
                        // the next stage.
                        try
                        {
                            oDtData.Columns.Add(oDr["DESCRIPTION"].ToString() + "(Planned)", typeof(DateTime)).Caption = oDr["DESCRIPTION"].ToString() + "(Planned)";
                            oDtData.Columns.Add(oDr["DESCRIPTION"].ToString() + "(Forecasted)", typeof(DateTime)).Caption = oDr["DESCRIPTION"].ToString() + "(Forecasted)";
                            oDtData.Columns.Add(oDr["DESCRIPTION"].ToString() + "(Actual)", typeof(DateTime)).Caption = oDr["DESCRIPTION"].ToString() + "(Actual)";
                        }
                        catch { }
                    }
                }
                #endregion
                oDtData.AcceptChanges();
            }
            catch (Exception ex)
            {
                // The error is only displayed, and the caller receives whatever columns were added
                // before the failure.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region Function - AddRelatedItem
        /// <summary>
        /// Copies the selected tasks into a DataSet with the source view's schema. The method then
        /// reads the first row's IS_SUMMARY flag and the order number and description from the
        /// HEADER row. All of this is passed to WBSTools.AddRelatedItem, and any failure is
        /// displayed and logged.
        /// </summary>
        private void AddRelatedItem()
        {
            WBSTools oWBSTools = null;
            string sErrMsg = string.Empty;
            int iTmpTask = -1;
            int iSummaryTask = -1;
            string sOrderNo = string.Empty;
            string sOrdrDes = string.Empty;
            try
            {
                System.Data.DataSet oDsRegTasks = new System.Data.DataSet();
                if (iActiveView == 0)
                {
                    // An empty tree or empty selection raises a message exception, which the catch
                    // below shows to the user.
                    if (xtlTasks.Nodes.Count < 1 || xtlTasks.Selection.Count < 1) { throw new Exception("Select a task for carrying out this operation."); }
                    // Clone copies only the schema of the bound view's table, so ImportRow can add
                    // the selected rows with matching columns.
                    oDsRegTasks.Tables.Add(((System.Data.DataView)xtlTasks.DataSource).ToTable().Clone());
                    oDsRegTasks.AcceptChanges();
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode xtlNode in xtlTasks.Selection)
                    {
                        // The node Id is used as a row index into a table that ToTable
                        // materializes again for each selected node. This relies on node ids
                        // matching row positions in the bound view.
                        oDsRegTasks.Tables[0].ImportRow(((System.Data.DataView)xtlNode.TreeList.DataSource).ToTable().Rows[xtlNode.Id]);
                    }
                }
                else if (iActiveView == 1)
                {
                    // With iActiveView 1 the selection comes from the grid's focused view. Any
                    // other view value leaves the DataSet with no table.
                    int[] iRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                    if (iRows == null || iRows.Length == 0) { throw new Exception("Select a task for carrying out this operation."); }
                    oDsRegTasks.Tables.Add(((System.Data.DataView)grdTasks.DataSource).ToTable().Clone());
                    oDsRegTasks.AcceptChanges();
                    for (int i = 0; i < iRows.Length; i++)
                        oDsRegTasks.Tables[0].ImportRow((grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(iRows[i]));
                }
                oDsRegTasks.AcceptChanges();

                // The guard covers the case where no table or no rows were gathered, leaving
                // iSummaryTask at -1. A non-numeric value also makes TryParse set it to 0.
                if (oDsRegTasks != null && oDsRegTasks.Tables.Count > 0 && oDsRegTasks.Tables[0].Rows.Count > 0)
                    Int32.TryParse(oDsRegTasks.Tables[0].Rows[0]["IS_SUMMARY"].ToString(), out iSummaryTask);

                // The HEADER table must have a row 0. If it is missing, the indexer throws and the
                // catch reports the error.
                if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString() != "")
                    sOrderNo = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();
                if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString() != "")
                    sOrdrDes = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString();

                if (oWBSTools == null) oWBSTools = new WBSTools(ref oTools);
                iTmpTask = oWBSTools.AddRelatedItem(oDsRegTasks, iOrderId, sOrderNo, sOrdrDes, ref sErrMsg);
            }
            catch (Exception ex)
            {
                // Validation messages thrown above come through here too, so they are both shown
                // and written to the error log.
                sErrMsg = ex.Message.ToString();
                if (sErrMsg.Length > 0)
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "AddRelatedItem", this.Name, "Workbreakdown");
                }
                catch { }
            }
            finally
            {
            }
        }
        #endregion Function - AddRelatedItem

        #region Function - Show ErrorDetails

        /// <summary>
        /// Asks whether to see details, with No as the default button, using the given text plus
        /// message M_69. On Yes, the first table is cut down to TASK_ID, TASK_NAME, SEC_MESSAGE and
        /// SLNO, the remaining captions are made readable, and the table is shown modally in
        /// frmHelpGrid keyed on TASK_ID. The DataSet passed in is changed in place.
        /// </summary>
        private void ShowErrorDetails(System.Data.DataSet oDsGenkeys, string sMessage)
        {
            string sTempMsg = string.Empty;
            string[] s = new string[1];
            try
            {
                DialogResult oResult = MessageBox.Show(oTools.GetMessage(sMessage + WMsg.MsgManager.GetMessage("M_69"), 2100204, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);


                if (oResult == DialogResult.Yes)
                {
                    if (oDsGenkeys != null && oDsGenkeys.Tables.Count > 0)
                    {

                        // Rows from the security check identify tasks by OBJECT_ID. Renaming that
                        // column lets the help grid key them by TASK_ID, which is also one of the
                        // names kept below.
                        if (oDsGenkeys.Tables[0].Columns.Contains("OBJECT_ID")) oDsGenkeys.Tables[0].Columns["OBJECT_ID"].ColumnName = "TASK_ID";

                        // After each removal the later columns shift down one place, so i is
                        // stepped back. Without this, the column that moves into slot i would be
                        // skipped.
                        for (int i = 0; i < oDsGenkeys.Tables[0].Columns.Count; i++)
                        {
                            if (oDsGenkeys.Tables[0].Columns[i].ColumnName != "TASK_ID" && oDsGenkeys.Tables[0].Columns[i].ColumnName != "TASK_NAME"
                                && oDsGenkeys.Tables[0].Columns[i].ColumnName != "SEC_MESSAGE" && oDsGenkeys.Tables[0].Columns[i].ColumnName != "SLNO")
                            {
                                if (oDsGenkeys.Tables[0].Columns.Contains(oDsGenkeys.Tables[0].Columns[i].ColumnName))
                                {
                                    oDsGenkeys.Tables[0].Columns.Remove(oDsGenkeys.Tables[0].Columns[i].ToString());
                                    i--;
                                }
                            }
                        }

                        // A column's caption defaults to its name unless one was set, so the raw
                        // column names are compared here and replaced with display text.
                        foreach (DataColumn dc in oDsGenkeys.Tables[0].Columns)
                        {
                            if (dc.Caption == "TASK_NAME") dc.Caption = "Task Name";
                            else if (dc.Caption == "GENEALOGY_STRING") dc.Caption = "Task Genealogy";
                            else if (dc.Caption == "SEC_MESSAGE") dc.Caption = "Error Description";
                        }

                        sMessage = "Please see the 'Error Description' column of the following tasks for more information.";

                        Utilities.frmHelpGrid oHelpGrid = new Utilities.frmHelpGrid(sMessage, oDsGenkeys, "TASK_ID");
                        oHelpGrid.ShowDialog(this);
                    }
                    // Returns after the grid is shown, or after a Yes with no table. Choosing No
                    // simply leaves the method.
                    return;

                }//if oResult = Yes
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion Function - Show ErrorDetails

        #region Function - Revise Task Directly
        /// <summary>
        /// Revises the selected tasks through WBSTools.ReviseTask, then reloads or retraces the
        /// task list while keeping the tree's expand state. After a result of 1, it confirms and,
        /// when chkTaskInfo is checked, shows the tabs of the first selected task. With no
        /// selection, it returns without any message.
        /// </summary>
        private void ReviseTaskDirectly()
        {
            string sErrMsg = string.Empty;
            string sTaskIds = string.Empty;
            int iTmpRevStatus = -1;
            int iRetVal = -1;
            Nucleus_GateWay.cUtilities oUtilities = null;
            System.Data.DataSet oDsTask = null;
            System.Data.DataRow oDr = null;
            System.Data.DataSet oDsRslt = null;
            System.Data.DataSet oDsRegTasks = null;
            WBSTools oWBSTools = null;
            Shared.NucleusEnumerators.ReturnCode_Nucleus rCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.ERROR;
            try
            {
                #region Reassigning Header and Body
                if (iActiveView == 0)
                {
                    if (xtlTasks.Nodes.Count < 1 || xtlTasks.Selection.Count < 1)
                    {
                        return;
                    }
                }
                else if (iActiveView == 1)
                {
                    int[] iRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                    // The grid path assumes GetSelectedRows returns an array. A null value would
                    // throw here and be shown by the catch.
                    if (iRows.Length == 0)
                    {
                        return;
                    }
                }
                #endregion Reassigning Header and Body
                oDsRegTasks = new System.Data.DataSet();
                // The copy uses the schema of oDsTasks TASKS rather than the bound view's table.
                // ImportRow then fills only the columns whose names match.
                oDsRegTasks.Tables.Add(oDsTasks.Tables["TASKS"].Clone());
                oDsRegTasks.AcceptChanges();
                if (iActiveView == 0)
                {
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oTLN in xtlTasks.Selection)
                    {
                        oDsRegTasks.Tables[0].ImportRow(((System.Data.DataView)oTLN.TreeList.DataSource).ToTable().Rows[oTLN.Id]);
                    }
                }
                else if (iActiveView == 1)
                {
                    int[] iRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                    for (int i = 0; i < iRows.Length; i++)
                        oDsRegTasks.Tables[0].ImportRow((grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(iRows[i]));
                }

                //Remember which nodes are expanded
                SaveTreeGridState();
                
                if (oWBSTools == null) oWBSTools = new WBSTools(ref oTools);
                iRetVal = oWBSTools.ReviseTask(oDsRegTasks, ref sErrMsg, ref rCode);
                // A failure that carries no message does not throw. The method goes on to the
                // refresh logic with whatever return code it got.
                if (iRetVal < 1 && sErrMsg.Length > 0) { throw new Exception(sErrMsg); }

                // On SUCCESS the data is reloaded through ExecuteFunction("Refresh"), with
                // bRefresh cleared first. For any other code, only TraceTreeList(false) runs
                // before the state is restored.
                if (rCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    bRefresh = false;
                    ExecuteFunction("Refresh");
                    LoadTreeGridState();
                }
                else
                {
                    TraceTreeList(false);
                    LoadTreeGridState();
                }

                if (iRetVal == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3936"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    System.Data.DataRow dr = null;
                    // The wait cursor set here is reset in the finally block, which also runs
                    // after the early returns below.
                    Cursor.Current = Cursors.WaitCursor;
                    if (chkTaskInfo.Checked)
                    {
                        if (iActiveView == 1)
                        {
                            int[] iSelRow = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                            if (iSelRow == null || iSelRow.Length == 0) return;
                            // The grid path checks the focused view's selection but reads the row
                            // from gvTasks. It uses that view's first selected row.
                            dr = gvTasks.GetDataRow(gvTasks.GetSelectedRows()[0]);
                        }
                        else
                        {
                            DevExpress.XtraTreeList.Nodes.TreeListNode ogdDataNode = xtlTasks.Selection[0];
                            if (ogdDataNode == null) return;
                            // The tree path again maps the node Id to a row index in the
                            // materialized view table.
                            dr = ((System.Data.DataView)ogdDataNode.TreeList.DataSource).ToTable().Rows[ogdDataNode.Id];
                        }

                        ShowTaskTabsinWbs(dr);
                    }
                }
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // oTools.Msg() runs on every exit, including after an exception has been
                // displayed.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oUtilities = null;
                oDsTask = null;
                oDr = null;
                oDsRslt = null;
                oDsRegTasks = null;
            }
        }
        #endregion Function - Revise Task

        #region Show Project Details : btnShowProject_Click
        /// <summary>
        /// Opens the project for the current order id, using the order number shown in txtOrderNo.
        /// </summary>
        private void btnShowProject_Click(object sender, EventArgs e)
        {
            oTools.Show_Project(iOrderId, txtOrderNo.Text);
        }
        #endregion Show Project Details : btnShowProject_Click

        #region Form Resize Event
        /// <summary>
        /// Shows the custom minimize, restore and close bar items only while the form is maximized.
        /// On the first resize after load, it also asks for the explorer to be shown.
        /// </summary>
        private void frmWBSMain_Resize(object sender, EventArgs e)
        {
            try
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    bbiMinimize.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    bbiRestore.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    bbiCloseWindow.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    bbiMinimize.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    bbiRestore.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    bbiCloseWindow.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }

                string sResult = string.Empty;
                try
                {
                    // The explorer is shown only while iLoadEventStatus is 1 and it is not yet
                    // loaded. Setting the status to 2 makes this happen at most once per load.
                    if (this.iLoadEventStatus == 1 && !oTools.bExplorerLoded)
                    {
                        oTools.oIShowObj.ShowExplorer(ref sResult);
                        this.iLoadEventStatus = 2;
                    }
                }
                catch (Exception) { }
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }
        #endregion Form Resize Event

        #region Schedule Only

        /// <summary>
        /// Saves the focused task first, then checks VIEW access on the WBS. It then runs
        /// ValidateAndSchedule with the schedule-only flag raised.
        /// </summary>
        private void tsmScheduleOnly_Click(object sender, EventArgs e)
        {
            Nucleus_GateWay.cSecurity oSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus iRetVal = Shared.NucleusEnumerators.ReturnCode_Nucleus.ERROR;
            string strErrMsg = string.Empty;
            Shared.NucleusEnumerators.SecurityAccess giAccessType = 0;
            try
            {
                if (!ValidateAndSaveFocusedTask(sender)) { return; }
                iRetVal = oSecurity.CheckSecurity(this.iWBS_ID, Shared.NucleusEnumerators.Nucleus_Objects.WORKBREAKDOWNSTRUCTURE,
                    Shared.NucleusEnumerators.WorkbreakdownStructure.Security.VIEW, oTools.LoginName, ref giAccessType, ref strErrMsg);
                // Only a SUCCESS code paired with a non-empty message is treated as a denial.
                // Other return codes let scheduling proceed.
                if (iRetVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS && strErrMsg.Length > 0)
                {
                    MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The flag tells ValidateAndSchedule to run in schedule-only mode. It is cleared
                // in finally so that later scheduling calls never inherit it, even after an
                // exception.
                bForScheduldeOnly = true;
                ValidateAndSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkbreakDown"); }
                catch { }
            }
            finally
            {
                this.bForScheduldeOnly = false;
            }
        }
        #endregion Schedule Only

        #region Code to Add Related Item

        /// <summary>
        /// Runs the validated add-related-item flow, then shows and logs any exception. A failure
        /// in the logger itself is ignored.
        /// </summary>
        private void tsmAddRelatedItem_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndAddRelatedItem();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkbreakDown"); }
                catch { }
            }
        }

        #endregion

        #region Code to Revise Task

        /// <summary>
        /// Runs the validated revise flow with the same display-and-log handling as the
        /// related-item menu.
        /// </summary>
        private void tsmReviseTask_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndReviseTask();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkbreakDown"); }
                catch { }
            }
        }
        #endregion Code to Revise Task

        #region ShowExistingProject
        /// <summary>
        /// Returns 1 after focusing the first open form whose Text exactly equals sFormText, and -1
        /// when none matches. If an exception occurs while scanning the forms, the current value is
        /// returned.
        /// </summary>
        private int ShowExistingProject(string sFormText)
        {
            int iOpenForm = -1;

            try
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Text == sFormText)
                    {
                        form.Focus();
                        iOpenForm = 1;
                        break;
                    }
                }
                return iOpenForm;
            }
            catch { return iOpenForm; }
        }

        #endregion ShowExistingProject

        #region Advanced Normal View
        /// <summary>
        /// Switches to the tree-based advanced normal view. Both task controls are disabled while
        /// DisplayAdvancedNormalView rebuilds it, the third gallery item is checked, and
        /// gcCurrentStageUser is hidden but still offered in the column customization form.
        /// </summary>
        private void AdvancedNormalView()
        {
            try
            {
                xtlTasks.Enabled = false;
                grdTasks.Enabled = false;
                this.iActiveView = 0;
                this.iViewFileId = -1;
                this.iAdvancedView = 1;
                DisplayAdvancedNormalView();
                xtlTasks.Enabled = true;
                grdTasks.Enabled = true;
                gddView.Gallery.Groups[0].Items[2].Checked = true;
                this.gcCurrentStageUser.OptionsColumn.ShowInCustomizationForm = true;
                this.gcCurrentStageUser.Visible = false;
            }
            catch (Exception ex)
            {
                // Re-enabling in the catch keeps the task controls usable when the view build
                // fails.
                xtlTasks.Enabled = true;
                grdTasks.Enabled = true;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // This block runs even if the first one failed. It sets iViewFileId to 0, which is the
            // value left after the -1 used while building. When IntegratePart is 0, it also
            // adjusts the tree columns and refills the filter columns, and any error here is
            // ignored.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.iActiveView = 0;
                this.iViewFileId = 0;
                if (oTools.IntegratePart == 0)
                {
                    DisableTreelistcolumns();
                    FillFilterColumns();
                }
            }
            catch { }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion Advanced Normal View

        #region Selected Index Changed - tsmCBStatus
        /// <summary>
        /// Copies the status combo's index into tsmFindText as text. Indexes 0 through 4 map to the
        /// same digit, so index 3 gives "3". Any other index, including -1 when nothing is
        /// selected, gives "0".
        /// </summary>
        private void tsmCBStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                switch (tsmCBStatus.SelectedIndex)
                {
                    case 0:
                        tsmFindText.Text = "0";
                        break;
                    case 1:
                        tsmFindText.Text = "1";
                        break;
                    case 2:
                        tsmFindText.Text = "2";
                        break;
                    case 3:
                        tsmFindText.Text = "3";
                        break;
                    case 4:
                        tsmFindText.Text = "4";
                        break;
                    default:
                        tsmFindText.Text = "0";
                        break;
                }
            }
            catch (Exception) { }
        }
        #endregion Selected Index Changed - tsmCBStatus

        #region Advanced Group View
        /// <summary>
        /// Switches to the grid-based advanced grouped view (iActiveView 1, iViewType 4) and builds
        /// it while both task controls are disabled. The gallery item is checked only when a fourth
        /// item exists with the "Advanced Grouped" caption. Unlike the normal view, filter columns
        /// are refilled whatever IntegratePart is.
        /// </summary>
        private void AdvancedGroupView()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                xtlTasks.Enabled = false;
                grdTasks.Enabled = false;
                this.iActiveView = 1;
                this.iViewType = 4;
                this.iViewFileId = -1;
                this.iAdvancedView = 1;
                // iAdvancedGroupedView stays 1 only while this method runs, because the finally
                // block resets it to 0 on every exit.
                this.iAdvancedGroupedView = 1;
                DisplayAdvancedGroupedView();
                if (gddView.Gallery.Groups[0].Items.Count > 3)
                    if (gddView.Gallery.Groups[0].Items[3].Caption == "Advanced Grouped")
                        gddView.Gallery.Groups[0].Items[3].Checked = true;
                if (oTools.IntegratePart == 0)
                {
                    DisableTreelistcolumns();
                }
                xtlTasks.Enabled = true;
                grdTasks.Enabled = true;
                FillFilterColumns();
            }

            catch (Exception ex)
            {
                // As in the normal view, the controls are re-enabled after a failure so the form
                // stays usable.
                xtlTasks.Enabled = true;
                grdTasks.Enabled = true;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                iAdvancedGroupedView = 0;
            }
        }
        #endregion
    }
}
