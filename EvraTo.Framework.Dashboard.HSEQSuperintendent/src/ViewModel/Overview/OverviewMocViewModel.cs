/*
 * MOC tile model with a title and counts for pending approvals, change requests and pending final
 * approvals. Like the certificates model, its constructor passes the content key, view key and
 * filter index to the base.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    public class OverviewMocViewModel : BaseOverviewViewModel
    {
        public string Title { get; set; }
        public int ApprovalPendingCount { get; set; }
        public int RequestForChangeCount{ get; set; }
        public int FinalApprovalPending { get; set; }
        public OverviewMocViewModel(string contentKey, string viewKey, int filterIndex) : base(contentKey,viewKey,filterIndex)
        {

        }

        public OverviewMocViewModel() { }
    }
}
