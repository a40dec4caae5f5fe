// Stand-in for Telerik UI for WPF's DateRangeRounder: rounds time spans to whole minutes, as the time line draws them.
using System;

namespace Telerik.Windows.Controls.Scheduling
{
    public class DateRangeRounder
    {
        public IDateRange Round(IDateRange range)
        {
            return new DateRange(Floor(range.Start), Floor(range.End));
        }

        private static DateTime Floor(DateTime value)
        {
            return new DateTime(value.Ticks - (value.Ticks % TimeSpan.TicksPerMinute), value.Kind);
        }
    }
}
