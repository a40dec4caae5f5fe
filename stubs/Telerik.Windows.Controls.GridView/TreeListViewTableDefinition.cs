// Stand-in for Telerik UI for WPF's TreeListViewTableDefinition: how a tree list view finds the children of an item.

namespace Telerik.Windows.Controls
{
    public class TreeListViewTableDefinition
    {
    }
}
