// Stand-in for Telerik UI for WPF's IDateRange: a span of time.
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
    public interface IDateRange
    {
        DateTime Start { get; }

        DateTime End { get; }
    }
}
