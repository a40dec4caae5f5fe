// Stand-in for Telerik UI for WPF's GridViewHeaderRow: the line of column headers.
using System.Linq;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewHeaderRow : GridViewRowItem
    {
        internal void Build(GridViewDataControl grid)
        {
            DataControl = grid;
            Layout(grid.ShownColumns().ToList(), column =>
            {
                // Padding and alignment are set here as local values, which outrank
                // HeaderCellStyle setters, so a header style cannot change them in this stub as it
                // can in Telerik.
                var cell = new GridViewHeaderCell
                {
                    Column = column,
                    DataControl = grid,
                    Content = column.Header,
                    ContentTemplate = column.HeaderCellTemplate,
                    HorizontalContentAlignment = ToHorizontal(column.HeaderTextAlignment),
                    Padding = new System.Windows.Thickness(4, 2, 4, 2)
                };
                if (column.HeaderCellStyle != null)
                {
                    cell.Style = column.HeaderCellStyle;
                }

                return cell;
            });
        }

        private static System.Windows.HorizontalAlignment ToHorizontal(System.Windows.TextAlignment alignment)
        {
            switch (alignment)
            {
                case System.Windows.TextAlignment.Center:
                    return System.Windows.HorizontalAlignment.Center;
                case System.Windows.TextAlignment.Right:
                    return System.Windows.HorizontalAlignment.Right;
                default:
                    return System.Windows.HorizontalAlignment.Left;
            }
        }
    }
}
