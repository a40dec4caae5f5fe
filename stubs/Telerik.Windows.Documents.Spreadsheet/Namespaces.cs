// Stand-in for Telerik's spreadsheet document library (and its unused spreadsheet control): namespaces the tree names in using directives without using any of their types;
// each holds an internal marker so the usings resolve.

namespace Telerik.Documents.Spreadsheet.Utilities
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Core.Colors
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Core.Data
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Core.FormatProviders
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Core.Media
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Utilities
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Commanding
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Commands
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Expressions.Functions
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.Csv
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Exporting
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Utils.Themes
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.Export
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.Native
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.Text
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Formatting.Gradient
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Functions
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Helpers
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.History
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model.ConditionalFormatting
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model.DocumentFormatInfo
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model.Printing
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model.Styles
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Search
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Styling
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Theming.NamedStyles
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Utilities
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Worksheets
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Spreadsheet
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Spreadsheet.Dialogs
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Spreadsheet.Documents.Model
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Spreadsheet.Model
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Spreadsheet.Dialogs
{
    internal static class NamespaceMarker
    {
    }
}
