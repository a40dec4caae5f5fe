// Stand-in for Telerik UI for WPF's ChartSeriesProvider: builds a chart's series from a data source.
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    public class ChartSeriesProvider : DependencyObject
    {
    }
}
