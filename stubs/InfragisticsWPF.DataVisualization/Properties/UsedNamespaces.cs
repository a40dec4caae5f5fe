// Stand-in for namespaces of Infragistics WPF data visualization that this tree names in XAML namespace
// declarations but takes no type from; each gets an internal marker so that the generated usings compile.

namespace Infragistics.Controls.Charts.TreeMapInternal
{
    internal static class NamespaceMarker
    {
    }
}
