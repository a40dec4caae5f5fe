// Stand-in for namespaces of Telerik UI for WPF that this tree names in using directives but takes no type from;
// each gets an internal marker so that those usings compile.

namespace Telerik.Windows.Data.Collections.SerializationInfo
{
    internal static class NamespaceMarker
    {
    }
}
