// Stand-in for Telerik UI for WPF's GridViewFooterCell: a column footer.
namespace Telerik.Windows.Controls.GridView
{
    public class GridViewFooterCell : GridViewCellBase
    {
    }
}
