/*
 * Holds a title and three integer counts for an overview tile; unlike nullable counts these
 * default to zero, and the keyed constructor passes content key, view key and filter index to the
 * base.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    public class OverviewMocViewModel : BaseOverviewViewModel
    {
        public string Title { get; set; }
        public int ApprovalPendingCount { get; set; }
        public int RequestForChangeCount { get; set; }
        public int FinalApprovalPending { get; set; }

        public OverviewMocViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public OverviewMocViewModel()
        {
        }
    }
}
