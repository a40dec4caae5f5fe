/*
 * Runs the start screen of a superintendent dashboard. It maps tile keys to Prism region and view
 * pairs for maximising and minimising tiles. It builds permission-gated menus and keeps the
 * selected vessel and fleet id for later navigation. The constructor registers MVVM Light
 * messenger tokens and event aggregator handlers, then starts two async loads: the map-visibility
 * setting and the weather-alert count. Every tile change goes through Navigate, which requests the
 * view and then publishes RefreshContentRequestEvent carrying _selectedVessel. Cleanup unregisters
 * the messenger handlers and the navigate and top-state handlers, cleans and removes the
 * dashboard's regions, drops commands and menus, and finally calls the base.
 */
using GalaSoft.MvvmLight;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.PubSubEvents;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;

using System.Linq;
using System.Threading.Tasks;


using System.Windows;
using System.Windows.Input;

using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Module.ViewModel.Reports;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Extensions;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;

using Sdcontracts.Enums.Common;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel
{
    public class StartViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Used to subscribe in the constructor, to publish RefreshContentRequestEvent from
        /// Navigate and to publish RefreshAllRequestEvent from RefreshDashboard.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Navigate requests views through this, and Cleanup removes every region whose name starts
        /// with "Dashboard.HSEQSuperintendent.".
        /// </summary>
        private readonly IRegionManager _regionManager;
        private bool _isTopContentExpanded;
        /// <summary>
        /// Backs MaximizedContentKey. NavigateToDashboardContentHandler compares each incoming
        /// content key against this value to decide whether to maximise.
        /// </summary>
        private string _maximizedContentKey;
        /// <summary>
        /// Set by GetFleetIdForSelection on each refresh. While it is null or empty,
        /// VesselInspectionListReportCommand cannot execute.
        /// </summary>
        private string _fleetId;
        /// <summary>
        /// Holds the vessel from the SetDefaultVesselPosition message or from the last min/max
        /// lookup. It is sent as CoyId with every Navigate and as Description when the vessel
        /// status tile is minimised.
        /// </summary>
        private string _selectedVessel;
        /// <summary>
        /// Holds the last value received on "MarineSetTabForCrewApproval". It is read only when the
        /// vessel status tile is maximised.
        /// </summary>
        private bool _crewStatus;
        private MenuItem _analysisActions;
        private string _label;
        private int _lti;
        /// <summary>
        /// Backs IsCollapseVisible. The constructor starts it at true and CollapseSide flips it.
        /// </summary>
        private bool _sCollapseVisible;
        private MenuItem _fleets;
        private MenuItem _reports;
        private AvailableDashboardsMenuViewModel _dashboard;

        private DashboardActionsMenuItemViewModel _actions;
        private MenuItem _crewMenu;
        private MenuItem _shipsureBI;

        /// <summary>
        /// Holds text such as "Alerts (2)", written once SetVesselWeatherAlertsContent finishes.
        /// </summary>
        private string _vesselWeatherAlertsContent;
        /// <summary>
        /// Stays false unless the global map setting is read and converts to true.
        /// </summary>
        private bool _isMapVisible;

        /// <summary>
        /// Backs the command properties below, which create each command on first read. Cleanup
        /// sets these to null, so a later read builds a new command.
        /// </summary>
        private RelayCommand _vesselWeatherAlertsCommand;
        private RelayCommand _collapseSideCommand;
        private RelayCommand _hazoccAnalysisReportCommand;
        private RelayCommand _omvAnalysisReportCommand;
        private RelayCommand _pscAnalysisReportCommand;
        private RelayCommand _vesselInspectionListReportCommand;

        #endregion

        #region Properties
        public MenuItem AnalysisActions
        {
            get { return _analysisActions; }
            // MVVM Light Set writes the field and raises PropertyChanged only when the new value
            // differs from the current one.
            set { Set(() => AnalysisActions, ref _analysisActions, value); }
        }
        public string Label
        {
            get
            {
                return _label;
            }

            set
            {
                Set(() => Label, ref _label, value);
            }
        }

        /// <summary>
        /// Written by LTIRefresh whenever an int arrives on "IxmetorLTIToken".
        /// </summary>
        public int LTI
        {
            get
            {
                return _lti;
            }

            set
            {
                Set(() => LTI, ref _lti, value);
            }
        }

        public bool IsCollapseVisible
        {
            get { return _sCollapseVisible; }
            set { Set(() => IsCollapseVisible, ref _sCollapseVisible, value); }
        }

        public bool IsTopContentExpanded
        {
            get { return _isTopContentExpanded; }
            set
            {
                // This Set overload takes the property name from the caller, so no expression is
                // needed.
                Set(ref _isTopContentExpanded, value);
            }
        }

        public string MaximizedContentKey
        {
            get { return _maximizedContentKey; }
            set
            {
                // Written by NavigateToDashboardContentHandler after every navigate event, whether
                // or not the tile was maximised.
                Set(ref _maximizedContentKey, value);
            }
        }

        /// <summary>
        /// GetFleets runs on the first read, and later reads return that same instance.
        /// </summary>
        public MenuItem Fleets => _fleets ?? (_fleets = GetFleets());
        /// <summary>
        /// GetReports builds a MenuItem with no items, so this menu is empty.
        /// </summary>
        public MenuItem Reports => _reports ?? (_reports = GetReports());

        public AvailableDashboardsMenuViewModel Dashboard
        {
            get { return _dashboard; }
            // Created in the constructor. Cleanup calls its Cleanup and sets it to null.
            set { Set(() => Dashboard, ref _dashboard, value); }
        }

        public DashboardActionsMenuItemViewModel Actions
        {
            get { return _actions; }
            // Built with RefreshDashboard as its callback, so this menu's refresh action
            // republishes a refresh-all request.
            set { Set(() => Actions, ref _actions, value); }
        }

        /// <summary>
        /// Both are RelayCommand&lt;string&gt;; the view passes the tile key as the command
        /// parameter.
        /// </summary>
        public ICommand MaximizingContentCommand { get; private set; }
        public ICommand MinimizingContentCommand { get; private set; }

        /// <summary>
        /// Built on first read. The Lineup item appears only if the permission check in GetCrewMenu
        /// passes at that moment.
        /// </summary>
        public MenuItem CrewMenu => _crewMenu ?? (_crewMenu = GetCrewMenu());
        /// <summary>
        /// Built on first read. Permission is checked once, when GetShipsureBI runs.
        /// </summary>
        public MenuItem ShipsureBI => _shipsureBI ?? (_shipsureBI = GetShipsureBI());
        public string VesselWeatherAlertsContent
        {
            get { return _vesselWeatherAlertsContent; }
            // Bound text for the alerts button. It is set asynchronously after construction.
            set { Set(() => VesselWeatherAlertsContent, ref _vesselWeatherAlertsContent, value); }
        }
        public bool IsMapVisible
        {
            get { return _isMapVisible; }
            set { Set(() => IsMapVisible, ref _isMapVisible, value); }
        }

        /// <summary>
        /// Each command is created on first read and then cached in its field.
        /// </summary>
        public RelayCommand VesselWeatherAlertsCommand => _vesselWeatherAlertsCommand ?? (_vesselWeatherAlertsCommand = new RelayCommand(NavigateVesselWeatherAlerts));
        public RelayCommand CollapseSideCommand => _collapseSideCommand ?? (_collapseSideCommand = new RelayCommand(CollapseSide));
        public RelayCommand HazOccAnalysisReportCommand => _hazoccAnalysisReportCommand ?? (_hazoccAnalysisReportCommand = new RelayCommand(HazOccAnalysisReportAction));
        public RelayCommand OMVAnalysisReportCommand => _omvAnalysisReportCommand ?? (_omvAnalysisReportCommand = new RelayCommand(OMVAnalysisReportAction));
        public RelayCommand PSCAnalysisReportCommand => _pscAnalysisReportCommand ?? (_pscAnalysisReportCommand = new RelayCommand(PSCAnalysisReportAction));
        /// <summary>
        /// Unlike the others, this command has a can-execute predicate, so its enabled state
        /// follows _fleetId once CanExecuteChanged raises RaiseCanExecuteChanged.
        /// </summary>
        public RelayCommand VesselInspectionListReportCommand => _vesselInspectionListReportCommand ?? (_vesselInspectionListReportCommand = new RelayCommand(VesselInspectionListReport, CanVesselInspectionListReport));
        #endregion

        #region Ctor

        /// <summary>
        /// Receives the region manager and event aggregator by injection. It wires messages and
        /// events before building menus and commands, then starts async loads that finish after the
        /// constructor returns.
        /// </summary>
        public StartViewModel(
            IRegionManager regionManager,
            IEventAggregator eventAggregator) : base("Marine Superintendent Dashboard",
                                    "Marine Superintendent Dashboard",
                                    new ResourceIcon("VesselGeometry"))
        {
            // The label matches the title and header passed to the base constructor.
            Label = "Marine Superintendent Dashboard";
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
           

            // Messenger handlers are keyed by token and payload type. A sender must use the same
            // pair, for example an int on "IxmetorLTIToken", to reach LTIRefresh.
            Messenger.Default.Register<int>(this, "IxmetorLTIToken", LTIRefresh);
            Messenger.Default.Register<bool>(this, "MarineSetTabForCrewApproval", SetTabForCrewApproval);

            // Each event is cleared under this class name and then subscribed. The token returned
            // by Subscribe is recorded through AddEventAggregatorDetails together with the event
            // name and the class name.
            _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().ClearAllSubscriptions(nameof(StartViewModel));
            var navigateEventToken = _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Subscribe(NavigateToDashboardContentHandler);
            base.AddEventAggregatorDetails("NavigateToDashboardContentEvent", nameof(StartViewModel), navigateEventToken);

            _eventAggregator.GetEvent<ChangeDashboardTopStateEvent>().ClearAllSubscriptions(nameof(StartViewModel));
            var changeDashboardTopStateEventToken = _eventAggregator.GetEvent<ChangeDashboardTopStateEvent>().Subscribe(ChangeDashboardTopStateHandler);
            base.AddEventAggregatorDetails("ChangeDashboardTopStateEvent", nameof(StartViewModel), changeDashboardTopStateEventToken);

            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().ClearAllSubscriptions(nameof(StartViewModel));
            // Refreshed receives DashboardContentParameters, which may be null.
            var refreshEventToken = _eventAggregator.GetEvent<RefreshDashboardContentEvent>().Subscribe(Refreshed);
            base.AddEventAggregatorDetails("RefreshDashboardContentEvent", nameof(StartViewModel), refreshEventToken);

            // Created here rather than lazily, so Cleanup always finds a non-null Dashboard and
            // Actions unless they were replaced.
            Dashboard = new AvailableDashboardsMenuViewModel();
            Actions = new DashboardActionsMenuItemViewModel(RefreshDashboard);
            // The side panel starts visible, and CollapseSideCommand toggles it.
            IsCollapseVisible = true;

            // Assigns MaximizingContentCommand and MinimizingContentCommand, which have private
            // setters and are not lazy.
            InitializeCommands();
            Messenger.Default.Register<string>(this, "SetDefaultVesselPosition", GetDefaultVesselId);
            // The min/max lookup token is also sent by MinimizingContentExecute, so minimising the
            // vessel status tile loops back into SetMinimisingVesselPosionMap on this instance.
            Messenger.Default.Register<Lookup>(this, "HSEQSupOnMarinMinMaxVesselPosionMap", SetMinimisingVesselPosionMap);
            // Permissions are read once here. A permission change after construction does not
            // alter these menu items.
            InitAnalysisActions();
            // Neither task is awaited. The alert text and map flag arrive later and reach the view
            // through property change notifications.
            SetVesselWeatherAlertsContent();
            GetVesselMapStatus();
        }
        #endregion

        #region Private Implementation

        /// <summary>
        /// Maps a tile key to a region and its maximised view. A key with no case, including null,
        /// does nothing. For example, "TargetsContentKey" requests HSEQWorkAndRestDetailsView in
        /// HSEQTargetsRegion.
        /// </summary>
        private void MaximizingContentExecute(string tileKey)
        {
            switch (tileKey)
            {
                case "ActivitiesContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.ActivitiesRegion", "ActivitiesView");
                    break;
                case "HazardousOccurrencesContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.HSEQHazOccRegion", "MarineSuperintendentHazardousOccurencesMaxView");
                    break;
                case "JobSafetyAnalysisContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.JobSafetyAnalysisRegion", "IXMETORJobSafetyAnalysisMaxView");
                    break;
                case "OfficeSafetyAnalysisContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.OfficeSafetyAnalysisRegion", "IXMETOROfficeSafetyAnalysisMaxView");
                    break;
                case "CrewAppraisalContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.CrewAppraisalContentRegion", "FSCrewAppraisalDetailsView");
                    break;
                case "CrewPendingApprovalContentKey":
                Navigate("Dashboard.HSEQSuperintendent.CrewPendingApprovalRegion", "CrewPendingApprovalDetailsView");
                break;
                case "VesselStatusContentKey":
                    // Vessel status does not navigate here. It sends true on
                    // "HSEQSupOnMarinMaxVesselPosionMap", a token this class does not register, so
                    // whatever registered that token reacts.
                    Messenger.Default.Send<bool>(true, "HSEQSupOnMarinMaxVesselPosionMap");
                    // The crew detail tab is requested only when the last
                    // "MarineSetTabForCrewApproval" message carried true.
                    if (_crewStatus == true)
                        Messenger.Default.Send<bool>(true, "MarineCrewVesselDetailTab");
                    break;
                case "TargetsContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.HSEQTargetsRegion", "HSEQWorkAndRestDetailsView");
                    break;
                case "HSEQPerformanceContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.PerformanceRegion", "HSEQPerformanceSummaryDetailsView");
                    break;
                case "HSEQDrillsAndCampaignContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.HSEQDrillsAndCampaignRegion", "HSEQDrillsAndCampaignActivitiesView");
                    break;
                case "WorkAndRestHoursContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.WorkAndRestHoursRegion", "HSEQWorkAndRestHoursView");
                    break;
                case "HSEQCertificatesContentKey":
                    // The certificates graph is shown before navigating. MinimizingContentExecute
                    // sends false on the same token.
                    Messenger.Default.Send<bool>(true, "SetVisibilityForCertificatesGraph");
                    Navigate("Dashboard.HSEQSuperintendent.HSEQSuperintendentCertificatesContentRegion", "MarineCertificatesMaxView");
                    break;
                case "ManagementOfChangeContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.HSEQSuperintendentManagementOfChangeRegion", "HSEQManagementOfChangeMaxView");
                    break;
                case "ControlOfWorkContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.HSEQSuperintendentCowRegion", "MarineControlOfWorkDashboardMaxView");
                    break;
            }
        }

        /// <summary>
        /// Only four keys have their own handling. Any other key, for example "TargetsContentKey",
        /// falls to the default branch and puts IXMETORJobSafetyAnalysisView into
        /// JobSafetyAnalysisRegion through the "DefaultView" alias.
        /// </summary>
        private void MinimizingContentExecute(string tileKey)
        {
            switch (tileKey)
            {
                case "HazardousOccurrencesContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.HSEQHazOccRegion", "HazardousOccurencesView");
                    break;
                case "JobSafetyAnalysisContentKey":
                    Navigate("Dashboard.HSEQSuperintendent.JobSafetyAnalysisRegion", "IXMETORJobSafetyAnalysisView");
                    break;
                case "VesselStatusContentKey":
                    // SetMinimisingVesselPosionMap returns the region to the tile view for the vessel
                    // last chosen.
                    Messenger.Default.Send(new Lookup { Identifier = "Minimized", Description = _selectedVessel }, "HSEQSupOnMarinMinMaxVesselPosionMap");
                    break;
                case "HSEQCertificatesContentKey":
                    // Minimising certificates only hides the graph and requests no navigation.
                    Messenger.Default.Send<bool>(false, "SetVisibilityForCertificatesGraph");
                    break;
                default:
                    // Navigate swaps "DefaultView" for IXMETORJobSafetyAnalysisView when
                    // requesting the region, but the published ViewKey stays "DefaultView".
                    Navigate("Dashboard.HSEQSuperintendent.JobSafetyAnalysisRegion", "DefaultView");
                    break;
            }
        }

        /// <summary>
        /// Maximises only when the same key arrives twice in a row. Trace: key starts null; "A" is
        /// stored; a second "A" matches and maximises; a following "B" only stores "B". A null key
        /// while the stored key is still null matches but hits no switch case.
        /// </summary>
        private void NavigateToDashboardContentHandler(string contentKey)
        {
            if (MaximizedContentKey == contentKey)
                MaximizingContentExecute(contentKey);

            // The key is stored after the comparison, so the check always looks at the key from
            // the previous event.
            MaximizedContentKey = contentKey;
        }

        private void ChangeDashboardTopStateHandler(bool expanded)
        {
            // Forwards the expanded state from ChangeDashboardTopStateEvent to the bound property.
            IsTopContentExpanded = expanded;
        }

        /// <summary>
        /// Null parameters skip the fleet update. CanExecuteChanged still runs, so the report
        /// command re-queries its state either way.
        /// </summary>
        private void Refreshed(DashboardContentParameters parameters)
        {
            if (parameters != null)
            {
                // GetFleetIdForSelection contains no await, so _fleetId is already updated when
                // CanExecuteChanged runs next.
                GetFleetIdForSelection(parameters);
            }
            CanExecuteChanged();
        }

        /// <summary>
        /// Reads one global setting to decide map visibility. If the call is cancelled, settings
        /// stays null and IsMapVisible keeps its value.
        /// </summary>
        private async System.Threading.Tasks.Task GetVesselMapStatus()
        {
            Dictionary<string, string> settings = null;
            // The token comes from the base view model, so cancelling it there stops this request.
            CancellationToken token = base.GetCurrentCancellationToken();
            // The busy count is incremented before the call and decremented in finally, so it
            // drops again even when the request throws or is cancelled.
            base.AddIsBusy();
            try
            {
                 settings = await base.VMService.DataService.CrewingDataserviceAPI.GetGlobalSettingsInKeyValuePair(new List<string>() { "GBL_FSD_ShowMapInFleetManagerDashboard" },
                 token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }

            // The flag changes only when the dictionary exists and TryGetValueCustom returns a
            // non-null value for the key.
            if (settings != null && settings.TryGetValueCustom("GBL_FSD_ShowMapInFleetManagerDashboard") != null)
            {
                IsMapVisible = Convert.ToBoolean(settings.TryGetValueCustom("GBL_FSD_ShowMapInFleetManagerDashboard"));
            }
        }

        /// <summary>
        /// Receives the LTI count sent on "IxmetorLTIToken" and exposes it for binding.
        /// </summary>
        private void LTIRefresh(int ltiValue)
        {
            LTI = ltiValue;
        }

        private void SetTabForCrewApproval(bool crewStatus)
        {
            // Only stored. It matters the next time the vessel status tile is maximised.
            _crewStatus = crewStatus;
        }

        /// <summary>
        /// Analytics Reports
        /// </summary>
        private void InitAnalysisActions()
        {
            // A new MenuItem is made each time. Sentinel and VVP items are added independently,
            // each only if its own security key grants permission.
            AnalysisActions = new MenuItem();

            if (base.VMService.ModuleService.GetSecurityKey("", "D066F519-EF70-48B5-B999-468267402FF4").Permission)
            {
                MenuItem sentinelItem = new MenuItem("Sentinel",
                   "Link to the Sentinel dashboard.",
                   new ResourceIcon("ShieldGeometry"), new RelayCommand(SentinelDashboard))
                {
                    DisplaySize = DisplaySize.SmallOnly
                };

                AnalysisActions.Items.Add(sentinelItem);
            }


                // The VVP item is gated by a different key than the one VVPDashboard checks on
                // click. A user can therefore see the item and still get the access alert.
                if (base.VMService.ModuleService.GetSecurityKey("", "54D5971C-CB9C-4FBF-B4A7-47FF4A1FC10D").Permission)
                {
                    MenuItem vvpItem = new MenuItem("VVP",
                    "Link to the VVP", new ResourceIcon("ArrowRightGeometry"),
                    new RelayCommand(VVPDashboard))
                    {
                        DisplaySize = DisplaySize.SmallOnly
                    };

                    AnalysisActions.Items.Add(vvpItem);
                }
        }

        /// <summary>
        /// Permission is checked at click time, not when the menu is built. The report name and id
        /// travel to the BI navigation in a dictionary.
        /// </summary>
        private void VVPDashboard()
        {
            if (base.VMService.ModuleService.GetSecurityKey("HSEQSuperintendentDashboard", "BA9189FC-844F-4A14-AF26-00D2EF441791").Permission)
            {
                Dictionary<string, object> reportNavParams = new Dictionary<string, object>();
                reportNavParams.Add("ReportName", "VVP");
                reportNavParams.Add("ReportId", "d732847a-8680-481f-9219-6fb13b69fb7c");

                VMService.ModuleNavigationService.DundasBINavigation.NavigaetShipsureBISelectedItem(NavigationContext, reportNavParams);
            }
            else
            {
                // Without permission the user gets an alert and no navigation happens.
                VMService.DialogService.Alert("You do not have access to Shipsure BI. Please contact the administrator. ");

            }
        }


        /// <summary>
        /// Navigating Sentinel dashboard from main dashboard.
        /// </summary>
        private void SentinelDashboard()
        {
            // Navigates with a default parameter object, so no filter is passed.
            SentinelDashboardNavigationParameter Parameters = new SentinelDashboardNavigationParameter();
            VMService.ModuleNavigationService.SentinelDashboard.NavigateSentinelDashboardStartView(NavigationContext, Parameters);
        }

        /// <summary>
        /// Makes bound controls call CanVesselInspectionListReport again after _fleetId changes.
        /// </summary>
        private void CanExecuteChanged()
        {
            VesselInspectionListReportCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Get Fleet ID
        /// </summary>
        /// <param name="parameter"></param>
        private async void GetFleetIdForSelection(DashboardContentParameters parameter)
        {

            if (parameter.ParameterType == QueryParameterType.FleetId)
                _fleetId = parameter.SelectedFilterId;
            else if (parameter.ParameterType == QueryParameterType.CompanyId)
            {
                _fleetId = parameter.FltId;
            }
            else
                _fleetId = null;
        }

        /// <summary>
        /// Publishes RefreshAllRequestEvent with empty parameters. Actions calls it through the
        /// callback given in the constructor.
        /// </summary>
        private void RefreshDashboard()
        {
            _eventAggregator.GetEvent<RefreshAllRequestEvent>().Publish(new EvraTo.Framework.Dashboard.HSEQSuperintendent.Model.DashboardContentParameters());
        }

        public void CollapseSide()
        {
            // Each call inverts the flag: true, then false, then true.
            IsCollapseVisible = !IsCollapseVisible;
        }

        private void InitializeCommands()
        {
            MaximizingContentCommand = new RelayCommand<string>(MaximizingContentExecute);
            // Both commands run synchronously and take the tile key as a string parameter.
            MinimizingContentCommand = new RelayCommand<string>(MinimizingContentExecute);
        }

        #region Navigation

        /// <summary>
        /// Requests nothing and publishes nothing unless both keys are non-blank. A valid call
        /// always requests the view first and then announces it.
        /// </summary>
        private void Navigate(string regionKey, string viewKey)
        {
            if (!string.IsNullOrWhiteSpace(regionKey)
                && !string.IsNullOrWhiteSpace(viewKey))
            {
                // "DefaultView" is an alias. The region receives IXMETORJobSafetyAnalysisView,
                // while the event below still carries "DefaultView".
                _regionManager.RequestNavigate(regionKey, viewKey == "DefaultView" ? "IXMETORJobSafetyAnalysisView" : viewKey);

                // Carries the requested view key, the current _selectedVessel and the base
                // NavigationContext, so each tile change also shares the vessel and context.
                _eventAggregator.GetEvent<RefreshContentRequestEvent>().Publish(
                      new DashboardContentParameters
                      {
                          ViewKey = viewKey,
                          CoyId = _selectedVessel,
                          NavigationContext = base.NavigationContext
                      });
            }
        }

        #endregion Navigation

        private MenuItem GetReports()
        {
            MenuItem reports = new MenuItem();
            return reports;
        }
        /// <summary>
        /// Fleets menus (Favourites).
        /// </summary>
        private MenuItem GetFleets()
        {
            MenuItem fleets = new MenuItem()
            {
                DisplaySize = DisplaySize.SmallOnly
            };
            MenuItem userFleet = new MenuItem("Favourites", "Manage user favourite vessels fleets.",
                   new ResourceIcon("MyGroupGeometry"), new RelayCommand(UserFleet))
            {
                DisplaySize = DisplaySize.SmallOnly
            };


            fleets.Items.Add(userFleet);

            return fleets;
        }


        private MenuItem GetShipsureBI()
        {
            // This local shares the field's name and hides it. The property assigns the returned
            // menu to the field.
            MenuItem _shipsureBI = new MenuItem()
            {
                DisplaySize = DisplaySize.SmallOnly
            };
            // Uses the same security key as VVPDashboard.
            if (base.VMService.ModuleService.GetSecurityKey("HSEQSuperintendentDashboard", "BA9189FC-844F-4A14-AF26-00D2EF441791").Permission)
            {
                var dundasBIMenu = new MenuItem("ShipSure BI", "Navigate to ShipSure Business Intelligence reports",
                                   new ResourceIcon("ArrowRightGeometry"),
                                   new RelayCommand(ShipsureBINavigation))
                {
                    DisplaySize = DisplaySize.SmallOnly
                };

                _shipsureBI.Items.Add(dundasBIMenu);
            }
            return _shipsureBI;
        }

        /// <summary>
        /// Counts weather alerts for the user's fleet by distinct IMO. Example: two alerts for IMO
        /// 1, one for IMO 2, and one for a vessel outside the fleet. Filtering keeps three, and
        /// distinct IMOs give "Alerts (2)".
        /// </summary>
        private async Task SetVesselWeatherAlertsContent()
        {
            var forecastAlerts = await VMService.DataService.RoutingForVesselService.GetAlertData();
            // Passes default(CancellationToken), so this request cannot be cancelled.
            var vessels = await VMService.DataService.VesselServiceCoreAPI.GetUserFleetVessels(default(CancellationToken));
            var vesselIds = vessels.Select(s => s.VesselId).ToList();
            // Keeps only the alerts whose vessel id appears among the user's fleet vessels.
            forecastAlerts = forecastAlerts.Where(x => vesselIds.Contains(x.VesselDetailsObj.VesselId)).ToList();
            int dtGroupedRouteForecastAlertsCount = forecastAlerts.Select(s => s.Imo).Distinct().Count();
            VesselWeatherAlertsContent = $"Alerts ({dtGroupedRouteForecastAlertsCount})";
        }

        private MenuItem GetCrewMenu()
        {
            var crewMenu = new MenuItem();
            // The Lineup item is added only when this security key grants permission. Otherwise
            // CrewMenu has no items.
            if (base.VMService.ModuleService.GetSecurityKey("HSEQSuperintendentDashboard", "E3349B1A-2288-4D92-A86B-38EC4AB4A45C").Permission)
            {
                var lineUpMenu = new MenuItem("Lineup", "Lineup", "CrewLineupGeometry",
                                      new RelayCommand(ShowLineUp))
                {
                    DisplaySize = DisplaySize.SmallOnly
                };
                crewMenu.Items.Add(lineUpMenu);
            }
            return crewMenu;
        }

        private void ShowLineUp()
        {
            Dictionary<string, object> lineUpParameter = new Dictionary<string, object>();
            // The flag tells the crewing lineup view that it was opened from this dashboard.
            lineUpParameter.Add("IsNavigatedFromSuperintendentDashBoard", true);
            VMService.ModuleNavigationService.Crew.CrewingNavigateLineUpStartView(lineUpParameter);
        }

        private void UserFleet()
        {
            // Opens the user favourites view with this view model's navigation context.
            VMService.ModuleNavigationService.Home.HomeNavigateUserFavourites(NavigationContext);

        }

        private void HazOccAnalysisReportAction()
        {
            HazOcsParameter hazOcsParameter = new HazOcsParameter();
            // Passes an empty IncidentFilter, so the analysis opens with no filter values set.
            hazOcsParameter.IncidentFilter = new Contracts.Custom.HazardousOccurrences.IncidentFilter();
            VMService.ModuleNavigationService.HazOcs.NavigateAnalysis(NavigationContext, hazOcsParameter);
        }

        private void OMVAnalysisReportAction()
        {
            // Both inspection analysis actions pass only the navigation context.
            VMService.ModuleNavigationService.Inspection.InspectionSIRENavigateAnalysis(NavigationContext);
        }

        private void PSCAnalysisReportAction()
        {
            VMService.ModuleNavigationService.Inspection.InspectionPSCNavigateAnalysis(NavigationContext);
        }


        private bool CanVesselInspectionListReport()
        {
            // The report needs a fleet id. Null or empty disables the command.
            return !string.IsNullOrEmpty(_fleetId);
        }

        private void VesselInspectionListReport()
        {
            // Rechecks the guard because Execute can be called directly, bypassing the UI's
            // enabled state.
            if (CanVesselInspectionListReport())
            {
                VesselInspectionListReportViewModelParameters parameters = new VesselInspectionListReportViewModelParameters();
                parameters.FleetId = _fleetId;
                ParameterOverrides _parameterOverrides = new ParameterOverrides();
                // Unity matches an override by constructor parameter name, so the resolved view
                // model needs a constructor parameter named "parameters".
                _parameterOverrides.Add("parameters", parameters);
                VMService.ModuleNavigationService.Common.NavigateVesselInspectionListReport(NavigationContext, _parameterOverrides);
            }
        }

        /// <summary>
        /// For getting selected vessel name from the combobox.(Marine superintendent vesselpostion map)
        /// </summary>
        /// <param name="selectedVessel"></param>
        private void GetDefaultVesselId(string selectedVessel)
        {
            // Only stores the vessel. The next Navigate call or vessel status minimise sends it
            // on.
            _selectedVessel = selectedVessel;
        }
        /// <summary>
        /// For minimizing and maximizing
        /// </summary>
        /// <param name="selectedVessel"></param>
        private void SetMinimisingVesselPosionMap(Lookup selectedVessel)
        {
            if (selectedVessel.Identifier == "Minimized")
            {
                _selectedVessel = selectedVessel.Description;
                Navigate("Dashboard.HSEQSuperintendent.HSEQVesselStatusRegion", "MarineSuperintendentVesselStatusView");
            }
            else
            {
                _selectedVessel = selectedVessel.Description;
                Navigate("Dashboard.HSEQSuperintendent.HSEQVesselStatusRegion", "MarineSuperintendentVesselStatusMaxView");
            }
        }
        private void ShipsureBINavigation()
        {
            // Opens the BI landing navigation without report parameters.
            VMService.ModuleNavigationService.DundasBINavigation.NavigateDundasBI(NavigationContext);
        }
        private void NavigateVesselWeatherAlerts()
        {
            // Opens the weather alerts view by module and view name.
            VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateToModule("Common", "VesselWeatherAlertsView");
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Undoes registrations first, then cleans the views hosted in this dashboard's regions,
        /// then releases commands and menus, and calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            // Each Unregister uses the same token, payload type and handler as its Register in the
            // constructor.
            Messenger.Default.Unregister<bool>(this, "MarineSetTabForCrewApproval", SetTabForCrewApproval);
            Messenger.Default.Unregister<string>(this, "SetDefaultVesselPosition", GetDefaultVesselId);
            Messenger.Default.Unregister<Lookup>(this, "HSEQSupOnMarinMinMaxVesselPosionMap", SetMinimisingVesselPosionMap);
            Messenger.Default.Unregister<int>(this, "IxmetorLTIToken", LTIRefresh);

            // Unsubscribes the navigate handler and the top-state handler.
            _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Unsubscribe(NavigateToDashboardContentHandler);
            _eventAggregator.GetEvent<ChangeDashboardTopStateEvent>().Unsubscribe(ChangeDashboardTopStateHandler);


            #region Cleanup Home Screen Region
            if (_regionManager != null)
            {
                // ToList takes a snapshot because regions are removed inside the loop. Removing
                // while enumerating the live collection would break the enumeration.
                var regionList = _regionManager.Regions.Where(x => x.Name.StartsWith("Dashboard.HSEQSuperintendent.")).ToList();

                foreach (var region in regionList)
                {
                    // Only the first active view is inspected. Its DataContext is cast to that
                    // view's paired view model, so each branch assumes that pairing, and the view
                    // model's Cleanup is called.
                    if (region.ActiveViews != null && region.ActiveViews.Any())
                    {
                        if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.WorkAndRest.HSEQWorkAndRestHoursView)
                          && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.WorkAndRest.HSEQWorkAndRestHoursView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.WorkAndRest.HSEQWorkAndRestHoursViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.WorkAndRest.HSEQWorkAndRestHoursView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }

                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus.VesselStatusView)
                           && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus.VesselStatusView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.VesselStatus.VesselStatusViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus.VesselStatusView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }

                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.DrillsAndCampaign.HSEQDrillsAndCampaignActivitiesView)
                             && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.DrillsAndCampaign.HSEQDrillsAndCampaignActivitiesView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign.HSEQDrillsAndCampaignActivitiesViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.DrillsAndCampaign.HSEQDrillsAndCampaignActivitiesView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.IXMETORJobSafetyAnalysisView)
                            && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.IXMETORJobSafetyAnalysisView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.HazOcc.IXMETORJobSafetyAnalysisViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.IXMETORJobSafetyAnalysisView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.HazardousOccurrencesView)
                            && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.HazardousOccurrencesView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.HazOcc.HazardousOccurrencesViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.HazardousOccurrencesView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Regs4Ships.FeedView)
                            && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Regs4Ships.FeedView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Regs4Ships.FeedViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Regs4Ships.FeedView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.ActivitiesView)
                            && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.ActivitiesView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.ActivitiesViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.ActivitiesView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.ActivitiesChartView)
                            && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.ActivitiesChartView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Chart.ActivitiesChartViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.ActivitiesChartView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.HSEQActivitiesListView)
                            && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.HSEQActivitiesListView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.List.HSEQActivitiesListViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.HSEQActivitiesListView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus.VesselStatusMapView)
                           && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus.VesselStatusMapView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.VesselStatus.VesselStatusMapViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus.VesselStatusMapView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.CrewAppraisal.FSCrewAppraisalDetailsView)
                           && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.CrewAppraisal.FSCrewAppraisalDetailsView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.CrewAppraisal.FSCrewAppraisalDetailsViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.CrewAppraisal.FSCrewAppraisalDetailsView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }

                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.CrewPendingApproval.CrewPendingApprovalDetailsView)
                          && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.CrewPendingApproval.CrewPendingApprovalDetailsView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.CrewPendingApproval.CrewPendingApprovalDetailsViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.CrewPendingApproval.CrewPendingApprovalDetailsView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Certificates.MarineCertificatesMaxView)
                          && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Certificates.MarineCertificatesMaxView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Certificates.CertificatesMaxViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Certificates.MarineCertificatesMaxView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.MOC.HSEQManagementOfChangeMaxView)
                          && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.MOC.HSEQManagementOfChangeMaxView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.MOC.HSEQManagementOfChangeMaxViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.MOC.HSEQManagementOfChangeMaxView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.COW.MarineControlOfWorkDashboardMaxView)
                          && ((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.COW.MarineControlOfWorkDashboardMaxView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.COW.MarineControlOfWorkDashboardMaxViewModel)((EvraTo.Framework.Dashboard.HSEQSuperintendent.View.COW.MarineControlOfWorkDashboardMaxView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }

                    }
                    // The region is removed whether or not it had an active view or a matching
                    // branch.
                    _regionManager.Regions.Remove(region.Name);
                }
            }
            #endregion

            #region Cleanup Commands

            // Setting the command fields to null lets the lazy properties build new commands if
            // they are read again.
            MaximizingContentCommand = null;
            MinimizingContentCommand = null;
            _vesselWeatherAlertsCommand = null;
            _hazoccAnalysisReportCommand = null;
            _omvAnalysisReportCommand = null;
            _pscAnalysisReportCommand = null;
            _vesselInspectionListReportCommand = null;
            #endregion
            #region Cleanup Workarounds

            // The field is set to null only if a command was ever created.
            if (_collapseSideCommand != null)
                _collapseSideCommand = null;
            #endregion
            #region Cleanup Data Members

            // Each menu is cleaned before its reference is dropped, so its own items are released
            // first.
            if (_crewMenu != null)
            {
                _crewMenu.Cleanup();
                _crewMenu = null;
            }
            if (_shipsureBI != null)
            {
                _shipsureBI.Cleanup();
                _shipsureBI = null;
            }
            // These go through the public setters, so views bound to them get a PropertyChanged
            // notification carrying null.
            if (AnalysisActions != null)
            {
                AnalysisActions.Cleanup();
                AnalysisActions = null;
            }
            if (Dashboard != null)
            {
                Dashboard.Cleanup();
                Dashboard = null;
            }
            if (Actions != null)
            {
                Actions.Cleanup();
                Actions = null;
            }
            #endregion
            // The base cleanup runs last, after this class's own state has been released.
            base.Cleanup();
        }
        #endregion
    }
}
