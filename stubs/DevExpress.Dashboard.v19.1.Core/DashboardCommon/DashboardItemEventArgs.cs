// Stand-in for the DevExpress dashboard model's item event arguments: the item an interaction happened on.
using System;

namespace DevExpress.DashboardCommon
{
    public class DashboardItemEventArgs : EventArgs
    {
        public DashboardItemEventArgs(string dashboardItemName)
        {
            DashboardItemName = dashboardItemName;
        }

        public string DashboardItemName { get; private set; }
    }
}
