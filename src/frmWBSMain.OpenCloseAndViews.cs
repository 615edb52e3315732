using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        #region Opening, loading and closing a WBS

        /// <summary>
        /// First showing of the window: reads the saved views, shows the WBS the host set in iWBS_ID in
        /// the user's default view, records it in the recent list and readies the find bar.
        /// </summary>
        private void InitialOperations()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                FetchViewsAndFillGallery();
                if (iWBS_ID > 0)
                {
                    Get_DefaultView();
                    SaveAndUpdate_RecentList(iWBS_ID);
                }
                else
                    SaveAndUpdate_RecentList(-1);
                ActivateTaskSearch();
                EnableButtons();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Reads the SharePoint site of the task lists from the application settings.</summary>
        private void ReadConfigrationFile()
        {
            try
            {
                sSharepointURL = ConfigurationManager.AppSettings["SharepointURL"] ?? Properties.Settings.Default.WorkBreakdown_SPList_Lists.Replace(sServiceString, string.Empty);
                sSharepointUserName = ConfigurationManager.AppSettings["SharepointUserName"] ?? string.Empty;
                sSharepointPsssword = ConfigurationManager.AppSettings["SharepointPassword"] ?? string.Empty;
                sDomainName = ConfigurationManager.AppSettings["SharepointDomain"] ?? string.Empty;
                sTasksList = ConfigurationManager.AppSettings["SharepointTasksList"] ?? "Tasks";
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recalculates the WBS percentage once the window has finished loading (queued on the window's
        /// thread, so the load is not held up) and shows the header again with it.
        /// </summary>
        private void UpdateWBSPercentageAsyn()
        {
            if (!IsHandleCreated) { HandleCreated += delegate { UpdateWBSPercentageAsyn(); }; return; }
            BeginInvoke((MethodInvoker)delegate
            {
                string sErr = string.Empty;
                try
                {
                    if (iWBS_ID <= 0 || bControlsDisposed) return;
                    if (oNucleus_WBS.UpdateWBSPercentage(iWBS_ID, ref sErr) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) DisplayHeader();
                }
                catch
                {
                }
            });
        }

        /// <summary>
        /// Reads the WBS (header and tasks) through the Nucleus gateway into oDsTasks ("HEADER",
        /// "TASKS"), shows the header fields and binds the task tree and grid.
        /// </summary>
        private void DisplayWBSDetails()
        {
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            try
            {
                if (iWBS_ID <= 0) return;
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Loading WBS, please wait...");
                if (oNucleus_WBS == null) oNucleus_WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                if (sViewColumns.Trim().Length == 0) ReadVisibleColumns();
                bView = sViewColumns.Contains("STAGE_NAME") || sViewColumns.Contains("SENT_TO") || sViewColumns.Contains("SENT_DATE");
                string sFields = sViewColumns + (sFieldName.Length > 0 ? "," + sFieldName : string.Empty);
                if (oNucleus_WBS.GetWBSDetails(iWBS_ID, sFields.Split(','), bView, ref oDs, ref sErr) != 1) throw new Exception(sErr);
                if (oDs.Tables.Count < 2 || oDs.Tables[0].Rows.Count == 0) throw new Exception(WMsg.MsgManager.GetMessage("M_2542"));

                oDs.Tables[0].TableName = "HEADER";
                oDs.Tables[1].TableName = "TASKS";
                DataTable oDt = oDs.Tables["TASKS"];
                if (!bView) oDt.PrimaryKey = new DataColumn[] { oDt.Columns["TASK_ID"] };
                foreach (string sCol in new[] { "ROW_STATUS", "ERROR", "DOC_TASK" })
                    if (!oDt.Columns.Contains(sCol)) oDt.Columns.Add(sCol, typeof(string));
                foreach (DataRow oRow in oDt.Rows)
                {
                    oRow["ROW_STATUS"] = "O";
                    if (oDt.Columns.Contains("IS_DOCUMENTTASK")) oRow["DOC_TASK"] = oRow["IS_DOCUMENTTASK"].ToString() == "1" ? "Yes" : "No";
                }
                oDs.AcceptChanges();
                oDsTasks = oDs;
                oDsWBSOriginal = oDsTasks.Copy();
                ShowHeader(oDs.Tables["HEADER"].Rows[0]);

                // View 8 lists the summary tasks (WBS levels) only, view 9 the leaf tasks only.
                oDt.DefaultView.RowFilter = iViewType == 8 && oDt.Columns.Contains("IS_SUMMARY") ? "IS_SUMMARY = 1"
                    : iViewType == 9 && oDt.Columns.Contains("IS_SUMMARY") ? "IS_SUMMARY = 0" : string.Empty;
                oDt.DefaultView.Sort = oDt.Columns.Contains("SLNO") ? "SLNO" : string.Empty;
                EnableDisableEvents(false);
                xtlTasks.KeyFieldName = "TASK_ID";
                xtlTasks.ParentFieldName = "PARENT_ID";
                xtlTasks.DataSource = oDt.DefaultView;
                grdTasks.DataSource = oDt.DefaultView;
                EnableDisableEvents(true);
                eOperationMode = Convert.ToInt32(txtIssueStatus.Tag) == 2 || !bEdit_Wbs_Permission ? OperationMode.Locked : OperationMode.Edit;
                tsmFind.Enabled = oDt.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "DisplayWBSDetails", this.Name, "WorkBreakdown"); }
                catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Shows the WBS header (code, name, order, revision, status, project dates and percentage) in the info panel and the ribbon.</summary>
        private void ShowHeader(DataRow oHeader)
        {
            Func<string, string> Value = s => oHeader.Table.Columns.Contains(s) ? oHeader[s].ToString() : string.Empty;
            int iStatus = oTools.ConvertToInt(Value("STATUS"));
            iOrderId = oTools.ConvertToInt(Value("ORDER_ID"));
            sOrderNo = Value("ORDER_NO");
            txtWBSCode.Text = Value("WBS_REF_NO");
            txtWBSCode.Tag = iWBS_ID;
            txtWBSCode2.Text = Value("WBS_REF_NO");
            txtWBSName.Text = txtName.Text = Value("WBS_NAME");
            txtOrderNo.Text = sOrderNo;
            txtOrderNo.Tag = iOrderId;
            txtOrderName.Text = Value("ORDER_DESCRIPTION");
            txtIssueLevel.Text = Value("WBS_REVNO").Length > 0 ? Value("WBS_REVNO") : "0";
            txtIssueStatus.Tag = iStatus;
            txtIssueStatus.Text = iStatus == 2 ? "Approved" : iStatus == 1 ? "Baselined" : "Open";
            txtWbsrevisedon.Text = Value("REVISED_ON");
            txtRevisedBy.Text = Value("APPROVED_BY");
            txtReviseReason.Text = Value("REMARKS");
            DateTime dtStart, dtEnd;
            bool bEnd = DateTime.TryParse(Value("END_DATE"), out dtEnd);
            txtProjectEnd.Text = bEnd ? dtEnd.ToString(oTools.sLocalDateFormat) : string.Empty;
            txtProjectDuration.Text = bEnd && DateTime.TryParse(Value("START_DATE"), out dtStart) ? ((dtEnd - dtStart).Days + 1).ToString() : string.Empty;
            decimal dPercent;
            bsiPercentage.Caption = decimal.TryParse(Value("PERCENT_COMPLETED"), out dPercent) ? Math.Round(dPercent, iDecimalPercentageValue, MidpointRounding.ToEven) + " %" : string.Empty;
        }

        /// <summary>
        /// Collects the fields the task views show (every column of the tree and of the grid) into
        /// sViewColumns, with the fields the window itself works with.
        /// </summary>
        private void ReadVisibleColumns()
        {
            List<string> lFields = new List<string> { "TASK_ID", "TASK_REVNO", "WBS_ID", "ORDER_ID", "PARENT_ID", "SLNO", "TASK_LEVEL",
                "TASK_NAME", "STATUS", "IS_SUMMARY", "IS_DOCUMENTTASK", "GENO_KEY", "DOC_GENO_KEY", "PART_GENO_KEY", "WF_TEAM_ID",
                "CAN_VIEW", "CAN_EDIT", "ROW_STATUS", "SCHEDULE_VIOLATED", "PERCENT_COMPLETED", "CUST_WEIGHTAGE", "CONTRIBUTION_TO_PROJECT",
                "EDIT_ACTUAL", "SYSTEM_ID", "AREACODE_ID", "HAS_DOCUMENT", "IS_CHECKEDOUT", "CONSTRAINT_START", "CONSTRAINT_FINISH", "CONSTRAINT_CREATED_BY",
                "EXTERNAL_APPLINK_ID", "RULE_SET_ID", "GUIDED_UNGUIDED" };
            foreach (TreeListColumn oCol in xtlTasks.Columns) lFields.Add(oCol.FieldName);
            foreach (GridColumn oCol in gvTasks.Columns) lFields.Add(oCol.FieldName);
            sViewColumns = string.Join(",", lFields.Where(s => !string.IsNullOrEmpty(s) && s != "ERROR" && s != "DOC_TASK" && !s.Contains("("))
                .Distinct(StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>Shows the header again after the task details changed the WBS (DisplayHeaderInfoEvent).</summary>
        private void DisplayHeader()
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            try
            {
                if (iWBS_ID <= 0) return;
                if (oNucleus_WBS.GetWBSDetails(iWBS_ID, new[] { "TASK_ID" }, false, ref oDs, ref sErr) == 1 && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    ShowHeader(oDs.Tables[0].Rows[0]);
                    if (oDsTasks.Tables.Contains("HEADER"))
                    {
                        oDsTasks.Tables["HEADER"].Clear();
                        oDsTasks.Tables["HEADER"].Merge(oDs.Tables[0], false, MissingSchemaAction.Ignore);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs one of the window's operations by name: Refresh / DisplayWBSDetails (reload),
        /// TraceTreeListOnlySchDates, DeleteWBS, Indent, Outdent, MoveUp, MoveDown, Paste, PasteSpecial.
        /// </summary>
        private void ExecuteFunction(string sFunction)
        {
            switch (sFunction)
            {
                case "Refresh":
                case "DisplayWBSDetails":
                    DisplayWBSDetails();
                    break;
                case "TraceTreeListOnlySchDates":
                    TraceTreeListOnlySchDates();
                    break;
                case "DeleteWBS":
                    DeleteWBS();
                    break;
                case "Indent":
                case "Outdent":
                case "MoveUp":
                case "MoveDown":
                    MoveTask(sFunction);
                    break;
                case "Paste":
                    PasteTask();
                    break;
                case "PasteSpecial":
                    PasteSpecial();
                    break;
            }
        }

        /// <summary>Deletes the open WBS with its tasks (Nucleus ManageWBS) and clears the window.</summary>
        private void DeleteWBS()
        {
            DataSet oDs;
            string sErr = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (new WBSTools(ref oTools).Nucleus_DeleteWBS(iWBS_ID, out oDs, ref sErr) != 1) throw new Exception(sErr);
                ClearWbsAndRefreshExplorer();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Empties the window: no WBS, no tasks, empty header, and the recent list kept.</summary>
        private void ClearWBS()
        {
            iWBS_ID = 0;
            iOrderId = 0;
            sOrderNo = string.Empty;
            eOperationMode = OperationMode.None;
            oDsTasks = new DataSet();
            oDsWBSOriginal = new DataSet();
            EnableDisableEvents(false);
            xtlTasks.DataSource = null;
            grdTasks.DataSource = null;
            EnableDisableEvents(true);
            foreach (TextBox oText in new[] { txtWBSCode, txtWBSCode2, txtWBSName, txtName, txtOrderNo, txtOrderName, txtIssueLevel,
                txtIssueStatus, txtProjectDuration, txtProjectEnd, txtWbsrevisedon, txtRevisedBy, txtReviseReason, txtPlannedProgress })
            {
                oText.Text = string.Empty;
                oText.Tag = null;
            }
            bsiPercentage.Caption = string.Empty;
            lstExpTaskId.Clear();
            iSelTasks = null;
            iSelectedTask = 0;
            ClearTaskSearch();
            SaveAndUpdate_RecentList(-1);
        }

        /// <summary>Clears the window after its WBS was deleted and gives it back its plain title.</summary>
        private void ClearWbsAndRefreshExplorer()
        {
            ClearWBS();
            this.Text = "Work Breakdown Structure";
            this.Tag = this.Text;
            Shared.UIOperations.Rename(this.Text, this);
        }

        /// <summary>
        /// Closes the open WBS before another is created or opened: pending edits of the focused row are
        /// saved first. Returns 1 when the window is free, 0 when the user keeps the WBS.
        /// </summary>
        private int CloseOpenedWBS()
        {
            if (iWBS_ID <= 0) return 1;
            if (oDsTasks != null && oDsTasks.Tables.Contains("TASKS") && oDsTasks.Tables["TASKS"].Columns.Contains("ROW_STATUS")
                && oDsTasks.Tables["TASKS"].Select("ROW_STATUS <> 'O'").Length > 0)
            {
                DialogResult oAnswer = MessageBox.Show("Save the changes made to the open WBS?", oTools.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (oAnswer == DialogResult.Cancel) return 0;
                if (oAnswer == DialogResult.Yes && !ValidateAndSaveFocusedTask(this)) return 0;
            }
            ClearWBS();
            return 1;
        }

        /// <summary>Closes the window.</summary>
        private void CloseWindow()
        {
            this.Close();
        }

        /// <summary>Creates a new WBS (frmWBSDetails) and opens it in this window.</summary>
        private void ShowCreateNewWbs()
        {
            int iNewId = 0;
            string sErr = string.Empty;
            if (new WBSTools(ref oTools).Create_WBS(ref iNewId, ref sErr) != 1) throw new Exception(sErr);
            if (iNewId > 0) OpenWBS(iNewId);
        }

        /// <summary>Lets the user pick a WBS (common WBS search) and opens it in this window.</summary>
        private void ShowSearchWBS()
        {
            DataSet oDs = new DataSet();
            string sTables = string.Empty, sErr = string.Empty;
            if (new Search.CommomSearch(ref oTools).Get_WBS(ref oDs, false, ref sTables, ref sErr) != 1)
            {
                if (sErr.Length > 0) throw new Exception(sErr);
                return;
            }
            DataRow[] aPicked = oDs == null || oDs.Tables.Count == 0 ? new DataRow[0] : oDs.Tables[0].Select("ICHK = 1");
            if (aPicked.Length == 0) return;
            int iId = oTools.ConvertToInt(aPicked[0]["WBS_ID"].ToString());
            if (iId > 0) OpenWBS(iId);
        }

        /// <summary>Shows WBS viWBSID in this window, names the window after it and records it in the recent list.</summary>
        private void OpenWBS(int viWBSID)
        {
            string sErr = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                iWBS_ID = viWBSID;
                bEdit_Wbs_Permission = new WSecurity.CSecurity(ref oTools).SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WorkBreakDown, iWBS_ID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref sEditWBSPermissionMsg);
                SetCurrentViewLayout();
                DisplayWBSDetails();
                this.Text = "WBS-" + txtWBSCode.Text;
                this.Tag = this.Text;
                Shared.UIOperations.Rename(this.Text, this);
                SaveAndUpdate_RecentList(iWBS_ID);
                FillFilterColumns();
                ActivateTaskSearch();
                UpdateWBSPercentageAsyn();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Keeps the window settings read by frmWBS_Load (ribbon state, quick access toolbar, task
        /// details splitter) and closes the windows this one opened.
        /// </summary>
        private void frmWBSMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                string sDir = oTools.LocalUserAppDataPath + @"\Cache\";
                Directory.CreateDirectory(sDir);
                DataSet oDs = new DataSet();
                DataTable oDt = oDs.Tables.Add("FormSize");
                foreach (string sCol in new[] { "user", "expand", "toolbar", "distance", "tab" }) oDt.Columns.Add(sCol, typeof(string));
                string sToolbar = rcWBS.ToolbarLocation == DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Above ? "above"
                    : rcWBS.ToolbarLocation == DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Below ? "below"
                    : rcWBS.ToolbarLocation == DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Default ? WMsg.MsgManager.GetCaptions("M_8359") : "hidden";
                oDt.Rows.Add(oTools.LoginName, rcWBS.Minimized ? "false" : "true", sToolbar, iSelectedtabsplitterdistance.ToString(), iSelectedtabno.ToString());
                oDs.WriteXml(sDir + oTools.LoginName + "_wbsmainformsize.xml");
                rcWBS.Toolbar.SaveLayoutToXml(Application.StartupPath + "\\WBS_QuickAccessToolbar.xml");
            }
            catch
            {
            }
            finally
            {
                bControlsDisposed = true;
                if (oTaskDetailsInfo != null && !oTaskDetailsInfo.IsDisposed) oTaskDetailsInfo.Close();
                if (oView != null && !oView.IsDisposed) oView.Close();
            }
        }

        /// <summary>Switches the focus and selection handlers of the active task view off (false) or back on.</summary>
        private void EnableDisableEvents(bool bEnable)
        {
            EnableDisableWbsEvents(bEnable, 0);
        }

        #endregion

        #region Views

        /// <summary>Reads the saved WBS views of the user (OBJECT_VIEWS, object type 6) and the user's default view of this WBS.</summary>
        private void LoadViewDetails()
        {
            string sErr = string.Empty;
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            if (oUtilities.GetViewDetails(ref oDsCurrentViewDetails, iViewType, 6, 0, iWBS_ID, 0, ref sErr, -1) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                throw new Exception(sErr);
        }

        /// <summary>Lists the saved views after the built-in ones in the view gallery.</summary>
        private void FillGalleryItems(DataSet oDsViews)
        {
            DevExpress.XtraBars.Ribbon.GalleryItemCollection oItems = gddView.Gallery.Groups[0].Items;
            for (int i = oItems.Count - 1; i >= 0; i--)
                if (oTools.ConvertToInt(Convert.ToString(oItems[i].Tag)) > 0) oItems.RemoveAt(i);
            if (oDsViews == null || oDsViews.Tables.Count == 0) return;
            HashSet<string> oHidden = HiddenViews();
            foreach (DataRow oRow in oDsViews.Tables[0].Rows)
            {
                if (oHidden.Contains(oRow["VIEW_ID"].ToString())) continue;
                DevExpress.XtraBars.Ribbon.GalleryItem oItem = new DevExpress.XtraBars.Ribbon.GalleryItem();
                oItem.Caption = oRow["VIEW_NAME"].ToString();
                oItem.Tag = oRow["VIEW_ID"].ToString();
                oItem.ImageIndex = oRow["ACCESSIBILITY"].ToString() == "1" ? 7 : 6;
                oItem.Checked = oTools.ConvertToInt(oRow["VIEW_ID"].ToString()) == iApplythisViewID;
                oItems.Add(oItem);
            }
        }

        /// <summary>Reads the saved views again and refreshes the gallery.</summary>
        private void FetchViewsAndFillGallery()
        {
            try
            {
                LoadViewDetails();
                FillGalleryItems(oDsCurrentViewDetails);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "FetchViewsAndFillGallery", this.Name, "WorkBreakdown"); }
                catch { }
            }
        }

        /// <summary>Shows the WBS in the user's default view of it, or in the normal (tree) view when there is none.</summary>
        private void Get_DefaultView()
        {
            FetchViewsAndFillGallery();
            int iDefault = 0;
            if (oDsCurrentViewDetails != null && oDsCurrentViewDetails.Tables.Count > 1 && oDsCurrentViewDetails.Tables[1].Rows.Count > 0)
                iDefault = oTools.ConvertToInt(oDsCurrentViewDetails.Tables[1].Rows[0]["DEFAULT_VIEW_ID"].ToString());
            if (iDefault > 0) ApplySavedView(iDefault);
            else ApplyBuiltInView(-1);
        }

        /// <summary>
        /// Shows a built-in view of the gallery: -6 the default grid layout, -1 the normal tree, -2 the
        /// advanced tree, -4 advanced grouped, -5 resource grouped, -7 WBS levels only, -8 tasks only.
        /// </summary>
        private void ApplyBuiltInView(int iView)
        {
            iApplythisViewID = 0;
            switch (iView)
            {
                case -6: DefaultView(); break;
                case -2: AdvancedNormalView(); break;
                case -4: AdvancedGroupView(); break;
                case -5: ResourceGroupedView(); break;
                default:
                    iViewType = iView == -7 ? 8 : iView == -8 ? 9 : 0;
                    iActiveView = (int)Enumerators.WorkBreakdown.WBSView.treeView;
                    iAdvancedView = 0;
                    iViewFileId = -1;
                    SetCurrentViewLayout();
                    DisplayWBSDetails();
                    FillFilterColumns();
                    break;
            }
            EnableButtons();
        }

        /// <summary>Shows a saved view: its layout file (the tree or the grid by VIEW_TYPE) over the WBS.</summary>
        private void ApplySavedView(int iViewId)
        {
            DataRow[] oRows = oDsCurrentViewDetails.Tables[0].Select("VIEW_ID = " + iViewId);
            if (oRows.Length == 0) { ApplyBuiltInView(-1); return; }
            iApplythisViewID = iViewId;
            iCurrentViewID = iViewId;
            iActiveView = oTools.ConvertToInt(oRows[0]["VIEW_TYPE"].ToString()) == 1 ? 1 : 0;
            iAdvancedView = iActiveView;
            iViewFileId = oTools.ConvertToInt(oRows[0]["FILE_ID"].ToString());
            if (iViewFileId > 0)
            {
                string sErr = string.Empty;
                string sFile = oTools.LocalUserAppDataPath + "\\Cache\\CurrentView.xml";
                if (File.Exists(sFile)) File.Delete(sFile);
                if (new Utilities.DocumentTools(ref oTools).Copy_File(iViewFileId, ref sFile, ref sErr) < 1) iViewFileId = -1;
            }
            SetCurrentViewLayout();
            DisplayWBSDetails();
            FillFilterColumns();
            EnableButtons();
            foreach (DevExpress.XtraBars.Ribbon.GalleryItem oItem in gddView.Gallery.Groups[0].Items)
                oItem.Checked = Convert.ToString(oItem.Tag) == iViewId.ToString();
        }

        /// <summary>
        /// Shows the active view (tree or grid) and lays it out from the view file in the cache when
        /// the applied view has one.
        /// </summary>
        private void SetCurrentViewLayout()
        {
            bool bGrid = iActiveView == 1;
            grdTasks.Visible = bGrid;
            xtlTasks.Visible = !bGrid;
            if (bGrid) { grdTasks.Dock = DockStyle.Fill; grdTasks.BringToFront(); }
            else { xtlTasks.Dock = DockStyle.Fill; xtlTasks.BringToFront(); }
            string sFile = oTools.LocalUserAppDataPath + "\\Cache\\CurrentView.xml";
            if (iViewFileId > 0 && File.Exists(sFile))
            {
                if (bGrid) gvTasks.RestoreLayoutFromXml(sFile);
                else xtlTasks.RestoreLayoutFromXml(sFile);
                sViewColumns = string.Empty;
            }
        }

        /// <summary>Keeps the view data after the tree was traced: the compared copy and the bound source.</summary>
        private void SetCurrentViewData()
        {
            if (oDsTasks == null || !oDsTasks.Tables.Contains("TASKS")) return;
            oDsWBSOriginal = oDsTasks.Copy();
            if (iActiveView == 1) gvTasks.RefreshData();
            else xtlTasks.RefreshDataSource();
        }

        /// <summary>Saves the layout of the active view as a view of the user (Utilities.frmSaveView). bStatus tells whether one was saved.</summary>
        private void SaveViews(ref bool bStatus)
        {
            string sFile = oTools.LocalUserAppDataPath + "\\Cache\\CurrentView.xml";
            if (iActiveView == 1) gvTasks.SaveLayoutToXml(sFile);
            else xtlTasks.SaveLayoutToXml(sFile);
            oSaveView = new Utilities.frmSaveView(ref oTools, iActiveView, sFile, 6, iAdvancedView);
            oSaveView.iViewType = iViewType;
            oSaveView.ObjectId = iWBS_ID;
            bStatus = oSaveView.ShowDialog() == DialogResult.OK;
        }

        /// <summary>File (per user) of the saved views the gallery does not list.</summary>
        private string HiddenViewsFile
        {
            get { return oTools.LocalUserAppDataPath + "\\Cache\\" + oTools.LoginName + "_wbshiddenviews.txt"; }
        }

        /// <summary>Ids of the saved views the user hid from the gallery.</summary>
        private HashSet<string> HiddenViews()
        {
            try { return File.Exists(HiddenViewsFile) ? new HashSet<string>(File.ReadAllLines(HiddenViewsFile)) : new HashSet<string>(); }
            catch { return new HashSet<string>(); }
        }

        /// <summary>Lets the user choose which saved views the gallery lists. bStatus tells whether the choice was kept.</summary>
        private void HideUnhideView(ref bool bStatus)
        {
            if (oDsCurrentViewDetails == null || oDsCurrentViewDetails.Tables.Count == 0 || oDsCurrentViewDetails.Tables[0].Rows.Count == 0) return;
            DataTable oDt = oDsCurrentViewDetails.Tables[0];
            HashSet<string> oHidden = HiddenViews();
            using (Form oForm = new Form { Text = oTools.ApplicationName, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(320, 300), MinimizeBox = false, ShowInTaskbar = false })
            {
                CheckedListBox clbViews = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                Button btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                foreach (DataRow oRow in oDt.Rows)
                    clbViews.Items.Add(oRow["VIEW_NAME"].ToString(), !oHidden.Contains(oRow["VIEW_ID"].ToString()));
                oForm.Controls.Add(clbViews);
                oForm.Controls.Add(btnOK);
                oForm.AcceptButton = btnOK;
                if (oForm.ShowDialog(this) != DialogResult.OK) return;
                List<string> lHidden = new List<string>();
                for (int i = 0; i < oDt.Rows.Count; i++)
                    if (!clbViews.GetItemChecked(i)) lHidden.Add(oDt.Rows[i]["VIEW_ID"].ToString());
                Directory.CreateDirectory(oTools.LocalUserAppDataPath + "\\Cache");
                File.WriteAllLines(HiddenViewsFile, lHidden.ToArray());
                bStatus = true;
            }
        }

        #endregion
    }
}
