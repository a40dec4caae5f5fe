/*
 * Tab item view model that carries one CalendarFilterItemType value; its setter passes the backing
 * field and the new value to the inherited Set helper, so every change goes through the base
 * class.
 */
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations;
using Sdcontracts.Enums.Inspections;
using Sdcontracts.Custom;
using System.Windows.Controls;
using System.Windows;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities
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
