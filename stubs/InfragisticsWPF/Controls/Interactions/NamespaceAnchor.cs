// Stand-in for the Infragistics.Controls.Interactions namespace, which this tree imports but takes no type from.
namespace Infragistics.Controls.Interactions
{
    internal static class NamespaceAnchor
    {
    }
}
