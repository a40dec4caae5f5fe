/*
 * Runs the dashboard start screen: it builds menus whose items depend on security-key permissions,
 * reacts to Prism events and MvvmLight messages, and swaps views in the Prism regions whose names
 * start with "Dashboard.HSEQManager.". Content tiles raise NavigateToDashboardContentEvent. The
 * handler records the last content and maximizes it when the same key arrives again, and Navigate
 * both requests the region view and publishes RefreshContentRequestEvent with the view key. The
 * fleet id carried by RefreshDashboardContentEvent enables the vessel inspection list report
 * command. Refresh sets the title from the module's navigator tooltip, and Cleanup releases the
 * subscriptions, the regions, the menus and the commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Resolution;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.Module.ViewModel.Reports;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQManager.View;
using EvraTo.Framework.Dashboard.HSEQManager.View.MOC;
using EvraTo.Framework.Dashboard.HSEQManager.View.PortStateControl;
using EvraTo.Framework.Dashboard.HSEQManager.View.Regs4Ships;
using EvraTo.Framework.Dashboard.HSEQManager.View.Targets;
using EvraTo.Framework.Dashboard.HSEQManager.View.VesselStatus;
using EvraTo.Framework.Dashboard.HSEQManager.View.WorkAndRestHours;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.COW;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.CrewAppraisal;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.CrewPendingApproval;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.HazOcc;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.MOC;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OMV;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.PortStateControl;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Regs4Ships;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.VesselStatus;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.WorkAndRestHours;
using UserFleet = EvraTo.DataServices.Shared.Contracts.Common.UserFleet;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel
{
    /// <summary>
    /// Registers messenger handlers and event subscriptions in its constructor. Cleanup must be
    /// called to undo those and to remove the dashboard regions this view model navigates into.
    /// </summary>
    public class StartViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set by the "SetTabForCrewApproval" message. While true, maximizing vessel status also
        /// sends true on "HSEQCrewVesselDetailTab". Minimizing vessel status resets it to false.
        /// </summary>
        private bool _crewStatus;
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;
        private bool _isTopContentExpanded;
        /// <summary>
        /// Last content received from NavigateToDashboardContentEvent, null until the first event
        /// arrives; its ContentKey is compared with the next event's key to detect a repeat.
        /// </summary>
        private NavigateToDashboardContent _maximizedContentKey;
        /// <summary>
        /// Fleet id from the last non-null RefreshDashboardContentEvent parameters. A null or empty
        /// value disables the vessel inspection list report.
        /// </summary>
        private string _fleetId;
        /// <summary>
        /// Text of the form "Alerts (n)" set by SetVesselWeatherAlertsContent; it stays null until
        /// that task completes.
        /// </summary>
        private string _vesselWeatherAlertsContent;
        /// <summary>
        /// Updated only through the "HSEQManagerLTIToken" message.
        /// </summary>
        private int _lti;
        /// <summary>
        /// Backing field for IsCollapseVisible. It starts true in the constructor and CollapseSide
        /// flips it.
        /// </summary>
        private bool _sCollapseVisible;

        /// <summary>
        /// Lazily built menu roots. Cleanup calls Cleanup on each one and sets it to null, so
        /// reading the property again builds a fresh menu.
        /// </summary>
        private MenuItem _fleets;
        private MenuItem _reports;
        private AvailableDashboardsMenuViewModel _dashboard;
        private DashboardActionsMenuItemViewModel _actions;
        private MenuItem _analysisActions;
        private MenuItem _shipsureBI;

        private string _headerForDashboard;

        // Relay Commands
        private RelayCommand _vesselWeatherAlertsCommand;
        private RelayCommand _collapseSideCommand;
        private RelayCommand _hazoccAnalysisReportCommand;
        private RelayCommand _omvAnalysisReportCommand;
        private RelayCommand _pscAnalysisReportCommand;
        private RelayCommand _vesselInspectionListReportCommand;

        #endregion Fields

        #region Properties

        public string VesselWeatherAlertsContent
        {
            get => _vesselWeatherAlertsContent;
            set => Set(() => VesselWeatherAlertsContent, ref _vesselWeatherAlertsContent, value);
        }

        public int LTI
        {
            get => _lti;
            set => Set(() => LTI, ref _lti, value);
        }

        public bool IsCollapseVisible
        {
            get => _sCollapseVisible;
            set => Set(() => IsCollapseVisible, ref _sCollapseVisible, value);
        }

        /// <summary>
        /// Mirrors the bool carried by ChangeDashboardTopStateEvent.
        /// </summary>
        public bool IsTopContentExpanded
        {
            get => _isTopContentExpanded;
            set => Set(ref _isTopContentExpanded, value);
        }

        public NavigateToDashboardContent MaximizedContentKey
        {
            get => _maximizedContentKey;
            set => Set(ref _maximizedContentKey, value);
        }

        /// <summary>
        /// Built on first read, so the permission checks inside the builders run once per instance
        /// and not on every binding read.
        /// </summary>
        public MenuItem Fleets => _fleets ?? (_fleets = GetFleets());
        public MenuItem Reports => _reports ?? (_reports = GetReports());
        public AvailableDashboardsMenuViewModel Dashboard
        {
            get => _dashboard;
            set => Set(() => Dashboard, ref _dashboard, value);
        }

        public DashboardActionsMenuItemViewModel Actions
        {
            get => _actions;
            set => Set(() => Actions, ref _actions, value);
        }

        public ICommand MaximizingContentCommand { get; private set; }
        public ICommand MinimizingContentCommand { get; private set; }
        public MenuItem AnalysisActions
        {
            get => _analysisActions;
            set => Set(() => AnalysisActions, ref _analysisActions, value);
        }

        /// <summary>
        /// The security key check in GetShipsureBI happens once, when this property is first read;
        /// later permission changes are not picked up.
        /// </summary>
        public MenuItem ShipsureBI => _shipsureBI ?? (_shipsureBI = GetShipsureBI());

        public string HeaderForDashboard
        {
            get => _headerForDashboard;
            set => Set(() => HeaderForDashboard, ref _headerForDashboard, value);
        }

        #endregion Properties

        #region Relay Commands

        /// <summary>
        /// Each command is created on first access and cached in its field until Cleanup sets the
        /// field to null.
        /// </summary>
        public RelayCommand VesselWeatherAlertsCommand
        {
            get => _vesselWeatherAlertsCommand ?? (_vesselWeatherAlertsCommand = new RelayCommand(NavigateVesselWeatherAlerts));
        }

        public RelayCommand CollapseSideCommand
        {
            get => _collapseSideCommand ?? (_collapseSideCommand = new RelayCommand(CollapseSide));
        }

        public RelayCommand HazOccAnalysisReportCommand
        {
            get => _hazoccAnalysisReportCommand ?? (_hazoccAnalysisReportCommand = new RelayCommand(HazOccAnalysisReportAction));
        }

        public RelayCommand OMVAnalysisReportCommand
        {
            get => _omvAnalysisReportCommand ?? (_omvAnalysisReportCommand = new RelayCommand(OMVAnalysisReportAction));
        }

        public RelayCommand PSCAnalysisReportCommand
        {
            get => _pscAnalysisReportCommand ?? (_pscAnalysisReportCommand = new RelayCommand(PSCAnalysisReportAction));
        }

        public RelayCommand VesselInspectionListReportCommand
        {
            // CanExecute depends on _fleetId. Refreshed calls RaiseCanExecuteChanged after storing
            // a new id, so bound controls query it again.
            get => _vesselInspectionListReportCommand ?? (_vesselInspectionListReportCommand = new RelayCommand(VesselInspectionListReport, CanVesselInspectionListReport));
        }

        #endregion Relay Commands

        /// <summary>
        /// Before each Subscribe, ClearAllSubscriptions is called with the owner name
        /// "StartViewModel". Afterwards, AddEventAggregatorDetails records the returned token
        /// together with the event name and the owner name.
        /// </summary>
        public StartViewModel(IRegionManager regionManager, IEventAggregator eventAggregator) : base("HSEQ Manager Dashboard", "HSEQ Manager Dashboard", new ResourceIcon("VesselGeometry"))
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;

            // The tokens must match the senders' tokens exactly. The same token and handler pairs
            // are unregistered in Cleanup.
            Messenger.Default.Register<int>(this, "HSEQManagerLTIToken", LTIRefresh);
            Messenger.Default.Register<bool>(this, "SetTabForCrewApproval", SetTabForCrewApproval);

            _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().ClearAllSubscriptions("StartViewModel");
            var NavigateToDashboardContentHandlerRef = _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Subscribe(NavigateToDashboardContentHandler);
            AddEventAggregatorDetails("NavigateToDashboardContentEvent", "StartViewModel", NavigateToDashboardContentHandlerRef);

            _eventAggregator.GetEvent<ChangeDashboardTopStateEvent>().ClearAllSubscriptions("StartViewModel");
            var ChangeDashboardTopStateHandlerRef = _eventAggregator.GetEvent<ChangeDashboardTopStateEvent>().Subscribe(ChangeDashboardTopStateHandler);
            AddEventAggregatorDetails("ChangeDashboardTopStateEvent", "StartViewModel", ChangeDashboardTopStateHandlerRef);

            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().ClearAllSubscriptions("StartViewModel");
            var RefreshedHandlerRef = eventAggregator.GetEvent<RefreshDashboardContentEvent>().Subscribe(Refreshed);
            AddEventAggregatorDetails("RefreshDashboardContentEvent", "StartViewModel", RefreshedHandlerRef);

            Dashboard = new AvailableDashboardsMenuViewModel();
            // The refresh action passed here is RefreshDashboard, which publishes
            // RefreshAllRequestEvent.
            Actions = new DashboardActionsMenuItemViewModel(RefreshDashboard);
            IsCollapseVisible = true;

            InitializeCommands();
            InitAnalysisActions();

            // The task is started but not awaited, so the constructor returns at once and
            // VesselWeatherAlertsContent is filled in after both service calls finish.
            var weatherAlertsTask = SetVesselWeatherAlertsContent();
        }

        /// <summary>
        /// Maps a content key to a region and the maximized view to show there; a key that matches
        /// no case does nothing. Only the targets case uses content.ViewKey, and it falls back to
        /// "TargetsView" when that is null or empty. Example: "VesselStatusContentKey" with
        /// _crewStatus true navigates to VesselStatusMaxView and then sends true on
        /// "HSEQCrewVesselDetailTab".
        /// </summary>
        private void MaximizingContentExecute(NavigateToDashboardContent content)
        {
            switch (content.ContentKey)
            {
                case "TargetsContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerTargetsRegion", !String.IsNullOrEmpty(content.ViewKey) ? content.ViewKey : "TargetsView");
                    break;
                case "OilMajorVettingContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerOilMajorVettingRegion", "OilMajorVettingView");
                    break;
                case "HazardousOccurrencesContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerHazOccRegion", "HSEQManagerHazardousOccurencesMaxView");
                    break;
                case "JobSafetyAnalysisContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerJobSafetyAnalysisRegion", "JobSafetyAnalysisView");
                    break;
                case "OfficeInspectionsODContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerOfficeInspectionsODContentRegion", "OfficeInspectionsODMaxView");
                    break;
                case "CrewAppraisalContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerCrewAppraisalContentRegion", "HSEQFSCrewAppraisalDetailsView");
                    break;
                case "CrewPendingApprovalContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerCrewPendingApprovalRegion", "HSEQCrewPendingApprovalDetailsView");
                    break;
                    case "VesselStatusContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerVesselStatusRegion", "VesselStatusMaxView");
                    if (_crewStatus)
                    {
                        Messenger.Default.Send(true, "HSEQCrewVesselDetailTab");
                    }
                    break;
                case "ActivitiesContentKey":
                    // Activities share the targets region and replace whatever view it currently
                    // shows.
                    Navigate("Dashboard.HSEQManager.HSEQManagerTargetsRegion", "HSEQManagerActivitiesView");
                    break;
                case "WorkAndRestHoursContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerWorkAndRestHoursRegion", "WorkAndRestHoursView");
                    break;
                case "ManagementOfChangeContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagementOfChangeRegion", "ManagementOfChangeMaxView");
                    break;
                case "ControlOfWorkContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQCowDashboardDetailsRegion", "ControlOfWorkDashboardMaxView");
                    break;
            }
        }

        /// <summary>
        /// Restores the normal views for fewer keys than the maximize switch. Keys such as crew
        /// appraisal, activities, management of change and control of work match no case here. Oil
        /// major vetting, job safety analysis and work and rest hours navigate to the same view in
        /// both directions, and office inspections stays on its max view.
        /// </summary>
        private void MinimizingContentExecute(NavigateToDashboardContent content)
        {
            switch (content.ContentKey)
            {
                case "TargetsContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerTargetsRegion", "TargetsView");
                    break;
                case "OilMajorVettingContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerOilMajorVettingRegion", "OilMajorVettingView");
                    break;
                case "HazardousOccurrencesContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerHazOccRegion", "HSEQManagerHazardousOccurencesView");
                    break;
                case "JobSafetyAnalysisContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerJobSafetyAnalysisRegion", "JobSafetyAnalysisView");
                    break;
                case "OfficeInspectionsODContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerOfficeInspectionsODContentRegion", "OfficeInspectionsODMaxView");
                    break;
                // Leaving vessel status always clears the crew flag and sends false, even if no
                // crew approval message was received.
                case "VesselStatusContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerVesselStatusRegion", "VesselStatusView");
                    _crewStatus = false;
                    Messenger.Default.Send(false, "HSEQCrewVesselDetailTab");
                    break;
                case "WorkAndRestHoursContentKey":
                    Navigate("Dashboard.HSEQManager.HSEQManagerWorkAndRestHoursRegion", "WorkAndRestHoursView");
                    break;
            }
        }

        /// <summary>
        /// The first event only records the content. A later event whose ContentKey equals the
        /// recorded one maximizes that content; any other key just replaces the record. Example:
        /// events A, A maximize A on the second event; events A, B, B maximize B on the third.
        /// </summary>
        private void NavigateToDashboardContentHandler(NavigateToDashboardContent content)
        {
            if (MaximizedContentKey != null)
            {
                if (MaximizedContentKey.ContentKey == content.ContentKey)
                    MaximizingContentExecute(content);
            }

            MaximizedContentKey = content;
        }

        private void ChangeDashboardTopStateHandler(bool expanded)
        {
            IsTopContentExpanded = expanded;
        }

        private void LTIRefresh(int ltiValue)
        {
            LTI = ltiValue;
        }

        private void SetTabForCrewApproval(bool crewStatus)
        {
            _crewStatus = crewStatus;
        }

        /// <summary>
        /// Loads the module list and picks the first module whose ModuleName equals the navigation
        /// context's module name. The regex inserts a space between a lowercase letter and a
        /// following capital, and before the last capital of a capital run that is followed by a
        /// lowercase letter. For example, "HSEQManagerDashboard" becomes "HSEQ Manager Dashboard".
        /// </summary>
        private async Task GetModulesForUser()
        {
            var modules = await VMService.ModuleService.GetModules();
            var selectedModule = modules.FirstOrDefault(x => x.ModuleName == NavigationContext.ModuleName);
            // Get the tooltip of the module  (A navigator of the selected module (default) module must be defined). This is used as the header for the dashboard
            HeaderForDashboard = Regex.Replace(selectedModule.NavigatorTooltip, @"(?<=[a-z])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
        }

        /// <summary>
        /// Only the alert fetch is inside the try, so if that fetch fails the list stays empty and
        /// the text becomes "Alerts (0)". Alerts are kept only for vessels in the user's fleet and
        /// then counted by distinct Imo, so several alerts for one ship count once. Example:
        /// in-fleet alerts for ships X, X and Y, plus one alert for a ship outside the fleet, give
        /// "Alerts (2)".
        /// </summary>
        private async Task SetVesselWeatherAlertsContent()
        {
            var forecastAlerts = new List<RouteForecastAlert>();

            try
            {
                forecastAlerts = await VMService.DataService.RoutingForVesselService
                    .GetAlertData();
            }
            catch (Exception)
            {
                //Do nothing. They can get the alerts on their own later.
            }

            List<VesselDetails> vessels = await VMService.DataService.VesselServiceCoreAPI.GetUserFleetVessels();
            var vesselIds = vessels.Select(s => s.VesselId).ToList();

            // Filters through a list built from the user fleet vessel ids. Each alert's
            // VesselDetailsObj is read here.
            forecastAlerts = forecastAlerts.Where(x => vesselIds.Contains(x.VesselDetailsObj.VesselId)).ToList();
            var dtGroupedRouteForecastAlertsCount = forecastAlerts.Select(s => s.Imo).Distinct().Count();

            VesselWeatherAlertsContent = $"Alerts ({dtGroupedRouteForecastAlertsCount})";
        }

        /// <summary>
        /// Makes bound controls re-query whether the vessel inspection list report can run.
        /// </summary>
        private void CanExecuteChanged()
        {
            VesselInspectionListReportCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Publishes with empty parameters. Subscribers of RefreshAllRequestEvent receive no fleet
        /// id from this call.
        /// </summary>
        private void RefreshDashboard()
        {
            _eventAggregator.GetEvent<RefreshAllRequestEvent>().Publish(new DashboardContentParameters());
        }

        /// <summary>
        /// Null parameters keep the previous fleet id, but the command state is still re-evaluated.
        /// </summary>
        void Refreshed(DashboardContentParameters parameters)
        {
            if (parameters != null)
            {
                _fleetId = parameters.FltId;
            }

            CanExecuteChanged();
        }

        /// <summary>
        /// Bound to CollapseSideCommand; each call flips visibility, so two calls restore the
        /// original state.
        /// </summary>
        public void CollapseSide()
        {
            IsCollapseVisible = !IsCollapseVisible;
        }

        /// <summary>
        /// Typed commands receive the NavigateToDashboardContent from the binding's command
        /// parameter and pass it to the matching switch.
        /// </summary>
        private void InitializeCommands()
        {
            MaximizingContentCommand =
                new RelayCommand<NavigateToDashboardContent>((context) => MaximizingContentExecute(context));
            MinimizingContentCommand =
                new RelayCommand<NavigateToDashboardContent>((context) => MinimizingContentExecute(context));
        }

        /// <summary>
        /// Returns without doing anything if either key is null, empty or whitespace. Otherwise it
        /// requests the view in the region and then publishes RefreshContentRequestEvent carrying
        /// the same view key, so subscribers learn which view was just requested.
        /// </summary>
        private void Navigate(string regionKey, string viewKey)
        {
            if (string.IsNullOrWhiteSpace(regionKey) || string.IsNullOrWhiteSpace(viewKey)) return;

            _regionManager.RequestNavigate(regionKey, viewKey);
            _eventAggregator.GetEvent<RefreshContentRequestEvent>().Publish(
                new DashboardContentParameters()
                {
                    ViewKey = viewKey
                });
        }

        /// <summary>
        /// Returns a large container that stays empty unless the security key grants permission;
        /// with permission it holds a single item that runs ShipsureBINavigation. VVPDashboard
        /// checks the same module name and key string when its item is clicked.
        /// </summary>
        private MenuItem GetShipsureBI()
        {
            var dashboardItem = new MenuItem()
            {
                DisplaySize = DisplaySize.Large
            };
            var billingPermission = VMService.ModuleService.GetSecurityKey("HSEQManagerDashboard", "BA9189FC-844F-4A14-AF26-00D2EF441791");
            if (billingPermission.Permission)
            {
                MenuItem apps = new MenuItem("ShipSure BI", "Navigate to ShipSure Business Intelligence reports", new ResourceIcon("ArrowRightGeometry"), new RelayCommand(ShipsureBINavigation), null)
                {
                    DisplaySize = DisplaySize.Large
                };
                dashboardItem.Items.Add(apps);
            }

            return dashboardItem;
        }

        /// <summary>
        /// Returns an empty item, so the Reports menu has no entries.
        /// </summary>
        private MenuItem GetReports()
        {
            var reportsItem = new MenuItem();
            return reportsItem;
        }

        /// <summary>
        /// Holds a single large Favourites item, whose command calls UserFleet.
        /// </summary>
        private MenuItem GetFleets()
        {
            var fleetItem = new MenuItem
            {
                DisplaySize = DisplaySize.Large
            };

            MenuItem userFleet =
                    new MenuItem("Favourites", "Manage user favourite vessels fleets.",
                        new ResourceIcon("MyGroupGeometry"), new RelayCommand(UserFleet), null)
                    {
                        DisplaySize = DisplaySize.Large
                    };
            fleetItem.Items.Add(userFleet);
            return fleetItem;
        }

        /// <summary>
        /// Builds an empty large menu item with no children.
        /// </summary>
        private MenuItem GetDashboards()
        {
            var dashboardsItem = new MenuItem()
            {
                DisplaySize = DisplaySize.Large
            };
            return dashboardsItem;
        }

        /// <summary>
        /// Opens the user favourites screen in the current navigation context.
        /// </summary>
        private void UserFleet()
        {
            VMService.ModuleNavigationService.Home.HomeNavigateUserFavourites(NavigationContext);
        }

        /// <summary>
        /// Opens the analysis with a parameter whose IncidentFilter is a new, default filter.
        /// </summary>
        private void HazOccAnalysisReportAction()
        {
            HazOcsParameter _param = new HazOcsParameter();
            _param.IncidentFilter = new IncidentFilter();
            VMService.ModuleNavigationService.HazOcs.NavigateAnalysis(NavigationContext,_param);
        }

        private void OMVAnalysisReportAction()
        {
            VMService.ModuleNavigationService.Inspection.InspectionSIRENavigateAnalysis(NavigationContext);
        }

        private void PSCAnalysisReportAction()
        {
            VMService.ModuleNavigationService.Inspection.InspectionPSCNavigateAnalysis(NavigationContext);
        }

        /// <summary>
        /// Used both as the command's CanExecute and as a guard inside VesselInspectionListReport.
        /// </summary>
        private bool CanVesselInspectionListReport()
        {
            return !string.IsNullOrEmpty(_fleetId);
        }

        /// <summary>
        /// Rechecks the fleet id because Execute can be called even when CanExecute is false. The
        /// fleet id travels in a Unity ParameterOverrides entry named "parameters", and Unity
        /// matches that name against a constructor parameter of the resolved type.
        /// </summary>
        private void VesselInspectionListReport()
        {
            if (!CanVesselInspectionListReport()) { return; }

            var parameters = new VesselInspectionListReportViewModelParameters();
            parameters.FleetId = _fleetId;
            ParameterOverrides overrides = new ParameterOverrides();
            overrides.Add("parameters", parameters);

            VMService.ModuleNavigationService.Common.NavigateVesselInspectionListReport(NavigationContext, overrides);
        }

        /// <summary>
        /// Rebuilds AnalysisActions from three permission checks in a fixed order: the operational
        /// risk item (added through the children list), then the SentinelDashboard item, then the
        /// VVPDashboard item. If no permission is granted, the menu stays empty. The first check
        /// passes the dashboard module name, while the other two pass an empty module name.
        /// </summary>
        private void InitAnalysisActions()
        {
            List<MenuItem> children = new List<MenuItem>();

            AnalysisActions = new MenuItem();

            if (AnalysisActions != null || AnalysisActions.Items.Any())
            {
                AnalysisActions.Items.Clear();
            }


            var operationalRiskAnalyzerPermission = VMService.ModuleService.GetSecurityKey("HSEQManagerDashboard", "C9020919-04FE-480E-B18A-9E8F77593865");
            if (operationalRiskAnalyzerPermission.Permission)
            {
                children.Add(new MenuItem("Operational Risk Analyzer", "Operational Risk Analyzer", "AlertGeometry",
                    new RelayCommand(NavigateToOperationalRiskAnalyzer))
                {
                    DisplaySize = DisplaySize.Large
                });
            }

            if (children.Any())
            {
                AnalysisActions.Items.AddRange(children);
            }

            var sentinelPermission =
                VMService.ModuleService.GetSecurityKey("", "D066F519-EF70-48B5-B999-468267402FF4");
            if (sentinelPermission.Permission)
            {
                var sentinelDashboard =
                    new MenuItem("Sentinel", "Link to the Sentinel dashboard.",
                        new ResourceIcon("ShieldGeometry"), new RelayCommand(SentinelDashboard), null)
                    {
                        DisplaySize = DisplaySize.Large
                    };
                AnalysisActions.Items.Add(sentinelDashboard);
            }


            var vvpDashboardPermission =
                VMService.ModuleService.GetSecurityKey("", "54D5971C-CB9C-4FBF-B4A7-47FF4A1FC10D");
            if (vvpDashboardPermission.Permission)
            {

                var vvpDashboard =
                    new MenuItem("VVP", "Link to the VVP",
                        new ResourceIcon("ArrowRightGeometry"), new RelayCommand(VVPDashboard), null)
                    {
                        DisplaySize = DisplaySize.Large
                    };
                AnalysisActions.Items.Add(vvpDashboard);
            }
        }

        /// <summary>
        /// Runs when the VVP item is clicked, which only exists once its own key has granted
        /// permission in InitAnalysisActions. It then checks a second key: with that permission it
        /// opens the report named by the ReportName and ReportId entries, and without it it shows
        /// an alert.
        /// </summary>
        private void VVPDashboard()
        {
            var billingPermission = VMService.ModuleService.GetSecurityKey("HSEQManagerDashboard", "BA9189FC-844F-4A14-AF26-00D2EF441791");
            if (billingPermission.Permission)
            {
                Dictionary<string, object> parameter = new Dictionary<string, object>
                {
                    { "ReportName" ,"VVP" },
                    { "ReportId", "d732847a-8680-481f-9219-6fb13b69fb7c" }
                };
                VMService.ModuleNavigationService.DundasBINavigation.NavigaetShipsureBISelectedItem(NavigationContext, parameter);
            }
            else
                VMService.DialogService.Alert("You do not have access to Shipsure BI. Please contact the administrator. ");


        }
        /// <summary>
        /// Opens the Sentinel start view with a default navigation parameter.
        /// </summary>
        private void SentinelDashboard()
        {
            SentinelDashboardNavigationParameter parameter = new SentinelDashboardNavigationParameter();
            VMService.ModuleNavigationService.SentinelDashboard.NavigateSentinelDashboardStartView(NavigationContext, parameter);
        }
        /// <summary>
        /// The only navigation call here that takes no NavigationContext.
        /// </summary>
        private void NavigateToOperationalRiskAnalyzer()
        {
            VMService.ModuleNavigationService.OperationalRiskAnalyzer.NavigateOperationalRiskAnalyzerStartView();

        }

        /// <summary>
        /// Target of the single item that GetShipsureBI adds when the permission is granted.
        /// </summary>
        private void ShipsureBINavigation()
        {
            VMService.ModuleNavigationService.DundasBINavigation.NavigateDundasBI(NavigationContext);

        }
        /// <summary>
        /// Navigates by module and view name instead of by region key.
        /// </summary>
        private void NavigateVesselWeatherAlerts()
        {
            VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateToModule("Common", "VesselWeatherAlertsView");
        }

        /// <summary>
        /// Broadcasts the navigation context on the "Context" token, waits for the header, sets
        /// Title from it, and only then calls base.Refresh. Because the method is async void, its
        /// caller resumes at the first await, so base.Refresh runs later than the caller's own
        /// return.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            Messenger.Default.Send<EvraTo.Framework.Common.Services.INavigationContext>(NavigationContext, "Context");
            await GetModulesForUser();
            Title = HeaderForDashboard;
            base.Refresh(parameter);
        }

        /// <summary>
        /// Unregisters both messenger handlers and unsubscribes the navigate and top-state
        /// handlers. It then cleans and removes every dashboard region before releasing the
        /// commands and menus.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<int>(this, "HSEQManagerLTIToken", LTIRefresh);
            Messenger.Default.Unregister<bool>(this, "SetTabForCrewApproval", SetTabForCrewApproval);

            _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Unsubscribe(NavigateToDashboardContentHandler);
            _eventAggregator.GetEvent<ChangeDashboardTopStateEvent>().Unsubscribe(ChangeDashboardTopStateHandler);
            if (_regionManager != null && _regionManager.Regions != null)
            {
                // ToList copies the matching regions first, so removing regions inside the loop
                // does not change the sequence being enumerated.
                var regions = _regionManager.Regions.Where(x => x.Name.StartsWith("Dashboard.HSEQManager.")).ToList();
                foreach (var region in regions)
                {
                    if (region.ActiveViews != null && region.ActiveViews.Any())
                    {
                        // Only the first active view is checked, and it is matched by exact type,
                        // so a subclass of a listed view is not matched. Each branch casts the
                        // DataContext to the view model paired with that view and relies on that
                        // pairing holding.
                        if (region.ActiveViews.FirstOrDefault().GetType() == typeof(WorkAndRestHoursView) &&
                            ((WorkAndRestHoursView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((WorkAndRestHoursViewModel)((WorkAndRestHoursView)region.ActiveViews.FirstOrDefault())
                                .DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(PortStateControlView) &&
                                 ((PortStateControlView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((PortStateControlViewModel)((PortStateControlView)region.ActiveViews.FirstOrDefault())
                                .DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(OilMajorVettingView) &&
                                 ((OilMajorVettingView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((OilMajorVettingViewModel)((OilMajorVettingView)region.ActiveViews.FirstOrDefault())
                                .DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(JobSafetyAnalysisView) &&
                                 ((JobSafetyAnalysisView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((JobSafetyAnalysisViewModel)((JobSafetyAnalysisView)region.ActiveViews.FirstOrDefault())
                                .DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(FeedView) &&
                                 ((FeedView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((FeedViewModel)((FeedView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(TargetsView) &&
                                 ((TargetsView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((TargetsViewModel)((TargetsView)region.ActiveViews.FirstOrDefault()).DataContext)
                                .Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(HSEQFSCrewAppraisalDetailsView) &&
                                 ((HSEQFSCrewAppraisalDetailsView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((FSCrewAppraisalDetailsViewModel)((HSEQFSCrewAppraisalDetailsView)region.ActiveViews.FirstOrDefault()).DataContext)
                                .Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(HSEQCrewPendingApprovalDetailsView) &&
                                 ((HSEQCrewPendingApprovalDetailsView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((CrewPendingApprovalDetailsViewModel)((HSEQCrewPendingApprovalDetailsView)region.ActiveViews.FirstOrDefault()).DataContext)
                                .Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(VesselStatusView) &&
                                 ((VesselStatusView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((VesselStatusViewModel)((VesselStatusView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(ManagementOfChangeMaxView) &&
                                 ((ManagementOfChangeMaxView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((ManagementOfChangeMaxViewModel)((ManagementOfChangeMaxView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                        else if (region.ActiveViews.FirstOrDefault().GetType() == typeof(ControlOfWorkDashboardMaxView) &&
                                ((ControlOfWorkDashboardMaxView)region.ActiveViews.FirstOrDefault()).DataContext != null)
                        {
                            ((ControlOfWorkDashboardMaxViewModel)((ControlOfWorkDashboardMaxView)region.ActiveViews.FirstOrDefault()).DataContext).Cleanup();
                        }
                    }

                    // The region is removed whether or not it had an active view or a matching
                    // view type.
                    _regionManager.Regions.Remove(region.Name);
                }
            }



            // Setting the command fields to null means the lazy properties would create new
            // commands if they were read after Cleanup.
            _vesselWeatherAlertsCommand = null;
            MaximizingContentCommand = null;
            MinimizingContentCommand = null;

            _hazoccAnalysisReportCommand = null;
            _pscAnalysisReportCommand = null;
            _omvAnalysisReportCommand = null;
            _vesselInspectionListReportCommand = null;

            if (_collapseSideCommand != null) _collapseSideCommand = null;

            // Each menu is cleaned before its field is set to null. Reading the lazy properties
            // afterwards would build new menus.
            if (_analysisActions != null)
            {
                _analysisActions.Cleanup();
                _analysisActions = null;
            }

            if (_shipsureBI != null)
            {
                _shipsureBI.Cleanup();
                _shipsureBI = null;
            }

            if (_fleets != null)
            {
                _fleets.Cleanup();
                _fleets = null;
            }

            if (_reports != null)
            {
                _reports.Cleanup();
                _reports = null;
            }

            // Dashboard and Actions are cleared through their setters, so bindings are notified of
            // the null value.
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

            // The base cleanup runs last, after all of this view model's own resources have been
            // released.
            base.Cleanup();
        }
    }
}
