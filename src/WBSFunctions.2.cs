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
}
