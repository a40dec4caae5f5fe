/*
 * Serves as a dashboard tile view model with three category tabs: Safety, Culture and Compliance,
 * and Third Party Inspections. It keeps one tab selected and asks the Prism region manager to show
 * SafetyChartView in the KPI content region when Safety is chosen. The constructor subscribes to
 * two event-aggregator events, builds the tabs and commands, selects Safety and queues the first
 * chart navigation on the UI dispatcher. Refresh applies tab and filter indexes held by the base
 * tile only when they change. Cleanup unsubscribes and releases every list, so nothing should use
 * the instance afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Events;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI
{
    /// <summary>
    /// IsInDesignMode, AddEventAggregatorDetails, TabIndex, FilterIndex and the base Refresh and
    /// Cleanup all come from TileViewModel, whose constructor takes the aggregator, a view name and
    /// a flag.
    /// </summary>
    internal class KpiViewModel : TileViewModel
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly ActivitiesHelper _activitiesHelper;
        private List<FilterItemViewModel> _lastSelectedListActivities;
        private List<FilterItemViewModel> _lastSelectedCalendarActivities;
        private List<ContentTabItemViewModel> _tabItems;
        private List<CalendarFilterItemViewModel> _calendarFilterItems;
        private List<FilterItemViewModel> _legendFilterItems;
        private ContentTabItemViewModel _selectedTabItem;
        private List<FilterItemViewModel> _selectedLegendFilterItems;
        private CalendarFilterItemViewModel _selectedCalendarFilterItem;
        private bool _calendarFilterEnabled;
        private bool _isFirstCalendarNavigation;
        /// <summary>
        /// Holds the day of the month as text from construction time, without padding: "7" on the
        /// seventh, "23" on the twenty-third.
        /// </summary>
        private string _currentDay;
        /// <summary>
        /// Sent as the "SelectedVessel" parameter on each chart navigation.
        /// </summary>
        private string _selectedVesselId;
        /// <summary>
        /// _currentTab and _currentFilter remember the last index Refresh applied, so the same
        /// index is not applied twice; they are null until the first one is applied.
        /// </summary>
        private int? _currentTab;
        private int? _currentFilter;

        public KpiViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
                : base(eventAggregator, "HSEQManagerActivitiesView", true)
        {
            // In the designer the constructor stops here, so the fields, tabs, commands and
            // subscriptions exist only at runtime.
            if (IsInDesignMode)
                return;

            _regionManager = regionManager;
            _eventAggregator = eventAggregator;

            _lastSelectedListActivities = new List<FilterItemViewModel>();
            _lastSelectedCalendarActivities = new List<FilterItemViewModel>();
            _activitiesHelper = new ActivitiesHelper();
            _isFirstCalendarNavigation = true;

            _currentDay = System.DateTime.Now.Day.ToString();

            // Subscriptions recorded under this class name are cleared first, and each new token
            // is recorded under the same name, so a later instance can drop this one's handler in
            // the same way.
            _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().ClearAllSubscription(nameof(KpiViewModel));
            var s0 = _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().Subscribe(ListFilterSelectedHandler);
            AddEventAggregatorDetails("ListFilterSelectionChangedEvent", nameof(KpiViewModel), s0);

            _eventAggregator.GetEvent<EnabledFiltersChangedEvent>().ClearAllSubscription(nameof(KpiViewModel));
            var s3 = _eventAggregator.GetEvent<EnabledFiltersChangedEvent>().Subscribe(EnabledFiltersChangedHandler);
            AddEventAggregatorDetails("EnabledFiltersChangedEvent", nameof(KpiViewModel), s3);

            // TabItems must be assigned before SelectedTabItem, because the SelectedTabItem setter
            // passes TabItems to the helper.
            TabItems = CreateTabItems();

            InitializeCommands();

            // The Safety tab is found by its ContentType, not its position; if none matched,
            // SelectedTabItem would be null and NavigateToChart would return early.
            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType== KPICategoryType.Safety);

            var selectedDashboardTypes = GetSelectedActivityTypes();

            // The navigation is queued on the dispatcher, so it runs on the UI thread after the
            // constructor has returned.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() => NavigateToChart(SelectedTabItem)));
        }

        public ICommand SelectContentCommand { get; private set; }

        public ICommand SelectCurrentDayCommand { get; private set; }

        public ICommand SelectCalendarFilterCommand { get; private set; }

        public ICommand SelectLegendFilterCommand { get; private set; }

        public List<ContentTabItemViewModel> TabItems
        {
            get => _tabItems;
            set => Set(ref _tabItems, value);
        }

        public List<CalendarFilterItemViewModel> CalendarFilterItems
        {
            get => _calendarFilterItems;
            set => Set(ref _calendarFilterItems, value);
        }

        public List<FilterItemViewModel> LegendFilterItems
        {
            get => _legendFilterItems;
            set => Set(ref _legendFilterItems, value);
        }

        /// <summary>
        /// Set stores the value and raises change notification. The helper then gets the whole tab
        /// list and the new selection to update the items' selection states; this happens even when
        /// the value is unchanged.
        /// </summary>
        public ContentTabItemViewModel SelectedTabItem
        {
            get => _selectedTabItem;
            set
            {
                Set(ref _selectedTabItem, value);
                _activitiesHelper.UpdateCollectionSelectionStates(TabItems, _selectedTabItem);
            }
        }

        public List<FilterItemViewModel> SelectedLegendFilterItems
        {
            get => _selectedLegendFilterItems;
            set
            {
                Set(ref _selectedLegendFilterItems, value);
                _activitiesHelper.UpdateCollectionSelectionStates(LegendFilterItems, _selectedLegendFilterItems);
            }
        }

        public CalendarFilterItemViewModel SelectedCalendarFilterItem
        {
            get => _selectedCalendarFilterItem;
            set
            {
                Set(ref _selectedCalendarFilterItem, value);
                _activitiesHelper.UpdateCollectionSelectionStates(CalendarFilterItems, _selectedCalendarFilterItem);
            }
        }

        public bool CalendarFilterEnabled
        {
            get => _calendarFilterEnabled;
            set => Set(ref _calendarFilterEnabled, value);
        }

        public string CurrentDay
        {
            get => _currentDay;
            set => Set(ref _currentDay, value);
        }

        /// <summary>
        /// Ignores a null argument and a click on the tab that is already selected, and expects
        /// SelectedTabItem to be non-null. Example: from Safety, choosing Culture and Compliance
        /// changes the selection without navigating; choosing Safety again navigates back to the
        /// chart.
        /// </summary>
        private void SelectContentExecute(ContentTabItemViewModel viewModel)
        {
            if (viewModel == null || SelectedTabItem.ContentType == viewModel.ContentType)
                return;

            var selectedFilterTypes = this.SelectedLegendFilterItems;

            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == viewModel.ContentType);

            var selectedDashboardTypes = GetSelectedActivityTypes();

            if (viewModel.ContentType == KPICategoryType.Safety)
            {
                NavigateToChart(viewModel);
            }

        }

        private void SelectCurrentDayExecute()
        {
            // Carries no payload; whatever subscribes to SelectCurrentDayEvent decides what
            // "current day" means.
            _eventAggregator.GetEvent<SelectCurrentDayEvent>().Publish(null);
        }

        private void SelectLegendFilterExecute(FilterItemViewModel viewModel)
        {
            if (viewModel == null)
                return;
        }

        private void EnabledFiltersChangedHandler(IEnumerable<Sdcontracts.Enums.Inspections.InspectionActivityType> enabledFilters)
        {

        }

        private void ListFilterSelectedHandler(Sdcontracts.Enums.Inspections.InspectionActivityType filterType)
        {
 
        }

        private void InitializeCommands()
        {
            SelectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContentExecute);
            SelectCurrentDayCommand = new RelayCommand(SelectCurrentDayExecute);
            SelectLegendFilterCommand = new RelayCommand<FilterItemViewModel>(SelectLegendFilterExecute);
        }

        private async Task UpdateCounts()
        {
            // Counts are zeroed before the service call is awaited, so old numbers are not shown
            // while it runs.
            TabItems[0].Count = 0; 
            TabItems[1].Count = 0;
            TabItems[2].Count = 0;
            TabItems[3].Count = 0;
            
            var result = await VMService.DataService.SuperintendentDashboardService.GetAllOverviewHseqInspections(selectedVesselId: "");
                    
            TabItems[0].Count = result.TotalRecent.Value; 
            TabItems[1].Count = result.TotalOverdue.Value; 
            TabItems[2].Count = result.TotalOpenFindings.Value; 
            TabItems[3].Count = result.TotalOverdueFindings.Value;
 
        }

        /// <summary>
        /// A null tab is ignored. The region and view names are fixed, so every call shows
        /// SafetyChartView.
        /// </summary>
        private void NavigateToChart(ContentTabItemViewModel viewModel)
        {
            if (viewModel == null)
                return;


            // The "ContentTabItemViewModel" key carries the tab's ContentType enum value, not the
            // view model itself.
            var parameters = new NavigationParameters
            {
                { "ContentTabItemViewModel", viewModel.ContentType },
                { "FilterItemViewModel", null },
                { "SelectedVessel", _selectedVesselId },
            };

            // The null-conditional covers an instance built in design mode, where _regionManager
            // is never set.
            _regionManager?.RequestNavigate("Dashboard.HSEQManager.HSEQManagerKPIContentRegion", "SafetyChartView", parameters);
        }

        private List<ContentTabItemViewModel> CreateTabItems()
        {
            // Safety starts with IsSelected set, which matches the selection the constructor makes
            // right after.
            return new List<ContentTabItemViewModel>()
            {
                new ContentTabItemViewModel() { ContentType = KPICategoryType.Safety, Text = "Safety", IsSelected = true },
                new ContentTabItemViewModel() { ContentType = KPICategoryType.CultureAndCompliance, Text = "Culture and Compliance" },
                new ContentTabItemViewModel() { ContentType = KPICategoryType.ThirdPartyInspections, Text = "Third Party Inspections" },
            };
        }

        private List<FilterItemViewModel> CreateFilterItems()
        {
            return null;
        }

        private List<CalendarFilterItemViewModel> CreateCalendarFilterItems()
        {
            return null;
        }

        private IList<Sdcontracts.Enums.Inspections.InspectionActivityType> GetSelectedActivityTypes()
        {
            return null;
        }

        /// <summary>
        /// Requires LegendFilterItems to be set, because the loop reads it directly.
        /// </summary>
        private void EnableAllLegendFilters()
        {
            foreach (FilterItemViewModel filter in LegendFilterItems)
            {
                filter.IsEnabled = true;
            }
        }

        /// <summary>
        /// TabIndex is a position in TabItems and must be 0 to 2. Example: _currentTab 0 and
        /// TabIndex 1 select Culture and Compliance and store 1; a later call with TabIndex 1
        /// changes nothing. Changing the tab here does not navigate.
        /// </summary>
        public override void Refresh()
        {
            if (TabIndex != null && _currentTab != TabIndex)
            {
                _currentTab = TabIndex;
                SelectedTabItem = TabItems[TabIndex.Value];
            }
            if (FilterIndex != null && LegendFilterItems != null && _currentFilter != FilterIndex)
            {
                _currentFilter = FilterIndex;
                // The filter index is applied only once LegendFilterItems is populated, and it
                // must fall within that list, or this throws.
                SelectedLegendFilterItems = new List<FilterItemViewModel>() { LegendFilterItems[FilterIndex.Value] };
            }
            // The base refresh runs after the tab and filter selections are applied.
            base.Refresh();
        }

        public override void Cleanup()
        {
            // Handlers are removed first, so no event can reach them after the lists below are
            // cleared.
            _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().Unsubscribe(ListFilterSelectedHandler);
            _eventAggregator.GetEvent<EnabledFiltersChangedEvent>().Unsubscribe(EnabledFiltersChangedHandler);

            if (_lastSelectedListActivities != null)
            {
                _lastSelectedListActivities.Clear();
                _lastSelectedListActivities = null;
            }

            if (_lastSelectedCalendarActivities != null)
            {
                _lastSelectedCalendarActivities.Clear();
                _lastSelectedCalendarActivities = null;
            }

            if (_tabItems != null)
            {
                _tabItems.Clear();
                _tabItems = null;
            }

            if (_calendarFilterItems != null)
            {
                _calendarFilterItems.Clear();
                _calendarFilterItems = null;
            }

            if (_legendFilterItems != null)
            {
                _legendFilterItems.Clear();
                _legendFilterItems = null;
            }

            if (_selectedTabItem != null)
            {

                _selectedTabItem = null;
            }

            if (_selectedLegendFilterItems != null)
            {
                _selectedLegendFilterItems.Clear();
                _selectedLegendFilterItems = null;
            }

            if (_selectedCalendarFilterItem != null)
            {
                // The selected calendar item gets its own Cleanup before the reference is dropped.
                _selectedCalendarFilterItem.Cleanup();
                _selectedCalendarFilterItem = null;
            }

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
    }
}
