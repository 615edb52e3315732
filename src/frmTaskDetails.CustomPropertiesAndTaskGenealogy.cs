/*
 * Handles a task's classification (genealogy) and its custom characteristics on the task details
 * form. SelectTaskGenealogy lets the user pick a classification, checks security, and reloads the
 * properties grid for either a single task or a multiple update. It writes the chosen key and
 * string into the grid's TASK_GENEALOGY_STRING field through SetValue and GetValue, then calls
 * ShowTaskCustomProperties. That method fetches the characteristics into oDsCharacters and passes
 * them to FillCustomProperty, which matches them by CHAR_ID to rows in tables 0 and 2 of
 * oDsFields. When the user accepts the classification's defaults, the document-task flag, document
 * classification and default workflow are applied, and the grid values are copied back into the
 * characteristics.
 */
#region USING DIRECTIVES

using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data.Filtering;
using Nucleus;
using DevExpress.XtraTab;
using utils = Nucleus.Tools.WBSTools;
using WorkFlowAssignment;
using CustomProperties;
using NumberGenerator;
using System.Collections.Generic;
#endregion

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region METHODS

        /// <summary>
        /// Matches each characteristic row in oDsChars with the field rows in oDsFields tables 0
        /// and 2 that share its CHAR_ID. Only the first match in each table is touched. With the
        /// fill operation, a visible characteristic pushes its default value, enabled flag,
        /// mandatory flag and value into the field row, and a hidden one has its field row removed.
        /// With the save operation, the field row's VALUE is copied back into CHAR_VALUE. Any
        /// exception is swallowed, so rows handled before the failure keep their changes.
        /// </summary>
        private void FillCustomProperty(int iTaskid, int iRevNo, DataSet oDsChars, int iOperation = 0)//1- From grid 0 -i.e from dataset
        {
            try
            {
                DataRow[] drArr = null;
                // Runs before the null checks and takes the dataset by ref, so any rules it
                // applies, or any dataset it assigns, are what the loop below reads.
                PopulateCustomCharFromPFRules(ref oDsChars);
                if (oDsChars != null)
                {
                    if (oDsChars.Tables.Count > 0)
                    {
                        if (oDsChars.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < oDsChars.Tables[0].Rows.Count; i++)
                            {
                                // The CHAR_ID is quoted into the filter text; an ID of 12 gives
                                // the filter CHAR_ID = '12'.
                                drArr = oDsFields.Tables[0].Select("CHAR_ID = '" + oDsChars.Tables[0].Rows[i]["CHAR_ID"].ToString() + "'");
                                if (drArr.Length > 0)
                                {
                                    if (iOperation == (int)Shared.Utilities.WorkBreakdown.CustomFieldOperation.FILLGRIDFROMCUSTOMPROPERTY)
                                    {
                                        // CAN_VIEW is compared as text, so any value other than
                                        // "1", including DBNull (which gives ""), removes the
                                        // field row instead of filling it.
                                        if (oDsChars.Tables[0].Rows[i]["CAN_VIEW"].ToString() == "1")
                                        {
                                            drArr[0][UICustomizationDSColumns.DEFAULT_VALUE.ToString()] = oDsChars.Tables[0].Rows[i]["DEFAULT_VALUE"];
                                            // CAN_MODIFY is copied unchanged into ENABLED, so the
                                            // grid's editability follows the characteristic's
                                            // modify right.
                                            drArr[0][UICustomizationDSColumns.ENABLED.ToString()] = oDsChars.Tables[0].Rows[i]["CAN_MODIFY"];

                                            // The mandatory flag is only ever set to 1 here and
                                            // never cleared, so a field row that is already
                                            // mandatory stays mandatory.
                                            if (oTools.ConvertToInt(oDsChars.Tables[0].Rows[i]["IS_MANDATORY"].ToString()) == 1)
                                            {
                                                drArr[0][UICustomizationDSColumns.IS_MANDATORY.ToString()] = 1;
                                            }
                                            // Date characteristics are reformatted into the local
                                            // date-time format instead of being copied as stored.
                                            if (oTools.ConvertToInt(oDsChars.Tables[0].Rows[i]["DATA_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.CharacteristicsValueType.DateTime)
                                            {
                                                // A non-empty date is parsed and reformatted. For an
                                                // empty date, the raw empty value is written only in
                                                // Update mode. In Add mode, the field row keeps its
                                                // current value.
                                                if (oDsChars.Tables[0].Rows[i]["CHAR_VALUE"] != DBNull.Value && oDsChars.Tables[0].Rows[i]["CHAR_VALUE"].ToString().Length > 0)
                                                {
                                                    DateTime dtDate = new DateTime();
                                                    // If parsing fails, TryParse sets dtDate to
                                                    // DateTime.MinValue, and that value is what gets
                                                    // formatted into the field.
                                                    DateTime.TryParse(oDsChars.Tables[0].Rows[i]["CHAR_VALUE"].ToString(), out dtDate);
                                                    drArr[0][UICustomizationDSColumns.VALUE.ToString()] = dtDate.ToString(oTools.sLocalDateTimeFormat);
                                                }
                                                else if (eOperationMode == OperationMode.Update)
                                                    drArr[0][UICustomizationDSColumns.VALUE.ToString()] = oDsChars.Tables[0].Rows[i]["CHAR_VALUE"];
                                            }
                                            else
                                            {
                                                // In Add mode, an empty CHAR_VALUE does not
                                                // overwrite the field row, so its existing value
                                                // stays. In every other mode, the value is copied
                                                // even when empty.
                                                if (eOperationMode == OperationMode.Add)
                                                {
                                                    if (oDsChars.Tables[0].Rows[i]["CHAR_VALUE"].ToString().Length > 0)
                                                        drArr[0][UICustomizationDSColumns.VALUE.ToString()] = oDsChars.Tables[0].Rows[i]["CHAR_VALUE"];
                                                }
                                                else
                                                    drArr[0][UICustomizationDSColumns.VALUE.ToString()] = oDsChars.Tables[0].Rows[i]["CHAR_VALUE"];
                                            }
                                        }
                                        else
                                        {
                                            // The row is removed from oDsFields, not from the
                                            // table being looped over, so index i stays valid for
                                            // oDsChars.
                                            oDsFields.Tables[0].Rows.Remove(drArr[0]);
                                        }
                                    }
                                    else if (iOperation == (int)Shared.Utilities.WorkBreakdown.CustomFieldOperation.SAVECUSTOMPROPERTYFORGRID)
                                    {
                                        // The save direction copies the grid value back with no
                                        // CAN_VIEW check and no date reformatting.
                                        oDsChars.Tables[0].Rows[i]["CHAR_VALUE"] = drArr[0][UICustomizationDSColumns.VALUE.ToString()];
                                    }
                                }
                                // Runs for every characteristic, even when table 0 had no match,
                                // leaving that table with no pending changes.
                                oDsFields.Tables[0].AcceptChanges();

                                // Table 2 repeats the table 0 logic with two differences. An empty
                                // date leaves the field untouched in every mode, and AcceptChanges
                                // runs only when a row matched.
                                drArr = oDsFields.Tables[2].Select("CHAR_ID = '" + oDsChars.Tables[0].Rows[i]["CHAR_ID"].ToString() + "'");
                                if (drArr.Length > 0)
                                {
                                    if (iOperation == (int)Shared.Utilities.WorkBreakdown.CustomFieldOperation.FILLGRIDFROMCUSTOMPROPERTY)
                                    {
                                        if (oDsChars.Tables[0].Rows[i]["CAN_VIEW"].ToString() == "1")
                                        {
                                            drArr[0][UICustomizationDSColumns.DEFAULT_VALUE.ToString()] = oDsChars.Tables[0].Rows[i]["DEFAULT_VALUE"];
                                            drArr[0][UICustomizationDSColumns.ENABLED.ToString()] = oDsChars.Tables[0].Rows[i]["CAN_MODIFY"];

                                            if (oTools.ConvertToInt(oDsChars.Tables[0].Rows[i]["IS_MANDATORY"].ToString()) == 1)
                                            {
                                                drArr[0][UICustomizationDSColumns.IS_MANDATORY.ToString()] = 1;
                                            }
                                            // Unlike table 0, an empty date value here is never
                                            // written, even in Update mode.
                                            if (oTools.ConvertToInt(oDsChars.Tables[0].Rows[i]["DATA_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.CharacteristicsValueType.DateTime)
                                            {
                                                if (oDsChars.Tables[0].Rows[i]["CHAR_VALUE"] != DBNull.Value && oDsChars.Tables[0].Rows[i]["CHAR_VALUE"].ToString().Length > 0)
                                                {
                                                    DateTime dtDate = new DateTime();
                                                    DateTime.TryParse(oDsChars.Tables[0].Rows[i]["CHAR_VALUE"].ToString(), out dtDate);
                                                    drArr[0][UICustomizationDSColumns.VALUE.ToString()] = dtDate.ToString(oTools.sLocalDateTimeFormat);
                                                }
                                            }
                                            else
                                            {
                                                if (eOperationMode == OperationMode.Add)
                                                {
                                                    if (oDsChars.Tables[0].Rows[i]["CHAR_VALUE"].ToString().Length > 0)
                                                        drArr[0][UICustomizationDSColumns.VALUE.ToString()] = oDsChars.Tables[0].Rows[i]["CHAR_VALUE"];
                                                }
                                                else
                                                    drArr[0][UICustomizationDSColumns.VALUE.ToString()] = oDsChars.Tables[0].Rows[i]["CHAR_VALUE"];
                                            }
                                        }
                                        else
                                        {
                                            // Removal from table 2 is committed by the
                                            // AcceptChanges below, in the same matched branch.
                                            oDsFields.Tables[2].Rows.Remove(drArr[0]);
                                        }
                                    }
                                    else if (iOperation == (int)Shared.Utilities.WorkBreakdown.CustomFieldOperation.SAVECUSTOMPROPERTYFORGRID)
                                    {
                                        // The save direction for table 2 works the same way as for
                                        // table 0. If a CHAR_ID matches in both tables, the table
                                        // 2 value is written last and wins.
                                        oDsChars.Tables[0].Rows[i]["CHAR_VALUE"] = drArr[0][UICustomizationDSColumns.VALUE.ToString()];
                                    }

                                    oDsFields.Tables[2].AcceptChanges();
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Selects a tab page without running xtcTaskProperties_SelectedPageChanged for this
        /// switch.
        /// </summary>
        private void ShowTabPage(XtraTabPage oXtpPage, bool bLoadTab)
        {
            try
            {
                // Removing a handler that is not attached does nothing. The finally block always
                // re-adds it, so after this call the handler is attached even if it was not
                // before.
                xtcTaskProperties.SelectedPageChanged -= new TabPageChangedEventHandler(this.xtcTaskProperties_SelectedPageChanged);
                xtcTaskProperties.SelectedTabPage = oXtpPage;
            }
            catch
            {
            }
            finally
            {
                // Runs even when the selection throws, so the page-changed handler is restored on
                // every path.
                xtcTaskProperties.SelectedPageChanged += new TabPageChangedEventHandler(this.xtcTaskProperties_SelectedPageChanged);
            }
        }

        /// <summary>
        /// Loads the custom characteristics for classification iGenoKey and fills them into the
        /// grid. Start and end times are appended to TaskLoadTime.txt in the startup folder. The
        /// end time is written outside try, so it is still logged after a caught error; a failure
        /// to write the log file itself is ignored.
        /// </summary>
        private void ShowTaskCustomProperties(int iGenoKey)
        {
             
            try
            {
                File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "\r\n" + "FORM NAME : "  + "frmTaskDetails " + "\r\n" + "EVENT : " + "ShowTaskCustomProperties " + "\r\n" + 
                       "OBJECT NAME : " +  this.Text + "  " + "\r\n" + "Start Time : " + DateTime.Now + "\r\n"
                        );
            }
            catch
            {
            }

            //custom properties..get custom properties and apply changes
            CustomProperties.Custom oCustom = null;
            try
            {
                // The Custom instance is created on the shared oTools and released in the finally
                // block below.
                oCustom = new CustomProperties.Custom(ref oTools);
                oDsCharacters = new DataSet();

                #region Checked for values in dataset
                // oDsCharacters has just been replaced by an empty DataSet, so this condition
                // holds on each call and the values are always fetched again.
                if (!(oDsCharacters.Tables.Count > 0 && oDsCharacters.Tables[0].Rows.Count > 0))
                {
                    oCustom.OpenShowDialogue = false;
                    // The characteristics for iGenoKey are loaded into oDsCharacters with the
                    // dialog turned off. The PF rules and grid reselection run only when the call
                    // returns 1.
                    if (oCustom.ShowCustomCharValues(iGenoKey, -1, 1, 0, ref oDsCharacters, 1, 1, false, ref sErr, false, false) == 1)
                    {
                        // The rules are applied here and again at the start of FillCustomProperty,
                        // so on this path they run twice over the same dataset.
                        PopulateCustomCharFromPFRules(ref oDsCharacters);
                        //modified -for multiple update
                        if (gvTaskDetails.DataSource != null)
                        {
                            gvTaskDetails.ClearSelection();
                            // The grid source is cast to DataView. Rows whose CHAR_ID is -1 are
                            // left out, and the first remaining row of the underlying table is the
                            // one to select.
                            DataRow[] drRows = ((DataView)gvTaskDetails.DataSource).Table.Select("CHAR_ID <> -1");
                            if (drRows.Length > 0)
                            {
                                int iDrIndex = -1;
                                iDrIndex = 0;
                                // Scans positions 0 to RowCount-1 for the grid entry holding that
                                // same DataRow object. If none matches, iDrIndex ends at RowCount
                                // and the check below selects nothing.
                                for (; iDrIndex < gvTaskDetails.RowCount; iDrIndex++)
                                {
                                    if (gvTaskDetails.GetDataRow(iDrIndex) == drRows[0])
                                    {
                                        break;
                                    }
                                }
                                if (iDrIndex >= 0 && iDrIndex < gvTaskDetails.RowCount)
                                    gvTaskDetails.SelectRow(gvTaskDetails.GetRowHandle(iDrIndex));
                            }
                        }
                    }
                    // When loading several tasks, every CHAR_VALUE is cleared, so
                    // FillCustomProperty receives empty values rather than one task's values.
                    if (CalledFromLoadMultipleTaskDetails)
                    {
                        if (oDsCharacters != null && oDsCharacters.Tables.Count > 0 && oDsCharacters.Tables[0].Rows.Count > 0)
                        {
                            DataRow drCharValData = null;
                            for (int i = 0; i < oDsCharacters.Tables[0].Rows.Count; i++)
                            {
                                drCharValData = oDsCharacters.Tables[0].Rows[i];
                                // A DataRow cell holds DBNull rather than null, so this test
                                // passes for every row and each value is cleared.
                                if (drCharValData["CHAR_VALUE"] != null)
                                {
                                    drCharValData["CHAR_VALUE"] = DBNull.Value;
                                }
                            }
                            // Commits the cleared values so they do not count as pending edits.
                            oDsCharacters.Tables[0].AcceptChanges();
                        }
                    }
                    // Both branches pass operation 0. For a task without an ID, -1 is passed for
                    // both the ID and the revision.
                    if (iTask_ID > 0)
                    {
                        FillCustomProperty(iTask_ID, iTaskRevNo, oDsCharacters, 0);
                    }
                    else
                    {
                        FillCustomProperty(-1, -1, oDsCharacters, 0);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                try
                {
                    // Errors are logged rather than shown. A failure of the logging itself is
                    // swallowed, so the end time below is still written.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WBS");
                }
                catch
                {
                }
            }
            finally
            {
                oCustom = null;
            }
            try
            {
                File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt",  "End Time : " + DateTime.Now + "\r\n"
                      );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lets the user choose a task classification and applies it to the form. The method stops
        /// early for a completed task, a cancelled search or a failed security check. Any
        /// exception, including the validation messages thrown below, is shown as a warning.
        /// Changes made before the throw are kept.
        /// </summary>
        private void SelectTaskGenealogy()
        {
            string sErr = "";
            string[] sAryQry = new string[2];
            DataSet odsCUserDefaultTasks = null;
            bool bFound = false;
            string sGenealogy_String = string.Empty;

            int iRetvalue = -1;
            int iWFID = -1;
            try
            {
                #region Local Variables

                int iGeno_key = 0;											//initializing genealogy key = 0 for None, 1 for tasks
                int iGenoFromTask = 0;
                // Local copies of the form's task ID and revision. They are replaced from
                // oDrTaskRow when a classification is already set, and are then used in the
                // link-count query.
                int iTask_Id = iTask_ID;
                int iTask_RevNo = iTaskRevNo;

                DataTable oDTtemp = new DataTable();
                bool bShowFlag = false;
                string sGenoString = string.Empty;

                #endregion Local Variables

                #region Select Genealogy
                if (iTaskStatus == (int)Shared.NucleusEnumerators.TaskStatus.COMPLETED)
                {
                    // Completed tasks cannot change classification. The method returns before any
                    // dialog or security check.
                    MessageBox.Show("Task is in completed status. You cannot perform this operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (oLevelTools == null)
                    oLevelTools = new LevelManager.LevelTools(ref oTools);

                Search.CommomSearch oSrchCommon = new Search.CommomSearch(ref oTools);

                // Picks the key the search starts from. The grid's TASK_GENEALOGY_STRING key is
                // used if the task row has GENO_KEY and the key parses above 0, otherwise iTskGeno
                // if above 0, otherwise 0. For example, an empty key parses to 0 and falls back to
                // iTskGeno.
                int Geno_key = 0;
                if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("GENO_KEY"))
                {
                    int.TryParse(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out Geno_key);
                }
                if (Geno_key > 0) iGeno_key = Geno_key;
                else if (iTskGeno > 0) iGeno_key = iTskGeno;

                // Get_Genealogy updates iGeno_key, sGenoString and oDTtemp by ref. Any return
                // other than 1 ends the method without a message.
                if (oSrchCommon.Get_Genealogy(Shared.Enumerators.Objects.TASKS, false, ref iGeno_key, ref sGenoString, ref oDTtemp, ref sErr) == 1)
                {
                    WBSTools oTasktools = new WBSTools(ref oTools);
                    WBSFunctions oTaskFunctions = new WBSFunctions(ref oTools);

                    if (oSecurityCSecurity == null)
                        oSecurityCSecurity = new WSecurity.CSecurity(ref oTools);

                    // Without update access to the WBS, the method returns silently, unlike the
                    // classification check below, which shows sErr.
                    if (!oSecurityCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WORK_BREAKDOWN_STRUCTURE, iWBS_ID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.UPDATE_ACCESS, ref sErr))
                    {
                        return;
                    }

                    // The user also needs read access to the newly selected classification.
                    if (!oSecurityCSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.TASKS, iGeno_key, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.READ_ACCESS, ref sErr))
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Task-level update rights are checked only when a classification is already
                    // set and the task row carries GENO_KEY. These reads also set iTask_Id and
                    // iTask_RevNo, which otherwise keep the form's task ID and revision and are
                    // then used in the link-count query below.
                    if (GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != string.Empty)
                    {
                        if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("GENO_KEY"))
                        {
                            int.TryParse(oDrTaskRow["GENO_KEY"].ToString(), out iGenoFromTask);
                            int.TryParse(oDrTaskRow["TASK_ID"].ToString(), out iTask_Id);
                            int.TryParse(oDrTaskRow["TASK_REVNO"].ToString(), out iTask_RevNo);

                            if (oSecurityCSecurity == null)
                                oSecurityCSecurity = new WSecurity.CSecurity(ref oTools);

                            if (!oSecurityCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.TASKS, iTask_Id, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.UPDATE_ACCESS, ref sErr))
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }

                    }

                    // iTskGeno takes the new key before it is compared with the first multi-update
                    // task's key below.
                    if (iGeno_key > 0)
                        iTskGeno = iGeno_key;

                    int iGenoMU = -1;

                    // iGenoMU is the classification of the first row in oDtTaskForMU. It stays -1
                    // when that table is missing, empty or lacks GENO_KEY.
                    if (oDtTaskForMU != null && oDtTaskForMU.Rows.Count > 0 && oDtTaskForMU.Columns.Contains("GENO_KEY"))
                    {
                        int.TryParse(oDtTaskForMU.Rows[0]["GENO_KEY"].ToString(), out iGenoMU);
                    }

                    if (oDTtemp != null && oDTtemp.Rows.Count > 0)
                    {
                        int iGenoKeyValue = -1;
                        int.TryParse(oDTtemp.Rows[0]["GENO_KEY"].ToString(), out iGenoKeyValue);
                        if (!bMultipleUpdate)
                        {

                            string[] sQuery = new string[1];
                            DataSet oDsResult = new DataSet();
                            int iGenoView = -2;

                            // Finds the selected view for the classification. The integer key is
                            // appended directly to the query text.
                            sQuery[0] = "*,SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS WHERE CUSTOMIZE_OBJECT=5 " +
                                "AND IS_SELECTED_VIEW=1 AND DISPLAY=1 AND GENO_KEY=" + iGenoKeyValue;

                            iRetvalue = oTools.GetData(oTools.Native, sQuery, ref oDsResult, ref sErr);
                            // A failed query throws, which is shown by the outer catch, and
                            // nothing below runs.
                            if (iRetvalue != 1)
                                throw new Exception(sErr);

                            // iGenoView stays -2 when no view row is found.
                            if (oDsResult != null && oDsResult.Tables.Count > 0 && oDsResult.Tables[0].Rows.Count > 0)
                                int.TryParse(oDsResult.Tables[0].Rows[0]["VIEW_ID"].ToString(), out iGenoView);



                            // bRestrict and bGetdefault are true only around the single-task
                            // reload. They are reset only when LoadTaskDetailsTab_Single returns
                            // normally.
                            bRestrict = true;
                            bGetdefault = true;
                            iRetvalue = LoadTaskDetailsTab_Single(iGenoKeyValue, iGenoView, ref sUICErr);
                            bRestrict = false;
                            bGetdefault = false;
                        }

                        // There are three multi-update cases. If the new key differs from the
                        // first task's key, the grid is reloaded. If it matches and every task
                        // shares it, the saved grid snapshot is restored. If it matches but the
                        // tasks are mixed, the grid is reloaded. For example, tasks with keys 5, 5
                        // and 7 and a chosen 5 give 2 matching rows out of 3, so the grid is
                        // reloaded.
                        if (bMultipleUpdate && iTskGeno != iGenoMU)//if multiple update
                        {
                            iCounter += 1;
                            // A snapshot of the current grid is taken before each reload, and
                            // iCounter counts the reloads.
                            oDStemp = ((DataView)gvTaskDetails.DataSource).ToTable();
                            iRetvalue = LoadTaskDetailsTab_Multiple(iGenoKeyValue, ref sUICErr);
                        }
                        else if (bMultipleUpdate && iTskGeno == iGenoMU && oDtTaskForMU.Select("GENO_KEY=" + iGenoMU).Length == oDtTaskForMU.Rows.Count)//cancel
                        {
                            // If nothing has been reloaded yet, the current grid becomes the
                            // snapshot, so restoring it leaves the grid as it is.
                            if (iCounter == 0)
                                oDStemp = ((DataView)gvTaskDetails.DataSource).ToTable();

                            if (oDStemp != null && oDStemp.Rows.Count > 0)
                            {
                                grdTaskProperties.DataSource = oDStemp;
                                gvTaskDetails.RefreshData();
                                gvTaskDetails.ExpandAllGroups();
                            }
                        }
                        else if (bMultipleUpdate && iTskGeno == iGenoMU && oDtTaskForMU.Select("GENO_KEY=" + iGenoMU).Length != oDtTaskForMU.Rows.Count)
                        {
                            iCounter += 1;
                            oDStemp = ((DataView)gvTaskDetails.DataSource).ToTable();
                            iRetvalue = LoadTaskDetailsTab_Multiple(iGenoKeyValue, ref sUICErr);
                        }

                        // Writes the display string and key from the first row of oDTtemp into the
                        // classification field.
                        SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oDTtemp.Rows[0]["GENEALOGY_STRING"].ToString(), ref sUICErr);
                        SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), oDTtemp.Rows[0]["GENO_KEY"].ToString(), ref sUICErr);

                        // Updates an open cell editor too, so it shows the new string instead of
                        // its old text.
                        if (gvTaskDetails.ActiveEditor != null)
                            gvTaskDetails.ActiveEditor.Text = oDTtemp.Rows[0]["GENEALOGY_STRING"].ToString();

                        gvTaskDetails.RefreshData();
                    }

                    #region Enable / Disable Fields
                    // Summary tasks have their document and group fields disabled. Other tasks
                    // have WBS_CODE and the weightage flag disabled. Nothing is re-enabled here.
                    if (iSummaryTask == (int)Shared.NucleusEnumerators.TaskType.SUMMARY)
                    {
                        SetValue("ACTUAL_DURATION", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("APR_REQ_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("GROUP_CODE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("GROUP_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                    else
                    {
                        SetValue("WBS_CODE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("IGNORE_CHILD_SUMMARY_WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);

                    }
                    #endregion Enable / Disable Fields

                    SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), iGeno_key, ref sUICErr);

                    //Empty in Custom Charecteristics
                    SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), string.Empty, ref sUICErr);
                    SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);


                    // Custom properties are reloaded only outside multiple update, and
                    // iTaskGenoChanges is set to 1 first.
                    if (GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                    {
                        if (!bMultiple_Update)
                        {
                            // The key was just set from an int, so it parses. A non-numeric value
                            // would throw a FormatException, which is shown as a warning.
                            int iGenKeye = Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                            iTaskGenoChanges = 1;
                            ShowTaskCustomProperties(iGenKeye);
                        }

                    }


                    // If no oDTtemp row has GENO_KEY equal to iGeno_key, indexing [0] throws, and
                    // the error is shown by the outer catch.
                    SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oDTtemp.Select("GENO_KEY=" + iGeno_key)[0]["GENEALOGY_STRING"].ToString(), ref sUICErr);

                    // Both queries run in one GetData call. Table 0 holds the classification's
                    // default settings. Table 1 counts objects linked to this task revision with
                    // LINK_TYPE 0.
                    sAryQry[0] = "*, " +
                                                    "SELECT DEF_DOC_GENO_KEY,IS_DOCUMENT_TASK,WORK_FLOW_TEAM_ID,WF_TEAM_NAME,DOC_NO_REQ_SCHE " +
                                                    " FROM DP_LEVEL_TASK DT " +
                                                    " LEFT JOIN WF_TEAM_MST TM ON DT.WORK_FLOW_TEAM_ID=TM.WF_TEAM_ID " +
                                                    " WHERE GENO_KEY = " + iGeno_key;

                    sAryQry[1] = "*,SELECT COUNT(*)AS 'ROWCOUNT' FROM WBS_OBJECTS WHERE LINK_TYPE=0 AND TASK_REV_NO=" + iTask_RevNo + " AND TASK_ID=" + iTask_Id;

                    iRetvalue = oTools.GetData(oTools.Native, sAryQry, ref odsCUserDefaultTasks, ref sErr);
                    if (iRetvalue != 1) throw new Exception(sErr);

                    // Defaults are offered, and the task row is updated, only when the
                    // classification has a DP_LEVEL_TASK row.
                    if (odsCUserDefaultTasks != null && odsCUserDefaultTasks.Tables.Count > 0 && odsCUserDefaultTasks.Tables[0].Rows.Count > 0)
                    {
                        // In multiple update, no prompt is shown and the defaults are skipped.
                        if (!bMultiple_Update && MessageBox.Show("Do you want to apply the default settings of this genealogy?",
                               oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            if (odsCUserDefaultTasks.Tables[1].Rows.Count > 0)
                            {
                                // Any linked object aborts applying the defaults. The
                                // classification change already written above stays in place.
                                if (int.Parse(odsCUserDefaultTasks.Tables[1].Rows[0]["ROWCOUNT"].ToString()) > 0)
                                {
                                    throw new Exception("Objects are already linked to the task. Cannot apply default settings.");
                                }
                            }

                            // If the task is a document task, the classification requires a
                            // document number, and DOC_NO is empty, the defaults can be applied
                            // only while the task status is NEW.
                            if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1"
                                && odsCUserDefaultTasks.Tables[0].Rows[0]["DOC_NO_REQ_SCHE"].ToString() == "1"
                                && GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length == 0)
                            {
                                if (iTaskStatus != (int)Shared.NucleusEnumerators.TaskStatus.NEW)
                                {
                                    throw new Exception("Task already scheduled/workflow initiated without document number reservation. " +
                                       "\nCannot apply the setting Document number required for scheduling document task");
                                }
                            }
                            // Only plain tasks take the classification's document-task setting.
                            if (iSummaryTask == (int)Shared.NucleusEnumerators.TaskType.TASK)
                            {
                                if (odsCUserDefaultTasks.Tables[0].Rows[0]["IS_DOCUMENT_TASK"].ToString() != string.Empty && Convert.ToInt32(odsCUserDefaultTasks.Tables[0].Rows[0]["IS_DOCUMENT_TASK"].ToString()) == (int)Shared.DocumentTask.Yes)
                                {
                                    // Throws when the form's task has any EOR or SUPPORT_DOC
                                    // objects, or any DEA_OBJECT, linked.
                                    if (!(oWBSFunctions.Task_Has_Objects(iTask_ID, Shared.NucleusEnumerators.Nucleus_Objects.EOR) <= 0 && oWBSFunctions.Task_Has_Objects(iTask_ID, Shared.NucleusEnumerators.Nucleus_Objects.SUPPORT_DOC) <= 0) || oWBSFunctions.Task_Has_Objects(iTask_ID, Shared.NucleusEnumerators.Nucleus_Objects.DEA_OBJECT) > 0)
                                    {
                                        throw new Exception("The task cannot be made document task as there are objects other than documents already linked. Please detach the other objects to make it a document task");

                                    }
                                    else
                                    {
                                        // Both branches enable the document number fields. Only
                                        // the IS_DOCUMENTTASK value differs between them.
                                        SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), "1", ref sUICErr);
                                        SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                    }
                                }
                                else
                                {
                                    SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                                    SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                    SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                    SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                }

                                // Runs after the document-task flag and field states have changed.
                                CheckChange();
                            }

                            //Documents
                            if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr).Trim().ToUpper().Equals("TRUE"))
                            {
                                // An empty or "0" default document key clears both the document
                                // classification string and its key.
                                if (odsCUserDefaultTasks.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString() != "" && odsCUserDefaultTasks.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString() != "0")
                                {
                                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), odsCUserDefaultTasks.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString(), ref sUICErr);
                                    // oDTtemp is reused for the document lookup. The string is
                                    // fetched only when GetSelectedGenealogy returns 1 with at
                                    // least one row.
                                    oDTtemp = null;
                                    if (oLevelTools.GetSelectedGenealogy(Shared.Enumerators.Objects.WBS, int.Parse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()), ref oDTtemp, ref sErr) == 1)
                                    {
                                        if (oDTtemp.Rows.Count > 0)
                                        {
                                            iRetvalue = oLevelTools.Get_Genealogy_String(Shared.Enumerators.Objects.WBS, int.Parse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()), ref sGenealogy_String, ref sErr);
                                            SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), sGenealogy_String.ToString(), ref sUICErr);
                                        }
                                    }
                                }
                                else
                                {
                                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);
                                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), string.Empty, ref sUICErr);
                                }
                            }
                            if (iSummaryTask == (int)Shared.NucleusEnumerators.TaskType.TASK)
                            {
                                // If the default workflow team differs from the one in txtWF.Tag
                                // and a workflow has started, the defaults abort. A null Tag skips
                                // this check.
                                if (txtWF.Tag != null && odsCUserDefaultTasks.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString() != txtWF.Tag.ToString())
                                {
                                    if (oWBSFunctions.HasWorkflow(iTask_ID, true) == 1)
                                    {
                                        throw new Exception("The workflow is already started, In order to apply the workflow of the new genealogy, Please flush the workflow and try again.");
                                    }
                                }

                                // bFound becomes true when the task's documents already have a
                                // workflow, or when another task sharing those documents has one.
                                if (iTask_ID > 0)
                                {
                                    if (oWBSFunctions.Task_Has_Objects(iTask_ID, Shared.Enumerators.WorkBreakdown.SelectedItem.DELIVERABLE_DOCUMENT) == 1)
                                    {
                                        Utilities.WBSPublicTools utilities = new Utilities.WBSPublicTools(ref oTools);

                                        if (oWBSFunctions.Documents_Has_WF(iTask_ID) == 1)
                                        {
                                            bFound = true;
                                        }
                                        else if ((iWFID = utilities.DocumentRelatedTaskHaveWF(Shared.NucleusEnumerators.Nucleus_Objects.TASKS, iTask_ID, ref bFound, ref sErr)) > 1)
                                        {
                                            // iWFID is the task sharing the documents whose
                                            // workflow runs; bFound stays true only when that is
                                            // another task.
                                            if (iWFID > 1 && iWFID != iTask_ID && bFound)
                                            {
                                                bFound = true;
                                            }
                                            else
                                                bFound = false;
                                        }
                                    }
                                }

                                // The default workflow is fetched only when no document workflow
                                // was found, IsDocWfAssignedToTask does not return -1, and no
                                // document workflow is assigned.
                                if (!bFound)
                                {
                                    bool bDocWfAssigned = false;
                                    if (IsDocWfAssignedToTask(ref bDocWfAssigned) != -1 && !bDocWfAssigned)
                                        GetDefaultWorkflow(false, true);
                                }

                                // Runs in the save direction, copying the grid's characteristic
                                // values back into oDsCharacters.
                                FillCustomProperty(iTask_ID, iTask_RevNo, oDsCharacters, 1);
                            }
                        }

                        // The chosen key and string are copied into oDrTaskRow where those columns
                        // exist. This happens whether or not the defaults were applied. GENO_KEY
                        // becomes 0 if the key does not parse.
                        if (GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != string.Empty)
                        {
                            int genoKey = 0;
                            if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("GENO_KEY"))
                            {
                                int.TryParse(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out genoKey);
                                oDrTaskRow["GENO_KEY"] = genoKey;
                            }

                            if (oDrTaskRow != null && oDrTaskRow.Table.Columns.Contains("GENEALOGY_STRING"))
                            {
                                oDrTaskRow["GENEALOGY_STRING"] = GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                            }
                        }
                    }
                }

                #endregion Select Genealogy

            }
            catch (Exception ex)
            {
                // Every exception ends here as a warning, including the validation messages thrown
                // above.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion METHODS
    }
}
