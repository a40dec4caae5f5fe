/*
 * View model for a pick list of date ranges, each a label with a start date. LoadDateOptions
 * builds four options from the local date: year to date, plus three, six and twelve months back.
 * It leaves SelectedDateRange untouched.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels
{
    public class DateListViewModel : BaseViewModel
    {

        #region Members
        private List<DateOption> _dateRanges;
        private DateOption _selectedDateRange;
        #endregion

        #region Properties
        public List<DateOption> DateRanges { get => _dateRanges; set => Set(ref _dateRanges, value, nameof(DateRanges)); }
        public DateOption SelectedDateRange { get => _selectedDateRange; set => Set(ref _selectedDateRange, value, nameof(SelectedDateRange)); }
        #endregion

        #region Methods
       

        public async Task LoadDateOptions()
        {
            // Year to date starts on 1 January; the others subtract months from today, and
            // AddMonths clamps the day, so from 31 May three months back gives the last day of
            // February.
            int currentYear = DateTime.Today.Year;

            DateRanges = new List<DateOption>()
            {
                new DateOption("YTD",new DateTime(currentYear,1,1)),
                new DateOption("3 Months", DateTime.Today.AddMonths(-3)),
                new DateOption("6 Month", DateTime.Today.AddMonths(-6)),
                new DateOption("12 Months",DateTime.Today.AddMonths(-12))
            };
        }
        #endregion
    }
}
