// Stand-in for Telerik UI for WPF's GridViewToggleRowDetailsColumn: a column of buttons that show a row's details.
namespace Telerik.Windows.Controls
{
    public class GridViewToggleRowDetailsColumn : GridViewColumn
    {
        public GridViewToggleRowDetailsColumn()
        {
            IsReadOnly = true;
        }
    }
}
