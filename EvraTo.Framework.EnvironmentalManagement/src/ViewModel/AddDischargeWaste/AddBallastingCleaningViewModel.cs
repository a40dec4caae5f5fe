/*
 * Drives the add, edit, view and copy screen for a ballasting and cleaning discharge entry.
 * Refresh reads an EnvironmentalManagementParameter and either builds a blank detail and starts
 * its lookups, or loads a saved entry through FetchDataAsync, which awaits the logbook lock date
 * and then runs batches of concurrent service calls that share one cancellation token. The
 * _isinitialised flag marks the load phase: while it is true, discharge method and waste type
 * changes keep loaded values, and UpdateListTransferMethodByBoolean clears it once the transfer
 * code list arrives. Handlers attached to the detail parts route their changes into command
 * refreshes and dependent-field resets, and Cleanup detaches them. A save runs Validate, an
 * optional confirmation, SaveAsync, then the detail's SaveExecuted event and UploadAttachments,
 * which sends messenger notifications and closes the screen.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselENVMAN;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// Busy counting, property validation, dirty tracking and the shared cancellation token used
    /// below are reached through AddIsBusy, AddPropertyValidation, ClearIsDirty and the
    /// CancelationToken helpers, which this class does not define.
    /// </summary>
    public class AddBallastingCleaningViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Set true in Refresh only when an existing entry is opened, and set back to false by
        /// UpdateListTransferMethodByBoolean once a transfer code response arrives. While it is
        /// true, OnDischargeMethodChange, RefreshDischargeDetails and
        /// UpdateListTransferMethodByBoolean keep the loaded values instead of clearing them. A new
        /// entry never sets it.
        /// </summary>
        private bool _isinitialised = false;

        /// <summary>
        /// Parameter from the most recent Refresh, or null when that parameter had another type.
        /// SaveAsync, InitialiseFileAttachments and FetchDataAsync read members of it without a
        /// null check, so they rely on Refresh having received a valid parameter.
        /// </summary>
        private EnvironmentalManagementParameter _param;

        /// <summary>
        /// Menu item identifier from the parameter; used in the tank, voyage, lock date, header and
        /// attachment requests.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Set once, in UpdateListTransferMethodByBoolean, for a new detail after its dirty
        /// baseline is reset. SaveAsync then saves even when no part is dirty, and the change
        /// messages report Added instead of Updated.
        /// </summary>
        private bool _isEntityCreated;

        /// <summary>
        /// Holds the result of the last Validate call and is false before the first one.
        /// RefreshValidate and RefreshValidateForTransferMethodChange act only while it is true, so
        /// these re-checks follow a passing validation and not a failing one.
        /// </summary>
        private bool _isValidate;

        private string _cutOffDateMessage;

        private DateTime? _electronicLockDate;

        private bool _isViewMode;

        /// <summary>
        /// Read-only flag for the cleaning fields. It is recomputed from IsTankCleaned and
        /// IsViewMode in CreateNewMachineryDischargeDetail, in OnTankCleaned and at the end of
        /// FetchDataAsync.
        /// </summary>
        private bool _isCleaningViewMode;

        private bool _isAutoApproval;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private VesselVoyageResponseViewModel _voyageDetails;

        private List<string> _previousLocationList;

        private List<Lookup> _wasteTypeList;

        /// <summary>
        /// Transfer or disposal codes for the current waste type. UpdateListTransferMethodByBoolean
        /// replaces it with a new collection each time and leaves it null while the request is
        /// pending or after a cancelled request.
        /// </summary>
        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;

        private OilItemsViewModel _selectedTransferMethodMethod;

        /// <summary>
        /// For a new entry, filled with the vessel's tank list by GetBallastTanksAsync. For a
        /// loaded entry, filled from the saved entity's BallastTankDetail. On both paths a row
        /// without a quantity starts flagged IsDeleted.
        /// </summary>
        private SpecialisedObservableCollection<BallastTankDetailResponseViewModel> _ballastTankDetails;

        private RelayCommand _navigateVesselDetailsCommand;

        private RelayCommand _navigateVesselDiDetailsCommand;

        /// <summary>
        /// Slop tanks requested with the discharge id. Validate does not check these rows, and
        /// SaveAsync does not copy them into the entity.
        /// </summary>
        private SpecialisedObservableCollection<BallastTankDetailResponseViewModel> _cleaningTankDetails;

        private SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> _methodAppliedList;

        private List<string> _latitudeDirectionList;

        private List<string> _longitudeDirectionList;

        private BallastingCleaningFuelTankDetailViewModel _ballastingDetail;

        private DocumentDetailCollectionViewModel _items;

        private string _transferLabel;

        /// <summary>
        /// When true, SaveBallastingDischarge calls SaveAsync at once, without the approval
        /// reminder dialog.
        /// </summary>
        private bool _isFromApprovePopup;

        private RelayCommand _saveCommand;

        private RelayCommand _copyBallastLatLongCommand;

        private RelayCommand _copyCleaningLatLongCommand;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Built by GetElectronicLogbookLockDate from the lock date; it stays null when the service
        /// returns no lock date.
        /// </summary>
        public string CutOffDateMessage { get => _cutOffDateMessage; set => Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }

        public DateTime? ElectronicLockDate { get => _electronicLockDate; set => Set(() => ElectronicLockDate, ref _electronicLockDate, value); }

        /// <summary>
        /// Taken from the parameter. It blocks attachment add, edit and delete through
        /// CanUpdateAttachment and forces IsCleaningViewMode to true.
        /// </summary>
        public bool IsViewMode { get => _isViewMode; set => Set(() => IsViewMode, ref _isViewMode, value); }

        public bool IsCleaningViewMode { get => _isCleaningViewMode; set => Set(() => IsCleaningViewMode, ref _isCleaningViewMode, value); }

        public bool IsAutoApproval { get => _isAutoApproval; set => Set(() => IsAutoApproval, ref _isAutoApproval, value); }

        public VesselHeaderDetailViewModel VesselHeaderDetail { get => _vesselHeaderDetail; set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }

        public VesselVoyageResponseViewModel VoyageDetails { get => _voyageDetails; set => Set(() => VoyageDetails, ref _voyageDetails, value); }

        /// <summary>
        /// Filled by SetLocationListAsync. An empty or cancelled response leaves the list cleared
        /// but not null.
        /// </summary>
        public List<string> PreviousLocationList { get => _previousLocationList; set => Set(() => PreviousLocationList, ref _previousLocationList, value); }

        /// <summary>
        /// Replaced rather than edited in place by SetOilWasteTypeAsync and
        /// OnDischargeMethodChange. FetchDataAsync matches the stored waste type id against it by
        /// Identifier.
        /// </summary>
        public List<Lookup> WasteTypeList { get => _wasteTypeList; set => Set(() => WasteTypeList, ref _wasteTypeList, value); }

        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean { get => _transferMethodByBoolean; set => Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value); }

        /// <summary>
        /// Chosen transfer or disposal code. SaveAsync copies its EnoId and EalIdOptionType into
        /// the oil record, and CreateValidations registers a blank check for it.
        /// </summary>
        public OilItemsViewModel SelectedTransferMethod
        {
            get => _selectedTransferMethodMethod;
            set
            {
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethodMethod, value))
                {
                    OnSelectedTransferMethod();
                }
            }
        }

        public SpecialisedObservableCollection<BallastTankDetailResponseViewModel> BallastTankDetails { get => _ballastTankDetails; set => Set(() => BallastTankDetails, ref _ballastTankDetails, value); }

        /// <summary>
        /// Commands are created lazily on first access and then reused, so each binding gets the
        /// same instance.
        /// </summary>
        public RelayCommand NavigateVesselDetailsCommand
        {
            get
            {
                return _navigateVesselDetailsCommand
                    ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails));
            }
        }

        public RelayCommand NavigateVesselDiDetailsCommand
        {
            get
            {
                return _navigateVesselDiDetailsCommand
                    ?? (_navigateVesselDiDetailsCommand = new RelayCommand(NavigateVesselDiDetails));
            }
        }

        public SpecialisedObservableCollection<BallastTankDetailResponseViewModel> CleaningTankDetails { get => _cleaningTankDetails; set => Set(() => CleaningTankDetails, ref _cleaningTankDetails, value); }

        public SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> MethodAppliedList { get => _methodAppliedList; set => Set(() => MethodAppliedList, ref _methodAppliedList, value); }

        public List<string> LatitudeDirectionList { get => _latitudeDirectionList; set => Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }

        public List<string> LongitudeDirectionList { get => _longitudeDirectionList; set => Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }

        private bool IsWasteTypeCodeNotNull => BallastingDetail != null && BallastingDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(BallastingDetail.OilRecordDetail.WasteTypeCode);

        /// <summary>
        /// Root of the entry. Its WasteDischarge, OilRecordDetail and InternalWasteDetail parts
        /// each carry their own busy, dirty and validation state, which CanClose, SaveAsync and
        /// ClearAllIsDirty combine. The root is replaced as a whole when an entry loads.
        /// </summary>
        public BallastingCleaningFuelTankDetailViewModel BallastingDetail { get => _ballastingDetail; set => Set(() => BallastingDetail, ref _ballastingDetail, value); }

        public DocumentDetailCollectionViewModel Items { get => _items; set => Set(() => Items, ref _items, value); }

        /// <summary>
        /// Set only by setTransferLabel.
        /// </summary>
        public string TransferLabel { get => _transferLabel; set => Set(() => TransferLabel, ref _transferLabel, value); }

        public bool IsFromApprovePopup { get => _isFromApprovePopup; set => Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }

        /// <summary>
        /// Enabled by CanSaveBallastingDischarge. RaiseCommandChanges re-queries it on busy
        /// changes, detail property changes, tank changes and attachment collection changes.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(SaveBallastingDischarge, CanSaveBallastingDischarge));
            }
        }

        public RelayCommand CopyBallastLatLongCommand
        {
            get
            {
                return _copyBallastLatLongCommand
                    ?? (_copyBallastLatLongCommand = new RelayCommand(CopyBallastLatLong));
            }
        }

        public RelayCommand CopyCleaningLatLongCommand
        {
            get
            {
                return _copyCleaningLatLongCommand
                    ?? (_copyCleaningLatLongCommand = new RelayCommand(CopyCleaningLatLong));
            }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Passes an empty title, an empty key and an empty icon to the base; Refresh sets Title
        /// later.
        /// </summary>
        public AddBallastingCleaningViewModel()
            : base(string.Empty, string.Empty, new ResourceIcon(""))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Creates the direction lookups, an empty waste type list and both empty tank collections
        /// before any Refresh. The async loads then call Clear and AddRange on the tank collections
        /// without null checks. It also registers the transfer code validation.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeTransferMethodLookups();
            WasteTypeList = new List<Lookup>();           
            BallastTankDetails = new SpecialisedObservableCollection<BallastTankDetailResponseViewModel>(NavigationContext);
            CleaningTankDetails = new SpecialisedObservableCollection<BallastTankDetailResponseViewModel>(NavigationContext);
            CreateValidations();
        }

        /// <summary>
        /// A vessel id together with a discharge id means copy, view or edit of an existing entry.
        /// Anything else starts a new entry with the current time truncated to the minute. Example:
        /// 14:37:52 becomes 14:37:00.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // A parameter of another type, or one with no menu item, makes Refresh do nothing, and
            // the screen keeps its previous state.
            _param = parameter as EnvironmentalManagementParameter;
            if (_param != null && _param.MenuItem != null)
            {
                // Both flags start from the parameter. IsCleaningViewMode is later narrowed by
                // whether the tank is cleaned.
                IsCleaningViewMode = IsViewMode = _param.IsViewMode;
                IsFromApprovePopup = _param.IsForApprove;
                _vesselId = _param.MenuItem.Identifier;
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    // Marks the load phase, so handlers that fire while loaded values are applied
                    // do not clear those values.
                    _isinitialised = true;
                    // The verb is chosen in the order Copy, View, Edit, so a copy opened in view
                    // mode is still titled Copy.
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : (IsViewMode ? "View {0}" : "Edit {0}"), EnumsHelper.GetDescription(DischargeType.BallastingandCleaning));

                    // Cancels any fetches still running from an earlier Refresh before starting a
                    // new one, so stale responses do not overwrite this load.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    // Not awaited, so Refresh returns at once. FetchDataAsync keeps the busy count
                    // raised until it finishes.
                    var task = FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                }
                else
                {
                    Title = string.Format("Add {0}", EnumsHelper.GetDescription(DischargeType.BallastingandCleaning));
                    // The blank detail must exist first, because the loads started below read its
                    // DischargeMethod and StartDate.
                    CreateNewMachineryDischargeDetail();
                    // A null discharge id gives an empty attachment collection and skips the fetch
                    // of existing documents.
                    InitialiseFileAttachments(_vesselId, null, DischargeType.BallastingandCleaning);
                    if (BallastingDetail != null && BallastingDetail.WasteDischarge != null)
                    {
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();                        
                        // All nine loads run concurrently. Unlike the edit path, ballast tanks
                        // come from the vessel's tank list, and GetElectronicLogbookLockDate
                        // applies the lock date to MaxValidDate itself because the detail is new.
                        // GetVesselHeaderDetail takes no token, so ReleaseCurrentCancelationToken
                        // does not cancel it.
                        var task = Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                                 SetOilWasteTypeAsync(BallastingDetail.WasteDischarge.DischargeMethod, token),
                                 CheckIsDischargeAutoApproval(token),
                                 GetBallastTanksAsync(_param.WasteDischargeId, token),
                                 GetCleaningTanksAsync(_param.WasteDischargeId, token),
                                 GetCleaningMethodAsync(token), GetVoyageDetailsAsync(BallastingDetail.WasteDischarge.StartDate, token), SetLocationListAsync(token), GetElectronicLogbookLockDate(token));
                        
                    }
                    // Runs before the loads complete, so the label reflects the blank detail's
                    // current chemical type visibility.
                    setTransferLabel();

                }
            }
        }

        /// <summary>
        /// Loads the MethodApplied attribute lookup. A cancelled or empty response leaves
        /// MethodAppliedList as it was, which may still be null.
        /// </summary>
        private async Task GetCleaningMethodAsync(CancellationToken token)
        {
            List<EnvironmentalManagerAttributeLookup> response = null;
            // Each service call below follows the same pattern: the finally block pairs AddIsBusy
            // with RemoveIsBusy, so a cancellation still releases the busy count, and exceptions
            // other than OperationCanceledException still propagate after it.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(new List<EnvironmentAttributeLookup>
                    {
                        EnvironmentAttributeLookup.MethodApplied
                    }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                MethodAppliedList = new SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel>(NavigationContext, response.Select(x => new EnvironmentalManagerAttributeLookupViewModel(x, NavigationContext, false)));
            }
        }

        /// <summary>
        /// Checks the backing field rather than SaveCommand, so raising changes never creates the
        /// command as a side effect. It then calls the base implementation.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Closing is blocked while this screen or any of its detail parts is busy.
            // BallastingDetail must not be null here, or the later member accesses throw.
            bool response = !IsBusy && (BallastingDetail != null && !BallastingDetail.IsBusy) && (BallastingDetail.OilRecordDetail != null && !BallastingDetail.OilRecordDetail.IsBusy) && (BallastingDetail.WasteDischarge != null && !BallastingDetail.WasteDischarge.IsBusy);
            return response;
        }

        /// <summary>
        /// Save is disabled while busy, so every busy change re-evaluates
        /// CanSaveBallastingDischarge.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// The cleaning section copies its coordinates through InternalWasteDetail and the
        /// ballasting section through WasteDischarge. Both pass true, and both do nothing while the
        /// part is missing.
        /// </summary>
        private void CopyCleaningLatLong()
        {
            if (BallastingDetail != null && BallastingDetail.InternalWasteDetail != null)
            {
                BallastingDetail.InternalWasteDetail.CopyLatLongDetails(true);
            }
        }

        private void CopyBallastLatLong()
        {
            if (BallastingDetail != null && BallastingDetail.WasteDischarge != null)
            {
                BallastingDetail.WasteDischarge.CopyLatLongDetails(true);
            }
        }

        private void NavigateVesselDetails()
        {
            // Navigation needs both a vessel name and an id. VesselDetail itself is dereferenced
            // without a check once the header exists.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name)
                    && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, false, true);
            }
        }

        private void NavigateVesselDiDetails()
        {
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name)
                    && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                // Differs from NavigateVesselDetails only in the two flags passed to
                // VesselNavigateItem: true, false here and false, true there.
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, true, false);
            }
        }

        /// <summary>
        /// Stores the discharge workflow setting in IsAutoApproval. A cancellation leaves the
        /// previous value unchanged.
        /// </summary>
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.Discharge, token);
            }
            catch (OperationCanceledException)
            {
                //operation cancelled
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion Overrides

        #region Private Methods

        /// <summary>
        /// Registered in Initialise and again at the end of each UpdateListTransferMethodByBoolean
        /// run, which removes it when it starts.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedTransferMethod, () => (SelectedTransferMethod == null) ? "Transfer or disposal code cannot be blank" : string.Empty);
        }

        /// <summary>
        /// Re-checks the whole detail after a discharge method or waste type change, but only when
        /// the last Validate passed.
        /// </summary>
        private void RefreshValidate()
        {
            if (BallastingDetail != null && _isValidate)
            {
                BallastingDetail.Validate();
            }
        }

        /// <summary>
        /// Narrower than RefreshValidate: it needs all three parts to exist and re-checks only the
        /// internal waste and oil record parts.
        /// </summary>
        private void RefreshValidateForTransferMethodChange()
        {
            if (BallastingDetail != null && BallastingDetail.InternalWasteDetail != null && BallastingDetail.OilRecordDetail != null && _isValidate)
            {
                BallastingDetail.InternalWasteDetail.Validate();
                BallastingDetail.OilRecordDetail.Validate();
            }
        }

        /// <summary>
        /// Loads the saved entry by id, adjusts it for a copy, trims its direction codes, builds
        /// the detail from it, and wires this screen's handlers into each part. A cancelled or
        /// empty response falls back to a blank detail, as for a new entry.
        /// </summary>
        private async Task SetMachineryDischargeDetailAsync(string dischargeId, CancellationToken token)
        {
            BallastingCleaningFuelTankDetail response = null;
            AddIsBusy();
            try
            {
                GetBallastingCleaningFuelTankDetailRequest request = new GetBallastingCleaningFuelTankDetailRequest()
                {
                    EnhId = dischargeId,
                    IsSummaryView = false
                };

                response = await VMService.DataService.VesselEnvManService.GetBallastingCleaningFuelTankDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // When copying, the cleaning tank quantities are reset to zero, so the new entry
            // starts without the source entry's tank readings.
            if (response != null)
            {
                if (_param.CopyDischarge)
                {
                    if (response.CleaningTankDetail != null)
                    {
                        response.CleaningTankDetail.FromTankInitialQty = decimal.Zero;
                        response.CleaningTankDetail.FromTankFinalQty = decimal.Zero;
                        response.CleaningTankDetail.ToTankFinalQty = decimal.Zero;
                        response.CleaningTankDetail.ToTankInitialQty = decimal.Zero;
                    }
                }
                // Direction values from the server are trimmed so they match the "N"/"S"/"E"/"W"
                // items in the direction lists. Untrimmed padded values would not match, and no
                // direction would appear selected.
                if (response.WasteDischargeDetail != null)
                {
                    if (response.WasteDischargeDetail.EndLatDirection != null) response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();
                    if (response.WasteDischargeDetail.EndLongDirection != null) response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();
                    if (response.WasteDischargeDetail.StartLatDirection != null) response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();
                    if (response.WasteDischargeDetail.StartLongDirection != null) response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                }


                if (response.CleaningTankDetail != null)
                {
                    if (response.CleaningTankDetail.StartLatIndicator != null) response.CleaningTankDetail.StartLatIndicator = response.CleaningTankDetail.StartLatIndicator.Trim();
                    if (response.CleaningTankDetail.StartLongIndicator != null) response.CleaningTankDetail.StartLongIndicator = response.CleaningTankDetail.StartLongIndicator.Trim();
                    if (response.CleaningTankDetail.EndLatIndicator != null) response.CleaningTankDetail.EndLatIndicator = response.CleaningTankDetail.EndLatIndicator.Trim();
                    if (response.CleaningTankDetail.EndLongIndicator != null) response.CleaningTankDetail.EndLongIndicator = response.CleaningTankDetail.EndLongIndicator.Trim();
                }

                BallastingDetail = new BallastingCleaningFuelTankDetailViewModel(_param.CopyDischarge, response, NavigationContext, false);
                if (BallastingDetail.OilRecordDetail != null)
                {
                    // Each part records its loaded state as the start point for dirty tracking, so
                    // only later edits count as changes.
                    BallastingDetail.OilRecordDetail.SetStartMarkDirty();
                }
                if (BallastingDetail.WasteDischarge != null)
                {
                    BallastingDetail.WasteDischarge.SetStartMarkDirty();
                }
                if (BallastingDetail.InternalWasteDetail != null)
                {
                    // Detached in Cleanup. InternalWasteDetail's PropertyChanged handler is
                    // attached later, at the end of FetchDataAsync.
                    BallastingDetail.InternalWasteDetail.MethodAppliedChanged += OnMethodAppliedChanged;
                    BallastingDetail.InternalWasteDetail.TankCleanedChanged += OnTankCleaned;
                    BallastingDetail.InternalWasteDetail.IsForCleaning = true;
                    // BallastingDetail is non-null at this point, so the Sea fallback applies only
                    // when WasteDischarge is missing.
                    BallastingDetail.InternalWasteDetail.DischargeMethod = ((BallastingDetail != null && BallastingDetail.WasteDischarge != null) ? BallastingDetail.WasteDischarge.DischargeMethod : DischargeMethod.Sea);
                    BallastingDetail.InternalWasteDetail.AddCleaningValidation();                    
                    BallastingDetail.InternalWasteDetail.SetStartMarkDirty();
                }

                // GetBallastTanksAsync is not called on the edit path, so only tanks stored with
                // the entry are listed.
                if (BallastingDetail != null && BallastingDetail.Entity != null && BallastingDetail.Entity.BallastTankDetail != null && BallastingDetail.Entity.BallastTankDetail.Any())
                {
                    BallastTankDetails.AddRange(BallastingDetail.Entity.BallastTankDetail.Select(x => new BallastTankDetailResponseViewModel(x, NavigationContext, false)));
                    // A tank with no quantity is marked deleted, so it is treated as absent until
                    // the user enters a value.
                    BallastTankDetails.ToList().ForEach(x => { x.IsDeleted = !x.Quantity.HasValue; x.PropertyChanged += BallastTankPropertyChanged; x.SetStartMarkDirty(); });
                }

                BallastingDetail.SaveExecuted += BallastingSaveExecuted;
                BallastingDetail.PropertyChanged += OnPropertyChange;
                if (BallastingDetail.WasteDischarge != null)
                {
                    BallastingDetail.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    BallastingDetail.WasteDischarge.ValidEvent = "Cut Off";
                    BallastingDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                    // A start date change raises two separate events: StartOnlyDateChange reloads
                    // the voyage, and StartDateChanged re-caps the internal transfer dates.
                    BallastingDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;

                    BallastingDetail.WasteDischarge.StartDateChanged += StartDateSetToNull;
                }
                if (BallastingDetail.OilRecordDetail != null)
                {
                    BallastingDetail.OilRecordDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                    BallastingDetail.OilRecordDetail.PropertyChanged += OnPropertyChange;

                    if (WasteTypeList != null)
                    {
                        BallastingDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault(obj => obj.Identifier == BallastingDetail.OilRecordDetail.WasteTypeCodeId);
                    }
                }
            }
            else
            {
                // Keeps a usable blank entry rather than leaving BallastingDetail null.
                // FetchDataAsync then continues with a detail that has no discharge id.
                CreateNewMachineryDischargeDetail();
            }
        }

        /// <summary>
        /// Builds a blank detail for a new entry. The start date is the current local time without
        /// seconds, the method is Sea, and the vessel id is set. It attaches the same handlers as
        /// the load path, including InternalWasteDetail's PropertyChanged, which the load path
        /// attaches only after loading.
        /// </summary>
        private void CreateNewMachineryDischargeDetail()
        {
            var localTime = DateTime.Now;
            BallastingDetail = new BallastingCleaningFuelTankDetailViewModel(NavigationContext, false);
            BallastingDetail.WasteDischarge.StartDate = new DateTime(localTime.Year, localTime.Month, localTime.Day, localTime.Hour, localTime.Minute, 0);
            BallastingDetail.WasteDischarge.VesselId = _vesselId;
            // Because Sea is the default, the first waste type request in Refresh asks for the
            // types allowed for sea discharge.
            BallastingDetail.WasteDischarge.DischargeMethod = DischargeMethod.Sea;

            if (BallastingDetail.InternalWasteDetail != null)
            {
                BallastingDetail.InternalWasteDetail.IsForCleaning = true;
                // The cleaning fields stay read-only until a tank is marked as cleaned, and they
                // always stay read-only in view mode.
                IsCleaningViewMode = (!BallastingDetail.InternalWasteDetail.IsTankCleaned) || IsViewMode;
                BallastingDetail.InternalWasteDetail.AddCleaningValidation();
            }

            BallastingDetail.SaveExecuted += BallastingSaveExecuted;
            BallastingDetail.PropertyChanged += OnPropertyChange;
            if (BallastingDetail.WasteDischarge != null)
            {
                BallastingDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                BallastingDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;

                BallastingDetail.WasteDischarge.StartDateChanged += StartDateSetToNull;
            }
            if (BallastingDetail.OilRecordDetail != null)
            {
                BallastingDetail.OilRecordDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                BallastingDetail.OilRecordDetail.PropertyChanged += OnPropertyChange;
            }
            if (BallastingDetail.InternalWasteDetail != null)
            {
                BallastingDetail.InternalWasteDetail.MethodAppliedChanged += OnMethodAppliedChanged;
                BallastingDetail.InternalWasteDetail.TankCleanedChanged += OnTankCleaned;
                BallastingDetail.InternalWasteDetail.PropertyChanged += OnPropertyChange;
            }
        }

        /// <summary>
        /// Uses the same rule as CreateNewMachineryDischargeDetail. Example: IsViewMode false and
        /// IsTankCleaned true give false, so the cleaning fields unlock. IsViewMode true gives true
        /// whatever the tank state.
        /// </summary>
        private void OnTankCleaned()
        {
            IsCleaningViewMode = IsViewMode || ((BallastingDetail != null && BallastingDetail.InternalWasteDetail != null && !BallastingDetail.InternalWasteDetail.IsTankCleaned));
        }

        /// <summary>
        /// Refreshes the transfer label and then resolves the description of the chosen method.
        /// MethodAppliedList is read without a null check when a method id is set.
        /// </summary>
        private void OnMethodAppliedChanged()
        {
            if (BallastingDetail != null && BallastingDetail.InternalWasteDetail != null)
            {
                setTransferLabel();
                // Resolves the description for the chosen method id. It becomes null when no id is
                // chosen or the id is not in MethodAppliedList.
                BallastingDetail.InternalWasteDetail.MethodApplied = ((!string.IsNullOrWhiteSpace(BallastingDetail.InternalWasteDetail.EalIdMethodApplied)) && MethodAppliedList.Any(x => x.EalId == BallastingDetail.InternalWasteDetail.EalIdMethodApplied))
                    ? MethodAppliedList.FirstOrDefault(x => x.EalId == BallastingDetail.InternalWasteDetail.EalIdMethodApplied).Description
                    : null;
            }
        }

        /// <summary>
        /// Rebuilds the transfer code list only when a lookup is set, because
        /// UpdateListTransferMethodByBoolean reads its Description without a check. The rebuild is
        /// not awaited, so RefreshValidate runs before the new list arrives.
        /// </summary>
        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            if (BallastingDetail != null && BallastingDetail.OilRecordDetail != null && BallastingDetail.OilRecordDetail.WasteTypeLookup != null)
            {
                var result = UpdateListTransferMethodByBoolean(GetCurrentCancellationToken());
            }
            RefreshValidate();
        }

        /// <summary>
        /// Shared PropertyChanged handler for the detail and its parts, so a DischargeMethod change
        /// raised by any of them triggers the reset. Every property change re-queries Save first.
        /// </summary>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
            switch (e.PropertyName)
            {
                case "DischargeMethod":
                    OnDischargeMethodChange();
                    RefreshValidate();
                    break;
                case "IsInternalTransfer":
                    RefreshValidateForTransferMethodChange();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// After a change of discharge method, the berth, port, tank-cleaned flag and waste type
        /// are reset. Positions are reset only once the initial load has finished, so a loaded
        /// entry keeps its saved values.
        /// </summary>
        private void OnDischargeMethodChange()
        {
            if (BallastingDetail != null && BallastingDetail.OilRecordDetail != null)
            {
                // The berth is cleared on every method change, including during the load phase.
                BallastingDetail.OilRecordDetail.BerthName = null;
                if (!_isinitialised)
                {
                    // WasteTypeList is replaced with a new list instance so that bindings see a
                    // property change and refresh. Editing the existing list in place would not
                    // raise a notification.
                    var tempWasteTypeList = new List<Lookup>();
                        foreach (var item in this.WasteTypeList)
                        {
                            tempWasteTypeList.Add(item);
                        }
                    // The copy is taken before the old list is cleared, so the new list still
                    // holds every item.
                    this.WasteTypeList.Clear();
                    this.WasteTypeList = tempWasteTypeList;

                    // The stored waste type is cleared so that it must be chosen again for the new
                    // method, unless exactly one type exists.
                    BallastingDetail.OilRecordDetail.WasteTypeLookup = null;
                     BallastingDetail.OilRecordDetail.WasteTypeCodeId = null;
                     BallastingDetail.OilRecordDetail.WasteTypeCode = null;
                    // If exactly one waste type exists, it is selected automatically.
                    if (WasteTypeList!=null && WasteTypeList.Count() == 1)
                    {
                        //Automatically selecting the waste type as there is only one waste type
                        BallastingDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                        BallastingDetail.OilRecordDetail.WasteTypeCode = WasteTypeList.FirstOrDefault().Description;
                        BallastingDetail.OilRecordDetail.WasteTypeCodeId = WasteTypeList.FirstOrDefault().Identifier;
                    }
                }
            }
            // Port, tank-cleaned flag and method are pushed to the internal waste detail only when
            // it has a port lookup control. WasteDischarge is read here without a check.
            if (BallastingDetail != null && BallastingDetail.InternalWasteDetail != null && BallastingDetail.InternalWasteDetail.PortLookupControl != null)
            {
                BallastingDetail.InternalWasteDetail.PortLookupControl.SelectedItem = null;
                BallastingDetail.InternalWasteDetail.IsTankCleaned = false;
                BallastingDetail.InternalWasteDetail.DischargeMethod = BallastingDetail.WasteDischarge.DischargeMethod;
            }
            // Position fields are reset last, under the same _isinitialised guard as the waste
            // type reset.
            RefreshDischargeDetails();
        }

        /// <summary>
        /// Clears all twelve position values of the ballasting section and, when the internal waste
        /// detail exists, its twelve cleaning position values: degrees, minutes and direction for
        /// each start and end latitude and longitude.
        /// </summary>
        private void RefreshDischargeDetails()
        {
            if (!_isinitialised && BallastingDetail != null && BallastingDetail.WasteDischargeDetail != null)
            {
                BallastingDetail.WasteDischarge.StartLatDirection = null;
                BallastingDetail.WasteDischarge.StartLatitudeMin = null;
                BallastingDetail.WasteDischarge.StartLatitudeDeg = null;
                BallastingDetail.WasteDischarge.EndLatDirection = null;
                BallastingDetail.WasteDischarge.EndLatitudeDeg = null;
                BallastingDetail.WasteDischarge.EndLatitudeMin = null;
                BallastingDetail.WasteDischarge.StartLongDirection = null;
                BallastingDetail.WasteDischarge.StartLongitudeDeg = null;
                BallastingDetail.WasteDischarge.StartLongitudeMin = null;
                BallastingDetail.WasteDischarge.EndLongDirection = null;
                BallastingDetail.WasteDischarge.EndLongitudeDeg = null;
                BallastingDetail.WasteDischarge.EndLongitudeMin = null;

                if (BallastingDetail.InternalWasteDetail != null)
                {
                    BallastingDetail.InternalWasteDetail.EndLatDegree = null;
                    BallastingDetail.InternalWasteDetail.EndLatIndicator = null;
                    BallastingDetail.InternalWasteDetail.EndLatMin = null;
                    BallastingDetail.InternalWasteDetail.EndLongDegree = null;
                    BallastingDetail.InternalWasteDetail.EndLongIndicator = null;
                    BallastingDetail.InternalWasteDetail.EndLongMin = null;
                    BallastingDetail.InternalWasteDetail.StartLatDegree = null;
                    BallastingDetail.InternalWasteDetail.StartLatIndicator = null;
                    BallastingDetail.InternalWasteDetail.StartLatMin = null;
                    BallastingDetail.InternalWasteDetail.StartLongDegree = null;
                    BallastingDetail.InternalWasteDetail.StartLongIndicator = null;
                    BallastingDetail.InternalWasteDetail.StartLongMin = null;
                }
            }
        }

        /// <summary>
        /// Requests the waste types valid for ballasting and cleaning with the given discharge
        /// method, so the list differs between discharge methods.
        /// </summary>
        private async Task SetOilWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            AddIsBusy();
            GetCargoWasteTypeRequest request = new GetCargoWasteTypeRequest { DischargeType = DischargeType.BallastingandCleaning, Method = dischargeMethod };
            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (WasteTypeList != null)
            {
                WasteTypeList.Clear();
            }
            // The list is replaced only when the response has items. On an empty or cancelled
            // response, the cleared list remains.
            if (WasteTypeList != null && response != null && response.Any())
            {
                WasteTypeList = new List<Lookup>(response);
            }

            // Auto-selects the only available waste type, but only when none is stored yet, so an
            // existing choice is never overwritten. Dereferences OilRecordDetail without a check,
            // so the detail must already exist.
            if ((string.IsNullOrWhiteSpace(BallastingDetail.OilRecordDetail.WasteTypeCodeId) && WasteTypeList != null && WasteTypeList.Count() == 1))//make its value only if doesn't have 
            {
                //Automatically selecting the waste type as there is only one waste type                
                BallastingDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                BallastingDetail.OilRecordDetail.WasteTypeCode = WasteTypeList.FirstOrDefault().Description;

            }

        }

        #region Saving

        /// <summary>
        /// Raised by the detail after its save, with e.Data carrying the result. A false result
        /// does nothing, so the screen stays open and dirty and the user can try again.
        /// </summary>
        private void BallastingSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e.Data)
            {
                if (BallastingDetail != null && BallastingDetail.Entity != null && BallastingDetail.Entity.WasteDischargeDetail != null)
                {
                    // Not awaited. UploadAttachments finishes the flow by clearing state, sending
                    // messages and closing.
                    var result = UploadAttachments();
                }

            }
        }

        /// <summary>
        /// Attachments are uploaded only after the entry is saved, because they are linked to its
        /// DischargeId. Dirty flags are cleared before the close, so the save raises no
        /// unsaved-changes prompt.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (Items != null && Items.Any())
            {
                // When attachments exist but the saved record has no discharge id, nothing further
                // happens: no messages are sent and the screen stays open.
                if (!string.IsNullOrWhiteSpace(BallastingDetail.Entity.WasteDischargeDetail.DischargeId))
                {
                    // The collection's source id is pointed at the saved record, which for a new
                    // or copied entry exists only from this point.
                    Items.Parameters.SourceId = BallastingDetail.Entity.WasteDischargeDetail.DischargeId;

                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, BallastingDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.DischargeWaste);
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

                    // Dirty and busy state are cleared before the messages and the close, so
                    // listeners and the close check see a finished screen.
                    ClearAllIsDirty();
                    ClearIsBusy();

                    // Sent on the fixed token EnvironmentAttachmentUploaded with a null payload.
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // A copy or a first save is reported to listeners as Added; anything else is
                    // reported as Updated.
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(BallastingDetail.Entity.WasteDischargeDetail.DischargeId, DischargeType.BallastingandCleaning, (_isEntityCreated || IsCopyWaste()) ? ChangeTypes.Added : ChangeTypes.Updated));
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        // A parent screen, when one is named, receives the discharge id on a token
                        // equal to its ParentId.
                        Messenger.Default.Send<string>(BallastingDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    CloseAfterSave();
                }
            }
            else
            {
                // With no attachments, the same clear, notify and close steps run without the
                // upload and without the attachment message. Here the parent message is sent
                // before the change message, the reverse of the upload path.
                ClearAllIsDirty();
                ClearIsBusy();
                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send<string>(BallastingDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                }
                Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(BallastingDetail.Entity.WasteDischargeDetail.DischargeId, DischargeType.BallastingandCleaning, (_isEntityCreated || IsCopyWaste()) ? ChangeTypes.Added : ChangeTypes.Updated));

                CloseAfterSave();
            }
        }
        /// <summary>
        /// True only when a parameter exists and asks for a copy.
        /// </summary>
        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }
        #endregion Saving

        #region GetResponsebyType

        /// <summary>
        /// The lock date is awaited first so that SetMachineryDischargeDetailAsync can copy
        /// ElectronicLockDate into MaxValidDate. The remaining loads need the loaded detail,
        /// meaning its start date, discharge method and waste type code, so they run in a second
        /// batch.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                await GetElectronicLogbookLockDate(token);
                await Task.WhenAll(
                        SetMachineryDischargeDetailAsync(dischargeId, token),
                        GetVesselHeaderDetail(vesselId),
                        SetLocationListAsync(token), CheckIsDischargeAutoApproval(token));                       
                // Skipped when the detail has no WasteDischarge. Attachments then stay
                // uninitialised and _isinitialised stays true.
                if (BallastingDetail != null && BallastingDetail.WasteDischarge != null)
                {
                    // Runs after the detail loads, because the attachment source id is the loaded
                    // DischargeId.
                    InitialiseFileAttachments(_vesselId, BallastingDetail.WasteDischarge.DischargeId, DischargeType.BallastingandCleaning);

                    await Task.WhenAll(GetVoyageDetailsAsync(BallastingDetail.WasteDischarge.StartDate, token), GetCleaningMethodAsync(token),
                                GetCleaningTanksAsync(_param.WasteDischargeId, token), SetOilWasteTypeAsync(BallastingDetail.WasteDischarge.DischargeMethod, token));
                    // Re-matches the waste type after SetOilWasteTypeAsync has replaced
                    // WasteTypeList. The earlier match in SetMachineryDischargeDetailAsync ran
                    // against the list as it stood before that replacement.
                    BallastingDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault(obj => obj.Identifier == BallastingDetail.OilRecordDetail.WasteTypeCodeId);
                                
                    // Awaited last, so the code list uses the re-matched waste type and the loaded
                    // method's port or sea filter. It also ends the load phase.
                    await UpdateListTransferMethodByBoolean(token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }



            // InternalWasteDetail's property handler is attached only after loading. Setting its
            // fields during the load therefore does not trigger the discharge-method reset logic.
            if (BallastingDetail != null && BallastingDetail.InternalWasteDetail != null)
            {
                // This tail also runs after a cancellation, because the catch above swallows it.
                // The final SetStartMarkDirty call on BallastingDetail relies on the detail
                // existing.
                IsCleaningViewMode = ((!BallastingDetail.InternalWasteDetail.IsTankCleaned) || IsViewMode);
                BallastingDetail.InternalWasteDetail.PropertyChanged += OnPropertyChange;

                BallastingDetail.InternalWasteDetail.SetStartMarkDirty();
            }
            // The whole detail's dirty baseline is set last, after all loaded values have been
            // applied.
            BallastingDetail.SetStartMarkDirty();
            setTransferLabel();
            
        }

        /// <summary>
        /// Requests the slop tanks for this vessel and discharge id. Old rows are cleaned up and
        /// cleared even when the response is empty or cancelled, so the grid then shows no tanks.
        /// Unlike ballast tanks, rows without a quantity are not flagged deleted.
        /// </summary>
        private async Task GetCleaningTanksAsync(string dischargeId, CancellationToken token)
        {
            BallastTankDetailRequest request = new BallastTankDetailRequest()
            {
                VesselId = _vesselId,
                IsSlopTank = true,
                DischargeId = dischargeId
            };
            List<BallastTankDetailResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetBallastTankDetail(request, token);
            }
             catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (CleaningTankDetails != null && CleaningTankDetails.Any())
            {
                CleaningTankDetails.ToList().ForEach(x => x.Cleanup());
                CleaningTankDetails.Clear();
            }
            if (response != null && response.Any())
            {
                CleaningTankDetails.AddRange(response.Select(x => new BallastTankDetailResponseViewModel(x, NavigationContext, false)));
                CleaningTankDetails.ToList().ForEach(x => { x.PropertyChanged += BallastTankPropertyChanged; x.SetStartMarkDirty(); });
            }
        }

        /// <summary>
        /// Requests the vessel's ballast tanks with fuel tanks included; the request carries no
        /// discharge id. Old rows are cleaned up and cleared first, whatever the response.
        /// </summary>
        private async Task GetBallastTanksAsync(string dischargeId, CancellationToken token)
        {
            BallastTankDetailRequest request = new BallastTankDetailRequest()
            {
                VesselId = _vesselId,
                IsBallastTank = true,
                IsFuelTankRequired = true
            };
            List<BallastTankDetailResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetBallastTankDetail(request, token);
            }
             catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (BallastTankDetails != null && BallastTankDetails.Any())
            {
                BallastTankDetails.ToList().ForEach(x => x.Cleanup());
                BallastTankDetails.Clear();
            }
            if (response != null && response.Any())
            {
                BallastTankDetails.AddRange(response.Select(x => new BallastTankDetailResponseViewModel(x, NavigationContext, false)));
                BallastTankDetails.ToList().ForEach(x => { x.IsDeleted = !x.Quantity.HasValue; x.PropertyChanged += BallastTankPropertyChanged; x.SetStartMarkDirty(); });
            }

        }

        /// <summary>
        /// Re-queries Save whenever any ballast or cleaning tank row changes a property.
        /// </summary>
        private void BallastTankPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetches the date up to which the electronic logbook is approved. Entries dated earlier
        /// than this are rejected through MaxValidDate. It is applied here only for new entries;
        /// for loaded entries the detail loader applies it.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            // With no vessel id, nothing is requested and ElectronicLockDate keeps its previous
            // value.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.Approved.GetKeyValue(),
                    LogbookTypeId = EnvironmentalManagerLogbookType.ElectronicLogbook.GetKeyValue()
                };
                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    // When the response has no lock date, ElectronicLockDate and the message keep
                    // their previous values.
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ElectronicLogbook), ElectronicLockDate.Value.ToLongDateString());
                }
                if (BallastingDetail != null && BallastingDetail.WasteDischarge != null && BallastingDetail.IsNew)
                {
                    BallastingDetail.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    BallastingDetail.WasteDischarge.ValidEvent = "Cut Off";
                }
            }

        }

        /// <summary>
        /// Loads the location names offered as previous locations.
        /// </summary>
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

            if (PreviousLocationList != null)
            {
                PreviousLocationList.Clear();
            }
            if (response != null && response.Any())
            {
                PreviousLocationList = new List<string>(response);
            }
        }

        /// <summary>
        /// A change of start date cancels in-flight requests and reloads the voyage for the new
        /// date.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (BallastingDetail != null && BallastingDetail.WasteDischarge != null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // Not awaited; the voyage header updates when the response arrives.
                var task = GetVoyageDetailsAsync(BallastingDetail.WasteDischarge.StartDate, token);
            }
        }

        /// <summary>
        /// Fetches the voyage for the vessel on the given date. The previous voyage view model is
        /// cleaned up and dropped even when the call is cancelled or returns nothing, and the
        /// header then shows no voyage. The internal transfer date cap is always reapplied at the
        /// end.
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            var request = new VesselVoyageRequest() { SelectedDate = date, VesselId = _vesselId };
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
            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }
            if (response != null)
            {
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
            }
            // Internal transfer dates are capped at the discharge start date.
            StartDateSetToNull();
        }

        /// <summary>
        /// Caps the internal waste detail's dates at the discharge start date. Despite its name,
        /// this method never sets anything to null.
        /// </summary>
        private void StartDateSetToNull()
        {
            if (BallastingDetail != null && BallastingDetail.InternalWasteDetail != null)
            {
                // WasteDischarge is read here without a check, so this relies on the detail having
                // that part.
                BallastingDetail.InternalWasteDetail.MaxValidDate = BallastingDetail.WasteDischarge.StartDate;
            }

        }

        private void InitialiseLatitudeLongitudeTransferMethodLookups()
        {
            // Fixed direction lists that the trimmed server values must match exactly; Cleanup
            // clears and nulls them.
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        /// <summary>
        /// The attachment collection is created only once. A copy starts with no source id, so the
        /// source entry's documents are neither listed nor reused.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            // Later calls keep the first collection, so its first source id and vessel id remain.
            // On the new-entry path the source id stays null until UploadAttachments sets it.
            if (Items == null && _param != null)
            {
                // Add, delete and edit of attachments are all governed by CanUpdateAttachment, so
                // view mode blocks all three.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.EnvironmentalManager,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    IsAuditLog=true,
                    CanEditFunc = CanUpdateAttachment,
                    Category = DocumentCategory.DischargeWaste,
                    EtxId = "GLAS00000083"
                });
                // Attachment changes re-query Save; Cleanup detaches this handler.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }
            // Existing documents are fetched only when a saved entry is edited or viewed.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Reuses one header view model across refreshes and points it at the new vessel id before
        /// reloading. It takes no cancellation token.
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

        #endregion GetResponsebyType

        /// <summary>
        /// Save is enabled only when something on the screen has changed and no load or save is
        /// running.
        /// </summary>
        private bool CanSaveBallastingDischarge()
        {
            return !IsBusy && NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Runs every check without stopping early, so each failing field shows its error at once.
        /// The result also sets _isValidate, which the later RefreshValidate calls depend on. At
        /// least one ballast tank must have a quantity, or a warning is shown and the save is
        /// refused.
        /// </summary>
        public override bool Validate()
        {
            // Each check's call stands to the left of && _isValidate, so it executes even after an
            // earlier check has failed.
            _isValidate = true;
            if (!base.Validate())
            {
                _isValidate = _isValidate && base.Validate();
            }

            _isValidate = BallastingDetail != null && BallastingDetail.Validate() && _isValidate;

            if (BallastTankDetails != null && BallastTankDetails.Any())
            {
                BallastTankDetails.ToList().ForEach(y => _isValidate = y.Validate() && _isValidate);
            }
            // Example: three tanks with quantities none, none and 5 pass. Three tanks with no
            // quantity fail and show the alert. A null or empty tank list also fails.
            if (BallastTankDetails == null || !BallastTankDetails.Any(x => x.Quantity.HasValue))
            {
                _isValidate = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Atleast one ballast tank with ballasted quantity required.");
            }

            return _isValidate;
        }

        private void SaveBallastingDischarge()
        {
            // Outside the approval popup, the user must confirm a reminder to submit for approval.
            // Saving starts only on OK; Cancel or closing the dialog leaves the screen open.
            if (Validate())
            {
                if(!IsFromApprovePopup)
                {
                    DialogParameters dialogParam = new DialogParameters()
                    {

                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = validuser =>
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                // Not awaited; SaveAsync manages the busy state and the close
                                // itself.
                                var task = SaveAsync();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParam);
                }
                else
                {
                    var task = SaveAsync();
                }
            }
        }

        private async Task SaveAsync()
        {
            // A copy must be saved as a new record, so the ids taken from the source entry are
            // cleared before saving.
            if (_param.CopyDischarge)
            {
                if (BallastingDetail.WasteDischargeDetail != null) BallastingDetail.WasteDischargeDetail.DischargeId = null;
                if (BallastingDetail.InternalWasteDetail != null) BallastingDetail.InternalWasteDetail.EidId = null;
            }
            AddIsBusy();
            try
            {
                // Saves when the entry was created on this screen, when any ballast tank is dirty,
                // or when any of the four detail parts is dirty. The part check counts only when
                // all three sub-parts exist.
                if (_isEntityCreated || (BallastTankDetails != null && BallastTankDetails.Any(x => x.IsDirty)) || (BallastingDetail != null && BallastingDetail.WasteDischarge != null && BallastingDetail.OilRecordDetail != null && BallastingDetail.InternalWasteDetail != null && (BallastingDetail.IsDirty || BallastingDetail.WasteDischarge.IsDirty || BallastingDetail.OilRecordDetail.IsDirty || BallastingDetail.InternalWasteDetail.IsDirty)))
                {
                    if (BallastingDetail != null && SelectedTransferMethod != null && BallastingDetail.OilRecordDetail != null)
                    {
                        // The chosen code is copied just before saving. With no selection, the
                        // stored sub-item stays as it was loaded.
                        BallastingDetail.OilRecordDetail.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        BallastingDetail.OilRecordDetail.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                    }

                    // Only tanks with a quantity, plus removed tanks that already have a stored
                    // id, are sent. This lets the server delete rows that were saved before while
                    // skipping empty rows that were never saved.
                    if (BallastTankDetails != null && BallastTankDetails.Any(x => x.Quantity.HasValue || (x.IsDeleted && !string.IsNullOrWhiteSpace(x.EidId))))
                    {
                        // Example: tank A with quantity 3, tank B with no quantity that is deleted
                        // and has an id, and tank C with no quantity that is deleted and has no
                        // id: A and B are sent. When no tank qualifies, the entity keeps its
                        // existing list.
                        BallastingDetail.Entity.BallastTankDetail = BallastTankDetails.Where(x => x.Quantity.HasValue || (x.IsDeleted && !string.IsNullOrWhiteSpace(x.EidId))).Select(y => y.Entity).ToList();
                    }

                    // Success continues in BallastingSaveExecuted through the SaveExecuted event,
                    // which uploads attachments and closes the screen.
                    await BallastingDetail.Save();
                }

                else if (!_isEntityCreated)
                {
                    // With nothing dirty, the attachments are uploaded directly under the existing
                    // discharge id and the screen closes. No change message is sent on this path.
                    if(Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId, BallastingDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.DischargeWaste);
                    }
                    
                    ClearAllIsDirty();
                    ClearIsBusy();
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(BallastingDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Clears dirty flags on every part of the screen, so a close after saving does not ask
        /// about unsaved changes.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (BallastingDetail != null)
            {
                BallastingDetail.ClearIsDirty();
                if (BallastingDetail.WasteDischarge != null)
                {
                    BallastingDetail.WasteDischarge.ClearIsDirty();
                }

                if (BallastingDetail.OilRecordDetail != null)
                {
                    BallastingDetail.OilRecordDetail.ClearIsDirty();
                }

                if (BallastingDetail.InternalWasteDetail != null)
                {
                    BallastingDetail.InternalWasteDetail.ClearIsDirty();
                }
            }
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            if (BallastTankDetails != null && BallastTankDetails.Any())
            {
                BallastTankDetails.ToList().ForEach(item => item.ClearIsDirty());
            }
            // Clears the screen's own dirty state last, after every part and row.
            ClearIsDirty();
        }

        /// <summary>
        /// Rebuilds the transfer or disposal code list for the selected waste type. It is filtered
        /// to codes applicable at port or at sea, following the current discharge method. The
        /// blank-code validation is removed at the start and added again at the end. This keeps
        /// it from firing while the list is briefly empty.
        /// </summary>
        private async Task UpdateListTransferMethodByBoolean(CancellationToken token)
        {
            RemovePropertyValidation(() => SelectedTransferMethod);
            List<OilItems> response = null;
            if (TransferMethodByBoolean != null)
            {
                // The old list is cleared and nulled, so bindings show no codes while the request
                // runs.
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }
            // While an existing entry is loading (_isinitialised true), the stored selection is
            // kept so it can be matched again below. After that, a change of waste type clears it.
            if (!_isinitialised && SelectedTransferMethod != null)
            {
                SelectedTransferMethod = null;
            }
            AddIsBusy();

            try
            {
                // Dereferences WasteTypeLookup with no null check. Callers must only invoke this
                // once a waste type lookup is set; OnWasteTypeCodeChanged checks for that first.
                response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new GetOilItemSubCodeRequest
                {
                    EnoCode = BallastingDetail.OilRecordDetail.WasteTypeLookup.Description,
                    EnoType = Convert.ToInt32(DischargeType.BallastingandCleaning.GetKeyValue())

                }, token);
            }

            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null response, as after a cancellation, leaves the list null and _isinitialised
            // true, and skips everything down to the validation.
            if (response != null)
            {
                // The port and sea filters apply in sequence. Example: codes X for port only, Y
                // for sea only and Z for both give X and Z at port, and Y and Z at sea. When
                // neither flag is set, all three remain.
                if (BallastingDetail.WasteDischarge != null && BallastingDetail.WasteDischarge.IsDischargeAtPort)
                    response = response.Where(x => x.ApplicableAtport).ToList();
                if (BallastingDetail.WasteDischarge != null && BallastingDetail.WasteDischarge.IsDischargeAtSea)
                    response = response.Where(x => x.ApplicableAtSea).ToList();
                SpecialisedObservableCollection<OilItemsViewModel> transferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(this.NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));
                TransferMethodByBoolean = transferMethodByBoolean;
                // A stored sub-item id takes priority over auto-selection. Auto-select runs only
                // when no sub-item id is stored, exactly one code is offered and nothing is
                // selected yet.
                if (TransferMethodByBoolean != null && BallastingDetail != null && BallastingDetail.OilRecordDetail != null && BallastingDetail.OilRecordDetail.WasteTypeSubItemId != null)
                {
                    // When the stored id is not in the filtered list, nothing is selected and
                    // auto-selection does not run.
                    if (TransferMethodByBoolean.Any(x=>x.EnoId== BallastingDetail.OilRecordDetail.WasteTypeSubItemId))
                    {
                        SelectedTransferMethod = TransferMethodByBoolean.Where(x => x.EnoId == BallastingDetail.OilRecordDetail.WasteTypeSubItemId).FirstOrDefault();
                    }                    
                }
                else if (TransferMethodByBoolean != null && TransferMethodByBoolean.Count == 1 && SelectedTransferMethod == null) // automatically select when only 1 transferMethodByBoolean
                {
                    SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                }
                // For a new entry, the dirty baseline is reset after the first code load so that
                // auto-selection and defaults do not count as user edits. _isEntityCreated then
                // makes the next save run even if nothing else is dirty, and reports the result as
                // Added.
                if (!_isEntityCreated && BallastingDetail.IsNew)
                {
                    BallastingDetail.SetStartMarkDirty();
                    if (BallastingDetail.WasteDischarge != null)
                    {
                        BallastingDetail.WasteDischarge.SetStartMarkDirty();
                    }
                    if (BallastingDetail.OilRecordDetail != null)
                    {
                        BallastingDetail.OilRecordDetail.SetStartMarkDirty();
                    }
                    _isEntityCreated = true;
                }
                // Ends the initial-load phase. From here on, changes to the discharge method or
                // waste type clear dependent fields instead of keeping the loaded values.
                _isinitialised = false;
            }

            // Re-added on every run, so the blank-code error applies again even after a cancelled
            // request.
            CreateValidations();
        }

        private void OnSelectedTransferMethod()
        {
        }

        private void setTransferLabel()
        {
            // The label depends on whether the chemical type is visible, since the quantity field
            // then holds waste rather than a transferred amount.
            TransferLabel = (BallastingDetail!=null && BallastingDetail.InternalWasteDetail!=null && BallastingDetail.InternalWasteDetail.IsChemicalTypeVisible) ? "Waste Qty (m³)" : "Transferred Qty (m³)";
        }

        /// <summary>
        /// Unsubscribes every handler attached during the load, so the detail view models do not
        /// keep this screen alive.
        /// </summary>
        public override void Cleanup()
        {
            // Each resource is detached from its handlers before its own Cleanup and is then
            // nulled, so handlers that still run see null and exit through their null checks.
            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }

            if (BallastingDetail != null)
            {
                BallastingDetail.SaveExecuted -= BallastingSaveExecuted;
                BallastingDetail.PropertyChanged -= OnPropertyChange;
                if (BallastingDetail.WasteDischarge != null)
                {
                    BallastingDetail.WasteDischarge.StartDateChanged -= StartDateSetToNull;
                    BallastingDetail.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    BallastingDetail.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                }

                if (BallastingDetail.OilRecordDetail != null)
                {
                    BallastingDetail.OilRecordDetail.WasteTypeCodeChanged -= OnWasteTypeCodeChanged;
                    BallastingDetail.OilRecordDetail.PropertyChanged -= OnPropertyChange;
                }

                if (BallastingDetail.InternalWasteDetail != null)
                {
                    BallastingDetail.InternalWasteDetail.TankCleanedChanged -= OnTankCleaned;
                    BallastingDetail.InternalWasteDetail.MethodAppliedChanged -= OnMethodAppliedChanged;
                    BallastingDetail.InternalWasteDetail.PropertyChanged -= OnPropertyChange;
                }

                BallastingDetail.Cleanup();
                BallastingDetail = null;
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
            if (BallastTankDetails != null)
            {
                BallastTankDetails.Cleanup();
                BallastTankDetails = null;
            }
            // Dropping the command lets a fresh one be created on the next access.
            _saveCommand = null;

            // Base cleanup runs last, after this screen's own resources are released.
            base.Cleanup();
        }

        #endregion Private Methods
    }
}
