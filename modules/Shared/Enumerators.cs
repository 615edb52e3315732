// The product's common enumerations (namespace Shared.Enumerators and its sub-namespaces).

namespace Shared.Enumerators
{
    /// <summary>Object kinds of the product (logs, genealogies, export templates: OBJECT_TYPE).</summary>
    public enum Objects
    {
        Document = 0, DOCUMENT = 0, Task = 1, TASK = 1, TASKS = 1, Part = 2, BOM = 3, Wbs = 4, WBS = 4,
        Enterprise = 5, EMPLOYEE = 6, Link = 7, PDF = 8, Generic = 9, ActionLinkedtoTask = 10
    }

    /// <summary>Object kinds passed to the object windows (part master, BOM, notifications).</summary>
    public enum ObjectType
    {
        Document = 0, MAIN_DOCUMENT = 0, Task = 1, TASK = 1, Tsk = 1, TSK = 1, Part = 2, WBS = 4, WBT = 5,
        mUser = 6, OUT_BOUND_CORRESPONDENCE = 7
    }

    /// <summary>Link kinds of task objects.</summary>
    public enum LinkType { Document = 0, Reference = 1 }

    /// <summary>Where files to attach come from.</summary>
    public enum AddFileType { File = 1, FromFile = 1, Folder = 2, FileSystem = 3, TASK = 4 }

    /// <summary>Operations written to the object log.</summary>
    public enum LogOperations
    {
        Save = 1, Update, UPDATED, Modified, Import, Flush, GenNumbers, WBS_Baseline, Task_ObjectsAdded,
        TaskChangesAddRelatedItem
    }

    /// <summary>Form ids used to localise windows.</summary>
    public enum FormID { WBSMaster = 1, WBSViewOld, WBS_Search, WBSNotification, CopyTaskThroughMasterTask }

    /// <summary>What a configuration entry configures.</summary>
    public enum ConfigureDetail { Task = 1, Configure = 2, CUSTOM_MENU_STRIP = 3 }

    /// <summary>Control data of the installation.</summary>
    public static class ControlData
    {
        /// <summary>Database servers.</summary>
        public enum DatabaseType { SQLServer = 1, SQL = 1, MsSqlServer = 1, Oracle = 2, PostgreSQL = 3 }
    }

    /// <summary>Error kind of the template generation.</summary>
    public enum EnumErrorType { Success = 1, Failure = -1 }

    /// <summary>Kinds of export templates.</summary>
    public enum EnumExportTemplateObjectType { ExportMaster = 1, AddImport = 2, RelationShipSync = 3 }

    /// <summary>Return code of some helpers.</summary>
    public enum ErrorReturn { Success = 1, Failure = -1 }

    /// <summary>Result code of some helpers.</summary>
    public enum ResultCode { Success = 1, Failure = -1 }

    /// <summary>Return code of Tools.GetFieldValue.</summary>
    public enum ReturnCodes { SUCCESS = 1, FAILURE = -1 }

    /// <summary>File operations of the document vault.</summary>
    public enum FileOperationType { CheckIn = 1, CheckOut = 2 }

    /// <summary>Level security.</summary>
    public static class LevelSecurity
    {
        /// <summary>Rights on the tasks of a level.</summary>
        public enum TaskRights { View = 1, Edit = 2, Delete = 3 }
    }

    /// <summary>Message dialogs with a "don't ask again" choice.</summary>
    public static class MessagesDialog
    {
        /// <summary>The dialogs.</summary>
        public enum MessageType
        {
            YesNo = 1, UpdatePlannedDatesOnScheduleChanges, TaskThroughLinkedItemThroughAreaSystemIso,
            LinkingDocWithWFForTaskAllocation
        }
    }

    /// <summary>How objects are sent.</summary>
    public enum ObjectSendType { AskPromptInterTransmittal = 1 }

    /// <summary>Status of a part.</summary>
    public enum Part_Status { Draft = 0, Released = 1 }

    /// <summary>Boolean as stored in a record.</summary>
    public enum RecordBoolean { FALSE = 0, TRUE = 1 }

    /// <summary>Object rights (cast to WSecurity.CSecurity.SecurityAccess: COMMENTS is its CommentAccessType bit).</summary>
    public enum Security : long { COMMENTS = 1L << 4 }

    /// <summary>Stage kinds.</summary>
    public enum Stage_Type { Internal = 0, External = 1 }

    /// <summary>Standard message kinds of the application.</summary>
    public enum SystemError { ApplicationError = 1, ApplicationQues, GetDataFailed, ValidationFailure }

    /// <summary>Task enumerations.</summary>
    public static class Task
    {
        /// <summary>WBS task status.</summary>
        public enum Status { UnScheduled = 0, Scheduled = 1, WIP = 2, Issued = 3, Completed = 4 }
    }

    /// <summary>WBS task status.</summary>
    public enum TaskStatus { UnScheduled = 0, Completed = 4, TASK_COMPLETED = 4 }

    /// <summary>WBS task status (scheduling).</summary>
    public enum Task_Status { CREATED = 0, SCHEDULED = 1 }

    /// <summary>Workflow operations on a task.</summary>
    public enum Workflow_operation { StartWorkflow = 1, Workflow_AssignWF = 2, Flushed = 3 }
}

namespace Shared.Enumerators.Document
{
    /// <summary>How correspondence is shown.</summary>
    public enum CorrespondenceDisplayMode { NotApplicable = 0 }
}

namespace Shared.Enumerators.MOM
{
    /// <summary>Operations on a meeting action item.</summary>
    public enum ActonItemOperation { AI_Delete = 1, Remove_From_Task = 2 }
}

namespace Shared.Enumerators.Transmittal
{
    /// <summary>Transmittal categories (the workspace's "General" transmittal is the standard one).</summary>
    public enum TransmittalCategory { General = 0, Standard = 0, Release = 2, FinalRelease = 3 }
    /// <summary>Transmittal levels.</summary>
    public enum TransType { HighlevelTransmittal = 1, LowlevelTransmittal = 2 }
    /// <summary>Window a transmittal is created from.</summary>
    public enum UICalledFrom { TaskWorkspace = 1 }
}

namespace Shared.Enumerators.Workflow
{
    /// <summary>Workflow operations.</summary>
    public enum WorkflowOperation { Route = 1 }
}

namespace Shared.Enumerators.WorkBreakdown
{
    /// <summary>Object kinds of the WBS (related items: a document is 0).</summary>
    public enum ObjectType
    {
        Document = 0, DOCUMENT = 0, AttachedDocument = 0, Task = 1, TASK = 1, PART = 2, WBS = 4, Correspondence = 5,
        CORRESPONDENCE = 5, FinalObject = 6, wiReferenced = 7, Document_Old = 8, DoorDocument = 9, KNOWLEDGE = 10
    }
    /// <summary>Item selected in the task details.</summary>
    public enum SelectedItem { Document = 0, DOC = 0, Documents = 0, DELIVERABLE_DOCUMENT = 1, TASK = 2, RelatedItems = 3 }
    /// <summary>Advance details of documents.</summary>
    public enum DocumentsAdvanceDetailsType { Attachments = 1, Comments = 2, Markups = 3, SquadCheckComments = 4 }
    /// <summary>Result of reading object details.</summary>
    public enum ObjectDetailsType { OK = 1, SQL_ERROR = -1 }
    /// <summary>Approval status.</summary>
    public enum ApprovalStatus { Cancelled = 3 }
    /// <summary>Whether a task is a document task (IS_DOCUMENTTASK).</summary>
    public enum DocumentTask { No = 0, Yes = 1 }
    /// <summary>Whether scheduling is mandatory.</summary>
    public enum IsScheduledMandatory { No = 0, Yes = 1 }
    /// <summary>How a process treats tasks.</summary>
    public enum ProcessOption { NewTask = 0, ExistingTask = 1 }
    /// <summary>Status of a WBS.</summary>
    public enum Status { Open = 0, Closed = 4 }
    /// <summary>Link kinds of WBS objects (WBS_OBJECTS.LINK_TYPE: 0 objects related to the task, 1 workspaces).</summary>
    public enum WBSLinkType { Related = 0 }
    /// <summary>WBS task status (STATUS) of the related-item operations.</summary>
    public enum WBSItemStatus { Unscheduled = 0, Scheduled = 1, WorkorBack = 2, SendBack = 3, Completed = 4 }
    /// <summary>Object kinds of WBS links.</summary>
    public enum WBSObjectType { Documents = 0 }
    /// <summary>Object kinds of the items associated with a task (OBJECT_TYPE of its related items: a document is 0).</summary>
    public enum AssociatedItemObjectType { Document = 0 }
}
