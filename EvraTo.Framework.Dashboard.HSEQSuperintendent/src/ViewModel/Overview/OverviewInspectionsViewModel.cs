/*
 * Inspections tile model with a title, five nullable counts for inspections and findings, and an
 * IsNavigationAllowed flag.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    class OverviewInspectionsViewModel : BaseOverviewViewModel
    {
        public OverviewInspectionsViewModel(string key, int filterIndex): base(key, filterIndex)
        {

        }

        public OverviewInspectionsViewModel() { }
        public string Title { get; set; }
        public int? OverdueInspections { get; set; }
        public int? OpenFindings { get; set; }
        public int? OverdueFindings { get; set; }
        public int? InspectionNeverDone { get; set; }
        public int? DueInspections { get; set; }
        /// <summary>
        /// The flag is false until a caller sets it.
        /// </summary>
        public bool IsNavigationAllowed { get; set; }
    }
}
