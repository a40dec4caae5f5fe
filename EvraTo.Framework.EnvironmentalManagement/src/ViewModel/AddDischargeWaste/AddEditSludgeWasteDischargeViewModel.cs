/*
 * Runs the add, view, edit and copy screen for a single oily-mixture-tank discharge record.
 * RefreshAsync reads an EnvironmentalManagementParameter. When it carries both a vessel id and a
 * discharge id, FetchDataAsync loads the stored record; otherwise a blank
 * MachineryDischargeDetailViewModel is built and its lookups are loaded together. The waste
 * discharge, oil record and internal transfer child models feed PropertyChanged and
 * WasteTypeCodeChanged back into this class, which reloads transfer methods, clears dependent
 * fields and re-raises the visibility flags. Saving validates, may ask for confirmation, calls
 * MachineryDischarge.Save and, on SaveExecuted, uploads attachments, clears dirty state, sends
 * messages and closes. The _isinitialised flag shields loaded values from these resets until the
 * first transfer-method reload has finished.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.EngineLogbook;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.Contracts.Custom.Vessel;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
    using EvraTo.Framework.Common.Model.EngineLogBook;

    /// <summary>
    /// The view model for adding, viewing, editing or copying a sludge waste discharge.
    /// </summary>
    public class AddEditSludgeWasteDischargeViewModel : BaseNavigationViewModel
    {
        #region variables
        /// <summary>
        /// Tanks of type OilyMixture with IsToTank set, loaded by SetToTankListAsync. They become
        /// ToTankList, serve as the default source for FromTankList, and are used to restore a
        /// stored from-tank.
        /// </summary>
        private List<VesDischargeTankDetail> _sludgeTankList;
        /// <summary>
        /// Bilge tanks with IsToTank false, loaded by SetFromTankListAsync(token). They replace the
        /// sludge list as FromTankList only when the selected method has the Tank option type and
        /// EnoId "GLAS00000013".
        /// </summary>
        private List<VesDischargeTankDetail> _bilgeTankList;
        /// <summary>
        /// Filled only when the screen is opened from the engine logbook. Its ParentEnoId
        /// preselects the waste type and its EnoId preselects the transfer method. While it is set,
        /// OnWasteTypeCodeChanged keeps the current cancellation token instead of releasing it.
        /// </summary>
        private EngineLogbookEventHeaderResponse _elbSludgeEventDetails;
        private string _previouslyReportedEventNote;
        private DataServices.Shared.Contracts.Common.Lookup _attachmentMandatoryObject;
        private bool _isFromApprovePopup;
        private bool _isAutoApproval;
        private string _transferLabel;
        /// <summary>
        /// True only while an existing record is loading. It stops
        /// UpdateListTransferMethodByBoolean, RefreshDischargeDetails and OnDischargeMethodChange
        /// from clearing loaded selections and values. It is reset to false once a transfer-method
        /// reload gets a response.
        /// </summary>
        private bool _isinitialised;
        private EnvironmentalManagementParameter _param;
        private string _vesselId;
        /// <summary>
        /// Set when CreateNewMachineryDischargeDetail builds a blank record. SaveAsync then calls
        /// Save without checking dirty flags, and the change message reports Add rather than
        /// Update.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// Holds the result of the last Validate call. RefreshValidate and
        /// RefreshValidateForTransferMethodChange re-run child validation only while it is true, so
        /// edits made before the first successful Validate do not trigger validation.
        /// </summary>
        private bool _isValidate;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private SpecialisedObservableCollection<string> _previousLocationList;
        private List<MachineryWasteTypeResponse> _sludgeWasteTypeList;
        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;
        private OilItemsViewModel _selectedTransferMethodMethod;
        private List<VesDischargeTankDetail> _fromTankList;
        private List<VesDischargeTankDetail> _toTankList;
        private List<string> _latitudeDirectionList;
        private List<string> _longitudeDirectionList;
        private bool _isTanksDetailVisible;
        /// <summary>
        /// Approval lock date of the oily mixture electronic logbook. It becomes the discharge's
        /// MaxValidDate, and CutOffDateMessage is built from it.
        /// </summary>
        private DateTime? _electronicLockDate;
        private string _cutOffDateMessage;
        private bool _isTankDetailVisible;
        /// <summary>
        /// Date of the last reported weekly ROB event. FetchVoyageDetails compares new start dates
        /// against it to decide whether to warn about a gap of more than seven days.
        /// </summary>
        private DateTime? _lastReportedEventDate;
        private MachineryDischargeDetailViewModel _machineryDischarge;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private DocumentDetailCollectionViewModel _items;
        private bool _isViewMode;
        private VoyageLookupControlViewModel _voyageLookupControl;
        #endregion

        #region [Properties]
        /// <summary>
        ///  Previously reported note.
        /// </summary>
        public string PreviouslyReportedEventNote
        {
            get { return _previouslyReportedEventNote; }
            set { Set(() => PreviouslyReportedEventNote, ref _previouslyReportedEventNote, value); }
        }

        /// <summary>
        /// Non-null when the attributes of the selected transfer method include an
        /// attachments-mandatory entry of the OtherStorage kind. When set and no live attachment
        /// exists, SaveMachineryDischarge asks the user to confirm before saving.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.Lookup AttachmentMandatoryObject
        {
            get { return _attachmentMandatoryObject; }
            set { Set(() => AttachmentMandatoryObject, ref _attachmentMandatoryObject, value); }
        }

        /// <summary>
        /// Gets or sets an value indicating whether call is from approve popup.
        /// </summary>
        public bool IsFromApprovePopup
        {
            // True when the screen was opened from the approval popup; SaveMachineryDischarge then
            // skips the "submit for approval" reminder dialog.
            get
            {
                return _isFromApprovePopup;
            }

            set
            {
                Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value);
            }
        }

        /// <summary>
        /// is auto approval
        /// </summary>
        public bool IsAutoApproval
        {
            // Set by CheckIsDischargeAutoApproval for the EnvironmentalWaste workflow; it keeps
            // its previous value if that request is cancelled.
            get { return _isAutoApproval; }
            set { Set(() => IsAutoApproval, ref _isAutoApproval, value); }
        }

        /// <summary>
        /// Gets or sets the transfer label.
        /// </summary>
        /// <value>The transfer label.</value>
        public string TransferLabel
        {
            // Label shown for the quantity field, chosen by setTransferLabel from the words in the
            // transfer method description.
            get
            {
                return _transferLabel;
            }
            set
            {
                Set(() => TransferLabel, ref _transferLabel, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        /// <summary>
        /// Location names from the advance notification service; SetLocationListAsync empties and
        /// refills the same collection instance.
        /// </summary>
        public SpecialisedObservableCollection<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        public List<MachineryWasteTypeResponse> SludgeWasteTypeList
        {
            get { return _sludgeWasteTypeList; }
            set { Set(() => SludgeWasteTypeList, ref _sludgeWasteTypeList, value); }
        }

        /// <summary>
        /// Transfer or disposal methods for the current waste type, filtered by whether the
        /// discharge is at port or at sea. UpdateListTransferMethodByBoolean replaces the whole
        /// collection on each reload.
        /// </summary>
        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean
        {
            get { return _transferMethodByBoolean; }
            set { Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value); }
        }

        /// <summary>
        /// Gets or sets the transfer method.
        /// </summary>
        /// <value>The transfer method.</value>
        public OilItemsViewModel SelectedTransferMethod
        {
            get
            {
                return _selectedTransferMethodMethod;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // method again does not clear tanks or lat/long through OnSelectedTransferMethod.
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethodMethod, value))
                {
                    OnSelectedTransferMethod();
                }
            }
        }

        /// <summary>
        /// Source tanks for an internal transfer. SetFromTankListAsync() chooses between bilge and
        /// sludge tanks, sorted by Description.
        /// </summary>
        public List<VesDischargeTankDetail> FromTankList
        {
            get { return _fromTankList; }
            set { Set(() => FromTankList, ref _fromTankList, value); }
        }

        public List<VesDischargeTankDetail> ToTankList
        {
            get { return _toTankList; }
            set { Set(() => ToTankList, ref _toTankList, value); }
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
        /// Disable transfer method and nature dropdown if an oil type is selected.
        /// </summary>
        public bool IsTransferReadOnly => IsWasteTypeCodeNotNull;

        /// <summary>
        /// Gets a value indicating whether the latitude and longitude details are visible.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool IsLongLatVisible
        {
            get
            {
                // Requires a non-null discharge that is at sea. With a method selected, the result
                // is its IsLatLongApplicable, and null counts as false. With no method selected,
                // the result comes from the stored OilRecord's
                // WasteTypeSubItemIsLatLongApplicable, or is false when that is absent. Example:
                // at sea with a selected method whose IsLatLongApplicable is true gives true; the
                // same method at port gives false.
                return MachineryDischarge != null
                    && MachineryDischarge.WasteDischarge != null
                    && MachineryDischarge.WasteDischarge.IsDischargeAtSea
                    && (SelectedTransferMethod != null ? SelectedTransferMethod.IsLatLongApplicable ?? false : ((this.MachineryDischarge.OilRecord != null && MachineryDischarge.OilRecord.WasteTypeSubItemIsLatLongApplicable != null) ? MachineryDischarge.OilRecord.WasteTypeSubItemIsLatLongApplicable.Value : false)
                     || SelectedTransferMethod != null);
            }
        }

        /// <summary>
        /// Shown for methods whose option type is Tank. It also drives ValidateToDetails and
        /// ValidateInternalWasteDetail on the child models.
        /// </summary>
        public bool IsTanksDetailVisible
        {
            get { return _isTanksDetailVisible; }
            set { Set(() => IsTanksDetailVisible, ref _isTanksDetailVisible, value); }
        }

        /// <summary>
        /// Electronic locked date.
        /// </summary>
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
        /// Gets or sets the cut off data message.
        /// </summary>
        public string CutOffDateMessage
        {
            get
            {
                return _cutOffDateMessage;
            }

            set
            {
                Set(() => CutOffDateMessage, ref _cutOffDateMessage, value);
            }
        }
        /// <summary>
        /// Shown for methods whose option type is Drm. Together with IsTanksDetailVisible it
        /// decides whether the internal waste detail is validated.
        /// </summary>
        public bool IsTankDetailVisible
        {
            get { return _isTankDetailVisible; }
            set { Set(() => IsTankDetailVisible, ref _isTankDetailVisible, value); }
        }

        public bool IsReceiverVisible
        {
            get
            {
                // Applies only to port discharges. Waste type "G" always shows the receiver; waste
                // type "C" shows it only when the selected method's EnoId is "ENV_MAN00008".
                // Example: at port with code "C" and no method selected gives false. The
                // WasteDischarge validator calls this through ValidateReceiver.
                return this.MachineryDischarge != null
                && this.MachineryDischarge.WasteDischarge != null && this.MachineryDischarge.WasteDischarge.IsDischargeAtPort
                && MachineryDischarge.OilRecordDetail != null
                && (MachineryDischarge.OilRecordDetail.WasteTypeCode == "G" ||
                (MachineryDischarge.OilRecordDetail.WasteTypeCode == "C" && SelectedTransferMethod != null && SelectedTransferMethod.EnoId == "ENV_MAN00008"));
            }
        }

        /// <summary>
        /// Backs IsTransferReadOnly and guards the spill alert in OnSelectedSludgeTypeChanged. A
        /// blank or whitespace code counts as not set.
        /// </summary>
        private bool IsWasteTypeCodeNotNull => MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && !string.IsNullOrWhiteSpace(MachineryDischarge.OilRecordDetail.WasteTypeCode);

        /// <summary>
        /// Loaded by GetPreviouslyReportEventDate before a new record is created, so
        /// FetchVoyageDetails has it when the start date changes.
        /// </summary>
        public DateTime? LastReportedEventDate
        {
            get { return _lastReportedEventDate; }
            set { Set(() => LastReportedEventDate, ref _lastReportedEventDate, value); }
        }

        /// <summary>
        /// Gets or sets the machinery discharge detail.
        /// </summary>
        /// <value>
        /// The machinery discharge detail.
        /// </value>
        public MachineryDischargeDetailViewModel MachineryDischarge
        {
            // The record being edited, owning the WasteDischarge, OilRecordDetail and
            // InternalWasteDetail children. It is replaced, not mutated, when a record is loaded
            // or created.
            get { return _machineryDischarge; }
            set
            {
                // IsLongLatVisible reads through this instance, so swapping the record must
                // re-raise it.
                if (Set(() => MachineryDischarge, ref _machineryDischarge, value))
                {
                    RaisePropertyChanged(() => IsLongLatVisible);
                }
            }
        }

        /// <summary>
        /// Rebuilt by BindCrewLookUp; its callback SelectedCrewChanged copies the chosen officer
        /// into OilRecordDetail.
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        /// <summary>
        /// Attachment collection, created once by InitialiseFileAttachments. SaveMachineryDischarge
        /// checks it for mandatory attachments, and UploadAttachments sends it after a save.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the form is enabled for editing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is view mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsViewMode
        {
            // Feeds CanUpdateAttachment, so attachments cannot be added, edited or deleted in view
            // mode.
            get
            {
                return _isViewMode;
            }

            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }
        /// <summary>
        /// Recreated on every RefreshAsync for the current vessel. Selecting a voyage writes
        /// MachineryDischarge.VoyId through SelectetalteFenChanged.
        /// </summary>
        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get
            {
                return _voyageLookupControl;
            }

            set
            {
                Set(() => VoyageLookupControl, ref _voyageLookupControl, value);
            }
        }
        #endregion

        #region [Relay Commands]
        private RelayCommand _copyLatLongCommand;
        public RelayCommand CopyLatLongCommand
        {
            get
            {
                // Created on first access and reused; it copies lat/long through
                // WasteDischarge.CopyLatLongDetails.
                return _copyLatLongCommand ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. Its CanExecute is re-checked only when
                // RaiseCommandChanges runs, which happens on busy changes, child property changes
                // and attachment changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveMachineryDischarge, CanSaveMachineryDischarge));
            }
        }

        #endregion

        #region [Constructors]
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditSludgeWasteDischargeViewModel" /> class.
        /// </summary>
        public AddEditSludgeWasteDischargeViewModel()
            : base(string.Empty, string.Empty, new ResourceIcon(string.Empty))
        {
            // The designer gets a filled sample record. At runtime the constructor leaves every
            // field empty, and Initialise and RefreshAsync build the state.
            if (IsInDesignMode)
            {
                MachineryDischarge = new MachineryDischargeDetailViewModel(NavigationContext);
                MachineryDischarge.IsInternalTransfer = null;
                MachineryDischarge.WasteDischarge.DischargeMethod = DischargeMethod.AtSea;
                MachineryDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                MachineryDischarge.WasteDischarge.StartLatDirection = "N";
                MachineryDischarge.WasteDischarge.StartLatitudeDeg = 12.00M;
                MachineryDischarge.WasteDischarge.StartLatitudeMin = 45;
                MachineryDischarge.WasteDischarge.StartLongDirection = "E";
                MachineryDischarge.WasteDischarge.StartLongitudeDeg = 21;
                MachineryDischarge.WasteDischarge.StartLongitudeMin = 54;
                MachineryDischarge.WasteDischarge.EndLatDirection = "S";
                MachineryDischarge.WasteDischarge.EndLatitudeDeg = 12;
                MachineryDischarge.WasteDischarge.EndLatitudeMin = 45;
                MachineryDischarge.WasteDischarge.EndLongDirection = "W";
                MachineryDischarge.WasteDischarge.EndLongitudeDeg = 21;
                MachineryDischarge.WasteDischarge.EndLongitudeMin = 54;
                MachineryDischarge.WasteDischarge.Remarks = "Remarks";
                MachineryDischarge.OilRecordDetail.InitialQuantity = 15;
                MachineryDischarge.OilRecordDetail.DischargedQuantity = 5;
                MachineryDischarge.OilRecordDetail.WasteTypeCode = "G";
                MachineryDischarge.OilRecordDetail.WasteTypeCodeId = "ENVM_000045";
                MachineryDischarge.OilRecordDetail.OfficerFirstName = "JOHN";
                MachineryDischarge.OilRecordDetail.OfficerLastName = "DOE";
                SludgeWasteTypeList = new List<MachineryWasteTypeResponse>() { new MachineryWasteTypeResponse() { EnoId = "ENVM_000045", Description = MachineryDischarge.OilRecordDetail.WasteTypeCode } };
                Items = new DocumentDetailCollectionViewModel();
            }
        }
        #endregion
        #region [Overriden Methods]
        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // Fills the N/S and E/W direction lists and registers the blank-method validation.
            // Both are needed before any record is bound.
            this.InitialiseLatitudeLongitudeTransferMethodLookups();
            // Register validation
            CreateValidations();
        }

        /// <summary>
        /// Refreshes the or does inital setup
        /// </summary>
        /// <param name="parameter">The navigation parameter</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not an EnvironmentalManagementParameter, or one without a
            // MenuItem, leaves the screen untouched.
            _param = parameter as EnvironmentalManagementParameter;
            if (_param != null && _param.MenuItem != null)
            {
                this.IsFromApprovePopup = _param.IsForApprove;
                this.IsViewMode = _param.IsViewMode;
                this._vesselId = _param.MenuItem.Identifier;
                VoyageLookupControl = new VoyageLookupControlViewModel(NavigationContext, true, false, SelectetalteFenChanged)
                {
                    VesselId = this._vesselId,
                };
                // A vessel id together with a discharge id means an existing record is viewed,
                // edited or copied. Anything else starts a new record.
                if (!string.IsNullOrWhiteSpace(this._vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    // Set before loading so the first transfer-method reload keeps the stored
                    // method and does not wipe the stored tank and lat/long values.
                    this._isinitialised = true;
                    this.Title = string.Format(_param.CopyDischarge ? "Copy {0}" :
                                                this.IsViewMode ? "View {0}" : "Edit {0}",
                        DischargeType.OilyMixtureTanks.GetDescription());                    

                    // A fresh cancellation token is created for this load after the previous one
                    // is released.
                    ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    await FetchDataAsync(_param.WasteDischargeId, this._vesselId, token);
                }
                else
                {
                    Title = string.Format("Add {0}",
                        DischargeType.OilyMixtureTanks.GetDescription());

                    ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    // Awaited first so LastReportedEventDate is known before the new record exists
                    // and start-date changes can produce the seven-day note.
                    await GetPreviouslyReportEventDate(token);
                    CreateNewMachineryDischargeDetail();
                    this.InitialiseFileAttachments(this._vesselId, null, DischargeType.OilyMixtureTanks);
                    if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null)
                    {
                        this.BindCrewLookUp();
                        // Awaited before the parallel batch because SetSludgeWasteTypeAsync reads
                        // _elbSludgeEventDetails to preselect the waste type.
                        await GetSludgeEventDetail(token);
                        // These loads run concurrently and share one token.
                        // SetFromTankListAsync(token) only loads the bilge tanks here;
                        // FromTankList itself is filled later, when a method is selected.
                        await Task.WhenAll(
                            GetVesselHeaderDetail(this._vesselId),
                            this.CheckIsDischargeAutoApproval(token),
                            SetSludgeWasteTypeAsync(MachineryDischarge.WasteDischarge.DischargeMethod, token),
                            GetVoyageDetailsAsync(MachineryDischarge.WasteDischarge.StartDate, token),
                            SetLocationListAsync(token),
                            SetFromTankListAsync(token),
                            GetElectronicLogbookLockDate(token),
                            SetToTankListAsync(token)
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // _saveCommand stays null until SaveCommand is first read, so there may be nothing to
            // refresh yet.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is blocked while this view model or any of the three child models is busy.
            // It is also refused when MachineryDischarge or one of those children is null.
            return !IsBusy &&
                MachineryDischarge != null && !MachineryDischarge.IsBusy &&
                MachineryDischarge.OilRecordDetail != null && !MachineryDischarge.OilRecordDetail.IsBusy &&
                MachineryDischarge.WasteDischarge != null && !MachineryDischarge.WasteDischarge.IsBusy;
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();

            // CanSaveMachineryDischarge depends on IsBusy, so each busy change re-evaluates the
            // save command.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Does nothing without a vessel id. The request uses DischargeType.OilyMixtureROB. A
        /// cancelled request leaves LastReportedEventDate unchanged, and AddIsBusy and RemoveIsBusy
        /// stay paired through the finally block.
        /// </summary>
        private async Task GetPreviouslyReportEventDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new WasteROBTankDetailRequest()
                {
                    VesselId = _vesselId,
                    DischargeType = DischargeType.OilyMixtureROB
                };
                AddIsBusy();
                try
                {
                    LastReportedEventDate = await VMService.DataService.VesselEnvManService.GetLastWeeklyEventReportedDate(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    /* Operation cancelled, ignore */
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        private async Task GetSludgeEventDetail(CancellationToken token)
        {
            // Runs only when opened from the engine logbook. It asks for the event header of the
            // Sludge attribute, which supplies the preselected waste type and transfer method.
            if (_param != null && _param.IsFromEngineLogBook)
            {
                AddIsBusy();
                try
                {
                    _elbSludgeEventDetails = await VMService.DataService.VesselServiceCoreAPI.GetELBEventHeaderDetail(new GetELBEventHeaderDetailRequest { Attribute = EnvironmentAttributeLookup.Sludge }, token);
                }
                catch (OperationCanceledException)
                {
                    /* Operation cancelled, ignore */
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        private void CopyLatLong()
        {
            if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null)
            {
                // Passes false to CopyLatLongDetails; nothing happens while the record or its
                // WasteDischarge is missing.
                MachineryDischarge.WasteDischarge.CopyLatLongDetails(false);
            }
        }
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                this.IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.EnvironmentalWaste, token);
            }
            catch (OperationCanceledException)
            {
                /* Operation cancelled, ignore */
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private void CreateValidations()
        {
            // The rule only checks for a null selection. UpdateListTransferMethodByBoolean removes
            // it at the start of a reload and registers it again only when the reload gets a
            // response.
            this.AddPropertyValidation(() => this.SelectedTransferMethod,
            () => SelectedTransferMethod == null ? "Transfer or disposal code cannot be blank" : string.Empty);
        }
        private void RefreshValidate()
        {
            // Re-runs record validation only after a Validate call has succeeded, so dependent
            // fields are rechecked once the user has saved successfully.
            if (this.MachineryDischarge != null && this._isValidate)
            {
                this.MachineryDischarge.Validate();
            }
        }

        private void RefreshValidateForTransferMethodChange()
        {
            // Revalidates only the internal transfer and oil record parts, and only when both
            // exist and the last Validate passed.
            if (this.MachineryDischarge != null && this.MachineryDischarge.InternalWasteDetail != null && this.MachineryDischarge.OilRecordDetail != null && this._isValidate)
            {
                this.MachineryDischarge.InternalWasteDetail.Validate();
                this.MachineryDischarge.OilRecordDetail.Validate();
            }
        }

        private void OnSelectedSludgeTypeChanged()
        {
            if (MachineryDischarge != null)
            {
                // A new waste type clears the internal-transfer choice, which raises
                // IsInternalTransfer and runs OnTransferMethodChange through OnPropertyChange.
                this.MachineryDischarge.IsInternalTransfer = null;
            }
            // Waste type code "G" makes the user report the event as a spill incident. The alert
            // is informational and does not stop editing.
            if (this.IsWasteTypeCodeNotNull && this.MachineryDischarge.OilRecordDetail.WasteTypeCode == "G")
            {
                this.VMService.DialogService.Alert("This is a Spill. This must be reported as an incident in HazOcc.");
            }
            this.OnTransferMethodAndOilyTypeChanged();
            this.RefreshVisibility();
        }

        private void OnTransferMethodAndOilyTypeChanged()
        {
            this.RaisePropertyChanged(() => this.IsTransferReadOnly);
        }

        /// <summary>
        /// Loads the stored record; a cancelled or empty request falls through to creating a blank
        /// record instead.
        /// </summary>
        private async Task SetMachineryDischargeDetailAsync(string dischargeId, CancellationToken token)
        {
            MachineryDischargeDetail response = null;
            // start the wait cursor
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetMachineryWasteDetail(dischargeId, token);
            }
            catch (OperationCanceledException)
            {
                /* Operation cancelled, ignore */
            }
            finally
            {
                // stop the wait cursor
                RemoveIsBusy();
            }
            if (response != null)
            {
                if (this._param.CopyDischarge)
                {
                    //We need to start with zero balance quantites when copying
                    if (response.InternalWasteDischarge != null)
                    {
                        response.InternalWasteDischarge.FromTankInitialQty = 0;
                        response.InternalWasteDischarge.FromTankFinalQty = 0;
                        response.InternalWasteDischarge.ToTankFinalQty = 0;
                        response.InternalWasteDischarge.ToTankInitialQty = 0;
                    }
                }
                // Stored direction codes are trimmed so they compare equal to the "N"/"S"/"E"/"W"
                // entries of the direction lists.
                if (response.WasteDischargeDetail != null)
                {
                    if (response.WasteDischargeDetail.EndLatDirection != null)
                        response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();
                    if (response.WasteDischargeDetail.EndLongDirection != null)
                        response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();
                    if (response.WasteDischargeDetail.StartLatDirection != null)
                        response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();
                    if (response.WasteDischargeDetail.StartLongDirection != null)
                        response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                }
                // The first argument tells the child model whether it is a copy.
                MachineryDischarge = new MachineryDischargeDetailViewModel(this._param.CopyDischarge, response, this.NavigationContext, false);
                // The voyage is chosen through VoyageLookupControl, which writes VoyId through
                // SelectetalteFenChanged.
                MachineryDischarge.IsVoyIdApplicable = false;
                // Restores the stored voyage in the lookup; a blank VoyId leaves the lookup
                // unselected.
                if (this.VoyageLookupControl != null && !string.IsNullOrWhiteSpace(response.VoyId))
                {
                    this.VoyageLookupControl.UpdateSelectionFromId(response.VoyId);
                }

                RefreshVisibility();

                // Each handler attached here is detached again in Cleanup.
                MachineryDischarge.SaveExecuted += this.MachineryDischargeSaveExecuted;
                MachineryDischarge.PropertyChanged += this.OnPropertyChange;
                // The lambda is evaluated at validation time, so the internal waste detail is
                // validated only while a Tank or Drm method is selected.
                MachineryDischarge.ValidateInternalWasteDetail = () => this.IsTankDetailVisible || this.IsTanksDetailVisible;

                if (MachineryDischarge.WasteDischarge != null)
                {
                    // FetchDataAsync awaits GetElectronicLogbookLockDate before this load, so the
                    // lock date is already known when it becomes the maximum valid date.
                    MachineryDischarge.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    MachineryDischarge.WasteDischarge.ValidEvent = "Cut Off";
                    MachineryDischarge.WasteDischarge.PropertyChanged += this.OnPropertyChange;
                    MachineryDischarge.WasteDischarge.StartOnlyDateChange += this.FetchVoyageDetails;
                    MachineryDischarge.WasteDischarge.ValidateLatitudeLongitude = () => this.IsLongLatVisible;
                    MachineryDischarge.WasteDischarge.ValidateReceiver = () => this.IsReceiverVisible;
                }

                if (MachineryDischarge.OilRecordDetail != null)
                {
                    MachineryDischarge.OilRecordDetail.WasteTypeCodeChanged += this.OnWasteTypeCodeChanged;
                    MachineryDischarge.OilRecordDetail.PropertyChanged += this.OnPropertyChange;
                    // The waste type list may not be loaded yet at this point; FetchDataAsync sets
                    // WasteTypeResponse again once SetSludgeWasteTypeAsync has finished.
                    if (SludgeWasteTypeList != null)
                    {
                        MachineryDischarge.OilRecordDetail.WasteTypeResponse =
                 SludgeWasteTypeList.FirstOrDefault(obj => obj.EnoId == MachineryDischarge.OilRecordDetail.WasteTypeCodeId);
                    }
                }
            }
            else
            {
                // This also sets _isEntityCreated, so a later save treats the record as new.
                CreateNewMachineryDischargeDetail();
            }

        }

        private void RefreshVisibility()
        {
            // Re-raises every visibility and read-only flag the view binds, after a change of
            // record, waste type or discharge method.
            this.RaisePropertyChanged(() => IsLongLatVisible);
            this.RaisePropertyChanged(() => this.IsTanksDetailVisible);
            this.RaisePropertyChanged(() => this.IsTankDetailVisible);
            this.RaisePropertyChanged(() => this.IsReceiverVisible);
            this.RaisePropertyChanged(() => this.IsTransferReadOnly);
        }

        private void CreateNewMachineryDischargeDetail()
        {
            // Seconds are dropped from the default start. Example: a current time of 14:37:52
            // gives a StartDate of 14:37:00. A FromDate from the engine logbook is truncated the
            // same way.
            var dateTimeAsOn =  DateTime.Now; 
            MachineryDischarge = new MachineryDischargeDetailViewModel(NavigationContext, false);
            MachineryDischarge.IsVoyIdApplicable = false;
            MachineryDischarge.WasteDischarge.StartOnlyDateChange += this.FetchVoyageDetails;
            //Set the Default DateTime from WasteDischarge.StartDate para as this is copy from ELB
            if (_param != null && _param.IsFromEngineLogBook && _param.FromDate != DateTime.MinValue)
            {
                MachineryDischarge.WasteDischarge.StartDate = new DateTime(_param.FromDate.Year, _param.FromDate.Month, _param.FromDate.Day, _param.FromDate.Hour, _param.FromDate.Minute, 0);
            }
            else
            {
                MachineryDischarge.WasteDischarge.StartDate = new DateTime(dateTimeAsOn.Year, dateTimeAsOn.Month, dateTimeAsOn.Day, dateTimeAsOn.Hour, dateTimeAsOn.Minute, 0);
            }
            MachineryDischarge.WasteDischarge.VesselId = _vesselId;
            // The record type is stored as the integer key of DischargeType.OilyMixtureTanks.
            MachineryDischarge.WasteDischarge.EnhType = Convert.ToInt32(DischargeType.OilyMixtureTanks.GetKeyValue());
            MachineryDischarge.WasteDischarge.DischargeMethod = DischargeMethod.AtSea;
            MachineryDischarge.IsOws = false;
            // Dirty baselines are taken after the defaults are assigned, so the defaults do not
            // count as user edits.
            MachineryDischarge.SetStartMarkDirty();
            if (MachineryDischarge.WasteDischarge != null)
            {
                MachineryDischarge.WasteDischarge.SetStartMarkDirty();
            }
            if (MachineryDischarge.OilRecordDetail != null)
            {
                // When opened from the engine logbook, the oil record baseline is taken in
                // SetSludgeWasteTypeAsync instead, after the preselected waste type has been
                // written.
                if (!(_param != null && _param.IsFromEngineLogBook))
                {
                    MachineryDischarge.OilRecordDetail.SetStartMarkDirty();
                }
            }
            MachineryDischarge.SaveExecuted += this.MachineryDischargeSaveExecuted;
            MachineryDischarge.PropertyChanged += this.OnPropertyChange;
            MachineryDischarge.ValidateInternalWasteDetail = () => this.IsTankDetailVisible || this.IsTanksDetailVisible;
            if (MachineryDischarge.WasteDischarge != null)
            {
                MachineryDischarge.WasteDischarge.PropertyChanged += this.OnPropertyChange;
                MachineryDischarge.WasteDischarge.ValidateLatitudeLongitude = () => this.IsLongLatVisible;
                MachineryDischarge.WasteDischarge.ValidateReceiver = () => this.IsReceiverVisible;
            }
            if (MachineryDischarge.OilRecordDetail != null)
            {
                MachineryDischarge.OilRecordDetail.WasteTypeCodeChanged += this.OnWasteTypeCodeChanged;
                MachineryDischarge.OilRecordDetail.PropertyChanged += this.OnPropertyChange;
            }
            if (MachineryDischarge.InternalWasteDetail != null)
            {
                MachineryDischarge.InternalWasteDetail.PropertyChanged += this.OnPropertyChange;
                MachineryDischarge.InternalWasteDetail.ValidateToDetails = () => this.IsTanksDetailVisible;
                // Duplicate to-tanks are allowed only for the Tank method with EnoId
                // "GLAS00000013", the same case in which bilge tanks become the from-list.
                MachineryDischarge.InternalWasteDetail.AllowToTankDuplicate = () => this.SelectedTransferMethod != null && this.SelectedTransferMethod.EalIdOptionType == OilItemOptionType.Tank.GetKeyValue() && this.SelectedTransferMethod.EnoId == "GLAS00000013";
            }
            // Only this method sets the flag. Loading an existing record leaves it false unless
            // that load fails and falls back to a blank record.
            this._isEntityCreated = true;
        }

        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            // Without engine logbook details, the running token is released before a new one is
            // created. With them, the current token is kept.
            if (_elbSludgeEventDetails == null)
            {
                this.ReleaseCurrentCancelationToken();
            }
            var token = this.CreateCurrentCancelationToken();
            // The reload is not awaited, so the steps below run on the current selection before
            // the new method list arrives.
            Task update = this.UpdateListTransferMethodByBoolean(token);
            this.OnSelectedSludgeTypeChanged();
            this.RefreshValidate();
            this.RefreshVisibility();
        }

        /// <summary>
        /// Shared by the record and its three child models. Any property change re-checks the save
        /// command, and only DischargeMethod and IsInternalTransfer, matched by name, trigger
        /// further work.
        /// </summary>
        private void OnPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
            if (e.PropertyName == "DischargeMethod")
            {
                this.OnDischargeMethodChange();
                this.RefreshValidate();
            }

            if (e.PropertyName == "IsInternalTransfer")
            {
                this.OnTransferMethodChange();
                this.RefreshValidateForTransferMethodChange();
            }
        }

        /// <summary>
        /// Runs when IsInternalTransfer changes and re-raises the visibility flags that depend on
        /// the transfer choice.
        /// </summary>
        private void OnTransferMethodChange()
        {
            this.RaisePropertyChanged(() => this.IsLongLatVisible);
            this.RaisePropertyChanged(() => this.IsTanksDetailVisible);
            this.RaisePropertyChanged(() => this.IsTankDetailVisible);
            this.RaisePropertyChanged(() => this.IsReceiverVisible);
            this.OnTransferMethodAndOilyTypeChanged();
        }

        private void OnDischargeMethodChange()
        {
            // Changing between port and sea clears berth, officer and quantities, because they
            // belong to the previous method.
            if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null)
            {
                MachineryDischarge.OilRecordDetail.BerthName = null;
                MachineryDischarge.OilRecordDetail.OfficerId = null;
                MachineryDischarge.OilRecordDetail.InitialQuantity = null;
                MachineryDischarge.OilRecordDetail.DischargedQuantity = null;
                // The waste type is cleared only after the first load. The list is reloaded for
                // the new method into a new instance, so the setter sees a different reference
                // and raises the change that makes the view rebind.
                if (!this._isinitialised)
                {
                    if (MachineryDischarge.WasteDischarge != null)
                    {
                        _ = SetSludgeWasteTypeAsync(MachineryDischarge.WasteDischarge.DischargeMethod, GetCurrentCancellationToken());
                    }
                    MachineryDischarge.OilRecordDetail.WasteTypeResponse = null;
                    MachineryDischarge.OilRecordDetail.WasteTypeCodeId = null;
                }
            }
            // The officer selection is cleared in the lookup too, so that it matches the cleared
            // OfficerId.
            if (CrewLookup != null)
                CrewLookup.SelectedItem = null;
            // The method list is reloaded under a fresh token because its port/sea filter depends
            // on the new discharge method.
            this.ReleaseCurrentCancelationToken();
            Task update = this.UpdateListTransferMethodByBoolean(this.CreateCurrentCancelationToken());
            this.RefreshVisibility();
            //.This is to handle if there is no transfer methods are filtered out
            OnSelectedTransferMethod();
        }

        private void RefreshDischargeDetails()
        {
            // Runs only after the first load, so stored values survive loading. Validation is
            // removed before the tank fields are nulled and added back afterwards.
            if (!this._isinitialised && MachineryDischarge != null && MachineryDischarge.InternalWasteDetail != null)
            {
                MachineryDischarge.InternalWasteDetail.RemoveValidation();
                MachineryDischarge.InternalWasteDetail.SelectedFromTank = null;
                MachineryDischarge.InternalWasteDetail.SelectedToTank = null;
                MachineryDischarge.InternalWasteDetail.FromTankId = null;
                MachineryDischarge.InternalWasteDetail.ToTankId = null;
                MachineryDischarge.InternalWasteDetail.FromFinalQty = null;
                MachineryDischarge.InternalWasteDetail.FromInitialQty = null;
                MachineryDischarge.InternalWasteDetail.ToDischargeQty = null;
                MachineryDischarge.InternalWasteDetail.ToFinalQty = null;
                MachineryDischarge.InternalWasteDetail.ToInitialQty = null;
                MachineryDischarge.InternalWasteDetail.FromDischargeQty = null;
                MachineryDischarge.InternalWasteDetail.AddValidation();
            }
            // Lat/long fields are cleared the same way, with their validations removed while the
            // fields are nulled.
            if (!this._isinitialised && MachineryDischarge != null && MachineryDischarge.WasteDischargeDetail != null)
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
        /// Rebuilds the method list for the current waste type and chooses a selection. An earlier
        /// reload that is still running can be stopped only through the token passed in.
        /// </summary>
        private async Task UpdateListTransferMethodByBoolean(CancellationToken token)
        {
            this.RemovePropertyValidation(() => this.SelectedTransferMethod);
            List<OilItems> response = null;
            if (TransferMethodByBoolean != null)
            {
                // The old collection is emptied and dropped, so the setter below receives a new
                // instance.
                this.TransferMethodByBoolean.Clear();
                this.TransferMethodByBoolean = null;
            }
            // After the first load, a stale selection is cleared before the new list arrives.
            // During the first load it is kept so the stored method can be matched.
            if (!_isinitialised && SelectedTransferMethod != null)
            {
                this.SelectedTransferMethod = null;
            }

            AddIsBusy();
            try
            {
                // The request is keyed by the description of the selected waste type, with EnoType
                // 1.
                response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new GetOilItemSubCodeRequest { EnoCode = this.MachineryDischarge.OilRecordDetail.WasteTypeResponse.Description, EnoType = 1 }, token);
            }
            catch (OperationCanceledException)
            {
                /* Operation cancelled, ignore */
            }
            finally
            {
                // stop the wait cursor
                RemoveIsBusy();
            }

            if (response != null)
            {
                // At port only items with ApplicableAtport true remain; at sea only items with
                // ApplicableAtSea true remain. Null flags are dropped in both cases.
                if (MachineryDischarge.WasteDischarge != null && MachineryDischarge.WasteDischarge.IsDischargeAtPort) response = response.Where(x => x.ApplicableAtport == true).ToList();
                if (MachineryDischarge.WasteDischarge != null && MachineryDischarge.WasteDischarge.IsDischargeAtSea) response = response.Where(x => x.ApplicableAtSea == true).ToList();

                SpecialisedObservableCollection<OilItemsViewModel> transferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));
                this.TransferMethodByBoolean = transferMethodByBoolean;

                // Selection order: the engine logbook EnoId first, then the stored
                // WasteTypeSubItemId if it is in the list, then the only item when exactly one
                // remains and nothing is selected. Example: one item left and no prior choice
                // selects it. When an earlier rule applies but finds no match, the later rules are
                // not tried.
                if (_elbSludgeEventDetails != null && TransferMethodByBoolean != null && TransferMethodByBoolean.Any())
                {
                    this.SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault(x => x.EnoId == _elbSludgeEventDetails.EnoId);
                }
                else if (TransferMethodByBoolean != null && MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && MachineryDischarge.OilRecordDetail.WasteTypeSubItemId != null)
                {
                    if (TransferMethodByBoolean.Any(x => x.EnoId == MachineryDischarge.OilRecordDetail.WasteTypeSubItemId))
                    {
                        this.SelectedTransferMethod = TransferMethodByBoolean.Where(x => x.EnoId == MachineryDischarge.OilRecordDetail.WasteTypeSubItemId).FirstOrDefault();
                    }
                }
                else if (TransferMethodByBoolean != null && TransferMethodByBoolean.Count == 1 && SelectedTransferMethod == null)
                {
                    this.SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                }

                // Validation comes back only after the list is rebuilt. Clearing _isinitialised
                // then ends the protection of loaded values.
                this.CreateValidations();
                _isinitialised = false;
            }
        }

        private void OnSelectedTransferMethod()
        {
            // Clearing runs first, then the tank flags are reset and set again from the new
            // method's option type. Example: a Drm method shows the single-tank detail and hides
            // the from/to tanks.
            this.RefreshDischargeDetails();
            this.IsTanksDetailVisible = false;
            this.IsTankDetailVisible = false;
            if (SelectedTransferMethod != null)
            {
                this.IsTanksDetailVisible = this.SelectedTransferMethod.EalIdOptionType == OilItemOptionType.Tank.GetKeyValue();
                this.IsTankDetailVisible = this.SelectedTransferMethod.EalIdOptionType == OilItemOptionType.Drm.GetKeyValue();
            }
            this.RaisePropertyChanged(() => this.IsReceiverVisible);
            this.RaisePropertyChanged(() => this.IsLongLatVisible);
            this.setTransferLabel();
            // Calls the synchronous overload, which only rebuilds FromTankList from tanks that are
            // already loaded.
            SetFromTankListAsync();
            // Started without awaiting. A null method passes a null EnoId, which leaves
            // AttachmentMandatoryObject null.
            var getAtt = this.GetAttributesByItemCodeIdAsync(this.SelectedTransferMethod != null ? this.SelectedTransferMethod.EnoId : null, this.GetCurrentCancellationToken());
        }

        /// <summary>
        /// Synchronous despite its name. It rebuilds FromTankList from the bilge or sludge list
        /// depending on the selected method, sorted by Description.
        /// </summary>
        private void SetFromTankListAsync()
        {
            if (FromTankList == null)
            {
                FromTankList = new List<VesDischargeTankDetail>();
            }
            FromTankList.Clear();
            if (this.SelectedTransferMethod != null && this.SelectedTransferMethod.EalIdOptionType == OilItemOptionType.Tank.GetKeyValue() && this.SelectedTransferMethod.EnoId == "GLAS00000013")
            {
                if (_bilgeTankList != null)
                {
                    this.FromTankList = _bilgeTankList.OrderBy(x => x.Description).ToList();
                }
            }
            else
            {
                if (this._sludgeTankList != null)
                {
                    this.FromTankList = this._sludgeTankList.OrderBy(x => x.Description).ToList();
                }
            }
            // While loading, a stored from-tank missing from the chosen list is appended from the
            // sludge tanks, so the saved selection can still be displayed.
            if (this._isinitialised && MachineryDischarge != null && MachineryDischarge.InternalWasteDischarge != null && MachineryDischarge.InternalWasteDischarge.FromTankId != null)
            {
                if (!this.FromTankList.Any(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.FromTankId))
                {

                    if (this._sludgeTankList != null && this._sludgeTankList.Any(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.FromTankId))
                    {
                        this.FromTankList.Add(this._sludgeTankList.FirstOrDefault(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.FromTankId));
                    }

                }
            }
        }

        /// <summary>
        /// A blank EnoId skips the request and clears AttachmentMandatoryObject. A cancelled
        /// request does the same.
        /// </summary>
        private async Task GetAttributesByItemCodeIdAsync(string enoId, CancellationToken cancellationToken)
        {
            List<DataServices.Shared.Contracts.Common.Lookup> data = null;
            if (!string.IsNullOrWhiteSpace(enoId))
            {
                this.AddIsBusy();
                try
                {
                    data = await this.VMService.DataService.VesselEnvManService.GetAttributesByItemCodeId(enoId, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    /* Operation cancelled, ignore */
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
            // Both the lookup code and the long description must match for attachments to become
            // mandatory.
            this.AttachmentMandatoryObject = data != null ? data.FirstOrDefault(x => x.LookupCode == EnvironmentAttributeLookup.AttachmentsMandatory.GetKeyValue() && x.LongDescription == EnvironmentAttachmentMandatoryType.OtherStorage.GetKeyValue()) : null;
        }
        /// <summary>
        /// The label follows a case-sensitive search for "Incinerated", then "Evaporated", in the
        /// selected method's description. With no method selected, the stored sub-item description
        /// is searched instead. Example: a description containing "Evaporated" but not
        /// "Incinerated" gives "Evaporated Quantity (m³)".
        /// </summary>
        private void setTransferLabel()
        {
            if (this.SelectedTransferMethod != null)
            {
                if (this.SelectedTransferMethod.EnoDescription.Contains("Incinerated"))
                {
                    this.TransferLabel = "Incinerated Quantity (m³)";
                }
                else if (this.SelectedTransferMethod.EnoDescription.Contains("Evaporated"))
                {
                    this.TransferLabel = "Evaporated Quantity (m³)";
                }
                else
                {
                    this.TransferLabel = "Quantity (m³)";
                }
            }
            else
            {
                if (this.MachineryDischarge != null && this.MachineryDischarge.OilRecordDetail != null && !string.IsNullOrWhiteSpace(this.MachineryDischarge.OilRecordDetail.WasteTypeSubItemDescription) && this.MachineryDischarge.OilRecordDetail.WasteTypeSubItemDescription.Contains("Incinerated"))
                {
                    this.TransferLabel = "Incinerated Quantity (m³)";
                }
                else if (this.MachineryDischarge != null && this.MachineryDischarge.OilRecordDetail != null && !string.IsNullOrWhiteSpace(this.MachineryDischarge.OilRecordDetail.WasteTypeSubItemDescription) && this.MachineryDischarge.OilRecordDetail.WasteTypeSubItemDescription.Contains("Evaporated"))
                {
                    this.TransferLabel = "Evaporated Quantity (m³)";
                }
                else
                {
                    this.TransferLabel = "Quantity (m³)";
                }
            }
        }

        /// <summary>
        /// Loads the waste types for one discharge method with IsOws false.
        /// </summary>
        private async Task SetSludgeWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            // start the wait indicator
            AddIsBusy();
            List<MachineryWasteTypeResponse> response = null;
            var request = new MachineryWasteTypeRequest() { DischargeMethod = dischargeMethod, DischargeType = DischargeType.OilyMixtureTanks, IsOws = false };
            // Get Waste Types
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetMachineryWasteType(request, token);
            }
            catch (OperationCanceledException)
            {
                /* Operation cancelled, ignore */
            }
            finally
            {
                // stop the wait indicator
                RemoveIsBusy();
            }
            // check if we already have one
            if (SludgeWasteTypeList != null)
            {
                // The old list is emptied in place. A new list instance is assigned only when the
                // response has items, so an empty response leaves an empty list.
                this.SludgeWasteTypeList.Clear();
            }
            if (response != null && response.Any())
            {
                SludgeWasteTypeList = new List<MachineryWasteTypeResponse>(response);

                if (SludgeWasteTypeList != null && SludgeWasteTypeList.Any())
                {
                    if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null)
                    {
                        // With engine logbook details, the waste type whose EnoId equals the
                        // event's ParentEnoId is selected. Its code, id and long description are
                        // copied into the oil record.
                        if (_elbSludgeEventDetails != null)
                        {
                            var sludgeWasteType = SludgeWasteTypeList.FirstOrDefault(x => x.EnoId == _elbSludgeEventDetails.ParentEnoId);
                            MachineryDischarge.OilRecordDetail.WasteTypeResponse = sludgeWasteType;
                            if (sludgeWasteType != null)
                            {
                                MachineryDischarge.OilRecordDetail.WasteTypeCode = sludgeWasteType.Description;
                                MachineryDischarge.OilRecordDetail.WasteTypeCodeId = sludgeWasteType.EnoId;
                                MachineryDischarge.OilRecordDetail.WasteTypeDescription = sludgeWasteType.LongDescription;
                            }
                            // The baseline skipped in CreateNewMachineryDischargeDetail is taken
                            // here, after the preselected waste type has been written.
                            if (_param.IsFromEngineLogBook)
                            {
                                MachineryDischarge.OilRecordDetail.SetStartMarkDirty();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised by MachineryDischarge after Save. Only a successful save with a saved
        /// WasteDischargeDetail starts the attachment upload, which is not awaited.
        /// </summary>
        private void MachineryDischargeSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e.Data)
            {
                if (this.MachineryDischarge != null && this.MachineryDischarge.Entity != null && this.MachineryDischarge.Entity.WasteDischargeDetail != null)
                {
                    var t = this.UploadAttachments();
                }
            }
        }

        /// <summary>
        /// Closes the screen after telling listeners about the change. With attachments, it closes
        /// only once they are uploaded or nothing is left to upload.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (this.Items != null && this.Items.Any())
            {
                // A saved record without a DischargeId gives attachments nothing to attach to, so
                // the screen stays open.
                if (!string.IsNullOrWhiteSpace(this.MachineryDischarge.Entity.WasteDischargeDetail.DischargeId))
                {
                    Items.Parameters.SourceId = this.MachineryDischarge.Entity.WasteDischargeDetail.DischargeId;
                    bool uploaded = false;
                    AddIsBusy();
                    try
                    {
                        uploaded = await this.Items.UploadAttachments(_vesselId, this.MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.MachineryLog);
                    }
                    catch (OperationCanceledException)
                    {
                        /* Operation cancelled, ignore */
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A failed upload keeps the screen open and dirty. Nothing to upload, as
                    // when the attachments are unchanged, is no failure.
                    if (uploaded || !this.Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
                    {
                        this.ClearAllIsDirty();
                        ClearIsBusy();
                        Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                        // Copies and newly created records are reported as Add; edits of stored
                        // records are reported as Update.
                        Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(this.MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.OilyMixtureTanks, this._isEntityCreated || IsCopyWaste() ? ChangeTypes.Add : ChangeTypes.Update));
                        if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                        {
                            // The parent screen, when one is named, receives the discharge id on a
                            // message token equal to its ParentId.
                            Messenger.Default.Send<string>(MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                        }
                        this.CloseAfterSave();
                    }
                }
            }
            else
            {
                this.ClearAllIsDirty();
                ClearIsBusy();
                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send<string>(MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                }

                Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(this.MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.OilyMixtureTanks, this._isEntityCreated || IsCopyWaste() ? ChangeTypes.Add : ChangeTypes.Update));
                this.CloseAfterSave();
            }
        }

        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// The bilge tanks, lock date and sludge tanks load in sequence before the record, because
        /// the record's MaxValidDate and tank restoring read them.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                await SetFromTankListAsync(token);
                await GetElectronicLogbookLockDate(token);
                await SetToTankListAsync(token);
                await Task.WhenAll(
                    SetMachineryDischargeDetailAsync(dischargeId, token),
                    GetVesselHeaderDetail(vesselId),
                    SetLocationListAsync(token),
                    CheckIsDischargeAutoApproval(token)
                );
            }
            catch (OperationCanceledException)
            {
                /* Operation cancelled, ignore */
            }
            finally
            {
                RemoveIsBusy();
            }
            // The steps below need the loaded record. When the load was cancelled and a blank
            // record exists instead, they run against that blank record.
            if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null)
            {
                this.InitialiseFileAttachments(this._vesselId, MachineryDischarge.WasteDischarge.DischargeId, DischargeType.OilyMixtureTanks);
                this.BindCrewLookUp();
                AddIsBusy();
                try
                {
                    await Task.WhenAll(
                        GetVoyageDetailsAsync(MachineryDischarge.WasteDischarge.StartDate, token),
                        SetSludgeWasteTypeAsync(MachineryDischarge.WasteDischarge.DischargeMethod, token));
                    // When the stored waste type is in the fresh list, the method list is reloaded
                    // and keeps the stored method because _isinitialised is still set. Otherwise
                    // the tank visibility comes from the stored option type.
                    if (SludgeWasteTypeList != null && SludgeWasteTypeList.Any(obj => obj.EnoId == MachineryDischarge.OilRecordDetail.WasteTypeCodeId))
                    {
                        MachineryDischarge.OilRecordDetail.WasteTypeResponse = SludgeWasteTypeList.FirstOrDefault(obj => obj.EnoId == MachineryDischarge.OilRecordDetail.WasteTypeCodeId);
                        await UpdateListTransferMethodByBoolean(token);
                    }
                    else if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType != null)
                    {
                        this.IsTanksDetailVisible = MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType == OilItemOptionType.Tank.GetKeyValue();
                        this.IsTankDetailVisible = MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType == OilItemOptionType.Drm.GetKeyValue();
                    }
                }
                catch (OperationCanceledException)
                {
                    /* Operation cancelled, ignore */
                }
                finally
                {
                    RemoveIsBusy();
                }
                // The stored from-tank is looked up in the sludge list, then in the bilge list, so
                // a match in the bilge list wins. To-tank and single-tank selections are taken
                // from ToTankList.
                if (MachineryDischarge.InternalWasteDischarge != null)
                {
                    if (this._sludgeTankList != null && this._sludgeTankList.Any(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.FromTankId))
                    {
                        MachineryDischarge.InternalWasteDetail.SelectedFromTank = _sludgeTankList.Where(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.FromTankId).FirstOrDefault();
                    }
                    if (this._bilgeTankList != null && this._bilgeTankList.Any(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.FromTankId))
                    {
                        MachineryDischarge.InternalWasteDetail.SelectedFromTank = _bilgeTankList.Where(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.FromTankId).FirstOrDefault();
                    }
                    if (this.ToTankList != null)
                    {
                        MachineryDischarge.InternalWasteDetail.SelectedToTank = this.ToTankList.Where(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.ToTankId).FirstOrDefault();
                        MachineryDischarge.InternalWasteDetail.SelectedTank = this.ToTankList.Where(x => x.Identifier == MachineryDischarge.InternalWasteDischarge.FromTankId).FirstOrDefault();
                    }
                    MachineryDischarge.InternalWasteDetail.PropertyChanged += this.OnPropertyChange;
                    MachineryDischarge.InternalWasteDetail.ValidateToDetails = () => this.IsTanksDetailVisible;
                    MachineryDischarge.InternalWasteDetail.AllowToTankDuplicate = () => this.SelectedTransferMethod != null && this.SelectedTransferMethod.EalIdOptionType == OilItemOptionType.Tank.GetKeyValue() && this.SelectedTransferMethod.EnoId == "GLAS00000013";
                    // Dirty baselines are taken last, after every loaded value and selection is in
                    // place.
                    MachineryDischarge.InternalWasteDetail.SetStartMarkDirty();
                }
                if (MachineryDischarge.OilRecordDetail != null)
                {
                    MachineryDischarge.OilRecordDetail.SetStartMarkDirty();
                }
                if (MachineryDischarge.WasteDischarge != null)
                {
                    MachineryDischarge.WasteDischarge.SetStartMarkDirty();
                }
                MachineryDischarge.SetStartMarkDirty();
            }
        }
        /// <summary>
        /// Does nothing without a vessel id. It asks for the oily mixture logbook lock date under
        /// the ElectronicLogBookUsed status.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail()
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.ElectronicLogBookUsed.GetKeyValue(),
                    LogbookTypeId = EnvironmentalManagerLogbookType.OilyMixture.GetKeyValue()
                };
                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    /* Operation cancelled, ignore */
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null && response.LogbookLockDate != null)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    // The message names the logbook type and the lock date in long date format.
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.OilyMixture), ElectronicLockDate.Value.ToLongDateString());
                }
                // Only new records take the lock date here. Loaded records take it in
                // SetMachineryDischargeDetailAsync.
                if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null && MachineryDischarge.IsNew)
                {
                    MachineryDischarge.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    MachineryDischarge.WasteDischarge.ValidEvent = "Cut Off";
                }
            }
        }

        /// <summary>
        /// The same collection instance is reused: it is created on first use, otherwise cleaned
        /// up, and then refilled.
        /// </summary>
        private async Task SetLocationListAsync(CancellationToken token)
        {
            List<string> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException)
            {
                /* Operation cancelled, ignore */
            }
            finally
            {
                RemoveIsBusy();
            }
            if (this.PreviousLocationList == null)
            {
                this.PreviousLocationList = new SpecialisedObservableCollection<string>();
            }
            else
            {
                this.PreviousLocationList.Cleanup();
            }

            if (response != null && response.Any())
            {
                PreviousLocationList.AddRange(response);
            }
        }
        /// <summary>
        /// Stores the oily mixture to-tanks in _sludgeTankList and builds a new ToTankList sorted
        /// by Description. An empty response leaves the old ToTankList emptied.
        /// </summary>
        private async Task SetToTankListAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _sludgeTankList = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselDischargeTanks(new GetVesselDischargeTanksRequest() { VesselId = _vesselId, TankType = VesselBunkerOilType.OilyMixture, IsToTank = true }, token);
            }
            catch (OperationCanceledException)
            {
                /* Operation cancelled, ignore */
            }
            finally
            {
                RemoveIsBusy();
            }
            if (ToTankList != null)
            {
                ToTankList.Clear();
            }
            if (_sludgeTankList != null && _sludgeTankList.Any())
            {
                ToTankList = new List<VesDischargeTankDetail>();
                foreach (var item in _sludgeTankList.OrderBy(x => x.Description))
                {
                    ToTankList.Add(item);
                }
            }
        }
        /// <summary>
        /// Only fills _bilgeTankList. FromTankList is built later by the synchronous overload once
        /// a method is selected.
        /// </summary>
        private async Task SetFromTankListAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _bilgeTankList = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselDischargeTanks(new GetVesselDischargeTanksRequest() { VesselId = _vesselId, TankType = VesselBunkerOilType.Bilge, IsToTank = false }, token);
            }
            catch (OperationCanceledException)
            {
                /* Operation cancelled, ignore */
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// A stored OfficerId becomes the lookup's initial selection, with its names and full name.
        /// A new lookup is created on each call.
        /// </summary>
        private void BindCrewLookUp()
        {
            BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedItem = null;
            if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && !string.IsNullOrWhiteSpace(MachineryDischarge.OilRecordDetail.OfficerId))
            {
                OnboardCrewSearchResponseViewModel crewSearchResponse = new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse { CrewId = MachineryDischarge.OilRecordDetail.OfficerId, FirstName = MachineryDischarge.OilRecordDetail.OfficerFirstName, LastName = MachineryDischarge.OilRecordDetail.OfficerLastName }, NavigationContext);
                crewSearchResponse.FullName = MachineryDischarge.OilRecordDetail.OfficerFullName;
                selectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(crewSearchResponse);
            }
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, selectedItem, SelectedCrewChanged, false);
            CrewLookup.VesselId = _vesselId;
        }

        /// <summary>
        /// Handles start-date changes. It clears the note, checks the weekly gap for new records
        /// and refreshes the voyage header.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            this.PreviouslyReportedEventNote = null;
            if (MachineryDischarge != null && MachineryDischarge.WasteDischarge != null)
            {
                // Only a start date later than the last reported day counts. Example: a start 9
                // days after that day gives diffDate 9, which is more than 7, so the note is
                // shown; a gap of 7 days shows nothing.
                if (MachineryDischarge.IsNew && LastReportedEventDate != null && MachineryDischarge.WasteDischarge.StartDate > LastReportedEventDate.Value.Date)
                {
                    int diffDate = Convert.ToInt32((MachineryDischarge.WasteDischarge.StartDate.Date - LastReportedEventDate.Value.Date).TotalDays);
                    if (diffDate > 7)
                    {
                        this.PreviouslyReportedEventNote = string.Format("Previous weekly event has been reported on {0}. Current event report date is {1}, which is more than 7 days from last reported Voyage/Weekly Sludge ROB event.", LastReportedEventDate.Value.Date.ToShortDateString(), MachineryDischarge.WasteDischarge.StartDate.Date.ToShortDateString());
                    }
                }
                var token = this.GetCurrentCancellationToken();
                Task voyageDetails = this.GetVoyageDetailsAsync(MachineryDischarge.WasteDischarge.StartDate, token);
            }
        }

        /// <summary>
        /// The previous voyage model is disposed even when the request is cancelled. It stays null
        /// when no response arrives.
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            VesselVoyageRequest request = new VesselVoyageRequest { SelectedDate = date, VesselId = _vesselId };
            VesselVoyageResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);

            }
            catch (OperationCanceledException)
            {
                /* Operation cancelled, ignore */
            }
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
            this.LatitudeDirectionList = new List<string>() { "N", "S" };
            this.LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        /// <summary>
        /// The collection is created once. For copies SourceId is null, so the copy starts without
        /// the original's attachments. Stored attachments are refreshed only for an existing record
        /// that is not being copied.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (this.Items == null)
            {
                this.Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.EnvironmentalManagement,
                    IsAuditLog = true,
                    Category = DocumentCategory.MachineryLog,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    CanEditFunc = CanUpdateAttachment,
                    EtxId = "GLAS00000083"
                });
                this.Items.OnDocumentCollectionChanged += this.RaiseCommandChanges;
            }
            if (!string.IsNullOrWhiteSpace(dischargeId) && !this._param.CopyDischarge)
            {
                this.Items.Refresh();
            }
        }

        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// A selection without an entity clears the officer id and names, so they do not remain
        /// from an earlier choice.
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
        /// The header model is created once with this view model's ID. Later calls only change
        /// VesselId and refresh it.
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
        #endregion
        #region Save region

        private bool CanSaveMachineryDischarge()
        {
            // Saving needs a dirty navigation context and a view model that is not busy.
            return !IsBusy && NavigationContext != null && NavigationContext.IsDirty;
        }
        /// <summary>
        /// Returns true only when base validation and MachineryDischarge.Validate both pass; a null
        /// record gives false. The result also gates RefreshValidate.
        /// </summary>
        public override bool Validate()
        {
            this._isValidate = true;
            if (!base.Validate())
            {
                this._isValidate = this._isValidate && base.Validate();
            }

            this._isValidate = ((this.MachineryDischarge != null && this.MachineryDischarge.Validate()) && this._isValidate);
            return this._isValidate;
        }

        /// <summary>
        /// After validation passes, a mandatory attachment with no undeleted item asks for
        /// confirmation first. Unless opened from the approval popup, a reminder dialog must then
        /// be accepted before SaveAsync runs.
        /// </summary>
        private void SaveMachineryDischarge()
        {
            if (Validate())
            {
                // A null Items skips the attachment check, and deleted items do not count as
                // attachments.
                if (this.AttachmentMandatoryObject != null && this.Items != null && !this.Items.Any(x => !x.IsDeleted))
                {
                    this.VMService.DialogService.Confirm("A discharge or service report is expected for this Event.\nSave without adding an attachment?", (bool? confirmed) =>
                    {
                        if (confirmed != null && confirmed == true)
                        {
                            if (!IsFromApprovePopup)
                            {
                                var dialogParam = new DialogParameters()
                                {
                                    OkButtonContent = "OK",
                                    CancelButtonContent = "Cancel",
                                    Content = "The event should be submitted for approval once complete.",
                                    Closed = (validuser) =>
                                    {
                                        if (validuser != null && validuser == true)
                                        {
                                            var t = SaveAsync();
                                        }
                                    }
                                };
                                VMService.DialogService.Confirm(dialogParam);
                            }
                            else
                            {
                                var t = SaveAsync();
                            }
                        }

                    });
                }
                else
                {
                    if (!IsFromApprovePopup)
                    {
                        var dialogParam = new DialogParameters()
                        {
                            OkButtonContent = "OK",
                            CancelButtonContent = "Cancel",
                            Content = "The event should be submitted for approval once complete.",
                            Closed = (validuser) =>
                            {
                                if (validuser != null && validuser == true)
                                {
                                    var t = SaveAsync();
                                }
                            }
                        };
                        VMService.DialogService.Confirm(dialogParam);
                    }
                    else
                    {
                        var t = SaveAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Copies have their DischargeId and EidId cleared before saving, so Save stores a new
        /// record.
        /// </summary>
        private async Task SaveAsync()
        {
            if (this._param.CopyDischarge)
            {
                if (this.MachineryDischarge.WasteDischargeDetail != null)
                {
                    this.MachineryDischarge.WasteDischargeDetail.DischargeId = null;
                }
                if (this.MachineryDischarge.InternalWasteDetail != null)
                {
                    this.MachineryDischarge.InternalWasteDetail.EidId = null;
                }
            }

            AddIsBusy();
            try
            {
                // Save runs for a new record, or when any of the four parts is dirty; the dirty
                // check needs all four parts to be non-null.
                if (this._isEntityCreated
                    || (this.MachineryDischarge != null && this.MachineryDischarge.WasteDischarge != null && this.MachineryDischarge.OilRecordDetail != null && this.MachineryDischarge.InternalWasteDetail != null && ((this.MachineryDischarge.IsDirty || this.MachineryDischarge.WasteDischarge.IsDirty || this.MachineryDischarge.OilRecordDetail.IsDirty) || this.MachineryDischarge.InternalWasteDetail.IsDirty)))
                {
                    if (this.MachineryDischarge != null && this.SelectedTransferMethod != null && this.MachineryDischarge.OilRecordDetail != null)
                    {

                        // The selected method is written into the oil record only at save time.
                        MachineryDischarge.OilRecordDetail.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                    }

                    // Completion continues in MachineryDischargeSaveExecuted, which starts the
                    // attachment upload.
                    await this.MachineryDischarge.Save();
                }
                else if (!this._isEntityCreated)
                {
                    // When the record is unchanged, for example after only attachment edits, the
                    // attachments are uploaded directly and the screen closes. Since
                    // _isEntityCreated is false here, the change is reported as Update.
                    if (this.Items != null && this.Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId, this.MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.MachineryLog);
                    }
                    this.ClearAllIsDirty();
                    ClearIsBusy();
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(this.MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.OilyMixtureTanks, this._isEntityCreated ? ChangeTypes.Add : ChangeTypes.Update));
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(MachineryDischarge.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    this.CloseAfterSave();
                }
            }
            catch (OperationCanceledException)
            {
                /* Operation cancelled, ignore */
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A selection with a blank voyage id clears VoyId, just as no selection does.
        /// </summary>
        private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
        {
            if (MachineryDischarge != null)
            {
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
        /// Clears the dirty flags of the record, its three children, every attachment and this view
        /// model.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (this.MachineryDischarge != null)
            {
                this.MachineryDischarge.ClearIsDirty();
                if (MachineryDischarge.WasteDischarge != null)
                {
                    this.MachineryDischarge.WasteDischarge.ClearIsDirty();
                }
                if (MachineryDischarge.OilRecordDetail != null)
                {
                    this.MachineryDischarge.OilRecordDetail.ClearIsDirty();
                }
                if (MachineryDischarge.InternalWasteDetail != null)
                {
                    this.MachineryDischarge.InternalWasteDetail.ClearIsDirty();
                }
            }
            if (this.Items != null && this.Items.Any())
            {
                this.Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            ClearIsDirty();
        }
        #endregion
        #region [Cleanup]

        /// <summary>
        /// Called when [cleanup].
        /// </summary>
        public override void Cleanup()
        {
            // Detaches every handler this class attaches, nulls the validator delegates it set on
            // the children and disposes the child models.
            if (this.Items != null)
            {
                this.Items.OnDocumentCollectionChanged -= this.RaiseCommandChanges;
                this.Items.Cleanup();
                this.Items = null;
            }
            if (MachineryDischarge != null)
            {
                MachineryDischarge.SaveExecuted -= this.MachineryDischargeSaveExecuted;
                MachineryDischarge.PropertyChanged -= this.OnPropertyChange;

                if (MachineryDischarge.WasteDischarge != null)
                {
                    MachineryDischarge.WasteDischarge.PropertyChanged -= this.OnPropertyChange;
                    MachineryDischarge.WasteDischarge.StartOnlyDateChange -= this.FetchVoyageDetails;
                    MachineryDischarge.WasteDischarge.ValidateReceiver = null;
                    MachineryDischarge.WasteDischarge.ValidateLatitudeLongitude = null;
                }

                if (MachineryDischarge.OilRecordDetail != null)
                {
                    MachineryDischarge.OilRecordDetail.WasteTypeCodeChanged -= this.OnWasteTypeCodeChanged;
                    MachineryDischarge.OilRecordDetail.PropertyChanged -= this.OnPropertyChange;
                    MachineryDischarge.OilRecordDetail.ValidateDischargeQuantity = null;
                }

                if (MachineryDischarge.InternalWasteDetail != null)
                {
                    MachineryDischarge.InternalWasteDetail.ValidateToDetails = null;
                    MachineryDischarge.InternalWasteDetail.AllowToTankDuplicate = null;
                    MachineryDischarge.InternalWasteDetail.PropertyChanged -= this.OnPropertyChange;
                }

                MachineryDischarge.Cleanup();
                MachineryDischarge = null;
            }


            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }

            if (FromTankList != null)
            {
                FromTankList.Clear();
                FromTankList = null;
            }
            if (_sludgeTankList != null)
            {
                _sludgeTankList.Clear();
                _sludgeTankList = null;
            }
            if(_bilgeTankList != null)
            {
                _bilgeTankList.Clear();
                _bilgeTankList = null;
            }
            if (ToTankList != null)
            {
                ToTankList.Clear();
                ToTankList = null;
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
            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }

            if (SludgeWasteTypeList != null)
            {
                this.SludgeWasteTypeList.Clear();
                this.SludgeWasteTypeList = null;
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

            if (_transferMethodByBoolean != null)
            {
                _transferMethodByBoolean.Cleanup();
                _transferMethodByBoolean = null;
            }

            // The selection is disposed through its field, so the property setter and
            // OnSelectedTransferMethod do not run during cleanup.
            if (_selectedTransferMethodMethod != null)
            {
                _selectedTransferMethodMethod.Cleanup();
                _selectedTransferMethodMethod = null;
            }

            if (_voyageDetails != null)
            {
                _voyageDetails.Cleanup();
                _voyageDetails = null;
            }

            this._saveCommand = null;
            
            // The base cleanup runs last, after the commands and child models are released.
            base.Cleanup();
        }

        #endregion
    }
}
