// Stand-in for Telerik UI for WPF's DropPosition: where a dragged tree item is dropped.
namespace Telerik.Windows.Controls
{
    public enum DropPosition
    {
        Before,
        Inside,
        After
    }
}
