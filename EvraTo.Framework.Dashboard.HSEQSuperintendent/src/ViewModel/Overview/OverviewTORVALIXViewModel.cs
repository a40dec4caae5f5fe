/*
 * TORVALIX tile model with a title and nullable all, approval and high counts. It is built either
 * empty or from a content key and filter index, and both ways leave ViewKey null.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    public class OverviewTORVALIXViewModel : BaseOverviewViewModel
    {
        public OverviewTORVALIXViewModel(string key, int filterIndex): base(key, filterIndex)
        {

        }

        public OverviewTORVALIXViewModel() { }
        public string Title { get; set; }
        public int? All { get; set; }
        public int? Approval { get; set; }
        public int? High { get; set; }
    }
}
