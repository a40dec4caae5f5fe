// Stand-in for Telerik UI for WPF's GridViewDistinctValuesLoadingEventArgs: the distinct values offered by a column's filter, which handlers may replace.
using System;
using System.Collections;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewDistinctValuesLoadingEventArgs : EventArgs
    {
        public GridViewDistinctValuesLoadingEventArgs(GridViewColumn column)
        {
            Column = column;
        }

        public GridViewColumn Column { get; }

        public IEnumerable ItemsSource { get; set; }
    }
}
