/*
 * Provides the task workspace's document and correspondence actions: listing the current user's
 * checked-out documents for one selected task, adding new or existing documents based on the
 * selected tasks' linked documents, starting a transmittal, and creating correspondence. The
 * handlers read the focused task grid's selection first. The correspondence handlers copy
 * ORDER_ID, OBJECT_ID and TASK_REVNO into the form fields iOrder_ID, iTask_ID and iTaskRevNo, and
 * SingleCorrespondance later passes those fields to Add_InWBS, so the fields must be set before it
 * runs. Database reads go through oTools.GetData with a one-element statement array. Failures are
 * either shown to the user, logged through oTools.ErrorLog, or both, and a failing log call is
 * swallowed.
 */
#region Using

using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using Shared;
using Utilities;
using AppLink;
using Document;

#endregion Using

namespace WorkBreakdown
{
	public partial class frmTaskWorkspace : System.Windows.Forms.Form, ITaskworkspace
	{
		#region Private Methods

		/// <summary>
		/// Open checkout documents
		/// </summary>
		private void OpenCheckoutDocuments()
		{
			// iData receives GetData's result code: 1 means success, and any other value makes the
			// method throw with the text GetData put in sReturn.
			int iData = 0;
			int iTask = -1;
			int[] selectedRowHandles = null;
			string sReturn = string.Empty;
			string[] sSql1 = null;
			DataRow[] drs = null;
			DataSet OpenChkDocs = null;
			DataTable dtSortedTable = null;
			GridView gvTasks = null;
			Utilities.DocumentTools oDocTools = null;
			try
			{
				//Finding the Selected Task
				selectedRowHandles = ((ColumnView)(grdTasks.FocusedView)).GetSelectedRows();
				gvTasks = (GridView)(grdTasks.DefaultView);
				// The query below runs only when exactly one row handle is selected, so this array
				// then holds exactly one statement.
				sSql1 = new string[selectedRowHandles.Length];

				// Any selection other than a single row handle, including no selection, ends here
				// with the M_7712 message.
				if (selectedRowHandles.Length == 1)
				{
					DataSet dsTmpWBS = new DataSet();
					oDocTools = new Utilities.DocumentTools(ref oTools);
					// Fills dsTmpWBS with the data rows behind the selection, keyed by OBJECT_ID.
					// An empty result returns without any message.
					oDocTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView, "OBJECT_ID", ref dsTmpWBS, "");
					if (dsTmpWBS == null || dsTmpWBS.Tables.Count == 0 || dsTmpWBS.Tables[0].Rows.Count == 0)
						return;

					// A single selected handle that is a group row expanding to more than one task
					// row is rejected, because the query below takes exactly one TASK_ID.
					if (dsTmpWBS != null && dsTmpWBS.Tables.Count > 0 && dsTmpWBS.Tables[0].Rows.Count > 1 && gvTasks.IsGroupRow(((ColumnView)gvTasks).GetSelectedRows()[0]))
					{
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					// TryParse writes 0 when parsing fails, so the initial -1 never survives an
					// unparsable TASK_ID.
					int.TryParse(dsTmpWBS.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTask);

					// Joins task details, task objects, document info and the file index for
					// OBJECT_TYPE 0 objects of this task. The string has no line break, so
					// everything after the -- is a SQL comment and the COUT_BY condition is not
					// applied by the server; the in-memory Select further down does that
					// filtering.
					sSql1[0] = "*, SELECT OBJECT_ID,D.DOC_NO ,DOC_DESCRIPTION ,FI.COUT_BY, FI.COUT_ON , FI.COUT_MCID, FI.COUT_PATH,WD.TASK_NAME " +
						" FROM WBS_DETAILS WD INNER JOIN  WBS_OBJECTS W ON  WD.TASK_ID= W.TASK_ID  INNER JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID" +
						" INNER JOIN FILE_INDEX FI  ON FI.FILE_ID = D.FILE_ID  " +
						" LEFT JOIN GENEALOGY GL ON GL.GENO_KEY = D.GENO_KEY " +
						" WHERE W.TASK_ID =" + iTask + " AND OBJECT_TYPE = 0  --AND " +
						" FI.COUT_BY = N'" + oTools.CompileSQL(oTools.LoginName) + "'";
					// A non-1 result is thrown and then only logged by the catch below, so the
					// user sees no message in that case.
					iData = oTools.GetData(oTools.Native, sSql1, ref OpenChkDocs, ref sReturn);
					if (iData != 1)
						throw new Exception(sReturn);
					if (OpenChkDocs != null && OpenChkDocs.Tables.Count > 0 && OpenChkDocs.Tables[0].Rows.Count > 0)
					{
						// Keeps only the rows checked out by the current login name, passed
						// through CompileSQL just as it is in the query text.
						drs = OpenChkDocs.Tables[0].Select("COUT_BY ='" + oTools.CompileSQL(oTools.LoginName) + "' ");
						if (drs != null && drs.Length > 0)
						{
							dtSortedTable = new DataTable();
							// CopyToDataTable throws on an empty sequence, and the Length check
							// above prevents that. The freshly created table from the previous
							// line is replaced here.
							dtSortedTable = drs.CopyToDataTable<DataRow>();
							// Clearing, merging the filtered rows back and accepting changes
							// leaves the dataset holding only this user's rows, all in the
							// unchanged state, before it is handed to the dialog.
							OpenChkDocs.Tables[0].Clear();
							OpenChkDocs.Tables[0].Merge(dtSortedTable);
							OpenChkDocs.AcceptChanges();
							Document.frmMultipleCheckoutDocuments oCheckoutDocs = new Document.frmMultipleCheckoutDocuments(ref oTools, OpenChkDocs);
							oCheckoutDocs.ShowDialog();
						}
						else
						{
							// The task has checked-out documents, but none are checked out by this
							// user. The message ends with the user name in quotes.
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_7881") + "'" + oTools.CompileSQL(oTools.UserName) + "'.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
					else
					{
						// The query returned no rows, so the task has no matching checked-out
						// documents at all.
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_4003"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_7712"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			catch (Exception exp)
			{
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "OpenCheckoutDocuments", this.Name, "WorkBreakDown");
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// OpenCheckoutDocuments catches and logs its own exceptions, so this outer handler only
		/// sees failures raised outside that method.
		/// </summary>
		private void monbiOpenCheckoutDoc_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				OpenCheckoutDocuments();
			}
			catch (Exception exp)
			{
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "monbiOpenCheckoutDoc_LinkClicked", this.Name, "WorkBreakDown");
				}
				catch
				{
				}
			}
		}
		#endregion Private Methods

		#region Public Methods

		/// <summary>
		/// Sets the splitter distance.
		/// </summary>
		public void SetSplitterDistance()
		{
			try
			{
				// iShowWFPane 0 collapses the workflow panel, and 1 shows it at the stored
				// iSpltDistance and loads it. Any other value leaves the splitter alone and
				// expands the navigation pane instead. iDisplayWorkflowPane records 1 only when
				// the workflow panel is shown.
				if (iShowWFPane == 0)
				{
					spltMain.Panel2Collapsed = true;
					iDisplayWorkflowPane = 0;
				}
				else if (iShowWFPane == 1)
				{
					spltMain.Panel2Collapsed = false;
					spltMain.SplitterDistance = iSpltDistance;
					iDisplayWorkflowPane = 1;
					ShowWorkflowPane();
				}
				else
				{
					iDisplayWorkflowPane = 0;
					nbcContainer.OptionsNavPane.NavPaneState = NavPaneState.Expanded;
				}
			}
			catch (Exception exp)
			{
				// Unlike the checkout path, errors here are shown to the user before they are
				// logged.
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "SetSplitterDistance", this.Name, "TaskWorkspace");
				}
				catch
				{
				}
			}
		}
		#endregion Public Methods

		#region Add Documents
		private void tsmiNew_Click(object sender, EventArgs e)
		{
			try
			{
				// AddType 0 is mapped to ReferenceAddType.New inside AddReferencedDocument.
				AddReferencedDocument(0);
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "tsmiNew_Click", this.Name, "TaskWorkspace");
				}
				catch
				{
				}
			}
		}
		private void tsmiExisting_Click(object sender, EventArgs e)
		{
			try
			{
				// AddType 1 is mapped to ReferenceAddType.Existing inside AddReferencedDocument.
				AddReferencedDocument(1);
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "tsmiExisting_Click", this.Name, "TaskWorkspace");
				}
				catch
				{
				}
			}
		}
		private void AddReferencedDocument(int AddType)
		{
			string sErr = string.Empty;
			string sMessage = string.Empty;
			DataSet dsAddDocs = null;
			DataSet dsRefDocs = new DataSet();
			// Casting a null FocusedView yields null without throwing, which is why the null test
			// follows rather than precedes this line.
			GridView oGvSelected = (GridView)grdTasks.FocusedView;
			Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
			try
			{
				if (grdTasks.FocusedView != null)
				{
					// Execution continues after this message: with zero selected rows the copy
					// loop adds nothing, and the row-count check below ends the method quietly.
					if (oGvSelected.SelectedRowsCount == 0)
					{
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_3229"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}

					dsAddDocs = new DataSet();
					// Cloning the grid's DataView table gives an empty table with the same
					// columns, so ImportRow keeps every column value of the selected rows. This
					// requires the grid's DataSource to be a DataView.
					dsAddDocs.Tables.Add(((DataView)grdTasks.DataSource).ToTable().Clone());
					int iNoOfSelectedRows = oGvSelected.SelectedRowsCount;
					for (int iCounter = 0; iCounter < iNoOfSelectedRows; iCounter++)
					{
						dsAddDocs.Tables[0].ImportRow(oGvSelected.GetDataRow(oGvSelected.GetSelectedRows()[iCounter]));
					}
					dsAddDocs.AcceptChanges();
					//If there are atleast 1 row selected in workspace. Check for null else it will cause error.    
					if (dsAddDocs != null && dsAddDocs.Tables.Count > 0 && dsAddDocs.Tables[0].Rows.Count > 0)
					{
						// iTaskId and sTaskName are parallel arrays indexed by selected row. A
						// TASK_ID that fails to parse becomes 0.
						int[] iTaskId = new int[dsAddDocs.Tables[0].Rows.Count];
						string[] sTaskName = new string[dsAddDocs.Tables[0].Rows.Count];
						for (int j = 0; j < dsAddDocs.Tables[0].Rows.Count; j++)
						{
							int.TryParse(dsAddDocs.Tables[0].Rows[j]["TASK_ID"].ToString(), out iTaskId[j]);
							sTaskName[j] = dsAddDocs.Tables[0].Rows[j]["TASK_NAME"].ToString();
						}
						string[] sSql = new string[1];
						//Find out Linked documents
						string sReturn = string.Empty;
						DataSet dsDocs = new DataSet();
						int iData = -1;
						sSql[0] = "";
						iRet = -1;
						dsDocs = new DataSet();
						// TASK_ID = -1 is used only to obtain the column layout of the DOC_INFO
						// and WBS_OBJECTS join. Its empty clone becomes dsRefDocs.Tables[0], which
						// collects the linked documents of every selected task.
						sSql[0] = "*, SELECT * FROM DOC_INFO DI INNER JOIN WBS_OBJECTS WO ON DI.IDOC_ID = WO.OBJECT_ID AND WO.OBJECT_TYPE=0 WHERE WO.TASK_ID = -1";
						iData = oTools.GetData(oTools.Native, sSql, ref dsDocs, ref sReturn);
						if (dsDocs != null && dsDocs.Tables.Count > 0)
						{
							DataTable dtTempDoc = new DataTable();
							dtTempDoc = dsDocs.Tables[0].Clone();
							dsRefDocs.Tables.Add(dtTempDoc);
							dsRefDocs.AcceptChanges();
						}

						DataSet dsInvalidTasks = new DataSet();
						DataTable dtInvalidTasks = null;
						DataRow dr = null;
						// dtInvalidTasks collects one row per selected task that has no linked
						// document. It is shown to the user on request.
						dtInvalidTasks = new DataTable();
						dtInvalidTasks.Columns.Add("TASK_NAME", typeof(string));
						dtInvalidTasks.Columns.Add("ERROR", typeof(string));

						dsInvalidTasks.Tables.Add(dtInvalidTasks);
						dsInvalidTasks.AcceptChanges();

						for (int i = 0; i < iTaskId.Length; i++)
						{
							sSql[0] = "";
							iRet = -1;
							dsDocs = new DataSet();
							// Reads the LINK_TYPE 0 documents linked to each task. For example,
							// with task A having two linked documents and task B none, dsRefDocs
							// ends with two rows and dsInvalidTasks with one row for B.
							sSql[0] = "*, SELECT * FROM DOC_INFO DI INNER JOIN WBS_OBJECTS WO ON DI.IDOC_ID = WO.OBJECT_ID AND WO.OBJECT_TYPE=0 WHERE WO.LINK_TYPE = 0 AND WO.TASK_ID  = " + iTaskId[i];
							iData = oTools.GetData(oTools.Native, sSql, ref dsDocs, ref sReturn);
							if (dsDocs != null && dsDocs.Tables.Count > 0 && dsDocs.Tables[0].Rows.Count > 0)
							{
								for (int k = 0; k < dsDocs.Tables[0].Rows.Count; k++)
								{
									dsRefDocs.Tables[0].ImportRow(dsDocs.Tables[0].Rows[k]);
								}
							}
							else
							{
								dr = dsInvalidTasks.Tables[0].NewRow();

								dr["TASK_NAME"] = sTaskName[i];
								dr["ERROR"] = "This task do not have linked document";
								dsInvalidTasks.Tables[0].Rows.Add(dr);
								dsInvalidTasks.AcceptChanges();
							}
						}
						dsRefDocs.AcceptChanges();

						// When some tasks had no linked documents, a Yes/No prompt offers the
						// list. A second prompt then lets the user stop if documents were found;
						// if none were found, the check below skips the add.
						if (dsInvalidTasks.Tables[0].Rows.Count > 0)
						{
							if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_17263"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								if (dsInvalidTasks.Tables[0].Columns.Contains("TASK_NAME"))
								{
									// The column is renamed to Task before the table is passed to
									// frmHelpGrid, so the listing carries that column name.
									dsInvalidTasks.Tables[0].Columns["TASK_NAME"].ColumnName = "Task";
									dsInvalidTasks.AcceptChanges();
								}

								frmHelpGrid oMessageBox = new frmHelpGrid(WMsg.MsgManager.GetMessage("M_17264"), dsInvalidTasks);
								oMessageBox.ShowDialog();
							}

							if (dsRefDocs != null && dsRefDocs.Tables.Count > 0 && dsRefDocs.Tables[0].Rows.Count > 0)
							{
								if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_17265"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
								{
									return;
								}
							}
						}

						if (dsRefDocs != null && dsRefDocs.Tables.Count > 0 && dsRefDocs.Tables[0].Rows.Count > 0)
						{
							// The New path reports errors into sErr and the Existing path into
							// sMessage. The exception below is raised only when iRet is -1 and
							// sMessage is not empty.
							if (AddType == 0)
							{
								iRet = oDocTools.AddOrReferDocuments(ref dsRefDocs, Document.DocumentTools.ReferenceAddType.New, ref sErr);
							}
							else if (AddType == 1)
							{
								iRet = oDocTools.AddOrReferDocuments(ref dsRefDocs, Document.DocumentTools.ReferenceAddType.Existing, ref sMessage);
							}
							if (iRet == -1 && sMessage.Length > 0)
							{
								throw new Exception(sMessage);
							}
						}
					}
				}
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "AddReferencedDocument", this.Name, "WorkBreakDown");
				}
				catch
				{
				}
			}
			finally
			{
				oGvSelected = null;
			}
		}

		private void tsmCreateTransmittal_Click(object sender, EventArgs e)
		{
			try
			{
				// Errors from the transmittal step are only logged and not shown to the user.
				AddTaskDocsToTransmittal(Enumerators.Transmittal.TransmittalCategory.Documents);
			}
			catch (Exception exp)
			{
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "tsmCreateTransmittal_Click", this.Name, "WorkBreakdown");
				}
				catch
				{
				}
			}
			// The refresh sits outside the try, so the task grid is reloaded even when the
			// transmittal step failed.
			tsbRefresh_Click(sender, e);
		}
		#endregion Add Documents		

		#region Add Correspondence
		private void tsmSingleCorrespondence_Click(object sender, EventArgs e)
		{
			string sErr = string.Empty;
			int iStatus = -1;
			int iStepID = -1;
			DataRow dr = null;
			GridView gvTasks = null;
			int iRoutingId = 0;
			string sTaskNumber = string.Empty;

			string[] sData = new string[1];
			DataSet oDs = new DataSet();
			try
			{
				// Runs before any selection check, so it happens even when the selection is then
				// rejected.
				CheckAndUpdateReadStatus();

				//Allow only 1 row selection
				gvTasks = (GridView)grdTasks.FocusedView;
				DataSet oDsData = new DataSet();
				Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
				oDocTools.GetGridsSelectedObjectsAndGroupedObjects(gvTasks, "OBJECT_ID", ref oDsData, "");
				if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 1 && gvTasks.IsGroupRow(((ColumnView)gvTasks).GetSelectedRows()[0]))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				int[] selectedRowHandles = ((ColumnView)(grdTasks.FocusedView)).GetSelectedRows();
				// Only one selected row handle is accepted. With none, indexing
				// GetSelectedRows()[0] throws, and the catch shows that exception's message.
				if (selectedRowHandles.Length > 1)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_6684"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				gvTasks = (GridView)grdTasks.FocusedView;
				dr = gvTasks.GetDataRow(gvTasks.GetSelectedRows()[0]);
				int.TryParse(dr["STATUS"].ToString(), out iStatus);
				int.TryParse(dr["ROUTING_ID"].ToString(), out iRoutingId);

				// These three values are stored in form fields rather than locals because
				// SingleCorrespondance passes them to Add_InWBS.
				int.TryParse(dr["ORDER_ID"].ToString(), out iOrder_ID);
				int.TryParse(dr["OBJECT_ID"].ToString(), out iTask_ID);
				int.TryParse(dr["TASK_REVNO"].ToString(), out iTaskRevNo);
				// blFromMenu true makes SingleCorrespondance skip reading Outlook, so dsOutlook
				// reaches Add_InWBS as null. The -1 values and empty strings mean no group mail,
				// parent mail, direction, genealogy key or master document.
				SingleCorrespondance(-1, -1, string.Empty, true, -1, -1, -1, string.Empty);


			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				// SingleCorrespondance also clears the status text and cursor on its own exit;
				// repeating it here covers early returns and exceptions in this handler.
				oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Adds one correspondence to the task held in iTask_ID, iTaskRevNo and iOrder_ID. When
		/// blFromMenu is false, the mail data is read from Outlook first. Every path inside the try
		/// ends at LabelExit, which clears the status text and restores the cursor.
		/// </summary>
		private void SingleCorrespondance(int iGroupMailId, int iParentMailId, string sGroupCaption, bool blFromMenu, int iMailDirection, int iGenoKey, int iMDoc_ID, string sDocNo)
		{
			int iData = -1;
			int iNoAdd = 0;
			int iAcceptERoute = -1;
			string sReturn = "";
			string sMsg1 = WMsg.MsgManager.GetMessage("M_9072");
			int iFileType = 0;
			string[] sData = new string[1];
			DataSet oDs = new DataSet();
			// The status text and wait cursor are set before the try, and LabelExit undoes both.
			oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
			Cursor.Current = Cursors.WaitCursor;
			string[] sSql1 = new string[1];
			DataSet dsOutlook = null;

			try
			{
				Document.DocumentTools oDocTool;
				if (!blFromMenu)
				{
					WrenchOutlookLink oLinkOutlook = new WrenchOutlookLink();

					// Mails are read from the files in the form's files array when it has entries;
					// otherwise they are read from the current Outlook selection. A null,
					// table-less or empty result stops the method with a warning.
					if (files != null && files.Length > 0)
					{
						dsOutlook = oLinkOutlook.Get_SelectedMails(0, files, ref sReturn);
					}
					else
						dsOutlook = oLinkOutlook.Get_SelectedMails(0, ref sReturn);
					if (dsOutlook == null || dsOutlook.Tables.Count == 0 || dsOutlook.Tables[0].Rows.Count == 0)
					{
						MessageBox.Show(oTools.Translate("Unable to read mail details from outlook."), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						goto LabelExit;
					}

					//Code added to not add the same mail again as a correspondence
					if (iDragAttach != 1)
					{
						// The duplicate check matches the first mail's sender name, subject and
						// received time. The time is formatted as yyyy-MM-dd HH:mm:ss with en-US
						// culture to match SQL Server's convert style 20 text, and the check is
						// skipped when iDragAttach is 1.
						sData[0] = "*,SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE MAIL_FROM= N'" + oTools.CompileSQL(dsOutlook.Tables[0].Rows[0]["SenderName"].ToString()) + "'" + " AND MAIL_SUBJECT= N'" + oTools.CompileSQL(dsOutlook.Tables[0].Rows[0]["Subject"].ToString()) + "'" + " AND convert(varchar,MAIL_RECEIPT_DATE,20)= N'" + Convert.ToDateTime(dsOutlook.Tables[0].Rows[0]["ReceivedTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en-US")) + "'";
						iData = oTools.GetData(oTools.Native, sData, ref oDs, ref sReturn);
						// Any result other than -1 is treated as usable, and a returned row with a
						// non-empty CORR_ID stops the add.
						if (iData != -1)
						{
							if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
							{
								if (oDs.Tables[0].Rows[0]["CORR_ID"].ToString() != string.Empty)
								{
									MessageBox.Show(oTools.Translate("Selected mail is already added."), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
									goto LabelExit;
								}
							}
						}



					}
				}

				#region New Correspondence
				DataSet oDsMapDetails = new DataSet();
				// MapFields fills a FIELD_NAME/VALUE table with AREA_CODE, SYSTEM_CODE and
				// ORGIN_NAME_CODE from the UI customization fields. That table is given to
				// DocumentTools along with the mail option, the calling form and AddCorrespodence
				// 1 before Add_InWBS runs.
				MapFields(ref oDsMapDetails);
				oDocTool = new Document.DocumentTools(ref oTools);
				oDocTool.oDsCorrespMapDetails = oDsMapDetails;
				oDocTool.ShowMailOption = true;
				oDocTool.FrmCalledFrom = this;

				oDocTool.AddCorrespodence = 1;
				// Add_InWBS returns 1 on success and reports the new document id through iNoAdd.
				// Any other result shows sReturn as a warning and exits.
				iData = oDocTool.Add_InWBS(iTask_ID, iTaskRevNo, iOrder_ID, ref iNoAdd, new Document.DocumentTools.DocumentTaskRevsionData(-1, -1, -1, "Working"), true, 0, ref dsOutlook, iGroupMailId, iParentMailId, ref sGroupCaption, iMailDirection, iGenoKey, ref iFileType, iMDoc_ID, sDocNo, ref sReturn);
				if (iData != 1)
				{
					MessageBox.Show(sReturn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					goto LabelExit;
				}

				#endregion
				#region Attach Mails To Notifiable Tasks
				if (iData == 1)
				{
					if (iNoAdd > 0)
					{
						DataSet dsTask = new DataSet();
						// iNoAdd is the IDOC_ID filled in by Add_InWBS, and it is looked up only
						// when it is positive.
						sData[0] = "*,SELECT IDOC_ID FROM  DOC_INFO WHERE IDOC_ID =" + iNoAdd;
						iData = oTools.GetData(oTools.Native, sData, ref dsTask, ref sReturn);
					}
				}
				#endregion
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				goto LabelExit;
			}
			if (iNoAdd != 0)
			{
				if (iAcceptERoute == -1)
				{
					sMsg1 += WMsg.MsgManager.GetMessage("M_17011");
				}
			}
		LabelExit:
			oTools.Msg();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Finds the first customization row whose FIELD_NAME equals the trimmed sField and returns
		/// its sDatasetColumn value. It returns an empty string when oDsFields, its rows, the
		/// FIELD_NAME column or a match is missing. Exceptions are stored in sErr instead of being
		/// thrown.
		/// </summary>
		private string GetValue(string sField, string sDatasetColumn, ref string sErr)
		{
			DataRow[] dr = null;
			string sValue = string.Empty;
			try
			{
				if (oDsFields != null && oDsFields.Tables.Count > 0)
				{
					if (oDsFields.Tables[(int)frmTaskDetails.UICustomizationDSTables.CustomizationFieldsTable].Rows.Count > 0 && oDsFields.Tables[(int)frmTaskDetails.UICustomizationDSTables.CustomizationFieldsTable].Columns.Contains(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString()))
					{
						dr = oDsFields.Tables[(int)frmTaskDetails.UICustomizationDSTables.CustomizationFieldsTable].Select(frmTaskDetails.UICustomizationDSColumns.FIELD_NAME.ToString() + "='" + sField.ToString().Trim() + "'");
						if (dr.Length > 0)
							sValue = dr[0][sDatasetColumn].ToString();/////CR-H0-2018-0001,get Latest AreaCode and Group on Dec2,2017
					}
				}
			}
			catch (Exception exp)
			{
				sErr = exp.Message;
			}
			return sValue;
		}
		/// <summary>
		/// Inserts or updates three rows keyed by FIELD_NAME. AREA_CODE takes the AREA_CODE value,
		/// SYSTEM_CODE takes the GROUP_CODE value, and ORGIN_NAME_CODE takes the ORIGIN_NAME key
		/// field. When a lookup is blank, an existing row keeps its old VALUE and a new row gets
		/// DBNull.
		/// </summary>
		private void MapFields(ref DataSet oDsMapField)
		{
			DataRow dr = null;
			try
			{
				if (oDsMapField == null)
					oDsMapField = new DataSet();
				if (oDsMapField == null || oDsMapField.Tables.Count == 0)
				{
					oDsMapField.Tables.Add();
					oDsMapField.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
					oDsMapField.Tables[0].Columns.Add("VALUE", typeof(string));
					oDsMapField.AcceptChanges();
					// Rows.Find below needs this primary key. A caller-supplied table that lacks
					// one makes Find throw, and the catch then logs the exception.
					oDsMapField.Tables[0].PrimaryKey = new DataColumn[] { oDsMapField.Tables[0].Columns["FIELD_NAME"] };
					oDsMapField.AcceptChanges();
				}

				// GetValue is called twice, once to test and once to assign. Values are trimmed,
				// so "  A1 " is stored as "A1", while "   " leaves VALUE untouched.
				dr = oDsMapField.Tables[0].Rows.Find("AREA_CODE");
				if (dr != null)
				{
					/////CR-H0-2018-0001,get Latest AreaCode and Group on Dec2,2017
					if (GetValue("AREA_CODE", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref  sUICErr).Trim().Length > 0)

						dr["VALUE"] = GetValue("AREA_CODE", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref  sUICErr).Trim();
					/////CR-H0-2018-0001,get Latest AreaCode and Group on Dec2,2017
					oDsMapField.AcceptChanges();
				}
				else
				{
					DataRow dr1 = oDsMapField.Tables[0].NewRow();
					dr1["FIELD_NAME"] = "AREA_CODE";
					if (GetValue("AREA_CODE", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref  sUICErr).Trim().Length > 0)
						dr1["VALUE"] = GetValue("AREA_CODE", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref  sUICErr).Trim();
					oDsMapField.Tables[0].Rows.Add(dr1);
					oDsMapField.AcceptChanges();
				}

				// SYSTEM_CODE is filled from the customization field named GROUP_CODE, not from a
				// field named SYSTEM_CODE.
				dr = oDsMapField.Tables[0].Rows.Find("SYSTEM_CODE");
				if (dr != null)
				{
					/////CR-H0-2018-0001,get Latest AreaCode and Group on Dec2,2017
					if (GetValue("GROUP_CODE", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref  sUICErr).Trim().Length > 0)
						dr["VALUE"] = GetValue("GROUP_CODE", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref  sUICErr).Trim();
					/////CR-H0-2018-0001,get Latest AreaCode and Group on Dec2,2017
					oDsMapField.AcceptChanges();
				}
				else
				{
					DataRow dr1 = oDsMapField.Tables[0].NewRow();
					dr1["FIELD_NAME"] = "SYSTEM_CODE";
					if (GetValue("GROUP_CODE", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref  sUICErr).Trim().Length > 0)
						dr1["VALUE"] = GetValue("GROUP_CODE", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref  sUICErr).Trim();
					oDsMapField.Tables[0].Rows.Add(dr1);
					oDsMapField.AcceptChanges();
				}

				// Changed the Column Name Defined in the Customization Map Table.
				dr = oDsMapField.Tables[0].Rows.Find("ORGIN_NAME_CODE");
				if (dr != null)
				{
					// Sets the Orgin_Name_Code
					if (GetValue("ORIGIN_NAME", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref  sUICErr).ToString().Trim().Length >= 0 && GetValue("ORIGIN_NAME", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref  sUICErr).ToString().Length > 0)
						dr["VALUE"] = GetValue("ORIGIN_NAME", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref  sUICErr).ToString().Trim();
					oDsMapField.AcceptChanges();
				}
				else
				{
					DataRow dr1 = oDsMapField.Tables[0].NewRow();
					dr1["FIELD_NAME"] = "ORGIN_NAME_CODE";
					if (GetValue("ORIGIN_NAME", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref  sUICErr).ToString().Trim().Length >= 0 && GetValue("ORIGIN_NAME", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref  sUICErr).ToString().Length > 0)
						dr1["VALUE"] = GetValue("ORIGIN_NAME", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref  sUICErr).ToString().Trim();
					oDsMapField.Tables[0].Rows.Add(dr1);
					oDsMapField.AcceptChanges();
				}


			}
			catch (Exception Exp)
			{
				try
				{
					oTools.ErrorLog(Exp.ToString(), Exp.Message, "MapFields", this.Name, "Workbreakdown");
				}
				catch
				{
				}
			}
		}
		#endregion

		#region Multiple Correspondence
		/// <summary>
		/// Applies the same selection rules as the single correspondence handler and sets the same
		/// three task fields before calling MultipleCorrespondence with an empty task number.
		/// </summary>
		private void tsmMultipleCorrespondence_Click(object sender, EventArgs e)
		{
			string sErr = string.Empty;
			int iStatus = -1;
			int iStepID = -1;
			DataRow dr = null;
			GridView gvTasks = null;
			int iRoutingId = 0;
			string sTaskNumber = string.Empty;

			string[] sData = new string[1];
			DataSet oDs = new DataSet();
			try
			{
				CheckAndUpdateReadStatus();

				//Allow only 1 row selection
				gvTasks = (GridView)grdTasks.FocusedView;
				DataSet oDsData = new DataSet();
				Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
				oDocTools.GetGridsSelectedObjectsAndGroupedObjects(gvTasks, "OBJECT_ID", ref oDsData, "");
				// A single selected group row that expands to more than one task row is rejected,
				// just as for single correspondence.
				if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 1 && gvTasks.IsGroupRow(((ColumnView)gvTasks).GetSelectedRows()[0]))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				int[] selectedRowHandles = ((ColumnView)(grdTasks.FocusedView)).GetSelectedRows();
				if (selectedRowHandles.Length > 1)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_6684"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				gvTasks = (GridView)grdTasks.FocusedView;
				// The first selected row supplies ORDER_ID, OBJECT_ID and TASK_REVNO. With no
				// selection, this indexing throws and the catch shows the exception message.
				dr = gvTasks.GetDataRow(gvTasks.GetSelectedRows()[0]);
				int.TryParse(dr["STATUS"].ToString(), out iStatus);
				int.TryParse(dr["ROUTING_ID"].ToString(), out iRoutingId);

				int.TryParse(dr["ORDER_ID"].ToString(), out iOrder_ID);
				int.TryParse(dr["OBJECT_ID"].ToString(), out iTask_ID);
				int.TryParse(dr["TASK_REVNO"].ToString(), out iTaskRevNo);
				MultipleCorrespondence(ref sTaskNumber);


			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion

	}
}
