// Stand-in for Telerik UI for WPF's ColumnGroupDescriptor: groups a grid's rows by a column.
using System.ComponentModel;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public class ColumnGroupDescriptor : IGroupDescriptor
    {
        public GridViewColumn Column { get; set; }

        public object DisplayContent { get; set; }

        public ListSortDirection? SortDirection { get; set; }
    }
}
