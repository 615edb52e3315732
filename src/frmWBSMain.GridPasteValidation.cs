/*
 * Loads lookup tables for the task grid, writes pasted values into grid cells, and validates
 * pasted values against custom-characteristic rules and date ranges. The three loaders run fixed
 * queries through oTools.GetData into form-level datasets and show a warning box on failure
 * instead of throwing. pasteData writes the form field cellValue into the focused column of one
 * row and flags the row as updated. validateCustomChar checks a value against definitions held in
 * oDsCustum and marks the focused column on failure. datepastevalidation checks date pairs on a
 * row, either flagging the row directly or setting iErr when several rows are selected.
 */
#region "Using"

using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml.XPath;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Win;
using DevExpress.Utils.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors.DXErrorProvider;

using Shared;
using Utilities;
using WSecurity;

using System.Web.Services.Protocols;
using WorkBreakdown.WebReference;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Grid;
using frmCommonDistribution;
using WMsg;

#endregion

namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS
    {
        /// <summary>
        /// Fills OdsDocOrginType with document origin ID, CODE and DESCR. Only a GetData return of
        /// exactly 1 counts as success. Any other result is turned into an exception and caught
        /// here, so callers only see a warning box and carry on with whatever the dataset holds.
        /// </summary>
        private void checkDocOrginType()
        {
            try
            {
                int iRows = -1;
                string sErrorMessage = "";
                string[] sSQLs = { "*,SELECT ID,CODE,DESCR FROM DOC_ORG_MSTR" };
                iRows = oTools.GetData(oTools.Native, sSQLs, ref OdsDocOrginType, ref sErrorMessage);
                if (iRows != 1)
                    throw new Exception("Failed to obtain document Origin types.");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region cellEditValidation

        /// <summary>
        /// Loads approval requirement codes and descriptions into oDsAprReq, sorted by code. It
        /// uses the same success rule and local warning box as the other loaders.
        /// </summary>
        private void checkApprovalReqCode()
        {
            int iRows = -1;
            string sErrorMessage = "";
            string[] sSQLs = new string[1];
            try
            {
                sSQLs[0] = "*,SELECT APR_REQ_CODE,APR_REQ_DESC FROM DOC_APR_REQ_CODES_MSTR ORDER BY APR_REQ_CODE";
                iRows = oTools.GetData(oTools.Native, sSQLs, ref oDsAprReq, ref sErrorMessage);

                if (iRows != 1)
                    throw new Exception("Failed To obtain Approval Requirement Codes");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void checkGenoValue()
        {
            int iRows = -1;
            string sErrorMessage = "";
            string[] sSQLs = new string[1];
            try
            {
                // SQL gives AND higher precedence than OR, so rows match OBJECT=1 at any level, or
                // OBJECT=0 with LEVEL_NUMBER >= 0. The genealogy string comes back as
                // TASK_GENEALOGY, sorted in descending order.
                sSQLs[0] = "*,SELECT GENO_KEY,OBJECT,GENEALOGY_STRING  AS TASK_GENEALOGY FROM GENEALOGY WHERE OBJECT=1 OR OBJECT=0  AND LEVEL_NUMBER >= 0 ORDER BY GENEALOGY_STRING DESC";

                iRows = oTools.GetData(oTools.Native, sSQLs, ref oDsGen, ref sErrorMessage);

                if (iRows != 1)
                    throw new Exception("Failed to obtain genealogy details.");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Paste
        /// <summary>
        /// Writes the form field cellValue into the focused column of row rHandle. Any exception is
        /// swallowed, so a failed paste leaves no message and no error mark.
        /// </summary>
        private void pasteData(int rHandle)
        {

            string fcolumnname = gvTasks.FocusedColumn.FieldName;
            GridView view = grdTasks.FocusedView as GridView;
            string sErrorMessage = ""; string gSchDate = ""; string gEndDate = ""; string iSchDate = "";
            // The old status is captured before it is overwritten with "U" further down, so other
            // code can read the row's status as it was before the paste.
            prevRowStatus = gvTasks.GetDataRow(rHandle)["ROW_STATUS"].ToString();
            DateTime starttime;

            try
            {
                // Continues only when the focused view is a GridView, but the reads and writes
                // below always go through gvTasks.
                if (view != null)
                {
                    // Cells already showing "Not Applicable" are left unchanged and keep their old
                    // ROW_STATUS.
                    if (gvTasks.GetRowCellValue(rHandle, fcolumnname).ToString() != "Not Applicable")
                    {
                        // A pasted literal "Not Applicable" is stored as an empty string, so the
                        // text is never written into an editable cell.
                        if (cellValue == "Not Applicable")
                            cellValue = string.Empty;

                        gvTasks.SetRowCellValue(rHandle, gvTasks.FocusedColumn, cellValue);

                        gvTasks.GetDataRow(rHandle)["ROW_STATUS"] = "U";
                        // Each pasted contribution cell appends its task id and a comma. Pasting
                        // into tasks 12 and 15 leaves "12,15," in sTaskids. Pasting twice into the
                        // same row appends its id twice.
                        if (gvTasks.FocusedColumn.FieldName == "CONTRIBUTION_TO_PROJECT")
                        {
                            string taskid = gvTasks.GetDataRow(rHandle)["TASK_ID"].ToString();
                            sTaskids.Append(taskid + ",");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region ValidateCustomChar

        /// <summary>
        /// Returns true only when a matching definition in oDsCustum table 1 accepts the value.
        /// Definitions match on the focused column's field name and on itaskGenokey as OBJ_TYPE_ID.
        /// Every matching definition overwrites bValidate, so the result comes from the last one
        /// checked. With no match, the result is false and the column gets an empty error text. An
        /// exception returns the current bValidate without setting an error.
        /// </summary>
        private bool validateCustomChar(int itaskGenokey, string vscellValue)
        {
            string vsErrMsg = string.Empty;
            string fcolumnname = gvTasks.FocusedColumn.FieldName;
            DataRow[] dr = null;
            bool bValidate = false;

            try
            {
                if (oDsCustum != null && oDsCustum.Tables.Count > 0 && oDsCustum.Tables[1].Rows.Count > 0)
                {
                    dr = oDsCustum.Tables[1].Select("FIELD_NAME='" + fcolumnname + "' AND OBJ_TYPE_ID='" + itaskGenokey + "'");

                    if (dr != null && dr.Length > 0)
                    {
                        foreach (DataRow drr in dr)
                        {
                            if (int.Parse(drr["LOV_TYPE"].ToString()) == 1) //LOV TYPE - 1 Soft LOV
                            {
                                // Soft LOV: the trimmed value is split on commas, and each
                                // non-empty piece must exist as LOV_VALUE in table 2. Only the
                                // whole string is trimmed, so "A, B" looks up " B" with its
                                // leading space. Input such as "" or "," never sets bValidate in
                                // this branch.
                                string[] sValue = vscellValue.Trim().Split(',');
                                if (sValue.Length > 0)
                                {
                                    foreach (string sLovVal in sValue)
                                    {
                                        if (sLovVal.Length > 0)
                                        {
                                            DataRow[] rr = null;
                                            // The lookup uses CHAR_ID and CLASS_ID from the first
                                            // matching definition, dr[0], not from the current
                                            // drr. The piece goes through oTools.CompileSQL before
                                            // it is placed in the quoted filter.
                                            rr = oDsCustum.Tables[2].Select("CHAR_ID=" + dr[0]["CHAR_ID"].ToString() + " AND CLASS_ID=" + dr[0]["CLASS_ID"].ToString() + " AND LOV_VALUE='" + oTools.CompileSQL(sLovVal) + "'");

                                            if (rr != null && rr.Length > 0)
                                                bValidate = true;
                                            else
                                            {
                                                vsErrMsg = WMsg.MsgManager.GetMessage("M_7109");
                                                bValidate = false;
                                                // The first missing piece stops the piece loop with
                                                // message M_7109. Later definitions can still
                                                // overwrite the result.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {//LOV_TYPE- 0 Hard LOV and No LOV
                                int j = 0; string vssFirst = string.Empty; string vssSecond = string.Empty;
                                string vssThird = string.Empty; DateTime getDate = default(DateTime);
                                // DATA_TYPE picks the check: 1 is text length, 0 and 2 are
                                // numeric, and 3 is a date. Any other value leaves bValidate
                                // unchanged.
                                int dataType = int.Parse(drr["DATA_TYPE"].ToString());
                                string colCaption = gvTasks.FocusedColumn.Caption;

                                switch (dataType)
                                {
                                    // Text fails when it is longer than FIELD_SIZE. With
                                    // FIELD_SIZE 10, an 11-character value gets M_7040 followed by
                                    // "10];".
                                    case 1: int len = int.Parse(drr["FIELD_SIZE"].ToString());
                                        if (vscellValue.Length > len)
                                            vsErrMsg = WMsg.MsgManager.GetMessage("M_7040") + len + "];";
                                        else
                                            bValidate = true;
                                        break;
                                    case 0:
                                    case 2:
                                        // A non-numeric value fails at once. The break leaves the
                                        // switch, not the definition loop.
                                        if (!Shared.Tools.IsNumeric(vscellValue))
                                        {
                                            vsErrMsg = colCaption + WMsg.MsgManager.GetMessage("M_5327");
                                            break;
                                        }
                                        len = int.Parse(drr["FIELD_SIZE"].ToString());
                                        int decimalIndex = vscellValue.IndexOf('.');
                                        if (dataType == 2 && !(decimalIndex < 0)) j = 1; else j = 0;
                                        // The value is split at the first point: "123.45" gives
                                        // decimalIndex 3, vssFirst "123" and vssSecond "45".
                                        // totalPossibleLen is FIELD_SIZE minus DECIMAL_SIZE, the
                                        // room left for the integer part.
                                        if (!(decimalIndex < 0))
                                        {
                                            vssSecond = vscellValue.Substring(decimalIndex + 1, (vscellValue.Length - decimalIndex - 1));
                                            vssFirst = vscellValue.Substring(0, decimalIndex);
                                            int intdsize = int.Parse(drr["DECIMAL_SIZE"].ToString());
                                            int totalPossibleLen = len - intdsize;
                                            // Too many decimal digits fail first. With
                                            // DECIMAL_SIZE 2, "1.234" gets M_5330 with "[2]".
                                            if (vssSecond.Length > intdsize)
                                            {
                                                vsErrMsg = colCaption + ":" + WMsg.MsgManager.GetMessage("M_5330") + "[" + intdsize + "]; ";
                                                break;
                                            }
                                            else if (dataType == 2 && totalPossibleLen < decimalIndex)
                                            {
                                                int i = 0;
                                                if (int.TryParse(vssFirst, out i) && i == 0)
                                                {
                                                    string s1 = "." + vssSecond;
                                                }
                                                else
                                                {
                                                    vsErrMsg = colCaption + ":" + WMsg.MsgManager.GetMessage("M_5331") + "[" + totalPossibleLen + "];";
                                                    break;
                                                }
                                                bValidate = true;
                                            }
                                            else if (dataType == 0)
                                            {
                                                vsErrMsg = colCaption + WMsg.MsgManager.GetMessage("M_5328");
                                                break;
                                            }
                                        }
                                        else if (dataType == 2)
                                        {
                                            int intdsize = int.Parse(drr["DECIMAL_SIZE"].ToString());
                                            int totalPossibleLen = len - intdsize;
                                            if (vscellValue.Length > totalPossibleLen)
                                            {
                                                vsErrMsg = colCaption + WMsg.MsgManager.GetMessage("M_5331") + totalPossibleLen + "];";
                                                break;
                                            }
                                        }
                                        else if (vscellValue.Length > len)
                                        {
                                            vsErrMsg = colCaption + WMsg.MsgManager.GetMessage("M_5332") + len + "];";
                                            break;
                                        }
                                        // Reached by every numeric value that did not break out
                                        // above, including decimals within both limits.
                                        bValidate = true;
                                        break;
                                    case 3:
                                        // Dates are parsed with DateTime.TryParse using the
                                        // current culture settings.
                                        if (!DateTime.TryParse(vscellValue, out getDate))
                                        {
                                            vsErrMsg = colCaption + WMsg.MsgManager.GetMessage("M_5329");
                                            break;
                                        }
                                        else
                                            bValidate = true;
                                        break;
                                }
                            }
                        }
                    }
                }
                if (!bValidate)
                {
                    // The skip test reads the focused cell's current value, not vscellValue. A
                    // "Not Applicable" cell therefore gets no error mark even though the method
                    // still returns false.
                    if (gvTasks.FocusedValue.ToString() != "Not Applicable")
                        gvTasks.SetColumnError(gvTasks.FocusedColumn, vsErrMsg, ErrorType.Default);
                }
            }
            catch (Exception ex)
            {
            }

            return bValidate;
        }
        #endregion

        #region dateValShow

        /// <summary>
        /// Checks one row's dates after a paste. Forecast and internal finish must not precede
        /// their starts, and when an order is set, forecast dates must lie inside the project
        /// dates. With one row selected, a failure sets a column error, sets ROW_STATUS to "O" and
        /// clears valid. With several rows selected, it only sets the form field iErr to 1, for the
        /// caller to act on.
        /// </summary>
        private void datepastevalidation(int rHandle)
        {
            string fcolumnname = gvTasks.FocusedColumn.FieldName;
            GridView view = grdTasks.FocusedView as GridView;
            string sErrorMessage = ""; string gSchDate = ""; string gEndDate = ""; string iSchDate = "";
            string sProjectStartDate = ""; string sProjectEndDate = ""; bool valid = true;
            string sFrStartDate = ""; string sFrEndDate = "";
            string sInterStartDate = ""; string sInterEndDate = "";
            DateTime starttime;
            int selectionCnt = gvTasks.SelectedRowsCount;
            try
            {

                // Each date is read only if the column exists and is non-empty, so a missing
                // column and an empty cell both skip the comparison.
                if (gvTasks.GetDataRow(rHandle).Table.Columns.Contains("FORECAST_START_DATE"))
                {
                    if (gvTasks.GetDataRow(rHandle)["FORECAST_START_DATE"].ToString() != "")
                    {
                        sFrStartDate = gvTasks.GetDataRow(rHandle)["FORECAST_START_DATE"].ToString();
                    }
                }
                if (gvTasks.GetDataRow(rHandle).Table.Columns.Contains("FORECAST_FINISH_DATE"))
                {
                    if (gvTasks.GetDataRow(rHandle)["FORECAST_FINISH_DATE"].ToString() != "")
                    {
                        sFrEndDate = gvTasks.GetDataRow(rHandle)["FORECAST_FINISH_DATE"].ToString();
                    }
                }
                if (Convert.ToString(sFrStartDate) != "" && Convert.ToString(sFrEndDate) != "")
                {
                    // Convert.ToDateTime throws on text it cannot parse. The catch then shows a
                    // warning box, and every later check for this row is skipped.
                    if (Convert.ToDateTime(sFrEndDate) < Convert.ToDateTime(sFrStartDate))
                    {
                        if (selectionCnt == 1)
                        {
                            // The forecast-order error is shown on the gcSchFinishDate column.
                            gvTasks.SetColumnError(gcSchFinishDate, "Forecasted Start Date greater than Forecasted Finish Date");
                            gvTasks.GetDataRow(rHandle)["ROW_STATUS"] = "O";
                            valid = false;
                        }
                        else
                            iErr = 1;
                    }
                }

                if (gvTasks.GetDataRow(rHandle).Table.Columns.Contains("INTR_START_DATE"))
                {
                    if (gvTasks.GetDataRow(rHandle)["INTR_START_DATE"].ToString() != "")
                    {
                        sInterStartDate = gvTasks.GetDataRow(rHandle)["INTR_START_DATE"].ToString();
                    }
                }
                if (gvTasks.GetDataRow(rHandle).Table.Columns.Contains("INTR_FINISH_DATE"))
                {
                    if (gvTasks.GetDataRow(rHandle)["INTR_FINISH_DATE"].ToString() != "")
                    {
                        sInterEndDate = gvTasks.GetDataRow(rHandle)["INTR_FINISH_DATE"].ToString();
                    }
                }
                if (Convert.ToString(sInterStartDate) != "" && Convert.ToString(sInterEndDate) != "")
                {
                    if (Convert.ToDateTime(sInterEndDate) < Convert.ToDateTime(sInterStartDate))
                    {
                        if (selectionCnt == 1)
                        {
                            gvTasks.SetColumnError(gcIntFinishDate, "Internal Start Date greater than Internal Finish Date");
                            gvTasks.GetDataRow(rHandle)["ROW_STATUS"] = "O";
                            valid = false;
                        }
                        else
                            iErr = 1;
                    }
                }

                // Project-range checks run only for a positive iOrderId.
                if (iOrderId > 0)
                {
                    OrderTools oOrderTools = new OrderTools(ref oTools);

                    // Get_Order_Dates takes the end date before the start date. A return of -1
                    // becomes message 2100276 with the service error appended, and is shown in the
                    // warning box.
                    if (oOrderTools.Get_Order_Dates(iOrderId, ref sProjectEndDate, ref sProjectStartDate, ref sErrorMessage) == -1) throw new Exception(oTools.GetMessage("Failed to get project date...", 2100276, true) + "\n\n" + sErrorMessage);

                    if (Convert.ToString(sProjectStartDate) != "")
                    {
                        // Both project dates go through a DateTime round trip to string before
                        // they are compared.
                        sProjectStartDate = Convert.ToDateTime(sProjectStartDate).ToString();
                        if (Convert.ToString(sFrStartDate) != "")
                        {
                            if (Convert.ToDateTime(sFrStartDate) < Convert.ToDateTime(sProjectStartDate))
                            {
                                if (selectionCnt == 1)
                                {
                                    gvTasks.SetColumnError(gcSchStartDate, "Forecasted Start Date greater than  Project Start Date");
                                    gvTasks.GetDataRow(rHandle)["ROW_STATUS"] = "O";
                                    valid = false;
                                }
                                else
                                    iErr = 1;
                            }
                        }
                    }

                    // With no project end date the method returns here, so the ClearColumnErrors
                    // call below is not reached.
                    if (Convert.ToString(sProjectEndDate) == "") return;
                    sProjectEndDate = Convert.ToDateTime(sProjectEndDate).ToString();

                    if (Convert.ToString(sFrEndDate) != "")
                    {
                        if (Convert.ToDateTime(sFrEndDate) > Convert.ToDateTime(sProjectEndDate))
                        {
                            if (selectionCnt == 1)
                            {
                                gvTasks.SetColumnError(gcSchFinishDate, "Scheduled End Date should be less than Project End Date");
                                gvTasks.GetDataRow(rHandle)["ROW_STATUS"] = "O";
                                valid = false;
                            }
                            else
                                iErr = 1;
                        }
                    }

                    // Clearing happens only when an order is set and a project end date exists. In
                    // multi-row selections valid never turns false, so errors are cleared even
                    // when iErr was set.
                    if (valid)
                        gvTasks.ClearColumnErrors();
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }
        #endregion
    }
}
