/*
 * Shows drill and campaign rows for one content type (not planned, due, overdue or reschedule
 * requested), with five filter items that each carry a count and load rows for their category.
 * Prism navigation supplies the state in OnNavigatedTo: the content type, vessel identifier, query
 * type, management flags and an overview list that is used only for the counts. OnNavigatedTo must
 * run before the list works, since SelectFilter builds the shared request from those fields and
 * Refresh then recomputes counts and reloads rows. A vessel change from the event aggregator also
 * triggers Refresh. Choosing a row goes through the selected filter's NavigateDetails to the
 * drills and campaigns browse page, with a date range picked by content type.
 */
#region USING_DIRECTIVES

using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign.Enumerations;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign.Events;

#endregion USING_DIRECTIVES

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign
{
    internal partial class HSEQDrillsAndCampaingActivitiesListViewModel : BaseViewModel, INavigationAware
    {
        #region Fields

        /// <summary>
        /// Overview rows passed in through navigation. UpdateFilterCounts reads per-group totals
        /// from this list and never reloads it, so the counts reflect the list given at navigation
        /// time.
        /// </summary>
        private List<DrillsAndCampaignOverviewResponseDetails> _drillAndCampaignList;
        /// <summary>
        /// Rows shown in the list. FilterData replaces them as a whole with the result of the
        /// selected filter's RefreshDetails, and sets them to null before each load.
        /// </summary>
        private IEnumerable<object> _selectedActivities;
        private object _selectedActivity;
        private List<FilterItemViewModel> _filterItems;
        private FilterItemViewModel _selectedFilterItem;
        private readonly IEventAggregator _eventAggregator;
        private readonly ActivitiesHelper _activitiesHelper;
        private RelayCommand _selectActivityCommand;
        /// <summary>
        /// Maps each subtype to its filter item. The same instances fill FilterItems, so resetting
        /// counts or cleaning up through either collection reaches the same objects.
        /// </summary>
        private readonly Dictionary<DrillAndCampaignActivitySubType, FilterItemViewModel> _allFilters;
        /// <summary>
        /// Vessel identifier from navigation or from a vessel change event. SelectFilter copies it
        /// into each request it builds.
        /// </summary>
        private string _selectedId;
        private QueryParameterType _paramterType;
        /// <summary>
        /// Null outside navigation. Every switch over it in this class then matches no case, so no
        /// rows load, the counts stay zero and row navigation does nothing.
        /// </summary>
        private DrillCampaignActivityCategoryType? _currentContentType;
        /// <summary>
        /// Request passed to the filters' RefreshDetails by FilterData and copied by
        /// GetDrillsAndCampaignHeaderCount. SelectFilter replaces it whenever the filter changes.
        /// </summary>
        private DrillAndCampaignDetailsRequestParameter _requestParameter;
        private int _typeId;
        private bool _isEnteringMgmt;
        private bool _isLeftMgmt;
        private bool _isLeavingMgmt;

        #endregion Fields

        #region Constructor

        public HSEQDrillsAndCampaingActivitiesListViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            // The clear runs before Subscribe, so it cannot drop the subscription made on the next
            // line. That subscription is then registered with AddEventAggregatorDetails under the
            // same class name.
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().ClearAllSubscriptions(nameof(HSEQDrillsAndCampaingActivitiesListViewModel));
            var sub = _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Subscribe(VesselSelectionChangedHandler);
            AddEventAggregatorDetails("VesselSelectionChangedEvent", nameof(HSEQDrillsAndCampaingActivitiesListViewModel), sub);
            _activitiesHelper = new ActivitiesHelper();

            InitializeCommands();
            _allFilters = this.CreateAllFilters();

            // FilterItems is a new list over the dictionary's values, so it holds the same five
            // instances. UpdateFilterCounts writes to it by position 0 to 4, so a change in its
            // order or length changes which item gets which count.
            this.FilterItems = new List<FilterItemViewModel>(_allFilters.Values);
        }

        #endregion Constructor

        #region Properties

        public IEnumerable<object> SelectedActivities
        {
            get { return this._selectedActivities; }
            set
            {
                Set(ref _selectedActivities, value);
            }
        }

        /// <summary>
        /// Typed dynamic over an object field. NavigateDrillsAndCampaignsById acts only when this
        /// holds a DrillsAndCampaignOverviewResponseDetails.
        /// </summary>
        public dynamic SelectedActivity
        {
            get { return this._selectedActivity; }
            set
            {
                Set(ref _selectedActivity, value);
            }
        }

        public List<FilterItemViewModel> FilterItems { 
                get
            {
                return _filterItems;
            }
                set
            {
                Set(ref _filterItems, value);
            }
        }

        public FilterItemViewModel SelectedFilterItem { 
                get
            {
                return _selectedFilterItem;
            }
                set
                {
                    Set(ref _selectedFilterItem, value);
                }
        }

        public ICommand SelectFilterCommand { get; private set; }

        public RelayCommand SelectActivityCommand
        {
            get
            {
                // Created on first read and cached, so bindings get the same command instance
                // until Cleanup drops it.
                return _selectActivityCommand ?? (_selectActivityCommand = new RelayCommand
                (() =>
                {
                    this.NavigateToSelectedDrillCampaignRecord();
                }));
            }
        }

    #endregion Properties

    #region Navigation // INavigationAware (Prism)


    /// <summary>
    /// Returning true lets Prism reuse this instance for every navigation to the view, so
    /// OnNavigatedTo resets the state from the parameters instead of relying on the constructor.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

    public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Clearing the content type leaves the later switches with no matching case until the
            // next OnNavigatedTo sets it again.
            _currentContentType = null;
        }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        try
        {
            if (navigationContext != null && navigationContext.Parameters != null)
            {
                // Each value except SelectedVessel is read with a direct cast. A missing or
                // mistyped value makes a cast or value.First() throw, and the empty catch then
                // ends the method before a filter is selected or Refresh runs.
                var value = ((IList<DrillAndCampaignActivitySubType>)navigationContext.Parameters["FilterItemViewModel"]);
                _currentContentType = (DrillCampaignActivityCategoryType)navigationContext.Parameters["ContentTabItemViewModel"];
                // Read with as, so a missing or non-string vessel leaves _selectedId null instead
                // of throwing.
                _selectedId = navigationContext.Parameters["SelectedVessel"] as string;
                _paramterType = (QueryParameterType)navigationContext.Parameters["ParameterType"];
                _typeId = (int)navigationContext.Parameters["TypeId"];
                _isEnteringMgmt = (bool)navigationContext.Parameters["IsEnteringMgmt"];
                _isLeavingMgmt = (bool)navigationContext.Parameters["IsLeavingMgmt"];
                _isLeftMgmt = (bool)navigationContext.Parameters["IsLeftMgmt"];

                _drillAndCampaignList = (List<DrillsAndCampaignOverviewResponseDetails>)navigationContext.Parameters["DrillAndCampaignList"];

                // Only the first requested subtype is selected. An empty list makes First throw
                // into the catch below.
                var selectFilter = value.First();

                // This request carries the Drill category, but SelectFilter replaces it with one
                // built for the chosen filter's category.
                _requestParameter = new DrillAndCampaignDetailsRequestParameter
                {
                    CategoryId = EnumsHelper.GetKeyValue(DrillAndCampaignActivitySubType.Drill),
                    Identifier = _selectedId,
                    ParameterType = _paramterType,
                    IsShowNotPlanned = _currentContentType == DrillCampaignActivityCategoryType.NotPlanned,
                    IsShowDue = _currentContentType == DrillCampaignActivityCategoryType.Due,
                    IsShowOverDue = _currentContentType == DrillCampaignActivityCategoryType.Overdue,
                    TypeId = _typeId,
                    IsEnteringMgmt = _isEnteringMgmt,
                    IsLeavingMgmt = _isLeavingMgmt,
                    IsLeftMgmt = _isLeftMgmt
                };
                // Goes through the subtype overload, which leaves filter false, so no rows are
                // loaded here. Refresh on the next line loads rows and counts. Refresh is not
                // awaited, so this method returns while loading continues, and the catch here does
                // not see Refresh's exceptions.
                this.SelectFilter(selectFilter, value.Count > 1);
                this.Refresh();
            }
        }
        catch (Exception)
        {

        }
    }

    private void VesselSelectionChangedHandler(string vesselId)
        {
            // A repeat of the current vessel id is ignored, so publishing the same id again causes
            // no reload.
            if (_selectedId != vesselId)
            {
                _selectedId = vesselId;
                this.Refresh();
            }
        }

        #endregion Navigation

        #region Private Methods

        private void InitializeCommands()
        {
            this.SelectFilterCommand = new RelayCommand<FilterItemViewModel>(SelectFilterExecute);
        }

        private void PublishListFilterSelectionChanged()
        {
            // Throws NullReferenceException when no filter is selected. Subscribers receive only
            // the subtype, not the filter item.
            _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().Publish(this.SelectedFilterItem.FilterItemType);
        }

        private void NavigateToSelectedDrillCampaignRecord()
        {
            // Both a selected row and a selected filter are needed, because the filter's
            // NavigateDetails does the navigation.
            if (this.SelectedActivity != null && this.SelectedFilterItem != null)
            {
                switch (this._currentContentType)
                {
                    // Not planned rows open nothing. For the other three content types, every
                    // filter's NavigateDetails is NavigateDrillsAndCampaignsById, which picks the
                    // date range from the content type. A null content type matches no case.
                    case DrillCampaignActivityCategoryType.NotPlanned:
                        break;

                    case DrillCampaignActivityCategoryType.Due:
                    case DrillCampaignActivityCategoryType.Overdue:                   
                        if (SelectedFilterItem?.NavigateDetails is not null)
                        {
                            this.SelectedFilterItem.NavigateDetails();
                        }                     
                        break;

                    case DrillCampaignActivityCategoryType.RescheduleRequested:
                        if(SelectedFilterItem?.NavigateDetails is not null)
                        {
                            this.SelectedFilterItem.NavigateDetails();
                        }                        
                        break;
                }
            }
        }

        private async Task FilterData()
        {
            // Falls back to the first item, Total, when nothing is selected. First throws if
            // FilterItems is empty.
            var filter = this.SelectedFilterItem is not null ? this.SelectedFilterItem : this.FilterItems.First();

            // The shown rows are dropped before the load, so the list is empty while the request
            // runs and stays empty if nothing is loaded.
            if (this.SelectedActivities != null && this.SelectedActivities.ToList().Any())
            {
                this.SelectedActivities.ToList().Clear();
                this.SelectedActivities = null;
            }

            // Not planned campaigns are not loaded, which matches the zero campaign count
            // UpdateFilterCounts gives this content type.
            if (_currentContentType == DrillCampaignActivityCategoryType.NotPlanned && filter.FilterItemType == DrillAndCampaignActivitySubType.Campaign)
            {
                return;
            }

            // The four cases are identical: each awaits the filter's RefreshDetails with the
            // shared request between AddIsBusy and RemoveIsBusy. A null or other content type
            // loads nothing.
            switch (_currentContentType)
            {
                case DrillCampaignActivityCategoryType.NotPlanned:
                    if (filter.RefreshDetails is not null)
                    {
                        this.AddIsBusy();
                        this.SelectedActivities = await filter.RefreshDetails(this._requestParameter);
                        this.RemoveIsBusy();
                    }
                    break;

                case DrillCampaignActivityCategoryType.Due:
                    if (filter.RefreshDetails is not null)
                    {
                        this.AddIsBusy();
                        this.SelectedActivities = await filter.RefreshDetails(this._requestParameter);
                        this.RemoveIsBusy();
                    }
                    break;

                case DrillCampaignActivityCategoryType.Overdue:
                    if (filter.RefreshDetails is not null)
                    {
                        this.AddIsBusy();
                        this.SelectedActivities = await filter.RefreshDetails(this._requestParameter);
                        this.RemoveIsBusy();
                    }
                    break;

                case DrillCampaignActivityCategoryType.RescheduleRequested:
                    if (filter.RefreshDetails is not null)
                    {
                        this.AddIsBusy();
                        this.SelectedActivities = await filter.RefreshDetails(this._requestParameter);
                        this.RemoveIsBusy();
                    }
                    break;
            }
        }

        /// <summary>
        /// One filter per drill and campaign group, in the order UpdateFilterCounts writes the counts:
        /// the total, drill, test, campaign and training. Each loads the vessel rows of the request built
        /// for it (its category and the current content type), and a selected row opens its record.
        /// </summary>
        private Dictionary<DrillAndCampaignActivitySubType, FilterItemViewModel> CreateAllFilters()
        {
            var filters = new Dictionary<DrillAndCampaignActivitySubType, FilterItemViewModel>();
            foreach (var (type, text) in new[]
            {
                (DrillAndCampaignActivitySubType.All, "Total"),
                (DrillAndCampaignActivitySubType.Drill, "Drill"),
                (DrillAndCampaignActivitySubType.Test, "Test"),
                (DrillAndCampaignActivitySubType.Campaign, "Campaign"),
                (DrillAndCampaignActivitySubType.Training, "Training")
            })
            {
                // RefreshDetails receives its request when it is called, so it uses whatever
                // request FilterData passes rather than one captured here.
                filters.Add(type, new FilterItemViewModel
                {
                    FilterItemType = type,
                    IsEnabled = true,
                    Text = text,
                    RefreshDetails = request => VMService.DataService.SuperintendentDashboardService.GetDrillAndCampaignOverViewCount(request),
                    NavigateDetails = NavigateDrillsAndCampaignsById
                });
            }

            return filters;
        }

        private void SelectFilterExecute(FilterItemViewModel viewModel)
        {
           // Passing filter true makes a filter chosen by the user reload the rows, unlike the
           // selection made during navigation.
           this.SelectFilter(viewModel, true, true);
        }

        #endregion Private Methods

        #region Methods

        private void SelectFilter(DrillAndCampaignActivitySubType filterType, bool publish = true)
        {
            // A subtype with no entry in _allFilters throws KeyNotFoundException. The dictionary
            // holds the five filters added at construction and is emptied by Cleanup.
            var viewModel = _allFilters[filterType];
            SelectFilter(viewModel, publish: true);
        }

        private void SelectFilter(FilterItemViewModel filterViewModel, bool publish = true, bool filter = false)
        {
            if (filterViewModel is not null)
            {
                this.ClearIsBusy();

                // A filter item whose subtype is not in FilterItems is replaced by the first item,
                // Total, so the selection points at a listed item. FilterItems[0] throws if the
                // list is empty.
                if (FilterItems.All(filterItem => filterItem.FilterItemType != filterViewModel.FilterItemType))
                {
                    filterViewModel = FilterItems[0];
                }
                this.SelectedFilterItem = filterViewModel;
                this._activitiesHelper.UpdateCollectionSelectionStates(FilterItems, filterViewModel);

                // The request is rebuilt, not updated, from the filter's category id and the
                // current navigation fields. For example, choosing Test while the content type is
                // Overdue gives the Test category with only IsShowOverDue true, while
                // RescheduleRequested sets none of the three show flags.
                this._requestParameter = new DrillAndCampaignDetailsRequestParameter
                {
                    CategoryId = EnumsHelper.GetKeyValue(filterViewModel.FilterItemType),
                    Identifier = _selectedId,
                    ParameterType = _paramterType,
                    IsShowNotPlanned = _currentContentType == DrillCampaignActivityCategoryType.NotPlanned,
                    IsShowDue = _currentContentType == DrillCampaignActivityCategoryType.Due,
                    IsShowOverDue = _currentContentType == DrillCampaignActivityCategoryType.Overdue,
                    TypeId = _typeId,
                    IsEnteringMgmt = _isEnteringMgmt,
                    IsLeavingMgmt = _isLeavingMgmt,
                    IsLeftMgmt = _isLeftMgmt
                };

                if (filter)
                {
                    // FilterData is started without await, so SelectFilter returns while rows are
                    // still loading.
                    this.FilterData();
                }
            }
        }

        private async Task Refresh()
        {
            this.ClearIsBusy();
            this.AddIsBusy();
            // UpdateFilterCounts contains no await, so it finishes before FilterData starts.
            // WhenAll then waits for the row load, keeping this busy marker until the load ends.
            await Task.WhenAll(UpdateFilterCounts(), FilterData());
            this.RemoveIsBusy();
        }

        private async Task UpdateFilterCounts()
        {
            if (_allFilters is not null)
            {
                foreach (var filter in _allFilters)
                {
                    // Counts are zeroed through both collections, which hold the same instances.
                    // An empty overview list, or a content type with no case below, leaves all
                    // five counts at zero.
                    filter.Value.Count = 0;
                }
            }

            if (this.FilterItems is not null && this.FilterItems.Any())
            {
                this.FilterItems.ForEach(x => x.Count = 0);

                if (_drillAndCampaignList is not null && _drillAndCampaignList.Any())
                {
                    var drill = 0;
                    var test = 0;
                    var training = 0;
                    var campaign = 0;

                    // Each case reads one total column, chosen by content type, from the first row
                    // whose GroupName equals the subtype's description. A missing row or a null
                    // total gives 0.
                    switch (_currentContentType)
                    {
                        case DrillCampaignActivityCategoryType.NotPlanned:
                            drill = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Drill))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Drill))).TotalIsNotPlanned ?? 0 : 0;
                            // Test also matches rows with a null GroupName, so a null-group row
                            // listed before the Test row supplies the test count.
                            test = _drillAndCampaignList.Any(x => x.GroupName == null || x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Test))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName == null || x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Test))).TotalIsNotPlanned ?? 0 : 0;
                            training = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Training))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Training))).TotalIsNotPlanned ?? 0 : 0;
                            // Not planned campaigns always count as zero, so Total for not planned
                            // sums only drill, test and training.
                            campaign = 0;
                            break;

                        case DrillCampaignActivityCategoryType.Due:
                            drill = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Drill))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Drill))).TotalIsDue ?? 0 : 0;
                            test = _drillAndCampaignList.Any(x => x.GroupName == null || x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Test))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName == null || x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Test))).TotalIsDue ?? 0 : 0;
                            training = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Training))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Training))).TotalIsDue ?? 0 : 0;
                            campaign = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Campaign))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Campaign))).TotalIsDue ?? 0 : 0;
                            break;

                        case DrillCampaignActivityCategoryType.Overdue:
                            drill = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Drill))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Drill))).TotalIsOverdue ?? 0 : 0;
                            test = _drillAndCampaignList.Any(x => x.GroupName == null || x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Test))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName == null || x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Test))).TotalIsOverdue ?? 0 : 0;
                            training = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Training))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Training))).TotalIsOverdue ?? 0 : 0;
                            campaign = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Campaign))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Campaign))).TotalIsOverdue ?? 0 : 0;
                            break;

                        case DrillCampaignActivityCategoryType.RescheduleRequested:
                            drill = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Drill))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Drill))).TotalIsReschedule ?? 0 : 0;
                            test = _drillAndCampaignList.Any(x => x.GroupName == null || x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Test))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName == null || x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Test))).TotalIsReschedule ?? 0 : 0;
                            training = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Training))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Training))).TotalIsReschedule ?? 0 : 0;
                            campaign = _drillAndCampaignList.Any(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Campaign))) ? _drillAndCampaignList.FirstOrDefault(x => x.GroupName != null && x.GroupName.Equals(EnumsHelper.GetDescription(DrillAndCampaignActivitySubType.Campaign))).TotalIsReschedule ?? 0 : 0;
                            break;
                    }

                    // Counts are written by position, with Total as the sum of the four groups.
                    // For example, due totals of drill 3, test 0, campaign 1 and training 2 give
                    // Total 6.
                    this.FilterItems[0].Count = drill + test + campaign + training;
                    this.FilterItems[1].Count = drill;
                    this.FilterItems[2].Count = test;
                    this.FilterItems[3].Count = campaign;
                    this.FilterItems[4].Count = training;
                }
            }
        }

        private async Task<List<DrillsAndCampaignOverviewResponseDetails>> GetDrillsAndCampaignHeaderCount()
        {
            // Without a request from navigation there is nothing to copy, and null is returned.
            if (_requestParameter is not null)
            {
                // The copy leaves the category and the three show flags at their defaults. A query
                // of type All sends no identifier.
                var request = new DrillAndCampaignDetailsRequestParameter
                {
                    ParameterType = _requestParameter.ParameterType,
                    Identifier = _requestParameter.ParameterType is QueryParameterType.All ? null : _requestParameter.Identifier,
                    TypeId = _requestParameter.TypeId,
                    IsEnteringMgmt = _requestParameter.IsEnteringMgmt,
                    IsLeavingMgmt = _requestParameter.IsLeavingMgmt,
                    IsLeftMgmt = _requestParameter.IsLeftMgmt,
                };

                List<DrillsAndCampaignOverviewResponseDetails> vesselList = null;

                this.AddIsBusy();

                try
                {
                    // A cancelled call is swallowed and yields null. Any other exception
                    // propagates after the finally block runs RemoveIsBusy.
                    vesselList = await VMService.DataService.SuperintendentDashboardService.GetDrillAndCampaignOverViewCount(request);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                return vesselList;
            }
            return null;
        }

        private void NavigateDrillsAndCampaignsById()
        {
            // Only overview rows navigate. Any other selected object is ignored.
            if(this.SelectedActivity is DrillsAndCampaignOverviewResponseDetails drillsAndCampaignHeader)
            {
                // The default range is the current calendar month, from the first day through
                // AddMonths(1).AddDays(-1). For example, a 30-day month gives day 1 to day 30.
                // This range stays for not planned or a null content type.
                var firstDayOfSelectedMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                // The browse page opens on this row's vessel and record, limited to the row's
                // category and to the draft, rejected and submitted statuses.
                var parameter = new DrillsAndCampaignsParameter
                {                    
                    VesselDetail = new DataServices.Shared.Contracts.Vessel.VesselPreview() { Id = drillsAndCampaignHeader.VesId, Name = drillsAndCampaignHeader.VesselName } ,
                    VesselId = drillsAndCampaignHeader.VesId,
                    FromDate = firstDayOfSelectedMonth,
                    ToDate = firstDayOfSelectedMonth.AddMonths(1).AddDays(-1),
                    SelectedId = drillsAndCampaignHeader.VdcId,
                    IsFromDashboard = true,
                    GroupIds = new List<string> { drillsAndCampaignHeader.CategoryId },
                    StatusIds = new List<string> {
                        EnumsHelper.GetKeyValue(DrillCampaignStatus.Draft),
                        EnumsHelper.GetKeyValue(DrillCampaignStatus.Rejected),
                        EnumsHelper.GetKeyValue(DrillCampaignStatus.Submitted)
                    }
                };

                // Nullable Equals returns false when the content type is null, so a cleared type
                // keeps the month range.
                if (_currentContentType.Equals(DrillCampaignActivityCategoryType.Due))
                {
                    // Due, overdue and reschedule requested replace the month with today through
                    // today plus 30 days, with a selected day count of 30.
                    parameter.FromDate = DateTime.Now.Date;
                    parameter.ToDate = DateTime.Now.Date.AddDays(30);
                    parameter.SelectedDayCount = 30;
                    parameter.IsDue = true;
                }
                else if (_currentContentType.Equals(DrillCampaignActivityCategoryType.Overdue))
                {
                    parameter.FromDate = DateTime.Now.Date;
                    parameter.ToDate = DateTime.Now.Date.AddDays(30);
                    parameter.SelectedDayCount = 30;
                    parameter.IsOverDue = true;
                }
                else if (_currentContentType.Equals(DrillCampaignActivityCategoryType.RescheduleRequested))
                {
                    // Reschedule requested sets both the due and the overdue flags, where the
                    // other two cases set only one.
                    parameter.FromDate = DateTime.Now.Date;
                    parameter.ToDate = DateTime.Now.Date.AddDays(30);
                    parameter.SelectedDayCount = 30;
                    parameter.IsOverDue = true;
                    parameter.IsDue = true;
                }

                this.VMService.ModuleNavigationService.DrillsAndCampaigns.NavigateToBrowsePage(parameter);                
            }
        }

        #endregion Methods

        #region Cleanup

        public override void Cleanup()
        {
            // Removes the handler subscribed in the constructor, so a vessel change no longer
            // reaches this instance after cleanup.
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Unsubscribe(VesselSelectionChangedHandler);
            
            if (_currentContentType != null)
            {
                _currentContentType = null;
            }

            if (_requestParameter != null)
            {
                _requestParameter.Cleanup();
                _requestParameter = null;
            }

            // The properties are cleared through their setters, so Set runs for these values
            // before teardown.
            if (this.SelectedActivities != null)
            {
                SelectedActivities.ToList().Clear();
                this.SelectedActivities = null;
            }

            if (this.SelectedActivity != null)
            {
                this.SelectedActivity = null;
            }

            // Each filter item is cleaned before the list is emptied and dropped.
            if (_filterItems is not null)
            {
                if (_filterItems.Any())
                {
                    _filterItems.ForEach(x =>
                    {
                        x.Cleanup();
                        x = null;
                    });
                }
                _filterItems.Clear();
                _filterItems = null;
            }

            if (_selectedFilterItem is not null)
            {
                _selectedFilterItem.Cleanup();
                _selectedFilterItem = null;
            }

            // The dictionary is readonly, so it is emptied rather than set to null. Selecting a
            // filter by subtype finds nothing after this.
            if (_allFilters is not null)
            {
                _allFilters.Clear();
            }

            if (_drillAndCampaignList is not null)
            {
                _drillAndCampaignList.Clear();
                _drillAndCampaignList = null;
            }

            // With the field set to null, reading SelectActivityCommand again would create a new
            // command.
            this.SelectFilterCommand = null;
            _selectActivityCommand = null;            

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
