using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ModuleKit;
using Shared;

namespace WorkBreakdown
{
    /// <summary>
    /// What the host hands the module as Tools.oIShowObj: documents and their associated files (DOC_INFO_ASSO) through the
    /// Document module, BOMs (BOM_HDR), sending a task on, the micro-schedule of a task and the WBS revision dashboard.
    /// </summary>
    internal class HostServices : IShowObjects
    {
        #region Variables
        private Tools oTools;
        private readonly frmMain oHost;
        #endregion

        /// <summary>Creates the services of the main window <paramref name="roHost"/>.</summary>
        internal HostServices(Tools roTools, frmMain roHost)
        {
            oTools = roTools;
            oHost = roHost;
        }

        #region Documents and associated files

        /// <summary>Shows the document's details window of the Document module.</summary>
        public int Show(int iDocId, ref string sErr)
        {
            return new Document.DocumentTools(ref oTools).Show(iDocId, ref sErr);
        }

        /// <summary>Opens the file of the associated row (DOC_ID_ASSO) of the document from the vault.</summary>
        public int ViewAssociatedDocument(int iDocId, int iAssociatedId, int iAssociatedType, bool bCanOpen, ref string sMessage)
        {
            DataTable oDt = Db.Table(oTools, ref sMessage, "SELECT DA.FILE_ID FROM DOC_INFO_ASSO DA WHERE DA.DOC_ID_ASSO = {0} AND DA.LINK_OBJECT_ID = {1}", iAssociatedId, iDocId);
            if (oDt == null) return -1;
            if (oDt.Rows.Count == 0) { sMessage = "The attachment is not found."; return -1; }
            return Document.DocVault.Open(oTools, Db.Col(oDt.Rows[0], "FILE_ID"), ref sMessage);
        }

        /// <summary>The set AddAssociatedDocument takes: table ASSOCIATED (FILE_PATH, DESCRIPTION), one row a file.</summary>
        public int GetAssociatedSchema(ref DataSet oDsSchema, ref string sErr)
        {
            oDsSchema = new DataSet();
            DataTable oDt = oDsSchema.Tables.Add("ASSOCIATED");
            oDt.Columns.Add("FILE_PATH", typeof(string));
            oDt.Columns.Add("DESCRIPTION", typeof(string));
            return 1;
        }

        /// <summary>
        /// Stores the files of the rows of <paramref name="oDsAssociated"/> (the user picks one when there are none) in the vault and
        /// associates them with the document's current revision. Tools.AddDocAssociationCancelled tells whether the user cancelled.
        /// </summary>
        public int AddAssociatedDocument(int iDocId, int iAssociationType, DataSet oDsAssociated, ref string sErr, int iMode)
        {
            DataTable oDt = oDsAssociated != null && oDsAssociated.Tables.Count > 0 ? oDsAssociated.Tables[0] : null;
            if (oDt == null || oDt.Rows.Count == 0)
            {
                GetAssociatedSchema(ref oDsAssociated, ref sErr);
                oDt = oDsAssociated.Tables[0];
                string sPath = Document.DocVault.AskFile("Attach a file");
                if (sPath != null) oDt.Rows.Add(sPath, System.IO.Path.GetFileName(sPath));
            }
            oTools.AddDocAssociationCancelled = oDt.Rows.Count == 0;
            foreach (DataRow oRow in oDt.Rows)
            {
                int iFile = -1;
                int iAsso = Document.DocVault.StoreAssociated(oTools, Db.Str(oRow, "FILE_PATH"), iAssociationType, iDocId, ref iFile, ref sErr);
                if (iAsso < 0 || Db.Run(oTools, ref sErr,
                    "INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, LINK_OBJECT_ID, LINK_OBJECT_TYPE, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO, ASSO_INT_REV_NO, ASSOCIATION_TYPE, FILE_ID, DESCRIPTION, AUTO_ATTACH, CREATED_BY, CREATED_ON) " +
                    "SELECT {0}, IDOC_ID, 0, INT_REV_NO, VERSION_NO, 0, {1}, {2}, {3}, 0, {4}, {5} FROM DOC_INFO WHERE IDOC_ID = {6}",
                    iAsso, iAssociationType, iFile, Db.Str(oRow, "DESCRIPTION"), oTools.LoginName, Db.Now(oTools), iDocId) != 1) return -1;
            }
            return 1;
        }

        /// <summary>Shows the associated row (DOC_ID_ASSO) with the name of its file.</summary>
        public int ShowAssoDetails(int iAssociatedId, int iAssociationType, ref string sErr)
        {
            return ShowProperties("Attachment", ref sErr, "SELECT DA.*, FI.ORIGINAL_F_NAME FROM DOC_INFO_ASSO DA LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DA.FILE_ID WHERE DA.DOC_ID_ASSO = {0}", iAssociatedId);
        }

        /// <summary>Removes the associated row (DOC_ID_ASSO) from the document.</summary>
        public int RemoveAssoicatedDocument(int iDocId, int iAssociatedId, int iAssociationType, ref string sErr)
        {
            return Db.Run(oTools, ref sErr, "DELETE FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = {0} AND LINK_OBJECT_ID = {1}", iAssociatedId, iDocId);
        }

        /// <summary>
        /// Raises the change of a document (the host's answer to the "ShowCn" request): its current revision goes to DOC_INFO_REV
        /// and the document moves to the next internal revision, version 0.
        /// </summary>
        internal int ReviseDocument(int iDocId, ref string sErr)
        {
            return Db.Exec(oTools, ref sErr,
                Db.Sql(oTools, "INSERT INTO DOC_INFO_REV (IDOC_ID, INT_REV_NO, VERSION_NO, FILE_ID) SELECT IDOC_ID, INT_REV_NO, VERSION_NO, FILE_ID FROM DOC_INFO WHERE IDOC_ID = {0}", iDocId),
                Db.Sql(oTools, "UPDATE DOC_INFO SET INT_REV_NO = COALESCE(INT_REV_NO, 0) + 1, REV_NO_VALUE = CAST(COALESCE(INT_REV_NO, 0) + 1 AS VARCHAR(20)), VERSION_NO = 0, " +
                    "LAST_EDITED_BY = {1}, LAST_EDITED_ON = {2} WHERE IDOC_ID = {0}", iDocId, oTools.LoginName, Db.Now(oTools)));
        }

        #endregion

        #region BOMs

        /// <summary>Creates a BOM of a part of the genealogy the user picks (all parts for 0 or less); its id comes back in iObjectId.</summary>
        public int ShowNewBOM(int iPartGenoKey, DataTable oDtGeno, Shared.Enumerators.ObjectType eObjectType, bool bAddToTask, bool bNew, ref int iObjectId)
        {
            string sErr = string.Empty;
            DataTable oParts = Db.Table(oTools, ref sErr, "SELECT PART_ID, PART_NO, PART_DESC FROM PART_MASTER WHERE {0} <= 0 OR GENO_KEY = {0} ORDER BY PART_NO", iPartGenoKey);
            DataTable oPicked = oParts == null ? null : frmPick.Pick("Part of the new BOM", oParts);
            if (oPicked == null) return oParts == null ? Fail(sErr) : 0;
            iObjectId = Db.Int(oTools, 0, "SELECT COALESCE(MAX(BOM_ID), 0) + 1 FROM BOM_HDR");
            if (Db.Run(oTools, ref sErr, "INSERT INTO BOM_HDR (BOM_ID, PARENT_PART_ID) VALUES ({0}, {1})", iObjectId, Db.Col(oPicked.Rows[0], "PART_ID")) == 1) return 1;
            iObjectId = 0;
            return Fail(sErr);
        }

        /// <summary>Shows a BOM with its part.</summary>
        public void ViewBOM(int iBomId)
        {
            ViewBOMDetails(iBomId, "BOM " + iBomId);
        }

        /// <summary>Shows a BOM with its part under the caption <paramref name="sBomNo"/>.</summary>
        public void ViewBOMDetails(int iBomId, string sBomNo)
        {
            string sErr = string.Empty;
            if (ShowProperties(sBomNo, ref sErr, "SELECT BH.BOM_ID, BH.PARENT_PART_ID, PM.PART_NO, PM.PART_DESC FROM BOM_HDR BH LEFT JOIN PART_MASTER PM ON PM.PART_ID = BH.PARENT_PART_ID WHERE BH.BOM_ID = {0}", iBomId) != 1)
                Fail(sErr);
        }

        #endregion

        #region Tasks, schedules and the WBS

        /// <summary>Opens the send window of the task's workflow.</summary>
        public int SentTask(int iTaskId, ref string sErr)
        {
            return new Workflow.CommonSearch(ref oTools).ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Send, iTaskId, "TSK", ref sErr);
        }

        /// <summary>The host's explorer is its WBS menu: it lists the projects again.</summary>
        public int ShowExplorer(ref string sResult)
        {
            if (!oHost.IsDisposed) oHost.LoadProjects();
            oTools.bExplorerLoded = true;
            return 1;
        }

        /// <summary>
        /// Micro-scheduling of a task: its rules (WBS_TASK_RULES of the current revision) with their planned and forecast
        /// finish dates, which the user edits; OK stores the changed dates.
        /// </summary>
        public void ShowScheduling(ref Tools roTools, int iRuleSetId, int iObjectId, int iOrderId, string sObjectType)
        {
            string sErr = string.Empty;
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT TR.TASK_ID, TR.TASK_REV_NO, TR.RULE_ID, TR.SL_NO, TR.RULE_DESCRIPTION, TR.STAGE_NAME, TR.PLAN_FINISH_DATE, TR.FORECAST_FINISH_DATE, " +
                "TR.ACT_FINISH_DATE FROM WBS_TASK_RULES TR INNER JOIN WBS_DETAILS WD ON WD.TASK_ID = TR.TASK_ID AND WD.TASK_REVNO = TR.TASK_REV_NO WHERE TR.TASK_ID = {0} ORDER BY TR.SL_NO", iObjectId);
            if (oDt == null) { Fail(sErr); return; }
            oDt.AcceptChanges();
            using (frmPick oFrm = new frmPick("Micro-scheduling", oDt, false))
            {
                oFrm.AllowEdit("PLAN_FINISH_DATE", "FORECAST_FINISH_DATE");
                if (oFrm.ShowDialog() != DialogResult.OK) return;
                // OK pressed while a date is still being typed: the typed value and its row are committed first
                DataGridView oGrid = oFrm.Controls.OfType<DataGridView>().First();
                oGrid.EndEdit();
                oFrm.BindingContext[oGrid.DataSource].EndCurrentEdit();
            }
            if (SaveSchedule(oDt, ref sErr) != 1) Fail(sErr);
        }

        /// <summary>Stores the planned and forecast finish dates of the changed rule rows of <paramref name="oDt"/>.</summary>
        internal int SaveSchedule(DataTable oDt, ref string sErr)
        {
            DataTable oChanged = oDt.GetChanges(DataRowState.Modified);
            if (oChanged == null) return 1;
            return Db.Exec(oTools, ref sErr, oChanged.Rows.Cast<DataRow>().Select(r => Db.Sql(oTools,
                "UPDATE WBS_TASK_RULES SET PLAN_FINISH_DATE = {0}, FORECAST_FINISH_DATE = {1}, LAST_EDITED_BY = {2}, LAST_EDITED_ON = {3} WHERE TASK_ID = {4} AND TASK_REV_NO = {5} AND RULE_ID = {6}",
                r["PLAN_FINISH_DATE"], r["FORECAST_FINISH_DATE"], oTools.LoginName, Db.Now(oTools), Db.Col(r, "TASK_ID"), Db.Col(r, "TASK_REV_NO"), Db.Col(r, "RULE_ID"))).ToArray());
        }

        /// <summary>Shows the dashboard of two revisions of a WBS (CompareRevisions).</summary>
        public void ShowCompareDashBoard(ref Tools roTools, int iWbsId, int iSourceRevNo, int iDestinationRevNo, int iOrderId)
        {
            string sErr = string.Empty;
            DataTable oDash = CompareRevisions(iWbsId, iSourceRevNo, iDestinationRevNo, ref sErr);
            if (oDash == null) Fail(sErr);
            else frmPick.ShowRows("WBS revisions " + iSourceRevNo + " and " + iDestinationRevNo, oDash);
        }

        /// <summary>
        /// Per revision of the WBS: its tasks, the tasks not in the other revision, the deleted ones, the ones whose name, dates,
        /// progress or weightage differ from the other revision, and the WBS's percent completed. Null on failure.
        /// </summary>
        internal DataTable CompareRevisions(int iWbsId, int iRevA, int iRevB, ref string sErr)
        {
            Nucleus_GateWay.cWorkBreakdownStructure oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
            DataSet oDsA = null, oDsB = null;
            if (oWBS.GetWBSRevisionDetails(iWbsId, iRevA, false, ref oDsA, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Successful
                || oWBS.GetWBSRevisionDetails(iWbsId, iRevB, false, ref oDsB, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Successful) return null;
            string[] saCompared = { "TASK_NAME", "PLAN_START_DATE", "PLAN_FINISH_DATE", "FORECAST_START_DATE", "FORECAST_FINISH_DATE", "PERCENT_COMPLETED", "WEIGHTAGE" };
            Func<DataTable, ILookup<int, DataRow>> fTasks = oDt => oDt.Rows.Cast<DataRow>().ToLookup(r => Db.Col(r, "TASK_ID"));
            ILookup<int, DataRow> lA = fTasks(oDsA.Tables[0]), lB = fTasks(oDsB.Tables[0]);
            int iChanged = lA.Count(g => lB.Contains(g.Key) && saCompared.Any(c => Db.Str(g.First(), c) != Db.Str(lB[g.Key].First(), c)));
            Func<DataSet, string> fPercent = oDs => oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0 ? Db.Str(oDs.Tables[1].Rows[0], "PERCENT_COMPLETED") : string.Empty;
            DataTable oDash = new DataTable("DASHBOARD");
            oDash.Columns.Add("MEASURE");
            oDash.Columns.Add("SOURCE REV " + iRevA);
            oDash.Columns.Add("DESTINATION REV " + iRevB);
            oDash.Rows.Add("Tasks", lA.Count, lB.Count);
            oDash.Rows.Add("Not in the other revision", lA.Count(g => !lB.Contains(g.Key)), lB.Count(g => !lA.Contains(g.Key)));
            oDash.Rows.Add("Deleted", oDsA.Tables[0].Select("IS_DELETED = 1").Length, oDsB.Tables[0].Select("IS_DELETED = 1").Length);
            oDash.Rows.Add("Changed", iChanged, iChanged);
            oDash.Rows.Add("Percent completed", fPercent(oDsA), fPercent(oDsB));
            return oDash;
        }

        #endregion

        #region Helpers

        /// <summary>Shows the first row of a query as property / value rows; -1 when there is no row.</summary>
        private int ShowProperties(string sCaption, ref string sErr, string sSql, params object[] aValues)
        {
            DataTable oDt = Db.Table(oTools, ref sErr, sSql, aValues);
            if (oDt == null) return -1;
            if (oDt.Rows.Count == 0) { sErr = sCaption + " is not found."; return -1; }
            DataTable oProps = new DataTable();
            oProps.Columns.Add("PROPERTY");
            oProps.Columns.Add("VALUE");
            foreach (DataColumn oCol in oDt.Columns) oProps.Rows.Add(oCol.ColumnName, oDt.Rows[0][oCol].ToString());
            frmPick.ShowRows(sCaption, oProps);
            return 1;
        }

        /// <summary>Shows a failure to the user; -1.</summary>
        private int Fail(string sErr)
        {
            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return -1;
        }

        #endregion
    }
}
