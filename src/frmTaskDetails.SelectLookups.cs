/*
 * Handles the lookup pickers behind the task-details grid: document genealogy, checklist, document
 * origin type and name, approval request, system structure, area and unit of measure. Most pickers
 * open a search through CommomSearch, take the first row it returns and write a key and a display
 * value for one field through SetValue, using the KEY_FIELD and VALUE columns. They also copy the
 * display text into the grid's active editor so the open cell shows the choice at once. The
 * methods share form state such as oTools, sUICErr, oDrTaskRow, iTask_ID, iOrder_ID,
 * bMultiple_Update and iSummaryTask. Some depend on call order: the origin name needs an origin
 * type chosen first, and the checklist needs a saved task whose genealogy is saved too. Each
 * method catches its own exceptions, shows them as a warning box and returns nothing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Shared;
using WSecurity;
using Utilities;
using Transmittal;
using LevelManager;
using PartMaster;
using Document;
using Search;
using WBizLogics;
using Nucleus_GateWay;

using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        #region USER DEFINED METHODS
        /// <summary>
        /// Lets the user pick a document genealogy for the task and stores the chosen key and
        /// genealogy string in the DOC_GENEALOGY_STRING field. The search is seeded with the task's
        /// current key so it can open on that entry. Values are written only when the search
        /// returns 1 and the user passes the full-control security check. The key is then copied
        /// back into oDrTaskRow and remembered in iDocGeno for the next call.
        /// </summary>
        private void SelectDocGenealogy()
        {
            string sErr = "";

            try
            {
                int iGeno_Key = 0;
                int iGeno_Type = 0;
                string sGenoDesc = String.Empty;
                DataTable dtGenealogy = new DataTable();

                CommomSearch oSearch = new CommomSearch(ref oTools);
                oSearch.bFromTaskDefault = true;
                // A completed task cannot change its genealogy, so the method stops here before
                // any search is opened.
                if (iTaskStatus == (int)Enumerators.NucleusTaskStatus.COMPLETED)
                {
                    MessageBox.Show("Task is in completed status. You cannot perform this operation.", oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //START NUC-228 
                int iTaskDocGeno = 0;
                // The column check guards task rows whose table has no DOC_GENO_KEY. The task's
                // own key wins over the form-level iDocGeno. For example, if DOC_GENO_KEY is 0 and
                // iDocGeno is 12, then 12 is passed as the starting key.
                if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("DOC_GENO_KEY"))
                {
                    iTaskDocGeno = oTools.ConvertToInt(oDrTaskRow["DOC_GENO_KEY"].ToString());
                }
                if (iTaskDocGeno > 0) iGeno_Key = iTaskDocGeno;
                else if (iDocGeno > 0) iGeno_Key = iDocGeno;
                //END NUC-228
                if (oSearch.Get_Genealogy(Enumerators.Objects.MDL, true, ref iGeno_Key, ref sGenoDesc, ref dtGenealogy, ref sErr) == 1)
                {
                    WBSTools oWBSTools = new WBSTools(ref oTools);
                    WBSFunctions oWBSFunctions = new WBSFunctions(ref oTools);

                    oSecurityCSecurity = new CSecurity(ref oTools);
                    // The security check runs after the user has picked a genealogy. On failure
                    // the method returns silently, writes nothing and leaves iDocGeno unchanged,
                    // because the final assignment is skipped too.
                    if (!oSecurityCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.TNSK, iWBS_ID, oTools.LoginName, CSecurity.SecurityAccess.FULLCONTROL, ref sErr)) //FULLCONTROL
                    {
                        return;
                    }
                    // sGenealogyString always takes the first row of the returned table. The
                    // stored VALUE below instead takes the row whose GENO_KEY matches the selected
                    // key. If no row matches, Select returns an empty array, indexing it throws,
                    // and the catch block shows the message.
                    sGenealogyString = dtGenealogy.Rows[0]["GENEALOGY_STRING"].ToString(); 

                    //Populating the Primary key
                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), iGeno_Key, ref sUICErr);
                    //to get the genealogy string
                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(),
                        dtGenealogy.Select("GENO_KEY=" + iGeno_Key)[0]["GENEALOGY_STRING"].ToString(), ref sUICErr);

                    // The open cell shows the short description, while the field's VALUE holds the
                    // full genealogy string.
                    if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = sGenoDesc;

                    // The default workflow is refreshed only when a single task is edited and that
                    // task is not a summary task.
                    if (!bMultiple_Update && iSummaryTask == 0)
                    {
                        GetDefaultWorkflow(true, false);
                    }
                    // The key is read back from the UI values rather than from iGeno_Key, so the
                    // task row gets exactly what SetValue stored. If TryParse fails, DOC_GENO_KEY
                    // is written as 0.
                    if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null &&
                       GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != string.Empty)
                    {
                        int iGeno = 0;
                        if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("DOC_GENO_KEY"))
                        {
                            int.TryParse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out iGeno);
                            oDrTaskRow["DOC_GENO_KEY"] = iGeno;
                        }
                        if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("DOC_GENEALOGY_STRING"))
                        {
                            oDrTaskRow["DOC_GENEALOGY_STRING"] = GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                        }
                    }
                }
                // This also runs when Get_Genealogy did not return 1. In that case iGeno_Key still
                // holds the seeded key, and iDocGeno simply keeps that value.
                if (iGeno_Key > 0) iDocGeno = iGeno_Key;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Picks a checklist for a saved task and saves the link at once through ManageTask with
        /// the MANAGE_CHECKLIST operation. This differs from the other pickers in this file, which
        /// only change field values.
        /// </summary>
        private void SelectChecklist()
        {
            int iErr = -1;
            int iLog_ID = -1;
            string sMsg = "";
            string sChecklistDesc = "";
            try
            {
                //NUC-588 FIX
                //START NUC-228 make sure Task has been saved when new Checklist is purposed
                if (this.iTask_ID == 0) return;
                CheckList.Functions oChecklist = new CheckList.Functions(ref oTools);

                // The genealogy shown in the UI must equal the saved GENO_KEY of the task row. For
                // example, a UI key of 15 against a saved key of 12 raises the "not saved"
                // message, and nothing is selected.
                if (System.Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr)) != System.Convert.ToInt32(this.oDrTaskRow["GENO_KEY"].ToString()))
                    throw new Exception("Selected genealogy is not saved. Please save to proceed.");
                //NUC-1179
                iErr = oChecklist.SelectCheckList(1, this.iTask_ID, ref iLog_ID, ref sChecklistDesc, ref sMsg);//NUC-1179
                // -1 is the only result treated as an error. Any other result continues, and a
                // checklist is applied only when iLog_ID comes back positive.
                if (iErr == -1) throw new Exception(sMsg);
                //END NUC-228
                if (iLog_ID > 0)
                {
                    SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), iLog_ID, ref sUICErr);
                    SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.VALUE.ToString(), sChecklistDesc, ref sUICErr);

                    if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = sChecklistDesc;
                    String sMessage = string.Empty;
                    DataSet dsChecklist = new DataSet();
                    DataRow dr = null;
                    // oNucleus_Task is created on first use and then kept on the form for later
                    // calls.
                    if (oNucleus_Task == null) oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
                    // The schema call supplies the empty tables for the request. The request is
                    // one INPUT_MAIN row carrying the process and task IDs, plus one
                    // INPUT_TASK_DETAILS row carrying the chosen checklist ID.
                    if (oNucleus_Task.GetSchema_Task(NucleusEnumerators.Task.Operations.MANAGE_CHECKLIST, ref dsChecklist, ref sMessage) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        throw new Exception(sMessage);
                    }
                    dr = dsChecklist.Tables[NucleusTransactionDSTableNames.INPUT_MAIN].NewRow();
                    dr["PROCESS_ID"] = (int)NucleusEnumerators.Task.Operations.MANAGE_CHECKLIST;
                    dr[MDLDSColumnNames.TASK_ID] = this.iTask_ID;
                    dsChecklist.Tables[NucleusTransactionDSTableNames.INPUT_MAIN].Rows.Add(dr);
                    dr = dsChecklist.Tables[NucleusTransactionDSTableNames.INPUT_TASK_DETAILS].NewRow();
                    dr["CHECKLIST_ID"] = iLog_ID;
                    dsChecklist.Tables[NucleusTransactionDSTableNames.INPUT_TASK_DETAILS].Rows.Add(dr);
                    // AcceptChanges marks the two added rows as Unchanged before the dataset is
                    // handed to ManageTask.
                    dsChecklist.AcceptChanges();
                    if (oNucleus_Task.ManageTask(NucleusEnumerators.Task.Operations.MANAGE_CHECKLIST, ref dsChecklist, ref sMessage) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        throw new Exception(sMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Opens the checklist already stored in CHECK_LIST_DESC. It does nothing when the
        /// description, or the key, is empty or missing.
        /// </summary>
        private void UpdateChecklist()
        {
            int iErr = -1;
            int iLog_ID = 0;
            string sMsg = "";
            DataSet ds = new DataSet();
            try
            {
                if (GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) == "" ||
                    GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) == null ||
                    GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() == "")
                    return;
                // Convert.ToInt32 throws on a non-numeric key. That exception reaches the catch
                // block and is shown as a warning.
                iLog_ID = System.Convert.ToInt32(GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                CheckList.Functions oChecklist = new CheckList.Functions(ref oTools);

                //START NUC-228 show Checklist propose in ReadOnly mode
                iErr = oChecklist.ShowCheckListTrans(GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr), iLog_ID, true, true, ref sMsg);
                //END NUC-228
                if (iErr == -1) return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Lets the user pick a document origin type and stores its ID and description in
        /// DOC_ORG_DESC.
        /// </summary>
        private void SelectDocOrgin()
        {
            int iErr = -1;
            string sMsg = "";
            DataSet ds = new DataSet();
            try
            {
                CommomSearch oSearch = new CommomSearch(ref oTools);
                iErr = oSearch.Get_OriginType(ref ds, ref sMsg);
                if (iErr != (int)Enumerators.ReturnCode.SUCCESS)
                    throw new Exception(sMsg);

                // no record is found 
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    return;

                SetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ds.Tables[0].Rows[0]["ID"].ToString(), ref sUICErr);
                SetValue("DOC_ORG_DESC", UICustomizationDSColumns.VALUE.ToString(), ds.Tables[0].Rows[0]["DESCR"].ToString(), ref sUICErr);
                
                // The origin name is cleared because SelectOrginName looks names up in a list that
                // depends on the origin type. A name chosen under the previous type would no
                // longer match.
                SetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), string.Empty, ref sUICErr);
                SetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);
                if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = ds.Tables[0].Rows[0]["DESCR"].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //NUC-1171 support for Approval Request
        private void SelectApprReqCode()
        {
            // Approval-request lookup follows the same pattern as the origin-type lookup.
            // APR_REQ_CODE is stored as the key and APR_REQ_DESC as both the value and the editor
            // text.
            int iErr = -1;
            string sMsg = "";
            DataSet ds = new DataSet();
            try
            {
                CommomSearch oSearch = new CommomSearch(ref oTools);
                iErr = oSearch.Get_ApprovalRequest(ref ds, ref sMsg);
                if (iErr != (int)Enumerators.ReturnCode.SUCCESS)
                    throw new Exception(sMsg);

                // no record is found 
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    return;

                SetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ds.Tables[0].Rows[0]["APR_REQ_CODE"].ToString(), ref sUICErr);
                SetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), ds.Tables[0].Rows[0]["APR_REQ_DESC"].ToString(), ref sUICErr);
                if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = ds.Tables[0].Rows[0]["APR_REQ_DESC"].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Picks the origin name from the list that matches the chosen origin type: customer,
        /// vendor, other unit or discipline. The code goes into ORIGIN_NAME's key, and "code(name)"
        /// goes into its value.
        /// </summary>
        private void SelectOrginName()
        {
            int iErr = -1;
            string sMsg = "";
            DataSet ds = new DataSet();
            try
            {
                CommomSearch oSearch = new CommomSearch(ref oTools);
                // SelectDocOrgin must have filled DOC_ORG_DESC first. Otherwise the user gets the
                // message from oTools.GetMessage.
                if (GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) == null ||
                    GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() == "" ||
                    GetValue("DOC_ORG_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() == "")
                    throw new Exception(oTools.GetMessage("Select document origin type first", (int)ExceptionEnum.PTM_DOC_ORIGIN_TYPE, true));

                // The origin-type key is parsed again in every branch and in the second chain
                // below, so a non-numeric key throws here. For a type outside the four handled
                // ones, no search runs and iErr keeps its starting value of -1 for the check
                // below.
                if (System.Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) == ((int)Enumerators.OriginType.CUSTOMER))
                {

                    iErr = oSearch.Get_Customer(ref ds, ref sMsg);

                }
                else if (System.Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) == ((int)Enumerators.OriginType.VENDOR))
                {

                    iErr = oSearch.Get_Vendor(ref ds, ref sMsg);

                }
                else if (System.Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) == ((int)Enumerators.OriginType.OTHERUNITS))
                {

                    iErr = oSearch.Get_OtherUnit(ref ds, ref sMsg);

                }
                else if (System.Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) == ((int)Enumerators.OriginType.DISCIPLINE))
                {

                    // Unlike the other three lookups, the discipline search takes an extra
                    // argument, and 0 is passed here.
                    iErr = oSearch.Get_Discipline(ref ds, 0, ref sMsg);
                }

                if (iErr != (int)Enumerators.ReturnCode.SUCCESS)
                    throw new Exception(sMsg);

                // no record is found 
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    return;

                // The stored VALUE joins code and name in the form code(name). For example,
                // CUSTOMER_CODE "C01" with NAME "Main Site" becomes "C01(Main Site)". The
                // KEY_FIELD keeps only "C01".
                string Description = string.Empty;
                if (System.Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) == ((int)Enumerators.OriginType.CUSTOMER))
                {
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ds.Tables[0].Rows[0]["CUSTOMER_CODE"].ToString(), ref sUICErr);
                    Description = ds.Tables[0].Rows[0]["CUSTOMER_CODE"].ToString() + "(" + ds.Tables[0].Rows[0]["NAME"].ToString() + ")";
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), Description, ref sUICErr);
                    if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = Description;
                }
                else if (System.Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) == ((int)Enumerators.OriginType.VENDOR))
                {
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ds.Tables[0].Rows[0]["VENDOR_CODE"].ToString(), ref sUICErr);
                    Description = ds.Tables[0].Rows[0]["VENDOR_CODE"].ToString() + "(" + ds.Tables[0].Rows[0]["VENDOR_NAME"].ToString() + ")";
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), Description, ref sUICErr);
                    if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = Description;
                }
                else if (System.Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) == ((int)Enumerators.OriginType.OTHERUNITS))
                {
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ds.Tables[0].Rows[0]["OTHER_UNIT_CODE"].ToString(), ref sUICErr);
                    Description = ds.Tables[0].Rows[0]["OTHER_UNIT_CODE"].ToString() + "(" + ds.Tables[0].Rows[0]["OTHER_UNIT_NAME"].ToString() + ")";
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), Description, ref sUICErr);
                    if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = Description;
                }
                else if (System.Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) == ((int)Enumerators.OriginType.DISCIPLINE))
                {
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ds.Tables[0].Rows[0]["DISPLN_CODE"].ToString(), ref sUICErr);
                    Description = ds.Tables[0].Rows[0]["DISPLN_CODE"].ToString() + "(" + ds.Tables[0].Rows[0]["DISPLN_NAME"].ToString() + ")";
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), Description, ref sUICErr);
                    if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = Description;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Picks a system from the order structure and fills GROUP_CODE and GROUP_DESC. For a
        /// single task it also fills the part fields. Before any value changes, it refuses a system
        /// that differs from the one used by documents already linked to this task. Afterwards it
        /// hands the old and new system IDs to Set_Clear_SysAreaWf.
        /// </summary>
        private void SelectStructure()
        {
            int iErr = -1;
            int iDoc_ID = 0;
            int iTrn_Table_ID = 0;
            int iSYS_ID = -1;
            int iOrd_Sys_ID = -1;
            string sMsg = "";
            DataSet dsStruct = new DataSet();
            DataSet dsDoc = new DataSet();
            try
            {
                CommomSearch oSearch = new CommomSearch(ref oTools);
                // iOrder_ID is passed by reference, so the search call can change the form's order
                // ID.
                iErr = oSearch.Get_OrderStructure(ref iOrder_ID, ref dsStruct, ref sMsg, ref oTools);
                if (iErr != (int)Enumerators.ReturnCode.SUCCESS)
                    throw new Exception(sMsg);

                // no record is found 
                if (dsStruct == null || dsStruct.Tables.Count == 0 || dsStruct.Tables[0].Rows.Count == 0)
                    return;

                //NUC-937 Fixed attach document to task issue
                iOrd_Sys_ID = int.Parse(dsStruct.Tables[0].Rows[0]["ORD_SYS_ID"].ToString());
                // The linked-document check runs only for single-task edits. iTrn_Table_ID and
                // iDoc_ID are still 0 when passed here. Only the dataset is inspected; the return
                // value of Get_LinkedDoc is not.
                if (!bMultiple_Update)
                {

                    //NUC-937 Fixed
                    WBSPublicTools oWBSTools = new WBSPublicTools(ref oTools);
                    oWBSTools.Get_LinkedDoc(iTask_ID, iTrn_Table_ID, iDoc_ID, ref dsDoc, ref sMsg);
                    if (dsDoc != null && dsDoc.Tables.Count > 0 &&
                        dsDoc.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsDoc.Tables[0].Rows)
                        {
                            // ORD_SYS_ID is preferred, and SYSTEM_ID is the fallback. If neither
                            // column exists, iSYS_ID keeps its earlier value, which starts at -1,
                            // and so it fails the comparison below.
                            if (dsDoc.Tables[0].Columns.Contains("ORD_SYS_ID"))
                                int.TryParse(dr["ORD_SYS_ID"].ToString(), out iSYS_ID);
                            else
                            {
                                if (dsDoc.Tables[0].Columns.Contains("SYSTEM_ID"))
                                    int.TryParse(dr["SYSTEM_ID"].ToString(), out iSYS_ID);
                            }
                            // Any one mismatching row blocks the change. For example, choosing
                            // system 7 while a linked document row shows 5 brings up the message,
                            // and the method returns with no field changed.
                            if (iOrd_Sys_ID != iSYS_ID)
                            {
                                MessageBox.Show("Cannot change the system. The document attached to this task is already linked to a task with a different system.", oTools.ApplicationName,
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                    }
                }
                // The previous GROUP_CODE key is captured before it is overwritten, so it can be
                // passed to Set_Clear_SysAreaWf next to the new ORD_SYS_ID.
                int iSystem_ID = -1;
                int.TryParse(GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr), out iSystem_ID);

                SetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), dsStruct.Tables[0].Rows[0]["SYSTEM_CODE"].ToString(), ref sUICErr);
                SetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), dsStruct.Tables[0].Rows[0]["ORD_SYS_ID"].ToString(), ref sUICErr);
                if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = dsStruct.Tables[0].Rows[0]["SYSTEM_CODE"].ToString();
                // Part number, quantity, SI number, part genealogy, UOM and part description come
                // from the structure row only when one task is edited. A multiple update changes
                // the system fields alone.
                if (!bMultiple_Update)
                {
                    SetValue("PART_NO", UICustomizationDSColumns.VALUE.ToString(), dsStruct.Tables[0].Rows[0]["PART_ID"].ToString(), ref sUICErr);
                    SetValue("QTY", UICustomizationDSColumns.VALUE.ToString(), dsStruct.Tables[0].Rows[0]["QTY"].ToString(), ref sUICErr);
                    SetValue("SI_NO", UICustomizationDSColumns.VALUE.ToString(), dsStruct.Tables[0].Rows[0]["SI_NO"].ToString(), ref sUICErr);
                    //START NUC-228
                    SetValue("SYS_PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), dsStruct.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString(), ref sUICErr);
                    // Unlike the neighbouring calls, the part genealogy key is passed as the raw
                    // cell object rather than as a string.
                    SetValue("SYS_PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), dsStruct.Tables[0].Rows[0]["PART_GENO_KEY"], ref sUICErr);
                    //END NUC-228
                    SetValue("UOM", UICustomizationDSColumns.VALUE.ToString(), dsStruct.Tables[0].Rows[0]["UOM"].ToString(), ref sUICErr);
                    SetValue("PART_DESCR", UICustomizationDSColumns.VALUE.ToString(), dsStruct.Tables[0].Rows[0]["DESCRIPTION"].ToString(), ref sUICErr);
                }
                SetValue("GROUP_DESC", UICustomizationDSColumns.VALUE.ToString(), dsStruct.Tables[0].Rows[0]["GROUP_DESC"].ToString(), ref sUICErr);
                //NUC-937 fix
                Set_Clear_SysAreaWf(1, iOrd_Sys_ID, iSystem_ID, oTools.ConvertToInt(dsStruct.Tables[0].Rows[0]["WF_TEAM_ID"].ToString()), dsStruct.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString());
                // Users are reloaded from the workflow only for a single-task edit, and only when
                // the structure row has FILTER_TASK_RES_SYSTEM set to 1. The column check lets
                // result sets without that flag pass through.
                if (!bMultiple_Update && dsStruct.Tables[0].Columns.Contains("FILTER_TASK_RES_SYSTEM") && System.Convert.ToInt32(dsStruct.Tables[0].Rows[0]["FILTER_TASK_RES_SYSTEM"].ToString()) == 1)
                {
                    Get_UsersFromWorkflow();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Picks a project area for the order. ORD_AREA_ID is stored as the key, and AREA_CODE as
        /// the value and editor text. AREA_DESCRIPTION is filled as well.
        /// </summary>
        private void SelectArea()
        {
            int iErr = -1;
            string sMsg = "";
            DataSet ds = new DataSet();
            //START NUC-208
            try
            {
                CommomSearch oSearch = new CommomSearch(ref oTools);
                iErr = oSearch.Get_ProjectArea(iOrder_ID, ref ds, ref sMsg, ref oTools);
                if (iErr != (int)Enumerators.ReturnCode.SUCCESS)
                    throw new Exception(sMsg);

                // no record is found 
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    return;
                int iArea_ID = -1;
                // The old area key is read before it is overwritten, so it can be passed to
                // Set_Clear_SysAreaWf. If the key is not numeric, TryParse sets it to 0.
                int.TryParse(GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr), out iArea_ID);

                SetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ds.Tables[0].Rows[0]["ORD_AREA_ID"].ToString(), ref sUICErr);
                SetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), ds.Tables[0].Rows[0]["AREA_CODE"].ToString(), ref sUICErr);
                if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = ds.Tables[0].Rows[0]["AREA_CODE"].ToString();
                SetValue("AREA_DESCRIPTION", UICustomizationDSColumns.VALUE.ToString(), ds.Tables[0].Rows[0]["AREA_DESCRIPTION"].ToString(), ref sUICErr);
                // This call passes 2 as the first argument, where SelectStructure passes 1. It is
                // skipped for summary tasks, whereas SelectStructure calls it whatever
                // iSummaryTask holds.
                if (iSummaryTask == 0)
                    //NUC-937 fix
                    Set_Clear_SysAreaWf(2, oTools.ConvertToInt(ds.Tables[0].Rows[0]["ORD_AREA_ID"].ToString()), iArea_ID, oTools.ConvertToInt(ds.Tables[0].Rows[0]["WF_TEAM_ID"].ToString()), ds.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString());
                //NUC-1255 if needed execute it in Task Dialog
                if (!bMultiple_Update &&  ds.Tables[0].Columns.Contains("FILTER_TASK_RES_AREA") && System.Convert.ToInt32(ds.Tables[0].Rows[0]["FILTER_TASK_RES_AREA"].ToString()) == 1)
                {
                    Get_UsersFromWorkflow();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Picks a unit of measure for the task. UOM_CODE is stored as the key of TASK_UOM, and UOM
        /// as its value and editor text.
        /// </summary>
        private void SelectUOM()
        {
            int iErr = -1;
            string sMsg = "";
            DataSet ds = new DataSet();
            try
            {
                CommomSearch oSearch = new CommomSearch(ref oTools);
                iErr = oSearch.Get_UOM(ref ds, ref sMsg);
                if (iErr != (int)Enumerators.ReturnCode.SUCCESS)
                    throw new Exception(sMsg);

                // no record is found 
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    return;
                int iUOM_ID = -1;
                // The previous TASK_UOM key is parsed into iUOM_ID before the new values are
                // written. If parsing fails, TryParse leaves iUOM_ID at 0.
                int.TryParse(GetValue("TASK_UOM",UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr), out iUOM_ID);
                SetValue("TASK_UOM", UICustomizationDSColumns.KEY_FIELD.ToString(), ds.Tables[0].Rows[0]["UOM_CODE"].ToString(), ref sUICErr);
                SetValue("TASK_UOM", UICustomizationDSColumns.VALUE.ToString(), ds.Tables[0].Rows[0]["UOM"].ToString(), ref sUICErr);
                if (this.gvTaskDetails.ActiveEditor != null) this.gvTaskDetails.ActiveEditor.Text = ds.Tables[0].Rows[0]["UOM"].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

    }
}
