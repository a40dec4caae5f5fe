// Stand-in for Telerik's fixed-document library: namespaces the tree names in using directives without using any of their types;
// each holds an internal marker so the usings resolve.

namespace Telerik.Windows.Documents.Fixed.Model.Data
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Editing
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Editing.Flow
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Editing.Tables
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Fonts
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Graphics
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Resources
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Fixed.UI
{
    internal static class NamespaceMarker
    {
    }
}
