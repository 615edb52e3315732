/*
 * Ribbon items, the task context menu, the find bar and the task grid of the main WBS window are
 * wired to the form's operations here. Most handlers hand their work to RunCommand as a delegate,
 * so an exception from any of them is shown to the user, logged under the handler's name, and the
 * cursor is reset. The shared helpers (OpenGridTaskDetails, UpdateTaskDates, ReassignTasks,
 * ShowNotifications, PublishToSharePoint and others) first check that a WBS is open or that the
 * user may change it, then collect the selected tasks before opening a dialog. Grid events keep
 * the selection, focus, row colours and cell editing in step with the WBS state held in form
 * fields such as iWBS_ID, bEdit_Wbs_Permission and txtIssueStatus.Tag.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        #region Helpers of the handlers

        /// <summary>Runs a menu or ribbon command, showing and logging what goes wrong.</summary>
        private void RunCommand(string sCommand, Action oCommand)
        {
            try
            {
                // Helpers that reject input by throwing an Exception with a message, such as
                // ReassignTasks, rely on this wrapper to show that message to the user.
                oCommand();
            }
            catch (Exception ex)
            {
                // An exception with an empty message is logged without any box being shown.
                if (ex.Message.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // A failure while logging is swallowed, so the handler never raises a second
                // exception out of its own error handling.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, sCommand, this.Name, "WorkBreakdown"); }
                catch { }
            }
            finally
            {
                // Runs on success and failure alike, so a command that set a wait cursor never
                // leaves it on.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Opens the task details of a grid row (a double click or the grid's context menu).</summary>
        private void OpenGridTaskDetails(int iRowHandle)
        {
            DataRow oRow = gvTasks.GetDataRow(iRowHandle);
            // Rows whose ROW_STATUS is "A" never open, and neither does a row when the focused
            // task cannot first be validated and saved.
            if (oRow == null || oRow["ROW_STATUS"].ToString() == "A" || !ValidateAndSaveFocusedTask(gvTasks)) return;
            iRowSelect = iRowHandle;
            // An unset Tag converts to 0. A new or locked WBS, or issue status 2, opens the task's
            // properties; every other state opens the package view.
            frmTaskDetails.OperationMode eMode = eOperationMode == OperationMode.New || eOperationMode == OperationMode.Locked || Convert.ToInt32(txtIssueStatus.Tag) == 2
                ? frmTaskDetails.OperationMode.Properties : frmTaskDetails.OperationMode.Package;
            ShowTaskDetails_Properties(0, oTools.ConvertToInt(oRow["TASK_ID"].ToString()), oTools.ConvertToInt(oRow["IS_SUMMARY"].ToString()), iOrderId,
                oTools.ConvertToInt(oRow["TASK_LEVEL"].ToString()), (int)WBSFormName.External, eMode);
        }

        /// <summary>Sets the plan (1), forecast (2) or actual (3) dates and progress of the selected tasks together (frmUpdateSchDateAndActualPercentage).</summary>
        private void UpdateTaskDates(UpdateOptions_Operation eOperation)
        {
            // The check passes true here, while ShowNotifications passes false to the same check.
            if (!CanChangeWBS(true)) return;
            DataSet oDs = SelectedTasksOrWarn();
            if (oDs == null) return;
            frmUpdateSchDateAndActualPercentage oUpdate = new frmUpdateSchDateAndActualPercentage(ref oTools, (int)eOperation, oDs.Tables[0]);
            oUpdate.ShowDialog(this);
            // The WBS is reloaded only when the dialog reports a successful update; a cancelled
            // dialog leaves the grid unchanged.
            if (oUpdate.IsUpdateSuccess) RefreshWBS();
        }

        /// <summary>Distributes the progress curve of the selected tasks (frmBetaDistribution).</summary>
        private void ShowBetaDistribution()
        {
            if (!CanChangeWBS(true)) return;
            DataSet oDs = SelectedTasksOrWarn();
            if (oDs == null) return;
            frmBetaDistribution oBeta = new frmBetaDistribution(ref oTools);
            oBeta.oDsTasks = oDs;
            oBeta.ShowDialog(this);
            // Unlike UpdateTaskDates, the WBS is reloaded after every close of the dialog,
            // whatever the user chose.
            RefreshWBS();
        }

        /// <summary>Hands the selected tasks to other resources: one task through its workflow's reassign window, several in bulk.</summary>
        private void ReassignTasks()
        {
            string sMsg = string.Empty;
            DataSet oDs = SelectedTasksOrWarn();
            if (oDs == null) return;
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            DataTable oDt = oDs.Tables[0];
            // A single selected task goes through the workflow's reassign window for that task and
            // its GENO_KEY; anything more uses the bulk path below.
            if (oDt.Rows.Count == 1)
            {
                // A negative result becomes an exception carrying sMsg, and RunCommand then shows
                // it.
                if (oWF.ShowReassignResources(oTools.LoginName, oTools.ConvertToInt(oDt.Rows[0]["TASK_ID"].ToString()), oTools.ConvertToInt(oDt.Rows[0]["GENO_KEY"].ToString()),
                    Shared.Enumerators.ObjectType.WBT, ref sMsg) < 0) throw new Exception(sMsg);
                return;
            }
            // The bulk call takes a two-column table of task id and name, one row per selected
            // task, with "TSK" as the object type.
            DataTable oObjects = new DataTable();
            oObjects.Columns.Add("OBJECT_ID", typeof(int));
            oObjects.Columns.Add("OBJECT_NAME", typeof(string));
            foreach (DataRow oRow in oDt.Rows) oObjects.Rows.Add(oTools.ConvertToInt(oRow["TASK_ID"].ToString()), oRow["TASK_NAME"].ToString());
            // A negative result with an empty message passes without any error being shown.
            if (oWF.BulkReassign(oObjects, "TSK", ref sMsg) < 0 && sMsg.Length > 0) throw new Exception(sMsg);
        }

        /// <summary>Opens the notification subscriptions of the selected tasks (frmNotification), or of their genealogy with bGenealogy.</summary>
        private void ShowNotifications(bool bGenealogy)
        {
            if (!CanChangeWBS(false)) return;
            DataTable oDt = SelectedTaskRows();
            // An empty selection shows message M_3327 and opens nothing.
            if (oDt.Rows.Count == 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3327"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            int[] aIds = oDt.Rows.Cast<DataRow>().Select(r => oTools.ConvertToInt(r["TASK_ID"].ToString())).ToArray();
            // In genealogy mode only the first selected row's GENO_KEY is passed; otherwise every
            // selected task id goes in, and the first argument is true when there are two or more.
            frmNotification oNotify = bGenealogy ? new frmNotification(ref oTools, oTools.ConvertToInt(oDt.Rows[0]["GENO_KEY"].ToString()))
                : new frmNotification(aIds.Length > 1, ref oTools, iOrderId, aIds, iWBS_ID, txtWBSCode.Text, 0);
            oNotify.ShowDialog(this);
        }

        /// <summary>
        /// Publishes the tasks to the SharePoint task list of the site in the settings (Lists.asmx
        /// UpdateListItems): title, start and due date, and percent complete of each task.
        /// </summary>
        private void PublishToSharePoint()
        {
            // Without an open WBS (id 0 or less), message M_2542 is shown and nothing is sent.
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Runs ahead of every read of the site URL, list name and credential fields below.
            ReadConfigrationFile();
            // Dates that do not parse become an empty string. A parsed value is written in the
            // fixed pattern with a literal T and Z.
            Func<object, string> Date = o => { DateTime dt; return DateTime.TryParse(Convert.ToString(o), out dt) ? dt.ToString("yyyy-MM-ddTHH:mm:ssZ") : string.Empty; };
            StringBuilder sbBatch = new StringBuilder("<Batch OnError=\"Continue\">");
            // Counts the Method elements, numbering them from 1; the final message reports the
            // same count.
            int iMethod = 0;
            // Tasks are sent in SLNO order, one New command per row.
            foreach (DataRow oRow in oDsTasks.Tables["TASKS"].Select("", "SLNO"))
            {
                decimal dPct;
                // When PERCENT_COMPLETED does not parse, dPct stays 0, so the field is written as
                // 0.
                decimal.TryParse(oRow["PERCENT_COMPLETED"].ToString(), out dPct);
                sbBatch.Append("<Method ID=\"").Append(++iMethod).Append("\" Cmd=\"New\"><Field Name=\"Title\">").Append(WebUtility.HtmlEncode(oRow["TASK_NAME"].ToString()))
                    .Append("</Field><Field Name=\"StartDate\">").Append(Date(oRow["PLAN_START_DATE"])).Append("</Field><Field Name=\"DueDate\">")
                    .Append(Date(oRow["PLAN_FINISH_DATE"])).Append("</Field><Field Name=\"PercentComplete\">")
                    .Append((dPct / 100).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append("</Field></Method>");
            }
            string sBody = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<UpdateListItems xmlns=\"http://schemas.microsoft.com/sharepoint/soap/\"><listName>" + WebUtility.HtmlEncode(sTasksList) + "</listName><updates>"
                + sbBatch.Append("</Batch>") + "</updates></UpdateListItems></soap:Body></soap:Envelope>";
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(sSharepointURL.TrimEnd('/') + sServiceString);
            oRequest.Method = "POST";
            oRequest.ContentType = "text/xml; charset=utf-8";
            oRequest.Headers.Add("SOAPAction", "http://schemas.microsoft.com/sharepoint/soap/UpdateListItems");
            // With a user name set, explicit credentials including the domain are used; otherwise
            // the request goes out as the logged-on Windows user.
            oRequest.Credentials = sSharepointUserName.Length > 0 ? new NetworkCredential(sSharepointUserName, sSharepointPsssword, sDomainName) : CredentialCache.DefaultCredentials;
            byte[] aBody = Encoding.UTF8.GetBytes(sBody);
            using (Stream oStream = oRequest.GetRequestStream()) oStream.Write(aBody, 0, aBody.Length);
            // The response body is not read. GetResponse throws on an error status, and RunCommand
            // then shows the message.
            using (WebResponse oResponse = oRequest.GetResponse()) { }
            MessageBox.Show(iMethod + " tasks published to " + sTasksList + ".", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Reacts when the grid's customization form closes: the column jump list follows the shown columns.</summary>
        private void gvTasks_HideCustomizationForm(object sender, EventArgs e)
        {
            // Refilling here lets columns shown or hidden in the customization form appear in the
            // jump list.
            FillFilterColumns();
        }

        #endregion

        #region Ribbon: WBS and views

        /// <summary>
        /// Minimize and restore only change the window state and are not wrapped in RunCommand.
        /// </summary>
        private void bbiCloseWindow_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiCloseWindow_ItemClick", CloseWindow); }
        private void bbiMinimize_ItemClick(object sender, ItemClickEventArgs e) { WindowState = FormWindowState.Minimized; }
        private void bbiRestore_ItemClick(object sender, ItemClickEventArgs e) { WindowState = FormWindowState.Normal; }
        private void bbiReviseHistory_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiReviseHistory_ItemClick", ShowRevisionHistory); }
        private void bbiLegends_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiLegends_ItemClick", ShowLegends); }
        private void bbiAllTasks_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiAllTasks_ItemClick", () => MicroScheduleTasks(true)); }
        private void bbiSelectedTasks_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiSelectedTasks_ItemClick", () => MicroScheduleTasks(false)); }
        private void bbiApplyCurrView_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiApplyCurrView_ItemClick", ApplythisViewAllWBS); }
        private void bbiDispTaskRel_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiDispTaskRel_ItemClick", DisplayTaskRelations); }
        private void btnPublish_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("btnPublish_ItemClick", PublishToSharePoint); }

        private void bbiEVMSdetails_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The button's Down state is read at the moment of the click, so pressing the toggle
            // shows the EVMS columns and releasing it hides them.
            RunCommand("bbiEVMSdetails_ItemClick", () => ShowEVMSColumns(bbiEVMSdetails.Down));
        }

        private void bbiChooseCols_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunCommand("bbiChooseCols_ItemClick", () =>
            {
                // Does nothing when no WBS is open or the task table has not been loaded.
                if (iWBS_ID <= 0 || !oDsTasks.Tables.Contains("TASKS")) return;
                string sErr = string.Empty;
                // Custom properties are fetched only when they are missing or hold fewer than
                // three tables. An error text that comes back is not checked.
                if (oDsCustomProperties == null || oDsCustomProperties.Tables.Count < 3) GetCustomProperties(ref oDsCustomProperties, ref sErr);
                frmSelectColum oSelect = new frmSelectColum(ref oTools, oDsTasks.Tables["TASKS"], oDsCustomProperties);
                oSelect.ShowDialog(this);
                // The chosen columns are applied only when the dialog reports a column choice.
                if (oSelect.bIsColumns) CustomizationColumns(oSelect.sSelectedColumns);
            });
        }

        private void bbiCustTabs_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunCommand("bbiCustTabs_ItemClick", () =>
            {
                frmCustomiseTabs oTabs = new frmCustomiseTabs(ref oTools);
                oTabs.iWBS_ID = iWBS_ID;
                oTabs.iCallFromWBSTask = 1;
                oTabs.ShowDialog(this);
                // The cached tabs table is cleared only when the dialog reports changes to the
                // tabs.
                if (oTabs.bCustomTabUpdates) oDtCustomiseTabs = null;
            });
        }

        private void bbiValidateRules_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunCommand("bbiValidateRules_ItemClick", () =>
            {
                if (iWBS_ID <= 0) { MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                DataSet oDs = new DataSet();
                // Rules are checked for the whole open WBS. A null, tableless or empty result
                // counts as every task passing.
                new WBSTools(ref oTools).ValidateRules(ref oDs, iWBS_ID, 0);
                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                    MessageBox.Show("The progress rules of all tasks are in order.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    new frmValidateRules(ref oTools, oDs, iWBS_ID, iOrderId).ShowDialog(this);
            });
        }

        private void gddView_GalleryItemClick(object sender, DevExpress.XtraBars.Ribbon.GalleryItemClickEventArgs e)
        {
            RunCommand("gddView_GalleryItemClick", () =>
            {
                // Without an open WBS or a clicked item nothing happens, and the gallery checks
                // stay as they were.
                if (e.Item == null || iWBS_ID <= 0) return;
                if (!ValidateAndSaveFocusedTask(sender)) return;
                // The gallery item's Tag holds the view number. Positive numbers are saved views;
                // zero and negatives go to the built-in views.
                int iView = oTools.ConvertToInt(Convert.ToString(e.Item.Tag, System.Globalization.CultureInfo.InvariantCulture));
                // Exactly one item in the first gallery group ends up checked: the clicked one.
                foreach (DevExpress.XtraBars.Ribbon.GalleryItem oItem in gddView.Gallery.Groups[0].Items) oItem.Checked = oItem == e.Item;
                if (iView > 0) ApplySavedView(iView);
                else ApplyBuiltInView(iView);
                // The find bar is reset after the view changes, so it offers that view's columns.
                ActivateTaskSearch();
            });
        }

        /// <summary>The home tab's view choice: 0 normal, 1 advanced normal, 2 advanced grouped, 3 resource grouped.</summary>
        private void rpiWBSHomeViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.RadioGroup oGroup = sender as DevExpress.XtraEditors.RadioGroup;
            if (oGroup == null || oGroup.SelectedIndex < 0 || iWBS_ID <= 0) return;
            // Maps the radio index to a built-in view number: 0 to -1, 1 to -2, 2 to -4, 3 to -5.
            int[] aViews = { -1, -2, -4, -5 };
            // Math.Min clamps any index above 3 to the last entry, so an index of 5 still applies
            // view -5.
            RunCommand("rpiWBSHomeViews_SelectedIndexChanged", () => { ApplyBuiltInView(aViews[Math.Min(oGroup.SelectedIndex, aViews.Length - 1)]); ActivateTaskSearch(); });
        }

        /// <summary>The view choice needs an open WBS.</summary>
        private void beiWBSHomeViews_ItemPress(object sender, ItemClickEventArgs e)
        {
            if (iWBS_ID <= 0) MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>After a view is chosen the find bar offers the columns of that view.</summary>
        private void beiWBSHomeViews_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (iWBS_ID > 0) ActivateTaskSearch();
        }

        #endregion

        #region Ribbon: tasks

        private void bbiCreateTask_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiCreateTask_ItemClick", () => AddWBSLevelAndTask(0)); }
        private void bbiBetaDistribution_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiBetaDistribution_ItemClick", ShowBetaDistribution); }
        private void bbiSubsNotify_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiSubsNotify_ItemClick", () => ShowNotifications(false)); }
        private void bbiCreateNotifications_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiCreateNotifications_ItemClick", () => ShowNotifications(false)); }
        private void bbiInheritNotification_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiInheritNotification_ItemClick", () => ShowNotifications(true)); }
        private void bbSendToPersonalFolder_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbSendToPersonalFolder_ItemClick", SendTasksToPersonalFolder); }

        private void bbiAutoInitOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each task command below runs only after CanChangeWBS(true) passes; the true passed
            // to the command itself is part of that call.
            RunCommand("bbiAutoInitOptions_ItemClick", () => { if (CanChangeWBS(true)) AutoInitiationOfTasks(true); });
        }

        private void bbiTaskCreateConst_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunCommand("bbiTaskCreateConst_ItemClick", () => { if (CanChangeWBS(true)) CreateConstraint(true); });
        }

        private void bbiTaskRemConst_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Remove and resolve share one routine and differ only in its mode: 1 removes and 2
            // resolves.
            RunCommand("bbiTaskRemConst_ItemClick", () => { if (CanChangeWBS(true)) RemoveResolveConstraint(true, 1); });
        }

        private void bbiTaskResConst_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunCommand("bbiTaskResConst_ItemClick", () => { if (CanChangeWBS(true)) RemoveResolveConstraint(true, 2); });
        }

        #endregion

        #region Ribbon: import and export

        /// <summary>
        /// The import kinds, paired by handler name, are 0 Excel, 1 MS Project, 2 existing WBS, 3
        /// WBS master and 4 Excel template. Only kind 2 runs through RunCommand here.
        /// </summary>
        private void bbiImport_ItemClick(object sender, ItemClickEventArgs e) { ValidateImportWBS(0); }
        private void bbiImpWBSExcel_ItemClick(object sender, ItemClickEventArgs e) { ValidateImportWBS(0); }
        private void bbiImpWBSMSproj_ItemClick(object sender, ItemClickEventArgs e) { ValidateImportWBS(1); }
        private void bbiImpWBSExist_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiImpWBSExist_ItemClick", () => ValidateImportWBS(2)); }
        private void bbiImpWBSMaster_ItemClick(object sender, ItemClickEventArgs e) { ValidateImportWBS(3); }
        private void bbiImpExcelTemp_ItemClick(object sender, ItemClickEventArgs e) { ValidateImportWBS(4); }
        private void bbiImpExcel_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiImpExcel_ItemClick", () => { if (CanChangeWBS(true)) ShowAddSubTaskFromExcel(); }); }
        /// <summary>
        /// The first flag is true for the sub-task items and false for the whole-WBS items. The
        /// second is true for the MS Project sources. The third, when given, is true for the update
        /// items.
        /// </summary>
        private void bbiImpMSProj_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiImpMSProj_ItemClick", () => TaskLink_ImportFromExcel(true, true)); }
        private void bbiImpSubWBSMaster_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiImpSubWBSMaster_ItemClick", () => { if (CanChangeWBS(true)) ShowSubTasksFromWBSMaster(); }); }
        private void bbiUpdtSubExcel_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiUpdtSubExcel_ItemClick", () => TaskLink_ImportFromExcel(true, false, true)); }
        private void bbiUpdtSubMSproj_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiUpdtSubMSproj_ItemClick", () => TaskLink_ImportFromExcel(true, true, true)); }
        private void bbiUpdtWBSExcel_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiUpdtWBSExcel_ItemClick", () => TaskLink_ImportFromExcel(false, false, true)); }
        private void bbiUpdtWBSMSproj_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiUpdtWBSMSproj_ItemClick", () => TaskLink_ImportFromExcel(false, true, true)); }
        /// <summary>The tasks imported from MS Project plans (EXTERNAL_APPLINK_ID: the stored plan) in frmMSProjectDetails.</summary>
        private void bbiMSProjImpDet_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunCommand("bbiMSProjImpDet_ItemClick", () =>
            {
                if (iWBS_ID <= 0 || !oDsTasks.Tables.Contains("TASKS")) return;
                DataSet oDs = new DataSet();
                // Clone copies only the table's schema. The dialog gets its own rows, imported
                // from the task table, for the linked tasks only.
                oDs.Tables.Add(oDsTasks.Tables["TASKS"].Clone());
                // A task counts as imported when EXTERNAL_APPLINK_ID is not null; rows keep their
                // SLNO order.
                foreach (DataRow oRow in oDsTasks.Tables["TASKS"].Select("EXTERNAL_APPLINK_ID IS NOT NULL", "SLNO")) oDs.Tables[0].ImportRow(oRow);
                new frmMSProjectDetails(ref oDs, ref oTools).ShowDialog(this);
            });
        }

        /// <summary>
        /// The export kinds used are 0 WBS master, 1 WBS Excel, 2 MS Project (three items share
        /// it), 3 and 5 unformatted, and 4 Excel. Only the master export runs through RunCommand.
        /// </summary>
        private void bbiExport_ItemClick(object sender, ItemClickEventArgs e) { ValidateExportWBS(2); }
        private void bbiExpWBSMaster_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiExpWBSMaster_ItemClick", () => ValidateExportWBS(0)); }
        private void bbiExpWBSMSProj_ItemClick(object sender, ItemClickEventArgs e) { ValidateExportWBS(2); }
        private void bbiExpMSproj_ItemClick(object sender, ItemClickEventArgs e) { ValidateExportWBS(2); }
        private void bbiExpWBSExcel_ItemClick(object sender, ItemClickEventArgs e) { ValidateExportWBS(1); }
        private void bbiExpExcel_ItemClick(object sender, ItemClickEventArgs e) { ValidateExportWBS(4); }
        private void bbiExpUnformatExcel_ItemClick(object sender, ItemClickEventArgs e) { ValidateExportWBS(5); }
        private void bbiUnformatExp_ItemClick(object sender, ItemClickEventArgs e) { ValidateExportWBS(3); }
        /// <summary>
        /// One routine exports the active view: false produces HTML, true produces PDF.
        /// </summary>
        private void bbiExpHTML_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiExpHTML_ItemClick", () => ExportActiveView(false)); }
        private void bbiExpToPDF_ItemClick(object sender, ItemClickEventArgs e) { RunCommand("bbiExpToPDF_ItemClick", () => ExportActiveView(true)); }

        private void bbiExpPercentageToMSP_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunCommand("bbiExpPercentageToMSP_ItemClick", () =>
            {
                if (iWBS_ID <= 0) { MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                // sOperation is set before the export starts, so the text is already in place
                // while Export2MSProject runs.
                sOperation = "Exported WBS percentage to MS Project";
                Export2MSProject(true);
            });
        }

        private void bbiGenTemp_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunCommand("bbiGenTemp_ItemClick", () =>
            {
                frmGenerateTemplate oTemplate = new frmGenerateTemplate(ref oTools, (int)Shared.Enumerators.Objects.Task);
                oTemplate.iWbsId = iWBS_ID;
                oTemplate.ShowDialog(this);
                // The template is generated only when the dialog confirms. The chosen-fields table
                // is passed only when column choice is on and the dialog returned a table;
                // otherwise null is passed.
                if (oTemplate.bOk)
                    new ImportWizard.WBSTools(ref oTools) { iOrderID = iOrderId, iWbsID = iWBS_ID, bGenerateTemplate = true }.GenerateTemplate(oTemplate.bBasic, oTemplate.sFilePath,
                        oTemplate.bChooseCols && oTemplate.oDsTemplateFiels.Tables.Count > 0 ? oTemplate.oDsTemplateFiels.Tables[0] : null);
            });
        }

        #endregion

        #region Task context menu and find bar

        private void tsmAdd_Click(object sender, EventArgs e) { RunCommand("tsmAdd_Click", () => ValidateAndAddSubTask(0)); }
        private void tsmInsertTask_Click(object sender, EventArgs e) { RunCommand("tsmInsertTask_Click", () => ValidateAndInsertTask(0)); }
        /// <summary>
        /// Insert takes 0 for the default position and 1 for the After item.
        /// </summary>
        private void tsmInsertAfter_Click(object sender, EventArgs e) { RunCommand("tsmInsertAfter_Click", () => ValidateAndInsertTask(1)); }
        private void tsmDelete_Click(object sender, EventArgs e) { RunCommand("tsmDelete_Click", ValidateAndDelete); }
        private void tsmWorkflow_Click(object sender, EventArgs e) { RunCommand("tsmWorkflow_Click", ValidateAndShowWF); }
        /// <summary>
        /// Both items forward to their ribbon handlers with null event arguments, so those handlers
        /// must not read e.
        /// </summary>
        private void tsmStartWF_Click(object sender, EventArgs e) { bbiStartWrkFlw_ItemClick(sender, null); }
        private void tsmApproveSel_Click(object sender, EventArgs e) { bbiSchedule_ItemClick(sender, null); }
        private void tsmReAssign_Click(object sender, EventArgs e) { RunCommand("tsmReAssign_Click", ReassignTasks); }
        private void tsmSendToPFolder_Click(object sender, EventArgs e) { RunCommand("tsmSendToPFolder_Click", SendTasksToPersonalFolder); }
        private void tsmBetaDistribution_Click(object sender, EventArgs e) { RunCommand("tsmBetaDistribution_Click", ShowBetaDistribution); }
        private void tsmUpdatePlanDate_Click(object sender, EventArgs e) { RunCommand("tsmUpdatePlanDate_Click", () => UpdateTaskDates(UpdateOptions_Operation.PlanDate)); }
        private void tsmUpdateForcasteDate_Click(object sender, EventArgs e) { RunCommand("tsmUpdateForcasteDate_Click", () => UpdateTaskDates(UpdateOptions_Operation.ForecasteDate)); }
        private void tsmUpdateActualDate_Click(object sender, EventArgs e) { RunCommand("tsmUpdateActualDate_Click", () => UpdateTaskDates(UpdateOptions_Operation.ActualDate)); }

        private void tsmTaskProperties_Click(object sender, EventArgs e)
        {
            RunCommand("tsmTaskProperties_Click", () =>
            {
                // View 0 is the tree, which needs a selected node and a saved focused task. Any
                // other view opens the grid's focused row.
                if (iActiveView == 0) { if (xtlTasks.Selection.Count > 0 && ValidateAndSaveFocusedTask(sender)) ShowTaskProperties(); }
                else OpenGridTaskDetails(gvTasks.FocusedRowHandle);
            });
        }

        private void tsmExpand_Click(object sender, EventArgs e)
        {
            // Expand and collapse act on every selected tree node, including all of its
            // descendants.
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in xtlTasks.Selection) oNode.ExpandAll();
        }

        private void tsmCollapse_Click(object sender, EventArgs e)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in xtlTasks.Selection) oNode.CollapseAll();
        }

        private void tsmTimesheet_Click(object sender, EventArgs e)
        {
            RunCommand("tsmTimesheet_Click", () =>
            {
                DataSet oDs = SelectedTasksOrWarn();
                if (oDs == null) return;
                Timesheet.frmWorkspaceDetails oTimesheet = new Timesheet.frmWorkspaceDetails(true, oDs, ref oTools);
                oTimesheet.StartPosition = FormStartPosition.CenterScreen;
                oTimesheet.ShowDialog(this);
            });
        }

        private void tsmBudgetUtilizationAlert_Click(object sender, EventArgs e)
        {
            RunCommand("tsmBudgetUtilizationAlert_Click", () =>
            {
                DataSet oDs = SelectedTasksOrWarn();
                // Nothing is sent when the selection is empty and the warning was shown.
                if (oDs != null) new WBSTools(ref oTools).SendTimeSheetAlert(oDs.Tables[0]);
            });
        }

        private void tsmFind_Click(object sender, EventArgs e) { RunCommand("tsmFind_Click", () => FindTask(SearchType.Next)); }
        private void tsmFindPrevious_Click(object sender, EventArgs e) { RunCommand("tsmFindPrevious_Click", () => FindTask(SearchType.Previous)); }
        private void tsmFindClear_Click(object sender, EventArgs e) { ClearTaskSearch(); }
        /// <summary>
        /// Both find buttons are enabled when the text holds more than blanks, or when the priority
        /// list is showing, since a priority search has no text.
        /// </summary>
        private void tsmFindText_TextChanged(object sender, EventArgs e) { tsmFind.Enabled = tsmFindPrevious.Enabled = tsmFindText.Text.Trim().Length > 0 || tsmPriority.Visible; }
        private void tsmFindText_SelectedIndexChanged(object sender, EventArgs e) { tsmFindText_TextChanged(sender, e); }

        /// <summary>Shows the status list for the status column, the priority list for the priority column and the text box otherwise.</summary>
        private void tsmFindCriteria_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sField = FindField;
            // The status column shows the status list and keeps the text box visible but disabled;
            // the priority column hides the text box.
            tsmCBStatus.Visible = sField == "STATUS";
            tsmPriority.Visible = sField == "PRIORITY";
            tsmFindText.Visible = sField != "PRIORITY";
            tsmFindText.Enabled = sField != "STATUS";
            // The text is cleared last, so a TextChanged it raises already sees the new list
            // visibility.
            tsmFindText.Text = string.Empty;
        }

        #endregion

        #region Task grid events

        private void cmiGridTask_Click(object sender, EventArgs e) { RunCommand("cmiGridTask_Click", () => OpenGridTaskDetails(gvTasks.FocusedRowHandle)); }

        private void cmnuGridTasks_Opening(object sender, CancelEventArgs e)
        {
            // Negative handles mean no focused data row, for example a group row, so the menu is
            // not opened.
            e.Cancel = iWBS_ID <= 0 || gvTasks.FocusedRowHandle < 0;
        }

        private void grdTasks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GridHitInfo oHit = gvTasks.CalcHitInfo(e.Location);
            // Only a left double click on a data row opens the task, and never when it lands on
            // the schedule-violation column.
            if (e.Button == MouseButtons.Left && oHit.InDataRow && oHit.Column != gcScheduleViolates)
                RunCommand("grdTasks_MouseDoubleClick", () => OpenGridTaskDetails(oHit.RowHandle));
        }

        /// <summary>Shows the focused task in the task details panel when that panel is on.</summary>
        private void gvTasks_Click(object sender, EventArgs e)
        {
            // GetDataRow is called only for handles of 0 or more; negative handles are not data
            // rows.
            if (chkTaskInfo.Checked && gvTasks.FocusedRowHandle >= 0) ShowTaskTabsinWbs(gvTasks.GetDataRow(gvTasks.FocusedRowHandle));
        }

        /// <summary>Keeps only rows the filter still shows selected, so that operations never reach hidden tasks.</summary>
        private void gvTasks_ColumnFilterChanged(object sender, EventArgs e)
        {
            // After the filter changes the selection shrinks to the focused row alone, if there is
            // one.
            gvTasks.ClearSelection();
            if (gvTasks.FocusedRowHandle >= 0) gvTasks.SelectRow(gvTasks.FocusedRowHandle);
        }

        /// <summary>Keeps the mouse event for the click handlers; a right click focuses the row under the pointer unless several rows are selected.</summary>
        private void gvTasks_MouseDown(object sender, MouseEventArgs e)
        {
            // The event is kept in oMEA before any filtering, so click handlers read the latest
            // button and position.
            oMEA = e;
            // With several rows selected, a right click leaves focus and selection alone, so the
            // context menu acts on all of them.
            if (e.Button != MouseButtons.Right || gvTasks.SelectedRowsCount > 1) return;
            GridHitInfo oHit = gvTasks.CalcHitInfo(e.Location);
            if (oHit.InDataRow) gvTasks.FocusedRowHandle = oHit.RowHandle;
        }

        /// <summary>Shows a hand over the document pin cells.</summary>
        private void gvTasks_MouseMove(object sender, MouseEventArgs e)
        {
            GridHitInfo oHit = gvTasks.CalcHitInfo(e.Location);
            grdTasks.Cursor = oHit.InRowCell && oHit.Column != null && oHit.Column.FieldName == "DOC_PIN" ? Cursors.Hand : Cursors.Default;
        }

        /// <summary>Greys tasks linked to tasks of other WBSs, as the tree does.</summary>
        private void gvTasks_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Group and other negative handles have no data row and keep the default style.
            DataRow oRow = e.RowHandle >= 0 ? gvTasks.GetDataRow(e.RowHandle) : null;
            // The focused row keeps its focus colours, and tables without HAS_LINKED_TASK are left
            // unstyled.
            if (oRow == null || e.RowHandle == gvTasks.FocusedRowHandle || !oRow.Table.Columns.Contains("HAS_LINKED_TASK")) return;
            if (oTools.ConvertToInt(oRow["HAS_LINKED_TASK"].ToString()) > 0)
            {
                e.Appearance.BackColor = System.Drawing.Color.LightGray;
                e.Appearance.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void gvTasks_ShowCustomizationForm(object sender, EventArgs e)
        {
            // Removing the handler before adding it keeps exactly one subscription, however often
            // the form is shown. Removing a handler that was never added does nothing.
            gvTasks.HideCustomizationForm -= gvTasks_HideCustomizationForm;
            gvTasks.HideCustomizationForm += gvTasks_HideCustomizationForm;
        }

        /// <summary>No cell is edited when the user may not edit the WBS or it is approved; otherwise the row's status decides the editable columns.</summary>
        private void gvTasks_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Status 2 blocks every edit, as does a missing right to edit or a focused row that is
            // not a data row.
            if (!bEdit_Wbs_Permission || Convert.ToInt32(txtIssueStatus.Tag) == 2 || gvTasks.FocusedRowHandle < 0) { e.Cancel = true; return; }
            // The focused row's rules are applied first, so AllowEdit is read only after
            // checkColumnEdit has run for this row.
            checkColumnEdit(gvTasks.FocusedRowHandle);
            e.Cancel = gvTasks.FocusedColumn != null && !gvTasks.FocusedColumn.OptionsColumn.AllowEdit;
        }

        /// <summary>No tree cell is edited when the user may not edit the WBS, it is approved, or the task may not be edited (CAN_EDIT 0).</summary>
        private void xtlTasks_ShowingEditor(object sender, CancelEventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode oNode = xtlTasks.FocusedNode;
            // && binds before ||, so the CAN_EDIT test applies only when that column exists in the
            // tree or the task table. A value of "0" then blocks the edit.
            e.Cancel = !bEdit_Wbs_Permission || Convert.ToInt32(txtIssueStatus.Tag) == 2 || oNode == null
                || (xtlTasks.Columns["CAN_EDIT"] != null || oDsTasks.Tables["TASKS"].Columns.Contains("CAN_EDIT")) && Convert.ToString(oNode["CAN_EDIT"]) == "0";
        }

        /// <summary>A column shown from the tree's customization list is offered in the find and column boxes at once.</summary>
        private void ActiveListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The lists are refilled before the search is reset, so the find bar picks up the
            // column just shown.
            FillFilterColumns();
            ActivateTaskSearch();
        }

        #endregion
    }
}
