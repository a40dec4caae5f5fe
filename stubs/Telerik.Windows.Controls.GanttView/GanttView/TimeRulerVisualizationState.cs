// Stand-in for Telerik UI for WPF's TimeRulerVisualizationState: what the time ruler is drawing.

namespace Telerik.Windows.Controls.GanttView
{
    public class TimeRulerVisualizationState
    {
    }
}
