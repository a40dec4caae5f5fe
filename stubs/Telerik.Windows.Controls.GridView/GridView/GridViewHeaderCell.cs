// Stand-in for Telerik UI for WPF's GridViewHeaderCell: a column header; clicking it sorts by the column.
using System.Windows.Input;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewHeaderCell : GridViewCellBase
    {
        internal GridViewDataControl DataControl { get; set; }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (DataControl != null && Column != null)
            {
                DataControl.SortByColumn(Column);
                e.Handled = true;
            }
        }
    }
}
