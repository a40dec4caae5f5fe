// Stand-in for Telerik UI for WPF's TimeLineVisualizationState: what the time line is drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls.Scheduling;

namespace Telerik.Windows.Controls.GanttView
{
    public class TimeLineVisualizationState
    {
        public DateRangeRounder Rounder { get; } = new DateRangeRounder();
    }
}
