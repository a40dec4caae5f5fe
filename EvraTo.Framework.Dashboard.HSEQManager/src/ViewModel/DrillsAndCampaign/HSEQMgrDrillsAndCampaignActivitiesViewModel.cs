/*
 * Keeps a tile's four activity category tabs and five legend filters for drills and campaigns, and
 * sends the current choice to a list view through Prism region navigation. Refresh handles only
 * parameters for its own view key: it applies the tab and filter indices, stores the query
 * context, resets the tab counts from the "All" group of the response data, and navigates. Tab and
 * legend clicks come in through relay commands that change the selection and navigate again.
 * NavigateToList reads _parameter, so a matching Refresh must run before either command fires.
 * Cleanup empties and releases the collections.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Enums.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.DrillsAndCampaign;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.DrillsAndCampaign.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.DrillsAndCampaign
{
    class HSEQMgrDrillsAndCampaignActivitiesViewModel : TileViewModel
    {
        /// <summary>
        /// Response list from the most recent Refresh whose Data was this list type; it is passed
        /// on to the list view as "DrillAndCampaignList" and is kept when later data has another
        /// type.
        /// </summary>
        private List<DrillsAndCampaignOverviewResponseDetails> _drillAndCampaignCount; 
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly ActivitiesHelper _activitiesHelper;
        /// <summary>
        /// Last tab index taken from Refresh parameters, null until the first one; a repeated index
        /// is skipped. The commands never update it.
        /// </summary>
        private int? _currentTab;
        /// <summary>
        /// Last filter index taken from Refresh parameters, following the same rules as
        /// _currentTab.
        /// </summary>
        private int? _currentFilter;
        private QueryParameterType _parameterType;
        private string _selectedTreeNodeIdentifier;
        /// <summary>
        /// Last accepted parameters. UpdateCounts reads Data from them and NavigateToList reads the
        /// management flags and TypeId.
        /// </summary>
        private DashboardContentParameters _parameter;

        /// <summary>
        /// Gets or sets TabItems.
        /// </summary>
        public List<ContentTabItemViewModel> TabItems
        {
            get => _tabItems;
            set => Set(ref _tabItems, value);
        }

        /// <summary>
        /// Gets or sets SelectedTabItem.
        /// </summary>
        public ContentTabItemViewModel SelectedTabItem
        {
            get => _selectedTabItem;
            set
            {
                Set(ref _selectedTabItem, value);
                // The helper call runs whether or not Set reports a change, so TabItems is synced
                // again even when the same tab is assigned.
                _activitiesHelper.UpdateCollectionSelectionStates(TabItems, _selectedTabItem);
            }
        }

        /// <summary>
        /// Gets or sets LegendFilterItems.
        /// </summary>
        public List<FilterItemViewModel> LegendFilterItems
        {
            get => _legendFilterItems;
            set => Set(ref _legendFilterItems, value);
        }

        /// <summary>
        /// Gets or sets SelectedLegendFilterItems.
        /// </summary>
        public List<FilterItemViewModel> SelectedLegendFilterItems
        {
            get => _selectedLegendFilterItems;
            set
            {
                Set(ref _selectedLegendFilterItems, value);
                // The helper is handed the whole legend list and the chosen subset, so several
                // selected items are possible, though every path in this class assigns exactly
                // one.
                _activitiesHelper.UpdateCollectionSelectionStates(LegendFilterItems, _selectedLegendFilterItems);
            }
        }

        /// <summary>
        /// Gets SelectContentCommand.
        /// </summary>
        public ICommand SelectContentCommand { get; private set; }

        /// <summary>
        /// Gets SelectLegendFilterCommand.
        /// </summary>
        public ICommand SelectLegendFilterCommand { get; private set; }

        private List<ContentTabItemViewModel> _tabItems;
        private ContentTabItemViewModel _selectedTabItem;
        private List<FilterItemViewModel> _legendFilterItems;
        private List<FilterItemViewModel> _selectedLegendFilterItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="HSEQMgrDrillsAndCampaignActivitiesViewModel"/> class.
        /// </summary>
        /// <param name="regionManager">Region manager.</param>
        /// <param name="eventAggregator">Event aggregator service.</param>
        public HSEQMgrDrillsAndCampaignActivitiesViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(eventAggregator, "HSEQMgrDrillsAndCampaignActivityView", true)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _activitiesHelper = new ActivitiesHelper();
            // Both collections must exist before the selections below are assigned, because the
            // selection setters pass them to the helper.
            TabItems = CreateTabItems();
            LegendFilterItems = CreateFilterItems();
            InitializeCommands();
            // The starting choice of Not Planned and All matches the IsSelected flags set in
            // CreateTabItems and CreateFilterItems.
            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == DrillCampaignActivityCategoryType.NotPlanned);
            SelectedLegendFilterItems = new List<FilterItemViewModel>() { LegendFilterItems.FirstOrDefault(filterItem => filterItem.FilterItemType == DrillAndCampaignActivitySubType.All) };
        }


        /// <summary>
        /// Get dashboard parameters, based on which dashboard service will send the response.
        /// </summary>
        /// <param name="parameter">Parameter object.</param>
        public async override void Refresh(DashboardContentParameters parameter)
        {
            // A null parameter or one with another view key skips all local work; only
            // base.Refresh runs.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("HSEQMgrDrillsAndCampaignActivityView"))
            {
                _parameter = parameter;
                // The bounds check uses the four tabs. For example, TabIndex 3 selects "Reschedule
                // Requested" and TabIndex 4 is ignored, which leaves the current tab in place.
                if (parameter.TabIndex != null && _currentTab != parameter.TabIndex && TabItems.Count > parameter.TabIndex)
                {
                    _currentTab = parameter.TabIndex;
                    SelectedTabItem = TabItems[parameter.TabIndex.Value];
                }

                // The same rule applies to the five filters. FilterIndex 1 selects "Drill" as the
                // only legend filter.
                if (parameter.FilterIndex != null && _currentFilter != parameter.FilterIndex && LegendFilterItems.Count > parameter.FilterIndex)
                {
                    _currentFilter = parameter.FilterIndex;
                    SelectedLegendFilterItems = new List<FilterItemViewModel> { LegendFilterItems[parameter.FilterIndex.Value] };
                }

                // These are stored before navigation because NavigateToList sends both as
                // "ParameterType" and "SelectedVessel".
                _parameterType = parameter.ParameterType;
                _selectedTreeNodeIdentifier = parameter.SelectedIdenetifier;
                // Counts and _drillAndCampaignCount are refreshed first, so the navigation below
                // sends the current response list.
                UpdateCounts();
                // Navigation happens on every accepted Refresh, even when the tab and filter did
                // not change.
                NavigateToList(SelectedTabItem, GetSelectedActivityTypes());
            }
            base.Refresh(parameter);
        }

        private void UpdateCounts()
        {
            if (TabItems != null && TabItems.Any())
            {
                // Fixed indices 0 to 3 follow the order in CreateTabItems: Not Planned, Due,
                // Overdue, Reschedule Requested. Zeroing first means null or other Data leaves
                // every tab at 0.
                TabItems[0].Count = 0;
                TabItems[1].Count = 0;
                TabItems[2].Count = 0;
                TabItems[3].Count = 0;
                // A null Data fails this type test, so _drillAndCampaignCount keeps the list from
                // an earlier Refresh.
                if (_parameter.Data is List<DrillsAndCampaignOverviewResponseDetails>)
                {
                    _drillAndCampaignCount = _parameter.Data as List<DrillsAndCampaignOverviewResponseDetails>;
                    // Only the entry with GroupName "All" feeds the tabs, and a missing entry
                    // gives 0. For example, TotalIsNotPlanned 5 and TotalIsDue null give tab
                    // counts of 5 and 0.
                    TabItems[0].Count = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All") != null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsNotPlanned.GetValueOrDefault() : 0;
                    TabItems[1].Count = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All") != null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsDue.GetValueOrDefault() : 0;
                    TabItems[2].Count = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All") != null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsOverdue.GetValueOrDefault() : 0;
                    TabItems[3].Count = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All") != null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsReschedule.GetValueOrDefault() : 0;
                }
            }
        }

        private List<ContentTabItemViewModel> CreateTabItems()
        {
            // List order is a contract: UpdateCounts writes by position and Refresh selects by
            // TabIndex position.
            return new List<ContentTabItemViewModel>
                {
                    new ContentTabItemViewModel
                    {
                        ContentType = DrillCampaignActivityCategoryType.NotPlanned,
                        Text = "Not Planned",
                        IsSelected = true,
                    },
                    new ContentTabItemViewModel
                    {
                        ContentType =
                            DrillCampaignActivityCategoryType.Due,
                        Text = "Due",
                    },
                    new ContentTabItemViewModel
                    {
                        ContentType =
                            DrillCampaignActivityCategoryType.Overdue,
                        Text = "Overdue",
                    },
                    new ContentTabItemViewModel
                    {
                        ContentType = DrillCampaignActivityCategoryType.RescheduleRequested,
                        Text = "Reschedule Requested",
                    },
                };
        }

        private List<FilterItemViewModel> CreateFilterItems()
        {
            // Positions 0 to 4 (All, Drill, Test, Campaign, Training) are what a Refresh
            // FilterIndex points at.
            return new List<FilterItemViewModel>()
            {
                new FilterItemViewModel
                {
                    FilterItemType = DrillAndCampaignActivitySubType.All,
                    Text = "All",
                    IsSelected = true
                },
                new FilterItemViewModel
                {
                    FilterItemType = DrillAndCampaignActivitySubType.Drill,
                    Text = "Drill"
                },
                new FilterItemViewModel
                {
                    FilterItemType = DrillAndCampaignActivitySubType.Test,
                    Text = "Test"
                },
                new FilterItemViewModel
                {
                    FilterItemType = DrillAndCampaignActivitySubType.Campaign,
                    Text = "Campaign"
                },
                new FilterItemViewModel
                {
                    FilterItemType = DrillAndCampaignActivitySubType.Training,
                    Text = "Training"
                }
            };
        }

        private void InitializeCommands()
        {
            // No CanExecute delegate is given, so both commands are always enabled.
            SelectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContentExecute);
            SelectLegendFilterCommand = new RelayCommand<FilterItemViewModel>(SelectLegendFilterExecute);
        }

        private void SelectContentExecute(ContentTabItemViewModel selectedItem)
        {
            // Reference comparison makes a click on the tab already selected do nothing, with no
            // navigation.
            if (selectedItem != null && selectedItem != SelectedTabItem)
            {
                // The tab is found in TabItems by ContentType, so the selection is always an
                // instance from this list. The legend selection is kept across the tab switch.
                SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == selectedItem.ContentType);
                IList<DrillAndCampaignActivitySubType> _selectedFilters = GetSelectedActivityTypes();
                NavigateToList(selectedItem, _selectedFilters);
            }
        }

        private void SelectLegendFilterExecute(FilterItemViewModel viewModel)
        {
            // Clicking the legend item already selected is not filtered out, so it navigates
            // again.
            if (viewModel != null)
            {
                if (SelectedTabItem.ContentType == DrillCampaignActivityCategoryType.NotPlanned)
                {
                    // The legend acts as a single choice: the selection is replaced by a
                    // one-element list holding the matching item, and only its type is sent.
                    var filterItem = LegendFilterItems.FirstOrDefault(legendItem => legendItem.FilterItemType == viewModel.FilterItemType);
                    SelectedLegendFilterItems = new List<FilterItemViewModel> { filterItem };
                    NavigateToList(SelectedTabItem, new List<DrillAndCampaignActivitySubType> { filterItem.FilterItemType });
                }
                else
                {
                    var filterItem = LegendFilterItems.FirstOrDefault(legendItem => legendItem.FilterItemType == viewModel.FilterItemType);
                    SelectedLegendFilterItems = new List<FilterItemViewModel> { filterItem };
                    NavigateToList(SelectedTabItem, new List<DrillAndCampaignActivitySubType> { filterItem.FilterItemType });
                }
            }
        }

        /// <summary>
        /// The order of the current legend selection is kept. After any path in this class this is
        /// a one-element list.
        /// </summary>
        private IList<DrillAndCampaignActivitySubType> GetSelectedActivityTypes()
        {
            return SelectedLegendFilterItems.Select(filter => filter.FilterItemType).ToList();
        }

        /// <summary>
        /// The string keys are what the target view has to read from the navigation context.
        /// _parameter is dereferenced with no check, so this needs an earlier accepted Refresh.
        /// </summary>
        private void NavigateToList(ContentTabItemViewModel viewModel, IList<DrillAndCampaignActivitySubType> selectedFilters)
        {
            NavigationParameters navigationParameter = new NavigationParameters
            {
                {"ContentTabItemViewModel", viewModel.ContentType},
                {"FilterItemViewModel", selectedFilters},
                { "SelectedVessel", _selectedTreeNodeIdentifier},
                { "ParameterType", _parameterType},
                { "SelectedTabItem", SelectedTabItem},
                { "TypeId", _parameter.TypeId},
                { "IsEnteringMgmt", _parameter.IsEnteringMgmt},
                { "IsLeavingMgmt", _parameter.IsLeavingMgmt},
                { "IsLeftMgmt", _parameter.IsLeftMgmt},
                {"DrillAndCampaignList", _drillAndCampaignCount}
            };

            // Without a region manager the selection still changes, but no list view is shown.
            if (_regionManager != null)
            {
                _regionManager.RequestNavigate("Dashboard.HSEQManager.HSEQMgrDrillsAndCampaignActivitiesContentRegion", "HSEQMgrDrillsAndCampaingActivitiesListView", navigationParameter);
            }
        }

        public override void Cleanup()
        {
            if (_drillAndCampaignCount != null)
            {
                // The `as` cast earlier kept the same list object, so this also empties the list
                // the caller passed in as Data.
                _drillAndCampaignCount.Clear();
                _drillAndCampaignCount = null;
            }
            _parameter = null;

            if (TabItems != null)
            {
                TabItems.Clear();
                // Assigning through the property raises change notification, so bound views see
                // the tabs go away.
                TabItems = null;
            }

            if (SelectedTabItem != null)
            {
                // The selected tab is cleaned up but stays referenced by SelectedTabItem.
                SelectedTabItem.Cleanup();
            }

            if (LegendFilterItems != null)
            {
                LegendFilterItems.Clear();
                LegendFilterItems = null;
            }

            if (SelectedLegendFilterItems != null)
            {
                // The legend selection list is emptied but not set to null, unlike the other
                // collections.
                SelectedLegendFilterItems.Clear();
            }

            SelectContentCommand = null;
            SelectLegendFilterCommand = null;
            base.Cleanup();
        }
    }
}
