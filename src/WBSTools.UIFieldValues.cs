/*
 * Fills the per-field customization rows of a task's UI DataSet with display values, lookup keys
 * and editable flags. Tables 0 and 2 of the field DataSet hold field rows keyed by FIELD_NAME. The
 * details overload makes sure both tables have VALUE, KEY_FIELD and ENABLED columns, optionally
 * seeds VALUE from DEFAULT_VALUE, then copies each column of the object's first data row into the
 * matching field rows; coded columns such as STATUS or PRIORITY become readable labels while the
 * raw code goes into KEY_FIELD. Both overloads then call EnableDisableColumns,
 * PropertiesShowBasedOnGroupCaption and SetDisplayNames in that order and commit the edits with
 * AcceptChanges. The DataSet is changed in place and both overloads return -1 in every case.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace WorkBreakdown
{
    public partial class WBSTools
    {
        /// <summary>
        /// Applies only the shared post-processing to a field DataSet that already holds its
        /// values: editable flags first, then the two following steps, then AcceptChanges. It adds
        /// no columns, so Tables 0 and 2 must already have ENABLED and VALUE. If they don't,
        /// EnableDisableColumns swallows its own error and leaves the flags unset, while the
        /// remaining steps still run. Any exception from the later steps is dropped and sErr is
        /// never written. The return value is always -1, so callers cannot detect failure from it,
        /// and iCustomizationUI is not read here.
        /// </summary>
        public int SetUIFieldValues(int iCustomizationUI, ref DataSet FieldValues, ref string sErr) //is used to get the new items/dialogues opened in Task listing page or PM Modules
        {
            DataRow[] rows = null;
            try
            {
                // EnableDisableColumns has its own catch, so a failure inside it does not stop the
                // next two calls from running.
                EnableDisableColumns(ref FieldValues);
                PropertiesShowBasedOnGroupCaption(ref FieldValues);
                SetDisplayNames(ref FieldValues);
                // Marks every pending edit in all tables as Unchanged, so GetChanges afterwards
                // reports nothing from this method.
                FieldValues.AcceptChanges();
            }
            catch (Exception) { }
            return -1;
        }
        /// <summary>
        /// Details-page variant. It prepares the VALUE, KEY_FIELD and ENABLED columns and
        /// optionally seeds values from defaults. It then overlays the values of the object shown,
        /// reading only row 0 of ObjectDetails table 0, and finally runs the same post-processing
        /// as the other overload. Any exception stops the run at that point, puts the message in
        /// sErr and skips the remaining fields and the post-processing. Causes include a missing
        /// table, a missing companion column such as DOC_GENO_KEY, or non-numeric
        /// CONTRIBUTION_TOWARDS. sErr is written only on failure, and the return value is always
        /// -1.
        /// </summary>
        public int SetUIFieldValues(int iCustomizationUI, DataSet ObjectDetails, ref DataSet FieldValues, ref string sErr) //is used for Details page
        {
            DataRow[] rows = null;
            try
            {
                // Columns are added only when absent, so existing ones keep their type. VALUE and
                // KEY_FIELD are added as string, so numbers written later, such as 1 or 0, are
                // stored as their text.
                if (!FieldValues.Tables[0].Columns.Contains(frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()))
                {
                    FieldValues.Tables[0].Columns.Add(frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), typeof(string));
                }
                if (!FieldValues.Tables[2].Columns.Contains(frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()))
                {
                    FieldValues.Tables[2].Columns.Add(frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), typeof(string));
                }
                if (!FieldValues.Tables[0].Columns.Contains(frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()))
                {
                    FieldValues.Tables[0].Columns.Add(frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), typeof(string));
                }
                if (!FieldValues.Tables[2].Columns.Contains(frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()))
                {
                    FieldValues.Tables[2].Columns.Add(frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), typeof(string));
                }
                // ENABLED is added as bool in both tables; it stays DBNull until
                // EnableDisableColumns sets it.
                if (!FieldValues.Tables[0].Columns.Contains(frmTaskDetails.UICustomizationDSColumns.ENABLED.ToString()))
                {
                    FieldValues.Tables[0].Columns.Add(frmTaskDetails.UICustomizationDSColumns.ENABLED.ToString(), typeof(bool));
                }
                if (!FieldValues.Tables[2].Columns.Contains(frmTaskDetails.UICustomizationDSColumns.ENABLED.ToString()))
                {
                    FieldValues.Tables[2].Columns.Add(frmTaskDetails.UICustomizationDSColumns.ENABLED.ToString(), typeof(bool));
                }
                // Default seeding happens only for the details UI. For any other iCustomizationUI,
                // VALUE keeps whatever it held and only the object's own columns below fill it.
                if (iCustomizationUI == (int)underCustomerCustomization.UIDETAILS)
                {

                    string stefieldname = string.Empty;
                    // Every row of table 0 gets its VALUE from DEFAULT_VALUE before the object's
                    // data is overlaid. A field the object also carries therefore ends with the
                    // object's value, and the default shows only for fields the object lacks.
                    for (int i = 0; i < FieldValues.Tables[0].Rows.Count; i++)
                    {
                        stefieldname = FieldValues.Tables[0].Rows[i][frmTaskDetails.FieldCategoryDSColumns.FIELD_NAME.ToString()].ToString();
                        // The three checkbox fields translate Yes/No text into 1/0. The match is
                        // exact and case-sensitive, so "yes" or a blank default leaves VALUE as it
                        // was.
                        if (stefieldname.ToString().Equals("IS_CUST_SCH") || stefieldname.ToString().Equals("IS_MILESTONE") || stefieldname.ToString().Equals("IS_DOCUMENTTASK"))
                        {
                            if (FieldValues.Tables[0].Rows[i]["DEFAULT_VALUE"].ToString().Equals("Yes"))
                            {
                                FieldValues.Tables[0].Rows[i][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = 1;
                            }
                            else if (FieldValues.Tables[0].Rows[i]["DEFAULT_VALUE"].ToString().Equals("No"))
                            {
                                FieldValues.Tables[0].Rows[i][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = 0;
                            }
                        }
                        else
                        {
                            //Value updating based on hte Default value field 
                            FieldValues.Tables[0].Rows[i][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = FieldValues.Tables[0].Rows[i][frmTaskDetails.FieldCategoryDSColumns.DEFAULT_VALUE.ToString()];
                        }
                    }
                    // Mirrors the seeded VALUE and KEY_FIELD into table 2, matching by FIELD_NAME.
                    // Table-0 rows with no counterpart are skipped, and the KEY_FIELD copied is
                    // whatever table 0 held, since the loop above sets no keys.
                    if (FieldValues != null && FieldValues.Tables.Count > 2)
                    {
                        DataRow[] oDrRows = null;
                        string sFieldName = string.Empty;
                        for (int i = 0; i < FieldValues.Tables[0].Rows.Count; i++)
                        {
                            sFieldName = FieldValues.Tables[0].Rows[i][frmTaskDetails.FieldCategoryDSColumns.FIELD_NAME.ToString()].ToString();
                            oDrRows = FieldValues.Tables[2].Select("FIELD_NAME= '" + sFieldName + "'");
                            if (oDrRows != null && oDrRows.Length > 0)
                            {
                                // Only the first matching table-2 row is written, and its previous
                                // VALUE and KEY_FIELD are overwritten.
                                oDrRows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = FieldValues.Tables[0].Rows[i][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()];
                                oDrRows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = FieldValues.Tables[0].Rows[i][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()];
                            }
                        }
                    }
                    // Commits the seeded defaults, so the overlay edits below are the only changes
                    // pending until the final AcceptChanges.
                    FieldValues.AcceptChanges();
                }
                // Overlays the values of the object being shown. Each column name of ObjectDetails
                // table 0 is looked up as a FIELD_NAME, first in table 0 and then in table 2.
                // Columns with no field row are ignored, except GENEALOGY_STRING. A table with
                // columns but no rows throws as soon as a column matches a field, because every
                // case reads Rows[0].
                if (ObjectDetails != null && ObjectDetails.Tables.Count > 0)
                {
                    for (int iCol = 0; iCol < ObjectDetails.Tables[0].Columns.Count; iCol++)
                    {
                        // The column name goes through oTools.CompileSQL before being placed in
                        // the filter. Only rows[0] is written, even if several field rows share
                        // the name.
                        rows = FieldValues.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + "='" + oTools.CompileSQL(ObjectDetails.Tables[0].Columns[iCol].ColumnName) + "'");
                        if (rows.Length > 0)
                        {
                            // Column names are trimmed before matching. Each coded case writes a
                            // readable label into VALUE and, for most, the raw code into
                            // KEY_FIELD.
                            switch (ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString().Trim())
                            {
                                case "STATUS":
                                    int iStatus = -1;
                                    // int.TryParse writes 0 on failure, so the -1 start value
                                    // never survives: an empty or non-numeric STATUS becomes key
                                    // "0".
                                    int.TryParse(ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString(), out iStatus);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = iStatus.ToString();
                                    // Any code outside Unscheduled, Scheduled, WIP and Issued
                                    // falls through to "COMPLETED". That includes the 0 from a
                                    // failed parse, unless 0 is one of those four members.
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = (iStatus == (int)TaskHeaderTable.Status.Unscheduled ? "UNSCHEDULED" : (iStatus == (int)TaskHeaderTable.Status.Scheduled ? "SCHEDULED" : (iStatus == (int)TaskHeaderTable.Status.WIP ? "WIP" : (iStatus == (int)TaskHeaderTable.Status.Issued) ? "ISSUED" : "COMPLETED")));
                                    break;
                                case "PLAN_STATUS":
                                    // iPlanStatus is not declared locally, so this writes a class
                                    // member. After the call it holds the last PLAN_STATUS parsed;
                                    // the table-2 pass parses the same source value again.
                                    iPlanStatus = -1;
                                    int.TryParse(ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString(), out iPlanStatus);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = iPlanStatus.ToString();
                                    // Only Unscheduled gets its own label. Every other code,
                                    // including 0 from a failed parse unless 0 equals Unscheduled,
                                    // is shown as "SCHEDULED".
                                    if (iPlanStatus == (int)TaskHeaderTable.PlanStatus.Unscheduled)
                                    {
                                        rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = "UNSCHEDULED";
                                    }
                                    else
                                    {
                                        rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = "SCHEDULED";
                                    }
                                    break;
                                case "PRIORITY":
                                    int intPriority = -1;
                                    int.TryParse(ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString(), out intPriority);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = intPriority.ToString();
                                    // 0 maps to Low, 1 to Medium and any other number to High.
                                    // Because a failed parse yields 0, a blank PRIORITY displays
                                    // as "Low" with key "0", while 5 displays as "High" with key
                                    // "5".
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = (intPriority == 0 ? "Low" : (intPriority == 1 ? "Medium" : "High"));
                                    break;
                                // These columns are copied straight into VALUE. KEY_FIELD keeps
                                // whatever it held, which after seeding is table 0's KEY_FIELD.
                                case "TASK_REVNO":
                                case "SLNO":
                                case "BUDGETED_COST":
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    break;
                                // The genealogy string is shown in VALUE while its key comes from
                                // DOC_GENO_KEY in the same object row. That column must exist in
                                // ObjectDetails, or the indexer throws and the outer catch ends
                                // the whole run.
                                case "DOC_GENEALOGY_STRING":
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = ObjectDetails.Tables[0].Rows[0]["DOC_GENO_KEY"];
                                    break;
                                // Same pairing as above, with the key taken from PART_GENO_KEY;
                                // that column must be present.
                                case "PART_GENEALOGY_STRING":
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = ObjectDetails.Tables[0].Rows[0]["PART_GENO_KEY"];
                                    break;
                                // Team name goes into VALUE and WF_TEAM_ID into KEY_FIELD;
                                // WF_TEAM_ID must exist in the object row.
                                case "WF_TEAM_NAME":
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = ObjectDetails.Tables[0].Rows[0]["WF_TEAM_ID"];
                                    break;
                                // BETA_INTERVAL is handled only in this table-0 pass. In the
                                // table-2 pass it falls to the default case and gets its raw value
                                // with no KEY_FIELD.
                                case "BETA_INTERVAL":
                                    Decimal iBeta = new Decimal();
                                    string sValue = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString();
                                    // An empty value keeps the key at 0. Otherwise the string goes
                                    // through oTools.ConvertToInt and the result is widened to
                                    // Decimal.
                                    if (sValue != string.Empty)
                                    iBeta = (Decimal)oTools.ConvertToInt(sValue);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = iBeta.ToString();
                                    // The label compares the raw string, not the converted number.
                                    // "0" gives Weekly and "1" gives Monthly; anything else,
                                    // including " 1" or "01", gives an empty label.
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = (sValue == "0" ? "Weekly" : (sValue == "1" ? "Monthly" : ""));
                                    break;
                                // Same scheme as BETA_INTERVAL with Periodic and Cumulative as
                                // labels. This case is likewise absent from the table-2 switch.
                                case "BETA_DISTRIBUTION_TYPE":
                                    int iBetaType = 0;
                                    string sValue1 = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString();
                                    if (sValue1 != string.Empty)
                                      iBetaType = oTools.ConvertToInt(sValue1);

                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = iBetaType.ToString();
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = (sValue1 == "0" ? "Periodic" : (sValue1 == "1" ? "Cumulative" : ""));
                                    break;
                                // A trimmed "1" shows Yes, and any other non-blank text such as
                                // "0" or "Y" shows No. A blank value leaves VALUE untouched, so a
                                // seeded default survives. KEY_FIELD is never set for these
                                // fields.
                                case "REV_REQ_INTERNAL":
                                case "REV_REQ":
                                    string revreq = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString();
                                    if (revreq.Trim().Length > 0)
                                    {
                                        if (revreq.Trim().Equals("1"))
                                            rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = "Yes";
                                        else
                                            rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = "No";
                                    }
                                    break;                                
                                case "CONTRIBUTION_TOWARDS":
                                    Decimal dContributionTowards = default(Decimal);
                                    string sValue3 = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString();
                                    // Convert.ToDecimal throws on non-numeric text and parses
                                    // using the current culture. The outer catch turns the error
                                    // into sErr and skips all remaining fields.
                                    if (sValue3 != string.Empty)
                                        dContributionTowards = Convert.ToDecimal(sValue3);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = dContributionTowards.ToString();
                                    // 0, which is also the result for an empty value, shows
                                    // "Planned and Actual". 1 shows "Planned", and any other
                                    // number, for example 2 or -1, shows "Actual".
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = (dContributionTowards == Decimal.Zero ? "Planned and Actual" : (dContributionTowards == Decimal.One ? "Planned" : "Actual"));
                                    break;
                                case "PROGRESS_VALUE_TYPE":
                                    int iVal = -1;
                                    string sValue2 = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString();
                                    if (sValue2 != string.Empty)
                                        int.TryParse(sValue2, out iVal);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = iVal.ToString();
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] =
                                        (iVal == (int)TaskHeaderTable.ProgressValueType.Date ? "Date" :
                                        (iVal == (int)TaskHeaderTable.ProgressValueType.Percentage ? "Percentage" :
                                        (iVal == (int)TaskHeaderTable.ProgressValueType.Quanity ? "Quantity" :
                                        (iVal == (int)TaskHeaderTable.ProgressValueType.Hybrid ? "Hybrid" : ""))));
                                    break;
                                // Any other matched column is copied raw into VALUE, leaving
                                // KEY_FIELD as it was.
                                default:
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    break;
                            }
                        }
                        else
                        {
                            // The object's GENEALOGY_STRING has no field row of its own name. It
                            // is shown in the TASK_GENEALOGY_STRING field, with its key taken from
                            // GENO_KEY, which must exist in the object row.
                            if (ObjectDetails.Tables[0].Columns[iCol].ColumnName.Trim().Equals("GENEALOGY_STRING"))
                            {
                                rows = FieldValues.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + "='TASK_GENEALOGY_STRING'");
                                if (rows.Length > 0)
                                {
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = ObjectDetails.Tables[0].Rows[0]["GENO_KEY"];
                                }
                            }
                        }
                        rows = null;
                        // The same column is now matched against table 2. This switch repeats the
                        // table-0 cases except BETA_INTERVAL and BETA_DISTRIBUTION_TYPE. A change
                        // to any shared label mapping must be made in both switches, or the two
                        // tables will show different text for the same field.
                        rows = FieldValues.Tables[2].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + "='" + oTools.CompileSQL(ObjectDetails.Tables[0].Columns[iCol].ColumnName) + "'");
                        if (rows.Length > 0)
                        {
                            switch (ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString().Trim())
                            {
                                case "STATUS":
                                    int iStatus = -1;
                                    int.TryParse(ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString(), out iStatus);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = iStatus.ToString();
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = (iStatus == (int)TaskHeaderTable.Status.Unscheduled ? "UNSCHEDULED" : (iStatus == (int)TaskHeaderTable.Status.Scheduled ? "SCHEDULED" : (iStatus == (int)TaskHeaderTable.Status.WIP ? "WIP" : (iStatus == (int)TaskHeaderTable.Status.Issued) ? "ISSUED" : "COMPLETED")));
                                    break;
                                case "PLAN_STATUS":
                                    iPlanStatus = -1;
                                    int.TryParse(ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString(), out iPlanStatus);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = iPlanStatus.ToString();
                                    if (iPlanStatus == (int)TaskHeaderTable.PlanStatus.Unscheduled)
                                    {
                                        rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = "UNSCHEDULED";
                                    }
                                    else
                                    {
                                        rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = "SCHEDULED";
                                    }
                                    break;
                                case "PRIORITY":
                                    int intPriority = -1;
                                    int.TryParse(ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString(), out intPriority);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = intPriority.ToString();
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = (intPriority == 0 ? "Low" : (intPriority == 1 ? "Medium" : "High"));
                                    break;
                                // As in table 0, these copy only VALUE and leave table 2's
                                // KEY_FIELD as mirrored from the defaults.
                                case "TASK_REVNO":
                                case "SLNO":
                                case "BUDGETED_COST":
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    break;
                                case "DOC_GENEALOGY_STRING":
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = ObjectDetails.Tables[0].Rows[0]["DOC_GENO_KEY"];
                                    break;
                                case "PART_GENEALOGY_STRING":
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = ObjectDetails.Tables[0].Rows[0]["PART_GENO_KEY"];
                                    break;
                                case "WF_TEAM_NAME":
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = ObjectDetails.Tables[0].Rows[0]["WF_TEAM_ID"];
                                    break;                                
                                // Same Yes/No rule as in table 0; a blank value leaves the
                                // mirrored default in place.
                                case "REV_REQ_INTERNAL":
                                case "REV_REQ":
                                    string revreq = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString();
                                    if (revreq.Trim().Length > 0)
                                    {
                                        if (revreq.Trim().Equals("1"))
                                            rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = "Yes";
                                        else
                                            rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = "No";
                                    }
                                    break;
                                // Same culture-dependent conversion as above; a non-numeric value
                                // throws here as well and ends the run.
                                case "CONTRIBUTION_TOWARDS":
                                    Decimal dContributionTowards = default(Decimal);
                                    string sValue3 = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString();
                                    if (sValue3 != string.Empty)
                                        dContributionTowards = Convert.ToDecimal(sValue3);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = dContributionTowards.ToString();
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = (dContributionTowards == Decimal.Zero ? "Planned and Actual" : (dContributionTowards == Decimal.One ? "Planned" : "Actual"));
                                    break;
                                case "PROGRESS_VALUE_TYPE":
                                    int iVal = -1;
                                    string sValue2 = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()].ToString();
                                    if (sValue2 != string.Empty)
                                        int.TryParse(sValue2, out iVal);
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = iVal.ToString();
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] =
                                        (iVal == (int)TaskHeaderTable.ProgressValueType.Date ? "Date" :
                                        (iVal == (int)TaskHeaderTable.ProgressValueType.Percentage ? "Percentage" :
                                        (iVal == (int)TaskHeaderTable.ProgressValueType.Quanity ? "Quantity" :
                                        (iVal == (int)TaskHeaderTable.ProgressValueType.Hybrid ? "Hybrid" : ""))));
                                    break;
                                // Besides unlisted columns, BETA_INTERVAL and
                                // BETA_DISTRIBUTION_TYPE land here for table 2, so their raw code
                                // is shown instead of a label.
                                default:
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    break;
                            }
                        }
                        else
                        {
                            // Same GENEALOGY_STRING redirect into the TASK_GENEALOGY_STRING row,
                            // applied to table 2.
                            if (ObjectDetails.Tables[0].Columns[iCol].ColumnName.Trim().Equals("GENEALOGY_STRING"))
                            {
                                rows = FieldValues.Tables[2].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + "='TASK_GENEALOGY_STRING'");
                                if (rows.Length > 0)
                                {
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = ObjectDetails.Tables[0].Rows[0][ObjectDetails.Tables[0].Columns[iCol].ColumnName.ToString()];
                                    rows[0][frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString()] = ObjectDetails.Tables[0].Rows[0]["GENO_KEY"];
                                }
                            }
                        }
                    }
                }
                // Post-processing runs only if everything above succeeded. It sees the overlaid
                // values, so a checkbox field left blank by both the default and the object is set
                // to 0 here.
                EnableDisableColumns(ref FieldValues);
                PropertiesShowBasedOnGroupCaption(ref FieldValues);
                SetDisplayNames(ref FieldValues);
                FieldValues.AcceptChanges();
            }
            catch (Exception ex) { sErr = ex.Message; }
            return -1;
        }
        /// <summary>
        /// Sets ENABLED on field rows from fixed lists of field names. Listed read-only fields get
        /// false, the four checkbox fields get true plus 0 for a blank VALUE, and every other field
        /// gets true. Table 2 drives the loop, and a table-0 row is updated only when table 2 holds
        /// a row with the same FIELD_NAME. Table-0 fields missing from table 2 therefore keep their
        /// old ENABLED, which is DBNull when the column was just added. Both tables need ENABLED
        /// and VALUE columns. Any exception stops the loop silently, leaving later rows unset.
        /// </summary>
        private void EnableDisableColumns(ref DataSet oDsField)
        {
            DataRow[] rows = null;
            string sField = string.Empty;
            try
            {
                for (int i = 0; i < oDsField.Tables[2].Rows.Count; i++)
                {
                    sField = oDsField.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString()].ToString().Trim();
                    // The read-only list here and the one in the second switch must match, or the
                    // same field would be locked in one table and editable in the other.
                    switch (sField)
                    {
                        case "STATUS":
                        case "PLAN_STATUS":
                        case "TASK_REVNO":
                        case "SLNO":
                        case "BUDGETED_COST":
                        case "GROUP_DESC":
                        case "AREA_DESCRIPTION":
                        case "APP_STATUS_CODE":
                        case "CLIENT_COD":
                        case "DESCRIPTION":
                        case "CLIENT_REF":
                        case "RECIVE_BACK_ON":
                        case "REV_REQ":
                        case "INT_STATUS_CODE":
                        case "REV_REQ_INTERNAL":
                        case "APP_STAT_CODE":
                        case "CLIENT_CODE":                            
                        case "DISCRIPTION":
                        case "EXT_AGENCY_TRN_NO":
                        case "EXT_AGENCY_TRN_RCPT_DATE":
                        case "APP_STAT_CODE_CLIENT" :
                        case "EXPECTED_RCPT_DATE":
                        case "PART_NO" :
                        case "QTY" :
                        case "UOM":
                        case "SI_NO" :
                        case "SYS_PART_GENEALOGY_STRING" :
                        case "PART_DESCR":
                        case "WBS_LEVEL_STRING":
                        case "ORDER_NO":
                        case "ORDER_DESCRIPTION":
                            // Only the flag changes; the field keeps the VALUE filled in earlier,
                            // so locked fields still display their data.
                            oDsField.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.ENABLED.ToString()] = false;
                            break;
                        case "IS_DOCUMENTTASK":
                        case "IS_CUST_SCH":
                        case "IS_MILESTONE":
                        case "IGNORE_CHILD_SUMMARY_WEIGHTAGE":
                            oDsField.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.ENABLED.ToString()] = true;
                            // A blank checkbox value becomes 0 so the field has a defined
                            // unchecked state. Existing values such as "1" are kept.
                            if (oDsField.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()].ToString().Trim().Length < 1)
                                oDsField.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = 0;
                            break;
                        default:
                            oDsField.Tables[2].Rows[i][frmTaskDetails.UICustomizationDSColumns.ENABLED.ToString()] = true;
                            break;
                    }
                    // Table 0 is touched only when it has at least one row for this field. All
                    // such rows, not just the first, are updated.
                    if (oDsField.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + " = '" + sField + "'").Length > 0)
                    {
                        switch (sField)
                        {
                            case "STATUS":
                            case "PLAN_STATUS":
                            case "TASK_REVNO":
                            case "SLNO":
                            case "BUDGETED_COST":
                            case "GROUP_DESC":
                            case "AREA_DESCRIPTION":
                            case "APP_STATUS_CODE":
                            case "CLIENT_COD":
                            case "DESCRIPTION":
                            case "CLIENT_REF":
                            case "RECIVE_BACK_ON":
                            case "REV_REQ":
                            case "INT_STATUS_CODE":
                            case "REV_REQ_INTERNAL":
                            case "APP_STAT_CODE":
                            case "CLIENT_CODE":
                            case "DISCRIPTION":
                            case "EXT_AGENCY_TRN_NO":
                            case "EXT_AGENCY_TRN_RCPT_DATE":
                            case "APP_STAT_CODE_CLIENT":
                            case "EXPECTED_RCPT_DATE":
                            case "PART_NO" :
                            case "QTY" :
                            case "UOM":
                            case "SI_NO" :
                            case "SYS_PART_GENEALOGY_STRING" :
                            case "PART_DESCR":
                            case "WBS_LEVEL_STRING":
                            case "ORDER_NO":
                            case "ORDER_DESCRIPTION":
                                rows = oDsField.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + " = '" + sField + "'");
                                if (rows != null && rows.Length > 0)
                                {
                                    for (int j = 0; j < rows.Length; j++)
                                    {
                                        // Select is rerun for each j instead of indexing rows.
                                        // Only ENABLED and VALUE are written, so the FIELD_NAME
                                        // filter keeps returning the same number of rows and j
                                        // stays in range.
                                        oDsField.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + " = '" + sField + "'")[j][frmTaskDetails.UICustomizationDSColumns.ENABLED.ToString()] = false;        
                                    }                                    
                                }
                                break;
                            case "IS_DOCUMENTTASK":
                            case "IS_CUST_SCH":
                            case "IS_MILESTONE":
                            case "IGNORE_CHILD_SUMMARY_WEIGHTAGE":
                                rows = oDsField.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + " = '" + sField + "'");
                                if (rows != null && rows.Length > 0)
                                {
                                    for (int j = 0; j < rows.Length; j++)
                                    {
                                        oDsField.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + " = '" + sField + "'")[j][frmTaskDetails.UICustomizationDSColumns.ENABLED.ToString()] = true;
                                        // Same blank-to-0 rule as for table 2, applied to every
                                        // table-0 row with this field name.
                                        if (oDsField.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + " = '" + sField + "'")[j][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()].ToString().Trim().Length < 1)
                                            oDsField.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + " = '" + sField + "'")[j][frmTaskDetails.UICustomizationDSColumns.VALUE.ToString()] = 0;
                            
                                    }
                                }
                                break;
                            default:
                                rows = oDsField.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + " = '" + sField + "'");
                                if (rows != null && rows.Length > 0)
                                {
                                    for (int j = 0; j < rows.Length; j++)
                                    {
                                        // Fields not in either list become editable in table 0 as
                                        // well, matching the default branch for table 2.
                                        oDsField.Tables[0].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + " = '" + sField + "'")[j][frmTaskDetails.UICustomizationDSColumns.ENABLED.ToString()] = true;
                                    }
                                }
                                break;
                        }                        
                    }
                }
            }
            catch (Exception) { }
        }        
    }
}
