// Stand-in for namespaces of Telerik UI for WPF that this tree names in using directives but takes no type from;
// each gets an internal marker so that those usings compile.

namespace Telerik.Windows.Controls.Navigation
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.RadWindowInterop
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.TabControl
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.TreeView
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Converters
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Styles
{
    internal static class NamespaceMarker
    {
    }
}
