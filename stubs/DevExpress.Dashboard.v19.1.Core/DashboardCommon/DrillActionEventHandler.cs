// Stand-in for the DevExpress dashboard model's drill-down and drill-up handler.
namespace DevExpress.DashboardCommon
{
    public delegate void DrillActionEventHandler(object sender, DashboardItemEventArgs e);
}
