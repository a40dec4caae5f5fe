/*
 * Base for calendar event view models, holding one bindable date that notifies when it changes.
 */
using System;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Calendar
{
    class EventViewModel : ViewModelBase
    {
        private DateTime _date;

        public DateTime Date
        {
            get { return _date; }
            set { Set<DateTime>(ref _date, value); }
        }
    }
}
