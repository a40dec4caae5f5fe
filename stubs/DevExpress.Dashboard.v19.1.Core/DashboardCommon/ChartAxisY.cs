// Stand-in for the DevExpress dashboard model's value axis of a chart pane.
namespace DevExpress.DashboardCommon
{
    public class ChartAxisY : ChartAxis
    {
        public bool ShowGridLines { get; set; }

        public bool AlwaysShowZeroLevel { get; set; }
    }
}
