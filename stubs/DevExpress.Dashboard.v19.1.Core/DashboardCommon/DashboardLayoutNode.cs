// Stand-in for the DevExpress dashboard model's layout node: one place in the dashboard layout tree.
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.Layout;

namespace DevExpress.DashboardCommon
{
    /// <summary>
    /// Reports any DashboardLayoutGroup, tab containers and pages included, as LayoutGroup; other
    /// nodes have no children, and a node without an item gives a null item name.
    /// </summary>
    public abstract class DashboardLayoutNode : IDashboardLayoutNode
    {
        public double Weight { get; set; }

        public DashboardItem DashboardItem { get; set; }

        string IDashboardLayoutNode.DashboardItemName
        {
            get { return DashboardItem == null ? null : DashboardItem.ComponentName; }
        }

        DashboardLayoutNodeType IDashboardLayoutNode.NodeType
        {
            get { return this is DashboardLayoutGroup ? DashboardLayoutNodeType.LayoutGroup : DashboardLayoutNodeType.Element; }
        }

        IEnumerable<IDashboardLayoutNode> IDashboardLayoutNode.ChildNodes
        {
            get
            {
                DashboardLayoutGroup group = this as DashboardLayoutGroup;
                return group == null ? Enumerable.Empty<IDashboardLayoutNode>() : group.ChildNodes.Cast<IDashboardLayoutNode>();
            }
        }
    }
}
