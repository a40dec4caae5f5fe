// Stand-in for Telerik UI for WPF's GroupDescriptor: groups data items by a member.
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
    public class GroupDescriptor : IGroupDescriptor
    {
        public string Member { get; set; }

        public ListSortDirection? SortDirection { get; set; }
    }
}
