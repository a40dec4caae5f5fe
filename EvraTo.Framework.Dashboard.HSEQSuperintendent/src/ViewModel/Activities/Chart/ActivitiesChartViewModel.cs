/*
 * Backs a dashboard chart of recent inspection counts per category, together with a list of
 * activities filtered by inspection type, for the vessel and content tab passed in through Prism
 * navigation. OnNavigatedTo stores the navigation parameters in fields, selects the first
 * requested filter and calls Refresh, which turns the stored InspectionDashboardDetails into the
 * chart rows in InspectionsData. Picking a filter through SelectFilterCommand marks it selected,
 * publishes the choice on the event aggregator and calls FilterData. FilterData loads the list
 * through that filter's refresh delegate for the current content type, when one is set.
 * SelectActivityCommand hands the selected row to the filter's navigation delegate, which opens
 * the inspections module for that row's vessel, and Cleanup unsubscribes from vessel changes and
 * releases the collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Custom.Activities;
using Sdcontracts.DtoClasses;
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Events;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Chart
{
    internal partial class ActivitiesChartViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// Counts supplied as the InspectionCount navigation parameter; UpdateFilterCounts reads
        /// them without a null check, so OnNavigatedTo has to store them before Refresh runs.
        /// </summary>
        private InspectionDashboardDetails _inspectionOverviewCount;

        private readonly IEventAggregator _eventAggregator;
        private readonly ActivitiesHelper _activitiesHelper;
        /// <summary>
        /// Every filter keyed by its inspection type, built once in the constructor;
        /// SelectFilter(InspectionActivityType) looks types up here, while FilterItems holds a
        /// separate list of the same view models.
        /// </summary>
        private readonly Dictionary<InspectionActivityType, FilterItemViewModel> _allFilters;
        private List<VesselActivity> _overdueActivities;
        private List<VesselActivity> _rescheduledActivities;
        private List<VesselActivity> _forApprovalActivities;
        private IEnumerable<object> _selectedActivities;
        /// <summary>
        /// Null until OnNavigatedTo and again after OnNavigatedFrom; while it is null, FilterData
        /// loads nothing and SelectActivity opens nothing.
        /// </summary>
        private ActivityCategoryType? _currentContentType;
        /// <summary>
        /// Vessel id passed to the refresh delegates, and the value VesselSelectionChangedHandler
        /// compares against to ignore repeated notifications.
        /// </summary>
        private string _selectedId;
        private List<FilterItemViewModel> _filterItems;
        private FilterItemViewModel _selectedFilterItem;
        private QueryParameterType _paramterType;
        /// <summary>
        /// These three flags and _typeId come from navigation parameters and are passed unchanged,
        /// with _selectedId, to whichever refresh delegate FilterData calls.
        /// </summary>
        private bool _isEnteringMgmt;
        private bool _isLeftMgmt;
        private bool _isLeavingMgmt;
        private int _typeId;
        private object _selectedActivity;
        private int _chartInterval;
        private List<InspectionsCategory> _inspectionsData;

        public ActivitiesChartViewModel(IEventAggregator eventAggregator)
        {
            // EventAggregator related
            _eventAggregator = eventAggregator;
            // Subscriptions recorded under the ActivitiesChartViewModel key are cleared before
            // subscribing, and the new subscription is then recorded under the same key.
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().ClearAllSubscriptions("ActivitiesChartViewModel");
            var vesselSelectionDetails = _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Subscribe(VesselSelectionChangedHandler);
            AddEventAggregatorDetails("VesselSelectionChangedEvent", "ActivitiesChartViewModel", vesselSelectionDetails);

            _activitiesHelper = new ActivitiesHelper();
            InitializeCommands();
            // FilterItems receives a new list built from the dictionary's values, so both
            // collections share the same view models but are separate collections.
            _allFilters = CreateAllFilters();
            FilterItems = _allFilters.Values.ToList();
            PropertyChanged += ActivitiesChartViewModel_PropertyChanged;
        }

        private void ActivitiesChartViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        public ICommand SelectFilterCommand { get; private set; }

        public IEnumerable<object> SelectedActivities
        {
            get
            {
                return _selectedActivities;
            }

            set
            {
                Set(ref _selectedActivities, value);
            }
        }

        public dynamic SelectedActivity
        {
            get
            {
                return _selectedActivity;
            }

            set
            {
                Set(ref _selectedActivity, value);
            }
        }

        public List<FilterItemViewModel> FilterItems
        {
            get
            {
                return _filterItems;
            }

            set
            {
                Set(ref _filterItems, value);
            }
        }

        public FilterItemViewModel SelectedFilterItem
        {
            get
            {
                return _selectedFilterItem;
            }

            set
            {
                Set(ref _selectedFilterItem, value);
            }
        }

        public int ChartInterval
        {
            get
            {
                return _chartInterval;
            }

            set
            {
                Set(() => ChartInterval, ref _chartInterval, value);
            }
        }

        public List<InspectionsCategory> InspectionsData
        {
            get
            {
                return _inspectionsData;
            }

            set
            {
                Set(() => InspectionsData, ref _inspectionsData, value);
            }
        }

        private RelayCommand _selectActivityCommand;
        private int _filterRequestId;
        public RelayCommand SelectActivityCommand
        {
            get
            {
                // Created on first access and reused afterwards; CanSelectActivity returns true,
                // so the command is always enabled.
                return _selectActivityCommand
                    ?? (_selectActivityCommand = new RelayCommand(
                                          () =>
                                          {
                                              SelectActivity();
                                          },
                                          CanSelectActivity));
            }
        }

        /// <summary>
        /// One filter per inspection category, in the order the counts are written: the audits, flag,
        /// compliance, navigation, port state, vetting, CDI, CoC, cargo and cyber security, then other
        /// and the total. A selected row opens the inspection or finding it belongs to.
        /// </summary>
        private Dictionary<InspectionActivityType, FilterItemViewModel> CreateAllFilters()
        {
            // Thirteen entries, with Custom shown as Other; only the navigation delegates are
            // assigned, and both findings tabs open rows through NavigateToFindings.
            var filters = new Dictionary<InspectionActivityType, FilterItemViewModel>();
            foreach (var (type, text) in new[]
            {
                (InspectionActivityType.InternalAudit, "Internal Audit"),
                (InspectionActivityType.ExternalAudit, "External Audit"),
                (InspectionActivityType.Flag, "Flag"),
                (InspectionActivityType.EnvironmentalCompliance, "Env. Compliance"),
                (InspectionActivityType.Navigation, "Navigation"),
                (InspectionActivityType.PortState, "PSC"),
                (InspectionActivityType.OilMajorVetting, "OMV"),
                (InspectionActivityType.CDI, "CDI"),
                (InspectionActivityType.COC, "CoC"),
                (InspectionActivityType.CargoAudit, "Cargo Audit"),
                (InspectionActivityType.CyberSecurity, "Cyber Security"),
                (InspectionActivityType.Custom, "Other"),
                (InspectionActivityType.Total, "Total")
            })
            {
                // Dictionary.Add throws on a duplicate key, so each type may appear only once in
                // the array above.
                filters.Add(type, new FilterItemViewModel
                {
                    FilterItemType = type,
                    IsEnabled = true,
                    Text = text,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings
                });
            }

            return filters;
        }

        private void SelectFilterExecute(FilterItemViewModel viewModel)
        {
            // Only a filter chosen through the command loads the list; the other SelectFilter
            // callers leave filter false.
            SelectFilter(viewModel, true, true);
        }

        private void VesselSelectionChangedHandler(string vesselId)
        {
            // The same vessel id returns early, so repeated notifications do not rerun Refresh.
            if (_selectedId == vesselId)
            {
                return;
            }

            _selectedId = vesselId;
            // The returned task is not awaited, and the chart rows are rebuilt from the stored
            // counts rather than fetched for the new vessel id.
            Refresh();
        }

        private void InitializeCommands()
        {
            this.SelectFilterCommand = new RelayCommand<FilterItemViewModel>(this.SelectFilterExecute);
        }

        private async Task Refresh()
        {
            // The busy state is reset before this refresh adds its own mark, which is removed once
            // the chart rows are set.
            ClearIsBusy();
            AddIsBusy();
            await UpdateFilterCounts();
            RemoveIsBusy();
        }

        private async Task UpdateFilterCounts()
        {
            // The chart interval is set back to 1 on every refresh.
            ChartInterval = 1;
            // Each null Recent count becomes 0; for example, CDIRecent null gives a CDI bar of 0,
            // and CDIRecent 4 gives 4.
            var data = this._inspectionOverviewCount;
            var inspectionSummary = new List<InspectionsCategory>();
            // Eight rows, each setting its Label and only the count property for its own category;
            // types such as CoC, Cargo Audit and Cyber Security get no row.
            inspectionSummary.Add(new InspectionsCategory() { Label = "CDI", CDI = data.CDIRecent ?? 0 });
            inspectionSummary.Add(new InspectionsCategory() { Label = "OMV", OilMajorVetting = data.OilMajorVettingRecent ?? 0 });
            inspectionSummary.Add(new InspectionsCategory() { Label = "PSC", PortStateControl = data.PortStateControlRecent ?? 0 });
            inspectionSummary.Add(new InspectionsCategory() { Label = "Navigation", NavigationAudit = data.NavigationAuditRecent ?? 0 });
            inspectionSummary.Add(new InspectionsCategory() { Label = "Env. Compliance", EnvironmentalCompliance = data.EnvironmentalComplianceRecent ?? 0 });
            inspectionSummary.Add(new InspectionsCategory() { Label = "Flag", Flag = data.FlagRecent ?? 0 });
            inspectionSummary.Add(new InspectionsCategory() { Label = "External Audit", ExternalAudits = data.ExternalAuditsRecent ?? 0 });
            inspectionSummary.Add(new InspectionsCategory() { Label = "Internal Audit", InternalAudits = data.InternalAuditsRecent ?? 0 });
            // Assigning a new list through the property raises change notification so the chart
            // rebinds; adding to the old List would not notify.
            this.InspectionsData = inspectionSummary;
        }

        private void PublishEnabledFiltersChanged()
        {
            // Publishes the type of every item in FilterItems, in list order.
            this._eventAggregator.GetEvent<EnabledFiltersChangedEvent>().Publish(FilterItems.Select(item => item.FilterItemType));
        }

        private void PublishListFilterSelectionChanged()
        {
            // Needs SelectedFilterItem to be non-null; SelectFilter assigns it before calling
            // this.
            this._eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().Publish(this.SelectedFilterItem.FilterItemType);
        }

        private void SelectFilter(InspectionActivityType filterType, bool publish = true)
        {
            // An unknown type or a missing dictionary selects nothing and publishes nothing.
            if (_allFilters != null && _allFilters.ContainsKey(filterType))
            {
                var viewModel = _allFilters[filterType];
                SelectFilter(viewModel);
            }
        }

        private void SelectFilter(FilterItemViewModel filterViewModel, bool publish = true, bool filter = false)
        {
            if (filterViewModel != null)
            {
                ClearIsBusy();
                // A filter whose type is not in FilterItems is replaced by the first item, and
                // publishing is forced so listeners still learn the selection.
                if ((FilterItems.All(filterItem => filterItem.FilterItemType != filterViewModel.FilterItemType)))
                {
                    // This is just a safety check and should ideally never be reached as we will always have a filter equal to list type
                    filterViewModel = FilterItems[0];
                    publish = true;
                }

                SelectedFilterItem = filterViewModel;
                // The helper updates the selection state across every item in FilterItems to match
                // the chosen one.
                _activitiesHelper.UpdateCollectionSelectionStates(FilterItems, filterViewModel);
                if (filter)
                    this.FilterData();
                if (publish)
                {
                    PublishListFilterSelectionChanged();
                }
            }
        }

        private async Task FilterData()
        {
            // With nothing selected the first filter is used; First throws if FilterItems is
            // empty.
            var filter = SelectedFilterItem != null ? SelectedFilterItem : FilterItems.First();
            // Each call takes the next id, for example 1 and then 2, and the visible list is
            // emptied at once so old rows are not shown during the load.
            var requestId = ++_filterRequestId;
            IEnumerable<object> activities = null;
            SelectedActivities = null;
            AddIsBusy();
            // A null content type matches no case, so the list is left null.
            switch (this._currentContentType)
            {
                case ActivityCategoryType.OverdueInspections:
                    if (filter.RefreshOverdueInspections != null)
                        activities = await filter.RefreshOverdueInspections(this._typeId, this._isEnteringMgmt, this._isLeftMgmt, this._isLeavingMgmt, this._selectedId);
                    break;
                case ActivityCategoryType.OpenFindings:
                    if (filter.RefreshOpenFindings != null)
                        activities = await filter.RefreshOpenFindings(this._typeId, this._isEnteringMgmt, this._isLeftMgmt, this._isLeavingMgmt, this._selectedId);
                    break;
                case ActivityCategoryType.OverdueFindings:
                    if (filter.RefreshOverdueFindings != null)
                        activities = await filter.RefreshOverdueFindings(this._typeId, this._isEnteringMgmt, this._isLeftMgmt, this._isLeavingMgmt, this._selectedId);
                    break;
            }
            // Only the most recent call sets the list, so an older load finishing last does not
            // overwrite it.
            if (requestId == _filterRequestId)
                SelectedActivities = activities;
            // The busy mark is removed on every call, including a superseded one, so each
            // AddIsBusy above is paired.
            RemoveIsBusy();
        }

        private bool CanSelectActivity()
        {
            return true;
        }

        private void SelectActivity()
        {
            // Needs both a selected row and a selected filter; otherwise nothing happens.
            if (this.SelectedActivity != null && this.SelectedFilterItem != null)
            {
                // Each content type uses one of the filter's three delegates, and a delegate that
                // is not set does nothing.
                switch (this._currentContentType)
                {
                    case ActivityCategoryType.OverdueInspections:
                        if (this.SelectedFilterItem.NavigateOverdueInspections != null)
                            this.SelectedFilterItem.NavigateOverdueInspections();
                        break;
                    case ActivityCategoryType.OpenFindings:
                        if (this.SelectedFilterItem.NavigateOpenFindings != null)
                            this.SelectedFilterItem.NavigateOpenFindings();
                        break;
                    case ActivityCategoryType.OverdueFindings:
                        if (this.SelectedFilterItem.NavigateOverdueFindings != null)
                            this.SelectedFilterItem.NavigateOverdueFindings();
                        break;
                }
            }
        }

        private void NavigateToInspections()
        {
            // The `as` cast gives null when the row is not an InspectionsDueSummary; a row with no
            // LastOccured value is not opened.
            var Inspection = this.SelectedActivity as InspectionsDueSummary;
            if (Inspection.LastOccured == null)
                return;
            // The vessel is handed to the inspections module as a parent menu item, showing its
            // name and keyed by its id.
            var parentUserMenuItem = new UserMenuItem();
            parentUserMenuItem.UserMenuItemType = UserMenuItemType.Vessel;
            parentUserMenuItem.DisplayText = Inspection.VesselName;
            parentUserMenuItem.Identifier = Inspection.VesselId;
            // LastOccured is given as both of the first two arguments, followed by the vessel id
            // and the id of that last inspection.
            InspectionsStartParameters parameters = new InspectionsStartParameters(Inspection.LastOccured, Inspection.LastOccured, Inspection.VesselId, Inspection.LastOccurranceInspectionId, null, parentUserMenuItem: parentUserMenuItem);
            this.VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(parameters);
        }

        private void NavigateToFindings()
        {

            // Findings rows are read as FindingSummary, and unlike inspection rows there is no
            // date check before opening.
            var Inspection = this.SelectedActivity as FindingSummary;
            var parentUserMenuItem = new UserMenuItem();
            parentUserMenuItem.UserMenuItemType = UserMenuItemType.Vessel;
            parentUserMenuItem.DisplayText = Inspection.VesselName;
            parentUserMenuItem.Identifier = Inspection.VesId;
            // InspectionDate fills both of the first two arguments, VesId and VstId follow, and
            // FindingsTabViewModel is named as the sub item to open.
            InspectionsStartParameters parameters = new InspectionsStartParameters(Inspection.InspectionDate, Inspection.InspectionDate, Inspection.VesId, Inspection.VstId, null, parentUserMenuItem: parentUserMenuItem, navigateSubItemViewModelName: "FindingsTabViewModel");
            this.VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(parameters);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for every navigation to the view, so
            // OnNavigatedTo runs again on it with the new parameters.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Clearing the content type stops FilterData and SelectActivity from acting until the
            // next OnNavigatedTo.
            _currentContentType = null;
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The value-type casts below throw when a key is missing or holds another type; only
            // SelectedVessel is read with `as` and becomes null instead.
            var filterTypes = (IList<InspectionActivityType>)navigationContext.Parameters["FilterItemViewModel"];
            _currentContentType = (ActivityCategoryType)navigationContext.Parameters["ContentTabItemViewModel"];
            _selectedId = navigationContext.Parameters["SelectedVessel"] as string;
            _paramterType = (QueryParameterType)navigationContext.Parameters["ParameterType"];
            _typeId = (int)navigationContext.Parameters["TypeId"];
            _isEnteringMgmt = (bool)navigationContext.Parameters["IsEnteringMgmt"];
            _isLeftMgmt = (bool)navigationContext.Parameters["IsLeftMgmt"];
            _isLeavingMgmt = (bool)navigationContext.Parameters["IsLeavingMgmt"];
            this._inspectionOverviewCount = (InspectionDashboardDetails)navigationContext.Parameters["InspectionCount"];
            // Only the first requested type is selected, and First throws if the list is empty.
            var filterType = filterTypes.First();
            // Publishing is requested only when more than one type was passed; filter stays false,
            // so the list is not loaded here.
            SelectFilter(filterType, (filterTypes.Count>1));
            // Runs after the selection and is not awaited, because this handler is async void.
            Refresh();
        }

        public override void Cleanup()
        {
            // Unsubscribing first stops vessel changes from triggering Refresh while the fields
            // below are being released.
            this._eventAggregator.GetEvent<VesselSelectionChangedEvent>().Unsubscribe(VesselSelectionChangedHandler);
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
            if (_currentContentType != null)
            {
                _currentContentType = null;
            }
            if (_filterItems != null)
            {
                _filterItems.Clear();
                _filterItems = null;
            }
            if (_selectedFilterItem != null)
            {
                // Only the selected filter has its own Cleanup called; the other filters are just
                // dropped from the collections.
                _selectedFilterItem.Cleanup();
                _selectedFilterItem = null;
            }
            // These two go through their properties, so bindings receive change notifications,
            // unlike the field assignments above.
            if (SelectedActivity != null)
            {
                SelectedActivity = null;
            }

            if (InspectionsData != null)
            {
                InspectionsData.Clear();
                InspectionsData = null;
            }

            SelectFilterCommand = null;
            _selectActivityCommand = null;
            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
    }
}
