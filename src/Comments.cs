namespace WorkBreakdown
{
    /// <summary>
    /// Codes of the task workspace (frmTaskWorkspace.CustomViewsAndGridEvents.cs imports them with
    /// <c>using static WorkBreakdown.Comments;</c>).
    /// </summary>
    public static class Comments
    {
        /// <summary>Codes of the workspace views, grid values and flags.</summary>
        public static class DocTypes
        {
            /// <summary>WS_VIEWS.IS_PUBLIC.</summary>
            public enum Views { Personal = 0, Public = 1 }

            /// <summary>WS_VIEWS.TYPE and WS_USER_DEFAULT_VIEWS.TYPE of the task workspace (written as 0 on closing).</summary>
            public enum Comn { Task = 0 }

            /// <summary>View file ids that are no WS_VIEWS file: the plain grid and the advanced grid (-1 is "no view").</summary>
            public enum Files { Regular = -1, AdvancedView = -2 }

            /// <summary>Mode of the grid (iAdvancedView).</summary>
            public enum FileType { Normal = 0, Advanced = 1 }

            /// <summary>Integer flags.</summary>
            public enum BOOL { FALSE = 0, TRUE = 1 }

            /// <summary>DOC_PIN of a workspace row (icon of the document column).</summary>
            public enum DocPriority { Normal = 0, TransmittalDoc = 1, ConfigItemDoc = 2, WorkPacketAttachment = 3, OpenInAuthoring = 4 }

            /// <summary>PRIORITY of a task (the priority search takes the list position as the value).</summary>
            public enum Priority { Low = 0, Normal = 1, High = 2 }

            /// <summary>STATUS codes named in the status column's tooltip.</summary>
            public enum Status { Open = 0, Hold = 1, Closed = 2 }

            /// <summary>Positions in the search lists.</summary>
            public enum SearchIndex { first = 0 }
        }

        /// <summary>Numeric constants.</summary>
        public enum NumEnum { Zero = 0 }

        /// <summary>Tables of the workspace DataSet.</summary>
        public enum WorkspaceTables { Task = 0 }
    }
}
