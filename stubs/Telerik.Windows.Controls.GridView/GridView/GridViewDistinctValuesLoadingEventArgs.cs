// Stand-in for Telerik UI for WPF's GridViewDistinctValuesLoadingEventArgs: the distinct values offered by a column's filter, which handlers may replace.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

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
