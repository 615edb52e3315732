/*
 * Loads the data behind the tabs of the task details form on demand: resources and access users,
 * predecessors, documents, old revisions with their documents, and the embedded hierarchy view.
 * Each Display_ method asks a cWorkBreakdownStructure for one task property of iTask_ID and
 * iTaskRevNo, copies or binds the returned tables to tree lists or grids, and keeps them in form
 * fields such as oDsResources, oDsRelationship and oDsObjects. ValidateThresholdDuraion reads a
 * cached message setting, calls CollectOrderResourceDurationDetails to load each person's budget
 * and booked hours on the task's order, and checks them against the durations held in
 * oDsResources. The remaining helpers turn relationship codes into type and lag values and report
 * failed tasks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Shared;
using Nucleus_GateWay;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.StyleFormatConditions;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraCharts.Designer;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Base;


namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
/// <summary>
/// Fetches only the Resources property. When iTask_ID is 0 or less nothing is fetched and oDs stays
/// null, so oDsResGrpDetails and oDsTaskAccessUsers become empty sets and neither tree list is
/// rebound. oDsResources is emptied too unless bResoursefromResoursefool is set. bTabResource is
/// set only when every step succeeds; any exception is shown as a warning instead.
/// </summary>
void Display_Resources_Users()
		{
			string sErr = "";
			DataSet oDs = null;
			WBSTools oWBSToolsObject = new WBSTools(ref oTools);
			try
			{
				List<Shared.NucleusEnumerators.Task.TaskProperties> oRequiredInformation = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
				string sColumnName = string.Empty;
				if (oNucleus_Task == null) 
					oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
				if (iTask_ID > 0)
				{
					//Resources information is required.
					oRequiredInformation.Add(Shared.NucleusEnumerators.Task.TaskProperties.Resources);
					// On failure the error text comes back in sColumnName, which becomes the
					// exception message.
					if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, oRequiredInformation, ref oDs, ref sColumnName) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
					{
						throw new Exception(sColumnName);
					}
				}
				// When the flag is set, oDsResources and xtlTaskResources are left exactly as they
				// are.
				if (!bResoursefromResoursefool)
				{
					oDsResources = new DataSet();
					if (oDs != null && oDs.Tables.Count > 0 && oDsResources.Tables.Contains("TASK_RESOURCE") == false)
					{
						if (oDsResources.Tables.Contains("TASK_RESOURCE"))
							oDsResources.Tables.Remove("TASK_RESOURCE");
						// Copy is needed because a DataTable can belong to only one DataSet;
						// adding the fetched table itself would throw while it still belongs to
						// oDs.
						oDsResources.Tables.Add(oDs.Tables["TASK_RESOURCE"].Copy());
						// The snapshot is taken before the primary key is set and before
						// SetResourceProjectPosition runs, so oDsCopyTaskRes holds the rows as
						// fetched and has no key.
						oDsCopyTaskRes = oDsResources.Copy();
						// With LOGIN_NAME as the key, each person can appear only once, and adding
						// a second row for the same login throws a ConstraintException.
						oDsResources.Tables[0].PrimaryKey = new DataColumn[] { oDsResources.Tables[0].Columns["LOGIN_NAME"] };

						// AcceptChanges right after this call makes its changes the baseline, so
						// only later edits show up as modified rows.
						oWBSToolsObject.SetResourceProjectPosition(iOrder_ID, ref oDsResources, ref sErr);
						oDsResources.AcceptChanges();
						// Unbinding, refreshing and clearing the nodes first drops the nodes built
						// from the previous view before the new one is bound.
						xtlTaskResources.DataSource = null;
						xtlTaskResources.RefreshDataSource();
						xtlTaskResources.Nodes.Clear();
						xtlTaskResources.KeyFieldName = "LOGIN_NAMe";
						// Rows marked with ROW_STATUS 'D' stay in the table but are hidden from
						// the tree list. ValidateThresholdDuraion applies the same filter.
						oDsResources.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
						xtlTaskResources.DataSource = oDsResources.Tables[0].DefaultView;
					}
				}
				// The group table is only copied into the field here and is not bound to any
				// control.
				oDsResGrpDetails = new DataSet();
				if (oDs != null && oDs.Tables.Count > 0 && oDsResGrpDetails.Tables.Contains("TASK_RESOURCE_GROUP") ==false)
				{
					if (oDsResGrpDetails.Tables.Contains("TASK_RESOURCE_GROUP"))
							oDsResGrpDetails.Tables.Remove("TASK_RESOURCE_GROUP");
					oDsResGrpDetails.Tables.Add(oDs.Tables["TASK_RESOURCE_GROUP"].Copy());
				}

				oDsTaskAccessUsers = new DataSet();
				if (oDs != null && oDs.Tables.Count > 0 && oDsTaskAccessUsers.Tables.Contains("TASK_ACCESS_RESOURCE") == false)
				{
					oDsTaskAccessUsers.Tables.Add(oDs.Tables["TASK_ACCESS_RESOURCE"].Copy());
					oDsTaskAccessUsers.Tables[0].PrimaryKey = new DataColumn[] { oDsTaskAccessUsers.Tables[0].Columns["LOGIN_NAME"] };
					// BeginUpdate and EndUpdate make the key change and the rebind repaint once.
					xtlTaskAccessUsers.BeginUpdate();
					xtlTaskAccessUsers.KeyFieldName = "LOGIN_NAMe";
					xtlTaskAccessUsers.DataSource = oDsTaskAccessUsers.Tables[0].DefaultView;
					xtlTaskAccessUsers.EndUpdate();
				}
				bTabResource = true;
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				sErr = null;
			}
		}
		
		/// <summary>
		/// Returns 1 when saving may go on and -1 when it must stop. If the cached setting is Stop
		/// or Warning, the method returns 1 at once and skips the duration check. Otherwise it
		/// compares, for each visible resource row, the person's order budget B_DURATION_ORG with
		/// S_DURATION plus the row's DURATION. Example: budget 40, 30 hours on other tasks and 12
		/// here gives 40 &lt; 42, so the remember dialog is shown. A budget of 0 is never checked.
		/// </summary>
		private int ValidateThresholdDuraion()
		{
			int iRetVal = -1;
			int iMappingWarning = -1;
			string sErr = "";
			string[] tempQry = new string[1];
			string sCacheValue = string.Empty;
			decimal dSOrgDur = 0;
			decimal dSDur = 0;
			decimal dnTaskDuration = 0;
			DataSet oDsMappingValue = null;
			DataTable oDtTaskResource = null;
			DataRow[] oDrOrdRes;
			bool bChekevalue = false;
			Utilities.DocumentTools oDocTool;
			Nucleus_GateWay.cUtilities oCutilities = new Nucleus_GateWay.cUtilities(ref oTools);
			Shared.NucleusEnumerators.ReturnCode_Nucleus retCodeNucleus = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
			try
			{
				// These three values pick the cache entry holding the message setting.
				int lCacheType = 6;
				int lCompanyId = 1;
				string sModuleName = "frmTaskDetails/frmMappMessage";

				retCodeNucleus = oCutilities.GetCacheDetails(ref oDsMappingValue, lCacheType, lCompanyId, sModuleName, ref sErr);
				if (retCodeNucleus == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
				{
					if (oDsMappingValue != null && oDsMappingValue.Tables.Count > 0 && oDsMappingValue.Tables[0].Rows.Count > 0)
					{
						sCacheValue = oDsMappingValue.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
						// Enum.Parse accepts a member name or a numeric string. Any other text
						// throws, which the catch reports before returning -1.
						iMappingWarning = (int)System.Enum.Parse(typeof(Shared.NucleusEnumerators.Utilities.MessageSetting), sCacheValue);
					}
					else
					{
						iMappingWarning = 0;
					}
				}
				else
				{
					// A failed or empty cache read counts as 0, which is neither Stop nor Warning,
					// so the duration check still runs.
					iMappingWarning = 0;
				}

				if (iMappingWarning == (int)Shared.NucleusEnumerators.Utilities.MessageSetting.Stop || iMappingWarning == (int)Shared.NucleusEnumerators.Utilities.MessageSetting.Warning)
					return 1;
				
      // Only -1 stops here. A return of 0 (no order found) carries on, and oDsOrderDuration then
      // keeps whatever it held before.
      if (CollectOrderResourceDurationDetails(ref sErr) == -1)
					throw (new Exception(sErr));
				
				//Validate Task Duration to back path resources availability days like WBSResAvail
				if (oDsResources != null && oDsResources.Tables.Count > 0 && oDsResources.Tables[0].Rows.Count > 0)
				{
					// The filter is set on the same DefaultView that xtlTaskResources shows, and
					// ToTable copies only the rows that pass it.
					oDsResources.Tables[0].DefaultView.RowFilter = ("ROW_STATUS<>'D'");
					oDtTaskResource = oDsResources.Tables[0].DefaultView.ToTable();
				}
				// Starts at 1, so a task with no resources or no order rows passes.
				iRetVal = 1;
				if (oDtTaskResource != null && oDtTaskResource.Rows.Count > 0 && oDsOrderDuration != null && oDsOrderDuration.Tables.Count > 0 && oDsOrderDuration.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow dr in oDtTaskResource.Rows)
					{
						// An empty or unparsable duration leaves 0, so that row is skipped.
						decimal.TryParse(dr["DURATION"].ToString(), out dnTaskDuration);
						if (dnTaskDuration > 0)
						{
							// The login is passed through CompileSQL before it goes into the
							// Select filter. Only the first matching order row is used.
							oDrOrdRes = oDsOrderDuration.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(dr["LOGIN_NAME"].ToString()) + "'");
							if (oDrOrdRes.Length > 0)
							{
								decimal.TryParse(oDrOrdRes[0]["B_DURATION_ORG"].ToString(), out dSOrgDur);
								decimal.TryParse(oDrOrdRes[0]["S_DURATION"].ToString(), out dSDur);
								// Example: budget 0 skips the check; budget 20 with 5 booked
								// elsewhere and 10 here gives 20 < 15 false, so the row passes.
								if (dSOrgDur > 0 && dSOrgDur < (dSDur + dnTaskDuration))
								{
									oDocTool = new Utilities.DocumentTools(ref oTools);
									// A negative result is an error. Otherwise bChekevalue decides
									// the outcome: false gives -1 and true gives 1. The break
									// means at most one prompt is shown, for the first person over
									// budget.
									iRetVal = oDocTool.ShowRememberMessage(false, Shared.Enumerators.MessagesDialog.MessageType.YesNo , ref bChekevalue);
									if (iRetVal < 0)
										throw new Exception(WMsg.MsgManager.GetMessage("M_16816"));
									if (!bChekevalue)
										iRetVal = -1;
									else
										iRetVal = 1;
									break;

								}

							}
						}
					}
				}
				else
					iRetVal = 1;
			}
			catch (Exception exp)
			{
				System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				iRetVal = -1;
			}
			return iRetVal;
		}

 		/// <summary>
 		/// Returns 1 after loading, 0 with a message in sErr when no order can be found, and -1
 		/// after logging an exception. The order is iOrder_ID when positive; otherwise it is looked
 		/// up through the WBS_HEADER and WBS_DETAILS rows of iTask_ID. If the lookup finds no row,
 		/// lmOrderId stays -1 and the later check returns 0.
 		/// </summary>
 		private int CollectOrderResourceDurationDetails(ref string sErr)
		{
			int iRetVal = -1;
			int lmOrderId = -1;
			string[] temQry = new string[1];
			DataSet oDs = null;
			try
			{
				//Collect Order for Task
				if (iOrder_ID > 0)
					lmOrderId = iOrder_ID;
				else if (iTask_ID > 0)
				{
					temQry[0] = "*, SELECT WH.WBS_ID,WH.ORDER_ID FROM WBS_HEADER WH   INNER JOIN WBS_DETAILS WD ON WH.WBS_ID=WD.WBS_ID AND WD.TASK_ID=" + iTask_ID;
					iRetVal = oTools.GetData(oTools.Native, temQry, ref oDs, ref sErr);
					if (iRetVal != 1) throw new Exception(WMsg.MsgManager.GetMessage("M_16940") + sErr);
					if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
					{
						// An empty ORDER_ID returns 0 at once. A value that does not parse leaves
						// lmOrderId at 0, which the next check also turns into a return of 0.
						if (oDs.Tables[0].Rows[0]["ORDER_ID"].ToString().Length > 0)
							int.TryParse(oDs.Tables[0].Rows[0]["ORDER_ID"].ToString(), out lmOrderId);
						else
						{
							sErr = WMsg.MsgManager.GetMessage("M_16941");
							return 0;
						}
					}
				}
				//Collect Resource Duration details
				if (lmOrderId>0 && iTask_ID > 0)
				{
					// Produces one row per order resource. B_DURATION_ORG is the person's budget,
					// ROLE_B_DURATION_HR sums their group budgets, and S_DURATION sums their
					// durations on the order's other WBS tasks; it excludes iTask_ID so the caller
					// can add the task's current duration itself, and ISNULL makes it 0.
					// A_DURATION is the time logged on this task.
					temQry[0] = "*, SELECT  ORS.ORDER_ID, ORS.LOGIN_NAME,USER_MSTR.ORIGIN_CODE,ORS.EDIT_WBS, "
					  +" USER_MSTR.USER_NAME,ORS.POSITION_CODE,PROJECT_POSITION.POSITION_NAME,ORS.BUDGETED_DURATION as B_DURATION_ORG, "
					  +" (SELECT SUM(BUDGETED_DURATION) FROM ORDER_RES_GROUP OG   "
					  +"   WHERE OG.LOGIN_NAME=ORS.LOGIN_NAME AND OG.ORDER_ID=ORS.ORDER_ID) ROLE_B_DURATION_HR , "
					  +" OM.ACT_DUR_BASED_ON, "
					  +" (SELECT ISNULL (SUM (DURATION),0.00) FROM WBS_TASK_RESOURCE_DUR WTRD  "
					  +"  INNER JOIN WBS_DETAILS WD ON WTRD.LOGIN_NAME=ORS.LOGIN_NAME AND WTRD.TASK_ID<> " + iTask_ID + " AND WTRD.TASK_ID=WD.TASK_ID AND WD.WBS_ID=WH.WBS_ID ) AS S_DURATION ,"
					  +" (SELECT SUM(ISNULL(DURATION,0.00)) as TOTAL_DURATION " 
					  +" FROM TSHT_TIME_LOGS TTL " 
					  +" WHERE TTL.LOGIN_NAME=ORS.LOGIN_NAME "  
					  +" AND TTL.TASK_ID=" + iTask_ID + " ) AS A_DURATION  "
					  +" FROM "
					  +" ORDER_RESOURCES ORS "
					  +" LEFT OUTER JOIN "
					  +" PROJECT_POSITION ON ORS.POSITION_CODE=PROJECT_POSITION.POSITION_CODE  "
					  +" LEFT OUTER JOIN USER_MSTR ON ORS.LOGIN_NAME = USER_MSTR.LOGIN_NAME  "
					  +" LEFT OUTER JOIN WBS_HEADER WH ON WH.ORDER_ID=ORS.ORDER_ID  "
					  +" LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID=ORS.ORDER_ID "
					  +" WHERE ORS.ORDER_ID=" + lmOrderId;
					iRetVal = oTools.GetData(oTools.Native, temQry, ref oDs, ref sErr);
					if (iRetVal != 1) throw new Exception(WMsg.MsgManager.GetMessage("M_16942") + sErr);
					if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
					{
						// The field is replaced only when rows come back. An order with no
						// resources still returns 1 and leaves the earlier contents in place.
						oDsOrderDuration = new DataSet();
						oDsOrderDuration.Tables.Add(oDs.Tables[0].Copy());
					}
					iRetVal = 1;
				}
				else
				{
					sErr = WMsg.MsgManager.GetMessage("M_16943");
					return 0;
				}
			}
			catch (Exception exp)
			{
				// The exception text goes to the error log, not into sErr.
				oTools.ErrorLog(exp.ToString(), exp.Message, "CollectOrderResourceDurationDetails", this.Name, "WorkBreakdown");
				iRetVal = -1;
			}
			return iRetVal;
		}



		/// <summary>
		/// Fetches the Precedors property into oDsRelationship. It then makes sure the first table
		/// has IS_ORIGINAL and STATUS columns, sets them to 1 and "U" on every fetched row, and
		/// binds the table to xtlPredecessors keyed on PRE_TASK_ID.
		/// </summary>
		private void Display_Relationship()
		{
			string sColumnName = String.Empty;
			string sValue = String.Empty;
			string sErr = string.Empty;
			string[] tempQry = new string[1];
			DataSet oDs = new DataSet();
			// The field is replaced before the fetch. When iTask_ID is 0 or less, it stays an
			// empty set and nothing is bound.
			oDsRelationship = new DataSet();
			
			try
			{
				oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			
				//Determine the required information
				List<Shared.NucleusEnumerators.Task.TaskProperties> oRequiredInformation = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
				string sTaskGenoKey = string.Empty;
				
				//Fetch the task details.
				if (oNucleus_Task == null) 
					oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
				if (iTask_ID > 0)
				{
					//Relationship information is required.
					oRequiredInformation.Add(Shared.NucleusEnumerators.Task.TaskProperties.Precedors);
					if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, oRequiredInformation, ref oDsRelationship, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
					{
						throw new Exception(sErr);
					}
				}
				if (oDsRelationship != null && oDsRelationship.Tables.Count>0)
				{
					if (oDsRelationship.Tables[0].Columns.Contains("IS_ORIGINAL") == false)
						oDsRelationship.Tables[0].Columns.Add("IS_ORIGINAL", typeof(int));
					if (oDsRelationship.Tables[0].Columns.Contains("STATUS") == false)
						oDsRelationship.Tables[0].Columns.Add("STATUS", typeof(string));

					for (int k = 0; k < oDsRelationship.Tables[0].Rows.Count;k++ )
					{
						oDsRelationship.Tables[0].Rows[k]["IS_ORIGINAL"] = 1;
						oDsRelationship.Tables[0].Rows[k]["STATUS"] = "U";
					}

				}
				xtlPredecessors.BeginUpdate();
				xtlPredecessors.KeyFieldName = "PRE_TASK_ID";
				// If the fetch returned no tables, nothing is bound.
				if (oDsRelationship != null && oDsRelationship.Tables.Count > 0)
					xtlPredecessors.DataSource = oDsRelationship.Tables[0].DefaultView;

			  xtlPredecessors.EndUpdate();
			}
			catch (Exception exp) 
			{ 
				System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation ); 
			}
			finally
			{
				// Runs on both success and error, clearing the status text and restoring the
				// cursor.
				oTools.Msg();
				System.Windows.Forms.Cursor.Current = Cursors.Default;

			}
		}
        #region SetRelationshipDetails

        /// <summary>
        /// sSuccessor is a comma list of task ids, and sPredDetails holds relationship codes
        /// matched to it by position, or one code for all of them. Example: "12,15" with "FS2d,SS"
        /// gives task 12 "Finish-to-Start (FS)" with lag "2d", and task 15 "Start-to-Start (SS)"
        /// with lag "0d". With any other count of codes, TYPE becomes empty and LAG becomes "0d".
        /// Exceptions are logged and swallowed, and a failure while logging is ignored as well.
        /// </summary>
        private void SetRelationshipDetails(ref System.Data.DataSet roDsRelationship, string sSuccessor, string sPredDetails)
        {
            int temp = 0;
            string relName = string.Empty;
            string lag = string.Empty;
            try
            {
                char[] ch = { ',' };
                String[] arVal = sSuccessor.Split(ch);
                String[] arVal2 = sPredDetails.Split(ch);
                if (arVal != null && arVal2 != null && arVal.Length != 0)
                {
                    for (int i = 0; i < arVal.Length; i++)
                    {
                        // An id that does not parse leaves temp at 0, so only rows whose TASK_ID
                        // is 0 are matched.
                        int.TryParse(arVal[i].ToString(), out temp);
                        DataRow[] oDr = roDsRelationship.Tables[0].Select("TASK_ID = " + temp + " AND TASK_ID IS NOT NULL");
                        if (oDr != null && oDr.Length != 0)
                        {
                            foreach (DataRow _oDr in oDr)
                            {
                                relName = string.Empty; lag = string.Empty;

                                if (arVal2.Length == arVal.Length)
                                    SplitStringPartFromString(arVal2[i].ToString(), ref relName, ref lag);
                                else if (arVal2.Length == 1)
                                    relName = arVal2[0].ToString();

                                // The match is exact and case-sensitive, so "fs" or an unknown
                                // code sets TYPE to an empty string.
                                switch (relName)
                                {
                                    case "FS":
                                        relName = "Finish-to-Start (FS)";
                                        break;
                                    case "SS":
                                        relName = "Start-to-Start (SS)";
                                        break;
                                    case "FF":
                                        relName = "Finish-to-Finish (FF)";
                                        break;
                                    case "SF":
                                        relName = "Start-to-Finish (SF)";
                                        break;
                                    default:
                                        relName = "";
                                        break;
                                }
                                _oDr["TYPE"] = relName;

                                lag = (lag == string.Empty) ? "0d" : lag;
                                _oDr["LAG"] = lag;
                            }
                        }
                    }
                    // Commits the TYPE and LAG writes, so these rows no longer count as pending
                    // changes.
                    roDsRelationship.AcceptChanges();
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "SetRelationshipDetails", this.Name, "WBS");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Splits the trimmed input into its leading letters and the rest. Example: " FS+2d " gives
        /// "FS" and "+2d", and "3d" gives "" and "3d". On an exception such as null input, the ref
        /// values stay as the caller set them.
        /// </summary>
        void SplitStringPartFromString(string sInputStr, ref string sAlphabetPart, ref string sNonAlphabetPart)
        {
            try
            {
                sInputStr = sInputStr.Trim();
                Match m = new System.Text.RegularExpressions.Regex("^[a-zA-Z]+").Match(sInputStr);
                sAlphabetPart = m.Value;
                sNonAlphabetPart = sInputStr.Substring(m.Length);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "GetNumberFromString", this.Name, "WBS");
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Fetches the Objects property into oDsObjects and binds RELATED_ITEM_DETAILS to gdcDoc,
        /// grouped first by object type and then by link type. SHEET_NO is disabled when the first
        /// table has more than one row or any row with LINK_TYPE 0. When iTask_ID is 0 or less,
        /// oDsObjects is not replaced and its earlier contents are bound again. iTab_Documents is
        /// set to 1 once the grid is bound.
        /// </summary>
        private void Display_Documents()
		{
			string[] tempQry = new String[1];
			List<Shared.NucleusEnumerators.Task.TaskProperties> oRequiredInformation = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
			string sColumnName = string.Empty;
			try
			{
				oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				if (oNucleus_Task == null) 
					oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
				if (iTask_ID > 0)
				{
					//Objects information is required.
					oDsObjects = new DataSet();
					oRequiredInformation.Add(Shared.NucleusEnumerators.Task.TaskProperties.Objects);
					if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, oRequiredInformation, ref oDsObjects, ref sColumnName) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
					{
						throw new Exception(sColumnName);
					}
				}
				if (oDsObjects != null && oDsObjects.Tables.Count > 0)
				{
					gdcDoc.BeginUpdate();
					gdcDoc.DataSource = oDsObjects.Tables["RELATED_ITEM_DETAILS"];
					gvMainDoc.ExpandAllGroups();
					UpdateDocAssoAndRelations();
				
					gdcDoc.MainView = gvMainDoc;
					// GroupIndex 0 and 1 give a two-level grouping: object type outside, link type
					// inside.
					gvMainDoc.Columns["OBJECT_TYPE_DESC"].GroupIndex = 0;
					gvMainDoc.Columns["LINK_TYPE_DESC"].GroupIndex = 1;
					gdcDoc.EndUpdate();


					if (oDsObjects.Tables.Count > 0)
					{
						if (oDsObjects.Tables[0].Rows.Count > 1)
						{
							SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
						}
					}
					if (oDsObjects.Tables[0].Select("LINK_TYPE = 0").Length != 0)
					{
						SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
					}
					iTab_Documents = 1;
				}
			}
			catch (Exception exp) 
			{ 
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation ); 
			}
			finally
			{
				oTools.Msg();
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Fetches the OldRevisions property and binds OLD_REVISION_DETAILS to xtlOldTasks keyed on
		/// SERIAL_NO. When there are rows, it also shows the documents of the selected revision. It
		/// uses its own local cWorkBreakdownStructure, so the form's oNucleus_Task field is
		/// untouched. iTab_OldTask is set to 1 when this completes.
		/// </summary>
		private void Display_OldTaskRevisions()
		{
			string sErr = string.Empty;
			string[] tempQry = new string[1];
			DataSet oDs = new DataSet();
			
			try
			{
				oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

				#region Common - Basic Details
				try
				{
					// Errors from setting up the editors are ignored, so the tab still loads
					// without them.
					xtlOldTasks.OptionsBehavior.Editable = true;
					oWBSFunctions.SetTreelistRespositoryItems(xtlOldTasks);
				}
				catch { }
				#endregion Common - Basic Details
				
				// The handler is removed during binding so focus changes do not fire it, and it is
				// added back in finally. Removing a handler that is not attached does nothing, so
				// repeated calls never attach it twice.
				xtlOldTasks.AfterFocusNode -= new DevExpress.XtraTreeList.NodeEventHandler(xtlOldTasks_AfterFocusNode);
				
				foreach (TreeListColumn nd in xtlOldTasks.Columns) nd.OptionsColumn.AllowMoveToCustomizationForm = false;

				xtlOldTasks.BeginUpdate();
				xtlOldTasks.KeyFieldName = "SERIAL_NO";

				//Determine the required information
				List<Shared.NucleusEnumerators.Task.TaskProperties> oRequiredInformation = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
				string sColumnName = string.Empty;
				
				//Fetch the task details.
				cWorkBreakdownStructure oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
				if (iTask_ID > 0)
				{
					//Old task revision information is required.
					oRequiredInformation.Add(Shared.NucleusEnumerators.Task.TaskProperties.OldRevisions);
					if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, oRequiredInformation, ref oDs, ref sColumnName) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
					{
						throw new Exception(sColumnName);
					}
				}

				// When the fetch has no table of that name, the indexer returns null and the tree
				// list is left with no data.
				xtlOldTasks.DataSource = oDs.Tables["OLD_REVISION_DETAILS"];
				if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
				{
					Display_OldRevisionsObjects();
				}
				xtlOldTasks.EndUpdate();
				
				iTab_OldTask = 1;
			}
			catch (Exception exp) 
			{ 
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation ); 
			}
			finally
			{
				oTools.Msg();
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				xtlOldTasks.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(xtlOldTasks_AfterFocusNode);
			}
		}


		/// <summary>
		/// Reads TASK_REVNO from the first selected node of xtlOldTasks and loads that revision's
		/// documents into grdOldDocs, grouped like the documents tab. The local iTaskRevNo hides
		/// the form field, so the selected revision is used rather than the current one. With no
		/// selection, the method returns early and finally still restores the cursor.
		/// </summary>
		private void Display_OldRevisionsObjects()
		{
			string sErr = "";
			string[] tempQry = new String[1];
			DataSet oDs = new DataSet();
			EPCBL.WBS oEPCBLWBS;
			int iTaskRevNo = -1;
			try
			{
				oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                oEPCBLWBS = new EPCBL.WBS(ref oTools);
				if (xtlOldTasks.Selection.Count == 0) return;

				int.TryParse(xtlOldTasks.Selection[0]["TASK_REVNO"].ToString(), out iTaskRevNo);
				oEPCBLWBS.GetObjectDetails(iTask_ID, iTaskRevNo, ref oDs, ref sErr);

					grdOldDocs.BeginUpdate();
					grdOldDocs.DataSource = oDs.Tables[0].DefaultView;
					grdOldDocs.MainView = gvOldView;
					gvOldView.Columns["OBJECT_TYPE_DESC"].GroupIndex = 0;
					gvOldView.Columns["LINK_TYPE_DESC"].GroupIndex = 1;
					gvOldView.ExpandAllGroups();

					grdOldDocs.EndUpdate();
			}
			catch (Exception exp) 
			{ 
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			}
			finally
			{
				oTools.Msg();
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Embeds a new frmTaskHierarchycs in pnTaskHierarchy. TopLevel must be false before a form
		/// can take a Parent; a top-level form would throw there. Errors are ignored.
		/// </summary>
		private void Display_Genealogy()
		{
			try
			{
				oFrmHierarchy = new frmTaskHierarchycs(ref oTools, iTask_ID, iTaskRevNo);
				oFrmHierarchy.TopLevel = false;
				oFrmHierarchy.FormBorderStyle = FormBorderStyle.None;
				oFrmHierarchy.Parent = pnTaskHierarchy;
				oFrmHierarchy.Dock = DockStyle.Fill;
				oFrmHierarchy.BringToFront();
				oFrmHierarchy.Show();
			}
			catch { }
		}

		/// <summary>
		/// Creates the reason table on first use with four untyped (string) columns, then appends
		/// one row. oDrSelRow must have TASK_ID and TASK_NAME columns, or the indexer throws.
		/// </summary>
		private void DefineErrors(ref DataTable oDtReason, DataRow oDrSelRow, string sStatus, string sErr)
		{
			if (oDtReason == null)
			{
				oDtReason = new DataTable();
				oDtReason.Columns.Add("TASK_ID");
				oDtReason.Columns.Add("TASK_NAME");
				oDtReason.Columns.Add("STATUS");
				oDtReason.Columns.Add("DESCRIPTION");
				oDtReason.AcceptChanges();
			}

			DataRow oDrMessage = oDtReason.NewRow();
			oDrMessage["TASK_ID"] = oDrSelRow["TASK_ID"];
			oDrMessage["TASK_NAME"] = oDrSelRow["TASK_NAME"];
			oDrMessage["STATUS"] = sStatus;
			oDrMessage["DESCRIPTION"] = sErr;
			oDtReason.Rows.Add(oDrMessage);
			oDtReason.AcceptChanges();
		}

		/// <summary>
		/// Asks a Yes/No question with No as the default. On Yes, it builds a key list from the
		/// GENO_KEY values in the first table of oDsGenkeys; the passed sTaskGenoKey is reset and
		/// not used. It then queries id, name and genealogy for the tasks in sSTaskIDs having those
		/// keys and shows the result modally. No keys, a failed query or no rows each show M_16799.
		/// </summary>
		private void ShowErrorDetails(DataSet oDsGenkeys, string sMessage, string sTaskGenoKey, string sSTaskIDs)
		{
			string sErr = string.Empty;
			string[] tempQry = new string[1]; 
			int iRetVal = -1;
			try
			{ 
				DialogResult dMsgResult = MessageBox.Show(oTools.GetMessage(sMessage + WMsg.MsgManager.GetMessage("M_69"), 2100204, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (dMsgResult == DialogResult.Yes)
				{
					sTaskGenoKey = "";

					if (oDsGenkeys != null && oDsGenkeys.Tables.Count > 0)
					{
						foreach (DataRow dr in oDsGenkeys.Tables[0].Rows)
						{
							if (sTaskGenoKey != "")
								sTaskGenoKey += ",";

							// Example: keys 5 and 9 give "5,9". The comma is added only before the
							// second and later keys.
							sTaskGenoKey += dr["GENO_KEY"].ToString();
						}
					}
					if (sTaskGenoKey == "") throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));

					DataSet oDs = new DataSet();

					// Both lists go through ToNumericList, so only numeric entries reach the IN
					// clauses.
					tempQry[0] = "*, select TASK_ID,TASK_NAME as TASK,GENEALOGY_STRING AS GENEALOGY from WBS_DETAILS,GENEALOGY "
						+ " Where WBS_DETAILS.GENO_KEY=GENEALOGY.GENO_KEY and TASK_ID  IN(" + ToNumericList(sSTaskIDs.ToString()) + ") "
						+ " and WBS_DETAILS.GENO_KEY  IN(" + ToNumericList(sTaskGenoKey) + ")";

					iRetVal = oTools.GetData(oTools.Native, tempQry, ref oDs, ref sErr);

					// Only -1 counts as a failure here. Any other failed call is caught by the
					// empty-result check below.
					if (iRetVal == -1)
					{
						throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));
					}

					if (oDs == null || oDs.Tables.Count <= 0 || !(oDs.Tables[0].Rows.Count > 0))
					{
						throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));
					}

					Utilities.frmHelpGrid oFrmHelpGrid = new Utilities.frmHelpGrid(sMessage, oDs, "TASK_ID");
					oFrmHelpGrid.ShowDialog(this);
 
				}
			}
			catch (Exception exp)
			{
				System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Keeps only entries that parse as long and writes them back in normalized form. Example:
		/// "12, abc,007,,3x" gives "12,7". Input with no numeric entries returns an empty string.
		/// </summary>
		private string ToNumericList(string sValues)
		{
			List<string> oValues = new List<string>();
			long lValue;
			foreach (string sValue in sValues.Split(','))
			{
				if (long.TryParse(sValue.Trim(), out lValue))
					oValues.Add(lValue.ToString());
			}
			return string.Join(",", oValues.ToArray());
		}
    }
}
