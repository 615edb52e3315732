/*
 * Builds a field-to-value map for the current task and turns it into a generated number for one of
 * three document fields. NumberGenerate rejects completed tasks. It then inserts or updates order,
 * area, system, origin, leaf level, custom characteristic defaults and the user's discipline in
 * the form-level oDsTaskMapFields table, which is keyed on FIELD_NAME, and calls
 * GenerateDocumentNumber. That method adds the login name, lets the user pick a template in a
 * modal DocGen dialog, runs NumberGen.Generate and appends the returned rows and queries to the
 * update-flag DataSet the caller chose. The number is written back with SetValue and kept in a
 * matching form field, and any error ends as a message box and a Failure return.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using WorkBreakdown;
using Shared;
using LevelManager;
namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region Private Functions

        /// <summary>
        /// Builds the map and generates one number, where iCallfrom selects the target: 0 for
        /// DOC_NO, 1 for CLIENT_DOC_NO and 2 for VENDOR_DOC_NO. Returns Success or Failure; on
        /// Failure rsErr holds the message that was also shown to the user.
        /// </summary>
        private int NumberGenerate(int iCallfrom, ref string rsErr)
        {
            int iErr = -1;
            System.Data.DataSet oDsTmp = new System.Data.DataSet();
            string sErr = string.Empty;
            System.Data.DataRow drnew = null;
            string[] sSQL = new string[1];

            try
            {
                // The check comes before any map change, so a completed task leaves
                // oDsTaskMapFields untouched.
                if (iTaskStatus == (int)Shared.Enumerators.TaskStatus.TASK_COMPLETED)
                {
                    throw (new Exception("Task is in completed status. You cannot perform this operation."));
                }

                // The order number is read lazily from the first HEADER row only when sOrderNo is
                // still empty; it is then stored as PROJ_NO.
                if ((sOrderNo == string.Empty || sOrderNo.Length < 1) && oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables.Contains("HEADER") && oDsTasks.Tables["HEADER"].Rows.Count > 0 && oDsTasks.Tables["HEADER"].Columns.Contains("ORDER_NO"))
                    sOrderNo = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();

                // oDsTaskMapFields is a form field that lives across calls. It is built here only
                // once, as a two-column string table.
                if (oDsTaskMapFields == null || oDsTaskMapFields.Tables.Count == 0)
                {
                    if (oDsTaskMapFields == null)
                        oDsTaskMapFields = new System.Data.DataSet();

                    oDsTaskMapFields.Tables.Add();

                    oDsTaskMapFields.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsTaskMapFields.Tables[0].Columns.Add("VALUE", typeof(string));
                    oDsTaskMapFields.AcceptChanges();

                    // The primary key on FIELD_NAME is what makes Rows.Find below work. A table
                    // without it would make Find throw, so a FIELD_NAME occurs at most once.
                    oDsTaskMapFields.Tables[0].PrimaryKey = (new[] { oDsTaskMapFields.Tables[0].Columns["FIELD_NAME"] });
                }

               
                // Each entry follows the same upsert: Find by FIELD_NAME, overwrite VALUE if
                // found, otherwise add a new row. Entries left over from an earlier call keep
                // their old value unless overwritten here.
                System.Data.DataRow drNew = oDsTaskMapFields.Tables[0].Rows.Find("PROJ_NO");
                if (drNew != null)
                {
                    drNew["VALUE"] = sOrderNo;
                    oDsTaskMapFields.AcceptChanges();
                }
                else
                {
                    drnew = oDsTaskMapFields.Tables[0].NewRow();
                    drnew["FIELD_NAME"] = "PROJ_NO";
                    drnew["VALUE"] = sOrderNo;
                    oDsTaskMapFields.Tables[0].Rows.Add(drnew);
                    oDsTaskMapFields.AcceptChanges();
                }
                //// proj_no is same as order no

                drNew = null;
                drNew = oDsTaskMapFields.Tables[0].Rows.Find("AREA_CODE");
                if (drNew != null)
                {
                    // The area code comes from the AREA_CODE UI field's displayed value, trimmed.
                    drNew["VALUE"] = GetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Trim();
                    oDsTaskMapFields.AcceptChanges();
                }
                else
                {
                    drnew = oDsTaskMapFields.Tables[0].NewRow();
                    drnew["FIELD_NAME"] = "AREA_CODE";
                    drnew["VALUE"] = GetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Trim();
                    oDsTaskMapFields.Tables[0].Rows.Add(drnew);
                    oDsTaskMapFields.AcceptChanges();
                }

                drNew = null;
                drNew = oDsTaskMapFields.Tables[0].Rows.Find("SYSTEM_CODE");
                if (drNew != null)
                {
                    // SYSTEM_CODE in the map is filled from the GROUP_CODE UI field, not from a
                    // field of the same name.
                    drNew["VALUE"] = GetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().ToString().Trim();
                    oDsTaskMapFields.AcceptChanges();
                }
                else
                {
                    drnew = oDsTaskMapFields.Tables[0].NewRow();
                    drnew["FIELD_NAME"] = "SYSTEM_CODE";
                    drnew["VALUE"] = GetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().ToString().Trim();
                    oDsTaskMapFields.Tables[0].Rows.Add(drnew);
                    oDsTaskMapFields.AcceptChanges();
                }

                // DOC_ORIGIN is set only when ORIGIN_NAME has both a non-empty display value and a
                // non-empty key. The key, not the display text, is stored.
                if (GetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0 && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                {
                    drNew = null;
                    drNew = oDsTaskMapFields.Tables[0].Rows.Find("DOC_ORIGIN");
                    if (drNew != null)
                    {
                        drNew["VALUE"] = GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim();
                        oDsTaskMapFields.AcceptChanges();
                    }
                    else
                    {
                        drnew = oDsTaskMapFields.Tables[0].NewRow();
                        drnew["FIELD_NAME"] = "DOC_ORIGIN";
                        drnew["VALUE"] = GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim();
                        oDsTaskMapFields.Tables[0].Rows.Add(drnew);
                        oDsTaskMapFields.AcceptChanges();
                    }
                }

                if (GetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0 && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                {
                    drNew = null;
                    drNew = oDsTaskMapFields.Tables[0].Rows.Find("DOC_ORIGIN");
                    if (drNew != null)
                    {
                        drNew["VALUE"] = GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim();
                        oDsTaskMapFields.AcceptChanges();
                    }
                    else
                    {
                        drnew = oDsTaskMapFields.Tables[0].NewRow();
                        drnew["FIELD_NAME"] = "DOC_ORIGIN";
                        drnew["VALUE"] = GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim();
                        oDsTaskMapFields.Tables[0].Rows.Add(drnew);
                        oDsTaskMapFields.AcceptChanges();
                    }
                }

                // LEAF_LEVEL is refreshed only when a genealogy key is chosen and the query
                // returns a row. Otherwise any value from a previous call stays in the map.
                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                {
                    
                    System.Data.DataSet oDsLevel = new System.Data.DataSet();
                    // The key is converted with Convert.ToInt32 before it is put into the SQL, so
                    // a non-numeric key throws here and ends in the catch below.
                    sSQL[0] = "*,SELECT GN.LEVEL_CODE ,DL.DOC_NUM_TMPL_ID,DL.CAN_CHANGE_NUM_LOGIC FROM GENEALOGY GN INNER JOIN DP_LEVEL_DOC DL on DL.GENO_KEY=GN.GENO_KEY WHERE GN.GENO_KEY = " + Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr));

                    // A return of 1 from GetData is treated as success. Only the first row's
                    // LEVEL_CODE is used.
                    if (oTools.GetData(oTools.Native, sSQL, ref oDsLevel, ref sErr) == 1)
                    {
                        if (oDsLevel != null && oDsLevel.Tables.Count > 0 && oDsLevel.Tables[0].Rows.Count > 0)
                        {
                            drNew = null;
                            drNew = oDsTaskMapFields.Tables[0].Rows.Find("LEAF_LEVEL");
                            if (drNew != null)
                            {
                                drNew["VALUE"] = oDsLevel.Tables[0].Rows[0]["LEVEL_CODE"].ToString();
                                oDsTaskMapFields.AcceptChanges();
                            }
                            else
                            {

                                drnew = oDsTaskMapFields.Tables[0].NewRow();
                                drnew["FIELD_NAME"] = "LEAF_LEVEL";
                                drnew["VALUE"] = oDsLevel.Tables[0].Rows[0]["LEVEL_CODE"].ToString();
                                oDsTaskMapFields.Tables[0].Rows.Add(drnew);
                                oDsTaskMapFields.AcceptChanges();
                            }
                        }
                    }
                }


                // Custom characteristic defaults for the genealogy key are merged after the fixed
                // entries. A custom FIELD_NAME such as AREA_CODE therefore overwrites the value
                // set above.
                CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
                DataSet oDsRs = null;
                int iGeno_Key = 0;
                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != "")
                {
                    iGeno_Key = Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr));
                    // iErr from GetCustomChar is not checked on its own. It is overwritten by
                    // GenerateDocumentNumber for iCallfrom 0 to 2.
                    iErr = oCustom.GetCustomChar(iGeno_Key, 0, ref oDsRs, ref sErr);
                    if (iErr == (int)Shared.Enumerators.ErrorReturn.Success && oDsRs != null && oDsRs.Tables.Count > 0 && oDsRs.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDsRs.Tables[0].Rows.Count; i++)
                        {
                            drNew = null;
                            // The lookup uses the FIELD_NAME coming from the custom rows, so each
                            // of them becomes or replaces one map entry.
                            drNew = oDsTaskMapFields.Tables[0].Rows.Find(oDsRs.Tables[0].Rows[i]["FIELD_NAME"]);
                            if (drNew != null)
                            {
                                drNew["VALUE"] = oDsRs.Tables[0].Rows[i]["DEFAULT_VALUE"];
                                oDsTaskMapFields.AcceptChanges();
                            }
                            else
                            {
                                drnew = oDsTaskMapFields.Tables[0].NewRow();
                                drnew["FIELD_NAME"] = oDsRs.Tables[0].Rows[i]["FIELD_NAME"];
                                drnew["VALUE"] = oDsRs.Tables[0].Rows[i]["DEFAULT_VALUE"];
                                oDsTaskMapFields.Tables[0].Rows.Add(drnew);
                                oDsTaskMapFields.AcceptChanges();
                            }
                        }
                    }
                }

                // The discipline code of the logged-in user is looked up by login name. The name
                // is passed through oTools.CompileSQL before it goes inside the N'' literal. Being
                // added last, it overrides any custom DISPLN_CODE entry.
                sSQL[0] = "*,SELECT DISPLN_CODE FROM USER_MSTR WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName.ToString().Trim()) + "'";
                if (oTools.GetData(oTools.Native, sSQL, ref oDsTmp, ref sErr) == 1)
                {
                    if (oDsTmp != null && oDsTmp.Tables.Count > 0 && oDsTmp.Tables[0].Rows.Count > 0)
                    {
                        drNew = null;
                        drNew = oDsTaskMapFields.Tables[0].Rows.Find("DISPLN_CODE");
                        if (drNew != null)
                        {
                            drNew["VALUE"] = oDsTmp.Tables[0].Rows[0]["DISPLN_CODE"].ToString();
                            oDsTaskMapFields.AcceptChanges();

                        }
                        else
                        {
                            drnew = oDsTaskMapFields.Tables[0].NewRow();
                            drnew["FIELD_NAME"] = "DISPLN_CODE";
                            drnew["VALUE"] = oDsTmp.Tables[0].Rows[0]["DISPLN_CODE"].ToString();
                            oDsTaskMapFields.Tables[0].Rows.Add(drnew);
                            oDsTaskMapFields.AcceptChanges();
                        }
                    }


                }

                // sDocNo stays empty when no template is chosen or generation yields nothing. The
                // field assignments below are then skipped, while the method can still return
                // Success.
                string sDocNo = string.Empty;

                // Each target has its own update-flag DataSet, so generated rows for DOC_NO,
                // client and vendor numbers are kept apart. For any other iCallfrom no number is
                // generated and the final check uses whatever iErr already holds.
                if (iCallfrom == 0)
                {
                    iErr = GenerateDocumentNumber(oDsTaskMapFields, ref oDsUpdateFlag, ref sDocNo, ref sErr);
                    if (sDocNo != string.Empty)
                    {
                        // The number goes to the UI field and to sNumDocNo, so both hold the same
                        // value after a successful call.
                        SetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), sDocNo, ref sUICErr);
                        
                        sNumDocNo = sDocNo;

                        // An editor that is open on gvTaskDetails also shows the generated text,
                        // so the cell being edited displays the new number.
                        if (gvTaskDetails.ActiveEditor != null)
                            gvTaskDetails.ActiveEditor.Text = sDocNo;
                    }
                }
                else if (iCallfrom == 1)
                {
                    iErr = GenerateDocumentNumber(oDsTaskMapFields, ref oDsClientUpdateFlag, ref sDocNo, ref sErr);
                    if (sDocNo != string.Empty)
                    {
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), sDocNo, ref sUICErr);
                        sNumClientDocNo = sDocNo;
                        if (gvTaskDetails.ActiveEditor != null)
                            gvTaskDetails.ActiveEditor.Text = sDocNo;
                    }
                }
                else if (iCallfrom == 2)
                {
                    iErr = GenerateDocumentNumber(oDsTaskMapFields, ref oDsVenderUpdateFlag, ref sDocNo, ref sErr);
                    if (sDocNo != string.Empty)
                    {
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), sDocNo, ref sUICErr);
                        sNumVenderDocNo = sDocNo;
                        if (gvTaskDetails.ActiveEditor != null)
                            gvTaskDetails.ActiveEditor.Text = sDocNo;
                    }
                }


                // A non-Success code is turned into an exception carrying sErr. sErr is the text
                // GenerateDocumentNumber passed back through its rsErr parameter.
                if (!(iErr == (int)Shared.Enumerators.ErrorReturn.Success))
                {
                    throw new Exception(sErr);
                }
                return (int)Enumerators.ErrorReturn.Success;
            }
            catch (Exception _Exception)
            {
                // Every failure path shows one message box here, including the completed-task
                // check and SQL or conversion errors, and then returns Failure with the message in
                // rsErr.
                MessageBox.Show(_Exception.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                rsErr = _Exception.Message;
                return (int)Enumerators.ErrorReturn.Failure;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Completes the map with LOGIN_NAME, asks the user for a template and calls
        /// NumberGen.Generate. The returned rows are appended to roDsUpdateFlag and sDocNo gets the
        /// last GENERATED_NO. Returns Success also when the user picks no template or nothing is
        /// generated; sDocNo is left unchanged in those cases.
        /// </summary>
        private int GenerateDocumentNumber(System.Data.DataSet oDsMapField, ref System.Data.DataSet roDsUpdateFlag, ref string sDocNo, ref string rsErr)
        {
            int iErr = -1;
            string sNum = "";
            string sErr = "";
            try
            {
                if (oDsMapField == null || oDsMapField.Tables.Count == 0)
                {
                    oDsMapField.Tables.Add();

                    oDsMapField.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsMapField.Tables[0].Columns.Add("VALUE", typeof(string));
                    oDsMapField.AcceptChanges();

                    oDsMapField.Tables[0].PrimaryKey = (new[] { oDsMapField.Tables[0].Columns["FIELD_NAME"] });
                    oDsMapField.AcceptChanges();
                }


                System.Data.DataRow drnew = null;
                System.Data.DataRow drNew = null;
                // LOGIN_NAME is added after all the caller's entries, so it is always the current
                // login when Generate reads the map.
                drNew = oDsMapField.Tables[0].Rows.Find("LOGIN_NAME");
                if (drNew != null)
                {
                    drNew["VALUE"] = oTools.LoginName.ToString();
                    oDsMapField.AcceptChanges();
                }
                else
                {
                    drnew = oDsMapField.Tables[0].NewRow();
                    drnew["FIELD_NAME"] = "LOGIN_NAME";
                    drnew["VALUE"] = oTools.LoginName.ToString();
                    oDsMapField.Tables[0].Rows.Add(drnew);
                    oDsMapField.AcceptChanges();
                }

                // oLevelTools is created on first use and reused on later calls.
                if (oLevelTools == null)
                    oLevelTools = new LevelTools(ref oTools);

                // DOC_INFO is a one-row table with ORDER_ID, ORDER_NO and GENEALOGY_STRING that
                // the template dialog receives.
                DataSet oDsDocInfo = new DataSet();
                oDsDocInfo.Tables.Add("DOC_INFO");
                oDsDocInfo.Tables[0].Columns.Add("ORDER_ID", typeof(int));
                oDsDocInfo.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                oDsDocInfo.Tables[0].Columns.Add("GENEALOGY_STRING", typeof(string));
                oDsDocInfo.AcceptChanges();

                DataRow drDocInfo = oDsDocInfo.Tables[0].NewRow();

                drDocInfo["ORDER_ID"] = iOrder_ID;
                drDocInfo["ORDER_NO"] = sOrderNo.ToString();
                // GENEALOGY_STRING is filled only when a genealogy key is set. Otherwise sNum
                // stays "" and an empty string is stored.
                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim() != "")
                    iErr = oLevelTools.Get_Genealogy_String(Shared.Enumerators.Objects.EMPLOYEE, int.Parse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()), ref sNum, ref sErr);
                drDocInfo["GENEALOGY_STRING"] = sNum.ToString();

                oDsDocInfo.Tables[0].Rows.Add(drDocInfo);

              
                DocGen.Generator oDocNum = new DocGen.Generator(ref oTools);
                NumberGenerator.NumberGen oNumNumber = new NumberGenerator.NumberGen(ref oTools);
                int iTmpl_Id = 0;
                string sTmplDesc = string.Empty;


                DataSet oDSTmpl = new DataSet();
                // The dialog is modal, so execution waits here until the user closes it. The
                // chosen template is then read from its oDsTemplateDetails.
                DocGen.frmDocGen dltemplate = new DocGen.frmDocGen(oDsDocInfo, ref oDSTmpl, true, ref oTools);
                dltemplate.ShowDialog();

                if (dltemplate.oDsTemplateDetails != null &&
                   dltemplate.oDsTemplateDetails.Tables.Count > 0 &&
                   dltemplate.oDsTemplateDetails.Tables[0].Rows.Count > 0)
                {
                    sTmplDesc = dltemplate.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_DESC"].ToString();
                    // TryParse leaves iTmpl_Id at 0 when TMPL_ID is empty or not numeric, and that
                    // case counts the same as choosing no template.
                    int.TryParse(dltemplate.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iTmpl_Id);
                    // A template id of 0 returns Success without a number; the caller then writes
                    // nothing. If oDsTemplateDetails has no rows, iTmpl_Id stays 0 but execution
                    // continues to Generate.
                    if (iTmpl_Id == 0)
                    {
                        iErr = (int)Enumerators.ErrorReturn.Success;
                        return iErr;
                    }
                }


                if (dltemplate!=null)
                {
                    dltemplate.Dispose();
                    dltemplate = null;
                }
                DataSet oGrp = new DataSet();
                int iTmplID = 0;
                int iProjectId = 1;
                DataRow[] drs = null;
                // Generate is treated as succeeding only when it returns 1. The map built by the
                // caller is passed as oDsMapField and the results come back in oGrp.
                if (
                oNumNumber.Generate(Convert.ToInt32(iTmpl_Id), "TEMPLATE", iOrder_ID,
                                                1, oDsMapField, System.Type.Missing, ref oGrp, ref sErr, ref iTmplID, false) == 1)
                {

                    

                    // A result DataSet without tables counts as Success with no number.
                    if (oGrp == null || oGrp.Tables.Count == 0)
                        return (int)Enumerators.ErrorReturn.Success;

                    
                    // Clone copies only the schema of oGrp, so the first call creates an empty
                    // update-flag set with the same three tables. Later calls append to it.
                    if (roDsUpdateFlag == null || roDsUpdateFlag.Tables.Count == 0)
                    {
                        roDsUpdateFlag = oGrp.Clone();
                    }
                  
                        // Tables 0, 1 and 2 of both oGrp and roDsUpdateFlag are indexed directly.
                        // Table 1 holds generated numbers, and tables 0 and 2 hold QUERY rows
                        // linked to them by ID.
                        if (oGrp.Tables[1].Rows.Count > 0)
                        {
                            // New IDs continue from the current row count of table 1. For example,
                            // with 2 rows already present the first appended number gets ID 3 and
                            // the next gets ID 4.
                            int rowid = roDsUpdateFlag.Tables[1].Rows.Count;
                            int count = 0;

                            foreach (DataRow row in oGrp.Tables[1].Rows)
                            {
                                System.Data.DataRow dr = roDsUpdateFlag.Tables[1].NewRow();
                                System.Data.DataRow dr1 = roDsUpdateFlag.Tables[2].NewRow();
                                // iProjectId keeps the row's ID as returned by Generate. That ID
                                // is used to find the matching QUERY rows, while the copy is given
                                // the new rowid.
                                iProjectId = Convert.ToInt32(row["ID"].ToString());
                                dr["ID"] = rowid = rowid + 1;
                                dr["PROJECT_ID"] = Convert.ToInt32(row["PROJECT_ID"].ToString());
                                dr["TEMPLATE_ID"] = Convert.ToInt32(row["TEMPLATE_ID"].ToString());
                                dr["GENERATED_NO"] = row["GENERATED_NO"].ToString();
                                dr["ASSIGNED"] = Convert.ToInt32(row["ASSIGNED"].ToString());

                                roDsUpdateFlag.Tables[1].Rows.Add(dr);
                                roDsUpdateFlag.AcceptChanges();

                                // sNum is overwritten for each row, so when Generate returns
                                // several rows the last GENERATED_NO becomes sDocNo.
                                sNum = row["GENERATED_NO"].ToString();
                                count++;

                                if (oGrp.Tables[0].Rows.Count > 0)
                                {
                                    // The QUERY rows for this number are selected by their
                                    // original ID and re-keyed to rowid.
                                    drs = oGrp.Tables[0].Select("ID =" + iProjectId + "");
                                    if (drs.Length > 0)
                                    {
                                        // SLNO continues from the row count of the target table.
                                        // With 4 existing rows, two matching queries get SLNO 5
                                        // and 6.
                                        int sno = roDsUpdateFlag.Tables[0].Rows.Count;
                                        foreach (DataRow row1 in drs)
                                        {
                                            dr = roDsUpdateFlag.Tables[0].NewRow();
                                            dr["ID"] = rowid;
                                            dr["SLNO"] = sno = sno + 1;
                                            dr["QUERY"] = row1["QUERY"].ToString();
                                            roDsUpdateFlag.Tables[0].Rows.Add(dr);
                                            roDsUpdateFlag.Tables[0].AcceptChanges();
                                        }
                                    }
                                }

                                // Table 2 is copied the same way as table 0, with its own SLNO
                                // sequence based on its own row count.
                                if (oGrp.Tables[2].Rows.Count > 0)
                                {
                                    if (oGrp.Tables[2].Select("ID =" + iProjectId + "").Length > 0)
                                    {
                                        drs = oGrp.Tables[2].Select("ID =" + iProjectId + "");
                                        int sno = roDsUpdateFlag.Tables[2].Rows.Count;
                                        foreach (DataRow row1 in drs)
                                        {
                                            dr1 = roDsUpdateFlag.Tables[2].NewRow();
                                            dr1["ID"] = rowid;
                                            dr1["SLNO"] = sno = sno + 1;
                                            dr1["QUERY"] = row1["QUERY"].ToString();
                                            roDsUpdateFlag.Tables[2].Rows.Add(dr1);
                                            roDsUpdateFlag.Tables[2].AcceptChanges();
                                        }
                                    }
                                }

                                roDsUpdateFlag.AcceptChanges();
                            }
                        }
                        else
                        {
                            // An empty table 1 shows an information message but still returns
                            // Success. sDocNo stays as passed in, so the caller sets nothing.
                            MessageBox.Show("Number generation failed.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            iErr = (int)Enumerators.ErrorReturn.Success;
                            return iErr;
                        }
                    
                    sDocNo = sNum;
                    

                    iErr = (int)Enumerators.ErrorReturn.Success;
                    return iErr;
                }
                else
                {
                        // A failed generator call returns Failure and passes sErr back to rsErr,
                        // so NumberGenerate shows the error for it.
                        rsErr = sErr;
                        iErr = (int)Enumerators.ErrorReturn.Failure;
                        return iErr;
                }
                
            }
            catch (Exception _Exception)
            {
                // Exceptions are turned into a Failure return with the message in rsErr rather
                // than rethrown.
                rsErr = _Exception.Message;

                try
                {
                    // The error is logged under this method and form name. Any exception thrown by
                    // the logging itself is swallowed, so the Failure result is still returned.
                    oTools.ErrorLog(_Exception.ToString(), _Exception.Message, "GenerateDocumentNumber", this.Name, "Document");
                }
                catch { }

                // NumberGenerate then shows rsErr as the failure message.
                return (int)Enumerators.ErrorReturn.Failure;
            }
            finally
            {
               
            }


        }
        #endregion
    }
}
