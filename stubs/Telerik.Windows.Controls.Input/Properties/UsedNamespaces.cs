// Stand-in for namespaces of Telerik UI for WPF that this tree names in using directives but takes no type from;
// each gets an internal marker so that those usings compile.

namespace Telerik.Windows.Controls.Input
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Input.Commands
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Input.DataValidationTranslation
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Input.PhoneRounder
{
    internal static class NamespaceMarker
    {
    }
}
