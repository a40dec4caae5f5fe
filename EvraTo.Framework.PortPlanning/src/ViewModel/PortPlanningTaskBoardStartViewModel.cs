/*
 * Drives a screen that lists one vessel's port calls and shows a task board for the chosen call.
 * RefreshAsync reads the start parameters, loads modules and permissions together, builds the side
 * filter and applies defaults. Choosing a vessel then loads its header and its ports, and choosing
 * a port rebuilds the task board. The side filter's two events and two messenger messages feed
 * back into this chain, either by resetting the vessel or by reloading the ports. Creating or
 * advancing a port call first checks the vessel's voyage setup and shows an alert listing any
 * missing details.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Start.SideFilter;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;

namespace EvraTo.Framework.PortPlanning.ViewModel
{
    /// <summary>
    /// View model to display the port planning information as a task board
    /// </summary>
    public class PortPlanningTaskBoardStartViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Set only by GetPermissions and read by both the add-port-call and advance-port-planning
        /// commands. It stays at its previous value, false at first, when permissions fail to load,
        /// are cancelled or come back empty.
        /// </summary>
        private bool _hasCreatePortCallPermission;
        /// <summary>
        /// Last parameter raised by the side filter. ChangeSelectedVessel reads its MenuItem; port
        /// requests take their dates from the side filter itself instead.
        /// </summary>
        private PortPlanningStartParameter _parameter;
        /// <summary>
        /// Cached for the life of the view model: GetModulesListAsync fetches only while this is
        /// null, and Cleanup clears it.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.Module> _moduleList;
        /// <summary>
        /// Derived from _moduleList in SetModuleAccess and copied into each task board when it is
        /// created, so it must be set before any port is selected.
        /// </summary>
        private bool _hasPurchasingAccess;
        /// <summary>
        /// Defaults taken from the navigation dictionary. The PosId picks the first selected port,
        /// the vessel id and name seed SelectedVessel outside vessel view, and the dates seed the
        /// side filter.
        /// </summary>
        private string _defaultPosId;
        private string _defaultVesselId;
        private string _defaultVesselName;
        /// <summary>
        /// Convert.ToDateTime returns DateTime.MinValue for a null entry, so once ExtractParameters
        /// has run these two always hold a value.
        /// </summary>
        private DateTime? _defaultStartDate;
        private DateTime? _defaultEndDate;
        /// <summary>
        /// A new board is built for each selected port; it is null while no selected port has a
        /// PortId.
        /// </summary>
        private PortTaskBoardViewModel _tasksView;
        private SpecialisedObservableCollection<PortPlanningReportViewModel> _ports;
        private PortPlanningReportViewModel _selectedPort;
        private PortPlanningSideFilterViewModel _vesselTree;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private UserMenuItem _selectedVessel;
        private RelayCommand _viewVoyageDetailsCommand;
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _completeCommand;
        private RelayCommand _postponeToNextPortCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _addPortCallLocationCommand;
        private RelayCommand _advancePortPlanningCommand;
        private RelayCommand _refreshCommand;

        #endregion

        #region Public Properties

        public PortTaskBoardViewModel TasksView
        {
            get { return _tasksView; }
            set { Set(() => TasksView, ref _tasksView, value); }
        }

        public SpecialisedObservableCollection<PortPlanningReportViewModel> Ports
        {
            get { return _ports; }
            set { Set(() => Ports, ref _ports, value); }
        }

        public PortPlanningReportViewModel SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // port does not rebuild the task board.
                if (Set(() => SelectedPort, ref _selectedPort, value))
                {
                    OnSelectedPortChanged();
                }
            }
        }

        public PortPlanningSideFilterViewModel VesselTree
        { get { return _vesselTree; } set { Set(() => VesselTree, ref _vesselTree, value); } }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        { get { return _vesselHeaderDetail; } set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); } }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // A changed vessel starts a combined reload of the vessel header and the port
                // list.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        #endregion

        #region Commands

        public RelayCommand ViewVoyageDetailsCommand
        {
            get
            {
                // Commands are created on first access. RaiseCommandChanges checks the backing
                // fields so that it never creates a command just to notify it.
                return _viewVoyageDetailsCommand ??
                       (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails, CanViewVoyageDetails));
            }
        }

        public RelayCommand NavigateVesselCommand
        {
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        public RelayCommand CompleteCommand
        {
            get { return _completeCommand ?? (_completeCommand = new RelayCommand(Complete, CanComplete)); }
        }

        public RelayCommand PostponeToNextPortCommand
        {
            get
            {
                return _postponeToNextPortCommand ??
                       (_postponeToNextPortCommand = new RelayCommand(PostponeToNextPort, CanPostponeToNextPort));
            }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        public RelayCommand AddPortCallLocationCommand
        {
            get
            {
                return _addPortCallLocationCommand ??
                       (_addPortCallLocationCommand = new RelayCommand(AddPortCallLocation, CanAddPortCallLocation));
            }
        }

        public RelayCommand AdvancePortPlanningCommand
        {
            get
            {
                return _advancePortPlanningCommand ??
                       (_advancePortPlanningCommand = new RelayCommand(AdvancePortPlanning, CanAdvancePortPlanning));
            }
        }

        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(Refresh, CanRefresh));
            }
        }

        #endregion

        #region Constructor

        public PortPlanningTaskBoardStartViewModel()
            : base("Port Planning",
                  "Port Planning Module",
                  new ResourceIcon("AtPortGeometry"))
        {
            // Both subscriptions use string tokens, so only messages sent with exactly these
            // tokens arrive here. Cleanup removes them with the same tokens.
            Messenger.Default.Register<string>(this, "RefreshVoyageActivities", OnRefereshVoyageActivities);
            Messenger.Default.Register<VoyageListFilter>(this, "RefreshVoyageActivitiesWithDateFilterChanged",
                OnRefreshWithDateFilters);
        }

        #endregion

        #region Overrides

        public override async Task RefreshAsync(object parameter)
        {
            // Order matters: parameters first, so that SetDefaults can use them, then modules and
            // permissions, then access flags, then the side filter, then defaults.
            ExtractParameters(parameter);
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Both loads run at the same time. SetModuleAccess must wait for them because it reads
            // _moduleList.
            await Task.WhenAll(
                GetModulesListAsync(token),
                GetPermissions(token));

            SetModuleAccess();
            InitialseVesselTree();
            SetDefaults();

            // In vessel view the side filter's current parameter is applied straight away. That
            // sets SelectedVessel from its MenuItem and so starts the port load. Outside vessel
            // view, SetDefaults has already set the vessel.
            if (IsVesselView && VesselTree != null)
            {
                ApplyFilterAction(VesselTree.PortPlanningParameter);
            }
        }

        /// <summary>
        /// Refreshes the can-execute state of the task-related commands after a port change or a
        /// change of selection on the board. NavigateVessel has no condition and Refresh always
        /// returns true, so neither is notified here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_viewVoyageDetailsCommand != null)
            {
                ViewVoyageDetailsCommand.RaiseCanExecuteChanged();
            }

            if (_addPortCallLocationCommand != null)
            {
                AddPortCallLocationCommand.RaiseCanExecuteChanged();
            }

            if (_advancePortPlanningCommand != null)
            {
                AdvancePortPlanningCommand.RaiseCanExecuteChanged();
            }

            if (_completeCommand != null)
            {
                CompleteCommand.RaiseCanExecuteChanged();
            }

            if (_postponeToNextPortCommand != null)
            {
                PostponeToNextPortCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        #region View Voyage Details

        private bool CanViewVoyageDetails()
        {
            return SelectedPort != null;
        }

        private void ViewVoyageDetails()
        {
            if (SelectedPort != null)
            {
                IVoyageReportingNavigation navigation = VMService.ModuleNavigationService.VoyageReporting;
                // The filter runs from the ETD day to one month past the EOSP day, or one month
                // past the ETD day when there is no EOSP. For example, an EOSP at 14:30 gives an
                // end at midnight on the same day number of the next month. With neither date,
                // both bounds are null.
                navigation.NavigateStart(new VoyageListParameter
                {
                    FilterStartDate = SelectedPort.EtdDate?.Date,
                    FilterEndDate = SelectedPort.EospDate?.Date.AddMonths(1) ?? SelectedPort.EtdDate?.Date.AddMonths(1) ?? null,
                    VesselDetail = new VesselPreview { Id = SelectedPort.VesselId },
                    VesselId = SelectedPort.VesselId,
                    PosId = SelectedPort.PosId,
                    PlaId = SelectedPort.ActivityId,
                    IsAutoViewOpen = false
                });
            }
        }
        #endregion

        #region Create Port Call / Advance Port Planning Methods

        /// <summary>
        /// Same rule as CanAddPortCallLocation: the permission flag plus a selected vessel with a
        /// non-blank identifier.
        /// </summary>
        private bool CanAdvancePortPlanning()
        {
            return _hasCreatePortCallPermission &&
                   _selectedVessel != null &&
                   !string.IsNullOrWhiteSpace(_selectedVessel.Identifier);
        }

        private void AdvancePortPlanning()
        {
            // The task is started and not awaited, so the command returns at once while the check
            // runs.
            Task _ = AdvancePortPlanningAsync();
        }

        private async Task AdvancePortPlanningAsync()
        {
            var isValidSetup = await CheckVoyageSetupForVesselAsync();

            // The vessel is checked again after the await because the selection can change while
            // the setup check is running.
            if (isValidSetup && _selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAdvancePortPlanning(NavigationContext, new VoyageListParameter
                {
                    VesselId = _selectedVessel.Identifier
                });
            }
        }

        #endregion

        #region Start Functionalities

        /// <summary>
        /// Only a string-keyed dictionary is read. Any other parameter leaves the defaults from an
        /// earlier refresh in place. Each of the five keys is read through the indexer, so all of
        /// them must be present.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var paras = parameter as Dictionary<string, object>;

                if (paras != null)
                {
                    _defaultVesselId = Convert.ToString(paras["VesselId"]);
                    _defaultVesselName = Convert.ToString(paras["VesselName"]);
                    _defaultPosId = Convert.ToString(paras["PosId"]);
                    _defaultStartDate = Convert.ToDateTime(paras["StartDate"]);
                    _defaultEndDate = Convert.ToDateTime(paras["EndDate"]);
                }
            }
        }

        /// <summary>
        /// Dates go to the side filter only when both exist. Outside vessel view a new menu item
        /// for the default vessel is assigned, which goes through the SelectedVessel setter and, on
        /// a change, loads that vessel's ports.
        /// </summary>
        private void SetDefaults()
        {
            if (_vesselTree != null && _defaultStartDate.HasValue && _defaultEndDate.HasValue)
            {
                _vesselTree.SetDates(_defaultStartDate.Value, _defaultEndDate.Value);
            }

            if (!IsVesselView)
            {
                SelectedVessel = new UserMenuItem
                {
                    DisplayText = _defaultVesselName,
                    Identifier = _defaultVesselId,
                    UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                };
            }
        }

        #endregion

        #region Refresh button Command Function

        private void Refresh()
        {
            // Reloads only the port list. Modules, permissions and the vessel header are left as
            // they are.
            GetPorts();
        }

        private bool CanRefresh()
        {
            return true;
        }

        #endregion

        #region Modules Menu

        /// <summary>
        /// The busy indicator is added before the try and removed in finally, so the busy count is
        /// restored whether the load finishes, is cancelled or throws.
        /// </summary>
        private async Task GetModulesListAsync(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                if (_moduleList == null)
                {
                    _moduleList = await VMService.ModuleService.GetModules();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void SetModuleAccess()
        {
            // Access is granted when any loaded module has the exact name "Purchasing". With no
            // module list, access is false.
            _hasPurchasingAccess =
                _moduleList != null && _moduleList.Any(module => module.ModuleName == "Purchasing");
        }

        #endregion

        #region Query Vessels

        /// <summary>
        /// The side filter is built only once per instance; later refreshes reuse it and its
        /// handlers. Cleanup unhooks both handlers before disposing of it.
        /// </summary>
        private void InitialseVesselTree()
        {
            if (_vesselTree == null)
            {
                VesselTree = new PortPlanningSideFilterViewModel(NavigationContext);
                VesselTree.ApplyFilterAction += ApplyFilterAction;
                VesselTree.BlueRibbonFilterChanged += ApplyBlueRibbonFilterActions;
            }
        }

        /// <summary>
        /// A full filter change resets the vessel, and the vessel setter reloads the ports. If the
        /// vessel is unchanged, Set reports no change and nothing reloads here.
        /// </summary>
        private void ApplyFilterAction(PortPlanningStartParameter parameter)
        {
            _parameter = parameter;
            ChangeSelectedVessel();
        }

        /// <summary>
        /// A blue-ribbon change keeps the vessel and reloads the ports straight away. GetRequest
        /// reads the dates from the side filter.
        /// </summary>
        private void ApplyBlueRibbonFilterActions(PortPlanningStartParameter parameter)
        {
            _parameter = parameter;
            GetPorts();
        }

        private void ChangeSelectedVessel()
        {
            if (_parameter != null)
            {
                SelectedVessel = _parameter.MenuItem;
            }
        }

        /// <summary>
        /// The old board is cleaned up first because InitialiseTasksView only builds a board while
        /// _tasksView is null. Without that step the board would keep the previous port.
        /// </summary>
        private void OnSelectedPortChanged()
        {
            RaiseCommandChanges();
            CleanupTasksView();
            InitialiseTasksView();
            RefreshTasksView();
        }

        private void RefreshTasksView()
        {
            if (_selectedPort != null && _tasksView != null)
            {
                // When the side filter has no dates, the board falls back to the range from today
                // to six months ahead of today.
                _tasksView.SetParameters(_selectedPort.PortId, _selectedPort.PosId, _selectedVessel, _selectedPort.EospDate, _selectedPort.EtdDate,
                    VesselTree?.PortPlanningParameter != null && VesselTree.PortPlanningParameter.StartDate.HasValue
                    ? VesselTree.PortPlanningParameter.StartDate.Value
                    : DateTime.Today, VesselTree?.PortPlanningParameter != null && VesselTree.PortPlanningParameter.EndDate.HasValue
                    ? VesselTree.PortPlanningParameter.EndDate.Value
                    : DateTime.Today.AddMonths(6));
                _tasksView.FullPortName = _selectedPort.FullPortName;
                _tasksView.Refresh();
            }
        }

        private void InitialiseTasksView()
        {
            // A port with a blank PortId gets no board, and RefreshTasksView then does nothing for
            // it.
            if (_selectedPort != null && !string.IsNullOrWhiteSpace(_selectedPort.PortId) && _tasksView == null)
            {
                TasksView = new PortTaskBoardViewModel(NavigationContext, _selectedPort.PortId, _selectedPort.PosId)
                {
                    OnSelectionChanged = RaiseCommandChanges,
                    HasPurchasingAccess = _hasPurchasingAccess
                };
            }
        }

        #endregion

        #region Port Panel

        private void OnSelectedVesselChanged()
        {
            // Started without awaiting because property setters cannot await.
            Task _ = GetDetailsAsync();
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and then reused for each vessel; only its
            // VesselId changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);

            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void NavigateVessel()
        {
            // Navigates only when the header has loaded a vessel with both a name and an id.
            if (VesselHeaderDetail != null &&
                !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) &&
                !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.VesselDetail.Id);
            }
        }

        #endregion

        #region GetPorts

        private async Task GetDetailsAsync()
        {
            // One token covers this combined load; only the port query receives it, while the
            // header refresh runs without it.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetVesselHeaderDetail(_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier)
                    ? _selectedVessel.Identifier
                    : null),
                GetPortsAsync(token));
        }

        private void GetPorts()
        {
            // Synchronous entry point for the refresh command and the messenger handlers. It takes
            // a fresh token and starts the load without awaiting it.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            Task _ = GetPortsAsync(token);
        }

        private async Task GetPortsAsync(CancellationToken token)
        {
            AddIsBusy();
            // The old list is cleared before the request, so the view shows no ports while
            // loading.
            CleanupAndClearPorts();
            List<PortPlanningReport> ports = null;
            var request = GetRequest();

            try
            {
                // Without a complete request (vessel plus both dates), no call is made and the
                // list ends up empty.
                if (request != null)
                {
                    ports = await VMService.DataService.PortPlanningService
                        .GetPortActivitiesByVesselId(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or empty result still produces an empty collection rather than null, and
            // SelectDefaultPort then clears SelectedPort.
            if (ports != null && ports.Any())
            {
                Ports = new SpecialisedObservableCollection<PortPlanningReportViewModel>(
                        NavigationContext,
                        ports.Select(port => new PortPlanningReportViewModel(port, NavigationContext)));
            }
            else
            {
                Ports = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext);
            }

            SelectDefaultPort();
        }

        private void SelectDefaultPort()
        {
            if (_ports != null && _ports.Any())
            {
                // The port matching the default PosId is preferred, otherwise the first port is
                // used. With no ports, SelectedPort is cleared.
                if (_ports.Any(port => port.PosId == _defaultPosId))
                {
                    // With a null _defaultPosId, a port whose PosId is also null counts as a
                    // match.
                    SelectedPort = _ports.FirstOrDefault(port => port.PosId == _defaultPosId);
                }
                else
                {
                    SelectedPort = _ports.FirstOrDefault();
                }
            }
            else
            {
                SelectedPort = null;
            }
        }

        /// <summary>
        /// Assigning null through the property notifies the view. SelectedPort may still refer to
        /// an old port until SelectDefaultPort replaces it.
        /// </summary>
        private void CleanupAndClearPorts()
        {
            if (_ports != null)
            {
                _ports.Cleanup();
                Ports = null;
            }
        }

        private PortPlanningReportRequest GetRequest()
        {
            // A request needs a selected vessel with an identifier plus both start and end dates
            // from the side filter; if any part is missing, the method returns null.
            if (_selectedVessel != null &&
                       !string.IsNullOrWhiteSpace(_selectedVessel.Identifier) &&
                       _vesselTree != null &&
                       _vesselTree.PortPlanningParameter != null &&
                       _vesselTree.PortPlanningParameter.StartDate.HasValue &&
                       _vesselTree.PortPlanningParameter.EndDate.HasValue)
            {
                return new PortPlanningReportRequest
                {
                    DateFrom = _vesselTree.PortPlanningParameter.StartDate.Value,
                    DateTo = _vesselTree.PortPlanningParameter.EndDate.Value,
                    VesselId = _selectedVessel.Identifier
                };
            }

            return null;
        }

        #endregion

        #region Action commands

        private bool CanCancel()
        {
            // True only when a board exists and it reports that cancelling is possible.
            return _tasksView != null && _tasksView.CanCancel() ? true : false;
        }

        private void Cancel()
        {

        }

        private bool CanPostponeToNextPort()
        {
            // True only when a board exists and it reports that postponing is possible.
            return _tasksView != null && _tasksView.CanPostPoneToNextPort() ? true : false;
        }

        private void PostponeToNextPort()
        {

        }

        private bool CanComplete()
        {
            // True only when a board exists and it reports that completing is possible.
            return _tasksView != null && _tasksView.CanComplete() ? true : false;
        }

        private void Complete()
        {
            if (_tasksView != null)
            {
                _tasksView.Complete();
            }
        }
        #endregion

        #region Permissions
        private async Task GetPermissions(CancellationToken token)
        {
            AddIsBusy();

            List<ControlPermission> permissions = null;

            try
            {
                // Permissions are resolved through the service locator rather than VMService,
                // using the VoyageReporting control group.
                permissions = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI
                    .GetControlPermissionsByName("VoyageReporting", token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (permissions != null && permissions.Any())
            {
                // The permission holds only when an entry has this control id and its Permission
                // flag is set. Upper-casing makes the comparison independent of the letter case in
                // which ControlId formats itself.
                _hasCreatePortCallPermission =
                    permissions.Any(x => x.ControlId.ToString().ToUpper() == "291DB740-21C8-46A7-8F1C-309157F7A2EB"
                                         &&
                                         x.Permission);
            }
        }
        #endregion

        #region Message Notifications
        private void OnRefreshWithDateFilters(VoyageListFilter filter)
        {
            if (_vesselTree != null)
            {
                // The end becomes 23:59 on the filter's last day, so the whole of that day counts.
                // The dates are set on the side filter before the reload, because GetRequest reads
                // them from there.
                _vesselTree.SetDates(filter.StartDateTime.Date, filter.EndDateTime.Date.AddHours(23).AddMinutes(59));
            }

            Refresh();
        }
        #endregion

        #region Create Port Call

        private bool CanAddPortCallLocation()
        {
            // Requires the create-port-call permission and a selected vessel with a non-blank
            // identifier.
            return _hasCreatePortCallPermission &&
                   _selectedVessel != null &&
                   !string.IsNullOrWhiteSpace(_selectedVessel.Identifier);
        }

        private void AddPortCallLocation()
        {
            Task _ = AddPortCallLocationAsync();
        }

        private async Task AddPortCallLocationAsync()
        {
            var isValidSetup = await CheckVoyageSetupForVesselAsync();

            // The vessel is checked again after the await; navigation opens the port call as
            // editable with a changeable activity type.
            if (isValidSetup && _selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(NavigationContext, new VoyageListParameter()
                {
                    VesselId = _selectedVessel.Identifier,
                    CanEditView = true,
                    CanModifyActivityType = true
                });
            }
        }

        /// <summary>
        /// Takes a fresh token, so this check supersedes the current token. When there is no
        /// vessel, or the call is cancelled, the response stays null and validation passes.
        /// </summary>
        private async Task<bool> CheckVoyageSetupForVesselAsync()
        {
            VoyageSetupValidationDetails response = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();

            try
            {
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.CheckVoyageSetupForVessel(_selectedVessel.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return ValidateVoyageSetup(response);
        }
        /// <summary>
        /// Shows one alert listing every missing item and returns false. Otherwise it returns true,
        /// including for a null setup.
        /// </summary>
        private bool ValidateVoyageSetup(VoyageSetupValidationDetails voyageSetup)
        {
            if (IsAnyVoyageDetailMissing(voyageSetup))
            {
                VMService.DialogService.Alert(new DialogParameters
                {
                    Content = GetMissingDetailsContent(voyageSetup)
                });

                return false;
            }

            return true;
        }

        private bool IsAnyVoyageDetailMissing(VoyageSetupValidationDetails voyageSetup)
        {
            // Null yields false. Each flag is a nullable bool compared with != true, so null
            // counts as not missing. For example, if only IsDraftDetailMissing is true, the
            // conjunction is false and its negation reports a missing detail.
            return voyageSetup != null &&
                !(voyageSetup.IsCargoDetailMissing != true &&
                  voyageSetup.IsDraftDetailMissing != true &&
                  voyageSetup.IsEquipmentCountDetailMissing != true &&
                  voyageSetup.IsFreshWaterTankDetailMissing != true &&
                  voyageSetup.IsFuelTankDetailMissing != true &&
                  voyageSetup.IsFWTypeDetailMissing != true &&
                  voyageSetup.IsLuboilTypeDetailMissing != true &&
                  voyageSetup.IsMarpolTankDetailMissing != true &&
                  voyageSetup.IsPropellerDetailMissing != true &&
                  voyageSetup.IsVesselDesignParameterDetailMissing != true);
        }

        /// <summary>
        /// Builds a header line and then one bullet line for each flag that is true, in a fixed
        /// order that starts with fuel tanks and ends with cargo. With fuel and draft missing, the
        /// text is the header followed by those two bullets.
        /// </summary>
        private object GetMissingDetailsContent(VoyageSetupValidationDetails voyageSetupValidationDetails)
        {
            var sb = new StringBuilder();

            if (voyageSetupValidationDetails != null)
            {
                sb.Append("Please add compulsory fields in vessel setup" + "\n");
                if (voyageSetupValidationDetails.IsFuelTankDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one fuel tank type (FO, DO, GO, LSFO, LNG) is mandatory."));
                }

                if (voyageSetupValidationDetails.IsMarpolTankDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one marpol tank is mandatory."));
                }

                if (voyageSetupValidationDetails.IsLuboilTypeDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Lube oil type is mandatory."));
                }

                if (voyageSetupValidationDetails.IsFreshWaterTankDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one fresh water tank is mandatory."));
                }

                if (voyageSetupValidationDetails.IsFWTypeDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Fresh water type is mandatory."));
                }

                if (voyageSetupValidationDetails.IsEquipmentCountDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one running equipment type is mandatory."));
                }

                if (voyageSetupValidationDetails.IsPropellerDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Propeller details is mandatory."));
                }

                if (voyageSetupValidationDetails.IsDraftDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Draft details are mandatory."));
                }

                if (voyageSetupValidationDetails.IsVesselDesignParameterDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Enter all mandatory fields of vessel design parameters."));
                }

                if (voyageSetupValidationDetails.IsCargoDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Cargo details is mandatory."));
                }
            }

            return sb.ToString();
        }

        private string GetWrapMessageWithBulletAndNewLineCharacter(string message)
        {
            // Each item gets a bullet prefix and a trailing newline, so the items stack as
            // separate lines under the header.
            return "● " + message + "\n";
        }
        #endregion

        /// <summary>
        /// The message content is ignored; any message with this token reloads the ports.
        /// </summary>
        private void OnRefereshVoyageActivities(string message)
        {
            GetPorts();
        }

        private void CleanupTasksView()
        {
            if (_tasksView != null)
            {
                _tasksView.Cleanup();
                // Cleared through the property so that the view stops showing the old board.
                TasksView = null;
            }
        }

        /// <summary>
        /// The messenger handlers and filter events are removed first, so that nothing can start a
        /// reload while the children are being disposed of.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "RefreshVoyageActivities", OnRefereshVoyageActivities);
            Messenger.Default.Unregister<VoyageListFilter>(this, "RefreshVoyageActivitiesWithDateFilterChanged",
                OnRefreshWithDateFilters);

            if (_vesselTree != null)
            {
                VesselTree.ApplyFilterAction -= ApplyFilterAction;
                VesselTree.BlueRibbonFilterChanged -= ApplyBlueRibbonFilterActions;
                _vesselTree.Cleanup();
                _vesselTree = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_selectedVessel != null)
            {
                // Backing fields are cleared directly so that the setters do not fire and start
                // new loads during teardown.
                _selectedVessel = null;
            }

            if (_ports != null)
            {
                _ports.Cleanup();
                _ports = null;
            }

            if (_selectedPort != null)
            {
                _selectedPort.Cleanup();
                _selectedPort = null;
            }

            if (_moduleList != null)
            {
                _moduleList.Clear();
                _moduleList = null;
            }

            CleanupTasksView();

            // The commands are dropped; their getters would recreate them if accessed after
            // Cleanup.
            _navigateVesselCommand = null;
            _advancePortPlanningCommand = null;
            _cancelCommand = null;
            _completeCommand = null;
            _postponeToNextPortCommand = null;
            _addPortCallLocationCommand = null;
            _refreshCommand = null;
            _viewVoyageDetailsCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
