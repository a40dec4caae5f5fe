/*
 * Holds one month of order status for a vessel: urgent items, overdue orders and a set of doughnut
 * charts. DonutCenterData summarises the charts as a single percentage label. The constructor
 * creates the Urgent and Overdue lists, but DonutData stays null until assigned.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace HSEQSuperintendentDashboard.ViewModels.ProcurementAndBudget
{
    public class OrderStatusMonth
    {
        private ObservableCollection<string> _urgent;
        private ObservableCollection<Overdue> _overdue;
        private ObservableCollection<DoughnutChartData> _donutData;

        /// <summary>
        /// DonutData is left null here, so DonutCenterData returns an empty string until charts are
        /// set.
        /// </summary>
        public OrderStatusMonth()
        {
            this._overdue = new ObservableCollection<Overdue>();
            this._urgent = new ObservableCollection<string>();
        }

        public string MonthName { get; set; }
        public DoughnutViewData DonutViewData { get; set; }
        public ObservableCollection<string> Urgent
        {
            get { return this._urgent; }
            set { this._urgent = value; }
        }
        public ObservableCollection<Overdue> Overdue
        {
            get { return this._overdue; }
            set { this._overdue = value; }
        }

        public ObservableCollection<DoughnutChartData> DonutData
        {
            get { return this._donutData; }
            set { this._donutData = value; }
        }

        /// <summary>
        /// Averages the first ring value of every chart and rounds it with Math.Round's default
        /// banker's rounding. For example, 40 and 65 give 52.5, which rounds to 52 and yields
        /// "52%". The value is recomputed on each read and never raises a change notification.
        /// </summary>
        public string DonutCenterData
        {
            get
            {
                if (this._donutData == null)
                {
                    return string.Empty;
                }
                else
                {
                    var average = this._donutData.Average((dd) => dd.SeriesData[0].Value);
                    return Math.Round(average) + "%";
                }
            }
        }
    }

    /// <summary>
    /// One overdue order line with counts for each stage of its path, from placed to received, plus
    /// who signed for it and when.
    /// </summary>
    public class Overdue
    {
        public string Title { get; set; }
        public int Placed { get; set; }
        public int Shiped { get; set; }
        public int Warehouse { get; set; }
        public int Agent { get; set; }
        public int Received { get; set; }
        public string SignedBy { get; set; }
        public DateTime SignedDate { get; set; }
    }
}
