/*
 * Holds a title and three text values named for 24, 48 and 120 hour spans on an overview tile,
 * with keys and filter index kept in the base class.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    internal class OverviewVesselViewModel : BaseOverviewViewModel
    {
        public OverviewVesselViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public OverviewVesselViewModel()
        {
        }

        public string Title { get; set; }
        public string In24Hrs { get; set; }
        public string In48Hrs { get; set; }
        public string In120Hrs { get; set; }
    }
}
