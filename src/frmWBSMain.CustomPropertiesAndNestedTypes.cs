/*
 * Lets the WBS main form apply EVMS view options to the task grid, check custom properties against
 * a cached definition table, and load task details and custom property definitions through the
 * shared oTools/cWorkBreakdownStructure data layer. It also handles creating WBS levels and tasks,
 * drilling into schedule violations from the grid, and declares the delegates, enums and selection
 * struct the form uses. Most members read form state set elsewhere, such as oTools, iWBS_ID,
 * iOrderId, iActiveView and oDsCustPropertyList. Most methods report failure through a ref error
 * string or a message box rather than by rethrowing.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Services.Protocols;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraBars;

using Lassalle.Flow;

using Nucleus_GateWay;

using Services;

using Shared;
using Shared.NucleusEnumerators.Task;

using Utilities;

using Workflow;

using WMsg;

using BarItem = DevExpress.XtraBars.BarItem;
using BarItemLinkCollection = DevExpress.XtraBars.BarItemLinkCollection;
using BarItems = DevExpress.XtraBars.BarItems;
using BarManager = DevExpress.XtraBars.BarManager;
using BarSubItem = DevExpress.XtraBars.BarSubItem;
using Column = DevExpress.XtraTreeList.Columns.TreeListColumn;
using Control = System.Windows.Forms.Control;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

using WBS = Shared.NucleusEnumerators.WorkbreakdownStructure.WBSProperties;
using File = System.IO.File;
using CrewProperties = Shared.NucleusEnumerators.ResourceManagement.CrewProperties;
using OrderProperties = Shared.NucleusEnumerators.Order.OrderProperties;
using Path = System.IO.Path;
#endregion

namespace WorkBreakdown
{
    #region Class frmWBSMain

    public partial class frmWBSMain : Form, IWBS
    {
        #region View Options Related events

        #region BarbuttonItem Get Selected Objects Form

        /// <summary>
        /// To create the EVMS options for Tree and Grid View 
        /// </summary>
        private void bbiEVMSOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Stays -1 unless a grid row is selected, and -1 later skips restoring focus after the
            // refresh.
            int iRowHandle = -1;
            string sErr = string.Empty;
           
            try
            {
                // The dialog gets the current WBS id. Its bApply flag, not the DialogResult,
                // decides whether anything is re-applied.
                frmEVMSOptions oEVMSOptions = new frmEVMSOptions(ref oTools, iWBS_ID);             

                DialogResult oResult = oEVMSOptions.ShowDialog();
                // Only the Grid view is refreshed here. In the tree view, or when the dialog was
                // not applied, the method does nothing further.
                if (iActiveView == (int)WBS.Grid && oEVMSOptions.bApply)
                {
                    if (gvTasks.SelectedRowsCount > 0)
                    {
                        // Records the focused row by handle, not by task id. After the refresh the
                        // same handle is focused again, so if rows were added or reordered, handle
                        // 5 may now point at a different task.
                        iRowHandle = gvTasks.FocusedRowHandle;
                    }

                    // Declining the confirmation returns without refreshing, leaving the grid as
                    // it was.
                    if (MessageBox.Show(MsgManager.GetMessage("M_760"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Saves the user's current column layout before RefreshWBS rebuilds the
                        // grid. An existing cache file is deleted first, so the saved file always
                        // reflects the layout from just before this refresh.
                        if (!File.Exists(oTools.LocalUserAppDataPath + "\\Cache\\CurrentEVMSView.xml"))
                            gvTasks.SaveLayoutToXml(oTools.LocalUserAppDataPath + "\\Cache\\CurrentEVMSView.xml");
                        else
                        {
                            File.Delete(oTools.LocalUserAppDataPath + "\\Cache\\CurrentEVMSView.xml");
                            gvTasks.SaveLayoutToXml(oTools.LocalUserAppDataPath + "\\Cache\\CurrentEVMSView.xml");
                        }

                        // Reloads the WBS data. This can reset the grid's columns, which is why
                        // the layout is saved before this call and restored after it.
                        RefreshWBS();

                        if (File.Exists(oTools.LocalUserAppDataPath + "\\Cache\\CurrentEVMSView.xml"))
                        {
                            // Puts back the layout saved above, so the refresh does not lose the
                            // user's column arrangement.
                            gvTasks.RestoreLayoutFromXml(oTools.LocalUserAppDataPath + "\\Cache\\CurrentEVMSView.xml");
                        }
                       
                        // Setting focus can fail if the old handle no longer exists after the
                        // refresh. That failure is swallowed so the refresh itself still counts as
                        // done.
                        try
                        {
                            if (iRowHandle != -1)
                            {
                                gvTasks.FocusedRowHandle = iRowHandle;
                                gvTasks.SelectRow(iRowHandle);
                            }
                        }
                        catch 
                        { 
                          //do nothing
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion BarbuttonItem Get Selected Objects Form

        #endregion View Options Related events

        #region Validate Mandatory CustomProperty

        /// <summary>
        /// Returns 1 when no cached definition matches the given GENO_KEY and field name, or when
        /// the matching definition is not mandatory. Returns -1 and sets sErr when the first
        /// matching row has IS_MANDATORY equal to 1. A null or empty oDsCustPropertyList also
        /// yields 1.
        /// </summary>
        private int ValidateMadatoryCustomProperty(int iTaskGenoKey, string sFieldName, ref string sErr)
        {
            try
            {
                DataRow[] oRowDel = null;

                // oDsCustPropertyList is form-level state, and only its first table is searched.
                if (oDsCustPropertyList != null && oDsCustPropertyList.Tables.Count > 0 && oDsCustPropertyList.Tables[0].Rows.Count > 0)
                {
                    // Builds a DataTable.Select filter by concatenating both values as quoted
                    // literals, so the task key is compared as text.
                    oRowDel = oDsCustPropertyList.Tables[0].Select("GENO_KEY='" + iTaskGenoKey + "' AND FIELD_NAME='" + sFieldName + "'");

                    if (oRowDel != null && oRowDel.Length > 0)
                    {
                        // Only the first matching row is checked, so duplicate definitions for the
                        // same key and field are ignored.
                        if (oTools.ConvertToInt(oRowDel[0]["IS_MANDATORY"].ToString()) == 1)
                        {
                            throw (new Exception("Mandatory custom property not suppiled"));
                        }
                    }
                }
                // Reached when nothing marks the field as mandatory.
                return 1;
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                return -1;
            }
        }

        #endregion


        #region GetWBSTaskDetails
        ///GetWBSTaskDetails
        public void GetWBSTaskDetails(ref DataSet oDsTasksDetails, ref string sErr)
        {
            // The caller's dataset must already contain a TASKS table, because results are merged
            // into it by name. Failures are reported only through sErr; the method has no return
            // value.
            string sWBSTaskFields = string.Empty;
            DataSet oDsEVMSDetails = new DataSet();
            int iRetVal = -1;
            try
            {
                oNucleus_WBS = new cWorkBreakdownStructure(ref oTools);
                // The column list is a verbatim multi-line string split on commas, so the line
                // breaks and indentation stay part of the text passed to GetWBSDetails.
                sWBSTaskFields = @"IS_SUMMARY,CANT_VIEW_ALL_CHILD,SLNO,TASK_NAME,DOC_NO,PLAN_START_DATE,FORECAST_START_DATE,
                            PLAN_FINISH_DATE,FORECAST_FINISH_DATE,APR_REQ_CODE,CONTRIBUTION_TOWARDS,CONTRIBUTION_TO_PROJECT,
                            PLANNED_PERCENT,FORECAST_PERCENT,PERCENT_COMPLETED,CUST_WEIGHTAGE,PLANNING_MODE,ACT_START_DATE,
                            ACT_FINISH_DATE,ACTUAL_DURATION,BUDGETED_DURATION,AREA_CODE,AREA_DESCRIPTION,
                            TASK_ID,TASK_REVNO,WBS_ID,ORDER_ID,PARENT_ID,IS_CHECKEDOUT,GENO_KEY,DOC_GENO_KEY,PART_GENO_KEY,
                            HAS_DOCUMENT,IS_DOCUMENTTASK,STATUS,NEXT_MAND_DATE,CONSTRAINT_FINISH,CONSTRAINT_START,CAN_VIEW,
                            TASK_LEVEL,WF_TEAM_ID,ROW_STATUS,CAN_EDIT,SYSTEM_ID,AREACODE_ID,RULE_SET_ID,HAS_LINKED_TASK,WEIGHTAGE";
                // bView is passed through from form state together with the WBS id.
                iRetVal = (int)oNucleus_WBS.GetWBSDetails(iWBS_ID, sWBSTaskFields.Split(",".ToCharArray()), bView, ref oDsEVMSDetails, ref sErr);
                if ((int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success == iRetVal)
                {
                    // A successful call with no rows leaves the caller's dataset unchanged.
                    if (oDsEVMSDetails != null && oDsEVMSDetails.Tables.Count > 0 && oDsEVMSDetails.Tables[0].Rows.Count > 0)
                    {
                        // Merging adds the rows to the caller's TASKS table, and rows whose
                        // primary keys match are overwritten. Without a TASKS table this throws,
                        // and the catch turns that into sErr.
                        oDsTasksDetails.Tables["TASKS"].Merge(oDsEVMSDetails.Tables["TASKS"]);
                        // Marks the merged rows as unchanged, so later change tracking does not
                        // treat them as user edits.
                        oDsTasksDetails.AcceptChanges();
                    }
                }
                else
                {
                    // A non-success code becomes an exception so that the single catch below sets
                    // sErr, which already holds the data layer's message.
                    throw (new Exception(sErr));
                }
            }
            catch (Exception Ex)
            {
                // Errors are only copied into sErr and not shown, so callers must test sErr
                // themselves.
                sErr = Ex.Message;
            }
        }
        #endregion
               
        /// <summary>
        /// Get Custom Properties
        /// </summary>
        private void GetCustomProperties(ref DataSet oDsCustomProperties, ref string sError)
        {
            // The three queries are sent together in one GetData call. Each carries the same "*,"
            // prefix the data layer expects.
            string[] sQry = new string[3];
            int iReturn = -1;

            //1. Get the class mapping to tasks and its Chars
            //2. Get the chars which are List
            //3. Get the LOV values 
            try
            {              
                // Characteristic definitions linked to object type 1 (tasks, per the step list
                // above), with each one's mandatory flag and field size. Results are ordered by
                // FIELD_NAME.
                sQry[0] = "*," + @"SELECT DISTINCT CM.CHAR_ID,COT.FIELD_NAME, CM.CHAR_NAME,CM.LOV_TYPE,CM.DATA_TYPE,CCM.IS_MANDATORY,CM.FIELD_SIZE " +
                                 @"FROM CUSTOM_OBJ_TYPE_CLASS_LINK COL " +
                                 @"INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID = COL.CLASS_ID " +
                                 @"INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID = CCM.CHAR_ID " +
                                 @"INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 1 " +
                                 @"WHERE COL.OBJ_TYPE = 1 ORDER BY FIELD_NAME";

                // List values for every list-type characteristic (LOV_TYPE = 1) in the classes
                // linked to object type 1, with no project filter.
                sQry[1] = "*," + @"SELECT DISTINCT LM.LOV_ID,LM.CLASS_ID,LM.CHAR_ID,LM.LOV_VALUE,LM.LOV_DESCRIPTION,LM.LOV_DISPLAY " +
                                 @"FROM CUSTOM_OBJ_TYPE_CLASS_LINK COL " +
                                 @"INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID = COL.CLASS_ID " +
                                 @"INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID = CCM.CHAR_ID " +
                                 @"INNER JOIN CUSTOM_LOV_MSTR LM ON LM.CLASS_ID = CCM.CLASS_ID AND LM.CHAR_ID = CCM.CHAR_ID " +
                                 @"WHERE COL.OBJ_TYPE = 1 AND CM.LOV_TYPE = 1 ORDER BY LM.CLASS_ID,LM.CHAR_ID,LM.LOV_DISPLAY";

                // The same list values narrowed to those linked to the current order through
                // CUSTOM_PROJECT_LOV. iOrderId is concatenated in as a number.
                sQry[2] = "*," + @"SELECT DISTINCT LM.LOV_ID,LM.CLASS_ID,LM.CHAR_ID,LM.LOV_VALUE,LM.LOV_DESCRIPTION,LM.LOV_DISPLAY,PL.ORDER_ID " +
                                 @"FROM CUSTOM_OBJ_TYPE_CLASS_LINK COL " +
                                 @"INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID = COL.CLASS_ID " +
                                 @"INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID = CCM.CHAR_ID " +
                                 @"INNER JOIN CUSTOM_LOV_MSTR LM ON LM.CLASS_ID = CCM.CLASS_ID AND LM.CHAR_ID = CCM.CHAR_ID " +
                                 @"INNER JOIN CUSTOM_PROJECT_LOV PL ON PL.LOV_ID = LM.LOV_ID " +
                                 @"WHERE COL.OBJ_TYPE = 1 AND CM.LOV_TYPE = 1 AND PL.ORDER_ID = " + iOrderId + " ORDER BY LM.CLASS_ID,LM.CHAR_ID,LM.LOV_DISPLAY";

                // Any return other than 1 is treated as failure. Like the other loaders, the error
                // reaches the caller only through sError.
                iReturn = oTools.GetData(oTools.Native, sQry, ref oDsCustomProperties, ref sError);
                if (iReturn != 1) throw new Exception(sError);
            }
            catch (Exception Ex)
            {
                sError = Ex.Message;
            }
        }

        //To make the Select Field (Available Column List) in TreeView, not to Hide to Uncheck Reference to Method MouseDoubleClick event
        private void xtlTasks_ShowCustomizationForm(object sender, EventArgs e)
        {
            try
            {
                // The customization form exists only while it is shown, hence the null check.
                if (xtlTasks.CustomizationForm != null)
                {
                    // Removing the handler before adding it keeps exactly one subscription, even
                    // when the customization form is opened many times.
                    xtlTasks.CustomizationForm.ActiveListBox.MouseDoubleClick -= new MouseEventHandler(ActiveListBox_MouseDoubleClick);
                    xtlTasks.CustomizationForm.ActiveListBox.MouseDoubleClick += new MouseEventHandler(ActiveListBox_MouseDoubleClick);
                }
            }
            catch (Exception) { }//Should not stop UI
        }

        #region Assign/Add one WBS Level into List

        /// <summary>
        /// To create a new WBS Level
        /// </summary>            
        private void bbiCreateWBSLevel_ItemClick(object sender, ItemClickEventArgs e)
        {                      
            int iStatus = -1;//[0]Task or [1]Level
            try
            {
                // When progress is package-based, creating a level is refused with a message;
                // creating a task has no such check.
                if (iPackageBasedProgress == (int)WBS.PackageBased)
                {
                    throw new Exception(MsgManager.GetMessage("M_9463"));
                }

                // 1 asks AddWBSLevelAndTask for a level, and 0 for a task.
                iStatus = 1;
                AddWBSLevelAndTask(iStatus);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }            
        }
        #endregion Assign/Add one WBS Level into List
          
        /// <summary>
        /// To Create a new Task in the WBS
        /// </summary>
        private void tsmCreateTask_Click(object sender, EventArgs e)
        {
            int iStatus = -1;//[0]Task or [1]Level
            try
            {
                // 0 asks AddWBSLevelAndTask for a task rather than a level.
                iStatus = 0;
                AddWBSLevelAndTask(iStatus);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #region Event TaskCustomDrawCell

        private void gvTasks_RowCellClick(object sender, RowCellClickEventArgs e)
        {

            try
            {

                int iTaskId = -1, iScheduleViolated = 0;
                string sErr = string.Empty;
                DataRow oDrTaskRow = null;

                DataSet oDs = new DataSet();
                DataSet oDsTaskDet = new DataSet();
                DataTable oDtViolatedTasks = new DataTable();
                DataTable oDtTaskDet = new DataTable();

                WBSTools oWBSTools = null;
                cWorkBreakdownStructure oWBS = null;
                List<TaskProperties> oTaskParam = new List<TaskProperties>();

                // Clicks on any other column are ignored.
                if (e.Column == gcScheduleViolates)
                {

                    GridView oView = (GridView)grdTasks.FocusedView;
                    int[] selectedRows = ((GridView)grdTasks.FocusedView).GetSelectedRows();
                    // The first selected row of the focused view is used, not necessarily the
                    // clicked cell's row. int.MinValue is the grid's invalid row handle.
                    if (selectedRows.Length > 0 && selectedRows[0] != int.MinValue)
                    {
                        // GetSelectedRows is called again here, and the first entry is used as
                        // above.
                        oDrTaskRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                        if (oDrTaskRow != null)
                        {
                            int.TryParse(oDrTaskRow["TASK_ID"].ToString(), out iTaskId);
                            int.TryParse(oDrTaskRow["SCHEDULE_VIOLATED"].ToString(), out iScheduleViolated);
                        }
                    }
                    else
                    {
                        return;
                    }

                    // Details are fetched only for a real task whose SCHEDULE_VIOLATED flag is 1.
                    // A value that fails to parse leaves 0 or -1, so nothing is shown.
                    if (iTaskId > 0 && iScheduleViolated == 1)
                    {
                        if (oWBS == null) oWBS = new cWorkBreakdownStructure(ref oTools);

                        oTaskParam.Add(TaskProperties.TaskID);
                        // Only the TaskID property is requested for the task.
                        if (oWBS.GetTaskDetails(iTaskId, -1, oTaskParam, ref oDsTaskDet, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            throw (new Exception(sErr));
                        }

                        if (oDsTaskDet != null && oDsTaskDet.Tables.Count > 0 && oDsTaskDet.Tables[0].Rows.Count > 0)
                        {
                            // The copy is a table detached from oDsTaskDet and is handed to the
                            // schedule validation on its own.
                            oDtTaskDet = oDsTaskDet.Tables[0].Copy();
                        }

                        if (oWBSTools == null) oWBSTools = new WBSTools(ref oTools);
                        // When validation does not return 1, the handler exits quietly without an
                        // error message.
                        if (oWBSTools.ValidateScheduleActualDates(oDtTaskDet, ref oDtViolatedTasks, false) != 1) return;
                        // The violated rows are wrapped in a new DataSet because
                        // frmSchedulingError takes a DataSet. The dialog is shown only when at
                        // least one violation comes back.
                        if (oDtViolatedTasks != null && oDtViolatedTasks.Rows.Count > 0)
                        {
                            oDs = new DataSet();
                            oDs.Tables.Add(oDtViolatedTasks);
                            frmSchedulingError oSchedulingError = new frmSchedulingError(ref oTools, oDs);
                            oSchedulingError.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Logging is wrapped in its own try so that a logging failure cannot hide the
                    // original error from the user.
                    oTools.ErrorLog(ex.ToString(), ex.Message, MethodBase.GetCurrentMethod().Name, string.Format("{0}", this.Name), string.Format("{0}", this.GetType().Namespace));
                }
                catch
                {
                }
               
                // Exceptions with a blank message are logged but not shown.
                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Delegates and Events

        /// <summary>
        /// Typed delegates, one per parameter signature: DCN and DCR arguments from task actions,
        /// progress updates carrying a string, bool, grid, tree, dataset or nothing, a WBS refresh
        /// from task details, and a parameterless routing call.
        /// </summary>
        public delegate void InvokeDCNFromTask(object Sender, frmTaskDetails.DCNArgs DCNArguments);
        public delegate void ReviseDocFromTask(object Sender, DCRArgs DCRArguments);
        private delegate void ShowProgressString(string sParam);
        private delegate void ShowProgressBool(bool bParam);
        private delegate void ShowProgressGrid(GridControl oGridView);
        private delegate void ShowProgressTree(TreeList oTreeList);
        private delegate void ShowProgressDataSet(DataSet oDsBulkImport);
        private delegate void ShowProgressBlank();
        private delegate void RefreshWBSDetailsDelegate(DataSet oDsTaskDet);
        private delegate void Routing();

        #region Nested Type: OperationMode

        /// <summary>
        /// Form editing modes. None is 0 and Default is 5, so the numeric values are fixed and not
        /// in call order.
        /// </summary>
        private enum OperationMode
        {
            None = 0,
            Locked = 1,
            Edit = 2,
            New = 3,
            Insert = 4,
            Default = 5
        }

        #endregion

        #region Nested Type: PercentageType

        /// <summary>
        /// Public because the enum is nested in a public form. Values 0 to 2 select scheduled,
        /// actual or forecasted percentages.
        /// </summary>
        public enum PercentageType
        {
            Sheduled = 0,
            Actual = 1,
            Forecasted = 2
        }

        #endregion

        #region Nested Type: SearchType

        private enum SearchType
        {
            Next = 0,
            Previous = 1
        }

        #endregion

        #region Nested Type: TaskOperation

        private enum TaskOperation
        {
            None = 0,
            Copy = 1,
            Cut = 2
        }

        #endregion

        #region Nested Type: UpdateOptions_Operation

        /// <summary>
        /// Numbered from 1, with no zero member, so a default-initialized value matches none of the
        /// named dates.
        /// </summary>
        private enum UpdateOptions_Operation
        {
            PlanDate = 1,
            ForecasteDate = 2,
            ActualDate = 3
        }

        #endregion

        #region Nested Type: stSelTask

        /// <summary>
        /// Holds a table of selected tasks together with counters and flags summarizing that
        /// selection.
        /// </summary>
        private struct stSelTask
        {
            public DataTable oDtSelTasks;

            public int iSelTask;
            public int iStatus;
            public int iHasChild;
            public int iActualApproved;
            public int iApproved;
            public bool bAllComplete;

            /// <summary>
            /// The constructor keeps the given table reference. Every counter starts at 0, while
            /// bAllComplete starts true.
            /// </summary>
            public stSelTask(DataTable oDtNew)
            {
                oDtSelTasks = oDtNew;
                iSelTask = 0;
                iStatus = 0;
                iHasChild = 0;
                iActualApproved = 0;
                iApproved = 0;
                // bAllComplete is the only member that does not start at its type's default value.
                bAllComplete = true;
            }
        }

        #endregion

        #endregion
    }
    #endregion

}
