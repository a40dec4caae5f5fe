/*
 * HazOcc tile model that holds a title and counts for new, open, closed and mobile observation
 * items. The counts are nullable, so null can mark a count that was never set, as distinct from
 * zero.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    class OverviewHazOccViewModel : BaseOverviewViewModel
    {
        public OverviewHazOccViewModel(string key, int filterIndex): base(key, filterIndex)
        {

        }

        public OverviewHazOccViewModel() { }
        public string Title { get; set; }
        public int? New { get; set; }
        public int? Open { get; set; }
        public int? Closed { get; set; }
        public int? MobileObservations { get; set; }
    }
}
