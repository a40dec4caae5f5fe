// Stand-in for Telerik UI for WPF's DoughnutSeries: a doughnut series.

namespace Telerik.Windows.Controls.ChartView
{
    public class DoughnutSeries : PieSeries
    {
    }
}
