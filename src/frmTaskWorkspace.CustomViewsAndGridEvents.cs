/*
 * Handles the task workspace's saved views and its grid events. getView queries the user's
 * assigned, public, personal and default task views, picks the current view file from a local
 * config file or those results, copies it into a cache file and rebuilds the View drop-down. Each
 * view item's click runs Get_View, which saves the choice to the config file, recopies the cache
 * file, moves the bullet image and switches advanced columns and the workflow pane. The grid
 * handlers supply cell tooltips, track Shift in bShift and toggle task options and preview on
 * selection. RefreshTaskWorkSpace reloads task data and raises refresh events.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Xml.Xsl;  

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Layout; 
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Web.Services;
using Shared;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using static WorkBreakdown.Comments;
using DevExpress.XtraEditors.Popup;
using System.IO;
using Search;

namespace WorkBreakdown
{
	public partial class frmTaskWorkspace : System.Windows.Forms.Form, Shared.ITaskworkspace
    {
        #region "Custom Form Methods and Events START"
        /// <summary>
        /// Works out which view file is current, copies it into the local cache and rebuilds the
        /// view entries of the tsmView drop-down. The choice is stored in iViewFileId, iActiveView
        /// and iShowWFPane, which Get_View and the refresh code read later.
        /// </summary>
        private void getView()
		{
			int iReturn = -1;
			string sMsg = "";
			string sFile  = "";
			// One query string per entry. The code below reads result table 1 as public task
			// views, table 2 as personal task views and table 3 as the user's default view, so the
			// order of these entries must match those indexes.
			string[] sCustArray = new string[4];
			string[] sRelArray = new string[2];
			string[] sExistsArray = new string[1];
			string[] oArrGetDefaultView = new string[2];
			System.Data.DataSet oDS = new DataSet();
			System.Data.DataSet oDS1 = new DataSet();
			System.Data.DataSet oDSDefaultView = new DataSet();
			Utilities.DocumentTools oDocTools;
				
			// Reused both while scanning the existing drop-down items and while creating the new
			// view items.
			System.Windows.Forms.ToolStripItem  tsmtmp = null;
           string sTemp=string.Empty;
            try
            {
                oDocTools = new Utilities.DocumentTools(ref oTools);
                // The same cache path is written by Get_View. Deleting it first means a failed
                // copy leaves no file at all rather than the view from an earlier call.
                sFile = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                if (System.IO.File.Exists(sFile)) System.IO.File.Delete(sFile);

                // Single quotes are doubled so the name stays inside the N'...' literals below;
                // for example ab'c becomes ab''c. A null login becomes an empty string.
                string sLoginName = (oTools.LoginName ?? string.Empty).Replace("'", "''");
                  			
				//Task 1																						
				sCustArray[0] = "*,SELECT USER_MSTR.WBS_VIEW_FILE_ID, WS_VIEWS.VIEW_TYPE," +
								"WS_VIEWS.TYPE " +
								" FROM USER_MSTR LEFT OUTER JOIN " +
								" WS_VIEWS ON USER_MSTR.WBS_VIEW_FILE_ID = WS_VIEWS.FILE_ID " +
								" WHERE USER_MSTR.LOGIN_NAME= N'" + sLoginName + "'";
				
				//Task 2
				sCustArray[1] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " + 
								" IS_PUBLIC="+ (int)DocTypes.Views.Public + " " +
								" AND TYPE="+ (int)DocTypes.Comn.Task + "";

       				//Task 3
				sCustArray[2] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
								" IS_PUBLIC=" + (int)DocTypes.Views.Personal + " AND LOGIN_NAME= N'" + sLoginName + " " +
								"' AND TYPE=" + (int)DocTypes.Comn.Task + "";
				//Task 4
				sCustArray[3] = "*,SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS " +
								"WHERE LOGIN_NAME= N'" + sLoginName + "' " +
								"AND TYPE=" + (int)DocTypes.Comn.Task;
                // GetData returns 1 on success. Any other value throws with sMsg, and the bare
                // catch at the end of the method ends it silently with the menu left as it was.
                iReturn = oTools.GetData(oTools.Native , sCustArray, ref oDS, ref sMsg);
		 		
				if(iReturn != 1) throw new Exception(sMsg);
				// With no result tables there is nothing to list, so the method stops before
				// reading the config file.
				if(oDS == null || oDS.Tables.Count == 0) return;
        // The config file lives next to the executable. Its TSK_WS_VIEW section holds FILE_ID and
        // ACTIVE_VIEW, which Get_View writes, and WS_PREVIEW. Each read overwrites iReturn, so
        // read failures are not checked.
        string _path = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "WrenchConfig.xml");
        string sFileId = string.Empty;
        string sActiveView = string.Empty;
        string sWsPreview = string.Empty;

        iReturn = Manager.ReadData("TSK_WS_VIEW", "FILE_ID", ref sFileId, _path, ref sMsg);
        iReturn = Manager.ReadData("TSK_WS_VIEW", "ACTIVE_VIEW", ref sActiveView, _path, ref sMsg);
        iReturn = Manager.ReadData("TSK_WS_VIEW", "WS_PREVIEW", ref sWsPreview, _path, ref sMsg);

        // A positive FILE_ID from the config file takes precedence over everything else. The
        // Regular and AdvancedView branches are reached only when the value is not positive, and
        // the database default in table 3 is used only when none of the three cases match.
        if (oTools.ConvertToInt(sFileId) > 0)
        {
          iViewFileId = oTools.ConvertToInt(sFileId);
          iActiveView = oTools.ConvertToInt(sActiveView);

          iShowWFPane = oTools.ConvertToInt(sWsPreview);
        }
        else if (oTools.ConvertToInt(sFileId) == (int)DocTypes.Files.Regular)
        {
          NormalView();
        }
        else if (oTools.ConvertToInt(sFileId) == (int)DocTypes.Files.AdvancedView)
        {
          // Runs the Advanced View menu handler directly, passing placeholder sender and event
          // arguments.
          object osender = new object();
          EventArgs ee = new EventArgs();
          tsmAdvancedView_Click(osender, ee);
        }
        else
        {

          // if Default View for the type is available
          if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[3].Rows.Count > 0)
          {
            // The first default-view row supplies the file id. If IS_WF_PANE is not numeric,
            // TryParse sets iShowWFPane to 0.
            iViewFileId = (int)oDS.Tables[3].Rows[0]["FILE_ID"];
            int.TryParse(oDS.Tables[3].Rows[0]["IS_WF_PANE"].ToString(), out iShowWFPane);
          }
        }
                // Only a positive file id has a stored view file to copy. When the copy succeeds,
                // the Normal item loses its bullet so that the matching view item built below can
                // take it.
                if (iViewFileId > 0)
                {
                    oDocTools = new Utilities.DocumentTools(ref oTools);
                    sFile = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";

                    if (File.Exists(sFile))
                        File.Delete(sFile);

                    iReturn = oDocTools.Copy_File(iViewFileId, ref sFile, ref sMsg);

                    if (iReturn == 1)
                        tsmNormal.Image = oBlankImage;
                }

                // Keeps the fixed menu items, which are recognised by their name prefixes, and
                // removes everything else. The items and separators added below are created
                // without a Name, so the empty name falls to the else branch. This stops repeated
                // calls from duplicating the view list.
                for (int k = 0; k < tsmView.DropDownItems.Count; k++)
                {
                    tsmtmp = tsmView.DropDownItems[k];
                    if (tsmtmp.Name.StartsWith("tsmView"))
                    {

                    }
                    else if (tsmtmp.Name.StartsWith("tsmNormal"))
                    {

                    }
                    else if (tsmtmp.Name.StartsWith("tsmChooseColumns"))
                    {

                    }
                    else if (tsmtmp.Name.StartsWith("tsmCustomViews"))
                    {

                    }
                    else if (tsmtmp.Name.StartsWith("workspaceViewToolStripMenuItem"))
                    {

                    }
                    else if (tsmtmp.Name.StartsWith("tsmAdvancedView"))
                    {

                    }
                    else if (tsmtmp.Name.StartsWith("tsmWFPane"))
                    {
                    }
                    else if (tsmtmp.Name.StartsWith("tsmDefaultView"))
                    {
                    }
                    else if (tsmtmp.Name.StartsWith("tsmAddNew"))
                    {
                    }
                    else
                    {
                        tsmView.DropDownItems.Remove(tsmtmp);
                        // Remove shifts the later items down by one. Stepping k back makes the
                        // loop recheck the same index; for example, after removing index 5 the old
                        // index 6 is now at 5. Without it, the item after each removed one would
                        // be skipped.
                        k = k - 1;
                    }
                }

				// Public task views, from table 1, are placed after a separator.
				if (oDS.Tables[1].Rows.Count > 0)
				{
					tsmView.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
					for(int i = 0; i < oDS.Tables[1].Rows.Count; i++)
					{
						tsmtmp = new System.Windows.Forms.ToolStripMenuItem();
						// Tag carries FILE_ID and AccessibleName carries VIEW_TYPE as strings.
						// Get_View converts both back with Convert.ToInt32, so both must be
						// numeric.
						tsmtmp.Tag  = oDS.Tables[1].Rows[i]["FILE_ID"].ToString();
						tsmtmp.AccessibleName  = oDS.Tables[1].Rows[i]["VIEW_TYPE"].ToString();
                        // The entry matching the current view id gets the bullet image, and its
                        // name is appended to the label caption.
                        if (iViewFileId == System.Convert.ToInt32(oDS.Tables[1].Rows[i]["FILE_ID"].ToString()))
						{
                            ((System.Windows.Forms.ToolStripMenuItem)tsmtmp).Image = oBullet;
							lbSelectedView.Text = WMsg.MsgManager.GetCaptions("M_8467") + oDS.Tables[1].Rows[i]["VIEW_NAME"].ToString();
						}
						else
						{
                            ((System.Windows.Forms.ToolStripMenuItem)tsmtmp).Image = oBlankImage;
						}
						tsmtmp.Text = oDS.Tables[1].Rows[i]["VIEW_NAME"].ToString();
                        sTemp = oDS.Tables[1].Rows[i]["VIEW_NAME"].ToString();
                        // Called once for each listed view name, in list order.
                        SetWorkspaceView(sTemp);
						tsmtmp.Click += new EventHandler(Get_View);
						tsmView.DropDownItems.Add(tsmtmp);
					}
				}

				// Personal task views, from table 2, are built the same way after their own
				// separator.
				if (oDS.Tables[2].Rows.Count > 0)
				{
					tsmView.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
					for(int i = 0; i < oDS.Tables[2].Rows.Count; i++)
					{
						tsmtmp = new System.Windows.Forms.ToolStripMenuItem();
						tsmtmp.Tag  = oDS.Tables[2].Rows[i]["FILE_ID"].ToString();
						tsmtmp.AccessibleName  = oDS.Tables[2].Rows[i]["VIEW_TYPE"].ToString();
                        if (iViewFileId == System.Convert.ToInt32(oDS.Tables[2].Rows[i]["FILE_ID"].ToString()))
						{
                            ((System.Windows.Forms.ToolStripMenuItem)tsmtmp).Image = oBullet;
							lbSelectedView.Text = WMsg.MsgManager.GetCaptions("M_8467") + oDS.Tables[2].Rows[i]["VIEW_NAME"].ToString();
						}
						else
						{
                            ((System.Windows.Forms.ToolStripMenuItem)tsmtmp).Image = oBlankImage;
						}
						tsmtmp.Text = oDS.Tables[2].Rows[i]["VIEW_NAME"].ToString();
                        sTemp = oDS.Tables[2].Rows[i]["VIEW_NAME"].ToString();
                        SetWorkspaceView(sTemp);
						tsmtmp.Click +=new EventHandler(Get_View);
						tsmView.DropDownItems.Add(tsmtmp);
					}
				}
                // The Regular constant means no saved view is in use, so the Normal item gets the
                // bullet and the label gets the default caption.
                if (iViewFileId == (int)DocTypes.Files.Regular)
                {
                    tsmNormal.Image = oBullet;
                    lbSelectedView.Text = WMsg.MsgManager.GetCaptions("M_8458");
                }
                else
                {
                    int iViewType = -1;
                    iViewType = oDocTools.GetWorkspaceViewType(iViewFileId);

                    // View type 1 switches the grid into advanced mode. Setting iAdvancedView to 1
                    // here is what lets Get_View recognise the mode and undo it before another
                    // view is applied.
                    if (iViewType == 1)
                    {
                        iNoraml = (int)DocTypes.FileType.Normal;
                        iAdvancedView = 1;
                        AdvancedView();
                    }
                }

				return;
			}
			catch
			{
				// Any failure, including a GetData error, ends the method without a message.
				return;
			}
		}


        /// <summary>
        /// Click handler attached to each view item that getView creates. The sender must be a
        /// ToolStripMenuItem whose Tag and AccessibleName hold numeric strings; otherwise the
        /// conversion throws and the error is shown in a message box.
        /// </summary>
        private void Get_View(object sender, System.EventArgs e)
        {
            int iReturn = -1;
            string sMsg = "", file = "";
            string[] sFileIdArray = new string[1];
            string[] oArrGetUserGroup = new string[2];
            System.Data.DataSet oDSuser = new DataSet();
            System.Data.DataSet oDSUserGroup = new DataSet();
            string[] str = new string[2];
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The splitter width is reset to the stored workspace value before the new view is
                // applied.
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;

                Utilities.DocumentTools oDocTools =  new Utilities.DocumentTools(ref oTools); 
				
				iViewFileId = System.Convert.ToInt32(((ToolStripMenuItem)sender).Tag);
                iActiveView = System.Convert.ToInt32(((ToolStripMenuItem)sender).AccessibleName);

                string _path = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "WrenchConfig.xml");
                // Persists the selection so that the next getView call takes the positive FILE_ID
                // branch and restores this view. WS_PREVIEW is not written here.
                iReturn = Manager.WriteData("TSK_WS_VIEW", "FILE_ID", iViewFileId.ToString(), _path, ref sMsg);
                iReturn = Manager.WriteData("TSK_WS_VIEW", "ACTIVE_VIEW", iActiveView.ToString(), _path, ref sMsg);
                
                // Same cache file that getView uses. It is deleted before the copy so that a
                // failed copy cannot leave the previous view behind.
                file = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";

                if (File.Exists(file))
                    File.Delete(file);

                iReturn = oDocTools.Copy_File(iViewFileId, ref file, ref sMsg);

                // A non-1 return whose message reports a missing file is replaced by one common
                // message. Any other non-empty message is shown as it is. An empty message lets
                // the method carry on.
                if (iReturn != 1)
                {
                    if (sMsg.ToUpper().Contains("FILE DOES NOT EXIST") || sMsg.Contains(WMsg.MsgManager.GetMessage("M_17121")) ||
                        sMsg.Contains(WMsg.MsgManager.GetMessage("M_3602")))
                    {
                        throw (new Exception(WMsg.MsgManager.GetMessage("M_9014")));
                    }
                    if (sMsg.Length > 0)
                        throw (new Exception(sMsg));
                }

                // Clears the image on every item whose exact type is ToolStripMenuItem, including
                // the fixed items, and skips separators. This way only the clicked item keeps the
                // bullet.
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }

				
                ((ToolStripMenuItem)sender).Image = oBullet;
				lbSelectedView.Text = WMsg.MsgManager.GetCaptions("M_8467") + ((ToolStripMenuItem)sender).Text; 
               
                // If the previous view was in advanced mode, its extra columns and custom char
                // fields are removed first. The new view's type then decides whether AdvancedView
                // runs again.
                if (iAdvancedView == 1)// view already in AdvancedView mode
                {
                    iAdvancedView = (int)DocTypes.FileType.Normal;
                    HideAdvancedViewColumns();
                    RemoveCustomCharFields();
                }
                int iViewType = -1;
                iViewType = oDocTools.GetWorkspaceViewType(iViewFileId);

                if (iViewType == 1)
                {
                    AdvancedView();
                }

                // iWSPreview decides whether the workflow pane is shown. When it is off, the
                // splitter's second panel is collapsed and the toggle item's text and tooltip
                // change to match.
                if (iWSPreview == (int)DocTypes.BOOL.TRUE)
                {
                    pWF.Visible = true;
                    iDisplayWorkflowPane = (int)DocTypes.BOOL.TRUE;
                    spltMain.Panel2Collapsed = false;
                    tsmPreviewOnOff.Text = WMsg.MsgManager.GetCaptions("M_8463");
                    tsmPreviewOnOff.ToolTipText = WMsg.MsgManager.GetCaptions("M_8464");
                    ShowWorkflowPane();
                }
                else
                {
                    pWF.Visible = false;
                    spltMain.Panel2Collapsed = true;
                    iDisplayWorkflowPane = (int)DocTypes.BOOL.FALSE;
                    tsmPreviewOnOff.Text = WMsg.MsgManager.GetCaptions("M_8465");
                    tsmPreviewOnOff.ToolTipText = WMsg.MsgManager.GetCaptions("M_8466");
                }

                // The layout for the new view is applied before task search is re-activated for
                // the workspace.
                SetCurrentViewLayout();

                ActivateTaskSearch(CommomSearch.SearhModule.TASK_WORKSPACE, false);

            }
            catch (Exception ex)
            {
                // Errors are shown to the user and not logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        private void tsmCustomViews_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures while saving are written to the error log, and a failure while logging
                // is ignored.
                saveView();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        #endregion
        #region GridView Events START
        /// <summary>
        /// Supplies the tooltip for the task grid cell under the mouse. The view under that point
        /// is looked up first so that the hit test runs against whichever view is shown there, and
        /// only data cells are handled. Each handled column picks a text from that row's data. Some
        /// branches assign an empty text when the field is empty or has an unmatched value.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                string msg = string.Empty;
                // This is the fallback value, but if DOC_PIN is not numeric, the TryParse below
                // sets docpin to 0.
                int docpin = (int)DocTypes.DocPriority.Normal;

                if (e.SelectedControl == grdTasks)
                {
                    DataRow dr;
                    object id;
                    ToolTipControlInfo info = null;
                    GridView view = grdTasks.GetViewAt(e.ControlMousePosition) as GridView;

                    if (view == null) return;

                    GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                    if (hitInfo.HitTest == GridHitTest.RowCell)
                    {
                        if (hitInfo.Column == gridColumn4)
                        {
                            // The id is the hit-test name, which is the same string for every
                            // cell.
                            id = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null && dr["SENT_BY"].ToString() != string.Empty)
                                msg = WMsg.MsgManager.GetMessage("M_16486");
                            info = new ToolTipControlInfo(id, msg);
                            e.Info = info;
                        }
                        else if (hitInfo.Column == gridColumn32) //Priority
                        {
                            id = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null && dr["PRIORITY"].ToString() != string.Empty)
                            {
                                // A non-numeric PRIORITY makes Convert.ToInt32 throw, which the
                                // outer catch logs. A number matching none of the cases leaves msg
                                // empty.
                                switch (Convert.ToInt32(dr["PRIORITY"].ToString()))
                                {
                                    case (int)DocTypes.Priority.High:
                                        msg = WMsg.MsgManager.GetCaptions("M_8468");
                                        break;
                                    case (int)DocTypes.Priority.Low:
                                        msg = WMsg.MsgManager.GetCaptions("M_8469");
                                        break;
                                    case (int)DocTypes.Priority.Normal:
                                        msg = WMsg.MsgManager.GetCaptions("M_8470");
                                        break;
                                }
                            }
                            info = new ToolTipControlInfo(id, msg);
                            e.Info = info;
                        }
                        else if (hitInfo.Column == gcTaskStatus) //Status
                        {
                            id = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null && dr["STATUS"].ToString() != string.Empty)
                            {
                                switch (Convert.ToInt32(dr["STATUS"].ToString()))
                                {
                                    case (int)DocTypes.Status.Open:
                                        msg = WMsg.MsgManager.GetMessage("M_554");
                                        break;
                                    case (int)DocTypes.Status.Hold:
                                        msg = WMsg.MsgManager.GetCaptions("M_8471");
                                        break;
                                    case (int)DocTypes.Status.Closed:
                                        msg = WMsg.MsgManager.GetCaptions("M_8472");
                                        break;
                                }
                            }
                            info = new ToolTipControlInfo(id, msg);
                            e.Info = info;
                        }
                        else if (hitInfo.Column == gcPlanDate) //Plan date
                        {
                            id = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null && dr["PLAN_DATE_WFRH"].ToString() != string.Empty)
                                msg = WMsg.MsgManager.GetCaptions("M_8473");

                            info = new ToolTipControlInfo(id, msg);
                            e.Info = info;
                        }
                        else if (hitInfo.Column == clmDelayed)
                        {
                            id = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            // The tooltip shows the stored delay reason only when the delay flag
                            // is exactly "1"; otherwise its text is empty.
                            if (dr != null && dr["IS_DELAYED_NEW"].ToString() == "1")
                            {
                                msg = dr["DELAY_REASON"].ToString();
                            }
                            info = new ToolTipControlInfo(id, msg);
                            e.Info = info;
                        }
                        else if (hitInfo.Column == gcSentToWBS) //SentToWBS
                        {
                            id = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            // SENT_TO_WS values "0" and "1" share one caption and "2" has another.
                            // Any other value leaves e.Info unset, so no tooltip is shown for that
                            // cell.
                            if (dr != null && (dr["SENT_TO_WS"].ToString() == "0" ||
                                dr["SENT_TO_WS"].ToString() == "1"))
                            {
                                msg = WMsg.MsgManager.GetCaptions("M_8474");
                                info = new ToolTipControlInfo(id, msg);
                                e.Info = info;
                            }
                            try
                            {
                                if (dr != null && dr["SENT_TO_WS"].ToString() == "2")
                                {
                                    msg = WMsg.MsgManager.GetCaptions("M_8475");
                                    info = new ToolTipControlInfo(id, msg);
                                    e.Info = info;
                                }
                            }
                            catch
                            {
                            }
                        }
                        else if (hitInfo.Column == clmisDoc)
                        {
                            id = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null && dr["DOC_PIN"].ToString() != string.Empty)
                            {
                                int.TryParse(dr["DOC_PIN"].ToString(), out docpin);
                                int result = 0;
                                switch (docpin)
                                {
                                    case (int)DocTypes.DocPriority.Normal:
                                        msg = WMsg.MsgManager.GetCaptions("M_370");
                                        break;
                                    case (int)DocTypes.DocPriority.TransmittalDoc:
                                        msg = WMsg.MsgManager.GetCaptions("M_8476");
                                        break;
                                    case (int)DocTypes.DocPriority.ConfigItemDoc:
                                        msg = WMsg.MsgManager.GetCaptions("M_8477");
                                        break;
                                    // For work packet attachments, the IS_DOCUMENTTASK flag
                                    // chooses between two captions. A non-numeric flag parses as
                                    // 0.
                                    case (int)DocTypes.DocPriority.WorkPacketAttachment:
                                        int.TryParse(dr["IS_DOCUMENTTASK"].ToString(), out result);   //added for Task Approval Doc                                        
                                        if (result == (int)DocTypes.BOOL.TRUE)   //added for Task Approval Doc
                                            msg = WMsg.MsgManager.GetCaptions("M_8478");
                                        else
                                            msg = WMsg.MsgManager.GetCaptions("M_8479");
                                        break;
                                    case (int)DocTypes.DocPriority.OpenInAuthoring:
                                        msg = WMsg.MsgManager.GetCaptions("M_8480");     //added for open in authoring icon
                                        break;
                                }
                                info = new ToolTipControlInfo(id, msg);
                                e.Info = info;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch
                {
                }
            }
        }



        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // bShift is true only while Shift is pressed without Alt or Ctrl. Any other key
                // combination, and any key release through KeyUp, resets it.
                if (e.Alt == false && e.Control == false && e.Shift == true)
                {
                    bShift = true;
                }
                else
                {
                    bShift = false;
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch
                {
                }
            }

        }

        private void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                bShift = false;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch
                {
                }
            }

        }

        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        #endregion

        private void tsmAddRelObject_Click(object sender, EventArgs e)
        {
            try
            {
                DevExpress.XtraNavBar.NavBarLinkEventArgs argse = null;

                // Forwards to the nav-bar link handler, passing null for its link arguments.
                monbiAddRelObject_LinkClicked(sender, argse);
            }
            catch (Exception ex)
            {
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                    }
                    catch
                    {
                    }
                }
            }
        }

         
        private void tsmView_DropDownOpening(object sender, EventArgs e)
        {
           
            
        }
		

		/// <summary>
		/// Reloads the task workspace data and refreshes the grid, counts, workflow pane and search
		/// state.
		/// </summary>
		private void RefreshTaskWorkSpace()
		{
			try
			{
                // Returns without refreshing while the background routing thread is running. This
                // check comes before the refresh button is disabled, so the button is not touched.
                if (oTools.oBackgroundRouting != null && oTools.oBackgroundRouting.IsAlive)
                {
                    return;
                }

				// Disabled for the duration of the refresh. The finally block re-enables it,
				// including after the early return when the grid has no data source.
				tsbRefresh.Enabled = false;
				int iReturn = 0;

                int iTotalTaskCount = 0;
                int iCompletedTasks = 0;
                // HandleGridFocusedRow is called with true before the reload and with false after
                // it.
                HandleGridFocusedRow(true);
                System.Data.DataTable dt = new DataTable();
                if (oDSTaskWorkspace == null) oDSTaskWorkspace = new DataSet();
                if (grdTasks.DataSource == null) return;
				// The grid's DataSource must be a DataView for this cast to succeed.
				dt = ((System.Data.DataView)grdTasks.DataSource).ToTable();
                sWhereCondition = string.Empty;

                // In advanced mode, the current grid layout is saved before the reload and
                // restored after it, so column changes made in that mode survive the refresh.
                if (iAdvancedView == (int)DocTypes.BOOL.TRUE)    //if view is in 'Advanced' mode
                {
                    oDSTaskWorkspace = null;
                    SaveTemporaryLayout();
                    DisplayTaskWorkspaceDetails();
                    ActivateTaskSearch(CommomSearch.SearhModule.TASK_WORKSPACE, false);
                    LoadTemporaryLayout();
                    
                }
                else
                {
                    oDSTaskWorkspace = null;
                    DisplayTaskWorkspaceDetails();
                    ActivateTaskSearch(CommomSearch.SearhModule.TASK_WORKSPACE, false);
                }
                  oTools.RefreshWorkspace_Event(Tools.RefreshWS.Task, 0, (int)DocTypes.BOOL.FALSE, 0, false);

                // The counts read oDSTaskWorkspace after DisplayTaskWorkspaceDetails has run. For
                // example, three rows with ROUTE_SUB_TYPE 2 and one with 5 give a total of 3 and a
                // completed count of 1.
                iTotalTaskCount = oDSTaskWorkspace.Tables[(int)WorkspaceTables.Task].Select("ROUTE_SUB_TYPE = 2").Length;
                iCompletedTasks = oDSTaskWorkspace.Tables[(int)WorkspaceTables.Task].Select("ROUTE_SUB_TYPE <> 2").Length;
                // The count event is raised only when the form's async call counter differs from
                // the one held by oTools.
                if(iAsyncCallCount != oTools.iTaskAsyncCallCount)
				oTools.RefreshWorkspace_Event(Tools.RefreshWS.TaskCount, iTotalTaskCount, iCompletedTasks, 0, false);
                ClearTaskSearch();
                HandleGridFocusedRow(false);                         

                  
				ShowWorkflowPane();

                // When there are no task rows, the workflow pane is cleared and shows the message
                // label instead.
                if (oDSTaskWorkspace == null || oDSTaskWorkspace.Tables.Count < 1 || oDSTaskWorkspace.Tables[(int)WorkspaceTables.Task].Rows.Count < 1)
                {
                    pWF.Controls.Clear();
                    lblMessage.Parent = pWF;
                    lblMessage.Visible = true;
                    lblMessage.Enabled = true;
                    lblMessage.Text = WMsg.MsgManager.GetCaptions("M_8481");
                }
				
			}
			catch(Exception Ex)
			{
				MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
            finally
            {
                tsbRefresh.Enabled = true;
            }
		}

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // bOnLoad stays true for the whole refresh and is reset in finally, even if the
                // refresh throws.
                bOnLoad = true;
                RefreshTaskWorkSpace();
            }
            catch
            {

            }
            finally
            {
                bOnLoad = false;
            }
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        private void tsmSearchin_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // -1 means nothing is selected, for example while the list is being cleared.
                if (tsmSearchin.SelectedIndex == -1) return;
                // The first CommomSearch.searchChar characters of the text are skipped before
                // comparing, so only the field name after them decides which input is shown.
                // PRIORITY and STATUS show their own combo boxes, preselecting the first item when
                // there are more items than SearchIndex.first. Anything else shows the free-text
                // box.
                if (tsmSearchin.Text.Substring(CommomSearch.searchChar, tsmSearchin.Text.Length - CommomSearch.searchChar).Trim().ToUpper() == "PRIORITY")
                {
                    tsmPriority.Visible = true;
                    tsmPriority.SelectedIndex = tsmPriority.Items.Count > (int)(DocTypes.SearchIndex.first) ? 0 : -1;
                    tsmLook.Visible = false;
                }
                else if (tsmSearchin.Text.Substring(CommomSearch.searchChar, tsmSearchin.Text.Length - CommomSearch.searchChar).Trim().ToUpper() == "STATUS")
                {
                    tsmStatus.Visible = true;
                    tsmStatus.SelectedIndex = tsmStatus.Items.Count > (int)(DocTypes.SearchIndex.first) ? 0 : -1;
                    tsmLook.Visible = false;
                    tsmPriority.Visible = false;
                }
                else
                {
                    tsmLook.Visible = true;
                    tsmStatus.Visible = false;
                    tsmPriority.Visible = false;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Enables or disables task options to match the selection, and, when preview is on,
        /// updates the workflow pane for the selected row. The relation item is disabled and the
        /// app-code item is enabled before any check runs. Any exception is ignored.
        /// </summary>
        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            int iIndex = 0, iReturn = 0;

            int iSchedule = (int)DocTypes.BOOL.FALSE;
            int iBOQ = (int)DocTypes.BOOL.FALSE;
            int iAttach = (int)DocTypes.BOOL.FALSE;
            int iWorkPacket = (int)DocTypes.BOOL.FALSE;
            int iFromRelation = (int)DocTypes.BOOL.FALSE;
            int iToRelation = (int)DocTypes.BOOL.FALSE;
            string sMsg = string.Empty;
            bool bStatus = false;
            bool IsAssignee = false;
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
            monbiAddRelObject.Enabled = false;
            monbiUpdateAppCode.Enabled = true;

            try
            {
                //Select All selected records only
                int[] iRowsArray = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();

                // With no selection, iObjID and iRoutingID are reset to 0 and the pane shows the
                // message label, so later actions see no current task.
                if (iRowsArray == null || iRowsArray.Length == 0)
                {
                    Enable_Task_NavBarOptions(false, ref sMsg);
                    pWF.Controls.Clear();
                    iObjID = 0;
                    iRoutingID = 0;

                    lblMessage.Parent = pWF;
                    lblMessage.Visible = true;
                    lblMessage.Enabled = true;
                    lblMessage.Text = WMsg.MsgManager.GetCaptions("M_8481");
                }
                else
                {
                    Enable_Task_NavBarOptions(true, ref sMsg);
                    Toggle_Task_Options(true, true, ref sMsg);

                    if (iWSPreview == (int)DocTypes.BOOL.TRUE && iRowsArray.Length > 0)
                    {
                        // Only the first selected handle is checked. Handles below the
                        // NumEnum.Zero bound clear the pane instead of showing it; in the grid,
                        // group rows have negative handles.
                        if (iRowsArray[0] >= Convert.ToInt32(NumEnum.Zero))
                        {
                            ShowWorkflowPane();
                            // Focus is returned to the grid after the pane is rebuilt.
                            grdTasks.FocusedView.Focus();
                        }
                        else
                        {
                            iObjID = 0;
                            iRoutingID = 0;
                            pWF.Controls.Clear();
                            lblMessage.Parent = pWF;

                            lblMessage.Visible = true;
                            lblMessage.Enabled = true;
                            lblMessage.Text = WMsg.MsgManager.GetCaptions("M_8481");
                        }
                    }
                }


            }
            catch
            {
            }
        }
    }
}
