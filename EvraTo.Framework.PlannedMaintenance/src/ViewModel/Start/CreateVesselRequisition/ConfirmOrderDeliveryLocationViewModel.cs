/*
 * Drives a dialog where the user confirms where a requisition's order should be delivered: a
 * vessel position from a list loaded for the vessel and delivery date, a default home port, or no
 * location at all. RefreshAsync reads the navigation parameter, starts a fresh requisition
 * wrapper, loads the add-port-call permission and then the position list. Changing SelectedPort or
 * SelectedHomePort flips IsPortSelected, whose setter runs OnSelectedPortChanged to fetch the port
 * header and copy the chosen port's ids and names into RequisitionDetail. The proceed command
 * hands that wrapper, or a no-location flag, to callbacks supplied by the caller and closes the
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using ControlPermission = EvraTo.DataServices.Shared.Contracts.Common.ControlPermission;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class ConfirmOrderDeliveryLocationViewModel : BaseNavigationViewModel
    {
        #region Constructor
        public ConfirmOrderDeliveryLocationViewModel() : base("Confirm Delivery Location", "Confirm Delivery Location", null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Order matters here: the parameter must be read first because both loads below use
        /// _vesselId and DeliveryDate, and the permission lookup finishes before the position list
        /// is requested. A new, empty CreateRequisitionRequest is wrapped on every refresh, so port
        /// values from an earlier visit do not carry over.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            RequisitionDetail = new CreateRequisitionRequestViewModelWrapper(new CreateRequisitionRequest(), NavigationContext, true);
            await GetPermissions();
            await GetPositionListAsync();
        }
        /// <summary>
        /// ProceedWithoutLocationCommand has no can-execute predicate, so only AddNewPortCommand's
        /// enabled state really depends on this re-evaluation, through
        /// _hasCreatePortCallPermission.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addNewPortCommand != null)
                _addNewPortCommand.RaiseCanExecuteChanged();
            if (_proceedWithoutLocationCommand != null)
                _proceedWithoutLocationCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A parameter of any other type leaves the vessel id, date and callbacks unchanged; a
        /// missing vessel id later makes the position and port-header loads skip their service
        /// calls.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is ConfirmRequisitionLocationParameter param)
            {
                _vesselId = param.VesselId;
                DeliveryDate = param.DeliveryDate;
                // The caller's delegate is cast to Action<object>, which by delegate
                // contravariance can then be stored as an action taking the requisition wrapper.
                OnLocationSelected = (Action<object>)param.OnLocationSelected;
                OnProceedWithoutLocation = param.OnProceedWithoutLocation;
            }
        }
        /// <summary>
        /// The flag is only updated when the service returns at least one permission; a null or
        /// empty result, or a cancelled call, leaves it at its previous value, which starts as
        /// false, so the add-port command stays disabled.
        /// </summary>
        private async Task GetPermissions()
        {
            AddIsBusy();
            CancellationToken token = new CancellationToken();
            List<ControlPermission> permissions = null;
            try
            {
                permissions = await VMService.DataService.SSSharedAPI.GetControlPermissionsByName("VoyageReporting", token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (permissions != null && permissions.Any())
            {
                // Port-call creation is granted only when the entry whose ControlId, formatted and
                // upper-cased, equals this fixed id also has Permission set; upper-casing makes
                // the match independent of the Guid string's casing.
                _hasCreatePortCallPermission = permissions.Any(x => x.ControlId.ToString().ToUpper() == "291DB740-21C8-46A7-8F1C-309157F7A2EB" && x.Permission);
            }

            // Re-evaluates the commands so AddNewPortCommand reflects the new flag.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Reloads positions from scratch: IsPortSelected is cleared first, which runs
        /// OnSelectedPortChanged through its setter if it was true, and the existing list is
        /// emptied in place so bound views keep the same collection.
        /// </summary>
        private async Task GetPositionListAsync()
        {
            IsPortSelected = false;
            if (VesselPositionList != null && VesselPositionList.Any())
            {
                VesselPositionList.Clear();
            }
            List<EvraTo.Contracts.Custom.Vessel.VesselPositionLookup> data = null;
            AddIsBusy();
            CancellationToken token = new CancellationToken();
            // Without a delivery date the lookup uses today; either way the time of day is
            // dropped, so a date carrying an afternoon time is sent as midnight of that day.
            DateTime expectedDeliveryDate = DeliveryDate.HasValue ? DeliveryDate.Value.Date : DateTime.Now.Date;
            try
            {
                // With no vessel id no request is made, data stays null and the list is left
                // empty.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetVesPositionForRequisition(new GetVesPositionForRequisitionRequest
                    {
                        VesselId = _vesselId,
                        ExpectedDelieveryDate = expectedDeliveryDate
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
            if (data != null && data.Any())
            {
                // The collection is created lazily on the first non-empty result, so
                // VesselPositionList can remain null after a load that returns nothing.
                if (VesselPositionList == null)
                {
                    VesselPositionList = new SpecialisedObservableCollection<VesselPositionLookupViewModel>();
                }
                // Each lookup row is wrapped in its own view model and the whole batch is added in
                // one AddRange call.
                VesselPositionList.AddRange(data.Select(x => new VesselPositionLookupViewModel(x, NavigationContext)).ToList());
            }
        }
        /// <summary>
        /// Acts only when the user switches into position mode; switching away does nothing here.
        /// The home port is cleared through its field with a manual notification, bypassing the
        /// SelectedHomePort setter and its IsPortSelected toggling, then positions are reloaded and
        /// IsPortSelected forced false.
        /// </summary>
        private async Task OnPositionSelectionChangedAsync()
        {
            if (PositionSelected)
            {
                if (_selectedHomePort != null)
                {
                    _selectedHomePort = null;
                    RaisePropertyChanged(() => SelectedHomePort);
                }
                await GetPositionListAsync();
                IsPortSelected = false;
            }
        }
        /// <summary>
        /// Runs from the IsPortSelected setter whenever that flag changes. The header is fetched
        /// first, then the requisition's port fields come from the position if one is chosen, else
        /// from the home port, else they are cleared; a position wins when both are set. A home
        /// port carries no position id, so PosId is nulled in that case.
        /// </summary>
        public async Task OnSelectedPortChanged()
        {
            await GetPortHeaderDetails();

            if (SelectedPort != null)
            {
                RequisitionDetail.ExpectedPortId = SelectedPort.PortId;
                RequisitionDetail.PosId = SelectedPort.PosId;
                RequisitionDetail.SelectedPortUnCode = SelectedPort.UNLocode;
                RequisitionDetail.PortName = SelectedPort.Port;
            }
            else if (SelectedHomePort != null)
            {
                RequisitionDetail.ExpectedPortId = SelectedHomePort.PortId;
                RequisitionDetail.PosId = null;
                RequisitionDetail.SelectedPortUnCode = SelectedHomePort.PortUnCode;
                RequisitionDetail.PortName = SelectedHomePort.PortName;
            }
            else
            {
                RequisitionDetail.ExpectedPortId = null;
                RequisitionDetail.PosId = null;
                RequisitionDetail.SelectedPortUnCode = null;
                RequisitionDetail.PortName = null;
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Calls the service only when a vessel id, a selected position and that position's PosId
        /// are all present. A null result, from a skipped or cancelled call, leaves PortHeader and
        /// IsPortSelected as they were; a result replaces the header and sets IsPortSelected, which
        /// re-enters OnSelectedPortChanged only if the flag was false.
        /// </summary>
        private async Task GetPortHeaderDetails()
        {
            AddIsBusy();
            PortPlanningHeaderDetail result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && SelectedPort != null && !string.IsNullOrWhiteSpace(SelectedPort.PosId))
                {
                    // Unlike the other loads in this class, this call uses the base class's
                    // current cancellation token.
                    result = await VMService.DataService.PortPlanningService.GetPortHeaderDetails(SelectedPort.PosId, _vesselId, GetCurrentCancellationToken());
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
                PortHeader = new PortPlanningHeaderDetailViewModel(result, NavigationContext);
                IsPortSelected = true;
            }
        }
        /// <summary>
        /// Enabled purely by the permission loaded in GetPermissions.
        /// </summary>
        private bool CanAddNewPort()
        {
            return _hasCreatePortCallPermission;
        }
        /// <summary>
        /// Opens the add-port-call view for this vessel starting from the delivery date, passing
        /// this view model's ID as parent and OnPortCallSelected so the chosen port call comes back
        /// here.
        /// </summary>
        private void AddNewPort()
        {
            var param = new CommonViewNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                FromDate = DeliveryDate,
                OnPortCallSelected = OnPortCallSelected
            };

            VMService.ModuleNavigationService.Common.NavigateAddPortCallView(NavigationContext, param);
        }
        /// <summary>
        /// A null port call is ignored; otherwise the async handler is started without awaiting it,
        /// as this callback returns void.
        /// </summary>
        private void OnPortCallSelected(PortPlanningReport selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                _ = OnPortCallSelectedAsync(selectedPortCall);
            }
        }
        /// <summary>
        /// Only acts in position mode: the list is reloaded so a newly added port call is present,
        /// then the position with the same PosId is selected, which through the SelectedPort setter
        /// marks a port as selected and fills RequisitionDetail. If no position matches, the
        /// selection is left unchanged.
        /// </summary>
        private async Task OnPortCallSelectedAsync(PortPlanningReport selectedPortCall)
        {
            if (PositionSelected)
            {
                await GetPositionListAsync();

                if (VesselPositionList != null && VesselPositionList.Any(x => x.PosId == selectedPortCall.PosId))
                {
                    SelectedPort = VesselPositionList.FirstOrDefault(x => x.PosId == selectedPortCall.PosId);
                }
            }
        }
        /// <summary>
        /// With an ExpectedPortId set, the filled wrapper goes to OnLocationSelected; otherwise
        /// OnProceedWithoutLocation is called with true. The view closes in both cases, even when
        /// the relevant callback is null.
        /// </summary>
        private void ProceedWithoutLocation()
        {
            if (RequisitionDetail != null && !string.IsNullOrWhiteSpace(RequisitionDetail.ExpectedPortId))
            {
                if (OnLocationSelected != null)
                {
                    OnLocationSelected(RequisitionDetail);
                }
            }
            else
            {
                if (OnProceedWithoutLocation != null)
                {
                    OnProceedWithoutLocation(true);
                }
            }

            CloseAfterSave();
        }
        /// <summary>
        /// Releases child view models and drops the caller's callbacks so this instance no longer
        /// references them; the commands are nulled so their getters would build new ones if read
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedPort != null)
            {
                _selectedPort.Cleanup();
                _selectedPort = null;
            }
            if (_vesselPositionList != null)
            {
                _vesselPositionList.Cleanup();
                _vesselPositionList = null;
            }
            if (_selectedHomePort != null)
            {
                _selectedHomePort.Cleanup();
                _selectedHomePort = null;
            }
            if (_defaultHomePortList != null)
            {
                _defaultHomePortList.Clear();
                _defaultHomePortList = null;
            }
            if (_portHeader != null)
            {
                _portHeader.Cleanup();
                _portHeader = null;
            }
            OnProceedWithoutLocation = null;
            OnLocationSelected = null;
            _addNewPortCommand = null;
            _proceedWithoutLocationCommand = null;
            base.Cleanup();
        }
        #endregion

        #region private members

        /// <summary>
        /// Set from the navigation parameter; receives the requisition wrapper carrying the chosen
        /// port.
        /// </summary>
        private Action<CreateRequisitionRequestViewModelWrapper> OnLocationSelected;
        /// <summary>
        /// Set from the navigation parameter; called with true when proceeding with no port id
        /// chosen.
        /// </summary>
        private Action<bool> OnProceedWithoutLocation;
        private string _vesselId;
        private bool _hasCreatePortCallPermission;
        private DateTime? _deliveryDate;
        /// <summary>
        /// Starts true, so the view opens in position-list mode.
        /// </summary>
        private bool _positionSelected = true;
        private bool _defaultPortSelection;
        private SpecialisedObservableCollection<VesselPositionLookupViewModel> _vesselPositionList;
        private VesselPositionLookupViewModel _selectedPort;
        private List<DefaultHomePortResponseViewModel> _defaultHomePortList;
        private DefaultHomePortResponseViewModel _selectedHomePort;
        private bool _isPortSelected;
        private PortPlanningHeaderDetailViewModel _portHeader;
        private CreateRequisitionRequestViewModelWrapper _requisitionDetail;
        #endregion

        #region properties
        public DateTime? DeliveryDate
        {
            get
            {
                return _deliveryDate;
            }
            set
            {
                Set(() => DeliveryDate, ref _deliveryDate, value);
            }
        }
        /// <summary>
        /// A real change starts OnPositionSelectionChangedAsync without awaiting it, so the setter
        /// returns before the list reloads.
        /// </summary>
        public bool PositionSelected
        {
            get
            {
                return _positionSelected;
            }
            set
            {
                if (Set(() => PositionSelected, ref _positionSelected, value))
                {
                    _ = OnPositionSelectionChangedAsync();
                }
            }
        }
        /// <summary>
        /// Turning this on clears the selected position and port header through their fields with
        /// manual notifications, skipping the SelectedPort setter's side effects; forcing
        /// IsPortSelected false then re-runs OnSelectedPortChanged if it was true, which with no
        /// position falls back to the home port or clears the port fields. Turning it off changes
        /// nothing else.
        /// </summary>
        public bool DefaultPortSelection
        {
            get
            {
                return _defaultPortSelection;
            }
            set
            {
                if (Set(() => DefaultPortSelection, ref _defaultPortSelection, value))
                {
                    if (_defaultPortSelection)
                    {
                        if (_selectedPort != null)
                        {
                            _selectedPort = null;
                            RaisePropertyChanged(() => SelectedPort);
                        }
                        if (_portHeader != null)
                        {
                            _portHeader = null;
                            RaisePropertyChanged(() => PortHeader);
                        }
                        IsPortSelected = false;
                    }
                }
            }
        }
        public SpecialisedObservableCollection<VesselPositionLookupViewModel> VesselPositionList
        {
            get
            {
                return _vesselPositionList;
            }
            set
            {
                Set(() => VesselPositionList, ref _vesselPositionList, value);
            }
        }
        /// <summary>
        /// IsPortSelected is driven false and then true for a new non-null port so its setter fires
        /// even when a previous port had already set it true. Example: with IsPortSelected true,
        /// picking another position runs OnSelectedPortChanged twice, once per flip; starting from
        /// false it runs once.
        /// </summary>
        public VesselPositionLookupViewModel SelectedPort
        {
            get
            {
                return _selectedPort;
            }
            set
            {
                if (Set(() => SelectedPort, ref _selectedPort, value))
                {
                    IsPortSelected = false;
                    RaiseCommandChanges();
                    if (SelectedPort != null)
                    {
                        IsPortSelected = true;
                    }
                    else
                    {
                        IsPortSelected = false;
                    }
                }
            }
        }
        public List<DefaultHomePortResponseViewModel> DefaultHomePortList
        {
            get
            {
                return _defaultHomePortList;
            }
            set
            {
                Set(() => DefaultHomePortList, ref _defaultHomePortList, value);
            }
        }
        /// <summary>
        /// Same false-then-true toggling as SelectedPort, so choosing a different home port always
        /// re-runs OnSelectedPortChanged.
        /// </summary>
        public DefaultHomePortResponseViewModel SelectedHomePort
        {
            get
            {
                return _selectedHomePort;
            }
            set
            {
                if (Set(() => SelectedHomePort, ref _selectedHomePort, value))
                {
                    IsPortSelected = false;
                    if (SelectedHomePort != null)
                    {
                        IsPortSelected = true;
                    }
                    else
                    {
                        IsPortSelected = false;
                    }
                }
            }
        }
        /// <summary>
        /// Every real change of this flag, in either direction, starts OnSelectedPortChanged
        /// without awaiting it; assigning the same value raises nothing.
        /// </summary>
        public bool IsPortSelected
        {
            get
            {
                return _isPortSelected;
            }
            set
            {
                if (Set(() => IsPortSelected, ref _isPortSelected, value))
                {
                    _ = OnSelectedPortChanged();
                }
            }
        }
        public PortPlanningHeaderDetailViewModel PortHeader
        {
            get
            {
                return _portHeader;
            }
            set
            {
                Set(() => PortHeader, ref _portHeader, value);
            }
        }
        public CreateRequisitionRequestViewModelWrapper RequisitionDetail
        {
            get
            {
                return _requisitionDetail;
            }
            set
            {
                Set(() => RequisitionDetail, ref _requisitionDetail, value);
            }
        }
        #endregion

        #region Commands
        private RelayCommand _addNewPortCommand;
        /// <summary>
        /// Built lazily on first read; enabled only by CanAddNewPort.
        /// </summary>
        public RelayCommand AddNewPortCommand
        {
            get
            {
                return _addNewPortCommand ?? (_addNewPortCommand = new RelayCommand(AddNewPort, CanAddNewPort));
            }
        }

        private RelayCommand _proceedWithoutLocationCommand;
        public RelayCommand ProceedWithoutLocationCommand
        {
            get
            {
                // Has no can-execute predicate, so this command is always enabled.
                return _proceedWithoutLocationCommand ?? (_proceedWithoutLocationCommand = new RelayCommand(ProceedWithoutLocation));
            }
        }
        #endregion
    }
}
