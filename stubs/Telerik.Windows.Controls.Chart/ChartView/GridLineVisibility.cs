// Stand-in for Telerik UI for WPF's GridLineVisibility: which grid lines of a chart are drawn.
namespace Telerik.Windows.Controls.ChartView
{
    public enum GridLineVisibility
    {
        None,
        X,
        Y,
        XY
    }
}
