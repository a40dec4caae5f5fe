// Stand-in for Telerik UI for WPF's TreeListViewDropPosition: where a dragged tree-list row is dropped.
namespace Telerik.Windows.Controls
{
    public enum TreeListViewDropPosition
    {
        Before,
        Inside,
        After
    }
}
