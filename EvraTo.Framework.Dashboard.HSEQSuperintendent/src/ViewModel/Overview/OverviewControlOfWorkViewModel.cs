/*
 * Control-of-work tile model that adds a title and counts for low, medium, high and
 * awaiting-approval items. The counts are plain ints, so any count left unset reads as 0.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    public class OverviewControlOfWorkViewModel : BaseOverviewViewModel
    {
        public OverviewControlOfWorkViewModel(string contentKey, string viewKey, int filterIndex): base(contentKey, filterIndex) { }
        public OverviewControlOfWorkViewModel() { }
        public string Title { get; set; }
        public int LowCount { get; set; }
        public int MediumCount { get; set; }
        public int HighCount { get; set; }
        public int AwaitingApprovalCount { get; set; }
    }
}
