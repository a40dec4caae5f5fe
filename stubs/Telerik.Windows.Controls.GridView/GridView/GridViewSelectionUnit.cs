// Stand-in for Telerik UI for WPF's GridViewSelectionUnit: what a click selects in a grid.
namespace Telerik.Windows.Controls.GridView
{
    public enum GridViewSelectionUnit
    {
        FullRow,
        Cell,
        Mixed
    }
}
