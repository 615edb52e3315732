/*
 * Links documents to a set of work breakdown tasks in bulk. Load runs first: it joins the caller's
 * task ids into sTaskIds, queries those tasks into oDsTaskDocs with empty document columns, and
 * binds table 0 to the grid. Each later query reuses sTaskIds and the same DataSet. A matching
 * option from the toolstrip re-queries oDsTaskDocs, pairing each task with DOC_INFO records by
 * document and sheet number, by client document number or by vendor document number. Grid events
 * keep WEIGHTAGE in step with LINK_TYPE. The attach button sends the checked, matched rows that
 * are not already linked to ManageTask, then merges per-row status text back into the grid table
 * by SL_NO and shows a summary message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Task = Shared.NucleusEnumerators.Task;
using DevExpress.XtraGrid.Views.Base;
using WSecurity;
using WMsg;
using Nucleus_GateWay;
using Shared;

namespace WorkBreakdown
{
    public partial class frmBulkAttachDoc : Form
    {
        /// <summary>
        /// Supplied by the caller through the constructor. It runs every query, error log and help
        /// call on this form.
        /// </summary>
        private Tools oTools;
        private int iLoadFrom;
        private int iAssoType;
        public int iCallFromWorkspce = 0;
        private CSecurity oCsecurity = null;
        private bool bSecurity = false;
        /// <summary>
        /// Comma-separated task ids built in Load. Every later query pastes this into its IN(...)
        /// clause, so Load must run before any matching or attaching.
        /// </summary>
        private string sTaskIds = string.Empty;
        /// <summary>
        /// Ids of the tasks the caller selected; only read in Load to build sTaskIds.
        /// </summary>
        private List<int> iTaskId;
        private DataTable oDtSelectedDoc = new DataTable();
        private DataTable oDtDocDetails = new DataTable();
        private DataSet oDsTasks = new DataSet();
        /// <summary>
        /// The DataSet the grid shows. Load and DisplayDocuments fill it, and btnAttach_Click reads
        /// from it and merges into it. Its table 0 is keyed on SL_NO.
        /// </summary>
        private DataSet oDsTaskDocs = new DataSet();

        /// <summary>
        /// Picks which join DisplayDocuments builds; each toolstrip menu item passes one value.
        /// </summary>
        enum MatchingOption
        {
            DocumentNumberAndSheetNumber = 0,
            ClientDocumentNumber = 1,
            VendorDocumentNumber = 2
        }

        /// <summary>
        /// Only stores the tools object and task list; nothing is queried until the Load event.
        /// </summary>
        public frmBulkAttachDoc(ref Tools roTools, List<int> riTaskId)
        {
            InitializeComponent();

            oTools = roTools;
            iTaskId = riTaskId;  // Selected Tasks
        }

        /// <summary>
        /// Shows every selected task as a placeholder row: ICHK 0, IDOC_ID 0, blank document
        /// columns, LINK_TYPE 0 and WEIGHTAGE 1. The user then picks a matching option to fill in
        /// documents.
        /// </summary>
        private void frmBulkAttachDoc_Load(object sender, EventArgs e)
        {
            string[] sProcedure = new string[1];
            int iRowAffected = -1;
            string sErrDescription = string.Empty;
            try
            {
                // For example the list [12, 15] becomes "12,15"; an empty list becomes an empty
                // string.
                sTaskIds = string.Join(",", iTaskId);

                // ROW_NUMBER ordered by TASK_ID numbers the rows 1..n as SL_NO, which becomes the
                // table's key below.
                sProcedure[0] = "*,SELECT 0 AS ICHK,ROW_NUMBER() OVER (ORDER BY TASK_ID ASC) AS SL_NO,TASK_ID,TASK_NAME," +
                                 "DOC_NO AS TASK_DOC_NO,SHEET_NO AS TASK_SHEET_NO,CLIENT_DOC_NO AS TASK_CLIENT_DOC_NO,VENDOR_DOC_NO AS TASK_VENDOR_DOC_NO," +
                                 "0 AS IDOC_ID,'' AS DOC_NO,NULL AS REVISION_NO," +
                                 "'' AS DOC_DESCRIPTION,'' AS SHEET_NO,'' AS CLIENT_DOC_NO,'' AS VENDOR_DOC_NO,0 AS LINK_TYPE,1 AS WEIGHTAGE," +
                                 "'' AS NUCLEUS_ERRORS_WARNINGS FROM WBS_DETAILS WHERE TASK_ID IN(" + sTaskIds + ") ORDER BY TASK_ID";

                // A return of 1 together with at least one row counts as success; anything else
                // shows message M_1542 and closes the form.
                iRowAffected = oTools.GetData(oTools.Native, sProcedure, ref oDsTaskDocs, ref sErrDescription);

                if (iRowAffected == 1 && oDsTaskDocs != null && oDsTaskDocs.Tables.Count > 0 && oDsTaskDocs.Tables[0].Rows.Count > 0)
                {
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1542"),
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Close is called from inside Load, and the return stops the binding and
                    // localising steps that follow.
                    this.Close();
                    return;
                }

                this.MinimizeBox = false;

                // With SL_NO as primary key, the DataTable.Merge calls in btnAttach_Click update
                // existing grid rows in place instead of appending new ones.
                oDsTaskDocs.Tables[0].PrimaryKey = new DataColumn[] { oDsTaskDocs.Tables[0].Columns["SL_NO"] };
                // The grid binds to the DefaultView, so later handlers cast FocusedView.DataSource
                // back to DataView.
                gcBulkAttachDoc.DataSource = oDsTaskDocs.Tables[0].DefaultView;

                Localise();

                CWEIManager oCWEIManager = null;
                object oThis = null;

                oCWEIManager = new CWEIManager(ref oTools);
                oThis = this;
                string sErrorMsg = string.Empty;
                // Registers this form with CWEIManager under the module and form names; a result
                // other than 1 leaves the form running unchanged.
                int iRetVal = oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oThis, ref sErrorMsg);

                if (iRetVal != 1)
                {
                }
            }
            catch (Exception Ex)
            {
                // Shows the error, then tries to log it; a failure while logging is swallowed so
                // the handler never rethrows.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "frmBulkAttachDoc_Load", this.Name, "WorkBreakdownStructure");
                }
                catch { }
            }
        }

        /// <summary>
        /// Hands the form title and instance to UIOperations.Close whenever the form closes,
        /// whatever caused the close.
        /// </summary>
        private void frmBulkAttachSpector_FormClosing(object sender, FormClosingEventArgs e)
        {
            UIOperations.Close(this.Text, this);
        }

        /// <summary>
        /// Re-queries oDsTaskDocs with one of three LEFT JOINs from WBS_DETAILS to DOC_INFO. A task
        /// with no match still gets a row, with NULL document columns. A task matching several
        /// documents gets one row per document, all with the same TASK_ID. Every row comes back
        /// with ICHK 1, so all rows start checked.
        /// </summary>
        private void DisplayDocuments(MatchingOption eMatchingOptions)
        {
            string sErrDescription = string.Empty;
            string[] sProcedure = new string[1];
            int iRowAffected = -1;
            DataSet dsTemp = new DataSet();

            try
            {
                switch (eMatchingOptions)
                {
                    case MatchingOption.DocumentNumberAndSheetNumber:
                        // Union of two branches. Tasks with a blank or NULL sheet number join on
                        // DOC_NO only; tasks with a sheet number join on DOC_NO and SHEET_NO. For
                        // example, task doc A with no sheet matches every DOC_INFO row for A,
                        // while task doc A sheet 2 matches only A sheet 2. The outer SELECT
                        // numbers the combined rows.
                        sProcedure[0] = "*,SELECT 1 AS ICHK,CAST(ROW_NUMBER() OVER (ORDER BY TASK_ID ASC) AS INT)AS SL_NO,TASK_ID,TASK_NAME,TASK_DOC_NO," +
                                "TASK_SHEET_NO,TASK_CLIENT_DOC_NO,TASK_VENDOR_DOC_NO," +
                                "IDOC_ID,DOC_NO,INT_REV_NO, REVISION_NO ,DOC_DESCRIPTION,SHEET_NO,CLIENT_DOC_NO,VENDOR_DOC_NO," +
                                "LINK_TYPE,WEIGHTAGE,NUCLEUS_ERRORS_WARNINGS FROM(" +
                                "SELECT 0 AS SL_NO,WD.TASK_ID,WD.TASK_NAME,WD.DOC_NO AS TASK_DOC_NO," +
                                "WD.SHEET_NO AS TASK_SHEET_NO,WD.CLIENT_DOC_NO AS TASK_CLIENT_DOC_NO,WD.VENDOR_DOC_NO AS TASK_VENDOR_DOC_NO," +
                                "DI.IDOC_ID,DI.DOC_NO,DI.INT_REV_NO,DI.REV_NO_VALUE REVISION_NO ,DI.DOC_DESCRIPTION,DI.SHEET_NO,DI.CLIENT_DOC_NO,DI.VENDOR_DOC_NO," +
                                "0 AS LINK_TYPE,1 AS WEIGHTAGE,'' AS NUCLEUS_ERRORS_WARNINGS FROM WBS_DETAILS WD " +
                                "LEFT JOIN DOC_INFO DI ON WD.DOC_NO=DI.DOC_NO" +
                                " WHERE (WD.SHEET_NO IS NULL OR WD.SHEET_NO='') AND TASK_ID IN(" + sTaskIds + ") " +
                                "UNION" +
                                " SELECT 0 AS SL_NO,WD.TASK_ID,WD.TASK_NAME,WD.DOC_NO AS TASK_DOC_NO," +
                                "WD.SHEET_NO AS TASK_SHEET_NO,WD.CLIENT_DOC_NO AS TASK_CLIENT_DOC_NO,WD.VENDOR_DOC_NO AS TASK_VENDOR_DOC_NO," +
                                "DI.IDOC_ID,DI.DOC_NO,DI.INT_REV_NO ,DI.REV_NO_VALUE REVISION_NO,DI.DOC_DESCRIPTION,DI.SHEET_NO,DI.CLIENT_DOC_NO,DI.VENDOR_DOC_NO," +
                                "0 AS LINK_TYPE,1 AS WEIGHTAGE,'' AS NUCLEUS_ERRORS_WARNINGS FROM WBS_DETAILS WD " +
                                "LEFT JOIN DOC_INFO DI ON WD.DOC_NO=DI.DOC_NO AND WD.SHEET_NO=DI.SHEET_NO" +
                                " WHERE (WD.SHEET_NO IS NOT NULL AND WD.SHEET_NO<>'') AND TASK_ID IN(" + sTaskIds + " )) AA ORDER BY TASK_ID,TASK_DOC_NO,TASK_SHEET_NO";
                        break;
                    case MatchingOption.ClientDocumentNumber:
                        // Joins on CLIENT_DOC_NO alone. In SQL, NULL = NULL is not true, so a task
                        // with a NULL client number gets no document.
                        sProcedure[0] = "*,SELECT 1 AS ICHK,CAST(ROW_NUMBER() OVER (ORDER BY WD.TASK_ID ASC) AS INT)AS SL_NO,WD.TASK_ID,WD.TASK_NAME,WD.DOC_NO AS TASK_DOC_NO," +
                                "WD.SHEET_NO AS TASK_SHEET_NO,WD.CLIENT_DOC_NO AS TASK_CLIENT_DOC_NO,WD.VENDOR_DOC_NO AS TASK_VENDOR_DOC_NO," +
                                "DI.IDOC_ID,DI.DOC_NO,DI.INT_REV_NO,DI.REV_NO_VALUE REVISION_NO ,DI.DOC_DESCRIPTION,DI.SHEET_NO,DI.CLIENT_DOC_NO,DI.VENDOR_DOC_NO," +
                                "0 AS LINK_TYPE,1 AS WEIGHTAGE,'' AS NUCLEUS_ERRORS_WARNINGS FROM WBS_DETAILS WD " +
                                "LEFT JOIN DOC_INFO DI ON WD.CLIENT_DOC_NO=DI.CLIENT_DOC_NO" +
                                " WHERE TASK_ID IN(" + sTaskIds + ") " +
                                " ORDER BY TASK_ID,TASK_DOC_NO,TASK_SHEET_NO";
                        break;
                    case MatchingOption.VendorDocumentNumber:
                        // Same as the client option, but joined on VENDOR_DOC_NO.
                        sProcedure[0] = "*,SELECT 1 AS ICHK,CAST(ROW_NUMBER() OVER (ORDER BY WD.TASK_ID ASC) AS INT)AS SL_NO,WD.TASK_ID,WD.TASK_NAME,WD.DOC_NO AS TASK_DOC_NO," +
                                "WD.SHEET_NO AS TASK_SHEET_NO,WD.CLIENT_DOC_NO AS TASK_CLIENT_DOC_NO,WD.VENDOR_DOC_NO AS TASK_VENDOR_DOC_NO," +
                                "DI.IDOC_ID,DI.DOC_NO,DI.INT_REV_NO,DI.REV_NO_VALUE REVISION_NO ,DI.DOC_DESCRIPTION,DI.SHEET_NO,DI.CLIENT_DOC_NO,DI.VENDOR_DOC_NO," +
                                "0 AS LINK_TYPE,1 AS WEIGHTAGE,'' AS NUCLEUS_ERRORS_WARNINGS FROM WBS_DETAILS WD " +
                                "LEFT JOIN DOC_INFO DI ON WD.VENDOR_DOC_NO=DI.VENDOR_DOC_NO" +
                                " WHERE TASK_ID IN(" + sTaskIds + ") " +
                                " ORDER BY TASK_ID,TASK_DOC_NO,TASK_SHEET_NO";
                        break;
                }

                // Fills the same DataSet the grid is already bound to.
                iRowAffected = oTools.GetData(oTools.Native, sProcedure, ref oDsTaskDocs, ref sErrDescription);

                if (iRowAffected == 1 && oDsTaskDocs != null && oDsTaskDocs.Tables.Count > 0 && oDsTaskDocs.Tables[0].Rows.Count > 0)
                {
                }
                else
                {
                    // With no rows, or a return other than 1, the message M_1532 is shown. The
                    // method then returns without rebinding the grid or touching chkIchk.
                    MessageBox.Show(MsgManager.GetMessage("M_1532"),
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Re-keys on the fresh SL_NO column and rebinds, so the grid follows the new
                // column set.
                oDsTaskDocs.Tables[0].PrimaryKey = new DataColumn[] { oDsTaskDocs.Tables[0].Columns["SL_NO"] };
                gcBulkAttachDoc.DataSource = oDsTaskDocs.Tables[0].DefaultView;

                // Keeps the header checkbox in line with the rows, which the query already set to
                // ICHK 1. The CheckedChanged handler runs only if the box was unchecked before.
                chkIchk.Checked = true;
            }
            catch (Exception ex)
            {
                // The exception is shown and logged here rather than rethrown, so the menu handler
                // that called this method continues with its column changes.
                sErrDescription = ex.Message;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DispalyDocuments", this.Name, "WorkBreakdownStructure");
                }
                catch { }
            }
        }

        /// <summary>
        /// Passes the assembly name and this form to CustomiseUI. A result other than 1, or any
        /// exception, leaves the texts loaded from the resource file.
        /// </summary>
        private void Localise()
        {
            CGuiApi oCGuiApi = new CGuiApi();
            Form Loc_Form = null;
            string sErrDescription = string.Empty;

            try
            {
                Loc_Form = this;
                int iRet = oCGuiApi.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref Loc_Form, ref sErrDescription);
                if (iRet != 1) return;
            }
            catch { }
        }

        private void frmBulkAttachSpector_Resize(object sender, EventArgs e)
        {
            try
            {
                // Together with the designer's disabled maximise box, this keeps the fixed-size
                // form from staying maximised.
                if (this.WindowState == FormWindowState.Maximized) this.WindowState = FormWindowState.Normal;
            }
            catch { }
        }

        // <summary>
        // This function gets invoked when Help Button in the ToolStrip of this Form is clicked.
        // </summary>
        // <param name="sender"></param>
        // <param name="e"></param>
        // <returns>None</returns>
        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }

        /// <summary>
        /// Ticks only this option, re-queries, then shows the task's document and sheet columns and
        /// hides its client and vendor columns.
        /// </summary>
        private void tsmDocumentAndSheetNumber_Click(object sender, EventArgs e)
        {
            string sResult = string.Empty;
            try
            {
                tsmDocumentAndSheetNumber.Checked = true;
                tsmClientDocumentNumber.Checked = false;
                tsmVendorDocumentNumber.Checked = false;
                // DisplayDocuments catches its own errors, so the column layout below still
                // changes when the query fails.
                DisplayDocuments(MatchingOption.DocumentNumberAndSheetNumber);
                grdResClientDocNo.VisibleIndex = -1;
                grdResvendorDocNo.VisibleIndex = -1;
                // Places the column right after the task name; for example, if TASK_NAME is at
                // visible index 2, the document number goes to 3 and the sheet number to 4.
                grdResDocNo.VisibleIndex = grdTaskName.VisibleIndex + 1;
                grdResSheetNo.VisibleIndex = grdResDocNo.VisibleIndex + 1;
            }
            catch (Exception ex)
            {
                sResult = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmDocumentAndSheetNumber_Click", this.Name, "WorkBreakdownStructure");
                }
                catch { }
            }
        }

        //<summary>
        //This function triggers when user selects Client Document Number option in ToolStrip Button Matching Option
        //</summary>
        //<param name="sender"></param>
        //<param name="e"></param>
        //<return></return>
        private void tsmClientDocumentNumber_Click(object sender, EventArgs e)
        {
            string sResult = string.Empty;
            try
            {
                // Leaves only this option ticked, so the menu always shows the last chosen
                // matching mode.
                tsmDocumentAndSheetNumber.Checked = false;
                tsmClientDocumentNumber.Checked = true;
                tsmVendorDocumentNumber.Checked = false;
                DisplayDocuments(MatchingOption.ClientDocumentNumber);
                // Hides the document, sheet and vendor columns and shows the task's client number
                // right after the task name.
                grdResvendorDocNo.VisibleIndex = -1;
                grdResDocNo.VisibleIndex = -1;
                grdResSheetNo.VisibleIndex = -1;
                grdResClientDocNo.VisibleIndex = grdTaskName.VisibleIndex + 1;
            }
            catch (Exception ex)
            {
                sResult = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmClientDocumentNumber_Click", this.Name, "WorkBreakdownStructure");
                }
                catch { }
            }
        }

        private void tsmVendorDocumentNumber_Click(object sender, EventArgs e)
        {
            string sResult = string.Empty;
            try
            {
                // Leaves only the vendor option ticked.
                tsmDocumentAndSheetNumber.Checked = false;
                tsmClientDocumentNumber.Checked = false;
                tsmVendorDocumentNumber.Checked = true;
                DisplayDocuments(MatchingOption.VendorDocumentNumber);
                // Shows only the task's vendor number next to the task name; the other three
                // task-side number columns are hidden.
                grdResClientDocNo.VisibleIndex = -1;
                grdResDocNo.VisibleIndex = -1;
                grdResSheetNo.VisibleIndex = -1;
                grdResvendorDocNo.VisibleIndex = grdTaskName.VisibleIndex + 1;
            }
            catch (Exception ex)
            {
                sResult = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmVendorDocumentNumber_Click", this.Name, "WorkBreakdownStructure");
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets ICHK to 1 or 0 on every row of the table, not only the rows visible in the grid.
        /// </summary>
        private void chkIchk_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                int iStatus = 0;

                if (chkIchk.Checked) iStatus = 1;

                if (oDsTaskDocs != null && oDsTaskDocs.Tables.Count > 0 && oDsTaskDocs.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow oDrow in oDsTaskDocs.Tables[0].Rows)
                    {
                        oDrow["ICHK"] = iStatus;
                    }

                    // Commits the bulk change so the rows do not stay in a modified state.
                    oDsTaskDocs.AcceptChanges();
                    gvBulkAttach.PostEditor();
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "chkIchk_CheckedChanged", this.Name, "WorkBreakdownStructure");
                }
                catch { }
            }

        }

        private void btnAttach_Click(object sender, EventArgs e)
        {
            // iLastTaskId and iProcessId group the input rows: every consecutive run of rows for
            // one task shares one INPUT_MAIN row and one process id.
            int iLastTaskId = -1;
            int iTaskId = -1;
            int iProcessId = 0;
            int iLinkType = 0;
            int iWeightage = 0;
            int iObjectId = 0;
            int iSLNo = -1;
            int iTotRowAffected = -1;
            string sErrDescription = string.Empty;
            string[] sProcedure = new string[1];
            bool boolIsVendorUser = false;
            DataRow[] oDrowsSelected = null;
            DataRow[] oALLRows = null;
            DataSet dsProcessResult = new DataSet();
            DataSet dsTaskRelatedItems = new DataSet();
            try
            {
                if (oDsTaskDocs != null && oDsTaskDocs.Tables.Count > 0 && oDsTaskDocs.Tables[0].Rows.Count > 0)
                {
                    // Dropping and re-adding the column clears status text left by an earlier
                    // attach. It comes back as an empty string column.
                    if (oDsTaskDocs.Tables[0].Columns.Contains("NUCLEUS_ERRORS_WARNINGS"))
                    {
                        oDsTaskDocs.Tables[0].Columns.Remove("NUCLEUS_ERRORS_WARNINGS");
                        oDsTaskDocs.Tables[0].Columns.Add("NUCLEUS_ERRORS_WARNINGS", typeof(string));
                    }

                    // Keeps only checked rows that carry a document id, in SL_NO order; rows whose
                    // IDOC_ID is NULL or 0 are left out.
                    oDrowsSelected = oDsTaskDocs.Tables[0].Select("ICHK=1 AND IDOC_ID>0", "SL_NO");

                    // Existing links for these tasks, used below to skip documents that are
                    // already attached.
                    sProcedure[0] = "*, SELECT TASK_ID,LINK_TYPE,OBJECT_ID,OBJECT_TYPE from WBS_OBJECTS WHERE TASK_ID IN (" + sTaskIds + ")";
                    iTotRowAffected = oTools.GetData(oTools.Native, sProcedure, ref dsProcessResult, ref sErrDescription);
                }
                else
                {
                    // Shown when the grid holds no rows at all, for example after a failed load.
                    MessageBox.Show(MsgManager.GetMessage("M_3734"),
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (oDrowsSelected.Length == 0)
                {
                    // Shown when no checked row has a matched document.
                    MessageBox.Show(MsgManager.GetMessage("M_4407"),
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Tracking table with one row per considered selection: it records the process id,
                // status and message for each SL_NO.
                dsTaskRelatedItems.Tables.Add();
                dsTaskRelatedItems.Tables[0].Columns.Add("SL_NO", typeof(int));
                dsTaskRelatedItems.Tables[0].Columns.Add("PROCESS_ID", typeof(int));
                dsTaskRelatedItems.Tables[0].Columns.Add("TASK_ID", typeof(int));
                dsTaskRelatedItems.Tables[0].Columns.Add("IDOC_ID", typeof(int));
                dsTaskRelatedItems.Tables[0].Columns.Add("OBJECT_TYPE", typeof(int));
                dsTaskRelatedItems.Tables[0].Columns.Add("OBJECT_ID", typeof(int));
                dsTaskRelatedItems.Tables[0].Columns.Add("PROCESS_STATUS", typeof(int));
                dsTaskRelatedItems.Tables[0].Columns.Add("NUCLEUS_ERRORS_WARNINGS", typeof(string));
                dsTaskRelatedItems.AcceptChanges();
                // Set the Primary Key Constraint
                dsTaskRelatedItems.Tables[0].PrimaryKey = new DataColumn[] { dsTaskRelatedItems.Tables[0].Columns["PROCESS_ID"], dsTaskRelatedItems.Tables[0].Columns["OBJECT_TYPE"], dsTaskRelatedItems.Tables[0].Columns["OBJECT_ID"] };
                dsTaskRelatedItems.AcceptChanges();

                string sResult = string.Empty;
                DataSet dsEnteredData = null;
                DataRow oNewRow = null;
                DataRow oProcessRow = null;
                cWorkBreakdownStructure oCWorkBreakdownStructure = new cWorkBreakdownStructure(ref oTools);

                //check all input tables are available
                if (oCWorkBreakdownStructure.GetSchema_Task(NucleusEnumerators.Task.Operations.Link, ref dsEnteredData, ref sResult) != NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                {
                    throw new Exception(sResult);
                }

                //Fill data in all required tables
                int iDuplicateCount = 0;
                for (int iSelectedCount = 0; iSelectedCount < oDrowsSelected.Length; iSelectedCount++)
                {
                    if (Convert.ToInt32(oDrowsSelected[iSelectedCount]["ICHK"].ToString()) != 0)
                    {
                        // TryParse yields 0 for a NULL cell, so a row without a task or document
                        // id fails the check below and is skipped entirely.
                        int.TryParse(oDrowsSelected[iSelectedCount]["TASK_ID"].ToString(), out iTaskId);
                        int.TryParse(oDrowsSelected[iSelectedCount]["LINK_TYPE"].ToString(), out iLinkType);
                        int.TryParse(oDrowsSelected[iSelectedCount]["WEIGHTAGE"].ToString(), out iWeightage);
                        int.TryParse(oDrowsSelected[iSelectedCount]["IDOC_ID"].ToString(), out iObjectId);
                        int.TryParse(oDrowsSelected[iSelectedCount]["SL_NO"].ToString(), out iSLNo);

                        if (iTaskId > 0 && iObjectId > 0)
                        {
                            if (dsProcessResult != null && dsProcessResult.Tables.Count > 0 && dsProcessResult.Tables[0].Rows.Count > 0)
                            {
                                // Counts existing WBS_OBJECTS rows with the same task, link type
                                // and object id. Field<int> needs those three columns to hold
                                // non-null integers. A count above 0 means the link already
                                // exists: the row is reported but not sent.
                                iDuplicateCount = dsProcessResult.Tables[0].AsEnumerable().Where(row => row.Field<int>("TASK_ID") == iTaskId && row.Field<int>("LINK_TYPE") == iLinkType && row.Field<int>("OBJECT_ID") == iObjectId)
                            .Select(row => new
                            {
                                mat_id = row["OBJECT_ID"]
                            })
                        .Distinct().Count();
                            }

                            if (iDuplicateCount == 0)
                            {
                                // Rows are in SL_NO order, which follows TASK_ID, so a task's rows
                                // sit together. For example, rows for tasks 12, 12 and 15 get
                                // process ids 1, 1 and 2 under two main rows.
                                if (iTaskId != iLastTaskId)
                                {
                                    iLastTaskId = iTaskId;
                                    iProcessId++;
                                    oNewRow = dsEnteredData.Tables[Task.TaskSchema.INPUT_MAIN.ToString()].NewRow();
                                    oNewRow[Task.InputMain.PROCESS_ID.ToString()] = iProcessId;
                                    oNewRow[Task.InputMain.TASK_ID.ToString()] = iTaskId;
                                    dsEnteredData.Tables[Task.TaskSchema.INPUT_MAIN.ToString()].Rows.Add(oNewRow);
                                }
                                oNewRow = dsEnteredData.Tables[Task.TaskSchema.INPUT_TASK_RELATED_ITEMS_CREATE.ToString()].NewRow();
                                oNewRow[Task.TaskRelatedItems.PROCESS_ID.ToString()] = iProcessId;
                                // Link type 0 keeps the user's weightage; any other value is sent
                                // as link type 1 with weightage 0.
                                if (iLinkType == 0)
                                {
                                    oNewRow[Task.TaskRelatedItems.LINK_TYPE.ToString()] = 0;
                                    oNewRow[Task.TaskRelatedItems.WEIGHTAGE.ToString()] = iWeightage;
                                }
                                else
                                {
                                    oNewRow[Task.TaskRelatedItems.LINK_TYPE.ToString()] = 1;
                                    oNewRow[Task.TaskRelatedItems.WEIGHTAGE.ToString()] = 0;
                                }
                                oNewRow[Task.TaskRelatedItems.OBJECT_ID.ToString()] = iObjectId;
                                oNewRow[Task.TaskRelatedItems.OBJECT_TYPE.ToString()] = NucleusEnumerators.Nucleus_Objects.Document;

                                dsEnteredData.Tables[Task.TaskSchema.INPUT_TASK_RELATED_ITEMS_CREATE.ToString()].Rows.Add(oNewRow);
                            }

                            // Every considered row gets a tracking row, whether new or duplicate.
                            // A duplicate takes the current process id, which is 0 if no new row
                            // has been added yet.
                            oProcessRow = dsTaskRelatedItems.Tables[0].NewRow();
                            oProcessRow["SL_NO"] = iSLNo;
                            oProcessRow["PROCESS_ID"] = iProcessId;
                            oProcessRow["TASK_ID"] = iTaskId;
                            oProcessRow["IDOC_ID"] = iObjectId;
                            oProcessRow["OBJECT_TYPE"] = 0;
                            oProcessRow["OBJECT_ID"] = iObjectId;
                            // M_16480 marks a row queued for linking and M_16481 a row skipped as
                            // already linked; later steps may overwrite either.
                            if (iDuplicateCount == 0)
                                oProcessRow["NUCLEUS_ERRORS_WARNINGS"] = MsgManager.GetMessage("M_16480");
                            else
                                oProcessRow["NUCLEUS_ERRORS_WARNINGS"] = MsgManager.GetMessage("M_16481");
                            dsTaskRelatedItems.Tables[0].Rows.Add(oProcessRow);
                        }
                    }
                }
                dsEnteredData.AcceptChanges();
                dsTaskRelatedItems.AcceptChanges();
                WBSFunctions oWBSFunctions = new WBSFunctions(ref oTools);
                // ManageTask runs only when the first input table received rows; otherwise the
                // tracking rows go straight to the grid below.
                if (dsEnteredData.Tables[0].Rows.Count > 0)
                {
                    NucleusEnumerators.ReturnCode_Nucleus iOutput = NucleusEnumerators.ReturnCode_Nucleus.Error; //-1
                    iOutput = oCWorkBreakdownStructure.ManageTask(NucleusEnumerators.Task.Operations.Link, ref dsEnteredData, ref sResult);
                    // Brings the per-item results, including PROCESS_STATUS, into the tracking
                    // rows that share the same key.
                    if (dsEnteredData.Tables.Contains(Task.TaskSchema.PROCESS_DETAILS.ToString()) && dsEnteredData.Tables[Task.TaskSchema.PROCESS_DETAILS.ToString()].Rows.Count > 0)
                    {
                        dsTaskRelatedItems.Tables[0].Merge(dsEnteredData.Tables[Task.TaskSchema.PROCESS_DETAILS.ToString()]);
                    }

                    // When the whole call succeeded, genealogy is assigned to each task whose main
                    // row reports success.
                    if (iOutput == NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                    {
                        foreach (DataRow oMainRow in dsEnteredData.Tables[Task.TaskSchema.INPUT_MAIN.ToString()].Select(Task.InputMain._PROCESS_STATUS_ + "=" + NucleusEnumerators.Task.Status.Succeed.GetHashCode()))
                        {
                            int.TryParse(oMainRow["TASK_ID"].ToString(), out iTaskId);
                            oWBSFunctions.AssignDocumentGenealogyintoTask(iTaskId, ref sErrDescription);
                        }
                    }

                    // Picks the main rows that did not succeed, so their error text can be copied
                    // onto the tracking rows of the same task.
                    oDrowsSelected = dsEnteredData.Tables[Task.TaskSchema.INPUT_MAIN.ToString()].Select(Task.InputMain._PROCESS_STATUS_ + "<>" + NucleusEnumerators.Task.Status.Succeed.GetHashCode());

                    for (int iCount = 0; iCount < oDrowsSelected.Length; iCount++)
                    {
                        int.TryParse(oDrowsSelected[iCount]["TASK_ID"].ToString(), out iTaskId);
                        oALLRows = dsTaskRelatedItems.Tables[0].Select("TASK_ID=" + iTaskId);
                        if (iOutput == NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                        {
                            int iOutPut = oWBSFunctions.AssignDocumentGenealogyintoTask(iTaskId, ref sErrDescription);
                        }
                        for (int iCount1 = 0; iCount1 < oALLRows.Length; iCount1++)
                        {
                            // Item status equal to Succeed takes the main row's error message.
                            // Status -1 appends it only when both texts are non-empty. An empty
                            // status gets M_16482.
                            if (oALLRows[iCount1]["PROCESS_STATUS"].ToString() != string.Empty && Convert.ToInt32(oALLRows[iCount1]["PROCESS_STATUS"].ToString()) == NucleusEnumerators.Task.Status.Succeed.GetHashCode())
                            {
                                oALLRows[iCount1]["NUCLEUS_ERRORS_WARNINGS"] = oDrowsSelected[iCount]["" + Task.InputTask._NUCLEUS_ERROR_MESSAGE_.ToString() + ""].ToString();
                            }
                            else if (oALLRows[iCount1]["PROCESS_STATUS"].ToString() != string.Empty && Convert.ToInt32(oALLRows[iCount1]["PROCESS_STATUS"].ToString()) == -1)
                            {
                                if (oDrowsSelected[iCount]["" + Task.InputTask._NUCLEUS_ERROR_MESSAGE_.ToString() + ""].ToString().Length > 0 && oALLRows[iCount1]["NUCLEUS_ERRORS_WARNINGS"].ToString().Length > 0)
                                    oALLRows[iCount1]["NUCLEUS_ERRORS_WARNINGS"] = oALLRows[iCount1]["NUCLEUS_ERRORS_WARNINGS"] + oDrowsSelected[iCount]["" + Task.InputTask._NUCLEUS_ERROR_MESSAGE_.ToString() + ""].ToString();
                            }
                            else if (oALLRows[iCount1]["PROCESS_STATUS"].ToString() == string.Empty)
                            {
                                oALLRows[iCount1]["NUCLEUS_ERRORS_WARNINGS"] = MsgManager.GetMessage("M_16482");
                            }

                        }
                    }

                    // Re-keys the tracking table on SL_NO so that the Merge into the grid table,
                    // which is also keyed on SL_NO, updates matching grid rows.
                    dsTaskRelatedItems.AcceptChanges();
                    // Make the DataTable have a Primary Key Constraint
                    dsTaskRelatedItems.Tables[0].PrimaryKey = new DataColumn[] { dsTaskRelatedItems.Tables[0].Columns["SL_NO"] };
                    dsTaskRelatedItems.Tables[0].DefaultView.Sort = "SL_NO";
                    // Remove unwanted columns
                    try
                    {
                        // These columns are only needed for the ManageTask round trip, so they are
                        // dropped before merging.
                        if (dsTaskRelatedItems.Tables[0].Columns.Contains("PROCESS_ID"))
                        {
                            dsTaskRelatedItems.Tables[0].Columns.Remove("PROCESS_ID");
                        }
                        if (dsTaskRelatedItems.Tables[0].Columns.Contains("OBJECT_TYPE"))
                        {
                            dsTaskRelatedItems.Tables[0].Columns.Remove("OBJECT_TYPE");
                        }
                        if (dsTaskRelatedItems.Tables[0].Columns.Contains("OBJECT_ID"))
                        {
                            dsTaskRelatedItems.Tables[0].Columns.Remove("OBJECT_ID");
                        }
                        // Merge adds columns the grid table lacks by default, so PROCESS_STATUS
                        // arrives here and the summary Selects below can use it.
                        oDsTaskDocs.Tables[0].Merge(dsTaskRelatedItems.Tables[0].DefaultView.ToTable());
                    }
                    catch { }
                }
                else
                {
                    // Reached when no new link was queued, for example when every selected row
                    // already exists; the tracking rows with their messages are merged unchanged.
                    dsTaskRelatedItems.Tables[0].PrimaryKey = new DataColumn[] { dsTaskRelatedItems.Tables[0].Columns["SL_NO"] };
                    dsTaskRelatedItems.Tables[0].DefaultView.Sort = "SL_NO";
                    // Remove unwanted columns
                    try
                    {
                        if (dsTaskRelatedItems.Tables[0].Columns.Contains("PROCESS_ID"))
                        {
                            dsTaskRelatedItems.Tables[0].Columns.Remove("PROCESS_ID");
                        }
                        if (dsTaskRelatedItems.Tables[0].Columns.Contains("OBJECT_TYPE"))
                        {
                            dsTaskRelatedItems.Tables[0].Columns.Remove("OBJECT_TYPE");
                        }
                        if (dsTaskRelatedItems.Tables[0].Columns.Contains("OBJECT_ID"))
                        {
                            dsTaskRelatedItems.Tables[0].Columns.Remove("OBJECT_ID");
                        }
                        oDsTaskDocs.Tables[0].Merge(dsTaskRelatedItems.Tables[0].DefaultView.ToTable());
                    }
                    catch { }
                }

                // Grid rows still without text after the merge: unchecked rows get M_16482, and
                // checked rows that had no document get M_16483.
                oALLRows = oDsTaskDocs.Tables[0].Select("NUCLEUS_ERRORS_WARNINGS='' OR NUCLEUS_ERRORS_WARNINGS IS NULL");

                for (int iCount1 = 0; iCount1 < oALLRows.Length; iCount1++)
                {
                    if (oALLRows[iCount1]["ICHK"].ToString() == "0")
                    {
                        oALLRows[iCount1]["NUCLEUS_ERRORS_WARNINGS"] = MsgManager.GetMessage("M_16482");
                    }
                    else
                    {
                        oALLRows[iCount1]["NUCLEUS_ERRORS_WARNINGS"] = MsgManager.GetMessage("M_16483");
                    }
                }

                oDsTaskDocs.AcceptChanges();

                // Makes sure the grid table does not keep the internal columns if the merge
                // brought them in.
                if (oDsTaskDocs.Tables[0].Columns.Contains("PROCESS_ID"))
                {
                    oDsTaskDocs.Tables[0].Columns.Remove("PROCESS_ID");
                }
                if (oDsTaskDocs.Tables[0].Columns.Contains("OBJECT_TYPE"))
                {
                    oDsTaskDocs.Tables[0].Columns.Remove("OBJECT_TYPE");
                }
                if (oDsTaskDocs.Tables[0].Columns.Contains("OBJECT_ID"))
                {
                    oDsTaskDocs.Tables[0].Columns.Remove("OBJECT_ID");
                }
                oDsTaskDocs.AcceptChanges();

                gvBulkAttach.PostEditor();

                int iLinkedCount = 0;
                int iUnLinkedCount = 0;
                int iBeckonCount = 0;

                // Chooses one summary message. If every grid row has status 1, M_877 is shown; if
                // every row has -1, M_1166; if any row has a non-null status, M_1165. For example,
                // with 5 rows, 3 at status 1 and 2 NULL, only the last test holds.
                oALLRows = oDsTaskDocs.Tables[0].Select("PROCESS_STATUS =-1");
                if (oALLRows.Length == oDsTaskDocs.Tables[0].Rows.Count)
                    iBeckonCount = 1;

                oALLRows = oDsTaskDocs.Tables[0].Select("PROCESS_STATUS =1");
                if (oALLRows.Length == oDsTaskDocs.Tables[0].Rows.Count)
                    iLinkedCount = 1;

                oALLRows = oDsTaskDocs.Tables[0].Select("PROCESS_STATUS  is NULL");
                if (oALLRows.Length < oDsTaskDocs.Tables[0].Rows.Count)
                    iUnLinkedCount = 1;

                if (iLinkedCount == 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_877"),
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (iBeckonCount == 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1166"),
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (iUnLinkedCount == 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1165"),
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnAttach_Click", this.Name, "WorkBreakdownStructure");
                }
                catch { }
            }
        }

        /// <summary>
        /// After the link type changes, this finds the first grid row with the same TASK_ID and
        /// IDOC_ID. It sets WEIGHTAGE to 0 for link type 1, and raises a weightage of 0 to 1
        /// otherwise. For example, switching a row to type 1 turns weightage 5 into 0; switching it
        /// back gives 1.
        /// </summary>
        private void repLinkType_SelectedValueChanged(object sender, EventArgs e)
        {
            DataTable oDTRow = new DataTable();
            DataRow[] oDRowArray = null;
            int iLinkType = -1;
            int iWeightage = 0;
            int iTaskId = -1;
            int iDocId = -1;
            try
            {
                try
                {
                    // Pushes the combo value into the row first, so LINK_TYPE read below is the
                    // new selection.
                    gvBulkAttach.PostEditor();
                    gcBulkAttachDoc.FocusedView.RefreshData();
                }
                catch { }
                oDsTaskDocs.AcceptChanges();
                // Copies the view's schema, empties it, and imports only the focused row, giving a
                // one-row table to read values from.
                oDTRow = ((DataView)gcBulkAttachDoc.FocusedView.DataSource).ToTable();
                oDTRow.Rows.Clear();
                oDTRow.ImportRow(((ColumnView)gcBulkAttachDoc.FocusedView).GetDataRow(((ColumnView)gcBulkAttachDoc.FocusedView).FocusedRowHandle));

                // If no value is selected then return.
                if (oDTRow == null) return;

                if (oDTRow.Rows.Count > 0)
                {
                    int.TryParse(oDTRow.Rows[0]["LINK_TYPE"].ToString(), out iLinkType);
                    int.TryParse(oDTRow.Rows[0]["TASK_ID"].ToString(), out iTaskId);
                    int.TryParse(oDTRow.Rows[0]["IDOC_ID"].ToString(), out iDocId);
                    int.TryParse(oDTRow.Rows[0]["WEIGHTAGE"].ToString(), out iWeightage);
                    // TASK_ID and IDOC_ID locate the grid row; only the first match is changed.
                    oDRowArray = oDsTaskDocs.Tables[0].Select("TASK_ID=" + iTaskId + " AND IDOC_ID=" + iDocId);

                    if (oDRowArray.Length != 0)
                    {
                        if (iLinkType == 1)
                        {
                            oDRowArray[0]["WEIGHTAGE"] = 0;
                        }
                        else
                        {
                            if (iWeightage == 0)
                            {
                                oDRowArray[0]["WEIGHTAGE"] = 1;
                            }
                        }
                    }
                }
                oDsTaskDocs.AcceptChanges();
                gvBulkAttach.PostEditor();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                oDTRow = null;
            }
        }

        /// <summary>
        /// When the weightage column gains focus, editing is allowed only if the focused row's
        /// LINK_TYPE is 0.
        /// </summary>
        private void gvSpectorFromMenu_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            DataTable oDTRow = new DataTable();
            int iLinkType = -1;
            int iWeightage = 0;

            try
            {
                if (((ColumnView)gvBulkAttach).FocusedColumn != null)
                {
                    if (((ColumnView)gvBulkAttach).FocusedColumn.Name == "grdWeightage")
                    {
                        oDsTaskDocs.AcceptChanges();
                        // Builds a one-row copy of the focused row to read LINK_TYPE from.
                        oDTRow = ((DataView)gcBulkAttachDoc.FocusedView.DataSource).ToTable();
                        oDTRow.Rows.Clear();
                        oDTRow.ImportRow(((ColumnView)gcBulkAttachDoc.FocusedView).GetDataRow(((ColumnView)gcBulkAttachDoc.FocusedView).FocusedRowHandle));

                        // If no value is selected then return.
                        if (oDTRow == null) return;

                        if (oDTRow.Rows.Count > 0)
                        {
                            int.TryParse(oDTRow.Rows[0]["LINK_TYPE"].ToString(), out iLinkType);
                            if (iLinkType == 1)
                            {
                                oDTRow.Rows[0]["WEIGHTAGE"] = 0;
                            }
                            else
                            {
                                int.TryParse(oDTRow.Rows[0]["WEIGHTAGE"].ToString(), out iWeightage);
                                if (iWeightage == 0)
                                {
                                    oDTRow.Rows[0]["WEIGHTAGE"] = 1;
                                }
                            }
                        }

                        // When no row is focused, iLinkType stays -1 and the column becomes
                        // read-only.
                        if (iLinkType == 0)
                        {
                            gvBulkAttach.FocusedColumn.OptionsColumn.AllowEdit = true;
                        }
                        else
                        {
                            gvBulkAttach.FocusedColumn.OptionsColumn.AllowEdit = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "gvSpectorFromMenu_FocusedColumnChanged", this.Name, "WorkBreakdownStructure");
                }
                catch { }
            }
        }

        /// <summary>
        /// Applies the same LINK_TYPE rule to the weightage column whenever the focused row
        /// changes, while any column has focus.
        /// </summary>
        private void gvSpectorFromMenu_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            DataTable oDTRow = new DataTable();
            int iLinkType = -1;
            int iWeightage = 0;
            try
            {
                if (((ColumnView)gvBulkAttach).FocusedColumn != null)
                {
                    oDsTaskDocs.AcceptChanges();
                    // Builds a one-row copy of the newly focused row to read LINK_TYPE from.
                    oDTRow = ((DataView)gcBulkAttachDoc.FocusedView.DataSource).ToTable();
                    oDTRow.Rows.Clear();
                    oDTRow.ImportRow(((ColumnView)gcBulkAttachDoc.FocusedView).GetDataRow(((ColumnView)gcBulkAttachDoc.FocusedView).FocusedRowHandle));

                    // If no value is selected then return.
                    if (oDTRow == null) return;

                    if (oDTRow.Rows.Count > 0)
                    {
                        int.TryParse(oDTRow.Rows[0]["LINK_TYPE"].ToString(), out iLinkType);
                        if (iLinkType == 1)
                        {
                            oDTRow.Rows[0]["WEIGHTAGE"] = 0;
                        }
                        else
                        {
                            int.TryParse(oDTRow.Rows[0]["WEIGHTAGE"].ToString(), out iWeightage);
                            if (iWeightage == 0)
                            {
                                oDTRow.Rows[0]["WEIGHTAGE"] = 1;
                            }
                        }
                    }

                    // Only link type 0 leaves weightage editable; any other value, including -1
                    // when no row is found, locks it.
                    if (iLinkType == 0)
                    {
                        grdWeightage.OptionsColumn.AllowEdit = true;
                    }
                    else
                    {
                        grdWeightage.OptionsColumn.AllowEdit = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "gvSpectorFromMenu_FocusedRowChanged", this.Name, "WorkBreakdownStructure");
                }
                catch { }
            }
        }


        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing raises FormClosing, which hands the form to UIOperations.Close.
                this.Close();
            }
            catch { }
        }
    }
}
