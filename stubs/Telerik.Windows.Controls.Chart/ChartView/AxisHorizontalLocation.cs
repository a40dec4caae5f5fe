// Stand-in for Telerik UI for WPF's AxisHorizontalLocation: the side a vertical axis is drawn on.
namespace Telerik.Windows.Controls.ChartView
{
    public enum AxisHorizontalLocation
    {
        Left,
        Right
    }
}
