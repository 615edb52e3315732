/*
 * Edits and paste operations on the task grid and tree of the WBS form. When a cell changes in the
 * grid view, gvTasks_CellValueChanged adjusts finish dates and weightage and then calls
 * DataValidate, which picks a check by the focused column. Genealogy and description columns are
 * matched against lookup sets cached in form fields, which are reloaded when empty and nulled
 * after each match. Other columns are checked against the TASKS column types, and an accepted edit
 * sets ROW_STATUS to "U". ShowSubTasksFromWBSMaster and PasteSpecial add copied or master tasks
 * under the selected task and then reload the WBS. The noValidate flag, the cached sets and
 * iParentTaskIdForSubTasks are state shared with the rest of the form.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraCharts;
using WsObjectCheckin = WorkspaceCustomer.WsObjectCheckin;
using DevExpress.XtraTreeList;
using Shared;
using NucleusCols =  Shared.NucleusColumns;
using Objects =  Shared.Enumerators;
using WorkBreakdown.ClassFiles;
using Nucleus_GateWay;
using CustomCharts;
using XObj = Shared.BizObject.Task.XMLObject;
using WorkBreakLevelManager = Shared.BizObject.Task.LevelManager;
using WorkBreakLevelManagerStructure = Shared.BizObject.Task.LevelManager.Structure;
using WorkBreakLevelManagerEnumerators = Shared.BizObject.Task.LevelManager.Enumerators;
using DevExpress.XtraGrid.Views.Base;

namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS 
    {
        #region general_functions_&_user_defined_functions_declared_in_the_project

        /// <summary>
        /// The column is taken from gvTasks.FocusedColumn, not from a parameter, so the edited cell
        /// must be the focused one. ROW_STATUS becomes "U" for an accepted value and "O" for an
        /// incomplete custom characteristic. Otherwise showError is called for the row handle.
        /// Exceptions inside the try are shown in a message box and not rethrown, and any values
        /// already written to oRow stay.
        /// </summary>
        private void DataValidate(DataRow oRow, int rowHandle, string CelVal)
        {
            string sFieldName = gvTasks.FocusedColumn.FieldName;
            int iDocTaskId = -1;
            bool bRightToChange = false;
            // These reads run before the try block, so a missing row or a TASK_ID or GENO_KEY that
            // is not an integer throws to the caller instead of to the catch below.
            int iTaskId = (int)oRow["TASK_ID"];
            DateTime dDateValue;
            string sValue = CelVal.ToString();
            // This is the genealogy key before the edit. Only the characteristic branch uses it,
            // and the genealogy branch below can overwrite GENO_KEY afterwards.
            int iGenoKey = int.Parse(oRow["GENO_KEY"].ToString());

            try
            {
                //Adding a new Column "ROW_STATUS" to DataRow
                if (!oRow.Table.Columns.Contains("ROW_STATUS"))
                    oRow.Table.Columns.Add("ROW_STATUS", typeof(string));

                // For the task genealogy column, the typed text is matched to a level key, which
                // is written to GENO_KEY. If the key changed, custom fields are reset for the new
                // level. The new level's document-task flag, default document genealogy and
                // workflow are then applied after a Yes from the user.
                if (sFieldName == "GENEALOGY_STRING")
                {
                    // The old GENO_KEY and revision are read from the edited row itself.
                    int iOldGenoKey = (int)oRow["GENO_KEY"];
                    int iGenoValue;
                    int iTaskRevNo = (int)oRow["TASK_REVNO"];
                    DataRow[] rows;
                    DataSet ods = null;
                    DataTable dtGenealogy = new DataTable();
                    string sError = string.Empty;

                    string[] sSQL = new string[2];

                    // Used only further down, to look up the genealogy of the default document
                    // level.
                    LevelManager.LevelTools oLevelM = new LevelManager.LevelTools(ref this.oTools);

                    // A reload happens when oDsGen is null, has no tables, or has an empty first
                    // table. The next line reads oDsGen.Tables[0] directly, so this relies on
                    // checkGenoValue leaving it filled.
                    if (!((oDsGen!=null) && (oDsGen.Tables.Count > 0)) || (oDsGen.Tables[0].Rows.Count == 0))
                        checkGenoValue();

                    DataRow[] gnoRow = null;
                    // OBJECT=1 selects the rows matched for this column, while the document
                    // genealogy branch uses OBJECT=0. The typed text is passed through
                    // oTools.CompileSQL before it goes into the filter.
                    gnoRow = oDsGen.Tables[0].Select("TASK_GENEALOGY='" + oTools.CompileSQL(sValue) + "' AND OBJECT=1");
                    // Clearing the cache after one lookup means the next edit of either genealogy
                    // column reloads it.
                    oDsGen = null;

                    int iObjType = 0;
                    if (gnoRow != null && gnoRow.Length > 0)
                    {
                        // Only the first matching row is used. If the key text does not parse,
                        // iGenoValue is 0 and 0 is written to GENO_KEY.
                        int.TryParse(gnoRow[0]["GENO_KEY"].ToString(), out iGenoValue);
                        oRow["GENO_KEY"] = iGenoValue;
                        if (iOldGenoKey != iGenoValue)
                        {
                            // oDsCustum.Tables[1] holds the custom field definitions keyed by
                            // OBJ_TYPE_ID. For the old level, each field with DATA_TYPE 1 is set
                            // to "Not Applicable". The empty catch skips a field that cannot be
                            // written, so the rest are still processed.
                            rows = oDsCustum.Tables[1].Select("OBJ_TYPE_ID=" + iOldGenoKey);
                            if (rows != null && rows.Length > 0)
                            {
                                foreach (DataRow row in rows)
                                {
                                    try
                                    {
                                        int.TryParse(row["DATA_TYPE"].ToString(), out iObjType);
                                        if (iObjType == 1)
                                            oRow[row["FIELD_NAME"].ToString()] = "Not Applicable";
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            // For the new level, each field's DEFAULT_VALUE is copied into the
                            // row. Write errors per field are swallowed the same way as above.
                            rows = oDsCustum.Tables[1].Select("OBJ_TYPE_ID=" + iGenoValue);
                            if (rows != null && rows.Length > 0)
                            {
                                foreach (DataRow row in rows)
                                {
                                    try
                                    {
                                        if (row["DEFAULT_VALUE"] != null && row["DEFAULT_VALUE"] != "")
                                            oRow[row["FIELD_NAME"].ToString()] = row["DEFAULT_VALUE"];
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            // Commits GENO_KEY and the custom field writes, so the row no longer
                            // shows them as pending changes. ROW_STATUS set later is what marks
                            // the row as updated.
                            oRow.AcceptChanges();
                        }

                        // The first query reads the new level's default document genealogy key,
                        // document-task flag and workflow team. The second counts the task
                        // revision's WBS_OBJECTS rows with LINK_TYPE 0. The code reads them back
                        // as ods.Tables[0] and ods.Tables[1].
                        sSQL[0] = "*, SELECT DEF_DOC_GENO_KEY,IS_DOCUMENT_TASK,WORK_FLOW_TEAM_ID,WF_TEAM_NAME " +
                            " FROM DP_LEVEL_TASK DT LEFT JOIN WF_TEAM_MST TM ON DT.WORK_FLOW_TEAM_ID=TM.WF_TEAM_ID " +
                            " WHERE GENO_KEY = " + iGenoValue;
                        sSQL[1] = "*,SELECT COUNT(1)AS 'ROWCOUNT' FROM WBS_OBJECTS WHERE LINK_TYPE=0 AND TASK_REV_NO=" + iTaskRevNo + " AND TASK_ID=" + iTaskId;

                        // GetData returns 1 on success. iDocTaskId is reused here as that return
                        // code, later as the return of Get_Genealogy_String and as the task that
                        // DocumentRelatedTaskHaveWF finds.
                        iDocTaskId = oTools.GetData(oTools.Native, sSQL, ref ods, ref sError);

                        // On failure the message goes to the outer catch. The GENO_KEY and custom
                        // fields written above stay in the row.
                        if (iDocTaskId != 1)
                        {
                            throw new Exception(sError);
                        }

                        // The prompt and everything after it run only when the new level has a row
                        // in DP_LEVEL_TASK. Either way, the row is still marked "U" at the end of
                        // this branch.
                        if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                        {
                            // A nonzero noValidate skips the prompt for this one edit and is reset
                            // to 0. The row is still marked "U" below.
                            if (noValidate == 0)
                            {
                                // The prompt is message M_724 followed by the task name and a
                                // question mark. Answering No leaves the new GENO_KEY in place
                                // without applying the level's document settings.
                                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_724") + (oRow["TASK_NAME"].ToString() + "?"),
                                    oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    // This throw happens after the user answers Yes. The exception
                                    // goes to the outer catch, which only shows the message, so
                                    // the new GENO_KEY written above stays in the row, and the row
                                    // is marked as updated before it.
                                    if ((ods.Tables[1].Rows.Count > 0) && (int.Parse(ods.Tables[1].Rows[0]["ROWCOUNT"].ToString()) > 0))
                                    {
                                        oRow["ROW_STATUS"] = "U";
                                        gvTasks.ClearColumnErrors();
                                        throw new Exception(WMsg.MsgManager.GetMessage("M_16996"));
                                    }

                                    // IS_DOCUMENTTASK becomes 1 only when the level's flag is 1.
                                    // An empty flag or any other number gives 0.
                                    if (ods.Tables[0].Rows[0]["IS_DOCUMENT_TASK"].ToString() != String.Empty && Convert.ToInt32(ods.Tables[0].Rows[0]["IS_DOCUMENT_TASK"].ToString()) == 1)  //1 = Yes
                                    {
                                        oRow["IS_DOCUMENTTASK"] = 1;
                                    }
                                    else
                                        oRow["IS_DOCUMENTTASK"] = 0;

                                    // Default document genealogy and workflow are applied only
                                    // while the document genealogy column is editable in the grid.
                                    if (gvTasks.Columns["DOC_GENEALOGY_STRING"].OptionsColumn.AllowEdit)
                                    {
                                        // An empty or "0" default key leaves DOC_GENO_KEY and
                                        // DOC_GENEALOGY_STRING as they were.
                                        if (ods.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString() != "" && ods.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString() != "0")
                                        {
                                            oRow["DOC_GENO_KEY"] = int.Parse(ods.Tables[0].Rows[0]["DEF_DOC_GENO_KEY"].ToString());
                                            dtGenealogy = null;

                                            // GetSelectedGenealogy returns 1 on success. The
                                            // genealogy text arrives in the form field
                                            // sGenealogyString and is copied to the row. If no
                                            // rows come back, the text is cleared. If the call
                                            // fails, the row is left unchanged.
                                            if (oLevelM.GetSelectedGenealogy(Objects.Objects.Task, int.Parse(oRow["DOC_GENO_KEY"].ToString()), ref dtGenealogy, ref sError) == 1)
                                            {
                                                if (dtGenealogy.Rows.Count > 0)
                                                {
                                                    iDocTaskId = oLevelM.Get_Genealogy_String(Objects.Objects.Task, int.Parse(oRow["DOC_GENO_KEY"].ToString()), ref sGenealogyString, ref sError);
                                                    oRow["DOC_GENEALOGY_STRING"] = sGenealogyString.ToString();
                                                }
                                                else
                                                {
                                                    oRow["DOC_GENEALOGY_STRING"] = string.Empty;
                                                }
                                            }
                                        }

                                        // Only positive task IDs are checked for documents and
                                        // their workflows.
                                        if (iTaskId > 0)
                                        {
                                            // Right to change is granted when the task's documents
                                            // have a workflow. Otherwise DocumentRelatedTaskHaveWF
                                            // returns a related task ID and sets the flag. For
                                            // example, with task 42, a return of 57 and the flag
                                            // true keep the right, while a return of 42 clears it.
                                            // A return of 1 or less keeps whatever flag the call
                                            // wrote.
                                            if (oWFTools.Task_Has_Objects(iTaskId, Shared.Enumerators.WorkBreakdown.SelectedItem.Documents) == 1)
                                            {
                                                Utilities.WBSPublicTools oWBSPublicT = new Utilities.WBSPublicTools(ref this.oTools);
                                                if (oWFTools.Documents_Has_WF(iTaskId) == 1)
                                                {
                                                    bRightToChange = true;
                                                }
                                                else if ((iDocTaskId = oWBSPublicT.DocumentRelatedTaskHaveWF(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iTaskId, ref bRightToChange, ref sError)) > 1)
                                                {
                                                    if (iDocTaskId > 1 && iDocTaskId != iTaskId && bRightToChange)
                                                    {
                                                        bRightToChange = true;
                                                    }
                                                    else
                                                        bRightToChange = false;
                                                }
                                            }
                                        }

                                        // Without that right, a default document workflow is
                                        // applied. That happens only when IsDocWfAssignedToTask
                                        // does not return -1 and reports no active workflow.
                                        if (!(bRightToChange))
                                        {
                                            bool bHasActiveWorkflow = false;
                                            if (IsDocWfAssignedToTask(oRow, ref bHasActiveWorkflow) != -1)
                                            {
                                                if (!bHasActiveWorkflow)
                                                    GetDefaultWorkflow(false, oRow);
                                            }
                                        }

                                    }

                                }
                            }
                            else
                                noValidate = 0;
                        }

                        // Reached for every matched genealogy, including a No answer, a noValidate
                        // skip or a missing level row. It is not reached when an exception is
                        // thrown above.
                        oRow["ROW_STATUS"] = "U";
                        gvTasks.ClearColumnErrors();
                    }
                    else
                    {
                        // An unknown genealogy leaves GENO_KEY unchanged and flags the cell
                        // through showError.
                        showError(rowHandle);
                    }
                }

                else if (sFieldName == "DOC_GENEALOGY_STRING")
                {
                    // Same cache reload as for the task genealogy, but matched with OBJECT=0. This
                    // branch writes no key to the row; on a match it only calls
                    // GetDefaultWorkflow(true, oRow).
                    if (!((oDsGen != null) && (oDsGen.Tables.Count > 0)) || (oDsGen.Tables[0].Rows.Count == 0))
                    {
                        checkGenoValue();
                    }
                    DataRow[] gnoRow = null;
                    gnoRow = oDsGen.Tables[0].Select("TASK_GENEALOGY='" + oTools.CompileSQL(sValue) + "' AND OBJECT=0");
                    oDsGen = null;
                    if (gnoRow != null && gnoRow.Length > 0)
                    {
                        // Unlike the task genealogy branch, a set noValidate here only resets the
                        // flag and does not mark the row "U".
                        if (noValidate == 0)
                        {
                            GetDefaultWorkflow(true, oRow);
                            oRow["ROW_STATUS"] = "U";
                            gvTasks.ClearColumnErrors();
                        }
                        else
                        {
                            noValidate = 0;
                        }
                    }
                    else
                    {
                        showError(rowHandle);
                    }

                }

                else if (sFieldName == "APR_REQ_DESC")
                {
                    // The lookup is only loaded and matched when the cached set is empty. Because
                    // it is nulled after each use, every edit reaches this branch. The matched
                    // code is written into the edited row.
                    if (!((oDsAprReq != null) && (oDsAprReq.Tables.Count > 0)) || (oDsAprReq.Tables[0].Rows.Count == 0))
                    {
                        checkApprovalReqCode();
                        DataRow[] gnoRow = null;
                        // Only the first match is used, and the code is stored as text in
                        // APR_REQ_CODE.
                        gnoRow = oDsAprReq.Tables[0].Select("APR_REQ_DESC='" + oTools.CompileSQL(sValue) + "'");
                        oDsAprReq = null;
                        if (gnoRow != null && gnoRow.Length > 0)
                        {
                            oRow["APR_REQ_CODE"] = gnoRow[0]["APR_REQ_CODE"].ToString();
                            oRow["ROW_STATUS"] = "U";
                            gvTasks.ClearColumnErrors();
                        }
                        else
                        {
                            showError(rowHandle);
                        }
                    }
                }

                else if (sFieldName == "DOC_ORG_DESC")
                {
                    // Same pattern as the approval column: DESCR is matched and its ID is stored
                    // in DOC_ORGIN_CODE. If the cached set already has rows, this branch does
                    // nothing, so the edit is neither checked nor marked.
                    if (!((OdsDocOrginType != null) && (OdsDocOrginType.Tables.Count > 0)) || (OdsDocOrginType.Tables[0].Rows.Count == 0))
                    {
                        checkDocOrginType();
                        DataRow[] gnoRow = null;
                        gnoRow = OdsDocOrginType.Tables[0].Select("DESCR='" + oTools.CompileSQL(sValue) + "'");
                        OdsDocOrginType = null;
                        if (gnoRow != null && gnoRow.Length > 0)
                        {
                            oRow["DOC_ORGIN_CODE"] = gnoRow[0]["ID"].ToString();
                            oRow["ROW_STATUS"] = "U";
                            gvTasks.ClearColumnErrors();
                        }
                        else
                        {
                            showError(rowHandle);
                        }
                    }
                }

                else if (sFieldName == "ORIGIN_NAME")
                {
                    // An origin name depends on the origin type chosen earlier. If DOC_ORG_DESC is
                    // empty or DBNull, message M_3347 is shown, ORIGIN_NAME is cleared and the
                    // method returns; finally still runs.
                    if (!((oDsOriginName != null) && (oDsOriginName.Tables.Count > 0)) || (oDsOriginName.Tables[0].Rows.Count == 0))
                    {
                        if ((oRow["DOC_ORG_DESC"].ToString() == "") || (oRow["DOC_ORG_DESC"] == DBNull.Value))
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3347"), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            oRow["ORIGIN_NAME"] = "";
                            return;
                        }
                        // The names loaded here are those for the row's DOC_ORGIN_CODE. The
                        // matched CODE is then written to ORGIN_NAME_CODE.
                        checkOriginName(oRow["DOC_ORGIN_CODE"].ToString());

                        DataRow[] gnoRow = null;
                        gnoRow = oDsOriginName.Tables[0].Select("ORGIN_DESC='" + oTools.CompileSQL(sValue) + "'");
                        oDsOriginName = null;
                        if (gnoRow != null && gnoRow.Length > 0)
                        {
                            oRow["ORGIN_NAME_CODE"] = gnoRow[0]["CODE"].ToString();
                            oRow["ROW_STATUS"] = "U";
                            gvTasks.ClearColumnErrors();
                        }
                        else
                        {
                            showError(rowHandle);
                        }


                    }
                }
                else if (gvTasks.FocusedColumn.FieldName == "CONTRIBUTION_TO_PROJECT")
                {
                    // The task ID and a comma are appended to the shared sTaskids buffer on each
                    // edit. A task edited twice therefore appears twice. ROW_STATUS is not set by
                    // this branch.
                    string sTaskid = gvTasks.GetDataRow(rowHandle)["TASK_ID"].ToString();
                    sTaskids.Append(sTaskid + ",");
                }

                else if (sFieldName.Contains("CHAR") && (sFieldName != "TASK_CHAR_GROUP_ID"))
                {
                    if (!validateCustomChar(iGenoKey, sValue))
                    {
                        //Noof Characters is not Equal to Attribute Length..so so that it will be allow to enter incomplete character.
                        oRow["ROW_STATUS"] = "O";
                    }
                    else
                    {
                        oRow["ROW_STATUS"] = "U";
                        gvTasks.ClearColumnErrors();
                    }
                }
                else
                {
                    // The value is classified in order: numeric, then date, then plain string. A
                    // value that Tools.IsNumeric accepts never reaches the date test, so a
                    // numeric-looking value in a DateTime column goes to showError. Among names
                    // containing "CHAR", only TASK_CHAR_GROUP_ID reaches these tests.
                    if (Tools.IsNumeric(sValue))
                    {
                        if ((oDsTasks.Tables["TASKS"].Columns.Contains(sFieldName)) &&
                            ((oDsTasks.Tables["TASKS"].Columns[sFieldName].DataType.Name == "Numeric") ||
                            (oDsTasks.Tables["TASKS"].Columns[sFieldName].DataType.Name == "Decimal") ||
                            sFieldName.Contains("CHAR") || (oDsTasks.Tables["TASKS"].Columns[sFieldName].DataType.Name == "Int32") ||
                            (oDsTasks.Tables["TASKS"].Columns[sFieldName].DataType.Name == "String")))
                        {
                            oRow["ROW_STATUS"] = "U";
                            gvTasks.ClearColumnErrors();
                        }
                        else
                        {
                            showError(rowHandle);
                        }
                    }
                    else if (DateTime.TryParse(sValue, out dDateValue))
                    {
                        if ((oDsTasks.Tables["TASKS"].Columns.Contains(sFieldName)) &&
                            ((oDsTasks.Tables["TASKS"].Columns[sFieldName].DataType.Name == "DateTime") ||
                            sFieldName.Contains("CHAR") || (oDsTasks.Tables["TASKS"].Columns[sFieldName].DataType.Name == "String")))
                        {
                            datepastevalidation(rowHandle);
                        }
                        else
                        {
                            showError(rowHandle);
                        }
                    }
                    else if (sValue.GetType().Name == "String")
                    {
                        if ((oDsTasks.Tables["TASKS"].Columns.Contains(sFieldName)) &&
                            ((oDsTasks.Tables["TASKS"].Columns[sFieldName].DataType.Name == "String") ||
                            sFieldName.Contains("CHAR") || sValue == string.Empty))
                        {
                            oRow["ROW_STATUS"] = "U";
                        }
                        else
                        {
                            showError(rowHandle);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                sValue = string.Empty;
            }

            return;
        }

        /// <summary>
        /// Setting NoAction means the grid takes no action of its own on an invalid cell value: no
        /// message box and no exception. If setting it fails, the error is logged.
        /// </summary>
        private void gvTasks_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            try
            {
                e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
            }
            catch (Exception Ex)
            {
                // A failure while logging is swallowed so the grid event never throws.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, string.Empty, this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Only the grid view (iActiveView 1) in advanced mode (iAdvancedView 1) reacts. After the
        /// date and weightage adjustments below, every changed cell goes through DataValidate.
        /// </summary>
        private void gvTasks_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            DataRow oRow;
            string Value;
            try
            {
                if (iActiveView == 1 && iAdvancedView==1)
                {
                    oRow = gvTasks.GetDataRow(e.RowHandle);

                    if (oRow != null)
                    {
                        if ((e.Column.FieldName == "FORECAST_FINISH_DATE" ||
                              e.Column.FieldName == "PLAN_FINISH_DATE" ||
                              e.Column.FieldName == "INTR_FINISH_DATE") && e.Value != null)
                        {
                            // A value that does not parse stays DateTime.MinValue and is left
                            // alone. A time of exactly midnight becomes the same day at 23:59:59
                            // (0h plus 23h, 59m and 59s), and the change is committed at once.
                            DateTime dtdate = new DateTime();
                            DateTime.TryParse(e.Value.ToString(), out dtdate);
                            if (dtdate != DateTime.MinValue)
                            {
                                if (dtdate.TimeOfDay.Equals(new TimeSpan(0, 0, 0)))
                                {
                                    dtdate = dtdate.AddHours(23).AddMinutes(59).AddSeconds(59);
                                    oRow[e.Column.FieldName] = dtdate;
                                    oRow.AcceptChanges();
                                }
                            }
                        }
                        else if (e.Column.FieldName == "CONTRIBUTION_TO_PROJECT")
                        {
                            // With iChkBudDurAsCustWeight set to 1, the contribution is copied
                            // into CUST_WEIGHTAGE unless its text is empty or exactly "0.00".
                            if (iChkBudDurAsCustWeight == 1)
                            {
                                if (oRow["CONTRIBUTION_TO_PROJECT"].ToString() != string.Empty)
                                {
                                    if (oRow["CONTRIBUTION_TO_PROJECT"].ToString() != "0.00")
                                        oRow["CUST_WEIGHTAGE"] = oRow["CONTRIBUTION_TO_PROJECT"];
                                }
                            }
                        }
                    }

                    // Convert.ToString turns a null cell value into an empty string before
                    // validation.
                    Value = Convert.ToString(e.Value);
                    DataValidate(oRow, e.RowHandle, Value);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Adds tasks chosen from a WBS master as sub tasks of the selected task. Each failed check
        /// throws a message that the catch shows. iParentTaskIdForSubTasks is set from the
        /// selection and reset to 0 on every exit.
        /// </summary>
        private void ShowSubTasksFromWBSMaster()
        {
            int iImportStatus = 0;
            int iWbsMatch = 0;
            int iMatchingParentTask = 0;
            int iGenoKey = 0;
            int iParentTaskStatus=0;
            DataSet ods = new DataSet();
            DataSet odsditask = new DataSet();
            DataSet odsWBS = new DataSet();
            DataSet odsDepTasks = new DataSet();
            string sError = string.Empty;
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref this.oTools);
            bool bSecurityPermission = false;
            try
            {

                bSecurityPermission = bEdit_Wbs_Permission;
                if (!bSecurityPermission)
                    throw new Exception(sEditWBSPermissionMsg);

                // The WBSTools instance is created once and kept in the form field for later
                // calls.
                if (oWbsTool == null)
                {
                    oWbsTool = new WBSTools(ref oTools);
                }

                DataRow row = null;
                int[] grdRowHandles = null;
                if (iActiveView == 0)
                {
                    // In the tree view, the row comes from a new table built from the tree's
                    // DataView and indexed by the first selected node's Id. It is a copy used only
                    // for reading values.
                    if (xtlTasks.Selection != null && xtlTasks.Selection.Count > 0)
                        row = (xtlTasks.Selection[0].TreeList.DataSource as DataView).ToTable().Rows[xtlTasks.Selection[0].Id];

                }
                else if (iActiveView == 1)
                {
                    // In the grid view, the first selected row is used, which may differ from the
                    // focused row.
                    grdRowHandles = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                    if (grdRowHandles != null && grdRowHandles.Length > 0)
                        row = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(grdRowHandles[0]);
                }

                // With nothing selected, the method returns silently; finally still clears the
                // parent ID.
                if (row == null)
                    return;

                // These form fields describe the proposed parent. iWBS_ID stays set after the
                // method, while the parent ID is cleared in finally.
                iParentTaskIdForSubTasks = Convert.ToInt32(row["TASK_ID"].ToString());
                iParentTaskLevel = Convert.ToInt32(row["TASK_LEVEL"].ToString());
                iParentTaskStatus = Convert.ToInt32(row["STATUS"].ToString());
                iWBS_ID = Convert.ToInt32(row["WBS_ID"].ToString());

                // The TASKS table is merged into a temporary set so the filter does not touch
                // oDsTasks. If any loaded task has this PARENT_ID, the row is already a parent;
                // otherwise ValidateParentTask decides through the ref argument.
                DataSet tmpdsSubTasks = new DataSet();
                tmpdsSubTasks.Merge(oDsTasks.Tables["TASKS"]);
                tmpdsSubTasks.Tables["TASKS"].DefaultView.RowFilter = "PARENT_ID=" + iParentTaskIdForSubTasks;
                if (tmpdsSubTasks.Tables["TASKS"].DefaultView.ToTable().Rows.Count > 0)
                    iMatchingParentTask = 1;
                else
                    ValidateParentTask(iParentTaskIdForSubTasks, ref iMatchingParentTask);
                tmpdsSubTasks.Tables["TASKS"].DefaultView.RowFilter = "";

                // An issued summary status blocks the import only when the task is already a
                // parent.
                if (iMatchingParentTask == 1)
                    if (iParentTaskStatus == (Int32)NucleusEnumerators.Task.Status.SummaryIssued)
                        throw new Exception("Proposed parent task is an issued summary task, process terminated.");
                if (Convert.ToInt32(row["IS_DOCUMENTTASK"].ToString()) == 1)
                    throw new Exception(oTools.GetMessage("Selected task is a document task. Sub tasks cannot be added to this task.", 2100168, true));
                if (row["WF_TEAM_ID"].ToString().Trim() != "")
                    throw new Exception(oTools.GetMessage("Selected task has an attached workflow. Sub tasks cannot be added to this task.", 2100182, true));
                // GetTaskRuleSets returns 1 on success and leaves the rules in
                // oWbsTool.oDsCopiedRules. Any rule row blocks the import, and a failed call skips
                // this check.
                if (oWbsTool.GetTaskRuleSets(row["TASK_ID"].ToString(), ref sError)==1)
                {
                    if ((oWbsTool.oDsCopiedRules != null) && (oWbsTool.oDsCopiedRules.Tables.Count > 0) && (oWbsTool.oDsCopiedRules.Tables[0].Rows.Count>0))
                    {
                        throw new Exception("Selected task has rules associated with it. Sub tasks cannot be added to this task");
                    }
                }
                
                // Task name checks apply only in the tree view. The first selected node's name
                // must survive CompileSQL non-empty, and CheckEmptyValuesinTable must find no
                // empty TASK_NAME in oDsTasks.Tables[1].
                if (iActiveView == 0 && xtlTasks.Nodes.Count > 0)
                {
                    if(oTools.CompileSQL(xtlTasks.Selection[0]["TASK_NAME"].ToString()).Length <= 0)
                    {
                        throw new Exception("Please specify a valid task name.");
                    }
                    
                    if (CheckEmptyValuesinTable(oDsTasks.Tables[1], "TASK_NAME", ref sError))
                        throw new Exception("Please specify a valid task name.");
                }

                // Each of these three server checks blocks the import when it returns 1.
                if (oWFTools.Task_Has_Resources(iParentTaskIdForSubTasks) == 1)
                    throw new Exception(oTools.GetMessage("Proposed parent task contains resources, process terminated.", 2100169, true));

                if (oWFTools.HasWorkflow(iParentTaskIdForSubTasks, true) == 1)
                    throw new Exception(oTools.GetMessage("Proposed parent task has an active workflow.", 2100182, true));

                if (oWFTools.Task_Has_Objects(iParentTaskIdForSubTasks, Shared.Enumerators.WorkBreakdown.SelectedItem.Documents) == 1)
                    throw new Exception(oTools.GetMessage("Selected task has documents attached to it. Sub tasks cannot be added to this task.", 2100170, true));


                // A negative import status ends the method silently. The variable is then reused
                // for the order type call, where 1 means success.
                iImportStatus = oWFTools.GetImportStatus(iWBS_ID);
                
                if (iImportStatus < 0)return;
                Utilities.OrderTools orderTools = new Utilities.OrderTools(ref oTools);
                iImportStatus = orderTools.Get_OrderType_Details(iOrderId, ref ods, ref sError);
                
                if (iImportStatus != 1)
                    throw new Exception(sError);

                // The project's order type must have a row, and a WBS master must exist for it.
                if (ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                {
                    if (oWFTools.Has_WbsMasterForTheOrderType(ods) == 0)
                        throw new Exception(oTools.GetMessage("WBS Master not available for matching project type.", 2100194, true));
                }
                else
                    throw new Exception(oTools.GetMessage("Matching Project Type Not Found.", 2100193, true));


                // The imported tasks are read before the dialog is disposed. A null, table-less or
                // empty result, such as after a cancel, ends the method silently.
                frmMasterImport oImport = new frmMasterImport(ref oTools, ods);
                oImport.ShowDialog();
                odsWBS = oImport.oDsImportedTasks;
                oImport.Dispose();

                if (odsWBS == null)
                    return;

                if (odsWBS.Tables.Count <= 0)
                    return;

                if (odsWBS.Tables[0].Rows.Count <= 0)
                    return;

                DataSet odsWbsImport = new DataSet();
                DataRow odRow = null;
                string sErrorDesc = string.Empty;

                if (oNucleus_WBS == null)
                    oNucleus_WBS = new cWorkBreakdownStructure(ref this.oTools);

                // GetSchemaPastTask supplies the INPUT_MAIN and INPUT_PASTE_OPTIONS tables that
                // are filled below.
                if (oNucleus_WBS.GetSchemaPastTask(ref odsWbsImport, ref sErrorDesc) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErrorDesc);
                }
                NucleusEnumerators.Task.Cut_Copy oCutCopy = NucleusEnumerators.Task.Cut_Copy.Copy;

                // A task whose parent is also in the imported set is skipped, so only the topmost
                // selected tasks are placed under the chosen parent. For example, with tasks 10
                // (no parent), 11 (parent 10) and 12 (parent 99, not imported), rows are added for
                // 10 and 12.
                for (int i = 0; i < odsWBS.Tables[0].Rows.Count; i++)
                {
                    if (odsWBS.Tables[0].Rows[i]["PARENT_ID"].ToString().Length > 0 &&
                     odsWBS.Tables[0].Select("TASK_ID = " + odsWBS.Tables[0].Rows[i]["PARENT_ID"]).Length != 0)
                    {
                        continue;
                    }
                   
                    odRow = odsWbsImport.Tables["INPUT_MAIN"].NewRow();

                    // PROCESS_ID is the row index plus one. It can have gaps from skipped rows (1
                    // and 3 in the example above), but it stays unique and links each INPUT_MAIN
                    // row to its option rows.
                    odRow["PROCESS_ID"] = i + 1;
                    odRow["TASK_ID"] = odsWBS.Tables[0].Rows[i]["TASK_ID"];
                    odRow["IS_MASTER"] = 1;
                    odRow["WBS_ID"] = iWBS_ID;
                    odRow["PARENT_ID"] = iParentTaskIdForSubTasks;
                    odRow["CUT_COPY"] = (Int32)oCutCopy;

                    odsWbsImport.Tables["INPUT_MAIN"].Rows.Add(odRow);
                    odsWbsImport.Tables["INPUT_MAIN"].AcceptChanges();

                    // Each task gets three paste option rows with the codes 0, 7 and 4, all under
                    // the same PROCESS_ID.
                    odRow = odsWbsImport.Tables["INPUT_PASTE_OPTIONS"].NewRow();

                    odRow["PROCESS_ID"] = i + 1;
                    odRow["OPTIONS"] = 0;

                    odsWbsImport.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(odRow);

                   

                     odRow = odsWbsImport.Tables["INPUT_PASTE_OPTIONS"].NewRow();

                     odRow["PROCESS_ID"] = i + 1;
                     odRow["OPTIONS"] = 7;

                    odsWbsImport.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(odRow);

                    odRow = odsWbsImport.Tables["INPUT_PASTE_OPTIONS"].NewRow();

                    odRow["PROCESS_ID"] = i + 1;
                    odRow["OPTIONS"] = 4;

                    odsWbsImport.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(odRow);
                    odsWbsImport.Tables["INPUT_PASTE_OPTIONS"].AcceptChanges();
                }

                // All tasks go in one ProcessPastTask call. The WBS is redisplayed and the change
                // is logged only after it succeeds, and the result of WriteLog is not checked.
                if (oNucleus_WBS.ProcessPastTask(ref odsWbsImport, ref sErrorDesc) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    throw new Exception(sErrorDesc);

                DisplayWBSDetails();

                oTools.WriteLog(Shared.Enumerators.LogOperations.Modified, Shared.Enumerators.Objects.Wbs, iWBS_ID, 0, 0,
                 sOperation, 0, ref sError);
            }
            catch (Exception ex)
            {
                // The parent ID is cleared here as well as in finally, and the message is shown
                // with an information icon.
                iParentTaskIdForSubTasks = 0;
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                iParentTaskIdForSubTasks = 0;
            }
        }

        #endregion general_functions_&_user_defined_functions_declared_in_the_project

        #region control_Events

        /// <summary>
        /// Any exception from ValidateAndPasteSpecial is shown and logged, and a logging failure is
        /// swallowed.
        /// </summary>
        private void tsmPasteSpecial_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndPasteSpecial();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, string.Empty, this.Name, "WorkbreakDown");
                }
                catch
                {
                }
            }
        }

        #endregion control_Events

        #region Tree_List_Events

        /// <summary>
        /// Pastes the clipboard task, saved in sClipBoardFileName, as a sub task of the selected
        /// row using the stored cut or copy operation. When nothing is selected, oRow is passed on
        /// as null.
        /// </summary>
        private void PasteSpecial()
        {
            string sError = string.Empty;
            int iRetVal = 0;
            WBSTools oWbsTools = null;
            DataSet ods = new DataSet();
            DataRow oRow = null;
            DataRow[] rows = null;
            
            try
            {
                if (iActiveView == 0)
                {
                    // Same as in ShowSubTasksFromWBSMaster: the row is read from a table copy of
                    // the tree's DataView, indexed by the first selected node's Id.
                    if (xtlTasks != null && xtlTasks.Nodes.Count > 0 && xtlTasks.Selection.Count > 0)
                        oRow = (xtlTasks.Selection[0].TreeList.DataSource as DataView).ToTable().Rows[xtlTasks.Selection[0].Id];
                }
                else if (iActiveView == 1)
                {
                    if ( (grdTasks != null) && (grdTasks.DataSource != null) &&  (grdTasks.MainView.RowCount > 0) && (gvTasks.SelectedRowsCount > 0))
                    {
                      int[] grdRowHandles = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                      // The first selected row handle of the focused grid view gives the target
                      // row.
                      oRow = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(grdRowHandles[0]);
                    }
                }

                //Validations
                if (iTaskOperation != (Int32)NucleusEnumerators.Task.Cut_Copy.Cut &&
                    iTaskOperation != (Int32)NucleusEnumerators.Task.Cut_Copy.Copy)
                    throw new Exception("Please copy a task.");
                

                // oWbsTools is a local that starts as null, so a new WBSTools is created on every
                // call.
                if (oWbsTools == null)
                    oWbsTools = new WBSTools(ref oTools);
                iRetVal = oWbsTools.PasteTask(NucleusEnumerators.Task.PasteOption.SubTask, sClipBoardFileName, iTaskOperation, iWBS_ID, oRow, ref sError);
      
                // A return below 1 is a failure and its message is thrown.
                if (iRetVal < 1)
                {
                    throw new Exception(sError);
                }
                // Answering No to M_760 skips the reload; finally still restores the cursor and
                // selection handling.
                if (System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_760"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                // bRefresh is false only while RefreshWBS runs, and isWbsHasProject is cleared
                // before the reload.
                isWbsHasProject = false;
                bRefresh = false;
                RefreshWBS();
                bRefresh = true;

                HidePredecessorDetails();
            }
            catch (Exception ex)
            {
                // An empty message shows no box but is still logged.
                if(ex.Message.Length >0)
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "PasteSpecial", "frmWBSMain", "WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                // These run on every exit, including the early return after No.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                bEnableSelectionChange = true;
            }
        }

        /// <summary>
        /// sTaskIds is placed directly inside IN (...), so it must be a comma-separated list of
        /// numeric IDs without a trailing comma. Each returned row carries ROW_STATUS 'O'. An empty
        /// list returns the new empty DataSet.
        /// </summary>
        private void GetRelatedObjectDetails(string sTaskIds, ref DataSet roDsRelatedObjDet)
        {
            int iRetVal = -1;
            string sErrDesc = string.Empty;
            string[] strSQLQueries = new string[1];

            roDsRelatedObjDet = new DataSet();

            try
            {
                if (sTaskIds.Length > 0)
                {
                    strSQLQueries[0] = "*, SELECT TASK_ID, TASK_REV_NO, LINK_TYPE, OBJECT_ID, OBJECT_TYPE, WEIGHTAGE, " +
                        "PERCENTAGE_PROGRESS, LAST_EDITED_BY, LAST_EDITED_ON, WORK_PERCENT,'O' AS ROW_STATUS " +
                        " FROM WBS_OBJECTS WHERE TASK_ID IN (" + sTaskIds + ")";
                    iRetVal = oTools.GetData(oTools.Native, strSQLQueries, ref roDsRelatedObjDet, ref sErrDesc);
                    // Errors, including a null sTaskIds, are only logged. The caller gets whatever
                    // DataSet is in the ref argument at that point.
                    if (iRetVal < 1)
                        throw new Exception(sErrDesc);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetRelatedObjectDetails", "frmWBSMain", "WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                strSQLQueries = null;
            }
        }

        /// <summary>
        /// Same contract as GetRelatedObjectDetails. Rows of DOC_CORRESPONDENCE_DET are matched on
        /// OBJECT_ID against the given IDs for any OBJECT_TYPE, and each carries ROW_STATUS 'O'.
        /// </summary>
        private void GetCorrespondanceDetails(string sTaskIds, ref DataSet roDsCorrespDet)
        {
            int iRetVal = -1;
            string sErrDesc = string.Empty;
            string[] strSQLQueries = new string[1];

            roDsCorrespDet = new DataSet();

            try
            {
                if (sTaskIds.Length > 0)
                {
                    strSQLQueries[0] = "*, SELECT CORR_ID, PARENT_CORR_ID, GROUP_CORR_ID, GROUP_CAPTION, OBJECT_TYPE, OBJECT_ID, REPLIED_BY"
					+ ",OBJECT_REVNO,'O' AS ROW_STATUS "
                    + " FROM DOC_CORRESPONDENCE_DET WHERE OBJECT_ID IN (" + sTaskIds + ")";
                    iRetVal = oTools.GetData(oTools.Native, strSQLQueries, ref roDsCorrespDet, ref sErrDesc);
                    // A failed query is logged and not rethrown, so the caller cannot tell an
                    // error from an empty result.
                    if (iRetVal < 1)
                        throw new Exception(sErrDesc);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetCorrespondanceDetails", "frmWBSMain", "WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                strSQLQueries = null;
            }
        }
        #endregion Tree_List_Events
    }
}
