using System;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls.Scheduling;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// The span of dates a Gantt chart shows. Start and End raise their changes, so the chart
    /// follows when the filter moves them.
    /// </summary>
    public class GanttChartVisibleRange : ViewModelBase, IDateRange
    {
        private DateTime _start;
        private DateTime _end;

        public GanttChartVisibleRange(DateTime start, DateTime end)
        {
            _start = start;
            _end = end;
        }

        public DateTime Start
        {
            get { return _start; }
            set { Set(() => Start, ref _start, value); }
        }

        public DateTime End
        {
            get { return _end; }
            set { Set(() => End, ref _end, value); }
        }
    }
}
