/*
 * Handles tab switches on the task details form, loads the schedule data and rule-set list, and
 * checks whether a task may be routed through its workflow. On each tab change the handler saves
 * or restores the schedule grid layout through an XML file. It then fills the chosen tab, usually
 * only once, guarded by per-tab flags, and shows or hides the rule-of-credit navigation group. The
 * schedule tab calls LoadScheduledDates, which binds the schedule grid and then calls
 * GetRuleDetails to fill the rule-set combo and set the progress-type and rule-set state.
 * RouteForwardValidation stands apart and returns false, after telling the user why, whenever a
 * send or route action must not go ahead.
 */
namespace WorkBreakdown
{
	#region "Using......!!!"
	using System;
	using System.Data;
	using System.IO;
	using System.Windows.Forms;
	using Shared;
	using DevExpress.XtraTab;
	using DevExpress.XtraTab.Buttons;
	using DevExpress.XtraPivotGrid;
	using WMsg;
	using Utilities;
	using CustomProperties;
	using Workflow;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Native;
	using DevExpress.Utils;
	using DevExpress.Utils.Menu;
	using System.Xml.Serialization;
	using System.Security.Cryptography;
	using System.Collections.Generic;
	using DevExpress.Data;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraBars;
	using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    #endregion

	public partial class frmTaskDetails : System.Windows.Forms.Form
	{
        #region Methods
        /// <summary>
        /// Returns true only when the current task passes every gate; eSendOption changes only
        /// which message text is shown and whether a user outside the active stage blocks the
        /// action. Each failing path shows a message before returning false, so callers need not
        /// show their own.
        /// </summary>
        private bool RouteForwardValidation(cWorkFlow.SendOption eSendOption)
        {
            // Starts true and is cleared by any failing branch, so a path that reaches the end
            // without a message keeps the action allowed.
            bool bResult = true;
            try
            {
                //if there is no active task in the tree list
                if (!((iTask_ID != 0) && oDrTaskRow != null) || eOperationMode == OperationMode.Add)
                {
                    // Blocks the action when no saved task is loaded (zero id or no row) or the
                    // form is in Add mode, because the workflow lookups below need an existing
                    // task id.
                    MessageBox.Show(MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // Tasks opened as an old revision are read-only for routing; the denial text comes
                // from a form field rather than the message table.
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // Creates the workflow helper lazily on first use and keeps it for later calls.
                if (ocWorkFlow == null) { ocWorkFlow = new cWorkFlow(ref oTools); }
                // The inner branch runs only for status 0, 2 or 3; for example status 3 enters it,
                // while status 1 or 4 falls to the else branch and is refused.
                if (!((iTaskStatus != 0) && (iTaskStatus != 2)) || iTaskStatus == 3)
                {
                    string WorkFlowErr = string.Empty;
                    int iRet = 0;
                    bool bIsCuStage = false;
                    // The workflow lookup takes a list of ids by reference, so the single task id
                    // is wrapped in a one-item list.
                    List<string> lstTaskID = new List<string>();
                    lstTaskID.Add(iTask_ID.ToString());

                    // Its result is only used below to choose between the two message sets when no
                    // workflow details come back: 1 picks the stage and workspace messages, any
                    // other value picks the no-workflow messages.
                    iRet = oWBSFunctions.HasWorkflow(iTask_ID, true);

                    // A result of 1 means details were found; bIsCuStage then says whether the
                    // current user is in the active stage, and WorkFlowErr may carry an error text
                    // for other results.
                    int iResult = ocWorkFlow.GetWorkFlowDetails("TSK", ref lstTaskID, ref bIsCuStage, ref WorkFlowErr);
                    if (iResult == 1)
                    {
                        // Only a forward send requires the user to be in the active stage; other
                        // send options pass even when bIsCuStage is false.
                        if (!bIsCuStage && eSendOption == cWorkFlow.SendOption.SendForward)
                        {
                            MessageBox.Show("Current user is not in the active stage.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            bResult = false;
                        }
                    }
                    else
                    {
                        // Any result other than 1 refuses the action; 0 gets a message chosen by
                        // task status and the workflow check, while other codes show WorkFlowErr
                        // only when it holds non-blank text, otherwise silently.
                        bResult = false;
                        if (iResult == 0)
                        {
                            // Status 0 uses a message-table text, while status 2 or 3 gets the
                            // built-in no-workflow text.
                            if (iRet != 1)
                            {
                                if (iTaskStatus == 0)
                                    MessageBox.Show(MsgManager.GetMessage("M_17252"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                    MessageBox.Show("\u00A0\u00A0There is no workflow associated with this task. Please select a workflow to perform this operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                if (eSendOption == cWorkFlow.SendOption.SendForward)
                                    MessageBox.Show("Task cannot be send since you are not the current stage user.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                    MessageBox.Show("Selected task is not available in your workspace.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else if (WorkFlowErr.Trim().Length > 0)
                            MessageBox.Show(WorkFlowErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    lstTaskID = null;
                }
                else
                {
                    // Reached for statuses other than 0, 2 and 3; forward sends get a
                    // message-table text and other options a workspace message.
                    if (eSendOption == cWorkFlow.SendOption.SendForward)
                        MessageBox.Show(MsgManager.GetMessage("M_17251"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show("Selected task is not available in your workspace.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    bResult = false;
                }
            }
            catch (Exception Ex)
            {
                // Any exception refuses the action; logging is wrapped in its own try so a logging
                // failure cannot escape this method.
                bResult = false;
                try
                { oTools.ErrorLog(Ex.ToString(), Ex.Message, "RouteForwardValidation", this.Name, "WorkBreakDown"); }
                catch { }

            }
            // The early returns above leave with false directly; every other path reports the
            // accumulated result here.
            return bResult;
        }
       
        /// <summary>
        /// Runs on every tab switch and does four things in order: restores the document menu
        /// items, saves or restores the schedule grid layout, exits early for some window modes,
        /// then fills the chosen tab. New tasks (id 0) take a separate shorter path. Exceptions are
        /// shown to the user as a warning and not rethrown.
        /// </summary>
        private void xtcTaskProperties_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            try
            {
                // The correspondence tab removes these two items from the shared document menu, so
                // they are added back on every switch before the tab-specific handling runs.
                if (!cmnuDocs.Items.Contains(cmnuRelease))
                    cmnuDocs.Items.Add(cmnuRelease);
                if (!cmnuDocs.Items.Contains(tsmCreateDocumentLink))
                    cmnuDocs.Items.Add(tsmCreateDocumentLink);
                // Leaving the schedule grid: with OK enabled, the last saved layout is restored
                // from the file if it exists; with OK disabled, the current layout is written to
                // that file, so the path must be writable.
                if (xtcTaskProperties.SelectedTabPage.Name != "xtpSchedule")
                {
                    if(btnOk.Enabled)
                    {
                        if (File.Exists(sCurrentViewFilePath))
                        {
                            gvScheduleGen.RestoreLayoutFromXml(sCurrentViewFilePath);
                        }
                    }
                    else
                    {                         
                        gvScheduleGen.SaveLayoutToXml(sCurrentViewFilePath);                        
                    }
                }
                // When the window is shown from the WBS view, bNotConsiderSelectedIndex suppresses
                // all tab loading; both branches also stop when no page is selected.
                if (bTaskWindowforShowinWbs == true)
                {
                   
                    if (bNotConsiderSelectedIndex == true)
                        return;
                    if (xtcTaskProperties.SelectedTabPage == null )
                        return;
                }
                else
                {
                    if (xtcTaskProperties.SelectedTabPage == null)
                        return;
                }
                //if condition for new Task when no Task added yet in tree list
                if (iTask_ID == 0)
                {
                    // For a task not yet saved the rule-of-credit group starts hidden and only the
                    // schedule page can turn it back on below; the checks here are separate ifs,
                    // not a switch, but each compares against a different page name so only one
                    // matches.
                    nbgRuleofCredit.Visible = false;
                    if (xtcTaskProperties.SelectedTabPage != null)
                    {
                        if (xtcTaskProperties.SelectedTabPage.Name == "xtpCustomProperties")
                        {
                            // The genealogy key comes from the UI customization lookup and must be
                            // a non-empty integer string; a non-numeric value throws and reaches
                            // the outer catch, which shows it as a warning.
                            if (GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                            {
                                int iGenoKey = Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                                // iTaskGenoChanges set to 1 marks custom properties as already
                                // built for this key, so returning to the tab does not rebuild
                                // them.
                                if (iTaskGenoChanges == 1) { return; }
                                ShowTaskCustomProperties(iGenoKey);
                                iTaskGenoChanges = 1;
                            }
                        }
                        if (xtcTaskProperties.SelectedTabPage.Name == "xtpTimeline")
                        {
                            // bScurve guards against redrawing the S-curve on every visit to the
                            // timeline tab.
                            if (bScurve == true) { return; }
                            DrawScurve();
                        }
                        if (xtcTaskProperties.SelectedTabPage.Name == "xtpSchedule")
                        {
                            // Fixes the splitter at 91 pixels each time the schedule page is
                            // opened for a new task.
                            scScheduleMain.SplitterDistance = 91;
                            if (iTaskStatus != 4)
                            {
                                tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                            }
                            // The group is shown only when at least one of its links is visible;
                            // in multiple-update mode it is always hidden.
                            if (bMultiple_Update == false)
                            {
                                // The loop never hides the group; it switches it on at the first
                                // visible link and then the second condition stays false.
                                foreach (DevExpress.XtraNavBar.NavBarItemLink nblRuleofCredit in this.nbgRuleofCredit.ItemLinks)
                                    if (nblRuleofCredit.Visible && this.nbgRuleofCredit.Visible == false)
                                        this.nbgRuleofCredit.Visible = true;
                            }
                            else
                                this.nbgRuleofCredit.Visible = false;
                        }
                        if (xtcTaskProperties.SelectedTabPage.Name == "xtpWorkflow")
                        {
                            ShowWorkflow();
                        }
                        if (xtcTaskProperties.SelectedTabPage.Name == "xtpTaskLog")
                        {
                            Tasklog();
                        }
                        if (xtcTaskProperties.SelectedTabPage.Name == "xtpChecklist")
                        {
                            LoadCheckList();
                        }
                    }
                    // The new-task path ends here, which also skips the layout restore at the end
                    // of the try block.
                    return;

                }
               	//if for already existing task
                switch (xtcTaskProperties.SelectedTabPage.Name)
                {
                    // The relationship, document, old-revision, correspondence, genealogy and
                    // action-item tabs each return early when their flag is 1, skipping both their
                    // loader and the final layout restore.
                    case "xtpRelationship":
                        if (iTab_Relationship == 1) { return; }
                        Display_Relationship();
                        this.nbgRuleofCredit.Visible = false;
                        splitContainer6.SplitterDistance = 15;
                        break;
                    case "xtpRelatedItem":
                        // The obsolete-document check runs on every visit, before the
                        // iTab_Documents guard, so the notice can repeat even when the document
                        // list is not reloaded; any failure in it is swallowed so the list still
                        // loads.
                        try
                        {                            
                            //code added to show or notify if document obsolete                    
                            if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                            {
                                DocumentTools oDocTools = new DocumentTools(ref oTools);
                                int iRetVal = -1;
                                string sMsg = string.Empty;
                                DataSet oDsTaskDocs = new DataSet();
                                DataTable oTempDt = new DataTable();
                                oTempDt = oDsObjects.Tables[0].Clone();
                                // Only rows with LINK_TYPE 0 are checked; they are copied into a
                                // clone of the table so the original dataset is left untouched.
                                DataRow[] drTaskDocs = oDsObjects.Tables[0].Select("LINK_TYPE=0");
                                if (drTaskDocs.Length > 0)
                                {
                                    foreach (DataRow dtrow in drTaskDocs)
                                    {
                                        oTempDt.ImportRow(dtrow);
                                    }

                                    oDsTaskDocs.Tables.Add(oTempDt);


                                    // The notice is shown only when the check returns 1 and also
                                    // produces a non-empty message.
                                    iRetVal = oDocTools.CheckObsoleteDocuments(oDsTaskDocs, ref sMsg);
                                    if (iRetVal == 1 && sMsg.Length > 0)
                                    {
                                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                                oDocTools = null;
                                oDsTaskDocs = null;
                                oTempDt = null;
                                drTaskDocs = null;
                            }
                            nbgRuleofCredit.Visible = false;
                        }
                        catch
                        {        
                        }
                        if (iTab_Documents == 1) return;
                        Display_Documents();
                        break;
                    case "xtpOldTaskRevisions":
                        if (iTab_OldTask == 1) { return; }
                        // IntegratePart 0 hides the six part columns, since a VisibleIndex of -1
                        // hides a tree list column; otherwise they take display positions 10 to 15
                        // in order.
                        if (oTools.IntegratePart == 0)
                        {
                            tlcPartGroup.VisibleIndex = -1;
                            tlcPartNo.VisibleIndex = -1;
                            tlcPartDescr.VisibleIndex = -1;
                            tlcSINo.VisibleIndex = -1;
                            tlcPartUOM.VisibleIndex = -1;
                            tlcPartQty.VisibleIndex = -1;
                        }
                        else
                        {
                            tlcPartGroup.VisibleIndex = 10;
                            tlcPartNo.VisibleIndex = 11;
                            tlcPartDescr.VisibleIndex = 12;
                            tlcSINo.VisibleIndex = 13;
                            tlcPartUOM.VisibleIndex = 14;
                            tlcPartQty.VisibleIndex = 15;
                        }
                        Display_OldTaskRevisions();
                        this.nbgRuleofCredit.Visible = false;
                        break;
                    case "xtpCorrespondence":
                        if (iTab_Correspondence == 1) return;
                        Display_Correspondence();
                        gvCorrespondence.ExpandAllGroups();
                        this.nbgRuleofCredit.Visible = false;                       
                        // The release and link items are taken out of the shared document menu
                        // while the correspondence tab is active; the top of this handler adds
                        // them back on the next switch.
                        if (cmnuDocs.Items.Contains(cmnuRelease))
                            cmnuDocs.Items.Remove(cmnuRelease);
                        if (cmnuDocs.Items.Contains(tsmCreateDocumentLink))
                            cmnuDocs.Items.Remove(tsmCreateDocumentLink);
                        break;
                    case "xtpGenealogy":
                        if (iTab_Genealogy == 1) return;
                        Display_Genealogy();
                        this.nbgRuleofCredit.Visible = false;
                        break;
                    case "xtpNotes":
                        this.nbgRuleofCredit.Visible = false;
                        break;
                    case "xtpCustomProperties":
                        // Shares the iTaskGenoChanges flag with the new-task path, so custom
                        // properties built there are not rebuilt here.
                        if (iTaskGenoChanges == 1) { return; }
                        ShowCustomProperties(true);
                        this.nbgRuleofCredit.Visible = false;
                        break;
                    case "xtpActionItem":
                        if (iTab_ActionItem == 1) { return; }
                        GetActionDetails();
                        this.nbgRuleofCredit.Visible = false;
                        break;
                    case "xtpResources":
                        // The resources tab uses a bool flag rather than an int one, but returns
                        // early the same way.
                        if (bTabResource) return;
                        Display_Resources_Users();
                        this.nbgRuleofCredit.Visible = false;
                        break;
                    case "xtpAdvanced":
                        this.nbgRuleofCredit.Visible = false;
                        break;
                    case "xtpTimeline":
                        if (bScurve == true) { return; }
                        DrawScurve();
                        nbgRuleofCredit.Visible = false;
                        break;
                    case "xtpSchedule":
                        // iLoadedSchedule is set to 1 only when LoadScheduledDates succeeds, so a
                        // failed load is retried on the next visit; the error text goes to sErr
                        // and is not shown here.
                        if (iLoadedSchedule == 0)
                        {
                            LoadScheduledDates(ref sErr);                            
                            scScheduleMain.SplitterDistance = 91;
                        }
                        foreach (DevExpress.XtraNavBar.NavBarItemLink nblRuleofCredit in this.nbgRuleofCredit.ItemLinks)
                            if (nblRuleofCredit.Visible && this.nbgRuleofCredit.Visible == false)
                                this.nbgRuleofCredit.Visible = true;

                        // Restores the saved grid layout after any data load so the reloaded grid
                        // keeps the user's column arrangement.
                        if (File.Exists(sCurrentViewFilePath))
                        {
                            gvScheduleGen.RestoreLayoutFromXml(sCurrentViewFilePath);
                        }
                        break;
                    case "xtpWorkflow":
                        this.nbgRuleofCredit.Visible = false;
                        ShowWorkflow();
                        break;
                    case "xtpTaskDetails":
                        // Shrinks the column first and then sizes it to its best width plus 5
                        // pixels; for example a best width of 80 gives 85.
                        gridColumn9.Width = 10;
                        gridColumn9.Width = gridColumn9.GetBestWidth() + 5;
                        break;
                    case "xtpTaskLog":
                        this.nbgRuleofCredit.Visible = false;
                        Tasklog();
                        break;
                    case "xtpChecklist":
                        this.nbgRuleofCredit.Visible = false;
                        LoadCheckList();
                        break;
                }
                // Runs for every existing-task tab that did not return early, so the schedule grid
                // layout is reapplied from the file if it exists.
                if(File.Exists(sCurrentViewFilePath))
                {
                    gvScheduleGen.RestoreLayoutFromXml(sCurrentViewFilePath);
                }
            }
            catch (Exception Ex)
            {
                // Errors are shown as a warning instead of propagating, leaving the tab partly
                // filled.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }
		#endregion
		/// <summary>
		/// Binds the schedule grid and builds oDsScheduledDetails with a table named TASKS: a copy
		/// of the loaded task for an existing task, or a single blank row for a new one. It then
		/// loads the rule sets and marks the schedule as loaded. It returns 0 or the data call's
		/// result on success, and -1 with the message in sErr on an exception.
		/// </summary>
		private int LoadScheduledDates(ref string sErr)
		{
            // Appends a timing entry to a file next to the executable on every call. A failure
            // to write it is ignored so the schedule still loads.
            try
            {
                System.IO.File.AppendAllText(@Application.StartupPath + @"\\"+"TaskLoadTime.txt",
                    "\r\nFORM NAME : frmTaskDetails \r\nEVENT : LoadScheduledDates \r\nOBJECT NAME : " + this.Text + "  \r\nStart Time : "+ System.DateTime.Now + "\r\n");
            }
            catch { }
            //Tasks Scheduled Dates Section Begins
            int iRetVal = 0;
			try
			{
				if (iTask_ID > 0) //-- If a Task is Selected in the Task Details Window
				{
					// For an existing task the grid shows the live TASK_DETAILS view, while
					// oDsScheduledDetails is a separate copy.
					gcSchedule.DataSource = oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].DefaultView;
					gvScheduleGen.BestFitColumns();
					// Copy keeps the row states of the source, so AcceptChanges below marks the
					// copied rows unchanged and later edits can be told apart from the loaded
					// data.
					oDsScheduledDetails = oDsTaskDetails_Nucleus.Copy();
					oDsScheduledDetails.Tables["TASK_DETAILS"].TableName = "TASKS";
					oDsScheduledDetails.AcceptChanges();
                }
				else if (iTask_ID == 0)
				{
					#region Query
					// A negative task id matches neither branch, so no grid binding happens and
					// only the rule details are loaded.
					string[] strQFields = new string[1];
					// The WHERE 1=0 condition returns no rows, so this call only fetches the
					// column layout of the task query.
					strQFields[0] = "*, SELECT  WH.ORDER_ID, WD.TASK_ID, WD.WBS_ID, WD.TASK_REVNO, WD.SLNO, WD.PARENT_ID, WD.TASK_NAME,WD.STATUS,  \r\n                                WD.FORECAST_START_DATE, WD.FORECAST_FINISH_DATE,WD.ACT_START_DATE, WD.ACT_FINISH_DATE, WD.INTR_START_DATE, \r\n                                WD.EARLY_START_DATE, WD.EARLY_FINISH_DATE, WD.EARLY_PERCENT,\t\t\r\n                                WD.LATE_START_DATE, WD.LATE_FINISH_DATE, WD.LATE_PERCENT,\r\n                                WD.INTR_FINISH_DATE, WD.FORCAST_DATE, WD.MEETING_DATE,WD.PLAN_START_DATE,WD.PLAN_FINISH_DATE,\r\n                                WD.DOC_CREATED_ON,WD.PERCENT_COMPLETED,WD.REMARKS, WD.WF_TEAM_ID, WD.PRIORITY, WD.STATUS_UPDATE_METHOD,\r\n                                WD.IS_MILESTONE, WD.IS_CUST_SCH, WD.IS_EXPORTABLE, WD.IS_DOCUMENTTASK, WD.IS_SUMMARY, WD.CUST_WEIGHTAGE, \r\n                                WD.CONTRIBUTION_TO_PROJECT,WD.BUDGETED_COST, WD.KEY_TASK_ID, WD.BASELINE_START_DATE, WD.BASELINE_FINISH_DATE, \r\n                                WD.BASELINE_DURATION,WD.CHECKLIST_ID, WD.DOC_GENO_KEY,WD.GENO_KEY, WD.PART_GENO_KEY,\r\n                                GLP.GENEALOGY_STRING AS PART_GENEALOGY_STRING, WD.DOC_ORGIN_CODE,WD.ORGIN_NAME_CODE, \r\n                                WD.ORGIN_NAME_CODE + '(' + ORIGIN.ORIGIN_NAME + ')' ORIGIN_NAME , WD.CONSTRAINT_START, \r\n                                WD.CONSTRAINT_FINISH, WD.CONSTRAINT_CREATED_BY, WD.APR_REQ_CODE, WD.DOC_NO,WD.SHEET_NO, WD.VENDOR_DOC_NO, \r\n                                WD.CLIENT_DOC_NO, WD.TASK_CHAR_GROUP_ID,WD.SYSTEM_ID, WD.APP_STATUS_CODE, WD.LAST_EDITED_BY,\r\n                                WD.LAST_EDITED_ON, WD.RECIVE_BACK_ON , WD.APPROVED_BY, WD.APPROVED_ON,WD.CLOSED_BY,  WD.CLOSED_ON, \r\n                                WD.IS_DELAYED, WD.TASK_LEVEL, WD.TASK_CODE, WD.WORK_PERCENT,OS.SI_NO, OS.SYSTEM_CODE, OS.UOM, OS.QTY, \r\n                                OS.PART_ID,PGM.GROUP_DESC, OS.DESCRIPTION AS PART_DESCR,PGL.GENEALOGY_STRING AS SYS_PART_GENEALOGY_STRING,\r\n                                (SELECT COUNT(*) FROM WBS_OBJECTS WHERE TASK_ID=WD.TASK_ID AND OBJECT_TYPE = 0 AND LINK_TYPE = 1 ) AS HAS_DOCUMENT,\r\n                                WF_TEAM_NAME, GENEALOGY.GENEALOGY_STRING,\r\n                                GL1.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, APR_REQ_DESC, DOC_ORG_MSTR.DESCR AS DOC_ORG_DESC, \r\n                                CHT.DESCR AS CHECK_LIST_DESC, WD.AREACODE_ID, OA.AREA_CODE, OA.AREA_DESCRIPTION,NEXT_MAND_DATE,\r\n                                'O' AS ROW_STATUS, WD.ACT_START_DATE_MANUAL,WD. ACT_FINISH_DATE_MANUAL,\r\n                                ORDER_MASTER.ORDER_NO, ORDER_MASTER.PROJECT_ENQUIRY,WD.BUDGETED_QUANTITY,WD.EARNED_QUANTITY,WD.WEIGHTAGE,WD.CONTRIBUTION_TOWARDS,WD.CONVERSION_FACTOR, WD.PROGRESS_VALUE_TYPE  \r\n                                FROM WBS_DETAILS WD  \r\n                                INNER JOIN WBS_HEADER WH ON WH.WBS_ID=WD.WBS_ID \r\n                                LEFT OUTER JOIN ORDER_MASTER ON ORDER_MASTER.ORDER_ID = WH.ORDER_ID\r\n                                LEFT OUTER JOIN WF_TEAM_MST ON WD.WF_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID \r\n                                LEFT OUTER JOIN GENEALOGY ON GENEALOGY.GENO_KEY = WD.GENO_KEY \r\n                                LEFT OUTER JOIN GENEALOGY GL1 ON GL1.GENO_KEY = WD.DOC_GENO_KEY \r\n                                LEFT OUTER JOIN GENEALOGY GLP ON GLP.GENO_KEY = WD.PART_GENO_KEY \r\n                                LEFT OUTER JOIN DOC_APR_REQ_CODES_MSTR ON DOC_APR_REQ_CODES_MSTR.APR_REQ_CODE = WD.APR_REQ_CODE \r\n                                LEFT OUTER JOIN DOC_ORG_MSTR ON CASE DOC_ORG_MSTR.CODE WHEN 'C' THEN 0 WHEN 'V' THEN 1 WHEN 'I' THEN 2 WHEN 'O' THEN 3 END = WD.DOC_ORGIN_CODE \r\n                                LEFT OUTER JOIN CHKL_TRN_HDR CHT ON CHT.CHKL_TRN_ID= WD.CHECKLIST_ID \r\n                                LEFT OUTER JOIN ORDER_SYSTEM  OS ON OS.ORD_SYS_ID =  WD.SYSTEM_ID \r\n                                LEFT OUTER JOIN PART_GROUP_MSTR  PGM ON OS.SYSTEM_CODE = PGM.GROUP_CODE \r\n                                LEFT OUTER JOIN ORDER_AREA OA ON OA.ORD_AREA_ID = WD.AREACODE_ID AND OA.ORDER_ID = WH.ORDER_ID \r\n                                LEFT OUTER JOIN GENEALOGY PGL ON PGM.PART_GENO_KEY=PGL.GENO_KEY \r\n                                LEFT OUTER JOIN ORIGIN ON ORIGIN.ORIGIN_CODE = WD.ORGIN_NAME_CODE AND ORIGIN.ORIGIN = WD.DOC_ORGIN_CODE\r\n                                WHERE 1=0";
					#endregion
					
					// With no rows expected, the result's schema is what matters; the first
					// returned table is renamed TASKS to match the existing-task path.
					iRetVal = oTools.GetData(oTools.Native, strQFields, ref oDsScheduledDetails, ref sErr);
                    if (oDsScheduledDetails.Tables.Count > 0)
                        oDsScheduledDetails.Tables[0].TableName = "TASKS";
					// Clears any primary key on the fetched table before the placeholder row with
					// TASK_ID 0 is added.
					oDsScheduledDetails.Tables["TASKS"].PrimaryKey = null;
					oDsScheduledDetails.AcceptChanges();

					//If the scheduled details contain no data, a new row is created to initialize the column headers 
					//which will be used to capture the scheduled details when the User Adds a Task
					if (oDsScheduledDetails != null && oDsScheduledDetails.Tables.Count > 0 && oDsScheduledDetails.Tables[0].Rows.Count == 0)
					{
						DataRow newRow;
						newRow = oDsScheduledDetails.Tables["TASKS"].NewRow();
						newRow["TASK_ID"] = 0;
						oDsScheduledDetails.Tables["TASKS"].Rows.Add(newRow);
						oDsScheduledDetails.AcceptChanges();
						gcSchedule.DataSource = oDsScheduledDetails.Tables["TASKS"].DefaultView;
						gvScheduleGen.BestFitColumns();
					}
				}
				// Rule sets are loaded for both new and existing tasks, after the grid is bound.
				GetRuleDetails();
				// Set only on success; the catch leaves the flag unchanged so the schedule tab
				// tries the load again.
				iLoadedSchedule = 1;
				return iRetVal;
			}
			catch (Exception Ex)
			{
				// Returns -1 for any exception, including one from GetRuleDetails, and leaves the
				// grid bound to whatever was set before the failure.
				sErr = Ex.Message; return iRetVal = -1;
			}
		}
        /// <summary>
        /// Fills cmbRuleSet with the rule sets of the current WBS order that match the task's
        /// progress value type, adds a placeholder entry, and picks the selected rule set. The
        /// choice comes from the tasks being updated together in multiple-update mode, and
        /// otherwise from the loaded rules. The combo's change handler is detached while its data
        /// source is replaced and added back in the finally block. It returns the data call's
        /// result, with error text in sErr.
        /// </summary>
        private int GetRuleDetails()
		{
            string[] strQseries = new string[1];
			int RetVal = 0;
			DataSet oDsRule = new DataSet();
			DataSet oDsTaskProgressType = new DataSet();
			int iTaskProgressType = 0;
			try
			{
				// A value that does not parse as an integer leaves r at 0, so the query filters on
				// progress type 0.
				int.TryParse(GetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out int r);
                // ROW_NUMBER gives each rule set a running number from 1 within its order, used
                // for sorting and as the caption prefix; for example a second rule set named X
                // gets caption 2.X.
                strQseries[0] = "*,SELECT RULE_SET_NAME ,RULE_SET_ID   \r\n" +
                                "                ,ROW_NUMBER() OVER(PARTITION BY ORDER_ID ORDER BY ORDER_ID) AS RULE_SET_SL_NO,CONVERT (VARCHAR,ROW_NUMBER() OVER(PARTITION BY ORDER_ID ORDER BY ORDER_ID)) + '.' + RULE_SET_NAME AS  RULE_SET_CAPTION,RULE_SET_TYPE,PROGRESS_VALUE_TYPE\r\n" +
                                "                FROM (SELECT DISTINCT ORS.ORDER_ID,ORS.RULE_SET_NAME ,ORS.RULE_SET_ID ,ORS.RULE_SET_TYPE,ors.PROGRESS_VALUE_TYPE\r\n" +
                                "                FROM ORDER_RULE_SET_MSTR ORS INNER JOIN ORDER_RULE ORDL ON ORDL.RULE_SET_ID=ORS.RULE_SET_ID \r\n" +
                                "                INNER JOIN WBS_HEADER WH ON ORS.ORDER_ID=WH.ORDER_ID LEFT JOIN WBS_DETAILS WD ON  WD.WBS_ID=WH.WBS_ID ) AS A\r\n" +
                                "                WHERE A.ORDER_ID=(SELECT OM.ORDER_ID FROM ORDER_MASTER OM INNER JOIN WBS_HEADER WH ON OM.ORDER_ID=WH.ORDER_ID \r\n" +
                                "                WHERE WH.WBS_ID=" + iWBS_ID + ") AND PROGRESS_VALUE_TYPE= " + r;
                // The combo is filled only when this returns a positive value; otherwise it keeps
                // its previous data source.
                RetVal = oTools.GetData(oTools.Native, strQseries, ref oDsRule, ref sErr);
                if (RetVal > 0)
                {
                    // The placeholder uses id -1 and serial -1, so it sorts before every real rule
                    // set and is selected whenever the combo value is set to -1.
                    DataRow row = oDsRule.Tables[0].NewRow();
                    row["RULE_SET_ID"] = -1;
                    row["RULE_SET_NAME"] = "--Select a Rule Set--";
                    row["RULE_SET_CAPTION"] = "--Select a Rule Set--";
                    row["RULE_SET_SL_NO"] = -1;
                    oDsRule.Tables[0].Rows.Add(row);
                    oDsRule.AcceptChanges();
                    // The view is sorted by serial number, so the order shown follows the
                    // numbering in the captions, with the placeholder first.
                    oDsRule.Tables[0].DefaultView.Sort = "RULE_SET_SL_NO";
                    cmbRuleSet.DisplayMember = "RULE_SET_CAPTION";
                    cmbRuleSet.ValueMember = "RULE_SET_ID";
                    // Detaching the handler stops the data-source change and the SelectedValue
                    // assignments below from running the change logic; the finally block adds it
                    // back.
                    cmbRuleSet.SelectedIndexChanged -= new EventHandler(cmbRuleSet_SelectedIndexChanged);
                    cmbRuleSet.DataSource = oDsRule.Tables[0].DefaultView;

                    if (bMultipleUpdate == true)
                    {
                        // Collects the distinct RULE_SET_ID values across all tasks being updated
                        // together.
                        DataTable tblDistinctValues = new DataView(oDtTaskForMU).ToTable(true, new string[] { "RULE_SET_ID" });

                        if (tblDistinctValues != null && tblDistinctValues.Rows.Count > 0)
                        {
                            // More than one distinct rule set selects the placeholder; for example
                            // ids 3 and 5 give -1.
                            if (tblDistinctValues.Rows.Count > 1)
                                iRulesetid = -1;
                            else
                            if (tblDistinctValues.Rows.Count == 1)
                            {
                                // A single blank or zero id also selects the placeholder; a single
                                // real id is loaded from the project and the grid columns are
                                // updated for it.
                                if (tblDistinctValues.Rows[0]["RULE_SET_ID"].ToString().Trim().Length > 0 && !tblDistinctValues.Rows[0]["RULE_SET_ID"].ToString().Trim().Equals("0"))
                                {
                                    int.TryParse(tblDistinctValues.Rows[0]["RULE_SET_ID"].ToString(), out iRulesetid);
                                    GetRuleSetFromProject(iRulesetid);
                                    EnableDisableColumns();
                                }
                                else
                                {
                                    iRulesetid = -1;

                                }
                            }
                            // Setting SelectedValue to -1 selects the placeholder row added above.
                            cmbRuleSet.SelectedValue = iRulesetid;
                            btnUp.Enabled = true;
                            btnDown.Enabled = true;
                        }
                        GetRuleSet(true);
                    }
                    else
                    {
                        // (bMultipleUpdate == false)
                        GetRuleSet(true);
                        if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                        {
                            // Takes the highest non-deleted rule set id among type-0 rules; with
                            // no matching rows, Compute returns DBNull, the string is empty, and
                            // iRulesetid is set to 0.
                            int.TryParse(oDsRules.Tables[0].Compute("MAX(RULE_SET_ID)", " RULE_TYPE=0 and ROW_STATUS <> 'D'").ToString(), out iRulesetid);
                            // A positive id selects that rule set and reads its type and progress
                            // value type from the combo data; both parse to 0 when blank.
                            if (iRulesetid > 0)
                            {
                                cmbRuleSet.SelectedValue = iRulesetid;

                                DataRow[] OldViewrows;
                                // The row lookup can find nothing when the rule set is not in the
                                // filtered list, and then the columns are not updated.
                                OldViewrows = oDsRule.Tables[0].Select("RULE_SET_ID=" + iRulesetid);
                                if (OldViewrows.Length > 0)
                                {
                                    int.TryParse(OldViewrows[0]["RULE_SET_TYPE"].ToString(), out iParallel); 
                                    int.TryParse(OldViewrows[0]["PROGRESS_VALUE_TYPE"].ToString(), out iQuantity);
                                    EnableDisableColumns();
                                }
                            }
                            else
                            {
                                // With no usable rule set, the task's own progress value type is
                                // read from the database and, when it parses, drives the column
                                // state.
                                strQseries[0] = "*,SELECT PROGRESS_VALUE_TYPE FROM WBS_DETAILS WHERE TASK_ID = " + iTask_ID;
                                RetVal = oTools.GetData(oTools.Native, strQseries, ref oDsTaskProgressType, ref sErr);
                                if (oDsTaskProgressType != null && oDsTaskProgressType.Tables.Count > 0 && oDsTaskProgressType.Tables[0].Rows.Count > 0)
                                {
                                    if (int.TryParse(oDsTaskProgressType.Tables[0].Rows[0]["PROGRESS_VALUE_TYPE"].ToString(), out iTaskProgressType))
                                    {
                                        iProgressType = iTaskProgressType;
                                        EnableDisableColumns();
                                    }
                                }
                            }
                        }
                    }

                }
				// RetVal holds the last data call's result, which is the progress-type query when
				// that branch ran.
				return RetVal;
			}
			catch (Exception Ex)
			{
				// Errors are reported only through sErr; the caller sees the last RetVal, not a
				// failure code.
				sErr = Ex.Message;
                return RetVal;
            }
			finally
			{
                oDsRule = null;
                strQseries = null;
                // Runs on every exit, including the path where the handler was never detached
                // because no rule sets were returned.
                cmbRuleSet.SelectedIndexChanged += new EventHandler(cmbRuleSet_SelectedIndexChanged);
            }

		}
	}
}
