/*
 * Sets up and fills the value editor of the task details property grid for custom characteristics.
 * SelectCustomPropertyEditor finds the selected characteristic in oDsCharacters. It then binds the
 * grid's VALUE column to a combo, wrench combo, numeric, text or date repository editor, with
 * ranges, masks and read-only state taken from that row. SelectCustomCharLOV first brings
 * oDtSelectedLOVs in line with the text already in the cell, then opens frmSearchLOV modally. It
 * writes the chosen values back into the grid row, oDsFields, oDsCharacters, oDtSelectedLOVs and
 * oDsCustomLov. When the dialog is confirmed, it finishes with Apply_Dependant_CustomProperty,
 * which lets the Custom class recompute dependent properties against oDsCharacters.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;


using Shared;
using Lassalle.Flow;
using Workflow;
using CustomProperties;
using WSecurity;
using WBizLogics;
using Services;
using LevelManager;
using WorkspaceCustomer;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Reconciles and edits the list-of-values selection for the characteristic on the focused
        /// grid row. oDtSelectedLOVs holds one row per chosen LOV, keyed by CHAR_ID and CLASS_ID,
        /// and is shared with the rest of the form. A cancelled dialog returns after the pre-dialog
        /// reconciliation, so oDtSelectedLOVs may already have been adjusted even though the cell
        /// text is untouched.
        /// </summary>
        private void SelectCustomCharLOV()
        {
            // Any exception in the whole routine ends in the empty catch at the bottom, so a
            // failure keeps whatever updates were already made up to that point.
            try
            {
                DataTable oDT = new DataTable();
                string sErrorMessage = string.Empty;
                string sTemp = string.Empty;
                DataTable oTempDT = new DataTable();
                string sFieldName = string.Empty;
                DataRow oNewDr = null;
                DataRow[] oDRs = null;
                string[] sQuery = new string[1];
                DataSet Ds = null;
                string sLovIds = string.Empty;

                // Commits any pending in-place edit so the VALUE read below reflects what the user
                // just typed rather than the last posted value.
                gvTaskDetails.PostEditor();

                // Only the first selected row is used, and every later read and write goes through
                // GetSelectedRows()[0] again, so all of them refer to the same focused row.
                int iCharId = Convert.ToInt32(gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])["CHAR_ID"].ToString());
                sTemp = gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])["VALUE"].ToString();
                sFieldName = gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])["FIELD_NAME"].ToString();

                int iKeyField = -1;
                // KEY_FIELD of the TASK_GENEALOGY_STRING field feeds OBJ_TYPE_ID in the lookup
                // query below; if the text is not a number, TryParse leaves iKeyField at 0, not
                // -1.
                int.TryParse(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr), out iKeyField);
                
                int iClassId = -1;
                // A characteristic with no definition row in oDsCharacters cannot be mapped to a
                // class, so the method exits before any selection state is touched.
                if (oDsCharacters.Tables[0].Select("CHAR_ID = '" + iCharId.ToString() + "'").Length == 0)
                    return;

                iClassId = Convert.ToInt32(oDsCharacters.Tables[0].Select("CHAR_ID = '" + iCharId.ToString() + "'")[0]["CLASS_ID"].ToString());

                // Three cases are keyed off the cell text: a single display value with no comma,
                // an empty cell, or a comma-separated list in Add mode. A comma list in any other
                // mode skips reconciliation and goes straight to the dialog.
                if (sTemp.Length > 0 && !(sTemp.Contains(",")))
                {
                    if (oDtSelectedLOVs != null && oDtSelectedLOVs.Rows.Count > 0)
                    {
                        // Looks for a stored selection whose LOV_DISPLAY equals the cell text; the
                        // text passes through oTools.CompileSQL before it is placed inside the
                        // quoted filter literal.
                        oDRs = oDtSelectedLOVs.Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId + " AND LOV_DISPLAY ='" + oTools.CompileSQL(sTemp) + "'");
                    }

                    // No stored match means the single value differs from what is stored, so every
                    // stored selection for this characteristic and class is dropped and, when
                    // allowed, replaced by a row looked up in the database.
                    if (oDRs == null || oDRs.Length == 0)
                    {
                        oDRs = oDtSelectedLOVs.Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId);
                        if (oDRs.Length > 0)
                        {
                            for (int i = (oDRs.Length - 1); i >= 0; i--)
                            {
                                oDtSelectedLOVs.Rows.Remove(oDRs[i]);
                            }
                        }

                        // The lookup is skipped during multiple update and when the text is only
                        // whitespace; in both cases the characteristic is left with no stored
                        // selection.
                        if (!bMultiple_Update && sTemp.Trim().Length > 0)
                        {
                            // Fetches every LOV of this characteristic and class whose display
                            // equals the cell text, with its project ordering for iOrder_ID and
                            // its personal folder link for iFolderID. Both are LEFT JOINs, so LOVs
                            // without them come back with null ORDER_ID or FOLDER_ID.
                            sQuery[0] = string.Format(@"*,SELECT CLM.CHAR_ID,CLM.CLASS_ID,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY,CPV.ORDER_ID,CFV.FOLDER_ID
                                            FROM CUSTOM_LOV_MSTR CLM
                                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CLM.CHAR_ID
                                            INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID = CLM.CLASS_ID
                                            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.CLASS_ID=CLM.CLASS_ID AND CL.OBJ_TYPE= 1 AND OBJ_TYPE_ID={4} 
                                            LEFT JOIN CUSTOM_PROJECT_LOV CPV ON CPV.LOV_ID=CLM.LOV_ID  AND ORDER_ID={3}
                                            LEFT JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV CFV ON CFV.LOV_ID=CLM.LOV_ID  AND CFV.FOLDER_ID={5}
                                            WHERE CLM.CHAR_ID={0} AND CLM.CLASS_ID={1} AND CLM.LOV_DISPLAY=N'{2}'",
                                iCharId, iClassId, oTools.CompileSQL(sTemp), iOrder_ID, iKeyField, iFolderID);

                            // A GetData result below 1 becomes an exception that the outer catch
                            // absorbs, so the dialog is not shown in that case.
                            if (oTools.GetData(oTools.Native, sQuery, ref Ds, ref sErrorMessage) < 1)
                                throw (new ApplicationException(sErrorMessage));
                            if (Ds != null && Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
                            {
                                // Picks the most specific match: order and folder, then order
                                // only, then folder only, then any row. For example, if the LOV is
                                // linked only to the current folder, the first two filters come
                                // back empty and the third wins, because null ORDER_ID never
                                // equals iOrder_ID.
                                oDRs = Ds.Tables[0].Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId + " AND ORDER_ID =" + iOrder_ID + " AND FOLDER_ID=" + iFolderID);
                                if (oDRs.Length == 0)
                                {
                                    oDRs = Ds.Tables[0].Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId + " AND ORDER_ID =" + iOrder_ID);
                                    if (oDRs.Length == 0)
                                    {
                                        oDRs = Ds.Tables[0].Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId + " AND FOLDER_ID =" + iFolderID);
                                        if (oDRs.Length == 0)
                                        {
                                            oDRs = Ds.Tables[0].Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId);
                                        }
                                    }
                                }
                                // Only the first row of the chosen tier becomes the stored
                                // selection; the six LOV columns are copied, while ORDER_ID and
                                // FOLDER_ID are not kept.
                                if (oDRs.Length != 0)
                                {
                                    oNewDr = oDtSelectedLOVs.NewRow();
                                    oNewDr["CHAR_ID"] = oDRs[0]["CHAR_ID"];
                                    oNewDr["CLASS_ID"] = oDRs[0]["CLASS_ID"];
                                    oNewDr["LOV_ID"] = oDRs[0]["LOV_ID"];
                                    oNewDr["LOV_VALUE"] = oDRs[0]["LOV_VALUE"];
                                    oNewDr["LOV_DESCRIPTION"] = oDRs[0]["LOV_DESCRIPTION"];
                                    oNewDr["LOV_DISPLAY"] = oDRs[0]["LOV_DISPLAY"];
                                    oDtSelectedLOVs.Rows.Add(oNewDr);
                                }
                            }
                        }
                    }
                    else if (oDRs != null && oDRs.Length > 1)
                    {
                        // Several stored rows share the typed display text, so only those whose
                        // display differs are removed. With exactly one match, the stored
                        // selection is left as it is.
                        oDRs = oDtSelectedLOVs.Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId + " AND LOV_DISPLAY <>'" + oTools.CompileSQL(sTemp) + "'");

                        if (oDRs.Length > 0)
                        {
                            for (int i = (oDRs.Length - 1); i >= 0; i--)
                            {
                                oDtSelectedLOVs.Rows.Remove(oDRs[i]);
                            }
                        }
                    }
                }
                else if (sTemp.Length == 0)
                {
                    if (oDtSelectedLOVs != null && oDtSelectedLOVs.Rows.Count > 0)
                    {
                        // An empty cell clears every stored selection for this characteristic and
                        // class.
                        oDRs = oDtSelectedLOVs.Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId);
                        if (oDRs.Length > 0)
                        {
                            for (int i = (oDRs.Length - 1); i >= 0; i--)
                            {
                                oDtSelectedLOVs.Rows.Remove(oDRs[i]);
                            }
                        }
                    }
                }
                else  if (sTemp.Length > 0 && sTemp.Contains(",") && eOperationMode == OperationMode.Add)
                {
                    // In Add mode the ids come from DEFAULT_VALUE_INTERNAL, which a confirmed pick
                    // further down fills with the comma-joined LOV_ID list.
                    sLovIds = gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])[UICustomizationDSColumns.DEFAULT_VALUE_INTERNAL.ToString()].ToString();
                    // The ids are inlined into an IN list, so only digits, commas and spaces are
                    // accepted. Any other character, as in "12,a", skips the rebuild and leaves
                    // existing selections untouched.
                    if (sLovIds != "" && sLovIds.Length > 0 && sLovIds.All(c => char.IsDigit(c) || c == ',' || c == ' '))
                    {
                        DataRow[] oRows = null;

                        // Existing selections are removed before querying, so a query that returns
                        // no row for this characteristic leaves it with none.
                        oRows = oDtSelectedLOVs.Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId);
                        if (oRows.Length > 0)
                        {
                            for (int i = (oRows.Length - 1); i >= 0; i--)
                            {
                                oDtSelectedLOVs.Rows.Remove(oRows[i]);
                            }
                        }

                        // Loads the listed ids straight from CUSTOM_LOV_MSTR, with no project or
                        // folder filtering.
                        sQuery[0] = string.Format(@"*,SELECT CLM.CHAR_ID,CLM.CLASS_ID,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY
                                            FROM CUSTOM_LOV_MSTR CLM WHERE CLM.LOV_ID IN ({0})",
                                               sLovIds);

                        if (oTools.GetData(oTools.Native, sQuery, ref Ds, ref sErrorMessage) < 1)
                            throw (new ApplicationException(sErrorMessage));
                     
                        if (Ds != null && Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
                        {
                            // Rows belonging to another characteristic or class are filtered out;
                            // every remaining row becomes one stored selection.
                            oDRs = Ds.Tables[0].Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId);
                            if (oDRs.Length != 0)
                            {
                                for (int i = 0; i < oDRs.Length; i++)
                                {
                                    oNewDr = oDtSelectedLOVs.NewRow();
                                    oNewDr["CHAR_ID"] = oDRs[i]["CHAR_ID"];
                                    oNewDr["CLASS_ID"] = oDRs[i]["CLASS_ID"];
                                    oNewDr["LOV_ID"] = oDRs[i]["LOV_ID"];
                                    oNewDr["LOV_VALUE"] = oDRs[i]["LOV_VALUE"];
                                    oNewDr["LOV_DESCRIPTION"] = oDRs[i]["LOV_DESCRIPTION"];
                                    oNewDr["LOV_DISPLAY"] = oDRs[i]["LOV_DISPLAY"];
                                    oDtSelectedLOVs.Rows.Add(oNewDr);
                                }
                            }
                        } 
                    }
                }
                if (oDT != null)
                    oDT.Rows.Clear();

                // Passes the dialog only this characteristic's current selections. When there are
                // none, oDT stays the empty, column-less table created at the top, because
                // CopyToDataTable throws on an empty sequence.
                oDRs = null;
                if (oDtSelectedLOVs != null && oDtSelectedLOVs.Rows.Count > 0)
                {
                    oDRs = oDtSelectedLOVs.Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId);
                }
                if (oDRs != null && oDRs.Length != 0)
                    oDT = oDRs.CopyToDataTable();

                // iObjectType is a form field, so setting it to WORK here also changes the value
                // other code on the form reads.
                iObjectType = (int)DesktopObjectType.WORK;
                frmSearchLOV objfrmCustomLOV = new frmSearchLOV(ref oTools,
                                                                iClassId,
                                                                iCharId,
                                                                iObjectType,
                                                                iObjectId,
                                                                iRevNo,
                                                                oDT, false);
                objfrmCustomLOV.StartPosition = FormStartPosition.CenterScreen; 

                // Besides the current selections, the dialog receives the raw cell text and the
                // same order and folder ids used in the lookup above.
                objfrmCustomLOV.sLOVvalues = sTemp;
                objfrmCustomLOV.bfromTaskDetails = true;
                objfrmCustomLOV.iOrderID = iOrder_ID;
                objfrmCustomLOV.Folder_ID = iFolderID;
                objfrmCustomLOV.ShowDialog();

                // On cancel nothing further is written and dependent properties are not
                // re-evaluated.
                if (objfrmCustomLOV.DialogResult != DialogResult.OK)
                    return;

                // Cached LOV rows for this characteristic and class are removed and the changes
                // accepted before LoadLov reloads the list for the same class and characteristic.
                if (oDsCustomLovValues != null && oDsCustomLovValues.Tables.Count > 0 && oDsCustomLovValues.Tables[0].Rows.Count > 0)
                {
                    oDRs = oDsCustomLovValues.Tables[0].Select("CHAR_ID =" + iCharId + " AND CLASS_ID =" + iClassId);
                    if (oDRs.Length > 0)
                    {
                        for (int i = (oDRs.Length - 1); i >= 0; i--)
                        {
                            oDsCustomLovValues.Tables[0].Rows.Remove(oDRs[i]);
                        }
                    }
                    oDsCustomLovValues.AcceptChanges();
                }

                LoadLov(iClassId, iCharId, false, ref sErrorMessage);

                // coDs holds the rows picked in the dialog; a null or empty result takes the else
                // branch, which clears the value.
                DataSet oDs = objfrmCustomLOV.coDs;
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    string sValue = string.Empty;
                    string sDisplay = string.Empty;
                    string sLovs = string.Empty;

                    // Builds three parallel comma-joined lists in row order: values, displays and
                    // ids. For picks with LOV_DISPLAY A and B and LOV_ID 7 and 9, sDisplay ends as
                    // "A,B" and sLovs as "7,9" once the trailing comma is cut below.
                    foreach (DataRow oDR in oDs.Tables[0].Rows)
                        sValue = sValue + oDR["LOV_VALUE"].ToString() + ",";

                    foreach (DataRow oDR in oDs.Tables[0].Rows)
                        sDisplay = sDisplay + oDR["LOV_DISPLAY"].ToString() + ",";

                    foreach (DataRow oDR in oDs.Tables[0].Rows)
                        sLovs = sLovs + oDR["LOV_ID"].ToString() + ",";

                    // Each loop appends a trailing comma and there is at least one row here, so
                    // cutting one character never makes the length negative.
                    sDisplay = sDisplay.Substring(0, sDisplay.Length - 1);
                    sValue = sValue.Substring(0, sValue.Length - 1);
                    sLovs = sLovs.Substring(0, sLovs.Length - 1);

                    // The cell shows the display list, while KEY_FIELD and DEFAULT_VALUE_INTERNAL
                    // both carry the id list; DEFAULT_VALUE_INTERNAL is what the Add-mode
                    // reconciliation reads back next time.
                    gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])[UICustomizationDSColumns.VALUE.ToString()] = sDisplay;
                    gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])[UICustomizationDSColumns.KEY_FIELD.ToString()] = sLovs;
                    gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])[UICustomizationDSColumns.DEFAULT_VALUE_INTERNAL.ToString()] = sLovs;

                    // An open in-place editor is given the new display list as well; any exception
                    // from this is ignored.
                    try
                    {
                        if (gvTaskDetails.ActiveEditor != null)
                            gvTaskDetails.ActiveEditor.Text = sDisplay;
                    }
                    catch
                    { }
                    // Mirrors the same three values into the oDsFields row for this field; the
                    // oDsCharacters update is nested here and only runs when that row exists.
                    DataRow[] oDr = oDsFields.Tables[0].Select("FIELD_NAME='" + sFieldName + "'");
                    if (oDr.Length != 0)
                    {
                        oDr[0]["VALUE"] = sDisplay;
                        oDr[0]["KEY_FIELD"] = sLovs;
                        oDr[0]["DEFAULT_VALUE_INTERNAL"] = sLovs;
                        oDsFields.Tables[0].AcceptChanges();

                        try
                        {
                            // oDsCharacters keeps the LOV values, not the display text, in
                            // CHAR_VALUE, and the id list in a LOV_IDs column that is added on
                            // first use.
                            if (!oDsCharacters.Tables[0].Columns.Contains("LOV_IDs"))
                                oDsCharacters.Tables[0].Columns.Add("LOV_IDs", typeof(string));

                            if (oDsCharacters != null && oDsCharacters.Tables.Count > 0 && oDsCharacters.Tables[0].Rows.Count > 0)
                            {
                                if (oDsCharacters.Tables[0].Select("FIELD_NAME = '" + sFieldName + "'").Length != 0)
                                {
                                    // Select is rerun for each column; both writes target the
                                    // first row with this FIELD_NAME.
                                    oDsCharacters.Tables[0].Select("FIELD_NAME = '" + sFieldName + "'")[0]["CHAR_VALUE"] = sValue;
                                    oDsCharacters.Tables[0].Select("FIELD_NAME = '" + sFieldName + "'")[0]["LOV_IDs"] = sLovs;
                                }
                                oDsCharacters.Tables[0].AcceptChanges();
                            }
                        }
                        catch
                        { }
                    }

                    // When oDsFields has a third table, its row for the field receives the same
                    // three values.
                    if (oDsFields.Tables.Count > 2)
                    {
                        try
                        {
                            oDr = oDsFields.Tables[2].Select("FIELD_NAME='" + sFieldName + "'");
                            if (oDr.Length != 0)
                            {
                                oDr[0]["VALUE"] = sDisplay;
                                oDr[0]["KEY_FIELD"] = sLovs;
                                oDr[0]["DEFAULT_VALUE_INTERNAL"] = sLovs;
                                oDsFields.Tables[2].AcceptChanges();
                            }
                        }
                        catch
                        { }
                    }

                    try
                    {
                        // Replaces this characteristic's stored selections with exactly the
                        // dialog's rows, so oDtSelectedLOVs matches the cell for the next
                        // reconciliation.
                        DataRow[] oRows = oDtSelectedLOVs.Select("CHAR_ID=" + iCharId + " AND CLASS_ID =" + iClassId);
                        if (oRows.Length > 0)
                        {
                            for (int i = (oRows.Length - 1); i >= 0; i--)
                            {
                                oDtSelectedLOVs.Rows.Remove(oRows[i]);
                            }
                            oDtSelectedLOVs.AcceptChanges();
                        }

                        for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                        {
                            oNewDr = oDtSelectedLOVs.NewRow();
                            oNewDr["CHAR_ID"] = oDs.Tables[0].Rows[i]["CHAR_ID"];
                            oNewDr["LOV_ID"] = oDs.Tables[0].Rows[i]["LOV_ID"];
                            oNewDr["LOV_VALUE"] = oDs.Tables[0].Rows[i]["LOV_VALUE"];
                            oNewDr["LOV_DESCRIPTION"] = oDs.Tables[0].Rows[i]["LOV_DESCRIPTION"];
                            oNewDr["CLASS_ID"] = oDs.Tables[0].Rows[i]["CLASS_ID"];
                            oNewDr["LOV_DISPLAY"] = oDs.Tables[0].Rows[i]["LOV_DISPLAY"];
                            oDtSelectedLOVs.Rows.Add(oNewDr);
                        }
                        oDtSelectedLOVs.AcceptChanges();
                    }
                    catch { }
                    // Posts and refreshes the grid so the new VALUE text is shown.
                    grdTaskProperties.MainView.PostEditor();
                    grdTaskProperties.MainView.RefreshData();

                    if (oCustom == null)
                        oCustom = new CustomProperties.Custom(ref oTools);

                    // Hands the picked rows to Custom.CollectingCustomLovs together with
                    // oDsCustomLov. A -1 result becomes an exception that the outer catch absorbs,
                    // and Apply_Dependant_CustomProperty is then skipped.
                    if (oCustom.CollectingCustomLovs(ref oDsCustomLov, oDs, iCharId, false, ref sErrorMessage, 0) == -1)
                        throw (new Exception(sErrorMessage));
                }
                else
                {
                    // No rows were picked, so the cell, both id fields and any open editor are
                    // cleared.
                    gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])[UICustomizationDSColumns.VALUE.ToString()] = string.Empty;
                    gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])[UICustomizationDSColumns.KEY_FIELD.ToString()] = string.Empty;
                    gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])[UICustomizationDSColumns.DEFAULT_VALUE_INTERNAL.ToString()] = string.Empty;
                    if (gvTaskDetails.ActiveEditor != null)
                        gvTaskDetails.ActiveEditor.Text = string.Empty;

                    if (oCustom == null)
                        oCustom = new CustomProperties.Custom(ref oTools);

                    // CollectingCustomLovs is still called here, with the empty or null dialog
                    // result for this characteristic.
                    if (oCustom.CollectingCustomLovs(ref oDsCustomLov, oDs, iCharId, false, ref sErrorMessage, 0) == -1)
                        throw (new Exception(sErrorMessage));
                    DataRow[] oDr = oDsFields.Tables[0].Select("FIELD_NAME='" + sFieldName + "'");
                    if (oDr.Length != 0)
                    {
                        oDr[0]["VALUE"] = string.Empty;
                        oDr[0]["KEY_FIELD"] = string.Empty;
                        oDr[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                        oDsFields.Tables[0].AcceptChanges();
                    }

                    // Leaves no stored selection for the characteristic, matching the now empty
                    // cell.
                    DataRow[] oRows = oDtSelectedLOVs.Select("CHAR_ID=" + iCharId + " AND CLASS_ID =" + iClassId);
                    if (oRows.Length > 0)
                    {
                        for (int i = (oRows.Length - 1); i >= 0; i--)
                        {
                            oDtSelectedLOVs.Rows.Remove(oRows[i]);
                        }
                        oDtSelectedLOVs.AcceptChanges();
                    }
                }
                // Reached on both confirmed paths, after the new values are already in
                // oDsCharacters.
                Apply_Dependant_CustomProperty(iClassId, iCharId);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Lets Custom.Apply_Dependant_CustomProperty recompute properties that depend on the given
        /// class and characteristic, working directly on oDsCharacters. A result other than 1 shows
        /// sErr in a message box; exceptions are logged through oTools.ErrorLog and do not
        /// propagate.
        /// </summary>
        private void Apply_Dependant_CustomProperty(int ClassId, int CharId)
        {
            sErr = "";
            try
            {
                if (oDsCharacters != null && oDsCharacters.Tables.Count > 0) 
                {
                    // The column is renamed from CHAR_VALUE to VALUE for the call and renamed back
                    // afterwards, so the rest of the form keeps reading CHAR_VALUE. If CHAR_VALUE
                    // is absent, IndexOf returns -1, the indexer throws and the exception is
                    // logged without calling Custom.
                    int index = oDsCharacters.Tables[0].Columns.IndexOf("CHAR_VALUE");
                    oDsCharacters.Tables[0].Columns[index].ColumnName = "VALUE";

                    CustomProperties.Custom oCustomChar = new CustomProperties.Custom(ref oTools);

                    if (oCustomChar.Apply_Dependant_CustomProperty(ClassId, CharId, ref oDsCharacters, ref sErr) != 1)
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    index = oDsCharacters.Tables[0].Columns.IndexOf("VALUE");
                    oDsCharacters.Tables[0].Columns[index].ColumnName = "CHAR_VALUE";
                    // Commits the rename and any row changes made by the call.
                    oDsCharacters.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                // A failure while logging is ignored, so nothing escapes this handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Apply_Dependant_CustomProperty", this.Name, " CustomProperties");
                }
                catch
                {}
            }
        }

        /// <summary>
        /// Configures the editor bound to the grid's VALUE column for characteristic iChar_id.
        /// Returns 1 when setup completes, and -1 when characteristics are not loaded or any step
        /// throws. LOV_TYPE 1 and 2 take precedence over DATA_TYPE; a data type not listed leaves
        /// the current editor in place and still returns 1.
        /// </summary>
        private int SelectCustomPropertyEditor(int iChar_id, ref string rsErr)
        {
            int iRet = -1;
            int iEdit = 0;
            int iView = 0;
            int iObsolete_Characteristic = 0;
            DataRow[] oRows = null;
            try
            {
                if (oDsCharacters == null || oDsCharacters.Tables.Count < 1)
                    return -1;

                if (oDsCharacters.Tables[0].Select("CHAR_ID = '" + iChar_id.ToString() + "'").Length < 0)
                    return -1;
                #region   Properties Grid
                // The first matching row is used; when there is none, oRows[0] throws and the
                // catch returns -1 with the editor unchanged.
                oRows = oDsCharacters.Tables[0].Select("CHAR_ID = '" + iChar_id.ToString() + "'");
                int iDatatype = Convert.ToInt32(oRows[0]["DATA_TYPE"].ToString().Trim());
                int iSize = Convert.ToInt32(oRows[0]["FIELD_SIZE"].ToString());
                int iDecimalSize = Convert.ToInt32(oRows[0]["DECIMAL_SIZE"].ToString());
                int iCharId = Convert.ToInt32(oRows[0]["CHAR_ID"].ToString().Trim());
                int iClassId = Convert.ToInt32(oRows[0]["CLASS_ID"].ToString());
                string sCharName = oRows[0]["CHAR_NAME"].ToString();

                // Edit permission follows the mode: iUpdate 1 reads CAN_MODIFY and iUpdate 0 reads
                // CAN_ADD. An empty flag for the current mode, or any other iUpdate value, falls
                // through to editable (1).
                if (oRows[0]["CAN_MODIFY"].ToString() != "" && iUpdate == 1)
                {
                    iEdit = Convert.ToInt32(oRows[0]["CAN_MODIFY"].ToString());
                }
                else if (oRows[0]["CAN_ADD"].ToString() != "" && iUpdate == 0)
                {
                    iEdit = Convert.ToInt32(oRows[0]["CAN_ADD"].ToString());
                }
                else
                {
                    iEdit = 1;
                }
                // IS_OBSOLETE defaults to 0 and CAN_VIEW to 1 when their cells are empty.
                if (oRows[0]["IS_OBSOLETE"].ToString() != "")
                {
                    iObsolete_Characteristic = Convert.ToInt32(oRows[0]["IS_OBSOLETE"].ToString());
                }
                if (oRows[0]["CAN_VIEW"].ToString() != "")
                {
                    iView = Convert.ToInt32(oRows[0]["CAN_VIEW"].ToString());
                }
                else
                {
                    iView = 1;
                }
                // LOV_TYPE 1 uses the plain combo filled by LoadLov. An empty LOV_TYPE makes
                // Convert.ToInt32 throw, which ends in the catch with a -1 result.
                if (Convert.ToInt32(oRows[0]["LOV_TYPE"].ToString()) == 1)
                {
                    // The repository editors are form fields reused for every characteristic, so
                    // each branch first forces ReadOnly on. It clears it only when the
                    // characteristic is editable, IsUpdatable is 1 and the characteristic is not
                    // obsolete.
                    rpiButton.ReadOnly = true;
                    gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiComboBox;
                    rpiComboBox.ReadOnly = true;
                    {
                        if (iEdit == 1 && IsUpdatable == 1)
                        {
                            if (iObsolete_Characteristic != 1)
                            {
                                rpiComboBox.ReadOnly = false;
                            }
                            else
                            {
                                rpiComboBox.ReadOnly = true;
                            }
                        }
                    }
                    LoadLov(iClassId, iCharId, false, ref sErr);
                }
                else if (Convert.ToInt32(oRows[0]["LOV_TYPE"].ToString()) == 2)
                {
                    // LOV_TYPE 2 uses the wrench combo, whose list LoadWrenchLov loads by field
                    // name as well as by class and characteristic.
                    rpiButton.ReadOnly = true;
                    gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiComboWrench;
                    rpiComboWrench.ReadOnly = true;
                    {
                        if (iEdit == 1 && IsUpdatable == 1)
                        {
                            if (iObsolete_Characteristic != 1)
                            {
                                rpiComboWrench.ReadOnly = false;
                            }
                            else
                            {
                                rpiComboWrench.ReadOnly = true;
                            }
                        }
                    }
                    LoadWrenchLov(oRows[0]["FIELD_NAME"].ToString(), iClassId, iCharId, false, ref sErr);
                }

                else if (iDatatype == (int)DBColumnType.Integer)
                {
                    // The integer range comes from FIELD_SIZE digits: maximum 10^size - 1 and
                    // minimum -(10^(size-1) - 1), leaving one position for the sign. For size 4
                    // that is 9999 and -999.
                    rpiNumeric.MaxValue = Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iSize)) - 1);
                    rpiNumeric.MinValue = (decimal)0 - Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iSize - 1)) - 1);
                    if (iDecimalSize == 0)
                        rpiNumeric.IsFloatValue = false;
                    else
                        rpiNumeric.IsFloatValue = true;
                    // rpiNumeric is shared with the Number branch, so its mask is reset before
                    // rebuilding; MaskType is not set here and keeps whatever value it last had.
                    rpiNumeric.Mask.EditMask = "";
                    string sMask = string.Empty;
                    if (iSize > 0)
                    {
                        // The mask is size - decimals - 1 optional digits followed by one required
                        // digit; size 5 with 0 decimals gives "####0". With size 0 the mask stays
                        // empty and the reset value remains.
                        for (int i = 0; i < iSize - iDecimalSize - 1; i++)
                        {
                            sMask += "#";
                        }
                        sMask += "0";

                    }
                    if (sMask.Length > 0)
                    {
                        rpiNumeric.Mask.EditMask = sMask;
                    }


                    gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiNumeric;
                    rpiNumeric.ReadOnly = true;
                    {
                        if (iEdit == 1 && IsUpdatable == 1)
                        {
                            if (iObsolete_Characteristic != 1)
                            {
                                rpiNumeric.ReadOnly = false;
                            }
                            else
                            {
                                rpiNumeric.ReadOnly = true;
                            }
                        }
                    }

                }
                else if (iDatatype == (int)DBColumnType.Text)
                {
                    rpiText.MaxLength = iSize;

                    gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiText;
                    rpiText.ReadOnly = true;
                    {
                        if (iEdit == 1 && IsUpdatable == 1)
                        {
                            if (iObsolete_Characteristic != 1)
                            {
                                rpiText.ReadOnly = false;
                            }
                            else
                            {
                                rpiText.ReadOnly = true;
                            }
                        }
                    }
                }
                else if (iDatatype == (int)DBColumnType.Number)
                {
                    // These bounds use the Integer formula but are overwritten below by values
                    // built from the digit string.
                    rpiNumeric.MaxValue = Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iSize)) - 1);
                    rpiNumeric.MinValue = (decimal)0 - Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iSize - 1)) - 1);
                    // Floating input is allowed for any nonzero FIELD_SIZE, whatever DECIMAL_SIZE
                    // is.
                    if (iSize == 0)
                        rpiNumeric.IsFloatValue = false;
                    else
                        rpiNumeric.IsFloatValue = true;
                    rpiNumeric.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    string sMask = string.Empty;
                    string sMaxnMin = string.Empty;
                    // FIELD_SIZE counts all digits, decimals included. For size 6 with 2 decimals,
                    // the four integer digits give mask "###0" and bound "9999", and the decimal
                    // part then extends them to "###0.##" and "9999.99".
                    if (iSize > 0)
                    {
                        for (int i = 0; i < iSize - iDecimalSize; i++)
                        {
                            if (i != iSize - iDecimalSize - 1)
                                sMask += "#";
                            sMaxnMin += "9";
                        }
                        sMask += "0";
                    }
                    if (iDecimalSize > 0)
                    {
                        {
                            sMask += ".";
                            sMaxnMin += ".";
                            for (int i = 0; i < iDecimalSize; i++)
                            {
                                sMask += "#";
                                sMaxnMin += "9";
                            }
                        }
                    }

                    rpiNumeric.Mask.EditMask = sMask;
                    // The bounds are symmetric, for example -9999.99 to 9999.99. With FIELD_SIZE
                    // and DECIMAL_SIZE both 0 the string is empty, Convert.ToDecimal throws, and
                    // the method returns -1 before the column editor is switched.
                    rpiNumeric.MaxValue = Convert.ToDecimal(sMaxnMin);
                    rpiNumeric.MinValue = (decimal)0 - Convert.ToDecimal(sMaxnMin);

                    gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiNumeric;
                    rpiNumeric.ReadOnly = true;
                    {
                        if (iEdit == 1 && IsUpdatable == 1)
                        {
                            if (iObsolete_Characteristic != 1)
                            {
                                rpiNumeric.ReadOnly = false;
                            }
                            else
                            {
                                rpiNumeric.ReadOnly = true;
                            }

                        }
                    }
                }
                else if (iDatatype == (int)DBColumnType.DateTime)
                {
                    // Display format and input mask both follow oTools.sLocalDateTimeFormat, so
                    // typed and shown dates use the same pattern.
                    rpiCustDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                    rpiCustDate.Mask.EditMask = oTools.sLocalDateTimeFormat;
                    rpiCustDate.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;

                    gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiCustDate;
                    rpiCustDate.ReadOnly = true;
                    {
                        if (iEdit == 1 && IsUpdatable == 1)
                        {
                            if (iObsolete_Characteristic != 1)
                            {
                                rpiCustDate.ReadOnly = false;
                            }
                            else
                            {
                                rpiCustDate.ReadOnly = true;
                            }

                        }
                    }
                }
                // Reached only when no step threw; data types with no branch also end here with 1.
                iRet = 1;
                #endregion
            }
            catch
            { }

            return iRet;
        }
    }
}
