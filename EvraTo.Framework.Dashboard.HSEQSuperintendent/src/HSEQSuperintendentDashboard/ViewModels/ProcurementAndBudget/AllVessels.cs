/*
 * Groups vessel entries by month: an AllVessels holds months, and each month carries its vessels.
 */
using System.Collections.ObjectModel;

namespace HSEQSuperintendentDashboard.ViewModels.ProcurementAndBudget
{
    public class AllVessels
    {
        public ObservableCollection<AllVesselsMonths> Months { get; set; }
    }

    public class AllVesselsMonths
    {
        public string MonthName { get; set; }
        public ObservableCollection<Vessel> Vessels { get; set; }
    }
}
