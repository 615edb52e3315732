/*
 * Event handlers and helpers for a task details form. The Next button moves an index, shared with
 * the Previous button, through the rows of oDsShowWorkflow and sends each row to a manual workflow
 * view or to a preview. Other helpers build a FIELD_NAME/VALUE lookup table from UI customization
 * values and copy inherited custom characteristic values. The three finish-date editors share one
 * pattern: when the date part changes, that day's calendar for iOrder_ID replaces the time with
 * its end time, and the result is kept in a form field. A space on an empty editor, and each key
 * release, push the time to the end of the day; a legend box can be dragged inside the workflow
 * split container, and most failures go to oTools.ErrorLog with failures of the logging itself
 * swallowed.
 */
#region Namespaces

using System;
using System.Web;
using System.Data;
using System.Windows;
using System.Windows.Forms;
using System.Globalization;

using Shared;
using WSecurity;
using WSecurity.SecurityMgr;
using WSecurity.Shared;
using WMsg;
using Lassalle.Flow;
using StarTrackerException;

using WBizLogics;
using Document;
using DocumentObject;
using Link;
using FileManager;

using LevelMgr;

using MOM;

using CheckList;
using CustomProperties;
using DocGen;
using FileOperations.ExcelHelper.Shared;
using FileOperations;
using WorkspaceCustomer;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Services;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTab;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Forms;
using DevExpress.XtraRichEdit.Import.Rtf;

using Nucleus_GateWay;

using WorkGroupMessenger;
using WorkTeamMember;
using WorkGroup;
using Participant;
using Wrench_Editor_Control;
using DevExpress.XtraPivotGrid;
using WrenchCommon;
using WorkBreakdown.Properties.Designer;
using Wrench_Editor_Control_Pivot;
using WrenchSpaceAssociation;
using WrenchUnitAssociationUI;
using WrenchObject;
using Utilities;
using Document.Transmittal;

#endregion

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        #region --- Methods ---

        /// <summary>
        /// Advances iNextPrevious by one row and shows that row. The index is shared with the
        /// Previous button, so both buttons move through the same position in oDsShowWorkflow.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            int iObjectId = -1;
            string sTypeOfObject = string.Empty;
            string sObjectName= string.Empty;
            string sSheetNumber = string.Empty;
            string sDescription = string.Empty;
            try
            {
                afWFPreview.Items.Clear();

                // A negative index counts as 0 before the step, so from -1 or from 0 the next row
                // shown is row 1.
                if (iNextPrevious < 0) iNextPrevious = 0;
                iNextPrevious = iNextPrevious + 1;
                // Past the end the step is undone and nothing new is shown; with 3 rows and the
                // index at 2, the test 3 >= 3 sends it back to 2.
                if (iNextPrevious >= oDsShowWorkflow.Tables[0].Rows.Count)
                {
                    iNextPrevious = iNextPrevious - 1;
                    return;
                }

                if (oDsShowWorkflow != null && oDsShowWorkflow.Tables.Count > 0 &&
                        oDsShowWorkflow.Tables[0].Rows.Count > 0)
                {
                    // Reset so that a row without the WF_TEAM_ID or OBJECT_GUID_UNGUIDED column
                    // leaves -1. Where the column exists but its text does not parse, TryParse
                    // writes 0, and 0 picks the manual branch.
                    iGuidedUnguided = -1;
                    iWorkflowTeamId = -1;

                    if (oDsShowWorkflow.Tables[0].Columns.Contains("WF_TEAM_ID"))
                        int.TryParse(oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["WF_TEAM_ID"].ToString(), out iWorkflowTeamId);
                    if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_GUID_UNGUIDED"))
                        int.TryParse(oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["OBJECT_GUID_UNGUIDED"].ToString(), out iGuidedUnguided);
                    // 0 sends the row's object to ShowMannualWorkflow, 1 hands the row index and
                    // the whole data set to ShowPreview, and any other value shows nothing new.
                    if (iGuidedUnguided == 0)
                    {
                        if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_ID"))
                            int.TryParse(oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["OBJECT_ID"].ToString(), out iObjectId);
                        if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_TYPE"))
                            sTypeOfObject = oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["OBJECT_TYPE"].ToString();

                        // Only DOC rows read name, sheet number and description. A TSK row passes
                        // the still empty object name with a blank sheet and description, and
                        // other object types call nothing.
                        if (sTypeOfObject == "DOC")
                        {
                            if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_NAME"))
                                sObjectName = oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["OBJECT_NAME"].ToString();

                            if (oDsShowWorkflow.Tables[0].Columns.Contains("SHEET_NO"))
                                sSheetNumber = oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["SHEET_NO"].ToString();

                            if (oDsShowWorkflow.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                                sDescription = oDsShowWorkflow.Tables[0].Rows[iNextPrevious]["DOC_DESCRIPTION"].ToString();
                            ShowMannualWorkflow(iObjectId, sTypeOfObject, sObjectName, sSheetNumber, sDescription, iWorkflowTeamId, iNextPrevious);
                        }
                        else if (sTypeOfObject == "TSK")
                        {
                            ShowMannualWorkflow(iObjectId, sTypeOfObject, sObjectName, "", "", iWorkflowTeamId, iNextPrevious);
                        }
                    }
                    else if (iGuidedUnguided == 1)
                    {
                        ShowPreview(iNextPrevious, oDsShowWorkflow);
                    }
                    // Next stays usable until the last row is shown; with 4 rows it is disabled at
                    // index 3.
                    if (iNextPrevious == oDsShowWorkflow.Tables[0].Rows.Count - 1)
                        btnNext.Enabled = false;
                    else
                        btnNext.Enabled = true;
                }
                // Previous is turned on once the index passes row 0; this handler never turns it
                // off.
                if (iNextPrevious > 0)
                    btnPrevious.Enabled = true;


            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnNext_Click", Name, "Workbreakdown");
                }
                catch
                {
                    // ignored
                }

            }
        }

        
       /// <summary>
       /// Has an empty body, so the data set passed by reference comes back unchanged.
       /// </summary>
       private void ShowWorkflowOnLoad(ref DataSet oDsWorkflowLoad)
        {

        }

        /// <summary>
        /// Keeps a one-table lookup of FIELD_NAME to VALUE and writes three entries from values
        /// read by GetValue: AREA_CODE from AREA_CODE, SYSTEM_CODE from GROUP_CODE, and
        /// ORGIN_NAME_CODE from the KEY_FIELD of ORIGIN_NAME. An existing entry keeps its old VALUE
        /// when the source is blank after trimming; a new entry is then added with VALUE left
        /// DBNull. Each step ends in AcceptChanges, so no row holds pending change state.
        /// </summary>
        private void MapFields(ref DataSet oDsMapField)
        {
            DataRow dr = null;
            
            try
            {
                // A null or table-less set is built here; because the parameter is ref, a null
                // passed in comes back as the new set. A set that already has a table but no
                // FIELD_NAME key makes Rows.Find throw, which is logged and stops the mapping.
                if (oDsMapField == null || oDsMapField.Tables.Count == 0)
                {
                    if (oDsMapField == null)
                        oDsMapField = new DataSet();
                    oDsMapField.Tables.Add();
                    oDsMapField.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsMapField.Tables[0].Columns.Add("VALUE", typeof(string));
                    oDsMapField.AcceptChanges();
                    // The primary key on FIELD_NAME is what lets Rows.Find look entries up below
                    // and keeps one row per field name.
                    oDsMapField.Tables[0].PrimaryKey = new DataColumn[] { oDsMapField.Tables[0].Columns["FIELD_NAME"] };
                    oDsMapField.AcceptChanges();
                }

                // Find returns null when no entry exists yet, which decides between updating the
                // row in place and adding a new one.
                dr = oDsMapField.Tables[0].Rows.Find("AREA_CODE");
                if (dr != null)
                {
                    // GetValue is called again for the write, and every call reports its errors
                    // through the shared sUICErr.
                    if(GetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length>0)
                    {
                        dr["VALUE"] = GetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim();
                    }
                    
                    oDsMapField.AcceptChanges();
                }
                else
                {
                    DataRow drColumns = oDsMapField.Tables[0].NewRow();
                    drColumns["FIELD_NAME"] = "AREA_CODE";
                    if (GetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                    {
                        drColumns["VALUE"] = GetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim();
                    }
                    oDsMapField.Tables[0].Rows.Add(drColumns);
                    oDsMapField.AcceptChanges();
                }


                dr = oDsMapField.Tables[0].Rows.Find("SYSTEM_CODE");
                if (dr != null)
                {
                    if (GetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                    {
                        dr["VALUE"] = GetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim();
                    }
                    oDsMapField.AcceptChanges();
                }
                else
                {
                    DataRow drColumns = oDsMapField.Tables[0].NewRow();
                    drColumns["FIELD_NAME"] = "SYSTEM_CODE";
                    if (GetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                    {
                        drColumns["VALUE"] = GetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim();
                    }
                    oDsMapField.Tables[0].Rows.Add(drColumns);
                    oDsMapField.AcceptChanges();
                }

                dr = oDsMapField.Tables[0].Rows.Find("ORGIN_NAME_CODE");
                if (dr != null)
                {
                    // The entry is written only when the untrimmed KEY_FIELD is non-empty; the
                    // stored value is the trimmed key, not the VALUE column.
                    if (GetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Trim().Length >= 0 &&
                        GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                    {
                        dr["VALUE"] = GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim();
                    }
                    oDsMapField.AcceptChanges();
                }
                else
                {
                    DataRow drColumns = oDsMapField.Tables[0].NewRow();
                    drColumns["FIELD_NAME"] = "ORGIN_NAME_CODE";
                    if (GetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Trim().Length >= 0 &&
                        GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                    {
                        drColumns["VALUE"] = GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim();
                    }
                    oDsMapField.Tables[0].Rows.Add(drColumns);
                    oDsMapField.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "MapFields", Name, "Workbreakdown");
                }
                catch
                {
                    // ignored
                }
            }
        }

        #endregion

        private void ridteActStDt_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch
            {
                // ignored
            }
        }

        private void ridteActFinDt_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch
            {
                // ignored
            }
        }

        private void xtpNotes_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clearing AcceptButton stops Enter in the remarks box from clicking the form's default
        /// button; txtRemarks_Leave puts btnOk back.
        /// </summary>
        private void txtRemarks_Enter(object sender, EventArgs e)
        {
            try
            {
                AcceptButton = null;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "txtRemarks_Enter", Name, "WorkBreakDown");
                }
                catch
                {
                    // ignored
                }
            }
        }

        private void txtRemarks_Leave(object sender, EventArgs e)
        {
            try
            {
                // Restores btnOk as the button that Enter clicks once focus leaves the remarks
                // box.
                AcceptButton = btnOk;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "txtRemarks_Leave", Name, "WorkBreakDown");
                }
                catch
                {
                    // ignored
                }
            }
        }

      

     

        /// <summary>
        /// Copies inherited values into custom characteristics, but only for operation modes None,
        /// InsertAfter and InsertBefore and only when iCalledFromPersonalFolder is 1. Each
        /// oDsPFProps2Inherit row with TABLE_ALIAS CUSTOM_OBJECT_CHAR_DETAILS gives its
        /// PROPERTY_VALUE to the first oDsCharacters row whose FIELD_NAME equals its PROPERTY_NAME.
        /// Properties with no matching field are skipped, and empty or missing tables on either
        /// side leave the characters untouched.
        /// </summary>
        private void PopulateCustomCharFromPFRules(ref DataSet oDsCharacters)
        {
            try
            {
                if (eOperationMode == OperationMode.None || eOperationMode == OperationMode.InsertAfter ||
                    eOperationMode == OperationMode.InsertBefore)
                {
                    if (iCalledFromPersonalFolder == 1)
                    {
                        if (oDsPFProps2Inherit != null &&
                            oDsPFProps2Inherit.Tables.Count > 0 &&
                            oDsPFProps2Inherit.Tables[0].Rows.Count > 0)
                        {
                            if (oDsCharacters != null &&
                                oDsCharacters.Tables.Count > 0 &&
                                oDsCharacters.Tables[0].Rows.Count > 0)
                            {
                                // The filter picks only the inherited rows that belong to custom
                                // characteristics; rows for other table aliases are ignored.
                                DataRow[] drOldChar = oDsPFProps2Inherit.Tables[0].Select("TABLE_ALIAS = 'CUSTOM_OBJECT_CHAR_DETAILS'");
                                if (drOldChar != null && drOldChar.Length > 0)
                                {
                                    DataRow[] drNewChar = null;
                                    for (int i = 0; i < drOldChar.Length; i++)
                                    {
                                        // Single quotes are doubled for the filter syntax, so a
                                        // name such as Owner's Ref becomes FIELD_NAME = 'Owner''s
                                        // Ref'.
                                        drNewChar = oDsCharacters.Tables[0].Select("FIELD_NAME = '" + drOldChar[i]["PROPERTY_NAME"].ToString().Replace("'", "''") + "'");
                                        if (drNewChar != null && drNewChar.Length > 0)
                                        {
                                            drNewChar[0]["CHAR_VALUE"] = drOldChar[i]["PROPERTY_VALUE"];
                                            // Accepting the row makes the copied value its
                                            // original value, so later change tracking does not
                                            // see it as a user edit.
                                            drNewChar[0].AcceptChanges();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "PopulateCustomCharFromPFRules", Name, "WBS");
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// For task status 0 or 1, an empty workflow text box shows a message and stops; in every
        /// other case CallWorkflowFunctions runs.
        /// </summary>
        private void lklShowWorkflow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (iTaskStatus == 0 || iTaskStatus == 1)
                {
                    if (txtWF.Text == null || txtWF.Text.ToString() == string.Empty)
                    {

                        MessageBox.Show(MsgManager.GetMessage("M_17250"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiShowWF_LinkClicked", Name, "WorkBreakDown");
                }
                catch
                {
                    // ignored
                }

            }
            // Sits outside the try, so it also runs after an exception in the check above has been
            // logged.
            CallWorkflowFunctions();
        }

        /// <summary>
        /// Starts a legend drag by storing the press position, which is measured relative to the
        /// legend box itself.
        /// </summary>
        private void gbLegend_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                bLegendMouseDown = true;
                eLegendX = e.X;
                eLegendY = e.Y;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "gbLegend_MouseDown", Name, "Workflow");
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Moves the legend by the offset between the current and the pressed position. Both are
        /// measured inside the box that moves, so the offset stays the cursor's travel; pressed at
        /// (10, 5) and now at (14, 8), the box shifts 4 right and 3 down.
        /// </summary>
        private void gbLegend_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bLegendMouseDown == true)
                {
                    gbLegends.Left = gbLegends.Left + (e.X - eLegendX);
                    gbLegends.Top = gbLegends.Top + (e.Y - eLegendY);
                    // Each edge check snaps the box back inside and ends the drag, so the user
                    // must press again to keep moving it.
                    if (gbLegends.Left < afWFPreview.Left)
                    {
                        gbLegends.Left = splitContainerWorkflow.Left;
                        bLegendMouseDown = false;
                    }
                    if (gbLegends.Top < splitContainerWorkflow.Top)
                    {
                        gbLegends.Top = splitContainerWorkflow.Top;
                        bLegendMouseDown = false;
                    }
                    if (gbLegends.Right > splitContainerWorkflow.Left + splitContainerWorkflow.Width)
                    {
                        // On the right edge the box is placed its own width in from the container
                        // width; a container 600 wide with a legend 150 wide gives Left 450.
                        gbLegends.Left = splitContainerWorkflow.Width - gbLegends.Width;
                        bLegendMouseDown = false;
                    }
                    if (gbLegends.Bottom > splitContainerWorkflow.Top + splitContainerWorkflow.Height)
                    {
                        gbLegends.Top = splitContainerWorkflow.Height - gbLegends.Height;
                        bLegendMouseDown = false;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "gbLegend_MouseMove", Name, "Workflow");
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Ends any drag, so later mouse moves without a pressed button leave the legend in place.
        /// </summary>
        private void gbLegend_MouseUp(object sender, MouseEventArgs e)
        {
            bLegendMouseDown = false;
        }

        private void txtTaskName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "txtTaskName_Validating", Name, "WBS");
                }
                catch
                {
                    // ignored
                }
            }
        }

       

        private void splitContainer7_Panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void nudCustWeight_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When the date part changes, asks GetCalendarDetailsOfTheDay for that day and iOrder_ID.
        /// On OK with at least one row, the new value is replaced with the first row's END_TIME or,
        /// when that is blank, its DAY_END_TIME. A change of time alone on the same day skips the
        /// lookup and keeps the typed time, and the final value is parsed into
        /// odttimePlanFinishDate.
        /// </summary>
        private void ridtePlanFinDt_EditValueChanging(object sender, ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oPivotAssoc = new Nucleus_GateWay.cUtilities(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus eReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;
            string sErrDescription = string.Empty;
            int iRetVal = -1;
            DataSet oDsNonCalendarDays = new DataSet();
            DateTime dt = new DateTime();
            DateTime dtPrevValue = new DateTime();
            try
            {
                // A null NewValue throws here, and the empty catch below then leaves both the edit
                // and odttimePlanFinishDate as they were.
                DateTime.TryParse(e.NewValue.ToString(), out dt);
                // With no old value, dtPrevValue stays at DateTime.MinValue, so the first date
                // entered always triggers the lookup.
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtPrevValue);

                if (dtPrevValue.Date != dt.Date)
                {
                    eReturnCode = oPivotAssoc.GetCalendarDetailsOfTheDay(dt, iOrder_ID, ref oDsNonCalendarDays, ref sErrDescription);
                    if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        if (oDsNonCalendarDays != null && oDsNonCalendarDays.Tables.Count > 0 &&
                            oDsNonCalendarDays.Tables[0].Rows.Count > 0)
                        {
                            // Only the first calendar row is read, and END_TIME wins over
                            // DAY_END_TIME when both are filled.
                            if (oDsNonCalendarDays.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime dtEndTime;
                                DateTime.TryParse(oDsNonCalendarDays.Tables[0].Rows[0]["END_TIME"].ToString(), out dtEndTime);
                                    // Written as text in the dd-MMM-yyyy HH:mm pattern, so any
                                    // seconds are dropped.
                                    e.NewValue = dtEndTime.ToString("dd-MMM-yyyy HH:mm");

                            }
                            else if (oDsNonCalendarDays.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime dtEndTime;
                                DateTime.TryParse(oDsNonCalendarDays.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out dtEndTime);
                                    e.NewValue = dtEndTime.ToString("dd-MMM-yyyy HH:mm");
                            }
                        }
                    }
                }
                // A value that does not parse sets the field to DateTime.MinValue, because
                // TryParse writes the default on failure.
                DateTime.TryParse(e.NewValue.ToString(), out odttimePlanFinishDate);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same calendar lookup as the planned finish editor, with the result kept in
        /// odttimeForcastFinishDate.
        /// </summary>
        private void ridteForCastFinDt_EditValueChanging(object sender, ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oPivotAssoc = new Nucleus_GateWay.cUtilities(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus eReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;
            string sErrDescription = string.Empty;
            int iRetVal = -1;
            DataSet oDsNonCalendarDays = new DataSet();
            DateTime dt = new DateTime();
            DateTime dtPrevValue = new DateTime();
            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out dt);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtPrevValue);

                if (dtPrevValue.Date != dt.Date)
                {
                    eReturnCode = oPivotAssoc.GetCalendarDetailsOfTheDay(dt, iOrder_ID, ref oDsNonCalendarDays, ref sErrDescription);
                    if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        if (oDsNonCalendarDays != null && oDsNonCalendarDays.Tables.Count > 0 &&
                            oDsNonCalendarDays.Tables[0].Rows.Count > 0)
                        {
                            if (oDsNonCalendarDays.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime dtEndTime;
                                DateTime.TryParse(oDsNonCalendarDays.Tables[0].Rows[0]["END_TIME"].ToString(), out dtEndTime);
                                    e.NewValue = dtEndTime.ToString("dd-MMM-yyyy HH:mm");

                            }
                            else if (oDsNonCalendarDays.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime dtEndTime;
                                DateTime.TryParse(oDsNonCalendarDays.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out dtEndTime);
                                e.NewValue = dtEndTime.ToString("dd-MMM-yyyy HH:mm");
                            }
                        }
                    }
                }
                DateTime.TryParse(e.NewValue.ToString(), out odttimeForcastFinishDate);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same calendar lookup as the other finish editors, but the end time is formatted with
        /// oTools.sLocalDateTimeFormat under en-US culture, and the result is kept in
        /// odttimeInternalFinishDate.
        /// </summary>
        private void ridteIntFinDt_EditValueChanging(object sender, ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oPivotAssoc = new Nucleus_GateWay.cUtilities(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus eReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;
            string sErrDescription = string.Empty;
            int iRetVal = -1;
            DataSet oDsNonCalendarDays = new DataSet();
            DateTime dt = new DateTime();
            DateTime dtPrevValue = new DateTime();
            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out dt);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtPrevValue);

                if (dtPrevValue.Date != dt.Date)
                {
                    eReturnCode = oPivotAssoc.GetCalendarDetailsOfTheDay(dt, iOrder_ID, ref oDsNonCalendarDays, ref sErrDescription);
                    if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        if (oDsNonCalendarDays != null && oDsNonCalendarDays.Tables.Count > 0 &&
                            oDsNonCalendarDays.Tables[0].Rows.Count > 0)
                        {
                            if (oDsNonCalendarDays.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime dtEndTime;
                                DateTime.TryParse(oDsNonCalendarDays.Tables[0].Rows[0]["END_TIME"].ToString(), out dtEndTime);
                                    // The en-US culture fixes the month names and separators the
                                    // pattern produces, whatever the machine's culture is.
                                    e.NewValue = Convert.ToDateTime(oDsNonCalendarDays.Tables[0].Rows[0]["END_TIME"]).ToString(oTools.sLocalDateTimeFormat, CultureInfo.CreateSpecificCulture("en-US"));

                            }
                            else if (oDsNonCalendarDays.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime dtEndTime;
                                DateTime.TryParse(oDsNonCalendarDays.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out dtEndTime);
                                    e.NewValue = Convert.ToDateTime(oDsNonCalendarDays.Tables[0].Rows[0]["DAY_END_TIME"]).ToString(oTools.sLocalDateTimeFormat, CultureInfo.CreateSpecificCulture("en-US")); 
                            }
                        }
                    }
                }
                DateTime.TryParse(e.NewValue.ToString(), out odttimeInternalFinishDate);
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Passes the new value to DocumentTools.SetTimeToEndOfDay and replaces it only when that
        /// call returns true; otherwise the user's value stands.
        /// </summary>
        private void SetFinishTimeToEndOfDay(ChangingEventArgs e)
        {
            try
            {
                Utilities.DocumentTools Util = new Utilities.DocumentTools(ref oTools);
                DateTime dtEndOfDay = new DateTime();
                if (Util.SetTimeToEndOfDay(e.NewValue, ref dtEndOfDay))
                    e.NewValue = dtEndOfDay;
            }
            catch(Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SetFinishTimeToEndOfDay", Name, "WorkBreakdown");
                }
                catch
                {
                    // ignored
                }

            }
        }

        /// <summary>
        /// The three finish-date KeyPress handlers all share SetFinishTimeToEndOfDay_OnSpacePress.
        /// </summary>
        private void ridtePlanFinDt_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                SetFinishTimeToEndOfDay_OnSpacePress(sender, e);
            }
            catch
            {
                // ignored
            }
        }

        private void ridteForCastFinDt_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                SetFinishTimeToEndOfDay_OnSpacePress(sender, e);
            }
            catch
            {
                // ignored
            }
        }

        private void ridteIntFinDt_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                SetFinishTimeToEndOfDay_OnSpacePress(sender, e);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// A space typed into an empty editor, where EditValue is null or DBNull, fills in today at
        /// 23:59:59. Marking the key handled keeps the space out of the text, and a sender that is
        /// not a DateEdit throws and is logged.
        /// </summary>
        private void SetFinishTimeToEndOfDay_OnSpacePress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == ' ' && ((sender as DateEdit).EditValue == null || (sender as DateEdit).EditValue == DBNull.Value))
                {
                    DateEdit dtEdit = sender as DateEdit;
                    // Cutting to the date and adding 23 hours, 59 minutes and 59 seconds gives the
                    // last whole second of today; pressed at 14:20, the editor gets today
                    // 23:59:59.
                    DateTime dtCurDateTime = DateTime.Now;
                    dtCurDateTime=dtCurDateTime.Date;
                    dtCurDateTime=dtCurDateTime.AddHours(23);
                    dtCurDateTime=dtCurDateTime.AddMinutes(59);
                    dtEdit.EditValue = dtCurDateTime.AddSeconds(59);
                    e.Handled = true;
                }
            }
            catch(Exception ex)
            {
                try 
	            {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SetFinishTimeToEndOfDay_OnSpacePress", Name, "WorkBreakdown");
	            }
	            catch
	            {
                    // ignored
	            }
            }
        }

        /// <summary>
        /// The three finish-date KeyUp handlers all share SetFinishTimeToEndOfDay_OnKeyUp and leave
        /// the key unhandled on failure.
        /// </summary>
        private void ridtePlanFinDt_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                SetFinishTimeToEndOfDay_OnKeyUp(sender, e);
            }
            catch
            {
                e.Handled = false;
            }
        }

        private void ridteForCastFinDt_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                SetFinishTimeToEndOfDay_OnKeyUp(sender, e);
            }
            catch
            {
                e.Handled = false;
            }
        }

        private void ridteIntFinDt_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                SetFinishTimeToEndOfDay_OnKeyUp(sender, e);
            }
            catch
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// After every key release, the editor's current text goes to
        /// DocumentTools.SetTimeToEndOfDay. EditValue is replaced only when that call returns true;
        /// otherwise the typed text is left alone.
        /// </summary>
        private void SetFinishTimeToEndOfDay_OnKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                Utilities.DocumentTools Util = new Utilities.DocumentTools(ref oTools);
                DateTime dt = new DateTime();
                if (Util.SetTimeToEndOfDay((sender as DateEdit).Text, ref dt))
                    (sender as DateEdit).EditValue = dt;
            }
            catch (Exception ex)
            {
                e.Handled = false;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SetFinishTimeToEndOfDay_OnKeyUp", Name, "WorkBreakdown");
                }
                catch
                {
                    // ignored
                }

            }
        }
        
    }
}
