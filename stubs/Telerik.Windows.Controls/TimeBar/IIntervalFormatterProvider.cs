// Stand-in for Telerik UI for WPF's IIntervalFormatterProvider: label formatters of a time bar's intervals.
using System;

namespace Telerik.Windows.Controls.TimeBar
{
    public interface IIntervalFormatterProvider
    {
        Func<DateTime, string>[] GetFormatters(IntervalBase interval);

        Func<DateTime, string>[] GetIntervalSpanFormatters(IntervalBase interval);
    }
}
