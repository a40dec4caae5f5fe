// Stand-in for Telerik UI for WPF's AreaSeries: an area series.

namespace Telerik.Windows.Controls.ChartView
{
    public class AreaSeries : CategoricalSeries
    {
    }
}
