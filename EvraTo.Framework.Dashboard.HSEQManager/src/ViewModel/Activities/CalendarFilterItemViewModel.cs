/*
 * Tab-style item for the calendar period choice. It adds only the period type to TabItemViewModel
 * and raises change notification for it through Set.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities
{
    class CalendarFilterItemViewModel : TabItemViewModel
    {
        private CalendarFilterItemType _calendarFilterItemType;
        public CalendarFilterItemType CalendarFilterItemType
        {
            get { return _calendarFilterItemType; }
            set { Set(ref _calendarFilterItemType, value); }
        }
    }
}
