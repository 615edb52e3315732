/*
 * Loads one sub task's record into the task details form and sets which of the form's controls
 * stay editable. DisplaySubTaskDetails reads the WBS_DETAILS row for iParent_ID, together with its
 * joined lookup names, then clears the form. It writes each value into the UI customization fields
 * through SetValue and reads them back with GetValue. Its last step calls SelectRow so the details
 * grid focuses the TASK_NAME row. DisableSubControls and DisableDocumentProperties lock or unlock
 * controls based on form state (iTaskStatus, iCalledFromWS, eOperationMode) and on the workflow
 * stage status passed in. TaskStatusCaption turns iTaskStatus into display text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using LevelManager;
using WSecurity;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region CustomFunctions

        /// <summary>
        /// Selects and focuses the grid row whose FIELD_NAME matches sFieldName, then switches to
        /// the task details tab. The match is found in the underlying table, then located among the
        /// view's row handles, because the view's order and filtering can differ from the table's.
        /// Any exception, such as a DataSource that is not a DataView, is swallowed and leaves the
        /// selection as it was.
        /// </summary>
        private void SelectRow(string sFieldName)
        {
            try
            {
                if (gvTaskDetails.DataSource != null)
                {
                    gvTaskDetails.ClearSelection();
                    // The name is upper-cased and trimmed before matching, so " task_name" finds
                    // the row whose FIELD_NAME is "TASK_NAME". Only the first matching row is
                    // used.
                    DataRow[] dRow = ((DataView)gvTaskDetails.DataSource).Table.Select("FIELD_NAME = '" + sFieldName.ToUpper().Trim() + "'");

                    if (dRow.Length != 0)
                    {
                        int r = -1;
                        // If no handle holds the row, for example because the view filters it out,
                        // the loop ends with r equal to RowCount and the range check below skips
                        // the selection.
                        for (r = 0; r < gvTaskDetails.RowCount; r++)
                        {
                            if (gvTaskDetails.GetDataRow(r) == dRow[0])
                            {
                                break;
                            }
                        }

                        if (r >= 0 && r < gvTaskDetails.RowCount)
                        {
                            gvTaskDetails.SelectRow(r);
                            gvTaskDetails.FocusedRowHandle = r;
                        }
                    }
                    // The tab switches whenever the grid has a data source, even when no row
                    // matched.
                    this.xtcTaskProperties.SelectedTabPage = xtpTaskDetails;
                    
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Loads the task with id iParent_ID into the form as a sub task. It fills task, document,
        /// system, part, origin and area fields, and falls back to the task level's default
        /// document workflow when the task has no document genealogy of its own. Start and end
        /// times are appended to a timing file. Errors are shown in a warning box instead of being
        /// thrown.
        /// </summary>
        private void DisplaySubTaskDetails()
        {
            // A failure to write the timing file is ignored, so logging can never stop the load.
            // The matching end-time line is written at the end of the method.
            try { System.IO.File.AppendAllText(System.Windows.Forms.Application.StartupPath + "\\\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails \r\nEVENT : DisplaySubTaskDetails \r\nOBJECT NAME : " + this.Text + "  \r\nStart Time : " + System.DateTime.Now + "\r\n"); }
            catch { }

            DataRow oRows;
            int iStatus = -1;
            DataTable dt = null;
            string sErr = "";
            string AreaDesc = string.Empty;
            string AreaCode = string.Empty;
            // A local LevelTools used only for the task-level lookups below. It is released in the
            // finally block and is separate from the oLevelTools field used for the
            // default-workflow branch.
            LevelTools oTaskLevelTools = new LevelTools(ref oTools);
            DataSet dsItem = new DataSet();
            string[] sFields = new string[1];
            DataSet dsTemp = new DataSet();
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                Cursor.Current = Cursors.WaitCursor;
                // One row per task: WBS_DETAILS is inner-joined to its header and left-joined to
                // every lookup, so a missing lookup gives empty columns instead of dropping the
                // row. HAS_DOCUMENT counts WBS_OBJECTS rows for the task with OBJECT_TYPE and
                // LINK_TYPE 0, and ROW_STATUS is always the constant 'O'.
                sFields[0] = @"*, SELECT  WH.ORDER_ID, WD.TASK_ID, WD.WBS_ID, WD.TASK_REVNO, WD.SLNO, WD.PARENT_ID, WD.TASK_NAME,WD.STATUS,  
                                WD.FORECAST_START_DATE, WD.FORECAST_FINISH_DATE,WD.ACT_START_DATE, WD.ACT_FINISH_DATE, WD.INTR_START_DATE, 
                                WD.INTR_FINISH_DATE, WD.FORCAST_DATE, WD.MEETING_DATE,WD.PLAN_START_DATE,WD.PLAN_FINISH_DATE,
                                WD.DOC_CREATED_ON,WD.PERCENT_COMPLETED,WD.REMARKS, WD.WF_TEAM_ID, WD.PRIORITY, WD.STATUS_UPDATE_METHOD,
                                WD.IS_MILESTONE, WD.IS_CUST_SCH, WD.IS_EXPORTABLE, WD.IS_DOCUMENTTASK, WD.IS_SUMMARY, WD.CUST_WEIGHTAGE, 
                                WD.CONTRIBUTION_TO_PROJECT,WD.BUDGETED_COST, WD.KEY_TASK_ID, WD.BASELINE_START_DATE, WD.BASELINE_FINISH_DATE, 
                                WD.BASELINE_DURATION,WD.CHECKLIST_ID, WD.DOC_GENO_KEY,WD.GENO_KEY, WD.PART_GENO_KEY,
                                GLP.GENEALOGY_STRING AS PART_GENEALOGY_STRING, WD.DOC_ORGIN_CODE,WD.ORGIN_NAME_CODE, 
                                WD.ORGIN_NAME_CODE + '(' + ORIGIN.ORIGIN_NAME + ')' ORIGIN_NAME , WD.CONSTRAINT_START, 
                                WD.CONSTRAINT_FINISH, WD.CONSTRAINT_CREATED_BY, WD.APR_REQ_CODE, WD.DOC_NO,WD.SHEET_NO, WD.VENDOR_DOC_NO, 
                                WD.CLIENT_DOC_NO, WD.TASK_CHAR_GROUP_ID,WD.SYSTEM_ID, WD.APP_STATUS_CODE, WD.LAST_EDITED_BY,
                                WD.LAST_EDITED_ON, WD.RECIVE_BACK_ON , WD.APPROVED_BY, WD.APPROVED_ON,WD.CLOSED_BY,  WD.CLOSED_ON, 
                                WD.IS_DELAYED, WD.TASK_LEVEL, WD.TASK_CODE, WD.WORK_PERCENT,WD.WBS_CODE,OS.SI_NO, OS.SYSTEM_CODE, OS.UOM, OS.QTY, 
                                OS.PART_ID,PGM.GROUP_DESC, OS.DESCRIPTION AS PART_DESCR,PGL.GENEALOGY_STRING AS SYS_PART_GENEALOGY_STRING,
                                (SELECT COUNT(*) FROM WBS_OBJECTS WHERE TASK_ID=WD.TASK_ID AND OBJECT_TYPE = 0 AND LINK_TYPE = 0 ) AS HAS_DOCUMENT,
                                WF_TEAM_NAME, GENEALOGY.GENEALOGY_STRING,
                                GL1.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, APR_REQ_DESC, DOC_ORG_MSTR.DESCR AS DOC_ORG_DESC, 
                                CHT.DESCR AS CHECK_LIST_DESC, WD.AREACODE_ID, OA.AREA_CODE, OA.AREA_DESCRIPTION,NEXT_MAND_DATE,
                                'O' AS ROW_STATUS, WD.ACT_START_DATE_MANUAL,WD. ACT_FINISH_DATE_MANUAL,
                                ORDER_MASTER.ORDER_NO, ORDER_MASTER.PROJECT_ENQUIRY  
                                FROM WBS_DETAILS WD  
                                INNER JOIN WBS_HEADER WH ON WH.WBS_ID=WD.WBS_ID 
                                LEFT OUTER JOIN ORDER_MASTER ON ORDER_MASTER.ORDER_ID = WH.ORDER_ID
                                LEFT OUTER JOIN WF_TEAM_MST ON WD.WF_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID 
                                LEFT OUTER JOIN GENEALOGY ON GENEALOGY.GENO_KEY = WD.GENO_KEY 
                                LEFT OUTER JOIN GENEALOGY GL1 ON GL1.GENO_KEY = WD.DOC_GENO_KEY 
                                LEFT OUTER JOIN GENEALOGY GLP ON GLP.GENO_KEY = WD.PART_GENO_KEY 
                                LEFT OUTER JOIN DOC_APR_REQ_CODES_MSTR ON DOC_APR_REQ_CODES_MSTR.APR_REQ_CODE = WD.APR_REQ_CODE 
                                LEFT OUTER JOIN DOC_ORG_MSTR ON DOC_ORG_MSTR.ID= WD.DOC_ORGIN_CODE 
                                LEFT OUTER JOIN CHKL_TRN_HDR CHT ON CHT.CHKL_TRN_ID= WD.CHECKLIST_ID 
                                LEFT OUTER JOIN ORDER_SYSTEM  OS ON OS.ORD_SYS_ID =  WD.SYSTEM_ID 
                                LEFT OUTER JOIN PART_GROUP_MSTR  PGM ON OS.SYSTEM_CODE = PGM.GROUP_CODE 
                                LEFT OUTER JOIN ORDER_AREA OA ON OA.ORD_AREA_ID = WD.AREACODE_ID AND OA.ORDER_ID = WH.ORDER_ID 
                                LEFT OUTER JOIN GENEALOGY PGL ON PGM.PART_GENO_KEY=PGL.GENO_KEY 
                                LEFT OUTER JOIN ORIGIN ON ORIGIN.ORIGIN_CODE = WD.ORGIN_NAME_CODE AND ORIGIN.ORIGIN = WD.DOC_ORGIN_CODE                                
                                WHERE WD.TASK_ID= " + iParent_ID;
                // A status other than 1 only shows a warning. Whether anything is loaded is
                // decided by the row check below.
                iStatus = oTools.GetData(oTools.Native, sFields, ref dsItem, ref sErr);
                if (iStatus != 1)
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1358"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if ((dsItem != null) && (dsItem.Tables.Count > 0) && (dsItem.Tables[0].Rows.Count > 0))
                {
                    // Only the first row is used. When the query returns no rows, the form is left
                    // untouched, though the finally block and the end-time log still run.
                    oRows = dsItem.Tables[0].Rows[0];
                    // The sub-task flag is raised before Clear_Details, so that call and
                    // everything after it run with the flag already set.
                    bIsSubTask = true;
                    Clear_Details();
                    // A DBNull GENO_KEY converts to an empty string, so the empty check also
                    // covers a null column.
                    if (oRows["GENO_KEY"] != null && oRows["GENO_KEY"].ToString().Trim() != string.Empty)
                    {
                        // A non-numeric key makes Convert.ToInt32 throw. A lookup status other
                        // than 1 throws with sErr. Both reach the outer catch and abort the rest
                        // of the load.
                        if (oTaskLevelTools.GetSelectedGenealogy(Shared.Enumerators.Objects.Task, Convert.ToInt32(oRows["GENO_KEY"].ToString().Trim()), ref dt, ref sErr) == 1)
                        {
                            int iTaskGenoKey = -1;
                            int.TryParse(oRows["GENO_KEY"].ToString().Trim(), out iTaskGenoKey);
                            // The single-task tab is reloaded only when not in multiple-update
                            // mode. bRestrict and bGetdefault are raised just for the duration of
                            // that call.
                            if (!bMultipleUpdate)
                            {
                                
                                    bRestrict = true;
                                    bGetdefault = true;
                                    iStatus = LoadTaskDetailsTab_Single(iTaskGenoKey, -2, ref sUICErr);
                                    bRestrict = false;
                                    bGetdefault = false;
                               
                            }
                            // Genealogy lookups keep the display text in VALUE and the numeric key
                            // in KEY_FIELD. Later code reads the key back from KEY_FIELD, so both
                            // must be written.
                            SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oRows["GENEALOGY_STRING"].ToString(), ref sUICErr);
                            SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), oRows["GENO_KEY"].ToString(), ref sUICErr);
                            SetValue("PARENT_WBS_CODE", UICustomizationDSColumns.VALUE.ToString(), oRows["WBS_CODE"].ToString(), ref sUICErr);
                            // For summary tasks, the document flag and the document number fields
                            // follow IsDocumentTask for the task genealogy key just stored above.
                            if (iSummaryTask == 1)
                            {
                                bool isdoc = false;
                                if (oTaskLevelTools.IsDocumentTask(Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()), ref isdoc, ref sErr) == 1)
                                {
                                    if (isdoc)
                                    {
                                        SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), "1", ref sUICErr);
                                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                        SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                        SetValue("APR_REQ_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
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
                                else
                                {
                                    // A failed IsDocumentTask lookup is only logged, and the load
                                    // continues. The inner try keeps a logging failure from
                                    // aborting it.
                                    try { oTools.ErrorLog(sErr, sErr, "", this.Name, "WorkBreakDown"); }
                                    catch { }
                                }
                            }
                        }
                        else
                            throw new Exception(sErr);
                    }
                    // The key is always copied. iOldDocGenokey is updated only for a non-empty
                    // key, so it keeps its earlier value when the task has no document genealogy.
                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), oRows["DOC_GENO_KEY"].ToString(), ref sUICErr);
                    if (oRows["DOC_GENO_KEY"].ToString().Length > 0)
                        iOldDocGenokey = Convert.ToInt32(oRows["DOC_GENO_KEY"].ToString());
                    // When a document key exists, it is first validated through
                    // GetSelectedGenealogy. Only then is the joined genealogy string from the
                    // query shown, and a failed validation throws.
                    if ((GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr)) != null && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != string.Empty)
                    {
                        dt = null;
                        if (oTaskLevelTools.GetSelectedGenealogy(Shared.Enumerators.Objects.Document, Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()), ref dt, ref sErr) == 1)
                        {
                            SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oRows["DOC_GENEALOGY_STRING"].ToString(), ref sUICErr);
                        }
                        else
                            throw new Exception(sErr);
                    }

                    // && binds inside the second operand, so the test is: key null, or (key empty
                    // and task key non-empty). Example: document key "" with task key "12" enters
                    // the block, while document key "" with task key "" skips it.
                    if ((GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) == null || (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() == string.Empty) && (GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != string.Empty)))
                    {
                        string[] sTables = new string[1];
                        string sWorkflowErr = string.Empty;
                        int iWorkflowStatus = -1;
                        DataSet dsWorkflow = null;
                        int iTaskGenoKeyValue = -1;
                        // TryParse sets the out value to 0 on failure, so an unparsable task key
                        // queries GENO_KEY = 0 rather than -1.
                        int.TryParse(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out iTaskGenoKeyValue);
                        // Reads the task level's default workflow team and default document
                        // genealogy. TRANS_WF is 1 when the team has any stage with STAGE_TYPE 2
                        // or 3, otherwise 0.
                        sTables[0] = "*, SELECT WORK_FLOW_TEAM_ID,WF_TEAM_NAME,DEF_DOC_GENO_KEY, " +
                                     " CASE WHEN (SELECT COUNT(*) FROM  WF_TEAM_STAGE_DET WSD WHERE WSD.WF_TEAM_ID = WF.WF_TEAM_ID " +
                                     " AND (STAGE_TYPE = 2 OR STAGE_TYPE = 3))>0 THEN 1 ELSE 0 END TRANS_WF " +
                                     " FROM DP_LEVEL_TASK LT " +
                                     " LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = LT.WORK_FLOW_TEAM_ID " +
                                     " WHERE GENO_KEY = " + iTaskGenoKeyValue;

                        iWorkflowStatus = oTools.GetData(oTools.Native, sTables, ref dsWorkflow, ref sWorkflowErr);
                        if (iWorkflowStatus == 1)
                        {
                            if ((dsWorkflow != null) && (dsWorkflow.Tables.Count > 0) && (dsWorkflow.Tables[0].Rows.Count > 0))
                            {
                                // Both an empty value and "0" count as no default document.
                                if (dsWorkflow.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString().Trim() != "" && dsWorkflow.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString().Trim() != "0")// if task has defalut workflow set document properties to default values.
                                {
                                    // The default document key is stored before GetDefaultWorkflow
                                    // runs, so the field already holds it during that call.
                                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), dsWorkflow.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString(), ref sUICErr);
                                    dt = new DataTable();
                                    GetDefaultWorkflow(true, false);
                                    // The oLevelTools field is created only on first use and then
                                    // kept on the form.
                                    if (oLevelTools == null)
                                        oLevelTools = new LevelTools(ref oTools);
                                    if (oLevelTools.GetSelectedGenealogy(Shared.Enumerators.Objects.Document, int.Parse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()), ref dt, ref sErr) == 1)
                                    {
                                        // The display text here comes from Get_Genealogy_String
                                        // into sGenealogyString, not from the first query, because
                                        // the default key was not part of that query's join.
                                        if (dt.Rows.Count > 0)
                                        {
                                            iWorkflowStatus = oLevelTools.Get_Genealogy_String(Enumerators.Objects.Document, int.Parse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()), ref sGenealogyString, ref sErr);
                                            SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), sGenealogyString.ToString(), ref sUICErr);
                                        }
                                    }
                                }
                                else
                                {
                                    // With no default document, only the display text is blanked.
                                    // The key field keeps whatever value it had.
                                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);
                                }
                            }
                            else // if task not have workflow remove document workflow.
                            {
                                SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);
                            }
                        }
                        else
                        {
                            SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);
                        }
                    }


                    // The remaining lookups follow the same pattern: code or id into KEY_FIELD,
                    // readable text into VALUE.
                    SetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), oRows["SYSTEM_ID"].ToString(), ref sUICErr);
                    SetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), oRows["SYSTEM_CODE"].ToString(), ref sUICErr);
                    SetValue("PART_NO", UICustomizationDSColumns.VALUE.ToString(), oRows["PART_ID"].ToString(), ref sUICErr);
                    SetValue("QTY", UICustomizationDSColumns.VALUE.ToString(), oRows["QTY"].ToString(), ref sUICErr);
                    SetValue("UOM", UICustomizationDSColumns.VALUE.ToString(), oRows["UOM"].ToString(), ref sUICErr);
                    SetValue("SI_NO", UICustomizationDSColumns.VALUE.ToString(), oRows["SI_NO"].ToString(), ref sUICErr);
                    SetValue("PART_DESCR", UICustomizationDSColumns.VALUE.ToString(), oRows["PART_DESCR"].ToString(), ref sUICErr);
                    SetValue("GROUP_DESC", UICustomizationDSColumns.VALUE.ToString(), oRows["GROUP_DESC"].ToString(), ref sUICErr);
                    SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oRows["SYS_PART_GENEALOGY_STRING"].ToString(), ref sUICErr);
                    SetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), oRows["DOC_ORGIN_CODE"].ToString(), ref sUICErr);
                    SetValue("DOC_ORG_DESC", UICustomizationDSColumns.VALUE.ToString(), oRows["DOC_ORG_DESC"].ToString(), ref sUICErr);
                    SetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), oRows["APR_REQ_CODE"].ToString(), ref sUICErr);
                    SetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), oRows["APR_REQ_DESC"].ToString(), ref sUICErr);
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), oRows["ORGIN_NAME_CODE"].ToString(), ref sUICErr);
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), oRows["ORIGIN_NAME"].ToString(), ref sUICErr);
                    SetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), oRows["AREACODE_ID"].ToString(), ref sUICErr);
                    SetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), oRows["AREA_CODE"].ToString(), ref sUICErr);
                    SetValue("AREA_DESCRIPTION", UICustomizationDSColumns.VALUE.ToString(), oRows["AREA_DESCRIPTION"].ToString(), ref sUICErr);
                    // Get_OrginName is called only when both the document origin code and the
                    // origin name code are non-empty.
                    if (GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "" && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "")
                        Get_OrginName(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());

                    // Once values are loaded, the modified-date counters return to zero and Apply
                    // is disabled, while OK stays available.
                    iModifiedFinishDate = 0;
                    iModifiedStartDate = 0;
                    btnApply.Enabled = false;
                    btnOk.Enabled = true;
                    // Leaves the details grid focused on the task name row.
                    SelectRow("TASK_NAME");
                }
            }
            catch (Exception Ex)
            {
                // The exception is not rethrown, so the cleanup in finally and the end-time log
                // still run.
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs on every path, so the status message and wait cursor set at the start are
                // always reset.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oRows = null;
                dt = null;
                sErr = null;
                oTaskLevelTools = null;
            }
            try { System.IO.File.AppendAllText(System.Windows.Forms.Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + System.DateTime.Now + "\r\n"); }
            catch { }
        }

        /// <summary>
        /// Maps iTaskStatus 0 to 4 to a status caption. Any other value, such as -1 or 5, gives an
        /// empty string.
        /// </summary>
        private string TaskStatusCaption()
        {
            string sCaption = "";
            if (iTaskStatus == 0)
                sCaption = "UNSCHEDULED";
            else if (iTaskStatus == 1)
                sCaption = "SCHEDULED";
            else if (iTaskStatus == 2)
                sCaption = "WIP";
            else if (iTaskStatus == 3)
                sCaption = "ISSUED";
            else if (iTaskStatus == 4)
                sCaption = "COMPLETED";
            
            return sCaption;
        }

        /// <summary>
        /// Walks the control tree under oCtrl and locks controls. Nothing is changed only when the
        /// task status is 0 or below, iCalledFromWS is not 1 and the form is not in View mode.
        /// Example: status 2 locks everything, while status 0 in an edit mode not opened from WS
        /// leaves every control as it was. Controls are never re-enabled here, and exceptions are
        /// swallowed.
        /// </summary>
        private void DisableSubControls(System.Windows.Forms.Control oCtrl)
        {
            try
            {
                foreach (System.Windows.Forms.Control ctrl in oCtrl.Controls)
                {
                    // Containers are recursed into rather than disabled themselves. NumericUpDown
                    // and TreeList are excluded because they have child controls of their own but
                    // are handled as single controls. A container with no children falls through
                    // to the branches below.
                    if (ctrl.HasChildren == true && !((ctrl) is NumericUpDown) && !((ctrl) is TreeList))
                    {
                        DisableSubControls(ctrl);
                    }
                    else if ((ctrl) is Button)
                    {
                        // Buttons are disabled outright.
                        if (iTaskStatus <= 0 && iCalledFromWS != 1 && eOperationMode != frmTaskDetails.OperationMode.View)
                            continue;
                        else
                            ctrl.Enabled = false;
                    }
                    else if ((ctrl) is TextBox)
                    {
                        // TextBoxes are made read-only rather than disabled.
                        if (iTaskStatus <= 0 && iCalledFromWS != 1 && eOperationMode != frmTaskDetails.OperationMode.View)
                            continue;
                        else
                            ((TextBox)(ctrl)).ReadOnly = true;
                    }
                    else if ((ctrl) is TreeList)
                    {
                        // TreeLists stay enabled but their editing is switched off.
                        if (iTaskStatus <= 0 && iCalledFromWS != 1 && eOperationMode != frmTaskDetails.OperationMode.View)
                            continue;
                        else
                            ((TreeList)(ctrl)).OptionsBehavior.Editable = false;
                    }
                    else if ((ctrl) is Label || (ctrl) is DevExpress.XtraNavBar.NavBarControl)
                    {
                        // Labels and NavBar controls are never changed, whatever the mode.
                        continue;
                    }
                    else
                    {
                        // Every other control is disabled under the same condition as above.
                        if (iTaskStatus <= 0 && iCalledFromWS != 1 && eOperationMode != frmTaskDetails.OperationMode.View)
                            continue;
                        else
                            ctrl.Enabled = false;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets which document number fields are enabled from the workflow stage status iStatus. A
        /// document task that already has linked Document objects gets its IS_DOCUMENTTASK flag
        /// locked, and its number fields follow the stage. A document task without linked documents
        /// gets its vendor and client numbers opened. Exceptions are logged, not shown.
        /// </summary>
        private void DisableDocumentProperties(int iStatus)
        {
            try
            {
                // Task_Has_Objects must return exactly 1 for the task to count as having
                // documents.
                if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1" && oWBSFunctions.Task_Has_Objects(iTask_ID, Shared.NucleusEnumerators.Nucleus_Objects.Document) == 1)
                {
                    SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    // Work in progress locks the vendor number, client number and sheet number.
                    if (iStatus == ((int)Shared.NucleusEnumerators.WorkflowStageStatus.WORK_IN_PROGRESS))
                    {
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                    else
                    {
                        // Outside work in progress, a field is re-enabled only if it already holds
                        // a value. The vendor number also needs a DOC_NO. These lengths are not
                        // trimmed, so a value of only spaces counts as present.
                        if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            if (GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                                SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        if (GetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        {
                            SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        }
                    }
                    // The completed check runs after the branch above, so it overrides any field
                    // that branch re-enabled.
                    if (iStatus == ((int)Shared.NucleusEnumerators.WorkflowStageStatus.COMPLETED))
                    {
                        SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                }
                else if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                {
                    SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    // Here DOC_NO is trimmed first, so a blank or space-only document number keeps
                    // SHEET_NO disabled.
                    if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                    {
                        SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    }
                    else
                        SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }
                // Applies to every task, document or not: any stage other than INITIAL locks the
                // document-task flag.
                if (iStatus != ((int)Shared.NucleusEnumerators.WorkflowStageStatus.INITIAL))
                {
                    SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }
            }
            catch (Exception Ex)
            {
                // Fields keep whatever enabled states were set before the exception.
                oTools.ErrorLog(Ex.ToString(), Ex.Message, "DisableDocumentProperties", this.Name, "WorkBreakdown");
            }
        }

        #endregion CustomFunctions
    }
}
