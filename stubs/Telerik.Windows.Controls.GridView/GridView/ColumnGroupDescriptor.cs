// Stand-in for Telerik UI for WPF's ColumnGroupDescriptor: groups a grid's rows by a column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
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
