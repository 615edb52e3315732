using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>
    /// The product's common tool object: settings of the signed-in session, the data API (Tools.Data.cs) and the
    /// small services the windows call (messages, logs, paths, requests to the host program).
    /// Created by the start from the settings (appSettings ConnectionString, LoginName, ApplicationName).
    /// </summary>
    public partial class Tools
    {
        #region Enumerations and delegates
        /// <summary>Which database a data call goes to; only the application's own database is used.</summary>
        public enum DataBaseType { Native = 1 }

        /// <summary>Fields of SYS_CONFIG read through get_SysConfigData.</summary>
        public enum SysConfig_FieldName { LIST_OF_RECENT_WBS, Recentlist_Size }

        /// <summary>What RefreshWorkspace_Event asks the host to refresh.</summary>
        public enum RefreshWS { All = 0, Refresh, Task, TaskCount, TaskWorkspace, TASK_WS, RefreshWS_Locate, WORKBREAKDOWN }

        /// <summary>Attachment (association) types of a document, as DOC_INFO_ASSO.ASSOCIATION_TYPE numbers them (0 mark-up, 1 comment, 4 spectre, 6 related file, 10 squad-check comment).</summary>
        public enum DMAssociationTypes { Marker = 0, CommentsFile = 1, Specter = 4, Reference = 6, SquadCHECK_COMMENT = 10 }

        /// <summary>Object types of personal folders.</summary>
        public enum DMObjects { TASK = 1 }

        /// <summary>Raised by the document module when documents were checked out or in.</summary>
        public delegate void RefreshCheckOutStatus(DataTable oDtDocuments);

        /// <summary>A request to the host program (another module's window, help, status text).</summary>
        public delegate void HostRequestHandler(string sRequest, object[] oArgs);
        #endregion

        #region Variables
        private bool bSettingsLoaded;
        private string sUserName;
        private int iUseCommaNumericValuesUser, iIntegratePart, iIntegrateBOM, iIntegrateDashboard, iTaskSecurity, iServerID = 1;
        private bool bLoginSuccessStatus;
        private ArrayList oIconList;
        private object[,,] oIconArray;

        /// <summary>Genealogy tree shared by the windows (filled by the first that needs it).</summary>
        public static DataSet oDsGenealogy;

        /// <summary>Called with the documents whose check-out status changed (the task workspace listens).</summary>
        public RefreshCheckOutStatus oRefreshCheckOutStatus;

        /// <summary>Requests to the host program: "Msg", "ShowHelp", "RefreshWorkspace", "ReviseDocs", "FastTrakDocs",
        /// "FastTrakPartCR", "FastTrakBOMCR", "RaisePartCR", "RaiseBOMCR", "ShowCn".</summary>
        public event HostRequestHandler HostRequest;
        #endregion

        #region Constructor
        /// <summary>
        /// The settings as first read: under a test runner's application domain, Mono's web-service proxies (SoapHttpClientProtocol)
        /// switch the configuration system so that later reads of appSettings come back empty.
        /// </summary>
        private static readonly System.Collections.Specialized.NameValueCollection oSettings = new System.Collections.Specialized.NameValueCollection(ConfigurationManager.AppSettings);

        /// <summary>Reads the settings; the database is opened on first use.</summary>
        public Tools()
        {
            sConnectionString = oSettings["ConnectionString"];
            LoginName = oSettings["LoginName"] ?? Environment.UserName;
            ApplicationName = oSettings["ApplicationName"] ?? "WorkBreakdown";
            Locale = oSettings["Locale"] ?? "EN";
            WFZoomLevel = 100;
            PanelWidth = 200;
            WSViewPanelWidth = 250;
        }
        #endregion

        #region Session settings
        /// <summary>The application's name (captions, error log).</summary>
        public string ApplicationName { get; set; }

        /// <summary>The signed-in user (from the settings; sign-in is not rebuilt).</summary>
        public string LoginName { get; set; }

        /// <summary>Language of the session's texts (EN, ES, JA, RU ..).</summary>
        public string Locale { get; set; }

        /// <summary>The name of the application database (shown as a caption by some callers, passed as the database by the data calls).</summary>
        public string Native { get { return DataBaseType.Native.ToString(); } }

        /// <summary>
        /// The dialect the editors are set up for. PostgreSQL takes int ids and flags as SQL Server did, so this is
        /// SQLServer.
        /// </summary>
        public Enumerators.ControlData.DatabaseType DB_Type { get { return Enumerators.ControlData.DatabaseType.SQLServer; } }

        /// <summary>Date-time format of the windows' date columns and editors.</summary>
        public string sLocalDateTimeFormat { get { return "dd-MMM-yyyy HH:mm"; } }

        /// <summary>Date format of the windows' date columns and editors.</summary>
        public string sLocalDateFormat { get { return "dd-MMM-yyyy"; } }

        /// <summary>Folder of the program.</summary>
        public string ApplicationPath { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); } }

        /// <summary>The user's local data folder of the application (made if missing, with its Cache folder).</summary>
        public string LocalUserAppDataPath
        {
            get
            {
                string sPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationName);
                Directory.CreateDirectory(Path.Combine(sPath, "Cache"));
                return sPath;
            }
        }

        /// <summary>The user's name (USER_MSTR.USER_NAME).</summary>
        public string UserName { get { LoadSettings(); return sUserName ?? LoginName; } }

        /// <summary>True when the settings' login is an enabled user of USER_MSTR.</summary>
        public bool LoginSuccessStatus { get { LoadSettings(); return bLoginSuccessStatus; } }

        /// <summary>1 = show numbers with thousands separators (USER_MSTR.USE_COMMA_NUMERIC_VALUES).</summary>
        public int UseCommaNumericValuesUser { get { LoadSettings(); return iUseCommaNumericValuesUser; } }

        /// <summary>1 = the part module is in use (SYS_CONFIG.INTEGRATE_PART).</summary>
        public int IntegratePart { get { LoadSettings(); return iIntegratePart; } }

        /// <summary>1 = the BOM module is in use (SYS_CONFIG.INTEGRATE_BOM).</summary>
        public int IntegrateBOM { get { LoadSettings(); return iIntegrateBOM; } }

        /// <summary>1 = the dashboard is in use (SYS_CONFIG.INTEGRATE_DASHBOARD).</summary>
        public int IntegrateDashboard { get { LoadSettings(); return iIntegrateDashboard; } }

        /// <summary>1 = task-level security is on (SYS_CONFIG.TASK_SECURITY).</summary>
        public int TaskSecurity { get { LoadSettings(); return iTaskSecurity; } }

        /// <summary>Id of this server (SYS_CONFIG.SERVER_ID).</summary>
        public int ServerID { get { LoadSettings(); return iServerID; } }

        /// <summary>Reads the user's row of USER_MSTR and the SYS_CONFIG flags once.</summary>
        private void LoadSettings()
        {
            if (bSettingsLoaded) return;
            bSettingsLoaded = true;
            try
            {
                DataTable oDt = Query("SELECT USER_NAME, COALESCE(USERDISABLED, 0), COALESCE(USE_COMMA_NUMERIC_VALUES, 0) FROM USER_MSTR WHERE LOGIN_NAME = @p0", LoginName ?? string.Empty);
                if (oDt.Rows.Count > 0)
                {
                    sUserName = oDt.Rows[0][0] as string;
                    bLoginSuccessStatus = Convert.ToInt32(oDt.Rows[0][1]) == 0;
                    iUseCommaNumericValuesUser = Convert.ToInt32(oDt.Rows[0][2]);
                }
                oDt = Query("SELECT COALESCE(INTEGRATE_PART, 0), COALESCE(INTEGRATE_BOM, 0), COALESCE(INTEGRATE_DASHBOARD, 0), COALESCE(TASK_SECURITY, 0), COALESCE(SERVER_ID, 1) FROM SYS_CONFIG LIMIT 1");
                if (oDt.Rows.Count > 0)
                {
                    iIntegratePart = Convert.ToInt32(oDt.Rows[0][0]);
                    iIntegrateBOM = Convert.ToInt32(oDt.Rows[0][1]);
                    iIntegrateDashboard = Convert.ToInt32(oDt.Rows[0][2]);
                    iTaskSecurity = Convert.ToInt32(oDt.Rows[0][3]);
                    iServerID = Convert.ToInt32(oDt.Rows[0][4]);
                }
            }
            catch (Exception ex)
            {
                bSettingsLoaded = false;
                ErrorLog(ex.ToString(), ex.Message, "LoadSettings", "Tools", "Shared");
            }
        }
        #endregion

        #region State shared by the windows
        /// <summary>The object that shows other modules' objects (set by the host).</summary>
        public IShowObjects oIShowObj { get; set; }

        /// <summary>The open task workspace (it registers itself before an asynchronous refresh).</summary>
        public Form oTaskWKSpace { get; set; }

        /// <summary>The thread routing tasks in the background, if any.</summary>
        public Thread oBackgroundRouting { get; set; }

        /// <summary>Which workspace form is active (WBSFunctions.WSForms).</summary>
        public int WSActiveForm { get; set; }

        /// <summary>Count of the task workspace's asynchronous calls.</summary>
        public int iTaskAsyncCallCount { get; set; }

        /// <summary>Width below which the workspace's left panel switches to its reduced layout.</summary>
        public int PanelWidth { get; set; }

        /// <summary>Width of the workspace's view panel.</summary>
        public int WSViewPanelWidth { get; set; }

        /// <summary>Zoom level (percent) of the workflow viewer.</summary>
        public int WFZoomLevel { get; set; }

        /// <summary>Whether long operations show a progress bar.</summary>
        public bool ShowProgressBar { get; set; }

        /// <summary>Whether the host's explorer has been loaded.</summary>
        public bool bExplorerLoded { get; set; }

        /// <summary>Set by the document module when the user cancelled adding an attachment.</summary>
        public bool AddDocAssociationCancelled { get; set; }

        /// <summary>Set by the document module when the user cancelled replacing a file.</summary>
        public bool ReplaceCancelled { get; set; }
        #endregion

        #region Messages, texts and logs
        /// <summary>Shows a status message while work goes on; Msg() ends it.</summary>
        public void Msg(string sMessage = "")
        {
            Cursor.Current = string.IsNullOrEmpty(sMessage) ? Cursors.Default : Cursors.WaitCursor;
            Request("Msg", sMessage);
        }

        /// <summary>
        /// The text of message iMessageID of the product's catalogue. The catalogue is not here: the text the code
        /// gives is the text shown.
        /// </summary>
        public string GetMessage(string sMessage, int iMessageID, bool blnShowMsg = false)
        {
            return sMessage;
        }

        /// <summary>Translates a text of the code; the code's texts are the catalogue's own language.</summary>
        public string Translate(string sText)
        {
            return sText;
        }

        /// <summary>
        /// Puts a form's texts into the session's language. The catalogue is not here, so the forms keep the texts
        /// they were built with.
        /// </summary>
        public void Localize(Form oForm, Enumerators.FormID eFormID)
        {
            if (oForm != null && !string.IsNullOrEmpty(ApplicationName) && string.IsNullOrEmpty(oForm.Text)) oForm.Text = ApplicationName;
        }

        /// <summary>Appends an error to ErrorLog.txt in the user's data folder; never throws.</summary>
        public void ErrorLog(string sError, string sMessage, string sMethod = "", string sForm = "", string sModule = "")
        {
            try
            {
                string sLine = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}.{3}.{4}: {5}{6}{7}{6}",
                    DateTime.Now, LoginName, (sModule ?? string.Empty).Trim(), sForm, (sMethod ?? string.Empty).Trim(), sMessage, Environment.NewLine, sError);
                System.Diagnostics.Trace.WriteLine(sLine);
                File.AppendAllText(Path.Combine(LocalUserAppDataPath, "ErrorLog.txt"), sLine);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes an entry of an object's history (OBJECT_LOG): operation, object, id, revision, genealogy and text.
        /// 1 = success, -1 = failure.
        /// </summary>
        public int WriteLog(object eOperation, object eObject, int iObjectID, int iRevNo, int iGenoKey, string sMessage, ref string rsErr)
        {
            return WriteLog(eOperation, eObject, iObjectID, iRevNo, iGenoKey, sMessage, 0, ref rsErr);
        }

        /// <summary>WriteLog with the event-reporting flag of the operation.</summary>
        public int WriteLog(object eOperation, object eObject, int iObjectID, int iRevNo, int iGenoKey, string sMessage, int iEventReporting, ref string rsErr)
        {
            try
            {
                Query("INSERT INTO OBJECT_LOG (OPERATION, OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, GENO_KEY, LOG_MESSAGE, EVENT_REPORTING, LOGIN_NAME, LOGGED_ON) " +
                      "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, localtimestamp)",
                      Convert.ToString(eOperation), Convert.ToString(eObject), iObjectID, iRevNo, iGenoKey, sMessage ?? string.Empty, iEventReporting, LoginName ?? string.Empty);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>WriteLog in the order (operation, id, revision, text, genealogy, object).</summary>
        public int WriteLog(object eOperation, int iObjectID, int iRevNo, string sMessage, int iGenoKey, object eObject, ref string rsErr)
        {
            return WriteLog(eOperation, eObject, iObjectID, iRevNo, iGenoKey, sMessage, 0, ref rsErr);
        }

        /// <summary>
        /// Mail texts: with bToStore the editor's HTML-escaped tags (&amp;lt;&amp;lt;Field&amp;gt;&amp;gt;) become plain
        /// &lt;&lt;Field&gt;&gt; tags for storing; without, stored tags are escaped again for the HTML editor.
        /// </summary>
        public string ReplaceTags(string sText, bool bToStore, ref string rsMessage, int iObjectType = 0)
        {
            string s = sText ?? string.Empty;
            if (bToStore)
                return s.Replace("&lt;&lt;", "<<").Replace("&gt;&gt;", ">>").Replace("&lt&lt", "<<").Replace("&gt&gt", ">>");
            return System.Text.RegularExpressions.Regex.Replace(s, "<<([^<>]*)>>", "&lt;&lt;$1&gt;&gt;");
        }

        /// <summary>A text repeated iCount times.</summary>
        public string GetString(string sText, int iCount)
        {
            return iCount > 0 ? new StringBuilder().Insert(0, sText ?? string.Empty, iCount).ToString() : string.Empty;
        }
        #endregion

        #region Conversions
        /// <summary>A value as an int: whole or decimal numbers, 0 for anything else (empty, NULL, text).</summary>
        public int ConvertToInt(object oValue)
        {
            string s = Convert.ToString(oValue, CultureInfo.InvariantCulture);
            int i;
            decimal d;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            if (decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d) && d >= int.MinValue && d <= int.MaxValue) return (int)d;
            return 0;
        }

        /// <summary>True when the value reads as a number.</summary>
        public static bool IsNumeric(object oValue)
        {
            string s = Convert.ToString(oValue, CultureInfo.CurrentCulture);
            double d;
            return double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out d) || double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>A copy of an array with a new length (elements kept as far as they fit).</summary>
        public Array ResizeArray(Array oArray, int iNewSize)
        {
            Type oType = oArray != null ? oArray.GetType().GetElementType() : typeof(object);
            Array oNew = Array.CreateInstance(oType, Math.Max(0, iNewSize));
            if (oArray != null) Array.Copy(oArray, oNew, Math.Min(oArray.Length, oNew.Length));
            return oNew;
        }
        #endregion

        #region Files and icons
        /// <summary>True when the file can be written (folder exists, file not read-only nor open elsewhere).</summary>
        public bool CanWrite(string sFileName, ref string rsMessage)
        {
            try
            {
                string sDir = Path.GetDirectoryName(Path.GetFullPath(sFileName));
                if (!Directory.Exists(sDir)) { rsMessage = "The folder " + sDir + " does not exist."; return false; }
                if (File.Exists(sFileName))
                {
                    if ((File.GetAttributes(sFileName) & FileAttributes.ReadOnly) != 0) { rsMessage = "The file " + sFileName + " is read-only."; return false; }
                    using (new FileStream(sFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                }
                return true;
            }
            catch (Exception ex)
            {
                rsMessage = ex.Message;
                return false;
            }
        }

        /// <summary>The file types with icons (extensions), in the order of objIconArray.</summary>
        public ArrayList objAListIcon { get { BuildIcons(); return oIconList; } }

        /// <summary>object[1, n, 3]: [0, i, 0] description, [0, i, 1] extension, [0, i, 2] the Icon of file type i.</summary>
        public object objIconArray { get { BuildIcons(); return oIconArray; } }

        private void BuildIcons()
        {
            if (oIconList != null) return;
            string[] saTypes = { "PDF", "DOC", "DOCX", "XLS", "XLSX", "PPT", "PPTX", "TXT", "RTF", "DWG", "DXF", "TIF", "TIFF", "JPG", "JPEG", "PNG", "BMP", "GIF", "ZIP", "MSG", "XML", "HTM", "HTML", "CSV" };
            oIconList = new ArrayList(saTypes);
            oIconArray = new object[1, saTypes.Length, 3];
            for (int i = 0; i < saTypes.Length; i++)
            {
                oIconArray[0, i, 0] = saTypes[i] + " file";
                oIconArray[0, i, 1] = saTypes[i];
                oIconArray[0, i, 2] = SystemIcons.Application;
            }
        }
        #endregion

        #region Windows and requests to the host
        private void Request(string sRequest, params object[] oArgs)
        {
            HostRequestHandler oHandler = HostRequest;
            if (oHandler != null) oHandler(sRequest, oArgs);
        }

        /// <summary>Asks the host to show the help.</summary>
        public void ShowHelp_Event()
        {
            Request("ShowHelp");
        }

        /// <summary>Asks the host to refresh the task workspace / WBS views.</summary>
        public void RefreshWorkspace_Event(RefreshWS eRefresh, int iObjectID = 0, int iValue = 0, int iRevNo = 0, bool bLocate = false)
        {
            Request("RefreshWorkspace", eRefresh, iObjectID, iValue, iRevNo, bLocate);
        }

        /// <summary>Asks the document module to revise the documents.</summary>
        public void ReviseDocs(DataTable oDtDocuments)
        {
            Request("ReviseDocs", oDtDocuments);
        }

        /// <summary>Asks the document module to fast-track the documents with a command.</summary>
        public void FastTrakDocs(DataTable oDtDocuments, int iCommand)
        {
            Request("FastTrakDocs", oDtDocuments, iCommand);
        }

        /// <summary>Asks the part module to fast-track a change request of a part.</summary>
        public void FastTrakPartCR_Event(int iObjectID, int iCommand)
        {
            Request("FastTrakPartCR", iObjectID, iCommand);
        }

        /// <summary>Asks the BOM module to fast-track a change request of a BOM.</summary>
        public void FastTrakBOMCR_Event(int iObjectID, int iCommand)
        {
            Request("FastTrakBOMCR", iObjectID, iCommand);
        }

        /// <summary>Asks the part module to raise a change request of a part.</summary>
        public void RaisePartCR_Event(int iObjectID, int iCommand)
        {
            Request("RaisePartCR", iObjectID, iCommand);
        }

        /// <summary>Asks the BOM module to raise a change request of a BOM.</summary>
        public void RaiseBOMCR_Event(int iObjectID, int iCommand)
        {
            Request("RaiseBOMCR", iObjectID, iCommand);
        }

        /// <summary>Asks the document module to raise a change note (DCN) of a document from a task.</summary>
        public void Show_Cn(int iDocID, int iTaskID)
        {
            Request("ShowCn", iDocID, iTaskID);
        }

        /// <summary>Shows the project's details (its ORDER_MASTER row).</summary>
        public void Show_Project(int iOrderID, string sOrderNo)
        {
            try
            {
                DataTable oDt = Query("SELECT * FROM ORDER_MASTER WHERE ORDER_ID = @p0", iOrderID);
                DataTable oShow = new DataTable();
                oShow.Columns.Add("FIELD");
                oShow.Columns.Add("VALUE");
                if (oDt.Rows.Count > 0)
                    foreach (DataColumn oCol in oDt.Columns) oShow.Rows.Add(oCol.ColumnName.ToUpperInvariant(), Convert.ToString(oDt.Rows[0][oCol]));
                ShowTable(sOrderNo, oShow, false, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Lets the user pick BOMs (BOM_HDR) of the part with genealogy iPartGenoKey (all BOMs for 0 or less);
        /// roDs gets the picked rows. 1 = picked, 0 = cancelled, -1 = failure.
        /// </summary>
        public int ShowBOMSearch(int iObjectType, ref DataSet roDs, bool bMultiSelect, int iPartGenoKey, ref string rsErr, bool bNew)
        {
            try
            {
                DataTable oDt = iPartGenoKey > 0
                    ? Query("SELECT BH.*, PM.PART_NO FROM BOM_HDR BH INNER JOIN PART_MASTER PM ON PM.PART_ID = BH.PARENT_PART_ID WHERE PM.GENO_KEY = @p0 ORDER BY BH.BOM_ID", iPartGenoKey)
                    : Query("SELECT BH.*, PM.PART_NO FROM BOM_HDR BH LEFT JOIN PART_MASTER PM ON PM.PART_ID = BH.PARENT_PART_ID ORDER BY BH.BOM_ID");
                foreach (DataColumn oCol in oDt.Columns) oCol.ColumnName = oCol.ColumnName.ToUpperInvariant();
                DataTable oPicked = ShowTable("BOM", oDt, true, bMultiSelect);
                roDs = new DataSet();
                if (oPicked == null) return 0;
                roDs.Tables.Add(oPicked);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Shows a table in a small dialog; with bPick the user picks rows (one or, with bMulti, several) and the
        /// picked rows are returned (null when cancelled).
        /// </summary>
        private DataTable ShowTable(string sTitle, DataTable oDt, bool bPick, bool bMulti)
        {
            using (Form oForm = new Form { Text = ApplicationName + " - " + sTitle, Width = 640, Height = 420, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                DataGridView oGrid = new DataGridView { Dock = DockStyle.Fill, DataSource = oDt, ReadOnly = true, AllowUserToAddRows = false, MultiSelect = bMulti,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };
                FlowLayoutPanel oButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                Button oOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
                oButtons.Controls.Add(oOk);
                if (bPick) oButtons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
                oForm.Controls.Add(oGrid);
                oForm.Controls.Add(oButtons);
                oForm.AcceptButton = oOk;
                if (oForm.ShowDialog() != DialogResult.OK || !bPick) return null;
                DataTable oPicked = oDt.Clone();
                foreach (DataGridViewRow oRow in oGrid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index))
                    oPicked.ImportRow(((DataRowView)oRow.DataBoundItem).Row);
                return oPicked;
            }
        }

        /// <summary>
        /// Reads (iMode 0) or stores (iMode 1) the user's zoom level of the workflow viewer (USER_MSTR.WF_ZOOM_LEVEL,
        /// 100 when none is stored). 1 = success, -1 = failure.
        /// </summary>
        public int ReadWriteWFZoomLevel(int iMode, ref int riZoomLevel, ref string rsErr)
        {
            try
            {
                if (iMode == 1)
                    Query("UPDATE USER_MSTR SET WF_ZOOM_LEVEL = @p0 WHERE LOGIN_NAME = @p1", riZoomLevel, LoginName ?? string.Empty);
                else
                {
                    DataTable oDt = Query("SELECT WF_ZOOM_LEVEL FROM USER_MSTR WHERE LOGIN_NAME = @p0", LoginName ?? string.Empty);
                    riZoomLevel = oDt.Rows.Count > 0 && !(oDt.Rows[0][0] is DBNull) ? Convert.ToInt32(oDt.Rows[0][0]) : 100;
                }
                WFZoomLevel = riZoomLevel;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Lets go of the data a closing form's grids and trees still hold (their DataSource).</summary>
        public void DisposeDevExpressObjects(Control oParent)
        {
            if (oParent == null) return;
            foreach (Control oControl in oParent.Controls)
            {
                Type oType = oControl.GetType();
                if ((oType.Namespace ?? string.Empty).StartsWith("DevExpress", StringComparison.Ordinal))
                {
                    System.Reflection.PropertyInfo oProp = oType.GetProperty("DataSource");
                    if (oProp != null && oProp.CanWrite)
                        try { oProp.SetValue(oControl, null, null); } catch { }
                }
                DisposeDevExpressObjects(oControl);
            }
        }
        #endregion
    }
}
