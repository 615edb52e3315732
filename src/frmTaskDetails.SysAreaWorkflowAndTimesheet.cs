/*
 * Event handlers and helpers for the task details form. They reset the tab header highlights, keep
 * the correspondence tree and grid in step, and parse edited dates. They also decide whether a
 * task's workflow follows its area or group, and open the timesheet and scheduling windows for the
 * task. The workflow code is layered. Set_Clear_SysAreaWf calls GetExistingWfInfo, which asks
 * oWBSTools for a DataSet whose tables 0 to 3 hold the workflow found by area, by plant, by
 * document genealogy and by task genealogy. The two Is...AssignedToTask methods compare the same
 * tables with the workflow ID kept in txtWF.Tag. Shared form state includes txtWF.Tag, lblMsg,
 * odttimeRuleDate and the lazily created oWBSTools and oWBSFunctions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraNavBar;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;
using Lassalle.Flow;
using Nucleus_GateWay;
using Shared;
using Shared.Enumerators.WorkBreakdown;
using Shared.NucleusEnumerators;
using Task = Shared.NucleusEnumerators.Task;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        #region Variables





        #endregion


        #region Events

        private void xtcTaskProperties_DragLeave(object sender, EventArgs e)
        {
            try
            {
                // Turns off the custom fore colour and font on both tab headers, so they fall back
                // to the default look once a drag leaves the tab control.
                xtpRelatedItem.Appearance.Header.Options.UseForeColor = false;
                xtpRelatedItem.Appearance.Header.Options.UseFont = false;
                xtpCorrespondence.Appearance.Header.Options.UseForeColor = false;
                xtpCorrespondence.Appearance.Header.Options.UseFont = false;
            }
            catch
            { }
        }
        private void xtcTaskProperties_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Same reset as on drag leave, so the header highlight also goes away when the
                // mouse simply leaves the tab control.
                xtpRelatedItem.Appearance.Header.Options.UseForeColor = false;
                xtpRelatedItem.Appearance.Header.Options.UseFont = false;
                xtpCorrespondence.Appearance.Header.Options.UseForeColor = false;
                xtpCorrespondence.Appearance.Header.Options.UseFont = false;
            }
            catch
            { }
        }
        private void xtlCorrespondance_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Hands off to the grid's double-click handler, so double-clicking a node in the
                // tree acts the same as double-clicking the matching grid row.
                gdcCorrespondence_DoubleClick(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "xtlCorrespondance_DoubleClick", Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        private void xtlCorrespondance_Click(object sender, EventArgs e)   // To focus on the NodeID for the Corr.
        {
            try
            {
                // Only the first selected tree node is used, even when several are selected.
                if (xtlCorrespondance.Selection.Count > 0)
                {
                    // Convert.ToInt32 throws on an empty or non-numeric CORR_ID; that exception
                    // lands in the catch below and is shown to the user.
                    int iID = Convert.ToInt32(xtlCorrespondance.Selection[0]["CORR_ID"].ToString().Trim());
                    ColumnView DocView = (ColumnView)gdcCorrespondence.FocusedView;
                    DevExpress.XtraGrid.Columns.GridColumn colID = DocView.Columns["CORR_ID"];

                    // If the focused grid view has no CORR_ID column, the click does nothing.
                    if (colID != null)
                    {
                        // Searches the view from row 0 for a row whose displayed CORR_ID text
                        // equals the tree node's ID, e.g. node ID 57 matches the row that shows
                        // "57". When nothing matches the result is int.MinValue.
                        int rowIndex = DocView.LocateByDisplayText(0, colID, iID.ToString());
                        if (rowIndex != int.MinValue)
                        {
                            // The existing selection is cleared first, so only the matched row
                            // ends up selected and focused.
                            DocView.ClearSelection();
                            DocView.FocusedRowHandle = rowIndex;
                            DocView.FocusedColumn = colID;
                            ((GridView)DocView).MakeRowVisible(rowIndex, false);
                            DocView.SelectRow(rowIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "xtlCorrespondance_Click", Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            { }
        }
        private void rpiDate_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime dttime;
                dttime = new DateTime();
                // The text is reformatted with the current culture only when it parses as a date;
                // otherwise the typed value is left as it is.
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out dttime))
                {
                    e.Value = Convert.ToDateTime(e.Value.ToString(), DateTimeFormatInfo.CurrentInfo);
                }
                // The stored rule date overrides the typed value only when both its hour and its
                // minute are non-zero. For example, 09:30 replaces the value, while 09:00 or 00:30
                // does not.
                if (odttimeRuleDate.Hour != 0 && odttimeRuleDate.Minute != 0)
                    e.Value = odttimeRuleDate;
            }
            catch
            {
            }
            finally
            {
                // Resetting to default(DateTime), whose hour and minute are both 0, means a stored
                // rule date is applied to at most one parse, even when parsing threw.
                odttimeRuleDate = new DateTime();
            }
        }

        /// <summary>
        /// Sys_Area picks which side changed: 1 treats CurrentSys_Area_Id as the area, and 2 treats
        /// it as the plant, as in GetExistingWfInfo. When a new area or group brings its own
        /// workflow team, the user is asked and that team is assigned. When the new value has no
        /// team or is cleared, the code may fall back to another source's workflow or clear it.
        /// Nothing happens during a multiple update, or when any workflow is running on the task or
        /// on its linked documents.
        /// </summary>
        private void Set_Clear_SysAreaWf(int Sys_Area, int NewSys_Area_Id, int CurrentSys_Area_Id, int NewSysArea_WfTeamID, string NewSysArea_WfTeamName)
        {
            try
            {
                // The whole method is skipped while bMultiple_Update is true.
                if (bMultiple_Update == false)
                {
                    if (oWBSFunctions == null)
                        oWBSFunctions = new WBSFunctions(ref oTools);

                    // Check if this task has a WF started before making the changes
                    if (iTask_ID > 0 && oWBSFunctions.HasWorkflow(iTask_ID, true) == 1)
                    {
                        // Do not allow the user to make any changes if WF has been started
                        return;
                    }

                    // WHEN AREA & GROUP ARE CHANGED AND IF THIS TASK HAS DOCS ATTACHED WITH A RUNNING WF THEN DO NOT ALLOW THE USER TO MAKE
                    // ANY CHANGE TO THE AREA OR GROUP

                    bool bWfStarted = false;
                    // Result of DocumentRelatedTaskHaveWF; it stays -1 when the task has no linked
                    // documents.
                    int iRetVal = -1;

                    if (iTask_ID > 0)
                    {
                        // Early return if there are no objects by which will speed up this whole function as we only need to 
                            // run the below first WF checks ONLY IF this task has linked Docs.
                        if (oWBSFunctions.Task_Has_Objects(iTask_ID, SelectedItem.DOC) == 1)
                        {
                            // CHECK TO SEE IF ANY DOCS ATTACHED TO THIS TASK ARE 1) NOT SIGNED-OFF. And, 2) has an existing WF in the document properties section
                            if (oWBSFunctions.Documents_Has_WF(iTask_ID) == 1)
                            {
                                bWfStarted = true;
                            }
                            else
                            {
                                Utilities.WBSPublicTools WBSTools = new Utilities.WBSPublicTools(ref oTools);

                                // Go see if any of the non signed2off linked docs have a current WF running
                                iRetVal = WBSTools.DocumentRelatedTaskHaveWF(Shared.NucleusEnumerators.Nucleus_Objects.IFC_DOCUMENT, iTask_ID, ref bWfStarted, ref sErr);

                                // The flag set by DocumentRelatedTaskHaveWF counts only when the
                                // returned value is greater than 1 and differs from this task's
                                // own ID. Any other result resets bWfStarted to false.
                                if (iRetVal > 1 && iRetVal != iTask_ID && bWfStarted)
                                {
                                    bWfStarted = true;
                                }
                                else
                                    bWfStarted = false;
                            }
                        }
                    }

                    if (bWfStarted)
                    {
                        // IF WFs HAVE STARTED THEN STOP THE USER FROM DOING ANY PROPERTIES CHANGES WHICH ARE RELATED TO WFs
                        return;
                    }

                    DataSet Existing_WFInfo = null;
                    // Get the already existing WF details if any (ONLY OF THE CURRENT spID & PlantID OR CurrentSys_Area_Id 
                    GetExistingWfInfo(Sys_Area, CurrentSys_Area_Id, ref Existing_WFInfo);

                    // Case 1: the new area or group has its own workflow team, so the user is
                    // asked whether to take it over.
                    if (NewSys_Area_Id > 0 && NewSysArea_WfTeamID > 0)
                    {
                        DialogResult diaRes = DialogResult.None;
                        // The prompt text depends on Sys_Area. For any value other than 1 or 2,
                        // diaRes stays None and the method returns below without changing
                        // anything.
                        if (Sys_Area == 1)
                            diaRes = MessageBox.Show(WMsg.MsgManager.GetMessage("M_8089"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        else if (Sys_Area == 2)
                            diaRes = MessageBox.Show(WMsg.MsgManager.GetMessage("M_8090"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (diaRes != DialogResult.Yes)
                            return;

                        lblMsg.Text = string.Empty;
                        // Assigns the new team's ID and name as the task workflow; the label then
                        // tells the user where it came from.
                        SetClearWorkflow(NewSysArea_WfTeamID.ToString(), NewSysArea_WfTeamName, 0);

                        if (Sys_Area == 1)
                            lblMsg.Text = WMsg.MsgManager.GetMessage("M_8086");
                        else if (Sys_Area == 2)
                            lblMsg.Text = WMsg.MsgManager.GetMessage("M_8087");

                        lblMsg.Visible = true;
                    }
                    else if (NewSys_Area_Id <= 0 || (NewSys_Area_Id > 0 && NewSysArea_WfTeamID <= 0))
                    {
                        // Case 2: the area or group was cleared, or the new one has no team. The
                        // workflow currently on the task, read from txtWF.Tag, decides what is
                        // offered.
                        int iCurrentWFId = 0;
                        if (txtWF.Tag != null)
                            int.TryParse(txtWF.Tag.ToString(), out iCurrentWFId);

                        // Each ID stays -1 when its table is empty. iCurrWFId only gets the value
                        // from the table that matches the side that changed: table 0 for Sys_Area
                        // 1, table 1 for Sys_Area 2.
                        int iCurrWFId = -1;
                        int iWF_Id_By_Sys_Area = -1;
                        int iWF_Id_By_Plant = -1;
                        int iWF_Id_By_Doc_Gen = -1;
                        int iWF_Id_By_Task_Gen = -1;

                        if (Existing_WFInfo != null && Existing_WFInfo.Tables.Count > 0)
                        {
                            if (Existing_WFInfo.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(Existing_WFInfo.Tables[0].Rows[0]["WFT_ID"].ToString(), out iWF_Id_By_Sys_Area);

                                if (Sys_Area == 1)
                                    iCurrWFId = iWF_Id_By_Sys_Area;
                            }
                            if (Existing_WFInfo.Tables[1].Rows.Count > 0)
                            {
                                int.TryParse(Existing_WFInfo.Tables[1].Rows[0]["WFT_ID"].ToString(), out iWF_Id_By_Plant);

                                if (Sys_Area == 2)
                                    iCurrWFId = iWF_Id_By_Plant;
                            }
                            if (Existing_WFInfo.Tables[2].Rows.Count > 0)
                            {
                                int.TryParse(Existing_WFInfo.Tables[2].Rows[0]["WFT_ID"].ToString(), out iWF_Id_By_Doc_Gen);
                            }
                            if (Existing_WFInfo.Tables[3].Rows.Count > 0)
                            {
                                int.TryParse(Existing_WFInfo.Tables[3].Rows[0]["WFT_ID"].ToString(), out iWF_Id_By_Task_Gen);
                            }
                        }

                        // If the task's workflow differs from the one the old area or group
                        // supplied, it was set some other way, so it is left alone. The same
                        // happens when either ID is not positive, because neither branch matches.
                        if (iCurrentWFId > 0 && iCurrWFId > 0 && iCurrWFId != iCurrentWFId) // WF currently assigned is NOT equal to Existing Area or group WF so don not give
                            return;                                                         // the option to allow the user to remove the WF

                        else if (iCurrentWFId > 0 && iCurrWFId > 0 && iCurrWFId == iCurrentWFId)  // WF assigned is the same as the Area or group WF so give them
                        {
                            lblMsg.Text = string.Empty;
                            // The task's workflow came from the old area or group. If another
                            // source still supplies one, the user is offered a switch to it
                            // instead of clearing.
                            if ((Sys_Area == 1 && iWF_Id_By_Plant > 0) ||
                                (Sys_Area == 2 && iWF_Id_By_Sys_Area > 0) ||
                                iWF_Id_By_Doc_Gen > 0 || iWF_Id_By_Task_Gen > 0)
                            {
                                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_775"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                    return;

                                // Fallback order: first the other side (plant for an area change,
                                // area for a group change), then document genealogy, then task
                                // genealogy. For example, with Sys_Area 1, txtWF.Tag 42, table 0
                                // WFT_ID 42 and table 1 WFT_ID 17, the task is switched to 17
                                // using table 1's team name.
                                if (Sys_Area == 2 && iWF_Id_By_Sys_Area > 0)
                                {
                                    SetClearWorkflow(iWF_Id_By_Sys_Area.ToString(), Existing_WFInfo.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString(), 0);
                                    lblMsg.Text = WMsg.MsgManager.GetMessage("M_8086");
                                }
                                else if (Sys_Area == 1 && iWF_Id_By_Plant > 0)
                                {
                                    SetClearWorkflow(iWF_Id_By_Plant.ToString(), Existing_WFInfo.Tables[1].Rows[0]["WF_TEAM_NAME"].ToString(), 0);
                                    lblMsg.Text = WMsg.MsgManager.GetMessage("M_8087");
                                }
                                else if (iWF_Id_By_Doc_Gen > 0)
                                {
                                    SetClearWorkflow(iWF_Id_By_Doc_Gen.ToString(), Existing_WFInfo.Tables[2].Rows[0]["WF_TEAM_NAME"].ToString(), 0);
                                    lblMsg.Text = WMsg.MsgManager.GetMessage("M_8088");
                                }
                                else if (iWF_Id_By_Task_Gen > 0)
                                    SetClearWorkflow(iWF_Id_By_Task_Gen.ToString(), Existing_WFInfo.Tables[3].Rows[0]["WF_TEAM_NAME"].ToString(), 0);
                                    

                                if (lblMsg.Text.Length > 0)
                                    lblMsg.Visible = true;
                            }
                            else
                            {
                                // No other source supplies a workflow, so after confirmation the
                                // task workflow is cleared with empty ID and name.
                                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_741"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                    return;
                                SetClearWorkflow(string.Empty, string.Empty, 0);
                                lblMsg.Text = string.Empty;
                                lblMsg.Visible = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    // Errors are shown and logged; a failure inside the logging call is itself
                    // ignored.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Set_Clear_SysAreaWf", Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Builds the area and plant keys for the lookup, together with the document and task
        /// genealogy indexes, and fills Existing_WFInfo through GetExistingTaskWfInfo for the
        /// current order. Callers read tables 0 to 3 of the result by position. The ref parameter
        /// is set to null first, so it stays null if anything throws.
        /// </summary>
        private void GetExistingWfInfo(int Sys_Area, int CurrentSys_Area_Id, ref DataSet Existing_WFInfo)
        {
            int iDoc_Gen_Index = -1;
            int iTask_Gen_Index = -1;
            int iPlant_Id = -1;
            int iArea_Id = -1;
            Existing_WFInfo = null;

            try
            {
                if (oWBSTools == null)
                    oWBSTools = new WBSTools(ref oTools);

                // With Sys_Area 1 the changed value is the area and the plant comes from the
                // AREA_CODE field. With Sys_Area 2 the changed value is the plant and the area
                // comes from the GROUP_CODE field. Any other Sys_Area leaves both keys at -1.
                if (Sys_Area == 1)
                {
                    iArea_Id = CurrentSys_Area_Id;
                    int.TryParse(GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim(), out iPlant_Id);
                }
                else if (Sys_Area == 2)
                {
                    iPlant_Id = CurrentSys_Area_Id;
                    int.TryParse(GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim(), out iArea_Id);
                }

                // Any genealogy value that is empty or not numeric leaves its index at -1.
                int.TryParse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(),  ref sUICErr).Trim(), out iDoc_Gen_Index);
                int.TryParse(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(),  ref sUICErr).Trim(), out iTask_Gen_Index);

                oWBSTools.GetExistingTaskWfInfo(iArea_Id, iPlant_Id, iDoc_Gen_Index, iTask_Gen_Index, iOrder_ID, ref Existing_WFInfo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetExistingWfInfo", Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Tells whether the task's workflow, taken from txtWF.Tag, is the one its area or plant
        /// would supply. It returns 1 for an area match (table 0) and 2 for a plant match (table
        /// 1), and sets the flag in both cases. It returns 0 when there is no match or the task has
        /// no workflow, and -1 on an exception.
        /// </summary>
        private int IsSysAreaWfAssignedToTask(ref bool SysAreaWfAssignedToTask)
        {
            int iRetVal = -1;

            int iDoc_Gen_Index = -1;
            int iTask_Gen_Index = -1;

            int iTaskWFId = 0;
            int iPlant_Id = -1;
            int iArea_Id = -1;

            DataSet Existing_WFInfo = null;

            // The flag is cleared up front, so callers get false on every path that does not find
            // a match.
            SysAreaWfAssignedToTask = false;

            try
            {
                iRetVal = 0;

                if (txtWF.Tag != null)
                    int.TryParse(txtWF.Tag.ToString(), out iTaskWFId);

                if (iTaskWFId > 0)
                {
                    if (oWBSTools == null)
                        oWBSTools = new WBSTools(ref oTools);

                    // Same field mapping as GetExistingWfInfo: AREA_CODE goes to the plant key and
                    // GROUP_CODE to the area key.
                    int.TryParse(GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(),  ref sUICErr).Trim(), out iPlant_Id);
                    int.TryParse(GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(),  ref sUICErr).Trim(), out iArea_Id);

                    // Both genealogy indexes are passed as -1 here, because only the area and
                    // plant tables are compared below.
                    oWBSTools.GetExistingTaskWfInfo(iArea_Id, iPlant_Id, iDoc_Gen_Index, iTask_Gen_Index, iOrder_ID, ref Existing_WFInfo);
                    if (Existing_WFInfo != null && Existing_WFInfo.Tables.Count > 0 && Existing_WFInfo.Tables[0].Rows.Count > 0)
                    {
                        if (oTools.ConvertToInt(Existing_WFInfo.Tables[0].Rows[0]["WFT_ID"].ToString()) == iTaskWFId)
                        {
                            SysAreaWfAssignedToTask = true;
                            iRetVal = 1;
                        }
                    }

                    // The area match takes priority; the plant table is only checked when the area
                    // table did not match.
                    if (!SysAreaWfAssignedToTask)
                    {
                        if (Existing_WFInfo != null && Existing_WFInfo.Tables.Count > 1 && Existing_WFInfo.Tables[1].Rows.Count > 0)
                        {
                            if (oTools.ConvertToInt(Existing_WFInfo.Tables[1].Rows[0]["WFT_ID"].ToString()) == iTaskWFId)
                            {
                                SysAreaWfAssignedToTask = true;
                                iRetVal = 2;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "IsSysAreaWfAssignedToTask", Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                Existing_WFInfo = null;
            }
            return iRetVal;
        }
        /// <summary>
        /// Sets the flag when the task's workflow equals the one found through document genealogy
        /// (table 2). The flag is only ever set to true here, never cleared, so its incoming value
        /// stands when there is no match. The return value is 1 whenever no exception occurs, match
        /// or not, and -1 on an exception.
        /// </summary>
        private int IsDocWfAssignedToTask(ref bool DocWfAssignedToTask)
        {
            int iRetVal = -1;

            int iDoc_Gen_Index = -1;

            int iTaskWFId = 0;
            DataSet Existing_WFInfo = null;

            try
            {
                if (txtWF.Tag != null)
                    int.TryParse(txtWF.Tag.ToString(), out iTaskWFId);

                if (iTaskWFId > 0)
                {
                    if (oWBSTools == null)
                        oWBSTools = new WBSTools(ref oTools);

                    int.TryParse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(),  ref sUICErr).Trim(), out iDoc_Gen_Index);
                    // Without a positive document genealogy index no lookup is made, and the
                    // method still returns 1.
                    if (iDoc_Gen_Index > 0)
                    {
                        // Area, plant and task genealogy keys are passed as 0, so only the
                        // document genealogy result in table 2 matters here.
                        oWBSTools.GetExistingTaskWfInfo(0, 0, iDoc_Gen_Index, 0, iOrder_ID, ref Existing_WFInfo);

                        if (Existing_WFInfo != null && Existing_WFInfo.Tables.Count > 2 && Existing_WFInfo.Tables[2].Rows.Count > 0)
                        {
                            if (oTools.ConvertToInt(Existing_WFInfo.Tables[2].Rows[0]["WFT_ID"].ToString()) == iTaskWFId)
                            {
                                DocWfAssignedToTask = true;
                            }
                        }
                    }
                }

                iRetVal = 1;
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "IsDocWfAssignedToTask", Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                Existing_WFInfo = null;
            }
            return iRetVal;
        }
        private void tsbExport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the in-grid editor's text into txtTaskName while the TASK_NAME property row is
        /// being edited, keeping the header text box in step with the grid.
        /// </summary>
        private void rpiText_EditValueChanged(object sender, EventArgs e)
        {
            int[] iTargetRows;

            string sSelectedType = string.Empty;
            DataRow[] drsItems = null;

            try
            {
                iTargetRows = new int[100];
                // The 100-slot array is replaced straight away by the view's own selection array,
                // so its size has no effect.
                iTargetRows = (grdTaskProperties.FocusedView as ColumnView).GetSelectedRows();

                if (iTargetRows.Length != 0)
                {
                    drsItems = new DataRow[(iTargetRows).Length];
                    // Only the first selected row is looked at, even though the array is sized for
                    // all selected rows.
                    drsItems[0] = (grdTaskProperties.FocusedView as ColumnView).GetDataRow(iTargetRows[0]);
                    sSelectedType = drsItems[0][UICustomizationDSColumns.FIELD_NAME.ToString()].ToString();

                    if (sSelectedType.Trim().Equals("TASK_NAME"))
                    {
                        if (gvTaskDetails.ActiveEditor != null)
                            txtTaskName.Text = (gvTaskDetails.ActiveEditor as Control).Text.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a DataSet holding just a TASKS table with the task rows to log, adds order
        /// details, and opens the timesheet workspace dialog with it. Any exception is swallowed,
        /// so a failure simply does not open the dialog.
        /// </summary>
        private void nbiAddToTimesheet_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                DataRow[] drs = new DataRow[1];
                DataSet dsUpdation = new DataSet();
                string sOrderDesc = string.Empty;
                string sOrderNo = string.Empty;
                int iOrderID = 0;

                // Falls back to the Nucleus task details DataSet when no task set was loaded.
                if (ODsTasks == null)
                {
                    ODsTasks = oDsTaskDetails_Nucleus;
                }
                // The rename happens on the shared ODsTasks itself, so from then on that table is
                // named TASKS for the rest of the form as well.
                if (!ODsTasks.Tables.Contains("TASKS"))
                {
                    for (int i = ODsTasks.Tables.Count - 1; i >= 0; i--)
                    {
                        if (ODsTasks.Tables[i].TableName == "TASK_DETAILS")
                        {
                            ODsTasks.Tables[i].TableName = "TASKS";
                        }
                    }
                }

                // Clone copies the schema only, so rows are imported explicitly below.
                dsUpdation = ODsTasks.Clone();
                // With several tasks, only the current task is taken when iTask_ID is positive;
                // otherwise every row flagged SELECTED = 1 is taken. A single task row is copied
                // as is, and an empty table ends the handler without opening anything.
                if (ODsTasks.Tables["TASKS"].Rows.Count > 1)
                {
                    for (int k = dsUpdation.Tables.Count - 1; k >= 0; k--)
                    {
                        if (dsUpdation.Tables[k].TableName != "TASKS")
                        {
                            dsUpdation.Tables.RemoveAt(k);
                        }
                    }

                    if (iTask_ID > 0)
                    {
                        drs = ODsTasks.Tables["TASKS"].Select("TASK_ID = " + iTask_ID);
                    }
                    else
                    {
                        drs = ODsTasks.Tables["TASKS"].Select("SELECTED = 1");
                    }
                    foreach (DataRow dr in drs)
                        dsUpdation.Tables["TASKS"].ImportRow(dr);
                }
                else if (ODsTasks.Tables["TASKS"].Rows.Count == 1)
                    dsUpdation.Tables["TASKS"].ImportRow(ODsTasks.Tables["TASKS"].Rows[0]);
                else
                    return;

                if (dsUpdation.Tables.Count > 0)
                {
                    // Drops every table except TASKS, whichever branch was taken, so the dialog
                    // receives task rows only. AcceptChanges then marks the imported rows as
                    // unchanged.
                    for (int j = dsUpdation.Tables.Count - 1; j >= 0; j--)
                    {
                        if (dsUpdation.Tables[j].TableName != "TASKS")
                        {
                            dsUpdation.Tables.Remove(dsUpdation.Tables[j]);
                        }
                    }
                    dsUpdation.AcceptChanges();
                }
                // The four order columns are added when missing, so the assignments below do not
                // fail on task tables that lack them.
                if (!dsUpdation.Tables["TASKS"].Columns.Contains("OBJECT_TYPE")) dsUpdation.Tables["TASKS"].Columns.Add("OBJECT_TYPE", typeof(string));
                if (!dsUpdation.Tables["TASKS"].Columns.Contains("ORDER_ID")) dsUpdation.Tables["TASKS"].Columns.Add("ORDER_ID", typeof(int));
                if (!dsUpdation.Tables["TASKS"].Columns.Contains("ORDER_NO")) dsUpdation.Tables["TASKS"].Columns.Add("ORDER_NO", typeof(string));
                if (!dsUpdation.Tables["TASKS"].Columns.Contains("ORDER_DESCRIPTION")) dsUpdation.Tables["TASKS"].Columns.Add("ORDER_DESCRIPTION", typeof(string));

                if (ODsTasks.Tables.Contains("HEADER"))
                {
                    if (sOrderDesc.Length == 0)
                    {
                        // Each order field is read from the first HEADER row only when that column
                        // exists and holds text. Otherwise the description and number stay empty
                        // and ORDER_ID stays 0.
                        if (ODsTasks != null && ODsTasks.Tables.Count > 0 && ODsTasks.Tables["HEADER"].Rows.Count > 0 && ODsTasks.Tables["HEADER"].Columns.Contains("ORDER_DESCRIPTION") && ODsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString().Length > 0)
                            sOrderDesc = ODsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString();
                    }
                    if (sOrderNo.Length == 0)
                    {
                        if (ODsTasks != null && ODsTasks.Tables.Count > 0 && ODsTasks.Tables["HEADER"].Rows.Count > 0 && ODsTasks.Tables["HEADER"].Columns.Contains("ORDER_NO") && ODsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString().Length > 0)
                            sOrderNo = ODsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();
                    }
                    if (ODsTasks != null && ODsTasks.Tables.Count > 0 && ODsTasks.Tables["HEADER"].Rows.Count > 0 && ODsTasks.Tables["HEADER"].Columns.Contains("ORDER_ID") && ODsTasks.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString().Length > 0)
                        int.TryParse(ODsTasks.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString(), out iOrderID);


                    for (int i = 0; i < dsUpdation.Tables["TASKS"].Rows.Count; i++)
                    {
                        // Every row is tagged "TSK"; the order fields are filled only when a
                        // HEADER table exists.
                        dsUpdation.Tables["TASKS"].Rows[i]["OBJECT_TYPE"] = "TSK";
                        dsUpdation.Tables["TASKS"].Rows[i]["ORDER_ID"] = iOrderID;
                        dsUpdation.Tables["TASKS"].Rows[i]["ORDER_NO"] = sOrderNo;
                        dsUpdation.Tables["TASKS"].Rows[i]["ORDER_DESCRIPTION"] = sOrderDesc;
                    }
                }
                else
                {
                    for (int i = 0; i < dsUpdation.Tables["TASKS"].Rows.Count; i++)
                    {
                        dsUpdation.Tables["TASKS"].Rows[i]["OBJECT_TYPE"] = "TSK";
                    }
                }

                // Opened modally, so this handler waits until the workspace dialog closes.
                Timesheet.frmWorkspaceDetails oFrmWorkspaceDetails = new Timesheet.frmWorkspaceDetails(true, dsUpdation, ref oTools);
                oFrmWorkspaceDetails.StartPosition = FormStartPosition.CenterScreen;
                oFrmWorkspaceDetails.MaximizeBox = false;
                oFrmWorkspaceDetails.MinimizeBox = false;
                oFrmWorkspaceDetails.ShowDialog();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Opens scheduling for the task's rule set and then reloads the task's RULE_ID details so
        /// the rule display reflects any change. Errors, including a failed reload, are swallowed
        /// without a message.
        /// </summary>
        private void nbiMicroScheduling_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sRulesetID = string.Empty;
            string sqlText = string.Empty;
            try
            {
                // ISNULL turns a missing rule set ID into 0. A task with no row at all also leaves
                // sRulesetID unconverted, and either way the user is told and the handler stops.
                sqlText = " SELECT ISNULL(RULE_SET_ID,0) FROM WBS_TASK_RULE_SET WHERE TASK_ID = " + iTask_ID;
                oTools.GetFieldValue(sqlText, ref sRulesetID, ref sErr);
                if (oTools.ConvertToInt(sRulesetID) > 0)
                    iRulesetid = oTools.ConvertToInt(sRulesetID);
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17229"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The scheduling window is shown before the reload. The reload then fills oDsRules
                // with only the RULE_ID property, which GetRuleDetails uses to refresh the form.
                oTools.oIShowObj.ShowScheduling(ref oTools, iRulesetid, iTask_ID, iOrder_ID, "Task");
                List<Task.TaskProperties> enumTaskProperties = new List<Task.TaskProperties>();
                if (oNucleus_Task == null)
                    oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
                enumTaskProperties.Add(Task.TaskProperties.RULE_ID);
                string sErrMsg = string.Empty;
                if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, enumTaskProperties, ref oDsRules, ref sErrMsg) != ReturnCode_Nucleus.CALL_SUCCEEDED)
                {
                    throw new Exception(sErrMsg);
                }
                GetRuleDetails();

            }
            catch (Exception)
            {
            }
        }
        #endregion

        private void cmnuCopySpecter_Click(object sender, EventArgs e)
        {
            try
            {
                // Delegates the bulk copy; any exception from it is ignored.
                BulkCopyDocSpecter();
            }
            catch (Exception)
            {

            }
        }
    }
}
