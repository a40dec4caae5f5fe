// Stand-in for Telerik UI for WPF's IIntervalFormatterProvider: label formatters of a time bar's intervals.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.TimeBar
{
    public interface IIntervalFormatterProvider
    {
        Func<DateTime, string>[] GetFormatters(IntervalBase interval);

        Func<DateTime, string>[] GetIntervalSpanFormatters(IntervalBase interval);
    }
}
