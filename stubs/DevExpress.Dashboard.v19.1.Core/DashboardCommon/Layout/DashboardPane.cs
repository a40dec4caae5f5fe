// Stand-in for the DevExpress dashboard's saved layout pane: a node of a saved layout tree with its size.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon.Layout
{
    public class DashboardPane
    {
        public DashboardLayoutNodeType Type { get; set; }

        public string Name { get; set; }

        public DashboardLayoutGroupOrientation Orientation { get; set; }

        public double Size { get; set; }

        public List<DashboardPane> Panes { get; set; }
    }
}
