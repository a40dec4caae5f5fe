// Stand-in for the DevExpress dashboard model's data-loading handler.
namespace DevExpress.DashboardCommon
{
    public delegate void DashboardDataLoadingEventHandler(object sender, DashboardDataLoadingEventArgs e);
}
