/*
 * Tab item view model that pairs an activity category with a numeric count; both setters hand
 * their backing field and value to the inherited Set helper, so assignments go through the base
 * class.
 */
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities
{
    class ContentTabItemViewModel : TabItemViewModel
    {
        private int _count;
        private bool _isHighlighted;

        private ActivityCategoryType _contentType;
        public ActivityCategoryType ContentType
        {
            get { return _contentType; }
            set { Set(ref _contentType, value); }
        }

        public int Count
        {
            get { return _count; }
            set { Set(ref _count, value); }
        }
    }
}
