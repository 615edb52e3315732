// Stand-in for DevExpress: namespaces of the tree list, bars and charts that WorkBreakdown imports with 'using' but from
// which it uses no type. A namespace exists in a compiled assembly only through a public type, so each gets one marker.
namespace DevExpress.XtraTreeList.Dragging
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraTreeList.Frames
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraTreeList.Menu
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraTreeList.Repository
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraTreeList.StyleFormatConditions
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraTreeList.ToolTipController
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraBars.Docking
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraBars.Docking2010
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraBars.Helpers
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraCharts.Designer
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraCharts.Native
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
namespace DevExpress.XtraCharts.Wizard
{
    /// <summary>Marks the namespace.</summary>
    public static class NamespaceAnchor { }
}
