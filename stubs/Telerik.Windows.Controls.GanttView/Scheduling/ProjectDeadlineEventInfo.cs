// Stand-in for Telerik UI for WPF's ProjectDeadlineEventInfo: the project deadline marker on the time line.
using Telerik.Windows.Core;

namespace Telerik.Windows.Controls.Scheduling
{
    public class ProjectDeadlineEventInfo : EventInfo
    {
        public ProjectDeadlineEventInfo(Range<long> timeRange, int index, int intersectingRowsCount)
            : base(timeRange, index, intersectingRowsCount, new Range<int>(index), false, false)
        {
        }
    }
}
