/*
 * Holds a title and six nullable counts covering inspections and findings for an overview tile;
 * null keeps an absent count apart from zero, and keys and filter index pass to the base class.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    internal class OverviewInspectionsViewModel : BaseOverviewViewModel
    {
        public OverviewInspectionsViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public OverviewInspectionsViewModel()
        {
        }

        public string Title { get; set; }
        public int? OpenInspections { get; set; }
        public int? OverdueInspections { get; set; }
        public int? OpenFindings { get; set; }
        public int? OverdueFindings { get; set; }
        public int? InspectionNeverDone { get; set; }
        public int? DueInspections { get; set; }
    }
}
