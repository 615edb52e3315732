/*
 * Loads the notification recipients of a task genealogy into one grid table, lets the user add
 * groups to it, and decides which rule columns can be edited. FillNotificationForTaskGenealogy
 * asks the gateway for the NOTIFICATION_USER and NOTIFICATION_GROUP tables and copies both into
 * the single table built by MakeNotificationDataSet. It then pads that table so event types 0 to 3
 * each have at least one row, and binds it to gcTask. SelectTskNewUsersGroupGenealogy later adds
 * or restores group rows in that same oDsGenoNotify, so the fill must run first. Because
 * AcceptChanges follows every change, DataRowState stays Unchanged and only the ROW_STATUS column
 * tells rows apart: "O" for loaded or restored rows, "A" for rows added here, while "D" is only
 * read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;



namespace WorkBreakdown
{
    public partial class frmNotification : System.Windows.Forms.Form
    {
        /// <summary>
        /// Switches the BEFORE_EVENT and ON_DELAY_EVENT columns of gvRule between editable and
        /// locked for the given rule row. Event types 1 and 3 always lock both columns and drop
        /// their editors. Other types open the columns only when the row's LOGIN_NAME is non-empty,
        /// and BEFORE_EVENT then gets the rpiRuleBeforeEventNumericUpDown editor. sErr is not
        /// written, and the method returns 1 on every path, even when a row or column access
        /// throws, since the catch discards the exception.
        /// </summary>
        private int SelectEditorRule(System.Data.DataRow oSelectedRow, ref string sErr)
        {
            
            // Despite its name, this local ends up holding the row's LOGIN_NAME value, read below.
            String sNotificationEventType = string.Empty;
            try
            {
                if (oSelectedRow.ToString().Length > 0)
                {
                    // The event type goes into the form field sPropertyFieldName rather than a
                    // local, so its value remains after this call returns.
                    sPropertyFieldName = oSelectedRow["NOTIFICATION_EVENT_TYPE"].ToString();
                    // A DBNull login converts to an empty string, which leads to the locked branch
                    // below.
                    sNotificationEventType=oSelectedRow["LOGIN_NAME"].ToString();
                    // Types 1 and 3 are the types whose loaded rows never receive BEFORE_EVENT or
                    // ON_DELAY_EVENT in FillNotificationForTaskGenealogy, so these columns close
                    // for them regardless of login.
                    if (sPropertyFieldName == "1" || sPropertyFieldName == "3")
                    {                        
                        // Clearing ColumnEdit removes the custom editor, and AllowEdit and
                        // ReadOnly are both set so the cell can neither open an editor nor accept
                        // a value.
                        this.gvRule.Columns["BEFORE_EVENT"].ColumnEdit = null;
                        gvRule.Columns["BEFORE_EVENT"].OptionsColumn.AllowEdit = false;
                        gvRule.Columns["BEFORE_EVENT"].OptionsColumn.ReadOnly = true;
                        gvRule.Columns["ON_DELAY_EVENT"].ColumnEdit = null;
                        gvRule.Columns["ON_DELAY_EVENT"].OptionsColumn.AllowEdit = false;
                        gvRule.Columns["ON_DELAY_EVENT"].OptionsColumn.ReadOnly = true;
                    }
                    else
                    {
                        // Only rows that name a user login are opened; group rows and placeholder
                        // rows never get a LOGIN_NAME, so they fall to the locked branch.
                        if (sNotificationEventType != string.Empty)
                        {
                            gvRule.Columns["BEFORE_EVENT"].ColumnEdit = rpiRuleBeforeEventNumericUpDown;
                            gvRule.Columns["BEFORE_EVENT"].OptionsColumn.AllowEdit = true;
                            gvRule.Columns["BEFORE_EVENT"].OptionsColumn.ReadOnly = false;
                            // Only the flags of ON_DELAY_EVENT change here; its ColumnEdit keeps
                            // whatever was last set, which is null after a type 1 or 3 row has
                            // been handled.
                            gvRule.Columns["ON_DELAY_EVENT"].OptionsColumn.AllowEdit = true;
                            gvRule.Columns["ON_DELAY_EVENT"].OptionsColumn.ReadOnly = false;
                           
                        }
                        else if (sNotificationEventType == string.Empty)
                        {
                            // No editor is removed in this branch; the two flags alone stop the
                            // cells from being edited.
                            gvRule.Columns["BEFORE_EVENT"].OptionsColumn.AllowEdit = false;
                            gvRule.Columns["BEFORE_EVENT"].OptionsColumn.ReadOnly = true;
                            gvRule.Columns["ON_DELAY_EVENT"].OptionsColumn.AllowEdit = false;
                            gvRule.Columns["ON_DELAY_EVENT"].OptionsColumn.ReadOnly = true;
                            
                        }
                    }

                }
            }
            catch (Exception)
            {

            }

            return 1;
        }

        /// <summary>
        /// Loads the recipients for iGeno_Key and shows them in gcTask, with one row per recipient
        /// per event type. USER_OR_GROUP_IDENTIFIER is 1 for users and 0 for groups, and ROW_STATUS
        /// is "O". Any failure, including an error returned by the gateway, is shown in a message
        /// box and logged. In that case the DataSource assignment and the layout steps at the end
        /// are skipped.
        /// </summary>
        private void FillNotificationForTaskGenealogy()
        {
            int rc = -1;
            String sErr = String.Empty;
            String[] saFilter = new String[2];
            System.Data.DataRow[] oFoundRow1;
            System.Data.DataRow oDataRow = null, oGenoDataRow = null;
            Nucleus_GateWay.cWorkBreakdownStructure oWorkBreakdown = null;
            System.Data.DataSet oDsTaskNotify = new System.Data.DataSet();
            System.Data.DataRow oDataRowNew1 = null, oDataRowNew = null;

            try
            {                
                List<Shared.NucleusEnumerators.Task.TaskProperties> oTaskPropertyList = new List<Shared.NucleusEnumerators.Task.TaskProperties>();

                String sExternalErr = string.Empty;
                // The local starts as null, so a new gateway object is built from oTools on every
                // call.
                if (oWorkBreakdown == null) oWorkBreakdown = new Nucleus_GateWay.cWorkBreakdownStructure(ref this.oTools);

                // The call fills the form field oDsTaskDetails, which the loops below read through
                // the table names NOTIFICATION_USER and NOTIFICATION_GROUP.
                if (!(oWorkBreakdown.GetNotificationForTaskGenealogy(this.iGeno_Key, ref this.oDsTaskDetails, ref sExternalErr)
                        == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
                {
                    // The gateway's error text becomes the exception message that the catch below
                    // shows to the user.
                    throw new Exception(sExternalErr);
                }

                // oDsGenoNotify is a form field that is replaced on each load, so rows that
                // SelectTskNewUsersGroupGenealogy added or restored before are dropped.
                oDsGenoNotify = MakeNotificationDataSet();
                

                // Numeric fields go through ToString and Convert, so an empty ON_EVENT,
                // AFTER_EVENT, NOTIFICATION_GENO_ID or NOTIFICATION_EVENT_TYPE throws a
                // FormatException and ends the whole load.
                for (int iUserIndex = 0; iUserIndex < oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows.Count; iUserIndex++)
                {
                    oDataRowNew = oDsGenoNotify.Tables[0].NewRow();

                    // USER_OR_USERGROUP is the one display column shared by both kinds of row; for
                    // users it repeats the login name.
                    oDataRowNew["USER_OR_USERGROUP"] = oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["LOGIN_NAME"].ToString();
                    oDataRowNew["LOGIN_NAME"] = oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["LOGIN_NAME"].ToString();
                    oDataRowNew["USER_NAME"] = oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["USER_NAME"].ToString();
                    oDataRowNew["ON_EVENT"] = Convert.ToInt32(oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["ON_EVENT"].ToString());
                    oDataRowNew["AFTER_EVENT"] = Convert.ToDecimal(oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["AFTER_EVENT"].ToString());

                    // BEFORE_EVENT and ON_DELAY_EVENT are copied only for event types 0 and 2, and
                    // only when non-empty; otherwise they stay DBNull. Example: a type 1 row whose
                    // BEFORE_EVENT is 5 still ends up with a null BEFORE_EVENT.
                    if (oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["NOTIFICATION_EVENT_TYPE"].ToString() == "0"
                        || oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                    {
                        if(oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["BEFORE_EVENT"].ToString().Length >0)
                        oDataRowNew["BEFORE_EVENT"] = Convert.ToDecimal(oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["BEFORE_EVENT"].ToString());
                        if (oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["ON_DELAY_EVENT"].ToString().Length > 0)
                        oDataRowNew["ON_DELAY_EVENT"] = Convert.ToInt32(oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["ON_DELAY_EVENT"].ToString());
                    }
                    oDataRowNew["NOTIFICATION_GENO_ID"] = Convert.ToInt32(oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["NOTIFICATION_GENO_ID"].ToString());
                    oDataRowNew["NOTIFICATION_EVENT_TYPE"] = Convert.ToInt32(oDsTaskDetails.Tables["NOTIFICATION_USER"].Rows[iUserIndex]["NOTIFICATION_EVENT_TYPE"].ToString());
                    // "O" is the status given to every row read from the gateway.
                    oDataRowNew["ROW_STATUS"] = "O";
                    oDataRowNew["USER_OR_GROUP_IDENTIFIER"] = 1;
                    oDsGenoNotify.Tables[0].Rows.Add(oDataRowNew);
                }
                // AcceptChanges marks the added rows Unchanged, so DataRowState gives no hint of
                // which rows are new.
                oDsGenoNotify.AcceptChanges();


                // Group rows follow the same rules as user rows but fill GROUP_CODE and GROUP_DESC
                // instead of LOGIN_NAME and USER_NAME.
                for (int iGroupIndex = 0; iGroupIndex < oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows.Count; iGroupIndex++)
                {
                    oDataRowNew = oDsGenoNotify.Tables[0].NewRow();
                    oDataRowNew["USER_OR_USERGROUP"] = oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["GROUP_DESC"].ToString();
                    // GROUP_CODE is an Int32 column, so the text copied here is converted on
                    // assignment and must be numeric, or the load fails.
                    oDataRowNew["GROUP_CODE"] = oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["GROUP_CODE"].ToString();
                    oDataRowNew["GROUP_DESC"] = oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["GROUP_DESC"].ToString();
                    oDataRowNew["ON_EVENT"] = Convert.ToInt32(oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["ON_EVENT"].ToString());
                    oDataRowNew["AFTER_EVENT"] = Convert.ToDecimal(oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["AFTER_EVENT"].ToString());

                    if (oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["NOTIFICATION_EVENT_TYPE"].ToString() == "0"
                        || oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                    {
                        if (oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["BEFORE_EVENT"].ToString().Length > 0)
                        oDataRowNew["BEFORE_EVENT"] = Convert.ToDecimal(oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["BEFORE_EVENT"].ToString());
                        if (oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["ON_DELAY_EVENT"].ToString().Length > 0)
                        oDataRowNew["ON_DELAY_EVENT"] = Convert.ToInt32(oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["ON_DELAY_EVENT"].ToString());
                    }

                    oDataRowNew["ROW_STATUS"] = "O";
                    oDataRowNew["NOTIFICATION_GENO_ID"] = Convert.ToInt32(oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["NOTIFICATION_GENO_ID"].ToString());
                    oDataRowNew["NOTIFICATION_EVENT_TYPE"] = Convert.ToInt32(oDsTaskDetails.Tables["NOTIFICATION_GROUP"].Rows[iGroupIndex]["NOTIFICATION_EVENT_TYPE"].ToString());
                    oDataRowNew["USER_OR_GROUP_IDENTIFIER"] = 0;
                    oDsGenoNotify.Tables[0].Rows.Add(oDataRowNew);
                }
                oDsGenoNotify.AcceptChanges();

                // When there are no recipients at all, one placeholder row is added for each event
                // type 0 to 3, so every event type has a row that can be selected.
                if (oDsGenoNotify != null && oDsGenoNotify.Tables.Count > 0 && oDsGenoNotify.Tables[0].Rows.Count == 0)
                {
                    // Placeholders carry neither LOGIN_NAME nor GROUP_CODE.
                    // SelectTskNewUsersGroupGenealogy finds them by those two nulls and removes
                    // one when it adds a group for the same event type.
                    oDataRowNew1 = null;
                    oDataRowNew1 = oDsGenoNotify.Tables[0].NewRow();
                    oDataRowNew1["NOTIFICATION_EVENT_TYPE"] = 0;
                    oDataRowNew1["ROW_STATUS"] = "O";                    
                    oDataRowNew1["ON_EVENT"] = 0;
                    oDataRowNew1["ON_DELAY_EVENT"] = 0;
                    oDsGenoNotify.Tables[0].Rows.Add(oDataRowNew1);
                    oDsGenoNotify.AcceptChanges();
                    oDataRowNew1 = oDsGenoNotify.Tables[0].NewRow();
                    oDataRowNew1["NOTIFICATION_EVENT_TYPE"] = 1;
                    oDataRowNew1["ROW_STATUS"] = "O";
                    oDataRowNew1["ON_EVENT"] = 0;
                    // Types 1 and 3 get a null ON_DELAY_EVENT, and types 0 and 2 get 0, in line
                    // with the loaded rows of those types.
                    oDataRowNew1["ON_DELAY_EVENT"] = DBNull.Value;
                    oDsGenoNotify.Tables[0].Rows.Add(oDataRowNew1);
                    oDsGenoNotify.AcceptChanges();
                    oDataRowNew1 = oDsGenoNotify.Tables[0].NewRow();
                    oDataRowNew1["NOTIFICATION_EVENT_TYPE"] = 2;
                    oDataRowNew1["ROW_STATUS"] = "O";
                    oDataRowNew1["ON_EVENT"] = 0;
                    oDataRowNew1["ON_DELAY_EVENT"] = 0;
                    oDsGenoNotify.Tables[0].Rows.Add(oDataRowNew1);
                    oDsGenoNotify.AcceptChanges();
                    oDataRowNew1 = oDsGenoNotify.Tables[0].NewRow();
                    oDataRowNew1["NOTIFICATION_EVENT_TYPE"] = 3;
                    oDataRowNew1["ROW_STATUS"] = "O";
                    oDataRowNew1["ON_EVENT"] = 0;
                    oDataRowNew1["ON_DELAY_EVENT"] = DBNull.Value;
                    oDsGenoNotify.Tables[0].Rows.Add(oDataRowNew1);
                    oDsGenoNotify.AcceptChanges();
                }
                else if (oDsGenoNotify != null && oDsGenoNotify.Tables.Count > 0 && oDsGenoNotify.Tables[0].Rows.Count > 0)
                {
                    // Each event type is checked on its own, so a type that already has a user or
                    // group gets no placeholder. Example: if the loaded rows have only types 0 and
                    // 2, just types 1 and 3 are padded.
                    oFoundRow1 = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE = 0 ");
                    if (oFoundRow1 != null && oFoundRow1.Length == 0)
                    {
                        oDataRowNew1 = null;
                        oDataRowNew1 = oDsGenoNotify.Tables[0].NewRow();
                        oDataRowNew1["NOTIFICATION_EVENT_TYPE"] = 0;
                        oDataRowNew1["ROW_STATUS"] = "O";
                        oDataRowNew1["ON_EVENT"] = 0;
                        oDataRowNew1["ON_DELAY_EVENT"] = 0;
                        oDsGenoNotify.Tables[0].Rows.Add(oDataRowNew1);
                        oDsGenoNotify.AcceptChanges();
                    }
                    oFoundRow1 = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE = 1 ");
                    if (oFoundRow1 != null && oFoundRow1.Length == 0)
                    {
                        oDataRowNew1 = null;
                        oDataRowNew1 = oDsGenoNotify.Tables[0].NewRow();
                        oDataRowNew1["NOTIFICATION_EVENT_TYPE"] = 1;
                        oDataRowNew1["ROW_STATUS"] = "O";
                        oDataRowNew1["ON_EVENT"] = 0;
                        oDataRowNew1["ON_DELAY_EVENT"] = DBNull.Value;
                        oDsGenoNotify.Tables[0].Rows.Add(oDataRowNew1);
                        oDsGenoNotify.AcceptChanges();
                    }
                    oFoundRow1 = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE = 2 ");
                    if (oFoundRow1 != null && oFoundRow1.Length == 0)
                    {
                        oDataRowNew1 = null;
                        oDataRowNew1 = oDsGenoNotify.Tables[0].NewRow();
                        oDataRowNew1["NOTIFICATION_EVENT_TYPE"] = 2;
                        oDataRowNew1["ROW_STATUS"] = "O";
                        oDataRowNew1["ON_EVENT"] = 0;
                        oDataRowNew1["ON_DELAY_EVENT"] = 0;
                        oDsGenoNotify.Tables[0].Rows.Add(oDataRowNew1);
                        oDsGenoNotify.AcceptChanges();
                    }
                    oFoundRow1 = oDsGenoNotify.Tables[0].Select("NOTIFICATION_EVENT_TYPE = 3 ");
                    if (oFoundRow1 != null && oFoundRow1.Length == 0)
                    {
                        oDataRowNew1 = null;
                        oDataRowNew1 = oDsGenoNotify.Tables[0].NewRow();
                        oDataRowNew1["NOTIFICATION_EVENT_TYPE"] = 3;
                        oDataRowNew1["ROW_STATUS"] = "O";
                        oDataRowNew1["ON_EVENT"] = 0;
                        oDataRowNew1["ON_DELAY_EVENT"] = DBNull.Value;
                        oDsGenoNotify.Tables[0].Rows.Add(oDataRowNew1);
                        oDsGenoNotify.AcceptChanges();
                    }
                }
                
                // Binding to the DefaultView means rows added to oDsGenoNotify.Tables[0] later
                // appear in gcTask without rebinding.
                this.gcTask.DataSource = oDsGenoNotify.Tables[0].DefaultView;

                // These layout steps run only after a successful load, because any exception jumps
                // straight to the catch.
                groupBox2.Visible = false;
                this.Size = new System.Drawing.Size(774, 415);
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            catch (Exception iExp)
            {               
                // The message box comes first. Logging has its own try, so a logging failure is
                // discarded instead of leaving the handler.
                System.Windows.Forms.MessageBox.Show(iExp.Message,oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(iExp.ToString(), iExp.Message," ", this.Name, " WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds the empty single-table schema used for oDsGenoNotify, and the load and add code
        /// write rows with these column names. Tables.Add with no name creates the table that the
        /// rest of the code reaches as Tables[0]. USER_OR_USERGROUP has no type given and so
        /// defaults to String. NOTIFICATION_EVENT_TYPE and GROUP_CODE are Int32, which lets Select
        /// filters compare them with bare numbers such as NOTIFICATION_EVENT_TYPE = 2.
        /// </summary>
        private System.Data.DataSet MakeNotificationDataSet()
        {
            System.Data.DataSet oDsTaskNotify = new System.Data.DataSet();
            oDsTaskNotify.Tables.Add();
            oDsTaskNotify.Tables[0].Columns.Add("USER_OR_USERGROUP");
            oDsTaskNotify.Tables[0].Columns.Add("LOGIN_NAME", typeof(System.String));
            oDsTaskNotify.Tables[0].Columns.Add("USER_NAME", typeof(System.String));
            oDsTaskNotify.Tables[0].Columns.Add("GROUP_CODE", typeof(System.Int32));
            oDsTaskNotify.Tables[0].Columns.Add("GROUP_DESC", typeof(System.String));
            oDsTaskNotify.Tables[0].Columns.Add("ON_EVENT", typeof(System.Int32));
            oDsTaskNotify.Tables[0].Columns.Add("BEFORE_EVENT", typeof(System.Decimal));
            oDsTaskNotify.Tables[0].Columns.Add("AFTER_EVENT", typeof(System.Decimal));
            oDsTaskNotify.Tables[0].Columns.Add("ON_DELAY_EVENT", typeof(System.Int32));
            oDsTaskNotify.Tables[0].Columns.Add("ROW_STATUS", typeof(System.String));
            oDsTaskNotify.Tables[0].Columns.Add("USER_OR_GROUP_IDENTIFIER", typeof(System.Int32));
            oDsTaskNotify.Tables[0].Columns.Add("NOTIFICATION_GENO_ID", typeof(int));
            oDsTaskNotify.Tables[0].Columns.Add("NOTIFICATION_EVENT_TYPE", typeof(System.Int32));
            oDsTaskNotify.AcceptChanges();

            return oDsTaskNotify;
        }

        /// <summary>
        /// Any exception from SelectTskNewUsers is discarded here, so a failed click shows nothing
        /// to the user.
        /// </summary>
        private   void btnUsers_Click(object sender, EventArgs e)
        {
            try
            {
                SelectTskNewUsers();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Adds each group returned by Get_SelectGroups to oDsGenoNotify under every event type
        /// read from the grid's selected rows. For each group and event type pair, it adds a new
        /// "A" row when no row exists. When a row marked "D" exists, it replaces that row with a
        /// fresh "O" row that keeps its NOTIFICATION_GENO_ID. It reads and changes the table filled
        /// by FillNotificationForTaskGenealogy, and it discards any exception.
        /// </summary>
        private void SelectTskNewUsersGroupGenealogy()
        {
            int rc = -1;
            String sExternalError = string.Empty;
            System.Data.DataRow oDataRow = null;
            // The group list is replaced on every call and kept in the form field oDsNotifyGroup.
            oDsNotifyGroup = new System.Data.DataSet();
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);
                bool bRowFound = false;

                rc = oCommonSearch.Get_SelectGroups(ref oDsNotifyGroup, ref sExternalError);

                // A failed call throws only if it returned error text. A failure with empty text
                // falls through, and the loops use whatever oDsNotifyGroup holds.
                if (!(rc == Convert.ToInt32(Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)))
                {
                    if (sExternalError.Trim().Length > 0) throw new Exception(sExternalError);
                }

                // The cast expects the focused view of gcTask to be a GridView; any other view
                // type throws, and the catch discards it.
                DevExpress.XtraGrid.Views.Grid.GridView oGridView1 = (DevExpress.XtraGrid.Views.Grid.GridView)this.gcTask.FocusedView;
               
                // With no focused view or no selected rows, the method returns before changing
                // anything.
                if (oGridView1 == null) return;

                if (!(oGridView1.SelectedRowsCount > 0)) return;

                oGridView1 = (DevExpress.XtraGrid.Views.Grid.GridView)this.gcTask.FocusedView;

                System.Data.DataSet oDs = new System.Data.DataSet();
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                // oDs receives rows for the current selection, and the loops below read only their
                // NOTIFICATION_EVENT_TYPE.
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects(oGridView1, "NOTIFICATION_EVENT_TYPE", ref oDs, "");

                
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // Groups form the outer loop and selected event types the inner one, so G
                    // groups and E event rows give G times E lookups. Example: two groups with
                    // event types 0 and 3 selected make four lookups, each adding or restoring at
                    // most one row.
                    for (int iRowIndex = 0; iRowIndex < oDsNotifyGroup.Tables[0].Rows.Count; iRowIndex++)
                    {
                        for (int iEventCount = 0; iEventCount < oDs.Tables[0].Rows.Count; iEventCount++)
                        {
                            // The filter matches on event type and GROUP_CODE regardless of
                            // ROW_STATUS, so a "D" row counts as existing here and is handled by
                            // the block further down.
                            System.Data.DataRow[] oFoundRow = oDsGenoNotify.Tables[0].Select(" NOTIFICATION_EVENT_TYPE = " + oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"]
                                + " AND GROUP_CODE = " + oDsNotifyGroup.Tables[0].Rows[iRowIndex]["GROUP_CODE"]);
                            if (oFoundRow != null && oFoundRow.Length == 0)
                            {
                                oDataRow = oDsGenoNotify.Tables[0].NewRow();
                                oDataRow["NOTIFICATION_EVENT_TYPE"] = oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"];
                                // Before the new row goes in, one placeholder of the same event
                                // type, if any, is removed, so the type no longer keeps an empty
                                // row next to a real group.
                                if (oDsGenoNotify != null && oDsGenoNotify.Tables.Count > 0 && oDsGenoNotify.Tables[0].Rows.Count > 0)
                                {
                                    System.Data.DataRow[] oEmptyRow = oDsGenoNotify.Tables[0].Select("GROUP_CODE IS NULL AND LOGIN_NAME IS NULL AND NOTIFICATION_EVENT_TYPE = "
                                        + oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"]);
                                    if (oEmptyRow != null && oEmptyRow.Length > 0)
                                        oDsGenoNotify.Tables[0].Rows.Remove(oEmptyRow[0]);
                                }
                                // USER_OR_USERGROUP repeats GROUP_DESC, as it does for loaded
                                // groups, and USER_OR_GROUP_IDENTIFIER 0 matches the value given
                                // to groups at load.
                                oDataRow["GROUP_CODE"] = oDsNotifyGroup.Tables[0].Rows[iRowIndex]["GROUP_CODE"];
                                oDataRow["GROUP_DESC"] = oDsNotifyGroup.Tables[0].Rows[iRowIndex]["GROUP_DESC"];
                                oDataRow["USER_OR_USERGROUP"] = oDsNotifyGroup.Tables[0].Rows[iRowIndex]["GROUP_DESC"];
                                oDataRow["USER_OR_GROUP_IDENTIFIER"] = 0;
                                oDataRow["ON_EVENT"] = 0;
                                oDataRow["AFTER_EVENT"] = 0.0;
                                // As in the load, only types 0 and 2 get BEFORE_EVENT and
                                // ON_DELAY_EVENT; for types 1 and 3 they stay DBNull.
                                if (oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "0"
                                    || oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                {
                                    oDataRow["BEFORE_EVENT"] = 0.0;
                                    oDataRow["ON_DELAY_EVENT"] = 0;
                                }
                                // "A" sets this row apart from rows loaded with "O"; its
                                // NOTIFICATION_GENO_ID is left null.
                                oDataRow["ROW_STATUS"] = "A";
                                oDsGenoNotify.Tables[0].Rows.Add(oDataRow);
                                oDsGenoNotify.AcceptChanges();
                                // The grid group row paired with the event type is expanded so the
                                // new row shows: type 0 uses handle -4, type 1 uses -2, type 2
                                // uses -3 and type 3 uses -1.
                                if (oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "0")
                                    gvTask.ExpandGroupRow(-4);
                                else if (oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "1")
                                    gvTask.ExpandGroupRow(-2);
                                else if (oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                    gvTask.ExpandGroupRow(-3);
                                else if (oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "3")
                                    gvTask.ExpandGroupRow(-1);
                            }
                            // When a row for this event type and group carries ROW_STATUS "D", it
                            // is replaced by a new row holding the same NOTIFICATION_GENO_ID.
                            System.Data.DataRow[] oDel = oDsGenoNotify.Tables[0].Select(" ROW_STATUS = 'D' "
                                + " AND NOTIFICATION_EVENT_TYPE = " + oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"]
                                + (" AND GROUP_CODE = " + oDsNotifyGroup.Tables[0].Rows[iRowIndex]["GROUP_CODE"]));
                            if (oDel != null && oDel.Length > 0)
                            {
                                oDataRow = oDsGenoNotify.Tables[0].NewRow();
                                oDataRow["NOTIFICATION_GENO_ID"] = oDel[0]["NOTIFICATION_GENO_ID"];
                                // The old row is found again by its NOTIFICATION_GENO_ID, and the
                                // first match is removed. Example: group 5 under type 2 loaded
                                // with id 17 and then set to "D" ends as one row with group 5,
                                // type 2, id 17, status "O" and ON_EVENT 0.
                                System.Data.DataRow[] oDel1 = oDsGenoNotify.Tables[0].Select("NOTIFICATION_GENO_ID = " + oDel[0]["NOTIFICATION_GENO_ID"]);
                                if (oDel1 != null && oDel1.Length > 0)
                                    oDsGenoNotify.Tables[0].Rows.Remove(oDel1[0]);
                                oDataRow["NOTIFICATION_EVENT_TYPE"] = oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"];                             
                                if (oDsGenoNotify != null && oDsGenoNotify.Tables.Count > 0 && oDsGenoNotify.Tables[0].Rows.Count > 0)
                                {
                                    System.Data.DataRow[] oEmptyRow = oDsGenoNotify.Tables[0].Select("GROUP_CODE IS NULL AND LOGIN_NAME IS NULL AND NOTIFICATION_EVENT_TYPE = "
                                        + oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"]);
                                    if (oEmptyRow != null && oEmptyRow.Length > 0)
                                        oDsGenoNotify.Tables[0].Rows.Remove(oEmptyRow[0]);
                                }
                                oDataRow["GROUP_CODE"] = oDsNotifyGroup.Tables[0].Rows[iRowIndex]["GROUP_CODE"];
                                oDataRow["GROUP_DESC"] = oDsNotifyGroup.Tables[0].Rows[iRowIndex]["GROUP_DESC"];
                                oDataRow["USER_OR_USERGROUP"] = oDsNotifyGroup.Tables[0].Rows[iRowIndex]["GROUP_DESC"];
                                oDataRow["USER_OR_GROUP_IDENTIFIER"] = 0;
                                oDataRow["ON_EVENT"] = 0;
                                oDataRow["AFTER_EVENT"] = 0.0;
                                if (oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "0"
                                    || oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                {
                                    oDataRow["BEFORE_EVENT"] = 0.0;
                                    oDataRow["ON_DELAY_EVENT"] = 0;
                                }
                                // "O" goes with a row that keeps an existing NOTIFICATION_GENO_ID.
                                // Its earlier ON_EVENT, AFTER_EVENT and BEFORE_EVENT values are
                                // not carried over but reset to 0.
                                oDataRow["ROW_STATUS"] = "O";
                                oDsGenoNotify.Tables[0].Rows.Add(oDataRow);
                                oDsGenoNotify.AcceptChanges();
                                if (oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "0")
                                    gvTask.ExpandGroupRow(-4);
                                else if (oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "1")
                                    gvTask.ExpandGroupRow(-2);
                                else if (oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                    gvTask.ExpandGroupRow(-3);
                                else if (oDs.Tables[0].Rows[iEventCount]["NOTIFICATION_EVENT_TYPE"].ToString() == "3")
                                    gvTask.ExpandGroupRow(-1);
                            }
                        }
                    }

                    // A final AcceptChanges leaves every row Unchanged, so ROW_STATUS alone
                    // records what this call did.
                    oDsGenoNotify.AcceptChanges();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
