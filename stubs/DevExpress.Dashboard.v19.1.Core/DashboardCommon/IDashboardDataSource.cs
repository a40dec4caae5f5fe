// Stand-in for the DevExpress dashboard model's IDashboardDataSource.
using DevExpress.DataAccess.Native;

namespace DevExpress.DashboardCommon
{
    public interface IDashboardDataSource
    {
        string ComponentName { get; }

        string Name { get; }

        IDataSetProvider GetDataSourceInternal();
    }
}
