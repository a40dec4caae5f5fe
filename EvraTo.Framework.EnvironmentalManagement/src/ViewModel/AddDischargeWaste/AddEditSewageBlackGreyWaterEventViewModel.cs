/*
 * Drives a screen that adds, edits, copies or views one sewage or grey water discharge event for a
 * vessel. RefreshAsync reads an EnvironmentalManagementParameter: with both a vessel id and a
 * discharge id it loads the stored record in ordered stages through FetchDataAsync, otherwise it
 * builds a blank SewageBlackGreyWaterDetailViewModel and loads lookups in parallel. Events raised
 * by that detail (discharge method, overboard, distance, special area, sewage type, start date)
 * come back to handlers here that refetch distance rules, reset tank rows, recompute visibility
 * flags and reload voyage data. Saving runs Validate, then confirmation dialogs, then SaveAsync; a
 * successful detail save raises SaveExecuted, which uploads attachments, broadcasts change
 * messages and closes the screen.
 */
#region using.

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using System.ComponentModel.Composition;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
#endregion

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// Represents the view model used to add or edit a sewage or grey water discharge event.
    /// </summary>
    public class AddEditSewageBlackGreyWaterEventViewModel : BaseNavigationViewModel
    {
        #region Fields.

        /// <summary>
        /// Set to true by the user-driven change handlers just before they refetch distance rules,
        /// so GetLogbookDistanceRuleDetail clears the chosen ElrId and can show NoSewageTypeText;
        /// that method resets it to false. The initial load in FetchDataAsync runs with it false,
        /// so the stored sewage type survives loading.
        /// </summary>
        private bool _noSewageTypeSet;
        /// <summary>
        /// Taken from _param.MenuItem.Identifier in RefreshAsync and sent with every vessel-scoped
        /// service call, tank query and attachment upload.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Loaded by GetSewageTreatmentPlantFlag; a true ValueBit is copied into
        /// SewageDetail.IsSewageTreatmentFlagApproved, which GetDistanceRuleId uses to pick the
        /// rule for sewage discharges.
        /// </summary>
        private VesselSpecificAttribute _sewageTreatmentFlag;

        /// <summary>
        /// Assigned in RefreshAsync; SetFlags, CreateNewDischargeDetail,
        /// GetLogbookDistanceRuleDetail, GetDistanceRuleId and SaveAsync read it directly, so
        /// RefreshAsync must have set it before any of them run.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        private bool _isEntityCreated;
        private bool _isinitialised;
        private Lookup _attachmentMandatoryObject;

        #endregion Fields.

        #region Properties Code.

        /// <summary>
        /// Non-null only when the attributes of the chosen sewage type contain the ATNAT lookup
        /// whose LongDescription equals the Yes key; SewageTypeChange resets it to null first, and
        /// SaveSewageDetail asks for confirmation when it is set and no undeleted attachment
        /// exists.
        /// </summary>
        public Lookup AttachmentMandatoryObject
        {
            get { return _attachmentMandatoryObject; }
            set { Set(() => AttachmentMandatoryObject, ref _attachmentMandatoryObject, value); }
        }

        /// <summary>
        /// Gets or sets the value of NoSewageTypeText
        /// </summary>
        private string _noSewageTypeText;

        /// <summary>
        /// Filled by GetLogbookDistanceRuleDetail only after a user change returns no rules; its
        /// wording follows IsMixedEvent, and any later lookup with results sets it back to null.
        /// </summary>
        public string NoSewageTypeText
        {
            get { return _noSewageTypeText; }
            set { Set(() => NoSewageTypeText, ref _noSewageTypeText, value); }
        }

        /// <summary>
        /// Gets or sets the value of IsTanksDetailVisible
        /// </summary>
        private bool _isTanksDetailVisible;

        /// <summary>
        /// Computed in SetFlags: true when IsDirectlyOverboard is explicitly false or the discharge
        /// is at port. Validate requires at least one undeleted tank row only while this is true.
        /// </summary>
        public bool IsTanksDetailVisible
        {
            get { return _isTanksDetailVisible; }
            set { Set(() => IsTanksDetailVisible, ref _isTanksDetailVisible, value); }
        }

        /// <summary>
        /// Gets or sets the SewageTypeList.
        /// </summary>
        private List<LogbookDistanceRuleResponse> _sewageTypeList;

        /// <summary>
        /// Result of the distance rule lookup; SewageTypeChange finds the entry whose ElrId matches
        /// the detail's ElrId and copies its rule description, sewage type and EalId.
        /// </summary>
        public List<LogbookDistanceRuleResponse> SewageTypeList
        {
            get { return _sewageTypeList; }
            set { Set(() => SewageTypeList, ref _sewageTypeList, value); }
        }

        private bool _isDischargeQtyReadOnly;

        /// <summary>
        /// True while tank rows are shown, because the quantity is then the sum that
        /// RaiseDischargeQtyChange writes, or while the screen is in view mode.
        /// </summary>
        public bool IsDischargeQtyReadOnly
        {
            get { return _isDischargeQtyReadOnly; }
            set { Set(() => IsDischargeQtyReadOnly, ref _isDischargeQtyReadOnly, value); }
        }

        /// <summary>
        /// Gets or sets the SpecialAreaList.
        /// </summary>
        private List<EnvironmentalManagerAttributeLookup> _specialAreaList;

        /// <summary>
        /// Loaded with the EAWST attribute lookup; SpecialAreaChange matches
        /// SewageDetail.EalIdSpecialArea against EalId here to fill the description.
        /// </summary>
        public List<EnvironmentalManagerAttributeLookup> SpecialAreaList
        {
            get { return _specialAreaList; }
            set { Set(() => SpecialAreaList, ref _specialAreaList, value); }
        }

        private bool _isApproveDischargeRateFlagVisible;

        /// <summary>
        /// True only when IsDirectlyOverboard holds the value false; a null answer leaves it
        /// hidden.
        /// </summary>
        public bool IsApproveDischargeRateFlagVisible
        {
            get { return _isApproveDischargeRateFlagVisible; }
            set { Set(() => IsApproveDischargeRateFlagVisible, ref _isApproveDischargeRateFlagVisible, value); }
        }

        private bool _isMixedEvent;

        /// <summary>
        /// True only for DischargeType.MixedSewage; every other type counts as grey waste, which
        /// picks the "Sewage" or "Grey Waste" wording for labels and messages.
        /// </summary>
        public bool IsMixedEvent
        {
            get { return _isMixedEvent; }
            set { Set(() => IsMixedEvent, ref _isMixedEvent, value); }
        }

        private string _vesselApproveNote;

        /// <summary>
        /// Text chosen from the loaded treatment plant flag; stays unset when the flag does not
        /// load.
        /// </summary>
        public string VesselApproveNote
        {
            get { return _vesselApproveNote; }
            set { Set(() => VesselApproveNote, ref _vesselApproveNote, value); }
        }

        private string _sewageTreatmentPlantFlagDescription;
        /// <summary>
        /// Description from the flag's VlkIdDescription; unchanged when the flag lookup returns
        /// null or is cancelled.
        /// </summary>
        public string SewageTreatmentPlantFlagDescription
        {
            get { return _sewageTreatmentPlantFlagDescription; }
            set { Set(() => SewageTreatmentPlantFlagDescription, ref _sewageTreatmentPlantFlagDescription, value); }
        }

        private VesselVoyageResponseViewModel _voyageDetails;

        /// <summary>
        /// Replaced on each GetVoyageDetailsAsync call: the previous instance is cleaned up and set
        /// to null first, so it stays null when the new lookup returns nothing or is cancelled.
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        private bool _isFromApprovePopup;

        /// <summary>
        /// When true, saving skips the "submit for approval" confirmation and calls SaveAsync
        /// directly.
        /// </summary>
        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        private DateTime? _electronicLockDate;

        /// <summary>
        /// Lock date of the approved electronic logbook; it is pushed into
        /// SewageDetail.MaxValidDate together with ValidEvent "Cut Off".
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        private bool _isViewMode;

        /// <summary>
        /// Besides the read-only quantity, view mode makes CanUpdateAttachment refuse adding,
        /// editing and deleting attachments.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        private string _cutOffDateMessage;
        /// <summary>
        /// Built by GetElectronicLogbookLockDate only when a lock date is returned.
        /// </summary>
        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Created once and reused across refreshes; its VesselDetail.VgtId sets IsPassengerVessel
        /// and goes into the distance rule request.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private SewageBlackGreyWaterDetailViewModel _sewageDetail;

        /// <summary>
        /// The record being edited. It is replaced wholesale by SetDischargeDetailAsync or
        /// CreateNewDischargeDetail, and each new instance needs its event handlers attached again.
        /// </summary>
        public SewageBlackGreyWaterDetailViewModel SewageDetail
        {
            get { return _sewageDetail; }
            set { Set(() => SewageDetail, ref _sewageDetail, value); }
        }

        private List<string> _latitudeDirectionList;
        /// <summary>
        /// Fixed choices "N" and "S"; loaded direction values are trimmed so they match these
        /// entries.
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }

        private SewageWasteTanksCollectionViewModel _wasteTankDetails;

        /// <summary>
        /// Created in Initialise; its rows call back into RaiseCommandChanges and
        /// RaiseDischargeQtyChange when edited.
        /// </summary>
        public SewageWasteTanksCollectionViewModel WasteTankDetails
        {
            get { return _wasteTankDetails; }
            set { Set(() => WasteTankDetails, ref _wasteTankDetails, value); }
        }

        private List<SewageTankDetailResponse> _wasteTankList;

        /// <summary>
        /// Tank descriptors only (capacity, id, name, type), copied from the tank lookup without
        /// any discharge quantities, and handed to the tank collection as the choices for merging.
        /// </summary>
        public List<SewageTankDetailResponse> WasteTankList
        {
            get { return _wasteTankList; }
            set { Set(() => WasteTankList, ref _wasteTankList, value); }
        }

        private List<string> _longitudeDirectionList;
        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }

        private SpecialisedObservableCollection<string> _previousLocationList;

        /// <summary>
        /// Location suggestions loaded by SetLocationListAsync; the same collection instance is
        /// kept and refilled on later loads.
        /// </summary>
        public SpecialisedObservableCollection<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        #region Attachment

        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// Attachment collection, created once by InitialiseFileAttachments; its collection changes
        /// re-query the save command.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        #endregion Attachment

        private VoyageLookupControlViewModel _voyageLookupControl;

        /// <summary>
        /// Rebuilt on every RefreshAsync for the current vessel; a selection writes the voyage id
        /// into SewageDetail through SelectetalteFenChanged.
        /// </summary>
        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get { return _voyageLookupControl; }
            set { Set(() => VoyageLookupControl, ref _voyageLookupControl, value); }
        }
        #endregion Properties Code.

        #region Command.

        /// <summary>
        /// Gets the CopyLatLongCommand.
        /// </summary>
        private RelayCommand _copyLatLongCommand;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public RelayCommand CopyLatLongCommand
        {
            get
            {
                return _copyLatLongCommand
                    ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong));
            }
        }

        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Created on first access, so RaiseCommandChanges can only refresh its state once the view
        /// has read this property.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(SaveSewageDetail, CanSaveSewageDetail));
            }
        }

        /// <summary>
        /// Gets the NavigateVesselDetailsCommand.
        /// </summary>
        private RelayCommand _navigateVesselDetailsCommand;

        /// <summary>
        /// Created on first access; runs NavigateVesselDetails.
        /// </summary>
        public RelayCommand NavigateVesselDetailsCommand
        {
            get
            {
                return _navigateVesselDetailsCommand
                    ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails));
            }
        }

        #endregion Command.

        #region Constructor and destructor. 

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditSewageBlackGreyWaterEventViewModel" /> class.
        /// </summary>
        public AddEditSewageBlackGreyWaterEventViewModel()
            : base(string.Empty, string.Empty, new ResourceIcon(""))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor and destructor.


        #region override Methods

        /// <summary>
        /// Builds the tank collection with two callbacks: any tank change re-queries commands and
        /// recomputes the summed discharge quantity. Also fills the fixed direction lists.
        /// </summary>
        protected override void Initialise()
        {
            WasteTankDetails = new SewageWasteTanksCollectionViewModel(RaiseCommandChanges, RaiseDischargeQtyChange, NavigationContext);
            InitialiseLatitudeLongitudeDirection();
        }

        /// <summary>
        /// Keeps the event's quantity equal to the sum of its tank rows while rows exist.
        /// </summary>
        private void RaiseDischargeQtyChange()
        {
            if (SewageDetail != null)
            {
                // Deleted rows are skipped and a missing quantity counts as zero; with no
                // undeleted rows the result is null, not zero. Example: rows 12.5, null and a
                // deleted 4 give 12.5.
                SewageDetail.DischargeQuantity = WasteTankDetails != null && WasteTankDetails.Any(x => !x.IsDeleted) ? WasteTankDetails.Where(x => !x.IsDeleted).Sum(y => y.DischargeQuantity.GetValueOrDefault()) : null;
            }
        }

        /// <summary>
        /// Entry point for each navigation; a parameter that is not an
        /// EnvironmentalManagementParameter, or has no MenuItem, loads nothing.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                _param = parameter as EnvironmentalManagementParameter;
                if (_param != null && _param.MenuItem != null)
                {
                    IsFromApprovePopup = _param.IsForApprove;
                    IsViewMode = _param.IsViewMode;

                    _vesselId = _param.MenuItem.Identifier;

                    VoyageLookupControl = new VoyageLookupControlViewModel(NavigationContext, true, false, SelectetalteFenChanged)
                    {
                        VesselId = _vesselId
                    };
                    // Both ids present means an existing record is shown for edit, view or copy;
                    // otherwise the screen adds a new event.
                    if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                    {
                        _isinitialised = true;

                        // CopyDischarge takes precedence over IsViewMode: a copy opened in view
                        // mode is still titled "Copy", followed by the description of the
                        // discharge type.
                        Title = string.Format(_param.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", EnumsHelper.GetDescription(_param.DischargedType));

                        // Releases the previous token before creating a new one, so all loads
                        // started below share this refresh's token.
                        ReleaseCurrentCancelationToken();
                        var CancellationToken = CreateCurrentCancelationToken();
                        await FetchDataAsync(_param.WasteDischargeId, _vesselId, CancellationToken);
                    }
                    else
                    {
                        Title = string.Format("Add {0}", EnumsHelper.GetDescription(_param.DischargedType));

                        // The blank detail must exist before the parallel loads, since the
                        // treatment flag, header and lock date loads write into SewageDetail when
                        // it is present.
                        CreateNewDischargeDetail();
                        InitialiseFileAttachments(_vesselId, null, _param.DischargedType);

                        ReleaseCurrentCancelationToken();
                        var CancellationToken = CreateCurrentCancelationToken();
                        // All add-path lookups run at once; the voyage lookup uses the new
                        // FromDate, and the tank lookup runs with the parameter's discharge id,
                        // which is empty or whitespace on this path.
                        await Task.WhenAll(
                            GetVoyageDetailsAsync(SewageDetail.FromDate.HasValue ? SewageDetail.FromDate.Value : default(DateTime), CancellationToken),
                            GetSpecialAreaList(CancellationToken),
                            GetSewageTreatmentPlantFlag(CancellationToken),
                            GetVesselHeaderDetail(_vesselId),
                            GetElectronicLogbookLockDate(CancellationToken),
                            GetWasteTanksAsync(_param.WasteDischargeId, CancellationToken),
                            SetLocationListAsync(CancellationToken));


                    }
                }
            }
            // Runs after either path so visibility and read-only flags match the loaded or
            // defaulted detail.
            SetFlags();
            if (SewageDetail != null)
            {
                SewageDetail.SewageTypeLabel = IsMixedEvent ? "Sewage Type" : "Grey Waste Type";
                SewageDetail.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Re-queries the save command's CanExecute, then lets the base refresh its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is allowed when there is no detail, or when neither this view model nor the
        /// detail is busy.
        /// </summary>
        public override bool CanClose()
        {
            return (SewageDetail == null || (!IsBusy && (SewageDetail != null && !SewageDetail.IsBusy)));
        }

        /// <summary>
        /// CanSaveSewageDetail depends on IsBusy, so every busy change must re-query the save
        /// command.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Every check runs even after an earlier one fails, so the user sees all warnings and each
        /// tank row and the detail show their own errors at once.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;

            if (Items != null && Items.Any(item => string.IsNullOrWhiteSpace(item.Title)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Enter Attachment Mandatory details...");
                isValid = false;
            }

            // A tank row is required only while the tank section is visible; deleted rows do not
            // count.
            if ((WasteTankDetails == null || !WasteTankDetails.Any(x => !x.IsDeleted)) && SewageDetail != null && IsTanksDetailVisible)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one tank detail required.");
                isValid = false;
            }

            if (WasteTankDetails != null && WasteTankDetails.Any(x => !x.IsDeleted))
            {
                // Uses &= so every undeleted row's Validate runs and records its errors, not only
                // up to the first failure.
                WasteTankDetails.Where(y => !y.IsDeleted).ToList().ForEach(x => { isValid &= x.Validate(); });
            }

            // The non-short-circuit & makes SewageDetail.Validate run even when earlier checks
            // failed; a null detail makes the whole result false.
            isValid = (SewageDetail != null && SewageDetail.Validate()) & isValid;

            isValid = base.Validate() & isValid;
            return isValid;
        }

        #endregion override Methods


        /// <summary>
        /// Forwards to the detail with the argument true.
        /// </summary>
        private void CopyLatLong()
        {
            if (SewageDetail != null)
            {
                SewageDetail.CopyLatLongDetails(true);
            }
        }

        /// <summary>
        /// Navigates only when the header has both a vessel name and an id.
        /// </summary>
        private void NavigateVesselDetails()
        {
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, true);
            }
        }

        /// <summary>
        /// Loads the stored record and wraps it in a new detail; a null result falls back to a
        /// blank record.
        /// </summary>
        private async Task SetDischargeDetailAsync(string dischargeId, CancellationToken token)
        {
            SewageBlackGreyWaterDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetSewageBlackGreyWaterDetail(dischargeId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                if (response != null)
                {
                    // Trims the direction strings so values with surrounding whitespace match the
                    // single-letter entries of the direction lists.
                    if (response.EndLatDirection != null) response.EndLatDirection = response.EndLatDirection.Trim();
                    if (response.EndLongDirection != null) response.EndLongDirection = response.EndLongDirection.Trim();
                    if (response.StartLatDirection != null) response.StartLatDirection = response.StartLatDirection.Trim();
                    if (response.StartLongDirection != null) response.StartLongDirection = response.StartLongDirection.Trim();
                    if (VoyageLookupControl != null &&
                        !string.IsNullOrWhiteSpace(response.VoyId))
                    {
                        // Makes the voyage lookup show the voyage stored on the record.
                        VoyageLookupControl.UpdateSelectionFromId(response.VoyId);
                    }
                }
                // Only save and property handlers are attached here; FetchDataAsync attaches the
                // change handlers after all loading finishes, so changes made while loading do not
                // reach them.
                SewageDetail = new SewageBlackGreyWaterDetailViewModel(response, NavigationContext);
                SewageDetail.SaveExecuted += SewageDetailSaveExecuted;
                SewageDetail.DischargedType = _param.DischargedType;
                SewageDetail.PropertyChanged += OnPropertyChange;
            }
            else
            {
                // Reached when the record is not found or the load was cancelled.
                CreateNewDischargeDetail();
            }

            if (SewageDetail != null)
            {
                // FetchDataAsync awaits the lock date, treatment flag and header before calling
                // this method, so these values are already loaded when they are copied.
                SewageDetail.MaxValidDate = ElectronicLockDate;
                SewageDetail.ValidEvent = "Cut Off";
                SewageDetail.IsSewageTreatmentFlagApproved = _sewageTreatmentFlag != null && _sewageTreatmentFlag.ValueBit.GetValueOrDefault();
                // IsPassengerVessel is set only when the header's VgtId equals "P"; a missing
                // header or vessel detail gives false.
                SewageDetail.IsPassengerVessel = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && VesselHeaderDetail.VesselDetail.VgtId == "P";
            }
        }

        /// <summary>
        /// Builds a blank record with defaults and attaches every handler at once, since no stored
        /// values need loading first.
        /// </summary>
        private void CreateNewDischargeDetail()
        {
            var dtNow = DateTime.Now;
            SewageDetail = new SewageBlackGreyWaterDetailViewModel(NavigationContext);
            SewageDetail.DischargedType = _param.DischargedType;

            // Start time is now, cut to the whole minute: a current time of 14:37:52 becomes
            // 14:37:00.
            SewageDetail.FromDate = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute, 0);
            SewageDetail.VesselId = _vesselId;
            SewageDetail.DischargeMethod = DischargeMethod.Overboard;
            SewageDetail.IsDirectlyOverboardYes = true;

            // EntCode is the discharge type's key value converted to an integer.
            SewageDetail.EntCode = Convert.ToInt32(EnumsHelper.GetKeyValue(_param.DischargedType));

            // MixedSewage maps to the sewage discharge key; every other type gets the grey water
            // key.
            SewageDetail.EntId = _param.DischargedType == DischargeType.MixedSewage
                ? (EnumsHelper.GetKeyValue(DischargeTypeMaster.SewageDischarge))
                : (EnumsHelper.GetKeyValue(DischargeTypeMaster.GreyWaterDischarge));

            SewageDetail.SaveExecuted += SewageDetailSaveExecuted;
            SewageDetail.PropertyChanged += OnPropertyChange;
            // The detail's events route user changes back to the handlers below.
            SewageDetail.StartOnlyDateChange += FetchVoyageDetails;

            SewageDetail.OnSewageDischargeMethodChanged += DischargeMethodChange;
            SewageDetail.IsDirectlyOveroardChange += DirectlyOverboardChange;
            SewageDetail.OnSewageDistanceChanged += SewageDistanceChanged;
            SewageDetail.SpecialAreaChanged += SpecialAreaChange;
            SewageDetail.SewageTypeChanged += SewageTypeChange;
        }

        /// <summary>
        /// Recomputes the flags first, then drops all tank rows, because tank visibility depends on
        /// the overboard answer.
        /// </summary>
        private void DirectlyOverboardChange()
        {
            SetFlags();
            if (WasteTankDetails != null && WasteTankDetails.Any())
            {
                WasteTankDetails.CleanupItems();
                WasteTankDetails.Clear();
            }
        }

        /// <summary>
        /// Fills the type fields from the rule entry matching the chosen ElrId; no list, no ElrId
        /// or no match clears all three.
        /// </summary>
        private void SewageTypeChange()
        {
            if (SewageTypeList != null && SewageDetail != null && !string.IsNullOrWhiteSpace(SewageDetail.ElrId) && SewageTypeList.Any(x => x.ElrId == SewageDetail.ElrId))
            {
                SewageDetail.DistanceDescription = SewageTypeList.FirstOrDefault(x => x.ElrId == SewageDetail.ElrId).RuleDescription;
                SewageDetail.SewageType = SewageTypeList.FirstOrDefault(x => x.ElrId == SewageDetail.ElrId).SewageType;
                SewageDetail.EalIdSewageType = SewageTypeList.FirstOrDefault(x => x.ElrId == SewageDetail.ElrId).EalId;
            }
            else if (SewageDetail != null)
            {
                SewageDetail.DistanceDescription = null;
                SewageDetail.SewageType = null;
                SewageDetail.EalIdSewageType = null;
            }

            // The mandatory-attachment marker is reset on every type change and reloaded only when
            // the discharge is at port; the reload runs in the background on the current token.
            AttachmentMandatoryObject = null;
            if (SewageDetail != null && SewageDetail.IsDischargeAtPort)
            {
                _ = GetAttributesByItemCodeIdAsync(SewageDetail?.EalIdSewageType, GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// An empty or whitespace id skips the call, leaving data null, which sets the marker to
        /// null.
        /// </summary>
        private async Task GetAttributesByItemCodeIdAsync(string enoId, CancellationToken cancellationToken)
        {
            List<Lookup> data = null;
            if (!string.IsNullOrWhiteSpace(enoId))
            {
                AddIsBusy();
                try
                {
                    data = await VMService.DataService.VesselEnvManService.GetAttributesByItemCodeId(enoId, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            AttachmentMandatoryObject = data != null ? data.FirstOrDefault(x => x.LookupCode == EnumsHelper.GetKeyValue(EnvironmentAttributeLookup.ATNAT) && x.LongDescription == EnumsHelper.GetKeyValue(EnvironmentAttachmentMandatoryType.Yes)) : null;
        }
        /// <summary>
        /// The special area can change the rule id for passenger vessels, so the description is
        /// refreshed and the distance rules refetched, clearing the chosen sewage type.
        /// </summary>
        private void SpecialAreaChange()
        {
            if (SpecialAreaList != null && SewageDetail != null && SpecialAreaList.Any(x => x.EalId == SewageDetail.EalIdSpecialArea))
            {
                SewageDetail.SpecialAreaDescription = SpecialAreaList.FirstOrDefault(x => x.EalId == SewageDetail.EalIdSpecialArea).Description;
            }
            else if (SewageDetail != null)
            {
                SewageDetail.SpecialAreaDescription = null;
            }
            _noSewageTypeSet = true;
            _ = GetLogbookDistanceRuleDetail(GetCurrentCancellationToken());
        }

        /// <summary>
        /// A new distance changes the rule request, so the rules are refetched and the chosen
        /// sewage type cleared.
        /// </summary>
        private void SewageDistanceChanged()
        {
            _noSewageTypeSet = true;
            _ = GetLogbookDistanceRuleDetail(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Drops existing tank rows, then refetches rules with the chosen sewage type cleared.
        /// </summary>
        private void DischargeMethodChange()
        {
            if (WasteTankDetails != null && WasteTankDetails.Any())
            {
                WasteTankDetails.CleanupItems();
                WasteTankDetails.Clear();
            }
            _noSewageTypeSet = true;
            _ = GetLogbookDistanceRuleDetail(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Any detail property change can flip the save command's state.
        /// </summary>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Continues to UploadAttachments only when the event carries true and the detail has an
        /// entity.
        /// </summary>
        private void SewageDetailSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e.Data && SewageDetail != null && SewageDetail.Entity != null)
            {
                _ = UploadAttachments();
            }
        }

        /// <summary>
        /// Finishes a save in one of three ways: with attachments and a saved id it uploads first,
        /// with attachments but no id it only notifies the parent, and without attachments it
        /// notifies without uploading; each way then closes the screen.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (Items != null && Items.Any())
            {
                // The upload needs the id that the save gave the entity.
                if (!string.IsNullOrWhiteSpace(SewageDetail.Entity.DischargeId))
                {
                    var response = false;
                    // Upload Attachment
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, SewageDetail.Entity.DischargeId, DocumentCategory.Environmental);
                    }
                    catch (OperationCanceledException)
                    {
                    }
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

                    ClearAllIsDirty();
                    ClearIsBusy();

                    // The parent screen listens on its own ParentId token and receives the
                    // discharge id.
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send(SewageDetail.Entity.DischargeId, _param.ParentId);
                    }

                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");

                    // Edit is reported only when an existing record was edited and not copied; new
                    // and copied records report Add.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(SewageDetail.Entity.DischargeId, _param.DischargedType,
                    !string.IsNullOrWhiteSpace(_param.WasteDischargeId) && !IsCopyWaste() ? ChangeTypes.Edit : ChangeTypes.Add));

                    CloseAfterSave();
                }
                else
                {
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send(SewageDetail.Entity.DischargeId, _param.ParentId);
                    }

                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }
            else
            {
                ClearAllIsDirty();
                ClearIsBusy();
                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send(SewageDetail.Entity.DischargeId, _param.ParentId);
                }

                Messenger.Default.Send(new DischargeEntityChangeMessage(SewageDetail.Entity.DischargeId, _param.DischargedType,
                    !string.IsNullOrWhiteSpace(_param.WasteDischargeId) && !IsCopyWaste() ? ChangeTypes.Edit : ChangeTypes.Add));

                CloseAfterSave();
            }
        }

        /// <summary>
        /// True when _param is set and asks for a copy.
        /// </summary>
        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// Loads an existing record in three stages because each stage reads what the one before
        /// produced. Cancellation at any point skips the later stages but still attaches the
        /// handlers.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Header, lock date, special areas and treatment flag are needed by
                // SetDischargeDetailAsync and by the rule lookup.
                await Task.WhenAll(GetVesselHeaderDetail(vesselId), GetElectronicLogbookLockDate(token),
                                   GetSpecialAreaList(token), GetSewageTreatmentPlantFlag(token));

                // The record and location list are independent of each other, so they load
                // together.
                await Task.WhenAll(SetDischargeDetailAsync(dischargeId, token), SetLocationListAsync(token));

                if (SewageDetail != null)
                {
                    // Attachments are bound to the loaded discharge id; for a copy,
                    // InitialiseFileAttachments uses no source id.
                    InitialiseFileAttachments(_vesselId, SewageDetail.DischargeId, _param.DischargedType);

                    // Voyage, distance rules and tanks all need the loaded record (its start date,
                    // distance, special area and passenger flag).
                    await Task.WhenAll(
                    GetVoyageDetailsAsync(SewageDetail.FromDate.HasValue ? SewageDetail.FromDate.Value : default(DateTime), token),
                    GetLogbookDistanceRuleDetail(token),
                    GetWasteTanksAsync(dischargeId, token)
                    );
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Attached only after loading, so loading the stored values does not trigger the reset
            // logic in these handlers.
            if (SewageDetail != null)
            {
                SewageDetail.StartOnlyDateChange += FetchVoyageDetails;
                SewageDetail.OnSewageDischargeMethodChanged += DischargeMethodChange;
                SewageDetail.IsDirectlyOveroardChange += DirectlyOverboardChange;
                SewageDetail.OnSewageDistanceChanged += SewageDistanceChanged;
                SewageDetail.SpecialAreaChanged += SpecialAreaChange;
                SewageDetail.SewageTypeChanged += SewageTypeChange;
            }
        }

        /// <summary>
        /// Replaces SpecialAreaList with the EAWST lookup; a cancelled call leaves the previous
        /// list.
        /// </summary>
        private async Task GetSpecialAreaList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                SpecialAreaList = await VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(
                    new List<EnvironmentAttributeLookup>
                            {
                                EnvironmentAttributeLookup.EAWST
                            }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches the sewage types allowed for the current distance, vessel type and rule, and
        /// updates the visibility flags and the no-type message.
        /// </summary>
        private async Task GetLogbookDistanceRuleDetail(CancellationToken token)
        {
            // A user-driven change clears the chosen type, since it may no longer be allowed.
            if (SewageDetail != null && _noSewageTypeSet)
            {
                SewageDetail.ElrId = null;
            }
            var dischargeType = _param.DischargedType == DischargeType.MixedSewage
                                    ? DischargeTypeMaster.SewageDischarge
                                    : DischargeTypeMaster.GreyWaterDischarge;

            var request = new LogbookDistanceRuleRequest
            {
                DistanceFromNearestLand = SewageDetail != null ? SewageDetail.DistanceFromNearestCoast : null,
                EntId = EnumsHelper.GetKeyValue(dischargeType),
                RuleId = GetDistanceRuleId(),
                VgtId = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.VgtId) ? VesselHeaderDetail.VesselDetail.VgtId : null // VesselVgtId
            };

            AddIsBusy();
            try
            {
                // A cancelled call leaves SewageTypeList unchanged because the assignment follows
                // the await.
                SewageTypeList = await VMService.DataService.VesselEnvManService.GetLogbookDistanceRuleDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            SetFlags();
            // The message shows only after a user change that yields no types; the flag is then
            // reset so the next lookup starts clean.
            if (_noSewageTypeSet && (SewageTypeList == null || !SewageTypeList.Any()))
            {
                NoSewageTypeText = IsMixedEvent ? "No Sewage Type can be Discharged" : "No Grey Waste Type can be Discharged";
            }
            else
            {
                NoSewageTypeText = null;
            }
            _noSewageTypeSet = false;
        }

        /// <summary>
        /// Picks the distance rule from discharge type, passenger flag, special area and treatment
        /// approval. Sewage: non-passenger uses the approved or non-approved rule; passenger inside
        /// the special area uses the special-area rule, otherwise the same approval split. Grey
        /// water: non-passenger uses non-approved; passenger inside the special area uses
        /// special-area, otherwise non-approved. Any other type, or no detail, gives null.
        /// </summary>
        private string GetDistanceRuleId()
        {
            string ruleId = null;
            if (SewageDetail != null && _param.DischargedType == DischargeType.MixedSewage)
            {
                if (!SewageDetail.IsPassengerVessel)
                {
                    ruleId = SewageDetail.IsSewageTreatmentFlagApproved
                            ? EnumsHelper.GetKeyValue(LogbookDistanceRule.ApprovedSewageTreatment)
                            : EnumsHelper.GetKeyValue(LogbookDistanceRule.NonApprovedSewageTreatment);
                }
                else if (SewageDetail.IsPassengerVessel)
                {
                    ruleId = SewageDetail.EalIdSpecialArea == EnumsHelper.GetKeyValue(InsideSpecialArea.InSpeacialArea)
                            ? EnumsHelper.GetKeyValue(LogbookDistanceRule.InSpeacialArea)
                            : SewageDetail.IsSewageTreatmentFlagApproved
                            ? EnumsHelper.GetKeyValue(LogbookDistanceRule.ApprovedSewageTreatment)
                            : EnumsHelper.GetKeyValue(LogbookDistanceRule.NonApprovedSewageTreatment);
                }
            }
            else if (SewageDetail != null && _param.DischargedType == DischargeType.MixedGreyWaste)
            {
                if (!SewageDetail.IsPassengerVessel)
                {
                    ruleId = EnumsHelper.GetKeyValue(LogbookDistanceRule.NonApprovedSewageTreatment);
                }
                else if (SewageDetail.IsPassengerVessel)
                {
                    ruleId = SewageDetail.EalIdSpecialArea == EnumsHelper.GetKeyValue(InsideSpecialArea.InSpeacialArea)
                            ? EnumsHelper.GetKeyValue(LogbookDistanceRule.InSpeacialArea)
                            : EnumsHelper.GetKeyValue(LogbookDistanceRule.NonApprovedSewageTreatment);
                }
            }
            return ruleId;
        }

        /// <summary>
        /// Loads the vessel's treatment plant flag and derives the note, the description and the
        /// detail's approval flag.
        /// </summary>
        private async Task GetSewageTreatmentPlantFlag(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _sewageTreatmentFlag = await VMService.DataService.VesselEnvManService.GetSewageTreatmentPlantDetail(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_sewageTreatmentFlag != null)
            {
                VesselApproveNote = _sewageTreatmentFlag.ValueBit.GetValueOrDefault() ? "Vessel have approved Sewage Treatment Plant." : "Approved Sewage Treatment Plant is not available on vessel.";
                SewageTreatmentPlantFlagDescription = _sewageTreatmentFlag.VlkIdDescription;
            }
            if (SewageDetail != null)
            {
                // Applies to the detail that exists at this moment; SetDischargeDetailAsync copies
                // the flag again into a record loaded later.
                SewageDetail.IsSewageTreatmentFlagApproved = _sewageTreatmentFlag != null && _sewageTreatmentFlag.ValueBit.GetValueOrDefault();
            }
        }



        /// <summary>
        /// Rebuilds the tank rows for this discharge. Sewage asks for sewage and combined holding
        /// tanks, grey water for grey water tanks; any other type sends an empty list.
        /// </summary>
        private async Task GetWasteTanksAsync(string dischargeId, CancellationToken token)
        {
            var _holdingTankIds = new List<string>();
            if (_param != null && _param.DischargedType == DischargeType.MixedSewage)
            {
                _holdingTankIds.Add(EnumsHelper.GetKeyValue(SewageHoldingTankType.SewageHoldingTank));
                _holdingTankIds.Add(EnumsHelper.GetKeyValue(SewageHoldingTankType.SewageAndGreyWaterHoldingTank));
            }
            else if (_param != null && _param.DischargedType == DischargeType.MixedGreyWaste)
            {
                _holdingTankIds.Add(EnumsHelper.GetKeyValue(SewageHoldingTankType.GreyWaterHoldingTank));
            }

            var request = new SewageTankDetailRequest()
            {
                EnsId = dischargeId,
                VesselId = _vesselId,
                HoldingTankTypeId = _holdingTankIds
            };
            List<SewageTankDetailResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetSewageTankDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Existing rows are cleaned up and removed before any result is applied, so a
            // cancelled or empty lookup leaves no rows.
            if (WasteTankDetails != null && WasteTankDetails.Any())
            {
                WasteTankDetails.ToList().ForEach(x => x.Cleanup());
                WasteTankDetails.Clear();
            }

            if (WasteTankList != null && WasteTankList.Any())
            {
                WasteTankList.Clear();
            }
            if (response != null && response.Any())
            {
                // Descriptor copies feed the tank choices; only response entries with an EidId are
                // merged in as stored rows of this discharge.
                WasteTankList = new List<SewageTankDetailResponse>(response.Select(x => new SewageTankDetailResponse()
                {
                    TankCapacity = x.TankCapacity,
                    TankId = x.TankId,
                    TankName = x.TankName,
                    TankType = x.TankType,
                    TankTypeId = x.TankTypeId
                }));

                if (WasteTankDetails != null)
                {
                    WasteTankDetails.InitializeAndMergeWasteRecords(response.Where(x => !string.IsNullOrWhiteSpace(x.EidId)).ToList(), WasteTankList);
                }
            }
        }

        private void WasteTankPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Reloads voyage details when the detail's start date changes; an unset FromDate sends
        /// DateTime's default value.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (SewageDetail != null)
            {
                ReleaseCurrentCancelationToken();
                var CancellationToken = GetCurrentCancellationToken();
                _ = Task.WhenAll(GetVoyageDetailsAsync(SewageDetail.FromDate.HasValue ? SewageDetail.FromDate.Value : default(DateTime), CancellationToken));
            }
        }

        /// <summary>
        /// Derives the visibility flags from the overboard answer. Example: IsDirectlyOverboard
        /// false shows the approval flag and tanks and makes quantity read-only; true with no port
        /// discharge hides both; null hides the approval flag while a port discharge alone still
        /// shows tanks.
        /// </summary>
        private void SetFlags()
        {
            IsMixedEvent = _param.DischargedType == DischargeType.MixedSewage;
            IsApproveDischargeRateFlagVisible = SewageDetail != null && SewageDetail.IsDirectlyOverboard.HasValue && !SewageDetail.IsDirectlyOverboard.Value;
            IsTanksDetailVisible = SewageDetail != null && ((SewageDetail.IsDirectlyOverboard.HasValue && !SewageDetail.IsDirectlyOverboard.Value) || SewageDetail.IsDischargeAtPort);
            IsDischargeQtyReadOnly = IsTanksDetailVisible || IsViewMode;
        }

        /// <summary>
        /// Requests the voyage for the given date and replaces VoyageDetails with the result.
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
            catch (OperationCanceledException)
            {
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

        #region Vessel Header

        /// <summary>
        /// Reuses one header view model and refreshes it for the vessel, then updates the detail's
        /// passenger flag from VgtId.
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

            if (SewageDetail != null)
            {
                SewageDetail.IsPassengerVessel = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && VesselHeaderDetail.VesselDetail.VgtId == "P";
            }
        }

        #endregion Vessel Header

        /// <summary>
        /// Reuses the collection when it exists, cleaning it up before adding new entries; an empty
        /// or cancelled result leaves it with no new entries.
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
            }
            finally
            {
                RemoveIsBusy();
            }
            if (PreviousLocationList == null)
            {
                PreviousLocationList = new SpecialisedObservableCollection<string>();
            }
            else
            {
                PreviousLocationList.Cleanup();
            }

            if (response != null && response.Any())
            {
                PreviousLocationList.AddRange(response);
            }
        }

        #region Save Data

        /// <summary>
        /// True when not busy and the navigation context is dirty, or when any attachment is new or
        /// dirty; the attachment part does not check IsBusy.
        /// </summary>
        private bool CanSaveSewageDetail()
        {
            return ((!IsBusy && NavigationContext != null && NavigationContext.IsDirty) || (Items != null && Items.Any(x => x.IsNew || x.IsDirty)));
        }

        /// <summary>
        /// After validation, copies tank rows into the entity, then runs the confirmation dialogs
        /// before saving.
        /// </summary>
        private void SaveSewageDetail()
        {
            if (Validate())
            {
                // Rows that have an EidId are sent even when deleted; rows without one are sent
                // only when not deleted.
                if (WasteTankDetails != null
                    && WasteTankDetails.Any(x => !string.IsNullOrWhiteSpace(x.EidId) || !x.IsDeleted)
                    && SewageDetail != null
                    && SewageDetail.Entity != null)
                {
                    SewageDetail.Entity.SewageTankDetail = new List<SewageTankDetailResponse>();
                    WasteTankDetails.Where(x => !string.IsNullOrWhiteSpace(x.EidId) || !x.IsDeleted).ToList().ForEach(y =>
                    {
                        // Quantities are rounded to two decimals before sending, for example
                        // 3.14159 becomes 3.14.
                        y.InitialQuantity = Math.Round(y.InitialQuantity.Value, 2);
                        y.DischargeQuantity = Math.Round(y.DischargeQuantity.Value, 2);
                        y.FinalQuantity = Math.Round(y.FinalQuantity.Value, 2);
                        SewageDetail.Entity.SewageTankDetail.Add(y.Entity);
                    });
                }

                // The attachment prompt appears only when the chosen sewage type marks attachments
                // as mandatory and no attachment is left undeleted. Answering true (save without
                // one) goes on to save; any other answer cancels the save.
                if (AttachmentMandatoryObject != null && Items != null && !Items.Any(x => !x.IsDeleted))
                {
                    // Only an explicit true goes on; cancelling or closing the dialog stops the
                    // save.
                    VMService.DialogService.Confirm("A discharge or service report is expected for this Event.\nSave without adding an attachment?", (confirmed) =>
                    {
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            if (!IsFromApprovePopup)
                            {
                                // A second confirmation reminds the user to submit for approval;
                                // only OK calls SaveAsync.
                                DialogParameters okCancelDialogParameter = new DialogParameters
                                {
                                    OkButtonContent = "OK",
                                    CancelButtonContent = "Cancel",
                                    Content = "The event should be submitted for approval once complete.",
                                    Closed = (validuser) =>
                                    {
                                        if (validuser.HasValue && validuser.Value)
                                        {
                                            _ = SaveAsync();
                                        }
                                    }
                                };
                                VMService.DialogService.Confirm(okCancelDialogParameter);
                            }
                            else
                            {
                                _ = SaveAsync();
                            }
                        }
                    });
                }
                else
                {
                    // Same reminder path as above, reached when no attachment prompt is needed.
                    if (!IsFromApprovePopup)
                    {
                        DialogParameters okCancelDialogParameter = new DialogParameters
                        {
                            OkButtonContent = "OK",
                            CancelButtonContent = "Cancel",
                            Content = "The event should be submitted for approval once complete.",
                            Closed = (validuser) =>
                            {
                                if (validuser.HasValue && validuser.Value)
                                {
                                    _ = SaveAsync();
                                }
                            }
                        };
                        VMService.DialogService.Confirm(okCancelDialogParameter);
                    }
                    else
                    {
                        _ = SaveAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Saves through the detail when anything is dirty; the rest of that flow continues from
        /// SaveExecuted into UploadAttachments. With nothing dirty it uploads any attachments,
        /// notifies and closes directly.
        /// </summary>
        private async Task SaveAsync()
        {
            // Clearing the id makes a copy save as a new record.
            if (_param.CopyDischarge)
            {
                if (SewageDetail != null)
                    SewageDetail.DischargeId = null;
            }
            AddIsBusy();
            try
            {
                if (_isEntityCreated ||
                    (WasteTankDetails != null && WasteTankDetails.Any(x => x.IsDirty)) ||
                    (SewageDetail != null && SewageDetail.IsDirty))
                {
                    await SewageDetail.Save();
                }
                else if (!_isEntityCreated)
                {
                    if (Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId, SewageDetail.Entity.DischargeId, DocumentCategory.Environmental);
                    }

                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");

                    Messenger.Default.Send(new DischargeEntityChangeMessage(SewageDetail.Entity.DischargeId, _param.DischargedType,
                        !string.IsNullOrWhiteSpace(_param.WasteDischargeId) && !IsCopyWaste() ? ChangeTypes.Edit : ChangeTypes.Add));

                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send(SewageDetail.Entity.DischargeId, _param.ParentId);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion Save Data

        /// <summary>
        /// Builds the fixed hemisphere choices used by the latitude and longitude selectors.
        /// </summary>
        private void InitialiseLatitudeLongitudeDirection()
        {
            LatitudeDirectionList = new List<string> { "N", "S" };
            LongitudeDirectionList = new List<string> { "E", "W" };
        }


        /// <summary>
        /// Reads the lock date of the approved electronic logbook for the vessel; with no vessel id
        /// nothing happens.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail()
                {
                    VesselId = _vesselId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ElectronicLogbook),
                };
                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Without a lock date ElectronicLockDate and the message keep their previous
                // values.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.",
                        EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ElectronicLogbook), ElectronicLockDate.Value.ToLongDateString());
                }
                if (SewageDetail != null)
                {
                    // MaxValidDate is set even when no lock date was found, in which case it stays
                    // null.
                    SewageDetail.MaxValidDate = ElectronicLockDate;
                    SewageDetail.ValidEvent = "Cut Off";
                }
            }
        }

        /// <summary>
        /// Creates the attachment collection once; a copy has no source id, so the source record's
        /// attachments are not loaded.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext,
                    new AttachmentParameters
                    {

                        SourceId = _param.CopyDischarge ? null : dischargeId,
                        VesselId = vesselId,
                        DocumentSubModule = SubModule.Envioronmental,
                        IsAuditLog = true,
                        CanAddFunc = CanUpdateAttachment,
                        CanDeleteFunc = CanUpdateAttachment,
                        CanEditFunc = CanUpdateAttachment,
                        Category = DocumentCategory.Environmental,
                        EtxId = "GLAS00000081"
                    });
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // Stored attachments are fetched only for an existing record that is not being copied.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Add, edit and delete of attachments are all allowed only outside view mode.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Clears the dirty state of attachments, the tank collection and its rows, the detail and
        /// this view model, so closing after a save does not prompt about unsaved changes.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }

            if (WasteTankDetails != null)
            {
                WasteTankDetails.ClearIsDirty();
                if (WasteTankDetails.Any())
                {
                    WasteTankDetails.ToList().ForEach(x => x.ClearIsDirty());
                }
            }

            if (SewageDetail != null)
            {
                SewageDetail.ClearIsDirty();
            }

            ClearIsDirty();
        }
        /// <summary>
        /// Writes the selected voyage id into the detail; no selection or a blank id clears it.
        /// </summary>
        private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
        {
            if (SewageDetail != null)
            {
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VoyageId))
                {
                    SewageDetail.VoyId = selectedItem.VoyageId;
                }
                else
                {
                    SewageDetail.VoyId = null;
                }
            }
        }

        /// <summary>
        /// Detaches the save and property handlers before cleaning up the detail, then releases
        /// child view models and lists, drops the save command and finishes with the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (SewageDetail != null)
            {
                SewageDetail.SaveExecuted -= SewageDetailSaveExecuted;
                SewageDetail.PropertyChanged -= OnPropertyChange;
                SewageDetail.Cleanup();
                SewageDetail = null;
            }

            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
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
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (WasteTankDetails != null)
            {
                WasteTankDetails.Cleanup();
                WasteTankDetails = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
