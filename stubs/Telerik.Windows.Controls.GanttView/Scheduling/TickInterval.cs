// Stand-in for Telerik UI for WPF's TickInterval: an interval of a time ruler line.

namespace Telerik.Windows.Controls.Scheduling
{
    public class TickInterval
    {
        public TimeRulerTickInterval Interval { get; set; }
    }
}
