/*
 * Builds the runtime column sets for the task tree list or the task grid from custom
 * characteristic definitions and from fixed view-specific fields, and extends the caller's field
 * list and join clause by reference. iActiveView picks the tree branch (lstcl, xtlTasks) or the
 * grid branch (grdlstcl, grdTasks), and iAdvancedView picks which extra fields are added and which
 * menu items are shown. EnableDisableWbsEvents first detaches the selection and focus handlers
 * from both controls and then reattaches them only for the active view. ShowImportTaskFromMaster
 * checks the order type, collects tasks through a modal dialog, submits them as copy-paste input
 * and then redraws the WBS.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading.Tasks;
using Microsoft.Win32;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout.Frames;
using DevExpress.XtraTreeList;
using WSecurity;
using System.Linq;
using Shared;
using UploadDownloadFile;
using Nucleus_GateWay;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes.Operations;
using Utilities;
using DevExpress.XtraTreeList.Menu;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        #region "Custom Character"

        /// <summary>
        /// Procedure to add custom chracter columns at runtime for displaying
        /// </summary>
        /// <param name="sField"></param>
        /// <param name="sQuery"></param>
        private void ReadCustumChar(ref string sField, ref string sQuery)
        {
            string sErrMsg = "";
            int iReturn = -1;
            // Each of the three query strings begins with "*," and is passed whole to
            // oTools.GetData; this method reads only Tables[0] of the resulting data set.
            string[] saFetch = new string[3];
            string sStageFilter = string.Empty;
            // The 1x2 default is replaced only when iAdvancedView is 1 or 2, and the extra-field
            // loops run only when iAdvancedView is greater than zero.
            string[,] saCustomColumns = new string[1, 2];
            int iBandedColCount = 0;
            int iUnBandedColCount = 0;
            // iBandedColCount falls back to the tree's visible count when the grid has no visible
            // columns, and then works as a running counter so that each added grid column gets the
            // next VisibleIndex.
            if (gvTasks.VisibleColumns.Count > 0)
                iBandedColCount = gvTasks.VisibleColumns.Count;
            else
                iBandedColCount = xtlTasks.VisibleColumnCount;

            // If the tree has no visible columns this stays 0, so every added tree column gets
            // VisibleIndex 1.
            if (xtlTasks.VisibleColumnCount > 0)
                iUnBandedColCount = xtlTasks.VisibleColumnCount;
            //for populating custom characters in tree list
            int iCntr = 0;
            DataTable dtCHar = new DataTable();
            try
            {
                // View 1 adds workflow stage details, the linked document numbers and the editable
                // TASK_RESOURCES column; view 2 adds stage, recipient, received date and routing
                // fields along with the same linked document numbers.
                if (iAdvancedView == 1)
                {
                    saCustomColumns = new string[,] { { "WORKFLOW_STAGE_DETAILS", "Workflow Stages" }, 
                                                       { "LINK_DOC_NO", "Actual Linked Document Number" },
                                                       { "LINK_CLIENT_DOC_NO", "Actual Linked Client Document Number" },
                                                       { "LINK_VENDOR_DOC_NO", "Actual Linked Vendor Document Number" },
                                                      { "TASK_RESOURCES", "Resources" } 
                                                     };
                }
                else if (iAdvancedView == 2)
                {
                    saCustomColumns = new string[,] { { "STAGE_NAME", "Workflow Stages" }, 
                                                       { "SENT_TO", "Stage Resources" }, 
                                                       { "SENT_DATE", "Received On" }, 
                                                       { "ROUTING_ID", "Routing ID" }, 
                                                       { "ROUTING_SUB_ID", "Routing Sub ID" }, 
                                                       { "LINK_DOC_NO", "Actual Linked Document Number" }, 
                                                       { "LINK_CLIENT_DOC_NO", "Actual Linked Client Document Number" }, 
                                                       { "LINK_VENDOR_DOC_NO", "Actual Linked Vendor Document Number" } };
                }

                // Returns the name, field name, table id and data type of each characteristic
                // linked to object type 1, and is the only result used to build columns.
                saFetch[0] = "*,SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID,  CCM.TABLE_ID," +
                            "CCM.DATA_TYPE, CCM.LOV_TYPE, CCCM.IS_OBSOLETE FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN " +
                            "dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID LEFT OUTER JOIN " +
                            "dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID INNER JOIN " +
                            "CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 1 " +
                            "WHERE    (COTCL.OBJ_TYPE = 1)";

                saFetch[2] = "*, select  CHAR_ID,LOV_VALUE,CLASS_ID,LOV_ID from  CUSTOM_LOV_MSTR " +
                "WHERE CHAR_ID IN (SELECT DISTINCT CM.CHAR_ID " +
                " FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT JOIN CUSTOM_CLASS_CHAR_MSTR CLC " +
                " ON CL.CLASS_ID=CLC.CLASS_ID LEFT JOIN CUSTOM_CHAR_MSTR CM " +
                " ON CLC.CHAR_ID=CM.CHAR_ID WHERE (CL.OBJ_TYPE=0 OR CL.OBJ_TYPE=1 ) " +
                " AND CM.FIELD_NAME IS NOT NULL )";


                saFetch[1] = "*,SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID,CCM.FIELD_SIZE,CCM.DECIMAL_SIZE,  CCM.TABLE_ID," +
                            "CCM.DATA_TYPE, CCM.LOV_TYPE, CCM.DEFAULT_VALUE, CCCM.IS_OBSOLETE,CCCM.CLASS_ID,COTCL.OBJ_TYPE_ID  FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN " +
                            " dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID LEFT OUTER JOIN " +
                            " dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID " +
                            " INNER JOIN dbo.CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 1 " +
                            "WHERE     (COTCL.OBJ_TYPE = 1)";

                // GetData fills the form-level oDsCustum, and a return value of 1 is treated as
                // success.
                iReturn = oTools.GetData(oTools.Native, saFetch, ref oDsCustum, ref sErrMsg);
                // The distinct projection over four columns removes duplicate rows. For example,
                // one characteristic reached through two classes gives two rows that differ only
                // in CHAR_ID, and these collapse to one row and so to one column.
                dtCHar = new DataView(oDsCustum.Tables[0]).ToTable(true, new string[] { "CHAR_NAME", "FIELD_NAME", "TABLE_ID", "DATA_TYPE" });
                // The failure message is raised as an exception and handled by the catch below,
                // which shows and logs it.
                if (!(iReturn == 1))
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17321"));

                if (iActiveView == 0)
                {
                    // The list is cleared on each call so that columns from an earlier call do not
                    // pile up with the new ones.
                    lstcl.Clear();
                    if (dtCHar.Rows.Count > 0)
                    {
                        // The array is sized to the distinct row count and filled in order through
                        // iCntr, which the grid branch also uses from zero.
                        sCustumFields = new string[dtCHar.Rows.Count];
                        foreach (DataRow oRow in dtCHar.Rows)
                        {
                            // Wrapping both sides in commas matches whole names only. With sField
                            // "TASK_ID,NAME", the field NAME is found as ",NAME," and skipped, but
                            // NAME1 is not matched and is appended together with a trailing comma.
                            if (!("," + sField + ",").Contains("," + oRow["FIELD_NAME"].ToString() + ","))
                                sField = sField + oRow["FIELD_NAME"].ToString() + ",";
                            sCustumFields[iCntr] = oRow["FIELD_NAME"].ToString();
                            // tlcCharColumn is a form field that is reused for each row and set to
                            // null once the column is in lstcl.
                            tlcCharColumn = new TreeListColumn();
                            tlcCharColumn.Caption = oRow["CHAR_NAME"].ToString();
                            tlcCharColumn.FieldName = oRow["FIELD_NAME"].ToString();
                            tlcCharColumn.Name = "tlcChar_1" + oRow["FIELD_NAME"].ToString().Trim();
                            tlcCharColumn.OptionsColumn.AllowEdit = false;
                            tlcCharColumn.Width = 100;
                            // All characteristic columns receive the same VisibleIndex, one past
                            // the tree's visible count, since iUnBandedColCount is not
                            // incremented.
                            tlcCharColumn.VisibleIndex = iUnBandedColCount + 1;

                            lstcl.Add(tlcCharColumn);
                            iCntr = iCntr + 1;
                            tlcCharColumn = null;
                        }
                        // Removes the single trailing comma left by the last append so that sField
                        // stays a plain comma-separated list.
                        if (sField.Substring(sField.Length - 1) == ",")
                        {
                            sField = sField.Substring(0, sField.Length - 1);
                        }
                        // When MAX(TABLE_ID) is 1 or more, one LEFT JOIN on
                        // CUSTOM_TASK_CHAR_DETAILS is added to sQuery. The join carries no alias
                        // or TABLE_ID condition, so further copies would be textually the same.
                        int itableno = Convert.ToInt32(oDsCustum.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());
                        if (itableno >= 1)
                        {
                            // The join starts the clause when sQuery is empty and is otherwise
                            // appended after the joins the caller already supplied.
                            if (sQuery == string.Empty)
                                sQuery = " LEFT JOIN CUSTOM_TASK_CHAR_DETAILS " +
                                         " ON CUSTOM_TASK_CHAR_DETAILS.OBJECT_ID=WD.TASK_ID  " +
                                         " AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_TYPE=1 AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_REV_NO=WD.TASK_REVNO";
                            else
                                sQuery = sQuery + "  LEFT JOIN CUSTOM_TASK_CHAR_DETAILS " +
                                                    " ON CUSTOM_TASK_CHAR_DETAILS.OBJECT_ID=WD.TASK_ID  " +
                                                    " AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_TYPE=1 AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_REV_NO=WD.TASK_REVNO";
                        }
                    }
                    // The fixed view fields are added whether or not any characteristic rows were
                    // found.
                    if (iAdvancedView > 0)
                    {
                        for (int i = 0; i < saCustomColumns.GetLength(0); i++)
                        {
                            // The routing ids are listed in the view 2 set but never become
                            // columns.
                            if (saCustomColumns[i, 0] == "ROUTING_ID" || saCustomColumns[i, 0] == "ROUTING_SUB_ID")
                            {
                                //do not add this in the custom character collection
                            }
                            else
                            {
                                tlcCharColumn = new TreeListColumn();
                                tlcCharColumn.Caption = saCustomColumns[i, 1];
                                tlcCharColumn.FieldName = saCustomColumns[i, 0];
                                tlcCharColumn.Name = "tlcChar_1" + saCustomColumns[i, 0].ToString().Trim();
                                tlcCharColumn.OptionsColumn.AllowEdit = false;
                                tlcCharColumn.Width = 100;
                                // TASK_RESOURCES is the only added tree column that can be edited,
                                // and it uses the rimxTreeResources repository editor.
                                if (saCustomColumns[i, 0] == "TASK_RESOURCES")
                                {
                                    tlcCharColumn.OptionsColumn.AllowEdit = true;
                                    tlcCharColumn.ColumnEdit = rimxTreeResources;
                                }
                                tlcCharColumn.VisibleIndex = iUnBandedColCount + 1;
                                lstcl.Add(tlcCharColumn);
                                tlcCharColumn = null;
                            }
                        }
                    }
                    xtlTasks.Refresh(); //to ensure the newly added columns are refreshed properly
                }
                else if (iActiveView == 1)
                {

                    grdlstcl.Clear();


                    // imeta receives DATA_TYPE only when it parses as an integer.
                    int imeta = -1;
                    if (dtCHar.Rows.Count > 0)
                    {
                        grdlstcl.Clear();
                        sCustumFields = new string[dtCHar.Rows.Count];
                        foreach (DataRow oRow in dtCHar.Rows)
                        {
                            if (!("," + sField + ",").Contains("," + oRow["FIELD_NAME"].ToString() + ","))
                                sField = sField + oRow["FIELD_NAME"].ToString() + ",";
                            sCustumFields[iCntr] = oRow["FIELD_NAME"].ToString();
                            gcCharColumn = new GridColumn();
                            gcCharColumn.Caption = oRow["CHAR_NAME"].ToString();
                            gcCharColumn.FieldName = oRow["FIELD_NAME"].ToString();
                            gcCharColumn.Name = "gcChar_1" + oRow["FIELD_NAME"].ToString().Trim();
                            // Characteristics whose DATA_TYPE is 3 get an equality auto-filter
                            // instead of the grid's default condition.
                            if (int.TryParse(oRow["DATA_TYPE"].ToString(), out imeta) && imeta == 3)
                            {
                                gcCharColumn.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
                            }
                            gcCharColumn.OptionsColumn.AllowEdit = false;
                            gcCharColumn.Width = 100;
                            // The chained assignment increments the counter before it is used. For
                            // example, with 10 visible grid columns the first characteristic
                            // column gets 11 and the second gets 12.
                            gcCharColumn.VisibleIndex = iBandedColCount = iBandedColCount + 1;
                            grdlstcl.Add(gcCharColumn);

                            iCntr = iCntr + 1;
                            gcCharColumn = null;
                        }
                        if (sField.Substring(sField.Length - 1) == ",")
                        {
                            sField = sField.Substring(0, sField.Length - 1);
                        }
                        // This follows the same rule as the tree branch: a MAX(TABLE_ID) of 1 or
                        // more adds one join on the characteristic details table keyed by task id
                        // and revision.
                        int itableno = Convert.ToInt32(oDsCustum.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());
                        if (itableno >= 1)
                        {
                            if (sQuery == string.Empty)
                                sQuery = " LEFT JOIN CUSTOM_TASK_CHAR_DETAILS " +
                                         " ON CUSTOM_TASK_CHAR_DETAILS.OBJECT_ID=WD.TASK_ID  " +
                                         " AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_TYPE=1 AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_REV_NO=WD.TASK_REVNO";
                            else
                                sQuery = sQuery + "  LEFT JOIN CUSTOM_TASK_CHAR_DETAILS" +
                                                    " ON CUSTOM_TASK_CHAR_DETAILS.OBJECT_ID=WD.TASK_ID  " +
                                                    " AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_TYPE=1 AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_REV_NO=WD.TASK_REVNO";
                        }


                    }
                    if (iAdvancedView > 0)
                    {
                        for (int i = 0; i < saCustomColumns.GetLength(0); i++)
                        {
                            if (saCustomColumns[i, 0] == "ROUTING_ID" || saCustomColumns[i, 0] == "ROUTING_SUB_ID")
                            {
                                //do not add this in the custom character collection
                            }
                            else
                            {

                                gcCharColumn = new GridColumn();
                                gcCharColumn.Caption = saCustomColumns[i, 1];
                                gcCharColumn.FieldName = saCustomColumns[i, 0];
                                gcCharColumn.Name = "gcChar_1" + saCustomColumns[i, 0].ToString().Trim();
                                gcCharColumn.OptionsColumn.AllowEdit = false;
                                gcCharColumn.Width = 100;

                                // SENT_DATE is shown as day, month name, year and 12-hour time,
                                // and is filtered by equality.
                                if (saCustomColumns[i, 0] == "SENT_DATE")
                                {
                                    gcCharColumn.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
                                    gcCharColumn.DisplayFormat.FormatType = FormatType.Custom;
                                    gcCharColumn.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
                                }

                                // As in the tree branch, only the resources column is editable,
                                // here through rimxGridResources.
                                if (saCustomColumns[i, 0] == "TASK_RESOURCES")
                                {
                                    gcCharColumn.OptionsColumn.AllowEdit = true;
                                    gcCharColumn.ColumnEdit = rimxGridResources;
                                }

                                gcCharColumn.VisibleIndex = iBandedColCount = iBandedColCount + 1;
                                grdlstcl.Add(gcCharColumn);
                                gcCharColumn = null;
                            }
                        }
                        // Setting -1 hides the comments column, and reassigning it the next
                        // counter value moves it after every added column. For example, if the
                        // counter ends at 18 the comments column becomes 19.
                        gcComments.VisibleIndex = -1;
                        gcComments.VisibleIndex = iBandedColCount = iBandedColCount + 1;

                    }
                    grdTasks.Refresh(); //to ensure the newly added columns are refreshed properly
                }
            }
            catch (Exception exc)
            {
                // Errors are shown as an information box and then logged, and any failure while
                // logging is ignored.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "WBS");
                }
                catch
                { }
            }
            finally
            {
                // Only these locals are released; lstcl, grdlstcl, sCustumFields and oDsCustum
                // keep what was built.
                saFetch = null;
                saCustomColumns = null;
                dtCHar = null;
            }



        }
        #endregion
        #region "Form Events"
      

        #region "Procedures"

        #region "Button Enable Disabling"

        /// <summary>
        /// Procedure to enable disable tsmcopy and tsmpaste menu buttons
        /// </summary>
        private void EnableButtons()
        {
            try
            {
                // The copy and paste cell menu items are shown only when the grid view is active
                // and iAdvancedView is 1; every other combination hides them.
                if ((iActiveView == 1) && (iAdvancedView == 1))
                {
                    tsmCopyCell.Visible = true;
                    tsmPasteCell.Visible = true;
                }
                else
                {
                    tsmCopyCell.Visible = false;
                    tsmPasteCell.Visible = false;
                }
            }
            catch
            {
            }
            finally
            {
            }
        }
        #endregion

        #region "Hide Tasklist Columns"

        /// <summary>
        /// Procedure to disable Visual options for Column
        /// </summary>
        private void DisableTreelistcolumns()
        {
            try
            {
                // A VisibleIndex of -1 hides a column, and the grid columns are also hidden
                // through Visible = false for some of them.
                tlcPartNo.VisibleIndex = -1;
                tlcPartDescr.VisibleIndex = -1;
                gcPartNo.Visible = false;
                gcPartDescr.Visible = false;
                tlcSINo.VisibleIndex = -1;
                tlcPartUOM.VisibleIndex = -1;
                tlcPartQty.VisibleIndex = -1;
                tlcPartGeno.VisibleIndex = -1;
                gcPartUom.VisibleIndex = -1;
                gcPartUom.Visible = false;
                gcQty.VisibleIndex = -1;
                gcQty.Visible = false;
                gcPartGeno.VisibleIndex = -1;


                // Clearing ShowInCustomizationForm keeps users from bringing the hidden columns
                // back through the customization form; gcSlNo gets only this flag and is not
                // hidden here.
                tlcPartNo.OptionsColumn.ShowInCustomizationForm = false;
                tlcPartDescr.OptionsColumn.ShowInCustomizationForm = false;
                tlcSINo.OptionsColumn.ShowInCustomizationForm = false;
                tlcPartUOM.OptionsColumn.ShowInCustomizationForm = false;
                tlcPartQty.OptionsColumn.ShowInCustomizationForm = false;


                gcSlNo.OptionsColumn.ShowInCustomizationForm = false;
                gcPartUom.OptionsColumn.ShowInCustomizationForm = false;
                gcQty.OptionsColumn.ShowInCustomizationForm = false;
                gcPartNo.OptionsColumn.ShowInCustomizationForm = false;
                gcPartDescr.OptionsColumn.ShowInCustomizationForm = false;

                tlcPartGeno.OptionsColumn.ShowInCustomizationForm = false;

                gcPartGeno.OptionsColumn.ShowInCustomizationForm = false;
            }
            catch
            {
            }
            finally
            {
            }
        }


        #endregion

        #region "enable task options"

        [Obsolete("not used")]
        /// <summary>
        /// Procedure to enable the Task options(Part, Resource)
        /// </summary>
        private void EnableTaskOptions()
        {
        }
        #endregion

        #endregion
        #region "Common Functions"

        /// <summary>
        /// Function to check whether the selected tasks are from the same level, currently used only for xtreelist selection event
        /// </summary>
        /// <param name="oDtSelRows"></param>
        /// <returns></returns>
        public static bool IsSelectionFromSameLevel(DataTable oDtSelRows)
        {
            try
            {
                // Zero or one row counts as the same level, and a table without TASK_LEVEL counts
                // as mixed.
                if (oDtSelRows.Rows.Count == 0 || oDtSelRows.Rows.Count == 1)
                    return true;
                if (!oDtSelRows.Columns.Contains("TASK_LEVEL"))
                    return false;
                // Each row's TASK_LEVEL is compared as text with the first row's. For example, the
                // levels 2, 2, 3 return false at the third row. Any exception, such as a null
                // table, also gives false.
                for (int iCtr = 1; iCtr < oDtSelRows.Rows.Count; iCtr++)
                {
                    if (oDtSelRows.Rows[0]["TASK_LEVEL"].ToString() != oDtSelRows.Rows[iCtr]["TASK_LEVEL"].ToString())
                        return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region "Proceures to toggle Events"
        /// <summary>
        /// All six handlers are removed from both controls first, so repeated calls never attach a
        /// handler twice; removing a handler that is not attached has no effect.
        /// </summary>
        private void EnableDisableWbsEvents(bool bEnable, int viTaskId)
        {
            try
            {


                gvTasks.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(this.gvTasks_SelectionChanged);
                gvTasks.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvTasks_FocusedRowChanged);
                gvTasks.FocusedColumnChanged -= new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvTasks_FocusedColumnChanged);

                xtlTasks.SelectionChanged -= new System.EventHandler(this.xtlTasks_SelectionChanged);
                xtlTasks.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlTasks_FocusedNodeChanged);
                xtlTasks.NodeCellStyle -= new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.xtlTasks_NodeCellStyle);

                // When the grid is the active view, the grid handlers are reattached and the tree
                // handlers stay detached, and the reverse holds for the tree. With bEnable false,
                // both controls are left with no handlers.
                if (iActiveView == 1)
                {
                    if (bEnable)
                    {


                        gvTasks.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvTasks_FocusedRowChanged);
                        gvTasks.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvTasks_FocusedColumnChanged);
                        gvTasks.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvTasks_SelectionChanged);
                    }
                }
                else
                {
                    if (bEnable)
                    {

                        xtlTasks.SelectionChanged += new System.EventHandler(this.xtlTasks_SelectionChanged);
                        xtlTasks.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlTasks_FocusedNodeChanged);
                        xtlTasks.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.xtlTasks_NodeCellStyle);
                    }
                }


            }

            catch (Exception ex)
            {
                try
                {
                    // Errors here are only logged and never shown, and a failure while logging is
                    // ignored.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "EnableDisableWbsEvents", this.Name, "WBS");
                }
                catch
                {
                }
            }


            finally
            {
            }
        }
        #endregion
        #endregion

        #region "Import Tasks from master"
        /// <summary>
        /// Procedure to show master tree
        /// </summary>
        private void ShowImportTaskFromMaster()
        {

            int iRet = -1;
            string sErrMsg = "";
            DataSet oDsChkWbs = new DataSet();
            DataSet oDsImportedTasks = new DataSet();
            CSecurity oCSecure = new CSecurity(ref oTools);
            try
            {
                // Selection-change handling is turned off for the whole import and is turned back
                // on in the finally block, including on early returns and errors.
                bEnableSelectionChange = false;

                // The resource-grouped grid view (iAdvancedView 2) rejects imports before any data
                // is fetched.
                if ((iActiveView == 1) && (iAdvancedView == 2))
                {
                    throw new Exception("This WBS is currently in 'Resource Grouped View'. Import operations for new tasks are not allowed in this  view. Please change the current view and try again.");
                }

                Utilities.OrderTools oOrd = new Utilities.OrderTools(ref oTools);
                // The order type details for iOrderId must load successfully and contain at least
                // one row, and a WBS master must exist for that order type, before the dialog
                // opens.
                iRet = oOrd.Get_OrderType_Details(iOrderId, ref oDsChkWbs, ref sErrMsg);
                if (!(iRet == 1))
                    throw new Exception(sErrMsg);
                if (!(oDsChkWbs.Tables.Count > 0 && oDsChkWbs.Tables[0].Rows.Count > 0))
                    throw new Exception(oTools.GetMessage("Matching Project Type Not Found.", 2100193, true));
                if (oWFTools.Has_WbsMasterForTheOrderType(oDsChkWbs) == 0)
                    throw new Exception(oTools.GetMessage("WBS Master not available for matching project type", 2100194, true));

                // The dialog is modal, so its oDsImportedTasks is read only after it closes and
                // before it is disposed. A null or empty result means there is nothing to import,
                // and the method returns.
                frmMasterImport oMasImpM = new frmMasterImport(ref oTools, oDsChkWbs);
                oMasImpM.ShowDialog();
                oDsImportedTasks = oMasImpM.oDsImportedTasks;

                oMasImpM.Dispose();

                if (oDsImportedTasks == null)
                    return;
                if (!(oDsImportedTasks.Tables.Count > 0 && oDsImportedTasks.Tables[0].Rows.Count > 0))
                    return;

                //import the selected tasks

                DataSet oDsInput = new DataSet();
                DataRow oRow = null;
                string sErrorMessage = string.Empty;

                // The WBS service object is created on first use and then reused for later
                // imports.
                if (oNucleus_WBS == null)
                    oNucleus_WBS = new cWorkBreakdownStructure(ref oTools);

                //get cut and paste schema for processing the required taskslist
                if (!(oNucleus_WBS.GetSchemaPastTask(ref oDsInput, ref sErrorMessage) == NucleusEnumerators.ReturnCode_Nucleus.Success))
                {
                    throw new Exception(sErrorMessage);
                }

                NucleusEnumerators.Task.Cut_Copy eTask = NucleusEnumerators.Task.Cut_Copy.Copy;

                // Only the top-most selected tasks are submitted. For example, with task 10 (whose
                // parent is not selected) and task 11 (parent 10), only task 10 gets an INPUT_MAIN
                // row.
                for (int i = 0; i < oDsImportedTasks.Tables[0].Rows.Count; i++)
                {
                    //skip tasks whose parent is also among the imported tasks
                    if (!((oDsImportedTasks.Tables[0].Rows[i]["PARENT_ID"].ToString().Length > 0) && (oDsImportedTasks.Tables[0].Select("TASK_ID = " + oDsImportedTasks.Tables[0].Rows[i]["PARENT_ID"]).Length > 0)))
                    {
                        oRow = oDsInput.Tables["INPUT_MAIN"].NewRow();
                        // PROCESS_ID links each main row to its option rows. It comes from the
                        // loop index, so skipped rows leave gaps such as 1 and 3.
                        oRow["PROCESS_ID"] = i + 1;
                        oRow["TASK_ID"] = oDsImportedTasks.Tables[0].Rows[i]["TASK_ID"]; //task id from master WBS
                        oRow["IS_MASTER"] = 1;
                        oRow["WBS_ID"] = iWBS_ID;//current WBS
                        // Every submitted task gets PARENT_ID -1, together with IS_MASTER 1 and
                        // the current iWBS_ID.
                        oRow["PARENT_ID"] = -1;
                        oRow["CUT_COPY"] = Convert.ToInt32(eTask);
                        oDsInput.Tables["INPUT_MAIN"].Rows.Add(oRow);
                        oDsInput.Tables["INPUT_MAIN"].AcceptChanges();

                        // Each task gets three option rows with codes 0, 7 and 4, which share its
                        // PROCESS_ID.
                        oRow = oDsInput.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                        oRow["PROCESS_ID"] = i + 1;
                        oRow["OPTIONS"] = 0; //new task id 
                        oDsInput.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(oRow);

                        oRow = oDsInput.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                        oRow["PROCESS_ID"] = i + 1;
                        oRow["OPTIONS"] = 7; //copy resources
                        oDsInput.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(oRow);

                        oRow = oDsInput.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                        oRow["PROCESS_ID"] = i + 1;
                        oRow["OPTIONS"] = 4; //calculation header
                        oDsInput.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(oRow);

                        oDsInput.Tables["INPUT_PASTE_OPTIONS"].AcceptChanges();
                    }
                }

                // A result other than Success raises the service's error message; on success,
                // DisplayWBSDetails reloads the display so that the pasted tasks appear.
                if (!(oNucleus_WBS.ProcessPastTask(ref oDsInput, ref sErrorMessage) == NucleusEnumerators.ReturnCode_Nucleus.Success))
                    throw new Exception(sErrorMessage);

                //refresh display
                DisplayWBSDetails();

            }
            catch (Exception ex)
            {
                // Validation failures and service errors alike end here and are shown as a warning
                // box, without logging.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            finally
            {
                bEnableSelectionChange = true;
            }


        }
        #endregion
    }
}
