// Stand-in for Telerik UI for WPF's HierarchicalItem: an item of a hierarchy as the Gantt view lays it out in rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Core
{
    public class HierarchicalItem
    {
        public HierarchicalItem(object sourceItem, int index)
        {
            SourceItem = sourceItem;
            Index = index;
        }

        public object SourceItem { get; }

        public int Index { get; }
    }
}
