/*
 * Lets the user pick which schedule and progress values are shown for one WBS item, and stores
 * each choice as a Yes or No cache entry keyed to that item. On load, the form asks
 * cUtilities.GetCacheDetails for sixteen cache types filtered by the WBS id, and ticks each
 * checkbox from the row whose CACHE_TYPE matches it. On OK, it turns the sixteen checkbox states
 * into rows, copies them into the INPUT_MAIN table of the schema from GetSchemaCreateCache, and
 * passes that table to CreateCache. The shared Tools instance and the WBS id from the constructor
 * drive both the read and the write, and bApply reports a successful save to the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Nucleus_GateWay;

namespace WorkBreakdown
{
    /// <summary>
    /// Modal options dialog; a caller constructs it with the WBS id, shows it, then reads bApply
    /// after it closes to learn whether the settings were written.
    /// </summary>
    public class frmEVMSOptions : Form
    {
        /// <summary>
        /// Shared Tools instance from the caller: passed to every cUtilities created here, and its
        /// ApplicationName is the caption of every message box.
        /// </summary>
        private Tools oTools;

        private CheckBox chkEarnedPer;
        private CheckBox chkPlanPer;
        private CheckBox chkForecastPer;
        private CheckBox chkCTP;
        private CheckBox chkPSD;
        private CheckBox chkPFD;
        private CheckBox chkFFD;
        private CheckBox chkFSD;
        private CheckBox chkAFD;
        private CheckBox chkASD;
        private Button btnOk;
        private Button btnCancel;
        private GroupBox groupBox1;
        private CheckBox chkLateFinishDt;
        private CheckBox chkLatePer;
        private CheckBox chkEarlyPer;
        private CheckBox chkEarlyStartDt;
        private CheckBox chkLateStartDt;
        private CheckBox chkEarlyFinishDt;
        /// <summary>
        /// WBS item whose options are read and written; set once in the constructor and used as the
        /// filter value on load and as CACHE_ITEM_ID on save.
        /// </summary>
        private int iWBSId = 0;

        /// <summary>
        /// Set to true only after CreateCache returns Returned_True in btnOk_Click; Cancel, the
        /// close box, or any failure leaves it false.
        /// </summary>
        public bool bApply = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first so the checkboxes exist and the Load handler is wired;
        /// the Load event only fires when the form is shown, by which time oTools and iWBSId are
        /// already assigned.
        /// </summary>
        public frmEVMSOptions(ref Tools roTools, int iWSBID)
        {
            InitializeComponent();
            oTools = roTools;
            iWBSId = iWSBID;
        }

        /// <summary>
        /// Restores the checkbox states saved for this WBS item; each box is set only if a row of
        /// its cache type comes back, so an unmatched box keeps its designer default.
        /// </summary>
        private void frmEVMSOptions_Load(object sender, EventArgs e)
        {
            cUtilities oUtilities = new cUtilities(ref oTools);
            DataSet oDataSet = new DataSet();
            string sErrDescription = string.Empty;

            // Sixteen cache types are requested, one per checkbox; sOptions holds the raw
            // CACHE_VALUE of each returned row, indexed by row position and not by cache type.
            int[] iValue = new int[16];
            string[] sOptions = new string[16];

            int iSelectType = -1;
            string sSelectValue = string.Empty;

            try
            {
                iValue[0] = (int)NucleusEnumerators.CacheType.CONTROL_EARNED_PERCENTAGE;
                iValue[1] = (int)NucleusEnumerators.CacheType.CONTROL_PLANNED_PERCENTAGE;
                iValue[2] = (int)NucleusEnumerators.CacheType.CONTROL_FORECASE_PERCENTAGE;
                iValue[3] = (int)NucleusEnumerators.CacheType.CONTROL_CTP;
                iValue[4] = (int)NucleusEnumerators.CacheType.CONTROL_ACTUAL_START_DATE;
                iValue[5] = (int)NucleusEnumerators.CacheType.CONTROL_FORECAST_START_DATE;
                iValue[6] = (int)NucleusEnumerators.CacheType.CONTROL_PLANNED_START_DATE;
                iValue[7] = (int)NucleusEnumerators.CacheType.CONTROL_ACTUAL_FINISH_DATE;
                iValue[8] = (int)NucleusEnumerators.CacheType.CONTROL_FORECAST_FINISH_DATE;
                iValue[9] = (int)NucleusEnumerators.CacheType.CONTROL_PLANNED_FINISH_DATE;
                iValue[10] = (int)NucleusEnumerators.CacheType.CONTROL_EARLY_START_DATE;
                iValue[11] = (int)NucleusEnumerators.CacheType.CONTROL_EARLY_FINISH_DATE;
                iValue[12] = (int)NucleusEnumerators.CacheType.CONTROL_EARLY_PERCENTAGE;
                iValue[13] = (int)NucleusEnumerators.CacheType.CONTROL_LATE_START_DATE;
                iValue[14] = (int)NucleusEnumerators.CacheType.CONTROL_LATE_FINISH_DATE;
                iValue[15] = (int)NucleusEnumerators.CacheType.CONTROL_LATE_PERCENTAGE;

                // The cached rows are filtered by WBS id, passed as a string, so only this item's
                // settings come back.
                iSelectType = (int)NucleusEnumerators.Arbitary.WBS_ID;
                sSelectValue = iWBSId.ToString();

                NucleusEnumerators.ReturnCode_Nucleus eRetCode = 0;
                // Fills oDataSet and sErrDescription by reference; the code below assumes the rows
                // sit in the first table with CACHE_TYPE and CACHE_VALUE columns.
                eRetCode = oUtilities.GetCacheDetails(ref oDataSet, iValue, iSelectType, sSelectValue, ref sErrDescription);

                // Any return code other than Returned_True, including a failed lookup, falls back
                // to the four default ticks in the outer else branch.
                if (eRetCode == NucleusEnumerators.ReturnCode_Nucleus.Returned_True)
                {
                    // An empty result, meaning nothing saved yet for this item, gets the same four
                    // defaults as a failed call.
                    if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                    {
                        // Rows are matched by their CACHE_TYPE column, so the order the rows come
                        // back in does not matter; if two rows share a type, the later row decides
                        // that checkbox.
                        for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                        {
                            // The value is read as text; a DBNull CACHE_VALUE becomes an empty
                            // string and so unticks the matching box.
                            sOptions[i] = oDataSet.Tables[0].Rows[i]["CACHE_VALUE"].ToString();

                            // CACHE_TYPE is parsed from its string form; a value that is not an
                            // integer makes Convert.ToInt32 throw, which jumps to the catch and
                            // leaves the remaining rows unapplied.
                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_EARNED_PERCENTAGE)
                            {
                                // Only an exact, case-sensitive match with the string form of
                                // Yes_No.Yes ticks the box; any other text, including a different
                                // casing, unticks it.
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkEarnedPer.Checked = true;
                                else
                                    chkEarnedPer.Checked = false;
                            }

                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_PLANNED_PERCENTAGE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkPlanPer.Checked = true;
                                else
                                    chkPlanPer.Checked = false;
                            }

                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_FORECASE_PERCENTAGE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkForecastPer.Checked = true;
                                else
                                    chkForecastPer.Checked = false;
                            }

                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_CTP)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkCTP.Checked = true;
                                else
                                    chkCTP.Checked = false;
                            }

                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_ACTUAL_START_DATE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkASD.Checked = true;
                                else
                                    chkASD.Checked = false;
                            }

                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_EARLY_PERCENTAGE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkEarlyPer.Checked = true;
                                else
                                    chkEarlyPer.Checked = false;
                            }
                            // Each of the sixteen blocks has the same shape: a type comparison,
                            // then a Yes test on sOptions[i]. A row of any type outside these
                            // sixteen changes no checkbox.
                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_LATE_PERCENTAGE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkLatePer.Checked = true;
                                else
                                    chkLatePer.Checked = false;
                            }

                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_PLANNED_START_DATE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkPSD.Checked = true;
                                else
                                    chkPSD.Checked = false;
                            }
                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_FORECAST_START_DATE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkFSD.Checked = true;
                                else
                                    chkFSD.Checked = false;
                            }
                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_ACTUAL_FINISH_DATE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkAFD.Checked = true;
                                else
                                    chkAFD.Checked = false;
                            }
                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_PLANNED_FINISH_DATE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkPFD.Checked = true;
                                else
                                    chkPFD.Checked = false;
                            }
                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_FORECAST_FINISH_DATE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkFFD.Checked = true;
                                else
                                    chkFFD.Checked = false;
                            }
                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_LATE_START_DATE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkLateStartDt.Checked = true;
                                else
                                    chkLateStartDt.Checked = false;
                            }
                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_LATE_FINISH_DATE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkLateFinishDt.Checked = true;
                                else
                                    chkLateFinishDt.Checked = false;
                            }
                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_EARLY_START_DATE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkEarlyStartDt.Checked = true;
                                else
                                    chkEarlyStartDt.Checked = false;
                            }
                            if (Convert.ToInt32(oDataSet.Tables[0].Rows[i]["CACHE_TYPE"].ToString()) == (int)NucleusEnumerators.CacheType.CONTROL_EARLY_FINISH_DATE)
                            {
                                if (sOptions[i] == NucleusEnumerators.Utilities.Yes_No.Yes.ToString())
                                    chkEarlyFinishDt.Checked = true;
                                else
                                    chkEarlyFinishDt.Checked = false;
                            }
                        }
                    }
                    else
                    {
                        // Default when nothing is stored: the earned, forecast and planned
                        // percentage boxes and the progress contribution box are ticked, and all
                        // date, early and late boxes keep their designer default, which is
                        // unticked.
                        chkEarnedPer.Checked = true;
                        chkForecastPer.Checked = true;
                        chkPlanPer.Checked = true;
                        chkCTP.Checked = true;
                    }
                }
                else
                {
                    // Same defaults as the empty-result branch, applied when GetCacheDetails does
                    // not return Returned_True; sErrDescription is not shown to the user here.
                    chkEarnedPer.Checked = true;
                    chkForecastPer.Checked = true;
                    chkPlanPer.Checked = true;
                    chkCTP.Checked = true;
                }
            }

            catch (Exception ex)
            {
                // The form stays open after an exception, showing whatever checkbox states were
                // set before the failure.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        /// <summary>
        /// Saves all sixteen checkbox states for this WBS item; the form closes only if both the
        /// schema fetch and CreateCache succeed, and otherwise stays open so the user can retry.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            cUtilities oUtilities = new cUtilities(ref oTools);
            DataSet oDataSet = new DataSet();

            DataRow oDataRow;
            string sDBMessage = string.Empty;

            try
            {
                NucleusEnumerators.ReturnCode_Nucleus eRetCode;
                DataSet oDataSet1 = new DataSet();
                // A local staging table with TYPE and VALUE columns holds one row per checkbox
                // before the rows are copied into the server schema table.
                oDataSet1.Tables.Add();
                oDataSet1.Tables[0].Columns.Add("TYPE", typeof(int));
                oDataSet1.Tables[0].Columns.Add("VALUE", typeof(string));

                DataRow oDataRow1;

                // Exactly sixteen rows are added, one per cache type, each with the string form of
                // Yes_No.Yes or Yes_No.No; every type is written on each save, so unticked boxes
                // are stored as No, not left out.
                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_EARNED_PERCENTAGE;
                // Only CheckState.Checked counts as Yes; an Indeterminate state would be saved as
                // No.
                oDataRow1["VALUE"] = chkEarnedPer.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_PLANNED_PERCENTAGE;
                oDataRow1["VALUE"] = chkPlanPer.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_FORECASE_PERCENTAGE;
                oDataRow1["VALUE"] = chkForecastPer.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_CTP;
                oDataRow1["VALUE"] = chkCTP.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_ACTUAL_START_DATE;
                oDataRow1["VALUE"] = chkASD.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_PLANNED_START_DATE;
                oDataRow1["VALUE"] = chkPSD.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_FORECAST_START_DATE;
                oDataRow1["VALUE"] = chkFSD.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_ACTUAL_FINISH_DATE;
                oDataRow1["VALUE"] = chkAFD.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_PLANNED_FINISH_DATE;
                oDataRow1["VALUE"] = chkPFD.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_FORECAST_FINISH_DATE;
                oDataRow1["VALUE"] = chkFFD.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_EARLY_START_DATE;
                oDataRow1["VALUE"] = chkEarlyStartDt.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_EARLY_FINISH_DATE;
                oDataRow1["VALUE"] = chkEarlyFinishDt.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_EARLY_PERCENTAGE;
                oDataRow1["VALUE"] = chkEarlyPer.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_LATE_START_DATE;
                oDataRow1["VALUE"] = chkLateStartDt.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_LATE_FINISH_DATE;
                oDataRow1["VALUE"] = chkLateFinishDt.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                oDataRow1 = oDataSet1.Tables[0].NewRow();
                oDataRow1["TYPE"] = (int)NucleusEnumerators.CacheType.CONTROL_LATE_PERCENTAGE;
                oDataRow1["VALUE"] = chkLatePer.CheckState == CheckState.Checked ? NucleusEnumerators.Utilities.Yes_No.Yes.ToString() : NucleusEnumerators.Utilities.Yes_No.No.ToString();
                oDataSet1.Tables[0].Rows.Add(oDataRow1);

                // Commits the staging rows; they are only read back below by index, so their row
                // state has no further effect here.
                oDataSet1.AcceptChanges();
                
                // Get schema required for create cache
                int iRetCode = (int)oUtilities.GetSchemaCreateCache(ref oDataSet, ref sDBMessage);
                // GetSchemaCreateCache signals failure with -1; the message it filled into
                // sDBMessage is shown and nothing is written.
                if (iRetCode == -1)
                {
                    MessageBox.Show(sDBMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Always true at this point, since sixteen rows were just added; the guard only
                // matters if the staging code above changes.
                if (oDataSet1 != null && oDataSet1.Tables.Count > 0 && oDataSet1.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDataSet1.Tables[0].Rows.Count; i++)
                    {
                        oDataRow1 = oDataSet1.Tables[0].Rows[i];

                        if (oDataRow1 != null)
                        {
                            // INPUT_MAIN must exist in the dataset returned by
                            // GetSchemaCreateCache; if it does not, the indexer returns null and
                            // the NullReferenceException is reported by the catch below.
                            oDataRow = oDataSet.Tables["INPUT_MAIN"].NewRow();
                            // PROCESS_ID numbers the rows from 1 in staging order, so the sixteen
                            // rows get ids 1 to 16.
                            oDataRow["PROCESS_ID"] = i + 1;
                            oDataRow["CACHE_TYPE"] = Convert.ToInt32(oDataRow1["TYPE"].ToString());
                            // Every row is tagged as a WBS cache item, and CACHE_ITEM_ID below
                            // ties it to this form's WBS id, matching the WBS_ID filter used on
                            // load.
                            oDataRow["CACHE_ITEM_TYPE"] = (int)NucleusEnumerators.WBS.CACHE_WBS;
                            oDataRow["CACHE_VALUE"] = oDataRow1["VALUE"].ToString();
                            oDataRow["CACHE_ITEM_ID"] = iWBSId.ToString();
                            oDataSet.Tables["INPUT_MAIN"].Rows.Add(oDataRow);
                            // Accepting after each add marks every INPUT_MAIN row as Unchanged
                            // before the dataset is passed to CreateCache.
                            oDataSet.AcceptChanges();
                        }
                    }
                }

                // The placeholder code is overwritten at once by the CreateCache result.
                eRetCode = NucleusEnumerators.ReturnCode_Nucleus.RETURN_CODE_IS_YET_TO_BE_FILLED_UP;
                // All sixteen rows go in one CreateCache call, with sDBMessage filled by reference
                // for the error path.
                eRetCode = oUtilities.CreateCache(ref oDataSet, ref sDBMessage);

                // On failure the server message is shown and bApply stays false, so the caller
                // sees no change was saved.
                if (eRetCode != NucleusEnumerators.ReturnCode_Nucleus.Returned_True)
                {
                    MessageBox.Show(sDBMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // bApply is set before Close so it is already true when the caller regains control
                // after the dialog closes.
                bApply = true;
                this.Close();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        /// <summary>
        /// Closes without writing anything; bApply keeps its false value.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when called from Dispose(true); the checkboxes and
            // buttons are released through the form's own control collection in base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: all sixteen checkboxes sit in groupBox1 in three columns at x 7, 164
        /// and 307, percentage and progress options on the left and start and finish dates in the
        /// other two. Only the earned, planned and forecast percentage boxes and the progress
        /// contribution box start ticked, matching the defaults frmEVMSOptions_Load applies when
        /// nothing is stored. The OK, Cancel and Load handlers are wired here, so removing those
        /// lines silently disables saving, cancelling or loading.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEVMSOptions));
            this.chkEarnedPer = new System.Windows.Forms.CheckBox();
            this.chkPlanPer = new System.Windows.Forms.CheckBox();
            this.chkForecastPer = new System.Windows.Forms.CheckBox();
            this.chkCTP = new System.Windows.Forms.CheckBox();
            this.chkPSD = new System.Windows.Forms.CheckBox();
            this.chkPFD = new System.Windows.Forms.CheckBox();
            this.chkFFD = new System.Windows.Forms.CheckBox();
            this.chkFSD = new System.Windows.Forms.CheckBox();
            this.chkAFD = new System.Windows.Forms.CheckBox();
            this.chkASD = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkLateFinishDt = new System.Windows.Forms.CheckBox();
            this.chkLatePer = new System.Windows.Forms.CheckBox();
            this.chkEarlyPer = new System.Windows.Forms.CheckBox();
            this.chkEarlyStartDt = new System.Windows.Forms.CheckBox();
            this.chkLateStartDt = new System.Windows.Forms.CheckBox();
            this.chkEarlyFinishDt = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkEarnedPer
            // 
            this.chkEarnedPer.AutoSize = true;
            this.chkEarnedPer.Checked = true;
            this.chkEarnedPer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEarnedPer.Location = new System.Drawing.Point(7, 22);
            this.chkEarnedPer.Name = "chkEarnedPer";
            this.chkEarnedPer.Size = new System.Drawing.Size(118, 17);
            this.chkEarnedPer.TabIndex = 0;
            this.chkEarnedPer.Text = "Earned Percentage";
            this.chkEarnedPer.UseVisualStyleBackColor = true;
            // 
            // chkPlanPer
            // 
            this.chkPlanPer.AutoSize = true;
            this.chkPlanPer.Checked = true;
            this.chkPlanPer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPlanPer.Location = new System.Drawing.Point(7, 77);
            this.chkPlanPer.Name = "chkPlanPer";
            this.chkPlanPer.Size = new System.Drawing.Size(123, 17);
            this.chkPlanPer.TabIndex = 1;
            this.chkPlanPer.Text = "Planned Percentage";
            this.chkPlanPer.UseVisualStyleBackColor = true;
            // 
            // chkForecastPer
            // 
            this.chkForecastPer.AutoSize = true;
            this.chkForecastPer.Checked = true;
            this.chkForecastPer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkForecastPer.Location = new System.Drawing.Point(7, 49);
            this.chkForecastPer.Name = "chkForecastPer";
            this.chkForecastPer.Size = new System.Drawing.Size(125, 17);
            this.chkForecastPer.TabIndex = 2;
            this.chkForecastPer.Text = "Forecast Percentage";
            this.chkForecastPer.UseVisualStyleBackColor = true;
            // 
            // chkCTP
            // 
            this.chkCTP.AutoSize = true;
            this.chkCTP.Checked = true;
            this.chkCTP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCTP.Location = new System.Drawing.Point(7, 149);
            this.chkCTP.Name = "chkCTP";
            this.chkCTP.Size = new System.Drawing.Size(174, 17);
            this.chkCTP.TabIndex = 3;
            this.chkCTP.Text = "Progress Contribution to Project";
            this.chkCTP.UseVisualStyleBackColor = true;
            // 
            // chkPSD
            // 
            this.chkPSD.AutoSize = true;
            this.chkPSD.Location = new System.Drawing.Point(164, 49);
            this.chkPSD.Name = "chkPSD";
            this.chkPSD.Size = new System.Drawing.Size(116, 17);
            this.chkPSD.TabIndex = 4;
            this.chkPSD.Text = "Planned Start Date";
            this.chkPSD.UseVisualStyleBackColor = true;
            // 
            // chkPFD
            // 
            this.chkPFD.AutoSize = true;
            this.chkPFD.Location = new System.Drawing.Point(307, 49);
            this.chkPFD.Name = "chkPFD";
            this.chkPFD.Size = new System.Drawing.Size(121, 17);
            this.chkPFD.TabIndex = 5;
            this.chkPFD.Text = "Planned Finish Date";
            this.chkPFD.UseVisualStyleBackColor = true;
            // 
            // chkFFD
            // 
            this.chkFFD.AutoSize = true;
            this.chkFFD.Location = new System.Drawing.Point(307, 77);
            this.chkFFD.Name = "chkFFD";
            this.chkFFD.Size = new System.Drawing.Size(123, 17);
            this.chkFFD.TabIndex = 9;
            this.chkFFD.Text = "Forecast Finish Date";
            this.chkFFD.UseVisualStyleBackColor = true;
            // 
            // chkFSD
            // 
            this.chkFSD.AutoSize = true;
            this.chkFSD.Location = new System.Drawing.Point(164, 77);
            this.chkFSD.Name = "chkFSD";
            this.chkFSD.Size = new System.Drawing.Size(118, 17);
            this.chkFSD.TabIndex = 8;
            this.chkFSD.Text = "Forecast Start Date";
            this.chkFSD.UseVisualStyleBackColor = true;
            // 
            // chkAFD
            // 
            this.chkAFD.AutoSize = true;
            this.chkAFD.Location = new System.Drawing.Point(307, 22);
            this.chkAFD.Name = "chkAFD";
            this.chkAFD.Size = new System.Drawing.Size(112, 17);
            this.chkAFD.TabIndex = 11;
            this.chkAFD.Text = "Actual Finish Date";
            this.chkAFD.UseVisualStyleBackColor = true;
            // 
            // chkASD
            // 
            this.chkASD.AutoSize = true;
            this.chkASD.Location = new System.Drawing.Point(164, 22);
            this.chkASD.Name = "chkASD";
            this.chkASD.Size = new System.Drawing.Size(107, 17);
            this.chkASD.TabIndex = 10;
            this.chkASD.Text = "Actual Start Date";
            this.chkASD.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(280, 200);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(370, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkLateFinishDt);
            this.groupBox1.Controls.Add(this.chkLatePer);
            this.groupBox1.Controls.Add(this.chkEarlyPer);
            this.groupBox1.Controls.Add(this.chkEarlyStartDt);
            this.groupBox1.Controls.Add(this.chkLateStartDt);
            this.groupBox1.Controls.Add(this.chkEarlyFinishDt);
            this.groupBox1.Controls.Add(this.chkCTP);
            this.groupBox1.Controls.Add(this.chkASD);
            this.groupBox1.Controls.Add(this.chkPSD);
            this.groupBox1.Controls.Add(this.chkPlanPer);
            this.groupBox1.Controls.Add(this.chkForecastPer);
            this.groupBox1.Controls.Add(this.chkEarnedPer);
            this.groupBox1.Controls.Add(this.chkFFD);
            this.groupBox1.Controls.Add(this.chkAFD);
            this.groupBox1.Controls.Add(this.chkPFD);
            this.groupBox1.Controls.Add(this.chkFSD);
            this.groupBox1.Location = new System.Drawing.Point(7, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(438, 176);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // chkLateFinishDt
            // 
            this.chkLateFinishDt.AutoSize = true;
            this.chkLateFinishDt.Location = new System.Drawing.Point(307, 124);
            this.chkLateFinishDt.Name = "chkLateFinishDt";
            this.chkLateFinishDt.Size = new System.Drawing.Size(103, 17);
            this.chkLateFinishDt.TabIndex = 21;
            this.chkLateFinishDt.Text = "Late Finish Date";
            this.chkLateFinishDt.UseVisualStyleBackColor = true;
            // 
            // chkLatePer
            // 
            this.chkLatePer.AutoSize = true;
            this.chkLatePer.Location = new System.Drawing.Point(7, 124);
            this.chkLatePer.Name = "chkLatePer";
            this.chkLatePer.Size = new System.Drawing.Size(108, 17);
            this.chkLatePer.TabIndex = 23;
            this.chkLatePer.Text = "Late Percentage ";
            this.chkLatePer.UseVisualStyleBackColor = true;
            // 
            // chkEarlyPer
            // 
            this.chkEarlyPer.AutoSize = true;
            this.chkEarlyPer.Location = new System.Drawing.Point(7, 101);
            this.chkEarlyPer.Name = "chkEarlyPer";
            this.chkEarlyPer.Size = new System.Drawing.Size(110, 17);
            this.chkEarlyPer.TabIndex = 22;
            this.chkEarlyPer.Text = "Early Percentage ";
            this.chkEarlyPer.UseVisualStyleBackColor = true;
            // 
            // chkEarlyStartDt
            // 
            this.chkEarlyStartDt.AutoSize = true;
            this.chkEarlyStartDt.Location = new System.Drawing.Point(164, 101);
            this.chkEarlyStartDt.Name = "chkEarlyStartDt";
            this.chkEarlyStartDt.Size = new System.Drawing.Size(100, 17);
            this.chkEarlyStartDt.TabIndex = 18;
            this.chkEarlyStartDt.Text = "Early Start Date";
            this.chkEarlyStartDt.UseVisualStyleBackColor = true;
            // 
            // chkLateStartDt
            // 
            this.chkLateStartDt.AutoSize = true;
            this.chkLateStartDt.Location = new System.Drawing.Point(164, 125);
            this.chkLateStartDt.Name = "chkLateStartDt";
            this.chkLateStartDt.Size = new System.Drawing.Size(98, 17);
            this.chkLateStartDt.TabIndex = 20;
            this.chkLateStartDt.Text = "Late Start Date";
            this.chkLateStartDt.UseVisualStyleBackColor = true;
            // 
            // chkEarlyFinishDt
            // 
            this.chkEarlyFinishDt.AutoSize = true;
            this.chkEarlyFinishDt.Location = new System.Drawing.Point(307, 101);
            this.chkEarlyFinishDt.Name = "chkEarlyFinishDt";
            this.chkEarlyFinishDt.Size = new System.Drawing.Size(105, 17);
            this.chkEarlyFinishDt.TabIndex = 19;
            this.chkEarlyFinishDt.Text = "Early Finish Date";
            this.chkEarlyFinishDt.UseVisualStyleBackColor = true;
            // 
            // frmEVMSOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(454, 233);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEVMSOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EVMS Options";
            this.Load += new System.EventHandler(this.frmEVMSOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
