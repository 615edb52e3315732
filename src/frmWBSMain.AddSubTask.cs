/*
 * Adds sub-tasks under a task chosen in either the tree list (iActiveView 0) or the task grid
 * (iActiveView 1), and opens the properties dialog for the selected tasks. ShowAddSubTask sends
 * one new task through the task-details form, while ShowAddSubTaskFromExcel checks the parent and
 * hands an import wizard a table with the full task schema plus the current task rows. Both read
 * the selected row the same way, turn failures into a message box and call RefreshWBS with
 * sTaskIdsSelected set to "id," and then cleared. The form fields iParentTaskIdForSubTasks and
 * iParentTaskLevel hold the import parent only while the wizard is open. ShowTaskProperties merges
 * reloaded or regenerated rows back into oDsTasks, and the two percentage methods assign and clear
 * one shared progress-bar editor on the percent columns.
 */
#region USING DIRECTIVES
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using Shared;
using Shared.Enumerators.WorkBreakdown;
using Shared.NucleusEnumerators;
using WSecurity;
using WBizLogics;
using MOML = Nucleus_GateWay;
using Nucleus_GateWay;
using WMsg;
using Services;
using Document;
using CheckList;
using Transmittal;
using DevExpress.XtraPivotGrid.Data;
using DevExpress.XtraPivotGrid;
#endregion

namespace WorkBreakdown
{
	public partial class frmWBSMain : System.Windows.Forms.Form, IWBS
	{		
		/// <summary>
		/// Picks the parent for a new task from the current selection, blocks parents with attached
		/// objects, opens the details form in Add mode and refreshes if the selected task is work
		/// in progress and the form closed with OK. Every exception, including a missing permission
		/// or an empty selection, ends in a single exclamation message box.
		/// </summary>
		private void ShowAddSubTask(int iIsSummaryTask)
		{
			int iParentTask = 0;
			int iSummeryTask = 0;
			int iOrderSchedule = 0;
			int iStatus = 0;
			bool bEdit_WbsPermission = false;
			CSecurity oSecurity = new CSecurity(ref oTools);
			string sMessageReturn = string.Empty;
			DataSet oDs_LinkDoc = new DataSet();
			string[] sRefIds = null;
			int iSelectedTaskId = -1;
			string[] sFieldNamesToCompare = null;
			string[] sStringToCompare = null;
			int siIs_Summarytask = 0;
			try
			{
				bEdit_WbsPermission = bEdit_Wbs_Permission;
				if (!bEdit_WbsPermission) throw new Exception(sEditWBSPermissionMsg);
				DataRow oDrSelectedTask = null;
				TreeListNode oNode;					
				if (iActiveView == 0)
				{                   
                   // The tree node's Id is used as the row index into the table built from the
                   // tree's DataView.
                   oDrSelectedTask = ((DataView)xtlTasks.DataSource).ToTable().Rows[xtlTasks.Selection[0].Id];
				}
				else if (iActiveView == 1)
				{					
					// Takes the first selected grid row handle. With no selection the index [0]
					// throws, and the catch below shows that error.
					int[] iSelectedRows = ((GridView)grdTasks.FocusedView).GetSelectedRows();
					oDrSelectedTask = ((GridView)grdTasks.FocusedView).GetDataRow(iSelectedRows[0]);
				}			
				// int.Parse throws on an empty TASK_ID, STATUS or IS_SUMMARY, so a row with any of
				// them blank stops here.
				iParentTask = int.Parse(oDrSelectedTask["TASK_ID"].ToString());
				iStatus = int.Parse(oDrSelectedTask["STATUS"].ToString());
				siIs_Summarytask = int.Parse(oDrSelectedTask["IS_SUMMARY"].ToString());
				// For a task that is not a summary, the new task becomes its sibling, because the
				// parent is replaced by the row's PARENT_ID. Example: leaf 42 with PARENT_ID 7
				// gives parent 7, and summary 7 stays 7. A PARENT_ID that is not a number makes
				// TryParse write 0.
				if (siIs_Summarytask == 0)
				{
					if (oDrSelectedTask["PARENT_ID"].ToString() != "") int.TryParse(oDrSelectedTask["PARENT_ID"].ToString(),out iParentTask) ;
				}
				oNode = xtlTasks.FindNodeByFieldValue("TASK_ID", iParentTask);
				if (iActiveView == 0)
				{
					// In the tree, a parent with child nodes counts as a summary. The grid path
					// uses ValidateParentTask on table 1 of oDsTasks instead.
					if (oNode.HasChildren) iSummeryTask = 1;
				}
				else ValidateParentTask(iParentTask, ref iSummeryTask);

				if (oWFTools.Task_Has_Objects(iParentTask, SelectedItem.Document) == 1)
					throw new Exception(oTools.GetMessage("Selected task has objects attached to it. Sub tasks cannot be added to this task.", 2100170, true));
				// The flag computed above is overwritten by the caller's argument, and that
				// argument is the value passed to the details form.
				iSummeryTask = iIsSummaryTask;
				// The form's outcome is read afterwards from the field oDgR_TaskDetails, not from
				// a return value.
				ShowTaskDetails_Properties(1, iParentTask, iSummeryTask, iOrderId, iOrderSchedule, 0, frmTaskDetails.OperationMode.Add);
				//To refresh the workbreakdown with added tasks
				if (iStatus == (int)StatusCode.WorkInProgress)
				{
					// iStatus comes from the selected row, which is a sibling rather than the
					// parent in the non-summary case. No refresh happens here for any other status
					// or dialog result.
					if (oDgR_TaskDetails == DialogResult.OK)
					{
						iSelectedTaskId = -1;
						//Following check was made to include the selected parent and newly added sub-task in the Actualized Task list after 
						//TASK refresh
						sTaskIdsSelected = "";
						// Produces a trailing-comma list such as "7,". It is cleared right after
						// RefreshWBS so that later refreshes do not carry the id.
						sTaskIdsSelected = sTaskIdsSelected + iParentTask.ToString() + ",";
                        RefreshWBS();
						sTaskIdsSelected = "";

					}
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				oDs_LinkDoc = null;
				sRefIds = null;
				sFieldNamesToCompare = null;
				sStringToCompare = null;
			}
		}
		/// <summary>
		/// Uses the selected task itself as the parent, with no sibling rule. It runs local and
		/// server checks on that task and then opens the import wizard. If the parent was work in
		/// progress and the wizard reports success, the parent is revised and refreshed.
		/// </summary>
		private void ShowAddSubTaskFromExcel()
		{
			int iEditActual = -1;
			bool bIsForecast = false;
			int iParentTaskId = 0;
			int iParentProgStatus = 0;
			int iParentProgress = 0;
			int iIs_Summarytask = 0;
			int iEditActualStatus = 0;
			int iParentTasklevelForExcel=0;
			bool bEdit_WbsPermission = false;
			int iCurrentTaskId = -1;
			CSecurity oSecurity = new CSecurity(ref oTools);
			string sMessageReturn = string.Empty;

			try
			{
				bEdit_WbsPermission = bEdit_Wbs_Permission;
				if (!bEdit_WbsPermission) throw new Exception(sEditWBSPermissionMsg);
				DataRow oDrSelectedTask = null;
				int[] iSelectedRows;
				// Same row lookup as in ShowAddSubTask, except that the DataView is taken from the
				// selected node's own TreeList.
				if (iActiveView == 0) oDrSelectedTask = ((DataView)xtlTasks.Selection[0].TreeList.DataSource).ToTable().Rows[xtlTasks.Selection[0].Id];
				else if (iActiveView == 1)
				{ 
					iSelectedRows = ((GridView)grdTasks.FocusedView).GetSelectedRows();
					oDrSelectedTask = ((GridView)grdTasks.FocusedView).GetDataRow(iSelectedRows[0]);
				}

				// iParentTaskIdForSubTasks is a form field that is zeroed after the wizard and in
				// the catch. iCurrentTaskId keeps a copy so that ReviseTask still gets the id
				// after that reset.
				iParentTaskIdForSubTasks = int.Parse(oDrSelectedTask["TASK_ID"].ToString());
				iCurrentTaskId = iParentTaskIdForSubTasks;
				iParentTaskLevel=int.Parse(oDrSelectedTask["TASK_LEVEL"].ToString());
				iParentProgStatus = int.Parse(oDrSelectedTask["STATUS"].ToString());
				iEditActual = int.Parse(oDrSelectedTask["EDIT_ACTUAL"].ToString());
				// Do the validation for mutliple parents
				DataSet ods = new DataSet();
				// Merging into a new DataSet gives a separate copy of TASKS, so the RowFilter
				// below does not change the shared table's default view. Example filter:
				// "PARENT_ID=42".
				ods.Merge(oDsTasks.Tables["TASKS"]);
				ods.Tables[0].DefaultView.RowFilter = "PARENT_ID=" + iParentTaskIdForSubTasks;
				// Any existing child row makes the parent a summary. Otherwise the fallback may
				// still set the flag from table 1.
				if (ods.Tables[0].DefaultView.ToTable().Rows.Count > 0) iIs_Summarytask = 1;
				else ValidateParentTask(iParentTaskIdForSubTasks, ref iIs_Summarytask);
				ods.Tables[0].DefaultView.RowFilter = "";

				// validate for issued summary parent tasks
				if (iIs_Summarytask == 1 && iParentProgStatus == (int)StatusCode.Issued)
					throw new Exception("Proposed parent task is an issued summary task, process terminated");

				// Document tasks and tasks with a workflow team or a rule set are refused as
				// parents.
				if (int.Parse(oDrSelectedTask["IS_DOCUMENTTASK"].ToString()) == 1)
					throw new Exception(oTools.GetMessage("Selected task is a document task. Sub tasks cannot be added to this task.", 2100168, true));
				if (oDrSelectedTask["WF_TEAM_ID"].ToString().Trim() != "")
					throw new Exception(oTools.GetMessage("Selected task has an attached workflow. Sub tasks cannot be added to this task.", 2100182, true));
				if (oDrSelectedTask["RULE_SET_ID"].ToString().Trim() != "")
					throw new Exception(oTools.GetMessage("Selected task has an attached ruleset. Sub tasks cannot be added to this task.", 2100182, true));
			
				// Only in the tree view with nodes: the selected TASK_NAME must keep some text
				// after CompileSQL. After that, any empty TASK_NAME that CheckEmptyValuesinTable
				// reports in table 1 also blocks the import.
				if (iActiveView == 0 && xtlTasks.Nodes.Count > 0)
				{
					if (!(oTools.CompileSQL(xtlTasks.Selection[0]["TASK_NAME"].ToString()).Length > 0))
					{
						throw new Exception("Please specify a valid task name.");
					}
					if (CheckEmptyValuesinTable(oDsTasks.Tables[1], "TASK_NAME", ref sMessageReturn)) throw new Exception("Please specify a valid task name.");
				}

				// Server-side checks on the parent for resources, an active workflow and attached
				// objects. Each reply of 1 stops the import with its message.
				if (oWFTools.Task_Has_Resources(iParentTaskIdForSubTasks) == 1) throw new Exception(oTools.GetMessage("Proposed parent task contains resources, process terminated", 2100169, true));
				if (oWFTools.HasWorkflow(iParentTaskIdForSubTasks, true) == 1) throw new Exception(oTools.GetMessage("Proposed parent task has an active workflow.",2100182,true));
				if (oWFTools.Task_Has_Objects(iParentTaskIdForSubTasks, SelectedItem.Document) == 1)
					throw new Exception(oTools.GetMessage("Selected task has objects attached to it. Sub tasks cannot be added to this task.", 2100170, true));
				int iImportStatus = oWFTools.GetImportStatus(iWBS_ID);
				// A negative import status leaves without a message, before the wizard is created.
				if (iImportStatus < 0) return;
				// The using block disposes the wizard after ShowDialog, including when ReviseTask
				// throws below.
				using (ImportWizard.frmImportWizard oImportWizard = new ImportWizard.frmImportWizard(ref oTools, iWBS_ID, iOrderId, 0, iImportStatus))
				{
					DataSet ods_Details = new DataSet();
					string[] ssTables = new string[1];
                    // WHERE 1=0 makes this query return no rows, so only the column layout of a
                    // task-details result is fetched. The rows come from the merge below.
                    ssTables[0] = @"*, SELECT  WH.ORDER_ID, WD.TASK_ID, WD.WBS_ID, WD.TASK_REVNO, WD.SLNO, WD.PARENT_ID, WD.TASK_NAME,WD.STATUS,  
                                WD.FORECAST_START_DATE, WD.FORECAST_FINISH_DATE,WD.ACT_START_DATE, WD.ACT_FINISH_DATE, WD.INTR_START_DATE, 
                                WD.INTR_FINISH_DATE, WD.FORCAST_DATE, WD.MEETING_DATE,WD.PLAN_START_DATE,WD.PLAN_FINISH_DATE,
                                WD.DOC_CREATED_ON,WD.PERCENT_COMPLETED,WD.REMARKS, WD.WF_TEAM_ID, WD.PRIORITY, WD.STATUS_UPDATE_METHOD,
                                WD.IS_MILESTONE, WD.IS_CUST_SCH, WD.IS_EXPORTABLE, WD.IS_DOCUMENTTASK, WD.IS_SUMMARY, WD.CUST_WEIGHTAGE, 
                                WD.CONTRIBUTION_TO_PROJECT,WD.BUDGETED_COST, WD.KEY_TASK_ID, WD.BASELINE_START_DATE, WD.BASELINE_FINISH_DATE, 
                                WD.BASELINE_DURATION,WD.CHECKLIST_ID, WD.DOC_GENO_KEY,WD.GENO_KEY, WD.PART_GENO_KEY,
                                GLP.GENEALOGY_STRING AS PART_GENEALOGY_STRING, WD.DOC_ORGIN_CODE,WD.ORGIN_NAME_CODE, 
                                WD.ORGIN_NAME_CODE + '(' + ORIGIN.ORIGIN_NAME + ')' ORIGIN_NAME , WD.CONSTRAINT_START, 
                                WD.CONSTRAINT_FINISH, WD.CONSTRAINT_CREATED_BY, WD.APR_REQ_CODE, WD.DOC_NO,WD.SHEET_NO, WD.VENDOR_DOC_NO, 
                                WD.CLIENT_DOC_NO, WD.TASK_CHAR_GROUP_ID,WD.SYSTEM_ID, WD.APP_STATUS_CODE, WD.LAST_EDITED_BY,
                                WD.LAST_EDITED_ON, WD.RECIVE_BACK_ON , WD.APPROVED_BY, WD.APPROVED_ON,WD.CLOSED_BY,  WD.CLOSED_ON, 
                                WD.IS_DELAYED, WD.TASK_LEVEL, WD.TASK_CODE, WD.WORK_PERCENT,OS.SI_NO, OS.SYSTEM_CODE, OS.UOM, OS.QTY, 
                                OS.PART_ID,PGM.GROUP_DESC, OS.DESCRIPTION AS PART_DESCR,PGL.GENEALOGY_STRING AS SYS_PART_GENEALOGY_STRING,
                                (SELECT COUNT(*) FROM WBS_OBJECTS WHERE TASK_ID=WD.TASK_ID AND OBJECT_TYPE = 0 AND LINK_TYPE = 1 ) AS HAS_DOCUMENT,
                                WF_TEAM_NAME, GENEALOGY.GENEALOGY_STRING,
                                GL1.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, APR_REQ_DESC, DOC_ORG_MSTR.DESCR AS DOC_ORG_DESC, 
                                CHT.DESCR AS CHECK_LIST_DESC, WD.AREACODE_ID, OA.AREA_CODE, OA.AREA_DESCRIPTION,NEXT_MAND_DATE,
                                'O' AS ROW_STATUS, WD.ACT_START_DATE_MANUAL,WD. ACT_FINISH_DATE_MANUAL,
                                ORDER_MASTER.ORDER_NO, ORDER_MASTER.PROJECT_ENQUIRY,WD.UOM TASK_UOM,WD.CONTRIBUTION_TOWARDS,WD.PROGRESS_VALUE_TYPE,
                                WD.ALPHA_VALUE,WD.BETA_VALUE,WD.BETA_INTERVAL,WD.BETA_DISTRIBUTION_TYPE,
                                WD.BUDGETED_QUANTITY,WD.WEIGHTAGE,WD.CONVERSION_FACTOR,WD.AS_BUILT_QUANTITY  
                                FROM WBS_DETAILS WD  
                                INNER JOIN WBS_HEADER WH ON WH.WBS_ID=WD.WBS_ID 
                                LEFT OUTER JOIN ORDER_MASTER ON ORDER_MASTER.ORDER_ID = WH.ORDER_ID
                                LEFT OUTER JOIN WF_TEAM_MST ON WD.WF_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID 
                                LEFT OUTER JOIN GENEALOGY ON GENEALOGY.GENO_KEY = WD.GENO_KEY 
                                LEFT OUTER JOIN GENEALOGY GL1 ON GL1.GENO_KEY = WD.DOC_GENO_KEY 
                                LEFT OUTER JOIN GENEALOGY GLP ON GLP.GENO_KEY = WD.PART_GENO_KEY 
                                LEFT OUTER JOIN DOC_APR_REQ_CODES_MSTR ON DOC_APR_REQ_CODES_MSTR.APR_REQ_CODE = WD.APR_REQ_CODE 
                                LEFT OUTER JOIN DOC_ORG_MSTR ON CASE DOC_ORG_MSTR.CODE WHEN 'C' THEN 0 WHEN 'V' THEN 1 WHEN 'I' THEN 2 WHEN 'O' THEN 3 END = WD.DOC_ORGIN_CODE 
                                LEFT OUTER JOIN CHKL_TRN_HDR CHT ON CHT.CHKL_TRN_ID= WD.CHECKLIST_ID 
                                LEFT OUTER JOIN ORDER_SYSTEM  OS ON OS.ORD_SYS_ID =  WD.SYSTEM_ID 
                                LEFT OUTER JOIN PART_GROUP_MSTR  PGM ON OS.SYSTEM_CODE = PGM.GROUP_CODE 
                                LEFT OUTER JOIN ORDER_AREA OA ON OA.ORD_AREA_ID = WD.AREACODE_ID AND OA.ORDER_ID = WH.ORDER_ID 
                                LEFT OUTER JOIN GENEALOGY PGL ON PGM.PART_GENO_KEY=PGL.GENO_KEY 
                                LEFT OUTER JOIN ORIGIN ON ORIGIN.ORIGIN_CODE = WD.ORGIN_NAME_CODE AND ORIGIN.ORIGIN = WD.DOC_ORGIN_CODE
                                WHERE 1=0";
 					// GetData reports success as 1. Any other value stops the import with the
 					// returned message.
 					int iRetVal = oTools.GetData(oTools.Native, ssTables, ref ods_Details, ref sMessageReturn);
                    if (iRetVal != 1) throw new Exception(sMessageReturn);
					oImportWizard.iParentTaskIdForSubTasks = iParentTaskIdForSubTasks;
					oImportWizard.iParentTaskLevel = iParentTaskLevel;
					// The merge adds the current TASKS rows and any columns the empty schema table
					// lacks. The wizard therefore receives the existing tasks under the full
					// column set.
					ods_Details.Tables[0].Merge(oDsTasks.Tables["TASKS"]);
					// The table is renamed so that the lookup by "TASKS" on the next line finds
					// it.
					ods_Details.Tables[0].TableName = "TASKS";
					oImportWizard.oDtWBSDetails = ods_Details.Tables["TASKS"];
                    oImportWizard.sOrderNoForImport = sOrderNo;
					oImportWizard.iProjectRevisionId = iProjectRevisionSeries;
					oImportWizard.iWbsID = iWBS_ID;
					oImportWizard.ShowDialog();
					iParentTaskIdForSubTasks = 0;
					if (oImportWizard.bAddSubTaskSucceded && iParentProgStatus == (int)StatusCode.WorkInProgress)
					{
						sMessageReturn = string.Empty;
						iRetVal = -1;
						// bIsForecast stays false unless the parent's EDIT_ACTUAL equals
						// EditActual.Actual.
						if (iEditActual == (int)EditActual.Actual)
						{
							bIsForecast = true;
						}
						Utilities.WBSPublicTools oWbsPublic = new Utilities.WBSPublicTools(ref oTools);
						// Revises the parent as WorkInProgress. Any return value other than 1 is
						// thrown, and the catch shows it.
						iRetVal = oWbsPublic.ReviseTask(iCurrentTaskId, (int)StatusCode.WorkInProgress, false, ref sMessageReturn, bIsForecast);
						if (iRetVal != 1)
						{
							throw new Exception(sMessageReturn);
						}
						sTaskIdsSelected = "";
						sTaskIdsSelected = sTaskIdsSelected + iCurrentTaskId.ToString() + ",";
						RefreshWBS();
						sTaskIdsSelected = "";
					}
					// Resets the form's own flag, which is separate from the wizard's
					// bAddSubTaskSucceded read above.
					bAddSubTaskSucceded = false;
					string[] ssTable = new string[1];
					string[] ssTable1 = new string[1];
					// This refresh runs after every wizard close, in addition to the one on the
					// revised path.
					TraceTreeList(false);
                    RefreshWBS();
				}
			}
			catch (Exception ex)
			{
				// Clears the import parent on failure so that the field does not keep a stale id.
				iParentTaskIdForSubTasks = 0;
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		/// <summary>
		/// Sets iSummeryTask to 1 when some row in table 1 of oDsTasks has this PARENT_ID. It never
		/// sets 0, so the caller's starting value survives otherwise. A non-positive id or an empty
		/// table leaves the flag unchanged and returns true. The method returns false only if
		/// Select throws, and the callers shown ignore the return.
		/// </summary>
		private bool ValidateParentTask(int viTaskId, ref int iSummeryTask)
		{
			string sMessage = string.Empty;
			try
			{
				DataRow[] oDrArray = null;
				if (viTaskId > 0 && oDsTasks.Tables[1].Rows.Count > 0)
				{
					oDrArray = oDsTasks.Tables[1].Select("PARENT_ID=" + viTaskId);
					if (oDrArray != null && oDrArray.Length > 0) iSummeryTask = 1;
				}
				return true;
			}
			catch (Exception ex)
			{
				sMessage = ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Gives the four percent columns of the active view the shared ripbPercentage editor, but
		/// only where no editor is set yet. Existing editors are kept and repeated calls change
		/// nothing.
		/// </summary>
		private void AddPercentageRepositryItems()
		{
			try
			{
				if (iActiveView == 0)
				{
					if (xtlTasks.Columns["PERCENT_COMPLETED"].ColumnEdit == null) xtlTasks.Columns["PERCENT_COMPLETED"].ColumnEdit = ripbPercentage;
					if (xtlTasks.Columns["WORK_PERCENT"].ColumnEdit == null) xtlTasks.Columns["WORK_PERCENT"].ColumnEdit = ripbPercentage;
					if (xtlTasks.Columns["PLANNED_PERCENT"].ColumnEdit == null) xtlTasks.Columns["PLANNED_PERCENT"].ColumnEdit = ripbPercentage;
					if (xtlTasks.Columns["FORECAST_PERCENT"].ColumnEdit == null) xtlTasks.Columns["FORECAST_PERCENT"].ColumnEdit = ripbPercentage;
				}
				else if (iActiveView == 1)
				{
					if (((GridView)gvTasks).Columns["PERCENT_COMPLETED"].ColumnEdit == null) ((GridView)gvTasks).Columns["PERCENT_COMPLETED"].ColumnEdit = ripbPercentage;
					if (((GridView)gvTasks).Columns["WORK_PERCENT"].ColumnEdit == null) ((GridView)gvTasks).Columns["WORK_PERCENT"].ColumnEdit = ripbPercentage;
					if (((GridView)gvTasks).Columns["PLANNED_PERCENT"].ColumnEdit == null) ((GridView)gvTasks).Columns["PLANNED_PERCENT"].ColumnEdit = ripbPercentage;
					if (((GridView)gvTasks).Columns["FORECAST_PERCENT"].ColumnEdit == null) ((GridView)gvTasks).Columns["FORECAST_PERCENT"].ColumnEdit = ripbPercentage;

				}
			}

			catch (Exception ex)
			{
				try
				{
					// Errors are logged, and a failure of the logging itself is swallowed, so the
					// caller never sees an exception.
					oTools.ErrorLog(ex.ToString(), ex.Message, "AddPercentageRepositryItems", this.Name, "WorkBreakdown");
				}
				catch
				{ }
			}
			finally
			{ }
		}
		/// <summary>
		/// Clears the editors of the active view's percent columns. An exception on one column
		/// skips the columns after it in that branch and is only logged.
		/// </summary>
		private void RemovePercentageRepositryItems()
		{
			try
			{
				if (iActiveView == 0)
				{
					xtlTasks.Columns["PERCENT_COMPLETED"].ColumnEdit = null;
					xtlTasks.Columns["WORK_PERCENT"].ColumnEdit = null;
					xtlTasks.Columns["SCHEDULED_PERCENT"].ColumnEdit = null;
					xtlTasks.Columns["FORECAST_PERCENT"].ColumnEdit = null;
				}
				else if (iActiveView == 1)
				{
					((GridView)gvTasks).Columns["PERCENT_COMPLETED"].ColumnEdit = null;
					((GridView)gvTasks).Columns["WORK_PERCENT"].ColumnEdit = null;
					((GridView)gvTasks).Columns["SCHEDULED_PERCENT"].ColumnEdit = null;
					((GridView)gvTasks).Columns["FORECAST_PERCENT"].ColumnEdit = null;
				}
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "RemovePercentageRepositryItems", this.Name, "WorkBreakdown");
				}
				catch
				{ }
			}
			finally
			{ }
		}
		/// <summary>
		/// Copies the selected tree rows into a table and hands it to WBSTools.ShowDetails, which
		/// fills the bulk-update data, regenerated rows, selected ids and details form by ref. With
		/// several tasks selected, the user chooses between a server reload and merging the
		/// regenerated rows. With one task, the name is checked and the form's changes are applied
		/// or the tree is refreshed.
		/// </summary>
		private void ShowTaskProperties()
		{
            // Used only when the trace file does not exist yet, as its first line.
            string[] sFilePathString = {DateTime.Now.ToString()};
            try
            {
                int iRetVal = -1;
                int iTaskDetailForm = -1;
                int iTaskId = -1;
                string sErrorString = string.Empty;
                string sMessageReturn = string.Empty;
                DataSet ods_Link = new DataSet();
                DataSet ds = new DataSet();
                DataTable oDtIndividual = new DataTable();
                DataTable oDtSelected = new DataTable();
                DataTable oDtonlyOne = null;
                DataTable dtReregenatedNodes = null;
				DataSet ds1 = new DataSet();     
                WBSTools oWbsTool = null;
                frmTaskDetails objTaskDetails = null;
				int iFocusedColumn = 0; // column of the focused grid row

				DataRow[] oSrcDr = null; // to hold the focused TASK's ParentID
				#region Write time for every call (Troubleshooting)
				// AppendAllText adds no newline, so later timestamps run together on one line
				// after the first.
				if (File.Exists(sFilePathUpdate)) File.AppendAllText(sFilePathUpdate, DateTime.Now.ToString());
				else File.WriteAllLines(sFilePathUpdate, sFilePathString);
				#endregion
				// Events stay off until the outer finally, which also runs after the early return
				// below.
				EnableDisableEvents(false);
				#region Build a table of the selected tasks
				// Clone copies only the schema. The rows always come from the tree list, whichever
				// view is active.
				DataTable oDtTemp = ((DataView)xtlTasks.DataSource).ToTable().Clone();
				foreach (TreeListNode oNode in xtlTasks.Selection)
				    oDtTemp.ImportRow(((DataView)oNode.TreeList.DataSource).ToTable().Rows[oNode.Id]);
				#endregion
				if (oDtTemp == null || oDtTemp.Rows.Count == 0) return;
				ds.Tables.Add(oDtTemp);                
                if (oWbsTool == null) oWbsTool = new WBSTools(ref oTools);
				// None gives 0 and Locked gives 1. Any other mode leaves -1.
				if (eOperationMode == OperationMode.None) iTaskDetailForm = 0;
				else if (eOperationMode == OperationMode.Locked) iTaskDetailForm = 1;

				EnableDisableEvents(false);
				oWbsTool.ShowDetails(ds, ref oDsBulkTaskUpdate, ref dtReregenatedNodes, ref sTaskIdsSelected, ref objTaskDetails, iAdvancedView,iApplythisViewID,  iActiveView, iLinkOrReferd, icorres, iTaskDetailForm); 
					if (xtlTasks.Selection.Count > 1)
					{
						if (sTaskIdsSelected.Length > 0)
						{
							// Yes reloads the listed tasks from the server. No merges the rows
							// that ShowDetails regenerated.
							if (MessageBox.Show(MsgManager.GetMessage("M_760"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								bRefresh = false;
								iRetVal = -1;
								DataSet ods1 = new DataSet();
								DataSet ods = new DataSet();
								sMessageReturn = string.Empty;
								if (oNucleus_WBS == null) oNucleus_WBS = new MOML.cWorkBreakdownStructure(ref oTools);
								//Getting the structure of parameter
								if (oNucleus_WBS.GetSchemaWBSFilter(ref ods, ref sMessageReturn) != ReturnCode_Nucleus.Success)
									throw new Exception(sMessageReturn);
								// The filter row carries condition 4 with the comma list of ids
								// returned by ShowDetails.
								DataRow oDr = ods.Tables["INPUT_MAIN"].NewRow();
								oDr["CONDITION"] = 4;
								oDr["VALUE"] = sTaskIdsSelected;
								ods.Tables["INPUT_MAIN"].Rows.Add(oDr);
								ods.AcceptChanges();
								if (sViewColumns.Trim().Length == 0) ReadVisibleColumns();
								// The extra field is added once; a later call finds it already in
								// sViewColumns.
								if (sFieldName.Length > 0 && !("," + sViewColumns + ",").Contains("," + sFieldName + ",")) sViewColumns = sViewColumns + "," + sFieldName;
								// This is a substring test, so any column name containing one of
								// these three texts turns bView on.
								if (sViewColumns.Contains("STAGE_NAME") || sViewColumns.Contains("SENT_TO") || sViewColumns.Contains("SENT_DATE")) bView = true;
								else bView = false;
								iRetVal = (int)oNucleus_WBS.GetTaskList(iWBS_ID, sViewColumns.Split(",".ToCharArray()), bView, ref ods1, ref ods, ref sMessageReturn);
								if (iRetVal == (int)ReturnCode_Nucleus.Success)
								{
									// Only a non-empty TASKS result is merged. Otherwise the tree
									// keeps its current rows.
									if (ods1 != null && ods1.Tables.Count > 0 && ods1.Tables.Contains("TASKS") && ods1.Tables["TASKS"].Rows.Count > 0)
									{
										// In the extended view the old rows of the reloaded
										// tasks are removed first: the merge would not replace
										// them and the tasks would be listed twice.
										if (bView) RemoveTaskRows(ods1.Tables["TASKS"]);
										oDsTasks.Tables["TASKS"].Merge(ods1.Tables["TASKS"]);
										// AcceptChanges leaves the merged rows with no pending
										// RowState.
										oDsTasks.AcceptChanges();

									}
								}
								else throw new Exception(sMessageReturn);
								bRefresh = true;
							}
							else
							{
								// Any failure here, such as a null dtReregenatedNodes, is ignored
								// and the tree keeps its rows.
								try
								{
									// In the extended view the old rows go first, as on the Yes path.
									if (bView) RemoveTaskRows(dtReregenatedNodes);
									oDsTasks.Tables["TASKS"].Merge(dtReregenatedNodes.Copy());
								}
								catch (Exception)
								{
								}
							}
						}
						// Restores the saved tree state whichever answer was given.
						LoadTreeGridState();

					}
					else if (xtlTasks.Selection.Count == 1)
					{
						try
						{
							IsTskDetails_OperationSucc = false;
							int[] iTaskIds = new int[1];
							int iGenoKey = -1;
							int iDocGenoKey = -1;
							DataSet oDs = new DataSet();
							iTaskId = int.Parse(xtlTasks.Selection[0]["TASK_ID"].ToString());
							bool bRevised;
							// The keys start at -1 and keep that value only when no row matches.
							// TryParse writes 0 for an empty or non-numeric value.
							if (oDsTasks != null && oDsTasks.Tables.Count > 1 && oDsTasks.Tables[1].Rows.Count > 0)
							{
								DataRow[] oDr = oDsTasks.Tables[1].Select("TASK_ID=" + iTaskId);
								if (oDr != null && oDr.Length > 0)
								{
									int.TryParse(oDr[0]["GENO_KEY"].ToString(), out iGenoKey);
									int.TryParse(oDr[0]["DOC_GENO_KEY"].ToString(), out iDocGenoKey);
								}
								oDs.Merge(oDr);
							}
							sErrorString = string.Empty;
							// Commits a pending cell edit so that the TASK_NAME check reads the
							// edited value.
							xtlTasks.PostEditor();
							if (iActiveView == 0 && !(oTools.CompileSQL(xtlTasks.Selection[0]["TASK_NAME"].ToString()).Length > 0))
							{
								throw new Exception("Please specify a valid task name.");
							}
							if (CheckEmptyValuesinTable(oDs.Tables[0], "TASK_NAME", ref sErrorString)) throw new Exception("Please specify a valid task name.");
							sErrorString = null;
							iTaskIds[0] = iTaskId;
							bRevised = false;
							// Selection changes and this task's WBS events are switched off. The
							// finally below switches both back on, even after an error.
							bEnableSelectionChange = false;
							EnableDisableWbsEvents(false, iTaskId);
							// save the tree state
							SaveTreeGridState();
							bRevised = objTaskDetails.bRevised;
							if (iActiveView == 1 && iAdvancedView == 1) iTaskIDforGroup = iTaskId;
							try
							{


								// A revised task reloads the whole structure. Otherwise the form's
								// values are applied to the existing rows.
								if (bRevised)
								{
									//check revision succ bRevised - If bRevised=true then writing code here to refresh the task after 'Task revision'
								 
									bSortOrder = true;
									RefreshWBS();


								}
								else
								{
									UpdateTaskDetails(objTaskDetails);
									if (iActiveView == 1 && iAdvancedView == 1)
									{
										// In the advanced grid view, the custom values are
										// recomputed for every row of the edited task.
										DataRow[] oFilterRow = oDsTasks.Tables["TASKS"].Select("TASK_ID=" + objTaskDetails.iTask_ID);
										foreach (DataRow oDr in oFilterRow)
										{
											setCustomValues(oDr);
										}
									}
									
									// Refresh here to show the task name in the xtlTreeList
									DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e = new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(xtlTasks.FocusedNode, xtlTasks.FocusedNode);
									// Calls the focus handler directly with the same node as old
									// and new, so that the tree shows the updated name without a
									// focus change.
									xtlTasks_FocusedNodeChanged(this, e);
									
									if (iAdvancedView > 0)
									{
										// Runs only in an advanced view, with the genealogy keys
										// read above.
										ValidateAndRefresh(iGenoKey, iDocGenoKey, iTaskId);
									}
								} // end_ else if (bRevised)
								oDgR_TaskDetails = objTaskDetails.DialogResult;
							}//2nd try ends
							catch (Exception)
							{
                                // This Cancel lasts only if objTaskDetails is null, because the
                                // finally overwrites it from the form.
                                oDgR_TaskDetails = DialogResult.Cancel;
							}
							finally
							{ 
							 if(objTaskDetails != null)
							 {
								 oDgR_TaskDetails = objTaskDetails.DialogResult;
							 objTaskDetails.Dispose();
							 }

							}
							LoadTreeGridState();
						}//1st try ends
						catch (Exception e)
						{
							MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						finally
						{
						   bEnableSelectionChange = true;
                           EnableDisableWbsEvents(true, iTaskId);
                            // A collection is forced after the details form is disposed.
                            System.GC.Collect();
                            System.GC.WaitForPendingFinalizers();
                            // Resets iLinkOrReferd after the single-task path only.
                            iLinkOrReferd = 0;
						}
					}//2nd else if ends
            }
            catch (Exception oException)
            {
                try
                {
                    // Errors outside the single-task path are logged, not shown to the user.
                    oTools.ErrorLog(oException.ToString(), oException.Message, "ShowTaskProperties", this.Name, "WorkBreakdown");
                }
                catch
                { }                
            }
            finally
            {
				// Runs on every exit, including the early return when nothing is selected.
				EnableDisableEvents(true);
                sFilePathString = null;
            }
		}
	} // end of main class frmWBSMain
}
