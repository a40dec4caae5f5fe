using System;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PositionList.ViewModel.Start
{
    /// <summary>
    ///     Supplies a filter object which can be used to determine which marine vessel positions should be show on the map
    ///     based on the date range and the show / hide options which are selected
    /// </summary>
    public class PositionListFilterViewModel : BaseFilterViewModel
    {
        private PositionListFilter _filter;

        private MenuItemGroup _dateRange;

        private MenuItemGroup _showHide;

        /// <summary>
        ///     Supplied used to relay the filter changed event.
        ///     Subscribe to this event to receive the new filter object built based on users date selections or changes.
        /// </summary>
        public event EventHandler<EventArgs<PositionListFilter>> FilterChanged = delegate { };

        /// <summary>
        ///     Gets the populated filter object which contains the selected date range and show / hide options
        /// </summary>
        public PositionListFilter Filter
        {
            get
            {
                return _filter;
            }
        }

        /// <summary>
        ///     Gets the date range menu item group
        /// </summary>
        public MenuItemGroup DateRange
        {
            get
            {
                return _dateRange;
            }
        }

        /// <summary>
        ///     Gets the show hide menu item group
        /// </summary>
        public MenuItemGroup ShowHide
        {
            get
            {
                return _showHide;
            }
        }

        /// <summary>
        ///     Supplies an instance of the PositionListFilterViewModel
        /// </summary>
        /// <param name="navigationContext">The common navigation context used to retrieve services and resources</param>
        public PositionListFilterViewModel(INavigationContext navigationContext) :
            base(navigationContext)
        {
            // The filter must exist before Initialise runs, because every menu item reads its
            // starting date or toggle state from it.
            _filter = new PositionListFilter();
            Initialise();
        }

        /// <summary>
        /// Date items are built before show/hide items, so DateRange is populated first; both
        /// groups exist once the constructor returns.
        /// </summary>
        private void Initialise()
        {
            InitialiseDateFilters();
            InitialiseShowHideFilters();
        }

        /// <summary>
        ///     Initialises the show / hide menu items
        /// </summary>
        private void InitialiseShowHideFilters()
        {
            _showHide = new MenuItemGroup("Show/Hide");

            // Each toggle writes one flag on the shared filter and then raises FilterChanged with
            // that same instance, so subscribers see every flag at its current value, not just the
            // one that changed.
            _showHide.Items.Add(new MenuItemToggleButton("Warehouses", "WarehouseGeometry", (item, b) =>
            {
                // After Cleanup sets the filter to null, a late toggle callback is ignored instead
                // of throwing.
                if (Filter != null)
                {
                    Filter.ShowWarehouses = b;
                    RaiseFilterChange();
                }
            })
            {
                DisplaySize = DisplaySize.Large,
                IsChecked = _filter.ShowWarehouses
            });

            _showHide.Items.Add(new MenuItemToggleButton("Tracking", "VesselChartOfAccountsGeometry", (item, b) =>
            {
                if (Filter != null)
                {
                    Filter.ShowJourney = b;
                    RaiseFilterChange();
                }
            })
            {
                DisplaySize = DisplaySize.Large,
                IsChecked = _filter.ShowJourney
            });

            _showHide.Items.Add(new MenuItemToggleButton("Charter Party", "VesselPerformanceGeometry", (item, b) =>
            {
                if (Filter != null)
                {
                    Filter.ShowCharterParty = b;
                    RaiseFilterChange();
                }
            })
            {
                DisplaySize = DisplaySize.Large,
                IsChecked = _filter.ShowCharterParty
            });

            _showHide.Items.Add(new MenuItemToggleButton("Noon Reports", "LedgerGeometry", (item, b) =>
            {
                if (Filter != null)
                {
                    Filter.ShowNoonReports = b;
                    RaiseFilterChange();
                }
            })
            {
                DisplaySize = DisplaySize.Large,
                IsChecked = _filter.ShowNoonReports
            });

            _showHide.Items.Add(new MenuItemToggleButton("Fleet", "MyGroupGeometry", (item, b) =>
            {
                if (Filter != null)
                {
                    Filter.ShowFleet = b;
                    RaiseFilterChange();
                }
            })
            {
                DisplaySize = DisplaySize.Large,
                IsChecked = _filter.ShowFleet
            });

            _showHide.Items.Add(new MenuItemToggleButton("Recommended Route", "LocationGeometry", (item, b) =>
            {
                if (Filter != null)
                {
                    Filter.ShowCalculatedRoute = b;
                    RaiseFilterChange();
                }
            })
            {
                DisplaySize = DisplaySize.Large,
                IsChecked = _filter.ShowCalculatedRoute
            });

            _showHide.Items.Add(new MenuItemToggleButton("Route Weather", "BadWeatherGeometry", (item, b) =>
            {
                if (Filter != null)
                {
                    Filter.ShowCalculatedRouteWeather = b;
                    RaiseFilterChange();
                }
            })
            {
                DisplaySize = DisplaySize.Large,
                IsChecked = _filter.ShowCalculatedRouteWeather
            });
        }

        /// <summary>
        ///     Initialises the date range menu items
        /// </summary>
        private void InitialiseDateFilters()
        {
            _dateRange = new MenuItemGroup("Date Range");

            // The picker is seeded with the filter's current DateFrom, and each change is written
            // back before the event is raised.
            _dateRange.Items.Add(new MenuItemDatePicker(
                    "Date From", _filter.DateFrom,
                    (item, date) =>
                    {
                        if (Filter != null)
                        {
                            // No check ties DateFrom to DateTo here, so a range where From is
                            // after To still reaches subscribers.
                            Filter.DateFrom = date;
                            RaiseFilterChange();
                        }
                    })
            {
                DisplaySize = DisplaySize.Large,
            });

            _dateRange.Items.Add(new MenuItemDatePicker("Date To", _filter.DateTo, (item, date) =>
            {
                if (Filter != null)
                {
                    Filter.DateTo = date;
                    RaiseFilterChange();
                }
            })
            {
                DisplaySize = DisplaySize.Large,
            });
        }

        /// <summary>
        /// The event always carries the filter object itself rather than a copy, so a handler that
        /// changes it changes what the menu callbacks write to next.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (Filter != null)
            {
                FilterChanged(this, new EventArgs<PositionListFilter>(Filter));
            }
        }

        public override void Cleanup()
        {
            // Clearing the filter first makes any callback that fires while the groups are being
            // cleaned up a no-op.
            _filter = null;

            if (DateRange != null)
            {
                DateRange.Cleanup();
                _dateRange = null;
            }

            // Configuration is saved on every cleanup, whether or not the user changed a setting.
            VMService.Configuration.Save();
            base.Cleanup();
        }
    }
}
