// Stand-in for Telerik UI for WPF's EventInfo: a bar drawn on the time line for a row.
using Telerik.Windows.Core;

namespace Telerik.Windows.Controls.Scheduling
{
    /// <summary>
    /// The short constructor places the item in one row: count 1, coordinates Range(index), neither
    /// summary nor milestone; only OriginalEvent is settable.
    /// </summary>
    public class EventInfo : IEventInfo
    {
        public EventInfo(Range<long> timeRange, int index)
            : this(timeRange, index, 1, new Range<int>(index), false, false)
        {
        }

        public EventInfo(Range<long> timeRange, int index, int intersectingRowsCount, Range<int> intersectingGroupCoordinates, bool isSummary, bool isMilestone)
        {
            TimeRange = timeRange;
            Index = index;
            IntersectingRowsCount = intersectingRowsCount;
            IntersectingGroupCoordinates = intersectingGroupCoordinates;
            IsSummary = isSummary;
            IsMilestone = isMilestone;
        }

        public Range<long> TimeRange { get; }

        public int Index { get; }

        public int IntersectingRowsCount { get; }

        public Range<int> IntersectingGroupCoordinates { get; }

        public bool IsSummary { get; }

        public bool IsMilestone { get; }

        public object OriginalEvent { get; set; }
    }
}
