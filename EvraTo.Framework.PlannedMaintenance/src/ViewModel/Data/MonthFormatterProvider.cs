/*
 * Supplies Telerik TimeBar interval formatters: every interval is labelled with the abbreviated
 * month name and four-digit year, and interval spans with the weekday and start time followed by
 * the end time.
 */
using Telerik.Windows.Controls.TimeBar;
using System;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class MonthFormatterProvider : IIntervalFormatterProvider
    {
        /// <summary>
        /// Static, so one array is shared by all instances and returned for any interval.
        /// </summary>
        private static Func<DateTime, String>[] formatters = new Func<DateTime, String>[]
        {
            (date) => date.ToString("MMM, yyyy")
        };

        public Func<DateTime, String>[] GetFormatters(IntervalBase interval)
        {
            return formatters;
        }

        private Func<DateTime, String>[] intervalSpanFormatters;

        public Func<DateTime, String>[] GetIntervalSpanFormatters(IntervalBase interval)
        {
            // Built on the first call and reused afterwards, so the lambda keeps the interval
            // passed on that first call to compute the end time.
            if (this.intervalSpanFormatters == null)
            {
                this.intervalSpanFormatters = new Func<DateTime, string>[]
                {
                    ((date) => String.Format("{0} - {1}", date.ToString("dddd H:mm"), interval.IncrementByCurrentInterval(date).ToString("H:mm")))
                };
            }

            return this.intervalSpanFormatters;
        }
    }
}
