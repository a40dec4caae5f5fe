/*
 * Drives a vessel management "SERVICES" tab. It loads the catalogue of management office services
 * and the office history, builds an editable collection of services mapped to the management, and
 * writes that collection back into the parent entity. Refresh hooks the parent details view
 * model's property and date events, then starts GetInitialDetails, which loads the catalogue and
 * history in parallel under one cancellation token before building MappedServices from
 * Parameter.Entity.OfficeServices. Primary service types move between AvailableServices and
 * MappedServices as they are added or removed, while non-primary types stay available. Parent date
 * changes reach every mapped service through OnDateChanged, and SetSave merges the mapped state
 * into Parameter.Entity.OfficeServices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement
{
    public class VesselManagementServicesViewModel :
        TabItemViewModel<VesselManagementDetailsViewModel>
    {
        #region Field

        /// <summary>
        /// Owner's callback, invoked whenever a mapped service changes or the mapped collection
        /// fires its ExternalAction, so the owner can re-evaluate its own commands; set to null in
        /// Cleanup.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// Owner's callback, invoked only after RefreshServiceAndResponsibilityTabAsync has
        /// finished reloading one service, the history and the fleet list.
        /// </summary>
        private Action _refreshResponsibilityTab;
        /// <summary>
        /// Raw catalogue returned by GetAvailableServices; RemoveServices looks types up here by
        /// OfficeTypeId to rebuild primary entries for AvailableServices.
        /// </summary>
        private List<VesselManagementOfficeService> _services;
        /// <summary>
        /// Copied from the parameter in Refresh; GetRequest builds no history request unless this
        /// and _welnerenId are both non-blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Also keys the reload in RefreshOfficeServiceData, which skips the server call when it is
        /// null.
        /// </summary>
        private string _welnerenId;
        private bool _isInViewMode;
        /// <summary>
        /// Services the user can still pick; a primary type is present here only while no mapped
        /// service of that type exists.
        /// </summary>
        private SpecialisedObservableCollection<VesselManagementOfficeServiceViewModel> _availableServices;
        private VesselOfficeServiceEditableCollectionViewModel _mappedServices;
        private bool _isSelectAll;
        /// <summary>
        /// Office history from the server, filtered per office type by GetHistoryServices to give
        /// each mapped service its own slice.
        /// </summary>
        private SpecialisedObservableCollection<VesselManagementOfficeHistoryResponseViewModel> _historyList;
        #endregion Field

        #region Properties

        /// <summary>
        /// Set once in the constructor to the inverse of the permission that CanAdd also requires.
        /// </summary>
        public bool IsInViewMode
        {
            get => _isInViewMode;
            set => Set(() => IsInViewMode, ref _isInViewMode, value);
        }
        public SpecialisedObservableCollection<VesselManagementOfficeServiceViewModel> AvailableServices
        {
            get => _availableServices;
            set => Set(() => AvailableServices, ref _availableServices, value);
        }

        public VesselOfficeServiceEditableCollectionViewModel MappedServices
        {
            get => _mappedServices;
            set => Set(() => MappedServices, ref _mappedServices, value);
        }

        /// <summary>
        /// The setter acts only when Set reports a real change, and then selects or clears every
        /// available service; SelectionChangeAction writes the backing field directly instead, so
        /// one checkbox change doesn't select or clear all.
        /// </summary>
        public bool IsSelectAll
        {
            get => _isSelectAll;
            set
            {
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }

        public SpecialisedObservableCollection<VesselManagementOfficeHistoryResponseViewModel> HistoryList
        {
            get => _historyList;
            set => Set(() => HistoryList, ref _historyList, value);
        }

        #endregion Properties

        #region Command
        private RelayCommand<IEnumerable<object>> _addServiceCommand;
        /// <summary>
        /// Created on first use; CanAdd is re-queried through RaiseCanExecuteChanged after
        /// selection or mapping changes. AddServices ignores the passed items and reads IsSelected
        /// from AvailableServices.
        /// </summary>
        public RelayCommand<IEnumerable<object>> AddServiceCommand =>
            _addServiceCommand ?? (_addServiceCommand = new RelayCommand<IEnumerable<object>>(AddServices, CanAdd));

        private RelayCommand _viewHistoryCommand;
        /// <summary>
        /// Gated by a different security key from the add command, so viewing history and editing
        /// services are permitted separately.
        /// </summary>
        public RelayCommand ViewHistoryCommand =>
            _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));

        #endregion Command
        /// <summary>
        /// A user who cannot add services gets the tab in view mode, because both checks read the
        /// same security key.
        /// </summary>
        public VesselManagementServicesViewModel(INavigationContext context, Action raiseCommandChange, Action refreshResponsibilityTab)
            : base(context, "SERVICES")
        {
            _raiseCommandChanges = raiseCommandChange;
            IsInViewMode = !VMService.ModuleService.GetSecurityKey("Vessel", "A9D66E75-0855-4F65-B06A-5235D12E7525").Permission;
            _refreshResponsibilityTab = refreshResponsibilityTab;
        }

        /// <summary>
        /// Parameterless constructor for design time, using the design navigation context.
        /// </summary>
        public VesselManagementServicesViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "SERVICES")
        {

        }
        #region Override Function

        /// <summary>
        /// Any parent property change re-evaluates tab validity, and each of the six date-change
        /// actions (management, estimated, procurement start and end) calls OnDateChanged.
        /// </summary>
        public override void Refresh(VesselManagementDetailsViewModel parameter)
        {
            if (Parameter != null)
            {
                Parameter.PropertyChanged += Parameter_PropertyChanged;
                Parameter.OnManagementEndDateChangedAction += OnDateChanged;
                Parameter.OnManagementStartDateChangedAction += OnDateChanged;
                Parameter.OnEstimatedManagementStartDateChangedAction += OnDateChanged;
                Parameter.OnEstimatedManagementEndDateChangedAction += OnDateChanged;
                _vesselId = parameter.VesselId;
                _welnerenId = parameter.VesselManagementId;

                Parameter.OnProcurementStartDateChangedAction += OnDateChanged; Parameter.OnProcurementEndDateChangedAction += OnDateChanged;
            }
            // The load is started without awaiting, so Refresh returns at once and MappedServices
            // and AvailableServices are replaced when the load completes.
            Task _ = GetInitialDetails();
        }

        /// <summary>
        /// Combines base validation with tab validity, then checks mandatory service types once the
        /// parent has a management start date. Only entries still in AvailableServices are
        /// examined, and each entry whose RequiredForManagementType contains the parent's
        /// ManagementOfficeTypeId must have a non-deleted mapped service with the same
        /// OfficeTypeId. Each missing type clears IsTabValid and shows its own alert, e.g.
        /// "Technical cannot be blank."
        /// </summary>
        public override bool Validate()
        {
            bool IsValid = base.Validate();

            bool isMappedServicesValid = false;
            if (MappedServices != null)
            {
                // Runs for its side effect: Validate on each non-deleted mapped service refreshes
                // that service's IsValid, which the next line reads.
                MappedServices.Where(x => !x.IsDeleted)
                    .ForEach(x => isMappedServicesValid = x.Validate() && isMappedServicesValid);
            }
            // Before validation has been requested (IsValidated false) the tab counts as valid;
            // afterwards every non-deleted mapped service must be valid, and deleted ones are
            // ignored.
            IsTabValid = !IsValidated || (MappedServices is null || MappedServices.Where(x => !x.IsDeleted).All(x => x.IsValid));

            //Validate Services Mandatory Based on Type
            if (Parameter != null && Parameter.ManagementStartDate != null)
            {
                if (AvailableServices != null && AvailableServices.Any(x => x.Entity != null && x.Entity.RequiredForManagementType != null && x.Entity.RequiredForManagementType.Any()))
                {
                    var mandatoryServices = AvailableServices.Where(x => x.Entity != null && x.Entity.RequiredForManagementType != null && x.Entity.RequiredForManagementType.Any());
                    if (mandatoryServices != null && mandatoryServices.Any())
                    {
                        mandatoryServices.ToList().ForEach(service =>
                        {
                            if (service.Entity.RequiredForManagementType != null && service.Entity.RequiredForManagementType.Any())
                            {
                                // A mapping marked deleted doesn't satisfy the requirement; with
                                // MappedServices still null, every required type fails.
                                if (service.Entity.RequiredForManagementType.Contains(Parameter.ManagementOfficeTypeId) && (MappedServices == null || !MappedServices.Any(x => !x.IsDeleted && x.OfficeTypeId == service.OfficeTypeId)))
                                {
                                    IsTabValid = false;
                                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, $"{service.OfficeType} cannot be blank.");
                                }
                            }
                        });
                    }
                }
            }
            return IsValid && IsTabValid;
        }
        /// <summary>
        /// Pushes the parent's management, estimated and procurement date ranges into the mapped
        /// collection; called after loads, adds and reloads so newly created service view models
        /// pick up the current dates.
        /// </summary>
        private void OnDateChanged()
        {
            if (MappedServices != null && Parameter != null)
            {
                MappedServices.SetManagementDates(Parameter.ManagementStartDate, Parameter.ManagementEndDate);
                MappedServices.SetEstimatedManagementDates(Parameter.EstimatedStartDate, Parameter.EstimatedEndDate);

                // SHIPS-68/686 - Pass Procurement start and end date for procurement vessel management
                MappedServices.SetProcurementDates(Parameter.ProcurementStartDate, Parameter.ProcurementEndDate);
            }
        }

        /// <summary>
        /// The busy counter is incremented before the call and decremented in finally, whether the
        /// call completes or is cancelled.
        /// </summary>
        private async Task GetVesselManagementServiceHistory(CancellationToken token)
        {
            AddIsBusy();
            // With a null request no call is made, and the result stays null.
            VesselManagementOfficeHistoryRequest request = GetRequest();
            List<VesselManagementOfficeHistoryResponse> result = null;
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.SSMarineAPI.GetVesselManagementOfficeHistory(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null or empty result, including after cancellation, yields an empty HistoryList,
            // never null.
            if (result != null && result.Any())
            {
                HistoryList = new SpecialisedObservableCollection<VesselManagementOfficeHistoryResponseViewModel>(NavigationContext, result.Select(x => new VesselManagementOfficeHistoryResponseViewModel(x, NavigationContext)));
            }
            else
            {
                HistoryList = new SpecialisedObservableCollection<VesselManagementOfficeHistoryResponseViewModel>(NavigationContext);
            }


        }

        /// <summary>
        /// Asks only for office-service history and excludes the service updated, insert and
        /// deleted event types.
        /// </summary>
        private VesselManagementOfficeHistoryRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_welnerenId))
            {
                return new VesselManagementOfficeHistoryRequest
                {
                    VesselId = _vesselId,
                    WelnerenId = _welnerenId,
                    VlkIdServiceType = EnumsHelper.GetKeyValue(ManagementHistoryServiceType.Office),
                    EventTypeIdsToExclude = new List<string> {
                        EnumsHelper.GetKeyValue(ManagementServiceHistoryEventType.ServiceUpdated),
                        EnumsHelper.GetKeyValue(ManagementServiceHistoryEventType.ServiceInsert),
                        EnumsHelper.GetKeyValue(ManagementServiceHistoryEventType.ServiceDeleted)
                    }
                };
            }
            // Returned when either id is blank, e.g. before the management has an id.
            return null;
        }

        /// <summary>
        /// Does nothing when no services are mapped or the parent has no entity. Otherwise it
        /// removes entity entries that have no OfficeServiceId, so repeated saves don't accumulate
        /// copies of unsaved services, and then walks MappedServices to update or add entries.
        /// </summary>
        public void SetSave()
        {
            if (MappedServices != null && MappedServices.Any() &&
                Parameter != null && Parameter.Entity != null)
            {
                if (Parameter.Entity.OfficeServices == null)
                {
                    Parameter.Entity.OfficeServices = new List<VesselManagementOfficeService>();
                }

                List<VesselManagementOfficeService> itemToRemoves = Parameter.Entity
                    .OfficeServices.Where(x => string.IsNullOrWhiteSpace(x.OfficeServiceId)).ToList();

                if(itemToRemoves != null && itemToRemoves.Any())
                {
                    foreach (VesselManagementOfficeService item in itemToRemoves)
                    {
                        Parameter.Entity.OfficeServices.Remove(item);
                    }
                }

                foreach (VesselManagementOfficeServiceViewModel service in MappedServices)
                {
                    // Skips only services that are both unsaved and deleted; a saved service
                    // marked deleted still passes so its IsDeleted flag reaches the entity.
                    if (!string.IsNullOrWhiteSpace(service.OfficeServiceId) || !service.IsDeleted)
                    {
                        VesselManagementOfficeService original = null;
                        if (!string.IsNullOrWhiteSpace(service.OfficeServiceId))
                        {
                            original = Parameter.Entity.OfficeServices.FirstOrDefault(x => x.OfficeServiceId == service.OfficeServiceId);
                        }

                        // Also taken when a saved id has no match in the entity list, in which
                        // case the view model's entity is added.
                        if (original == null)
                        {
                            Parameter.Entity.OfficeServices.Add(service.Entity);
                        }
                        else
                        {
                            // Only the deleted flag, validity dates and company are copied onto an
                            // existing entry; other fields keep their saved values.
                            original.IsDeleted = service.IsDeleted;
                            original.ValidFromDate = service.ValidFromDate;
                            original.ValidToDate = service.ValidToDate;

                            // A null company on the view model leaves the saved company in place.
                            if (service.ServiceCompany != null)
                            {
                                original.ServiceCompany = service.ServiceCompany;
                            }
                        }
                    }
                }
            }
        }
        #endregion Override Function


        /// <summary>
        /// Reacts to every parent property change regardless of name, recomputing validity and
        /// passing start, end, management type and company id down to the mapped collection.
        /// </summary>
        private void Parameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            IsTabValid = !IsValidated || (MappedServices is null || MappedServices.Where(x => !x.IsDeleted).All(x => x.IsValid));

            if (_mappedServices != null && Parameter != null)
            {
                _mappedServices.SetManagementDetails(Parameter.ManagementStartDate, Parameter.ManagementEndDate, Parameter.SelectedManagementOfficeType?.ManagementType, Parameter.CoyId);
            }
        }

        /// <summary>
        /// Applies the header checkbox to every available service and then refreshes the header and
        /// the add command's availability.
        /// </summary>
        private void SelectAllAction()
        {
            if (IsSelectAll)
            {
                AvailableServices.ToList().ForEach(obj => obj.IsSelected = true);
                // Assigning true again doesn't recurse, because Set returns false when the value
                // is unchanged.
                IsSelectAll = true;
            }
            else
            {
                AvailableServices.ToList().ForEach(obj => obj.IsSelected = false);
            }

            RaisePropertyChanged(() => IsSelectAll);
            _addServiceCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Enabled only with the edit permission and at least one selected available service.
        /// </summary>
        private bool CanAdd(IEnumerable<object> selectedItems) =>
            VMService.ModuleService.GetSecurityKey("Vessel", "A9D66E75-0855-4F65-B06A-5235D12E7525").Permission &&
            AvailableServices != null &&
            AvailableServices.Any(obj => obj.IsSelected);

        /// <summary>
        /// For each selected catalogue entry, builds a new mapped view model whose initializer sets
        /// no OfficeServiceId, so SetSave treats it as new. Its valid-from date defaults to the
        /// management start date, and it copies the catalogue's date limits, gets its history slice
        /// and receives the same three hooks as loaded services. The method then refreshes the add
        /// command, dates and validity.
        /// </summary>
        private void AddServices(IEnumerable<object> selectedItems)
        {
            if (AvailableServices != null && AvailableServices.Any())
            {
                // Snapshot with ToList, so removing entries from AvailableServices inside the loop
                // doesn't disturb the iteration.
                List<VesselManagementOfficeServiceViewModel> selectedServices =
                    AvailableServices.Where(obj => obj.IsSelected).ToList();

                foreach (VesselManagementOfficeServiceViewModel service in selectedServices)
                {
                    VesselManagementOfficeServiceViewModel managementService = new VesselManagementOfficeServiceViewModel(NavigationContext)
                    {
                        VesselManagementId = Parameter.VesselManagementId,
                        IsDeleted = service.IsDeleted,
                        OfficeTypeId = service.OfficeTypeId,
                        OfficeType = service.OfficeType,
                        IsPrimary = service.IsPrimary,
                        ValidFromDate = Parameter.ManagementStartDate,
                        ManagementStartDate = Parameter.ManagementStartDate,
                        ManagementEndDate = Parameter.ManagementEndDate,
                        IsMappedServiceEdit = false,
                        IsServiceDateReadOnly = false,
                        ProcurementStartDate = Parameter?.ProcurementStartDate,
                        ProcurementEndDate = Parameter?.ProcurementEndDate,
                        EstimatedManagementStartDate = Parameter?.EstimatedStartDate,
                        EstimatedManagementEndDate = Parameter?.EstimatedEndDate
                    };

                    managementService.HistoryList = GetHistoryServices(service.OfficeTypeId);

                    if (managementService != null && managementService.Entity != null && service != null && service.Entity != null)
                    {
                        managementService.Entity.MaxDateValidateTo = service.Entity.MaxDateValidateTo;
                        managementService.Entity.MinDateValidateFrom = service.Entity.MinDateValidateFrom;
                    }

                    // These three hooks are attached the same way in GetInitialDetails and
                    // RefreshOfficeServiceData, so every mapped service reports changes, duplicate
                    // checks and technical office removal back here.
                    managementService.PropertyChanged += RaiseOnPropertyChanged;
                    managementService.OnChangeCheckServiceValue = IsServiceDuplicate;
                    managementService.OnTechOfficeRemove = TechOfficeRemoved;
                    MappedServices.Add(managementService);

                    // Only primary types leave the available list, so each can be mapped once;
                    // non-primary types stay and can be mapped again, with IsServiceDuplicate
                    // flagging a repeated type and company.
                    if (service.IsPrimary)
                    {
                        AvailableServices.Remove(service);
                    }

                    // Clears every selection on each pass; the remaining iterations still run
                    // because they use the snapshot.
                    AvailableServices.ToList().ForEach(obj => obj.IsSelected = false);
                }
            }

            _addServiceCommand?.RaiseCanExecuteChanged();
            OnDateChanged();
            RaiseOnPropertyChanged();
        }

        /// <summary>
        /// Returns null, not an empty list, when no history entry's VotId matches; e.g. with
        /// entries for VotIds "1" and "2", asking for "3" gives null.
        /// </summary>
        private List<VesselManagementOfficeHistoryResponse> GetHistoryServices(string officeTypeId)
        {
            if (_historyList != null && _historyList.Any(h => h.Entity.VotId == officeTypeId))
            {
                return _historyList.Where(h => h.Entity.VotId == officeTypeId).Select(h => h.Entity).ToList();
            }
            return null;
        }

        /// <summary>
        /// Clears the mapped fleet list when the removed service is a technical office, or no model
        /// is given, and both the mapped services and the fleet list are non-empty.
        /// </summary>
        private void TechOfficeRemoved(VesselManagementOfficeServiceViewModel model)
        {
            if ((model == null || model.OfficeTypeId == EnumsHelper.GetKeyValue(VesselOfficeType.Technical)) &&
                MappedServices != null && MappedServices.Any() && MappedServices.MappedFleetList != null &&
                MappedServices.MappedFleetList.Any())
            {
                MappedServices.MappedFleetList.CleanupItems();
            }
        }

        /// <summary>
        /// Order matters here: the catalogue and history are both awaited first, because building
        /// AvailableServices needs _services and each mapped service's HistoryList needs
        /// _historyList.
        /// </summary>
        private async Task GetInitialDetails()
        {
            // Replacing the token cancels any earlier load or refresh still in flight, whose
            // cancellation is swallowed by the loaders.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetAvailableServices(token), GetVesselManagementServiceHistory(token));
            this.MappedServices = new VesselOfficeServiceEditableCollectionViewModel(NavigationContext, _vesselId,
                _welnerenId, RefreshServiceAndResponsibilityTab);

            if (Parameter != null)
            {
                // _mappedServices was assigned through the property on the line above, so it is
                // non-null here.
                _mappedServices.SetManagementDetails(Parameter.ManagementStartDate, Parameter.ManagementEndDate, Parameter.SelectedManagementOfficeType?.ManagementType, Parameter.CoyId);
            }
            MappedServices.OnSelectedItemsMarksDeleted = RemoveServices;
            MappedServices.ExternalAction = RaiseCommandChanges;
            // Refresh runs before AvailableServices is rebuilt and the saved services are added
            // below.
            MappedServices.Refresh();

            if (_services != null && _services.Any())
            {
                this.AvailableServices = new SpecialisedObservableCollection<VesselManagementOfficeServiceViewModel>(
                    NavigationContext,
                    _services.Select(x =>
                        new VesselManagementOfficeServiceViewModel(x, NavigationContext)).ToList());
            }
            else
            {
                this.AvailableServices = new SpecialisedObservableCollection<VesselManagementOfficeServiceViewModel>(
                    NavigationContext);
            }

            if (_availableServices != null && _availableServices.Any())
            {
                // Each entry gets SelectionChangeAction so a single checkbox change updates the
                // header state and the add command.
                _availableServices.ToList().ForEach(obj => obj.RaiseSelectionChange = SelectionChangeAction);
            }

            // Saved services are loaded only for an existing management; a new one without an id
            // starts with an empty mapped list.
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.VesselManagementId))
            {
                if (Parameter.Entity != null && Parameter.Entity.OfficeServices != null &&
                    Parameter.Entity.OfficeServices.Any())
                {
                    foreach (VesselManagementOfficeService item in Parameter.Entity.OfficeServices)
                    {
                        VesselManagementOfficeServiceViewModel vesselOfficeTypeEntity =
                            AvailableServices.FirstOrDefault(obj => obj.OfficeTypeId == item.OfficeTypeId);

                        VesselManagementOfficeServiceViewModel service = new VesselManagementOfficeServiceViewModel(item, NavigationContext)
                        {
                            ManagementStartDate = Parameter?.ManagementStartDate,
                            ManagementEndDate = Parameter?.ManagementEndDate,
                            ProcurementStartDate = Parameter?.ProcurementStartDate,
                            ProcurementEndDate = Parameter?.ProcurementEndDate,
                            EstimatedManagementStartDate = Parameter?.EstimatedStartDate,
                            EstimatedManagementEndDate = Parameter?.EstimatedEndDate,
                            HistoryList = GetHistoryServices(item.OfficeTypeId)
                        };
                        service.PropertyChanged += RaiseOnPropertyChanged;
                        service.OnTechOfficeRemove = TechOfficeRemoved;
                        service.OnChangeCheckServiceValue = IsServiceDuplicate;
                        this.MappedServices.Add(service);

                        // Only primary catalogue entries are removed, which matches the rule in
                        // AddServices and RemoveServices.
                        if (vesselOfficeTypeEntity != null && Convert.ToBoolean(vesselOfficeTypeEntity.IsPrimary))
                        {
                            AvailableServices.Remove(vesselOfficeTypeEntity);
                        }
                    }
                }
            }
            OnDateChanged();
        }

        #region Available Service
        /// <summary>
        /// Recomputes the header state from individual selections; e.g. with 3 available services
        /// and 2 selected it becomes false. Writing the field bypasses the setter, so
        /// SelectAllAction doesn't run and overwrite the user's choices.
        /// </summary>
        public void SelectionChangeAction()
        {
            _isSelectAll = AvailableServices.All(obj => obj.IsSelected);
            RaisePropertyChanged(() => IsSelectAll);
            _addServiceCommand?.RaiseCanExecuteChanged();
        }
        #endregion Available Service


        #region Commands

        /// <summary>
        /// Forwards to the owner's callback, if one was given; assigned to
        /// MappedServices.ExternalAction.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges.Invoke();
            }
        }
        #endregion Commands

        #region DataService Calls
        /// <summary>
        /// Called by the mapped collection with items marked deleted. A primary type is restored to
        /// AvailableServices as a fresh, unselected view model, and every available entry is
        /// re-hooked to SelectionChangeAction. Non-primary types never left the list, so nothing is
        /// added for them, and SingleOrDefault throws if the catalogue holds two entries with the
        /// same OfficeTypeId.
        /// </summary>
        private void RemoveServices(IEnumerable<VesselManagementOfficeServiceViewModel> selectedItems)
        {
            if (selectedItems != null)
            {
                foreach (VesselManagementOfficeServiceViewModel item in selectedItems)
                {
                    VesselManagementOfficeService service =
                        _services?.SingleOrDefault(obj => obj.OfficeTypeId == item.OfficeTypeId);

                    if (service != null)
                    {
                        if (service.IsPrimary)
                        {
                            VesselManagementOfficeServiceViewModel vesselOfficeTypeEntity =
                                new VesselManagementOfficeServiceViewModel(service, NavigationContext);
                            vesselOfficeTypeEntity.IsSelected = false;
                            AvailableServices.Add(vesselOfficeTypeEntity);
                            AvailableServices.ToList().ForEach(obj => obj.RaiseSelectionChange = SelectionChangeAction);
                        }
                    }
                }
            }

            _addServiceCommand?.RaiseCanExecuteChanged();

            AvailableServices.ToList().ForEach(obj => obj.IsSelected = false);
            RaiseOnPropertyChanged();
        }
        /// <summary>
        /// True when another non-deleted mapped service has the same office type and the same
        /// company id; services without a company are never duplicates. E.g. two Technical entries
        /// with company "C1" match, but "C1" and "C2" don't.
        /// </summary>
        private bool IsServiceDuplicate(VesselManagementOfficeServiceViewModel serviceEntity) =>
            MappedServices.Any(obj => !Equals(obj, serviceEntity) && !obj.IsDeleted &&
                                      obj.OfficeTypeId == serviceEntity.OfficeTypeId &&
                                      obj.ServiceCompany != null && serviceEntity.ServiceCompany != null &&
                                      obj.ServiceCompany.CompanyId == serviceEntity.ServiceCompany.CompanyId);

        /// <summary>
        /// The default parameters let this serve both as a PropertyChanged handler and as a direct
        /// call after adds and removals.
        /// </summary>
        private void RaiseOnPropertyChanged(object sender = null, System.ComponentModel.PropertyChangedEventArgs eventArgs = null)
        {
            IsTabValid = !IsValidated || (MappedServices is null || MappedServices.Where(x => !x.IsDeleted).All(x => x.IsValid));
            _raiseCommandChanges?.Invoke();
        }

        /// <summary>
        /// On cancellation _services is not assigned and keeps its previous value.
        /// </summary>
        private async Task GetAvailableServices(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _services = await VMService.DataService.VesselServiceCoreAPI.GetManagementOfficeService(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private bool CanViewHistory() => VMService.ModuleService.GetSecurityKey("Vessel", "D205B76D-55F0-427F-9758-23CF21CC3A20").Permission;

        /// <summary>
        /// Opens the history dialog for the parent's vessel and management ids; nothing happens
        /// without a parameter.
        /// </summary>
        private void ViewHistory()
        {
            if (Parameter != null)
            {
                VMService.ModuleNavigationService.Vessel.NavigateToManagementHistoryDialog(NavigationContext, new Framework.Common.ModuleNavigation.Vessel.VesselListParameter
                {
                    VesselId = Parameter.VesselId,
                    WelnerenId = Parameter.VesselManagementId
                });
            }
        }

        /// <summary>
        /// Reloads all mapped office services for the management and replaces only the view model
        /// whose OfficeServiceId equals serviceId. Nothing is replaced when that id is missing on
        /// either side, or when the reload was cancelled or skipped.
        /// </summary>
        private async Task RefreshOfficeServiceData(string serviceId, CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(serviceId))
            {
                return;
            }

            AddIsBusy();
            List<VesselManagementOfficeService> _managementServices = null;
            try
            {
                if (_welnerenId != null)
                {
                    _managementServices = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementMappedOfficeServices(_welnerenId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (_managementServices != null && _managementServices.Any(x => string.Equals(x.OfficeServiceId, serviceId)) &&
                MappedServices != null && MappedServices.Any(x => string.Equals(x.OfficeServiceId, serviceId)))
            {
                VesselManagementOfficeServiceViewModel oldData = MappedServices.FirstOrDefault(x => string.Equals(x.OfficeServiceId, serviceId));
                VesselManagementOfficeService newData = _managementServices.FirstOrDefault(x => string.Equals(x.OfficeServiceId, serviceId));

                if (oldData != null && newData != null)
                {
                    // Removed from the collection before ClearIsDirty and Cleanup, so the
                    // collection no longer holds the disposed view model.
                    MappedServices.Remove(oldData);
                    oldData.ClearIsDirty();
                    oldData.Cleanup();
                    oldData = null;

                    VesselManagementOfficeServiceViewModel newService = new VesselManagementOfficeServiceViewModel(newData, NavigationContext);
                    newService.PropertyChanged += RaiseOnPropertyChanged;
                    newService.OnChangeCheckServiceValue = IsServiceDuplicate;
                    newService.OnTechOfficeRemove = TechOfficeRemoved;
                    MappedServices.Add(newService);
                }

            }

            // Runs even when nothing was replaced, so the collection always ends with the parent's
            // current dates.
            OnDateChanged();
        }

        /// <summary>
        /// Does nothing before GetInitialDetails has created the mapped collection.
        /// </summary>
        private async Task RefreshMappedFleetListAsync(CancellationToken token)
        {
            if (_mappedServices != null)
            {
                await _mappedServices.RefreshMappedFleetList(token);
            }
        }
        #endregion DataService Calls

        #region External Actions
        /// <summary>
        /// Callback handed to the mapped collection; it starts the async refresh and returns
        /// without waiting.
        /// </summary>
        private void RefreshServiceAndResponsibilityTab(object serviceId)
        {
           Task _ = RefreshServiceAndResponsibilityTabAsync(serviceId);
        }

        /// <summary>
        /// A blank id does nothing. Otherwise the token is replaced, cancelling any load still in
        /// flight, and the three reloads run in parallel; the responsibility tab is refreshed only
        /// after all three finish.
        /// </summary>
        private async Task RefreshServiceAndResponsibilityTabAsync(object serviceId)
        {
            string servId = serviceId.ToString();

            if (!string.IsNullOrWhiteSpace(servId))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                await Task.WhenAll(RefreshOfficeServiceData(servId, token),
                    GetVesselManagementServiceHistory(token),
                    RefreshMappedFleetListAsync(token));

                if (_refreshResponsibilityTab != null)
                {
                    _refreshResponsibilityTab.Invoke();
                }
            }
        }

        #endregion External Actions
        /// <summary>
        /// Unsubscribes from the parent, drops the callbacks and commands, cleans up the
        /// collections this view model created, and calls base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (Parameter != null)
            {
                Parameter.PropertyChanged -= Parameter_PropertyChanged;
            }

            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges = null;
            }

            if (_addServiceCommand != null)
            {
                _addServiceCommand = null;
            }

            if (_services != null)
            {
                _services.Clear();
                _services = null;
            }

            if (_availableServices != null)
            {
                _availableServices.Cleanup();
                _availableServices = null;
            }

            if (_mappedServices != null)
            {
                // Handlers are detached before the collection's own cleanup, so its items can't
                // call back into this view model while being torn down.
                _mappedServices.ToList().ForEach(x => x.PropertyChanged -= RaiseOnPropertyChanged);
                _mappedServices.Cleanup();
                _mappedServices = null;
            }

            if (_historyList != null)
            {
                _historyList.Clear();
                _historyList = null;
            }

            _viewHistoryCommand = null;
            _refreshResponsibilityTab = null;

            base.Cleanup();
        }
    }
}
