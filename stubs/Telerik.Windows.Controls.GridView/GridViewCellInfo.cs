// Stand-in for Telerik UI for WPF's GridViewCellInfo: a cell of a grid: an item and a column.

namespace Telerik.Windows.Controls
{
    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column)
        {
            Item = item;
            Column = column;
        }

        public object Item { get; }

        public GridViewColumn Column { get; }
    }
}
