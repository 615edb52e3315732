using System.Data;

namespace WorkBreakdown
{
    public partial class WBSFunctions
    {
        #region Nested types

        /// <summary>Kinds of objects linked to a task (WBS_OBJECTS.OBJECT_TYPE).</summary>
        public enum WBSObjectType { Document = 0, Part = 2, BOM = 3 }

        /// <summary>Workspace windows the host shows (Tools.WSActiveForm tells which one is active).</summary>
        public enum WSForms { TASK = 1, DOCUMENT = 2 }

        #endregion
    }

    /// <summary>
    /// The out-parameter forms of WBSFunctions calls (callers write "out sErr" where the methods take
    /// ref); C# cannot overload on ref/out alone, so these are extension methods.
    /// </summary>
    public static class WBSFunctionsOutCalls
    {
        /// <summary>DisableLinkedDoc with the message as an out parameter.</summary>
        public static bool DisableLinkedDoc(this WBSFunctions oFunctions, int iTaskId, out string sErr)
        {
            sErr = string.Empty;
            return oFunctions.DisableLinkedDoc(iTaskId, ref sErr);
        }

        /// <summary>AddRelatedItemsToTask with the message and the cancel flag as out parameters.</summary>
        public static int AddRelatedItemsToTask(this WBSFunctions oFunctions, Shared.Enumerators.WorkBreakdown.ObjectType eObjectType, DataSet oDsParam,
            ref DataSet oDsObjects, ref DataSet oDsCorrespondence, int iTask_RevNo, ref DataSet oDsRes, out string sErr, out int iFormCancelled,
            bool IsDisableLinkedDoc, string sFileName, Shared.Enumerators.AddFileType eFileType)
        {
            sErr = string.Empty;
            iFormCancelled = 0;
            return oFunctions.AddRelatedItemsToTask(eObjectType, oDsParam, ref oDsObjects, ref oDsCorrespondence, iTask_RevNo, ref oDsRes, ref sErr,
                ref iFormCancelled, IsDisableLinkedDoc, sFileName, eFileType);
        }
    }
}
