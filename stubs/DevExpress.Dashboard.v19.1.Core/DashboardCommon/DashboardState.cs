// Stand-in for the DevExpress dashboard model's DashboardState: parameter values and item states.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class DashboardState
    {
        public DashboardState()
        {
            Parameters = new List<DashboardParameterState>();
            Items = new List<DashboardItemState>();
        }

        public List<DashboardParameterState> Parameters { get; set; }

        public List<DashboardItemState> Items { get; set; }
    }
}
