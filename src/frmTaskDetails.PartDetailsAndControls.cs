/*
 * Handles part, BOM, genealogy and workflow-stage actions on the task details form, and sets up
 * its controls when it loads. The part and BOM actions read the one selected row of the focused
 * document grid, open a detail view, and then call Display_Documents to refresh the grid. The
 * genealogy and stage-percentage code share state with the rest of the form: the task row
 * oDrTaskRow, the rule-stage dataset oDsRules bound to xtlRuleSet, and field values read and
 * written through GetValue/SetValue. load_manual_wf fills oDsRules, and Stage_Percentage_Update
 * later adds or stamps manual stage rows in it. Each method catches its own exceptions; most log
 * them through oTools.ErrorLog and ignore any failure of the logging itself.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Selection;
using Lassalle.Flow;
using lassalleFlow = Lassalle.Flow;
using UserLibrary = Shared;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {

        //*****************************************************************************//
        //	WorkPlan(Task) Details : START -----     
        //******************************************************************************//

        private void ViewBOMDetails()
        {
            // Works only when BOM integration is on (IntegrateBOM == 1) and exactly one row is
            // selected in the focused grid view; any other selection count returns without doing
            // anything.
            DataRow oDr = null;
            int iObjID = -1;
            string sObjNo = string.Empty;
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGrid = (gdcDoc.FocusedView) as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGrid != null && oTools.IntegrateBOM == 1)
                {
                    //ONLY a single row.
                    if (oGrid.SelectedRowsCount == 1)
                    {
                        oDr = oGrid.GetDataRow(oGrid.GetSelectedRows()[0]);
                        if (oDr != null)
                        {
                            // An empty OBJECT_ID leaves iObjID at -1, and an empty OBJ_NO leaves
                            // sObjNo empty; either one blocks the call below.
                            if (oDr["OBJECT_ID"].ToString().Length > 0) iObjID = Convert.ToInt32(oDr["OBJECT_ID"].ToString());
                            sObjNo = oDr["OBJ_NO"].ToString();
                        }
                        if (iObjID > 0 && sObjNo.Length > 0)
                        {
                            // Both the id and the number must be valid before the BOM view opens;
                            // afterwards the document grid is reloaded so any changes show up.
                            oTools.oIShowObj.ViewBOMDetails(iObjID, sObjNo);
                            this.Display_Documents();
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception exc)
            {
                // The user sees the message first and the error is logged after; a failure while
                // logging is swallowed so it cannot raise a second error.
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "ViewBOMDetails", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                oDr = null;
            }
        }

        /// <summary>
        /// Finds the part behind the single selected grid row and opens its details. A BOM row is
        /// resolved to the parent part of that BOM with a query, while a Part row is used as it is.
        /// Unlike ViewBOMDetails, errors here are only logged and never shown to the user.
        /// </summary>
        private void DisplayPartDetails()
        {
            DataRow oDr = null;
            int iObjId = -1;
            int iPartId = -1;
            int iObjectType = -1;
            string sPartNo = string.Empty;
            string sErrMsg = string.Empty;
            string[] sSqlArr = new string[1];
            System.Data.DataSet oDs = new DataSet();

            try
            {
                
                DevExpress.XtraGrid.Views.Grid.GridView oGrid = (gdcDoc.FocusedView) as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGrid != null)
                {
                    //ONLY a single row.
                    if (oGrid.SelectedRowsCount == 1)
                    {
                        oDr = oGrid.GetDataRow(oGrid.GetSelectedRows()[0]);
                        if (oDr != null)
                        {
                            // Missing OBJECT_ID or OBJECT_TYPE values stay at -1, which fails both
                            // type checks below, so nothing opens.
                            if (oDr["OBJECT_ID"].ToString().Length > 0) iObjId = Convert.ToInt32(oDr["OBJECT_ID"].ToString());
                            if (oDr["OBJECT_TYPE"].ToString().Length > 0) iObjectType = Convert.ToInt32(oDr["OBJECT_TYPE"].ToString());
                        }

                        // The BOM lookup runs only with BOM integration on; a BOM row with
                        // integration off falls through without setting a part.
                        if (iObjId > 0 && iObjectType == (int)Shared.Enumerators.Objects.BOM && oTools.IntegrateBOM == 1)
                        {
                            // Joins PART_MASTER to BOM_HDR on PARENT_PART_ID, so BOM id 12 yields
                            // the part that heads BOM 12; DISTINCT removes duplicate header rows.
                            sSqlArr[0] = "*,SELECT DISTINCT PART_ID,PART_NO FROM PART_MASTER PM INNER JOIN BOM_HDR BH ON PM.PART_ID=BH.PARENT_PART_ID WHERE BH.BOM_ID =" + iObjId;
                            // GetData reports success with 1; any other result leaves iPartId at
                            // -1 and sPartNo empty, so no form opens.
                            if (oTools.GetData(oTools.Native, sSqlArr, ref oDs, ref sErrMsg) == 1)
                            {
                                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                                {
                                    // Only the first result row is used; the column checks keep a
                                    // result without the expected columns from throwing.
                                    if (oDs.Tables[0].Columns.Contains("PART_ID") && oDs.Tables[0].Rows[0]["PART_ID"].ToString().Length > 0)
                                    {
                                        iPartId = Convert.ToInt32(oDs.Tables[0].Rows[0]["PART_ID"].ToString());
                                    }
                                    if (oDs.Tables[0].Columns.Contains("PART_NO"))
                                    {
                                        sPartNo = oDs.Tables[0].Rows[0]["PART_NO"].ToString();
                                    }
                                }
                            }
                        }
                        else if (iObjId > 0 && iObjectType == (int)Shared.Enumerators.Objects.Part)
                        {
                            iPartId = iObjId;
                            sPartNo = oDr["OBJ_NO"].ToString();
                        }
                        // Part integration (IntegratePart == 1) is checked only here, so a BOM
                        // lookup can run and still open nothing when part integration is off.
                        if (iPartId > 0 && sPartNo.Length > 0 && oTools.IntegratePart == 1)
                        {
                            OpenPartDetails(iPartId, sPartNo);
                            this.Display_Documents();
                        }
                    }
                    else
                    {
                        return;
                    }
                }

            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "DisplayPartDetails", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                oDr = null;
                sSqlArr = null;
                oDs = null;
            }
        }

        /// <summary>
        /// The caption "Part-" plus the part number is the key shared by ShowExistingForm and the
        /// new form's Text. A new modal part form is created only when ShowExistingForm returns
        /// less than 1 for that caption.
        /// </summary>
        private void OpenPartDetails(int iPartId, string sPartNo)
        {
            Shared.UIOperations oUIOperations = new Shared.UIOperations();

            try
            {
                if (oUIOperations.ShowExistingForm("Part-" + sPartNo) < 1 && iPartId > 0)
                {
                    PartMaster.frmPartDetails oFrm = new PartMaster.frmPartDetails(iPartId, ref oTools);
                    oFrm.Text = "Part-" + sPartNo;
                    // ShowDialog blocks until the part form closes, so callers such as
                    // DisplayPartDetails refresh the document grid only after the user is done
                    // with it.
                    oFrm.ShowDialog();
                }
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "OpenPartDetails", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                oUIOperations = null;
            }
        }

        #region Tab Genealogy
        /// <summary>
        /// Opens the part genealogy search and copies the chosen genealogy into the form fields and
        /// the task row.
        /// </summary>
        private void btnPartGen_Click(object sender, System.EventArgs e)
        {
            SelectPartGenealogy();
        }

        /// <summary>
        /// Runs the Part genealogy search and, when it returns 1, stores the chosen key and string
        /// in the PART_GENEALOGY_STRING field. The second block then copies whatever key and string
        /// that field holds into oDrTaskRow, so it runs even when the search was cancelled.
        /// </summary>
        private void SelectPartGenealogy()
        {
            string sErrMsg = "";
            string[] sSqlArr = new string[1];
            try
            {
                int iSelectedPartgenealogy = 0;
                // Clearing the table first means a failed or cancelled search cannot leave rows
                // from an earlier search in oDtPartGenealogy.
                oDtPartGenealogy = null;
                // The level tools object is created on first use and kept for later calls.
                if (oLevelTools == null)
                    oLevelTools = new LevelManager.LevelTools(ref oTools);

                Search.CommomSearch oGeneSearch = new Search.CommomSearch(ref oTools);
                if (oGeneSearch.Get_Genealogy((UserLibrary.Enumerators.Objects.Part), ref iSelectedPartgenealogy,
                         ref oDtPartGenealogy, ref sErrMsg, false) == 1)
                {
                    // sPartGenealogyString takes the first row of the result, but the field value
                    // and the editor text take the row whose GENO_KEY matches the selected key;
                    // the two can differ when the search returns several rows.
                    this.sPartGenealogyString = oDtPartGenealogy.Rows[0]["GENEALOGY_STRING"].ToString();
                    SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), iSelectedPartgenealogy, ref sUICErr);
                    SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oDtPartGenealogy.Select("GENO_KEY=" + iSelectedPartgenealogy)[0]["GENEALOGY_STRING"].ToString(), ref sUICErr);
                    // Writing into the active cell editor keeps the grid cell that is open in step
                    // with the new value.
                    if (gvTaskDetails.ActiveEditor != null)
                        gvTaskDetails.ActiveEditor.Text = oDtPartGenealogy.Select("GENO_KEY=" + iSelectedPartgenealogy)[0]["GENEALOGY_STRING"].ToString();
                }

                // An empty KEY_FIELD means no genealogy has been chosen, and the task row is left
                // as it was.
                if (GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != String.Empty)
                {
                    int iPartGenoKey = 0;
                    // The column checks let this run against task tables that lack the genealogy
                    // columns without throwing.
                    if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("PART_GENO_KEY"))
                    {
                        // TryParse sets iPartGenoKey to 0 when the stored key is not a number, so
                        // 0 is written to PART_GENO_KEY.
                        int.TryParse(GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out iPartGenoKey);
                        oDrTaskRow["PART_GENO_KEY"] = iPartGenoKey;
                    }
                    if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("PART_GENEALOGY_STRING"))
                    {
                        oDrTaskRow["PART_GENEALOGY_STRING"] = GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                    }
                }

            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "PartMaster");
                }
                catch { }
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Clears only the form's sPartGenealogyString; the PART_GENEALOGY_STRING field values and
        /// the task row columns keep what they held.
        /// </summary>
        private void btnPartGenClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.sPartGenealogyString = string.Empty;
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "btnClear_Click", this.Name, "frmTaskDetails");
                }
                catch { }
            }
        }

        #endregion Tab Genealogy
        #region Help

        private void nbiHelp_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            oTools.ShowHelp_Event();
        }

        #endregion

        /// <summary>
        /// Sets the initial enabled and visible state of fields, buttons, tabs and menu items for
        /// the loaded task or tasks, then loads the scheduled dates and cached visible items. The
        /// start and end times are appended to TaskLoadTime.txt in the startup folder, and any
        /// error in that logging is ignored.
        /// </summary>
        private void InitialiseControls()
        {
            try { System.IO.File.AppendAllText(Application.StartupPath + @"\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails \r\nEVENT : InitialiseControls \r\nOBJECT NAME : " + this.Text + "  \r\nStart Time : " + DateTime.Now + "\r\n"); } catch { }

            // The empty catch below means an exception at any step skips every later step in this
            // block without a message or a log entry.
            try
            {
                #region Control Update
                //Toggle Control settings on initial changes
                if (!bMultiple_Update)
                {
                    this.SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("TASK_CODE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("IS_CUST_SCH", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("IS_MILESTONE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("PRIORITY", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    this.SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }

                //btnResources - Enabled False.Updated with row_Changed for respective row
                this.btnResources.Enabled = false;
                this.btnAccessUsers.Enabled = false;

                this.SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                this.SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);

                this.btnDown.Enabled = false;
                this.btnUp.Enabled = false;
                #endregion

                #region Tab Customization Update - Remove Tabs

                //Remove Tabs.
                this.xtcTaskProperties.TabPages.Remove(xtpNotes);
                this.xtcTaskProperties.TabPages.Remove(xtpRelatedItem);
                this.xtcTaskProperties.TabPages.Remove(xtpOldTaskRevisions);
                this.xtcTaskProperties.TabPages.Remove(xtpCorrespondence);
                this.xtcTaskProperties.TabPages.Remove(xtpRelationship);
                this.xtcTaskProperties.TabPages.Remove(xtpGenealogy);
                this.xtcTaskProperties.TabPages.Remove(xtpTaskLog);
                this.xtcTaskProperties.TabPages.Remove(xtpChecklist);
                this.xtcTaskProperties.TabPages.Remove(xtpActionItem);
                this.xtcTaskProperties.TabPages.Remove(xtpResources);

                #endregion

                #region MENU UPDATE
                // Review Menu Actions
                if ((oDsTasks != null && oDsTasks.Tables.Count > 0) && (oDsTasks.Tables.Contains("HEADER")))
                {
                    // The project caption comes from ORDER_NO in the first HEADER row, and a null
                    // or empty value becomes " No Project"; an empty HEADER table throws at
                    // Rows[0] and the rest of the setup is skipped.
                    if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"] != System.DBNull.Value && !oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString().Equals(""))
                        this.nbiProjID.Caption += oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();
                    else
                        this.nbiProjID.Caption += " No Project";
                }
                else
                    this.nbiProjID.Caption += " No Project";

                // Status MR leaves every workflow and rule control enabled. Any other status
                // except WA disables workflow select/clear, and OBS also disables rule editing and
                // the percentage and beta options.
                if (iSelectedTaskStatus != (int)NucleusEnumerators.ObjectStatus.MR)
                {
                    if (iSelectedTaskStatus != (int)NucleusEnumerators.ObjectStatus.WA)
                    {
                        this.btnWFSelect.Enabled = false;
                        this.btnWFClear.Enabled = false;
                    }
                        

                    if (iSelectedTaskStatus == (int)NucleusEnumerators.ObjectStatus.OBS)
                    {
                        this.nbiAddRule.Enabled = false;
                        this.nbiRemoveRule.Enabled = false;
                        this.nbiUpdatePercentage.Enabled = false;
                        this.cmbRuleSet.Enabled = false;
                        this.nbiBetaDistribution.Enabled = false;
                    }
                   
                }

                // When any task in oDtTaskForMU is a summary task, workflow select/clear is
                // disabled whatever the status.
                if (oDtTaskForMU.Select("IS_SUMMARY = 1").Length > 0)
                {
                    this.btnWFSelect.Enabled = false;
                    this.btnWFClear.Enabled = false;
                }
                

                this.nbgTask.Visible = true;

                nbiAddRelatedItem.Enabled = false;
                nbiViewMom.Enabled = false;
                nbiRevise.Enabled = false;
                nbiSendToPFolder.Enabled = true;
                nbiCustomiseTabs.Enabled = false;
                nbiConfigure.Enabled = false;
                nbgWorkflow.Visible = false;
                nbgScheduleOption.Visible = false;
                nbgUpdateOptions.Visible = false;
                cmnuDocs.Enabled = false;
                cmnuOldDocs.Enabled = false;
                cmnuActionItem.Enabled = false;

                lblMsg.Visible = false;

                // The scheduled dates load after the menu state is set, and any error text goes
                // into sErr.
                LoadScheduledDates(ref sErr);

                /**************** Task Cache Handling *******************/

                if (oDsTasks.Tables["TASKS"].Select ("SELECTED=1").Length > 0)
                    this.LoadVisibleItemsFromCache();

                /************End of Task Cache Handling ***************/

                #endregion
            }
            catch
            {
            }

            try { System.IO.File.AppendAllText(Application.StartupPath + @"\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n"); } catch { }
        }

        /// <summary>
        /// Adds one row to oDsTaskBasedResourse for each pair of task and resource, so 2 tasks and
        /// 3 resource rows give 6 rows, each copying the task's id and revision and the resource's
        /// columns. Returns 1 on success or empty input and -1 on error, with the message in rsErr.
        /// </summary>
        private int MappTaskBasedResourse(ref DataRow[] oDrTaskList, DataSet oDsResourse, ref string rsErr)
        {
            DataRow ODr = null;
            try
            {
                //Mark the tasks collected
                if (oDrTaskList == null || oDrTaskList.Length == 0) return 1;

                // Every task is marked WF_RES_COLLECTED = 1 before the resource check, so tasks
                // count as collected even when there are no resources to map.
                for (int i = 0; i < oDrTaskList.Length; i++)
                    oDrTaskList[i]["WF_RES_COLLECTED"] = 1;

                if (oDsResourse == null || oDsResourse.Tables.Count == 0 || oDsResourse.Tables[0].Rows.Count == 0) return 1;

                #region Clear the dataset if existing
                // The table is built only on the first call and then kept, so later calls add to
                // the rows from earlier calls.
                if (oDsTaskBasedResourse == null)
                {

                    oDsTaskBasedResourse = null;
                    oDsTaskBasedResourse = new DataSet();
                    oDsTaskBasedResourse.Tables.Add();
                    oDsTaskBasedResourse.Tables[0].Columns.Add("TASK_ID", typeof(Int32));
                    oDsTaskBasedResourse.Tables[0].Columns.Add("TASK_REVNO", typeof(Int32));
                    oDsTaskBasedResourse.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
                    oDsTaskBasedResourse.Tables[0].Columns.Add("USER_NAME", typeof(string));
                    oDsTaskBasedResourse.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                    oDsTaskBasedResourse.Tables[0].Columns.Add("LAST_EDITED_BY", typeof(string));
                    oDsTaskBasedResourse.Tables[0].Columns.Add("LAST_EDITED_ON", typeof(System.DateTime));
                    oDsTaskBasedResourse.Tables[0].Columns.Add("DURATION", typeof(double));
                    oDsTaskBasedResourse.Tables[0].Columns.Add("GROUP_CODE", typeof(string));
                    oDsTaskBasedResourse.Tables[0].Columns.Add("GROUP_DESC", typeof(string));
                    oDsTaskBasedResourse.Tables[0].Columns.Add("ACTUAL_DURATION", typeof(double));
                    oDsTaskBasedResourse.AcceptChanges();

                    // The key is TASK_ID, LOGIN_NAME and GROUP_CODE; adding the same user and
                    // group to a task a second time throws a constraint error, the method returns
                    // -1, and rows added before the failure stay in the table.
                    oDsTaskBasedResourse.Tables[0].PrimaryKey = new DataColumn[] { oDsTaskBasedResourse.Tables[0].Columns["TASK_ID"], oDsTaskBasedResourse.Tables[0].Columns["LOGIN_NAME"], oDsTaskBasedResourse.Tables[0].Columns["GROUP_CODE"] };
                }

                #endregion

                for (int i = 0; i < oDrTaskList.Length; i++)
                {
                    for (int j = 0; j < oDsResourse.Tables[0].Rows.Count; j++)
                    {
                        ODr = oDsTaskBasedResourse.Tables[0].NewRow();
                        // TASK_ID and TASK_REVNO are parsed from text, so an empty or non-numeric
                        // value throws and ends the mapping with -1.
                        ODr["TASK_ID"] = Convert.ToInt32(oDrTaskList[i]["TASK_ID"].ToString());
                        ODr["TASK_REVNO"] = Convert.ToInt32(oDrTaskList[i]["TASK_REVNO"].ToString());
                        ODr["LOGIN_NAME"] = oDsResourse.Tables[0].Rows[j]["LOGIN_NAME"];
                        ODr["USER_NAME"] = oDsResourse.Tables[0].Rows[j]["USER_NAME"];
                        ODr["ROW_STATUS"] = oDsResourse.Tables[0].Rows[j]["ROW_STATUS"];
                        ODr["LAST_EDITED_BY"] = oDsResourse.Tables[0].Rows[j]["LAST_EDITED_BY"];
                        ODr["LAST_EDITED_ON"] = oDsResourse.Tables[0].Rows[j]["LAST_EDITED_ON"];
                        ODr["DURATION"] = oDsResourse.Tables[0].Rows[j]["DURATION"];
                        ODr["GROUP_CODE"] = oDsResourse.Tables[0].Rows[j]["GROUP_CODE"];
                        ODr["GROUP_DESC"] = oDsResourse.Tables[0].Rows[j]["GROUP_DESC"];
                        ODr["ACTUAL_DURATION"] = oDsResourse.Tables[0].Rows[j]["ACTUAL_DURATION"];
                        oDsTaskBasedResourse.Tables[0].Rows.Add(ODr);
                    }

                }
                // AcceptChanges leaves all the mapped rows in the Unchanged state, so the DataRow
                // state no longer shows which rows were added.
                oDsTaskBasedResourse.AcceptChanges();
            }
            catch (Exception exc)
            {
                rsErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "MappTaskBasedResourse", this.Name, "frmTaskDetails");
                }
                catch { }
                return -1;
            }
            finally
            {
                ODr = null;
            }
            return 1;
        }

        /// <summary>
        /// Adds a new rule row whose serial number is one past iSlno and binds the stage table to
        /// xtlRuleSet. For iSlno 3 the row gets SL_NO 4, ORD_PLN_SL_NO 4 and the description
        /// "Rule4".
        /// </summary>
        private void showTemplatedata(int iSlno, DataSet oDsWFNewStages)
        {
            string sErr = string.Empty;
            int iNewSlNo = iSlno;
            try
            {
                iNewSlNo = iNewSlNo + 1;
                if (oDsWFNewStages != null && oDsWFNewStages.Tables.Count > 0 && oDsWFNewStages.Tables[0].Rows.Count > 0)
                {
                    // If a row already holds the new serial number but is marked ROW_STATUS 'D',
                    // it is removed from the table so the new row can take that number.
                    DataRow[] oDrReturn = oDsWFNewStages.Tables[0].Select("SL_NO = " + iNewSlNo);
                    if (oDrReturn.Length > 0)
                    {
                        if (oDrReturn[0]["ROW_STATUS"].ToString() == "D")
                        {
                            oDsWFNewStages.Tables[0].Rows.Remove(oDrReturn[0]);
                            oDsWFNewStages.AcceptChanges();
                        }
                    }
                }

                DataRow oDr = oDsWFNewStages.Tables[0].NewRow();
                oDr["SL_NO"] = iNewSlNo;
                // PLAN_ID and TASK_ID are set to -1 for the new row, with zero rule set, rule and
                // team ids; ROW_STATUS "A" marks it as added.
                oDr["PLAN_ID"] = "-1";
                oDr["TASK_ID"] = "-1";
                oDr["DESCRIPTION"] = "Rule" + iNewSlNo;
                oDr["TASK_REVNO"] = iTaskRevNo;
                oDr["ROW_STATUS"] = "A";
                oDr["ORD_PLN_SL_NO"] = iNewSlNo;
                oDr["RULE_SET_ID"] = 0;
                oDr["RULE_ID"] = 0;
                oDr["WF_TEAM_ID"]=0;
                oDsWFNewStages.Tables[0].Rows.Add(oDr);
                // After AcceptChanges the DataRow state is Unchanged, so the "A" in ROW_STATUS is
                // the only mark that the row is new.
                oDsWFNewStages.Tables[0].AcceptChanges();

                if (xtlRuleSet.DataSource == null)
                {
                    // Only the first binding sets the filter that hides 'D' rows. Later bindings
                    // use the same DefaultView object, so they keep that filter and only set the
                    // sort.
                    oDsWFNewStages.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                    oDsWFNewStages.Tables[0].DefaultView.Sort = "SL_NO";
                    xtlRuleSet.DataSource = oDsWFNewStages.Tables[0].DefaultView;
                    xtlRuleSet.RefreshDataSource();
                    xtlRuleSet.Refresh();
                }
                else if (xtlRuleSet.Nodes.Count > 1)
                {
                    oDsWFNewStages.Tables[0].DefaultView.Sort = "SL_NO";
                    xtlRuleSet.DataSource = oDsWFNewStages.Tables[0].DefaultView;
                    xtlRuleSet.RefreshDataSource();
                    xtlRuleSet.Refresh();
                }
                else
                {
                    oDsWFNewStages.Tables[0].DefaultView.Sort = "SL_NO";
                    xtlRuleSet.DataSource = oDsWFNewStages.Tables[0].DefaultView;
                    xtlRuleSet.RefreshDataSource();
                    xtlRuleSet.Refresh();
                }

                xtlRuleSet.BestFitColumns();
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Loads the stored workflow stages and plan template rows for the current task and
        /// revision into oDsRules and binds them to xtlRuleSet. It does nothing when iTask_ID is
        /// not positive.
        /// </summary>
        private void load_manual_wf()
        {
            string sErr = string.Empty;
            string[] sSqlArr = new string[2];
            int iRslt = -1;
            try
            {
                if (iTask_ID > 0)
                {
                    // The first query returns the stage details, marking every row ROW_STATUS 'O'
                    // and keeping MANUAL_PLAN_STAGE, which Stage_Percentage_Update filters on
                    // later.
                    sSqlArr[0] = "*, SELECT DISTINCT WWSD.PLAN_ID,WWSD.RULE_ID,WWSD.RULE_SET_ID, WWSD.TASK_ID,WWSD.TASK_REVNO, WWSD.SL_NO, WWSD.STAGE_NAME, WWSD.DESCRIPTION, WWSD.PLAN_DATE, WWSD.PLAN_COMP_DATE, WWSD.COMP_DATE, WWSD.COMPLETION_PERCENTAGE, 'O' ROW_STATUS , WWSD.STATUS_CODE,WWSD.APP_STAT_CODE,ORD_PLN_SL_NO,   WWSD.USER_REV_NO,WWSD.INT_APPR_STATUS_CODE,WWSD.WF_TEAM_ID,MANUAL_PLAN_STAGE  FROM WBS_WFSTAGEDETAILS WWSD  WHERE WWSD.TASK_ID = " + iTask_ID + "AND WWSD.TASK_REVNO=" + iTaskRevNo + " ORDER BY SL_NO ";
                    // The second query combines template criteria from the current and revision
                    // tables with UNION, which also drops duplicate rows.
                    sSqlArr[1] = "*,SELECT TASK_ID,TASK_REVNO, SL_NO, CRITERIA_TYPE, CRITERIA_CODE, 'O' ROW_STATUS,RULE_SET_ID,RULE_ID FROM WBS_WF_PLAN_TEMPLATE_DTL WHERE TASK_ID =" + iTask_ID + "AND TASK_REVNO=" + iTaskRevNo + " UNION  SELECT TASK_ID,TASK_REVNO,SL_NO, CRITERIA_TYPE, CRITERIA_CODE, 'O' ROW_STATUS,RULE_SET_ID,RULE_ID FROM WBS_WF_PLAN_TEMPLATE_DTL_REV WHERE TASK_ID =" + iTask_ID + "AND TASK_REVNO=" + iTaskRevNo;
                    iRslt = oTools.GetData(oTools.Native, sSqlArr, ref oDsRules, ref sErr);
                    // Any GetData result other than 1 is raised as an exception, so its error text
                    // ends up in the warning box below.
                    if (iRslt != 1) throw new Exception(sErr);


                    // The tree is rebound only when the first table has rows; an empty result
                    // leaves the tree with its earlier data source.
                    if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                    {
                        if (xtlRuleSet.DataSource == null)
                        {
                            xtlRuleSet.DataSource = oDsRules;
                            xtlRuleSet.RefreshDataSource();
                            xtlRuleSet.Refresh();
                        }
                        else
                        {
                            xtlRuleSet.DataSource = oDsRules;
                            xtlRuleSet.RefreshDataSource();
                            xtlRuleSet.Refresh();
                        }
                        xtlRuleSet.BestFitColumns();
                    }
                    // AcceptChanges makes the loaded rows the baseline, so later edits show up as
                    // changes against it.
                    oDsRules.AcceptChanges();
                }

            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "AssignWorkflow", this.Name, "WorkBreakDown");
                }
                catch
                {
                    //Ignore
                }
            }
        }

        /// <summary>
        /// Records manual progress as workflow stage rows. When the task percentage matches a
        /// manual stage, that stage gets a completion date if it has none. When no stage matches, a
        /// new manual stage row is added with the percentage and the server time. When the
        /// percentage is zero or there are no stage rows, the task percentage is set from the
        /// highest completed manual stage instead.
        /// </summary>
        private void Stage_Percentage_Update()
        {
            decimal dCompletionPer;
            dCompletionPer = 0;
            int iCompletionPer = 0;
            int iIs_Existing = 0;
            int iSLNo = -1;
            string sServerTime = string.Empty;
            string sDateErr = string.Empty;

            try
            {
                // A field value that is not a number leaves dCompletionPer at 0, which sends the
                // flow to the else branch at the end.
                decimal.TryParse(this.GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr), out dCompletionPer);

                oTools.GetDate(ref sServerTime, ref sDateErr);
                // The server time is reformatted to a year/abbreviated-month/day hours:minutes
                // text in en-US culture, and that text is stored in COMP_DATE.
                sServerTime = Convert.ToDateTime(sServerTime.ToString()).ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                // The percentage is rounded up, so 99.2 becomes 100 and counts as complete for the
                // document check below.
                int.TryParse(Math.Ceiling(Convert.ToDecimal(dCompletionPer)).ToString(), out iCompletionPer);

                if (iCompletionPer == 100)
                {
                    // A document task at 100 percent with no attached documents returns here
                    // without recording anything.
                    if (this.GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                    {
                        if (oWBSFunctions.Task_Has_Objects(iTask_ID, NucleusEnumerators.Nucleus_Objects.Document) == 0)
                        {
                            return;
                        }
                    }

                }
                // PostEditor commits any value still open in a tree cell into oDsRules before the
                // rows are read.
                xtlRuleSet.PostEditor();

                if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0 && iCompletionPer > 0)
                {
                    DataRow[] oSelRule = oDsRules.Tables[0].Select("MANUAL_PLAN_STAGE=1");

                    if (oSelRule.Length > 0)
                    {
                        for (int i = 0; i < oSelRule.Length; i++)
                        {
                            // Empty percentages are set to 0 so the decimal comparison below can
                            // be made.
                            if (oSelRule[i]["COMPLETION_PERCENTAGE"].ToString() == string.Empty)
                            {
                                oSelRule[i]["COMPLETION_PERCENTAGE"] = 0;
                            }
                           
                            // The comparison uses the unrounded percentage, so a stage at 50
                            // matches an entry of 50 but not 49.5; a match with no date gets the
                            // server time, and any match stops a new row from being added.
                            if ((oSelRule[i]["COMP_DATE"].ToString() == string.Empty) && (decimal)(oSelRule[i]["COMPLETION_PERCENTAGE"]) == dCompletionPer)
                            {
                                oSelRule[i]["COMP_DATE"] = sServerTime;
                                iIs_Existing = 1;
                            }
                            else if (oSelRule[i]["COMP_DATE"].ToString() != string.Empty && (decimal)(oSelRule[i]["COMPLETION_PERCENTAGE"]) == dCompletionPer)
                                iIs_Existing = 1;
                        }
                    }

                    if (iIs_Existing != 1)
                    {
                        // Uses the highest SL_NO among rows not marked 'D'; when no value can be
                        // parsed, TryParse leaves 0 and the next line turns it into 1.
                        int.TryParse(oDsRules.Tables[0].Compute("MAX(SL_NO)", "ROW_STATUS<>'D'").ToString(), out iSLNo);

                        if (iSLNo == 0) iSLNo = 1;

                        int iMinRuleid = 0;

                        if (oDsRules.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(oDsRules.Tables[0].Compute("MIN(RULE_ID)", "").ToString(), out iMinRuleid);
                        }
                        // New rule ids are kept below -2, the parent id given to new rows: a
                        // minimum RULE_ID of 5 gives -3, and a minimum of -4 gives -5, so each new
                        // row's id is lower than the one before.
                        if (iMinRuleid > -2) iMinRuleid = -2;
                        iMinRuleid--;
                        DataRow oDr = oDsRules.Tables[0].NewRow();
                        oDr["SL_NO"] = iSLNo;
                        oDr["PLAN_ID"] = "-1";
                        oDr["TASK_ID"] = "-1";
                        oDr["DESCRIPTION"] = "Rule" + iSLNo;
                        oDr["TASK_REVNO"] = iTaskRevNo;
                        oDr["ROW_STATUS"] = "A";
                        oDr["ORD_PLN_SL_NO"] = iSLNo;
                        oDr["RULE_SET_ID"] = 0;
                        oDr["RULE_ID"] = iMinRuleid;//Parent rule id of a new row is -2, so the rule id must be less than -2
                        oDr["PARENT_RULE_ID"] = -2;
                        oDr["WF_TEAM_ID"] = 0;
                        oDr["MANUAL_PLAN_STAGE"] = 1;
                        oDr["COMPLETION_PERCENTAGE"] = dCompletionPer;
                        oDr["COMP_DATE"] = sServerTime;
                        oDsRules.Tables[0].Rows.Add(oDr);
                        oDsRules.AcceptChanges();
                        // The task row's PERCENT_COMPLETED is updated only when a new stage row is
                        // added, not when an existing stage is matched.
                        oDrTaskRow["PERCENT_COMPLETED"] = Convert.ToDecimal(this.GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));

                    }
                }
                else if (oDsRules != null && oDsRules.Tables.Count > 0)
                {
                    /* Set Percentage to Maximum of Manual Percentage Completed data */
                    object MaxValue = oDsRules.Tables[0].Compute("MAX(COMPLETION_PERCENTAGE)", "COMP_DATE IS NOT NULL ");

                    // The maximum covers only rows that have a completion date; with no such rows,
                    // Compute returns DBNull and the task row is left unchanged.
                    if (MaxValue != DBNull.Value)
                    {
                        if (Convert.ToInt32(MaxValue) > 0)
                        {
                            // Convert.ToInt32 rounds the decimal maximum to a whole number, and a
                            // maximum of 0 is not written.
                            oDrTaskRow["PERCENT_COMPLETED"] = Convert.ToInt32(MaxValue);
                        }
                    }
                }


            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "AssignWorkflow", this.Name, "WorkBreakDown");
                }
                catch
                {
                    //Ignore
                }
            }
        }
    }
}
