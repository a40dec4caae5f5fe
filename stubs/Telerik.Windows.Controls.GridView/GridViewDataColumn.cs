// Stand-in for Telerik UI for WPF's GridViewDataColumn: a column showing (and editing) one member of each item.
namespace Telerik.Windows.Controls
{
    public class GridViewDataColumn : GridViewBoundColumnBase
    {
    }
}
