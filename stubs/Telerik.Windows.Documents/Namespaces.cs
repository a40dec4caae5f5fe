// Stand-in for Telerik's flow-document library: namespaces the tree names in using directives without using any of their types;
// each holds an internal marker so the usings resolve.

namespace Telerik.Windows.Documents.FormatProviders.Xaml
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Selection
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.UI.Extensibility.Shortcuts
{
    internal static class NamespaceMarker
    {
    }
}
