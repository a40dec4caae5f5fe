// Stand-in for Telerik UI for WPF's ProjectDeadlineEventInfo: the project deadline marker on the time line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Core;

namespace Telerik.Windows.Controls.Scheduling
{
    public class ProjectDeadlineEventInfo : EventInfo
    {
        public ProjectDeadlineEventInfo(Range<long> timeRange, int index, int intersectingRowsCount)
            : base(timeRange, index, intersectingRowsCount, new Range<int>(index), false, false)
        {
        }
    }
}
