/*
 * Loads a spreadsheet of document rows into a grid, checks each row against the workspace task
 * table and the database, adds the rows that pass as documents linked to their tasks, and then
 * moves those tasks on in their workflow. The select-file handler reads the first sheet over OLE
 * DB, renames its header captions to internal column names and adds three status columns. Validate
 * and Import each copy the grid's current view into a new DataSet and run ValidateDocumentData,
 * which writes ERRORS and DOC_VALID_SET on every row it checks. Import then calls
 * AddDocumentsToTask, which stores each file, creates the document, links it to its task, sets
 * DOC_ADDED_SER and ends by calling RouteCallRoutTask to route or bypass stages task by task. The
 * workspace table given to the constructor is the shared lookup for task existence, stages and
 * team data, and the grid is rebound after each step so its rows always show the latest per-row
 * results.
 */
#region Using directives

using Microsoft.Win32;
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Linq;
using System.Reflection;

using Shared;
using WMsg;
using DevExpress.XtraGrid.Columns;
using Nucleus_GateWay;
using Workflow;
using cWorkFlow = Workflow.cWorkFlow;
using AppLink;
using E = Shared.NucleusEnumerators;

#endregion

namespace WorkBreakdown
{
    /// <summary>
    /// Imports task documents from an Excel sheet.
    /// </summary>
    public class frmTaskAddDocument : System.Windows.Forms.Form
    {
        /// <summary>
        /// Connection and adapter used by the select-file handler to read the chosen sheet; on the
        /// normal path the handler opens the connection and closes it again.
        /// </summary>
        OleDbConnection oOledbExcelConnection = null;
        OleDbDataAdapter oOledbExelAdapter = null;

        /// <summary>
        /// Tools object supplied by the constructor and handed by reference to every helper this
        /// form creates; it provides status messages, GetData queries, the login name, the server
        /// date and ErrorLog.
        /// </summary>
        public Tools oTools;
        /// <summary>
        /// Workspace task table from the caller. Its first table is searched by TASK_ID for task
        /// existence, DOC_NO, STAGE_ID, WF_TEAM_ID, OBJECT_TYPE, OBJECT_ID, IS_DOCUMENTTASK and
        /// IS_COND, and RoutTask passes its matching row to the workflow.
        /// </summary>
        private System.Data.DataSet oDsWS;
        /// <summary>
        /// Excel writer, created again on each export click.
        /// </summary>
        ExcelInterface oAppLinkExcel;
        /// <summary>
        /// Starts at -1; the revision lookups set it to 1 when a revision number matches the
        /// document genealogy's series and to 2 when it matches the order's series.
        /// </summary>
        int iistakordocgeno = -1;
        /// <summary>
        /// Workflow object created again by RouteCallRoutTask on each call, only for its
        /// SelectDistinct helper.
        /// </summary>
        Workflow.cWorkFlow oCworkFlow = null;
        private DataSet OdsrevisionSeries=new DataSet();
        /// <summary>
        /// Workflow object shared by BypassTaskCall and RoutTask. BypassTaskCall assigns it before
        /// any path that reaches RoutTask, and RoutTask uses it without creating one, so RoutTask
        /// has to be called through BypassTaskCall.
        /// </summary>
        Workflow.cWorkFlow oWF;
        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Controls

        private System.Windows.Forms.Button btnSelectXL;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtExcelName;	
        /// <summary>
        /// Grid whose data source is set to a DataView wherever the form binds data; the handlers
        /// cast FocusedView.DataSource back to DataView, so binding another kind of source would
        /// break them.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdAddDocument;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskName;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentgenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private System.Windows.Forms.Button btnExportResults;
        private System.Windows.Forms.Button btnValidate;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnClose;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gcTASK_REVNO;
        private DevExpress.XtraGrid.Columns.GridColumn ROUTE_REQ;
        private DevExpress.XtraGrid.Columns.GridColumn STAGE_SELECT;
        private DevExpress.XtraGrid.Columns.GridColumn DOC_VALID_SET;
        private DevExpress.XtraGrid.Columns.GridColumn DOC_ADDED_SER;
        private DevExpress.XtraGrid.Columns.GridColumn ROUTED_TASK_ROUT;
        private DevExpress.XtraGrid.Columns.GridColumn MESSAGE_NEXT_STAGE;
        /// <summary>
        /// Picture made visible while validation and import run and hidden again once they return.
        /// </summary>
        private PictureBox pbWorkInProgress;
        
        /// <summary>
        /// Spin editor for NUMBER_OF_SHEETS, which allows values from 1 to 999999.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riNumericedit;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        /// <summary>
        /// Text editor for SHEET_NUMBER, limited to 15 characters.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public frmTaskAddDocument() { InitializeComponent(); }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="roTools">Reference of Tools</param>
        public frmTaskAddDocument(ref Tools roTools, DataSet roDsWS)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Both references are kept for the life of the form; every helper object built later
            // receives this same tools instance.
            oTools = roTools;
            // Used as given: validation, bypass and routing all read rows from this DataSet's
            // first table.
            oDsWS = roDsWS;
           
        }
        #endregion

        #region Events
        /// <summary>
        /// event to select excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectXL_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            string sPath = string.Empty;
            DataSet dsExcel;
            int iRetVal = -1;
            try
            {
                // The pattern *.xls* lists both .xls and .xlsx files, since any extension that
                // starts with .xls matches.
                OpenFileDialog fdlgReport = new OpenFileDialog();
                fdlgReport.Filter = "Excel Files(*.xlsx*)|*.xls*";

                // Cancelling leaves the text box and grid exactly as they were.
                if (fdlgReport.ShowDialog(this) == DialogResult.Cancel)
                    return;
                // The status message and wait cursor stay up until the finally block clears them,
                // on success and on failure alike.
                oTools.Msg(MsgManager.GetMessage("M_16802"));
                Cursor.Current = Cursors.WaitCursor;
                
                // CanWrite runs only when a name was chosen; when it returns false the load stops
                // with a message before the workbook is opened.
                if (!fdlgReport.FileName.Trim().Equals(string.Empty))
                {
                    if (!oTools.CanWrite(fdlgReport.FileName.Trim(), ref sErr))
                        throw new Exception(MsgManager.GetMessage("M_16876"));
                }
                string[] TableName;
                string sSheetName = string.Empty;
                string sFileName = fdlgReport.FileName.Trim();
                // The path is shown before the read, so it stays in the text box even when the
                // load fails later.
                txtExcelName.Text = sFileName;
                TableName = GetExcelSheetNames(sFileName);
                // At least one table must be listed; the first is read.
                if (!(TableName.Length > 0))
                {
                    throw new Exception(MsgManager.GetMessage("M_16877"));
                }
                // Only the first name in the provider's schema order is read; a workbook listing
                // Docs then Notes loads Docs alone.
                sSheetName = TableName[0].ToString();
                dsExcel = new DataSet();
                Microsoft.Win32.RegistryKey OdbcSubKey;
                // Define connection string.
                string sCon = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sFileName + ";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1;\"";
                // When the ACE 12.0 provider class is registered it is chosen instead, because it
                // can also open the newer workbook format; when it is not, the Jet string stays in
                // effect.
                OdbcSubKey = Registry.ClassesRoot.OpenSubKey("Microsoft.ACE.OLEDB.12.0");
                if (OdbcSubKey != null)
                {
                    sCon = @"provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + sFileName + ";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1;\""; //for above excel 2007  
                }
                else
                {
                    OdbcSubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\JET\4.0\Engines\Excel");
                    if (OdbcSubKey != null)
                    {
                        sCon = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sFileName + ";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1;\""; //for below excel 2007  
                    }
                }
                oOledbExcelConnection = new OleDbConnection(sCon);
                // The adapter below uses this open connection, which is closed again once the fill
                // has finished.
                oOledbExcelConnection.Open();
                // Pull everything in from the first sheet.
                oOledbExelAdapter = new OleDbDataAdapter("Select * from [" + sSheetName + "]", oOledbExcelConnection);
                //Fill data set.
                oOledbExelAdapter.Fill(dsExcel);
                //Close connection.
                oOledbExcelConnection.Close();

                // Header captions are checked and renamed before anything else uses the table; a
                // missing caption ends the load here with that caption check's message.
                iRetVal = ValidateExcelFileDataset(dsExcel, ref sErr);
                if (iRetVal < 0)
                    throw new Exception(sErr);

                // These status columns start as DBNull on every row. Validation sets
                // DOC_VALID_SET, import sets DOC_ADDED_SER and routing sets ROUTED_TASK_ROUT.
                dsExcel.Tables[0].Columns.Add("DOC_VALID_SET", typeof(int));
                dsExcel.Tables[0].Columns.Add("DOC_ADDED_SER", typeof(int));
                dsExcel.Tables[0].Columns.Add("ROUTED_TASK_ROUT", typeof(int));
                // The DefaultView is bound because the Validate, Import and Export handlers cast
                // the grid's data source back to DataView.
                grdAddDocument.DataSource = dsExcel.Tables[0].DefaultView;
            }
            catch (Exception Ex)
            {
                // The error is shown before it is logged, and a failure while logging is swallowed
                // so it cannot replace the original message.
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }

            finally
            {
                // Called with no arguments to clear the status message set at the start.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                                              
            }            
        }

        /// <summary>
        /// Renames the sheet's header captions to the internal column names that the grid columns
        /// and the rest of the form use, then makes sure an ERRORS column exists. Returns 1 on
        /// success, or -1 with sErr holding the message when any caption is missing.
        /// </summary>
        private int ValidateExcelFileDataset(DataSet oDSDocument, ref string sErr)
        {
            int iRetVal = -1;

            try
            {
                string[] ArrDesiredColumnName;
                string[] ArrActualColumnName;

                // Internal names, in the same order as the captions below: entry i of one array
                // pairs with entry i of the other, so adding a column means adding to both at the
                // same position.
                ArrDesiredColumnName = new string[]{  "TASK_ID","TASK_REVNO",   
                                                    "TASK_NAME",
                                                    "DOC_NO", "REV_NO", "DOC_GENEALOGY_STRING", "DESCR",
                                                    "CLIENT_DOC_NO", "VENDOR_DOC_NO",
                                                    "SHEET_NUMBER", "NUMBER_OF_SHEETS", "FILE_PATH","ROUTE_REQ", "STAGE_SELECT", "MESSAGE_NEXT_STAGE"
                                                     };

                // Captions expected in the header row. For example, the fifth caption Doc Rev No
                // becomes REV_NO and Send Required becomes ROUTE_REQ.
                ArrActualColumnName = new string[]{  "Task Id", "Task Rev No",
                                                   "Task Name",
                                                    "Document No", "Doc Rev No","Doc Genealogy","Doc Description",
                                                    "Client Doc No", "Vendor Doc No",
                                                    "Sheet No", "No of Sheets","File Path", "Send Required", "Stages","Message for next stage"
                                                     };
                int Index = 0;
                // Captions are checked in array order. The first missing one throws, and the
                // renames already made by then stay applied.
                foreach (string DesiredColumnName in ArrActualColumnName)
                {
                    if (!oDSDocument.Tables[0].Columns.Contains(DesiredColumnName))
                    {
                        throw new Exception(MsgManager.GetMessage("M_16878"));
                    }

                    // Renaming in place lets the grid columns bound to DOC_NO, REV_NO and the
                    // other fields pick up the sheet data without copying any values.
                    oDSDocument.Tables[0].Columns[DesiredColumnName].ColumnName = ArrDesiredColumnName[Index].ToString();
                    oDSDocument.AcceptChanges();

                    Index++;
                }

                // ERRORS is added only when the table lacks it, so an existing column and its
                // values are kept.
                if (!oDSDocument.Tables[0].Columns.Contains("ERRORS"))
                {
                    oDSDocument.Tables[0].Columns.Add(new DataColumn("ERRORS", typeof(string)));
                }

                oDSDocument.AcceptChanges();

                iRetVal = 1;

            }
            catch (Exception Ex)
            {
                iRetVal = -1;
                sErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }

            return iRetVal;
        }

        /// <summary>
        /// Checks every row in two passes and records the outcome on the rows themselves. The first
        /// pass parses TASK_ID, NUMBER_OF_SHEETS and TASK_REVNO as integers. The second pass checks
        /// content, files and database rules on rows not yet imported. Returns 1 once the second
        /// pass has run, even if rows failed it, or -1 with rsErr set when the table is empty, a
        /// number fails to parse or a lookup errors.
        /// </summary>
        private int ValidateDocumentData(ref DataSet oDSDocument, ref string rsErr)
        {
            bool iErrorExists = false;
            string sSql = string.Empty;
          
             // The security and document helpers are created once and reused for every row.
             LevelManager.LevelSecurity oLevelSecurity = new LevelManager.LevelSecurity(ref oTools);
             Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
             DataSet dsDocDetails;
            int iRetVal = -1;
            int iInt32 = -1;
         

            try
            {
                // A missing or empty table stops validation with a message before any row is
                // touched.
                if (oDSDocument == null || oDSDocument.Tables.Count < 1 || oDSDocument.Tables[0].Rows.Count < 1)
                {
                    sSql = MsgManager.GetMessage("M_6486");
                    throw new Exception(sSql);
                }
                if (!oDSDocument.Tables[0].Columns.Contains("ERRORS"))
                {
                    oDSDocument.Tables[0].Columns.Add(new DataColumn("ERRORS", typeof(string)));
                }
                // First pass. A TASK_ID that does not parse replaces ERRORS, while failures on the
                // other two fields are appended to it. For example, NUMBER_OF_SHEETS of 2a adds
                // one message and marks the batch as failed.
                foreach (DataRow drDocument in oDSDocument.Tables[0].Rows)
                {
                    if (!int.TryParse(drDocument["TASK_ID"].ToString(), out iInt32))
                    {
                        drDocument["ERRORS"] = MsgManager.GetMessage("M_16879");
                        iErrorExists = true;
                    }
                    oDSDocument.AcceptChanges();
                    if (!int.TryParse(drDocument["NUMBER_OF_SHEETS"].ToString(), out iInt32))
                    {
                        drDocument["ERRORS"] = drDocument["ERRORS"] + MsgManager.GetMessage("M_16880");
                        iErrorExists = true;
                    }
              
                    if (!int.TryParse(drDocument["TASK_REVNO"].ToString(), out iInt32))
                    {
                        drDocument["ERRORS"] = drDocument["ERRORS"] + MsgManager.GetMessage("M_16881");
                        iErrorExists = true;
                    }
                    oDSDocument.AcceptChanges();
                }

                // When any number failed to parse, the grid is rebound to show the messages and
                // validation stops before the second pass, which converts these fields with
                // Convert.ToInt32 and would throw on them.
                if (iErrorExists)
                {
                    grdAddDocument.DataSource = oDSDocument.Tables[0].DefaultView;
                    throw new Exception(MsgManager.GetMessage("M_6676"));
                }

                // OrderID is filled once per table. A table copied back from the grid after an
                // earlier validation already has the column and keeps its values.
                if (!oDSDocument.Tables[0].Columns.Contains("OrderID"))
                {
                    oDSDocument.Tables[0].Columns.Add(new DataColumn("OrderID", typeof(int)));
                    iRetVal = UpdateOrderIDforTasks(ref oDSDocument, ref sSql);
                    if (iRetVal < 0) throw new Exception(sSql);
                }

                // Second pass. Rows with a nonzero DOC_ADDED_SER were already imported and are
                // skipped, so validating again after an import leaves their status as it is.
                foreach (DataRow drDocument in oDSDocument.Tables[0].Rows)
                {
                    if (drDocument["DOC_ADDED_SER"] == DBNull.Value || Convert.ToInt32(drDocument["DOC_ADDED_SER"]) == 0)
                    {
                        string sErrorMessage = string.Empty;
                        string sCDocno = string.Empty;
                        string sClientDocno = string.Empty;
                        string sVDocno = string.Empty;
                        string sRevno = string.Empty;
                        string sSheetNo = string.Empty;
                        int iDocGenoKey = 0;
                        int iCountDoc;
                        int iDocCount = 0;
                        int orderId = 0;

                        #region Check Data for all the rows
                      
                        DataRow[] drType;
                        // The first pass has already shown that TASK_ID parses, so this conversion
                        // does not throw.
                        int iTaskId = Convert.ToInt32(drDocument["TASK_ID"].ToString());

                        // The task must exist in the workspace table. When it does not, a message
                        // is added but the checks go on, so each row lists all of its problems
                        // together.
                        drType = oDsWS.Tables[0].Select("TASK_ID=" + iTaskId);
                        orderId = Convert.ToInt32(drDocument["OrderID"].ToString());

                        if (drType.Length == 0)
                        {
                            sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16882");

                        }
                       
                      
                        // Document No
                        sCDocno = drDocument["DOC_NO"].ToString();
                        // A missing document number or revision number is collected as a message
                        // instead of thrown, which is how one row can report several problems at
                        // once.
                        if (sCDocno == "")
                        {
                            sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16883");
                        }

                        // Doc Rev No
                        
                        sRevno = drDocument["REV_NO"].ToString();
                        if (sRevno == "")
                        {
                            sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16884");
                        }

                     

                        // Sheet Number

                        if (drDocument["SHEET_NUMBER"].ToString() != string.Empty)
                        {
                            // The sheet number is kept only when it is non-empty, and the
                            // duplicate check below needs it; an empty sheet number adds the sheet
                            // message instead.
                            sSheetNo = drDocument["SHEET_NUMBER"].ToString();
                            if (sSheetNo == "")
                            {
                                sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16885");
                            }
                        }
                        else
                        {
                            sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16885");
                        }

                        // No of Sheets
                        if (drDocument["NUMBER_OF_SHEETS"].ToString() != string.Empty)
                        {
                            // The first pass has shown that this parses. Zero or a negative count
                            // adds a message, so 0 fails while 3 passes.
                            iCountDoc = Convert.ToInt32(drDocument["NUMBER_OF_SHEETS"].ToString());
                            if (iCountDoc <= 0)
                            {
                                sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16886");
                            }
                            // The existence lookup runs only when both the document number and the
                            // sheet number are present. A failing lookup aborts the whole
                            // validation, while a count of exactly 1 marks this document and sheet
                            // as already present.
                            if (sCDocno != "" && sSheetNo != "")
                            {
                                iRetVal = oDocumentTools.IsDocumentExists(sCDocno, sSheetNo, ref iDocCount, ref sSql);
                                if (iRetVal != (int)E.ReturnCode_Nucleus.Success)
                                {
                                    throw new Exception(sSql);
                                }
                                if (iDocCount == 1) 
                                {                    
                                    sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16887");
                                }
                            }
                        }
                        else
                        {
                            sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16886");
                        }

                        //File Path

                        string sFilePath = drDocument["FILE_PATH"].ToString();
                        // An empty path gets a fixed English message and then also fails the
                        // File.Exists test, so such a row ends up with two messages.
                        if (sFilePath.Trim() == "")
                        {
                            sErrorMessage = sErrorMessage + "Empty File Name;   ";
                        }
                        // The file must exist at this path on this machine when validation runs;
                        // import later saves it from the same FILE_PATH value.
                        if (!File.Exists(sFilePath))
                        {
                            sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16888");
                        }
                        // When the workspace task already has a document number, the sheet's
                        // DOC_NO must equal it after both are trimmed. A task holding ABC-1
                        // accepts a cell of ' ABC-1 ' but rejects ABC-2.
                        if (drType.Length != 0) 
                        {
                            if (drType[0]["DOC_NO"].ToString().Trim() != "")
                            {
                                if (drType[0]["DOC_NO"].ToString().Trim() != drDocument["DOC_NO"].ToString().Trim())
                                {
                                    sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16889");
                                }
                            }
                        }

                        
                        #endregion

                        #region Check Task Details and its Modification
                        string[] sSqlTask = new string[1];
                        dsDocDetails = new DataSet();
                        // Reads the genealogy key and the client and vendor numbers already stored
                        // for the task; only the first returned row is used.
                        sSqlTask[0] = "*,SELECT  DOC_GENO_KEY,CLIENT_DOC_NO, VENDOR_DOC_NO FROM WBS_DETAILS where TASK_ID =" + iTaskId  ;

                        iRetVal = oTools.GetData(oTools.Native, sSqlTask, ref dsDocDetails, ref sSql);
                        if (iRetVal < 0) throw new Exception(sSql);

                        if (dsDocDetails != null && dsDocDetails.Tables.Count > 0 && dsDocDetails.Tables[0].Rows.Count > 0)
                        {
                            // An empty DOC_GENO_KEY leaves the key at 0, and the revision and
                            // access checks below then run with 0.
                            if (dsDocDetails.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString()!=string.Empty)
                                iDocGenoKey = Convert.ToInt32(dsDocDetails.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString());
                            sClientDocno= dsDocDetails.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString();
                            sVDocno= dsDocDetails.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString();
                        }
                        // The revision must be found in the genealogy series or in the order
                        // series. A failure's text is appended to the row's messages instead of
                        // stopping validation.
                        if (sRevno != "")
                        {
                            iRetVal = ISValidDocGenRevNo(iDocGenoKey, sRevno, orderId, ref sSql);
                            if (iRetVal < 0)
                                sErrorMessage = sErrorMessage + sSql + ";  ";
                        
                        }
                        // Stored client and vendor numbers, when present, must equal the sheet
                        // values exactly; the sheet values are not trimmed before the comparison.
                        if (sClientDocno.Trim() != "")
                        {
                            if (drDocument["CLIENT_DOC_NO"].ToString() != sClientDocno)
                            {
                                sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16890");
                            }
                        }
                        if (sVDocno.Trim() != "")
                        {
                            if (drDocument["VENDOR_DOC_NO"].ToString() != sVDocno)
                            {
                                sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16891");
                            }
                        }

                        // Only a return of 0 adds the access message; any other return value adds
                        // nothing.
                        iRetVal = oLevelSecurity.GetDocCreateAccess(oTools.LoginName, iDocGenoKey, ref sSql);
                            if (iRetVal == 0)
                            {
                            sErrorMessage = sErrorMessage + MsgManager.GetMessage("M_16892");
                            }
                        #endregion
                        // The row's outcome: any message sets ERRORS and DOC_VALID_SET to 0, while
                        // no message sets ERRORS to an empty string and DOC_VALID_SET to 1, which
                        // import requires.
                        if (sErrorMessage != "")
                        {                
                            drDocument["ERRORS"] = sErrorMessage;
                            drDocument["DOC_VALID_SET"] = 0;
                            if (!iErrorExists)
                            {
                                iErrorExists = true;
                            }
                        }
                        else
                        {
                            drDocument["ERRORS"] = sErrorMessage;
                            drDocument["DOC_VALID_SET"] = 1;
                        }
                    }
                }
                // The grid now shows this copied table, so later handlers read the validation
                // flags and OrderID from it.
                grdAddDocument.DataSource = oDSDocument.Tables[0].DefaultView;
                // The summary message appears only when some row failed; a clean run shows nothing
                // at this point.
                sSql = MsgManager.GetMessage("M_7385");
                if (iErrorExists)
                {
                    sSql = sSql + MsgManager.GetMessage("M_6676");
                    System.Windows.Forms.MessageBox.Show(sSql, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                
               
                iRetVal = 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
            return iRetVal;
        }

        /// <summary>
        /// Sets each row's OrderID to the ORDER_ID of the WBS header its task belongs to, using a
        /// single query for all rows. Rows whose task is not found get 0. Returns 1, or -1 with
        /// rsErr set when the query fails.
        /// </summary>
        private int UpdateOrderIDforTasks(ref DataSet oDSDocument, ref string rsErr)
        {
            int iRetVal = -1;
            string sErr = string.Empty;

            try
            {
                DataSet dsOrderId;
                string[] sSql = new string[1];
                dsOrderId = new DataSet();
                // The WHERE clause becomes one OR chain of TASK_ID tests: for tasks 12 and 15 it
                // ends with WBS_DETAILS.TASK_ID = 12 or WBS_DETAILS.TASK_ID = 15. A task listed on
                // several rows is repeated in the chain.
                string sQuery = "*,SELECT WBS_DETAILS.TASK_ID, WBS_HEADER.ORDER_ID FROM WBS_DETAILS INNER JOIN WBS_HEADER ON WBS_DETAILS.WBS_ID = WBS_HEADER.WBS_ID WHERE ";
                DataRow[] drType;
                for (int iInt32 = 0; iInt32 < oDSDocument.Tables[0].Rows.Count; iInt32++)
                {
                    if (iInt32 > 0)
                    {
                        sQuery = sQuery + " or ";
                    }
                    sQuery = sQuery + " WBS_DETAILS.TASK_ID = " + Convert.ToInt32(oDSDocument.Tables[0].Rows[iInt32]["TASK_ID"].ToString());
                }
                sSql[0] = sQuery;
                iRetVal = oTools.GetData(oTools.Native, sSql, ref dsOrderId, ref sErr);
                if (iRetVal < 0) throw new Exception(sErr);

                foreach (DataRow drRow in oDSDocument.Tables[0].Rows)
                {
                    int iTaskId = Convert.ToInt32(drRow["TASK_ID"].ToString());
                    // Matching is done in memory. If a task returns more than one row, only the
                    // first ORDER_ID is used.
                    drType = dsOrderId.Tables[0].Select("TASK_ID=" + iTaskId);

                    if (drType.Length != 0)
                    {
                        drRow["OrderID"] = Convert.ToInt32(drType[0]["ORDER_ID"].ToString());
                    }
                    else
                    {
                        // A row whose task is missing from the result gets order 0, and the
                        // revision lookups then query with 0.
                        drRow["OrderID"] = 0;
                    }
                }
                oDSDocument.AcceptChanges();

                iRetVal = 1;

            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
            return iRetVal;
        }



        /// <summary>
        /// Accepts a revision number when it is one of the external revision numbers in the series
        /// linked to the document genealogy. When it is not, or when the genealogy has no series
        /// rows, the order's series is tried. Returns 1 when the number is accepted, or -1 with
        /// rsErr set when neither series holds it or a query fails.
        /// </summary>
        private int ISValidDocGenRevNo(int iDocGenoKey, string sRevNo, int iOrderID, ref string rsErr)
        {
            int iRetVal = -1;
            string sSql = string.Empty;

            try
            {
                string[] sSqlArr = new string[1];
                DataSet dsRevSer = new DataSet();

                // Lists every external revision number in the series linked to this genealogy key.
                sSqlArr[0] = "*,SELECT REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO FROM DP_LEVEL_DOC " +
                                "INNER JOIN  REV_SERIES_DTL_MSTR ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID " +
                                "where DP_LEVEL_DOC.GENO_KEY =" + iDocGenoKey;

                iRetVal = oTools.GetData(oTools.Native, sSqlArr, ref dsRevSer, ref sSql);

                if (iRetVal < 0)
                    throw new Exception(sSql);

                if (dsRevSer != null && dsRevSer.Tables.Count > 0 && dsRevSer.Tables[0].Rows.Count > 0)
                {
                    // Exact value match in the DataTable filter: B matches only a row whose
                    // EXTERNAL_REV_NO is B.
                    DataRow[] drRevSer = dsRevSer.Tables[0].Select("EXTERNAL_REV_NO='" + sRevNo + "'");

                    if (drRevSer.Length == 0)
                    {
                        iRetVal = ISValidOrderRevNo(sRevNo, iOrderID, ref sSql);

                        if (iRetVal < 0)
                            throw new Exception(sSql);
                    }

                    else 
                        iistakordocgeno = 1;
                    
                }
                else
                {
                    iRetVal = ISValidOrderRevNo(sRevNo, iOrderID, ref sSql);

                    if (iRetVal < 0)
                        throw new Exception(sSql);
                    
                }
                iRetVal = 1;                                        
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
            return iRetVal;
        }

        /// <summary>
        /// Checks a revision number against the revision series assigned to an order. On a match it
        /// returns the non-negative GetData result. It returns -1 with rsErr set when the number is
        /// absent, when the order has no series rows or when the query fails.
        /// </summary>
        private int ISValidOrderRevNo(string sRevNo, int iOrderID, ref string rsErr)
        {
            int iRetVal = -1;
            string sSql = string.Empty;

            try
            {
                string[] sSqlArr = new string[1];
                DataSet dsRevSer = new DataSet();

                sSqlArr[0] = "*, SELECT ORDER_MASTER.DOC_REV_SERIES_ID, REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO, REV_SERIES_HDR_MST.DESCR "
                    + "FROM ORDER_MASTER "
                    + "INNER JOIN REV_SERIES_DTL_MSTR ON ORDER_MASTER.DOC_REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID "
                    + "INNER JOIN REV_SERIES_HDR_MST ON REV_SERIES_DTL_MSTR.REV_SERIES_ID = REV_SERIES_HDR_MST.REV_SERIES_ID "
                    + "WHERE ORDER_MASTER.ORDER_ID =" + iOrderID  +"";

                iRetVal = oTools.GetData(oTools.Native, sSqlArr, ref dsRevSer, ref sSql);

                if (iRetVal < 0)
                    throw new Exception(sSql);

                if (dsRevSer != null && dsRevSer.Tables.Count > 0 && dsRevSer.Tables[0].Rows.Count > 0)
                {
                    // A matching row sets the shared marker to 2; no match throws the not-found
                    // message, which the catch below turns into the return value.
                    DataRow[] drRevSer = dsRevSer.Tables[0].Select("EXTERNAL_REV_NO='" + sRevNo + "'");

                    if (drRevSer.Length == 0)
                    {
                        throw new Exception(MsgManager.GetMessage("M_16893"));
                    }
                    else
                       iistakordocgeno = 2;
                }
                else
                {
                    // An order without series rows counts as a failure and gets its own message
                    // without an exception being raised.
                    rsErr = MsgManager.GetMessage("M_6793");
                    iRetVal = -1;
                }
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
            return iRetVal;
        }

        #region To Get Mapping Sheet Names
        /// <summary>
        /// </summary>
        /// <param name="excelFile"></param>
        /// <returns></returns>
        private string[] GetExcelSheetNames(string excelFile)
        {
            // Opens the workbook and returns the names from its OLE DB Tables schema in schema
            // order. Returns null on any failure, and the finally block closes the connection on
            // every path.
            OleDbConnection objConn = null;
            System.Data.DataTable dt = null;

            try
            {
                Microsoft.Win32.RegistryKey OdbcSubKey;
                // Define connection string.
                string sCon = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelFile + ";Extended Properties=\"Excel 8.0;IMEX=1;\"";
                try
                {
                    OdbcSubKey = Registry.ClassesRoot.OpenSubKey("Microsoft.ACE.OLEDB.12.0");
                    if (OdbcSubKey != null)
                    {
                        sCon = @"provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + excelFile + ";Extended Properties=\"Excel 8.0;IMEX=1;\""; //for above excel 2007  
                    }
                    else
                    {
                        OdbcSubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\JET\4.0\Engines\Excel");
                        if (OdbcSubKey != null)
                        {
                            sCon = @"provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelFile + ";Extended Properties=\"Excel 8.0;IMEX=1;\""; //for below excel 2007  
                        }
                    }
                }
                catch (System.Exception)
                {
                    sCon = @"provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelFile + ";Extended Properties=\"Excel 8.0;IMEX=1;\"";
                }

                //Create a connection object by using the preceding connection string.
                objConn = new OleDbConnection(sCon);

                objConn.Open();
                // Each row of the Tables schema yields one entry in the returned array.
                dt = objConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                if (dt == null)
                {
                    return null;
                }
                string[] excelSheets = new string[dt.Rows.Count];
                int i = 0;

                foreach (DataRow row in dt.Rows)
                {
                    excelSheets[i] = row["TABLE_NAME"].ToString();
                    i++;
                }
                int iInt32 = 0;
                while (iInt32 < excelSheets.Length)
                {
                    iInt32++;
                }
                return excelSheets;
            }
            catch
            {
                return null;
            }

            finally
            {
                // Clean up.
                if (objConn != null)
                {
                    objConn.Close();
                    objConn.Dispose();
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
       
        #endregion

        private void btnValidate_Click(object sender, EventArgs e)
        {
            int iReturn = -1;
            string sErr = string.Empty;

            // Document Data
            try
            {
                // Works on a detached copy of what the grid shows, user edits included;
                // ValidateDocumentData then rebinds the grid to this copy with its results.
                DataTable dt = ((DataView)grdAddDocument.FocusedView.DataSource).ToTable();

                DataSet dsDocument = new DataSet();
                dsDocument.Tables.Add(dt);
              
                // ValidateDocumentData reports failure through its return value rather than by
                // throwing, so the picture is hidden before the error is raised here.
                pbWorkInProgress.Visible = true;
                iReturn = ValidateDocumentData(ref dsDocument, ref sErr);
                pbWorkInProgress.Visible = false;
                if (iReturn == -1)
                {
                    throw new Exception(sErr);
                }
                iReturn = 1;
            }
            catch (Exception Ex)
            {
                iReturn = -1;
                System.Windows.Forms.MessageBox.Show(Ex.Message);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Validates a fresh copy of the grid again before importing, so edits made since the last
        /// validation are checked. Rows are imported only when no row carries an error message, and
        /// the final message depends on whether any row failed during import or routing.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            int iReturn;

            string sErr = string.Empty;
            iReturn = -1;
            DataTable dt = new DataTable();
            DataSet dsDocument = null;
            try
            {
                // With nothing bound, an empty table goes to validation, fails its empty-table
                // check and shows that message.
                if (grdAddDocument.DataSource != null)
                    dt = ((DataView)grdAddDocument.FocusedView.DataSource).ToTable();

                dsDocument = new DataSet();
                dsDocument.Tables.Add(dt);

                pbWorkInProgress.Visible = true;
                iReturn = ValidateDocumentData(ref dsDocument, ref sErr);
                pbWorkInProgress.Visible = false;

                if (iReturn == -1)
                {
                    throw new Exception(sErr);
                }
               
                pbWorkInProgress.Visible = true;

                // ValidateDocumentData has just rebound the grid, so this table holds the fresh
                // validation results.
                var view = (DataView)grdAddDocument.FocusedView.DataSource;
                var table = view.Table;

                // DBNull.Value converts to an empty string, so the filter reads ERRORS <> '' and
                // counts only rows with a non-empty message; rows where ERRORS is null or empty
                // count as clean.
                if (table.Select("ERRORS <>'" + DBNull.Value + "'").Length == 0)
                {
                    // The validated dataset itself is imported, so the DOC_VALID_SET and OrderID
                    // values set during validation are there to read.
                    iReturn = AddDocumentsToTask(ref dsDocument, ref sErr);
                    pbWorkInProgress.Visible = false;
                    if (iReturn == -1)
                    {
                        throw new Exception(sErr);
                    }

                    // Import and routing rebind the grid, so the table is fetched again to find
                    // per-row import and routing errors.
                    var viewTemp = (DataView)grdAddDocument.FocusedView.DataSource;
                    var tableTemp = viewTemp.Table;

                    if (tableTemp.Select("ERRORS <>'" + DBNull.Value + "'").Length > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_3542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1837"), oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                // When validation left errors, nothing is imported and no message beyond
                // validation's own is shown.
                iReturn = 1;
                pbWorkInProgress.Visible = false;
            }
            catch (Exception Ex)
            {
                iReturn = -1;
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Imports each row that passed validation and has not been added yet. It stores the file,
        /// creates the main document with its revision, links the document to the task as a related
        /// item, assigns the document genealogy to the task and sets DOC_ADDED_SER to 1. A failing
        /// row gets DOC_ADDED_SER 0 and its message in ERRORS while the other rows go on. The grid
        /// is then rebound and routing runs whatever the outcome.
        /// </summary>
        private int AddDocumentsToTask(ref DataSet roDs, ref string rsErr)
        {
            int iRetVal = -1;
            int iDocumentID = 0;
            int iNoofsheets = 0;
            int iDocGenoKey = 0;
            int iOrderID = 0;
            int iRevisionNo = 0;
            int iTaskID = 0;
            int iTasktaskRevNo = 0;
            // Link type, document subtype and weightage are fixed values for the task link. The
            // revision series ID starts at 1 and changes only when the revision lookup returns
            // one.
            int iLinkType = 0;
            int iDocSubTypeID = 0;
            int iWeightage = 1;
            int iFileSerID = 0;
            int iFileServerConfig = 0;
            int iDocRevNo = -1;
            int iRevisionSeriesID = 1;
            string sRevno = string.Empty;
            string sDocNo = string.Empty;
            string sDescr = string.Empty;
            string sCDocno = string.Empty;
            string sVDocno = string.Empty;
            string sSheetNo = string.Empty;
            string sFileType = string.Empty;
            string sFileName = string.Empty;
            string sLoginName = string.Empty;
            string sDate = string.Empty;
            string sErrMsg = string.Empty;

            DataSet dsFileServer = new DataSet();
            string[] ArrTest = null;
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

            try
            {
                foreach (DataRow drDocument in roDs.Tables[0].Rows)
                {
                    // A row is imported only when ERRORS is blank, DOC_VALID_SET is 1 and
                    // DOC_ADDED_SER is null or 0, so rows added by an earlier click are not added
                    // a second time.
                    if (drDocument["ERRORS"].ToString().Trim() == "" && drDocument["DOC_VALID_SET"] != DBNull.Value && Convert.ToInt32(drDocument["DOC_VALID_SET"]) == 1)
                    {
                        if (Convert.ToInt32(drDocument["DOC_VALID_SET"]) != 0)
                        {
                            if (drDocument["DOC_ADDED_SER"] == DBNull.Value || Convert.ToInt32(drDocument["DOC_ADDED_SER"]) == 0)
                            {
                                    try
                                    {
                                        iTaskID = Convert.ToInt32(drDocument["TASK_ID"].ToString());
                                        iTasktaskRevNo = Convert.ToInt32(drDocument["TASK_REVNO"].ToString());
                                        sRevno = drDocument["REV_NO"].ToString();
                                        // GetTaskDetails supplies the genealogy key and order ID
                                        // from the database; the sheet's REV_NO is passed in but
                                        // that method leaves it unchanged.
                                        iRetVal = GetTaskDetails(iTaskID, ref iDocGenoKey, ref sRevno, ref iOrderID, ref sErrMsg);
                                        if (iRetVal < 0) throw new Exception(sErrMsg);

                                        sDocNo = drDocument["DOC_NO"].ToString();
                                        sDescr = drDocument["DESCR"].ToString();
                                        sCDocno = drDocument["CLIENT_DOC_NO"].ToString();
                                        sVDocno = drDocument["VENDOR_DOC_NO"].ToString();
                                        sSheetNo = drDocument["SHEET_NUMBER"].ToString();
                                        iNoofsheets = Convert.ToInt32(drDocument["NUMBER_OF_SHEETS"].ToString());
                                        sFileType = "1";
                                        if (drDocument["REV_NO"].ToString() != "")
                                        {
                                            int iTaskRevNo = -1;
                                            // The OrderID column filled during validation replaces
                                            // the order ID GetTaskDetails returned and picks the
                                            // order revision series.
                                            iOrderID = Convert.ToInt32(drDocument["OrderID"].ToString());
                                            // The internal revision number is copied into
                                            // iRevisionNo only when the lookup returns exactly 1;
                                            // the external number in sRevno is passed on unchanged
                                            // either way.
                                            if (GetRevisionNumber(drDocument["REV_NO"].ToString(), iOrderID, ref iTaskRevNo, ref iRevisionSeriesID, ref sErrMsg) == 1)
                                            {

                                                iRevisionNo = iTaskRevNo;
                                            }
                                        }
                                        sFileName = drDocument["FILE_PATH"].ToString();
                                        sLoginName = oTools.LoginName;
                                        // The server date is stamped on the document. If reading
                                        // it fails, DOC_ADDED_SER is first set to 1, then the row
                                        // catch below sets it back to 0 and records the message.
                                        iRetVal = oTools.GetDate(ref sDate, ref sErrMsg);
                                        if (iRetVal < 0)
                                        {
                                            drDocument["DOC_ADDED_SER"] = 1;
                                            drDocument.AcceptChanges();
                                            throw new Exception(sErrMsg);
                                        }
                                        int FileId = -1;
                                        FileManager.FileManager oExcelFile;
                                        try
                                        {
                                            // The file is stored first to obtain FileId. A failure
                                            // there is logged, and the FileId check that follows
                                            // turns it into a row error.
                                            oExcelFile = new FileManager.FileManager(ref oTools);
                                            if (oExcelFile.Save(ref FileId, sFileName, ref rsErr, false) < 1)
                                            {
                                                throw new Exception(rsErr);
                                            }
                                        }
                                        catch (Exception Ex)
                                        {
                                            rsErr = Ex.Message;
                                            try
                                            {
                                                oTools.ErrorLog(Ex.ToString(), Ex.Message, "", "DocumentTools", "Utilities");
                                            }
                                            catch { }
                                        }
                                        // FileId is still -1 when saving failed, and a general
                                        // message is used when the save returned no text.
                                        if (FileId < 0)
                                        {
                                            if (!(rsErr.Length > 0)) rsErr = MsgManager.GetMessage("M_6242");
                                            throw new Exception(rsErr);
                                        }

                                        // This call fills iDocumentID, which becomes the OBJECT_ID
                                        // of the task link created below.
                                        iRetVal = oDocTools.Add_MainDocument(ref iDocumentID, 0, sDocNo, sDescr, sCDocno, sVDocno, sSheetNo, iNoofsheets,
                                           iDocGenoKey, iOrderID, sFileType, iRevisionNo, sRevno, FileId, sFileName, sLoginName, sDate,
                                            iRevisionSeriesID, 0, ref sErrMsg);
                                        if (iRetVal < 0)
                                        {
                                            drDocument["DOC_ADDED_SER"] = 1;
                                            drDocument.AcceptChanges();
                                            throw new Exception(sErrMsg);
                                        }
                                        string sTable = string.Empty;
                                        DataSet dsTaskRelatedItems = null;
                                        DataRow drr = null;
                                        Nucleus_GateWay.cWorkBreakdownStructure oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                                        // The schema call returns empty input tables. One
                                        // INPUT_MAIN row names the task and one create row names
                                        // the new document, and both use PROCESS_ID 1.
                                        if (oWBS.GetSchema_Task(E.Task.Operations.ManageTaskRelatedItems, ref dsTaskRelatedItems, ref sTable) != E.ReturnCode_Nucleus.Success)
                                        {
                                            throw new Exception(sTable);
                                        }

                                        drr = dsTaskRelatedItems.Tables["INPUT_MAIN"].NewRow();
                                        drr["PROCESS_ID"] = 1;
                                        drr["TASK_ID"] = iTaskID;
                                        dsTaskRelatedItems.Tables["INPUT_MAIN"].Rows.Add(drr);
                                        dsTaskRelatedItems.AcceptChanges();

                                        drr = dsTaskRelatedItems.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].NewRow();

                                        drr["PROCESS_ID"] = 1;
                                        drr["LINK_TYPE"] = iLinkType;
                                        drr["WEIGHTAGE"] = iWeightage;
                                        drr["OBJECT_ID"] = iDocumentID;
                                        drr["OBJECT_TYPE"] = iDocSubTypeID;

                                        dsTaskRelatedItems.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Add(drr);
                                        dsTaskRelatedItems.AcceptChanges();
                                        // call to the Task RelatedItem
                                        if (oWBS.ManageTask(E.Task.Operations.ManageTaskRelatedItems, ref dsTaskRelatedItems, ref sTable) != E.ReturnCode_Nucleus.Success)
                                        {
                                            // A failed link marks the row as not added and raises
                                            // the link error into the row catch.
                                            drDocument["DOC_ADDED_SER"] = 0;
                                            drDocument.AcceptChanges();
                                            throw new Exception(sTable);
                                        }
                                        //**********To Update Task_Genealogy_Key*************
                                        
                                        WBSFunctions oWbsFuns = new WBSFunctions(ref oTools);
                                        // Once the link succeeds the row is marked as added; the
                                        // result of the genealogy assignment does not change that.
                                        int iRetValDoc = oWbsFuns.AssignDocumentGenealogyintoTask(iTaskID, ref sErrMsg);

                                        drDocument["DOC_ADDED_SER"] = 1;
                                        drDocument.AcceptChanges();
                                    }

                                    catch (Exception Ex)
                                    {
                                        drDocument["DOC_ADDED_SER"] = 0;
                                        // Line breaks are replaced with spaces so the whole
                                        // message fits in one grid cell.
                                        drDocument["ERRORS"] = Ex.Message.ToString().Replace("\n", "  ");
                                        drDocument.AcceptChanges();
                                        try
                                        {
                                            oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                                        }
                                        catch { }
                                    }
                            }
                        }
                    }
                }

                iRetVal = 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
                        
            // Clearing the source before assigning the updated view makes the grid rebuild its
            // binding from the table's current contents.
            grdAddDocument.DataSource = null;
            grdAddDocument.DataSource = roDs.Tables[0].DefaultView;

            // Routing runs after every import attempt and reads the grid that was just rebound.
            RouteCallRoutTask();
            return iRetVal;
        }

        /// <summary>
        /// Groups the grid rows by task. For each task whose rows have all been added and none
        /// routed, it calls BypassTaskCall with the task's first row when any row has ROUTE_REQ set
        /// to YES. The outcome goes into ROUTED_TASK_ROUT and ERRORS on the task's rows, and the
        /// grid is rebound to the updated copy; an exception is only logged.
        /// </summary>
        private void RouteCallRoutTask()
        {
            try
            {
                DataSet dsExcelDoc = new DataSet();
                DataTable dtView = ((DataView)grdAddDocument.FocusedView.DataSource).ToTable();

                dsExcelDoc = new DataSet();
                dsExcelDoc.Tables.Add(dtView);

                string[] ArrFilterColumns = new string[2];
                oCworkFlow = new Workflow.cWorkFlow(ref oTools);
                ArrFilterColumns[0] = "TASK_ID";
                ArrFilterColumns[1] = "TASK_NAME";
                DataTable dtTaskColl = new DataTable("TaskCollection");
                // Each distinct TASK_ID and TASK_NAME pair returned by SelectDistinct is handled
                // once in the loop below.
                dtTaskColl = oCworkFlow.SelectDistinct(dsExcelDoc.Tables[0], ArrFilterColumns);
                DataSet dsExcel = new DataSet();
                DataSet ds2 = new DataSet();
                string sErr = string.Empty;
                dsExcel = dsExcelDoc.Copy();
                dsExcel.AcceptChanges();
                foreach (DataRow drTask in dtTaskColl.Rows)
                {
                    if (dsExcel != null && dsExcelDoc.Tables != null && dsExcelDoc.Tables.Count > 0)
                    {
                        // These are this task's rows in the working copy, so changes made to them
                        // appear in the table bound at the end.
                        DataRow[] drPriority = dsExcelDoc.Tables[0].Select("TASK_ID = " + drTask["TASK_ID"]);
                        if (drPriority != null)
                        {
                            ds2 = new DataSet();
                            // A merged copy is used only for the filters below, so filtering never
                            // touches the rows being updated.
                            ds2.Merge(drPriority);
                            ds2.AcceptChanges();
                            // A task is skipped when any of its rows is not yet added or is
                            // already routed; a task whose two rows have DOC_ADDED_SER 1 and 0
                            // waits for a later run.
                            DataRow[] drDoc = ds2.Tables[0].Select("(DOC_ADDED_SER <> 1 OR DOC_ADDED_SER IS NULL ) OR ( ROUTED_TASK_ROUT = 1)");

                            if (drDoc.Length > 0)
                            {

                                continue;
                            }
                            // Routing is requested when at least one of the task's rows has
                            // ROUTE_REQ equal to YES; the task's first row then decides the target
                            // stage and message.
                            if (ds2.Tables[0].Select("ROUTE_REQ = 'YES'").Length > 0)
                            {
                                //This call is to update the stage call to the Document
                                sErr = string.Empty;
                                // The task counts as routed only when the call returns Success and
                                // leaves sErr empty.
                                if (BypassTaskCall(drPriority[0], ref sErr) == (int)E.ReturnCode_Nucleus.Success && sErr == string.Empty)
                                {
                                    drPriority[0]["ROUTED_TASK_ROUT"] = 1;
                                    dsExcelDoc.AcceptChanges();

                                   
                                    // Every row of the task is marked as routed, so the next
                                    // import run skips this task.
                                    foreach (DataRow drTaskDoc in drPriority)
                                    {
                                        drTaskDoc["ROUTED_TASK_ROUT"] = 1;
                                        dsExcelDoc.AcceptChanges();
                                    }
                                }
                                else
                                {
                                    // On failure each row of the task gets the routing error added
                                    // to any existing message with a comma; an existing X and an
                                    // error Y give X,Y.
                                    foreach (DataRow drTaskDoc in drPriority)
                                    {
                                        drPriority[0]["ROUTED_TASK_ROUT"] = 0;
                                        if (drTaskDoc["ERRORS"] == DBNull.Value || drTaskDoc["ERRORS"].ToString() == string.Empty)
                                            drTaskDoc["ERRORS"] = sErr;
                                        else
                                        {
                                            drTaskDoc["ERRORS"] = drTaskDoc["ERRORS"] + "," + sErr;
                                        }
                                        dsExcelDoc.AcceptChanges();

                                    }
                                }
                            }
                            
                        }
                    }
                }
                grdAddDocument.DataSource = dsExcelDoc.Tables[0].DefaultView;

              
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Reads the task's WBS detail row joined with its header and returns the document
        /// genealogy key and order ID; the query selects more columns, but only these two are read.
        /// Returns 1, or -1 with rsErr set when the query fails, the task is missing or either
        /// value is empty and cannot be converted.
        /// </summary>
        private int GetTaskDetails(int iTaskID, ref int riDocGenoKey,
            ref string rsExternalRevNo, ref int riOrderID, ref string rsErr)
        {
            int iRetVal = -1;
            string[] sArrQuery;
            string sSql = string.Empty;
            DataSet dsdoctask = new DataSet();

            try
            {
                sArrQuery = new string[1];
                sArrQuery[0] = "*,SELECT WBS_DETAILS.TASK_ID, WBS_DETAILS.WBS_ID, WBS_DETAILS.TASK_REVNO, "
                                    + " WBS_DETAILS.STATUS, WBS_DETAILS.WF_TEAM_ID, WBS_DETAILS.PRIORITY, "
                                    + " WBS_DETAILS.IS_DOCUMENTTASK, WBS_DETAILS.CHECKLIST_ID, WBS_DETAILS.WORK_PERCENT, "
                                    + " WBS_DETAILS.GENO_KEY, WBS_DETAILS.DOC_GENO_KEY, WBS_HEADER.ORDER_ID, "
                                    + " WBS_DETAILS.STATUS_UPDATE_METHOD , "
                                    + " WBS_DETAILS.DOC_NO"
                                    + " FROM WBS_DETAILS INNER JOIN WBS_HEADER ON WBS_DETAILS.WBS_ID = WBS_HEADER.WBS_ID "
                                    + " where WBS_DETAILS.TASK_ID = " + iTaskID;

                iRetVal = oTools.GetData(oTools.Native, sArrQuery, ref dsdoctask, ref sSql);
                if (iRetVal < 0) throw new Exception(sSql);

                if (dsdoctask == null || dsdoctask.Tables.Count < 1 || dsdoctask.Tables[0].Rows.Count < 1)
                {
                    // A missing task gives a fixed English message rather than a looked-up one.
                    throw new Exception("Task ID not found");
                }

                riDocGenoKey = Convert.ToInt32(dsdoctask.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString());             
                riOrderID = Convert.ToInt32(dsdoctask.Tables[0].Rows[0]["ORDER_ID"].ToString());

                iRetVal = 1;

            }
            catch (Exception Ex)
            {
                iRetVal = -1;
                sSql = Ex.Message;
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }

            return iRetVal;

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnExportResults_Click(object sender, EventArgs e)
        {
            DataSet oDtset = new DataSet();
            DataTable dtTempDoc;
            DataTable odtTempHistory = new DataTable();
            string sErr = string.Empty;
            int iRetVal = -1;

            try
            {
                // Exports a copy of what the grid shows, using internal column names and including
                // ERRORS and the status columns; failures are logged but not shown to the user.
                dtTempDoc = ((DataView)grdAddDocument.FocusedView.DataSource).ToTable();
                oDtset.Tables.Add(dtTempDoc);

                oAppLinkExcel = new ExcelInterface(ref oTools);
                if (oAppLinkExcel.WriteToExcel(dtTempDoc, ref sErr) != 1)
                {
                    throw new Exception(sErr);
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
        }

        private int CreateTabletoExport(DataTable odtTemp, ref DataTable odtExport, ref string rsErr)
        {
            int iRetVal = -1;
            string sErr = string.Empty;

            
            try
            {
                iRetVal = 1;
            }
            catch (Exception Ex)
            {
                iRetVal = -1;
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }

            return iRetVal;
        }
        #endregion

        #region Bypass Calls
        /// <summary>
        /// Moves one task forward in its workflow, using the grid row that stands for the task.
        /// When STAGE_SELECT names a stage, that stage is looked up, some cases are refused, and
        /// the task is routed there. When STAGE_SELECT is empty, the task goes to the next stage
        /// after its current one, with a typed lookup for conditional tasks. When neither branch
        /// returns, the code falls through to bypassing the task's open workflow run inside a
        /// transaction. Returns the workflow call's result code, or -1 with sErr set.
        /// </summary>
        private int BypassTaskCall(DataRow oRowSelectTask, ref string sErr)
        {
            // A new workflow object is created for every task routed, and RoutTask uses this same
            // instance.
            oWF = new Workflow.cWorkFlow(ref oTools);

            int iObjectID = Convert.ToInt32(oRowSelectTask["Task_ID"]);
            int iNextStageID = -1;
            string rsCommentsByPassed = string.Empty;
            string rsCommentsRouted = string.Empty;
            int iStageIDNext = -1;
            bool bIsReceiptStage = false;
            string sReceiptErr = string.Empty;
            string sIssueOp = string.Empty;
            int iTeamStageID = 0;
            string sObjType = string.Empty;
            string sObjID = string.Empty;
            int iObjectId = 0;
            int bisPublished = 0;
            string sPath = string.Empty;
            int iRetVal = -1;
            string sTable = string.Empty;

            DataSet dsStage; 

            // Named-stage path: STAGE_SELECT holds the name of a stage chosen in the sheet.
            if (oRowSelectTask["STAGE_SELECT"] != DBNull.Value && oRowSelectTask["STAGE_SELECT"].ToString() != string.Empty)
            {
                dsStage = new DataSet();
                if (oWF.GetStageIds(iObjectID, "TSK", ref dsStage, ref sErr) == (int)(E.ReturnCode_Nucleus.Success))
                {
                    if (dsStage != null && dsStage.Tables.Count > 0 && dsStage.Tables[0].Rows.Count > 0)
                    {
                        rsCommentsByPassed = oRowSelectTask["STAGE_SELECT"].ToString();
                        DataRow[] drType;

                        // The name must match exactly one stage of the task's workflow, and a
                        // stage of type 3 is refused with its own message.
                        drType = dsStage.Tables[0].Select("STAGE_NAME = '" + rsCommentsByPassed + "'");

                        if (drType.Length == 1)
                        {
                            if (drType[0]["STAGE_TYPE"].ToString().Trim() == "3")
                            {
                                sErr = MsgManager.GetMessage("M_16894");
                                return -1;                                  
                            }
                            iNextStageID = Convert.ToInt32(drType[0]["STAGE_ID"]);
                        }
                        else
                        {
                            sErr = MsgManager.GetMessage("M_6975");
                            return -1;
                        }
                        int iCurrnetStage = -1;
                        DataRow[] drTaskType;
                        // The current stage, team and object details come from the workspace task
                        // table, not from a database query.
                        drTaskType = oDsWS.Tables[0].Select("TASK_Id =" + iObjectID);
                        if (drTaskType.Length != 0) 
                        {
                            iCurrnetStage = Convert.ToInt32(drTaskType[0]["STAGE_ID"].ToString());
                        }
                        sIssueOp = drTaskType[0]["WF_TEAM_ID"].ToString();
                        int.TryParse(sIssueOp, out iTeamStageID);
                        sObjType = drTaskType[0]["OBJECT_TYPE"].ToString();
                        sObjID = drTaskType[0]["OBJECT_ID"].ToString();
                        int.TryParse(sObjID, out iObjectId);
                        // IS_DOCUMENTTASK is read only when the workspace table has that column;
                        // otherwise the flag stays 0.
                        if ( sObjType == "TSK" && oDsWS.Tables[0].Columns.Contains("IS_DOCUMENTTASK"))
                        {
                            string sIsDocumentTask = drTaskType[0]["IS_DOCUMENTTASK"].ToString();
                            int.TryParse(sIsDocumentTask, out bisPublished);
                        }
                        // For a task whose flag is 1, CheckDocumentWithoutExtAgencyTransNo fills
                        // sPath. A non-empty sPath while the current stage is a receipt stage
                        // stops routing with a message.
                        if (sObjType == "TSK" && bisPublished == 1)
                        {
                            Utilities.WBSPublicTools oClearWbs = new Utilities.WBSPublicTools(ref oTools);
                            oClearWbs.CheckDocumentWithoutExtAgencyTransNo(iObjectId, ref sPath);
                        }
                        cWorkFlow oRoute = new cWorkFlow(ref oTools);
                        int iReceipt = oRoute.IsReceiptStage(iTeamStageID, iCurrnetStage, ref bIsReceiptStage, ref sReceiptErr);
                        if (bIsReceiptStage && sPath.Length > 0)
                        {
                            sErr = MsgManager.GetMessage("M_5558");
                            return -1;
                        }

                        // The next-stage lookup only decides whether to route: exactly one next
                        // stage must exist, but the task is sent to the stage chosen by name, not
                        // to that next stage.
                        if (oWF.GetNextStageIds(iObjectID, "TSK", iCurrnetStage, ref dsStage, ref sErr) == (int)(E.ReturnCode_Nucleus.Success))
                        {
                            if (dsStage != null && dsStage.Tables.Count > 0 && dsStage.Tables[0].Rows.Count == 1)
                            {
                                rsCommentsRouted = oRowSelectTask["MESSAGE_NEXT_STAGE"].ToString();
                                if (dsStage.Tables[0].Rows[0]["STAGE_ID"] != DBNull.Value)
                                    iStageIDNext = Convert.ToInt32(dsStage.Tables[0].Rows[0]["STAGE_ID"]);
                                else
                                    iStageIDNext = -1;
                                iRetVal = RoutTask(rsCommentsRouted, oRowSelectTask, iNextStageID, ref sErr);
                                return iRetVal;
                            }
                        }
                    }
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                // Default path: no stage was named, so the target is worked out from the task's
                // current stage.
                try
                {
                    DataSet dsNextStage = new DataSet();
                    int iCurrentStageID = -1;
                    DataRow[] drTask = oDsWS.Tables[0].Select("TASK_Id =" + iObjectID);
                    if (drTask.Length != 0)
                    {
                        // A task with no current stage cannot be routed and returns with a
                        // message.
                        if (drTask[0]["STAGE_ID"] == DBNull.Value || drTask[0]["STAGE_ID"].ToString() == string.Empty)
                        {
                            sErr = MsgManager.GetMessage("M_7223");
                            return -1;
                        }
                        iCurrentStageID = Convert.ToInt32(drTask[0]["STAGE_ID"].ToString());
                    }

                    // Conditional tasks go to the next stage of the matching type
                    if (Convert.ToInt32(drTask[0]["IS_COND"].ToString()) == 1)
                    {
                        // Conditional tasks (IS_COND 1) ask for next stages of type 0 and need
                        // exactly one; any other count returns a message.
                        if (oWF.GetNextStageIdsType(iObjectID, "TSK", iCurrentStageID, 0, ref dsNextStage, ref sErr) == (int)(E.ReturnCode_Nucleus.Success))
                        {
                            if (dsNextStage.Tables[0].Rows.Count == 1)
                            {
                                rsCommentsRouted = oRowSelectTask["MESSAGE_NEXT_STAGE"].ToString();
                                if (dsNextStage.Tables[0].Rows[0]["STAGE_ID"] != DBNull.Value)
                                    iStageIDNext = Convert.ToInt32(dsNextStage.Tables[0].Rows[0]["STAGE_ID"]);
                                else
                                    iStageIDNext = -1;
                                iRetVal = RoutTask(rsCommentsRouted, oRowSelectTask, iStageIDNext, ref sErr);
                                return iRetVal;
                            }
                            sErr = MsgManager.GetMessage("M_6421");
                            return -1;
                        }
                        return -1;
                    }

                    // Non-conditional tasks take the first next stage that is returned.
                    if (oWF.GetNextStageIds(iObjectID, "TSK", iCurrentStageID, ref dsNextStage, ref sErr) == (int)(E.ReturnCode_Nucleus.Success))
                    {
                        if (dsNextStage != null && dsNextStage.Tables.Count > 0)
                        {
                            rsCommentsRouted = oRowSelectTask["MESSAGE_NEXT_STAGE"].ToString();
                            if (dsNextStage.Tables[0].Rows[0]["STAGE_ID"] != DBNull.Value)
                                iStageIDNext = Convert.ToInt32(dsNextStage.Tables[0].Rows[0]["STAGE_ID"]);
                            else
                                iStageIDNext = -1;
                            iRetVal = RoutTask(rsCommentsRouted, oRowSelectTask, iStageIDNext, ref sErr);
                            return iRetVal;
                        }
                        sErr = MsgManager.GetMessage("M_7223");
                        return -1;
                    }
                   
                    return -1;
                }
                catch
                {
                    // fall back to bypassing the current stage
                }
            }

            // Bypass path, reached when the named-stage path finds no single next stage or when
            // the default path throws: the task's open workflow run is bypassed to iNextStageID,
            // which the default path leaves at -1.
            string sByPassComment = string.Empty;
            string sByPassRule = string.Empty;
            string sRoutingComments = string.Empty;
            // The sheet's message becomes the routing comment, and a null message becomes
            // ByPassed.
            if (oRowSelectTask["MESSAGE_NEXT_STAGE"] != DBNull.Value)
                sRoutingComments = oRowSelectTask["MESSAGE_NEXT_STAGE"].ToString();
            else
                sRoutingComments = "ByPassed";
            string sRedlineComment = string.Empty;
            bool bInternal = false;
            DataSet dsDocLayer = new DataSet();
            DataSet dsPreDelete = new DataSet();
            int iRetByPassVal = -1;
            int iByPassObjID = iObjectID;
            // Reads the task's open routing history rows (STATUS 0) joined with its team's stage
            // details, which gives the run, team, stage type and stage name.
            string[] sSql = new string[] {"*,SELECT WR.RUN_ID, WR.OBJECT_ID, "
                    + " ROUTING_ID, WR.ROUTING_SUB_ID, SENT_BY, FROM_STAGE_ID, SENT_TO_STAGE_ID STAGE_ID, SENT_TO,"
                    + " OBJECT_TYPE,WR.GUIDED_UNGUIDED, WR.WF_TEAM_ID,"
                    + "STAGE_TYPE, STAGE_NAME "
                    +" FROM WF_RUN WR "
                    +" INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID "
                    +" INNER JOIN WF_TEAM_STAGE_DET SD ON "
                    +" WR.WF_TEAM_ID = SD.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID "
                    +" WHERE OBJECT_ID = "+iObjectID+" AND RH.STATUS =0 AND OBJECT_TYPE ='TSK'"};
            // get the stage info from wf run
            iRetByPassVal = oTools.GetData(oTools.Native, sSql, ref dsPreDelete, ref sErr);

            if (iRetByPassVal == -1)
            {
                return -1;
            }
            DataTable odtActWat = new DataTable();
            string sObjectType = "TSK";
            DataTable odtR = new DataTable();
            oWF = new Workflow.cWorkFlow(ref oTools);
            // ShowRunTime fills the table of current stage actions; any result other than 1 stops
            // the bypass here.
            int iRet = oWF.ShowRunTime(iByPassObjID, sObjectType, ref odtActWat, ref sErr);
            if (iRet != 1)
            {
                return -1;
            }

            // The run, object and team values come from the first open routing row.
            sObjectType = dsPreDelete.Tables[0].Rows[0]["OBJECT_TYPE"].ToString();
            iByPassObjID = Convert.ToInt32(dsPreDelete.Tables[0].Rows[0]["OBJECT_ID"].ToString());
            int iRuniD = Convert.ToInt32(dsPreDelete.Tables[0].Rows[0]["RUN_ID"].ToString());
            int iWFID = Convert.ToInt32(dsPreDelete.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());

            // When the action table lacks these columns, every row is marked O and tagged with the
            // run ID before the rows are handed to ByPass.
            if (!odtActWat.Columns.Contains("ROW_STATUS"))
            {
                odtActWat.Columns.Add("ROW_STATUS");
                foreach (DataRow drR in odtActWat.Rows)
                {
                    drR["ROW_STATUS"] = "O";
                }

            }
            if (!odtActWat.Columns.Contains("RUN_ID"))
            {
                odtActWat.Columns.Add("RUN_ID", System.Type.GetType("System.Int32"));
                foreach (DataRow drR in odtActWat.Rows)
                {
                    drR["RUN_ID"] = iRuniD;
                }
            }
            dsDocLayer.Tables.Add(odtActWat);


            DataSet dsTemp1 = new DataSet();
            dsTemp1.Tables.Add(dsDocLayer.Tables[0].Copy());

            DataRow[] drrStage;
            // Only the action rows for the target stage go to ByPass as the second dataset.
            drrStage = dsTemp1.Tables[0].Select("STAGE_ID = " + iNextStageID);
            DataSet dsTemp2 = new DataSet();
            dsTemp2.Merge(drrStage);
            try
            {
                // ByPass runs inside a workflow transaction. A failed ByPass or an exception rolls
                // it back, and a failed commit returns its own code.
                iRetByPassVal = oWF.BeginTrans(ref bInternal, ref sErr);
                if (iRetByPassVal != 1)
                {
                    return iRetByPassVal;
                }
                iRetByPassVal = oWF.ByPass(sByPassComment, iNextStageID, sByPassRule, sRoutingComments,
                    sRedlineComment, Shared.Enumerators.Workflow.WorkflowOperation.Route,
                    ref dsPreDelete, ref dsTemp2, ref sErr, ref sTable);

                if (iRetByPassVal != 1)
                {
                    oWF.RollBack(ref bInternal);
                    return iRetByPassVal;
                }

                iRetByPassVal = oWF.Commit(ref bInternal, ref sErr);
                if (iRetByPassVal != 1)
                {
                    return iRetByPassVal;
                }
            }
            catch (Exception)
            {
                oWF.RollBack(ref bInternal);
                iRetByPassVal = -1;
            }
            return iRetByPassVal;
        }

        /// <summary>
        /// Routes the task to iNextStageID through oWF.RouteOperation with the given comments and
        /// the task's workspace row, then returns Success without inspecting the routing outcome.
        /// </summary>
        private int RoutTask(string sRoutingComments, DataRow oRowSelectTask, int iNextStageID, ref string sErr)
        {
            DataSet doTaskDtl = new DataSet();
            int iTaskID =  Convert.ToInt32(oRowSelectTask["TASK_Id"]);

            DataRow[] drrType;
            drrType = oDsWS.Tables[0].Select("TASK_Id =" + iTaskID);
            // Merging the matched rows gives RouteOperation a dataset that holds only this task's
            // workspace row.
            doTaskDtl.Merge(drrType);
            bool IsHoldDoc = false;

            oWF.RouteOperation(sRoutingComments, 0, iNextStageID, 0, doTaskDtl, true, true, ref IsHoldDoc);
            return (int)(E.ReturnCode_Nucleus.Success);
        }

        /// <summary>
        /// Looks up the revision in the genealogy's series first and falls back to the order's
        /// series, returning 1 or -1 with rsErr set; AddDocumentsToTask calls the other overload.
        /// </summary>
        private int GetRevisionNumber(int iDocGenoKey, string sRevNo, int iOrderID, ref int iRevID, ref string rsErr)
        {
            int iRetVal = -1;
            string sSql = string.Empty;
            int iRevSeriesID = 0;

            try
            {
                string[] sSqlArr = new string[1];
                DataSet dsRevSer = new DataSet();

                sSqlArr[0] = "*,SELECT REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO FROM DP_LEVEL_DOC " +
                                "INNER JOIN  REV_SERIES_DTL_MSTR ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID " +
                                "where DP_LEVEL_DOC.GENO_KEY =" + iDocGenoKey;

                iRetVal = oTools.GetData(oTools.Native, sSqlArr, ref dsRevSer, ref sSql);

                if (iRetVal < 0)
                    throw new Exception(sSql);

                if (dsRevSer != null && dsRevSer.Tables.Count > 0 && dsRevSer.Tables[0].Rows.Count > 0)
                {
                    // An external number not found in the genealogy series is resolved through the
                    // order-series overload below.
                    DataRow[] drRevSer = dsRevSer.Tables[0].Select("EXTERNAL_REV_NO='" + sRevNo + "'");

                    if (drRevSer.Length == 0)
                    {
                        iRetVal = GetRevisionNumber(sRevNo, iOrderID, ref iRevID, ref iRevSeriesID, ref sSql);

                        if (iRetVal < 0)
                            throw new Exception(sSql);
                    }

                    else
                    {
                        iRevID = Convert.ToInt32(drRevSer[0]["INTERNAL_REV_NO"].ToString());
                      
                        iistakordocgeno = 2;

                        iistakordocgeno = 1;
                    }

                }
                else
                {
                    iRetVal = ISValidOrderRevNo(sRevNo, iOrderID, ref sSql);

                    if (iRetVal < 0)
                        throw new Exception(sSql);

                }
                iRetVal = 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
            return iRetVal;
        }

        /// <summary>
        /// Finds the external revision number in the order's revision series and returns its
        /// internal revision number and series ID through the ref arguments. On a match it returns
        /// the GetData result rather than a fixed 1, and AddDocumentsToTask applies the revision
        /// only when that value is 1.
        /// </summary>
        private int GetRevisionNumber(string sRevNo, int iOrderID, ref int iRevID, ref int iRevSeriesID, ref string rsErr)
        {
            int iRetVal = -1;
            string sSql = string.Empty;

            try
            {
                string[] sSqlArr = new string[1];
                DataSet dsRevSer = new DataSet();

                sSqlArr[0] = "*, SELECT ORDER_MASTER.DOC_REV_SERIES_ID, REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO, REV_SERIES_HDR_MST.DESCR "
                    + "FROM ORDER_MASTER "
                    + "INNER JOIN REV_SERIES_DTL_MSTR ON ORDER_MASTER.DOC_REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID "
                    + "INNER JOIN REV_SERIES_HDR_MST ON REV_SERIES_DTL_MSTR.REV_SERIES_ID = REV_SERIES_HDR_MST.REV_SERIES_ID "
                    + "WHERE ORDER_MASTER.ORDER_ID =" + iOrderID +"";

                iRetVal = oTools.GetData(oTools.Native, sSqlArr, ref dsRevSer, ref sSql);

                if (iRetVal < 0)
                    throw new Exception(sSql);

                if (dsRevSer != null && dsRevSer.Tables.Count > 0 && dsRevSer.Tables[0].Rows.Count > 0)
                {
                    // An exact match is required; no match throws the not-found message, which the
                    // catch below returns as -1.
                    DataRow[] drRevSer = dsRevSer.Tables[0].Select("EXTERNAL_REV_NO='" + sRevNo + "'");

                    if (drRevSer.Length == 0)
                    {
                        throw new Exception(MsgManager.GetMessage("M_16895"));
                    }
                    else
                    {
                        iRevID = Convert.ToInt32(drRevSer[0]["INTERNAL_REV_NO"].ToString());
                        // An empty series ID leaves iRevSeriesID unchanged, so the caller's
                        // current value is kept.
                        if(drRevSer[0]["DOC_REV_SERIES_ID"].ToString()!=string.Empty)
                         iRevSeriesID = Convert.ToInt32(drRevSer[0]["DOC_REV_SERIES_ID"].ToString());
                        iistakordocgeno = 2;
                    }
                }
                else
                {
                    // An order without series rows returns -1 with a message and raises no
                    // exception.
                    rsErr = MsgManager.GetMessage("M_6793");
                    iRetVal = -1;
                }
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, " WorkSpace");
                }
                catch { }
            }
            return iRetVal;
        }
        #endregion

        /// <summary>
        /// Replaces the editor's own text with a looked-up message when a cell value is rejected,
        /// for example a sheet count outside 1 to 999999, and closes the editor.
        /// </summary>
        private void gridView4_InvalidValueException(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError;
            e.ErrorText = MsgManager.GetMessage("M_16896");
            gridView4.HideEditor();
        }
        #region To Localize Component
        /// <summary>
        /// Applies this assembly's UI customisation to the form; a failed result or an exception is
        /// ignored and the form opens as designed.
        /// </summary>
        private void Localise()
        {
            CGuiApi localization = new CGuiApi();
            Form frmGo = null;
            string sErrMsg = string.Empty;
            try
            {
                frmGo = this;
                if (localization.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref frmGo, ref sErrMsg) != 1) return;
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Localises the form and then initialises the manager for this module and form; a failed
        /// Initialise result and any exception are both ignored.
        /// </summary>
        private void frmTaskAddDocument_Load(object sender, EventArgs e)
        {
            try
            {
                #region To Localize Component
                Localise();
                #endregion

                #region To Initialize WEI
                CWEIManager _CWEIManager = null;
                object _CReference = null;
                _CWEIManager = new CWEIManager(ref oTools);
                _CReference = this;
                string _sError = string.Empty;
                if (_CWEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref _CReference, ref _sError) != (int)E.ReturnCode_Nucleus.Success)
                {
                }
                #endregion
            }
            catch { }
        }

        #region Dispose

        /// <summary>
        /// Releases the designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskAddDocument));
            this.btnSelectXL = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtExcelName = new System.Windows.Forms.TextBox();
            this.grdAddDocument = new DevExpress.XtraGrid.GridControl();
            this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocumentgenealogy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSheetNo = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riNumericedit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTASK_REVNO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ROUTE_REQ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.STAGE_SELECT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.MESSAGE_NEXT_STAGE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DOC_VALID_SET = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DOC_ADDED_SER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ROUTED_TASK_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnExportResults = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pbWorkInProgress = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.grdAddDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSheetNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riNumericedit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWorkInProgress)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSelectXL
            // 
            resources.ApplyResources(this.btnSelectXL, "btnSelectXL");
            this.btnSelectXL.Name = "btnSelectXL";
            this.btnSelectXL.UseVisualStyleBackColor = true;
            this.btnSelectXL.Click += new System.EventHandler(this.btnSelectXL_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtExcelName
            // 
            resources.ApplyResources(this.txtExcelName, "txtExcelName");
            this.txtExcelName.Name = "txtExcelName";
            // 
            // grdAddDocument
            // 
            resources.ApplyResources(this.grdAddDocument, "grdAddDocument");
            this.grdAddDocument.MainView = this.gridView4;
            this.grdAddDocument.Name = "grdAddDocument";
            this.grdAddDocument.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riNumericedit,
            this.rpiSheetNo});
            this.grdAddDocument.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView4});
            // 
            // gridView4
            // 
            this.gridView4.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcTaskName,
            this.gcDocumentgenealogy,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10,
            this.gridColumn11,
            this.gridColumn12,
            this.gridColumn13,
            this.gridColumn1,
            this.gcTASK_REVNO,
            this.ROUTE_REQ,
            this.STAGE_SELECT,
            this.MESSAGE_NEXT_STAGE,
            this.DOC_VALID_SET,
            this.DOC_ADDED_SER,
            this.ROUTED_TASK_ROUT});
            this.gridView4.GridControl = this.grdAddDocument;
            this.gridView4.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gridView4.Name = "gridView4";
            this.gridView4.OptionsCustomization.AllowColumnMoving = false;
            this.gridView4.OptionsCustomization.AllowFilter = false;
            this.gridView4.OptionsCustomization.AllowSort = false;
            this.gridView4.OptionsView.ColumnAutoWidth = false;
            this.gridView4.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView4.OptionsView.ShowGroupPanel = false;
            this.gridView4.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.gridView4_InvalidValueException);
            // 
            // gcTaskName
            // 
            resources.ApplyResources(this.gcTaskName, "gcTaskName");
            this.gcTaskName.FieldName = "TASK_NAME";
            this.gcTaskName.MinWidth = 105;
            this.gcTaskName.Name = "gcTaskName";
            this.gcTaskName.OptionsColumn.AllowEdit = false;
            this.gcTaskName.OptionsFilter.AllowAutoFilter = false;
            this.gcTaskName.OptionsFilter.AllowFilter = false;
            // 
            // gcDocumentgenealogy
            // 
            resources.ApplyResources(this.gcDocumentgenealogy, "gcDocumentgenealogy");
            this.gcDocumentgenealogy.FieldName = "DOC_GENEALOGY_STRING";
            this.gcDocumentgenealogy.MinWidth = 150;
            this.gcDocumentgenealogy.Name = "gcDocumentgenealogy";
            this.gcDocumentgenealogy.OptionsColumn.AllowEdit = false;
            this.gcDocumentgenealogy.OptionsFilter.AllowAutoFilter = false;
            this.gcDocumentgenealogy.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "DOC_NO";
            this.gridColumn5.MinWidth = 110;
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn5.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "DESCR";
            this.gridColumn6.MinWidth = 135;
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn6.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "REV_NO";
            this.gridColumn7.MinWidth = 90;
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn7.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn8
            // 
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.FieldName = "CLIENT_DOC_NO";
            this.gridColumn8.MinWidth = 100;
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn8.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.FieldName = "VENDOR_DOC_NO";
            this.gridColumn9.MinWidth = 100;
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowEdit = false;
            this.gridColumn9.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn9.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn10
            // 
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.ColumnEdit = this.rpiSheetNo;
            this.gridColumn10.FieldName = "SHEET_NUMBER";
            this.gridColumn10.MaxWidth = 15;
            this.gridColumn10.MinWidth = 75;
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn10.OptionsFilter.AllowFilter = false;
            // 
            // rpiSheetNo
            // 
            resources.ApplyResources(this.rpiSheetNo, "rpiSheetNo");
            this.rpiSheetNo.MaxLength = 15;
            this.rpiSheetNo.Name = "rpiSheetNo";
            // 
            // gridColumn11
            // 
            resources.ApplyResources(this.gridColumn11, "gridColumn11");
            this.gridColumn11.ColumnEdit = this.riNumericedit;
            this.gridColumn11.FieldName = "NUMBER_OF_SHEETS";
            this.gridColumn11.MinWidth = 75;
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn11.OptionsFilter.AllowFilter = false;
            // 
            // riNumericedit
            // 
            resources.ApplyResources(this.riNumericedit, "riNumericedit");
            this.riNumericedit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riNumericedit.MaxLength = 15;
            this.riNumericedit.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.riNumericedit.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.riNumericedit.Name = "riNumericedit";
            // 
            // gridColumn12
            // 
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.FieldName = "FILE_PATH";
            this.gridColumn12.MinWidth = 250;
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn12.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn13
            // 
            resources.ApplyResources(this.gridColumn13, "gridColumn13");
            this.gridColumn13.FieldName = "ERRORS";
            this.gridColumn13.MinWidth = 250;
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.OptionsColumn.AllowEdit = false;
            this.gridColumn13.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn13.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn1.OptionsFilter.AllowFilter = false;
            // 
            // gcTASK_REVNO
            // 
            resources.ApplyResources(this.gcTASK_REVNO, "gcTASK_REVNO");
            this.gcTASK_REVNO.FieldName = "TASK_REVNO";
            this.gcTASK_REVNO.Name = "gcTASK_REVNO";
            this.gcTASK_REVNO.OptionsFilter.AllowAutoFilter = false;
            this.gcTASK_REVNO.OptionsFilter.AllowFilter = false;
            // 
            // ROUTE_REQ
            // 
            resources.ApplyResources(this.ROUTE_REQ, "ROUTE_REQ");
            this.ROUTE_REQ.FieldName = "ROUTE_REQ";
            this.ROUTE_REQ.Name = "ROUTE_REQ";
            this.ROUTE_REQ.OptionsColumn.AllowEdit = false;
            // 
            // STAGE_SELECT
            // 
            resources.ApplyResources(this.STAGE_SELECT, "STAGE_SELECT");
            this.STAGE_SELECT.FieldName = "STAGE_SELECT";
            this.STAGE_SELECT.Name = "STAGE_SELECT";
            this.STAGE_SELECT.OptionsColumn.AllowEdit = false;
            // 
            // MESSAGE_NEXT_STAGE
            // 
            resources.ApplyResources(this.MESSAGE_NEXT_STAGE, "MESSAGE_NEXT_STAGE");
            this.MESSAGE_NEXT_STAGE.FieldName = "MESSAGE_NEXT_STAGE";
            this.MESSAGE_NEXT_STAGE.Name = "MESSAGE_NEXT_STAGE";
            // 
            // DOC_VALID_SET
            // 
            resources.ApplyResources(this.DOC_VALID_SET, "DOC_VALID_SET");
            this.DOC_VALID_SET.FieldName = "DOC_VALID_SET";
            this.DOC_VALID_SET.Name = "DOC_VALID_SET";
            // 
            // DOC_ADDED_SER
            // 
            resources.ApplyResources(this.DOC_ADDED_SER, "DOC_ADDED_SER");
            this.DOC_ADDED_SER.FieldName = "DOC_ADDED_SER";
            this.DOC_ADDED_SER.Name = "DOC_ADDED_SER";
            // 
            // ROUTED_TASK_ROUT
            // 
            resources.ApplyResources(this.ROUTED_TASK_ROUT, "ROUTED_TASK_ROUT");
            this.ROUTED_TASK_ROUT.FieldName = "ROUTED_TASK_ROUT";
            this.ROUTED_TASK_ROUT.Name = "ROUTED_TASK_ROUT";
            // 
            // btnExportResults
            // 
            resources.ApplyResources(this.btnExportResults, "btnExportResults");
            this.btnExportResults.Name = "btnExportResults";
            this.btnExportResults.UseVisualStyleBackColor = true;
            this.btnExportResults.Click += new System.EventHandler(this.btnExportResults_Click);
            // 
            // btnValidate
            // 
            resources.ApplyResources(this.btnValidate, "btnValidate");
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pbWorkInProgress
            // 
            resources.ApplyResources(this.pbWorkInProgress, "pbWorkInProgress");
            this.pbWorkInProgress.Name = "pbWorkInProgress";
            this.pbWorkInProgress.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtExcelName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnSelectXL);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Controls.Add(this.btnImport);
            this.panel2.Controls.Add(this.btnExportResults);
            this.panel2.Controls.Add(this.btnValidate);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pbWorkInProgress);
            this.panel3.Controls.Add(this.grdAddDocument);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // frmTaskAddDocument
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "frmTaskAddDocument";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmTaskAddDocument_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdAddDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSheetNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riNumericedit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWorkInProgress)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
