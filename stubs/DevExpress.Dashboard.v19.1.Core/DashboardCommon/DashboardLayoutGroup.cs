// Stand-in for the DevExpress dashboard model's layout group: nodes laid out in a row or column.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class DashboardLayoutGroup : DashboardLayoutNode
    {
        private readonly List<DashboardLayoutNode> _childNodes = new List<DashboardLayoutNode>();

        public DashboardLayoutGroupOrientation Orientation { get; set; }

        public List<DashboardLayoutNode> ChildNodes
        {
            get { return _childNodes; }
        }
    }
}
