/*
 * JSA tile model that adds a title and nullable counts for all, approval, high, vessel approval,
 * reopened and reduced-risk items. A null count stays unset rather than reading as zero, and the
 * keyed constructor leaves ViewKey null.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    class OverviewJSAViewModel : BaseOverviewViewModel
    {
        public OverviewJSAViewModel(string key, int filterIndex): base(key,filterIndex)
        {
            
        }

        public OverviewJSAViewModel() { }
        public string Title { get; set; }
        public int? All { get; set; }
        public int? Approval { get; set; }
        public int? High { get; set; }
        public int? VesselApproval { get; set; }
        public int? ReOpenedCount { get; set; }
        public int? ReducedRiskCount { get; set; }
    }
}
