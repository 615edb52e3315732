/*
 * Handles three actions on rows picked in the task form's grids: copying out a selected document's
 * file, opening a selected document or revision for viewing, and detaching one or more selected
 * documents from the task. Each action reads the first selected row (or, when detaching, every
 * selected row) from the grid that matches the requested object type. It takes IDs and revision
 * numbers from that row's columns and passes them to document or task tool objects built on the
 * shared oTools instance. Each method shows a status message and a wait cursor while it works and
 * resets both in its finally block. Detaching also recomputes the task's document-related field
 * states and may offer to complete the task once every linked object is at full progress.
 */
#region USING DIRECTIVES
using DevExpress.XtraEditors;
using Shared;
using System;
using System.Data;
using System.Windows.Forms;
using Nucleus_GateWay;
#endregion USING DIRECTIVES
namespace WorkBreakdown
{
    /// <summary>
    /// Summary description for frmTaskDetails.
    /// </summary>
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Copies out the file of the first selected row in the grid chosen by eDocumentsType: the
        /// focused document view, the correspondence view or the old-revision view. The document ID
        /// and revision select the DOC_INFO rows that are handed to DocumentTools.CopyOut.
        /// </summary>
        private void DocumentCopy(Enumerators.WorkBreakdown.ObjectType eDocumentsType)
		{
			int iRetVal = -1;
			int iDocumentID = 1;
            int iRevNo = 0;
			int iFileID = -1;
			string strError = "";
			string [] as_strTemp= new string[1]; 
			DataSet dsDocDetails = new DataSet();			
			DataRow oDataRow = null;			
			try
			{
				oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
				Cursor.Current = Cursors.WaitCursor;
				
				Document.DocumentTools objDocumentTool;
				DevExpress.XtraGrid.Views.Grid.GridView gridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
				objDocumentTool = new Document.DocumentTools(ref oTools);				
				if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Document)
				{
					// Nothing happens when the view is empty or has no selection. When several
					// rows are selected, only the first selected handle is used.
					if (gridView.RowCount == 0 || gridView.SelectedRowsCount == 0)
						return;
					oDataRow = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
					// Rows whose OBJECT_TYPE equals the work order object code have no file to
					// copy, so the method returns without a message.
					if (Convert.ToInt32(oDataRow["OBJECT_TYPE"].ToString()) == Convert.ToInt32((int)NucleusEnumerators.Nucleus_Objects.Work_Order))
						return;
				}
				else if(eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Correspondence)
				{
					if (gvCorrespondence.RowCount == 0 || gvCorrespondence.SelectedRowsCount == 0)
						return;
					oDataRow = gvCorrespondence.GetDataRow(gvCorrespondence.GetSelectedRows()[0]);
				}
                else if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Document_Old)
                {
                    if (gvOldView.RowCount == 0 || gvOldView.SelectedRowsCount == 0)
                        return;
                    oDataRow = gvOldView.GetDataRow(gvOldView.GetSelectedRows()[0]);
                }
                iDocumentID = Convert.ToInt32(oDataRow["IDOC_ID"].ToString());
                // Old-revision rows carry their revision in REVISION_NO, and TryParse sets iRevNo
                // to 0 when that cell is empty or not numeric. Other rows use INT_REV_NO, which
                // must parse or the exception goes to the catch below.
                if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Document_Old)
                {
                    Int32.TryParse(oDataRow["REVISION_NO"].ToString(), out iRevNo);
                }
                else
                    iRevNo = Convert.ToInt32(oDataRow["INT_REV_NO"].ToString());               
				
				if (iDocumentID == 0)
					throw new Exception(oTools.GetMessage("Select a Document to copy.",2100287,true));
                // For old revisions the query looks up that exact revision in both DOC_INFO and
                // the DOC_INFO_REV table, combined with UNION. Other types read DOC_INFO by
                // document ID alone, with no revision filter.
                if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Document_Old)
				{
                    as_strTemp[0] = "*,SELECT FILE_ID, IDOC_ID FROM DOC_INFO WHERE IDOC_ID =" + iDocumentID + "AND INT_REV_NO = " + iRevNo  + "  UNION SELECT FILE_ID, IDOC_ID FROM DOC_INFO_REV WHERE IDOC_ID = " + iDocumentID +"  AND INT_REV_NO = "+ iRevNo;
				}
                else
				{
					as_strTemp[0] = "*,SELECT FILE_ID, IDOC_ID FROM DOC_INFO WHERE IDOC_ID=" +iDocumentID;
				}
				// GetData fills dsDocDetails, and CopyOut runs only when the first table has at
				// least one row. When nothing is found, iRetVal keeps GetData's result, which is
				// what gets checked below.
				iRetVal = oTools.GetData(oTools.Native,as_strTemp,ref dsDocDetails,ref strError);
				if(dsDocDetails !=null && dsDocDetails.Tables.Count >0 && dsDocDetails.Tables[0].Rows.Count>0)
				{		
					Int32.TryParse(dsDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString(),out iFileID);
					iRetVal = objDocumentTool.CopyOut(dsDocDetails,ref strError);
				}
				// Any result other than SUCCESS is raised with the text the tool wrote into
				// strError.
				if (iRetVal != (int)NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
					throw new Exception(strError);
			}
			catch(Exception objException)
			{
				// A message box appears only when strError holds text from a tool call. Exceptions
				// raised before any tool filled strError, such as the zero document ID case, end
				// without a dialog.
				if(strError.Length>0)
				{
					MessageBox.Show(objException.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}
			}
			finally
			{
				// Msg with no argument clears the status text set at the start. This block also
				// runs on the early returns inside try, so the cursor is always restored.
				oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}
		#region Document Info
		/// <summary>
		/// Opens the selected document for viewing through DocumentTools.View, using the same grid
		/// selection rules as DocumentCopy. Work order rows are sent to ShowMOM with their
		/// OBJECT_ID instead.
		/// </summary>
		private void DocumentView(Enumerators.WorkBreakdown.ObjectType eDocumentsType)
		{
			int iRetVal = -1;
			int iDocumentID = 1;
            int iRevNum = 0;
			string strError = "";
			DataSet dsDocDetails = new DataSet();			
			DataRow oDataRow = null;			
			try
			{
				oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
				Cursor.Current = Cursors.WaitCursor;
				
				Document.DocumentTools objDocumentTool;
				DevExpress.XtraGrid.Views.Grid.GridView gridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
				objDocumentTool = new Document.DocumentTools(ref oTools);				
				if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Document)
				{
					if (gridView.RowCount == 0 || gridView.SelectedRowsCount == 0)
						return;
					oDataRow = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
					// Work order rows in the document view open through ShowMOM with the row's
					// OBJECT_ID and skip document viewing entirely.
					if (Convert.ToInt32(oDataRow["OBJECT_TYPE"].ToString()) == Convert.ToInt32((int)NucleusEnumerators.Nucleus_Objects.Work_Order))
					{
						ShowMOM(Convert.ToInt32(oDataRow["OBJECT_ID"].ToString()));
						return;
					}
					iRevNum = Convert.ToInt32(oDataRow["INT_REV_NO"].ToString());
				}
				else if(eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Correspondence)
				{
					if (gvCorrespondence.RowCount == 0 || gvCorrespondence.SelectedRowsCount == 0)
						return;
					oDataRow = gvCorrespondence.GetDataRow(gvCorrespondence.GetSelectedRows()[0]);
					iRevNum = Convert.ToInt32(oDataRow["INT_REV_NO"].ToString());
				}
                else if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Document_Old)
                {
                    if (gvOldView.RowCount == 0 || gvOldView.SelectedRowsCount == 0)
                        return;
                    oDataRow = gvOldView.GetDataRow(gvOldView.GetSelectedRows()[0]);
                    if (Convert.ToInt32(oDataRow["OBJECT_TYPE"].ToString()) == Convert.ToInt32((int)NucleusEnumerators.Nucleus_Objects.Work_Order))
                    {
                        ShowMOM(Convert.ToInt32(oDataRow["OBJECT_ID"].ToString()));
                        return;
                    }
                    // Old-revision rows read REVISION_NO through Convert here, so an empty cell
                    // throws, unlike the TryParse used when copying.
                    iRevNum = Convert.ToInt32(oDataRow["REVISION_NO"].ToString());
                    
                }
                else
                    iRevNum = Convert.ToInt32(oDataRow["INT_REV_NO"].ToString());
                
				iDocumentID = Convert.ToInt32(oDataRow["IDOC_ID"].ToString());
				// A zero IDOC_ID means the row holds no document. The thrown text is non-empty, so
				// the catch below shows it.
				if (iDocumentID == 0)
					throw new Exception(oTools.GetMessage("Select a document to view.",2100288,true));
                // View receives the document ID and the revision picked above. Any result other
                // than SUCCESS is raised with the tool's error text.
                iRetVal = objDocumentTool.View(iDocumentID, iRevNum, ref strError);
				if (iRetVal != (int)NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
					throw new Exception(strError);
			}
			catch(Exception objException)
			{
				if (objException.Message != string.Empty)
					MessageBox.Show(objException.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
			finally
			{
				oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion
		#region Delete
        /// <summary>
        /// Detaches every selected row of the focused document view from the task in a single
        /// ManageTask call. It then reloads the grid, writes a log entry and recomputes which task
        /// fields are editable.
        /// </summary>
        private void MulDocumentDetach(Enumerators.WorkBreakdown.ObjectType eDocumentsType)
        {
            int iDocumentID = 0;
            string strError = string.Empty;
            DataRow oRow = null;            
            int iKeepOn = 0;
            DataTable dtTemp = new DataTable();
            try
            {
                // Helper objects are created on first use and kept in form fields for later calls,
                // all sharing oTools.
                if (ocWorkFlow == null)
                    ocWorkFlow = new Workflow.cWorkFlow(ref oTools);
                if (oWBSTools == null)
                    oWBSTools = new WBSTools(ref oTools);
                if (oWBSFunctions == null)
                    oWBSFunctions = new WBSFunctions(ref oTools);
                if (oUtilWBSPublicTools == null)
                    oUtilWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
                if (oSecurityCSecurity == null) oSecurityCSecurity = new WSecurity.CSecurity(ref oTools);
                #region Gettign Value for Detach
                try
                {

                    // Row handles are taken from the focused view, and the rows themselves are
                    // read from that same view below.
                    oTools.Msg("multiple Detaching of  document...");
                    Cursor.Current = Cursors.WaitCursor;
                    DevExpress.XtraGrid.Views.Grid.GridView gridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    int[] rowHandles = gridView.GetSelectedRows();
                    if (gridView.RowCount == 0 || gridView.SelectedRowsCount == 0)
                        return;
                    // ToTable copies the view's schema and rows, and clearing the rows leaves an
                    // empty table with matching columns for ImportRow. If DataSource is not a
                    // DataView, the cast fails and the surrounding catch swallows it. dtTemp then
                    // stays empty, and the method returns at the row count check.
                    dtTemp = ((DataView)(gridView.DataSource)).ToTable();
                    dtTemp.Rows.Clear();
                    for (int i = 0; i < rowHandles.Length; i++)
                    {
                        // Negative handles belong to group rows, which have no data row, so they
                        // are skipped. Rows that fail to import are dropped without notice.
                        if (rowHandles[i] < 0) continue;
                        else
                        {
                            try
                            {
                                dtTemp.ImportRow(gridView.GetDataRow(rowHandles[i]));
                            }
                            catch { }
                        }
                    }
                    // An extra error_log column is added, and AcceptChanges marks the imported
                    // rows as Unchanged.
                    dtTemp.Columns.Add("error_log");
                    dtTemp.AcceptChanges();
                }
                catch (Exception)
                {
                }
                #endregion

                #region Detach Documents

                // Only the Document type can be detached; other types return here after their rows
                // were collected.
                if (eDocumentsType != Enumerators.WorkBreakdown.ObjectType.Document)
                    return;

                if (dtTemp.Rows.Count == 0)
                    return;

                if (dtTemp.Rows.Count >= 1)
                {
                    // The question defaults to its second button, No, so pressing Enter cancels
                    // the detach.
                    if (MessageBox.Show(oTools.GetMessage("Are you sure to detach the selected item(s) from the task?", 2100304, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return;
                }

                DataSet dsHelp = new DataSet();
                DataSet dsTaskDetails = new DataSet();
                DataRow oRowMain = null;
                NucleusEnumerators.Nucleus_Objects eObjType;
                cUtilities oUtilities = new cUtilities(ref oTools);
                bool bReadOnly = false;
                bool bShowDetails = false;

                if (oNucleus_Task == null)
                    oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
                // GetSchema_Task supplies the empty input tables that ManageTask expects for
                // DetachDoc. If it fails, its error text is raised.
                if (oNucleus_Task.GetSchema_Task(NucleusEnumerators.Task.Operations.DetachDoc, ref dsTaskDetails, ref strError) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    throw new Exception(strError);

                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {
                    oRow = dtTemp.Rows[i];

                    iDocumentID = Convert.ToInt32(oRow["OBJECT_ID"].ToString());
                    if (iDocumentID == 0)
                        throw new Exception(oTools.GetMessage("Select an Object to detach.", 2100300, true));
                    // Enum.TryParse accepts either a numeric code or a member name in OBJECT_TYPE.
                    // A value that is neither stops the whole batch before anything is sent.
                    if (!Enum.TryParse(oRow["OBJECT_TYPE"].ToString(), out eObjType))
                        throw new Exception("Failed to get object type.");

                    // Each selected row becomes one removal row under PROCESS_ID 1, so all items
                    // go out in a single request.
                    oRowMain = dsTaskDetails.Tables["INPUT_TASK_RELATED_ITEMS_REMOVE"].NewRow();
                    oRowMain["PROCESS_ID"] = 1;
                    oRowMain["OBJECT_ID"] = iDocumentID;
                    oRowMain["OBJECT_TYPE"] = (int)eObjType;
                    dsTaskDetails.Tables["INPUT_TASK_RELATED_ITEMS_REMOVE"].Rows.Add(oRowMain);
                }

                if (dsTaskDetails.Tables["INPUT_TASK_RELATED_ITEMS_REMOVE"].Rows.Count > 0)
                {
                    // INPUT_MAIN carries iTask_ID, the task the items are removed from.
                    oRowMain = dsTaskDetails.Tables["INPUT_MAIN"].NewRow();
                    oRowMain["PROCESS_ID"] = 1;
                    oRowMain["TASK_ID"] = iTask_ID;
                    dsTaskDetails.Tables["INPUT_MAIN"].Rows.Add(oRowMain);

                    dsTaskDetails.AcceptChanges();
                    if (oNucleus_Task.ManageTask(NucleusEnumerators.Task.Operations.DetachDoc, ref dsTaskDetails, ref strError) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        // When ManageTask fails without PROCESS_DETAILS rows, only strError is
                        // shown. Otherwise the user may open the per-item details in the help
                        // window. Either way the method returns without reloading the grid.
                        if (!dsTaskDetails.Tables.Contains("PROCESS_DETAILS") || dsTaskDetails.Tables["PROCESS_DETAILS"].Rows.Count == 0)
                            MessageBox.Show(strError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        else if (MessageBox.Show("Error occurred while relating item(s) to task. Do you want to see the details?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            oUtilities.ShowHelpWindow(ref dsTaskDetails, dsHelp, "Error occurred while relating item(s) to task.", bReadOnly, ref bShowDetails, true, true);
                        }
                        return;
                    }
                    MessageBox.Show("Selected item(s) are detached successfully", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // After success the document grid is reloaded and a Detach entry is logged for
                    // the task and its revision. A logging failure ends up only in strLogError.
                    Display_Documents();
                    string strLogError = string.Empty;
                    oTools.WriteLog(Enumerators.LogOperations.Detach, Enumerators.Objects.Task, iTask_ID, iTaskRevNo, 0, "Related Items Detached", ref strLogError);
                }
                #endregion

                if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Document)
                {
                    #region Check
                    oDsObjects.AcceptChanges();
                    // temp holds the rows with LINK_TYPE 0, which the else branch below checks.
                    DataRow[] temp = oDsObjects.Tables[0].Select("LINK_TYPE=0");
                    // When the task is set up as a document task and no objects remain,
                    // HAS_DOCUMENT is reset to 0. Each of DOC_NO, CLIENT_DOC_NO and VENDOR_DOC_NO
                    // ends up locked if it already holds text and editable if it is empty.
                    // SHEET_NO is editable only when DOC_NO has text.
                    if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1" && oDsObjects.Tables[0].Rows.Count == 0)
                    {
                        if (oDrTaskRow != null)
                        {
                            oDrTaskRow["HAS_DOCUMENT"] = 0;
                            oDrTaskRow.AcceptChanges();
                            SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                            {
                                SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            }
                            else
                            {
                                SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                            if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                            {
                                SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            }
                            else
                            {
                                SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                            if (GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                            {
                                SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            }
                            else
                            {
                                SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                            if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                            {
                                SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                            else
                            {
                                SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise HAS_DOCUMENT becomes 3 in both branches. When no LINK_TYPE 0
                        // rows remain, the three document number fields are also locked, and
                        // SHEET_NO follows whether DOC_NO has text.
                        if (temp.Length == 0)
                        {
                            oDrTaskRow["HAS_DOCUMENT"] = 3;
                            oDrTaskRow.AcceptChanges();
                            SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                            {
                                SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                            else
                            {
                                SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            }
                        }
                        else
                        {
                            oDrTaskRow["HAS_DOCUMENT"] = 3;
                            oDrTaskRow.AcceptChanges();
                        }
                    }
                    // The ENABLED value is compared as the string "false". The field is enabled
                    // again when there are no objects at all, or when none has LINK_TYPE 0 with
                    // OBJECT_TYPE 2 or 3.
                    if (GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr).ToString().Trim() == "false")
                    {
                        if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                        {
                            DataRow[] temp2 = oDsObjects.Tables[0].Select("LINK_TYPE=0 AND (OBJECT_TYPE = 2 OR OBJECT_TYPE =3)");
                            if (temp2 == null || temp2.Length == 0)
                            {
                                SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                        }
                        else
                        {
                            SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        }                        
                    }
                    #endregion
                    Int32 iWfInstance = 0;
                    // When RelatedObjectRouted returns 1, progress is locked and the rule set
                    // combo is enabled. Otherwise progress becomes editable only when txtWF is
                    // empty or its Tag parses to 1.
                    iWfInstance = RelatedObjectRouted(iTask_ID);
                    if (iWfInstance == 1)
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);                        
                        cmbRuleSet.Enabled = true;
                    }
                    else
                    {
                        Int32 iTmp = 0;
                        if (txtWF.Text == string.Empty || (txtWF.Tag != null && Int32.TryParse(txtWF.Tag.ToString(), out iTmp) && iTmp == 1))
                        {
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        }                        
                    }
                }
                else if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Correspondence)
                {
                    oDsCorrespondence.AcceptChanges();
                }

                // Apply and OK are enabled so the changed task can be saved.
                btnApply.Enabled = true;
                btnOk.Enabled = true;
                if (iTaskStatus == 0 || iTaskStatus == 4)//new task
                {
                    return;
                }

                if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Document)
                {
                    #region Check
                    // Tasks for which HasWorkflow returns 1 skip the completion prompt.
                    if (oWBSFunctions.HasWorkflow(iTask_ID, false) == 1)
                        return;

                    if (oDsObjects.Tables[0].Rows.Count == 0)
                    {
                        iKeepOn = 0;                       
                    }

                    // iKeepOn ends at 1 only when at least one LINK_TYPE 0 row exists and every
                    // such row reports PERCENTAGE_PROGRESS of 100 or more. For example, progress
                    // values of 100 and 100 give 1, while 100 and 80 stop at the second row with
                    // 0. A non-numeric progress value makes Decimal.Parse throw, and the outer
                    // catch shows that message.
                    foreach (DataRow dr in oDsObjects.Tables[0].Select("LINK_TYPE=0"))
                    {
                        if (Decimal.Parse(dr["PERCENTAGE_PROGRESS"].ToString()) < 100)
                        {
                            iKeepOn = 0;
                            break;
                        }

                        iKeepOn = 1;
                    }

                    if (iKeepOn == 1)
                    {
                        DialogResult sval=MessageBox.Show("All the objects linked to the task are released. Do you want to complete the task?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (sval  == DialogResult.Yes)
                        {
                            // On Yes, UpdateRelatedTaskDetails runs for the task, and only a
                            // FAILED return raises an error. After that, progress is set to 100
                            // and locked, and iTaskCompleted becomes 1.
                            if ((int)oNucleus_Task.UpdateRelatedTaskDetails(iTask_ID, NucleusEnumerators.Nucleus_Objects.Task, ref strError) == (int)NucleusEnumerators.ReturnCode_Nucleus.FAILED)
                                throw new Exception(strError);
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), 100, ref sUICErr);
                            iTaskCompleted = 1;
                        }
                    }
                    #endregion
                }
            }
            catch (Exception objException)
            {
                MessageBox.Show(objException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                // dtTemp is emptied on every exit, including the early returns.
                dtTemp.Clear();
            }
        }
        #endregion
    }
}
