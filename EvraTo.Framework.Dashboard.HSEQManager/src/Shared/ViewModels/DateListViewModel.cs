/*
 * Bindable list of look-back date options and the option chosen from it; LoadDateOptions builds
 * the list from today's date, and nothing here sets a selection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels
{
    public class DateListViewModel : BaseViewModel
    {
        private List<DateOption> _dateRanges;

        public List<DateOption> DateRanges
        {
            get { return _dateRanges; }
            set { Set<List<DateOption>>(ref _dateRanges, value); }
        }

        DateOption _selectedDateRange;

        public DateOption SelectedDateRange
        {
            get { return _selectedDateRange; }
            set { Set<DateOption>(ref _selectedDateRange, value); }
        }

        public async Task LoadDateOptions()
        {
            int currentYear = DateTime.Today.Year;

            // Each option pairs a label with a start date computed from today, so on a day in May
            // '3 Months' starts in February, while 'YTD' always starts on 1 January of the current
            // year; the method has no awaits and completes synchronously.
            DateRanges = new List<DateOption>
            {
                new DateOption("YTD", new DateTime(currentYear, 1, 1)),
                new DateOption("3 Months", DateTime.Today.AddMonths(-3)),
                new DateOption("6 Month", DateTime.Today.AddMonths(-6)),
                new DateOption("12 Months", DateTime.Today.AddMonths(-12))
            };
        }
    }
}
