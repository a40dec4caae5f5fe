/*
 * Carries a title and four integer counts (low, medium, high, awaiting approval) for an overview
 * tile; the keyed constructor forwards its keys and filter index to the base, while the
 * parameterless one leaves them null and zero.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    public class OverviewControlOfWorkViewModel : BaseOverviewViewModel
    {
        public OverviewControlOfWorkViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public OverviewControlOfWorkViewModel()
        {
        }

        public string Title { get; set; }
        public int LowCount { get; set; }
        public int MediumCount { get; set; }
        public int HighCount { get; set; }
        public int AwaitingApprovalCount { get; set; }
    }
}
