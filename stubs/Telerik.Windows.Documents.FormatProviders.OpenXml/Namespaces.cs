// Stand-in for Telerik's .docx format provider: a namespace the tree names in using directives without using any of its types;
// it holds an internal marker so the usings resolve.

namespace Telerik.Windows.Documents.FormatProviders.OpenXml.Word
{
    internal static class NamespaceMarker
    {
    }
}
