/*
 * Supplies a menu group named Filter that holds one Period drop-down with four preset date ranges.
 * Each entry runs a cached RelayCommand that works out a start and an end from the current local
 * time and passes them as a Period to the callback given to the constructor. The menu is built
 * inside the constructor, so Filter is ready as soon as the object exists.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class PeriodFilter : BaseViewModel
    {
        /// <summary>
        /// Receives the chosen range; when it is null, the menu commands do nothing.
        /// </summary>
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
        
        public RelayCommand SetLastThreeMonthDates
        {
            get
            {
                // Each command is created on first access and then reused, so the menu item and
                // any binding share one instance.
                return _setLastThreeMonthsDate ?? (_setLastThreeMonthsDate = new RelayCommand(() =>
                {
                    // Both ends keep the current time of day, running from three months back to
                    // now; AddMonths clamps to the last valid day when the earlier month is
                    // shorter.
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
                    // Unlike the other presets, this range starts at midnight on the first of
                    // January of the current year.
                    Filtered(new DateTime(DateTime.Now.Year, 1, 1), DateTime.Now);
                }));
            }
        }

        public PeriodFilter(Action<Period> filterAction)
        {
            _filterAction = filterAction;

            SetupPeriodFilter();
        }

        private void Filtered(DateTime fromDate, DateTime toDate)
        {
            if (_filterAction != null)
            {
                Period period = new Period(fromDate, toDate);
                _filterAction.Invoke(period);
            }
        }

        private void SetupPeriodFilter()
        {
            MenuItem item = new MenuItem();

            List<MenuItem> subItemList = new List<MenuItem>();
            subItemList.Add(new MenuItem("Last 3 months", "Last 3 months", null, SetLastThreeMonthDates));
            subItemList.Add(new MenuItem("Last 6 months", "Last 6 months", null, SetLastSixMonthsDate));
            subItemList.Add(new MenuItem("Last 12 months", "Last 12 months", null, SetLastTwelveMonthsDate));
            subItemList.Add(new MenuItem("Year to Date", "Year to Date", null, SetYearToDate));

            // The four ranges sit under a large Period drop-down, which is the only item in the
            // Filter group.
            MenuItemDropDownButton periodMenuItem = new MenuItemDropDownButton("Period", "FilterGeometry", subItemList.ToArray()) { DisplaySize = DisplaySize.Large };
            _filter = new MenuItemGroup("Filter");
            _filter.Items.Add(periodMenuItem);
        }
    }

    /// <summary>
    /// Date range passed to the filter callback; both ends are nullable, though this file always
    /// sets both.
    /// </summary>
    public class Period
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public Period(DateTime? fromDate, DateTime? toDate)
        {
            FromDate = fromDate;
            ToDate = toDate;
        }
    }
}
