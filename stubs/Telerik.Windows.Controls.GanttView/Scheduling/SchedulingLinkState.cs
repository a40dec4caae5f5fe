// Stand-in for Telerik UI for WPF's SchedulingLinkState: the state of a dependency being drawn between two tasks.

namespace Telerik.Windows.Controls.Scheduling
{
    public class SchedulingLinkState
    {
    }
}
