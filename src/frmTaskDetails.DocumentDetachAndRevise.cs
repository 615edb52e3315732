/*
 * Detaches a linked document, part, BOM, task or action item, or a correspondence, from the
 * current task, and raises change notices or change requests for selected linked objects.
 * DocumentDetach checks the selection, the workflow stage, check-out state, write access and WIP
 * status. It then fills the DETACH schema dataset and sends it through ManageTask. Afterwards it
 * updates the cached link rows, the task row's HAS_DOCUMENT flag, which fields are enabled and the
 * percent-completed value, asking RelatedObjectRouted whether that value may stay editable. The
 * methods share form state: gdcDoc, oDsObjects, oDsCorrespondence, oDrTaskRow and iTask_ID, plus
 * ocWorkFlow and oNucleus_Task, which are created on first use. Failures are shown as warning
 * boxes, and each method clears the status message and wait cursor in its finally block.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using Nucleus_GateWay;
using Shared;
using DevExpress.XtraGrid.Columns;
using Transmittal;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.ToolTipController;
using DevExpress.XtraTreeList.ViewInfo;
namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles two kinds of object: DOCUMENT, read from the focused grid view, and
        /// CORRESPONDENCE, read from the tree list. Any other value matches no case and leaves iR
        /// at -1, so the method ends in the "Failed to detach" exception. Early returns and thrown
        /// exceptions all pass through finally, so the status text and cursor are always restored,
        /// but Apply/OK are enabled only when the method reaches its end.
        /// </summary>
        private void DocumentDetach(Enumerators.WorkBreakdown.ObjectType eDocumentsType)
        {
            try
            {
                oTools.Msg("Detaching the document...");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors .WaitCursor ;

                // -1 is the failure sentinel tested after the switch. The document path sets it to
                // 1 on success, and the correspondence path stores the delink call's return value.
                int iR = -1;
                int iObjectID = 0;
                // MaxTot and CurrTot hold the weighted sums used to recalculate percent-completed
                // when not every link is at 100.
                decimal MaxTot=0,CurrTot=0,PercComplCalc =0;
                string strOut = "";
                string strMsg = "";
                NucleusEnumerators.Nucleus_Objects enObjectType = NucleusEnumerators.Nucleus_Objects.UNTYPED;
                string strSQL = string.Empty;
                DataRow oDrLink = null;
                string[] saWFMsg = new string[2];
                string[] saWFMsg1 = new string[2];
                // Both input rows built below carry PROCESS_ID 1: the removal row uses a literal
                // and INPUT_MAIN uses this variable.
                int iProcessID = 1;
                // Starts as 1 and is cleared to 0 if the link table is empty or any LINK_TYPE 0
                // row is below 100 percent progress.
                int iAllReleased = 1;
                bool isUserIn_Stages = false;
                DataRow[] oDrsDocuments;
                WBSTools oWBSTools = new WBSTools(ref oTools);
                WBSFunctions oWBSFunctions = new WBSFunctions(ref oTools);
                string sErrorMessage = string.Empty;
                int iIDOC_ID = -1;
                int iParentID = 0;
                DevExpress.XtraGrid.Views.Grid.GridView gView;
                gView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (ocWorkFlow == null) 
                    ocWorkFlow = new Workflow.cWorkFlow(ref oTools);
                switch (eDocumentsType)
                {
                    case Enumerators.WorkBreakdown.ObjectType.DOCUMENT:
                        {
                            // With nothing selected the method quietly returns. Only the first
                            // selected row is detached, even when several are selected.
                            if (gView.RowCount == 0 || gView.SelectedRowsCount == 0)
                                return;
                            oDrLink = gView.GetDataRow(gView.GetSelectedRows()[0]);

                            // if task has workflow and its path does not pass through this task then do not allow to detach object
                            if (oWBSFunctions.HasWorkflow(iTask_ID, true) == 1)
                            {
                                // iR <= 0 means the stage lookup failed. A positive value is later
                                // overwritten with 1 when ManageTask succeeds.
                                iR = ocWorkFlow.CurrUsrInActStage(iTask_ID, "TSK", ref isUserIn_Stages, ref strMsg);
                                if (iR <= 0)
                                    throw new Exception(oTools.GetMessage("Failed to get stage details.", 2100298));
                                if (!isUserIn_Stages)
                                    throw new Exception(oTools.GetMessage("The task got an active workflow and you are not in the active stage.", 2100299));
                            }

                            // An OBJECT_ID of 0 means the selected row carries no object.
                            iObjectID = Convert.ToInt32(oDrLink["OBJECT_ID"].ToString());
                            if (iObjectID == 0)
                                throw new Exception(oTools.GetMessage("Select an Object to detach.", 2100300));

                            // A row whose IN_OUT is "OUT" is checked out and is rejected before
                            // any permission or status check.
                            if (oDrLink["IN_OUT"].ToString() == "OUT")
                            {
                                throw new Exception(oTools.GetMessage("Document is in check out stage. Cannot detach from task", 2100301));
                            }

                            // check if current user has required privilege to perform the operation
                            if (oSecurityCSecurity == null)
                                oSecurityCSecurity = new WSecurity.CSecurity(ref oTools);
                            // Write access is checked on the task, not on the linked object. On
                            // denial the reason in strMsg is shown and the method returns without
                            // raising an exception.
                            if (!(oSecurityCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.TASK, iTask_ID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.WRITE, ref strMsg)))
                            {
                                MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            
                            // can only detach work in process documents (WIP)
                            if (Convert.ToInt32(oDrLink["OBJECT_TYPE"].ToString()) == 0)
                            {
                                // For OBJECT_TYPE 0 only rows with DOC_STATUS 0 or lower pass. The
                                // old-revision check and the confirmation prompt also apply only
                                // to this type, so parts, BOMs and other types are detached
                                // without being asked.
                                if (Convert.ToInt32(oDrLink["DOC_STATUS"]) > 0)
                                    throw new Exception(oTools.GetMessage("Only WIP documents can be detached.", 2100302));

                                // documents that have old revisions cannot be detached
                                if (oWBSFunctions.Has_OldRevision(iObjectID) == 1)
                                    throw new Exception(oTools.GetMessage("Documents which has old revision cannot be detached..", 2100303));

                                // The second button (No) is the default, so pressing Enter cancels
                                // the detach.
                                if (MessageBox.Show(oTools.GetMessage("Are you sure to detach the document from the task?", 2100304, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                                    return;
                            }


                            string strDetach = string.Empty;
                            DataSet oDsSchema = new DataSet();
                            DataRow oDrNewRow = null;
                            NucleusEnumerators.Nucleus_Objects enObjectTypetoDetach = NucleusEnumerators.Nucleus_Objects.UNTYPED;
                            Nucleus_GateWay.cUtilities objcUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
                            if (oNucleus_Task == null)
                                oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
                            // Fills oDsSchema with the empty input tables for the DETACH
                            // operation. On failure, strDetach holds the text that is thrown.
                            if (!(oNucleus_Task.GetSchema_Task(NucleusEnumerators.Task.Operations.DETACH, ref oDsSchema, ref strDetach) == (NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)))
                            {
                                throw new Exception(strDetach);
                            }

                            // OBJECT_TYPE is stored as text, so it is parsed back into the Nucleus
                            // object enum before being written as an int.
                            if(!Enum.TryParse<NucleusEnumerators.Nucleus_Objects>(oDrLink["OBJECT_TYPE"].ToString(), out enObjectTypetoDetach))
                                throw new Exception("Failed to get object type.");
                                                        
                            // One row in INPUT_TASK_RELATED_ITEMS_REMOVE per object to remove;
                            // only the single selected object is added here.
                            oDrNewRow = oDsSchema.Tables["INPUT_TASK_RELATED_ITEMS_REMOVE"].NewRow();
                            oDrNewRow["PROCESS_ID"] = 1;
                            oDrNewRow["OBJECT_ID"] = iObjectID;
                            oDrNewRow["OBJECT_TYPE"] = (int)enObjectTypetoDetach;
                            oDsSchema.Tables["INPUT_TASK_RELATED_ITEMS_REMOVE"].Rows.Add(oDrNewRow);

                            // INPUT_MAIN names the task the object is removed from.
                            oDrNewRow = oDsSchema.Tables["INPUT_MAIN"].NewRow();
                            oDrNewRow["PROCESS_ID"] = iProcessID;
                            oDrNewRow["TASK_ID"] = iTask_ID;
                            oDsSchema.Tables["INPUT_MAIN"].Rows.Add(oDrNewRow);

                            // Commits the added rows so that they sit in the dataset as Unchanged
                            // before it is passed to ManageTask.
                            oDsSchema.AcceptChanges();

                            // On failure a warning shows strDetach only when the result has no
                            // PROCESS_DETAILS rows. Either way the method returns before any
                            // cached row or field is changed.
                            if (!(this.oNucleus_Task.ManageTask(NucleusEnumerators.Task.Operations.DETACH, ref oDsSchema, ref strDetach) == (NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)))
                            {
                                if (!oDsSchema.Tables.Contains("PROCESS_DETAILS") || oDsSchema.Tables["PROCESS_DETAILS"].Rows.Count == 0)
                                    MessageBox.Show(strDetach, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);  
                                return;
                            }
                            else
                            {
                                // Marks success for the check after the switch, then reloads the
                                // documents display.
                                iR = 1;
                                Display_Documents();


                                // The confirmation text depends on OBJECT_TYPE: 0 document, 2
                                // part, 8 BOM, 1 task, and any other value gives the action-item
                                // text. The first four share message code 2100263 and differ only
                                // in their default text.
                                if (Convert.ToInt32(oDrLink["OBJECT_TYPE"].ToString()) == 0)
                                    strOut = oTools.GetMessage("Document is detached from the task.", 2100263);
                                else if (Convert.ToInt32(oDrLink["OBJECT_TYPE"].ToString()) == 2)
                                    strOut = oTools.GetMessage("Part is detached from the task.", 2100263);
                                else if (Convert.ToInt32(oDrLink["OBJECT_TYPE"].ToString()) == 8)
                                    strOut = oTools.GetMessage("BOM is detached from the task.", 2100263);
                                else if (Convert.ToInt32(oDrLink["OBJECT_TYPE"].ToString()) == 1)
                                    strOut = oTools.GetMessage("Task is detached.", 2100263);
                                else
                                    strOut = "Action item is detached from the task.";
                            }
                        }
                        break;
                    case Enumerators.WorkBreakdown.ObjectType.CORRESPONDENCE:
                        {
                            // Correspondence detach needs exactly one tree node selected. With
                            // none selected it returns quietly; with several it warns and returns.
                            if (xtlCorrespondance.Selection.Count == 0)
                                return;

                            if (xtlCorrespondance.Selection.Count > 1)
                            {
                                System.Windows.Forms.MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                return;
                            }

                            int ICorrID = 0;
                            string sGroupCaption = string.Empty;
                            // A node with IDOC_ID 0 returns without a message. DUMMY_CHILD is kept
                            // so that the parent node can be reselected after the tree is rebuilt.
                            iIDOC_ID = oTools.ConvertToInt(xtlCorrespondance.Selection[0]["IDOC_ID"].ToString());
                            if (iIDOC_ID == 0)
                                return;
                            iParentID = oTools.ConvertToInt(xtlCorrespondance.Selection[0]["DUMMY_CHILD"].ToString());

                            // Finds the backing row by IDOC_ID in the first correspondence table;
                            // if several rows match, the first one supplies CORR_ID and
                            // GROUP_CAPTION.
                            oDrsDocuments = oDsCorrespondence.Tables[0].Select("IDOC_ID=" + iIDOC_ID);
                            if (oDrsDocuments.Length == 0)
                                return;
                            oDrLink = oDrsDocuments[0];
                            ICorrID = Convert.ToInt32(oDrLink["CORR_ID"].ToString());
                            sGroupCaption = oDrLink["GROUP_CAPTION"].ToString();

                            if (MessageBox.Show(oTools.GetMessage("Are you sure to detach the correspondence from the task?", 2100304, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                                return;

                            Utilities.WBSPublicTools oWBSPublic = new Utilities.WBSPublicTools(ref oTools);
                            // Only a return value of 1 sets the success text; -1 fails the check
                            // below.
                            iR = oWBSPublic.DeLinkCorrespondenceFromTask(iTask_ID, ICorrID, sGroupCaption, ref strMsg);

                            if (iR == 1)
                                strOut = oTools.GetMessage("Correspondence is detached from the task.", 2100297);
                        }
                        break;
                }

                // The failure message has strMsg appended after a blank line, carrying the stage
                // or delink error text where one was set.
                if (iR == -1)
                    throw new Exception(oTools.GetMessage("Failed to detach the document from task.", 2100305) + "\n\n" + strMsg);

                // Deleting the row and then calling AcceptChanges on oDsObjects removes deleted
                // rows there, so the counts below see only the links that remain.
                if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.DOCUMENT )
                {
                    oDrLink.Delete();
                    oDsObjects.AcceptChanges();

                    // These are the rows with LINK_TYPE 0; their count decides the second branch
                    // below.
                    oDrsDocuments = oDsObjects.Tables[0].Select("LINK_TYPE=0");
                    // Three outcomes for HAS_DOCUMENT. If IS_DOCUMENTTASK is "1" and no links
                    // remain, it is set to 0 and the number fields are enabled. Otherwise, if no
                    // LINK_TYPE 0 row remains, it is set to 3 and the fields are enabled. In every
                    // other case it is set to 3 only. For example, with IS_DOCUMENTTASK "1" and
                    // one remaining LINK_TYPE 2 row, the first test fails on the count and the
                    // second branch applies.
                    if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1" && oDsObjects.Tables[0].Rows.Count == 0)
                    {
                        if (oDrTaskRow != null)
                        {
                            oDrTaskRow["HAS_DOCUMENT"] = 0;
                            oDrTaskRow.AcceptChanges();
                            SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            // SHEET_NO is enabled only when DOC_NO already holds a non-blank
                            // value.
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
                    else if (oDrsDocuments.Length == 0)
                    {
                        // Same field enabling as the branch above, but HAS_DOCUMENT becomes 3
                        // instead of 0.
                        oDrTaskRow["HAS_DOCUMENT"]  = 3;
                        oDrTaskRow.AcceptChanges(); 
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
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
                        // Links of LINK_TYPE 0 still exist, so only the flag is updated and field
                        // enablement is left as it is.
                        oDrTaskRow["HAS_DOCUMENT"] = 3;
                        oDrTaskRow.AcceptChanges(); 
                    }

                    // Percent-completed is locked only when RelatedObjectRouted returns 1; both 0
                    // and the error value -1 leave it editable.
                    if (RelatedObjectRouted(iTask_ID) == 1)
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                    else
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    }
                }
                else if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.CORRESPONDENCE)
                {
                    // Rebuilds and expands the tree. Then it selects the node whose CORR_ID equals
                    // the saved DUMMY_CHILD, or the first root node when that value is 0 or less.
                    // Nothing is selected if no node is found.
                    Display_Correspondence();
                    xtlCorrespondance.ExpandAll();
                    TreeListNode oTreeNode = null;
                    if (iParentID > 0)
                    {
                        xtlCorrespondance.Selection.Clear();
                        oTreeNode = xtlCorrespondance.FindNodeByFieldValue("CORR_ID", iParentID);
                    }
                    else
                    {
                        oTreeNode = xtlCorrespondance.Nodes.FirstNode;
                    }

                    if (oTreeNode != null)
                    {
                        xtlCorrespondance.Selection.Clear();
                        xtlCorrespondance.FocusedNode = oTreeNode;
                        oTreeNode.Selected = true;
                    }
                }
                

                // The success message is shown for both object kinds before the completion logic
                // runs.
                MessageBox.Show(strOut, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // %Completed on Detach
                if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.DOCUMENT)
                {
                    // iAllReleased stays 1 only when links remain and every LINK_TYPE 0 row is at
                    // 100 or more. For example, two rows at 100 and 40 clear it. If rows remain
                    // but none has LINK_TYPE 0, it also stays 1.
                    if (oDsObjects.Tables[0].Rows.Count == 0)
                    {
                        iAllReleased = 0;
                    }
                    foreach (DataRow dr in oDsObjects.Tables[0].Select("LINK_TYPE=0"))
                    {
                        if (int.Parse(dr["PERCENTAGE_PROGRESS"].ToString()) < 100)
                        {
                            iAllReleased = 0;
                        }
                    }

                    if (iAllReleased == 1)
                    {
                        // Yes updates the task through UpdateRelatedTaskDetails, throws on -1,
                        // locks percent-completed at 100 and sets iTaskCompleted. No locks the
                        // field at 0 instead.
                        if (MessageBox.Show("All the objects linked to the task are released. Do you want to complete the task?", oTools.ApplicationName, MessageBoxButtons.YesNo,MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            if (oNucleus_Task == null)
                                oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
                            string sUpdateMsg = string.Empty;
                            if ((int)this.oNucleus_Task.UpdateRelatedTaskDetails(this.iTask_ID, NucleusEnumerators.Nucleus_Objects.TASK, ref sUpdateMsg) == -1)
                                throw new Exception(sUpdateMsg);
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), 100, ref sUICErr);
                            iTaskCompleted = 1;
                        }
                        else
                        {
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), 0, ref sUICErr);
                        }
                    }
                    else if(oDsObjects.Tables[0].Rows.Count>0)
                    {
                    // Weighted average over every remaining row, whatever its LINK_TYPE; rows with
                    // a blank weight or progress are skipped. Example: weights 2 and 3 with
                    // progress 50 and 100 give MaxTot 5 and CurrTot 100 + 300 = 400, so 400 / 5 =
                    // 80. Convert.ToInt32 rounds halves to even, so 82.5 becomes 82.
                    foreach (DataRow dr in oDsObjects.Tables[0].Rows)
                    {
                        if (dr["WEIGHTAGE"].ToString() != "" && dr["PERCENTAGE_PROGRESS"].ToString() != "")
                        {
                            MaxTot += Convert.ToDecimal(dr["WEIGHTAGE"].ToString());
                            CurrTot += Convert.ToDecimal(dr["PERCENTAGE_PROGRESS"].ToString()) * Convert.ToDecimal(dr["WEIGHTAGE"].ToString());
                        }
                    }

                    PercComplCalc  = (MaxTot > 0 ? Convert.ToInt32(CurrTot / MaxTot) : 0);

                    // The field is locked and written only when the new value's text differs from
                    // the current one.
                    if (PercComplCalc.ToString() != GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref strMsg))
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), PercComplCalc, ref sUICErr);
                    }
                    }
                  
                }
                
                // Reached only after a successful detach; every early return and exception skips
                // this.
                btnApply.Enabled = true;
                btnOk.Enabled = true;
            }
            catch (Exception ex)
            {
                // Every validation failure above ends here as a warning box; finally then restores
                // the status text and cursor.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Returns 1 if the task counts as routed, 0 if not, and -1 after showing any exception.
        /// With no LINK_TYPE 0 rows, the answer comes from whether the task itself has a workflow.
        /// Otherwise each such row's OBJECT_ID is checked as "DOC", and the first one with
        /// bCheckInDocRouted set returns 1 at once. The return code iR from HasWorkFlow is not
        /// consulted.
        /// </summary>
        private int RelatedObjectRouted(int iTaskID)
        {
            DataRow[] oDrDocuments = null;
            WBSFunctions oWBSFunctions = new WBSFunctions(ref oTools); 

            bool bCheckInDocRouted = false;
            int[] iaStage = new int[1];
            string sError = string.Empty;
            int iIsRouted = 0;
            int iStatus = 0;
            int iR = -1;

            try
            {
                if (ocWorkFlow == null)
                    ocWorkFlow = new Workflow.cWorkFlow(ref oTools);
                
                oDrDocuments = oDsObjects.Tables[0].Select("LINK_TYPE =0");

                // Zero here means the task may still carry a workflow even though no document is
                // linked.
                if (oDrDocuments.Length == 0) // Still user might have added work flow only to task and not added a document to it.
                {
                    if (oWBSFunctions.HasWorkflow(this.iTask_ID, true) == 1)
                    {
                        iIsRouted = 1;
                    }
                }
                else if(oDrDocuments.Length > 0)
                {
                    for (int i = 0; i < oDrDocuments.Length; i++)
                    {
                        // bCheckInDocRouted is not reset between rows, but the loop returns as
                        // soon as it becomes true, so a previous row never affects a later one.
                        iR = ocWorkFlow.HasWorkFlow(int.Parse(oDrDocuments[i]["OBJECT_ID"].ToString()), "DOC", ref bCheckInDocRouted, ref iStatus, ref sError);
                        if (bCheckInDocRouted) // if there is one document that is marked for routing then consider the task as routed
                        {
                            iIsRouted = 1;
                            return iIsRouted;
                        }
                    }
                }
                
                return iIsRouted;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                return -1;
            }

        }

        /// <summary>
        /// Raises a change notice for the first selected document, passing its IDOC_ID (not
        /// OBJECT_ID) and the task ID to Show_Cn. With nothing selected it returns quietly.
        /// </summary>
        private void DocumentRevise(Enumerators.WorkBreakdown.ObjectType eDocumentsType)
        {
            int iR = -1;
            int iObjectID = 1;
            DataSet oDsSchema = new DataSet();
            DataRow oDrLink = null;
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                DevExpress.XtraGrid.Views.Grid.GridView gView;
                gView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                switch (eDocumentsType)
                {
                    case Enumerators.WorkBreakdown.ObjectType.DOCUMENT:
                        {
                            if (gView.RowCount == 0 || gView.SelectedRowsCount == 0)
                                return;
                            oDrLink = gView.GetDataRow(gView.GetSelectedRows()[0]);
                        }
                        break;
                }
               
                // The ID comes from IDOC_ID; 0 means the row has no document to raise a DCN
                // against.
                iObjectID = Convert.ToInt32(oDrLink["IDOC_ID"].ToString()); 

                if (iObjectID == 0)
                    throw new Exception(oTools.GetMessage("Select a document to raise DCN.",2100307));

                oTools.Show_Cn( iObjectID, iTask_ID );
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Collects the IDOC_ID of every selected row into a one-column table and passes it to
        /// ReviseDocs. A single row with ID 0 aborts the whole batch before ReviseDocs is called.
        /// </summary>
        private void DocumentReviseDCR(Enumerators.WorkBreakdown.ObjectType eDocumentsType)
        {
            int iR = -1;
            int iObjectID = 1;
            DataSet oDsSchema = new DataSet();
            DataRow oDrLink = null;
            DataTable oDtDocument = new DataTable();
            DataRow oDr = null;

            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                DevExpress.XtraGrid.Views.Grid.GridView gView;
                gView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                switch (eDocumentsType)
                {
                    case Enumerators.WorkBreakdown.ObjectType.DOCUMENT:
                        {
                            if (gView.RowCount == 0 || gView.SelectedRowsCount == 0)
                                return;
                            // The table is new on each call, so the column is always added here;
                            // the Contains check only prevents adding it twice.
                            if (!oDtDocument.Columns.Contains("IDOC_ID"))
                                oDtDocument.Columns.Add("IDOC_ID", typeof(int));
                            for (int iRow = 0; iRow < gView.SelectedRowsCount; iRow++)
                            {
                                oDrLink = gView.GetDataRow(gView.GetSelectedRows()[iRow]);
                                iObjectID = Convert.ToInt32(oDrLink["IDOC_ID"].ToString());
                                if (iObjectID == 0)
                                    throw new Exception(oTools.GetMessage("Select a object to raise CR.", 2100308));

                                oDr = oDtDocument.NewRow();
                                oDr["IDOC_ID"] =  iObjectID;
                                oDtDocument.Rows.Add(oDr);
                            }
                        }
                        break;
                }

                oDtDocument.AcceptChanges();
                // ReviseDocs is called only when at least one ID was collected.
                if(oDtDocument.Rows.Count> 0)
                {
                    oTools.ReviseDocs(oDtDocument);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// This overload reads OBJECT_ID and OBJECT_TYPE instead of IDOC_ID. The first selected
        /// row's type decides the path: 0 collects every selected document for ReviseDocs, 8 raises
        /// a BOM change request, 2 raises a part change request, and any other type throws "Invalid
        /// object."
        /// </summary>
        private void DocumentReviseDCR()
        {
            int iR = -1;
            int iObjectID = 1;
            DataSet oDsSchema = new DataSet();
            DataRow oDrLink = null;
            string strSQL = string.Empty; 
            int iIDOC_ID = -1;
            DataTable oDtDocument = new DataTable();
            DataRow oDr = null;
            int iType = -1;

            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                oDtDocument.Columns.Add("IDOC_ID", typeof(int));
                oDtDocument.AcceptChanges();


                DevExpress.XtraGrid.Views.Grid.GridView gView;
                gView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                if (gView.RowCount == 0 || gView.SelectedRowsCount == 0)
                    return;

                oDrLink = gView.GetDataRow(gView.GetSelectedRows()[0]);
                iObjectID = Convert.ToInt32(oDrLink["OBJECT_ID"].ToString());
                iType = Convert.ToInt32(oDrLink["OBJECT_TYPE"].ToString());

                // A non-document type is allowed only with a single selection. For example, one
                // BOM row passes, but two selected rows where the first is a part are rejected.
                if (iType != 0 && gView.SelectedRowsCount>1)
                {
                    throw new Exception(oTools.GetMessage("Select a single object to raise CR.", 2100308));
                }
                if (iType == 0)
                {
                    // Every selected row must be type 0. A mixed selection throws as soon as a
                    // non-document row is reached, and nothing is revised.
                    for (int iRow = 0; iRow < gView.SelectedRowsCount; iRow++)
                    {
                        oDrLink = gView.GetDataRow(gView.GetSelectedRows()[iRow]);
                        iObjectID = Convert.ToInt32(oDrLink["OBJECT_ID"].ToString());
                        iType = Convert.ToInt32(oDrLink["OBJECT_TYPE"].ToString());
                        if (iType != 0)
                        {
                            throw new Exception(oTools.GetMessage("Please select a single type object(s).", 2100308));
                        }
                        oDr = oDtDocument.NewRow();
                        oDr["IDOC_ID"] =  iObjectID;
                        oDtDocument.Rows.Add(oDr);
                    }
                }

                // After the loop, iObjectID and oDrLink come from the last row read, so this zero
                // check looks only at that row.
                if (iObjectID == 0)
                    throw new Exception(oTools.GetMessage("Select a object to raise CR.", 2100308));

                if (Convert.ToInt32(oDrLink["OBJECT_TYPE"].ToString()) == 0)
                {
                    oDtDocument.AcceptChanges();
                    if (oDtDocument.Rows.Count > 0)
                    {
                        oTools.ReviseDocs(oDtDocument);
                    }
                }
                else if (Convert.ToInt32(oDrLink["OBJECT_TYPE"].ToString()) == 8)
                {
                    // The second argument 0 is passed unchanged to the BOM change-request event;
                    // the part branch below does the same.
                    oTools.RaiseBOMCR_Event(iObjectID, 0);
                }
                else if (Convert.ToInt32(oDrLink["OBJECT_TYPE"].ToString()) == 2)
                {
                    oTools.RaisePartCR_Event(iObjectID, 0);
                }
                else
                {
                    throw new Exception("Invalid object.");
                }
            }
            catch (Exception ex)
            {
                // Errors from any branch, including the type checks above, surface as a single
                // warning box.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
