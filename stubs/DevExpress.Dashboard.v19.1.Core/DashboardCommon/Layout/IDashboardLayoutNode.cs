// Stand-in for the DevExpress dashboard layout tree as the viewer reads it.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon.Layout
{
    public interface IDashboardLayoutNode
    {
        string DashboardItemName { get; }

        DashboardLayoutNodeType NodeType { get; }

        IEnumerable<IDashboardLayoutNode> ChildNodes { get; }
    }
}
