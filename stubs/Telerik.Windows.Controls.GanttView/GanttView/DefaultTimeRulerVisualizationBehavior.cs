// Stand-in for Telerik UI for WPF's DefaultTimeRulerVisualizationBehavior: yields the items of the time ruler (the stand-in draws no default ticks).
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
    public class DefaultTimeRulerVisualizationBehavior
    {
        public virtual IEnumerable GetVisibleItems(TimeRulerVisualizationState state)
        {
            return new object[0];
        }
    }
}
