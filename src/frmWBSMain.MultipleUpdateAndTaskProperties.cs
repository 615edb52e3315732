/*
 * Validates a selection of several tasks for a bulk update, and opens the task details editor
 * either as a modal dialog or embedded in the main form's split panel. ValidateMultipleUpdate
 * collects the selected rows from the tree list or the grid and runs an edit security check on
 * them. It then enforces the view and status rules and leaves oDTTasksForMU holding only the tasks
 * that passed, with the matching rows flagged SELECTED in the copy oDsBulkTaskUpdate. The task
 * details methods find the task in oDsTasks or fetch it through oNucleus_WBS. They give
 * frmTaskDetails copies of oDsTasks plus a server snapshot of the task, and the modal variant
 * refreshes the WBS from the result. All three switch off WBS events and bEnableSelectionChange
 * while the editor is being set up, and switch them back on in a finally block.
 */
#region NameSpaces
using System;
using System.Data;
using System.Windows.Forms;


using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

using ShowExPane = System.Collections.Generic.KeyValuePair<Search.SearchExplorerUI.eDisplayMode, System.Collections.Generic.Dictionary<Search.SearchExplorerUI.eArea, string>>;
using DevExpress.XtraGrid.Views.Base;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using Utilities;
using Shared;
using DevExpress.XtraTab;

#endregion

namespace WorkBreakdown
{
    /// <summary>
    ///Interface added to expose some  properties and methods of the WBS to 
    ///calling Nucleus Application like Nucleus_Client.exe     
    /// </summary>
    /// 
    public partial class frmWBSMain : Form, IWBS
    {
        #region MultiUpdate
        #region private methods
        /// <summary>
        /// Validates the tasks selected for a multiple update against security and task status.
        /// with the help of different out parameters hand over back the information
        /// whether multiple tasks are selected, the common Task Status and Rev No,
        /// flag to say whether the set of tasks include document task or not
        /// </summary>
        /// <param name="bMultipleTaskSelected"></param>
        /// <param name="iTaskStatus"></param>
        /// <param name="iTaskRevNo"></param>
        /// <param name="bHasWF"></param>
        /// <param name="bOnlyNonDocumentTasks"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int ValidateMultipleUpdate(ref bool bMultipleTaskSelected, ref int iTaskStatus, ref int iTaskRevNo, 
                                           ref bool bHasWF,
                                           ref bool bOnlyNonDocumentTasks, ref string sErr)
        {
            #region Variables
            string strSummary = string.Empty;
            // strTaskStatus and strIs4Document collect one value per selected row by plain
            // concatenation, and the later checks search these joined strings for single digits.
            string strTaskStatus = string.Empty;
            string strErrResult = string.Empty;
            string strIs4Document = string.Empty;

            // A one-element key array, used to make TASK_ID the primary key of the selection table
            // before the security results are merged into it.
            DataColumn[] dtCol = new DataColumn[1];
            // Holds copies of the selected rows. It is the table sent to the security check, and
            // rows that report a security message are deleted from it afterwards.
            DataTable oDTWithSelectedTasks = new DataTable();
            //
            bool bSecurityCheckTaskRequired = false;
            // Becomes true as soon as any row's STATUS differs from the row before it, and is
            // never reset.
            bool bStatusDiffers = false;

            // Receives a merged copy of the selection so the security check works on its own
            // DataSet rather than on oDTWithSelectedTasks.
            DataSet oDtSecurityCheck = new DataSet();
            DataRow[] oDataRowToShow = null;
            DataTable oDTSecurityErrorResult = new DataTable();
            DataRow oDRSecurityErrorResult = null;

            // Reused for the task id of whichever row is being processed, in the selection, merge
            // and error loops alike.
            int iSelectedTask = -1;
            int iGenoKey = -1;
            int iStatus = -1;
            int iWorkTeam = -1;
            // Running counter that numbers the error rows from 1 in the SL_NO column.
            int iErrRows = 0;
            int iObjPerms = 0;
            // Created here; the null check further down builds a new instance only when this one
            // is missing.
            WSecurity.CSecurity CS = new WSecurity.CSecurity(ref oTools);
            #endregion Variables
            //
            try
            {
                #region Validate Selected Tasks
                oDTTasksForMU = new DataTable();

                //Make a clone of the structure of the DataTable which to be used as MultiUpdate Datasource
                //ONly the StructureView or the SummaryView can have different Tables in oDsTasks
                oDTTasksForMU = oDsTasks.Tables["TASKS"].Clone();
                //The purpose of adding the Updatable column to the DataTable is to deceide which rows are to be updated
                if (oDsTasks.Tables["TASKS"].Columns.Contains("UPDATABLE"))
                    oDsTasks.Tables["TASKS"].Columns.Remove("UPDATABLE");
                // Removing and re-adding the column resets UPDATABLE to null in every existing
                // row, which discards any marks left by an earlier call.
                oDsTasks.Tables["TASKS"].Columns.Add("UPDATABLE", typeof(int));

                //Track the tasks that are to be modified for different SecurityChecks
                if (oDsTasks.Tables["TASKS"].Columns.Contains("SELECTED"))
                    oDsTasks.Tables["TASKS"].Columns.Remove("SELECTED");
                // SELECTED is rebuilt the same way. Below it is set to 1 only in the rows of the
                // copied DataSet oDsBulkTaskUpdate.
                oDsTasks.Tables["TASKS"].Columns.Add("SELECTED", typeof(int));

                // The two views report selection differently: the tree list gives nodes whose
                // TASK_ID is looked up in TASKS, and the grid gives row handles that map straight
                // to DataRows.
                if (iActiveView == 0)
                {
                    //Make a structural copy of the DataTable to hold only selected tasks to be modified
                    oDTWithSelectedTasks = ((DataView)xtlTasks.DataSource).ToTable().Clone();

                    //Check which all rows are selected for MU
                    if (xtlTasks.Selection.Count > 0)
                    {
                        iSelectedTask = 0;

                        for (int i = 0; i < xtlTasks.Selection.Count; i++)
                        {
                            // Rows.Find needs TASKS to have a primary key. A TASK_ID that fails to
                            // parse leaves iSelectedTask at 0.
                            int.TryParse(xtlTasks.Selection[i]["TASK_ID"].ToString(), out iSelectedTask);
                            //Import the DataRow of the selected task which has to be updated
                            oDTWithSelectedTasks.ImportRow(oDsTasks.Tables["TASKS"].Rows.Find(iSelectedTask));
                        }
                    }
                }
                else if (iActiveView == 1)
                {
                    //Make a structural copy of the DataTable to hold only selected tasks to be modified
                    oDTWithSelectedTasks = ((DataView)grdTasks.DataSource).ToTable().Clone();

                    // GetSelectedRows returns row handles of the grid's focused view, and
                    // GetDataRow turns each handle into its underlying row.
                    int[] intValidRows = ((GridView)grdTasks.FocusedView).GetSelectedRows();

                    for (int i = 0; i < intValidRows.Length; i++)
                        oDTWithSelectedTasks.ImportRow(((GridView)grdTasks.FocusedView).GetDataRow(intValidRows[i]));                  
                }

                // Only selections of two or more rows go through the checks. An empty or single
                // selection jumps to the else branch and returns 1 without touching any of the ref
                // values.
                if (oDTWithSelectedTasks != null && oDTWithSelectedTasks.Rows.Count > 1)
                {
                    // Adds the message column that the security results are later read from.
                    if (!oDTWithSelectedTasks.Columns.Contains("ERROR"))
                    {
                        oDTWithSelectedTasks.Columns.Add("ERROR", typeof(string));
                        oDTWithSelectedTasks.AcceptChanges();
                    }

                    // The selection is handed to the security check with OBJECT_ID and SEC_MESSAGE
                    // as column names. The names are restored to TASK_ID and ERROR once the check
                    // is done.
                    oDTWithSelectedTasks.Columns["TASK_ID"].ColumnName = "OBJECT_ID";
                    if(!oDTWithSelectedTasks.Columns.Contains("OBJECT_PERMISSION"))
                        oDTWithSelectedTasks.Columns.Add("OBJECT_PERMISSION", typeof(int));
                    
                    oDTWithSelectedTasks.Columns["ERROR"].ColumnName = "SEC_MESSAGE";

                    if (CS == null)
                        CS = new WSecurity.CSecurity(ref oTools);

                    // Merge copies the selection into a table inside oDtSecurityCheck, so the
                    // renames made further down on that table are separate from the renames on
                    // oDTWithSelectedTasks.
                    oDtSecurityCheck.Merge(oDTWithSelectedTasks);
                    // Runs the edit-access check for Task objects under the current login name.
                    // The per-row messages are read back from SEC_MESSAGE, which is renamed to
                    // ERROR below.
                    bSecurityCheckTaskRequired = CS.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Task, ref oDtSecurityCheck, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Edit);

                    oDtSecurityCheck.Tables[0].Columns["OBJECT_ID"].ColumnName = "TASK_ID";
                    oDtSecurityCheck.Tables[0].Columns["SEC_MESSAGE"].ColumnName = "ERROR";

                    oDTWithSelectedTasks.Columns["SEC_MESSAGE"].ColumnName = "ERROR";
                    oDTWithSelectedTasks.Columns["OBJECT_ID"].ColumnName = "TASK_ID";

                    // Columns the check may have added are dropped here. DataTable.Merge adds
                    // missing columns by default, so without this step the merge below would widen
                    // the selection table.
                    if (oDtSecurityCheck.Tables[0].Columns.Contains("USER_IN_ACTIVE"))
                        oDtSecurityCheck.Tables[0].Columns.Remove("USER_IN_ACTIVE");

                    if (oDtSecurityCheck.Tables[0].Columns.Contains("SECURE_GENO"))
                        oDtSecurityCheck.Tables[0].Columns.Remove("SECURE_GENO");

                    if (oDtSecurityCheck.Tables[0].Columns.Contains("IS_WF_RES"))
                        oDtSecurityCheck.Tables[0].Columns.Remove("IS_WF_RES");

                    if (oDtSecurityCheck.Tables[0].Columns.Contains("WF_RUN_ID"))
                        oDtSecurityCheck.Tables[0].Columns.Remove("WF_RUN_ID");

                    if (oDtSecurityCheck.Tables[0].Columns.Contains("ENABLE_FILE_EDIT"))
                        oDtSecurityCheck.Tables[0].Columns.Remove("ENABLE_FILE_EDIT");

                    if (oDtSecurityCheck.Tables[0].Columns.Contains("OBJECT_RIGHTS"))
                        oDtSecurityCheck.Tables[0].Columns.Remove("OBJECT_RIGHTS");

                    // The key is cleared on the check table. The merge below matches rows on the
                    // selection table's own TASK_ID key.
                    oDtSecurityCheck.Tables[0].PrimaryKey = null;                   
                    oDtSecurityCheck.AcceptChanges();

                    dtCol[0] = oDTWithSelectedTasks.Columns["TASK_ID"];
                    oDTWithSelectedTasks.PrimaryKey = dtCol;
                    oDTWithSelectedTasks.AcceptChanges();
                    // Because TASK_ID is the key, Merge updates the matching selected rows in
                    // place with the ERROR and OBJECT_PERMISSION values from the check, instead of
                    // appending duplicate rows.
                    oDTWithSelectedTasks.Merge(oDtSecurityCheck.Tables[0]);            
                    oDTWithSelectedTasks.AcceptChanges();          

                    oDtSecurityCheck = null;

                    if (oDsBulkTaskUpdate == null)
                        oDsBulkTaskUpdate = new DataSet();
                    // The copy is taken after UPDATABLE and SELECTED were added, so its TASKS
                    // table has both marker columns.
                    oDsBulkTaskUpdate = oDsTasks.Copy();                   

                    foreach (DataRow dr in oDTWithSelectedTasks.Rows)
                    {
                        #region Iterate thru task collection that are selected
                        // A row with an empty TASK_ID, GENO_KEY, TASK_REVNO or STATUS makes
                        // Convert.ToInt32 throw, and the method then ends in the catch block
                        // returning -1.
                        iSelectedTask = Convert.ToInt32(dr["TASK_ID"].ToString());
                        iGenoKey = Convert.ToInt32(dr["GENO_KEY"].ToString());
                        //
                        int.TryParse(dr["WF_TEAM_ID"].ToString(), out iWorkTeam);

                        // Overwritten on every row, so the caller receives the revision of the
                        // last row iterated.
                        iTaskRevNo = Convert.ToInt32(dr["TASK_REVNO"].ToString());

                        // For example, three tasks of status 2 make strTaskStatus "222", and
                        // document flags 0, 1, 0 make strIs4Document "010".
                        strSummary += dr["IS_SUMMARY"].ToString();
                        strTaskStatus += dr["STATUS"].ToString();
                        strIs4Document += dr["IS_DOCUMENTTASK"].ToString();

                        //tasks selected must all be of the same state
                        if (iStatus != -1 && iStatus != Convert.ToInt32(dr["STATUS"].ToString()))
                            bStatusDiffers = true;
                        iStatus = Convert.ToInt32(dr["STATUS"].ToString());

                        oDataRowToShow = null; //clear the earlier one before assigning the new
                        // The id is put into the filter as a bare number. Select on the copy
                        // returns its rows, so SELECTED is marked there and not in oDsTasks.
                        oDataRowToShow = oDsBulkTaskUpdate.Tables["TASKS"].Select("TASK_ID=" + iSelectedTask);

                        if (oDataRowToShow != null && oDataRowToShow.Length > 0)
                        {
                            #region adding selected row for updation hold in _UpdateTasks
                            // ImportRow copies the row's values into oDTTasksForMU. SELECTED is
                            // set afterwards, on the copy's row only, so the imported row does not
                            // carry it.
                            oDTTasksForMU.ImportRow(oDataRowToShow[0]);                          
                            oDataRowToShow[0]["SELECTED"] = 1;
                            #endregion
                        }
                        #endregion
                    }
                                        
                    // The checks run in this order: view, mixed status, then status digits. The
                    // first one that fails sets sErr and returns -1, so only one message is ever
                    // reported.
                    if (iApplythisViewID == 5 && iActiveView == 1) //simple view operational view
                    {

                        sErr = WMsg.MsgManager.GetMessage("M_5597");
                        return -1;
                    }

                    if (bStatusDiffers)
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_3341");
                        //Invalid selection - the tasks selected are of different states
                        return -1;
                    }

                    // Every row has the same status at this point, so the joined string repeats
                    // one value. The test asks whether that common status contains the digit 4,
                    // for example "44" for two tasks of status 4.
                    if (strTaskStatus.Contains("4"))
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_7022");
                        //Invalid Selection: You are not allowed to update Completed tasks						
                        return -1;
                    }
                    // The same digit test for status 3, with its own message.
                    if (strTaskStatus.Contains("3"))
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_7023");
                        return -1;
                    }

                    if (strTaskStatus.Contains("0") &&
                        strErrResult.Contains("0") && strErrResult.Contains("1"))
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_6929");
                        return -1;
                    }                        

                    // Set to true only when no row has a 1 in IS_DOCUMENTTASK. It is never set
                    // back to false here, so when document tasks are present it keeps whatever
                    // value the caller passed in.
                    if (!(strIs4Document.Contains("1")))
                    {
                        bOnlyNonDocumentTasks = true;
                    }

                    // Both ref results are assigned only after every selection check has passed.
                    bMultipleTaskSelected = true;
                    iTaskStatus = iStatus;
                }
                else
                {
                    return 1;
                }
                #endregion Validate Selected Tasks

                #region build error datatable
                // Schema of the table shown by the failure dialog: serial number, task name and
                // message.
                oDTSecurityErrorResult.Columns.Add("SL_NO", typeof(int));
                oDTSecurityErrorResult.Columns.Add("TASK_NAME");
                oDTSecurityErrorResult.Columns.Add("ERROR");
                int iRow = 0;

                // A while loop over indexes is used because Delete only marks a row as deleted.
                // The row stays in Rows until the AcceptChanges after the loop, so indexes stay
                // stable during the pass.
                while (iRow < oDTWithSelectedTasks.Rows.Count)
                {
                    //This ensures that ONLY those tasks are being sent for updation for which there is NO Security Issue.
                    if (oDTWithSelectedTasks.Rows[iRow]["ERROR"].ToString().Trim() != string.Empty)
                    {
                        //Added to Ignore task which has side window enable / disable for summary task.
                        if (oDTWithSelectedTasks.Columns.Contains("OBJECT_PERMISSION") && oDTWithSelectedTasks.Rows[iRow]["OBJECT_PERMISSION"].ToString().Length > 0)
                        {
                            // A permission value of 1 skips the row: it stays in both tables and
                            // is not reported. An unparsable value gives 0, and the row is
                            // reported.
                            int.TryParse(oDTWithSelectedTasks.Rows[iRow]["OBJECT_PERMISSION"].ToString(), out iObjPerms);
                            if (iObjPerms == 1)
                            {
                                iRow++;
                                continue;
                            }
                        }
                        oDRSecurityErrorResult = null;
                        oDRSecurityErrorResult = oDTSecurityErrorResult.NewRow();
                        // Pre-increment numbers the error rows 1, 2, 3 in the order they are
                        // found.
                        oDRSecurityErrorResult["SL_NO"] = ++iErrRows;
                        oDRSecurityErrorResult["TASK_NAME"] = oDTWithSelectedTasks.Rows[iRow]["TASK_NAME"].ToString();
                        // A leading semicolon is cut off the message, so ";abc" is shown as "abc".
                        if (oDTWithSelectedTasks.Rows[iRow]["ERROR"].ToString().StartsWith(";"))
                            oDRSecurityErrorResult["ERROR"] = oDTWithSelectedTasks.Rows[iRow]["ERROR"].ToString().Substring(1);
                        else
                            oDRSecurityErrorResult["ERROR"] = oDTWithSelectedTasks.Rows[iRow]["ERROR"].ToString();
                        iSelectedTask = Convert.ToInt32(oDTWithSelectedTasks.Rows[iRow]["TASK_ID"].ToString());
                        oDTSecurityErrorResult.Rows.Add(oDRSecurityErrorResult);
                        oDTSecurityErrorResult.AcceptChanges();
                        // The row is only marked as deleted. The loop moves on before reading it
                        // again, and the AcceptChanges after the loop removes it for good.
                        oDTWithSelectedTasks.Rows[iRow].Delete();                      

                        oDataRowToShow = null; //clear the earlier one before assigning the new
                        // The failed task is removed from oDTTasksForMU only when it also exists
                        // in TASKS of oDsTasks.
                        oDataRowToShow = oDsTasks.Tables["TASKS"].Select("TASK_ID=" + iSelectedTask);

                        if (oDataRowToShow != null && oDataRowToShow.Length > 0)
                        {
                            //check if the datarow which corresponds to an error has already been appended to the DataTable of tasks to be updataed or not
                            //if has been appended, then remove it
                            if (oDTTasksForMU.Select("TASK_ID=" + iSelectedTask).Length > 0)
                                oDTTasksForMU.Rows.Remove(oDTTasksForMU.Select("TASK_ID=" + iSelectedTask)[0]);                          
                        }
                    }
                    iRow++;
                } //end of the while loop

                oDTWithSelectedTasks.AcceptChanges();

                // Number of tasks still eligible for update once every failed task has been
                // removed.
                int iRowCntAfterDeleting = oDTTasksForMU.Rows.Count;
                if (oDTSecurityErrorResult.Rows.Count > 0)
                {
                    sErr = string.Empty;
                    // sErr is cleared because the dialog reports the failures itself. The third
                    // argument is true when no task is left to update, for example when both of
                    // two selected tasks failed.
                    frmTaskBulkUpdateFailure ofrmTaskBulkUpdateFailure = new frmTaskBulkUpdateFailure(ref oTools, oDTSecurityErrorResult, (iRowCntAfterDeleting == 0 ? true : false));
                    ofrmTaskBulkUpdateFailure.ShowDialog();
                    // An iCanUpdate of -1 aborts the update. Any other value falls through to
                    // return 1 with the reduced oDTTasksForMU.
                    if (ofrmTaskBulkUpdateFailure.iCanUpdate == -1)
                        return -1;
                }
                #endregion 

                // On success oDTTasksForMU holds only tasks that passed the checks, and
                // oDsBulkTaskUpdate marks the selected ones with SELECTED = 1.
                return 1; //success
            }
            catch (Exception)
            {
                // Any exception becomes -1 without sErr being set, so the caller sees a failure
                // with whatever message sErr already held.
                return -1;
            }
            finally
            {
                // Only locals are cleared here. The fields oDTTasksForMU and oDsBulkTaskUpdate
                // keep the results for the caller.
                oDTWithSelectedTasks = null;
                dtCol = null;
                CS = null;

                oDtSecurityCheck = null;
                oDataRowToShow = null;
                                
                oDTSecurityErrorResult = null;
                oDRSecurityErrorResult = null;
            }           
        }//end of the ValidateMultipleUpdate
        #endregion private methods

        #region private events
        /// <summary>
        /// Display the Task Details Pane
        /// </summary>
        /// <param name="iMode">0--Edit/Summary 1--Add</param>
        /// <param name="iTaskid"></param>
        /// <param name="iSummary"></param>
        /// <param name="iOrderid"></param>
        private void ShowTaskDetails_Properties(int iMode, int iTaskid, int iSummary, int iOrderid, int iLevel, int iIs4Document, frmTaskDetails.OperationMode eOperMode)
        {
            #region Var
            // The two keys are captured before the dialog opens and are passed to
            // ValidateAndRefresh after a non-revising edit. They stay -1 if the task is not found.
            int iGenoKey = -1;
            int iDocGenoKey = -1;
            #endregion
            try
            {
                Cursor.Current   = Cursors.WaitCursor;
                // Cleared at the start of every call, before any lookup or dialog.
                IsTskDetails_OperationSucc = false;

                // One-element array carrying the task id, passed by ref into the frmTaskDetails
                // constructor.
                int[] ModelPermission = new int[1];
                DataSet odT=new DataSet();
                List<NucleusEnumerators.Task.TaskProperties> oTaskPropEnumList = new List<NucleusEnumerators.Task.TaskProperties>();
                string strErr = string.Empty;
                DataSet oDsTaskDetails = new DataSet();

                #region retain  details of selected task here                
                // The lookup is skipped when iTaskid is 0. It searches the second table of
                // oDsTasks first and asks the server only when the task is missing there.
                if (iTaskid != 0 && oDsTasks != null && oDsTasks.Tables.Count > 1 && oDsTasks.Tables[1].Rows.Count > 0)
                {
                    DataRow[] dr = oDsTasks.Tables[1].Select("TASK_ID=" + iTaskid);// search and give the duplicated row
                    if (dr != null && dr.Length > 0)
                    {
                        int.TryParse(dr[0]["GENO_KEY"].ToString(), out iGenoKey);
                        int.TryParse(dr[0]["DOC_GENO_KEY"].ToString(), out iDocGenoKey);
                        // odT.Merge copies the found row into a table of odT. Tables[0] of odT is
                        // the table the name check reads.
                        odT.Merge(dr);
                    }
                    else
                    {
                        // Fallback fetch of every property of the task, passing -1 as the
                        // revision.
                        oTaskPropEnumList.Add(NucleusEnumerators.Task.TaskProperties.ALL);
                        if (oNucleus_WBS.GetTaskDetails(iTaskid, -1, oTaskPropEnumList, ref oDsTaskDetails, ref strErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {//Failed to get TaskDetails.
                            // A failed fetch throws strErr, and the outer catch shows that message
                            // in a message box.
                            throw new Exception(strErr);
                        }
                        if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables[0].Rows.Count > 0)
                        {
                            dr = oDsTaskDetails.Tables["TASK_DETAILS"].Select("TASK_ID=" + iTaskid);
                            if (dr != null && dr.Length > 0)
                            {
                                int.TryParse(dr[0]["GENO_KEY"].ToString(), out iGenoKey);
                                int.TryParse(dr[0]["DOC_GENO_KEY"].ToString(), out iDocGenoKey);
                                odT.Merge(dr);
                            }
                        }
                    }
                }
                #endregion


                string sErr = string.Empty;
                // PostEditor commits any in-progress cell edit, so the name checked below reflects
                // what the user typed.
                xtlTasks.PostEditor();
                // In the tree view the first selected node's name is rejected when
                // oTools.CompileSQL returns an empty string for it.
                if (this.iActiveView == 0 && oTools.CompileSQL(xtlTasks.Selection[0]["TASK_NAME"].ToString()).Length == 0)
                {//Please specify a valid task name.
                    throw new Exception("Please specify a valid task name.");
                }

                // A second name check, made on the row copied into odT.
                if (CheckEmptyValuesinTable(odT.Tables[0], "TASK_NAME", ref sErr))
                    throw new Exception("Please specify a valid task name.");
                sErr = null;

                ModelPermission[0] = iTaskid;

                // The form is disposed in the inner finally once the dialog has closed and its
                // results have been read.
                frmTaskDetails frmTD = new frmTaskDetails(ref ModelPermission, ref oTools);
                {
                    bool bRevised = false;
                    // Selection changes and WBS events stay off while the editor is set up and
                    // open. The outer finally switches them back on, and it also runs on the early
                    // return below.
                    bEnableSelectionChange = false;
                    EnableDisableWbsEvents(false, iTaskid);
                    // Paired with LoadTreeGridState after the dialog, which restores the tree and
                    // grid layout saved here.
                    SaveTreeGridState();                                        
                    // Removing before adding leaves at most one subscription of DisplayHeader on
                    // this form.
                    frmTD.DisplayHeaderInfoEvent -= new frmTaskDetails.DisplayHeaderInfoDelegate(DisplayHeader);
                    frmTD.DisplayHeaderInfoEvent += new frmTaskDetails.DisplayHeaderInfoDelegate(DisplayHeader);

                    //since at the start you do not know whether the wbs level will be single or 2 
                    //you only know at the last so gettin the wbslevel to the task details
                    int.TryParse(txtIssueLevel.Text, out frmTD.iWbsrevNo);

                    frmTD.UpdateDetails -= new frmTaskDetails.UpdateFromDisplayPane(frmTaskDetails_UpdatebasedonTabUpdationinWBS);
                    frmTD.UpdateDetails += new frmTaskDetails.UpdateFromDisplayPane(frmTaskDetails_UpdatebasedonTabUpdationinWBS);

                    // Two independent copies are made, so changes made through one of them show
                    // neither in the other nor in oDsTasks.
                    frmTD.ODsTasks  = oDsTasks.Copy();
                    frmTD.ODsTasksOriginal = oDsTasks.Copy ();
                    frmTD.IWBS_ID = this.iWBS_ID;                    


                    // The revision is taken from TASKS, or from the TASK_DETAILS table fetched
                    // above when TASKS has no row for the task.
                    DataRow[] dRow = oDsTasks.Tables["TASKS"].Select("TASK_ID=" + iTaskid);// search and give the duplicated row
                    if (dRow == null || dRow.Length == 0)
                    {
                        dRow = oDsTaskDetails.Tables["TASK_DETAILS"].Select("TASK_ID=" + iTaskid);
                        if (dRow == null || dRow.Length == 0)
                        {
                            // Returning inside the try still runs the outer finally, which
                            // restores the cursor and the events.
                            return; //task not present in the store.
                        }
                    }

                    DataSet odsTasks = new DataSet();
                    
                    if (oNucleus_WBS == null)
                        oNucleus_WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                    oTaskPropEnumList.Add(NucleusEnumerators.Task.TaskProperties.ALL);
                    // Fetches the server's full details for the task at the revision found above.
                    if (oNucleus_WBS.GetTaskDetails(iTaskid, Convert.ToInt32 (dRow[0]["TASK_REVNO"]),oTaskPropEnumList, ref odsTasks, ref strErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {//Failed to get TaskDetails.
                        throw new Exception(strErr);
                    }
                    if (odsTasks != null && odsTasks.Tables.Count > 0 && odsTasks.Tables.Contains("TASK_DETAILS"))
                    {
                        // The copy has AcceptChanges applied, so its rows start as Unchanged and
                        // later edits can be told apart from the loaded values.
                        frmTD.ODtNucleusTasks_OnLoad = odsTasks.Tables["TASK_DETAILS"].Copy();
                        frmTD.ODtNucleusTasks_OnLoad.AcceptChanges();
                    }

                    // The wait cursor is dropped before the modal dialog opens.
                    Cursor.Current  = Cursors.Default;

                    // Link-or-refer mode takes precedence. Correspondence mode applies only when
                    // iLinkOrReferd is not 1.
                    if (this.iLinkOrReferd == 1)
                    {
                        frmTD.iIsForLinkOrRefer = 1;
                        frmTD.iCorr = 0;
                    }
                    else if (this.icorres == 1)
                    {
                        frmTD.iIsForLinkOrRefer = 0;
                        frmTD.iCorr = 1;
                    }
                    // Mode 0 edits the task itself, with no parent. Mode 1 adds a new task under
                    // iTaskid. Any other mode leaves both ids at the form's defaults.
                    if (iMode == 0)
                    {//Edit  or SummaryTask
                        frmTD.ITask_ID = iTaskid;
                        frmTD.IParent_ID = 0;

                    } //end of if (iMode == 0)
                    else if (iMode == 1)
                    {//Add
                        frmTD.ITask_ID = 0;
                        frmTD.IParent_ID = iTaskid;
                    }//end of else if (iMode == 1)
                    // The serial number is always 0. The other values are passed through unchanged
                    // from the arguments and fields.
                    frmTD.ISlNo = 0;
                    frmTD.iOrder_ID = iOrderid;
                    frmTD.iSummaryTask = iSummary;
                    frmTD.iPackageBasedProgress = iPackageBasedProgress;
                    frmTD.iTasklevel = iLevel;
                    frmTD.iIsForDocument = iIs4Document; //0--regular Task 1--DocumentTask
                    frmTD.eOperationMode = eOperMode;
                    //while getting according to the grid view change the value     

                    //We need a value to see if people are performing a update in one sitting, this helps in 
                    //Taskdetails' code logic to decide what to do
                    frmTD.bMultipleUpdate = false;

                    frmTD.UpdateEvent += new frmTaskDetails.UpdateEventHandler (frmTaskDetails_UpdateEvent);
                    // ShowDialog blocks until the user closes the editor. Only then is bRevised
                    // read.
                    frmTD.ShowDialog(this);
                    bRevised = frmTD.bRevised;

                    // In the advanced grid the task id is kept in iTaskIDforGroup before the
                    // refresh below runs.
                    if (this.iActiveView ==1 && this.iAdvancedView == 1)
                        this.iTaskIDforGroup = iTaskid;
                    try
                    {
                        // A revised task reloads the whole WBS with bSortOrder set. Otherwise the
                        // edited values are applied locally and the dependent views are refreshed.
                        if (bRevised)
                        {
                            this.bSortOrder = true;
                            RefreshWBS();
                        }
                        else
                        {
                            UpdateTaskDetails(frmTD);
                            if (this.iActiveView == 1 && this.iAdvancedView == 1)
                            {
                                // Each TASKS row with the edited task id gets its custom values
                                // set again, but only in the advanced grid.
                                DataRow[] dr1 = oDsTasks.Tables["TASKS"].Select("TASK_ID=" + frmTD.iTask_ID);
                                foreach (DataRow dr2 in dr1)
                                {
                                    this.setCustomValues(dr2);
                                }

                            }
                            // Calls the focused-node handler directly, with the current node as
                            // both the new and the old node. This re-runs its work for the current
                            // task without moving the focus.
                            FocusedNodeChangedEventArgs node = new FocusedNodeChangedEventArgs(xtlTasks.FocusedNode,xtlTasks.FocusedNode);
                            xtlTasks_FocusedNodeChanged(this, node);
                            // Runs only for advanced views, using the keys captured before the
                            // dialog.
                            if (this.iAdvancedView > 0)
                                ValidateAndRefresh(iGenoKey, iDocGenoKey, iTaskid);
                        }

                        oDgR_TaskDetails = frmTD.DialogResult; //ok or cancel based on the clicked button.                
                    }
                    catch (Exception)
                    {
                        oDgR_TaskDetails = DialogResult.Cancel;//ok or cancel based on the clicked button.
                    }


                    finally
                    {
                        // Runs whether or not the refresh threw: the dialog result is recorded and
                        // the form is disposed.
                        if (frmTD != null)
                        {
                            oDgR_TaskDetails = frmTD.DialogResult; //ok or cancel based on the clicked button.
                            frmTD.Dispose();
                        }
                    }

                    // Restores the layout saved before the dialog. It is skipped when an exception
                    // jumps to the outer catch.
                    LoadTreeGridState();                                        
                }
            }
            catch (Exception eX)
            {
                // Every failure in this method, including the name checks and failed fetches, is
                // shown to the user as a message box.
                MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current  = Cursors.Default;
                bEnableSelectionChange = true;
                EnableDisableWbsEvents(true, iTaskid);
                // A full garbage collection is forced after each editor session.
                GC.Collect();
                GC.WaitForPendingFinalizers(); // we can skip this
                // Resetting the flag makes link-or-refer mode apply to a single call only. icorres
                // is not reset here.
                iLinkOrReferd = 0;

            }
        }//end of ShowTaskDetails_Properties       

        /// <summary>
        /// Modal variant that reads the task's keys, but fetches no server snapshot, sets no link
        /// or correspondence flags and does no refresh after the dialog. The using block disposes
        /// the form.
        /// </summary>
        [Obsolete("not used")]
        private void ShowTaskDetails_PropertiesforTabShowingOld(int iMode, int iTaskid, int iSummary, int iOrderid,int iLevel,int iIs4Document, frmTaskDetails.OperationMode eOperMode)
        {
            #region Var
            int iGenoKey = -1;
            int iDocGenoKey = -1;
            #endregion
            try
            {                
                #region retain  details of selected task here                
                // Unlike the other modal method, this lookup has no iTaskid != 0 guard and no
                // fallback fetch from the server.
                if (oDsTasks != null && oDsTasks.Tables.Count > 1 && oDsTasks.Tables[1].Rows.Count > 0)
                {
                    DataRow[] dr = oDsTasks.Tables[1].Select("TASK_ID=" + iTaskid);// search and give the duplicated row
                    if (dr != null && dr.Length > 0)
                    {
                        int.TryParse(dr[0]["GENO_KEY"].ToString(), out iGenoKey);
                        int.TryParse(dr[0]["DOC_GENO_KEY"].ToString(), out iDocGenoKey);
                    }
                }
                #endregion

                string sErr = string.Empty;
                xtlTasks.PostEditor();
                if (this.iActiveView == 0 && oTools.CompileSQL(xtlTasks.Selection[0]["TASK_NAME"].ToString()).Length == 0)
                {//Please specify a valid task name.
                    throw new Exception("Please specify a valid task name.");
                }

                // The name check runs over the whole second table of oDsTasks, not a single-row
                // copy, so a blank name in any row rejects the call.
                if (CheckEmptyValuesinTable(oDsTasks.Tables[1],"TASK_NAME", ref sErr))
                    throw new Exception("Please specify a valid task name.");
                sErr = null;

                // The using block disposes the form as soon as the dialog closes, even on an
                // exception.
                using (frmTaskDetails frmTD = new frmTaskDetails(ref oTools))
                {
                    bool bRevised = false;
                    bEnableSelectionChange = false;
                    EnableDisableWbsEvents(false, iTaskid);
                    SaveTreeGridState();
                    frmTD.UpdateDetails -= new frmTaskDetails.UpdateFromDisplayPane(frmTaskDetails_UpdatebasedonTabUpdationinWBS);
                    frmTD.UpdateDetails += new frmTaskDetails.UpdateFromDisplayPane(frmTaskDetails_UpdatebasedonTabUpdationinWBS);
                    frmTD.ODsTasks = oDsTasks.Copy();
                    frmTD.ODsTasksOriginal = oDsTasks.Copy();
                    frmTD.IWBS_ID = this.iWBS_ID;
                    if (iMode == 0)
                    {//Edit or summaryTask
                        frmTD.ITask_ID = iTaskid;
                        frmTD.IParent_ID = 0;
                    }//end of if (iMode == 0)
                    else if (iMode == 1)
                    {//Add
                        frmTD.ITask_ID = 0;
                        frmTD.IParent_ID = iTaskid;
                    }//end of else if (iMode == 1)
                    frmTD.ISlNo = 0;
                    frmTD.iOrder_ID = iOrderid;
                    frmTD.iSummaryTask = iSummary;
                    frmTD.iTasklevel = iLevel;
                    frmTD.iIsForDocument = iIs4Document;
                    frmTD.eOperationMode = eOperMode;
                    frmTD.bMultipleUpdate = false;
                    frmTD.UpdateEvent += new frmTaskDetails.UpdateEventHandler(frmTaskDetails_UpdateEvent);
                    frmTD.Dock = DockStyle.Fill;
                    frmTD.ShowDialog(this);
                    bRevised = frmTD.bRevised;
                }
            }
            catch (Exception eX)
            {
                MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                bEnableSelectionChange = true;
                EnableDisableWbsEvents(true, iTaskid);
                GC.Collect();
                GC.WaitForPendingFinalizers(); 
            }
        }//end of ShowTaskDetails_PropertiesforTabShowing

        /// <summary>
        /// Embeds the task editor as a non-modal child form in splitContainer2.Panel2, replacing
        /// any editor already shown there.
        /// </summary>
        private void ShowTaskDetails_PropertiesforTabShowing(int iMode, int iTaskid, int iSummary, int iOrderid, int iLevel, int iIs4Document, frmTaskDetails.OperationMode eOperMode)
        {
            #region Var
            int iGenoKey = -1;
            int iDocGenoKey = -1;
            // The routing ids stay 0 unless the advanced view is 2 and the task row has the
            // routing columns.
            int iRouting =0;
            int iRoutingSub = 0;
            DataRow[] oDtr=null ;
            #endregion

            try
            {
                

                #region retain  details of selected task here                
                // oDtr is also needed further down, where its first row supplies the revision for
                // the server fetch.
                if (oDsTasks != null && oDsTasks.Tables.Count > 1 && oDsTasks.Tables[1].Rows.Count > 0)
                {
                    oDtr = oDsTasks.Tables[1].Select("TASK_ID=" + iTaskid);// search and give the duplicated row
                    if (oDtr != null && oDtr.Length > 0)
                    {
                        int.TryParse(oDtr[0]["GENO_KEY"].ToString(), out iGenoKey);
                        int.TryParse(oDtr[0]["DOC_GENO_KEY"].ToString(), out iDocGenoKey);
                        if (iAdvancedView == 2)
                        {
                            if (oDtr[0].Table.Columns.Contains("ROUTING_ID"))
                            {                                
                                int.TryParse(oDtr[0]["ROUTING_ID"].ToString(), out iRouting);
                            }
                            if (oDtr[0].Table.Columns.Contains("ROUTING_SUB_ID"))
                            {                                
                                int.TryParse(oDtr[0]["ROUTING_SUB_ID"].ToString(), out iRoutingSub);
                            }
                        }
                    }
                }
                #endregion

                string sErr = string.Empty;
                xtlTasks.PostEditor();
                if (this.iActiveView == 0 && oTools.CompileSQL(xtlTasks.Selection[0]["TASK_NAME"].ToString()).Length == 0)
                {//Please specify a valid task name.
                    throw new Exception("Please specify a valid task name.");
                }

                if (CheckEmptyValuesinTable(oDsTasks.Tables[1], "TASK_NAME", ref sErr))
                    throw new Exception("Please specify a valid task name.");
                sErr = null;
                // Closes the previously embedded editor, so only one instance occupies the panel
                // at a time.
                if (oTaskDetailsInfo!= null)
                    oTaskDetailsInfo.Close();
                oTaskDetailsInfo = null;
                oTaskDetailsInfo = new frmTaskDetails(ref oTools);
                {
                    bool bRevised = false;
                    bEnableSelectionChange = false;
                    EnableDisableWbsEvents(false, iTaskid);
                    SaveTreeGridState();
                    oTaskDetailsInfo.DisplayHeaderInfoEvent -= new frmTaskDetails.DisplayHeaderInfoDelegate(DisplayHeader);
                    oTaskDetailsInfo.DisplayHeaderInfoEvent += new frmTaskDetails.DisplayHeaderInfoDelegate(DisplayHeader);

                    //since at the start you do not know whether the wbs level will be single or 2 
                    //you only know at the last so gettin the wbslevel to the task details
                    int.TryParse(txtIssueLevel.Text, out oTaskDetailsInfo.iWbsrevNo);

                    oTaskDetailsInfo.UpdateDetails -= new frmTaskDetails.UpdateFromDisplayPane(frmTaskDetails_UpdatebasedonTabUpdationinWBS);
                    oTaskDetailsInfo.UpdateDetails += new frmTaskDetails.UpdateFromDisplayPane(frmTaskDetails_UpdatebasedonTabUpdationinWBS);

                    // The routing ids are passed on only in advanced view 2, matching the
                    // condition under which they were read.
                    if (iAdvancedView == 2)
                    {
                        oTaskDetailsInfo.TaskRouting_ID = iRouting;
                        oTaskDetailsInfo.TaskRouting_SubID = iRoutingSub;

                    }

                    #region retain copy of full task details for each task from server because we need to send complete details of task, not of whatever is selected in wbs grid view
                    List<NucleusEnumerators.Task.TaskProperties> oTaskPropEnumList = new List<NucleusEnumerators.Task.TaskProperties>();
                    string strErr = string.Empty;
                    DataSet odsTasks = new DataSet();
                    if (oNucleus_WBS == null)
                        oNucleus_WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                    oTaskPropEnumList.Add(NucleusEnumerators.Task.TaskProperties.ALL);
                    // The revision comes from oDtr[0]. When the task was not found in the second
                    // table this line throws, the catch logs it and no new pane is shown.
                    if (oNucleus_WBS.GetTaskDetails(iTaskid, Convert.ToInt32(oDtr[0]["TASK_REVNO"]), oTaskPropEnumList, ref odsTasks, ref strErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {//Failed to get TaskDetails.
                        throw new Exception(strErr);
                    }
                    if (odsTasks != null && odsTasks.Tables.Count > 0 && odsTasks.Tables.Contains("TASK_DETAILS"))
                    {
                        oTaskDetailsInfo.ODtNucleusTasks_OnLoad = odsTasks.Tables["TASK_DETAILS"].Copy();
                        oTaskDetailsInfo.ODtNucleusTasks_OnLoad.AcceptChanges();
                    }
                    #endregion

                    // As in the modal method, the editor works on copies of oDsTasks and not on
                    // the form's own DataSet.
                    oTaskDetailsInfo.ODsTasks = oDsTasks.Copy();
                    oTaskDetailsInfo.ODsTasksOriginal = oDsTasks.Copy();
                    oTaskDetailsInfo.IWBS_ID = this.iWBS_ID;
                    if (iMode == 0)
                    {//Edit or summaryTask
                        oTaskDetailsInfo.ITask_ID = iTaskid;
                        oTaskDetailsInfo.IParent_ID = 0;
                    }//end of if (iMode == 0)
                    else if (iMode == 1)
                    {//Add
                        oTaskDetailsInfo.ITask_ID = 0;
                        oTaskDetailsInfo.IParent_ID = iTaskid;
                    }//end of else if (iMode == 1)
                    oTaskDetailsInfo.ISlNo = 0;
                    oTaskDetailsInfo.iOrder_ID = iOrderid;
                    oTaskDetailsInfo.iSummaryTask = iSummary;
                    oTaskDetailsInfo.iTasklevel = iLevel;
                    oTaskDetailsInfo.iIsForDocument = iIs4Document;
                    // iCallFromWBS and bTaskWindowforShowinWbs are set only by this embedded
                    // variant.
                    oTaskDetailsInfo.iCallFromWBS = 1;
                    oTaskDetailsInfo.eOperationMode = eOperMode;
                    oTaskDetailsInfo.bMultipleUpdate = false;
                    oTaskDetailsInfo.bTaskWindowforShowinWbs = true;
                    // The tab paint style name is read from a caption resource rather than written
                    // in the code.
                    oTaskDetailsInfo.xtcTaskProperties.PaintStyleName = WMsg.MsgManager.GetCaptions("M_8359");
                    oTaskDetailsInfo.xtcTaskProperties.HeaderLocation = TabHeaderLocation.Top;
                    oTaskDetailsInfo.xtcTaskProperties.HeaderOrientation = TabOrientation.Horizontal;
                    // TopLevel must be false before Parent is assigned, because Windows Forms
                    // refuses to add a top-level form to a control. FormBorderStyle and Dock then
                    // make it fill the panel.
                    oTaskDetailsInfo.TopLevel = false;
                    oTaskDetailsInfo.FormBorderStyle = FormBorderStyle.None;	// make form borderless
                    oTaskDetailsInfo.Parent = splitContainer2.Panel2;// make the form appear as a child window
                    oTaskDetailsInfo.UpdateEvent += new frmTaskDetails.UpdateEventHandler(frmTaskDetails_UpdateEvent);
                    oTaskDetailsInfo.Dock = DockStyle.Fill;
                    // The form's own load routine for the embedded layout runs before the form
                    // becomes visible.
                    oTaskDetailsInfo.LoadformforTabShowinginWBS();
                   // Show returns at once, so the bRevised read next holds its value just after
                   // loading, not after the user's edits.
                   oTaskDetailsInfo.Show();
                    bRevised = oTaskDetailsInfo.bRevised;
                    TaskDetailTabControlBasedonCustomiseTab();
                }
            }
            catch (Exception eX)
            {
                try
                {
                    // Errors are logged rather than shown to the user. The empty inner catch keeps
                    // a logging failure from escaping the method.
                    oTools.ErrorLog(eX.ToString(), eX.Message, "ShowTaskDetails_PropertiesforTabShowing", this.Name, "WBS");
                }
                catch
                {
                }
            }
            finally
            {
                // Events and selection changes are switched back on right after the pane is shown,
                // because this method does not wait for the user to finish editing.
                bEnableSelectionChange = true;
                EnableDisableWbsEvents(true, iTaskid);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }//end of ShowTaskDetails_PropertiesforTabShowing
        #endregion private events

        #endregion MultiUpdate

    }
}//end of namespace WorkBreakdown
