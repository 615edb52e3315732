using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Shared;

namespace WorkBreakdown
{
    /// <summary>
    /// Task details: loading of the details tab and its views, the value lists of the custom
    /// properties and the workflow legend.
    /// </summary>
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region Nested types

        /// <summary>Tables of the UI customization DataSet (WBSTools.GetUICustomizationDetails).</summary>
        public enum UICustomizationDSTables
        {
            CustomizationFieldsTable = 0
        };

        /// <summary>Columns of the field category rows (table 0 of the UI customization DataSet).</summary>
        public enum FieldCategoryDSColumns
        {
            FIELD_NAME = 2,
            DEFAULT_VALUE = 7
        };

        #endregion

        #region Details tab

        /// <summary>True while ReloadDetailsView reloads the tab, so the values on screen are kept.</summary>
        private bool bKeepScreenValues = false;

        /// <summary>
        /// Loads the details tab of one task for the genealogy iGenoKey in view iViewId (-2 the
        /// user's default, -1 the personal view, 0 the field master, else that view) and lists the
        /// views to choose from. Returns 1, or -1 with sErr set.
        /// </summary>
        private int LoadTaskDetailsTab_Single(int iGenoKey, int iViewId, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                if (this.oWBSTools == null)
                    this.oWBSTools = new WBSTools(ref oTools);
                DataSet oDsOld = this.oDsFields != null ? this.oDsFields.Copy() : null;
                // New tasks read the layout of the add screen (5), existing ones of the details page (4).
                int iCustomizeObject = iTask_ID < 1 ? 5 : 4;

                // On a first load the default view of the genealogy is taken, when there is one.
                iGenDefaultViewId = -1;
                if (bGetdefault && iViewId == -2)
                {
                    iGenDefaultViewId = GetDefaultView(iGenoKey, iOrder_ID);
                    if (iGenDefaultViewId > 0)
                        iViewId = iGenDefaultViewId;
                }

                if (this.oWBSTools.GetUICustomizationDetails(iCustomizeObject, ref iGenoKey, iViewId, false, ref this.oDsFields, ref sErr) < 1)
                    return -1;
                this.oWBSTools.SetUIFieldValues(iCustomizeObject, oDsTaskDetails_Nucleus, ref this.oDsFields, ref sErr);
                // Screen values win for a new task and when only the view changes; otherwise the
                // freshly read task (after a save, revise or completion) wins.
                if (oDsOld != null && oDsOld.Tables.Count > 0 && (iTask_ID < 1 || bKeepScreenValues))
                    LoadExistingValues(oDsOld, ref sErr);

                this.grdTaskProperties.DataSource = this.oDsFields.Tables[0].DefaultView;
                gvTaskDetails.ExpandAllGroups();
                nbgAdvanced.Visible = true;
                nbgViewOptions.Visible = true;
                iRetVal = AddGenealogyViews(ref sErr);
            }
            catch (Exception oEx)
            {
                iRetVal = -1;
                sErr = oEx.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Puts the values of oDsOld (an earlier copy of the field set) back into the fields of
        /// the same name in tables 0 and 2 of oDsFields. Empty values are skipped, so they never
        /// overwrite defaults. Returns 1, or -1 with sErr set.
        /// </summary>
        private int LoadExistingValues(DataSet oDsOld, ref string sErr)
        {
            try
            {
                if (oDsFields == null || oDsFields.Tables.Count == 0 || oDsOld.Tables[0].Rows.Count == 0)
                    return 1;
                string sValue = UICustomizationDSColumns.VALUE.ToString();
                string sKey = UICustomizationDSColumns.KEY_FIELD.ToString();
                string sName = UICustomizationDSColumns.FIELD_NAME.ToString();
                foreach (DataRow oOld in oDsOld.Tables[0].Rows)
                {
                    if (oOld[sValue].ToString().Length == 0) continue;
                    for (int iTable = 0; iTable < oDsFields.Tables.Count && iTable <= 2; iTable += 2)
                    {
                        DataTable oDt = oDsFields.Tables[iTable];
                        if (!oDt.Columns.Contains(sName) || !oDt.Columns.Contains(sValue)) continue;
                        foreach (DataRow oNew in oDt.Select(sName + "='" + oTools.CompileSQL(oOld[sName].ToString()) + "'"))
                        {
                            oNew[sValue] = oOld[sValue];
                            if (oDt.Columns.Contains(sKey) && oOld.Table.Columns.Contains(sKey))
                                oNew[sKey] = oOld[sKey];
                        }
                    }
                }
                oDsFields.AcceptChanges();
                return 1;
            }
            catch (Exception oEx)
            {
                sErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>
        /// A view radio of the View Options group was clicked: the details tab is reloaded in
        /// that view (the personal one when the radio is marked "P") and the choice is cached
        /// for the user.
        /// </summary>
        private void ViewOptions_CheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit chkView = sender as CheckEdit;
            if (chkView == null) return;
            try
            {
                int iViewId = 0;
                int.TryParse(chkView.Properties.Name, out iViewId);
                bool bPersonal = chkView.Name == "P";
                if (iViewId == iSelectedViewID && bPersonal == bIsPersonalizedView && grdTaskProperties.DataSource != null)
                    return;
                iSelectedViewID = iViewId;
                bIsPersonalizedView = bPersonal;
                ReloadDetailsView(bPersonal ? -1 : iViewId);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Makes the user's own copy of the view on screen (OBJECT_GENO_FIELDS_PERSONALIZE,
        /// replacing an earlier copy) and switches the details tab to it.
        /// </summary>
        private void nbiPersonalizeView_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sErrMsg = string.Empty;
            try
            {
                int iGenoKey = -1;
                int.TryParse(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr), out iGenoKey);
                if (iGenoKey <= 0) return;
                int iCustomizeObject = iTask_ID < 1 ? 5 : 4;
                if (!bIsPersonalizedView)
                {
                    string sColumns = "FIELD_NAME, IS_MANDATORY, DEFAULT_VALUE, DEFAULT_VALUE_INTERNAL, GROUP_ID, SL_NO, IS_CUSTOM, DISPLAY";
                    string[] saSql =
                    {
                        ModuleKit.Db.Sql(oTools, "DELETE FROM OBJECT_GENO_FIELDS_PERSONALIZE WHERE GENO_KEY = {0} AND CUSTOMIZE_OBJECT = {1} AND LOGIN_NAME = {2}",
                            iGenoKey, iCustomizeObject, oTools.LoginName),
                        ModuleKit.Db.Sql(oTools, "INSERT INTO OBJECT_GENO_FIELDS_PERSONALIZE (GENO_KEY, CUSTOMIZE_OBJECT, LOGIN_NAME, VIEW_ID, IS_SELECTED_VIEW, " + sColumns + ") " +
                            "SELECT GENO_KEY, CUSTOMIZE_OBJECT, {2}, VIEW_ID, 1, " + sColumns + " FROM OBJECT_GENO_FIELDS WHERE GENO_KEY = {0} AND CUSTOMIZE_OBJECT = {1} AND VIEW_ID = {3}",
                            iGenoKey, iCustomizeObject, oTools.LoginName, iSelectedViewID)
                    };
                    if (ModuleKit.Db.Exec(oTools, ref sErrMsg, saSql) != 1)
                        throw new Exception(sErrMsg);
                }
                bIsPersonalizedView = true;
                iPersonalizedViewID = 1;
                ReloadDetailsView(-1);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Reloads the details tab of the current genealogy in view iViewId, keeps the values on
        /// screen, caches the view for the user and shows the custom properties again.
        /// </summary>
        private void ReloadDetailsView(int iViewId)
        {
            int iGenoKey = -1;
            int.TryParse(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr), out iGenoKey);
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                bRestrict = true;
                bKeepScreenValues = true;
                if (LoadTaskDetailsTab_Single(iGenoKey, iViewId, ref sUICErr) != 1)
                    throw new Exception(sUICErr);
                CacheView();
                if (iTask_ID < 1)
                    ShowTaskCustomProperties(iGenoKey);
                else
                    ShowCustomProperties(false);
            }
            finally
            {
                bRestrict = false;
                bKeepScreenValues = false;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Keeps table 2 and the custom property values in step with a value the user edited in
        /// the details grid, and applies the properties that depend on an edited one.
        /// </summary>
        private void gvTaskDetails_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                DataRow oRow = gvTaskDetails.GetDataRow(e.RowHandle);
                if (oRow == null || e.Column == null || e.Column.FieldName != UICustomizationDSColumns.VALUE.ToString()) return;
                string sField = oRow[UICustomizationDSColumns.FIELD_NAME.ToString()].ToString();
                SetValue(sField, UICustomizationDSColumns.VALUE.ToString(), e.Value ?? DBNull.Value, ref sUICErr);

                int iCharId = -1;
                int.TryParse(oRow[UICustomizationDSColumns.CHAR_ID.ToString()].ToString(), out iCharId);
                if (iCharId <= 0 || oDsCharacters == null || oDsCharacters.Tables.Count == 0) return;
                DataRow[] oChars = oDsCharacters.Tables[0].Select("CHAR_ID = " + iCharId);
                // List properties keep their choice in oDtSelectedLOVs (see rpiComboBox_Validating).
                if (oChars.Length == 0 || oChars[0]["LOV_TYPE"].ToString().Trim() == "1") return;
                oChars[0]["CHAR_VALUE"] = e.Value ?? DBNull.Value;
                oDsCharacters.AcceptChanges();
                Apply_Dependant_CustomProperty(oTools.ConvertToInt(oChars[0]["CLASS_ID"].ToString()), iCharId);
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "gvTaskDetails_CellValueChanged", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>The Customise link of the tab page does what the navigation bar item does.</summary>
        private void lnklblCustomiseTabs_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            nbiCustomiseTabs_LinkClicked(sender, null);
        }

        #endregion

        #region Lookup buttons of the details grid

        /// <summary>
        /// The button editor of the lookup fields: button 0 picks a value with the field's own
        /// picker, button 1 clears it.
        /// </summary>
        private void rpiButton_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                DataRow oRow = gvTaskDetails.GetDataRow(gvTaskDetails.FocusedRowHandle);
                if (oRow == null) return;
                string sField = oRow[UICustomizationDSColumns.FIELD_NAME.ToString()].ToString().Trim();
                bool bClear = rpiButton.Buttons.IndexOf(e.Button) == 1;
                switch (sField)
                {
                    case "TASK_GENEALOGY_STRING": if (!bClear) btnTaskGeno_Click(sender, e); break;
                    case "CHECK_LIST_DESC": if (bClear) RemoveChecklist(); else btnChecklist_Click(sender, e); break;
                    case "DOC_GENEALOGY_STRING":
                        if (!bClear) SelectDocGenealogy();
                        else
                        {
                            btnDocGenClear_Click(sender, e);
                            if (GetValue(sField, UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Length == 0) ClearLookupField(sField);
                        }
                        break;
                    case "APR_REQ_DESC": if (bClear) ClearLookupField(sField); else btnApprReq_Click(sender, e); break;
                    case "DOC_ORG_DESC": if (bClear) ClearLookupField(sField); else btnDocOrgin_Click(sender, e); break;
                    case "ORIGIN_NAME": if (bClear) ClearLookupField(sField); else btnOrginName_Click(sender, e); break;
                    case "WF_TEAM_NAME": if (bClear) btnWFClear_Click(sender, e); else btnWFTeam_Click(sender, e); break;
                    case "GROUP_CODE": if (bClear) ClearLookupField(sField); else SelectStructure(); break;
                    case "AREA_CODE": if (bClear) btnAreaClear_Click(sender, e); else btnArea_Click(sender, e); break;
                    case "PART_GENEALOGY_STRING":
                        if (!bClear) btnPartGen_Click(sender, e);
                        else
                        {
                            btnPartGenClear_Click(sender, e);
                            ClearLookupField(sField);
                        }
                        break;
                    case "TASK_UOM": if (bClear) ClearLookupField(sField); else SelectUOM(); break;
                    case "PARENT_WBS_CODE": if (bClear) ClearLookupField(sField); else SelectParentWBSCode(); break;
                    case "DOC_NO": if (!bClear) btnTaskDocNo_Click(sender, e); break;
                    case "CLIENT_DOC_NO": if (!bClear) btnClientDocNo_Click(sender, e); break;
                    case "VENDOR_DOC_NO": if (!bClear) btnVendorDocNo_Click(sender, e); break;
                }
                gvTaskDetails.RefreshData();
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>Empties the key and the text of a lookup field (both copies) and of its open editor.</summary>
        private void ClearLookupField(string sField)
        {
            SetValue(sField, UICustomizationDSColumns.KEY_FIELD.ToString(), string.Empty, ref sUICErr);
            SetValue(sField, UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);
            if (gvTaskDetails.ActiveEditor != null)
                gvTaskDetails.ActiveEditor.Text = string.Empty;
        }

        /// <summary>The workflow team of the task is picked with the team picker.</summary>
        private void btnWFSelect_Click(object sender, EventArgs e)
        {
            SelectWorkFlowTeam();
        }

        /// <summary>
        /// Removes the workflow team of the task. A completed task, or one whose workflow is
        /// running, keeps its team.
        /// </summary>
        private void btnWFClear_Click(object sender, EventArgs e)
        {
            try
            {
                if (iTaskStatus == 4)
                {
                    MessageBox.Show("Task is in completed status. You cannot perform this operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (oWBSFunctions == null)
                    oWBSFunctions = new WBSFunctions(ref oTools);
                if (iTask_ID > 0 && oWBSFunctions.HasWorkflow(iTask_ID, true) == 1)
                    throw new Exception(oTools.GetMessage("Task got an active workflow, cannot change", 2100331, true));
                SetClearWorkflow(string.Empty, string.Empty, 0);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion

        #region Value lists of the custom properties

        /// <summary>
        /// Reads the list values of property iCharId of class iClassId into oDsCustomLovValues
        /// (once, or again with bReload) and offers them in the list editor.
        /// </summary>
        private int LoadLov(int iClassId, int iCharId, bool bReload, ref string sErr)
        {
            try
            {
                if (oDsCustomLovValues == null || oDsCustomLovValues.Tables.Count == 0)
                    oDsCustomLovValues = new DataSet();
                DataTable oDtLov = oDsCustomLovValues.Tables.Count > 0 ? oDsCustomLovValues.Tables[0] : null;
                string sFilter = "CHAR_ID = " + iCharId + " AND CLASS_ID = " + iClassId;
                if (bReload || oDtLov == null || oDtLov.Select(sFilter).Length == 0)
                {
                    DataTable oDtNew = ModuleKit.Db.Table(oTools, ref sErr,
                        "SELECT CHAR_ID, CLASS_ID, LOV_ID, LOV_VALUE, LOV_DESCRIPTION, LOV_DISPLAY FROM CUSTOM_LOV_MSTR WHERE CHAR_ID = {0} AND CLASS_ID = {1} ORDER BY LOV_VALUE",
                        iCharId, iClassId);
                    if (oDtNew == null) return -1;
                    if (oDtLov == null)
                        oDsCustomLovValues.Tables.Add(oDtLov = oDtNew.Copy());
                    else
                    {
                        foreach (DataRow oOld in oDtLov.Select(sFilter)) oDtLov.Rows.Remove(oOld);
                        oDtLov.Merge(oDtNew);
                    }
                    oDsCustomLovValues.AcceptChanges();
                }
                rpiComboBox.Items.Clear();
                foreach (DataRow oLov in oDtLov.Select(sFilter, "LOV_VALUE"))
                    rpiComboBox.Items.Add(oLov["LOV_DISPLAY"].ToString());
                return 1;
            }
            catch (Exception oEx)
            {
                sErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>
        /// Prepares the editor of a property whose values come from the lookup dialog
        /// (frmSearchWrenchLOV): it shows the current value of sFieldName only.
        /// </summary>
        private int LoadWrenchLov(string sFieldName, int iClassId, int iCharId, bool bReload, ref string sErr)
        {
            try
            {
                rpiComboWrench.Items.Clear();
                string sValue = GetValue(sFieldName, UICustomizationDSColumns.VALUE.ToString(), ref sErr);
                if (sValue.Length > 0)
                    rpiComboWrench.Items.Add(sValue);
                return 1;
            }
            catch (Exception oEx)
            {
                sErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>The list button opens the value dialog of the focused list property.</summary>
        private void rpiComboBox_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Combo || e.Button.Kind == ButtonPredefines.Ellipsis)
                SelectCustomCharLOV();
        }

        /// <summary>List values are picked in the value dialog only, so the drop-down never opens.</summary>
        private void rpiComboBox_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// A value typed into a list property must be one of its list values; it then becomes the
        /// property's only choice in oDtSelectedLOVs. Lists of several values come from the dialog
        /// and are left as they are.
        /// </summary>
        private void rpiComboBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                DataRow oRow = gvTaskDetails.GetDataRow(gvTaskDetails.FocusedRowHandle);
                BaseEdit oEdit = sender as BaseEdit;
                if (oRow == null || oEdit == null || oDsCharacters == null || oDsCharacters.Tables.Count == 0) return;
                string sText = oEdit.Text.Trim();
                int iCharId = oTools.ConvertToInt(oRow[UICustomizationDSColumns.CHAR_ID.ToString()].ToString());
                DataRow[] oChars = oDsCharacters.Tables[0].Select("CHAR_ID = " + iCharId);
                if (iCharId <= 0 || oChars.Length == 0 || sText.Contains(",")) return;
                int iClassId = oTools.ConvertToInt(oChars[0]["CLASS_ID"].ToString());
                string sFilter = "CHAR_ID = " + iCharId + " AND CLASS_ID = " + iClassId;

                DataRow[] oLovs = new DataRow[0];
                if (sText.Length > 0)
                {
                    string sErrMsg = string.Empty;
                    if (LoadLov(iClassId, iCharId, false, ref sErrMsg) != 1) throw new Exception(sErrMsg);
                    oLovs = oDsCustomLovValues.Tables[0].Select(sFilter + " AND LOV_DISPLAY = '" + sText.Replace("'", "''") + "'");
                    if (oLovs.Length == 0)
                    {
                        MessageBox.Show("'" + sText + "' is not a value of this list.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                        return;
                    }
                }
                if (oDtSelectedLOVs.Columns.Count == 0)
                    oDtSelectedLOVs = oDsCustomLovValues.Tables[0].Clone();
                foreach (DataRow oOld in oDtSelectedLOVs.Select(sFilter)) oDtSelectedLOVs.Rows.Remove(oOld);
                foreach (DataRow oLov in oLovs) oDtSelectedLOVs.ImportRow(oLov);
                oDtSelectedLOVs.AcceptChanges();
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "rpiComboBox_Validating", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        #endregion

        #region Workflow legend

        /// <summary>
        /// Colours the legend of the workflow preview: the current, unprocessed and completed
        /// stages of a guided workflow, and the states of an unguided routing.
        /// </summary>
        private void LoadLegendColors()
        {
            lblGuidedCurrImage.BackColor = Color.LightBlue;
            lblGuidedUnProcesdImage.BackColor = Color.OrangeRed;
            lblGuidedCompletdImg.BackColor = Color.DarkRed;
            lblUnguidedOpen.ForeColor = Color.SteelBlue;
            lblUnguidedFwd.ForeColor = Color.DarkGreen;
            lblUnguidedClosed.ForeColor = Color.DarkRed;
            lblUnguidedRecall.ForeColor = Color.DarkOrange;
            SetLegendVisibility();
        }

        /// <summary>Shows the legend of the kind of workflow on screen: guided (1) or unguided.</summary>
        private void SetLegendVisibility()
        {
            bool bGuided = iGuidedUnguided != 0;
            lblGuidedCurrImage.Visible = lblGuidedCurrTxt.Visible = bGuided;
            lblGuidedUnProcesdImage.Visible = lblGuidedUnprocsedTxt.Visible = bGuided;
            lblGuidedCompletdImg.Visible = lblGuidedCompletedTxt.Visible = bGuided;
            lblUnguidedOpen.Visible = lblUnguidedFwd.Visible = lblUnguidedClosed.Visible = lblUnguidedRecall.Visible = !bGuided;
        }

        #endregion
    }
}
