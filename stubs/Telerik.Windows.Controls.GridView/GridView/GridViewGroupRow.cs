// Stand-in for Telerik UI for WPF's GridViewGroupRow: the header line of a group of rows.
namespace Telerik.Windows.Controls.GridView
{
    public class GridViewGroupRow : GridViewRowItem
    {
    }
}
