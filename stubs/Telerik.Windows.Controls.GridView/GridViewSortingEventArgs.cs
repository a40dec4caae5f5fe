// Stand-in for Telerik UI for WPF's GridViewSortingEventArgs: a grid about to sort by a column.
using System;

namespace Telerik.Windows.Controls
{
    public class GridViewSortingEventArgs : EventArgs
    {
        public GridViewSortingEventArgs(GridViewColumn column)
        {
            Column = column;
        }

        public GridViewColumn Column { get; }
    }
}
