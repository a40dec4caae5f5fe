/*
 * Runs an add, edit, copy or view screen for an internal transfer discharge entry. RefreshAsync
 * reads the navigation parameter and either builds a blank model and starts parallel loads, or
 * calls FetchDataAsync, which loads a saved entry in ordered stages. A chosen waste type rebuilds
 * the list of transfer codes. The chosen code then decides whether the tank section is shown and
 * whether an attachment is required. The flags _isinitialised and _isEntityCreated decide which
 * selection changes write back to the model and which count as user edits. Saving validates, asks
 * for confirmation, saves the model, then uploads attachments, notifies listeners through
 * Messenger, closes the screen, and Cleanup detaches the handlers this class attached.
 */
using System;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Messaging;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates
{
    /// <summary>
    /// AddIsBusy, RemoveIsBusy, the current cancellation token, AddPropertyValidation,
    /// NavigationContext and VMService are not declared here; they come from
    /// BaseNavigationViewModel and are used throughout this class.
    /// </summary>
    public class InternalTransferViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Taken from the parameter's SharedObject when it is an
        /// EnvironmentLogbookDischargeEventViewModel. Its TankTypeList decides which tank types are
        /// requested and which vessel-detail links are shown. While it is null, tanks are requested
        /// for the Cargo type only.
        /// </summary>
        private EnvironmentLogbookDischargeEventViewModel _selectedEventTypeDetails;
        /// <summary>
        /// Set true only in RefreshAsync's load branch and reset at the end of a code-list rebuild
        /// that got a non-null response. While it is true, UpdateListTransferMethodByBooleanAsync
        /// keeps the current transfer method instead of clearing it.
        /// </summary>
        private bool _isinitialised;
        /// <summary>
        /// Most methods below read this without a null check, so they must run only after
        /// RefreshAsync has stored a valid EnvironmentalManagementParameter.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        /// <summary>
        /// The vessel identifier from the parameter's MenuItem. It is used in every service request
        /// and in the attachment parameters.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Becomes true at the end of FetchDataAsync for loaded entries, or after the first
        /// code-list load for new ones. Once it is true, SaveAsync always takes the save path and
        /// OnSelectedTransferMethod writes code changes straight into the oil record model.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// Holds the result of the last Validate call. It starts false, so RefreshValidate does
        /// nothing until the user has tried to save at least once.
        /// </summary>
        private bool _isValidate;
        /// <summary>
        /// Keeps the raw tank response from the last load that returned items. An empty reload
        /// leaves the earlier value in place.
        /// </summary>
        private List<WasteTankDetailsResponse> _tankList;
        private Lookup _attachmentMandatoryObject;
        #endregion


        #region Properties


        /// <summary>
        /// Non-null when the selected transfer code has the attachment-required attribute set to
        /// Yes. ExecuteSave then asks before saving with no live attachment.
        /// GetAttributesByItemCodeIdAsync is the only method that sets it.
        /// </summary>
        public Lookup AttachmentMandatoryObject
        {
            get { return _attachmentMandatoryObject; }
            set
            {
                Set(() => AttachmentMandatoryObject, ref _attachmentMandatoryObject, value);
            }
        }

        private string _navigateVesselDetailsContent;
        /// <summary>
        /// Link text for the cargo tab. RefreshAsync sets it to null when the event's tank types
        /// contain no Cargo entry.
        /// </summary>
        public string NavigateVesselDetailsContent
        {
            get { return _navigateVesselDetailsContent; }
            set { Set(() => NavigateVesselDetailsContent, ref _navigateVesselDetailsContent, value); }
        }

        private string _navigateDimensionCapacityContent;
        /// <summary>
        /// For a mixed set of tank types it holds a text starting with ", ". With no cargo it holds
        /// the full standalone text, and with cargo alone it is null.
        /// </summary>
        public string NavigateDimensionCapacityContent
        {
            get { return _navigateDimensionCapacityContent; }
            set { Set(() => NavigateDimensionCapacityContent, ref _navigateDimensionCapacityContent, value); }
        }
        private bool _isAtPortEnabled;

        /// <summary>
        /// True only for new entries whose parameter allows a port discharge. It is recomputed on
        /// each RefreshAsync.
        /// </summary>
        public bool IsAtPortEnabled
        {
            get { return _isAtPortEnabled; }
            set { Set(() => IsAtPortEnabled, ref _isAtPortEnabled, value); }
        }

        private bool _isAtSeaEnabled;

        /// <summary>
        /// True only for new entries whose parameter allows a sea discharge. It mirrors
        /// IsAtPortEnabled.
        /// </summary>
        public bool IsAtSeaEnabled
        {
            get { return _isAtSeaEnabled; }
            set { Set(() => IsAtSeaEnabled, ref _isAtSeaEnabled, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Created once and then reused. GetVesselHeaderDetail only swaps its VesselId and
        /// refreshes it. NavigateVessel reads the vessel Name and Id from it.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private VesselVoyageResponseViewModel _voyageDetails;
        /// <summary>
        /// Replaced on every voyage load. The old instance is cleaned up after the call returns, so
        /// a null or cancelled response leaves this null.
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        private InternalTransferViewDetailsResponseViewModel _internalTransferDetail;
        /// <summary>
        /// The root model. It exposes WasteDischargeDetailModel, OilRecordModel and
        /// InternalWasteDischargeModel. It is replaced by CreateNewInternalTransferDetail or
        /// GetInternalTransferTemplateDetailsAsync, each of which attaches SaveExecuted and
        /// PropertyChanged handlers that Cleanup removes.
        /// </summary>
        public InternalTransferViewDetailsResponseViewModel InternalTransferDetail
        {
            get { return _internalTransferDetail; }
            set { Set(() => InternalTransferDetail, ref _internalTransferDetail, value); }
        }

        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// The attachment collection. It is created once in InitialiseFileAttachments. Its count
        /// and deleted flags drive the attachment prompt in ExecuteSave and the upload branch in
        /// UploadAttachmentsAsync.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        private SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> _fromtankList;

        /// <summary>
        /// Replaced by a new empty collection at the start of every GetTankDetailsAsync call,
        /// before the request is sent. Bindings therefore see an empty list while tanks load.
        /// </summary>
        public SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> FromTankList
        {
            get { return _fromtankList; }
            set { Set(() => FromTankList, ref _fromtankList, value); }
        }

        private SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> _toTankList;

        /// <summary>
        /// Filled from the same response as FromTankList but with separate view model instances.
        /// </summary>
        public SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> ToTankList
        {
            get { return _toTankList; }
            set { Set(() => ToTankList, ref _toTankList, value); }
        }

        private WasteTankDetailsResponseViewModel _selectedFromTank;

        /// <summary>
        /// The setter calls OnFromTankSelectionChange only when the value actually changes. Setting
        /// it to null triggers the handler, but the model keeps its previous tank values.
        /// </summary>
        public WasteTankDetailsResponseViewModel SelectedFromTank
        {
            get { return _selectedFromTank; }
            set
            {
                if (Set(() => SelectedFromTank, ref _selectedFromTank, value))
                {
                    OnFromTankSelectionChange(SelectedFromTank);
                }
            }
        }

        private WasteTankDetailsResponseViewModel _selectedToTank;

        /// <summary>
        /// Works like SelectedFromTank, but for the destination tank. Its validation applies only
        /// while IsTankDetailVisible is true.
        /// </summary>
        public WasteTankDetailsResponseViewModel SelectedToTank
        {
            get { return _selectedToTank; }
            set
            {
                if (Set(() => SelectedToTank, ref _selectedToTank, value))
                {
                    OnToTankSelectionChange(SelectedToTank);
                }
            }
        }

        private SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> _additionalDetalControlList;

        /// <summary>
        /// One row per additional-detail mapping for this event, ordered by EamSortNo. Each row's
        /// PropertyChanged re-evaluates the Save command. SaveAsync copies each row's Entity into
        /// the saved entity.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> AdditionalDetalControlList
        {
            get { return _additionalDetalControlList; }
            set { Set(() => AdditionalDetalControlList, ref _additionalDetalControlList, value); }
        }

        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;

        /// <summary>
        /// The transfer or disposal codes for the chosen waste type, filtered by port or sea. It is
        /// set to null while being rebuilt, and a null service response leaves it null.
        /// </summary>
        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean
        {
            get { return _transferMethodByBoolean; }
            set { Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value); }
        }

        private OilItemsViewModel _selectedTransferMethod;

        /// <summary>
        /// A user change runs OnSelectedTransferMethod, which clears both tanks and fetches the
        /// code's attributes. Code in this class that must avoid those effects writes
        /// _selectedTransferMethod directly and raises the change by hand.
        /// </summary>
        public OilItemsViewModel SelectedTransferMethod
        {
            get { return _selectedTransferMethod; }
            set
            {
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethod, value))
                {
                    OnSelectedTransferMethod();
                }
            }
        }

        private bool _isTankDetailVisible;

        /// <summary>
        /// True when the selected code's option type is InternalTransfer. It drives the To-tank
        /// validation rules, ValidateToDetails and the quantity label.
        /// </summary>
        public bool IsTankDetailVisible
        {
            get { return _isTankDetailVisible; }
            set { Set(() => IsTankDetailVisible, ref _isTankDetailVisible, value); }
        }

        private List<Lookup> _wasteTypeList;

        /// <summary>
        /// On each load the existing list is emptied in place. It is replaced only when the
        /// response has items. After an empty or cancelled reload it is therefore an empty list,
        /// not null.
        /// </summary>
        public List<Lookup> WasteTypeList
        {
            get { return _wasteTypeList; }
            set { Set(() => WasteTypeList, ref _wasteTypeList, value); }
        }

        private List<string> _previousLocationList;

        /// <summary>
        /// Loaded from the advance-notification location list. It follows the same
        /// clear-then-replace rule as WasteTypeList.
        /// </summary>
        public List<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        private DateTime? _electronicLockDate;

        /// <summary>
        /// The date up to which the electronic logbook is approved. It becomes the start-date
        /// MaxValidDate, and stays null when the service returns no date.
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        private string _cutOffDateMessage;

        /// <summary>
        /// Set together with ElectronicLockDate. Until a lock date is returned it holds no text.
        /// </summary>
        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        private string _transferredQuantityLabel;

        /// <summary>
        /// Holds "Transferred " or "Discharged ", both with a trailing space. Only
        /// UpdateTransferredQuantityLabel sets it.
        /// </summary>
        public string TransferredQuantityLabel
        {
            get { return _transferredQuantityLabel; }
            set { Set(() => TransferredQuantityLabel, ref _transferredQuantityLabel, value); }
        }

        private string _tankDetailNote;

        /// <summary>
        /// Set on each tank load from the names of the requested tank types.
        /// </summary>
        public string TankDetailNote
        {
            get { return _tankDetailNote; }
            set { Set(() => TankDetailNote, ref _tankDetailNote, value); }
        }

        private bool _isFromApprovePopup;

        /// <summary>
        /// Copied from the parameter's IsForApprove flag. When true, ExecuteSave skips the reminder
        /// to submit for approval.
        /// </summary>
        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        private bool _isViewMode;

        /// <summary>
        /// Copied from the parameter. Each additional-detail row receives it, and
        /// CanUpdateAttachment reads it to block attachment add, edit and delete.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        private string _eventHeaderText;


        /// <summary>
        /// Set once per RefreshAsync as the discharge type description followed by " Details".
        /// </summary>
        public string EventHeaderText
        {
            get
            {
                return _eventHeaderText;
            }
            set
            {
                Set(() => EventHeaderText, ref _eventHeaderText, value);
            }
        }

        private bool _isAdditionalDetailVisible;


        /// <summary>
        /// True only when the last additional-detail load returned mappings. Validate checks the
        /// rows only while this is true.
        /// </summary>
        public bool IsAdditionalDetailVisible
        {
            get
            {
                return _isAdditionalDetailVisible;
            }
            set
            {
                Set(() => IsAdditionalDetailVisible, ref _isAdditionalDetailVisible, value);
            }
        }
        #endregion

        #region Commands

        private RelayCommand _navigateVesselDimensionDetailsCommand;
        /// <summary>
        /// Created lazily on first access and has no CanExecute check. It opens the dimensions tab.
        /// </summary>
        public RelayCommand NavigateVesselDimensionDetailsCommand => _navigateVesselDimensionDetailsCommand ??
                                   (_navigateVesselDimensionDetailsCommand = new RelayCommand(NavigateVesselDimensionDetails));

        private RelayCommand _saveCommand;

        /// <summary>
        /// Created lazily with CanExecuteSave. Cleanup drops the cached instance.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanExecuteSave));
            }
        }
        private RelayCommand _navigateVesselDetailsCommand;
        /// <summary>
        /// Created lazily on first access and opens the cargo tab.
        /// </summary>
        public RelayCommand NavigateVesselDetailsCommand => _navigateVesselDetailsCommand ??
                    (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails));
        #endregion

        #region Constructor

        /// <summary>
        /// Passes empty strings and null to the base. The real setup happens in Initialise and
        /// RefreshAsync.
        /// </summary>
        public InternalTransferViewModel() : base(string.Empty, string.Empty, null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Base Methods

        /// <summary>
        /// Only SaveCommand has a CanExecute check, so only it is re-queried. The null-conditional
        /// call covers the case where SaveCommand has not been read yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Any busy count change re-evaluates Save, so Save is disabled during each load or save
        /// and enabled again once all of them finish.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Registers the transfer-code and tank rules. UpdateListTransferMethodByBooleanAsync
        /// removes the transfer-code rule and calls CreateValidations again after each rebuild.
        /// </summary>
        protected override void Initialise()
        {
            CreateValidations();
        }

        /// <summary>
        /// Entry point for each navigation. It sets the modes, link texts and header, cancels
        /// earlier loads, then takes the load path when a discharge id is present and the new-entry
        /// path otherwise.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // A parameter of any other type gives null here, and the method then changes nothing.
            _param = parameter as EnvironmentalManagementParameter;
            if (_param != null && _param.MenuItem != null)
            {
                IsViewMode = _param.IsViewMode;
                IsFromApprovePopup = _param.IsForApprove;
                _vesselId = _param.MenuItem.Identifier;

                // A SharedObject of another type leaves the previous _selectedEventTypeDetails in
                // place.
                if (_param != null && _param.SharedObject != null && _param.SharedObject is EnvironmentLogbookDischargeEventViewModel)
                {
                    _selectedEventTypeDetails = (_param.SharedObject as EnvironmentLogbookDischargeEventViewModel);
                }

                // These are the defaults for a mixed set of tank types, or when no event details
                // are available.
                NavigateDimensionCapacityContent = ", Dimensions & Capacities Tab";
                NavigateVesselDetailsContent = "Vessel Details - Cargo Tab";

                // Content depends on tank types. Cargo alone links only the cargo tab. A set with
                // no cargo links only the dimensions tab. A mixed set keeps both links.
                if (_selectedEventTypeDetails != null && _selectedEventTypeDetails.TankTypeList != null && _selectedEventTypeDetails.TankTypeList.Any(x => x == EnumsHelper.GetKeyValue(TankType.Cargo)) && _selectedEventTypeDetails.TankTypeList.Count() == 1)
                {
                    NavigateVesselDetailsContent = "Vessel Details - Cargo Tab";
                    NavigateDimensionCapacityContent = null;
                }
                else if (_selectedEventTypeDetails != null && _selectedEventTypeDetails.TankTypeList != null && !_selectedEventTypeDetails.TankTypeList.Any(x => x == EnumsHelper.GetKeyValue(TankType.Cargo)))
                {
                    NavigateDimensionCapacityContent = "Vessel Details - Dimensions & Capacities Tab";
                    NavigateVesselDetailsContent = null;
                }

                // For example, a type whose description is "Internal Transfer" gives the header
                // "Internal Transfer Details".
                string eventName = EnumsHelper.GetDescription<EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType>(_param.DischargedType);
                EventHeaderText = string.Format("{0} Details", eventName);

                // Any running load is cancelled first, so results from an earlier parameter cannot
                // land after the new ones.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The load path needs both a vessel id and a discharge id that are not blank. If
                // either is missing, the screen opens as a new entry.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    _isinitialised = true;

                    // A copy has a discharge id, so it loads like an edit but is titled "Copy".
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", eventName);
                    await FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                }
                else
                {
                    // Copy, view and edit titles are set in the other branch. This branch always
                    // says "Add".
                    Title = string.Format("Add {0}", eventName);

                    CreateNewInternalTransferDetail();
                    // Runs before the parallel loads because the new model must exist. It has no
                    // discharge id yet, so no attachments are fetched.
                    InitialiseFileAttachments(_vesselId, InternalTransferDetail.WasteDischargeDetailModel.DischargeId, _param.DischargedType);
                    if (InternalTransferDetail != null && InternalTransferDetail.WasteDischargeDetailModel != null)
                    {
                        // All seven loads share one token and each one swallows cancellation, so
                        // WhenAll completes even when a newer refresh cancels them.
                        // GetOilWasteTypeAsync receives the default method set in
                        // CreateNewInternalTransferDetail.
                        await Task.WhenAll(new Task[]{GetVesselHeaderDetail(_vesselId),
                            GetVoyageDetailsAsync(InternalTransferDetail.WasteDischargeDetailModel.StartDate, token),
                            GetElectronicLogbookLockDateAsync(token),
                            GetAditionalDetaillsAsync(_param.WasteDischargeId, token),
                            GetLocationListAsync(token),
                            GetOilWasteTypeAsync(InternalTransferDetail.WasteDischargeDetailModel.DischargeMethod, token),
                            GetTankDetailsAsync(_param.WasteDischargeId, token) });
                    }
                }
                // Runs after either branch. For a loaded entry, IsNew decides whether the port and
                // sea choices stay editable.
                if (_param != null && InternalTransferDetail != null)
                {
                    // Port and sea can be switched only on new entries. Saved entries keep their
                    // method.
                    IsAtPortEnabled = _param.ApplicableForPort && InternalTransferDetail.IsNew;
                    IsAtSeaEnabled = _param.ApplicableForSea && InternalTransferDetail.IsNew;
                }
            }
        }

        /// <summary>
        /// Combines base.Validate, the root model's own Validate and, when shown, the
        /// additional-detail rows. It also stores the result in _isValidate, which RefreshValidate
        /// later reads.
        /// </summary>
        public override bool Validate()
        {
            _isValidate = true;
            // base.Validate runs a second time after a failure, so rule side effects happen twice.
            // The result is always false in that case.
            if (!base.Validate())
            {
                _isValidate = _isValidate && base.Validate();
            }
            // The model's Validate is called even after an earlier failure, because _isValidate
            // comes last, so its errors still show. A null detail makes the result false. Among
            // the rows below, All stops at the first row that fails.
            _isValidate = InternalTransferDetail != null && InternalTransferDetail.Validate() && _isValidate;
            if (IsAdditionalDetailVisible)
            {
                // Additional details are checked only when some exist for this event. With none,
                // they cannot block saving.
                _isValidate = AdditionalDetalControlList != null && AdditionalDetalControlList.All(x => x.Validate()) && _isValidate;
            }
            return _isValidate;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Requests tanks of the event's tank types, or Cargo alone when none are given. For edit
        /// or view it adds the saved entry as the source. It then fills both tank lists and the
        /// note text.
        /// </summary>
        private async Task GetTankDetailsAsync(string dischargeId, CancellationToken token)
        {
            FromTankList = new SpecialisedObservableCollection<WasteTankDetailsResponseViewModel>(NavigationContext);
            ToTankList = new SpecialisedObservableCollection<WasteTankDetailsResponseViewModel>(NavigationContext);


            // For example, an event with two tank types produces two TankTypeDetailRequest items,
            // one per type id.
            var request = new WasteTankDetailsRequest()
         {
             TankTypes = _selectedEventTypeDetails != null && _selectedEventTypeDetails.TankTypeList != null && _selectedEventTypeDetails.TankTypeList.Any() ? new List<TankTypeDetailRequest>(_selectedEventTypeDetails.TankTypeList.Select(x => new TankTypeDetailRequest { TankTypeId = x })) : new List<TankTypeDetailRequest>() { new TankTypeDetailRequest() { TankTypeId = EnumsHelper.GetKeyValue(TankType.Cargo) } },
             VesselId = _vesselId
         };

            List<WasteTankDetailsResponse> response = null;
            string tanksName = null;
            // This check always passes, because the request above always builds a list.
            if (request.TankTypes != null)
            {
                request.TankTypes.ForEach(item =>
                {
                    // ToString gives the enum member name. The loop appends each name with ", ",
                    // so two types give "A, B, ".
                    tanksName = tanksName + EnumsHelper.GetEnumById<TankType>(item.TankTypeId).ToString() + ", ";
                });
            }

            // Trims the trailing ", ". For example, "Cargo, Slop, " becomes "Cargo, Slop".
            // tanksName is never null here because TankTypes always has at least one item.
            TankDetailNote = string.Format("Following are the list of {0} Tanks.", tanksName.Substring(0, tanksName.Length - 2));
            // When editing or viewing, the request sends the entry id so the service can return
            // tanks for that entry's saved transfer.
            if (_param.IsEditMode || _param.IsViewMode)
            {
                request.SourceId = dischargeId;
                request.SourceType = EnumsHelper.GetKeyValue(InternalDischargeSourceType.Internal);
            }
            // The busy count is added before the call and removed in finally, so it balances on
            // success, cancellation or error. Only OperationCanceledException is caught; any other
            // exception reaches the awaiting caller.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // With a null or empty response both lists stay empty, and the saved-tank restore in
            // GetInternalTransferTemplateDetailsAsync then finds no tanks.
            if (response != null && response.Any())
            {
                _tankList = response;
                // Each list gets its own view models, so selecting in one list does not affect the
                // other.
                FromTankList.AddRange(response.Select(x => new WasteTankDetailsResponseViewModel(x, NavigationContext)));
                ToTankList.AddRange(response.Select(x => new WasteTankDetailsResponseViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Copies the chosen tank's capacity, id and type onto the internal discharge model. A null
        /// item leaves those values unchanged.
        /// </summary>
        private void OnFromTankSelectionChange(WasteTankDetailsResponseViewModel item)
        {
            if (item != null)
            {
                if (InternalTransferDetail != null && InternalTransferDetail.InternalWasteDischargeModel != null)
                {
                    // A tank with no capacity stores 0. For example, TankCapacity null gives
                    // FromTankCapacity 0, and 1200 gives 1200.
                    InternalTransferDetail.InternalWasteDischargeModel.FromTankCapacity = item.TankCapacity.HasValue ? item.TankCapacity.Value : 0;
                    InternalTransferDetail.InternalWasteDischargeModel.FromTankId = item.TankId;
                    // ToTankTypeId is used for both sides. The from type comes from the same
                    // property of the chosen item.
                    InternalTransferDetail.InternalWasteDischargeModel.Entity.FromTankTypeId = item.ToTankTypeId;
                }
            }
        }

        /// <summary>
        /// Mirrors OnFromTankSelectionChange for the destination side, here reading ToTankTypeId
        /// for the to side.
        /// </summary>
        private void OnToTankSelectionChange(WasteTankDetailsResponseViewModel item)
        {
            if (item != null)
            {
                if (InternalTransferDetail != null && InternalTransferDetail.InternalWasteDischargeModel != null)
                {
                    InternalTransferDetail.InternalWasteDischargeModel.ToTankCapacity = item.TankCapacity.HasValue ? item.TankCapacity.Value : 0;
                    InternalTransferDetail.InternalWasteDischargeModel.ToTankId = item.TankId;
                    InternalTransferDetail.InternalWasteDischargeModel.Entity.ToTankTypeId = item.ToTankTypeId;
                }
            }
        }

        /// <summary>
        /// Reuses the existing row collection after cleaning it up, or creates one. It then
        /// requests mappings, turns them into row view models with dirty baselines, and sets
        /// IsAdditionalDetailVisible.
        /// </summary>
        private async Task GetAditionalDetaillsAsync(string dischargeId, CancellationToken token)
        {
            if (AdditionalDetalControlList != null)
            {
                // The existing collection is cleaned up and kept, not replaced, so bindings to
                // AdditionalDetalControlList stay on the same instance.
                AdditionalDetalControlList.Cleanup();
            }
            else
            {
                AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);
            }
            // Edit and view ask for the mappings saved with this entry. A new entry asks by the
            // event type id DischargedTypeId instead.
            EnvironmentAdditionalDetailEventMappingRequest request = new EnvironmentAdditionalDetailEventMappingRequest();
            if (_param.IsEditMode || _param.IsViewMode)
            {
                request.VesselId = _vesselId;
                request.SourceId = dischargeId;
                request.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.Internal);
            }
            else
            {
                request.EntId = _param.DischargedTypeId;
            }

            // A cancelled or empty response hides the section, and Validate then ignores
            // additional details.
            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Only new entries get source type and vessel stamped. Loaded mappings already
                // carry them.
                if (InternalTransferDetail != null && InternalTransferDetail.IsNew)
                {
                    response.ForEach(item =>
                    {
                        item.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.Internal);
                        item.VesselId = _vesselId;
                    });
                }
                // Each row receives the screen's IsViewMode. The sort by EamSortNo fixes the
                // display order, for example rows with 3, 1, 2 are shown as 1, 2, 3.
                AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(x, NavigationContext, false) { IsViewMode = IsViewMode }));
                AdditionalDetalControlList.ToList().ForEach(x =>
                {
                    x.PropertyChanged += AdditionalDetalControlList_PropertyChanged;
                    // The dirty baseline is set after adding, so loaded values do not enable Save.
                    x.SetStartMarkDirty();
                    x.UpdateIsRequired();
                });
                IsAdditionalDetailVisible = true;
            }
            else
            {
                IsAdditionalDetailVisible = false;
            }
        }

        /// <summary>
        /// Loads the location names from the advance-notification list into PreviousLocationList.
        /// </summary>
        private async Task GetLocationListAsync(CancellationToken token)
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

            if (PreviousLocationList != null)
            {
                PreviousLocationList.Clear();
            }

            // A response with no items leaves the cleared list in place rather than null.
            if (response != null && response.Any())
            {
                PreviousLocationList = new List<string>(response);
            }
        }

        /// <summary>
        /// Loads the waste types for the parameter's discharge type and the given method. It may
        /// then pre-select the only one offered.
        /// </summary>
        private async Task GetOilWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest() { DischargeType = _param.DischargedType, Method = dischargeMethod }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The old list is emptied before checking the response, so a cancelled call still
            // clears the choices shown.
            if (WasteTypeList != null)
            {
                WasteTypeList.Clear();
            }

            if (response != null && response.Any())
            {
                WasteTypeList = new List<Lookup>(response);
            }

            // With no saved waste type and exactly one option, that option is chosen
            // automatically.
            if (string.IsNullOrWhiteSpace(InternalTransferDetail.OilRecordModel.WasteTypeCodeId) && WasteTypeList != null && WasteTypeList.Count() == 1)
            {
                InternalTransferDetail.OilRecordModel.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                InternalTransferDetail.OilRecordModel.WasteTypeCode = WasteTypeList.FirstOrDefault().Description;
            }
        }

        /// <summary>
        /// Rebuilds the transfer codes for the current waste type. It filters them by port or sea,
        /// restores the saved code or auto-selects a lone one, updates the label, sets the first
        /// clean baseline for new entries, and re-adds the validations.
        /// </summary>
        private async Task UpdateListTransferMethodByBooleanAsync(CancellationToken token)
        {
            // Removes the old rule before the list is rebuilt, so a momentarily null selection
            // shows no error. CreateValidations at the end restores it.
            RemovePropertyValidation<OilItemsViewModel>(() => SelectedTransferMethod);
            List<OilItems> response = null;
            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                // Setting the collection to null before the await means the view shows no outdated
                // codes while the request runs.
                TransferMethodByBoolean = null;
            }

            // _isinitialised is true only during the first load of a saved entry. At that point
            // the saved method must survive. Any later waste type change clears the selection so a
            // stale code cannot be saved.
            if (!_isinitialised && SelectedTransferMethod != null)
            {
                SelectedTransferMethod = null;
            }
            AddIsBusy();

            try
            {
                // Needs a non-null WasteTypeLookup; both callers check this first. EnoCode is the
                // waste type description, and EnoType is the numeric key of the discharge type.
                response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new GetOilItemSubCodeRequest() { EnoCode = InternalTransferDetail.OilRecordModel.WasteTypeLookup.Description, EnoType = Convert.ToInt32(EnumsHelper.GetKeyValue(_param.DischargedType)) }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, including a cancelled call, leaves the list null, and none of the
            // steps below run.
            if (response != null)
            {
                // Port and sea filters both apply if both flags are set. A code then has to be
                // valid at port and at sea.
                if (InternalTransferDetail.WasteDischargeDetailModel != null && InternalTransferDetail.WasteDischargeDetailModel.IsDischargeAtPort)
                    response = response.Where(x => x.ApplicableAtport).ToList();
                if (InternalTransferDetail.WasteDischargeDetailModel != null && InternalTransferDetail.WasteDischargeDetailModel.IsDischargeAtSea)
                    response = response.Where(x => x.ApplicableAtSea).ToList();

                // For example, a discharge at port drops every code whose ApplicableAtport is
                // false before the view models are built.
                TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));

                if (TransferMethodByBoolean != null && InternalTransferDetail != null && InternalTransferDetail.OilRecordModel != null && InternalTransferDetail.OilRecordModel.WasteTypeSubItemId != null)
                {
                    if (TransferMethodByBoolean.Any(x => x.EnoId == InternalTransferDetail.OilRecordModel.WasteTypeSubItemId))
                    {
                        // Writes the backing field so the OnSelectedTransferMethod side effects do
                        // not run. Those side effects would clear the tanks just restored from the
                        // saved entry.
                        _selectedTransferMethod = TransferMethodByBoolean.Where(x => x.EnoId == InternalTransferDetail.OilRecordModel.WasteTypeSubItemId).FirstOrDefault();
                        RaisePropertyChanged(() => SelectedTransferMethod);// Need to call this in case item is removed and added with the same model(Model equality but not reference equality).
                        IsTankDetailVisible = SelectedTransferMethod.EalIdOptionType == EnumsHelper.GetKeyValue(OilItemOptionType.InternalTransfer);
                        if (InternalTransferDetail.InternalWasteDischargeModel != null)
                        {
                            // The model calls this delegate when it validates, so To-side checks
                            // follow IsTankDetailVisible at that moment.
                            InternalTransferDetail.InternalWasteDischargeModel.ValidateToDetails = new Func<bool>(ValidateToDetails);
                        }
                    }
                }
                else if (TransferMethodByBoolean != null && TransferMethodByBoolean.Count == 1 && SelectedTransferMethod == null)  // Set SelectedTransferMethod when there is only one item.
                {
                    // Auto-selects a lone code through the field as well. This keeps any tanks
                    // already chosen and skips the attribute lookup for the attachment
                    // requirement.
                    _selectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                    RaisePropertyChanged(() => SelectedTransferMethod); // Need to call this in case item is removed and added with the same model(Model equality but not reference equality).
                    IsTankDetailVisible = SelectedTransferMethod.EalIdOptionType == EnumsHelper.GetKeyValue(OilItemOptionType.InternalTransfer);
                    if (InternalTransferDetail.InternalWasteDischargeModel != null)
                    {
                        InternalTransferDetail.InternalWasteDischargeModel.ValidateToDetails = new Func<bool>(ValidateToDetails);
                    }
                }
                UpdateTransferredQuantityLabel();
                // For a new entry, this marks the clean baseline once the code list first loads.
                // Defaults set by the auto-selection then do not count as unsaved edits.
                if (!_isEntityCreated && InternalTransferDetail.IsNew)
                {

                    InternalTransferDetail.SetStartMarkDirty();
                    if (InternalTransferDetail.WasteDischargeDetailModel != null)
                    {
                        InternalTransferDetail.WasteDischargeDetailModel.SetStartMarkDirty();
                    }
                    if (InternalTransferDetail.OilRecordModel != null)
                    {
                        InternalTransferDetail.OilRecordModel.SetStartMarkDirty();
                    }
                    _isEntityCreated = true;
                }

                // After the first list build, later waste type changes are treated as user edits.
                // The validations are added again because the property validation for
                // SelectedTransferMethod was removed at the top of this method.
                _isinitialised = false;
                CreateValidations();
            }
        }

        /// <summary>
        /// Loads a saved entry into a new root model, trims its direction strings, and reselects
        /// the saved tanks from the already-loaded tank lists. On a null response it falls back to
        /// a blank model.
        /// </summary>
        private async Task GetInternalTransferTemplateDetailsAsync(string dischargeId, CancellationToken token)
        {
            InternalTransferViewDetailsResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetInternalTransferTemplateDetails(dischargeId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                if (response.WasteDischargeDetail != null)
                {
                    // Removes padding from the stored direction values, for example "N " becomes
                    // "N". A null value is left as it is.
                    if (response.WasteDischargeDetail.EndLatDirection != null) response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();
                    if (response.WasteDischargeDetail.EndLongDirection != null) response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();
                    if (response.WasteDischargeDetail.StartLatDirection != null) response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();
                    if (response.WasteDischargeDetail.StartLongDirection != null) response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                }
                // Only the root model's handlers are attached here. FetchDataAsync attaches the
                // part-model handlers after loading, so loading does not trigger them.
                InternalTransferDetail = new InternalTransferViewDetailsResponseViewModel(response, NavigationContext, false);
                InternalTransferDetail.SaveExecuted += InternalTransferSaveExecuted;
                InternalTransferDetail.PropertyChanged += OnPropertyChange;
                // The lat/long validation is disabled on loaded entries too, just as on new ones.
                InternalTransferDetail.WasteDischargeDetailModel.ValidateLatitudeLongitude = new Func<bool>(() => { return false; });

                if (InternalTransferDetail.InternalWasteDischarge != null && FromTankList != null && FromTankList.Any())
                {
                    // Setting the property runs OnFromTankSelectionChange, which writes the same
                    // tank back to the model. If no tank matches, FirstOrDefault gives null and
                    // the stored ids stay as they were.
                    SelectedFromTank = FromTankList.Where(x => x.TankId == InternalTransferDetail.InternalWasteDischarge.FromTankId).FirstOrDefault();
                }

                if (InternalTransferDetail.OilRecordModel != null)
                {
                    if (ToTankList != null && ToTankList.Any() && InternalTransferDetail.InternalWasteDischarge != null)
                    {
                        // Restored only when OilRecordModel exists. A missing match leaves
                        // SelectedToTank null, which the To-tank rule reports only while the tank
                        // section is visible.
                        SelectedToTank = ToTankList.Where(x => x.TankId == InternalTransferDetail.InternalWasteDischarge.ToTankId).FirstOrDefault();
                    }
                }
            }
            else
            {
                // A failed or cancelled load gives a blank new model, with new-entry defaults and
                // handlers.
                CreateNewInternalTransferDetail();
            }
        }

        /// <summary>
        /// Points the shared header view model at the vessel and refreshes it. This call takes no
        /// cancellation token.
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
        /// Loads the voyage header for the given date and vessel, replacing VoyageDetails.
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            VesselVoyageRequest request = new VesselVoyageRequest() { SelectedDate = date, VesselId = _vesselId };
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

            // Cleanup runs only after the call returns, so the old details stay visible during the
            // request.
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
        /// Loads the approved electronic logbook lock date for the vessel. For new entries it sets
        /// the start-date limit. With no vessel id it does nothing.
        /// </summary>
        private async Task GetElectronicLogbookLockDateAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail()
                {
                    VesselId = _vesselId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Electronic)
                };
                EnvironmentalLogbookDetail response = null;

                AddIsBusy();
                try
                {
                    // This uses the current token rather than the passed one. The two are the same
                    // unless the token is replaced while this runs.
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A response without a date leaves ElectronicLockDate and CutOffDateMessage as
                // they were.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    // ToLongDateString formats the date using the current culture.
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.",
                        EnumsHelper.GetDescription<EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalManagerLogbookType>(EnvironmentalManagerLogbookType.Electronic), ElectronicLockDate.Value.ToLongDateString());
                }

                if (InternalTransferDetail != null && InternalTransferDetail.WasteDischargeDetailModel != null && InternalTransferDetail.IsNew)
                {
                    // The cut-off applies only to new entries here. FetchDataAsync sets it for
                    // loaded ones after loading. "Cut Off" names the event in the date error
                    // message.
                    InternalTransferDetail.WasteDischargeDetailModel.MaxValidDate = ElectronicLockDate;
                    InternalTransferDetail.WasteDischargeDetailModel.ValidEvent = "Cut Off";
                }
            }
        }

        /// <summary>
        /// Runs after a successful save. With attachments present it needs the saved DischargeId to
        /// upload them, then clears dirty flags, notifies listeners and closes. With no attachments
        /// it skips the upload and the upload message.
        /// </summary>
        private async Task UploadAttachmentsAsync()
        {
            if (Items != null && Items.Any())
            {
                // If attachments exist but the DischargeId is blank, nothing below runs and the
                // screen stays open.
                if (!string.IsNullOrWhiteSpace(InternalTransferDetail.Entity.WasteDischargeDetail.DischargeId))
                {
                    Items.Parameters.SourceId = InternalTransferDetail.Entity.WasteDischargeDetail.DischargeId;
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, InternalTransferDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.Waste);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // Dirty flags are cleared before closing, so leaving the screen raises no
                    // unsaved-changes prompt. This runs even if the upload returned false.
                    ClearAllIsDirty();
                    ClearIsBusy();
                    // A null payload under the "EnvironmentAttachmentUploaded" token works as a
                    // plain signal to any registered listener.
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // Change versus Add tells listeners whether to refresh an existing row or
                    // insert one. A copy counts as Change, as does an entry that was loaded.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(InternalTransferDetail.Entity.WasteDischargeDetail.DischargeId,
                        _param.DischargedType, (!string.IsNullOrWhiteSpace(_param.WasteDischargeId) || IsCopyWaste()) ? ChangeTypes.Change : ChangeTypes.Add));

                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        // The parameter's ParentId is used as the Messenger token, so only the
                        // screen that registered that id receives the new discharge id.
                        Messenger.Default.Send<string>(InternalTransferDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    CloseAfterSave();
                }
            }
            else
            {
                // Without attachments, no "EnvironmentAttachmentUploaded" message is sent. The
                // change message and ParentId message are sent here in the opposite order to the
                // branch above.
                ClearAllIsDirty();
                ClearIsBusy();

                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send<string>(InternalTransferDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                }

                Messenger.Default.Send(new DischargeEntityChangeMessage(InternalTransferDetail.Entity.WasteDischargeDetail.DischargeId,
                        _param.DischargedType, (!string.IsNullOrWhiteSpace(_param.WasteDischargeId) || IsCopyWaste()) ? ChangeTypes.Change : ChangeTypes.Add));

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Decides between a full save and an attachment-only path. Before saving it copies the
        /// selected code, the quantity, the additional details and the tank entity into the model.
        /// </summary>
        private async Task SaveAsync()
        {
            if (_param.CopyDischarge)
            {
                if (InternalTransferDetail.WasteDischargeDetail != null)
                {
                    // Clearing the id makes the copy save as a new entry instead of overwriting
                    // the source discharge.
                    InternalTransferDetail.WasteDischargeDetail.DischargeId = null;
                }
            }
            AddIsBusy();
            try
            {
                // Saves when the entry was loaded or created earlier, when any part model or
                // additional detail is dirty. If a part model is null, this condition is true, so
                // it saves rather than uploading only.
                if (_isEntityCreated || !(InternalTransferDetail == null || InternalTransferDetail.WasteDischargeDetailModel == null || InternalTransferDetail.OilRecordModel == null || InternalTransferDetail.InternalWasteDischargeModel == null || (!InternalTransferDetail.IsDirty && !InternalTransferDetail.WasteDischargeDetailModel.IsDirty && !InternalTransferDetail.OilRecordModel.IsDirty && !InternalTransferDetail.InternalWasteDischargeModel.IsDirty)) || (AdditionalDetalControlList != null && AdditionalDetalControlList.Any(x => x.IsDirty)))
                {
                    if (InternalTransferDetail.WasteDischargeDetail != null)
                    {
                        // The discharge type is always stamped from the parameter, so a loaded
                        // entry is saved under the type this screen was opened for.
                        InternalTransferDetail.WasteDischargeDetail.DischargeType = _param.DischargedType;
                    }

                    if (InternalTransferDetail != null && SelectedTransferMethod != null && InternalTransferDetail.OilRecordModel != null)
                    {
                        InternalTransferDetail.OilRecordModel.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        InternalTransferDetail.OilRecordModel.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                        // The saved oil record quantity always comes from the from-tank's
                        // discharged amount.
                        InternalTransferDetail.OilRecordModel.DischargedQuantity = InternalTransferDetail.InternalWasteDischargeModel.FromDischargeQty;
                    }

                    if (AdditionalDetalControlList != null && InternalTransferDetail.Entity != null)
                    {
                        // The saved detail list is rebuilt from the rows each time. For example,
                        // three rows give exactly three entities, in display order.
                        InternalTransferDetail.Entity.AdditionalDetails = new List<EnvironmentAdditionalDetailEventMappingResponse>();
                        InternalTransferDetail.Entity.AdditionalDetails.AddRange(AdditionalDetalControlList.Select(x => x.Entity));
                    }

                    if (InternalTransferDetail.InternalWasteDischargeModel != null)
                    {
                        // The edited child entity is copied onto the parent before Save, so the
                        // request carries the tank choices.
                        InternalTransferDetail.InternalWasteDischarge = InternalTransferDetail.InternalWasteDischargeModel.Entity;
                    }
                    // Completion continues in InternalTransferSaveExecuted, which the model's
                    // SaveExecuted event calls with the save result.
                    await InternalTransferDetail.Save();
                }
                else
                {
                    // When nothing was saved, only attachments are uploaded. The same
                    // notify-and-close steps as after a save then run here, because
                    // InternalTransferSaveExecuted will not fire.
                    if (!_isEntityCreated)
                    {
                        // In this branch _isEntityCreated is always false, so the check above
                        // always passes. The change type below is Add unless the entry is a copy.
                        // A cancelled upload jumps to the outer catch and skips the close.
                        if (Items != null && Items.Any())
                        {
                            await Items.UploadAttachments(_vesselId, InternalTransferDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.Waste);
                        }
                        ClearAllIsDirty();
                        ClearIsBusy();
                        Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                        Messenger.Default.Send(new DischargeEntityChangeMessage(InternalTransferDetail.Entity.WasteDischargeDetail.DischargeId,
                       _param.DischargedType, (_isEntityCreated || IsCopyWaste()) ? ChangeTypes.Change : ChangeTypes.Add));

                        if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                        {
                            Messenger.Default.Send<string>(InternalTransferDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                        }
                        CloseAfterSave();
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Does nothing unless Validate passes. It may ask about a missing attachment, then shows
        /// the approval reminder unless opened from the approve popup, and finally starts SaveAsync
        /// without awaiting it.
        /// </summary>
        private void ExecuteSave()
        {
            if (Validate())
            {
                // The prompt appears only when the chosen code requires an attachment and every
                // attachment is missing or deleted. Answering "yes" means "save anyway".
                if (AttachmentMandatoryObject != null && Items != null && !Items.Any(x => !x.IsDeleted))
                {
                    // A null or false answer ends here with nothing saved. Only an explicit yes
                    // goes on to the reminder or the save.
                    VMService.DialogService.Confirm("A discharge or service report is expected for this Event.\nSave without adding an attachment?", confirmed =>
                    {
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            // When opened from the approve popup, the reminder to submit for
                            // approval is skipped and the save runs at once.
                            if (!IsFromApprovePopup)
                            {
                                // The save starts only when this reminder is closed with OK.
                                // Cancel discards the save.
                                var dialog = new DialogParameters
                                {
                                    OkButtonContent = "OK",
                                    CancelButtonContent = "Cancel",
                                    Content = "The event should be submitted for approval once complete.",
                                    Closed = (validuser) =>
                                    {
                                        if (validuser.HasValue && validuser.Value)
                                        {
                                            // The task is not awaited; the dialog callback returns
                                            // at once while the save continues.
                                            Task t = SaveAsync();
                                        }
                                    }
                                };
                                VMService.DialogService.Confirm(dialog);
                            }
                            else
                            {
                                Task t = SaveAsync();
                            }
                        }
                    });
                }
                else
                {
                    // This path is reached when no attachment is required or at least one live
                    // attachment exists. It gives the same reminder-then-save flow without the
                    // attachment question.
                    if (!IsFromApprovePopup)
                    {
                        var dialog = new DialogParameters
                        {
                            OkButtonContent = "OK",
                            CancelButtonContent = "Cancel",
                            Content = "The event should be submitted for approval once complete.",
                            Closed = (validuser) =>
                            {
                                if (validuser.HasValue && validuser.Value)
                                {
                                    Task t = SaveAsync();
                                }
                            }
                        };
                        VMService.DialogService.Confirm(dialog);
                    }
                    else
                    {
                        Task t = SaveAsync();
                    }
                }
            }
        }

        private bool CanExecuteSave()
        {
            // Save is enabled only when the screen has unsaved changes and no load or save is in
            // progress. OnIsBusyChanged calls RaiseCommandChanges so this is checked again.
            return !IsBusy && NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Opens the vessel's cargo tab, matching NavigateVesselDetailsContent.
        /// </summary>
        private void NavigateVesselDetails()
        {
            NavigateVessel(false, true);
        }

        /// <summary>
        /// Does nothing until the header has loaded a vessel with both a Name and an Id.
        /// VesselDetail itself is read without a null check.
        /// </summary>
        private void NavigateVessel(bool dimensionTab, bool cargoTab)
        {
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, dimensionTab, cargoTab);
            }
        }

        /// <summary>
        /// Opens the dimensions tab, matching NavigateDimensionCapacityContent.
        /// </summary>
        private void NavigateVesselDimensionDetails()
        {
            NavigateVessel(true, false);
        }

        /// <summary>
        /// Reacts to a user change of code. It writes the change to the model once the entity
        /// exists, resets and recomputes the tank section, updates the label, and starts the
        /// attachment-requirement lookup.
        /// </summary>
        private void OnSelectedTransferMethod()
        {
            // Before the entity exists, the code is written to the model only at SaveAsync. After
            // that, each change is mirrored at once, including clearing it to null.
            if (SelectedTransferMethod != null && InternalTransferDetail != null && InternalTransferDetail.OilRecordModel != null && _isEntityCreated)
            {
                InternalTransferDetail.OilRecordModel.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                InternalTransferDetail.OilRecordModel.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
            }
            else if (_isEntityCreated && InternalTransferDetail != null && InternalTransferDetail.OilRecordModel != null)
            {
                InternalTransferDetail.OilRecordModel.WasteTypeSubItemId = null;
                InternalTransferDetail.OilRecordModel.WasteTypeSubItemOptionType = null;
            }
            // Reset first, so a null selection leaves the tank section hidden. The value is
            // recomputed below only when a code is selected.
            IsTankDetailVisible = false;
            // A new code can change which tanks apply, so both tank selections are cleared. The
            // setters skip null items, so the model keeps its old tank ids until a tank is chosen.
            SelectedFromTank = null;
            SelectedToTank = null;
            if (SelectedTransferMethod != null)
            {
                IsTankDetailVisible = SelectedTransferMethod.EalIdOptionType == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.OilItemOptionType.InternalTransfer);
                InternalTransferDetail.InternalWasteDischargeModel.ValidateToDetails = new Func<bool>(ValidateToDetails);
            }
            UpdateTransferredQuantityLabel();

            // Fire-and-forget. This decides whether an attachment becomes mandatory. A null enoId
            // clears the requirement without any service call.
            Task t = GetAttributesByItemCodeIdAsync(SelectedTransferMethod != null ? SelectedTransferMethod.EnoId : null, GetCurrentCancellationToken());
        }

        /// <summary>
        /// Fetches the attributes of a code and keeps the one marking an attachment as required. A
        /// blank id or cancelled call gives null data, so the method finishes at once with
        /// AttachmentMandatoryObject null.
        /// </summary>
        private async Task GetAttributesByItemCodeIdAsync(string enoId, CancellationToken cancellationToken)
        {
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> data = null;
            if (!string.IsNullOrWhiteSpace(enoId))
            {
                AddIsBusy();
                try
                {
                    data = await VMService.DataService.VesselEnvManService.GetAttributesByItemCodeId(enoId, cancellationToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            // For example, a list that has one lookup with the AttachmentRequired code and a
            // LongDescription of the Yes key makes that lookup the value. Any other list gives
            // null.
            AttachmentMandatoryObject = data != null ? data.FirstOrDefault(x => x.LookupCode == EnumsHelper.GetKeyValue(EnvironmentAttributeLookup.AttachmentRequired) && x.LongDescription == EnumsHelper.GetKeyValue(EnvironmentAttachmentMandatoryType.Yes)) : null;
        }

        /// <summary>
        /// Called after each change to IsTankDetailVisible in the code-selection paths, so the
        /// label matches the tank section.
        /// </summary>
        private void UpdateTransferredQuantityLabel()
        {
            if (IsTankDetailVisible)
            {
                TransferredQuantityLabel = "Transferred ";
            }
            else
            {
                TransferredQuantityLabel = "Discharged ";
            }
        }

        /// <summary>
        /// Passed as a delegate and not as a value, so each model validation reads the current
        /// IsTankDetailVisible.
        /// </summary>
        private bool ValidateToDetails()
        {
            // Checks To-side details only when the code is a tank-to-tank transfer.
            return IsTankDetailVisible;
        }

        /// <summary>
        /// Any change in an additional-detail row re-queries Save, because the row may now be
        /// dirty.
        /// </summary>
        private void AdditionalDetalControlList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #region Add Methods

        /// <summary>
        /// True only when a parameter exists and asks for a copy. A missing parameter counts as not
        /// a copy.
        /// </summary>
        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// Clears dirty state on the root model, its three part models, the additional-detail rows
        /// and their collection, the attachments, and finally this view model itself. This keeps
        /// Save disabled and lets the screen close without an unsaved-changes state.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (InternalTransferDetail != null)
            {
                InternalTransferDetail.ClearIsDirty();
                if (InternalTransferDetail.WasteDischargeDetailModel != null)
                {
                    InternalTransferDetail.WasteDischargeDetailModel.ClearIsDirty();
                }
                if (InternalTransferDetail.OilRecordModel != null)
                {
                    InternalTransferDetail.OilRecordModel.ClearIsDirty();
                }
                if (AdditionalDetalControlList != null)
                {
                    AdditionalDetalControlList.ToList().ForEach(x => x.ClearIsDirty());
                    AdditionalDetalControlList.ClearIsDirty();
                }
                if (InternalTransferDetail.InternalWasteDischargeModel != null)
                {
                    InternalTransferDetail.InternalWasteDischargeModel.ClearIsDirty();
                }
            }
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            ClearIsDirty();
        }

        /// <summary>
        /// A false result or a missing entity does nothing, so the screen stays open with its
        /// edits.
        /// </summary>
        private void InternalTransferSaveExecuted(object sender, EventArgs<bool> e)
        {
            // Attachments are uploaded only after a successful save. They need the DischargeId the
            // server assigned.
            if (e.Data && InternalTransferDetail != null && InternalTransferDetail.Entity != null && InternalTransferDetail.Entity.WasteDischargeDetail != null)
            {
                Task t = UploadAttachmentsAsync();
            }
        }

        /// <summary>
        /// Builds a blank model with current-minute start time, vessel, type and default method. It
        /// attaches all handlers at once and marks clean baselines so the defaults do not count as
        /// edits.
        /// </summary>
        private void CreateNewInternalTransferDetail()
        {
            DateTime now = DateTime.Now;

            InternalTransferDetail = new InternalTransferViewDetailsResponseViewModel(NavigationContext, false);
            InternalTransferDetail.SaveExecuted += InternalTransferSaveExecuted;
            InternalTransferDetail.PropertyChanged += OnPropertyChange;

            if (InternalTransferDetail.WasteDischargeDetailModel != null)
            {
                // Seconds are dropped so the start time matches minute-precision input. For
                // example, 10:42:37 becomes 10:42:00.
                InternalTransferDetail.WasteDischargeDetailModel.StartDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0); //Remove seconds part
                InternalTransferDetail.WasteDischargeDetailModel.VesselId = _vesselId;
                // Stores the numeric key of the parameter's discharge type as EnhType.
                InternalTransferDetail.WasteDischargeDetailModel.EnhType = Convert.ToInt32(EnumsHelper.GetKeyValue(_param.DischargedType));
                // A new entry defaults to at sea whenever sea applies; otherwise it is at port.
                InternalTransferDetail.WasteDischargeDetailModel.DischargeMethod = _param.ApplicableForSea ? DischargeMethod.AtSea : DischargeMethod.AtPort;
                // Latitude and longitude validation is switched off for internal transfers.
                InternalTransferDetail.WasteDischargeDetailModel.ValidateLatitudeLongitude = new Func<bool>(() => { return false; });
                InternalTransferDetail.WasteDischargeDetailModel.PropertyChanged += OnPropertyChange;
                // From now on, a date change reloads voyage details and a method change resets
                // quantities and reloads waste types.
                InternalTransferDetail.WasteDischargeDetailModel.StartOnlyDateChange += FetchVoyageDetails;
                InternalTransferDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged += OnDischrageMethodChanged;
                InternalTransferDetail.WasteDischargeDetailModel.SetStartMarkDirty();
            }


            if (InternalTransferDetail.OilRecordModel != null)
            {
                InternalTransferDetail.OilRecordModel.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                InternalTransferDetail.OilRecordModel.PropertyChanged += OnPropertyChange;
            }

            if (InternalTransferDetail.InternalWasteDischargeModel != null)
            {
                // Registers the internal-transfer rules on the tank model before its handlers and
                // baseline are set.
                InternalTransferDetail.InternalWasteDischargeModel.AddValidationForInternalTransfer();
                InternalTransferDetail.InternalWasteDischargeModel.FromFinalQty = null;
                InternalTransferDetail.InternalWasteDischargeModel.PropertyChanged += OnPropertyChange;
                InternalTransferDetail.InternalWasteDischargeModel.SetStartMarkDirty();
            }
            InternalTransferDetail.SetStartMarkDirty();
        }

        /// <summary>
        /// Handler for the start date changing. It reloads voyage details for the new date.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (InternalTransferDetail != null && InternalTransferDetail.WasteDischargeDetailModel != null)
            {
                // Only the newest date change fetches voyage data. This also cancels other loads
                // that share the token.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                Task t = GetVoyageDetailsAsync(InternalTransferDetail.WasteDischargeDetailModel.StartDate, token);
            }
        }

        /// <summary>
        /// Handler for the waste type changing. It starts the code-list rebuild without awaiting
        /// it, using the current token.
        /// </summary>
        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            if (InternalTransferDetail != null && InternalTransferDetail.OilRecordModel != null && InternalTransferDetail.OilRecordModel.WasteTypeLookup != null)
            {
                // Rebuilds the code list only when a waste type is chosen. Validation refreshes in
                // every case.
                Task t = UpdateListTransferMethodByBooleanAsync(GetCurrentCancellationToken());
            }
            RefreshValidate();
        }

        private void RefreshValidate()
        {
            // Revalidates only after a first save attempt, so errors do not appear before the user
            // tries to save.
            if (InternalTransferDetail != null && _isValidate)
            {
                InternalTransferDetail.Validate();
            }
        }

        /// <summary>
        /// Loads a saved entry in stages. First the lock date and tank lists, then the entry with
        /// header, locations and details, then attachments, voyage and waste types, and finally the
        /// saved code list. After that it sets the cut-off, clean baselines and part-model
        /// handlers.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                await Task.WhenAll(new Task[] { GetElectronicLogbookLockDateAsync(token), GetTankDetailsAsync(_param.WasteDischargeId, token) });
                // Runs only after the lock date and tank lists have loaded, because selecting the
                // saved From and To tanks needs FromTankList and ToTankList filled. Running both
                // batches together would leave SelectedFromTank and SelectedToTank null on edit.
                await Task.WhenAll(new Task[] { GetInternalTransferTemplateDetailsAsync(dischargeId, token), GetVesselHeaderDetail(vesselId), GetLocationListAsync(token), GetAditionalDetaillsAsync(_param.WasteDischargeId, token) });
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (InternalTransferDetail != null && InternalTransferDetail.WasteDischargeDetailModel != null)
            {
                // Runs once the loaded DischargeId is known. For a copy, attachments keep no
                // SourceId and are not refreshed, so the source entry's files are not shown.
                InitialiseFileAttachments(_vesselId, InternalTransferDetail.WasteDischargeDetailModel.DischargeId, _param.DischargedType);
                AddIsBusy();
                try
                {
                    await Task.WhenAll(new Task[] { GetVoyageDetailsAsync(InternalTransferDetail.WasteDischargeDetailModel.StartDate, token), GetOilWasteTypeAsync(InternalTransferDetail.WasteDischargeDetailModel.DischargeMethod, token) });
                    // Needs WasteTypeList from the batch above. If GetOilWasteTypeAsync got an
                    // empty or failed response, WasteTypeList may be null here, and these steps
                    // are then skipped.
                    if (WasteTypeList != null)
                    {
                        // Matches the saved WasteTypeCodeId against each Identifier. No match
                        // gives null, and the code list is then not loaded.
                        InternalTransferDetail.OilRecordModel.WasteTypeLookup = WasteTypeList.FirstOrDefault(obj => obj.Identifier == InternalTransferDetail.OilRecordModel.WasteTypeCodeId);
                        // Runs after WasteTypeLookup is set, because the sub-code request reads
                        // WasteTypeLookup.Description; a saved waste type missing from the list
                        // skips it. The saved transfer method can only be reselected once that
                        // list exists.
                        if (InternalTransferDetail.OilRecordModel.WasteTypeLookup != null)
                        {
                            await UpdateListTransferMethodByBooleanAsync(token);
                        }
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                    // The finally block runs after cancellation as well, so a loaded entry always
                    // gets its cut-off, baselines and handlers.
                    if (InternalTransferDetail != null)
                    {
                        if (InternalTransferDetail != null && InternalTransferDetail.WasteDischargeDetailModel != null)
                        {
                            InternalTransferDetail.WasteDischargeDetailModel.MaxValidDate = ElectronicLockDate;
                            InternalTransferDetail.WasteDischargeDetailModel.ValidEvent = "Cut Off";
                        }
                        // Dirty tracking starts from the loaded values. Changes made while loading
                        // do not count as user edits, so CanExecuteSave stays false until the user
                        // edits something.
                        InternalTransferDetail.SetStartMarkDirty();
                        if (InternalTransferDetail.WasteDischargeDetailModel != null)
                        {
                            // Handlers are attached only now, after loading. Attached earlier, the
                            // loaded StartDate and DischargeMethod would refetch voyage data and
                            // clear the tank quantities.
                            InternalTransferDetail.WasteDischargeDetailModel.StartOnlyDateChange += FetchVoyageDetails;
                            InternalTransferDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged += OnDischrageMethodChanged;
                            InternalTransferDetail.WasteDischargeDetailModel.PropertyChanged += OnPropertyChange;
                            InternalTransferDetail.WasteDischargeDetailModel.SetStartMarkDirty();
                        }
                        if (InternalTransferDetail.OilRecordModel != null)
                        {
                            InternalTransferDetail.OilRecordModel.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                            InternalTransferDetail.OilRecordModel.PropertyChanged += OnPropertyChange;
                            InternalTransferDetail.OilRecordModel.SetStartMarkDirty();
                        }
                        if (InternalTransferDetail.InternalWasteDischargeModel != null)
                        {
                            InternalTransferDetail.InternalWasteDischargeModel.PropertyChanged += OnPropertyChange;
                            InternalTransferDetail.InternalWasteDischargeModel.SetStartMarkDirty();
                        }
                    }
                }
            }
            // Set last, so the handlers that check _isEntityCreated (OnSelectedTransferMethod, the
            // save branch) treat the entry as existing only after loading ends. SaveAsync also
            // treats a set flag as "always save".
            _isEntityCreated = true;
        }

        /// <summary>
        /// Handler for a change between port and sea. It clears berth, receiver and all tank
        /// quantities, then reloads waste types under a fresh token.
        /// </summary>
        private void OnDischrageMethodChanged()
        {
            if (InternalTransferDetail.OilRecordModel != null)
            {
                // Berth and receiver are cleared here so that values entered under the previous
                // method do not carry over.
                InternalTransferDetail.OilRecordModel.BerthName = null;
            }
            if (InternalTransferDetail.WasteDischargeDetailModel != null)
            {
                InternalTransferDetail.WasteDischargeDetailModel.Receiver = null;
            }

            if (InternalTransferDetail.InternalWasteDischargeModel != null)
            {
                // A method change resets all tank quantities and the berth and receiver. The waste
                // types are then reloaded for the new method.
                InternalTransferDetail.InternalWasteDischargeModel.FromInitialQty = null;
                InternalTransferDetail.InternalWasteDischargeModel.FromFinalQty = null;
                InternalTransferDetail.InternalWasteDischargeModel.ToInitialQty = null;
                InternalTransferDetail.InternalWasteDischargeModel.ToFinalQty = null;
                InternalTransferDetail.InternalWasteDischargeModel.FromDischargeQty = null;
            }
            // Cancels pending loads tied to the old method, so an older waste type list cannot
            // overwrite the new one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            Task t = GetOilWasteTypeAsync(InternalTransferDetail.WasteDischargeDetailModel.DischargeMethod, token);
        }

        /// <summary>
        /// Shared handler for root and part-model property changes. It only re-queries Save.
        /// </summary>
        private void OnPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Registers three rules. The transfer code must be set. A From tank is always required. A
        /// To tank is required only while the tank section shows, and then it must differ from the
        /// From tank.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation<OilItemsViewModel>(() => SelectedTransferMethod, () => SelectedTransferMethod == null ? "Transfer or disposal code cannot be blank" : string.Empty);
            // For example, with the section visible and both tanks having TankId T1, both the From
            // and To properties report a same-tank error. With the section hidden, the same pair
            // passes.
            AddPropertyValidation<WasteTankDetailsResponseViewModel>(() => SelectedFromTank, () =>
            {
                if (SelectedFromTank == null)
                {
                    return "From tank cannot be blank.";
                }
                else if (IsTankDetailVisible && SelectedToTank != null && SelectedFromTank.TankId == SelectedToTank.TankId)
                {
                    return "From tank and to tank cannot be same";
                }
                return string.Empty;
            });

            AddPropertyValidation<WasteTankDetailsResponseViewModel>(() => SelectedToTank, () =>
            {
                if (IsTankDetailVisible && SelectedToTank == null)
                {
                    return "To tank cannot be blank.";
                }
                else if (IsTankDetailVisible && SelectedFromTank != null && SelectedFromTank.TankId == SelectedToTank.TankId)
                {
                    return "To tank and from tank cannot be same";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Creates the attachment collection on first call only, with add, edit and delete allowed
        /// outside view mode. It refreshes the collection when a saved, non-copied discharge id is
        /// given.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType type)
        {
            if (Items == null && _param != null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.VesselEnvironmentDischargedwaste,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    IsAuditLog = true,
                    CanEditFunc = CanUpdateAttachment,
                    Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.Waste,
                    EtxId = "GLAS00000083"
                });
                // Adding or removing an attachment re-queries Save, since the collection state
                // changes.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // A new entry has no discharge id, and a copy must not show the source's files, so
            // both skip the refresh.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// The collection uses this for add, edit and delete, so view mode blocks all three.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }
        #endregion


        #endregion

        #region Override Methods
        /// <summary>
        /// Detaches the handlers this class attached, cleans up and drops the owned view models and
        /// lists, and clears the cached Save command before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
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

            if (InternalTransferDetail != null)
            {
                InternalTransferDetail.SaveExecuted -= InternalTransferSaveExecuted;
                InternalTransferDetail.PropertyChanged -= OnPropertyChange;
                if (InternalTransferDetail.WasteDischargeDetailModel != null)
                {
                    InternalTransferDetail.WasteDischargeDetailModel.PropertyChanged -= OnPropertyChange;
                    InternalTransferDetail.WasteDischargeDetailModel.StartOnlyDateChange -= FetchVoyageDetails;
                    InternalTransferDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged -= OnDischrageMethodChanged;
                }
                if (InternalTransferDetail.OilRecordModel != null)
                {
                    InternalTransferDetail.OilRecordModel.WasteTypeCodeChanged -= OnWasteTypeCodeChanged;
                    InternalTransferDetail.OilRecordModel.PropertyChanged -= OnPropertyChange;
                }
                if (InternalTransferDetail.InternalWasteDischargeModel != null)
                {
                    InternalTransferDetail.InternalWasteDischargeModel.PropertyChanged -= OnPropertyChange;
                }
                InternalTransferDetail.Cleanup();
                InternalTransferDetail = null;
            }
            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }
            if (AdditionalDetalControlList != null)
            {
                AdditionalDetalControlList.ToList().ForEach(x =>
                {
                    x.PropertyChanged -= AdditionalDetalControlList_PropertyChanged;
                });
                AdditionalDetalControlList.Cleanup();
                AdditionalDetalControlList = null;
            }

            if (PreviousLocationList != null)
            {
                PreviousLocationList.Clear();
                PreviousLocationList = null;
            }
            if (WasteTypeList != null)
            {
                WasteTypeList.Clear();
                WasteTypeList = null;
            }
            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }
            if (SelectedTransferMethod != null)
            {
                // The selection is cleaned up here, even though the list holding it was only
                // cleared above.
                SelectedTransferMethod.Cleanup();
                SelectedTransferMethod = null;
            }

            if (FromTankList != null)
            {
                FromTankList.Cleanup();
                FromTankList = null;
            }

            if (ToTankList != null)
            {
                ToTankList.Cleanup();
                ToTankList = null;
            }

            // If a transfer method was set, nulling it above already ran OnSelectedTransferMethod,
            // which set both tank selections to null before this point.
            if (SelectedFromTank != null)
            {
                SelectedFromTank.Cleanup();
                SelectedFromTank = null;
            }
            if (SelectedToTank != null)
            {
                SelectedToTank.Cleanup();
                SelectedToTank = null;
            }
            // Dropped so a later SaveCommand access builds a fresh command instead of one bound to
            // cleaned-up state.
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
