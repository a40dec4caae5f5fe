/*
 * Wraps an insurance claim record for editing and adds lookups for the vessel's positions, default
 * home ports and a port-call permission. GetData is the entry point: it loads home ports and
 * permissions in parallel under one cancellation token. For an existing claim it then fills the
 * vessel position list and, if the stored PosId is among the positions, selects it and fetches
 * that position's port header, and it registers the validation rules last. AddNewPortCommand opens
 * an add-port-call view whose callback reloads the position list and reselects the chosen
 * position. Entity-backed properties write straight to the wrapped claim and mark the wrapper
 * dirty only on a real change, and Cleanup releases child view models before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using SystemArea = EvraTo.DataServices.Shared.Constant.SystemArea;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public partial class InsuranceClaimViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.InsuranceClaim>
    {
        public InsuranceClaimViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing claim; isStartMarkingDirty is forwarded, while the third base argument
        /// is false and the last is true.
        /// </summary>
        public InsuranceClaimViewModel(EvraTo.Contracts.DtoClasses.InsuranceClaim entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shorthand for the wrapping constructor with isStartMarkingDirty set to true.
        /// </summary>
        public InsuranceClaimViewModel(EvraTo.Contracts.DtoClasses.InsuranceClaim entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a brand-new empty claim; it differs from the wrapping constructor only in passing
        /// true as the third base argument.
        /// </summary>
        public InsuranceClaimViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.DtoClasses.InsuranceClaim(), context, true, isStartMarkingDirty, true)
        {
        }

        #region Variables
        /// <summary>
        /// Set by GetPermissions and read by CanAddNewPort; it stays false until permissions load,
        /// so the add-port command is disabled until then.
        /// </summary>
        bool _hasCreatePortCallPermission = false;
        System.DateTime _startDate;
        System.DateTime _endDate;
        /// <summary>
        /// While this is false, a real change to Number also refreshes NumberAux (see
        /// OnNumberChanged).
        /// </summary>
        bool _isEditMode = false;

        /// <summary>
        /// Positions of the vessel around the claim date; LoadVesselPositionList creates the
        /// collection once and then refills it, and Cleanup nulls it.
        /// </summary>
        private SpecialisedObservableCollection<VesselPositionLookupViewModel> _vesselPositionList;

        private VesselPositionLookupViewModel _selectedPort;
        private bool _isPortSelected;
        private RelayCommand _addNewPortCommand;

        private List<DefaultHomePortResponseViewModel> _defaultHomePortList;
        private DefaultHomePortResponseViewModel _selectedHomePort;
        private PortPlanningHeaderDetailViewModel _portHeader;
        #endregion Variables

        #region Commands
        public RelayCommand AddNewPortCommand
        {
            // The command is created lazily on first access, so GetPermissions raises
            // CanExecuteChanged only if a binding has already asked for it.
            get { return _addNewPortCommand ?? (_addNewPortCommand = new RelayCommand(AddNewPort, CanAddNewPort)); }
        }

        #endregion  Commands

        #region Implementations

        protected override async Task<UpdateResponse<InsuranceClaim>> ExecuteSave(InsuranceClaim entity, System.Threading.CancellationToken token)
        {
            // Saving goes through the vessel core API, and its UpdateResponse is handed back to
            // the base class unchanged.
            return await VMService.DataService.VesselServiceCoreAPI.SaveInsuranceClaim(entity, true, token);
        }

        public async Task GetData()
        {
            // An earlier load that is still running has its token released before a fresh token is
            // created for this load.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Home ports and permissions do not depend on each other, so both run at once; a
                // cancellation of either is swallowed and the method still goes on to the position
                // lookup, while any other exception propagates after the finally block runs.
                await Task.WhenAll(new List<Task>() { GetDefaultHomePortAsync(cancelToken), GetPermissions(cancelToken) });
            }
            catch (OperationCanceledException ex)
            {

            }
            finally
            {
                // The busy count is released in finally so that a failed or cancelled load cannot
                // leave the view stuck busy.
                RemoveIsBusy();
            }

            // Only an existing claim (non-blank Id) has a stored position to restore; a new claim
            // goes straight to validation.
            if (!string.IsNullOrWhiteSpace(Id))
            {
                await LoadVesselPositionList();
                // The stored PosId is selected only when the freshly loaded list contains it;
                // otherwise SelectedPort and IsPortSelected keep their current values.
                if (!string.IsNullOrWhiteSpace(PosId) && VesselPositionList != null && VesselPositionList.Any(x => x.PosId == PosId))
                {
                    SelectedPort = VesselPositionList.FirstOrDefault(x => x.PosId == PosId);
                    IsPortSelected = true;
                    // SelectedPort must be set first because GetPortHeaderDetails reads its PosId.
                    await GetPortHeaderDetails();
                }
            }
            // Runs at the end of every GetData call, whether or not the claim has an Id.
            CreateValidations();
        }

        /// <summary>
        /// Keeps the same collection instance for bindings by clearing it instead of replacing it,
        /// and queries only when both the vessel and the claim date are known; otherwise the list
        /// is left empty.
        /// </summary>
        public async Task LoadVesselPositionList()
        {
            if (VesselPositionList == null)
            {
                VesselPositionList = new SpecialisedObservableCollection<VesselPositionLookupViewModel>();
            }
            else
            {
                VesselPositionList.Clear();
            }
            if (!string.IsNullOrWhiteSpace(VesId) && Date.HasValue)
            {
                // Shares the token created by the latest GetData call instead of creating its own.
                var token = GetCurrentCancellationToken();
                List<EvraTo.Contracts.Custom.Vessel.VesselPositionLookup> positionList = null;
                AddIsBusy();
                try
                {
                    // The claim date is sent as the expected delivery date of the position lookup.
                    positionList = await VMService.DataService.VesselServiceCoreAPI.GetVesPositionForRequisition(new EvraTo.Framework.Common.Model.VesselDetails.GetVesPositionForRequisitionRequest()
                    {
                        VesselId = VesId,
                        ExpectedDelieveryDate = Date.Value
                    }, token);
                }
                catch (OperationCanceledException ex)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                // A null result from a cancellation, or an empty result, leaves the list empty.
                if (positionList != null && positionList.Any())
                {
                    VesselPositionList.AddRange(positionList.Select(x => new VesselPositionLookupViewModel(x, NavigationContext)).ToList());
                }
                // Sets the collection's own SelectedItem, which is separate from the SelectedPort
                // property; if no entry has this PosId, SelectedItem becomes null.
                if (PosId != null)
                {
                    VesselPositionList.SelectedItem = VesselPositionList.Where(x => x.PosId == PosId).FirstOrDefault();
                }
            }
        }
        #endregion  Implementations

        #region Validations
        /// <summary>
        /// Function to register the validation
        /// </summary>
        private void CreateValidations()
        {
            // Each rule returns an empty string when the value is valid and a message otherwise.
            AddPropertyValidation(() => Number, () =>
            {
                string message = string.Empty;

                if (string.IsNullOrEmpty(Number))
                {
                    message = "Claim number cannot be blank.";
                }
                return message;
            });

            AddPropertyValidation(() => AccNumber, () =>
            {
                string message = string.Empty;

                if (string.IsNullOrEmpty(AccNumber))
                {
                    message = "Account number cannot be blank.";
                }
                return message;
            });

            AddPropertyValidation(() => TypeId, () =>
            {
                string message = string.Empty;

                if (string.IsNullOrEmpty(TypeId))
                {
                    message = "Select claim type.";
                }
                return message;
            });

            AddPropertyValidation(() => SystemArea, () =>
            {
                string message = string.Empty;

                if (string.IsNullOrEmpty(SystemArea))
                {
                    message = "Select system area.";
                }
                return message;
            });

            AddPropertyValidation(() => Date, () =>
            {
                string message = string.Empty;

                if (!Date.HasValue)
                {
                    // The date rule takes its text from the shared Messages class, unlike the
                    // literal texts of the other rules.
                    message = Messages.DateBlankMessage;
                }
                return message;
            });

            AddPropertyValidation(() => Name, () =>
            {
                string message = string.Empty;

                if (string.IsNullOrEmpty(Name))
                {
                    message = "Claim name cannot be blank.";
                }
                return message;
            });

            AddPropertyValidation(() => ClosedDate, () =>
            {
                string message = string.Empty;

                // Checked only when both dates are set, so a missing open or closed date passes;
                // because the comparison is strict, closing on the same day as opening passes,
                // while open on day 10 and closed on day 9 fails.
                if (ClosedDate != null && OpenDate != null && ClosedDate < OpenDate)
                {
                    message = "Closed Date cannot be before Open Date.";
                }
                return message;
            });
        }
        #endregion Validations

        /// <summary>
        /// Needs both the vessel and the company id. If either is blank, the setup result is null,
        /// or the call is cancelled, DefaultHomePortList ends up as an empty list rather than null.
        /// </summary>
        private async Task GetDefaultHomePortAsync(CancellationToken token)
        {
            List<DefaultHomePortResponse> response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(VesId) && !string.IsNullOrWhiteSpace(CoyId))
                {
                    var result = await VMService.DataService.SSVesselPurchasingAPI.GetVesProcurementSetupForRequisition(CoyId, VesId, CreateCurrentCancelationToken());
                    if (result != null)
                    {
                        // Only the home-port part of the procurement setup is kept.
                        response = result.DefaultHomePortResponse;
                    }
                }
            }
            catch (OperationCanceledException e)
            {
                //operationcancelled
            }
            if (response != null)
            {
                // Each response is wrapped with false as the third constructor argument, and the
                // new list replaces the old one so bindings are notified.
                DefaultHomePortList = new List<DefaultHomePortResponseViewModel>(response.Select(x => new DefaultHomePortResponseViewModel(x, NavigationContext, false)).ToList());
            }
            else
            {
                DefaultHomePortList = new List<DefaultHomePortResponseViewModel>();
            }

        }

        /// <summary>
        /// A port call can be added once the vessel is known and the user may create port calls.
        /// </summary>
        private bool CanAddNewPort()
        {
            // This is evaluated again only when RaiseCanExecuteChanged is called; GetPermissions
            // does that, but the VesId setter does not.
            return _hasCreatePortCallPermission && !string.IsNullOrWhiteSpace(VesId);
        }

        private void AddNewPort()
        {
            // The add-port-call view receives the vessel, this claim's base ID as parent, the
            // claim date as the start date, and OnPortCallSelected as the callback for the chosen
            // call.
            var param = new CommonViewNavigationParameter()
            {
                VesselId = this.VesId,
                ParentId = base.ID,
                FromDate = this.Date,
                OnPortCallSelected = OnPortCallSelected
            };

            // Navigates within the parent context when there is one, otherwise within this view's
            // own context.
            var context = NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext : NavigationContext;
            VMService.ModuleNavigationService.Common.NavigateAddPortCallView(context, param);
        }

        /// <summary>
        /// Declared async void so it fits the callback delegate; a null selection does nothing.
        /// </summary>
        private async void OnPortCallSelected(PortPlanningReport selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                var selectedPortCallViewModel = new PortPlanningReportViewModel(selectedPortCall, NavigationContext);
                // The list is reloaded first so that the lookup below searches fresh positions.
                await OnPortCallSelectedAsync();
                // If the call's PosId is not in the reloaded list, the current selection stays;
                // IsPortSelected and PortHeader are not touched here.
                if (VesselPositionList != null && VesselPositionList.Any(x => x.PosId == selectedPortCall.PosId))
                {
                    SelectedPort = VesselPositionList.FirstOrDefault(x => x.PosId == selectedPortCall.PosId);
                }
            }
        }

        private async Task OnPortCallSelectedAsync()
        {
            await LoadVesselPositionList();
        }

        /// <summary>
        /// Needs VesId and a selected position with a PosId; without them no request is made.
        /// </summary>
        public async Task GetPortHeaderDetails()
        {
            AddIsBusy();
            Contracts.Custom.PortPlanning.PortPlanningHeaderDetail result = null;
            ReleaseCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(VesId) && SelectedPort != null && !string.IsNullOrWhiteSpace(SelectedPort.PosId))
                {
                    result = await VMService.DataService.PortPlanningService.GetPortHeaderDetails(SelectedPort.PosId, VesId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException ex)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Only a returned header replaces PortHeader, so a cancelled or skipped lookup leaves
            // the previous header and flag in place.
            if (result != null)
            {
                PortHeader = new PortPlanningHeaderDetailViewModel(result, NavigationContext);
                IsPortSelected = true;
            }
        }

        /// <summary>
        /// Fetches control permissions for the VoyageReporting area through the service locator
        /// rather than VMService.
        /// </summary>
        private async Task GetPermissions(CancellationToken token)
        {
            List<EvraTo.DataServices.Shared.Contracts.Common.ControlPermission> permissions = null;
            try
            {
                permissions = await
                    ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetControlPermissionsByName(
                    "VoyageReporting", token);
            }
            catch (OperationCanceledException ex)
            {
                //operationcancelled
            }

            // A null result after a cancellation, or an empty result, leaves the flag at its
            // previous value, which is false on the first load.
            if (permissions != null && permissions.Any())
            {
                // Granted only if an entry's control id, as upper-cased text, equals the fixed id
                // and its Permission equals true.
                _hasCreatePortCallPermission =
                    permissions.Any(x => x.ControlId.ToString().ToUpper() == "291DB740-21C8-46A7-8F1C-309157F7A2EB"
                                         && x.Permission == true);

            }
            if (_addNewPortCommand != null)
            {
                // Makes the UI requery CanAddNewPort now that the permission is known.
                _addNewPortCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Each child wrapper is cleaned before its reference is dropped, and the base cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselPositionList != null)
            {
                _vesselPositionList.Cleanup();
                _vesselPositionList = null;
            }
            if (_selectedPort != null)
            {
                _selectedPort.Cleanup();
                _selectedPort = null;
            }
            if (_selectedHomePort != null)
            {
                _selectedHomePort.Cleanup();
                _selectedHomePort = null;
            }
            if (PortHeader != null)
            {
                PortHeader.Cleanup();
                PortHeader = null;
            }
            _addNewPortCommand = null;
        
            base.Cleanup();
        }
        #region Public Properties

        #region AtSea
        /// <summary>
        /// Same pattern as every entity-backed property here: it reads null when there is no
        /// entity, ignores writes without one, marks dirty only when the value differs, but raises
        /// PropertyChanged on every write.
        /// </summary>
        public System.Nullable<bool> AtSea
        {
            get { return (Entity != null) ? Entity.AtSea : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AtSea, value))
                    {
                        Entity.AtSea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AtSea);
                }
            }
        }
        #endregion

        #region ClosedDate
        public System.Nullable<System.DateTime> ClosedDate
        {
            get { return (Entity != null) ? Entity.ClosedDate : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }
        #endregion

        #region Costs
        public System.Nullable<decimal> Costs
        {
            get { return (Entity != null) ? Entity.Costs : default(System.Nullable<decimal>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Costs, value))
                    {
                        Entity.Costs = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Costs);
                }
            }
        }
        #endregion

        #region Date
        public System.Nullable<System.DateTime> Date
        {
            get { return (Entity != null) ? Entity.Date : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                        // The partial OnDateChanged hook runs only after a real change of the
                        // date.
                        OnDateChanged();
                    }

                    RaisePropertyChanged(() => Date);
                }
            }
        }
        /// <summary>
        /// Keeps NumberAux as the trimmed claim number cut to at most 12 characters, and only
        /// outside edit mode; for example, a 15-character number after trimming keeps its first 12
        /// characters. A blank Number leaves NumberAux unchanged.
        /// </summary>
        private void OnNumberChanged()
        {
            if (!_isEditMode)
            {
                if (!string.IsNullOrWhiteSpace(Number))
                {
                    var value = Number.Trim();
                    NumberAux = value.Length > 12 ? value.Substring(0, 12) : value;
                }
            }
          
        }
        #endregion

        #region HasDocument
        public System.Nullable<bool> HasDocument
        {
            get { return (Entity != null) ? Entity.HasDocument : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasDocument, value))
                    {
                        Entity.HasDocument = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasDocument);
                }
            }
        }
        #endregion

        #region IsDeleted
        public System.Nullable<bool> IsDeleted
        {
            get { return (Entity != null) ? Entity.IsDeleted : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        #region OpenDate
        public System.Nullable<System.DateTime> OpenDate
        {
            get { return (Entity != null) ? Entity.OpenDate : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OpenDate, value))
                    {
                        Entity.OpenDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OpenDate);
                }
            }
        }
        #endregion

        #region UpdatedOn
        public System.Nullable<System.DateTime> UpdatedOn
        {
            get { return (Entity != null) ? Entity.UpdatedOn : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        #endregion

        #endregion


        /// <summary>
        /// Partial hook called from the Date setter; if no part of the class implements it, the
        /// call does nothing.
        /// </summary>
        partial void OnDateChanged();

        public SpecialisedObservableCollection<VesselPositionLookupViewModel> VesselPositionList
        {
            get { return _vesselPositionList; }
            set
            {
                _vesselPositionList = value;
                RaisePropertyChanged(() => VesselPositionList);
            }
        }

        /// <summary>
        /// A plain field-backed property; setting it does not load a header, so callers run
        /// GetPortHeaderDetails themselves, as GetData does.
        /// </summary>
        public VesselPositionLookupViewModel SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                _selectedPort = value;
                RaisePropertyChanged(() => SelectedPort);
            }
        }

        /// <summary>
        /// Set to true when a stored position is restored or a header loads; no method in this
        /// class sets it back to false.
        /// </summary>
        public bool IsPortSelected
        {
            get { return _isPortSelected; }
            set
            {
                _isPortSelected = value;
                RaisePropertyChanged(() => IsPortSelected);
            }
        }

        public List<DefaultHomePortResponseViewModel> DefaultHomePortList
        {
            get { return _defaultHomePortList; }
            set
            {
                _defaultHomePortList = value;
                RaisePropertyChanged(() => DefaultHomePortList);
            }
        }

        public PortPlanningHeaderDetailViewModel PortHeader
        {
            get { return _portHeader; }
            set
            {
                _portHeader = value;
                RaisePropertyChanged(() => PortHeader);
            }
        }

        public string Name
        {
            get { return Entity != null ? Entity.Name : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }

        public string AccNumber
        {
            get { return Entity != null ? Entity.AccNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccNumber, value))
                    {
                        Entity.AccNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccNumber);
                }
            }
        }

        /// <summary>
        /// A non-blank Id is what makes GetData treat the claim as existing and restore its
        /// position.
        /// </summary>
        public string Id
        {
            get { return Entity != null ? Entity.Id : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Id);
                }
            }
        }

        public string Number
        {
            get { return Entity != null ? Entity.Number : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Number, value))
                    {
                        Entity.Number = value;
                        AddConditionalIsDirty();
                        // NumberAux is refreshed only on a real change of Number.
                        OnNumberChanged();
                    }
                    RaisePropertyChanged(() => this.Number);
                }
            }
        }

        /// <summary>
        /// Changing the vessel does not by itself reload positions or requery AddNewPortCommand.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Used together with VesId to look up the default home ports.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string NumberAux
        {
            get { return Entity != null ? Entity.NumberAux : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberAux, value))
                    {
                        Entity.NumberAux = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberAux);
                }
            }
        }

        /// <summary>
        /// The stored position that GetData restores and LoadVesselPositionList marks as the
        /// collection's selected item.
        /// </summary>
        public string PosId
        {
            get { return Entity != null ? Entity.PosId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        public string PortFrom
        {
            get { return Entity != null ? Entity.PortFrom : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortFrom, value))
                    {
                        Entity.PortFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortFrom);
                }
            }
        }

        public string PortTo
        {
            get { return Entity != null ? Entity.PortTo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortTo, value))
                    {
                        Entity.PortTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortTo);
                }
            }
        }

        public string VesName
        {
            get { return Entity != null ? Entity.VesName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesName);
                }
            }
        }

        public string Where
        {
            get { return Entity != null ? Entity.Where : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Where, value))
                    {
                        Entity.Where = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Where);
                }
            }
        }

        /// <summary>
        /// The claim's insurance type, which is its type id.
        /// </summary>
        public string InsuranceType
        {
            // A read-only alias of TypeId; it raises no change notification of its own when TypeId
            // changes.
            get { return TypeId; }
        }

        /// <summary>
        /// Start of the period the claim list was searched for; linked records are looked up in it.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            // Set raises PropertyChanged only when the value differs; unlike the entity
            // properties, the value is held in the wrapper, not on the claim, and does not mark it
            // dirty.
            set { Set(() => StartDate, ref _startDate, value); }
        }

        /// <summary>
        /// End of the period the claim list was searched for.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set { Set(() => EndDate, ref _endDate, value); }
        }

        public string TypeId
        {
            get { return Entity != null ? Entity.TypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        public string SystemArea
        {
            get { return Entity != null ? Entity.SystemArea : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

    }
}
