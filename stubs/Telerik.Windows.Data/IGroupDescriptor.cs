// Stand-in for Telerik UI for WPF's IGroupDescriptor: a grouping of data items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Data
{
    public interface IGroupDescriptor
    {
        ListSortDirection? SortDirection { get; set; }
    }
}
