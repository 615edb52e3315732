/*
 * Handles a set of task grid and tree events on the WBS main form: captions for grouped grid rows,
 * opening correspondences for one selected task, loading extra task columns when a column is
 * dragged into view, bulk attaching related items, completing tasks, starting an Excel export, and
 * collecting the data rows under a group row. The form keeps shared state: oDsTasks holds the
 * loaded tasks, oDsWBSOriginal is a parallel copy, iActiveView picks the tree (0, xtlTasks) or the
 * grid (1, gvTasks), and iAdvancedView 2 means task rows are also split by routing ids. The
 * column-drop handlers put the dropped field name into the sViewColumns field and pass it to
 * CustomizationColumns. That method fetches the columns for the whole WBS and merges them into
 * both datasets, and the handlers then clear the field. Most handlers send errors to
 * oTools.ErrorLog inside an inner try, so a failure while logging is swallowed and never leaves
 * the event.
 */
#region NameSpaces
using System;
using System.Collections;//mandatory
using System.Collections.Generic;//mandatory
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Shared;
using WMsg;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;

#endregion

namespace WorkBreakdown
{
    /// <summary>
    ///  WBS Main Screen. Displays Project Breakdown structure
    /// </summary>
    public partial class frmWBSMain : Form, IWBS
    {
        #region Event Handlers

        /// <summary>
        /// Rewrites the group row caption before the grid draws it. Every failure below, such as a
        /// cast that returns null, a null EditValue or a grid with no group summary, lands in the
        /// catch and is logged, so the row is still drawn.
        /// </summary>
        private void gvTasks_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e) 
        {
            try
            {
                GridGroupRowInfo Drow = e.Info as GridGroupRowInfo;
                // For a DateTime column whose group value is DBNull, the caption is cut to start
                // at its first "(", so a caption like "X (3)" becomes "(3)". If there is no "(",
                // IndexOf returns -1, Substring throws, and the error is logged.
                if (Drow.EditValue == DBNull.Value && Drow.Column.ColumnType == typeof(DateTime))
                {
                    Drow.GroupText = Drow.GroupText.Substring(Drow.GroupText.IndexOf("("));
                }

                // When formatting is enabled, the caption is rebuilt as the raw group value
                // followed by the display text of the first group summary. This replaces any
                // DateTime trim done above.
                if (formattingEnabled==true)
                {

                    GridGroupRowInfo drow_div = e.Info as GridGroupRowInfo;
                    if (drow_div.Column.FieldName == "CONTRIBUTION_TO_PROJECT" || drow_div.Column.FieldName == "CONTRIBUTION_TO_PARENT")
                    {
                        decimal _valueContribTo;
                        _valueContribTo = 0;
                        // If parsing fails, the value stays 0. With ToEven rounding to
                        // iDecimalPercentageValue places, 12.345 at 2 places gives 12.34 and
                        // 12.355 gives 12.36.
                        decimal.TryParse(drow_div.EditValue.ToString(),out _valueContribTo);
                        drow_div.GroupText = String.Format("{0}{1}", Math.Round(_valueContribTo,iDecimalPercentageValue,MidpointRounding.ToEven), gvTasks.GetGroupSummaryDisplayText(e.RowHandle, gvTasks.GroupSummary[0] as GridGroupSummaryItem));
                    }
                    else
                    {
                        drow_div.GroupText = String.Format("{0}{1}", drow_div.EditValue, gvTasks.GetGroupSummaryDisplayText(e.RowHandle, gvTasks.GroupSummary[0] as GridGroupSummaryItem));
                    }
                }

            }
            catch (Exception _Ex)
            {
                // Logging is wrapped so that an error raised by the logger cannot escape a paint
                // event.
                try
                {
                    oTools.ErrorLog(_Ex.ToString(), _Ex.Message, "gvTasks_CustomDrawGroupRow ", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {

            }
        }
        #region "View Correspondences"
        /// <summary>
        /// Function to View Correspondences
        /// </summary>
        private void ViewCorrespondenceDoc()
        {
            // Finds one task from the current view, refuses summary tasks, picks Edit or View
            // mode, and runs ValidateMultipleUpdate and the logged-in check. It then asks
            // WBSTools.ViewCorrespondences for the routing id and the number of correspondences,
            // and opens the task details only when that number is above one. iROUTING_ID starts at
            // -1 so a result below 1 can be told apart, and oDsTaskDetails is passed while still
            // null.
            int iROUTING_ID = -1;
            int iTaskId = 0;
            int iRouting_Id = 0;
            int iSub_route_id = 0;
            int iAllowMultiSelect = 0;
            int iDrawingTask = -1;
            int iCorrespondences = 0;
            int iIsSummary = 0;
            string sErrMsg = string.Empty;
            bool bTaskLoggedin = false;
            int iTaskLevel = 0;
            bool bCheck_CloseStatus = false;
            bool bCheck_ChildTasks = false;
            DataRow dr = null;
            DataSet oDsTaskDetails = null;
            frmTaskDetails.OperationMode _OperationMode = frmTaskDetails.OperationMode.View;
            try
            {
                if (oWbsTool == null) oWbsTool = new WBSTools(ref oTools);
                if (iActiveView == 1)
                {
                    // The emptiness check uses the focused view's selection, but the row is then
                    // read from the first selected row of gvTasks. Only that first row is used.
                    int[] selectedRows = (grdTasks.FocusedView as GridView).GetSelectedRows();
                    if (selectedRows == null || selectedRows.Length==0 )
                        return;
                    dr = gvTasks.GetDataRow(gvTasks.GetSelectedRows()[0]);
                    iTaskId = Convert.ToInt32(dr["TASK_ID"].ToString());
                    
                    // A DBNull IS_SUMMARY turns into an empty string, and Convert.ToInt32 throws
                    // FormatException on it. The outer catch shows that message.
                    if (Convert.ToInt32(dr["IS_SUMMARY"].ToString()) == 1 )
                        iIsSummary = 1;

                    if (iIsSummary == 1)
                    {
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_2377"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // An empty TASK_LEVEL leaves the level at 0.
                    if (dr["TASK_LEVEL"].ToString() != string.Empty)
                        iTaskLevel = Convert.ToInt32(dr["TASK_LEVEL"].ToString());

                    // Edit mode needs a form mode that is neither Default nor Locked and an issue
                    // status tag other than 2. A null Tag converts to 0, so it passes the tag
                    // test.
                    if (eOperationMode != OperationMode.Default && eOperationMode != OperationMode.Locked && Convert.ToInt32(txtIssueStatus.Tag) != 2)
                        _OperationMode = frmTaskDetails.OperationMode.Edit;

                    else
                        _OperationMode = frmTaskDetails.OperationMode.View;
                }
                // If iActiveView is neither 0 nor 1, iTaskId stays 0 and the method goes straight
                // on to validation.
                if (iActiveView == 0)
                {
                    if (xtlTasks.Selection == null || (!(xtlTasks.Selection.Count > 0 )))
                    {
                        return;
                    }

                    // In the tree, a node with children counts as a summary. For a leaf node,
                    // ValidateParentTask may still set iIsSummary through its ref argument.
                    iTaskId = int.Parse(xtlTasks.Selection[0]["TASK_ID"].ToString());
                    if (xtlTasks.Selection[0].HasChildren)
                        iIsSummary = 1;
                    else
                        ValidateParentTask(iTaskId, ref iIsSummary);

                    if (iIsSummary == 1)
                    {
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_2601"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (xtlTasks.Selection[0]["TASK_LEVEL"].ToString() != string.Empty)
                        iTaskLevel = Convert.ToInt32(xtlTasks.Selection[0]["TASK_LEVEL"].ToString());

                    if (eOperationMode != OperationMode.Default && eOperationMode != OperationMode.Locked && Convert.ToInt32(txtIssueStatus.Tag) != 2)
                        _OperationMode = frmTaskDetails.OperationMode.Edit;

                    else
                        _OperationMode = frmTaskDetails.OperationMode.View;
                }

                // Any result other than 1 stops here. A message is shown only when the validator
                // filled sErrMsg.
                if (ValidateMultipleUpdate(ref bTaskLoggedin, ref iAllowMultiSelect, ref iDrawingTask, ref bCheck_CloseStatus, ref bCheck_ChildTasks, ref sErrMsg) != 1)
                {
                    if (sErrMsg.Length > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return;
                }

                if (bTaskLoggedin)
                {
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_2674"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // An exception is raised only when no routing id came back and an error text
                // exists. The catch below shows that text to the user.
                iROUTING_ID = oWbsTool.ViewCorrespondences(iTaskId, oDsTaskDetails, ref iCorrespondences, 0, ref sErrMsg);
                if (iROUTING_ID < 1 && sErrMsg.Trim().Length > 0)
                    throw new Exception(sErrMsg);

                // With zero or one correspondence, nothing is opened here.
                if (iCorrespondences > 1)
                {
                    // In the advanced grid view, each row stands for one routing, so the routing
                    // and sub-routing ids are read from dr. dr is only set in the grid branch, and
                    // iActiveView == 1 is checked here as well.
                    if (iActiveView == 1 && iAdvancedView == 2)
                    {
                        iRouting_Id = Convert.ToInt32(dr["ROUTING_ID"].ToString());
                        iSub_route_id = Convert.ToInt32(dr["ROUTING_SUB_ID"].ToString());
                        // icorres is 1 only while the task details are being shown, and is set
                        // back to 0 once the call returns.
                        icorres = 1;
                        ShowTaskDetails_Properties(0, iTaskId, iRouting_Id, iSub_route_id, iIsSummary, iOrderId, iTaskLevel, 0, _OperationMode);
                        icorres = 0;
                    }
                    else
                    {
                        icorres = 1;
                        ShowTaskDetails_Properties(0, iTaskId, iIsSummary, iOrderId, iTaskLevel, 0, _OperationMode);
                        icorres = 0;
                    }
                }
            }
            catch (Exception _err)
            {
                // An exception with an empty message shows nothing.
                if (_err.Message.ToString().Length > 0)
                    System.Windows.Forms.MessageBox.Show(_err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {

            }
        }
        #endregion
        /// <summary>
        /// ViewCorrespondenceDoc catches its own errors. This catch only sees what escapes that
        /// method, for example a failure while showing a message box.
        /// </summary>
        private void tsmViewCorrespondence_Click(object sender, EventArgs e)
        {
            try
            {
                ViewCorrespondenceDoc();
            }
            catch (Exception _err)
            {
                System.Windows.Forms.MessageBox.Show(_err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Runs when a column drag ends in the grid. A column that ended up grouped (GroupIndex not
        /// -1) or visible has its data fetched if TASKS does not already have it. A drag object
        /// that is not a GridColumn gives null here, and the error is logged.
        /// </summary>
        private void gvTasks_DragObjectDrop(object sender, DevExpress.XtraGrid.Views.Base.DragObjectDropEventArgs e)
        {
            try
            {
                GridColumn column = e.DragObject as GridColumn;

                if (column.GroupIndex != -1 || column.VisibleIndex != -1)
                {
                    DataRow oDr;

                    // The focused row is only used to look at its table's columns, so with no
                    // focused row no companion columns are added.
                    oDr = gvTasks.GetDataRow(gvTasks.FocusedRowHandle);
                    sViewColumns = column.FieldName.ToString();

                    if (oDr != null)
                    {
                        // Description columns also need their code columns. Dropping DOC_ORG_DESC
                        // when DOC_ORGIN_CODE is missing gives "DOC_ORG_DESC,DOC_ORGIN_CODE".
                        // Because that joined string is not a column name, the Contains test below
                        // fails and the fetch runs.
                        if (sViewColumns.Contains("DOC_ORG_DESC") && (!oDr.Table.Columns.Contains("DOC_ORGIN_CODE")))
                            sViewColumns += "," + "DOC_ORGIN_CODE";
                        
                        if (sViewColumns.Contains("ORIGIN_NAME") && (!oDr.Table.Columns.Contains("ORGIN_NAME_CODE")))
                            sViewColumns += "," + "ORGIN_NAME_CODE";
                    }

                    // Nothing is fetched while no tasks are loaded.
                    if (oDsTasks != null && oDsTasks.Tables["TASKS"].Rows.Count > 0)
                    {
                        if (!oDsTasks.Tables["TASKS"].Columns.Contains(sViewColumns))
                        {
                            CustomizationColumns(sViewColumns);
                        }
                    }

                    // The shared field is cleared so the next drop starts with an empty list.
                    sViewColumns = string.Empty;

                    // The filter combo is refilled only when it does not yet list "Current Stage
                    // user".
                    if (!(tscmbColumnFilter.ComboBox.Items.Contains("Current Stage user")))
                    {
                        FillFilterColumns();
                    }
                }
            }
            catch (Exception _err)
            {
                try
                {
                    oTools.ErrorLog(_err.ToString(), _err.Message, "gvTasks_DragObjectDrop" , this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Tree version of the grid handler. It adds no companion code columns and does not touch
        /// the filter combo.
        /// </summary>
        private void xtlTasks_DragObjectDrop(object sender, DevExpress.XtraTreeList.DragObjectDropEventArgs e)
        {
            try
            {
                TreeListColumn oColumn = e.DragObject as TreeListColumn;

                // In the tree, only a column dropped into view (VisibleIndex not -1) triggers a
                // fetch, while the grid fetches when a column is grouped or shown.
                if (oColumn.VisibleIndex != -1)
                {
                    sViewColumns = oColumn.FieldName.ToString();

                    if (oDsTasks != null && oDsTasks.Tables["TASKS"].Rows.Count > 0)
                    {
                        if (!oDsTasks.Tables["TASKS"].Columns.Contains(sViewColumns))
                        {
                            CustomizationColumns(sViewColumns);
                        }
                    }

                    sViewColumns = string.Empty;
                }
            }
            catch (Exception _err)
            {
                try
                {
                    oTools.ErrorLog(_err.ToString(), _err.Message, "gvTasks_DragObjectDrop", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Customization of the Columns.
        /// </summary>
        /// <param name="sViewColumns"> Selected column names from datarow</param>
        public void CustomizationColumns(string sViewColumns)
        {
            // Fetches the requested comma-separated columns for every task of the WBS from the
            // gateway. It trims the result to those columns plus the key columns, sets keys, and
            // merges into oDsTasks and oDsWBSOriginal. The parameter shadows the sViewColumns
            // field, so the edits below do not change the field. Any failure is logged and nothing
            // is merged.
            try
            {
                string sErrorMessage = string.Empty;
                int iResult = -1;
                DataSet oDs = new DataSet();


                // bView tells the gateway whether to return rows per routing, which is the
                // advanced view.
                if (iAdvancedView == 2)
                    bView = true;
                else
                    bView = false;

                // The request uses CUST_WEIGHTAGE in place of CUST_WTFACT. Replace also changes
                // any longer name that contains this text.
                if (sViewColumns.Contains("CUST_WTFACT"))
                {
                    sViewColumns = sViewColumns.Replace("CUST_WTFACT", "CUST_WEIGHTAGE");
                }
                // In the advanced view, the routing ids are always requested. "DOC_ORG_DESC"
                // becomes "DOC_ORG_DESC,ROUTING_ID,ROUTING_SUB_ID". An empty input becomes
                // "ROUTING_ID,ROUTING_SUB_ID", because the second test sees the text the first one
                // added.
                if (bView)
                {
                    if (sViewColumns.Length > 0)
                    {
                      sViewColumns += ",ROUTING_ID";
                    }
                    else
                    {
                        sViewColumns += "ROUTING_ID";
                    }
                    if (sViewColumns.Length > 0)
                    {
                        sViewColumns += ",ROUTING_SUB_ID";
                    }
                    else
                    {
                        sViewColumns += "ROUTING_SUB_ID";
                    }
                }

                if (oNucleus_WBS == null) oNucleus_WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                // A result of 0 or less throws with the gateway's message. The outer catch logs
                // it.
                iResult = oNucleus_WBS.GetWBSDetails(iWBS_ID,sViewColumns.Split(",".ToCharArray()), bView, ref oDs, ref sErrorMessage,null);

                if (iResult <= 0)
                    throw new Exception(sErrorMessage);

                // This is the live collection of the fetched table. The loops below copy it with
                // ToArray first, because removing a column while enumerating the live collection
                // would throw.
                DataColumnCollection columns = oDs.Tables["TASKS"].Columns;

                //Removing the New columns from the "TASKS" if they are not part of the "sViewColumns"
                //START-For Advanced View condition

                if (iAdvancedView == 2)
                {
                    // The keep-list adds the key columns. The routing ids may appear twice, which
                    // does not change Contains. Matching is exact and case-sensitive on
                    // ColumnName.
                    sViewColumns += ",TASK_ID,SLNO,ROUTING_ID,ROUTING_SUB_ID";
                    ArrayList arr = new ArrayList(sViewColumns.Split(new char[] { ',' }));
                    foreach (DataColumn column in columns.Cast<DataColumn>().ToArray())
                    {
                        if (!arr.Contains(column.ToString()))
                        {
                            oDs.Tables["TASKS"].Columns.Remove(column);
                        }
                    }
                }
                else
                {
                    sViewColumns += ",TASK_ID,SLNO";
                    ArrayList arr = new ArrayList(sViewColumns.Split(new char[] { ',' }));
                    foreach (DataColumn column in columns.Cast<DataColumn>().ToArray())
                    {
                        if (!arr.Contains(column.ToString()))
                        {
                            oDs.Tables["TASKS"].Columns.Remove(column);
                        }
                    }
                }

                //END-For Advanced View condition

                if (iAdvancedView == 2)
                {
                    try
                    {
                        // A composite key lets rows that share a TASK_ID but differ by routing
                        // stay separate. If the key cannot be set, for example because of
                        // duplicates, the error is logged and the merge still runs.
                        oDs.Tables["TASKS"].PrimaryKey = new DataColumn[3] { oDs.Tables["TASKS"].Columns["TASK_ID"], oDs.Tables["TASKS"].Columns["ROUTING_ID"], oDs.Tables["TASKS"].Columns["ROUTING_SUB_ID"] };
                        oDs.AcceptChanges();
                    }
                    catch (Exception _eerr)
                    {
                        try
                        {
                            oTools.ErrorLog(_eerr.ToString(), _eerr.Message, "CustomizationColumns(string sViewColumns)", this.Name, "WorkBreakdown");
                        }
                        catch { }
                    }
                }
                else
                {
                    // The TASK_ID key is set outside the inner try, so duplicate task ids reach
                    // the outer catch and nothing is merged. A duplicate SLNO is only logged, and
                    // the merge goes ahead.
                    oDs.Tables["TASKS"].PrimaryKey = new DataColumn[1] { oDs.Tables["TASKS"].Columns["TASK_ID"] };
                    try
                    {
                        //As duplicates are found in sp project -253758
                        oDs.Tables["TASKS"].Columns["SLNO"].Unique = true;
                        oDs.AcceptChanges();
                    }
                    catch (Exception _ex)
                    {
                        try
                        {
                            oTools.ErrorLog(_ex.ToString(), _ex.Message, "CustomizationColumns(string sViewColumns)", this.Name, "WorkBreakdown");
                        }
                        catch { }
                    }


                }

                // Merge adds the new columns to both datasets and fills them into rows it matches
                // by key. Both must be updated so that they keep the same schema.
                oDsTasks.Tables["TASKS"].Merge(oDs.Tables["TASKS"]);
                oDsWBSOriginal.Tables["TASKS"].Merge(oDs.Tables["TASKS"]);

                //For Setting CommaSeperated Numeric 
                if (oDsCustmNumeric != null && oDsCustmNumeric.Tables.Count >0 && oDsCustmNumeric.Tables[0].Rows.Count > 0)
                {
                    foreach (DataColumn column in oDsTasks.Tables["TASKS"].Columns)
                    {
                        if (column.ColumnName.ToString().StartsWith("CHAR_"))
                        {
                            // The filter is built by wrapping the column name in single quotes.
                            DataRow[] drows = oDsCustmNumeric.Tables[0].Select("FIELD_NAME = " + "'" + column.ColumnName + "'");
                            if (drows.Length > 0)
                            {
                                // The repository item is set up and added to the control's
                                // repository again for each matching column.
                                SetRepositoryForCommaSeperated();
                                if (iActiveView == 0)
                                {
                                    if (xtlTasks.Columns[column.ColumnName].ColumnEdit == null)
                                        xtlTasks.Columns[column.ColumnName].ColumnEdit = riseCommaSeperatedNumericValue;

                                    xtlTasks.RepositoryItems.Add(riseCommaSeperatedNumericValue);
                                }
                                else
                                {
                                    if (gvTasks.Columns[column.ColumnName].ColumnEdit == null)
                                        gvTasks.Columns[column.ColumnName].ColumnEdit = riseCommaSeperatedNumericValue;

                                    grdTasks.RepositoryItems.Add(riseCommaSeperatedNumericValue);
                                }
                            }
                        }
                    }
                }

                
            }
            catch (Exception _err)
            {
                try
                {
                    oTools.ErrorLog(_err.ToString(), _err.Message, "CustomizationColumns(string sViewColumns)" , this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                sViewColumns = string.Empty;
            }

        }
        /// <summary>
        /// When a key is typed into a cell editor while several tree nodes are selected, the
        /// selection shrinks back to the focused node and the key is swallowed. The edit therefore
        /// never runs against a multi-selection.
        /// </summary>
        private void xtlTasks_EditorKeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                TreeListNode focusedTreeNode = xtlTasks.FocusedNode;

                if (xtlTasks.Selection.Count > 1)
                {
                    xtlTasks.Selection.Clear();
                    // Clearing the selection can move focus, so the node captured before the clear
                    // is focused again.
                    xtlTasks.FocusedNode = focusedTreeNode;
                    e.Handled = true;
                }
            }
            catch (Exception os)
            {
                try
                {
                    oTools.ErrorLog(os.ToString(), os.Message, "xtlTasks_EditorKeyPress", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        private void bbiBulkAttachDocuments_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            BulkAttachRelatedItem();
        }
        /// <summary>
        /// Function to do BulkAttach
        /// </summary>
        private void BulkAttachRelatedItem()
        {
            // Needs tasks to be loaded. It fetches the full task list for the WBS with the
            // gateway's sFields, drops the summary rows, and passes the leaf tasks, the order id,
            // and the order number and description from HEADER to WBSTools.BulkAddRelatedItem in
            // bulk mode. The local oNucleus_WBS hides the form field of the same name.
            WBSTools oWBS = null;
            string sErrorMessages = string.Empty;
            int iresult = -1;
            string sOrderNo = string.Empty;
            string sOrderDesc = string.Empty;
            Nucleus_GateWay.cWorkBreakdownStructure oNucleus_WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
            try
            {
                // If TASKS is missing from a non-empty dataset, this throws, and the catch shows
                // and logs the error.
                if ((oDsTasks == null || oDsTasks.Tables.Count == 0 || oDsTasks.Tables["TASKS"].Rows.Count == 0))
                {
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_17183"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                DataSet oDsFilters = new DataSet();
                DataSet oDsResult = new DataSet();
                
                if (oNucleus_WBS.GetTaskList(iWBS_ID, oNucleus_WBS.sFields.Split(",".ToCharArray()), false, ref oDsResult, ref oDsFilters, ref sErrorMessages) < 1)
                    throw new Exception(sErrorMessages);

                // Select returns a separate array, so rows can be removed from the table while
                // looping over it.
                DataRow[] drIsSummaryRows = oDsResult.Tables[0].Select("IS_SUMMARY=1");
                if (drIsSummaryRows.Length > 0)
                {
                    for (int iCount = 0; iCount < drIsSummaryRows.Length; iCount++)
                    {
                        oDsResult.Tables[0].Rows.Remove(drIsSummaryRows[iCount]);
                    }
                }

                // Checked again after the filtering. A WBS whose tasks are all summaries shows the
                // same "no tasks" message.
                if ((oDsResult == null || oDsResult.Tables.Count == 0 || oDsResult.Tables[0].Rows.Count == 0))
                {
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_17183"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Reads the first HEADER row, which must exist. Empty values leave the order
                // number and description as string.Empty.
                if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString() != string.Empty)
                    sOrderNo = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();
                if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString() != string.Empty)
                    sOrderDesc = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString();

                // oWBS is still null here, so each call builds a new WBSTools. The bulk flag and
                // the WBS id are set on it before BulkAddRelatedItem is called.
                if (oWBS == null)
                    oWBS = new WBSTools(ref oTools);
                oWBS.iBulkAttach = 1;
                oWBS.iWbsId = iWBS_ID;

                iresult = oWBS.BulkAddRelatedItem(this.MdiParent, oDsResult, iOrderId, sOrderNo, sOrderDesc, ref sErrorMessages);
            }
            catch (Exception _exc)
            {
                // The user sees the message first, and the error is then logged under the label
                // "AddRelatedItem".
                sErrorMessages = _exc.Message.ToString();
                if (sErrorMessages.Length > 0)
                    System.Windows.Forms.MessageBox.Show(sErrorMessages, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(_exc.ToString(), _exc.Message.ToString(), "AddRelatedItem" , this.Name, "Workbreakdown");
                }
                catch { }
            }
            finally
            {

            }

        }
        /// <summary>
        /// Copies the selected tasks from the tree or the grid into a table with the bound view's
        /// schema. It blocks the whole action if any selected task has STATUS 0, checks Manage
        /// security on the WBS, and opens the bulk-attach dialog with the task ids.
        /// </summary>
        private void OldBulkAttach()
        {
            Nucleus_GateWay.cSecurity _oSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus rtn = NucleusEnumerators.ReturnCode_Nucleus.Default;
            string SessionToken = string.Empty;
            NucleusEnumerators.SecurityAccess currentmodeSecurity = NucleusEnumerators.SecurityAccess.Default;
            List<int> _ListTaskId;
            DataTable _dtSelectedTask = null;

            int _iTaskId = -1;
            try
            {
                // A WBS id of 0 means no WBS is open, so the action stops with a message.
                if (iWBS_ID == 0)
                {
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (iActiveView == 0)
                {
                    if (xtlTasks.DataSource != null)
                    {
                        // Clone copies only the schema. Each selected node's row is then imported
                        // using the node's Id as its index into a table rebuilt from the tree's
                        // DataView.
                        _dtSelectedTask = ((DataView)xtlTasks.DataSource).ToTable().Clone();
                        foreach (TreeListNode _trNode in xtlTasks.Selection)
                            _dtSelectedTask.ImportRow(((DataView)_trNode.TreeList.DataSource).ToTable().Rows[_trNode.Id]);

                    }
                }
                else if (iActiveView == 1)
                {
                    if (grdTasks.DataSource != null)
                    {
                        _dtSelectedTask = ((DataView)grdTasks.DataSource).ToTable().Clone();

                        int[] _selRows = (grdTasks.FocusedView as GridView).GetSelectedRows();
                        for (int iCan = 0; iCan < _selRows.Length; iCan++)
                            _dtSelectedTask.ImportRow((grdTasks.FocusedView as GridView).GetDataRow(_selRows[iCan]));
                    }
                }

                if (_dtSelectedTask != null)
                {
                    if (_dtSelectedTask.Rows.Count > 0)
                    {
                        _ListTaskId = new List<int>();
                        int _iGetInincompleted = 0;
                        for (int iCount = 0; iCount < _dtSelectedTask.Rows.Count; iCount++)
                        {
                            // A TASK_ID that does not parse leaves 0, and 0 is added to the list.
                            // A DBNull STATUS makes Convert.ToInt32 throw, and the catch shows
                            // that message.
                            int.TryParse(_dtSelectedTask.Rows[iCount]["TASK_ID"].ToString(), out _iTaskId);
                            if (Convert.ToInt32(_dtSelectedTask.Rows[iCount]["STATUS"].ToString()) == 0)
                            {
                                _iGetInincompleted = 1;
                            }
                            _ListTaskId.Add(_iTaskId);
                        }

                        // A single task in status 0 stops the whole selection.
                        if (_iGetInincompleted == 1)
                            throw new Exception("Some of the tasks selected is in created status. This operation cannot be done for a task in created status.");

                        // Only a Success return with a non-empty SessionToken stops here, and that
                        // text is shown. Other return codes fall through to the dialog.
                        rtn = _oSecurity.CheckSecurity<NucleusEnumerators.WorkbreakdownStructure.Security>(iWBS_ID, NucleusEnumerators.Nucleus_Objects.WorkbreakdownStructure, NucleusEnumerators.WorkbreakdownStructure.Security.Manage, oTools.LoginName, ref currentmodeSecurity, ref SessionToken);

                        if (rtn == NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            if (SessionToken.Length > 0)
                            {
                                System.Windows.Forms.MessageBox.Show(SessionToken, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }

                        // The dialog is modal and gets the collected ids.
                        frmBulkAttachDoc _frmBulk = new WorkBreakdown.frmBulkAttachDoc(ref oTools, _ListTaskId);
                        _frmBulk.ShowDialog();
                    }
                }

            }
            catch (Exception Exc)
            {
                System.Windows.Forms.MessageBox.Show(Exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// bForTaskFinish is true only for the length of this handler. The finally block resets it
        /// even when completion throws.
        /// </summary>
        private void tsmiComplete_Click(object sender, EventArgs e)
        {
            try
            {
                bForTaskFinish = true;
                // iStartWF starts at 1. ValidateStartWF runs only for a WEI task sequence and may
                // change it, and the task is completed only if it is still 1.
                iStartWF = 1;
                if (IsFromWEITaskSequence) ValidateStartWF();
                if (iStartWF == 1)
                {
                    ValidateAndCompleteTask();
                }
                
            }
            catch (Exception workflowException)
            {
                System.Windows.Forms.MessageBox.Show(workflowException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(workflowException.ToString(), workflowException.Message, "", this.Name, "WorkbreakDown");
                }
                catch { }
            }
            finally
            {
                bForTaskFinish = false;
            }
        }
        /// <summary>
        /// Needs an open WBS and at least one row in the first table of oDsTasks. The WBS reference
        /// number is taken from that table's first row and passed to the export template dialog
        /// along with the WBS id.
        /// </summary>
        private void bbiExportExcel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                if (iWBS_ID == 0)
                {
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables[0].Rows.Count > 0)
                {
                    frmExportTemplate oExportTemplate = new WorkBreakdown.frmExportTemplate(ref oTools, 1);
                    oExportTemplate.iWbsId = iWBS_ID;
                    oExportTemplate.sWBSRefno = oDsTasks.Tables[0].Rows[0]["WBS_REF_NO"].ToString();
                    oExportTemplate.ShowDialog();
                }
            }
            catch (Exception _err)
            {
                System.Windows.Forms.MessageBox.Show(_err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(_err.ToString(), _err.Message, "", this.Name, "WorkbreakDown");
                }
                catch{ }
            }

        }
        /// <summary>
        /// Copies the data rows directly under a group row into oDtTaskDet. A handle that is not a
        /// group row does nothing. The loop stops at the first child that is itself a group, so
        /// under two grouping levels a top-level group imports nothing. Rows are read through
        /// gvTasks whatever view is passed in, and every error is swallowed.
        /// </summary>
        public  void getChildRows(GridView view, int groupRowHandle, ref DataTable oDtTaskDet)
        {
            try
            {
                
                if (!view.IsGroupRow(groupRowHandle)) return;
                int childCount = view.GetChildRowCount(groupRowHandle);
                for (int i = 0; i < childCount; i++)
                {
                    int childRowHandle = view.GetChildRowHandle(groupRowHandle, i);
                    if (view.IsGroupRow(childRowHandle))
                    {
                        return;
                    }
                    DataRow _drCurrent = gvTasks.GetDataRow(childRowHandle);
                    // ImportRow copies values into the columns whose names match oDtTaskDet, and
                    // drops the rest.
                    oDtTaskDet.ImportRow(_drCurrent);
                }
            }
            catch (Exception)
            {

            }

        }
        #endregion Event Handlers



    }
}
