using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace WorkBreakdown
{
    #region Task status values

    /// <summary>Task status (WBS_DETAILS.STATUS) as the grid colours it.</summary>
    public enum WBS_STATUS { PLANNED = 0, SCHEDULED = 1, INPROGRESS = 2, ISSUED = 3, COMPLETED = 4, REVOKED = 5 }

    /// <summary>Task status (WBS_DETAILS.STATUS) as the sub-task import checks it.</summary>
    public enum StatusCode { Unscheduled = 0, Scheduled = 1, WorkInProgress = 2, Issued = 3, Completed = 4 }

    /// <summary>Work package status of a task (WBS_DETAILS.STATUS) as the task details window locks its fields.</summary>
    public enum WBSTaskStatus { Open = 0, Submitted = 1, ApprovalRequest = 2, Rejected = 5, HoldbyVendor = 6 }

    /// <summary>Which dates a task's progress edits (WBS_DETAILS.EDIT_ACTUAL).</summary>
    public enum EditActual { Schedule = 0, Actual = 1 }

    /// <summary>Return of the WBSTools helpers: 1 success, -1 failure.</summary>
    public enum ReturnType { SUCCESS = 1, FAILURE = -1 }

    /// <summary>Conditions of the WBS filter (INPUT_MAIN.CONDITION of GetSchemaWBSFilter); 4 filters by task ids.</summary>
    public enum EnumWBSFilter { TaskId = 4 }

    /// <summary>Kinds of view of the WBS window (iViewType): 5 is the resource grouped view.</summary>
    public enum ViewType { ResourceGrouped = 5 }

    /// <summary>Message ids passed to Tools.GetMessage.</summary>
    public enum Message_Nucleus { Bulk_Route_Grid = 2100160 }

    /// <summary>Operations of the import wizard started from the WBS window.</summary>
    public static class Operation
    {
        /// <summary>Export of the tasks to a file for editing (frmImportWizard.eOperation).</summary>
        public const int ExpTask = ImportWizard.frmImportWizard.Operation.ExpTask;
    }

    /// <summary>Task enumerations of the task details window.</summary>
    public class WBSTasks
    {
        /// <summary>WBS_DETAILS.STATUS.</summary>
        public enum TaskStatus { UnScheduled = 0, Scheduled = 1, InProgress = 2, Issued = 3, Released = 3, Completed = 4 }

        /// <summary>Return of WBSFunctions.HasWorkflow.</summary>
        public enum WorkFlowStatus { withoutWorkFlow = 0, withActiveWorkFlow = 1 }
    }

    /// <summary>Links of objects to a task (WBS_OBJECTS.LINK_TYPE).</summary>
    public class WBSDocumentControl
    {
        /// <summary>0 a deliverable (output) of the task, 1 a referred (input) item.</summary>
        public enum WBSDocumentLinkType { OutputDocument = 0, InputDocument = 1 }
    }

    /// <summary>Objects related to a task (WBS_OBJECTS.OBJECT_TYPE).</summary>
    public class WBSDocumentObject
    {
        /// <summary>Kinds of related objects.</summary>
        public enum WBSDocumentObjectType { Document = 0, Part = 2, BOM = 3 }
    }

    /// <summary>Progress of a related document (WBS_OBJECTS.PERCENTAGE_PROGRESS).</summary>
    public class WBSDocumentProgress
    {
        /// <summary>Progress values.</summary>
        public enum DocumentProgress { NotStarted = 0, Complete = 100 }
    }

    #endregion

    #region Column names

    /// <summary>Columns of the schedule input tables of the task rules (INPUT_* of the Nucleus schema).</summary>
    public static class SScheduleInpurColumns
    {
        public const string PROCESS_ID = "PROCESS_ID", TASK_ID = "TASK_ID", SL_NO = "SL_NO", RULE_ID = "RULE_ID",
            RULE_SET_ID = "RULE_SET_ID", RULE_TYPE = "RULE_TYPE", RULE_TEXT = "RULE_TEXT",
            RULE_DESCRIPTION = "RULE_DESCRIPTION", PLAN_FINISH_DATE = "PLAN_FINISH_DATE",
            FORECAST_FINISH_DATE = "FORECAST_FINISH_DATE", ACT_START_DATE = "ACT_START_DATE",
            ACT_FINISH_DATE = "ACT_FINISH_DATE", ACT_START_DATE_MANUAL = "ACT_START_DATE_MANUAL",
            ACT_FINISH_DATE_MANUAL = "ACT_FINISH_DATE_MANUAL", APP_STAT_CODE = "APP_STAT_CODE",
            INTR_STAT_CODE = "INTR_STAT_CODE", STATUS_CODE = "STATUS_CODE", STAGE_NAME = "STAGE_NAME",
            USER_REV_NO = "USER_REV_NO", WF_TEAM_ID = "WF_TEAM_ID", NEED_TO_REVISE_CHILD = "NEED_TO_REVISE_CHILD";
    }

    #endregion

    #region Small helpers

    /// <summary>Arguments of frmWBSMain.DocReviseFromTask: the document to revise and its task.</summary>
    public class DCRArgs : EventArgs
    {
        public int viDOC_ID;
        public int viTask_ID;

        public DCRArgs(int riDOC_ID, int riTask_ID)
        {
            viDOC_ID = riDOC_ID;
            viTask_ID = riTask_ID;
        }
    }

    /// <summary>Builds the progress bar editor of the percentage columns.</summary>
    public class CustomProgressbar
    {
        /// <summary>A 0..100 progress bar that shows its value as text.</summary>
        public RepositoryItemProgressBar GetCustomProgressBar()
        {
            RepositoryItemProgressBar oBar = new RepositoryItemProgressBar();
            oBar.Name = "ripbPercentage";
            oBar.Minimum = 0;
            oBar.Maximum = 100;
            oBar.StartColor = Color.LightGreen;
            oBar.EndColor = Color.ForestGreen;
            oBar.ShowTitle = true;
            return oBar;
        }
    }

    /// <summary>Project of the order a paste goes into; the paste keeps one for its run.</summary>
    public class CProject
    {
    }

    /// <summary>Helpers for the selection of a task tree.</summary>
    public static class XTreeTools
    {
        /// <summary>True when every selected node is on the level of the first one (false for an empty selection).</summary>
        public static bool IsSelectionFromSameLevel(TreeListMultiSelection oSelection)
        {
            if (oSelection == null || oSelection.Count == 0) return false;
            int iLevel = oSelection[0].Level;
            foreach (TreeListNode oNode in oSelection)
                if (oNode.Level != iLevel) return false;
            return true;
        }

        /// <summary>The rows of all nodes below the selected ones, one table per selected node.</summary>
        public static DataSet GetChildNodes(TreeListMultiSelection oSelection)
        {
            DataSet oDs = new DataSet();
            foreach (TreeListNode oNode in oSelection)
            {
                DataTable oSource = ((DataView)oNode.TreeList.DataSource).ToTable();
                DataTable oDt = oSource.Clone();
                oDt.TableName = "NODE_" + oDs.Tables.Count;
                Stack<TreeListNode> stNodes = new Stack<TreeListNode>(oNode.Nodes);
                while (stNodes.Count > 0)
                {
                    TreeListNode oChild = stNodes.Pop();
                    oDt.ImportRow(oSource.Rows[oChild.Id]);
                    foreach (TreeListNode oSub in oChild.Nodes) stNodes.Push(oSub);
                }
                oDs.Tables.Add(oDt);
            }
            return oDs;
        }
    }

    #endregion
}
