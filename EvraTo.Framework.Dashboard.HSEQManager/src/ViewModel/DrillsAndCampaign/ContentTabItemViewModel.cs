/*
 * Tab item for one drill and campaign content category, holding the category and its count; both
 * setters go through Set so bound views are notified.
 */
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.DrillsAndCampaign
{
    using Enumerations;

    internal class ContentTabItemViewModel : TabItemViewModel
    {
        private int _count;
        private bool _isHighlighted;
        private DrillCampaignActivityCategoryType _contentType;
        public DrillCampaignActivityCategoryType ContentType { get => _contentType; set => Set(ref _contentType, value, nameof(ContentType)); }
        public int Count { get => _count; set => Set(ref _count, value, nameof(Count)); }
        
    }
}
