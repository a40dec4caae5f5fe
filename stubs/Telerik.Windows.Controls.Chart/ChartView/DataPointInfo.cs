// Stand-in for Telerik UI for WPF's DataPointInfo: a data point found by the track ball.
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    public class DataPointInfo
    {
        public DataPoint DataPoint { get; set; }
    }
}
