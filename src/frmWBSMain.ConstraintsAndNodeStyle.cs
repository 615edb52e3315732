/*
 * Collects the user's selected tasks and uses them to add, remove or resolve scheduling
 * constraints. It also supplies hover tooltips for the task tree and grid, and shading and expand
 * tracking for tree nodes. CreateTable copies the selected TASKS rows from the tree (iActiveView
 * 0) or the focused grid view (iActiveView 1) into a new keyed table. CreateConstraint hands that
 * table to the frmConstraints dialog, or opens the dialog for the whole task set.
 * RemoveResolveConstraint turns the selection, or one whole-WBS row, into an INPUT_MAIN request
 * for ManageConstraints. It reports the rows that failed and clears the constraint columns in
 * oDsTasks for the rest. Both constraint methods detach the tree's SelectionChanged and
 * FocusedNodeChanged handlers while they run and reattach them in finally.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using Nucleus_GateWay;
using Shared;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList;

namespace WorkBreakdown

{

    public partial class frmWBSMain : System.Windows.Forms.Form, IWBS
    {
        #region Methods
        /// <summary>
        /// Returns 1 and sets oDtSelected to copies of the selected TASKS rows, or returns -1 with
        /// the exception text in sCErr; every error is caught here, so callers must test the result
        /// before they read oDtSelected. The new table gets its schema from Clone, so its columns
        /// match TASKS exactly, and oDtTasks is refreshed as a full copy of TASKS as a side effect.
        /// </summary>
        private int CreateTable(ref DataTable oDtSelected,ref string sCErr)
        {
            int taskId = 0;
            // routingId and routing_subid stay 0 unless iAdvancedView is 2, and the 0 values make
            // the tree loop below fall back to a TASK_ID-only Find.
            int routingId = 0;
            int routing_subid = 0;
            // Filled only on the grid path; the tree path reads xtlTasks.Selection directly
            // instead.
            int[] iRowIndex = null;
            try
            {
                // Only views 0 and 1 are validated and imported; any other iActiveView value skips
                // both steps and returns 1 with an empty table, which callers treat as "nothing to
                // do" through their Rows.Count check.
                if (iActiveView == 0)
                {
                    if (xtlTasks.Selection.Count == 0)
                        throw new Exception("Please select tasks");
                }
                else if (iActiveView == 1)
                {
                    // GetSelectedRows returns row handles of whichever view has focus, which can
                    // be a detail view rather than gvTasks, so rows are later read back through
                    // that same view.
                    iRowIndex = (grdTasks.FocusedView as GridView).GetSelectedRows();
                    if (iRowIndex == null || iRowIndex.Length == 0)
                        throw new Exception("Please select tasks");
                }
                // Clone copies only the column schema, so oDtSelected starts empty, while Copy
                // brings over every row of TASKS into the form-level oDtTasks.
                oDtSelected = oDsTasks.Tables["TASKS"].Clone();
                oDtTasks = oDsTasks.Tables["TASKS"].Copy();
                // In advanced view 2 the key adds ROUTING_ID and ROUTING_SUB_ID, so rows that
                // share a TASK_ID but differ by routing stay distinct in both tables.
                if (iAdvancedView == 2)
                {
                    // Only the first selected gvTasks row supplies the routing pair; with no
                    // selection the [0] index throws, which the outer catch turns into a -1
                    // result.
                    DataRow drSel = gvTasks.GetDataRow(gvTasks.GetSelectedRows()[0]);
                    taskId = Convert.ToInt32(drSel["TASK_ID"].ToString());
                    oDtSelected.PrimaryKey = new DataColumn[] { oDtSelected.Columns["TASK_ID"], oDtSelected.Columns["ROUTING_ID"], oDtSelected.Columns["ROUTING_SUB_ID"] };
                    routingId = Convert.ToInt32(drSel["ROUTING_ID"].ToString());
                    routing_subid = Convert.ToInt32(drSel["ROUTING_SUB_ID"].ToString());
                    try
                    {
                        // Setting a primary key throws when the existing rows already hold
                        // duplicate key values; the empty catch lets the method go on with
                        // oDtTasks left without this key.
                        oDtTasks.PrimaryKey = new DataColumn[] { oDtTasks.Columns["TASK_ID"], oDtTasks.Columns["ROUTING_ID"], oDtTasks.Columns["ROUTING_SUB_ID"] };
                    }
                    catch
                    {
                        ;
                    }
                }
                else
                {
                    // Outside view 2 the key is TASK_ID alone, matching the single-value Find used
                    // on TASKS below.
                    oDtSelected.PrimaryKey = new DataColumn[] { oDtSelected.Columns["TASK_ID"] };
                    oDtTasks.PrimaryKey = new DataColumn[] { oDtTasks.Columns["TASK_ID"] };
                }
                DataRow dr;
                if (iActiveView == 0)
                {
                    foreach (TreeListNode iItem in xtlTasks.Selection)
                    {
                        // A node whose TASK_ID is DBNull has no TASKS row to look up, so it is
                        // passed over rather than aborting the whole import.
                        if (iItem["TASK_ID"] == System.DBNull.Value)
                        {
                            continue;
                        }
                        // Every tree node is looked up with the routing pair taken from the first
                        // selected grid row; for example, with ROUTING_ID 4 and ROUTING_SUB_ID 2,
                        // a node with TASK_ID 17 is found as (17, 4, 2). Rows.Find needs TASKS in
                        // oDsTasks to already carry a primary key of the same shape.
                        if (routingId > 0 && routing_subid > 0)
                        {
                            dr = oDsTasks.Tables["TASKS"].Rows.Find(new object[] { iItem["TASK_ID"], routingId, routing_subid });
                        }
                        else
                        {
                            dr = oDsTasks.Tables["TASKS"].Rows.Find(iItem["TASK_ID"]);
                        }
                        // ImportRow copies the row's values and row state into oDtSelected, so
                        // later edits to the selection table do not reach oDsTasks.
                        oDtSelected.ImportRow(dr);
                    }
                }
                else if (iActiveView == 1)
                {
                    // The grid path imports rows straight from the focused view, so it does not
                    // depend on any primary key on TASKS.
                    for (int i = 0; i < iRowIndex.Length; i++)
                        oDtSelected.ImportRow((grdTasks.FocusedView as GridView).GetDataRow(iRowIndex[i]));
                }
                // Marks every imported row Unchanged, so the selection table carries no pending
                // edits into the dialog or the request loop.
                oDtSelected.AcceptChanges();
                return 1;
            }
            catch (Exception Ex)
            {
                sCErr = Ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// With bTask true, opens frmConstraints for the current selection, passing the routing
        /// pair from the first selected grid row in advanced view 2; with bTask false, opens it for
        /// all tasks and sets bResourceView in view 2. Every failure, including an empty selection,
        /// ends in a warning box, and the tree handlers come back in finally on every path.
        /// </summary>
        private void CreateConstraint(bool bTask)
        {
            DataTable dtAllTasks = null;
            string sErr = string.Empty;
            int taskId = 0;
            int routindId = 0;
            int routingSubId = 0;
            try
            {
                // The handlers are removed before any dialog opens and re-added in finally, so
                // selection or focus changes made meanwhile do not run the form's handlers and the
                // pair is restored even when an exception is thrown.
                xtlTasks.SelectionChanged-=new EventHandler(xtlTasks_SelectionChanged);
                xtlTasks.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(xtlTasks_FocusedNodeChanged);
                if (bTask)
                {
                    // The routing values stay 0 outside advanced view 2 and are handed to the
                    // dialog through TaskRouting_ID and TaskRouting_SubID.
                    if (iAdvancedView == 2)
                    {
                        DataRow drSel = gvTasks.GetDataRow(gvTasks.GetSelectedRows()[0]);
                        taskId = Convert.ToInt32(drSel["TASK_ID"].ToString());
                        routindId = Convert.ToInt32(drSel["ROUTING_ID"].ToString());
                        routingSubId = Convert.ToInt32(drSel["ROUTING_SUB_ID"].ToString());
                    }
                    if (iActiveView == 0 && xtlTasks.Selection.Count == 0)
                        throw new Exception("Please select tasks");
                    // CreateTable reports errors through sErr rather than throwing, so the message
                    // is rethrown here to reach the warning box.
                    if (CreateTable(ref dtAllTasks, ref sErr) < 1)
                        throw new Exception(sErr);
                    // An empty result, for example when only nodes with a DBNull TASK_ID were
                    // selected, opens no dialog and shows no message.
                    if (dtAllTasks.Rows.Count > 0)
                    {
                        frmConstraints _frmConstraints = new frmConstraints(ref oTools, ref oDsTasks, dtAllTasks, false);
                        _frmConstraints.TaskRouting_ID = routindId;
                        _frmConstraints.TaskRouting_SubID = routingSubId;
                        _frmConstraints.ShowDialog();
                        if (_frmConstraints.bOkCancel)
                        {
                        }
                    }
                }
                else
                {
                    // The whole-set dialog opens only when TASKS has at least one row; otherwise
                    // the call returns silently.
                    if (oDsTasks.Tables["TASKS"].Rows.Count > 0)
                    {
                        frmConstraints _frmConstraints = new frmConstraints(ref oTools, ref oDsTasks, true);
                        if (iAdvancedView == 2)
                        {
                            _frmConstraints.bResourceView = true;
                        }
                        _frmConstraints.ShowDialog();
                    }
                }
            }
            catch (Exception Ex)
            {
                // The message box uses the application name as its title, and the exception text,
                // such as "Please select tasks", is shown as a warning.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                xtlTasks.SelectionChanged+=new EventHandler(xtlTasks_SelectionChanged);
                xtlTasks.FocusedNodeChanged += new FocusedNodeChangedEventHandler(xtlTasks_FocusedNodeChanged);
            }
        }

        /// <summary>
        /// viOperation 1 removes constraints and 2 resolves them. The method gets the INPUT_MAIN
        /// schema, asks for confirmation, and sends one request row per selected task (bTask true)
        /// or one row for the whole WBS (bTask false) to ManageConstraints. It then clears
        /// CONSTRAINT_START, CONSTRAINT_FINISH and CONSTRAINT_CREATED_BY in oDsTasks for rows not
        /// reported as failed. Answering No returns early, and finally still restores the tree
        /// handlers.
        /// </summary>
        private void RemoveResolveConstraint(bool bTask, int viOperation)
        {
            DataTable dtAllTasks = null;
            DataRow drImpactResult = null;
            string sErr = string.Empty;
            int index;
            int taskId = 0;
            int routindId = 0;
            int routingSubId = 0;
            // The gateway object is created on first use and kept on the form, so later calls
            // reuse the same instance.
            if (oNucleus_WBS == null)
                oNucleus_WBS = new cWorkBreakdownStructure(ref oTools);
            cUtilities oNucleusGateWayUtils = new cUtilities(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus oRet_RemoveConstraint = NucleusEnumerators.ReturnCode_Nucleus.Declared;
            string strTaskidExcludesIds = string.Empty;
            string strTaskID = string.Empty;
            DataSet nucleusShowError = new DataSet();
            DataRow dr = null;
            int iWBSID = 0;
            int iTaskID = 0;
            DataSet dsInput_Master = null;
            DataRow[] drInput_Main = null;
            string sNuclErrMsg = string.Empty;
            int cErr = 0;
            int iReturn = -1;
            try
            {
                xtlTasks.SelectionChanged -= new EventHandler(xtlTasks_SelectionChanged);
                xtlTasks.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(xtlTasks_FocusedNodeChanged);
                dsInput_Master = new DataSet();
                // The schema call supplies the INPUT_MAIN table and its columns; if it fails the
                // method stops before any confirmation prompt is shown.
                if (!(oNucleus_WBS.GetSchemaManageConstraints(ref dsInput_Master, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.Success))
                {
                    throw new Exception(sErr);
                }
                if (bTask)
                {
                    if (viOperation == 1)
                    {
                        // Returning here still runs finally, so the detached tree handlers are
                        // reattached.
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_272"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }
                    else if (viOperation == 2)
                    {
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_300"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }
                    // As in CreateConstraint, the routing pair comes only from the first selected
                    // grid row in advanced view 2; a non-zero pair later switches the local lookup
                    // to the three-column key.
                    if (iAdvancedView == 2)
                    {
                        DataRow drSel = gvTasks.GetDataRow(gvTasks.GetSelectedRows()[0]);
                        taskId = Convert.ToInt32(drSel["TASK_ID"].ToString());
                        routindId = Convert.ToInt32(drSel["ROUTING_ID"].ToString());
                        routingSubId = Convert.ToInt32(drSel["ROUTING_SUB_ID"].ToString());
                    }
                    // dtAllTasks receives copies of the selected rows, which drive both the
                    // request rows and the later local clearing.
                    if (CreateTable(ref dtAllTasks, ref sErr) < 1)
                        throw new Exception(sErr);
                    if (dtAllTasks.Rows.Count > 0)
                    {
                        // PROCESS_ID numbers the request rows from 1 in dtAllTasks order; three
                        // selected tasks become rows 1, 2 and 3.
                        index = 1;
                        for (int i = 0; i < dtAllTasks.Rows.Count; i++)
                        {
                            // TryParse sets the out value to 0 when the text is not an integer, so
                            // a blank WBS_ID or TASK_ID is sent as 0 rather than throwing.
                            int.TryParse(dtAllTasks.Rows[i]["WBS_ID"].ToString(), out iWBSID);
                            int.TryParse(dtAllTasks.Rows[i]["TASK_ID"].ToString(), out iTaskID);
                            dr = dsInput_Master.Tables["INPUT_MAIN"].NewRow();
                            dr["PROCESS_ID"] = index;
                            dr["WBS_ID"] = iWBSID;
                            dr["TASK_ID"] = iTaskID;
                            if (viOperation == 1)
                                dr["ACTION"] = 1;
                            else if (viOperation == 2)
                                dr["ACTION"] = 2;
                            // Both forecast constraint flags are sent as 0 on every request row.
                            dr["IS_FORECAST_START_CONSTRAINT"] = 0;
                            dr["IS_FORECAST_FINISH_CONSTRAINT"] = 0;
                            dsInput_Master.Tables["INPUT_MAIN"].Rows.Add(dr);
                            index++;
                        }
                        dsInput_Master.AcceptChanges();
                        oRet_RemoveConstraint = oNucleus_WBS.ManageConstraints(ref dsInput_Master, ref sErr);
                        // Only a Failure result that comes with a message throws; otherwise the
                        // returned dataset is examined for per-row failures.
                        if (oRet_RemoveConstraint == NucleusEnumerators.ReturnCode_Nucleus.Failure && sErr.Length > 0)
                            throw new Exception(sErr);
                        // When ManageConstraints returns a second table with rows, those rows list
                        // the failed objects by OBJECT_ID; they are shown in the help window and
                        // excluded from local clearing. For example, failures for tasks 12 and 15
                        // build the filter "TASK_ID  NOT IN (12,15)".
                        if (dsInput_Master != null && dsInput_Master.Tables.Count > 1 && dsInput_Master.Tables[1].Rows.Count > 0)
                        {
                            nucleusShowError = new DataSet();
                            if (viOperation == 1)
                                sNuclErrMsg = "Remove constraints operation failed for the following tasks.";
                            if (viOperation == 2)
                                sNuclErrMsg = "Resolve constraints operation failed for the following tasks.";
                            nucleusShowError.Merge(dsInput_Master.Tables[1]);
                            oNucleusGateWayUtils.ShowHelpWindow(nucleusShowError, sNuclErrMsg, 0, ref cErr);
                            // Field<int> needs OBJECT_ID to be a non-null int column; a null or
                            // differently typed value throws and ends in the warning box.
                            strTaskidExcludesIds = string.Join(",",nucleusShowError.Tables[0].AsEnumerable().Select(r=>r.Field<int>("OBJECT_ID")));
                            strTaskID = "TASK_ID  NOT IN (" + strTaskidExcludesIds + ")";
                        }
                        else
                        {
                            // Without a second table, failures are read from INPUT_MAIN rows whose
                            // _PROCESS_STATUS_ is -1; ISNULL makes a missing status count as 0,
                            // which is not selected.
                            if(dsInput_Master != null)
                            {
                                drInput_Main = dsInput_Master.Tables["INPUT_MAIN"].Select("ISNULL(_PROCESS_STATUS_,0) = -1");
                                // Exactly one flagged row throws with that row's own
                                // _NUCLEUS_ERROR_MESSAGE_, so no local rows are cleared on this
                                // path.
                                if (drInput_Main.Length == 1)
                                    throw new Exception(drInput_Main[0]["_NUCLEUS_ERROR_MESSAGE_"].ToString());
                                // Two or more flagged rows go through CreateErrorTable to build
                                // the display table, and here the exclusion list is read from its
                                // TASK_ID column rather than OBJECT_ID.
                                if (drInput_Main.Length > 1)
                                {
                                    nucleusShowError = new DataSet();
                                    nucleusShowError.Merge(drInput_Main);
                                    if (viOperation == 1)
                                        sNuclErrMsg = "Remove constraints operation failed for the following tasks.";
                                    if (viOperation == 2)
                                        sNuclErrMsg = "Resolve constraints operation failed for the following tasks.";
                                    iReturn = oNucleusGateWayUtils.CreateErrorTable(ref nucleusShowError, ref sErr);
                                    if (iReturn == -1 && sErr.Length > 0)
                                        throw new Exception(sErr);
                                    if (nucleusShowError != null && nucleusShowError.Tables.Count > 0 && nucleusShowError.Tables[0].Rows.Count > 0)
                                    {
                                        oNucleusGateWayUtils.ShowHelpWindow(nucleusShowError,sNuclErrMsg, 0, ref cErr);
                                        strTaskidExcludesIds = string.Join(",", nucleusShowError.Tables[0].AsEnumerable().Select(r => r.Field<int>("TASK_ID")));
                                        strTaskID = "TASK_ID  NOT IN (" + strTaskidExcludesIds + ")";
                                    }
                                }
                            }
                        }
                        // When no failures were found, strTaskID is still empty, and
                        // DataTable.Select with an empty filter returns all rows, so every
                        // selected task is cleared.
                        DataRow[] drAllTask = dtAllTasks.Select(strTaskID);
                        if (drAllTask != null && drAllTask.Length > 0)
                        {
                            foreach (DataRow drResult in drAllTask)
                            {
                                
                                // The key shape follows the same rule as in CreateTable, but the
                                // routing values come from each result row rather than from the
                                // grid selection.
                                if (routindId > 0 && routingSubId > 0)
                                {
                                    drImpactResult = oDsTasks.Tables["TASKS"].Rows.Find(new object[] { drResult["TASK_ID"], drResult["ROUTING_ID"], drResult["ROUTING_SUB_ID"] });
                                }
                                else
                                {
                                    drImpactResult = oDsTasks.Tables["TASKS"].Rows.Find(drResult["TASK_ID"]);
                                }
                                if (drImpactResult != null)
                                {
                                    // On this path nothing is cleared at all unless TASKS has a
                                    // CONSTRAINT_CREATED_BY column.
                                    if (drImpactResult.Table.Columns.Contains("CONSTRAINT_CREATED_BY"))
                                    {
                                        if (drImpactResult["CONSTRAINT_CREATED_BY"] != System.DBNull.Value || 
                                            drImpactResult["CONSTRAINT_CREATED_BY"].ToString()==oTools.LoginName)
                                        {
                                            // DBNull.ToString() is the empty string, so each
                                            // column is set to DBNull only when it currently holds
                                            // a value.
                                            if (drImpactResult["CONSTRAINT_START"].ToString() != "")
                                            {
                                                drImpactResult["CONSTRAINT_START"] = System.DBNull.Value;
                                            }
                                            if (drImpactResult["CONSTRAINT_FINISH"].ToString() != "")
                                            {
                                                drImpactResult["CONSTRAINT_FINISH"] = System.DBNull.Value;
                                            }
                                            if (drImpactResult["CONSTRAINT_CREATED_BY"].ToString() != "")
                                            {
                                                drImpactResult["CONSTRAINT_CREATED_BY"] = System.DBNull.Value;
                                            }
                                            // AcceptChanges commits the cleared values as the
                                            // row's original values, leaving it Unchanged so the
                                            // cleared constraints are not reported as pending
                                            // edits.
                                            drImpactResult.AcceptChanges();
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                else
                {
                    // The whole-WBS path uses its own confirmation messages but the same Yes/No
                    // rule and early return.
                    if (viOperation == 1)
                    {
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_267"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }
                    else if (viOperation == 2)
                    {
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_299"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }
                    if (oDsTasks.Tables["TASKS"].Rows.Count > 0)
                    {
                        // WBS_ID is taken from the first TASKS row only, and the single request
                        // row is sent with TASK_ID -1 in place of one row per task.
                        int.TryParse(oDsTasks.Tables["TASKS"].Rows[0]["WBS_ID"].ToString(), out iWBSID);
                        dr = dsInput_Master.Tables["INPUT_MAIN"].NewRow();
                        dr["PROCESS_ID"] = 1;
                        dr["WBS_ID"] = iWBSID;
                        dr["TASK_ID"] = -1;
                        // ACTION carries the operation code: 1 for remove and 2 for resolve.
                        dr["ACTION"] = viOperation;
                        dr["IS_FORECAST_START_CONSTRAINT"] = 0;
                        dr["IS_FORECAST_FINISH_CONSTRAINT"] = 0;
                        dsInput_Master.Tables["INPUT_MAIN"].Rows.Add(dr);
                        dsInput_Master.AcceptChanges();
                        oRet_RemoveConstraint = oNucleus_WBS.ManageConstraints(ref dsInput_Master, ref sErr);
                        if (oRet_RemoveConstraint == NucleusEnumerators.ReturnCode_Nucleus.Failure && sErr.Length > 0)
                            throw new Exception(sErr);
                        if (dsInput_Master != null && dsInput_Master.Tables.Count > 1 && dsInput_Master.Tables[1].Rows.Count > 0)
                        {
                            nucleusShowError = new DataSet();
                            // Any viOperation other than 1 produces the "Resolve" wording.
                            sNuclErrMsg = (viOperation == 1 ? "Remove" : "Resolve") + " constraints operation failed for the following tasks.";
                            nucleusShowError.Merge(dsInput_Master.Tables[1]);
                            oNucleusGateWayUtils.ShowHelpWindow(nucleusShowError, sNuclErrMsg, 0, ref cErr);
                            strTaskidExcludesIds = string.Join(",", nucleusShowError.Tables[0].AsEnumerable().Select(r => r.Field<int>("OBJECT_ID")));
                            strTaskID = "TASK_ID  NOT IN (" + strTaskidExcludesIds + ")";
                        }
                        else
                        {
                            if (dsInput_Master != null)
                            {
                                drInput_Main = dsInput_Master.Tables["INPUT_MAIN"].Select("ISNULL(_PROCESS_STATUS_,0) = -1");
                                // On this path a single flagged row throws, while several flagged
                                // rows are not shown and leave the filter empty, so every TASKS
                                // row is then cleared.
                                if (drInput_Main.Length == 1)
                                    throw new Exception(drInput_Main[0]["_NUCLEUS_ERROR_MESSAGE_"].ToString());
                            }
                        }
                        // The filter runs over the whole TASKS table, so every task not listed in
                        // the exclusion list is processed.
                        DataRow[] drAllTask = oDsTasks.Tables["TASKS"].Select(strTaskID);
                        if (drAllTask != null && drAllTask.Length > 0)
                        {
                            for (int i = 0; i < drAllTask.Length; i++)
                            {
                                // Find with one value needs TASKS keyed on TASK_ID alone; with the
                                // three-column key from view 2 it throws because it expects three
                                // key values.
                                DataRow drResult = oDsTasks.Tables["TASKS"].Rows.Find(drAllTask[i]["TASK_ID"]);
                                if (drResult != null)
                                {
                                    // Unlike the per-task path, the start and finish dates are
                                    // cleared without any CONSTRAINT_CREATED_BY check; only that
                                    // column's own clearing depends on whether the column exists.
                                    if (drResult["CONSTRAINT_START"].ToString() != "")
                                    {
                                        drResult["CONSTRAINT_START"] = System.DBNull.Value;
                                    }
                                    if (drResult["CONSTRAINT_FINISH"].ToString() != "")
                                    {
                                        drResult["CONSTRAINT_FINISH"] = System.DBNull.Value;
                                    }
                                    if (drResult.Table.Columns.Contains("CONSTRAINT_CREATED_BY"))
                                    {
                                        if (drResult["CONSTRAINT_CREATED_BY"].ToString() != "")
                                        {
                                            drResult["CONSTRAINT_CREATED_BY"] = System.DBNull.Value;
                                        }
                                    }
                                    drResult.AcceptChanges();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Gateway errors, CreateTable errors and single-row failures all surface here as
                // one warning box.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                xtlTasks.SelectionChanged += new EventHandler(xtlTasks_SelectionChanged);
                xtlTasks.FocusedNodeChanged += new FocusedNodeChangedEventHandler(xtlTasks_FocusedNodeChanged);
                oNucleusGateWayUtils = null;
                nucleusShowError = null;
                dsInput_Master = null;
                drInput_Main = null;
            }
        }

        /// <summary>
        /// Fills e.Info for cells in the indicator columns of the tree list or the task grid,
        /// turning stored codes into readable text. The pointer is hit-tested, and only data cells
        /// in a known column get a tooltip. Any exception, such as a non-numeric code reaching
        /// Convert.ToInt32, is swallowed, so that cell simply shows no tooltip.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {

            try
            {
                DataRow dr;
                object objCell;
                string sTooltipText = String.Empty;
                if (e.SelectedControl == xtlTasks)
                {
                    TreeList tlView = (TreeList)e.SelectedControl;
                    TreeListHitInfo hit = tlView.CalcHitInfo(e.ControlMousePosition);
                    if (hit.HitInfoType == HitInfoType.Cell)
                    {
                        // The tooltip object combines the node and the column, so the controller
                        // treats each tree cell as a separate tooltip target.
                        object cellInfo = new TreeListCellToolTipInfo(hit.Node,hit.Column,null);
                        if (hit.Column == tlcStatus)
                        {
                            // STATUS codes 0 to 4 map to Unscheduled, Scheduled, Work In Progress,
                            // Issued and Completed; any other value leaves the text empty.
                            if (Convert.ToInt32(hit.Node[tlcStatus].ToString()) == 0)
                            {
                                sTooltipText = "Unscheduled";
                            }
                            else if (Convert.ToInt32(hit.Node[tlcStatus].ToString()) == 1)
                            {
                                sTooltipText = "Scheduled";
                            }
                            else if (Convert.ToInt32(hit.Node[tlcStatus].ToString()) == 2)
                            {
                                sTooltipText = "Work In Progress";
                            }
                            else if (Convert.ToInt32(hit.Node[tlcStatus].ToString()) == 3)
                            {
                                sTooltipText = "Issued";
                            }
                            else if (Convert.ToInt32(hit.Node[tlcStatus].ToString()) == 4)
                            {
                                sTooltipText = "Completed";
                            }
                            e.Info = new ToolTipControlInfo(cellInfo, sTooltipText);
                        }
                        else if (hit.Column == tlcHasDocument)
                        {
                            DataRow[] arr = null;
                            // The document flag is not shown in the tree, so it is looked up in
                            // TASKS with a filter built from the node's TASK_ID; the first match
                            // supplies IS_DOCUMENTTASK, and 0 is used when there is no match.
                            arr = oDsTasks.Tables["TASKS"].Select("TASK_ID=" + hit.Node[tlcTaskID].ToString());
                            int IsDocumentTask = 0;
                            if (arr != null && arr.Length > 0)
                            {
                                int.TryParse(arr[0]["IS_DOCUMENTTASK"].ToString(), out IsDocumentTask);
                            }
                            arr = null;
                            // Only code 5 depends on IS_DOCUMENTTASK; for example code 5 with flag
                            // 0 yields "Non Document Task with Linked Document checked out.",
                            // while codes 0 to 3 always give fixed text.
                            if (Convert.ToInt32(hit.Node[tlcHasDocument].ToString()) == 5 && 
                                IsDocumentTask == 1)
                            {
                                sTooltipText = "Document Task with Linked Document checked out.";
                            }
                            else if (Convert.ToInt32(hit.Node[tlcHasDocument].ToString()) == 5 &&
                                IsDocumentTask == 0)
                            {
                                sTooltipText = "Non Document Task with Linked Document checked out.";
                            }
                            else if (Convert.ToInt32(hit.Node[tlcHasDocument].ToString()) == 1)
                            {
                                sTooltipText = "Document Task with Document";
                            }
                            else if (Convert.ToInt32(hit.Node[tlcHasDocument].ToString()) == 0)
                            {
                                sTooltipText = "Document Task";
                            }
                            else if (Convert.ToInt32(hit.Node[tlcHasDocument].ToString()) == 2)
                            {
                                sTooltipText = "Non Document Task with Document";
                            }
                            else if (Convert.ToInt32(hit.Node[tlcHasDocument].ToString()) == 3)
                            {
                                sTooltipText = "Non Document Task";
                            }
                            e.Info = new ToolTipControlInfo(cellInfo, sTooltipText);
                        }
                        else if (hit.Column == tlcIsDelayed)
                        {
                            // The delay column shows the node's delay reason text, and no tooltip
                            // is set when that text is empty.
                            sTooltipText = hit.Node[tlcDelay_Reason].ToString();
                            if (sTooltipText != string.Empty)
                                e.Info = new ToolTipControlInfo(cellInfo, sTooltipText);
                        }
                        else if (hit.Column == tlcConstraintDelay)
                        {
                            // These indicator columns are compared as strings against "1", so an
                            // empty or null value just yields no tooltip instead of an exception.
                            if (hit.Node[tlcConstraintDelay].ToString() == "1")
                            {
                                sTooltipText = "Constraint date violated";
                                e.Info = new ToolTipControlInfo(cellInfo, sTooltipText);
                            }
                        }
                        else if (hit.Column == tlcIsAllChildTaskDisplayed)
                        {
                            if (hit.Node[tlcIsAllChildTaskDisplayed].ToString() == "1")
                            {
                                sTooltipText = "Some WBS Levels or Tasks are hidden in this hierarchy";
                                e.Info = new ToolTipControlInfo(cellInfo, sTooltipText);
                            }
                        }
                        else if (hit.Column == tlcIsSummary)
                        {
                            if (hit.Node[tlcIsSummary].ToString() == "1")
                            {
                                sTooltipText = "WBS Level";
                                e.Info = new ToolTipControlInfo(cellInfo, sTooltipText);
                            }
                            else if (hit.Node[tlcIsSummary].ToString() == "0")
                            {
                                sTooltipText = "Task";
                                e.Info = new ToolTipControlInfo(cellInfo, sTooltipText);
                            }
                        }
                        else if (hit.Column == tlcScheduleViolated)
                        {
                            if (hit.Node[tlcScheduleViolated].ToString() == "1")
                            {
                                sTooltipText = "Scheduling Error/Warnings";
                                e.Info = new ToolTipControlInfo(cellInfo, sTooltipText);
                            }
                        }
                        else if (hit.Column == tlcMilestone )
                        {
                            if (hit.Node[tlcMilestone].ToString() == "1")
                            {
                                sTooltipText = "Milestone Task";
                                e.Info = new ToolTipControlInfo(cellInfo, sTooltipText);
                            }
                        }
                    }
                }
                else if (e.SelectedControl == grdTasks)
                {
                    ToolTipControlInfo info = null;
                    //Retrieve the Grid View object under the pointer
                    GridView view = grdTasks.GetViewAt(e.ControlMousePosition) as GridView;
                    if (view == null) return;

                    // Get the required hitInfo.
                    DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);

                    if (hitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
                    {
                        if (hitInfo.Column == gcStatus)
                        {
                            objCell = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            // Rows whose STATUS is empty get no tooltip, which also keeps
                            // Convert.ToInt32 from failing on an empty string.
                            if (dr != null && dr["STATUS"].ToString() != string.Empty)
                            {
                                if (Convert.ToInt32(dr["STATUS"].ToString()) == 0)
                                {
                                    sTooltipText = "Unscheduled";
                                }
                                else if (Convert.ToInt32(dr["STATUS"].ToString()) == 1)
                                {
                                    sTooltipText = "Scheduled";
                                }
                                else if (Convert.ToInt32(dr["STATUS"].ToString()) == 2)
                                {
                                    sTooltipText = "Work In Progress";
                                }
                                else if (Convert.ToInt32(dr["STATUS"].ToString()) == 3)
                                {
                                    sTooltipText = "Issued";
                                }
                                else if (Convert.ToInt32(dr["STATUS"].ToString()) == 4)
                                {
                                    sTooltipText = "Completed";
                                }
                                info = new ToolTipControlInfo(objCell, sTooltipText);
                                //Display the tooltip hint that contains detailed cell information 
                                e.Info = info;
                            }
                        }
                        else if (hitInfo.Column == gcHasDoc)
                        {
                            objCell = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            // The document column is also gated on STATUS being non-empty,
                            // although the text is built from DOC_PIN and IS_DOCUMENTTASK.
                            if (dr != null && dr["STATUS"].ToString() != string.Empty)
                            {
                                if (Convert.ToInt32(dr["DOC_PIN"].ToString()) == 5 && 
                                    Convert.ToInt32(dr["IS_DOCUMENTTASK"].ToString()) == 1)
                                {
                                    sTooltipText = " Document Task with Linked Document checked out.";
                                }
                                else if (Convert.ToInt32(dr["DOC_PIN"].ToString()) == 5 && 
                                    Convert.ToInt32(dr["IS_DOCUMENTTASK"].ToString()) == 0)
                                {
                                    sTooltipText = " Non Document Task with Linked Document checked out.";
                                }
                                // This is a separate if chain, not part of the one above; code 5
                                // only matches the first chain and codes 0 to 3 only match this
                                // one. For example, DOC_PIN 5 with IS_DOCUMENTTASK 1 keeps "
                                // Document Task with Linked Document checked out.", including its
                                // leading space.
                                if (Convert.ToInt32(dr["DOC_PIN"].ToString()) == 1)
                                {
                                    sTooltipText = "Document Task with Document";
                                }
                                else if (Convert.ToInt32(dr["DOC_PIN"].ToString()) == 0)
                                {
                                    sTooltipText = "Document Task";
                                }
                                else if (Convert.ToInt32(dr["DOC_PIN"].ToString()) == 2)
                                {
                                    sTooltipText = "Non Document Task with Document";
                                }
                                else if (Convert.ToInt32(dr["DOC_PIN"].ToString()) == 3)
                                {
                                    sTooltipText = "Non Document Task";
                                }
                                info = new ToolTipControlInfo(objCell, sTooltipText);
                                //Display the tooltip hint that contains detailed cell information 
                                e.Info = info;
                            }
                        }
                        else if (hitInfo.Column == gcDelayed)
                        {
                            objCell = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            // The delay reason is shown only for rows with a non-empty STATUS and
                            // a non-empty DELAY_REASON.
                            if (dr != null && dr["STATUS"].ToString() != string.Empty)
                            {
                                sTooltipText = dr["DELAY_REASON"].ToString();
                                if (sTooltipText != string.Empty)
                                {
                                    info = new ToolTipControlInfo(objCell, sTooltipText);
                                    e.Info = info;
                                }
                            }
                        }
                        else if (hitInfo.Column == gcConstraintDelayed)
                        {
                            objCell = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null && dr["IS_CONSTRAINT_DELAYED"].ToString() == "1")
                            {
                                sTooltipText = "Constraint date violated";
                                info = new ToolTipControlInfo(objCell, sTooltipText);
                                e.Info = info;
                            }
                        }
                        else if (hitInfo.Column == gcIsAllChildTaskDisplayed)
                        {
                            objCell = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null && dr["CANT_VIEW_ALL_CHILD"].ToString() == "1")
                            {
                                sTooltipText = "Some WBS Levels or Tasks are hidden in this hierarchy";
                                info = new ToolTipControlInfo(objCell, sTooltipText);
                                e.Info = info;
                            }
                        }
                        else if (hitInfo.Column == gcSummary)
                        {
                            objCell = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null && dr["IS_SUMMARY"].ToString() == "1")
                            {
                                sTooltipText = "WBS Level";
                                info = new ToolTipControlInfo(objCell, sTooltipText);
                                e.Info = info;
                            }
                            else if (dr != null && dr["IS_SUMMARY"].ToString() == "0")
                            {
                                sTooltipText = "Task";
                                info = new ToolTipControlInfo(objCell, sTooltipText);
                                e.Info = info;
                            }
                        }
                        else if (hitInfo.Column == gcScheduleViolates)
                        {
                            objCell = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null && dr["SCHEDULE_VIOLATED"].ToString() == "1")
                            {
                                sTooltipText = "Scheduling Error/Warnings";
                                info = new ToolTipControlInfo(objCell, sTooltipText);
                                e.Info = info;
                            }
                        }
                        else if (hitInfo.Column == gcMilestone)
                        {
                            objCell = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null && dr["IS_MILESTONE"].ToString() == "1")
                            {
                                sTooltipText = "Milestone Task";
                                info = new ToolTipControlInfo(objCell, sTooltipText);
                                e.Info = info;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                
                
            }
        }
        #endregion

        /// <summary>
        /// Records the TASK_ID of each expanded node in lstExpTaskId without duplicates, refits the
        /// status column, and moves focus to the expanded node. Errors are passed to
        /// oTools.ErrorLog, and a failure while logging is ignored.
        /// </summary>
        private void xtlTasks_AfterExpand(object sender, NodeEventArgs e)
        {
            try
            {
                int pResId = 0;
                // TryParse leaves pResId at 0 for a non-integer TASK_ID, and pResId is the value
                // that gets stored.
                int.TryParse(e.Node.GetValue("TASK_ID").ToString(),out pResId);
                tlcStatus.BestFit();
                // The Contains check keeps the list free of repeats; expanding task 40 twice
                // stores 40 only once.
                if (e.Node != null && !lstExpTaskId.Contains(Convert.ToInt32(e.Node.GetValue("TASK_ID").ToString())))
                    lstExpTaskId.Add(pResId);
                xtlTasks.FocusedNode = e.Node;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WBS");
                }
                catch { }
            }
        }

        /// <summary>
        /// Shades tree nodes with a HAS_LINKED_TASK value above 0 with a light gray background and
        /// black text. The focused node is skipped so it keeps the tree's focus appearance. Any
        /// exception leaves the node's default style.
        /// </summary>
        private void xtlTasks_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            try
            {
                if (e.Node == xtlTasks.FocusedNode)
                    return;
                // The Length test stops an empty value from reaching Convert.ToInt32; a value such
                // as 2 is shaded, while 0 or empty is not.
                if (e.Node.GetValue("HAS_LINKED_TASK").ToString().Length > 0 && Convert.ToInt32(e.Node.GetValue("HAS_LINKED_TASK").ToString()) > 0)
                {
                    e.Appearance.BackColor = Color.LightGray;
                    e.Appearance.ForeColor = Color.Black;
                }
            }
            catch
            {
            }
        }
    }
}
