// Stand-in for Telerik UI for WPF's DateRange: a span of time.
using System;

namespace Telerik.Windows.Controls.Scheduling
{
    public class DateRange : IDateRange
    {
        public DateRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }

        public DateTime End { get; }
    }
}
