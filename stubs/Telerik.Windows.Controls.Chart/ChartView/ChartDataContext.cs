// Stand-in for Telerik UI for WPF's ChartDataContext: what lies under the track ball.

namespace Telerik.Windows.Controls.ChartView
{
    public class ChartDataContext
    {
        public DataPointInfo ClosestDataPoint { get; set; }
    }
}
