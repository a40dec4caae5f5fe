// Stand-in for Telerik's rich text box UI: namespaces the tree names in using directives without using any of their types;
// each holds an internal marker so the usings resolve.

namespace Telerik.Windows.Controls.RichTextBoxUI.Commands
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.RichTextBoxUI.Dialogs
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.RichTextBoxUI
{
    internal static class NamespaceMarker
    {
    }
}
