using SE = Shared.Enumerators;

namespace WorkBreakdown.Enumerators
{
    // Code in namespace WorkBreakdown writes these as Enumerators.X. Where a value goes on to a method of
    // another module that takes the Shared.Enumerators type (Tools.WriteLog, Tools.Localize, LevelTools,
    // Tools.DB_Type, WBSFunctions.Task_Has_Objects ...), the member is a constant of that Shared type;
    // values the module only compares, switches on or writes to SQL are enums of their own.

    #region Values handed to the Shared API

    /// <summary>Object kinds (OBJECT_TYPE of logs, genealogies and export templates).</summary>
    public static class Objects
    {
        public const SE.Objects Document = SE.Objects.Document;
        public const SE.Objects DOCUMENT = SE.Objects.DOCUMENT;
        public const SE.Objects Task = SE.Objects.Task;
        public const SE.Objects TASK = SE.Objects.TASK;
        public const SE.Objects Part = SE.Objects.Part;
        public const SE.Objects WorkBreakdown = SE.Objects.WBS;
        /// <summary>Document details (genealogy of the document itself).</summary>
        public const SE.Objects DOCDETAILS = (SE.Objects)11;
        /// <summary>Level (task genealogy) objects.</summary>
        public const SE.Objects Level = (SE.Objects)12;
        /// <summary>Master document list.</summary>
        public const SE.Objects MDL = (SE.Objects)13;
    }

    /// <summary>Operations written to the object log by Tools.WriteLog.</summary>
    public static class LogOperations
    {
        public const SE.LogOperations CREATE = (SE.LogOperations)21;
        public const SE.LogOperations Detach = (SE.LogOperations)22;
        public const SE.LogOperations Others = (SE.LogOperations)23;
        public const SE.LogOperations wbs_approval_status_code = (SE.LogOperations)24;
    }

    /// <summary>Form ids used by Tools.Localize.</summary>
    public static class FormID
    {
        public const SE.FormID WBS = (SE.FormID)41;
        public const SE.FormID formWBSEditUsersTool = (SE.FormID)42;
    }

    /// <summary>What a configuration entry configures (DocumentTools.CorrectMenuPosition).</summary>
    public static class ConfigureDetail
    {
        public const SE.ConfigureDetail CONTEXTMENU = (SE.ConfigureDetail)4;
    }

    /// <summary>Where files to attach come from.</summary>
    public static class AddFileType
    {
        public const SE.AddFileType File = SE.AddFileType.File;
        public const SE.AddFileType Folder = SE.AddFileType.Folder;
        /// <summary>Mails picked in the mail client.</summary>
        public const SE.AddFileType Mail = (SE.AddFileType)5;
    }

    /// <summary>Control data of the installation.</summary>
    public static class ControlData
    {
        /// <summary>Database servers, compared with Tools.DB_Type.</summary>
        public static class DatabaseType
        {
            public const SE.ControlData.DatabaseType SQL = SE.ControlData.DatabaseType.SQLServer;
            public const SE.ControlData.DatabaseType MsSqlServer = SE.ControlData.DatabaseType.SQLServer;
        }
    }

    /// <summary>Transmittal enumerations.</summary>
    public static class Transmittal
    {
        /// <summary>Transmittal categories.</summary>
        public static class TransmittalCategory
        {
            /// <summary>Documents of tasks sent on a standard transmittal.</summary>
            public const SE.Transmittal.TransmittalCategory Documents = SE.Transmittal.TransmittalCategory.Standard;
        }
    }

    #endregion

    #region The module's own values

    /// <summary>WBS enumerations.</summary>
    public static class WorkBreakdown
    {
        /// <summary>
        /// Kinds of objects related to a task (WBS_OBJECTS.OBJECT_TYPE where they are stored). DoorDocument is the document
        /// of the related-items grid, which the grid's menu hands on as Document.
        /// </summary>
        public enum ObjectType
        {
            Document = 0, DOCUMENT = 0, Correspondence = 5, CORRESPONDENCE = 5, Document_Old = 8, DoorDocument = 0,
            KNOWLEDGE = 10
        }

        /// <summary>Items looked for by WBSFunctions.Task_Has_Objects.</summary>
        public static class SelectedItem
        {
            public const SE.WorkBreakdown.SelectedItem RelatedObject = SE.WorkBreakdown.SelectedItem.RelatedItems;
            public const SE.WorkBreakdown.SelectedItem Tasks = SE.WorkBreakdown.SelectedItem.TASK;
        }

        /// <summary>Views of the WBS window (frmWBSMain.iActiveView).</summary>
        public enum WBSView { treeView = 0, grdView = 1 }

        /// <summary>Pending clipboard operation (frmWBSMain.iTaskOperation).</summary>
        public enum EventReporting { nothing = 0 }
    }

    /// <summary>Objects routed by a workflow.</summary>
    public enum ObjectType { TSK = 1, WorkBreakdown = 4 }

    /// <summary>Workflow operations on a task.</summary>
    public enum Workflow_operation { Start = 1 }

    /// <summary>Form ids cast to Shared.Enumerators.FormID.</summary>
    public enum Form { frmCompOldWBS = 44 }

    /// <summary>Return code: 1 success.</summary>
    public enum ReturnCode { SUCCESS = 1, FAILURE = -1 }

    /// <summary>Return values: 1 success.</summary>
    public enum ReturnValues { RetSuccess = 1, RetFailure = -1 }

    /// <summary>Return of the number helpers: 1 success, -1 failure.</summary>
    public enum ErrorReturn { Success = 1, Failure = -1 }

    /// <summary>Flag values stored as 0/1.</summary>
    public enum YesNoFlag { No = 0, Yes = 1 }

    /// <summary>Workflow stage kinds (STAGE_TYPE).</summary>
    public enum StageType { Transmission = 2, Transmittal = 3 }

    /// <summary>Task status (STATUS).</summary>
    public enum StatusType { Completed = 4 }

    /// <summary>Task status as the Nucleus layer keeps it (STATUS).</summary>
    public enum NucleusTaskStatus { COMPLETED = 4 }

    /// <summary>How picked mails are handled.</summary>
    public enum Option { View = 1 }

    /// <summary>Originator kinds of a document (DOC_ORGIN_CODE).</summary>
    public enum OriginType { CUSTOMER = 0, VENDOR = 1, OTHERUNITS = 2, DISCIPLINE = 3 }

    /// <summary>Originator searches, by the same DOC_ORGIN_CODE numbers.</summary>
    public enum SearchFunctions { CUSTOMERS = 0, VENDORS = 1, OTHER_UNIT = 2, DISCIPLINE = 3 }

    /// <summary>Reference kinds of a genealogy.</summary>
    public enum ReferenceType { NONE = 0 }

    /// <summary>Whether an export template is for package based progress (ORDER_MASTER.IS_PACKAGE_BASED_PROGRESS).</summary>
    public enum ExportTemplate_PackageBase { NO = 0, YES = 1 }

    #endregion

    #region Values of the task tree columns (WBSFunctions)

    /// <summary>Task priority (PRIORITY), also the index in frmWBSImages.imlPriority.</summary>
    public enum Priority { Low = 0, Medium = 1, High = 2 }

    /// <summary>Whether a linked document is pinned (DOC_PIN).</summary>
    public enum IsPinned { BlankImage = -1, No = 0, Yes = 1 }

    /// <summary>IS_MILESTONE.</summary>
    public enum MileStone { No = 0, Yes = 1 }

    /// <summary>IS_CUST_SCH (customer schedule locks the dates).</summary>
    public enum ScheduleLock { No = 0, Yes = 1 }

    /// <summary>IS_DELAYED.</summary>
    public enum DelayedStatus { No = 0, Yes = 1 }

    /// <summary>Indexes in frmWBSImages.imlTasks.</summary>
    public enum WBSImages { Milestone = 7, DocumentTask = 12, Lock = 13, Delayed = 15 }

    /// <summary>WBS_OBJECTS.OBJECT_TYPE of the project documents.</summary>
    public enum WbsObject { PDRDoc = 0 }

    /// <summary>Task status that closes a WBS.</summary>
    public enum WbsStatus { Close = 4 }

    #endregion
}
