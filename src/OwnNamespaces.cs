// Namespaces of the module that WBSTools.ProgressChart.cs, frmWBSMain.GridPasteValidation.cs and frmWBSMain.PasteSpecial.cs import but from which
// nothing is used by name (the set-up screens and generated web references are not part of this code).
// Each holds a marker type, since C# only knows a namespace that declares a type.

namespace WorkBreakdown.WBS_Setup
{
    /// <summary>Marks the namespace of the WBS set-up screens.</summary>
    internal static class WBSSetupNamespace { }
}

namespace WorkBreakdown.CBS_Setup
{
    /// <summary>Marks the namespace of the CBS set-up screens.</summary>
    internal static class CBSSetupNamespace { }
}

namespace WorkBreakdown.ClassFiles
{
    /// <summary>Marks the namespace of the module's helper classes.</summary>
    internal static class ClassFilesNamespace { }
}

namespace WorkBreakdown.WebReference
{
    /// <summary>Marks the namespace of the module's web references.</summary>
    internal static class WebReferenceNamespace { }
}
