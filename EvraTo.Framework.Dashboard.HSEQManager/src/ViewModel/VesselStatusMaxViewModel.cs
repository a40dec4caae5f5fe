/*
 * Runs the vessel status tile in its maximised form. Each matching Refresh does a few things: it
 * decides whether the selection changed, resets the alert toggles, picks a tab, and on a real
 * change loads voyage landing-page rows. It then enriches those rows with replication data and
 * rolled-up forecast alerts, and builds FleetTrackerURL for an embedded Chromium browser. Tab
 * flags drive loading through the class's own PropertyChanged handler, so setting
 * IsPortPlanningChecked, IsCrewingchecked, IsReplicationchecked, DayFilter or TransportType starts
 * a service call. Alert toggles and voyage selection rebuild the URL through
 * VoyageListItemsChanged. _navParameter, _selectedId and CanMakeServiceCall are shared by every
 * loader, and Cleanup tears all of this down after unsubscribing.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts;
using Sdcontracts.Custom.Activities;
using Sdcontracts.Custom.VesselStatus;
using Sdcontracts.DtoClasses;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using LandingPageVoyageViewModel = EvraTo.Framework.Common.Module.ViewModel.Voyage.VoyageLandingPageDetailsViewModel;


namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel
{
    /// <summary>
    /// Also serves as the IVesselWeatherRoutingViewModel handed to the broker registered on the
    /// browser. The public Navigate methods at the end are the members that marshal back onto the
    /// UI thread.
    /// </summary>
    internal class VesselStatusMaxViewModel : TileViewModel, IVesselWeatherRoutingViewModel
    {
        #region Private variables
        /// <summary>
        /// Holds the identifier of the selection last loaded, and Refresh compares it with the
        /// incoming one to decide whether to call services. The loaders also overwrite it from
        /// _navParameter, so it always ends up matching the last navigation parameter.
        /// </summary>
        public string _selectedId = string.Empty;
        /// <summary>
        /// Set only through the "HSEQCrewVesselDetailTab" message. Refresh reads it to force
        /// IsVesselDetailTab on.
        /// </summary>
        private bool _isCrewVesselDetailtab;
        /// <summary>
        /// Vessel lookups cached between replication loads, and refetched only when
        /// CanMakeServiceCall is true. Their Identifier values become the vessel filter for the
        /// replication request, and their Description becomes the fleet name.
        /// </summary>
        private List<Lookup> _vesselDetails;
        /// <summary>
        /// While true, the alert-flag setters skip the URL rebuild. Refresh can then set five flags
        /// without rebuilding five times.
        /// </summary>
        private bool _isInitialising;
        /// <summary>
        /// Built after each service-backed refresh with SearchText "%". It carries VesselId only in
        /// the single-vessel case.
        /// </summary>
        private VesselPreviewFilter _vesselPreviewFilter;
        /// <summary>
        /// Configured fleet tracker root, stored without a trailing slash so that appending
        /// "/Home/..." never produces a doubled slash.
        /// </summary>
        private string _baseFleetTrackerUrl;
        /// <summary>
        /// Eight named speed and consumption tolerances. The same list is handed to every voyage
        /// row as VesselPerformanceTolerances.
        /// </summary>
        private List<KeyValuePair<string, int>> _vesselPerformanceGlobalSettings;
        /// <summary>
        /// One entry per vessel journey built by GetForecastAlerts. Voyage rows are matched to it
        /// by IMO number, and it stays null until that unawaited load finishes.
        /// </summary>
        private List<RolledUpForecastAlert> _rolledUpForecastAlerts;
        /// <summary>
        /// IMO numbers of voyages the user has selected. When non-empty, they replace the full
        /// voyage list in the tracker URL.
        /// </summary>
        private List<string> _selectetalteFens;
        /// <summary>
        /// Path segment of the tracker page, either "Index" or "Globe", driven by
        /// IsDimensionsChecked.
        /// </summary>
        private string _twoThreeDView;
        #endregion

        #region Public variables

        private DashboardContentParameters _navParameter;

        private CefSharp.Wpf.IWpfWebBrowser _webBrowser;
        private string _fleetTrackerURL;
        private SpecialisedObservableCollection<LandingPageVoyageViewModel> _voyageList;

        /// <summary>
        /// Set by Refresh to true only when the selection changed or the refresh is automatic.
        /// GetReplicationInfo reads it as well, to decide whether to refetch vessel details or
        /// reuse the cached ones.
        /// </summary>
        public bool CanMakeServiceCall
        {
            get;
            set;
        }
        /// <summary>
        /// Assigning a browser makes OnPropertyChanged attach a download handler and expose this
        /// instance to page script as "vwrBroker".
        /// </summary>
        public CefSharp.Wpf.IWpfWebBrowser WebBrowser
        {
            get
            {
                return _webBrowser;
            }
            set
            {
                Set(() => WebBrowser, ref _webBrowser, value);
            }
        }

        /// <summary>
        /// Address shown by the browser. Several methods rebuild it independently, so the last
        /// writer decides what is displayed.
        /// </summary>
        public string FleetTrackerURL
        {
            get
            {
                return _fleetTrackerURL;
            }
            set
            {
                Set(() => FleetTrackerURL, ref _fleetTrackerURL, value);
            }
        }

        /// <summary>
        /// Voyage rows for the current selection. A successful load replaces the whole collection
        /// instead of refilling it.
        /// </summary>
        public SpecialisedObservableCollection<LandingPageVoyageViewModel> VoyageList
        {
            get
            {
                return _voyageList;
            }
            set
            {
                Set(() => VoyageList, ref _voyageList, value);
            }
        }
        private bool _isSingleVesselView;
        /// <summary>
        /// True when the navigation parameter identifies a single item by Id, and false for any
        /// other parameter type.
        /// </summary>
        public bool IsSingleVesselView
        {
            get { return _isSingleVesselView; }
            set
            {
                Set(ref _isSingleVesselView, value);
            }
        }
        private bool _isPortPlanningChecked;
        /// <summary>
        /// Turning this on loads port planning through OnPropertyChanged. Set only notifies on a
        /// change, so assigning true again does not reload.
        /// </summary>
        public bool IsPortPlanningChecked
        {
            get
            {
                return _isPortPlanningChecked;
            }
            set
            {
                Set(() => IsPortPlanningChecked, ref _isPortPlanningChecked, value);
            }
        }
        private bool _isCrewingChecked;
        /// <summary>
        /// Turning this on loads crew details through OnPropertyChanged.
        /// </summary>
        public bool IsCrewingchecked
        {
            get
            {
                return _isCrewingChecked;
            }
            set
            {
                Set(() => IsCrewingchecked, ref _isCrewingChecked, value);
            }
        }
        private bool _isReplicationChecked;
        /// <summary>
        /// Turning this on, or changing DayFilter or TransportType while it is on, reloads
        /// replication details.
        /// </summary>
        public bool IsReplicationchecked
        {
            get
            {
                return _isReplicationChecked;
            }
            set
            {
                Set(() => IsReplicationchecked, ref _isReplicationChecked, value);
            }
        }

        private DashboardReplDayFilter? _dayFilter;
        /// <summary>
        /// Null means no day restriction. Refresh fills it from GetDayFilterType.
        /// </summary>
        public DashboardReplDayFilter? DayFilter
        {
            get { return _dayFilter; }
            set
            {
                Set(() => DayFilter, ref _dayFilter, value);
            }
        }
        private VesselTransportType? _transportType;
        /// <summary>
        /// Refresh assigns this only for FilterIndex 1 or 2. For other values it keeps whatever it
        /// held before.
        /// </summary>
        public VesselTransportType? TransportType
        {
            get { return _transportType; }
            set
            {
                Set(() => TransportType, ref _transportType, value);
            }
        }
        private List<PortPlanningDetails> _ports;
        /// <summary>
        /// Port planning rows. A failed load leaves the previous list in place.
        /// </summary>
        public List<PortPlanningDetails> Ports
        {
            get { return _ports; }
            set { Set(ref _ports, value); }
        }

        private List<CrewDetails> _crewInfo;
        /// <summary>
        /// Crew rows. GetCrewInfo stamps each row with DaysLeft after loading.
        /// </summary>
        public List<CrewDetails> CrewInfo
        {
            get { return _crewInfo; }
            set { Set(ref _crewInfo, value); }
        }

        private SpecialisedObservableCollection<ReplicationDetail> _replicationInfo;
        /// <summary>
        /// Replaced by a fresh, empty collection at the start of every GetReplicationInfo call,
        /// then filled. GetVoyageLandingPageDetailAsync reads it to attach a ReplicationSummary to
        /// each voyage.
        /// </summary>
        public SpecialisedObservableCollection<ReplicationDetail> ReplicationInfo
        {
            get { return _replicationInfo; }
            set { Set(() => ReplicationInfo, ref _replicationInfo, value); }
        }

        private bool _isVesselDetailTab;
        /// <summary>
        /// Set true by each tab load and by the crew message flag, and set false when a browser is
        /// attached.
        /// </summary>
        public bool IsVesselDetailTab
        {
            get { return _isVesselDetailTab; }
            set { Set(() => IsVesselDetailTab, ref _isVesselDetailTab, value); }
        }

        private bool _isCollapseVisible;
        /// <summary>
        /// Toggled by CollapseSide. It starts true from the constructor.
        /// </summary>
        public bool IsCollapseVisible
        {
            get { return _isCollapseVisible; }
            set { Set(() => IsCollapseVisible, ref _isCollapseVisible, value); }
        }

        private string _isCollapsed;
        /// <summary>
        /// Holds the grid-length text that matches IsCollapseVisible.
        /// </summary>
        public string IsCollapsed
        {
            get { return _isCollapsed; }
            set { Set(() => IsCollapsed, ref _isCollapsed, value); }
        }

        private bool _isWeatherAlertChecked;
        /// <summary>
        /// The URL rebuild runs on every assignment outside initialisation, even when Set reports
        /// no change. In the rebuilt URL this flag selects windForceFilter 8 when on and 13 when
        /// off.
        /// </summary>
        public bool IsWeatherAlertChecked
        {
            get => _isWeatherAlertChecked;
            set
            {
                Set(() => IsWeatherAlertChecked, ref _isWeatherAlertChecked, value);
                if (!_isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }
        private bool _isSpeedAlertChecked;
        /// <summary>
        /// Rebuilds the tracker URL on each assignment unless Refresh is initialising.
        /// </summary>
        public bool IsSpeedAlertChecked
        {
            get => _isSpeedAlertChecked;
            set
            {
                Set(() => IsSpeedAlertChecked, ref _isSpeedAlertChecked, value);
                if (!_isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }
        private bool _isConsumptionAlertChecked;
        /// <summary>
        /// Rebuilds the tracker URL on each assignment unless Refresh is initialising.
        /// </summary>
        public bool IsConsumptionAlertChecked
        {
            get => _isConsumptionAlertChecked;
            set
            {
                Set(() => IsConsumptionAlertChecked, ref _isConsumptionAlertChecked, value);
                if (!_isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }
        private bool _isOffHireAlertChecked;
        /// <summary>
        /// Rebuilds the tracker URL on each assignment unless Refresh is initialising.
        /// </summary>
        public bool IsOffHireAlertChecked
        {
            get => _isOffHireAlertChecked;
            set
            {
                Set(() => IsOffHireAlertChecked, ref _isOffHireAlertChecked, value);
                if (!_isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }
        private bool _isReplicationAlertChecked;
        /// <summary>
        /// Rebuilds the tracker URL on each assignment unless Refresh is initialising.
        /// </summary>
        public bool IsReplicationAlertChecked
        {
            get => _isReplicationAlertChecked;
            set
            {
                Set(() => IsReplicationAlertChecked, ref _isReplicationAlertChecked, value);
                if (!_isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }
        private bool _isDimensionsChecked;
        /// <summary>
        /// _twoThreeDView is updated before the rebuild, because VoyageListItemsChanged reads it.
        /// The segment also changes during initialisation, even though the rebuild is skipped then,
        /// and Refresh never resets this flag.
        /// </summary>
        public bool IsDimensionsChecked
        {
            get => _isDimensionsChecked;
            set
            {
                Set(() => IsDimensionsChecked, ref _isDimensionsChecked, value);
                _twoThreeDView = value ? "Globe" : "Index";
                if (!_isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }
        #endregion

        #region Commands
        private RelayCommand<VoyageActivityDelayViewModel> _offHireDataClickCommand;
        /// <summary>
        /// Each command is created on first access and cached. Cleanup nulls most of the cached
        /// fields, so a later access builds a new instance.
        /// </summary>
        public RelayCommand<VoyageActivityDelayViewModel> OffHireDataClickCommand
        {
            get
            {
                return _offHireDataClickCommand ?? (_offHireDataClickCommand =
                           new RelayCommand<VoyageActivityDelayViewModel>(NavigateToOffHireData));
            }
        }

        private RelayCommand _collapseSideCommand;
        public RelayCommand CollapseSideCommand
        {
            get
            {
                return _collapseSideCommand ?? (_collapseSideCommand =
                           new RelayCommand(CollapseSide));
            }
        }

        private RelayCommand<VoyageLandingPageDetailsViewModel> _voyageSelectedCommand;
        /// <summary>
        /// Adds the voyage's IMO number to the selection and narrows the map to the selected
        /// vessels.
        /// </summary>
        public RelayCommand<VoyageLandingPageDetailsViewModel> VoyageSelectedCommand
        {
            get
            {
                return _voyageSelectedCommand ?? (_voyageSelectedCommand =
                           new RelayCommand<VoyageLandingPageDetailsViewModel>(VoyageSelected));
            }
        }
        private RelayCommand<VoyageLandingPageDetailsViewModel> _voyageDeselectedCommand;
        /// <summary>
        /// Removes the voyage's IMO number from the selection. When nothing stays selected, the map
        /// falls back to every voyage.
        /// </summary>
        public RelayCommand<VoyageLandingPageDetailsViewModel> VoyageDeselectedCommand
        {
            get
            {
                return _voyageDeselectedCommand ?? (_voyageDeselectedCommand =
                           new RelayCommand<VoyageLandingPageDetailsViewModel>(VoyageDeselected));
            }
        }
        private RelayCommand<VoyageLandingPageDetailsViewModel> _voyageRefreshRequest;
        /// <summary>
        /// Asks the routing service to reprocess the voyage's journey and tells the user the result
        /// will come later.
        /// </summary>
        public RelayCommand<VoyageLandingPageDetailsViewModel> VoyageRefreshRequest
        {
            get
            {
                return _voyageRefreshRequest ?? (_voyageRefreshRequest =
                           new RelayCommand<VoyageLandingPageDetailsViewModel>(VoyageRefresh));
            }
        }
        private RelayCommand<VoyageLandingPageDetailsViewModel> _routeRecalculateRequest;
        /// <summary>
        /// Points the browser at the route planner for the chosen voyage.
        /// </summary>
        public RelayCommand<VoyageLandingPageDetailsViewModel> RouteRecalculateRequest
        {
            get
            {
                return _routeRecalculateRequest ?? (_routeRecalculateRequest =
                           new RelayCommand<VoyageLandingPageDetailsViewModel>(RouteRecalculate));
            }
        }

        private RelayCommand<VoyageLandingPageDetailsViewModel> _navigateVoyageReportingCommand;
        public RelayCommand<VoyageLandingPageDetailsViewModel> NavigateVoyageReportingCommand
        {
            get
            {
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand =
                           new RelayCommand<VoyageLandingPageDetailsViewModel>(NavigateVoyageReporting));
            }
        }

        private RelayCommand<VoyageLandingPageDetailsViewModel> _navigateVoyageReportingWithAutoOpenCommand;
        public RelayCommand<VoyageLandingPageDetailsViewModel> NavigateVoyageReportingWithAutoOpenCommand
        {
            get
            {
                return _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand =
                           new RelayCommand<VoyageLandingPageDetailsViewModel>(NavigateVoyageReportingWithAutoOpen));
            }
        }
        #endregion

        /// <summary>
        /// Registers for the crew-tab message and starts the settings and forecast loads. It
        /// subscribes to its own PropertyChanged last, so the constructor's own assignments never
        /// reach the handler.
        /// </summary>
        public VesselStatusMaxViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "VesselStatusMaxView",
            true)
        {
            // A value ending in "/" loses exactly that one character. A blank or missing setting
            // is kept as it is.
            _baseFleetTrackerUrl = ConfigurationManager.AppSettings["FleetTrackerURL"];
            if (!string.IsNullOrWhiteSpace(_baseFleetTrackerUrl) && _baseFleetTrackerUrl.EndsWith("/"))
            {
                _baseFleetTrackerUrl = _baseFleetTrackerUrl.Substring(0, _baseFleetTrackerUrl.Length - 1);
            }

            // The bool payload only records whether the crew vessel-detail tab should be shown on
            // the next Refresh.
            Messenger.Default.Register<bool>(this, "HSEQCrewVesselDetailTab", SetVesselDetailsTab);

            IsCollapseVisible = true;
            _selectetalteFens = new List<string>();

            _twoThreeDView = "Index";

            // Both loads are started without being awaited and finish later. The tolerance list
            // exists as soon as this call returns but may still be empty, and the forecast alerts
            // stay null until their service call completes.
            GetVesselPerformanceGlobalSettings();
            GetForecastAlerts();

            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Ignores parameters meant for other views. The order matters: flags and tab first, then
        /// base.Refresh, then the voyage load, so the tab loaders see the new _navParameter before
        /// any data arrives.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            if (parameter != null &&
                !string.IsNullOrWhiteSpace(parameter.ViewKey) &&
                parameter.ViewKey.Equals("VesselStatusMaxView"))
            {
                // Example: the same identifier arriving twice skips service calls the second time,
                // unless the refresh is automatic.
                if (parameter.SelectedIdenetifier != _selectedId || parameter.IsAutoRefresh)
                {
                    _selectedId = parameter.SelectedIdenetifier;
                    CanMakeServiceCall = true;
                }
                else
                {
                    CanMakeServiceCall = false;
                }
                _navParameter = parameter;
                // HookContext runs before the tab flags are set, so loaders triggered by those
                // flags use the new navigation context.
                HookContext(parameter.NavigationContext);

                // The guard stays on while all five alert flags are forced true, then turns off.
                // The URL is rebuilt only once, later, from the loaded voyages.
                _isInitialising = true;
                IsConsumptionAlertChecked = true;
                IsOffHireAlertChecked = true;
                IsReplicationAlertChecked = true;
                IsSpeedAlertChecked = true;
                IsWeatherAlertChecked = true;
                _isInitialising = false;

                if (_isCrewVesselDetailtab)
                {
                    IsVesselDetailTab = true;
                }
                // No tab index, or index 0, selects port planning.
                if (parameter?.TabIndex == null || parameter?.TabIndex == 0)
                {
                    IsPortPlanningChecked = true;
                }
                if (parameter?.TabIndex == 1)
                {
                    // Set notifies only when the flag changes. The explicit RaisePropertyChanged
                    // runs the crew load even when the flag was already true, and runs the handler
                    // a second time when it was false.
                    IsCrewingchecked = true;
                    RaisePropertyChanged(() => IsCrewingchecked);
                }
                else if (parameter?.TabIndex == 2)
                {
                    // FilterIndex 1 means incoming and 2 means outgoing. Any other value leaves
                    // TransportType unchanged.
                    if (parameter?.FilterIndex == 1)
                    {
                        TransportType = VesselTransportType.Incoming;
                    }
                    else if (parameter?.FilterIndex == 2)
                    {
                        TransportType = VesselTransportType.Outgoing;
                    }
                    // DayFilter and TransportType are set before IsReplicationchecked. If
                    // replication was not yet checked, they trigger no load, and checking it
                    // afterwards loads once with both filters in place.
                    DayFilter = GetDayFilterType(parameter.AdditionalProperty);
                    IsReplicationchecked = true;
                    RaisePropertyChanged(() => IsCrewingchecked);
                }

                base.Refresh(parameter);


                if (CanMakeServiceCall == true)
                {
                    // Any failure of the voyage load is swallowed here. The busy indicator is
                    // always released, and the rest of the refresh still runs.
                    AddIsBusy();
                    try
                    {
                        await GetVoyageLandingPageDetailAsync();
                    }
                    catch (Exception ex) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    _vesselPreviewFilter = new VesselPreviewFilter { SearchText = "%" };

                    // Only an Id parameter narrows the preview filter to one vessel. Every other
                    // parameter type leaves it fleet-wide.
                    if (_navParameter.ParameterType == QueryParameterType.Id)
                    {
                        IsSingleVesselView = true;
                        _vesselPreviewFilter.VesselId = _selectedId;
                    }
                    else
                    {
                        IsSingleVesselView = false;
                        var isEnteringMgmt = false;
                        var isLeftMgmt = false;
                        var isLeavingMgmt = false;
                        var typeId = 0;
                        if (_navParameter != null)
                        {
                            isEnteringMgmt = _navParameter.IsEnteringMgmt;
                            isLeftMgmt = _navParameter.IsLeftMgmt;
                            isLeavingMgmt = _navParameter.IsLeavingMgmt;
                            typeId = _navParameter.TypeId;
                            _selectedId = _navParameter.SelectedIdenetifier;
                        }
                    }
                    // The user's voyage selection is dropped after each service-backed refresh, so
                    // later URL rebuilds start from the full voyage list.
                    _selectetalteFens?.Clear();
                }
            }
        }

        /// <summary>
        /// Needs a row in VoyageList for the delay's vessel, and uses the first match. The
        /// reporting window runs one month before the voyage's FromDate to one month after ToDate,
        /// or one month after FromDate when ToDate is null. IsAutoViewOpen and EventId ask the
        /// reporting module to open that event directly.
        /// </summary>
        private void NavigateToOffHireData(VoyageActivityDelayViewModel selectedItem)
        {
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.EventId))
            {
                if (VoyageList != null && VoyageList.Any(x => x.VES_ID == selectedItem.VesselId))
                {
                    var current = VoyageList.FirstOrDefault(x => x.VES_ID == selectedItem.VesselId);
                    VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
                    {
                        FilterStartDate = current.FromDate?.Date.AddMonths(-1),
                        FilterEndDate = current.ToDate?.Date.AddMonths(1) ?? current.FromDate?.Date.AddMonths(1),
                        VesselDetail = new VesselPreview
                        {
                            Id = current.VES_ID,
                            Name = current.VesselName,
                            VesselBuiltDate = current.VesselBuiltDate
                        },
                        VesselId = current.VES_ID,
                        PosId = current.POS_ID,
                        PlaId = current.PLA_ID,
                        IsAutoViewOpen = true,
                        EventId = selectedItem.EventId,
                    });
                }
            }
        }

        /// <summary>
        /// Unknown, empty or null values all fall to the default branch, which returns null,
        /// meaning no day filter.
        /// </summary>
        private DashboardReplDayFilter? GetDayFilterType(string additionalProperty)
        {
            switch (additionalProperty)
            {
                case "In24Hrs":
                    return DashboardReplDayFilter.In24Hours;
                case "In48Hrs":
                    return DashboardReplDayFilter.In48Hours;
                case "In120Hrs":
                    return DashboardReplDayFilter.In120Hours;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Listens to this instance's own notifications. Each tab loader is started without being
        /// awaited, so its results arrive after the handler returns.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(WebBrowser):
                    if (WebBrowser != null)
                    {
                        // A download handler and a "vwrBroker" script object are attached each
                        // time a non-null browser is assigned. Script in the page can call back
                        // into this instance through that broker.
                        WebBrowser.DownloadHandler = new EvraTo.Framework.Common.Chromium.DownloadHandler();
                       
                        WebBrowser.JavascriptObjectRepository.Register("vwrBroker", new VesselWeatherRoutingBroker(this), true, CefSharp.BindingOptions.DefaultBinder);
                        IsVesselDetailTab = false;
                    }
                    break;
                case nameof(IsPortPlanningChecked):
                    if (IsPortPlanningChecked)
                    {
                        GetPortInfo();
                        IsVesselDetailTab = true;
                    }
                    // TabIndex comes from the base class. It is cleared after each tab switch so a
                    // later Refresh does not reapply the old tab.
                    TabIndex = null;
                    break;
                case nameof(IsCrewingchecked):
                    if (IsCrewingchecked)
                    {
                        GetCrewInfo();
                        IsVesselDetailTab = true;
                    }
                    TabIndex = null;
                    break;
                case nameof(IsReplicationchecked):
                // DayFilter and TransportType share this branch, so changing either while
                // replication is checked reloads replication details.
                case nameof(DayFilter):
                case nameof(TransportType):
                    if (IsReplicationchecked)
                    {
                        GetReplicationInfo();
                        IsVesselDetailTab = true;
                    }
                    TabIndex = null;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Turns the menu type chosen by FindSelectedItemType into the string form the voyage
        /// request expects.
        /// </summary>
        private string GetVesselMenuType()
        {
            var type = FindSelectedItemType();
            var selectedUserMenuType = SharedFunctions.GetSelectedUserMenuType(type);
            return selectedUserMenuType;
        }
        /// <summary>
        /// Checks the side list in priority order. An organisation-menu filter wins first. Then, if
        /// any top-level vessel node is selected or the list is empty, it uses that node's type, or
        /// Technical for an empty list. Then it uses the first group with a selected child, then
        /// the first group with a selected grandchild. With nothing selected it returns
        /// FleetOverview.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            UserMenuItemType menuType;
            if (_navParameter.SideListFilter.SelectedVesselFilter.UserMenuItemType ==
                UserMenuItemType.OrganisationMenu)
            {
                menuType = _navParameter.SideListFilter.SelectedVesselFilter.UserMenuItemType;
            }
            else if (_navParameter.SideListFilter.Vessels.Any(x => x.IsSelected) ||
                     _navParameter.SideListFilter.Vessels.Count == 0)
            {
                if (_navParameter.SideListFilter.Vessels.Count == 0)
                {
                    menuType = UserMenuItemType.Technical;
                }
                else
                {
                    // Several selected top-level nodes resolve to the type of the first one in
                    // list order.
                    menuType = _navParameter.SideListFilter.Vessels.Where(x => x.IsSelected)
                        .Select(s => s.Entity.UserMenuItemType)
                        .First();
                }
            }
            else
            {
                foreach (var vessels in _navParameter.SideListFilter.Vessels)
                {
                    if (vessels.Items.Any(x => x.IsSelected))
                    {
                        menuType = vessels.Entity.UserMenuItemType;
                        return menuType;
                    }
                }

                foreach (var vessels in _navParameter.SideListFilter.Vessels)
                {
                    foreach (var vesselsItem in vessels.Items)
                    {
                        if (vesselsItem.Items != null && vesselsItem.Items.Any(x => x.IsSelected))
                        {
                            menuType = vessels.Entity.UserMenuItemType;
                            return menuType;
                        }
                    }
                }

                menuType = UserMenuItemType.FleetOverview;
            }

            return menuType;
        }
        /// <summary>
        /// Returns the selected filter's identifier as a fleet id, except for organisation menus, a
        /// missing filter or a blank identifier, which all give an empty string.
        /// </summary>
        private string GetFleetId()
        {
            if (_navParameter.SideListFilter.SelectedVesselFilter != null &&
                _navParameter.SideListFilter.SelectedVesselFilter.UserMenuItemType !=
                UserMenuItemType.OrganisationMenu &&
                !string.IsNullOrWhiteSpace(_navParameter.SideListFilter.SelectedVesselFilter.Identifier))
                return _navParameter.SideListFilter.SelectedVesselFilter.Identifier;

            return string.Empty;
        }

        /// <summary>
        /// Voyages are requested for these three rating categories only.
        /// </summary>
        private static List<string> GetVesselRatings()
        {
            return new List<string>
            {
                EnumsHelper.GetKeyValue(VesselRating.Class),
                EnumsHelper.GetKeyValue(VesselRating.LongRange),
                EnumsHelper.GetKeyValue(VesselRating.ShortRange)
            };
        }

        /// <summary>
        /// Builds the request from the side-list selection and clears the current rows. On success
        /// it builds new rows enriched with replication data and forecast alerts, then rebuilds the
        /// tracker URL from them. A failed or empty result leaves VoyageList empty and keeps the
        /// previous URL.
        /// </summary>
        private async Task GetVoyageLandingPageDetailAsync()
        {
            List<VoyageLandingPageDetails> result = null;
            var posIds = new List<string>();
            var currentDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

            if (_navParameter != null)
            {
                _selectedId = _navParameter.SelectedIdenetifier;
                ParameterType = _navParameter.ParameterType;
            }
            // VesselId is sent only when no fleet id applies. Example: an organisation-menu filter
            // gives an empty FleetId, so its identifier travels as VesselId instead.
            var voyageRequest = new VoyageLandingPageRequest
            {
                MenuType = GetVesselMenuType(),
                FleetId = GetFleetId(),
                VesselId = string.IsNullOrWhiteSpace(GetFleetId()) && _navParameter.SideListFilter.SelectedVesselFilter != null
                    ? _navParameter.SideListFilter.SelectedVesselFilter.Identifier
                    : null,
                CurrentDate = currentDate,
                VesselRatings = GetVesselRatings()
            };

            AddIsBusy(); try
            {
                // A failed call leaves result null, which is then handled the same way as an empty
                // result.
                result = await VMService.DataService.SSMarineVoyageReportingAPI.GetVoyageLandingPageDetail(voyageRequest, GetCurrentCancellationToken());
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The collection is created if missing, then emptied and its items cleaned up. The old
            // rows are released even when no new data arrives.
            if (VoyageList == null)
            {
                VoyageList =
                    new SpecialisedObservableCollection<LandingPageVoyageViewModel>(
                        NavigationContext);
            }

            if (VoyageList != null)
            {
                VoyageList.CleanupItems();
                VoyageList.Clear();
            }

            if (result != null && result.Any())
            {
                // Replication details are awaited first, because the loop below reads
                // ReplicationInfo to match each voyage by vessel id.
                await GetReplicationInfo();
                var voyageLandingPageDetailsViewModels = result.Select(obj => new LandingPageVoyageViewModel(obj, NavigationContext)
                {
                    VesselPerformanceTolerances = _vesselPerformanceGlobalSettings
                }).ToList();

                var request = new PosseapassageRequest
                {

                    PosIds = new List<string>(voyageLandingPageDetailsViewModels
                        .Where(x => !string.IsNullOrWhiteSpace(x.POS_ID))
                        .Select(x => x.POS_ID)
                        .Distinct()
                        .ToList())
                };

                List<PosseapassageDetails> seaPassages = null;

                if (posIds != null && posIds.Any())
                {
                    seaPassages =
                        await VMService.DataService.SSMarineVoyageReportingAPI.GetPosSeaPassageList(request, GetCurrentCancellationToken());
                }

                foreach (var voyageLandingPageDetailsViewModel in voyageLandingPageDetailsViewModels)
                {
                    var replicationInfo = ReplicationInfo
                        .FirstOrDefault(x => x.VesId == voyageLandingPageDetailsViewModel.Entity.VES_ID);

                    // The overdue day count is narrowed to short for the summary.
                    if (replicationInfo != null)
                    {
                        voyageLandingPageDetailsViewModel.ReplicationInfo = new ReplicationSummary()
                        {
                            LastReplicatedDate = replicationInfo.LastReplicatedDate,
                            OverdueReplicationDays = (short)replicationInfo.OverdueReplicationDays,
                            TransportDesc = replicationInfo.TransportDesc,
                            VesId = replicationInfo.VesId,
                            VesName = replicationInfo.VesName
                        };
                    }

                    var alertsForVessel =
                        _rolledUpForecastAlerts?.FirstOrDefault(x => x.Imo == voyageLandingPageDetailsViewModel.VesselImoNumber);
                    // Alerts are spaced out before being attached, so the row receives
                    // TrackDistance values that are already adjusted.
                    if (alertsForVessel != null)
                    {
                        SpaceOutAlerts(voyageLandingPageDetailsViewModel, alertsForVessel.RouteForecastAlerts);
                        voyageLandingPageDetailsViewModel.RouteForecastAlerts = alertsForVessel.RouteForecastAlerts;
                    }

                    // Each bad-weather entry is tagged with the voyage's POS_ID.
                    if (voyageLandingPageDetailsViewModel.BadWeatherDetails != null)
                        voyageLandingPageDetailsViewModel.BadWeatherDetails.ForEach(
                            x => x.PosId = voyageLandingPageDetailsViewModel.POS_ID);

                }

                // The new collection replaces the emptied one, so bindings receive a single change
                // notification.
                VoyageList = new SpecialisedObservableCollection<LandingPageVoyageViewModel>(
                    NavigationContext, voyageLandingPageDetailsViewModels);

                // Example: two voyages with IMO numbers A and B give "imoList=A&imoList=B". No
                // voyages gives an empty string.
                var imoList = VoyageList != null && VoyageList.Any() ? string.Join("&", VoyageList.Select(s => "imoList=" + s.VesselImoNumber)) : string.Empty;

                // Unlike VoyageListItemsChanged, this version adds windForceFilter=13 only when
                // weather alerts are off, and appends each other flag only when it is true.
                FleetTrackerURL = _baseFleetTrackerUrl + "/Home/" + _twoThreeDView + "?" + imoList + (!IsWeatherAlertChecked ? "&windForceFilter=13" : string.Empty) + (IsSpeedAlertChecked ? "&isSpeedAlert=true" : string.Empty) + (IsConsumptionAlertChecked ? "&isConsumptionAlert=true" : string.Empty)
                   + (IsOffHireAlertChecked ? "&isOffHireAlert=true" : string.Empty)
                   + (IsReplicationAlertChecked ? "&isReplicationAlert=true" : string.Empty);
            }
        }

        /// <summary>
        /// Groups the flat alert rows by journey, so each vessel voyage becomes one rolled-up
        /// entry. DistanceTravelled is elapsed time as a truncated percentage of journey time: a
        /// journey started 10 days ago and lasting 40 days gives 25. The entries are sorted by
        /// vessel name, then end port.
        /// </summary>
        private async Task GetForecastAlerts()
        {
            var forecastAlerts = await VMService.DataService.RoutingForVesselService.GetAlertData();
            _rolledUpForecastAlerts = forecastAlerts.GroupBy(
                    g => new
                    {
                        g.VesselName,
                        g.Imo,
                        g.StartPortName,
                        g.StartPortCountry,
                        g.JourneyStartDate,
                        g.StartPortCoordinate,
                        g.EndPortName,
                        g.EndPortCountry,
                        g.JourneyCompletedDate,
                        g.EndPortCoordinate,
                        g.VesselDetails
                    })
                .Select(s => new RolledUpForecastAlert
                {
                    VesselName = s.Key.VesselName,
                    Imo = s.Key.Imo,
                    DistanceTravelled =
                        (int)((DateTime.Now - s.Key.JourneyStartDate).TotalSeconds /
                              (s.Key.JourneyCompletedDate - s.Key.JourneyStartDate).TotalSeconds * 100),
                    StartPortName = s.Key.StartPortName,
                    StartPortCountry = s.Key.StartPortCountry,
                    JourneyStartDate = s.Key.JourneyStartDate,
                    StartCoordinate = s.Key.StartPortCoordinate,
                    EndPortName = s.Key.EndPortName,
                    EndPortCountry = s.Key.EndPortCountry,
                    JourneyCompletedDate = s.Key.JourneyCompletedDate,
                    EndCoordinate = s.Key.EndPortCoordinate,
                    WindWarning = GetDTGroupedAlert(s.Select(t => t)),
                    RouteForecastAlerts = GroupByDateTime(s.Select(t => t), s.Key.JourneyStartDate, s.Key.JourneyCompletedDate),
                    VesselDetails = s.Key.VesselDetails,
                })
                .OrderBy(o => o.VesselName)
                .ThenBy(o => o.EndPortName)
                .ToList();

        }


        /// <summary>
        /// Only records the flag. It takes effect on the next Refresh.
        /// </summary>
        private void SetVesselDetailsTab(bool vesselStatus)
        {
            _isCrewVesselDetailtab = vesselStatus;
        }

        /// <summary>
        /// Keeps one warning per WeatherDate, the one with the highest SpeedMS. Example: two
        /// warnings at the same time with 12 and 18 m/s leave only the 18 m/s one.
        /// </summary>
        private List<JourneyRoutesWeather> GroupByDateTime(IEnumerable<RouteForecastAlert> routeForecastAlerts, DateTime journeyStartDate, DateTime journeyCompletedDate)
        {
            var cardinalDirectionGroups = routeForecastAlerts
                .Select(s => s.WeatherWarning)
                .GroupBy(g => g.WeatherDate,
                    (key, gs) => gs
                        .OrderByDescending(o => o.SpeedMS)
                        .First())
                .ToList();
            return cardinalDirectionGroups;
        }

        /// <summary>
        /// Applies the same per-time reduction as GroupByDateTime, then writes one line per
        /// remaining warning, separated by newlines. Example line: "Wind: [F7, 270°] location:
        /// [...]" followed by the time as HH:mm and the day with its full month name.
        /// </summary>
        private string GetDTGroupedAlert(IEnumerable<RouteForecastAlert> routeForecastAlerts)
        {
            var alert = string.Empty;
            var cardinalDirectionGroups = routeForecastAlerts
                .Select(s => s.WeatherWarning)
                .GroupBy(g => g.WeatherDate,
                    (key, gs) => gs
                        .OrderByDescending(o => o.SpeedMS)
                        .First())
                .ToList();

            foreach (var item in cardinalDirectionGroups)
            {
                alert = alert + (!string.IsNullOrWhiteSpace(alert) ? "\n" : string.Empty) + string.Format("Wind: [F{0}, {1}°] location: [{2}] at {3:HH:mm} {3:d MMMM}", item.SpeedBeaufort, item.Direction, item.LocationStr, item.WeatherDate);
            }

            return alert;
        }


        /// <summary>
        /// Alerts closer than one icon step to the previous alert are pushed forward by setting
        /// TrackDistance in metres. Distances are treated as nautical miles, and 1852 converts them
        /// to metres.
        /// </summary>
        private void SpaceOutAlerts(
            LandingPageVoyageViewModel voyageReporting,
            List<JourneyRoutesWeather> routeForecastAlerts)
        {
            if (!routeForecastAlerts.Any())
                return;

            // The route is split into 53 icon steps, truncated. A 5300 nm voyage gives 100 nm per
            // icon.
            var nmIncrementPerIcon = (int)(voyageReporting.TotalDistance / 53);

            var previousDistance = 0;
            foreach (var journeyRoutesWeather in routeForecastAlerts)
            {
                // Example with a 100 nm step and alerts at 30, 80 and 250 nm. The first gets
                // TrackDistance 100 × 1852 and the second 130 × 1852, because the comparison uses
                // the previous alert's original Distance. The third is far enough away and stays
                // as it is.
                if (journeyRoutesWeather.Distance < previousDistance + nmIncrementPerIcon)
                {
                    journeyRoutesWeather.TrackDistance =
                        (previousDistance + nmIncrementPerIcon) * 1852;
                }

                previousDistance = journeyRoutesWeather.Distance;
            }

            //Add DistanceTravelled to present
            if (voyageReporting.TotalDistance < (routeForecastAlerts.Last().Distance +
                                                 voyageReporting.DistanceTravelled + nmIncrementPerIcon))
            {
                // Example: total 5300, last alert at 5000, 300 travelled and a 100 step give 5400,
                // so TotalDistance grows to 5400. A null DistanceTravelled makes the comparison
                // false and leaves the total unchanged.
                voyageReporting.Entity.TotalDistance = routeForecastAlerts.Last().Distance +
                                                       voyageReporting.DistanceTravelled.GetValueOrDefault() +
                                                       nmIncrementPerIcon;
            }
        }

        /// <summary>
        /// The Contains check keeps each IMO number in the selection at most once, and the URL is
        /// rebuilt only when the selection actually changes.
        /// </summary>
        private void VoyageSelected(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            if (!_selectetalteFens.Contains(selectetalteFen.VesselImoNumber))
            {
                _selectetalteFens.Add(selectetalteFen.VesselImoNumber);
                VoyageListItemsChanged();
            }
        }

        /// <summary>
        /// RemoveAll drops every copy of the IMO number, and the URL is rebuilt only when something
        /// was removed.
        /// </summary>
        private void VoyageDeselected(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            if (_selectetalteFens.Contains(selectetalteFen.VesselImoNumber))
            {
                _selectetalteFens.RemoveAll(x => x == selectetalteFen.VesselImoNumber);
                VoyageListItemsChanged();
            }
        }

        /// <summary>
        /// Only notifies the routing service and shows an information message. The voyage list is
        /// not reloaded here.
        /// </summary>
        private void VoyageRefresh(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            VMService.DataService.RoutingForVesselService.JourneyUpdated(selectetalteFen.POS_ID);
            VMService.DialogService.AlertOnUI(MessageType.Info, string.Format(
                "Your route refresh will be processed shortly.\nPlease check back later for updates"));
        }

        /// <summary>
        /// Example: an average speed of 12.3456 knots is sent as 12.35. A null speed is sent as 0.
        /// </summary>
        private void RouteRecalculate(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            FleetTrackerURL = _baseFleetTrackerUrl + "/Home/RoutePlanner?imo=" + selectetalteFen.VesselImoNumber + "&journeyId=" + selectetalteFen.POS_ID
                + "&averageSpeedKts=" + Math.Round((double)selectetalteFen.AverageSpeed.GetValueOrDefault(), 2);
        }

        /// <summary>
        /// Opens voyage reporting for the vessel with a window of 30 days either side of now.
        /// </summary>
        private void NavigateVoyageReporting(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
            {
                FilterStartDate = DateTime.Now.AddDays(-30),
                FilterEndDate = DateTime.Now.AddDays(30),
                VesselDetail = new VesselPreview { Id = selectetalteFen.VES_ID, Name = selectetalteFen.VesselName },
                VesselId = selectetalteFen.VES_ID
            });
        }
        /// <summary>
        /// Requires a vessel id. The window is one month either side of the voyage's dates, and the
        /// view opens directly on the voyage.
        /// </summary>
        private void NavigateVoyageReportingWithAutoOpen(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            if (selectetalteFen != null && !string.IsNullOrWhiteSpace(selectetalteFen.VES_ID))
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
                {
                    FilterStartDate = selectetalteFen.FromDate?.Date.AddMonths(-1),
                    FilterEndDate = selectetalteFen.ToDate?.Date.AddMonths(1) ?? selectetalteFen.FromDate?.Date.AddMonths(1),
                    VesselDetail = new VesselPreview { Id = selectetalteFen.VES_ID, Name = selectetalteFen.VesselName, VesselBuiltDate = selectetalteFen.VesselBuiltDate },
                    VesselId = selectetalteFen.VES_ID,
                    PosId = selectetalteFen.POS_ID,
                    PlaId = selectetalteFen.PLA_ID,
                    IsAutoViewOpen = true
                });
            }
        }

        /// <summary>
        /// Selected IMO numbers win over the full voyage list. If both are empty, the query begins
        /// "?&amp;windForceFilter". Every flag is always written out, for example
        /// "...&amp;isSpeedAlert=true&amp;isConsumptionAlert=false...", and the weather toggle
        /// picks windForceFilter 8 when on and 13 when off.
        /// </summary>
        private void VoyageListItemsChanged()
        {
            var imoList = _selectetalteFens.Any() ? string.Join("&", _selectetalteFens.Select(s => "imoList=" + s)) : (VoyageList != null && VoyageList.Any()) ? string.Join("&", VoyageList.Select(s => "imoList=" + s.VesselImoNumber)) : string.Empty;

            FleetTrackerURL = _baseFleetTrackerUrl + "/Home/" + _twoThreeDView + $"?{imoList}&windForceFilter={(IsWeatherAlertChecked ? 8 : 13)}&isSpeedAlert={(IsSpeedAlertChecked ? "true" : "false")}&isConsumptionAlert={(IsConsumptionAlertChecked ? "true" : "false")}"
                             + $"&isOffHireAlert={(IsOffHireAlertChecked ? "true" : "false")}"
                             + $"&isReplicationAlert={(IsReplicationAlertChecked ? "true" : "false")}";

        }

        /// <summary>
        /// The list is created before the first await, so callers see an empty, non-null list until
        /// the settings arrive. Only cancellation is caught.
        /// </summary>
        private async Task GetVesselPerformanceGlobalSettings()
        {
            _vesselPerformanceGlobalSettings = new List<KeyValuePair<string, int>>();
            try
            {
                var globalSettings = await VMService.UserSessionData.GetGlobalSettings();
                _vesselPerformanceGlobalSettings.Add(
                    new KeyValuePair<string, int>("SpeedToleranceOverCPGreen", globalSettings.SpeedToleranceOverCPGreen));
                _vesselPerformanceGlobalSettings.Add(
                    new KeyValuePair<string, int>("SpeedToleranceUnderCPGreen", globalSettings.SpeedToleranceUnderCPGreen));
                _vesselPerformanceGlobalSettings.Add(
                    new KeyValuePair<string, int>("SpeedToleranceOverCPAmber", globalSettings.SpeedToleranceOverCPAmber));
                _vesselPerformanceGlobalSettings.Add(
                    new KeyValuePair<string, int>("SpeedToleranceUnderCPAmber", globalSettings.SpeedToleranceUnderCPAmber));
                _vesselPerformanceGlobalSettings.Add(
                   new KeyValuePair<string, int>("ConsumptionToleranceOverCPGreen", globalSettings.ConsumptionToleranceOverCPGreen));
                _vesselPerformanceGlobalSettings.Add(
                    new KeyValuePair<string, int>("ConsumptionToleranceUnderCPGreen", globalSettings.ConsumptionToleranceUnderCPGreen));
                _vesselPerformanceGlobalSettings.Add(
                    new KeyValuePair<string, int>("ConsumptionToleranceOverCPAmber", globalSettings.ConsumptionToleranceOverCPAmber));
                _vesselPerformanceGlobalSettings.Add(
                    new KeyValuePair<string, int>("ConsumptionToleranceUnderCPAmber", globalSettings.ConsumptionToleranceUnderCPAmber));

            }
            catch (OperationCanceledException) { }
        }
        /// <summary>
        /// The service flags default to false, and typeId to 0, when no navigation parameter is
        /// set. Any failure is swallowed and leaves Ports as it was.
        /// </summary>
        private async Task GetPortInfo()
        {
            var isEnteringMgmt = false;
            var isLeftMgmt = false;
            var isLeavingMgmt = false;
            var typeId = 0;
            if (_navParameter != null)
            {
                isEnteringMgmt = _navParameter.IsEnteringMgmt;
                isLeftMgmt = _navParameter.IsLeftMgmt;
                isLeavingMgmt = _navParameter.IsLeavingMgmt;
                typeId = _navParameter.TypeId;
                _selectedId = _navParameter.SelectedIdenetifier;
            }
            try
            {
                Ports = await VMService.DataService.SuperintendentDashboardService.GetPortPlanningDetails(typeId,
                    isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedId);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Loads crew rows with the same navigation flags as the port loader.
        /// </summary>
        private async Task GetCrewInfo()
        {
            var isEnteringMgmt = false;
            var isLeftMgmt = false;
            var isLeavingMgmt = false;
            var typeId = 0;

            if (_navParameter != null)
            {
                isEnteringMgmt = _navParameter.IsEnteringMgmt;
                isLeftMgmt = _navParameter.IsLeftMgmt;
                isLeavingMgmt = _navParameter.IsLeavingMgmt;
                typeId = _navParameter.TypeId;
                _selectedId = _navParameter.SelectedIdenetifier;
            }
            try
            {
                CrewInfo = await VMService.DataService.SuperintendentDashboardService.GetActivitiesOverviewCrew(typeId, isEnteringMgmt,
                   isLeftMgmt, isLeavingMgmt, _selectedId);
            }
            catch (Exception ex)
            { }
            foreach (var item in CrewInfo)
            {
                // DaysLeft counts whole days from today to SetEndDate. An end date three days
                // ahead gives 3, and a past date gives a negative value.
                item.DaysLeft = (item.SetEndDate.Value.Date - DateTime.Today.Date).Days;
            }
        }

        /// <summary>
        /// Assigns an empty ReplicationInfo straight away, so the view shows no rows while loading.
        /// It then sends the current day and transport filters for the vessel ids in
        /// _vesselDetails.
        /// </summary>
        private async Task GetReplicationInfo()
        {
            var isEnteringMgmt = false;
            var isLeftMgmt = false;
            var isLeavingMgmt = false;
            var typeId = 0;
            if (_navParameter != null)
            {
                isEnteringMgmt = _navParameter.IsEnteringMgmt;
                isLeftMgmt = _navParameter.IsLeftMgmt;
                isLeavingMgmt = _navParameter.IsLeavingMgmt;
                typeId = _navParameter.TypeId;
                _selectedId = _navParameter.SelectedIdenetifier;
            }

            ReplicationInfo = new SpecialisedObservableCollection<ReplicationDetail>();

            List<ReplicationDetailsForDashboardResponse> result = null;

            if (_vesselDetails == null)
            {
                _vesselDetails = new List<Lookup>();
            }

            // The previous cancellation token is released and a new one created, and the new one
            // is passed to the replication request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var parameter = new ReplicationDetailsForDashboardRequest();
            try
            {
                if (CanMakeServiceCall == true)
                {
                    // Vessel details are refetched only when Refresh allowed service calls.
                    // Otherwise the cached list from the previous call is reused.
                    _vesselDetails = await VMService.DataService.SuperintendentDashboardService.GetDashboardVesselDetail(
                            typeId, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedId);
                }

                // An empty vessel list still sends a request, with an empty VesselIDs list.
                parameter.VesselIDs = (_vesselDetails != null && _vesselDetails.Any()) ? _vesselDetails.Select(x => x.Identifier).ToList() : new List<string>();
                parameter.DayFilter = DayFilter;
                parameter.TranportType = TransportType;

                result = await VMService.DataService.ReplicationCoreAPI.GetReplicationDetailsForDashboard(parameter, token);
            }
            catch (Exception ex) { }

            if (result != null && result.Any())
            {
                // A missing LastReplicatedDate becomes DateTime.MinValue and a missing overdue
                // count becomes 0. Rows are ordered from most to fewest overdue days.
                ReplicationInfo.AddRange(result.Select(x =>
                  new ReplicationDetail
                  {
                      LastReplicatedDate = x.LastReplicatedDate ?? DateTime.MinValue,
                      OverdueReplicationDays = x.OverdueReplicationDays ?? 0,
                      TransportDesc = x.TransportDesc,
                      VesId = x.Ves_Id,
                      VesName = x.Ves_Name
                  }).OrderByDescending(y => y.OverdueReplicationDays).ToList());

                try
                {
                    if (_vesselDetails != null && _vesselDetails.Any())
                    {
                        // The fleet name for each row is the Description of the vessel detail with
                        // the same identifier.
                        ReplicationInfo.ToList().ForEach(x => x.TechFleetName =
                                   _vesselDetails.FirstOrDefault(z => z.Identifier.Equals(x.VesId)).Description);
                    }
                }
                catch (Exception ex) { }

            }
        }

        /// <summary>
        /// Flips visibility and sets the matching grid-length text: "*" fills the remaining space,
        /// "Auto" sizes to content.
        /// </summary>
        private void CollapseSide()
        {
            IsCollapseVisible = !IsCollapseVisible;
            IsCollapsed = IsCollapseVisible ? "*" : "Auto";
        }
        /// <summary>
        /// Dispatcher.Invoke runs the navigation on the UI thread and blocks the caller until it
        /// finishes.
        /// </summary>
        public void NavigateVesselDashboard(string vesselId)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                VMService.ModuleNavigationService.Home.NavigateVesselOverview(vesselId);
            });
        }

        public void NavigateVesselDetails(string vesselId)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId);
            });
        }

        /// <summary>
        /// Runs on the UI thread with a window of 30 days either side of now, matching the
        /// command-based overload.
        /// </summary>
        public void NavigateVoyageReporting(string vesselId, string vesselName)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
                {
                    FilterStartDate = DateTime.Now.AddDays(-30),
                    FilterEndDate = DateTime.Now.AddDays(30),
                    VesselDetail = new VesselPreview { Id = vesselId, Name = vesselName },
                    VesselId = vesselId
                });
            });
        }

        public override void Cleanup()
        {
            // Unsubscribing first means the setters below no longer reach OnPropertyChanged, so
            // nulling the browser or the lists starts no load.
            Messenger.Default.Unregister(this, "HSEQCrewVesselDetailTab", new Action<bool>(SetVesselDetailsTab));
            PropertyChanged -= OnPropertyChanged;

            if (_vesselDetails != null)
            {
                _vesselDetails.Clear();
                _vesselDetails = null;
            }
            if (_vesselPreviewFilter != null)
            {
                _vesselPreviewFilter = null;
            }

            if (_vesselPerformanceGlobalSettings != null)
            {
                _vesselPerformanceGlobalSettings.Clear();
                _vesselPerformanceGlobalSettings = null;
            }

            if (_rolledUpForecastAlerts != null)
            {
                _rolledUpForecastAlerts.Clear();
                _rolledUpForecastAlerts = null;
            }

            if (_selectetalteFens != null)
            {
                _selectetalteFens.Clear();
                _selectetalteFens = null;
            }

            if (VoyageList != null)
            {
                // Both SpecialisedObservableCollection instances get Cleanup before being dropped,
                // while the plain lists are only cleared.
                VoyageList.Cleanup();
                VoyageList = null;
            }
            if (Ports != null)
            {
                Ports.Clear();
                Ports = null;
            }
            if (CrewInfo != null)
            {
                CrewInfo.Clear();
                CrewInfo = null;
            }
            if (ReplicationInfo != null)
            {
                ReplicationInfo.Cleanup();
                ReplicationInfo = null;
            }

            _navParameter = null;
            WebBrowser = null;
            _collapseSideCommand = null;
            _voyageSelectedCommand = null;
            _voyageDeselectedCommand = null;
            _voyageRefreshRequest = null;
            _routeRecalculateRequest = null;
            _navigateVoyageReportingCommand = null;
            _navigateVoyageReportingWithAutoOpenCommand = null;
            base.Cleanup();
        }
    }
}
