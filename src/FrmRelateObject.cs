/*
 * Lets a user attach documents, parts, BOMs or other tasks to one work breakdown task as linked or
 * referred related items, either by creating a new object or by picking existing ones. Load builds
 * the object-type list and restores the last object type, relation and mode from a per-user XML
 * cache, and the radio and combo handlers keep only the allowed combinations enabled. The select
 * button runs security and workflow checks, calls Select_Object to load the chosen objects' detail
 * rows into oDsLocal, may copy the task's INT_STATUS_CODE onto linked documents, and then
 * Add_selected_object sends the relations to the task gateway and merges the rows into the
 * caller's data set. The fields oDsLocal, iObjID, iRet and sErr carry results from one step to the
 * next, and the caller must set the public fields before the form loads because Load and
 * Select_Object read them. Closing the form writes the cache back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PartMaster;
using Shared;
using Nucleus_GateWay;
using Document;
using WMsg;
using Utilities;
using Search;
using WSecurity;
using System.IO;
using WBizLogics;
using MOM;
using EPCBL;
using LevelManager;
using Workflow;
using cWorkFlow = Workflow.cWorkFlow;

namespace WorkBreakdown
{
    /// <summary>
    /// Form holding the relate-objects flow. Besides the constructor arguments it depends on many
    /// public fields (document numbers, genealogy keys, revision data, task flags) that the caller
    /// assigns before showing it. Some of them, such as iDocGen, sUserRevisionNo, iRevisionNo and
    /// bAddTaskRelatedDoc, are rewritten by the form and can be read back afterwards.
    /// </summary>
    public class frmRelateObject : Form
    {
        private GroupBox groupBox1;
        private NumericUpDown updWeightage;
        private Panel panel3;
        private RadioButton rbtNew;
        private RadioButton rbtFromWrench;
        private Panel panel2;
        private RadioButton rbtLink;
        private RadioButton rbtRefer;
        private Label label4;
        private RadioButton rbtnSingle;
        private RadioButton rbtnMultiple;
        private Label label5;
        private Label label3;
        private Label label2;
        private ComboBox cboObjectType;
        private Label label1;
        private Button cmdCancel;
        private Button btnSelect;
        private GroupBox groupBox2;
        /// <summary>
        /// Shared application toolkit received by reference from the caller; every data query,
        /// message lookup, status-bar text and error log in this form goes through it, and each
        /// helper object below is built from this same instance.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Task revision number from the constructor; it is only used when Add_selected_object
        /// writes the history log entry for each added item.
        /// </summary>
        private int iTaskRevNo;
        /// <summary>
        /// Return code shared by several methods instead of being local: Select_Object,
        /// SelectNewPart and ShowPartSearch all write it, and Select_Object later tests whatever
        /// value the helpers left behind, so a helper that returns before its call leaves the
        /// previous code in place.
        /// </summary>
        private int iRet;
        /// <summary>
        /// Stays -1 until the parameterised constructor stores the task id; every gateway call,
        /// security check and query in the form is scoped to this task.
        /// </summary>
        private int iTaskID = -1;
        /// <summary>
        /// Object id of a single newly created item, filled by reference by the document and BOM
        /// calls. Zero means nothing has been picked yet; cboObjectType_SelectedIndexChanged resets
        /// it, and Add_selected_object reuses it for each row of oDsLocal in turn.
        /// </summary>
        private int iObjID;
        /// <summary>
        /// After construction this holds Correspondence or FinalObject and nothing else; most
        /// branches in Load, Select_Object and Add_selected_object are keyed on it.
        /// </summary>
        private Shared.Enumerators.WorkBreakdown.ObjectType eObject;
        /// <summary>
        /// Set to 1 in Load when the task has a workflow; cboRelation_SelectedIndexChanged treats
        /// any value above 0 like a document task and locks the object type to the first entry
        /// while Link is chosen.
        /// </summary>
        private int iPreventActionItem = -1;
        /// <summary>
        /// Workflow helper built in the constructor from oTools; used to test whether the task has
        /// a workflow and to fetch the server date before a save.
        /// </summary>
        private WBSFunctions oWFTools;
        private string sErr = "";
        private string sMessage = "";
        private int iActionItemPercentage = 0;
        private DataSet oDsDocCategory;
        /// <summary>
        /// Workflow entry data handed to CheckEntryStillThere when the form is opened with
        /// iIsCalledFromWS set to 1; a return of -1 from that check closes the form.
        /// </summary>
        private DataSet oDsWorkflow;
        /// <summary>
        /// Keeps the genealogy key that was in iDocGen before a Refer selection replaced it with
        /// the cached genealogy key, so a later Link selection in the same form can put that key
        /// back. Zero means nothing has been parked yet.
        /// </summary>
        private int iLinkDocGen = 0;
        /// <summary>
        /// Holds the caller's own data set, received by reference: rows imported into its first
        /// table by Add_selected_object appear on the caller's side, and on a failed save the
        /// matching rows are removed from it again.
        /// </summary>
        private DataSet oDsObjectsOriginal = new DataSet();
        /// <summary>
        /// Detail rows of the objects chosen in the current selection, one row per object with at
        /// least OBJECT_ID and INT_REV_NO. It is set to null before each selection and on every
        /// object-type change so rows from an earlier pick are never saved a second time.
        /// </summary>
        private DataSet oDsLocal = new DataSet();
        /// <summary>
        /// Resource data set passed in by the caller; Select_Object sets this reference to null
        /// whenever a selection fails.
        /// </summary>
        private DataSet oDsResources = new DataSet();
        /// <summary>
        /// Tasks returned by the task search; only their TASK_ID column is read, to build the id
        /// list for GetObjectDetails.
        /// </summary>
        private DataSet oDsItem = null;
        /// <summary>
        /// Part genealogy key, also exposed through iPart_geno_key. A value above 0 narrows
        /// new-part, new-BOM and part or BOM searches to that genealogy; the default -1 leaves them
        /// unrestricted.
        /// </summary>
        private int iPartGenoKey = -1;
        /// <summary>
        /// The public fields from here on are inputs the caller assigns after construction and
        /// before showing the form; Select_Object and AddMultipleDocuments read them when they
        /// build document rows.
        /// </summary>
        public int iOrderID;
        public int iTaskCategory;
        public int iTaskType;
        /// <summary>
        /// True when the task itself is a document task. It changes which Add_InWBS overloads are
        /// used, makes non-document tasks start on Refer in some cases, and locks the
        /// single/multiple choice when a sheet number is known.
        /// </summary>
        public bool bIsDocumentTask;
        public bool bIsCorrespondance;
        public string sDocNo;
        public string sVendorDocNo;
        public string sClientDocNo;
        public string sAppReqCode;
        public string sAppReqDesc;
        /// <summary>
        /// Document genealogy key of the task. Select_Object may replace it during a Refer
        /// selection with the cached genealogy key and puts the original back in its finally block
        /// when that original was above 0.
        /// </summary>
        public int iDocGen;
        public string sDocGenealogyString;
        /// <summary>
        /// Set to 1 by callers opening the form from a workspace; it makes Select_Object verify
        /// that the workflow entry still exists before adding anything.
        /// </summary>
        public int iIsCalledFromWS;
        private DataSet oDs = new DataSet();
        /// <summary>
        /// Search parameters from the caller, passed unchanged to the task search.
        /// </summary>
        private DataSet oDsParams = new DataSet();
        /// <summary>
        /// Area, system and origin codes set through the AreaCode, SystemCode and SOriginName
        /// properties; Select_Object writes them into the field map handed to the document tools
        /// when a new document is created.
        /// </summary>
        private string sArea_Code = string.Empty;
        private string sSystem_Code = string.Empty;
        private string sOriginName = string.Empty;
        /// <summary>
        /// When true, Link is disabled and the object type is locked to the first entry, so only
        /// referred items of that type can be added.
        /// </summary>
        bool IsDisableLinkedDocument = false;
        /// <summary>
        /// Per-user XML file remembering the last object type index, relation and mode; Load reads
        /// it for FinalObject relations and FormClosing rewrites it on every close.
        /// </summary>
        private string sCacheFileName = Application.LocalUserAppDataPath + "\\Cache\\TaskLinkedObjectSelection.xml";
        /// <summary>
        /// Created on the first document selection and reused on later clicks in the same form.
        /// </summary>
        private Nucleus_GateWay.cSecurity oNucSecurity = null;
        /// <summary>
        /// Last gateway result; it starts as UnExpectedReturnCode so a check that never runs does
        /// not read as success.
        /// </summary>
        private Shared.NucleusEnumerators.ReturnCode_Nucleus eSuccess = Shared.NucleusEnumerators.ReturnCode_Nucleus.UnExpectedReturnCode;

        /// <summary>
        /// Copied from the document tools or the bulk document window after an add. When it is true
        /// and rows were selected, btnSelect_Click skips Add_selected_object and closes the form
        /// with OK; when it is false and an add attempt was counted, Select_Object marks the
        /// selection as failed.
        /// </summary>
        public bool bAddTaskRelatedDoc = false;
        /// <summary>
        /// Number of add attempts reported by the document tools after the last Add_InWBS call.
        /// </summary>
        public int AddTaskRelatedDocAttemptCount = 0;
        /// <summary>
        /// Set by Add_selected_object once ManageTask has saved the related items.
        /// </summary>
        private bool bRelatedItemsSaved = false;

        #region TaskRevisionData for Tasker Documents
        /// <summary>
        /// Revision data for document tasks; Select_Object passes these fields to
        /// DocumentTaskRevsionData, then overwrites iRevisionNo with INT_REV_NO of the first
        /// returned row, or -1 when no row came back.
        /// </summary>
        public string sSheetNo = string.Empty;
        public int iRevisionNo = -1;
        public string sUserRevisionNo = "";
        public int iMajorRevision = -1;
        public int iMinorRevision = -1;
        /// <summary>
        /// Workflow team of the task. Above 0 it turns on workflow mode for linked documents and
        /// triggers the confirmation prompt in btnSelect_Click when a document is referred.
        /// </summary>
        public int iWFTeamID = -1;
        /// <summary>
        /// A value of 1 marks a summary task: Load and the object-type handler then force Refer and
        /// disable both relation buttons.
        /// </summary>
        public int iSummary_Task = 0;
        /// <summary>
        /// Same value as iPartGenoKey; passed to the BOM search to restrict it.
        /// </summary>
        public int iPart_geno_key
        {
            get { return iPartGenoKey; }
            set { iPartGenoKey = value; }
        }
        #endregion

        /// <summary>
        /// Reset to 0 at the start of each save in Add_selected_object.
        /// </summary>
        public int iStatusUpdationMethod = 0;
        public int iSuccessDragDrop = -1;
        /// <summary>
        /// When non-empty on a document task with single selection, Select_Object first tries
        /// AssignDocumentProperties with this file and only calls Add_InWBS if that does not return
        /// 1; the path is also passed on to every Add_InWBS overload.
        /// </summary>
        public string sAddDocFilePath = string.Empty;
        public Shared.Enumerators.AddFileType eAddFileType = Shared.Enumerators.AddFileType.FileSystem;

        bool isShowMessage = false;
        int iShowMessage = -1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Numeric values stored in the RELATION column of the selection cache; Load reads "0" back
        /// as Link and any other value as Refer.
        /// </summary>
        enum Relation
        { 
            Link=0,
            Refer=1,        
        }
        /// <summary>
        /// Numeric values stored in the MODE column of the selection cache; Load reads "0" back as
        /// New and any other value as selecting existing objects.
        /// </summary>
        enum ModeOfObject
        { 
            New=0,
            ExistingFromWrench=1,
        }
        enum RelationMode
        { 
            Manual =0,
            Automatic= 1,
        }
        
        /// <summary>
        /// Builds the controls only: oTools, the workflow helper and the task id stay unset, and
        /// the parameterised constructor is the one that supplies them.
        /// </summary>
        public frmRelateObject()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Stores the tools, task identity and the caller's data sets by reference, maps the
        /// relation type to FinalObject or Correspondence, and preselects Link and New for the
        /// first Load.
        /// </summary>
        public frmRelateObject(ref Shared.Tools roTools, int iTask_ID, int iTask_Rev_No, Shared.Enumerators.WorkBreakdown.ObjectType eRelationType, ref DataSet roDsObjects,ref DataSet oDsRes,ref DataSet oDsParam)
        {
            //Initialises all the neccessary components required for this (popup GUI)module.
            InitializeComponent();

            oTools = roTools;
            iTaskID = iTask_ID;
            iTaskRevNo = iTask_Rev_No;
            // The callers pass Document (task dialog), TASK (WBS, workspace) or WBS (drop on the WBS): each relates
            // documents, parts, BOMs or tasks, which is what this window calls FinalObject.
            eObject = eRelationType == Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence ? eRelationType : Shared.Enumerators.WorkBreakdown.ObjectType.FinalObject;
            // Keeps the caller's reference rather than copying it, which is why added and
            // rolled-back rows show up in the caller's data set.
            oDsObjectsOriginal = roDsObjects;
            oDsResources = oDsRes;
            oWFTools = new WBSFunctions(ref oTools);

            rbtLink.Checked = true;    
            this.rbtNew.Checked = true;
            oDsParams = oDsParam;         
          
        }

        /// <summary>
        /// Area code written as the AREA_CODE field when a new document is created for the task.
        /// </summary>
        public string AreaCode
        {
            get {return sArea_Code;}
            set {sArea_Code = value;}
        }
        /// <summary>
        /// System code written as the SYSTEM_CODE field when a new document is created for the
        /// task.
        /// </summary>
        public string SystemCode
        {
            get {return sSystem_Code;}
            set {sSystem_Code = value;}
        }
        /// <summary>
        /// Exposes IsDisableLinkedDocument; it must be set before Load, which reads it to enable or
        /// disable Link and the object-type list.
        /// </summary>
        public bool DisableLinkedDocument
        {
            get { return IsDisableLinkedDocument; }
            set { IsDisableLinkedDocument = value; }
        }

        /// <summary>
        /// Origin name written as the ORGIN_NAME_CODE field when a new document is created for the
        /// task.
        /// </summary>
        public string SOriginName
        {
            get { return sOriginName; }
            set { sOriginName = value; }
        }
        #region Function used to validate if the selection of the object is valid

        /// <summary>
        /// Collects the objects the user picks for the current object type into oDsLocal, creating
        /// them first when New is chosen, but saves no relation; btnSelect_Click passes the result
        /// to Add_selected_object. iSelectStatus keeps the caller's value on success and becomes -1
        /// on failure; several early returns leave it unchanged with oDsLocal empty, which the
        /// caller treats as nothing chosen. Errors are shown, logged and swallowed here, never
        /// rethrown.
        /// </summary>
        private void Select_Object(ref int iSelectStatus)
        {
            int iLocalDocGen = 0;
            string sLocalDocNo = string.Empty;
            string sLocalClientDocNo = string.Empty;
            string sLocalVendorDocNo = string.Empty;
            string sLocalSheetNo = string.Empty;
            string sLocalAppReqCode = string.Empty;
            int iRelatedObjID = 0;
            int iWFMode = 0;
            bool bCurUsrInActStage = false;
            // Receives the user's answer from the remember-message dialog; only true lets a
            // non-document task continue with Link.
            bool bSetDefault = false;
                        
            Utilities.DocumentTools oUtils = new Utilities.DocumentTools(ref oTools);
            cWorkFlow oWF;
            WBS oWBS = new WBS(ref oTools);
            Document.DocumentTools oDTools;
            // Local field map (FIELD_NAME to VALUE) for new documents; it hides the class field of
            // the same name, and in the branch for existing documents the same variable receives
            // the documents picked by Get_Documents.
            DataSet oDs = new DataSet();
            DataRow oRow = null;  
            DataSet oAffectedTasksList = new DataSet();
            // Bulk-add results; it stays an empty data set on the single path, so the merge step
            // further down adds nothing there.
            DataSet oDsDocGenRev = new DataSet();
            int iLocalApprovalStatus = 0;
            int iLocalRevNo = 0;
            LevelTools oLevel= new LevelTools(ref oTools);
            DataTable oDtGenoData = new DataTable();
            bool bConfirmed = false;
            try
            {
                //Gets the inputs
                iLocalDocGen = this.iDocGen;
                // Snapshot of the caller's document identifiers. The Refer path clears the public
                // fields before calling the document tools, and the finally block copies back
                // every value that was non-empty here, so the form keeps its identifiers for the
                // next click.
                sLocalDocNo = this.sDocNo;
                sLocalClientDocNo = this.sClientDocNo;
                sLocalVendorDocNo = this.sVendorDocNo;
                sLocalSheetNo = this.sSheetNo;
                sLocalAppReqCode = this.sAppReqCode;
                

                //Assigns the value
                if (rbtLink.Checked)
                    iLocalApprovalStatus = 0;
                else
                    iLocalApprovalStatus = 1;

                // With the approval status just chosen (0 for Link, 1 for Refer, passed on as the
                // link type), the revision flag is 0 for a single selection and 1 for multiple;
                // the task search receives it unchanged.
                if (rbtnSingle.Checked)
                    iLocalRevNo = 0;
                else
                    iLocalRevNo = 1;

                // A non-document task asked to Link must first pass a confirmation dialog that can
                // be remembered; a negative return or an unconfirmed answer ends the selection
                // quietly, with iSelectStatus unchanged and oDsLocal still empty.
                if (!bIsDocumentTask && iLocalApprovalStatus == 0)
                {
                    iRet = oUtils.ShowRememberMessage(false, Shared.Enumerators.MessagesDialog.MessageType.TaskThroughLinkedItemThroughAreaSystemIso, ref bSetDefault);
                    if (iRet < 0)
                        return;
                    if (!bSetDefault)
                        return;
                }

                // Compared exactly, case included, against the enum name, while the other object
                // types below are compared in upper case.
                if (cboObjectType.Text.ToString() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Task))
                {
                    this.oTools.Msg(WMsg.MsgManager.GetMessage("M_16807"));
                    Cursor.Current = Cursors.WaitCursor;
                    oDsItem = new DataSet();
                    
                    CommomSearch oSearch = new CommomSearch(ref oTools);
                    
                    // Opens the task search for this task; iLocalRevNo decides single or multiple
                    // selection, and the chosen tasks land in oDsItem.
                    iRet = oSearch.Get_Task(ref oDsItem, iLocalRevNo, iTaskID, ref sErr, ref oDsParams);

                    if (iRet == 1)
                    {
                        if (oDsItem == null ||
                                oDsItem.Tables.Count == 0 ||
                                oDsItem.Tables[0].Rows.Count == 0)
                        {
                            return;
                        }
                        else
                        {
                            // Joins the TASK_ID values with commas: rows 12 and 15 give "12,15,"
                            // and trimming the last character gives "12,15". The row check above
                            // guarantees at least one id, so the trim never runs on an empty
                            // string.
                            string sTasks = string.Empty;

                            foreach (DataRow Row in oDsItem.Tables[0].Rows)
                            {
                                sTasks = sTasks + Row["TASK_ID"].ToString() + ",";
                            }
                            sTasks = sTasks.Substring(0, sTasks.Length - 1);

                            // Loads uniform detail rows for all chosen tasks into oDsLocal; the
                            // result code is left in iRet without a further check in this branch.
                            iRet = oWBS.GetObjectDetails(sTasks, Shared.NucleusEnumerators.Nucleus_Objects.Task, ref oDsLocal, ref sErr);
                        }
                    }
                }
                else if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Document).ToUpper())
                {                    
                    // Documents: New creates one or several documents through the document tools,
                    // existing ones are picked through Get_Documents, and Correspondence creates a
                    // correspondence document.
                    this.oTools.Msg(WMsg.MsgManager.GetMessage("M_16808"));
                    Cursor.Current = Cursors.WaitCursor;

                    oWF = new cWorkFlow(ref oTools);
                    oDTools = new Document.DocumentTools(ref oTools);
                    // Tells the document tools the call comes from a task's related-items dialog;
                    // it is set again before the search for existing documents.
                    oDTools.bFromTaskRelatedItem = true;
                    if (eObject == Shared.Enumerators.WorkBreakdown.ObjectType.FinalObject)
                    {
                        // Opened from a workspace: if the workflow entry has gone, the user is
                        // warned, the form closes and the selection reports -1.
                        if (iIsCalledFromWS == 1)
                        {
                            iRet = oWF.CheckEntryStillThere(oDsWorkflow, ref sErr);
                            if (iRet == -1)
                            {
                                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3720"), 2100291, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.Close();
                                iSelectStatus = -1;
                                return;
                            }

                        }
                        // Workflow mode 1 is passed to the document tools as the prevent-workflow
                        // argument. It is switched on only for Link, either when the task has a
                        // workflow or when a workflow team was supplied; Refer leaves it 0.
                        if (oWFTools.HasWorkflow(iTaskID, false) == 1 && rbtLink.Checked)
                            iWFMode = 1;

                        if (iWFMode == 0 && iWFTeamID>0 && rbtLink.Checked)
                            iWFMode = 1;

                        if (rbtNew.Checked)
                        {
                            // Refer: the task's genealogy key is parked in iLinkDocGen (only while
                            // nothing is parked) and iDocGen is replaced by the cached genealogy
                            // key, or stays -1 when none exists. Example: iDocGen 40 and
                            // iLinkDocGen 0 give iLinkDocGen 40 and iDocGen -1, then the cached
                            // key if found; the finally block puts 40 back afterwards.
                            if (iLocalApprovalStatus == 1)
                            {
                                if (iLinkDocGen == 0)
                                    iLinkDocGen = iDocGen;
                                iDocGen = -1;
                                GetGeneologyCachedOperationOnAdd(ref iDocGen);
                            }
                            else if (iLocalApprovalStatus == 0)
                            {
                                // Link: when iDocGen holds no key (0 or -1) but a key was parked
                                // by an earlier Refer in this form, the parked key is used again.
                                if (iDocGen <= 0)
                                {
                                    if (iLinkDocGen != 0)
                                    {
                                        iDocGen = iLinkDocGen;
                                    }
                                }
                            }

                            // Still -1 means no usable key: a non-document task uses 0, and a
                            // linked document task falls back to the parked key.
                            if (iDocGen == -1 && !bIsDocumentTask)
                            {
                                iDocGen = 0;
                            }
                            else if ((iDocGen == -1) && bIsDocumentTask && (iLocalApprovalStatus == 0))
                            {
                                iDocGen = iLinkDocGen;
                            }

                            #region Area & System Code
                            // Builds the field map once, keyed on FIELD_NAME so Rows.Find can
                            // locate each field; the two AcceptChanges calls commit the schema and
                            // then the key.
                            if (oDs == null || oDs.Tables.Count == 0)
                            {
                                oDs.Tables.Add();
                                oDs.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                                oDs.Tables[0].Columns.Add("VALUE", typeof(string));
                                oDs.AcceptChanges();
                                oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["FIELD_NAME"] };
                                oDs.AcceptChanges();
                            }
                            // Each of the four fields below is updated if it already exists and
                            // added otherwise, so repeated runs never create duplicate keys; Find
                            // returns null for a missing key.
                            oRow = oDs.Tables[0].Rows.Find("AREA_CODE");
                            if (oRow != null)
                            {
                                oRow["VALUE"] = this.sArea_Code;
                                oDs.AcceptChanges();
                            }
                            else
                            {
                                DataRow oR2 = oDs.Tables[0].NewRow();
                                oR2["FIELD_NAME"] = "AREA_CODE";
                                oR2["VALUE"] = this.sArea_Code;
                                oDs.Tables[0].Rows.Add(oR2);
                                oDs.AcceptChanges();
                            }
                            oRow = oDs.Tables[0].Rows.Find("SYSTEM_CODE");
                            if (oRow != null)
                            {
                                oRow["VALUE"] = this.sSystem_Code;
                                oDs.AcceptChanges();
                            }
                            else
                            {
                                DataRow oR2 = oDs.Tables[0].NewRow();
                                oR2["FIELD_NAME"] = "SYSTEM_CODE";
                                oR2["VALUE"] = this.sSystem_Code;
                                oDs.Tables[0].Rows.Add(oR2);
                                oDs.AcceptChanges();
                            }
                            oRow = oDs.Tables[0].Rows.Find("ORGIN_NAME_CODE");
                            if (oRow != null)
                            {
                                oRow["VALUE"] = this.SOriginName;
                                oDs.AcceptChanges();
                            }
                            else
                            {
                                DataRow oR2 = oDs.Tables[0].NewRow();
                                oR2["FIELD_NAME"] = "ORGIN_NAME_CODE";
                                oR2["VALUE"] = this.SOriginName;
                                oDs.Tables[0].Rows.Add(oR2);
                                oDs.AcceptChanges();
                            }

                            oRow = oDs.Tables[0].Rows.Find("APP_REQ_CODE");
                            if (oRow != null)
                            {
                                oRow["VALUE"] = this.sAppReqCode;
                                oDs.AcceptChanges();
                            }
                            else
                            {
                                DataRow oR2 = oDs.Tables[0].NewRow();
                                oR2["FIELD_NAME"] = "APP_REQ_CODE";
                                oR2["VALUE"] = this.sAppReqCode;
                                oDs.Tables[0].Rows.Add(oR2);
                                oDs.AcceptChanges();
                            }                            

                            #endregion
                            // Refer creates a separate document, so the task's document number,
                            // client and vendor numbers, sheet and approval code are blanked
                            // before the add; the finally block restores the non-empty numbers
                            // afterwards.
                            if (iLocalApprovalStatus == 1)
                            {
                                sDocNo = string.Empty;
                                sClientDocNo = string.Empty;
                                sVendorDocNo = string.Empty;
                                sSheetNo = string.Empty;
                                sAppReqCode = string.Empty;
                            }

                            // Document task. Single selection adds one document through Add_InWBS,
                            // multiple selection goes through the bulk document window.
                            if (bIsDocumentTask )
                            {
                                if (rbtnSingle.Checked)
                                {
                                    // With a file path, the inheritance row lets
                                    // AssignDocumentProperties attach the file with the task's
                                    // numbers, link type, order, task and workflow flag; a return
                                    // of 1 counts as success and skips Add_InWBS entirely.
                                    if (sAddDocFilePath.Length > 0)
                                    {
                                        DataSet oDsInherit = new DataSet();
                                        oDsInherit = oDTools.AdditionalDocInformationSchema();
                                        if(oDsInherit!=null)
                                        {
                                            DataRow oTempRow = oDsInherit.Tables[0].NewRow();
                                            oTempRow["DOC_NO"] = sDocNo;
                                            oTempRow["CLIENT_DOC_NO"] = sClientDocNo;
                                            oTempRow["VENDOR_DOC_NO"] = sVendorDocNo;
                                            oTempRow["SHEET_NO"] = sSheetNo;
                                            oTempRow["PREVENT_WF"] = iWFMode;
                                            oTempRow["LINK_TYPE"] = iLocalApprovalStatus;
                                            oTempRow["ORDER_ID"] = this.iOrderID;
                                            oTempRow["TASK_ID"] = this.iTaskID;

                                            oTempRow["IS_TASKDOCUMENT"] = 1;
                                            oTempRow["PREVENT_WF"] = iWFMode;
                                            oTempRow["APP_REQ_CODE"] = sAppReqCode;

                                            oDsInherit.Tables[0].Rows.Add(oTempRow);
                                            oDsInherit.AcceptChanges();
                                        }

                                        // iObjID is filled by reference here as well, so the
                                        // object-id checks after the add work the same for both
                                        // routes.
                                        if (oDTools.AssignDocumentProperties(iDocGen, ref iObjID, this.sDocNo, this.sAddDocFilePath, eAddFileType, oDsInherit, ref sErr) == 1)
                                            iRet = 1;
                                        else
                                        {
                                         
                                        // Fallback when AssignDocumentProperties did not return 1.
                                        // Refer uses the field-map overload, because the document
                                        // numbers were blanked above.
                                        if (iLocalApprovalStatus == 1)
                                        {
                                            iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, iLocalApprovalStatus, iDocGen,bIsCorrespondance, iWFMode, ref sErr, oDs, sClientDocNo, sVendorDocNo, this.sAddDocFilePath);
                                            // After every Add_InWBS call the attempt count is
                                            // copied; if the form's bAddTaskRelatedDoc is false
                                            // and at least one attempt was counted, the selection
                                            // is marked -1, which stops btnSelect_Click from going
                                            // on to save.
                                            AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                            if (!bAddTaskRelatedDoc)
                                            {
                                                if (AddTaskRelatedDocAttemptCount > 0)
                                                {
                                                    iSelectStatus = -1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Link chooses the overload by sDocNo: a non-empty
                                            // number selects the overload carrying revision data
                                            // and explicit numbers, an empty one selects the
                                            // field-map overload.
                                            if (iDocGen > 0 && this.sDocNo != "")
                                            {
                                                iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, new Document.DocumentTools.DocumentTaskRevsionData(this.iRevisionNo, this.iMajorRevision, this.iMinorRevision, this.sUserRevisionNo), iLocalApprovalStatus, iDocGen, this.sDocNo, sClientDocNo, sVendorDocNo, sSheetNo, bIsCorrespondance, iWFMode, this.sAddDocFilePath, ref sErr);
                                                AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                                if (!bAddTaskRelatedDoc)
                                                {
                                                    if (AddTaskRelatedDocAttemptCount > 0)
                                                    {
                                                        iSelectStatus = -1;
                                                    }
                                                }
                                            }
                                            else if (iDocGen > 0 && this.sDocNo == "")
                                            {
                                                iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, iLocalApprovalStatus, iDocGen, bIsCorrespondance, iWFMode, ref sErr, oDs, sClientDocNo, sVendorDocNo, this.sAddDocFilePath);
                                                AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                                if (!bAddTaskRelatedDoc)
                                                {
                                                    if (AddTaskRelatedDocAttemptCount > 0)
                                                    {
                                                        iSelectStatus = -1;
                                                    }
                                                }
                                            }
                                            else if (this.sDocNo == "")
                                            {
                                                iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, iLocalApprovalStatus, iDocGen, bIsCorrespondance, iWFMode, ref sErr, oDs, sClientDocNo, sVendorDocNo, this.sAddDocFilePath);
                                                AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                                if (!bAddTaskRelatedDoc)
                                                {
                                                    if (AddTaskRelatedDocAttemptCount > 0)
                                                    {
                                                        iSelectStatus = -1;
                                                    }
                                                }
                                            }
                                            else if (this.sDocNo != "")
                                            {
                                                iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, new Document.DocumentTools.DocumentTaskRevsionData(this.iRevisionNo, this.iMajorRevision, this.iMinorRevision, this.sUserRevisionNo), iLocalApprovalStatus, iDocGen, this.sDocNo, sClientDocNo, sVendorDocNo, sSheetNo, bIsCorrespondance, iWFMode, this.sAddDocFilePath, ref sErr);
                                                AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                                if (!bAddTaskRelatedDoc)
                                                {
                                                    if (AddTaskRelatedDocAttemptCount > 0)
                                                    {
                                                        iSelectStatus = -1;
                                                    }
                                                }
                                            }
                                        }
                                        }
                                    }
                                    else
                                        if (iDocGen > 0 && this.sDocNo != "")
                                        {
                                            // No file path: the same choice between the numbered
                                            // overload and the field-map overload, decided by
                                            // iDocGen and whether sDocNo is empty. Example:
                                            // iDocGen 40 with sDocNo "" uses the field-map
                                            // overload.
                                            iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, new Document.DocumentTools.DocumentTaskRevsionData(this.iRevisionNo, this.iMajorRevision, this.iMinorRevision, this.sUserRevisionNo), iLocalApprovalStatus, iDocGen, this.sDocNo, sClientDocNo, sVendorDocNo, sSheetNo, bIsCorrespondance, iWFMode, this.sAddDocFilePath, ref sErr);
                                            AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                            if (!bAddTaskRelatedDoc)
                                            {
                                                if (AddTaskRelatedDocAttemptCount > 0)
                                                {
                                                    iSelectStatus = -1;
                                                }
                                            }
                                        }
                                        else if (iDocGen > 0 && this.sDocNo == "")
                                        {
                                            iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, iLocalApprovalStatus, iDocGen, bIsCorrespondance, iWFMode, ref sErr, oDs, sClientDocNo, sVendorDocNo, this.sAddDocFilePath);
                                            AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                            if (!bAddTaskRelatedDoc)
                                            {
                                                if (AddTaskRelatedDocAttemptCount > 0)
                                                {
                                                    iSelectStatus = -1;
                                                }
                                            }
                                        }
                                        else if (this.sDocNo == "")
                                        {
                                            iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, iLocalApprovalStatus, iDocGen, bIsCorrespondance, iWFMode, ref sErr, oDs, sClientDocNo, sVendorDocNo, this.sAddDocFilePath);
                                            AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                            if (!bAddTaskRelatedDoc)
                                            {
                                                if (AddTaskRelatedDocAttemptCount > 0)
                                                {
                                                    iSelectStatus = -1;
                                                }
                                            }
                                        }
                                        else if (this.sDocNo != "")
                                        {
                                            iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, new Document.DocumentTools.DocumentTaskRevsionData(this.iRevisionNo, this.iMajorRevision, this.iMinorRevision, this.sUserRevisionNo), iLocalApprovalStatus, iDocGen, this.sDocNo, sClientDocNo, sVendorDocNo, sSheetNo, bIsCorrespondance, iWFMode, this.sAddDocFilePath, ref sErr);
                                            AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                            if (!bAddTaskRelatedDoc)
                                            {
                                                if (AddTaskRelatedDocAttemptCount > 0)
                                                {
                                                    iSelectStatus = -1;
                                                }
                                            }
                                        }
                                        else
                                            if (iLocalApprovalStatus == 1)
                                            {
                                                iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, iLocalApprovalStatus, iDocGen,bIsCorrespondance, iWFMode, ref sErr, oDs, sClientDocNo, sVendorDocNo, this.sAddDocFilePath);
                                                AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                                if (!bAddTaskRelatedDoc)
                                                {
                                                    if (AddTaskRelatedDocAttemptCount > 0)
                                                    {
                                                        iSelectStatus = -1;
                                                    }
                                                }
                                            }
                                        // The tools' flag is copied after the single add so
                                        // btnSelect_Click can decide whether Add_selected_object
                                        // still needs to run.
                                        bAddTaskRelatedDoc = oDTools.bAddTaskRelatedDoc;
                                }
                                else
                                {
                                    // Bulk path; it returns -1 when the window reports any
                                    // document not added, and its rows come back in oDsDocGenRev.
                                    iRet = AddMultipleDocuments(false, iWFMode, ref oDsDocGenRev, oDs, ref sErr);
                                }
                            }
                            else
                            {
                                // Non-document task: the weightage entered on the form is passed
                                // to the document tools, with any negative value raised to 0.
                                if (rbtnSingle.Checked)
                                {
                                    decimal dWeightage = new decimal();
                                    dWeightage = updWeightage.Value >= 0 ? updWeightage.Value : 0;                                    
                                    updWeightage.Value = dWeightage;
                                    oDTools.updWeightage = dWeightage;

                                    // With a document number the numbered overload is used;
                                    // otherwise the overload taking iRelatedObjID, which stays 0
                                    // in this method.
                                    if (sDocNo != "")
                                    {
                                            iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, new Document.DocumentTools.DocumentTaskRevsionData(this.iRevisionNo, this.iMajorRevision, this.iMinorRevision, this.sUserRevisionNo), iLocalApprovalStatus, iDocGen, this.sDocNo, this.sClientDocNo, sVendorDocNo, sSheetNo, bIsCorrespondance, iWFMode, this.sAddDocFilePath, ref sErr);
                                            AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                            if (!bAddTaskRelatedDoc)
                                            {
                                                if (AddTaskRelatedDocAttemptCount > 0)
                                                {
                                                    iSelectStatus = -1;
                                                }
                                            }
                                    }
                                    else
                                    {
                                        iRet = oDTools.Add_InWBS(iTaskID, iDocGen, iLocalApprovalStatus, iOrderID, iRelatedObjID, ref iObjID, new Document.DocumentTools.DocumentTaskRevsionData(this.iRevisionNo, this.iMajorRevision, this.iMinorRevision, this.sUserRevisionNo), bIsCorrespondance, iWFMode, ref sErr, oDs, sAddDocFilePath);
                                    }
                                    // Flag and count are refreshed after either overload and the
                                    // same -1 rule applies.
                                    bAddTaskRelatedDoc = oDTools.bAddTaskRelatedDoc;
                                    AddTaskRelatedDocAttemptCount = oDTools.AddTaskRelatedDocAttemptCount;
                                    if (!bAddTaskRelatedDoc)
                                    {
                                        if (AddTaskRelatedDocAttemptCount > 0)
                                        {
                                            iSelectStatus = -1;
                                        }
                                    }
                                }
                                else
                                {
                                    iRet = AddMultipleDocuments(false, iWFMode, ref oDsDocGenRev, oDs, ref sErr);
                                }
                            }
                            // Any result other than 1 becomes an exception carrying sErr; the
                            // catch at the end of the method shows it, logs it and sets
                            // iSelectStatus to -1.
                            if (iRet != 1)
                                throw new ApplicationException(sErr);

                            // Single add: iObjID still 0 with no rows means nothing was created,
                            // so the method ends with oDsLocal empty. If rows already exist the
                            // first OBJECT_ID is taken and the method ends without reloading.
                            if (rbtnSingle.Checked)
                            {
                                // Get the revision ID & object ID added
                                if (iObjID == 0 && (this.oDsLocal == null || this.oDsLocal.Tables.Count == 0 || this.oDsLocal.Tables[0].Rows.Count == 0))
                                {
                                    return;
                                }
                                else if (iObjID == 0 && (oDsLocal != null && this.oDsLocal.Tables.Count > 0 && this.oDsLocal.Tables[0].Rows.Count > 0))
                                {
                                    iObjID = int.Parse(this.oDsLocal.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                                    return;
                                }

                                // Reloads the new document as a detail row so it has the same
                                // columns as the other object types.
                                iRet = oWBS.GetObjectDetails(iObjID, Shared.NucleusEnumerators.Nucleus_Objects.Document, ref oDsLocal, ref sErr);
                            }
                            else
                            {
                                // Multiple add: the IDOC_ID values of the added documents are
                                // joined with commas, for example 7 and 9 into "7,9", and their
                                // details replace the bulk result in oDsDocGenRev. An empty result
                                // ends the method.
                                string doc_gen = string.Empty;
                                DataSet ds = null;
                                ds= oDsDocGenRev.Copy();

                                if (oDsDocGenRev == null || oDsDocGenRev.Tables.Count == 0 || oDsDocGenRev.Tables[0].Rows.Count == 0)
                                {

                                    return;
                                }
                                else if (oDsDocGenRev.Tables.Count > 0 && oDsDocGenRev.Tables[0].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in oDsDocGenRev.Tables[0].Rows)
                                    {
                                        doc_gen = doc_gen + dr["IDOC_ID"].ToString() + ",";
                                    }

                                    doc_gen = doc_gen.Substring(0, doc_gen.Length - 1);

                                }

                                iRet = oWBS.GetObjectDetails(doc_gen, Shared.NucleusEnumerators.Nucleus_Objects.Document, ref oDsDocGenRev, ref sErr);
                            }

                            // Bulk rows are appended to oDsLocal when it exists, or copied into it
                            // when it is null. The first row's INT_REV_NO then becomes
                            // iRevisionNo, and -1 marks no rows or a failed lookup.
                            if (iRet == 1)
                            {
                                    if (oDsDocGenRev != null && oDsDocGenRev.Tables.Count > 0 && oDsDocGenRev.Tables[0].Rows.Count > 0)
                                    {
                                        if (oDsLocal != null)
                                        {
                                            foreach (DataRow dr in oDsDocGenRev.Tables[0].Rows)
                                            {
                                                oDsLocal.Tables[0].ImportRow(dr); 
                                            }
                                            oDsLocal.AcceptChanges();
                                        }
                                        else
                                        {
                                            oDsLocal = oDsDocGenRev.Copy();
                                        }
                                    }
                                
                                if (oDsLocal != null && oDsLocal.Tables.Count > 0 && oDsLocal.Tables[0].Rows.Count > 0)
                                {
                                    this.iRevisionNo = Convert.ToInt32(oDsLocal.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                                }
                                else
                                {
                                    this.iRevisionNo = -1;
                                }
                            }
                            else
                            {
                                this.iRevisionNo = -1;
                            }
                            
                        }
                        else if (rbtFromWrench.Checked)
                        {
                            // Existing documents: Get_Documents shows the search, with its
                            // second-to-last boolean true when Multiple is chosen. When linking
                            // with a known document number, the overload that also receives the
                            // affected-task list, document number and sheet is used.
                            oDTools.bFromTaskRelatedItem = true;
                            if (rbtnMultiple.Checked)
                            {
                                if (sDocNo != "" && rbtLink.Checked)
                                {
                                    iRet = oDTools.Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode.NotApplicable, oAffectedTasksList, sDocNo, sSheetNo, iDocGen, sDocGenealogyString, iLocalApprovalStatus, ref oDs, true, ref sErr);
                                }
                                else
                                {
                                    iRet = oDTools.Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode.NotApplicable, sDocGenealogyString, iDocGen, iLocalApprovalStatus, ref oDs, true, ref sErr);
                                }
                            }
                            else
                            {
                                if (sDocNo != "" && rbtLink.Checked)
                                {
                                    iRet = oDTools.Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode.NotApplicable, oAffectedTasksList, sDocNo, sSheetNo, iDocGen, sDocGenealogyString, iLocalApprovalStatus, ref oDs, false, ref sErr);
                                }
                                else
                                
                                    iRet = oDTools.Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode.NotApplicable,sDocGenealogyString, iDocGen, iLocalApprovalStatus, ref oDs, false, ref sErr);
    
                            }


                            // Joins the picked IDOC_ID values with commas and loads their details
                            // into oDsLocal; a failed or empty search clears iObjID and sets
                            // iRevisionNo to -1, leaving iRet as returned.
                            if (iRet == 1 && oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                            {
                                string doc_gen = string.Empty;
                                foreach (DataRow dr in oDs.Tables[0].Rows)
                                {
                                    doc_gen = doc_gen + dr["IDOC_ID"].ToString() + ",";
                                }

                                doc_gen = doc_gen.Substring(0, doc_gen.Length - 1);

                                iRet = oWBS.GetObjectDetails(doc_gen, Shared.NucleusEnumerators.Nucleus_Objects.Document, ref oDsLocal, ref sErr);
                            }
                            else
                            {
                                iObjID = 0;

                                this.iRevisionNo = -1;
                            }
                        }

                        sMessage = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16809"), 2100259, true);
                    }
                    else if (eObject == Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence)
                    {                        
                        // Correspondence: marks the public flag, then creates the correspondence
                        // document with the prevent-workflow argument fixed at 0.
                        bIsCorrespondance = true;
                                                
                        iRet = oDTools.Add_InWBS(iTaskID, iOrderID, ref iObjID, new Document.DocumentTools.DocumentTaskRevsionData(this.iRevisionNo, this.iMajorRevision, this.iMinorRevision, this.sUserRevisionNo), bIsCorrespondance, 0, ref sErr);
               
                        // Same object-id handling as the single document path, except that the
                        // existing row's id is read from IDOC_ID instead of OBJECT_ID.
                        if (iObjID == 0 && (this.oDsLocal == null || this.oDsLocal.Tables.Count == 0 || this.oDsLocal.Tables[0].Rows.Count == 0))
                        {
                            return;
                        }
                        else if (iObjID == 0 && (oDsLocal != null && this.oDsLocal.Tables.Count > 0 && this.oDsLocal.Tables[0].Rows.Count > 0))
                        {
                            iObjID = int.Parse(this.oDsLocal.Tables[0].Rows[0]["IDOC_ID"].ToString());
                            return;
                        }

                        // Loads the new correspondence's details into oDsLocal and takes its
                        // revision from INT_REV_NO, or -1 when nothing is returned.
                        iRet = oDTools.Get_DocumentDetails(iObjID, ref oDsLocal, ref sErr);
                        if (iRet == 1)
                            if (oDsLocal != null && oDsLocal.Tables.Count > 0 && oDsLocal.Tables[0].Rows.Count > 0)
                            {
                                iRevisionNo = Convert.ToInt32(oDsLocal.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                            }
                            else
                            {
                                iRevisionNo = -1;
                            }
                        else
                        {
                            iRevisionNo = -1;
                        }

                        sMessage = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16810"), 2100260, true);
                    }

                    // A failure in any document route becomes one exception whose message joins a
                    // localised heading and sErr.
                    if (iRet != 1)
                        throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16811"), 2100294, true) + "\n\n" + sErr);
                }
                else if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Part).ToUpper() ||
                        (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.BOM).ToUpper()))
                {
                    // Parts and BOMs. New opens a creation dialog and loads the created object;
                    // existing ones are picked from a search window, single or multiple.
                    Cursor.Current = Cursors.WaitCursor;
                    oWF = new cWorkFlow(ref oTools);
                    // Same workspace check as for documents: a missing workflow entry warns the
                    // user and closes the form.
                    if (iIsCalledFromWS == 1)
                    {
                        iRet = oWF.CheckEntryStillThere(oDsWorkflow, ref sErr);
                        if (iRet == -1)
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3720"), 2100291, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.Close();

                        }
                    }

                    // When HasWorkflow with true reports a workflow, the current user must be in
                    // the task's active workflow stage; a failed check or a user outside that
                    // stage throws and the selection fails.
                    if (oWFTools.HasWorkflow(iTaskID, true) == 1)
                    {
                        iRet = oWF.CurrUsrInActStage(iTaskID, "TSK", ref bCurUsrInActStage, ref sErr);
                        if (iRet <= 0)
                            throw new ApplicationException(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5997"), 2100292, true));
                        if (!bCurUsrInActStage)
                            throw new ApplicationException(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16812"), 2100293, true));
                    }

                    if (oWFTools.HasWorkflow(iTaskID, false) == 1 && rbtLink.Checked)
                        iWFMode = 1;

                    // New part or BOM: the object-type and mode handlers force single selection
                    // for these types while New is chosen, so only the single branch runs.
                    if (rbtNew.Checked)
                    {
                        if (rbtnSingle.Checked)
                        {
                            DataSet oDsPart = null;
                            int iObjectID = 0;
                            // With a genealogy key, its data table is loaded and later passed to
                            // the creation dialog; a non-success code throws.
                            if (iPartGenoKey > 0)
                            {
                                iRet = oLevel.GetSelectedGenealogy(Shared.Enumerators.Objects.Part, iPartGenoKey, ref oDtGenoData, ref sErr);
                                if (iRet != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                    throw new ApplicationException(sErr);


                            }
                            // New BOM: the fourth argument of ShowNewBOM is true only for Link
                            // with a genealogy key. The created BOM's id comes back in iObjectID
                            // and, when above 0, its details are loaded into oDsLocal.
                            if (cboObjectType.Text.ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.BOM).ToUpper())
                            {
                                if (rbtNew.Checked && rbtLink.Checked )
                                {
                                    if (iPartGenoKey>0)
                                        iRet = oTools.oIShowObj.ShowNewBOM(iPartGenoKey, oDtGenoData, Shared.Enumerators.ObjectType.Part, true, rbtNew.Checked, ref iObjectID);
                                   else
                                        iRet = oTools.oIShowObj.ShowNewBOM(iPartGenoKey, oDtGenoData, Shared.Enumerators.ObjectType.Part, false, rbtNew.Checked, ref iObjectID);
                                }
                                else if (rbtNew.Checked && rbtRefer.Checked)
                                {
                                    iRet = oTools.oIShowObj.ShowNewBOM(iPartGenoKey, oDtGenoData, Shared.Enumerators.ObjectType.Part, false, rbtNew.Checked, ref iObjectID);
                                }
                                string strPartID = string.Empty;
                                if (iRet == 1 
                                    &&iObjectID   > 0)
                                {
                                    strPartID =iObjectID .ToString();
                                    iRet = oWBS.GetObjectDetails(strPartID, Shared.NucleusEnumerators.Nucleus_Objects.BOM, ref oDsLocal, ref sErr);
                                }

                            }
                            // New part: SelectNewPart opens the part master and loads the created
                            // part into oDsLocal; its errors arrive in sErr.
                            if (cboObjectType.Text.ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Part).ToUpper())
                            {
                                SelectNewPart(oDtGenoData, ref oDsLocal, ref sErr);
                            }

                           
                            // Same object-id handling as for new documents: no rows ends the
                            // method, existing rows supply the id from the first OBJECT_ID.
                            if (iObjID == 0 &&
                                (this.oDsLocal == null ||
                                oDsLocal.Tables.Count == 0 ||
                                    oDsLocal.Tables[0].Rows.Count == 0))
                            {
                                return;
                            }
                            else if (iObjID == 0 &&
                                        (oDsLocal != null && this.oDsLocal.Tables.Count > 0 &&
                                        this.oDsLocal.Tables[0].Rows.Count > 0))
                            {
                                iObjID = int.Parse(this.oDsLocal.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                                return;
                            }
                           
                            // Revision of the first detail row, or -1 when none exists.
                            if (oDsLocal != null && oDsLocal.Tables.Count > 0 && oDsLocal.Tables[0].Rows.Count > 0)
                            {
                                iRevisionNo = Convert.ToInt32(oDsLocal.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                            }
                            else
                            {
                                iRevisionNo = -1;
                            }
                        }

                    }
                    else if (rbtFromWrench.Checked)
                    {                           
                        // Existing parts or BOMs with multiple selection: ids from the search are
                        // joined with commas and loaded in one GetObjectDetails call.
                        if (rbtnMultiple.Checked)
                        {
                            if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Part).ToUpper())
                            {
                                #region Part Bulk
                                string sPartInfo = string.Empty;
                                int iPartGenoIfExists = 0;
                                try
                                {
                                    try
                                    {
                                        DataSet oDsPartDetails = null;

                                        iPartGenoIfExists = Convert.ToInt32(Shared.Enumerators.Part_Status.Released);
                                        // ShowPartSearch returns below 1 only when it failed
                                        // internally; a search closed without rows still returns
                                        // success and leaves oDsLocal untouched.
                                        if (ShowPartSearch(ref oDsPartDetails, ref sPartInfo, ref sErr) < 1)
                                            throw new ApplicationException(sErr);
                                        string sPartID = string.Empty;
                                        // The part ids are joined with commas, for example 3 and 5
                                        // into "3,5,", and the trailing comma is cut off when the
                                        // call is made.
                                        if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in oDsPartDetails.Tables[0].Rows)
                                            {
                                                sPartID = sPartID + dr["PART_ID"].ToString() + ",";
                                            }

                                            if (sPartID != string.Empty)
                                                iRet = oWBS.GetObjectDetails(sPartID.Substring(0, sPartID.Length - 1), Shared.NucleusEnumerators.Nucleus_Objects.Part, ref oDsLocal, ref sErr);
                                        }
                                    }
                                    catch (Exception excp)
                                    {
                                        // Errors inside this block are shown and logged here and
                                        // mark the selection as failed without reaching the
                                        // method's outer catch.
                                        MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        try
                                        {
                                            oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, " WorkBreakdown");
                                        }
                                        catch { }
                                        iSelectStatus = -1;
                                    }
                                }
                                finally
                                {
                                    sPartInfo = null;
                                }
                                #endregion

                            }
                            else if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.BOM).ToUpper())
                            {
                                #region BOM Bulk
                                int iBomExists = 0;
                                try
                                {
                                    DataSet oDsBom = null;

                                    iBomExists = Convert.ToInt32(Shared.Enumerators.Part_Status.Released);
                                    // The BOM search receives the part genealogy key; its last
                                    // argument is false for Link and true for Refer, and its third
                                    // argument is true here and false in the single-selection
                                    // branch.
                                    if (rbtLink.Checked)
                                        oTools.ShowBOMSearch(10, ref oDsBom, true, iPart_geno_key, ref sErr, false);
                                    else
                                        oTools.ShowBOMSearch(10, ref oDsBom, true, iPart_geno_key, ref sErr, true);
                                    string sBOMId = string.Empty;
                                    if (oDsBom != null && oDsBom.Tables.Count > 0 && oDsBom.Tables[0].Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in oDsBom.Tables[0].Rows)
                                        {
                                            sBOMId = sBOMId + dr["BOM_ID"].ToString() + ",";
                                        }

                                        if (sBOMId != string.Empty)
                                        {
                                            sBOMId = sBOMId.Substring(0, sBOMId.Length - 1);

                                            iRet = oWBS.GetObjectDetails(sBOMId, Shared.NucleusEnumerators.Nucleus_Objects.BOM, ref oDsLocal, ref sErr);
                                        }
                                    }
                                }
                                catch (Exception excp)
                                {
                                    MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    try
                                    {
                                        oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, " WorkBreakdown");
                                    }
                                    catch { }
                                    iSelectStatus = -1;
                                }
                                #endregion
                            }

                        }
                        else
                        {
                            // Single selection: only the first returned row is used, whatever the
                            // search returns.
                            if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Part).ToUpper())
                            {
                                #region Part
                                string sPartInfo = string.Empty;
                                int iPartGenoIfExists = 0;
                               
                                try
                                {
                                    try
                                    {
                                        DataSet oDsPartDetails = null;
                                        iPartGenoIfExists = Convert.ToInt32(Shared.Enumerators.Part_Status.Released);
                                        if (ShowPartSearch(ref oDsPartDetails, ref sPartInfo, ref sErr) < 1)
                                            throw new ApplicationException(sErr);

                                        string sPartID = string.Empty;
                                        if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0)
                                            sPartID = oDsPartDetails.Tables[0].Rows[0]["PART_ID"].ToString();

                                        if (sPartID != string.Empty)
                                            iRet = oWBS.GetObjectDetails(sPartID, Shared.NucleusEnumerators.Nucleus_Objects.Part, ref oDsLocal, ref sErr);
                                    }
                                    catch (Exception excp)
                                    {
                                        MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        try
                                        {
                                            oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, " WorkBreakdown");
                                        }
                                        catch { }
                                        iSelectStatus = -1;
                                    }
                                }
                                finally
                                {
                                    sPartInfo = null;
                                }
                                #endregion

                            }
                            else if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.BOM).ToUpper())
                            {
                                #region BOM
                                int iBomExists = 0;
                                try
                                {
                                    DataSet oDsBom = null;

                                    iBomExists = Convert.ToInt32(Shared.Enumerators.Part_Status.Released);
                                    if (rbtLink.Checked)
                                        oTools.ShowBOMSearch(10, ref oDsBom, false, iPart_geno_key, ref sErr, false);
                                    else
                                        oTools.ShowBOMSearch(10, ref oDsBom, false, iPart_geno_key, ref sErr, true);

                                    string sBOMId = string.Empty;
                                    if (oDsBom != null && oDsBom.Tables.Count > 0 && oDsBom.Tables[0].Rows.Count > 0)
                                        sBOMId = oDsBom.Tables[0].Rows[0]["BOM_ID"].ToString();

                                    if (sBOMId != string.Empty)
                                        iRet = oWBS.GetObjectDetails(sBOMId, Shared.NucleusEnumerators.Nucleus_Objects.BOM, ref oDsLocal, ref sErr);
                                }
                                catch (Exception excp)
                                {
                                    MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    try
                                    {
                                        oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, " WorkBreakdown");
                                    }
                                    catch { }
                                    iSelectStatus = -1;
                                }
                                #endregion
                            }
                        }
                       
                    }
                    // A non-empty error is prefixed with a localised text and the object type name
                    // before the result check.
                    sMessage = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16818"), 2100259, true);
                    if (sErr != string.Empty)
                        sErr = WMsg.MsgManager.GetMessage("M_5844") + cboObjectType.Text.ToString() + ".\n\n" + sErr;
                    // Part and BOM routes must leave iRet at 1, otherwise the selection fails
                    // through the outer catch.
                    if (iRet != 1)
                        throw new ApplicationException(sErr);
                }
            }

            catch (Exception excp)
            {
                // Exceptions with empty messages are not shown but are still logged; in every case
                // the resources reference is dropped and the selection returns -1.
                if (excp.Message != string.Empty)
                {
                    MessageBox.Show(excp.Message,
                                        this.oTools.ApplicationName,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                }
                oDsResources = null;

                try
                {
                    this.oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }

                iSelectStatus = -1;
            }
            finally
            {
                // Restores the snapshot taken at the start, but only values that were non-empty
                // (or a key above 0), so identifiers blanked for Refer come back while fields that
                // started empty keep whatever the add wrote.
                if (iLocalDocGen > 0)
                    this.iDocGen = iLocalDocGen;
                if (sLocalDocNo.Length > 0)
                    this.sDocNo = sLocalDocNo;
                if (sLocalClientDocNo.Length > 0)
                    this.sClientDocNo = sLocalClientDocNo;
                if (sLocalVendorDocNo.Length > 0)
                    this.sVendorDocNo = sLocalVendorDocNo;
                if (sLocalSheetNo.Length > 0)
                    this.sSheetNo = sLocalSheetNo;
            }
        }
        /// <summary>
        /// Opens the part search dialog and returns its result rows in oDsPartDetails, which may be
        /// null or empty if the user picked nothing; the return is Success in that case too. With a
        /// part genealogy key the search is limited to that genealogy string and flagged for Refer
        /// when Refer is chosen. Any exception is logged and reported as UnExpectedReturnCode with
        /// the message in sErr.
        /// </summary>
        private int ShowPartSearch(ref DataSet oDsPartDetails,  ref string sCriteria, ref string sErr)
        {

            LevelTools oLevel = new LevelTools(ref oTools);

            string sPartDetails = string.Empty;
            try
            {
                if (iPartGenoKey > 0)
                {
                    // Turns the genealogy key into its genealogy string; a non-success code throws
                    // and ends the search before the dialog opens.
                    iRet = oLevel.Get_Genealogy_String(Shared.Enumerators.Objects.Part, iPartGenoKey, ref sPartDetails, ref sErr);
                    if (iRet != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        throw new ApplicationException(sErr);


                }
                PartMaster.frmPartSearch oPartGeno = new frmPartSearch(ref this.oTools, 1, sCriteria);
                if (sPartDetails != string.Empty)
                {
                    oPartGeno.GenealogyString = sPartDetails;
                    if (rbtRefer.Checked)
                        oPartGeno.is_task_refer = true;
                    oPartGeno.iPart_Geno_Key = iPartGenoKey;

                }
                oPartGeno.MaximizeBox = false;
                oPartGeno.MinimizeBox = false;
                oPartGeno.ShowDialog();
                // The results are read before the dialog is disposed.
                oDsPartDetails = oPartGeno.PropDsSearchResults;

                oPartGeno.Dispose();

                return (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
                return (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.UnExpectedReturnCode;
            }
        }

        /// <summary>
        /// Adds several documents at once through the bulk document window. It builds a one-row
        /// Tasks table describing this task, its order, revision series and genealogy, shows the
        /// window, and copies the DOCUMENTS table it returns into oDsDocDetails. The return is -1
        /// when any listed document has DOCUMENT_ADDED = 0, Success otherwise, and
        /// UnExpectedReturnCode with sErr set on exceptions. Both callers in this form pass false
        /// for bFromWrench, the only value that opens the window.
        /// </summary>
        private int AddMultipleDocuments(bool bFromWrench, int iPreventWF, ref DataSet oDsDocDetails, DataSet oDsMapField, ref string sErr)
        {
            string[] saSelQuery = new string[2];
            string sWhereClause = string.Empty;
            oDsDocDetails = new DataSet();
            int iGenoType = 0;
            int iRet = -1;
            int iRevSeriesId = 0;
            DataSet oDsGeno = new DataSet();
            bool bGenoTypeCorrespondance = false;

            try
            {
                // With a genealogy key, GENO_CORRES of 1 in its DP_LEVEL_DOC row marks a
                // correspondence genealogy, which becomes GENO_TYPE 1 in the input row; a null,
                // empty or missing value leaves it 0.
                if (iDocGen > 0)
                {
                    saSelQuery[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY =" + iDocGen;
                    iRet = this.oTools.GetData(this.oTools.Native, saSelQuery, ref oDsGeno, ref sWhereClause);
                    if (iRet == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        if (oDsGeno != null && oDsGeno.Tables.Count > 0 && oDsGeno.Tables[0].Rows.Count > 0)
                        {
                            if (oDsGeno.Tables[0].Rows[0]["GENO_CORRES"] != DBNull.Value && oDsGeno.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty)
                            {
                                if (Convert.ToInt32(oDsGeno.Tables[0].Rows[0]["GENO_CORRES"]) == 1)
                                {
                                    bGenoTypeCorrespondance = true;
                                }
                            }
                        }
                    }

                    // The user needs full access to the document genealogy. Missing access ends
                    // the method with an error for Link; Refer continues.
                    WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref this.oTools);
                    if (oSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, iDocGen, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Full, ref sErr) == false)
                    {
                        if(!rbtRefer.Checked)
                        throw new ApplicationException(sErr);
                    }
                   
                }
                // Linked or Referred status of the relation; later checks compare this value with
                // 0 and 1 directly.
                if (rbtLink.Checked)
                    iGenoType = (int)Shared.NucleusEnumerators.LinkStatus.Linked;
                else
                    iGenoType = (int)Shared.NucleusEnumerators.LinkStatus.Referred;
                

                if (!bFromWrench)
                {
                    DataSet oDsInputs = new DataSet();
                    // Column layout of the input table handed to the bulk document window; only
                    // one row is added, describing this task.
                    DataTable oDtTask = new DataTable("Tasks");
                    oDtTask.Columns.Add("TASK_ID", typeof(int));
                    oDtTask.Columns.Add("TASK_NAME", typeof(string));
                    oDtTask.Columns.Add("TASK_REVNO", typeof(int));
                    oDtTask.Columns.Add("WBS_ID", typeof(int));
                    oDtTask.Columns.Add("ORDER_ID", typeof(int));
                    oDtTask.Columns.Add("ORDER_NO", typeof(string));
                    oDtTask.Columns.Add("RELATION", typeof(int));
                    oDtTask.Columns.Add("IS_DOCUMENTTASK", typeof(int));
                    oDtTask.Columns.Add("GENO_TYPE", typeof(int));
                    oDtTask.Columns.Add("TASK_WORKFLOW", typeof(int));
                    oDtTask.Columns.Add("ADD_AS_RELEASED", typeof(int));
                    oDtTask.Columns.Add("DOC_NO", typeof(string));
                    oDtTask.Columns.Add("CLIENT_DOC_NO", typeof(string));
                    oDtTask.Columns.Add("VENDOR_DOC_NO", typeof(string));
                    oDtTask.Columns.Add("WF_TEAM_NAME", typeof(string));
                    oDtTask.Columns.Add("WF_TEAM_ID", typeof(int));
                    oDtTask.Columns.Add("REV_ID", typeof(int));
                    oDtTask.Columns.Add("REV_NO", typeof(string));
                    oDtTask.Columns.Add("DOC_GENO_KEY", typeof(int));
                    oDtTask.Columns.Add("DOC_GENEALOGY_STRING", typeof(string));
                    oDtTask.AcceptChanges();
                    DataRow oRow = oDtTask.NewRow();
                    oRow["IS_DOCUMENTTASK"] = bIsDocumentTask;
                    oRow["TASK_ID"] = iTaskID;
                    oRow["RELATION"] = iGenoType;
                    // Only a linked relation carries the task's genealogy key and document numbers
                    // into the new documents.
                    if (iGenoType == 0)
                    {
                        oRow["DOC_GENO_KEY"] = iDocGen;
                        oRow["DOC_NO"] = sDocNo;
                        oRow["CLIENT_DOC_NO"] = sClientDocNo;
                        oRow["VENDOR_DOC_NO"] = sVendorDocNo;
                    }
                    if (bGenoTypeCorrespondance)
                        oRow["GENO_TYPE"] = 1;
                    else
                        oRow["GENO_TYPE"] = 0;

                    if (bIsDocumentTask)
                        oRow["IS_DOCUMENTTASK"] = 1;
                    else
                        oRow["IS_DOCUMENTTASK"] = 0;
                    
                    // Revision text as supplied by the caller; it may be replaced by the order's
                    // or the genealogy's external revision number below.
                    oRow["REV_NO"] = sUserRevisionNo;                    
                    oRow["ORDER_ID"] = this.iOrderID;
                    oRow["TASK_WORKFLOW"] = iPreventWF;
                    oDtTask.Rows.Add(oRow);
                    oDtTask.AcceptChanges();

                    oDsInputs.Tables.Add(oDtTask);
                    oDsInputs.AcceptChanges();

                    string[] saInputArray = new string[4];
                    // Query 0 reads the task's team, order, revision series and genealogy string;
                    // query 1 the revision series rows of the task's order. Queries 2 and 3, only
                    // set when a genealogy key exists, read that genealogy's workflow team,
                    // add-as-released flag and revision series.
                    saInputArray[0] = "*,SELECT DISTINCT WD.TASK_ID,WD.TASK_REVNO,WD.WF_TEAM_ID,WF.WF_TEAM_NAME,OM.DOC_REV_SERIES_ID AS REV_SERIES_ID, WD.TASK_NAME,OM.ORDER_DESCRIPTION,OM.ORDER_NO,WD.DOC_GENO_KEY,GY.GENEALOGY_STRING FROM WBS_DETAILS WD "
                                              + " INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID LEFT OUTER JOIN ORDER_MASTER OM ON WH.ORDER_ID = OM.ORDER_ID LEFT OUTER JOIN GENEALOGY GY ON GY.GENO_KEY = WD.DOC_GENO_KEY LEFT OUTER JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = WD.WF_TEAM_ID WHERE WD.TASK_ID="
                                             + iTaskID;
                    saInputArray[1] = "*,SELECT INTERNAL_REV_NO,EXTERNAL_REV_NO,RSDM.REV_SERIES_ID FROM REV_SERIES_DTL_MSTR RSDM INNER JOIN ORDER_MASTER OM ON OM.DOC_REV_SERIES_ID = RSDM.REV_SERIES_ID LEFT OUTER JOIN WBS_HEADER WH ON WH.ORDER_ID = OM.ORDER_ID INNER JOIN WBS_DETAILS WD ON WD.WBS_ID = WH.WBS_ID "
                                             + " WHERE WD.TASK_ID=" + iTaskID;

                    if (iDocGen > 0)
                    {
                        saInputArray[2] = "*, SELECT WF_TEAM_NAME,WM.WF_TEAM_ID,ADD_AS_RELEASED FROM DP_LEVEL_DOC DP LEFT JOIN  WF_TEAM_MST WM ON WM.WF_TEAM_ID=DP.WORK_FLOW_TEAM_ID "
                                                + " WHERE GENO_KEY =" + iDocGen;
                        saInputArray[3] = "*,SELECT RSDM.INTERNAL_REV_NO,RSDM.EXTERNAL_REV_NO,RSDM.REV_SERIES_ID FROM DP_LEVEL_DOC DLD "
                                                + " INNER JOIN REV_SERIES_DTL_MSTR RSDM ON DLD.REVISION_SERIES_ID = RSDM.REV_SERIES_ID "
                                                + " WHERE DLD.GENO_KEY =" + iDocGen;
                    }

                    // All queries go in one GetData call, and the code reads their results back as
                    // tables 0 to 3 in the same order.
                    iRet = this.oTools.GetData(this.oTools.Native, saInputArray, ref oDsGeno, ref sWhereClause);
                    if (iRet == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        // At least two tables must exist and the task row must be present before
                        // any task value is copied.
                        if (oDsGeno != null && oDsGeno.Tables.Count > 1 && oDsGeno.Tables[0].Rows.Count > 0)
                        {
                            // Link copies the task name and genealogy string; order number, task
                            // revision and revision series id are copied for both relations.
                            if (iGenoType == 0)
                            {
                                oDsInputs.Tables[0].Rows[0]["TASK_NAME"] = oDsGeno.Tables[0].Rows[0]["TASK_NAME"].ToString();
                                oDsInputs.Tables[0].Rows[0]["DOC_GENEALOGY_STRING"] = oDsGeno.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                            }
                            oDsInputs.Tables[0].Rows[0]["ORDER_NO"] = oDsGeno.Tables[0].Rows[0]["ORDER_NO"].ToString();
                            oDsInputs.Tables[0].Rows[0]["TASK_REVNO"] = oDsGeno.Tables[0].Rows[0]["TASK_REVNO"].ToString();
                            if (oDsGeno.Tables[0].Rows[0]["REV_SERIES_ID"].ToString().Trim().Length > 0)
                                oDsInputs.Tables[0].Rows[0]["REV_ID"] = oDsGeno.Tables[0].Rows[0]["REV_SERIES_ID"].ToString();

                            // Refer takes the workflow team and add-as-released flag from the
                            // genealogy table, copying only non-empty values.
                            if (iGenoType == 1)
                            {
                                if (oDsGeno.Tables.Count > 2)
                                {
                                    if (oDsGeno.Tables[2].Rows.Count > 0)
                                    {
                                        if (oDsGeno.Tables[2].Rows[0]["WF_TEAM_NAME"].ToString() != string.Empty)
                                            oDsInputs.Tables[0].Rows[0]["WF_TEAM_NAME"] = oDsGeno.Tables[2].Rows[0]["WF_TEAM_NAME"].ToString();
                                        if (oDsGeno.Tables[2].Rows[0]["WF_TEAM_ID"].ToString() != string.Empty)
                                            oDsInputs.Tables[0].Rows[0]["WF_TEAM_ID"] = Convert.ToInt32(oDsGeno.Tables[2].Rows[0]["WF_TEAM_ID"].ToString());
                                        if (oDsGeno.Tables[2].Rows[0]["ADD_AS_RELEASED"].ToString() != string.Empty)
                                            oDsInputs.Tables[0].Rows[0]["ADD_AS_RELEASED"] = Convert.ToInt32(oDsGeno.Tables[2].Rows[0]["ADD_AS_RELEASED"].ToString());
                                    }
                                }
                            }
                        }
                        // The order's revision series comes first: its first row's external
                        // revision number becomes sUserRevisionNo, a form field that keeps this
                        // value after the method returns, and its series id becomes REV_ID.
                        if (oDsGeno != null && oDsGeno.Tables.Count > 1 && oDsGeno.Tables[1].Rows.Count > 0)
                        {
                            if (oDsGeno.Tables[1].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                            {
                                sUserRevisionNo = oDsGeno.Tables[1].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                if (oDsGeno.Tables[1].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                {
                                    iRevSeriesId = Convert.ToInt32(oDsGeno.Tables[1].Rows[0]["REV_SERIES_ID"].ToString());
                                    oDsInputs.Tables[0].Rows[0]["REV_ID"] = Convert.ToInt32(oDsGeno.Tables[1].Rows[0]["REV_SERIES_ID"].ToString());
                                }
                            }
                        }
                        // Only when the order gave no series id is the genealogy's revision series
                        // used. Example: no order series row leaves iRevSeriesId 0, so the first
                        // row of table 3 supplies both the revision number and REV_ID.
                        if (iRevSeriesId == 0)
                        {
                            if (oDsGeno != null && oDsGeno.Tables.Count > 3 && oDsGeno.Tables[3].Rows.Count > 0)
                            {
                                if (oDsGeno.Tables[3].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                                {
                                    sUserRevisionNo = oDsGeno.Tables[3].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                    oDsInputs.Tables[0].Rows[0]["REV_ID"] = Convert.ToInt32(oDsGeno.Tables[3].Rows[0]["REV_SERIES_ID"].ToString());
                                }
                            }
                        }

                        oDsInputs.Tables[0].Rows[0]["REV_NO"] = sUserRevisionNo ;
                        oDsInputs.AcceptChanges();
                    }

                    // Bulk window in task-related mode; the field map holding area, system, origin
                    // and approval codes is passed as MapFields only when it has rows, and errors
                    // while assigning it are ignored.
                    frmBulkDocumentHandling oBulkEntry =
                                            new frmBulkDocumentHandling(ref this.oTools);
                    oBulkEntry.bFromTaskRelatedItem = true;

                    oBulkEntry.StartPosition = FormStartPosition.CenterScreen;
                    try
                    {
                        if (oDsMapField != null && oDsMapField.Tables.Count > 0 && oDsMapField.Tables[0].Rows.Count > 0)
                        {
                            oBulkEntry.MapFields = oDsMapField;
                        }
                    }
                    catch { }
                    oBulkEntry.AccessMode = CEnum.MultipleDocumentAccessMode.TaskRelated; 
                    bool bPreventWorkflow = true;
                    // Link tells the window which task's custom properties to inherit.
                    if (rbtLink.Checked)
                        oBulkEntry.iTaskIdtoInheritCustomProp = iTaskID;
                    // A return below 1 means the window failed and ends the method through the
                    // catch with sErr set.
                    if (oBulkEntry.ShowWindow(ref oDsInputs, -1, string.Empty, -1, string.Empty,ref sErr,ref bPreventWorkflow) < 1)
                        throw new ApplicationException(sErr);

                    bAddTaskRelatedDoc = oBulkEntry.bAddTaskRelatedDoc;

                    // Any row with DOCUMENT_ADDED = 0 fails the whole call with -1 and nothing is
                    // copied. Otherwise the table is cloned and merged into oDsDocDetails; DataSet
                    // table lookups fall back to a case-insensitive match, so "Documents" and
                    // "documents" resolve to the same DOCUMENTS table.
                    if (oDsInputs != null && oDsInputs.Tables.Count > 0 && oDsInputs.Tables.Contains("DOCUMENTS"))
                    {
                        if (oDsInputs.Tables["DOCUMENTS"].Rows.Count > 0)
                        {
                            DataRow[] oTempRows = oDsInputs.Tables["DOCUMENTS"].Select("DOCUMENT_ADDED=0");
                            if (oTempRows.Length >0)
                            {
                                return -1;
                            }
                            else
                            {
                                DataTable oDtTaskRelated = new DataTable();
                                oDtTaskRelated = oDsInputs.Tables["Documents"].Clone();
                                oDtTaskRelated.Merge(oDsInputs.Tables["documents"]);
                                oDsDocDetails.Tables.Add(oDtTaskRelated);
                                oDsDocDetails.AcceptChanges();
                            }
                        }
                    }
                }
                return (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
                return (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.UnExpectedReturnCode;
            }


        }
        #endregion

        #region Function used to add the selected object
        /// <summary>
        /// Saves the relations for every row in oDsLocal with one AddRelatedItems call to the task
        /// gateway. Before the call it fills the gateway's create table, marks each row with link
        /// type, object type, weightage and progress, and imports new rows into the caller's data
        /// set. On failure it shows the gateway's details and removes those rows again; on success
        /// it sets bRelatedItemsSaved, updates the task's document genealogy, auto-links added
        /// documents, writes history, runs the queued statements, records actual progress for
        /// linked documents and closes the form.
        /// </summary>
        private void Add_selected_object()
        {
            string sLocalUpdateMessage = "";
            bool bHasWF = false;
            bool bPassWF = false;
            Shared.NucleusEnumerators.Nucleus_Objects eCurObject = Shared.NucleusEnumerators.Nucleus_Objects.Document;
            decimal dCurPercentageCompleted = 0;
            int iPreventWF = 0;
            int iPercentageCompleted = 0;
            int iDocApprovalStatusCode = 1;
            string sMsg = "";
            string sModeMsg = "";
            DataSet oDsOperations = new DataSet();
            DataRow oDrOperation = null;
            string sPreviousWF = string.Empty;
            string sGenoOpenedBy = string.Empty;
            iStatusUpdationMethod = 0;
            ArrayList oaLocalQueryArray;
            cWorkFlow oTask_WF;
            WBSPublicTools oWBSPublicTools;
            WBS oWBS;
            bool bUpdateDone = false;
            string sLocalFromDate, sErrUser;
            DataSet oDsInputActionTask;
            DataRow oDrNew;
            Nucleus_GateWay.cWorkBreakdownStructure oWbsGW;
            DataSet oLocalOutputDs;
            Nucleus_GateWay.cUtilities oLocalGatewayHelpTools;
            DataRow[] oDrOriginal;
            try
            {
                oTask_WF = new cWorkFlow(ref oTools);
                eCurObject = Shared.NucleusEnumerators.Nucleus_Objects.Document;
                oWBSPublicTools = new WBSPublicTools(ref oTools);
                oWBS = new WBS(ref oTools);

                // 0 for Link and 1 for Refer; this value is written into LINK_TYPE of the caller's
                // rows and later compared with the Linked status to pick documents for progress
                // capture.
                if (rbtLink.Checked == true)
                    iPreventWF = 0;
                else
                    iPreventWF = 1;

                if (iTaskID > 0)
                    iDocApprovalStatusCode = iTaskID;

                sLocalFromDate = string.Empty;
                // The server date is fetched first; a failure aborts before anything is sent.
                iRet = oWFTools.GetDate(ref sLocalFromDate, ref sErr);
                if (iRet != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    throw new ApplicationException(sErr);
                
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16796"));
                Cursor.Current = Cursors.WaitCursor;
                // Object kind and its caption, chosen by the same combo text comparisons as in
                // Select_Object; the caption goes into the failure message for the queued
                // statements.
                if (cboObjectType.Text.ToString() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Task))
                {
                    eCurObject = Shared.NucleusEnumerators.Nucleus_Objects.Task;
                    sMsg = WMsg.MsgManager.GetCaptions("M_576");
                }
                else if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Document).ToUpper())
                {
                    eCurObject = Shared.NucleusEnumerators.Nucleus_Objects.Document;
                    sMsg = WMsg.MsgManager.GetCaptions("M_8081");
                }
                else if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Part).ToUpper())
                {
                    eCurObject = Shared.NucleusEnumerators.Nucleus_Objects.Part;
                    sMsg = WMsg.MsgManager.GetCaptions("M_8083");
                }
                else if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.BOM).ToUpper())
                {
                    eCurObject = Shared.NucleusEnumerators.Nucleus_Objects.BOM;
                    sMsg = WMsg.MsgManager.GetCaptions("M_578");
                }

                if (rbtLink.Checked == true)
                    sModeMsg = WMsg.MsgManager.GetCaptions("M_8352");
                else if (rbtRefer.Checked == true)
                    sModeMsg = WMsg.MsgManager.GetCaptions("M_8353");

                
                if( rbtLink.Checked == true)
                {                                          
                   if (( eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Document && bHasWF )
                        || (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Part && bHasWF)
                        || (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.BOM && bHasWF)
                        || (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Task && bHasWF)
                        )
                    iStatusUpdationMethod=1;
                }

                // Message shown only if running the queued statements fails.
                sLocalUpdateMessage = WMsg.MsgManager.GetCaptions("M_8379") + " " + sModeMsg + " " + WMsg.MsgManager.GetCaptions("M1_8379") + " " + sMsg + " " + WMsg.MsgManager.GetCaptions("M2_8379");

                // Preset with a generic error text that later calls may overwrite.
                sErr = WMsg.MsgManager.GetMessage("M_6250");

                oaLocalQueryArray = new ArrayList(0);

                sErrUser = string.Empty;
                oDsInputActionTask = null;
                oDrNew = null;
                oWbsGW = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                // Gets the input schema for AddRelatedItems; INPUT_MAIN then receives one row with
                // PROCESS_ID 1 and the task id.
                if (oWbsGW.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.AddRelatedItems, ref oDsInputActionTask, ref sErrUser) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new ApplicationException(sErrUser);
                }

                oDrNew = oDsInputActionTask.Tables["INPUT_MAIN"].NewRow();
                oDrNew["PROCESS_ID"] = 1;
                oDrNew["TASK_ID"] = iTaskID;
                oDsInputActionTask.Tables["INPUT_MAIN"].Rows.Add(oDrNew);
                oDsInputActionTask.AcceptChanges();

                oLocalOutputDs = new DataSet();
                oLocalGatewayHelpTools = new Nucleus_GateWay.cUtilities(ref oTools);
                bool bLocalUpdateConfirmed = false;
                bool bSaveChange = false;

                // One create row per selected object. OBJECT_ID must parse as an integer; an empty
                // or non-numeric value throws and ends the save through the catch.
                for (int iTemp = 0; iTemp < oDsLocal.Tables[0].Rows.Count; iTemp++)
                {                    
                    iObjID = System.Convert.ToInt32(oDsLocal.Tables[0].Rows[iTemp]["OBJECT_ID"].ToString().Trim());
                   
                    if (eObject == Shared.Enumerators.WorkBreakdown.ObjectType.FinalObject)
                    {
                        // An empty INT_REV_NO is treated as revision 0.
                        if (!(oDsLocal.Tables[0].Rows[iTemp]["INT_REV_NO"].ToString().Equals("")) && !(oDsLocal.Tables[0].Rows[iTemp]["INT_REV_NO"].ToString().Equals(string.Empty)))
                            iRevisionNo = Convert.ToInt32(oDsLocal.Tables[0].Rows[iTemp]["INT_REV_NO"].ToString().Trim());
                        else
                            iRevisionNo = 0;

                        // The column is added when the detail rows lack it, and rows without a
                        // value are marked "Manual" before they are copied to the caller.
                        if (!oDsLocal.Tables[0].Columns.Contains("RELATION_MODE"))
                        {
                            oDsLocal.Tables[0].Columns.Add("RELATION_MODE", typeof(string));
                        }

                        if (oDsLocal.Tables[0].Rows[iTemp]["RELATION_MODE"].Equals(DBNull.Value))
                            oDsLocal.Tables[0].Rows[iTemp]["RELATION_MODE"] = "Manual";

                        // Link sends the weightage from the spinner, Refer sends 0.
                        oDrNew = oDsInputActionTask.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].NewRow();
                        oDrNew["PROCESS_ID"] = 1;
                        if (rbtLink.Checked == true)
                        {
                            oDrNew["LINK_TYPE"] = (int)Shared.NucleusEnumerators.LinkStatus.Linked;
                            oDrNew["WEIGHTAGE"] = updWeightage.Value;
                        }
                        else
                        {
                            oDrNew["LINK_TYPE"] = (int)Shared.NucleusEnumerators.LinkStatus.Referred;
                            oDrNew["WEIGHTAGE"] = 0;
                        }
                        oDrNew["OBJECT_ID"] = iObjID;
                        oDrNew["OBJECT_TYPE"] = (int)eCurObject;
                        oDsInputActionTask.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Add(oDrNew);
                        oDsInputActionTask.AcceptChanges();
                        // One entry per object is queued; the list is copied into the statement
                        // array run with ExecuteSQL after a successful save.
                        oaLocalQueryArray.Capacity = oaLocalQueryArray.Capacity + 1;
                        oaLocalQueryArray.Add(sPreviousWF);
                        // Every row with this OBJECT_ID is annotated, so duplicate rows in
                        // oDsLocal all get the same values.
                        oDrOriginal = oDsLocal.Tables[0].Select("OBJECT_ID =" + iObjID);
                        for (int i = 0; i < oDrOriginal.Length; i++)
                        {
                            oDrOriginal[i]["LINK_TYPE"] = iPreventWF;
                            oDrOriginal[i]["LINK_TYPE_DESC"] = (rbtLink.Checked ? "Link" : "Refer");

                            if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Document)
                            {
                                oDrOriginal[i]["OBJECT_TYPE"] = Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.Document);
                                oDrOriginal[i]["OBJECT_TYPE_DESC"] = WMsg.MsgManager.GetCaptions("M_574");
                            }
                            else if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Part)
                            {
                                oDrOriginal[i]["OBJECT_TYPE"] = Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.Part);
                                oDrOriginal[i]["OBJECT_TYPE_DESC"] = WMsg.MsgManager.GetCaptions("M_577");
                            }
                            else if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.BOM)
                            {
                                oDrOriginal[i]["OBJECT_TYPE"] = Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.BOM);
                                oDrOriginal[i]["OBJECT_TYPE_DESC"] = WMsg.MsgManager.GetCaptions("M_578");
                            }
                            else if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Task)
                            {
                                oDrOriginal[i]["OBJECT_TYPE"] = Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.Task);
                                oDrOriginal[i]["OBJECT_TYPE_DESC"] = WMsg.MsgManager.GetCaptions("M_576");
                            }
                            oDrOriginal[i]["WEIGHTAGE"] = rbtLink.Checked ? updWeightage.Value : 0;

                            // Progress: a finished object counts as 100, otherwise the current
                            // workflow stage percentage is used with negatives raised to 0. For
                            // documents a DOC_STATUS of 3 counts as finished; for parts and BOMs
                            // the status must equal 2. The variable keeps the last value computed
                            // and is read again after the save.
                            if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Document)
                            {
                                if (int.Parse(oDrOriginal[i]["DOC_STATUS"].ToString()) == 3)
                                {
                                    dCurPercentageCompleted = 100;
                                    oDrOriginal[i]["PERCENTAGE_PROGRESS"] = dCurPercentageCompleted;
                                }
                                else
                                {
                                    iRet = oTask_WF.GetCurStagePercentage(iObjID, "DOC", ref dCurPercentageCompleted, ref sErr);
                                    if (iRet == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                    {
                                        if (dCurPercentageCompleted <= 0)
                                            dCurPercentageCompleted = 0;
                                        if (iPercentageCompleted > 0)
                                            dCurPercentageCompleted = iPercentageCompleted;
                                        oDrOriginal[i]["PERCENTAGE_PROGRESS"] = dCurPercentageCompleted;
                                    }
                                }
                            }
                            else if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Part)
                            {
                                if (int.Parse(oDrOriginal[i]["PART_STATUS"].ToString()) == 2)
                                {
                                    dCurPercentageCompleted = 100;
                                    oDrOriginal[i]["PERCENTAGE_PROGRESS"] = dCurPercentageCompleted;
                                }
                                else
                                {
                                    iRet = oTask_WF.GetCurStagePercentage(iObjID, "PRT", ref dCurPercentageCompleted, ref sErr);
                                    if (iRet == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                    {
                                        if (dCurPercentageCompleted <= 0)
                                            dCurPercentageCompleted = 0;
                                        oDrOriginal[i]["PERCENTAGE_PROGRESS"] = dCurPercentageCompleted;
                                    }
                                }
                            }
                            else if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.BOM)
                            {
                                if (int.Parse(oDrOriginal[i]["BOM_STATUS"].ToString()) == 2)
                                {
                                    dCurPercentageCompleted = 100;
                                    oDrOriginal[i]["PERCENTAGE_PROGRESS"] = dCurPercentageCompleted;
                                }
                                else
                                {
                                    iRet = oTask_WF.GetCurStagePercentage(iObjID, "BOM", ref dCurPercentageCompleted, ref sErr);
                                    if (iRet == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                    {
                                        if (dCurPercentageCompleted <= 0)
                                            dCurPercentageCompleted = 0;
                                        oDrOriginal[i]["PERCENTAGE_PROGRESS"] = dCurPercentageCompleted;
                                    }
                                }
                            }
                            else if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Task)
                            {
                                // Tasks use their stored PERCENT_COMPLETED; when the value is not
                                // above 0 the workflow stage percentage is asked instead. Example:
                                // "45" gives 45 directly, "0" falls back to the workflow value,
                                // and anything at or below 0 ends as 0.
                                string sSQLPer = "Select  PERCENT_COMPLETED from WBS_DETAILS "
                                                    + " where TASK_ID=" + iObjID;
                                string sCompPer = string.Empty;
                                CAccessGateway.GetFieldValue(sSQLPer, ref sCompPer, ref sErr);
                                if (sCompPer != string.Empty)
                                    dCurPercentageCompleted = Convert.ToDecimal(sCompPer.ToString());

                                if (dCurPercentageCompleted <= 0)
                                {
                                    iRet = oTask_WF.GetCurStagePercentage(iObjID, "TSK", ref dCurPercentageCompleted, ref sErr);
                                }

                                if (dCurPercentageCompleted <= 0)
                                    dCurPercentageCompleted = 0;

                                oDrOriginal[i]["PERCENTAGE_PROGRESS"] = dCurPercentageCompleted;
                            }


                        }
                        oDsLocal.AcceptChanges();
                        // Rows are imported only when the caller's data set has no row with that
                        // OBJECT_ID yet, so relating the same object twice does not duplicate it
                        // there.
                        if (oDsObjectsOriginal.Tables[0].Select("OBJECT_ID = " + oDsLocal.Tables[0].Rows[iTemp]["OBJECT_ID"]).Length == 0)
                        {                                                
                            oDsObjectsOriginal.Tables[0].ImportRow(oDsLocal.Tables[0].Rows[iTemp]);
                            oDsObjectsOriginal.AcceptChanges();
                        }
                        
                    }
                }


                // All create rows go to the gateway in one call, so either result applies to the
                // whole selection.
                if (oWbsGW.ManageTask(Shared.NucleusEnumerators.Task.Operations.AddRelatedItems, ref oDsInputActionTask, ref sErrUser) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    // Without PROCESS_DETAILS only the gateway's message is shown; with details
                    // the user may open the help window listing them.
                    if (oDsInputActionTask.Tables.Contains("PROCESS_DETAILS") == false || oDsInputActionTask.Tables["PROCESS_DETAILS"].Rows.Count == 0)
                        MessageBox.Show(sErrUser, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        if (MessageBox.Show(MsgManager.GetMessage("M_1031"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            oLocalGatewayHelpTools.ShowHelpWindow(ref oDsInputActionTask, oLocalOutputDs, MsgManager.GetMessage("M_16815"), bLocalUpdateConfirmed, ref bSaveChange, true, true);
                        }
                    }

                    DataRow[] oLocalDrForEach;
                    oLocalDrForEach = null;
                    // Rolls back the earlier import by removing every caller row whose OBJECT_ID
                    // appears in oDsLocal, then returns with bRelatedItemsSaved still false so
                    // btnSelect_Click keeps the form open.
                    for (int i = 0; i < oDsLocal.Tables[0].Rows.Count; i++)
                    {
                        oLocalDrForEach = oDsObjectsOriginal.Tables[0].Select("OBJECT_ID =" + oDsLocal.Tables[0].Rows[i]["OBJECT_ID"]);
                        if (oLocalDrForEach != null)
                        {
                            if (oLocalDrForEach.Length != 0)
                            {
                                for (int j = 0; j < oLocalDrForEach.Length; j++)
                                {
                                    oDsObjectsOriginal.Tables[0].Rows.Remove(oLocalDrForEach[j]);
                                }
                            }
                        }
                    }
                    oDsObjectsOriginal.AcceptChanges();
                    return;
                }
                else
                {
                    bUpdateDone = true;
                    bRelatedItemsSaved = true;
                    WBSFunctions oLocal = new WBSFunctions(ref oTools);
                    // After a successful save the task's document genealogy is reassigned, using
                    // the task id stored in INPUT_MAIN.
                    int iDocGenUpdationStatus = oLocal.AssignDocumentGenealogyintoTask(oTools.ConvertToInt(oDsInputActionTask.Tables["INPUT_MAIN"].Rows[0]["TASK_ID"].ToString()), ref sErr);
                    if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Document)
                    {
                        if (oDsInputActionTask.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Count > 0)
                        {
                            // Added documents are passed to automatic task linking, one INPUT_MAIN
                            // row each, with PROCESS_ID numbered from 1 and IDOC_ID set to the
                            // object id.
                            if (oWbsGW.GetSchemaAutoTaskLinking(ref oDsOperations, ref sErr) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                for (int i = 0; i < oDsInputActionTask.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Count; i++)
                                {
                                    oDrOperation = oDsOperations.Tables["INPUT_MAIN"].NewRow();
                                    oDrOperation["PROCESS_ID"] = i + 1;
                                    oDrOperation["IDOC_ID"] = oDsInputActionTask.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows[i]["OBJECT_ID"];
                                    oDsOperations.Tables["INPUT_MAIN"].Rows.Add(oDrOperation);
                                }
                                oWbsGW.AutoTaskLinking(ref oDsOperations, ref sErr);
                            }
                        }
                    }
                    if (bUpdateDone)
                    {
                        if (oDsLocal != null && oDsLocal.Tables.Count > 0 && oDsLocal.Tables[0].Rows.Count > 0)
                        {
                            //Task Change for Add
                            Shared.Enumerators.Objects eLogObject = Shared.Enumerators.Objects.ActionLinkedtoTask;
                            // History entry object and caption default to ActionLinkedtoTask and
                            // are replaced for tasks, documents, parts and BOMs.
                            string sHistoryMessage = WMsg.MsgManager.GetCaptions("M_8354");
                            if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Task)
                            {
                                eLogObject = Shared.Enumerators.Objects.Task;
                                sHistoryMessage = WMsg.MsgManager.GetCaptions("M_8355");
                            }
                            if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Document)
                            {
                                eLogObject = Shared.Enumerators.Objects.Document;
                                sHistoryMessage = WMsg.MsgManager.GetCaptions("M_8356");

                                // After adding a single document, when the task's workflow
                                // validates and the prompt returns 1, the task is sent on through
                                // the object viewer interface.
                                if (rbtnSingle.Checked)
                                {
                                    string sWFMessage = string.Empty;
                                    if (oTask_WF.ValidateObjectWorkFlow(iTaskID, "TSK", ref sWFMessage) == 1)
                                    {
                                        if (oTask_WF.Prompt("TSK", Shared.Enumerators.ObjectSendType.AskPromptInterTransmittal) == 1)
                                        {
                                            Shared.IShowObjects oShowObjects = null;
                                            oShowObjects = oTools.oIShowObj;
                                            oShowObjects.SentTask(iTaskID, ref sErr);
                                        }
                                    }
                                }
                            }

                            if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.Part)
                            {
                                eLogObject = Shared.Enumerators.Objects.Part;
                                sHistoryMessage = WMsg.MsgManager.GetCaptions("M_8357");
                            }
                            if (eCurObject == Shared.NucleusEnumerators.Nucleus_Objects.BOM)
                            {
                                eLogObject = Shared.Enumerators.Objects.BOM;
                                sHistoryMessage = WMsg.MsgManager.GetCaptions("M_8358");
                            }


                            int iGenoValue = -1;
                            for (int i = 0; i < oDsLocal.Tables[0].Rows.Count; i++)
                            {
                                // One history entry per added row; TryParse leaves 0 when
                                // OBJECT_ID does not parse, and that 0 is logged.
                                int.TryParse(oDsLocal.Tables[0].Rows[i]["OBJECT_ID"].ToString(), out iGenoValue);
                                oTools.WriteLog(Shared.Enumerators.LogOperations.TaskChangesAddRelatedItem, iTaskID, iTaskRevNo, sHistoryMessage, iGenoValue, eLogObject, ref sErr);
                            }

                        }

                        DataRow[] oDrForSubTask;
                        DataRow[] oDrOriginalLocal;
                        string[] saQueryNative;
                        string[] saActCtrlPFlag;
                        // The queued entries are copied into the statement array; the status array
                        // has the same length.
                        saQueryNative = new string[oaLocalQueryArray.Count];
                        saActCtrlPFlag = new string[oaLocalQueryArray.Count];
                        oaLocalQueryArray.CopyTo(saQueryNative);

                        if (dCurPercentageCompleted == 100)
                        {
                            oDrForSubTask = oDsObjectsOriginal.Tables[0].Select("PERCENTAGE_PROGRESS < 100 AND LINK_TYPE =0");
                            if (oDrForSubTask.Length == 0 && rbtLink.Checked && iWFTeamID == -1 && !bPassWF)
                            {
                                if (bIsDocumentTask)
                                {
                                    oDrOriginalLocal = oDsObjectsOriginal.Tables[0].Select("OBJECT_TYPE = 0");
                                }
                            }
                            else if (iWFTeamID != -1 | bPassWF)
                            { 
                                iDocApprovalStatusCode = 0; 
                            }
                        }
                        else if (iWFTeamID != -1 | bPassWF)
                        {
                            iDocApprovalStatusCode = 0;
                        }

                        // A return of -1 ends the save with the update message and sErr; the
                        // relations have already been saved by the gateway at that point.
                        iRet = oTools.ExecuteSQL(oTools.Native, saQueryNative, ref saActCtrlPFlag, ref sErr);
                        if (iRet == -1)
                            throw new ApplicationException(sLocalUpdateMessage + "\n\n" + sErr);
                        
                        // For each document row related with Link, the actual progress percentage
                        // is captured; the progress column is read first and empty values count as
                        // 0.
                        for (int iLocalCacheVar = 0; iLocalCacheVar < oDsLocal.Tables[0].Rows.Count; iLocalCacheVar++)
                        {
                            if (oDsLocal.Tables[0].Rows[iLocalCacheVar]["PERCENTAGE_PROGRESS"].ToString() != string.Empty && oDsLocal.Tables[0].Rows[iLocalCacheVar]["PERCENTAGE_PROGRESS"] != System.DBNull.Value)
                                dCurPercentageCompleted = System.Convert.ToDecimal(oDsLocal.Tables[0].Rows[iLocalCacheVar]["PERCENTAGE_PROGRESS"].ToString());
                            else
                                dCurPercentageCompleted = 0;
                            if (oDsLocal.Tables[0].Rows[iLocalCacheVar]["OBJECT_TYPE"].Equals(Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.Document)) 
                                && iPreventWF == Convert.ToInt32(Shared.NucleusEnumerators.LinkStatus.Linked))
                            {
                                string[] saLocalArray = null;
                                string[] saLocalStringArray = null;
                                decimal decLocalPercentComplete = 0;
                                
                                iRet = oWBSPublicTools.CaptureActualPercentage(Convert.ToInt32(oDsLocal.Tables[0].Rows[iLocalCacheVar]["OBJECT_ID"].ToString()), 1, ref saLocalArray, ref decLocalPercentComplete, ref sErr);
                            }
                            
                        }
                    }
                    
                }

                // Closes the form after a complete save; when an exception occurs this method
                // itself does not close it.
                Close();
            }
            
            catch (Exception excp)
            {
                // The message is kept and shown from the finally block, after the status bar has
                // been cleared.
                sGenoOpenedBy = excp.Message;
                try
                {
                    this.oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                this.oTools.Msg(); // set the status bar to null
                if (sGenoOpenedBy.Length > 0)
                    MessageBox.Show(sGenoOpenedBy, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

        }

        #endregion

        #region Event handler for cmdSelect - [ ... ] - Browse

        private void cmdSelect_Click(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region Event handler for cmdOk - [Ok] - Add

        /// <summary>
        /// Saves whatever oDsLocal currently holds without a new selection; btnSelect_Click is the
        /// path that runs the checks and the selection first.
        /// </summary>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            Add_selected_object();
        }

        #endregion

        #region Event handler for cmdCancel - [Cancel] - Exit window

        /// <summary>
        /// Cancels without saving; FormClosing still stores the current choices in the cache.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch { }
            finally
            {
                // Resets the shared sender caption on frmTaskDetails;
                // cboObjectType_SelectedIndexChanged compares against it to disable picking
                // existing objects, so leaving it set would affect the next dialog.
                frmTaskDetails.sSenderText = WMsg.MsgManager.GetCaptions("M_8359");
            }
        }

        #endregion

        #region Event handler for cboMode - [Mode] - Used to change another source of getting the data [wrench/file system]

        private void cboMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region Event handler for cboRelation - [Mode] - Used to change another source of getting the data [wrench/file system]

        /// <summary>
        /// Locks the object type to the first entry while Link is chosen for document tasks or
        /// tasks with a workflow, and enables the weightage only for Link on FinalObject relations.
        /// </summary>
        private void cboRelation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (eObject == Shared.Enumerators.WorkBreakdown.ObjectType.FinalObject && (bIsDocumentTask || iPreventActionItem > 0))                {                   
                    if (rbtLink.Checked)
                    {
                        cboObjectType.SelectedIndex = 0;
                        cboObjectType.Enabled = false;
                    }
                    else if (rbtRefer.Checked)
                    {
                        cboObjectType.Enabled = true;
                    }
                }

                if (rbtLink.Checked && eObject == Shared.Enumerators.WorkBreakdown.ObjectType.FinalObject)
                {
                    updWeightage.Enabled = true;
                }
                else
                {
                    updWeightage.Enabled = false;
                }

                
            }
            catch{}
        }

        #endregion

        #region Function used to build localisationinformation

        /// <summary>
        /// Applies the assembly's UI customisation to this form through CGuiApi; any failure is
        /// ignored and the form keeps its designer texts.
        /// </summary>
        private void Localise()
        {
            CGuiApi oLocalGuiApi = new CGuiApi();
            System.Windows.Forms.Form oLocalTempForm = null;
            string sLocalErrorMessage = string.Empty;
            try
            {
                oLocalTempForm = this;
                if (oLocalGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oLocalTempForm, ref sLocalErrorMessage) != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    return;
            }
            catch { }
        }


        #endregion

        #region Event handler while loading the GUI

        /// <summary>
        /// Prepares the controls from the public fields set by the caller, so those fields must be
        /// assigned before the form is shown. Any exception skips the remaining setup silently, but
        /// Localise still runs afterwards.
        /// </summary>
        private void frmRelateObject_Load(object sender, System.EventArgs e)
        {
            try
            {
                rbtFromWrench.Enabled = true;
                // Items are appended after the designer's single resource item, which stays at
                // index 0: Part only with part integration 1, BOM only with BOM integration 1,
                // then Task. Example: with part integration on and BOM off, index 1 is Part and
                // index 2 is Task.
                if (oTools.IntegratePart == 1)
                    cboObjectType.Items.Add(WMsg.MsgManager.GetCaptions("M_577"));
                if (oTools.IntegrateBOM == 1)
                    cboObjectType.Items.Add(WMsg.MsgManager.GetCaptions("M_8363"));
                cboObjectType.Items.Add(WMsg.MsgManager.GetCaptions("M_576"));
                rbtLink.Checked = true;
                rbtNew.Checked = true;

                if (eObject == Shared.Enumerators.WorkBreakdown.ObjectType.FinalObject)
                {
                    // The cached index is applied directly; an index beyond the current item list
                    // throws and ends the rest of Load through the catch. Relation "0" restores
                    // Link and any other value Refer; mode "0" restores New and any other value
                    // selects existing objects when that option is enabled.
                    if (File.Exists(sCacheFileName))
                    {
                        DataSet oDsSelectTypeCache = new DataSet();
                        oDsSelectTypeCache.ReadXml(sCacheFileName);
                        if (oDsSelectTypeCache != null && oDsSelectTypeCache.Tables.Count > 0 && oDsSelectTypeCache.Tables[0].Rows.Count > 0)
                        {
                            cboObjectType.SelectedIndex = Convert.ToInt32(oDsSelectTypeCache.Tables[0].Rows[0]["SELECTED_OBJECT"].ToString());
                        }
                        else
                        {
                            cboObjectType.SelectedIndex = 0;
                        }

                        if (oDsSelectTypeCache.Tables[0].Columns.Contains("RELATION"))
                        {
                            if (oDsSelectTypeCache.Tables[0].Rows[0]["RELATION"].ToString().Length > 0)
                            {
                                if (oDsSelectTypeCache.Tables[0].Rows[0]["RELATION"].ToString() == "0")
                                    rbtLink.Checked = true;
                                else
                                    rbtRefer.Checked = true;
                            }
                        }
                        if (oDsSelectTypeCache.Tables[0].Columns.Contains("MODE"))
                        {
                            if (oDsSelectTypeCache.Tables[0].Rows[0]["MODE"].ToString().Length > 0)
                            {
                                if (oDsSelectTypeCache.Tables[0].Rows[0]["MODE"].ToString() == "0")
                                    rbtNew.Checked = true;
                                else if (rbtFromWrench.Enabled)
                                {
                                    rbtFromWrench.Checked = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        cboObjectType.SelectedIndex = 0;
                    }

                    // Weightage starts at 1 and Link follows the disable flag.
                    updWeightage.Value = 1;
                    rbtLink.Enabled = !IsDisableLinkedDocument;

                    // A non-document task on the first object type starts with Refer.
                    if ( !bIsDocumentTask && cboObjectType.SelectedIndex == 0 )
                    {
                        rbtRefer.Checked = true;
                    }
                }
                else if (eObject == Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence)
                {
                    // Correspondence fixes everything: first object type, weightage 1, and all
                    // relation, mode and type controls disabled.
                    cboObjectType.SelectedIndex = 0;
                    updWeightage.Value = 1;
                    updWeightage.Enabled = false;
                    cboObjectType.Enabled = false;
                    rbtLink.Enabled = false;
                    rbtRefer.Enabled = false;
                    rbtNew.Enabled = false;
                    rbtFromWrench.Enabled = false;
                    if (!bIsDocumentTask)
                    {
                        rbtRefer.Checked = true;
                    }
                }
                // Summary tasks can only refer.
                if (iSummary_Task == 1)
                {
                    rbtRefer.Checked = true;
                    rbtLink.Enabled = false;
                    rbtRefer.Enabled = false;
                    
                    
                }
                // Marks the task as having a workflow so the relation handler locks the object
                // type for Link.
                if (this.oWFTools.HasWorkflow(iTaskID, false) == 1)
                {
                    iPreventActionItem = 1;
                }

                // Whenever Link ends up disabled, Refer is checked so a disabled option is never
                // the selected one.
                if (!rbtLink.Enabled)
                {
                    rbtLink.Checked = false;
                    rbtRefer.Checked = true;
                }

                Shared.CWEIManager oLocalWeiManager;
                object oLocalTempObject;
                string sLocalTempMessage;

                oLocalWeiManager = null;
                oLocalTempObject = null;
                oLocalWeiManager = new Shared.CWEIManager(ref this.oTools);
                oLocalTempObject = this;
                sLocalTempMessage = string.Empty;
                // Registers the form with the CWEIManager under this module and form name; the
                // result is ignored.
                if (oLocalWeiManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,
                                this.Name,
                                ref oLocalTempObject, ref sLocalTempMessage) != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                }
                // A disabled linked document locks the object type to the first entry; this runs
                // last and overrides any cached index.
                if (IsDisableLinkedDocument)
                {
                    cboObjectType.SelectedIndex = 0;
                    cboObjectType.Enabled = false;
                }
                else
                {
                    cboObjectType.Enabled = true;
                }
            }
            catch { }
            #region Localize the screen
            // Runs outside the try so it executes even when the setup above failed.
            Localise();
            #endregion


        }
        #endregion

        #region Event handler while selecting the object type
        /// <summary>
        /// Select document,Part or BOM types are varried from this function
        /// </summary>
        private void cboObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            #region VARIABLE DECLARATION
            // Resets the object-type dependent options. oDsLocal and iObjID are cleared first so
            // an earlier pick of another type cannot be saved under the new type. Task allows only
            // existing objects with single or multiple selection, and for non-document tasks its
            // relation buttons follow the disable flag; Part and BOM allow only single selection;
            // other types start on New. The summary and disabled-link rules are applied last
            // because the branches can re-enable Link.
            oDsLocal = null;
            iObjID = 0;
            #endregion

            try
            {
                if (cboObjectType.Text.ToString() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Task))
                {
                    // Tasks can only be chosen from existing ones.
                    rbtFromWrench.Checked = true;
                    rbtFromWrench.Enabled = false;
                    rbtNew.Enabled = false;
                    btnSelect.Enabled = true;
                    rbtnSingle.Checked = true;
                    rbtnSingle.Enabled = true;
                    rbtnMultiple.Enabled = true;
                    if (bIsDocumentTask)
                    {
                    }
                    else
                    {
                        if (IsDisableLinkedDocument)
                        {
                            rbtLink.Enabled = false;
                            rbtRefer.Enabled = false;
                        }
                        else
                        {
                            rbtLink.Enabled = true;
                            rbtRefer.Enabled = true;
                        }
                    }
                }
                else if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Part).ToUpper())
                {
                    // Part starts on New with single selection locked; choosing existing parts
                    // later reopens both choices through rbtNew_CheckedChanged.
                    rbtNew.Checked = true;
                    rbtFromWrench.Enabled = true;
                    rbtNew.Enabled = true;
                    btnSelect.Enabled = true;
                    rbtnSingle.Checked = true;
                    rbtnSingle.Enabled = false;
                    rbtnMultiple.Enabled = false;
                }
                else if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.BOM).ToUpper())
                {
                    // BOM also resets the relation to Link, in addition to New and single
                    // selection.
                    rbtNew.Checked = true;
                    rbtLink.Checked = true;
                    rbtFromWrench.Enabled = true;
                    rbtNew.Enabled = true;
                    btnSelect.Enabled = true;
                    rbtnSingle.Checked = true;
                    rbtnSingle.Enabled = false;
                    rbtnMultiple.Enabled = false;
                }
                else
                {
                    rbtNew.Checked = true;
                    rbtNew.Enabled = true;
                    //if the header of the screen is create new task from view made action item then 
                    //disable the option from wrench
                    if (frmTaskDetails.sSenderText.Equals(WMsg.MsgManager.GetCaptions("M_8360")))
                    {
                        rbtFromWrench.Enabled = false;
                    }
                    else
                    {
                        rbtFromWrench.Enabled = true;
                    }
                    rbtLink.Enabled = true;
                    rbtRefer.Enabled = true;
                    btnSelect.Enabled = true;
                    // A document task with a sheet number and Link is limited to single selection;
                    // otherwise both choices are open and single is preselected.
                    if (bIsDocumentTask && sSheetNo.ToString().Length > 0 && rbtLink.Checked)
                    {
                        rbtnSingle.Checked = true;
                        rbtnSingle.Enabled = false;
                        rbtnMultiple.Enabled = false;
                    }
                    else
                    {
                        rbtnSingle.Checked = true;
                        rbtnSingle.Enabled = true;
                        rbtnMultiple.Enabled = true;
                    }

                    rbtLink.Enabled = !IsDisableLinkedDocument;
                }

                // Summary tasks are forced back to Refer after the branches above.
                if (iSummary_Task == 1)
                {
                    rbtRefer.Checked = true;
                    rbtLink.Enabled = false;
                    rbtRefer.Enabled = false;
                    
                }

                if (!rbtLink.Enabled)
                {
                    rbtLink.Checked = false;
                    rbtRefer.Checked = true;
                }

            }
            catch (Exception ex)
            {
                // Errors are only logged; the controls keep whatever state was reached.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }


        #endregion
        private void updWeightage_ValueChanged(object sender, EventArgs e)
        {

        }
        #region Event handler on clicking select button
        /// <summary>
        /// validate selected object
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            #region VARIABLE DECLARATION
            // Runs the whole flow: security and workflow checks, Select_Object, an optional status
            // copy to linked documents, then the save in Add_selected_object. The click itself
            // closes the form with OK only when rows were selected and, unless bAddTaskRelatedDoc
            // is set, the save succeeded. Errors are shown, logged and swallowed, and the shared
            // sender caption is reset in the finally block.
            bool bInformUser = false;
            iRet = -1;
            Utilities.DocumentTools oDTools = new Utilities.DocumentTools(ref oTools);
            Nucleus_GateWay.cDocument oDocumentGateway = new Nucleus_GateWay.cDocument(ref oTools);
            Nucleus_GateWay.cUtilities oGatewayHelpTools = new Nucleus_GateWay.cUtilities(ref oTools);

            #endregion
            try
            {
                #region VALIDATIONS
                // Documents need the task permission matching the relation: ControlWorkflow for
                // Link, ReferDocument for Refer. A failed check or no access stops the click only
                // when an error text was returned.
                if (cboObjectType.Text.ToString().Trim() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Document).Trim())
                {
                    Shared.NucleusEnumerators.SecurityAccess oSecurityAccess = Shared.NucleusEnumerators.SecurityAccess.None;
                    // Created lazily and kept for later clicks.
                    if ((object)this.oNucSecurity == null)
                        this.oNucSecurity = new Nucleus_GateWay.cSecurity(ref this.oTools);
                    if (rbtLink.Checked == true)
                        eSuccess = this.oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Task.Security>(iTaskID, Shared.NucleusEnumerators.Nucleus_Objects.Task, Shared.NucleusEnumerators.Task.Security.ControlWorkflow, oTools.LoginName, ref oSecurityAccess, ref this.sErr);
                    else if (rbtRefer.Checked == true)
                        eSuccess = this.oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Task.Security>(iTaskID, Shared.NucleusEnumerators.Nucleus_Objects.Task, Shared.NucleusEnumerators.Task.Security.ReferDocument, oTools.LoginName, ref oSecurityAccess, ref this.sErr);
                    if (eSuccess != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success || oSecurityAccess == Shared.NucleusEnumerators.SecurityAccess.None)
                    {
                        if (this.sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                    }
                }
                // A task with a workflow team asks for confirmation before a document is referred;
                // an error from the dialog throws, and an unconfirmed answer ends the click
                // quietly.
                if (iWFTeamID > 0)
                {
                    if (cboObjectType.Text.ToString().Trim() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Document).Trim())
                    {
                        if (rbtRefer.Checked == true)
                        {

                            iRet = oDTools.ShowRememberMessage(false, Shared.Enumerators.MessagesDialog.MessageType.LinkingDocWithWFForTaskAllocation, ref bInformUser);
                            if (iRet < 0)
                                throw new ApplicationException(WMsg.MsgManager.GetMessage("M_16816"));
                            if (!bInformUser)
                                return;
                        }
                    }
                }
                #endregion
                int iReturnTemp = 1;

                // Cleared so rows from an earlier click are not added again.
                oDsLocal = null;
                // Starts at 1; Select_Object sets -1 on failure.
                Select_Object(ref iReturnTemp);
                // Nothing further happens unless the selection succeeded and produced at least one
                // row.
                if (iReturnTemp == 1 && oDsLocal != null && oDsLocal.Tables.Count > 0 && oDsLocal.Tables[0].Rows.Count > 0)
                {
                    // Adds the icon column when missing and stamps each row with an icon key and
                    // an OBJECT_TYPE code per combo type: 0 for Document, 1 for Task, 2 for Part,
                    // 8 for BOM.
                    if (!oDsLocal.Tables[0].Columns.Contains("FILE_ICONS"))
                        oDsLocal.Tables[0].Columns.Add("FILE_ICONS", typeof(System.String));
                    foreach (DataRow Row in oDsLocal.Tables[0].Rows)
                    {
                        if (cboObjectType.Text.ToString().Trim() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Document).Trim())
                        {
                            Row["FILE_ICONS"] = Row["FILE_ICONS"]; 
                            Row["OBJECT_TYPE"] = 0;
                        }
                        else if (cboObjectType.Text.ToString().Trim() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Task).Trim())
                        {
                            Row["FILE_ICONS"] = "_task";
                            Row["OBJECT_TYPE"] = 1;
                        }
                        else if (cboObjectType.Text.ToString().Trim() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Part).Trim())
                        {
                            Row["FILE_ICONS"] = "_part";
                            Row["OBJECT_TYPE"] = 2;
                        }
                        else if (cboObjectType.Text.ToString().Trim() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.BOM).Trim())
                        {
                            Row["FILE_ICONS"] = "_bom";
                            Row["OBJECT_TYPE"] = 8;
                        }
                    }
                    oDsLocal.AcceptChanges();

                    // Linked documents take over the task's internal approval status: the task's
                    // INT_STATUS_CODE and REV_REQ_INTERNAL are read and, when the status is
                    // non-empty, written onto every selected document in one UpdateDocument call,
                    // each row keyed by its document id.
                    if (cboObjectType.Text.ToString().Trim() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Document).Trim() && rbtLink.Checked)
                    {
                        string[] saSelectQuery = null;
                        DataSet oDsInputs = new DataSet();
                        // Only UnExpectedReturnCode counts as failure for the schema and update
                        // calls.
                        eSuccess = oDocumentGateway.GetSchemaUpdateDocument(ref oDsInputs, ref sErr);
                        if (eSuccess == Shared.NucleusEnumerators.ReturnCode_Nucleus.UnExpectedReturnCode)
                        {
                            oDocumentGateway = null;
                            throw new ApplicationException(WMsg.MsgManager.GetMessage("M_5988"));
                        }
                        saSelectQuery = new string[1];
                        DataRow oDr;
                        DataSet oDsTaskStatus = new DataSet();
                        saSelectQuery[0] = "*,SELECT INT_STATUS_CODE,REV_REQ_INTERNAL FROM WBS_DETAILS WHERE TASK_ID=" + iTaskID;
                        iRet = oTools.GetData(oTools.Native, saSelectQuery, ref oDsTaskStatus, ref sErr);
                        if (oDsTaskStatus != null && oDsTaskStatus.Tables.Count > 0 && oDsTaskStatus.Tables[0].Rows.Count > 0)
                        {
                            if (oDsTaskStatus.Tables[0].Rows[0]["INT_STATUS_CODE"] != DBNull.Value && oDsTaskStatus.Tables[0].Rows[0]["INT_STATUS_CODE"] != null && oDsTaskStatus.Tables[0].Rows[0]["INT_STATUS_CODE"].ToString().Length > 0)
                            {
                                foreach (DataRow odr in oDsLocal.Tables[0].Rows)
                                {
                                    oDr = oDsInputs.Tables["INPUT_MAIN"].NewRow();
                                    oDr["PROCESS_ID"] = Convert.ToInt32(odr["OBJECT_ID"].ToString());
                                    oDr["IDOC_ID"] = Convert.ToInt32(odr["OBJECT_ID"].ToString());
                                    oDr["INT_APPR_STATUS_CODE"] = oDsTaskStatus.Tables[0].Rows[0]["INT_STATUS_CODE"];
                                    oDr["REV_REQ_INTERNAL"] = oDsTaskStatus.Tables[0].Rows[0]["REV_REQ_INTERNAL"];
                                    oDsInputs.Tables["INPUT_MAIN"].Rows.Add(oDr);
                                }
                            }

                            if (oDsInputs != null && oDsInputs.Tables.Count > 0 && oDsInputs.Tables["INPUT_MAIN"].Rows.Count > 0)
                            {
                                eSuccess = Shared.NucleusEnumerators.ReturnCode_Nucleus.UnExpectedReturnCode;
                                // eSuccess is reset just before the call, so the check below
                                // reflects this update alone.
                                eSuccess = oDocumentGateway.UpdateDocument(ref oDsInputs, ref sErr, false);
                                if (eSuccess == Shared.NucleusEnumerators.ReturnCode_Nucleus.UnExpectedReturnCode)
                                {
                                    if (oDsInputs.Tables.Contains("PROCESS_DETAILS") && oDsInputs.Tables["PROCESS_DETAILS"].Rows.Count > 0)
                                    {
                                        DataSet oDsHelpWindow = new DataSet();
                                        int iReturnValueForHelpWindow = -1;
                                        // On failure with process details, only rows whose
                                        // PROCESS_STATUS is not 1 (null counts as 0) are listed,
                                        // and the click ends without saving relations. Without
                                        // details an exception carries the message.
                                        oDsHelpWindow.Merge(oDsInputs.Tables["PROCESS_DETAILS"].Select("ISNULL(PROCESS_STATUS,0) <> 1"));
                                        oGatewayHelpTools.ShowHelpWindow(oDsHelpWindow, WMsg.MsgManager.GetMessage("M_16817"), 0, ref iReturnValueForHelpWindow);
                                        return;
                                    }
                                    throw new ApplicationException(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16817"), 305071, true) + sErr);
                                }
                            }
                        }
                    }
                    // When the document tools or bulk window already report bAddTaskRelatedDoc,
                    // the save step is skipped; otherwise the form stays open unless
                    // Add_selected_object confirms the save.
                    if (!bAddTaskRelatedDoc)
                    {
                        bRelatedItemsSaved = false;
                        Add_selected_object();
                        if (!bRelatedItemsSaved)
                            return;
                    }
                    DialogResult = DialogResult.OK;
                    Close();
                }


            }

            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                #region DISPOSE TEMPORARY VARIABLES
                oDTools = null;
                oDocumentGateway = null;
                oGatewayHelpTools = null;
                #endregion
                // Resets the shared sender caption on every exit, as Cancel and FormClosing do.
                frmTaskDetails.sSenderText = WMsg.MsgManager.GetCaptions("M_8359");
            }

        }
        #endregion

        #region Event handler on radio button new link status is changed
        /// <summary>
        /// Select multiple checkbox takes two vales for rbtnNew and else[flag value]
        /// </summary>
        private void rbtNew_CheckedChanged(object sender, EventArgs e)
        {
            // Raised both when New is checked and when it is unchecked because the other mode
            // button was chosen. Task keeps both selection choices open; Part and BOM are
            // single-only with New and open with existing objects; other types lock single
            // selection when a sheet number is known and Link is chosen.
            try
            {
                if (cboObjectType.Text.ToString() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Task))
                {
                    rbtnSingle.Checked = true;
                    rbtnMultiple.Enabled = true;
                    rbtnSingle.Enabled = true;
                }
                else if (cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Part).ToUpper()
                    || cboObjectType.Text.ToString().ToUpper() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.BOM).ToUpper())
                {
                    if (rbtNew.Checked)
                    {
                        rbtnSingle.Checked = true;
                        rbtnMultiple.Enabled = false;
                        rbtnSingle.Enabled = false;
                    }
                    else
                    {
                        rbtnSingle.Checked = true;
                        rbtnMultiple.Enabled = true;
                        rbtnSingle.Enabled = true;
                    }
                }
                else
                {
                    if (sSheetNo.ToString().Length > 0 && rbtLink.Checked)
                    {
                        rbtnSingle.Checked = true;
                        rbtnSingle.Enabled = false;
                        rbtnMultiple.Enabled = false;
                    }
                    else
                    {
                        rbtnSingle.Checked = true;
                        rbtnMultiple.Enabled = true;
                        rbtnSingle.Enabled = true;
                    }
                }

            }
            catch (Exception excp)
            {
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }

        }
        #endregion

        /// <summary>
        /// rbtLink and rbtRefer share a panel, so this handler runs for either choice. Refer
        /// disables the weightage and resets it to 1; for documents, a sheet number with Link locks
        /// single selection, and any other document combination reopens both choices.
        /// </summary>
        private void rbtLink_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbtLink.Checked == true)
                updWeightage.Enabled = true;
            else
            {
                updWeightage.Enabled = false;
                updWeightage.Value = 1;
            }
            if (this.cboObjectType.Text.ToString() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Document) && sSheetNo.Length > 0 && rbtLink.Checked == true)
            {
                rbtnSingle.Checked = true;
                rbtnSingle.Enabled = false;
                rbtnMultiple.Enabled = false;
            }
            else
                if( this.cboObjectType.Text.ToString() == nameof(Shared.NucleusEnumerators.Nucleus_Objects.Document))
                {
                    rbtnSingle.Enabled = true;
                    rbtnMultiple.Enabled = true;
                }
        }

        /// <summary>
        /// Writes the current object type index, relation and mode to the cache file on every
        /// close, creating the folder when needed. A relation or mode with neither button checked
        /// is stored as -1, which Load reads back as Refer or existing objects. Example: Refer, New
        /// and index 2 are stored as RELATION 1, MODE 0 and SELECTED_OBJECT 2.
        /// </summary>
        private void frmRelateObject_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            
            {
                int iLink = -1;
                int iMode = -1;
                // Enum.Parse of the member's own name returns the same member, so the values
                // stored are 0 or 1 as declared in Relation and ModeOfObject.
                if (rbtLink.Checked)
                    iLink = (int)Enum.Parse(typeof(Relation), Relation.Link.ToString());
                else if (rbtRefer.Checked)
                    iLink = (int)Enum.Parse(typeof(Relation), Relation.Refer.ToString());

                if (rbtNew.Checked)
                    iMode = (int)Enum.Parse(typeof(ModeOfObject), ModeOfObject.New.ToString());
                else if (rbtFromWrench.Checked)
                    iMode = (int)Enum.Parse(typeof(ModeOfObject), ModeOfObject.ExistingFromWrench.ToString());

                // Removes the file name from the path, leaving the folder with its trailing
                // separator.
                string sDirectoryPath = sCacheFileName.Replace(Path.GetFileName(sCacheFileName), "");
                if (!Directory.Exists(sDirectoryPath))
                    Directory.CreateDirectory(sDirectoryPath);

                DataSet oDsSelectTypeCache = new DataSet();
                DataTable oDtTypeObj = new DataTable();
                oDtTypeObj.Columns.Add("SELECTED_OBJECT", typeof(int));
                oDtTypeObj.Columns.Add("RELATION", typeof(int));
                oDtTypeObj.Columns.Add("MODE", typeof(int));
                DataRow odr = oDtTypeObj.NewRow();
                odr["SELECTED_OBJECT"] = cboObjectType.SelectedIndex;
                odr["RELATION"] = iLink;
                odr["MODE"] = iMode;
                oDtTypeObj.Rows.Add(odr);
                oDsSelectTypeCache.Tables.Add(oDtTypeObj);
                // WriteXml replaces the previous cache with this single row.
                oDsSelectTypeCache.WriteXml(sCacheFileName);
            }
            catch (Exception ex)
            {
                // Failures are only logged; closing is not cancelled.
                oTools.ErrorLog(ex.Message, ex.Message, "FormClosing", "frmRelateObject", "WBS");
            }
            finally
            {
                frmTaskDetails.sSenderText = WMsg.MsgManager.GetCaptions("M_8359");
            }

        }

        /// <summary>
        /// Opens the part master for a new part in task context, with the genealogy data and a last
        /// argument true for Link. If the dialog returns part details, PART_ID of the first row is
        /// set from iPartID and that part's details are loaded into the data set passed by
        /// reference, which Select_Object supplies as its oDsLocal field. Errors go into rsErr and
        /// the error log; nothing is shown to the user here.
        /// </summary>
        private void SelectNewPart(DataTable ODtPartGeno,ref DataSet oDsLocal,ref string rsErr)
        {
            DataSet oDs = new DataSet();
            
            try
            {                
                EPCBL.WBS oWBS = new EPCBL.WBS(ref oTools);                
                PartMaster.frmPartMaster oPartMaster;
                if(rbtLink.Checked)
                {
                    oPartMaster = new PartMaster.frmPartMaster(ref oTools, iPartGenoKey, Shared.Enumerators.ObjectType.Task, ODtPartGeno, true);
                }
                else
                   oPartMaster = new PartMaster.frmPartMaster(ref oTools, iPartGenoKey, Shared.Enumerators.ObjectType.Task, ODtPartGeno, false);
                oPartMaster.ShowDialog();
                if (oPartMaster.oDsPartDetails != null && oPartMaster.oDsPartDetails.Tables.Count > 0 && oPartMaster.oDsPartDetails.Tables[0].Rows.Count > 0)
                {
                    oDs = oPartMaster.oDsPartDetails;
                    oDs.Tables[0].Rows[0]["PART_ID"] = oPartMaster.iPartID;

                    string sPartID = string.Empty;
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        sPartID = oDs.Tables[0].Rows[0]["PART_ID"].ToString();

                    if (sPartID != string.Empty)
                        iRet = oWBS.GetObjectDetails(sPartID, Shared.NucleusEnumerators.Nucleus_Objects.Part, ref oDsLocal, ref rsErr);
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.Message, ex.Message, "SelectNewPart", "frmRelateObject", "WBS");
            }

        }
        /// <summary>
        /// Replaces iGenoKey with the cached genealogy key stored for module 16, sub-module 0,
        /// taking CACHE_VALUE of the first row through ConvertToInt. Correspondence, a failed
        /// lookup or no cache rows leave the key unchanged, so the caller's -1 remains. Exceptions
        /// are shown in a message box and not passed on.
        /// </summary>
        private void GetGeneologyCachedOperationOnAdd(ref int iGenoKey)
        {
            string sErr = string.Empty;
            string[] saCacheQuery = new string[1];
            DataSet oDSCache = new DataSet();
            string sCacheGenoKey = string.Empty;
            int iCacheType = -1;
            Nucleus_GateWay.cUtilities oUtils = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus iReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.UnExpectedReturnCode;
            int iModuleNo = -1;
            int iSubModuleNo = -1;
            string sOptionalCriteria = string.Empty;
            try
            {
                if (bIsCorrespondance)
                    return;
                
                iModuleNo = 16;
                iSubModuleNo = 0;
                iReturn = oUtils.GetCacheDetails(ref oDSCache, iModuleNo, iSubModuleNo, sOptionalCriteria, ref sErr);
                if (iReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    if (oDSCache != null && oDSCache.Tables.Count > 0 && oDSCache.Tables[0].Rows.Count > 0)
                    {
                        sCacheGenoKey = oDSCache.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                        iGenoKey = oTools.ConvertToInt(sCacheGenoKey);
                    }
                }
                else
                {
                    return;
                }
            
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                saCacheQuery = null;
                oDSCache = null;
            }
        }

        /// <summary>
        /// Designer disposal of the components container before the base form is disposed.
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
        /// Designer layout: the weightage spinner has two decimals, a maximum of 1000 and starts at
        /// 1; the type list is a drop-down list seeded with one resource item that Load extends.
        /// Only rbtNew and rbtLink carry CheckedChanged handlers, which covers both buttons of each
        /// pair because they share a panel and unchecking one raises its handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRelateObject));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.updWeightage = new System.Windows.Forms.NumericUpDown();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbtNew = new System.Windows.Forms.RadioButton();
            this.rbtFromWrench = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbtLink = new System.Windows.Forms.RadioButton();
            this.rbtRefer = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.rbtnSingle = new System.Windows.Forms.RadioButton();
            this.rbtnMultiple = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboObjectType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updWeightage)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.updWeightage);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.rbtnSingle);
            this.groupBox1.Controls.Add(this.rbtnMultiple);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cboObjectType);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // updWeightage
            // 
            this.updWeightage.DecimalPlaces = 2;
            resources.ApplyResources(this.updWeightage, "updWeightage");
            this.updWeightage.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.updWeightage.Name = "updWeightage";
            this.updWeightage.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.updWeightage.ValueChanged += new System.EventHandler(this.updWeightage_ValueChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbtNew);
            this.panel3.Controls.Add(this.rbtFromWrench);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // rbtNew
            // 
            resources.ApplyResources(this.rbtNew, "rbtNew");
            this.rbtNew.Checked = true;
            this.rbtNew.Name = "rbtNew";
            this.rbtNew.TabStop = true;
            this.rbtNew.UseVisualStyleBackColor = true;
            this.rbtNew.CheckedChanged += new System.EventHandler(this.rbtNew_CheckedChanged);
            // 
            // rbtFromWrench
            // 
            resources.ApplyResources(this.rbtFromWrench, "rbtFromWrench");
            this.rbtFromWrench.Name = "rbtFromWrench";
            this.rbtFromWrench.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbtLink);
            this.panel2.Controls.Add(this.rbtRefer);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // rbtLink
            // 
            resources.ApplyResources(this.rbtLink, "rbtLink");
            this.rbtLink.Checked = true;
            this.rbtLink.Name = "rbtLink";
            this.rbtLink.TabStop = true;
            this.rbtLink.UseVisualStyleBackColor = true;
            this.rbtLink.CheckedChanged += new System.EventHandler(this.rbtLink_CheckedChanged);
            // 
            // rbtRefer
            // 
            resources.ApplyResources(this.rbtRefer, "rbtRefer");
            this.rbtRefer.Name = "rbtRefer";
            this.rbtRefer.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // rbtnSingle
            // 
            resources.ApplyResources(this.rbtnSingle, "rbtnSingle");
            this.rbtnSingle.Checked = true;
            this.rbtnSingle.Name = "rbtnSingle";
            this.rbtnSingle.TabStop = true;
            this.rbtnSingle.UseVisualStyleBackColor = true;
            // 
            // rbtnMultiple
            // 
            resources.ApplyResources(this.rbtnMultiple, "rbtnMultiple");
            this.rbtnMultiple.Name = "rbtnMultiple";
            this.rbtnMultiple.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cboObjectType
            // 
            this.cboObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboObjectType.FormattingEnabled = true;
            this.cboObjectType.Items.AddRange(new object[] { resources.GetString("cboObjectType.Items") });
            resources.ApplyResources(this.cboObjectType, "cboObjectType");
            this.cboObjectType.Name = "cboObjectType";
            this.cboObjectType.SelectedIndexChanged += new System.EventHandler(this.cboObjectType_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmdCancel
            // 
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnSelect);
            this.groupBox2.Controls.Add(this.cmdCancel);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // frmRelateObject
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRelateObject";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRelateObject_FormClosing);
            this.Load += new System.EventHandler(this.frmRelateObject_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updWeightage)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
