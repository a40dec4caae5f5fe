// Stand-in for Telerik UI for WPF's IntervalBase: an interval of a time bar (day, month, ...).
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
    public abstract class IntervalBase
    {
        public abstract DateTime IncrementByCurrentInterval(DateTime date);
    }
}
