// The product's common enumerations of the Nucleus layer (namespace Shared.NucleusEnumerators).
// The code imports this as a namespace (using Shared.NucleusEnumerators; using Shared.NucleusEnumerators.Task;)
// and also writes NucleusEnumerators.X with only "using Shared;": see the global alias in GlobalUsings.cs.

namespace Shared.NucleusEnumerators
{
    #region Return codes

    /// <summary>
    /// Return code of the Nucleus calls. Every "success" spelling is 1 (it is compared with the 1 of
    /// Tools.GetData), every plain failure is -1; the other outcomes have values of their own.
    /// </summary>
    public enum ReturnCode_Nucleus
    {
        Success = 1, SUCCESS = 1, success = 1, Succeeded = 1, SUCCEEDED = 1, Succeed = 1, Successful = 1,
        Successfull = 1, OK = 1, CALL_SUCCEEDED = 1, Passed = 1, Nuc_SUCCESS = 1, Nucleus_Success = 1,
        OperationSuccess = 1, ReturnSuccess = 1, Returned_True = 1, Err_NoError = 1, DBSqlexecutesuccessfully = 1,
        Nucleus_False = 0,
        Failure = -1, FAILURE = -1, Failed = -1, FAILED = -1, failed = -1, FAIL = -1, Fail = -1, Error = -1,
        ERROR = -1, ReturnFail = -1, OperationFailed = -1, Nuc_NOT_SUCCESSFUL = -1,
        PartialSuccess = 2, ReturnPartialSuccess = 2,
        Warning = 3, CacheWarning = 4,
        NoPermission = -2, ACCESS_FAILED = -3, Not_In_UsersDomain = -4, InvalidReference = -5,
        SettingDataRowFailed = -6, WorkFlow_Exception = -7, UnExpectedReturnCode = -8, Nucleus_Unknown = -9,
        Nuc_UNKNOWN_ERROR = -10, Declared = -11, Default = -12, RETURN_CODE_IS_YET_TO_BE_FILLED_UP = -13
    }

    /// <summary>Plain success code of some Nucleus helpers.</summary>
    public enum ReturnValue { SUCCESS = 1, FAILURE = -1 }

    /// <summary>Outcome of a bulk routing of tasks.</summary>
    public enum BulkRouteRetCode { Success = 1, Failed = -1, ErrorsOccured = -2, Cancelled = -3, NoSelectedRows = -4 }

    #endregion

    #region Objects

    /// <summary>
    /// The business objects of the product. OBJECT_TYPE columns hold these numbers (a related item is a
    /// document when OBJECT_TYPE is 0); some tables hold the member name instead.
    /// </summary>
    public enum Nucleus_Objects
    {
        Document = 0, DOCUMENT = 0, Doc = 0, DOC = 0, Documents = 0, DOC_INFO = 0,
        Task = 1, TASK = 1, task = 1, TASKS = 1, TSK = 1, TNSK = 1, WBS_TASK = 1, TASK_ITEM = 1,
        Part = 2, BOM = 3,
        WBS = 4, WorkBreakdown = 4, WorkBreakDown = 4, Workbreakdown = 4, WorkbreakdownStructure = 4,
        Workbreakdown_Structure = 4, Work_Breakdown_Structure = 4, WORK_BREAKDOWN_STRUCTURE = 4,
        WORKBREAKDOWNSTRUCTURE = 4, Task_Management_Structure = 4,
        Project = 5, JOB = 5,
        Transmittal = 6, iWork_Flow = 7, Genealogy = 8, DocumentGenealogy = 8, EOR = 9, SUPPORT_DOC = 10,
        IFC_DOCUMENT = 11, CInstance = 12, DEA_OBJECT = 13, TaskWorkspace = 14, WorkSpaceCustomer = 15, FILE_MASTER = 16,
        Work_Order = 18,
        UNTYPED = -1, None = -1, NONE = -1
    }

    /// <summary>Object kinds linked to a task.</summary>
    public enum Object { Part = 2, BOM = 3, Action_Item = 17 }

    /// <summary>Object kinds (BOM lookups).</summary>
    public enum Objects { Part = 2, BOM = 3 }

    /// <summary>Lifecycle status of a task object: MR (ready, the new task's 0), WA (waiting), OBS (obsolete).</summary>
    public enum ObjectStatus { MR = 0, WA = 1, OBS = 9 }

    /// <summary>How an object is tied to a task (WBS_OBJECTS.LINK_TYPE): linked (its own, 0) or only referred to (1).</summary>
    public enum LinkStatus { Linked = 0, Referred = 1 }

    /// <summary>Link kinds of task objects (M = main, LINK_TYPE 0).</summary>
    public enum LinkType { M = 0 }

    /// <summary>Characteristics (custom fields) settings.</summary>
    public static class Characteristics
    {
        /// <summary>Object a characteristic belongs to.</summary>
        public enum ObjectType { Document = 0, Task = 1, Part = 2, BOM = 3 }
    }

    /// <summary>Value types of a characteristic.</summary>
    public enum CharacteristicsValueType { String = 0, Numeric = 1, DateTime = 2, LOV = 3 }

    #endregion

    #region Status

    /// <summary>WBS task status (WBS_DETAILS.STATUS): 0 unscheduled .. 4 completed.</summary>
    public enum TaskStatus { NEW = 0, NotStarted = 0, Pending = 1, Routed = 2, Ended = 3, CMPD = 4, Completed = 4, COMPLETED = 4 }

    /// <summary>Task status as the Nucleus task object reports it.</summary>
    public enum Tasks { NEW = 0, SCHEDULED = 1, WIP = 2, ISSUED = 3, COMPLETED = 4 }

    /// <summary>Task types (WBS_DETAILS.IS_SUMMARY).</summary>
    public enum TaskType { TASK = 0, SUMMARY = 1 }

    /// <summary>Stage status of a running workflow.</summary>
    public enum WorkflowStageStatus { INITIAL = 0, WORK_IN_PROGRESS = 1, COMPLETED = 2 }

    /// <summary>What to do when a task with a guided workflow starts.</summary>
    public enum WFGuidedOption { Prompt = 0, ShowDialog = 1, StartWF = 2 }

    #endregion

    #region Security

    /// <summary>Access level of a user on an object.</summary>
    public enum SecurityAccess
    {
        None = 0, NA = 0, Default = 0, NoAccess = 0, No_Access = 0, NO_ACCESS = 0, Deny = 0,
        View = 1, Add = 2, FullControl = 3, ALL_ACCESS = 3
    }

    /// <summary>Project security rights.</summary>
    public static class Project
    {
        /// <summary>Rights on a project.</summary>
        public enum Security { VIEW = 1 }
    }

    #endregion

    #region Cache and settings

    /// <summary>User cache entries (EVMS column choices and the login).</summary>
    public enum CacheType
    {
        Login_Name = 0,
        CONTROL_PLANNED_START_DATE = 1, CONTROL_PLANNED_FINISH_DATE, CONTROL_PLANNED_PERCENTAGE,
        CONTROL_EARLY_START_DATE, CONTROL_EARLY_FINISH_DATE, CONTROL_EARLY_PERCENTAGE,
        CONTROL_LATE_START_DATE, CONTROL_LATE_FINISH_DATE, CONTROL_LATE_PERCENTAGE,
        CONTROL_FORECAST_START_DATE, CONTROL_FORECAST_FINISH_DATE, CONTROL_FORECASE_PERCENTAGE,
        CONTROL_ACTUAL_START_DATE, CONTROL_ACTUAL_FINISH_DATE, CONTROL_EARNED_PERCENTAGE, CONTROL_CTP
    }

    /// <summary>Categories of cached settings.</summary>
    public enum CacheCategory { User_Cache = 1, System_Cache = 2 }

    /// <summary>Cache keys of the WBS.</summary>
    public enum WBS { CACHE_WBS = 1 }

    /// <summary>Arbitrary cache keys.</summary>
    public enum Arbitary { WBS_ID = 1 }

    /// <summary>Cached views of the program details.</summary>
    public enum Nucleus_Cache { ProgramDetails = 1, ProgDetails_OptedView = 2 }

    /// <summary>View usage.</summary>
    public enum Nucleus_Usage { DefaultView = 1 }

    /// <summary>E-Maid (error list) processes.</summary>
    public enum Nucleus_EMaid { EMaid_GetErrorList = 1 }

    /// <summary>Control kinds.</summary>
    public enum ControlType { TASK_CONTROL = 1 }

    /// <summary>Process ids of the Wrench server.</summary>
    public enum Wrench_Processes { Add_Document = 1 }

    #endregion

    #region Module groups

    /// <summary>Enumerations of the document module.</summary>
    public static class Document
    {
        /// <summary>Document kinds.</summary>
        public enum DocumentType { NORMAL = 0, PLANNER = 1 }
        /// <summary>Document operations.</summary>
        public enum Operations { UpdateCorrespondence = 1 }
        /// <summary>Document rights.</summary>
        public enum Security
        {
            Download = 1, GroupHeader, MarkupAttachments, ProjectReferenceAdd, ReservationOnCheckOut,
            AddSquadCheckComments, SecBulkSQRDel, UploadSpectorCheckFile, View
        }
    }

    /// <summary>Enumerations of the minutes-of-meeting module.</summary>
    public static class MOM
    {
        /// <summary>Status of a meeting action item.</summary>
        public enum MOMStatus { Open = 0, Closed = 1 }
    }

    /// <summary>Order (project) properties.</summary>
    public static class Order
    {
        /// <summary>Property groups of an order.</summary>
        public enum OrderProperties { Basic = 0 }
    }

    /// <summary>Resource management.</summary>
    public static class ResourceManagement
    {
        /// <summary>Property groups of a crew.</summary>
        public enum CrewProperties { Basic = 0 }
    }

    /// <summary>Shared flags and options of the utilities.</summary>
    public static class Utilities
    {
        /// <summary>Flag value of Yes_No.Yes.</summary>
        public const int Yes = 1;
        /// <summary>Flag value of Yes_No.No.</summary>
        public const int No = 0;
        /// <summary>Yes/No flag; the saved text is the member name.</summary>
        public enum Yes_No { No = 0, Yes = 1 }
        /// <summary>Whether a task contributes towards the plan or the actual.</summary>
        public enum CONTRIBUTION_TOWARDS { PLAN = 0, ACTUAL = 1 }
        /// <summary>Progress basis.</summary>
        public enum ProgressTowards { Plan = 0, Actual = 1 }
        /// <summary>Message severity settings.</summary>
        public enum MessageSetting { Warning = 1, Stop = 2 }
        /// <summary>Copy options of a WBS export.</summary>
        public enum WBS_ExportCopyOption { None = 0 }
        /// <summary>Summary-row display settings of the WBS columns.</summary>
        public enum WBS_Column_SummaryShow
        {
            PLANNED_START_DATE_SUMMARY_SHOW = 1, PLANNED_FINISH_DATE_SUMMARY_SHOW, PLANTED_PERCENT_SUMMARY_SHOW,
            EARLY_START_DATE_SUMMARY_SHOW, EARLY_FINISH_DATE_SUMMARY_SHOW, EARLY_PERCENT_SUMMARY_SHOW,
            LATE_START_DATE_SUMMARY_SHOW, LATE_FINISH_DATE_SUMMARY_SHOW, LATE_PERCENT_SUMMARY_SHOW,
            FORECAST_START_DATE_SUMMARY_SHOW, FORECAST_FINISH_DATE_SUMMARY_SHOW, FORECAST_PERCENT_SUMMARY_SHOW,
            ACTUAL_START_DATE_SUMMARY_SHOW, ACTUAL_FINISH_DATE_SUMMARY_SHOW, EARNED_PERCENT_SUMMARY_SHOW,
            CTP_PERCENT_SUMMARY_SHOW
        }
    }

    /// <summary>Enumerations of the workflow module.</summary>
    public static class WorkFlow
    {
        /// <summary>Workflow operations (security and logging).</summary>
        public enum Operations { WORKFLOW = 1, GetWorkFlow, CurrentStage_Bypass, Detach_Object }
        /// <summary>Kinds of change to a workflow.</summary>
        public enum ChangeType { Add = 1, Modify = 2, Delete = 3 }
        /// <summary>Stage resource kinds.</summary>
        public enum ResourceType { Regular = 0, CC = 1 }
        /// <summary>Routing actions.</summary>
        public enum RoutingAction { RoutingAction_NotifyBy_Bypass = 1 }
        /// <summary>Stage kinds.</summary>
        public enum StageType { Normal = 0, CheckList = 1 }
    }

    /// <summary>Enumerations of the work breakdown structure.</summary>
    public static class WorkbreakdownStructure
    {
        /// <summary>WBS rights.</summary>
        public enum Security { VIEW = 1, EDIT, Edit_Structure, Manage, SCHEDULE, AdoptTask }
        /// <summary>WBS operations.</summary>
        public enum Operations { Create = 1, Update, Delete, CreateUpdateDeleteMailTrigger }
        /// <summary>WBS property groups; PackageBased is the IS_PACKAGE_BASED_PROGRESS flag of a package-based WBS.</summary>
        public enum WBSProperties { Grid = 1, NotificationContents, PackageBased = 1 }
        /// <summary>Alternate working day options.</summary>
        public enum AWDaysOption { None = 0, SchduledStartDate = 1, PriorToScduledStartDate = 2 }
        /// <summary>Constraint operations.</summary>
        public enum ConstarintType { CREATE_CONSTRAINT = 1, REMOVE_CONSTAINT = 2, RESET_CONSTAINT = 3 }
        /// <summary>Cut or copy.</summary>
        public enum CutOrCopy { CUT = 0, COPY = 1 }
        /// <summary>Indent operations of the tree.</summary>
        public enum IndentType { INDENT = 0, OUTDENT = 1, MOVEUP = 2, MOVEDOWN = 3 }
        /// <summary>Link kinds of WBS objects.</summary>
        public enum LinkType { Reference = 0, Attachment = 1 }
        /// <summary>Key mapping.</summary>
        public enum PrimaryKeyMapping { TASK_ID = 1, WbsId = 1 }
        /// <summary>Condition codes of the WBS filter.</summary>
        public enum WBSConditionCodes { TASKID = 1 }
        /// <summary>Filter conditions.</summary>
        public enum WBSFilter_Condition { IN = 1 }
        /// <summary>Status of a work package.</summary>
        public enum WorkPackageStatus { Draft = 0, Released = 1 }
    }

    #endregion
}

namespace Shared.NucleusEnumerators.Check { }

namespace Shared.NucleusEnumerators.Task
{
    /// <summary>Property groups of a task read through the Nucleus task object.</summary>
    public enum TaskProperties
    {
        ALL = 0, Basic, FULL_DETAILS, OPTIONAL_FIELDS, CustomFields, Schedule, TaskSchedule, Resources, TaskResource,
        Precedors, Objects, RELATED_FILES_DETAILS, Correspondence, ACTION_ITEM, RuleSets, RULE_DETAILS, RULE_ID,
        RuleRelatedTask, GENEALOGY, TASK_LOG, OldRevisions, LATESTREVISION, Order, BETA_DISTRIBUTION,
        BIO_SENSITIVE_INDICATOR, COMPLETE, DATE_ENHANCEMENT_STANDARD, IS_DELETED, TASK_NO, TASK_REVNO_KEY, TASK_TYPE,
        TaskID, TaskStatus, strSchStart, task_properties
    }

    /// <summary>Task operations (security, logging and the Nucleus task object).</summary>
    public enum Operations
    {
        Add = 1, ADD = 1, Modify = 2, Update = 2, UPDATE = 2, UPDATE_TASK = 2, DELETE = 3, SAVE = 4,
        CREATE_Task = 5, ManageTask_Create = 5, ManageTask = 6, MANAGE = 6, TRANS_MANAGE_TASK = 7,
        ManageTaskRelatedItems = 8, AddRelatedItems = 9, ADD_TASK_RELATED_FILE = 10, Associate_Objects = 11,
        Link = 12, LINK_TASK = 12, DETACH = 13, DetachDoc = 13, Assign = 14, MANAGE_CHECKLIST = 15, TaskRule = 16,
        ManageTask_Rule_Manual = 17, TaskAndTemplate_Update = 18
    }

    /// <summary>Tables of the task schema handed to ManageTask (the names are the table names).</summary>
    public enum TaskSchema { INPUT_MAIN, INPUT_TASK_RELATED_ITEMS_CREATE, PROCESS_DETAILS }
    /// <summary>Columns of INPUT_MAIN.</summary>
    public enum InputMain { PROCESS_ID, TASK_ID, _PROCESS_STATUS_ }
    /// <summary>Columns ManageTask adds to INPUT_MAIN.</summary>
    public enum InputTask { _NUCLEUS_ERROR_MESSAGE_ }
    /// <summary>Columns of INPUT_TASK_RELATED_ITEMS_CREATE.</summary>
    public enum TaskRelatedItems { PROCESS_ID, OBJECT_ID, OBJECT_TYPE, LINK_TYPE, WEIGHTAGE }

    /// <summary>Task rights.</summary>
    public enum Security { Start = 1, Execute, ControlWorkflow, ReferDocument, Sec_To_Work_With_Workflow, Edit_Msg_Attachments }

    /// <summary>Status values of the Nucleus task object.</summary>
    public enum TaskStatus
    {
        IDENTIFIED = 0, WorkInProgress = 2, Completed = 4, Hold = 5, IN_DEFINITION = 6, SIGNAL = 7, TRANSACTION_SHEET = 8
    }

    /// <summary>Activity status of a task.</summary>
    public enum ActiveStatus { New = 0, Open = 1, Closed = 2 }

    /// <summary>Cut or copy of tasks (a copy, not 0, gets the further paste options).</summary>
    public enum Cut_Copy { Cut = 0, Copy = 1, COPY = 1 }

    /// <summary>Where pasted tasks go.</summary>
    public enum PasteOption { InsideSelected = 1, SubTask = 2 }

    /// <summary>Start or complete a task.</summary>
    public enum Start_Complete { Start = 1, START = 1, Complete = 2 }

    /// <summary>Process status of a row sent to the task object.</summary>
    public enum Status { Succeed = 1, SummaryIssued = 2, Failed = -1 }

    /// <summary>Quantity the beta distribution is spread over.</summary>
    public enum DistributeOn { EstimatedQuantity = 1, ForecastQuantity = 2 }

    /// <summary>Interval of the beta distribution (the interval ids of the distribution window).</summary>
    public enum DistributionInterval { Weekly = 0, Monthly = 1 }

    /// <summary>Object kinds linked to a task (WBS_OBJECTS.OBJECT_TYPE: an action item is Object.Action_Item).</summary>
    public enum LinkedObjectTypes { ActionItems = 17 }

    /// <summary>Process ids of the task object.</summary>
    public enum ProcessIds { UpdateBasicDetails = 1 }

    /// <summary>How task progress is closed.</summary>
    public enum ProgressClosureValues { PercentProgress = 0, NumericProgress = 1 }

    /// <summary>Rule kinds.</summary>
    public enum RuleType { TYPE_RULE = 1 }

    /// <summary>Correspondence groups of a task.</summary>
    public enum TaskCorrespondene { GroupCapton = 1 }

    /// <summary>Process status of a task line.</summary>
    public enum TaskLineProcessStatus { NewEntryAdded = 1 }

    /// <summary>How progress is entered.</summary>
    public enum TaskProgress { Automatic = 0, Manual = 1 }
}
