/*
 * Runs the task workspace's grid actions: resource reassignment, route closing, task completion
 * gated by mandatory custom properties, and adding a dropped file or folder as a related item.
 * ReassignResource, CloseRoute and Complete first collect the selected and grouped rows into a
 * DataSet through GetGridsSelectedObjectsAndGroupedObjects, then pass them to cWorkFlow or
 * cSendObjects. Complete calls ValidateCustomProperties for a single task and, when that fails,
 * ShowCustomProps; both repeat the same run, task and stage lookups. The Complete handlers raise
 * bForTaskFinish only for the call. Drops reach AddRelatedItem through the sAddDocFilePath and
 * eAddFileType fields.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Roaming;
using DevExpress.XtraGrid.Locations;
using System.Data;
using WMsg;
using ImportWizard;
using Document;
using System.Xml.Serialization;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using FileManager;
using System.Data.OleDb;
using Document.Synchronizer;
using DevExpress.Data;
using Utilities;
using DevExpress.XtraGrid.Views.Tile;
using System.Media;
using System.Data.SqlClient;
using PartMaster;
using Transmittal;

namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : System.Windows.Forms.Form,Shared.ITaskworkspace
    {
        /// <summary>
        /// Chooses bulk or single reassignment from the selected rows. Several rows, or one row
        /// whose OBJECT_GUID_UNGUIDED text is not "1", go to cWorkFlow.BulkReassign. Only a single
        /// row with OBJECT_GUID_UNGUIDED "1" opens the ShowReassignResources dialog. Exceptions are
        /// shown as warnings and logged, and any failure while logging is swallowed.
        /// </summary>
        private void ReassignResource()
        {
            // success and msg receive the workflow call's result code and message; only the
            // single-row path inspects them.
            int success = -1;
            string msg = string.Empty;

            Workflow.cWorkFlow oWF = null;
            int Task_Id = -1;
            int Genokey = -1;
            int iStatusCode = -1;
            try
            {
                // This is an explicit cast, so a focused view that is not a GridView throws
                // InvalidCastException, which the catch reports.
                var gView = ((GridView)grdTasks.FocusedView);
                if (gView == null) return;
                if (!(gView.SelectedRowsCount > 0)) return;

                DataSet dsSelectedrow = new DataSet();
                Utilities.DocumentTools docTools = new Utilities.DocumentTools(ref oTools);
                // Fills dsSelectedrow with the selected rows and the rows of selected groups,
                // passing OBJECT_ID as the column name; its first table decides which path runs
                // below.
                docTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)gView, "OBJECT_ID", ref dsSelectedrow);
                if (dsSelectedrow != null && dsSelectedrow.Tables.Count > 0 && dsSelectedrow.Tables[0].Rows.Count > 0)
                {
                    // Example: two selected rows always take the bulk path. One row with
                    // OBJECT_GUID_UNGUIDED "3" also does. One row with "1" falls through to the
                    // single-row dialog.
                    if (dsSelectedrow.Tables[0].Rows.Count > 1 || (dsSelectedrow.Tables[0].Rows.Count == 1 && dsSelectedrow.Tables[0].Rows[0]["OBJECT_GUID_UNGUIDED"].ToString() != "1"))
                    {//Bulk Reassign
                        // Each rename happens only when the target name is absent, so a table that
                        // already has OBJECT_ID keeps TASK_ID as it is. OBJECT_NAME is added empty
                        // when neither name exists, so the table passed to BulkReassign always has
                        // an OBJECT_NAME column.
                        if (dsSelectedrow.Tables[0].Columns.Contains("TASK_ID") && !dsSelectedrow.Tables[0].Columns.Contains("OBJECT_ID"))
                        {
                            dsSelectedrow.Tables[0].Columns["TASK_ID"].ColumnName = "OBJECT_ID";
                        }
                        if (dsSelectedrow.Tables[0].Columns.Contains("TASK_NAME") && !dsSelectedrow.Tables[0].Columns.Contains("OBJECT_NAME"))
                        {
                            dsSelectedrow.Tables[0].Columns["TASK_NAME"].ColumnName = "OBJECT_NAME";
                        }
                        if (!dsSelectedrow.Tables[0].Columns.Contains("OBJECT_NAME"))
                        {
                            dsSelectedrow.Tables[0].Columns.Add("OBJECT_NAME", typeof(string));
                        }

                        Workflow.cWorkFlow oWF1 = new Workflow.cWorkFlow(ref oTools);
                        // The method returns straight after the bulk call, so neither success nor
                        // msg is shown on this path.
                        success = oWF1.BulkReassign(dsSelectedrow.Tables[0], "TSK", ref msg);
                        return;
                    }

                    //Single Reassign
                    if (dsSelectedrow.Tables[0].Rows.Count == 1)
                    {
                        // Reaching here means exactly one row with OBJECT_GUID_UNGUIDED "1", so
                        // this count test holds. The ids come from the grid's first selected data
                        // row rather than from dsSelectedrow.
                        DataRow rowTask = ((GridView)grdTasks.FocusedView).GetDataRow(((GridView)grdTasks.FocusedView).GetSelectedRows()[0]);
                        // int.TryParse writes 0 when the cell text is not a number, so Task_Id and
                        // Genokey become 0 rather than keeping their -1 defaults.
                        int.TryParse(rowTask["TASK_ID"].ToString(), out Task_Id);
                        int.TryParse(rowTask["GENO_KEY"].ToString(), out Genokey);
                        int.TryParse(rowTask["OBJECT_GUID_UNGUIDED"].ToString(), out iStatusCode);
                    }

                    oWF = new Workflow.cWorkFlow(ref oTools);
                    // Opens the reassignment dialog for the task as the current login. A negative
                    // result shows msg as a warning; zero or positive results show nothing.
                    success = oWF.ShowReassignResources(oTools.LoginName, Task_Id, Genokey, Shared.Enumerators.ObjectType.WBT, ref msg);
                    if (success < 0)
                    {
                        MessageBox.Show(msg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (System.Exception eX)
            {
                MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    // The log entry names the nav-bar link handler as its source, although the
                    // context-menu handler also reaches this method.
                    oTools.ErrorLog(eX.ToString(), eX.Message, "navBarItemReassignResource_LinkClicked", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                oWF = null;
            }
        }

        /// <summary>
        /// Closes the workflow routes of the selected rows. When cWorkFlow.CloseRoute returns 1, it
        /// removes those rows from the grid and raises a workspace refresh. Any other return leaves
        /// the grid unchanged, and sErr is not displayed. On an exception, the message is shown and
        /// logged, and the task details panel is redrawn.
        /// </summary>
        private void CloseRoute()
        {
            GridView gvTaskdev = null;
            DataSet ods = null;
            Utilities.DocumentTools oDocTools = null;
            string sErr = string.Empty;

            try
            {
                // Returns when there is no grid or the focused view has no rows; a null
                // FocusedView would throw here and land in the catch.
                if (grdTasks == null || grdTasks.FocusedView.RowCount <= 0) return;

                gvTaskdev = (GridView)grdTasks.FocusedView;
                ods = new DataSet();
                oDocTools = new Utilities.DocumentTools(ref oTools);
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)gvTaskdev, "OBJECT_ID", ref ods);

                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                {
                    Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
                    DataTable dtSelectedObjects = new DataTable();
                    // CloseRoute receives a copy, so changes it makes to that table do not reach
                    // ods.
                    dtSelectedObjects = ods.Tables[0].Copy();
                    // The matching HandleGridFocusedRow(false) call runs only on the success path,
                    // after the rows are deleted.
                    HandleGridFocusedRow(true);
                    if (oWF.CloseRoute(dtSelectedObjects, ref sErr) == 1)
                    {
                        int[] iSelectedRows = null;
                        iSelectedRows = new int[gvTaskdev.SelectedRowsCount];
                        // Deletes from the last selected position to the first and re-reads
                        // GetSelectedRows on each pass, so removing a row never shifts a handle
                        // still waiting to be deleted. Example: selected handles 2, 5 and 7 are
                        // deleted as 7, then 5, then 2.
                        for (int i = iSelectedRows.Length - 1; i >= 0; i--)
                        {
                            gvTaskdev.DeleteRow(gvTaskdev.GetSelectedRows()[i]);
                        }
                        // The workspace refresh is raised only after a successful close and row
                        // removal.
                        oTools.RefreshWorkspace_Event(Shared.Tools.RefreshWS.Refresh);
                        HandleGridFocusedRow(false);
                    }
                }
            }
            catch (Exception eX)
            {
                if (eX.Message.Length > 0)
                    MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(eX.ToString(), eX.Message, "", this.Name, "Workflow");
                }
                catch
                {
                }
                // iOtherTask_Details is 1 only while the details panel is redrawn, then set back
                // to 0.
                iOtherTask_Details = 1;
                DisplayTaskWorkspaceDetails();
                iOtherTask_Details = 0;
            }
            finally
            {
                gvTaskdev = null;
                ods = null;
                oDocTools = null;
            }
        }

        /// <summary>
        /// Completes the selected tasks after a check-out validation on the whole selection. A
        /// single row must pass ValidateOnComplete and ValidateCustomProperties;
        /// cSendObjects.CompleteObject then runs and the focused grid row is removed. Several rows
        /// are validated by the first row's name and then handed to RouteAll. Either way, a PDF
        /// request for the first row's TASK_ID follows. Results are reported through message boxes,
        /// not a return value.
        /// </summary>
        private void Complete()
        {
            GridView gvTaskdev = null;
            DataTable dtAttrs = null;
            DataTable dtOSV = null;
            DataSet dsOSV = null;
            string sErr = string.Empty;
            // iRunID, iRouteID and iObjectType end up as 0 when their cells are not numbers,
            // because int.TryParse writes 0 on failure.
            int iRunID = 0;
            int iRouteID = 0;
            int iObjectType = 0;
            string sMsg = string.Empty;
            Workflow.cSendObjects oSO = new Workflow.cSendObjects(ref oTools);
            DataSet odsSelected = new DataSet();
            // Holds the first collected row so the catch block can reopen that row's custom
            // properties.
            DataRow[] odrSelected = new DataRow[1];
            try
            {

                gvTaskdev = (GridView)grdTasks.FocusedView;
                if (gvTaskdev == null) return;
                if (!(gvTaskdev.SelectedRowsCount > 0)) return;
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView, "OBJECT_ID", ref odsSelected);

                // iStartWF is set to 1 before validation and is not reset anywhere in this method.
                iStartWF = 1;
                Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
                // validateCheckOut must return 1 for completion to go on. Otherwise its sErr text,
                // if any, is shown as information and the method returns.
                if (oWF.validateCheckOut(odsSelected, 11, ref sErr) != 1)
                {
                    if (sErr.Length > 0)
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                
                // One collected row takes the single-task path. With no table or no rows, both
                // branches are skipped; Rows[0] in the PDF request then throws, and the catch
                // shows that message.
                if (odsSelected != null && odsSelected.Tables.Count > 0 && odsSelected.Tables[0].Rows.Count == 1)
                {
                    odrSelected[0] = odsSelected.Tables[0].Rows[0];
                    // A failed ValidateOnComplete redraws the details panel before showing sMsg;
                    // the multi-row branch below only shows the message.
                    if (oSO.ValidateOnComplete(odsSelected, odrSelected[0]["TASK_NAME"].ToString(), "TSK", ref sMsg) != 1)
                    {
                        iOtherTask_Details = 1;
                        DisplayTaskWorkspaceDetails();
                        iOtherTask_Details = 0;
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    int iSuccess = -1;
                    int iStage_Id = -1;
                    int.TryParse(odrSelected[0]["RUN_ID"].ToString(), out iRunID);
                    int.TryParse(odrSelected[0]["STAGE_ID"].ToString(), out iStage_Id);
                    // Checks the mandatory custom properties of the row's current stage. When one
                    // is empty, the message is shown and the property dialog opens for this row.
                    iSuccess = ValidateCustomProperties(iRunID, iStage_Id, ref sErr);
                    if (iSuccess != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ShowCustomProps(odrSelected);
                        return;
                    }
                    // sErr is cleared, so the CompleteObject failure text and the catch's check on
                    // it reflect only that call.
                    sErr = "";
                    int.TryParse(odrSelected[0]["ROUTING_ID"].ToString(), out iRouteID);
                    // The parsed number is cast to cWorkFlow.WorkflowType as it stands, without a
                    // range check.
                    int.TryParse(odrSelected[0]["OBJECT_GUID_UNGUIDED"].ToString(), out iObjectType);
                    // This always holds here, since this branch requires exactly one row.
                    if (odsSelected.Tables[0].Rows.Count > 0)
                    {
                        // dtAttrs, dtOSV and dsOSV are still null when passed. A result other than
                        // 1 becomes an ApplicationException carrying sErr, which the catch
                        // compares against message M_17123.
                        if (oSO.CompleteObject(iRunID, iRouteID, (Workflow.cWorkFlow.WorkflowType)iObjectType, odsSelected, dtAttrs, dtOSV, dsOSV, ref sErr) != 1) throw new System.ApplicationException(sErr);
                        // Deletes the row at the focused handle, not a handle taken from the
                        // selection.
                        int iRemovedindex = ((GridView)grdTasks.FocusedView).FocusedRowHandle;
                        ((GridView)grdTasks.FocusedView).DeleteRow(iRemovedindex);
                    }
                }
                else if (odsSelected != null && odsSelected.Tables.Count > 0 && odsSelected.Tables[0].Rows.Count > 1)
                {
                    odrSelected[0] = odsSelected.Tables[0].Rows[0];
                    if (oSO.ValidateOnComplete(odsSelected, odrSelected[0]["TASK_NAME"].ToString(), "TSK", ref sMsg) != 1)
                    {
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // Several rows are checked only against the first row's TASK_NAME before
                    // RouteAll is called.
                    RouteAll();
                }
                Utilities.DocumentTools oDT = new Utilities.DocumentTools(ref oTools);
                // Int32.Parse, unlike the TryParse calls above, throws on a non-numeric TASK_ID.
                // That exception reaches the catch after CompleteObject or RouteAll has already
                // run.
                oDT.CreatePDFRequestForTaskLinkDocuments(Int32.Parse(odsSelected.Tables[0].Rows[0]["TASK_ID"].ToString()), ref sErr);

            }
            catch (System.Exception eX)
            {
                // When the failure text contains message M_17123, the exception is shown as
                // information, the custom properties dialog opens for the stored row, and the
                // method returns. If that dialog throws, its message is shown and then the general
                // message below is shown as well.
                if (sErr.Contains(WMsg.MsgManager.GetMessage("M_17123")))
                {
                    MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    try
                    {
                        ShowCustomProps(odrSelected);
                        return;
                    }
                    catch (Exception eX1)
                    {
                        MessageBox.Show(eX1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                if (eX.Message.Length > 0)
                    MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                gvTaskdev = null;
                oSO = null;
            }
        }

        /// <summary>
        /// Returns -1, with sErr set to message M_5889, when a mandatory characteristic linked to
        /// the run's stage is empty for the task's revision; otherwise returns 1. It resolves the
        /// run to its workflow team, workflow id and task id, and the task to its GENO_KEY and
        /// TASK_REVNO. It then loads the stage's characteristic links twice, by team and by
        /// workflow. Any exception, including a failed query, returns -1 with sErr set to the text
        /// in sSQL.
        /// </summary>
        private int ValidateCustomProperties(int iRunid, int iStage_id, ref string sErr)
        {
            int iSuccess = -1;
            int iWf_id = -1;
            int iWF_Team_id = -1;
            int iTask_Id = -1;
            int iTask_rev_no = 0;
            int iObjType = -1;
            int iOpenVault = 0;

            bool bValidation = false;

            DataSet oDScharDetails = new DataSet();
            DataSet odsChars = new DataSet();
            DataSet odsWF_Team = new DataSet();
            DataSet odsTaskinfo = new DataSet();
            string[] SQL = null;
            String sFiledName = "";
            string sSQL = "";
            DataSet ods_temp = new DataSet();
            try
            {
                // With a run id of 0 or less, no run query runs, so the team and workflow ids stay
                // -1 and the later queries filter on -1.
                if (iRunid > 0)
                {
                    //To get Wf_team_id and WF_id
                    SQL = new string[1];
                    SQL[0] = string.Format(@"*,
                                               SELECT WR.WF_TEAM_ID,WTM.WF_ID,WR.OBJECT_TYPE,WR.OBJECT_ID FROM WF_RUN WR 
                                    INNER JOIN WF_TEAM_MST WTM ON WR.WF_TEAM_ID = WTM.WF_TEAM_ID 
                                               WHERE WR.RUN_ID = {0} ", iRunid);
                    // A GetData result other than 1 throws with the text in sSQL, which the catch
                    // copies into sErr.
                    iSuccess = oTools.GetData(oTools.Native, SQL, ref odsWF_Team, ref sSQL);
                    if (iSuccess != 1) throw new Exception(sSQL);
                    if (odsWF_Team != null && odsWF_Team.Tables.Count > 0 && odsWF_Team.Tables[0].Rows.Count > 0)
                    {
                        // The empty-text checks keep the -1 default for DBNull cells, since
                        // DBNull.ToString() gives an empty string. A non-empty, non-numeric value
                        // still becomes 0 through TryParse.
                        if (odsWF_Team.Tables[0].Rows[0]["WF_ID"].ToString() != "")
                        {
                            int.TryParse(odsWF_Team.Tables[0].Rows[0]["WF_ID"].ToString(), out iWf_id);
                        }
                        if (odsWF_Team.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != "")
                        {
                            int.TryParse(odsWF_Team.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWF_Team_id);
                        }
                    }
                }

                // The task id is the run's OBJECT_ID; it stays -1 when the run query returned no
                // row.
                if (odsWF_Team.Tables.Count > 0 && odsWF_Team.Tables[0].Rows.Count > 0 && odsWF_Team.Tables[0].Rows[0]["OBJECT_ID"].ToString() != "")
                {
                    int.TryParse(odsWF_Team.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iTask_Id);
                }

                //To get Objecttype id and Task_revision_no
                SQL = new string[1];
                SQL[0] = "*,SELECT GENO_KEY,TASK_REVNO FROM WBS_DETAILS WHERE TASK_ID = " + iTask_Id + "";
                // iOpenVault is set to 1 and later used as the OBJECT_TYPE filter on
                // CUSTOM_TASK_CHAR_DETAILS.
                iOpenVault = 1;
                iSuccess = oTools.GetData(oTools.Native, SQL, ref odsTaskinfo, ref sSQL);
                if (iSuccess != 1) throw new Exception(sSQL);
                if (odsTaskinfo != null && odsTaskinfo.Tables.Count > 0 && odsTaskinfo.Tables[0].Rows.Count > 0)
                {
                    // TASK_REVNO is read only when GENO_KEY has text, so a task without a GENO_KEY
                    // keeps type -1 and revision 0.
                    if (odsTaskinfo.Tables[0].Rows[0]["GENO_KEY"].ToString() != "")
                    {
                        int.TryParse(odsTaskinfo.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iObjType);
                        int.TryParse(odsTaskinfo.Tables[0].Rows[0]["TASK_REVNO"].ToString(), out iTask_rev_no);
                    }
                }

                //To Get Character ids,If Char is_mandatory flag is true for the Characters with Team_id
                SQL = new string[2];
                // Both statements select links whose source stage is this stage and whose
                // DESTINATION_STAGE_ID is -1. SQL[0] ties them to the run's workflow team and
                // SQL[1] to the workflow id. The code reads their results as Tables[0] and
                // Tables[1].
                SQL[0] = string.Format(@"*,
                                        SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY,CWL.CLASS_ID 
                                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
                            INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = CWL.WF_TEAM_ID
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = WTM.WF_ID 
			                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}   AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_TEAM_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1", iObjType, iStage_id, iWF_Team_id);
                SQL[1] = String.Format(@"*,SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY,CWL.CLASS_ID 
				                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID	
                            INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = CWL.WF_ID
			                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}  AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_ID = {2}  AND CWL.DESTINATION_STAGE_ID=-1", iObjType, iStage_id, iWf_id);
                iSuccess = oTools.GetData(oTools.Native, SQL, ref odsChars, ref sSQL);
                if (iSuccess != 1) throw new Exception(sSQL);
                // With no link rows in either table, nothing is mandatory and the method returns 1
                // without reading any property values.
                if (odsChars != null && odsChars.Tables.Count > 0 && (odsChars.Tables[0].Rows.Count > 0 || odsChars.Tables[1].Rows.Count > 0))
                {
                    sSQL = "";

                    SQL = new string[1];
                    // Property values are stored as one row per task revision, with one column per
                    // FIELD_NAME. If that row does not exist, every property counts as empty.
                    SQL[0] = "*, SELECT * FROM CUSTOM_TASK_CHAR_DETAILS WHERE OBJECT_ID= " + iTask_Id + " AND OBJECT_TYPE = " + iOpenVault + " AND OBJECT_REV_NO = " + iTask_rev_no + "";

                    iSuccess = oTools.GetData(oTools.Native, SQL, ref oDScharDetails, ref sSQL);

                    if (iSuccess != 1) throw new Exception(sSQL);
                    if (oDScharDetails != null && oDScharDetails.Tables.Count > 0)
                    {
                        // Scans the team links first. It stops at the first mandatory link whose
                        // FIELD_NAME column is empty in the property row, or at any mandatory link
                        // when that row is missing. Workflow links are scanned only if none was
                        // found. Example: links F1 (IS_MANDATORY 1) and F2 (0) with F1 empty give
                        // -1, while F2 empty alone gives 1.
                        for (int i = 0; i < odsChars.Tables[0].Rows.Count; i++)
                        {

                            if (odsChars.Tables[0].Rows[i]["IS_MANDATORY"].ToString() == "1")
                            {
                                sFiledName = odsChars.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                                // A FIELD_NAME with no matching column in the property row makes
                                // the indexer throw, and the catch turns that into -1.
                                if (oDScharDetails.Tables[0].Rows.Count == 0 || oDScharDetails.Tables[0].Rows[0][sFiledName].ToString() == "")
                                {
                                    bValidation = true;
                                    break;
                                }
                            }
                            sFiledName = "";
                        }

                        if (!bValidation)
                        {
                            for (int i = 0; i < odsChars.Tables[1].Rows.Count; i++)
                            {
                                if (odsChars.Tables[1].Rows[i]["IS_MANDATORY"].ToString() == "1")
                                {
                                    sFiledName = odsChars.Tables[1].Rows[i]["FIELD_NAME"].ToString();

                                    if (oDScharDetails.Tables[0].Rows.Count == 0 || oDScharDetails.Tables[0].Rows[0][sFiledName].ToString() == "")
                                    {
                                        bValidation = true;
                                        break;
                                    }
                                }
                                sFiledName = "";
                            }
                        }
                    }
                }

                if (bValidation)
                {
                    sErr = WMsg.MsgManager.GetMessage("M_5889");
                    return -1;
                }
                else
                    return 1;
            }
            catch (System.Exception)
            {
                // sErr receives the text held in sSQL, not the exception's message.
                sErr = sSQL;
                return -1;
            }
        }

        /// <summary>
        /// Opens the custom properties dialog for one task row, limited to the characteristics
        /// linked to the row's workflow stage. It repeats the lookups of ValidateCustomProperties,
        /// but takes the task id and stage id from the row itself, starts the revision at -1 and
        /// selects no CLASS_ID. Query failures and other exceptions are shown as warnings.
        /// </summary>
        private void ShowCustomProps(DataRow[] oCurRow)
        {
            int iSuccess = -1;
            int iRunid = -1;
            int iStage_id = -1;
            int iWF_Team_id = -1;
            int iTask_Id = -1;
            int iTask_rev_no = -1;
            int iObjType = -1;
            int iOpenVault = -1;
            int iWf_id = -1;
            string[] SQL = null;
            DataSet odsCharvalues = new DataSet();
            DataSet odsWF_Team = new DataSet();
            DataSet odsChars = new DataSet();
            DataSet odsChars_team = new DataSet();
            DataSet odsTaskInfo = new DataSet();
            string sSQL = "";
            string sErr = "";
            DataSet ds = new DataSet();
            try
            {
                // Merging the row array gives ds a table holding copies of the rows, so ids are
                // read from ds; only its first row is used.
                ds.Merge(oCurRow);
                ds.AcceptChanges();
                //To get Run_id
                int.TryParse(ds.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunid);
                if (iRunid > 0)
                {
                    //To get Wf_team_id and WF_id
                    SQL = new string[1];
                    SQL[0] = "*,SELECT WR.WF_TEAM_ID,WTM.WF_ID FROM WF_RUN WR JOIN WF_TEAM_MST WTM ON WR.WF_TEAM_ID = WTM.WF_TEAM_ID WHERE WR.RUN_ID = " + iRunid;
                    iSuccess = oTools.GetData(oTools.Native, SQL, ref odsWF_Team, ref sSQL);
                    if (iSuccess != 1) throw new Exception(sSQL);
                    if (odsWF_Team != null && odsWF_Team.Tables.Count > 0 && odsWF_Team.Tables[0].Rows.Count > 0)
                    {
                        if (odsWF_Team.Tables[0].Rows[0]["WF_ID"].ToString() != "")
                        {
                            int.TryParse(odsWF_Team.Tables[0].Rows[0]["WF_ID"].ToString(), out iWf_id);
                        }
                        if (odsWF_Team.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != "")
                        {
                            int.TryParse(odsWF_Team.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWF_Team_id);
                        }
                    }
                }

                //To get each task details
                if (ds.Tables[0].Rows[0]["OBJECT_ID"].ToString() != "")
                {
                    // A missing OBJECT_ID leaves the task id at -1, and the WBS_DETAILS query then
                    // looks up task -1.
                    int.TryParse(ds.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iTask_Id);
                }

                //To get Objecttype id and Task_revision_no
                SQL = new string[1];
                SQL[0] = "*,SELECT GENO_KEY,TASK_REVNO FROM WBS_DETAILS WHERE TASK_ID = " + iTask_Id + "";
                iOpenVault = 1;
                iSuccess = oTools.GetData(oTools.Native, SQL, ref odsTaskInfo, ref sSQL);
                if (iSuccess != 1) throw new Exception(sSQL);
                if (odsTaskInfo != null && odsTaskInfo.Tables.Count > 0 && odsTaskInfo.Tables[0].Rows.Count > 0)
                {
                    if (odsTaskInfo.Tables[0].Rows[0]["GENO_KEY"].ToString() != "")
                    {
                        int.TryParse(odsTaskInfo.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iObjType);
                        int.TryParse(odsTaskInfo.Tables[0].Rows[0]["TASK_REVNO"].ToString(), out iTask_rev_no);
                    }
                }

                if (ds.Tables[0].Rows[0]["STAGE_ID"].ToString() != "")
                {
                    // An empty STAGE_ID leaves the stage at -1, which the link queries then filter
                    // on.
                    int.TryParse(ds.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iStage_id);
                }

                //To Get Character ids,
                SQL = new string[2];
                SQL[0] = string.Format(@"*,
                                        SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY 
                                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = CWL.WF_TEAM_ID
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = WTM.WF_ID 
			                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}  AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_TEAM_ID = {2}  AND CWL.DESTINATION_STAGE_ID=-1 ", iObjType, iStage_id, iWF_Team_id);
                SQL[1] = String.Format(@"*,SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY
				                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE	
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = CWL.WF_ID
			                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1} AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_ID = {2}  AND CWL.DESTINATION_STAGE_ID=-1 ", iObjType, iStage_id, iWf_id);
                iSuccess = oTools.GetData(oTools.Native, SQL, ref odsChars, ref sSQL);
                if (iSuccess != 1) throw new Exception(sSQL);
                // The dialog opens only when the stage has at least one linked characteristic;
                // otherwise the method ends without any message.
                if (odsChars != null && odsChars.Tables.Count > 0 && (odsChars.Tables[0].Rows.Count > 0 || odsChars.Tables[1].Rows.Count > 0) )
                {
                    if (iSuccess == 1)
                    {
                        // The dialog is switched to workflow mode and given odsChars as odsWf. It
                        // is set back to IsForWorkflow false and odsWf null only after
                        // ShowCustomCharValues returns 1. A failed call shows message M_656
                        // followed by sErr, then returns.
                        CustomProperties.Custom customDialog = new CustomProperties.Custom(ref oTools);
                        customDialog.IsForWorkflow = true;
                        customDialog.odsWf = new DataSet();
                        customDialog.odsWf = odsChars;
                        // iOpenVault is 1 here, the same OBJECT_TYPE value
                        // ValidateCustomProperties uses to read CUSTOM_TASK_CHAR_DETAILS.
                        iSuccess = customDialog.ShowCustomCharValues(iObjType, iTask_Id, iOpenVault, iTask_rev_no, ref odsCharvalues, 1, 1, true, ref sErr);
                        if (iSuccess != 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_656") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        customDialog.IsForWorkflow = false;
                        customDialog.odsWf = null;
                    }
                }
            }
            catch (System.Exception eX)
            {
                MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Failures are logged but not shown to the user.
        /// </summary>
        private void tsmExpandAll_Click(object sender, EventArgs e)
        {
            try
            {
                ExpandAllGroup();
            }
            catch (Exception eX)
            {
                try
                {
                    oTools.ErrorLog(eX.ToString(), eX.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        private void tsmColapseAll_Click(object sender, EventArgs e)
        {
            try
            {
                CollapaseAllGroup();
            }
            catch (Exception eX)
            {
                try
                {
                    oTools.ErrorLog(eX.ToString(), eX.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The nav-bar expand and collapse links swallow any exception without logging it.
        /// </summary>
        private void monbiCollapseAll_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                CollapaseAllGroup();
            }
            catch
            {
            }
        }

        private void monbiExplandAll_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                ExpandAllGroup();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs CloseRoute without the refresh that the context-menu Close adds.
        /// </summary>
        private void monbiClose_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            CloseRoute();
        }

        private void monbiPerentage_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            UserPercent();
        }

        private void monbiReAssign_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ReassignResource();
        }

        /// <summary>
        /// bForTaskFinish is raised for the duration of Complete and lowered after it returns.
        /// </summary>
        private void monbiComplete_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            bForTaskFinish = true;
            Complete();
            bForTaskFinish = false;
        }

        private void tsmReAssign_Click(object sender, EventArgs e)
        {
            ReassignResource();
        }

        /// <summary>
        /// tsbRefresh_Click runs after CloseRoute whether or not the close succeeded.
        /// </summary>
        private void tsmClose_Click(object sender, EventArgs e)
        {
            CloseRoute();
            tsbRefresh_Click(sender, e);
        }

        private void tsmPercentage_Click(object sender, EventArgs e)
        {
            UserPercent();
        }

        /// <summary>
        /// Timesheet failures are logged only; no message is shown.
        /// </summary>
        private void tsmTimesheet_Click(object sender, EventArgs e)
        {
            try
            {
                AddToTimeSheet();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Timesheet");
                }
                catch
                {
                }
            }
        }

        private void gridView1_DragObjectDrop(object sender, DevExpress.XtraGrid.Views.Base.DragObjectDropEventArgs e)
        {

        }
        /// <summary>
        /// Adds a single dropped file or folder as a related item. A folder is first passed to
        /// ZipFolder with the path folder + ".zip", and that path is what AddRelatedItem receives.
        /// The path and kind travel through the sAddDocFilePath and eAddFileType fields, which are
        /// reset to empty and File after the call.
        /// </summary>
        private void SelectFileOrFolder(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                eAddFileType = Shared.Enumerators.AddFileType.Folder;
                string strMsg = string.Empty;
                int success = -1;
                string[] files;
                // FileDrop data is an array of paths. A drag without it gives null, and the method
                // then does nothing.
                files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (files != null && files.Length > 0)
                {
                    // Dropping more than one item throws with message M_2015, which the catch
                    // shows and logs.
                    if (files.Length > 1)
                        throw new Exception(WMsg.MsgManager.GetMessage("M_2015"));

                    sAddDocFilePath = files[0].ToString();

                    // The kind starts as Folder and becomes File when GetDirectories throws, as it
                    // does for a path that names a file. Any other failure to list the directory
                    // also marks the path as File.
                    DirectoryInfo di = new DirectoryInfo(files[0]);
                    try
                    {
                        DirectoryInfo[] dirs = di.GetDirectories();
                    }
                    catch (Exception)
                    {
                        eAddFileType = Shared.Enumerators.AddFileType.File;
                    }
                    if (eAddFileType == Shared.Enumerators.AddFileType.Folder)
                    {
                        // Example: a dropped folder C:\Work\Specs becomes C:\Work\Specs.zip.
                        sAddDocFilePath = sAddDocFilePath + ".zip";
                        success = oDocTools.ZipFolder(sAddDocFilePath, ref strMsg);
                    }
                    // The sender caption is set before AddRelatedItem runs.
                    frmTaskDetails.sSenderText = WMsg.MsgManager.GetCaptions("M_8360");
                    AddRelatedItem();
                    sAddDocFilePath = string.Empty;
                    eAddFileType = Shared.Enumerators.AddFileType.File;
                }
            }
            catch (Exception objExp)
            {
                if (objExp.Message.ToString().Length > 0)
                {
                    MessageBox.Show(objExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                try
                {
                    oTools.ErrorLog(objExp.ToString(), objExp.Message, " ", this.Name, "File Or Folder");
                }
                catch
                {
                }
            }
        }

        private void gridView1_DragObjectOver(object sender, DevExpress.XtraGrid.Views.Base.DragObjectOverEventArgs e)
        {

        }

        private void gridView1_DragObjectStart(object sender, DevExpress.XtraGrid.Views.Base.DragObjectStartEventArgs e)
        {

        }

        private void grdTasks_DoubleClick(object sender, EventArgs e)
        {

        }

        private void grdTasks_DragDrop(object sender, DragEventArgs e)
        {
            // Passes null as the sender; SelectFileOrFolder reads only the drag event data.
            SelectFileOrFolder(null, e);
        }

        private void grdTasks_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts every drag as Copy, whatever its data; a drop without file paths then ends
            // without action in SelectFileOrFolder.
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Same flag handling as the nav-bar Complete, followed by a workspace refresh.
        /// </summary>
        private void tsmComplete_Click(object sender, EventArgs e)
        {
            bForTaskFinish = true;
            Complete();
            bForTaskFinish = false;
            tsbRefresh_Click(sender, e);
        }
        /// <summary>
        /// Failures of the bulk internal status update are logged only.
        /// </summary>
        private void cmnuInternalStatusCode_Click(object sender, EventArgs e)
        {
            try
            {
                BulkUpdateInternalStatusDetails();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Task WorkSpace");
                }
                catch
                {
                }
            }
        }
    }
}
