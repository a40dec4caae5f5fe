/*
 * Drives a screen that adds, copies, edits or views one discharge record of the
 * SlopCollectionTankWaste type. The record lives in a MachineryDischargeDetailViewModel made of
 * waste-discharge, oil-record and internal-transfer parts. RefreshAsync either loads an existing
 * record through FetchDataAsync or builds a blank one, then fills the lookups in parallel: waste
 * types, tanks, locations, voyage, lock date and crew. The child parts report changes through
 * PropertyChanged and WasteTypeCodeChanged handlers, which recompute visibility flags and reload
 * the transfer-method list. Saving validates, confirms by dialog and calls
 * MachineryDischarge.Save. SaveExecuted then uploads attachments, broadcasts Messenger notices and
 * closes the screen.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    public class AddEditOilyWasteDischargeViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Fetched only when the screen is opened from the engine logbook. While it is non-null,
        /// its ParentEnoId preselects the waste type in SetOilWasteTypeAsync and its EnoId
        /// preselects the transfer method in UpdateListTransferMethodByBoolean. Cleanup sets it
        /// back to null.
        /// </summary>
        private EvraTo.Contracts.Custom.EngineLogbook.EngineLogbookEventHeaderResponse _elbBilgeEventDetails;
        /// <summary>
        /// True while an existing record is being loaded. During that time OnDischargeMethodChange,
        /// RefreshDischargeDetails and UpdateListTransferMethodByBoolean skip their clearing steps,
        /// so loaded values are not wiped. UpdateListTransferMethodByBoolean sets it back to false
        /// once a transfer-method response has arrived.
        /// </summary>
        private bool _isinitialised;
        private EnvironmentalManagementParameter _param;
        private string _vesselId;
        /// <summary>
        /// Set only by CreateNewMachineryDischargeDetail. It forces SaveAsync to call Save even
        /// when nothing is dirty, and it makes the change messages report Add rather than Modify.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// Stays false until Validate is first called. Until then RefreshValidate and
        /// RefreshValidateForTransferMethodChange do nothing, so a fresh form does not show errors
        /// while the user edits it. Afterwards it holds the result of the last Validate call.
        /// </summary>
        private bool _isValidate;
        private string _previouslyReportedEventNote;
        private bool _isFromApprovePopup = false;
        /// <summary>
        /// Non-null only when the selected transfer method's attributes mark entry proof as
        /// mandatory. SaveMachineryDischarge reads it to ask before saving without any attachment.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _attachmentMandatoryObject;
        private string _validateOWSQtyNote;
        private string _cutOffDateMessage;
        /// <summary>
        /// Logbook cutoff read by GetElectronicLogbookLockDate. It becomes the MaxValidDate of the
        /// waste-discharge part, so dates up to it are checked against the "Cut Off" event.
        /// </summary>
        private DateTime? _electronicLockDate = null;
        private bool _isViewMode;
        private bool _isAutoApproval;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private List<string> _previousLocationList;
        private List<MachineryWasteTypeResponse> _oilWasteTypeList;
        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;
        private OilItemsViewModel _selectedTransferMethodMethod;
        private DateTime? _lastReportedEventDate;
        private List<VesDischargeTankDetail> _toTankList;
        private List<VesDischargeTankDetail> _fromTankList;
        private List<string> _latitudeDirectionList;
        private List<string> _longitudeDirectionList;
        /// <summary>
        /// Set together with _isTankDetailVisible by OnSelectedTransferMethod, or by FetchDataAsync
        /// from the stored option type. This one follows the Tank option key; the next follows the
        /// Tanks option key.
        /// </summary>
        private bool _isTanksDetailVisible = default;
        private bool _isTankDetailVisible = default;
        private MachineryDischargeDetailViewModel _machineryDischarge;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private DocumentDetailCollectionViewModel _items;
        private string _transferLabel;
        private VoyageLookupControlViewModel _voyageLookupControl;
        private RelayCommand _copyLatLongCommand;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Filled by FetchVoyageDetails with a warning when a new entry's start date lies more than
        /// 7 days after the last weekly event. It is null otherwise and is reset on each start-date
        /// change.
        /// </summary>
        public string PreviouslyReportedEventNote
        {
            get { return _previouslyReportedEventNote; }
            set { Set(() => PreviouslyReportedEventNote, ref _previouslyReportedEventNote, value); }
        }

        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup AttachmentMandatoryObject
        {
            get { return _attachmentMandatoryObject; }
            set { Set(() => AttachmentMandatoryObject, ref _attachmentMandatoryObject, value); }
        }

        /// <summary>
        /// Built by GetValidateQtyDescAsync from a lookup description and the vessel's OWS value.
        /// OnSelectedTransferMethod sets it back to null on each transfer-method change.
        /// </summary>
        public string ValidateOWSQtyNote
        {
            get { return _validateOWSQtyNote; }
            set { Set(() => ValidateOWSQtyNote, ref _validateOWSQtyNote, value); }
        }

        /// <summary>
        /// Text shown with the lock date. It is set only when the logbook returns a lock date and
        /// is never cleared afterwards.
        /// </summary>
        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        /// <summary>
        /// Gets the electronic lock date.
        /// </summary>
        /// <value>The electronic lock date.</value>
        public DateTime? ElectronicLockDate
        {
            get
            {
                return _electronicLockDate;
            }
            set
            {
                Set(() => ElectronicLockDate, ref _electronicLockDate, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is view mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is view mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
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

        public List<MachineryWasteTypeResponse> OilWasteTypeList
        {
            get { return _oilWasteTypeList; }
            set { Set(() => OilWasteTypeList, ref _oilWasteTypeList, value); }
        }


        /// <summary>
        /// Transfer or disposal options for the current waste type, filtered by at-port or at-sea
        /// applicability. UpdateListTransferMethodByBoolean replaces this list each time the waste
        /// type changes.
        /// </summary>
        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean
        {
            get
            {
                return _transferMethodByBoolean;
            }
            set
            {
                Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value);
            }
        }

        public OilItemsViewModel SelectedTransferMethod
        {
            get { return _selectedTransferMethodMethod; }
            set
            {
                // Set returns true only on a real change. Reassigning the same item therefore does
                // not recompute tank visibility, clear tank or lat/long fields, or reload
                // attributes.
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethodMethod, value))
                {
                    OnSelectedTransferMethod();
                }
            }
        }

        /// <summary>
        /// Date of the last weekly collective tank ROB event. It is read only in the add path and
        /// is compared with the start date in FetchVoyageDetails.
        /// </summary>
        public DateTime? LastReportedEventDate
        {
            get { return _lastReportedEventDate; }
            set { Set(() => LastReportedEventDate, ref _lastReportedEventDate, value); }
        }

        public List<VesDischargeTankDetail> ToTankList
        {
            get { return _toTankList; }
            set { Set(() => ToTankList, ref _toTankList, value); }
        }

        public List<VesDischargeTankDetail> FromTankList
        {
            get { return _fromTankList; }
            set { Set(() => FromTankList, ref _fromTankList, value); }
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
        /// Besides returning the flag, the getter writes IsRemarksRquired on the waste-discharge
        /// part. Remarks validation then follows the same rule each time a binding reads this
        /// property or RefreshVisibility raises it.
        /// </summary>
        public bool IsRemarkVisible
        {
            get
            {
                // IsWasteTypeCodeNotNull guards the OilRecordDetail dereference. The remark
                // becomes visible only for waste type code "F".
                var isVisible = IsWasteTypeCodeNotNull && MachineryDischarge.OilRecordDetail.WasteTypeCode == "F";
                if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null)
                    MachineryDischarge.WasteDischarge.IsRemarksRquired = isVisible;
                return isVisible;
            }
        }

        /// <summary>
        /// The transfer field turns read-only as soon as any non-blank waste type code exists, and
        /// stays editable while there is none.
        /// </summary>
        public bool IsTransferReadOnly
        {
            get
            {
                return IsWasteTypeCodeNotNull;
            }
        }

        /// <summary>
        /// Lat/long applies only to discharge at sea. A selected transfer method decides on its own
        /// through IsLatLongApplicable; the stored oil record's sub-item flag counts only when no
        /// method is selected. Example: at sea, with a selected method whose flag is null, the
        /// result is false even if the stored flag is true.
        /// </summary>
        public bool IsLongLatVisible
        {
            get
            {
                if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null && MachineryDischarge.WasteDischarge.IsDischargeAtSea)
                {
                    if (SelectedTransferMethod != null && (SelectedTransferMethod.IsLatLongApplicable ?? false))
                        return true;
                    else
                    {
                        if (SelectedTransferMethod == null)
                        {
                            if (MachineryDischarge.OilRecord != null && (MachineryDischarge.OilRecord.WasteTypeSubItemIsLatLongApplicable ?? false))
                                return true;
                        }
                    }
                }
                return false;
            }
        }

        public bool IsTanksDetailVisible
        {
            get { return _isTanksDetailVisible; }
            set { Set(() => IsTanksDetailVisible, ref _isTanksDetailVisible, value); }
        }

        public bool IsTankDetailVisible
        {
            get { return _isTankDetailVisible; }
            set { Set(() => IsTankDetailVisible, ref _isTankDetailVisible, value); }
        }

        public bool IsReceiverVisible
        {
            get
            {
                // Four conditions must all hold: discharge at port, waste type code "D", a
                // selected transfer method, and that method's EnoId equal to "ENV_MAN00015".
                // Failing any one hides the receiver, and the receiver validation delegate then
                // returns false too.
                return MachineryDischarge != null && MachineryDischarge.WasteDischarge != null && MachineryDischarge.WasteDischarge.IsDischargeAtPort && MachineryDischarge.OilRecordDetail != null &&
                (MachineryDischarge.OilRecordDetail.WasteTypeCode == "D") && SelectedTransferMethod != null &&
                SelectedTransferMethod.EnoId == "ENV_MAN00015";
            }
        }

        public bool IsInitialQtyVisible
        {
            // The initial quantity is shown only for waste type code "D". The shared guard makes a
            // missing detail or a blank code yield false.
            get { return IsWasteTypeCodeNotNull && MachineryDischarge.OilRecordDetail.WasteTypeCode == "D"; }
        }

        public bool IsIncineratedQtyVisible
        {
            // The conditional operator binds more loosely than &&, so the whole && chain is its
            // condition. When the chain holds, the result is the negation of IsInternalTransfer.
            // Example: code "E" with IsInternalTransfer false gives true; IsInternalTransfer null
            // gives false.
            get { return MachineryDischarge != null && MachineryDischarge.OilRecordDetail.WasteTypeCode == "E" && MachineryDischarge.IsInternalTransfer != null ? !MachineryDischarge.IsInternalTransfer.Value : false; }
        }

        /// <summary>
        /// Shared guard for the visibility flags. It is true only when the discharge and its
        /// oil-record detail exist and the waste type code is not blank or whitespace.
        /// </summary>
        private bool IsWasteTypeCodeNotNull
        {
            get
            {
                return MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && !string.IsNullOrWhiteSpace(MachineryDischarge.OilRecordDetail.WasteTypeCode);


            }
        }

        public MachineryDischargeDetailViewModel MachineryDischarge
        {
            get { return _machineryDischarge; }
            set
            {
                // IsLongLatVisible reads the discharge method of the new instance. Replacing the
                // whole object therefore has to raise it, because no child PropertyChanged fires
                // for the swap.
                if (Set(() => MachineryDischarge, ref _machineryDischarge, value))
                {
                    RaisePropertyChanged(() => IsLongLatVisible);
                }
            }
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public string TransferLabel
        {
            get { return _transferLabel; }
            set { Set(() => TransferLabel, ref _transferLabel, value); }
        }

        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get { return _voyageLookupControl; }
            set { Set(() => VoyageLookupControl, ref _voyageLookupControl, value); }
        }
        public RelayCommand CopyLatLongCommand
        {
            get
            {
                // Created lazily on first access, after which the same command instance is
                // returned.
                return _copyLatLongCommand ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong));
            }
        }
        public RelayCommand SaveCommand
        {
            // Enabled by CanSaveMachineryDischarge. RaiseCommandChanges re-queries it on busy
            // changes, child property changes and attachment collection changes.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveMachineryDischarge, CanSaveMachineryDischarge)); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Only design-time sample data is built here. Runtime setup happens in Initialise and
        /// RefreshAsync.
        /// </summary>
        public AddEditOilyWasteDischargeViewModel()
            : base(string.Empty, string.Empty, new EvraTo.Framework.Common.Model.Icons.ResourceIcon(ApplicationIcons.Oil))
        {
            // The sample values exist only for the designer, and the block is skipped at runtime.
            if (IsInDesignMode)
            {
                InitialiseLatitudeLongitudeTransferMethodLookups();
                MachineryDischarge = new MachineryDischargeDetailViewModel(NavigationContext);
                MachineryDischarge.IsInternalTransfer = null;
                MachineryDischarge.WasteDischarge.DischargeMethod = DischargeMethod.AtSea;
                MachineryDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                MachineryDischarge.WasteDischarge.StartLatDirection = "N";
                MachineryDischarge.WasteDischarge.StartLatitudeDeg = 12.00M;
                MachineryDischarge.WasteDischarge.StartLatitudeMin = 45M;
                MachineryDischarge.WasteDischarge.StartLongDirection = "E";
                MachineryDischarge.WasteDischarge.StartLongitudeDeg = 21M;
                MachineryDischarge.WasteDischarge.StartLongitudeMin = 54M;
                MachineryDischarge.WasteDischarge.EndLatDirection = "S";
                MachineryDischarge.WasteDischarge.EndLatitudeDeg = 12M;
                MachineryDischarge.WasteDischarge.EndLatitudeMin = 45M;
                MachineryDischarge.WasteDischarge.EndLongDirection = "W";
                MachineryDischarge.WasteDischarge.EndLongitudeDeg = 21M;
                MachineryDischarge.WasteDischarge.EndLongitudeMin = 54M;
                MachineryDischarge.WasteDischarge.Remarks = "Remarks";
                MachineryDischarge.OilRecordDetail.InitialQuantity = 15M;
                MachineryDischarge.OilRecordDetail.DischargedQuantity = 05M;
                MachineryDischarge.OilRecordDetail.WasteTypeCode = "D";
                MachineryDischarge.OilRecordDetail.WasteTypeCodeId = "ENVM_000045";
                MachineryDischarge.OilRecordDetail.OfficerFirstName = "JOHN";
                MachineryDischarge.OilRecordDetail.OfficerLastName = "DOE";
                OilWasteTypeList = new List<MachineryWasteTypeResponse>()
                {
                    new MachineryWasteTypeResponse(){ EnoId="ENVM_000045",Description=MachineryDischarge.OilRecordDetail.WasteTypeCode}
                };
                Items = new DocumentDetailCollectionViewModel();
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Runs the one-time setup: the direction lookups, and the rule that a transfer method must
        /// be chosen.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeTransferMethodLookups();
            CreateValidations();
        }

        public async override Task RefreshAsync(object parameter)
        {
            // Any other parameter type leaves _param null. All loading is then skipped, as is the
            // final start-state mark.
            _param = parameter as EnvironmentalManagementParameter;

            if (_param != null && _param.MenuItem != null)
            {
                IsFromApprovePopup = _param.IsForApprove;
                IsViewMode = _param.IsViewMode;
                _vesselId = _param.MenuItem.Identifier;
                // The voyage lookup reports selections through SelectetalteFenChanged, which copies
                // the id onto the entry.
                VoyageLookupControl = new VoyageLookupControlViewModel(NavigationContext, true, false, SelectetalteFenChanged) { VesselId = _vesselId };

                // An existing record is loaded only when both the vessel id and the discharge id
                // are present. Otherwise the screen builds a new blank entry, even in view mode.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    // Set before loading, so handlers fired while the record loads leave its
                    // values alone.
                    _isinitialised = true;
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", EnumsHelper.GetDescription(DischargeType.SlopCollectionTankWaste));
                    // The previous token is released before a new one is created. Every load below
                    // shares that one token, so a later refresh can cancel them together.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    await FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                }
                else
                {
                    Title = string.Format("Add {0}", EnumsHelper.GetDescription(DischargeType.SlopCollectionTankWaste));
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // Awaited before the blank record exists. CreateNewMachineryDischargeDetail
                    // assigns the start date after hooking FetchVoyageDetails, and
                    // FetchVoyageDetails compares that date with LastReportedEventDate.
                    await GetPreviouslyReportEventDate(token);
                    CreateNewMachineryDischargeDetail();
                    // A null discharge id means the attachment collection starts empty and is not
                    // refreshed from the server.
                    InitialiseFileAttachments(_vesselId, null, DischargeType.SlopCollectionTankWaste);

                    if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null)
                    {
                        BindCrewLookUp();
                        // Awaited before the parallel batch, because SetOilWasteTypeAsync reads
                        // _elbBilgeEventDetails for its preselection.
                        await GetBilgeEventDetail(token);
                        // These lookups do not depend on each other and run together.
                        // GetVesselHeaderDetail takes no token, so cancelling leaves it running.
                        await Task.WhenAll(GetVesselHeaderDetail(_vesselId), SetOilWasteTypeAsync(MachineryDischarge.WasteDischarge.DischargeMethod, token),
                        CheckIsDischargeAutoApproval(token), GetVoyageDetailsAsync(MachineryDischarge.WasteDischarge.StartDate, token), SetLocationListAsync(token),
                        SetFromTankListAsync(token), GetElectronicLogbookLockDate(token), SetToTankListAsync(token));
                    }
                }
            }

            // Records the starting state for dirty tracking. Entries from the engine logbook skip
            // this step here; OnSelectedTransferMethod records it for them instead, after the
            // prefilled transfer method is applied.
            if (_param != null && !_param.IsFromEngineLogBook)
            {
                SetObjectStartToDirty();
            }
        }

        public override void RaiseCommandChanges()
        {
            // The command exists only after SaveCommand has been read, so there is nothing to
            // re-query before that.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Closing is allowed only when neither this screen nor any of the three parts is busy.
            // A missing discharge or missing part also blocks closing.
            return !IsBusy && MachineryDischarge != null && !MachineryDischarge.IsBusy && MachineryDischarge.OilRecordDetail != null && !MachineryDischarge.OilRecordDetail.IsBusy
                    && MachineryDischarge.WasteDischarge != null && !MachineryDischarge.WasteDischarge.IsBusy;
        }

        protected override void OnIsBusyChanged()
        {
            // CanSaveMachineryDischarge depends on IsBusy, so each busy change re-queries the save
            // command.
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        #endregion

        #region Private

        private void NavigateVesselDetails()
        {
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, true, false);
            }
        }

        /// <summary>
        /// Marks the current values as the baseline on the discharge and on each part that exists.
        /// Later edits are compared with this baseline to decide dirtiness.
        /// </summary>
        private void SetObjectStartToDirty()
        {
            if (MachineryDischarge != null)
            {
                MachineryDischarge.SetStartMarkDirty();

                if (MachineryDischarge.WasteDischarge != null)
                {
                    MachineryDischarge.WasteDischarge.SetStartMarkDirty();
                }
                if (MachineryDischarge.OilRecordDetail != null)
                {
                    MachineryDischarge.OilRecordDetail.SetStartMarkDirty();
                }
                if (MachineryDischarge.InternalWasteDetail != null)
                {
                    MachineryDischarge.InternalWasteDetail.SetStartMarkDirty();
                }
            }
        }
        /// <summary>
        /// Get bilge event detail for selected enoid
        /// </summary>
        private async Task GetBilgeEventDetail(CancellationToken token)
        {
            // The bilge event is fetched only for entries opened from the engine logbook;
            // otherwise the field stays null and no preselection happens.
            if (_param != null && _param.IsFromEngineLogBook)
            {
                AddIsBusy();
                try
                {
                    // Cancellation is swallowed and leaves the field as it was.
                    _elbBilgeEventDetails = await VMService.DataService.VesselServiceCoreAPI.GetELBEventHeaderDetail(new GetELBEventHeaderDetailRequest() { Attribute = EnvironmentAttributeLookup.Bilge }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Copy Latitude Longitude
        /// </summary>
        private void CopyLatLong()
        {
            if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null)
            {
                // Delegates to the waste-discharge part, passing false. Nothing happens until that
                // part exists.
                MachineryDischarge.WasteDischarge.CopyLatLongDetails(false);
            }
        }

        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A cancelled call leaves IsAutoApproval at its previous value, which is false on
                // a fresh screen.
                IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.EnvironmentalManagementDischarge, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void CreateValidations()
        {
            // An empty string means the rule passes. UpdateListTransferMethodByBoolean removes
            // this rule while it rebuilds the list and then calls this method again to restore it.
            AddPropertyValidation(() => SelectedTransferMethod, () => SelectedTransferMethod == null ? "Transfer or disposal code cannot be blank" : string.Empty);
        }

        private void NavigateVessel()
        {
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.VesselDetail.Id);
            }
        }


        /// <summary>
        /// Revalidates the whole discharge, but only after the first save attempt has called
        /// Validate.
        /// </summary>
        private void RefreshValidate()
        {
            if (MachineryDischarge != null && _isValidate)
            {
                this.MachineryDischarge.Validate();
            }
        }

        private void RefreshValidateForTransferMethodChange()
        {
            // Revalidates just the internal-transfer and oil-record parts after IsInternalTransfer
            // changes. It needs both parts present and a prior Validate call.
            if (MachineryDischarge != null && MachineryDischarge.InternalWasteDetail != null && MachineryDischarge.OilRecordDetail != null && _isValidate)
            {
                this.MachineryDischarge.InternalWasteDetail.Validate();
                this.MachineryDischarge.OilRecordDetail.Validate();
            }
        }

        /// <summary>
        /// Runs whenever the waste type code changes. Beyond raising the two visibility flags, it
        /// resets IsInternalTransfer to null, so the user has to pick the transfer kind again.
        /// </summary>
        private void OnSelectedOilyTypeChanged()
        {
            RaisePropertyChanged(() => this.IsInitialQtyVisible);
            RaisePropertyChanged(() => this.IsRemarkVisible);

            if (MachineryDischarge != null)
            {
                MachineryDischarge.IsInternalTransfer = null;
            }

            OnTransferMethodAndOilyTypeChanged();
        }

        private void OnTransferMethodAndOilyTypeChanged()
        {
            RaisePropertyChanged(() => this.IsTransferReadOnly);
        }

        /// <summary>
        /// Loads one record by id. A null response, from failure or cancellation, falls back to a
        /// new blank entry. A copy keeps every field except the four tank quantities, which are
        /// zeroed.
        /// </summary>
        private async Task SetMachineryDischargeDetailAsync(string dischargeId, CancellationToken token)
        {
            MachineryDischargeDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetMachineryWasteDetail(dischargeId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                if (_param.CopyDischarge && response.InternalWasteDischarge != null)
                {
                    response.InternalWasteDischarge.FromTankInitialQty = 0;
                    response.InternalWasteDischarge.FromTankFinalQty = 0;
                    response.InternalWasteDischarge.ToTankFinalQty = 0;
                    response.InternalWasteDischarge.ToTankInitialQty = 0;
                }

                if (response.WasteDischargeDetail != null)
                {

                    // Direction values are trimmed, so padded values match the single-letter
                    // entries "N", "S", "E" and "W" in the direction lists.
                    if (response.WasteDischargeDetail.EndLatDirection != null)
                        response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();

                    if (response.WasteDischargeDetail.EndLongDirection != null)
                        response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();

                    if (response.WasteDischargeDetail.StartLatDirection != null)
                        response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();

                    if (response.WasteDischargeDetail.StartLongDirection != null)
                        response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                }

                // The copy flag goes into the constructor. Handlers are then wired as for a new
                // entry, except the internal-transfer part, whose handlers FetchDataAsync attaches
                // after loading.
                MachineryDischarge = new MachineryDischargeDetailViewModel(_param.CopyDischarge, response, NavigationContext);
                MachineryDischarge.IsVoyIdApplicable = false;
                // The visibility flags depend on the new instance, so bindings are told to read
                // them again.
                RefreshVisibility();
                MachineryDischarge.SaveExecuted += MachineryDischargeSaveExecuted;
                MachineryDischarge.PropertyChanged += OnPropertyChange;
                // Read later by the child's validation. The internal-transfer part is validated
                // only while one of the two tank flags is on.
                MachineryDischarge.ValidateInternalWasteDetail = () => { return IsTankDetailVisible || IsTanksDetailVisible; };
                if (MachineryDischarge.WasteDischarge != null)
                {
                    // FetchDataAsync awaits the lock date before starting this load, so the cutoff
                    // is already known. For loaded records this is the only place that sets it,
                    // because GetElectronicLogbookLockDate sets it only for new entries.
                    MachineryDischarge.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    MachineryDischarge.WasteDischarge.ValidEvent = "Cut Off";
                    MachineryDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;
                    MachineryDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                    MachineryDischarge.WasteDischarge.ValidateLatitudeLongitude = () => { return IsLongLatVisible; };
                    MachineryDischarge.WasteDischarge.ValidateReceiver = () => { return IsReceiverVisible; };
                }
                if (MachineryDischarge.OilRecordDetail != null)
                {
                    MachineryDischarge.OilRecordDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                    MachineryDischarge.OilRecordDetail.PropertyChanged += OnPropertyChange;
                    if (OilWasteTypeList != null)
                    {
                        // Matches the stored waste type id against the list if the list is already
                        // loaded. In FetchDataAsync the list loads afterwards, so the match is
                        // repeated there.
                        MachineryDischarge.OilRecordDetail.WasteTypeResponse = OilWasteTypeList.FirstOrDefault(obj => obj.EnoId == MachineryDischarge.OilRecordDetail.WasteTypeCodeId);
                    }
                }
                if (VoyageLookupControl != null && !string.IsNullOrWhiteSpace(response.VoyId))
                {
                    // Restores the saved voyage selection in the lookup control when the record
                    // has a voyage id.
                    VoyageLookupControl.UpdateSelectionFromId(response.VoyId);
                }

            }
            else
            {
                CreateNewMachineryDischargeDetail();
            }

        }

        /// <summary>
        /// Re-raises every derived visibility flag, so bindings read them again after the record or
        /// the waste type changes.
        /// </summary>
        private void RefreshVisibility()
        {
            RaisePropertyChanged(() => IsIncineratedQtyVisible);
            RaisePropertyChanged(() => IsInitialQtyVisible);
            RaisePropertyChanged(() => IsLongLatVisible);
            RaisePropertyChanged(() => IsTanksDetailVisible);
            RaisePropertyChanged(() => IsTankDetailVisible);
            RaisePropertyChanged(() => IsTransferReadOnly);
            RaisePropertyChanged(() => IsRemarkVisible);
        }

        private void CreateNewMachineryDischargeDetail()
        {
            // The current time is used unless a logbook date applies; seconds are dropped below.
            // Example: 14:37:52 becomes 14:37:00.
            var date = DateTime.Now;
            MachineryDischarge = new MachineryDischargeDetailViewModel(NavigationContext, false);
            MachineryDischarge.IsVoyIdApplicable = false;

            // Subscribed before StartDate is assigned, so any change event raised by that
            // assignment reaches FetchVoyageDetails.
            MachineryDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;

            // The logbook date is used only when it is set; DateTime.MinValue counts as no date,
            // and seconds are dropped in both branches.
            if (_param != null && _param.IsFromEngineLogBook && _param.FromDate != DateTime.MinValue)
            {
                MachineryDischarge.WasteDischarge.StartDate = new DateTime(_param.FromDate.Year, _param.FromDate.Month, _param.FromDate.Day, _param.FromDate.Hour, _param.FromDate.Minute, 0);

            }
            else
            {
                MachineryDischarge.WasteDischarge.StartDate = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
            }

            MachineryDischarge.WasteDischarge.VesselId = _vesselId;
            // Stores the numeric key of the SlopCollectionTankWaste type as the discharge type of
            // the new entry.
            MachineryDischarge.WasteDischarge.EnhType = Convert.ToInt32(DischargeType.SlopCollectionTankWaste.GetKeyValue());
            // New entries start at port with IsOws on. This matches the waste-type request, which
            // always asks for OWS items.
            MachineryDischarge.WasteDischarge.DischargeMethod = DischargeMethod.AtPort;
            MachineryDischarge.IsOws = true;
            MachineryDischarge.SaveExecuted += MachineryDischargeSaveExecuted;
            MachineryDischarge.PropertyChanged += OnPropertyChange;
            // Same rule as for loaded records: the internal-transfer part is validated only while
            // a tank flag is on.
            MachineryDischarge.ValidateInternalWasteDetail = () => { return IsTankDetailVisible || IsTanksDetailVisible; };

            if (MachineryDischarge.WasteDischarge != null)
            {
                MachineryDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;
                MachineryDischarge.WasteDischarge.ValidateLatitudeLongitude = () => { return IsLongLatVisible; };
                MachineryDischarge.WasteDischarge.ValidateReceiver = () => { return IsReceiverVisible; };
            }

            if (MachineryDischarge.OilRecordDetail != null)
            {
                MachineryDischarge.OilRecordDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                MachineryDischarge.OilRecordDetail.PropertyChanged += OnPropertyChange;
            }

            if (MachineryDischarge.InternalWasteDetail != null)
            {
                MachineryDischarge.InternalWasteDetail.PropertyChanged += OnPropertyChange;
                // The "to" details are validated only for the Tank option, not the Tanks option.
                MachineryDischarge.InternalWasteDetail.ValidateToDetails = () => { return IsTanksDetailVisible; };
            }
            // From here on, SaveAsync always saves and the change messages report Add.
            _isEntityCreated = true;
        }

        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            // The list reload runs without being awaited. The steps below therefore run against
            // the old or cleared list until the response arrives.
            _ = UpdateListTransferMethodByBoolean(GetCurrentCancellationToken());
            OnSelectedOilyTypeChanged();
            RefreshValidate();
            RefreshVisibility();
        }

        private void OnPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on any part re-queries the save command, so its enabled state
            // follows dirtiness. Only the two names below trigger more.
            RaiseCommandChanges();
            switch (e.PropertyName)
            {
                case "DischargeMethod":
                    OnDischargeMethodChange();
                    RefreshValidate();
                    break;
                case "IsInternalTransfer":
                    OnTransferMethodChange();
                    RefreshValidateForTransferMethodChange();
                    break;
            }
        }

        private void OnTransferMethodChange()
        {
            RaisePropertyChanged(() => this.IsLongLatVisible);
            RaisePropertyChanged(() => this.IsTanksDetailVisible);
            RaisePropertyChanged(() => this.IsIncineratedQtyVisible);
            OnTransferMethodAndOilyTypeChanged();
        }

        /// <summary>
        /// Resets values that depend on the discharge method: berth, officer and quantities are
        /// cleared and the crew selection is dropped. Outside loading, the waste type list is
        /// reloaded for the new method and the chosen type is cleared. OnSelectedTransferMethod
        /// then recomputes the tank flags and may clear tank and lat/long fields.
        /// </summary>
        private void OnDischargeMethodChange()
        {
            if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null)
            {
                MachineryDischarge.OilRecordDetail.BerthName = null;
                MachineryDischarge.OilRecordDetail.OfficerId = null;
                MachineryDischarge.OilRecordDetail.InitialQuantity = null;
                MachineryDischarge.OilRecordDetail.DischargedQuantity = null;
                if (!_isinitialised)
                {
                    // The list is reloaded for the new method. The reload clears the old instance
                    // and assigns a new list, so Set sees a different reference and the bound
                    // control rebinds.
                    if (MachineryDischarge.WasteDischarge != null)
                    {
                        // Not awaited; the current cancellation token is used so that a refresh
                        // can cancel it.
                        _ = SetOilWasteTypeAsync(MachineryDischarge.WasteDischarge.DischargeMethod, GetCurrentCancellationToken());
                    }
                    MachineryDischarge.OilRecordDetail.WasteTypeResponse = null;
                    MachineryDischarge.OilRecordDetail.WasteTypeCodeId = null;
                }
            }
            if (CrewLookup != null)
                CrewLookup.SelectedItem = null;

            RefreshVisibility();
            OnSelectedTransferMethod();
            RaisePropertyChanged(() => this.IsLongLatVisible);
        }

        /// <summary>
        /// Clears tank and lat/long entries after the transfer method changes, except while a
        /// record is loading. Each part's validation is removed before its fields are nulled and
        /// added back afterwards, so the clearing itself does not flag errors.
        /// </summary>
        private void RefreshDischargeDetails()
        {
            if (!_isinitialised && MachineryDischarge != null && MachineryDischarge.InternalWasteDetail != null)
            {
                MachineryDischarge.InternalWasteDetail.RemoveValidation();
                MachineryDischarge.InternalWasteDetail.SelectedFromTank = null;
                MachineryDischarge.InternalWasteDetail.SelectedToTank = null;
                MachineryDischarge.InternalWasteDetail.FromTankId = null;
                MachineryDischarge.InternalWasteDetail.ToTankId = null;
                MachineryDischarge.InternalWasteDetail.FromDischargeQty = null;
                MachineryDischarge.InternalWasteDetail.FromFinalQty = null;
                MachineryDischarge.InternalWasteDetail.FromInitialQty = null;
                MachineryDischarge.InternalWasteDetail.ToDischargeQty = null;
                MachineryDischarge.InternalWasteDetail.ToFinalQty = null;
                MachineryDischarge.InternalWasteDetail.ToInitialQty = null;
                MachineryDischarge.InternalWasteDetail.AddValidation();
            }

            if (!_isinitialised && MachineryDischarge != null && MachineryDischarge.WasteDischargeDetail != null)
            {
                MachineryDischarge.WasteDischarge.RemoveLatLongValidations();
                MachineryDischarge.WasteDischarge.StartLatDirection = null;
                MachineryDischarge.WasteDischarge.StartLatitudeMin = null;
                MachineryDischarge.WasteDischarge.StartLatitudeDeg = null;
                MachineryDischarge.WasteDischarge.EndLatDirection = null;
                MachineryDischarge.WasteDischarge.EndLatitudeDeg = null;
                MachineryDischarge.WasteDischarge.EndLatitudeMin = null;
                MachineryDischarge.WasteDischarge.StartLongDirection = null;
                MachineryDischarge.WasteDischarge.StartLongitudeDeg = null;
                MachineryDischarge.WasteDischarge.StartLongitudeMin = null;
                MachineryDischarge.WasteDischarge.EndLongDirection = null;
                MachineryDischarge.WasteDischarge.EndLongitudeDeg = null;
                MachineryDischarge.WasteDischarge.EndLongitudeMin = null;
                MachineryDischarge.WasteDischarge.AddLatLongValidations();
            }
        }

        /// <summary>
        /// Asks for waste types that apply to the given discharge method for this discharge type,
        /// restricted to OWS items. The existing list is emptied in place first. An empty or
        /// cancelled response leaves that emptied instance bound.
        /// </summary>
        private async Task SetOilWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            AddIsBusy();
            List<MachineryWasteTypeResponse> response = null;
            MachineryWasteTypeRequest request = new MachineryWasteTypeRequest() { DischargeMethod = dischargeMethod, DischargeType = DischargeType.SlopCollectionTankWaste, IsOws = true };
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetMachineryWasteType(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (OilWasteTypeList != null)
            {
                OilWasteTypeList.Clear();
            }
            if (response != null && response.Any())
            {
                OilWasteTypeList = new List<MachineryWasteTypeResponse>(response);
                // For entries opened from the engine logbook, the waste type matching the bilge
                // event's parent is preselected. The remaining fields are copied only when that
                // match exists.
                if (OilWasteTypeList != null && OilWasteTypeList.Any() && MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && _elbBilgeEventDetails != null)
                {
                    // A logbook entry whose parent has no match leaves WasteTypeResponse null, and
                    // the code fields keep their earlier values.
                    var bilgeWasteType = OilWasteTypeList.FirstOrDefault(x => x.EnoId == _elbBilgeEventDetails.ParentEnoId);
                    MachineryDischarge.OilRecordDetail.WasteTypeResponse = bilgeWasteType;
                    if (bilgeWasteType != null)
                    {
                        MachineryDischarge.OilRecordDetail.WasteTypeCode = bilgeWasteType.Description;
                        MachineryDischarge.OilRecordDetail.WasteTypeCodeId = bilgeWasteType.EnoId;
                        MachineryDischarge.OilRecordDetail.WasteTypeDescription = bilgeWasteType.LongDescription;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after MachineryDischarge.Save. The attachment upload and closing follow only when
        /// the event reports true and the saved entity carries a waste-discharge detail.
        /// </summary>
        private void MachineryDischargeSaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            if (e.Data && MachineryDischarge != null && MachineryDischarge.Entity != null && MachineryDischarge.Entity.WasteDischargeDetail != null)
            {
                _ = UploadAttachments();
            }
        }

        /// <summary>
        /// Finishes a save. With attachments present, they are uploaded against the saved discharge
        /// id before the screen clears its dirty state, notifies listeners and closes. With none,
        /// it notifies and closes at once.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (Items != null && Items.Any())
            {
                // A blank discharge id after saving means attachments are neither uploaded nor
                // finalised, and the screen stays open.
                if (!string.IsNullOrWhiteSpace(MachineryDischarge.Entity.WasteDischargeDetail.DischargeId))
                {
                    // Points the attachment parameters at the saved discharge id, so a new or
                    // copied entry's files attach to it.
                    Items.Parameters.SourceId = MachineryDischarge.Entity.WasteDischargeDetail.DischargeId;
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        response = await this.Items.UploadAttachments(_vesselId, MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EnvironmentalManagementDocuments);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A failed upload keeps the screen open and dirty. Nothing to upload, as
                    // when the attachments are unchanged, is no failure.
                    if (!response && this.Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
                    {
                        return;
                    }

                    // Send message notification for refresh attachment 
                    ClearAllIsDirty();
                    ClearIsBusy();
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // Listeners hear Add for a new or copied entry and Modify for an edited one.
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.SlopCollectionTankWaste, (_isEntityCreated || IsCopyWaste()) ? ChangeTypes.Add : ChangeTypes.Modify));

                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        // The parent id serves as the message token, so only the view that opened
                        // this screen receives the saved discharge id.
                        Messenger.Default.Send<string>(MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }

                    CloseAfterSave();
                }
            }
            else
            {
                // Without attachments, nothing is uploaded; dirty state and busy count are cleared
                // and the screen closes directly.
                ClearAllIsDirty();
                ClearIsBusy();
                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send<string>(MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                }

                Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.SlopCollectionTankWaste, (_isEntityCreated || IsCopyWaste()) ? ChangeTypes.Add : ChangeTypes.Modify));

                CloseAfterSave();
            }
        }

        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// Loads an existing record. The from tanks, lock date and to tanks are fetched one after
        /// another. The record, vessel header, locations and approval flag then load in parallel.
        /// Waste types and voyage need the loaded discharge method and start date, so they come
        /// after. Tank selection and internal-transfer wiring run last, after the busy count is
        /// released.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                await SetFromTankListAsync(token);
                await GetElectronicLogbookLockDate(token);
                await SetToTankListAsync(token);
                // The lock date must be known before SetMachineryDischargeDetailAsync copies it
                // into MaxValidDate, which is why it is awaited above.
                await Task.WhenAll(SetMachineryDischargeDetailAsync(dischargeId, token), GetVesselHeaderDetail(vesselId), SetLocationListAsync(token), CheckIsDischargeAutoApproval(token));
                if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null)
                {
                    InitialiseFileAttachments(_vesselId, MachineryDischarge.WasteDischarge.DischargeId, DischargeType.SlopCollectionTankWaste);
                    BindCrewLookUp();
                    // Waste types are requested for the record's stored discharge method, and the
                    // voyage for its stored start date.
                    await Task.WhenAll(GetVoyageDetailsAsync(MachineryDischarge.WasteDischarge.StartDate, token), SetOilWasteTypeAsync(MachineryDischarge.WasteDischarge.DischargeMethod, token));
                    // When the stored waste type exists in the list for this method, the
                    // transfer-method list loads and reselects the stored sub-item. Otherwise that
                    // list stays unloaded, and the tank flags come from the stored option type.
                    if (OilWasteTypeList != null && OilWasteTypeList.Any(obj => obj.EnoId == MachineryDischarge.OilRecordDetail.WasteTypeCodeId))
                    {
                        MachineryDischarge.OilRecordDetail.WasteTypeResponse = OilWasteTypeList.FirstOrDefault(obj => obj.EnoId == MachineryDischarge.OilRecordDetail.WasteTypeCodeId);
                        await UpdateListTransferMethodByBoolean(token);
                    }
                    else
                    {
                        if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType != null)
                        {
                            // The flags are set from the stored option type. Example: a value
                            // equal to the Tank key turns IsTanksDetailVisible on and
                            // IsTankDetailVisible off.
                            IsTanksDetailVisible = MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType == OilItemOptionType.Tank.GetKeyValue();
                            IsTankDetailVisible = MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType == OilItemOptionType.Tanks.GetKeyValue();
                        }
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // This block runs even after a cancelled load. It matches the stored tank ids against
            // the lists; an id not found selects nothing.
            if (MachineryDischarge != null && MachineryDischarge.InternalWasteDischarge != null)
            {
                if (FromTankList != null && FromTankList.Any())
                {
                    MachineryDischarge.InternalWasteDetail.SelectedFromTank = FromTankList.Where(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.FromTankId).FirstOrDefault();
                }
                if (ToTankList != null && ToTankList.Any())
                {
                    MachineryDischarge.InternalWasteDetail.SelectedToTank = ToTankList.Where(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.ToTankId).FirstOrDefault();
                    // SelectedTank is looked up in ToTankList using the stored FromTankId.
                    MachineryDischarge.InternalWasteDetail.SelectedTank = ToTankList.Where(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.FromTankId).FirstOrDefault();
                }

                MachineryDischarge.InternalWasteDetail.PropertyChanged += OnPropertyChange;
                // Wired here rather than in SetMachineryDischargeDetailAsync, after the tank
                // selections are set.
                MachineryDischarge.InternalWasteDetail.ValidateToDetails = () => { return IsTanksDetailVisible; };
            }
        }

        /// <summary>
        /// Reads the logbook lock date for this vessel's environmental logbook. Without a vessel id
        /// nothing happens. The request uses the current cancellation token, not the token
        /// argument.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail()
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.EnvironmentalDocuments.GetKeyValue(),
                    LogbookTypeId = EnvironmentalManagerLogbookType.EnvironmentalManagerLogbook.GetKeyValue()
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
                // A missing lock date leaves both ElectronicLockDate and the message unchanged.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    // The message names the logbook type's description and the lock date in long
                    // date format.
                    this.CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalManagerLogbookType.EnvironmentalManagerLogbook), ElectronicLockDate.Value.ToLongDateString());
                }
                // Applied only to new entries here; loaded records get the cutoff in
                // SetMachineryDischargeDetailAsync.
                if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null && MachineryDischarge.IsNew)
                {
                    this.MachineryDischarge.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    this.MachineryDischarge.WasteDischarge.ValidEvent = "Cut Off";
                }
            }
        }

        /// <summary>
        /// Loads the location suggestions. The old list is emptied in place. An empty or cancelled
        /// response leaves it empty instead of replacing it.
        /// </summary>
        private async Task SetLocationListAsync(CancellationToken token)
        {
            AddIsBusy();
            List<string> response = null;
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
                PreviousLocationList = new List<string>(response);
        }


        /// <summary>
        /// Loads the bilge tanks that can act as the source (IsToTank false), sorted by
        /// Description. An empty or cancelled response leaves the earlier list emptied.
        /// </summary>
        private async Task SetFromTankListAsync(CancellationToken token)
        {
            AddIsBusy();
            List<VesDischargeTankDetail> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselDischargeTanks(new GetVesselDischargeTanksRequest() { VesselId = _vesselId, TankType = VesselBunkerOilType.Bilge, IsToTank = false }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (FromTankList != null)
            {
                FromTankList.Clear();
            }
            if (response != null && response.Any())
            {
                FromTankList = new List<VesDischargeTankDetail>();
                foreach (var item in response.OrderBy(x => x.Description))
                {
                    FromTankList.Add(item);
                }
            }
        }

        /// <summary>
        /// Same as SetFromTankListAsync, but for destination tanks (IsToTank true). This list also
        /// supplies SelectedTank in FetchDataAsync.
        /// </summary>
        private async Task SetToTankListAsync(CancellationToken token)
        {
            AddIsBusy();
            List<VesDischargeTankDetail> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselDischargeTanks(new GetVesselDischargeTanksRequest() { VesselId = _vesselId, TankType = VesselBunkerOilType.Bilge, IsToTank = true }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (ToTankList != null)
            {
                ToTankList.Clear();
            }
            if (response != null && response.Any())
            {
                ToTankList = new List<VesDischargeTankDetail>();
                foreach (var item in response.OrderBy(x => x.Description))
                {
                    ToTankList.Add(item);
                }
            }
        }

        /// <summary>
        /// Builds a new crew lookup each time it is called. When the record already names an
        /// officer, that officer is preselected from the stored id, names and full name. Picks in
        /// the lookup flow back through SelectedCrewChanged.
        /// </summary>
        private void BindCrewLookUp()
        {
            BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewResponse = null;
            if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && !string.IsNullOrWhiteSpace(MachineryDischarge.OilRecordDetail.OfficerId))
            {
                var selectedManpowerViewModel = new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse() { CrewId = MachineryDischarge.OilRecordDetail.OfficerId, FirstName = MachineryDischarge.OilRecordDetail.OfficerFirstName, LastName = MachineryDischarge.OilRecordDetail.OfficerLastName },
                NavigationContext);
                selectedManpowerViewModel.FullName = MachineryDischarge.OilRecordDetail.OfficerFullName;
                selectedCrewResponse = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(selectedManpowerViewModel);
            }

            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, selectedCrewResponse, SelectedCrewChanged, false);
            CrewLookup.VesselId = _vesselId;
        }


        /// <summary>
        /// Reads the date of the last weekly collective tank ROB event for the vessel. Without a
        /// vessel id the date stays null, and FetchVoyageDetails then adds no note.
        /// </summary>
        private async Task GetPreviouslyReportEventDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                WasteROBTankDetailRequest request = new WasteROBTankDetailRequest()
                {
                    VesselId = _vesselId,
                    DischargeType = DischargeType.WeeklyCollectiveTankSpaceROB
                };
                AddIsBusy();
                try
                {
                    LastReportedEventDate = await VMService.DataService.VesselEnvManService.GetLastWeeklyEventReportedDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Runs on each start-date change. It checks the 7-day gap for new entries only and
        /// refreshes the voyage header for the new date.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            PreviouslyReportedEventNote = null;
            if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null)
            {
                // The note applies only when the start date is after the last reported date. Only
                // calendar days are compared.
                if (MachineryDischarge.IsNew && LastReportedEventDate.HasValue && MachineryDischarge.WasteDischarge.StartDate > LastReportedEventDate.Value.Date)
                {
                    var diffDays = Convert.ToInt32((MachineryDischarge.WasteDischarge.StartDate.Date - LastReportedEventDate.Value.Date).TotalDays);
                    // Example: last event on the 1st and start on the 10th gives 9 days, so the
                    // note appears; a start on the 8th gives exactly 7, so it does not.
                    if (diffDays > 7)
                        PreviouslyReportedEventNote = string.Format("Previous weekly event has been reported on {0}. Current event report date is {1}, which is more than 7 days from last reported Voyage/Weekly Bilge ROB event.", LastReportedEventDate.Value.Date.ToShortDateString(),
                        MachineryDischarge.WasteDischarge.StartDate.Date.ToShortDateString());
                }

                var token = GetCurrentCancellationToken();
                // The voyage fetch is started without being awaited.
                var task = GetVoyageDetailsAsync(MachineryDischarge.WasteDischarge.StartDate, token);
            }
        }

        /// <summary>
        /// Fetches the voyage active on the given date for this vessel. The old voyage view model
        /// is cleaned up only after the call returns. A null or cancelled response leaves
        /// VoyageDetails null.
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
            // These single-letter lists are what the trimmed direction values in
            // SetMachineryDischargeDetailAsync must match.
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        /// <summary>
        /// Creates the attachment collection once per screen. A copy gets a null source id, so the
        /// original's files are not loaded. Add, edit and delete are allowed only outside view
        /// mode. The collection refreshes from the server only for an existing, non-copied record.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (Items == null && _param != null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters() { SourceId = _param.CopyDischarge ? null : dischargeId, VesselId = vesselId, DocumentSubModule = SubModule.EnvironmentalManagementDischarge, CanAddFunc = CanUpdateAttachment, CanDeleteFunc = CanUpdateAttachment, CanEditFunc = CanUpdateAttachment
                    ,
                    IsAuditLog = true, Category = DocumentCategory.EnvironmentalManagementDocuments, EtxId = "GLAS00000083"});

                // Adding or removing attachments re-queries the save command.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }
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
        /// Copies the chosen crew member's id and names onto the oil record. A null selection, or
        /// one without an entity, blanks all three fields.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                MachineryDischarge.OilRecordDetail.OfficerId = selectedCrewDetails.Entity.CrewId;
                MachineryDischarge.OilRecordDetail.OfficerFirstName = selectedCrewDetails.Entity.FirstName;
                MachineryDischarge.OilRecordDetail.OfficerLastName = selectedCrewDetails.Entity.LastName;
            }
            else if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null)
            {
                MachineryDischarge.OilRecordDetail.OfficerId = null;
                MachineryDischarge.OilRecordDetail.OfficerFirstName = null;
                MachineryDischarge.OilRecordDetail.OfficerLastName = null;
            }
        }

        /// <summary>
        /// Reuses the header view model across calls and only updates its vessel id before
        /// refreshing. No token is passed, so this refresh cannot be cancelled.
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

        private bool CanSaveMachineryDischarge()
        {
            // Saving needs an idle screen and a dirty navigation context.
            return !IsBusy && NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Returns true only when the base rules (such as the transfer-method rule) and
        /// MachineryDischarge.Validate both pass; a missing discharge gives false. The stored
        /// result also enables live revalidation from then on.
        /// </summary>
        public override bool Validate()
        {
            _isValidate = true;
            if (!base.Validate())
            {
                _isValidate = _isValidate && base.Validate();
            }
            _isValidate = MachineryDischarge != null && MachineryDischarge.Validate() && _isValidate;

            return _isValidate;
        }

        private void SaveMachineryDischarge()
        {
            if (Validate())
            {
                // With a mandatory proof attribute and no remaining (non-deleted) attachment, the
                // user is asked first. The save continues only when the dialog returns true.
                if (AttachmentMandatoryObject != null && Items != null && !Items.Any(x => !x.IsDeleted))
                {
                    // Confirm runs its callback with the user's answer. Only a true answer
                    // continues, and a null or false answer drops the save.
                    VMService.DialogService.Confirm("A discharge or service report is expected for this Event.\nSave without adding an attachment?",
                      (confirmed) =>
                      {
                          if (confirmed.HasValue && confirmed.Value)
                          {
                              if (!IsFromApprovePopup)
                              {
                                  EvraTo.Framework.Common.Model.DialogParameters dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters();
                                  dialogParameters.OkButtonContent = "OK";
                                  dialogParameters.CancelButtonContent = "Cancel";
                                  dialogParameters.Content = "The event should be submitted for approval once complete.";
                                  dialogParameters.Closed = (validuser) =>
                                  {
                                      if (validuser.HasValue && validuser.Value)
                                      {
                                          var task = SaveAsync();
                                      }
                                  };
                                  VMService.DialogService.Confirm(dialogParameters);

                              }
                              else
                              {
                                  var task = SaveAsync();
                              }
                          }
                      });
                }
                else
                {
                    // Outside the approval popup, a reminder about submitting for approval comes
                    // first, and the save runs only on OK. From the approval popup, the save runs
                    // at once.
                    if (!IsFromApprovePopup)
                    {
                        EvraTo.Framework.Common.Model.DialogParameters dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters();
                        dialogParameters.OkButtonContent = "OK";
                        dialogParameters.CancelButtonContent = "Cancel";
                        dialogParameters.Content = "The event should be submitted for approval once complete.";
                        dialogParameters.Closed = (validuser) =>
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                var task = SaveAsync();
                            }
                        };
                        VMService.DialogService.Confirm(dialogParameters);

                    }
                    else
                    {
                        var task = SaveAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Saves or, when nothing changed, only uploads and closes. A copy first loses its
        /// discharge id and internal-transfer id, so saving creates a new record rather than
        /// overwriting the source.
        /// </summary>
        private async Task SaveAsync()
        {
            if (_param.CopyDischarge)
            {
                if (MachineryDischarge.WasteDischargeDetail != null)
                {
                    MachineryDischarge.WasteDischargeDetail.DischargeId = null;
                }
                if (MachineryDischarge.InternalWasteDetail != null)
                {
                    MachineryDischarge.InternalWasteDetail.EidId = null;
                }
            }
            AddIsBusy();
            try
            {
                // A newly created entry is always saved. An existing or copied one is saved only
                // when all four objects exist and at least one is dirty.
                if (_isEntityCreated ||
                    (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null && MachineryDischarge.OilRecordDetail != null && MachineryDischarge.InternalWasteDetail != null &&
                (MachineryDischarge.IsDirty || MachineryDischarge.WasteDischarge.IsDirty || MachineryDischarge.OilRecordDetail.IsDirty || MachineryDischarge.InternalWasteDetail.IsDirty)))
                {
                    if (MachineryDischarge != null && SelectedTransferMethod != null && MachineryDischarge.OilRecordDetail != null)
                    {
                        // The chosen transfer method is copied onto the oil record just before
                        // saving. Without a selection, the stored sub-item values are kept.
                        MachineryDischarge.OilRecordDetail.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                    }

                    // When the save completes, MachineryDischargeSaveExecuted takes over the
                    // attachment upload and closing.
                    await MachineryDischarge.Save();
                }
                else if (!_isEntityCreated)
                {
                    // Reached when nothing in the record is dirty. Attachments are uploaded
                    // directly against the existing discharge id.
                    if (Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId, MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EnvironmentalManagementDocuments);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();

                    // Send message notification for refresh attachment 
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // In this branch _isEntityCreated is false, so the message reports Add only
                    // for a copy.
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.SlopCollectionTankWaste, (_isEntityCreated || IsCopyWaste()) ? ChangeTypes.Add : ChangeTypes.Modify));

                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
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
        /// Clears dirty state on the discharge, each existing part, each attachment and this
        /// screen. After that the save command disables, since it needs a dirty context.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (MachineryDischarge != null)
            {
                MachineryDischarge.ClearIsDirty();
                if (MachineryDischarge.WasteDischarge != null)
                {
                    MachineryDischarge.WasteDischarge.ClearIsDirty();
                }
                if (MachineryDischarge.OilRecordDetail != null)
                {
                    MachineryDischarge.OilRecordDetail.ClearIsDirty();
                }
                if (MachineryDischarge.InternalWasteDetail != null)
                {
                    MachineryDischarge.InternalWasteDetail.ClearIsDirty();
                }
            }
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            ClearIsDirty();
        }

        /// <summary>
        /// Rebuilds the transfer or disposal options for the chosen waste type. It expects
        /// OilRecordDetail.WasteTypeResponse to be set, because its Description is sent as the
        /// code. The blank-selection rule is removed first, so clearing the selection during the
        /// reload does not flag it, and CreateValidations restores the rule at the end.
        /// </summary>
        private async Task UpdateListTransferMethodByBoolean(CancellationToken token)
        {
            RemovePropertyValidation(() => SelectedTransferMethod);
            List<OilItems> response = null;
            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }
            // Outside loading, the old choice is dropped, because it may not belong to the new
            // waste type.
            if (!_isinitialised && SelectedTransferMethod != null)
            {
                SelectedTransferMethod = null;
            }
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new GetOilItemSubCodeRequest() { EnoCode = MachineryDischarge.OilRecordDetail.WasteTypeResponse.Description, EnoType = Convert.ToInt32(DischargeType.SlopCollectionTankWaste.GetKeyValue()) }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // At port, only items with ApplicableAtport true are kept; at sea, only items with
                // ApplicableAtSea true; for any other method, all items are kept.
                if (MachineryDischarge.WasteDischarge != null && MachineryDischarge.WasteDischarge.IsDischargeAtPort)
                    response = response.Where(x => x.ApplicableAtport == true).ToList();

                if (MachineryDischarge.WasteDischarge != null && MachineryDischarge.WasteDischarge.IsDischargeAtSea)
                    response = response.Where(x => x.ApplicableAtSea == true).ToList();
                TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext)));

                // Preselection follows a fixed order. The logbook event's EnoId comes first, and
                // no match there leaves nothing selected. Next comes the stored sub-item id. Last,
                // a single remaining option is picked when nothing is selected. Example: after
                // filtering, one item with no selection is picked.
                if (_elbBilgeEventDetails != null && TransferMethodByBoolean != null && TransferMethodByBoolean.Any())
                {
                    SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault(x => x.EnoId == _elbBilgeEventDetails.EnoId);
                }
                else if (TransferMethodByBoolean != null && MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && MachineryDischarge.OilRecordDetail.WasteTypeSubItemId != null)
                {
                    if (TransferMethodByBoolean.Any(x => x.EnoId == MachineryDischarge.OilRecordDetail.WasteTypeSubItemId))
                    {
                        SelectedTransferMethod = TransferMethodByBoolean.Where(x => x.EnoId == MachineryDischarge.OilRecordDetail.WasteTypeSubItemId).FirstOrDefault();
                    }
                }
                else if (TransferMethodByBoolean != null && TransferMethodByBoolean.Count == 1 && SelectedTransferMethod == null)
                {
                    SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                }
                // Loading counts as finished once the first list has been built. Later waste type
                // or method changes clear dependent fields again.
                _isinitialised = false;
            }

            CreateValidations();
        }

        /// <summary>
        /// On Selecting Transfer Method In Lookup.
        /// </summary>
        private void OnSelectedTransferMethod()
        {
            ValidateOWSQtyNote = null;
            IsTanksDetailVisible = false;
            IsTankDetailVisible = false;
            if (SelectedTransferMethod != null)
            {
                IsTanksDetailVisible = (SelectedTransferMethod.EalIdOptionType == OilItemOptionType.Tank.GetKeyValue());
                IsTankDetailVisible = (SelectedTransferMethod.EalIdOptionType == OilItemOptionType.Tanks.GetKeyValue());
            }
            RaisePropertyChanged(() => IsReceiverVisible);
            RaisePropertyChanged(() => IsLongLatVisible);
            setTransferLabel();
            RefreshDischargeDetails();

            if (_param != null && _param.IsFromEngineLogBook)
            {
                SetObjectStartToDirty();
            }
            // A null selection passes a null id, which clears AttachmentMandatoryObject without
            // calling the service.
            _ = GetAttributesByItemCodeIdAsync(SelectedTransferMethod != null ? SelectedTransferMethod.EnoId : null, GetCurrentCancellationToken());
        }

        /// <summary>
        /// Reads the attributes of the chosen item. A blank id or a cancelled call leaves data
        /// null, which clears the mandatory-attachment marker and skips the OWS note. Both lookups
        /// require LongDescription to equal the Mandatory key.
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
                finally
                {
                    RemoveIsBusy();
                }
            }

            AttachmentMandatoryObject = data != null ? data.FirstOrDefault(x => x.LookupCode == EnvironmentAttributeLookup.EntryProof.GetKeyValue() && x.LongDescription == EnvironmentAttachmentMandatoryType.Mandatory.GetKeyValue()) : null;
            var validateQtyObj = data != null ? data.FirstOrDefault(x => x.LookupCode == EnvironmentAttributeLookup.ValidateQty.GetKeyValue() && x.LongDescription == EnvironmentAttachmentMandatoryType.Mandatory.GetKeyValue()) : null;
            if (validateQtyObj != null)
            {
                // The OWS quantity note is fetched only when the item marks quantity validation as
                // mandatory.
                await GetValidateQtyDescAsync(validateQtyObj, cancellationToken);
            }
        }

        /// <summary>
        /// Fetches the vessel's OWS value. The lookup's Description serves as the format string,
        /// and its {0} placeholder receives the value rounded to two decimals. Example: 3.14159 is
        /// shown as 3.14. A missing value leaves the note null.
        /// </summary>
        private async Task GetValidateQtyDescAsync(EvraTo.DataServices.Shared.Contracts.Common.Lookup validateQtyObj, CancellationToken cancellationToken)
        {
            decimal? data = null;
            AddIsBusy();
            try
            {
                data = await VMService.DataService.VesselEnvManService.GetVesselOWSValue(_vesselId, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (data.HasValue)
            {
                ValidateOWSQtyNote = string.Format(validateQtyObj.Description, Math.Round(data.Value, 2).ToString());
            }
        }
        /// <summary>
        /// Sets the transfer quantity label based on transfer method selection
        /// </summary>
        private void setTransferLabel()
        {
            if (SelectedTransferMethod != null)
            {
                if (SelectedTransferMethod.EnoDescription.Contains("Incinerated"))
                {
                    TransferLabel = "Incinerated Quantity (m³)";
                }
                else if (SelectedTransferMethod.EnoDescription.Contains("Evaporated"))
                {
                    TransferLabel = "Evaporated Quantity (m³)";
                }
                else
                {
                    TransferLabel = "Quantity (m³)";
                }
            }
            else if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && !string.IsNullOrWhiteSpace(MachineryDischarge.OilRecordDetail.WasteTypeSubItemDescription)
            && MachineryDischarge.OilRecordDetail.WasteTypeSubItemDescription.Contains("Incinerated"))
            {
                TransferLabel = "Incinerated Quantity (m³)";
            }
            else if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && !string.IsNullOrWhiteSpace(MachineryDischarge.OilRecordDetail.WasteTypeSubItemDescription)
            && MachineryDischarge.OilRecordDetail.WasteTypeSubItemDescription.Contains("Evaporated"))
            {
                TransferLabel = "Evaporated Quantity (m³)";
            }
            else
            {
                TransferLabel = "Quantity (m³)";
            }
        }

        private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
        {
            if (MachineryDischarge != null)
            {
                // A null item or a blank VoyageId clears the voyage id on the discharge.
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VoyageId))
                {
                    MachineryDischarge.VoyId = selectedItem.VoyageId;
                }
                else
                {
                    MachineryDischarge.VoyId = null;
                }
            }
        }

        /// <summary>
        /// Detaches every handler and validation delegate that this screen attached to the
        /// discharge parts, so they no longer call back into it. It then cleans up and releases the
        /// children and lookup lists before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                // The handler is detached before Items.Cleanup, so the collection's teardown does
                // not re-query the save command.
                this.Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                this.Items.Cleanup();
                this.Items = null;
            }
            if (MachineryDischarge != null)
            {
                MachineryDischarge.SaveExecuted -= MachineryDischargeSaveExecuted;
                MachineryDischarge.PropertyChanged -= OnPropertyChange;
                if (MachineryDischarge.WasteDischarge != null)
                {
                    MachineryDischarge.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    MachineryDischarge.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                    MachineryDischarge.WasteDischarge.ValidateReceiver = null;
                    MachineryDischarge.WasteDischarge.ValidateLatitudeLongitude = null;
                }
                if (MachineryDischarge.OilRecordDetail != null)
                {
                    MachineryDischarge.OilRecordDetail.WasteTypeCodeChanged -= OnWasteTypeCodeChanged;
                    MachineryDischarge.OilRecordDetail.PropertyChanged -= OnPropertyChange;
                    // This delegate is cleared here even though this screen does not set it.
                    MachineryDischarge.OilRecordDetail.ValidateDischargeQuantity = null;
                }
                if (MachineryDischarge.InternalWasteDetail != null)
                {
                    MachineryDischarge.InternalWasteDetail.ValidateToDetails = null;
                    MachineryDischarge.InternalWasteDetail.PropertyChanged -= OnPropertyChange;
                }
                MachineryDischarge.Cleanup();
                MachineryDischarge = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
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
            if (FromTankList != null)
            {
                FromTankList.Clear();
                FromTankList = null;
            }
            if (ToTankList != null)
            {
                ToTankList.Clear();
                ToTankList = null;
            }
            if (OilWasteTypeList != null)
            {
                OilWasteTypeList.Clear();
                OilWasteTypeList = null;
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

            _elbBilgeEventDetails = null;
            // Dropping the command means a later read of SaveCommand creates a new one.
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
