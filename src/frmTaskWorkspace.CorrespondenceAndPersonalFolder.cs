/*
 * Implements the task workspace's correspondence viewing, personal-folder and bulk document
 * copying, and its configurable task context menu. The correspondence and copy actions start from
 * the rows selected in the focused grid view of grdTasks and query the database through oTools.
 * The context menu keeps a snapshot of its items in the shared array objCmnu. Stored rows in
 * MENU_ITEM_DETAILS then decide which of those items cmnuTask shows and in what order. The counter
 * iNoOfTimes ties the configure screen to ConfigureSearchMenu, which takes the snapshot only while
 * that counter equals 1.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using Shared;
using System.Data;
using WBizLogics;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Linq;
using DevExpress.XtraGrid.Repository;
using Utilities;
using DocGen;
using WMsg;

namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : System.Windows.Forms.Form, Shared.ITaskworkspace
    {

        #region Viweing Task related Correspondence Function

       
        /// <summary>
        /// Opens the correspondence linked to the one selected task: views the document directly
        /// when exactly one is linked, and otherwise shows the task details so the user can choose.
        /// Any exception is turned into a message in the local sError and the method returns
        /// without showing it.
        /// </summary>
        private void ViewCorrespondenceDoc()
        {
            string sError = "";
            GridView oGridView = null;
            string sTaskName = string.Empty;
            string[] sCondition = new string[1];
            DataRow dr = null;
            Boolean iIsDocAvail = false;
            int iTaskID = 0;
            int iRoutingID = 0;
            int iRoutingSubID = 0;
            int iRevno = -1;
            int iDoc = -1;
            int iTaskCorrDocType = 0;
            // Filled by ShowTaskDetails: row 0 holds grid column names and row 1 holds the values
            // to write back into the selected task row.
            string[,] sTmpArray = new string[3, 3];
            int iGetGenoKey = -1;
            int iProject = -1;
            DataSet ds = new DataSet();

            try
            {
                oGridView = (GridView)grdTasks.FocusedView;

                DataSet oTaskDataSet = new DataSet();
                Utilities.DocumentTools obj = new Utilities.DocumentTools(ref oTools);
                // Collects the OBJECT_ID of every selected row, including rows inside selected
                // groups, so a group selection can be told apart from a single task.
                obj.GetGridsSelectedObjectsAndGroupedObjects(oGridView, "OBJECT_ID", ref oTaskDataSet, "");
                // Refuses when the first selected handle is a group row that expands to more than
                // one object, because a single task is needed to find its correspondence.
                if (oTaskDataSet != null && oTaskDataSet.Tables.Count > 0 && oTaskDataSet.Tables[0].Rows.Count > 1 && oGridView.IsGroupRow(oGridView.GetSelectedRows()[0]))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Only the task grid view is handled here; any other focused view, such as a
                // detail view, gets the message in the else branch.
                if (oGridView.Name.ToString() == "gridView1")
                {
                    // One task at a time: with two or more selected rows the user is warned and
                    // nothing is opened.
                    if (oGridView.GetSelectedRows().Length > 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_6684"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // The key values are read from the first selected row; Convert.ToInt32 throws
                    // on DBNull, which ends the method through the outer catch.
                    dr = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    iTaskID = Convert.ToInt32(dr["TASK_ID"].ToString());
                    iRoutingID = Convert.ToInt32(dr["ROUTING_ID"]);
                    iRoutingSubID = Convert.ToInt32(dr["ROUTING_SUB_ID"]);
                    iRevno = Convert.ToInt32(dr["TASK_REVNO"]);

                    sTaskName = dr["TASK_NAME"].ToString();
                    iGetGenoKey = Convert.ToInt32(dr["GENO_KEY"]);
                    WBSTools oWBSTools = new WBSTools(ref oTools);

                    // iOrderID is a form field, so the parsed order id stays available to later
                    // calls; a non-numeric value leaves it at 0.
                    int.TryParse(dr["ORDER_ID"].ToString(), out iOrderID);

                    // Lists every document attached to the task through TASK_CORRESPONDENCE and
                    // DOC_CORRESPONDENCE, with its id, number and description.
                    sCondition[0] = " *,SELECT DI.IDOC_ID,DI.DOC_NO,DI.DOC_DESCRIPTION FROM TASK_CORRESPONDENCE TC " +
                             " INNER JOIN DOC_CORRESPONDENCE DC ON TC.CORR_ID=DC.CORR_ID " +
                             " INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DC.IDOC_ID " +
                             " WHERE TASK_ID=  " + iTaskID;

                    // A ds that has no table after this call makes the Rows check below throw,
                    // which is caught by the outer handler.
                    iDoc = oTools.GetData(oTools.Native, sCondition, ref ds, ref sError);

                    //to validate if no correspondance is added for that task
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_6467"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    //If binded with only one correspondance view the document
                    if (ds.Tables[0].Rows.Count == 1)
                    {
                        // Despite the variable name, it holds the IDOC_ID of the only linked
                        // document, which is passed on to the existence check and the viewer.
                        int.TryParse(ds.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iTaskCorrDocType);

                        // This is the Document library's DocumentTools, not the Utilities one used
                        // for the selection above.
                        Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                        try
                        {
                            // Two outcomes are checked separately: a return other than 1 means the
                            // lookup itself failed and sError is shown, while iIsDocAvail false
                            // means the document record is not available.
                            iDoc = oDocumentTools.IsDocumentExists(iTaskCorrDocType, ref iIsDocAvail, ref sError);
                            if (iDoc != 1)
                            {
                                MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            if (iIsDocAvail == false)
                            {
                                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1653"), 708017, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                            // A failed view shows sError only when it carries text, so a cancelled
                            // or silent failure closes without a message box.
                            iDoc = oDocumentTools.View(iTaskCorrDocType, ref sError, -1, -1);
                            if (iDoc != 1)
                            {
                                if (sError.Trim().Length > 0)
                                {
                                    MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                return;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Errors while opening the document are shown to the user and then
                            // logged; a failure of the logger is ignored so it cannot hide the
                            // first message.
                            MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        // iCorr is a form-level flag held at 1 only for the duration of
                        // ShowTaskDetails, then cleared before read status is updated.
                        iCorr = 1;
                        ShowTaskDetails(iTaskID, iRevno, iRoutingID, iRoutingSubID, ref sTmpArray);
                        iCorr = 0;
                        CheckAndUpdateReadStatus();
                        // When ShowTaskDetails has named a column in [0,0], the grid row is
                        // refreshed with the task name and two values from row 1. AcceptChanges
                        // then clears the row's modified state so the change is not treated as a
                        // pending edit.
                        if (sTmpArray[0, 0] != "")
                        {
                            dr[sTmpArray[0, 0]] = sTaskName;
                            dr[sTmpArray[0, 1]] = sTmpArray[1, 1];
                            dr[sTmpArray[0, 2]] = sTmpArray[1, 2];
                            dr.AcceptChanges();
                        }
                    }
                }
                else
                {
                    // Reached when the focused view is not gridView1.
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6684"), 2400009, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex) { sError = ex.Message; }
        }

        #endregion

        #region Events

        private void tsmDefaultView_Click(object sender, EventArgs e)
        {

        }

        private void taskNameToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void tsmAddNew_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the DevExpress column chooser for the task grid; iCanShow records that the
                // chooser was opened.
                gridView1.ColumnsCustomization();
                iCanShow = 1;
            }
            catch { }
        }

        private void grdTasks_Click(object sender, EventArgs e)
        {

        }

        private void tsmSendToPFolder_Click(object sender, System.EventArgs e)
        {
            SendToPersonalFolder();
        }

        /// <summary>
        /// Saves the focused row and selection of gridView1 before a reload (true) and restores
        /// them afterwards (false). Callers must pass true before false, since the restore only
        /// runs when a helper exists.
        /// </summary>
        private void HandleGridFocusedRow(bool bIsBeforeRefresh)
        {
            try
            {
                if (bIsBeforeRefresh == true)
                {
                    // The helper is created lazily, keyed on TASK_ID, so rows are matched by task
                    // id rather than by row position after the reload.
                    if (oGridFocusedRow == null) oGridFocusedRow = new Utilities.GridViewRefreshHelper(gridView1, oTools, "TASK_ID");
                    oGridFocusedRow.SaveViewInfo();
                }
                else if (bIsBeforeRefresh == false)
                {
                    try
                    {
                        // SelectionChanged is detached while the saved selection is reapplied, so
                        // restoring rows does not run the form's selection logic as if the user
                        // had clicked.
                        gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);

                        if (oGridFocusedRow != null) oGridFocusedRow.LoadViewInfo();
                    }
                    catch { }
                    finally
                    {
                        // Runs even if restoring fails: the handler is attached again, and the
                        // helper is dropped so the next save starts from a fresh snapshot.
                        gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
                        oGridFocusedRow = null;
                    }
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "HandleGridFocusedRow", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Sends GridControl selected objects to its owner's Personal Folder 
        /// </summary>
        private void SendToPersonalFolder()
        {
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            Utilities.DocumentTools oDocumentTools = null;

            try
            {
                string sError = string.Empty;
                // Works on whichever view is focused, so the same menu command serves both the
                // task grid and its detail views.
                oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView;
                oDocumentTools = new Utilities.DocumentTools(ref oTools);
                // An exception is raised only when the call fails and returns a message; a failure
                // with an empty sError ends silently. Either way the error stays local to this
                // method.
                if (!oDocumentTools.SendToPersonalFolder(oGridView, 1, "OBJECT_ID", ref sError))
                    if (sError.Length > 0)
                        throw new Exception(sError);
            }
            catch (Exception ex)
            {
                string _sErr = ex.Message;
            }
            finally
            {
                oGridView = null;
                oDocumentTools = null;
            }
        }

        private void linkedRefferedToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Type 2 copies both linked and referred documents, because taskRelatedDocuments
                // filters on LINK_TYPE only for 0 and 1.
                BulkCopyTaskRelatedDocuments(2);
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "linkedRefferedToolStripMenuItem_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        private void linkedDocumentsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Type 0 copies only documents whose LINK_TYPE is 0.
                BulkCopyTaskRelatedDocuments(0);
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "linkedDocumentsToolStripMenuItem_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        private void refferedDocumentsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Type 1 copies only documents whose LINK_TYPE is 1; unlike the other two
                // handlers, errors here are neither shown nor logged.
                BulkCopyTaskRelatedDocuments(1);
            }
            catch { }
        }

        /// <summary>
        /// Method to Find the Documents linked to Task and  Refferred Documents 
        /// </summary>
        private void BulkCopyTaskRelatedDocuments(int iTypeOfDocuemnt)
        {
            // Gathers the OBJECT_ID of every selected task, including tasks under selected group
            // rows, and hands the list with the document type to taskRelatedDocuments. Nothing
            // happens when the selection yields no rows.
            ArrayList arrTaskObjects = null;
            DataSet oDataSet = new DataSet();
            DataSet oReferencedDataSet = new DataSet();
            Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
            try
            {
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView, "OBJECT_ID", ref oDataSet, "");

                if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                {
                    arrTaskObjects = new ArrayList();
                    // Field<Int32> needs the OBJECT_ID column to hold Int32 values; any other type
                    // throws InvalidCastException, which is logged below.
                    arrTaskObjects.AddRange(oDataSet.Tables[0].AsEnumerable().Select(r => r.Field<Int32>("OBJECT_ID")).ToArray());
                    taskRelatedDocuments(iTypeOfDocuemnt, arrTaskObjects);
                }

            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "BulkCopyTaskRelatedDocuments", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                arrTaskObjects = null;
                oDocTool = null;
                oDataSet = null;
            }
        }

        /// <summary>
        ///  Copy the Task Related Documents 
        /// </summary>
        /// <param name="iDocType">Type of Document</param>
        private void taskRelatedDocuments(int iDocType, ArrayList Task_Id)
        {
            // Finds the documents attached to the given tasks and copies them in one bulk call.
            // iDocType 0 or 1 selects that LINK_TYPE, and any other value takes every link type.
            string[] sCondition = new string[1];
            string sTmpErr = string.Empty;
            string sTaskFolderIndex = string.Empty;
            string sID = string.Empty;
            ArrayList arrAllOBJECTIDs = new ArrayList();
            DataSet oTaskDS = new DataSet();
            DataSet oObjMap = new DataSet();
            Document.DocumentTools oDocuemntsBulk = new Document.DocumentTools(ref oTools);
            try
            {
                // Joins the ids into an IN list, for example [12, 40, 7] gives "12,40,7". An empty
                // list would leave sID empty and the SQL invalid, but the caller only calls with
                // at least one id.
                for (int i = 0; i < Task_Id.Count; i++)
                {
                    sID = (sID != null && sID.Length > 0) ? sID + "," + Task_Id[i].ToString() : Task_Id[i].ToString();
                }


                if (iDocType == 0 || iDocType == 1)
                {
                    // OBJECT_TYPE=0 limits the rows to one object kind in WBS_OBJECTS; iDocType is
                    // put in as LINK_TYPE, so 1 yields "LINK_TYPe=1".
                    sCondition[0] = "*,Select OBJECT_ID FROM WBS_OBJECTS WHERE TASK_ID IN (" + sID + " ) AND LINK_TYPe="+ iDocType + " AND OBJECT_TYPE=0";
                }
                else
                {
                    sCondition[0] = "*,Select OBJECT_ID" + " from WBS_OBJECTS WHERE TASK_ID IN (" + sID + " ) AND OBJECT_TYPE=0";
                }

                //Get all Object Ids which are to be copied to active user personal folder
                iRet = oTools.GetData(oTools.Native, sCondition, ref oTaskDS, ref sTmpErr);

                // When no documents match, the user is told and nothing is copied. Reading
                // Tables[0] throws if GetData returned no table, and that case ends in the catch
                // below.
                if (oTaskDS != null && oTaskDS.Tables[0] != null && oTaskDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oTaskDS.Tables[0].Rows)
                    {
                        // OBJECT_ID values are added as returned by the query, so a document
                        // linked to two selected tasks appears twice in the list.
                        arrAllOBJECTIDs.Add(dr["OBJECT_ID"]);
                    }

                    //Method which actually copies Files
                    iRet = oDocuemntsBulk.Copy_Bulk(arrAllOBJECTIDs, ref sTaskFolderIndex, ref oObjMap, ref sTmpErr);
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4005"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "taskRelatedDocuments", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// To Configure Task Context Menu
        ///As per Database details each menu item will be displayed 
        /// o if no details in MENU_ITEM_DETAILS for active user logon and MENU_NAME (Task_Menu) , This sp will check for default details (WRENCH logon and MENU_NAME (Task_Menu))
        ///  o Later active user logon details got saved (Delete and Save)
        ///o After Updation (of serialnumber or Visble Status) of  details . It updates Context Menu.
        /// </summary>
        private void tsmConfigure_Click(object sender, EventArgs e)
        {
            // Prepares the task context menu for the configuration screen: it picks the user's
            // stored layout, else the default layout, else asks for admin rights, and opens
            // frmConfigureDetails. The menu is fully visible again once that screen closes.
            DataSet oDs = new System.Data.DataSet();
            DataTable oDt = new System.Data.DataTable();
            int iTempLastmenu = cmnuTask.Items.Count;
            string sForm = this.Name;
            string[] sCondition = new string[2];
            string[] sCondition1 = new string[2];
            string sError = string.Empty;
            int iRet = -1;


            try
            {
                try
                {
                    oDs = new DataSet();
                    // Two queries run in one GetData call: table 0 holds the current user's items
                    // and table 1 the default login's items. Both are in menu order and leave out
                    // denied items.
                    sCondition[0] = " *, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED " +
                      " FROM MENU_ITEM_DETAILS  MID " +
                      "   INNER JOIN FORM_MENU_MSTR " +
                      "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                      "   WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and " +
                      "   FORM_NAME =  N'" + oTools.CompileSQL(sForm) + "' and " +
                      "   PROJECT =  N'" + oTools.CompileSQL(sProject_WBS) + "' and " +
                      "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'" +
                      "  and   OBJECT =" + 2 + "" +
                      "   AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";
                    sCondition[1] = " *, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED " +
                             " FROM MENU_ITEM_DETAILS  MID " +
                             "   INNER JOIN FORM_MENU_MSTR " +
                             "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                             "   WHERE LOGIN_NAME = 'WRENCH' and " +
                             "   FORM_NAME =  N'" + oTools.CompileSQL(sForm) + "' and " +
                             "   PROJECT =  N'" + oTools.CompileSQL(sProject_WBS) + "' and " +
                             "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'" +
                             "  and   OBJECT =" + 2 + " " +
                             "   AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";

                    //Execute the select query to get the data
                    iRet = oTools.GetData(oTools.Native, sCondition, ref oDs, ref sError);
                    // If the lookup fails, the method stops quietly and no configuration screen
                    // opens.
                    if (iRet != 1)
                    {
                        return;
                    }
                    if (oDs != null && oDs.Tables.Count > 0)
                    {
                        //If active user information is avialable then copy
                        if (oDs.Tables[0].Rows.Count > 0)
                        {
                            // The chosen table is copied into a fresh DataSet so that, from here
                            // on, Tables[0] is always the layout to use, whichever login it came
                            // from.
                            oDt = oDs.Tables[0].Copy();
                            oDs = new System.Data.DataSet();
                            oDs.Tables.Add(oDt);
                        }
                        //If not from frmwork4 (default is Writh Logon Configuration
                        else if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                        {
                            oDt = oDs.Tables[1].Copy();
                            oDs = new System.Data.DataSet();
                            oDs.Tables.Add(oDt);
                        }
                        //If details are not avialble ther after checking admin previlege
                        //crete short context menu and give access with admin users.
                        else
                        {
                            // With neither layout stored, only an administrator may go on to
                            // create one; any other user gets a message and the method ends. For
                            // an administrator, oDs keeps the two empty tables, which sends the
                            // code into the create-new branch below.
                            oDt = null;

                            WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
                            iRet = oSecTools.GetAdminAccess(oTools.LoginName, ref sError);
                            if (iRet != 1)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17171"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                        }
                    }

                    //Add all items to Context Menu Strip to make visible or not visible.
                    if (cmnuTask.Items.Count == 1 || cmnuTask.Items.Count == objCmnu.Length)
                    {
                        for (int n = 0; n < objCmnu.Length; n++)
                        {

                            //Add only Separators as a locator to close to next menu to Add
                            string sLoc = objCmnu[n].ToString();
                            // ToolStripItem.ToString returns the item's Text, or the type name
                            // when Text is empty, so an untitled ToolStripSeparator matches
                            // "Separator". The cast that fails falls back to the other item type.
                            if (sLoc.Contains("Separator"))
                            {
                                try
                                {
                                    cmnuTask.Items.Add((ToolStripSeparator)objCmnu[n]);
                                }
                                catch (Exception)
                                {
                                    cmnuTask.Items.Add((ToolStripMenuItem)objCmnu[n]);
                                }
                            }
                            //Add menus like Openfile,Copy to ...etc
                            else
                            {
                                try
                                {
                                    cmnuTask.Items.Add((ToolStripMenuItem)objCmnu[n]);
                                }
                                catch (Exception)
                                {
                                    cmnuTask.Items.Add((ToolStripSeparator)objCmnu[n]);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }

                //Make the context menu to invisible and then make visible to avoid flicker
                cmnuTask.Visible = false;
                //to remove right click down menus
                for (int i = 6; i < cmnuTask.Items.Count; i++)
                {
                    cmnuTask.Items[i].Visible = false;
                }
                cmnuTask.Visible = true;
                //if configuration details are not found from configuration tables then access and call empty form
                if (!(oDs != null && oDs.Tables.Count >= 0 && oDs.Tables[0].Rows.Count > 0))
                {
                    //Make the context menu to invisible and then make visible to avoid flicker
                    cmnuTask.Visible = false;
                    //to remove right click down menus
                    for (int i = 8; i < cmnuTask.Items.Count; i++)
                    {
                        cmnuTask.Items[i].Visible = false;
                    }
                    cmnuTask.Visible = true;

                    //Delete the Previous Configuration details and Save new Configuration details
                    sCondition[0] = "DELETE " +
                          " FORM_MENU_MSTR" +
                          " WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and " +
                          " MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "' and" +
                          " FORM_NAME =  N'" + oTools.CompileSQL(sForm) + "' and" +
                          " PROJECT =  N'" + oTools.CompileSQL(sProject_WBS) + "' and" +
                          " OBJECT=" + 2;
                    iRet = oTools.ExecuteSQL(oTools.Native, sCondition, ref sCondition1, ref sError);

                    /////*********Get Next Menuid
                    iRet = oTools.GetNextID("NEXT_MENU_ID", "SYS_COUNTERS", ref iMenuID, ref sError);

                    sCondition[0] = "INSERT " +
                             " INTO FORM_MENU_MSTR " +
                             " (MENU_ID,  FORM_NAME, MENU_NAME, PROJECT, LOGIN_NAME,OBJECT) " +
                             " VALUES " +
                             "  ( " + iMenuID + "," +
                             "  N'" + oTools.CompileSQL(sForm) + "' , " +
                             " N'" + oTools.CompileSQL(sMenuName) + "' , " +
                             " N'" + oTools.CompileSQL(sProject_WBS) + "' , " +
                             " N'" + oTools.CompileSQL(oTools.LoginName) + "' , " +
                             " N'" + 2 + "')";
                    // The return codes of the delete, counter and insert calls are stored but not
                    // checked before the configuration screen opens.
                    iRet = oTools.ExecuteSQL(oTools.Native, sCondition, ref sCondition1, ref sError);
                }

                //Fire up configuration form and fill contex menu back
                Utilities.frmConfigureDetails frmConfigure = new Utilities.frmConfigureDetails(ref cmnuTask, ref objCmnu, ref oTools, ref sProject_WBS, ref sMenuName, ref sForm, Shared.Enumerators.ConfigureDetail.Configure);
                frmConfigure.ShowDialog();

                //Once after Configuration is viewed
                iNoOfTimes = iNoOfTimes + 1;
                // Every item is made visible again and the menu is closed, undoing the hiding done
                // before the screen opened.
                for (int n = 0; n < cmnuTask.Items.Count; n++)
                {
                    cmnuTask.Items[n].Visible = true;
                }
                cmnuTask.Hide();
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Rebuilds cmnuTask from the stored layout, taking the user's rows first and the default
        /// login's rows next. Each row's SL_NO is used as an index into objCmnu, so the snapshot
        /// order must match the numbering the layout was saved with.
        /// </summary>
        private void ConfigureSearchMenu()
        {
            DataSet oDs;
            DataTable oDt;
            int iTempLastmenu = cmnuTask.Items.Count;
            string sForm = this.Name;
            string[] sCondition = new string[2];
            string[] sCondition1 = new string[2];
            string sError = string.Empty;
            int iRet = -1;
            int m = -1;
            int iVisible = -1;


            try
            {
                oDs = new DataSet();
                // The snapshot is taken from the live menu only while iNoOfTimes is 1, so later
                // calls keep working from that original item order.
                if (iNoOfTimes == 1)
                    for (int i = 0; i < cmnuTask.Items.Count; i++) { objCmnu[i] = cmnuTask.Items[i];  }
                    
                
                // Same user-first, then WRENCH-default lookup as the configure screen; denied
                // items are left out when the menu is rebuilt below.
                sCondition[0] = " *, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED " +
                         " FROM MENU_ITEM_DETAILS  MID " +
                         "   INNER JOIN FORM_MENU_MSTR " +
                         "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                         "   WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and " +
                         "   FORM_NAME =  N'" + oTools.CompileSQL(sForm) + "' and " +
                         "   PROJECT =  N'" + oTools.CompileSQL(sProject_WBS) + "' and " +
                         "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'" +
                         "  and   OBJECT =" + 2 + "" +
                         "  ORDER BY MENU_ORDER ASC ";
                sCondition[1] = " *, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED " +
                         " FROM MENU_ITEM_DETAILS  MID " +
                         "   INNER JOIN FORM_MENU_MSTR " +
                         "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                         "   WHERE LOGIN_NAME = 'WRENCH' and " +
                         "   FORM_NAME =  N'" + oTools.CompileSQL(sForm) + "' and " +
                         "   PROJECT =  N'" + oTools.CompileSQL(sProject_WBS) + "' and " +
                         "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'" +
                         "  and   OBJECT =" + 2 + " " +
                         "   ORDER BY MENU_ORDER ASC ";
                // Unlike the configure screen, these queries keep denied rows; they are filtered
                // out item by item when the menu is rebuilt.
                iRet = oTools.GetData(oTools.Native, sCondition, ref oDs, ref sError);
                if (iRet != 1)
                {
                    return;
                }
                if (oDs != null && oDs.Tables.Count > 0)
                {
                    // If both the user and default tables are empty, the method returns and the
                    // menu stays as it is.
                    if (oDs.Tables[0].Rows.Count > 0)
                        oDt = oDs.Tables[0].Copy();
                    else if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                        oDt = oDs.Tables[1].Copy();
                    else return;
                    oDs = new System.Data.DataSet();
                    oDs.Tables.Add(oDt);
                }
                // Builds a Details table describing the current menu: one row per item with its
                // name, a 1/0 visible flag and its position as SL_NO.
                if (oDs == null || oDs.Tables[0].Rows.Count <= 0)
                {

                    int n = 1;
                    int m1 = 0;


                    cmnuTask.Visible = false;
                    for (int i = 6; i < cmnuTask.Items.Count; i++)
                    {
                        cmnuTask.Items[i].Visible = false;
                    }
                    cmnuTask.Visible = true;
                    oDs = new DataSet();

                    // oDtDetails is a form field; the three columns are added to it on each pass
                    // through this branch.
                    oDtDetails.Columns.Add("MENU_ITEM_NAME", typeof(string));
                    oDtDetails.Columns.Add("VISIBLE", typeof(int));
                    oDtDetails.Columns.Add("SL_NO", typeof(int));
                    oDtDetails.AcceptChanges();
                    oDs.Tables.Add(oDtDetails);
                    oDs.AcceptChanges();
                    oDs.Tables[0].TableName = "Details";
                    oDs.AcceptChanges();
                    for (int i = 0; i < iTempLastmenu; i++)
                    {


                        sTmp = objCmnu[i].ToString();
                        // The "Configure Menu" item gets no row, but m1 still advances past it, so
                        // positions keep matching objCmnu indexes. For example, [Open, separator,
                        // Configure Menu, Copy] gives Open 0, "Separator 1" 1, Copy 3.
                        if (sTmp != "Configure Menu")
                        {
                            // Ampersands are stripped, so "&Open" is stored as "Open". Separators
                            // are numbered in the order met, giving "Separator 1", "Separator 2"
                            // and so on.
                            sTmp = sTmp.Replace("&", "");
                            if (sTmp.Contains("Separator"))
                            {
                                string sTempSep = n.ToString();
                                string sSep = "Separator ";
                                sTmp = sSep + sTempSep;
                                n = n + 1;
                            }
                            //Keep on bind each invisible row for datatable to save it via SP 
                            oRowDetails = oDs.Tables["Details"].NewRow();
                            oRowDetails["MENU_ITEM_NAME"] = sTmp;
                            if (cmnuTask.Items[i].Visible == true)
                            {
                                oRowDetails["VISIBLE"] = "1";
                            }
                            else { oRowDetails["VISIBLE"] = "0"; }
                            oRowDetails["SL_NO"] = m1;
                            oDs.Tables["Details"].Rows.Add(oRowDetails);
                            oDs.AcceptChanges();

                        }
                        m1 = m1 + 1;
                    }
                }
                else
                {
                    // Records the snapshot position of the "Configure Menu" item; if several
                    // match, the last match wins.
                    for (m = 0; m < objCmnu.Length; m++)
                    {
                        if (objCmnu[m].ToString().Equals("Configure Menu"))
                        {
                            iConfureIndex = m;
                        }
                    }

                    if (oDs.Tables[0].Rows.Count != 0)
                    {

                        int cmnuCount = cmnuTask.Items.Count;
                        // All items are removed from the end backwards, so each removal leaves the
                        // lower indexes unchanged.
                        for (int i = (cmnuCount - 1); i >= 0; i--)
                        {
                            cmnuTask.Items.Remove(cmnuTask.Items[i]);
                        }

                        for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                        {
                            int temp = -1;
                            int cnt = -1;
                            // VISIBLE and SL_NO that do not parse as integers become 0. A row with
                            // VISIBLE 0 is skipped, and an unparsable SL_NO points at the first
                            // snapshot item.
                            int.TryParse(oDs.Tables[0].Rows[i]["VISIBLE"].ToString(), out temp);
                            int.TryParse(oDs.Tables[0].Rows[i]["SL_NO"].ToString(), out cnt);
                            string sDenied = oDs.Tables[0].Rows[i]["IS_DENIED"].ToString().Trim();
                            // IS_DENIED may come back as an integer or a boolean text, so both "1"
                            // and "True" in any case count as denied; null reads as an empty
                            // string and counts as allowed.
                            bool bDenied = sDenied == "1" || sDenied.Equals("True", StringComparison.OrdinalIgnoreCase);

                            //Add all items to Context Menu Strip which are visible and not denied
                            if (temp == 1 && !bDenied)
                            {

                                //Add only Separators as a locator to close to next menu to Add
                                if (oDs.Tables[0].Rows[i]["MENU_ITEM_NAME"].ToString().Contains("Separator"))
                                {
                                    try
                                    {
                                        cmnuTask.Items.Add((ToolStripSeparator)objCmnu[cnt]);
                                    }
                                    catch (Exception)
                                    {
                                        cmnuTask.Items.Add((ToolStripMenuItem)objCmnu[cnt]);
                                    }
                                }
                                //Add menus like Openfile,Copy to ...etc
                                else
                                {
                                    try
                                    {
                                        cmnuTask.Items.Add((ToolStripMenuItem)objCmnu[cnt]);
                                    }
                                    catch (Exception)
                                    {
                                        cmnuTask.Items.Add((ToolStripSeparator)objCmnu[cnt]);
                                    }
                                }
                            }
                        }
                        // The configure entry is always added at the end of the rebuilt menu,
                        // whether or not the layout lists it, so users can always reach the
                        // configuration screen.
                        cmnuTask.Items.Add((ToolStripMenuItem)objCmnu[iConfureIndex]);
                        cmnuTask.Items[iConfureIndex].Visible = true;
                    }
                }
            }
            catch (Exception)
            {

            }

        }

        private void cmnuTask_Click(object sender, EventArgs e)
        {

        }

        private void tsmPreviewOnOff_CheckStateChanged(object sender, EventArgs e)
        {

        }

        private void tsmPreviewOnOff_Click(object sender, EventArgs e)
        {
            // Switches the workspace preview between 0 and 1; any other value is left unchanged
            // but is still applied and saved.
            if (iWSPreview == 1)
            {
                iWSPreview = 0;
            }
            else if (iWSPreview == 0)
            {
                iWSPreview = 1;
            }
            DispalyPreview();
            // The setting is written under TSK_WS_VIEW/WS_PREVIEW in the XML file in the
            // application's startup folder, so the choice is kept between sessions.
            string sFilePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "WrenchConfig.xml");
            string sErr = string.Empty;
            int iRet = Manager.WriteData("TSK_WS_VIEW", "WS_PREVIEW", iWSPreview.ToString(), sFilePath, ref sErr);
        }

        private void gridView1_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            try
            {
                // For a date column grouped on empty values, the group caption is cut back to
                // start at the first "(", so "Due: (3)" shows as "(3)". A caption without "("
                // makes Substring throw, and the catch leaves the caption as it was.
                GridGroupRowInfo info = e.Info as GridGroupRowInfo;
                if (info.EditValue == DBNull.Value && info.Column.ColumnType == typeof(System.DateTime))
                {
                    info.GroupText = info.GroupText.Substring(info.GroupText.IndexOf("("));
                }
            }
            catch { }
        }

        #endregion

        private void tsmOpenCheckoutFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from opening checked-out files are logged under this handler's name and
                // are not shown to the user.
                OpenCheckoutDocuments();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmOpenCheckoutFile_Click", this.Name, "WorkBreakDown");
                }
                catch { }
            }

        }

    }
}
