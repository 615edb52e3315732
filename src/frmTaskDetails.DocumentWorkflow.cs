/*
 * Handles actions on the task form's document grid: assigning, viewing and flushing a document
 * workflow, opening meeting minutes for an action item, filling the file-type image combo, opening
 * bulk correspondence entry, loading genealogy and building resource SQL. Most handlers read the
 * first selected row of gdcDoc's focused view and create the shared ocWorkFlow on first use. They
 * then call document and workflow helpers that return 1 on success and fill an error string
 * otherwise, and most show that string in a warning box and return. Workflow changes feed back
 * into the form by enabling or disabling PERCENT_COMPLETED through SetValue. ShowGenealogyDetails
 * and GenerateResouceQuery report failure as -1 plus an error string instead of dialogs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using WBizLogics;
using DevExpress.XtraEditors;
using System.IO;
using Utilities;
using DevExpress.XtraTreeList.Columns;



namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Attaches a workflow to the first selected document. It stops with a warning when the
        /// document's workflow has already started. For a LINK_TYPE 0 document it also stops when
        /// the task's unguided or guided WF_RUN row has no team, or when a related task's workflow
        /// has started. After AssignWorkflow it checks HasWorkFlow again. If the workflow is now
        /// started on a LINK_TYPE 0 document, it disables PERCENT_COMPLETED.
        /// </summary>
        private void AssignDocWorkflow()
        {
            bool bWFStarted = false;
            int iRetVal = -1;
            int iDocId = 0;
            int iWfTeamId = 0;
            string sErrDesc = "";
            DataSet oDs = null;


            string[] sSql = new string[1];

            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            Utilities.WBSPublicTools TaskTools = new Utilities.WBSPublicTools(ref oTools);
            DevExpress.XtraGrid.Views.Grid.GridView bvParent = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

            try
            {
                
                // cWorkFlow is created once and kept in the ocWorkFlow field, so later calls from
                // this form reuse the same instance.
                if (ocWorkFlow == null)
                    ocWorkFlow = new Workflow.cWorkFlow(ref oTools);

                // With no rows or no selection, return before GetSelectedRows()[0] indexes an
                // empty array.
                if (bvParent.RowCount == 0 || bvParent.SelectedRowsCount == 0)
                    return;

                DataRow oDr = bvParent.GetDataRow(bvParent.GetSelectedRows()[0]);
                // IDOC_ID passes through ToString and Convert.ToInt32, so an empty or null cell
                // throws and lands in the catch's warning box.
                iDocId = Convert.ToInt32(oDr["IDOC_ID"].ToString());

                // Only the bWFStarted flag is used from this first call; iRetVal is overwritten by
                // the next assignment before anything checks it.
                iRetVal = ocWorkFlow.HasWorkFlow(iDocId, "DOC", ref bWFStarted, ref iWfTeamId, ref sErrDesc);
                if (bWFStarted == true)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16983"), 713012, true),
                                  oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (txtWF.Tag.ToString() != "")
                {
                    if (Convert.ToInt32(oDr["LINK_TYPE"].ToString()) == 0)
                    {
                    }
                }
                // LINK_TYPE 0 documents require the task's workflow runs to carry a team. The same
                // sSql slot and oDs are reused for two queries, first for GUIDED_UNGUIDED 0 and
                // then for 1.
                if (Convert.ToInt32(oDr["LINK_TYPE"].ToString()) == 0)
                {
                    sSql[0] = "*,Select WF_TEAM_ID from  WF_RUN where  OBJECT_TYPE =  N'TSK' and OBJECT_ID = " + iTask_ID + " AND GUIDED_UNGUIDED=0";
                    iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErrDesc);

                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The team check applies only when exactly one row comes back; zero rows or
                    // several rows let the flow continue. A null WF_TEAM_ID in that single row
                    // produces the M_7830 warning and a return.
                    if (oDs != null && oDs.Tables.Count == 1 && oDs.Tables[0].Rows.Count == 1)
                    {
                        if (oDs.Tables[0].Rows[0].ItemArray[0] == DBNull.Value)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_7830"),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }


                    // The same check for the guided run (GUIDED_UNGUIDED=1) uses message M_7831
                    // when its WF_TEAM_ID is null.
                    sSql[0] = "*,Select WF_TEAM_ID from  WF_RUN where  OBJECT_TYPE =  N'TSK' and OBJECT_ID = " + iTask_ID + " AND GUIDED_UNGUIDED=1";
                    iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErrDesc);

                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (oDs != null && oDs.Tables.Count == 1 && oDs.Tables[0].Rows.Count == 1)
                    {
                        if (oDs.Tables[0].Rows[0].ItemArray[0] == DBNull.Value)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_7831"),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    
                }
                // DocumentRelatedTaskHaveWF overwrites bWFStarted. Only that flag is tested, and
                // it blocks assignment only for LINK_TYPE 0 documents.
                iRetVal = TaskTools.DocumentRelatedTaskHaveWF(NucleusEnumerators.Nucleus_Objects.DOC, iDocId, ref bWFStarted, ref sErrDesc);
                if (bWFStarted == true && Convert.ToInt32(oDr["LINK_TYPE"].ToString()) == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17247"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                iRetVal = oDocTools.AssignWorkflow(iDocId, true, ref sErrDesc);

                // A failed assignment that leaves sErrDesc empty does not return here; the flow
                // goes on to the HasWorkFlow recheck below.
                if (iRetVal != 1 && sErrDesc != "")
                {
                    MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Checks HasWorkFlow again after assignment to learn whether the workflow actually
                // started before changing the form.
                iRetVal = ocWorkFlow.HasWorkFlow(iDocId, "DOC", ref bWFStarted, ref iWfTeamId, ref sErrDesc);
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (bWFStarted == true && Convert.ToInt32(oDr["LINK_TYPE"].ToString()) == 0)
                {
                    // PERCENT_COMPLETED is disabled while a workflow runs. AcceptChanges on
                    // oDrTaskRow then marks the task row's current values as unchanged.
                    SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    oDrTaskRow.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, including a failed conversion of IDOC_ID or
                // LINK_TYPE, ends here as a warning box.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                sErrDesc = null;
                oDs = null;
                sSql = null;
                oDocTools = null;
            }

        }
        /// <summary>
        /// Opens the workflow viewer on its transaction log tab for object iObjId. The numeric
        /// iObjectType is mapped to the code DOC, PRT, BOM or TSK. A document must exist first, and
        /// an object with no started workflow gets a type-specific message instead of the viewer.
        /// The wait cursor set before the try is reset in finally on every exit path. The method
        /// also returns early when gdcDoc has no selected row, whatever iObjId is.
        /// </summary>
        private void ShowObjectWorkflow(int iObjId, int iObjectType)
        {
            bool bWFStarted = false;
            bool bExists = false;
            int iRetVal = -1;
            int iWfTeamId = 0;
            DataRow oDr = null;
            string sErrDesc = "";

            oTools.Msg("Initialising");
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            Workflow.CommonSearch CommonSearch = new Workflow.CommonSearch(ref oTools);
            DevExpress.XtraGrid.Views.Grid.GridView bvRole = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
            try
            {
                if (bvRole.RowCount == 0 || bvRole.SelectedRowsCount == 0)
                    return;

                oDr = bvRole.GetDataRow(bvRole.GetSelectedRows()[0]);

                // An id of 0 means nothing is chosen. Throwing for a known type routes the text to
                // the catch's warning box. For any other type with id 0 no exception is raised,
                // and the flow continues.
                if (iObjId == 0)
                {
                    if(iObjectType==(int)NucleusLogics.ObjectType.DOC)
                        throw (new Exception("Select a document to show workflow."));

                    if(iObjectType==(int)NucleusLogics.ObjectType.PRT)
                        throw (new Exception("Select a part to show workflow."));

                    if(iObjectType==(int)NucleusLogics.ObjectType.BOM)
                        throw (new Exception("Select a BOM to show workflow."));

                    if(iObjectType==(int)NucleusLogics.ObjectType.TSK)
                        throw (new Exception("Select a task to show workflow."));
                }
                
                if (ocWorkFlow == null)
                    ocWorkFlow = new Workflow.cWorkFlow(ref oTools);

                // Only documents get an existence check, and it runs before the workflow lookup. A
                // failed check shows sErrDesc, and a missing document shows M_9099.
                if (iObjectType == (int)NucleusLogics.ObjectType.DOC)
                {
                    iRetVal = oDocTools.IsDocumentExists(iObjId, ref bExists, ref sErrDesc);
                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (bExists == false)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 708010, true),
                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                // For a type outside the four handled ones, no branch runs and iRetVal stays -1.
                // The check below then shows an empty warning and returns, so an unknown type
                // never opens the viewer.
                if (iObjectType == (int)NucleusLogics.ObjectType.DOC)
                    iRetVal = ocWorkFlow.HasWorkFlow(iObjId, "DOC", ref bWFStarted, ref iWfTeamId, ref sErrDesc);
                else if (iObjectType == (int)NucleusLogics.ObjectType.PRT)
                    iRetVal = ocWorkFlow.HasWorkFlow(iObjId, "PRT", ref bWFStarted, ref iWfTeamId, ref sErrDesc);
                else if (iObjectType == (int)NucleusLogics.ObjectType.BOM)
                    iRetVal = ocWorkFlow.HasWorkFlow(iObjId, "BOM", ref bWFStarted, ref iWfTeamId, ref sErrDesc);
                else if (iObjectType == (int)NucleusLogics.ObjectType.TSK)
                    iRetVal = ocWorkFlow.HasWorkFlow(iObjId, "TSK", ref bWFStarted, ref iWfTeamId, ref sErrDesc);

                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // No workflow started: exactly one message matching the type is shown, and then
                // the method returns.
                if (bWFStarted == false)
                {

                    if (iObjectType == (int)NucleusLogics.ObjectType.DOC)
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_8098"), 708011, true),
                                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    else if (iObjectType == (int)NucleusLogics.ObjectType.PRT)
                        MessageBox.Show(oTools.GetMessage("There is no workflow assigned for this part", 708011, true),
                                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    else if (iObjectType == (int)NucleusLogics.ObjectType.BOM)
                        MessageBox.Show(oTools.GetMessage("There is no workflow assigned for this BOM", 708011, true),
                                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    else if (iObjectType == (int)NucleusLogics.ObjectType.TSK)
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16989"), 708011, true),
                                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }


                // The viewer opens with DefaultWorkflowTab.TRANSACTIONLOG selected for the same
                // object code used in the lookup.
                if (iObjectType == (int)NucleusLogics.ObjectType.DOC)
                    iRetVal = CommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.TRANSACTIONLOG, iObjId,
                                                        "DOC", ref sErrDesc);
                else if (iObjectType == (int)NucleusLogics.ObjectType.PRT)
                    iRetVal = CommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.TRANSACTIONLOG, iObjId,
                                                        "PRT", ref sErrDesc);
                else if (iObjectType == (int)NucleusLogics.ObjectType.BOM)
                    iRetVal = CommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.TRANSACTIONLOG, iObjId,
                                                        "BOM", ref sErrDesc);
                else if (iObjectType == (int)NucleusLogics.ObjectType.TSK)

                    iRetVal = CommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.TRANSACTIONLOG, iObjId,
                                                        "TSK", ref sErrDesc);

                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Legend colors are reloaded only after the viewer reports success.
                LoadLegendColors();   
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                oDocTools = null;
                oDr = null;
                CommonSearch = null;
                oTools.Msg();
                
                // Runs in finally, so the cursor is restored after early returns and exceptions as
                // well as normal completion.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Removes the workflow from the selected document after checks in a fixed order. The
        /// details must load with at least one row, COUT_BY must be blank, DOC_STATUS must be
        /// INWORKING, a workflow must have started, and the document must not be in a transmittal.
        /// The user must then confirm. After Flush, PERCENT_COMPLETED is disabled when
        /// RelatedObjectRouted(iTask_ID) returns 1 and enabled otherwise. The success message
        /// follows the try, so it appears only when the try completes without returning.
        /// </summary>
        private void FlushDocWorkflow()
        {
            bool bWFStarted = false;
            int iRetVal = -1;
            int iDocId = 0;
            int iWfTeamId = 0;
            string sErrDesc = "";

            DataSet oDsDocDetails = new DataSet();
            DevExpress.XtraGrid.Views.Grid.GridView bvParent = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

            try
            {
                if (bvParent.RowCount == 0 || bvParent.SelectedRowsCount == 0)
                    return;

                DataRow oDr = bvParent.GetDataRow(bvParent.GetSelectedRows()[0]);
                iDocId = Convert.ToInt32(oDr["IDOC_ID"].ToString());

                //Check if Document is in work in progress stage
                Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                // oDsDocDetails is created before the try, so the Tables checks below never meet a
                // null DataSet.
                iRetVal = oDocTools.Get_DocumentDetails(iDocId, ref oDsDocDetails, ref sErrDesc);
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // A missing table and a table without rows both show M_5971, but with different
                // numbers (713001 and 713002).
                if (oDsDocDetails.Tables.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5971"), 713001, true),
                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (oDsDocDetails.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5971"), 713002, true),
                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // A non-blank COUT_BY means the document is checked out, and flushing is refused.
                if (oDsDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Trim() != "")
                {
                    MessageBox.Show(oTools.GetMessage("Document is in checked out stage and cannot flush the workflow", 713003, true),
                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // DOC_STATUS is converted via ToString, so an empty value throws and reaches the
                // catch rather than this message.
                if (Convert.ToInt32(oDsDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString()) != (int)NODEStatus.INWORKING)
                {
                    MessageBox.Show(oTools.GetMessage("Document is not in work in progress and cannot flush the workflow", 713004, true),
                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (ocWorkFlow == null)
                    ocWorkFlow = new Workflow.cWorkFlow(ref oTools);

                iRetVal = ocWorkFlow.HasWorkFlow(iDocId, "DOC", ref bWFStarted, ref iWfTeamId, ref sErrDesc);
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (bWFStarted == false)
                {
                    MessageBox.Show(oTools.GetMessage("No workflow is assigned to this document to flush", 713006, true),
                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // CheckDocumetInTransmittal has three outcomes here. A result of 1 means the
                // document is in a transmittal and is refused with a message. A result of -1
                // returns without any message, and any other value lets the flush proceed.
                iRetVal = oDocTools.CheckDocumetInTransmittal(iDocId, ref sErrDesc);
                if (iRetVal == 1)
                {
                    MessageBox.Show(oTools.GetMessage("Cannot flush workflow.Document is added to transmittal.", 713006, true),
                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (iRetVal == -1)
                {
                    return;
                }

                // MessageBoxDefaultButton.Button2 makes No the default, so pressing Enter cancels.
                // Only Yes reaches Flush.
                if (MessageBox.Show(oTools.GetMessage("Are you sure to flush the workflow of the selected document?.  This will remove the log details of the document and removes the document from all the concerned users workspace", 713007, false),
                                    oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;


                // Flush acts on the same document id with object code DOC. A result other than 1
                // shows sErrDesc and skips the PERCENT_COMPLETED update and the success message.
                iRetVal = ocWorkFlow.Flush(iDocId, "DOC", ref sErrDesc, false);

                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Once the document's workflow is gone, PERCENT_COMPLETED stays disabled only when
                // RelatedObjectRouted reports another routed object for the task.
                if (RelatedObjectRouted(iTask_ID) == 1)
                {
                    SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }
                else
                {
                    SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            MessageBox.Show(oTools.GetMessage("Workflow flushed for the selected document and the document will be removed from the workspace only after you refresh the workspace", 713008, true),
                               oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Finds the meeting minutes whose MOM_DETAILS list viAction_ID as an item of ITEM_TYPE 1
        /// and takes MOM_ID from the first row. It then opens frmMOM modally with
        /// CalledFromWorkspace set to 1. A failed query or null DataSet returns without a message,
        /// and an empty result shows an information box. An exception in the lookup is only stored
        /// in sErrDesc, so the form still opens with iMeeting_ID at 0.
        /// </summary>
        private void ShowMOM(int viAction_ID)
        {
            string sErrDesc = "";
            int iRetVal = -1;
            int iMeeting_ID = 0;
            string[] sSQL = new string[1];
            DataSet oDs = null;
            MOM.frmMOM oMom = null;

            sSQL[0] = "*,SELECT MM.* FROM MOM_MASTER MM " +
                       " INNER JOIN MOM_DETAILS MD ON MD.MOM_ID = MM.MOM_ID " +
                       " WHERE ITEM_TYPE = 1 AND " +
                       " ITEM_ID = " + viAction_ID + "";

            try
            {
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErrDesc);
                if (iRetVal != 1)
                {
                    return;
                }
                if (oDs == null)
                {
                    return;
                }
                if (oDs.Tables[0] == null)
                {
                    return;
                }
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(" No data  found in the store  for this Action Item", 2400006, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // MOM_ID goes through ToString and Convert.ToInt32; with several matching rows,
                // only the first is used.
                iMeeting_ID = Convert.ToInt32(oDs.Tables[0].Rows[0]["MOM_ID"].ToString());

            }
            catch (Exception ex)
            {
                sErrDesc = ex.Message;
            }

            try
            {
                if (oMom == null)
                {
                    oMom = new MOM.frmMOM(ref oTools, iMeeting_ID);
                }
                else if (oMom.IsDisposed == true)
                {
                    oMom = new MOM.frmMOM(ref oTools, iMeeting_ID);
                }
                else
                {

                    oMom.Refresh(iMeeting_ID);
                }

                oMom.CalledFromWorkspace = 1;

                oMom.StartPosition = FormStartPosition.CenterScreen;
                // ShowDialog blocks until the minutes form closes.
                oMom.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Engineering Suite", MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Fills imlFileIcons and the riImgCmbo combo so each combo item's image index equals the
        /// position of its icon. File-type icons come first, at 0 to Count-1, keyed by the
        /// upper-cased value at [0, i, 1], followed by four fixed icons. For example, with 5 file
        /// icons, _action is at 5, _bom at 6, _part at 7 and _task at 8. A line with the start time
        /// and one with the end time are appended around the work.
        /// </summary>
        private void AddRepositoryItems()
        {
            // Load times are appended to a text file in the startup folder; a failure to write
            // there is ignored.
            try
            {
            File.AppendAllText(Application.StartupPath + @"\\TaskLoadTime.txt","\r\nFORM NAME : frmTaskDetails " + "\r\n" 
                + "EVENT : AddRepositoryItems " + "\r\n"
                + "OBJECT NAME : " + this.Text + "  " + "\r\n" 
                + "Start Time : " + System.DateTime.Now + "\r\n");
            }
            catch { }
            
            try
            {
                riImgCmbo.SmallImages = imlFileIcons;
                for (int i = 0; i < oTools.objAListIcon.Count; i++)
                {
                    // objIconArray is read as a three-dimensional object array: [0, i, 2] is the
                    // icon and [0, i, 1] the combo value. The loop is bounded by
                    // objAListIcon.Count, so the array must hold at least that many entries.
                    imlFileIcons.Images.Add((System.Drawing.Icon)((object[, ,])oTools.objIconArray)[0, i, 2]);
                    riImgCmbo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("",
                                        ((object[, ,])oTools.objIconArray)[0, i, 1].ToString().ToUpper(), i));
                }
                // These four adds must stay in this order, because each combo index is computed as
                // Count plus the offset of its image in imlFileIcons.
                imlFileIcons.Images.Add(imgOtherIcons.Images[0]);
                riImgCmbo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "_action", (oTools.objAListIcon.Count)));

                imlFileIcons.Images.Add(imgOtherIcons.Images[1]);
                riImgCmbo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "_bom", (oTools.objAListIcon.Count + 1)));

                imlFileIcons.Images.Add(imgOtherIcons.Images[2]);
                riImgCmbo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "_part", (oTools.objAListIcon.Count + 2)));

                imlFileIcons.Images.Add(imgOtherIcons.Images[3]);
                riImgCmbo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "_task", (oTools.objAListIcon.Count + 3)));

                
                // Registering riImgCmbo with gdcDoc makes it available as an editor for the grid's
                // columns.
                gdcDoc.RepositoryItems.Add(riImgCmbo);
            }
            catch (Exception rrEx)
            {
                // A failure while logging is swallowed, so the end-time line below is still
                // written.
                try
                {
                    this.oTools.ErrorLog(rrEx.ToString(), rrEx.Message, " ", Name, "WBS");
                }
                catch { }
            }
            try
            {
            File.AppendAllText(Application.StartupPath + @"\\TaskLoadTime.txt","End Time : " + System.DateTime.Now + "\r\n");
            }
            catch { }
        }
        /// <summary>
        /// When a task is loaded (iTask_ID non-zero), opens the bulk document window in
        /// add-new-correspondence mode for that task. The window is prefilled with the order's
        /// revision series, external and internal revision, order number and the fields from
        /// MapFields. It returns 1 on success or when iTask_ID is 0. It returns -1 after logging
        /// any exception, including a ShowWindow result below 1, whose text stays in rsErr.
        /// </summary>
        private int AddMulitpleCorrespondence(ref string rsErr)
        {
            string sErr = string.Empty;
            int iRetVal = -1;
            string sSer = string.Empty;
            int iRevNo = -1;
            string[] sSql = new string[1];
            DataSet oDsExternalRef = new DataSet();
            DataSet oDs = new DataSet();
            string sOrderNo = string.Empty;
            int iRetVal1 = -1;
            try
            {

                if (iTask_ID != 0)
                {
                    if (iOrder_ID != 0)
                    {
                        // The RIGHT OUTER JOIN keeps the ORDER_MASTER row even when it has no
                        // revision series; the RSDM columns are then null and the defaults below
                        // remain. Rows are sorted by INTERNAL_REV_NO, so the first row has the
                        // lowest internal revision.
                        sSql[0] = "*, SELECT RSDM.REV_SERIES_ID,RSDM.EXTERNAL_REV_NO,RSDM.INTERNAL_REV_NO,OM.ORDER_NO  FROM REV_SERIES_DTL_MSTR RSDM RIGHT OUTER JOIN ORDER_MASTER OM ON OM.DOC_REV_SERIES_ID  = RSDM.REV_SERIES_ID WHERE ORDER_ID =" + this.iOrder_ID +
                                      " ORDER BY RSDM.INTERNAL_REV_NO";
                        iRetVal1 = oTools.GetData(oTools.Native, sSql, ref oDsExternalRef, ref sErr);
                        // A failed lookup is not reported. ShowWindow then receives the defaults:
                        // -1 for the series and revision, and empty strings.
                        if (iRetVal1 == 1)
                        {
                            if (oDsExternalRef != null && oDsExternalRef.Tables.Count > 0 && oDsExternalRef.Tables[0].Rows.Count > 0)
                            {
                                if (oDsExternalRef.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                {
                                    // iRetVal here holds REV_SERIES_ID and is passed to ShowWindow
                                    // as the series id. The method's own result is the literal 1
                                    // or -1.
                                    iRetVal = Convert.ToInt32(oDsExternalRef.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                                }
                                if (oDsExternalRef.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                                {
                                    sSer = oDsExternalRef.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                }
                                if (oDsExternalRef.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
                                {
                                    iRevNo = Convert.ToInt32(oDsExternalRef.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString());
                                }
                                if (oDsExternalRef.Tables[0].Rows[0]["ORDER_NO"].ToString() != string.Empty)
                                {
                                    sOrderNo = oDsExternalRef.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                }
                            }
                        }
                    }

                    // MapFields fills oDs, which is handed to the window as oDsMapFields before it
                    // is shown.
                    MapFields(ref oDs);
                    
                    Document.frmBulkDocumentHandling objBulkDocHandling = new Document.frmBulkDocumentHandling(ref oTools);
                    objBulkDocHandling.StartPosition = FormStartPosition.CenterScreen;
                    objBulkDocHandling.AccessMode = WBizLogics.CEnum.MultipleDocumentAccessMode.ADD_NEW_CORRPONDENCE;
                    objBulkDocHandling.oDsMapFields = oDs;
                    objBulkDocHandling.CalledForTask = true;

                    // LinkType.M, iTask_ID and iTaskRevNo tie the new correspondence to this task
                    // revision. Any result below 1 is thrown with rsErr as the message.
                    if (objBulkDocHandling.ShowWindow(iOrder_ID, sOrderNo, sSer, iRevNo, iRetVal, (int)NucleusEnumerators.LinkType.M, iTask_ID, iTaskRevNo, -1, ref rsErr) < 1)
                        throw new Exception(rsErr);
                }
                return 1;
            }
            catch (Exception ex)
            {
                
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "AddMulitpleCorrespondence", this.Name, "WorkBreakDown");
                }
                catch { }
                
                return -1;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Loads genealogy rows for iGenokey through oLevelTools, which is created once and kept in
        /// a field. For DOCDETAILS it copies the key and the GENEALOGY_COMBINATION text into the UI
        /// fields and into oDrTaskRow. It returns 1, or -1 with sErr set when the lookup fails.
        /// </summary>
        private int ShowGenealogyDetails(ref DataTable oDtGen, int iGenokey, Shared.Enumerators.Objects eObjects, ref string sErr)
        {
            int iRetVal = 1;
            try
            {
                if (oLevelTools == null)
                    oLevelTools = new LevelManager.LevelTools(ref oTools);
                // oDtGen is cleared first, so a caller sees null rather than a previous table when
                // the lookup fails before filling it.
                oDtGen = null;
                if (oLevelTools.GetSelectedGenealogy(eObjects, iGenokey, ref oDtGen, ref sErr) != 1)
                    throw (new Exception(sErr));

                if (eObjects == Enumerators.Objects.DOCDETAILS)
                {
                   // The key field is set even when no GENEALOGY_COMBINATION row comes back. The
                   // displayed string and oDrTaskRow change only when the table has that column
                   // and at least one row.
                   SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), iGenokey, ref sUICErr);
                   if (oDtGen != null && oDtGen.Rows.Count > 0 && oDtGen.Columns.Contains("GENEALOGY_COMBINATION"))
                   {
                       SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oDtGen.Rows[0]["GENEALOGY_COMBINATION"].ToString(), ref sUICErr);
                       oDrTaskRow["DOC_GENEALOGY_STRING"] = oDtGen.Rows[0]["GENEALOGY_COMBINATION"].ToString();
                       oDrTaskRow["DOC_GENO_KEY"] = iGenokey;
                   }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            finally
            {
            }
            return iRetVal;

        }
        
        /// <summary>
        /// Builds into sSql a batch that deletes the task's rows in WBS_TASK_RESOURCE_DUR and then
        /// writes the statements that SqlTools.MakeSql generates from oDsResGrpDetails. With no
        /// resource rows, the batch holds only the delete. It returns 1, or -1 with sErr set.
        /// </summary>
        private int GenerateResouceQuery(int irTaskId, int irTaskRev, int iIsAdd, ref string[] sSql, ref string sErr)
        {
            int iRetVal = 1;

            int iRow = 0;
            int iCnt = 0;
            try
            {
                if (oDsResGrpDetails != null && oDsResGrpDetails.Tables.Count > 0 && oDsResGrpDetails.Tables[0].Rows.Count > 0)
                {

                    // The array is sized to rows + 2: one slot for the delete plus one per row,
                    // with one spare. For example, 3 resource rows give 5 slots, with the delete
                    // at index 0.
                    iRow = iRow + oDsResGrpDetails.Tables[0].Rows.Count+2;
                    // Rows whose TASK_ID differs from the form's iTask_ID are given irTaskId; rows
                    // already equal to iTask_ID keep it.
                    DataRow[] dr = oDsResGrpDetails.Tables[0].Select("TASK_ID<>" + iTask_ID );
                    foreach (DataRow oDr in dr)
                    {
                        oDr["TASK_ID"] = irTaskId;
                    }
                    foreach (DataRow oDr in oDsResGrpDetails.Tables[0].Rows)
                    {
                        // Every row gets ROW_STATUS "A" and TASK_REVNO irTaskRev. AcceptChanges
                        // then marks these edits as the rows' current unchanged state.
                        oDr["ROW_STATUS"] = "A";
                        oDr["TASK_REVNO"] = irTaskRev;
                    }
                    oDsResGrpDetails.AcceptChanges();

                    // Key names, prefixes and data types line up by position: TASK_ID is Int32,
                    // LOGIN_NAME is String and GROUP_CODE is Int32.
                    string[] sKeyFields = new string[] { "TASK_ID", "LOGIN_NAME", "GROUP_CODE" };
                    string[] sPrefixValues = new string[] { "", "", "" };
                    string[] sDataTypes = new string[] { "System.Int32", "System.String", "System.Int32" };
                    string[] sAuditFields = new string[] { "USER_NAME", "POSITION_CODE", "POSITION_NAME", "HAS_LINKED_TASK", "A_DURATION", "ACTUAL_DURATION", "GROUP_DESC" };
                    sSql = new string[iRow];
                    sSql[iCnt] = "delete from WBS_TASK_RESOURCE_DUR where  TASK_ID=" + iTask_ID ;
                    ++iCnt;
                    // iCnt is 1 when passed by ref, so MakeSql writes after the delete statement
                    // and does not overwrite it. A result of -1 is thrown with sErr.
                    iRetVal = SqlTools.MakeSql(oDsResGrpDetails.Tables[0], "WBS_TASK_RESOURCE_DUR", ref sSql, ref iCnt, sKeyFields, sDataTypes, sPrefixValues, sAuditFields, ref sErr);
                    if (iRetVal == -1)
                        throw (new Exception(sErr));
                }
                else
                {
                    // Without resource rows, sSql is replaced by a one-element array holding only
                    // the delete for iTask_ID.
                    sSql = new string[1];
                    sSql[0] = "delete from WBS_TASK_RESOURCE_DUR where  TASK_ID=" + iTask_ID ;
                }


            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }
    }
}
