/*
 * Handlers on the task-details form that copy specter files between documents in bulk, build the
 * default task field layout, check mandatory task properties, send a budget alert, open the
 * earned-percentage and earned-quantity dialogs, and move a picked rule date to a calendar end
 * time. Most methods read and write state shared across the form: oDsFields (UI field rows keyed
 * by VIEW_ID), oDsRules, oDsCharacters, oDsTaskDetails_Nucleus, iTask_ID and iOrder_ID. The two
 * earned-value handlers follow the same order. Each opens a modal dialog, reloads the rule sets
 * into oDsRules through cWorkBreakdownStructure.GetTaskDetails, and then refreshes the rule view.
 * Failures are either shown and logged through oTools.ErrorLog, or swallowed by empty catch
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
//added namespaces
using Shared;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.BandedGrid.Handler;
using Nucleus_GateWay;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;




namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Call this method to Copy a Doc Spectre File from a Document to anoher Document.
        /// </summary>
        public void BulkCopyDocSpecter()
          {
              // iResult holds the return code of several calls in turn. ViewPermission and
              // Copy_Bulk_Specter count as successful only on 1, while GetSpectreId stops the copy
              // only on -1.
              int iResult = -1;
              // ViewPermission sets this flag. Together with the error text, it decides whether a
              // permission failure is reported or the method returns silently.
              bool bIsAllFilesFailed = true;
              string sAppendErrMsg = string.Empty;
              string sErrMsg = string.Empty;
              string sMsg = string.Empty;
              DataSet dsCopyFromDocNo = new DataSet();
              DataSet dsSelectedObjects = new DataSet();
              DataSet dsBulk_CopyData = new DataSet();
              DataSet dsViewPermission = new DataSet();
              Document.DocumentTools.ActionReturn oActionReturn;
              Document.DocumentTools oArchiveTools = new Document.DocumentTools(ref oTools);
              Utilities.DocumentTools oUtils = new Utilities.DocumentTools(ref oTools);
              DataSet dsReport = new DataSet();
              try
              {

                  #region Step 1: Validate the User inputs.
                  // Get the selected Document Numbers Or Groups from The GridView.
                  DevExpress.XtraGrid.Views.Grid.GridView oGrid_dgvDocRelationships = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                  // The "as" cast gives null when the focused view is not a GridView, so an
                  // unbound or non-grid focused view ends the copy with no message.
                  if (null == oGrid_dgvDocRelationships || null == oGrid_dgvDocRelationships.DataSource) return;
                  // Collects the selected rows and the rows under selected group headers, keyed by
                  // IDOC_ID, into table 0 of dsSelectedObjects.
                  oUtils.GetGridsSelectedObjectsAndGroupedObjects(oGrid_dgvDocRelationships, "IDOC_ID", ref dsSelectedObjects, "");
                  // An empty selection throws here. The catch block below then shows the message
                  // and logs it.
                  if (dsSelectedObjects == null || dsSelectedObjects.Tables.Count == 0 || dsSelectedObjects.Tables[0].Rows.Count == 0)
                      throw new Exception(WMsg.MsgManager.GetMessage("M_17324"));

                  int ObjectType = -1;
                  // Only the first selected row's OBJECT_TYPE is read, so a mixed selection is
                  // judged by that row alone. int.TryParse sets the out value to 0 when parsing
                  // fails, so an empty or non-numeric OBJECT_TYPE passes the type-0 check below.
                  int.TryParse(dsSelectedObjects.Tables[0].Rows[0]["OBJECT_TYPE"].ToString(), out ObjectType);

                  // Only object type 0 continues. Any other type shows an information message and
                  // returns.
                  if (ObjectType != 0)
                  {
                      MessageBox.Show(WMsg.MsgManager.GetMessage("M_17204"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                      return;
                  }
                  // Each rename runs only when the source column exists, so a grid that already
                  // uses GENEALOGY_STRING, DOC_NO and DOC_DESCRIPTION passes through unchanged.
                  if (dsSelectedObjects.Tables[0].Columns.Contains("DOC_GENEALOGY_STRING"))
                      dsSelectedObjects.Tables[0].Columns["DOC_GENEALOGY_STRING"].ColumnName = "GENEALOGY_STRING";

                  if (dsSelectedObjects.Tables[0].Columns.Contains("OBJ_NO"))
                      dsSelectedObjects.Tables[0].Columns["OBJ_NO"].ColumnName = "DOC_NO";

                  if (dsSelectedObjects.Tables[0].Columns.Contains("ITEM_DESCRIPTION"))
                      dsSelectedObjects.Tables[0].Columns["ITEM_DESCRIPTION"].ColumnName = "DOC_DESCRIPTION";

                  //Is the user have ViewPermission.
                  iResult = oArchiveTools.ViewPermission(dsSelectedObjects, ref dsViewPermission, ref bIsAllFilesFailed, ref sAppendErrMsg);
                  // There are three outcomes. A failure with error text where every file failed
                  // shows the text and stops. A failure where not every file failed stops
                  // silently. Anything else continues, including iResult 0 with empty text and
                  // bIsAllFilesFailed true.
                  if (iResult != 1 && sAppendErrMsg.Length > 0 && bIsAllFilesFailed)
                  {
                      MessageBox.Show(sAppendErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                      return;
                  }
                  else if (iResult != 1 && !bIsAllFilesFailed) return;

                  // dsSelectedObjects is passed by ref, so GetSpectreId below works on whatever
                  // table this call leaves behind. eError shows the collected text if there is
                  // any, eCancel stops silently, and every other result continues.
                  oActionReturn = oArchiveTools.GetDocumenHavingSpectreCount(ref dsSelectedObjects, ref sAppendErrMsg);
                  if (oActionReturn == Document.DocumentTools.ActionReturn.eError)
                  {
                      if (sAppendErrMsg.Length > 0)
                          MessageBox.Show(sAppendErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                      return;
                  }
                  else if (oActionReturn == Document.DocumentTools.ActionReturn.eCancel)
                      return;


                  //To get the count of the Document based on Selected Documents
                  iResult = oArchiveTools.GetSpectreId(dsSelectedObjects, ref dsCopyFromDocNo);

                  // Only -1 stops here. Any other return value goes on to the copy with
                  // dsCopyFromDocNo as GetSpectreId filled it.
                  if (iResult == -1)
                      return;

                  #endregion

                  #region Step 2: Process and Copy the Spectre File to the grid
                  //Copy the Source file path to the selected target location path.
                  iResult = oArchiveTools.Copy_Bulk_Specter(dsCopyFromDocNo, ref sErrMsg, ref dsBulk_CopyData, ref sAppendErrMsg);

                  // On a non-1 result only sAppendErrMsg is shown, and only when it is non-empty.
                  // sErrMsg from the same call is not displayed.
                  if (iResult != 1)
                  {
                      if (sAppendErrMsg.Length > 0)
                          MessageBox.Show(sAppendErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                  }
                  else if (dsBulk_CopyData != null && dsBulk_CopyData.Tables.Count > 0 && dsBulk_CopyData.Tables[0].Rows.Count > 0)
                  {
                      //Show list of documents whose file is not copied.
                      DataRow[] erroRow = dsBulk_CopyData.Tables[0].Select("IS_COPIED=1");
                      // The selected rows are the ones copied with IS_COPIED=1. When their count
                      // equals the table's row count, every document was copied. For example, 3 of
                      // 3 rows copied shows the completion message and returns before any failure
                      // prompt.
                      if (erroRow != null && erroRow.Length == dsBulk_CopyData.Tables[0].Rows.Count)
                      {
                          MessageBox.Show(WMsg.MsgManager.GetMessage("M_9153"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                          return;
                      }
                      // The loop only looks for the first row that was not copied. The break after
                      // the prompt means the question is asked at most once, however many rows
                      // failed.
                      foreach (DataRow dr in dsBulk_CopyData.Tables[0].Rows)
                      {
                          if (!dr["IS_COPIED"].ToString().Equals("1"))
                          {
                              sMsg = WMsg.MsgManager.GetMessage("M_17128");
                              // The second button is the default, so pressing Enter answers No and
                              // skips the report.
                              if ((MessageBox.Show(oTools.GetMessage(sMsg, 713023, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                              {
                                  sMsg = "Some of selected documents are not copied as they lack 'View Specter' permission or does not have a specter file attached.\r\nDetails of the documents, which are not copied is given below.";

                                  // The report works on a copy, so deleting rows and removing
                                  // columns below leaves dsBulk_CopyData intact.
                                  dsReport = dsBulk_CopyData.Copy();
                                  dsReport.Tables[0].Columns.Add("REASON_FOR_FAILURE", typeof(string));
                                  // DataSet.Copy keeps row states. Accepting changes here makes
                                  // every row Unchanged, so Delete in the loop below only marks
                                  // rows instead of removing them from the collection being
                                  // enumerated.
                                  dsReport.AcceptChanges();

                                  foreach (DataRow dr1 in dsReport.Tables[0].Rows)
                                  {
                                      // Copied rows are marked deleted and disappear at the next
                                      // AcceptChanges, leaving only the failures in the report.
                                      if (dr1["IS_COPIED"].ToString().Equals("1"))
                                      {
                                          dr1.Delete();
                                      }
                                      else
                                      {
                                          // In this branch the IS_COPIED test always holds, so the
                                          // reason depends only on NO_SPECTER. Any non-empty value
                                          // gives the "no specter file" reason. An empty value or
                                          // DBNull (whose ToString is empty) gives the permission
                                          // reason.
                                          if (!dr1["IS_COPIED"].ToString().Equals("1") && !dr1["NO_SPECTER"].ToString().Equals(string.Empty))
                                          {
                                              dr1["REASON_FOR_FAILURE"] = "The document do not have any specter files attached to it.";
                                          }
                                          else
                                          {
                                              dr1["REASON_FOR_FAILURE"] = "The document do not have View Specter rights on the genealogy.";
                                          }

                                      }
                                  }
                                  // Physically removes the rows marked deleted above.
                                  dsReport.AcceptChanges();
                                  // Each removed column must exist in the copy result.
                                  // Columns.Remove throws when a name is missing, and the outer
                                  // catch then shows and logs the error instead of the report.
                                  dsReport.Tables[0].Columns.Remove("IS_COPIED");
                                  dsReport.Tables[0].Columns.Remove("TARGET_PATH");
                                  dsReport.Tables[0].Columns.Remove("FILE_ID");
                                  dsReport.Tables[0].Columns.Remove("DOC_ID_ASSO");
                                  dsReport.Tables[0].Columns.Remove("NO_SPECTER");
                                  // The renames give the report grid readable headers. An absent
                                  // source column makes the indexer return null, so the rename
                                  // throws into the catch block.
                                  dsReport.Tables[0].Columns["DOC_NO"].ColumnName = "Document No.";
                                  dsReport.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "Document Desc.";
                                  dsReport.Tables[0].Columns["ORIGINAL_F_NAME"].ColumnName = "File Name";
                                  dsReport.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                                  dsReport.Tables[0].Columns["REASON_FOR_FAILURE"].ColumnName = "Reason for Failure";
                                  dsReport.AcceptChanges();
                                  dsBulk_CopyData.AcceptChanges();
                                  Utilities.frmHelpGrid oFrmHelpGrid = new Utilities.frmHelpGrid(oTools.GetMessage(sMsg, 713033, false),
                               dsReport, "LINK_OBJECT_ID");
                                  // Modal: the method stays here until the report window is
                                  // closed.
                                  oFrmHelpGrid.ShowDialog();
                              }
                              // Ends the search after the first failed row, whether or not the
                              // user chose to see the report.
                              break;
                          }
                      }
                  }
                  #endregion                
              }
              catch (Exception ex)
              {
                  // Every exception in the try block ends up here. It is shown to the user, then
                  // logged, and a logging failure is ignored so it cannot mask the first error.
                  MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                  try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                  catch { }
              }
              finally
              {
                  // The finally block runs on every path, including the early returns inside try,
                  // and drops the local tool and data-set references.
                  oUtils = null;
                  dsSelectedObjects = null;
                  dsCopyFromDocNo = null;
                  dsReport = null;
                  dsBulk_CopyData = null;
                  oArchiveTools = null;
              }
              // These two lines run only when the try block runs to its end or an exception is
              // caught. Each early return inside try leaves the method after the finally block, so
              // the Msg call and the cursor reset are skipped on those paths.
              oTools.Msg();
              Cursor.Current = Cursors.Default;
          }
        #region Other Methods
        
        /// <summary>
        /// Builds the default field rows for task object 5 with captions in the user's locale and
        /// appends them to oDsFields when the selected view is the default view. It then applies UI
        /// field values and seeds the values a new task starts with. Every exception is swallowed,
        /// so the steps completed before a failure stay applied.
        /// </summary>
        private void LoadDefaultTaskUI(int iDefaultViewId, int iSelectedViewID, int iTaskGenoKey)
        {
            int iReturn = -1;
            string sDescColumn = string.Empty;
            string sGroupDescColumn = string.Empty;
            string[] strQuery = new string[1];
            DataRow[] drFields = null;
            DataSet dsDefaultFields = new DataSet();
            System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();
            try
            {
                #region Fetch Value
                // The locale picks the column suffix. For example, "fr" becomes "FR", which
                // selects FIELD_DESCRIPTION_FR and GROUP_DESCRIPTION_FR. ZH maps to the _ZH_CN
                // columns, and any unlisted locale uses the unsuffixed columns.
                switch (oTools.Locale.ToUpper())
                {
                    case "ES":
                        sDescColumn = "FIELD_DESCRIPTION_ES";
                        sGroupDescColumn = "GROUP_DESCRIPTION_ES";
                        break;
                    case "JA":
                        sDescColumn = "FIELD_DESCRIPTION_JA";
                        sGroupDescColumn = "GROUP_DESCRIPTION_JA";
                        break;
                    case "RU":
                        sDescColumn = "FIELD_DESCRIPTION_RU";
                        sGroupDescColumn = "GROUP_DESCRIPTION_RU";
                        break;
                    case "PT":
                        sDescColumn = "FIELD_DESCRIPTION_PT";
                        sGroupDescColumn = "GROUP_DESCRIPTION_PT";
                        break;
                    case "DE":
                        sDescColumn = "FIELD_DESCRIPTION_DE";
                        sGroupDescColumn = "GROUP_DESCRIPTION_DE";
                        break;
                    case "FR":
                        sDescColumn = "FIELD_DESCRIPTION_FR";
                        sGroupDescColumn = "GROUP_DESCRIPTION_FR";
                        break;
                    case "HI":
                        sDescColumn = "FIELD_DESCRIPTION_HI";
                        sGroupDescColumn = "GROUP_DESCRIPTION_HI";
                        break;
                    case "ZH":
                        sDescColumn = "FIELD_DESCRIPTION_ZH_CN";
                        sGroupDescColumn = "GROUP_DESCRIPTION_ZH_CN";
                        break;
                    default:
                        sDescColumn = "FIELD_DESCRIPTION";
                        sGroupDescColumn = "GROUP_DESCRIPTION";
                        break;
                }
                sbQuery = new System.Text.StringBuilder();
                // The text starts with "*," and lists OFM.GROUP_ID before "-1 AS
                // CHAR_ID". The result goes unchanged to oTools.GetData, and how it is read there
                // is not shown. TASK_NAME gets SL_NO 0, so it sorts first within its group.
                sbQuery.Append("*,SELECT OFM.FIELD_NAME," + "OFM." + sDescColumn + " AS FIELD_DESC," +
                    "OFM.IS_MANDATORY,'' AS DEFAULT_VALUE,OGG." + sGroupDescColumn + " AS GROUP_NAME," +
                    " CASE FIELD_NAME WHEN 'TASK_NAME' THEN CAST('0' AS INT) ELSE ROW_NUMBER() OVER (ORDER BY OFM.FIELD_NAME) END AS SL_NO,OFM.GROUP_ID, "
                + "-1 AS CHAR_ID,0 as VIEW_ID,OFM.DEFAULT_DISPLAY,0 as IS_PERSONALIZE ");
                sbQuery.Append(" FROM OBJECT_FIELD_MSTR OFM ");
                sbQuery.Append(" INNER JOIN OBJECT_GENO_GROUP OGG ON OFM.GROUP_ID = OGG.GROUP_ID ");
                // ROW_NUMBER runs over the whole filtered set ordered by FIELD_NAME, so SL_NO is
                // alphabetical across all groups and is not restarted per group. The final ORDER
                // BY then groups rows by GROUP_ID and sorts each group by that number.
                sbQuery.Append(" WHERE OFM.CUSTOMIZE_OBJECT = 5 AND OFM.DEFAULT_DISPLAY=1 " +
                    " ORDER BY OFM.GROUP_ID ,SL_NO ASC");
                strQuery[0] = sbQuery.ToString();
                // A negative return turns sErr into an exception, which the empty catch swallows,
                // so no default fields are added and none of the later steps run.
                iReturn = oTools.GetData(oTools.Native, strQuery, ref dsDefaultFields, ref sErr);
                #endregion
                if (iReturn < 0)
                {
                    throw new Exception(sErr);
                }
                // Defaults are appended only when the selected view is the default view, and only
                // when the query returned rows.
                if ((dsDefaultFields != null && dsDefaultFields.Tables.Count > 0 &&
                    dsDefaultFields.Tables[0].Rows.Count > 0) && iDefaultViewId == iSelectedViewID)
                {
                    // GROUP_ID is added when missing so the column comparison below can line up
                    // with the query's GROUP_ID column.
                    if (!oDsFields.Tables[0].Columns.Contains("GROUP_ID"))
                    {
                        oDsFields.Tables[0].Columns.Add("GROUP_ID", typeof(int));
                    }
                    for (int i = 0; i < dsDefaultFields.Tables[0].Rows.Count; i++)
                    {
                        DataRow drNew = oDsFields.Tables[0].NewRow();
                        // Values are copied by position, and only when the column at the same
                        // index has the same caption in both tables. oDsFields therefore needs at
                        // least as many columns as the query result, in matching order, or the
                        // index throws and the load is abandoned.
                        for (int j = 0; j < dsDefaultFields.Tables[0].Columns.Count; j++)
                        {
                            if (oDsFields.Tables[0].Columns[j].Caption == dsDefaultFields.Tables[0].Columns[j].Caption)
                                drNew[j] = dsDefaultFields.Tables[0].Select("DEFAULT_DISPLAY = '1'")[i][j];
                        }

                        // The view id replaces the 0 the query returns, so these rows match the
                        // VIEW_ID filters used later in this method and in ValidateTaskProperties.
                        drNew["VIEW_ID"] = iDefaultViewId;
                        drNew["IS_PERSONALIZE"] = 0;
                        oDsFields.Tables[0].Rows.Add(drNew);
                    }
                }
                // oWBSTools is created once, on first use, and then reused by later loads.
                if (oWBSTools == null)
                    oWBSTools = new WBSTools(ref oTools);

                // Object code 5 matches the CUSTOMIZE_OBJECT filter in the query above. A failure
                // only fills sErr and does not stop the load.
                oWBSTools.SetUIFieldValues(5, ref oDsFields, ref sErr);

                

                

                if (oDsFields != null && oDsFields.Tables.Count > 0 &&
                    oDsFields.Tables[0].Rows.Count > 0)
                {
                    drFields = null;
                    drFields = oDsFields.Tables[0].Select("FIELD_NAME='TASK_NAME' AND VIEW_ID =" + iSelectedViewID);
                    // The task name box is filled only from a non-empty VALUE for the selected
                    // view, so an empty stored name leaves the box's current text.
                    if (drFields != null && drFields.Length > 0 && drFields[0]["VALUE"].ToString().Length > 0)
                        txtTaskName.Text = drFields[0]["VALUE"].ToString();
                   
                    drFields = oDsFields.Tables[0].Select("FIELD_NAME='TASK_GENEALOGY_STRING' AND VIEW_ID =" + iSelectedViewID);
                    if (drFields != null && drFields.Length > 0)
                    {
                        // The genealogy row of the selected view takes the key passed in, and its
                        // VALUE is set from GetValue for the same field.
                        drFields[0]["KEY_FIELD"] = iTaskGenoKey;
                        drFields[0]["VALUE"] = GetValue("TASK_GENEALOGY_STRING",
                            UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                    }
                    oDsFields.AcceptChanges();
                }
                // Seeds the values of a new task: the custom-schedule flag 1, status key 0 with
                // the text Unscheduled, revision and cost figures 0, and a percent completed of 0
                // whose editor is disabled. SetValue errors collect in sUICErr and do not stop the
                // sequence.
                SetValue("IS_CUST_SCH", UICustomizationDSColumns.VALUE.ToString(),
                    "1", ref sUICErr);
                SetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), "0", ref sUICErr);
                SetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), "Unscheduled", ref sUICErr);
                SetValue("PLAN_STATUS", UICustomizationDSColumns.VALUE.ToString(), "Unscheduled", ref sUICErr);
                SetValue("TASK_REVNO", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                SetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), 0, ref sUICErr);
                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                // A third table exists only when oDsFields has more than two tables. Its
                // TASK_GENEALOGY_STRING row then gets the same key and value as table 0. This runs
                // only when table 0's genealogy VALUE for the selected view is non-empty.
                if (oDsFields != null && oDsFields.Tables.Count > 2)
                {
                    int iOldGenoKey = 0;
                    drFields = null;
                    drFields = oDsFields.Tables[0].Select("FIELD_NAME='TASK_GENEALOGY_STRING' AND VIEW_ID =" + iSelectedViewID);
                    if (drFields != null && drFields.Length > 0 && drFields[0]["VALUE"].ToString().Length > 0)
                    {
                        
                        int.TryParse(drFields[0]["KEY_FIELD"].ToString(), out iOldGenoKey);
                        drFields = oDsFields.Tables[2].Select("FIELD_NAME='TASK_GENEALOGY_STRING'");
                        if (drFields != null && drFields.Length > 0)
                        {
                            drFields[0]["KEY_FIELD"] = iTaskGenoKey;
                            drFields[0]["VALUE"] = GetValue("TASK_GENEALOGY_STRING",
                                UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                        }
                        oDsFields.AcceptChanges();
                    }
                    
                }

                
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns 1 when the selected view's task properties pass, and -1 when a mandatory value
        /// is missing, a list-of-values default is not allowed, or an exception occurs. With no
        /// field rows at all, it returns 1 without checking anything.
        /// </summary>
        private int ValidateTaskProperties()
        {
            DataTable dtFields = null, dtMandateFields = null, dtRequiredFields = null;
            
            DataRow[] drSelectedFields = null, drPresentFields = null, drSelectedCFields = null;
            string sSetValueFields = string.Empty;
            DataSet dsCharacters = new DataSet();

            try
            {
                // Both names point to the same DataSet as oDsCharacters. The empty DataSet created
                // above is discarded.
                dsCharacters = oDsCharacters;
                if (oDsFields == null || oDsFields.Tables.Count == 0 || oDsFields.Tables[0].Rows.Count == 0) return 1;
                // The filter is set on the shared default view of oDsFields and is never reset, so
                // it stays in force after this method returns.
                oDsFields.Tables[0].DefaultView.RowFilter = "VIEW_ID=" + iSelectedViewID + " ";
                dtFields = oDsFields.Tables[0].DefaultView.ToTable();
                if (dtFields != null && dtFields.Rows.Count > 0)
                {
                    dtFields.DefaultView.RowFilter = "IS_MANDATORY =1";
                    dtMandateFields = dtFields.DefaultView.ToTable();
                    if (dtMandateFields != null && dtMandateFields.Rows.Count > 0)
                    {
                        // Keeps mandatory fields that have no default value, leaving out GENO_KEY.
                        dtMandateFields.DefaultView.RowFilter = "ISNULL(DEFAULT_VALUE,'')=''" + "AND FIELD_NAME <> 'GENO_KEY'";
                        dtRequiredFields = dtMandateFields.DefaultView.ToTable();
                        if (dtRequiredFields != null && dtRequiredFields.Rows.Count > 0)
                        {

                            // Builds an OR filter of the required field names. For example,
                            // TASK_NAME and STATUS give FIELD_NAME = 'TASK_NAME' OR FIELD_NAME =
                            // 'STATUS'.
                            string sfilter = string.Empty;
                            foreach (DataRow dr in dtRequiredFields.Rows)
                            {
                                if (sfilter.Length < 1)
                                    sfilter = "FIELD_NAME = '" + dr["FIELD_NAME"].ToString() + "'";
                                else
                                    sfilter = sfilter + " OR FIELD_NAME = " + "'" + dr["FIELD_NAME"].ToString() + "'";

                            }
                            if (sfilter.Length > 0)
                            {
                                // The grid filter is added only when the grid has no active
                                // filter, and this method never removes it, so the grid keeps
                                // showing just the required fields.
                                if (gvTaskDetails.ActiveFilter.Count < 1)
                                {
                                    gvTaskDetails.ActiveFilter.Add(gvTaskDetails.Columns["FIELD_NAME"],
                                      new ColumnFilterInfo(sfilter, WMsg.MsgManager.GetMessage("M_9012")));
                                }
                            }
                            //Default Fields are mandatory.
                            drSelectedFields = dtRequiredFields.Select("CHAR_ID = -1 AND VALUE=''");
                            if (drSelectedFields != null && drSelectedFields.Length != 0)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17181"), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return -1;
                            }

                            // Required characteristic fields with an empty value are checked next,
                            // and only when characteristics are loaded.
                            drSelectedFields = dtRequiredFields.Select("CHAR_ID <>-1 AND VALUE='' ");
                            if (drSelectedFields != null && drSelectedFields.Length != 0)
                            {
                                if (dsCharacters != null && dsCharacters.Tables.Count > 0 && dsCharacters.Tables[0].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in drSelectedFields)
                                    {
                                        if (sSetValueFields.Length > 0)
                                            sSetValueFields = sSetValueFields + "," + dr["FIELD_NAME"].ToString();
                                        else
                                            sSetValueFields = dr["FIELD_NAME"].ToString();
                                    }

                                    if (sSetValueFields.Length > 0)
                                    {
                                        // Turns the comma list into the body of a quoted IN list.
                                        // For example, "A,B" becomes "A','B", which yields
                                        // IN('A','B').
                                        sSetValueFields = sSetValueFields.Replace(",", "','");
                                        // Validation fails as soon as any listed field is an
                                        // active characteristic with IS_OBSOLETE = 0. Fields that
                                        // are all obsolete or absent pass.
                                        drPresentFields = dsCharacters.Tables[0].Select("IS_OBSOLETE = 0 AND FIELD_NAME IN('" +
                                            sSetValueFields + "')");
                                        //Getting characters which are active and not having defualt values.
                                        if (drPresentFields != null && drPresentFields.Length != 0)
                                        {
                                            drSelectedCFields = dtRequiredFields.Select("FIELD_NAME IN('" +
                                            sSetValueFields + "')" + "AND ISNULL(DEFAULT_VALUE,'')=''");

                                            if (drSelectedCFields != null && drSelectedCFields.Length != 0)
                                            {
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17181"), oTools.ApplicationName,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                // Expanding the groups shows the rows left visible
                                                // by the required-field filter.
                                                gvTaskDetails.ExpandAllGroups();
                                                return -1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //To validate LOV Validation.
                if (dsCharacters != null && dsCharacters.Tables.Count > 0 && dsCharacters.Tables[0].Rows.Count > 0)
                    drSelectedFields = dsCharacters.Tables[0].Select("CHAR_ID <>-1 AND LOV_TYPE =1");
                if (drSelectedFields != null && drSelectedFields.Length != 0)
                {
                    CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
                    int iClassId = 0;
                    int iCharId = 0;

                    for (int iCnt = 0; iCnt < drSelectedFields.Length; iCnt++)
                    {
                        // Looks up CLASS_ID and CHAR_ID by field name. When no row matches, the
                        // ids from the previous iteration are reused, and Convert.ToInt32 throws
                        // on an empty value, which returns -1 through the catch block.
                        DataRow[] dr = dsCharacters.Tables[0].Select("FIELD_NAME='" + drSelectedFields[iCnt]["FIELD_NAME"] + "'");

                        if (dr.Length != 0)
                        {
                            iClassId = Convert.ToInt32(dr[0]["CLASS_ID"].ToString());
                            iCharId = Convert.ToInt32(dr[0]["CHAR_ID"].ToString());
                        }
                        // Only non-empty defaults are checked. GetLovValue returning 0 means the
                        // default is not in the list, which rejects the task.
                        if (drSelectedFields[iCnt]["DEFAULT_VALUE"].ToString() != string.Empty)
                        {
                            if (oCustom.GetLovValue(iCharId, iClassId, drSelectedFields[iCnt]["DEFAULT_VALUE"].ToString()) == 0)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3610"), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                                return -1;
                            }
                        }
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    // Any exception makes validation fail with -1 after logging. A failure in the
                    // logging itself is ignored.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateDocumentProperties.", this.Name, "Document");
                }
                catch { }
                return -1;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Sends a timesheet alert for the current task only. A local WBSTools is used here instead
        /// of the form's oWBSTools.
        /// </summary>
        private void nbiBudgetUtilizationAlert_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                WBSTools oWBSTools = new WBSTools(ref oTools);
                DataRow[] dr = oDsTasks.Tables["TASKS"].Select("TASK_ID = " + iTask_ID);
                // CopyToDataTable throws when no row has the current TASK_ID. The catch block then
                // logs the error and no alert is sent.
                DataTable dtTasks = dr.CopyToDataTable<DataRow>();
                oWBSTools.SendTimeSheetAlert(dtTasks);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiBudgetUtilizationAlert_LinkClicked", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>
        /// To update the earned Percentage and earned quantity of the task to atleast one day untill the cumulatie earned percentage matches with this value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nbgUpdateEarnedPercentage_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            frmUpdateEarnedPercParallel frmPercentage = null;
            int iRuleId = 0;
            DataRow dr = null;
            List<NucleusEnumerators.Task.TaskProperties> taskProperties = new List<Shared.NucleusEnumerators.Task.TaskProperties>();

            try
            {
                // Without rule rows or a selected node, nothing happens.
                if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                {
                    if (xtlRuleSet.Selection == null || xtlRuleSet.Selection.Count == 0) return;
                    // A top-level rule with PARENT_RULE_ID 0 returns silently here, whereas the
                    // quantity handler shows a message for the same case.
                    if (oTools.ConvertToInt(xtlRuleSet.Selection[0]["PARENT_RULE_ID"].ToString()) == 0)
                    {
                        return;
                    }

                    // The node's Id is used as a row index into a fresh table copy of the tree's
                    // DataView.
                    dr = ((DataView)(xtlRuleSet.Selection[0].TreeList).DataSource).ToTable().Rows[xtlRuleSet.Selection[0].Id];
                    iRuleId = Convert.ToInt32(dr["RULE_ID"].ToString());
                    // A PARENT_RULE_ID of 0 or more replaces the rule id. For example, RULE_ID 12
                    // with parent 4 opens the dialog for rule 4, while a negative parent keeps 12.
                    if (oTools.ConvertToInt(dr["PARENT_RULE_ID"].ToString()) >= 0)
                        iRuleId = oTools.ConvertToInt(dr["PARENT_RULE_ID"].ToString());
                    
                    frmPercentage = new frmUpdateEarnedPercParallel(ref oTools, oDsRules);
                    frmPercentage.iTaskId = iTask_ID;
                    frmPercentage.iOrderId = iOrder_ID;
                    frmPercentage.iRuleId = iRuleId;
                    frmPercentage.iRuleSetId = iRulesetid;
                    // The dialog is modal. Whatever result it closes with, the rule sets are
                    // reloaded afterwards.
                    frmPercentage.ShowDialog();

                    if (oNucleus_Task == null)
                        oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
                    taskProperties.Add(NucleusEnumerators.Task.TaskProperties.RuleSets);
                    string sMessage = string.Empty;
                    // Only the RuleSets properties are fetched, and they go straight into
                    // oDsRules. A failure throws into the empty catch block, so the tree is not
                    // refreshed.
                    if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo,
                        taskProperties, ref oDsRules, ref sMessage)
                        != NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        throw new Exception(sMessage);
                    }
                    
                    GetRuleSet(true);
                    // A saved entry is the task's percentage now: the window shows the stored one, so Ok does not write back the one it loaded.
                    DataSet oDsTask = null;
                    // This second fetch asks only for Basic properties into a local set, leaving
                    // oDsRules untouched. It runs only when the dialog returned OK.
                    if (frmPercentage.DialogResult == DialogResult.OK && oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo,
                        new List<NucleusEnumerators.Task.TaskProperties> { NucleusEnumerators.Task.TaskProperties.Basic }, ref oDsTask, ref sMessage) == NucleusEnumerators.ReturnCode_Nucleus.OK)
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), oDsTask.Tables[0].Rows[0]["PERCENT_COMPLETED"], ref sUICErr);
                }
            }
            catch { }
        }

        /// <summary>
        /// To update the Earned Quantity of the Task to atleast one day untill cumulative Quantity is same as this value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nbgUpdateEarnedQuantity_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            frmUpdateEarnedQuantity frmQty = null;
            int iRuleId = 0;
            DataRow dr = null;
            decimal dTaskTotalQuantity;
            dTaskTotalQuantity = 0;
            List<NucleusEnumerators.Task.TaskProperties> taskProperties = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
            try
            {
                // Get_TaskDetails runs first, before any selection check. Its error text lands in
                // sErr and is not tested here.
                Get_TaskDetails(ref sErr);
                // xtlRuleSet_Validating is detached for the whole handler. The finally block
                // reattaches it on every path, including early returns and swallowed exceptions.
                xtlRuleSet.Validating -= new CancelEventHandler(xtlRuleSet_Validating);
                if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                {
                    if (xtlRuleSet.Selection == null || xtlRuleSet.Selection.Count == 0)
                        return;
                    // A rule whose PARENT_RULE_ID is 0 is refused with a message before the dialog
                    // opens.
                    if (oTools.ConvertToInt(xtlRuleSet.Selection[0]["PARENT_RULE_ID"].ToString()) == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9541"), oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    dr = ((DataView)(xtlRuleSet.Selection[0].TreeList).DataSource).ToTable().Rows[xtlRuleSet.Selection[0].Id];
                    iRuleId = Convert.ToInt32(dr["RULE_ID"].ToString());
                    if (oTools.ConvertToInt(dr["PARENT_RULE_ID"].ToString()) >= 0)
                        iRuleId = oTools.ConvertToInt(dr["PARENT_RULE_ID"].ToString());

                    frmQty = new frmUpdateEarnedQuantity(ref oTools, oDsRules);
                    frmQty.iTaskId = iTask_ID;
                    frmQty.iOrderId = iOrder_ID;
                    frmQty.iRuleId = iRuleId;
                    frmQty.iRuleSetId = iRulesetid;
                    frmQty.iProgressValueType = iProgressType;
                    // Convert.ToDecimal throws on an empty value, and the empty catch then ends
                    // the handler without showing the dialog.
                    frmQty.TaskLevelEarnedPercentage = Convert.ToDecimal(oDsTaskDetails_Nucleus.Tables[0].Rows[0]["PERCENT_COMPLETED"].ToString());
                    decimal dTaskCumQty;
                    dTaskCumQty = 0;
                    // Progress type 3 takes the cumulative figure from the selected rule row's
                    // EARNED_VALUE. Every other type uses the task's EARNED_QUANTITY. A parse
                    // failure leaves the figure at 0.
                    if (iProgressType == 3)
                        decimal.TryParse(dr["EARNED_VALUE"].ToString(), out dTaskCumQty);
                    else
                        decimal.TryParse(oDsTaskDetails_Nucleus.Tables[0].Rows[0]["EARNED_QUANTITY"].ToString(), out dTaskCumQty);
                    frmQty.TaskLevelCumQty = dTaskCumQty;
                    decimal dTotalForecasted;
                    dTotalForecasted = 0;
                    // The forecast comes from row 0 of the task details' second table and stays 0
                    // when parsing fails.
                    decimal.TryParse(oDsTaskDetails_Nucleus.Tables[1].Rows[0]["FORECASTED_VALUE"].ToString(), out dTotalForecasted);
                    frmQty.ForecastedQuantity = dTotalForecasted;
                    decimal.TryParse(oDsTaskDetails_Nucleus.Tables[0].Rows[0]["BUDGETED_QUANTITY"].ToString(), out dTaskTotalQuantity);
                    frmQty.TaskQuantity = dTaskTotalQuantity;
                    // The remaining quantity is set only when the budget exceeds the cumulative
                    // quantity. For example, 100 budgeted and 40 earned gives 60. With 120 earned,
                    // dRemainingQuantity is not assigned at all.
                    if (dTaskTotalQuantity > dTaskCumQty)
                        frmQty.dRemainingQuantity = dTaskTotalQuantity - dTaskCumQty;

                    frmQty.ShowDialog();
                    if (oNucleus_Task == null)
                        oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
                    taskProperties.Add(NucleusEnumerators.Task.TaskProperties.RuleSets);
                    string sMessage = string.Empty;
                    if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo,
                        taskProperties, ref oDsRules, ref sMessage)
                        != NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        throw new Exception(sMessage);
                    }

                    // After the reload, GetRuleDetails refreshes the view. The percentage handler
                    // calls GetRuleSet(true) instead.
                    GetRuleDetails();
                }
            }
            catch { }
            finally { xtlRuleSet.Validating += new CancelEventHandler(xtlRuleSet_Validating); }
        }

        /// <summary>
        /// When a rule date moves to a different day, replaces the edited value with that day's
        /// END_TIME from the order's calendar, falling back to DAY_END_TIME. It then stores the
        /// final value in odttimeRuleDate.
        /// </summary>
        private void rpiDate_EditValueChanging(object sender, ChangingEventArgs e)
        {
            
            cUtilities oUtilities = new cUtilities(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus iReturn;
            iReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.Error;
            string sErrMsg = string.Empty;
            DataSet dsFromResourceCalender = new DataSet();
            DateTime dtRuleDate = default(DateTime);
            DateTime dtOldRuleDate = default(DateTime);

            try
            {
                // new DateTime() is DateTime.MinValue, so oDtTimeActRuleDate is reset on every
                // edit.
                oDtTimeActRuleDate = new DateTime();
                // A null NewValue throws and is swallowed, leaving the edit as the user typed it.
                // A value that does not parse becomes DateTime.MinValue.
                DateTime.TryParse(e.NewValue.ToString(), out dtRuleDate);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtOldRuleDate);
                // Only the date parts are compared, so changing just the time on the same day
                // keeps the user's time. A null old value parses as MinValue, so a first pick
                // normally counts as a change.
                if (dtOldRuleDate.Date
                    != dtRuleDate.Date)
                {
                    iReturn = oUtilities.GetCalendarDetailsOfTheDay(dtRuleDate, iOrder_ID,
                        ref dsFromResourceCalender, ref sErrMsg);
                    if (iReturn == NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        if (dsFromResourceCalender != null && dsFromResourceCalender.Tables.Count > 0 && dsFromResourceCalender.Tables[0].Rows.Count > 0)
                        {
                            if (dsFromResourceCalender.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime dtTime;
                                DateTime.TryParse(dsFromResourceCalender.Tables[0].Rows[0]["END_TIME"].ToString(), out dtTime);
                                // The calendar end time replaces the new value, written in the
                                // local date-time format. An END_TIME that does not parse writes
                                // DateTime.MinValue.
                                e.NewValue = dtTime.ToString(oTools.sLocalDateTimeFormat);
                            }
                            else if (dsFromResourceCalender.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime dtTime;
                                DateTime.TryParse(dsFromResourceCalender.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out dtTime);
                                e.NewValue = dtTime.ToString(oTools.sLocalDateTimeFormat);
                            }
                        }
                    }
                }
                // The stored date is parsed back from the possibly rewritten value, so it carries
                // only what the format string kept.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeRuleDate);
                
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
