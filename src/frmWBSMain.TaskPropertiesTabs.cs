/*
 * Configures the task properties panel of the WBS main form and refreshes rows of its task list
 * after task edits. TaskDetailTabControlBasedonCustomiseTab rebuilds the property tab pages from a
 * customise-tab table and then selects the page named in a stored cache value. That table is
 * fetched only while oDtCustomiseTabs is null or empty and is then kept in that field.
 * ShowTaskDetails_MultipleUpdate opens the task details dialog for several tasks. Afterwards it
 * either reloads those tasks from the server or merges back the dialog's table, and
 * UpdateTaskDetails does the reload for one edited task. Both reload paths share oDsTasks,
 * sViewColumns, bView and bRefresh, and in the extended view they drop old rows before merging.
 * ValidateAndRefresh patches the level columns of one task row when its genealogy keys change, or
 * falls back to a full advanced-view refresh.
 */
using System;
using System.Collections.Generic;
#region :: Namespaces used ::
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Nucleus_GateWay;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Designer;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.PivotGrid.Rendering;
using DevExpress.PivotGrid;
using DevExpress.XtraPivotGrid;
using Shared;
using WSecurity;
using System.Data.Sql;
using DevExpress.XtraGrid.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Net.Mail;
using CheckList;
using DocGen;
using WorkBreakdown.Properties;
using CustomProperties;
using DevExpress.XtraCharts.Native;
using EPCBL;
using ReturnCode_Nucleus = Shared.NucleusEnumerators.ReturnCode_Nucleus;
#endregion
namespace WorkBreakdown
{
    /// <summary>
    /// This class is used to display the list of WBS Heading and Task Title's
    /// </summary>
    public partial class frmWBSMain : Form, IWBS
    {
        /// <summary>
        /// Display only the TabPages which are eligible as per the customise Tab to Show/Not to Show functionality
        /// </summary> 
        private void TaskDetailTabControlBasedonCustomiseTab()
        {           
            // Holds the name of the page to select at the end; it is filled from the cache lookup
            // or from one of two fallbacks below.
            string sTaskDetailTabPage = string.Empty;
            DataSet oDsCache = new DataSet();
            string[] sSql = new string[1];
            int retVal = 0;
            string sErrMsg = string.Empty;
            WBSTools oWBSTools = null;
            DataSet oDsCustomiseTabs = null;
            cUtilities oUtilities = new cUtilities(ref oTools);
            ReturnCode_Nucleus eReturnCode = ReturnCode_Nucleus.Error;
            Int32 iModuleId = -1;
            Int32 iEntity = -1;
            String sObjectIds = string.Empty;

            try
            {
                #region :: TaskProperties TabControl ::

                // Without the task properties panel there is nothing to arrange, so the method
                // returns before it touches the customise table or the cache.
                if (oTaskDetailsInfo == null)
                    return;

                // Tabs are kept on a single row, and each header keeps its own width instead of
                // stretching to fill the header strip.
                oTaskDetailsInfo.xtcTaskProperties.MultiLine = DevExpress.Utils.DefaultBoolean.False;
                oTaskDetailsInfo.xtcTaskProperties.HeaderAutoFill = DevExpress.Utils.DefaultBoolean.False;

                // The customise table is fetched only when the field is null or empty, so after
                // one fetch that returns rows, later calls reuse oDtCustomiseTabs; a fetch that
                // returns no rows leaves it empty and the next call tries again.
                if (oDtCustomiseTabs == null || oDtCustomiseTabs.Rows.Count == 0)
                {
                    oWBSTools = new WBSTools(ref oTools);
                    oDsCustomiseTabs = new DataSet();
                    retVal = oWBSTools.CollectCustomiseTabInfo(iWBS_ID, ref oDsCustomiseTabs, ref sErrMsg, 1);

                    // Only a return value of 1 is taken as success; any other value leaves the
                    // field as it was, and the fallback branch further down runs instead.
                    if (retVal == 1)
                    {
                        if ((oDsCustomiseTabs != null && oDsCustomiseTabs.Tables.Count > 0) &&
                            (oDsCustomiseTabs.Tables[0].Rows.Count > 0))
                        {
                            oDtCustomiseTabs = null;
                            oDtCustomiseTabs = new DataTable();
                            // Copy gives the field its own table, independent of the local data
                            // set, which is set to null in the finally block.
                            oDtCustomiseTabs = oDsCustomiseTabs.Tables[0].Copy();
                        }
                    }
                }

                // With customise rows present, each optional page is first removed and then only
                // the listed ones are added back; the Task Details page is in neither list, so it
                // stays in place and the re-added pages come after the pages that were never
                // removed.
                if (oDtCustomiseTabs != null && oDtCustomiseTabs.Rows.Count > 0)
                {
                    // The flag stays true while pages are removed and re-added and is set back to
                    // false just before the stored page is selected further down; if an exception
                    // ends the method first, it stays true.
                    oTaskDetailsInfo.bNotConsiderSelectedIndex = true;
                    // Here remove all Tabpages and Add Selected tab pages from cusomise tab
                    try
                    {
                        // Each removal is guarded by Contains, so a page that is already absent is
                        // skipped; any exception in this block is ignored and the re-adding loop
                        // still runs.
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpRelationship))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpRelationship);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpRelatedItem))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpRelatedItem);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpOldTaskRevisions))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpOldTaskRevisions);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpCorrespondence))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpCorrespondence);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpGenealogy))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpGenealogy);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpNotes))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpNotes);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpActionItem))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpActionItem);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpResources))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpResources);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpTimeline))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpTimeline);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpSchedule))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpSchedule);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpWorkflow))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpWorkflow);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpTaskLog))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpTaskLog);
                        if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpChecklist))
                            oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpChecklist);                       
                    }
                    catch { }

                    // Pages are added in the order of the customise rows, so row order sets tab
                    // order. The NAME match is exact and case-sensitive: a name with no case adds
                    // nothing, and a repeated name adds its page only once because of the Contains
                    // check. Example: rows REMARKS, TIMELINE, REMARKS add the Notes page and then
                    // the Timeline page.
                    for (int iIndex = 0; iIndex < oDtCustomiseTabs.Rows.Count; iIndex++)
                    {
                        switch (oDtCustomiseTabs.Rows[iIndex]["NAME"].ToString())
                        {
                            case "RELATIONSHIP":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpRelationship))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpRelationship);
                                }
                                break;
                            case "RELATED ITEM":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpRelatedItem))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpRelatedItem);
                                }
                                break;
                            case "OLD TASK REVISIONS":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpOldTaskRevisions))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpOldTaskRevisions);
                                }
                                break;
                            case "CORRESPONDENCE":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpCorrespondence))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpCorrespondence);
                                }
                                break;
                            // The TASK HIERARCHY row shows the xtpGenealogy page and REMARKS shows
                            // xtpNotes, so the row names and the page names do not always match.
                            case "TASK HIERARCHY":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpGenealogy))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpGenealogy);
                                }
                                break;
                            case "REMARKS":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpNotes))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpNotes);
                                }
                                break;
                            case "ACTION ITEM":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpActionItem))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpActionItem);
                                }
                                break;
                            case "RESOURCES":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpResources))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpResources);
                                }
                                break;
                            case "TIMELINE":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpTimeline))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpTimeline);
                                }
                                break;
                            case "SCHEDULES":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpSchedule))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpSchedule);
                                }
                                break;
                            case "WORKFLOW":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpWorkflow))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpWorkflow);
                                }
                                break;
                            // OPERATIONS LOG shows the xtpTaskLog page, and SCHEDULES above shows
                            // xtpSchedule.
                            case "OPERATIONS LOG":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpTaskLog))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpTaskLog);
                                }
                                break;
                            case "CHECKLIST":
                                {
                                    if (!oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpChecklist))
                                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Add(oTaskDetailsInfo.xtpChecklist);
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // Without customise rows a fixed set of pages is removed. The Related Item,
                    // Schedule, Workflow and Task Details pages are left alone, so any of them
                    // already on the control stay visible.
                    if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpResources))
                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpResources);
                    if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpGenealogy))
                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpGenealogy);
                    if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpNotes))
                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpNotes);
                    if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpOldTaskRevisions))
                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpOldTaskRevisions);
                    if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpActionItem))
                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpActionItem);
                    if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpRelationship))
                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpRelationship);
                    if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpTimeline))
                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpTimeline);
                    if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpCorrespondence))
                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpCorrespondence);      
                    if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpTaskLog))
                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpTaskLog);
                    if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpChecklist))
                        oTaskDetailsInfo.xtcTaskProperties.TabPages.Remove(oTaskDetailsInfo.xtpChecklist);
                }

                // The cache lookup is keyed on these two fixed numbers and the WBS id as text.
                iModuleId = 19;
                iEntity = 4;
                sObjectIds = iWBS_ID.ToString();

                eReturnCode = oUtilities.GetCacheDetails(ref oDsCache, iModuleId, iEntity, sObjectIds, ref sErrMsg);
                // A failed lookup or a lookup with no rows both fall back to the Task Details
                // page. Only a returned row whose CACHE_VALUE is empty or null reaches the
                // Schedule fallback below.
                if (eReturnCode == ReturnCode_Nucleus.Success)
                {
                    if (oDsCache != null && oDsCache.Tables.Count > 0 && oDsCache.Tables[0].Rows.Count > 0)
                    {
                        sTaskDetailTabPage = oDsCache.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                    }
                    else
                    {
                        sTaskDetailTabPage = "xtpTaskDetails";
                    }
                }
                else
                {
                    sTaskDetailTabPage = "xtpTaskDetails";
                }

                if (sTaskDetailTabPage.Length == 0 || sTaskDetailTabPage.Equals(""))
                    sTaskDetailTabPage = "xtpSchedule";

                // After the two fallbacks the name is never empty, so this branch always runs.
                if (sTaskDetailTabPage.Length > 0)
                {
                    oTaskDetailsInfo.bNotConsiderSelectedIndex = false;
                    // Each case selects its page only if the page is on the control. A name for a
                    // removed page, or a name with no case, leaves the current selection as it is.
                    // Example: a cached xtpTimeline whose page was left out by the customise rows
                    // changes nothing.
                    switch (sTaskDetailTabPage)
                    {                        
                        case "xtpRelationship":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpRelationship))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpRelationship;
                            break;
                        case "xtpRelatedItem":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpRelatedItem))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpRelatedItem;
                            break;
                        case "xtpOldTaskRevisions":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpOldTaskRevisions))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpOldTaskRevisions;
                            break;
                        case "xtpCorrespondence":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpCorrespondence))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpCorrespondence;
                            break;
                        case "xtpGenealogy":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpGenealogy))
                            {
                                // The Notes page is assigned first and Genealogy right after, so
                                // Genealogy is the page that ends up requested.
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpNotes;
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpGenealogy;
                            }
                            break;
                        case "xtpNotes":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpNotes))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpNotes;
                            break;
                        case "xtpActionItem":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpActionItem))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpActionItem;
                            break;
                        case "xtpResources":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpResources))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpResources;
                            break;
                        case "xtpTimeline":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpTimeline))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpTimeline;
                            break;
                        case "xtpSchedule":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpSchedule))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpSchedule;
                            break;
                        case "xtpWorkflow":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpWorkflow))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpWorkflow;
                            break;
                        case "xtpTaskDetails":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpTaskDetails))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpTaskDetails;
                            break;                        
                        case "xtpTaskLog":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpTaskLog))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpTaskLog;
                            break;                        
                        case "xtpChecklist":
                            if (oTaskDetailsInfo.xtcTaskProperties.TabPages.Contains(oTaskDetailsInfo.xtpChecklist))
                                oTaskDetailsInfo.xtcTaskProperties.SelectedTabPage = oTaskDetailsInfo.xtpChecklist;
                            break;                       
                    }
                    // The panel is sized to 300 by 500 after each selection attempt, whether or
                    // not a page was actually selected.
                    oTaskDetailsInfo.Height = 300;
                    oTaskDetailsInfo.Width = 500;
                }
                #endregion
            }
            catch (Exception Ex)
            {
                // Errors are logged under this method's name, and a failure of the logging itself
                // is ignored, so no exception leaves this method.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "TaskDetailTabControlBasedonCustomiseTab", this.Name, "WBS");
                }
                catch { } 
            }
            finally
            {
                oDsCache = null;
                sSql = null;
                oWBSTools = null;
                oDsCustomiseTabs = null;
            }
        }
        //to show task details in multiple updation
        private void ShowTaskDetails_MultipleUpdate(Int32 iMode, Int32 iTaskStatus, Int32[] iTaskIDs, Int32 iTaskRevNo, Boolean bHasWF, Boolean bOnlyNonDocumentTask, frmTaskDetails.OperationMode eOperMode)
        {
            // This function is used to display the Task Details Screen
            //  Mode 0 : New Task Entry (Add mode)
            //  Mode 1 : Edit/View mode            
            try
            {
                // The dialog is built with the selected task ids and is disposed when the using
                // block ends, after its results have been read below.
                using (frmTaskDetails oTaskDetails = new frmTaskDetails(ref oTools, ref iTaskIDs))
                {
                    Boolean bAddNewTask = false;
                    // Selection handling and WBS events stay off while the dialog is open and are
                    // switched back on in the finally block, even after an exception. The tree
                    // state saved next is restored by LoadTreeGridState only when the block
                    // completes without an exception.
                    bEnableSelectionChange = false;
                    EnableDisableWbsEvents(false, 0);

                    // To Save Task List TreeGrid
                    SaveTreeGridState();
                    // Removing each handler before adding it keeps a single subscription to
                    // DisplayHeader and to the tab update handler.
                    oTaskDetails.DisplayHeaderInfoEvent -= new frmTaskDetails.DisplayHeaderInfoDelegate(DisplayHeader);
                    oTaskDetails.DisplayHeaderInfoEvent += new frmTaskDetails.DisplayHeaderInfoDelegate(DisplayHeader);
                    // The WBS revision is read from the issue level box; text that does not parse
                    // leaves iWbsrevNo at 0.
                    Int32.TryParse(txtIssueLevel.Text, out oTaskDetails.iWbsrevNo);
                    oTaskDetails.UpdateDetails -= new frmTaskDetails.UpdateFromDisplayPane(frmTaskDetails_UpdatebasedonTabUpdationinWBS);
                    oTaskDetails.UpdateDetails += new frmTaskDetails.UpdateFromDisplayPane(frmTaskDetails_UpdatebasedonTabUpdationinWBS);

                    // Use the bulk task set, when present, for updating the tasks while changing the stage of a multiple task selection
                    if (oDsBulkTaskUpdate != null && oDsBulkTaskUpdate.Tables.Count > 0 && oDsBulkTaskUpdate.Tables.Contains("TASKS"))
                    {
                        // Two separate copies are handed over, one to edit and one kept as the
                        // original, so edits made to ODsTasks do not change the form's own data
                        // set.
                        oTaskDetails.ODsTasks = oDsBulkTaskUpdate.Copy();
                        oTaskDetails.ODsTasksOriginal = oDsBulkTaskUpdate.Copy();
                        // The bulk set serves a single dialog: it is cleared here, so the next
                        // call falls back to oDsTasks unless the set is filled again.
                        oDsBulkTaskUpdate = null;
                    }
                    else
                    {
                        oTaskDetails.ODsTasks = oDsTasks.Copy();
                        oTaskDetails.ODsTasksOriginal = oDsTasks.Copy();
                    }

                    oTaskDetails.oDtTaskForMU = oDTTasksForMU;
                    oTaskDetails.IWBS_ID = iWBS_ID;
                    // Modes 0 and 1 both pass a task id and a parent id of 0, so for these two
                    // modes iMode does not change what the dialog receives.
                    if (iMode == 0)
                    {
                        oTaskDetails.ITask_ID = 0;
                        oTaskDetails.IParent_ID = 0;
                    }
                    else if (iMode == 1)
                    {
                        oTaskDetails.ITask_ID = 0;
                        oTaskDetails.IParent_ID = 0;
                    }
                    oTaskDetails.ISlNo = 0;
                    oTaskDetails.iOrder_ID = iOrderId;
                    oTaskDetails.iSummaryTask = 0;
                    oTaskDetails.iTasklevel = 0;
                    oTaskDetails.iIsForDocument = 0;
                    oTaskDetails.eOperationMode = eOperMode;

                    oTaskDetails.IWBS_ID = iWBS_ID;
                    oTaskDetails.IORDER_ID = iOrderId;
                    oTaskDetails.iSelectedTaskStatus = iTaskStatus;
                    oTaskDetails.ITASK_REVNO = iTaskRevNo;
                    oTaskDetails.BHAS_WF = bHasWF;
                    oTaskDetails.bOnlyNonDocumentTasks = bOnlyNonDocumentTask;
                    oTaskDetails.bMultipleUpdate = true;

                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    // UpdateEvent is added without a prior removal; because the dialog is created
                    // anew on each call, it still carries one subscription.
                    oTaskDetails.UpdateEvent += new frmTaskDetails.UpdateEventHandler(frmTaskDetails_UpdateEvent);
                    System.Windows.Forms.Cursor.Current = Cursors.Default;

                    // The dialog is modal. Once it closes, sUpdatedTaskId is read, and an empty
                    // value means no reload or merge takes place, only the tree state restore.
                    oTaskDetails.ShowDialog(this);
                    sTaskIdsSelected = oTaskDetails.sUpdatedTaskId;
                    if (sTaskIdsSelected.Length > 0)
                    {
                        // Answering Yes reloads the updated tasks from the server using the
                        // current view columns; answering No merges back the dialog's own task
                        // table instead.
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_760"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // bRefresh is false while the task table is rebuilt and becomes true
                            // only after the reload succeeds; an exception thrown on this path
                            // leaves it false.
                            bRefresh = false;
                            int iRet = -1;
                            DataSet oDsFilter = new DataSet();
                            DataSet oDsGetDetails = new DataSet();
                            string sResult = string.Empty;

                            if (oNucleus_WBS == null)
                                oNucleus_WBS = new cWorkBreakdownStructure(ref oTools);

                            if (oNucleus_WBS.GetSchemaWBSFilter(ref oDsFilter, ref sResult) != ReturnCode_Nucleus.Success)
                                throw new Exception(sResult);

                            // The filter schema comes from the server and gets one INPUT_MAIN row
                            // with condition 4 and the updated task ids as its value; the filter
                            // is then passed to GetTaskList by reference.
                            DataRow drFilter = oDsFilter.Tables["INPUT_MAIN"].NewRow();
                            drFilter["CONDITION"] = 4;
                            drFilter["VALUE"] = sTaskIdsSelected;

                            oDsFilter.Tables["INPUT_MAIN"].Rows.Add(drFilter);
                            oDsFilter.AcceptChanges();

                            if (sViewColumns.Trim().Length == 0)
                                ReadVisibleColumns();

                            // The extra field is appended to the visible column list before the
                            // query, so that field comes back in the reloaded rows too; once
                            // appended it is not appended again on the next call.
                            if (sFieldName.Length > 0 && !("," + sViewColumns + ",").Contains("," + sFieldName + ","))
                                sViewColumns = sViewColumns + "," + sFieldName;

                            // The extended view is chosen when any of the three names occurs
                            // anywhere in the column string. Contains is a substring test, so a
                            // longer column name that includes one of them also turns it on.
                            // Example: TASK_ID,SENT_DATE gives bView true.
                            if (sViewColumns.Contains("STAGE_NAME") || sViewColumns.Contains("SENT_TO") || sViewColumns.Contains("SENT_DATE"))
                                bView = true;
                            else
                                bView = false;

                            // The column string is split on commas, so TASK_ID,STAGE_NAME requests
                            // two columns. A non-success code throws with the server message,
                            // which the outer catch then shows.
                            iRet = (Int32)oNucleus_WBS.GetTaskList(iWBS_ID, sViewColumns.Split(Convert.ToChar(",")), bView,
                                ref oDsGetDetails, ref oDsFilter, ref sResult);

                            if (iRet == (int)ReturnCode_Nucleus.Success)
                            {
                                if (oDsGetDetails != null && oDsGetDetails.Tables.Count > 0 && oDsGetDetails.Tables.Contains("TASKS")
                                         && oDsGetDetails.Tables["TASKS"].Rows.Count > 0)
                                {
                                    // In the extended view the old rows of the updated tasks are
                                    // removed before merging, as in UpdateTaskDetails, because the
                                    // merge would not replace them and the tasks would be listed twice.
                                    if (bView)
                                        RemoveTaskRows(oDsGetDetails.Tables["TASKS"]);
                                    // The merged rows are accepted at once, so they do not stay
                                    // marked as changed in oDsTasks.
                                    oDsTasks.Tables["TASKS"].Merge(oDsGetDetails.Tables["TASKS"]);
                                    oDsTasks.AcceptChanges();
                                }
                            }
                            else
                                throw new Exception(sResult);

                            bRefresh = true;
                        }
                        else
                        {
                            try
                            {
                                // A merge failure on the No path is ignored; the tree state is
                                // still restored below. In the extended view the old rows go
                                // first, as on the Yes path.
                                if (bView)
                                    RemoveTaskRows(oTaskDetails.oDtTaskForMU);
                                // The table merged here is the one passed to the dialog as
                                // oDTTasksForMU; a copy of it is merged.
                                oDsTasks.Tables["TASKS"].Merge(oTaskDetails.oDtTaskForMU.Copy());
                            }
                            catch (Exception exTask)
                            {
                            }
                        }
                    }
                    LoadTreeGridState();
                }
            }
            catch (Exception Ex)
            {
                // Any error in building, showing or merging is shown as an information message,
                // and the finally block still restores events and selection handling.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                bEnableSelectionChange = true;
                EnableDisableWbsEvents(true, 0);
                // A full garbage collection is forced after the dialog has been disposed, and the
                // call then waits for pending finalizers to run.
                GC.Collect(); 
                GC.WaitForPendingFinalizers(); 
            }
        }
        
        /// <summary>
        /// Removes from the task list the rows of the tasks in <paramref name="dtTasks"/>, before rows of the
        /// same tasks are merged in the extended view, where the merge would not replace them.
        /// </summary>
        private void RemoveTaskRows(DataTable dtTasks)
        {
            // Select returns an array, so rows can be removed from the table while that array is
            // walked. Each incoming TASK_ID removes every existing row with that id. Example:
            // incoming ids 12 and 15 remove all rows of tasks 12 and 15, while an id that is not
            // in the list removes nothing.
            foreach (DataRow drUpdated in dtTasks.Rows)
                foreach (DataRow drOld in oDsTasks.Tables["TASKS"].Select("TASK_ID=" + drUpdated["TASK_ID"].ToString()))
                    oDsTasks.Tables["TASKS"].Rows.Remove(drOld);
        }

        //to refresh the updated task in the task list
        private void UpdateTaskDetails(frmTaskDetails oTaskDetails)
        {
            int iRet = -1;
            DataSet oDsGetDetails = new DataSet();
            DataSet oDsFilter = new DataSet();
            DataSet oDsGetProcessingTaskDetails = new DataSet();
            string sResult = string.Empty;
            try
            {
                // Nothing is done unless BTaskOkApply is set and the task id is above 0; in that
                // case bRefresh keeps its previous value.
                if (oTaskDetails.BTaskOkApply && oTaskDetails.ITask_ID > 0)
                {
                    // After an insert before or an insert after, sTaskIdsSelected is cleared;
                    // every other mode stores the edited task's id in it.
                    if (oTaskDetails.eOperationMode == frmTaskDetails.OperationMode.InsertAfter ||
                        oTaskDetails.eOperationMode == frmTaskDetails.OperationMode.InsertBefore)
                    {
                        sTaskIdsSelected = string.Empty;
                    }
                    else
                    {
                        sTaskIdsSelected = oTaskDetails.ITask_ID.ToString();
                    }
                    bRefresh = false;
                    // A newly added task returns early for view type 8 when it is not a summary
                    // task, and for view type 9 when it is one. bRefresh then stays false and the
                    // list is not reloaded.
                    if (oTaskDetails.eOperationMode == frmTaskDetails.OperationMode.Add)
                    {
                        if ((iViewType == 8 && oTaskDetails.iSummaryTask == 0) ||
                            (iViewType == 9 && oTaskDetails.iSummaryTask == 1))
                        {
                            return;
                        }
                    }
                    if (sViewColumns.Trim().Length == 0)
                        ReadVisibleColumns();

                    if (sViewColumns.Contains("STAGE_NAME") || sViewColumns.Contains("SENT_TO") || sViewColumns.Contains("SENT_DATE"))
                        bView = true;
                    else
                        bView = false;

                    if (oNucleus_WBS == null)
                        oNucleus_WBS = new cWorkBreakdownStructure(ref oTools);

                    if (oNucleus_WBS.GetSchemaWBSFilter(ref oDsFilter, ref sResult) != ReturnCode_Nucleus.Success)
                        throw new Exception(sResult);

                    // The same single-row filter as in multiple update, here holding one task id.
                    DataRow drFilter = oDsFilter.Tables["INPUT_MAIN"].NewRow();
                    drFilter["CONDITION"] = 4;
                    drFilter["VALUE"] = oTaskDetails.iTask_ID.ToString();

                    oDsFilter.Tables["INPUT_MAIN"].Rows.Add(drFilter);
                    oDsFilter.AcceptChanges();

                    iRet = (Int32)oNucleus_WBS.GetTaskList(iWBS_ID, sViewColumns.Split(Convert.ToChar(",")), bView, 
                        ref oDsGetDetails, ref oDsFilter, ref sResult);

                    if (iRet == (int)ReturnCode_Nucleus.Success)
                    {
                        if (oDsGetDetails != null && oDsGetDetails.Tables.Count > 0 && oDsGetDetails.Tables.Contains("TASKS") 
                            && oDsGetDetails.Tables["TASKS"].Rows.Count > 0)
                        {                            
                            // bRefresh becomes true only when the server returns at least one row;
                            // a success with no rows leaves it false.
                            bRefresh = true;
                            if (bView)
                            {
                                // The same removal that RemoveTaskRows performs for several tasks,
                                // done here for the one edited task id.
                                DataRow[] drTasksForView = oDsTasks.Tables["TASKS"].Select("TASK_ID=" + oTaskDetails.iTask_ID.ToString());
                                for (int rDelCol = 0; rDelCol < drTasksForView.Length; rDelCol++)
                                    oDsTasks.Tables["TASKS"].Rows.Remove(drTasksForView[rDelCol]);                                
                            }
                            DataSet BeformergDsTasks = oDsTasks.Copy();

                            oDsTasks.Tables["TASKS"].Merge(oDsGetDetails.Tables["TASKS"]);
                            oDsTasks.AcceptChanges();
                            // oDsWBSOriginal is replaced with a copy taken after the merge, so it
                            // matches the refreshed list.
                            oDsWBSOriginal = oDsTasks.Copy();                            
                        }
                    }
                    else
                        throw new Exception(sResult);
                }
            }
            catch (Exception Ex)
            {
                // Any error sets bRefresh back to true before the message is shown, so a failed
                // reload does not leave it false.
                bRefresh = true;
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }        

        /// <summary>
        /// To Validate and Refresh the Advanced List View
        /// </summary>        
        private void ValidateAndRefresh(int iTaskGenoKey, int iDocGenoKey, int iTaskId)
        {
            try
            {
                string sSql = string.Empty;
                string[] sSqlMaxLevel = new string[2];
                int iRet = -1;
                DataSet oDsMaxLevel = null;

                int iMaxTaskGenoLevel = -1;
                int iMaxDocGenoLevel = -1;

                bool bRevisionNoReq = false;
                int iTaskGenoKeyT = -1;
                int iDocGenoKeyT = -1;

                // The task row is looked up in the second table of oDsTasks by position. When the
                // row is missing, both current keys stay at -1.
                DataRow[] drTask = oDsTasks.Tables[1].Select("TASK_ID=" + iTaskId);
                if (drTask != null && drTask.Length > 0)
                {
                    Int32.TryParse(drTask[0]["GENO_KEY"].ToString(), out iTaskGenoKeyT);
                    Int32.TryParse(drTask[0]["DOC_GENO_KEY"].ToString(), out iDocGenoKeyT);
                }

                // The keys passed in are compared with the row's current GENO_KEY and
                // DOC_GENO_KEY. Example: passed keys 10 and 0 against row values 10 and 0 end the
                // method here.
                if (iTaskGenoKey == iTaskGenoKeyT && iDocGenoKey == iDocGenoKeyT)
                {
                    // No Need to Refresh the ADV. List View
                    return;
                }

                // The two queries return the highest genealogy level over this WBS's task keys and
                // over its document keys; their results are read back as tables 0 and 1, in that
                // order.
                sSqlMaxLevel[0] = "*,SELECT MAX(LEVEL_NUMBER)  FROM GENEALOGY " +
                                   " WHERE OBJECT = 1 AND GENO_KEY IN " +
                                   " (SELECT DISTINCT GENO_KEY FROM WBS_DETAILS WHERE WBS_ID=" + iWBS_ID + ")";
                sSqlMaxLevel[1] = "*,SELECT MAX(LEVEL_NUMBER)  FROM GENEALOGY " +
                                  " WHERE OBJECT = 0 AND GENO_KEY IN " +
                                  " (SELECT DISTINCT DOC_GENO_KEY FROM WBS_DETAILS WHERE WBS_ID=" + iWBS_ID + ")";

                // When the query fails, both fetched levels stay at -1.
                iRet = oTools.GetData(oTools.Native, sSqlMaxLevel, ref oDsMaxLevel, ref sSql);
                if (iRet == (int)ReturnCode_Nucleus.Success)
                {
                    if (oDsMaxLevel != null && oDsMaxLevel.Tables.Count > 0 && oDsMaxLevel.Tables[0].Rows.Count > 0)
                    {
                        Int32.TryParse(oDsMaxLevel.Tables[0].Rows[0][0].ToString(), out iMaxTaskGenoLevel);
                    }
                    if (oDsMaxLevel.Tables.Count > 1 && oDsMaxLevel.Tables[1].Rows.Count > 0)
                    {
                        Int32.TryParse(oDsMaxLevel.Tables[1].Rows[0][0].ToString(), out iMaxDocGenoLevel);
                    }
                }

                // When a fetched highest level differs from the stored iMaxTaskGenLevel or
                // iMaxDocGenLevel, the whole advanced view is rebuilt instead of patching the row.
                // Example: a stored task level of 3 and a fetched 4 call RefreshAdvancedView. A
                // failed query gives -1, which also triggers the rebuild unless the stored level
                // is -1.
                if (iMaxTaskGenLevel != iMaxTaskGenoLevel || iMaxDocGenLevel != iMaxDocGenoLevel)
                {
                    RefreshAdvancedView();
                    return;
                }
                else
                {
                    // Update Task Geno Key and Level 1
                    if (iTaskGenoKey != iTaskGenoKeyT)
                    {
                        // Replace the Task Level 1 at each Level
                        DataRow[] drTaskGeno = oDsTasks.Tables["TASKS"].Select("GENO_KEY=" + iTaskGenoKeyT + " AND TASK_ID<>" + iTaskId);
                        // Level values are copied from another task that already has the new key.
                        // The loop is inclusive, so a stored level of 2 copies LEVEL_1_0,
                        // LEVEL_1_1 and LEVEL_1_2. These copies are not accepted here, and with no
                        // such task the method returns before the document columns are checked.
                        if (drTaskGeno != null && drTaskGeno.Length > 0)
                        {
                            try
                            {
                                for (int iTask = 0; iTask <= iMaxTaskGenLevel; iTask++)
                                {
                                    drTask[0]["LEVEL_1_" + iTask] = drTaskGeno[0]["LEVEL_1_" + iTask];
                                }
                            }
                            catch (Exception Ex)
                            {
                            }
                        }
                        else
                        {
                            // No Need to refresh the List view
                            return;
                        }                        
                    }

                    // Updated Document Geno Key and Level 1
                    if (iDocGenoKey != iDocGenoKeyT)
                    {
                        // A current document key of 0 clears every LEVEL_0_ column from 0 up to
                        // the stored document level, then accepts the changes.
                        if (iDocGenoKeyT == 0)
                        {
                            // To Handle the Case if Attached Document is Removed
                            try
                            {
                                for (int iDoc = 0; iDoc <= iMaxDocGenLevel; iDoc++)
                                {
                                    drTask[0]["LEVEL_0_" + iDoc] = string.Empty;
                                }
                                oDsTasks.AcceptChanges();
                            }
                            catch (Exception Ex)
                            {
                            }
                        }
                        else
                        {
                            // Replace the Doc Level 1 at each Level
                            DataRow[] drDocGeno = oDsTasks.Tables["TASKS"].Select("DOC_GENO_KEY=" + iDocGenoKeyT + " AND TASK_ID<>" + iTaskId);
                            // The same copy as for the task levels, taken from another task with
                            // the new document key. With no such task, the method returns and the
                            // row keeps its old document levels.
                            if (drDocGeno != null && drDocGeno.Length > 0)
                            {
                                try
                                {
                                    // The loop bound is inclusive, as in the task branch: a stored
                                    // document level of 1 copies LEVEL_0_0 and LEVEL_0_1, and a
                                    // missing column ends the copy through the empty catch.
                                    for (int iDoc = 0; iDoc <= iMaxDocGenLevel; iDoc++)
                                    {
                                        drTask[0]["LEVEL_0_" + iDoc] = drDocGeno[0]["LEVEL_0_" + iDoc];
                                    }
                                    oDsTasks.AcceptChanges();
                                }
                                catch (Exception Ex)
                                {
                                }
                            }
                            else
                            {
                                // No Need to refresh the List view
                                return;
                            }
                        }
                    }
                }                
            }
            catch (Exception Ex)
            {
            }
        }
    }
}
