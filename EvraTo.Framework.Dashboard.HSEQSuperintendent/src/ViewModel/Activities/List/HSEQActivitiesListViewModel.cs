/*
 * Backs a list view in a Prism region that shows one vessel's inspection activities for a single
 * category (overdue inspections, open findings, overdue findings, never done or due inspections),
 * split into per-type filters that carry counts. OnNavigatedTo reads the category, vessel, type
 * id, management flags and a counts object from the navigation parameters, selects the first
 * requested filter, applies any custom filter titles and calls Refresh. Refresh copies that
 * category's counts into the filter items, and FilterData then asks the selected filter's refresh
 * delegate for the rows, keeping only the newest request's result. Picking a filter through
 * SelectFilterCommand reloads the rows and publishes the choice, a vessel change event triggers
 * Refresh, and SelectActivityCommand routes the chosen row to the inspections module.
 * OnNavigatedFrom clears the category, and Cleanup removes the subscription and releases the
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts;
using Sdcontracts.Custom.Activities;
using Sdcontracts.DtoClasses;
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Events;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.List
{
    internal partial class HSEQActivitiesListViewModel : BaseViewModel, INavigationAware
    {
        #region fields

        /// <summary>
        /// Counts and optional filter labels handed in on navigation. UpdateFilterCounts reads the
        /// counts for the current category and SetFilterItemsTitle reads the labels. It stays unset
        /// until the first OnNavigatedTo, so Refresh relies on a navigation having happened first.
        /// </summary>
        private InspectionDashboardDetails _inspectionOverviewCount;

        private readonly IEventAggregator _eventAggregator;
        private readonly ActivitiesHelper _activitiesHelper;
        /// <summary>
        /// One filter view model per InspectionActivityType, built once in the constructor.
        /// FilterItems holds these same instances, so counts written through this dictionary appear
        /// on the bound list items without the list being rebuilt.
        /// </summary>
        private readonly Dictionary<InspectionActivityType, FilterItemViewModel> _allFilters;

        /// <summary>
        /// Filled by LoadData from TempDataService, each list fetched only while it is still null,
        /// and cleared and released in Cleanup.
        /// </summary>
        private List<VesselActivity> _overdueActivities;
        private List<VesselActivity> _rescheduledActivities;
        private List<VesselActivity> _forApprovalActivities;
        /// <summary>
        /// Rows for the current category and filter, as returned by a filter's refresh delegate.
        /// FilterData sets this to null at its start, so old rows disappear while new ones load.
        /// </summary>
        private IEnumerable<object> _selectedActivities;
        /// <summary>
        /// Category the view shows, which drives the switches in UpdateFilterCounts, FilterData and
        /// SelectActivity. It is null between OnNavigatedFrom and the next OnNavigatedTo, and then
        /// none of those switches matches a case.
        /// </summary>
        private ActivityCategoryType? _currentContentType;
        /// <summary>
        /// Vessel id taken from navigation or from the vessel selection event, and passed as the
        /// last argument to every refresh delegate.
        /// </summary>
        private string _selectedId;
        private QueryParameterType _paramterType;

        private List<FilterItemViewModel> _filterItems;
        private FilterItemViewModel _selectedFilterItem;

        /// <summary>
        /// Flags and type id from the navigation parameters, passed unchanged together with
        /// _selectedId to whichever refresh delegate FilterData calls.
        /// </summary>
        private bool _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt;
        private int _typeId;
        private object _selectedActivity;
        private RelayCommand _selectActivityCommand;
        /// <summary>
        /// Counter that tags each FilterData call, so only the most recently started call may write
        /// SelectedActivities.
        /// </summary>
        private int _filterRequestId;

        #endregion fields

        #region constructors

        /// <summary>
        /// The vessel subscription is set up before the commands and filters are built. _allFilters
        /// must exist before FilterItems is filled from its values.
        /// </summary>
        public HSEQActivitiesListViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().ClearAllSubscriptions("HSEQActivitiesListViewModel");
            // Subscribe returns the token that AddEventAggregatorDetails stores with the event and
            // view model names. Cleanup removes this handler again with Unsubscribe.
            var vesselSelectionChangedEvent = _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Subscribe(VesselSelectionChangedHandler);
            AddEventAggregatorDetails("VesselSelectionChangedEvent", "HSEQActivitiesListViewModel", vesselSelectionChangedEvent);

            _activitiesHelper = new ActivitiesHelper();

            InitializeCommands();

            _allFilters = CreateAllFilters();

            // FilterItems is a new list over the dictionary's values, so it starts with all
            // thirteen filters. The fallback in SelectFilter comes into play only if FilterItems
            // is later replaced with a smaller list.
            FilterItems = _allFilters.Values.ToList();
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Bound to the filter buttons. Running it selects the filter, reloads the rows and
        /// publishes the choice.
        /// </summary>
        public ICommand SelectFilterCommand { get; private set; }

        public IEnumerable<object> SelectedActivities
        {
            get { return _selectedActivities; }
            set { Set(ref _selectedActivities, value); }
        }

        /// <summary>
        /// Row chosen in the list. The navigation methods cast it with as to the row type that
        /// their category produces.
        /// </summary>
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

        /// <summary>
        /// Created on first read and cached. CanSelectActivity returns true, so the command is
        /// always enabled.
        /// </summary>
        public RelayCommand SelectActivityCommand
        {
            get
            {
                return _selectActivityCommand ?? (_selectActivityCommand = new RelayCommand(
                    () => { SelectActivity(); },
                    CanSelectActivity)
                );
            }
        }

        #endregion properties

        #region private methods

        /// <summary>
        /// One filter per inspection category, in the order the counts are written: the audits, flag,
        /// compliance, navigation, port state, vetting, CDI, CoC, cargo and cyber security, then other
        /// and the total. A selected row opens the inspection or finding it belongs to.
        /// </summary>
        private Dictionary<InspectionActivityType, FilterItemViewModel> CreateAllFilters()
        {
            var filters = new Dictionary<InspectionActivityType, FilterItemViewModel>();
            // Each pair supplies the dictionary key and the default button text. Dictionary.Add
            // throws if a type is listed twice. Open and overdue findings both route to
            // NavigateToFindings.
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
                filters.Add(type, new FilterItemViewModel
                {
                    FilterItemType = type,
                    IsEnabled = true,
                    Text = text,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections
                });
            }

            return filters;
        }

        /// <summary>
        /// UI path: publish and filter are both true, so a user's choice reloads the rows and
        /// announces the new filter.
        /// </summary>
        private void SelectFilterExecute(FilterItemViewModel viewModel)
        {
            SelectFilter(viewModel, true, true);
        }

        /// <summary>
        /// Repeated events for the vessel already shown are ignored, so re-publishing the same
        /// selection does not reload counts and rows.
        /// </summary>
        private void VesselSelectionChangedHandler(string vesselId)
        {
            if (_selectedId != vesselId)
            {
                _selectedId = vesselId;
                Refresh();
            }
        }

        private void InitializeCommands()
        {
            SelectFilterCommand = new RelayCommand<FilterItemViewModel>(SelectFilterExecute);
        }

        /// <summary>
        /// Counts are taken from the cached _inspectionOverviewCount rather than fetched, so they
        /// change only with a new navigation, while FilterData loads the rows.
        /// </summary>
        private async Task Refresh()
        {
            // Clears any busy marks left from earlier work before marking this refresh as busy.
            ClearIsBusy();
            AddIsBusy();
            UpdateFilterCounts();
            FilterData();
            // FilterData is not awaited, so this runs as soon as FilterData yields at its first
            // pending await. FilterData's own AddIsBusy and RemoveIsBusy pair covers the rest of
            // the load.
            RemoveIsBusy();
        }

        /// <summary>
        /// Each list is fetched only when null, so repeated calls reuse the first load until
        /// Cleanup sets the lists back to null.
        /// </summary>
        private void LoadData()
        {
            var tempDataService = new TempDataService();

            if (_overdueActivities == null)
            {
                _overdueActivities = tempDataService.LoadOverdueActivities();
            }

            if (_rescheduledActivities == null)
            {
                _rescheduledActivities = tempDataService.LoadUpcomingActivities();
            }

            if (_forApprovalActivities == null)
            {
                _forApprovalActivities = tempDataService.LoadForReviewActivities();
            }
        }

        /// <summary>
        /// Sets every filter's badge count from the cached counts object for the current category.
        /// Each category reads its own family of nullable properties, one per inspection type plus
        /// a total.
        /// </summary>
        private async Task UpdateFilterCounts()
        {
            // Resetting to zero first means a type whose count is null for this category shows 0,
            // rather than a value left over from the previous category. With a null category every
            // filter shows 0.
            foreach (var filter in _allFilters)
            {
                filter.Value.Count = 0;
            }

            var inspectionOverviewCount = _inspectionOverviewCount;
            // Example: with OpenFindings, FlagOpenFindings = 3 and TotalOpenFindings = null, Flag
            // shows 3, Total stays 0, and every other type shows its own value only if that value
            // is set.
            switch (_currentContentType)
            {
                case ActivityCategoryType.OverdueInspections:
                    if (inspectionOverviewCount.InternalAuditsOverdue.HasValue)
                        _allFilters[InspectionActivityType.InternalAudit].Count = inspectionOverviewCount.InternalAuditsOverdue.Value;
                    if (inspectionOverviewCount.ExternalAuditsOverdue.HasValue)
                        _allFilters[InspectionActivityType.ExternalAudit].Count = inspectionOverviewCount.ExternalAuditsOverdue.Value;
                    if (inspectionOverviewCount.FlagOverdue.HasValue)
                        _allFilters[InspectionActivityType.Flag].Count = inspectionOverviewCount.FlagOverdue.Value;
                    if (inspectionOverviewCount.EnvironmentalComplianceOverdue.HasValue)
                        _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = inspectionOverviewCount.EnvironmentalComplianceOverdue.Value;
                    if (inspectionOverviewCount.NavigationAuditOverdue.HasValue)
                        _allFilters[InspectionActivityType.Navigation].Count = inspectionOverviewCount.NavigationAuditOverdue.Value;
                    if (inspectionOverviewCount.PortStateControlOverdue.HasValue)
                        _allFilters[InspectionActivityType.PortState].Count = inspectionOverviewCount.PortStateControlOverdue.Value;
                    if (inspectionOverviewCount.OilMajorVettingOverdue.HasValue)
                        _allFilters[InspectionActivityType.OilMajorVetting].Count = inspectionOverviewCount.OilMajorVettingOverdue.Value;
                    if (inspectionOverviewCount.CDIOverdue.HasValue)
                        _allFilters[InspectionActivityType.CDI].Count = inspectionOverviewCount.CDIOverdue.Value;
                    if (inspectionOverviewCount.COCOverdue.HasValue)
                        _allFilters[InspectionActivityType.COC].Count = inspectionOverviewCount.COCOverdue.Value;
                    if (inspectionOverviewCount.CargoAuditsOverdue.HasValue)
                        _allFilters[InspectionActivityType.CargoAudit].Count = inspectionOverviewCount.CargoAuditsOverdue.Value;
                    if (inspectionOverviewCount.CyberSecurityAuditOverdue.HasValue)
                        _allFilters[InspectionActivityType.CyberSecurity].Count = inspectionOverviewCount.CyberSecurityAuditOverdue.Value;
                    if (inspectionOverviewCount.OtherOverdue.HasValue)
                        _allFilters[InspectionActivityType.Custom].Count = inspectionOverviewCount.OtherOverdue.Value;
                    if (inspectionOverviewCount.TotalOverdue.HasValue)
                        _allFilters[InspectionActivityType.Total].Count = inspectionOverviewCount.TotalOverdue.Value;
                    break;
                case ActivityCategoryType.OpenFindings:
                    if (inspectionOverviewCount.InternalAuditsOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.InternalAudit].Count = inspectionOverviewCount.InternalAuditsOpenFindings.Value;
                    if (inspectionOverviewCount.ExternalAuditsOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.ExternalAudit].Count = inspectionOverviewCount.ExternalAuditsOpenFindings.Value;
                    if (inspectionOverviewCount.FlagOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.Flag].Count = inspectionOverviewCount.FlagOpenFindings.Value;
                    if (inspectionOverviewCount.EnvironmentalComplianceOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = inspectionOverviewCount.EnvironmentalComplianceOpenFindings.Value;
                    if (inspectionOverviewCount.NavigationAuditOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.Navigation].Count = inspectionOverviewCount.NavigationAuditOpenFindings.Value;
                    if (inspectionOverviewCount.PortStateControlOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.PortState].Count = inspectionOverviewCount.PortStateControlOpenFindings.Value;
                    if (inspectionOverviewCount.OilMajorVettingOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.OilMajorVetting].Count = inspectionOverviewCount.OilMajorVettingOpenFindings.Value;
                    if (inspectionOverviewCount.CDIOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.CDI].Count = inspectionOverviewCount.CDIOpenFindings.Value;
                    if (inspectionOverviewCount.COCOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.COC].Count = inspectionOverviewCount.COCOpenFindings.Value;
                    if (inspectionOverviewCount.CargoAuditsOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.CargoAudit].Count = inspectionOverviewCount.CargoAuditsOpenFindings.Value;
                    if (inspectionOverviewCount.CyberSecurityAuditOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.CyberSecurity].Count = inspectionOverviewCount.CyberSecurityAuditOpenFindings.Value;
                    if (inspectionOverviewCount.OtherOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.Custom].Count = inspectionOverviewCount.OtherOpenFindings.Value;
                    if (inspectionOverviewCount.TotalOpenFindings.HasValue)
                        _allFilters[InspectionActivityType.Total].Count = inspectionOverviewCount.TotalOpenFindings.Value;
                    break;
                case ActivityCategoryType.OverdueFindings:
                    if (inspectionOverviewCount.InternalAuditsOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.InternalAudit].Count = inspectionOverviewCount.InternalAuditsOverdueFindings.Value;
                    if (inspectionOverviewCount.ExternalAuditsOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.ExternalAudit].Count = inspectionOverviewCount.ExternalAuditsOverdueFindings.Value;
                    if (inspectionOverviewCount.FlagOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.Flag].Count = inspectionOverviewCount.FlagOverdueFindings.Value;
                    if (inspectionOverviewCount.EnvironmentalComplianceOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = inspectionOverviewCount.EnvironmentalComplianceOverdueFindings.Value;
                    if (inspectionOverviewCount.NavigationAuditOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.Navigation].Count = inspectionOverviewCount.NavigationAuditOverdueFindings.Value;
                    if (inspectionOverviewCount.PortStateControlOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.PortState].Count = inspectionOverviewCount.PortStateControlOverdueFindings.Value;
                    if (inspectionOverviewCount.OilMajorVettingOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.OilMajorVetting].Count = inspectionOverviewCount.OilMajorVettingOverdueFindings.Value;
                    if (inspectionOverviewCount.CDIOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.CDI].Count = inspectionOverviewCount.CDIOverdueFindings.Value;
                    if (inspectionOverviewCount.COCOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.COC].Count = inspectionOverviewCount.COCOverdueFindings.Value;
                    if (inspectionOverviewCount.CargoAuditsOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.CargoAudit].Count = inspectionOverviewCount.CargoAuditsOverdueFindings.Value;
                    if (inspectionOverviewCount.CyberSecurityAuditOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.CyberSecurity].Count = inspectionOverviewCount.CyberSecurityAuditOverdueFindings.Value;
                    if (inspectionOverviewCount.OtherOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.Custom].Count = inspectionOverviewCount.OtherOverdueFindings.Value;
                    if (inspectionOverviewCount.TotalOverdueFindings.HasValue)
                        _allFilters[InspectionActivityType.Total].Count = inspectionOverviewCount.TotalOverdueFindings.Value;
                    break;
                case ActivityCategoryType.NeverDone:
                    if (inspectionOverviewCount.InternalAuditsNeverDone.HasValue)
                        _allFilters[InspectionActivityType.InternalAudit].Count = inspectionOverviewCount.InternalAuditsNeverDone.Value;
                    if (inspectionOverviewCount.ExternalAuditsNeverDone.HasValue)
                        _allFilters[InspectionActivityType.ExternalAudit].Count = inspectionOverviewCount.ExternalAuditsNeverDone.Value;
                    if (inspectionOverviewCount.FlagNeverDone.HasValue)
                        _allFilters[InspectionActivityType.Flag].Count = inspectionOverviewCount.FlagNeverDone.Value;
                    if (inspectionOverviewCount.EnvironmentalComplianceNeverDone.HasValue)
                        _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = inspectionOverviewCount.EnvironmentalComplianceNeverDone.Value;
                    if (inspectionOverviewCount.NavigationAuditNeverDone.HasValue)
                        _allFilters[InspectionActivityType.Navigation].Count = inspectionOverviewCount.NavigationAuditNeverDone.Value;
                    if (inspectionOverviewCount.PortStateControlNeverDone.HasValue)
                        _allFilters[InspectionActivityType.PortState].Count = inspectionOverviewCount.PortStateControlNeverDone.Value;
                    if (inspectionOverviewCount.OilMajorVettingNeverDone.HasValue)
                        _allFilters[InspectionActivityType.OilMajorVetting].Count = inspectionOverviewCount.OilMajorVettingNeverDone.Value;
                    if (inspectionOverviewCount.CDIOverdueNeverDone.HasValue)
                        _allFilters[InspectionActivityType.CDI].Count = inspectionOverviewCount.CDIOverdueNeverDone.Value;
                    if (inspectionOverviewCount.COCNeverDone.HasValue)
                        _allFilters[InspectionActivityType.COC].Count = inspectionOverviewCount.COCNeverDone.Value;
                    if (inspectionOverviewCount.CargoAuditsNeverDone.HasValue)
                        _allFilters[InspectionActivityType.CargoAudit].Count = inspectionOverviewCount.CargoAuditsNeverDone.Value;
                    if (inspectionOverviewCount.CyberSecurityAuditNeverDone.HasValue)
                        _allFilters[InspectionActivityType.CyberSecurity].Count = inspectionOverviewCount.CyberSecurityAuditNeverDone.Value;
                    if (inspectionOverviewCount.OtherNeverDone.HasValue)
                        _allFilters[InspectionActivityType.Custom].Count = inspectionOverviewCount.OtherNeverDone.Value;
                    if (inspectionOverviewCount.TotalNeverDone.HasValue)
                        _allFilters[InspectionActivityType.Total].Count = inspectionOverviewCount.TotalNeverDone.Value;
                    break;
                // Due inspections use the plain Due properties, one per type plus TotalDue.
                case ActivityCategoryType.DueInspections:
                    if (inspectionOverviewCount.InternalAuditsDue.HasValue)
                        _allFilters[InspectionActivityType.InternalAudit].Count = inspectionOverviewCount.InternalAuditsDue.Value;
                    if (inspectionOverviewCount.ExternalAuditsDue.HasValue)
                        _allFilters[InspectionActivityType.ExternalAudit].Count = inspectionOverviewCount.ExternalAuditsDue.Value;
                    if (inspectionOverviewCount.FlagDue.HasValue)
                        _allFilters[InspectionActivityType.Flag].Count = inspectionOverviewCount.FlagDue.Value;
                    if (inspectionOverviewCount.EnvironmentalComplianceDue.HasValue)
                        _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = inspectionOverviewCount.EnvironmentalComplianceDue.Value;
                    if (inspectionOverviewCount.NavigationAuditDue.HasValue)
                        _allFilters[InspectionActivityType.Navigation].Count = inspectionOverviewCount.NavigationAuditDue.Value;
                    if (inspectionOverviewCount.PortStateControlDue.HasValue)
                        _allFilters[InspectionActivityType.PortState].Count = inspectionOverviewCount.PortStateControlDue.Value;
                    if (inspectionOverviewCount.OilMajorVettingDue.HasValue)
                        _allFilters[InspectionActivityType.OilMajorVetting].Count = inspectionOverviewCount.OilMajorVettingDue.Value;
                    if (inspectionOverviewCount.CDIDue.HasValue)
                        _allFilters[InspectionActivityType.CDI].Count = inspectionOverviewCount.CDIDue.Value;
                    if (inspectionOverviewCount.COCDue.HasValue)
                        _allFilters[InspectionActivityType.COC].Count = inspectionOverviewCount.COCDue.Value;
                    if (inspectionOverviewCount.CargoAuditsDue.HasValue)
                        _allFilters[InspectionActivityType.CargoAudit].Count = inspectionOverviewCount.CargoAuditsDue.Value;
                    if (inspectionOverviewCount.CyberSecurityAuditDue.HasValue)
                        _allFilters[InspectionActivityType.CyberSecurity].Count = inspectionOverviewCount.CyberSecurityAuditDue.Value;
                    if (inspectionOverviewCount.OtherDue.HasValue)
                        _allFilters[InspectionActivityType.Custom].Count = inspectionOverviewCount.OtherDue.Value;
                    if (inspectionOverviewCount.TotalDue.HasValue)
                        _allFilters[InspectionActivityType.Total].Count = inspectionOverviewCount.TotalDue.Value;
                    break;
            }
        }

        /// <summary>
        /// Publishes the types of every item now in FilterItems as the enabled set.
        /// </summary>
        private void PublishEnabledFiltersChanged()
        {
            _eventAggregator.GetEvent<EnabledFiltersChangedEvent>().Publish(
                FilterItems.Select(item => item.FilterItemType));
        }

        /// <summary>
        /// SelectedFilterItem must already be set, because its type is what gets published.
        /// SelectFilter sets it before calling this.
        /// </summary>
        private void PublishListFilterSelectionChanged()
        {
            _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().Publish(SelectedFilterItem.FilterItemType);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type missing from _allFilters, for example after
        /// Cleanup has cleared it. Calls the other overload with its default arguments, so the
        /// selection is published and the rows are not reloaded here.
        /// </summary>
        private void SelectFilter(InspectionActivityType filterType, bool publish = true)
        {
            var filterViewModel = (_allFilters[filterType]);
            SelectFilter(filterViewModel);
        }

        /// <summary>
        /// A null view model changes nothing. Otherwise it sets the selection, updates the items'
        /// selection states through the helper, reloads the rows only when filter is true, and
        /// publishes when asked or when a fallback was made.
        /// </summary>
        private void SelectFilter(FilterItemViewModel filterViewModel, bool publish = true, bool filter = false)
        {
            if (filterViewModel != null)
            {
                ClearIsBusy();
                // Example: if FilterItems held only Flag and Total and CargoAudit were requested,
                // Flag would be selected and publish forced to true, so listeners learn of the
                // substitution. An empty FilterItems makes the index throw.
                if (FilterItems.All(filterItem => filterItem.FilterItemType != filterViewModel.FilterItemType))
                {
                    // Requested filter is not available, select the first available one
                    filterViewModel = FilterItems[0];
                    publish = true;
                }

                SelectedFilterItem = filterViewModel;
                _activitiesHelper.UpdateCollectionSelectionStates(FilterItems, filterViewModel);
                // The navigation path passes false because Refresh calls FilterData right
                // afterwards. Only the command path reloads from here.
                if (filter)
                    FilterData();
                if (publish)
                {
                    PublishListFilterSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Loads rows for the current category by calling the matching refresh delegate on the
        /// selected filter, passing the type id, the three management flags and the vessel id.
        /// </summary>
        private async Task FilterData()
        {
            // Falls back to the first filter when none is selected. First throws if FilterItems is
            // empty.
            var filter = (SelectedFilterItem != null) ? SelectedFilterItem : FilterItems.First();
            // Example: a vessel change starts call 1, and a filter click starts call 2 before call
            // 1 finishes. When call 1 resumes, _filterRequestId is 2, so its rows are dropped.
            var requestId = ++_filterRequestId;
            IEnumerable<object> activities = null;
            SelectedActivities = null;
            AddIsBusy();
            // If no case matches (null category) or the matching delegate is null, activities
            // stays null and the list ends empty.
            switch (_currentContentType)
            {
                case ActivityCategoryType.OverdueInspections:
                    if (filter.RefreshOverdueInspections != null) activities = await filter.RefreshOverdueInspections(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
                    break;
                case ActivityCategoryType.OpenFindings:
                    if (filter.RefreshOpenFindings != null) activities = await filter.RefreshOpenFindings(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
                    break;
                case ActivityCategoryType.OverdueFindings:
                    if (filter.RefreshOverdueFindings != null) activities = await filter.RefreshOverdueFindings(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
                    break;
                case ActivityCategoryType.NeverDone:
                    if (filter.RefreshNeverDone != null) activities = await filter.RefreshNeverDone(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
                    break;
                case ActivityCategoryType.DueInspections:
                    if (filter.RefreshDueInspection != null) activities = await filter.RefreshDueInspection(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
                    break;
            }
            if (requestId == _filterRequestId)
                SelectedActivities = activities;
            // Runs for stale and current calls alike, balancing the AddIsBusy above so the busy
            // state does not stick.
            RemoveIsBusy();
        }

        private bool CanSelectActivity()
        {
            return true;
        }

        /// <summary>
        /// Needs both a chosen row and a selected filter. NeverDone and a null category have no
        /// case here, so choosing a row then does nothing.
        /// </summary>
        private void SelectActivity()
        {
            if (SelectedActivity != null && SelectedFilterItem != null)
            {
                switch (_currentContentType)
                {
                    case ActivityCategoryType.OverdueInspections:
                        if (SelectedFilterItem.NavigateOverdueInspections != null) SelectedFilterItem.NavigateOverdueInspections();
                        break;
                    case ActivityCategoryType.OpenFindings:
                        if (SelectedFilterItem.NavigateOpenFindings != null) SelectedFilterItem.NavigateOpenFindings();
                        break;
                    case ActivityCategoryType.OverdueFindings:
                        if (SelectedFilterItem.NavigateOverdueFindings != null) SelectedFilterItem.NavigateOverdueFindings();
                        break;
                    case ActivityCategoryType.DueInspections:
                        if (SelectedFilterItem.NavigateDueInspections != null) SelectedFilterItem.NavigateDueInspections();
                        break;
                }
            }
        }

        /// <summary>
        /// Expects an InspectionDueDetail row. A row without LastOccuredEnd returns without
        /// navigating. Otherwise it builds a single-vessel menu item and start parameters from the
        /// last end, next due date, vessel id and last occurrence inspection id, with the
        /// AllInspections filter.
        /// </summary>
        private void NavigateToDueInspections()
        {
            var inspectionDue = SelectedActivity as InspectionDueDetail;
            if (inspectionDue.LastOccuredEnd == null)
                return;
            var vesselUserMenuitem = new UserMenuItem()
            {
                UserMenuItemType = UserMenuItemType.SingleVessel,
                DisplayText = inspectionDue.VesselName,
                Identifier = inspectionDue.VesselId
            };
            var vesselInspectionsParameters = new InspectionsStartParameters(inspectionDue.LastOccuredEnd,
                    inspectionDue.NextDue, inspectionDue.VesselId, inspectionDue.LastOccurranceInspectionId, InspectionsFilter.AllInspections,
                    vesselUserMenuitem);
            VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(vesselInspectionsParameters);
        }

        /// <summary>
        /// Same route for overdue inspection rows, read as InspectionsDueSummary. A row with no
        /// LastOccured returns without navigating.
        /// </summary>
        private void NavigateToInspections()
        {
            var inspectionsDueSummary = SelectedActivity as InspectionsDueSummary;
            if (inspectionsDueSummary.LastOccured == null)
                return;
            var vesselUserMenuitem = new UserMenuItem()
            {
                UserMenuItemType = UserMenuItemType.SingleVessel,
                DisplayText = inspectionsDueSummary.VesselName,
                Identifier = inspectionsDueSummary.VesselId
            };
            var vesselInspectionsParameters = new InspectionsStartParameters(inspectionsDueSummary.LastOccured,
                    inspectionsDueSummary.NextDue, inspectionsDueSummary.VesselId, inspectionsDueSummary.LastOccurranceInspectionId, InspectionsFilter.AllInspections,
                    vesselUserMenuitem);
            VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(vesselInspectionsParameters);
        }

        /// <summary>
        /// Finding rows have no early return. The inspection date, due date, VesId and VstId fill
        /// the same start parameters, and "FindingsTabViewModel" plus DefId are passed as two
        /// further arguments that the inspection routes do not pass.
        /// </summary>
        private void NavigateToFindings()
        {
            var findingSummary = SelectedActivity as FindingSummary;
            var vesselUserMenuitem = new UserMenuItem()
            {
                UserMenuItemType = UserMenuItemType.SingleVessel,
                DisplayText = findingSummary.VesselName,
                Identifier = findingSummary.VesId
            };

            var vesselInspectionsParameters = new InspectionsStartParameters(findingSummary.InspectionDate,
                    findingSummary.DueDate, findingSummary.VesId, findingSummary.VstId, InspectionsFilter.AllInspections,
                    vesselUserMenuitem, "FindingsTabViewModel", findingSummary.DefId);
            VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(vesselInspectionsParameters);
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to its view, so
        /// OnNavigatedTo re-reads every parameter each time.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // With the category cleared, a refresh while away (for example from a vessel change
            // event) zeroes the counts and loads no rows until OnNavigatedTo sets it again.
            _currentContentType = null;
        }

        /// <summary>
        /// Declared async void, so Prism calls it without awaiting. Any exception thrown by the
        /// steps below is caught here, and the steps after the failing one do not run.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            try
            {
                // A missing key or a value of another type makes one of these casts throw.
                // SelectedVessel uses as, so a non-string value becomes null instead.
                var filterTypes = (IList<InspectionActivityType>)navigationContext.Parameters["FilterItemViewModel"];
                _currentContentType = (ActivityCategoryType)navigationContext.Parameters["ContentTabItemViewModel"];
                _selectedId = navigationContext.Parameters["SelectedVessel"] as string;
                _paramterType = (QueryParameterType)navigationContext.Parameters["ParameterType"];
                _typeId = (int)navigationContext.Parameters["TypeId"];
                _isEnteringMgmt = (bool)navigationContext.Parameters["IsEnteringMgmt"];
                _isLeftMgmt = (bool)navigationContext.Parameters["IsLeftMgmt"];
                _isLeavingMgmt = (bool)navigationContext.Parameters["IsLeavingMgmt"];
                // The counts must be stored before SetFilterItemsTitle and Refresh, which both
                // read them.
                _inspectionOverviewCount = (InspectionDashboardDetails)navigationContext.Parameters["InspectionCount"];
                // Only the first requested type is selected. An empty list makes First throw.
                var filterType = filterTypes.First();

                SelectFilter(filterType, filterTypes.Count > 1);
                SetFilterItemsTitle(_inspectionOverviewCount);
                // Called last, so the counts and rows use the category, vessel and flags set
                // above.
                Refresh();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Replaces the default text of nine types when the matching label is non-empty. Internal
        /// Audit, External Audit, Other and Total keep their default text. Text is never reset
        /// here, so a null or empty label leaves whatever the item already shows, which may be a
        /// label from an earlier navigation.
        /// </summary>
        private void SetFilterItemsTitle(InspectionDashboardDetails inspectionOverviewCount)
        {
            if (inspectionOverviewCount != null)
            {
                if (FilterItems != null && FilterItems.Any())
                {
                    foreach (var item in FilterItems)
                    {
                        if (item.FilterItemType == InspectionActivityType.Flag && !string.IsNullOrEmpty(inspectionOverviewCount.FlagLabel))
                        {
                            item.Text = inspectionOverviewCount.FlagLabel;
                        }
                        if (item.FilterItemType == InspectionActivityType.EnvironmentalCompliance && !string.IsNullOrEmpty(inspectionOverviewCount.EnvComplianceLabel))
                        {
                            item.Text = inspectionOverviewCount.EnvComplianceLabel;
                        }
                        if (item.FilterItemType == InspectionActivityType.Navigation && !string.IsNullOrEmpty(inspectionOverviewCount.NavigationLabel))
                        {
                            item.Text = inspectionOverviewCount.NavigationLabel;
                        }
                        if (item.FilterItemType == InspectionActivityType.PortState&& !string.IsNullOrEmpty(inspectionOverviewCount.PortStateCallLabel))
                        {
                            item.Text = inspectionOverviewCount.PortStateCallLabel;
                        }
                        if (item.FilterItemType == InspectionActivityType.OilMajorVetting && !string.IsNullOrEmpty(inspectionOverviewCount.OilMajorvettingLabel))
                        {
                            item.Text = inspectionOverviewCount.OilMajorvettingLabel;
                        }
                        if (item.FilterItemType == InspectionActivityType.CDI && !string.IsNullOrEmpty(inspectionOverviewCount.CDIInspectionLabel))
                        {
                            item.Text = inspectionOverviewCount.CDIInspectionLabel;
                        }
                        if (item.FilterItemType == InspectionActivityType.COC && !string.IsNullOrEmpty(inspectionOverviewCount.CoCLabel))
                        {
                            item.Text = inspectionOverviewCount.CoCLabel;
                        }
                        if (item.FilterItemType == InspectionActivityType.CyberSecurity && !string.IsNullOrEmpty(inspectionOverviewCount.CyberSecurityLabel))
                        {
                            item.Text = inspectionOverviewCount.CyberSecurityLabel;
                        }
                        if (item.FilterItemType == InspectionActivityType.CargoAudit && !string.IsNullOrEmpty(inspectionOverviewCount.CargoAuditLabel))
                        {
                            item.Text = inspectionOverviewCount.CargoAuditLabel;
                        }
                    }
                }
            }
        }

        #endregion private methods

        public override void Cleanup()
        {
            // Unsubscribing first stops a late vessel event from calling Refresh on the
            // collections being cleared below.
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Unsubscribe(VesselSelectionChangedHandler);
            if(_allFilters != null)
            {
                // After Cleanup, FilterItems is null and _allFilters is empty, so SelectFilter,
                // FilterData and UpdateFilterCounts would fail. The instance is not meant to be
                // navigated to again.
                _allFilters.Clear();
            }
            if(_overdueActivities != null)
            {
                _overdueActivities.Clear();
                _overdueActivities = null;
            }
            if(_rescheduledActivities != null)
            {
                _rescheduledActivities.Clear();
                _rescheduledActivities = null;
            }
            if(_forApprovalActivities != null)
            {
                _forApprovalActivities.Clear();
                _forApprovalActivities = null;
            }
            if(_selectedActivities != null)
            {
                _selectedActivities.ToList().Clear();
                _selectedActivities = null;
            }
            if (_currentContentType != null)
            {
                _currentContentType = null;
            }
            if(_filterItems != null)
            {
                _filterItems.Clear();
                _filterItems = null;
            }
            if (_selectedFilterItem != null)
            {
                // Only the selected filter item gets its own Cleanup. The other items are released
                // with the list.
                _selectedFilterItem.Cleanup();
                _selectedFilterItem = null;
            }
            SelectFilterCommand = null;
            SelectedActivity = null;
            _selectActivityCommand = null;
            // Called last, after this class has released its own state.
            base.Cleanup();
        }
    }
}
