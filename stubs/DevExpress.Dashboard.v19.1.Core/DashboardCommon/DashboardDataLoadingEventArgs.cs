// Stand-in for the DevExpress dashboard model's data-loading arguments: the data source asked for and the data handed back.
using System;

namespace DevExpress.DashboardCommon
{
    public class DashboardDataLoadingEventArgs : EventArgs
    {
        public DashboardDataLoadingEventArgs(IDashboardDataSource dataSource)
        {
            DataSource = dataSource;
        }

        public IDashboardDataSource DataSource { get; private set; }

        public object Data { get; set; }
    }
}
