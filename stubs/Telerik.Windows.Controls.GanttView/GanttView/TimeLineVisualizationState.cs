// Stand-in for Telerik UI for WPF's TimeLineVisualizationState: what the time line is drawing.
using Telerik.Windows.Controls.Scheduling;

namespace Telerik.Windows.Controls.GanttView
{
    public class TimeLineVisualizationState
    {
        public DateRangeRounder Rounder { get; } = new DateRangeRounder();
    }
}
