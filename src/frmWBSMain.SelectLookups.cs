/*
 * Lookup handlers for the focused or selected rows of the gvTasks grid. Each one opens a search
 * from Search.CommomSearch and writes the picked values back into the bound DataRow, the active
 * cell editor and the grid. The origin and approval-request pickers stand alone. The two genealogy
 * pickers first check bEdit_Wbs_Permission and genealogy security, then pass the row to
 * GetDefaultWorkflow. SelectTaskGenealogy also swaps custom-field values, reads task-level
 * defaults and may set the document genealogy before the workflow step. GetDefaultWorkflow queries
 * the level tables for a default workflow team and calls SetClearWorkflow to apply or clear it,
 * prompting only when told to. The pickers mark edited rows with a ROW_STATUS of U, and most
 * errors end in a message box instead of reaching the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Shared;
using Shared.NucleusEnumerators;
using Utilities;
using Search;
using LevelManager;
using CheckList;
using CustomProperties;
using PartMaster;
using EPCBL;
using NumberGenerator;
using WBizLogics;
using DevExpress.XtraBars;
using System.Web.Services.Protocols;
using Document;
using Workflow;
using DocGen;
using System.Net.Mail;
using Utilities.CONSTGCLASSES;





namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS
{
        #region "Private Methods"


        /// <summary>
        /// Fills the origin name of the focused row from a search chosen by its DOC_ORGIN_CODE, so
        /// that code must be set first, as SelectDocOrgin does. Code "0" calls Get_Customer, "1"
        /// calls Get_Vendor, "2" calls Get_OtherUnit and "3" calls Get_Discipline. Each result
        /// table has its own code and name columns, and only its first row is read. Every
        /// exception, including the one thrown here for a missing code, ends in the fixed M_3807
        /// message and not in the exception text.
        /// </summary>
        private void SelectOrginName()
        {
            // Stays -1 when DOC_ORGIN_CODE is none of the four codes, so the result check after
            // the search throws and the user sees the M_3807 message.
            int noReturn = -1;
            string sErrmsg = "";
            System.Data.DataSet dsSourceDataSet = new System.Data.DataSet();
            // Taken before the try. If no data row is focused and this is null, the first index
            // into it inside the try throws and is caught there.
            System.Data.DataRow curRow = gvTasks.GetDataRow(gvTasks.FocusedRowHandle);
            try
            {
                Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref oTools);
                if (curRow["DOC_ORGIN_CODE"] == null || curRow["DOC_ORGIN_CODE"].ToString() == "")
                    throw new System.Exception(oTools.GetMessage("Select document origin type first", 2100330, true));

                if (curRow["DOC_ORGIN_CODE"].ToString() == "0")
                {
                    noReturn = oCommomSearch.Get_Customer(ref dsSourceDataSet, ref sErrmsg);
                }
                else if (curRow["DOC_ORGIN_CODE"].ToString() == "1")
                {
                    noReturn = oCommomSearch.Get_Vendor(ref dsSourceDataSet, ref sErrmsg);
                }
                else if (curRow["DOC_ORGIN_CODE"].ToString() == "2")
                {
                    noReturn = oCommomSearch.Get_OtherUnit(ref dsSourceDataSet, ref sErrmsg);
                }
                else if (curRow["DOC_ORGIN_CODE"].ToString() == "3")
                {
                    noReturn = oCommomSearch.Get_Discipline(ref dsSourceDataSet,0, ref sErrmsg);
                }

                // Every search here reports success as 1, and any other value throws with the text
                // the search placed in sErrmsg.
                if (noReturn != 1) throw new System.Exception(sErrmsg);
                // An empty or missing result table leaves the row unchanged and skips the grid
                // refresh.
                if (dsSourceDataSet != null && dsSourceDataSet.Tables.Count > 0 && dsSourceDataSet.Tables[0].Rows.Count > 0)
                {
                    if (curRow["DOC_ORGIN_CODE"].ToString() == "0")
                    {
                        // ORGIN_NAME_CODE keeps only the code, while ORIGIN_NAME shows code and
                        // name together. For example, CUSTOMER_CODE 10 with NAME North gives 10
                        // and "10(North)".
                        curRow["ORGIN_NAME_CODE"] = dsSourceDataSet.Tables[0].Rows[0]["CUSTOMER_CODE"].ToString();
                        curRow["ORIGIN_NAME"] = dsSourceDataSet.Tables[0].Rows[0]["CUSTOMER_CODE"].ToString() + "(" + dsSourceDataSet.Tables[0].Rows[0]["NAME"].ToString() + ")";
                        // The open cell editor holds its own value, so it gets the same display
                        // text and the cell shows the pick while the editor is still open.
                        if (gvTasks.ActiveEditor != null)        // this code to set the value to the editor 
                            gvTasks.ActiveEditor.EditValue = dsSourceDataSet.Tables[0].Rows[0]["CUSTOMER_CODE"].ToString() + "(" + dsSourceDataSet.Tables[0].Rows[0]["NAME"].ToString() + ")";
                    }
                    else if (curRow["DOC_ORGIN_CODE"].ToString() == "1")
                    {
                        curRow["ORGIN_NAME_CODE"] = dsSourceDataSet.Tables[0].Rows[0]["VENDOR_CODE"].ToString();
                        curRow["ORIGIN_NAME"] = dsSourceDataSet.Tables[0].Rows[0]["VENDOR_CODE"].ToString() + "(" + dsSourceDataSet.Tables[0].Rows[0]["VENDOR_NAME"].ToString() + ")";
                        if (gvTasks.ActiveEditor != null)        // this code to set the value to the editor 
                            gvTasks.ActiveEditor.EditValue = dsSourceDataSet.Tables[0].Rows[0]["VENDOR_CODE"].ToString() + "(" + dsSourceDataSet.Tables[0].Rows[0]["VENDOR_NAME"].ToString() + ")";
                    }
                    else if (curRow["DOC_ORGIN_CODE"].ToString() == "2")
                    {
                        curRow["ORGIN_NAME_CODE"] = dsSourceDataSet.Tables[0].Rows[0]["OTHER_UNIT_CODE"].ToString();
                        curRow["ORIGIN_NAME"] = dsSourceDataSet.Tables[0].Rows[0]["OTHER_UNIT_CODE"].ToString() + "(" + dsSourceDataSet.Tables[0].Rows[0]["OTHER_UNIT_NAME"].ToString() + ")";
                        if (gvTasks.ActiveEditor != null)        // this code to set the value to the editor 
                            gvTasks.ActiveEditor.EditValue = dsSourceDataSet.Tables[0].Rows[0]["OTHER_UNIT_CODE"].ToString() + "(" + dsSourceDataSet.Tables[0].Rows[0]["OTHER_UNIT_NAME"].ToString() + ")";
                    }
                    else if (curRow["DOC_ORGIN_CODE"].ToString() == "3")
                    {
                        curRow["ORGIN_NAME_CODE"] = dsSourceDataSet.Tables[0].Rows[0]["DISPLN_CODE"].ToString();
                        curRow["ORIGIN_NAME"] = dsSourceDataSet.Tables[0].Rows[0]["DISPLN_CODE"].ToString() + "(" + dsSourceDataSet.Tables[0].Rows[0]["DISPLN_NAME"].ToString() + ")";
                        if (gvTasks.ActiveEditor != null)        // this code to set the value to the editor 
                            gvTasks.ActiveEditor.EditValue = dsSourceDataSet.Tables[0].Rows[0]["DISPLN_CODE"].ToString() + "(" + dsSourceDataSet.Tables[0].Rows[0]["DISPLN_NAME"].ToString() + ")";
                    }
                    // Unlike the other pickers, this one does not call AcceptChanges, so the row
                    // also keeps the DataRowState change from these writes.
                    curRow["ROW_STATUS"] = "U";
                    grdTasks.RefreshDataSource();
                }
            }
            catch (System.Exception)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3807"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Sets the focused row's origin type from the first row that Get_OriginType returns, with
        /// ID going to DOC_ORGIN_CODE and DESCR to DOC_ORG_DESC. The origin name and its code are
        /// set to DBNull because they were picked for the previous type. SelectOrginName then uses
        /// the new code to choose which search to open.
        /// </summary>
        private void SelectDocOrgin()
        {
            int noReturn = -1;
            string sErrmsg = "";
            System.Data.DataSet dsSourceDataSet = new System.Data.DataSet();

            try
            {
                System.Data.DataRow curRow = gvTasks.GetDataRow(gvTasks.FocusedRowHandle);
                // With no focused data row there is nothing to update, so the method returns
                // without opening a search.
                if (curRow == null) return;
                Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref oTools);
                noReturn = oCommomSearch.Get_OriginType(ref dsSourceDataSet, ref sErrmsg);
                if (noReturn != 1) throw new System.Exception(sErrmsg);
                if (dsSourceDataSet != null && dsSourceDataSet.Tables.Count > 0 && dsSourceDataSet.Tables[0].Rows.Count > 0)
                {
                    curRow["DOC_ORGIN_CODE"] = dsSourceDataSet.Tables[0].Rows[0]["ID"].ToString();
                    curRow["DOC_ORG_DESC"] = dsSourceDataSet.Tables[0].Rows[0]["DESCR"].ToString();

                    curRow["ORIGIN_NAME"] = DBNull.Value;
                    curRow["ORGIN_NAME_CODE"] = DBNull.Value;
                    curRow["ROW_STATUS"] = "U";
                    // AcceptChanges turns the DataRowState back to Unchanged, so the U in
                    // ROW_STATUS is what keeps this row marked as edited.
                    curRow.AcceptChanges();
                    if (gvTasks.ActiveEditor != null)        // this code to set the value to the editor 
                        gvTasks.ActiveEditor.EditValue = dsSourceDataSet.Tables[0].Rows[0]["DESCR"].ToString();
                    grdTasks.RefreshDataSource();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // ++++++++++ To select ApplicationRequest Code ++++++++++
        private void SelectApprReqCode()
        {
            // Copies one approval-request code and description, taken from the first search result
            // row, onto every selected grid row and not only onto the focused one.
            int noReturn = -1;
            string sErrmsg = "";
            System.Data.DataSet dsSourceDataSet = new System.Data.DataSet();
            try
            {
                Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref oTools);
                noReturn = oCommomSearch.Get_ApprovalRequest(ref dsSourceDataSet, ref sErrmsg);
                if (noReturn != 1) throw new System.Exception(sErrmsg);
                if (dsSourceDataSet != null && dsSourceDataSet.Tables.Count > 0 && dsSourceDataSet.Tables[0].Rows.Count > 0)
                {
                    // GetSelectedRows is called again on each pass. With rows 2 and 5 selected,
                    // the loop runs twice and writes the same pair into both rows.
                    for (int i = 0; i < gvTasks.GetSelectedRows().Length; i++)
                    {
                        System.Data.DataRow curRow = gvTasks.GetDataRow(gvTasks.GetSelectedRows()[i]);
                        curRow["APR_REQ_DESC"] = dsSourceDataSet.Tables[0].Rows[0]["APR_REQ_DESC"].ToString();
                        curRow["APR_REQ_CODE"] = dsSourceDataSet.Tables[0].Rows[0]["APR_REQ_CODE"].ToString();
                        curRow["ROW_STATUS"] = "U";
                        curRow.AcceptChanges();
                        // The editor belongs to the focused cell, so every pass writes the same
                        // description into it.
                        if (gvTasks.ActiveEditor != null)        // this code to set the value to the editor 
                            gvTasks.ActiveEditor.EditValue = dsSourceDataSet.Tables[0].Rows[0]["APR_REQ_DESC"].ToString();
                    }

                    

                    // One refresh after the loop covers all of the updated rows.
                    grdTasks.RefreshDataSource();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        ////++++ select DocumentGenealogy  SelectDocGenealogy and SelectTaskGenealogy
        private void SelectDocGenealogy(System.Data.DataRow oRow)
        {
            // Sets the document genealogy of the given row from a Document genealogy search, then
            // lets GetDefaultWorkflow apply the matching workflow with confirmation turned on. The
            // search returns the genealogy key in noReturn and its text path in strReturnString.
            try
            {
                string sErrMsg = "";              
                int noReturn = 0;
                string strReturnString = string.Empty;
                System.Data.DataTable dtDestination = new System.Data.DataTable();
                // Reads the WBS id from the first HEADER row. A missing HEADER table or row throws
                // and ends in the message box before any search opens.
                int WbsID = Convert.ToInt32(oDsTasks.Tables["HEADER"].Rows[0]["WBS_ID"]);
                
                Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref oTools);                
                
                bool blnIsAllowed = false;
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                // Only a return of 1 means a genealogy was picked. Any other result ends the
                // method with no change and no message.
                if (oCommomSearch.Get_Genealogy(Shared.Enumerators.Objects.Document, true,
                    ref noReturn, ref strReturnString, ref dtDestination, ref sErrMsg) == 1)
                {
                    // Without edit permission on the WBS, the pick is dropped silently and no
                    // message is shown.
                    blnIsAllowed = bEdit_Wbs_Permission; // CHEKING PRIVELAGE FOR LOGGED IN USER
                    if (!blnIsAllowed)
                    {
                        return;
                    }
                    else 
                    {
                        // The genealogy key just picked is checked for GENO access by the
                        // logged-in user. A refusal throws with the reason that was placed in
                        // sErrMsg.
                        blnIsAllowed = oSecurity.SM_CheckGenealogySecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.Enumerators.Objects.Document, noReturn, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.GENO, ref sErrMsg);
                        if (!blnIsAllowed) throw new System.Exception(sErrMsg);
                    }
                    if (gvTasks.ActiveEditor != null)        // this code to set the value to the editor 
                        gvTasks.ActiveEditor.EditValue = strReturnString.Substring(0, strReturnString.Length);
                    // The row values are written before GetDefaultWorkflow runs, because it reads
                    // DOC_GENO_KEY and DOC_GENEALOGY_STRING from this row to build its query.
                    oRow["DOC_GENEALOGY_STRING"] = strReturnString.Substring(0, strReturnString.Length);
                    oRow["DOC_GENO_KEY"] = noReturn;
                    GetDefaultWorkflow(true, oRow);
                    // This is set after the workflow step, so a workflow lookup that fails and is
                    // caught inside GetDefaultWorkflow still leaves the row marked as updated.
                    oRow["ROW_STATUS"] = "U";
                    oRow.AcceptChanges();

                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        
        /// <summary>
        /// Sets the task genealogy of the given row, then updates what depends on it: custom-field
        /// values, the document-task flag, the default document genealogy and the workflow. The old
        /// GENO_KEY must be read before the new one is written, because the custom fields of the
        /// old key are reset and those of the new key get their defaults. The task-level defaults
        /// come from one query on the new key, and the user must confirm M_725 before any of them
        /// are applied.
        /// </summary>
        private void SelectTaskGenealogy(System.Data.DataRow oRow)
        {
            string sErrMsg = "";
            string[] strSQL = new string[2];
            System.Data.DataSet dsGET_SELECT_ITEMS_TASK = null;
            bool blnHasWf = false;
            string strWFGenoString = string.Empty;
            int noReturn = -1;
            int selectedTaskID = 0;
            int selectedTaskRevNo = 0;
            int GenoKey = -1;

            System.Data.DataRow[] drSelectColumns;


            LevelManager.LevelTools oLevelTools = new LevelManager.LevelTools(ref oTools);
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            bool blnIsAllowed = false;
            try
            {
                int oRowGenoKey = 0;
                System.Data.DataTable dtDestination = new System.Data.DataTable();
                bool blnShWithFolders = false;
                string sAppRoot = string.Empty;

                // These are direct casts, so TASK_ID and TASK_REVNO must hold boxed ints. DBNull
                // or any other type throws an InvalidCastException, which is caught below.
                selectedTaskID = (int)oRow["TASK_ID"];
                selectedTaskRevNo = (int)oRow["TASK_REVNO"];
                // Captured before the row changes. int.Parse throws on an empty GENO_KEY, so a row
                // without a genealogy stops here with a message and no search opens.
                int drWfGenoKey = int.Parse(oRow["GENO_KEY"].ToString());

                Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref oTools);
                // A result of 1 means a genealogy was picked, and oRowGenoKey and sAppRoot then
                // hold the new key and its text path. Any other result skips straight to the
                // ROW_STATUS update at the end.
                if (oCommomSearch.Get_Genealogy(Shared.Enumerators.Objects.Task, blnShWithFolders, ref oRowGenoKey, ref sAppRoot, ref dtDestination, ref sErrMsg) == 1)
                {
                    // noValidate is set to 1 as soon as a genealogy is picked, before any
                    // permission check runs.
                    noValidate = 1;
                    blnIsAllowed = bEdit_Wbs_Permission; // CHEKING PRIVELAGE FOR LOGGED IN USER
                    if (!blnIsAllowed)
                    {
                        return;
                    }
                    else
                    {
                        blnIsAllowed = oSecurity.SM_CheckGenealogySecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.Enumerators.Objects.Task, oRowGenoKey, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.GENO, ref sErrMsg);
                        if (!blnIsAllowed) throw new System.Exception(sErrMsg);
                        // GenoKey is the row's current key, which is still the old one at this
                        // point. TryParse leaves 0 when the text does not parse, and only a
                        // positive key adds the WRITE check on the task id.
                        int.TryParse(oRow["GENO_KEY"].ToString(), out GenoKey);
                        if (GenoKey > 0)
                        {
                            blnIsAllowed = oSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.Enumerators.Objects.Task, int.Parse(oRow["TASK_ID"].ToString()), oTools.LoginName, WSecurity.CSecurity.SecurityAccess.WRITE, ref sErrMsg);
                            if (!blnIsAllowed) throw new System.Exception(sErrMsg);
                        }
                    }

                    if (gvTasks.ActiveEditor != null)        // this code to set the value to the editor 
                        gvTasks.ActiveEditor.EditValue = sAppRoot.Substring(0, sAppRoot.Length);
                    // The row is updated before the confirmation below, so if the user answers No,
                    // the new genealogy and the custom-field changes still stay.
                    oRow["GENEALOGY_STRING"] = sAppRoot.Substring(0, sAppRoot.Length);
                    oRow["GENO_KEY"] = oRowGenoKey;
                    int iTaskDataType = 0;
                    // The custom-field swap runs only when the key actually changes. Picking the
                    // same genealogy again keeps every field value.
                    if (drWfGenoKey != oRowGenoKey)
                    {
                        // Table 1 of oDsCustum holds field rows with OBJ_TYPE_ID, FIELD_NAME,
                        // DATA_TYPE and DEFAULT_VALUE. For an old key of 5 and a new key of 8, the
                        // fields of key 5 are reset first and the fields of key 8 get their
                        // defaults next.
                        drSelectColumns = oDsCustum.Tables[1].Select("OBJ_TYPE_ID=" + drWfGenoKey);
                        if (drSelectColumns != null && drSelectColumns.Length > 0)
                        {
                            foreach (System.Data.DataRow drTemp in drSelectColumns)
                            {
                                // Each field has its own try, so a FIELD_NAME that is not a column
                                // of the row, or a value that does not fit it, skips only that
                                // field.
                                try
                                {
                                    int.TryParse(drTemp["DATA_TYPE"].ToString(), out iTaskDataType);
                                    // Only fields with a DATA_TYPE of 1 are reset, to the text
                                    // "Not Applicable". Fields of other types keep their old
                                    // value.
                                    if (iTaskDataType == 1)
                                        oRow[drTemp["FIELD_NAME"].ToString()] = "Not Applicable";
                                }
                                catch { }
                            }
                            drSelectColumns = null;
                        }
                        drSelectColumns = oDsCustum.Tables[1].Select("OBJ_TYPE_ID=" + oRowGenoKey);
                        if (drSelectColumns != null && drSelectColumns.Length > 0)
                        {
                            foreach (System.Data.DataRow drTemp in drSelectColumns)
                            {
                                try
                                {
                                    // A field with a default overwrites whatever the row held,
                                    // including a value just set to "Not Applicable" when both
                                    // keys use the same field name.
                                    if (drTemp["DEFAULT_VALUE"] != null && drTemp["DEFAULT_VALUE"] != "")
                                        oRow[drTemp["FIELD_NAME"].ToString()] = drTemp["DEFAULT_VALUE"];
                                }
                                catch { }
                            }
                            drSelectColumns = null;
                        }
                    }
                    
                    //++ Check for workflow and documents at task level
                    strSQL = new string[2];
                    // The first query reads the task-level defaults for the new key: the default
                    // document genealogy, the document-task flag and the workflow team. The second
                    // counts the objects with link type 0 already linked to this task and
                    // revision.
                    strSQL[0] = "*, SELECT DEF_DOC_GENO_KEY,IS_DOCUMENT_TASK,WORK_FLOW_TEAM_ID,WF_TEAM_NAME " +
                            " FROM DP_LEVEL_TASK DT LEFT JOIN WF_TEAM_MST TM ON DT.WORK_FLOW_TEAM_ID=TM.WF_TEAM_ID " +
                            " WHERE GENO_KEY = " + oRowGenoKey;
                    strSQL[1] = "*,SELECT COUNT(*)AS 'ROWCOUNT' FROM WBS_OBJECTS WHERE LINK_TYPE=0 AND TASK_REV_NO="+ selectedTaskRevNo + " AND TASK_ID="+ selectedTaskID;
                    // Do not update wf automatically, ask for confirmation

                    noReturn = oTools.GetData(oTools.Native, strSQL, ref dsGET_SELECT_ITEMS_TASK, ref sErrMsg);
                    // The code below reads the first query's row from table 0 and the object count
                    // from table 1.
                    if (noReturn != 1) throw new System.Exception(sErrMsg);

                    // When there is no DP_LEVEL_TASK row for the new key, no question is asked and
                    // only the final ROW_STATUS update runs.
                    if (dsGET_SELECT_ITEMS_TASK != null && dsGET_SELECT_ITEMS_TASK.Tables.Count > 0 && dsGET_SELECT_ITEMS_TASK.Tables[0].Rows.Count > 0)
                    {
                        // On No, none of the defaults are applied and the method goes on to mark
                        // the row as updated.
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_725"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // If the task already has linked objects, the exception stops the
                            // document and workflow changes below. The classification written
                            // above stays, so the row is marked as updated first.
                            if (dsGET_SELECT_ITEMS_TASK.Tables[1].Rows.Count > 0)
                            {
                                if (int.Parse(dsGET_SELECT_ITEMS_TASK.Tables[1].Rows[0]["ROWCOUNT"].ToString()) > 0)
                                {
                                    oRow["ROW_STATUS"] = "U";
                                    oRow.AcceptChanges();
                                    throw new System.Exception(WMsg.MsgManager.GetMessage("M_16996"));
                                }
                            }
                                // An empty flag and any value other than 1 both count as not a
                                // document task. Only that case also sets DOC_TASK to No, while a
                                // document task leaves DOC_TASK as it was.
                                if (dsGET_SELECT_ITEMS_TASK.Tables[0].Rows[0]["IS_DOCUMENT_TASK"].ToString() != string.Empty && Convert.ToInt32(dsGET_SELECT_ITEMS_TASK.Tables[0].Rows[0]["IS_DOCUMENT_TASK"].ToString()) == 1)
                                {
                                    oRow["IS_DOCUMENTTASK"] = 1;
                                }
                                else
                                {
                                    oRow["IS_DOCUMENTTASK"] = 0;
                                    oRow["DOC_TASK"] = "No";
                                }
                                // The default document genealogy and the workflow step both run
                                // only while the document genealogy column is editable in the
                                // grid.
                                if (gvTasks.Columns["DOC_GENEALOGY_STRING"].OptionsColumn.AllowEdit)
                                {
                                    // A DEF_DOC_GENO_KEY of "" or "0" means there is no default,
                                    // and DOC_GENO_KEY and its text then keep their current
                                    // values.
                                    if (dsGET_SELECT_ITEMS_TASK.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString() != "" && dsGET_SELECT_ITEMS_TASK.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString() != "0")
                                    {
                                        oRow["DOC_GENO_KEY"] = int.Parse(dsGET_SELECT_ITEMS_TASK.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString());
                                        dtDestination = null;
                                        // If GetSelectedGenealogy returns rows, the text path is
                                        // fetched. If it returns no rows, the text is cleared even
                                        // though DOC_GENO_KEY keeps the new key.
                                        if (oLevelTools.GetSelectedGenealogy(Shared.Enumerators.Objects.Document, int.Parse(oRow["DOC_GENO_KEY"].ToString()), ref dtDestination, ref sErrMsg) == 1)
                                        {
                                            if (dtDestination.Rows.Count > 0)
                                            {
                                                // This reuses noReturn. Its value after this line is
                                                // the result of Get_Genealogy_String.
                                                noReturn = oLevelTools.Get_Genealogy_String(Shared.Enumerators.Objects.Document, int.Parse(oRow["DOC_GENO_KEY"].ToString()), ref sGenealogyString, ref sErrMsg);
                                                // sGenealogyString is a form-level field that
                                                // Get_Genealogy_String fills through ref.
                                                oRow["DOC_GENEALOGY_STRING"] = sGenealogyString.ToString();
                                            }
                                            else
                                            {
                                                oRow["DOC_GENEALOGY_STRING"] = string.Empty;
                                                
                                            }                                            
                                        }
                                    }
                                    #region "Genealogy change after workflow"
                                    //++ Code to update wf only if documents not added to that task

                                    if (selectedTaskID > 0)
                                    {
                                        // blnHasWf starts false and can only turn true when the
                                        // task already has objects, so a task without objects
                                        // always goes on to the workflow step.
                                        if (oWFTools.Task_Has_Objects(selectedTaskID, Shared.Enumerators.WorkBreakdown.SelectedItem.TASK) == 1)
                                        {

                                            WBSPublicTools oPubTools = new WBSPublicTools(ref oTools);
                                            // Workflow on the task's documents is checked first.
                                            // Otherwise DocumentRelatedTaskHaveWF is asked, and
                                            // only a result above 1 re-tests blnHasWf here. For a
                                            // result of 1 or less, blnHasWf keeps whatever that
                                            // call set through ref.
                                            if (oWFTools.Documents_Has_WF(selectedTaskID) == 1)
                                            {
                                                blnHasWf = true;
                                            }
                                            else if ((noReturn = oPubTools.DocumentRelatedTaskHaveWF(Nucleus_Objects.Task, selectedTaskID, ref blnHasWf, ref sErrMsg)) > 1)
                                            {
                                                // noReturn here is the result of DocumentRelatedTaskHaveWF.
                                                // The test looks for a result above 1 that differs
                                                // from this task's ID.
                                                if ((noReturn > 1) && (noReturn != selectedTaskID) && blnHasWf)
                                                {
                                                    // For example, for task 17, a result of 23 with
                                                    // blnHasWf true keeps it true, while a result of 17
                                                    // sets it to false.
                                                    blnHasWf = true;
                                                }
                                                else
                                                    blnHasWf = false;
                                            }
                                        }                               
                                    }


                                    if (!blnHasWf)
                                    {
                                            bool IsAllowedForTaskLvlWFClear = false;
                                            // The two ifs nest: GetDefaultWorkflow runs only when
                                            // IsDocWfAssignedToTask does not return -1 and leaves
                                            // IsAllowedForTaskLvlWFClear false. It is called
                                            // without confirmation, so every team change inside it
                                            // happens without a prompt.
                                            if (IsDocWfAssignedToTask(oRow, ref IsAllowedForTaskLvlWFClear) != -1)
                                            if (!IsAllowedForTaskLvlWFClear)
                                            GetDefaultWorkflow(false, oRow);
                                    }                                    
                                    #endregion                                   
                                }
                                
                        }
                    }
                }
                // An early return for missing permission skips this line. Any other exception than
                // the linked-objects one above also skips it. In those cases the row is not marked
                // as updated.
                oRow["ROW_STATUS"] = "U";
                oRow.AcceptChanges();
            }
            catch (System.Exception ex)
            {
                // Exceptions from the permission checks, from parsing row values and from the
                // linked-objects test all end here and show their own text.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        ////++++ select DocumentGenealogy  SelectDocGenealogy and SelectTaskGenealogy

        ////++++ GetDefaultWorkFlow
        private void GetDefaultWorkflow(bool blnAskConfirmation, System.Data.DataRow oDrow)
        {
            // Finds the default workflow team for the row's document or task genealogy, then
            // applies it, clears the current team, or leaves it, through SetClearWorkflow. With
            // blnAskConfirmation false, every prompt is skipped and sAnswer stays Yes, so the
            // change is made at once. The callers here pass true after a document pick and false
            // after a task pick. For a document task, table 0 holds document-level values and
            // table 1 task-level ones; otherwise only task-level values are read.
            int noReturn = 0;
            int iTeamId = 0;
            bool blnMatched = false;
            string sErrMsg = "";
            string sResult = "";
            // Parsed before the try, so a non-numeric TASK_ID throws to the caller. Both callers
            // here make the call inside their own try.
            int iWBsTaskid = int.Parse(oDrow["TASK_ID"].ToString());
            string[] strSQL = new string[2];
            LevelManager.LevelTools oLevelTools = new LevelManager.LevelTools(ref oTools);
            System.Data.DataSet dsDefaultWorkflow = null;
            System.Data.DataTable dsWorkflowInfo = null;
            Workflow.cWorkFlow owCWorkFlow = new Workflow.cWorkFlow(ref oTools);
            try
            {
                // Only a positive TASK_ID is tested. When HasWorkflow reports 1, the method
                // returns and the current team is kept.
                if (iWBsTaskid > 0 )
                {
                    if (oWFTools.HasWorkflow(iWBsTaskid, true) == 1)
                    {
                        return;
                    }
                    
                }

                bool blnIsAllowedDocWfTskLvelClear=false;
                // Returns when IsSysAreaWfAssignedToTask gives any result other than -1 and sets
                // the flag. A result of -1 means the flag is ignored.
                if (IsSysAreaWfAssignedToTask(oDrow, ref blnIsAllowedDocWfTskLvelClear) != -1 && blnIsAllowedDocWfTskLvelClear) return;
                

                // The wait message and cursor are reset in finally, which also runs for the early
                // returns above and below.
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16969"));
                Cursor.Current = Cursors.WaitCursor;

                // IS_DOCUMENTTASK chooses the query. A document task prefers the document
                // genealogy and falls back to the task genealogy, while other tasks use only the
                // task genealogy.
                if (oDrow["IS_DOCUMENTTASK"].ToString() == "1")
                {
                    if (oDrow["DOC_GENEALOGY_STRING"].ToString() != "")
                    {
                        // A document genealogy text without a key stops the method before any
                        // query runs or any team changes.
                        if (oDrow["DOC_GENO_KEY"] == null || oDrow["DOC_GENO_KEY"].ToString() == "") return;
                        // Table 0 comes from DP_LEVEL_DOC for the document key and includes the
                        // approval request and origin. Table 1 comes from DP_LEVEL_TASK for the
                        // task key, with blank columns in place of those document-only values.
                        strSQL[0] = "*, SELECT LD.WORK_FLOW_TEAM_ID, WT.WF_TEAM_NAME, AR.APR_REQ_CODE, AR.APR_REQ_DESC, " +
                            " DOC_ORIGIN_CODE, OM.ID, OM.DESCR " +
                            " FROM DP_LEVEL_DOC LD LEFT OUTER JOIN WF_TEAM_MST WT ON " +
                            " LD.WORK_FLOW_TEAM_ID = WT.WF_TEAM_ID " +
                            " LEFT JOIN DOC_APR_REQ_CODES_MSTR AR ON AR.APR_REQ_CODE = LD.APR_REQ_CODE " +
                            " LEFT JOIN DOC_ORG_MSTR OM ON OM.ID = LD.DOC_ORIGIN_CODE " +
                            " WHERE LD.GENO_KEY= N'" + oDrow["DOC_GENO_KEY"].ToString().Replace("'", "''") + "' ";
                        if (oDrow["DOC_GENEALOGY_STRING"].ToString() != "")
                        {
                            if (oDrow["DOC_GENO_KEY"] != null && oDrow["DOC_GENO_KEY"].ToString() != "")
                                strSQL[1] = "*,SELECT DT.WORK_FLOW_TEAM_ID, WF_TEAM_NAME,DEF_DOC_GENO_KEY, " +
                                "'' APR_REQ_CODE, '' APR_REQ_DESC, '' DOC_ORIGIN_CODE, '' DESCR " +
                                "FROM DP_LEVEL_TASK DT LEFT JOIN WF_TEAM_MST TM ON DT.WORK_FLOW_TEAM_ID=TM.WF_TEAM_ID " +
                                " WHERE GENO_KEY=" + int.Parse(oDrow["GENO_KEY"].ToString());
                        }
                        noReturn = oTools.GetData(oTools.Native, strSQL, ref dsDefaultWorkflow, ref sErrMsg);
                        if (noReturn <= 0) throw new System.Exception(sErrMsg);
                    }
                    else if (oDrow["GENEALOGY_STRING"].ToString() != "")
                    {
                        if (oDrow["GENO_KEY"] != null && oDrow["GENO_KEY"].ToString() != "")
                        {
                            // With no document genealogy, this task-level query fills table 0
                            // alone, and its blank APR_REQ columns later clear the approval
                            // request on the row.
                            strSQL[0] = "*,SELECT DT.WORK_FLOW_TEAM_ID, WF_TEAM_NAME,DEF_DOC_GENO_KEY, '' APR_REQ_CODE, " +
                                "'' APR_REQ_DESC, '' DOC_ORIGIN_CODE, '' DESCR " +
                                " FROM DP_LEVEL_TASK DT LEFT JOIN " +
                                " WF_TEAM_MST TM ON DT.WORK_FLOW_TEAM_ID=TM.WF_TEAM_ID " +
                                " WHERE " +
                                " GENO_KEY=" + int.Parse(oDrow["GENO_KEY"].ToString());
                            noReturn = oTools.GetData(oTools.Native, strSQL, ref dsDefaultWorkflow, ref sErrMsg);
                            if (noReturn <= 0) throw new System.Exception(sErrMsg);
                        }
                    }
                }
                else
                {
                    if (oDrow["GENEALOGY_STRING"].ToString() != "")
                    {
                        if (oDrow["GENO_KEY"] == null || oDrow["GENO_KEY"].ToString() == "") return;
                        // This query joins to the team table with a plain equality condition, so a
                        // task genealogy without a team returns no row and follows the no-default
                        // path below.
                        strSQL[0] = "*,SELECT DT.WORK_FLOW_TEAM_ID, WF_TEAM_NAME,DEF_DOC_GENO_KEY" +
                            " FROM DP_LEVEL_TASK DT, WF_TEAM_MST TM" +
                            " WHERE DT.WORK_FLOW_TEAM_ID=TM.WF_TEAM_ID  AND GENO_KEY=" + int.Parse(oDrow["GENO_KEY"].ToString());
                        noReturn = oTools.GetData(oTools.Native, strSQL, ref dsDefaultWorkflow, ref sErrMsg);
                        if (noReturn <= 0) throw new System.Exception(sErrMsg);
                    }
                }
                // Yes by default, so whenever no prompt is shown, the change goes ahead.
                DialogResult sAnswer = DialogResult.Yes;
                // No query ran, for example because the genealogy texts are empty, so nothing is
                // changed and the users step is skipped.
                if (dsDefaultWorkflow == null) return;
                // int.Parse needs IS_DOCUMENTTASK to hold a number here. The earlier text test
                // treated any value other than "1" as not a document task.
                if (int.Parse(oDrow["IS_DOCUMENTTASK"].ToString()) == 1)
                {
                    // When there is no document-level team, the code falls back to the task-level
                    // team in table 1 when the second query ran. Without that table, it can only
                    // clear the current team.
                    if (dsDefaultWorkflow.Tables.Count == 0 || dsDefaultWorkflow.Tables[0].Rows.Count == 0 || dsDefaultWorkflow.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString() == "")
                    {
                        if (dsDefaultWorkflow.Tables.Count > 1)
                        {
                            if (dsDefaultWorkflow != null && dsDefaultWorkflow.Tables.Count > 0 && dsDefaultWorkflow.Tables[1].Rows.Count > 0)
                            {
                                // For example, with no document-level team, a task-level team with
                                // id 7 and a name, and a current team on the row, the user is
                                // asked M_773 with the task name and Yes sets team 7. With no
                                // current team, team 7 is set without asking.
                                if (dsDefaultWorkflow.Tables[1].Rows[0]["WF_TEAM_NAME"].ToString().Trim() != "")
                                {
                                    if (oDrow["WF_TEAM_ID"].ToString() != "")
                                    {
                                        if (blnAskConfirmation)
                                            sAnswer = MessageBox.Show(WMsg.MsgManager.GetMessage("M_773") + oDrow["TASK_NAME"].ToString() + " ?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                        if (sAnswer == DialogResult.Yes)
                                        {
                                            SetClearWorkflow(dsDefaultWorkflow.Tables[1].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), dsDefaultWorkflow.Tables[1].Rows[0]["WF_TEAM_NAME"].ToString(), 0, oDrow);
                                        }
                                    }
                                    else
                                    {
                                        SetClearWorkflow(dsDefaultWorkflow.Tables[1].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), dsDefaultWorkflow.Tables[1].Rows[0]["WF_TEAM_NAME"].ToString(), 0, oDrow);
                                    }
                                }
                                else if (oDrow["WF_TEAM_ID"].ToString() != "")
                                {
                                    if (blnAskConfirmation)
                                        sAnswer = MessageBox.Show(WMsg.MsgManager.GetMessage("M_741"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if (sAnswer == DialogResult.Yes)
                                    {
                                        SetClearWorkflow("", "", 0, oDrow);
                                    }
                                }
                            }
                            else if (oDrow["WF_TEAM_ID"].ToString() != "")
                            {
                                if (blnAskConfirmation)
                                    sAnswer = MessageBox.Show(WMsg.MsgManager.GetMessage("M_741"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (sAnswer == DialogResult.Yes)
                                {
                                    SetClearWorkflow("", "", 0, oDrow);
                                }
                            }
                        }
                        else if (oDrow["WF_TEAM_ID"].ToString() != "")
                        {
                            if (blnAskConfirmation)
                                sAnswer = MessageBox.Show(WMsg.MsgManager.GetMessage("M_740") + oDrow["TASK_NAME"].ToString() + " ?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (sAnswer == DialogResult.Yes)
                            {
                                SetClearWorkflow("", "", 0, oDrow);
                            }
                        }
                    }
                    else
                    {
                        // A document-level team with a blank name is ignored, and the row's team
                        // stays as it is.
                        if (dsDefaultWorkflow.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString().Trim() != "")
                        {
                            if (oDrow["WF_TEAM_ID"].ToString() != "")
                            {
                                if (blnAskConfirmation)
                                    sAnswer = MessageBox.Show(WMsg.MsgManager.GetMessage("M_774") + " " + oDrow["TASK_NAME"].ToString() + " ?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (sAnswer == DialogResult.Yes)
                                {
                                    SetClearWorkflow(dsDefaultWorkflow.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), dsDefaultWorkflow.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString(), 0, oDrow);
                                }
                            }
                            else
                            {
                                SetClearWorkflow(dsDefaultWorkflow.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), dsDefaultWorkflow.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString(), 0, oDrow);
                            }
                        }
                    }
                    // The approval request follows table 0: document-level values when that query
                    // ran, or blanks from a task-level table 0 that clear both fields.
                    if (dsDefaultWorkflow.Tables[0].Rows.Count > 0)
                    {
                        oDrow["APR_REQ_DESC"] = dsDefaultWorkflow.Tables[0].Rows[0]["APR_REQ_DESC"].ToString();
                        oDrow["APR_REQ_CODE"] = dsDefaultWorkflow.Tables[0].Rows[0]["APR_REQ_CODE"].ToString();
                    }
                }
                else
                {
                    //Clearing the "APP REQ FIELD NAME" if a task is not document task

                    oDrow[gcApprReqCode.FieldName] = "";
                    // The gcApprReqCode field is cleared in every case, and APR_REQ_CODE as well
                    // when the table has that column.
                    if (oDrow.Table.Columns.Contains("APR_REQ_CODE"))
                        oDrow["APR_REQ_CODE"] = "";

                    // No default team for this task. A current team is cleared without a prompt
                    // when IsNonDocTskWF returns 1 with blnMatched false; any other result,
                    // including a failure, asks M_741 first.
                    if (dsDefaultWorkflow.Tables.Count == 0 || dsDefaultWorkflow.Tables[0].Rows.Count == 0 || dsDefaultWorkflow.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString() == "")
                    {
                        if (oDrow["WF_TEAM_ID"].ToString() != "")
                        {
                            noReturn = owCWorkFlow.IsNonDocTskWF(int.Parse(oDrow["WF_TEAM_ID"].ToString()), ref blnMatched, ref sErrMsg);
                            if (noReturn == 1 && !blnMatched)
                            {
                                SetClearWorkflow("", "", 0
                                    , oDrow);
                            }
                            else
                            {
                                if (blnAskConfirmation)
                                    sAnswer = MessageBox.Show(WMsg.MsgManager.GetMessage("M_741"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (sAnswer == DialogResult.Yes)
                                {
                                    SetClearWorkflow("", "", 0, oDrow);
                                }
                            }
                        }
                    }
                    else
                    {
                        // With a default team present, a current team that returns 1 from
                        // IsNonDocTskWF with blnMatched false is cleared first, without asking.
                        if (oDrow["WF_TEAM_ID"].ToString() != "")
                        {
                            noReturn = owCWorkFlow.IsNonDocTskWF(int.Parse(oDrow["WF_TEAM_ID"].ToString()), ref blnMatched, ref sErrMsg);
                            if (noReturn == 1 && !blnMatched)
                            {
                                SetClearWorkflow("", "", 0, oDrow);
                            }
                        }
                        // The default team id was checked as non-empty above but must also be
                        // numeric. Convert.ToInt32 throws on other text, which ends in the message
                        // box.
                        iTeamId = System.Convert.ToInt32(dsDefaultWorkflow.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString());
                        noReturn = owCWorkFlow.IsNonDocTskWF(iTeamId, ref blnMatched, ref sErrMsg);
                        // A default team that returns 1 with blnMatched false is not applied. The
                        // row's team is only cleared, after M_741, when WF_TEAM_ID holds a value.
                        if (noReturn == 1 && !blnMatched)
                        {
                            if (oDrow["WF_TEAM_ID"].ToString() != "")
                            {
                                if (blnAskConfirmation)
                                    sAnswer = MessageBox.Show(WMsg.MsgManager.GetMessage("M_741"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (sAnswer == DialogResult.Yes)
                                {
                                    SetClearWorkflow("", "", 0, oDrow);
                                }
                            }
                        }
                        else
                        {
                            // A default team that passes and has a name is set: after M_774 when
                            // the row already has a team, and directly when it has none.
                            if (dsDefaultWorkflow.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString().Trim() != "")
                            {
                                if (oDrow["WF_TEAM_ID"].ToString() != "")
                                {
                                    if (blnAskConfirmation)
                                        sAnswer = MessageBox.Show(WMsg.MsgManager.GetMessage("M_774") + oDrow["TASK_NAME"].ToString() + " ?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if (sAnswer == DialogResult.Yes)
                                    {
                                        SetClearWorkflow(dsDefaultWorkflow.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), dsDefaultWorkflow.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString(), 0, oDrow);
                                    }
                                }
                                else
                                {
                                    SetClearWorkflow(dsDefaultWorkflow.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), dsDefaultWorkflow.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString(), 0, oDrow);
                                }
                            }
                        }
                    }
                }

                // Called with the row once the team decision is made. It is skipped by the early
                // returns and by any exception.
                Get_UsersFromWorkflow(oDrow);

            }
            catch (System.Exception ex)
            {
                // Errors here are shown with an Information icon, while the pickers use
                // Exclamation.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            finally
            {
                // Clears the status text set with M_16969. The nulling that follows only drops
                // references.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                sErrMsg = null;
                sResult = null;
                dsDefaultWorkflow = null;
                oLevelTools = null;
                dsWorkflowInfo = null;
                owCWorkFlow = null;
            }
        }
        ////++++ GetDefaultWorkFlow
        #endregion
    }
}
