using System;
using Shared;

namespace WorkBreakdown
{
    // Values, names and small helpers of the task details window and the forms beside it
    // (frmTaskDetails, FrmAttachFile, FrmRelateObject, frmBulkAttachDoc, frmExportTemplate,
    // frmWBSPivotView, frmAutoScheduleOptions).

    #region Status and kind values

    /// <summary>Kinds of objects whose workflow the task details show (OBJECT_TYPE of a workflow run).</summary>
    public static class NucleusLogics
    {
        /// <summary>Document, task, part and BOM (the numbers the related items grid carries).</summary>
        public enum ObjectType { DOC = 0, TSK = 1, PRT = 2, BOM = 8 }
    }

    /// <summary>Status of a document (DOC_INFO.DOC_STATUS): in work, obsolete, released.</summary>
    public enum NODEStatus { INWORKING = 0, OBSOLETE = 2, RELEASED = 3 }

    /// <summary>Task status (WBS_DETAILS.STATUS) as the workflow handling of the task reads it.</summary>
    public enum TaskWorkFlowStates { InProgress = 2, Completed = 4 }

    /// <summary>How the progress of a task's rules is entered (PROGRESS_VALUE_TYPE): percentage, quantity or both.</summary>
    public enum Quantity1 { PERCENTAGE = 1, QUANTITY = 2, BOTH = 3 }

    /// <summary>Number fields of a task that the number generator fills (frmTaskDetails.NumberGenerate).</summary>
    public enum TextBoxType { DocumentNumber = 0, ClientDocNo = 1, VendorDocNo = 2 }

    /// <summary>Data types of a custom property (CUSTOM_CHAR_MSTR.DATA_TYPE).</summary>
    public enum DBColumnType { Integer = 0, Text = 1, Number = 2, DateTime = 3 }

    /// <summary>Object types of the custom property lists (CUSTOM_OBJECT_CHAR_LOV_VALUES.OBJECT_TYPE): 1 a task.</summary>
    public enum DesktopObjectType { WORK = 1 }

    /// <summary>The calling screen of the custom property editor: 1 the work breakdown (tasks).</summary>
    public enum UI { WorkBreakDown = 1 }

    /// <summary>Object types of the export templates (EXPORT_TEMPLATE_MST.OBJECT_TYPE): the tasks of a WBS, or the project.</summary>
    public enum ExportTemplateObjectType { Document = 1, Project = 12 }

    /// <summary>View types of the WBS pivot view (VIEW_TYPE of the saved views).</summary>
    public enum Schema_Changes { Detailed_Report = 1, File_Listing = 2, WBS_Report = 6 }

    /// <summary>Return of the custom extension manager (CWEIManager.Initialise): 1 success.</summary>
    public enum Returncode { Successful = 1, Failed = -1 }

    /// <summary>Message ids of the task details checks (Tools.GetMessage).</summary>
    public enum ExceptionEnum { PTM_DOC_ORIGIN_TYPE = 2100351 }

    /// <summary>Association kinds of the files attached to a document.</summary>
    public static class ENUM
    {
        /// <summary>DOC_INFO_ASSOCIATION.ASSOCIATION_TYPE: 4 a spectre file.</summary>
        public enum ASSOCIATION_TYPE { SPECTOR = 4 }
    }

    /// <summary>Commands sent to the document and part hosts.</summary>
    public static class DMComments
    {
        /// <summary>Check out (the EngBasketOperation number) and revise.</summary>
        public enum Commands { CheckOut = 1, Revise = 5 }
    }

    /// <summary>Constants of the task workflow.</summary>
    public static class WConstants
    {
        /// <summary>The user's cached choice when a task is scheduled: schedule and start its workflow, or schedule only.</summary>
        public enum ScheduleAndStartCombined_CachedOperation { ScheduleAndStartRequired = 1, OnlySchedulingRequired = 2 }
    }

    #endregion

    #region Table and column names

    /// <summary>Tables of the task schema DataSet (Nucleus GetSchema_Task) that the rule handling fills.</summary>
    public static class SDocTableNames
    {
        public const string INPUT_MAIN = "INPUT_MAIN", INPUT_RULE_CREATE = "INPUT_RULE_CREATE", INPUT_RULE_UPDATE = "INPUT_RULE_UPDATE",
            INPUT_RULE_REMOVE = "INPUT_RULE_REMOVE", INPUT_RULE_SET_REMOVE = "INPUT_RULE_SET_REMOVE", EXISTING_RULES = "EXISTING_RULES";
    }

    /// <summary>Tables of a Nucleus transaction DataSet.</summary>
    public static class NucleusTransactionDSTableNames
    {
        public const string INPUT_MAIN = "INPUT_MAIN", INPUT_TASK_DETAILS = "INPUT_TASK_DETAILS";
    }

    /// <summary>Columns of the task rows.</summary>
    public static class TaskConstants
    {
        public const string STATUS = "STATUS", TASK_REVNO = "TASK_REVNO";
    }

    /// <summary>Columns of the master document list rows.</summary>
    public static class MDLDSColumnNames
    {
        public const string TASK_ID = "TASK_ID";
    }

    /// <summary>Columns of the task file and cache input tables.</summary>
    public static class FieldNames
    {
        public const string PROCESS_ID = "PROCESS_ID", TASK_ID = "TASK_ID", FILE_ID = "FILE_ID", IS_ENCRYPTED = "IS_ENCRYPTED",
            PURPOSE_ID = "PURPOSE_ID", REMARKS = "REMARKS", RELATED_FILE_ID = "RELATED_FILE_ID", CACHE_TYPE = "CACHE_TYPE",
            CACHE_ITEM_TYPE = "CACHE_ITEM_TYPE", CACHE_VALUE = "CACHE_VALUE";
    }

    /// <summary>Tables of the task schema DataSet that the file attachment fills.</summary>
    public static class ApplicationKeys
    {
        public const string INPUT_TASK_RELATED_FILE_UPDATE = "INPUT_TASK_RELATED_FILE_UPDATE";
    }

    #endregion

    #region Data access

    /// <summary>Names and results of the database calls (Tools.GetData).</summary>
    public static class CommonDataBaseConnectivity
    {
        /// <summary>The databases a call can go to.</summary>
        public static class DataBaseType
        {
            public const Tools.DataBaseType Native = Tools.DataBaseType.Native;
        }

        /// <summary>Result of a call: 1 success, -1 failure.</summary>
        public enum DatabaseCall { Success = 1, Fail = -1 }
    }

    /// <summary>Reads single values of the application database for code that holds no Tools of its own.</summary>
    public static class CAccessGateway
    {
        private static Tools oTools;

        /// <summary>The first column of the first row of sSql into rsValue (empty when none). 1, or -1 with rsErr.</summary>
        public static int GetFieldValue(string sSql, ref string rsValue, ref string rsErr)
        {
            if (oTools == null)
                oTools = new Tools();
            return oTools.GetFieldValue(sSql, ref rsValue, ref rsErr);
        }
    }

    #endregion
}
