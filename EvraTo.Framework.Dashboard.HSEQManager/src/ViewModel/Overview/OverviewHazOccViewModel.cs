/*
 * Holds a title and four nullable counts for an overview tile; a null count stays distinct from a
 * reported zero, and the keys reach the base through the keyed constructor.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    internal class OverviewHazOccViewModel : BaseOverviewViewModel
    {
        public OverviewHazOccViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public OverviewHazOccViewModel()
        {
        }

        public string Title { get; set; }
        public int? New { get; set; }
        public int? Open { get; set; }
        public int? Closed { get; set; }
        public int? MobileObservations { get; set; }
    }
}
