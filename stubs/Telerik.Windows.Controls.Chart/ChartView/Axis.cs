// Stand-in for Telerik UI for WPF's Axis: a chart axis.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ChartView
{
    public abstract class Axis : Control
    {
    }
}
