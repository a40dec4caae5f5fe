// Stand-in for Telerik UI for WPF's IntervalEventInfo: a vertical interval line on the time line.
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
    public class IntervalEventInfo : EventInfo
    {
        public IntervalEventInfo(Range<long> timeRange, int index)
            : base(timeRange, index)
        {
        }
    }
}
