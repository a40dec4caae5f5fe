// Stand-in for namespaces of Telerik UI for WPF that this tree names in using directives but takes no type from;
// each gets an internal marker so that those usings compile.

namespace Telerik.Windows.Controls.Schedule.Conversion
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.ScheduleView
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.ScheduleView.Agenda
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.ScheduleView.ViewModels
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Scheduler
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Rendering.Virtualization
{
    internal static class NamespaceMarker
    {
    }
}
