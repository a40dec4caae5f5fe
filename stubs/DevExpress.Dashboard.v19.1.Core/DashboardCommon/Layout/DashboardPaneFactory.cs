// Stand-in for the DevExpress dashboard's factory of saved layout panes.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon.Layout
{
    public class DashboardPaneFactory
    {
        public virtual DashboardPane CreatePane()
        {
            return new DashboardPane() { Panes = new List<DashboardPane>() };
        }
    }
}
