// Stand-in for the DevExpress dashboard model's master-filter-cleared handler.
namespace DevExpress.DashboardCommon
{
    public delegate void MasterFilterClearedEventHandler(object sender, DashboardItemEventArgs e);
}
