/*
 * Drives the add and edit screen for a technical fleet. RefreshAsync reads the caller's fleet id
 * and refresh callback, loads the office list and, when editing, the fleet detail, then starts
 * loading two vessel lists. Initialise creates those lists, wires each list's transfer action to
 * the other's unmap method, and defaults the department to Technical. Changing the office or
 * department empties the mapped list and reloads the available list for the new pair, and asks
 * first when vessels are already mapped. Save validates, sends the fleet with its mapped vessel
 * management ids, posts the fleet and affected vessel ids for observer groups, then closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Model.VLink;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit
{
    /// <summary>
    /// Busy state is counted through AddIsBusy and RemoveIsBusy, and each add must be balanced,
    /// since CanClose refuses to close while IsBusy is set.
    /// </summary>
    public class AddEditTechnicalFleetViewModel : BaseNavigationViewModel
    {


        #region fields
        /// <summary>
        /// Callback taken from the opener's "Action" entry, invoked only after a successful save.
        /// </summary>
        private Action _refreshParent;
        /// <summary>
        /// Empty or whitespace means add mode. Otherwise it is the fleet to load, and it is also
        /// sent for the observer-group update after saving.
        /// </summary>
        private string _selectedFleetId;
        /// <summary>
        /// Snapshot of the vessel ids in the mapped list at the last refresh completion where that
        /// list was non-empty. It is merged with the current mappings to report every vessel whose
        /// membership may have changed.
        /// </summary>
        private List<string> _mappedVessels;
        private EvraTo.Contracts.DtoClasses.Fleet _existingFleet;
        private List<LookupViewModel> _departmentList;
        private LookupViewModel _selectedDepartment;
        private FleetDetailViewModel _existingFleetDetail;
        private AvailableTechnicalFleetVesselCollectionViewModel _availableVesselList;
        private MappedTechnicalFleetVesselCollectionViewModel _mappedVesselList;
        private bool _isEditMode;
        private List<LookupViewModel> _officeList;
        private LookupViewModel _selectedoffice;
        #endregion fields
        public List<LookupViewModel> DepartmentList
        {
            get => _departmentList;
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }
        public LookupViewModel SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                // A confirmation is asked only when vessels are already mapped and a department
                // was already chosen. A first choice is applied directly.
                if (MappedVesselList != null && MappedVesselList.Any() && SelectedDepartment != null)
                {
                    // On "Yes" (result true) the value is stored and OnOfficeChange clears the
                    // mapped vessels and reloads the available ones. On any other result nothing
                    // is stored. RaisePropertyChanged still fires, so a bound selector re-reads
                    // the value that was kept.
                    var dialogParameters = new DialogParameters() { Content = "Are you sure you want to change department? \nAll Mapped vessels will be removed", CancelButtonContent = "No", OkButtonContent = "Yes", Closed = (valueParameter) => { if (object.Equals(valueParameter, true)) { Set(() => SelectedDepartment, ref _selectedDepartment, value); if (_existingFleet != null) { _existingFleet.DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null; } OnOfficeChange(); } RaisePropertyChanged(() => SelectedDepartment); RaiseCommandChanges(); } };
                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    Set(() => SelectedDepartment, ref _selectedDepartment, value);
                    if (_existingFleet != null)
                    {
                        _existingFleet.DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null;
                    }
                    OnOfficeChange();
                    RaiseCommandChanges();
                }

                // This runs at once, before any confirmation dialog is answered. Dirty marking
                // happens only after IsDataLoaded is set.
                if (IsDataLoaded)
                {
                    AddIsDirty();
                }
            }
        }
        public FleetDetailViewModel ExistingFleetDetail
        {
            get => _existingFleetDetail;
            set
            {
                Set(() => ExistingFleetDetail, ref _existingFleetDetail, value);
            }
        }
        public AvailableTechnicalFleetVesselCollectionViewModel AvailableVesselList
        {
            get => _availableVesselList;
            set
            {
                Set(() => AvailableVesselList, ref _availableVesselList, value);
            }
        }
        public MappedTechnicalFleetVesselCollectionViewModel MappedVesselList
        {
            get => _mappedVesselList;
            set
            {
                Set(() => MappedVesselList, ref _mappedVesselList, value);
            }
        }
        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }
        public List<LookupViewModel> OfficeList
        {
            get => _officeList;
            set
            {
                Set(() => OfficeList, ref _officeList, value);
            }
        }
        public LookupViewModel SelectedOffice
        {
            get => _selectedoffice;
            set
            {
                // Same confirmation flow as SelectedDepartment. This setter does not mark the view
                // model dirty itself; OnOfficeChange does so when data is loaded.
                if (MappedVesselList != null && MappedVesselList.Any() && SelectedOffice != null)
                {
                    var dialogParameters = new DialogParameters() { Content = "Are you sure you want to change office? \nAll Mapped vessels will be removed", CancelButtonContent = "No", OkButtonContent = "Yes", Closed = (valueParameter) => { if (object.Equals(valueParameter, true)) { Set(() => SelectedOffice, ref _selectedoffice, value); OnOfficeChange(); } RaisePropertyChanged(() => SelectedOffice); RaiseCommandChanges(); } };
                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    Set(() => SelectedOffice, ref _selectedoffice, value);
                    OnOfficeChange();
                }
            }
        }
        RelayCommand<IEnumerable> _addMappingVesselCommand;

        /// <summary>
        /// Created on first access. CanExecute checks the available list's own SelectedItems, not
        /// the command parameter.
        /// </summary>
        public RelayCommand<IEnumerable> AddMappingVesselCommand { get { return _addMappingVesselCommand ?? (_addMappingVesselCommand = new RelayCommand<IEnumerable>(AddMappingVessel, CanAddMappingVessel)); } }

        RelayCommand<IEnumerable> _removeMappingVesselCommand;

        public RelayCommand<IEnumerable> RemoveMappingVesselCommand { get { return _removeMappingVesselCommand ?? (_removeMappingVesselCommand = new RelayCommand<IEnumerable>(RemoveMappingVessel, CanRemoveMappingVessel)); } }

        RelayCommand _saveCommand;

        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }
        public AddEditTechnicalFleetViewModel() : base("", "")
        {
            AddValidationRules();
        }
        /// <summary>
        /// Rules are keyed by property name, and a null result means the property is valid.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(GetPropertyName(() => SelectedOffice), () => SelectedOffice == null ? "Office is mandatory." : null);
            ValidationRules.Add(GetPropertyName(() => SelectedDepartment), () => SelectedDepartment == null ? "Department is mandatory." : null);
        }
        /// <summary>
        /// Does nothing until both a fleet detail and an office exist, because the available-vessel
        /// query needs the fleet identifier and the office id. Otherwise it empties the mapped
        /// list, copies the office and department ids into the detail, and reloads the available
        /// list. The AddIsBusy below is balanced by OnLoadVessels when that refresh completes.
        /// </summary>
        private void OnOfficeChange()
        {
            if (ExistingFleetDetail != null && SelectedOffice != null)
            {
                //Remove from mapped list
                if (MappedVesselList != null)
                {
                    // Dirty flags are cleared on the rows and on the list before Clear, so the
                    // vessels dropped by the change do not by themselves keep
                    // MappedVesselList.IsDirty set for CanSave.
                    MappedVesselList.ToList().ForEach(x => x.ClearIsDirty());
                    MappedVesselList.ClearIsDirty();
                    MappedVesselList.Clear();
                }

                AddIsBusy();
                if (ExistingFleetDetail != null)
                {
                    ExistingFleetDetail.OfficeId = SelectedOffice != null ? SelectedOffice.Identifier : null;

                    ExistingFleetDetail.DepartmentId = SelectedDepartment != null ? SelectedDepartment.Identifier : null;
                }
                // Relies on AvailableVesselList having been created in Initialise. The department
                // id may be null here; the office id cannot be, because of the check above.
                AvailableVesselList.SetProperties(ExistingFleetDetail.FleetIdentifier, SelectedOffice.Identifier, SelectedDepartment != null ? SelectedDepartment.Identifier : null);
                AvailableVesselList.Refresh();

                if (IsDataLoaded)
                {
                    AddIsDirty();
                }
            }
        }
        bool CanAddMappingVessel(IEnumerable parameter)
        {
            return AvailableVesselList != null && !AvailableVesselList.IsBusy && AvailableVesselList.SelectedItems != null && AvailableVesselList.SelectedItems.OfType<ScrollableManagementVesselDetailViewModel>().Any();
        }

        /// <summary>
        /// Moves the passed items into the mapped list and marks the screen dirty, so Save becomes
        /// available.
        /// </summary>
        void AddMappingVessel(IEnumerable selectedParts)
        {
            if (MappedVesselList != null)
            {
                MappedVesselList.MapItems(selectedParts);
                AddIsDirty();
            }
        }
        bool CanRemoveMappingVessel(IEnumerable selectedParts)
        {
            return MappedVesselList != null && !MappedVesselList.IsBusy && MappedVesselList.SelectedItems != null && MappedVesselList.SelectedItems.OfType<ScrollableManagementVesselDetailViewModel>().Any();
        }

        /// <summary>
        /// The reverse of AddMappingVessel: the available list takes back the passed items.
        /// </summary>
        void RemoveMappingVessel(IEnumerable selectedParts)
        {
            if (AvailableVesselList != null)
            {
                AvailableVesselList.MapItems(selectedParts);
                AddIsDirty();
            }
        }

        /// <summary>
        /// True when this view model or any child is dirty. For example, mapping a single vessel
        /// calls AddIsDirty, which enables Save. Validation is not checked here but in Save.
        /// </summary>
        bool CanSave()
        {
            return (IsDirty || (ExistingFleetDetail != null && ExistingFleetDetail.IsDirty) || (AvailableVesselList != null && AvailableVesselList.IsDirty) || (MappedVesselList != null && MappedVesselList.IsDirty));
        }

        /// <summary>
        /// SaveFleet is started and not awaited. Busy state and alerts are handled inside it.
        /// </summary>
        void Save()
        {
            if (Validate())
            {
                var operation = SaveFleet();
            }
        }
        private async Task SaveFleet()
        {
            AddIsBusy();
            // Any earlier token is released, so only this save's token is current.
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();
            var result = false;
            List<string> requestList = new List<string>();
            // The request carries the VesselManagementId of each mapped row. The later
            // observer-group update uses VesselId instead.
            requestList.AddRange(MappedVesselList.Select(x => x.Entity.VesselManagementId).ToList());
            // Any exception, including cancellation, leaves result false and leads to the failure
            // alert below.
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.SaveTechnicalFleet(new SaveTechnicalFleetRequest { FleetDetail = ExistingFleetDetail.Entity, VesselManagementIds = requestList }, cancelationToken);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
            }
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Fleet saved successfully.");
                // The observer-group update is started without awaiting, so closing does not wait
                // for it. RemoveIsBusy comes before CloseAfterSave, because CanClose reports false
                // while IsBusy is set.
                var task = CreateObserverGroupByVessels();
                RemoveIsBusy();
                CloseAfterSave();

                _refreshParent?.Invoke();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failed, "Fleet saved failed.");
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handler for OnRefreshComplete of both lists. Each completion balances one AddIsBusy,
        /// re-evaluates the commands and re-snapshots the mapped vessel ids.
        /// </summary>
        private void OnLoadVessels()
        {
            RemoveIsBusy();
            RaiseCommandChanges();
            StoreMappedVessels();
        }

        /// <summary>
        /// Attached at the end of RefreshAsync. When the screen closes it clears the dirty flags on
        /// this view model and its children, so CanSave reports false afterwards.
        /// </summary>
        private void AddEditTechnicalFleetViewModel_Closed(object sender, EventArgs e)
        {
            if (AvailableVesselList != null)
            {
                AvailableVesselList.ClearIsDirty();
            }
            if (MappedVesselList != null)
            {
                MappedVesselList.ClearIsDirty();
            }
            if (ExistingFleetDetail != null)
            {
                ExistingFleetDetail.ClearIsDirty();
            }
            ClearIsDirty();
        }

        /// <summary>
        /// The fleet id is included only in edit mode, and the vessel ids are the union from
        /// GetUpdatedVesselIds. An empty list is sent as null, and the call is skipped when both
        /// lists are empty. Only OperationCanceledException is caught here.
        /// </summary>
        private async Task CreateObserverGroupByVessels()
        {
            List<string> updatedFleets = new List<string>();
            List<string> updatedVessels = GetUpdatedVesselIds();
            if (!string.IsNullOrWhiteSpace(_selectedFleetId))
            {
                updatedFleets.Add(_selectedFleetId);
            }

            try
            {
                if (updatedFleets != null && updatedFleets.Any() || updatedVessels != null && updatedVessels.Any())
                {
                    VMService.DataService.VLinkServiceAPI.CreateObserverGroupByVessels(new CreateObserverGroupByVesselsRequest
                    {
                        fleetIds = updatedFleets != null && updatedFleets.Any() ? updatedFleets : null,
                        vesselIds = updatedVessels != null && updatedVessels.Any() ? updatedVessels : null
                    }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        /// <summary>
        /// The snapshot is replaced only when the mapped list has items. After OnOfficeChange
        /// empties the list, a later refresh completion keeps the previous snapshot.
        /// </summary>
        private void StoreMappedVessels()
        {
            if (_mappedVesselList != null && _mappedVesselList.Any())
            {
                _mappedVessels = new List<string>();
                _mappedVessels.AddRange(_mappedVesselList.Select(v => v.Entity.VesselId));
            }
        }
        /// <summary>
        /// Union of the snapshot and the current mappings, with duplicates dropped and snapshot
        /// order first. Example: snapshot [A, B] and current [B, C] give [A, B, C], so both the
        /// removed A and the added C are reported.
        /// </summary>
        private List<string> GetUpdatedVesselIds()
        {
            List<string> updatedVessels = new List<string>();
            if (_mappedVessels != null && _mappedVessels.Any())
            {
                foreach (var vesselId in _mappedVessels)
                {
                    if (!updatedVessels.Any(id => id == vesselId))
                    {
                        updatedVessels.Add(vesselId);
                    }
                }
            }
            if (_mappedVesselList != null && _mappedVesselList.Any())
            {
                foreach (var vesselId in _mappedVesselList.Select(v => v.Entity.VesselId))
                {
                    if (!updatedVessels.Any(id => id == vesselId))
                    {
                        updatedVessels.Add(vesselId);
                    }
                }
            }
            return updatedVessels;
        }
        /// <summary>
        /// The non-short-circuit &amp; runs base validation and fleet-detail validation even when
        /// no vessel is mapped, so every message appears together. The result is true only when all
        /// three checks pass, and a null fleet detail makes it false.
        /// </summary>
        public override bool Validate()
        {
            var isSubVMValid = true;
            if (MappedVesselList == null || (MappedVesselList != null && !MappedVesselList.Any()))
            {
                VMService.DialogService.AlertOnUI(MessageType.Failed, "At least one vessel should be mapped.");
                isSubVMValid = false;
            }

            return base.Validate() & isSubVMValid & (ExistingFleetDetail != null && ExistingFleetDetail.Validate());
        }
        public async override Task RefreshAsync(object parameter)
        {

            // parameter must be a Dictionary<string, object> with "SelectedId" and "Action"
            // entries. A null parameter leaves the screen unloaded.
            if (parameter != null)
            {
                var parameterData = parameter as Dictionary<string, object>;

                _selectedFleetId = parameterData["SelectedId"].ToString();
                _refreshParent = (Action)parameterData["Action"];
                if (!string.IsNullOrWhiteSpace(_selectedFleetId))
                {
                    Title = "Edit Fleet";
                    Description = "Edit Fleet";
                    IsEditMode = true;
                }
                else
                {
                    Title = "Add Fleet";
                    Description = "Add Fleet";

                    // A new fleet starts active and of type CompanyFleet. In edit mode the detail
                    // is assigned only after the fetch below succeeds.
                    ExistingFleetDetail = new FleetDetailViewModel(new FleetDetail { IsActive = true, FleetType = FleetType.CompanyFleet }, NavigationContext);
                }

                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();

                List<Lookup> existingOfficeList = null;
                try
                {
                    // Loads offices of the management and crew-management company types. Any
                    // failure removes the busy count and returns before the Closed handler is
                    // attached.
                    existingOfficeList = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum>() { CompanyTypeEnum.MANAGEMENT, CompanyTypeEnum.CREW_MANAGEMENT }, cancelationToken);
                }
                catch { RemoveIsBusy(); return; }
                if (existingOfficeList != null) { OfficeList = existingOfficeList.Select(x => new LookupViewModel(x, NavigationContext)).ToList(); }

                if (!string.IsNullOrWhiteSpace(_selectedFleetId))
                {
                    FleetDetail existingFleetDetail = null;
                    try
                    {
                        existingFleetDetail = await VMService.DataService.VesselServiceCoreAPI.GetFleetDetailById(_selectedFleetId, cancelationToken);
                    }
                    catch { RemoveIsBusy(); return; }
                    if (existingFleetDetail != null)
                    {
                        ExistingFleetDetail = new FleetDetailViewModel(existingFleetDetail, NavigationContext);

                        // The backing fields are set directly, so the setters' confirmation dialog
                        // and OnOfficeChange do not run during load. Matching uses the ids from
                        // the loaded detail, and an id with no match leaves that selection null.
                        _selectedoffice = OfficeList != null ? OfficeList.FirstOrDefault(x => x.Identifier == ExistingFleetDetail.OfficeId) : null; _selectedDepartment = DepartmentList != null ? DepartmentList.FirstOrDefault(x => x.Identifier == ExistingFleetDetail.DepartmentId) : null;

                        MappedVesselList.SetFleetId(ExistingFleetDetail.FleetIdentifier);

                        RaisePropertyChanged(() => SelectedDepartment);
                        RaisePropertyChanged(() => SelectedOffice);
                        // Available vessels can only be queried with an office, so without a
                        // matched office only the mapped list loads.
                        if (_selectedoffice != null)
                        {
                            AddIsBusy();
                            AvailableVesselList.SetProperties(ExistingFleetDetail.FleetIdentifier, _selectedoffice.Identifier, _selectedDepartment != null ? _selectedDepartment.Identifier : null);
                            AvailableVesselList.Refresh();
                        }
                        // This adds a busy count for the mapped list load, as above for the
                        // available list. Each is balanced by OnLoadVessels, while the RemoveIsBusy
                        // below balances the count taken earlier in this method.
                        AddIsBusy();

                        MappedVesselList.Refresh();
                    }
                }

                // Attached only when loading reached this point without a failure.
                Closed += AddEditTechnicalFleetViewModel_Closed;
                RemoveIsBusy();
            }




        }

        /// <summary>
        /// The lists are created first, because the SelectedDepartment assignment below runs its
        /// setter, which reads MappedVesselList.
        /// </summary>
        protected override void Initialise()
        {

            AvailableVesselList = new AvailableTechnicalFleetVesselCollectionViewModel(NavigationContext);
            MappedVesselList = new MappedTechnicalFleetVesselCollectionViewModel(NavigationContext);
            if (AvailableVesselList != null && MappedVesselList != null)
            {

                // Cross-wiring: each list's TransferItemsAction calls the other list's
                // UnMapselectedItems. Selection changes re-evaluate the commands, and refresh
                // completion goes to OnLoadVessels.
                AvailableVesselList.TransferItemsAction += MappedVesselList.UnMapselectedItems;
                MappedVesselList.TransferItemsAction += AvailableVesselList.UnMapselectedItems;
                MappedVesselList.OnSelectedItemsChange += RaiseCommandChanges;
                AvailableVesselList.OnSelectedItemsChange += RaiseCommandChanges;
                MappedVesselList.OnRefreshComplete += OnLoadVessels;
                AvailableVesselList.OnRefreshComplete += OnLoadVessels;

            }
            // Four fixed departments, each taking its identifier and text from the Departments
            // enum through EnumsHelper.
            DepartmentList = new List<EvraTo.Framework.Common.Module.ViewModelBase.LookupViewModel>()
            {
                new EvraTo.Framework.Common.Module.ViewModelBase.LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup()
                {
                    Identifier = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Departments.Technical), Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(Departments.Technical)}, NavigationContext),
                 new EvraTo.Framework.Common.Module.ViewModelBase.LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup()
                {
                    Identifier = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Departments.Purchase), Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(Departments.Purchase)}, NavigationContext),
                  new EvraTo.Framework.Common.Module.ViewModelBase.LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup()
                {
                    Identifier = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Departments.QHSE), Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(Departments.QHSE)}, NavigationContext),
                   new EvraTo.Framework.Common.Module.ViewModelBase.LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup()
                {
                    Identifier = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Departments.Crew), Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(Departments.Crew)}, NavigationContext),
            };

            if (_departmentList != null && _departmentList.Any())
            {
                // Technical is the default. Assigning through the property runs the full setter
                // logic.
                SelectedDepartment = _departmentList.FirstOrDefault(x => x.Identifier == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Departments.Technical));
            }
        }
        /// <summary>
        /// CanSave depends on IsDirty, so every change to the dirty state re-evaluates the
        /// commands.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            RaiseCommandChanges();
        }
        /// <summary>
        /// The backing fields are checked instead of the properties, so this does not create
        /// commands the view has not yet requested.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (_addMappingVesselCommand != null)
            {
                AddMappingVesselCommand.RaiseCanExecuteChanged();
            }
            if (_removeMappingVesselCommand != null)
            {
                RemoveMappingVesselCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Closing is refused while any load or save holds the busy count.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }
        public override void Cleanup()
        {
            if (ExistingFleetDetail != null) { ExistingFleetDetail.Cleanup(); ExistingFleetDetail = null; }

            // Handlers are detached while both lists are still referenced, because each removal
            // names the other list's method. The lists are set to null only afterwards.
            if (AvailableVesselList != null) { AvailableVesselList.TransferItemsAction -= MappedVesselList.UnMapselectedItems; AvailableVesselList.OnRefreshComplete -= OnLoadVessels; AvailableVesselList.OnSelectedItemsChange -= RaiseCommandChanges; AvailableVesselList.Cleanup(); }
            if (MappedVesselList != null) { MappedVesselList.TransferItemsAction -= AvailableVesselList.UnMapselectedItems; MappedVesselList.OnRefreshComplete -= OnLoadVessels; MappedVesselList.OnSelectedItemsChange -= RaiseCommandChanges; MappedVesselList.Cleanup(); }

            // Each office and department lookup is cleaned up before its list is cleared and
            // released.
            if (OfficeList != null) { OfficeList.ForEach(x => x.Cleanup()); OfficeList.Clear(); OfficeList = null; }
            if (SelectedOffice != null) { SelectedOffice.Cleanup(); SelectedOffice = null; }
            if (DepartmentList != null) { DepartmentList.ForEach(x => x.Cleanup()); DepartmentList.Clear(); DepartmentList = null; }
            if (SelectedDepartment != null) { SelectedDepartment.Cleanup(); SelectedDepartment = null; }

            _refreshParent = null;
            MappedVesselList = null;
            AvailableVesselList = null;
            _saveCommand = null;
            _addMappingVesselCommand = null;
            _removeMappingVesselCommand = null;
            // Detaches the handler that RefreshAsync attached, before the base cleanup runs.
            Closed -= AddEditTechnicalFleetViewModel_Closed;
            base.Cleanup();

        }
    }
}
