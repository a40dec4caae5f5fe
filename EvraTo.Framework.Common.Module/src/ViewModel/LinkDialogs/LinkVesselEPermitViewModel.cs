/*
 * A dialog view model for searching a vessel's e-permits and linking one or several of them to a
 * source item. RefreshAsync copies settings from a LinkEPermitNavigationParameter, loads locations
 * and permit statuses in parallel, then creates the scrolling permit list and runs a first search.
 * Filter setters re-evaluate the search and link commands. Linking checks statuses, can ask the
 * server whether an association already exists, and refuses permits the caller has already linked.
 * It then either saves association records through the marine API or sends the selection over the
 * MVVM Light messenger, and closes. The allowed-status list is shared by the status dropdown,
 * Clear and Validate.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.EPermitMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public partial class LinkVesselEPermitViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Supplied by the navigation parameter and invoked with true only after association
        /// records save with at least one record affected; the messenger paths never call it.
        /// </summary>
        public Action<bool> OnEPermitLinked;

        private string _vesselId;
        private string _sourceId;
        private string _sourceTypeId;
        /// <summary>
        /// When true, linking writes association records through the marine API instead of
        /// messaging the selection; this takes precedence over multi-select.
        /// </summary>
        private bool _saveModuleAssociation;
        /// <summary>
        /// EphIds the caller already has linked; if any selected permit is among them, linking
        /// stops with an alert.
        /// </summary>
        private List<string> _linkedPermitIds;
        /// <summary>
        /// Allowed status ids, used for default dropdown selection, which entries can be toggled,
        /// Validate and Clear. If the caller passes none, GetPermitStatuses fills it with every
        /// fetched status except Cancelled.
        /// </summary>
        private List<string> _statusIdsToBeSelected;
        /// <summary>
        /// Sent as EpmParentId in every search request.
        /// </summary>
        private string _epermitParentId;
        private string _sourceName;
        /// <summary>
        /// Prefix of the messenger token, so a parent id "abc" gives the token "abcLinkEPermit".
        /// </summary>
        private string _parentId;
        /// <summary>
        /// When true and a single permit is selected, the server association check runs before
        /// linking.
        /// </summary>
        private bool _isCheckModuleAssociationAlreadyExists;
        /// <summary>
        /// Status validation in Validate applies only when this equals the key value of
        /// VesselModules.Epermit.
        /// </summary>
        private string _popupOriginModule;
        private string _ssmId;
        private bool _isMultiSelectPermits;

        /// <summary>
        /// Filled from the work planning API; keeps its previous value if the load is cancelled.
        /// </summary>
        private List<WorkPlanningLocationDetail> _locations;
        public List<WorkPlanningLocationDetail> Locations
        {
            get { return _locations; }
            set { Set(() => Locations, ref _locations, value); }
        }

        /// <summary>
        /// Status dropdown entries; stays null when the service returns nothing or the call is
        /// cancelled. SelectedItemCount is recounted by SetSelectedStatusIds and read by
        /// CanSearchEPermit.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MaintenanceAttributeLookup>> _permitStatus;
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MaintenanceAttributeLookup>> PermitStatus
        {
            get { return _permitStatus; }
            set { Set(() => PermitStatus, ref _permitStatus, value); }
        }

        private string _formName;
        public string FormName
        {
            get { return _formName; }
            set
            {
                // Set returns true only for a real change, so the commands are re-evaluated only
                // then; CanSearchEPermit reads this value.
                if (Set(() => FormName, ref _formName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _permitNumber;
        public string PermitNumber
        {
            get { return _permitNumber; }
            set
            {
                if (Set(() => PermitNumber, ref _permitNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Sent as a one-element LocationIds list, or as null when blank.
        /// </summary>
        private string _selectedLocationId;
        public string SelectedLocationId
        {
            get { return _selectedLocationId; }
            set
            {
                if (Set(() => SelectedLocationId, ref _selectedLocationId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Created once by InitialiseVesselEPermitList; it holds the search request and the
        /// multi-selection.
        /// </summary>
        private VesselEPermitScrollCollectionViewModel _vesselEPermitList;
        public VesselEPermitScrollCollectionViewModel VesselEPermitList
        {
            get { return _vesselEPermitList; }
            set { Set(() => VesselEPermitList, ref _vesselEPermitList, value); }
        }

        /// <summary>
        /// Set through the list's selection callback. When non-null it takes precedence over the
        /// list's SelectedItems in Validate, GetSelectedPermits and the already-linked checks.
        /// </summary>
        private VesselEPermitResponseViewModel _selectedEpermit;
        public VesselEPermitResponseViewModel SelectedEpermit
        {
            get { return _selectedEpermit; }
            set
            {
                if (Set(() => SelectedEpermit, ref _selectedEpermit, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Seeded from the navigation parameter through the field, cleared by Clear, and not
        /// considered by CanSearchEPermit.
        /// </summary>
        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        /// <summary>
        /// Bound to checking or unchecking a status entry; recounts the selection and refreshes the
        /// commands.
        /// </summary>
        private RelayCommand _statusCheckUncheckedCommand;
        public RelayCommand StatusCheckUncheckedCommand
        {
            get
            {
                return _statusCheckUncheckedCommand ?? (_statusCheckUncheckedCommand = new RelayCommand(SetSelectedStatusIds));
            }
        }

        private RelayCommand _searchEPermitCommand;
        public RelayCommand SearchEPermitCommand
        {
            get
            {
                // Enabled by CanSearchEPermit.
                return _searchEPermitCommand ?? (_searchEPermitCommand = new RelayCommand(SearchEPermit, CanSearchEPermit));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        private RelayCommand _linkEPermitCommand;
        public RelayCommand LinkEPermitCommand
        {
            get
            {
                // Enabled by CanLinkEPermit.
                return _linkEPermitCommand ?? (_linkEPermitCommand = new RelayCommand(LinkEPermit, CanLinkEPermit));
            }
        }

        /// <summary>
        /// Read-only; written only from the navigation parameter, with the change notification
        /// raised by hand.
        /// </summary>
        public bool IsMultiSelectPermits
        {
            get { return _isMultiSelectPermits; }
        }

        /// <summary>
        /// The same text is passed to both base constructor parameters.
        /// </summary>
        public LinkVesselEPermitViewModel() : base("Link E-Permits", "Link E-Permits")
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Parameters must be extracted first because GetPermitStatuses reads the allowed-status
        /// list to preselect dropdown entries.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);

            await GetViewDataAsync();
        }

        /// <summary>
        /// The commands are created lazily on first access, so one that was never read has nothing
        /// to refresh.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_searchEPermitCommand != null)
            {
                _searchEPermitCommand.RaiseCanExecuteChanged();
            }

            if (_linkEPermitCommand != null)
            {
                _linkEPermitCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Example: with allowed statuses {"A","B"}, a single selected permit with status "C"
        /// raises the alert and returns false. Without a single permit, it fails when any list
        /// selection has a status outside the list. Other origins, or no allowed list, get only
        /// base validation.
        /// </summary>
        public override bool Validate()
        {
            if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.Epermit) && _statusIdsToBeSelected != null)
            {
                // A single selected permit is checked when present, otherwise every permit in the
                // list selection is checked.
                if (SelectedEpermit != null ? !_statusIdsToBeSelected.Any(status => status == SelectedEpermit.MlaIdStatus)
                    : (VesselEPermitList != null && VesselEPermitList.SelectedItems != null && VesselEPermitList.SelectedItems.Any(p => !_statusIdsToBeSelected.Any(status => status == p.MlaIdStatus))))
                {
                    // StatusIdsToSelectKeyValues can return null, which concatenates as an empty
                    // string, leaving nothing after the colon.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid status selected for linking. Allowed statuses : " + StatusIdsToSelectKeyValues());
                    return false;
                }
            }
            return base.Validate();
        }

        /// <summary>
        /// Turns the allowed ids into VesEPermitStatus descriptions joined with ", ", skipping ids
        /// that don't map to the enum; returns null when none map.
        /// </summary>
        private string StatusIdsToSelectKeyValues()
        {
            if (_statusIdsToBeSelected == null || !_statusIdsToBeSelected.Any(status => EnumsHelper.TryGetEnumById<VesEPermitStatus>(status).HasValue)) return null;

            return string.Join(", ", _statusIdsToBeSelected.Where(status => EnumsHelper.TryGetEnumById<VesEPermitStatus>(status).HasValue)
                .Select(status => EnumsHelper.GetDescription(EnumsHelper.GetEnumById<VesEPermitStatus>(status))));
        }

        /// <summary>
        /// A parameter of any other type leaves all state untouched. Dates and the multi-select
        /// flag are written to their fields directly, so their notifications are raised by hand.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            LinkEPermitNavigationParameter navigationParameter = parameter as LinkEPermitNavigationParameter;
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _sourceId = navigationParameter.SourceId;
                _sourceTypeId = navigationParameter.SourceTypeId;
                _saveModuleAssociation = navigationParameter.SaveModuleAssociation;
                _linkedPermitIds = navigationParameter.LinkedPermitIds;
                _statusIdsToBeSelected = navigationParameter.DefaultStatusIdsToBeSelected;
                OnEPermitLinked = navigationParameter.OnPermitLinked;
                _epermitParentId = navigationParameter.EPermitParentId;
                _sourceName = navigationParameter.SourceName;
                _parentId = navigationParameter.ParentId;
                _isCheckModuleAssociationAlreadyExists = navigationParameter.IsCheckModuleAssociationAlreadyExists;
                _isMultiSelectPermits = navigationParameter.IsMultiSelectPermits;
                RaisePropertyChanged(() => IsMultiSelectPermits);
                _fromDate = navigationParameter.FromDate;
                RaisePropertyChanged(() => FromDate);
                _toDate = navigationParameter.ToDate;
                RaisePropertyChanged(() => ToDate);
                _popupOriginModule = navigationParameter.PopupOriginModule;
                _ssmId = navigationParameter.SsmId;
            }
        }

        private async Task GetViewDataAsync()
        {
            // Cancels any previous operation tracked by the shared token and creates one token for
            // both loads. If a load throws something other than a cancellation, the busy flag is
            // still removed, but no list is created and no search runs.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            try
            {
                // Both loads run concurrently, and each one swallows only
                // OperationCanceledException.
                await Task.WhenAll(GetLocations(cancellationToken), GetPermitStatuses(cancellationToken));
            }
            finally
            {
                RemoveIsBusy();
            }

            // The list is created after the statuses load, so the first search's StatusIds already
            // reflects the preselected entries.
            InitialiseVesselEPermitList();
            SearchEPermit();
        }

        private async Task GetLocations(CancellationToken cancelToken)
        {
            try
            {
                Locations = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningLocations(cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetPermitStatuses(CancellationToken cancelToken)
        {
            List<MaintenanceAttributeLookup> permitStatuses = null;
            // Only the Permit_Status lookup is requested.
            List<MaintenanceAttributeLookupCode> lookupCode = new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.Permit_Status };

            try
            {
                permitStatuses = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCode, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // A null or empty result leaves PermitStatus as it was (null on first load) and the
            // allowed list unchanged.
            if (permitStatuses != null && permitStatuses.Any())
            {
                PermitStatus = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MaintenanceAttributeLookup>>();
                foreach (var item in permitStatuses)
                {
                    // Blank ids and the Cancelled status get no dropdown entry, so Cancelled
                    // permits can never be searched for from this dialog. Entries in the allowed
                    // list start selected, and every entry does when there is no allowed list.
                    if (!string.IsNullOrWhiteSpace(item.AttributeId) && item.AttributeId != EnumsHelper.GetKeyValue(VesEPermitStatus.Cancelled))
                    {
                        // Both flags use the same check here. With allowed {"A"}, entry A is
                        // selected and enabled while entry B is neither; with no allowed list,
                        // every entry is both.
                        PermitStatus.Add(new MultiSelectDropdownItemViewModel<MaintenanceAttributeLookup>()
                        {
                            Entity = item,
                            IsSelected = CheckForSelectionEnable(item.AttributeId),
                            IsSelectionEnable = CheckForSelectionEnable(item.AttributeId)
                        });
                    }
                }

                // When the caller passed no default statuses, the allowed-status list becomes every
                // fetched status except Cancelled. Validate and Clear both read this list afterwards.
                if (_statusIdsToBeSelected == null || !_statusIdsToBeSelected.Any())
                    _statusIdsToBeSelected = new List<string>(permitStatuses.Where(x => x.AttributeId != EnumsHelper.GetKeyValue(VesEPermitStatus.Cancelled)).Select(x => x.AttributeId));
            }

            if (PermitStatus != null)
            {
                // Counted after the build so CanSearchEPermit sees the initial selection.
                PermitStatus.SelectedItemCount = PermitStatus.Where(x => x.IsSelected).Count();
            }
        }

        /// <summary>
        /// Used by Clear for IsSelected. It is true only when the id is in a non-null allowed list,
        /// so unlike CheckForSelectionEnable, a null or empty list gives false.
        /// </summary>
        private bool CheckForSelection(string identifier)
        {
            return _statusIdsToBeSelected != null && _statusIdsToBeSelected.Any(x => x == identifier);
        }
            
        private bool CheckForSelectionEnable(string identifier)
        {
            // True when there is no allowed list, the list is empty, or it contains the id, so
            // without restrictions every entry can be toggled.
            return _statusIdsToBeSelected == null || !_statusIdsToBeSelected.Any() || _statusIdsToBeSelected.Any(x => x == identifier);
        }

        private void SetSelectedStatusIds()
        {
            if (PermitStatus != null)
            {
                // SelectedItemCount is what CanSearchEPermit reads, so it must be recounted before
                // the commands refresh.
                PermitStatus.SelectedItemCount = PermitStatus.Where(x => x.IsSelected).Count();
            }

            RaiseCommandChanges();
        }

        private bool CanSearchEPermit()
        {
            // Enabled when form name, permit number or location has text, or when at least one
            // status is selected. Example: all blank with zero statuses gives false; all blank
            // with one status gives true. Dates do not count.
            return !(string.IsNullOrWhiteSpace(FormName) && string.IsNullOrWhiteSpace(PermitNumber) && string.IsNullOrWhiteSpace(SelectedLocationId)) || (PermitStatus != null && PermitStatus.SelectedItemCount > 0);
        }

        /// <summary>
        /// Runs the permit search with the current filters; not awaited, the list reports its own
        /// busy state.
        /// </summary>
        private void SearchEPermit()
        {
            // The task is discarded, so callers continue before the search finishes.
            _ = SearchEPermitAsync();
        }

        private async Task SearchEPermitAsync()
        {
            // StatusIds is an empty list when no status is selected, and null only when the
            // dropdown was never built.
            var request = new VesselEPermitRequest
            {
                VesselId = _vesselId,
                EpmParentId = _epermitParentId,
                FormName = this.FormName,
                PermitNumber = this.PermitNumber,
                LocationIds = string.IsNullOrWhiteSpace(SelectedLocationId) ? null : new List<string> { this.SelectedLocationId },
                StatusIds = PermitStatus != null ? PermitStatus.Where(x => x.IsSelected).Select(y => y.Entity.AttributeId).ToList() : null,
                FromDate = this.FromDate,
                ToDate = this.ToDate,
                SsmId = _ssmId
            };

            // Before InitialiseVesselEPermitList has run, a search does nothing.
            if (_vesselEPermitList != null)
            {
                // The request is stored on the list before refreshing, so the list loads with
                // these filters.
                _vesselEPermitList.SetRequest(request);
                await _vesselEPermitList.RefreshAsync();
            }
        }

        /// <summary>
        /// The permit picked in the list is the one to link.
        /// </summary>
        private void OnSelectedItemChanged(VesselEPermitResponseViewModel item)
        {
            SelectedEpermit = item;
        }

        private void InitialiseVesselEPermitList()
        {
            // Created only once, so a repeated RefreshAsync keeps the same list and callback.
            if (_vesselEPermitList == null)
            {
                VesselEPermitList = new VesselEPermitScrollCollectionViewModel(NavigationContext)
                {
                    OnSelectedItemChanged = OnSelectedItemChanged
                };
            }
        }

        /// <summary>
        /// Resets the text filters through their setters, restores status defaults from the allowed
        /// list, clears the dates and recounts the selection; it does not run a search.
        /// </summary>
        private void Clear()
        {
            this.FormName = null;
            this.PermitNumber = null;
            this.SelectedLocationId = null;
            if (PermitStatus != null)
            {
                // ToList copies the entries so that List.ForEach can be used.
                PermitStatus.ToList().ForEach(x =>
                {
                    x.IsSelected = CheckForSelection(x.Entity.AttributeId);
                    x.IsSelectionEnable = CheckForSelectionEnable(x.Entity.AttributeId);
                });
            }
            this.FromDate = null;
            this.ToDate = null;
            // Must follow the status reset so SelectedItemCount matches the new IsSelected values.
            SetSelectedStatusIds();
            RaiseCommandChanges();
        }

        private bool CanLinkEPermit()
        {
            // Enabled with a single selected permit, or whenever the list's SelectedItems
            // collection exists, even if it is empty.
            return SelectedEpermit != null || (VesselEPermitList != null && VesselEPermitList.SelectedItems != null);
        }

        private void LinkEPermit()
        {
            // Validate alerts and stops on a bad status; otherwise the link work continues
            // asynchronously after this returns.
            if (Validate())
            {
                _ = LinkEPermitAsync();
            }
        }

        private async Task LinkEPermitAsync()
        {
            // The server check runs only for a single selected permit when the flag is set. If it
            // reports an existing association, or the check cannot run, linking stops here.
            if (_isCheckModuleAssociationAlreadyExists && SelectedEpermit != null)
            {                
                var exists = await CheckIfItemAlreadyAssociatedInModuleAsync(SelectedEpermit.EphId);
                if (!exists)
                {
                    LinkPermit();
                }
            }
            else
            {
                LinkPermit();
            }
        }

        private void LinkPermit()
        {
            // The duplicate guard runs only when the caller passed a non-empty linked-id list.
            // Example: linked {"P1"} with P1 and P2 selected shows an alert naming P1's permit
            // number, and nothing is linked.
            if (_linkedPermitIds != null && _linkedPermitIds.Any() && (SelectedEpermit != null || (VesselEPermitList != null && VesselEPermitList.SelectedItems != null)))
            {
                List<string> permitNoAlreadyLinked = new List<string>();
                var permitIds = GetSelectedPermits();
                if (permitIds != null && permitIds.Any(x => _linkedPermitIds.Contains(x)))
                {
                    permitIds.Where(x => _linkedPermitIds.Contains(x)).ToList().ForEach(x =>
                    {
                        // The ids come from the current selection, so this resolves back to a
                        // selected view model to read its PermitNo.
                        var alreadyLinkedPermit = GetAlreadyLinkedPermitId(x);
                        if (alreadyLinkedPermit != null)
                        {
                            permitNoAlreadyLinked.Add(alreadyLinkedPermit.PermitNo);
                        }
                    });
                }

                if (permitNoAlreadyLinked != null && permitNoAlreadyLinked.Any())
                {
                    VMService.DialogService.Alert("The following permits are already linked - " + string.Join(", ", permitNoAlreadyLinked));
                    return;
                }
            }

            // Saving an association takes priority over multi-select. In that case the records are
            // built from the selected permits.
            if (_saveModuleAssociation)
            {
                // The task is discarded; SaveVesModuleAssociation closes the dialog only when the
                // save succeeds.
                _ = SaveVesModuleAssociation();
            }
            else if (IsMultiSelectPermits)
            {
                // Multi-select sends a List<VesselEPermitResponse> of entities under the
                // parent-based token; only receivers registered for that type and token get it.
                List<VesselEPermitResponse> selectedPermits = new List<VesselEPermitResponse>();
                selectedPermits.AddRange(VesselEPermitList.SelectedItems.Select(x => x.Entity).ToList());
                Messenger.Default.Send(selectedPermits, $"{_parentId}LinkEPermit");
                CloseAfterSave();
            }
            else
            {
                // The single path sends the VesselEPermitResponseViewModel itself, so receivers
                // need a registration for that type under the same token.
                Messenger.Default.Send(SelectedEpermit, $"{_parentId}LinkEPermit");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Checks the single selection first, then returns the first list selection with a matching
        /// EphId; returns null when neither matches.
        /// </summary>
        private VesselEPermitResponseViewModel GetAlreadyLinkedPermitId(string ephId)
        {
            if (SelectedEpermit != null && !string.IsNullOrWhiteSpace(SelectedEpermit.EphId) && SelectedEpermit.EphId == ephId)
            {
                return SelectedEpermit;
            }
            else if (VesselEPermitList != null && VesselEPermitList.SelectedItems != null  && VesselEPermitList.SelectedItems.Any(p => string.Equals(p.EphId, ephId)))
            {
                return VesselEPermitList.SelectedItems.FirstOrDefault(p => string.Equals(p.EphId, ephId));
            }
            return null;
        }

        private List<string> GetSelectedPermits()
        {
            // A single permit takes precedence. List ids are deduplicated, and the result is empty
            // when SelectedItems is empty and null when neither source exists.
            if (SelectedEpermit != null)
            {
                return new List<string> { SelectedEpermit.EphId };
            }
            else if (VesselEPermitList != null && VesselEPermitList.SelectedItems != null)
            {
                return VesselEPermitList.SelectedItems.Select(x => x.EphId).Distinct().ToList();
            }
            return null;
        }

        private async Task<bool> CheckIfItemAlreadyAssociatedInModuleAsync(string ephId)
        {
            // Blank vessel, item or source-type ids skip the call and count as already associated,
            // which stops linking.
            if (string.IsNullOrWhiteSpace(_vesselId) || string.IsNullOrWhiteSpace(ephId) || string.IsNullOrWhiteSpace(_sourceTypeId))
            {
                return true;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Cancels any other operation tracked by the shared token before the check.
            var cancellationToken = CreateCurrentCancelationToken();
            // Stays true if the call is cancelled, so a cancelled check also counts as already
            // associated.
            bool? result = true;

            var request = new CheckVesModuleAssociationRequest
            {
                VesselId = _vesselId,
                VlkIdAssociation = _sourceTypeId,
                SelectedItemId = ephId,
                SelectedItemTableName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESEPermitDetails)
            };

            try
            {
                result = await VMService.DataService.SSMarineAPI.CheckIfItemAlreadyAssociatedInModule(request, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only an explicit false from the service lets linking proceed.
            return result.HasValue ? result.Value : true;
        }

        private async Task SaveVesModuleAssociation()
        {
            // With no selected ids it returns without a busy flag, save or close.
            var permitIds = GetSelectedPermits();
            if (permitIds == null || !permitIds.Any())
            {
                return;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // Builds one association record per distinct selected permit id, all under the source
            // id and marked as e-permit details.
            var request = new VesselModuleAssociationRequest
            {
                SourcePkId = _sourceId,
                ModuleAssociations = permitIds.Select(id =>
                    new VesModuleAssociationDetail
                    {
                        VesId = _vesselId,
                        AssociationTypeId = _sourceTypeId,
                        RelatedId = id,
                        SourceName = _sourceName,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESEPermitDetails),
                        IsDeleted = false
                    }).ToList()
            };

            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a positive RecordsAffected counts as success; a cancelled or zero-effect save
            // leaves the dialog open and skips the callback.
            if (response != null && response.RecordsAffected > 0)
            {
                if (OnEPermitLinked != null)
                {
                    OnEPermitLinked(true);
                }
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            // Child view models and collections are cleaned up and nulled, so later access sees
            // null.
            if (_locations != null)
            {
                _locations.Clear();
                _locations = null;
            }
            if (_permitStatus != null)
            {
                _permitStatus.Cleanup();
                _permitStatus = null;
            }
            if (_vesselEPermitList != null)
            {
                _vesselEPermitList.Cleanup();
                _vesselEPermitList = null;
            }
            if (_selectedEpermit != null)
            {
                _selectedEpermit.Cleanup();
                _selectedEpermit = null;
            }
            _statusCheckUncheckedCommand = null;
            _searchEPermitCommand = null;
            _linkEPermitCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Exposes the same field the navigation parameter writes; the setter notifies even when
        /// the value is unchanged.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string SourceName
        {
            get { return _sourceName; }
            set
            {
                _sourceName = value;
                RaisePropertyChanged(() => SourceName);
            }
        }

        public string SsmId
        {
            get { return _ssmId; }
            set
            {
                _ssmId = value;
                RaisePropertyChanged(() => SsmId);
            }
        }
    }
}
