// Stand-in for Telerik UI for WPF's TickInterval: an interval of a time ruler line.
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
    public class TickInterval
    {
        public TimeRulerTickInterval Interval { get; set; }
    }
}
