/*
 * Drill and campaign tile model with overdue, due, not-planned and reschedule-requested counts. It
 * has no parameterless constructor, so each instance needs a key and a filter index.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    public class OverviewDrillAndCampaignViewModel : BaseOverviewViewModel
    {
        public int OverdueCount { get; set; }
        public int DueCount { get; set; }
        public int NotPlannedCount { get; set; }
        public int RescheduleRequestedCount { get; set; }
        public OverviewDrillAndCampaignViewModel(string key, int filterIndex) : base(key ,filterIndex)
        {
        }
    }
}
