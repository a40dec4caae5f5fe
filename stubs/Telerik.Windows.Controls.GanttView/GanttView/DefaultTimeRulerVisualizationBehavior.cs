// Stand-in for Telerik UI for WPF's DefaultTimeRulerVisualizationBehavior: yields the items of the time ruler (the stand-in draws no default ticks).
using System.Collections;
using Telerik.Windows.Controls.Scheduling;

namespace Telerik.Windows.Controls.GanttView
{
    public class DefaultTimeRulerVisualizationBehavior : ITimeRulerVisualizationBehavior
    {
        public virtual IEnumerable GetVisibleItems(TimeRulerVisualizationState state)
        {
            return new object[0];
        }
    }
}
