/*
 * Drives the activities tile of the HSEQ superintendent dashboard. It builds fixed lists of
 * content tabs, legend filters and calendar ranges, and keeps a selected tab, a selected calendar
 * range and a list of selected legend filters in step with each item's selection flags. Tab,
 * filter and range choices become Prism region navigations to a chart, list or calendar view.
 * Commands bound to the view call the Execute methods, which update the selection properties first
 * and then read the selected legend types back to build the navigation parameters. Refresh stores
 * the incoming dashboard parameter for later navigations, recomputes the tab counts, and navigates
 * again only when the vessel, tab index or filter index changed. Two event aggregator
 * subscriptions receive a chosen filter type and the set of enabled filter types, and Cleanup
 * removes both and empties every list.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Enums.Inspections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Events;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities
{
    /// <summary>
    /// Tile view model whose state lives in the fields below. In design mode the constructor skips
    /// all setup, so every field keeps its default there.
    /// </summary>
    internal class ActivitiesViewModel : TileViewModel
    {
        #region Fields

        /// <summary>
        /// Set by the first Refresh that navigates. Until then, Refresh navigates even when the
        /// vessel, tab index and filter index match the stored ones.
        /// </summary>
        private bool _isInitialised;
        /// <summary>
        /// Vessel id sent as "SelectedVessel" to the chart and list views. It starts empty and is
        /// replaced by SelectedFilterId from each non-null Refresh parameter.
        /// </summary>
        private string _selectedId = string.Empty;
        /// <summary>
        /// Last parameter given to Refresh, even when that is null. The navigation methods read
        /// TypeId, the management flags and Data from it, and fall back to 0, false and null when
        /// it is null.
        /// </summary>
        private DashboardContentParameters? _navParameter;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly ActivitiesHelper _activitiesHelper;

        /// <summary>
        /// Legend selections remembered for each mode. SelectContentExecute stores the current list
        /// here when moving into or out of the calendar tab and restores the other one, so list
        /// tabs and the calendar each keep their own filter choice.
        /// </summary>
        private List<FilterItemViewModel> _lastSelectedListActivities;
        private List<FilterItemViewModel> _lastSelectedCalendarActivities;
        private List<ContentTabItemViewModel> _tabItems;
        private List<CalendarFilterItemViewModel> _calendarFilterItems;
        private List<FilterItemViewModel> _legendFilterItems;
        private ContentTabItemViewModel _selectedTabItem;
        private List<FilterItemViewModel> _selectedLegendFilterItems;
        private CalendarFilterItemViewModel _selectedCalendarFilterItem;

        /// <summary>
        /// True only while the selected tab's content type is Calendar; the SelectedTabItem setter
        /// keeps it in step.
        /// </summary>
        private bool _calendarFilterEnabled;
        /// <summary>
        /// Cleared by the first NavigateToCalendar, which then replaces the legend selection, once
        /// only, with a copy of all legend items.
        /// </summary>
        private bool _isFirstCalendarNavigation;
        /// <summary>
        /// Day of the month as text, for example "7" on the seventh. It is taken once, at
        /// construction.
        /// </summary>
        private string _currentDay;
        /// <summary>
        /// Tab and filter indexes last applied by Refresh, compared with the incoming TabIndex and
        /// FilterIndex so an unchanged selection is not reapplied. NavigateToList resets
        /// _currentFilter to null.
        /// </summary>
        private int? _currentTab;
        private int? _currentFilter;



        #endregion

        #region Ctor

        /// <summary>
        /// The lists must exist before the Selected properties are assigned, because each setter
        /// passes its list to the helper. SelectedTabItem also reads value.ContentType.
        /// </summary>
        public ActivitiesViewModel(IRegionManager regionManager, IEventAggregator eventAggregator) : base(eventAggregator, "ActivitiesView", true)
        {
            if (!IsInDesignMode)
            {
                _regionManager = regionManager;
                _eventAggregator = eventAggregator;
                _lastSelectedListActivities = new List<FilterItemViewModel>();
                _lastSelectedCalendarActivities = new List<FilterItemViewModel>();
                _activitiesHelper = new ActivitiesHelper();
                _isFirstCalendarNavigation = true;
                _currentDay = DateTime.Now.Day.ToString();

                // Each event is cleared under this class's name before the handler subscribes.
                // Each token is then recorded with the event and class names through
                // AddEventAggregatorDetails.
                _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().ClearAllSubscriptions("ActivitiesViewModel");
                SubscriptionToken tokenlst = _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().Subscribe(ListFilterSelectedHandler);
                AddEventAggregatorDetails("ListFilterSelectionChangedEvent", "ActivitiesViewModel", tokenlst);
                _eventAggregator.GetEvent<EnabledFiltersChangedEvent>().ClearAllSubscriptions("ActivitiesViewModel");
                SubscriptionToken token = _eventAggregator.GetEvent<EnabledFiltersChangedEvent>().Subscribe(EnabledFiltersChangedHandler);
                AddEventAggregatorDetails("EnabledFiltersChangedEvent", "ActivitiesViewModel", token);

                TabItems = CreateTabItems();
                LegendFilterItems = CreateFilterItems();
                CalendarFilterItems = CreateCalendarFilterItems();

                InitializeCommands();
                // Initial state: the Recent Inspections tab, Internal Audit as the only legend
                // filter, and the Daily range. These match the tab and range items that the Create
                // methods mark IsSelected.
                SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == ActivityCategoryType.RecentInspections);
                // A mutable list is used because the calendar branch of SelectLegendFilterExecute
                // adds to it and removes from it in place.
                SelectedLegendFilterItems = new List<FilterItemViewModel>
                {
                    LegendFilterItems.FirstOrDefault(filterItem => filterItem.FilterItemType == InspectionActivityType.InternalAudit)
                };
                SelectedCalendarFilterItem = CalendarFilterItems.FirstOrDefault(filterItem => filterItem.CalendarFilterItemType == CalendarFilterItemType.Daily);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// InitializeCommands assigns these; they stay null in design mode.
        /// </summary>
        public ICommand? SelectContentCommand { get; private set; }
        public ICommand? SelectCurrentDayCommand { get; private set; }
        public ICommand? SelectCalendarFilterCommand { get; private set; }
        public ICommand? SelectLegendFilterCommand { get; private set; }

        #endregion

        #region Properties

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
        /// After storing the value, the helper syncs the selection flags of TabItems with it, and
        /// CalendarFilterEnabled follows whether the new tab is the calendar. The value must not be
        /// null, because its ContentType is read.
        /// </summary>
        public ContentTabItemViewModel SelectedTabItem
        {
            get => _selectedTabItem;
            set
            {
                _ = Set(ref _selectedTabItem, value);
                _activitiesHelper.UpdateCollectionSelectionStates(TabItems, _selectedTabItem);
                CalendarFilterEnabled = value.ContentType == ActivityCategoryType.Calendar;
            }
        }

        /// <summary>
        /// Any assignment, even of the same list, reruns the helper over LegendFilterItems. Adding
        /// to or removing from the list in place does not, which is why the calendar branch flips
        /// IsSelected itself.
        /// </summary>
        public List<FilterItemViewModel> SelectedLegendFilterItems
        {
            get => _selectedLegendFilterItems;
            set
            {
                _ = Set(ref _selectedLegendFilterItems, value);
                _activitiesHelper.UpdateCollectionSelectionStates(LegendFilterItems, _selectedLegendFilterItems);
            }
        }

        /// <summary>
        /// Each assignment reruns the helper so the flags in CalendarFilterItems match the chosen
        /// range.
        /// </summary>
        public CalendarFilterItemViewModel SelectedCalendarFilterItem
        {
            get => _selectedCalendarFilterItem;
            set
            {
                _ = Set(ref _selectedCalendarFilterItem, value);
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

        #endregion

        #region Execute Methods

        /// <summary>
        /// Ignores null and the tab already selected. On entering the calendar, the showing legend
        /// list is saved as the list-mode choice and the calendar's choice is restored; on leaving
        /// it, the reverse happens. Example: with [Flag] selected on a list tab, moving to the
        /// calendar stores [Flag] in _lastSelectedListActivities and shows the calendar list, which
        /// at first is the empty list from the constructor.
        /// </summary>
        private void SelectContentExecute(ContentTabItemViewModel viewModel)
        {
            if (viewModel is not null && SelectedTabItem.ContentType != viewModel.ContentType)
            {
                // Captured before either branch reassigns SelectedLegendFilterItems, so the saved
                // list is the one that was showing.
                List<FilterItemViewModel> selectedLegendFilterItems = SelectedLegendFilterItems;

                if (viewModel.ContentType == ActivityCategoryType.Calendar)
                {
                    _lastSelectedListActivities = selectedLegendFilterItems;
                    SelectedLegendFilterItems = _lastSelectedCalendarActivities;
                }
                else if (SelectedTabItem.ContentType == ActivityCategoryType.Calendar)
                {
                    _lastSelectedCalendarActivities = selectedLegendFilterItems;
                    SelectedLegendFilterItems = _lastSelectedListActivities;
                }

                // The tab is looked up in TabItems by content type, so the stored selection is
                // this view model's own item. The types are read after the swap, so the navigation
                // uses the restored list.
                SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == viewModel.ContentType);
                IList<InspectionActivityType> selectedFilters = GetSelectedActivityTypes();

                // Recent Inspections goes to the chart view, Calendar goes to the calendar view
                // with the current range, and every other tab goes to the list view.
                if (viewModel.ContentType == ActivityCategoryType.RecentInspections)
                    NavigateToChart(viewModel, selectedFilters);
                else if (viewModel.ContentType == ActivityCategoryType.Calendar)
                    NavigateToCalendar(SelectedCalendarFilterItem, selectedFilters);
                else
                    NavigateToList(viewModel, selectedFilters);
            }
        }

        /// <summary>
        /// Publishes SelectCurrentDayEvent with a null payload; nothing here changes state or
        /// navigates.
        /// </summary>
        private void SelectCurrentDayExecute() =>
            _eventAggregator.GetEvent<SelectCurrentDayEvent>().Publish(null);

        /// <summary>
        /// Ignores null and the range already selected. The stored item is looked up in
        /// CalendarFilterItems by type, while the navigation uses the type of the item that was
        /// passed in.
        /// </summary>
        private void SelectCalendarFilterExecute(CalendarFilterItemViewModel viewModel)
        {
            if (viewModel is not null && SelectedCalendarFilterItem.CalendarFilterItemType != viewModel.CalendarFilterItemType)
            {
                SelectedCalendarFilterItem = CalendarFilterItems.FirstOrDefault(filterItem => filterItem.CalendarFilterItemType == viewModel.CalendarFilterItemType);
                IList<InspectionActivityType> selectedFilters = GetSelectedActivityTypes();

                NavigateToCalendar(viewModel, selectedFilters);
            }
        }

        /// <summary>
        /// On the calendar tab the legend is multi-select: the clicked item's IsSelected is
        /// flipped, and the item is added to or removed from the current list in place. Example:
        /// with [Flag] selected, clicking Flag leaves [], and then clicking PSC gives [PSC]. On
        /// other tabs a click replaces the selection with the one matching item.
        /// </summary>
        private void SelectLegendFilterExecute(FilterItemViewModel viewModel)
        {
            if (viewModel is not null)
            {
                //This if statement handles Calendar Since its Multiselect
                if (SelectedTabItem.ContentType == ActivityCategoryType.Calendar)
                {
                    // A null list is replaced by a new list that holds only the clicked item,
                    // without flipping its flag here.
                    if (SelectedLegendFilterItems is not null)
                    {
                        viewModel.IsSelected = !viewModel.IsSelected;

                        if (viewModel.IsSelected)
                        {
                            SelectedLegendFilterItems.Add(viewModel);
                        }
                        else
                        {
                            SelectedLegendFilterItems.Remove(viewModel);
                        }
                    }
                    else
                    {
                        SelectedLegendFilterItems = new List<FilterItemViewModel> { viewModel };
                    }

                    // The calendar is shown again with the current range and the updated set of
                    // types, which may be empty.
                    IList<InspectionActivityType> selectedFilters = GetSelectedActivityTypes();
                    NavigateToCalendar(SelectedCalendarFilterItem, selectedFilters);
                }
                //This else if statement handles Recent Inspection
                else if (SelectedTabItem.ContentType == ActivityCategoryType.RecentInspections)
                {
                    // Recent Inspections goes to the list view here, not the chart, with the one
                    // chosen type. FirstOrDefault must find the type, because FilterItemType is
                    // read from its result.
                    FilterItemViewModel selectedFilterItem = LegendFilterItems.FirstOrDefault(filterItem => filterItem.FilterItemType == viewModel.FilterItemType);
                    SelectedLegendFilterItems = new List<FilterItemViewModel> { selectedFilterItem };
                    NavigateToList(SelectedTabItem, new List<InspectionActivityType> { selectedFilterItem.FilterItemType });
                }


                else
                {
                    // Other list tabs reselect a single item the same way and show the list for
                    // that type.
                    FilterItemViewModel selectedFilterItem = LegendFilterItems.FirstOrDefault(filterItem => filterItem.FilterItemType == viewModel.FilterItemType);
                    SelectedLegendFilterItems = new List<FilterItemViewModel> { selectedFilterItem };
                    NavigateToList(SelectedTabItem, new List<InspectionActivityType> { selectedFilterItem.FilterItemType });
                }
            }
        }

        /// <summary>
        /// Enables each legend item only if its type is in the published set, so an empty set
        /// disables all of them. NavigateToCalendar enables them all again.
        /// </summary>
        private void EnabledFiltersChangedHandler(IEnumerable<InspectionActivityType> enabledFilters)
        {
            foreach (FilterItemViewModel filterItem in LegendFilterItems)
            {
                filterItem.IsEnabled = enabledFilters.Any(filter => filter == filterItem.FilterItemType);
            }
        }

        /// <summary>
        /// Selects only the legend item that matches the published type, without navigating. A type
        /// with no matching item leaves the selection as it was.
        /// </summary>
        private void ListFilterSelectedHandler(InspectionActivityType filterType)
        {
            FilterItemViewModel selectedFilterItem = LegendFilterItems.FirstOrDefault(filterItem => filterItem.FilterItemType == filterType);
            if (selectedFilterItem is not null)
            {
                SelectedLegendFilterItems = new List<FilterItemViewModel> { selectedFilterItem };
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Each command passes its command parameter to the matching Execute method.
        /// </summary>
        private void InitializeCommands()
        {
            SelectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContentExecute);
            SelectCurrentDayCommand = new RelayCommand(SelectCurrentDayExecute);
            SelectCalendarFilterCommand = new RelayCommand<CalendarFilterItemViewModel>(SelectCalendarFilterExecute);
            SelectLegendFilterCommand = new RelayCommand<FilterItemViewModel>(SelectLegendFilterExecute);
        }

        /// <summary>
        /// Copies the tile counts from the parameter into the six tabs by position. Indexes 0 to 5
        /// follow CreateTabItems: Recent, Overdue, Open Findings, Overdue Findings, Never Done and
        /// Due. The counts are zeroed first, so Data that is not InspectionDashboardDetails shows
        /// zeros, and a missing total becomes 0 through GetValueOrDefault.
        /// </summary>
        private async Task UpdateCounts(DashboardContentParameters? parameter)
        {
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;

            if (parameter != null)
            {
                isEnteringMgmt = parameter.IsEnteringMgmt;
                isLeftMgmt = parameter.IsLeftMgmt;
                isLeavingMgmt = parameter.IsLeavingMgmt;
                typeId = parameter.TypeId;
                // Updates _selectedId here, which is why Refresh reads the previous id before
                // calling this method.
                _selectedId = parameter != null ? parameter.SelectedFilterId : _selectedId;
            }

            // TabItems needs at least six entries in creation order; reordering CreateTabItems
            // would move the counts onto other tabs.
            TabItems[0].Count = 0;
            TabItems[1].Count = 0;
            TabItems[2].Count = 0;
            TabItems[3].Count = 0;
            TabItems[4].Count = 0;
            TabItems[5].Count = 0;

            // Exceptions thrown while reading the result are caught and ignored, so the counts
            // keep whatever values were set before the throw.
            try
            {
                if (parameter.Data is InspectionDashboardDetails result)
                {
                    TabItems[0].Count = result.TotalRecent.GetValueOrDefault();
                    TabItems[1].Count = result.TotalOverdue.GetValueOrDefault();
                    TabItems[2].Count = result.TotalOpenFindings.GetValueOrDefault();
                    TabItems[3].Count = result.TotalOverdueFindings.GetValueOrDefault();
                    TabItems[4].Count = result.TotalNeverDone.GetValueOrDefault();
                    TabItems[5].Count = result.TotalDue.GetValueOrDefault();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Sends the chart view the tab's content type, the selected types, the vessel id and the
        /// inherited ParameterType. It also sends TypeId, the management flags and Data from the
        /// last Refresh parameter, or 0, false and null when that parameter is null.
        /// </summary>
        private void NavigateToChart(ContentTabItemViewModel viewModel, IList<InspectionActivityType> selectedFilters)
        {
            NavigationParameters navigationParameters = new NavigationParameters
            {
                { "ContentTabItemViewModel", viewModel.ContentType },
                { "FilterItemViewModel", selectedFilters },
                 { "SelectedVessel", _selectedId },
                   { "ParameterType", ParameterType },
                 { "TypeId", _navParameter != null ? _navParameter.TypeId : 0 },

            { "IsEnteringMgmt", _navParameter != null ? _navParameter.IsEnteringMgmt : false },
            {"IsLeftMgmt",  _navParameter != null ? _navParameter.IsLeftMgmt : false },
            {  "IsLeavingMgmt", _navParameter != null ? _navParameter.IsLeavingMgmt : false },
                              { "InspectionCount", _navParameter != null?_navParameter.Data:null },

            };
            _regionManager?.RequestNavigate("Dashboard.HSEQSuperintendent.ActivitiesContentRegion", "ActivitiesChartView", navigationParameters);
        }

        /// <summary>
        /// Sends the list view the same parameters as the chart receives. It resets _currentFilter
        /// so that a later Refresh carrying a FilterIndex counts as a change and reapplies that
        /// filter.
        /// </summary>
        private void NavigateToList(ContentTabItemViewModel viewModel, IList<InspectionActivityType> selectedFilters)
        {
            NavigationParameters navigationParameters = new NavigationParameters
            {
                { "ContentTabItemViewModel", viewModel.ContentType },
                { "FilterItemViewModel", selectedFilters },
                             { "SelectedVessel", _selectedId },
                             { "ParameterType", ParameterType },
                 { "TypeId", _navParameter != null ? _navParameter.TypeId : 0 },
                 { "IsEnteringMgmt", _navParameter != null ? _navParameter.IsEnteringMgmt : false },
                   {"IsLeftMgmt",  _navParameter != null ? _navParameter.IsLeftMgmt : false },
                   {  "IsLeavingMgmt", _navParameter != null ? _navParameter.IsLeavingMgmt : false },
                              { "InspectionCount", _navParameter != null?_navParameter.Data:null },

            };
            _currentFilter = null;
            _regionManager?.RequestNavigate("Dashboard.HSEQSuperintendent.ActivitiesContentRegion", "HSEQActivitiesListView", navigationParameters);
        }

        /// <summary>
        /// On the first calendar navigation the legend selection becomes a new list holding every
        /// legend item; later calls keep whatever the user toggled. The calendar receives only the
        /// range type, the selected types, TypeId and the management flags, without the vessel id
        /// or Data.
        /// </summary>
        private void NavigateToCalendar(CalendarFilterItemViewModel viewModel, IList<InspectionActivityType> selectedFilters)
        {
            if (_isFirstCalendarNavigation)
            {
                //Need to make new list because new list is subscribed to events between calendar and listview
                FilterItemViewModel[] items = new FilterItemViewModel[LegendFilterItems.Count];
                LegendFilterItems.CopyTo(items);
                SelectedLegendFilterItems = items.ToList();

                _isFirstCalendarNavigation = false;
            }

            // Enables every legend item, undoing any restriction from EnabledFiltersChangedHandler
            // while the calendar is shown.
            EnableAllLegendFilters();

            NavigationParameters navigationParameters = new NavigationParameters
            {
                { "CalendarFilterItemViewModel", viewModel.CalendarFilterItemType },
                { "FilterItemViewModel", selectedFilters },
                  { "TypeId", _navParameter != null ? _navParameter.TypeId : 0 },
                   { "IsEnteringMgmt", _navParameter != null ? _navParameter.IsEnteringMgmt : false },
            { "IsLeftMgmt", _navParameter != null ? _navParameter.IsLeftMgmt : false },
                 { "IsLeavingMgmt", _navParameter != null ? _navParameter.IsLeavingMgmt : false }
            };
            _regionManager?.RequestNavigate("Dashboard.HSEQSuperintendent.ActivitiesContentRegion", "ActivitiesCalendarView", navigationParameters);
        }

        /// <summary>
        /// Six tabs, in the order that UpdateCounts and Refresh's TabIndex rely on; the first one
        /// starts marked as selected.
        /// </summary>
        private List<ContentTabItemViewModel> CreateTabItems() => new List<ContentTabItemViewModel>
        {
            new ContentTabItemViewModel
            {
                ContentType = ActivityCategoryType.RecentInspections,
                Text = "Recent Inspections",
                IsSelected = true
            },
            new ContentTabItemViewModel
            {
                ContentType = ActivityCategoryType.OverdueInspections,
                Text = "Overdue Inspections",
            },
            new ContentTabItemViewModel
            {
                ContentType = ActivityCategoryType.OpenFindings,
                Text = "Open Findings",
            },
            new ContentTabItemViewModel
            {
                ContentType = ActivityCategoryType.OverdueFindings,
                Text = "Overdue Findings",
            },
            new ContentTabItemViewModel
            {
                ContentType = ActivityCategoryType.NeverDone,
                Text = "Never Done",
            },
            new ContentTabItemViewModel
            {
                ContentType = ActivityCategoryType.DueInspections,
                Text = "Due Inspections",
            }
        };

        /// <summary>
        /// Thirteen legend items. Refresh indexes this list by FilterIndex, so positions matter;
        /// for example, FilterIndex 5 selects PSC.
        /// </summary>
        private List<FilterItemViewModel> CreateFilterItems() => new List<FilterItemViewModel>
        {
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.InternalAudit,
                Text = "Internal Audit",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.ExternalAudit,
                Text = "External Audit",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.Flag,
                Text = "Flag",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.EnvironmentalCompliance,
                Text = "Env. Compliance",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.Navigation,
                Text = "Navigation",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.PortState,
                Text = "PSC",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.OilMajorVetting,
                Text = "OMV",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.CDI,
                Text = "CDI",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.COC,
                Text = "Coc",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.CargoAudit,
                Text = "Cargo Audit",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.CyberSecurity,
                Text = "Cyber Security",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.Total,
                Text = "All",
            },
            new FilterItemViewModel
            {
                FilterItemType = InspectionActivityType.Custom,
                Text = "Other",
            }
        };

        /// <summary>
        /// Four ranges, with Daily first and marked as selected at the start.
        /// </summary>
        private List<CalendarFilterItemViewModel> CreateCalendarFilterItems() => new List<CalendarFilterItemViewModel>
        {
            new CalendarFilterItemViewModel
            {
                CalendarFilterItemType = CalendarFilterItemType.Daily,
                IsSelected = true,
            },
            new CalendarFilterItemViewModel
            {
                CalendarFilterItemType = CalendarFilterItemType.Weekly,
            },
            new CalendarFilterItemViewModel
            {
                CalendarFilterItemType = CalendarFilterItemType.BiWeekly,
            },
            new CalendarFilterItemViewModel
            {
                CalendarFilterItemType = CalendarFilterItemType.Monthly,
            }
        };

        /// <summary>
        /// Projects the current legend selection to its types in list order. An empty selection
        /// gives an empty list, which the navigations pass on unchanged.
        /// </summary>
        private IList<InspectionActivityType> GetSelectedActivityTypes() =>
            SelectedLegendFilterItems.Select(filter => filter.FilterItemType).ToList();

        private void EnableAllLegendFilters()
        {
            foreach (var filter in LegendFilterItems)
            {
                filter.IsEnabled = true;
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Stores the parameter first so later navigations see it. It then acts only when
        /// IsAlwaysRefresh is set and either the view key is null or one of the four listed keys,
        /// or the call is an auto refresh. Example: a second refresh with the same vessel, TabIndex
        /// 1 and FilterIndex null, after a list navigation, updates the counts but does not
        /// navigate.
        /// </summary>
        public override void Refresh(DashboardContentParameters? parameter)
        {
            _navParameter = parameter;

            //Added to avoid loadinf of different view when Hazardous Occurences tile is selected
            // workaround implementation
            if (parameter != null && parameter.IsAlwaysRefresh)
            {
                if (parameter.ViewKey == null || parameter.ViewKey == "HazardousOccurencesView" ||
                                                  parameter.ViewKey == "IXMETORJobSafetyAnalysisView" ||
                                                  parameter.ViewKey == "ActivitiesView" || parameter.ViewKey == "DefaultView"
                                                  || parameter.IsAutoRefresh == true)
                {
                    // Read before UpdateCounts overwrites _selectedId with the incoming id, so the
                    // comparison below sees the old value.
                    string previousId = _selectedId;
                    UpdateCounts(_navParameter);

                    if (!(_isInitialised && previousId == parameter.SelectedFilterId && _currentTab == parameter.TabIndex && _currentFilter == parameter.FilterIndex))
                    {
                        _isInitialised = true;
                        _selectedId = parameter.SelectedFilterId;

                        // A tab index is applied only when it is present and differs from the
                        // stored one. It indexes TabItems directly, so it must be from 0 to 5.
                        if (parameter != null && parameter.TabIndex.HasValue && _currentTab != parameter.TabIndex)
                        {
                            _currentTab = parameter.TabIndex;
                            SelectedTabItem = TabItems[parameter.TabIndex.Value];
                        }

                        // FilterIndex picks one legend item by position, from 0 to 12, and the
                        // selection is replaced with that item alone.
                        if (parameter != null && parameter.FilterIndex.HasValue && _currentFilter != parameter.FilterIndex)
                        {
                            _currentFilter = parameter.FilterIndex;
                            SelectedLegendFilterItems = new List<FilterItemViewModel> { LegendFilterItems[parameter.FilterIndex.Value] };
                        }

                        // Navigation follows the current tab even when only the vessel changed,
                        // using the selection just applied.
                        if (SelectedTabItem.ContentType == ActivityCategoryType.RecentInspections)
                            NavigateToChart(SelectedTabItem, GetSelectedActivityTypes());
                        else if (SelectedTabItem.ContentType == ActivityCategoryType.Calendar)
                            NavigateToCalendar(SelectedCalendarFilterItem, GetSelectedActivityTypes());
                        else
                            NavigateToList(SelectedTabItem, GetSelectedActivityTypes());
                    }

                    // The base refresh runs only for parameters that passed the checks above.
                    base.Refresh(parameter);
                }
            }
        }

        /// <summary>
        /// Unsubscribes both handlers, then empties every list and sets it to null. The remembered
        /// legend lists can be the same instance as the current selection, so clearing one also
        /// empties the other. After this the list properties return null.
        /// </summary>
        public override void Cleanup()
        {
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
                // Only the selected tab and the selected range get Cleanup; the other items are
                // just removed when their lists are cleared.
                _selectedTabItem.Cleanup();
                _selectedTabItem = null;
            }

            if (_selectedLegendFilterItems != null)
            {
                _selectedLegendFilterItems.Clear();
                _selectedLegendFilterItems = null;
            }
            if (_selectedCalendarFilterItem != null)
            {
                _selectedCalendarFilterItem.Cleanup();
                _selectedCalendarFilterItem = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
