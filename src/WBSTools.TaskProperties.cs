/*
 * Opens the task details dialog modally for one task, in two ways. The first overload can reuse a
 * form the caller passes by reference. It fetches the task's full details through the gateway and
 * appends start and end times to a log file. The second overload always builds a fresh form inside
 * a using block. It seeds the form's on-load table from the task's row in the supplied TASKS table
 * and also passes routing ids. Both overloads copy the caller's DataSet into the form, map mode
 * and link or correspondence flags, then block on ShowDialog. Exceptions are shown in a message
 * box and logged.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Linq;

namespace WorkBreakdown
{
	public partial class WBSTools
	{

		#region - - - - - - - - - - new implimentation for frm task detail form call - - - - - - - - - -

		/// <summary>
		/// The form is created only when the caller passes null. It is assigned back through the
		/// ref parameter, so the caller keeps that instance for later calls.
		/// </summary>
		public void ShowTaskDetails_Properties(int iMode, ref frmTaskDetails oTaskDetails, int iWBS_ID, int iLinkOrReferd, int icorres, int iWbsrevNo, DataSet oDsTasks, int iTaskid, int iSummary, int iOrderid, int iLevel, int iIs4Document, frmTaskDetails.OperationMode eOperMode)
		{
			// Logging failures are swallowed so a missing or locked log file never stops the
			// dialog.
			try
			{ System.IO.File.AppendAllText(Application.StartupPath + "\\TaskLoadTime.txt", "\r\nFORM NAME : WBSTools " + "\r\nEVENT : ShowTaskDetails_Properties " + " \r\nStart Time : " + DateTime.Now + "\r\n"); }
			catch { }
			try
			{
				#region - - - - - - - - show wait cursur - - - - - - - -
				Cursor.Current = Cursors.WaitCursor;
				#endregion
				int[] arr;
				int iGenoKey = -1;
				int iDocGenoKey = -1;

				string sErrorMessage = string.Empty;
				DataSet dsTaskDetail = new DataSet();

				#region - - - - - - - - - add new row for single task - - - - - - - - -
				if (oDsTasks != null && oDsTasks.Tables.Count > 1 && oDsTasks.Tables["TASKS"].Rows.Count > 0)
				{
					// The filter is built from the integer id, for example "TASK_ID=42". No match
					// yields an empty array, not null.
					DataRow[] drSelected = oDsTasks.Tables["TASKS"].Select("TASK_ID=" + iTaskid);
					if (drSelected != null && drSelected.Length > 0)
					{
						// If parsing fails, TryParse writes 0, so the -1 default survives only
						// when no row matched.
						int.TryParse(drSelected[0]["GENO_KEY"].ToString(), out iGenoKey);
						int.TryParse(drSelected[0]["DOC_GENO_KEY"].ToString(), out iDocGenoKey);
					}
					dsTaskDetail.Merge(drSelected);
				}
				#endregion

				arr = new int[1];
				arr[0] = iTaskid;

				if (oTaskDetails == null)
				{
					oTaskDetails = new frmTaskDetails(ref arr, ref oTools);
				}

				bool bFormRevised = false;

				// Two separate copies are made, so edits on one do not reach the other or the
				// caller's DataSet.
				oTaskDetails.ODsTasks = oDsTasks.Copy();
				oTaskDetails.ODsTasksOriginal = oDsTasks.Copy();
				oTaskDetails.IWBS_ID = iWBS_ID;
				oTaskDetails.iWbsrevNo = iWbsrevNo;

				// When the task is absent the method returns without showing the dialog. The
				// finally block still restores the cursor.
				DataRow[] dr = oDsTasks.Tables["TASKS"].Select("TASK_ID=" + iTaskid);
				if (dr == null || dr.Length == 0)
				{
					return;
				}

				#region - - - - - - - - - - get task component detail - - - - - - - -

				List<Shared.NucleusEnumerators.Task.TaskProperties> oListTaskProerpties = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
				string sMessage = string.Empty;

				DataSet ds = new DataSet();

				if (oNucleus_Task == null)
					oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

				oListTaskProerpties.Add(Shared.NucleusEnumerators.Task.TaskProperties.ALL);

				// TASK_REVNO from the selected row picks the revision. A non-successful return
				// code becomes an exception carrying the gateway's message, which the catch below
				// displays.
				if (!(oNucleus_Task.GetTaskDetails(iTaskid, Convert.ToInt32(dr[0]["TASK_REVNO"]), oListTaskProerpties, ref ds, ref sMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful))
				{
					throw new Exception(sMessage);
				}

				if (ds != null && ds.Tables.Count > 0 && ds.Tables.Contains("TASK_DETAILS"))
				{
					// AcceptChanges marks the copied rows Unchanged, giving the form a clean
					// baseline.
					oTaskDetails.ODtNucleusTasks_OnLoad = ds.Tables["TASK_DETAILS"].Copy();
					oTaskDetails.ODtNucleusTasks_OnLoad.AcceptChanges();
				}
				Cursor.Current = Cursors.Default;

				#endregion

				#region - - - - - - - - - - provide corresspondance procedure - - - - - - - -
				// Link or refer wins over correspondence. If neither flag is 1, the form's current
				// values stay as they are.
				if (iLinkOrReferd == 1)
				{
					oTaskDetails.iIsForLinkOrRefer = 1;
					oTaskDetails.iCorr = 0;
				}
				else if (icorres == 1)
				{
					oTaskDetails.iIsForLinkOrRefer = 0;
					oTaskDetails.iCorr = 1;
				}
				#endregion

				// In mode 0, iTaskid is the task itself. In mode 1 it becomes the parent and the
				// task id is 0. Any other mode leaves both untouched.
				if (iMode == 0)
				{
					oTaskDetails.ITask_ID = iTaskid;
					oTaskDetails.IParent_ID = 0;
				}
				else if (iMode == 1)
				{
					oTaskDetails.ITask_ID = 0;
					oTaskDetails.IParent_ID = iTaskid;
				}
				oTaskDetails.ISlNo = 0;
				oTaskDetails.iOrder_ID = iOrderid;
				oTaskDetails.iSummaryTask = iSummary;
				oTaskDetails.iTasklevel = iLevel;
				oTaskDetails.iIsForDocument = iIs4Document;
				oTaskDetails.eOperationMode = eOperMode;
				oTaskDetails.bMultipleUpdate = false;
				// The end time is written before ShowDialog, so the logged span covers setup only,
				// not time spent in the dialog.
				try
				{ System.IO.File.AppendAllText(Application.StartupPath + "\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n"); }
				catch { }
				oTaskDetails.ShowDialog();

				bFormRevised = oTaskDetails.bRevised;
			}
			catch (Exception ee)
			{
				// An empty message skips the box, but the error is still logged.
				if (ee.Message.ToString().Length > 0)
					MessageBox.Show(ee.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				try
				{ oTools.ErrorLog(ee.ToString(), ee.Message, "ShowTaskDetails_Properties", " WBSTools", "WorkBreakdown"); }
				catch { }
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		/// <summary>
		/// Makes no gateway call, so the on-load data is only what the in-memory TASKS row holds.
		/// </summary>
		public void ShowTaskDetails_Properties(int iMode, int iWBS_ID, int iLinkOrReferd, int icorres, int iWbsrevNo, DataSet oDsTasks, int iTaskid, int iRouting_ID, int iRouting_Sub_ID, int iSummary, int iOrderid, int iLevel, int iIs4Document, frmTaskDetails.OperationMode eOperMode)
		{
			try
			{
				using (frmTaskDetails oTaskDetails = new frmTaskDetails(ref oTools))
				{
					bool bFormRevised = false;

					oTaskDetails.iWbsrevNo = iWbsrevNo;
					oTaskDetails.ODsTasks = oDsTasks.Copy();
					oTaskDetails.ODsTasksOriginal = oDsTasks.Copy();
					oTaskDetails.IWBS_ID = iWBS_ID;

					if (iMode == 0)
					{
						oTaskDetails.ITask_ID = iTaskid;
						oTaskDetails.IParent_ID = 0;
					}
					else if (iMode == 1)
					{
						oTaskDetails.ITask_ID = 0;
						oTaskDetails.IParent_ID = iTaskid;
					}

					#region - - - - - - - - - - provide corresspondance procedure - - - - - - - -
					if (iLinkOrReferd == 1)
					{
						oTaskDetails.iIsForLinkOrRefer = 1;
						oTaskDetails.iCorr = 0;
					}
					else if (icorres == 1)
					{
						oTaskDetails.iIsForLinkOrRefer = 0;
						oTaskDetails.iCorr = 1;
					}
					#endregion

					#region - - - - - - - - - add new row for single task - - - - - - - - -
					// If no row matches, ODtNucleusTasks_OnLoad keeps whatever the new form set it
					// to.
					DataRow[] drSelected = oDsTasks.Tables["TASKS"].Select("TASK_ID=" + iTaskid);
					if (drSelected != null && drSelected.Length > 0)
					{
						// Clone copies the schema without rows. ImportRow then adds the single
						// matching row, and AcceptChanges marks it Unchanged.
						oTaskDetails.ODtNucleusTasks_OnLoad = oDsTasks.Tables["TASKS"].Clone();
						oTaskDetails.ODtNucleusTasks_OnLoad.ImportRow(drSelected[0]);
						oTaskDetails.ODtNucleusTasks_OnLoad.AcceptChanges();
					}
					#endregion

					oTaskDetails.ISlNo = 0;
					oTaskDetails.iOrder_ID = iOrderid;
					oTaskDetails.iSummaryTask = iSummary;
					oTaskDetails.iTasklevel = iLevel;
					oTaskDetails.TaskRouting_ID = iRouting_ID;
					oTaskDetails.TaskRouting_SubID = iRouting_Sub_ID;
					oTaskDetails.iIsForDocument = iIs4Document;
					oTaskDetails.eOperationMode = eOperMode;
					oTaskDetails.bMultipleUpdate = false;

					oTaskDetails.ShowDialog();

					bFormRevised = oTaskDetails.bRevised;
					oTaskDetails.Dispose();
				}
			}
			catch (Exception ee)
			{
				// Handled as in the first overload, with a different icon, and this overload never
				// changes the cursor.
				if (ee.Message.ToString().Length > 0)
					MessageBox.Show(ee.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				try
				{ oTools.ErrorLog(ee.ToString(), ee.Message, "ShowTaskDetails_Properties", "WBSTools", "WorkBreakdown"); }
				catch { }
			}
		}
	}
}
