// Stand-in for Telerik UI for WPF's ColumnDefinition: a column of a Gantt view's grid part.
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
    public class ColumnDefinition
    {
        public object Header { get; set; }
    }
}
