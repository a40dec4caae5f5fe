// Stand-in for Telerik UI for WPF's IntervalBase: an interval of a time bar (day, month, ...).
using System;

namespace Telerik.Windows.Controls.TimeBar
{
    public abstract class IntervalBase
    {
        public abstract DateTime IncrementByCurrentInterval(DateTime date);
    }
}
