// Stand-in for Telerik UI for WPF's IEventInfo: something drawn on the time line over a span of time.
using Telerik.Windows.Core;

namespace Telerik.Windows.Controls.Scheduling
{
    public interface IEventInfo
    {
        Range<long> TimeRange { get; }
    }
}
