/*
 * Months pairs a month number with its name in the current culture, and MonthListViewModel builds
 * a bindable list of the months from January up to the current one, plus a selected month for the
 * view to set.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels
{
    public class Months
    {
        public int Key { get; set; }
        public string Value { get; set; }        
    }
    public class MonthListViewModel : BaseViewModel
    {
        private List<Months> _monthOptions;

        public List<Months> MonthOptions
        {
            get { return _monthOptions; }
            set { Set<List<Months>>(ref _monthOptions, value); }
        }

        private Months _selectedMonthOption;
        public Months SelectedMonthOption
        {
            get { return _selectedMonthOption; }
            set { Set<Months>(ref _selectedMonthOption, value); }
        }

        public List<Months> GetAllMonths()
        {
            // A fresh list replaces MonthOptions on every call and later months are skipped, so in
            // March it holds keys 1, 2 and 3 only.
            MonthOptions = new List<Months>();
            for (int i = 1; i <= 12; i++)
            {
                if (i <= DateTime.Now.Month)
                    MonthOptions.Add(new Months { Key = i, Value = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetMonthName(i) });
            }
            return MonthOptions;
        }


    }
}
