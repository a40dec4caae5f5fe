// Stand-in for Telerik UI for WPF's IEventInfo: something drawn on the time line over a span of time.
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
    public interface IEventInfo
    {
        Range<long> TimeRange { get; }
    }
}
