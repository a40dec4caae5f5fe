namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Crew monthly summary report: the Excel summary's screen (vessel, period, department, rank,
    /// team), printed in the report's own format instead of Excel.
    /// </summary>
    public class CrewMonthlySummaryViewModel : CrewMonthlySummaryExcelViewModel
    {
        public CrewMonthlySummaryViewModel()
            : base(false)
        {
        }
    }
}
