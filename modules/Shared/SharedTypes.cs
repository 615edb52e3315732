// Common constants, interfaces and small types of the product's Shared module.
using System.Data;

namespace Shared
{
    #region Return codes and constants

    /// <summary>Return code of the data and business calls: 1 success, negative failure.</summary>
    public enum ReturnCode { Success = 1, Successful = 1, NoData = 0, Failure = -1 }

    /// <summary>Return values of the database layer (compared with Tools.GetData).</summary>
    public static class EPCDatabase
    {
        /// <summary>Database call outcome.</summary>
        public enum DBReturnValues { Success = 1, Failure = -1 }
    }

    /// <summary>Common constants.</summary>
    public static class Constants
    {
        /// <summary>True as stored in flag columns.</summary>
        public const int BOOLEAN_FLAG_TRUE = 1;
        /// <summary>False as stored in flag columns.</summary>
        public const int BOOLEAN_FLAG_FALSE = 0;
        /// <summary>Row counts of a table.</summary>
        public enum DataTable_Row_Count { EmptyRowCount = 0 }
        /// <summary>Process id of the first row sent to a business object.</summary>
        public enum Process_ID { First_Process_ID = 1 }
        /// <summary>Array lengths.</summary>
        public enum Array_Length { One_Element = 1 }
        /// <summary>Selected-row counts of a grid.</summary>
        public enum Grid_Length { SingleRow = 1 }
        /// <summary>Function results.</summary>
        public enum FunctionReturn { SUCCESS = 1, FAILURE = -1 }
        /// <summary>Whether an integration (Tools.IntegratePart, IntegrateBOM) is in use.</summary>
        public enum Integration { NOT_IN_USE = 0, IN_USE = 1 }
    }

    /// <summary>Codes of the task header (WBS_DETAILS) shown in the task details.</summary>
    public static class TaskHeaderTable
    {
        /// <summary>STATUS: 0 unscheduled .. 4 completed.</summary>
        public enum Status { Unscheduled = 0, Scheduled = 1, WIP = 2, Issued = 3, Completed = 4 }
        /// <summary>PLAN_STATUS.</summary>
        public enum PlanStatus { Unscheduled = 0, Scheduled = 1 }
        /// <summary>PROGRESS_VALUE_TYPE.</summary>
        public enum ProgressValueType { Date = 0, Percentage = 1, Quanity = 2, Hybrid = 3 }
    }

    /// <summary>IS_DOCUMENTTASK flag of a task.</summary>
    public enum DocumentTask { No = 0, Yes = 1 }

    /// <summary>Activity-log message numbers (passed to Tools.GetMessage).</summary>
    public static class NucleusActivityLog
    {
        /// <summary>Action item linked to a task.</summary>
        public const int A2002_27 = 2002027;
    }

    #endregion

    #region Interfaces

    /// <summary>Marks the WBS window of the module (frmWBSMain).</summary>
    public interface IWBS { }

    /// <summary>Marks the task workspace window of the module (frmTaskWorkspace).</summary>
    public interface ITaskworkspace { }

    /// <summary>
    /// Windows of other modules that the host opens for an object (Tools.oIShowObj). The host main window
    /// implements it.
    /// </summary>
    public interface IShowObjects
    {
        /// <summary>Sends a task on (transmittal prompt).</summary>
        int SentTask(int iTaskId, ref string sErr);
        /// <summary>Creates a new BOM (or picks an existing one) for a part genealogy; the id comes back in iObjectId.</summary>
        int ShowNewBOM(int iPartGenoKey, DataTable oDtGeno, Enumerators.ObjectType eObjectType, bool bAddToTask, bool bNew, ref int iObjectId);
        /// <summary>Shows a BOM.</summary>
        void ViewBOM(int iBomId);
        /// <summary>Shows the details of a BOM.</summary>
        void ViewBOMDetails(int iBomId, string sBomNo);
        /// <summary>Opens a document associated with another object.</summary>
        int ViewAssociatedDocument(int iDocId, int iAssociatedId, int iAssociatedType, bool bCanOpen, ref string sMessage);
        /// <summary>Shows the dashboard comparing two revisions of a WBS.</summary>
        void ShowCompareDashBoard(ref Tools oTools, int iWbsId, int iSourceRevNo, int iDestinationRevNo, int iOrderId);
        /// <summary>Opens a document.</summary>
        int Show(int iDocId, ref string sErr);
        /// <summary>Shows the host's explorer pane.</summary>
        int ShowExplorer(ref string sResult);
        /// <summary>Shows the scheduling of a rule set for an object.</summary>
        void ShowScheduling(ref Tools oTools, int iRuleSetId, int iObjectId, int iOrderId, string sObjectType);
        /// <summary>Gives the schema of the associated-document set.</summary>
        int GetAssociatedSchema(ref DataSet oDsSchema, ref string sErr);
        /// <summary>Associates documents (rows of oDsAssociated) with a document.</summary>
        int AddAssociatedDocument(int iDocId, int iAssociationType, DataSet oDsAssociated, ref string sErr, int iMode);
        /// <summary>Shows the details of an associated object.</summary>
        int ShowAssoDetails(int iAssociatedId, int iAssociationType, ref string sErr);
        /// <summary>Removes an association of a document.</summary>
        int RemoveAssoicatedDocument(int iDocId, int iAssociatedId, int iAssociationType, ref string sErr);
    }

    #endregion

    #region Type holders named by using aliases

    /// <summary>Business objects.</summary>
    public static class BizObject
    {
        /// <summary>The task business object.</summary>
        public static class Task
        {
            /// <summary>XML form of a task.</summary>
            public static class XMLObject { }
            /// <summary>Level manager of tasks.</summary>
            public static class LevelManager
            {
                /// <summary>Level structure.</summary>
                public static class Structure { }
                /// <summary>Level enumerations.</summary>
                public static class Enumerators { }
            }
        }
    }

    /// <summary>Column names of the Nucleus tables.</summary>
    public static class NucleusColumns { }

    /// <summary>Common strings.</summary>
    public static class cStrings { }

    /// <summary>Views of the Nucleus application.</summary>
    public static class AppNucleusView { }

    #endregion
}

namespace Shared.WBS
{
    // A namespace, not a class: files importing both Shared and EPCBL write WBS for EPCBL.WBS, and the
    // column names are always written Shared.WBS.Columns.X.

    /// <summary>Column names of the WBS task tables.</summary>
    public static class Columns
    {
        public const string TASK_ID = "TASK_ID", TASK_NAME = "TASK_NAME", TASK_REVNO = "TASK_REVNO", WBS_ID = "WBS_ID",
            ORDER_ID = "ORDER_ID", GENO_KEY = "GENO_KEY", CUST_WEIGHTAGE = "CUST_WEIGHTAGE", ROW_STATUS = "ROW_STATUS",
            PROCESS_ID = "PROCESS_ID", ERROR = "ERROR", _NUCLEUS_ERROR_MESSAGE_ = "_NUCLEUS_ERROR_MESSAGE_",
            OBJECT_ID = "OBJECT_ID", OBJECT_TYPE = "OBJECT_TYPE", OBJECT_REV_NO = "OBJECT_REV_NO",
            CHAR_ID = "CHAR_ID", CHAR_FIELD = "CHAR_FIELD", CHAR_VALUE = "CHAR_VALUE", CLASS_ID = "CLASS_ID",
            FIELD_NAME = "FIELD_NAME", IS_SELECTED = "IS_SELECTED", LOV = "LOV", LOV_ID = "LOV_ID",
            LOV_TYPE = "LOV_TYPE", LOV_DISPLAY = "LOV_DISPLAY";
    }
}

namespace Shared.Utilities
{
    /// <summary>Utilities of the WBS module.</summary>
    public static class WorkBreakdown
    {
        /// <summary>Operations on the custom fields of a task grid.</summary>
        public enum CustomFieldOperation { FILLGRIDFROMCUSTOMPROPERTY = 1, SAVECUSTOMPROPERTYFORGRID = 2 }
    }
}

namespace Shared.Classes { }
namespace Shared.CacheProvider { }
namespace Shared.TypedDataSets { }
namespace Shared.Exceptions { }
namespace Shared.Inbox { }
