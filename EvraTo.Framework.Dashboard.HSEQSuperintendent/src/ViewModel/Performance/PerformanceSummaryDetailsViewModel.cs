/*
 * Drives a dashboard detail tile with four tabs, two off-hire categories and two charter
 * underperformance categories, that list vessel records and open voyage reporting for a chosen
 * row. Refresh with the matching view key passes the parameters to GetData, which rebuilds a
 * UserMenuItem scope from them, copies tab counts from the parameters' performance data, picks a
 * tab and calls that tab's loader. Each loader asks the superintendent dashboard service for rows,
 * replaces ResultList and writes a Header from the tab count and the number of distinct vessels.
 * _menuItem, _parameter and the three management flags are shared state that GetData sets and
 * SelectContentCommand reuses when the user switches tabs. Row clicks build navigation parameters
 * according to the clicked record's type.
 */
using System;
using Microsoft.Practices.Prism.Regions;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using System.Collections.Generic;
using Microsoft.Practices.Prism.PubSubEvents;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Performance.Enumeration;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using Sdcontracts.Enums.Common;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.Model.Dashboards;
using Convert = System.Convert;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Performance
{
    class PerformanceSummaryDetailsViewModel : TileViewModel
    {
        #region Declaration

        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Fixed four-tab list built in the constructor; GetTabsCount, the loaders and GetData
        /// address it by position, so the order in CreateTabItems (0 technical off-hire, 1 other
        /// off-hire, 2 speed, 3 fuel) must stay in step with the count list and the index mapping.
        /// </summary>
        private List<ContentTabItemViewModel> _tabItems;
        /// <summary>
        /// Grid rows for one tab at a time, typed as object so off-hire, speed and fuel records can
        /// share the same collection.
        /// </summary>
        private SpecialisedObservableCollection<object> _resultList;
        private object _selectedActivity;
        /// <summary>
        /// Query scope rebuilt from the last parameters by GetInputParameter; every loader reads
        /// its type and identifier, and for the Company type also the CoyId entry.
        /// </summary>
        private UserMenuItem _menuItem = null;
        /// <summary>
        /// Last tab index chosen in GetData; it persists across refreshes, so a call with no
        /// TabIndex and no selected tab falls back to it.
        /// </summary>
        private int? _selectedTabIndex = null;
        private string _userId; 
        private string _header;
        /// <summary>
        /// Management-state flags copied from the parameters in GetTabsCount and forwarded
        /// unchanged to every service call.
        /// </summary>
        private bool _isEnteringMgmt = false;
        private bool _isLeftMgmt = false;
        private bool _isLeavingMgmt = false;
        private int _typeId { get; set; }
        private string _selectedId { get; set; }
        /// <summary>
        /// Last parameters passed to GetData, kept so SelectContent can recompute the tab counts
        /// when the user switches tabs.
        /// </summary>
        private DashboardContentParameters _parameter = null;
       

        #endregion

        #region Properties

        public List<ContentTabItemViewModel> TabItems
        {
            get { return _tabItems; }
            set { Set(ref _tabItems, value); }
        }

        public SpecialisedObservableCollection<object> ResultList
        {
            get { return _resultList; }
            set { Set(ref _resultList, value); }
        }

        public object SelectedActivity
        {
            get { return _selectedActivity; }
            set { Set(ref _selectedActivity, value); }
        }



        /// <summary>
        /// Summary line above the grid, rewritten by each loader on every load, e.g. "5 Off-Hire
        /// Events on 2 Vessels since the beginning of the year (YTD)".
        /// </summary>
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        #endregion

        #region Command

       
        /// <summary>
        /// Commands are created lazily on first access and nulled in Cleanup, so any access after
        /// Cleanup builds fresh instances.
        /// </summary>
        private RelayCommand<ContentTabItemViewModel> _selectContentCommand;
        private RelayCommand<object> _onVesselClickCommand;
        private RelayCommand<object> _navigateVoyagCommand;

        public RelayCommand<ContentTabItemViewModel> SelectContentCommand
        {
            get { return _selectContentCommand ?? (_selectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContent)); }
        }

        public RelayCommand<object> OnVesselClickCommand
        {
            get { return _onVesselClickCommand ?? (_onVesselClickCommand = new RelayCommand<object>(OnVesselClick)); }
        }

        public RelayCommand<object> NavigateVoyagCommand
        {
            get { return _navigateVoyagCommand ?? (_navigateVoyagCommand = new RelayCommand<object>(NavigateVoyagView)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The view key handed to the base is the same one Refresh(DashboardContentParameters)
        /// checks before loading, and the tabs are built here so TabItems is non-null for the first
        /// load.
        /// </summary>
        public PerformanceSummaryDetailsViewModel(
            IRegionManager regionManager,
            IEventAggregator eventAggregator)
           : base(eventAggregator, "HSEQPerformanceSummaryDetailsView", true)
        {
            _eventAggregator = eventAggregator;
            TabItems = CreateTabItems();

        }

        #endregion

        #region Methods

        public override void Refresh()
        {
            // Parameterless refresh fetches nothing; only the overload taking parameters loads
            // rows.
            base.Refresh();
        }

        /// <summary>
        /// Runs as async void: the load is awaited before base.Refresh so the base sees the new
        /// rows, but callers cannot await completion. Parameters carrying another view key skip
        /// loading and still reach base.Refresh.
        /// </summary>
        public async override void Refresh(DashboardContentParameters parameter)
        {
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey)
                && parameter.ViewKey.Equals("HSEQPerformanceSummaryDetailsView"))
            {
                await GetData(parameter);
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Tab order here defines the indexes 0 to 3 used by GetTabsCount, the loader headers and
        /// the index mapping in GetData.
        /// </summary>
        private List<ContentTabItemViewModel> CreateTabItems()
        {
            return new List<ContentTabItemViewModel>()
            {
                new ContentTabItemViewModel { Text = "Off-Hire Technical Breakdown", ContentType =  ActivityCategoryType.OffHire},
                new ContentTabItemViewModel { Text = "Off-Hire Others", ContentType =  ActivityCategoryType.OffHireOthers},
                new ContentTabItemViewModel { Text = "UnderPerformance(Speed)", ContentType =  ActivityCategoryType.CharterUnderPerformanceSpeed},
                new ContentTabItemViewModel { Text = "UnderPerformance(Fuel)", ContentType =  ActivityCategoryType.CharterUnderPerformanceFuel},
            };
        }

    
        /// <summary>
        /// Order matters: the menu item must exist before GetTabsCount reads its identifier, and
        /// counts must be copied before a loader uses them in its header.
        /// </summary>
        private async Task GetData(DashboardContentParameters parameter)
        {
            if (parameter != null)
            {
                _parameter = parameter;
                _menuItem = GetInputParameter(parameter);
                await GetTabsCount(parameter);

                if (parameter.TabIndex != null)
                {
                    _selectedTabIndex = parameter.TabIndex;
                }
                else
                {
                    // Read before the reset below clears every IsSelected flag, so the previously
                    // selected tab is remembered. Example: no TabIndex and the speed tab selected
                    // gives 2, and the third branch reloads speed data. With no selected tab the
                    // earlier _selectedTabIndex is kept; on a first call it is null and no branch
                    // loads.
                    var selected = TabItems.FirstOrDefault(x => x.IsSelected);

                    if (selected != null)
                    {
                        _selectedTabIndex = selected.ContentType == ActivityCategoryType.OffHire
                            ? 0
                            : selected.ContentType == ActivityCategoryType.OffHireOthers
                                ? 1
                                : selected.ContentType == ActivityCategoryType.CharterUnderPerformanceSpeed
                                    ? 2
                                    : selected.ContentType == ActivityCategoryType.CharterUnderPerformanceFuel
                                        ? 3
                                        : 0;
                    }
                }
                // Clears all selections so exactly one tab ends up selected by the branch below;
                // if no branch matches (null index or one outside 0 to 3) every tab stays
                // deselected and ResultList keeps its old rows.
                TabItems.ToList().ForEach(x => x.IsSelected = false);

                // A non-null TabIndex was already copied into _selectedTabIndex, so each test
                // reduces to comparing _selectedTabIndex with the branch's index.
                if (_selectedTabIndex != null && ((parameter.TabIndex == null && _selectedTabIndex == 0) || parameter.TabIndex == 0))
                {
                    TabItems.Where(x => x.ContentType == ActivityCategoryType.OffHire).ToList().ForEach(y => y.IsSelected = true);
                    // true requests the technical breakdown off-hire set; the other-off-hire
                    // branch passes false to the same loader.
                    await GetOffHireDetails(_menuItem, true);
                }
                else if (_selectedTabIndex != null && ((parameter.TabIndex == null && _selectedTabIndex == 1) || parameter.TabIndex == 1))
                {
                    TabItems.Where(x => x.ContentType == ActivityCategoryType.OffHireOthers).ToList().ForEach(y => y.IsSelected = true);
                    await GetOffHireDetails(_menuItem, false);
                }
                else if (_selectedTabIndex != null && ((parameter.TabIndex == null && _selectedTabIndex == 2) || parameter.TabIndex == 2))
                {
                    TabItems.Where(x => x.ContentType == ActivityCategoryType.CharterUnderPerformanceSpeed).ToList().ForEach(y => y.IsSelected = true);
                    await GetUnderperformanceSpeedDetails(_menuItem);
                }
                else if (_selectedTabIndex != null && ((parameter.TabIndex == null && _selectedTabIndex == 3) || parameter.TabIndex == 3))
                {
                    TabItems.Where(x => x.ContentType == ActivityCategoryType.CharterUnderPerformanceFuel).ToList().ForEach(y => y.IsSelected = true);
                    await GetUnderperformanceFuelDetails(_menuItem);
                }
            }
        }

        /// <summary>
        /// Resets the management flags, then copies them from the parameters, and takes tab counts
        /// from the PerformanceData already carried by the parameters rather than from a service
        /// call.
        /// </summary>
        private async Task GetTabsCount(DashboardContentParameters parameter)
        {
            _isEnteringMgmt = _isLeftMgmt = _isLeavingMgmt = false;
            _typeId = GetTypeId();
            // Dereferences _menuItem, so GetInputParameter must have run before this method.
            _selectedId = _menuItem.Identifier;

            if (parameter != null)
            {
                _isEnteringMgmt = parameter.IsEnteringMgmt;
                _isLeftMgmt = parameter.IsLeftMgmt;
                _isLeavingMgmt = parameter.IsLeavingMgmt;
            }

            // Paired with RemoveIsBusy in the finally block so the busy state is released even if
            // copying the counts throws.
            AddIsBusy();
            try
            {
                // Counts are read only when PerformanceData is a List<PerformanceCountSummary>;
                // any other type gives null and the tabs keep their previous counts.
                var result = parameter.PerformanceData as List<PerformanceCountSummary>;

                if (TabItems != null && TabItems.Any() && result != null && result.Any())
                {
                    // Entries are matched to tabs by position, result[0] to technical off-hire
                    // through result[3] to fuel. A list shorter than four throws inside the try,
                    // keeping the counts assigned before it; the catch takes no further action.
                    TabItems[0].Count = Convert.ToInt32(result[0].TotalCount);
                    TabItems[1].Count = Convert.ToInt32(result[1].TotalCount);
                    TabItems[2].Count = Convert.ToInt32(result[2].TotalCount);
                    TabItems[3].Count = Convert.ToInt32(result[3].TotalCount);
                }
            }
            catch(Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Maps the scope's UserMenuItemType back to a QueryParameterType value as an int for the
        /// service; any type not listed here gives -1.
        /// </summary>
        private int GetTypeId()
        {
            return _menuItem.UserMenuItemType == UserMenuItemType.VesselPersonnel
                ? (int)QueryParameterType.VesselPersonnel
                : _menuItem.UserMenuItemType == UserMenuItemType.Company
                    ? (int)QueryParameterType.Company
                    : _menuItem.UserMenuItemType == UserMenuItemType.Division
                        ? (int)QueryParameterType.Division
                        : _menuItem.UserMenuItemType == UserMenuItemType.Fleet
                            ? (int)QueryParameterType.Fleet
                            : (_menuItem.UserMenuItemType == UserMenuItemType.CompanyFleet)
                               ? (int)QueryParameterType.CompanyFleet
                               : (_menuItem.UserMenuItemType == UserMenuItemType.SuperintendentLeavingWithCoy)
                                   ? (int)QueryParameterType.SuperintendentLeavingWithCoy
                                   : (_menuItem.UserMenuItemType == UserMenuItemType.TechnicalAdministratorLeavingWithAdmin)
                                       ? (int)QueryParameterType.TechnicalAdministratorLeavingWithAdmin
                                           : (_menuItem.UserMenuItemType == UserMenuItemType.SuperintendentLeft)
                                               ? (int)QueryParameterType.SuperintendentLeft
                                                   : (_menuItem.UserMenuItemType == UserMenuItemType.SuperintendentLeftWithCoy)
                                                        ? (int)QueryParameterType.SuperintendentLeftWithCoy
                                                          : (_menuItem.UserMenuItemType == UserMenuItemType.SuperintendentLeftWithFleetCoy)
                                                              ? (int)QueryParameterType.SuperintendentLeftWithFleetCoy
                                                                : -1;
        }

        /// <summary>
        /// Fetches fuel underperformance rows for the current scope; only a non-empty result
        /// replaces the grid, while a null or empty one clears it and writes a zero header.
        /// </summary>
        private async Task GetUnderperformanceFuelDetails(UserMenuItem menuItem)
        {
            AddIsBusy();

            var result = new List<VesselUnderperformanceFuelDetails>();
            // The last argument is the CoyId stored by GetInputParameter, sent only when the scope
            // type is Company; GetInputParameter adds that entry for every Company parameter, so
            // the lookup finds it.
            result = await VMService.DataService.SuperintendentDashboardService.GetUnderperformanceFuelDetails(
                                   GetTypeId(),
                                    false,
                                    _isEnteringMgmt,
                                    _isLeftMgmt,
                                    _isLeavingMgmt,
                                    _menuItem.Identifier,
                                      _menuItem.UserMenuItemType == UserMenuItemType.Company
                                    ? Convert.ToString((_menuItem.OtherIdentifiers)["CoyId"])
                                    : null
                                    );

            if (result != null && result.Any())
            {
                if (ResultList != null && ResultList.Any())
                {
                    ResultList.Clear();
                    // Clear then Cleanup releases the old collection before a new one replaces it
                    // below.
                    ResultList.Cleanup();
                }

                if (TabItems != null && TabItems.Any() && result != null)
                {
                    // The episode count is the tab's precomputed count, while the vessel count is
                    // the number of distinct VesId values in the rows; e.g. rows for vessels A, A
                    // and B with a tab count of 5 give "5 Charter Underperformance (Fuel) Episodes
                    // on 2 Vessels for last 30 days".
                    Header = TabItems[3].Count + " Charter Underperformance (Fuel) Episodes on " + result.GroupBy(x => x.VesId).Count() + " Vessels for last 30 days";
                }

                // Assigned through the property setter so bound views pick up the new collection.
                ResultList = new SpecialisedObservableCollection<object>(NavigationContext, result.Select(x => x));
            }
            else
            {
                if (ResultList != null)
                {
                    ResultList.Clear();
                }
                Header = "0 Charter Underperformance (Fuel) Episodes on 0 Vessels for last 30 days";
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Same flow as the fuel loader with true as the second service argument, but a non-null
        /// empty result takes the first branch: the grid gets an empty collection and the header
        /// shows the speed tab count with 0 vessels.
        /// </summary>
        private async Task GetUnderperformanceSpeedDetails(UserMenuItem menuItem)
        {
            AddIsBusy();

            var result = new List<VesselUnderperformanceSpeedDetails>();
            result = await VMService.DataService.SuperintendentDashboardService.GetUnderperformanceSpeedDetails(
                                    GetTypeId(),
                                     true,
                                    _isEnteringMgmt,
                                    _isLeftMgmt,
                                    _isLeavingMgmt,
                                    _menuItem.Identifier,
                                       _menuItem.UserMenuItemType == UserMenuItemType.Company
                                    ? Convert.ToString((_menuItem.OtherIdentifiers)["CoyId"])
                                    : null);

            if (result != null)
            {
                if (ResultList != null && ResultList.Any())
                {
                    ResultList.Clear();
                    ResultList.Cleanup();
                }

                if (TabItems != null && TabItems.Any() && result != null)
                {
                    // Uses the speed tab's count (index 2) and the distinct vessels in the
                    // returned rows, as the fuel header does for index 3.
                    Header = TabItems[2].Count + " Charter Underperformance (Speed) Episodes on " + result.GroupBy(x => x.VesId).Count() + " Vessels for last 30 days";
                }

                ResultList = new SpecialisedObservableCollection<object>(NavigationContext, result.Select(x => x));
            }
            else
            {
                if (ResultList != null)
                {
                    ResultList.Clear();
                }
                Header = "0 Charter Underperformance (Speed) Episodes on 0 Vessels for last 30 days";
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Method to get Off Hire details of Vessels
        /// </summary>
        /// <param name="menuItem"></param>
        private async Task GetOffHireDetails(UserMenuItem menuItem, bool IsTechBreakDownOffHire)
        {
            // Serves both off-hire tabs: IsTechBreakDownOffHire selects the technical breakdown
            // set or the other off-hire set from the service and also picks which tab count heads
            // the header. Its period text is year to date, unlike the 30-day underperformance
            // headers.
            AddIsBusy();

            var result = new List<VesselOffHireDetails>();
            result = await VMService.DataService.SuperintendentDashboardService.GetVesselOffHireDetails(
                                    GetTypeId(),
                                    _menuItem.Identifier,
                                    _menuItem.UserMenuItemType == UserMenuItemType.Company
                                    ? Convert.ToString((_menuItem.OtherIdentifiers)["CoyId"])
                                    : null,
                                    IsTechBreakDownOffHire,
                                    _isEnteringMgmt,
                                    _isLeftMgmt,
                                    _isLeavingMgmt);

            if (result != null && result.Any())
            {
                // Clears and releases any existing collection, even an empty one, before replacing
                // it.
                if (ResultList != null)
                {
                    ResultList.Clear();
                    ResultList.Cleanup();
                }

                if (TabItems != null && TabItems.Any() && result != null)
                {
                    // Example: technical breakdown with a tab count of 4 and rows on vessels A, B
                    // and B gives "4 Off-Hire Events on 2 Vessels since the beginning of the year
                    // (YTD)".
                    Header = ((IsTechBreakDownOffHire ? TabItems[0].Count : TabItems[1].Count) + " Off-Hire Events on " + result.GroupBy(x => x.VesId).Count() + " Vessels since the beginning of the year (YTD)");
                }
                // Each fetched row is wrapped in a new VesselOffHireDetails built from it; row
                // clicks later test for this type to choose voyage list navigation.
                result = result.Select(x => new VesselOffHireDetails(x)).ToList();
                ResultList = new SpecialisedObservableCollection<object>(NavigationContext, result);
            }
            else
            {
                if (ResultList != null)
                {
                    ResultList.Clear();
                }
                Header = "0 Off-Hire Events on 0 Vessels since the beginning of the year (YTD)";
            }

            RemoveIsBusy();
        }

        private int GetTypeIdInput()
        {
            // Maps the scope type to Enumeration.TypeId values, giving 0 for any type not listed.
            return _menuItem.UserMenuItemType == UserMenuItemType.VesselPersonnel
                ? (int)Enumeration.TypeId.Vessel
                : _menuItem.UserMenuItemType == UserMenuItemType.Division
                    ? (int)Enumeration.TypeId.Division
                    : _menuItem.UserMenuItemType == UserMenuItemType.CompanyFleet
                        ? (int)Enumeration.TypeId.APM
                        : _menuItem.UserMenuItemType == UserMenuItemType.Fleet
                            ? (int)Enumeration.TypeId.Fleet
                            : _menuItem.UserMenuItemType == UserMenuItemType.Company
                                ? (int)Enumeration.TypeId.Company
                                : 0;
        }


        /// <summary>
        /// Runs when the user picks a tab and does nothing until GetData has set _menuItem. Counts
        /// are recomputed from the stored parameters before the chosen tab is reselected and its
        /// loader runs; being async void, the command returns before data arrives.
        /// </summary>
        private async void SelectContent(ContentTabItemViewModel viewModel)
        {
            if (viewModel != null && _menuItem != null)
            {
                TabItems.ToList().ForEach(x => x.IsSelected = false);

                // _parameter is the one saved by GetData, so counts come from the same
                // PerformanceData and the management flags are restored to the same values.
                await GetTabsCount(_parameter);

                if (viewModel.ContentType == ActivityCategoryType.OffHire)
                {
                    TabItems.Where(x => x.ContentType == ActivityCategoryType.OffHire).ToList().ForEach(y => y.IsSelected = true);
                    await GetOffHireDetails(_menuItem, true);
                }
                else if (viewModel.ContentType == ActivityCategoryType.OffHireOthers)
                {
                    TabItems.Where(x => x.ContentType == ActivityCategoryType.OffHireOthers).ToList().ForEach(y => y.IsSelected = true);
                    await GetOffHireDetails(_menuItem, false);
                }
                else if (viewModel.ContentType == ActivityCategoryType.CharterUnderPerformanceSpeed)
                {
                    TabItems.Where(x => x.ContentType == ActivityCategoryType.CharterUnderPerformanceSpeed).ToList().ForEach(y => y.IsSelected = true);
                    await GetUnderperformanceSpeedDetails(_menuItem);
                }
                else if (viewModel.ContentType == ActivityCategoryType.CharterUnderPerformanceFuel)
                {
                    TabItems.Where(x => x.ContentType == ActivityCategoryType.CharterUnderPerformanceFuel).ToList().ForEach(y => y.IsSelected = true);
                    await GetUnderperformanceFuelDetails(_menuItem);
                }
            }
        }

        /// <summary>
        /// Turns dashboard parameters into the UserMenuItem scope the loaders use, returning null
        /// for null parameters. VesselPersonnel sets no identifier, and an unlisted parameter type
        /// yields a menu item with only default values.
        /// </summary>
        private UserMenuItem GetInputParameter(DashboardContentParameters parameter)
        {
            if (parameter != null)
            {
                UserMenuItem menuItem = new UserMenuItem();
                switch (parameter.ParameterType)
                {
                    case QueryParameterType.VesselPersonnel:
                        menuItem.UserMenuItemType = UserMenuItemType.VesselPersonnel;
                        break;
                    case QueryParameterType.Fleet:
                        menuItem.UserMenuItemType = UserMenuItemType.Fleet;
                        menuItem.Identifier = parameter.SelectedFilterId;
                        break;
                    case QueryParameterType.Division:
                        menuItem.UserMenuItemType = UserMenuItemType.Division;
                        menuItem.Identifier = parameter.SelectedFilterId;
                        break;
                    case QueryParameterType.Company:
                        menuItem.UserMenuItemType = UserMenuItemType.Company;
                        // Management flags refine the Company scope and are checked in the order
                        // entering, leaving, left, so only the first true flag applies. Within
                        // each, a TypeId equal to TypeIdTech.APM restores the plain Company type;
                        // e.g. IsLeavingMgmt with an APM TypeId yields Company, with any other
                        // TypeId SuperintendentLeft.
                        if (parameter.IsEnteringMgmt)
                        {
                            menuItem.UserMenuItemType = UserMenuItemType.SuperintendentLeavingWithCoy;

                            if (parameter.TypeId == (int)TypeIdTech.DOCTA)
                            {
                                menuItem.UserMenuItemType = UserMenuItemType.TechnicalAdministratorLeavingWithAdmin;
                            }
                            else
                                if (parameter.TypeId == (int)TypeIdTech.APM)
                            {
                                menuItem.UserMenuItemType = UserMenuItemType.Company;
                            }
                        }
                        else if (parameter.IsLeavingMgmt)
                        {
                            menuItem.UserMenuItemType = UserMenuItemType.SuperintendentLeft;
                            if (parameter.TypeId == (int)TypeIdTech.APM)
                            {
                                menuItem.UserMenuItemType = UserMenuItemType.Company;
                            }
                        }
                        else if (parameter.IsLeftMgmt)
                        {
                            menuItem.UserMenuItemType = UserMenuItemType.SuperintendentLeftWithCoy;
                            if (parameter.TypeId == (int)Enumeration.TypeId.SUP)
                            {
                                menuItem.UserMenuItemType = UserMenuItemType.SuperintendentLeftWithFleetCoy;
                            }
                            else
                                if (parameter.TypeId == (int)TypeIdTech.APM)
                            {
                                menuItem.UserMenuItemType = UserMenuItemType.Company;
                            }
                        }
                        // CoyId is stored for every Company parameter whatever type the flags
                        // chose, but the loaders only read it when the final type is Company.
                        menuItem.Identifier = parameter.SelectedFilterId;
                        menuItem.OtherIdentifiers = new Dictionary<string, object>();
                        (menuItem.OtherIdentifiers).Add("CoyId", parameter.CoyId);
                        break;
                    case QueryParameterType.CompanyFleet:
                        menuItem.UserMenuItemType = UserMenuItemType.CompanyFleet;
                        menuItem.Identifier = parameter.SelectedFilterId;
                        break;
                    default:
                        break;
                }
                return menuItem;
            }
            return null;
        }

        /// <summary>
        /// Handles a click on a grid record; item is cast to an Infragistics DataRecord, so any
        /// other non-null argument throws InvalidCastException. Off-hire rows open the voyage list
        /// for that position; speed and fuel rows open the voyage reporting landing page with the
        /// vessel name, id and a fixed navigation source.
        /// </summary>
        private void OnVesselClick(object item)
        {

            Dictionary<string, object> nativeParameters = null;
          
            if (item != null && ((Infragistics.Windows.DataPresenter.DataRecord)item).DataItem is VesselOffHireDetails)
            {
                VoyageListParameter _voyageParameter = null;
                VesselOffHireDetails offHireData = ((Infragistics.Windows.DataPresenter.DataRecord)item).DataItem as VesselOffHireDetails;
                // The end filter is the position's end date, or one month after the start date
                // when no end is recorded; with neither date both filters stay null.
                _voyageParameter = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter()
                {
                    FilterStartDate = offHireData.PositionFromDate != null ? offHireData.PositionFromDate.Value.Date : null,
                    FilterEndDate = offHireData.PositionToDate != null ? offHireData.PositionToDate.Value.Date : offHireData.PositionFromDate != null ?  offHireData.PositionFromDate.Value.Date.AddMonths(1): null,
                    VesselDetail = new VesselPreview { Id = offHireData.VesId, Name = offHireData.VesselName },
                    VesselId = offHireData.VesId,
                    PosId = offHireData.PositionId
                };

                NavigateToVoyageReporting(_voyageParameter);
            }

            // The three type checks are separate, but a record has a single type, so at most one
            // branch acts.
            if (item != null && ((Infragistics.Windows.DataPresenter.DataRecord)item).DataItem is VesselUnderperformanceSpeedDetails)
            {
                VesselUnderperformanceSpeedDetails speedData = ((Infragistics.Windows.DataPresenter.DataRecord)item).DataItem as VesselUnderperformanceSpeedDetails;

                if (speedData != null)
                {
                    nativeParameters = new Dictionary<string, object>
                     {
                        {"VesselName", speedData.VesselName},
                        {"VesselId", speedData.VesId},
                        {"NavigationSource", "SeniorManagerAndDirectorDashboard"}
                    };
                }           
            }

            if (item != null && ((Infragistics.Windows.DataPresenter.DataRecord)item).DataItem is VesselUnderperformanceFuelDetails)
            {
                VesselUnderperformanceFuelDetails FuelData = ((Infragistics.Windows.DataPresenter.DataRecord)item).DataItem as VesselUnderperformanceFuelDetails;

                if (FuelData != null)
                {
                    nativeParameters = new Dictionary<string, object>
                     {
                        {"VesselName", FuelData.VesselName},
                        {"VesselId", FuelData.VesId},
                        {"NavigationSource", "SeniorManagerAndDirectorDashboard"}
                    };
                }                
            }

            // Only speed or fuel rows fill nativeParameters; an off-hire row has already navigated
            // above.
            if (nativeParameters != null)
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToVoyageReportingLandingPage(nativeParameters);
            }
        }

        /// <summary>
        /// Same routing as OnVesselClick, but the argument is the grid control itself cast to
        /// DataPresenterBase, and the row is its ActiveDataItem; a null active item matches no type
        /// and nothing happens.
        /// </summary>
        private void NavigateVoyagView(object item)
        {
           
            Dictionary<string, object> nativeParameters = null;

            if (item != null && ((Infragistics.Windows.DataPresenter.DataPresenterBase)item).ActiveDataItem is VesselOffHireDetails)
            {
                VoyageListParameter _voyageParameter = null;
                VesselOffHireDetails offHireData = ((Infragistics.Windows.DataPresenter.DataPresenterBase)item).ActiveDataItem as VesselOffHireDetails;
                _voyageParameter = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter()
                {
                    FilterStartDate = offHireData.PositionFromDate != null ? offHireData.PositionFromDate.Value.Date : null,
                    FilterEndDate = offHireData.PositionToDate != null ? offHireData.PositionToDate.Value.Date : offHireData.PositionFromDate != null ? offHireData.PositionFromDate.Value.Date.AddMonths(1) : null,
                    VesselDetail = new VesselPreview { Id = offHireData.VesId, Name = offHireData.VesselName },
                    VesselId = offHireData.VesId,
                    PosId = offHireData.PositionId
                };

                NavigateToVoyageReporting(_voyageParameter);
            }

            if (item != null && ((Infragistics.Windows.DataPresenter.DataPresenterBase)item).ActiveDataItem is VesselUnderperformanceSpeedDetails)
            {
                VesselUnderperformanceSpeedDetails speedData = ((Infragistics.Windows.DataPresenter.DataPresenterBase)item).ActiveDataItem as VesselUnderperformanceSpeedDetails;

                if (speedData != null)
                {
                    nativeParameters = new Dictionary<string, object>
                     {
                        {"VesselName", speedData.VesselName},
                        {"VesselId", speedData.VesId},
                        {"NavigationSource", "SeniorManagerAndDirectorDashboard"}
                    };
                }
            }

            if (item != null && ((Infragistics.Windows.DataPresenter.DataPresenterBase)item).ActiveDataItem is VesselUnderperformanceFuelDetails)
            {
                VesselUnderperformanceFuelDetails FuelData = ((Infragistics.Windows.DataPresenter.DataPresenterBase)item).ActiveDataItem as VesselUnderperformanceFuelDetails;

                if (FuelData != null)
                {
                    nativeParameters = new Dictionary<string, object>
                     {
                        {"VesselName", FuelData.VesselName},
                        {"VesselId", FuelData.VesId},
                        {"NavigationSource", "SeniorManagerAndDirectorDashboard"}
                    };
                }
            }

            if (nativeParameters != null)
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToVoyageReportingLandingPage(nativeParameters);
            }

        }
        private void NavigateToVoyageReporting(VoyageListParameter parm)
        {
            // Off-hire rows go to the voyage list start with position-level filters, not to the
            // landing page used for underperformance rows.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(parm);
        }


        public override void Cleanup()
        {
            // Releases the grid rows, tab list and selection, then nulls the commands and saved
            // parameters before the base cleanup. TabItems is created only in the constructor, so
            // a load after this would find it null.
            if (_resultList != null)
            {
                _resultList.Cleanup();
                _resultList = null;
            }

            if (_tabItems != null)
            {
                _tabItems.Clear();
                _tabItems = null;
            }

            if (_selectedActivity != null)
            {
                _selectedActivity = null;
            }

            // Nulled so the command getters build new instances if the commands are read again.
            _selectContentCommand = null;
            _onVesselClickCommand = null;
            _navigateVoyagCommand = null;
            _parameter = null;

            base.Cleanup();
        }
        #endregion
    }
}
