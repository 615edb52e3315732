/*
 * Gatekeepers for the task commands of the work breakdown form: each ValidateAnd method checks the
 * form's state and either shows a message from WMsg.MsgManager or passes the command to a form
 * method such as ShowAddSubTask, ShowInsertTask, ExecuteFunction, Route or a WBSTools call. Every
 * ValidateAnd method first requires iWBS_ID > 0, and many then check txtIssueStatus.Tag, the view
 * mode in iActiveView and iAdvancedView, the selection and iOrderId. Selection data comes from
 * GetSelectedRows through an stSelTask, or straight from the xtlTasks tree or gvTasks grid. The
 * scheduling methods also set the shared flags iSheduleStartWorkFlow, iScheduleOnly and bRefresh,
 * which the methods they call can read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;

using Nucleus_GateWay;
using Shared;
using Utilities;
using Workflow;
using cWorkFlow = Workflow.cWorkFlow;

namespace WorkBreakdown
{
	#region Namespaces

	/// <summary>
	/// This is the Main Form, which consists of the Task Grid/Tree. This class contains the declaration and definition of the class frmWBSMain.
	/// It derives from the System.Windows.Forms.Form.
	/// </summary>

	#endregion Namespaces
	public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS
	{
		#region FormEvents

		/// <summary>
		/// Opens the add sub task dialog only when exactly one task is selected and the issue
		/// status tag is set and not 2. For both iHasChild values the rule works out the same: a
		/// task with iStatus 4 is always allowed, and any other task is allowed only when
		/// iAdvancedView is not 2. For example, iHasChild 0, iStatus 1 and iAdvancedView 2 shows
		/// M_4566. An iHasChild value other than 0 or 1 does nothing and shows no message.
		/// </summary>
		private void ValidateAndAddSubTask(int iIsSummaryTask)
		{
			DataTable oSelRows = new DataTable();
			// objSelTask is built around oSelRows, and the counts read below (iSelTask, iHasChild,
			// iStatus) are the ones GetSelectedRows leaves in it.
			stSelTask objSelTask = new stSelTask(oSelRows);
			try
			{
				if (!(this.iWBS_ID > 0))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// A missing or empty tag shows M_1462. A tag that is not a number makes
				// Convert.ToInt32 throw, and nothing in this method catches it.
				if (txtIssueStatus.Tag != null && txtIssueStatus.Tag.ToString().Length > 0)
				{
					if (Convert.ToInt32(txtIssueStatus.Tag) != 2)
					{
						GetSelectedRows(ref objSelTask);

						if (objSelTask.iSelTask > 0)
						{
							// More than one selected task shows M_3329, and no selection shows
							// M_3327.
							if (objSelTask.iSelTask == 1)
							{
								if (objSelTask.iHasChild == 1)
								{

									if (objSelTask.iStatus != 4)
									{
										if (iAdvancedView != 2)
										{
											ShowAddSubTask(iIsSummaryTask);
										}
										else
											MessageBox.Show(WMsg.MsgManager.GetMessage("M_4566"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
									}
									else
									{
										ShowAddSubTask(iIsSummaryTask);
									}
								}
								else if (objSelTask.iHasChild == 0)
								{
									if (objSelTask.iStatus == 4)
									{
										ShowAddSubTask(iIsSummaryTask);
									}
									else if (iAdvancedView != 2)
									{
										ShowAddSubTask(iIsSummaryTask);
									}
									else
										MessageBox.Show(WMsg.MsgManager.GetMessage("M_4566"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
							}
							else
								MessageBox.Show(WMsg.MsgManager.GetMessage("M_3329"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

						}
						else
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_3327"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_4183"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_1462"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				oSelRows = null;
			}
		}

		/// <summary>
		/// viOperation 0 inserts before the selected node and 1 inserts after it. Any other value
		/// passes every check and then does nothing.
		/// </summary>
		private void ValidateAndInsertTask(int viOperation)
		{
			if (!(this.iWBS_ID > 0))
			{
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (txtIssueStatus.Tag != null && txtIssueStatus.Tag.ToString().Length > 0)
			{
				if (Convert.ToInt32(txtIssueStatus.Tag) != 2)
				{
					// Only the tree view (iActiveView 0) outside iAdvancedView 2 can insert.
					// Selection is counted on xtlTasks directly, not through GetSelectedRows, so
					// exactly one tree node must be selected (zero shows M_3299, more shows
					// M_3330).
					if (iActiveView == 0 && (iAdvancedView != 2))
					{
						if (xtlTasks.Selection.Count > 0)
						{
							if (xtlTasks.Selection.Count == 1)
							{
								if (viOperation == 0)
									ShowInsertTask(frmTaskDetails.OperationMode.InsertBefore);
								else if (viOperation == 1)
									ShowInsertTask(frmTaskDetails.OperationMode.InsertAfter);
							}
							else
								MessageBox.Show(WMsg.MsgManager.GetMessage("M_3330"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_3299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_9497"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_4183"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_1462"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// viOperation selects the command: 0 indent, 1 outdent, 2 move up, 3 move down. In the
		/// tree view all four reach ExecuteFunction. In the grid view only moving is allowed. The
		/// tree branch does not test iAdvancedView, so iAdvancedView 2 is caught only when
		/// iActiveView is not 0.
		/// </summary>
		private void ValidateAndMoveIndent(int viOperation)
		{
			if (!(this.iWBS_ID > 0))
			{
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (iActiveView == 0)
			{
				if (xtlTasks.Selection.Count > 0)
				{
					//Indent task
					if (viOperation == 0)
						ExecuteFunction("Indent");
					//Outdent task
					else if (viOperation == 1)
						ExecuteFunction("Outdent");
					//Move Up task
					else if (viOperation == 2)
						ExecuteFunction("MoveUp");
					//Move Down task
					else if (viOperation == 3)
						ExecuteFunction("MoveDown");
					else
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_4299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2825"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if ((iActiveView == 1) && (iAdvancedView != 2))
			{
				// In the grid view, any viOperation other than 2 or 3 (indent, outdent or an
				// unknown value) falls to the else branch. That branch runs no command and only
				// chooses which message to show.
				if (gvTasks.SelectedRowsCount > 0)
				{
					if (viOperation == 2)
						ExecuteFunction("MoveUp");
					//Move Down task
					else if (viOperation == 3)
						ExecuteFunction("MoveDown");
					else
					{
						int[] iSelRowHandles = (grdTasks.FocusedView as GridView).GetSelectedRows();
						DataRow oRow = (grdTasks.FocusedView as GridView).GetDataRow(iSelRowHandles[0]);
						// Clone copies only the schema of the bound DataView's table, so oDt ends
						// up holding just the imported selected rows.
						DataTable oDt = ((System.Data.DataView)grdTasks.DataSource).ToTable().Clone();
						for (int ir = 0; ir < iSelRowHandles.Length; ir++)
						{
							oDt.ImportRow((grdTasks.FocusedView as GridView).GetDataRow(iSelRowHandles[ir]));
						}
						// If any selected row has IS_SUMMARY 0 the warning M_9492 is shown,
						// otherwise M_17191. For example, selecting one summary row and one detail
						// row shows M_9492.
						DataRow[] dr = oDt.Select("IS_SUMMARY=0");
						if (dr != null && dr.Length > 0)
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_9492"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						else
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_17191"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2825"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (iAdvancedView == 2)
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_4165"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

		}

		/// <summary>
		/// Pastes the clipboard contents in the special mode. It is blocked only when iAdvancedView
		/// is 2 and the grid view (iActiveView 1) is active together; either condition alone still
		/// allows the paste.
		/// </summary>
		private void ValidateAndPasteSpecial()
		{
			try
			{
				if (!(this.iWBS_ID > 0))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (txtIssueStatus.Tag != null && txtIssueStatus.Tag.ToString().Length > 0)
				{
					if (Convert.ToInt32(txtIssueStatus.Tag) != 2)
					{
						if ((iAdvancedView != 2) || (iActiveView != 1))
						{
							// The clipboard is a file at sClipBoardFileName, so an empty clipboard
							// is detected by the file being absent (M_4014).
							if (File.Exists(this.sClipBoardFileName))
								ExecuteFunction("PasteSpecial");
							else
								MessageBox.Show(WMsg.MsgManager.GetMessage("M_4014"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_2352"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_4183"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_1462"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exp)
			{
				// Any exception, including a non-numeric status tag, is logged under the toolbar
				// handler's name rather than shown. A failure while logging is swallowed so that
				// it cannot escape the handler.
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "bbiPasteSpecial_ItemClick", "frmWBSMain", "WorkBreakdown");
				}
				catch { }
			}
		}

		/// <summary>
		/// Same checks as ValidateAndPasteSpecial, but a missing clipboard file shows M_2393 and
		/// nothing here catches an exception.
		/// </summary>
		private void ValidateAndPaste()
		{
			if (!(this.iWBS_ID > 0))
			{
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (txtIssueStatus.Tag != null && txtIssueStatus.Tag.ToString().Length > 0)
			{
				if (Convert.ToInt32(txtIssueStatus.Tag) != 2)
				{
					if ((iAdvancedView != 2) || (iActiveView != 1))
					{
						if (File.Exists(this.sClipBoardFileName))
							ExecuteFunction("Paste");
						else
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_2393"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_2352"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_4183"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_1462"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Sends the selected tasks to WBSTools.UpdateApprovalStatusCode as the only table of a new
		/// DataSet, together with iOrderId.
		/// </summary>
		private void ValidateAndUpdateAppStatus()
		{
			DataTable oSelRows = new DataTable();
			stSelTask objSelTask = new stSelTask(oSelRows);

			DataSet oDsToAddCodes = new DataSet();
			WBSTools oWBSTools = null;
			int iProcFailed = -1;
			string sProcFailedMsg = string.Empty;

			try
			{

				if (!(this.iWBS_ID > 0))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				GetSelectedRows(ref objSelTask);

				if (objSelTask.iSelTask > 0)
				{
					oDsToAddCodes.Tables.Add(objSelTask.oDtSelTasks);
					if (oWBSTools == null) oWBSTools = new WBSTools(ref oTools);
					iProcFailed = oWBSTools.UpdateApprovalStatusCode(oDsToAddCodes, this.iOrderId, ref sProcFailedMsg);

					// A failure is raised only when the call returns -1 and also supplies a
					// message. A -1 with an empty message passes silently. The exception is not
					// caught here, so it goes up to the caller.
					if (iProcFailed == (-1) && sProcFailedMsg.Length > 0)
					{
						throw new Exception(sProcFailedMsg);
					}

				}
				else
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2826"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				oSelRows = null;
			}
		}

		/// <summary>
		/// The inner try means an exception from AddRelatedItem is shown to the user with its own
		/// text (when that text is not empty) and then logged. The early return for a missing WBS
		/// still passes through the outer finally.
		/// </summary>
		private void ValidateAndAddRelatedItem()
		{
			DataTable oSelRows = new DataTable();
			stSelTask objSelTask = new stSelTask(oSelRows);
			string sMessage = string.Empty;
			try
			{
				try
				{
					if (!(this.iWBS_ID > 0))
					{
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					AddRelatedItem();
				}
				catch (Exception exp)
				{
					sMessage = exp.Message.ToString();
					if (sMessage.Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					try
					{
						oTools.ErrorLog(exp.ToString(), exp.Message.ToString(), "ValidateAndAddRelatedItem", this.Name, "Workbreakdown");
					}
					catch { }
				}
			}
			finally
			{
				oSelRows = null;
			}
		}

		/// <summary>
		/// Numbering needs at least one selected task (else M_2825) and an order (iOrderId &gt; 0,
		/// else M_4071), checked in that order.
		/// </summary>
		private void ValidateAndGenerateNumber()
		{
			DataTable oSelRows = new DataTable();
			stSelTask objSelTask = new stSelTask(oSelRows);

			try
			{

				if (!(this.iWBS_ID > 0))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				GetSelectedRows(ref objSelTask);


				if (objSelTask.iSelTask > 0)
				{
					if (this.iOrderId > 0)
					{
						// Errors from GenerateNumberforTask are only logged and are not shown to
						// the user.
						try
						{
							GenerateNumberforTask();
						}
						catch (Exception exp)
						{
							try
							{
								oTools.ErrorLog(exp.ToString(), exp.Message, "frmWBSMain", this.Name, "WorkBreakDown");
							}
							catch { }
						}
						finally
						{
						}
					}
					else
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_4071"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2825"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			finally
			{
				oSelRows = null;
			}
		}

		/// <summary>
		/// Schedules and starts the selected tasks through WBSTools.SheduleandStart.
		/// </summary>
		private void ValidateAndScheduleStart()
		{
			WBSPublicTools oTools_Public = new WBSPublicTools(ref oTools);
			string strErrorMessage = string.Empty;
			Workflow.cWorkFlow oWorkflow = new cWorkFlow(ref oTools);
			bool bOperationCancel = false;
			int iRet = 0;
			int iIsStart = -1;
			// The flag is set to 1 before any check, so it stays 1 even when the method returns
			// early. ValidateAndSchedule sets it back to 0.
			this.iSheduleStartWorkFlow = 1;
			bool isMandatoryLinksExist = false;
			DataTable oSelRows = new DataTable();
			stSelTask objSelTask = new stSelTask(oSelRows);
			int iCntExp = 0;
			DataSet oDsToAddCodes = new DataSet();
			cSecurity oSecurity = new cSecurity(ref oTools);
			NucleusEnumerators.ReturnCode_Nucleus enumResult = NucleusEnumerators.ReturnCode_Nucleus.ACCESS_FAILED;
			bool bOperationSuccess = false;
			DataTable oDtSumParts = new DataTable();
			string strRetMsg = string.Empty;
			DialogResult DR;
			NucleusEnumerators.SecurityAccess eSecurityLevel = new NucleusEnumerators.SecurityAccess();
			WBSTools oWBSTools = null;
			try
			{
				if (!(this.iWBS_ID > 0))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				GetSelectedRows(ref objSelTask);

				// Unlike ValidateAndUpdateAppStatus, the selection count is not checked, so an
				// empty selection table can reach ValidateRelatedTask and SheduleandStart.
				if (this.iOrderId > 0)
				{
					oDsToAddCodes.Tables.Add(objSelTask.oDtSelTasks);
					if (oWBSTools == null) oWBSTools = new WBSTools(ref oTools);
					// A result of 0 from ValidateRelatedTask for the Start operation stops the
					// command with M_17005 before anything is scheduled.
					if (ValidateRelatedTask(NucleusEnumerators.Task.Start_Complete.Start, ref strErrorMessage) == 0)
					{
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_17005"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}

					iRet = oWBSTools.SheduleandStart(oDsToAddCodes, this.iOrderId, ref strErrorMessage, ref iIsStart);

					// As with the other WBSTools calls, -1 plus a message becomes an exception.
					// There is no catch in this method, so the caller receives it.
					if (iRet == -1 && strErrorMessage.Length > 0)
					{
						throw new Exception(strErrorMessage);
					}

					// iIsStart begins at -1, so the grid is refreshed and its saved tree/grid
					// state reloaded unless SheduleandStart reports a value of 1 or more. bRefresh
					// is cleared before the Refresh command runs.
					if (iIsStart < 1)
					{
						this.bRefresh = false;
						ExecuteFunction("Refresh");
						LoadTreeGridState();
					}
				}
				else
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_4071"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				oTools_Public = null;
				oWorkflow = null;
				oSelRows = null;
			}
		}

		/// <summary>
		/// Starts the workflow for the selected tasks. Every exception, including the one built
		/// from StartWF's error message, ends up in the catch and is shown as an information
		/// message.
		/// </summary>
		private void ValidateAndStartWF()
		{
			WBSPublicTools oTools_Public = new WBSPublicTools(ref oTools);
			string strErrorMessage = string.Empty;
			Workflow.cWorkFlow oWorkflow = new cWorkFlow(ref oTools);
			WBSTools oWbsTools = null;
			DataTable oSelRows = new DataTable();
			DataSet oDsToAddCodes = new DataSet();
			stSelTask objSelTask = new stSelTask(oSelRows);
			int iRes = 0;
			int iIsStart = -1;
			bool isMandatoryLinksExist = false;
			DataRow oRow;
			bool bRefreshNeeded = true;
			DataSet dsWorkFlowAddRes = new DataSet();
			int iDelegateOperation = 0;

			cSecurity oSecurity = new cSecurity(ref oTools);
			NucleusEnumerators.ReturnCode_Nucleus enumResult = NucleusEnumerators.ReturnCode_Nucleus.ACCESS_FAILED;
			bool bOperationSuccess = false;
			DataTable oDtSumParts = new DataTable();
			string strRetMsg = string.Empty;
			DialogResult DR;
			NucleusEnumerators.SecurityAccess eSecurityLevel = new NucleusEnumerators.SecurityAccess();
			try
			{
				if (!(this.iWBS_ID > 0))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				bool bShowWorkSpace = false;
				
				GetSelectedRows(ref objSelTask);

				oDsToAddCodes.Tables.Add(objSelTask.oDtSelTasks);
				// An empty selection is rejected here, before WBSTools is created, with M_3299.
				if (oDsToAddCodes.Tables[0].Rows.Count == 0)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_3299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				
				if (oWbsTools == null) oWbsTools = new WBSTools(ref oTools);
				// StartWorkflow is set on this fresh WBSTools instance before StartWF is called,
				// so the call sees the flag.
				oWbsTools.StartWorkflow = true;

				iRes = oWbsTools.StartWF(oDsToAddCodes, this.iOrderId, ref strErrorMessage, ref bShowWorkSpace, ref iIsStart, ref bRefreshNeeded);

				if (iRes == -1 && strErrorMessage.Length > 0)
				{
					throw new Exception(strErrorMessage);
				}

				// When StartWF asks for the workspace, chkTaskInfo is unchecked and the user's
				// place in the view is kept.
				if (bShowWorkSpace)
				{
					chkTaskInfo.Checked = false;
					if (iActiveView == 1)		// Grid view
					{
						// The first time, the grid helper is created and saves the current view
						// information. On later calls the existing helper restores what it saved
						// earlier.
						if (gridViewRefreshHelper == null)
						{
							gridViewRefreshHelper = new GridViewRefreshHelper(gvTasks, oTools, "TASK_ID");
							gridViewRefreshHelper.SaveViewInfo();	// SAVE THE VIEW INFORMATION
						}
						else
						{
							gridViewRefreshHelper.LoadViewInfo();	// RESTORE THE VIEW INFORMATION
						}
					}
					else	// Tree View
					{
						TreeListNode oSelNode = null;
						if (iSelectedTask > 0)
						{
							// Reselects the task with the id in iSelectedTask in the tree. If that
							// node is no longer found the method returns at once, which also skips
							// the refresh below.
							oSelNode = this.xtlTasks.FindNodeByFieldValue("TASK_ID", this.iSelectedTask);
							if (oSelNode == null)
								return;
							this.xtlTasks.Selection.Clear();
							this.xtlTasks.MakeNodeVisible(oSelNode);
							this.xtlTasks.FocusedNode = oSelNode;
							oSelNode.Selected = true;
						}
					}
				}
				// Unchecks chkTaskInfo again when both flags are set. This matters only if the box
				// was checked again between here and the block above.
				if (bShowWorkSpace && bRefreshNeeded)
				{
					chkTaskInfo.Checked = false;
				}
				// Same refresh rule as in ValidateAndScheduleStart: it runs unless iIsStart comes
				// back as 1 or more.
				if (iIsStart < 1)
				{
					this.bRefresh = false;
					ExecuteFunction("Refresh");
					LoadTreeGridState();
				}
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Schedules without starting by running ApproveSelectedTasks with iScheduleOnly set to 1,
		/// and clears iSheduleStartWorkFlow first.
		/// </summary>
		private void ValidateAndSchedule()
		{
			DataTable oSelRows = new DataTable();
			stSelTask objSelTask = new stSelTask(oSelRows);

			this.iSheduleStartWorkFlow = 0;
			try
			{
				if (!(this.iWBS_ID > 0))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (this.iOrderId > 0)
				{
					try
					{
						// iScheduleOnly is restored to 0 in the finally block, so the flag never
						// stays set after this call, even when ApproveSelectedTasks throws. Errors
						// are logged, not shown.
						this.iScheduleOnly = 1;
						ApproveSelectedTasks();

					}
					catch (Exception exp)
					{
						try
						{
							oTools.ErrorLog(exp.Message, exp.ToString(), "ValidateAndSchedule", this.Name, "WBSMain");
						}
						catch { }
					}
					finally
					{
						this.iScheduleOnly = 0;
					}
				}
				else
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_4071"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				oSelRows = null;
			}

		}

		/// <summary>
		/// Only the WBS check happens here. Selection and order checks, if any, belong to
		/// FlushWorkflow.
		/// </summary>
		private void ValidateAndFlushWF()
		{
			DataTable oSelRows = new DataTable();

			stSelTask objSelTask = new stSelTask(oSelRows);
			int iCntExp = 0;
			try
			{

				if (!(this.iWBS_ID > 0))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				FlushWorkflow();
			}
			finally
			{
				oSelRows = null;
			}
		}

		/// <summary>
		/// Showing a workflow needs an order, exactly one selected task (none shows M_3244, more
		/// shows M_3328) and that task must not be a summary.
		/// </summary>
		private void ValidateAndShowWF()
		{
			DataTable oSelRows = new DataTable();
			stSelTask objSelTask = new stSelTask(oSelRows);
			int iCntExp = 0;
			try
			{

				if (!(this.iWBS_ID > 0))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				GetSelectedRows(ref objSelTask);

				if (this.iOrderId > 0)
				{
					if (objSelTask.iSelTask > 0)
					{
						if (objSelTask.iSelTask == 1)
						{
							// TryParse leaves iCntExp at 0 when IS_SUMMARY cannot be parsed, so a
							// null or non-numeric value is treated as a non-summary task and the
							// workflow is shown.
							Int32.TryParse(objSelTask.oDtSelTasks.Rows[0]["IS_SUMMARY"].ToString(), out iCntExp);
							if (iCntExp == 0)
							{
								string strErrMsg = string.Empty;
								// The overload that takes only an error string is called. A false
								// result shows the message it returns.
								if (!ShowWorkflow(ref strErrMsg))
									MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							else
								MessageBox.Show(WMsg.MsgManager.GetMessage("M_3463"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_3328"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_3244"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_4071"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				oSelRows = null;
			}
		}

		/// <summary>
		/// After the WBS check, the selected tasks are handed to Route when there is at least one.
		/// With no selection M_2826 is shown. CalledFromWBSMain is set on this method's own
		/// cWorkFlow instance.
		/// </summary>
		private void ValidateAndSend()
		{
			bool bOperationCancel = false;
			bool bIsWorkflowTool = false;
			int iRet = -1;
			int iDelegateOperation = -1;
			int iResult = -1;
			int iOperationCancel = 0;
			string strErrMssg = string.Empty;
			List<string> lstTask = new List<string>();
			DataTable oSelRows = new DataTable();
			stSelTask objSelTask = new stSelTask(oSelRows);
			Workflow.cWorkFlow oWorkflow = new cWorkFlow(ref oTools);
			cSecurity oSecurity = new cSecurity(ref oTools);
			NucleusEnumerators.ReturnCode_Nucleus enumResult = NucleusEnumerators.ReturnCode_Nucleus.ACCESS_FAILED;
			DataSet oDsCollection = new DataSet(); // Handles record for work breakdown and implosion
			NucleusEnumerators.SecurityAccess eSecurityLevel = new NucleusEnumerators.SecurityAccess();
			WBSPublicTools oTools_Public = new WBSPublicTools(ref oTools);
			DocumentTools oDocTool;
			frmMessageBox frmMssgBox = null;
			int dropReasonId = 0;
			Workflow.cWorkFlow oWorkFlowA = new cWorkFlow(ref oTools);
			Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
			bool bCanResend = false;
			DataSet dsRecordsResend = new DataSet();
			int iResend = -1;
			int iHandleDeleteResult = -1;
			int iIsError = -1;
			try
			{
				if (!(this.iWBS_ID > 0))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				GetSelectedRows(ref objSelTask);

				oWorkflow.CalledFromWBSMain = true;

				if (objSelTask.iSelTask > 0)
				{
					if (objSelTask.iSelTask > 0)
					{
						this.Route();
					}
				}
				else
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2826"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			finally
			{
				oSelRows = null;
				oWorkflow = null;
				lstTask = null;
			}
		}

		/// <summary>
		/// Opens the quick workflow tab for the workspace described by the first row of the first
		/// table. riCancelClicked is written only when ShowWorkFlow returns 1, so on failure the
		/// caller's value is left as it was.
		/// </summary>
		private void ShowWorkflow(System.Data.DataSet oDsWorkSpaceDetails, ref int riCancelClicked)
		{
			string strErrMsg = "";
			int iRes = -1;
			int iCancel = -1;

			CommonSearch oCommonSearch = new CommonSearch(ref oTools);
			Workflow.cWorkFlow oWorkflow = new cWorkFlow(ref oTools);

			try
			{
				// An empty SEQUENCE, which also covers DBNull because its ToString is empty,
				// becomes -1. Otherwise the text must parse as an integer. For example, "3"
				// selects sequence 3.
				if (oDsWorkSpaceDetails.Tables[0].Rows[0]["SEQUENCE"].ToString() != string.Empty)
				{
					oCommonSearch.iSelectedSequence = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["SEQUENCE"].ToString());
				}
				else
				{
					oCommonSearch.iSelectedSequence = -1;
				}
				oCommonSearch.sObj = "link";

				iRes = oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Quick, oDsWorkSpaceDetails, Workflow.cWorkFlow.SendUIOption.WBS, ref iCancel, ref strErrMsg);

				// Any result other than 1 shows the error text from ShowWorkFlow as a warning and
				// returns without setting riCancelClicked.
				if (iRes != 1)
				{
					MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				else
				{
					riCancelClicked = iCancel;
				}

			}
			catch (System.Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "ShowWorkflow", this.Name, "Framework");
				}
				catch { }
			}
		}
		#endregion FormEvents
	}
}
