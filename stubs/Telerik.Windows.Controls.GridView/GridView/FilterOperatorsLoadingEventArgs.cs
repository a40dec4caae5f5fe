// Stand-in for Telerik UI for WPF's FilterOperatorsLoadingEventArgs: the filter operators of a column being listed.
using System;

namespace Telerik.Windows.Controls.GridView
{
    public class FilterOperatorsLoadingEventArgs : EventArgs
    {
        public FilterOperatorsLoadingEventArgs(GridViewColumn column)
        {
            Column = column;
        }

        public GridViewColumn Column { get; }
    }
}
