/*
 * Drives a chart-and-list view of a vessel's HSEQ inspection activities, reached by navigation
 * parameters that fix the content category, the filter types, the vessel and the management flags.
 * OnNavigatedTo stores those parameters, selects the first requested filter and starts Refresh,
 * which loads overview counts into eight InspectionsCategory entries for the chart; a vessel
 * change published on the event aggregator repeats that load for the new vessel. Selecting a
 * filter updates selection states, can reload the activity list through that filter's delegate for
 * the current category, and publishes the chosen filter type. _refreshVersion ties each load to
 * the busy indicator and drops results from superseded loads.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Events;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using Sdcontracts.Custom.Activities;
using Sdcontracts.DtoClasses;
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using System.Windows.Input;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using Contracts.Custom;
using System.Linq.Expressions;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Chart
{
    
    internal partial class ActivitiesChartViewModel : BaseViewModel, INavigationAware
    {
        #region Constructor
        public ActivitiesChartViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Uses the same name under which the new subscription is registered just below, before
            // subscribing the handler.
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().ClearAllSubscription("ActivitiesChartViewModel");
            var vesselSelect = _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Subscribe(VesselSelectionChangedHandler);
            AddEventAggregatorDetails("VesselSelectionChangedEvent", "ActivitiesChartViewModel", vesselSelect);
            _activitiesHelper = new ActivitiesHelper();
            InitializeCommands();
            // One filter per InspectionActivityType; FilterItems starts as all of them in the
            // dictionary's enumeration order, and SelectFilter falls back to the first of these.
            _allFilters = this.CreateAllFilters();
            FilterItems = _allFilters.Values.ToList();
            PropertyChanged += ActivitiesChartViewModel_PropertyChanged;
        }

        private void ActivitiesChartViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
        #endregion
        public ICommand SelectFilterCommand { get; private set; }
        public IEnumerable<object> SelectedActivities
        {
            get { return _selectedActivities; }
            set { Set(ref _selectedActivities, value); }
        }
        public dynamic SelectedActivity
        {
            get { return _selectedActivity; }
            set { Set(ref _selectedActivity, value); }
        }
        public List<FilterItemViewModel> FilterItems
        {
            get { return _filterItems; }
            set { Set(ref _filterItems, value); }
        }
        public FilterItemViewModel SelectedFilterItem
        {
            get { return _selectedFilterItem; }
            set { Set(ref _selectedFilterItem, value); }
        }
        public int ChartInterval
        {
            get { return _chartInterval; }
            // Reset to 1 at the start of every overview load.
            set { Set(() => ChartInterval, ref _chartInterval, value); }
        }
        public List<InspectionsCategory> InspectionsData
        {
            get { return _inspectionsData; }
            set { Set(() => InspectionsData, ref _inspectionsData, value); }
        }
        #region Commands
        public RelayCommand SelectActivityCommand
        {
            get { return _selectActivityCommand ?? (_selectActivityCommand = new RelayCommand(() => 
            { SelectActivity(); }, CanSelectActivity)); }
        }
        private void SelectFilterExecute(FilterItemViewModel viewModel)
        {
            SelectFilter(viewModel, true, true);
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// A repeat of the current vessel id does nothing, so republishing the same selection does
        /// not start another load.
        /// </summary>
        private async void VesselSelectionChangedHandler(string vesselId)
        {
            if (_currentVesselId != vesselId)
            {
                _currentVesselId = vesselId;
                // Refresh is awaited so a failure is not lost; the handler still returns to the
                // publisher before the overview data arrives, and the busy indicator is what shows
                // the load is still running.
                await Refresh();
            }
        }
        #endregion
        #region Private Commands

        private void InitializeCommands()
        {
            SelectFilterCommand = new RelayCommand<FilterItemViewModel>(SelectFilterExecute);
        }
        private async Task Refresh()
        {
            // Starts each refresh from a cleared busy state and adds one entry that the matching
            // finally block removes.
            ClearIsBusy();
            AddIsBusy();
            // Each call takes a new number; UpdateFilterCounts reads the same counter after its
            // await. Example: vessel A starts version 1, vessel B starts version 2; when A's data
            // arrives, 1 != 2, so it is dropped and A's finally block leaves the busy entry to
            // version 2.
            var version = ++_refreshVersion;
            try
            {
                await UpdateFilterCounts();
            }
            finally
            {
                // Only the latest refresh removes the busy entry, so an earlier one finishing
                // first does not hide a load that is still running.
                if (version == _refreshVersion) RemoveIsBusy();
            }
        }
        private async Task UpdateFilterCounts()
        {
            ChartInterval = 1;
            // Read before the await; Refresh has already incremented the counter, so this equals
            // the caller's version.
            var version = _refreshVersion;
            var data = await VMService.DataService.SuperintendentDashboardService.GetAllOverviewHseqInspections(_currentVesselId);
            // A newer refresh started during the call, so this older result is discarded rather
            // than overwriting newer chart data.
            if (version != _refreshVersion) return;
            // Each entry sets its label and one matching count property; a null count from the
            // service becomes 0 so the bar still appears at zero height.
            var inspectionSummary = new List<InspectionsCategory>
            {                
                new InspectionsCategory()
                {
                    Label = "CDI",
                    CDI = data.CDIRecent ?? 0
                },
                new InspectionsCategory()
                {
                    Label = "OMV",
                    OilMajorVetting = data.OilMajorVettingRecent ?? 0
                },
                new InspectionsCategory()
                {
                    Label = "PSC",
                    PortStateControl = data.PortStateControlRecent ?? 0
                },
                new InspectionsCategory()
                {
                    Label = "Navigation",
                    NavigationAudit = data.NavigationAuditRecent ?? 0
                },
                new InspectionsCategory()
                {
                    Label = "Env. Compliance",
                    EnvironmentalCompliance = data.EnvironmentalComplianceRecent ?? 0
                },
                new InspectionsCategory()
                {
                    Label = "Flag",
                    Flag = data.FlagRecent ?? 0
                },
                new InspectionsCategory()
                {
                    Label = "External Audit",
                    ExternalAudits = data.ExternalAuditsRecent ?? 0
                },
                new InspectionsCategory()
                {
                    Label = "Internal Audit",
                    InternalAudits = data.InternalAuditsRecent ?? 0
                },    
            };
            // The whole list is replaced in one assignment, raising a single change notification
            // for the chart.
            InspectionsData = inspectionSummary;

        }
        private void PublishEnabledFiltersChanged()
        {
            // Publishes the types of every current filter item, in FilterItems order.
            _eventAggregator.GetEvent<EnabledFiltersChangedEvent>().Publish(FilterItems.Select(item => item.FilterItemType));
        }

        private void PublishListFilterSelectionChanged()
        {            
            // Reached only from SelectFilter after SelectedFilterItem has been assigned, so the
            // property is set here.
            _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().Publish(SelectedFilterItem.FilterItemType);
        }

        private void SelectFilter(InspectionActivityType filterType, bool publish = true)
        {
            // The dictionary indexer throws KeyNotFoundException for a type with no filter entry.
            FilterItemViewModel viewModel = _allFilters[filterType];            
            SelectFilter(viewModel, true);
        }

        /// <summary>
        /// A null filter leaves the selection and busy state untouched.
        /// </summary>
        private void SelectFilter(FilterItemViewModel filterViewModel, bool publish = true, bool filter = false)
        {
            if (filterViewModel != null)
            {
                ClearIsBusy();
                // A filter whose type is not among FilterItems is replaced by the first item, and
                // publishing is forced because the selection now differs from the one requested.
                if (FilterItems.All(filterItem => filterItem.FilterItemType != filterViewModel.FilterItemType))
                {
                    filterViewModel = FilterItems[0];
                    publish = true;
                }
                SelectedFilterItem = filterViewModel;
                _activitiesHelper.UpdateCollectionSelectionStates(FilterItems, filterViewModel);
                // The returned task is not awaited, so publishing below happens while the list may
                // still be loading.
                if (filter) FilterData();
                if (publish)
                {
                    PublishListFilterSelectionChanged();
                }
            }
        }
        private async Task FilterData()
        {
            // Falls back to the first filter when nothing is selected; First throws if FilterItems
            // is empty.
            FilterItemViewModel filter = SelectedFilterItem != null ? SelectedFilterItem : FilterItems.First();
            // Cleared before loading so the previous filter's list is not shown; it stays null
            // when the delegate for the current category is null.
            SelectedActivities = null;
            AddIsBusy();
            // After OnNavigatedFrom the category is null and matches no case, so nothing is
            // loaded.
            switch (_currentContentType)
            {                                      
                case ActivityCategoryType.OverdueInspections:
                    if (filter.RefreshOverdueInspections != null)
                        SelectedActivities = await filter.RefreshOverdueInspections(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _currentVesselId);
                    break;
                case ActivityCategoryType.OpenFindings:
                    if (filter.RefreshOpenFindings != null)
                        SelectedActivities = await filter.RefreshOpenFindings(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _currentVesselId);
                    break;
                case ActivityCategoryType.OverdueFindings:
                    if (filter.RefreshOverdueFindings != null)
                        SelectedActivities = await filter.RefreshOverdueFindings(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _currentVesselId);
                    break;
            }

            // Removes the entry added before the switch, once the awaited load has finished.
            RemoveIsBusy();
        }
        private bool CanSelectActivity()
        {
            return true;
        }
        private void SelectActivity()
        {
            // Both are required because the navigation delegate is taken from the selected filter
            // and acts on the selected activity.
            if (SelectedActivity != null && SelectedFilterItem != null)
            {                
                switch (_currentContentType)
                {
                    case ActivityCategoryType.OverdueInspections:
                        if(SelectedFilterItem.NavigateOverdueInspections != null)
                            SelectedFilterItem.NavigateOverdueInspections();
                        break;
                    case ActivityCategoryType.OpenFindings:
                        if (SelectedFilterItem.NavigateOpenFindings != null)
                            SelectedFilterItem.NavigateOpenFindings();
                        break;
                    case ActivityCategoryType.OverdueFindings:
                        if (SelectedFilterItem.NavigateOverdueFindings != null)
                            SelectedFilterItem.NavigateOverdueFindings();
                        break;
                }
                
                
            }
        }
        private void NavigateToInspections()
        {
            
            var item = SelectedActivity as InspectionsDueSummary;
            // Without a last occurrence date there is no inspection to open.
            if (!item.LastOccured.HasValue) return;
            var userMenuItem = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = item.VesselName,
                Identifier = item.VesselId
            };
            // The last occurrence date is used as both start and end of the range, together with
            // that occurrence's inspection id.
            var parameter = new InspectionsStartParameters(item.LastOccured, item.LastOccured, item.VesselId, item.LastOccurranceInspectionId, null, userMenuItem, "", "");
            VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(parameter);
        }
        private void NavigateToFindings()
        {            
            var item = SelectedActivity as FindingSummary;            
            var userMenuItem = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = item.VesselName,
                Identifier = item.VesId
            };

            // The inspection date bounds both ends of the range, and FindingsTabViewModel names
            // the tab to open in the inspections module.
            var parameter = new InspectionsStartParameters(item.InspectionDate,item.InspectionDate, item.VesId, item.VstId, null, userMenuItem, "FindingsTabViewModel", "");
            VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(parameter);
        }
        #endregion
        #region INavigationAware Members
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;            
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Cleared so FilterData and SelectActivity match no category while this view is not
            // the active one.
            _currentContentType = null;
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Values are cast directly, so a missing or mistyped entry throws; only the vessel id
            // uses as and may end up null.
            var filterTypes = (IList<InspectionActivityType>)navigationContext.Parameters["FilterItemViewModel"];
            _currentContentType = (ActivityCategoryType)navigationContext.Parameters["ContentTabItemViewModel"];
            var selectedVessel = navigationContext.Parameters["SelectedVessel"] as string;
            _paramType = (QueryParameterType)navigationContext.Parameters["ParameterType"];
            _currentVesselId = selectedVessel;
            _typeId = (int)navigationContext.Parameters["TypeId"];
            _isEnteringMgmt = (bool)navigationContext.Parameters["IsEnteringMgmt"];
            _isLeftMgmt = (bool)navigationContext.Parameters["IsLeftMgmt"];
            _isLeavingMgmt = (bool)navigationContext.Parameters["IsLeavingMgmt"];
            // First throws if the navigation passed an empty filter list.
            var filterType = filterTypes.First();            
            SelectFilter(filterType, (filterTypes.Count > 1));
            // Not awaited, so navigation completes while the overview loads and the busy indicator
            // marks the load.
            Refresh();
        }
        #endregion

        public override void Cleanup()
        {
            // Unsubscribes by handler, undoing the subscription made in the constructor.
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Unsubscribe(this.VesselSelectionChangedHandler);
            PropertyChanged -= ActivitiesChartViewModel_PropertyChanged;
            _currentContentType = null;
            SelectFilterCommand = null;
            SelectedActivity = null;
            _selectActivityCommand = null;         
            // The readonly dictionary can only be emptied here, not released.
            if (_allFilters != null)
            {
                _allFilters.Clear();               
            }
            if (_overdueActivities != null)
            {
                _overdueActivities.Clear();
                _overdueActivities = null;
            }
            if (_rescheduledActivities != null)
            {
                _rescheduledActivities.Clear();
                _rescheduledActivities = null;
            }
            if (_forApprovalActivities != null)
            {
                _forApprovalActivities.Clear();
                _forApprovalActivities = null;
            }
            if (_selectedActivities != null)
            {
                _selectedActivities.ToList().Clear();
                _selectedActivities = null;
            }
            if (_filterItems != null)
            {
                _filterItems.Clear();
                _filterItems = null;
            }
            if (_selectedFilterItem != null)
            {
                _selectedFilterItem = null;
            }
            // Goes through the property, so setting it to null raises a change notification to the
            // bound chart.
            if (InspectionsData != null)
            {
                InspectionsData.Clear();
                InspectionsData = null;
            }
            base.Cleanup();
        }

        #region Private Fields
        private readonly IEventAggregator _eventAggregator;
        private IEnumerable<object> _selectedActivities;
        /// <summary>
        /// Nullable so the state with no category, set on navigating away, is distinct from every
        /// real category.
        /// </summary>
        private ActivityCategoryType? _currentContentType;
        private string _currentVesselId;
        private List<FilterItemViewModel> _filterItems;
        private FilterItemViewModel _selectedFilterItem;
        private QueryParameterType _paramType;        
        private RelayCommand _selectActivityCommand;
        private readonly ActivitiesHelper _activitiesHelper;
        private readonly Dictionary<InspectionActivityType, FilterItemViewModel> _allFilters;
        private List<VesselActivity> _overdueActivities;
        private List<VesselActivity> _rescheduledActivities;
        private List<VesselActivity> _forApprovalActivities;
        private bool _isEnteringMgmt;
        private bool _isLeftMgmt;
        private bool _isLeavingMgmt;
        private int _typeId;
        private dynamic _selectedActivity;
        private int _chartInterval;
        private List<InspectionsCategory> _inspectionsData;
        /// <summary>
        /// Incremented by every Refresh; a load compares its captured value against this to decide
        /// whether its result and busy removal still apply.
        /// </summary>
        private int _refreshVersion;
        #endregion

    }
}
