// Stand-in for the DevExpress dashboard model's argument axis of a chart.
namespace DevExpress.DashboardCommon
{
    public class ChartAxisX : ChartAxis
    {
        public bool EnableZooming { get; set; }
    }
}
