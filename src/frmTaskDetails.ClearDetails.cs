/*
 * Resets the task-details form to a blank new-task state and then fills it with defaults.
 * Clear_Details walks the form's controls, hands container controls and today's date to
 * ClearSubControls, and then writes default values into named fields through SetValue, choosing a
 * VALUE, KEY_FIELD or ENABLED column each time. It then picks a reference task genealogy key,
 * taken from the inherited personal-folder properties when iCalledFromPersonalFolder is 1 and
 * otherwise from the LevelTools default. With that key it loads the task genealogy string, the
 * document genealogy, the document-task flag and the default workflow. When opened from a personal
 * folder, it next copies inherited properties onto the form, matching some of them against
 * reference tables fetched in one batched query. Any exception is shown in a message box, and the
 * finally block restores the cursor and clears the status message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;

using Shared;
using DevExpress.XtraBars;
using System.Linq;
using System.Web.Services.Protocols;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.Data;
using DevExpress.XtraTreeList.Nodes.Operations;
using CheckList;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils.Frames;
using DevExpress.XtraRichEdit;
using DevExpress.XtraPrinting.BarCode.Native;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Layout;
using EPCBL;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Uses shared form state rather than parameters: oTools, oLevelTools, bIsSubTask,
        /// iCalledFromPersonalFolder, oDsPFProps2Inherit, bMultipleUpdate, bMultiple_Update,
        /// iOrder_ID, sGenealogyString and sUICErr. Errors are caught and shown to the user, not
        /// passed to the caller, so a failure part way through leaves every field set up to that
        /// point as it is.
        /// </summary>
        private void Clear_Details()
        {
            int iRetVal = -1;
            string sMessage = "";
            string sToday = "";
            

            string[] ssql = new string[2];
            // Stays -1 unless the inherited properties supply DOC_GENEALOGY_STRING. Any positive
            // value later overrides the document genealogy that comes from the task level.
            int iPFRefDocGenoKey = -1;

            DataRow[] drPropRow = null;

            // Reference task genealogy key. -1 means none has been chosen yet, and every test
            // below treats a value of 0 or less as "no key".
            int _iRefTaskGenokey = -1;
            DataSet dsCheck = null;
            DataTable dtGenealogySelected = new DataTable();
            bool _bIsDocTask = false;
            string sDocTaskMessage = string.Empty;
            // Kept apart from iRetVal so that a failing IsDocumentTask call is only logged and
            // does not throw like the other failed calls.
            int iDocTaskRetVal = 1;

            #region
            try
            {
                // Shows a status message while the form is cleared. The oTools.Msg() call with no
                // arguments in the finally block removes it again.
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                
                // Creates oLevelTools on first use, sharing oTools by reference. The genealogy,
                // document-task and default-genealogy calls below all depend on it.
                if (oLevelTools == null)
                    oLevelTools = new LevelManager.LevelTools(ref oTools);

                Cursor.Current = Cursors.WaitCursor;
                // Zero marks the form as holding no saved task. The tab check just after the
                // control loop reads this value.
                iTask_ID = 0;

                //Set TODAY's date
                iRetVal = oWBSFunctions.GetDate(ref sToday, ref sMessage);
                // sToday must be filled before the control loop, because ClearSubControls receives
                // it. If the date cannot be read, nothing on the form is cleared.
                if (iRetVal != (int)Enumerators.ReturnValues.RetSuccess) throw new Exception(sMessage);

                // Only the form's direct children are visited here. Any control with children is
                // handed to ClearSubControls, top-level Buttons without children are disabled, and
                // every other top-level leaf control is left unchanged.
                foreach (Control oControl in this.Controls)
                {
                    if (oControl.HasChildren)
                    {
                        ClearSubControls(oControl, sToday);
                    }
                    else
                    {
                        if (oControl is Button)
                        {
                            oControl.Enabled = false;
                        }
                    }
                }

                // The correspondence and related-item pages are shown only when iTask_ID is not
                // zero.
                if (iTask_ID == 0)
                {
                    xtpCorrespondence.PageVisible = false;
                    xtpRelatedItem.PageVisible = false;
                }
                else
                {
                    xtpCorrespondence.PageVisible = true;
                    xtpRelatedItem.PageVisible = true;
                }

                // Baseline values for a new task: custom schedule on, status key 0 shown as
                // Unscheduled, plan status Unscheduled, and revision, budgeted cost, weightage and
                // both contribution values all zero.
                SetValue("IS_CUST_SCH", UICustomizationDSColumns.VALUE.ToString(), "1", ref sUICErr);                

                SetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), "0", ref sUICErr);
                SetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), "Unscheduled", ref sUICErr);

                SetValue("PLAN_STATUS", UICustomizationDSColumns.VALUE.ToString(), "Unscheduled", ref sUICErr);

                SetValue("TASK_REVNO", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                SetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                SetValue("WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                SetValue("CONTRIBUTION_TO_PARENT", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);                
                // A new task has no progress, so percent completed is set to 0 and made read-only.
                // The same two values are written again later, after the reference genealogy is
                // loaded.
                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(),  0, ref sUICErr);
                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                // Priority key 0 is the default. An inherited PRIORITY property, when present,
                // replaces it further down.
                SetValue("PRIORITY", UICustomizationDSColumns.KEY_FIELD.ToString(), 0, ref sUICErr);

                
                // These buttons are enabled directly, whatever the control loop above did to them.
                btnOk.Enabled = true;
                btnApply.Enabled = true;

                // The task genealogy field stays editable so the user can pick a level other than
                // the one defaulted below.
                SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                btnCancel.Enabled = true;

                xtlRuleSet.Columns["RULE_DESCRIPTION"].OptionsColumn.AllowEdit = true;
                _iRefTaskGenokey = -1;

                // Subtasks skip the reference lookup entirely. _iRefTaskGenokey then stays -1, so
                // the whole block that needs a positive key is also skipped.
                if (!bIsSubTask)
                {
                    if (iCalledFromPersonalFolder == 1)
                    {
                        
                        // The inherited properties are rows of PROPERTY_NAME and PROPERTY_VALUE.
                        // Each lookup below uses only the first matching row.
                        if (oDsPFProps2Inherit != null && oDsPFProps2Inherit.Tables.Count > 0 && oDsPFProps2Inherit.Tables[0].Rows.Count > 0)
                        {
                            // The extra TABLE_ALIAS 'G2' condition narrows the GENEALOGY_STRING
                            // property to one alias. The return value of the parse call is not
                            // checked; the key test that follows decides whether a fallback is
                            // needed.
                            drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'GENEALOGY_STRING' AND TABLE_ALIAS= 'G2'");
                            if (drPropRow != null && drPropRow.Length > 0)
                            {
                                oTools.GetGenealogyInfo_FromGenoString(drPropRow[0]["PROPERTY_VALUE"].ToString(), ref _iRefTaskGenokey, ref sMessage);
                            }

                            // The document genealogy key found here is not applied yet. It wins
                            // over the level's default document genealogy later on, and it is also
                            // applied in the personal-folder block.
                            drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'DOC_GENEALOGY_STRING'");
                            if (drPropRow != null && drPropRow.Length > 0)
                            {
                                oTools.GetGenealogyInfo_FromGenoString(drPropRow[0]["PROPERTY_VALUE"].ToString(), ref iPFRefDocGenoKey, ref sMessage);
                            }
                        }
                    }

                    // Falls back to the system default task genealogy when no key came from the
                    // personal folder. A failed lookup throws and ends the clear.
                    if (_iRefTaskGenokey <= 0)
                    {
                        iRetVal = oLevelTools.GetDefaultTaskGenealogy(ref _iRefTaskGenokey, ref sMessage);
                        if (iRetVal != (int)Enumerators.ReturnValues.RetSuccess) throw new Exception(sMessage);
                    }
                }

                
                // Every step in this block needs a real genealogy key. For subtasks, or when no
                // default exists, the task genealogy string, document genealogy and document-task
                // flag all stay as cleared, and GetDefaultWorkflow is not called.
                if (_iRefTaskGenokey > 0)
                {
                    // The task tab is loaded from the reference genealogy only when one task is
                    // being edited. In a multiple update it is left untouched.
                    if (!bMultipleUpdate)
                        iRetVal = LoadTaskDetailsTab_Single(_iRefTaskGenokey, -2, ref sUICErr);
                    
                    // Stores the chosen key behind the genealogy field. The display string is
                    // written only after the genealogy is confirmed to exist.
                    SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), _iRefTaskGenokey, ref sUICErr);

                    // Sets percent completed to 0 and read-only again, whatever the tab load left
                    // behind.
                    SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), 0, ref sUICErr);
                    SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    dtGenealogySelected = new DataTable();
                    // When GetSelectedGenealogy fails, sMessage is thrown (see the else branch).
                    // When it succeeds but returns no rows, the genealogy display string and the
                    // document defaults are skipped without an error.
                    if (oLevelTools.GetSelectedGenealogy(Enumerators.Objects.Level, _iRefTaskGenokey,
                                        ref dtGenealogySelected, ref sMessage) == (int)Enumerators.ReturnValues.RetSuccess)
                    {
                        if (dtGenealogySelected.Rows.Count > 0)
                        {

                            iRetVal = oLevelTools.Get_Genealogy_String(Enumerators.Objects.Level,
                                                               _iRefTaskGenokey,
                                                               ref sGenealogyString,
                                                               ref sMessage);

                            SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), sGenealogyString.ToString(), ref sUICErr);


                            #region record found
                            // Reads the level task's workflow team, its default document genealogy
                            // key, and TRANS_WF. TRANS_WF is 1 when the team has at least one
                            // Transmission or Transmittal stage, for example 2 such stages gives a
                            // count of 2 > 0, so 1; with none it is 0. The LEFT JOIN still returns
                            // the task row when it has no team.
                            ssql[0] = "*, SELECT WORK_FLOW_TEAM_ID,WF_TEAM_NAME,DEF_DOC_GENO_KEY, " +
                             " CASE WHEN (SELECT COUNT(*) FROM  WF_TEAM_STAGE_DET WSD WHERE WSD.WF_TEAM_ID = WF.WF_TEAM_ID " +
                             " AND (STAGE_TYPE = " + (int)Enumerators.StageType.Transmission + " OR STAGE_TYPE = " + (int)Enumerators.StageType.Transmittal +
                             ")) > 0 THEN 1 ELSE 0 END TRANS_WF " +
                             " FROM DP_LEVEL_TASK LT " +

                            " LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = LT.WORK_FLOW_TEAM_ID " +


                            " WHERE GENO_KEY = " + _iRefTaskGenokey;

                            iRetVal = oTools.GetData(oTools.Native, ssql, ref dsCheck, ref sMessage);
                            if (iRetVal != (int)Enumerators.ReturnValues.RetSuccess) throw new Exception(sMessage);

                            // With no matching row the document genealogy stays as cleared. The
                            // document-task check below still runs.
                            if (dsCheck != null && dsCheck.Tables.Count > 0 && dsCheck.Tables[0].Rows.Count > 0)
                            {
                                int _iDefDocGenoKey = -1;
                                // TryParse writes 0 when the value cannot be parsed, so a NULL
                                // DEF_DOC_GENO_KEY (its ToString is "") gives 0 and the whole
                                // document default is skipped.
                                int.TryParse(dsCheck.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString(), out _iDefDocGenoKey);
                                if (_iDefDocGenoKey > 0)
                                {
                                    // Order matters: the level default is written first and a
                                    // positive personal-folder key overwrites it. For example,
                                    // level default 40 and personal key 75 leave 75 in the field.
                                    if (_iDefDocGenoKey > 0) SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), dsCheck.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString(), ref sUICErr);
                                    if (iPFRefDocGenoKey > 0) SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), iPFRefDocGenoKey.ToString(), ref sUICErr);

                                    dtGenealogySelected = new DataTable();
                                    // The key is read back from the field rather than a local
                                    // variable, so whichever of the two writes above won is used.
                                    // int.Parse throws on non-numeric text, and that goes to the
                                    // outer handler.
                                    if (oLevelTools.GetSelectedGenealogy(Enumerators.Objects.Document,
                                                        int.Parse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()),
                                                        ref dtGenealogySelected, ref sMessage) == (int)Enumerators.ReturnValues.RetSuccess)
                                    {
                                        if (dtGenealogySelected.Rows.Count > 0)
                                        {

                                            iRetVal = oLevelTools.Get_Genealogy_String(Enumerators.Objects.Document,
                                                                               int.Parse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()),
                                                                               ref sGenealogyString,
                                                                               ref sMessage);
                                            SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), sGenealogyString.ToString(), ref sUICErr);
                                        }
                                    }                                    
                                }
                            }
                            #endregion
                        }
                    }
                    else
                        throw new Exception(sMessage);

                    // Tells whether the reference level is a document task. On failure the message
                    // is only logged and the rest of the defaults still apply.
                    iDocTaskRetVal = oLevelTools.IsDocumentTask(_iRefTaskGenokey, ref _bIsDocTask, ref sDocTaskMessage);
                    if (iDocTaskRetVal == (int)Enumerators.ReturnValues.RetSuccess)
                    {
                        if (_bIsDocTask)
                        {
                            // IS_DOCUMENTTASK is set to 1 or 0 from the level. In both branches
                            // the document number fields are enabled here; the personal-folder
                            // block may still change that further down.
                            SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), "1", ref sUICErr);
                            SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        }
                        else
                        {
                            SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                            SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        }
                    }
                    else
                    {
                        // The log call has its own empty catch, so a failure while logging cannot
                        // abort the clear.
                        try
                        {
                            oTools.ErrorLog(sDocTaskMessage, sDocTaskMessage, "", this.Name, "WorkBreakDown");
                        }
                        catch
                        {
                        }
                    }


                    // The flag is 1 only around GetDefaultWorkflow(true, false) and is set back to
                    // 0 straight after, so other code that reads it sees 1 only during this call.
                    iDoNotCalculateBudgetted = 1;
                    GetDefaultWorkflow(true, false);
                    iDoNotCalculateBudgetted = 0;                    

                }

                

                // Runs after the level defaults, so inherited values override them. It also runs
                // for subtasks, which skipped the reference-genealogy block.
                if (iCalledFromPersonalFolder == 1)
                {
                    // Applies the personal-folder document genealogy again on its own. This covers
                    // cases where the block above did not run, such as subtasks, no reference key,
                    // or no DEF_DOC_GENO_KEY.
                    if (iPFRefDocGenoKey > 0)
                    {
                        SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), iPFRefDocGenoKey.ToString(), ref sUICErr);
                        dtGenealogySelected = new DataTable();
                        if (oLevelTools.GetSelectedGenealogy(Enumerators.Objects.Document,
                                            int.Parse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()),
                                            ref dtGenealogySelected, ref sMessage) == (int)Enumerators.ReturnValues.RetSuccess)
                        {
                            if (dtGenealogySelected.Rows.Count > 0)
                            {

                                iRetVal = oLevelTools.Get_Genealogy_String(Enumerators.Objects.Document,
                                                                   int.Parse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()),
                                                                   ref sGenealogyString,
                                                                   ref sMessage);
                                SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), sGenealogyString.ToString(), ref sUICErr);
                            }
                        }

                    }
                    


                    // Everything below reads the same inherited property table. A property that is
                    // missing leaves the default written earlier in place.
                    if (oDsPFProps2Inherit != null && oDsPFProps2Inherit.Tables.Count > 0 && oDsPFProps2Inherit.Tables[0].Rows.Count > 0)
                    {
                        // An inherited Yes enables the document number fields; any other value
                        // disables them. This decides whether the document numbers below get
                        // copied at all.
                        drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'IS_DOCUMENTTASK'");
                        if (drPropRow != null && drPropRow.Length > 0)
                        {
                            if (oTools.ConvertToInt(drPropRow[0]["PROPERTY_VALUE"].ToString().Trim()) == (int)Enumerators.YesNoFlag.Yes)
                            {
                                SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), "1", ref sUICErr);
                                SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                            else
                            {
                                SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                                SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                                SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                                SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                                SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                                SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            }
                        }

                        // A document number is copied only while its field is enabled. ENABLED is
                        // read back as text and compared with "TRUE" ignoring case, so for a
                        // non-document task the three numbers stay empty.
                        drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'CLIENT_DOC_NO'");
                        if (drPropRow != null && drPropRow.Length > 0)
                        {
                            if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr).ToUpper() == "TRUE")
                                SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), drPropRow[0]["PROPERTY_VALUE"].ToString(), ref sUICErr);                            
                        }
                        drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'VENDOR_DOC_NO'");
                        if (drPropRow != null && drPropRow.Length > 0)
                        {
                            if (GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr).ToUpper() == "TRUE")
                                SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), drPropRow[0]["PROPERTY_VALUE"].ToString().Trim(), ref sUICErr);
                        }
                        drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'DOC_NO'");
                        if (drPropRow != null && drPropRow.Length > 0)
                        {
                            if (GetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr).ToUpper() == "TRUE")
                                SetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), drPropRow[0]["PROPERTY_VALUE"].ToString().Trim(), ref sUICErr);
                        }

                        // Only an inherited Yes makes the task a milestone. Any other value stores
                        // 0.
                        drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'IS_MILESTONE'");
                        if (drPropRow != null && drPropRow.Length > 0)
                        {
                            if (oTools.ConvertToInt(drPropRow[0]["PROPERTY_VALUE"].ToString().Trim()) == (int)Enumerators.YesNoFlag.Yes)
                                SetValue("IS_MILESTONE", UICustomizationDSColumns.VALUE.ToString(), "1", ref sUICErr);
                            else
                                SetValue("IS_MILESTONE", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                        }

                        // Written the other way round to the milestone test: only an explicit No
                        // turns custom scheduling off, and any other value keeps 1.
                        drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'IS_CUST_SCH'");
                        if (drPropRow != null && drPropRow.Length > 0)
                        {
                            if (oTools.ConvertToInt(drPropRow[0]["PROPERTY_VALUE"].ToString().Trim()) == (int)Enumerators.YesNoFlag.No)
                                SetValue("IS_CUST_SCH", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                            else
                                SetValue("IS_CUST_SCH", UICustomizationDSColumns.VALUE.ToString(), "1", ref sUICErr);
                        }

                        // Inherited priority is converted to an int and stored as the priority
                        // key.
                        drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'PRIORITY'");
                        if (drPropRow != null && drPropRow.Length > 0)
                        {
                            SetValue("PRIORITY", UICustomizationDSColumns.KEY_FIELD.ToString(), oTools.ConvertToInt(drPropRow[0]["PROPERTY_VALUE"].ToString().Trim()), ref sUICErr);
                        }

                        // The workflow team is inherited by name. Its id and name are looked up
                        // and applied with reference type NONE, and then the users are reloaded.
                        // If no team row is found, the workflow already set stays in place.
                        drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'WF_TEAM_NAME'");
                        if (drPropRow != null && drPropRow.Length > 0)
                        {
                            Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
                            DataSet dsWF = null;
                            oWorkflow.GetTeamInfo(drPropRow[0]["PROPERTY_VALUE"].ToString().Trim(), ref dsWF, ref sMessage);
                            if (dsWF != null && dsWF.Tables.Count > 0 && dsWF.Tables[0].Rows.Count > 0)
                            {
                                SetClearWorkflow(dsWF.Tables[0].Rows[0]["WF_TEAM_ID"].ToString()
                                                , dsWF.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString()
                                                , (int)Enumerators.ReferenceType.NONE);
                                Get_UsersFromWorkflow();
                            }
                        }

                        // Eight reference queries run in one GetData call and come back as tables
                        // 0 to 7 in this order: origins, other units, vendors, customers,
                        // disciplines, approval codes, order areas, and order systems. Areas and
                        // systems are limited to iOrder_ID. Tables 1 to 4 alias their columns to
                        // CODE and NAME so one lookup can serve any of them.
                        string[] ssqlReferece = new string[8];
                        ssqlReferece[0] = "*,SELECT * FROM DOC_ORG_MSTR";                        
                        ssqlReferece[1] = "*,SELECT OTHER_UNIT_CODE CODE, OTHER_UNIT_NAME NAME FROM OTHUNIT_HDR_MSTR";
                        ssqlReferece[2] = "*,SELECT VENDOR_CODE CODE, VENDOR_NAME NAME FROM VENDOR_HDR_MST";
                        ssqlReferece[3] = "*,SELECT CUSTOMER_CODE CODE, NAME FROM CUSTOMER_MSTR";
                        ssqlReferece[4] = "*,SELECT DISPLN_CODE CODE, DISPLN_NAME NAME FROM DISCIPLINE_MSTR";
                        ssqlReferece[5] = "*,SELECT * FROM DOC_APR_REQ_CODES_MSTR";
                        ssqlReferece[6] = "*,SELECT ORD_AREA_ID AREACODE_ID,AREA_CODE,AREA_DESCRIPTION,FILTER_TASK_RES_AREA FROM ORDER_AREA " +
                                          " INNER JOIN ORDER_MASTER ON ORDER_AREA.ORDER_ID=ORDER_MASTER.ORDER_ID " +
                                          " WHERE ORDER_MASTER.ORDER_ID = " + iOrder_ID;
                        ssqlReferece[7] = "*, SELECT  ORDER_SYSTEM.ORD_SYS_ID,ORDER_SYSTEM.ORD_SYS_ID STRUCTURE_ID,ORDER_SYSTEM.ORDER_ID,ORDER_SYSTEM.PART_ID, " +
                            "ORDER_SYSTEM.SI_NO,ORDER_SYSTEM.SYSTEM_CODE, ORDER_SYSTEM.DESCRIPTION,PART_GROUP_MSTR.PART_GENO_KEY, " +
                            " GENEALOGY.GENEALOGY_STRING,ORDER_SYSTEM.UOM, ORDER_SYSTEM.QTY,PART_GROUP_MSTR.GROUP_CODE,PART_GROUP_MSTR.GROUP_DESC," +
                            "ORDER_SYSTEM.FILTER_TASK_RES_SYSTEM,OM.ORDER_DESCRIPTION " +
                            " FROM   ORDER_SYSTEM INNER JOIN  " +
                            " PART_GROUP_MSTR ON  ORDER_SYSTEM.SYSTEM_CODE = PART_GROUP_MSTR.GROUP_CODE" +
                            " LEFT JOIN GENEALOGY ON PART_GROUP_MSTR.PART_GENO_KEY=GENEALOGY.GENO_KEY " +
                            " INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID=ORDER_SYSTEM.ORDER_ID " +
                            " WHERE (ORDER_SYSTEM.ORDER_ID=" + iOrder_ID + ")";

                        System.Data.DataSet dsReferences = new System.Data.DataSet();
                        System.Data.DataRow[] drFilterRow = null;
                        // Throws only when GetData returns a negative value and a message is
                        // present. Otherwise processing goes on with whatever tables came back,
                        // and each access below first checks Tables.Count.
                        if (oTools.GetData(oTools.Native, ssqlReferece, ref dsReferences, ref sMessage) < 0 && sMessage.Length > 0) throw new System.Exception(sMessage);
                        if (dsReferences != null && dsReferences.Tables.Count > 0)
                        {
                            #region AD-HOC DETAILS
                            drFilterRow = null;
                            // The origin row is matched by numeric ID in table 0. Its code then
                            // decides which table holds the origin name: OTHER_UNIT uses table 1,
                            // VENDORS table 2, CUSTOMERS table 3, DISCIPLINE table 4. Any other
                            // origin code leaves ORIGIN_NAME unset.
                            drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'DOC_ORGIN_CODE'");
                            if (drPropRow != null && drPropRow.Length > 0)
                            {
                                if (dsReferences.Tables[0].Rows.Count > 0)
                                {
                                    int iOriginCode = oTools.ConvertToInt(drPropRow[0]["PROPERTY_VALUE"].ToString().Trim());
                                    drFilterRow = dsReferences.Tables[0].Select("ID = " + iOriginCode);

                                    if (drFilterRow != null && drFilterRow.Length > 0)
                                    {
                                        SetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), drFilterRow[0]["ID"].ToString(), ref sUICErr);
                                        SetValue("DOC_ORG_DESC", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["DESCR"].ToString(), ref sUICErr);

                                        drFilterRow = null;
                                        drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'ORGIN_NAME_CODE'");
                                        if (drPropRow != null && drPropRow.Length > 0)
                                        {
                                            if (iOriginCode == (int)Enumerators.SearchFunctions.OTHER_UNIT)
                                            {
                                                if (dsReferences.Tables.Count > 1 && dsReferences.Tables[1].Rows.Count > 0)
                                                {
                                                    // Single quotes are doubled for the DataTable.Select
                                                    // expression. For example, the inherited code AB'C
                                                    // becomes the filter CODE = 'AB''C'.
                                                    drFilterRow = dsReferences.Tables[1].Select("CODE = '" + drPropRow[0]["PROPERTY_VALUE"].ToString().Trim().Replace("'", "''") + "'");
                                                }
                                            }
                                            else if (iOriginCode == (int)Enumerators.SearchFunctions.VENDORS)
                                            {
                                                if (dsReferences.Tables.Count > 2 && dsReferences.Tables[2].Rows.Count > 0)
                                                {                                                    
                                                    drFilterRow = dsReferences.Tables[2].Select("CODE = '" + drPropRow[0]["PROPERTY_VALUE"].ToString().Trim().Replace("'", "''") + "'");
                                                }
                                            }
                                            else if (iOriginCode == (int)Enumerators.SearchFunctions.CUSTOMERS)
                                            {
                                                if (dsReferences.Tables.Count > 3 && dsReferences.Tables[3].Rows.Count > 0)
                                                {                                                    
                                                    drFilterRow = dsReferences.Tables[3].Select("CODE = '" + drPropRow[0]["PROPERTY_VALUE"].ToString().Trim().Replace("'", "''") + "'");
                                                }
                                            }
                                            else if (iOriginCode == (int)Enumerators.SearchFunctions.DISCIPLINE)
                                            {
                                                if (dsReferences.Tables.Count > 4 && dsReferences.Tables[4].Rows.Count > 0)
                                                {                                                    
                                                    drFilterRow = dsReferences.Tables[4].Select("CODE = '" + drPropRow[0]["PROPERTY_VALUE"].ToString().Trim().Replace("'", "''") + "'");
                                                }
                                            }

                                            // drFilterRow was reset to null before this lookup, so
                                            // a row from an earlier lookup can never fill
                                            // ORIGIN_NAME.
                                            if (drFilterRow != null && drFilterRow.Length > 0)
                                            {
                                                SetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), drFilterRow[0]["CODE"].ToString(), ref sUICErr);
                                                SetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["NAME"].ToString(), ref sUICErr);
                                            }
                                        }
                                    }
                                }
                            }

                            drFilterRow = null;
                            // Copies the approval requirement code and its description from table
                            // 5 when the inherited code matches one there.
                            drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'APR_REQ_CODE'");
                            if (drPropRow != null && drPropRow.Length > 0)
                            {
                                if (dsReferences.Tables.Count > 5 && dsReferences.Tables[5].Rows.Count > 0)
                                {
                                    drFilterRow = dsReferences.Tables[5].Select("APR_REQ_CODE = '" + drPropRow[0]["PROPERTY_VALUE"].ToString().Trim().Replace("'", "''") + "'");
                                    if (drFilterRow != null && drFilterRow.Length > 0)
                                    {
                                        SetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), drFilterRow[0]["APR_REQ_CODE"].ToString(), ref sUICErr);
                                        SetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["APR_REQ_DESC"].ToString(), ref sUICErr);
                                    }
                                }
                            }

                            drFilterRow = null;
                            // The area is matched by AREA_CODE when that property exists, and
                            // otherwise by AREA_DESCRIPTION. If an AREA_CODE is present but
                            // matches nothing, the description is not tried.
                            drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'AREA_CODE'");
                            if (drPropRow != null && drPropRow.Length > 0)
                            {
                                if (dsReferences.Tables.Count > 6 && dsReferences.Tables[6].Rows.Count > 0)
                                {
                                    drFilterRow = dsReferences.Tables[6].Select("AREA_CODE = '" + drPropRow[0]["PROPERTY_VALUE"].ToString().Trim().Replace("'", "''") + "'");
                                }
                            }
                            else
                            {
                                drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'AREA_DESCRIPTION'");
                                if (drPropRow != null && drPropRow.Length > 0)
                                {
                                    if (dsReferences.Tables.Count > 6 && dsReferences.Tables[6].Rows.Count > 0)
                                    {
                                        drFilterRow = dsReferences.Tables[6].Select("AREA_DESCRIPTION = '" + drPropRow[0]["PROPERTY_VALUE"].ToString().Trim().Replace("'", "''") + "'");
                                    }
                                }
                            }

                            if (drFilterRow != null && drFilterRow.Length > 0)
                            {
                                // The area key stores AREACODE_ID, which is the ORD_AREA_ID alias.
                                // The code is trimmed; the description is stored as it is.
                                SetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), drFilterRow[0]["AREACODE_ID"].ToString(), ref sUICErr);
                                SetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["AREA_CODE"].ToString().Trim(), ref sUICErr);
                                SetValue("AREA_DESCRIPTION", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["AREA_DESCRIPTION"].ToString(), ref sUICErr);

                                // FILTER_TASK_RES_AREA is read from the first row of the area
                                // table. When it is 1 and this is not a multiple update, the
                                // workflow users are loaded again after the area is set.
                                if (!bMultiple_Update && dsReferences.Tables[6].Columns.Contains("FILTER_TASK_RES_AREA") && oTools.ConvertToInt(dsReferences.Tables[6].Rows[0]["FILTER_TASK_RES_AREA"].ToString()) == 1)
                                {
                                    Get_UsersFromWorkflow();
                                }
                            }

                            drFilterRow = null;
                            // The group uses the same pattern against table 7: match by GROUP_CODE
                            // when that property exists, otherwise by GROUP_DESC.
                            drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'GROUP_CODE'");
                            if (drPropRow != null && drPropRow.Length > 0)
                            {
                                if (dsReferences.Tables.Count > 7 && dsReferences.Tables[7].Rows.Count > 0)
                                {
                                    drFilterRow = dsReferences.Tables[7].Select("GROUP_CODE = '" + drPropRow[0]["PROPERTY_VALUE"].ToString().Trim().Replace("'", "''") + "'");
                                }
                            }
                            else
                            {
                                drPropRow = oDsPFProps2Inherit.Tables[0].Select("PROPERTY_NAME = 'GROUP_DESC'");
                                if (drPropRow != null && drPropRow.Length > 0)
                                {
                                    if (dsReferences.Tables.Count > 7 && dsReferences.Tables[7].Rows.Count > 0)
                                    {
                                        drFilterRow = dsReferences.Tables[7].Select("GROUP_DESC = '" + drPropRow[0]["PROPERTY_VALUE"].ToString().Trim().Replace("'", "''") + "'");
                                    }
                                }
                            }

                            if (drFilterRow != null && drFilterRow.Length > 0)
                            {                                
                                // The group key stores STRUCTURE_ID, which the query aliases from
                                // ORD_SYS_ID. The part number, quantity, unit, serial number,
                                // description and part genealogy all come from the same system
                                // row.
                                SetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), drFilterRow[0]["STRUCTURE_ID"].ToString(), ref sUICErr);
                                SetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["GROUP_CODE"].ToString(), ref sUICErr);
                                SetValue("GROUP_DESC", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["GROUP_DESC"].ToString(), ref sUICErr);
                                SetValue("PART_NO", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["PART_ID"].ToString(), ref sUICErr);
                                SetValue("QTY", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["QTY"].ToString(), ref sUICErr);
                                SetValue("UOM", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["UOM"].ToString(), ref sUICErr);
                                SetValue("SI_NO", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["SI_NO"].ToString(), ref sUICErr);                                
   
                                SetValue("PART_DESCR", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["DESCRIPTION"].ToString(), ref sUICErr);
                                SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), drFilterRow[0]["GENEALOGY_STRING"].ToString(), ref sUICErr);

                                // The part genealogy key is passed as the column object itself,
                                // not as a string.
                                SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), drFilterRow[0]["PART_GENO_KEY"], ref sUICErr);

                                // Works like the area check: FILTER_TASK_RES_SYSTEM is taken from
                                // the first row of the system table, and a value of 1 reloads the
                                // workflow users unless this is a multiple update.
                                if (!bMultiple_Update && dsReferences.Tables[7].Columns.Contains("FILTER_TASK_RES_SYSTEM") && oTools.ConvertToInt(dsReferences.Tables[7].Rows[0]["FILTER_TASK_RES_SYSTEM"].ToString()) == 1)
                                {
                                    Get_UsersFromWorkflow();
                                }
                            }
                            #endregion
                        }
                    }
                }
                // Runs after all inheritance, so the sheet number is enabled only when the final
                // DOC_NO, trimmed, is not empty.
                if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                {
                    SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                }
                else
                {
                    SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }

                // Hides the tabs that apply to existing tasks. The timeline page is also removed
                // from the tab collection, not just hidden.
                xtpRelationship.Hide();
                xtpRelatedItem.Hide();
                xtpOldTaskRevisions.Hide();
                xtpTimeline.Hide();
                xtcTaskProperties.TabPages.Remove(xtpTimeline);

                // Puts focus on the task name row, ready for input.
                SelectRow("TASK_NAME");

                // Resets the modified-date markers so the new task starts with no start or finish
                // date edits recorded.
                iModifiedFinishDate = 0;
                iModifiedStartDate = 0;
            }
            catch (Exception exp)
            {
                // Shows exceptions from any step here, including a failed date read, query or
                // int.Parse. Fields already set before the failure keep their values.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Always runs: clears the status message, restores the default cursor and releases
                // the local strings and query array.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                sToday = null;
                sMessage = null;
                ssql = null;                
            }
            #endregion
        }
    }
}
