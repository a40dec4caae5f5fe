// Stand-in for Telerik UI for WPF's GridViewContextMenu: the context menu of a grid.

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewContextMenu : RadContextMenu
    {
    }
}
