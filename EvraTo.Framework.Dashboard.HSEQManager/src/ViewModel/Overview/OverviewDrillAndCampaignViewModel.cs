/*
 * Holds four integer counts for an overview tile; it has no title and only the keyed constructor,
 * so every instance is built with a content key, view key and filter index.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    public class OverviewDrillAndCampaignViewModel : BaseOverviewViewModel
    {
        public int OverdueCount { get; set; }
        public int DueCount { get; set; }
        public int NotPlannedCount { get; set; }
        public int RescheduleRequestedCount { get; set; }

        public OverviewDrillAndCampaignViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }


    }
}
