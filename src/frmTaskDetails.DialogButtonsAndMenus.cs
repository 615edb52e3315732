using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Shared;

namespace WorkBreakdown
{
    /// <summary>
    /// Task details: the dialog buttons, the document, correspondence, old revision and action
    /// item menus, and task completion.
    /// </summary>
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region Dialog buttons

        /// <summary>Saves the task and closes the window when the save succeeded.</summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            ProcessOkApply(OperationRequested.Ok);
        }

        /// <summary>Saves the task and keeps the window open.</summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                btnApply.Enabled = false;
                ProcessOkApply(OperationRequested.Apply);
            }
            finally
            {
                btnApply.Enabled = true;
            }
        }

        /// <summary>Closes the window without saving.</summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Completes the task (or the tasks of a multiple update) after its relationships allow
        /// it and the user confirms; the window then closes.
        /// </summary>
        private void nbiComplete_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sErrMsg = string.Empty;
            try
            {
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (!bMultiple_Update && (iTask_ID <= 0 || ValidateCompleteTask() != 1))
                    return;
                if (MessageBox.Show(oTools.GetMessage("Are you sure to complete the selected task?", 2100327, false), oTools.ApplicationName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                int iRetVal = CompleteTask(0, ref sErrMsg);
                if (iRetVal == -1)
                    throw new Exception(sErrMsg);
                if (iRetVal == 1)
                {
                    iRefreshWSAftRoute = 1;
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Documents and correspondence

        /// <summary>True when the correspondence tab is the one the document menu works on.</summary>
        private bool IsCorrespondenceTab
        {
            get { return xtcTaskProperties.SelectedTabPage == xtpCorrespondence; }
        }

        /// <summary>Opens the selected document, or the selected correspondence on that tab.</summary>
        private void cmnuView_Click(object sender, EventArgs e)
        {
            DocumentView(IsCorrespondenceTab ? Enumerators.WorkBreakdown.ObjectType.Correspondence : Enumerators.WorkBreakdown.ObjectType.Document);
        }

        /// <summary>A double click on a document row opens the document.</summary>
        private void gvMainDoc_DoubleClick(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo oHit = gvMainDoc.CalcHitInfo(gdcDoc.PointToClient(Control.MousePosition));
            if (oHit.InDataRow)
                DocumentView(Enumerators.WorkBreakdown.ObjectType.Document);
        }

        /// <summary>
        /// A changed weightage of a related item marks its row as updated ('U'), so the next save
        /// sends it (INPUT_TASK_RELATED_ITEMS_UPDATE).
        /// </summary>
        private void gvMainDoc_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            DataRow oRow = gvMainDoc.GetDataRow(e.RowHandle);
            if (oRow == null || e.Column == null || e.Column.FieldName != "WEIGHTAGE") return;
            if (!oRow.Table.Columns.Contains("ROW_STATUS"))
                oRow.Table.Columns.Add("ROW_STATUS", typeof(string)).DefaultValue = "O";
            if (oRow["ROW_STATUS"].ToString() != "A")
                oRow["ROW_STATUS"] = "U";
        }

        /// <summary>A double click on a correspondence row opens it.</summary>
        private void gdcCorrespondence_DoubleClick(object sender, EventArgs e)
        {
            DocumentView(Enumerators.WorkBreakdown.ObjectType.Correspondence);
        }

        /// <summary>The hand cursor marks the correspondence rows that open on a double click.</summary>
        private void gdcCorrespondence_MouseMove(object sender, MouseEventArgs e)
        {
            GridView oView = gdcCorrespondence.FocusedView as GridView;
            if (oView != null)
                gdcCorrespondence.Cursor = oView.CalcHitInfo(e.Location).InDataRow ? Cursors.Hand : Cursors.Default;
        }

        /// <summary>
        /// The items that work on a selection are enabled only while a row of the grid the menu
        /// belongs to is selected; adding stays possible always.
        /// </summary>
        private void cmnuDocs_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridView oView = (IsCorrespondenceTab ? gdcCorrespondence.FocusedView : gdcDoc.FocusedView) as GridView;
            bool bSelected = (oView != null && oView.SelectedRowsCount > 0 && oView.FocusedRowHandle >= 0)
                || (IsCorrespondenceTab && xtlCorrespondance.Selection.Count > 0);
            foreach (ToolStripItem oItem in cmnuDocs.Items)
                oItem.Enabled = bSelected || oItem == cmnuAdd;
        }

        /// <summary>Opens the comments of the selected document (of several, in the bulk window).</summary>
        private void cmnuComments_Click(object sender, EventArgs e)
        {
            DocumentDetailsComments(Shared.Enumerators.WorkBreakdown.ObjectType.Task);
        }

        /// <summary>Opens the markups of the selected document.</summary>
        private void cmnuMarkups_Click(object sender, EventArgs e)
        {
            if (IsAttachementValid(WSecurity.CSecurity.SecurityAccess.View, OperationMode.View))
                DocumentDetailsMarkups(Shared.Enumerators.WorkBreakdown.ObjectType.Task);
        }

        /// <summary>Opens the change notice of the selected document.</summary>
        private void cmnuRevise_Click(object sender, EventArgs e)
        {
            DocumentRevise(Enumerators.WorkBreakdown.ObjectType.DOCUMENT);
        }

        /// <summary>Assigns a workflow to the selected document and shows the documents again.</summary>
        private void cmnuAssignWorkflow_Click(object sender, EventArgs e)
        {
            AssignDocWorkflow();
            Display_Documents();
        }

        /// <summary>
        /// Puts a link to each selected document (number, revision, description and file) on the
        /// clipboard, to be pasted into mails or notes.
        /// </summary>
        private void tsmCreateDocumentLink_Click(object sender, EventArgs e)
        {
            GridView oView = gdcDoc.FocusedView as GridView;
            if (oView == null || oView.SelectedRowsCount == 0)
            {
                MessageBox.Show("Please select at least one document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            StringBuilder oSbLinks = new StringBuilder();
            foreach (int iHandle in oView.GetSelectedRows())
            {
                DataRow oRow = oView.GetDataRow(iHandle);
                if (oRow == null) continue;
                oSbLinks.AppendLine(string.Format("{0} Rev {1} - {2} ({3})", ValueOf(oRow, "OBJ_NO"), ValueOf(oRow, "REV_NO_VALUE"),
                    ValueOf(oRow, "ITEM_DESCRIPTION"), ValueOf(oRow, "ORIGINAL_F_NAME")));
            }
            if (oSbLinks.Length > 0)
                Clipboard.SetText(oSbLinks.ToString());
        }

        /// <summary>Text of a column of a row, empty when the row has no such column.</summary>
        private static string ValueOf(DataRow oRow, string sColumn)
        {
            return oRow.Table.Columns.Contains(sColumn) ? oRow[sColumn].ToString() : string.Empty;
        }

        #endregion

        #region Old revisions

        /// <summary>The documents of the old revision focused in the tree are shown.</summary>
        private void xtlOldTasks_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            Display_OldRevisionsObjects();
        }

        /// <summary>The old revision menu works only on a selected document.</summary>
        private void cmnuOldDocs_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = gvOldView.RowCount == 0 || gvOldView.SelectedRowsCount == 0;
        }

        /// <summary>Opens the selected document of the old revision.</summary>
        private void cmnuOldView_Click(object sender, EventArgs e)
        {
            DocumentView(Enumerators.WorkBreakdown.ObjectType.Document_Old);
        }

        /// <summary>Copies out the selected document of the old revision.</summary>
        private void cmnuOldCopy_Click(object sender, EventArgs e)
        {
            DocumentCopy(Enumerators.WorkBreakdown.ObjectType.Document_Old);
        }

        /// <summary>A double click on a document of the old revision opens it.</summary>
        private void gvOldView_DoubleClick(object sender, EventArgs e)
        {
            if (gvOldView.CalcHitInfo(grdOldDocs.PointToClient(Control.MousePosition)).InDataRow)
                DocumentView(Enumerators.WorkBreakdown.ObjectType.Document_Old);
        }

        #endregion

        #region Action items

        /// <summary>Opens the minutes of meeting of the selected action item.</summary>
        private void cmnuViewAI_Click(object sender, EventArgs e)
        {
            DataRow oRow = gvActionItem.GetDataRow(gvActionItem.FocusedRowHandle);
            if (oRow == null)
            {
                MessageBox.Show("Please select an item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ShowMOM(oTools.ConvertToInt(oRow["ITEM_ID"].ToString()));
        }

        /// <summary>Relates a new or existing action item to the task and lists the items again.</summary>
        private void cmnAttachAI_Click(object sender, EventArgs e)
        {
            using (frmRelateActionItem oFrm = new frmRelateActionItem(ref oTools, iTask_ID, iTaskRevNo))
            {
                oFrm.ShowDialog(this);
            }
            GetActionDetails();
        }

        /// <summary>Removes the selected action items from the task.</summary>
        private void cmnDetachAI_Click(object sender, EventArgs e)
        {
            DetachOrDeleteActinItem(Shared.Enumerators.MOM.ActonItemOperation.Remove_From_Task);
        }

        /// <summary>Deletes the selected action items.</summary>
        private void cmnDeleteAI_Click(object sender, EventArgs e)
        {
            DetachOrDeleteActinItem(Shared.Enumerators.MOM.ActonItemOperation.AI_Delete);
        }

        #endregion
    }
}
