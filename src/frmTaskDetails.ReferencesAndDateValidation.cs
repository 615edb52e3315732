/*
 * Handles two jobs on the task details form: adding document references, and adjusting date values
 * as they are typed into grid and tree editors. AddReferenceAndRefresh reads the focused document
 * row and checks the user's right to add a project reference. It then builds a one-row DOC_INFO
 * request for DocumentTools.AddReference and refreshes the relations when the form flag
 * IsRefAddOrRemoved comes back set. For several date editors, the EditValueChanging handler snaps
 * a newly chosen day to the calendar's start or end time and records the result in a form DateTime
 * field. The matching ParseEditValue handler then reads that field once and resets it. The file
 * also resolves list-of-value keys for custom property combo boxes and lets the user choose a
 * parent WBS code, which sets the weightage field.
 */
#region NameSpaces
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Nucleus_GateWay;
using System.Data.SqlClient;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using CustomProps_GateWay;
using System.Globalization;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Data;
#endregion 

namespace WorkBreakdown
{
    /// <summary>
    /// This form is used to display the wbs/task / activity details at Project Level
    /// </summary>
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region Reference Management

        #region Methods
        /// <summary>
        /// Add Reference and Refresh the Grid
        /// </summary>
        /// <param name="referenceAddType">type of the reference to add</param>       
        /// <param name="sFilePath">we pass the file path as a argument here</param>
        private void AddReferenceAndRefresh(Document.DocumentTools.ReferenceAddType referenceAddType, string sFilePath = "")
        {
            // iRet starts at -1, so the method only counts as a success when AddReference returns
            // the Success code.
            int iRet = -1;
            string sError = string.Empty;
            Document.DocumentTools oDocSC = null;
            DataSet oDsParent = null;
            int iRetVal = 0;
            Workflow.cWorkFlow oWFRef = new Workflow.cWorkFlow(ref oTools);
            int iDoc_ID = -1;
            int iRev_No = -1;
            string sDoc_No = string.Empty;
            try
            {
                // The focused view is cast with "as", so a view that is not a GridView gives null
                // here. The exception from the next line then goes to the catch below and is
                // logged.
                DevExpress.XtraGrid.Views.Grid.GridView gdvDocuments = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // This message is never shown to the user, because the catch below only writes
                // exceptions to the error log.
                if (gdvDocuments.RowCount <= 0) throw new Exception("Selected document has no attachments. Please add an attachment and retry.");
                // Only the first selected row is used. An empty selection makes the index throw,
                // and that exception is logged by the catch.
                DataRow drRow = gdvDocuments.GetDataRow(gdvDocuments.GetSelectedRows()[0]);
                if (drRow != null)
                {
                    // If the cell text is not an integer, TryParse sets iDoc_ID to 0 rather than
                    // keeping -1. A null row leaves both IDs at -1.
                    int.TryParse(drRow["IDOC_ID"].ToString(), out iDoc_ID);
                    int.TryParse(drRow["INT_REV_NO"].ToString(), out iRev_No);
                }

                // eSecAccess starts as the enum value 0, and CheckSecurity overwrites it through
                // the ref argument.
                NucleusEnumerators.SecurityAccess eSecAccess = 0;
                // The security object is created once and kept in a form field for later calls.
                if (oNucSecurity == null) oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
                // Checks the ProjectReferenceAdd right on this document for the logged-in user.
                // The return code goes into the shared form field eSuccess.
                eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(iDoc_ID, 0, NucleusEnumerators.Document.Security.ProjectReferenceAdd, oTools.LoginName, ref eSecAccess, ref sError);
                // Both conditions must hold: a Success return, and an access level other than NA.
                // Any failure of the security call counts as a denial.
                if (eSuccess == NucleusEnumerators.ReturnCode_Nucleus.Success && eSecAccess != NucleusEnumerators.SecurityAccess.NA)
                    iRetVal = 1;
                else
                    iRetVal = 0;

                // On a denial the method shows a warning and returns before a request is built,
                // though the finally block still resets the flag.
                if (iRetVal != 1)
                {
                    MessageBox.Show("As per workflow settings, you are not allowed to add refered document in this workflow stage.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // AddReference takes a DataSet, so the request is a single table named DOC_INFO
                // with one row.
                DataSet oDSDoc = new DataSet();
                oDSDoc.Tables.Add("DOC_INFO");
                oDSDoc.Tables["DOC_INFO"].Columns.Add("IDOC_ID", typeof(int));
                oDSDoc.Tables["DOC_INFO"].Columns.Add("REVISION_NO", typeof(int));
                oDSDoc.Tables["DOC_INFO"].Columns.Add("DOC_NO");
                oDSDoc.Tables["DOC_INFO"].Columns.Add("FILE_PATH");
                oDSDoc.Tables["DOC_INFO"].Columns.Add("GEO_KE");
                // Values are matched to columns by position: document ID, revision, sDoc_No (still
                // the empty string at this point), then file path. The fifth column, GEO_KE, gets
                // no value from this array.
                oDSDoc.Tables["DOC_INFO"].Rows.Add(new object[] { iDoc_ID, iRev_No, sDoc_No, sFilePath }); 

                oDocSC = new Document.DocumentTools(ref oTools);
                // AddReference reports through three channels: its integer return code, the form
                // field IsRefAddOrRemoved passed by ref, and sError.
                iRet = oDocSC.AddReference(oDSDoc, referenceAddType, ref IsRefAddOrRemoved, ref sError);
                // A return code other than Success shows the message from sError as a warning and
                // stops here.
                if (iRet != (int)NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    System.Windows.Forms.MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Even when AddReference succeeds, the confirmation message and
                // UpdateDocAssoAndRelations only run if the flag was set. A success with the flag
                // unset does nothing visible.
                if (IsRefAddOrRemoved)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3117"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    UpdateDocAssoAndRelations();
                }
            }
            catch (System.Exception eX)
            {
                // Logging is wrapped in its own try so that a failure while logging cannot escape
                // the handler.
                try
                {
                    oTools.ErrorLog(eX.ToString(), eX.Message, "AddReferenceAndRefresh", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                // The flag is a form field, so it is cleared here on every path, including early
                // returns, and each later call starts from false.
                IsRefAddOrRemoved = false;
                oDsParent = null;
                oDocSC = null;
            }
        }


        #endregion Methods


        #region Reference Management Events

        /// <summary>
        /// Any exception from ValidateAndAddAttachment is shown as a warning box instead of
        /// escaping the menu click. The New item passes 11.
        /// </summary>
        private void tsmAddClientCommentsNew_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndAddAttachment(11);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same pattern as the New item, except that this one passes 16 to
        /// ValidateAndAddAttachment.
        /// </summary>
        private void tsmAddClientCommentsExisting_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndAddAttachment(16);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion Reference Management Events

        #endregion

        #region Date Validation Method Exceptions
        /// <summary>
        /// Snaps a newly picked day to the project calendar's start time. The result is stored in
        /// odttimeInternalStartDate, the interim start date's own field.
        /// </summary>
        private void ridteIntStDt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {

            // A new utility object and DataSet are created on each change event. Nothing is reused
            // between keystrokes.
            Nucleus_GateWay.cUtilities oUti = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            string sErrorMsg = string.Empty;
            int iForSite_Id = -1;
            DataSet oDsCalDays = new DataSet();
            DateTime odttime = new DateTime();
            DateTime oldDate = new DateTime();

            try
            {
                // A null NewValue throws here and the catch swallows it, so the stored date field
                // keeps its previous value. Text that cannot be parsed leaves odttime at
                // DateTime.MinValue.
                DateTime.TryParse(e.NewValue.ToString(), out odttime);
                // With no old value, oldDate stays DateTime.MinValue, so any real new date counts
                // as a new day and triggers the calendar lookup.
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out oldDate);
                // Only a change of calendar day triggers the lookup. For example, going from 05-03
                // 09:00 to 05-03 14:00 keeps 14:00, while going to 06-03 fetches that day's
                // calendar.
                if (oldDate.Date != odttime.Date)
                {
                    // Looks up the calendar row for the chosen day, using the form's iOrder_ID,
                    // and fills oDsCalDays.
                    eRetCode = oUti.GetCalendarDetailsOfTheDay(odttime, iOrder_ID, ref oDsCalDays, ref sErrorMsg);
                    if (eRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        // Only the first row of the first table is consulted. An empty result
                        // leaves the typed value unchanged.
                        if (oDsCalDays != null && oDsCalDays.Tables.Count > 0 && oDsCalDays.Tables[0].Rows.Count > 0)
                        {
                            // START_TIME wins. DAY_START_TIME is used only when START_TIME renders
                            // as empty text, which is what a DBNull cell gives.
                            if (oDsCalDays.Tables[0].Rows[0]["START_TIME"].ToString().Length > 0)
                            {
                                DateTime oTime = new DateTime();
                                DateTime.TryParse(oDsCalDays.Tables[0].Rows[0]["START_TIME"].ToString(), out oTime);
                                // The whole cell value, date part included, replaces the new
                                // value. It is formatted with sLocalDateTimeFormat under en-US, so
                                // month names are English whatever the machine's culture.
                                e.NewValue = (Convert.ToDateTime
                                    (oDsCalDays.Tables[0].Rows[0]["START_TIME"])).ToString(oTools.sLocalDateTimeFormat,
                                    CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            else if (oDsCalDays.Tables[0].Rows[0]["DAY_START_TIME"].ToString().Length > 0)
                            {
                                DateTime oTime = new DateTime();
                                DateTime.TryParse(oDsCalDays.Tables[0].Rows[0]["DAY_START_TIME"].ToString(), out oTime);
                                e.NewValue = (Convert.ToDateTime(oDsCalDays.Tables[0].Rows[0]["DAY_START_TIME"])).ToString(oTools.sLocalDateTimeFormat,
                                    CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                    }
                }
                // This runs whether or not the value was snapped, so the field follows every
                // accepted change, same-day time edits included.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeInternalStartDate);

            }
            catch (Exception)
            {

                //Ignore thiss time Exception
            }
        }

        /// <summary>
        /// A value at hour 0 gets the current time of day added. For example, 05-03 00:00 picked at
        /// 14:35 becomes 05-03 14:35. The seconds are dropped.
        /// </summary>
        private void ridteDocDt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            DateTime odttime = new DateTime();
            // A cleared editor (null) passes through untouched.
            if (e.NewValue == null) return;
            DateTime.TryParse(e.NewValue.ToString(), out odttime);

            // Only the hour is tested, so 00:45 also counts. Picked at 14:35, it becomes 00:45
            // plus 14:35, which is 15:20.
            if (odttime.Hour == 0)
            {
                DateTime dDate = odttime.Add(DateTime.Now.TimeOfDay);
                // Removing the remainder of ticks modulo TicksPerMinute truncates to the whole
                // minute, and milliseconds are dropped as well. NewValue stays a DateTime here,
                // while the other handlers assign strings.
                e.NewValue = dDate.AddTicks(-(dDate.Ticks % TimeSpan.TicksPerMinute));
            }
        }

        /// <summary>
        /// Same snapping as ridteIntStDt_EditValueChanging, into its own field,
        /// odttimeConstraintStartDate.
        /// </summary>
        private void ridteConstStDt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)                
        {
            Nucleus_GateWay.cUtilities oUti = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            string sErrorMsg = string.Empty;
            int iForSite_Id = -1;
            DataSet oDsCalDays = new DataSet();
            DateTime odttime = new DateTime();
            DateTime oldDate = new DateTime();

            try
            {
                // Null or unparsable input behaves as in the interim start handler: a null throws
                // and is swallowed, and bad text gives DateTime.MinValue.
                DateTime.TryParse(e.NewValue.ToString(), out odttime);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out oldDate);
                // Same-day edits skip the lookup and keep the time as typed.
                if (oldDate.Date != odttime.Date)
                {
                    // This uses the same calendar source, iOrder_ID, as the other start-date
                    // handlers.
                    eRetCode = oUti.GetCalendarDetailsOfTheDay(odttime, iOrder_ID,
                        ref oDsCalDays, ref sErrorMsg);
                    if (eRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        if (oDsCalDays != null && oDsCalDays.Tables.Count > 0 && oDsCalDays.Tables[0].Rows.Count > 0)
                        {
                            // START_TIME is preferred, with DAY_START_TIME as the fallback. If
                            // both are empty, the typed value is kept.
                            if (oDsCalDays.Tables[0].Rows[0]["START_TIME"].ToString().Length > 0)
                            {
                                DateTime oTime = new DateTime();
                                DateTime.TryParse(oDsCalDays.Tables[0].Rows[0]["START_TIME"].ToString(), out oTime);
                                e.NewValue = (Convert.ToDateTime
                                    (oDsCalDays.Tables[0].Rows[0]["START_TIME"])).ToString(oTools.sLocalDateTimeFormat,
                                    CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            else if (oDsCalDays.Tables[0].Rows[0]["DAY_START_TIME"].ToString().Length > 0)
                            {
                                DateTime oTime = new DateTime();
                                DateTime.TryParse(oDsCalDays.Tables[0].Rows[0]["DAY_START_TIME"].ToString(), out oTime);
                                e.NewValue = (Convert.ToDateTime(oDsCalDays.Tables[0].Rows[0]["DAY_START_TIME"])).ToString(oTools.sLocalDateTimeFormat,
                                    CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                    }
                }
                // Reached after both snapped and unsnapped changes, so the constraint start field
                // always holds the latest accepted value.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeConstraintStartDate);

            }
            catch (Exception)
            {

                //Ignore thiss time Exception
            }
        }

        /// <summary>
        /// Finish dates snap to END_TIME, falling back to DAY_END_TIME, so a new day lands on the
        /// end of the working day. The result goes to odttimeConstraintFinishDate.
        /// </summary>
        private void ridteConstFinDt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUti = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            string sErrorMsg = string.Empty;
            int iForSite_Id = -1;
            DataSet oDsCalDays = new DataSet();
            DateTime odttime = new DateTime();
            DateTime oldDate = new DateTime();

            try
            {
                // A null NewValue throws here and the catch leaves odttimeConstraintFinishDate
                // unchanged.
                DateTime.TryParse(e.NewValue.ToString(), out odttime);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out oldDate);
                // Only a change of day looks up the calendar. Changing just the time on the same
                // day keeps the typed time.
                if (oldDate.Date != odttime.Date)
                {
                    eRetCode = oUti.GetCalendarDetailsOfTheDay(odttime, iOrder_ID,
                        ref oDsCalDays, ref sErrorMsg);
                    if (eRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        if (oDsCalDays != null && oDsCalDays.Tables.Count > 0 && oDsCalDays.Tables[0].Rows.Count > 0)
                        {
                            // END_TIME is checked first. A DBNull cell renders empty and falls
                            // through to DAY_END_TIME, and if both are empty the typed value
                            // remains.
                            if (oDsCalDays.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime oTime = new DateTime();
                                DateTime.TryParse(oDsCalDays.Tables[0].Rows[0]["END_TIME"].ToString(), out oTime);
                                e.NewValue = (Convert.ToDateTime(oDsCalDays.Tables[0].Rows[0]["END_TIME"])).ToString(oTools.sLocalDateTimeFormat,
                                    CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            else if (oDsCalDays.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime oTime = new DateTime();
                                DateTime.TryParse(oDsCalDays.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out oTime);
                                e.NewValue = (Convert.ToDateTime(oDsCalDays.Tables[0].Rows[0]["DAY_END_TIME"])).ToString(oTools.sLocalDateTimeFormat,
                                    CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                    }
                }
                // This is stored even when no lookup ran, so the field mirrors every accepted
                // edit.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeConstraintFinishDate);

            }
            catch (Exception)
            {

                //Ignore thiss time Exception
            }
        }

        /// <summary>
        /// Snaps a newly chosen plan start day to the calendar start time and records it in
        /// odttimePlanStartDate, which ridtePlanStDate_ParseEditValue reads. Unlike the constraint
        /// handlers, it formats the parsed time with the fixed pattern dd-MMM-yyyy HH:mm.
        /// </summary>
        private void ridtePlanStDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUti = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            string sErrorMsg = string.Empty;
            int iForSite_Id = -1;
            DataSet oDsCalDays = new DataSet();
            DateTime odttime = new DateTime();
            DateTime oldDate = new DateTime();

            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out odttime);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out oldDate);
                // Same-day edits skip the lookup, so a time typed by hand is kept.
                if (oldDate.Date != odttime.Date)
                {
                    eRetCode = oUti.GetCalendarDetailsOfTheDay(odttime, iOrder_ID, ref oDsCalDays,
                        ref sErrorMsg);
                    if (eRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        if (oDsCalDays != null && oDsCalDays.Tables.Count > 0 && oDsCalDays.Tables[0].Rows.Count > 0)
                        {
                            {
                                if (oDsCalDays.Tables[0].Rows[0]["START_TIME"].ToString().Length > 0)
                                {
                                    DateTime oTime = new DateTime();
                                    // If the cell text does not parse, oTime stays
                                    // DateTime.MinValue, and the value written becomes 01-Jan-0001
                                    // 00:00.
                                    DateTime.TryParse(oDsCalDays.Tables[0].Rows[0]["START_TIME"].ToString(), out oTime);
                                    // No culture is passed, so the month abbreviation comes from
                                    // the current culture.
                                    e.NewValue = oTime.ToString("dd-MMM-yyyy HH:mm");
                                }
                                else if (oDsCalDays.Tables[0].Rows[0]["DAY_START_TIME"].ToString().Length > 0)
                                {
                                    DateTime oTime = new DateTime();
                                    DateTime.TryParse(oDsCalDays.Tables[0].Rows[0]["DAY_START_TIME"].ToString(), out oTime);
                                    e.NewValue = oTime.ToString("dd-MMM-yyyy HH:mm");
                                }

                            }

                        }
                    }
                }
                // The value stored here is what the ParseEditValue handler writes back into the
                // editor when its hour and minute are both non-zero.
                DateTime.TryParse(e.NewValue.ToString(), out odttimePlanStartDate);

            }
            catch (Exception)
            {

                //Ignore thiss time Exception
            }
        }

        /// <summary>
        /// Uses the same steps as the plan start handler, recording into odttimeForcastStartDate
        /// for ridteForecastStDt_ParseEditValue.
        /// </summary>
        private void ridteForecastStDt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUti = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            string sErrorMsg = string.Empty;
            int iForSite_Id = -1;
            DataSet oDsCalDays = new DataSet();
            DateTime odttime = new DateTime();
            DateTime oldDate = new DateTime();

            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out odttime);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out oldDate);
                // Only a new day is looked up; changing the time on the same day keeps the typed
                // time.
                if (oldDate.Date != odttime.Date)
                {
                    eRetCode = oUti.GetCalendarDetailsOfTheDay(odttime, iOrder_ID,
                        ref oDsCalDays, ref sErrorMsg);
                    if (eRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        if (oDsCalDays != null && oDsCalDays.Tables.Count > 0 && oDsCalDays.Tables[0].Rows.Count > 0)
                        {
                            if (oDsCalDays.Tables[0].Rows[0]["START_TIME"].ToString().Length > 0)
                            {
                                DateTime oTime = new DateTime();
                                DateTime.TryParse(oDsCalDays.Tables[0].Rows[0]["START_TIME"].ToString(), out oTime);
                                // This takes the same fixed dd-MMM-yyyy HH:mm pattern in the
                                // current culture. An unparsable cell gives 01-Jan-0001 00:00.
                                e.NewValue = oTime.ToString("dd-MMM-yyyy HH:mm");
                            }
                            else if (oDsCalDays.Tables[0].Rows[0]["DAY_START_TIME"].ToString().Length > 0)
                            {
                                DateTime oTime = new DateTime();
                                DateTime.TryParse(oDsCalDays.Tables[0].Rows[0]["DAY_START_TIME"].ToString(), out oTime);
                                e.NewValue = oTime.ToString("dd-MMM-yyyy HH:mm");
                            }
                        }
                    }
                }
                // Recorded here, the forecast start is read once and then reset by
                // ridteForecastStDt_ParseEditValue.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeForcastStartDate);
            }
            catch (Exception)
            {

                //Ignore thiss time Exception
            }
        }

        private void ridteActStDt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                // This is a direct cast, so a null or string NewValue throws InvalidCastException
                // or NullReferenceException. The empty catch then leaves both rule-date fields
                // unchanged.
                DateTime odttime = (DateTime)e.NewValue;
                // A midnight value gets the current time of day added, with no minute truncation.
                // The output precision is whatever sLocalDateTimeFormat shows.
                if (odttime.Hour == 0)
                {
                    DateTime dDate = odttime.Add(DateTime.Now.TimeOfDay);
                    e.NewValue = dDate.ToString(oTools.sLocalDateTimeFormat);
                }
                // Both rule-date fields receive the same value. The actual finish handlers write
                // the same pair, so the most recent edit of any of them wins.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeRuleDate);
                oDtTimeActRuleDate = odttimeRuleDate;
            }
            catch (Exception) { }
        }

        private void ridteActFinDt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                // This is the same direct cast as the actual start handler, so non-DateTime input
                // is silently ignored.
                DateTime odttime = (DateTime)e.NewValue;
                if (odttime.Hour == 0)
                {
                    DateTime dDate = odttime.Add(DateTime.Now.TimeOfDay);
                    e.NewValue = dDate.ToString(oTools.sLocalDateTimeFormat);
                }
                // This writes the same shared fields as ridteActStDt_EditValueChanging.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeRuleDate);
                oDtTimeActRuleDate = odttimeRuleDate;
            }
            catch (Exception) { }
        }

        private void rpiCustDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                DateTime odttime = new DateTime();
                // TryParse is used instead of a cast, so string values are accepted. A null
                // NewValue still throws at ToString and is swallowed.
                DateTime.TryParse(e.NewValue.ToString(), out odttime);
                if (odttime.Hour == 0)
                {
                    DateTime dDate = odttime.Add(DateTime.Now.TimeOfDay);
                    e.NewValue = dDate.ToString(oTools.sLocalDateTimeFormat);
                }
                // odttimeCustomDate takes the adjusted value, or the value as typed when the hour
                // was not zero.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeCustomDate);
            }
            catch (Exception)
            {
            }
        }

        private void ridtePlanStDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime oDt = new DateTime();
                // e.Value is converted only when its text parses. Otherwise it is left as the
                // editor supplied it.
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out oDt))
                {
                    e.Value = (Convert.ToDateTime(e.Value.ToString(), DateTimeFormatInfo.CurrentInfo));
                }
                // for the included  time in forecast ... so that we resume the time in date time picker
                if (odttimePlanStartDate.Hour != 0 && odttimePlanStartDate.Minute != 0)
                    e.Value = odttimePlanStartDate;
            }
            catch { }
            finally
            {
                // Resetting to DateTime.MinValue makes the stored value good for one parse. A
                // later parse with no new change event sees hour 0 and leaves e.Value alone.
                odttimePlanStartDate = new DateTime();
            }
        }

        private void ridtePlanFinDt_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime oDt = new DateTime();
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out oDt))
                {
                    // The conversion uses the current culture's format info, matching how the text
                    // was parsed just above.
                    e.Value = (Convert.ToDateTime(e.Value.ToString(), DateTimeFormatInfo.CurrentInfo));
                }
                // for the included  time in forecast ... so that we resume the time in date time picker
                if (odttimePlanFinishDate.Hour != 0 && odttimePlanFinishDate.Minute != 0)
                    e.Value = odttimePlanFinishDate;
            }
            catch { }
            finally
            {
                // This is a one-shot reset, as in the plan start handler.
                odttimePlanFinishDate = new DateTime();
            }
        }

        /// <summary>
        /// Same rule, using odttimeForcastStartDate, which ridteForecastStDt_EditValueChanging
        /// writes.
        /// </summary>
        private void ridteForecastStDt_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime oDt = new DateTime();
                // Unparsable or null values are left as they are.
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out oDt))
                {
                    e.Value = (Convert.ToDateTime(e.Value.ToString(), DateTimeFormatInfo.CurrentInfo));
                }
                // for the included  time in forecast ... so that we resume the time in date time picker
                if (odttimeForcastStartDate.Hour != 0 && odttimeForcastStartDate.Minute != 0)
                    e.Value = odttimeForcastStartDate;
            }
            catch { }
            finally
            {
                // Cleared after each parse so a stale value cannot be applied to a later edit.
                odttimeForcastStartDate = new DateTime();
            }
        }

        /// <summary>
        /// Same rule, using odttimeForcastFinishDate, which ridteForCastFinDt_EditValueChanging
        /// writes.
        /// </summary>
        private void ridteForCastFinDt_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime oDt = new DateTime();
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out oDt))
                {
                    e.Value = (Convert.ToDateTime(e.Value.ToString(), DateTimeFormatInfo.CurrentInfo));
                }
                // for the included  time in forecast ... so that we resume the time in date time picker
                if (odttimeForcastFinishDate.Hour != 0 && odttimeForcastFinishDate.Minute != 0)
                    e.Value = odttimeForcastFinishDate;
            }
            catch { }
            finally
            {
                // This is a one-shot reset, as in the other ParseEditValue handlers.
                odttimeForcastFinishDate = new DateTime();
            }
        }

        /// <summary>
        /// No conversion happens for this editor. odttimeInternalStartDate, recorded by the
        /// Changing handler, is not read here.
        /// </summary>
        private void ridteIntStDt_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
        }

        private void ridteIntFinDt_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
        }

        private void ridteConstStDt_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
        }

        private void ridteConstFinDt_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
        }

        private void rpiComboBox_SelectedValueChanged(object sender, System.EventArgs e)
        {
            DataTable oDTC = new DataTable();
            DataRow[] oRowCol = null;
            try
            {
                // PostEditor pushes the combo box text into the grid row first, so the copy made
                // below sees the newly chosen value.
                grdTaskProperties.MainView.PostEditor();
                // This commits pending edits in oDsFields before any KEY_FIELD values are changed.
                oDsFields.AcceptChanges();
                // ToTable gives a copy with the view's columns. Clearing it and importing the
                // focused row leaves a single detached snapshot. A DataSource that is not a
                // DataView makes the cast throw, and the catch logs it.
                oDTC = ((System.Data.DataView)grdTaskProperties.FocusedView.DataSource).ToTable();
                oDTC.Rows.Clear();
                oDTC.ImportRow((grdTaskProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow((grdTaskProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle));
                if (oDTC == null) return;
                if (oDTC.Rows.Count > 0)
                {
                    // For fields whose name lacks CHAR_, only the snapshot's KEY_FIELD is blanked.
                    // The rows in oDsFields are not touched.
                    if (!oDTC.Rows[0]["FIELD_NAME"].ToString().Contains("CHAR_"))
                        oDTC.Rows[0]["KEY_FIELD"] = "";
                    if (oDTC.Rows[0]["FIELD_NAME"].ToString().Contains("CHAR_"))
                    {
                        // A lookup happens only while the snapshot has no key yet.
                        if (oDTC.Rows[0]["KEY_FIELD"].ToString() == "")
                        {
                            if (oDsCustomLovValues != null && oDsCustomLovValues.Tables.Count > 0
                                && oDsCustomLovValues.Tables[0].Rows.Count > 0)
                            {
                                // Matching property rows are looked up by field name in table 0
                                // (the visible controls) and table 2 (the hidden UD fields).
                                DataRow[] oDRPropInfo = oDsFields.Tables[0].Select("FIELD_NAME ='" + oDTC.Rows[0]["FIELD_NAME"].ToString() + "'");  //condition all fields in prop info table
                                DataRow[] oDRHiddenPropInfo = oDsFields.Tables[2].Select("FIELD_NAME ='" + oDTC.Rows[0]["FIELD_NAME"].ToString() + "'");
                                // CHAR_ID goes into the filter unquoted, so it is compared as a
                                // number. Single quotes in the displayed value are doubled, so a
                                // value such as it's still matches.
                                DataRow[] oRD = oDsCustomLovValues.Tables[0].Select("CHAR_ID = " + oDTC.Rows[0]["CHAR_ID"].ToString() + " AND LOV_DISPLAY='" + oDTC.Rows[0]["VALUE"].ToString().Replace("'", "''") + "'");
                                // The first match's LOV_ID is copied into KEY_FIELD of each table
                                // that has a row for this field. No match leaves both keys as they
                                // were.
                                if (oRD.Length != 0)
                                {
                                    if (oDRPropInfo.Length != 0)// for control
                                        oDRPropInfo[0]["KEY_FIELD"] = oRD[0]["LOV_ID"];
                                    if (oDRHiddenPropInfo.Length != 0)// for UD
                                        oDRHiddenPropInfo[0]["KEY_FIELD"] = oRD[0]["LOV_ID"];
                                }
                            }
                        }
                    }
                }
                // This commits the key changes, then posts and refreshes the details grid so the
                // new keys are in effect.
                oDsFields.AcceptChanges();
                gvTaskDetails.PostEditor();
                gvTaskDetails.RefreshData();
            }
            catch (System.Exception eX)
            {
                try
                {
                    oTools.ErrorLog(eX.ToString(), eX.Message, " ", this.Name, " Document Properties");
                }
                catch { }
            }
            finally
            {
            }

        }

        #endregion Date Validation Method Exceptions

        #region Select Parent WBS Code
        /// <summary>
        /// Lets the user pick the parent WBS code and sets the weightage field accordingly
        /// </summary>
        private void SelectParentWBSCode()
        {
            // The parent ID is not a local; it goes into the form field iParent_ID.
            int iRet = -1;
            string sErrorMsg = string.Empty;
            DataSet oDs = new DataSet();
            DataSet oDsWS = new DataSet();
            string[] strRes = new string[1];
            int iOrd_Id = -1;
            int iWorkSpc_Id = -1;
            bool bIgnoreChildSummWeightage = false;
            try
            {
                // The modal search form receives the current iWBS_ID, and ShowDialog blocks until
                // it closes. Its selection comes back through oDsWBS.
                Search.frmSearchWBSCode oSrcWBSCode = new Search.frmSearchWBSCode(ref oTools, iWBS_ID);
                oSrcWBSCode.ShowDialog();
                oDs = oSrcWBSCode.oDsWBS;
                // A closed dialog with no table or no rows returns here, before the parent ID or
                // any field changes.
                if (!(oDs != null && oDs.Tables.Count != 0) || oDs.Tables[0].Rows.Count == 0) return;
                // Only the first returned row is used. A TASK_ID that fails to parse sets
                // iParent_ID to 0.
                if (oDs.Tables[0].Columns.Contains("TASK_ID"))
                    int.TryParse(oDs.Tables[0].Rows[0]["TASK_ID"].ToString(), out iParent_ID);
                // The update flag is set even when the result has no TASK_ID column.
                bUpdateParentId = true;
                // SetValue writes the code into the KEY_FIELD column of PARENT_WBS_CODE and
                // reports problems through sUICErr.
                if (oDs.Tables[0].Columns.Contains("WBS_CODE"))
                    SetValue("PARENT_WBS_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), oDs.Tables[0].Rows[0]["WBS_CODE"].ToString(), ref sUICErr);
                // An open editor would otherwise keep showing the old text, so its text is
                // replaced as well.
                if (this.gvTaskDetails.ActiveEditor != null)
                    this.gvTaskDetails.ActiveEditor.Text = oDs.Tables[0].Rows[0]["WBS_CODE"].ToString();
                eSuccess = NucleusEnumerators.ReturnCode_Nucleus.Failure;
                oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
                // Asks whether the chosen parent ignores child summary weightage. A Failure is
                // raised as an exception and shown in the catch, after the parent ID and code have
                // already been set.
                eSuccess = oNucleus_Task.CheckIgnoreChildSummaryWeightage(iParent_ID, ref bIgnoreChildSummWeightage, ref sErrorMsg);
                if (eSuccess == NucleusEnumerators.ReturnCode_Nucleus.Failure) throw new Exception(sErrorMsg);
                // A parent that ignores it gets the weightage blanked and disabled. Otherwise the
                // weightage is set to 0 and enabled for entry.
                if (bIgnoreChildSummWeightage)
                {
                    SetValue("WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), "", ref sUICErr);
                    SetValue("WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }
                else
                {
                    SetValue("WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                    SetValue("WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                }
            }
            catch (Exception eX)
            {
                MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion Select Parent WBS Code

        #region Unwanted Events
        private void chkEditSchedulesDates_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same handling as ridteActFinDt_EditValueChanging, for the advanced finish editor. It
        /// writes the shared rule-date fields.
        /// </summary>
        private void rpidteActFinDtAdv_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                // A NewValue that is not a DateTime throws on the cast, and the exception is
                // swallowed.
                DateTime odttime = (DateTime)e.NewValue;
                if (odttime.Hour == 0)
                {
                    DateTime dDate = odttime.Add(DateTime.Now.TimeOfDay);
                    e.NewValue = dDate.ToString(oTools.sLocalDateTimeFormat);
                }
                DateTime.TryParse(e.NewValue.ToString(), out odttimeRuleDate);
                oDtTimeActRuleDate = odttimeRuleDate;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Snaps a newly chosen day to the calendar end time, either END_TIME or DAY_END_TIME. It
        /// records the result in odttimePlanFinishDateADV for rpiEndTimeForecast_ParseEditValue.
        /// </summary>
        private void rpiEndTimeForecast_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUti = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            string sErrorMsg = string.Empty;
            int iForSite_Id = -1;
            DataSet oDsCalDays = new DataSet();
            DateTime odttime = new DateTime();
            DateTime oldDate = new DateTime();

            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out odttime);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out oldDate);
                // A same-day change skips the lookup and keeps the typed time.
                if (oldDate.Date != odttime.Date)
                {
                    eRetCode = oUti.GetCalendarDetailsOfTheDay(odttime, iOrder_ID, ref oDsCalDays,
                        ref sErrorMsg);
                    if (eRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        if (oDsCalDays != null && oDsCalDays.Tables.Count > 0 && oDsCalDays.Tables[0].Rows.Count > 0)
                        {
                            // END_TIME is preferred. When it renders empty, DAY_END_TIME is used,
                            // and when both are empty the typed value stays.
                            if (oDsCalDays.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                e.NewValue = (Convert.ToDateTime
                                    (oDsCalDays.Tables[0].Rows[0]["END_TIME"])).ToString(oTools.sLocalDateTimeFormat,
                                    CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            else if (oDsCalDays.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                e.NewValue = (Convert.ToDateTime(oDsCalDays.Tables[0].Rows[0]["DAY_END_TIME"])).ToString(oTools.sLocalDateTimeFormat,
                                    CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                    }
                }
                // This is stored after every accepted change, snapped or not.
                DateTime.TryParse(e.NewValue.ToString(), out odttimePlanFinishDateADV);
            }
            catch
            {

                //Ignore thiss time Exception
            }
         
        }

        private void rpiEndTimeForecast_EditValueChanged(object sender, System.EventArgs e)
        {
           
        }

        private void rpiEndTimeForecast_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime oDt = new DateTime();
                // Unlike the other ParseEditValue handlers, this one leaves e.Value as a string in
                // sLocalDateTimeFormat with en-US culture, not as a DateTime.
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out oDt))
                {
                    e.Value = Convert.ToDateTime(e.Value).ToString(oTools.sLocalDateTimeFormat,
                                   CultureInfo.CreateSpecificCulture("en-US"));
                    e.Value = Convert.ToDateTime(e.Value).ToString(oTools.sLocalDateTimeFormat,
                                   CultureInfo.CreateSpecificCulture("en-US"));
                }
                // The same one-shot rule applies: 17:30 is restored, but 17:00 is not because its
                // minute is 0.
                if (odttimePlanFinishDateADV.Hour != 0 && odttimePlanFinishDateADV.Minute != 0) // for the included  time in forecast ... so that we resume the time in date time picker
                {
                    e.Value = odttimePlanFinishDateADV;
                }
                // This blocks the UI thread for 300 ms on every parse of this editor.
                System.Threading.Thread.Sleep(300);
            }
            catch { }
            finally
            {
                // The reset means the stored end time applies to one parse only.
                odttimePlanFinishDateADV = new DateTime();
            }
        }

        /// <summary>
        /// Posting on every change commits the editor value to the rule set tree list immediately,
        /// rather than when the cell loses focus.
        /// </summary>
        private void rpidtePlanFinDtAdv_EditValueChanged(object sender, System.EventArgs e)
        {
            xtlRuleSet.PostEditor();
        }

     
        /// <summary>
        /// This commits the advanced forecast finish to the rule set tree list on each change.
        /// </summary>
        private void rpidteForCastFinDtAdv_EditValueChanged(object sender, EventArgs e)
        {
            xtlRuleSet.PostEditor();
        }

        /// <summary>
        /// Posting here pushes the interim start into gvScheduleGen as soon as the value changes.
        /// This runs after EditValueChanging has recorded and snapped it.
        /// </summary>
        private void ridteIntStDt_EditValueChanged(object sender, EventArgs e)
        {
            gvScheduleGen.PostEditor();
           
        }
        #endregion Unwanted Events
    }
}
