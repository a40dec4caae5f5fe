// Stand-in for Telerik UI for WPF's ExpandCollapseService: expands and collapses the tasks of a Gantt view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GanttView
{
    public class ExpandCollapseService
    {
        private readonly HashSet<object> _collapsed = new HashSet<object>();

        public void CollapseItem(object item)
        {
            _collapsed.Add(item);
        }

        internal bool IsItemExpanded(object item)
        {
            return !_collapsed.Contains(item);
        }
    }
}
