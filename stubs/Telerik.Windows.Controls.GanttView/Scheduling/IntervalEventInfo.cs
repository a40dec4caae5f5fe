// Stand-in for Telerik UI for WPF's IntervalEventInfo: a vertical interval line on the time line.
using Telerik.Windows.Core;

namespace Telerik.Windows.Controls.Scheduling
{
    public class IntervalEventInfo : EventInfo
    {
        public IntervalEventInfo(Range<long> timeRange, int index)
            : base(timeRange, index)
        {
        }
    }
}
