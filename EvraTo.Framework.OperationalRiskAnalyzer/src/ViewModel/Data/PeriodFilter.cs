/*
 * Builds a "Period" drop-down inside a "Filter" menu group whose four entries each send a date
 * range ending now to a callback supplied by the owner. Each entry is bound to a lazily created
 * RelayCommand that computes its start date and calls Filtered, which wraps both dates in a Period
 * and invokes the callback. The constructor stores the callback and then builds the menu, which
 * creates the commands. Cleanup cleans the menu and drops the callback and the commands.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Data
{
    public class PeriodFilter : BaseViewModel
    {
        /// <summary>
        /// Receives each chosen period; once null, selections are ignored.
        /// </summary>
        private Action<Period> _filterAction;
        private MenuItemGroup _filter;
        private GalaSoft.MvvmLight.Command.RelayCommand _setLastThreeMonthsDate;
        public MenuItemGroup Filter
        {
            get { return _filter; }
        }

        /// <summary>
        /// Get Last 3 Month date command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SetLastThreeMonthDates
        {
            get
            {
                // The command is created on first read and cached, so the menu item and later
                // reads share one instance; after Cleanup nulls the field, the next read creates a
                // new one.
                return _setLastThreeMonthsDate ?? (_setLastThreeMonthsDate = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
                {
                    // Both dates are taken when the command runs. AddMonths clamps to the last
                    // valid day of the target month, so running on the 31st can give a start on
                    // the 30th or earlier.
                    Filtered(DateTime.Now.AddMonths(-3), DateTime.Now);
                }));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _setLastSixMonthsDate;
        /// <summary>
        /// Get Last 6 Month date command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SetLastSixMonthsDate
        {
            get
            {
                return _setLastSixMonthsDate ?? (_setLastSixMonthsDate = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
                {
                    Filtered(DateTime.Now.AddMonths(-6), DateTime.Now);
                }));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _setLastTwelveMonthsDate;
        /// <summary>
        /// Get Last 12 Month date command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SetLastTwelveMonthsDate
        {
            get
            {
                return _setLastTwelveMonthsDate ?? (_setLastTwelveMonthsDate = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
                {
                    // AddYears(-1) gives the same start date as going twelve months back.
                    Filtered(DateTime.Now.AddYears(-1), DateTime.Now);
                }));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _setYearToDate;
        /// <summary>
        /// Get YTD date command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SetYearToDate
        {
            get
            {
                return _setYearToDate ?? (_setYearToDate = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
                {
                    // The range starts at midnight on 1 January of the current year, so on 1
                    // January it covers only the hours elapsed today.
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
            // Does nothing when no callback was given or after Cleanup.
            if (_filterAction != null)
            {
                var period = new Period(fromDate, toDate);
                _filterAction(period);
            }
        }

        private void SetupPeriodFilter()
        {
            var periodFilterList = new List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem>();
            // Reading each command property here creates and caches that command before the menu
            // is shown.
            periodFilterList.Add(new EvraTo.Framework.Common.ViewModel.Menu.MenuItem(@"Last 3 months", @"Last 3 months", null, SetLastThreeMonthDates));
            periodFilterList.Add(new EvraTo.Framework.Common.ViewModel.Menu.MenuItem(@"Last 6 months", @"Last 6 months", null, SetLastSixMonthsDate));
            periodFilterList.Add(new EvraTo.Framework.Common.ViewModel.Menu.MenuItem(@"Last 12 months", @"Last 12 months", null, SetLastTwelveMonthsDate));
            periodFilterList.Add(new EvraTo.Framework.Common.ViewModel.Menu.MenuItem(@"Year to Date", @"Year to Date", null, SetYearToDate));
            // The four items go under one medium-size drop-down, which is the only entry in the
            // group that the Filter property exposes.
            var periodFilter = new MenuItemDropDownButton(@"Period", @"FilterGeometry", periodFilterList.ToArray()) { DisplaySize = DisplaySize.Medium };
            _filter = new EvraTo.Framework.Common.ViewModel.Menu.MenuItemGroup(@"Filter");
            _filter.Items.Add(periodFilter);
        }

        public override void Cleanup()
        {
            // _filter is cleaned but not nulled, so Filter still returns the cleaned group
            // afterwards.
            if (_filter != null)
                _filter.Cleanup();

            _filterAction = null;
            _setLastThreeMonthsDate = null;
            _setLastSixMonthsDate = null;
            _setLastTwelveMonthsDate = null;
            _setYearToDate = null;
            base.Cleanup();
        }
    }
}
