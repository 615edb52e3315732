/*
 * Lets the user pick and order the tabs shown for a WBS item, using two single-column NAME tables:
 * ALL_TABS for tabs still available and SEL_TABS for chosen tabs in display order. On Load,
 * InitialOperations fills SEL_TABS from the selection returned by WBSTools. When none comes back,
 * it uses defaults that depend on iCallFromWBSTask, and every remaining fixed tab name goes into
 * ALL_TABS. The select, remove and move handlers shift rows between or within the two tables and
 * then refresh the bound grids. Save copies SEL_TABS into oDtSelected, rewrites the stored rows
 * for the login, WBS_ID and iCallFromWBSTask, and sets bCustomTabUpdates, while Cancel sets
 * oDtSelected to null. Callers set iWBS_ID and iCallFromWBSTask before the form loads and read
 * SelectedTabs and bCustomTabUpdates after it closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using WMsg;

namespace WorkBreakdown
{
    public partial class frmCustomiseTabs : Form
    {
        /// <summary>
        /// Read by InitialOperations during Load and written into every saved row, so it must be
        /// set before the form is shown.
        /// </summary>
        public int iWBS_ID;
        /// <summary>
        /// Holds the ALL_TABS table bound to gcAllTabs; rows are added and removed in place, so
        /// after each move the grid only needs a refresh, not a new binding.
        /// </summary>
        private DataSet oDsTabs = new System.Data.DataSet();
        /// <summary>
        /// Holds SEL_TABS, bound to gcSelected; its row order is the tab order that SaveTabstoDB
        /// writes as SL_NO.
        /// </summary>
        private DataSet oDsSelectTabs = new System.Data.DataSet();
        /// <summary>
        /// Result handed to the caller through SelectedTabs: an empty clone of ALL_TABS after
        /// loading, a copy of SEL_TABS after Save, and null after Cancel.
        /// </summary>
        private DataTable oDtSelected = new System.Data.DataTable();
        /// <summary>
        /// Left null by the parameterless constructor; the handlers and SaveTabstoDB read it for
        /// the application name, error logging, the login name and database access.
        /// </summary>
        private Shared.Tools oTools = null;
        private bool bSaveFailed = false;
        /// <summary>
        /// Becomes true only when btnSave_Click reaches Close after a save reported success, so the
        /// caller can tell a saved change from a cancel or any other way of closing.
        /// </summary>
        public bool bCustomTabUpdates = false; 
        /// <summary>
        /// Chooses the default tab set when nothing is stored (1, 0, or anything else) and is
        /// stored as TASK_DETAILS, so selections for the same WBS_ID are kept apart per value.
        /// </summary>
        public int iCallFromWBSTask = -1;//-1 invalid 0 doc  and 1 wbs

        public frmCustomiseTabs()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The form never assigns roTools, so the ref parameter leaves the caller's variable
        /// unchanged; the same instance is passed on to WBSTools and CWEIManager.
        /// </summary>
        public frmCustomiseTabs(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so what the caller gets depends on whether
        /// Save, Cancel or neither ran.
        /// </summary>
        public DataTable SelectedTabs
        {
            get
            {
                return oDtSelected;
            }
        }

        /// <summary>
        /// Builds and binds both tables first, then hands the form to CWEIManager.Initialise
        /// together with the assembly's module name and the form name; any exception here is
        /// swallowed, so the form still opens.
        /// </summary>
        private void frmCustomiseTabs_Load(object sender, EventArgs e)
        {
            try
            {
                InitialOperations();
                Shared.CWEIManager oCWEIManager = new Shared.CWEIManager(ref oTools);
                object oParam = this;
                string sMessage = string.Empty;

                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParam, ref sMessage) != 1)
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the three tables from one template so they share the single NAME column, then
        /// decides which tab names start selected and which stay available.
        /// </summary>
        private void InitialOperations()
        {
            int iRetVal = -1;
            WBSTools oWBSTools = null;
            DataSet oDsCustomTabs = null;
            string sErrMsg = string.Empty;
            DataRow[] dRow = null;
            DataRow dtRow;

            try
            {

                // Fixed set of tab names offered on this form. Entries that start selected are
                // overwritten with the marker "NULL", and the final loop copies only unmarked
                // entries into ALL_TABS, in this array's order.
                string[] sSchedules = { "SCHEDULES", "RESOURCES", "RELATIONSHIP", "RELATED ITEM", "ACTION ITEM", "OLD TASK REVISIONS", "REMARKS", "CORRESPONDENCE", "TASK HIERARCHY","TIMELINE","WORKFLOW","OPERATIONS LOG","CHECKLIST","RELATED FILES" };
                DataTable dTbl = new DataTable();

                dTbl.Columns.Add("NAME", typeof(System.String));
                dTbl.AcceptChanges();
                oDsTabs.Tables.Add(dTbl);
                oDsTabs.Tables[0].TableName = "ALL_TABS";
                oDsTabs.AcceptChanges();

                // SEL_TABS and oDtSelected are clones of ALL_TABS, so they have its NAME column
                // but none of its rows; values can then be copied between tables by column name.
                oDsSelectTabs.Tables.Add(oDsTabs.Tables["ALL_TABS"].Clone());
                oDsSelectTabs.Tables[0].TableName = "SEL_TABS";
                oDsSelectTabs.AcceptChanges();

                oDtSelected = oDsTabs.Tables["ALL_TABS"].Clone();

                oWBSTools = new WBSTools(ref oTools);
                // Fetches the stored selection for this WBS_ID and caller kind; a return of 1 with
                // at least one row is treated as a saved choice.
                iRetVal = oWBSTools.CollectCustomiseTabInfo(iWBS_ID, ref oDsCustomTabs, ref sErrMsg, iCallFromWBSTask);

                if (iRetVal == 1 && oDsCustomTabs != null && oDsCustomTabs.Tables.Count > 0 && oDsCustomTabs.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < sSchedules.Length; i++)
                    {
                        // The filter wraps the name in single quotes; every entry of sSchedules is
                        // a fixed name without an apostrophe, so the expression stays valid. A
                        // name found among the stored rows is marked so it is kept out of
                        // ALL_TABS.
                        dRow = oDsCustomTabs.Tables[0].Select("NAME ='" + sSchedules[i] + "'");
                        if (dRow != null && dRow.Length > 0) sSchedules[i] = "NULL";
                    }

                    // Stored rows are copied in the order WBSTools returns them, which becomes the
                    // selected tab order. Names that are not in sSchedules are copied as well, so
                    // SEL_TABS can hold tabs that removing would later add to ALL_TABS.
                    for (int i = 0; i < oDsCustomTabs.Tables[0].Rows.Count; i++)
                    {
                        dtRow = oDsSelectTabs.Tables["SEL_TABS"].NewRow();
                        dtRow["NAME"] = oDsCustomTabs.Tables[0].Rows[i]["NAME"].ToString();
                        oDsSelectTabs.Tables["SEL_TABS"].Rows.Add(dtRow);
                    }
                        
                }
                else
                {
                    // With no stored choice, defaults are picked. Rows are appended in sSchedules
                    // order, not in the order of the tests; for the value 1 that gives SCHEDULES,
                    // RELATED ITEM, WORKFLOW.
                    if (iCallFromWBSTask == 1)// from wbstask
                    {
                        for (int i = 0; i < sSchedules.Length; i++)
                        {
                            if (sSchedules[i] == "SCHEDULES" || sSchedules[i]=="RELATED ITEM" || sSchedules[i] == "WORKFLOW")
                            {
                                dtRow = oDsSelectTabs.Tables["SEL_TABS"].NewRow();
                                dtRow["NAME"] = sSchedules[i];
                                oDsSelectTabs.Tables["SEL_TABS"].Rows.Add(dtRow);
                                sSchedules[i] = "NULL";
                            }
                                
                        }
                            
                    }
                    else if (iCallFromWBSTask == 0) //from doc
                    {
                        // Only entries of sSchedules are tested, so names in this list that the
                        // array lacks add nothing; traced through, the defaults are SCHEDULES,
                        // RESOURCES, RELATED ITEM, REMARKS, CORRESPONDENCE, WORKFLOW and
                        // CHECKLIST.
                        for (int i = 0; i < sSchedules.Length; i++)
                        {
                            if (sSchedules[i] == "SCHEDULES" || sSchedules[i] == "RESOURCES" || sSchedules[i] == "RELATED ITEM"
                                || sSchedules[i] == "SYSTEM/AREA" || sSchedules[i] == "ADVANCED" || sSchedules[i] == "CORRESPONDENCE"
                                || sSchedules[i] == "REMARKS" || sSchedules[i] == "WORKFLOW" || sSchedules[i] == "CUSTOM PROPERTIES" || sSchedules[i]=="CHECKLIST")
                            {
                                dtRow = oDsSelectTabs.Tables["SEL_TABS"].NewRow();
                                dtRow["NAME"] = sSchedules[i];
                                oDsSelectTabs.Tables["SEL_TABS"].Rows.Add(dtRow);
                                sSchedules[i] = "NULL";
                            }
                                
                        }
                    }
                    else //from workflow task
                    {
                        // Any other value, including the initial -1, lands here; traced against
                        // sSchedules, the defaults are SCHEDULES, RELATED ITEM, CORRESPONDENCE,
                        // TIMELINE and WORKFLOW.
                        for (int i = 0; i < sSchedules.Length; i++)
                        {
                            if (sSchedules[i] == "SCHEDULES" || sSchedules[i] == "RELATED ITEM" || sSchedules[i] == "SYSTEM/AREA"
                                || sSchedules[i] == "ADVANCED" || sSchedules[i] == "CORRESPONDENCE" || sSchedules[i]=="TIMELINE"
                                || sSchedules[i] == "WORKFLOW")
                            {
                                dtRow = oDsSelectTabs.Tables["SEL_TABS"].NewRow();
                                dtRow["NAME"] = sSchedules[i];
                                oDsSelectTabs.Tables["SEL_TABS"].Rows.Add(dtRow);
                                sSchedules[i] = "NULL";
                            }
                                
                        }
                    }
                   
                }


                // Whatever was not marked stays available; with the defaults for value 1, 11 of
                // the 14 names land in ALL_TABS.
                for (int i = 0; i < sSchedules.Length; i++)
                {
                    if (sSchedules[i] != "NULL")
                    {
                        dtRow = oDsTabs.Tables["ALL_TABS"].NewRow();
                        dtRow["NAME"] = sSchedules[i];
                        oDsTabs.Tables["ALL_TABS"].Rows.Add(dtRow);
                    }
                }
                oDsTabs.AcceptChanges();
                // Binding happens after both tables are filled; later handlers keep these same
                // table objects and only call RefreshDataSource.
                gcAllTabs.DataSource = oDsTabs.Tables["ALL_TABS"];
                gcSelected.DataSource = oDsSelectTabs.Tables["SEL_TABS"];

            }
            catch (System.Exception ex)
            {
                // Reports the error and logs it, and a failure while logging is ignored, so the
                // form still opens with whatever the tables hold at that point.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "frmCustomiseTaba", "WorkBreakDown");
                }
                catch (System.Exception) { }
            }
            finally
            {
                oWBSTools = null;
                oDsCustomTabs = null;
                dRow = null;
                dtRow = null;

            }
        }//InitialOperations

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Same action as double-clicking the available grid.
            SelectTabs();
        }

        /// <summary>
        /// Moves the rows selected in gvAvailable to the end of SEL_TABS and out of ALL_TABS, then
        /// refreshes both grids.
        /// </summary>
        private void SelectTabs()
        {
            int[] iSelectedRow;
            DataRow dRow;
            DataRow dtRow;
            DataSet oDsTemp = null;

            try
            {
                iSelectedRow = gvAvailable.GetSelectedRows();
                // Ascending handles let the reverse loop below remove higher rows before lower
                // ones.
                if (iSelectedRow != null) Array.Sort(iSelectedRow);

                if (iSelectedRow != null && iSelectedRow.Length > 0)
                {
                    // When the selection count equals the view's RowCount, the whole table is
                    // moved instead, in table order rather than reversed. Because the view's count
                    // is compared, rows hidden by a filter on gvAvailable would move along with
                    // the visible ones.
                    if (iSelectedRow.Length != gvAvailable.RowCount)
                    {
                        // Handles are read from last to first, so removing a row does not shift
                        // the handles still to be read. The moved tabs are therefore appended in
                        // reverse order. Example: selecting A and B, with A above B, appends B, then A.
                        for (int i = iSelectedRow.Length - 1; i >= 0; i--)
                        {
                            // GetDataRow gives the underlying DataRow, so Rows.Remove takes that
                            // same row out of ALL_TABS.
                            dRow = gvAvailable.GetDataRow(iSelectedRow[i]);
                            dtRow = oDsSelectTabs.Tables["SEL_TABS"].NewRow();
                            dtRow["NAME"] = dRow["NAME"];
                            oDsSelectTabs.Tables["SEL_TABS"].Rows.Add(dtRow);
                            oDsTabs.Tables["ALL_TABS"].Rows.Remove(dRow);
                        }
                    }
                    else //Moving whole rows
                    {
                        oDsTemp = new System.Data.DataSet();
                        // The names are read from a copy of the whole set, and ALL_TABS is emptied
                        // only after every one of them has been appended to SEL_TABS.
                        oDsTemp = oDsTabs.Copy();

                        if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < oDsTemp.Tables[0].Rows.Count; i++)
                            {
                                dtRow = oDsSelectTabs.Tables["SEL_TABS"].NewRow();
                                dtRow["NAME"] = oDsTemp.Tables[0].Rows[i]["NAME"];
                                oDsSelectTabs.Tables["SEL_TABS"].Rows.Add(dtRow);

                            }
                            oDsTabs.Tables[0].Rows.Clear();
                        }
                    }
                    // AcceptChanges marks the added rows as unchanged, then RefreshDataSource
                    // redraws both grids from the same tables.
                    oDsSelectTabs.AcceptChanges();
                    oDsTabs.AcceptChanges();
                    gcSelected.RefreshDataSource();
                    gcAllTabs.RefreshDataSource();
                    // With the selection cleared, the next click moves only rows the user picks
                    // afresh.
                    gvAvailable.ClearSelection();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                dRow = null;
                dtRow = null;
                oDsTemp = null;
            }
        }//SelectTabs

        /// <summary>
        /// Mirror of SelectTabs: rows selected in gvSelTabs go back to the end of ALL_TABS, so the
        /// available list no longer follows sSchedules order, and a partial selection comes back in
        /// reverse order.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            int[] iSelectedRow;
            DataRow dRow;
            DataRow dtRow;
            DataSet oDsTemp = null;

            try
            {
                iSelectedRow = gvSelTabs.GetSelectedRows();
                if (iSelectedRow != null) Array.Sort(iSelectedRow);
                if (iSelectedRow != null && iSelectedRow.Length > 0)
                {
                    if (iSelectedRow.Length != gvSelTabs.RowCount)
                    {
                        for (int i = iSelectedRow.Length - 1; i >= 0; i--)
                        {
                            dRow = gvSelTabs.GetDataRow(iSelectedRow[i]);
                            dtRow = oDsTabs.Tables["ALL_TABS"].NewRow();
                            dtRow["NAME"] = dRow["NAME"];
                            oDsTabs.Tables["ALL_TABS"].Rows.Add(dtRow);
                            oDsSelectTabs.Tables["SEL_TABS"].Rows.Remove(dRow);
                            dtRow = null;
                        }
                    }
                    else//Revarsal of whole rows
                    {
                        oDsTemp = new System.Data.DataSet();
                        // Removing every selected tab leaves SEL_TABS empty, and btnSave_Click
                        // refuses to save while it stays that way.
                        oDsTemp = oDsSelectTabs.Copy();

                        if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < oDsTemp.Tables[0].Rows.Count; i++)
                            {
                                dtRow = oDsTabs.Tables["ALL_TABS"].NewRow();
                                dtRow["NAME"] = oDsTemp.Tables[0].Rows[i]["NAME"];
                                oDsTabs.Tables["ALL_TABS"].Rows.Add(dtRow);
                            }
                            oDsSelectTabs.Tables[0].Rows.Clear();
                        }
                    }
                    oDsSelectTabs.AcceptChanges();
                    oDsTabs.AcceptChanges();
                    gcSelected.RefreshDataSource();
                    gcAllTabs.RefreshDataSource();
                    gvSelTabs.ClearSelection();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                dRow = null;
                dtRow = null;
                oDsTemp = null;
            }
        }//btnRemove_Click

        /// <summary>
        /// Moves the one selected tab up by swapping its NAME value with the row above, not by
        /// moving DataRow objects. At the top it wraps: with 4 rows, index 0 gives iIndexPos 3, so
        /// the first and last names trade places.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            int[] iSelectedRow;
            int iIndex = 0;
            DataRow dRow;
            string sName;
            int iCnt = 0;
            int iRetVal;
            int iIndexPos = 0;

            try
            {
                iSelectedRow = gvSelTabs.GetSelectedRows();
                if (iSelectedRow != null && iSelectedRow.Length > 0)
                {
                    // Selecting more than one row shows message M_3330 and changes nothing.
                    if (iSelectedRow.Length > 1) MessageBox.Show(MsgManager.GetMessage("M_3330"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                    {

                        dRow = gvSelTabs.GetDataRow(iSelectedRow[0]);
                        // The position comes from the table rather than from the grid handle;
                        // gvSelTabs has sorting and filtering turned off, so table positions and
                        // row handles follow the same order.
                        iIndex = oDsSelectTabs.Tables["SEL_TABS"].Rows.IndexOf(dRow);
                        iCnt = oDsSelectTabs.Tables["SEL_TABS"].Rows.Count;

                        if (iIndex == 0)
                            iIndexPos = iCnt - 1;

                        else
                            iIndexPos = iIndex - 1;


                        sName = oDsSelectTabs.Tables["SEL_TABS"].Rows[iIndex]["NAME"].ToString();

                        oDsSelectTabs.Tables["SEL_TABS"].Rows[iIndex]["NAME"] = oDsSelectTabs.Tables["SEL_TABS"].Rows[iIndexPos]["NAME"];

                        oDsSelectTabs.Tables["SEL_TABS"].Rows[iIndexPos]["NAME"] = sName;

                        // The handle of the target position is taken so that the selection follows
                        // the moved name after the refresh.
                        iRetVal = gvSelTabs.GetRowHandle(iIndexPos);
                        oDsSelectTabs.AcceptChanges();
                        gcSelected.RefreshDataSource();

                        gvSelTabs.ClearSelection();
                        gvSelTabs.SelectRow(iRetVal);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }

            }
            finally
            {
                dRow = null;
                iSelectedRow = null;
            }
        }//btnMoveUp_Click

        /// <summary>
        /// Same swap as btnMoveUp_Click, in the other direction. iIndexPos keeps its starting 0
        /// when the last row is selected, so with 4 rows index 3 trades names with index 0,
        /// wrapping to the top.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            int[] iSelectedRow;
            int iIndex = 0;
            DataRow dRow;
            string sName;
            int iCnt = 0;
            int iRetVal;
            int iIndexPos = 0;

            try
            {
                iSelectedRow = gvSelTabs.GetSelectedRows();
                if (iSelectedRow != null && iSelectedRow.Length > 0)
                {
                    // As in btnMoveUp_Click, a multi-row selection only shows M_3330.
                    if (iSelectedRow.Length > 1) MessageBox.Show(MsgManager.GetMessage("M_3330"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                    {

                        dRow = gvSelTabs.GetDataRow(iSelectedRow[0]);
                        iIndex = oDsSelectTabs.Tables["SEL_TABS"].Rows.IndexOf(dRow);
                        iCnt = oDsSelectTabs.Tables["SEL_TABS"].Rows.Count;

                        if (iIndex < iCnt - 1)
                            iIndexPos = iIndex + 1;

                        sName = oDsSelectTabs.Tables["SEL_TABS"].Rows[iIndex]["NAME"].ToString();
                        oDsSelectTabs.Tables["SEL_TABS"].Rows[iIndex]["NAME"] = oDsSelectTabs.Tables["SEL_TABS"].Rows[iIndexPos]["NAME"];

                        oDsSelectTabs.Tables["SEL_TABS"].Rows[iIndexPos]["NAME"] = sName;

                        iRetVal = gvSelTabs.GetRowHandle(iIndexPos);
                        oDsSelectTabs.AcceptChanges();
                        gcSelected.RefreshDataSource();

                        gvSelTabs.ClearSelection();
                        gvSelTabs.SelectRow(iRetVal);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }

            }
            finally
            {
                dRow = null;
                iSelectedRow = null;
            }
        }//btnMoveDown_Click

        /// <summary>
        /// Refuses an empty selection with message M_2823 and keeps the form open.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvSelTabs.RowCount == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2823"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // SaveTabstoDB reads oDtSelected, so the copy must be made first; the same copy is
                // then the result exposed by SelectedTabs.
                oDtSelected = oDsSelectTabs.Tables["SEL_TABS"].Copy();
                SaveTabstoDB();
                if (bSaveFailed) return;
                // SaveTabstoDB catches its own errors; after a failed save the form stays open.
                bCustomTabUpdates = true;
                this.Close();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }

        }//btnSave_Click

        /// <summary>
        /// Nulling the result tells the caller through SelectedTabs that nothing was chosen;
        /// bCustomTabUpdates keeps its value.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {

            try
            {
                oDtSelected = null;
                this.Close();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }//btnCancel_Click

        /// <summary>
        /// Writes oDtSelected as one batch: element 0 deletes the stored rows for this login,
        /// WBS_ID and TASK_DETAILS, and elements 1 to n insert the tabs in order. Example with
        /// SCHEDULES then WORKFLOW: sSql has 3 entries, the DELETE, then SL_NO 1 for SCHEDULES and
        /// SL_NO 2 for WORKFLOW.
        /// </summary>
        private void SaveTabstoDB()
        {
            string[] sSql = null;
            string[] sErrInfo = null;
            string sCounter = string.Empty;
            int iMyCount = 1;
            int iRetVal = -1;
            int iSL = 1;
            System.Text.StringBuilder sb = new StringBuilder();
            int iCounter = 0;

            try
            {
                // With no rows, nothing is sent and bSaveFailed keeps its value; btnSave_Click
                // already blocks this case.
                if (oDtSelected != null && oDtSelected.Rows.Count > 0)
                {
                    // One slot more than the row count leaves room for the DELETE in slot 0.
                    sSql = new string[oDtSelected.Rows.Count + 1];
                    sErrInfo = new string[oDtSelected.Rows.Count + 1];

                    sSql[0] = "DELETE FROM WBS_CUSTOMISE_TABS WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'AND WBS_ID =" + iWBS_ID + " AND TASK_DETAILS= " + iCallFromWBSTask + " ";
                    foreach (DataRow dtRow in oDtSelected.Rows)
                    {
                        // Each insert draws a fresh ID from the NEXT_WBS_CUSTOMISE_TABS_ID counter
                        // in SYS_COUNTERS, returned in iCounter.
                        iRetVal = oTools.GetNextID("NEXT_WBS_CUSTOMISE_TABS_ID", "SYS_COUNTERS", ref iCounter, ref sCounter);

                        // iMyCount starts at 1 and is raised before use, so the first insert lands
                        // in slot 1 and the last in slot n.
                        iMyCount++;
                        sb.Append("INSERT INTO WBS_CUSTOMISE_TABS(SL_NO,SEL_TAB_NAME,LOGIN_NAME,WBS_ID,TASK_DETAILS,ID) ");
                        sb.Append("  VALUES(");
                        sb.Append(iSL);
                        sb.Append(", N'");
                        // Text values pass through oTools.CompileSQL and are written as N'...'
                        // Unicode literals; numbers are appended as they are.
                        sb.Append(oTools.CompileSQL(dtRow["NAME"].ToString()));//NAME
                        sb.Append("', N'");
                        sb.Append(oTools.CompileSQL(oTools.LoginName));
                        sb.Append("',");
                        sb.Append(iWBS_ID);
                        sb.Append(",");
                        sb.Append(iCallFromWBSTask);
                        sb.Append(",");
                        sb.Append(iCounter);
                        sb.Append(" )");
                        sSql[iMyCount - 1] = sb.ToString();
                        // The builder is cleared so that each slot holds a single INSERT.
                        sb.Clear();
                        iSL++;
                    }
                    // sCounter, last set by GetNextID, is passed again here, and on failure its
                    // value after the call is shown as the message.
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sSql, ref sErrInfo, ref sCounter);
                    bSaveFailed = iRetVal != 1;
                    if (bSaveFailed) MessageBox.Show(sCounter, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);


                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "frmCustomiseTab", "WorkBreakDown");
                }
                catch (System.Exception) { }
            }
            finally
            {
                sSql = null;
                sErrInfo = null;
            }
        }//SaveTabstoDB

        /// <summary>
        /// Double-clicking moves every selected row, not only the row under the pointer, because
        /// SelectTabs reads the view's current selection.
        /// </summary>
        private void gcAllTabs_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SelectTabs();
        }
 
 
    }
}
