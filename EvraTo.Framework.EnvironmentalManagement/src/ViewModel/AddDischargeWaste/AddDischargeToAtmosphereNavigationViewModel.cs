/*
 * Backs the screen that adds, edits or views a vessel's discharge-to-atmosphere record, together
 * with its attachments and its linked ODS bottle or part serial numbers. RefreshAsync reads an
 * EnvironmentalManagementParameter and loads lookups in parallel. It then either loads the stored
 * record and its linked parts or builds a blank detail. The discharge source chosen in the detail
 * decides whether equipment is picked or parts are mapped, and part lists returned through the
 * Messenger reset the discharge quantity. Saving validates, groups parts into supply entries and
 * saves the detail, and the detail's SaveExecuted event then uploads attachments, clears dirty
 * flags, notifies listeners and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    public class AddDischargeToAtmosphereNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Parameter from the last RefreshAsync; MapPart, NavigatePart, UploadAttachments and
        /// SaveAsync read it, so they assume RefreshAsync has already received an
        /// EnvironmentalManagementParameter.
        /// </summary>
        private EnvironmentalManagementParameter _parameter;
        /// <summary>
        /// Vessel key taken from the parameter's MenuItem.Identifier and passed to every
        /// vessel-scoped request made here.
        /// </summary>
        private string _vesselId;
        private string _pwhId;
        /// <summary>
        /// Backing value for PartListCount, the number of parts not flagged IsDeleted.
        /// </summary>
        private int _partListCount;
        private bool _isFromApprovePopup;
        private bool _isViewMode;
        private bool _isInEditMode;
        private string _cutOffDateMessage;
        /// <summary>
        /// Lock date of the approved ODS labelling logbook, or null when none is returned; it
        /// becomes MaxValidDate on the detail.
        /// </summary>
        private DateTime? _electronicLockDate;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private DischargeToAtmosphereDetailViewModel _dischargeAtmosDetail;
        private List<EquipmentContainingODSDetailResponse> _equipmentList;
        private EquipmentContainingODSDetailResponse _selectedEquipment;
        private DocumentDetailCollectionViewModel _items;
        private List<string> _latitudeDirectionList;
        private List<string> _longitudeDirectionList;
        private List<string> _previousLocationList;
        private List<EnvironmentalManagerAttributeLookup> _dischargeFromList;
        private List<EnvironmentalManagerAttributeLookup> _categoryList;
        private SpecialisedObservableCollection<UniqueIdentifierSerialNumberDetailViewModel> _partList;
        private bool _isEquipmentDetailsVisible;
        private VoyageLookupControlViewModel _voyageLookupControl;
        #endregion

        #region Properties
        /// <summary>
        /// Not computed from PartList on its own: every method that marks, adds or removes parts
        /// recounts non-deleted entries and assigns them here.
        /// </summary>
        public int PartListCount
        {
            get { return _partListCount; }
            set
            {
                Set(() => PartListCount, ref _partListCount, value);
            }
        }

        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set
            {
                Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value);
            }
        }
        /// <summary>
        /// When true, CanUpdateAttachment returns false, which blocks adding, editing and deleting
        /// attachments.
        /// </summary>
        public bool IsViewMode
        {

            get { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }
        public bool IsInEditMode
        {

            get { return _isInEditMode; }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }
        public string CutOffDateMessage
        {

            get { return _cutOffDateMessage; }
            set
            {
                Set(() => CutOffDateMessage, ref _cutOffDateMessage, value);
            }
        }

        /// <summary>
        /// Must be loaded before a detail is built, because both RefreshAsync and
        /// GetEquipmentMaintenanceLogDetail copy it into the detail's MaxValidDate.
        /// </summary>
        public DateTime? ElectronicLockDate
        {

            get { return _electronicLockDate; }
            set
            {
                Set(() => ElectronicLockDate, ref _electronicLockDate, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        /// <summary>
        /// Detail being edited; its DischargeFromId drives CanMap, equipment visibility and
        /// validation throughout this class.
        /// </summary>
        public DischargeToAtmosphereDetailViewModel DischargeAtmosDetail
        {
            get { return _dischargeAtmosDetail; }
            set { Set(() => DischargeAtmosDetail, ref _dischargeAtmosDetail, value); }
        }

        public List<EquipmentContainingODSDetailResponse> EquipmentList
        {
            get { return _equipmentList; }
            set { Set(() => EquipmentList, ref _equipmentList, value); }
        }

        public EquipmentContainingODSDetailResponse SelectedEquipment
        {
            get { return _selectedEquipment; }
            set
            {
                // Side effects run only when Set reports a real change, the new value is non-null
                // and a detail exists; setting null or the same item changes nothing else.
                if (Set(() => SelectedEquipment, ref _selectedEquipment, value) && value != null && DischargeAtmosDetail != null)
                {
                    // The equipment's ComponentId becomes the detail's PtrId, the same key
                    // GetEquipmentMaintenanceLogDetail uses to find the selection again.
                    DischargeAtmosDetail.PtrId = value.ComponentId;
                    RaiseCommandChanges();

                    // Changing equipment discards every linked part by soft-deleting it, with
                    // dirty flags cleared first; the items stay in PartList so a later save can
                    // still carry them.
                    if (PartList != null && PartList.Any())
                    {
                        PartList.ToList().ForEach(x =>
                        {
                            x.ClearIsDirty();
                            x.IsDeleted = true;
                        });
                    }
                }
            }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }

        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }

        public List<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        public List<EnvironmentalManagerAttributeLookup> DischargeFromList
        {
            get { return _dischargeFromList; }
            set { Set(() => DischargeFromList, ref _dischargeFromList, value); }
        }

        public List<EnvironmentalManagerAttributeLookup> CategoryList
        {
            get { return _categoryList; }
            set { Set(() => CategoryList, ref _categoryList, value); }
        }

        /// <summary>
        /// Deleted parts are soft-deleted through IsDeleted rather than removed, so counts and sums
        /// here always filter on !IsDeleted.
        /// </summary>
        public SpecialisedObservableCollection<UniqueIdentifierSerialNumberDetailViewModel> PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        public bool IsEquipmentDetailsVisible
        {
            get { return _isEquipmentDetailsVisible; }
            set
            {
                Set(() => IsEquipmentDetailsVisible, ref _isEquipmentDetailsVisible, value);
            }
        }

        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get { return _voyageLookupControl; }
            set
            {
                Set(() => VoyageLookupControl, ref _voyageLookupControl, value);
            }
        }
        #endregion
        #region Commands

        /// <summary>
        /// Commands are created lazily on first access; RaiseCommandChanges touches only the
        /// backing fields, so commands never accessed are not created there.
        /// </summary>
        private RelayCommand _mapCommand;

        public RelayCommand MapCommand
        {
            get
            {
                return _mapCommand ?? (_mapCommand = new RelayCommand(MapPart, CanMap));
            }
        }

        private RelayCommand _unmapCommand;

        public RelayCommand UnMapCommand
        {
            get
            {
                return _unmapCommand ?? (_unmapCommand = new RelayCommand(Unmap, CanUnMap));
            }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDetails, CanSaveDetails));
            }
        }

        private RelayCommand _navigateDimensionsAndCapabilitiesCommand;
        public RelayCommand NavigateDimensionsAndCapabilitiesCommand
        {
            get { return _navigateDimensionsAndCapabilitiesCommand ?? (_navigateDimensionsAndCapabilitiesCommand = new RelayCommand(NavigateDimensionsAndCapabilities)); }
        }

        private RelayCommand<UniqueIdentifierSerialNumberDetailViewModel> _navigateToPartViewCommand;

        public RelayCommand<UniqueIdentifierSerialNumberDetailViewModel> NavigateToPartViewCommand
        {
            get { return _navigateToPartViewCommand ?? (_navigateToPartViewCommand = new RelayCommand<UniqueIdentifierSerialNumberDetailViewModel>(NavigatePart)); }
        }

        private RelayCommand _copyLatLongCommand;
        public RelayCommand CopyLatLongCommand
        {
            get { return _copyLatLongCommand ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong)); }
        }
        #endregion

        #region Constructor
        public AddDischargeToAtmosphereNavigationViewModel() : base("Add Discharge to Atmosphere")
        {
            // Parts chosen in the linking view arrive as a list sent with the token ID +
            // "AddSerialNumber"; MapPart passes the same ID as ParentId, and Cleanup unregisters
            // this exact token.
            Messenger.Default.Register<List<UniqueIdentifierSerialNumberDetailViewModel>>(this, ID + "AddSerialNumber", AddSerialNumbers);
        }
        #endregion
        #region Overrides

        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type, or null, leaves the screen unchanged.
            if (parameter != null && parameter is EnvironmentalManagementParameter)
            {
                _parameter = parameter as EnvironmentalManagementParameter;

                IsViewMode = _parameter.IsViewMode;
                IsInEditMode = _parameter.IsEditMode;
                _vesselId = _parameter.MenuItem.Identifier;
                _pwhId = _parameter.PwhId;
                IsFromApprovePopup = _parameter.IsForApprove;

                // The voyage lookup reports selections through SelectetalteFenChanged, which
                // writes the chosen voyage id into the detail's VoyId.
                VoyageLookupControl = new VoyageLookupControlViewModel(NavigationContext, true, false, SelectetalteFenChanged)
                {
                    VesselId = _vesselId
                };

                // A fresh part collection is created on every refresh, so parts from an earlier
                // refresh are not carried over.
                PartList = new SpecialisedObservableCollection<UniqueIdentifierSerialNumberDetailViewModel>(NavigationContext);
                PartList.OnSelectedItemChanged = SelectedPartChanged;

                // The previous token is released before a new one is created, and all loads below
                // share the new token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // These five loads run concurrently; later steps need EquipmentList for the
                // equipment lookup and ElectronicLockDate for MaxValidDate, so they must finish
                // first.
                await Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                    GetElectronicLogbookLockDate(token),
                    GetEquipmentList(token), SetLocationListAsync(token),
                    GetEnvironmentAttributeList(token));

                // Edit and view both load the stored record; only the title differs.
                if (IsInEditMode || IsViewMode)
                {
                    Title = string.Format(IsViewMode ? "View {0}" : "Edit {0}", EnumsHelper.GetDescription(DischargeType.DischargetoAtmosphere));

                    // Must run before GetPartList, because GetPartList filters by the OdsGasTypeId
                    // of the equipment this call selects and reads the visibility that this call
                    // sets.
                    await GetEquipmentMaintenanceLogDetail(_parameter.WasteDischargeId, token);
                    await GetPartList(_parameter.WasteDischargeId, token);
                }
                else
                {
                    Title = string.Format("Add {0}", EnumsHelper.GetDescription(DischargeType.DischargetoAtmosphere));

                    // Add mode builds an empty detail capped by the logbook lock date; in this
                    // branch the PropertyChanged handler is attached at creation, whereas edit
                    // mode attaches it in GetPartList.
                    DischargeAtmosDetail = new DischargeToAtmosphereDetailViewModel(NavigationContext, false)
                    {
                        MaxValidDate = ElectronicLockDate,
                        VesselId = _vesselId
                    };
                    DischargeAtmosDetail.PropertyChanged += DischargeAtmosDetail_PropertyChanged;
                    DischargeAtmosDetail.StartOnlyDateChange += FetchVoyageDetails;
                    DischargeAtmosDetail.DischargeFromIdChanged += DischargeFromChanged;
                    DischargeAtmosDetail.SaveExecuted += EquipmentMaintenanceDetail_SaveExecuted;

                    // Preselects equipment passed in by the caller; with no match FirstOrDefault
                    // gives null and nothing is selected.
                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ComponentId) && EquipmentList != null)
                    {
                        SelectedEquipment = EquipmentList.Where(x => x.ComponentId == _parameter.ComponentId).FirstOrDefault();
                    }
                    DischargeAtmosDetail.SetStartMarkDirty();
                }

                // Voyage details use the detail's FromDate when it has one, otherwise the current
                // time, which is the usual case for a new record.
                await GetVoyageDetailsAsync(DischargeAtmosDetail != null && DischargeAtmosDetail.FromDate.HasValue ? DischargeAtmosDetail.FromDate.Value : DateTime.Now, token);

                // In add mode WasteDischargeId is expected to be blank, so the attachment
                // collection is created but not refreshed from the server.
                InitialiseFileAttachments(_vesselId, _parameter.WasteDischargeId, DischargeType.EquipmentMaintenance);
            }
        }

        /// <summary>
        /// Runs once after a stored record loads and then whenever the detail raises
        /// DischargeFromIdChanged.
        /// </summary>
        private void DischargeFromChanged(string dischargeFromId)
        {
            if (!string.IsNullOrWhiteSpace(dischargeFromId))
            {
                // Equipment details are shown only when the source key equals the Ods key; a blank
                // or any other key hides them.
                IsEquipmentDetailsVisible = dischargeFromId == EnumsHelper.GetKeyValue(DischargeSource.Ods);
            }
            else
            {
                IsEquipmentDetailsVisible = false;
            }

            // Leaving the Ods source drops the chosen equipment and the entered quantity.
            if (!IsEquipmentDetailsVisible)
            {
                SelectedEquipment = null;
                DischargeAtmosDetail.DischargeQuantity = null;
            }

            // Any change of source soft-deletes every linked part, so the recount below gives 0;
            // for example three linked parts become three deleted parts and PartListCount becomes
            // 0.
            if (PartList != null && PartList.Any())
            {
                PartList.ToList().ForEach(x =>
                {
                    x.ClearIsDirty();
                    x.IsDeleted = true;
                });
            }

            PartListCount = PartList.Count(x => !x.IsDeleted);
        }

        /// <summary>
        /// Loads the serial numbers already linked to the discharge, narrowed by the gas type of
        /// the selected equipment when one is selected.
        /// </summary>
        private async Task GetPartList(string wasteDischargeId, CancellationToken token)
        {
            AddIsBusy();
            List<UniqueIdentifierSerialNumberDetail> _serialNumberList = null;

            var request = new UniqueIdentifierSerialNumberDetailRequest
            {
                EnzId = wasteDischargeId,
                OdsGasTypeId = SelectedEquipment != null ? SelectedEquipment.OdsGasTypeId : null,
                VesselId = _vesselId
            };

            try
            {
                // A cancelled request leaves the list null, so nothing is added and the count and
                // quantity below are computed from the existing items.
                _serialNumberList = await VMService.DataService.VesselEnvManService.GetUniqueIdentifierSerialNumberDetailToLink(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (_serialNumberList != null && _serialNumberList.Any())
            {
                // Loaded items are flagged IsAdded and IsDischargedToAtmos before they join
                // PartList.
                PartList.AddRange(_serialNumberList.Select(x => new UniqueIdentifierSerialNumberDetailViewModel(x, NavigationContext, false)
                {
                    IsAdded = true,
                    IsDischargedToAtmos = true
                }));
            }

            PartListCount = PartList.Count(x => !x.IsDeleted);

            // When the equipment panel is hidden, the quantity is the sum of RechargeRepairROB
            // over non-deleted parts: two parts holding 1.5 and 2.0 give 3.5. When the panel is
            // visible, the stored quantity is kept.
            if (DischargeAtmosDetail != null && !IsEquipmentDetailsVisible)
            {
                DischargeAtmosDetail.DischargeQuantity = PartList.Where(x => !x.IsDeleted).ToList().Sum(x => x.RechargeRepairROB);
                // In edit and view mode this is where the detail's PropertyChanged handler is
                // attached, followed by SetStartMarkDirty, in both branches.
                DischargeAtmosDetail.PropertyChanged += DischargeAtmosDetail_PropertyChanged;
                DischargeAtmosDetail.SetStartMarkDirty();
            }
            else if (DischargeAtmosDetail != null)
            {
                DischargeAtmosDetail.PropertyChanged += DischargeAtmosDetail_PropertyChanged;
                DischargeAtmosDetail.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// CanUnMap depends on PartList.SelectedItem, so each selection change re-evaluates the
        /// UnMap command.
        /// </summary>
        private void SelectedPartChanged(UniqueIdentifierSerialNumberDetailViewModel detail)
        {
            if (UnMapCommand != null)
            {
                UnMapCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetEnvironmentAttributeList(CancellationToken token)
        {
            AddIsBusy();

            List<EnvironmentalManagerAttributeLookup> _attributeList = null;
            try
            {
                // One request fetches both lookup groups, which are then split by LookupCode.
                _attributeList = await VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(new List<EnvironmentAttributeLookup>()
                {
                    EnvironmentAttributeLookup.ODSDischargeFrom,
                    EnvironmentAttributeLookup.ODSCategory
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // If a group is absent from the reply, or the request was cancelled, the matching list
            // keeps its previous value.
            if (_attributeList != null && _attributeList.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(EnvironmentAttributeLookup.ODSDischargeFrom)))
            {
                DischargeFromList = _attributeList.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(EnvironmentAttributeLookup.ODSDischargeFrom)).ToList();
            }

            if (_attributeList != null && _attributeList.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(EnvironmentAttributeLookup.ODSCategory)))
            {
                CategoryList = _attributeList.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(EnvironmentAttributeLookup.ODSCategory)).ToList();
            }
        }

        protected override void Initialise()
        {
            // The direction lists must exist before validation and the view use them.
            InitialiseLatitudeLongitudeTransferMethodLookups();

            AddValidation();
        }

        public override bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Refreshes the enabled state of the save, map and unmap commands, then those handled by
        /// the base class.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_mapCommand != null)
            {
                _mapCommand.RaiseCanExecuteChanged();
            }

            if (_unmapCommand != null)
            {
                _unmapCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Handles the part list returned from the linking view by replacing PartList's content
        /// wholesale; a null list is ignored.
        /// </summary>
        private void AddSerialNumbers(List<UniqueIdentifierSerialNumberDetailViewModel> partList)
        {
            if (partList != null)
            {
                if (PartList != null && PartList.Any())
                {
                    // The old items have their dirty flags cleared before removal, and the
                    // incoming list, including any IsDeleted entries, becomes the whole set.
                    PartList.ToList().ForEach(x => x.ClearIsDirty());
                    PartList.Clear();
                }

                // The view model is marked dirty once; repeated returns do not add further dirty
                // marks.
                if (!IsDirty)
                {
                    AddIsDirty();
                }

                PartList.AddRange(partList);
                PartListCount = PartList.Count(x => !x.IsDeleted);

                // Quantity is reset from the new parts: a returned list with ROB values 1, 2 and a
                // deleted 4 gives 3 and a count of 2. DischargeAtmosDetail is assumed to exist
                // here.
                DischargeAtmosDetail.DischargeQuantity = PartList.Where(x => !x.IsDeleted).ToList().Sum(x => x.RechargeRepairROB);

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Copies coordinates inside the detail; the argument true is passed as given.
        /// </summary>
        private void CopyLatLong()
        {
            if (DischargeAtmosDetail != null)
            {
                DischargeAtmosDetail.CopyLatLongDetails(true);
            }
        }

        private void NavigatePart(UniqueIdentifierSerialNumberDetailViewModel selectedItem)
        {
            // Opens the spare-part view for the clicked part's VivId within the same menu item.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, _parameter.MenuItem, selectedItem.VivId,
                null, null, true);
        }

        private void NavigateDimensionsAndCapabilities()
        {
            // Navigates only when the header has loaded with both a vessel name and id;
            // VesselHeaderDetail.VesselDetail itself is assumed non-null.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, true, false);
            }
        }

        private void Unmap()
        {
            DialogParameters dialogParameter = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // Only an explicit Yes, a boxed true, removes the part; No or closing the
                    // dialog leaves everything as it was.
                    if (Equals(value, true))
                    {
                        AddIsBusy();

                        if (!IsDirty)
                        {
                            AddIsDirty();
                        }

                        // The part is soft-deleted, and clearing the selection disables UnMap
                        // until another part is chosen.
                        PartList.SelectedItem.IsDeleted = true;
                        PartList.SelectedItem = null;

                        // Quantity and count are recomputed from the remaining non-deleted parts
                        // after the removal.
                        DischargeAtmosDetail.DischargeQuantity = PartList.Where(x => !x.IsDeleted).ToList().Sum(x => x.RechargeRepairROB);
                        PartListCount = PartList.Count(x => !x.IsDeleted);

                        RaiseCommandChanges();
                        RemoveIsBusy();
                    }
                }
            };

            VMService.DialogService.Confirm(dialogParameter);
        }

        private bool CanUnMap()
        {
            // Requires a selected part; SelectedPartChanged re-evaluates this whenever the
            // selection moves.
            return PartList != null && PartList.SelectedItem != null;
        }

        private bool CanMap()
        {
            // True only when the discharge source is the Part key. Validate and SaveDetails reuse
            // this test to decide whether parts must be checked and sent.
            return DischargeAtmosDetail != null && !string.IsNullOrWhiteSpace(DischargeAtmosDetail.DischargeFromId)
                && DischargeAtmosDetail.DischargeFromId == EnumsHelper.GetKeyValue(DischargeSource.Part);
        }

        private void MapPart()
        {
            // The linking view receives a copy of the current parts, deleted ones included, and
            // the ParentId used for the AddSerialNumber reply; its result comes back through
            // AddSerialNumbers.
            var parameter = new EnvironmentalManagementParameter
            {
                MenuItem = _parameter.MenuItem,
                WasteDischargeId = _parameter.WasteDischargeId,
                SharedObject = PartList.ToList().Select(x => x).ToList(),
                IsPartAddedMode = true,
                ParentId = ID,
                UseQtyLabel = "DISCHARGE\nQTY (KG)"
            };
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter,
                "LinkUniqueIdentifierNavigationView");
        }

        /// <summary>
        /// Called On Equipment Maintenance Detail is Saved
        /// </summary>
        private void EquipmentMaintenanceDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Uploads run only when the detail reports success through Data and holds a saved
            // entity; otherwise the screen stays open.
            if (eventArgs.Data && DischargeAtmosDetail != null && DischargeAtmosDetail.Entity != null)
            {
                // The upload is started without being awaited, so this handler returns before the
                // upload and the close have finished.
                var task = UploadAttachments();
            }
        }

        /// <summary>
        /// Upload Attachments
        /// </summary>
        private async Task UploadAttachments()
        {
            // Three outcomes: with attachments and a discharge id, upload then close; with
            // attachments but no id, notify the parent and close without uploading or
            // broadcasting; with no attachments, notify, broadcast and close.
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(DischargeAtmosDetail.Entity.DischargeId))
                {
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, DischargeAtmosDetail.Entity.DischargeId, DocumentCategory.DischargeToAtmosphere);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A failed upload keeps the screen open and dirty. Nothing to upload, as
                    // when the attachments are unchanged, is no failure.
                    if (!response && Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
                    {
                        return;
                    }

                    // Dirty flags and the busy state are cleared before CloseAfterSave is called.
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                    {
                        // The parent screen is notified with the new or existing discharge id as
                        // the message and its ParentId as the token.
                        Messenger.Default.Send(DischargeAtmosDetail.Entity.DischargeId, _parameter.ParentId);
                    }

                    // The change is broadcast as Add when the screen opened without a
                    // WasteDischargeId, otherwise as Update.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(
                                       DischargeAtmosDetail.Entity.DischargeId, DischargeType.DischargetoAtmosphere,
                                       string.IsNullOrWhiteSpace(_parameter.WasteDischargeId) ? ChangeTypes.Add : ChangeTypes.Update));
                }
                else
                {
                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                    {
                        Messenger.Default.Send(DischargeAtmosDetail.Entity.DischargeId, _parameter.ParentId);
                    }

                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }
            else
            {
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                {
                    Messenger.Default.Send(DischargeAtmosDetail.Entity.DischargeId, _parameter.ParentId);
                }

                ClearAllIsDirty();
                ClearIsBusy();
                Messenger.Default.Send(new DischargeEntityChangeMessage(
                                  DischargeAtmosDetail.Entity.DischargeId, DischargeType.DischargetoAtmosphere,
                                  string.IsNullOrWhiteSpace(_parameter.WasteDischargeId) ? ChangeTypes.Add : ChangeTypes.Update));

                CloseAfterSave();
            }
        }

        private void FetchVoyageDetails(object sender, EventArgs eventArgs)
        {
            // Reacts to the detail's start-date event; with no FromDate the voyage details stay as
            // they are.
            if (DischargeAtmosDetail != null && DischargeAtmosDetail.FromDate.HasValue)
            {
                // The current token is released and the current one fetched before the lookup
                // starts, and VoyageDetails is replaced whenever that unawaited task completes.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                var task = GetVoyageDetailsAsync(DischargeAtmosDetail.FromDate.Value, token);
            }
        }

        private void DischargeAtmosDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Any detail property change can alter CanSaveDetails or CanMap, for example a new
            // DischargeFromId enabling MapCommand, so all commands are re-evaluated.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clear all IsDirty
        /// </summary>
        private void ClearAllIsDirty()
        {
            // Dirty state is cleared on the attachments, the detail, the part collection and each
            // part, the navigation context and its parent, then this view model.
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }

            if (DischargeAtmosDetail != null)
            {
                DischargeAtmosDetail.ClearIsDirty();
            }

            if (PartList != null && PartList.Any())
            {
                PartList.ClearIsDirty();
                PartList.ToList().ForEach(item => item.ClearIsDirty());
            }

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

            ClearIsDirty();
        }

        public override bool Validate()
        {
            bool isValidate = true;
            // Parts are checked only when the source is Part; for any other source, or a null
            // PartList, the result is true.
            if (CanMap())
            {
                // A Part source with no non-deleted parts fails with an alert, for example after
                // every part has been unmapped.
                if (PartList != null && !PartList.Any(x => !x.IsDeleted))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Message, "At least one Discharge From ODS Bottle Detail is required.");
                    isValidate = false;
                }
                else if (PartList != null && PartList.Any(x => !x.IsDeleted))
                {
                    PartList.Where(x => !x.IsDeleted).ToList().ForEach(y =>
                    {
                        // Validate runs before the && on each part, so every part is validated and
                        // shows its own errors even after an earlier one has failed.
                        isValidate = y.Validate() && isValidate;
                    });
                }
            }

            return isValidate;
        }

        /// <summary>
        /// Initialises the latitude longitude transfer method lookups.
        /// </summary>
        private void InitialiseLatitudeLongitudeTransferMethodLookups()
        {
            // Fixed direction choices; GetEquipmentMaintenanceLogDetail trims stored directions so
            // that a value such as "N " equals the entry "N".
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        private async Task SetLocationListAsync(CancellationToken token)
        {
            List<string> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The old list is cleared in place first, so an empty or cancelled reply leaves an
            // empty list rather than stale locations.
            if (PreviousLocationList != null)
            {
                PreviousLocationList.Clear();
            }

            if (response != null && response.Any())
            {
                // A non-empty reply replaces the list with a new copy, which raises the property
                // change the view binds to.
                PreviousLocationList = new List<string>(response);
            }
        }

        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            // The collection is created only once and is reused by later refreshes.
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.EnvironmentalManagement,
                    IsAuditLog = true,
                    Category = DocumentCategory.DischargeToAtmosphere,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    CanEditFunc = CanUpdateAttachment,
                    IsLinkButtonVisible = true,
                    EtxId = "GLAS00000082"
                });

                // Attachment changes re-evaluate commands, because CanSaveDetails also enables
                // save when any attachment is new or dirty.
                Items.OnDocumentCollectionChanged += this.RaiseCommandChanges;
            }

            // Server attachments are loaded only for an existing discharge; a new record starts
            // with an empty collection.
            if (!string.IsNullOrWhiteSpace(dischargeId))
            {
                Items.Refresh();
            }
        }

        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Adds the validation.
        /// </summary>
        private void AddValidation()
        {
            // Registers the rule that equipment is required for the Ods source.
            AddPropertyValidation(() => SelectedEquipment, () =>
            {
                // Because && binds tighter than ?:, the message appears only when the source is
                // Ods and no equipment is selected; a Part source with no equipment passes.
                return DischargeAtmosDetail != null && !string.IsNullOrWhiteSpace(DischargeAtmosDetail.DischargeFromId) && DischargeAtmosDetail.DischargeFromId == EnumsHelper.GetKeyValue(DischargeSource.Ods)
                && SelectedEquipment == null ? "Equipment cannot be blank." : string.Empty;
            });
        }

        private async Task GetEquipmentList(CancellationToken cancelToken)
        {
            AddIsBusy();

            var request = new EquipmentContainingODSDetailRequest
            {
                VesselId = _vesselId
            };

            // The list is replaced with an empty one before the call, so after this method runs it
            // is empty rather than null even on cancellation; GetEquipmentMaintenanceLogDetail
            // queries it without a null check.
            EquipmentList = new List<EquipmentContainingODSDetailResponse>();

            try
            {
                var response = await VMService.DataService.VesselEnvManService.GetEquipmentContainingODSDetail(request, cancelToken);
                if (response != null && response.Any())
                {
                    EquipmentList.AddRange(response);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetEquipmentMaintenanceLogDetail(string dischargeId, CancellationToken cancelToken)
        {
            // With a blank id nothing is loaded and DischargeAtmosDetail keeps its current value.
            if (!string.IsNullOrWhiteSpace(dischargeId))
            {
                AddIsBusy();
                DischargeToAtmosphereDetail response = null;
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetDischargeToAtmosphereDetail(dischargeId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    // Direction codes are trimmed so they match the fixed N/S and E/W list
                    // entries.
                    if (response.EndLatDirection != null)
                        response.EndLatDirection = response.EndLatDirection.Trim();

                    if (response.EndLongDirection != null)
                        response.EndLongDirection = response.EndLongDirection.Trim();

                    if (response.StartLatDirection != null)
                        response.StartLatDirection = response.StartLatDirection.Trim();

                    if (response.StartLongDirection != null)
                        response.StartLongDirection = response.StartLongDirection.Trim();

                    DischargeAtmosDetail = new DischargeToAtmosphereDetailViewModel(response, NavigationContext, false);
                    // The setter copies ComponentId back into PtrId and soft-deletes parts, but
                    // PartList was just created empty and GetPartList runs afterwards, so no
                    // linked part is lost here.
                    SelectedEquipment = EquipmentList.Where(x => x.ComponentId == response.PtrId).FirstOrDefault();

                    if (VoyageLookupControl != null && !string.IsNullOrWhiteSpace(response.VoyId))
                    {
                        // Restores the stored voyage in the lookup control when the record has
                        // one.
                        VoyageLookupControl.UpdateSelectionFromId(response.VoyId);
                    }
                }
                else
                {
                    // A missing record gives a blank detail, so the statements below always have a
                    // detail to work on.
                    DischargeAtmosDetail = new DischargeToAtmosphereDetailViewModel(NavigationContext, false);
                }

                // Runs once for the loaded source to set equipment visibility. For a non-Ods
                // source this nulls the quantity, which GetPartList then rebuilds from the parts.
                DischargeFromChanged(DischargeAtmosDetail.DischargeFromId);

                // Handlers are attached only after that first call, which was made directly rather
                // than through the event.
                DischargeAtmosDetail.DischargeFromIdChanged += DischargeFromChanged;
                DischargeAtmosDetail.StartOnlyDateChange += FetchVoyageDetails;
                DischargeAtmosDetail.MaxValidDate = ElectronicLockDate;
                DischargeAtmosDetail.SaveExecuted += EquipmentMaintenanceDetail_SaveExecuted;
            }
        }

        /// <summary>
        /// Get Vessel Header Detail
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is reused across refreshes and only its vessel id is updated.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            // Unlike the other loads started by RefreshAsync, this one takes no cancellation
            // token.
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Asks for the lock date of the approved ODS labelling logbook under Annexure1 for
                // this vessel.
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved),
                    EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.Annexure1),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSLabelling)
                };

                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // With no lock date, ElectronicLockDate and CutOffDateMessage keep their previous
                // values.
                if (response != null && response.LogbookLockDate != null)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    // The message names the logbook type's description and the lock date in long
                    // date format.
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.",
                    EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ODSLabelling), ElectronicLockDate.Value.ToLongDateString());
                }
            }
        }

        /// <summary>
        /// Get voyage details
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            var request = new VesselVoyageRequest
            {
                SelectedDate = date,
                VesselId = _vesselId
            };

            VesselVoyageResponse response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The old voyage view model is cleaned up even when the new request fails or is
            // cancelled, so VoyageDetails is null unless a reply arrives.
            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            if (response != null)
            {
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Navigates to Vessel
        /// </summary>
        private void NavigateVessel()
        {
            // Opens the vessel listing entry under the same header checks as
            // NavigateDimensionsAndCapabilities.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.VesselDetail.Id);
            }
        }

        /// <summary>
        /// Saves the details.
        /// </summary>
        private void SaveDetails()
        {
            // The detail is validated first and separately, so its errors show even when the part
            // checks in Validate fail.
            bool isValidSelected = DischargeAtmosDetail.Validate();
            bool isValid = Validate() && isValidSelected;

            if (isValid)
            {
                // Supply entries are built only for the Part source; for the Ods source the detail
                // is saved without PartDetail being set here.
                if (CanMap() && PartList != null)
                {
                    var supplyList = new List<ODSGasSupplytoShipDetail>();

                    // Getting Supply Details and Part Id
                    PartList.Where(x => !string.IsNullOrWhiteSpace(x.SsnId) || !x.IsDeleted).ToList().ForEach(partDetail =>
                    {

                        // Each part included in the save is stamped with the serial-number view as
                        // UI source and the Added status.
                        partDetail.MlaIdUISource = EnumsHelper.GetKeyValue(SpareSerailNoUISource.SpareSerialNoView);
                        partDetail.MlaIdStatus = EnumsHelper.GetKeyValue(SpareSerialNoStatus.Added);

                        // The && clauses bind first, so a part adds an entry when its VivId is new
                        // or its PartName is new. For example, parts with VivId v1, VivId v1 and
                        // only PartName "x" give two entries: v1 and "x".
                        if (!string.IsNullOrWhiteSpace(partDetail.VivId) && !supplyList.Any(x => x.VivId == partDetail.VivId) ||
                        !string.IsNullOrWhiteSpace(partDetail.PartName) && !supplyList.Any(x => x.PartName == partDetail.PartName))
                        {
                            // A part that carries supply data contributes its entity; otherwise a
                            // bare entry holding only VivId and PartName is created.
                            if (partDetail.SupplyDetail != null)
                            {
                                supplyList.Add(partDetail.SupplyDetail.Entity);
                            }
                            else
                            {
                                supplyList.Add(new ODSGasSupplytoShipDetail
                                {
                                    VivId = partDetail.VivId,
                                    PartName = partDetail.PartName
                                });
                            }
                        }
                    });

                    if (supplyList != null && supplyList.Any())
                    {
                        supplyList.ForEach(x =>
                        {
                            if (x.SparePartDetail != null)
                            {
                                // Spare-part details are stamped with this vessel's id.
                                x.SparePartDetail.VesId = _vesselId;
                            }

                            if (!string.IsNullOrWhiteSpace(x.VivId))
                            {
                                x.SerialNumberDetail = new List<UniqueIdentifierSerialNumberDetail>();
                                // Entries keyed by VivId collect every included part with the same
                                // VivId; deleted parts are included only when they have an SsnId.
                                x.SerialNumberDetail = PartList.Where(y => !string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted)
                                    .Where(y => y.VivId == x.VivId)
                                    .Select(z => z.Entity)
                                    .ToList();
                            }
                            else if (!string.IsNullOrWhiteSpace(x.PartName))
                            {
                                x.SerialNumberDetail = new List<UniqueIdentifierSerialNumberDetail>();
                                // Entries keyed by name collect only parts without a VivId that
                                // share the PartName, so a part that has a VivId is never counted
                                // twice.
                                x.SerialNumberDetail = PartList.Where(y => !string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted)
                                    .Where(y => string.IsNullOrWhiteSpace(y.VivId) && y.PartName == x.PartName)
                                    .Select(z => z.Entity)
                                    .ToList();

                            }
                        });

                        if (DischargeAtmosDetail != null && DischargeAtmosDetail.Entity != null)
                        {
                            DischargeAtmosDetail.Entity.PartDetail = supplyList;
                        }
                    }
                }

                // Outside the approval popup the user first confirms a reminder to submit for
                // approval; Cancel saves nothing.
                if (!IsFromApprovePopup)
                {
                    var dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = (validuser) =>
                        {
                            if (validuser != null && validuser == true)
                            {
                                // SaveAsync is started without being awaited, so the dialog
                                // callback returns immediately.
                                Task.WhenAll(SaveAsync());
                            }
                        }
                    };

                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    Task.WhenAll(SaveAsync());
                }
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                if (DischargeAtmosDetail != null)
                {
                    // The detail is saved when it is new, copied, or dirty, or when the navigation
                    // context is dirty; its SaveExecuted event then runs UploadAttachments, which
                    // finishes the flow.
                    if ((string.IsNullOrWhiteSpace(DischargeAtmosDetail.DischargeId) || _parameter.CopyDischarge
                        || (NavigationContext != null && NavigationContext.IsDirty)) || DischargeAtmosDetail.IsDirty)
                    {
                        await DischargeAtmosDetail.Save();
                    }
                    else
                    {
                        // With nothing in the detail to save, only attachments are uploaded, and
                        // this method then does the notifying and closing itself.
                        if (Items != null && Items.Any())
                        {
                            await Items.UploadAttachments(_vesselId, DischargeAtmosDetail.Entity.DischargeId, DocumentCategory.DischargeToAtmosphere);
                        }

                        Messenger.Default.Send(new DischargeEntityChangeMessage(
                                      DischargeAtmosDetail.Entity.DischargeId, DischargeType.EquipmentMaintenance,
                                      string.IsNullOrWhiteSpace(_parameter.WasteDischargeId) ? ChangeTypes.Add : ChangeTypes.Update));

                        if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                        {
                            Messenger.Default.Send(DischargeAtmosDetail.Entity.DischargeId, _parameter.ParentId);
                        }

                        ClearAllIsDirty();
                        ClearIsBusy();
                        CloseAfterSave();
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanSaveDetails()
        {
            // Enabled when not busy and the navigation context exists and is dirty, or when any
            // attachment is new or dirty; for example a clean context with one new attachment
            // still enables save.
            return !(IsBusy || NavigationContext == null || !NavigationContext.IsDirty) ||
                  (Items != null && Items.Any(x => x.IsNew || x.IsDirty));
        }

        private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
        {
            if (DischargeAtmosDetail != null)
            {
                // A blank or missing voyage selection clears the detail's VoyId.
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VoyageId))
                {
                    DischargeAtmosDetail.VoyId = selectedItem.VoyageId;
                }
                else
                {
                    DischargeAtmosDetail.VoyId = null;
                }
            }
        }

        public override void Cleanup()
        {
            // Unregisters the same token registered in the constructor, so part lists sent later
            // no longer reach this instance.
            Messenger.Default.Unregister<List<UniqueIdentifierSerialNumberDetailViewModel>>(this, ID + "AddSerialNumber", AddSerialNumbers);

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            if (DischargeAtmosDetail != null)
            {
                // Detaches the handlers attached during refresh before the detail is cleaned up
                // and released.
                DischargeAtmosDetail.PropertyChanged -= DischargeAtmosDetail_PropertyChanged;
                DischargeAtmosDetail.StartOnlyDateChange -= FetchVoyageDetails;
                DischargeAtmosDetail.SaveExecuted -= EquipmentMaintenanceDetail_SaveExecuted;
                DischargeAtmosDetail.Cleanup();
                DischargeAtmosDetail = null;
            }

            if (PartList != null)
            {
                PartList.Cleanup();
                PartList = null;
            }

            if (EquipmentList != null)
            {
                EquipmentList.Clear();
                EquipmentList = null;
            }

            if (DischargeFromList != null)
            {
                DischargeFromList.Clear();
                DischargeFromList = null;
            }

            if (CategoryList != null)
            {
                CategoryList.Clear();
                CategoryList = null;
            }

            if (LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }

            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }

            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            // DischargeAtmosDetail is already null here, so the setter stores null without
            // touching PtrId or the parts.
            SelectedEquipment = null;
            // Dropping the save command means a later access to SaveCommand creates a new one.
            _saveCommand = null;

            // The base cleanup runs last, after every child this class owns has been released.
            base.Cleanup();
        }
        #endregion
    }
}
