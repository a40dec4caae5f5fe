/*
 * Drives an add/edit screen for a client fleet: the user picks a client, names the fleet, sets it
 * active and moves vessels between an available list and a mapped list. RefreshAsync reads a
 * parameter dictionary to choose add or edit mode and loads the client lookup. In edit mode it
 * also loads the fleet and its mapped vessels. Changing the client reloads the unmapped vessels
 * and, for a new fleet, defaults the name from the client. Save validates, copies the screen
 * values into ExistingFleet, runs the existence check, then sends the fleet with the mapped vessel
 * ids and closes on success.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Fleet.ClientAddEdit
{
    /// <summary>
    /// AddEditFleetClientViewModel.
    /// </summary>
    /// <remarks>The AddEditFleetClientViewModel</remarks>
    public class AddEditFleetClientViewModel : BaseNavigationViewModel
    {
        #region Field

        /// <summary>
        /// Callback taken from the "Action" entry of the RefreshAsync parameter. It is invoked
        /// after a successful save and is null when none was given.
        /// </summary>
        private Action _refreshParent;

        /// <summary>
        /// Fleet entity being added or edited. The FleetName and SelectedClient setters and Save
        /// write into it, and its Entity is what the existence check and the save request send.
        /// </summary>
        private FleetViewModel _existingFleet;

        private string _fleetName;
        private bool _isActive;
        /// <summary>
        /// Fleet id from the "SelectedId" parameter. Empty or whitespace means add mode, which also
        /// lets a client change default the fleet name. It is passed as FleetId when fetching
        /// unmapped vessels.
        /// </summary>
        private string _selectedFleetId;
        private ManagementVesselDetailCollectionViewModel _availableVesselList;
        /// <summary>
        /// Vessels mapped to this fleet; SaveFleet sends their VesselManagementId values as the
        /// request's vessel ids.
        /// </summary>
        private ManagementVesselDetailCollectionViewModel _mappedVesselList;
        private bool _isEditMode;
        private List<LookupViewModel> _clientList;
        private LookupViewModel _selectedClient;
        private FleetType? _fleetTypeDet;
        #endregion

        #region Property

        /// <summary>
        /// Gets or sets the Fleet
        /// </summary>
        public FleetViewModel ExistingFleet
        {
            get { return _existingFleet; }
            set
            {
                Set(() => ExistingFleet, ref _existingFleet, value);
            }
        }

        /// <summary>
        /// Gets or sets the FleetName.
        /// </summary>
        public string FleetName
        {
            get { return _fleetName; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // name again skips the mirroring, the check and the dirty marking below.
                var propertyChanged = Set(() => FleetName, ref _fleetName, value);

                if (propertyChanged)
                {
                    if (ExistingFleet is not null)
                    {
                        ExistingFleet.FltDesc = FleetName;
                    }

                    // While IsDataLoaded is false, assigning a name neither starts the existence
                    // check nor marks the screen dirty.
                    if (IsDataLoaded)
                    {
                        // The existence check is started without being awaited, so the setter
                        // returns at once while the check runs under its own busy marker.
                        var taskCheckFleetExists = CheckFleetDoesNotExists();
                        AddIsDirty();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the FleetStatus.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Once data is loaded, dirty marking runs on every assignment, whether or not Set
                // reported a change.
                Set(() => IsActive, ref _isActive, value);

                if (IsDataLoaded)
                {
                    AddIsDirty();
                }
            }
        }

        /// <summary>
        /// Gets or sets the AvailableVesselList.
        /// </summary>
        public ManagementVesselDetailCollectionViewModel AvailableVesselList
        {
            get { return _availableVesselList; }
            set
            {
                Set(() => AvailableVesselList, ref _availableVesselList, value);
            }
        }

        /// <summary>
        /// Gets or sets the Mapped VesselList.
        /// </summary>
        public ManagementVesselDetailCollectionViewModel MappedVesselList
        {
            get { return _mappedVesselList; }
            set
            {
                Set(() => MappedVesselList, ref _mappedVesselList, value);
            }
        }


        /// <summary>
        /// Gets or sets the IsEditMode for the view.
        /// </summary>
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }

        /// <summary>
        /// Gets or sets the Client list.
        /// </summary>
        public List<LookupViewModel> ClientList
        {
            get { return _clientList; }
            set
            {
                Set(() => ClientList, ref _clientList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected client.
        /// </summary>
        public LookupViewModel SelectedClient
        {
            get { return _selectedClient; }
            set
            {

                // Confirmation is asked only when an existing client is being replaced while
                // mapped vessels exist. The first assignment, with SelectedClient still null,
                // always takes the direct path below.
                if (MappedVesselList is not null && MappedVesselList.Any() && SelectedClient is not null)
                {
                    var dialogParams = new DialogParameters
                    {
                        Content = "Are you sure you want to change client? \nAll Mapped vessels will be removed",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = valueParameter =>
                        {
                            // The field changes only when the dialog closes with true ("Yes"); any
                            // other answer keeps the old client.
                            if (object.Equals(valueParameter, true))
                            {
                                Set(() => SelectedClient, ref _selectedClient, value);
                                if (ExistingFleet is not null)
                                {
                                    ExistingFleet.SitId = SelectedClient is not null ? SelectedClient.Identifier : null;
                                }

                                if (string.IsNullOrWhiteSpace(_selectedFleetId))
                                {
                                    // For a new fleet the name defaults to the client description,
                                    // cut to 60 characters. A 75-character description gives its
                                    // first 60, a 40-character one is used whole, and no client
                                    // gives null. The assignment goes through the FleetName
                                    // setter, so it also mirrors into ExistingFleet.
                                    FleetName = SelectedClient is not null ? (SelectedClient.Description?.Length > 60) ? SelectedClient.Description.Substring(0, 60) : SelectedClient.Description : null; ;
                                }
                                // Not awaited. OnClientChange clears both vessel lists before its
                                // first await, so the removal the dialog warns about happens
                                // before this callback returns.
                                var taskClientChange = OnClientChange();
                            }

                            // Raised on either answer, so a bound selector re-reads the property
                            // and shows the client actually held.
                            this.RaisePropertyChanged(() => SelectedClient);
                            RaiseCommandChanges();
                        }
                    };
                    VMService.DialogService.Confirm(dialogParams);

                }

                else
                {
                    Set(() => SelectedClient, ref _selectedClient, value);
                    if (ExistingFleet is not null)
                    {
                        ExistingFleet.SitId = SelectedClient is not null ? SelectedClient.Identifier : null;
                    }
                    if (string.IsNullOrWhiteSpace(_selectedFleetId))
                    {
                        FleetName = SelectedClient is not null ? (SelectedClient.Description?.Length > 60) ? SelectedClient.Description.Substring(0, 60) : SelectedClient.Description : null; ;
                    }
                    // In RefreshAsync's edit path, this call's synchronous list reset runs before
                    // the mapped vessels are fetched, so those vessels are not wiped.
                    var taskClientChange = OnClientChange();
                    RaiseCommandChanges();
                }
                if (IsDataLoaded)
                {
                    AddIsDirty();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Fleet Type.
        /// </summary>
        public FleetType? FleetTypeDet
        {
            get { return _fleetTypeDet; }
            set
            {
                Set(() => FleetTypeDet, ref _fleetTypeDet, value);
            }
        }

        #endregion Property
        #region Command

        private RelayCommand<IEnumerable> _addMappingVesselCommand;

        public RelayCommand<IEnumerable> AddMappingVesselCommand
        {
            get
            {
                // Created on first access. The command parameter is the selection handed to
                // AddMappingVessel, but the can-execute check reads the list's own SelectedItems
                // instead.
                return _addMappingVesselCommand ?? (_addMappingVesselCommand = new RelayCommand<IEnumerable>(AddMappingVessel, CanAddMappingVessel));
            }
        }

        private RelayCommand<IEnumerable> _removeMappingVesselCommand;

        public RelayCommand<IEnumerable> RemoveMappingVesselCommand
        {
            get
            {
                return _removeMappingVesselCommand ?? (_removeMappingVesselCommand = new RelayCommand<IEnumerable>(RemoveMappingVessel, CanRemoveMappingVessel));
            }
        }

        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Save runs only when CanSave reports pending changes in the view model or either
                // vessel list.
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion Command

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditFleetClientViewModel" /> class.
        /// </summary>
        public AddEditFleetClientViewModel()
            : base(string.Empty, string.Empty)
        {
            // In the designer, the view model loads itself with a sample parameter whose non-empty
            // id takes the edit path.
            if (IsInDesignMode)
            {
                Dictionary<string, object> parameter = new Dictionary<string, object>()
                            {
                                      { "SelectedId", "GLASS0002" },
                                      { "Action", null }
                             };

                var loadTask = RefreshAsync(parameter);
            }

            AddValidationRules();
        }

        #region Validation

        private void AddValidationRules()
        {
            // Each rule returns an error message when its property is invalid and null when it
            // passes. They are evaluated by base.Validate inside Validate.
            ValidationRules.Add(GetPropertyName<LookupViewModel>(() => SelectedClient), () => SelectedClient is null ? "Client is mandatory." : null);
            ValidationRules.Add(GetPropertyName<string>(() => FleetName), () => string.IsNullOrWhiteSpace(FleetName) ? "Name is mandatory." : null);
        }
        #endregion Validation
        #endregion Constructor

        #region Methods

        private bool CanSearch()
        {
            return SelectedClient is not null;
        }

        /// <summary>
        /// Clears both lists, then fetches the unmapped vessels for the selected client, passing
        /// the current fleet id (empty for a new fleet). It wraps the fetched vessels as available
        /// items. With no client selected, or when the request is cancelled, both lists stay empty.
        /// </summary>
        private async Task OnClientChange()
        {
            AddIsBusy();

            if (MappedVesselList != null)
            {
                MappedVesselList.ResetItems();
            }

            if (AvailableVesselList != null)
            {
                AvailableVesselList.ResetItems();
            }

            List<ManagementVesselDetail> availableVesselList = null;

            if (SelectedClient is not null)
            {
                var token = GetCurrentCancellationToken();
                try
                {
                    availableVesselList = await VMService.DataService.VesselServiceCoreAPI.GetUnMappedVesselsForClientFlt(new Framework.Common.Model.VesselSharedService.GetUnMappedVesselsForClientFltRequest { FleetId = _selectedFleetId, ClientId = SelectedClient.Identifier }, token);
                }
                catch (OperationCanceledException ex)
                {
                    //No logging required For Canxel
                }
            }
            // A cancelled request leaves availableVesselList null, so nothing is added.
            if (availableVesselList is not null)
            {
                AvailableVesselList.AddRange(availableVesselList.Select(x => new ManagementVesselDetailViewModel(x, NavigationContext)).ToList());
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Returns true only when the service reports no conflicting fleet. It returns false
        /// without calling the service when data is not loaded, when there is no ExistingFleet, or
        /// when neither a client nor a name is set. It also returns false when the call is
        /// cancelled.
        /// </summary>
        private async Task<bool> CheckFleetDoesNotExists()
        {
            var canSaveFleet = false;

            if (IsDataLoaded && ExistingFleet is not null && (SelectedClient is not null || !string.IsNullOrEmpty(FleetName)))
            {
                var cancelationToken = GetCurrentCancellationToken();

                // The busy marker is paired with the RemoveIsBusy in finally, so it is released
                // when the call is cancelled as well.
                AddIsBusy();

                try
                {
                    canSaveFleet = await VMService.DataService.VesselServiceCoreAPI.CheckClientFleetDoesNotExists(ExistingFleet.Entity, cancelationToken);
                }
                catch (OperationCanceledException ex)
                {
                    //No logging required For Cancel
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return canSaveFleet;
        }

        /// <summary>
        /// Enabled only when the available list exists, is not busy and has at least one selected
        /// vessel. The parameter is not consulted.
        /// </summary>
        private bool CanAddMappingVessel(IEnumerable selectedVessels)
        {
            return AvailableVesselList is not null && !AvailableVesselList.IsBusy
                && AvailableVesselList.SelectedItems is not null && AvailableVesselList.SelectedItems.OfType<ManagementVesselDetailViewModel>().Any();
        }

        /// <summary>
        /// The selection goes to the mapped list's MapItems. Moving items between the lists also
        /// relies on the TransferItemsAction links set up in RefreshAsync.
        /// </summary>
        private void AddMappingVessel(IEnumerable selectedVessels)
        {
            if (MappedVesselList != null)
            {
                MappedVesselList.MapItems(selectedVessels);
                AddIsDirty();
            }
        }

        private bool CanRemoveMappingVessel(IEnumerable selectedVessels)
        {
            return MappedVesselList is not null && !MappedVesselList.IsBusy
                && MappedVesselList.SelectedItems is not null && MappedVesselList.SelectedItems.OfType<ManagementVesselDetailViewModel>().Any();
        }

        /// <summary>
        /// Mirror of AddMappingVessel: the selection is mapped back into the available list, and
        /// the screen is marked dirty.
        /// </summary>
        private void RemoveMappingVessel(IEnumerable selectedVessels)
        {
            if (AvailableVesselList != null)
            {
                AvailableVesselList.MapItems(selectedVessels);
                AddIsDirty();
            }
        }

        private bool CanSave()
        {
            // && binds tighter than ||, so this reads: IsDirty, or the available list is dirty, or
            // the mapped list is dirty. Each list counts only when it exists.
            return IsDirty || AvailableVesselList is not null && AvailableVesselList.IsDirty || MappedVesselList is not null && MappedVesselList.IsDirty;
        }

        /// <summary>
        /// A failed validation shows its messages and leaves ExistingFleet untouched. On success,
        /// the screen values are copied into ExistingFleet and the type is forced to Client before
        /// SaveFleet runs unawaited.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                ExistingFleet.SitId = SelectedClient.Identifier;
                ExistingFleet.FltDesc = FleetName;
                ExistingFleet.FltActive = IsActive;
                ExistingFleet.FltType = FleetType.Client.GetKeyValue();

                var taskSave = SaveFleet();
            }
        }

        /// <summary>
        /// The AddIsBusy here is matched by exactly one RemoveIsBusy on every path that returns
        /// normally, including the early return on failure. The existence check manages its own
        /// busy marker.
        /// </summary>
        private async Task SaveFleet()
        {
            AddIsBusy();
            // A false result, whether from an existing fleet, unmet preconditions or cancellation,
            // ends the save silently; only the busy marker is removed.
            var canSaveFleet = await CheckFleetDoesNotExists();

            var result = false;
            if (canSaveFleet)
            {
                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();
                List<string> requestList = new List<string>();
                // Only the ids of vessels currently in the mapped list are sent; available vessels
                // are not part of the request.
                requestList.AddRange(MappedVesselList.Select(x => x.VesselManagementId).ToList());

                try
                {
                    // A cancelled request leaves result false, so it is reported below as a failed
                    // save.
                    result = await VMService.DataService.VesselServiceCoreAPI.SaveClientFleet(new Framework.Common.Model.VesselSharedService.SaveClientFleetRequest { FleetRequest = ExistingFleet.Entity, VesselManagementIds = requestList }, cancelationToken);
                }
                catch (OperationCanceledException ex)
                {
                    //No logging required For Cancel
                }

                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Fleet saved successfully.");
                }

                // A save that returned false keeps the screen open with its edits.
                if (!result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Fleet could not be saved.");
                    RemoveIsBusy();
                    return;
                }
                if (_refreshParent != null) _refreshParent();
                ClearIsDirty();
                CloseAfterSave();
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Runs when the screen closes. It clears dirty state on the view model and on both lists.
        /// </summary>
        private void AddEditClientViewModel_Closed(object sender, EventArgs e)
        {
            ClearIsDirty();
            if (AvailableVesselList is not null)
            {
                AvailableVesselList.ClearIsDirty();
            }

            if (MappedVesselList is not null)
            {
                MappedVesselList.ClearIsDirty();
            }
        }

        /// <summary>
        /// Validate this instance.
        /// </summary>
        /// <returns>The result</returns>
        public override bool Validate()
        {
            // Both checks always run, so the vessel error can appear alongside the field messages
            // from base.Validate.
            var result = base.Validate();
            var resultVesselDetail = true;

            // With no client selected, the vessel rule is skipped and the mandatory-client rule
            // reports the problem. With a client, a missing or empty mapped list fails.
            if ((SelectedClient is not null && (MappedVesselList is null || (MappedVesselList is not null && !MappedVesselList.Any()))))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "At least one vessel should be mapped.");
                resultVesselDetail = false;
            }

            return result && resultVesselDetail;
        }

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; holding "SelectedId" and "Action".
        /// "SelectedId" must be non-null because ToString is called on it; "Action" may be null. An
        /// empty or whitespace id means add mode. A null parameter skips all loading but still
        /// hooks the Closed handler.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var parameterData = parameter as Dictionary<string, object>;
                this._selectedFleetId = parameterData["SelectedId"].ToString();
                this._refreshParent = (Action)parameterData["Action"];

                if (!string.IsNullOrWhiteSpace(this._selectedFleetId))
                {
                    Title = "Edit Fleet";
                    Description = "Edit Fleet";
                    IsEditMode = true;
                }
                else
                {
                    Title = "Add Fleet";
                    Description = "Add Fleet";
                    IsActive = true;
                    // A new fleet starts as an empty entity whose type is set to Client.
                    ExistingFleet = new FleetViewModel(new Contracts.DtoClasses.Fleet(), NavigationContext);
                    ExistingFleet.Entity.FltType = FleetType.Client.GetKeyValue();
                    ExistingFleet.SetStartMarkDirty();
                }

                FleetTypeDet = FleetType.Client;
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();

                List<Lookup> clients = null;

                try
                {
                    // Clients are loaded before the fleet because the edit path looks the fleet's
                    // client up in ClientList.
                    clients = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum> { CompanyTypeEnum.Client }, cancelationToken);
                }
                catch (OperationCanceledException ex)
                {
                    //No logging required For Cancel
                }
                if (clients is not null)
                {
                    ClientList = clients.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
                }

                if (!string.IsNullOrWhiteSpace(this._selectedFleetId))
                {
                    Contracts.DtoClasses.Fleet fleet = null;

                    try
                    {
                        fleet = await VMService.DataService.VesselServiceCoreAPI.GetFleetById(this._selectedFleetId, cancelationToken);
                    }
                    catch (OperationCanceledException ex)
                    {
                        //No logging required For Cancel
                    }
                    if (fleet is not null)
                    {
                        ExistingFleet = new FleetViewModel(fleet, NavigationContext);

                        List<ManagementVesselDetail> CurrentMappedVesselDataLst = null;

                        // Picks the client whose Identifier equals the fleet's SitId, or null when
                        // nothing matches or there is no list. The assignment runs the
                        // SelectedClient setter, which clears both vessel lists and starts the
                        // reload of available vessels. That reset finishes before the await below,
                        // so the mapped vessels added afterwards are kept.
                        SelectedClient = ClientList is not null ? ClientList.FirstOrDefault(x => x.Identifier == ExistingFleet.SitId) : null;

                        try
                        {
                            CurrentMappedVesselDataLst = await VMService.DataService.VesselServiceCoreAPI.GetMappedVesselsByFleetId(this._selectedFleetId, cancellationToken: cancelationToken);
                        }
                        catch (OperationCanceledException ex)
                        {
                            //No logging required For Cancel
                        }

                        if (CurrentMappedVesselDataLst is not null && CurrentMappedVesselDataLst.Any())
                        {
                            // MappedVesselList is used without a null check here, so it must
                            // already have been created by Initialise.
                            MappedVesselList.AddRange(CurrentMappedVesselDataLst.Select(x => new ManagementVesselDetailViewModel(x, NavigationContext)));
                        }

                        // Name and status are copied after the client, so the screen shows the
                        // stored values. SetStartMarkDirty is called only after all of them are
                        // set.
                        FleetName = ExistingFleet.FltDesc;
                        IsActive = ExistingFleet.FltActive;
                        ExistingFleet.SetStartMarkDirty();

                    }
                }

                // Each list's TransferItemsAction is wired to the other list's UnMapselectedItems.
                // Selection changes in either list refresh command states, so Add, Remove and Save
                // re-evaluate as items are picked.
                if (AvailableVesselList is not null && MappedVesselList is not null)
                {
                    AvailableVesselList.TransferItemsAction += new Action<IEnumerable>(MappedVesselList.UnMapselectedItems);
                    MappedVesselList.TransferItemsAction += new Action<IEnumerable>(AvailableVesselList.UnMapselectedItems);
                    AvailableVesselList.OnSelectedItemsChanged += RaiseCommandChanges;
                    MappedVesselList.OnSelectedItemsChanged += RaiseCommandChanges;
                }

                RemoveIsBusy();
            }

            // The Closed handler is added on each call, including with a null parameter; Cleanup
            // removes it.
            Closed += AddEditClientViewModel_Closed;
        }

        protected override void Initialise()
        {
            // Both vessel lists are created in this base hook. RefreshAsync and OnClientChange
            // fill them, and RefreshAsync links them only when both exist.
            AvailableVesselList = new ManagementVesselDetailCollectionViewModel(NavigationContext);
            MappedVesselList = new ManagementVesselDetailCollectionViewModel(NavigationContext);
        }

        protected override void OnIsDirtyChanged()
        {
            // CanSave reads IsDirty, so command states are refreshed whenever it changes.
            base.OnIsDirtyChanged();
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            // Only commands already created are refreshed, so this never forces their lazy
            // creation.
            if (_saveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            if (_addMappingVesselCommand != null) AddMappingVesselCommand.RaiseCanExecuteChanged();
            if (_removeMappingVesselCommand != null) RemoveMappingVesselCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion Methods

        #region Destructor

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public override void Cleanup()
        {
            if (ExistingFleet is not null)
            {
                ExistingFleet.Cleanup();
                ExistingFleet = null;
            }

            // Each list's TransferItemsAction is unhooked from the other list's method. Both list
            // references must therefore stay set until both unhooks are done, which is why they
            // are nulled only near the end.
            if (AvailableVesselList is not null)
            {
                AvailableVesselList.Cleanup();
                AvailableVesselList.TransferItemsAction -= MappedVesselList.UnMapselectedItems;
                AvailableVesselList.OnSelectedItemsChanged -= RaiseCommandChanges;
            }

            if (MappedVesselList is not null)
            {
                MappedVesselList.Cleanup();
                MappedVesselList.TransferItemsAction -= AvailableVesselList.UnMapselectedItems;
                MappedVesselList.OnSelectedItemsChanged -= RaiseCommandChanges;
            }

            if (ClientList is not null)
            {
                ClientList.ForEach(x => x.Cleanup());
                ClientList.Clear();
                ClientList = null;

            }

            // Assigning null goes through the SelectedClient setter with all its side effects.
            if (SelectedClient is not null)
            {
                SelectedClient.Cleanup();
                SelectedClient = null;
            }

            _refreshParent = null;

            MappedVesselList = null;
            AvailableVesselList = null;
            _saveCommand = null;
            _addMappingVesselCommand = null;
            _removeMappingVesselCommand = null;
            // Removes the Closed handler added in RefreshAsync.
            this.Closed -= AddEditClientViewModel_Closed;

            base.Cleanup();
        }
        #endregion Destructor
    }
}
