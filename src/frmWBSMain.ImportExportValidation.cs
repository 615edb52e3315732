/*
 * Routes the import and export choices for the loaded work breakdown structure (iWBS_ID) and gates
 * each one with checks that show a message and stop when they fail. ValidateExportWBS needs a
 * TASKS table with rows. By operation code it checks the grid or tree selection and calls
 * Export2WBSMaster or Export2MSProject, or it builds a task-id filter, asks the Nucleus gateway
 * for a task list with one code/description column pair per task level, and opens frmImportWizard
 * in ExpTask mode with that table. ValidateImportWBS checks edit permission, issue status and
 * order number before calling ShowImport, ShowImportTaskFromOrder or ShowImportTaskFromMaster.
 * CollectTaskInfo fills a caller's table with the structure's details re-sorted by SLNO. The
 * public sOperation field is set to a text label before several of these calls.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using Shared;
using Nucleus_GateWay;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraCharts;
using System.Drawing.Printing;
using DevExpress.XtraRichEdit;
using Lassalle.Flow;
using ImportWizard;
using WMsg;

namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, IWBS
    {
        #region Variables

        //UI
        //४.२ changes start
        public string sOperation = "";
        //४.२ changes end

        #endregion
        
        #region Import/Export

        private void ValidateExportWBS(int viOperation)
        {
            DataTable oTaskDetails = new DataTable();
            DataSet oDsTempIndex = new DataSet();
            string sErr = String.Empty;
            // Despite its name, this ends up holding a copy of the fetched TASKS rows for
            // operations 1 and 3, not a level number.
            System.Data.DataTable dtMaxTaskLevel = new System.Data.DataTable();
            try
            {
                //Export WBS
                if (iWBS_ID > 0)
                {
                    // Every export needs a loaded TASKS table with at least one row. Without one,
                    // the else near the end shows M_4031, and iWBS_ID of zero or less shows M_2542
                    // instead.
                    if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables.Contains("TASKS") && oDsTasks.Tables["TASKS"].Rows.Count > 0)
                    {
                        // Operation codes: 0 sends the selection to Export2WBSMaster; 1 and 3
                        // export the listed tasks through the wizard, with 3 switching it to CSV;
                        // 2 exports the selection to a project schedule; 4 and 5 export the
                        // selection plus all its descendants, with 5 switching to CSV. Any other
                        // code shows M_4299.
                        if (viOperation == 0)
                        {
                            // iActiveView decides which control holds the selection: 1 is the grid
                            // grdTasks and 0 is the tree list xtlTasks. Any other value skips the
                            // selection check and goes straight to the export.
                            if (iActiveView == 1)
                            {
                                // GetSelectedRows returns row handles. An empty array means
                                // nothing is selected, so the user is told and the method returns;
                                // the finally block still runs.
                                int[] selectedRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                                if (selectedRows.Length == 0)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_4031"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                            else if (iActiveView == 0)
                            {
                                if (xtlTasks.Selection.Count == 0)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_4031"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }

                            // Reached only after the selection check above has passed for views 0
                            // and 1.
                            Export2WBSMaster();
                        }
                        else if (viOperation == 1 || viOperation == 3)
                        {
                            //Export to Excel -> Task Edit
                            try
                            {
                                #region Max Task Level
                                string[] sFieldInfo = new string[1];
                                // The return code is stored but not tested; only the dataset
                                // contents decide the level below.
                                int iRet = -1;
                                DataSet oDsLocations = new DataSet();
                                // Starts at -1 so that, when the query returns no row, the
                                // level-column loop further down adds no columns at all.
                                int iMaxLevel = -1;

                                sFieldInfo[0] = "*,SELECT MAX(TASK_LEVEL) AS MAX_TASK_LEVEL FROM WBS_DETAILS WHERE WBS_ID=" + iWBS_ID + "";
                                iRet = oTools.GetData(oTools.Native, sFieldInfo, ref oDsLocations, ref sErr);

                                if (oDsLocations != null && oDsLocations.Tables.Count > 0 && oDsLocations.Tables[0].Rows.Count > 0)
                                {
                                    // TryParse sets iMaxLevel to 0 when the value is not an
                                    // integer (for example an empty string from a null MAX). The
                                    // loop then still adds LEVEL_CODE_0 and LEVEL_DESC_0.
                                    int.TryParse(oDsLocations.Tables[0].Rows[0]["MAX_TASK_LEVEL"].ToString(), out iMaxLevel);
                                }
                                #endregion

                                // GetAllListedTaskIDs fills the shared sMainIds field by
                                // reference. Any result other than 1 is treated as "no tasks
                                // listed", and the method returns before the gateway is called.
                                if (GetAllListedTaskIDs(ref sMainIds) != 1)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_4031"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }

                                // A fresh gateway object is made on each call, bound to the shared
                                // oTools by reference.
                                oNucleus_WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                                DataRow oDataRow;

                                DataSet oDsGetSchema = new DataSet();

                                // The filter schema must come back successfully. A failure is
                                // thrown with the gateway's sErr text, and the empty catch below
                                // ends this export with no message.
                                if (oNucleus_WBS.GetSchemaWBSFilter(ref oDsGetSchema, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                                {
                                    throw new Exception(sErr);
                                }
                                // The TASKID filter row is added only when ids exist. With an
                                // empty sMainIds the schema is passed on with no INPUT_MAIN row.
                                if (sMainIds.Length > 0)
                                {
                                    oDataRow = oDsGetSchema.Tables["INPUT_MAIN"].NewRow();
                                    // One INPUT_MAIN row carries the condition code TASKID and the
                                    // comma-joined id list as its VALUE, for example "10,11,12".
                                    oDataRow["CONDITION"] = (int)NucleusEnumerators.WorkbreakdownStructure.WBSConditionCodes.TASKID;
                                    oDataRow["VALUE"] = sMainIds;
                                    oDsGetSchema.Tables["INPUT_MAIN"].Rows.Add(oDataRow);
                                    // AcceptChanges marks the added row as unchanged before the
                                    // schema is handed to GetTaskList.
                                    oDsGetSchema.AcceptChanges();
                                }

                                DataSet oDsTaskList = new DataSet();
                                string sAdditionalInfo = string.Empty;
                                // This list is later split on commas into one entry per column,
                                // and each entry keeps the spaces and line breaks around it. The
                                // AREA_DESCRIPTION expression contains no comma, so it stays a
                                // single entry with its bracketed alias.
                                sAdditionalInfo = @"IS_CHECKEDOUT, TASK_ID, WBS_ID, TASK_REVNO, SLNO, PARENT_ID, TASK_NAME, STATUS, FORECAST_START_DATE,      
                            FORECAST_FINISH_DATE, ACT_START_DATE,CLIENT_REF, ACT_FINISH_DATE, INTR_START_DATE, INTR_FINISH_DATE,PLAN_START_DATE,PLAN_FINISH_DATE, DOC_CREATED_ON,     
                            EARLY_START_DATE, EARLY_FINISH_DATE, EARLY_PERCENT,		
                            LATE_START_DATE, LATE_FINISH_DATE, LATE_PERCENT,
                            FORCAST_DATE,  MEETING_DATE, PERCENT_COMPLETED, REMARKS, WF_TEAM_ID, PRIORITY, ACT_START_DATE_MANUAL, ACT_FINISH_DATE_MANUAL,     
                            STATUS_UPDATE_METHOD,  IS_MILESTONE, IS_CUST_SCH, IS_EXPORTABLE, IS_DOCUMENTTASK, IS_SUMMARY,   
                            CUST_WEIGHTAGE,  CONTRIBUTION_TO_PROJECT, CONTRIBUTION_TO_PARENT, BUDGETED_COST, KEY_TASK_ID,  DOC_TASK,     
                            CHECKLIST_ID, CHECK_LIST_DESC, DOC_ORGIN_CODE,WBS_LEVEL_STRING,
                                 
                            ORGIN_NAME_CODE, ORIGIN_NAME , APR_REQ_CODE,  CONSTRAINT_START, CONSTRAINT_FINISH, CONSTRAINT_CREATED_BY,      
                            DOC_NO, SHEET_NO, CLIENT_DOC_NO, VENDOR_DOC_NO, TASK_CHAR_GROUP_ID,  SYSTEM_ID, APP_STATUS_CODE,
                            EXTERNAL_APPLINK_ID, LAST_EDITED_BY, LAST_EDITED_ON, RECIVE_BACK_ON, APPROVED_BY,  APPROVED_BY    
                            ,APPROVED_ON, CLOSED_BY, CLOSED_ON, TASK_LEVEL, TASK_CODE, WORK_PERCENT,    
                            PLANNED_PERCENT, FORECAST_PERCENT, SI_NO, GROUP_CODE,  UOM, QTY, PART_NO, GROUP_DESC, PART_DESCR,    
                            SYS_PART_GENEALOGY_STRING, HAS_DOCUMENT, WF_TEAM_NAME, APR_REQ_DESC,  
                            DOC_ORG_DESC,  GENO_KEY, GENEALOGY_STRING, DOC_GENO_KEY,  DOC_GENEALOGY_STRING,     
                            PART_GENO_KEY,PART_GENEALOGY_STRING, AREACODE_ID, AREA_DESCRIPTION + '(' + AREA_CODE + ')' AS [AREA_DESCRIPTION(AREA_CODE)],SYSTEM_CODE, SYSTEM_DESCRIPTION, NEXT_MAND_DATE,  
                            HAS_LINKED_TASK, PREDECESSORS, PRED_TASK_IDS, PRED_DETAILS,CAN_VIEW,CAN_EDIT,CANT_VIEW_ALL_CHILD,CLIENT_CODE,
                            RULE_SET_NAME,PROGRESS_VALUE_TYPE,BUDGETED_QUANTITY,WEIGHTAGE,CONVERSION_FACTOR,AS_BUILT_QUANTITY,TASK_UOM,CONTRIBUTION_TOWARDS,ALPHA_VALUE,
                            BETA_VALUE,BETA_INTERVAL,BETA_DISTRIBUTION_TYPE,WBS_CODE,PARENT_WBS_CODE,FORECAST_DURATION,FORECAST_COST,FORECAST_QUANTITY,ACTUAL_COST,ACTUAL_QUANTITY,BUDGETED_DURATION,PROGRESS_TOWARDS,
                            PLANNING_MODE,REMAINING_QUANTITY";

                                // Appends one code/description pair per level, from 0 up to
                                // iMaxLevel inclusive. For example, iMaxLevel = 2 adds
                                // LEVEL_CODE_0, LEVEL_DESC_0, LEVEL_CODE_1, LEVEL_DESC_1,
                                // LEVEL_CODE_2 and LEVEL_DESC_2, which is six columns.
                                for (int i = 0; i <= iMaxLevel; i++)
                                {
                                    sAdditionalInfo = sAdditionalInfo + ", LEVEL_CODE_" + i + ", LEVEL_DESC_" + i;
                                }

                                // The gateway result is cast to int, and any value below 1 counts
                                // as failure and is thrown with sErr. The column names passed are
                                // those built above, and bView is passed through unchanged.
                                if ((int)oNucleus_WBS.GetTaskList(iWBS_ID, sAdditionalInfo.Split(",".ToCharArray()), bView, ref oDsTaskList, ref oDsGetSchema, ref sErr) < 1) throw new Exception(sErr);
                                //Task Info Data
                                dtMaxTaskLevel = oDsTaskList.Tables["TASKS"].Copy();

                                // The wizard is configured through its fields before the modal
                                // ShowDialog. The same oExcelTasEdit field is disposed in the
                                // finally block after the dialog closes.
                                oExcelTasEdit = new frmImportWizard(ref oTools, iWBS_ID, iOrderId);
                                // Only operation 3 sets bCsvFormat; operation 1 leaves the
                                // wizard's own default.
                                if (viOperation == 3) oExcelTasEdit.bCsvFormat = true;
                                oExcelTasEdit.iPackageBasedProgress = iPackageBasedProgress;
                                oExcelTasEdit.iWbsID = iWBS_ID;
                                // The wizard gets its own Copy of the table, so changes it makes
                                // do not reach dtMaxTaskLevel.
                                oExcelTasEdit.oDtSubTaskInfo = dtMaxTaskLevel.Copy();
                                oExcelTasEdit.eOperation = Operation.ExpTask;
                                oExcelTasEdit.ShowDialog();
                            }
                            catch (Exception) 
                            { }
                        }
                        else if (viOperation == 2)
                        {
                            //Export to MS Project
                            try
                            {
                                // This is the same selection check as operation 0. An empty grid
                                // or tree selection stops the export before the confirmation
                                // prompt.
                                if (iActiveView == 1)
                                {
                                    int[] selectedRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                                    if (selectedRows.Length == 0)
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_4031"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                }
                                else if (iActiveView == 0)
                                {
                                    if (xtlTasks.Selection.Count == 0)
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_4031"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                }

                                // Asks for confirmation with Yes as the default button. Only Yes
                                // leads to the export; No ends the operation with no further
                                // action.
                                if (MessageBox.Show(MsgManager.GetMessage("M_756"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    sOperation= string.Empty;
                                    // The label is set just before Export2MSProject(false) runs.
                                    sOperation = "Exported WBS to MS Project";

                                    Export2MSProject(false);
                                }
                            }
                            catch (Exception)
                            { }
                        }
                        else if (viOperation == 4 || viOperation == 5)
                        {
                            //4.2 changes start
                            #region Export to Excel (including Sub Tasks)

                            // Build list of all task ids (including child tasks)
                            #region Build List
                            oDtDatatoExport = oDsTasks.Tables["TASKS"].Copy();
                            // Cleared first because sMainIds is a shared field and may still hold
                            // ids from an earlier export or import.
                            sMainIds = string.Empty;

                            // In tree view, each selected node adds its TASK_ID to a comma-joined
                            // list with no leading comma. Both the single-node case and the loop
                            // give the same form, for example "7" or "7,9".
                            if (iActiveView == 0)
                            {
                                if (xtlTasks.Selection.Count == 1)
                                {
                                    sMainIds = xtlTasks.Selection[0]["TASK_ID"].ToString();
                                }
                                else if (xtlTasks.Selection.Count > 0)
                                {
                                    // The length test lets the first id go in bare, and each later
                                    // id is added after a comma.
                                    for (int i = 0; i < xtlTasks.Selection.Count; i++)
                                    {
                                        if (sMainIds.Length < 1)
                                        {
                                            sMainIds = xtlTasks.Selection[i]["TASK_ID"].ToString();
                                        }
                                        else
                                        {
                                            sMainIds = sMainIds + "," + xtlTasks.Selection[i]["TASK_ID"].ToString();
                                        }
                                    }
                                }
                            }
                            else if (iActiveView == 1)
                            {
                                // In grid view, non-negative handles are data rows and their
                                // TASK_ID is taken directly. Negative handles are group rows in
                                // DevExpress, and they are expanded into their child data rows.
                                int[] selectedRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                                for (int iSel = 0; iSel < selectedRows.Length; iSel++)
                                {
                                    // Each id is appended in the order the grid returns the
                                    // selected handles.
                                    if (selectedRows[iSel] >= 0)
                                    {
                                        if (sMainIds.Length < 1) sMainIds = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(selectedRows[iSel])["TASK_ID"].ToString();
                                        else sMainIds = sMainIds + "," + (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(selectedRows[iSel])["TASK_ID"].ToString();
                                    }
                                    else if (selectedRows[iSel] < 0)
                                    {
                                        // To get all child tasks
                                        GridView view = this.gvTasks;
                                        // The children of a group row are read from gvTasks, not
                                        // from FocusedView. getChildRows fills childRows only when
                                        // the handle really is a group row.
                                        int rhRow = selectedRows[iSel];
                                        System.Collections.ArrayList childRows = new System.Collections.ArrayList();

                                        if (view.IsGroupRow(rhRow))
                                            getChildRows(view, rhRow, ref childRows);

                                        if (childRows.Count > 0)
                                        {
                                            DataSet oDsTasksTemp = new DataSet();

                                            // Each collected child is read as a DataRowView, and
                                            // its TASK_ID is appended to sMainIds in the same
                                            // comma-joined way as above.
                                            foreach (DataRowView oDataRowView in childRows)
                                            {
                                                if (sMainIds.Length < 1) sMainIds = oDataRowView["TASK_ID"].ToString();
                                                else sMainIds = sMainIds + "," + oDataRowView["TASK_ID"].ToString();
                                            }
                                        }
                                        childRows = null;
                                    }
                                }
                            }

                            // sSubids is the current frontier of a breadth-first walk down
                            // PARENT_ID links, and it starts as the selected ids.
                            sSubids = sMainIds;

                            // Each pass finds the rows whose parent is in the frontier, makes
                            // their ids the new frontier and appends them to sMainIds. The walk
                            // stops when a pass finds no children. Example: selecting 10, where 11
                            // and 12 have parent 10 and 13 has parent 11, gives "10,11,12" after
                            // pass 1 and "10,11,12,13" after pass 2. Pass 3 finds nothing and the
                            // loop ends.
                            while (sSubids.Length > 0)
                            {
                                // The walk uses the copy of the on-screen TASKS table, so only
                                // tasks already loaded in the form are found as descendants. An id
                                // can appear in the list more than once if a selected task is also
                                // a descendant of another selected one.
                                DataRow[] drChild = oDtDatatoExport.Select("PARENT_ID in (" + sSubids + ")");
                                sSubids = string.Empty;
                                for (int i = 0; i < drChild.Length; i++)
                                {
                                    if (sSubids.Length < 1)
                                    {
                                        sSubids = drChild[i]["TASK_ID"].ToString();
                                    }
                                    else
                                    {
                                        sSubids = sSubids + "," + drChild[i]["TASK_ID"].ToString();
                                    }
                                }

                                // Only a non-empty frontier is appended, which avoids a trailing
                                // comma on the final pass.
                                if (sSubids.Length > 0) sMainIds = sMainIds + "," + sSubids;
                            }
                            #endregion

                            // Get Max Level
                            #region Max Task Level
                            string[] sFieldInfo = new string[1];
                            int iRet = -1;
                            DataSet oDsLocations = new DataSet();
                            int iMaxLevel = -1;

                            sFieldInfo[0] = "*,SELECT MAX(TASK_LEVEL) AS MAX_TASK_LEVEL FROM WBS_DETAILS WHERE WBS_ID=" + iWBS_ID + "";
                            // This is the same max-level lookup as operations 1 and 3. iMaxLevel
                            // again stays -1 when no row comes back.
                            iRet = oTools.GetData(oTools.Native, sFieldInfo, ref oDsLocations, ref sErr);

                            if (oDsLocations != null && oDsLocations.Tables.Count > 0 && oDsLocations.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsLocations.Tables[0].Rows[0]["MAX_TASK_LEVEL"].ToString(), out iMaxLevel);
                            }
                            #endregion

                            // Get Data
                            oNucleus_WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                            DataRow oDataRow;

                            DataSet oDsGetSchema = new DataSet();

                            if (oNucleus_WBS.GetSchemaWBSFilter(ref oDsGetSchema, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                throw new Exception(sErr);
                            }
                            // The filter row carries the selected ids and all their descendants,
                            // so the gateway returns the whole selected subtree.
                            if (sMainIds.Length > 0)
                            {
                                oDataRow = oDsGetSchema.Tables["INPUT_MAIN"].NewRow();
                                oDataRow["CONDITION"] = (int)NucleusEnumerators.WorkbreakdownStructure.WBSConditionCodes.TASKID;
                                oDataRow["VALUE"] = sMainIds;
                                oDsGetSchema.Tables["INPUT_MAIN"].Rows.Add(oDataRow);
                                oDsGetSchema.AcceptChanges();
                            }

                            DataSet oDsTaskList = new DataSet();
                            string sAdditionalInfo = string.Empty;
                            // This list matches the one used for operations 1 and 3 except for the
                            // extra EDIT_ACTUAL column.
                            sAdditionalInfo = @"IS_CHECKEDOUT, TASK_ID, WBS_ID, TASK_REVNO, SLNO, PARENT_ID, TASK_NAME, STATUS, FORECAST_START_DATE,      
                            FORECAST_FINISH_DATE, ACT_START_DATE,CLIENT_REF, ACT_FINISH_DATE, INTR_START_DATE, INTR_FINISH_DATE,PLAN_START_DATE,PLAN_FINISH_DATE, DOC_CREATED_ON,     
                            FORCAST_DATE,  MEETING_DATE, PERCENT_COMPLETED, REMARKS, WF_TEAM_ID, PRIORITY, ACT_START_DATE_MANUAL, ACT_FINISH_DATE_MANUAL,WBS_LEVEL_STRING,
                            EARLY_START_DATE, EARLY_FINISH_DATE, EARLY_PERCENT,		
                            LATE_START_DATE, LATE_FINISH_DATE, LATE_PERCENT,     
                            STATUS_UPDATE_METHOD,  IS_MILESTONE, IS_CUST_SCH, IS_EXPORTABLE, IS_DOCUMENTTASK, IS_SUMMARY,   
                            CUST_WEIGHTAGE,  CONTRIBUTION_TO_PROJECT, CONTRIBUTION_TO_PARENT, BUDGETED_COST, KEY_TASK_ID,  DOC_TASK,     
                            CHECKLIST_ID, CHECK_LIST_DESC, DOC_ORGIN_CODE,     
                            ORGIN_NAME_CODE, ORIGIN_NAME , APR_REQ_CODE,  CONSTRAINT_START, CONSTRAINT_FINISH, CONSTRAINT_CREATED_BY,      
                            DOC_NO, SHEET_NO, CLIENT_DOC_NO, VENDOR_DOC_NO, TASK_CHAR_GROUP_ID,  SYSTEM_ID,SYSTEM_CODE,SYSTEM_DESCRIPTION, APP_STATUS_CODE,
                            EXTERNAL_APPLINK_ID, LAST_EDITED_BY, LAST_EDITED_ON, RECIVE_BACK_ON, APPROVED_BY,  APPROVED_BY    
                            ,APPROVED_ON, CLOSED_BY, CLOSED_ON, TASK_LEVEL, TASK_CODE, WORK_PERCENT,    
                            PLANNED_PERCENT, FORECAST_PERCENT, SI_NO, GROUP_CODE,  UOM, QTY, PART_NO, GROUP_DESC, PART_DESCR,    
                            SYS_PART_GENEALOGY_STRING, HAS_DOCUMENT, WF_TEAM_NAME, APR_REQ_DESC,  
                            DOC_ORG_DESC,  GENO_KEY, GENEALOGY_STRING, DOC_GENO_KEY,  DOC_GENEALOGY_STRING,     
                            PART_GENO_KEY,PART_GENEALOGY_STRING, AREACODE_ID, AREA_DESCRIPTION + '(' + AREA_CODE + ')' AS [AREA_DESCRIPTION(AREA_CODE)], NEXT_MAND_DATE,  
                            HAS_LINKED_TASK, PREDECESSORS, PRED_TASK_IDS, PRED_DETAILS,CAN_VIEW,CAN_EDIT,CANT_VIEW_ALL_CHILD,CLIENT_CODE,RULE_SET_NAME,
                            PROGRESS_VALUE_TYPE,BUDGETED_QUANTITY,WEIGHTAGE,CONVERSION_FACTOR,AS_BUILT_QUANTITY,TASK_UOM,CONTRIBUTION_TOWARDS,ALPHA_VALUE,
                            BETA_VALUE,BETA_INTERVAL,BETA_DISTRIBUTION_TYPE,WBS_CODE,PARENT_WBS_CODE,FORECAST_DURATION,FORECAST_COST,
                            FORECAST_QUANTITY,ACTUAL_COST,ACTUAL_QUANTITY,BUDGETED_DURATION,PROGRESS_TOWARDS,PLANNING_MODE,EDIT_ACTUAL,REMAINING_QUANTITY";

                            for (int i = 0; i <= iMaxLevel; i++)
                            {
                                sAdditionalInfo = sAdditionalInfo + ", LEVEL_CODE_" + i + ", LEVEL_DESC_" + i;
                            }

                            // This branch has no catch of its own, so a thrown error leaves
                            // ValidateExportWBS after the finally block has run. Operations 1 to 3
                            // catch such errors instead.
                            if ((int)oNucleus_WBS.GetTaskList(iWBS_ID, sAdditionalInfo.Split(",".ToCharArray()), bView, ref oDsTaskList, ref oDsGetSchema, ref sErr) < 1) throw new Exception(sErr);

                            // Replaces the on-screen copy with the gateway result; the earlier
                            // copy was needed only for the descendant walk.
                            oDtDatatoExport = oDsTaskList.Tables["TASKS"].Copy();
                            oExcelTasEdit = new frmImportWizard(ref oTools, iWBS_ID, iOrderId);
                            if (viOperation == 5) oExcelTasEdit.bCsvFormat = true;
                            // bforSubTaskExport marks this as the selection-with-descendants
                            // export, which operations 1 and 3 leave unset.
                            oExcelTasEdit.bforSubTaskExport = true;
                            oExcelTasEdit.iPackageBasedProgress = iPackageBasedProgress; ;
                            // Unlike operations 1 and 3, the table itself is handed over with no
                            // Copy, so the wizard and oDtDatatoExport share one instance.
                            oExcelTasEdit.oDtSubTaskInfo = oDtDatatoExport;
                            oExcelTasEdit.eOperation = Operation.ExpTask;
                            oExcelTasEdit.ShowDialog();
                            #endregion
                            //4.2 changes end
                        }
                        else
                            MessageBox.Show(MsgManager.GetMessage("M_4299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                        MessageBox.Show(MsgManager.GetMessage("M_4031"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                    MessageBox.Show(MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oTaskDetails = null;
                // Disposes whatever wizard instance the field references once the method finishes,
                // including after a return or a thrown error.
                if(oExcelTasEdit!=null)
                    oExcelTasEdit.Dispose();
                oDsTempIndex = null;
            }
        }

        /// <summary>
        /// Fills the caller's oDtTaskinfo with the structure's task details and then reorders its
        /// rows by SLNO. A gateway result other than 1 shows the returned sMsg if it is non-empty.
        /// Exceptions are logged through oTools.ErrorLog and not rethrown, so the caller gets the
        /// table unchanged or partly filled.
        /// </summary>
        private void CollectTaskInfo(ref System.Data.DataTable oDtTaskinfo, ref string rsErr)
        {
            string sData = string.Empty;
            string sMsg = string.Empty;
            string sErr = string.Empty;
            System.Data.DataSet oDataSet = new System.Data.DataSet();
            // Passed to GetWBSDetails as false.
            bool bIsExcelImport = false;
            int iRet = -1;
            DataSet oDsTaskInfo = new DataSet();
            string [] sAdditionalDetail  = new string[1];
            string sAdditional = string.Empty;
            System.Data.DataTable oDtCopy= null;

            try
            {
                oNucleus_WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                // The column list is split on commas like the export lists. It adds
                // BASELINE_START_DATE, BASELINE_FINISH_DATE and BASELINE_DURATION, and it returns
                // the area description-with-code expression under the alias AREA_CODE.
                sAdditional = @"IS_CHECKEDOUT, TASK_ID, WBS_ID, TASK_REVNO, SLNO, PARENT_ID, TASK_NAME, STATUS, FORECAST_START_DATE,      
                            FORECAST_FINISH_DATE, ACT_START_DATE,CLIENT_REF, ACT_FINISH_DATE, INTR_START_DATE, INTR_FINISH_DATE,PLAN_START_DATE,PLAN_FINISH_DATE, DOC_CREATED_ON,     
                            EARLY_START_DATE,EARLY_FINISH_DATE,EARLY_PERCENT,LATE_START_DATE,LATE_FINISH_DATE,LATE_PERCENT,WBS_LEVEL_STRING,     
                            FORCAST_DATE,  MEETING_DATE, PERCENT_COMPLETED, REMARKS, WF_TEAM_ID, PRIORITY, ACT_START_DATE_MANUAL, ACT_FINISH_DATE_MANUAL,     
                            STATUS_UPDATE_METHOD,  IS_MILESTONE, IS_CUST_SCH, IS_EXPORTABLE, IS_DOCUMENTTASK, IS_SUMMARY,   
                            CUST_WEIGHTAGE, CONTRIBUTION_TO_PROJECT, CONTRIBUTION_TO_PARENT, BUDGETED_COST, KEY_TASK_ID, BASELINE_START_DATE,  DOC_TASK,     
                            BASELINE_FINISH_DATE, BASELINE_DURATION,CHECKLIST_ID, CHECK_LIST_DESC, DOC_ORGIN_CODE,     
                            ORGIN_NAME_CODE, ORIGIN_NAME , APR_REQ_CODE,  CONSTRAINT_START, CONSTRAINT_FINISH, CONSTRAINT_CREATED_BY,      
                            DOC_NO, SHEET_NO, CLIENT_DOC_NO, VENDOR_DOC_NO, TASK_CHAR_GROUP_ID,  SYSTEM_ID, APP_STATUS_CODE,
                            EXTERNAL_APPLINK_ID, LAST_EDITED_BY, LAST_EDITED_ON, RECIVE_BACK_ON, APPROVED_BY,  APPROVED_BY    
                            ,APPROVED_ON, CLOSED_BY, CLOSED_ON, TASK_LEVEL, TASK_CODE, WORK_PERCENT,    
                            PLANNED_PERCENT, FORECAST_PERCENT, SI_NO, GROUP_CODE,  UOM, QTY, PART_NO, GROUP_DESC, PART_DESCR,    
                            SYS_PART_GENEALOGY_STRING, HAS_DOCUMENT, WF_TEAM_NAME, APR_REQ_DESC,  
                            DOC_ORG_DESC,  GENO_KEY, GENEALOGY_STRING, DOC_GENO_KEY,  DOC_GENEALOGY_STRING,     
                            PART_GENO_KEY,PART_GENEALOGY_STRING, AREACODE_ID, AREA_DESCRIPTION + '(' + AREA_CODE + ')' AS AREA_CODE, NEXT_MAND_DATE,  
                            HAS_LINKED_TASK, PREDECESSORS, PRED_TASK_IDS, PRED_DETAILS,CAN_VIEW,CAN_EDIT,CANT_VIEW_ALL_CHILD,CLIENT_CODE,RULE_SET_NAME,PROGRESS_VALUE_TYPE,BUDGETED_QUANTITY,WEIGHTAGE,CONVERSION_FACTOR,AS_BUILT_QUANTITY,TASK_UOM,CONTRIBUTION_TOWARDS,ALPHA_VALUE,BETA_VALUE,BETA_INTERVAL,BETA_DISTRIBUTION_TYPE";

                // The gateway result is cast to int, and only 1 is treated as success; the last
                // two arguments are passed as null.
                iRet = (int)oNucleus_WBS.GetWBSDetails(iWBS_ID,
                                sAdditional.Split(",".ToCharArray()),
                                bIsExcelImport,
                                ref oDsTaskInfo,
                                ref sMsg,
                                null,
                                null);

                if (iRet == 1)
                {
                    if (oDsTaskInfo != null && oDsTaskInfo.Tables.Count > 0 && oDsTaskInfo.Tables[0].Rows.Count > 0)
                    {

                        // Merge brings in the TASKS rows and, by default, any columns the caller's
                        // table lacks. AcceptChanges then marks the merged rows unchanged.
                        oDtTaskinfo.Merge(oDsTaskInfo.Tables["TASKS"]);
                        oDtTaskinfo.AcceptChanges();

                        if (oDtTaskinfo.Rows.Count > 0)
                        {
                            oDtCopy = new System.Data.DataTable();
                            // Setting DefaultView.Sort and calling ToTable produces a new table
                            // with the rows in SLNO order.
                            oDtTaskinfo.DefaultView.Sort = "SLNO";
                            oDtCopy = oDtTaskinfo.DefaultView.ToTable();

                            if (oDtCopy != null && oDtCopy.Rows.Count > 0)
                            {
                                // Rows are cleared before the sorted copy is merged back, so the
                                // table ends up holding the rows in sorted order.
                                oDtTaskinfo.Rows.Clear();
                                oDtTaskinfo.Merge(oDtCopy);
                            }
                        }
                    }
                }
                else
                {
                    //8.2 changes start
                    if (sMsg.Length > 0)
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
                    //8.2 changes end
                }
            }
            catch (Exception oEx)
            {
                // Logging is wrapped in its own try so that a failure while writing the log cannot
                // escape the method.
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "CollectTaskInfo", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                oDsTaskInfo = null;
                sAdditionalDetail = null;
                oDataSet = null;
                oDtCopy = null;
            }
        }

        /// <summary>
        /// Runs its checks in a fixed order (structure loaded, edit permission, issue status
        /// present and not closed, order number present) and shows a different message at the first
        /// check that fails. Only then does it dispatch on viOperation. Codes outside 0 to 4 pass
        /// every check and then do nothing, with no message.
        /// </summary>
        private void ValidateImportWBS(int viOperation)
        {
            if (iWBS_ID > 0) //Task data is available
            {
                WSecurity.CSecurity oTemplate = null;
                bool bEdit = false;
                String sEDATA = String.Empty;

                try
                {
                    // Permission comes from the form's bEdit_Wbs_Permission flag. When it is
                    // false, the form's sEditWBSPermissionMsg text is shown.
                    bEdit = bEdit_Wbs_Permission;

                    if (bEdit)
                    {

                        // The issue status is read from the Tag of txtIssueStatus. A non-numeric
                        // Tag makes Convert.ToInt32 throw, and the catch below logs the error.
                        if (txtIssueStatus.Tag != null && txtIssueStatus.Tag.ToString().Length > 0)
                        {
                            if (Convert.ToInt32(txtIssueStatus.Tag) != 2) // 2- Closed
                            {
                                // An order number is required for every import type; whitespace
                                // alone counts as empty.
                                if (txtOrderNo.Text.Trim().Length > 0)
                                {
                                    if (viOperation == 0) //Import from Excel
                                    {
                                        sOperation = string.Empty;
                                        // Each import type sets its own sOperation label before
                                        // calling its import method.
                                        sOperation = "Imported Task from Excel File";

                                        // Codes 0, 1 and 4 all go through ShowImport, with
                                        // different argument pairs: 0 and false here, 0 and true
                                        // for code 1, and 1 and false for code 4.
                                        ShowImport(0, false);
                                    }
                                    else if (viOperation == 1) //Import from MS Project
                                    {
                                        sOperation = string.Empty;
                                        sOperation = "Imported Task from MS Project";

                                        ShowImport(0, true);
                                    }
                                    else if (viOperation == 2) //Import Task from Order
                                    {
                                        // Importing from an order is allowed only while the TASKS
                                        // table has no rows (M_4106 otherwise). It is also blocked
                                        // when iAdvancedView is 2 (M_4178).
                                        if (oDsTasks.Tables["TASKS"].Rows.Count == 0)
                                        {
                                            if (iAdvancedView != 2)//2-Collaborative
                                            {
                                                ShowImportTaskFromOrder();
                                            }
                                            else
                                                MessageBox.Show(MsgManager.GetMessage("M_4178"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else
                                            MessageBox.Show(MsgManager.GetMessage("M_4106"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    else if (viOperation == 3) //Import From WBS Master
                                    {
                                        sOperation = string.Empty;
                                        sOperation = "WBS Imported From WBS Master";

                                        ShowImportTaskFromMaster();
                                    }
                                    else if (viOperation == 4) //Import from Excel Template
                                    {
                                        sOperation = string.Empty;
                                        sOperation = "Imported Task from Excel Template";

                                        ShowImport(1, false);
                                    }
                                }
                                else
                                    MessageBox.Show(MsgManager.GetMessage("M_4071"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_4183"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        else
                            MessageBox.Show(MsgManager.GetMessage("M_1462"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                        MessageBox.Show(sEditWBSPermissionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception oEx)
                {
                    try
                    {
                        // A failure in any check or import call ends up here and is logged; the
                        // user sees no message.
                        oTools.ErrorLog(oEx.ToString(), oEx.Message, "ValidateUpdateWBS", this.Name, "WorkBreakdown");
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    oTemplate = null;
                }
            }
            else
            {
                // Shown when no structure is loaded (iWBS_ID of zero or less), before any
                // permission check.
                MessageBox.Show(MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
