// Stand-in for Telerik UI for WPF's CategoricalAxis: a category axis.

namespace Telerik.Windows.Controls.ChartView
{
    public class CategoricalAxis : Axis
    {
    }
}
