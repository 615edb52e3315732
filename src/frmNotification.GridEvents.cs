/*
 * Handles grid events on the notification form. When focus moves between columns of the rule grid,
 * the code locks or unlocks the timing columns for the focused row, based on that row's
 * NOTIFICATION_EVENT_TYPE and LOGIN_NAME. When the focused rule row changes, that row is passed to
 * SelectEditorRule. Context-menu handlers expand or collapse the groups of the task and rule
 * grids, a style handler colors the rule grid's group rows, and Dispose releases the designer
 * components.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Nucleus;
using Nucleus.Reports;
using Nucleus.Collections;
using System.Drawing;
using System.Web.Services.Description;
using System.Web;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using WorkspaceCustomer;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Utils;

namespace WorkBreakdown
{
    public partial class frmNotification : System.Windows.Forms.Form
    {


        #region gvRule Event
        /// <summary>
        /// Runs each time the focused column changes, so editability is decided per row as the user
        /// enters a cell; the AllowEdit/ReadOnly values set here stay on the column until the next
        /// change.
        /// </summary>
        private void gvRule_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            DataTable dt = new DataTable();
            int intWhen = -1; string strUserLoginName = string.Empty;
            try
            {
                if (gvRule.FocusedColumn != null)
                {

                    #region get datasource table
                    // Copies the view's schema and rows, then clears the rows and imports only the
                    // focused row, so dt holds at most that one row and can be read by column
                    // name.
                    dt = ((DataView)this.gcRule.FocusedView.DataSource).ToTable();
                    dt.Rows.Clear();
                    dt.ImportRow(((GridView)this.gcRule.FocusedView).GetDataRow(((GridView)this.gcRule.FocusedView).FocusedRowHandle));
                    #endregion
                    if (dt == null) return;

                    #region check column is allow edit or not
                    // Before-event and when-delayed columns are locked when the event type is 1 or
                    // 3; otherwise they are editable only if the row has a login name. For
                    // example, type 2 with a login name is editable, and type 3 is locked whatever
                    // the login name.
                    if (gvRule.FocusedColumn.Name == "gcBeforeEvent_R" || gvRule.FocusedColumn.Name == "gcWhenDelayed_R")
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // If the value is null or not numeric, TryParse sets intWhen to 0
                            // rather than leaving it at -1, so such rows go on to the login-name
                            // check.
                            int.TryParse(Convert.ToString(dt.Rows[0]["NOTIFICATION_EVENT_TYPE"]), out intWhen);
                            strUserLoginName = dt.Rows[0]["LOGIN_NAME"].ToString();

                            if (intWhen == 1 || intWhen == 3)
                            {
                                gvRule.FocusedColumn.OptionsColumn.AllowEdit = false;
                                gvRule.FocusedColumn.OptionsColumn.ReadOnly = true;
                            }
                            else
                            {
                                if (strUserLoginName != string.Empty)
                                {
                                    gvRule.FocusedColumn.OptionsColumn.AllowEdit = true;
                                    gvRule.FocusedColumn.OptionsColumn.ReadOnly = false;
                                }
                                else if (strUserLoginName == string.Empty)
                                {
                                    gvRule.FocusedColumn.OptionsColumn.AllowEdit = false;
                                    gvRule.FocusedColumn.OptionsColumn.ReadOnly = true;
                                }
                            }
                        }
                    }
                    else if (gvRule.FocusedColumn.Name == "gcOnEvent_R" || gvRule.FocusedColumn.Name == "gcAfterEvent_R")
                    {
                        strUserLoginName = dt.Rows[0]["LOGIN_NAME"].ToString();
                        if (strUserLoginName != string.Empty)
                        {
                            gvRule.FocusedColumn.OptionsColumn.AllowEdit = true;
                            gvRule.FocusedColumn.OptionsColumn.ReadOnly = false;
                        }
                        else if (strUserLoginName == string.Empty)
                        {
                            gvRule.FocusedColumn.OptionsColumn.AllowEdit = false;
                            gvRule.FocusedColumn.OptionsColumn.ReadOnly = true;
                        }
                    }
                    #endregion
                }
            }
            catch (Exception err)
            {
            }
        }

        /// <summary>
        /// Passes the newly focused DataRow to SelectEditorRule. editType starts empty and is
        /// passed by ref, but this handler does not read it afterwards.
        /// </summary>
        private void gvRule_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            string editType = string.Empty;
            try
            {
                // GetDataRow returns null for group rows and invalid handles, so focusing a group
                // header does not call SelectEditorRule.
                if (gvRule.GetDataRow(e.FocusedRowHandle) != null)
                {
                    DataRow druletype = gvRule.GetDataRow(e.FocusedRowHandle);
                    if (druletype != null) SelectEditorRule(druletype, ref editType);
                }
            }
            catch (Exception err)
            {
            }
        }

        private void tsmExpandAll_Click(object sender, EventArgs e)
        {
            try
            {
                this.gvTask.ExpandAllGroups();
                // After every group is expanded, focus moves to row handle 0, the first data row.
                this.gvTask.FocusedRowHandle = 0;
            }
            catch (Exception err)
            {
            }
        }

        private void tsmCollapseAll_Click(object sender, EventArgs e)
        {
            try
            {
                this.gvTask.CollapseAllGroups();
            }
            catch (Exception err)
            {
            }
        }

        private void tsmExpandAll_R_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as the task-grid expand: open every group in the rule grid, then focus row
                // handle 0.
                this.gvRule.ExpandAllGroups();
                this.gvRule.FocusedRowHandle = 0;
            }
            catch (Exception err)
            {
            }
        }

        private void tsmCollapseAll_R_Click(object sender, EventArgs e)
        {
            try
            {
                this.gvRule.CollapseAllGroups();
            }
            catch (Exception err)
            {
            }
        }

        private void gvRule_GroupLevelStyle(object sender, GroupLevelStyleEventArgs e)
        {
            try
            {
                // Only group levels 0 and 1 get the custom foreground color, and both get the same
                // one; deeper levels keep the default appearance.
                switch (e.Level)
                {
                    case 0: // highest level
                        e.LevelAppearance.Options.UseBackColor = true;
                        e.LevelAppearance.ForeColor = Color.FromArgb(37, 118, 252);
                        break;
                    case 1: // second level
                        e.LevelAppearance.Options.UseBackColor = true;
                        e.LevelAppearance.ForeColor = Color.FromArgb(37, 118, 252);
                        break;
                }
            }
            catch
            {
            }

        }

        private void gvTask_GroupLevelStyle(object sender, GroupLevelStyleEventArgs e)
        {
            try
            {
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the components the designer created; they are disposed only on an
            // explicit Dispose call, not when the finalizer runs with disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
