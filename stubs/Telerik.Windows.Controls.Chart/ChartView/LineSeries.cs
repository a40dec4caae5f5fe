// Stand-in for Telerik UI for WPF's LineSeries: a line series.

namespace Telerik.Windows.Controls.ChartView
{
    public class LineSeries : CategoricalSeries
    {
    }
}
