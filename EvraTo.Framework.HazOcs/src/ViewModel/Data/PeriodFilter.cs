/*
 * Provides a Period date range and a Filter menu group whose Period drop-down offers four preset
 * ranges. Each entry is bound to a lazily created RelayCommand, which builds a Period ending now
 * and hands it to the callback given to the constructor. The menu is built in the constructor, so
 * Filter is set as soon as the object exists.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Helper;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    /// <summary>
    /// Stores the two dates as given, without checking their order.
    /// </summary>
    public class Period
    {
        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        public Period(DateTime fromDate, DateTime toDate)
        {
            FromDate = fromDate;
            ToDate = toDate;
        }
    }

    public class PeriodFilter: BaseViewModel
    {
        private Action<Period> _filterAction;
        private MenuItemGroup _filter;
        private RelayCommand _setLastThreeMonthsDate;
        private RelayCommand _setLastSixMonthsDate;
        private RelayCommand _setLastTwelveMonthsDate;
        private RelayCommand _setYearToDate;

        public MenuItemGroup Filter
        {
            get
            {
                return _filter;
            }
        }

        /// <summary>
        /// Created on first read and reused. AddMonths clamps the day, so on 31 May the range
        /// starts on the last day of February.
        /// </summary>
        public RelayCommand SetLastThreeMonthDates
        {
            get
            {
                return _setLastThreeMonthsDate ?? (_setLastThreeMonthsDate = new RelayCommand(() =>
                {
                    Filtered(DateTime.Now.AddMonths(-3), DateTime.Now);
                }));
            }
        }

        public RelayCommand SetLastSixMonthsDate
        {
            get
            {
                return _setLastSixMonthsDate ?? (_setLastSixMonthsDate = new RelayCommand(() =>
                {
                    Filtered(DateTime.Now.AddMonths(-6), DateTime.Now);
                }));
            }
        }

        /// <summary>
        /// Goes one year back through AddYears; on 29 February the range starts on 28 February of
        /// the previous year.
        /// </summary>
        public RelayCommand SetLastTwelveMonthsDate
        {
            get
            {
                return _setLastTwelveMonthsDate ?? (_setLastTwelveMonthsDate = new RelayCommand(() =>
                {
                    Filtered(DateTime.Now.AddYears(-1), DateTime.Now);
                }));
            }
        }

        public RelayCommand SetYearToDate
        {
            get
            {
                return _setYearToDate ?? (_setYearToDate = new RelayCommand(() =>
                {
                    // Starts at midnight on 1 January of the current year.
                    Filtered(new DateTime(DateTime.Now.Year, 1,1), DateTime.Now);
                }));
            }
        }

        public PeriodFilter(Action<Period> filterAction)
        {
            _filterAction = filterAction;
            SetupPeriodFilter();
        }

        /// <summary>
        /// A null callback turns every preset into a no-op.
        /// </summary>
        private void Filtered(DateTime fromDate, DateTime toDate)
        {
            if (_filterAction != null)
            {
                var period = new Period(fromDate, toDate);
                _filterAction(period);
            }
        }

        /// <summary>
        /// Reading the command properties here creates all four commands during construction.
        /// </summary>
        private void SetupPeriodFilter()
        {
            var periodSelection = new MenuItem();
            var periods = new MenuItem[] 
            {
                new MenuItem("Last 3 months", "Last 3 months", null, SetLastThreeMonthDates),
                new MenuItem("Last 6 months", "Last 6 months", null, SetLastSixMonthsDate),
                new MenuItem("Last 12 months", "Last 12 months", null, SetLastTwelveMonthsDate),
                new MenuItem("Year to Date", "Year to Date", null, SetYearToDate)
            };

            var period = new MenuItemDropDownButton("Period", "FilterGeometry", periods)
            {
                DisplaySize = DisplaySize.Medium
            };

            _filter = new MenuItemGroup("Filter");
            _filter.Items.Add(period);
        }
    }
}
