// Stand-in for Telerik UI for WPF's PieSeries: a pie series.

namespace Telerik.Windows.Controls.ChartView
{
    public class PieSeries : ChartSeries
    {
    }
}
