/*
 * Holds a title and six nullable counts for an overview tile, including approval, high, reopened
 * and reduced-risk figures; null keeps an absent count apart from zero, and keys pass to the base
 * class.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    internal class OverviewJSAViewModel : BaseOverviewViewModel
    {
        public OverviewJSAViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public OverviewJSAViewModel()
        {
        }

        public string Title { get; set; }
        public int? All { get; set; }
        public int? Approval { get; set; }
        public int? High { get; set; }
        public int? VesselApproval { get; set; }
        public int? ReOpenedCount { get; set; }
        public int? ReducedRiskCount { get; set; }
    }
}
