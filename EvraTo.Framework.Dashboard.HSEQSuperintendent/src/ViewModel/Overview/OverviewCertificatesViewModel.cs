/*
 * Certificates tile model that adds a title and holds its overdue, due and all values as strings.
 * Its three-argument constructor passes the content key, view key and filter index to the base.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    class OverviewCertificatesViewModel : BaseOverviewViewModel
    {
        public OverviewCertificatesViewModel(string contentKey, string viewKey, int filterIndex): base(contentKey, viewKey, filterIndex)
        {

        }

        public OverviewCertificatesViewModel() { }
        public string Title { get; set; }
        public string Overdue { get; set; }
        public string Due { get; set; }
        public string All { get; set; }
    }
}
