// Namespaces of the module that the task details files import (frmTaskDetails.DisableButtons.cs, frmTaskDetails.ReassignAndDocumentNumbers.cs, frmTaskDetails.DateEditorsAndLegend.cs, frmTaskDetails.DefaultViews.cs) but from
// which nothing is used by name. Each holds a marker type, since C# only knows a namespace that declares a type.

namespace WorkBreakdown.UIDependencies
{
    /// <summary>Marks the namespace of the module's UI dependencies.</summary>
    internal static class UIDependenciesNamespace { }
}

namespace WorkBreakdown.DataProvider
{
    /// <summary>Marks the namespace of the module's data providers.</summary>
    internal static class DataProviderNamespace { }
}

namespace WorkBreakdown.Properties.Designer
{
    /// <summary>Marks the namespace of the designer resources.</summary>
    internal static class DesignerNamespace { }
}

namespace WorkBreakdown_Nucleus.BusinessLogic
{
    /// <summary>Marks the namespace of the module's Nucleus business logic.</summary>
    internal static class BusinessLogicNamespace { }
}
