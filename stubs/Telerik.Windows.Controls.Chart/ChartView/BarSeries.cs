// Stand-in for Telerik UI for WPF's BarSeries: a bar series.

namespace Telerik.Windows.Controls.ChartView
{
    public class BarSeries : CategoricalSeries
    {
    }
}
