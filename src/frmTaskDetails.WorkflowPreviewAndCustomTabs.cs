/*
 * Shows the workflow attached to the current task or its linked documents, and rebuilds the task's
 * property tabs from a customise-tabs table. ShowTaskLinkWorkflow and ShowObjectkWorkflow fill
 * caller datasets with linked-document and WF_RUN rows. ShowPreview then hosts a
 * frmWorklfowPreview inside pnlWorkflow, and ShowMannualWorkflow instead draws routing history
 * into afWFPreview. btnPrevious_Click steps backwards through the form-level oDsShowWorkflow rows
 * using iNextPrevious and picks one of those two views for each row. Form fields are shared
 * throughout: ofPreview, oDtCustomiseTabs, iNextPrevious and txtWF.Tag, which holds the team ID.
 * Most failures are logged through oTools.ErrorLog and swallowed, so callers never see an
 * exception.
 */
#region Namespace Declaration

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

using WSecurity;
using Workflow;
using Lassalle.Flow;
using Shared;
using WorkspaceCustomer;

using System.IO;
using DevExpress.XtraTab;
using DevExpress.XtraRichEdit;
using System.Net.Mail;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using System.Xml.XPath;
using DevExpress.Data.Filtering;

#endregion

namespace WorkBreakdown
{
	public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region WorkFlow Methods
        /// <summary>
        /// To Get TaskLink Wf Info
        /// </summary>
        /// <param name="oDsDocWorkflow"></param>
        private void ShowTaskLinkWorkflow(ref DataSet oDsDocWorkflow)
        {
            string sErrMsg = string.Empty;
            // GetData receives its statement as the first element of a one-element array, so the
            // fetch text is placed in slot 0.
            string[] sFetch = new string[1];
            string[] sWhere = new string[1];
            int iErr = -1;

            try
            {
                // The left join keeps every WBS_OBJECTS row with LINK_TYPE 0 for this task even
                // when no DOC_INFO row matches, in which case DOC_NO, SHEET_NO and DOC_DESCRIPTION
                // come back null.
                sFetch[0] = "*, " +
                            "SELECT WO.TASK_ID,WO.LINK_TYPE,WO.OBJECT_ID,WO.OBJECT_TYPE,DI.DOC_NO,DI.SHEET_NO,DI.DOC_DESCRIPTION  FROM WBS_OBJECTS WO " +
                            "LEFT JOIN DOC_INFO DI ON WO.OBJECT_ID=DI.IDOC_ID WHERE WO.LINK_TYPE=0  AND  WO.TASK_ID=" + iTask_ID;
                // GetData fills the caller's dataset through the ref parameter and reports failure
                // with a negative return code, putting the reason in sErrMsg.
                iErr = oTools.GetData(oTools.Native, sFetch, ref oDsDocWorkflow, ref sErrMsg);
                // A negative code is turned into an exception so that the single catch below logs
                // it; the caller still gets whatever the dataset holds at that point.
                if (iErr < 0) throw (new Exception(sErrMsg));

            }
            catch (Exception ex)
            {
                // Logging sits in its own try so that a failing logger cannot escape, which means
                // this method never throws to its caller.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowTaskLinkWorkflow", this.Name, "frmTaskDetails");
                }
                catch { }
            }
            finally
            {
                sFetch = null;
                sWhere = null;
                sErrMsg = string.Empty;
            }
        }

        /// <summary>
        /// To Get Doc Level Wf Info
        /// </summary>
        /// <param name="oDsObjectWorkflow"></param>
        /// <param name="sObjectType"></param>
        /// <param name="sObjectID"></param>
        private void ShowObjectkWorkflow(ref DataSet oDsObjectWorkflow, string sObjectType, string sObjectID)
        {
            string sErrMsg = string.Empty;
            string[] sFetch = new string[1];
            string[] sWhere = new string[1];
            int iErr = -1;

            try
            {
                // Rebuilds the comma-separated ID string as a list of integers. A null input
                // counts as empty, spaces are trimmed and non-numeric parts are dropped, so " 12,
                // x,7" becomes "12,7". If no entry parses, the IN list is left empty.
                System.Collections.Generic.List<string> lstObjectIds = new System.Collections.Generic.List<string>();
                foreach (string sId in (sObjectID ?? string.Empty).Split(','))
                {
                    int iId;
                    if (int.TryParse(sId.Trim(), out iId))
                        lstObjectIds.Add(iId.ToString());
                }
                // GUIDED_UNGUIDED is aliased as OBJECT_GUID_UNGUIDED, and btnPrevious_Click reads
                // that column to choose between the preview and manual routing. The object type
                // passes through oTools.CompileSQL and is placed inside an N'' literal.
                sFetch[0] = "*, " +
                            "SELECT RUN_ID ,OBJECT_TYPE,OBJECT_ID ,WF_TEAM_ID,GUIDED_UNGUIDED OBJECT_GUID_UNGUIDED FROM WF_RUN WHERE OBJECT_ID in (" + string.Join(",", lstObjectIds.ToArray()) + ") AND OBJECT_TYPE= N'" + oTools.CompileSQL(sObjectType) + "'";
                iErr = oTools.GetData(oTools.Native, sFetch, ref oDsObjectWorkflow, ref sErrMsg);
                if (iErr < 0) throw (new Exception(sErrMsg));

                // Legend colours are loaded only after a successful fetch, because a failed
                // GetData throws past this call.
                LoadLegendColors();

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowTaskLinkWorkflow", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                sFetch = null;
                sWhere = null;
                sErrMsg = string.Empty;
            }
        }


        /// <summary>
        /// Function to Show the Preview of Workflow
        /// </summary>
        /// <param name="iRowCount"></param>
        /// <param name="oDsShowWorkflow"></param>
        public void ShowPreview(int iRowCount, DataSet oDsShowWorkflow)
        {
            int iRunId = -1;
            int iWFTeamId = -1;
            int iObjectId = -1;



            string sObjType = string.Empty;
            string sObjName = string.Empty;
            string sSheetNo = string.Empty;
            string sDocDesc = string.Empty;

            string sError = string.Empty;

            string[] sFetch = new string[1];
            int iErr = -1;
            DataSet oDsWfTeam = new DataSet();

            try
            {
                // Nothing happens when the dataset has no rows. iRowCount must be a valid row
                // index, or the Rows indexer throws and the exception is only logged.
                if (oDsShowWorkflow != null && oDsShowWorkflow.Tables.Count > 0 && oDsShowWorkflow.Tables[0].Rows.Count > 0)
                {

                    // When parsing fails, for example on a DBNull whose ToString is "", TryParse
                    // sets the out value to 0. The -1 starting value is therefore replaced by 0 in
                    // that case.
                    int.TryParse(oDsShowWorkflow.Tables[0].Rows[iRowCount]["RUN_ID"].ToString(), out iRunId);
                    int.TryParse(oDsShowWorkflow.Tables[0].Rows[iRowCount]["OBJECT_ID"].ToString(), out iObjectId);
                    int.TryParse(oDsShowWorkflow.Tables[0].Rows[iRowCount]["WF_TEAM_ID"].ToString(), out iWFTeamId);
                    sObjType = oDsShowWorkflow.Tables[0].Rows[iRowCount]["OBJECT_TYPE"].ToString();
                    // With iWorkflowTab equal to 1 the name comes from TASK_NAME; otherwise the
                    // document columns are read. Each read is guarded by Columns.Contains, so a
                    // missing column leaves an empty string.
                    if (iWorkflowTab == 1)
                    {
                        if (oDsShowWorkflow.Tables[0].Columns.Contains("TASK_NAME"))
                            sObjName = oDsShowWorkflow.Tables[0].Rows[iRowCount]["TASK_NAME"].ToString();
                    }
                    else
                    {
                        if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_NAME"))
                            sObjName = oDsShowWorkflow.Tables[0].Rows[iRowCount]["OBJECT_NAME"].ToString();
                        if (oDsShowWorkflow.Tables[0].Columns.Contains("SHEET_NO"))
                            sSheetNo = oDsShowWorkflow.Tables[0].Rows[iRowCount]["SHEET_NO"].ToString();
                        if (oDsShowWorkflow.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                            sDocDesc = oDsShowWorkflow.Tables[0].Rows[iRowCount]["DOC_DESCRIPTION"].ToString();
                    }
                    // Looks up the team name for the run's WF_TEAM_ID so it can be shown in txtWF.
                    sFetch[0] = "*, " +
                                "SELECT WF_TEAM_NAME FROM WF_TEAM_MST WHERE WF_TEAM_ID =" +iWFTeamId;
                    iErr = oTools.GetData(oTools.Native, sFetch, ref oDsWfTeam, ref sError);
                    if (iErr < 0) throw (new Exception(sError));
                    // Document runs clear sTskWF.
                    if (sObjType == "DOC")
                        sTskWF = string.Empty;
                    if (oDsWfTeam != null && oDsWfTeam.Tables.Count > 0 && oDsWfTeam.Tables[0].Rows.Count > 0)
                    {
                        // The team ID is stored as text in txtWF.Tag, where the parameterless
                        // ShowPreview later reads it back.
                        txtWF.Text = oDsWfTeam.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                        txtWF.Tag = iWFTeamId.ToString();

                    }

                    // An existing preview form is reused and only its properties are reset. A new
                    // one is created after a failed load has set ofPreview to null.
                    if (ofPreview == null)
                        ofPreview = new frmWorklfowPreview(ref oTools);
                    ofPreview.StartPosition = FormStartPosition.CenterParent;
                    ofPreview.WFTeamId = iWFTeamId;
                    ofPreview.RunID = iRunId;
                    ofPreview.ObjectId = iObjectId;
                    ofPreview.ObjectType = sObjType;
                    ofPreview.ObjectName = sObjName;
                    ofPreview.SheetNumber = sSheetNo;
                    ofPreview.DocDescription = sDocDesc;
                    ofPreview.WSDetails = oDsShowWorkflow;
                    
                    pnlOptions.Visible = true;
                    EnableColumns(LinkButton.ShowDetails, true);
                    // WorkflowTab is set to 1 before HandleLoad. Loading reports failure by
                    // changing it to -1, which is checked right after the load.
                    ofPreview.WorkflowTab = 1;
                    // The navigation buttons appear only for document runs with more than one row.
                    // With 3 rows and iNextPrevious at 2, Next is disabled. The buttons are only
                    // disabled here; btnPrevious_Click turns them back on.
                    if (sObjType == "DOC" && oDsShowWorkflow.Tables[0].Rows.Count > 1)
                    {
                        btnPrevious.Visible = true;
                        btnNext.Visible = true;
                        if (iNextPrevious == 0)
                            btnPrevious.Enabled = false;
                        if (iNextPrevious == oDsShowWorkflow.Tables[0].Rows.Count - 1)
                            btnNext.Enabled = false;
                    }
                    ofPreview.HandleLoad();
                    // On a failed load the error label is shown, the team panel is hidden and the
                    // form reference is dropped, so the next call builds a fresh preview form.
                    if (ofPreview.WorkflowTab == -1)
                    {
                        lblWorkflowTab.Visible = true;
                        lblWorkflowTab.BringToFront();
                        // The label text is replaced only when the error contains this phrase;
                        // otherwise the label keeps its current text.
                        if (ofPreview.WorkflowErr.Contains("Cannot Load WorkFlow"))
                            lblWorkflowTab.Text = "Cannot Load WorkFlow";
                        pnlWfTeam.Visible = false;
                        lblWorkflow.Text = string.Empty;
                        ofPreview.SendToBack();
                        ofPreview = null;
                        return;
                    }

                    // TopLevel must be false before Parent is assigned, because WinForms refuses
                    // to add a top-level form to a container control. The form is then docked to
                    // fill pnlWorkflow.
                    ofPreview.HideButtons();
                    ofPreview.DockControl();
                    ofPreview.TopLevel = false;
                    ofPreview.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    ofPreview.Parent = pnlWorkflow;
                    ofPreview.Dock = DockStyle.Fill;
                    ofPreview.BringToFront();
                    ofPreview.Show();
                    // The zoom level stored in oTools is applied after Show, once the form is
                    // hosted.
                    ofPreview.SetZoomTrackBar(oTools.WFZoomLevel);
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowPreview", this.Name, "WorkBreakDown");
                }
                catch { }
            }

        }


        /// <summary>
        /// Workflow Preview for general tasks
        /// </summary>
        public void ShowPreview()
        {
            int iRunId = -1;
            int iWFTeamId = -1;
            int iObjectId = -1;

            string sObjType = string.Empty;
            string sObjName = string.Empty;
            string sSheetNo = string.Empty;
            string sDocDesc = string.Empty;


            try
            {

                // The form is created before the team check, so when no team is set it is
                // discarded straight away by the branch below.
                if (ofPreview == null)
                    ofPreview = new frmWorklfowPreview(ref oTools);

                // The team ID comes from the text that ShowPreview(int, DataSet) stored in
                // txtWF.Tag. An empty tag skips parsing and leaves -1, while a non-numeric tag
                // makes TryParse yield 0, which passes the check below.
                if (txtWF.Tag != null)
                {
                    if (txtWF.Tag.ToString().Length > 0)
                        int.TryParse(txtWF.Tag.ToString(), out iWFTeamId);
                }

                // With no team, the preview, message label, team text and manual routing diagram
                // are all cleared. The tag is reset to an empty string so later calls take this
                // branch again.
                if (iWFTeamId < 0)
                {
                    if (ofPreview != null)
                    {
                        ofPreview.Visible = false;
                        ofPreview.SendToBack();
                        ofPreview = null;
                    }
                    pnlOptions.Visible = false;
                    lblMsg.Text = string.Empty;
                    lblMsg.Visible = false;
                    txtWF.Text = string.Empty;
                    txtWF.Tag = string.Empty;
                    afWFPreview.Items.Clear();
                    
                    return;
                }


                // Previews the current task's team workflow without a run: RunID and RoutingID are
                // -1, ObjectType is TSK and the task and order IDs come from form fields. An empty
                // dataset is passed as WSDetails.
                ofPreview.WFTeamId = iWFTeamId;
                ofPreview.RunID = -1;
                ofPreview.RoutingID = -1;
                ofPreview.ObjectId = iTask_ID;
                ofPreview.ObjectType = "TSK";
                ofPreview.ProjectID = iOrder_ID;
                DataSet oDs = new DataSet();
                ofPreview.WSDetails = oDs;
                ofPreview.FormCalledFrom = 1;
                pnlOptions.Visible = true;
                EnableColumns(LinkButton.ShowDetails, true);
                ofPreview.WorkflowTab = 1;
                if (sObjType == "DOC" && oDsShowWorkflow.Tables[0].Rows.Count > 1)
                {
                    btnPrevious.Visible = true;
                    btnNext.Visible = true;
                    if (iNextPrevious == 0)
                        btnPrevious.Enabled = false;
                    if (iNextPrevious == oDsShowWorkflow.Tables[0].Rows.Count - 1)
                        btnNext.Enabled = false;
                }


                // The same load check as in the row-based overload applies: a -1 WorkflowTab means
                // the form is dropped and the error label is shown.
                ofPreview.HandleLoad();
                if (ofPreview.WorkflowTab == -1)
                {
                    lblWorkflowTab.Visible = true;
                    lblWorkflowTab.BringToFront();
                    if (ofPreview.WorkflowErr.Contains("Cannot Load WorkFlow"))
                        lblWorkflowTab.Text = "Cannot Load WorkFlow";
                    pnlWfTeam.Visible = false;
                    lblWorkflow.Text = string.Empty;
                    ofPreview.SendToBack();
                    ofPreview = null;
                    return;
                }


                // Hosts the form inside pnlWorkflow in the same order as the row-based overload;
                // TopLevel is cleared before Parent is assigned.
                ofPreview.HideButtons();
                ofPreview.DockControl();
                ofPreview.TopLevel = false;
                ofPreview.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                ofPreview.Parent = pnlWorkflow;
                ofPreview.Dock = DockStyle.Fill;
                ofPreview.BringToFront();
                ofPreview.Show();

                ofPreview.SetZoomTrackBar(oTools.WFZoomLevel);

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowPreview", this.Name, "WorkBreakDown");
                }
                catch { }
            }

        }
        #endregion

        #region Customise Tab
        /// <summary>
        /// Function to Set Tab Visibility based on Customise Tab
        /// </summary>
        private void TaskDetailTabControlBasedonCustomiseTab()
        {
            #region "TimeConsume"
            // Appends a start-time entry to TaskLoadTime.txt under the startup path; the end time
            // is appended at the bottom of the method. A failed write is ignored so timing cannot
            // block the tab setup.
            try
            {
                File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "\r\n" + "FORM NAME : frmTaskDetails " + "\r\nEVENT : TaskDetailTabControlBasedonCustomiseTab " + "\r\nOBJECT NAME : " + this.Text + "  "+ "\r\nStart Time : "
                    + DateTime.Now + "\r\n");
            }
            catch { }
            #endregion
            string sErrMsg = string.Empty;
            DataSet oDs = new DataSet();
            string[] sFetch = new string[1];
            int iErr = 0;
            string sErrorMsg = string.Empty;

            WBSTools wbsTskTool = null;
            DataSet oDsTabs = null;
            try
            {
                // The tab list for iWBS_ID is fetched only when no cached table is present.
                // CustomizeTabs may already have filled the cache, and in that case no database
                // call is made.
                if (oDtCustomiseTabs == null || oDtCustomiseTabs.Rows.Count == 0)
                {
                    wbsTskTool = new WBSTools(ref oTools);
                    oDsTabs = new DataSet();
                    iErr = wbsTskTool.CollectCustomiseTabInfo(iWBS_ID, ref oDsTabs, ref sErrorMsg,0);
                    // A return code of 1 is treated as success. Any other code, or an empty
                    // result, leaves the cache empty, and the else branch further down then
                    // applies.
                    if (iErr == 1)
                    {
                        if (oDsTabs != null && oDsTabs.Tables.Count > 0 && oDsTabs.Tables[0].Rows.Count > 0)
                        {
                            oDtCustomiseTabs = null;
                            oDtCustomiseTabs = new DataTable();
                            // Copy detaches the rows from oDsTabs, which is released in the
                            // finally block, so the cache outlives that dataset.
                            oDtCustomiseTabs = oDsTabs.Tables[0].Copy();
                        }
                    }                    
                }
                if (oDtCustomiseTabs != null && oDtCustomiseTabs.Rows.Count > 0)
                {
                    // The flag is raised before tab pages are removed and re-added, and this
                    // method does not lower it again.
                    bNotConsiderSelectedIndex = true;
                    // Removal has its own try so that a failure here is logged while the re-adding
                    // loop below still runs.
                    try
                    {

                        #region "Remove Custom Tabs"
                        //to remove only custom tabs
                        if (xtcTaskProperties.TabPages.Contains(xtpRelationship))
                            xtcTaskProperties.TabPages.Remove(xtpRelationship);
                        if (xtcTaskProperties.TabPages.Contains(xtpRelatedItem))
                            xtcTaskProperties.TabPages.Remove(xtpRelatedItem);
                        if (xtcTaskProperties.TabPages.Contains(xtpOldTaskRevisions))
                            xtcTaskProperties.TabPages.Remove(xtpOldTaskRevisions);
                        if (xtcTaskProperties.TabPages.Contains(xtpCorrespondence))
                            xtcTaskProperties.TabPages.Remove(xtpCorrespondence);
                        if (xtcTaskProperties.TabPages.Contains(xtpGenealogy))
                            xtcTaskProperties.TabPages.Remove(xtpGenealogy);
                        if (xtcTaskProperties.TabPages.Contains(xtpNotes))
                            xtcTaskProperties.TabPages.Remove(xtpNotes);
                        if (xtcTaskProperties.TabPages.Contains(xtpActionItem))
                            xtcTaskProperties.TabPages.Remove(xtpActionItem);
                        if (xtcTaskProperties.TabPages.Contains(xtpResources))
                            xtcTaskProperties.TabPages.Remove(xtpResources);
                        if (xtcTaskProperties.TabPages.Contains(xtpTimeline))
                            xtcTaskProperties.TabPages.Remove(xtpTimeline);
                        if (xtcTaskProperties.TabPages.Contains(xtpSchedule))
                            xtcTaskProperties.TabPages.Remove(xtpSchedule);
                        if (xtcTaskProperties.TabPages.Contains(xtpWorkflow))
                            xtcTaskProperties.TabPages.Remove(xtpWorkflow);
                        if (xtcTaskProperties.TabPages.Contains(xtpTaskLog))
                            xtcTaskProperties.TabPages.Remove(xtpTaskLog);
                        if (xtcTaskProperties.TabPages.Contains(xtpChecklist))
                            xtcTaskProperties.TabPages.Remove(xtpChecklist);
                        if (xtcTaskProperties.TabPages.Contains(xtpRelatedFile))
                            xtcTaskProperties.TabPages.Remove(xtpRelatedFile);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "TaskDetailTabControlBasedonCustomiseTab", this.Name, "WorkBreakDown");
                        }
                        catch { }
                    }

                    // Every listed tab was removed first, so tabs are re-added in the table's row
                    // order. Names that match no case are ignored, and the Contains checks stop a
                    // repeated name from adding a page twice.
                    for (int i = 0; i < oDtCustomiseTabs.Rows.Count; i++)
                    {
                        switch (oDtCustomiseTabs.Rows[i]["NAME"].ToString())
                        {
                            case "RELATIONSHIP":
                                if (!xtcTaskProperties.TabPages.Contains(xtpRelationship)) 
                                  xtcTaskProperties.TabPages.Add(xtpRelationship);
                                break;
                            case "RELATED ITEM":
                                if (!xtcTaskProperties.TabPages.Contains(xtpRelatedItem))
                                   xtcTaskProperties.TabPages.Add(xtpRelatedItem);
                                break;
                            case "OLD TASK REVISIONS":
                                if (!xtcTaskProperties.TabPages.Contains(xtpOldTaskRevisions))
                                   xtcTaskProperties.TabPages.Add(xtpOldTaskRevisions);
                                break;
                            case "CORRESPONDENCE":
                                if (!xtcTaskProperties.TabPages.Contains(xtpCorrespondence))
                                  xtcTaskProperties.TabPages.Add(xtpCorrespondence);
                                break;
                            case "TASK HIERARCHY":
                                if (!xtcTaskProperties.TabPages.Contains(xtpGenealogy))
                                  xtcTaskProperties.TabPages.Add(xtpGenealogy);
                                break;
                            case "REMARKS":
                                if (!xtcTaskProperties.TabPages.Contains(xtpNotes))
                                  xtcTaskProperties.TabPages.Add(xtpNotes);
                                break;
                            case "ACTION ITEM":
                                if (!xtcTaskProperties.TabPages.Contains(xtpActionItem))
                                  xtcTaskProperties.TabPages.Add(xtpActionItem);
                                break;
                            case "RESOURCES":
                                if (!xtcTaskProperties.TabPages.Contains(xtpResources))
                                  xtcTaskProperties.TabPages.Add(xtpResources);
                                break;
                            case "TIMELINE":
                                if (!xtcTaskProperties.TabPages.Contains(xtpTimeline))
                                   xtcTaskProperties.TabPages.Add(xtpTimeline);
                                break;
                            case "SCHEDULES":
                                if (!xtcTaskProperties.TabPages.Contains(xtpSchedule))
                                  xtcTaskProperties.TabPages.Add(xtpSchedule);
                                break;
                            case "WORKFLOW":
                                if (!xtcTaskProperties.TabPages.Contains(xtpWorkflow))
                                  xtcTaskProperties.TabPages.Add(xtpWorkflow);
                                break;
                            case "OPERATIONS LOG":
                                if (!xtcTaskProperties.TabPages.Contains(xtpTaskLog))
                                  xtcTaskProperties.TabPages.Add(xtpTaskLog);
                                break;
                            case "CHECKLIST":
                                if (!xtcTaskProperties.TabPages.Contains(xtpChecklist))
                                  xtcTaskProperties.TabPages.Add(xtpChecklist);
                                break;
                            case "RELATED FILES":
                                if (!xtcTaskProperties.TabPages.Contains(xtpRelatedFile))
                                  xtcTaskProperties.TabPages.Add(xtpRelatedFile);
                                break;
                        }
                    }

                    DataRow[] drCustomTabs = null;
                    // Unless iIsForLinkOrRefer is 1, Related Item stays only when it is listed.
                    // When the flag is 1 the tab is forced on whatever the list says.
                    if (iIsForLinkOrRefer != 1)
                    {
                        drCustomTabs = oDtCustomiseTabs.Select("NAME='RELATED ITEM'");
                        if (drCustomTabs == null || drCustomTabs.Length == 0)
                        {
                            if (xtcTaskProperties.TabPages.Contains(xtpRelatedItem)) xtcTaskProperties.TabPages.Remove(xtpRelatedItem);
                        }
                    }
                    else
                    {
                        if (!xtcTaskProperties.TabPages.Contains(xtpRelatedItem))
                            xtcTaskProperties.TabPages.Add(xtpRelatedItem);
                    }
                    // Correspondence is added when iCorr is 1, even if the customise list leaves
                    // it out.
                    drCustomTabs = oDtCustomiseTabs.Select("NAME='CORRESPONDENCE'");
                    if ((drCustomTabs == null || drCustomTabs.Length == 0) && iCorr == 1)
                    {
                        if (!xtcTaskProperties.TabPages.Contains(xtpCorrespondence))
                            xtcTaskProperties.TabPages.Add(xtpCorrespondence);
                    }
                }
                else
                {
                    // With no custom tab list, eight optional pages are removed. Related Item,
                    // Correspondence, Remarks, Resources, Schedules and Workflow are left as they
                    // are.
                    if (xtcTaskProperties.TabPages.Contains(xtpOldTaskRevisions))
                        xtcTaskProperties.TabPages.Remove(xtpOldTaskRevisions);
                    if (xtcTaskProperties.TabPages.Contains(xtpActionItem))
                        xtcTaskProperties.TabPages.Remove(xtpActionItem);
                    if (xtcTaskProperties.TabPages.Contains(xtpRelationship))
                        xtcTaskProperties.TabPages.Remove(xtpRelationship);
                    if (xtcTaskProperties.TabPages.Contains(xtpTimeline))
                        xtcTaskProperties.TabPages.Remove(xtpTimeline);
                    if (xtcTaskProperties.TabPages.Contains(xtpGenealogy))
                        xtcTaskProperties.TabPages.Remove(xtpGenealogy);
                    if (xtcTaskProperties.TabPages.Contains(xtpTaskLog))
                        xtcTaskProperties.TabPages.Remove(xtpTaskLog);
                    if (xtcTaskProperties.TabPages.Contains(xtpChecklist))
                        xtcTaskProperties.TabPages.Remove(xtpChecklist);
                    if (xtcTaskProperties.TabPages.Contains(xtpRelatedFile))
                        xtcTaskProperties.TabPages.Remove(xtpRelatedFile);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "TaskDetailTabControlBasedonCustomiseTab", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                oDs = null;
                sFetch = null;
                wbsTskTool = null;
                oDsTabs = null;
            }
            #region "TimeConsume"
            try
            {
                // Closes the timing entry opened at the start of the method.
                File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "End Time : " + DateTime.Now +"\r\n");
            }
            catch { }
            #endregion
        }
        /// <summary>
        /// Function to Call CustomiseTabs Screen on click Operation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nbiCustomiseTabs_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Failures are both shown to the user and logged, unlike the workflow methods
                // above, which only log.
                CustomizeTabs();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message,oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiCustomiseTabs_LinkClicked", "frmtaskDetails", "WorkbreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Function to Show the Customise Tabs
        /// </summary>
        private void CustomizeTabs()
        {
            frmCustomiseTabs ofrmCustomiseTabs = null;
            try
            {
                // The dialog opens only for a positive WBS ID.
                if (iWBS_ID > 0)
                {
                    #region "Open Customise Form `for All Tabs WF Model Tab and Resource Tabs"

                    ofrmCustomiseTabs = new frmCustomiseTabs(ref oTools);
                    ofrmCustomiseTabs.iWBS_ID = iWBS_ID;
                    ofrmCustomiseTabs.iCallFromWBSTask =0;
                    // ShowDialog blocks until the user closes the dialog, so SelectedTabs is read
                    // only after the selection is final.
                    ofrmCustomiseTabs.ShowDialog();
                    // The cache is replaced even when nothing changed. If SelectedTabs is null or
                    // empty, the rebuild fetches the list again from the database.
                    oDtCustomiseTabs = ofrmCustomiseTabs.SelectedTabs;
                    ofrmCustomiseTabs.Close();
                    // Tabs are rebuilt only when the dialog reports updates, and the rebuild uses
                    // the cache just taken from the dialog.
                    if (ofrmCustomiseTabs.bCustomTabUpdates)
                    {
                        TaskDetailTabControlBasedonCustomiseTab();
                    }
                    #endregion
                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CustomizeTabs", "frmtaskDetails", "WorkbreakDown");
                }
                catch { }
            }
            finally
            {
                ofrmCustomiseTabs = null;
            }
        }

        /// <summary>
        /// To show the Options to View Legends and User
        /// </summary>
        public void ViewLegendUser()
        {
            try
            {
                // Both options are unchecked each time they are shown, so no earlier legend or
                // user view carries over.
                chkViewStageLegends.Checked = false;
                chkViewStageUser.Checked = false;
                chkViewStageLegends.Visible = true;
                chkViewStageUser.Visible = true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ViewLegendUser", "frmtaskDetails", "WorkbreakDown");
                }
                catch { }

            }
        }
        #endregion

        #region"Non-WorkFlow"

        /// <summary>
        /// Function to Show the Non Routed Workflow
        /// </summary>
        /// <param name="iObjectId"></param>
        /// <param name="sObjectType"></param>
        /// <param name="sObjectName"></param>
        /// <param name="sSheetNo"></param>
        /// <param name="sDocDesc"></param>
        /// <param name="iWFTeamId"></param>
        /// <param name="iRowCount"></param>
        private void ShowMannualWorkflow(int iObjectId, string sObjectType, string sObjectName, string sSheetNo, string sDocDesc, int iWFTeamId, int iRowCount)
        {
            // The reference is a local set to null, so a new cWorkFlow is created on every call.
            cWorkFlow oDsDocWorkFlow = null;

            DataSet oDs = new DataSet();
            string sErrMsg = string.Empty;
            string tooltip1 = string.Empty;
            string strShort = string.Empty;
            string[] sFetch = new string[1];

            try
            {
                if (oDsDocWorkFlow == null)
                    oDsDocWorkFlow = new cWorkFlow(ref oTools);
               
                // Any return other than 1 from GetRoutHistory is treated as failure and logged
                // through the catch.
                if (oDsDocWorkFlow.GetRoutHistory(iObjectId, sObjectType, ref oDs, ref sErrMsg) != 1) throw (new Exception(sErrMsg));
                
                // With no routing history the method returns quietly and leaves afWFPreview and
                // the labels as they were.
                if (!(oDs != null && oDs.Tables.Count > 0)) return;
                if (!(oDs.Tables[0].Rows.Count > 0)) return;
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    cSendObjects oFlowExt = new cSendObjects(ref oTools);
                    // The routing history rows are drawn into the afWFPreview diagram control.
                    oFlowExt.DrawRoutingHistory(afWFPreview, oDs);

                    
                    if (sObjectType == "TSK")
                    {
                        // Task tooltips show the routing type and the task name; the tooltip is
                        // attached to lblWorkflow through toolTipController.
                        tooltip1 = " Workflow: Manual Routing \r\n  Task Name: " + sObjectName;
                        if (sObjectName.Length > 20)
                            sObjectName = sObjectName.Substring(0, 20) + "...";

                        ttTooltip.Text = tooltip1;
                        sTooltip.Items.Add(ttTooltip);
                        toolTipController.SetSuperTip(lblWorkflow, sTooltip);
                    }
                    else if (sObjectType == "DOC")
                    {
                        strShort = sObjectName;
                        // The description line is included only when a description exists; the
                        // sheet number is always shown.
                        if (sDocDesc.Length > 0)
                            tooltip1 = " Workflow: Manual Routing \r\n Document Number: " + sObjectName + "\r\n Document Description: " + sDocDesc + "\r\n Sheet Number: " + sSheetNo;
                        else
                            tooltip1 = " Workflow: Manual Routing \r\n Document Number: " + sObjectName + "\r\n Sheet Number: " + sSheetNo;                        

                        if (sObjectName.Length > 20)
                            sObjectName = sObjectName.Substring(0, 20) + "...";

                        ttTooltip.Text = tooltip1;
                        sTooltip.Items.Add(ttTooltip);
                        toolTipController.SetSuperTip(lblWorkflow, sTooltip);
                        
                    }
               
                    // The manual routing view hides the stage-legend and stage-user options but
                    // keeps the legend toggle label visible.
                    pnlOptions.Visible = true;
                    chkViewStageLegends.Visible = false;
                    chkViewStageUser.Visible = false;
                    lblShowLegends.Visible = true;
                    // Navigation depends on the form-level oDsShowWorkflow rather than a
                    // parameter. It appears for documents only when that table has several rows,
                    // and is hidden otherwise.
                    if (sObjectType == "DOC" && oDsShowWorkflow.Tables[0].Rows.Count > 1)
                    {
                        btnNext.Visible = true;
                        btnPrevious.Visible = true;
                        if (iNextPrevious == 0)
                            btnPrevious.Enabled = false;
                        if (iNextPrevious == oDsShowWorkflow.Tables[0].Rows.Count - 1)
                            btnNext.Enabled = false;
                    }
                    else
                    {
                        btnNext.Visible = false;
                        btnPrevious.Visible = false;
                    }
                  
                    // The diagram is brought in front of any hosted preview and docked to fill its
                    // container.
                    afWFPreview.BringToFront();
                    afWFPreview.Dock = DockStyle.Fill;
                    afWFPreview.Visible = true;
                    afWFPreview.Show();
                    
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowMannualWorkflow", "frmtaskDetails", "WorkbreakDown");
                }
                catch { }
            }
            finally
            {
                oDsDocWorkFlow = null;
                oDs = null;
            }
        }
        #endregion

        #region WorkFlow Interface Events
        private void lblShowLegends_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggles the legend box and repositions it only when it becomes visible.
                gbLegends.Visible = !gbLegends.Visible;
                if (gbLegends.Visible)
                {
                    ManageLegendsPosition();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(),ex.Message, "lblShowLegends_Click", this.Name, "Workbreakdown");
                }
                catch
                {
                }
            }
            
        }

        /// <summary>
        /// To manage the Legends Position
        /// </summary>
        private void ManageLegendsPosition()
        {
            try
            {
                if (gbLegends.Visible)
                {
                    // Legend items are updated before the box is measured and placed.
                    SetLegendVisibility();
                    int iRight = -1;
                    int iBottom = -1;
                    // Anchors the box to the bottom-right of splitContainerWorkflow with margins
                    // of 45 and 20. A container of 800x600 and a box of 200x150 give the location
                    // (580, 405).
                    iBottom = splitContainerWorkflow.Height - (gbLegends.Height + 45);
                    iRight = splitContainerWorkflow.Width - (gbLegends.Width + 20);
                    Point pt = new Point(iRight, iBottom); 
                    gbLegends.Location = pt;
                    gbLegends.BringToFront(); 
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ManageLegendsPosition", this.Name, "Workflow");
                }
                catch
                {
                }
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            int iObjectId = -1;
            string sObjectType = string.Empty;
            string sObjectName = string.Empty;
            string sSheetNumber = string.Empty;
            string sDocDesc = string.Empty;
            try
            {
                // The manual routing diagram is cleared before the index check, so it is emptied
                // even when no earlier row exists.
                afWFPreview.Items.Clear();
                // The index is decremented first. Going from 0 gives -1, and the early return
                // leaves it at -1 with the buttons unchanged.
                iNextPrevious--;
                if (iNextPrevious < 0)
                    return;
                if (oDsShowWorkflow != null && oDsShowWorkflow.Tables.Count > 0 && oDsShowWorkflow.Tables[0].Rows.Count > 0)
                {
                    // Both shared fields are reset before the row is read, so a missing column
                    // leaves -1 and neither view is shown.
                    iGuidedUnguided = -1;
                    iWorkflowTeamId = -1;
                    if (oDsShowWorkflow.Tables[0].Columns.Contains("WF_TEAM_ID"))
                        int.TryParse(oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["WF_TEAM_ID"].ToString(), out iWorkflowTeamId);
                    if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_GUID_UNGUIDED"))
                        int.TryParse(oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["OBJECT_GUID_UNGUIDED"].ToString(), out iGuidedUnguided);
                    // A value of 0 draws the manual routing history and a value of 1 hosts the
                    // workflow preview for that row. Any other value shows neither view.
                    if (iGuidedUnguided == 0)
                    {
                        if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_ID"))
                            int.TryParse(oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["OBJECT_ID"].ToString(), out iObjectId);
                        if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_TYPE"))
                            sObjectType = oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["OBJECT_TYPE"].ToString();
                        if (sObjectType == "DOC")
                        {
                            if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_NAME"))
                                sObjectName = oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["OBJECT_NAME"].ToString();
                            if (oDsShowWorkflow.Tables[0].Columns.Contains("SHEET_NO"))
                                sSheetNumber = oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["SHEET_NO"].ToString();
                            if (oDsShowWorkflow.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                                sDocDesc = oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["DOC_DESCRIPTION"].ToString();
                            ShowMannualWorkflow(iObjectId, sObjectType, sObjectName, sSheetNumber, sDocDesc, iWorkflowTeamId, iNextPrevious);
                        }
                        else if (sObjectType == "TSK")
                        {
                            // Tasks pass empty sheet and description, and the name stays empty
                            // because it is read only for documents.
                            ShowMannualWorkflow(iObjectId, sObjectType, sObjectName, "", "", iWorkflowTeamId, iNextPrevious);
                        }
                    }
                    else if (iGuidedUnguided == 1)
                    {
                        ShowPreview(iNextPrevious, oDsShowWorkflow);
                    }
                    // Next stays enabled unless the index is on the last row. With 4 rows, moving
                    // from index 3 to index 2 enables both buttons.
                    if (iNextPrevious == oDsShowWorkflow.Tables[0].Rows.Count - 1)
                        btnNext.Enabled = false;
                    else
                        btnNext.Enabled = true;
                }
                // Previous is disabled only at the first row, so the user cannot step below index
                // 0 from the button state.
                if (iNextPrevious == 0)
                    btnPrevious.Enabled = false;
                else
                    btnPrevious.Enabled = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnPrevious_Click", this.Name, "Workbreakdown");
                }
                catch
                {
                }
            }
        }

        #endregion
	}
}
