/*
 * Holds display values for an overview tile: a title and overdue, due and all figures kept as
 * strings, with content key, view key and filter index stored by the base class.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    internal class OverviewCertificatesViewModel : BaseOverviewViewModel
    {
        public OverviewCertificatesViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public OverviewCertificatesViewModel()
        {
        }

        public string Title { get; set; }
        public string Overdue { get; set; }
        public string Due { get; set; }
        public string All { get; set; }
    }
}
