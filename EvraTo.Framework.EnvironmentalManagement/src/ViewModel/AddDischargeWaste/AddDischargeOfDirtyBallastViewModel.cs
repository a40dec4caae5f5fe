/*
 * Drives the screen that adds, edits, copies or views one dirty-ballast discharge record for a
 * vessel. Refresh reads an EnvironmentalManagementParameter. When it carries both a vessel id and
 * a discharge id, FetchDataAsync loads the saved record and its lookups in a fixed order.
 * Otherwise a blank detail is built and its lookups start together. Property and custom events
 * from the detail's child view models are routed to handlers that reset dependent fields, reload
 * transfer methods, revalidate and re-evaluate the save command. Saving validates and shows
 * confirmation dialogs before calling the detail's Save. The detail's SaveExecuted event then
 * uploads attachments, clears dirty flags, sends messenger notifications and closes the screen.
 * All loads share the current cancellation token and the AddIsBusy/RemoveIsBusy counter, and
 * _isinitialised keeps loaded values from being wiped while loading.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

#endregion Using directives

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    public class AddDischargeOfDirtyBallastViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set to true when Refresh starts loading an existing record. While it is true,
        /// OnDischargeMethodChange, RefreshDischargeDetails and UpdateListTransferMethodByBoolean
        /// keep the loaded values instead of clearing them. UpdateListTransferMethodByBoolean sets
        /// it back to false after a lookup that returns a response.
        /// </summary>
        private bool                                      _isinitialised = false;
        /// <summary>
        /// Parameter from the last Refresh, read later for copy mode, the discharge id and the
        /// parent id used as a messenger token.
        /// </summary>
        private EnvironmentalManagementParameter          _param;
        /// <summary>
        /// Taken from MenuItem.Identifier in Refresh and used as the vessel key by every vessel
        /// lookup, the attachment collection and a new detail.
        /// </summary>
        private string                                    _vesselId;
        /// <summary>
        /// Set once, in UpdateListTransferMethodByBoolean, for a new detail. Afterwards SaveAsync
        /// always calls Save, and change messages report Add instead of Update.
        /// </summary>
        private bool                                      _isEntityCreated;
        /// <summary>
        /// Holds the result of the last Validate call. The two refresh-validate methods re-run
        /// child validation only while it is true.
        /// </summary>
        private bool                                      _isValidate;
        /// <summary>
        /// Set from the attributes of the selected transfer method. When non-null, saving with no
        /// undeleted attachment first asks for confirmation.
        /// </summary>
        private DataServices.Shared.Contracts.Common.Lookup _attachmentMandatoryObject;
        private bool                                      _isFromApprovePopup;
        private string                                    _cutOffDateMessage;
        /// <summary>
        /// Logbook lock date, copied into WasteDischarge.MaxValidDate with the "Cut Off" event
        /// name.
        /// </summary>
        private DateTime?                                 _electronicLockDate;
        private bool                                      _isViewMode;
        private bool                                      _isCleaningViewMode;
        private bool                                      _isAutoApproval;

        private VesselHeaderDetailViewModel               _vesselHeaderDetail;
        private VesselVoyageResponseViewModel             _voyageDetails;
        private List<string>                              _previousLocationList;
        private List<DataServices.Shared.Contracts.Common.Lookup> _wasteTypeList;
        /// <summary>
        /// Transfer or disposal methods for the current waste type, rebuilt by
        /// UpdateListTransferMethodByBoolean and filtered by port or sea.
        /// </summary>
        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;
        private OilItemsViewModel                         _selectedTransferMethodMethod;
        /// <summary>
        /// Slop-tank rows for the vessel, refilled by GetCleaningTanksAsync. The collection itself
        /// is created once in Initialise.
        /// </summary>
        private SpecialisedObservableCollection<BallastTankDetailResponseViewModel> _cleaningTankDetails;
        private List<string>                              _latitudeDirectionList;
        private List<string>                              _longitudeDirectionList;
        private DischargeOfDirtyBallastDetailViewModel    _dirtyBallastDetail;
        private string                                    _transferLabel;
        private DocumentDetailCollectionViewModel         _items;
        private RelayCommand                              _saveCommand;
        private RelayCommand                              _navigateVesselDetailsCommand;
        private RelayCommand                              _copyLatLongCommand;

        public DataServices.Shared.Contracts.Common.Lookup AttachmentMandatoryObject
        {
            get { return _attachmentMandatoryObject; }
            set { Set(() => AttachmentMandatoryObject, ref _attachmentMandatoryObject, value); }
        }

        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        public bool IsCleaningViewMode
        {
            get { return _isCleaningViewMode; }
            set { Set(() => IsCleaningViewMode, ref _isCleaningViewMode, value); }
        }

        public bool IsAutoApproval
        {
            get { return _isAutoApproval; }
            set { Set(() => IsAutoApproval, ref _isAutoApproval, value); }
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

        public List<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        public List<DataServices.Shared.Contracts.Common.Lookup> WasteTypeList
        {
            get { return _wasteTypeList; }
            set { Set(() => WasteTypeList, ref _wasteTypeList, value); }
        }

        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean
        {
            get { return _transferMethodByBoolean; }
            set { Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value); }
        }

        public OilItemsViewModel SelectedTransferMethod
        {
            get { return _selectedTransferMethodMethod; }
            set
            {
                // Set returns false when the same item is assigned again, so the attribute lookup
                // is skipped in that case. Assigning null still runs OnSelectedTransferMethod,
                // which clears AttachmentMandatoryObject.
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethodMethod, value))
                {
                    OnSelectedTransferMethod();
                }
            }
        }

        public SpecialisedObservableCollection<BallastTankDetailResponseViewModel> CleaningTankDetails
        {
            get { return _cleaningTankDetails; }
            set { Set(() => CleaningTankDetails, ref _cleaningTankDetails, value); }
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

        /// <summary>
        /// Private, so only raised for change notification from OnWasteTypeCodeChanged; true only
        /// when the detail, its oil record and a non-blank WasteTypeCode all exist.
        /// </summary>
        private bool IsWasteTypeCodeNotNull
        {
            get
            {
                return DirtyBallastDetail != null && DirtyBallastDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(DirtyBallastDetail.OilRecordDetail.WasteTypeCode);
            }
        }

        public DischargeOfDirtyBallastDetailViewModel DirtyBallastDetail
        {
            get { return _dirtyBallastDetail; }
            set { Set(() => DirtyBallastDetail, ref _dirtyBallastDetail, value); }
        }

        public string TransferLabel
        {
            get { return _transferLabel; }
            set { Set(() => TransferLabel, ref _transferLabel, value); }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Created on first access with CanSaveBallastingDischarge as its guard.
        /// RaiseCommandChanges re-evaluates it only once it exists.
        /// </summary>
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveBallastingDischarge, CanSaveBallastingDischarge)); } }

        public RelayCommand NavigateVesselDetailsCommand { get { return _navigateVesselDetailsCommand ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails)); } }

        /// <summary>
        /// Copies coordinates within WasteDischarge through CopyLatLongDetails.
        /// </summary>
        public RelayCommand CopyLatLongCommand { get { return _copyLatLongCommand ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong)); } }

        #region Constructor

        public AddDischargeOfDirtyBallastViewModel() : base()
        {
            if (IsInDesignMode) { }
        }

        #endregion Constructor

        /// <summary>
        /// Runs before Refresh. CleaningTankDetails and WasteTypeList are created here, so later
        /// loads can Clear or AddRange them without a null check. CreateValidations registers the
        /// transfer-method rule.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeTransferMethodLookups();
            WasteTypeList = new List<DataServices.Shared.Contracts.Common.Lookup>();
            CleaningTankDetails = new SpecialisedObservableCollection<BallastTankDetailResponseViewModel>(NavigationContext);
            CreateValidations();
        }

        protected override void Refresh(object parameter)
        {
            // A parameter of another type, or one without a MenuItem, leaves the screen untouched.
            _param = parameter as EnvironmentalManagementParameter;
            if (_param != null && _param.MenuItem != null)
            {
                IsFromApprovePopup = _param.IsForApprove;
                IsViewMode = _param.IsViewMode;
                IsCleaningViewMode = _param.IsViewMode;
                _vesselId = _param.MenuItem.Identifier;

                // Both ids must be non-blank to take the load path. Anything else is treated as a
                // new record, even in view mode.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    _isinitialised = true;
                    // The copy flag wins over view mode. With CopyDischarge true the title starts
                    // "Copy" whatever IsViewMode is. Otherwise it starts "View" or "Edit".
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", DischargeType.Waste_Oil.GetDescription());

                    // The previous token is released and a fresh one created, so loads left from
                    // an earlier Refresh are cancelled and this load gets its own token.
                    ReleaseCurrentCancelationToken();
                    var cancelationToken = CreateCurrentCancelationToken();

                    // Not awaited, so Refresh returns at once and the busy counter raised inside
                    // FetchDataAsync blocks saving and closing until loading ends.
                    var _ = FetchDataAsync(_param.WasteDischargeId, _vesselId, cancelationToken);
                }
                else
                {
                    Title = string.Format("Add {0}", DischargeType.Waste_Oil.GetDescription());
                    // The blank detail must exist before the lookups below, because they read
                    // DirtyBallastDetail.WasteDischarge and their results are written into it.
                    CreateNewMachineryDischargeDetail();
                    InitialiseFileAttachments(_vesselId, null, DischargeType.Waste_Oil);
                    if (DirtyBallastDetail != null && DirtyBallastDetail.WasteDischarge != null)
                    {
                        ReleaseCurrentCancelationToken();
                        var cancelationToken = CreateCurrentCancelationToken();

                        // The seven lookups run concurrently and are not awaited.
                        // GetCleaningTanksAsync receives the possibly blank discharge id, but its
                        // request uses only the vessel id.
                        var _ = Task.WhenAll(
                            GetVesselHeaderDetail(_vesselId),
                            SetOilWasteTypeAsync(DirtyBallastDetail.WasteDischarge.DischargeMethod, cancelationToken),
                            CheckIsDischargeAutoApproval(cancelationToken),
                            GetCleaningTanksAsync(_param.WasteDischargeId, cancelationToken),
                            GetVoyageDetailsAsync(DirtyBallastDetail.WasteDischarge.StartDate, cancelationToken),
                            SetLocationListAsync(cancelationToken),
                            GetElectronicLogbookLockDate(cancelationToken));
                    }
                    // Runs straight away, before the lookups finish; DischargeMethod is None here,
                    // so the label starts as "Quantity (m³)".
                    setTransferLabel();
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so before the first binding there is nothing to
            // refresh.
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Returns true only when the screen, the detail, its oil record and its waste
            // discharge all exist and none is busy. For example, a pending voyage lookup keeps
            // IsBusy raised and returns false.
            return !IsBusy && DirtyBallastDetail != null && !DirtyBallastDetail.IsBusy && DirtyBallastDetail.OilRecordDetail != null && !DirtyBallastDetail.OilRecordDetail.IsBusy && DirtyBallastDetail.WasteDischarge != null && !DirtyBallastDetail.WasteDischarge.IsBusy;
        }

        protected override void OnIsBusyChanged()
        {
            // CanSaveBallastingDischarge depends on IsBusy, so every busy change re-evaluates the
            // save command.
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        private void CopyLatLong()
        {
            // Does nothing until the detail and its WasteDischarge exist.
            if (DirtyBallastDetail != null && DirtyBallastDetail.WasteDischarge != null)
            {
                DirtyBallastDetail.WasteDischarge.CopyLatLongDetails(true);
            }
        }

        private void NavigateVesselDetails()
        {
            // Navigates only once the header has loaded a non-blank vessel name and id.
            // VesselDetail itself is dereferenced without a null check.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, false, true);
            }
        }

        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A cancelled call is swallowed and leaves IsAutoApproval at its previous value.
                IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.LogEntry_Personnel_and_Oil_Cargo_Deluge__Ballasting__Disposals, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private void CreateValidations()
        {
            // Property rule: a null SelectedTransferMethod yields the blank-code message, and any
            // selection yields an empty string. UpdateListTransferMethodByBoolean removes this
            // rule and adds it again around each reload.
            AddPropertyValidation<OilItemsViewModel>(() => SelectedTransferMethod, () => SelectedTransferMethod == null ? "Transfer or disposal code cannot be blank" : string.Empty);
        }

        #region Validation

        private void RefreshValidate()
        {
            // Child validation re-runs only after a Validate call has returned true. Before the
            // first save attempt, edits do not surface errors.
            if (DirtyBallastDetail != null && _isValidate)
                DirtyBallastDetail.Validate();
        }

        private void RefreshValidateForTransferMethodChange()
        {
            // Needs both the internal-waste and oil-record children. Only those two are
            // revalidated when IsInternalTransfer changes.
            if (DirtyBallastDetail != null && DirtyBallastDetail.InternalWasteDetail != null && DirtyBallastDetail.OilRecordDetail != null && _isValidate)
            {
                DirtyBallastDetail.InternalWasteDetail.Validate();
                DirtyBallastDetail.OilRecordDetail.Validate();
            }
        }
        #endregion Validation

        #region Load data

        private async Task SetMachineryDischargeDetailAsync(string dischargeId, CancellationToken token)
        {
            // Loads one saved record. A failed or cancelled fetch leaves response null and falls
            // through to a blank detail.
            DischargeOfDirtyBallastDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetDischargeOfDirtyBallast(dischargeId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (response != null)
            {
                // A copy starts with zeroed from-tank and to-tank quantities, so the copied record
                // does not carry the source record's tank readings.
                if (_param.CopyDischarge)
                {
                    if (response.DischargeTankDetail != null)
                    {
                        response.DischargeTankDetail.FromTankInitialQty = decimal.Zero;
                        response.DischargeTankDetail.FromTankFinalQty = decimal.Zero;
                        response.DischargeTankDetail.ToTankFinalQty = decimal.Zero;
                        response.DischargeTankDetail.ToTankInitialQty = decimal.Zero;
                    }
                }

                // Trimming lets a padded direction such as "N " compare equal to the "N" entry in
                // LatitudeDirectionList or the "E" entry in LongitudeDirectionList.
                if (response.WasteDischargeDetail != null)
                {
                    if (response.WasteDischargeDetail.EndLatDirection != null) response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();
                    if (response.WasteDischargeDetail.EndLongDirection != null) response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();
                    if (response.WasteDischargeDetail.StartLatDirection != null) response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();
                    if (response.WasteDischargeDetail.StartLongDirection != null) response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                }

                // The copy flag is passed so the detail view model can build itself for a copy.
                DirtyBallastDetail = new DischargeOfDirtyBallastDetailViewModel(_param.CopyDischarge, response, NavigationContext, false);
                // Each child's SetStartMarkDirty is called once the loaded values are in place,
                // before any handler below is attached.
                if (DirtyBallastDetail.OilRecordDetail != null)
                    DirtyBallastDetail.OilRecordDetail.SetStartMarkDirty();
                if (DirtyBallastDetail.WasteDischarge != null)
                    DirtyBallastDetail.WasteDischarge.SetStartMarkDirty();
                if (DirtyBallastDetail.InternalWasteDetail != null)
                {
                    DirtyBallastDetail.InternalWasteDetail.AddDirtyBallastValidation();
                    DirtyBallastDetail.InternalWasteDetail.SetStartMarkDirty();
                }

                // Handlers are attached after construction. Property changes raised while the view
                // model is built therefore do not reach OnPropertyChange or clear fields.
                DirtyBallastDetail.SaveExecuted += DirtyBallastSaveExecuted;
                DirtyBallastDetail.PropertyChanged += OnPropertyChange;
                if (DirtyBallastDetail.WasteDischarge != null)
                {
                    // ElectronicLockDate is already known here, because FetchDataAsync awaits
                    // GetElectronicLogbookLockDate before starting this load.
                    DirtyBallastDetail.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    DirtyBallastDetail.WasteDischarge.ValidEvent = "Cut Off";
                    DirtyBallastDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                    DirtyBallastDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                }
                if (DirtyBallastDetail.OilRecordDetail != null)
                {
                    DirtyBallastDetail.OilRecordDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                    DirtyBallastDetail.OilRecordDetail.PropertyChanged += OnPropertyChange;

                    // WasteTypeList may still be empty at this point, since SetOilWasteTypeAsync
                    // runs later in FetchDataAsync. FetchDataAsync repeats this match once the
                    // list has loaded.
                    if (WasteTypeList != null)
                    {
                        DirtyBallastDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault(obj => obj.Identifier == DirtyBallastDetail.OilRecordDetail.WasteTypeCodeId);
                    }
                }
            }
            else
            {
                // The blank fallback keeps the screen usable after a failed or cancelled load.
                CreateNewMachineryDischargeDetail();
            }
        }

        private void CreateNewMachineryDischargeDetail()
        {
            // The start date is the current local time cut to the minute. For example, 14:37:52.6
            // becomes 14:37:00.
            var currentDateTime = DateTime.Now;

            DirtyBallastDetail = new DischargeOfDirtyBallastDetailViewModel(NavigationContext, false);
            DirtyBallastDetail.WasteDischarge.StartDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, currentDateTime.Minute, 0);
            DirtyBallastDetail.WasteDischarge.VesselId = _vesselId;
            // A new record starts with no discharge method. SetOilWasteTypeAsync in Refresh
            // therefore asks for the waste types that match DischargeMethod.None.
            DirtyBallastDetail.WasteDischarge.DischargeMethod = DischargeMethod.None;
            DirtyBallastDetail.SaveExecuted += DirtyBallastSaveExecuted;
            DirtyBallastDetail.PropertyChanged += OnPropertyChange;
            if (DirtyBallastDetail.WasteDischarge != null)
            {
                DirtyBallastDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                DirtyBallastDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
            }
            if (DirtyBallastDetail.OilRecordDetail != null)
            {
                DirtyBallastDetail.OilRecordDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                DirtyBallastDetail.OilRecordDetail.PropertyChanged += OnPropertyChange;
            }
            // A new record hooks the internal-waste child here. A loaded record hooks it only at
            // the end of FetchDataAsync, after all loads have finished.
            if (DirtyBallastDetail.InternalWasteDetail != null)
            {
                DirtyBallastDetail.InternalWasteDetail.AddDirtyBallastValidation();
                DirtyBallastDetail.InternalWasteDetail.PropertyChanged += OnPropertyChange;
            }
        }

        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            // Raised for every waste-type change. The transfer-method reload below runs only once
            // a lookup entry is chosen, because its request reads the lookup's Description.
            RaisePropertyChanged(() => IsWasteTypeCodeNotNull);
            if (DirtyBallastDetail != null && DirtyBallastDetail.OilRecordDetail != null && DirtyBallastDetail.OilRecordDetail.WasteTypeLookup != null)
            {
                // Uses the current token instead of creating one, so a later Refresh also cancels
                // this reload.
                var _ = UpdateListTransferMethodByBoolean(GetCurrentCancellationToken());
            }
            RefreshValidate();
        }

        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the detail or its children re-evaluates the save command;
            // only the two names below do more.
            RaiseCommandChanges();
            switch (e.PropertyName)
            {
                // The names are matched as plain strings, so renaming either property on the child
                // view models silently stops this handling.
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

        private void OnDischargeMethodChange()
        {
            if (DirtyBallastDetail != null && DirtyBallastDetail.OilRecordDetail != null)
            {
                // The berth name is cleared on every discharge method change, even while a record
                // is loading.
                DirtyBallastDetail.OilRecordDetail.BerthName = null;

                if (!_isinitialised)
                {
                    // The items are copied into a new list and the old one is cleared. Assigning a
                    // different instance makes Set raise PropertyChanged for WasteTypeList, which
                    // the same instance would not.
                    var tempLookupList = new List<DataServices.Shared.Contracts.Common.Lookup>();
                    foreach (var wasteType in WasteTypeList)
                    {
                        tempLookupList.Add(wasteType);
                    }
                    WasteTypeList.Clear();
                    WasteTypeList = tempLookupList;

                    // Outside loading, the waste type is reset. With exactly one candidate it is
                    // filled in automatically. For example, one entry gives a lookup, code and id,
                    // while two entries leave all three null.
                    DirtyBallastDetail.OilRecordDetail.WasteTypeLookup = null;
                    DirtyBallastDetail.OilRecordDetail.WasteTypeCode = null;
                    DirtyBallastDetail.OilRecordDetail.WasteTypeCodeId = null;
                    if (WasteTypeList != null && WasteTypeList.Count() == 1)
                    {
                        DirtyBallastDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                        DirtyBallastDetail.OilRecordDetail.WasteTypeCode = WasteTypeList.FirstOrDefault().Description;
                        DirtyBallastDetail.OilRecordDetail.WasteTypeCodeId = WasteTypeList.FirstOrDefault().Identifier;
                    }
                }
            }

            // Label, coordinate reset and attribute lookup run whatever the value of
            // _isinitialised; the coordinate reset checks the flag itself.
            setTransferLabel();
            RefreshDischargeDetails();
            OnSelectedTransferMethod();
        }

        private void RefreshDischargeDetails()
        {
            // Outside loading, a new discharge method clears all twelve start and end coordinate
            // fields, latitude and longitude, direction, degrees and minutes.
            if (!_isinitialised)
            {
                if (DirtyBallastDetail != null && DirtyBallastDetail.WasteDischargeDetail != null)
                {
                    DirtyBallastDetail.WasteDischarge.StartLatDirection = null;
                    DirtyBallastDetail.WasteDischarge.StartLatitudeMin = null;
                    DirtyBallastDetail.WasteDischarge.StartLatitudeDeg = null;
                    DirtyBallastDetail.WasteDischarge.EndLatDirection = null;
                    DirtyBallastDetail.WasteDischarge.EndLatitudeDeg = null;
                    DirtyBallastDetail.WasteDischarge.EndLatitudeMin = null;
                    DirtyBallastDetail.WasteDischarge.StartLongDirection = null;
                    DirtyBallastDetail.WasteDischarge.StartLongitudeDeg = null;
                    DirtyBallastDetail.WasteDischarge.StartLongitudeMin = null;
                    DirtyBallastDetail.WasteDischarge.EndLongDirection = null;
                    DirtyBallastDetail.WasteDischarge.EndLongitudeDeg = null;
                    DirtyBallastDetail.WasteDischarge.EndLongitudeMin = null;
                }
            }
        }

        private async Task SetOilWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            AddIsBusy();
            List<DataServices.Shared.Contracts.Common.Lookup> response = null;
            try
            {
                // Waste types are requested for Waste_Oil and the given method, so the list
                // changes with the discharge method.
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest { DischargeType = DischargeType.Waste_Oil, Method = dischargeMethod }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // The list is cleared before the result is checked, so a failed, cancelled or empty
            // response leaves it empty instead of keeping stale entries.
            if (WasteTypeList != null) { WasteTypeList.Clear(); }
            if (WasteTypeList != null && response != null && response.Any())
            {
                WasteTypeList = new List<DataServices.Shared.Contracts.Common.Lookup>(response);
            }
            // Auto-selection applies only when no waste type id is stored yet. A loaded record
            // keeps its own choice. This path sets the lookup and code but not WasteTypeCodeId.
            if (string.IsNullOrWhiteSpace(DirtyBallastDetail.OilRecordDetail.WasteTypeCodeId))
            {
                if (WasteTypeList != null && WasteTypeList.Count() == 1)
                {
                    DirtyBallastDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                    DirtyBallastDetail.OilRecordDetail.WasteTypeCode = WasteTypeList.FirstOrDefault().Description;
                }
            }
        }

        private void DirtyBallastSaveExecuted(object sender, EventArgs<bool> e)
        {
            // Runs after the detail's own save. It continues only when the event carries true and
            // the saved entity has its discharge detail.
            if (e.Data && DirtyBallastDetail != null && DirtyBallastDetail.Entity != null && DirtyBallastDetail.Entity.WasteDischargeDetail != null)
            {
                var _ = UploadAttachments();
            }
        }

        private async Task UploadAttachments()
        {
            // With attachments, completion waits for a non-blank discharge id from the save.
            // Without one nothing further happens and the screen stays open.
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(DirtyBallastDetail.Entity.WasteDischargeDetail.DischargeId))
                {
                    // The attachment source id becomes the saved discharge id, which for a new or
                    // copied record is only known after the save.
                    Items.Parameters.SourceId = DirtyBallastDetail.Entity.WasteDischargeDetail.DischargeId;
                    bool resp = false;
                    AddIsBusy();
                    try
                    {
                        resp = await Items.UploadAttachments(_vesselId, DirtyBallastDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.Environment_Safety_Report_Discharge_or_Service_Report, null);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    // A failed upload keeps the screen open and dirty. Nothing to upload, as
                    // when the attachments are unchanged, is no failure.
                    if (!resp && Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
                    {
                        return;
                    }

                    // Dirty flags and the busy counter are cleared before the messages are sent
                    // and the screen closes.
                    ClearAllIsDirty();
                    ClearIsBusy();

                    //Refresh attachment grid
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");

                    // The change kind is Add for a newly created entity or a copy, and Update
                    // otherwise. For example, editing an existing record sends Update.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(DirtyBallastDetail.Entity.WasteDischargeDetail.DischargeId, DischargeType.Waste_Oil, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Add : ChangeTypes.Update));

                    // ParentId is used as the messenger token, so only a recipient registered
                    // under that token receives the discharge id.
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send(DirtyBallastDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    CloseAfterSave();
                }
            }
            else
            {
                // No attachments to upload: the same completion steps follow directly, without the
                // attachment-grid refresh message.
                ClearAllIsDirty();
                ClearIsBusy();

                if (!string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send(DirtyBallastDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                }

                Messenger.Default.Send(new DischargeEntityChangeMessage(DirtyBallastDetail.Entity.WasteDischargeDetail.DischargeId, DischargeType.Waste_Oil, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Add : ChangeTypes.Update));
                CloseAfterSave();
            }
        }

        private bool IsCopyWaste()
        {
            // True only when a parameter is present and asks for a copy.
            return _param != null && _param.CopyDischarge;
        }

        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            // One busy token covers the whole sequence, so the screen stays busy until every stage
            // has ended.
            AddIsBusy();
            try
            {
                // Awaited first, because SetMachineryDischargeDetailAsync copies
                // ElectronicLockDate into MaxValidDate as it builds the detail.
                await GetElectronicLogbookLockDate(token);
                // These four loads do not depend on each other and run concurrently. The detail
                // must be ready before the next stage reads its discharge id, start date and
                // method.
                await Task.WhenAll(
                    SetMachineryDischargeDetailAsync(dischargeId, token),
                    GetVesselHeaderDetail(vesselId),
                    SetLocationListAsync(token),
                    CheckIsDischargeAutoApproval(token));

                if (DirtyBallastDetail != null && DirtyBallastDetail.WasteDischarge != null)
                {
                    // Attachments are set up only now, because they need the loaded discharge id,
                    // except in copy mode.
                    InitialiseFileAttachments(_vesselId, DirtyBallastDetail.WasteDischarge.DischargeId, DischargeType.Waste_Oil);
                    // Voyage, tank and waste-type loads depend on the loaded start date and
                    // discharge method, and run together.
                    await Task.WhenAll(
                        GetVoyageDetailsAsync(DirtyBallastDetail.WasteDischarge.StartDate, token),
                        GetCleaningTanksAsync(_param.WasteDischargeId, token),
                        SetOilWasteTypeAsync(DirtyBallastDetail.WasteDischarge.DischargeMethod, token));
                    // Re-matches the waste type by id now that WasteTypeList is filled. An id with
                    // no match leaves the lookup null.
                    DirtyBallastDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault(obj => obj.Identifier == DirtyBallastDetail.OilRecordDetail.WasteTypeCodeId);
                    // Awaited last, because the transfer-method request reads the waste-type
                    // lookup set just above.
                    await UpdateListTransferMethodByBoolean(token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Runs even after a cancelled load. Hooking the internal-waste child only now keeps
            // changes made during loading from reaching OnPropertyChange. The detail's
            // SetStartMarkDirty is called after all loaded values are in place.
            if (DirtyBallastDetail != null && DirtyBallastDetail.InternalWasteDetail != null) { DirtyBallastDetail.InternalWasteDetail.PropertyChanged += OnPropertyChange; DirtyBallastDetail.InternalWasteDetail.SetStartMarkDirty(); }
            DirtyBallastDetail.SetStartMarkDirty();

            setTransferLabel();
        }

        private async Task GetCleaningTanksAsync(string dischargeId, CancellationToken token)
        {
            // Only slop tanks for the vessel are requested. The discharge id argument is not part
            // of the request.
            var request = new BallastTankDetailRequest { VesselId = _vesselId, IsSlopTank = true };
            List<BallastTankDetailResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetBallastTankDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Old rows are cleaned up and removed before the result is checked, so a cancelled
            // load leaves the collection empty.
            if (CleaningTankDetails != null && CleaningTankDetails.Any())
            {
                CleaningTankDetails.ToList().ForEach(x => x.Cleanup());
                CleaningTankDetails.Clear();
            }

            if (response != null && response.Any())
            {
                // Each new row re-evaluates the save command on any property change, and
                // SetStartMarkDirty is called on it as it is added.
                CleaningTankDetails.AddRange(response.Select(x => new BallastTankDetailResponseViewModel(x, NavigationContext, false)));
                CleaningTankDetails.ToList().ForEach(x =>
                {
                    x.PropertyChanged += BallastTankPropertyChanged;
                    x.SetStartMarkDirty();
                });
            }
        }

        private void BallastTankPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Tank edits affect NavigationContext dirtiness, so the save command is re-evaluated.
            RaiseCommandChanges();
        }

        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            // With no vessel id nothing is requested and ElectronicLockDate keeps its previous
            // value.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.PageComplete.GetKeyValue(),
                    LogbookTypeId = EnvironmentalManagerLogbookType.EnvironmentalManagerLogbook.GetKeyValue()
                };
                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // The message is set only when a lock date comes back. The date is formatted by
                // ToLongDateString, so its wording follows the current culture.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.EnvironmentalManagerLogbook), ElectronicLockDate.Value.ToLongDateString());
                }

                // Only a new record gets the limit here. A loaded record gets it when
                // SetMachineryDischargeDetailAsync builds the detail.
                if (DirtyBallastDetail != null && DirtyBallastDetail.WasteDischarge != null && DirtyBallastDetail.IsNew)
                {
                    DirtyBallastDetail.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    DirtyBallastDetail.WasteDischarge.ValidEvent = "Cut Off";
                }
            }
        }

        /// <summary>
        /// Sets the location list.
        /// </summary>
        private async Task SetLocationListAsync(CancellationToken token)
        {
            // The old list is cleared and replaced only by a non-empty response. An empty or
            // cancelled response leaves the existing list empty.
            List<string> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (PreviousLocationList != null) { PreviousLocationList.Clear(); }
            if (response != null && response.Any()) { PreviousLocationList = new List<string>(response); }
        }

        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            // Fired when only the start date changes. The voyage shown in the header is fetched
            // again for the new date.
            if (DirtyBallastDetail != null && DirtyBallastDetail.WasteDischarge != null)
            {
                ReleaseCurrentCancelationToken();
                var cancelationToken = GetCurrentCancellationToken();

                var _ = GetVoyageDetailsAsync(DirtyBallastDetail.WasteDischarge.StartDate, cancelationToken);
            }
        }

        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            var request = new VesselVoyageRequest { SelectedDate = date, VesselId = _vesselId };
            VesselVoyageResponse response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // The previous voyage is cleaned up and removed before the response is checked, so a
            // failed lookup shows no voyage instead of a stale one.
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

        private void InitialiseLatitudeLongitudeTransferMethodLookups()
        {
            // Fixed direction values. Loaded directions are trimmed so they match these entries.
            LatitudeDirectionList = new List<string> { "N", "S" };
            LongitudeDirectionList = new List<string> { "E", "W" };
        }

        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            // The collection is created only once per screen. In copy mode its source id is null,
            // so the copy does not show the source record's attachments.
            if (Items == null && _param != null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.EnvironmentalReporting,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    IsAuditLog = true,
                    CanEditFunc = CanUpdateAttachment,
                    Category = DocumentCategory.Environment_Safety_Report_Discharge_or_Service_Report,
                    EtxId = "GLAS00000083"
                });
                // Adding or removing documents re-evaluates the save command.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // Only an existing, non-copied record loads its stored attachments.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        private bool CanUpdateAttachment(object arg)
        {
            // Adding, editing and deleting attachments are all allowed only outside view mode.
            return !IsViewMode;
        }

        /// <summary>
        /// The busy counter is released in a finally block, so a failing refresh still lowers the
        /// counter.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is kept across refreshes, and only its vessel id is updated.
            // Without a catch here, any failure of RefreshDetail reaches the caller's
            // Task.WhenAll.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally { RemoveIsBusy(); }
        }
        #endregion Load data

        #region Save
        private bool CanSaveBallastingDischarge()
        {
            // Saving needs a non-busy screen and a dirty NavigationContext. Unchanged or
            // still-loading forms cannot be saved.
            return !IsBusy && NavigationContext != null && NavigationContext.IsDirty;
        }

        public override bool Validate()
        {
            // The result is stored in _isValidate as well as returned, so later property changes
            // revalidate only after a passing Validate.
            _isValidate = true;
            if (!base.Validate())
            {
                _isValidate = _isValidate && base.Validate();
            }

            // The detail's Validate comes first in the expression, so it runs even when the base
            // rules failed and all errors show together. A null detail yields false.
            _isValidate = (DirtyBallastDetail != null && DirtyBallastDetail.Validate()) && _isValidate;

            return _isValidate;
        }

        private void SaveBallastingDischarge()
        {
            // Nothing happens on a failed validation; the errors stay on screen.
            if (Validate())
            {
                // True when no attachment remains or every attachment is marked deleted. Only then
                // does a mandatory report trigger the question.
                if (AttachmentMandatoryObject != null && Items != null && !Items.Any(x => !x.IsDeleted))
                {
                    VMService.DialogService.Confirm("A discharge or service report is expected for this Event.\nSave without adding an attachment?", confirmed =>
                    {
                        // A true answer to the report question means "save without attachment". A
                        // null answer (dialog dismissed) or a false answer stops the save.
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            // Outside the approve popup a reminder about approval is shown, and
                            // only OK starts the save. For example, a mandatory report with no
                            // attachment takes two confirmations.
                            if (!IsFromApprovePopup)
                            {
                                var param = new DialogParameters
                                {
                                    OkButtonContent = "OK",
                                    CancelButtonContent = "Cancel",
                                    Content = "The event should be submitted for approval once complete.",
                                    Closed = validuser =>
                                    {
                                        if (validuser.HasValue && validuser.Value == true)
                                        {
                                            var _ = SaveAsync();
                                        }
                                    }
                                };
                                VMService.DialogService.Confirm(param);
                            }
                            else
                            {
                                // Opened from the approve popup, the approval reminder is skipped
                                // and the save starts at once.
                                var _ = SaveAsync();
                            }
                        }
                    });
                }
                else
                {
                    // Without a mandatory-attachment question, only the approval reminder applies,
                    // and the approve popup skips it too.
                    if (!IsFromApprovePopup)
                    {
                        var param = new DialogParameters
                        {
                            OkButtonContent = "OK",
                            CancelButtonContent = "Cancel",
                            Content = "The event should be submitted for approval once complete.",
                            Closed = validuser =>
                            {
                                if (validuser.HasValue && validuser.Value == true)
                                {
                                    var _ = SaveAsync();
                                }
                            }
                        };
                        VMService.DialogService.Confirm(param);
                    }
                    else
                    {
                        var _ = SaveAsync();
                    }
                }
            }
        }

        private async Task SaveAsync()
        {
            // In copy mode the discharge id and the internal-waste id are cleared before saving,
            // so the save does not reuse the source record's ids.
            if (_param.CopyDischarge)
            {
                if (DirtyBallastDetail.WasteDischargeDetail != null)
                {
                    DirtyBallastDetail.WasteDischargeDetail.DischargeId = null;
                }
                if (DirtyBallastDetail.InternalWasteDetail != null)
                {
                    DirtyBallastDetail.InternalWasteDetail.EidId = null;
                }
            }

            AddIsBusy();
            try
            {
                // The detail is saved when the entity was created here or any of the four parts is
                // dirty. Completion then continues in DirtyBallastSaveExecuted. All four parts
                // must exist for the dirty check.
                if (_isEntityCreated || (DirtyBallastDetail != null && DirtyBallastDetail.WasteDischarge != null && DirtyBallastDetail.OilRecordDetail != null && DirtyBallastDetail.InternalWasteDetail != null && ((DirtyBallastDetail.IsDirty || DirtyBallastDetail.WasteDischarge.IsDirty || DirtyBallastDetail.OilRecordDetail.IsDirty) || DirtyBallastDetail.InternalWasteDetail.IsDirty)))
                {
                    if (DirtyBallastDetail != null && SelectedTransferMethod != null && DirtyBallastDetail.OilRecordDetail != null)
                    {
                        // The selected transfer method's ids are written into the oil record just
                        // before saving, because the selection lives on this view model.
                        DirtyBallastDetail.OilRecordDetail.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        DirtyBallastDetail.OilRecordDetail.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                    }
                    await DirtyBallastDetail.Save();
                }
                else if (!_isEntityCreated)
                {
                    if (Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId, DirtyBallastDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.Environment_Safety_Report_Discharge_or_Service_Report, null);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    Messenger.Default.Send(new DischargeEntityChangeMessage(DirtyBallastDetail.Entity.WasteDischargeDetail.DischargeId, DischargeType.Waste_Oil, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Add : ChangeTypes.Update));

                    //Refresh attachment grid
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");

                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send(DirtyBallastDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }

                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        #endregion Save

        private void ClearAllIsDirty()
        {
            // Dirty flags are cleared on the detail, its three children, each attachment and
            // finally this view model.
            if (DirtyBallastDetail != null)
            {
                DirtyBallastDetail.ClearIsDirty();
                if (DirtyBallastDetail.WasteDischarge != null)
                {
                    DirtyBallastDetail.WasteDischarge.ClearIsDirty();
                }
                if (DirtyBallastDetail.OilRecordDetail != null)
                {
                    DirtyBallastDetail.OilRecordDetail.ClearIsDirty();
                }
                if (DirtyBallastDetail.InternalWasteDetail != null)
                {
                    DirtyBallastDetail.InternalWasteDetail.ClearIsDirty();
                }
            }
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }

            ClearIsDirty();
        }

        private async Task UpdateListTransferMethodByBoolean(CancellationToken token)
        {
            // The rule is removed so clearing the selection below does not report the blank-code
            // error. It is added again at the end when a response arrives.
            RemovePropertyValidation<OilItemsViewModel>(() => SelectedTransferMethod);
            List<OilItems> response = null;
            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }
            // Outside loading, a waste-type change drops the previous transfer method. A loaded
            // record keeps its stored choice until the list arrives.
            if (!_isinitialised)
            {
                if (SelectedTransferMethod != null)
                {
                    SelectedTransferMethod = null;
                }
            }
            AddIsBusy();
            try
            {
                // The request uses the waste-type lookup's Description as the code, so callers
                // must set WasteTypeLookup first.
                response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new GetOilItemSubCodeRequest { EnoCode = DirtyBallastDetail.OilRecordDetail.WasteTypeLookup.Description, EnoType = Convert.ToInt32((DischargeType.Waste_Oil).GetKeyValue()) }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (response != null)
            {
                // A port discharge keeps only items applicable at port, and a sea discharge only
                // items applicable at sea. With both flags true, both filters apply.
                if (DirtyBallastDetail.WasteDischarge != null && DirtyBallastDetail.WasteDischarge.IsDischargeAtPort)
                    response = response.Where(x => x.ApplicableAtport).ToList();
                if (DirtyBallastDetail.WasteDischarge != null && DirtyBallastDetail.WasteDischarge.IsDischargeAtSea)
                    response = response.Where(x => x.ApplicableAtSea).ToList();

                TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));

                if (TransferMethodByBoolean != null)
                {
                    // A stored sub-item id selects its matching item, or nothing when it is absent
                    // from the filtered list. Without a stored id, a single remaining item is
                    // selected automatically.
                    if (DirtyBallastDetail != null && DirtyBallastDetail.OilRecordDetail != null && DirtyBallastDetail.OilRecordDetail.WasteTypeSubItemId != null)
                    {
                        if (TransferMethodByBoolean.Any(x => x.EnoId == DirtyBallastDetail.OilRecordDetail.WasteTypeSubItemId))
                        {
                            SelectedTransferMethod = TransferMethodByBoolean.Where(x => x.EnoId == DirtyBallastDetail.OilRecordDetail.WasteTypeSubItemId).FirstOrDefault();
                        }
                    }
                    else if (TransferMethodByBoolean != null && TransferMethodByBoolean.Count == 1 && SelectedTransferMethod == null)
                    {
                        SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                    }
                }
                // The first reload for a new record calls SetStartMarkDirty on the detail and two
                // children and sets _isEntityCreated. Later reloads skip this.
                if (!_isEntityCreated && DirtyBallastDetail.IsNew)
                {
                    DirtyBallastDetail.SetStartMarkDirty();
                    if (DirtyBallastDetail.WasteDischarge != null)
                    {
                        DirtyBallastDetail.WasteDischarge.SetStartMarkDirty();
                    }
                    if (DirtyBallastDetail.OilRecordDetail != null)
                    {
                        DirtyBallastDetail.OilRecordDetail.SetStartMarkDirty();
                    }
                    _isEntityCreated = true;
                }
                // Loading counts as finished here, so later method or waste-type changes clear
                // dependent fields again. A null response leaves the flag and the missing rule as
                // they were.
                _isinitialised = false;
                CreateValidations();
            }
        }

        private void OnSelectedTransferMethod()
        {
            // Not awaited. The current token is used, so a new Refresh cancels a pending attribute
            // lookup.
            _ = GetAttributesByItemCodeIdAsync(SelectedTransferMethod != null ? SelectedTransferMethod.EnoId : null, GetCurrentCancellationToken());
        }

        private async Task GetAttributesByItemCodeIdAsync(string enoId, CancellationToken cancellationToken)
        {
            List<DataServices.Shared.Contracts.Common.Lookup> data = null;
            // A blank id skips the request. data stays null, and AttachmentMandatoryObject becomes
            // null.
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

            // An attribute counts only when its lookup code is the dirty-ballast entry and its
            // long description is the mandatory marker. Otherwise no attachment is required.
            AttachmentMandatoryObject = data?.FirstOrDefault(x => x.LookupCode == EnvironmentAttributeLookup.AddDischargeOfDirtyBallast.GetKeyValue() && x.LongDescription == EnvironmentAttachmentMandatoryType.Mandatory.GetKeyValue());
        }

        private void setTransferLabel()
        {
            // A port discharge shows "Discharge Qty (m³)". Any other state, including no detail,
            // shows "Quantity (m³)".
            TransferLabel = DirtyBallastDetail != null && DirtyBallastDetail.WasteDischarge != null && DirtyBallastDetail.WasteDischarge.IsDischargeAtPort ? "Discharge Qty (m³)" : "Quantity (m³)";
        }

        public override void Cleanup()
        {
            // Every handler attached in this class is detached before its source is cleaned up, so
            // the child view models keep no reference to this screen.
            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }
            if (DirtyBallastDetail != null)
            {
                DirtyBallastDetail.SaveExecuted -= DirtyBallastSaveExecuted;
                DirtyBallastDetail.PropertyChanged -= OnPropertyChange;
                if (DirtyBallastDetail.WasteDischarge != null)
                {
                    DirtyBallastDetail.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    DirtyBallastDetail.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                }
                if (DirtyBallastDetail.OilRecordDetail != null)
                {
                    DirtyBallastDetail.OilRecordDetail.WasteTypeCodeChanged -= OnWasteTypeCodeChanged;
                    DirtyBallastDetail.OilRecordDetail.PropertyChanged -= OnPropertyChange;
                }
                if (DirtyBallastDetail.InternalWasteDetail != null)
                {
                    DirtyBallastDetail.InternalWasteDetail.PropertyChanged -= OnPropertyChange;
                }
                DirtyBallastDetail.Cleanup();
                DirtyBallastDetail = null;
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
            // The save command is dropped so a later access builds a new one. The base cleanup
            // runs last.
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
