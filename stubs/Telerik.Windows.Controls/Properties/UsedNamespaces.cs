// Stand-in for namespaces of Telerik UI for WPF that this tree names in using directives but takes no type from;
// each gets an internal marker so that those usings compile.

namespace Telerik
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Automation.Peers
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Behaviors
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Carousel
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.ComboBoxControl
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Command
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Diagrams
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Docking
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.DockingView
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Emulation
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.ImageEditor
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.ImageEditor.CommandButtons
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.ImageEditor.Commands
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Localization
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Map.Extensibility
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Primitives
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.PropertyGridView
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.RadUpload
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.RadUploadDialogs
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Rating
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.RibbonView
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Taskbar
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.TransitionEffects
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Diagrams.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.DragDrop
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Input
{
    internal static class NamespaceMarker
    {
    }
}
