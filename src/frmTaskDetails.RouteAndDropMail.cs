/*
 * Handles routing, dropped mail, and document replace and attach actions for the task details
 * form. Routing starts in nbiRoute_LinkClicked, which refreshes the shared oDsWorkflow dataset.
 * When HasWorkflow does not return 1, it either resumes a single active document workflow through
 * ShowWorkflow or offers to start one through StartWorkflowOnSend, and it caches the user's
 * answer. Otherwise it validates the send and either closes the route through CloseRoute, which
 * reads oDsWorkflow, or forwards it through RouteWorkflow. A drag onto the drop label passes
 * through HandleDragEnter first; lblDropBox_DragDrop then saves a dragged virtual file in the temp
 * folder and adds it as a correspondence document.
 */
#pragma warning disable AD0130

using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Text;
using Shared;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Wizard;
using System.IO;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using System.Xml.Serialization;
#pragma warning disable AD0001 // Analyzer 'Microsoft.CodeAnalysis.Diagnostics.NamedTypeAnalyzer' threw an exception of type 'System.NullReferenceException'
namespace WorkBreakdown
{
#pragma warning restore AD0001 // Analyzer 'Microsoft.CodeAnalysis.Diagnostics.NamedTypeAnalyzer' threw an exception of type 'System.NullReferenceException'
	public partial class frmTaskDetails : System.Windows.Forms.Form
	{
		#region Event

		#region Route Link Clicked
		/// <summary>
		/// To route the person on the sequence
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void nbiRoute_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			Workflow.cSendObjects oSenObj = new Workflow.cSendObjects(ref oTools);
			Utilities.WBSPublicTools oWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
			Utilities.DocumentTools oDocumentTools;
			int iOpCacheValue = 0;
			Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
			Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
			bool bIsAuthorized = false;
			DataSet oDsDocumentDet = new DataSet();
			// iRouteID and iSequence stay -1 when the workspace row has no parsable value, and
			// iSequence also stays -1 when the SEQUENCE column is absent.
			int iRouteID = -1;
			int iSequence = -1;
			int iCancelClicked = -1;
			try
			{
				// oWBSTools is created only when the form field is still null, and is then kept on
				// the form for later calls.
				if (oWBSTools == null)
					oWBSTools = new WBSTools(ref oTools);

				List<string> arrlstTaskId = new List<string>();
				DataSet oDs_WorkFlow = new DataSet();
				arrlstTaskId.Add(Convert.ToString(iTask_ID.ToString()));

				// Loads workflow rows for this single task. oDsWorkflow is replaced only when the
				// call returns a positive count; otherwise it keeps what it held before, and
				// CloseRoute later reads it.
				if (oWBSTools.GetWorkFolwDetails(arrlstTaskId, ref oDs_WorkFlow, ref sErr) > 0)
				{
					oDsWorkflow = oDs_WorkFlow.Copy();
				}
				arrlstTaskId = null;
				oDs_WorkFlow = null;

				if (oWBSFunctions == null)
					oWBSFunctions = new WBSFunctions(ref oTools);

				// The status 1 and status 0 branches below return on every prompt outcome. They
				// fall through to the send validation only when the cached choice is something
				// other than 0, 1 or 2. A task whose status is neither 0 nor 1 goes straight to
				// the validation.
				if (oWBSFunctions.HasWorkflow(iTask_ID, false) != 1)
				{
					if (iTaskStatus == 1)
					{
						oDocumentTools = new Utilities.DocumentTools(ref oTools);
						// The cached choice drives the flow: 0 asks the user, 1 starts the
						// workflow without asking, and 2 shows M_17251 without asking. For
						// example, answering Yes with the don't-show box ticked stores 1, so the
						// next click goes straight to StartWorkflowOnSend.
						oDocumentTools.GetCachedOperationOnSend(ref iOpCacheValue, 6);
						if (iOpCacheValue == 0)
						{
							DialogResult oDlgRet = DialogResult.None;
							Utilities.frmMessageBox frmCWrkFlow = null;
							int iMBResult = -1;
							int iSelectedIndex = -1;
							string[] asFilters = new string[1];
							int iRetVal = -1;
							DataSet oDsWF = new DataSet();

							// Finds distinct workflow runs with WF_RUN.STATUS 0 on this task's
							// objects of type 0 and link type 0. The task ID is inserted directly
							// into the query text.
							asFilters[0] = "*, SELECT DISTINCT WF_TEAM_ID,WBSO.OBJECT_ID " +
										" FROM WBS_OBJECTS WBSO " +
										" INNER JOIN WF_RUN ON WF_RUN.OBJECT_ID=WBSO.OBJECT_ID " +
										" WHERE WBSO.TASK_ID = " + iTask_ID + " AND WBSO.OBJECT_TYPE = 0 " +
										" AND WF_RUN.STATUS=0 AND WBSO.LINK_TYPE=0 ";


							iRetVal = oTools.GetData(oTools.Native, asFilters, ref oDsWF, ref sErr);

							// Exactly one matching row means a single run, which is resumed. Zero
							// rows or several rows both fall through to the start or assign prompt
							// below.
							if (oDsWF != null && oDsWF.Tables.Count > 0 && oDsWF.Tables[0].Rows.Count > 0)
							{
								if (oDsWF.Tables[0].Rows.Count == 1)
								{
									// The selected OBJECT_ID is the document whose stage, routing
									// and sequence are checked next.
									iSelectedIndex = oTools.ConvertToInt(oDsWF.Tables[0].Rows[0]["OBJECT_ID"].ToString());

									// A negative return is a lookup failure, and bIsAuthorized
									// false means the user is not in the active stage. Either
									// throw lands in the outer catch, which only writes the error
									// log.
									if (oWorkFlow.CurrUsrInActStage(iSelectedIndex, "DOC", ref bIsAuthorized, ref sErr) < 0)
										throw new Exception(sErr);
									if (!bIsAuthorized)
										throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17244"), 708009, true));

									//Checking current user is last user or not
									Workflow.cWorkFlow.SequenceStatus eSeqStatus = Workflow.cWorkFlow.SequenceStatus.NotLastUser;
									oDocTools = new Document.DocumentTools(ref oTools);
									// Workspace data supplies ROUTING_ID and, when present,
									// SEQUENCE. A return below 1 or an empty result aborts the
									// routing.
									if (oDocTools.GetDocumentWorkspaceData(iSelectedIndex, ref oDsDocumentDet, ref sErr) < 1)
										throw new Exception(sErr);
									if (oDsDocumentDet != null && oDsDocumentDet.Tables.Count > 0 && oDsDocumentDet.Tables[0].Rows.Count > 0)
									{
										int.TryParse(oDsDocumentDet.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRouteID);
										if (oDsDocumentDet.Tables[0].Columns.Contains("SEQUENCE"))
											int.TryParse(oDsDocumentDet.Tables[0].Rows[0]["SEQUENCE"].ToString(), out iSequence);
									}
									else
									{
										throw new Exception(WMsg.MsgManager.GetMessage("M_9255"));
									}

									// A return of 1 with LastUserName status means the current
									// login is last in the route sequence, so routing on is
									// refused. Any return other than 1 is treated as an error with
									// M_17243.
									if (oWorkFlow.IsLastUserInSequence(iRouteID, oTools.LoginName, ref eSeqStatus, iSequence) == 1)
									{
										if (eSeqStatus == Workflow.cWorkFlow.SequenceStatus.LastUserName)
											throw new Exception(WMsg.MsgManager.GetMessage("M_17245"));
									}
									else
									{
										throw new Exception(WMsg.MsgManager.GetMessage("M_17243"));
									}

									bool bISSeq = false;
									List<string> arrlstObj = new List<string>();
									arrlstObj.Add(Convert.ToString(iSelectedIndex));
									// On failure the method returns without opening the route
									// dialog, and the warning appears only if sErr carries text.
									if (oWorkFlow.GetWorkFlowDetails("DOC", ref arrlstObj, ref bISSeq, ref sErr) != 1)
									{
										if (sErr.Length > 0)
											MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
										return;
									}

									// ShowWorkflow opens the route options for the document, and
									// the method returns right after whatever the dialog result.
									ShowWorkflow(oDsDocumentDet, ref iCancelClicked);

									return;
								}

								// The prompt wording depends on txtWF. A non-empty value gives the
								// "no active workflow" text; an empty value gives the "no workflow
								// assigned" text.
								if (txtWF.Text != null && txtWF.Text.Length > 0)
								{
									frmCWrkFlow = new Utilities.frmMessageBox(ref oTools, 0, "There is no active workflow assigned to this task. Do you want to start workflow now?", ref iMBResult);
								}
								else
									frmCWrkFlow = new Utilities.frmMessageBox(ref oTools, 0, "There is no workflow assigned to this task. Do you want to assign workflow now?", ref iMBResult);
							}
							else
							{
								if (txtWF.Text != null && txtWF.Text.Length > 0)
								{
									frmCWrkFlow = new Utilities.frmMessageBox(ref oTools, 0, "There is no active workflow assigned to this task. Do you want to start workflow now?", ref iMBResult);
								}
								else
									frmCWrkFlow = new Utilities.frmMessageBox(ref oTools, 0, "There is no workflow assigned to this task. Do you want to assign workflow now?", ref iMBResult);
							}

							// An iMessageBoxResult of 0 counts as Yes, and any other value counts
							// as No.
							frmCWrkFlow.sFrom = "AssignWorkflow";
							frmCWrkFlow.ShowDialog();
							if (frmCWrkFlow.iMessageBoxResult == 0)
								oDlgRet = DialogResult.Yes;
							else
								oDlgRet = DialogResult.No;

							if (oDlgRet == DialogResult.Yes)
							{
								// Only a ticked don't-show box (iDontShow 1) makes the Yes answer
								// sticky as 1. iDontShow 0 writes 0, so the prompt appears again
								// next time.
								if (frmCWrkFlow.iDontShow == 1)
									iOpCacheValue = 1;
								else if (frmCWrkFlow.iDontShow == 0)
									iOpCacheValue = 0;

								oDocumentTools.SetCachedOperationOnSend(iOpCacheValue, 6);

								StartWorkflowOnSend();
								return;
							}
							else if (oDlgRet == DialogResult.No)
							{
								// The No path caches 2 instead, which makes later clicks skip
								// straight to the M_17251 notice.
								if (frmCWrkFlow.iDontShow == 1)
									iOpCacheValue = 2;
								else if (frmCWrkFlow.iDontShow == 0)
									iOpCacheValue = 0;

								oDocumentTools.SetCachedOperationOnSend(iOpCacheValue, 6);
								MessageBox.Show(WMsg.MsgManager.GetMessage("M_17251"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
						}
						else
						{
							if (iOpCacheValue == 1)
							{
								StartWorkflowOnSend();
								return;
							}
							else if (iOpCacheValue == 2)
							{
								MessageBox.Show(WMsg.MsgManager.GetMessage("M_17251"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
						}
					}
					// Status 0 runs the same steps as status 1, but it first requires
					// AllowStartWFWithoutScheduling to return 1. Any other result shows M_17252
					// and stops.
					if (iTaskStatus == 0)
					{
						int iResult = -1;
						iResult = oWBSPublicTools.AllowStartWFWithoutScheduling();
						if (iResult != 1)
						{
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_17252"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						oDocumentTools = new Utilities.DocumentTools(ref oTools);
						// This reads the same cached choice with the same argument as the status 1
						// branch, so a saved answer applies to both statuses.
						oDocumentTools.GetCachedOperationOnSend(ref iOpCacheValue, 6);
						if (iOpCacheValue == 0)
						{
							DialogResult oDlgRet = DialogResult.None;
							Utilities.frmMessageBox frmCWrkFlow = null;
							int iMBResult = -1;
							int iSelectedIndex = -1;
							string[] asFilters = new string[1];
							int iRetVal = -1;
							DataSet oDsWF = new DataSet();

							asFilters[0] = "*, SELECT DISTINCT WF_TEAM_ID,WBSO.OBJECT_ID " +
										" FROM WBS_OBJECTS WBSO " +
										" INNER JOIN WF_RUN ON WF_RUN.OBJECT_ID=WBSO.OBJECT_ID " +
										" WHERE WBSO.TASK_ID = " + iTask_ID + " AND WBSO.OBJECT_TYPE = 0 " +
										" AND WF_RUN.STATUS=0 AND WBSO.LINK_TYPE=0 ";

							iRetVal = oTools.GetData(oTools.Native, asFilters, ref oDsWF, ref sErr);

							if (oDsWF != null && oDsWF.Tables.Count > 0 && oDsWF.Tables[0].Rows.Count > 0)
							{
								// The same single-run rule as in the status 1 branch applies: only
								// exactly one row resumes the existing workflow.
								if (oDsWF.Tables[0].Rows.Count == 1)
								{
									iSelectedIndex = oTools.ConvertToInt(oDsWF.Tables[0].Rows[0]["OBJECT_ID"].ToString());

									if (oWorkFlow.CurrUsrInActStage(iSelectedIndex, "DOC", ref bIsAuthorized, ref sErr) < 0)
										throw new Exception(sErr);
									if (!bIsAuthorized)
										throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17244"), 708009, true));

									//Checking current user is last user or not
									Workflow.cWorkFlow.SequenceStatus eSeqStatus = Workflow.cWorkFlow.SequenceStatus.NotLastUser;
									oDocTools = new Document.DocumentTools(ref oTools);
									if (oDocTools.GetDocumentWorkspaceData(iSelectedIndex, ref oDsDocumentDet, ref sErr) < 1)
										throw new Exception(sErr);
									if (oDsDocumentDet != null && oDsDocumentDet.Tables.Count > 0 && oDsDocumentDet.Tables[0].Rows.Count > 0)
									{
										int.TryParse(oDsDocumentDet.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRouteID);
										if (oDsDocumentDet.Tables[0].Columns.Contains("SEQUENCE"))
											int.TryParse(oDsDocumentDet.Tables[0].Rows[0]["SEQUENCE"].ToString(), out iSequence);
									}
									else
									{
										throw new Exception(WMsg.MsgManager.GetMessage("M_9255"));
									}

									// The last-user check here matches the status 1 branch: the
									// last user is refused, and a return other than 1 throws
									// M_17243.
									if (oWorkFlow.IsLastUserInSequence(iRouteID, oTools.LoginName, ref eSeqStatus, iSequence) == 1)
									{
										if (eSeqStatus == Workflow.cWorkFlow.SequenceStatus.LastUserName)
											throw new Exception(WMsg.MsgManager.GetMessage("M_17245"));
									}
									else
									{
										throw new Exception(WMsg.MsgManager.GetMessage("M_17243"));
									}
									bool bISSeq = false;
									List<string> arrlstObj = new List<string>();
									arrlstObj.Add(Convert.ToString(iSelectedIndex));
									if (oWorkFlow.GetWorkFlowDetails("DOC", ref arrlstObj, ref bISSeq, ref sErr) != 1)
									{
										if (sErr.Length > 0)
											MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
										return;
									}

									ShowWorkflow(oDsDocumentDet, ref iCancelClicked);
									return;
								}

								if (txtWF.Text != null && txtWF.Text.Length > 0)
								{
									frmCWrkFlow = new Utilities.frmMessageBox(ref oTools, 0, "There is no active workflow assigned to this task. Do you want to start workflow now?", ref iMBResult);
								}
								else
									frmCWrkFlow = new Utilities.frmMessageBox(ref oTools, 0, "There is no workflow assigned to this task. Do you want to assign workflow now?", ref iMBResult);
							}
							else
							{
								if (txtWF.Text != null && txtWF.Text.Length > 0)
								{
									frmCWrkFlow = new Utilities.frmMessageBox(ref oTools, 0, "There is no active workflow assigned to this task. Do you want to start workflow now?", ref iMBResult);
								}
								else
									frmCWrkFlow = new Utilities.frmMessageBox(ref oTools, 0, "There is no workflow assigned to this task. Do you want to assign workflow now?", ref iMBResult);
							}

								frmCWrkFlow.sFrom = "AssignWorkflow";
								frmCWrkFlow.ShowDialog();
								if (frmCWrkFlow.iMessageBoxResult == 0)
									oDlgRet = DialogResult.Yes;
								else
									oDlgRet = DialogResult.No;

								if (oDlgRet == DialogResult.Yes)
								{
									if (frmCWrkFlow.iDontShow == 1)
										iOpCacheValue = 1;
									else if (frmCWrkFlow.iDontShow == 0)
										iOpCacheValue = 0;

									oDocumentTools.SetCachedOperationOnSend(iOpCacheValue, 6);

									// bIsStartWF is set only on this status-0 prompt path before
									// StartWorkflowOnSend runs.
									bIsStartWF = true;

									StartWorkflowOnSend();

									return;

								}
								else if (oDlgRet == DialogResult.No)
								{
									if (frmCWrkFlow.iDontShow == 1)
										iOpCacheValue = 2;
									else if (frmCWrkFlow.iDontShow == 0)
										iOpCacheValue = 0;

									oDocumentTools.SetCachedOperationOnSend(iOpCacheValue, 6);
									MessageBox.Show(WMsg.MsgManager.GetMessage("M_17251"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
									return;
								}
						}
						else
						{
							// A cached 1 starts the workflow without setting bIsStartWF, unlike
							// the prompted Yes path above.
							if (iOpCacheValue == 1)
							{
								StartWorkflowOnSend();
								return;
							}
							else if (iOpCacheValue == 2)
							{
								MessageBox.Show(WMsg.MsgManager.GetMessage("M_17251"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
						}
					}
				}//End iHasWF != 1
				// ValidateOnSend checks the refreshed oDsWorkflow together with the trimmed
				// TASK_NAME value. Any result other than 1 closes the route instead of forwarding
				// it.
				if (oSenObj.ValidateOnSend(Workflow.cWorkFlow.SendOption.Normal, oDsWorkflow, GetValue("TASK_NAME", UICustomizationDSColumns.VALUE.ToString(),
					ref sUICErr).Trim(), ref sErr) != 1)
				{
					CloseRoute(Workflow.cWorkFlow.SendOption.Normal);
					return;
				}

				// Forwarding also needs RouteForwardValidation to pass. RouteWorkflow then opens
				// on the route options tab with the normal send option.
				if (RouteForwardValidation(Workflow.cWorkFlow.SendOption.Normal))
					RouteWorkflow(Workflow.cWorkFlow.DefaultWorkflowTab.RouteOptions, false, Workflow.cWorkFlow.SendOption.Normal);
			}
			catch (Exception ex)
			{
				// The outer catch only logs. Messages carried by the exceptions thrown above are
				// not shown to the user, and a failure while logging is swallowed.
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "nbiRoute_LinkClicked", Name, "WorkBreakDown");
				}
				catch
				{
					;
				}
			}
		}
		#endregion

		#region Show WorkFlow
		/// <summary>
		/// Opens the route-options workflow dialog for one document's workspace row. The dataset
		/// must hold a table with at least one row, which the caller checks. riCancelClicked is
		/// updated only when ShowWorkFlow returns 1.
		/// </summary>
		private void ShowWorkflow(DataSet oDsWorkSpaceDetails, ref int riCancelClicked)
		{
			string sErr = "";
			int iRetVal = -1;
			int iRetCancel = -1;
			Workflow.CommonSearch oSearch = new Workflow.CommonSearch(ref oTools);
			Workflow.cWorkFlow oWFlow = new Workflow.cWorkFlow(ref oTools);

			try
			{
				// A missing or empty SEQUENCE gives -1. A non-numeric value makes Convert.ToInt32
				// throw, and the catch shows that as a warning.
				if (oDsWorkSpaceDetails.Tables[0].Columns.Contains("SEQUENCE") && oDsWorkSpaceDetails.Tables[0].Rows[0]["SEQUENCE"].ToString() != string.Empty)
					oSearch.iSelectedSequence = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["SEQUENCE"].ToString());
				else
				{
					oSearch.iSelectedSequence = -1;
				}

				iRetVal = oSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.RouteOptions, oDsWorkSpaceDetails, Workflow.cWorkFlow.SendUIOption.UI, ref iRetCancel, ref sErr);
				// A return other than 1 shows sErr and leaves riCancelClicked as the caller passed
				// it.
				if (iRetVal != 1)
				{
					MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				riCancelClicked = iRetCancel;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "ShowWorkflow", this.Name, "Framework");
				}
				catch
				{
					;
				}
			}
		}
		#endregion

		#region close route
		/// <summary>
		/// Marks the task's workflow rows complete through cWorkFlow.CloseRoute, using the rows
		/// that nbiRoute_LinkClicked loaded into oDsWorkflow.
		/// </summary>
		private void CloseRoute(Workflow.cWorkFlow.SendOption eSendOption)
		{
			string sErr = string.Empty;
			try
			{
				Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
				DataTable oDtMarkAsComplete = new DataTable();

				if (oDsWorkflow != null && oDsWorkflow.Tables.Count > 0 && oDsWorkflow.Tables[0].Rows.Count > 0)
				{
					// Works on a copy, so oDsWorkflow itself is not changed. AcceptChanges marks
					// every copied row unchanged before the table is passed on.
					oDtMarkAsComplete = oDsWorkflow.Tables[0].Copy();
					oDtMarkAsComplete.AcceptChanges();
					if (oDtMarkAsComplete != null && oDtMarkAsComplete.Rows.Count > 0)
					{
						if (oWorkFlow.CloseRoute(oDtMarkAsComplete, ref sErr) == 1)
						{
							// A finished route is recorded in iRefreshWSAftRoute before the form
							// closes. If CloseRoute returns anything other than 1, nothing is
							// shown and the form stays open.
							iRefreshWSAftRoute = 1;
							this.Close();
						}
					}
				}
				else
				{
					// With no workflow rows, Normal sends get message M_3709 and other send
					// options get a fixed text.
					if (eSendOption == Workflow.cWorkFlow.SendOption.Normal)
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_3709"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					else
						MessageBox.Show("Selected task is not available in your workspace.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{

				// An exception with an empty message skips the message box but is still logged.
				if (ex.Message.Length > 0)
					MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Workflow");
				}
				catch { ; }
			}
		}
		#endregion

		#region Search Area
		/// <summary>
		/// Specifies value of Area from Master
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnArea_Click(object sender, EventArgs e)
		{
			SelectArea();
		}
		#endregion

		#region txtBudgettedHrs_Validating
		private void txtBudgettedHrs_Validating(object sender, CancelEventArgs e)
		{
			if (GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() != string.Empty &&
				GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != string.Empty)
			{
				if (Convert.ToDecimal(GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) != Convert.ToDecimal(GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString()))
				{
				}
			}
		}
		#endregion

		/// <summary>
		/// OverrideResourceDuration
		/// </summary>
		private void OverrideResourceDuration()
		{
			// All exceptions in this method are swallowed, so it ends silently on any failure.
			string sErr = "";
			decimal decContribution = 0;
			decimal dManHourRate = 0;
			decimal dTotalCost = 0;
			try
			{
				// The cost reset and the clearing of the contribution's KEY_FIELD happen on every
				// call, even when the method returns early below.
				SetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
				SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.KEY_FIELD.ToString(), string.Empty, ref sUICErr);
				if (GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != string.Empty)
					decContribution = Convert.ToDecimal(GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));

				Utilities.OrderTools oOw = new Utilities.OrderTools(ref oTools);

				// With no resource rows the method returns after the resets above, leaving the
				// group rows and oDrTaskRow untouched.
				if (oDsResources.Tables[0].Rows.Count == 0)
					return;

				// Durations are zeroed and rows marked O become U. The change is carried by the
				// ROW_STATUS column, because AcceptChanges below clears each DataRow's own state.
				foreach (DataRow dr in oDsResources.Tables[0].Rows)
				{
					dr["DURATION"] = 0;
					if (dr["ROW_STATUS"].ToString() == "O")
					{
						dr["ROW_STATUS"] = "U";
					}
				}
				oDsResources.Tables[0].AcceptChanges();

				foreach (DataRow dr in oDsResGrpDetails.Tables[0].Rows)
				{
					dr["DURATION"] = 0;
					if (dr["ROW_STATUS"].ToString() == "O")
					{
						dr["ROW_STATUS"] = "U";
					}
				}
				oDsResGrpDetails.Tables[0].AcceptChanges();

				// A blank or zero contribution leaves the cost at 0 and skips the rate lookup.
				if (decContribution == 0)
					return;

				// Any return from Get_ManHourRate other than -1 is treated as success.
				if (oOw.Get_ManHourRate(iOrder_ID, ref dManHourRate, ref sErr) != -1)
				{
					// Cost is the contribution times the order's man-hour rate. For example, 12.5
					// × 40 = 500 is stored as "500.00" and copied back into oDrTaskRow as a
					// decimal with ROW_STATUS U.
					dTotalCost = decContribution * dManHourRate;
					SetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), dTotalCost.ToString("0.00"), ref sUICErr);
					oDrTaskRow["BUDGETED_COST"] = GetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) == null || GetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() == "" ? 0 : Convert.ToDecimal(GetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));
					oDrTaskRow["ROW_STATUS"] = "U";
					oDrTaskRow.AcceptChanges();
				}
			}
			catch { ; }
		}


		/// <summary>
		/// Specifies direction of move type Stage Up or Stage Down 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnUp_Click(object sender, EventArgs e)
		{
			// MoveStageUpDown receives the direction as the text UP or DOWN.
			MoveStageUpDown("UP");
		}
		/// <summary>
		/// Specifies direction of move type Stage Up or Stage Down 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDown_Click(object sender, EventArgs e)
		{
			MoveStageUpDown("DOWN");
		}

		#region Replace Documents

		private void cmnuReplace_Click(object sender, EventArgs e)
		{
			try
			{
				// Old revisions cannot be replaced: sDenyOldRevisionMsg is shown and nothing
				// changes.
				if (bIsCalledForOldRevision)
				{
					MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// On the related-items tab, exactly one row must be selected and its OBJECT_TYPE
				// must be Document. The correspondence tab calls DocumentReplace without these
				// checks.
				if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
				{
					GridView oGridView = gdcDoc.FocusedView as GridView;

					// The check GetSelectedRows()[0] >= 0 rejects group rows, which the grid
					// reports with negative row handles.
					if (!(oGridView.FocusedValue != null && oGridView.SelectedRowsCount >= 1 && oGridView.GetSelectedRows()[0] >= 0))
					{
						MessageBox.Show("Please select at least one document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					if (oGridView.FocusedValue != null)
					{
						if (oGridView.SelectedRowsCount > 1)
						{
							MessageBox.Show("Please select only one document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
						if (oGridView.SelectedRowsCount == 1)
						{
							DataRow oDr = null;
							oDr = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
							if (Convert.ToInt32(oDr["OBJECT_TYPE"].ToString()) != (int)Enumerators.WorkBreakdown.ObjectType.Document)
							{
								MessageBox.Show("Selected object is not a document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}

						}
					}


					DocumentReplace(Enumerators.WorkBreakdown.ObjectType.Document);
				}
				else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
				{
					DocumentReplace(Enumerators.WorkBreakdown.ObjectType.Correspondence);
				}
			}
			catch (Exception ex)
			{
				try
				{
					// Errors here are only written to the log.
					oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
				}
				catch
				{
					;
				}
			}
		}

		#endregion

		#region Attachment - Add Document from an Existing Document

		/// <summary>
		/// Open a dialog box to select a document or mail to
		///	attach with this WBS task.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tsmIAttachments_Click(object sender, EventArgs e)
		{
			try
			{
				// Requires write access, checked in view mode. After the attach dialog,
				// Display_Documents redraws the document list.
				if (IsAttachementValid(WSecurity.CSecurity.SecurityAccess.Write, OperationMode.View))
				{
					DocumentDetailsAttachments(Shared.Enumerators.WorkBreakdown.ObjectType.Document);

					Display_Documents();
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
		#endregion

		#region To Handle Drag Enter
		/// <summary>
		/// To Handle Drag Enter
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleDragEnter(object sender, DragEventArgs e)
		{
			try
			{
				// files is reset on every drag enter, so it holds paths only while a plain file
				// drop is in progress.
				files = null;
				// FileGroupDescriptor marks virtual files, such as dragged mail items, that have
				// no path on disk. Both these and plain file drops are accepted as copies; any
				// other data is refused.
				if (e.Data.GetDataPresent("FileGroupDescriptor"))
				{
					e.Effect = DragDropEffects.Copy;
				}
				else if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					e.Effect = DragDropEffects.Copy;
					files = (string[])e.Data.GetData(DataFormats.FileDrop);

				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			catch
			{
				;
			}
		}
		#endregion

		#region To Handle Drag Enter for lable
		/// <summary>
		/// To Handle Drag Enter for lable
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lblDropBox_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				HandleDragEnter(sender, e);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region Drop the mail from Outlook Mail View
		/// <summary>
		/// Drop the mail from Outlook Mail View
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lblDropBox_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// Without edit permission the drop is refused. The message shown depends on
				// whether WBS or task editing is denied, and no message appears if both flags
				// allow editing.
				if (Det_Edit_Perm == Details_Edit_Permission.No_Permission)
				{
					if (!(b_CanEditWbs))
						MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					else if (!(b_CanEditTask))
						MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// For a virtual file drop, the RenPrivateMessages format sends the user to the
				// plain new-correspondence dialog instead of reading the file.
				if (e.Data.GetDataPresent("FileGroupDescriptor"))
				{
					bool b = e.Data.GetDataPresent("RenPrivateMessages");
					if (b)
					{
						ShowAddNewCorrenspondence(-1, -1, string.Empty, false, -1, -1, -1, string.Empty);
					}
					else
					{
						Stream Contents = (Stream)e.Data.GetData("FileGroupDescriptor");
						Byte[] filebytes = new Byte[512];
						// Only the first 512 bytes of the descriptor are read, so the name below
						// must end within them.
						Contents.Read(filebytes, 0, 512);

						//It makes sure that addition of only one message at a time.
						if (filebytes[0] > 1)
						{
							MessageBox.Show("Please select one attachment at a time. ", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						StringBuilder Filename = new StringBuilder("");

						// The name is read one byte per character starting at offset 76, until a
						// zero byte or the end of the buffer. Multi-byte characters are therefore
						// not rebuilt.
						for (int index = 76; index < filebytes.Length && filebytes[index] != 0; index++)
						{
							Filename.Append(Convert.ToChar(filebytes[index]));
						}
						Contents.Close();
						string sPath = Path.GetTempPath();

						// GetFileName drops any folder part of the dragged name. The check below
						// returns silently unless the full path lies inside the temp folder and is
						// longer than it, which also rejects an empty name.
						string sFileName = Path.GetFileName(Filename.ToString());
						string sBaseFullPath = Path.GetFullPath(sPath);
						if (!sBaseFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
							sBaseFullPath += Path.DirectorySeparatorChar;
						string sTargetFullPath = Path.GetFullPath(Path.Combine(sBaseFullPath, sFileName));
						if (!sTargetFullPath.StartsWith(sBaseFullPath, StringComparison.OrdinalIgnoreCase) || sTargetFullPath.Length <= sBaseFullPath.Length)
							return;

						// sAddDocFilePath and sFileInfo are form fields, so the saved path and
						// name stay set after this handler returns.
						sAddDocFilePath = sTargetFullPath;
						sFileInfo = sFileName;

						// The file body comes from the FileContents format. A null stream ends the
						// drop before any file is written, and an object that is not a
						// MemoryStream makes the cast throw, which the catch shows.
						MemoryStream oMS = (MemoryStream)e.Data.GetData("FileContents", true);
						if (oMS == null) return;
						byte[] fileBytes = new byte[oMS.Length];
						oMS.Position = 0;
						// The whole stream is copied into one array and then written to the temp
						// path with FileMode.Create, which replaces any file of the same name.
						oMS.Read(fileBytes, 0, (int)oMS.Length);

						// Here, I create a local file and save the attachment there
						FileStream oFS = new FileStream(sAddDocFilePath, FileMode.Create);
						oFS.Write(fileBytes, 0, fileBytes.Length);
						oFS.Close();

						tempFile = new FileInfo(sAddDocFilePath);
						// tempFile and iDragAttach 1 record that the document comes from a dragged
						// temp file.
						iDragAttach = 1;
						Document.frmAddDocument frmAddDocument = new Document.frmAddDocument();
						AppLink.WrenchOutlookLink oAppLink = new AppLink.WrenchOutlookLink();
						DataSet oDsSelectedItem = new DataSet();
						DataSet oDsPropValues = new DataSet();
						// The currently selected mails are fetched before the add dialog opens.
						// They are later passed to UpdateCorresDetails together with the new
						// document ID.
						oDsSelectedItem = oAppLink.Get_SelectedMails(Convert.ToInt32(Enumerators.Option.View), ref sErr);

						if (System.IO.File.Exists(sAddDocFilePath))
						{
							eAddFileType = Enumerators.AddFileType.Mail;
							// The dialog is set up as a task mail document for this order and task
							// revision, with MailDirection -1.
							frmAddDocument = new Document.frmAddDocument(ref oTools, sAddDocFilePath, eAddFileType);
							frmAddDocument.CallingFromWorksspace = 1;
							frmAddDocument.DocumentNo = "";
							frmAddDocument.OrderNo = sOrderNo;
							frmAddDocument.OrderID = iOrder_ID;
							frmAddDocument.IsTaskDocument = 1;
							frmAddDocument.TaskRevNo = iTaskRevNo;
							frmAddDocument.CalledForTask = 1;

							frmAddDocument.TaskID = ITask_ID;
							frmAddDocument.CalledForCorrespondence = 1;
							frmAddDocument.MailDirection = -1;
							frmAddDocument.BringToFront();
							frmAddDocument.ShowDialog();

							int iDocumentID = frmAddDocument.DocumentID;
							// Only a positive DocumentID from the dialog updates the
							// correspondence details and refreshes the correspondence list.
							if (iDocumentID > 0)
							{
								UpdateCorresDetails(iDocumentID, oDsSelectedItem);
								Display_Correspondence();
							}
						}
					}
				}
				else if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					// A plain file drop opens the same new-correspondence dialog with default
					// arguments.
					ShowAddNewCorrenspondence(-1, -1, string.Empty, false, -1, -1, -1, string.Empty);
				}
			}
			catch (Exception ex)
			{
				// Any failure during the drop is shown as an information message.
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		#endregion

		#endregion

    }
}
