/*
 * Drives the port planning start screen: it loads the module list, control permissions and the
 * signed-in user, builds a side filter of vessels and dates, and then loads the port activities of
 * the selected vessel for the chosen date range. Choosing a vessel, either through the side filter
 * or from navigation parameters when not in vessel view, loads vessel attributes, the port list
 * and the vessel header. Choosing a port then loads the port header, alert acknowledgement counts,
 * other header details and port call details in parallel before the tasks view is rebuilt.
 * Messenger messages trigger reloads of the ports or of the alert counts. The asynchronous loads
 * share one current cancellation token, which a full reload replaces, and each load pairs
 * AddIsBusy with RemoveIsBusy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Start.SideFilter;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.Resource.ModuleResource.ModuleLanguage.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using PortHeaderDetailsViewModel = EvraTo.Framework.Common.Module.ViewModelBase.PortHeaderDetailsViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel
{
    /// <summary>
    /// Holds a chain of selections: vessel, then its ports, then the selected port, then that
    /// port's tasks view. A setter that changes one link starts loading the next, so assigning
    /// SelectedVessel or SelectedPort has network side effects.
    /// </summary>
    public class PortPlanningStartViewModel : BaseNavigationViewModel
    {
        #region Constructor

        /// <summary>
        /// Registers four Messenger handlers keyed by token strings. Cleanup unregisters the same
        /// four with the same tokens, so a handler added here must also be removed there.
        /// </summary>
        public PortPlanningStartViewModel() : base("Port Planning", "Port Planning Module", new ResourceIcon("AtPortGeometry"))
        {
            Messenger.Default.Register<string>(this, "RefreshVoyageActivities", OnRefereshVoyageActivities);
            Messenger.Default.Register<VoyageListFilter>(this, "RefreshVoyageActivitiesWithDateFilterChanged", OnRefreshWithDateFilters);
            Messenger.Default.Register<bool>(this, Constant.RefeshPortAlertHeaderDetails, OnRefreshPortAlertHeaderDetails);
            Messenger.Default.Register<string>(this, "EnvironmentalManagementLandingPage", OnEnviromentManagementDischargeDetail);

            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Set by GetPermissions from the VoyageReporting control permissions. It gates both the
        /// add port call command and the advance port planning command.
        /// </summary>
        private bool _hasCreatePortCallPermission;
        private bool _isExpanded = true;
        /// <summary>
        /// Last parameter received from the side filter, through either ApplyFilterAction or a blue
        /// ribbon filter change. ChangeSelectedVessel reads its MenuItem.
        /// </summary>
        private PortPlanningStartParameter _parameter;
        /// <summary>
        /// Loaded at most once: GetModulesListAsync skips the service call while this is non-null,
        /// and only Cleanup clears it.
        /// </summary>
        private List<Module> _moduleList;
        /// <summary>
        /// True only when the loaded modules include one named Purchasing. It is handed to the
        /// tasks view when that view is created.
        /// </summary>
        private bool _hasPurchasingAccess = false;
        /// <summary>
        /// The _default fields are filled by ExtractParameters from navigation or URL parameters.
        /// They choose the initial vessel, the port to preselect and the side filter dates.
        /// </summary>
        private string _defaultPosId;
        private string _defaultVesselId;
        private string _defaultVesselName;
        private DateTime? _defaultStartDate;
        private DateTime? _defaultEndDate;
        /// <summary>
        /// Reset and reloaded on every vessel change, first from the vessel's own AAS_DATE
        /// attribute and otherwise from a global lookup. When set, GetPortsAsync copies it onto
        /// each loaded port as AlertAckEnableDate.
        /// </summary>
        private DateTime? _alertAcknowledgementStartDate;
        /// <summary>
        /// Signed-in user from GetLoginUser, passed as LoginBy to the other header details. It
        /// stays null until that call completes.
        /// </summary>
        private User _loginBy;
        private PortAlertAcknowledgementCountDetails _acknowledgementHeader;
        private PortActivityDetailsViewModel _portCallDetails;
        private PortTasksViewModel _tasksView;
        private SpecialisedObservableCollection<PortPlanningReportViewModel> _ports;
        private PortPlanningReportViewModel _selectedPort;
        private PortPlanningSideFilterViewModel _vesselTree;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private UserMenuItem _selectedVessel;
        private PortHeaderDetailsViewModel _portHeaderDetails;
        private PortAlertHeaderDetailsViewModel _portHeaderAlertDetails;
        private PortOtherHeaderDetailsViewModel _portHeaderOtherDetails;

        #endregion

        #region Public Properties

        public PortAlertAcknowledgementCountDetails AcknowledgementHeader
        {
            get { return _acknowledgementHeader; }
            set { Set(() => AcknowledgementHeader, ref _acknowledgementHeader, value); }
        }

        public PortActivityDetailsViewModel PortCallDetails
        {
            get { return _portCallDetails; }
            set { Set(() => PortCallDetails, ref _portCallDetails, value); }
        }

        public PortTasksViewModel TasksView
        {
            get { return _tasksView; }
            set { Set(() => TasksView, ref _tasksView, value); }
        }

        public SpecialisedObservableCollection<PortPlanningReportViewModel> Ports
        {
            get { return _ports; }
            set { Set(() => Ports, ref _ports, value); }
        }

        /// <summary>
        /// Set returns true only when the value changes, so reassigning the same port does not
        /// reload its details or the tasks view.
        /// </summary>
        public PortPlanningReportViewModel SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                if (Set(() => SelectedPort, ref _selectedPort, value))
                {
                    OnSelectedPortChanged();
                }
            }
        }

        public PortPlanningSideFilterViewModel VesselTree
        {
            get { return _vesselTree; }
            set { Set(() => VesselTree, ref _vesselTree, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Assigning a different vessel starts GetDetailsAsync, which replaces the shared
        /// cancellation token and reloads attributes, ports and the vessel header for the new
        /// vessel.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        public PortHeaderDetailsViewModel PortHeaderDetails
        {
            get { return _portHeaderDetails; }
            set { Set(() => PortHeaderDetails, ref _portHeaderDetails, value); }
        }

        public PortAlertHeaderDetailsViewModel PortHeaderAlertDetails
        {
            get { return _portHeaderAlertDetails; }
            set { Set(() => PortHeaderAlertDetails, ref _portHeaderAlertDetails, value); }
        }

        public PortOtherHeaderDetailsViewModel PortHeaderOtherDetails
        {
            get { return _portHeaderOtherDetails; }
            set { Set(() => PortHeaderOtherDetails, ref _portHeaderOtherDetails, value); }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first access. RaiseCommandChanges checks the backing field,
        /// not the property, so it never creates a command just to notify it.
        /// </summary>
        private RelayCommand _viewVoyageDetailsCommand;
        public RelayCommand ViewVoyageDetailsCommand
        {
            get
            {
                return _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails, CanViewVoyageDetails));
            }
        }

        private RelayCommand _completeCommand;
        public RelayCommand CompleteCommand
        {
            get
            {
                return _completeCommand ?? (_completeCommand = new RelayCommand(Complete, CanComplete));
            }
        }

        private RelayCommand _postponeToNextPortCommand;
        public RelayCommand PostponeToNextPortCommand
        {
            get { return _postponeToNextPortCommand ?? (_postponeToNextPortCommand = new RelayCommand(PostponeToNextPort, CanPostponeToNextPort)); }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        private RelayCommand _addPortCallLocationCommand;

        public RelayCommand AddPortCallLocationCommand
        {
            get { return _addPortCallLocationCommand ?? (_addPortCallLocationCommand = new RelayCommand(AddPortCallLocation, CanAddPortCallLocation)); }
        }

        private RelayCommand _advancePortPlanningCommand;

        public RelayCommand AdvancePortPlanningCommand
        {
            get { return _advancePortPlanningCommand ?? (_advancePortPlanningCommand = new RelayCommand(AdvancePortPlanning, CanAdvancePortPlanning)); }
        }

        private RelayCommand _refreshCommand;

        public RelayCommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(Refresh, CanRefresh)); }
        }

        private RelayCommand _openPortServicesCommand;

        public RelayCommand OpenPortServicesCommand
        {
            get { return _openPortServicesCommand ?? (_openPortServicesCommand = new RelayCommand(OpenPortServices, CanOpenPortServices)); }
        }

        private RelayCommand _openPortVesselServicesCommand;

        public RelayCommand OpenPortVesselServicesCommand
        {
            get { return _openPortVesselServicesCommand ?? (_openPortVesselServicesCommand = new RelayCommand(OpenPortVesselServices, CanOpenPortVesselServices)); }
        }

        private RelayCommand _addInadequacyCommand;

        public RelayCommand AddInadequacyCommand
        {
            get { return _addInadequacyCommand ?? (_addInadequacyCommand = new RelayCommand(AddInadequacy, CanAddInadequacy)); }
        }


        #endregion

        #region Overrides / Event Handlers

        /// <summary>
        /// Entry point when the page is navigated to. Modules, permissions and the user load in
        /// parallel under a fresh token, then the rest runs in order: SetModuleAccess needs the
        /// module list, and SetDefaults needs the side filter to exist before it can apply the
        /// default dates.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            // Replacing the token cancels loads still running for a previous visit, so their
            // results are dropped through the caught OperationCanceledException.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetModulesListAsync(token),
                GetPermissions(token),
                GetLoginUser()
            );

            SetModuleAccess();

            InitialseVesselTree();

            SetDefaults();
            // In vessel view the vessel comes from the side filter's current parameter. Otherwise
            // SetDefaults has already assigned SelectedVessel from the navigation values.
            if (IsVesselView && VesselTree != null)
            {
                ApplyFilterAction(VesselTree.PortPlanningParameter);
            }
        }

        /// <summary>
        /// Notifies only commands whose state depends on the selection, permissions or the tasks
        /// view. The refresh and port services commands are not raised here because their
        /// can-execute methods return true.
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

            if (_addInadequacyCommand != null)
            {
                AddInadequacyCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// A cancellation leaves _loginBy as it was. No token is passed to GetCurrentUser.
        /// </summary>
        private async Task GetLoginUser()
        {
            AddIsBusy();
            try
            {
                _loginBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Any EnvironmentalManagementLandingPage message reloads the ports for the current vessel.
        /// The vessel id carried by the message is not read.
        /// </summary>
        private void OnEnviromentManagementDischargeDetail(string vesselId)
        {
            Refresh();
        }
        /// <summary>
        /// Permission comes from a fixed security key looked up with a null first argument. The
        /// lookup runs on each can-execute query.
        /// </summary>
        private bool CanAddInadequacy()
        {
            return VMService.ModuleService.GetSecurityKey(null, "05BBF4DB-BDA2-4C12-A993-F87D39732630").Permission;
        }

        private void AddInadequacy()
        {
            var navigationParameter = new EnvironmentalManagementParameter();
            // The inadequacy dialog is opened for the currently selected vessel, falling back to
            // the vessel received through navigation.
            navigationParameter.MenuItem = new UserMenuItem
            {
                Identifier = _selectedVessel != null ? _selectedVessel.Identifier : _defaultVesselId,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditInadequacyDialog(NavigationContext, navigationParameter);
        }
        /// <summary>
        /// Disposes the previous details before fetching by PosId. When the call is skipped,
        /// cancelled or returns null, an empty PortActivityDetailsViewModel is assigned instead, so
        /// later code such as RefreshTasksView receives a non-null object.
        /// </summary>
        private async Task GetSelectedPortCallDetail(CancellationToken token)
        {
            CleanupPortCallDetails();

            PortActivityDetails result = null;
            AddIsBusy();
            try
            {
                if (_selectedPort != null && !string.IsNullOrWhiteSpace(_selectedPort.PosId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(_selectedPort.PosId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                PortCallDetails = new PortActivityDetailsViewModel(result, NavigationContext);
            }
            else
            {
                PortCallDetails = new PortActivityDetailsViewModel(NavigationContext);
            }
        }

        private bool CanViewVoyageDetails()
        {
            return SelectedPort != null;
        }


        /// <summary>
        /// Opens the voyage list around the selected port. The window starts on the ETD day and
        /// ends one month after the EOSP day, or one month after the ETD day when EOSP is missing.
        /// For example, EOSP on day D and ETD on day D+2 give a window from D+2 to D plus one
        /// month.
        /// </summary>
        private void ViewVoyageDetails()
        {
            if (SelectedPort != null)
            {
                var voyageService = VMService.ModuleNavigationService.VoyageReporting;

                voyageService.NavigateStart(new VoyageListParameter
                {
                    FilterStartDate = SelectedPort.EtdDate?.Date,
                    FilterEndDate = SelectedPort.EospDate?.Date.AddMonths(1) ?? SelectedPort.EtdDate?.Date.AddMonths(1),
                    VesselDetail = new DataServices.Shared.Contracts.Vessel.VesselPreview { Id = SelectedPort.VesselId },
                    VesselId = SelectedPort.VesselId,
                    PosId = SelectedPort.PosId,
                    PlaId = SelectedPort.ActivityId,
                    IsAutoViewOpen = false
                });
            }
        }

        /// <summary>
        /// Requires the create port call permission and a selected vessel with a non-blank
        /// identifier. CanAddPortCallLocation applies the same test.
        /// </summary>
        private bool CanAdvancePortPlanning()
        {
            return _hasCreatePortCallPermission && _selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier);
        }

        /// <summary>
        /// RelayCommand actions are synchronous, so the returned task is not awaited and the
        /// command returns before the setup check and navigation finish.
        /// </summary>
        private void AdvancePortPlanning()
        {
            Task fireAndForget = AdvancePortPlanningAsync();
        }

        /// <summary>
        /// Checks the vessel's voyage setup first. If a required detail is missing,
        /// ValidateVoyageSetup shows an alert and returns false, and no navigation happens. The
        /// vessel is tested again after the await because _selectedVessel can change or be cleared
        /// while the check runs.
        /// </summary>
        private async Task AdvancePortPlanningAsync()
        {
            var isValidSetup = await CheckVoyageSetupForVesselAsync();
            if (isValidSetup && _selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAdvancePortPlanning(NavigationContext, new VoyageListParameter
                {
                    VesselId = _selectedVessel.Identifier
                });
            }
        }

        /// <summary>
        /// Reads back the same five keys that SetURL stores. Convert.ToString turns a null value
        /// into an empty string, and Convert.ToDateTime turns a null value into DateTime.MinValue,
        /// so a missing date still produces a value and SetDefaults will apply it.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter != null)
            {
                var sourceParameters = ViewModelLocator.ParameterTransform.Transform(parameter);

                if (sourceParameters != null)
                {
                    _defaultVesselId = Convert.ToString(sourceParameters["VesselId"]);
                    _defaultVesselName = Convert.ToString(sourceParameters["VesselName"]);
                    _defaultPosId = Convert.ToString(sourceParameters["PosId"]);
                    _defaultStartDate = Convert.ToDateTime(sourceParameters["StartDate"]);
                    _defaultEndDate = Convert.ToDateTime(sourceParameters["EndDate"]);
                }
            }
        }

        /// <summary>
        /// Both default dates must have values before the side filter dates are overwritten.
        /// </summary>
        private void SetDefaults()
        {
            if (_vesselTree != null && _defaultStartDate.HasValue && _defaultEndDate.HasValue)
            {
                // Only applied when both default dates have been set by ExtractParameters.
                _vesselTree.SetDates(_defaultStartDate.Value, _defaultEndDate.Value);
            }

            // Outside vessel view, the vessel from the navigation parameters becomes
            // SelectedVessel, and its setter starts the port load. If the id is blank, GetRequest
            // returns null and the port list stays empty.
            if (!IsVesselView)
            {
                SelectedVessel = new UserMenuItem
                {
                    DisplayText = _defaultVesselName,
                    Identifier = _defaultVesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }
        }

        /// <summary>
        /// Used by the refresh command and by two message handlers. It starts a new port load
        /// without awaiting it.
        /// </summary>
        private void Refresh()
        {
            GetPorts();
        }

        private bool CanRefresh()
        {
            return true;
        }

        /// <summary>
        /// The token is not passed to the service. Once a list has been loaded, later refreshes
        /// reuse it.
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
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Uses an exact, case-sensitive match on the module name. With no list, for example after
        /// a cancelled load, access is false.
        /// </summary>
        private void SetModuleAccess()
        {
            _hasPurchasingAccess = _moduleList != null && _moduleList.Any(module => module.ModuleName == "Purchasing");
        }

        /// <summary>
        /// Created once per instance, and the two handlers attached here are detached in Cleanup. A
        /// filter action can change the vessel, while a blue ribbon change keeps the vessel and
        /// only reloads ports.
        /// </summary>
        private void InitialseVesselTree()
        {
            if (_vesselTree == null)
            {
                VesselTree = new PortPlanningSideFilterViewModel(this.NavigationContext);
                VesselTree.ApplyFilterAction += ApplyFilterAction;
                VesselTree.BlueRibbonFilterChanged += ApplyBlueRibbonFilterActions;
            }
        }

        /// <summary>
        /// Stores the parameter and selects its menu item as the vessel. If the SelectedVessel
        /// setter sees no change, nothing reloads.
        /// </summary>
        private void ApplyFilterAction(PortPlanningStartParameter parameter)
        {
            _parameter = parameter;
            ChangeSelectedVessel();
        }

        /// <summary>
        /// Reloads ports without touching the vessel. GetRequest reads the dates from the side
        /// filter's PortPlanningParameter, not from the stored _parameter.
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
        /// Command states are refreshed first, then the page URL is recorded, and then the port's
        /// details load in the background.
        /// </summary>
        private void OnSelectedPortChanged()
        {
            RaiseCommandChanges();
            SetURL();
            Task fireAndForget = OnSelectedPortChangedAsync();
        }

        /// <summary>
        /// Records the current page so it can be reopened: the dictionary keys here are the ones
        /// ExtractParameters reads back. It runs only when a port, a vessel and the side filter
        /// parameter all exist. Page tags are generated from the pair of vessel id and PosId.
        /// </summary>
        private void SetURL()
        {
            if (SelectedPort != null && SelectedVessel != null && _vesselTree != null && _vesselTree.PortPlanningParameter != null)
            {
                var param = new Dictionary<string, object>();
                param.Add("PosId", SelectedPort.PosId);
                param.Add("VesselId", SelectedPort.VesselId);
                param.Add("VesselName", SelectedVessel.DisplayText);
                param.Add("StartDate", _vesselTree.PortPlanningParameter.StartDate.Value);
                param.Add("EndDate", _vesselTree.PortPlanningParameter.EndDate.Value);

                var PageID = new { SelectedPort.VesselId, SelectedPort.PosId };

                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(PageID),
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "PortPlanning",
                        ViewName = "PortPlanningStartView",
                        Param = param
                    }
                });
            }
        }

        /// <summary>
        /// Uses the current token instead of creating one, so a later vessel change or full reload
        /// cancels these loads as well. The tasks view is rebuilt only after all four loads finish,
        /// because RefreshTasksView hands it VesselHeaderDetail and the new PortCallDetails.
        /// </summary>
        private async Task OnSelectedPortChangedAsync()
        {
            var token = GetCurrentCancellationToken();

            await Task.WhenAll(

                GetPortDetailsById(token),
                GetPortAlertPositionAcknowledgementList(token),
                GetPortOtherHeaderDetails(token),
                GetSelectedPortCallDetail(token)
                );
            // The tasks view is disposed and recreated on each port change, because its
            // constructor takes the port id and PosId.
            CleanupTasksView();
            InitialiseTasksView();
            RefreshTasksView();
        }

        /// <summary>
        /// Falls back to a range from today to six months ahead when the side filter, its parameter
        /// or a date is missing; each bound falls back on its own. In the header built here, EOSP
        /// maps to StartDate and ETD maps to EndDate.
        /// </summary>
        private void RefreshTasksView()
        {
            if (_selectedPort != null && _tasksView != null)
            {
                _tasksView.SetParameters(_selectedPort.PortId, _selectedPort.PosId, _selectedVessel, _selectedPort.EospDate, _selectedPort.EtdDate, VesselTree == null || VesselTree.PortPlanningParameter == null || !VesselTree.PortPlanningParameter.StartDate.HasValue ? DateTime.Today : VesselTree.PortPlanningParameter.StartDate.Value,
                                        VesselTree == null || VesselTree.PortPlanningParameter == null || !VesselTree.PortPlanningParameter.EndDate.HasValue ? DateTime.Today.AddMonths(6) : VesselTree.PortPlanningParameter.EndDate.Value, _selectedPort.CountryCode, _selectedPort.PortName,
                                        VesselHeaderDetail, PortCallDetails);
                _tasksView.FullPortName = _selectedPort.FullPortName;
                _tasksView.PortHeaderDetails = new PortPlanningHeaderDetails(NavigationContext, _selectedPort.VesselId, _selectedPort.PosId)
                {
                    ActivityName = _selectedPort.ActivityName,
                    EndDate = _selectedPort.EtdDate,
                    StartDate = _selectedPort.EospDate,
                    EndDateLabel = _selectedPort.EndDateLabel,
                    FullPortName = _selectedPort.FullPortName,
                    OfficeName = _selectedPort.OfficeName,
                    StartDateLabel = _selectedPort.StartDateLabel
                };
                _tasksView.Refresh();
            }
        }

        /// <summary>
        /// A port with a blank PortId gets no tasks view. TasksView then stays null, and the
        /// complete, postpone and cancel commands report false. OnSelectionChanged lets the tasks
        /// view refresh this page's command states.
        /// </summary>
        private void InitialiseTasksView()
        {
            if (_selectedPort != null && !string.IsNullOrWhiteSpace(_selectedPort.PortId))
            {
                if (_tasksView == null)
                {
                    TasksView = new PortTasksViewModel(NavigationContext, _selectedPort.PortId, _selectedPort.PosId)
                    {
                        OnSelectionChanged = RaiseCommandChanges,
                        HasPurchasingAccess = _hasPurchasingAccess
                    };
                }
            }
        }

        /// <summary>
        /// Not awaited, because property setters cannot await.
        /// </summary>
        private void OnSelectedVesselChanged()
        {
            Task fireAndForget = GetDetailsAsync();
        }

        /// <summary>
        /// The header view model is created once and reused, with only its VesselId changed. A null
        /// id is passed when no vessel is selected.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Attributes are awaited before the ports load because GetPortsAsync copies
        /// _alertAcknowledgementStartDate onto each port. The vessel header then loads in parallel
        /// with the ports under no token.
        /// </summary>
        private async Task GetDetailsAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
            {
                await GetVesselSpecificAttributesAsync(_selectedVessel.Identifier, token);
            }
            await Task.WhenAll(
                GetPortsAsync(token),
                GetVesselHeaderDetail((_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier)) ? _selectedVessel.Identifier : null)
            );
        }

        /// <summary>
        /// Clears the previous vessel's date first, so a vessel without one does not inherit it.
        /// The vessel's own AAS_DATE attribute takes precedence; otherwise the global lookup
        /// supplies the date.
        /// </summary>
        private async Task GetVesselSpecificAttributesAsync(string vesselId, CancellationToken token)
        {
            AddIsBusy();

            _alertAcknowledgementStartDate = null;
            var permissionList = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.AAS_DATE };
            List<EvraTo.Contracts.Custom.Common.VesselSpecificAttribute> attributeList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    attributeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = permissionList
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Matches on the AAS_DATE lookup code. Convert.ToDateTime parses the attribute text
            // with the current culture and throws on text it cannot parse, and that exception is
            // not caught here.
            if (attributeList != null && attributeList.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AAS_DATE)))
            {
                var mapping = attributeList.First(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AAS_DATE));
                _alertAcknowledgementStartDate = mapping == null || mapping.AttributeDetail == null || string.IsNullOrWhiteSpace(mapping.AttributeDetail.AttributeValue) ? null : Convert.ToDateTime(mapping.AttributeDetail.AttributeValue);
            }
            // Falls back to the global lookup whenever no vessel-specific date was found,
            // including after a cancelled attribute call.
            if (_alertAcknowledgementStartDate == null || _alertAcknowledgementStartDate == null)
            {
                await GetVesAttributeLookupDetails(token);
            }
        }

        /// <summary>
        /// Requests one fixed lookup id and takes the name of the first returned item as the date
        /// text. A blank name leaves the date null.
        /// </summary>
        private async Task GetVesAttributeLookupDetails(CancellationToken token1)
        {
            AddIsBusy();
            try
            {
                var vesGlobalAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookupDetails(
                    new VesAttributeLookupDetailRequest
                    {
                        VlkIds = new List<string> { "MRAA00000105" }
                    }, token1
                );

                if (vesGlobalAttributes != null && vesGlobalAttributes.Any())
                {

                    var item = vesGlobalAttributes.FirstOrDefault();
                    _alertAcknowledgementStartDate = item == null || string.IsNullOrWhiteSpace(item.VlkName) ? null : Convert.ToDateTime(item.VlkName);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Replaces the shared token, which cancels any load still running on it, and starts a port
        /// load under the new one without awaiting it.
        /// </summary>
        private void GetPorts()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            Task fireAndForget = GetPortsAsync(token);
        }

        /// <summary>
        /// The old collection is disposed and Ports set to null before the request, so the view
        /// shows no ports during the load. Without a vessel or without both side filter dates,
        /// GetRequest returns null, no call is made and an empty collection is shown.
        /// </summary>
        private async Task GetPortsAsync(CancellationToken token)
        {
            AddIsBusy();
            CleanupAndClearPorts();

            List<PortPlanningReport> ports = null;
            var request = GetRequest();
            try
            {
                if (request != null)
                {
                    ports = await VMService.DataService.PortPlanningService.GetPortActivitiesByVesselId(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (ports != null && ports.Any())
            {
                // Stamps the acknowledgement start date onto the raw reports before they are
                // wrapped in view models.
                if (_alertAcknowledgementStartDate.HasValue && _alertAcknowledgementStartDate != null)
                {
                    ports.ForEach(x => x.AlertAckEnableDate = _alertAcknowledgementStartDate);
                }

                Ports = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext, ports
                .Select(port => new PortPlanningReportViewModel(port, NavigationContext)));
            }
            else
            {
                Ports = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext);
            }

            // Dry dock links are fetched only when there are ports, and they complete before a
            // port is selected, so the selected port already carries its flag.
            if (Ports != null && Ports.Any())
            {
                await GetLinkedDryDockDetails();
            }

            // Prefers the PosId passed in through navigation or the URL, so a restored link
            // reopens the same port call. Otherwise it falls back to the first port. On an empty
            // list it clears SelectedPort.
            SelectDefaultPort();
        }

        /// <summary>
        /// Asks in one call for dry dock links of every listed PosId. Each port whose PosId equals
        /// a response's VmaRelatedPkId is marked as mapped and gets that response's YrdId; when
        /// several responses match, the first is used.
        /// </summary>
        private async Task GetLinkedDryDockDetails()
        {
            if (Ports != null && Ports.Any())
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                List<LinkedDryDockReponse> response = null;

                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetLinkedDryDockDetails(new LinkedModuleDetailRequest
                    {
                        RelatedIds = (Ports != null && Ports.Any()) ? Ports.Select(x => x.PosId).ToList() : null,
                        VesselId = (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier)) ? _selectedVessel.Identifier : null,
                        IsSource = false,
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VPO_PORT_CALL),
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Linked_Dry_Dock)
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    if (Ports != null && Ports.Any())
                    {
                        Ports.ForEach(x =>
                       {
                           var linkedDrydocks = response.FirstOrDefault(r => r.VmaRelatedPkId == x.PosId);

                           if (linkedDrydocks != null)
                           {
                               x.IsDryDockMapped = true;
                               x.YrdId = linkedDrydocks.YrdId;
                           }
                       });
                    }
                }
            }
        }

        /// <summary>
        /// For example, with ports whose PosIds are A, B and C and a default PosId of B, B is
        /// selected; with a default that is not in the list, A is selected. A new selection reloads
        /// all port details through the SelectedPort setter.
        /// </summary>
        private void SelectDefaultPort()
        {
            if (_ports != null && _ports.Any())
            {
                if (_ports.Any(port => port.PosId == _defaultPosId))
                {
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
        /// Disposes the existing port view models before Ports is cleared through the property, so
        /// bindings see the empty state.
        /// </summary>
        private void CleanupAndClearPorts()
        {
            if (_ports != null)
            {
                _ports.Cleanup();
                Ports = null;
            }
        }

        /// <summary>
        /// Returns null unless a vessel with a non-blank id is selected and the side filter has
        /// both a start and an end date. Callers treat null as "load nothing".
        /// </summary>
        private PortPlanningReportRequest GetRequest()
        {
            if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier) &&
                    _vesselTree != null && _vesselTree.PortPlanningParameter != null && _vesselTree.PortPlanningParameter.StartDate.HasValue
                    && _vesselTree.PortPlanningParameter.EndDate.HasValue
                )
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

        /// <summary>
        /// The cancel, postpone and complete checks delegate to the tasks view and return false
        /// while no tasks view exists.
        /// </summary>
        private bool CanCancel()
        {
            return _tasksView != null && _tasksView.CanCancel();
        }

        private void Cancel()
        {

        }

        private bool CanPostponeToNextPort()
        {
            return _tasksView != null && _tasksView.CanPostPoneToNextPort();
        }

        private void PostponeToNextPort()
        {

        }

        private bool CanComplete()
        {
            return _tasksView != null && _tasksView.CanComplete();
        }

        /// <summary>
        /// Completion is carried out by the tasks view for its current selection.
        /// </summary>
        private void Complete()
        {
            if (_tasksView != null)
            {
                _tasksView.Complete();
            }
        }

        /// <summary>
        /// Resolves the data service through the service locator instead of VMService. If no
        /// permissions come back, the flag keeps its previous value.
        /// </summary>
        private async Task GetPermissions(CancellationToken token)
        {
            AddIsBusy();
            List<ControlPermission> permissions = null;
            try
            {
                var dataService = ServiceLocator.Current.GetInstance<IDataService>();
                permissions = await dataService.SSSharedAPI.GetControlPermissionsByName("VoyageReporting", token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (permissions != null && permissions.Any())
            {
                // Compares the upper-cased string form of each control id with a fixed id. The
                // permission must also be granted on that same row.
                _hasCreatePortCallPermission = permissions.Any(x => x.ControlId.ToString().ToUpper() == "291DB740-21C8-46A7-8F1C-309157F7A2EB" && x.Permission);
            }
        }

        /// <summary>
        /// Sets the side filter to whole days: the start becomes midnight and the end becomes 23:59
        /// of its day. For example, a filter ending at any time on day D ends at D 23:59, so
        /// activities on that day are included.
        /// </summary>
        private void OnRefreshWithDateFilters(VoyageListFilter filter)
        {
            if (_vesselTree != null)
            {
                _vesselTree.SetDates(filter.StartDateTime.Date, filter.EndDateTime.Date.AddHours(23).AddMinutes(59));
            }

            Refresh();
        }


        private bool CanAddPortCallLocation()
        {
            return _hasCreatePortCallPermission && _selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier);
        }

        private void AddPortCallLocation()
        {
            Task fireAndForget = AddPortCallLocationAsync();
        }

        private async Task AddPortCallLocationAsync()
        {
            var isValidSetup = await CheckVoyageSetupForVesselAsync();
            if (isValidSetup && _selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(NavigationContext, new VoyageListParameter
                {
                    VesselId = _selectedVessel.Identifier,
                    CanEditView = true,
                    CanModifyActivityType = true
                });
            }
        }
        /// <summary>
        /// Replaces the shared token, so starting this check cancels any port or detail load in
        /// progress. When no response arrives because there is no vessel, the call was cancelled or
        /// it returned null, ValidateVoyageSetup returns true.
        /// </summary>
        private async Task<bool> CheckVoyageSetupForVesselAsync()
        {
            VoyageSetupValidationDetails response = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.CheckVoyageSetupForVessel(
                        _selectedVessel.Identifier,
                        token);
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
        /// Shows the alert and returns false only when at least one setup flag is true.
        /// </summary>
        private bool ValidateVoyageSetup(EvraTo.Contracts.Custom.VoyageReporting.VoyageSetupValidationDetails voyageSetup)
        {
            if (IsAnyVoyageDetailMissing(voyageSetup))
            {
                VMService.DialogService.Alert(new DialogParameters
                {
                    Content = GetMissingDetailsContent(voyageSetup),
                });
                return false;
            }
            return true;
        }
        /// <summary>
        /// Each nullable flag is compared with == true, so a null flag counts as not missing. A
        /// null setup object also counts as nothing missing.
        /// </summary>
        private bool IsAnyVoyageDetailMissing(VoyageSetupValidationDetails voyageSetup)
        {
            return voyageSetup != null &&
                (voyageSetup.IsCargoDetailMissing == true ||
                voyageSetup.IsDraftDetailMissing == true ||
                voyageSetup.IsEquipmentCountDetailMissing == true ||
                voyageSetup.IsFreshWaterTankDetailMissing == true ||
                voyageSetup.IsFuelTankDetailMissing == true ||
                voyageSetup.IsFWTypeDetailMissing == true ||
                voyageSetup.IsLuboilTypeDetailMissing == true ||
                voyageSetup.IsMarpolTankDetailMissing == true ||
                voyageSetup.IsPropellerDetailMissing == true ||
                voyageSetup.IsVesselDesignParameterDetailMissing == true);
        }
        /// <summary>
        /// Builds a heading line followed by one bulleted line for each missing flag, in a fixed
        /// order. For example, missing fuel tank and draft details give the heading, then the fuel
        /// tank bullet, then the draft bullet. Null input yields an empty string.
        /// </summary>
        private object GetMissingDetailsContent(VoyageSetupValidationDetails voyageSetupValidationDetails)
        {
            var voyageSetupContent = new StringBuilder();
            if (voyageSetupValidationDetails != null)
            {
                voyageSetupContent.Append("Please add compulsory fields in vessel setup\n");
                if (voyageSetupValidationDetails.IsFuelTankDetailMissing == true)
                {
                    voyageSetupContent.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one fuel tank type (FO, DO, GO, LSFO, LNG) is mandatory."));
                }
                if (voyageSetupValidationDetails.IsMarpolTankDetailMissing == true)
                {
                    voyageSetupContent.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one marpol tank is mandatory."));
                }
                if (voyageSetupValidationDetails.IsLuboilTypeDetailMissing == true)
                {
                    voyageSetupContent.Append(GetWrapMessageWithBulletAndNewLineCharacter("Lube oil type is mandatory."));
                }
                if (voyageSetupValidationDetails.IsFreshWaterTankDetailMissing == true)
                {
                    voyageSetupContent.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one fresh water tank is mandatory."));
                }
                if (voyageSetupValidationDetails.IsFWTypeDetailMissing == true)
                {
                    voyageSetupContent.Append(GetWrapMessageWithBulletAndNewLineCharacter("Fresh water type is mandatory."));
                }
                if (voyageSetupValidationDetails.IsEquipmentCountDetailMissing == true)
                {
                    voyageSetupContent.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one running equipment type is mandatory."));
                }
                if (voyageSetupValidationDetails.IsPropellerDetailMissing == true)
                {
                    voyageSetupContent.Append(GetWrapMessageWithBulletAndNewLineCharacter("Propeller details is mandatory."));
                }
                if (voyageSetupValidationDetails.IsDraftDetailMissing == true)
                {
                    voyageSetupContent.Append(GetWrapMessageWithBulletAndNewLineCharacter("Draft details are mandatory."));
                }
                if (voyageSetupValidationDetails.IsVesselDesignParameterDetailMissing == true)
                {
                    voyageSetupContent.Append(GetWrapMessageWithBulletAndNewLineCharacter("Enter all mandatory fields of vessel design parameters."));
                }
                if (voyageSetupValidationDetails.IsCargoDetailMissing == true)
                {
                    voyageSetupContent.Append(GetWrapMessageWithBulletAndNewLineCharacter("Cargo details is mandatory."));
                }

            }
            return voyageSetupContent.ToString();
        }
        /// <summary>
        /// Each message becomes a bulleted line ending in a newline, so the lines stack in the
        /// alert text.
        /// </summary>
        private string GetWrapMessageWithBulletAndNewLineCharacter(string message)
        {
            return "● " + message + "\n";
        }

        /// <summary>
        /// The message text is ignored; any RefreshVoyageActivities message reloads the ports.
        /// </summary>
        private void OnRefereshVoyageActivities(string message)
        {
            GetPorts();
        }

        /// <summary>
        /// Looks up the port header by PortId. When nothing comes back, an empty
        /// PortHeaderDetailsViewModel is assigned so the header area is reset for the new port.
        /// </summary>
        private async Task GetPortDetailsById(CancellationToken token)
        {
            AddIsBusy();
            PortHeaderDetails result = null;

            try
            {
                if (SelectedPort != null && !string.IsNullOrWhiteSpace(SelectedPort.PortId))
                {
                    result = await VMService.DataService.MaintainerService.GetPortHeaderDetailsByPortId(SelectedPort.PortId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();

            }

            if (result != null)
            {
                PortHeaderDetails = new PortHeaderDetailsViewModel(result, NavigationContext);
            }
            else
            {
                PortHeaderDetails = new PortHeaderDetailsViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Loads alert header details for the selected port's activity window. An empty view model
        /// is assigned when the request is null, cancelled or returns nothing.
        /// </summary>
        private async Task GetPortHeaderAlertsDetails(CancellationToken token)
        {
            AddIsBusy();
            PortAlertHeaderDetails result = null;
            var request = GetPortPlanningActivityRequest();
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.PortPlanningService.GetPortAlertHeaderDetails(request, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();

            }

            if (result != null)
            {
                PortHeaderAlertDetails = new PortAlertHeaderDetailsViewModel(result, NavigationContext);
            }
            else
            {
                PortHeaderAlertDetails = new PortAlertHeaderDetailsViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// The header is recreated after every load, and counts are filled from the first result
        /// row only. With no rows it keeps the counts it was constructed with. This method is also
        /// run by the alert header refresh message.
        /// </summary>
        private async Task GetPortAlertPositionAcknowledgementList(CancellationToken token)
        {
            AddIsBusy();
            var request = GetPortPlanningActivityRequest();
            List<PortAlertPositionAcknowledgementDetail> result = null;
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.PortPlanningService.GetPortAlertPositionAcknowledgementList(request, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            CleanupAcknowledgementHeader();
            InitialiseAcknowledgementHeader();

            if (result != null && result.Any())
                ProcessAlertCounts(result.FirstOrDefault());


        }
        /// <summary>
        /// The header is built with the selected port's EOSP date. With no selected port it stays
        /// null, and ProcessAlertCounts then does nothing.
        /// </summary>
        private void InitialiseAcknowledgementHeader()
        {
            if (_acknowledgementHeader == null && _selectedPort != null)
            {
                AcknowledgementHeader = new PortAlertAcknowledgementCountDetails(NavigationContext, _selectedPort.EospDate);
            }
        }
        /// <summary>
        /// SetCountColors runs only after all three counts have been assigned.
        /// </summary>
        private void ProcessAlertCounts(PortAlertPositionAcknowledgementDetail result)
        {
            if (_acknowledgementHeader != null)
            {
                _acknowledgementHeader.VesselPendingCount = result.PendingAcknowledgementCount;
                _acknowledgementHeader.VesselAcknowledgementCount = result.AcknowledgedCount;
                _acknowledgementHeader.TotalAlertCount = result.TotalAlerts;
                _acknowledgementHeader.SetCountColors();
            }
        }

        /// <summary>
        /// Both branches set the same port fields and LoginBy. Only the first uses the returned
        /// details. _loginBy is null if GetLoginUser was cancelled or has not completed.
        /// </summary>
        private async Task GetPortOtherHeaderDetails(CancellationToken token)
        {
            AddIsBusy();
            var request = GetPortPlanningActivityRequest();
            PortOtherHeaderDetails portHeaderOtherDetails = null;

            try
            {
                if (request != null)
                {
                    portHeaderOtherDetails = await VMService.DataService.PortPlanningService.GetPortOtherHeaderDetails(request, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();

            }

            if (portHeaderOtherDetails != null)
            {
                PortHeaderOtherDetails = new PortOtherHeaderDetailsViewModel(portHeaderOtherDetails, NavigationContext, false)
                {
                    VesselId = _selectedPort?.VesselId,
                    PortId = _selectedPort?.PortId,
                    PortName = _selectedPort?.PortName,
                    FromDate = _selectedPort?.EospDate,
                    ToDate = _selectedPort?.EtdDate,
                    PosId = _selectedPort?.PosId,
                    CountryCode = _selectedPort?.CountryCode,
                    LoginBy = _loginBy
                };
            }
            else
            {
                PortHeaderOtherDetails = new PortOtherHeaderDetailsViewModel(NavigationContext, false)
                {
                    VesselId = _selectedPort?.VesselId,
                    PortId = _selectedPort?.PortId,
                    PortName = _selectedPort?.PortName,
                    FromDate = _selectedPort?.EospDate,
                    ToDate = _selectedPort?.EtdDate,
                    PosId = _selectedPort?.PosId,
                    CountryCode = _selectedPort?.CountryCode,
                    LoginBy = _loginBy
                };
            }
        }

        /// <summary>
        /// PortId and VesselId are required, while PosId and the dates may be null. A null request
        /// makes the three header loaders skip their service calls.
        /// </summary>
        private PortPlanningActivityRequest GetPortPlanningActivityRequest()
        {
            if (_selectedPort != null && !string.IsNullOrWhiteSpace(_selectedPort.PortId) && !string.IsNullOrWhiteSpace(_selectedPort.VesselId))
            {
                return new PortPlanningActivityRequest
                {
                    PortId = _selectedPort.PortId,
                    VesselId = _selectedPort.VesselId,
                    PosId = _selectedPort.PosId,
                    FromDate = _selectedPort.EospDate,
                    ToDate = _selectedPort.EtdDate
                };
            }
            return null;
        }

        private bool CanOpenPortServices()
        {
            return true;
        }

        private void OpenPortServices()
        {
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog(false));
        }

        private bool CanOpenPortVesselServices()
        {
            return true;
        }

        private void OpenPortVesselServices()
        {
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog(true));
        }

        /// <summary>
        /// The two services commands differ only in IsVesselView. VesselId comes from the loaded
        /// vessel header, not from the selected port, and the list of PosIds holds just the
        /// selected port's PosId.
        /// </summary>
        private Dictionary<string, object> GetPortServicesDialog(bool isVesselView)
        {

            var parameters = new Dictionary<string, object>() { { "ParentId", ID } };
            parameters.Add("VesselId", VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null);
            // PortId becomes null when no port is selected.
            parameters.Add("PortId", _selectedPort == null ? null : _selectedPort.PortId);
            parameters.Add("HasAlertTab", true);
            parameters.Add("HasCompaniesTab", true);
            parameters.Add("HasAgentTab", true);
            parameters.Add("HasServiceTab", true);
            parameters.Add("IsVesselView", isVesselView);
            parameters.Add("IsFromPortPlanningHeader", true);
            parameters.Add("PosIdList", _selectedPort == null ? null : new List<string> { _selectedPort.PosId });
            parameters.Add("StartDate", _selectedPort == null ? null : _selectedPort.EospDate);
            return parameters;
        }

        /// <summary>
        /// Only a true message reloads the counts. It uses the current token without replacing it,
        /// so other loads keep running.
        /// </summary>
        private void OnRefreshPortAlertHeaderDetails(bool response)
        {
            if (response)
            {
                Task fireAndForget = GetPortAlertPositionAcknowledgementList(GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Disposes the view before TasksView is cleared through the property, so bindings see it
        /// removed.
        /// </summary>
        private void CleanupTasksView()
        {
            if (_tasksView != null)
            {
                _tasksView.Cleanup();
                TasksView = null;
            }
        }

        /// <summary>
        /// Undoes the constructor's Messenger registrations and the side filter event hookups
        /// before disposing child view models. Most children are cleared through their backing
        /// fields, so no property change notifications are raised for them.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "RefreshVoyageActivities", OnRefereshVoyageActivities);
            Messenger.Default.Unregister<VoyageListFilter>(this, "RefreshVoyageActivitiesWithDateFilterChanged", OnRefreshWithDateFilters);
            Messenger.Default.Unregister<bool>(this, Constant.RefeshPortAlertHeaderDetails, OnRefreshPortAlertHeaderDetails);
            Messenger.Default.Unregister<string>(this, "EnvironmentalManagementLandingPage", OnEnviromentManagementDischargeDetail);

            if (_vesselTree != null)
            {
                VesselTree.ApplyFilterAction -= ApplyFilterAction;
                VesselTree.BlueRibbonFilterChanged -= ApplyBlueRibbonFilterActions;
                _vesselTree.Cleanup();
                _vesselTree = null;
            }
            CleanupAcknowledgementHeader();
            CleanupPortCallDetails();

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_selectedVessel != null)
            {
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

            if (_portHeaderOtherDetails != null)
            {
                _portHeaderOtherDetails.Cleanup();
                _portHeaderOtherDetails = null;
            }

            CleanupTasksView();
            // Dropping the cached commands makes the lazy getters build new ones if they are read
            // again.
            _advancePortPlanningCommand = null;
            _cancelCommand = null;
            _completeCommand = null;
            _postponeToNextPortCommand = null;
            _addPortCallLocationCommand = null;
            _refreshCommand = null;
            _viewVoyageDetailsCommand = null;
            _openPortVesselServicesCommand = null;
            _addInadequacyCommand = null;

            base.Cleanup();
        }
        /// <summary>
        /// Clears the backing field directly without notifying the view. The caller assigns the
        /// replacement through the AcknowledgementHeader property.
        /// </summary>
        private void CleanupAcknowledgementHeader()
        {
            if (_acknowledgementHeader != null)
            {
                _acknowledgementHeader.Cleanup();
                _acknowledgementHeader = null;
            }
        }
        /// <summary>
        /// Clears the backing field directly without notifying the view. GetSelectedPortCallDetail
        /// then assigns the replacement through the PortCallDetails property.
        /// </summary>
        private void CleanupPortCallDetails()
        {
            if (_portCallDetails != null)
            {
                _portCallDetails.Cleanup();
                _portCallDetails = null;
            }
        }
        #endregion
    }
}
