/*
 * Content tab item that adds an activity category and a count to TabItemViewModel.
 * ActivitiesViewModel matches tabs by ContentType and writes Count by tab position from the
 * inspection totals, both through Set.
 */
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities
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
