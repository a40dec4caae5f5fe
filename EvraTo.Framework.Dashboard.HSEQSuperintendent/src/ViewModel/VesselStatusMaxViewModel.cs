/*
 * Backs the maximised vessel status tile. Refresh reads the side-list selection and loads voyage
 * landing rows. It merges each vessel's replication status, forecast wind alerts and bad-weather
 * entries into VoyageList. The alert flags, the picked IMO numbers and the view chosen by
 * IsDimensionsChecked are folded into FleetTrackerURL, which the embedded CefSharp browser shows;
 * the browser gets a script-callable broker once WebBrowser is assigned. Tab flags start port,
 * crew or replication loads through the PropertyChanged handler, and relay commands open voyage
 * reporting, crew, purchasing, inspection and vessel screens. Global settings and forecast alerts
 * are fetched at construction and reused by later refreshes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using CefSharp;
using CefSharp.Wpf;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Sdcontracts.Custom;
using Sdcontracts.Custom.Activities;
using Sdcontracts.Custom.VesselStatus;
using Sdcontracts.DtoClasses;
using Sdcontracts.Enums.Common;

using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using VoyageLandingPageDetailsViewModel = EvraTo.Framework.Common.Module.ViewModel.Voyage.VoyageLandingPageDetailsViewModel;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel
{
    /// <summary>
    /// The VesselStatusMaxViewModel containing the max view of VesselStatus page
    /// </summary>
    internal class VesselStatusMaxViewModel : TileViewModel, IVesselWeatherRoutingViewModel
    {
        #region Member Variable

        /// <summary>
        /// Vessel lookups for the current side-list selection. GetReplicationInfo refetches them
        /// only when CanMakeServiceCall is set and otherwise reuses them. Their Identifier values
        /// become the replication request's vessel ids, and their Description fills each
        /// replication row's TechFleetName.
        /// </summary>
        private List<Lookup> _vesselDetails;
        /// <summary>
        /// True only while Refresh resets the six alert flags. During that time the flag setters
        /// skip rebuilding FleetTrackerURL, so the URL is not rebuilt once per flag before the new
        /// voyages are loaded.
        /// </summary>
        private bool _isInitialising;
        /// <summary>
        /// The last parameter that reached the body of Refresh. The port, crew, replication and
        /// vessel-id loaders read its management-state flags, TypeId and SelectedFilterId from
        /// here. The menu-type and fleet-id helpers read its side-list filter.
        /// </summary>
        private DashboardContentParameters _navParameter;
        private VesselPreviewFilter _vesselPreviewFilter;
        /// <summary>
        /// FleetTrackerURL app setting with one trailing slash removed, so that appending "/Home/"
        /// yields a single separator.
        /// </summary>
        private string _baseFleetTrackerUrl;
        /// <summary>
        /// Eight named speed and consumption tolerances from the user's global settings. Each
        /// voyage row built in GetVoyageLandingPageDetailAsync is given this list.
        /// </summary>
        private List<KeyValuePair<string, int>> _vesselPerformanceGlobalSettings;
        /// <summary>
        /// Forecast alert records grouped into one entry per vessel journey, sorted by vessel name
        /// and then end port. Voyage rows are matched to an entry by IMO number.
        /// </summary>
        private List<RolledUpForecastAlert> _rolledUpForecastAlerts;
        /// <summary>
        /// IMO numbers of the voyages picked in the list, held without duplicates. When it is
        /// non-empty it replaces the full voyage list in the tracker URL query. Refresh empties it
        /// after each load.
        /// </summary>
        private List<string> _selectetalteFens;
        /// <summary>
        /// Path segment placed after "/Home/" in the tracker URL: "Index" by default and "Globe"
        /// while IsDimensionsChecked is true.
        /// </summary>
        private string _twoThreeDView;
        /// <summary>
        /// Last value received on the "MarineCrewVesselDetailTab" message. Refresh turns
        /// IsVesselDetailTab on when this is true but never turns it off.
        /// </summary>
        private bool _isCrewVesselDetailtab;
        private DashboardReplDayFilter? _dayFilter;
        private VesselTransportType? _transportType;
        private bool _isVesselDetailTab;
        private IWpfWebBrowser _webBrowser;
        private string _fleetTrackerURL;
        private SpecialisedObservableCollection<VoyageLandingPageDetailsViewModel> _voyageList;
        private bool _isSingleVesselView;
        private bool _isPortPlanningChecked;
        private bool _isCrewingChecked;
        private bool _isReplicationChecked;
        private List<PortPlanningDetails> _ports;
        private List<CrewDetails> _crewInfo;
        private SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Dashboards.Superintendent.ReplicationDetail> _replicationInfo;
        private bool _isCollapseVisible;
        private string _isCollapsed;
        private bool _isWeatherAlertChecked;
        private bool _isSpeedAlertChecked;
        private bool _isConsumptionAlertChecked;
        private bool _isOffHireAlertChecked;
        private bool _isReplicationAlertChecked;
        private bool _isAisDifferenceChecked;
        private bool _isDimensionsChecked;
        private RelayCommand<VoyageActivityDelayViewModel> _offHireDataClickCommand;
        private RelayCommand _collapseSideCommand;
        private RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel> _voyageSelectedCommand;
        private RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel> _voyageDeselectedCommand;
        private RelayCommand<InspectionsDueSummary> _navigateToInspectionCommand;
        private RelayCommand<CrewDetails> _navigateToCrewCommand;
        private RelayCommand<PurchaseOrderStatusDetails> _navigateToOrderCommand;
        private RelayCommand<string> _vesselDetailsCommand;
        private RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel> _navigateVoyageReportingCommand;
        private RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel> _navigateVoyageReportingWithAutoOpenCommand;
        private RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel> _navigatePositionListCommand;

        /// <summary>
        /// The currently selected filter id.
        /// </summary>
        public string _selectedId = string.Empty;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether Flag to check to make service call
        /// </summary>
        public bool CanMakeServiceCall { get; set; }

        /// <summary>
        /// Gets or Sets Day Filter
        /// </summary>
        public DashboardReplDayFilter? DayFilter
        {
            get
            {
                return this._dayFilter;
            }

            set
            {
                this.Set(() => this.DayFilter, ref this._dayFilter, value);
            }
        }

        /// <summary>
        /// Gets or Sets Transport Type
        /// </summary>
        public VesselTransportType? TransportType
        {
            get
            {
                return this._transportType;
            }

            set
            {
                this.Set(() => this.TransportType, ref this._transportType, value);
            }
        }

        /// <summary>
        /// Gets or Sets Crew detail Tab
        /// </summary>
        public bool IsVesselDetailTab
        {
            get
            {
                return this._isVesselDetailTab;
            }

            set
            {
                this.Set(() => this.IsVesselDetailTab, ref this._isVesselDetailTab, value);
            }
        }

        /// <summary>
        /// Gets or sets the webbrowser intiance.
        /// </summary>
        public IWpfWebBrowser WebBrowser
        {
            get
            {
                return this._webBrowser;
            }

            set
            {
                this.Set(() => this.WebBrowser, ref this._webBrowser, value);
            }
        }

        /// <summary>
        /// Gets or sets the Fleet Tracker URL.
        /// </summary>
        public string FleetTrackerURL
        {
            get
            {
                return this._fleetTrackerURL;
            }

            set
            {
                this.Set(() => this.FleetTrackerURL, ref this._fleetTrackerURL, value);
            }
        }

        /// <summary>
        /// Gets or sets the voyages.
        /// </summary>
        public SpecialisedObservableCollection<VoyageLandingPageDetailsViewModel> VoyageList
        {
            get
            {
                return this._voyageList;
            }

            set
            {
                this.Set(() => this.VoyageList, ref this._voyageList, value);
            }
        }

        /// <summary>
        /// IsSinlgeVesselView
        /// </summary>
        public bool IsSingleVesselView
        {
            get { return _isSingleVesselView; }
            // Refresh sets this true for a vessel-type selection and false for any other
            // selection, and only when a service call is made.
            set { this.Set(ref _isSingleVesselView, value, "IsSingleVesselView"); }
        }

        /// <summary>
        /// PortPlanning Tab
        /// </summary>
        public bool IsPortPlanningChecked
        {
            get
            {
                return this._isPortPlanningChecked;
            }

            set
            {
                this.Set(() => this.IsPortPlanningChecked, ref this._isPortPlanningChecked, value);
            }
        }

        /// <summary>
        /// Crewing Tab
        /// </summary>
        public bool IsCrewingchecked
        {
            get
            {
                return this._isCrewingChecked;
            }

            set
            {
                this.Set(() => this.IsCrewingchecked, ref this._isCrewingChecked, value);
            }
        }

        /// <summary>
        /// Replication Tab
        /// </summary>
        public bool IsReplicationchecked
        {
            get
            {
                return this._isReplicationChecked;
            }

            set
            {
                this.Set(() => this.IsReplicationchecked, ref this._isReplicationChecked, value);
            }
        }

        /// <summary>
        /// Ports Port Planning Data 
        /// </summary>
        public List<PortPlanningDetails> Ports
        {
            get
            {
                return this._ports;
            }

            set
            {
                this.Set(ref this._ports, value, "Ports");
            }
        }

        /// <summary>
        /// Crew Info Data
        /// </summary>
        public List<CrewDetails> CrewInfo
        {
            get
            {
                return this._crewInfo;
            }

            set
            {
                this.Set(ref this._crewInfo, value, "CrewInfo");
            }
        }

        /// <summary>
        /// Gets or Sets ReplicationInfo
        /// </summary>
        public SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Dashboards.Superintendent.ReplicationDetail> ReplicationInfo
        {
            get
            {
                return this._replicationInfo;
            }

            set
            {
                this.Set(() => this.ReplicationInfo, ref this._replicationInfo, value);
            }
        }

        /// <summary>
        /// Gets or Sets IsCollapseVisible
        /// </summary>
        public bool IsCollapseVisible
        {
            get
            {
                return this._isCollapseVisible;
            }

            set
            {
                this.Set(() => this.IsCollapseVisible, ref this._isCollapseVisible, value);
            }
        }

        /// <summary>
        /// Gets or Sets IsCollapsed
        /// </summary>
        public string IsCollapsed
        {
            get
            {
                return this._isCollapsed;
            }

            set
            {
                this.Set(() => this.IsCollapsed, ref this._isCollapsed, value);
            }
        }

        /// <summary>
        /// Gets or Sets IsWeatherAlertChecked
        /// </summary>
        public bool IsWeatherAlertChecked
        {
            get
            {
                return this._isWeatherAlertChecked;
            }

            set
            {
                this.Set(() => this.IsWeatherAlertChecked, ref this._isWeatherAlertChecked, value);
                // Every alert flag setter rebuilds FleetTrackerURL at once through
                // VoyageListItemsChanged unless Refresh is resetting the flags. The weather flag
                // controls windForceFilter: 8 when it is on and 13 when it is off.
                if (!_isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsSpeedAlertChecked
        /// </summary>
        public bool IsSpeedAlertChecked
        {
            get
            {
                return this._isSpeedAlertChecked;
            }

            set
            {
                this.Set(() => this.IsSpeedAlertChecked, ref this._isSpeedAlertChecked, value);
                // Appears in the rebuilt URL as isSpeedAlert=true or isSpeedAlert=false.
                if (!this._isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsConsumptionAlertChecked
        /// </summary>
        public bool IsConsumptionAlertChecked
        {
            get
            {
                return this._isConsumptionAlertChecked;
            }

            set
            {
                this.Set(() => this.IsConsumptionAlertChecked, ref this._isConsumptionAlertChecked, value);
                // Appears in the rebuilt URL as isConsumptionAlert=true or
                // isConsumptionAlert=false.
                if (!this._isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsOffHireAlertChecked
        /// </summary>
        public bool IsOffHireAlertChecked
        {
            get
            {
                return this._isOffHireAlertChecked;
            }

            set
            {
                this.Set(() => this.IsOffHireAlertChecked, ref this._isOffHireAlertChecked, value);
                // Appears in the rebuilt URL as isOffHireAlert=true or isOffHireAlert=false.
                if (!this._isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsReplicationAlertChecked
        /// </summary>
        public bool IsReplicationAlertChecked
        {
            get
            {
                return this._isReplicationAlertChecked;
            }

            set
            {
                this.Set(() => this.IsReplicationAlertChecked, ref this._isReplicationAlertChecked, value);
                // Appears in the rebuilt URL as isReplicationAlert=true or
                // isReplicationAlert=false.
                if (!this._isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsAisDifferenceChecked
        /// </summary>
        public bool IsAisDifferenceChecked
        {
            get
            {
                return this._isAisDifferenceChecked;
            }

            set
            {
                this.Set(() => this.IsAisDifferenceChecked, ref this._isAisDifferenceChecked, value);
                if (!this._isInitialising)
                {
                    VoyageListItemsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsDimensionsChecked
        /// </summary>
        public bool IsDimensionsChecked
        {
            get
            {
                return this._isDimensionsChecked;
            }

            set
            {
                this.Set(() => this.IsDimensionsChecked, ref this._isDimensionsChecked, value);
                // Unlike the alert flags, this setter rebuilds the URL without checking
                // _isInitialising, and Refresh does not reset it. For example, true gives a base
                // followed by "/Home/Globe?imoList=..." and false gives "/Home/Index?imoList=...".
                this._twoThreeDView = value ? "Globe" : "Index";
                VoyageListItemsChanged();
            }
        }

        /// <summary>
        /// Gets the Click Command for OffHireClick
        /// This click has a Parameter of type VoyageActivityDelayViewModel
        /// </summary>
        public RelayCommand<VoyageActivityDelayViewModel> OffHireDataClickCommand
        {
            get
            {
                // Each command is built on its first read and then cached. Cleanup nulls most of
                // these caches, so a later read builds a new command bound to the same handler.
                return this._offHireDataClickCommand ?? (this._offHireDataClickCommand = new RelayCommand<VoyageActivityDelayViewModel>(this.NavigateToOffHireData));
            }
        }

        /// <summary>
        /// Gets the Click Command for CollapseSideClick
        /// </summary>
        public RelayCommand CollapseSideCommand
        {
            get
            {
                return this._collapseSideCommand ?? (this._collapseSideCommand = new RelayCommand(this.CollapseSide));
            }
        }

        /// <summary>
        /// Gets or sets the Voyage Selected Command.
        /// </summary>
        public RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel> VoyageSelectedCommand
        {
            get
            {
                return _voyageSelectedCommand ?? (_voyageSelectedCommand = new RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel>(VoyageSelected));
            }
        }

        /// <summary>
        /// Gets or sets the Voyage Deselected Command.
        /// </summary>
        public RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel> VoyageDeselectedCommand
        {
            get
            {
                return _voyageDeselectedCommand ?? (_voyageDeselectedCommand = new RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel>(VoyageDeselected));
            }
        }

        /// <summary>
        /// Gets the Click Command for Inspection Navigation
        /// This click has a Parameter of type InspectionDueSummary
        /// </summary>
        public RelayCommand<InspectionsDueSummary> NavigateToInspectionCommand
        {
            get
            {
                return this._navigateToInspectionCommand ?? (this._navigateToInspectionCommand = new RelayCommand<InspectionsDueSummary>(this.NavigateToInspection));
            }
        }

        /// <summary>
        /// Gets the Click Command for Crew Navigation
        /// This click has a Parameter of type CrewDetails
        /// </summary>
        public RelayCommand<CrewDetails> NavigateToCrewCommand
        {
            get
            {
                return this._navigateToCrewCommand ?? (this._navigateToCrewCommand = new RelayCommand<CrewDetails>(this.NavigateToCrew));
            }
        }

        /// <summary>
        /// Gets the Click Command for Purchase Navigation
        /// This click has a Parameter of type PurchaseOrderStatusDetails
        /// </summary>
        public RelayCommand<PurchaseOrderStatusDetails> NavigateToOrderCommand
        {
            get
            {
                return this._navigateToOrderCommand ?? (this._navigateToOrderCommand = new RelayCommand<PurchaseOrderStatusDetails>(this.NavigateToOrder));
            }
        }

        /// <summary>
        /// Gets the Click Command for Vessel Details Navigation
        /// This click has a Parameter of type string
        /// </summary>
        public RelayCommand<string> VesselDetailsCommand
        {
            get
            {
                return this._vesselDetailsCommand ?? (this._vesselDetailsCommand = new RelayCommand<string>(this.NavigateVesselDetails));
            }
        }

        /// <summary>
        /// Gets the Command for Voyage Report Navigation
        /// This click has a Parameter of type VoyageLandingPageDetailsViewModel
        /// </summary>
        public RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel> NavigateVoyageReportingCommand
        {
            get
            {
                return this._navigateVoyageReportingCommand ?? (this._navigateVoyageReportingCommand = new RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel>(this.NavigateVoyageReport));
            }
        }

        /// <summary>
        /// Gets the Command for Voyage Report Navigation with AutoOpen
        /// This click has a Parameter of type VoyageLandingPageDetailsViewModel
        /// </summary>
        public RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel> NavigateVoyageReportingWithAutoOpenCommand
        {
            get
            {
                return this._navigateVoyageReportingWithAutoOpenCommand ?? (this._navigateVoyageReportingWithAutoOpenCommand = new RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel>(this.NavigateVoyageReportWithAutoOpen));
            }
        }

        /// <summary>
        /// Gets the Position List Command.
        /// </summary>
        public RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel> NavigatePositionListCommand
        {
            get
            {
                return this._navigatePositionListCommand ?? (this._navigatePositionListCommand = new RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel>(this.NavigatePositionList));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the VesselStatusMaxViewModel class
        /// This method will initialize the event handlers
        /// </summary>
        /// <param name="eventAggregator">Prism Event Aggregator</param>
        public VesselStatusMaxViewModel(Microsoft.Practices.Prism.PubSubEvents.IEventAggregator eventAggregator)
            : base(eventAggregator, "MarineSuperintendentVesselStatusMaxView", true)
        {
            // The FleetTrackerURL app setting must be present, because the trailing-slash check
            // below calls EndsWith on the value read here.
            this._baseFleetTrackerUrl = ConfigurationManager.AppSettings["FleetTrackerURL"];

            // The flag arrives through the MVVM Light messenger and is only stored; Refresh
            // applies it. Cleanup removes this registration.
            Messenger.Default.Register<bool>(this, "MarineCrewVesselDetailTab", this.SetVesselDetailsTab); 

            // Only a single trailing slash is removed: "x/" becomes "x", while "x//" becomes "x/".
            if (this._baseFleetTrackerUrl.EndsWith("/"))
            {
                this._baseFleetTrackerUrl = this._baseFleetTrackerUrl.Substring(0, this._baseFleetTrackerUrl.Length - 1);
            }

            // The side panel starts expanded. IsCollapsed stays null until CollapseSide first
            // runs.
            this.IsCollapseVisible = true;
            this._selectetalteFens = new List<string>();
            this._twoThreeDView = "Index";
            // Both loads start without being awaited, so the constructor returns before the
            // settings and alerts arrive. Rows built earlier get the tolerance list while it is
            // still empty, and they find no forecast alerts because _rolledUpForecastAlerts is
            // still null.
            this.GetVesselPerformanceGlobalSettings();
            this.GetForecastAlerts();

            // Reacts to WebBrowser and tab-flag changes raised by this view model. Cleanup
            // detaches it.
            this.PropertyChanged += this.OnPropertyChanged;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Invoked whenever Dashboard Page is refreshed, will call dashboard api for verdict.
        /// </summary>
        /// <param name="parameter">Selected key type and unique id for which content needs to be fetched. 
        /// containts selected item type and id from side list</param>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            // A null parameter, or one without IsAlwaysRefresh, leaves every piece of state
            // unchanged.
            if (parameter != null && parameter.IsAlwaysRefresh)
            {
                // A service call is allowed when the selection differs from the one last loaded or
                // when the refresh is automatic. Revisiting the same selection keeps the loaded
                // data, but the flags and tabs below are still reset.
                if (parameter.SelectedFilterId != this._selectedId || parameter.IsAutoRefresh)
                {
                    this._selectedId = parameter.SelectedFilterId;
                    this.CanMakeServiceCall = true;
                }
                else
                {
                    this.CanMakeServiceCall = false;
                }

                if (_isCrewVesselDetailtab)
                    this.IsVesselDetailTab = true;

               
                // Flags are reset while _isInitialising is true so their setters skip six URL
                // rebuilds. The URL is built once when the voyages load.
                this._isInitialising = true;
                IsConsumptionAlertChecked = true;
                IsOffHireAlertChecked = true;
                IsReplicationAlertChecked = true;
                IsAisDifferenceChecked = true;
                IsSpeedAlertChecked = true;
                IsWeatherAlertChecked = true;
                this._isInitialising = false;

                // Stored before the tab flags and loads below because the tab handlers and every
                // loader read the selection from this field.
                this._navParameter = parameter;

                // A missing or zero TabIndex opens port planning, 1 opens crewing and 2 opens
                // replication. MVVM Light's Set raises no change when the value is unchanged, so a
                // tab that is already checked is not reloaded here.
                if (!parameter.TabIndex.HasValue || parameter.TabIndex == 0)
                {
                    this.IsPortPlanningChecked = true;
                }
                if (parameter?.TabIndex == 1)
                {
                    this.IsCrewingchecked = true;
                }
                if (parameter?.TabIndex == 2)
                {
                    this.IsReplicationchecked = true;
                }

                // Landing rows load first. The vessel preview filter is built afterwards and is
                // not used by that load.
                if (this.CanMakeServiceCall)
                {
                    this.AddIsBusy();
                    try
                    {
                        await this.GetVoyageLandingPageDetailAsync();
                    }
                    catch (Exception ex)
                    {

                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    // The preview filter pairs "%" as search text with either the single vessel id
                    // or the expanded id list. It is only stored here.
                    this._vesselPreviewFilter = new VesselPreviewFilter { SearchText = "%" };
                    // A vessel selection uses the selected id directly. Any other selection asks
                    // the superintendent service to expand it into vessel ids using TypeId and the
                    // three management-state flags.
                    if (parameter.ParameterType == QueryParameterType.Vessel)
                    {
                        this.IsSingleVesselView = true;
                        this._vesselPreviewFilter.VesselId = this._selectedId;
                    }
                    else
                    {
                        bool isEnteringMgmt = false;
                        bool isLeftMgmt = false;
                        bool isLeavingMgmt = false;
                        int typeId = 0;
                        if (this._navParameter != null)
                        {
                            isEnteringMgmt = this._navParameter.IsEnteringMgmt;
                            isLeftMgmt = this._navParameter.IsLeftMgmt;
                            isLeavingMgmt = this._navParameter.IsLeavingMgmt;
                            typeId = this._navParameter.TypeId;
                            this._selectedId = this._navParameter.SelectedFilterId;
                        }

                        this.IsSingleVesselView = false;
                        this._vesselPreviewFilter.VesselIds = await this.VMService.DataService.SuperintendentDashboardService.GetVesselIds(typeId, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, this._selectedId);
                    }

                    // Picks from the previous selection are discarded. The URL built during the
                    // load already used the full voyage list.
                    if (this._selectetalteFens != null)
                    {
                        this._selectetalteFens.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Navigates to Vessel position Reporting
        /// </summary>
        private void NavigateToOffHireData(VoyageActivityDelayViewModel selectedItem)
        {
            // Needs an event id and a voyage row for the same vessel; otherwise nothing happens.
            // The first row for that vessel supplies the dates, POS_ID and PLA_ID.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.EventId))
            {
                if (this.VoyageList != null && this.VoyageList.Any(x => x.VES_ID == selectedItem.VesselId))
                {
                    var vesselDetails = this.VoyageList.FirstOrDefault(x => x.VES_ID == selectedItem.VesselId);

                    // The filter runs from one month before FromDate to one month after ToDate,
                    // with times dropped; when ToDate is missing it ends one month after FromDate,
                    // and both ends are null without FromDate. For example, a voyage from day 10
                    // of one month to day 5 of the next becomes day 10 of the previous month
                    // through day 5 two months later. EventId is sent together with
                    // IsAutoViewOpen.
                    var filterParams = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter
                    {
                        FilterStartDate = vesselDetails.FromDate == null ? null : vesselDetails.FromDate.Value.Date.AddMonths(-1),
                        FilterEndDate = vesselDetails.ToDate == null ? (vesselDetails.FromDate == null ? null : vesselDetails.FromDate.Value.Date.AddMonths(1)) : vesselDetails.ToDate.Value.Date.AddMonths(1),
                        VesselDetail = new VesselPreview
                        {
                            Id = vesselDetails.VES_ID,
                            Name = vesselDetails.VesselName,
                            VesselBuiltDate = vesselDetails.VesselBuiltDate
                        },
                        VesselId = vesselDetails.VES_ID,
                        PosId = vesselDetails.POS_ID,
                        PlaId = vesselDetails.PLA_ID,
                        IsAutoViewOpen = true,
                        EventId = selectedItem.EventId,
                    };
                    this.VMService.ModuleNavigationService.VoyageReporting.NavigateStart(filterParams);
                }
            }
        }

        /// <summary>
        /// Only stores the messenger flag and raises no change. Refresh copies it into
        /// IsVesselDetailTab.
        /// </summary>
        private void SetVesselDetailsTab(bool vesselStatus)
        {
            _isCrewVesselDetailtab = vesselStatus;
        }

        #endregion

        #region Private Method

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "WebBrowser":
                    // Runs each time a new browser instance is assigned. It attaches a download
                    // handler and exposes a VesselWeatherRoutingBroker wrapping this view model to
                    // page script under the name "vwrBroker". The broker is registered for
                    // asynchronous calls through the true argument.
                    if (this.WebBrowser != null)
                    {
                        this.WebBrowser.DownloadHandler = new DownloadHandler();
                        this.WebBrowser.JavascriptObjectRepository.Register("vwrBroker", new VesselWeatherRoutingBroker(this), true, BindingOptions.DefaultBinder);
                    }
                    break;
                // Only a switch to true starts a load. That load is not awaited, so the handler
                // returns before the data arrives. The base TabIndex is cleared on every change of
                // a tab flag.
                case "IsPortPlanningChecked":
                    if (IsPortPlanningChecked) GetPortInfo();
                    this.TabIndex = null;
                    break;
                case "IsCrewingchecked":
                    if (IsCrewingchecked) GetCrewInfo();
                    this.TabIndex = null;
                    break;
                case "IsReplicationchecked":
                    if (IsReplicationchecked) GetReplicationInfo();
                    this.TabIndex = null;
                    break;

            }
        }

        /// <summary>
        /// Turns the selected side-list entry's menu item type into the string sent as MenuType in
        /// the landing page request, using the shared helper.
        /// </summary>
        private string GetVesselMenuType()
        {
            UserMenuItemType menuType = this.FindSelectedItemType();
            string retMenu = SharedFunctions.GetSelectedUserMenuType(menuType);
            return retMenu;
        }

        /// <summary>
        /// Needs _navParameter and its side-list filter to be set. The checks run in this order: a
        /// vessel-type selected filter; an empty vessel tree, which yields Company; the first
        /// selected top-level node; the first top-level node with a selected child; the first
        /// top-level node with a selected grandchild; otherwise none.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            UserMenuItemType typeId;

            if (_navParameter.SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                typeId = _navParameter.SideListFilter.SelectedVesselFilter.UserMenuItemType;
            }
            else
            {
                // The first selected top-level node wins even when deeper nodes are also selected.
                if (_navParameter.SideListFilter.Vessels.Any(x => x.IsSelected) || _navParameter.SideListFilter.Vessels.Count == 0)
                {
                    if (_navParameter.SideListFilter.Vessels.Count == 0)
                    {
                        typeId = UserMenuItemType.Company;
                    }
                    else
                    {
                        typeId = _navParameter.SideListFilter.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                    }
                }
                else
                {
                    // Reached only when no top-level node is selected. Children are searched
                    // before grandchildren, and a hit at either depth reports the owning top-level
                    // node's type.
                    foreach (var vesselParent in _navParameter.SideListFilter.Vessels)
                    {
                        if (vesselParent.Items.Any(x => x.IsSelected))
                        {
                            typeId = vesselParent.Entity.UserMenuItemType;
                            return typeId;
                        }
                    }

                    foreach (var vesselParent in _navParameter.SideListFilter.Vessels)
                    {
                        foreach (var vesselchild in vesselParent.Items)
                        {
                            if (vesselchild.Items != null && vesselchild.Items.Any(x => x.IsSelected))
                            {
                                typeId = vesselParent.Entity.UserMenuItemType;
                                return typeId;
                            }
                        }
                    }

                    // No selection was found at any depth.
                    typeId = UserMenuItemType.none;
                }
            }

            return typeId;
        }

        /// <summary>
        /// A fleet or other non-vessel filter with identifier X yields X. A vessel filter, a
        /// missing filter or a blank identifier yields an empty string.
        /// </summary>
        private string GetFleetId()
        {
            if (_navParameter.SideListFilter.SelectedVesselFilter != null 
                && _navParameter.SideListFilter.SelectedVesselFilter.UserMenuItemType != UserMenuItemType.Vessel
                && !string.IsNullOrWhiteSpace(_navParameter.SideListFilter.SelectedVesselFilter.Identifier))
            {
                return _navParameter.SideListFilter.SelectedVesselFilter.Identifier;
            }

            return string.Empty;
        }

        /// <summary>
        /// Rating keys in the order triple, twin, single. They are sent with every landing page
        /// request.
        /// </summary>
        private static List<string> GetVesselRatings()
        {
            return new List<string>
                    {
                        VesselRating.Triple.GetKeyValue(),
                        VesselRating.Twin.GetKeyValue(),
                        VesselRating.Single.GetKeyValue(),
                    };
        }

        /// <summary>
        /// Loads landing rows for the current selection and rebuilds VoyageList from them,
        /// attaching replication, forecast and bad-weather data to each row. It then rebuilds
        /// FleetTrackerURL in its own format.
        /// </summary>
        private async Task GetVoyageLandingPageDetailAsync()
        {
            List<VoyageLandingPageDetails> result = null;
            List<string> posIds = new List<string>();
            // Local time with its Kind set to Unspecified, so the value carries no local or UTC
            // marker.
            DateTime currentDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            // Re-reads the selection from the stored parameter. ParameterType is base-class state.
            if (this._navParameter != null)
            {
                this._selectedId = this._navParameter.SelectedFilterId;
                this.ParameterType = this._navParameter.ParameterType;
            }

            // FleetId and VesselId exclude each other. A non-vessel filter sends its identifier as
            // FleetId with VesselId null. A vessel filter sends an empty FleetId and its
            // identifier as VesselId. MenuType and VesselId read _navParameter's side-list filter
            // directly.
            var voyageRequest = new VoyageLandingPageRequest
            {
                MenuType = this.GetVesselMenuType(),
                FleetId = this.GetFleetId(),
                VesselId = string.IsNullOrWhiteSpace(this.GetFleetId()) && this._navParameter.SideListFilter.SelectedVesselFilter != null ? this._navParameter.SideListFilter.SelectedVesselFilter.Identifier : null,
                CurrentDate = currentDate,
                VesselRatings = GetVesselRatings(),
            };

            this.AddIsBusy();
            try
            {
                // If this call throws, result stays null, which leaves the list emptied below.
                result = await this.VMService.DataService.SSMarineVoyageReportingAPI.GetVoyageLandingPageDetail(voyageRequest, this.GetCurrentCancellationToken());
            }
            catch (Exception ex)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The list is created if missing and emptied before new rows arrive. A failed or empty
            // load therefore shows no rows rather than those of the previous selection.
            if (this.VoyageList == null)
            {
                this.VoyageList = new SpecialisedObservableCollection<VoyageLandingPageDetailsViewModel>(this.NavigationContext);
            }

            if (this.VoyageList != null)
            {
                this.VoyageList.CleanupItems();
                this.VoyageList.Clear();
            }

            // FleetTrackerURL is rebuilt only when rows come back. An empty result leaves the
            // previous URL in place.
            if (result != null && result.Any())
            {
                // Replication data must load first because each row copies its vessel's entry out
                // of ReplicationInfo, which this call replaces.
                await this.GetReplicationInfo();
                // Every row is given the tolerance list loaded at construction.
                List<VoyageLandingPageDetailsViewModel> viewResult = result.Select(obj => new VoyageLandingPageDetailsViewModel(obj, this.NavigationContext) { VesselPerformanceTolerances = _vesselPerformanceGlobalSettings }).ToList();

                // Distinct, non-blank POS_ID values of the new rows. For example, rows with A, A,
                // blank and B give A and B.
                var request = new PosseapassageRequest
                {
                    PosIds = new List<string>(viewResult.Where(x => !string.IsNullOrWhiteSpace(x.POS_ID)).Select(x => x.POS_ID).Distinct().ToList())
                };

                List<PosseapassageDetails> seaPassages = null;
                if (posIds != null && posIds.Any())
                {
                    seaPassages = await this.VMService.DataService.SSMarineVoyageReportingAPI.GetPosSeaPassageList(request, this.GetCurrentCancellationToken());
                }

                foreach (VoyageLandingPageDetailsViewModel voyageReporting in viewResult)
                {
                    // Rows match replication entries by VES_ID. The overdue day count is narrowed
                    // to short for the summary.
                    var replicationInfo = ReplicationInfo.FirstOrDefault(x => x.VesId == voyageReporting.Entity.VES_ID);
                    if (replicationInfo != null)
                    {
                        voyageReporting.ReplicationInfo = new ReplicationSummary
                        {
                            LastReplicatedDate = replicationInfo.LastReplicatedDate,
                            OverdueReplicationDays = (short)replicationInfo.OverdueReplicationDays,
                            TransportDesc = replicationInfo.TransportDesc,
                            VesId = replicationInfo.VesId,
                            VesName = replicationInfo.VesName,
                        };
                    }

                    // Forecast alerts match by IMO number, and the first matching journey wins
                    // when a vessel has several. SpaceOutAlerts edits the same warning objects
                    // held in _rolledUpForecastAlerts, so its TrackDistance values stay in that
                    // cache.
                    var alertsForVessel = this._rolledUpForecastAlerts?.FirstOrDefault(x => x.Imo == voyageReporting.VesselImoNumber);
                    if (alertsForVessel != null)
                    {
                        this.SpaceOutAlerts(voyageReporting, alertsForVessel.RouteForecastAlerts);
                        voyageReporting.RouteForecastAlerts = alertsForVessel.RouteForecastAlerts;
                    }
                        

                    // Each bad-weather entry is stamped with its row's POS_ID.
                    if (voyageReporting.BadWeatherDetails != null)
                    {
                        voyageReporting.BadWeatherDetails.ForEach(x => x.PosId = voyageReporting.POS_ID);
                    }
                }

                // A new collection replaces the one emptied above, so VoyageList raises a single
                // property change.
                this.VoyageList = new SpecialisedObservableCollection<VoyageLandingPageDetailsViewModel>(this.NavigationContext, viewResult);

                // IMO numbers A and B give "imoList=A&imoList=B"; the picked subset is not
                // consulted here.
                var imoList = this.VoyageList != null && this.VoyageList.Any() ? string.Join("&", this.VoyageList.Select(s => "imoList=" + s.VesselImoNumber)) : string.Empty;

                // This form adds only the flags that are on, plus windForceFilter=13 when weather
                // alerts are off; VoyageListItemsChanged writes every flag. With all flags on, the
                // result is the base followed by
                // "/Home/Index?imoList=A&isSpeedAlert=true&isConsumptionAlert=true&isOffHireAlert=true&isReplicationAlert=true".
                this.FleetTrackerURL = this._baseFleetTrackerUrl + "/Home/" + _twoThreeDView + "?" + imoList +
                    (!this.IsWeatherAlertChecked ? "&windForceFilter=13" : string.Empty) +
                    (this.IsSpeedAlertChecked ? "&isSpeedAlert=true" : string.Empty) +
                    (this.IsConsumptionAlertChecked ? "&isConsumptionAlert=true" : string.Empty) +
                    (this.IsOffHireAlertChecked ? "&isOffHireAlert=true" : string.Empty) +
                    (this.IsReplicationAlertChecked ? "&isReplicationAlert=true" : string.Empty);
            }
        }

        /// <summary>
        /// Groups alert records by every journey field, including the vessel details. Records that
        /// differ in any of those fields form separate journeys.
        /// </summary>
        private async Task GetForecastAlerts()
        {
            var forecastAlerts = await this.VMService.DataService.RoutingForVesselService.GetAlertData();

            // DistanceTravelled is the elapsed share of the journey time as a truncated whole
            // percent, fixed when the alerts load. For example, a start at hour 0, completion at
            // hour 10 and now at hour 4 give 40. The value exceeds 100 after completion and is
            // negative before the start.
            this._rolledUpForecastAlerts = forecastAlerts.GroupBy(g => new { g.VesselName, g.Imo, g.StartPortName, g.StartPortCountry, g.JourneyStartDate, g.StartPortCoordinate, g.EndPortName, g.EndPortCountry, g.JourneyCompletedDate, g.EndPortCoordinate, g.VesselDetails }).Select(s => new RolledUpForecastAlert
            {
                VesselName = s.Key.VesselName,
                Imo = s.Key.Imo,
                DistanceTravelled = (int)(((DateTime.Now - s.Key.JourneyStartDate).TotalSeconds / (s.Key.JourneyCompletedDate - s.Key.JourneyStartDate).TotalSeconds) * 100),
                StartPortName = s.Key.StartPortName,
                StartPortCountry = s.Key.StartPortCountry,
                JourneyStartDate = s.Key.JourneyStartDate,
                StartCoordinate = s.Key.StartPortCoordinate,
                EndPortName = s.Key.EndPortName,
                EndPortCountry = s.Key.EndPortCountry,
                JourneyCompletedDate = s.Key.JourneyCompletedDate,
                EndCoordinate = s.Key.EndPortCoordinate,
                WindWarning = this.GetDTGroupedAlert(s.Select(t => t)),
                RouteForecastAlerts = this.GroupByDateTime(s.Select(t => t), s.Key.JourneyStartDate, s.Key.JourneyCompletedDate),
                VesselDetails = s.Key.VesselDetails,
            }).OrderBy(o => o.VesselName).ThenBy(o => o.EndPortName).ToList();
        }

        /// <summary>
        /// Keeps one warning per WeatherDate, the one with the highest SpeedMS, in the order each
        /// date first appears. Two warnings at the same time with SpeedMS 10 and 15 leave the 15.
        /// On a tie the earlier record stays because OrderByDescending is stable.
        /// </summary>
        private List<JourneyRoutesWeather> GroupByDateTime(IEnumerable<RouteForecastAlert> routeForecastAlerts, DateTime journeyStartDate, DateTime journeyCompletedDate)
        {
            List<JourneyRoutesWeather> weathers = routeForecastAlerts.Select(s => s.WeatherWarning).GroupBy(
                g => g.WeatherDate,
                (key, gs) => gs.OrderByDescending(o => o.SpeedMS).First()).ToList();

            return weathers;
        }

        /// <summary>
        /// Reduces the warnings per time the same way as GroupByDateTime and writes one line per
        /// warning, joined by newlines with none leading. Each line gives the Beaufort force after
        /// "F", the direction in degrees, the location text, and the time as HH:mm with the day and
        /// full month name in the current culture.
        /// </summary>
        private string GetDTGroupedAlert(IEnumerable<RouteForecastAlert> routeForecastAlerts)
        {
            string weatherAlerts = string.Empty;

            List<JourneyRoutesWeather> weathers = routeForecastAlerts.Select(s => s.WeatherWarning).GroupBy(
                g => g.WeatherDate,
                (key, gs) => gs.OrderByDescending(o => o.SpeedMS).First()).ToList();

            foreach (var weather in weathers)
            {
                var alert = (!string.IsNullOrWhiteSpace(weatherAlerts) ? "\n" : string.Empty) + string.Format("Wind: [F{0}, {1}°] location: [{2}] at {3:HH:mm} {3:d MMMM}", weather.SpeedBeaufort, weather.Direction, weather.LocationStr, weather.WeatherDate);
                weatherAlerts = weatherAlerts + alert;
            }

            return weatherAlerts;
        }

        /// <summary>
        /// Moves warnings that sit too close to the previous one further along the track. The
        /// spacing is TotalDistance / 53, truncated, so TotalDistance 530 gives 10. Warnings at
        /// Distance 5, 12 and 30 get TrackDistance 10 × 1852 = 18520 (5 &lt; 0 + 10) and 15 × 1852
        /// = 27780 (12 &lt; 5 + 10), and the third is left as is (30 ≥ 22). Each comparison uses
        /// the previous Distance, not that warning's moved position.
        /// </summary>
        private void SpaceOutAlerts(VoyageLandingPageDetailsViewModel voyageReporting, List<JourneyRoutesWeather> routeForecastAlerts)
        {
            // An empty list returns early, which also keeps Last() below from throwing.
            if (!routeForecastAlerts.Any())
            {
                return;
            }

            int previousDistance = 0;
            int numberOfAlerts = (int)(voyageReporting.TotalDistance / 53);
            foreach (var warning in routeForecastAlerts)
            {
                if (warning.Distance < previousDistance + numberOfAlerts)
                {
                    warning.TrackDistance = (previousDistance + numberOfAlerts) * 1852;
                }

                previousDistance = warning.Distance;
            }

            // If the last Distance plus the distance travelled plus one spacing reaches past
            // TotalDistance, the entity's total is raised to that sum. For example, 30 + 500 + 10
            // = 540 > 530, so the total becomes 540. A null DistanceTravelled makes the lifted
            // comparison false, so the total is left unchanged.
            if (voyageReporting.TotalDistance < (routeForecastAlerts.Last().Distance + voyageReporting.DistanceTravelled) + numberOfAlerts)
            {
                voyageReporting.Entity.TotalDistance = routeForecastAlerts.Last().Distance + voyageReporting.DistanceTravelled.GetValueOrDefault() + numberOfAlerts;
            }
        }

        /// <summary>
        /// Adds the row's IMO number once. Picking the same vessel again changes nothing and skips
        /// the URL rebuild.
        /// </summary>
        private void VoyageSelected(EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            if (!this._selectetalteFens.Contains(selectetalteFen.VesselImoNumber))
            {
                this._selectetalteFens.Add(selectetalteFen.VesselImoNumber);
                VoyageListItemsChanged();
            }
        }

        /// <summary>
        /// Removes every copy of the IMO number and rebuilds the URL. Once the last pick is
        /// removed, the URL falls back to the whole voyage list.
        /// </summary>
        private void VoyageDeselected(EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            if (this._selectetalteFens.Contains(selectetalteFen.VesselImoNumber))
            {
                this._selectetalteFens.RemoveAll(x => x == selectetalteFen.VesselImoNumber);
                VoyageListItemsChanged();
            }
        }

        /// <summary>
        /// Picked IMO numbers take precedence over the whole voyage list. With neither, the query
        /// starts directly with "&amp;windForceFilter=". For example, picks A only with weather on
        /// and the other flags off give the base followed by
        /// "/Home/Index?imoList=A&amp;windForceFilter=8&amp;isSpeedAlert=false&amp;isConsumptionAlert=false&amp;isOffHireAlert=false&amp;isReplicationAlert=false".
        /// </summary>
        private void VoyageListItemsChanged()
        {
            var imoList = this._selectetalteFens.Any() ? string.Join("&", this._selectetalteFens.Select(s => "imoList=" + s)) : this.VoyageList != null && this.VoyageList.Any() ? string.Join("&", this.VoyageList.Select(s => "imoList=" + s.VesselImoNumber)) : string.Empty;

            this.FleetTrackerURL = this._baseFleetTrackerUrl + "/Home/" + _twoThreeDView + "?" + imoList + "&windForceFilter=" + (this.IsWeatherAlertChecked ? "8" : "13")
                + "&isSpeedAlert=" + (this.IsSpeedAlertChecked ? "true" : "false")
                + "&isConsumptionAlert=" + (this.IsConsumptionAlertChecked ? "true" : "false")
                + "&isOffHireAlert=" + (this.IsOffHireAlertChecked ? "true" : "false")
                + "&isReplicationAlert=" + (this.IsReplicationAlertChecked ? "true" : "false");
        }

        /// <summary>
        /// The list is replaced synchronously before the first await, so rows built while the
        /// settings load see it empty. The keys match the property names they are read from. Only
        /// cancellation is caught here.
        /// </summary>
        private async Task GetVesselPerformanceGlobalSettings()
        {
            _vesselPerformanceGlobalSettings = new List<KeyValuePair<string, int>>();
            try
            {
                var globalSettings = await this.VMService.UserSessionData.GetGlobalSettings();
                _vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("SpeedToleranceOverCPGreen", globalSettings.SpeedToleranceOverCPGreen));
                _vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("SpeedToleranceUnderCPGreen", globalSettings.SpeedToleranceUnderCPGreen));
                _vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("SpeedToleranceOverCPAmber", globalSettings.SpeedToleranceOverCPAmber));
                _vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("SpeedToleranceUnderCPAmber", globalSettings.SpeedToleranceUnderCPAmber));
                _vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("ConsumptionToleranceOverCPGreen", globalSettings.ConsumptionToleranceOverCPGreen));
                _vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("ConsumptionToleranceUnderCPGreen", globalSettings.ConsumptionToleranceUnderCPGreen));
                _vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("ConsumptionToleranceOverCPAmber", globalSettings.ConsumptionToleranceOverCPAmber));
                _vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("ConsumptionToleranceUnderCPAmber", globalSettings.ConsumptionToleranceUnderCPAmber));
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Toggles the side panel. IsCollapsed becomes "*" while the panel is visible and "Auto"
        /// while it is collapsed; it is set after the flag so it matches the new state.
        /// </summary>
        private void CollapseSide()
        {
            this.IsCollapseVisible = !this.IsCollapseVisible;
            this.IsCollapsed = this.IsCollapseVisible ? "*" : "Auto";
        }

        /// <summary>
        /// Gets the Port Details
        /// </summary>
        private async Task GetPortInfo()
        {
            // Without a stored parameter, the service receives TypeId 0, all three management
            // flags false, and the last selected id. With a parameter, _selectedId is also
            // refreshed from it.
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;
            if (this._navParameter != null)
            {
                isEnteringMgmt = this._navParameter.IsEnteringMgmt;
                isLeftMgmt = this._navParameter.IsLeftMgmt;
                isLeavingMgmt = this._navParameter.IsLeavingMgmt;
                typeId = this._navParameter.TypeId;
                this._selectedId = this._navParameter.SelectedFilterId;
            }

            // Assigning through the property raises a change for Ports.
            this.Ports = await this.VMService.DataService.SuperintendentDashboardService.GetPortPlanningDetails(typeId, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, this._selectedId);
        }

        /// <summary>
        /// Gets the Crew Details
        /// </summary>
        private async Task GetCrewInfo()
        {
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;
            if (this._navParameter != null)
            {
                isEnteringMgmt = this._navParameter.IsEnteringMgmt;
                isLeftMgmt = this._navParameter.IsLeftMgmt;
                isLeavingMgmt = this._navParameter.IsLeavingMgmt;
                typeId = this._navParameter.TypeId;
                this._selectedId = this._navParameter.SelectedFilterId;
            }

            this.CrewInfo = await this.VMService.DataService.SuperintendentDashboardService.GetActivitiesOverviewCrew(typeId, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, this._selectedId);

            // DaysLeft counts whole calendar days from today to SetEndDate. An end date three days
            // ahead gives 3, and yesterday gives -1. Every crew entry needs a SetEndDate.
            foreach (CrewDetails item in this.CrewInfo)
            {
                item.DaysLeft = (item.SetEndDate.Value.Date - DateTime.Today.Date).Days;
            }
        }

        /// <summary>
        /// Gets the Replication Details
        /// </summary>
        private async Task GetReplicationInfo()
        {
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;
            if (this._navParameter != null)
            {
                isEnteringMgmt = this._navParameter.IsEnteringMgmt;
                isLeftMgmt = this._navParameter.IsLeftMgmt;
                isLeavingMgmt = this._navParameter.IsLeavingMgmt;
                typeId = this._navParameter.TypeId;
                this._selectedId = this._navParameter.SelectedFilterId;
            }

            // A fresh collection is assigned on each call, so rows built afterwards read only this
            // load's entries. If the load fails, the collection stays empty.
            this.ReplicationInfo = new SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Dashboards.Superintendent.ReplicationDetail>();
            List<EvraTo.Contracts.Custom.Replication.ReplicationDetailsForDashboardResponse> result = null;
            // Starts empty so that, when no service call is allowed, the request carries an empty
            // vessel id list.
            if (this._vesselDetails == null)
            {
                this._vesselDetails = new List<Lookup>();
            }
            
            // The base class's current cancellation token is released and a new one is created for
            // this request.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            var parameter = new ReplicationDetailsForDashboardRequest();

            try
            {
                // Vessel lookups are refetched only when Refresh allowed a service call. Otherwise
                // the lookups from the previous selection are reused.
                if (this.CanMakeServiceCall)
                {
                    this._vesselDetails = await this.VMService.DataService.SuperintendentDashboardService.GetDashboardVesselDetail(typeId, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, this._selectedId);
                }

                parameter.VesselIDs = this._vesselDetails != null && this._vesselDetails.Any()
              ? this._vesselDetails.Select(x => x.Identifier).ToList()
              : new List<string>();

              
                // DayFilter and TransportType are passed through unchanged, including null.
                parameter.DayFilter = this.DayFilter;
                parameter.TranportType = this.TransportType;
                    
                result = await this.VMService.DataService.ReplicationCoreAPI.GetReplicationDetailsForDashboard(parameter, token);
            }
            catch (Exception ex)
            {
                // do nothing. 
            }

            if (result != null && result.Any())
            {
                // Missing dates default to DateTime.MinValue and missing overdue counts to 0.
                // Entries are ordered with the most overdue first.
                this.ReplicationInfo.AddRange(result.Select(x => new EvraTo.Framework.Common.Model.Dashboards.Superintendent.ReplicationDetail
                {
                    LastReplicatedDate = x.LastReplicatedDate.GetValueOrDefault(),
                    OverdueReplicationDays = x.OverdueReplicationDays ?? default(short),
                    TransportDesc = x.TransportDesc,
                    VesId = x.Ves_Id,
                    VesName = x.Ves_Name
                }).ToList().OrderByDescending(y => y.OverdueReplicationDays).ToList());
                try
                {
                    if (this._vesselDetails != null && this._vesselDetails.Any())
                    {
                        // Each entry's TechFleetName is the Description of the lookup whose
                        // Identifier equals its VesId.
                        this.ReplicationInfo.ToList().ForEach(x => x.TechFleetName = this._vesselDetails.FirstOrDefault(z => z.Identifier.Equals(x.VesId)).Description);
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Navigates to Vessel Dashboard
        /// This method will be called when a navigation on vessels are called
        /// </summary>
        /// <param name="vesselId">Vssel Id</param>
        public void NavigateVesselDashboard(string vesselId)
        {
            // Dispatcher.Invoke runs the navigation synchronously on the UI thread. This method
            // can therefore be called from other threads, and it returns only after the navigation
            // call returns.
            Application.Current.Dispatcher.Invoke(
                                          delegate
                                          {
                                              this.VMService.ModuleNavigationService.Home.NavigateVesselOverview(vesselId);
                                          });
        }

        /// <summary>
        /// Also the target of VesselDetailsCommand. It marshals to the UI thread in the same way as
        /// NavigateVesselDashboard.
        /// </summary>
        public void NavigateVesselDetails(string vesselId)
        {
            Application.Current.Dispatcher.Invoke(
                                          delegate
                                          {
                                              this.VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId);
                                          });
        }

        /// <summary>
        /// Navigates to Vessel position Reporting
        /// </summary>
        public void NavigateVoyageReporting(string vesselId, string vesselName)
        {
            // The filter window is 30 days either side of the current time, unlike the row-based
            // navigations, which widen the voyage's own dates by a month.
            Application.Current.Dispatcher.Invoke(
                                           delegate
                                           {
                                               this.VMService.ModuleNavigationService.VoyageReporting.NavigateStart(
                                                    new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter
                                                    {
                                                        FilterStartDate = DateTime.Now.AddDays(-30),
                                                        FilterEndDate = DateTime.Now.AddDays(30),
                                                        VesselDetail = new VesselPreview
                                                        {
                                                            Id = vesselId,
                                                            Name = vesselName
                                                        },
                                                        VesselId = vesselId
                                                    });
                                           });
        }

        /// <summary>
        /// Navigates to Order
        /// Parameter required is the Order number
        /// Type is PurchaseOrderStatusDetails
        /// </summary>
        private void NavigateToOrder(PurchaseOrderStatusDetails parameter)
        {
            // Only OrderNo is checked, so the parameter itself must be non-null. CoyId is passed
            // through as it is.
            if (parameter.OrderNo != null)
            {
                this.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItemExisting(parameter.OrderNo, parameter.CoyId);
            }
        }

        /// <summary>
        /// Navigates to Crew Summary
        /// Type is CrewDetails
        /// </summary>
        private void NavigateToCrew(CrewDetails parameter)
        {
            if (parameter != null)
            {
                // A crew list item is built with only the id and names for the summary screen, and
                // the crew id is also passed separately.
                var selectedItem = new CrewWorkingListViewModel(this.NavigationContext, false)
                {
                    CrewId = parameter.CrwId,
                    CrewForeName = parameter.CrwForeName,
                    CrewSurName = parameter.CrwSurname
                };
                this.VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(selectedItem, parameter.CrwId, null, false);
            }
        }

        /// <summary>
        /// Navigates to Inspection
        /// </summary>
        private void NavigateToInspection(InspectionsDueSummary selectedInspection)
        {
            // Inspections with no recorded occurrence are ignored. Otherwise the last occurrence
            // date is used as both ends of the date range, together with that occurrence's
            // inspection id and a vessel-type menu item for the vessel.
            if (!selectedInspection.LastOccured.HasValue)
            {
                return;
            }

            var selectedVessel = new UserMenuItem();
            selectedVessel.UserMenuItemType = UserMenuItemType.Vessel;
            selectedVessel.DisplayText = selectedInspection.VesselName;
            selectedVessel.Identifier = selectedInspection.VesselId;
            var vaParameter = new EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters(selectedInspection.LastOccured, selectedInspection.LastOccured, selectedInspection.VesselId, selectedInspection.LastOccurranceInspectionId, null, selectedVessel, string.Empty, string.Empty);
            this.VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(vaParameter);
        }

        private void NavigateVoyageReport(EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel vesselDetails)
        {
            // Uses the same date window as the off-hire navigation but sends no PLA_ID, auto-open
            // flag or event id.
            if (vesselDetails != null && !string.IsNullOrWhiteSpace(vesselDetails.VES_ID))
            {
                var filterParams = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter
                {
                    FilterStartDate = vesselDetails.FromDate == null ? null : vesselDetails.FromDate.Value.Date.AddMonths(-1),
                    FilterEndDate = vesselDetails.ToDate == null ? (vesselDetails.FromDate == null ? null : vesselDetails.FromDate.Value.Date.AddMonths(1)) : vesselDetails.ToDate.Value.Date.AddMonths(1),
                    VesselDetail = new VesselPreview
                    {
                        Id = vesselDetails.VES_ID,
                        Name = vesselDetails.VesselName,
                        VesselBuiltDate = vesselDetails.VesselBuiltDate
                    },
                    VesselId = vesselDetails.VES_ID,
                    PosId = vesselDetails.POS_ID,
                };
                this.VMService.ModuleNavigationService.VoyageReporting.NavigateStart(filterParams);
            }
        }

        private void NavigateVoyageReportWithAutoOpen(EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel voyageDetails)
        {
            // Adds PLA_ID and IsAutoViewOpen to the plain voyage report navigation, without an
            // event id.
            if (voyageDetails != null && !string.IsNullOrWhiteSpace(voyageDetails.VES_ID))
            {
                var filterParams = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter
                {
                    FilterStartDate = voyageDetails.FromDate == null ? null : voyageDetails.FromDate.Value.Date.AddMonths(-1),
                    FilterEndDate = voyageDetails.ToDate == null ? (voyageDetails.FromDate == null ? null : voyageDetails.FromDate.Value.Date.AddMonths(1)) : voyageDetails.ToDate.Value.Date.AddMonths(1),
                    VesselDetail = new VesselPreview
                    {
                        Id = voyageDetails.VES_ID,
                        Name = voyageDetails.VesselName,
                        VesselBuiltDate = voyageDetails.VesselBuiltDate
                    },
                    VesselId = voyageDetails.VES_ID,
                    PosId = voyageDetails.POS_ID,
                    PlaId = voyageDetails.PLA_ID,
                    IsAutoViewOpen = true
                };
                this.VMService.ModuleNavigationService.VoyageReporting.NavigateStart(filterParams);
            }
        }

        private void NavigatePositionList(EvraTo.Framework.Common.Module.ViewModelBase.VoyageLandingPageDetailsViewModel vesselDetail)
        {
            // Only a null row is rejected. VES_ID and VesselName are passed through as they are.
            if (vesselDetail != null)
            {
                this.VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(vesselDetail.VES_ID, vesselDetail.VesselName);
            }
        }

        public override void Cleanup()
        {
            // The messenger registration and the PropertyChanged handler are removed first so that
            // no later message or change reaches handlers whose data is being cleared.
            Messenger.Default.Unregister<bool>(this, "MarineCrewVesselDetailTab", this.SetVesselDetailsTab);
            
            // A null action together with this recipient and token removes all of this recipient's
            // bool registrations under that token.
            Messenger.Default.Unregister<bool>(this, "HSEQSupOnMarinMinMaxVesselPosionMap", null);
            this.PropertyChanged -= this.OnPropertyChanged;

            if (this._vesselDetails != null)
            {
                this._vesselDetails.Clear();
                this._vesselDetails = null;
            }

            this._navParameter = null;
            this._collapseSideCommand = null;
         
            this._voyageSelectedCommand = null;
            this._voyageDeselectedCommand = null;
            this._navigateToInspectionCommand = null;
            this._navigateToCrewCommand = null;
            this._navigateToOrderCommand = null;
            this._vesselDetailsCommand = null;
            this._navigateVoyageReportingCommand = null;
            this._navigateVoyageReportingWithAutoOpenCommand = null;
            this._navigatePositionListCommand = null;

            if (this._vesselPreviewFilter != null)
            {
                this._vesselPreviewFilter = null;
            }

            if (this._ports != null)
            {
                this._ports.Clear();
                this._ports = null;
            }

            if (this._crewInfo != null)
            {
                this._crewInfo.Clear();
                this._crewInfo = null;
            }

            if (this._voyageList != null)
            {
                // The voyage collection is released through its own Cleanup rather than through
                // Clear.
                this._voyageList.Cleanup();
                this._voyageList = null;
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
            // Cleared and nulled through the property, so a change notification is raised for
            // ReplicationInfo. base.Cleanup runs last, after every field here is released.
            if (this.ReplicationInfo != null)
            {
                this.ReplicationInfo.Clear();
                this.ReplicationInfo = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
