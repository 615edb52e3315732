/*
 * Gathers workflow team resources for a bulk task update, and holds the fields, constructors and
 * pass-through properties that the partial form shares. The bulk-update method reads the workflow
 * id from the workflow box's Tag and builds one key table each for group code, area code and
 * document genealogy. Each table comes from a single UI value or from the distinct values in
 * oDtTaskForMU. The method then walks every key combination, asks WBSTools for workflow users for
 * the matching task rows, and hands those rows and the returned DataSet to MappTaskBasedResourse.
 * A second method fetches TASK_ID/LOGIN_NAME pairs for a comma-separated id list through
 * oTools.GetData. Every constructor except the parameterless one sets oTools, which both methods
 * use for data access, error logging and the message title.
 */
using System;
using System.Windows.Forms;
#pragma warning disable 0612

namespace WorkBreakdown
{
 
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Collect Resourse Information for update
        /// </summary>
        private void CollectResourseInformationforTaskBulkUpdate()
        {
            
            // Each key table ends up with one int column named after its dimension, and its rows
            // are the key values the nested loop combines. oDtTaskForMU must contain SYSTEM_ID,
            // AREACODE_ID, DOC_GENO_KEY, IS_DOCUMENTTASK and CAN_UPDATE_WF, or the ToTable and
            // Select calls throw and the catch reports the error.
            System.Data.DataTable odtGroupCodes = new System.Data.DataTable();
            System.Data.DataTable oDtGenos = new System.Data.DataTable();
            System.Data.DataTable oDtAreaCodes = new System.Data.DataTable();
            System.Data.DataTable oDtIsDocTask = new System.Data.DataTable();
            System.Data.DataTable oDtTaskSelection = new System.Data.DataTable();

            System.Data.DataRow oDrNewRow = null;

            System.Data.DataSet oDsGroupCodesResources = new System.Data.DataSet();
            System.Data.DataSet oDsManagementTags = new System.Data.DataSet();
            System.Data.DataSet oDsTemp = new System.Data.DataSet();

            // These hold Select results. olDr_rowMngCodes is reused for the zero-key lookup in all
            // three key tables, so its value is only meaningful right after each lookup.
            System.Data.DataRow[] olDr_row = null;
            System.Data.DataRow[] oRowTaskWithGroupCode = null;
            System.Data.DataRow[] olDr_rowMngCodes = null;
            System.Data.DataRow[] olDr_rowAreaCodes = null;
            System.Data.DataRow[] ol_DrrowGenoInfo = null;
            
            // These stay 0 unless a UI value is supplied. int.TryParse also leaves them 0 when
            // that text isn't a number, and only positive values are later written into the task
            // copy.
            int iGroupCode = 0;
            int iAreaCode = 0;
            int iDocGenoKey = 0;


            // -1 stands for no workflow. It stays -1 when the Tag is missing or empty, and
            // TryParse sets it to 0 for non-numeric text, so the guard below catches both cases.
            int iWFId = -1;

            bool bIsDocExists = false;
            bool bIsTskExists = false;
            // This helper is local to the method and is released in the finally block. It is
            // separate from the form-level oWBSTools field.
            WBSTools oWBSTools = new WBSTools(ref oTools);
            // The three hour totals go by ref into every Get_UsersFromWorkflow call, so after the
            // loop they hold whatever the last call wrote.
            decimal dTotalHrs = 0;
            decimal dManHrs = 0;
            decimal dEngHrs = 0;
            string sError = string.Empty;
            
            try
            {
                // The Tag holds the workflow id as text. For example, a Tag of "42" gives iWFId
                // 42.
                if (txtWF.Tag != null && txtWF.Tag.ToString().Length > 0) int.TryParse(txtWF.Tag.ToString(), out iWFId);

                // Without a positive workflow id there is nothing to query, so the method returns
                // without a message. The finally block still runs.
                if (iWFId <= 0) return;

                // GROUP CODES
                if (GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) == null || GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length == 0)  //filter
                    odtGroupCodes = new System.Data.DataView(oDtTaskForMU).ToTable(true, new string[] { "SYSTEM_ID" });
                else
                {
                    // This branch runs when the UI supplies a group code. The table then holds
                    // only that one value, and the task copy below is overwritten to match it.
                    // When the UI value is null or empty, the branch above takes the distinct
                    // SYSTEM_ID values of oDtTaskForMU instead, so rows 5, 5 and null give 5 and
                    // null.
                    int.TryParse(GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out iGroupCode);
                    // The column is added by hand because a new DataTable has no schema, unlike
                    // the table returned by ToTable.
                    odtGroupCodes.Columns.Add("SYSTEM_ID", typeof(int));
                    oDrNewRow = odtGroupCodes.NewRow();
                    oDrNewRow["SYSTEM_ID"] = iGroupCode;
                    odtGroupCodes.Rows.Add(oDrNewRow);
                }

                // AREA CODES
                if (GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) == null || GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length == 0)   //bulk updatemode
                    oDtAreaCodes = new System.Data.DataView(oDtTaskForMU).ToTable(true, new string[] { "AREACODE_ID" });
                else
                {
                    // The area code follows the same rule as the group code: a UI value gives a
                    // single-row table, otherwise the distinct AREACODE_ID values of the tasks are
                    // used.
                    int.TryParse(GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out iAreaCode);
                    oDtAreaCodes.Columns.Add("AREACODE_ID", typeof(int));
                    oDrNewRow = oDtAreaCodes.NewRow();
                    oDrNewRow["AREACODE_ID"] = iAreaCode;
                    oDtAreaCodes.Rows.Add(oDrNewRow);
                }
                
                //DOCUMENT GENEALOGY
                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) == null || GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length == 0) //filter
                    oDtGenos = new System.Data.DataView(oDtTaskForMU).ToTable(true, new string[] { "DOC_GENO_KEY" });
                else
                {
                    // The genealogy key follows the same rule: a UI value is parsed as an int key
                    // into a single-row table, otherwise the distinct DOC_GENO_KEY values of the
                    // tasks are used.
                    int.TryParse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out iDocGenoKey);
                    oDtGenos.Columns.Add("DOC_GENO_KEY", typeof(int));
                    oDrNewRow = oDtGenos.NewRow();
                    oDrNewRow["DOC_GENO_KEY"] = iDocGenoKey;
                    oDtGenos.Rows.Add(oDrNewRow);
                }
                
                //ISDOCTASK
                oDtIsDocTask = new System.Data.DataView(oDtTaskForMU).ToTable(true, new string[] { "IS_DOCUMENTTASK" });
                if (oDtIsDocTask != null && oDtIsDocTask.Rows.Count > 0)
                {
                    if (oDtIsDocTask.Select("ISNULL(IS_DOCUMENTTASK,0) = 1").Length > 0) bIsDocExists = true;
                    if (oDtIsDocTask.Select("ISNULL(IS_DOCUMENTTASK,0) = 0").Length > 0) bIsTskExists = true;
                }

                //PCS-45849 : Team allocation based on Group and Areacode
                oDtTaskSelection = oDtTaskForMU.Copy();
                // The marker column is added to the copy, so oDtTaskForMU keeps its schema.
                // Columns.Add throws if oDtTaskForMU already has a WF_RES_COLLECTED column. Both
                // loop filters require the column to be 0.
                oDtTaskSelection.Columns.Add("WF_RES_COLLECTED", typeof(int));

                // Overwriting each row's keys with the UI values makes the loop filters, which
                // compare against the single UI key, match every task. For example, with group
                // code 12 a row whose SYSTEM_ID is 3 becomes 12 and is matched by
                // "ISNULL(SYSTEM_ID,0) =12".
                for (int i = 0; i < oDtTaskSelection.Rows.Count; i++)
                {
                    // Only positive values override a key, so a 0 key leaves the task's own value
                    // in place.
                    if (iGroupCode > 0)
                        oDtTaskSelection.Rows[i]["SYSTEM_ID"] = iGroupCode;

                    if (iAreaCode > 0)
                        oDtTaskSelection.Rows[i]["AREACODE_ID"] = iAreaCode;

                    if (iDocGenoKey > 0)
                        oDtTaskSelection.Rows[i]["DOC_GENO_KEY"] = iDocGenoKey;

                    oDtTaskSelection.Rows[i]["WF_RES_COLLECTED"] = 0; // initialised by zero. After fect the orker step 1 resources will be mapped to 1.
                }
                // This commits the edits, so every row of the copy is Unchanged before the loop
                // queries it.
                oDtTaskSelection.AcceptChanges();
                //PCS-45849 : Team allocation based on Group and Areacode

                olDr_row = odtGroupCodes.Select("SYSTEM_ID IS NULL");
                // Null keys become 0 because the loop converts each key with Convert.ToInt32 on
                // its ToString. DBNull gives an empty string, which would throw FormatException. A
                // 0 key also matches the ISNULL(col,0) filters, so tasks with a null key are still
                // selected.
                if (olDr_row != null && olDr_row.Length > 0)
                {
                    for (int iR = 0; iR < olDr_row.Length; iR++)
                        olDr_row[iR]["SYSTEM_ID"] = 0;
                    odtGroupCodes.AcceptChanges();

                    //Check and delete duplicate
                    olDr_rowMngCodes = odtGroupCodes.Select("SYSTEM_ID = 0");

                    // If the distinct values held both null and 0, there are now two 0 rows. All
                    // but the first are removed so that combination is queried once. For example,
                    // {null, 0, 5} becomes {0, 0, 5} and then {0, 5}.
                    if (olDr_rowMngCodes != null && olDr_rowMngCodes.Length > 1)
                    {
                        // The loop starts at 1 to keep the first 0 row. Rows are removed by
                        // reference, so the array stays valid while it is walked.
                        for (int d = 1; d < olDr_rowMngCodes.Length; d++)
                            odtGroupCodes.Rows.Remove(olDr_rowMngCodes[d]);
                    }
                }
                else
                {
                    // This only applies when oDtTaskForMU had no rows. A single 0 key keeps the
                    // table non-empty, so the nested loop still runs once. A single-row UI table
                    // never reaches this case.
                    if (odtGroupCodes.Rows.Count <= 0)
                    {
                        oDrNewRow = odtGroupCodes.NewRow();
                        oDrNewRow["SYSTEM_ID"] = 0;
                        odtGroupCodes.Rows.Add(oDrNewRow);
                    }

                }

                // Area codes get the same null-to-0 step as group codes, so the Convert.ToInt32
                // calls in the loop never see DBNull.
                olDr_rowAreaCodes = oDtAreaCodes.Select("AREACODE_ID IS NULL");
                if (olDr_rowAreaCodes != null && olDr_rowAreaCodes.Length > 0)
                {
                    for (int iR = 0; iR < olDr_rowAreaCodes.Length; iR++)
                        olDr_rowAreaCodes[iR]["AREACODE_ID"] = 0;
                    oDtAreaCodes.AcceptChanges();

                    //Check and delete duplicate
                    olDr_rowMngCodes = oDtAreaCodes.Select("AREACODE_ID = 0");

                    // Any extra 0 rows left when the area codes held both null and 0 are removed,
                    // keeping the first.
                    if (olDr_rowMngCodes != null && olDr_rowMngCodes.Length > 1)
                    {
                        for (int d = 1; d < olDr_rowMngCodes.Length; d++)
                            oDtAreaCodes.Rows.Remove(olDr_rowMngCodes[d]);
                    }
                }
                else
                {
                    // An empty area table, which comes from an empty oDtTaskForMU, gets a single 0
                    // key so the loop body still runs.
                    if (oDtAreaCodes.Rows.Count <= 0)
                    {
                        oDrNewRow = oDtAreaCodes.NewRow();
                        oDrNewRow["AREACODE_ID"] = 0;
                        oDtAreaCodes.Rows.Add(oDrNewRow);
                    }
                }

                // Genealogy keys get the same null-to-0 step, since the document-task filter and
                // the workflow call both convert this key to an int.
                ol_DrrowGenoInfo = oDtGenos.Select("DOC_GENO_KEY IS NULL");
                if (ol_DrrowGenoInfo != null && ol_DrrowGenoInfo.Length > 0)
                {
                    for (int iR = 0; iR < ol_DrrowGenoInfo.Length; iR++)
                        ol_DrrowGenoInfo[iR]["DOC_GENO_KEY"] = 0;
                    oDtGenos.AcceptChanges();

                    //Check and delete duplicate
                    olDr_rowMngCodes = oDtGenos.Select("DOC_GENO_KEY = 0");

                    // Any extra 0 rows left when the genealogy keys held both null and 0 are
                    // removed, keeping the first.
                    if (olDr_rowMngCodes != null && olDr_rowMngCodes.Length > 1)
                    {
                        for (int d = 1; d < olDr_rowMngCodes.Length; d++)
                            oDtGenos.Rows.Remove(olDr_rowMngCodes[d]);
                    }
                }
                else
                {
                    // An empty genealogy table gets a single 0 key so the inner loop runs at least
                    // once for each group and area pair.
                    if (oDtGenos.Rows.Count <= 0)
                    {
                        oDrNewRow = oDtGenos.NewRow();
                        oDrNewRow["DOC_GENO_KEY"] = 0;
                        oDtGenos.Rows.Add(oDrNewRow);
                    }

                }
                //MD check eng/man hours and calculate
                for (int iRowControl = 0; iRowControl < odtGroupCodes.Rows.Count; iRowControl++)
                {
                    // The loop visits every group × area × genealogy combination. For example, 2
                    // group keys, 3 area keys and 2 genealogy keys give 12 passes, each running
                    // two Select queries on the task copy.
                    for (int iManagementCode = 0; iManagementCode < oDtAreaCodes.Rows.Count; iManagementCode++)
                    {
                        for (int IGenos = 0; IGenos < oDtGenos.Rows.Count; IGenos++)
                        {
                            //TaskSelection WithDocType
                            oRowTaskWithGroupCode = oDtTaskSelection.Select("ISNULL(DOC_GENO_KEY,0) =" + Convert.ToInt32(oDtGenos.Rows[IGenos]["DOC_GENO_KEY"].ToString()) + " AND ISNULL(SYSTEM_ID,0) =" + Convert.ToInt32(odtGroupCodes.Rows[iRowControl]["SYSTEM_ID"].ToString()) + " AND ISNULL(AREACODE_ID,0)=" + Convert.ToInt32(oDtAreaCodes.Rows[iManagementCode]["AREACODE_ID"].ToString()) + " AND ISNULL(IS_DOCUMENTTASK,0) = 1 AND ISNULL(CAN_UPDATE_WF,0) = 1 AND ISNULL(WF_RES_COLLECTED,0) = 0 ");

                            // The workflow is queried only when at least one document task that
                            // can update its workflow matches all three keys.
                            if (oRowTaskWithGroupCode != null && oRowTaskWithGroupCode.Length > 0)
                            {
                                // The error text is cleared before each call so a message left by
                                // an earlier MappTaskBasedResourse call is not read as a failure
                                // of this one.
                                sError = string.Empty;
                                // The call gets true with the genealogy key for document tasks,
                                // plus the form's iOrderId and the group and area keys.
                                // oDsResources and oDsGroupCodesResources are passed by ref, so
                                // the call can replace the DataSets they hold.
                                oWBSTools.Get_UsersFromWorkflow(iWFId,0,0, true, Convert.ToInt32(oDtGenos.Rows[IGenos]["DOC_GENO_KEY"].ToString()), iOrderId, Convert.ToInt32(odtGroupCodes.Rows[iRowControl]["SYSTEM_ID"].ToString()), Convert.ToInt32(oDtAreaCodes.Rows[iManagementCode]["AREACODE_ID"].ToString()), 0, ref dTotalHrs, ref dEngHrs, ref dManHrs, ref oDsResources, ref oDsGroupCodesResources, ref oDsTemp, ref sError);
                                // Any error text ends the whole method through the catch, so the
                                // remaining combinations are not processed.
                                if (!string.IsNullOrEmpty(sError)) throw new Exception(sError);
                                // The matched rows and the group-code DataSet from the call are
                                // passed on. The row array is passed by ref, so the call can
                                // replace it.
                                MappTaskBasedResourse(ref oRowTaskWithGroupCode, oDsGroupCodesResources, ref sError);
                            }

                            //TaskSelection WithOutDocType
                            oRowTaskWithGroupCode = oDtTaskSelection.Select("ISNULL(SYSTEM_ID,0) =" + Convert.ToInt32(odtGroupCodes.Rows[iRowControl]["SYSTEM_ID"].ToString()) + " AND ISNULL(AREACODE_ID,0)=" + Convert.ToInt32(oDtAreaCodes.Rows[iManagementCode]["AREACODE_ID"].ToString()) + " AND ISNULL(IS_DOCUMENTTASK,0) = 0 AND ISNULL(CAN_UPDATE_WF,0) = 1 AND ISNULL(WF_RES_COLLECTED,0) = 0 ");

                            // Non-document tasks are matched on group and area only. Because this
                            // query sits inside the genealogy loop, it runs again for each
                            // genealogy row with the same group and area filter.
                            if (oRowTaskWithGroupCode != null && oRowTaskWithGroupCode.Length > 0)
                            {
                                sError = string.Empty;
                                // The call gets false and a genealogy key of 0, with the same
                                // order id, group and area keys as the document-task call.
                                oWBSTools.Get_UsersFromWorkflow(iWFId,0,0, false, 0, iOrderId, Convert.ToInt32(odtGroupCodes.Rows[iRowControl]["SYSTEM_ID"].ToString()), Convert.ToInt32(oDtAreaCodes.Rows[iManagementCode]["AREACODE_ID"].ToString()), 0, ref dTotalHrs, ref dEngHrs, ref dManHrs, ref oDsResources, ref oDsGroupCodesResources, ref oDsTemp, ref sError);
                                // As above, error text from the workflow call stops all further
                                // combinations.
                                if (!string.IsNullOrEmpty(sError)) throw new Exception(sError);
                                // The non-document matches are mapped with the DataSet this call
                                // just returned.
                                MappTaskBasedResourse(ref oRowTaskWithGroupCode, oDsGroupCodesResources, ref sError);
                            }
                        }
                    }
                }
            }

            catch (Exception exp)
            {
                // The message box shows the exception message titled with the application name.
                // The error is logged under the label CollectResourseInformation, and logging
                // failures are swallowed so the catch itself cannot throw.
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "CollectResourseInformation", this.Name, "frmTaskDetails"); }
                catch { }
            }

            finally
            {
                // The finally block runs on every exit, including the early return for a missing
                // workflow id. It only drops local references and leaves form fields such as
                // oDsResources untouched.
                odtGroupCodes = null;
                oDtAreaCodes = null;
                oDtGenos = null;
                oDtIsDocTask = null;
                oDrNewRow = null;
                oDsGroupCodesResources = null;
                oDsManagementTags = null;
                oDsTemp = null;
                olDr_row = null;
                oRowTaskWithGroupCode = null;
                olDr_rowMngCodes = null;
                olDr_rowAreaCodes = null;
                ol_DrrowGenoInfo = null;
                oWBSTools = null;
                oDtTaskSelection = null;
            }

            return;
        }
        /// <summary>
        /// Bulk update - Team allocation
        /// </summary>
        /// <param name="sTaskList"></param>
        /// <param name="oDsResourse"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        private int collectResourseInformationfromDurTable(string sTaskList, ref System.Data.DataSet oDsResourse, ref string rsErr)
        {
            // The method returns 1 on success or when there is nothing to fetch, and -1 otherwise.
            // Fetched rows land in oDsResourse through GetData, and GetData's error text reaches
            // the caller through rsErr.
            string[] sSql = new string[1];
            int iReturn = -1;
            try
            {
                // An empty list counts as success and leaves oDsResourse untouched. A null list
                // throws NullReferenceException, which the catch turns into -1.
                if ((sTaskList.Length == 0))
                    return 1;
                System.Collections.Generic.List<string> oTaskIds = new System.Collections.Generic.List<string>();
                // Only entries that parse as int are kept, re-written with int.ToString, so the IN
                // list holds nothing but numbers. For example, "12, 7,abc" gives "12,7".
                foreach (string sTaskIdItem in sTaskList.Split(','))
                {
                    int iTaskIdValue = 0;
                    if (int.TryParse(sTaskIdItem.Trim(), out iTaskIdValue)) oTaskIds.Add(iTaskIdValue.ToString());
                }
                // A non-empty list with no valid id fails with -1 without querying, unlike the
                // empty-list case.
                if (oTaskIds.Count == 0)
                    return -1;
                // The statement text, including its leading "*," prefix, is passed to GetData as
                // written. It asks for the TASK_ID and LOGIN_NAME of each listed task.
                sSql[0] = "*,SELECT TASK_ID,LOGIN_NAME FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID IN (" + string.Join(",", oTaskIds.ToArray()) + ")";
                iReturn = oTools.GetData(oTools.Native, sSql,ref oDsResourse, ref rsErr);
                // Any GetData result other than 1 becomes -1. rsErr keeps whatever GetData wrote.
                if (!(iReturn == 1))
                    return -1;
                return 1;
            }
            catch (Exception ex)
            {
                // The exception message is stored in the form-level sErr field and logged under
                // this method's name. Logging failures are swallowed so -1 is still returned.
                sErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "collectResourseInformationfromDurTable", this.Name, "frmTaskDetails"); }
                catch { }
                return -1;
            }
            finally
            {
                sSql = null;
            }
        }
        // PCS-36857 - To get the series points from the control
        public System.Data.DataSet IntermediatePercentage
        {
            // This reads and writes oDsUpdated directly, so the caller and the form share the same
            // DataSet object. The field starts null.
            get
            { return oDsUpdated; }
            set
            { oDsUpdated = value; }
        }

        private bool _bTaskWorkSApace = false;
        public bool bTaskWorkSApace
        {
            get
            { return _bTaskWorkSApace; }
            set
            { _bTaskWorkSApace = value; }
        }

        #region Events

        public event UpdateEventHandler UpdateEvent;
        public event UpdateFromDisplayPane UpdateDetails;
        public event DisplayHeaderInfoDelegate DisplayHeaderInfoEvent;
        
        
        #endregion

        private int iActionItemId = -1;
        public int IRelatedActionItemId
        {
            get { return iActionItemId; }
            set { iActionItemId = value; }
        }

        /// <summary>
        /// Progress and closure default to NumericProgress until a caller sets the property.
        /// </summary>
        private Shared.NucleusEnumerators.Task.ProgressClosureValues eProgressAndClosure = Shared.NucleusEnumerators.Task.ProgressClosureValues.NumericProgress;
        public Shared.NucleusEnumerators.Task.ProgressClosureValues EProgressAndClosure
        {
            get {return eProgressAndClosure;}
            set {eProgressAndClosure=value;}
        }

        private bool isCallFrmCustomDll = false;
        public bool CallFrmCustomDll
        {
            get { return isCallFrmCustomDll; }
            set { isCallFrmCustomDll = value; }
        }

        //CR ID : 30112 - Integration of Documin bulk update mode to common client
        /// <summary>
        /// Usage to gird view refresh
        /// </summary>
        private System.Data.DataSet oDsWrenchLOVLoad = new System.Data.DataSet();
        private Utilities.GridViewRefreshHelper gridViewRefreshHelper = null; 

        //PCS-46909 : To save the graph type only on form close
        private bool bIsSavedgridstate = false;
        private bool bIsStartWF = false;
        int i = -1;
        //PCS-46210 : Manage dropdown(Decipline, Doctype and drawntype) with project based tables and add in column chooser
        System.Data.DataTable oDtSelectedLOVs = new System.Data.DataTable();

        //CR ID : 30281 - performance fix for load time
        private bool bOnload = false;

        //PCS-44833 : introduce a flag to avoid boundto and repeated whole grid data refresh on cell value change
        private bool IsRefAddOrRemoved = false;
        
        private bool bRootLevel = false;
        private bool bUpdateQuantity = false;
        public int iDecimalPercentageValue = -1;
        System.Data.DataSet oDsDecimalPlaceProject = new System.Data.DataSet(); // PCS-31604 decimal place

        //PCS-47506: To load default view configured for application gen view and secondary grp
        private int iGenDefaultViewId = -1;
        private int iPrimaryGrp = -1;
        private System.Data.DataSet oDsDefaultView = new System.Data.DataSet();
        private System.Data.DataSet oDsDefaultViewsList = new System.Data.DataSet(); //PCS-55175 New method to load default view

        private bool bRestrict = false; // PCS-47895 : Lock grid after save
        private bool bGetdefault = false;
        private bool bApplyorOK = false;// PCS-47803:  Column Chooser should be triggered only for save as icon. 
        private Nucleus_GateWay.cWorkBreakdownStructure oNucleus_Task = null;
        private int iParallel = 0;
        private int iQuantity = 0;
        private System.Data.DataSet oDsUpdated = null;        
        private System.Data.DataSet oDsChildRules = new System.Data.DataSet();
        
        //PCS-44568 - Big Shots
        private bool b_CanEditWbs = false;
        private bool b_CanEditTask = false;
        private bool b_Active_CurrentStageUser = false;
        private string sDenyWbsEditMsg = string.Empty;
        private string sDenyTaskGenoMsg = string.Empty;
        private string sDenyCurrentStageMsg = string.Empty;
        private string sDenyOldRevisionMsg = string.Empty;

        private System.Data.DataSet oDsRelationship = null;

        private frmTaskHierarchycs oFrmHierarchy = null;

        private frmTaskLog oFrmLog = null;
        private Nucleus_GateWay.cWorkBreakdownStructure oNucleusWBS = null;       
        private WBSFunctions oWBSFunctions = null;
        private Utilities.WBSPublicTools oWBSPublicTools = null;
        private WBSTools oWBSTools = null;
        private WSecurity.CSecurity oSecurityCSecurity = null;
        private Utilities.WBSPublicTools oUtilWBSPublicTools = null;
        private Utilities.OrderTools oUtilOrderTools = null;
        private Workflow.cWorkFlow ocWorkFlow = null;
        private Workflow.CommonSearch oWFCommenSearch = null;
        private Workflow.frmWorklfowPreview ofPreview = null;
        private LevelManager.LevelTools oLevelTools = null;
        private MOM.MOMTools oMOM_MOMTools = null;
        private MOM.ManageMOM oManageMOM = null;
        private CustomProperties.Custom oCustom = null;
        private CustomProperties.frmCUstomCharValues oFrmCustom = null;

        private int iplanstart = 0, iplanfinish = 0, ischstart = 0, ischfinish = 0;

        private bool isforScheduledDate = false;
        private bool isforPlanningDate = false;
        private bool isFrmSave = false;

        private int iTaskGenoChanges = 0;
        private int iLoadedSchedule = 0;
        public int iTaskRevNo = -1;
        public int iOrder_ID = 0;
        private int iUpdateSucceeded = 0;
        private int iPlanDateChanged = -1;
        private int iScheduleDateChanged = -1;
        private int iAdjacentTaskId = 0;

        public int iRefresh = 0;  // for refresh in vendor,client,task
        private int iMOMCnt = 0;  // for refreshing from frmmom

        private int iModifiedStartDate = 0;
        private int iModifiedFinishDate = 0;
        private int iTab_Relationship = 0, iTab_Documents = 0, iTab_OldTask = 0, iTab_Correspondence = 0, iTab_Genealogy = 0, iTab_ActionItem = 0, iWorkflowTab = 0;
        private int iGuidedUnguided = -1,iWorkflowTeamId = -1;
        public int iCalledFromOutBox = 0, iCalledFromUsageInformation = 0;//remove unwanted tasks on scrolling.
        private int iNextPrevious = 0;
        private int iTaskStatus = 0;
        private int iTaskPosition = 0;
        private int iTaskRouting_ID = 0;
        private int iTaskRouting_SubID = 0;
        //public members for Task routing
        public int iWEIRoute = 1;
        public int iWEIShowDeliverable = 1;

        private int iTaskMannual = 0;

        public int iTaskidFocus = 0;
        public int iCalledSend = 0;//for opening Send dialog
        public int iCalledFromTaskWorkSpace = -1;
        public int iCalledFromWS = 0;
        public int iCalledFromPersonalFolder = 0;
        public int iCalledFromSenditems = 0;
        private int iFolderID = 0;
        public int iRefreshWSAftRoute = 0;
        public int iSummaryTask = 0;
        public int iTasklevel = 0;
        public int iIsForDocument = 0;
        public int IsExternal = 0;
        public int iWbsrevNo = -1;
        public int iIsForLinkOrRefer = 0;
        public int iIsCache = 0;
        public int iCallFromWBS = 0;
        private string sOriginDesc = string.Empty;
        
        public string sGenealogyString = "";
        public string sPartGenealogyString = "";
        public string sTaskName = "";
        public string sClientDocNo = "";
        public string sVendorDocNo = "";
        public string sOrderNo = "";
        public string sOrderDesc = string.Empty;
        public string sCalledFrom = string.Empty;
        public bool bRevised = false;
        public bool bWbsEdit = true;
        public bool bCancelled = false;
        public OperationMode eOperationMode = OperationMode.Add;
        public System.Data.DataSet oDsTaskAccessUsers = new System.Data.DataSet();
        public string sDocWF = string.Empty;
        public string sTskWF = string.Empty;
        public string sOrderNos = string.Empty;
        public string sOrderDescs = string.Empty;
        public string sOrderName = string.Empty;
        public int iOrderIds = 0;
        private string sOrderEnd = string.Empty;
        public int iDetachStatus = 0;
        private string sOrderStart = string.Empty;

        /// <summary>
        /// Every constructor calls InitializeComponent first. This overload also keeps the string
        /// in sSimpleTmp and the task-id array in iTmp.
        /// </summary>
        public frmTaskDetails(ref Shared.Tools roTools, ref string sSimple, ref int[] iOneTaskID)
        {
            InitializeComponent();
            oTools = roTools;
            sSimpleTmp = sSimple;
            iTmp = iOneTaskID;
        }

        /// <summary>
        /// This overload does not set oTools. Both methods above call oTools members, including
        /// inside their catch blocks.
        /// </summary>
        public frmTaskDetails()
        {
            InitializeComponent();
        }

        public frmTaskDetails(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// This stores the array in iTmp, as the three-argument string overload does.
        /// </summary>
        public frmTaskDetails(ref int[] iOneTaskId, ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
            iTmp = iOneTaskId;
        }

        /// <summary>
        /// This stores the array in iGetTaskIDs, not in iTmp as the overloads taking a single
        /// task-id array do.
        /// </summary>
        public frmTaskDetails(ref Shared.Tools roTools, ref int[] iGetAllTaskIds)
        {
            InitializeComponent();
            oTools = roTools;
            iGetTaskIDs = iGetAllTaskIds;
        }

        /// <summary>
        /// The mail flag is kept in iFromMail, which the IFromMail property also reads and writes.
        /// </summary>
        public frmTaskDetails(ref Shared.Tools roTools, int viFromMail)
        {
            InitializeComponent();
            oTools = roTools;
            iFromMail = viFromMail;
        }

        /// <summary>
        /// oDsTasks and oDsTasksOriginal end up holding the same DataSet object, so changes made
        /// through one show through the other until either field is reassigned. The task id is
        /// reset to 0, and the WBS id comes from the argument.
        /// </summary>
        public frmTaskDetails(ref Shared.Tools roTools, ref System.Data.DataSet roDsTasks, int iWBSID)
        {
            InitializeComponent();
            oTools = roTools;
            oDsTasksOriginal = roDsTasks;
            oDsTasks = oDsTasksOriginal;
            iTask_ID = 0;
            iWBS_ID = iWBSID;
        }

        public int FolderID
        {
            get { return iFolderID; }
            set { iFolderID = value; }
        }

        public int TaskPosition
        {
            get { return iTaskPosition; }
            set { iTaskPosition = value; }
        }

        public int TaskRouting_ID
        {
            get { return iTaskRouting_ID; }
            set { iTaskRouting_ID = value; }
        }

        public int TaskRouting_SubID
        {
            get { return iTaskRouting_SubID; }
            set { iTaskRouting_SubID = value; }
        }
        /// <summary>
        /// This holds the message written by collectResourseInformationfromDurTable's catch block.
        /// </summary>
        private string sErr = string.Empty;
        public int ITask_ID
        {
            get { return iTask_ID; }
            set { iTask_ID = value; }
        }

        public int IWBS_ID
        {
            get { return iWBS_ID; }
            set { iWBS_ID = value; }
        }

        public int ISlNo
        {
            get { return iSlNo; }
            set { iSlNo = value; }
        }

        public int IParent_ID
        {
            get { return iParent_ID; }
            set { iParent_ID = value; }
        }

        public int IAdjacentTaskId
        {
            get { return iAdjacentTaskId; }
            set { iAdjacentTaskId = value; }
        }

        public int IFromMail
        {
            get { return iFromMail; }
            set { iFromMail = value; }
        }

        public string SOrderStart
        {
            get { return sOrderStart; }
            set { sOrderStart = value; }
        }
       
       
        
        public string SOrderEnd
        {
            get { return sOrderEnd; }
            set { sOrderEnd = value; }
        }

        /// <summary>
        /// This wraps the bMultiple_Update field.
        /// </summary>
        public bool bMultipleUpdate
        {
            get { return bMultiple_Update; }
            set { bMultiple_Update = value; }
        }
        /// <summary>
        /// The property is write-only and only sets bCallForWFdetails.
        /// </summary>
        public bool CallForWfDetals
        {
            set { bCallForWFdetails = value; }
        }
        public bool BIsCalledForOldRevision
        {
            get { return bIsCalledForOldRevision; }
            set { bIsCalledForOldRevision = value; }
        }
       
        public bool BTaskOkApply
        {
            get { return bTaskOkApply; }
            set { bTaskOkApply = value; }
        }
        
        /// <summary>
        /// oDsTasks is also a public field, so this property and the field are two routes to the
        /// same value.
        /// </summary>
        public System.Data.DataSet ODsTasks
        {
            get { return oDsTasks; }
            set { oDsTasks = value; }
        }
        public System.Data.DataSet ODsTasksOriginal
        {
            get { return oDsTasksOriginal; }
            set { oDsTasksOriginal = value; }
        }

        public System.Data.DataTable ODtNucleusTasks_OnLoad
        {
            get { return oDtNucleusTasks_OnLoad; }
            set { oDtNucleusTasks_OnLoad = value; }
        }

        /// <summary>
        /// This wraps iOrderId, which the bulk-update method passes to every Get_UsersFromWorkflow
        /// call. It is a different field from the public iOrder_ID.
        /// </summary>
        public int IORDER_ID
        {
            get { return iOrderId; }
            set { iOrderId = value; }
        }

        /// <summary>
        /// This wraps the public field iTaskRevNo, so setting either one changes the other.
        /// </summary>
        public int ITASK_REVNO
        {
            get { return iTaskRevNo; }
            set { iTaskRevNo = value; }
        }

        public bool BHAS_WF
        {
            get { return bHasWF; }
            set { bHasWF = value; }
        }

        /// <summary>
        /// The property is write-only and stores the given DataSet reference in oDsPFProps2Inherit.
        /// </summary>
        public System.Data.DataSet PFProps2Inherit
        {
            set
            {
                oDsPFProps2Inherit = value;
            }
        }

        # region "WF Funtional data members"

        /// <summary>
        /// This wraps oDsWFStages, which starts null.
        /// </summary>
        public System.Data.DataSet woDsWFStages
        {
            get { return oDsWFStages; }
            set { oDsWFStages = value; }
        }

        # endregion

      

        #region members

        public int iUpdateOperation = 1;

        public string sUpdatedTaskId = string.Empty;

        public int iPackageBasedProgress = 0;
        public bool bCalledFromOutlook = false;

        public int IsCalledfromWEI = 0;
        public decimal iTaskPercent = 0;
        public bool bScurve = false;

        public System.Data.DataSet oDsSeriesPoints = new System.Data.DataSet();
        public System.Data.DataSet oDsTempSeries = new System.Data.DataSet(); //PCS-27906

        #endregion

        #region Privatemembers

        //CR ID : 30112 - Integration of Documin bulk update mode to common client
        private System.Data.DataSet oDsGenoInfo = null;
        private System.Data.DataSet oDsTaskBasedResourse = null;

        private System.Data.DataSet oDsCharacters = null;
        private System.Data.DataSet oDsShowWorkflow = new System.Data.DataSet();
        public System.Data.DataSet oDsTasks = null;
        private System.Data.DataSet oDsTasksOriginal = null;
        /// <summary>
        /// This DataSet is passed by ref to every Get_UsersFromWorkflow call in the bulk-update
        /// method, so the object held here can be replaced by those calls.
        /// </summary>
        private System.Data.DataSet oDsResources = new System.Data.DataSet();
        private System.Data.DataSet oDsResGrpDetails = new System.Data.DataSet();
        private System.Data.DataSet oDsObjects = null;
        private System.Data.DataSet oDsCorrespondence = null;
        private System.Data.DataSet oDsForecast = null;

       
        private System.Data.DataRow oDrTaskRow = null;
        
        private System.Data.DataSet oDsWFStages = null;
        private System.Data.DataSet oDsOrderDuration = null;
       
        private System.Data.DataSet oDsActionDtl = new System.Data.DataSet();
        
        
      
        private System.Data.DataSet oDsTaskMapFields = new System.Data.DataSet();
        private string sControlPath = string.Empty;
        private string sShowRuleCriteria = string.Empty;
        private string sOldAppReqCode = string.Empty;
        private string sOldAppReqDesc = string.Empty;

        private bool bIsVendorDocApply = false;
        private bool bIsSatartDateApply = false;
        private bool bIsSatartDateFinishApply = false;
        private bool bIsFinishDateApply = false;
        private bool bIsFinishDateFinishApply = false;
        private bool bIsSchDateChanged = false;
        private bool bIsSubTask = false;
        private bool bWorkflowTab = false;
        private bool bTaskOkApply = false;


        private int iDoNotCalculateBudgetted = 0; //remove unwanted tasks on scrolling.

        private int iTaskCompleted = 0;
        private bool bWorkflowCompleted = false;
        private bool bCallForWFdetails = false;
        private bool bIsCalledForOldRevision = false;
        private int iShowMessage = -1;
        private bool IsFromWEITaskSequence = false;
        private int IsUpdatable = 1;

       
        private int iDocGeno=0, iTskGeno=0;

        #region "Vendor Revision"
        private int iOldDocGenokey = -1;
        private int iOldTaskGenokey = -1;
        private string sOldSheetNo = string.Empty;
        #endregion

        private int iCompleteTask = 1;
        private int iStartWF = 1;

        private System.Data.DataSet oDsSchedules = new System.Data.DataSet(); //PCS-39718 - copyScheduleRules

        public bool bCalledFromTask = false;

        private System.Data.DataSet oDsCustomLov = null;
       
        private System.Data.DataSet oDsRuleSet = new System.Data.DataSet();

        private bool isShowMessage = false; // function overload check

        //PCS-46781-Combining schedule and start date popup
        private System.Data.DataSet oDsScheduledDetails = new System.Data.DataSet();

        #region "WF Funtional data members"

        /// <summary>
        /// on exit action saving
        /// </summary>
        private System.Data.DataSet oDsUpdateFlag = new System.Data.DataSet();
        private System.Data.DataSet oDsClientUpdateFlag = new System.Data.DataSet();
        private System.Data.DataSet oDsVenderUpdateFlag = new System.Data.DataSet();
        private string sOldVendorDocNumber = string.Empty;

        private int iTaskLoad = -1;

        //PCS-TABORDER
        private bool bRetainOpenedTab = false;


        public System.Data.DataSet oDsWorkflow = new System.Data.DataSet();

        #endregion

        private System.Data.DataSet oDsRules = new System.Data.DataSet();

        #endregion

        #region Events

        

        //PCS-45937
        public System.Data.DataTable oDtTaskForMU = new System.Data.DataTable();
        public bool bTaskWindowforShowinWbs = false;

       
        #endregion

        private System.Data.DataSet oDsCustomLovValues = null;

        private int iAdminAccess = -1;
        private int iCounter = 0;

        //fromdatachanged
        private int iObjectType = -1;
        /// <summary>
        /// Nullable fields that start at -1 have HasValue true from the start, so -1 rather than
        /// null is their initial value.
        /// </summary>
        private System.Nullable<int> iObjectId = -1;
        private System.Nullable<int> iRevNo = -1;

        private string sTaskList = string.Empty;

        private int iRulesetid = -1, iUpdate=1;

        private System.Data.DataTable oDtHelps = null;

        #region Popup Menu Grid
        private System.Data.DataSet oDsRelatedFiles = new System.Data.DataSet(); // ATP
        #endregion

        private System.Data.DataSet oDsFields = new System.Data.DataSet();

        //Indexchangedissue      
        public bool bNotConsiderSelectedIndex = false;

        //PCS-30216
        private bool bParallel = false;
        private System.Data.DataSet oDsRuleLocal = null;
        /// <summary>
        /// The path is built when the form object is created, from the folder of the running
        /// executable.
        /// </summary>
        private string sCurrentViewFilePath = Application.StartupPath + "\\CurrentScheduledTabGridView.XML";
        private string sCurrentViewRuleSeq = string.Empty;
        private string sCurrentViewRuleParallel = string.Empty;
        private string sCurrentViewRuleQuantity = string.Empty;
        private string sCurrentViewRuleHybrid = string.Empty;

        private string sDefaultViewRuleSeq = string.Empty;
        private string sDefaultViewRuleParallel = string.Empty;
        private string sDefaultViewRuleQuantity = string.Empty;
        private string sDefaultViewRuleHybrid = string.Empty;

        private System.Data.DataSet oDsExistingTaskRules = null;

        private System.Data.DataSet oDsPFProps2Inherit = null; // PCS-49315 - Auto Inheritance of Project Filter properties from EDMI

        //PCS-46870 - Clear dates in schedule TAB
        private System.Collections.Generic.List<int> oListClearDates = new System.Collections.Generic.List<int>();
        private System.Data.DataTable oDStemp = new System.Data.DataTable();

        //PCS-50261 - Summary scurve 
        private int iGenoKey = -1;
        private string sGenString = string.Empty;

        private int iProgressType = -1;
        private int iScheduleOnly = 0;

        //PCS-51323
         private System.Data.DataTable oDtPartGenealogy = null;

        //PCS-55769 : cached task tab ds
        private System.Data.DataSet oDsTaskSchema_Nucleus = null;
        private System.Data.DataTable oDtNucleusTasks_OnLoad = null;
        public int ScheduleAndStartCombined_CachedOperation = -1;

        //pcs-56737
        private System.Data.DataTable oDtASC = null;
        private System.Data.DataTable oDtLCS = null;
        private System.Data.DataTable oDtCustomiseTabs = null;//PCS-61378 Admin Tab preferences setting
        //PCS-60979
        private Shared.Enumerators.AddFileType eAddFileType = Shared.Enumerators.AddFileType.FromFile;
        private string sFilePath = string.Empty;
        private System.IO.FileInfo tempFile = null;
        private string sAddDocFilePath = string.Empty;
        private string sFileInfo = string.Empty;
        private string sTempfile = string.Empty;
        private string[] files = null;
        
        // PCS-61091 : To Enable or disable the controls in the General Tab
        private bool bOnce = true;
        private bool bOnceforDate = true;
   
        private DevExpress.Utils.ToolTipTitleItem ttTitleItem = new DevExpress.Utils.ToolTipTitleItem();
        private DevExpress.Utils.ToolTipItem ttTooltip = new DevExpress.Utils.ToolTipItem();
        private DevExpress.Utils.SuperToolTip sTooltip = new DevExpress.Utils.SuperToolTip();

        private string sUICErr = string.Empty;

        private bool CalledFromLoadMultipleTaskDetails = false; //PCS-61625
        public bool bCallFromWBS = false;
        private bool bAskRuleSetPrompt = true;//PCS-63825, Action Item - AMR
        
        private Nucleus_GateWay.cSecurity oNucSecurity = null;
        private Shared.NucleusEnumerators.ReturnCode_Nucleus eSuccess = Shared.NucleusEnumerators.ReturnCode_Nucleus.SettingDataRowFailed;

        private string sNumDocNo = string.Empty;//PCS-66666 String.Empty
        private string sNumClientDocNo = string.Empty;
        private string sNumVenderDocNo = string.Empty;
        /// <summary>
        /// The path is built when the form object is created, under the per-user local application
        /// data folder, with a Cache subfolder.
        /// </summary>
        private string sCacheFileName = Application.LocalUserAppDataPath + "\\Cache\\TabOrderforWBS_SavedInCache.xml";
        private string sOldDocNumber = string.Empty;       
        private string sOldClientDocNumber = string.Empty;

        private bool bTabResource = false;
        
        //rpi start implementation
        private int x = 3, y = 3;
        private int iViewID = 0;
        private int iViewType = 1;//PCS-67770
        private int iPersonalizedViewID = -1;
        private int iPersonalise = -1;//PCS-70211
        private bool bIsPersonalizedView = false;
        private bool bReloadPersonaliseView = false;
        private int iSelectedViewID = 0;
        private string srpiButtonCalledFrom = string.Empty;
        private int isGuided = 1;
        //rpi end
        private int iChkBudDurAsCustWeight = -1;
        private int iDateModified = 0;
        private int iRouteEnabled = 0;
        
        #region WF
        private bool bResoursefromResoursefool = false;
        int iDragAttach = -1;

        private bool bIsParentTask = false;

        #endregion

        private int[] iTaskId = null;

        private bool bNeedToUpdateCW = false;
        private bool bUpdateParentId = false;
        private bool bBypassOnStartWf = false;

        private int iTab_Objects = 0, iTab_Forecast = 0;

        private bool bAssignWf_FromApproveCancelled = false;
        public System.Data.DataSet oDsCopyTaskRes = new System.Data.DataSet(); 

        public System.Data.DataSet oDsTaskLinkDocWf = new System.Data.DataSet();
        private bool bAssignFromApprove = false; // PCS-75068

        private Utilities.DocumentTools oU_DocumentTools = null;
        private DevExpress.XtraCharts.ChartControl oChartControl = null;//PCS-85517
        private DevExpress.Utils.ToolTipController tltpcntrlr = new DevExpress.Utils.ToolTipController();
        private System.Drawing.Point oMousePnt = new System.Drawing.Point();

        private bool bLegendMouseDown = false; // PCS-78134
        private int eLegendX = 0;
        private int eLegendY = 0;
       
    }
}
#pragma warning restore 
