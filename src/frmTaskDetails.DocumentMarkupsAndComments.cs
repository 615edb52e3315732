/*
 * Handlers on the task details form that open the markups, comments, client comments, squad check
 * comments, referenced document or attachments linked to the document row selected in the focused
 * view of gdcDoc. Most follow one path: show a wait message and cursor, read IDOC_ID from the
 * first selected row, ask DocumentTools for the latest file linked under an association code, then
 * look in table 1 of oDsObjects for association rows. A single matching row goes to
 * ViewAssociatedDocument; otherwise the user may be offered the previous version before
 * DocumentTools.Show opens it. The comments, squad check and referenced handlers send a multi-row
 * selection to frmBulkAttachSpector instead. Errors end in a warning box, and the finally blocks
 * always restore the status text and cursor.
 */
#region Using Directives
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Designer;
using DevExpress.XtraCharts.Wizard;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Shared;
using WMsg;
using Document;
using WPF;

using EPCDatabase = Shared.EPCDatabase;
#endregion

namespace WorkBreakdown
{
	public partial class frmTaskDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// Opens the markups of the selected document, using association code 0 both for the file
		/// lookup and for the filter on oDsObjects.
		/// </summary>
		private void DocumentDetailsMarkups(Shared.Enumerators.WorkBreakdown.ObjectType eDocumentsType)
		{
			int i = -1; int iObjectId = 0; string sError = "";
			DataRow drObject = null;
			// -1 is the sentinel tested after GetLatestRevisionOfLinkedObject; if the call leaves
			// it at -1, no markup file exists and the method stops with an information box.
			int iFileId = -1;

			try
			{
				// The status message set here and the wait cursor are both undone in the finally
				// block, so every early return below also restores them.
				this.oTools.Msg(WMsg.MsgManager.GetMessage("M_9094"));
				Cursor.Current = Cursors.WaitCursor;
				object objSelected = this.gdcDoc.FocusedView;
				GridView oGridViewViewParent = objSelected as GridView;
				// drObject is assigned only in this branch; for any other object type it stays
				// null when IDOC_ID is read below.
				if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.Task)
				{
					// Returning inside the try still runs the finally block, so an empty grid or
					// empty selection exits quietly.
					if (oGridViewViewParent.RowCount == 0 || oGridViewViewParent.SelectedRowsCount == 0)
						return;
					else
					{
						// Only the first selected row handle is used; any further selected rows
						// are ignored by this handler.
						drObject = oGridViewViewParent.GetDataRow(oGridViewViewParent.GetSelectedRows()[0]);
						// The value is converted through its string form, so a non-numeric
						// OBJECT_TYPE throws FormatException, which the catch below shows as a
						// warning.
						if (Convert.ToInt32(drObject["OBJECT_TYPE"].ToString()) == 1)
							return;// no exception as command is disabled for tasks
					}
				}
				iObjectId = Convert.ToInt32(drObject["IDOC_ID"].ToString());
				// An IDOC_ID of 0 is treated as "no document" and ends the method without a
				// message.
				if (iObjectId==0)
					return;
				Document.DocumentTools oDocLinkedObjectTools = new DocumentTools(ref oTools);
				// The return code in i is not tested; only whether iFileId was filled decides what
				// happens next, and i is overwritten by the Show call.
				i = oDocLinkedObjectTools.GetLatestRevisionOfLinkedObject(ref iFileId, 0, iObjectId, ref sError);
				if (iFileId == -1)
				{
					MessageBox.Show("There are no Markups attached to this document.", this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
                // Table 1 of oDsObjects holds the association rows; the guard needs at least two
                // tables and a non-empty table 1, otherwise the user is asked about the previous
                // version.
                if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables[1].Rows.Count > 0)
                {
                    // For example, with iObjectId 512 the filter reads " LINK_OBJECT_ID = 512 AND
                    // ASSOCIATION_TYPE = 0".
                    DataRow[] drs = oDsObjects.Tables[1].Select(" LINK_OBJECT_ID = " + iObjectId + " AND  ASSOCIATION_TYPE = " + 0);
                    // Exactly one match opens that associated document and ends here; no match
                    // asks the user; more than one match skips both and falls through to Show.
                    if (drs != null && drs.Length == 1)
                    {
                        int iDocIdAsso = -1;
                        // If DOC_ID_ASSO is empty or not an integer, TryParse sets iDocIdAsso to
                        // 0, not -1, and that 0 is passed on.
                        int.TryParse(drs[0]["DOC_ID_ASSO"].ToString(), out iDocIdAsso);
                        this.ViewAssociatedDocument(iObjectId, iDocIdAsso, 0);
                        return;
                    }
                    else if (drs == null || drs.Length == 0)
                    {
                        // Only a Yes answer continues to Show; No or closing the box returns.
                        DialogResult diaRes = MessageBox.Show("The current version of the document does not appear to have any markups. Do you want to view the previous version?\u00A0", this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (diaRes != DialogResult.Yes)
                            return;
                    }
                }
                else
                {
                    DialogResult diaRes = MessageBox.Show("The current version of the document does not appear to have any markups. Do you want to view the previous version?\u00A0", this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (diaRes != DialogResult.Yes)
                        return;
                }

                // Opens the markups view for the document, passing the workflow data set and the
                // file id found above.
                i = oDocLinkedObjectTools.Show(iObjectId, (int)Shared.Enumerators.WorkBreakdown.DocumentsAdvanceDetailsType.Markups, this.oDsWorkflow, iFileId, ref sError);
				// A non-success code is turned into an exception so that the catch block shows
				// sError to the user.
				if (i != (int)EPCDatabase.DBReturnValues.Success)
					throw new Exception(sError);
			}
			catch (Exception oEx)
			{
                // Every failure in the try block, including null rows and conversion errors, ends
                // here as a warning box rather than escaping the handler.
                MessageBox.Show(oEx.Message, this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// Calling Msg with no argument clears the status text set at the start.
				this.oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the comments of the selected document, or, when more than one grid row is
		/// selected, hands all of them to frmBulkAttachSpector in comments mode; association code 1
		/// is used for the single-document path.
		/// </summary>
		private void DocumentDetailsComments(Shared.Enumerators.WorkBreakdown.ObjectType eDocumentsType)
		{
			int i = -1; int iObjectId = 0; string sError = "";
			DataRow drObject = null;
			// This array is replaced by GetSelectedRows before it is read, so its size of 100 has
			// no effect on the result.
			int[] iaGridRowHan = new int[100];
			DataTable dtDoc = null;
			int iFileId = -1;
			// The selected handles are captured before the try block and are used as the source
			// rows for the bulk table.
			int[] iRowColumn = ((gdcDoc.FocusedView) as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();

			try
			{
				this.oTools.Msg(WMsg.MsgManager.GetMessage("M_9094"));
				Cursor.Current = Cursors.WaitCursor;
				object objSelected = this.gdcDoc.FocusedView;
				GridView oGridViewViewParent = objSelected as GridView;
				if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.Task)
				{
					if (oGridViewViewParent.RowCount == 0 || oGridViewViewParent.SelectedRowsCount == 0)
						return;
					else
					{
						drObject = oGridViewViewParent.GetDataRow(oGridViewViewParent.GetSelectedRows()[0]);
						if (Convert.ToInt32(drObject["OBJECT_TYPE"].ToString()) == 1)
							return;
					}
				}
				// More than one selected handle switches to the bulk path; a single selection
				// continues with the per-document lookup.
				iaGridRowHan = (gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
				if (iaGridRowHan.Length > 1)
				{
					// ToTable copies the view's columns and rows, and clearing the rows keeps only
					// the schema so the table can be refilled with just the selected rows.
					dtDoc = ((System.Data.DataView)this.gdcDoc.FocusedView.DataSource).ToTable();
					dtDoc.Rows.Clear();
					for (int iCount = 0; iCount < iRowColumn.Length; iCount++)
					{
						try
						{
							// Negative handles in a DevExpress grid belong to group rows, which
							// have no data row, so they are skipped.
							if (iRowColumn[iCount] < 0)
								continue;
							else
							{
								// ImportRow copies the row's values into dtDoc; any exception from
								// one row is swallowed by the empty catch, so that row is silently
								// left out.
								dtDoc.ImportRow(((this.gdcDoc.FocusedView as GridView) as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(iRowColumn[iCount]));
							}

						}
						catch { }
					}
					// The two columns are renamed so the table passed to frmBulkAttachSpector
					// carries DOC_NO and DOC_DESC.
					dtDoc.Columns["OBJ_NO"].ColumnName = "DOC_NO";
					dtDoc.Columns["ITEM_DESCRIPTION"].ColumnName = "DOC_DESC";
					// AcceptChanges marks the imported rows as unchanged before the table is
					// handed over.
					dtDoc.AcceptChanges();

					// The form is shown modally, so this handler returns only after the bulk
					// dialog is closed.
					frmBulkAttachSpector objfrmBulkAttachSpector = new frmBulkAttachSpector(false, ref oTools, 1, (int)Shared.Enumerators.WorkBreakdown.DocumentsAdvanceDetailsType.Comments, dtDoc);
					objfrmBulkAttachSpector.ShowDialog();
				}
				else
				{
					// This path reads drObject directly, so it relies on the Task branch above
					// having filled it.
					iObjectId = Convert.ToInt32(drObject["IDOC_ID"].ToString());
					if (iObjectId == 0)
						return;
					Document.DocumentTools oDocLinkedObjectTools = new DocumentTools(ref oTools);
					// Association code 1 is the same value used in the filter below and in the
					// ViewAssociatedDocument call.
					i = oDocLinkedObjectTools.GetLatestRevisionOfLinkedObject(ref iFileId, 1, iObjectId, ref sError);
					if (iFileId == -1)
					{
						MessageBox.Show("\u00A0There are no comments attached to this document.", this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}

                    // Same three-way decision as for markups: one association row opens it
                    // directly, none asks about the previous version, several fall through to
                    // Show.
                    if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables[1].Rows.Count > 0)
                    {
                        DataRow[] drs = oDsObjects.Tables[1].Select(" LINK_OBJECT_ID = " + iObjectId + " AND  ASSOCIATION_TYPE = " + 1);
                        if (drs != null && drs.Length == 1)
                        {
                            int iDocIdAsso = -1;
                            int.TryParse(drs[0]["DOC_ID_ASSO"].ToString(), out iDocIdAsso);
                            this.ViewAssociatedDocument(iObjectId, iDocIdAsso, 1);
                            return;
                        }
                        else if (drs == null || drs.Length == 0)
                        {
                            DialogResult diaRes = MessageBox.Show("\u00A0The current version of the document does not appear to have any comments. Do you want to view the previous version?\u00A0", this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (diaRes != DialogResult.Yes)
                                return;
                        }
                    }
                    else
                    {
                        DialogResult diaRes = MessageBox.Show("\u00A0The current version of the document does not appear to have any comments. Do you want to view the previous version?\u00A0", this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (diaRes != DialogResult.Yes)
                            return;
                    }

                    // Opens the comments view for the single document with the file id returned by
                    // the lookup.
                    i = oDocLinkedObjectTools.Show(iObjectId, (int)Shared.Enumerators.WorkBreakdown.DocumentsAdvanceDetailsType.Comments, this.oDsWorkflow, iFileId, ref sError);
					if (i != (int)EPCDatabase.DBReturnValues.Success)
						throw new Exception(sError);
				}
			}
			catch (Exception oEx)
			{
                MessageBox.Show(oEx.Message, this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				this.oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the client comments of the selected document, using association code 11 for the
		/// lookup, the filter and ViewAssociatedDocument.
		/// </summary>
		private void DocumentDetailsClientComments(Shared.Enumerators.WorkBreakdown.ObjectType eDocumentsType)
		{
			int i = -1; int iObjectId = 0; string sError = "";
			DataRow drObject = null;
			int iFileId = -1;

			try
			{
				this.oTools.Msg(WMsg.MsgManager.GetMessage("M_9094"));
				Cursor.Current = Cursors.WaitCursor;
				object objSelected = this.gdcDoc.FocusedView;
				GridView oGridViewViewParent = objSelected as GridView;
				if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.Task)
				{
					if (oGridViewViewParent.RowCount == 0 || oGridViewViewParent.SelectedRowsCount == 0)
						return;
					else
					{
						drObject = oGridViewViewParent.GetDataRow(oGridViewViewParent.GetSelectedRows()[0]);
						if (Convert.ToInt32(drObject["OBJECT_TYPE"].ToString()) == 1)
							return;// no exception as command is disabled for tasks
					}
				}
				// When drObject was not set, because the object type is not Task, the first
				// selected row of the focused view is read instead, so this handler also works for
				// other object types.
				iObjectId = Convert.ToInt32((drObject ?? oGridViewViewParent.GetDataRow(oGridViewViewParent.GetSelectedRows()[0]))["IDOC_ID"].ToString());
				if (iObjectId == 0)
					return;
				Document.DocumentTools oDocLinkedObjectTools = new DocumentTools(ref oTools);
				// Code 11 here must match the ASSOCIATION_TYPE filter and the
				// ViewAssociatedDocument call below for the single-row path to find the same link.
				i = oDocLinkedObjectTools.GetLatestRevisionOfLinkedObject(ref iFileId, 11, iObjectId, ref sError);
				if (iFileId == -1)
				{
					MessageBox.Show("There are no client comments attached to this document.", this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

                // As in the other handlers, only a single association row bypasses the question;
                // several matching rows go straight to Show.
                if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables[1].Rows.Count > 0)
                {
                    DataRow[] drs = oDsObjects.Tables[1].Select(" LINK_OBJECT_ID = " + iObjectId + " AND  ASSOCIATION_TYPE = " + 11);
                    if (drs != null && drs.Length == 1)
                    {
                        int iDocIdAsso = -1;
                        int.TryParse(drs[0]["DOC_ID_ASSO"].ToString(), out iDocIdAsso);
                        this.ViewAssociatedDocument(iObjectId, iDocIdAsso, 11);
                        return;
                    }
                    else if (drs == null || drs.Length == 0)
                    {
                        DialogResult diaRes = MessageBox.Show("\u00A0The current revision of the document does not appear to have any client comments. Do you want to view the previous revision?", this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (diaRes != DialogResult.Yes)
                            return;
                    }
                }
                else
                {
                    DialogResult diaRes = MessageBox.Show("\u00A0The current revision of the document does not appear to have any client comments. Do you want to view the previous revision?", this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (diaRes != DialogResult.Yes)
                        return;
                }

                // The details type is passed to Show as the literal 6 rather than an enum member,
                // and a failing return code is thrown below.
                i = oDocLinkedObjectTools.Show(iObjectId, 6, this.oDsWorkflow, iFileId, ref sError);
				if (i != (int)EPCDatabase.DBReturnValues.Success)
					throw new Exception(sError);
			}
			catch (Exception oEx)
			{
                MessageBox.Show(oEx.Message, this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				this.oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens squad check comments for one document with association code 10, or sends a
		/// multi-row selection to frmBulkAttachSpector in squad check mode.
		/// </summary>
		private void DocumentDetailsSquadCheckComments(Shared.Enumerators.WorkBreakdown.ObjectType eDocumentsType)
		{
			int i = -1; int iObjectId = 0; string sError = "";
			DataRow drObject = null;
			DataTable dtDoc = null;
			int iFileId = -1;
			// Unlike the comments handler, the handle array captured here alone decides between
			// the bulk and single-document paths.
			int[] iRowColumn = ((gdcDoc.FocusedView) as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
			try
			{
				this.oTools.Msg(WMsg.MsgManager.GetMessage("M_9094"));
				Cursor.Current = Cursors.WaitCursor;
				object objSelected = this.gdcDoc.FocusedView;
				GridView oGridViewViewParent = objSelected as GridView;
				if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.Task)
				{
					if (oGridViewViewParent.RowCount == 0 || oGridViewViewParent.SelectedRowsCount == 0)
						return;
					else
					{
						drObject = oGridViewViewParent.GetDataRow(oGridViewViewParent.GetSelectedRows()[0]);
						if (Convert.ToInt32(drObject["OBJECT_TYPE"].ToString()) == 1)
							return;// no exception as command is disabled for tasks
					}
				}

				// With two or more selected handles the bulk dialog is used, even if some of those
				// handles are group rows that get skipped below.
				if (iRowColumn.Length > 1)
				{
					dtDoc = ((System.Data.DataView)this.gdcDoc.FocusedView.DataSource).ToTable();
					dtDoc.Rows.Clear();
					for (int iCount = 0; iCount < iRowColumn.Length; iCount++)
					{
						try
						{
							// Group-row handles are negative and carry no data row, so they are
							// left out of the bulk table.
							if (iRowColumn[iCount] < 0)
								continue;
							else
							{
								dtDoc.ImportRow(((this.gdcDoc.FocusedView as GridView) as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(iRowColumn[iCount]));
							}

						}
						catch { }
					}
					// The renamed columns give the bulk form DOC_NO and DOC_DESC; the original
					// grid column names are not kept in dtDoc.
					dtDoc.Columns["OBJ_NO"].ColumnName = "DOC_NO";
					dtDoc.Columns["ITEM_DESCRIPTION"].ColumnName = "DOC_DESC";
					dtDoc.AcceptChanges();

					frmBulkAttachSpector objfrmBulkAttachSpector = new frmBulkAttachSpector(false, ref oTools, 1, (int)Shared.Enumerators.WorkBreakdown.DocumentsAdvanceDetailsType.SquadCheckComments, dtDoc);
					objfrmBulkAttachSpector.ShowDialog();
				}
				else
				{
					// Falls back to the first selected row when drObject was not filled by the
					// Task branch.
					iObjectId = Convert.ToInt32((drObject ?? oGridViewViewParent.GetDataRow(oGridViewViewParent.GetSelectedRows()[0]))["IDOC_ID"].ToString());
					if (iObjectId == 0)
						return;
					Document.DocumentTools oDocLinkedObjectTools = new DocumentTools(ref oTools);
					// Association code 10 is shared with the filter and the ViewAssociatedDocument
					// call below.
					i = oDocLinkedObjectTools.GetLatestRevisionOfLinkedObject(ref iFileId, 10, iObjectId, ref sError);
					if (iFileId == -1)
					{
						MessageBox.Show("\u00A0There are no squad check comments attached to this document.", this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}

                    if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables[1].Rows.Count > 0)
                    {
                        // For example, iObjectId 77 gives " LINK_OBJECT_ID = 77 AND
                        // ASSOCIATION_TYPE = 10".
                        DataRow[] drs = oDsObjects.Tables[1].Select(" LINK_OBJECT_ID = " + iObjectId + " AND  ASSOCIATION_TYPE = " + 10);
                        if (drs != null && drs.Length == 1)
                        {
                            int iDocIdAsso = -1;
                            int.TryParse(drs[0]["DOC_ID_ASSO"].ToString(), out iDocIdAsso);
                            this.ViewAssociatedDocument(iObjectId, iDocIdAsso, 10);
                            return;
                        }
                        else if (drs == null || drs.Length == 0)
                        {
                            DialogResult diaRes = MessageBox.Show("\u00A0The current version of the document does not appear to have any squad check comments. Do you want to view the previous version?", this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (diaRes != DialogResult.Yes)
                                return;
                        }
                    }
                    else
                    {
                        DialogResult diaRes = MessageBox.Show("\u00A0The current version of the document does not appear to have any squad check comments. Do you want to view the previous version?", this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (diaRes != DialogResult.Yes)
                            return;
                    }

                    // Reached when the user agrees to see the previous version or when more than
                    // one association row matched.
                    i = oDocLinkedObjectTools.Show(iObjectId, (int)Shared.Enumerators.WorkBreakdown.DocumentsAdvanceDetailsType.SquadCheckComments, this.oDsWorkflow, iFileId, ref sError);
					if (i != (int)EPCDatabase.DBReturnValues.Success)
						throw new Exception(sError);
                }
			}
			catch (Exception oEx)
			{
                MessageBox.Show(oEx.Message, this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				this.oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the document referenced by the selected document, choosing between the referenced
		/// revision or version and the latest file, based on the CONFIG_DOC setting
		/// SHOW_REF_DOC_LATEST_VER; a multi-row selection goes to frmBulkAttachSpector.
		/// </summary>
		private void DocumentDetailsReferencedDocument(Shared.Enumerators.WorkBreakdown.ObjectType eDocumentsType)
		{
			int i = -1; int iObjectId = 0; string sError = "";
			DataRow drObject = null;
			DataTable dtDoc = null;
			// No linked-file lookup runs in this handler, so iFileId is still -1 if the Show call
			// at the end is reached.
			int iFileId = -1;
			int[] iRowColumn = ((gdcDoc.FocusedView) as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
			try
			{
				this.oTools.Msg(WMsg.MsgManager.GetMessage("M_9094"));
				Cursor.Current = Cursors.WaitCursor;
				object objSelected = this.gdcDoc.FocusedView;
				GridView oGridViewViewParent = objSelected as GridView;
				if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.Task)
				{
					if (oGridViewViewParent.RowCount == 0 || oGridViewViewParent.SelectedRowsCount == 0)
						return;
					else
					{
						drObject = oGridViewViewParent.GetDataRow(oGridViewViewParent.GetSelectedRows()[0]);
						if (Convert.ToInt32(drObject["OBJECT_TYPE"].ToString()) == 1)
							return;// no exception as command is disabled for tasks
					}
				}
				// Multi-selection builds the same schema-copy table as the other bulk handlers and
				// passes it to frmBulkAttachSpector.
				if (iRowColumn.Length > 1)
				{
					dtDoc = ((System.Data.DataView)this.gdcDoc.FocusedView.DataSource).ToTable();
					dtDoc.Rows.Clear();
					for (int iCount = 0; iCount < iRowColumn.Length; iCount++)
					{
						try
						{
							if (iRowColumn[iCount] < 0)
								continue;
							else
							{
								dtDoc.ImportRow(((this.gdcDoc.FocusedView as GridView) as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(iRowColumn[iCount]));
							}

						}
						catch { }
					}
					dtDoc.Columns["OBJ_NO"].ColumnName = "DOC_NO";
					dtDoc.Columns["ITEM_DESCRIPTION"].ColumnName = "DOC_DESC";
					dtDoc.AcceptChanges();

					// The bulk form is opened with the squad check comments type in this handler
					// as well.
					frmBulkAttachSpector objfrmBulkAttachSpector = new frmBulkAttachSpector(false, ref oTools, 1, (int)Shared.Enumerators.WorkBreakdown.DocumentsAdvanceDetailsType.SquadCheckComments, dtDoc);
					objfrmBulkAttachSpector.ShowDialog();
				}
				else
				{
					// Uses drObject when the Task branch set it, otherwise the first selected row
					// of the focused view.
					iObjectId = Convert.ToInt32((drObject ?? oGridViewViewParent.GetDataRow(oGridViewViewParent.GetSelectedRows()[0]))["IDOC_ID"].ToString());
					if (iObjectId == 0)
						return;
					Document.DocumentTools oDocLinkedObjectTools = new DocumentTools(ref oTools);
					// Without association rows in table 1 of oDsObjects, message M_17486 is shown
					// and nothing is opened.
					if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables[1].Rows.Count > 0)
					{
						DataRow[] drs = oDsObjects.Tables[1].Select(" LINK_OBJECT_ID = " + iObjectId + " AND  ASSOCIATION_TYPE = " + Convert.ToInt32(-1));//-1 is for reffer document
						// Exactly one referenced-document row leads into the version logic below,
						// which always ends with the return after it.
						if (drs != null && drs.Length == 1)
						{
							string[] saSetting = new string[1];
							DataSet dsData = new DataSet();
							int iShowRefDocLatestVer = 0;
							// isnull turns a missing setting into 0, and if no row comes back
							// iShowRefDocLatestVer keeps its initial 0, so the version-specific
							// path is the default.
							saSetting[0] = "*,select isnull(SHOW_REF_DOC_LATEST_VER,0) SHOW_REF_DOC_LATEST_VER from CONFIG_DOC";
							if (oTools.GetData(oTools.Native, saSetting, ref dsData, ref sError) == (int)EPCDatabase.DBReturnValues.Failure)
							{
								throw new System.Exception(sError);
							}
							else if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
							{
								int.TryParse(dsData.Tables[0].Rows[0]["SHOW_REF_DOC_LATEST_VER"].ToString(), out iShowRefDocLatestVer);
							}
							string[] saQuery = new string[1];
							int iDocId = -1;
							int iIntRevNo = -1;
							int iRefVersion = -1;
							StringBuilder sbldr = new StringBuilder();
							DataSet dsDocRefDoc = new DataSet();
							// DOC_ID_ASSO is the referenced document and LINK_OBJECT_INT_REV_NO
							// its internal revision; both feed every query that follows.
							int.TryParse(drs[0]["DOC_ID_ASSO"].ToString(), out iDocId);
							int.TryParse(drs[0]["LINK_OBJECT_INT_REV_NO"].ToString(), out iIntRevNo);
							// Looks up which version of the referenced revision this document
							// points to; if no row matches, iRefVersion stays -1.
							saQuery[0] = string.Format("*,select IDOC_ID,DOC_INT_REV_NO,REF_IDOC_ID,REF_INT_REV_NO,REF_VERSION_NO  from DOC_REF_DOC where ref_idoc_id={0} and ref_int_rev_no={1} and IDOC_ID={2}", iDocId, iIntRevNo, iObjectId);
							if (oTools.GetData(oTools.Native, saQuery, ref dsDocRefDoc, ref sError) == (int)EPCDatabase.DBReturnValues.Failure)
							{
								throw new System.Exception(sError);
							}
							else if (dsDocRefDoc != null && dsDocRefDoc.Tables.Count > 0 && dsDocRefDoc.Tables[0].Rows.Count > 0)
							{
								int.TryParse(dsDocRefDoc.Tables[0].Rows[0]["REF_VERSION_NO"].ToString(), out iRefVersion);
							}
							// With the setting on, the query ignores the version and tags each row
							// with its source table so the first row can be checked for an old
							// revision.
							if (iShowRefDocLatestVer == 1)
							{
								sbldr.Append("*,SELECT FILE_ID LATEST_FILE_ID,VERSION_NO,FILE_ID, 'DOCINFO' TABLENAME FROM DOC_INFO ");
								sbldr.Append("WHERE IDOC_ID=" + iDocId + " AND INT_REV_NO=" + iIntRevNo + " ");
								// The UNION adds rows from DOC_INFO_REV, where LATEST_FILE_ID
								// comes from the current DOC_INFO row of the same document.
								sbldr.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID ,'DOCINFOREV' TABLENAME FROM DOC_INFO_REV DIR ");
								sbldr.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID ");
								sbldr.Append("WHERE DIR.IDOC_ID=" + iDocId + " AND DIR.INT_REV_NO=" + iIntRevNo + " ");
							}
							else
							{
								// With the setting off, rows from DOC_INFO, DOC_INFO_REV and
								// DOC_INFO_VER are filtered to the referenced version, each paired
								// with the current DOC_INFO file id.
								sbldr.Append("*,SELECT FILE_ID LATEST_FILE_ID,VERSION_NO,FILE_ID FROM DOC_INFO ");
								sbldr.Append("WHERE IDOC_ID=" + iDocId + " AND INT_REV_NO=" + iIntRevNo + "  AND VERSION_NO=" + iRefVersion + " ");
								sbldr.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID FROM DOC_INFO_REV DIR ");
								sbldr.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID ");
								sbldr.Append("WHERE DIR.IDOC_ID=" + iDocId + " AND DIR.INT_REV_NO=" + iIntRevNo + " AND  DIR.VERSION_NO=" + iRefVersion + " ");
								sbldr.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIV.VERSION_NO, DIV.FILE_ID FROM DOC_INFO_VER DIV ");
								sbldr.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIV.IDOC_ID ");
								sbldr.Append("WHERE DIV.IDOC_ID=" + iDocId + " AND DIV.INT_REV_NO=" + iIntRevNo + " AND DIV.VERSION_NO=" + iRefVersion + " ");
							}
							saQuery[0] = sbldr.ToString();
							DataSet dsDocFile = new DataSet();
							int iLatestFileId = -1;
							int iCurrFileId = -1;
							DialogResult diaRes = DialogResult.None;
							// A query failure throws; otherwise the branch follows the setting
							// read earlier.
							if (oTools.GetData(oTools.Native, saQuery, ref dsDocFile, ref sError) == (int)EPCDatabase.DBReturnValues.Failure)
							{
								throw new System.Exception(sError);
							}
							else if (iShowRefDocLatestVer == 1)
							{
								// Only the first returned row is examined; a DOCINFOREV tag there
								// means the referenced revision is not the current one, so the
								// user chooses which to open.
								if (dsDocFile != null && dsDocFile.Tables.Count > 0 && dsDocFile.Tables[0].Rows.Count > 0 && dsDocFile.Tables[0].Rows[0]["TABLENAME"].ToString() == "DOCINFOREV")
								{
									diaRes = MessageBox.Show("This is an old document. Do you want to view the latest file?", this.oTools.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
									// No opens the referenced revision, Yes opens the latest file
									// through the -1, -1 overload, and Cancel returns without
									// opening anything.
									if (diaRes == DialogResult.No)
										i = oDocLinkedObjectTools.View(iDocId, iIntRevNo, ref sError);
									else if (diaRes == DialogResult.Yes)
										i = oDocLinkedObjectTools.View(iDocId, ref sError, -1, -1);
									else if (diaRes == DialogResult.Cancel)
										return;
								}
								else if (iShowRefDocLatestVer == 1)
								{
									// The first row came from DOC_INFO, or there were no rows, so
									// the referenced revision is opened without asking.
									i = oDocLinkedObjectTools.View(iDocId, iIntRevNo, ref sError);
								}
							}
							else
							{
								// If the query returned no rows, both file ids stay -1, compare
								// equal, and the latest file is opened.
								if (dsDocFile != null && dsDocFile.Tables.Count > 0 && dsDocFile.Tables[0].Rows.Count > 0)
								{
									int.TryParse(dsDocFile.Tables[0].Rows[0]["LATEST_FILE_ID"].ToString(), out iLatestFileId);
									int.TryParse(dsDocFile.Tables[0].Rows[0]["FILE_ID"].ToString(), out iCurrFileId);
								}
								// For example, a DOC_INFO_REV row with FILE_ID 12 whose current
								// DOC_INFO file is 40 differs, so the user is asked; a DOC_INFO
								// row has both ids equal.
								if (iCurrFileId != iLatestFileId)
								{
									diaRes = MessageBox.Show("This is an old file. Do you want to view the latest file?", this.oTools.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
									// No opens the exact referenced version, Yes the latest file,
									// and Cancel returns.
									if (diaRes == DialogResult.No)
										i = oDocLinkedObjectTools.View(iDocId, iIntRevNo, iRefVersion, ref sError);
									else if (diaRes == DialogResult.Yes)
										i = oDocLinkedObjectTools.View(iDocId, ref sError, -1, -1);
									else if (diaRes == DialogResult.Cancel)
										return;
								}
								else if (iCurrFileId == iLatestFileId)
								{
									i = oDocLinkedObjectTools.View(iDocId, ref sError, -1, -1);
								}
							}
							// Return codes from the View calls in this block are not tested, so
							// failures here never reach the warning box.
							return;
						}
						else if (drs == null || drs.Length == 0)
						{
							// M_17486 is shown when no association row with code -1 exists for
							// this document.
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_17486"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
					}
					else
					{
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_17486"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					// Reached only when more than one referenced-document row matches, since every
					// other branch above returns first.
					i = oDocLinkedObjectTools.Show(iObjectId, 7, this.oDsWorkflow, iFileId, ref sError);
					if (i != (int)EPCDatabase.DBReturnValues.Success)
						throw new Exception(sError);
				}
			}
			catch (Exception oEx)
			{
                MessageBox.Show(oEx.Message, this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				this.oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the related files attached to the selected document, using association code 6 for
		/// the lookup, the filter and ViewAssociatedDocument.
		/// </summary>
		private void DocumentDetailsAttachments(Shared.Enumerators.WorkBreakdown.ObjectType eDocumentsType)
		{
			int i = -1; int iObjectId = 0; string sError = "";
			DataRow drObject = null;
			int iFileId = -1;

			try
			{
				this.oTools.Msg(WMsg.MsgManager.GetMessage("M_9094"));
				Cursor.Current = Cursors.WaitCursor;
				object objSelected = this.gdcDoc.FocusedView;
				GridView oGridViewViewParent = objSelected as GridView;
				if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.Task)
				{
					if (oGridViewViewParent.RowCount == 0 || oGridViewViewParent.SelectedRowsCount == 0)
						return;
					else
					{
						drObject = oGridViewViewParent.GetDataRow(oGridViewViewParent.GetSelectedRows()[0]);
						if (Convert.ToInt32(drObject["OBJECT_TYPE"].ToString()) == 1)
							return;// no exception as command is disabled for tasks
					}
				}
				// Falls back to the first selected row when drObject was not set, so object types
				// other than Task are handled too.
				iObjectId = Convert.ToInt32((drObject ?? oGridViewViewParent.GetDataRow(oGridViewViewParent.GetSelectedRows()[0]))["IDOC_ID"].ToString());
				if (iObjectId == 0)
					return;
				Document.DocumentTools oDocLinkedObjectTools = new DocumentTools(ref oTools);
				// iFileId stays -1 when no file is linked under code 6, which leads to the
				// information box below.
				i = oDocLinkedObjectTools.GetLatestRevisionOfLinkedObject(ref iFileId, 6, iObjectId, ref sError);
				if (iFileId == -1)
				{
					MessageBox.Show("There are no related files attached to this document.", this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

                // One association row opens it directly, none asks whether to view the previous
                // version, and several go straight to Show.
                if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables[1].Rows.Count > 0)
                {
                    DataRow[] drs = oDsObjects.Tables[1].Select(" LINK_OBJECT_ID = " + iObjectId + " AND  ASSOCIATION_TYPE = " + 6);
                    if (drs != null && drs.Length == 1)
                    {
                        int iDocIdAsso = -1;
                        int.TryParse(drs[0]["DOC_ID_ASSO"].ToString(), out iDocIdAsso);
                        this.ViewAssociatedDocument(iObjectId, iDocIdAsso, 6);
                        return;
                    }
                    else if (drs == null || drs.Length == 0)
                    {
                        DialogResult diaRes = MessageBox.Show("The current version of the document does not appear to have any attachments. Do you want to view the previous version?\u00A0", this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (diaRes != DialogResult.Yes)
                            return;
                    }
                }
                else
                {
                    DialogResult diaRes = MessageBox.Show("The current version of the document does not appear to have any attachments. Do you want to view the previous version?\u00A0", this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (diaRes != DialogResult.Yes)
                        return;
                }

                // Opens the attachments view for the document with the file id found by the
                // lookup; a failing return code is rethrown and shown by the catch.
                i = oDocLinkedObjectTools.Show(iObjectId, (int)Shared.Enumerators.WorkBreakdown.DocumentsAdvanceDetailsType.Attachments, this.oDsWorkflow, iFileId, ref sError);
				if (i != (int)EPCDatabase.DBReturnValues.Success)
					throw new Exception(sError);
			}
			catch (Exception oEx)
			{
                MessageBox.Show(oEx.Message, this.oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				this.oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
