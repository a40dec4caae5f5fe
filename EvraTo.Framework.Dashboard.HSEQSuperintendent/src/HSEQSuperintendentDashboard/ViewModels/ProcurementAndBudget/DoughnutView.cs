/*
 * Plain holders for doughnut chart figures. DoughnutViewData carries the actual-versus-budget
 * numbers, percentages and period labels shown around a chart. DoughnutChartData is a list of ring
 * values that the chart plots. Properties raise no change notification, so a view only sees values
 * set before it binds.
 */
using System.Collections.ObjectModel;

namespace HSEQSuperintendentDashboard.ViewModels.ProcurementAndBudget
{
    /// <summary>
    /// Actual and budget totals, two day-average figures, month and year-to-date percentages, and
    /// the month and year labels they belong to.
    /// </summary>
    public class DoughnutViewData
    {
        private double _actual;
        private double _budget;
        private double _dayAverageTop;
        private double _dayAverageBottom;
        private double _monthPercent;
        private double _ytdPercent;
        private string _monthName;
        private string _year;

        public double Actual
        {
            get { return this._actual; }
            set { this._actual = value; }
        }

        public double Budget
        {
            get { return this._budget; }
            set { this._budget = value; }
        }

        public double DayAverageTop
        {
            get { return this._dayAverageTop; }
            set { this._dayAverageTop = value; }
        }

        public double DayAverageBottom
        {
            get { return this._dayAverageBottom; }
            set { this._dayAverageBottom = value; }
        }

        public double MonthPercent
        {
            get { return this._monthPercent; }
            set { this._monthPercent = value; }
        }

        public double YTDPercent
        {
            get { return this._ytdPercent; }
            set { this._ytdPercent = value; }
        }

        public string MonthName
        {
            get { return this._monthName; }
            set { this._monthName = value; }
        }

        public string Year
        {
            get { return this._year; }
            set { this._year = value; }
        }
    }

    /// <summary>
    /// One doughnut's rings. OrderStatusMonth.DonutCenterData reads SeriesData[0], so each chart
    /// needs at least one entry there.
    /// </summary>
    public class DoughnutChartData
    {
        public ObservableCollection<DoughnutChartRingSeriesData> SeriesData { get; set; }
    }

    public class DoughnutChartRingSeriesData
    {
        public double Value { get; set; }
    }
}
