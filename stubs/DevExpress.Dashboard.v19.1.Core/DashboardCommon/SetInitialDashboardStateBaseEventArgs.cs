// Stand-in for the DevExpress dashboard model's initial-state arguments: the state a dashboard opens in.
using System;

namespace DevExpress.DashboardCommon
{
    public class SetInitialDashboardStateBaseEventArgs : EventArgs
    {
        public SetInitialDashboardStateBaseEventArgs(Dashboard dashboard)
        {
            Dashboard = dashboard;
        }

        public Dashboard Dashboard { get; private set; }

        public DashboardState InitialState { get; set; }
    }
}
