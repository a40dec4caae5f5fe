// Stand-in for Telerik UI for WPF's GridViewSelectColumn: a column of check boxes that select rows.
namespace Telerik.Windows.Controls
{
    public class GridViewSelectColumn : GridViewColumn
    {
        public GridViewSelectColumn()
        {
            IsReadOnly = true;
        }
    }
}
