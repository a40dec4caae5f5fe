/*
 * Crew tile model that holds a title, a tooltip and a value as strings. Its keyed constructor sets
 * only the content key and filter index, so ViewKey stays null.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    class OverviewCrewViewModel : BaseOverviewViewModel
    {
        public OverviewCrewViewModel(string key, int filterIndex) : base(key, filterIndex)
        {

        }

        public OverviewCrewViewModel() { }
        public string Title { get; set; }
        public string Tooltip { get; set; }
        public string Value { get; set; }
    }
}
