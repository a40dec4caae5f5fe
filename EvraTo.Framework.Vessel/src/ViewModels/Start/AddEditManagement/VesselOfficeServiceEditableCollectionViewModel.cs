/*
 * Manages the editable list of office services attached to one vessel management record, together
 * with the fleets mapped to its technical office. Mapped fleets are loaded from the vessel core
 * API into _mappedFleetResponse and shown through MappedFleetList. Edit dialogs report back
 * through the messenger on a token built from this instance's ID, and SaveMappedFleet later sends
 * the difference between the loaded and edited fleet lists. The management, estimated and
 * procurement date setters store values that the transfer and fleet navigation parameters read, so
 * hosts should call them before those commands run. Cleanup must run to unregister the messenger
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;


using EvraTo.Framework.Vessel.ViewModels.Start.Data;


namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement
{
    /// <summary>
    /// Collection of office service rows with commands for removing services, transferring an
    /// office, unlocking service dates and opening the fleet mapping dialogs, plus the mapped fleet
    /// list kept beside the rows.
    /// </summary>
    public class VesselOfficeServiceEditableCollectionViewModel : BaseEditableCollection<VesselManagementOfficeServiceViewModel>
    {
        #region Private Fields

        private string _vesselId;
        private string _welnerenId;
        private CompanySearchResponse _technicalOfficeId;
        private string _managementType;
        private DateTime? _managementStartDate;
        private DateTime? _managementEndDate;
        private DateTime? _procurementStartDate;
        private DateTime? _procurementEndDate;
        private DateTime? _estimatedManagementStartDate;
        private DateTime? _estimatedManagementEndDate;
        private string _coyId;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Invoked with the rows just flagged IsDeleted, either directly or after the technical
        /// office removal prompt is confirmed.
        /// </summary>
        public Action<IEnumerable<VesselManagementOfficeServiceViewModel>> OnSelectedItemsMarksDeleted;

        private ManagementFleetCollectionViewModel _mappedFleetList;

        public ManagementFleetCollectionViewModel MappedFleetList
        {
            get => _mappedFleetList;
            set => Set(() => MappedFleetList, ref _mappedFleetList, value);
        }

        private RelayCommand<VesselManageFleetDetailViewModel> _editMappedFleetCommand;
        /// <summary>
        /// Lazily created; its CanExecute depends only on a module permission, not on the fleet
        /// argument.
        /// </summary>
        public RelayCommand<VesselManageFleetDetailViewModel> EditMappedFleetCommand => _editMappedFleetCommand ?? (_editMappedFleetCommand = new RelayCommand<VesselManageFleetDetailViewModel>(EditMappedFleet, CanEditMappedFleet));

        private RelayCommand _removeCommand;
        /// <summary>
        /// Commands are created on first access, so RaiseCommandChanges and Cleanup check or reset
        /// the backing fields rather than the properties.
        /// </summary>
        public RelayCommand RemoveCommand => _removeCommand ?? (_removeCommand = new RelayCommand(RemoveServices, CanRemoveServices));

        private RelayCommand _transferOfficeCommand;
        /// <summary>
        /// Supplied by the constructor and called through RefreshTabsData once the transfer wizard
        /// saves.
        /// </summary>
        private Action<object> _onTransferOfficeSave;

        public RelayCommand TransferOfficeCommand => _transferOfficeCommand ?? (_transferOfficeCommand = new RelayCommand(TransferOffice, CanTransferOffice));

        /// <summary>
        /// Called on every RaiseCommandChanges so the host can refresh its own state whenever this
        /// list's command states change.
        /// </summary>
        public Action ExternalAction;

        private RelayCommand _manageFleetCommand;

        public RelayCommand ManageFleetCommand => _manageFleetCommand ?? (_manageFleetCommand = new RelayCommand(NavigateToManageFleet, CanNavigateToMangeFleet));

        private RelayCommand _editServiceDateCommand;
        public RelayCommand EditServiceDateCommand => _editServiceDateCommand ?? (_editServiceDateCommand = new RelayCommand(EditServiceDate, CanEditServiceDate));

        #endregion Public Properties

        #region Public Constructor

        public VesselOfficeServiceEditableCollectionViewModel(INavigationContext navigationContext, string vesselId, string welnerenId, Action<object> onTransferOfficeSave) : base(navigationContext)
        {
            // Both handlers share the token "MapNewServiceFleet" + ID, and that ID is also sent as
            // ParentId to the fleet dialogs; the message type decides whether a fleet is added or
            // updated. Cleanup must unregister with the identical token.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<VesselManageFleetDetail>(this, "MapNewServiceFleet" + ID, OnNewFleetMapped);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<VesselManageFleetDetailViewModel>(this, "MapNewServiceFleet" + ID, OnFleetUpdated);
            _vesselId = vesselId;
            _welnerenId = welnerenId;
            _onTransferOfficeSave = onTransferOfficeSave;
        }

        /// <summary>
        /// Parameterless constructor with a design-time navigation context; it registers no
        /// messenger handlers and leaves the ids null, so GetMappedFleets fetches nothing.
        /// </summary>
        public VesselOfficeServiceEditableCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion Public Constructor

        #region Public Methods
        /// <summary>
        /// Starts GetMappedFleets without awaiting it and returns a completed task at once, so
        /// command states are raised before the fleet list has loaded; the load raises no command
        /// changes itself.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            var task = GetMappedFleets(token);

            RaiseCommandChanges();
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Only commands that have already been created are refreshed, then the host's
        /// ExternalAction runs before the base class refresh.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_removeCommand != null)
            {
                _removeCommand.RaiseCanExecuteChanged();
            }

            if (_transferOfficeCommand != null)
            {
                _transferOfficeCommand.RaiseCanExecuteChanged();
            }

            if (_manageFleetCommand != null)
            {
                _manageFleetCommand.RaiseCanExecuteChanged();
            }

            if (_editServiceDateCommand != null)
            {
                _editServiceDateCommand.RaiseCanExecuteChanged();
            }

            if (ExternalAction != null)
            {
                ExternalAction();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Handles an edited fleet view model from the messenger: a fleet whose FltId is found in
        /// the mapped list gets its FromDate and ToDate copied and the list is marked dirty; fleets
        /// not in the list are ignored.
        /// </summary>
        private void OnFleetUpdated(VesselManageFleetDetailViewModel fleet)
        {
            if (fleet != null && _mappedFleetList != null &&
                _mappedFleetList.Any(m => m.FltId == fleet.FltId))
            {
                var existingFleet = _mappedFleetList.FirstOrDefault(m => m.FltId == fleet.FltId);
                if (existingFleet != null)
                {
                    existingFleet.FromDate = fleet.FromDate;
                    existingFleet.ToDate = fleet.ToDate;
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Guarded again by CanRemoveServices because the method can be reached without the
        /// command's CanExecute check.
        /// </summary>
        private void RemoveServices()
        {
            if (CanRemoveServices())
            {
                // A confirmation is needed only when at least one mapped fleet is not FltDeleted
                // and the selection contains a technical office row, because accepting also
                // empties the fleet list.
                if (MappedFleetList != null && MappedFleetList.Any(x => !x.FltDeleted) && SelectedItems != null &&
                    SelectedItems.Any(a => a.OfficeTypeId == EnumsHelper.GetKeyValue(VesselOfficeType.TechnicalOffice)))
                {
                    // The current SelectedItems collection is captured for the callback, so Remove
                    // marks the rows that were selected when the prompt opened.
                    VMService.DialogService.Confirm("Removing Technical Office will remove all mapped fleets. Do you want to continue?", (res) => Remove(res, SelectedItems));
                }
                else
                {
                    // Rows are only flagged IsDeleted, not taken out of the collection; the
                    // handler of OnSelectedItemsMarksDeleted receives the same rows.
                    foreach (var item in SelectedItems.OfType<VesselManagementOfficeServiceViewModel>())
                    {
                        item.IsDeleted = true;
                    }

                    RaiseSelectedItemsMarksDeleted(SelectedItems.OfType<VesselManagementOfficeServiceViewModel>());
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Runs after the prompt; a null or false answer does nothing, and a true answer clears the
        /// mapped fleets before marking the captured rows deleted.
        /// </summary>
        private void Remove(bool? res, ObservableCollection<VesselManagementOfficeServiceViewModel> selectedItems)
        {
            if (res.GetValueOrDefault())
            {
                // CleanupItems runs on the fleet rows before Clear removes them from the list.
                MappedFleetList.CleanupItems();
                MappedFleetList.Clear();

                foreach (var item in selectedItems.OfType<VesselManagementOfficeServiceViewModel>())
                {
                    item.IsDeleted = true;
                }
                RaiseSelectedItemsMarksDeleted(selectedItems.OfType<VesselManagementOfficeServiceViewModel>());
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Requires the module permission looked up by this fixed key, no busy or edit state, a
        /// current SelectedItem, and at least one selected row that is not already deleted.
        /// </summary>
        private bool CanRemoveServices()
        {
            return
                VMService.ModuleService.GetSecurityKey("Vessel", "6C7C99E9-38E9-4C33-9EA5-F45DC0054DC1").Permission &&
                !IsBusy && !IsInEditMode && SelectedItem != null && SelectedItems != null && SelectedItems.OfType<VesselManagementOfficeServiceViewModel>().Any(obj => !obj.IsDeleted);
        }

        /// <summary>
        /// Enabled only with a selection that holds at least one non-deleted row and the module
        /// permission for this key; busy and edit state are not checked here.
        /// </summary>
        private bool CanTransferOffice()
        {
            return SelectedItem != null && SelectedItems != null && SelectedItems.Any() &&
                VMService.ModuleService.GetSecurityKey("Vessel", "45AC1634-CED9-45A3-A0F6-932FF3AE8D37").Permission && SelectedItems.OfType<VesselManagementOfficeServiceViewModel>().Any(obj => !obj.IsDeleted);
        }

        /// <summary>
        /// Only the current SelectedItem is transferred, even when several rows are selected.
        /// </summary>
        private void TransferOffice()
        {
            if (SelectedItem != null)
            {
                // Rows without IsMappedServiceEdit are refused with an alert, and so are rows
                // without a ValidFromDate; neither case opens the wizard.
                if (!SelectedItem.IsMappedServiceEdit)
                {
                    VMService.DialogService.Alert("Please update office directly.");
                    return;
                }
                if (!SelectedItem.ValidFromDate.HasValue)
                {
                    VMService.DialogService.Alert("Please enter from date to transfer office.");
                    return;
                }

                // Passes the stored management, estimated and procurement dates and the company id
                // set through the Set...Dates and SetManagementDetails methods; values not set yet
                // are sent as null.
                var param = new VesselListParameter()
                {
                    VesselId = _vesselId,
                    SharedEntity = SelectedItem.Entity,
                    WelnerenId = _welnerenId,
                    OnSaveAction = RefreshTabsData,
                    ManagementStartDate = _managementStartDate,
                    ManagementEndDate = _managementEndDate,
                    EstimatedManagementStartDate = _estimatedManagementStartDate,
                    EstimatedManagementEndDate = _estimatedManagementEndDate,
                    ProcurementStartDate = _procurementStartDate,
                    ProcurementEndDate = _procurementEndDate,
                    CoyId = _coyId
                };

                VMService.ModuleNavigationService.Vessel.NavigateToEditVesselManagementServicesWizard(NavigationContext, param);
            }
        }

        /// <summary>
        /// Forwards the wizard's save result to the callback given in the constructor; after
        /// Cleanup the callback is null and the result is dropped.
        /// </summary>
        private void RefreshTabsData(object obj)
        {
            if (_onTransferOfficeSave != null)
            {
                _onTransferOfficeSave(obj);
            }
        }

        private void RaiseSelectedItemsMarksDeleted(IEnumerable<VesselManagementOfficeServiceViewModel> items)
        {
            if (OnSelectedItemsMarksDeleted != null)
            {
                OnSelectedItemsMarksDeleted(items);
            }
        }

        /// <summary>
        /// True when any row is a non-deleted technical office whose ServiceCompany has a non-blank
        /// CompanyId; NavigateToManageFleet applies the same test.
        /// </summary>
        private bool CanNavigateToMangeFleet()
        {
            return this.Any(o => !o.IsDeleted && o.OfficeTypeId == EnumsHelper.GetKeyValue(VesselOfficeType.TechnicalOffice) && o.ServiceCompany != null && !string.IsNullOrWhiteSpace(o.ServiceCompany.CompanyId));
        }

        private void NavigateToManageFleet()
        {
            // Repeats the CanExecute test so a direct call with no qualifying technical office row
            // returns without navigating.
            if (!this.Any(o => !o.IsDeleted && o.OfficeTypeId == EnumsHelper.GetKeyValue(VesselOfficeType.TechnicalOffice) && o.ServiceCompany != null && !string.IsNullOrWhiteSpace(o.ServiceCompany.CompanyId)))
                return;

            // The first qualifying technical office row supplies the company id and name and the
            // StartDate and EndDate sent to the dialog.
            var managementFleet = this.FirstOrDefault(o => !o.IsDeleted && o.OfficeTypeId == EnumsHelper.GetKeyValue(VesselOfficeType.TechnicalOffice) && o.ServiceCompany != null && !string.IsNullOrWhiteSpace(o.ServiceCompany.CompanyId));

            // ParentId carries this ID, the value that forms the messenger token registered in the
            // constructor; MappedFleetIds and MappedFleets are null rather than empty when no
            // fleet is mapped.
            VMService.ModuleNavigationService.Vessel
                .NavigateToManageServiceFleetDialog(NavigationContext, new VesselListParameter()
                {
                    TechnicalOfficeId = managementFleet?.ServiceCompany?.CompanyId,
                    TechnicalOffice = managementFleet?.ServiceCompany?.CompanyName,
                    ParentId = ID,
                    VesselId = _vesselId,
                    WelnerenId = _welnerenId,
                    MappedFleetIds = _mappedFleetList != null && _mappedFleetList.Any() ? _mappedFleetList.Select(m=>m.FltId).ToList() : null,
                    MappedFleets = _mappedFleetList != null && _mappedFleetList.Any() ? _mappedFleetList.Select(m=>m.Entity).ToList() : null,
                    CurrentMappedFleet = GetCurrentMappedFleet(),
                    ManagementStartDate = _managementStartDate,
                    ManagementEndDate = _managementEndDate,
                    ManagementType = _managementType,
                    StartDate = managementFleet?.ValidFromDate,
                    EndDate = managementFleet?.ValidToDate
                });
        }

        /// <summary>
        /// Returns the first row of the mapped list, or null when the list is missing or empty.
        /// After a load on an empty list this is the fleet with the latest FromDate, because the
        /// response is sorted descending before it is added.
        /// </summary>
        private VesselManageFleetDetailViewModel GetCurrentMappedFleet()
        {
            if (_mappedFleetList == null || !_mappedFleetList.Any())
            {
                return null;
            }

            var currentMappedFleet = _mappedFleetList.FirstOrDefault();
            return currentMappedFleet;
        }

        /// <summary>
        /// Replaces the mapped list's contents with the given fleets, creating the list when
        /// absent. With a null or empty argument it falls back to the loaded server response, so
        /// the list returns to its last loaded state. Both paths mark the collection dirty.
        /// </summary>
        public void OnSaveAction(List<VesselManageFleetDetail> fleetMappedList)
        {
            if (MappedFleetList == null)
            {
                MappedFleetList = new ManagementFleetCollectionViewModel(NavigationContext);
            }
            else
            {
                MappedFleetList.Clear();
            }

            if (fleetMappedList != null && fleetMappedList.Any())
            {
                MappedFleetList.AddRange(fleetMappedList.Select(x => new VesselManageFleetDetailViewModel(x, NavigationContext)));
            }
            else if (_mappedFleetResponse != null && _mappedFleetResponse.Any())
            {
                MappedFleetList.AddRange(_mappedFleetResponse.Select(x => new VesselManageFleetDetailViewModel(x, NavigationContext)).ToList());
            }

            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds one request from three passes over the loaded response and the edited list, keyed
        /// by FltId. Example: response holds A and B, the list holds B (dirty) and C. Pass one adds
        /// C with FltDeleted false, pass two adds A with FltDeleted true, pass three adds B with
        /// the list's dates, giving [C, A, B]. The requestList.Any check keeps each FltId to one
        /// entry. Every sent item gets the given management id, company id and this vessel id.
        /// </summary>
        public async Task SaveMappedFleet(string vesselManagementId, string coyId)
        {
            var requestList = new List<VesselManageFleetDetail>();
            if (MappedFleetList != null && _mappedFleetResponse != null && _mappedFleetResponse.Any())
            {
                // First pass: fleets in the edited list but absent from the response are new
                // mappings; the ids are set on the view model and its Entity is added.
                MappedFleetList.ForEach(x =>
                {
                    var mappedFleetListItem = _mappedFleetResponse.FirstOrDefault(y => y.FltId == x.FltId);
                    if (mappedFleetListItem == null)
                    {
                        if (!requestList.Any(z => z.FltId == x.FltId))
                        {
                            x.FltDeleted = false;
                            x.WelnerenId = vesselManagementId;
                            x.CoyId = coyId;
                            x.VesId = _vesselId;

                            requestList.Add(x.Entity);
                        }
                    }
                });

                // Second pass: fleets in the response but absent from the edited list were removed
                // in the dialog and are sent with FltDeleted true.
                _mappedFleetResponse.ForEach(x =>
                {
                    var mappedFleetListItem = MappedFleetList.FirstOrDefault(y => y.FltId == x.FltId);
                    if (mappedFleetListItem == null)
                    {
                        if (!requestList.Any(z => z.FltId == x.FltId))
                        {
                            x.FltDeleted = true;
                            x.WelnerenId = vesselManagementId;
                            x.CoyId = coyId;
                            x.VesId = _vesselId;
                            requestList.Add(x);
                        }
                    }
                });

                // Third pass: fleets in both lists are sent only when the list row is dirty, with
                // the response entity taking the row's FromDate and ToDate.
                _mappedFleetResponse.ForEach(x =>
                {
                    var mappedFleetListItem = MappedFleetList.FirstOrDefault(y => y.IsDirty && y.FltId == x.FltId);
                    if (mappedFleetListItem != null)
                    {
                        if (!requestList.Any(z => z.FltId == x.FltId))
                        {
                            x.WelnerenId = vesselManagementId;
                            x.CoyId = coyId;
                            x.VesId = _vesselId;
                            x.FromDate = mappedFleetListItem.FromDate;
                            x.ToDate = mappedFleetListItem.ToDate;

                            requestList.Add(x);
                        }
                    }
                });
            }
            else if (MappedFleetList != null && MappedFleetList.Any(x => string.IsNullOrWhiteSpace(x.FlvId)))
            {
                MappedFleetList.Where(x => string.IsNullOrWhiteSpace(x.FlvId)).ToList().ForEach(y =>
                {
                    y.FltDeleted = y.FltDeleted;
                    y.WelnerenId = vesselManagementId;
                    y.CoyId = coyId;
                    y.VesId = _vesselId;
                    requestList.Add(y.Entity);

                });
            }

            // Nothing is sent when no pass produced an item.
            if (requestList != null && requestList.Any())
            {
                var token = GetCurrentCancellationToken();

                var result = false;
                // A cancelled request leaves result false, so no success message is shown; other
                // exceptions are not caught here.
                try
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.SaveManagementFleet(requestList, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Message, "Fleets managed successfully.");
                }
            }
        }

        /// <summary>
        /// Holds the last server response sorted by descending FromDate; null when not loaded, when
        /// either id is blank, or when the request was cancelled.
        /// </summary>
        private List<VesselManageFleetDetail> _mappedFleetResponse = null;
        /// <summary>
        /// Clears the previous response, then fetches only when both the vessel id and the
        /// management id are non-blank. The busy counter is released in finally even on
        /// cancellation.
        /// </summary>
        private async Task GetMappedFleets(CancellationToken token)
        {
            _mappedFleetResponse = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_welnerenId))
                {
                    _mappedFleetResponse = await VMService.DataService.VesselServiceCoreAPI
                    .GetMappedFleetsForManagement(new GetMappedFleetsForManagementRequest
                    {
                        VesId = _vesselId,
                        WelnerenId = _welnerenId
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

            SortMappedFleetResponse();

            // Loaded fleets are appended without clearing the list first; RefreshMappedFleetList
            // clears it before calling this method, while RefreshItems does not.
            if (_mappedFleetResponse != null && _mappedFleetResponse.Any())
            {
                if (MappedFleetList == null)
                {
                    MappedFleetList = new ManagementFleetCollectionViewModel(NavigationContext);
                }

                MappedFleetList.AddRange(_mappedFleetResponse.Select(x => new VesselManageFleetDetailViewModel(x, NavigationContext)).ToList());
                if (GetCurrentMappedFleet() != null)
                {
                    var currentFleet = GetCurrentMappedFleet();
                    // Only the current fleet gets IsCurrentFleet, set to the result of the same
                    // permission key that gates EditMappedFleetCommand.
                    currentFleet.IsCurrentFleet = VMService.ModuleService.GetSecurityKey("Vessel", "E707265A-956F-4043-A6E1-FC693E092C1D").Permission;
                }
            }
        }

        /// <summary>
        /// Cleans up and empties the existing list before reloading, so the reload does not append
        /// a second copy of the fleets.
        /// </summary>
        public async Task RefreshMappedFleetList(CancellationToken token)
        {
            if (_mappedFleetList != null)
            {
                _mappedFleetList.Cleanup();
                _mappedFleetList.Clear();
            }
            await GetMappedFleets(token);
        }

        /// <summary>
        /// Sorting newest FromDate first decides which fleet GetCurrentMappedFleet returns after a
        /// load.
        /// </summary>
        private void SortMappedFleetResponse()
        {
            if (_mappedFleetResponse == null || !_mappedFleetResponse.Any())
                return;

            // OrderByDescending puts null FromDate values last, after every dated fleet.
            _mappedFleetResponse = _mappedFleetResponse.OrderByDescending(r => r.FromDate).ToList();
        }

        /// <summary>
        /// Handles a fleet entity from the messenger. A fleet whose FltId has no non-deleted entry
        /// in the list is added; otherwise only its dates are copied onto that entry. Example: the
        /// list holds fleet F with FltDeleted true and F arrives again, so a second F row is added
        /// rather than the deleted one being updated.
        /// </summary>
        private void OnNewFleetMapped(VesselManageFleetDetail newFleet)
        {
            if (_mappedFleetList == null)
            {
                // Assigned through the property so bindings are notified, which also sets
                // _mappedFleetList before the check below.
                MappedFleetList = new ManagementFleetCollectionViewModel(NavigationContext);
            }

            if (newFleet != null && _mappedFleetList != null)
            {
                if (!_mappedFleetList.Any(f => !f.FltDeleted && f.FltId == newFleet.FltId))
                {
                    _mappedFleetList.Add(new VesselManageFleetDetailViewModel(newFleet, NavigationContext));
                    AddIsDirty();
                }
                else
                {
                    var existingMappedFleet = _mappedFleetList.FirstOrDefault(f => !f.FltDeleted && f.FltId == newFleet.FltId);
                    if (existingMappedFleet != null)
                    {
                        existingMappedFleet.FromDate = newFleet.FromDate;
                        existingMappedFleet.ToDate = newFleet.ToDate;
                        AddIsDirty();
                    }
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled while at least one row still has a read-only service date and the module
        /// permission for this key is granted.
        /// </summary>
        private bool CanEditServiceDate()
        {
            return Items != null && Items.Any(x => x.IsServiceDateReadOnly) && VMService.ModuleService.GetSecurityKey("Vessel", "8F3EC879-AEF0-4976-B378-619B3FA7E010").Permission;
        }

        /// <summary>
        /// Unlocks the service date on every row at once; afterwards no row is read-only, so the
        /// command turns itself off in the following refresh.
        /// </summary>
        private void EditServiceDate()
        {
            if (Items != null && Items.Any(x => x.IsServiceDateReadOnly))
                Items.ForEach(x => x.IsServiceDateReadOnly = false);

            RaiseCommandChanges();
        }

        /// <summary>
        /// The fleet argument is not used; the module permission alone decides.
        /// </summary>
        private bool CanEditMappedFleet(VesselManageFleetDetailViewModel fleet)
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "E707265A-956F-4043-A6E1-FC693E092C1D").Permission; 
        }

        /// <summary>
        /// Opens the fleet edit dialog with the edited fleet as CurrentMappedFleet, while
        /// MappedFleets holds only the other fleets. MappedFleetIds still includes the edited
        /// fleet's id.
        /// </summary>
        private void EditMappedFleet(VesselManageFleetDetailViewModel fleet)
        {
            VMService.ModuleNavigationService.Vessel.NavigateToEditFleetDialog(NavigationContext,
                new VesselListParameter()
                {
                    ParentId = ID,
                    VesselId = _vesselId,
                    WelnerenId = _welnerenId,
                    TechnicalOfficeId = Items != null && Items.Any(y => y.OfficeTypeId == EnumsHelper.GetKeyValue(VesselOfficeType.TechnicalOffice) && !y.IsDeleted)
                        ? Items.FirstOrDefault(y => y.OfficeTypeId == EnumsHelper.GetKeyValue(VesselOfficeType.TechnicalOffice) && !y.IsDeleted)?.ServiceCompany?.CompanyId
                        : null,
                    MappedFleetIds = _mappedFleetList != null && _mappedFleetList.Any() ? _mappedFleetList.Select(m => m.FltId).ToList() : null,
                    MappedFleets = _mappedFleetList != null && _mappedFleetList.Any(f => f.FltId != fleet.FltId)
                        ? _mappedFleetList.Where(f => f.FltId != fleet.FltId).Select(m => m.Entity).ToList()
                        : null,
                    CurrentMappedFleet = fleet != null ? fleet.Entity : null,
                    ManagementType = this._managementType,
                    ManagementStartDate = this._managementStartDate,
                    ManagementEndDate = this._managementEndDate,
                    StartDate = GetTechnicalFleet()?.ValidFromDate,
                    EndDate = GetTechnicalFleet()?.ValidToDate
                });
        }

        /// <summary>
        /// Returns the first non-deleted technical office row, or null; its ValidFromDate and
        /// ValidToDate become the StartDate and EndDate of the edit dialog.
        /// </summary>
        private VesselManagementOfficeServiceViewModel GetTechnicalFleet()
        {
            if (this.Any(f => f.OfficeTypeId == EnumsHelper.GetKeyValue(VesselOfficeType.TechnicalOffice) && !f.IsDeleted))
            {
                return this.FirstOrDefault(f => f.OfficeTypeId == EnumsHelper.GetKeyValue(VesselOfficeType.TechnicalOffice) && !f.IsDeleted);
            }

            return null;
        }

        /// <summary>
        /// Stores the management type and company id read by the transfer and fleet navigation
        /// parameters, and passes the dates on to SetManagementDates so that each row also receives
        /// them.
        /// </summary>
        public void SetManagementDetails(DateTime? managementStartDate, DateTime? managementEndDate, string managementType, string coyId)
        {
            _managementType = managementType;

            SetManagementDates(managementStartDate, managementEndDate);

            _coyId = coyId;
        }

        /// <summary>
        /// Stores the dates for the navigation parameters and copies them onto each row present
        /// now; rows added afterwards do not receive them until the next call.
        /// </summary>
        public void SetManagementDates(DateTime? startDate, DateTime? endDate)
        {
            _managementStartDate = startDate;
            _managementEndDate = endDate;

            if (this.Any())
            {
                foreach (var item in this)
                {
                    item.ManagementStartDate = startDate;
                    item.ManagementEndDate = endDate;
                }
            }
        }

        /// <summary>
        /// Same pattern as SetManagementDates for the estimated management dates, which are read
        /// only by TransferOffice.
        /// </summary>
        public void SetEstimatedManagementDates(DateTime? startDate, DateTime? endDate)
        {
            _estimatedManagementStartDate = startDate;
            _estimatedManagementEndDate = endDate;

            if (this.Any())
            {
                foreach (var item in this)
                {
                    item.EstimatedManagementStartDate = startDate;
                    item.EstimatedManagementEndDate = endDate;
                }
            }
        }

        /// <summary>
        /// Same pattern for the procurement dates, which are also read only by TransferOffice.
        /// </summary>
        public void SetProcurementDates(DateTime? startDate, DateTime? endDate)
        {
            _procurementStartDate = startDate;
            _procurementEndDate = endDate;

            if (this.Any())
            {
                foreach (var item in this)
                {
                    item.ProcurementStartDate = startDate;
                    item.ProcurementEndDate = endDate;
                }
            }
        }

        /// <summary>
        /// Unregisters both messenger handlers with the token used at registration and drops
        /// callbacks, commands and the mapped list so that no references to this instance remain.
        /// The mapped list is cleaned up before the reference is dropped, and the base cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<VesselManageFleetDetail>(this, "MapNewServiceFleet" + ID, OnNewFleetMapped);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<VesselManageFleetDetailViewModel>(this, "MapNewServiceFleet" + ID, OnFleetUpdated);
            if (OnSelectedItemsMarksDeleted != null)
            {
                OnSelectedItemsMarksDeleted = null;
            }

            if (_removeCommand != null)
            {
                _removeCommand = null;
            }

            if (_transferOfficeCommand != null)
            {
                _transferOfficeCommand = null;
            }
            _onTransferOfficeSave = null;

            if (_mappedFleetList != null)
            {
                _mappedFleetList.Cleanup();
                _mappedFleetList = null;
            }

            if (_manageFleetCommand != null)
            {
                _manageFleetCommand = null;
            }

            if (ExternalAction != null)
            {
                ExternalAction = null;
            }

            _editServiceDateCommand = null;
            _editMappedFleetCommand = null;

            base.Cleanup();
        }
        #endregion Private Methods
    }
}
