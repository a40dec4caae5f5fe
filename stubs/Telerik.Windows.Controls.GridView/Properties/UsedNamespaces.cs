// Stand-in for namespaces of Telerik UI for WPF that this tree names in using directives but takes no type from;
// each gets an internal marker so that those usings compile.

namespace Telerik.Windows.Controls.ConditionalFormatting
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Data
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Data.DataFilter
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Data.DataFilter.Settings
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Data.DataForm
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Data.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.DataConversion.DataValidation.Rules
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.FieldList
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.CellValidation
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Data
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.DataFormatting
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.DragDrop
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Export
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Grouping
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Implementation
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Printing
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Rendering
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Styling
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridViewHierarchy
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.TreeListView
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Data.CollectionPreparation
{
    internal static class NamespaceMarker
    {
    }
}
