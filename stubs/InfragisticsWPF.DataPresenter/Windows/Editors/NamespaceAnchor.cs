// Stand-in for the Infragistics.Windows.Editors namespace, which this tree imports but takes no type from.
namespace Infragistics.Windows.Editors
{
    internal static class NamespaceAnchor
    {
    }
}
