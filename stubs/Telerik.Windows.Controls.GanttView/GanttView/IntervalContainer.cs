// Stand-in for Telerik UI for WPF's IntervalContainer: the visual of an interval line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Rendering;

namespace Telerik.Windows.Controls.GanttView
{
    public class IntervalContainer : Control, IDataContainer
    {
        public object DataItem { get; set; }
    }
}
