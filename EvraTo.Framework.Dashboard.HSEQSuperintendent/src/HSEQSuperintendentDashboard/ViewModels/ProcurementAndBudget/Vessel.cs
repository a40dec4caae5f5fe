/*
 * One vessel's budget totals, chart data, monthly order status and orders. The constructor creates
 * only Months, so ChartData and Orders stay null until assigned.
 */
using System.Collections.ObjectModel;

namespace HSEQSuperintendentDashboard.ViewModels.ProcurementAndBudget
{
    public class Vessel
    {
        public Vessel()
        {
            this.Months = new ObservableCollection<OrderStatusMonth>();
        }

        public string Name { get; set; }
        public double Spent { get; set; }
        public double Remaining { get; set; }
        public double Total { get; set; }
        public double Percent { get; set; }
        public ObservableCollection<ChartData> ChartData { get; set; }
        public ObservableCollection<OrderStatusMonth> Months { get; set; }
        public ObservableCollection<Order> Orders { get; set; }
    }
}
