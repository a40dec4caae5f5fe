// Stand-in for the DevExpress dashboard model's master-filter-set handler.
namespace DevExpress.DashboardCommon
{
    public delegate void MasterFilterSetEventHandler(object sender, DashboardItemEventArgs e);
}
