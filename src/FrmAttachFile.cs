/*
 * A dialog that lets the user attach files to a task as related files, with an optional purpose
 * and remarks, or update an existing related file entry. Picked paths collect in a one-column
 * in-memory table that is bound to the grid, and Remove takes selected paths back out of it. OK
 * uploads each path through the document tools to get a file id. It then fills a schema dataset
 * from the work-breakdown object and submits it through ManageTask, one call per file. With no
 * files picked but an existing related file id given, OK submits an update row instead. The
 * remarks box starts with a grey placeholder, and fremarksChanged records whether real remarks
 * exist and so should be sent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Shared;
using Nucleus_GateWay;

namespace WorkBreakdown
{
	public class frmAttachFile : System.Windows.Forms.Form
	{
		Shared.Tools oTools;
		private System.Windows.Forms.Button btnPickFile;
		private System.Windows.Forms.Label lblPurpose;
        private Button btnSelectPurpose;
        private TextBox txtAssocPurpose;
        private TextBox txtRemarks;
        private TextBox txtFiles;
        private Button btnExit;
        private Button btnOK;
        private Button btnRemove;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private Button btnClearAssoPurpose;
        /// <summary>
        /// iTaskId is the task the files are attached to. iFileID is overwritten by Add_File for
        /// each file. iRelatedFileId stays -1 unless the caller passes an existing related file,
        /// and it is reset after its first use.
        /// </summary>
        int iTaskId =-1,iFileID=0,iRelatedFileId=-1,iRet=-1;
        /// <summary>
        /// Set once the placeholder has been cleared or remarks were passed in; remarks are only
        /// written to the input rows while this is true.
        /// </summary>
        bool fremarksChanged = false;
        /// <summary>
        /// Set by the caller before showing the dialog. It limits the picker to one file, disables
        /// the pick button after one file and chooses the success message.
        /// </summary>
        public bool bfromReplace = false;
        string sErr = string.Empty;
        /// <summary>
        /// -1 means no purpose; any larger value is written to the input rows and also posted to
        /// the cache when OK completes.
        /// </summary>
        private int iPurposeId = -1;
        /// <summary>
        /// Holds one table with a single FILE_PATH column, created in the constructor; every other
        /// method reaches it as Tables[0].
        /// </summary>
        private DataSet oDsFiles = new DataSet();
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
   
		/// <summary>
		/// Both string arguments must be non-null, because their Length is read. A non-empty
		/// remarks value is shown in the box and marks remarks as changed, so the placeholder logic
		/// leaves it alone and it is submitted.
		/// </summary>
		public frmAttachFile(ref Shared.Tools roTools,int iTask_Id,int iAsso_id,string sAsso_Purpose,string s_Remarks,int iRelated_FileId)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
	
			this.oTools = roTools;
            this.iTaskId = iTask_Id;
            this.iRelatedFileId = iRelated_FileId;
            // Setting Text raises TextChanged before the flag below is set, so the handler
            // switches the box from the grey placeholder style to regular black text.
            if (s_Remarks.Length>0)
            {
                this.txtRemarks.Text = s_Remarks;
                this.fremarksChanged = true;
            }
            this.iPurposeId = iAsso_id;
            if (sAsso_Purpose.Length > 0) this.txtAssocPurpose.Text = sAsso_Purpose;

            // The table must exist before any pick, remove or OK handler runs, since all of them
            // index Tables[0] directly.
            oDsFiles.Tables.Add();
            oDsFiles.Tables[0].Columns.Add("FILE_PATH", typeof(string));
		}
        private void frmAttachFile_Load(object sender, System.EventArgs e)
        {

        }

        private void txtAssocPurpose_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Appends every chosen path as a new row and does not check for duplicates, so picking the
        /// same file twice gives two rows and two uploads on OK.
        /// </summary>
        private void btnPickFile_Click(object sender, System.EventArgs e)
        {

          
			try
			{
				OpenFileDialog updDialog = new OpenFileDialog();
                if (bfromReplace) updDialog.Multiselect = false; else updDialog.Multiselect=true;
				if (updDialog.ShowDialog()==DialogResult.OK)
				{
                    for (int i = 0; i < updDialog.FileNames.Length; i++)
                    {
                        DataRow oFilerw = null;
                        oFilerw = oDsFiles.Tables[0].NewRow();
                        oFilerw["FILE_PATH"] = updDialog.FileNames[i];
                        oDsFiles.Tables[0].Rows.Add(oFilerw);
                        oDsFiles.AcceptChanges();
                    }

                    // Rebinding after each pick makes the grid show the rows just added.
                    this.gridControl1.DataSource = oDsFiles.Tables[0].DefaultView;
                    // In replace mode, one picked row disables the button so at most one
                    // replacement file is chosen; Remove enables it again.
                    if (oDsFiles != null && oDsFiles.Tables.Count>0 && oDsFiles.Tables[0].Rows.Count>0 && bfromReplace)
					this.btnPickFile.Enabled=false;
                    else this.btnPickFile.Enabled = true;
                    
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
        }

        /// <summary>
        /// Submits the picked files, or an update of the existing related file when nothing was
        /// picked. It then caches the purpose and closes. Any early return leaves the dialog open
        /// with its state unchanged.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                cWorkBreakdownStructure objWbs = null;
                objWbs = new cWorkBreakdownStructure(ref oTools);
                Utilities.DocumentTools objDoc = new Utilities.DocumentTools(ref oTools);
                DataSet odsCreate = new DataSet();
                // This local shadows the field. Add_File below writes to it as well, so its errors
                // are reported here.
                string sErr = string.Empty;
                if (oDsFiles != null && oDsFiles.Tables.Count > 0 && oDsFiles.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsFiles.Tables[0].Rows.Count; i++)
                    {
                        // Cleared so GetSchema_Task builds a fresh schema for every file; each
                        // file goes out in its own ManageTask call. A schema failure stops the
                        // loop after earlier files have already been submitted.
                        odsCreate = null;
                        if (objWbs.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.ADD_TASK_RELATED_FILE,
                            ref odsCreate, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            return;
                        }
                        string sPath = Convert.ToString(oDsFiles.Tables[0].Rows[i]["FILE_PATH"]);
                        iFileID = 0;
                        // Add_File stores the file and sets iFileID. An id of zero or less, or any
                        // error text, ends the handler here.
                        iRet = objDoc.Add_File(ref iFileID, sPath, ref sErr, NucleusEnumerators.Document.DocumentType.PLANNER);
                        if (sErr.Length > 0 || iFileID <= 0)
                        {
                            // Leaves the dialog open, as when the schema call fails.
                            if (sErr.Length > 0)
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        DataRow ordr = null;
                        DataRow ordr1 = null;
                        DataRow ordr2 = null;
                        //Create Main ROW For INPUT -MAIN TABLE
                        ordr = odsCreate.Tables["INPUT_MAIN"].NewRow();
                        ordr[FieldNames.PROCESS_ID] = 1;
                        ordr[FieldNames.TASK_ID] = iTaskId;
                        odsCreate.Tables["INPUT_MAIN"].Rows.Add(ordr);
                        odsCreate.AcceptChanges();

                        //Create The Row for Input for Related File Creation
                        ordr1 = odsCreate.Tables["INPUT_TASK_RELATED_FILE_CREATE"].NewRow();
                        ordr1[FieldNames.PROCESS_ID] = 1;
                        ordr1[FieldNames.FILE_ID] = iFileID;

                        ordr1[FieldNames.IS_ENCRYPTED] = 0;
                        // The purpose is sent only when one is selected. Remarks are sent only
                        // when the placeholder was cleared and the box is not empty.
                        if (iPurposeId > -1)
                            ordr1[FieldNames.PURPOSE_ID] = iPurposeId;
                        if (fremarksChanged)
                        {
                            if (txtRemarks.Text.Length > 0)
                                ordr1[FieldNames.REMARKS] = txtRemarks.Text;
                        }
                        odsCreate.Tables["INPUT_TASK_RELATED_FILE_CREATE"].Rows.Add(ordr1);
                        odsCreate.AcceptChanges();
                        // The remove row for the file being replaced goes only with the first
                        // file, because the id is reset to -1 right after. For example, when
                        // replacing related file 7 with two files, the first submission holds
                        // create plus remove of 7 and the second holds only a create.
                        if (iRelatedFileId > -1)
                        {
                            ordr2 = odsCreate.Tables["INPUT_TASK_RELATED_FILE_REMOVE"].NewRow();
                            ordr2[FieldNames.PROCESS_ID] = 1;
                            ordr2[FieldNames.RELATED_FILE_ID] = iRelatedFileId;
                            odsCreate.Tables["INPUT_TASK_RELATED_FILE_REMOVE"].Rows.Add(ordr2);
                            iRelatedFileId = -1;
                        }
                        // An error from this call is shown, but the loop goes on to the next file.
                        NucleusEnumerators.ReturnCode_Nucleus nRetVal = objWbs.ManageTask(Shared.NucleusEnumerators.Task.Operations.ADD_TASK_RELATED_FILE, ref odsCreate, ref sErr);

                        if (sErr.Length > 0)
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // A summary message is shown only when sErr is empty after the loop; replace
                    // mode and plain attach use different message ids.
                    if (sErr.Length == 0 && !bfromReplace)
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M6_3712"), oTools.ApplicationName,
                                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else if (sErr.Length == 0)
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M6_3713"), oTools.ApplicationName,
                                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // With no files picked, something is sent only when an existing related file
                    // was given. Then a single update row carries the purpose, remarks and related
                    // file id.
                    if (iRelatedFileId > -1)
                    {
                        if (objWbs.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.ADD_TASK_RELATED_FILE,
                         ref odsCreate, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            return;
                        }
                        DataRow ordr = null;
                        DataRow ordr1 = null;
                        ordr1 = odsCreate.Tables["INPUT_MAIN"].NewRow();
                        ordr1[FieldNames.PROCESS_ID] = 1;
                        ordr1[FieldNames.TASK_ID] = iTaskId;
                        odsCreate.Tables["INPUT_MAIN"].Rows.Add(ordr1);
                        odsCreate.AcceptChanges();

                        ordr = odsCreate.Tables[ApplicationKeys.INPUT_TASK_RELATED_FILE_UPDATE].NewRow();
                        ordr[FieldNames.PROCESS_ID] = 1;
                        ordr[FieldNames.FILE_ID] = iFileID;

                        ordr[FieldNames.IS_ENCRYPTED] = 0;
                        if (iPurposeId > -1) ordr[FieldNames.PURPOSE_ID] = iPurposeId;
                        // Unlike the create path, remarks go into the update even when empty, once
                        // the flag is set.
                        if (fremarksChanged)
                            ordr[FieldNames.REMARKS] = txtRemarks.Text;
                        ordr[FieldNames.RELATED_FILE_ID] = iRelatedFileId;
                        odsCreate.Tables[ApplicationKeys.INPUT_TASK_RELATED_FILE_UPDATE].Rows.Add(ordr);
                        odsCreate.AcceptChanges();
                        NucleusEnumerators.ReturnCode_Nucleus nRetVal = objWbs.ManageTask(Shared.NucleusEnumerators.Task.Operations.ADD_TASK_RELATED_FILE, ref odsCreate, ref sErr);
                        if (sErr.Length > 0)
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M6_3715"), oTools.ApplicationName,
                                               MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                // Runs after either branch whenever a purpose is selected. Errors returned through
                // sCacheErr and the cache return code are not checked.
                if (iPurposeId > -1)
                {
                    DataSet odsCache = new DataSet();
                    string sCacheErr = string.Empty;
                    DataRow drCache = null;
                    cUtilities objUtil = new cUtilities(ref oTools);
                    objUtil.GetSchemaCreateCache(ref odsCache, ref sCacheErr);
                    //Create Main ROW For INPUT -MAIN TABLE
                    drCache = odsCache.Tables["INPUT_MAIN"].NewRow();
                    drCache[FieldNames.PROCESS_ID] = 1;
                    drCache[FieldNames.CACHE_TYPE] = 102;
                    drCache[FieldNames.CACHE_ITEM_TYPE] = 0;
                    // The cache row records the selected purpose id as its value.
                    drCache[FieldNames.CACHE_VALUE] = iPurposeId;
                    odsCache.Tables["INPUT_MAIN"].Rows.Add(drCache);
                    odsCache.AcceptChanges();
                    NucleusEnumerators.ReturnCode_Nucleus nRetVal = objUtil.CreateCache(ref odsCache, ref sCacheErr);
                }
                // Reached only when no earlier step returned, so a failed schema or upload keeps
                // the dialog open for another try.
                this.Close();

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Opens the purpose search. When it returns a positive value and at least one row, the
        /// first row supplies both the purpose id and its display text.
        /// </summary>
        private void btnSelectPurpose_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet odsCache = new DataSet();
                string sErr = string.Empty;
                Search.CommomSearch objsearch = new Search.CommomSearch(ref this.oTools);
                if (objsearch.Get_AssocPurpose(ref odsCache, ref sErr) > 0)
                {
                    if (odsCache != null && odsCache.Tables.Count>0 && odsCache.Tables[0].Rows.Count>0)
                    {
                        iPurposeId = Convert.ToInt32(odsCache.Tables[0].Rows[0]["PURPOSE_ID"]);
                        txtAssocPurpose.Text= odsCache.Tables[0].Rows[0]["ASSOC_PURPOSE"].ToString();
                        // Keeps the displayed text from being edited apart from the stored purpose
                        // id.
                        txtAssocPurpose.ReadOnly = true;
                    }
                }
            }
            catch(Exception exc)
            {
                MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Once placeholder handling has not yet run, any text change restores the normal style. If
        /// the text is still the placeholder, it is also cleared and the flag is set so later edits
        /// skip this branch.
        /// </summary>
        private void txtRemarks_TextChanged(object sender, EventArgs e)
        {
            if (!fremarksChanged)
            {
                if (txtRemarks.Text == "Remarks")
                {
                    fremarksChanged = true;
                    txtRemarks.Text = string.Empty;
                    txtRemarks.Font = new Font("Tahoma", 8, FontStyle.Regular);
                    txtRemarks.ForeColor = System.Drawing.Color.Black;
                }
                else
                {
                    txtRemarks.Font = new Font("Tahoma", 8, FontStyle.Regular);
                    txtRemarks.ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        /// <summary>
        /// A click on the box clears the placeholder, so the user starts from an empty box.
        /// </summary>
        private void txtRemarks_MouseDown(object sender, MouseEventArgs e)
        {
            if (!fremarksChanged)
            {
                if (txtRemarks.Text == "Remarks")
                {
                    fremarksChanged = true;
                    txtRemarks.Text = string.Empty;
                    txtRemarks.Font = new Font("Tahoma", 8, FontStyle.Regular);
                    txtRemarks.ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        /// <summary>
        /// KeyDown fires before the key's character is inserted, so the first typed character lands
        /// in an already emptied box.
        /// </summary>
        private void txtRemarks_KeyDown(object sender, KeyEventArgs e)
        {
            if (!fremarksChanged)
            {
                if (txtRemarks.Text == "Remarks")
                {
                    fremarksChanged = true;
                    txtRemarks.Text = string.Empty;
                    txtRemarks.Font = new Font("Tahoma", 8, FontStyle.Regular);
                    txtRemarks.ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Collects the FILE_PATH of every selected grid row first, then deletes matching rows from
        /// the table. Reading all rows before changing the table keeps the selected handles
        /// pointing at the rows they were read from.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow[] otRows = null;
                List<string> listpath =new List<string>();
                DevExpress.XtraGrid.Views.Grid.GridView objGriView = (DevExpress.XtraGrid.Views.Grid.GridView)this.gridControl1.DefaultView;
                int[] selected_rows = objGriView.GetSelectedRows();
                if (selected_rows.Length !=0)
                  {
                      for (int iRow = 0; iRow < selected_rows.Length; ++iRow)
                       {
                        DataRow row = objGriView.GetDataRow(selected_rows[iRow]);
                        listpath.Add(Convert.ToString( row["FILE_PATH"]));
               
                      }
                    if (listpath != null && listpath.Count>0)
                    {
                        for (int i = 0; i < listpath.Count; i++)
                        {
                            // Single quotes are doubled so the path is a valid string literal in
                            // the DataTable.Select filter. Only the first match is removed, so one
                            // selected duplicate removes one of its copies.
                            otRows = oDsFiles.Tables[0].Select("FILE_PATH = '" + listpath[i].Replace("'", "''") + "'");
                            if (otRows != null && otRows.Length > 0)
                                oDsFiles.Tables[0].Rows.Remove(otRows[0]);
                        }
                    }
                    // The table itself is rebound here, not its DefaultView. The pick button is
                    // re-enabled so replace mode can choose again.
                    this.gridControl1.DataSource = oDsFiles.Tables[0];
                    btnPickFile.Enabled = true;
                }
            }
            catch(Exception exc)
            {
                MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Resets the purpose to the "none" value; the designer creates this button hidden.
        /// </summary>
        private void btnClearAssoPurpose_Click(object sender, EventArgs e)
        {
            this.iPurposeId = -1;
            this.txtAssocPurpose.Text = "";

        }
        
        /// <summary>
        /// Disposes the designer container when called from Dispose rather than a finalizer, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds the layout. The grid holds one read-only FILE_PATH column with multi-select,
        /// which Remove relies on. The remarks box starts with grey placeholder text "Remarks" that
        /// the remarks handlers compare against. Cancel carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAttachFile));
            this.btnPickFile = new System.Windows.Forms.Button();
            this.lblPurpose = new System.Windows.Forms.Label();
            this.btnSelectPurpose = new System.Windows.Forms.Button();
            this.txtAssocPurpose = new System.Windows.Forms.TextBox();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.txtFiles = new System.Windows.Forms.TextBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.btnClearAssoPurpose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPickFile
            // 
            this.btnPickFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPickFile.Location = new System.Drawing.Point(12, 27);
            this.btnPickFile.Name = "btnPickFile";
            this.btnPickFile.Size = new System.Drawing.Size(183, 23);
            this.btnPickFile.TabIndex = 1;
            this.btnPickFile.Text = "Click Here to Select files...";
            this.btnPickFile.Click += new System.EventHandler(this.btnPickFile_Click);
            // 
            // lblPurpose
            // 
            this.lblPurpose.AutoSize = true;
            this.lblPurpose.Location = new System.Drawing.Point(400, 32);
            this.lblPurpose.Name = "lblPurpose";
            this.lblPurpose.Size = new System.Drawing.Size(46, 13);
            this.lblPurpose.TabIndex = 4;
            this.lblPurpose.Text = "Purpose";
            // 
            // btnSelectPurpose
            // 
            this.btnSelectPurpose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelectPurpose.Location = new System.Drawing.Point(609, 28);
            this.btnSelectPurpose.Name = "btnSelectPurpose";
            this.btnSelectPurpose.Size = new System.Drawing.Size(22, 23);
            this.btnSelectPurpose.TabIndex = 14;
            this.btnSelectPurpose.Text = "...";
            this.btnSelectPurpose.UseVisualStyleBackColor = true;
            this.btnSelectPurpose.Click += new System.EventHandler(this.btnSelectPurpose_Click);
            // 
            // txtAssocPurpose
            // 
            this.txtAssocPurpose.Location = new System.Drawing.Point(452, 30);
            this.txtAssocPurpose.MaxLength = 63;
            this.txtAssocPurpose.Name = "txtAssocPurpose";
            this.txtAssocPurpose.ReadOnly = true;
            this.txtAssocPurpose.Size = new System.Drawing.Size(151, 20);
            this.txtAssocPurpose.TabIndex = 13;
            this.txtAssocPurpose.TextChanged += new System.EventHandler(this.txtAssocPurpose_TextChanged);
            // 
            // txtRemarks
            // 
            this.txtRemarks.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.txtRemarks.Location = new System.Drawing.Point(420, 56);
            this.txtRemarks.MaxLength = 255;
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtRemarks.Size = new System.Drawing.Size(183, 287);
            this.txtRemarks.TabIndex = 15;
            this.txtRemarks.Text = "Remarks";
            this.txtRemarks.TextChanged += new System.EventHandler(this.txtRemarks_TextChanged);
            this.txtRemarks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRemarks_KeyDown);
            this.txtRemarks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtRemarks_MouseDown);
            // 
            // txtFiles
            // 
            this.txtFiles.Location = new System.Drawing.Point(12, 56);
            this.txtFiles.Multiline = true;
            this.txtFiles.Name = "txtFiles";
            this.txtFiles.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtFiles.Size = new System.Drawing.Size(183, 287);
            this.txtFiles.TabIndex = 16;
            this.txtFiles.WordWrap = false;
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExit.Location = new System.Drawing.Point(518, 359);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(85, 23);
            this.btnExit.TabIndex = 18;
            this.btnExit.Text = "&Cancel";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnOK
            // 
            this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOK.Location = new System.Drawing.Point(430, 359);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 23);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnRemove.Location = new System.Drawing.Point(303, 359);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(85, 23);
            this.btnRemove.TabIndex = 20;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "File Path";
            this.gridColumn1.FieldName = "FILE_PATH";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // gridControl1
            // 
            this.gridControl1.Location = new System.Drawing.Point(12, 56);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(376, 287);
            this.gridControl1.TabIndex = 19;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // btnClearAssoPurpose
            // 
            this.btnClearAssoPurpose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClearAssoPurpose.Location = new System.Drawing.Point(637, 28);
            this.btnClearAssoPurpose.Name = "btnClearAssoPurpose";
            this.btnClearAssoPurpose.Size = new System.Drawing.Size(26, 23);
            this.btnClearAssoPurpose.TabIndex = 102;
            this.btnClearAssoPurpose.Text = "X";
            this.btnClearAssoPurpose.UseVisualStyleBackColor = true;
            this.btnClearAssoPurpose.Visible = false;
            this.btnClearAssoPurpose.Click += new System.EventHandler(this.btnClearAssoPurpose_Click);
            // 
            // frmAttachFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(669, 394);
            this.Controls.Add(this.btnClearAssoPurpose);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtFiles);
            this.Controls.Add(this.txtRemarks);
            this.Controls.Add(this.btnSelectPurpose);
            this.Controls.Add(this.txtAssocPurpose);
            this.Controls.Add(this.lblPurpose);
            this.Controls.Add(this.btnPickFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAttachFile";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Related File";
            this.Load += new System.EventHandler(this.frmAttachFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
