/*
 * Base for calendar event view models, carrying only the event date with change notification; the
 * count and vessel detail event types derive from it.
 */
using System;
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Calendar
{
    class EventViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private DateTime _date;

        public DateTime Date
        {
            get { return _date; }
            set { Set<DateTime>(ref _date, value); }
        }
    }
}
