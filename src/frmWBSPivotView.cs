/*
 * Shows the rules of one work breakdown structure in a DevExpress pivot grid. Users can edit plan,
 * forecast and actual finish dates in place or by pasting, and can manage saved grid layouts
 * called views. On load the form saves the designer layout to a default XML file once, GetView
 * restores the user's default view, and FillData runs the rule procedure: its first result set
 * feeds the grid, and its second holds the order start and end dates. Date edits are written into
 * the cached table oDsRuleDtails, checked by ValidateDate or against the server clock, and sent to
 * the task rule service through the Nucleus gateway; a rejected edit gets back the value captured
 * when the cell was clicked. Chosen views are downloaded as layout files into the local Cache
 * folder and recorded as the user's default through UpdateView, and iCurrentView carries the
 * chosen view between these handlers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web.Services;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using Shared;
using WSecurity;
using Utilities;
using WMsg;
using DevExpress.XtraPivotGrid;
using System.Collections.Generic;
using System.Text;
namespace WorkBreakdown
{
    /// <summary>
    /// Form bound to one WBS id for its whole life. The id, the edit-mode flag and the display name
    /// all come from the constructor and are not changed afterwards.
    /// </summary>
    public class frmWBSPivotView : System.Windows.Forms.Form
    {
        #region variables

        /// <summary>
        /// Names five data types in the same order as the unbound column types that btnAdd_Click
        /// maps from cmbColumnType indexes 0 to 4: String, Integer, Decimal, DateTime, Boolean.
        /// </summary>
        public enum ColumnType
        {
            DatatypeString,
            DatatypeInteger,
            DatatypeDecimal,
            DatatypeDateTime,
            DatatypeBoolean

        }

        /// <summary>
        /// Shared tools object received by reference from the caller. It supplies the login name,
        /// task security level, data access, error logging, the application name and the local
        /// app-data path used for every cache file in this form.
        /// </summary>
        Shared.Tools oTools = null;
        int iWBSID = 0;
        /// <summary>
        /// Cache behind the grid. Table 0 holds the rule rows from the rule procedure, and table 1
        /// holds the order START_DATE and END_DATE. Edits write into table 0 directly, and
        /// ValidateDate reads neighbouring rows from it.
        /// </summary>
        DataSet oDsRuleDtails = new DataSet();
        /// <summary>
        /// Full view list returned by GetViewDetails. GetView filters a copy, so this set keeps
        /// every row and Get_WbsPiovtView can still look up any view's FILE_ID by VIEW_ID.
        /// </summary>
        DataSet oDsTotalView = new DataSet();
        /// <summary>
        /// ValidateDate shows its out-of-order warning only while this is 0.
        /// </summary>
        int iShowMessage = 0;
        /// <summary>
        /// VIEW_ID of the layout now shown. GetView, Get_WbsPiovtView and tsmNormalView_Click set
        /// it, and every UpdateView request in this form sends it as the view to store as default.
        /// </summary>
        int iCurrentView = -1;
        /// <summary>
        /// Image read from tsmNormalView after InitializeComponent. It is placed on whichever
        /// Change View item is active, and ClearBulletImageFromView removes it from the others.
        /// </summary>
        Image imgBullet;
        bool bOnce = true;
        /// <summary>
        /// Holds the isShowMessage choice from the last warning dialog ValidateDate showed.
        /// </summary>
        bool bShowMessage = false;
        bool bOnceforDate = true;
        /// <summary>
        /// Order end date as text from result table 1. It stays empty when that table has no row.
        /// </summary>
        string sOrderEnd = string.Empty;
        /// <summary>
        /// Order start date as text from result table 1. It stays empty when that table has no row.
        /// </summary>
        string sOrderStart = string.Empty;
        /// <summary>
        /// Set to true when an edited date passes validation, and to false on every reject path in
        /// the edit and paste code.
        /// </summary>
        bool bValid = false;
        /// <summary>
        /// Edit mode from the constructor. pgcWbsPivot_CellClick enables the date fields only when
        /// this is true.
        /// </summary>
        bool bIsEditMode = false;
        /// <summary>
        /// Cell value captured by pgcWbsPivot_CellClick before an edit starts.
        /// pgcWbsPivot_EditValueChanged writes it back when the new date is rejected, and it stays
        /// empty when the cell had no value.
        /// </summary>
        string sOldDate = string.Empty;
        bool bIsPercntUpdted = false;
        /// <summary>
        /// Text shown in a warning box at the end of PasteCells when it is not empty.
        /// </summary>
        StringBuilder sError = new StringBuilder();
        /// <summary>
        /// Null image assigned to each Change View item to clear the bullet.
        /// </summary>
        Image imgNull = null;
        /// <summary>
        /// FILE_ID of the layout file behind the current view, or -1 when the default snapshot is
        /// shown.
        /// </summary>
        int iViewstyle = -1;
        string sWbsName = string.Empty;
        /// <summary>
        /// True when the last copy came from Ctrl+C and false when it came from the context menu.
        /// PasteCells reads it to decide whether to drop the final clipboard line.
        /// </summary>
        bool bCntrlCcopy = false;
        string sServiceError = string.Empty;

        /// <summary>
        /// Separator between cells on one clipboard line. CopyCells writes it and PasteCells splits
        /// on it, so both must keep the same value.
        /// </summary>
        private const string CellDelimiter = "\t";
        /// <summary>
        /// Separator between clipboard lines, shared by CopyCells and PasteCells in the same way.
        /// </summary>
        private const string LineDelimiter = "\r\n";

        DataSet oDsTaskUpdate_Nucleus = new DataSet();
        Nucleus_GateWay.cWorkBreakdownStructure oNucleus_Task = null;
        List<int> iTaskIDList = null;
        int iProcessID = 0;


        #endregion
        /// <summary>
        /// InitializeComponent must run first: tsmNormalView only exists afterwards, and its
        /// designer image becomes the bullet used to mark the selected view.
        /// </summary>
        public frmWBSPivotView(ref Shared.Tools roTools, int iWBS_ID, bool bIsEdit, string vsWbsName)
        {
            InitializeComponent();
            oTools = roTools;
            iWBSID = iWBS_ID;
            bIsEditMode = bIsEdit;
            imgBullet = tsmNormalView.Image;
            sWbsName = vsWbsName;
        }
        #region Functions
        /// <summary>
        /// Loads the grid's data. ReadCustomChar first adds hidden custom fields and builds the
        /// extra column list and join text. One batch then runs the rule procedure and an
        /// order-date query into oDsRuleDtails. Level columns are renamed to their level names and
        /// given row fields, two designer fields are removed, the grid is bound to a CAN_VIEW
        /// filter of table 0, the order dates are kept, and the three date editors get a common
        /// format.
        /// </summary>
        private void FillData()
        {
            string[] sSQLString = null;
            int iResult = 0;
            string sMessage = string.Empty;
            System.Text.StringBuilder sSQLBuilder = null;
            string sFieldtype = string.Empty;
            string sQuery = string.Empty;
            PivotGridField pgfLevelField = null;
            try
            {
                // Must run before the batch below. It fills sFieldtype and sQuery, which are
                // passed to the procedure as its field list and extra join text, and it adds the
                // matching pivot fields.
                ReadCustomChar(ref sFieldtype, ref sQuery);

                sSQLBuilder = new System.Text.StringBuilder();
                // Single quotes in the login name, field list and join text are doubled so that
                // each value stays inside its N'...' literal. The WBS id and task security level
                // are inserted as plain numbers.
                sSQLBuilder.Append("*, EXEC WBS_RULESET_PIVOT_VIEW " + iWBSID + ", N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'," + oTools.TaskSecurity + ", N'" + sFieldtype.Replace("'", "''") + "', N'" + sQuery.Replace("'", "''") + "'");
                // The semicolon adds a second statement to the same batch, so its result arrives
                // as oDsRuleDtails.Tables[1] next to the rule rows in Tables[0].
                sSQLBuilder.Append(";");
                sSQLBuilder.Append("SELECT START_DATE,END_DATE from ORDER_MASTER OM INNER JOIN WBS_HEADER WH ON WH.ORDER_ID=OM.ORDER_ID WHERE WH.WBS_ID=" + iWBSID);
                sSQLString = new string[1];
                sSQLString[0] = sSQLBuilder.ToString();
                // GetData returns -1 on failure. The message is shown with the M_1530 text in
                // front, and the method returns before binding, so the grid keeps no data source.
                iResult = oTools.GetData(oTools.Native, sSQLString, ref oDsRuleDtails, ref sMessage);
                if (iResult == -1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1530") + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (oDsRuleDtails != null && oDsRuleDtails.Tables.Count > 0)
                {
                    DataSet oDsLevels = new DataSet();
                    // TaskDocLevelsNames returns 1 on success. On any other result the level
                    // renaming is skipped, but binding below still happens.
                    if (TaskDocLevelsNames(ref oDsLevels, ref sMessage) == 1)
                    {
                        if (oDsLevels != null && oDsLevels.Tables.Count > 0 && oDsLevels.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oLevelRow in oDsLevels.Tables[0].Rows)
                            {
                                // Only levels whose LEVEL_FIELD_NAME is an actual column are
                                // handled. That column is renamed to LEVEL_NAME so that the new
                                // row field, whose FieldName is the level name, finds its data.
                                if (oDsRuleDtails.Tables[0].Columns.Contains(oLevelRow["LEVEL_FIELD_NAME"].ToString()))
                                {
                                    PivotGridFieldBase oUnbPvtField = new PivotGridFieldBase(oLevelRow["LEVEL_NAME"].ToString(), PivotArea.RowArea);
                                    try
                                    {
                                        // DataTable throws when a column is renamed to a name
                                        // another column already has. The catch then appends a
                                        // space, so a level named Phase that clashes becomes the
                                        // column and field "Phase " (with a trailing space) and
                                        // both sides still match.
                                        oDsRuleDtails.Tables[0].Columns[oLevelRow["LEVEL_FIELD_NAME"].ToString()].ColumnName = oLevelRow["LEVEL_NAME"].ToString();
                                        if (!pgcWbsPivot.Fields.Contains(oUnbPvtField))
                                        {
                                            pgfLevelField = pgcWbsPivot.Fields.Add(oLevelRow["LEVEL_NAME"].ToString(), DevExpress.XtraPivotGrid.PivotArea.RowArea);
                                            pgfLevelField.FieldName = oLevelRow["LEVEL_NAME"].ToString();
                                            pgfLevelField.Width = 175;
                                        }
                                    }
                                    catch (Exception oEx)
                                    {
                                        oDsRuleDtails.Tables[0].Columns[oLevelRow["LEVEL_FIELD_NAME"].ToString()].ColumnName = oLevelRow["LEVEL_NAME"].ToString() + " ";

                                        if (!pgcWbsPivot.Fields.Contains(oUnbPvtField))
                                        {
                                            pgfLevelField = pgcWbsPivot.Fields.Add(oLevelRow["LEVEL_NAME"].ToString() + " ", DevExpress.XtraPivotGrid.PivotArea.RowArea);
                                            pgfLevelField.FieldName = oLevelRow["LEVEL_NAME"].ToString() + " ";
                                            pgfLevelField.Width = 175;
                                        }
                                    }
                                    // Level 0 of OBJECT 1 goes to row-area position 0 and level 0
                                    // of OBJECT 0 to position 2. Any other level keeps the
                                    // position that Fields.Add gave it.
                                    if (Convert.ToInt32(oLevelRow["OBJECT"].ToString()) == 1 && Convert.ToInt32(oLevelRow["LEVEL_NUMBER"].ToString()) == 0)
                                    {
                                        pgfLevelField.AreaIndex = 0;
                                    }
                                    else if (Convert.ToInt32(oLevelRow["OBJECT"].ToString()) == 0 && Convert.ToInt32(oLevelRow["LEVEL_NUMBER"].ToString()) == 0)
                                    {
                                        pgfLevelField.AreaIndex = 2;
                                    }
                                    // These options match the ones Load applies to CHAR_ fields:
                                    // users can drag the field, it cannot be edited, it shows no
                                    // totals or values, and it uses the Min summary.
                                    pgfLevelField.Options.ShowUnboundExpressionMenu = true;
                                    pgfLevelField.Options.ShowValues = false;
                                    pgfLevelField.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
                                    pgfLevelField.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
                                    pgfLevelField.Options.AllowEdit = false;
                                    pgfLevelField.Options.ShowCustomTotals = false;
                                    pgfLevelField.Options.ShowGrandTotal = false;
                                    pgfLevelField.Options.ShowTotals = false;
                                    pgfLevelField.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
                                }
                            }
                        }
                    }
                    // Both fields are hidden, kept out of the customization form and disposed
                    // before the grid is bound, so neither can be dragged back into the layout.
                    pgfTaskRevNo.Visible = false;
                    pgfTaskRevNo.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.False;
                    pgfTaskRevNo.Dispose();
                    pivotGridField31.Visible = false;
                    pivotGridField31.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.False;
                    pivotGridField31.Dispose();
                    // The grid binds to the DefaultView, so rows whose CAN_VIEW is 0 or less, or
                    // null, are hidden. DataTable.Select ignores this filter, so ValidateDate and
                    // the edit lookups still see the hidden rows.
                    oDsRuleDtails.Tables[0].DefaultView.RowFilter = "CAN_VIEW>0";
                    pgcWbsPivot.DataSource = oDsRuleDtails.Tables[0].DefaultView;
                    // Order dates are read only when the second query returned a row.
                    // pgcWbsPivot_EditValueChanged reads START_DATE from Tables[1].Rows[0]
                    // directly for the actual-finish check.
                    if (oDsRuleDtails.Tables[1].Rows.Count > 0)
                    {
                        sOrderStart = oDsRuleDtails.Tables[1].Rows[0]["START_DATE"].ToString();
                        sOrderEnd = oDsRuleDtails.Tables[1].Rows[0]["END_DATE"].ToString();
                    }
                }
                // All three date editors get the same custom display format, edit format and mask.
                // These replace the designer's "dd-MMM-yyyy hh:mm", so users type and see AM or PM
                // times.
                repositoryItemDateEdit1.DisplayFormat.FormatString = "dd/MMM/yyyy hh:mm tt";
                repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                repositoryItemDateEdit1.EditFormat.FormatString = "dd/MMM/yyyy hh:mm tt";
                repositoryItemDateEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                repositoryItemDateEdit1.EditMask = "dd/MMM/yyyy hh:mm tt";

                repositoryItemDateEdit2.DisplayFormat.FormatString = "dd/MMM/yyyy hh:mm tt";
                repositoryItemDateEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                repositoryItemDateEdit2.EditFormat.FormatString = "dd/MMM/yyyy hh:mm tt";
                repositoryItemDateEdit2.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                repositoryItemDateEdit2.EditMask = "dd/MMM/yyyy hh:mm tt";

                repositoryItemDateEdit3.DisplayFormat.FormatString = "dd/MMM/yyyy hh:mm tt";
                repositoryItemDateEdit3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                repositoryItemDateEdit3.EditFormat.FormatString = "dd/MMM/yyyy hh:mm tt";
                repositoryItemDateEdit3.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                repositoryItemDateEdit3.EditMask = "dd/MMM/yyyy hh:mm tt";
            }
            catch (Exception objException)
            {
                // Logging is wrapped in its own try so that a logging failure cannot hide the
                // error message that follows.
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "FillData", this.Name, "WorkOrder");
                }
                catch { }
                // Shows the full exception text, stack included, instead of only the message as
                // the other handlers in this form do.
                MessageBox.Show(objException.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                sSQLString = null;
                sSQLBuilder = null;
            }
        }
        #endregion

        /// <summary>
        /// Load sequence. It shows the apply-to-other item to admins, saves a default layout
        /// snapshot once, restores the user's view, loads data, sets the caption, initialises the
        /// CWEI manager, matches the window buttons to the window state and styles CHAR_ fields.
        /// Exceptions are only logged and no message is shown.
        /// </summary>
        private void frmWBSPivotView_Load(object sender, EventArgs e)
        {
            string sErrString = string.Empty;
            WSecurity.Tools oTaskSecurity = null;
            string sCachepath = string.Empty;
            try
            {
                oTaskSecurity = new WSecurity.Tools(ref oTools);
                // GetAdminAccess must return 1 for the Apply To Other WBS item to be visible. Any
                // other result hides it.
                if (oTaskSecurity.GetAdminAccess(oTools.CompileSQL(oTools.LoginName), ref sErrString) == 1)
                    tsmApplyToOtherWbs.Visible = true;
                else
                    tsmApplyToOtherWbs.Visible = false;
                // The default layout file is written only when it does not exist yet, so it keeps
                // the first layout it captured, which is the designer layout, before any saved
                // view is restored. Later runs reuse that first file, and the normal view and the
                // fallbacks in GetView restore from it.
                sCachepath = oTools.LocalUserAppDataPath + "\\Cache\\WBSpiovtviewDefault.xml";
                if (!System.IO.File.Exists(sCachepath))
                    pgcWbsPivot.SaveLayoutToXml(sCachepath);
                // GetView runs before FillData, so the saved layout is restored first and
                // FillData's level fields and custom fields are added to the restored grid.
                GetView();
                FillData();
                // The caption uses the M_8542 caption plus the WBS name, and it changes only when
                // the name is not blank.
                if (sWbsName != null && sWbsName.ToString().Trim().Length > 0)
                {
                    this.Text = MsgManager.GetCaptions("M_8542") + "- " + sWbsName;
                }
                Shared.CWEIManager oCWEIManager = null;
                Object oWCEI = null;
                oCWEIManager = new Shared.CWEIManager(ref this.oTools);
                oWCEI = this;
                string sErrorMsg = string.Empty;


                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oWCEI, ref sErrorMsg) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                {
                    ;
                }
                // The close, restore and minimise toolbar buttons are visible only while the form
                // is maximised. frmWBSPivotView_Resize applies the same rule later.
                if (WindowState == FormWindowState.Maximized)
                {
                    tsbClose.Visible = true;
                    tsbRestore.Visible = true;
                    tsbMinimise.Visible = true;
                }
                else
                {
                    tsbClose.Visible = false;
                    tsbRestore.Visible = false;
                    tsbMinimise.Visible = false;
                }
                // Fields whose FieldName starts with CHAR_ get the same options FillData gives
                // level fields, whether they come from the designer or from the restored layout.
                foreach (PivotGridField oField in pgcWbsPivot.Fields)
                {
                    if (oField.FieldName.ToString().StartsWith("CHAR_"))
                    {
                        oField.Options.ShowUnboundExpressionMenu = true;
                        oField.Options.ShowValues = false;
                        oField.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
                        oField.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
                        oField.Options.AllowEdit = false;
                        oField.Options.ShowCustomTotals = false;
                        oField.Options.ShowGrandTotal = false;
                        oField.Options.ShowTotals = false;
                        oField.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
                    }
                }

            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "frmWBSPivotView_Load", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                sErrString = null;
                oTaskSecurity = null;
                sCachepath = null;
            }
        }

        private void repositoryItemDateEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }

        private void repositoryItemDateEdit1_EditValueChanged(object sender, EventArgs e)
        {
        }
        #region ValidateDate
        /// <summary>
        /// Checks that a plan or forecast finish date stays in order with the nearest dated rules
        /// before and after it in the same task, rule and rule type. It returns 1 to accept and -1
        /// to reject. Any other field name, an empty date or an SL_NO of 0 is accepted without a
        /// check. When the order is broken a warning dialog decides the result, and an exception
        /// also gives -1.
        /// </summary>
        private int ValidateDate(string sField, DataRow oDrow, string sPlanDate)
        {
            int iResult = 0;
            string sContinue = string.Empty;
            int iSLNo = 0;
            int iMaxRow = -1;
            int iTaskID = 0;
            int iLooper = -1;
            int iRuleID = 0;
            DataRow[] drRows = null;
            DataTable dtCopy = new DataTable();

            try
            {
                if (oDsRuleDtails != null && oDsRuleDtails.Tables.Count > 0 && oDsRuleDtails.Tables[0].Rows.Count > 0)
                {
                    string sPrvDate = string.Empty;
                    string sNxtDate = string.Empty;
                    int SlNo = 0;
                    DataRow[] dRows = null;
                    DataView dv = oDsRuleDtails.Tables[0].DefaultView;
                    int iFirst = 0;
                    string sParDate = string.Empty;


                    // An empty date has nothing to compare and is accepted.
                    if (sPlanDate == string.Empty)
                    {
                        return 1;
                    }
                    // Callers pass the date wrapped in single quotes. They are removed here before
                    // Convert.ToDateTime parses the text, which callers write in en-US.
                    sPlanDate = sPlanDate.Replace("'", "");
                    // sParDate holds the caption of the checked column and is placed inside the
                    // warning text.
                    if (sField == "PLAN_FINISH_DATE")
                    {
                        sParDate = MsgManager.GetCaptions("M_441");
                    }
                    else if (sField == "FORECAST_FINISH_DATE")
                    {
                        sParDate = MsgManager.GetCaptions("M_8540");
                    }
                    else
                    {
                        return 1;
                    }

                    string sPrev = string.Empty;
                    string sNext = string.Empty;
                    string sdDateVal = string.Empty;

                    if ((!((oDsRuleDtails == null) || (oDsRuleDtails.Tables.Count == 0))) && (!(oDsRuleDtails.Tables[0].Rows.Count == 0)))
                    {
                        int iSLNo2 = 0;
                        int maxrow = 0;
                        dtCopy = oDsRuleDtails.Tables[0].Clone();

                        // TryParse leaves 0 when a value is missing or not numeric. An SL_NO of 0
                        // ends the check with 1.
                        int.TryParse(oDrow["SL_NO"].ToString(), out SlNo);
                        int.TryParse(oDrow["TASK_ID"].ToString(), out iTaskID);
                        int.TryParse(oDrow["RULE_ID"].ToString(), out iRuleID);
                        // RULE_TYPE is read into iSLNo2 and used in both neighbour filters, so
                        // only rows with the same rule type are compared.
                        int.TryParse(oDrow["RULE_TYPE"].ToString(), out iSLNo2);
                        if (SlNo == 0) return 1;
                        int iMaxSrno = 0;
                        object cnt = null;
                        iMaxRow = SlNo - 1;
                        // The filter takes only the dated rows before the edited row. The highest
                        // SL_NO among them supplies the "previous" date, and the lowest SL_NO among
                        // the rows after it supplies the "next" date. Example: SL_NO 1, 2 and 3 are
                        // dated 08:00, 09:00 and 10:00, and SL_NO 2 is set to 11:00. The previous
                        // date is 08:00, which is not later, so no warning from that side. The
                        // next date is 10:00, which is earlier than 11:00, so the warning is raised.
                        dRows = oDsRuleDtails.Tables[0].Select("RULE_ID =" + iRuleID + " and " + sField
                            + " is not null and TASK_ID=" + iTaskID + " and RULE_TYPE=" + iSLNo2 + " and SL_NO <" + SlNo);
                        // The earlier matches are copied into dtCopy, which has the table's schema
                        // but no rows, so that Compute below works only on them.
                        if (dRows != null && dRows.Length > 0)
                        {
                            DataRow row = null;
                            for (iLooper = 0; iLooper < dRows.Length; iLooper++)
                            {
                                row = dRows[iLooper];
                                dtCopy.ImportRow(row);
                            }
                            if (dtCopy != null && dtCopy.Rows.Count > 0)
                            {
                                cnt = dtCopy.Compute("Max(SL_NO)", "TASK_ID=" + iTaskID);
                                int.TryParse(cnt.ToString(), out iMaxSrno);
                                // When several earlier rows share the highest SL_NO, the first one
                                // returned supplies the previous date.
                                dRows = dtCopy.Select("SL_NO =" + iMaxSrno);
                                if (dRows != null && dRows.Length > 0)
                                {
                                    sdDateVal = dRows[0][sField].ToString();
                                }
                            }
                        }
                        else
                        {
                            sdDateVal = string.Empty;
                        }
                        iMaxRow = SlNo + 1;

                        // This filter takes the dated rows after the edited row. dtCopy is cleared
                        // first so that Min(SL_NO) is taken over this match alone.
                        dRows = oDsRuleDtails.Tables[0].Select("RULE_ID =" + iRuleID + " and " + sField
                            + " is not null and TASK_ID=" + iTaskID + " and RULE_TYPE=" + iSLNo2 + " and SL_NO >" + SlNo);
                        sNext = string.Empty;
                        if (dRows != null && dRows.Length > 0)
                        {
                            dtCopy.Clear();
                            DataRow row = null;
                            for (int i = 0; i < dRows.Length; i++)
                            {
                                row = dRows[i];
                                dtCopy.ImportRow(row);
                            }
                            if (dtCopy != null && dtCopy.Rows.Count > 0)
                            {
                                // Min(SL_NO) over the later rows finds the nearest following rule.
                                // When several rows share that SL_NO, the first one supplies
                                // sNext.
                                cnt = dtCopy.Compute("Min(SL_NO)", "TASK_ID=" + iTaskID);
                                int.TryParse(cnt.ToString(), out iMaxSrno);
                                dRows = dtCopy.Select("SL_NO =" + iMaxSrno);
                                if (dRows != null && dRows.Length > 0)
                                {
                                    sNext = dRows[0][sField].ToString();
                                }
                            }
                        }
                    }

                    // Both sides are formatted as en-US minute text and parsed again, so seconds
                    // are dropped: a previous date at 10:00:30 against a new 10:00:10 compares as
                    // 10:00 to 10:00 and raises no warning. The cached previous date is parsed in
                    // the current culture, and the new date in en-US.
                    if (sdDateVal != string.Empty)
                    {
                        if (Convert.ToDateTime(Convert.ToDateTime(sdDateVal.ToString()).ToString("dd-MMM-yyyy hh:mm tt",
                            System.Globalization.CultureInfo.CreateSpecificCulture("en-US")), System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) > Convert.ToDateTime(Convert.ToDateTime(sPlanDate, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")).ToString("dd-MMM-yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")), System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) && iShowMessage == 0)
                        {
                            // The warning dialog decides the outcome. bNoclick or a DialogResult
                            // of "Cancel" returns -1; any other answer lets the check go on to the
                            // next-date side.
                            frmMessageDetails objfrm = new frmMessageDetails(MessageBoxIcon.Warning, ref oTools);
                            objfrm.UIFrom = "PROJECT";
                            objfrm.sShowMessage = MsgManager.GetCaptions("M_8541") + sParDate + MsgManager.GetCaptions("M1_8541");

                            // iFirst is local to this call, so at most one dialog appears per
                            // call. When both sides are out of order, the second block builds a
                            // form without showing it and checks only its DialogResult.
                            if (iFirst == 0)
                            {
                                iFirst = 1;
                                objfrm.ShowDialog();
                                if (objfrm.bNoclick)
                                {
                                    iResult = -1;
                                    return iResult;
                                }

                                if (objfrm.isShowMessage)
                                {
                                    bShowMessage = true;
                                }
                                else
                                {
                                    bShowMessage = false;
                                }
                            }

                            if (objfrm.DialogResult == "Cancel")
                            {
                                iResult = -1;
                                return iResult;
                            }
                        }
                    }
                    // Mirror of the previous-date check: the warning is raised when the nearest
                    // later rule has an earlier date than the new value.
                    if (sNext != string.Empty)
                    {
                        if (Convert.ToDateTime(Convert.ToDateTime(sNext.ToString()).ToString("dd-MMM-yyyy hh:mm tt",
                        System.Globalization.CultureInfo.CreateSpecificCulture("en-US")), System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) < Convert.ToDateTime(
                        Convert.ToDateTime(sPlanDate, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")).ToString("dd-MMM-yyyy hh:mm tt", System.Globalization.CultureInfo.
                        CreateSpecificCulture("en-US")), System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) && iShowMessage == 0)
                        {
                            frmMessageDetails objfrm = new frmMessageDetails(MessageBoxIcon.Warning, ref oTools);
                            objfrm.UIFrom = "PROJECT";
                            objfrm.sShowMessage = MsgManager.GetCaptions("M_8541") + sParDate + MsgManager.GetCaptions("M1_8541");
                            if (iFirst == 0)
                            {
                                iFirst = 1;
                                objfrm.ShowDialog();
                                if (objfrm.bNoclick)
                                {
                                    iResult = -1;
                                    return iResult;
                                }
                                if (objfrm.isShowMessage)
                                {
                                    bShowMessage = true;
                                }
                                else
                                {
                                    bShowMessage = false;
                                }
                            }
                            if (objfrm.DialogResult == "Cancel")
                            {
                                iResult = -1;
                                return iResult;
                            }
                        }
                    }
                }
                // Reached when neither neighbour conflicts or the user accepted every warning
                // shown.
                return 1;
            }
            catch (Exception objException)
            {
                // The message is shown before logging. The -1 result makes the caller roll the
                // cell back.
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "", this.Name, "WorkOrder");
                }
                catch { }
                return -1;
            }
            finally
            {
                dtCopy = null;
            }
        }
        #endregion

        /// <summary>
        /// Handles a finished single-cell edit. The first drill-down row gives the task and rule
        /// keys, and the edited grid field is mapped to its column. The new value goes into the
        /// cached row, then it is checked: plan and forecast dates by ValidateDate, actual dates
        /// against the server time and the order start. An accepted or cleared value is sent to the
        /// task rule service as one TaskRule request; rejects restore the old value and refresh the
        /// grid.
        /// </summary>
        private void pgcWbsPivot_EditValueChanged(object sender, DevExpress.XtraPivotGrid.EditValueChangedEventArgs e)
        {

            string[] sSQLString = null;
            string[] sErrString = null;
            WBSFunctions oFunctions = new WBSFunctions(ref oTools);
            System.Collections.ArrayList arrSQL = new ArrayList();
            try
            {
                PivotDrillDownDataSource oDd = e.CreateDrillDownDataSource();
                int iTask = 0;
                int iTaskRevno = 0;
                double dCompPercentage = 0.0;
                string sUpdateFiled = string.Empty;

                sUpdateFiled = e.DataField.ToString();
                // A cell with no underlying rows has no task to update, so the edit is ignored.
                if (oDd.RowCount == 0) return;
                int.TryParse(oDd[0]["TASK_ID"].ToString(), out iTask);
                int.TryParse(oDd[0]["TASK_REVNO"].ToString(), out iTaskRevno);
                if (oDd[0]["COMPLETION_PERCENTAGE"] != null && oDd[0]["COMPLETION_PERCENTAGE"].ToString() != "")
                    double.TryParse(oDd[0]["COMPLETION_PERCENTAGE"].ToString(), out dCompPercentage);
                // Maps the grid field to its column: pivotGridField4 to PLAN_FINISH_DATE,
                // pivotGridField6 to FORECAST_FINISH_DATE and pivotGridField5 to ACT_FINISH_DATE.
                // The value is also written into the drill-down row.
                if (e.DataField == pivotGridField4)
                {
                    oDd[0][pivotGridField4] = e.Editor.EditValue;
                    sUpdateFiled = "PLAN_FINISH_DATE";
                }
                if (e.DataField == pivotGridField6)
                {
                    oDd[0][pivotGridField6] = e.Editor.EditValue;
                    sUpdateFiled = "FORECAST_FINISH_DATE";
                }

                if (e.DataField == pivotGridField5)
                {
                    oDd[0][pivotGridField5] = e.Editor.EditValue;
                    sUpdateFiled = "ACT_FINISH_DATE";
                }

                string sServerDate = string.Empty;
                string sPvtDate = string.Empty;
                object objDate = null;
                string sDateError = string.Empty;
                string sCreateddate = string.Empty;
                string sDescription = string.Empty;
                string sIndex = string.Empty;
                int iPks = 0;

                sDescription = oDd[0]["RULE_DESCRIPTION"].ToString();
                sIndex = oDd[0]["SL_NO"].ToString();
                int.TryParse(oDd[0]["RULE_ID"].ToString(), out iPks);

                objDate = e.Editor.EditValue;
                // Finds the cached rule row by task, description, SL_NO and rule id. Quotes in the
                // description are doubled for the filter literal, and SL_NO is inserted as text.
                DataRow[] rows = oDsRuleDtails.Tables[0].Select("TASK_ID=" + iTask + " and RULE_DESCRIPTION='" + sDescription.Replace("'", "''")
                         + "' and SL_NO=" + sIndex + " and RULE_ID=" + iPks);
                if (objDate != null && objDate.ToString().Length > 0)
                {
                    // The new value is written into the cached row before ValidateDate runs.
                    // Every reject path below must therefore put the old value back.
                    rows[0][sUpdateFiled] = objDate.ToString();
                    // The date is formatted as en-US "yyyy/MMM/dd hh:mm tt" and wrapped in quotes;
                    // ValidateDate strips the quotes before parsing.
                    sCreateddate = "'" + Convert.ToDateTime(objDate.ToString()).ToString("yyyy/MMM/dd hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'";
                    if (sUpdateFiled != "ACT_FINISH_DATE")
                    {
                        // Reject path. The editor is cleared, the cached cell is set to DBNull and
                        // then to sOldDate when one was captured, changes are accepted so the row
                        // is not left modified, and the grid is redrawn from the cache.
                        if (ValidateDate(sUpdateFiled, rows[0], sCreateddate) != 1)
                        {
                            e.Editor.EditValue = null;
                            rows[0][sUpdateFiled] = DBNull.Value;
                            if (sOldDate.Length > 0) rows[0][sUpdateFiled] = sOldDate;
                            oDsRuleDtails.Tables[0].AcceptChanges();
                            pgcWbsPivot.RefreshData();
                            bValid = false;
                            return;
                        }
                        else
                        {
                            bValid = true;
                        }
                    }
                    else
                    {
                        // A failed GetDate only shows its message, and the comparison below then
                        // uses whatever text sServerDate holds.
                        if (oFunctions.GetDate(ref sServerDate, ref sDateError) != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                        {
                            MessageBox.Show(sDateError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        sPvtDate = Convert.ToDateTime(objDate.ToString()).ToString("yyyy/MMM/dd hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        // Actual finish may not be later than the server's current time from
                        // GetDate. The local clock is not used. sPvtDate is en-US text and is read
                        // back in en-US.
                        if (Convert.ToDateTime(sPvtDate, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) > Convert.ToDateTime(sServerDate))
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_114"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Editor.EditValue = null;
                            rows[0][sUpdateFiled] = DBNull.Value;
                            if (sOldDate.Length > 0) rows[0][sUpdateFiled] = sOldDate;
                            oDsRuleDtails.Tables[0].AcceptChanges();
                            pgcWbsPivot.RefreshData();
                            bValid = false;
                            return;
                        }
                        // An actual finish earlier than midnight of the order start day is
                        // rejected with M_115. For example, with an order starting at 14:00, a
                        // value of 09:00 on that same day still passes, because the bound is
                        // 00:00:00 of the start day. If the order query returned no row, Rows[0]
                        // throws and the catch logs and shows the error.
                        if (Convert.ToDateTime(sPvtDate, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) < Convert.ToDateTime(Convert.ToDateTime(oDsRuleDtails.Tables[1].Rows[0]["START_DATE"].ToString()).ToShortDateString() + " 00:00:00"))
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_115"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Editor.EditValue = null;
                            rows[0][sUpdateFiled] = DBNull.Value;
                            if (sOldDate.Length > 0) rows[0][sUpdateFiled] = sOldDate;
                            oDsRuleDtails.Tables[0].AcceptChanges();
                            pgcWbsPivot.RefreshData();
                            bValid = false;
                            return;
                        }
                    }
                }
                else
                {
                    // A cleared editor skips every check and sends the rule update with no date
                    // column set. The cached row is not changed in this branch.
                    sCreateddate = "null";
                }

                // The service call is made only when the cached rule row was found.
                if (rows != null && rows.Length > 0)
                {
                    string sErrorMessage = string.Empty;
                    DataSet oDsRuleDates_Nucleus = new DataSet();
                    DataRow oRow = null;
                    var oRules_Nucleus = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                    // GetSchema_Task supplies the empty input tables for a TaskRule request. Any
                    // result other than Successful is thrown with the service's message.
                    if (oRules_Nucleus.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.TaskRule, ref oDsRuleDates_Nucleus, ref sErrorMessage)
                        != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful) throw new Exception(sErrorMessage);

                    oRow = oDsRuleDates_Nucleus.Tables["INPUT_MAIN"].NewRow();
                    // PROCESS_ID 1 ties this INPUT_MAIN row to the single INPUT_RULE_UPDATE row
                    // added below.
                    oRow["PROCESS_ID"] = 1;
                    oRow["TASK_ID"] = iTask;
                    oDsRuleDates_Nucleus.Tables["INPUT_MAIN"].Rows.Add(oRow);
                    oRow = null;
                    oRow = oDsRuleDates_Nucleus.Tables["INPUT_RULE_UPDATE"].NewRow();
                    oRow["PROCESS_ID"] = 1;
                    oRow["RULE_ID"] = iPks;
                    oRow["RULE_DESCRIPTION"] = sDescription;
                    if (objDate != null && objDate.ToString().Length > 0)
                    {
                        // Only the edited column is filled, as 24-hour en-US "yyyy/MM/dd HH:mm:ss"
                        // text. An empty value leaves all three date columns unset.
                        if (sUpdateFiled.Equals("ACT_FINISH_DATE"))
                        {
                            oRow["ACT_FINISH_DATE"] = Convert.ToDateTime(objDate.ToString()).ToString(
                                "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        if (sUpdateFiled.Equals("FORECAST_FINISH_DATE"))
                        {
                            oRow["FORECAST_FINISH_DATE"] = Convert.ToDateTime(objDate.ToString()).ToString(
                                "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        if (sUpdateFiled.Equals("PLAN_FINISH_DATE"))
                        {
                            oRow["PLAN_FINISH_DATE"] = Convert.ToDateTime(objDate.ToString()).ToString(
                                "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        }
                    }
                    oDsRuleDates_Nucleus.Tables["INPUT_RULE_UPDATE"].Rows.Add(oRow);
                    // ManageTask sends the request. A result other than Successful is thrown, then
                    // logged and shown by the catch below.
                    if (oRules_Nucleus.ManageTask(Shared.NucleusEnumerators.Task.Operations.TaskRule, ref oDsRuleDates_Nucleus, ref sErrorMessage)
                        != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful )
                    {
                        throw new Exception(sErrorMessage);
                    }
                }

            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "pgcWbsPivot_EditValueChanged", this.Name, "WorkOrder");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sSQLString = null;
                sErrString = null;
                oFunctions = null;
                arrSQL = null;

            }
        }



        private void pgcWbsPivot_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
        }

        private void pgcWbsPivot_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (!bValid)
                {
                }
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "pgcWbsPivot_Validating", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void pgcWbsPivot_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Prepares a cell for editing. sOldDate is cleared first. Outside edit mode nothing else
        /// happens. In edit mode editing is turned off when any field is in the column area or the
        /// cell has no rows. Otherwise the date fields are enabled, the cell's current value is
        /// captured for rollback, and a modify-access check runs for the task.
        /// </summary>
        private void pgcWbsPivot_CellClick(object sender, PivotCellEventArgs e)
        {
            int iResult = 0;
            CSecurity oTaskSecurity = null;
            int iStatus = 0;
            try
            {
                sOldDate = string.Empty;
                if (bIsEditMode)
                {
                    pivotGridField4.Options.AllowEdit = true;
                    pivotGridField5.Options.AllowEdit = true;
                    pivotGridField6.Options.AllowEdit = true;
                    PivotDrillDownDataSource oDd = e.CreateDrillDownDataSource();
                    int iTask = 0;
                    string sUpdatedfld = string.Empty;
                    List<PivotGridField> lstfileds = new List<PivotGridField>();
                    // While any field sits in the column area, editing is switched off for
                    // pivotGridField1 to pivotGridField7 and the method returns.
                    lstfileds = pgcWbsPivot.GetFieldsByArea(PivotArea.ColumnArea);
                    if (lstfileds.Count > 0)
                    {
                        pivotGridField1.Options.AllowEdit = false;
                        pivotGridField2.Options.AllowEdit = false;
                        pivotGridField3.Options.AllowEdit = false;
                        pivotGridField4.Options.AllowEdit = false;
                        pivotGridField5.Options.AllowEdit = false;
                        pivotGridField6.Options.AllowEdit = false;
                        pivotGridField7.Options.AllowEdit = false;
                        return;
                    }
                    // A cell with no underlying rows gets the same treatment, except that
                    // pivotGridField5 keeps the editing state set above.
                    if (oDd.RowCount == 0)
                    {
                        pivotGridField1.Options.AllowEdit = false;
                        pivotGridField2.Options.AllowEdit = false;
                        pivotGridField3.Options.AllowEdit = false;
                        pivotGridField4.Options.AllowEdit = false;
                        pivotGridField6.Options.AllowEdit = false;
                        pivotGridField7.Options.AllowEdit = false;
                        return;
                    }
                    pivotGridField1.Options.AllowEdit = true;
                    pivotGridField2.Options.AllowEdit = true;
                    pivotGridField3.Options.AllowEdit = true;
                    pivotGridField4.Options.AllowEdit = true;
                    pivotGridField5.Options.AllowEdit = true;
                    pivotGridField6.Options.AllowEdit = true;
                    pivotGridField7.Options.AllowEdit = true;
                    int.TryParse(oDd[0]["TASK_ID"].ToString(), out iTask);
                    int.TryParse(oDd[0]["STATUS"].ToString(), out iStatus);
                    // Picks the source column whose value is captured into sOldDate for this
                    // field.
                    if (e.DataField == pivotGridField4)
                    {
                        sUpdatedfld = "PLAN_COMP_DATE";
                    }
                    if (e.DataField == pivotGridField6)
                    {
                        sUpdatedfld = "PLAN_DATE";
                    }
                    if (e.DataField == pivotGridField5)
                    {
                        sUpdatedfld = "COMP_DATE";
                    }

                    sOldDate = string.Empty;
                    // A missing column or failed read is swallowed, and sOldDate then stays empty,
                    // so a rejected edit only clears the cell.
                    try
                    {
                        if (oDd[0][sUpdatedfld] != DBNull.Value && oDd[0][sUpdatedfld].ToString().Length > 0)
                        {
                            sOldDate = oDd[0][sUpdatedfld].ToString();
                        }
                    }
                    catch { }
                    bool bIsFinalized = true;
                    string sMessage = string.Empty;
                    bIsFinalized = false;
                    // A STATUS of 4 skips the security check. Any other status calls
                    // SM_CheckSecurity for Modify access on the task.
                    if (iStatus != 4)
                    {
                        oTaskSecurity = new CSecurity(ref oTools);
                        bIsFinalized = oTaskSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Task
                            , iTask, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sMessage);
                    }
                }
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "pgcWbsPivot_CellClick", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oTaskSecurity = null;
            }
        }

        /// <summary>
        /// Runs only after a successful login. PostEditor commits any open cell editor before the
        /// view choice is cached and the form is closed through UIOperations; every exception is
        /// swallowed.
        /// </summary>
        private void frmWBSPivotView_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!oTools.LoginSuccessStatus)
                    return;
                pgcWbsPivot.PostEditor();
                CacheLastOptedView();
                UIOperations.Close(this.Text, this);
            }
            catch { }
        }

        /// <summary>
        /// Stores a program-details cache entry for this WBS, with CACHE_VALUE "xtpSchedule" and
        /// the WBS id as CACHE_ITEM_ID. It does this through the create-cache schema and
        /// CreateCache. If the schema call returns Failed, its message is shown and nothing is
        /// stored.
        /// </summary>
        private void CacheLastOptedView()
        {
            string sErrString = string.Empty;
            Nucleus_GateWay.cUtilities oUI = new Nucleus_GateWay.cUtilities(ref oTools);
            DataSet oDsInput = null;
            DataRow oNewRow = null;
            var Result = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
            try
            {
                if ((int)oUI.GetSchemaCreateCache(ref oDsInput, ref sErrString) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    MessageBox.Show(sErrString, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                oNewRow = oDsInput.Tables["INPUT_MAIN"].NewRow();
                oNewRow["PROCESS_ID"] = 1;
                oNewRow["CACHE_TYPE"] = (int)Shared.NucleusEnumerators.Nucleus_Cache.ProgramDetails;
                oNewRow["CACHE_ITEM_TYPE"] = (int)Shared.NucleusEnumerators.Nucleus_Cache.ProgDetails_OptedView;
                oNewRow["CACHE_VALUE"] = "xtpSchedule";
                oNewRow["CACHE_ITEM_ID"] = iWBSID.ToString();

                oDsInput.Tables["INPUT_MAIN"].Rows.Add(oNewRow);
                oDsInput.AcceptChanges();
                Result = oUI.CreateCache(ref oDsInput, ref sErrString);
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "pgcWbsPivot_CellClick", this.Name, "WBS");
                }
                catch { }
            }
            finally
            {

            }

        }
        #region First Menu Events

        /// <summary>
        /// Removes the bullet from every item in the Change View drop-down, tsmNormalView and
        /// separators included. Each caller then places the bullet on the view it applies.
        /// </summary>
        private void ClearBulletImageFromView()
        {
            try
            {
                for (int iCount = 0; iCount < tsmChangeView.DropDownItems.Count; iCount++)
                {
                    tsmChangeView.DropDownItems[iCount].Image = imgNull;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "ClearBulletImageFromView", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


        }

        /// <summary>
        /// Rebuilds the Change View menu and applies the default view. It asks for the view list of
        /// this WBS, keeps the VIEW_TYPE 6 rows in a copy, removes every menu item except
        /// tsmNormalView, and adds one item per view with a separator before the first row whose
        /// ACCESSIBILITY is 1. It then downloads and restores the layout of the stored default
        /// view, or falls back to the default snapshot. Errors are logged and shown.
        /// </summary>
        private void GetView()
        {
            string[] sSQLString = new string[2];
            ToolStripItem oViewItem;
            DataSet oDataset = new DataSet();
            int iResult = -1;
            string sMessage = string.Empty;
            int iExist = 0;
            int iFileID = -1;
            string sFilepath = string.Empty;
            int iViewID = -1;
            Utilities.DocumentTools oDocUtils = new Utilities.DocumentTools(ref oTools);
            try
            {
                Nucleus_GateWay.cUtilities oUI = new Nucleus_GateWay.cUtilities(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus Result = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                int iViewtype = 7;
                int iObjectType = 6;
                int iVerNo = 0;
                int iProcID = 0;
                Result = oUI.GetViewDetails(ref oDsTotalView, iViewtype, iObjectType, iVerNo, iWBSID, iProcID, ref sMessage, -1);
                if (Result == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    throw new Exception(sMessage);
                }
                // With no views at all, the method returns before touching the menu, the bullet or
                // the layout.
                if (!(oDsTotalView != null && oDsTotalView.Tables.Count > 0 && oDsTotalView.Tables[0].Rows.Count > 0)) return;

                // The copy is filtered so oDsTotalView keeps every row. Deleted rows stay in Rows,
                // marked Deleted, until AcceptChanges runs below.
                oDataset = oDsTotalView.Copy();
                foreach (DataRow oViewRows in oDataset.Tables[0].Select("VIEW_TYPE <> 6"))
                    oViewRows.Delete();

                // In table 1, rows whose VIEW_TYPE is neither Detailed_Report nor File_Listing are
                // removed, so DEFAULT_VIEW_ID below comes from a remaining row.
                if (oDataset.Tables.Count > 0 && oDataset.Tables[1].Rows.Count > 0)
                {
                    DataRow[] dRow = null;
                    dRow = oDataset.Tables[1].Select("VIEW_TYPE<>" + (int)Schema_Changes.Detailed_Report + "AND VIEW_TYPE <>" + (int)Schema_Changes.File_Listing);
                    if (dRow != null && dRow.Length > 0)
                    {
                        for (int iRow = 0; iRow < dRow.Length; iRow++)
                        {
                            oDataset.Tables[1].Rows.Remove(dRow[iRow]);
                        }
                        oDataset.AcceptChanges();
                    }
                }



                oDataset.AcceptChanges();
                // iCount steps back after each removal so the item that slides into the freed
                // index is checked too. With Normal, A and B, removing A at index 1 moves B to
                // index 1, which the next pass removes.
                for (int iCount = 0; iCount < tsmChangeView.DropDownItems.Count; iCount++)
                {
                    oViewItem = null;
                    oViewItem = tsmChangeView.DropDownItems[iCount];
                    if (oViewItem.Name.ToString().Trim() != "tsmNormalView")
                    {
                        tsmChangeView.DropDownItems.Remove(oViewItem);
                        iCount--;
                    }
                }
                ClearBulletImageFromView();
                if ((oDataset != null) && (oDataset.Tables.Count > 0) && (oDataset.Tables[0].Rows.Count > 0))
                {
                    for (int iViewcount = 0; iViewcount < oDataset.Tables[0].Rows.Count; iViewcount++)
                    {
                        // The first row with ACCESSIBILITY 1 adds one separator before its item,
                        // and iExist stops any more separators, so earlier rows appear above it.
                        if (oDataset.Tables[0].Rows[iViewcount]["ACCESSIBILITY"] != null && oDataset.Tables[0].Rows[iViewcount]["ACCESSIBILITY"].ToString().Trim() != string.Empty)
                        {
                            if (Convert.ToInt32(oDataset.Tables[0].Rows[iViewcount]["ACCESSIBILITY"]) == 1)
                            {
                                if (iExist == 0)
                                {
                                    tsmChangeView.DropDownItems.Add(new ToolStripSeparator());
                                    iExist = 1;
                                }
                            }
                        }
                        // Each item's Tag holds its VIEW_ID, which Get_WbsPiovtView reads on click
                        // and the bullet loop below matches.
                        oViewItem = new ToolStripMenuItem();
                        oViewItem.Tag = oDataset.Tables[0].Rows[iViewcount]["VIEW_ID"];
                        oViewItem.Text = oDataset.Tables[0].Rows[iViewcount]["VIEW_NAME"].ToString();
                        if (oViewItem.Tag != null)
                            oViewItem.Click += new System.EventHandler(this.Get_WbsPiovtView);
                        tsmChangeView.DropDownItems.Add(oViewItem);
                    }
                }

                if ((oDataset != null) && (oDataset.Tables.Count > 0) && (oDataset.Tables[0].Rows.Count > 0))
                {
                    if (oDataset.Tables.Count > 0 && oDataset.Tables[1].Rows.Count > 0)
                    {
                        // Takes the default view id from the first row of table 1 and finds its
                        // view row. Its FILE_ID is downloaded into WBSpiovtview.xml and restored,
                        // and the menu item with the same Tag gets the bullet.
                        DataRow[] drRow = oDataset.Tables[0].Select("VIEW_ID =" + oDataset.Tables[1].Rows[0]["DEFAULT_VIEW_ID"]);
                        if (drRow != null && drRow.Length > 0)
                        {
                            sFilepath = oTools.LocalUserAppDataPath + "\\Cache\\WBSpiovtview.xml";
                            iFileID = Convert.ToInt32(drRow[0]["FILE_ID"].ToString());
                            iViewstyle = iFileID;
                            iViewID = Convert.ToInt32(drRow[0]["VIEW_ID"].ToString());
                            iCurrentView = iViewID;
                            // The old file is deleted first, so the File.Exists check after
                            // Copy_File can only find this download.
                            if (System.IO.File.Exists(sFilepath)) System.IO.File.Delete(sFilepath);
                            if (oDocUtils.Copy_File(iFileID, ref sFilepath, ref sMessage) != 1) throw new Exception(sMessage);
                            if (System.IO.File.Exists(sFilepath))
                            {
                                pgcWbsPivot.RestoreLayoutFromXml(sFilepath);
                                for (int iCount = 0; iCount < tsmChangeView.DropDownItems.Count; iCount++)
                                {
                                    oViewItem = tsmChangeView.DropDownItems[iCount];
                                    if (oViewItem != null)
                                    {
                                        if (oViewItem.Tag != null && oViewItem.Tag.ToString().Trim() != string.Empty)
                                        {
                                            if (Convert.ToInt32(oViewItem.Tag) == iViewID)
                                            {
                                                oViewItem.Image = imgBullet;
                                                break;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            // A default view id missing from the list falls back to the default
                            // snapshot. The normal item gets the bullet, iViewstyle becomes -1 and
                            // iCurrentView becomes Detailed_Report.
                            pgcWbsPivot.RestoreLayoutFromXml(oTools.LocalUserAppDataPath + "\\Cache\\WBSpiovtviewDefault.xml");
                            tsmNormalView.Image = imgBullet;
                            iViewstyle = -1;
                            iCurrentView = (int)Schema_Changes.Detailed_Report;
                        }
                    }
                    else
                    {
                        // Same fallback when table 1 has no row to name a default view.
                        pgcWbsPivot.RestoreLayoutFromXml(oTools.LocalUserAppDataPath + "\\Cache\\WBSpiovtviewDefault.xml");
                        tsmNormalView.Image = imgBullet;
                        iViewstyle = -1;
                        iCurrentView = (int)Schema_Changes.Detailed_Report;
                    }
                }
                else
                {
                    // When every row was filtered out, the snapshot is restored only if its file
                    // exists. iCurrentView keeps its previous value here.
                    if (System.IO.File.Exists(oTools.LocalUserAppDataPath + "\\Cache\\WBSpiovtviewDefault.xml"))
                        pgcWbsPivot.RestoreLayoutFromXml(oTools.LocalUserAppDataPath + "\\Cache\\WBSpiovtviewDefault.xml");
                    tsmNormalView.Image = imgBullet;
                }
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "getView", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sSQLString = null;
                oViewItem = null;
                oDataset = null;
                sMessage = null;
                sFilepath = null;
                oDocUtils = null;

            }
        }

        /// <summary>
        /// Click handler for the view items that GetView adds. It finds the view's FILE_ID in
        /// oDsTotalView, downloads the layout file, and records this view as the user's default for
        /// the WBS through UpdateView. Only after a Successful result does it restore the layout
        /// and move the bullet to the clicked item. A CacheWarning shows the error table and
        /// returns without applying the layout.
        /// </summary>
        private void Get_WbsPiovtView(object sender, System.EventArgs e)
        {
            string sFilepath = string.Empty;
            int iFileID = -1;
            int iResult = -1;
            string sErrMsg = string.Empty;
            string[] sSQLString = new string[1];
            string[] sErrString = new string[1];
            Utilities.DocumentTools oDocUtils = new Utilities.DocumentTools(ref oTools);
            int iRow = -1;
            try
            {
                ClearBulletImageFromView();
                if (sender != null)
                {
                    if (((System.Windows.Forms.ToolStripItem)sender).Tag != null && ((System.Windows.Forms.ToolStripItem)sender).Tag.ToString().Trim() != string.Empty)
                    {
                        // The Tag is the VIEW_ID that GetView stored. The cast assumes the sender
                        // is a ToolStripMenuItem.
                        int iViewID = Convert.ToInt32(((ToolStripMenuItem)sender).Tag.ToString());
                        DataRow[] drView = oDsTotalView.Tables[0].Select("VIEW_ID=" + iViewID);
                        // When no view row matches, iFileID stays -1 and is still passed to
                        // Copy_File below.
                        if (drView.Length > 0) int.TryParse(drView[0]["FILE_ID"].ToString(), out iFileID);
                        iViewstyle = iFileID;
                        iCurrentView = iViewID;

                    }
                }
                // Same cache path as GetView uses, so this download replaces whatever layout file
                // GetView or a save dialog left there.
                sFilepath = oTools.LocalUserAppDataPath + "\\Cache\\WBSpiovtview.xml";

                if (System.IO.File.Exists(sFilepath)) System.IO.File.Delete(sFilepath);
                if (oDocUtils.Copy_File(iFileID, ref sFilepath, ref sErrMsg) != 1)
                    throw new Exception(sErrMsg);

                int iUpdated = -1;
                string sMessage = string.Empty;
                DataSet oDsUpdated = new DataSet();
                DataRow oRow = null;
                DataSet oDsInput = new DataSet();
                Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus Result = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                if (oUtilities.GetSchemaUpdateView(ref oDsInput, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                {
                    throw new Exception(sMessage);
                }
                // INPUT_MAIN names the view and its DefaultView usage. The
                // INPUT_VIEW_USER_DEFAULTS_ADD row, tied to it by PROCESS_ID 1, scopes the default
                // to this login and this WBS.
                oRow = oDsInput.Tables["INPUT_MAIN"].NewRow();
                oRow["PROCESS_ID"] = 1;
                oRow["VIEW_ID"] = iCurrentView;
                oRow["USAGE"] = (int)Shared.NucleusEnumerators.Nucleus_Usage.DefaultView;
                oDsInput.Tables["INPUT_MAIN"].Rows.Add(oRow);
                oRow = oDsInput.Tables["INPUT_VIEW_USER_DEFAULTS_ADD"].NewRow();
                oRow["PROCESS_ID"] = 1;
                oRow["LOGIN_NAME"] = oTools.LoginName;
                oRow["OBJECT_ID"] = iWBSID;
                oDsInput.Tables["INPUT_VIEW_USER_DEFAULTS_ADD"].Rows.Add(oRow);
                oDsInput.AcceptChanges();
                // A Failed result is thrown at once with the service message.
                Result = oUtilities.UpdateView(ref oDsInput, ref sMessage);
                if (Result == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    throw new Exception(sMessage);
                }
                // An INPUT_MAIN table left empty after the update counts as a failure and raises
                // M_17145.
                if (!(oDsInput != null && oDsInput.Tables.Count >= 1) || oDsInput.Tables[0].Rows.Count < 1)
                {
                    throw new Exception(MsgManager.GetMessage("M_17145"));
                }
                if (Result == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed && oDsInput != null &&
                    oDsInput.Tables.Count > 1 && oDsInput.Tables[1].Rows.Count > 1)
                {
                    oDsUpdated = new DataSet();
                    oDsUpdated.Merge(oDsInput.Tables[1]);

                    sMessage = MsgManager.GetMessage("M_17146");
                    iUpdated = oUtilities.CreateErrorTable(ref oDsUpdated, ref sErrMsg);
                    if (iUpdated == -1 && sErrMsg.Length > 0)
                    {
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    if (oDsUpdated != null && oDsUpdated.Tables.Count > 0 &&
                        oDsUpdated.Tables[0].Rows.Count > 0)
                    {
                        oUtilities.ShowHelpWindow(oDsUpdated, sMessage, 0, ref iRow);
                    }
                    return;
                }


                // A CacheWarning merges table 1 into a new dataset, turns it into an error table
                // and shows it in the help window with the M_17146 message. The method then
                // returns without restoring the layout or moving the bullet.
                if (Result == Shared.NucleusEnumerators.ReturnCode_Nucleus.CacheWarning && oDsInput != null && oDsInput.Tables.Count > 0)
                {
                    oDsUpdated = new DataSet();
                    oDsUpdated.Merge(oDsInput.Tables[1]);

                    sMessage = MsgManager.GetMessage("M_17146");
                    iUpdated = oUtilities.CreateErrorTable(ref oDsUpdated, ref sErrMsg);
                    if (iUpdated == -1 && sErrMsg.Length > 0)
                    {
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    if (oDsUpdated != null && oDsUpdated.Tables.Count > 0 &&
                        oDsUpdated.Tables[0].Rows.Count > 0)
                    {
                        oUtilities.ShowHelpWindow(oDsUpdated, sMessage, 0, ref iRow);
                    }
                    return;
                }

                if (Result == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed && sMessage.Length > 0)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Only Successful sets iResult to 1. Any other result is thrown with sErrMsg.
                if (Result ==Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful) iResult = 1;
                if (iResult != 1) throw new Exception(sErrMsg);

                // The layout is applied only if the downloaded file exists, and the clicked item
                // then gets the bullet.
                if (System.IO.File.Exists(sFilepath))
                {
                    pgcWbsPivot.RestoreLayoutFromXml(sFilepath);
                    ((System.Windows.Forms.ToolStripMenuItem)sender).Image = imgBullet;
                }
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "Get_WbsPiovtView", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sFilepath = string.Empty;
                sErrMsg = string.Empty;
                sSQLString = new string[1];
                sErrString = new string[1];
                oDocUtils = null;

            }
        }
        /// <summary>
        /// Finds the custom characteristics defined for this object type and prepares them for the
        /// rule query. It adds one hidden pivot field per distinct name, field and table
        /// combination, appends each field to sField, and appends one join to sQuery when any
        /// characteristic lives in a table numbered 1 or higher. Errors are logged and shown;
        /// sField and sQuery keep whatever was appended before the error.
        /// </summary>
        private void ReadCustomChar(ref string sField, ref string sQuery)
        {
            string[] sSqlArr = new string[1];
            string sMessage = string.Empty;
            DataSet dsCustom = new DataSet();
            DataTable dtTables = new DataTable();
            PivotGridField pgfCustomField = null;
            int iTableId = 0;
            try
            {
                // Takes characteristics linked to object type 1 whose class is linked to object
                // type 1.
                sSqlArr[0] = "*,SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, " +
                                "CCM.TABLE_ID,CCM.DATA_TYPE, CCM.LOV_TYPE, CCCM.IS_OBSOLETE" +
                                " FROM dbo.CUSTOM_CHAR_MSTR AS CCM INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID" +
                                " AND COT.OBJECT_TYPE = 1 LEFT OUTER JOIN dbo.CUSTOM_CLASS_CHAR_MSTR " +
                                "AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID" +
                                " LEFT OUTER JOIN dbo.CUSTOM_OBJ_TYPE_CLASS_LINK " +
                                "AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID" +
                                " WHERE    (COTCL.OBJ_TYPE = 1)";
                if (oTools.GetData(oTools.Native, sSqlArr, ref dsCustom, ref sMessage) != 1) throw new Exception(sMessage);
                if (dsCustom != null && dsCustom.Tables.Count > 0 && dsCustom.Tables[0].Rows.Count > 0)
                {
                    // ToTable with distinct set to true keeps one row per CHAR_NAME, FIELD_NAME
                    // and TABLE_ID, so rows that differ only in CHAR_ID, DATA_TYPE, LOV_TYPE or
                    // IS_OBSOLETE become one field.
                    dtTables = (new DataView(dsCustom.Tables[0])).ToTable(true, "CHAR_NAME", "FIELD_NAME", "TABLE_ID");
                    if (dtTables.Rows.Count > 0)
                    {
                        for (int iCount = 0; iCount < dtTables.Rows.Count; iCount++)
                        {
                            // Each custom field starts hidden and is added from the customization
                            // form only. It cannot be dragged, filtered or edited, shows no
                            // totals, and is named pvtCustom_ plus its FIELD_NAME.
                            pgfCustomField = new PivotGridField();
                            pgfCustomField.Caption = dtTables.Rows[iCount]["CHAR_NAME"].ToString().Trim();
                            pgfCustomField.FieldName = dtTables.Rows[iCount]["FIELD_NAME"].ToString().Trim();
                            pgfCustomField.Name = "pvtCustom_" + dtTables.Rows[iCount]["FIELD_NAME"].ToString().Trim();
                            pgfCustomField.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.False;
                            pgfCustomField.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
                            pgfCustomField.Options.AllowEdit = false;
                            pgfCustomField.Options.AllowFilter = DevExpress.Utils.DefaultBoolean.False;
                            pgfCustomField.Options.ShowCustomTotals = false;
                            pgfCustomField.Options.ShowGrandTotal = false;
                            pgfCustomField.Options.ShowInCustomizationForm = true;
                            pgfCustomField.Options.ShowTotals = false;
                            pgfCustomField.Visible = false;
                            pgfCustomField.Width = 100;
                            pgcWbsPivot.Fields.Add(pgfCustomField);
                            // Each field is added with a leading comma. Fields CHAR_1 and CHAR_2
                            // give
                            // ",CUSTOM_TASK_CHAR_DETAILS.CHAR_1,CUSTOM_TASK_CHAR_DETAILS.CHAR_2",
                            // which FillData passes to the procedure.
                            sField = sField + ",CUSTOM_TASK_CHAR_DETAILS." + dtTables.Rows[iCount]["FIELD_NAME"].ToString().Trim();
                        }
                        int.TryParse(dsCustom.Tables[0].Compute("MAX(TABLE_ID)", "").ToString(), out iTableId);
                        // One join text is appended when the highest TABLE_ID is 1 or more. A
                        // highest TABLE_ID of 0 adds none.
                        if (iTableId >= 1)
                        {
                            // The join matches the task id and the task revision, and uses the
                            // alias WD. The text therefore only works inside a query that defines
                            // that alias.
                            sQuery = sQuery + " LEFT JOIN CUSTOM_TASK_CHAR_DETAILS ON CUSTOM_TASK_CHAR_DETAILS.OBJECT_ID=WD.TASK_ID " +
                                "  AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_TYPE=1 AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_REV_NO=WD.TASK_REVNO";
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "ReadCustomChar", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sSqlArr = new string[1];
                sMessage = string.Empty;
                dsCustom = new DataSet();
                dtTables = new DataTable();
                pgfCustomField = null;
            }
        }
        #endregion
        #region Copy and Past
        /// <summary>
        /// Puts the grid's displayed text on the clipboard. With no selection it copies the focused
        /// cell. Otherwise it copies the selected block, with cells separated by tabs and rows by
        /// CRLF and no delimiter after the last cell or row; a 2 by 2 block gives "a", tab, "b",
        /// CRLF, "c", tab, "d". Dates are copied as displayed, in the cell format.
        /// </summary>
        private void CopyCells()
        {
            System.Drawing.Point oCellIndex;
            DevExpress.XtraPivotGrid.PivotGridCells oPvtCells;
            string sCopiedData = string.Empty;
            try
            {
                System.Windows.Forms.Clipboard.Clear();
             
                oCellIndex = new System.Drawing.Point();
                oPvtCells = pgcWbsPivot.Cells;
                sCopiedData = string.Empty;
                System.Drawing.Rectangle selection = oPvtCells.Selection;
                if (selection.Height == 0)
                {
                    oCellIndex = oPvtCells.FocusedCell;
                    sCopiedData = oPvtCells.GetCellInfo(oCellIndex.X, oCellIndex.Y).DisplayText;
                }
                else
                {
                    // In the selection rectangle X and Width count columns and Y and Height count
                    // rows. maxX is therefore the last row and maxY the last column, and
                    // GetCellInfo takes column first, then row.
                    int maxX = selection.Y + selection.Height - 1;
                    int maxY = selection.X + selection.Width - 1;
                    for (int x = selection.Y; x <= maxX; x++)
                    {
                        for (int y = selection.X; y <= maxY; y++)
                        {
                            sCopiedData += oPvtCells.GetCellInfo(y, x).DisplayText;
                            if (y < maxY) sCopiedData += CellDelimiter;
                        }
                        if (x < maxX) sCopiedData += LineDelimiter;
                    }

                }
                // Any failure is logged and shown; the clipboard was already cleared at the start.
                System.Windows.Forms.Clipboard.SetDataObject(sCopiedData);
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "CopyCells", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sCopiedData = null;
            }

        }

        /// <summary>
        /// Pastes clipboard dates into the grid. The target starts at the focused cell or at the
        /// selection's top-left corner. The selection must be at least as large as the copied block
        /// and is cut to whole multiples of it, so the block repeats across the selection. Each
        /// cell text is parsed as a date, and blanks and non-dates are skipped. SetCellValue
        /// gathers every accepted change into one TaskRule dataset, which ManageTask sends once at
        /// the end.
        /// </summary>
        private void PasteCells()
        {
            string sColumnName = string.Empty;
            System.Drawing.Point oCellIndex;
            oCellIndex = new System.Drawing.Point();
            int iRowFocused = 0;
            int iColFocused = 0;
            try
            {
                if (System.Windows.Forms.Clipboard.ContainsText())
                {
                    DateTime dtValue;
                    List<string> arrCopiedRows = new List<string>(System.Windows.Forms.Clipboard.GetText().Split(new string[] { LineDelimiter }, StringSplitOptions.None));
                    if (arrCopiedRows != null && arrCopiedRows.Count > 0)
                    {
                        // When the last copy in this form came from Ctrl+C, the final clipboard
                        // line is dropped. The flag is not reset, and it applies to whatever text
                        // is on the clipboard.
                        if (bCntrlCcopy)// If the user press crtl +c then we will get extra emty lin so we remove it
                        {
                            arrCopiedRows.RemoveAt(arrCopiedRows.Count - 1);
                        }

                        if (pgcWbsPivot.Cells.Selection.Height == 0)
                        {
                            oCellIndex = pgcWbsPivot.Cells.FocusedCell;
                            iColFocused = oCellIndex.X;
                            iRowFocused = oCellIndex.Y;
                        }
                        else
                        {
                            iColFocused = pgcWbsPivot.Cells.Selection.Left;
                            iRowFocused = pgcWbsPivot.Cells.Selection.Top;
                        }

                        DevExpress.XtraPivotGrid.PivotGridCells oPvtCells = pgcWbsPivot.Cells;

                        System.Drawing.Rectangle selection = oPvtCells.Selection;

                        sColumnName = oPvtCells.GetCellInfo(iColFocused, iRowFocused).DataField.FieldName;
                        // With no selection the target is a 1 by 1 rectangle at the focused cell,
                        // so the size check below accepts only a single copied cell.
                        if (selection.Height == 0)
                        {
                            selection.X = oCellIndex.X;
                            selection.Y = oCellIndex.Y;
                            selection.Width = 1;// We have the frist cell for pease and empty count is 1
                            selection.Height = 1;//ditto. So height will be 1.
                        }

                        List<List<string>> lstrCopied = new List<List<string>>();
                        for (int ir = 0; ir < arrCopiedRows.Count; ir++)
                        {
                            lstrCopied.Add(new List<string>(arrCopiedRows[ir].Split(new string[] { CellDelimiter }, StringSplitOptions.None)));
                        }
                        // The first copied line sets the block width. Two copied cells pasted into
                        // a single cell give width 1 against 2, and the M_17162 error is thrown.
                        if (selection.Width < lstrCopied[0].Count || selection.Height < lstrCopied.Count)
                        {
                            throw new Exception(MsgManager.GetMessage("M_17162"));
                        }

                        int reminder = 0;
                        // A wider selection is cut to a whole multiple of the block. A width of 5
                        // with a 2-cell block leaves 5 % 2 = 1, so the width becomes 4 and the
                        // block is pasted twice across. Height is cut the same way.
                        if (selection.Width > lstrCopied[0].Count)
                        {
                            reminder = selection.Width % lstrCopied[0].Count;
                            selection.Width = selection.Width - reminder;
                        }
                        reminder = 0;
                        if (selection.Height > lstrCopied.Count)
                        {
                            reminder = selection.Height % lstrCopied.Count;
                            selection.Height = selection.Height - reminder;
                        }
                        string sErrMsg = string.Empty;
                        DataSet oDsTasks = new DataSet();
                        var oTasks = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                        if (oTasks.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.TaskRule, ref oDsTasks, ref sErrMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful) throw new Exception(sErrMsg);

                        int iColumns = 0;
                        int iRows = 0;
                        // ic walks rows and md columns. iRows and iColumns wrap back to 0 after
                        // the last copied row or cell, and because the width is a multiple of the
                        // block, each row ends with iColumns back at 0.
                        for (int ic = iRowFocused; ic < iRowFocused + selection.Height; ic++)
                        {
                            for (int md = iColFocused; md < iColFocused + selection.Width; md++)
                            {
                                sColumnName = oPvtCells.GetCellInfo(md, ic).DataField.FieldName;
                                try
                                {
                                    // Blank text, or text that Convert.ToDateTime cannot parse in
                                    // the current culture, skips the cell. The column counter
                                    // still advances, so later cells stay lined up with the copied
                                    // block.
                                    if (lstrCopied[iRows][iColumns] != null && lstrCopied[iRows][iColumns].ToString().Trim() != string.Empty)
                                        dtValue = Convert.ToDateTime(lstrCopied[iRows][iColumns]);
                                    else
                                    {
                                        if (iColumns < lstrCopied[0].Count - 1)// loop through all columns in copied list to check
                                            iColumns++;
                                        else
                                            iColumns = 0;// that is copied
                                        continue;
                                    }
                                }
                                catch
                                {
                                    if (iColumns < lstrCopied[0].Count - 1)// loop through all columns in copied list to check
                                        iColumns++;
                                    else
                                        iColumns = 0;
                                    continue;
                                }
                                // The target cell's own data field name decides the column.
                                // SetCellValue ignores any column that is not one of the three
                                // finish dates.
                                SetCellValue(pgcWbsPivot, md, ic, dtValue, sColumnName, ref oDsTasks);
                                if (iColumns < lstrCopied[0].Count - 1)// loop through all columns in copied list to check
                                    iColumns++;
                                else
                                    iColumns = 0;// that is copied
                            }// end Inner loop , logic for reaping columns
                            if (iRows < lstrCopied.Count - 1)// loop through all columns in copied list to check
                                iRows++;
                            else
                                iRows = 0;// that is copied

                        }//end Outer loop, logic for reapting rows
                        // ManageTask runs once, only when at least one task row was collected, and
                        // a failure is thrown with its message.
                        if (oDsTasks.Tables["INPUT_MAIN"].Rows.Count > 0)
                        {
                            if (oTasks.ManageTask(Shared.NucleusEnumerators.Task.Operations.TaskRule, ref oDsTasks, ref sErrMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                            {
                                throw new Exception(sErrMsg);
                            }
                        }
                    }
                    if (sError.Length > 0)
                    {
                        MessageBox.Show(sError.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "PasteCells", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sColumnName = string.Empty;
                iTaskIDList = null;
            }

        }
        /// <summary>
        /// Applies one pasted date to the cell at column x, row y. Only the three finish-date
        /// columns are handled. When UpdateRuleDates accepts the value and returns 1, it is also
        /// written into the drill-down source. The grid is refreshed in finally, whatever the
        /// outcome.
        /// </summary>
        private void SetCellValue(DevExpress.XtraPivotGrid.PivotGridControl pivot, int x, int y, DateTime value, string sFieldType, ref DataSet oDsTaskUpdate_Nucleus)
        {
            try
            {
                DevExpress.XtraPivotGrid.PivotGridCells Cells = pgcWbsPivot.Cells;
                DevExpress.XtraPivotGrid.PivotDrillDownDataSource oDd = pivot.CreateDrillDownDataSource(x, y);
                DateTime sDates;
                if (value.ToString() != string.Empty)
                {
                    sDates = Convert.ToDateTime(value);
                }
                else
                {
                    return;
                }
                if (oDd.RowCount != 0)
                {
                    if (sFieldType == "ACT_FINISH_DATE" || sFieldType == "PLAN_FINISH_DATE" || sFieldType == "FORECAST_FINISH_DATE")
                    {
                        if (UpdateRuleDates(ref oDd, sFieldType, sDates, ref oDsTaskUpdate_Nucleus) == 1)
                            oDd.SetValue(0, sFieldType, sDates);
                    }
                    else return;
                }
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "CopyCells", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                pgcWbsPivot.RefreshData();
            }
        }


        #endregion

        /// <summary>
        /// Per-cell worker for pasting. It returns 1 when the date was accepted and queued, and -1
        /// when it was refused or failed. It adds rows to the shared oDsTaskUpdate_Nucleus request
        /// instead of calling the service. Unlike the single-cell edit it also checks modify access
        /// and adds a task-percentage row for actual dates.
        /// </summary>
        private int UpdateRuleDates(ref PivotDrillDownDataSource oDs, string sColumn, DateTime oDates, ref DataSet oDsTaskUpdate_Nucleus)
        {
            string[] sSQLString = null;
            string[] sErrString = null;
            WBSFunctions oFunctions = new WBSFunctions(ref oTools);
            System.Collections.ArrayList arrSQL = new ArrayList();
            string sfieldval = string.Empty;
            string sUpdateField = string.Empty;
            int iReturn = -1;
            string sServerDate = string.Empty;
            string sPvtDate = string.Empty;
            object objDate = null;
            string sMessage = string.Empty;
            DataRow[] rows = null;
            bool bIsFinalized = true;
            CSecurity oTaskSecurity = null;
            int iTask = 0;
            int iStatus = 0;
            int iTaskRevno = 0;
            double dCompPercentage = 0.0;

            try
            {
                sUpdateField = sColumn;
                // sfieldval keeps the cell's current value, which reject paths write back into the
                // cached row.
                if (oDs != null && oDs.RowCount > 0 && oDs[0][sUpdateField] != null &&
                    oDs[0][sUpdateField].ToString() != "")
                    sfieldval = oDs[0][sUpdateField].ToString();

                if (oDs.RowCount == 0) return iReturn;
                int.TryParse(oDs[0]["TASK_ID"].ToString(), out iTask);
                int.TryParse(oDs[0]["STATUS"].ToString(), out iStatus);
                bIsFinalized = false;
                // For any status other than 4, missing Modify access on the task returns -1 before
                // anything is changed.
                if (iStatus != 4)
                {
                    oTaskSecurity = new CSecurity(ref oTools);
                    bIsFinalized = oTaskSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Task
                    , iTask, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sMessage);
                    if (!bIsFinalized) { return iReturn; }
                }
                int.TryParse(oDs[0]["TASK_REVNO"].ToString(), out iTaskRevno);
                if (oDs[0]["COMPLETION_PERCENTAGE"] != null && oDs[0]["COMPLETION_PERCENTAGE"].ToString() != "")
                    double.TryParse(oDs[0]["COMPLETION_PERCENTAGE"].ToString(), out dCompPercentage);
                string sPrvDate = string.Empty;
                string sNxtDate = string.Empty;
                objDate = null;
                sMessage = string.Empty;
                string sCreateddate = string.Empty;
                string sDescription = string.Empty;
                string sIndex = string.Empty;
                int iPks = 0;
                sDescription = oDs[0]["RULE_DESCRIPTION"].ToString();
                sIndex = oDs[0]["SL_NO"].ToString();
                int.TryParse(oDs[0]["RULE_ID"].ToString(), out iPks);
                objDate = oDates;
                // As in the single-cell edit, this filter includes SL_NO, so rows[0] is the
                // cached row behind the target cell.
                rows = oDsRuleDtails.Tables[0].Select("TASK_ID=" + iTask + " and RULE_DESCRIPTION='"
                    + sDescription.Replace("'", "''") + "' and SL_NO=" + sIndex + " and RULE_ID=" + iPks);
                if (objDate != null && objDate.ToString().Length > 0)
                {
                    rows[0][sUpdateField] = objDate.ToString();
                    // No quotes are added here, and this same "yyyy/MMM/dd hh:mm tt" text is what
                    // gets written into INPUT_RULE_UPDATE below.
                    sCreateddate = Convert.ToDateTime(objDate.ToString()).ToString("yyyy/MMM/dd hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                    if (sUpdateField != "ACT_FINISH_DATE")
                    {
                        // Reject path. The cached cell gets its earlier value back, or DBNull when
                        // it had none, and the changes are accepted. The grid refresh happens in
                        // SetCellValue's finally.
                        if (ValidateDate(sUpdateField, rows[0], sCreateddate) != 1)
                        {
                            rows[0][sUpdateField] = DBNull.Value;
                            if (sfieldval.Length > 0)
                            {
                                rows[0][sUpdateField] = sfieldval;
                            }
                            oDsRuleDtails.Tables[0].AcceptChanges();
                            bValid = false;
                            return iReturn;
                        }
                        else
                        {
                            bValid = true;
                        }
                    }
                    else
                    {
                        // Here GetDate must return 1 or the paste of this cell fails. An actual
                        // finish later than the server time is refused with a fixed English
                        // message. There is no order start check in this path.
                        if (oFunctions.GetDate(ref sServerDate, ref sMessage) != 1) throw new Exception(sMessage);
                        sPvtDate = Convert.ToDateTime(objDate.ToString()).ToString("yyyy/MMM/dd hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        if (Convert.ToDateTime(sPvtDate, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) > Convert.ToDateTime(sServerDate))
                        {
                            MessageBox.Show("Actual completion cannot be greater than the current date.\r\n Please change the actual completion dates of the rules.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            rows[0][sUpdateField] = DBNull.Value;
                            if (sfieldval.Length > 0)
                            {
                                rows[0][sUpdateField] = sfieldval;
                            } oDsRuleDtails.Tables[0].AcceptChanges();
                            bValid = false;
                            return iReturn;
                        }
                    }

                }
                else
                {
                    sCreateddate = string.Empty;
                }

                if (rows != null && rows.Length > 0)
                {
                    DataRow oNewRow = null;
                    // Checking if the given task exist or not. IF not add
                    if (oDsTaskUpdate_Nucleus.Tables["INPUT_MAIN"].Select("PROCESS_ID = " + iTask).Length == 0)
                    {
                        oNewRow = oDsTaskUpdate_Nucleus.Tables["INPUT_MAIN"].NewRow();
                        oNewRow["PROCESS_ID"] = iTask;
                        oNewRow["TASK_ID"] = iTask;
                        oDsTaskUpdate_Nucleus.Tables["INPUT_MAIN"].Rows.Add(oNewRow);
                    }
                    // Checkin if the given rule exisit or not. If not add
                    DataRow[] drRule = oDsTaskUpdate_Nucleus.Tables["INPUT_RULE_UPDATE"].Select("PROCESS_ID = " + iTask + " AND RULE_ID = " + iPks);
                    if (drRule.Length == 0)
                    {
                        oNewRow = oDsTaskUpdate_Nucleus.Tables["INPUT_RULE_UPDATE"].NewRow();
                        oNewRow["PROCESS_ID"] = iTask;
                        oNewRow["RULE_ID"] = iPks;
                        oNewRow["RULE_DESCRIPTION"] = sDescription;
                        oNewRow[sUpdateField] = sCreateddate;
                        oDsTaskUpdate_Nucleus.Tables["INPUT_RULE_UPDATE"].Rows.Add(oNewRow);
                    }
                    else
                    {
                        drRule[0]["RULE_DESCRIPTION"] = sDescription;
                        drRule[0][sUpdateField] = sCreateddate;
                    }

                    // Same time updating the task percentage of the given rule only for acutal  date
                    // For Plan , forcast date completion percentage will not change
                    if (sUpdateField == "ACT_FINISH_DATE")
                    {
                        // A percentage row is added only for a non-empty actual date and a
                        // COMPLETION_PERCENTAGE above 0. Each call adds a new row, even for a task
                        // that already has one.
                        if (objDate != null && objDate.ToString().Length > 0 && dCompPercentage > 0
                            )
                        {
                            oNewRow = null;
                            oNewRow = oDsTaskUpdate_Nucleus.Tables["INPUT_TASK_DETAILS"].NewRow();
                            oNewRow["PROCESS_ID"] = iTask;
                            oNewRow["PERCENT_COMPLETED"] = dCompPercentage;
                            oDsTaskUpdate_Nucleus.Tables["INPUT_TASK_DETAILS"].Rows.Add(oNewRow);
                        }
                    }
                }
                iReturn = 1;
            }
            catch (Exception objException)
            {
                // Any exception gives -1, so SetCellValue leaves the drill-down value unchanged.
                iReturn = -1;
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "pgcWbsPivot_EditValueChanged", this.Name, "WorkOrder");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sSQLString = null;
                sErrString = null;
                oFunctions = null;
                arrSQL = null;
                sfieldval = null;
                sUpdateField = null;
                sServerDate = null;
                sPvtDate = null;
                objDate = null;
                sMessage = null;
                rows = null;
                bIsFinalized = false;
                oTaskSecurity = null;
            }
            return iReturn;
        }

        /// <summary>
        /// Exports the grid to an .xls file chosen by the user and opens it. Cancelling the dialog
        /// shows M_2320. An existing file that CanWrite refuses raises M_16794, and a file missing
        /// after export raises M_17163.
        /// </summary>
        private void tsmExport_Click(object sender, EventArgs e)
        {
            Utilities.DocumentTools oDocTools = null;
            SaveFileDialog oFileDialog = new SaveFileDialog();
            string sFilePath = string.Empty;
            string sMessage = string.Empty;
            try
            {
                oFileDialog.RestoreDirectory = true;
                oFileDialog.Filter = "Excel files (*.xls)|*.xls";
                oFileDialog.FileName = "WBSRulePivot.xls";
                if (oFileDialog.ShowDialog() == DialogResult.Cancel)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2320"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                sFilePath = oFileDialog.FileName.ToString().Trim();
                // EndsWith is case-sensitive, so "report.XLS" becomes "report.XLS.xls".
                if (!sFilePath.EndsWith(".xls")) sFilePath = sFilePath + ".xls";
                if (System.IO.File.Exists(sFilePath))
                {
                    if (!oTools.CanWrite(sFilePath, ref sMessage))
                        throw new Exception(MsgManager.GetMessage("M_16794"));
                }

                pgcWbsPivot.ExportToXls(sFilePath);

                if (System.IO.File.Exists(sFilePath))
                {
                    oDocTools = new Utilities.DocumentTools(ref oTools);
                    oDocTools.OpenFile(sFilePath, ref sMessage);
                    if (sMessage.Trim().Length > 0) throw new Exception(sMessage);
                }
                else
                    throw new Exception(MsgManager.GetMessage("M_17163"));
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "tsmExport_Click", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                sFilePath = null;
                oFileDialog = null;
                sMessage = null;
                oDocTools = null;
            }
        }

        /// <summary>
        /// Switches back to the default layout snapshot and makes it the user's default for this
        /// WBS. The snapshot file must exist, or M_17164 is raised. The Tag that the designer gives
        /// tsmNormalView becomes iCurrentView, and iViewstyle becomes -1. The layout is restored
        /// before UpdateView runs, so it stays applied even when recording the default fails.
        /// </summary>
        private void tsmNormalView_Click(object sender, EventArgs e)
        {
            string sFilepath = string.Empty;
            string[] sSQLString = new string[2];
            string[] sErrString = new string[2];
            string sMessage = string.Empty;
            int Result = -1;
            int iRow = -1;
            try
            {
                ClearBulletImageFromView();
                tsmNormalView.Image = imgBullet;
                sFilepath = oTools.LocalUserAppDataPath + "\\Cache\\WBSpiovtviewDefault.xml";
                if (System.IO.File.Exists(sFilepath)) pgcWbsPivot.RestoreLayoutFromXml(sFilepath);
                else throw new Exception(MsgManager.GetMessage("M_17164"));
                if (tsmNormalView.Tag != null && tsmNormalView.Tag.ToString().Trim() != string.Empty)
                {
                    iCurrentView = Convert.ToInt32(tsmNormalView.Tag.ToString());
                    Result = -1;
                    iViewstyle = Result;
                }

                int iUpdated = -1;
                string sMessage2 = string.Empty;
                DataSet oDsUpdated = new DataSet();
                DataRow oRow = null;
                DataSet oDsInput = new DataSet();
                Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus oResult = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                if (oUtilities.GetSchemaUpdateView(ref oDsInput, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                {
                    throw new Exception(sMessage);
                }
                oRow = oDsInput.Tables["INPUT_MAIN"].NewRow();
                oRow["PROCESS_ID"] = 1;
                oRow["VIEW_ID"] = iCurrentView;
                oRow["USAGE"] = (int)Shared.NucleusEnumerators.Nucleus_Usage.DefaultView;
                oDsInput.Tables["INPUT_MAIN"].Rows.Add(oRow);
                oRow = oDsInput.Tables["INPUT_VIEW_USER_DEFAULTS_ADD"].NewRow();
                oRow["PROCESS_ID"] = 1;
                oRow["LOGIN_NAME"] = oTools.LoginName;
                oRow["OBJECT_ID"] = iWBSID;
                oDsInput.Tables["INPUT_VIEW_USER_DEFAULTS_ADD"].Rows.Add(oRow);
                oDsInput.AcceptChanges();
                oResult = oUtilities.UpdateView(ref oDsInput, ref sMessage);
                if (oResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    throw new Exception(sMessage);
                }
                if (!(oDsInput != null && oDsInput.Tables.Count >= 1) || oDsInput.Tables[0].Rows.Count < 1)
                {
                    throw new Exception(MsgManager.GetMessage("M_17145"));
                }
                if (oResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed && oDsInput != null &&
                    oDsInput.Tables.Count > 1 && oDsInput.Tables[1].Rows.Count > 1)
                {
                    oDsUpdated = new DataSet();
                    oDsUpdated.Merge(oDsInput.Tables[1]);

                    sMessage = MsgManager.GetMessage("M_17146");
                    iUpdated = oUtilities.CreateErrorTable(ref oDsUpdated, ref sMessage2);
                    if (iUpdated == -1 && sMessage2.Length > 0)
                    {
                        MessageBox.Show(sMessage2, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    if (oDsUpdated != null && oDsUpdated.Tables.Count > 0 &&
                        oDsUpdated.Tables[0].Rows.Count > 0)
                    {
                        oUtilities.ShowHelpWindow(oDsUpdated, sMessage, 0, ref iRow);
                    }
                    return;
                }

                if (oResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.CacheWarning && oDsInput != null && oDsInput.Tables.Count > 0)
                {
                    oDsUpdated = new DataSet();
                    oDsUpdated.Merge(oDsInput.Tables[1]);

                    sMessage = MsgManager.GetMessage("M_17146");
                    iUpdated = oUtilities.CreateErrorTable(ref oDsUpdated, ref sMessage2);
                    if (iUpdated == -1 && sMessage2.Length > 0)
                    {
                        MessageBox.Show(sMessage2, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    if (oDsUpdated != null && oDsUpdated.Tables.Count > 0 &&
                        oDsUpdated.Tables[0].Rows.Count > 0)
                    {
                        oUtilities.ShowHelpWindow(oDsUpdated, sMessage,0, ref iRow);
                    }
                    return;
                }

                if (oResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed && sMessage.Length > 0)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (oResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful) Result = 1;
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "tsmNormalView_Click", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sFilepath = string.Empty;
                sSQLString = new string[2];
                sErrString = new string[2];
                sMessage = string.Empty;
            }
        }
        /// <summary>
        /// Saves the current grid layout to the cache file and opens frmCreateView with it. When
        /// the dialog reports that the view was saved, GetView rebuilds the menu and applies the
        /// stored default view again.
        /// </summary>
        private void tsmNewView_Click(object sender, EventArgs e)
        {
            string sFilepath = string.Empty;
            frmCreateView oNewWindow = null;
            try
            {
                sFilepath = oTools.LocalUserAppDataPath + "\\Cache\\WBSpiovtview.xml";
                pgcWbsPivot.SaveLayoutToXml(sFilepath);
                oNewWindow = new frmCreateView(ref oTools, sFilepath, (int)Schema_Changes.WBS_Report);
                oNewWindow.ShowDialog();
                if (oNewWindow.bViewSavetSucceeded)
                    GetView();
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "tsmNewView_Click", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sFilepath = null;
                oNewWindow = null;
            }
        }

        /// <summary>
        /// Saves the current layout and opens frmSaveView for this WBS. GetView always runs
        /// afterwards, whatever the dialog did.
        /// </summary>
        private void tsmReplceView_Click(object sender, EventArgs e)
        {
            string sFilepath = string.Empty;
            frmSaveView oNewWindow = null;
            try
            {
                sFilepath = oTools.LocalUserAppDataPath + "\\Cache\\WBSpiovtview.xml";
                pgcWbsPivot.SaveLayoutToXml(sFilepath);
                oNewWindow = new frmSaveView(ref oTools, sFilepath, (int)Schema_Changes.WBS_Report);
                oNewWindow.ObjectId = iWBSID;
                oNewWindow.ShowDialog();
                GetView();
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "tsmReplceView_Click", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sFilepath = null;
                oNewWindow = null;
            }
        }

        /// <summary>
        /// Lets an admin choose other WBS records and records iCurrentView as the user's default
        /// view for each of them in one UpdateView call. The item is shown only to admins, as
        /// decided in Load.
        /// </summary>
        private void tsmApplyToOtherWbs_Click(object sender, EventArgs e)
        {
            DataSet oDsWBS = new DataSet();
            bool bShowArchWbs = true;
            string sSqlQuery = string.Empty;
            string sMessage = string.Empty;
            DataRow[] drWBS = null;
            ArrayList arrSql = new ArrayList();
            int iResult = -1;
            string[] sSqlArr = null;
            string[] sErrString = null;
            Search.CommomSearch oSearch = null;
            int iRow = -1;
            try
            {
                oSearch = new Search.CommomSearch(ref oTools);
                // Get_WBS must return 1. No rows, or no row with ICHK = 1, ends the method
                // quietly.
                if (oSearch.Get_WBS(ref oDsWBS, bShowArchWbs, ref sSqlQuery, ref sMessage) != 1) throw new Exception(sMessage);
                if (!(oDsWBS != null && oDsWBS.Tables.Count > 0 && oDsWBS.Tables[0].Rows.Count > 0)) return;

                drWBS = oDsWBS.Tables[0].Select("ICHK =1");
                if (!(drWBS != null && drWBS.Length > 0)) return;
                int iUpdated = -1;
                string sMessage2 = string.Empty;
                DataSet oDsUpdated = new DataSet();
                DataRow oRow = null;
                DataSet oDsInput = new DataSet();
                Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus Result = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                if (oUtilities.GetSchemaUpdateView(ref oDsInput, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                {
                    throw new Exception(sMessage);
                }
                // Each chosen WBS gets a linked INPUT_MAIN and user-defaults pair numbered 1 to n.
                // Three chosen records give PROCESS_IDs 1, 2 and 3, all with the same VIEW_ID.
                for (int iNameCounter = 0; iNameCounter < drWBS.Length; iNameCounter++)
                {
                    oRow = oDsInput.Tables["INPUT_MAIN"].NewRow();
                    oRow["PROCESS_ID"] = iNameCounter + 1;
                    oRow["VIEW_ID"] = iCurrentView;
                    oRow["USAGE"] = (int)Shared.NucleusEnumerators.Nucleus_Usage.DefaultView;
                    oDsInput.Tables["INPUT_MAIN"].Rows.Add(oRow);
                    oRow = oDsInput.Tables["INPUT_VIEW_USER_DEFAULTS_ADD"].NewRow();
                    oRow["PROCESS_ID"] = iNameCounter + 1;
                    oRow["LOGIN_NAME"] = oTools.LoginName;
                    oRow["OBJECT_ID"] = drWBS[iNameCounter]["WBS_ID"];
                    oDsInput.Tables["INPUT_VIEW_USER_DEFAULTS_ADD"].Rows.Add(oRow);
                }
                oDsInput.AcceptChanges();
                Result = oUtilities.UpdateView(ref oDsInput, ref sMessage);
                if (Result == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    throw new Exception(sMessage);
                }
                if (!(oDsInput != null && oDsInput.Tables.Count >= 1) || oDsInput.Tables[0].Rows.Count < 1)
                {
                    throw new Exception(MsgManager.GetMessage("M_17145"));
                }
                if (Result == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed && oDsInput != null &&
                    oDsInput.Tables.Count > 1 && oDsInput.Tables[1].Rows.Count > 1)
                {
                    oDsUpdated = new DataSet();
                    oDsUpdated.Merge(oDsInput.Tables[1]);

                    sMessage = MsgManager.GetMessage("M_17146");
                    iUpdated = oUtilities.CreateErrorTable(ref oDsUpdated, ref sMessage2);
                    if (iUpdated == -1 && sMessage2.Length > 0)
                    {
                        MessageBox.Show(sMessage2, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    if (oDsUpdated != null && oDsUpdated.Tables.Count > 0 &&
                        oDsUpdated.Tables[0].Rows.Count > 0)
                    {
                        oUtilities.ShowHelpWindow(oDsUpdated, sMessage, 0, ref iRow);
                    }
                    return;
                }

                if (Result == Shared.NucleusEnumerators.ReturnCode_Nucleus.CacheWarning && oDsInput != null && oDsInput.Tables.Count > 0)
                {
                    oDsUpdated = new DataSet();
                    oDsUpdated.Merge(oDsInput.Tables[1]);

                    sMessage = MsgManager.GetMessage("M_17146");
                    iUpdated = oUtilities.CreateErrorTable(ref oDsUpdated, ref sMessage2);
                    if (iUpdated == -1 && sMessage2.Length > 0)
                    {
                        MessageBox.Show(sMessage2, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    if (oDsUpdated != null && oDsUpdated.Tables.Count > 0 &&
                        oDsUpdated.Tables[0].Rows.Count > 0)
                    {
                        oUtilities.ShowHelpWindow(oDsUpdated, sMessage,0, ref iRow);
                    }
                    return;
                }

                if (Result == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed && sMessage.Length > 0)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (Result == Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful) iResult = 1;
                if (arrSql.Count > 0)
                {
                    sSqlArr = new string[arrSql.Count];
                    sErrString = new String[arrSql.Count];
                    arrSql.CopyTo(sSqlArr);
                    if (oTools.ExecuteSQL(oTools.Native, sSqlArr, ref sErrString, ref sMessage) != 1) throw new Exception(sMessage);
                    MessageBox.Show(MsgManager.GetMessage("M_4446"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "tsmApplyToOtherWbs_Click", this.Name, "WBS");
                }
                catch { }
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oDsWBS = null;
                sMessage = null;
                sSqlQuery = null;
                drWBS = null;
                arrSql = null;
                sSqlArr = null;
                sErrString = null;
                oSearch = null;
            }

        }

        #region Context Menu Events
        /// <summary>
        /// The flag is cleared so that a paste after a menu copy keeps every clipboard line.
        /// </summary>
        private void cmnuCopy_Click(object sender, EventArgs e)
        {
            try
            {
                bCntrlCcopy = false;
                CopyCells();
            }
            catch (Exception objException)
            {
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "cmnuCopy_Click", this.Name, "WBS");
                }
                catch { }
            }
        }

        private void cmnuPaste_Click(object sender, EventArgs e)
        {
            try
            {
                PasteCells();
            }
            catch (Exception objException)
            {
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "cmnuPaste_Click", this.Name, "WBS");
                }
                catch { }
            }
        }
        #endregion Events
        #region Pivot control events
        /// <summary>
        /// Ctrl+C copies with the flag set, which makes PasteCells drop the final line. Ctrl+V
        /// pastes, and the plan and forecast date fields are left not editable afterwards until a
        /// cell click in edit mode turns editing on again.
        /// </summary>
        private void pgcWbsPivot_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.C)
                {
                    bCntrlCcopy = true;
                    CopyCells();
                }
                else if (e.Control && e.KeyCode == Keys.V)
                {
                    pivotGridField4.Options.AllowEdit = false;
                    pivotGridField6.Options.AllowEdit = false;
                    PasteCells();
                    pivotGridField4.Options.AllowEdit = false;
                    pivotGridField6.Options.AllowEdit = false;
                }
            }
            catch (Exception objException)
            {
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "pgcWbsPivot_KeyDown", this.Name, "WBS");
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Row cells of pivotGridField1 or pivotGridField3 get a light gray background when the
        /// first drill-down row has no DESCRIPTION_STR. Errors are only logged.
        /// </summary>
        private void pgcWbsPivot_CustomDrawCell(object sender, PivotCustomDrawCellEventArgs e)
        {
            try
            {
                if (e.RowField == pivotGridField3 || e.RowField == pivotGridField1)
                {
                    PivotDrillDownDataSource oDdsRules = e.CreateDrillDownDataSource();
                    string sPhase = (string)oDdsRules.GetValue(0, "DESCRIPTION_STR");
                    if (sPhase == null) e.Appearance.BackColor = Color.LightGray;
                }
            }
            catch(Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "pgcWbsPivot_CustomDrawCell", this.Name, "WBS");
                }
                catch { }
            }
        }
        #endregion

        /// <summary>
        /// Shows or hides the panel that holds the add-column controls.
        /// </summary>
        private void tsbtnAddCustmColumns_Click(object sender, EventArgs e)
        {
            if (splitContainer2.Panel1Collapsed)
                splitContainer2.Panel1Collapsed = false;
            else
                splitContainer2.Panel1Collapsed = true;
        }

        /// <summary>
        /// Adds an unbound field named by txtColumnName to the area picked in cmbPivotAreaType
        /// (index 0 Row, 1 Column, 2 Filter, 3 Data). It uses the type picked in cmbColumnType, and
        /// a Decimal field shows three decimals. A name, type and area are required. Any exception
        /// is swallowed and the inputs are then not reset.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            PivotGridField pgfUnboundField = null;
            System.Globalization.CultureInfo inv = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
            inv.NumberFormat.NumberDecimalDigits = 2;
            try
            {
                if (txtColumnName.Text.Length == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2442"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (cmbColumnType.Text.Length == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2441"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (cmbPivotAreaType.Text.Length == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2464"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (cmbPivotAreaType.SelectedIndex == 1)
                {
                    PivotGridFieldBase pivotFilterField = new PivotGridFieldBase(txtColumnName.Text.ToString(), PivotArea.ColumnArea);
                    if (!pgcWbsPivot.Fields.Contains(pivotFilterField))
                        pgfUnboundField = pgcWbsPivot.Fields.Add(txtColumnName.Text.ToString(), PivotArea.ColumnArea);
                }
                else if (cmbPivotAreaType.SelectedIndex == 3)
                {
                    PivotGridFieldBase pivotFilterField = new PivotGridFieldBase(txtColumnName.Text.ToString(), PivotArea.DataArea);
                    if (!pgcWbsPivot.Fields.Contains(pivotFilterField))
                        pgfUnboundField = pgcWbsPivot.Fields.Add(txtColumnName.Text.ToString(), PivotArea.DataArea);
                }
                else if (cmbPivotAreaType.SelectedIndex == 2)
                {
                    PivotGridFieldBase pivotFilterField = new PivotGridFieldBase(txtColumnName.Text.ToString(), PivotArea.FilterArea);
                    if (!pgcWbsPivot.Fields.Contains(pivotFilterField))
                        pgfUnboundField = pgcWbsPivot.Fields.Add(txtColumnName.Text.ToString(), PivotArea.FilterArea);
                }
                else if (cmbPivotAreaType.SelectedIndex == 0)
                {
                    PivotGridFieldBase pivotFilterField = new PivotGridFieldBase(txtColumnName.Text.ToString(), PivotArea.RowArea);
                    if (!pgcWbsPivot.Fields.Contains(pivotFilterField))
                        pgfUnboundField = pgcWbsPivot.Fields.Add(txtColumnName.Text.ToString(), PivotArea.RowArea);
                }

                if (cmbColumnType.SelectedIndex == 4)
                {
                    pgfUnboundField.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
                }
                if (cmbColumnType.SelectedIndex == 3)
                {
                    pgfUnboundField.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;
                }
                if (cmbColumnType.SelectedIndex == 2)
                {
                    pgfUnboundField.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
                    pgfUnboundField.ValueFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    pgfUnboundField.ValueFormat.FormatString = "n3";
                }
                if (cmbColumnType.SelectedIndex == 1)
                {
                    pgfUnboundField.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
                }
                if (cmbColumnType.SelectedIndex == 0)
                {
                    pgfUnboundField.UnboundType = DevExpress.Data.UnboundColumnType.String;
                }

                pgfUnboundField.Width = 175;
                pgfUnboundField.Options.ShowUnboundExpressionMenu = true;
                pgfUnboundField.Options.ShowValues = false;
                pgfUnboundField.Options.ShowTotals = false;
                pgfUnboundField.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;

                txtColumnName.Text = "";
                cmbColumnType.SelectedIndex = 0;
                cmbPivotAreaType.SelectedIndex = 0;
            }
            catch (Exception ex)
            {

            }
            finally
            {
            }
        }

        /// <summary>
        /// Opens the task details dialog for the task of the double-clicked cell's first underlying
        /// row. Every failure, such as a cell with no rows, is swallowed.
        /// </summary>
        private void pgcWbsPivot_CellDoubleClick(object sender, PivotCellEventArgs e)
        {
            try
            {
                PivotDrillDownDataSource oDd = e.CreateDrillDownDataSource();
                int iTaskID = 0;
                int.TryParse(oDd[0]["TASK_ID"].ToString(), out iTaskID);
                int[] oToArray = { iTaskID };
                frmTaskDetails frmTaskDetailsWindow = new frmTaskDetails(ref oTools, ref oToArray);
                frmTaskDetailsWindow.ITask_ID = iTaskID;
                frmTaskDetailsWindow.ShowDialog();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Reads the level definitions for OBJECT 1 and 0 with LEVEL_NUMBER of 0 or more, ordered
        /// so OBJECT 1 levels come first. It returns 1 on success and -1 when GetData fails, with
        /// sErr set to the exception message on an exception.
        /// </summary>
        public int TaskDocLevelsNames(ref DataSet oDsDocTaskLevels, ref string sErr)
        {
            string[] sSQLArray = new string[1];
            int iReslt = -1;
            try
            {
                sSQLArray[0] = "*,SELECT OBJECT,LEVEL_NUMBER,LEVEL_NAME,LEVEL_FIELD_NAME FROM LEVEL_MASTER WHERE OBJECT IN (1,0)AND LEVEL_NUMBER>-1 ORDER BY OBJECT DESC";

                iReslt = oTools.GetData(oTools.Native, sSQLArray, ref oDsDocTaskLevels, ref sErr);
                if (iReslt == -1) return -1;
                if (oDsDocTaskLevels == null || oDsDocTaskLevels.Tables.Count == 0 && oDsDocTaskLevels.Tables[0].Rows.Count == 0)
                {
                    return -1;
                }


                return 1;

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "CustomReport", "Reports");
                }
                catch { }
                sErr = ex.Message;
                return -1;
            }
            finally
            {

            }
        }

        private void tsbRestore_Click_1(object sender, EventArgs e)
        {

        }

        private void tsbClose_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the toolbar window buttons in line with the window state after each resize, using
        /// the same rule as Load.
        /// </summary>
        private void frmWBSPivotView_Resize(object sender, EventArgs e)
        {
            try
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    tsbClose.Visible = true;
                    tsbRestore.Visible = true;
                    tsbMinimise.Visible = true;

                }
                else
                {
                    tsbClose.Visible = false;
                    tsbRestore.Visible = false;
                    tsbMinimise.Visible = false;
                }
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Close raises FormClosing, which commits the open editor and stores the cache entry
        /// first.
        /// </summary>
        private void tsbClose_Click_1(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception objException)
            {
                try
                {
                    oTools.ErrorLog(objException.ToString(), objException.Message, "tsbClose_Click", this.Name, "Reports");
                }
                catch { }
            }

        }

        /// <summary>
        /// Returns the window to normal size and keeps it above other windows with TopMost.
        /// </summary>
        private void tsbRestore_Click(object sender, EventArgs e)
        {
            try
            {
                WindowState = FormWindowState.Normal;
                StartPosition = FormStartPosition.CenterScreen;
                this.Visible = true;
                TopMost = true;
                this.Refresh();
                this.BringToFront();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The form is minimised and then hidden. ShowInTaskbar is false, so it has no taskbar
        /// button while hidden.
        /// </summary>
        private void tsbMinimise_Click(object sender, EventArgs e)
        {
            try
            {
                WindowState = FormWindowState.Minimized;
                this.Hide();
            }
            catch
            {

            }
        }

        #region Designer
        /// <summary>
        /// The grid that every handler in this form reads from and writes to.
        /// </summary>
        private DevExpress.XtraPivotGrid.PivotGridControl pgcWbsPivot;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField1;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField2;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField3;
        /// <summary>
        /// Plan finish date field, edited through repositoryItemDateEdit2 and mapped to
        /// PLAN_FINISH_DATE in the edit handler.
        /// </summary>
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField4;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit2;
        /// <summary>
        /// Forecast finish date field, edited through repositoryItemDateEdit1 and mapped to
        /// FORECAST_FINISH_DATE.
        /// </summary>
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField6;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        /// <summary>
        /// Actual finish date field, edited through repositoryItemDateEdit3 and mapped to
        /// ACT_FINISH_DATE.
        /// </summary>
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField5;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit3;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField7;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField8;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField9;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField10;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField11;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField12;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField13;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField14;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField15;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField16;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField17;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField18;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField19;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField20;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField21;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField22;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField23;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField24;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField25;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField26;
        private DevExpress.XtraPivotGrid.PivotGridField pgfPercentage;
        private DevExpress.XtraPivotGrid.PivotGridField pgfTaskRevNo;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsmExport;
        private System.Windows.Forms.ToolStripDropDownButton tsmViewOptions;
        private System.Windows.Forms.ToolStripMenuItem tsmChangeView;
        private System.Windows.Forms.ToolStripMenuItem tsmNormalView;
        private System.Windows.Forms.ToolStripMenuItem tsmSaveView;
        private System.Windows.Forms.ToolStripMenuItem tsmNewView;
        private System.Windows.Forms.ToolStripMenuItem tsmReplceView;
        private System.Windows.Forms.ToolStripMenuItem tsmApplyToOtherWbs;
        private System.Windows.Forms.ContextMenuStrip cmnuPivot;
        private System.Windows.Forms.ToolStripMenuItem cmnuCopy;
        private System.Windows.Forms.ToolStripMenuItem cmnuPaste;
        private DevExpress.XtraPivotGrid.PivotGridField pgfTaskSlno;
        private DevExpress.XtraPivotGrid.PivotGridField pgfPlannedPercentage;
        private DevExpress.XtraPivotGrid.PivotGridField pgfForecastPercentage;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField27;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField28;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField30;
        private System.Windows.Forms.ToolStripButton tsbtnAddCustmColumns;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbPivotAreaType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ComboBox cmbColumnType;
        private System.Windows.Forms.TextBox txtColumnName;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField31;
        private DevExpress.XtraPivotGrid.PivotGridField pivotGridField32;
        private System.Windows.Forms.ToolStripButton tsbClose;
        private System.Windows.Forms.ToolStripButton tsbRestore;
        private System.Windows.Forms.ToolStripButton tsbMinimise;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container, which owns the context menu, then the form
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Among its settings, it gives tsmNormalView the Tag that
        /// tsmNormalView_Click turns into iCurrentView, starts with the add-column panel collapsed,
        /// and wires the grid, menu and form events handled above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWBSPivotView));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsmExport = new System.Windows.Forms.ToolStripButton();
            this.tsmViewOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmChangeView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNormalView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSaveView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNewView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReplceView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmApplyToOtherWbs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnAddCustmColumns = new System.Windows.Forms.ToolStripButton();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.tsbRestore = new System.Windows.Forms.ToolStripButton();
            this.tsbMinimise = new System.Windows.Forms.ToolStripButton();
            this.pgcWbsPivot = new DevExpress.XtraPivotGrid.PivotGridControl();
            this.cmnuPivot = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.pivotGridField1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField2 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField3 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField4 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.repositoryItemDateEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.pivotGridField6 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.pivotGridField5 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.repositoryItemDateEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.pivotGridField7 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField8 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField9 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField10 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField11 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField12 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField13 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField14 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField15 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField16 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField17 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField18 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField19 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField20 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField21 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField22 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField23 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField24 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField25 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField26 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pgfPercentage = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pgfTaskRevNo = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pgfTaskSlno = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pgfPlannedPercentage = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pgfForecastPercentage = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField27 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField28 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField30 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField31 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField32 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbPivotAreaType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.cmbColumnType = new System.Windows.Forms.ComboBox();
            this.txtColumnName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgcWbsPivot)).BeginInit();
            this.cmnuPivot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmExport,
            this.tsmViewOptions,
            this.tsbtnAddCustmColumns,
            this.tsbClose,
            this.tsbRestore,
            this.tsbMinimise});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsmExport
            // 
            resources.ApplyResources(this.tsmExport, "tsmExport");
            this.tsmExport.Name = "tsmExport";
            this.tsmExport.Click += new System.EventHandler(this.tsmExport_Click);
            // 
            // tsmViewOptions
            // 
            this.tsmViewOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmChangeView,
            this.tsmSaveView,
            this.tsmApplyToOtherWbs});
            resources.ApplyResources(this.tsmViewOptions, "tsmViewOptions");
            this.tsmViewOptions.Name = "tsmViewOptions";
            // 
            // tsmChangeView
            // 
            this.tsmChangeView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmNormalView});
            resources.ApplyResources(this.tsmChangeView, "tsmChangeView");
            this.tsmChangeView.Name = "tsmChangeView";
            // 
            // tsmNormalView
            // 
            resources.ApplyResources(this.tsmNormalView, "tsmNormalView");
            this.tsmNormalView.Name = "tsmNormalView";
            this.tsmNormalView.Tag = "6";
            this.tsmNormalView.Click += new System.EventHandler(this.tsmNormalView_Click);
            // 
            // tsmSaveView
            // 
            this.tsmSaveView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmNewView,
            this.tsmReplceView});
            resources.ApplyResources(this.tsmSaveView, "tsmSaveView");
            this.tsmSaveView.Name = "tsmSaveView";
            // 
            // tsmNewView
            // 
            resources.ApplyResources(this.tsmNewView, "tsmNewView");
            this.tsmNewView.Name = "tsmNewView";
            this.tsmNewView.Click += new System.EventHandler(this.tsmNewView_Click);
            // 
            // tsmReplceView
            // 
            resources.ApplyResources(this.tsmReplceView, "tsmReplceView");
            this.tsmReplceView.Name = "tsmReplceView";
            this.tsmReplceView.Click += new System.EventHandler(this.tsmReplceView_Click);
            // 
            // tsmApplyToOtherWbs
            // 
            resources.ApplyResources(this.tsmApplyToOtherWbs, "tsmApplyToOtherWbs");
            this.tsmApplyToOtherWbs.Name = "tsmApplyToOtherWbs";
            this.tsmApplyToOtherWbs.Click += new System.EventHandler(this.tsmApplyToOtherWbs_Click);
            // 
            // tsbtnAddCustmColumns
            // 
            resources.ApplyResources(this.tsbtnAddCustmColumns, "tsbtnAddCustmColumns");
            this.tsbtnAddCustmColumns.Name = "tsbtnAddCustmColumns";
            this.tsbtnAddCustmColumns.Click += new System.EventHandler(this.tsbtnAddCustmColumns_Click);
            // 
            // tsbClose
            // 
            this.tsbClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click_1);
            // 
            // tsbRestore
            // 
            this.tsbRestore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbRestore, "tsbRestore");
            this.tsbRestore.Name = "tsbRestore";
            this.tsbRestore.Click += new System.EventHandler(this.tsbRestore_Click);
            // 
            // tsbMinimise
            // 
            this.tsbMinimise.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbMinimise.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbMinimise, "tsbMinimise");
            this.tsbMinimise.Name = "tsbMinimise";
            this.tsbMinimise.Click += new System.EventHandler(this.tsbMinimise_Click);
            // 
            // pgcWbsPivot
            // 
            this.pgcWbsPivot.ContextMenuStrip = this.cmnuPivot;
            resources.ApplyResources(this.pgcWbsPivot, "pgcWbsPivot");
            this.pgcWbsPivot.Fields.AddRange(new DevExpress.XtraPivotGrid.PivotGridField[] {
            this.pivotGridField1,
            this.pivotGridField2,
            this.pivotGridField3,
            this.pivotGridField4,
            this.pivotGridField6,
            this.pivotGridField5,
            this.pivotGridField7,
            this.pivotGridField8,
            this.pivotGridField9,
            this.pivotGridField10,
            this.pivotGridField11,
            this.pivotGridField12,
            this.pivotGridField13,
            this.pivotGridField14,
            this.pivotGridField15,
            this.pivotGridField16,
            this.pivotGridField17,
            this.pivotGridField18,
            this.pivotGridField19,
            this.pivotGridField20,
            this.pivotGridField21,
            this.pivotGridField22,
            this.pivotGridField23,
            this.pivotGridField24,
            this.pivotGridField25,
            this.pivotGridField26,
            this.pgfPercentage,
            this.pgfTaskRevNo,
            this.pgfTaskSlno,
            this.pgfPlannedPercentage,
            this.pgfForecastPercentage,
            this.pivotGridField27,
            this.pivotGridField28,
            this.pivotGridField30,
            this.pivotGridField31,
            this.pivotGridField32});
            this.pgcWbsPivot.Name = "pgcWbsPivot";
            this.pgcWbsPivot.OptionsBehavior.HorizontalScrolling = DevExpress.XtraPivotGrid.PivotGridScrolling.Control;
            this.pgcWbsPivot.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1,
            this.repositoryItemDateEdit2,
            this.repositoryItemDateEdit3});
            this.pgcWbsPivot.CellDoubleClick += new DevExpress.XtraPivotGrid.PivotCellEventHandler(this.pgcWbsPivot_CellDoubleClick);
            this.pgcWbsPivot.CellClick += new DevExpress.XtraPivotGrid.PivotCellEventHandler(this.pgcWbsPivot_CellClick);
            this.pgcWbsPivot.CustomDrawCell += new DevExpress.XtraPivotGrid.PivotCustomDrawCellEventHandler(this.pgcWbsPivot_CustomDrawCell);
            this.pgcWbsPivot.EditValueChanged += new DevExpress.XtraPivotGrid.EditValueChangedEventHandler(this.pgcWbsPivot_EditValueChanged);
            this.pgcWbsPivot.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.pgcWbsPivot_ValidatingEditor);
            this.pgcWbsPivot.Click += new System.EventHandler(this.pgcWbsPivot_Click);
            this.pgcWbsPivot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pgcWbsPivot_KeyDown);
            this.pgcWbsPivot.Validating += new System.ComponentModel.CancelEventHandler(this.pgcWbsPivot_Validating);
            // 
            // cmnuPivot
            // 
            this.cmnuPivot.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmnuCopy,
            this.cmnuPaste});
            this.cmnuPivot.Name = "cmnuPivot";
            resources.ApplyResources(this.cmnuPivot, "cmnuPivot");
            // 
            // cmnuCopy
            // 
            this.cmnuCopy.Name = "cmnuCopy";
            resources.ApplyResources(this.cmnuCopy, "cmnuCopy");
            this.cmnuCopy.Click += new System.EventHandler(this.cmnuCopy_Click);
            // 
            // cmnuPaste
            // 
            this.cmnuPaste.Name = "cmnuPaste";
            resources.ApplyResources(this.cmnuPaste, "cmnuPaste");
            this.cmnuPaste.Click += new System.EventHandler(this.cmnuPaste_Click);
            // 
            // pivotGridField1
            // 
            this.pivotGridField1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField1.AreaIndex = 4;
            resources.ApplyResources(this.pivotGridField1, "pivotGridField1");
            this.pivotGridField1.Name = "pivotGridField1";
            this.pivotGridField1.Options.AllowEdit = false;
            this.pivotGridField1.Options.ShowCustomTotals = false;
            this.pivotGridField1.Options.ShowGrandTotal = false;
            this.pivotGridField1.Options.ShowTotals = false;
            this.pivotGridField1.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Custom;
            // 
            // pivotGridField2
            // 
            this.pivotGridField2.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            resources.ApplyResources(this.pivotGridField2, "pivotGridField2");
            this.pivotGridField2.Name = "pivotGridField2";
            this.pivotGridField2.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridField2.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridField2.Options.AllowEdit = false;
            this.pivotGridField2.Options.ShowCustomTotals = false;
            this.pivotGridField2.Options.ShowGrandTotal = false;
            this.pivotGridField2.Options.ShowInCustomizationForm = false;
            this.pivotGridField2.Options.ShowTotals = false;
            this.pivotGridField2.Visible = false;
            // 
            // pivotGridField3
            // 
            this.pivotGridField3.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.pivotGridField3.AreaIndex = 0;
            resources.ApplyResources(this.pivotGridField3, "pivotGridField3");
            this.pivotGridField3.Name = "pivotGridField3";
            this.pivotGridField3.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.pivotGridField3.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            this.pivotGridField3.Options.AllowEdit = false;
            this.pivotGridField3.Options.ShowCustomTotals = false;
            this.pivotGridField3.Options.ShowGrandTotal = false;
            this.pivotGridField3.Options.ShowTotals = false;
            this.pivotGridField3.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // pivotGridField4
            // 
            this.pivotGridField4.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.pivotGridField4.AreaIndex = 0;
            resources.ApplyResources(this.pivotGridField4, "pivotGridField4");
            this.pivotGridField4.CellFormat.FormatString = "dd-MMM-yyyy hh:mm";
            this.pivotGridField4.CellFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.pivotGridField4.FieldEdit = this.repositoryItemDateEdit2;
            this.pivotGridField4.Name = "pivotGridField4";
            this.pivotGridField4.Options.ShowCustomTotals = false;
            this.pivotGridField4.Options.ShowGrandTotal = false;
            this.pivotGridField4.Options.ShowTotals = false;
            this.pivotGridField4.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // repositoryItemDateEdit2
            // 
            resources.ApplyResources(this.repositoryItemDateEdit2, "repositoryItemDateEdit2");
            this.repositoryItemDateEdit2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemDateEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit2.Buttons"))))});
            this.repositoryItemDateEdit2.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm";
            this.repositoryItemDateEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit2.Name = "repositoryItemDateEdit2";
            this.repositoryItemDateEdit2.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // pivotGridField6
            // 
            this.pivotGridField6.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.pivotGridField6.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField6, "pivotGridField6");
            this.pivotGridField6.CellFormat.FormatString = "dd-MMM-yyyy hh:mm";
            this.pivotGridField6.CellFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.pivotGridField6.FieldEdit = this.repositoryItemDateEdit1;
            this.pivotGridField6.Name = "pivotGridField6";
            this.pivotGridField6.Options.ShowCustomTotals = false;
            this.pivotGridField6.Options.ShowGrandTotal = false;
            this.pivotGridField6.Options.ShowTotals = false;
            this.pivotGridField6.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // repositoryItemDateEdit1
            // 
            resources.ApplyResources(this.repositoryItemDateEdit1, "repositoryItemDateEdit1");
            this.repositoryItemDateEdit1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.Buttons"))))});
            this.repositoryItemDateEdit1.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm";
            this.repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            this.repositoryItemDateEdit1.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemDateEdit1_ButtonClick);
            this.repositoryItemDateEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemDateEdit1_EditValueChanged);
            // 
            // pivotGridField5
            // 
            this.pivotGridField5.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.pivotGridField5.AreaIndex = 2;
            resources.ApplyResources(this.pivotGridField5, "pivotGridField5");
            this.pivotGridField5.CellFormat.FormatString = "dd-MMM-yyyy hh:mm";
            this.pivotGridField5.CellFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.pivotGridField5.FieldEdit = this.repositoryItemDateEdit3;
            this.pivotGridField5.Name = "pivotGridField5";
            this.pivotGridField5.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.pivotGridField5.Options.ShowCustomTotals = false;
            this.pivotGridField5.Options.ShowGrandTotal = false;
            this.pivotGridField5.Options.ShowTotals = false;
            this.pivotGridField5.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // repositoryItemDateEdit3
            // 
            resources.ApplyResources(this.repositoryItemDateEdit3, "repositoryItemDateEdit3");
            this.repositoryItemDateEdit3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemDateEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit3.Buttons"))))});
            this.repositoryItemDateEdit3.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm";
            this.repositoryItemDateEdit3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit3.Name = "repositoryItemDateEdit3";
            this.repositoryItemDateEdit3.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // pivotGridField7
            // 
            this.pivotGridField7.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField7.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField7.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField7, "pivotGridField7");
            this.pivotGridField7.Name = "pivotGridField7";
            this.pivotGridField7.Options.AllowDrag = DevExpress.Utils.DefaultBoolean.True;
            this.pivotGridField7.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            this.pivotGridField7.Options.AllowEdit = false;
            this.pivotGridField7.Options.ShowCustomTotals = false;
            this.pivotGridField7.Options.ShowGrandTotal = false;
            this.pivotGridField7.Options.ShowTotals = false;
            this.pivotGridField7.Visible = false;
            // 
            // pivotGridField8
            // 
            this.pivotGridField8.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField8.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField8.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField8, "pivotGridField8");
            this.pivotGridField8.Name = "pivotGridField8";
            this.pivotGridField8.Options.AllowDragInCustomizationForm = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridField8.Options.AllowEdit = false;
            this.pivotGridField8.Options.ShowCustomTotals = false;
            this.pivotGridField8.Options.ShowGrandTotal = false;
            this.pivotGridField8.Options.ShowInCustomizationForm = false;
            this.pivotGridField8.Options.ShowTotals = false;
            this.pivotGridField8.Visible = false;
            // 
            // pivotGridField9
            // 
            this.pivotGridField9.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField9.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField9.AreaIndex = 2;
            resources.ApplyResources(this.pivotGridField9, "pivotGridField9");
            this.pivotGridField9.Name = "pivotGridField9";
            this.pivotGridField9.Options.ShowCustomTotals = false;
            this.pivotGridField9.Options.ShowGrandTotal = false;
            this.pivotGridField9.Options.ShowTotals = false;
            this.pivotGridField9.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // pivotGridField10
            // 
            this.pivotGridField10.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            resources.ApplyResources(this.pivotGridField10, "pivotGridField10");
            this.pivotGridField10.Name = "pivotGridField10";
            this.pivotGridField10.Options.ShowCustomTotals = false;
            this.pivotGridField10.Options.ShowGrandTotal = false;
            this.pivotGridField10.Options.ShowInCustomizationForm = false;
            this.pivotGridField10.Options.ShowTotals = false;
            this.pivotGridField10.Visible = false;
            // 
            // pivotGridField11
            // 
            this.pivotGridField11.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField11.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField11.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField11, "pivotGridField11");
            this.pivotGridField11.Name = "pivotGridField11";
            this.pivotGridField11.Options.AllowEdit = false;
            this.pivotGridField11.Options.ShowCustomTotals = false;
            this.pivotGridField11.Options.ShowGrandTotal = false;
            this.pivotGridField11.Options.ShowTotals = false;
            this.pivotGridField11.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            this.pivotGridField11.ToolTips.ValueFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.pivotGridField11.Visible = false;
            // 
            // pivotGridField12
            // 
            this.pivotGridField12.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField12.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField12.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField12, "pivotGridField12");
            this.pivotGridField12.Name = "pivotGridField12";
            this.pivotGridField12.Options.ShowCustomTotals = false;
            this.pivotGridField12.Options.ShowGrandTotal = false;
            this.pivotGridField12.Options.ShowTotals = false;
            this.pivotGridField12.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // pivotGridField13
            // 
            this.pivotGridField13.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField13.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField13.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField13, "pivotGridField13");
            this.pivotGridField13.Name = "pivotGridField13";
            this.pivotGridField13.Options.ShowCustomTotals = false;
            this.pivotGridField13.Options.ShowGrandTotal = false;
            this.pivotGridField13.Options.ShowTotals = false;
            this.pivotGridField13.Visible = false;
            // 
            // pivotGridField14
            // 
            this.pivotGridField14.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField14.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField14.AreaIndex = 0;
            resources.ApplyResources(this.pivotGridField14, "pivotGridField14");
            this.pivotGridField14.Name = "pivotGridField14";
            this.pivotGridField14.Options.ShowCustomTotals = false;
            this.pivotGridField14.Options.ShowGrandTotal = false;
            this.pivotGridField14.Options.ShowTotals = false;
            this.pivotGridField14.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            this.pivotGridField14.ToolTips.ValueFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            // 
            // pivotGridField15
            // 
            this.pivotGridField15.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField15.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField15.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField15, "pivotGridField15");
            this.pivotGridField15.Name = "pivotGridField15";
            this.pivotGridField15.Options.ShowCustomTotals = false;
            this.pivotGridField15.Options.ShowGrandTotal = false;
            this.pivotGridField15.Options.ShowTotals = false;
            this.pivotGridField15.Visible = false;
            // 
            // pivotGridField16
            // 
            this.pivotGridField16.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField16.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField16.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField16, "pivotGridField16");
            this.pivotGridField16.Name = "pivotGridField16";
            this.pivotGridField16.Options.ShowCustomTotals = false;
            this.pivotGridField16.Options.ShowGrandTotal = false;
            this.pivotGridField16.Options.ShowTotals = false;
            this.pivotGridField16.Visible = false;
            // 
            // pivotGridField17
            // 
            this.pivotGridField17.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField17.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField17.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField17, "pivotGridField17");
            this.pivotGridField17.Name = "pivotGridField17";
            this.pivotGridField17.Options.ShowCustomTotals = false;
            this.pivotGridField17.Options.ShowGrandTotal = false;
            this.pivotGridField17.Options.ShowTotals = false;
            this.pivotGridField17.Visible = false;
            // 
            // pivotGridField18
            // 
            this.pivotGridField18.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField18.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField18.AreaIndex = 3;
            resources.ApplyResources(this.pivotGridField18, "pivotGridField18");
            this.pivotGridField18.Name = "pivotGridField18";
            this.pivotGridField18.Options.ShowCustomTotals = false;
            this.pivotGridField18.Options.ShowGrandTotal = false;
            this.pivotGridField18.Options.ShowTotals = false;
            this.pivotGridField18.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // pivotGridField19
            // 
            this.pivotGridField19.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField19.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField19.AreaIndex = 8;
            resources.ApplyResources(this.pivotGridField19, "pivotGridField19");
            this.pivotGridField19.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pivotGridField19.Name = "pivotGridField19";
            this.pivotGridField19.Options.ShowGrandTotal = false;
            this.pivotGridField19.Options.ShowTotals = false;
            this.pivotGridField19.RunningTotal = true;
            this.pivotGridField19.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            this.pivotGridField19.TotalsVisibility = DevExpress.XtraPivotGrid.PivotTotalsVisibility.CustomTotals;
            // 
            // pivotGridField20
            // 
            this.pivotGridField20.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField20.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField20.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField20, "pivotGridField20");
            this.pivotGridField20.Name = "pivotGridField20";
            this.pivotGridField20.Options.AllowEdit = false;
            this.pivotGridField20.Options.ShowCustomTotals = false;
            this.pivotGridField20.Options.ShowGrandTotal = false;
            this.pivotGridField20.Options.ShowTotals = false;
            this.pivotGridField20.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            this.pivotGridField20.ToolTips.ValueFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.pivotGridField20.Visible = false;
            // 
            // pivotGridField21
            // 
            this.pivotGridField21.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField21.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField21.AreaIndex = 6;
            resources.ApplyResources(this.pivotGridField21, "pivotGridField21");
            this.pivotGridField21.Name = "pivotGridField21";
            this.pivotGridField21.Options.ShowCustomTotals = false;
            this.pivotGridField21.Options.ShowGrandTotal = false;
            this.pivotGridField21.Options.ShowTotals = false;
            this.pivotGridField21.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            this.pivotGridField21.ToolTips.ValueFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.pivotGridField21.Visible = false;
            // 
            // pivotGridField22
            // 
            this.pivotGridField22.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField22.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField22.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField22, "pivotGridField22");
            this.pivotGridField22.Name = "pivotGridField22";
            this.pivotGridField22.Options.ShowCustomTotals = false;
            this.pivotGridField22.Options.ShowGrandTotal = false;
            this.pivotGridField22.Options.ShowTotals = false;
            this.pivotGridField22.Visible = false;
            // 
            // pivotGridField23
            // 
            this.pivotGridField23.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField23.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField23.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField23, "pivotGridField23");
            this.pivotGridField23.Name = "pivotGridField23";
            this.pivotGridField23.Options.ShowCustomTotals = false;
            this.pivotGridField23.Options.ShowGrandTotal = false;
            this.pivotGridField23.Options.ShowTotals = false;
            this.pivotGridField23.Visible = false;
            // 
            // pivotGridField24
            // 
            this.pivotGridField24.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField24.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField24.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField24, "pivotGridField24");
            this.pivotGridField24.Name = "pivotGridField24";
            this.pivotGridField24.Options.ShowCustomTotals = false;
            this.pivotGridField24.Options.ShowGrandTotal = false;
            this.pivotGridField24.Options.ShowTotals = false;
            this.pivotGridField24.Visible = false;
            // 
            // pivotGridField25
            // 
            this.pivotGridField25.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField25.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField25.AreaIndex = 1;
            resources.ApplyResources(this.pivotGridField25, "pivotGridField25");
            this.pivotGridField25.Name = "pivotGridField25";
            this.pivotGridField25.Options.ShowCustomTotals = false;
            this.pivotGridField25.Options.ShowGrandTotal = false;
            this.pivotGridField25.Options.ShowTotals = false;
            this.pivotGridField25.Visible = false;
            // 
            // pivotGridField26
            // 
            this.pivotGridField26.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField26.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField26.AreaIndex = 6;
            resources.ApplyResources(this.pivotGridField26, "pivotGridField26");
            this.pivotGridField26.Name = "pivotGridField26";
            this.pivotGridField26.Options.ShowCustomTotals = false;
            this.pivotGridField26.Options.ShowGrandTotal = false;
            this.pivotGridField26.Options.ShowTotals = false;
            this.pivotGridField26.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // pgfPercentage
            // 
            this.pgfPercentage.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.pgfPercentage.AreaIndex = 1;
            resources.ApplyResources(this.pgfPercentage, "pgfPercentage");
            this.pgfPercentage.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pgfPercentage.Name = "pgfPercentage";
            this.pgfPercentage.Options.ShowGrandTotal = false;
            this.pgfPercentage.Options.ShowTotals = false;
            this.pgfPercentage.TotalsVisibility = DevExpress.XtraPivotGrid.PivotTotalsVisibility.CustomTotals;
            // 
            // pgfTaskRevNo
            // 
            this.pgfTaskRevNo.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pgfTaskRevNo.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pgfTaskRevNo.AreaIndex = 5;
            resources.ApplyResources(this.pgfTaskRevNo, "pgfTaskRevNo");
            this.pgfTaskRevNo.Name = "pgfTaskRevNo";
            this.pgfTaskRevNo.Options.ShowCustomTotals = false;
            this.pgfTaskRevNo.Options.ShowGrandTotal = false;
            this.pgfTaskRevNo.Options.ShowTotals = false;
            this.pgfTaskRevNo.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // pgfTaskSlno
            // 
            this.pgfTaskSlno.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pgfTaskSlno.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            resources.ApplyResources(this.pgfTaskSlno, "pgfTaskSlno");
            this.pgfTaskSlno.Name = "pgfTaskSlno";
            this.pgfTaskSlno.Options.ShowCustomTotals = false;
            this.pgfTaskSlno.Options.ShowGrandTotal = false;
            this.pgfTaskSlno.Options.ShowTotals = false;
            this.pgfTaskSlno.Visible = false;
            // 
            // pgfPlannedPercentage
            // 
            this.pgfPlannedPercentage.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pgfPlannedPercentage.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            resources.ApplyResources(this.pgfPlannedPercentage, "pgfPlannedPercentage");
            this.pgfPlannedPercentage.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pgfPlannedPercentage.Name = "pgfPlannedPercentage";
            this.pgfPlannedPercentage.Visible = false;
            // 
            // pgfForecastPercentage
            // 
            this.pgfForecastPercentage.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pgfForecastPercentage.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            resources.ApplyResources(this.pgfForecastPercentage, "pgfForecastPercentage");
            this.pgfForecastPercentage.Name = "pgfForecastPercentage";
            this.pgfForecastPercentage.Visible = false;
            // 
            // pivotGridField27
            // 
            this.pivotGridField27.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField27.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField27.AreaIndex = 6;
            resources.ApplyResources(this.pivotGridField27, "pivotGridField27");
            this.pivotGridField27.Name = "pivotGridField27";
            this.pivotGridField27.Options.ShowCustomTotals = false;
            this.pivotGridField27.Options.ShowGrandTotal = false;
            this.pivotGridField27.Options.ShowTotals = false;
            this.pivotGridField27.Visible = false;
            // 
            // pivotGridField28
            // 
            this.pivotGridField28.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField28.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField28.AreaIndex = 6;
            resources.ApplyResources(this.pivotGridField28, "pivotGridField28");
            this.pivotGridField28.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pivotGridField28.Name = "pivotGridField28";
            this.pivotGridField28.Visible = false;
            // 
            // pivotGridField30
            // 
            this.pivotGridField30.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField30.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField30.AreaIndex = 6;
            resources.ApplyResources(this.pivotGridField30, "pivotGridField30");
            this.pivotGridField30.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pivotGridField30.Name = "pivotGridField30";
            this.pivotGridField30.Visible = false;
            // 
            // pivotGridField31
            // 
            this.pivotGridField31.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField31.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField31.AreaIndex = 7;
            resources.ApplyResources(this.pivotGridField31, "pivotGridField31");
            this.pivotGridField31.Name = "pivotGridField31";
            this.pivotGridField31.Options.ShowCustomTotals = false;
            this.pivotGridField31.Options.ShowGrandTotal = false;
            this.pivotGridField31.Options.ShowTotals = false;
            this.pivotGridField31.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // pivotGridField32
            // 
            this.pivotGridField32.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)(((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.ColumnArea) | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.pivotGridField32.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridField32.AreaIndex = 9;
            resources.ApplyResources(this.pivotGridField32, "pivotGridField32");
            this.pivotGridField32.Name = "pivotGridField32";
            this.pivotGridField32.Options.ShowCustomTotals = false;
            this.pivotGridField32.Options.ShowGrandTotal = false;
            this.pivotGridField32.Options.ShowTotals = false;
            this.pivotGridField32.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Min;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.toolStripContainer1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer2.Panel1Collapsed = true;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.pgcWbsPivot);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.cmbPivotAreaType);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.btnAdd);
            this.panel2.Controls.Add(this.cmbColumnType);
            this.panel2.Controls.Add(this.txtColumnName);
            this.panel2.Controls.Add(this.label1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbPivotAreaType
            // 
            this.cmbPivotAreaType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPivotAreaType.FormattingEnabled = true;
            this.cmbPivotAreaType.Items.AddRange(new object[] {
            resources.GetString("cmbPivotAreaType.Items"),
            resources.GetString("cmbPivotAreaType.Items1"),
            resources.GetString("cmbPivotAreaType.Items2"),
            resources.GetString("cmbPivotAreaType.Items3")});
            resources.ApplyResources(this.cmbPivotAreaType, "cmbPivotAreaType");
            this.cmbPivotAreaType.Name = "cmbPivotAreaType";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cmbColumnType
            // 
            this.cmbColumnType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumnType.FormattingEnabled = true;
            this.cmbColumnType.Items.AddRange(new object[] {
            resources.GetString("cmbColumnType.Items"),
            resources.GetString("cmbColumnType.Items1"),
            resources.GetString("cmbColumnType.Items2"),
            resources.GetString("cmbColumnType.Items3"),
            resources.GetString("cmbColumnType.Items4")});
            resources.ApplyResources(this.cmbColumnType, "cmbColumnType");
            this.cmbColumnType.Name = "cmbColumnType";
            // 
            // txtColumnName
            // 
            resources.ApplyResources(this.txtColumnName, "txtColumnName");
            this.txtColumnName.Name = "txtColumnName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // frmWBSPivotView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmWBSPivotView";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWBSPivotView_FormClosing);
            this.Load += new System.EventHandler(this.frmWBSPivotView_Load);
            this.Resize += new System.EventHandler(this.frmWBSPivotView_Resize);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgcWbsPivot)).EndInit();
            this.cmnuPivot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
