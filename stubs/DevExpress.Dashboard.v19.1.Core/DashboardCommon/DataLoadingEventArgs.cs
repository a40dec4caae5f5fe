// Stand-in for the DevExpress dashboard's data-loading arguments: the data source name asked for and the data handed back.
using System;

namespace DevExpress.DashboardCommon
{
    public class DataLoadingEventArgs : EventArgs
    {
        public DataLoadingEventArgs(string dataSourceName)
        {
            DataSourceName = dataSourceName;
        }

        public string DataSourceName { get; private set; }

        public object Data { get; set; }
    }
}
