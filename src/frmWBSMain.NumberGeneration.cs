/*
 * Generates document numbers for the focused task and handles the custom-property list-of-values
 * (LOV) buttons in the task grid. NumberGenerate gathers project, area, system, leaf-level and
 * discipline codes into the shared oDsTaskMapFields table, keyed by FIELD_NAME. It then calls
 * GenerateDocumentNumber, which asks the user for a template, runs NumberGen.Generate and appends
 * the generated numbers and their queries to a flag dataset passed by reference. The number is
 * written back to the focused row's DOC_NO, CLIENT_DOC_NO or VENDOR_DOC_NO column. The two LOV
 * click handlers open picker dialogs and write the chosen values into the focused column of every
 * selected grid row, marking each row "U". In the advanced grid view with one row selected, they
 * also save that task at once.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS
    {
        #region " Event Handlers for Weightage Field Update"
        /// <summary>
        /// Each time the editor value changes while rows are selected, the focused row's TASK_ID
        /// and a comma are appended to sTaskids. Nothing checks for duplicates, so editing the same
        /// row twice appends its id twice.
        /// </summary>
        private void riseCustomerWeightage_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The guard looks at the selection count, but the id below is read from the
                // focused row, which can be a row other than the selected ones.
                if (gvTasks.SelectedRowsCount > 0)
                {
                    // Example: edits on tasks 42 and then 57 leave "42,57," in sTaskids, with a
                    // trailing comma.
                    var selectedRow = gvTasks.GetDataRow(gvTasks.FocusedRowHandle)["TASK_ID"];
                    var farmingGroupCode = selectedRow.ToString();
                    sTaskids.Append(farmingGroupCode + ",");
                }
            }
            catch (Exception ex)
            {

                // Errors are shown to the user and not rethrown, so this handler never lets an
                // exception escape.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        #endregion "Event Handlers for Weightage Field Update"
        #region NumberGeneration

        /// <summary>
        /// iCallfrom picks the target: 1 fills DOC_NO, 2 fills CLIENT_DOC_NO and 3 fills
        /// VENDOR_DOC_NO, each with its own flag dataset. Any other value leaves iReturn at -1, so
        /// the method still marks the row "U" and refreshes the grid, then returns -1. The result
        /// is 1 on success; on -1, rsErr carries the message.
        /// </summary>
        private int NumberGenerate(int iCallfrom, ref string rsErr)
        {
            // Stays -1 unless one of the three iCallfrom branches runs GenerateDocumentNumber.
            int iReturn = -1;
            // One query slot, reused for the leaf-level lookup and the discipline lookup. The
            // leading "*," is part of the text handed to oTools.GetData.
            string[] saQry = new string[1];
            // The leaf-level and discipline lookups use separate result datasets, so each lookup
            // reads only its own rows.
            DataSet oDsResultTemp = new DataSet();
            DataSet oDSResult = new DataSet();
            string sErr = string.Empty;
            DataRow oDRMapCode = null;
            DataRow oDRMore = null;

            //Document Number Generation - DISPLN_CODE, System_code, Area_Code, Leaf Level, Project No should get the value
            sOrderNo = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();

            // sOrderNo is read just above, outside this try. A missing HEADER row or ORDER_NO
            // column therefore reaches the caller as an exception instead of a -1 return.
            // GenerateDocumentNumber later reads the same sOrderNo field.
            try
            {
                //Initialise Mapping Dataset for NumberGeneration
                if (oDsTaskMapFields == null || oDsTaskMapFields.Tables.Count == 0)
                {
                    // The mapping table is built once and then kept. Later calls update the same
                    // rows in place instead of rebuilding them.
                    if (oDsTaskMapFields == null)
                        oDsTaskMapFields = new DataSet();
                    oDsTaskMapFields.Tables.Add();
                    oDsTaskMapFields.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsTaskMapFields.Tables[0].Columns.Add("VALUE", typeof(string));
                    oDsTaskMapFields.AcceptChanges();
                    // The primary key on FIELD_NAME is what lets Rows.Find work below, and it
                    // rejects a second row with the same name. Each block that follows either
                    // updates the found row or adds a new one.
                    oDsTaskMapFields.Tables[0].PrimaryKey = new DataColumn[] { oDsTaskMapFields.Tables[0].Columns["FIELD_NAME"] };
                }

                //**PROJ_NO***//
                oDRMapCode = oDsTaskMapFields.Tables[0].Rows.Find("PROJ_NO");
                // Update-or-insert: an existing PROJ_NO row gets the current order number;
                // otherwise a row is added.
                if (oDRMapCode != null)
                {
                    oDRMapCode["VALUE"] = sOrderNo;
                    // AcceptChanges after each write keeps every mapping row Unchanged, so the
                    // table carries plain values and no pending edits.
                    oDsTaskMapFields.AcceptChanges();
                }
                else
                {
                    oDRMore = oDsTaskMapFields.Tables[0].NewRow();
                    oDRMore["FIELD_NAME"] = ("PROJ_NO");
                    oDRMore["VALUE"] = sOrderNo;
                    oDsTaskMapFields.Tables[0].Rows.Add(oDRMore);
                    oDsTaskMapFields.AcceptChanges();
                }

                //**AREA_CODE***//
                oDRMapCode = null;
                // AREA_CODE is set only when TASKS has an AREA_DESCRIPTION column. Without it,
                // whatever value an earlier call stored stays in the map.
                if (oDsTasks.Tables["TASKS"].Columns.Contains("AREA_DESCRIPTION"))
                {
                    oDRMapCode = oDsTaskMapFields.Tables[0].Rows.Find("AREA_CODE");
                    if (oDRMapCode != null)
                    {
                        // ToTable copies the default view in its current sort and filter order.
                        // The row is then picked by the grid's focused row handle as a position in
                        // that copy, and trimmed before storing.
                        oDRMapCode["VALUE"] = oDsTasks.Tables["TASKS"].DefaultView.ToTable().Rows[gvTasks.FocusedRowHandle]["AREA_DESCRIPTION"].ToString().Trim();
                        oDsTaskMapFields.AcceptChanges();
                    }
                    else
                    {
                        oDRMore = oDsTaskMapFields.Tables[0].NewRow();
                        oDRMore["FIELD_NAME"] = ("AREA_CODE");
                        oDRMore["VALUE"] = oDsTasks.Tables["TASKS"].DefaultView.ToTable().Rows[gvTasks.FocusedRowHandle]["AREA_DESCRIPTION"].ToString().Trim();
                        oDsTaskMapFields.Tables[0].Rows.Add(oDRMore);
                        oDsTaskMapFields.AcceptChanges();
                    }
                }

                //**SYSTEM_CODE***//
                oDRMapCode = null;
                // SYSTEM_CODE is taken from the task's GROUP_CODE column, under the same rule as
                // AREA_CODE: skipped when the column is absent.
                if (oDsTasks.Tables["TASKS"].Columns.Contains("GROUP_CODE"))
                {
                    oDRMapCode = oDsTaskMapFields.Tables[0].Rows.Find("SYSTEM_CODE");
                    if (oDRMapCode != null)
                    {
                        oDRMapCode["VALUE"] = oDsTasks.Tables["TASKS"].DefaultView.ToTable().Rows[gvTasks.FocusedRowHandle]["GROUP_CODE"].ToString().Trim();
                        oDsTaskMapFields.AcceptChanges();
                    }
                    else
                    {
                        oDRMore = oDsTaskMapFields.Tables[0].NewRow();
                        oDRMore["FIELD_NAME"] = ("SYSTEM_CODE");
                        oDRMore["VALUE"] = oDsTasks.Tables["TASKS"].DefaultView.ToTable().Rows[gvTasks.FocusedRowHandle]["GROUP_CODE"].ToString().Trim();
                        oDsTaskMapFields.Tables[0].Rows.Add(oDRMore);
                        oDsTaskMapFields.AcceptChanges();
                    }
                }

                //**LEAF_LEVEL***//
                if (gvTasks.GetDataRow(gvTasks.FocusedRowHandle)["DOC_GENO_KEY"].ToString() != "")
                {
                    // Convert.ToInt32 forces DOC_GENO_KEY to be numeric before it is joined into
                    // the query. A non-numeric key throws into the catch and the method returns
                    // -1.
                    saQry[0] = "*,SELECT GN.LEVEL_CODE ,DL.DOC_NUM_TMPL_ID,DL.CAN_CHANGE_NUM_LOGIC FROM GENEALOGY GN INNER JOIN DP_LEVEL_DOC DL on DL.GENO_KEY=GN.GENO_KEY WHERE GN.GENO_KEY = " + Convert.ToInt32(gvTasks.GetDataRow(gvTasks.FocusedRowHandle)["DOC_GENO_KEY"].ToString());
                    // Only a GetData result of 1 with at least one row updates LEAF_LEVEL.
                    // Otherwise the previous value, if any, stays.
                    if (oTools.GetData(oTools.Native, saQry, ref oDSResult, ref sErr) == 1)
                    {
                        if (oDSResult != null && oDSResult.Tables.Count > 0 && oDSResult.Tables[0].Rows.Count > 0)
                        {
                            oDRMapCode = null;
                            // Only LEVEL_CODE from the first returned row goes into the map.
                            oDRMapCode = oDsTaskMapFields.Tables[0].Rows.Find("LEAF_LEVEL");
                            if (oDRMapCode != null)
                            {
                                oDRMapCode["VALUE"] = oDSResult.Tables[0].Rows[0]["LEVEL_CODE"].ToString();
                                oDsTaskMapFields.AcceptChanges();
                            }
                            else
                            {
                                oDRMore = oDsTaskMapFields.Tables[0].NewRow();
                                oDRMore["FIELD_NAME"] = ("LEAF_LEVEL");
                                oDRMore["VALUE"] = oDSResult.Tables[0].Rows[0]["LEVEL_CODE"].ToString();
                                oDsTaskMapFields.Tables[0].Rows.Add(oDRMore);
                                oDsTaskMapFields.AcceptChanges();
                            }
                        }
                    }
                }

                //**DISPLN_CODE***//
                saQry[0] = "*,SELECT DISPLN_CODE FROM USER_MSTR WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName.ToString().Trim()) + "'";
                // The discipline is looked up for the logged-in user. The login name passes
                // through CompileSQL before it is placed inside the N'...' literal.
                if (oTools.GetData(oTools.Native, saQry, ref oDsResultTemp, ref sErr) == 1)
                {
                    // When no user row matches, DISPLN_CODE keeps whatever an earlier call stored.
                    if (oDsResultTemp != null && oDsResultTemp.Tables.Count > 0 && oDsResultTemp.Tables[0].Rows.Count > 0)
                    {
                        oDRMapCode = null;
                        oDRMapCode = oDsTaskMapFields.Tables[0].Rows.Find("DISPLN_CODE");
                        if (oDRMapCode != null)
                        {
                            oDRMapCode["VALUE"] = oDsResultTemp.Tables[0].Rows[0]["DISPLN_CODE"].ToString();
                            oDsTaskMapFields.AcceptChanges();
                        }
                        else
                        {
                            oDRMore = oDsTaskMapFields.Tables[0].NewRow();
                            oDRMore["FIELD_NAME"] = ("DISPLN_CODE");
                            oDRMore["VALUE"] = oDsResultTemp.Tables[0].Rows[0]["DISPLN_CODE"].ToString();
                            oDsTaskMapFields.Tables[0].Rows.Add(oDRMore);
                            oDsTaskMapFields.AcceptChanges();
                        }
                    }
                }

                //**COMPLETION DOC - From Field**//
                string retDocno = string.Empty;
                // retDocno stays empty when no number is generated, for example after a cancelled
                // template choice. In that case the grid cell and the stored last number are left
                // as they were.
                if (iCallfrom == 1)
                {
                    // oDsUpdateFlag is passed by reference. GenerateDocumentNumber creates it on
                    // first use and appends to it on every later call.
                    iReturn = GenerateDocumentNumber(oDsTaskMapFields, ref oDsUpdateFlag, ref retDocno, ref sErr);
                    if (retDocno != string.Empty)
                    {
                        // The number goes both into the data row and into the open in-place
                        // editor's text, so the cell shows it while the editor is still active.
                        gvTasks.GetDataRow(gvTasks.FocusedRowHandle)["DOC_NO"] = retDocno;
                        (gvTasks.ActiveEditor).Text = retDocno;
                        // sNumDocNo keeps the last completion-document number generated on this
                        // form.
                        sNumDocNo = retDocno;

                    }
                    //**CLIENT DOC - To field**//
                }
                else if (iCallfrom == 2)
                {
                    // Client numbers build up in oDsClientUpdateFlag, apart from the completion
                    // and vendor flags.
                    iReturn = GenerateDocumentNumber(oDsTaskMapFields, ref oDsClientUpdateFlag, ref retDocno, ref sErr);
                    if (retDocno != string.Empty)
                    {
                        gvTasks.GetDataRow(gvTasks.FocusedRowHandle)["CLIENT_DOC_NO"] = retDocno;
                        (gvTasks.ActiveEditor).Text = retDocno;
                        sNumClientDocNo = retDocno;
                    }
                }
                //**VENDOR DOC - To  field**//
                else if (iCallfrom == 3)
                {
                    // Vendor numbers build up in oDsVenderUpdateFlag under the same pattern.
                    iReturn = GenerateDocumentNumber(oDsTaskMapFields, ref oDsVenderUpdateFlag, ref retDocno, ref sErr);
                    if (retDocno != string.Empty)
                    {
                        gvTasks.GetDataRow(gvTasks.FocusedRowHandle)["VENDOR_DOC_NO"] = retDocno;
                        (gvTasks.ActiveEditor).Text = retDocno;
                        sNumVenderDocNo = retDocno;
                    }
                }
                // The row is marked updated before the success check, so it is flagged even when
                // generation then fails.
                gvTasks.GetDataRow(gvTasks.FocusedRowHandle)["ROW_STATUS"] = "U";

                // Refreshes the grid so the values written to the DataRow above appear on screen.
                grdTasks.RefreshDataSource();


                // The error text from GenerateDocumentNumber is raised as an exception so that the
                // catch below copies it into rsErr.
                if (iReturn != 1)
                    throw new Exception(sErr);

                // Success is reported as 1 whatever number, if any, was produced.
                return 1;
            }

            catch (Exception Ex)
            {
                // Every failure inside the try ends here, with the message in rsErr and -1
                // returned.
                rsErr = Ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Builds a DOC_INFO row holding the order id, order number and genealogy string, lets the
        /// user pick a template, then generates numbers for it. Each generated row, with its
        /// queries, is appended to roDsUpdateFlag. sDocNo is set only when the generator returns
        /// numbered rows. Most other paths return 1. The exception path sets rsErr and returns -1.
        /// </summary>
        private int GenerateDocumentNumber(DataSet oDsMapField, ref DataSet roDsUpdateFlag, ref string sDocNo, ref string rsErr)
        {

            int iRetval = -1;
            string sGeneratedNumber = "";
            string sMsg = "";
            string sErrStr = "";
            int iTmplCtgID = 0;
            int iOrderId = 0;


            // ORDER_ID is parsed outside the try, so a non-numeric value throws to the caller
            // instead of returning -1.
            iOrderId = Convert.ToInt32(oDsTasks.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString());

            try
            {

                #region  Genealogy

                // A one-row DOC_INFO table is built here as input to the template dialog.
                DataSet oDSInfo = new DataSet();
                oDSInfo.Tables.Add("DOC_INFO");
                oDSInfo.Tables[0].Columns.Add("ORDER_ID", typeof(int));
                oDSInfo.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                oDSInfo.Tables[0].Columns.Add("GENEALOGY_STRING", typeof(string));
                oDSInfo.AcceptChanges();

                DataRow oDr = oDSInfo.Tables[0].NewRow();
                oDr["ORDER_ID"] = iOrderId;
                oDr["ORDER_NO"] = sOrderNo.ToString();

                LevelManager.LevelTools oLevelTool = new LevelManager.LevelTools(ref oTools);
                // The genealogy string is fetched only when the focused task has a DOC_GENO_KEY.
                // Without one, sMsg stays "" and GENEALOGY_STRING is stored empty.
                if (oDsTasks.Tables["TASKS"].DefaultView.ToTable().Rows[gvTasks.FocusedRowHandle]["DOC_GENO_KEY"].ToString() != "")
                    iRetval = oLevelTool.Get_Genealogy_String(Shared.Enumerators.Objects.Enterprise, int.Parse(oDsTasks.Tables["TASKS"].DefaultView.ToTable().Rows[gvTasks.FocusedRowHandle]["DOC_GENO_KEY"].ToString()), ref sMsg, ref sErrStr);


                oDr["GENEALOGY_STRING"] = sMsg.ToString();

                oDSInfo.Tables[0].Rows.Add(oDr);

                #endregion Genealogy

                DocGen.Generator oDocGenerator = new DocGen.Generator(ref oTools);
                NumberGenerator.NumberGen _NumberGenerator = new NumberGenerator.NumberGen(ref oTools);

                int iNoofDoc = 0;
                int iTmplId = 0;
                string sTmplDesc = string.Empty;
                string sTmplFolderName = string.Empty;

                DataSet oDSTmpDet = new DataSet();

                //Get the Template ID
                DocGen.frmDocGen objDocGen = new DocGen.frmDocGen(oDSInfo, ref oDSTmpDet, true, ref oTools);
                // Modal: execution waits here until the user closes the template dialog.
                objDocGen.ShowDialog();
                if (objDocGen.oDsTemplateDetails != null)
                {
                    if (objDocGen.oDsTemplateDetails.Tables.Count > 0)
                    {
                        if (objDocGen.oDsTemplateDetails.Tables[0] != null)
                        {
                            if (objDocGen.oDsTemplateDetails.Tables[0].Rows.Count > 0)
                            {
                                //Template Description
                                sTmplDesc = objDocGen.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_DESC"].ToString();
                                // The template comes from the first row of the dialog's details.
                                // If the dialog returns no rows, iTmplId stays 0 and Generate
                                // below still runs with 0.
                                iTmplId = Convert.ToInt32(objDocGen.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_ID"].ToString());
                            }
                        }
                    }
                }

                // The dialog is disposed only after its template details have been read.
                if (objDocGen != null)
                {
                    objDocGen.Dispose();
                    objDocGen = null;
                }

                DataSet oDsGeneratedDetails = new DataSet();
                // icmdCounter continues numbering from the rows already in the flag dataset, so
                // IDs stay unique across repeated calls.
                int icmdCounter = 0;
                int iFlgCtr = -2;
                int iTmplID = 1;
                int iFlgTCtr = 0;

                int iFlgTIDCtr = 1;

                DataRow[] laRow = null;

                // Generate returns three tables, as read below: 0 holds complete-code queries
                // keyed by ID, 1 holds the generated numbers, and 2 holds incomplete-code queries.
                // A result other than 1 falls through to the final return of 1 with sDocNo
                // unchanged, and sErrStr is not copied into rsErr.
                if (_NumberGenerator.Generate(Convert.ToInt32(iTmplId), "TEMPLATE", iOrderId, 1, oDsMapField, Type.Missing, ref oDsGeneratedDetails, ref sErrStr, ref iTmplCtgID, false) == 1)
                {
                    // No result tables also counts as success, with no number assigned.
                    if (oDsGeneratedDetails == null || oDsGeneratedDetails.Tables.Count == 0)
                        return 1;
                    //2-Initialize flag dataset, if required/reqd for the first time
                    if (roDsUpdateFlag == null || roDsUpdateFlag.Tables.Count == 0)
                    {
                        // Clone copies only the schema, so the first call gives the flag dataset
                        // the generator's three tables with no rows.
                        roDsUpdateFlag = oDsGeneratedDetails.Clone();
                    }



                    // From here on the code reads Tables[1] and Tables[2] directly once any table
                    // exists.
                    if (oDsGeneratedDetails.Tables[1].Rows.Count > 0)
                    {
                        // Example: if the flag table already has 3 rows, the rows added here get
                        // IDs 4, 5 and so on.
                        icmdCounter = roDsUpdateFlag.Tables[1].Rows.Count;
                        int iNum = 0;

                        foreach (DataRow foDR in oDsGeneratedDetails.Tables[1].Rows)
                        {
                            DataRow oDRComplete = roDsUpdateFlag.Tables[1].NewRow();
                            DataRow oDRComplete2 = roDsUpdateFlag.Tables[2].NewRow();

                            // The generator's own ID is kept to find this number's queries in
                            // tables 0 and 2. The copied row gets the new sequential ID instead.
                            iFlgTIDCtr = Convert.ToInt32(foDR["ID"].ToString());
                            // The assignment both increments icmdCounter and stores it. The query
                            // rows below reuse this value so they stay linked to the renumbered
                            // row.
                            oDRComplete["ID"] = icmdCounter = icmdCounter + 1;
                            oDRComplete["PROJECT_ID"] = Convert.ToInt32(foDR["PROJECT_ID"].ToString());
                            oDRComplete["TEMPLATE_ID"] = Convert.ToInt32(foDR["TEMPLATE_ID"].ToString());
                            oDRComplete["GENERATED_NO"] = foDR["GENERATED_NO"].ToString();
                            oDRComplete["ASSIGNED"] = Convert.ToInt32(foDR["ASSIGNED"].ToString());

                            roDsUpdateFlag.Tables[1].Rows.Add(oDRComplete);
                            roDsUpdateFlag.AcceptChanges();

                            // Overwritten on each pass, so sDocNo ends up as the number from the
                            // last generated row.
                            sGeneratedNumber = foDR["GENERATED_NO"].ToString();

                            iNum++;


                            //For Complete Code COMPLETE_SQL in msg Tables - 0
                            if (oDsGeneratedDetails.Tables[0].Rows.Count > 0)
                            {
                                // Selects the complete-code queries that belong to this generated
                                // number by the generator's ID.
                                laRow = oDsGeneratedDetails.Tables[0].Select("ID =" + iFlgTIDCtr);
                                if (laRow.Length != 0)
                                {
                                    // SLNO continues from the table-wide row count, not per ID.
                                    // Example: with 5 rows already present and two matches, SLNO
                                    // becomes 6 and 7.
                                    iFlgCtr = roDsUpdateFlag.Tables[0].Rows.Count;

                                    foreach (DataRow testDr in laRow)
                                    {
                                        oDRComplete = roDsUpdateFlag.Tables[0].NewRow();
                                        oDRComplete["ID"] = icmdCounter;
                                        oDRComplete["SLNO"] = iFlgCtr = iFlgCtr + 1;
                                        oDRComplete["QUERY"] = testDr["QUERY"].ToString();

                                        roDsUpdateFlag.Tables[0].Rows.Add(oDRComplete);
                                        roDsUpdateFlag.Tables[0].AcceptChanges();

                                    }
                                }
                            }

                            //For Incomplete Code INCOMPLETE_SQL in msg Tables - 2
                            if (oDsGeneratedDetails.Tables[2].Rows.Count > 0)
                            {
                                // Incomplete-code queries from table 2 are copied the same way,
                                // re-keyed to icmdCounter with their own running SLNO.
                                if (oDsGeneratedDetails.Tables[2].Select("ID =" + iFlgTIDCtr).Length != 0)
                                {
                                    laRow = oDsGeneratedDetails.Tables[2].Select("ID =" + iFlgTIDCtr);
                                    // SLNO here restarts from the row count of table 2, so it is
                                    // independent of table 0's numbering.
                                    iFlgCtr = roDsUpdateFlag.Tables[2].Rows.Count;
                                    foreach (DataRow testDr in laRow)
                                    {
                                        oDRComplete2 = roDsUpdateFlag.Tables[2].NewRow();
                                        oDRComplete2["ID"] = icmdCounter;
                                        oDRComplete2["SLNO"] = iFlgCtr = iFlgCtr + 1;
                                        oDRComplete2["QUERY"] = testDr["QUERY"].ToString();

                                        roDsUpdateFlag.Tables[2].Rows.Add(oDRComplete2);
                                        roDsUpdateFlag.Tables[2].AcceptChanges();
                                    }
                                }
                            }
                            roDsUpdateFlag.AcceptChanges();

                        }
                    }
                    else
                    {
                        // When the generator returns no number rows, message M_1321 is shown and 1
                        // is returned with sDocNo unchanged.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        iRetval = 1;
                        return iRetval;
                    }

                    // The generated number is handed back only on this path.
                    sDocNo = sGeneratedNumber;
                    iRetval = 1;
                    return iRetval;
                }

                // Reached when Generate does not return 1; this path also reports 1.
                iRetval = 1;
                return iRetval;
            }
            catch (Exception ex)
            {
                // Only exceptions raised inside the try produce -1; the message goes back through
                // rsErr.
                rsErr = ex.Message;
                return -1;
            }
        }

        #endregion


        #region "CustomLOV Assign value Buttonclick Event"
        /// <summary>
        /// Opens the custom-property LOV search for the focused column and writes the chosen
        /// LOV_VALUE entries, joined by commas, into that column for every selected grid row.
        /// </summary>
        private void ribLoVcombo_Click(object sender, EventArgs e)
        {
            DataTable oDT = new DataTable();
            DataTable dt = new DataTable();
            DataSet oDS = new DataSet();
            string sColumnName = string.Empty;
            string sMessage = string.Empty;
            string sExistingRecords = string.Empty;
            string sExistingRecordIds = string.Empty;
            string[] saExistingRecords;
            string[] saQry = new string[2];
            int[] iSelectedRows;
            DataRow oDrSelRow = null;
            string sObjKey = string.Empty;
            int iTaskId = 0;
            int iGenoKey = 0;
            int iReturn = -1;
            CustomProperties.Custom _CustomProperties = new CustomProperties.Custom(ref oTools);
            try
            {
                // iActiveView 0 reads the row from the first tree-list selection, by node Id, in a
                // copy of the tree's view. iActiveView 1 takes the first selected grid row. With
                // any other value oDrSelRow stays null, the read of the stored value below throws,
                // and the catch logs the error.
                if (iActiveView == 0)
                    oDrSelRow = ((DataView)xtlTasks.Selection[0].TreeList.DataSource).ToTable().Rows[xtlTasks.Selection[0].Id];
                else if (iActiveView == 1)
                {
                    iSelectedRows = (grdTasks.FocusedView as GridView).GetSelectedRows();
                    oDrSelRow = (grdTasks.FocusedView as GridView).GetDataRow(iSelectedRows[0]);
                }

                // TryParse leaves iTaskId at 0 when TASK_ID is not a number. iGenoKey below
                // follows the same rule.
                if (oDrSelRow != null && oDrSelRow["TASK_ID"].ToString().Length > 0)
                    int.TryParse(oDrSelRow["TASK_ID"].ToString(), out iTaskId);
                if (oDrSelRow != null && oDrSelRow["GENO_KEY"].ToString().Length > 0)
                    int.TryParse(oDrSelRow["GENO_KEY"].ToString(), out iGenoKey);

                // The column always comes from gvTasks' focused column, even when the row was
                // taken from the tree list.
                sColumnName = gvTasks.FocusedColumn.FieldName;

                //Get Stored Values
                sObjKey = oDrSelRow[sColumnName].ToString();
                // The stored cell value is treated as a comma list, with empty entries dropped.
                // Example: "A, B,,C" gives A, B, C after trimming. sObjKey becomes "'A','B','C'"
                // and sExistingRecordIds becomes "A,B,C,".
                saExistingRecords = sObjKey.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                sObjKey = string.Empty;

                if (saExistingRecords.Length > 0)
                {
                    for (int i = 0; i < saExistingRecords.Length; i++)
                    {
                        saExistingRecords[i] = saExistingRecords[i].Trim();
                        // Each entry goes through CompileSQL before being wrapped in quotes.
                        sObjKey = sObjKey + "'" + oTools.CompileSQL(saExistingRecords[i].ToString()) + "',";
                        sExistingRecordIds = sExistingRecordIds + saExistingRecords[i].ToString() + ",";
                    }
                }
                // Drops the trailing comma left by the loop.
                if (sObjKey.Length > 0 && sObjKey.EndsWith(","))
                    sObjKey = sObjKey.Substring(0, sObjKey.Length - 1);

                // First query: LOV values already stored for this task and field name, with each
                // characteristic's mandatory flag.
                saQry[0] = string.Format(
@"*,SELECT CLM.CHAR_ID,CLM.LOV_VALUE,CLM.CLASS_ID,CLM.LOV_ID ,CCM.IS_MANDATORY
                            FROM CUSTOM_OBJECT_CHAR_LOV_VALUES  COL
                            INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=COL.CHAR_ID 
                            INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=COL.OBJECT_ID 
                            INNER JOIN GENEALOGY G ON G.GENO_KEY=WD.GENO_KEY AND G.OBJECT=1
                            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.OBJ_TYPE_ID=G.GENO_KEY 
                            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CL.CLASS_ID AND CCM.CHAR_ID=COL.CHAR_ID 
                            INNER JOIN CUSTOM_LOV_MSTR CLM ON CLM.CHAR_ID=CCM.CHAR_ID AND CLM.CLASS_ID=CCM.CLASS_ID AND CLM.LOV_ID=COL.LOV_ID
                            WHERE COL.OBJECT_ID={0} AND COL.OBJECT_TYPE=1 AND FIELD_NAME=N'{1}'", iTaskId
                                                                                                , oTools.CompileSQL(sColumnName));

                // Second query: the distinct characteristics linked through the task's genealogy
                // class to this field name.
                saQry[1] = string.Format(
@"*,SELECT DISTINCT CCM.CHAR_ID,CCM.IS_MANDATORY
                            FROM WBS_DETAILS WD
                            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.OBJ_TYPE_ID=WD.GENO_KEY
                            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CL.CLASS_ID
                            INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=CCM.CHAR_ID 
                            WHERE CL.OBJ_TYPE=1  AND WD.TASK_ID={0} AND CM.FIELD_NAME=N'{1}'
                            ", iTaskId, oTools.CompileSQL(sColumnName));

                // Only table 0 is passed on. The dialog gets it when it has rows, and an empty
                // table otherwise.
                iReturn = oTools.GetData(oTools.Native, saQry, ref oDS, ref sMessage);
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    oDT = oDS.Tables[0].DefaultView.ToTable();

                CustomProperties.frmSearchLOV frmLOV = new CustomProperties.frmSearchLOV(ref oTools,
                                            iCurClassId,
                                            icurCharId,
                                            1,
                                            iTaskId,
                                            0,
                                            oDT, false);

                frmLOV.StartPosition = FormStartPosition.CenterScreen;
                // Preselects the existing entries in the dialog. The list keeps its trailing
                // comma.
                frmLOV.sLOVvalues = sExistingRecordIds;
                frmLOV.bfromTaskDetails = true;
                frmLOV.iOrderID = iOrderId;
                frmLOV.ShowDialog();

                DataSet oDs = new DataSet();
                // On cancel nothing is written; the finally block still runs.
                if (frmLOV.DialogResult != DialogResult.OK)
                    return;

                oDs = frmLOV.coDs;

                // Refreshes the form's sFieldName and sQuery fields before the grid rows are
                // changed.
                ReadCustumChar(ref sFieldName, ref sQuery);
                string sSelectedValue = string.Empty;
                // Example: chosen values X and Y build "X,Y,". The Substring calls below drop the
                // last comma, so "X,Y" is written.
                if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow oDR in oDs.Tables[0].Rows)
                        sSelectedValue += oDR["LOV_VALUE"].ToString() + ",";

                    sColumnName = gvTasks.FocusedColumn.FieldName;
                    // Every selected row receives the value, not only the row whose ids were read
                    // above.
                    foreach (int iRow in gvTasks.GetSelectedRows())
                    {
                        DataRow dr = gvTasks.GetDataRow(iRow);
                        if (gvTasks.ActiveEditor != null && sSelectedValue.Substring(0, sSelectedValue.Length - 1).Length > 0)
                            gvTasks.ActiveEditor.EditValue = sSelectedValue.Substring(0, sSelectedValue.Length - 1);
                        dr[sColumnName] = sSelectedValue.Substring(0, sSelectedValue.Length - 1);
                        dr["ROW_STATUS"] = "U";
                    }
                    // The task is saved immediately only in grid view, with the advanced view on
                    // and exactly one row selected. A failed save shows its message and returns
                    // before PostEditor and AcceptChanges run, so the rows stay marked "U".
                    if (iActiveView == 1)
                        if (iAdvancedView == 1)
                        {
                            if (gvTasks.SelectedRowsCount == 1)
                            {
                                if (SaveFocusedTask(sender, ref sMessage) == false)
                                {
                                    if (sMessage.Length > 0)
                                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                        }

                    // PostEditor pushes the in-place editor value into the row. AcceptChanges then
                    // clears DataRow states, which leaves the ROW_STATUS column as the update
                    // marker.
                    gvTasks.PostEditor();
                    oDsTasks.AcceptChanges();
                }
                else
                {
                    // The dialog returned OK with nothing chosen. sSelectedValue is empty here, so
                    // each selected row's column is written as an empty string.
                    sColumnName = gvTasks.FocusedColumn.FieldName;
                    foreach (int iRow in gvTasks.GetSelectedRows())
                    {
                        DataRow dr = gvTasks.GetDataRow(iRow);
                        if (gvTasks.ActiveEditor != null && sSelectedValue.Length > 1)
                            gvTasks.ActiveEditor.EditValue = sSelectedValue.Substring(0, sSelectedValue.Length - 1);
                        dr[sColumnName] = (sSelectedValue == "" ? "" : sSelectedValue.Substring(0, sSelectedValue.Length - 1));// Passing empty values to remove the chkbox checked value in web and workspace
                        dr["ROW_STATUS"] = "U";
                        dr[sColumnName] = sSelectedValue;
                        dr["ROW_STATUS"] = "U";
                    }

                    // With no values chosen, a mandatory-property check runs. A -1 with a message
                    // stops before any save.
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count == 0)
                    {
                        iReturn = ValidateMadatoryCustomProperty(iGenoKey, sColumnName, ref sMessage);
                        if (iReturn == -1 && sMessage.Length > 0)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }

                    if (iActiveView == 1)
                        if (iAdvancedView == 1)
                        {
                            if (gvTasks.SelectedRowsCount == 1)
                            {
                                if (SaveFocusedTask(sender, ref sMessage) == false)
                                {
                                    if (sMessage.Length > 0)
                                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                        }

                    gvTasks.PostEditor();
                    oDsTasks.AcceptChanges();

                    // Reloads the custom properties. An error message is raised so the catch below
                    // logs it.
                    GetCustomProperties(ref oDsCustomProperties, ref sMessage);
                    if (sMessage.Length > 0)
                    {
                        throw new Exception(sMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, not shown. The inner empty catch keeps a failure in
                // logging from escaping the handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
            finally
            {
                // Clears the locals in every path, including the early returns.
                oDT = null;
                dt = null;
                saQry = null;
                saExistingRecords = null;
                iSelectedRows = null;
                oDrSelRow = null;
            }
        }

        /// <summary>
        /// Opens the wrench LOV dialog and writes its single sSelectedValue string, as returned,
        /// into the focused column of each selected grid row.
        /// </summary>
        private void ribWrenchLoVcombo_Click(object sender, EventArgs e)
        {
            DataTable oDT = new DataTable();
            DataTable dt = new DataTable();
            DataSet oDS = new DataSet();
            string sColumnName = string.Empty;
            string sMessage = string.Empty;
            string sExistingRecords = string.Empty;
            string sExistingRecordIds = string.Empty;
            string[] saExistingRecords;
            string[] saQry = new string[2];
            int[] iSelectedRows;
            DataRow oDrSelRow = null;
            string sObjKey = string.Empty;
            int iTaskId = 0;
            int iGenoKey = 0;
            int iReturn = -1;
            CustomProperties.Custom _CustomProperties = new CustomProperties.Custom(ref oTools);
            try
            {
                // The row is picked the same way as in ribLoVcombo_Click. Here it only supplies
                // TASK_ID and GENO_KEY.
                if (iActiveView == 0)
                    oDrSelRow = ((DataView)xtlTasks.Selection[0].TreeList.DataSource).ToTable().Rows[xtlTasks.Selection[0].Id];
                else if (iActiveView == 1)
                {
                    iSelectedRows = (grdTasks.FocusedView as GridView).GetSelectedRows();
                    oDrSelRow = (grdTasks.FocusedView as GridView).GetDataRow(iSelectedRows[0]);
                }

                if (oDrSelRow != null && oDrSelRow["TASK_ID"].ToString().Length > 0)
                    int.TryParse(oDrSelRow["TASK_ID"].ToString(), out iTaskId);
                if (oDrSelRow != null && oDrSelRow["GENO_KEY"].ToString().Length > 0)
                    int.TryParse(oDrSelRow["GENO_KEY"].ToString(), out iGenoKey);

                sColumnName = gvTasks.FocusedColumn.FieldName;

                // The dialog gets only the current class and characteristic ids. No stored values
                // are passed in.
                CustomProperties.frmSearchWrenchLOV frmLOV = new CustomProperties.frmSearchWrenchLOV(ref oTools,
                                            iCurClassId,
                                            icurCharId);
                frmLOV.StartPosition = FormStartPosition.CenterScreen;
                frmLOV.ShowDialog();

                // Reads the custom characteristic details before the dialog result is checked, so
                // it runs even when the dialog was cancelled.
                ReadCustumChar(ref sFieldName, ref sQuery);
                sColumnName = gvTasks.FocusedColumn.FieldName;

                // Rows change only on OK. The save, PostEditor and AcceptChanges steps below run
                // whatever the dialog result.
                if (frmLOV.DialogResult == DialogResult.OK)
                {
                    foreach (int iRow in gvTasks.GetSelectedRows())
                    {
                        DataRow dr = gvTasks.GetDataRow(iRow);
                        // The open editor is updated only for a non-empty value, but the row
                        // itself is always assigned.
                        if (gvTasks.ActiveEditor != null && frmLOV.sSelectedValue.Length > 0)
                            gvTasks.ActiveEditor.EditValue = frmLOV.sSelectedValue;
                        dr[sColumnName] = frmLOV.sSelectedValue;
                        dr["ROW_STATUS"] = "U";

                    }
                }
                // Same immediate-save rule as the other LOV handler: grid view, advanced view and
                // exactly one selected row.
                if (iActiveView == 1)
                    if (iAdvancedView == 1)
                    {
                        if (gvTasks.SelectedRowsCount == 1)
                        {
                            if (SaveFocusedTask(sender, ref sMessage) == false)
                            {
                                if (sMessage.Length > 0)
                                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                    }

                // Commits the editor value and the dataset row states after the rows are updated,
                // or directly after a cancel.
                gvTasks.PostEditor();
                oDsTasks.AcceptChanges();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
            finally
            {
                oDT = null;
                dt = null;
                saQry = null;
                saExistingRecords = null;
                iSelectedRows = null;
                oDrSelRow = null;
            }
        }


        #endregion
    }
}
