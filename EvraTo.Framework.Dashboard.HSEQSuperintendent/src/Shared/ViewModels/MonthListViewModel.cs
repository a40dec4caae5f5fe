/*
 * Supplies month choices from January up to the current month, named in the current culture.
 * GetAllMonths rebuilds MonthOptions on each call and returns that same list; Months pairs a month
 * number with its name.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels
{
    public class MonthListViewModel : BaseViewModel
    {
        #region Members
        private List<Months> _monthOptions;

        private Months _selectedMonthOption;

        #endregion

        #region Properties
        public List<Months> MonthOptions { get => _monthOptions; set => Set(ref _monthOptions, value, nameof(MonthOptions)); }
        public Months SelectedMonthOption { get => _selectedMonthOption; set => Set(ref _selectedMonthOption, value, nameof(SelectedMonthOption)); }
        #endregion

        #region Methods
        public List<Months> GetAllMonths()
        {
            this.MonthOptions = new List<Months>();

            var currentMonth = DateTime.Now.Month;

            // Months after the current one are skipped, so in April the list holds keys 1 to 4
            // with their names.
            for (var i = 1; i <= 12; i++)
            {
                if (i > currentMonth)
                    continue;

                // Key is 1-based to match GetMonthName.
                this.MonthOptions.Add(new Months() { Key = i, Value = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetMonthName(i) });
            }

            return this.MonthOptions;
        }

        #endregion
    }

    public class Months
    {
        public int Key { get; set; }
        public String Value { get; set; }
    }
}
