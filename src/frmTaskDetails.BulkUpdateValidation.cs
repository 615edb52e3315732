/*
 * Checks the task rows in oDtTaskForMU before a bulk update, mainly whether each task can take the
 * workflow chosen in txtWF. It collects the rows' task IDs and document genealogy keys into comma
 * lists. It builds one batch of SQL over those lists, runs it through oTools.GetData, and names
 * the returned tables in oDsGenoInfo by their position. When a workflow is chosen, it then sets
 * each row's CAN_UPDATE_WF flag. The result code comes from the data call, or is -1 when there are
 * no rows to check.
 */
#region
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Grid;
#endregion
namespace WorkBreakdown
{
    public partial class frmTaskDetails:System.Windows.Forms.Form
    {
        int ValidateTask_BulkUpdate()
        {
            // Stays -1 until a workflow lookup or the batch query replaces it; the catch block
            // returns whatever value it last held.
            int iRet = -1;
            string sErrMsg="";
            System.Data.DataSet  dsExisting;
            System.Data.DataSet  dsObjList;
            System.Data.DataSet  dsRuleList=null;
            System.Data.DataTable dtFinalRuleInfo;
            System.Data.DataColumn[] oDcPrimaryKey;
            System.Data.DataRow[] foundRowsAttached;
            System.Data.DataRow[] foundRowsOtherDoc;
            System.Data.DataTable dtTaskGAOCreated;
            System.Text.StringBuilder sb;
            System.Text.StringBuilder sbAllTaskIDs = null,sbAllDocIDs,sbQry;
            string sTaskIDs = string.Empty;
            string sDocIDs = string.Empty;
            string sStrcIDs = string.Empty;
            int iTaskWF=-1;
            bool bIsGAOTask = false;
            int iWFID = -1;
            string sKey = string.Empty;
            string[] sArrQry = new string[1];
            bool bFilter = false;
            int iGenerateLogWarn = -1;
            // Helper objects share the form's oTools; each is released in the finally block.
            Workflow.cWorkFlow cWF = new Workflow.cWorkFlow(ref oTools);
            EPCBL.WBS EPCBLWBSObj = new EPCBL.WBS(ref oTools);
            Utilities.WBSPublicTools WBSPubTool = new Utilities.WBSPublicTools(ref oTools);
            Document.DocumentTools docTools = new Document.DocumentTools(ref oTools);
            #region "Validation to update WF"
            try
            {
                // Adding validation to Update WF
                if (!oDtTaskForMU.Columns.Contains("ERROR"))
                {
                    // DataTable.AcceptChanges commits every pending row change in the table, not
                    // just the new column, so earlier edits to these rows become their unchanged
                    // state.
                    oDtTaskForMU.Columns.Add("ERROR", typeof(System.String));
                    oDtTaskForMU.AcceptChanges();
                }
                if (!oDtTaskForMU.Columns.Contains("CAN_UPDATE_WF"))
                {
                    // Stores one flag per row: 1 means the chosen workflow may be applied, 0 means
                    // it may not.
                    oDtTaskForMU.Columns.Add("CAN_UPDATE_WF", typeof(System.Int32));
                    oDtTaskForMU.AcceptChanges();
                }
                // Check if WF has been assigned
                if (txtWF.Tag != null && txtWF.Tag.ToString().Length > 0)
                    int.TryParse(txtWF.Tag.ToString(), out iWFID);
                if (iWFID > 0)
                    iRet = cWF.IsNonDocTskWF(iWFID, ref bIsGAOTask, ref sErrMsg);

                // Exits before any query when there is nothing to validate.
                if (oDtTaskForMU == null || oDtTaskForMU.Rows.Count == 0)
                    return -1;

                sbAllTaskIDs = new System.Text.StringBuilder();
                sbAllDocIDs = new System.Text.StringBuilder();
                for (int i = 0; i < oDtTaskForMU.Rows.Count; i++)
                {
                    long lTaskID, lDocKey;
                    // Rows whose TASK_ID does not parse are skipped. For example, rows with 12, 15
                    // and an empty value give "12,15".
                    if (long.TryParse(oDtTaskForMU.Rows[i]["TASK_ID"].ToString(), out lTaskID))
                    {
                        if (sbAllTaskIDs.Length == 0)
                            sbAllTaskIDs.Append(lTaskID.ToString());
                        else
                            sbAllTaskIDs.Append("," + lTaskID.ToString());
                    }
                    if (long.TryParse(oDtTaskForMU.Rows[i]["DOC_GENO_KEY"].ToString(), out lDocKey))
                    {
                        if (sbAllDocIDs.Length == 0)
                            sbAllDocIDs.Append(lDocKey.ToString());
                        else
                            sbAllDocIDs.Append("," + lDocKey.ToString());
                    }
                }
                // Kept in the form's sTaskList field rather than a local, so the list outlives
                // this call; every IN clause below uses it.
                sTaskList = sbAllTaskIDs.ToString();

                // Adds the genealogy key from the UI customization to the document list. A
                // non-numeric value makes Convert.ToInt32 throw, which ends in the catch block.
                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                {
                    if (sbAllDocIDs.Length == 0)
                        sbAllDocIDs.Append(Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()));
                    else
                        sbAllDocIDs.Append("," + Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()));
                }
                sDocIDs = sbAllDocIDs.ToString();
                #endregion "Validation to update WF"

                sbAllTaskIDs = null;
                sbAllDocIDs = null;
                sbQry = new System.Text.StringBuilder();
                oDsGenoInfo = new System.Data.DataSet();
                #region 0 = Filename,1 = Task Based
                // A lone "0" keeps the IN clauses syntactically valid when no keys were collected,
                // because SQL rejects an empty IN list.
                if (sDocIDs.Length == 0)
                    sDocIDs = "0";
                if (sStrcIDs.Length == 0)
                    sStrcIDs = "0";

                sbQry.Append(" *,SELECT * FROM WBS_TASK_RULES Where TASK_ID IN(" + sTaskList + ");");
                //from task id selected, filter document and structure items
                sbQry.Append(" SELECT DISTINCT OBJECT_ID,OBJECT_TYPE,LINK_TYPE FROM WBS_OBJECTS");
                // Only object type 0 with link type 0 is selected here, and the same filter
                // repeats in the later subqueries.
                sbQry.Append(" WHERE TASK_ID IN (" + sTaskList + ") AND OBJECT_TYPE = 0 AND LINK_TYPE = 0;");
                // Validation of doc_genealogy
                sbQry.Append(" SELECT GENO_CORRES,GENO_KEY FROM DP_LEVEL_DOC WHERE GENO_KEY IN(" + sDocIDs + ");");
                //Validation for Document already attached to other task
                sbQry.Append(" SELECT TASK_ID,OBJECT_ID,DOC_INFO.DOC_NO FROM WBS_OBJECTS INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = WBS_OBJECTS.OBJECT_ID WHERE WBS_OBJECTS.OBJECT_ID IN(SELECT OBJECT_ID FROM WBS_OBJECTS WHERE TASK_ID IN (" + sTaskList + ") AND OBJECT_TYPE = 0 AND LINK_TYPE = 0) AND OBJECT_TYPE = 0 AND LINK_TYPE = 0;");

                // Finds, for the documents on the selected tasks, every task linking them that
                // carries a SYSTEM_ID.
                sbQry.Append(" SELECT WO.TASK_ID,WO.OBJECT_ID,SYSTEM_ID as STRUCTURE_ID");
                sbQry.Append(" FROM WBS_DETAILS WD INNER JOIN WBS_OBJECTS WO");
                sbQry.Append(" ON WO.TASK_ID = WD.TASK_ID");
                sbQry.Append(" WHERE WO.OBJECT_ID IN(SELECT OBJECT_ID FROM WBS_OBJECTS WHERE TASK_ID IN (" + sTaskList + ") AND OBJECT_TYPE = 0 AND LINK_TYPE = 0) AND OBJECT_TYPE = 0");
                sbQry.Append(" AND LINK_TYPE = 0 AND SYSTEM_ID IS NOT NULL;");
                // The workflow statements are appended only when a workflow is chosen, so the
                // result can hold eight tables instead of five.
                if (iWFID > 0)
				{
                    // Any Validation related to WF to be added , it shoud be added above if condition beacuse we are not inqueiring WF tables if WF is not assigned
                    sbQry.Append(" select RUN_ID,STATUS,OBJECT_ID AS TASK_ID from WF_RUN WHERE OBJECT_ID IN(" + sTaskList + ") AND OBJECT_TYPE = 'TSK';");
                    sbQry.Append(" SELECT WR.OBJECT_ID,WO.TASK_ID FROM WF_RUN WR");
                    sbQry.Append(" INNER JOIN WBS_OBJECTS WO ON WR.OBJECT_ID= WO.OBJECT_ID");
                    sbQry.Append(" WHERE WR.OBJECT_TYPE ='DOC'AND LINK_TYPE = 0 AND WO.OBJECT_TYPE = 0 AND WO.TASK_ID IN(" + sTaskList + ");");
                    // The left join keeps documents whose tasks have no WF_RUN row; those come
                    // back with null RUN_ID and STATUS.
                    sbQry.Append(" SELECT RUN_ID,STATUS,WO.TASK_ID,WO.OBJECT_ID FROM  WBS_OBJECTS WO");
                    sbQry.Append(" LEFT OUTER JOIN  WF_RUN WR ON WO.TASK_ID =");
                    sbQry.Append(" WR.OBJECT_ID WHERE WO.OBJECT_ID IN (SELECT OBJECT_ID FROM WBS_OBJECTS");
                    sbQry.Append(" WHERE TASK_ID IN(" + sTaskList + ")");
                    sbQry.Append(" AND OBJECT_TYPE = 0 AND LINK_TYPE = 0)");
                }
                if (sbQry.Length > 0)
                {
                    // The whole batch goes as one string in a one-element array, so all result
                    // sets return together in one DataSet.
                    sArrQry[0] = sbQry.ToString();
                    // The code treats a return of 1 as success; any other value skips the table
                    // naming and is returned as is.
                    iRet = oTools.GetData(oTools.Native, sArrQry, ref oDsGenoInfo, ref sErrMsg);
                    if (iRet == 1 && oDsGenoInfo != null)
                    {
                        // Tables are named by position, so this order must match the order of the
                        // statements appended above; reordering one without the other mislabels
                        // the data.
                        if (oDsGenoInfo.Tables.Count > 0)
                            oDsGenoInfo.Tables[0].TableName = "EXISTING_RULES"; // Existing
                        if (oDsGenoInfo.Tables.Count > 1)
                            oDsGenoInfo.Tables[1].TableName = "OBJECT_INFO"; // Objects 
                        if (oDsGenoInfo.Tables.Count > 2)
                            oDsGenoInfo.Tables[2].TableName = "GENEALOGY_INFO"; // Genealogy 
                        if (oDsGenoInfo.Tables.Count > 3)
                            oDsGenoInfo.Tables[3].TableName = "TASK_BASED_OBJECTS"; // Task Based Docs
                        if (oDsGenoInfo.Tables.Count > 4)
                            oDsGenoInfo.Tables[4].TableName = "TASK_BASED_STRUCTURE"; // Task Based Structures
                        if (oDsGenoInfo.Tables.Count > 5)
                            oDsGenoInfo.Tables[5].TableName = "TASK_WORKFLOW"; // Task Based WF
                        if (oDsGenoInfo.Tables.Count > 6)
                            oDsGenoInfo.Tables[6].TableName = "DOC_WORKFLOW"; // Doc Based WF
                        if (oDsGenoInfo.Tables.Count > 7)
                            oDsGenoInfo.Tables[7].TableName = "DOC_LINKED_TASK_WORKFLOW"; // Doc Linked Task WF
                    }
                }
                #endregion
                #region "Validation to update WF"
                // Get the unique records
                dsRuleList = new System.Data.DataSet();

                // The Contains check guards against a failed or shorter result that lacks the
                // object table.
                if (oDsGenoInfo != null && oDsGenoInfo.Tables.Count > 0 && oDsGenoInfo.Tables.Contains("OBJECT_INFO"))                
                    dsRuleList.Merge(oDsGenoInfo.Tables["OBJECT_INFO"]);

                if (iWFID > 0)
                {
                    for (int iTaskRows = 0; iTaskRows < oDtTaskForMU.Rows.Count; iTaskRows++)
                    {
                        // Each row starts as allowed and is turned off only by the rule below.
                        oDtTaskForMU.Rows[iTaskRows]["CAN_UPDATE_WF"] = 1;
                        // Non document task cannot take a WF that is not meant for non document tasks
                        if (oDtTaskForMU.Rows[iTaskRows]["IS_DOCUMENTTASK"].ToString().Length > 0 && System.Convert.ToInt32(oDtTaskForMU.Rows[iTaskRows]["IS_DOCUMENTTASK"].ToString()) == 0 && !bIsGAOTask && iWFID > 0)
                        {
                            oDtTaskForMU.Rows[iTaskRows]["CAN_UPDATE_WF"] = 0;
                            iGenerateLogWarn = 2;
                        }
                    }
                }
                #endregion "Validation to update WF"
                // Returns the GetData result code; the CAN_UPDATE_WF and ERROR columns carry the
                // per-row outcome.
                return iRet;
            }
            catch (System.Exception ex)
            {
                // A failure while logging is swallowed, so the user still sees the original error
                // message.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateTask_BulkUpdate", this.Name, "frmTaskDetails");
                }
                catch
                {
                }
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return iRet;
            }
            finally
            {
                // Drops the references held by locals on every exit path, including the early
                // return and the catch.
                cWF = null;
                EPCBLWBSObj = null;
                WBSPubTool = null;
                docTools = null;
                dsExisting = null;
                dsObjList = null;
                oDcPrimaryKey = null;
                sArrQry = null;
                dsRuleList = null;
                sbAllTaskIDs = null;
                foundRowsAttached = null;
                dtFinalRuleInfo = null;
                dtTaskGAOCreated = null;
            }
        }
    }
}
