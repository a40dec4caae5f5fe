// Stand-in for Telerik UI for WPF's ITimeRulerVisualizationBehavior: yields the items of a Gantt view's time ruler.
using System.Collections;
using Telerik.Windows.Controls.GanttView;

namespace Telerik.Windows.Controls.Scheduling
{
    public interface ITimeRulerVisualizationBehavior
    {
        IEnumerable GetVisibleItems(TimeRulerVisualizationState state);
    }
}
