// Stand-in for Telerik UI for WPF's IDateRange: a span of time.
using System;

namespace Telerik.Windows.Controls.Scheduling
{
    public interface IDateRange
    {
        DateTime Start { get; }

        DateTime End { get; }
    }
}
