// Stand-in for Telerik UI for WPF's TimeRulerLine: a line of a Gantt view's time ruler.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Scheduling
{
    public abstract class TimeRulerLine
    {
        public IList<object> Intervals { get; } = new List<object>();
    }
}
