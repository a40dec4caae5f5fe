/*
 * Drives a screen that adds, edits, copies or views one weekly ROB report for a vessel's sludge or
 * other discharge type. RefreshAsync reads the navigation parameter. For an existing discharge it
 * loads the record through FetchDataAsync; otherwise it builds a blank one with
 * CreateNewDischargeDetail. Either way it then starts many service calls together to fill the
 * header, lock date, tank rows, previous event, waste types, voyage, locations and auto-approval
 * flag. Events raised by the child view models reload dependent lists and re-evaluate the save
 * command. Saving validates, copies the tank rows into the entity, saves the detail and, after
 * SaveExecuted, uploads attachments, sends Messenger notifications and closes the tab.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Vessel;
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
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{

    /// <summary>
    /// View model to handle add Voyage weekly ROB report
    /// </summary>
    public class AdtalteFenWeeklyRobReportViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Vessel key taken from the menu item identifier in RefreshAsync; every service request
        /// and the attachment upload use it.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Navigation parameter captured in RefreshAsync. Most loading and saving methods read it
        /// without a null check, so they must only run after RefreshAsync has set it.
        /// </summary>
        private EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter _param;
        /// <summary>
        /// Set once by GetWasteTypeAsync, the first time waste types arrive for a new record. After
        /// that, SaveAsync always treats the record as dirty, and the change message it leads to
        /// carries Update instead of New.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// True only while an existing record loads. UpdateListTransferMethodByBoolean keeps the
        /// current transfer-method selection while it is set, and resets it to false after its
        /// first successful lookup.
        /// </summary>
        private bool _isinitialised;
        private bool _isSludge;
        private string _detailHeader;
        /// <summary>
        /// When true, SaveVoyageWeeklyDetail saves at once instead of asking the user to confirm
        /// first.
        /// </summary>
        private bool _isFromApprovePopup;
        /// <summary>
        /// Oil record book lock date. It is one of the two candidates for the earliest allowed
        /// event date set in ValidateDischargeEventAsync and GetElectronicLogbookLockDate.
        /// </summary>
        private DateTime? _electronicLockDate;
        private bool _isViewMode;
        private bool _isAutoApproval;
        private string _cutOffDateMessage;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private VoyageWeeklyROBReportDetailViewModel _voyageWeeklyDetail;
        private VoyageWeeklyROBReportDetailViewModel _previousRecordDetail;
        /// <summary>
        /// Holds exactly "N" and "S". Loaded latitude directions are trimmed so they match these
        /// entries.
        /// </summary>
        private List<string> _latitudeDirectionList;
        /// <summary>
        /// One row per waste tank. Rows are rebuilt by GetWasteTanksAsync, and the footer totals
        /// are summed from them.
        /// </summary>
        private SpecialisedObservableCollection<WasteROBTankDetailResponseViewModel> _wasteTankDetails;
        private bool _isFooterVisible;
        /// <summary>
        /// Totals are null, not zero, when no tank contributes a positive amount; see
        /// UpdateAggregates.
        /// </summary>
        private decimal? _totalTankCapacity;
        private decimal? _totalPrevRob;
        private decimal? _totalCurrentRob;
        private List<string> _longitudeDirectionList;
        /// <summary>
        /// Transfer-method options for the chosen waste type code. The list is null when no code is
        /// set or no lookup has completed.
        /// </summary>
        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;
        /// <summary>
        /// Backing field for SelectedTransferMethod. Cleanup clears it directly.
        /// </summary>
        private OilItemsViewModel _selectedTransferMethodMethod;
        private SpecialisedObservableCollection<Lookup> _wasteTypeList;
        private SpecialisedObservableCollection<string> _previousLocationList;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private DocumentDetailCollectionViewModel _items;
        /// <summary>
        /// Date of the last weekly event already reported. FetchVoyageDetails compares new start
        /// dates against it.
        /// </summary>
        private DateTime? _lastReportedEventDate;
        /// <summary>
        /// Warning text shown when a new event falls more than seven days after
        /// LastReportedEventDate. Every start-date change resets it to null first.
        /// </summary>
        private string _previouslyReportedEventNote;


       
        /// <summary>
        /// Created lazily by SaveCommand and set back to null in Cleanup.
        /// </summary>
        private RelayCommand _saveCommand;
        
        private RelayCommand _navigateVesselDetailsCommand;


        #endregion


        #region Public properties



        #region member properties

        /// <summary>
        /// True when the parameter's discharge type is Sludge. Only then is a transfer method
        /// required, and it also picks the wording of the seven-day note.
        /// </summary>
        public bool IsSludge
        {
            get
            {
                return _isSludge;
            }

            set
            {
                Set(() => IsSludge, ref _isSludge, value);
            }
        }

        /// <summary>
        /// Description of the discharge type followed by " Details", set in RefreshAsync.
        /// </summary>
        public string DetailHeader
        {
            get
            {
                return _detailHeader;
            }

            set
            {
                Set(() => DetailHeader, ref _detailHeader, value);
            }
        }

        /// <summary>
        /// Copied from the parameter's IsForApprove flag. It decides whether saving shows a
        /// confirmation dialog.
        /// </summary>
        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set
            {
                Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value);
            }
        }

        /// <summary>
        /// Filled only when the lock-date service returns a value; otherwise it keeps its earlier
        /// value.
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set
            {
                Set(() => ElectronicLockDate, ref _electronicLockDate, value);
            }
        }

        /// <summary>
        /// From the parameter. When true, CanUpdateAttachment refuses attachment add, edit and
        /// delete.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        /// <summary>
        /// Result of the auto-approval check. It is always asked for the oil-discharge workflow,
        /// whatever the discharge type.
        /// </summary>
        public bool IsAutoApproval
        {
            get
            {
                return _isAutoApproval;
            }

            set
            {
                Set(() => IsAutoApproval, ref _isAutoApproval, value);
            }
        }

        /// <summary>
        /// Text naming the oil record book and its approved-until date. Set only when a lock date
        /// is received.
        /// </summary>
        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set
            {
                Set(() => CutOffDateMessage, ref _cutOffDateMessage, value);
            }
        }

        /// <summary>
        /// Created once by GetVesselHeaderDetail and reused on later refreshes; Cleanup disposes of
        /// it.
        /// </summary>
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

        /// <summary>
        /// Replaced on every voyage lookup. It is left null when the lookup fails or is cancelled.
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get
            {
                return _voyageDetails;
            }

            set
            {
                Set(() => VoyageDetails, ref _voyageDetails, value);
            }
        }

        /// <summary>
        /// The record being edited. CreateNewDischargeDetail or SetDischargeDetailAsync replace it,
        /// and those methods also attach this class's handlers to it and to its WasteDischarge and
        /// OilRecordDetail children.
        /// </summary>
        public VoyageWeeklyROBReportDetailViewModel VoyageWeeklyDetail
        {
            get
            {
                return _voyageWeeklyDetail;
            }

            set
            {
                Set(() => VoyageWeeklyDetail, ref _voyageWeeklyDetail, value);
            }
        }

        /// <summary>
        /// Starts as an empty instance from Initialise. It is replaced only when
        /// GetPreviousEventDetailsAsync receives a response.
        /// </summary>
        public VoyageWeeklyROBReportDetailViewModel PreviousRecordDetail
        {
            get
            {
                return _previousRecordDetail;
            }

            set
            {
                Set(() => PreviousRecordDetail, ref _previousRecordDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets Latitude directions
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set
            {
                Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Created in Initialise. GetWasteTanksAsync adds to it without a null check, so it must
        /// exist before any tank load.
        /// </summary>
        public SpecialisedObservableCollection<WasteROBTankDetailResponseViewModel> WasteTankDetails
        {
            get { return _wasteTankDetails; }
            set
            {
                Set(() => WasteTankDetails, ref _wasteTankDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets bool value for footer is empty
        /// </summary>
        public bool IsFooterVisible
        {
            get
            {
                return _isFooterVisible;
            }

            set
            {
                Set(() => IsFooterVisible, ref _isFooterVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets total tank capacity
        /// </summary>
        public decimal? TotalTankCapacity
        {
            get { return _totalTankCapacity; }
            set
            {
                Set(() => TotalTankCapacity, ref _totalTankCapacity, value);
            }
        }

        /// <summary>
        /// Gets or sets previous Rob
        /// </summary>
        public decimal? TotalPrevRob
        {
            get
            {
                return _totalPrevRob;
            }

            set
            {
                Set(() => TotalPrevRob, ref _totalPrevRob, value);
            }
        }

        /// <summary>
        /// Gets or sets current ROB
        /// </summary>
        public decimal? TotalCurrentRob
        {
            get { return _totalCurrentRob; }
            set
            {
                Set(() => TotalCurrentRob, ref _totalCurrentRob, value);
            }
        }

        /// <summary>
        /// Gets or sets longitude directions
        /// </summary> 
        public List<string> LongitudeDirectionList
        {
            get
            {
                return _longitudeDirectionList;
            }

            set
            {
                Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Options are rebuilt by UpdateListTransferMethodByBoolean, filtered to port or sea use
        /// from the discharge flags.
        /// </summary>
        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean {

            get
            {
                return _transferMethodByBoolean;
            }

            set
            {
                Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value);
            }
        }

        /// <summary>
        /// Copied into the record's WasteTypeSubItemId and option type just before saving, in
        /// SaveAsync.
        /// </summary>
        public OilItemsViewModel SelectedTransferMethod
        {
            get
            {
                return _selectedTransferMethodMethod;
            }

            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // option again does not call OnSelectedTransferMethod.
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethodMethod, value))
                {
                    OnSelectedTransferMethod();
                }
            }
        }

        /// <summary>
        /// Waste types for the current discharge type and method. The first entry is the default
        /// for a record that has no waste type code id.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> WasteTypeList
        {
            get { return _wasteTypeList; }
            set
            {
                Set(() => WasteTypeList, ref _wasteTypeList, value);
            }
        }

        /// <summary>
        /// Location names from the advance-notification service, loaded in SetLocationListAsync.
        /// </summary>
        public SpecialisedObservableCollection<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set
            {
                Set(() => PreviousLocationList, ref _previousLocationList, value);
            }
        }

        /// <summary>
        /// Rebuilt by BindCrewLookUp. Its selection writes the officer fields through
        /// SelectedCrewChanged.
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }

        /// <summary>
        /// Attachment collection. It is created once by InitialiseFileAttachments, and its
        /// collection-changed event re-evaluates the save command.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Computed with no backing field, so code that changes the waste type code or the detail
        /// must raise its change notification itself, as SetDischargeDetailAsync,
        /// OnWasteTypeCodeChanged and GetWasteTypeAsync do.
        /// </summary>
        public bool IsWasteTypeCodeNotNull
        {
            get
            {
                return VoyageWeeklyDetail != null && VoyageWeeklyDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(VoyageWeeklyDetail.OilRecordDetail.WasteTypeCode) && IsSludge;
            }
        }

        public DateTime? LastReportedEventDate
        {
            get { return _lastReportedEventDate; }
            set
            {
                Set(() => LastReportedEventDate, ref _lastReportedEventDate, value);
            }
        }

        public string PreviouslyReportedEventNote
        {
            get { return _previouslyReportedEventNote; }
            set
            {
                Set(() => PreviouslyReportedEventNote, ref _previouslyReportedEventNote, value);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets save command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // The command asks CanSaveVoyageWeeklyDetail whether it may run.
                // RaiseCommandChanges refreshes that answer only once the command has been
                // created.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveVoyageWeeklyDetail, CanSaveVoyageWeeklyDetail));
            }
        }

        /// <summary>
        /// Gets Navigate vessel detail
        /// </summary>
        public RelayCommand NavigateVesselDetailsCommand
        {
            get
            {
                // Navigation runs only when the vessel header holds both a vessel name and an id;
                // otherwise the command does nothing.
                return _navigateVesselDetailsCommand ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails));
            }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public AdtalteFenWeeklyRobReportViewModel()
            : base(string.Empty, string.Empty, new ResourceIcon(""))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Methods

        #region Protected methods

        /// <summary>
        /// Runs before RefreshAsync fills anything. It gives PreviousRecordDetail and
        /// WasteTankDetails non-null starting values and fixes the direction lists. It also
        /// registers the transfer-method rule, which UpdateListTransferMethodByBoolean later
        /// removes and adds again.
        /// </summary>
        protected override void Initialise()
        {
            PreviousRecordDetail = new VoyageWeeklyROBReportDetailViewModel(NavigationContext, false);
            WasteTankDetails = new SpecialisedObservableCollection<WasteROBTankDetailResponseViewModel>(NavigationContext);
            InitialiseLatitudeLongitudeDirection();
            CreateValidations();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The Refresh asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter, or one of another type, leaves the screen unloaded. The as-cast
            // then yields null and no branch runs.
            if (parameter != null)
            {
                _param = parameter as EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter;
                if (_param != null && _param.MenuItem != null)
                {
                    IsFromApprovePopup = _param.IsForApprove;
                    IsViewMode = _param.IsViewMode;
                    _vesselId = _param.MenuItem.Identifier;
                    IsSludge = _param.DischargedType == DischargeType.Sludge;
                    // GetDescription supplies the discharge type's display text, for example
                    // "<description> Details".
                    DetailHeader = _param.DischargedType.GetDescription() + " Details";

                    // Both a vessel id and a discharge id mean an existing record to copy, view or
                    // edit. Anything else is treated as a new record for the vessel.
                    if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                    {
                        _isinitialised = true;

                        // Copy takes priority over View, and View over Edit. A parameter with
                        // CopyDischarge and IsViewMode both true still gets the title "Copy ...".
                        Title = string.Format(_param.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", _param.DischargedType.GetDescription());
                        // Cancels any loading still running from an earlier refresh before the new
                        // token is created for this one.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        await FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                    }
                    else
                    {
                        Title = string.Format("Add {0}", _param.DischargedType.GetDescription());

                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        // Awaited before the new record is built, because FetchVoyageDetails
                        // compares the record's start date with LastReportedEventDate and is
                        // hooked to start-date changes in CreateNewDischargeDetail.
                        await this.GetPreviouslyReportEventDate(token);
                        // Must come before the parallel calls below. Several of them read
                        // VoyageWeeklyDetail.WasteDischarge without a null check.
                        CreateNewDischargeDetail();
                        // A null discharge id means the attachment list starts empty and is not
                        // refreshed.
                        InitialiseFileAttachments(_vesselId, null, _param.DischargedType);
                        BindCrewLookUp();
                        // All of these run at once on the same token. A new record looks up the
                        // voyage for the current time, and its tank rows are requested with the
                        // parameter's blank discharge id.
                        await Task.WhenAll(GetVesselHeaderDetail(_vesselId), GetElectronicLogbookLockDate(token), GetWasteTanksAsync(_param.WasteDischargeId, token), GetPreviousEventDetailsAsync(token), GetWasteTypeAsync(VoyageWeeklyDetail.WasteDischarge.DischargeMethod, token), GetVoyageDetailsAsync(DateTime.Now, token), SetLocationListAsync(token), CheckIsDischargeAutoApproval(token));
                    }
                }
            }
        }


        /// <summary>
        /// Get previous reported event date
        /// </summary>
        /// <param name="token"> Cancellation token</param>
        /// <returns>previsou event details</returns>
        private async Task GetPreviouslyReportEventDate(CancellationToken token)
        {
            // Without a vessel id, nothing is requested and LastReportedEventDate keeps its value.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new WasteROBTankDetailRequest() { VesselId = _vesselId, DischargeType = _param.DischargedType };
                AddIsBusy();

                try
                {
                    // Uses the current cancellation token rather than the token argument. A
                    // cancelled call leaves LastReportedEventDate unchanged.
                    this.LastReportedEventDate = await this.VMService.DataService.VesselEnvManService.GetLastWeeklyEventReportedDate(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Get previous event details
        /// </summary>
        /// <param name="token">cancel token</param>
        /// <returns> Previous event details</returns>
        private async Task GetPreviousEventDetailsAsync(CancellationToken token)
        {
            // The previous record is looked up relative to the current discharge id and start
            // date, so a change of start date can return a different previous event.
            var request = new WasteROBTankDetailRequest() { EnhId = this.VoyageWeeklyDetail.WasteDischarge.DischargeId, EventDate = this.VoyageWeeklyDetail.WasteDischarge.StartDate, VesselId = _vesselId, DischargeType = _param.DischargedType };
            VoyageWeeklyROBReportDetail response = null;
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetPreviousWeeklyROBDetail(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or empty response keeps whatever previous record was shown before.
            if (response != null)
            {
                PreviousRecordDetail = new VoyageWeeklyROBReportDetailViewModel(response, NavigationContext, false);
            }
        }

        /// <summary>
        /// Raising all commands for changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The save command may not exist yet, since it is created on first access of
            // SaveCommand.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cehcking whether page can be closed
        /// </summary>
        /// <returns> Whether page can be closed</returns>
        public override bool CanClose()
        {
            // With no record loaded, the page may close at once. Otherwise the page, the detail,
            // its WasteDischarge and its OilRecordDetail must all be idle, and a missing child
            // also blocks closing.
            return VoyageWeeklyDetail == null || (!IsBusy && VoyageWeeklyDetail != null && !VoyageWeeklyDetail.IsBusy && VoyageWeeklyDetail.OilRecordDetail != null && !VoyageWeeklyDetail.OilRecordDetail.IsBusy && VoyageWeeklyDetail.WasteDischarge != null && !VoyageWeeklyDetail.WasteDischarge.IsBusy);
        }

        /// <summary>
        /// Performs the operations when busy status changes.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            // Busy state takes part in CanSaveVoyageWeeklyDetail, so each busy change must
            // re-evaluate the save command.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Validate the all properties and return true or false
        /// </summary>
        /// <returns> whether property is valid or not </returns>
        public override bool Validate()
        {
            // Checks run in turn and each failure shows its own alert, so the user can see several
            // problems at once rather than only the first.
            bool isValid = true;

            if (Items != null)
            {
                // Every attachment needs a title. A single blank title fails the whole form.
                if (Items.Any(item => string.IsNullOrWhiteSpace(item.Title)))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Enter Attachment Mandatory details...");
                    isValid = false;
                }
            }

            // At least one tank row must have a current ROB above zero. For example, rows holding
            // 0 and 0 fail, while rows holding 0 and 1.5 pass.
            if (WasteTankDetails == null || !WasteTankDetails.Any(x => x.CurrentROB > 0))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one current ROB detail required.");
                isValid = false;
            }
            if (WasteTankDetails != null && WasteTankDetails.Any())
            {
                // x.Validate() is written first so every row is validated, showing its own errors,
                // even after an earlier row has failed. With the operands swapped,
                // short-circuiting would skip the later rows.
                WasteTankDetails.ToList().ForEach(x => isValid = x.Validate() && isValid);
            }

            // A missing detail counts as invalid.
            isValid = (VoyageWeeklyDetail != null && VoyageWeeklyDetail.Validate()) && isValid;
            isValid = base.Validate() && isValid;
            return isValid;
        }

        /// <summary>
        /// Updates the list transfer method by boolean.
        /// </summary>
        private async Task UpdateListTransferMethodByBoolean(CancellationToken token)
        {
            // The rule is dropped while the option list is rebuilt and registered again at the
            // end, so an empty interim list does not report an error.
            RemovePropertyValidation(() => SelectedTransferMethod);

            List<OilItems> response = null;

            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }

            // Outside the first load of an existing record, a waste type change clears the
            // previous choice so it cannot outlive its list.
            if (!_isinitialised)
            {
                if (SelectedTransferMethod != null)
                {
                    SelectedTransferMethod = null;
                }
            }

            // Without a waste type code no lookup is made, and TransferMethodByBoolean stays null.
            if (VoyageWeeklyDetail != null && VoyageWeeklyDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(VoyageWeeklyDetail.OilRecordDetail.WasteTypeCode))
            {
                AddIsBusy();
                try
                {
                    // EnoType is the discharge type's key value converted to an integer.
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new GetOilItemSubCodeRequest { EnoCode = VoyageWeeklyDetail.OilRecordDetail.WasteTypeCode, EnoType = Convert.ToInt32(_param.DischargedType.GetKeyValue()) }, token);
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
                    // The port and sea filters apply one after the other, so a discharge flagged
                    // as both keeps only options valid in both places.
                    if (VoyageWeeklyDetail.WasteDischarge != null && VoyageWeeklyDetail.WasteDischarge.IsDischargeAtPort)
                        response = response.Where(x => x.ApplicableAtport).ToList();
                    if (VoyageWeeklyDetail.WasteDischarge != null && VoyageWeeklyDetail.WasteDischarge.IsDischargeAtSea)
                        response = response.Where(x => x.ApplicableAtSea).ToList();
                    TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));

                    // A saved sub-item id takes priority. If that id is not in the filtered list,
                    // the selection is left unchanged.
                    if (TransferMethodByBoolean != null && VoyageWeeklyDetail != null && VoyageWeeklyDetail.OilRecordDetail != null && VoyageWeeklyDetail.OilRecordDetail.WasteTypeSubItemId != null)
                    {
                        if (TransferMethodByBoolean.Any(x => x.EnoId == VoyageWeeklyDetail.OilRecordDetail.WasteTypeSubItemId))
                        {
                            SelectedTransferMethod = TransferMethodByBoolean.Where(x => x.EnoId == VoyageWeeklyDetail.OilRecordDetail.WasteTypeSubItemId).FirstOrDefault();
                        }
                    }
                    else if (TransferMethodByBoolean != null && TransferMethodByBoolean.Count == 1)
                    {
                        if (SelectedTransferMethod == null)
                            SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                    }

                    // Cleared only after a response arrives, so a cancelled first lookup still
                    // protects the loaded selection on the next attempt.
                    _isinitialised = false;
                }
            }

            CreateValidations();
        }

        /// <summary>
        /// On selecting grid row add value
        /// </summary>
        private void OnSelectedTransferMethod()
        {
        }

        /// <summary>
        /// Create validation rule for properties
        /// </summary>
        private void CreateValidations()
        {
            // Sludge needs a transfer method. Any other discharge type passes this rule even with
            // nothing selected.
            AddPropertyValidation(() => SelectedTransferMethod, () =>
            SelectedTransferMethod != null || !IsSludge ? string.Empty : "Item code cannot be blank");

        }

        /// <summary>
        /// Navigate vessel detail
        /// </summary>
        private void NavigateVesselDetails()
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                // Opens the vessel item and closes the active tab.
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, CloseActiveTab: true);
            }
        }

        /// <summary>
        /// Getting discharge waste detail
        /// </summary>
        /// <param name="dischargeId">Discharge ID</param>
        private async Task SetDischargeDetailAsync(string dischargeId, CancellationToken token)
        {

            // Null on cancellation or when the service finds nothing. Both cases fall through to
            // the new-record branch below.
            VoyageWeeklyROBReportDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetVoyageWeeklyROBReportDetail(dischargeId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null) //edit
            {

                // Direction values are trimmed so they match the "N"/"S"/"E"/"W" entries of the
                // direction lists; for example "N " becomes "N".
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

                // The copy flag is passed in so a copied record can be built from the source data.
                VoyageWeeklyDetail = new VoyageWeeklyROBReportDetailViewModel(_param.CopyDischarge, response, NavigationContext, false);
                VoyageWeeklyDetail.DischargeType = this._param.DischargedType;
                VoyageWeeklyDetail.SaveExecuted += VoyageWeeklyDetailSaveExecuted;
                VoyageWeeklyDetail.PropertyChanged += OnPropertyChange;
                // The code property depends on the newly assigned detail, so its binding is
                // refreshed here.
                this.RaisePropertyChanged(() => IsWasteTypeCodeNotNull);
                // Awaited so the option list and selection exist before the WasteDischarge
                // handlers are attached and change tracking starts.
                await UpdateListTransferMethodByBoolean(token);

                if (VoyageWeeklyDetail.WasteDischarge != null)
                {
                    VoyageWeeklyDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                    VoyageWeeklyDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                    // Full latitude and longitude checks apply only to at-sea discharges; the
                    // start position is always checked.
                    VoyageWeeklyDetail.WasteDischarge.ValidateLatitudeLongitude = () => VoyageWeeklyDetail.WasteDischarge.IsDischargeAtSea;
                    VoyageWeeklyDetail.WasteDischarge.ValidateStartLatitudeLongitude = () => true;
                    VoyageWeeklyDetail.WasteDischarge.DischargeTypeSelected = this._param.DischargedType;
                    // Called after every loaded value and handler is in place, in the same order
                    // the new-record path and GetWasteTypeAsync use.
                    VoyageWeeklyDetail.WasteDischarge.SetStartMarkDirty();
                }

                if (VoyageWeeklyDetail.OilRecordDetail != null)
                {
                    VoyageWeeklyDetail.OilRecordDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                    VoyageWeeklyDetail.OilRecordDetail.PropertyChanged += OnPropertyChange;
                    VoyageWeeklyDetail.OilRecordDetail.SetStartMarkDirty();
                }
            }
            else //new
            {
                // No record was returned, so a blank one is built and its tracking is started
                // right away.
                CreateNewDischargeDetail();
                VoyageWeeklyDetail.SetStartMarkDirty();

                if (VoyageWeeklyDetail.WasteDischarge != null)
                {
                    VoyageWeeklyDetail.WasteDischarge.SetStartMarkDirty();
                }

                if (VoyageWeeklyDetail.OilRecordDetail != null)
                {
                    VoyageWeeklyDetail.OilRecordDetail.SetStartMarkDirty();
                }
            }


        }

        /// <summary>
        /// Create new discharge detail
        /// </summary>
        private void CreateNewDischargeDetail()
        {

            // Seconds are dropped from the default start time; for example 14:37:52 becomes
            // 14:37:00.
            var nowValue = System.DateTime.Now;
            VoyageWeeklyDetail = new VoyageWeeklyROBReportDetailViewModel(NavigationContext, false);

            if (VoyageWeeklyDetail.WasteDischarge != null)
            {
                VoyageWeeklyDetail.WasteDischarge.DischargeTypeSelected = this._param.DischargedType;
                // The date handler is attached before StartDate is assigned, so it is already in
                // place when the default date is set.
                VoyageWeeklyDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                VoyageWeeklyDetail.WasteDischarge.StartDate = new DateTime(nowValue.Year, nowValue.Month, nowValue.Day, nowValue.Hour, nowValue.Minute, 0);
                VoyageWeeklyDetail.WasteDischarge.VesselId = _vesselId;
                // New records default to the incinerator method. GetWasteTypeAsync loads waste
                // types for that method.
                VoyageWeeklyDetail.WasteDischarge.DischargeMethod = DischargeMethod.Incinerator;
            }

            VoyageWeeklyDetail.DischargeType = this._param.DischargedType;
            VoyageWeeklyDetail.SaveExecuted += VoyageWeeklyDetailSaveExecuted;
            VoyageWeeklyDetail.PropertyChanged += OnPropertyChange;
            if (VoyageWeeklyDetail.WasteDischarge != null)
            {
                VoyageWeeklyDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                VoyageWeeklyDetail.WasteDischarge.ValidateLatitudeLongitude = () => VoyageWeeklyDetail.WasteDischarge.IsDischargeAtSea;
                VoyageWeeklyDetail.WasteDischarge.ValidateStartLatitudeLongitude = () => true;
            }

            if (VoyageWeeklyDetail.OilRecordDetail != null)
            {
                VoyageWeeklyDetail.OilRecordDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                VoyageWeeklyDetail.OilRecordDetail.PropertyChanged += OnPropertyChange;
            }


        }

        /// <summary>
        /// OnWaste type code changed
        /// </summary>
        /// <param name="sender"> Object</param>
        /// <param name="e">Event args</param>
        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            // Started without awaiting and on the current token, so the handler returns before the
            // option list is rebuilt.
            var task2 = UpdateListTransferMethodByBoolean(GetCurrentCancellationToken());
            this.RaisePropertyChanged(() => IsWasteTypeCodeNotNull);
        }

        /// <summary>
        /// Property change handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the detail or its children re-evaluates the save command.
            // Only a change named "DischargeMethod" does more, and the match is by string, so
            // renaming that property breaks it silently.
            RaiseCommandChanges();
            switch (e.PropertyName)
            {
                case "DischargeMethod":
                    OnDischrageMethodChanged();
                    break;
            }
        }


        /// <summary>
        /// On Dsicharge method chnaged
        /// </summary>
        private void OnDischrageMethodChanged()
        {
            // A new method invalidates the berth and officer chosen for the old one, so both are
            // cleared along with the crew selection.
            if (VoyageWeeklyDetail.OilRecordDetail != null)
            {
                VoyageWeeklyDetail.OilRecordDetail.BerthName = null;
                VoyageWeeklyDetail.OilRecordDetail.OfficerId = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.SelectedItem = null;
            }
            // Cancels every call still using the old token, for example a tank or voyage load,
            // before waste types are requested for the new method.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var task1 = GetWasteTypeAsync(VoyageWeeklyDetail.WasteDischarge.DischargeMethod, token);
        }


        /// <summary>
        /// Uploads attachments after a successful save
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Save result</param>
        private void VoyageWeeklyDetailSaveExecuted(object sender, EventArgs<bool> e)
        {
            // e.Data reports a successful save. The upload starts only when the saved entity
            // carries discharge details, and it is not awaited.
            if (e.Data && VoyageWeeklyDetail != null && VoyageWeeklyDetail.Entity != null && VoyageWeeklyDetail.Entity.WasteDischargeDetail != null) // save success
            {
                var task = UploadAttachments();
            }
        }

        /// <summary>
        /// Upload attachments
        /// </summary>
        private async Task UploadAttachments()
        {
            // There are three outcomes: attachments with a discharge id are uploaded; attachments
            // without one are not uploaded; and with no attachments the screen just notifies and
            // closes.
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(VoyageWeeklyDetail.Entity.WasteDischargeDetail.DischargeId))
                {
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        // A cancelled upload leaves response false, which is then handled as a
                        // failed upload.
                        response = await Items.UploadAttachments(_vesselId, VoyageWeeklyDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.Environment, null);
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

                    // Dirty flags are cleared and busy state reset before closing, so the save
                    // leaves no pending changes behind.
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();

                    if (_param != null)
                    {
                        if (!string.IsNullOrWhiteSpace(_param.ParentId))
                        {
                            // Listeners registered under the parent id receive the saved discharge
                            // id.
                            Messenger.Default.Send<string>(VoyageWeeklyDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                        }
                    }
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // Update is reported when the entity-created flag is set or the record is a
                    // copy; otherwise the change is reported as New.
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(VoyageWeeklyDetail.Entity.WasteDischargeDetail.DischargeId, this._param.DischargedType, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Update : ChangeTypes.New));
                }
                else
                {
                    // With no discharge id nothing is uploaded and no change message is sent; only
                    // the parent is notified before closing.
                    if (_param != null)
                    {
                        if (!string.IsNullOrWhiteSpace(_param.ParentId))
                        {
                            Messenger.Default.Send<string>(VoyageWeeklyDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                        }
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }
            else
            {
                // No attachments to upload: the change message is sent, but the
                // attachment-uploaded message is not.
                ClearAllIsDirty();
                ClearIsBusy();

                if (_param != null)
                {
                    if (!string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(VoyageWeeklyDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                }
                Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(VoyageWeeklyDetail.Entity.WasteDischargeDetail.DischargeId, this._param.DischargedType, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Update : ChangeTypes.New));
                CloseAfterSave();
            }
        }


        /// <summary>
        /// IsCopyWaste or Not
        /// </summary>
        private bool IsCopyWaste()
        {
            // False when no parameter has been captured yet.
            if (this._param != null)
            {
                return this._param.CopyDischarge;
            }

            return false;
        }

        /// <summary>
        /// Fetching data
        /// </summary>
        /// <param name="dischargeId">Discharge Id</param>
        /// <param name="vesselId">Vessel ID</param>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            // The first group loads the record itself. The second group reads
            // VoyageWeeklyDetail.WasteDischarge, so it can only start after the first group
            // finishes.
            AddIsBusy();
            try
            {
                await Task.WhenAll(SetDischargeDetailAsync(dischargeId, token), GetVesselHeaderDetail(vesselId), GetElectronicLogbookLockDate(token), SetLocationListAsync(token), CheckIsDischargeAutoApproval(token));

                if (VoyageWeeklyDetail != null && VoyageWeeklyDetail.WasteDischarge != null)
                {
                    // The discharge id comes from the loaded record, so the attachments shown
                    // belong to it unless this is a copy.
                    InitialiseFileAttachments(_vesselId, VoyageWeeklyDetail.WasteDischarge.DischargeId, this._param.DischargedType);
                    BindCrewLookUp();
                    await Task.WhenAll(GetVoyageDetailsAsync(VoyageWeeklyDetail.WasteDischarge.StartDate, token), ValidateDischargeEventAsync(token), GetWasteTanksAsync(dischargeId, token), GetPreviousEventDetailsAsync(token), GetWasteTypeAsync(VoyageWeeklyDetail.WasteDischarge.DischargeMethod, token));
                    // Runs after GetWasteTypeAsync has filled WasteTypeList, and matches the saved
                    // waste type code id against it to restore the lookup.
                    VoyageWeeklyDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault(obj => obj.Identifier == VoyageWeeklyDetail.OilRecordDetail.WasteTypeCodeId);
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

        /// <summary>
        /// Validating discharge events
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <returns>discharge event</returns>
        private async Task ValidateDischargeEventAsync(CancellationToken token)
        {
            // The check runs only for copies and for records not yet saved; existing records skip
            // it entirely.
            if (_param.CopyDischarge || string.IsNullOrWhiteSpace(VoyageWeeklyDetail.WasteDischarge.DischargeId))
            {
                WasteROBTankDetailRequest request = new WasteROBTankDetailRequest() { DischargeType = this._param.DischargedType, EventDate = VoyageWeeklyDetail.WasteDischarge.StartDate, VesselId = _vesselId };
                AddIsBusy();
                DateTime? response = null;

                try
                {
                    response = await this.VMService.DataService.VesselEnvManService.ValidateDischargeEventType(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (this.VoyageWeeklyDetail != null && VoyageWeeklyDetail.WasteDischarge != null)
                {
                    // When the service returns a previous-event date and a lock date exists, the
                    // later of the two becomes the minimum. For example, a previous event on day
                    // 10 and a lock on day 5 give day 10 with "Previous Event". Every other case
                    // falls back to the lock date with "Cut Off".
                    this.VoyageWeeklyDetail.WasteDischarge.MaxValidDate = response != null && ElectronicLockDate != null && response.Value >= ElectronicLockDate ? response : ElectronicLockDate;
                    this.VoyageWeeklyDetail.WasteDischarge.ValidEvent = response != null && ElectronicLockDate != null && response.Value >= ElectronicLockDate ? "Previous Event" : "Cut Off";
                }

                if (response != null)
                {
                    // Warns whenever a previous-event date came back, even when the lock date was
                    // chosen as the limit.
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, string.Format("Date & Time cannot be less than previous event date {0}", response.Value.ToLongDateString()));
                }
            }
        }

        /// <summary>
        /// Getting waste tank detail
        /// </summary>
        /// <param name="dischargeId"> Discharge ID</param>
        /// <param name="token">Cancellation token</param>
        /// <returns> Waste tank details</returns>
        private async Task GetWasteTanksAsync(string dischargeId, CancellationToken token)
        {
            // Tanks are requested for the given discharge id at the current start date, so their
            // previous ROB follows the selected date.
            var request = new WasteROBTankDetailRequest() { EnhId = dischargeId, EventDate = VoyageWeeklyDetail.WasteDischarge.StartDate, VesselId = _vesselId, DischargeType = _param.DischargedType };
            List<WasteROBTankDetailResponse> response = null;
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetWasteROBTankDetail(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Old rows are cleaned up and removed even if the call failed or was cancelled, which
            // leaves the grid empty in that case.
            if (WasteTankDetails != null && WasteTankDetails.Any())
            {
                WasteTankDetails.ToList().ForEach(x => x.Cleanup());
                WasteTankDetails.Clear();
            }

            if (response != null && response.Any())
            {
                WasteTankDetails.AddRange(response.Select(x => new WasteROBTankDetailResponseViewModel(x, NavigationContext, false)));
                WasteTankDetails.ToList().ForEach(x =>
                    {
                        // A missing current ROB becomes 0 so the rows can be summed and compared
                        // in Validate.
                        if (!x.CurrentROB.HasValue)
                            x.CurrentROB = 0;
                        // Each row edit re-evaluates saving and the totals through
                        // WasteTankPropertyChanged.
                        x.PropertyChanged += WasteTankPropertyChanged;
                        x.SetStartMarkDirty();
                    });
            }

            IsFooterVisible = WasteTankDetails != null && WasteTankDetails.Any() ? true : false;
            // Totals are recomputed after every reload, including when the reload ends with no
            // rows.
            UpdateAggregates();
        }

        /// <summary>
        /// Update aggregates
        /// </summary>
        private void UpdateAggregates()
        {
            // Deleted rows are left out. Sum over nullable decimals skips null values, and a total
            // that is not above zero is shown as null. For example, current ROB values of 2.5,
            // null and 0 total 2.5, while values all at 0 give null.
            if (WasteTankDetails != null && WasteTankDetails.Any(x => !x.IsDeleted))
            {
                TotalCurrentRob = Convert.ToDecimal(WasteTankDetails.Where(x => !x.IsDeleted).Sum(y => y.CurrentROB));
                TotalCurrentRob = TotalCurrentRob > 0 ? TotalCurrentRob : null;
                TotalPrevRob = Convert.ToDecimal(WasteTankDetails.Where(x => !x.IsDeleted).Sum(y => y.PreviousROB));
                TotalPrevRob = TotalPrevRob > 0 ? TotalPrevRob : null;
                TotalTankCapacity = Convert.ToDecimal(WasteTankDetails.Where(x => !x.IsDeleted).Sum(y => y.TankCapacity));
                TotalTankCapacity = TotalTankCapacity > 0 ? TotalTankCapacity : null;
            }
            else
            {
                // Without live rows all three totals are null.
                TotalTankCapacity = TotalPrevRob = TotalCurrentRob = null;
            }
        }

        /// <summary>
        /// Waste tank property changed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event argument</param>
        private void WasteTankPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any row property change, such as a new current ROB, updates the save command and the
            // totals.
            RaiseCommandChanges();
            UpdateAggregates();
        }

        /// <summary>
        /// Check whether discharge is auto approved
        /// </summary>
        /// <param name="token">Cancellation token</param>
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                IsAutoApproval = await this.VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.OilDischarge, token);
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
        /// Fetch voyage details
        /// </summary>
        /// <param name="sender">Target object</param>
        /// <param name="e">Event argument</param>
        private void FetchVoyageDetails(object sender, System.EventArgs e)
        {
            // The note is cleared on every start-date change and rebuilt only when the new gap
            // still exceeds seven days.
            PreviouslyReportedEventNote = null;
            if (VoyageWeeklyDetail != null)
            {
                if (VoyageWeeklyDetail.WasteDischarge != null)
                {
                    // Applies only to new records that follow a known last event. StartDate is
                    // compared with the start of the last event's day.
                    if (VoyageWeeklyDetail.IsNew && LastReportedEventDate != null && VoyageWeeklyDetail.WasteDischarge.StartDate > LastReportedEventDate.Value.Date)
                    {
                        // Only whole days count; the times of day are dropped. A last event on day
                        // 1 and a start on day 9 give 8, which produces the note. A start on day 8
                        // gives exactly 7, which does not.
                        var diff = Convert.ToInt32((VoyageWeeklyDetail.WasteDischarge.StartDate.Date - LastReportedEventDate.Value.Date).TotalDays);

                        if (diff > 7)
                        {
                            var noteFormat = IsSludge
                                ? "Previous weekly event has been reported on {0}. Current event report date is {1}, which is more than 7 days from last reported Voyage/Weekly Sludge ROB event."
                                : "Previous weekly event has been reported on {0}. Current event report date is {1}, which is more than 7 days from last reported Voyage/Weekly Bilge ROB event.";
                            PreviouslyReportedEventNote = string.Format(noteFormat, LastReportedEventDate.Value.Date.ToShortDateString(), VoyageWeeklyDetail.WasteDischarge.StartDate.Date.ToShortDateString());
                        }
                    }

                    // Reuses the current token rather than creating a new one, so an earlier
                    // cancellation also affects these reloads.
                    var token = GetCurrentCancellationToken();
                    // Not awaited. Tanks are reloaded with the parameter's discharge id, which
                    // stays blank for new records.
                    var task1 = Task.WhenAll(GetVoyageDetailsAsync(VoyageWeeklyDetail.WasteDischarge.StartDate, token), ValidateDischargeEventAsync(token), GetPreviousEventDetailsAsync(token), GetWasteTanksAsync(_param.WasteDischargeId, token));
                }
            }
        }

        /// <summary>
        /// Get voyage details
        /// </summary>
        /// <param name="date">Selected date</param>
        /// <returns>Voyage details</returns>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            VesselVoyageRequest request = new VesselVoyageRequest() { SelectedDate = date, VesselId = this._vesselId };
            VesselVoyageResponse response = null;
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The old voyage is disposed of even if the lookup failed, so a failed lookup leaves
            // no voyage shown.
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
        ///  Get vessel header detail
        /// </summary>
        /// <param name="vesselId">VesselId</param>
        /// <returns>Task</returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                // Built once per view model and reused on later refreshes; only the vessel id
                // changes.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            this.AddIsBusy();
            // Busy state is raised around the header refresh, which takes no cancellation token.
            await VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        /// <summary>
        ///Getting Location name for previous events
        /// </summary>
        /// <param name="token"> Cancellation token</param>
        private async Task SetLocationListAsync(CancellationToken token)
        {
            List<string> response = null;
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Created on the first call. Later calls clean up the existing list before adding the
            // new names.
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

        /// <summary>
        /// Cehck whether Voyage weekly detail can be save
        /// </summary>
        /// <returns>Whether the Voyage weekly detail can be saved</returns>
        private bool CanSaveVoyageWeeklyDetail()
        {

            // Saving is disabled while busy. Otherwise it is enabled when the page is dirty, or
            // whenever any attachment is new or dirty.
            return IsBusy || ((NavigationContext == null || !NavigationContext.IsDirty) && (Items == null
          || !Items.Any(x => x.IsNew || x.IsDirty))) ? false : true;
        }

        /// <summary>
        /// Save the Voyage weekly detail
        /// </summary>
        private void SaveVoyageWeeklyDetail()
        {
            // When validation fails its alerts are already shown, and nothing is saved.
            if (Validate())
            {

                // The entity's tank list is rebuilt from every row's entity, including rows marked
                // deleted, since no filter is applied.
                if (WasteTankDetails != null && WasteTankDetails.Any() && VoyageWeeklyDetail != null && VoyageWeeklyDetail.Entity != null)
                {
                    VoyageWeeklyDetail.Entity.WasteROBDetail = new List<WasteROBTankDetailResponse>();
                    WasteTankDetails.ToList().ForEach(y => VoyageWeeklyDetail.Entity.WasteROBDetail.Add(y.Entity));
                }

                // Outside the approval popup the user must confirm first. Only a true dialog
                // result starts the save; Cancel or closing the dialog does nothing.
                if (!IsFromApprovePopup)
                {
                    DialogParameters param = new DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = (validuser) =>
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                var task1 = SaveAsync();
                            }
                        }
                    };
                    this.VMService.DialogService.Confirm(param);
                }
                else
                {
                    var task = SaveAsync();
                }
            }

        }

        /// <summary>
        /// Save waste discharge details
        /// </summary>
        /// <returns>Task</returns>
        private async Task SaveAsync()
        {
            // A copy has its discharge id cleared so the save does not carry the source record's
            // id.
            if (_param.CopyDischarge)
            {
                if (VoyageWeeklyDetail.WasteDischargeDetail != null)
                {
                    VoyageWeeklyDetail.WasteDischargeDetail.DischargeId = null;
                }
            }

            AddIsBusy();
            try
            {
                bool isAnyDirty = false;

                // A record flagged as created always counts as dirty. Otherwise any dirty tank
                // row, or a dirty detail or child, makes it dirty, and a missing child makes it
                // clean.
                if (!_isEntityCreated)
                {
                    if (WasteTankDetails != null && WasteTankDetails.Any(x => x.IsDirty))
                        isAnyDirty = true;
                    else
                    {
                        if (VoyageWeeklyDetail != null && VoyageWeeklyDetail.WasteDischarge != null && VoyageWeeklyDetail.OilRecordDetail != null)
                            isAnyDirty = VoyageWeeklyDetail.IsDirty || VoyageWeeklyDetail.WasteDischarge.IsDirty || VoyageWeeklyDetail.OilRecordDetail.IsDirty;
                        else
                            isAnyDirty = false;
                    }
                }
                else
                    isAnyDirty = true;

                if (isAnyDirty)
                {
                    // The chosen transfer method is written into the record only now, just before
                    // saving.
                    if (VoyageWeeklyDetail != null && SelectedTransferMethod != null && VoyageWeeklyDetail.OilRecordDetail != null)
                    {
                        VoyageWeeklyDetail.OilRecordDetail.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        VoyageWeeklyDetail.OilRecordDetail.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                    }

                    // What happens next — upload, notification and close — runs in
                    // VoyageWeeklyDetailSaveExecuted once the detail raises SaveExecuted.
                    await this.VoyageWeeklyDetail.Save();
                }
                else if (!_isEntityCreated)
                {
                    if (Items != null && Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId, VoyageWeeklyDetail.Entity.WasteDischargeDetail.DischargeId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.Environment, null);
                    }

                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(VoyageWeeklyDetail.Entity.WasteDischargeDetail.DischargeId, this._param.DischargedType, _isEntityCreated ? ChangeTypes.Update : ChangeTypes.New));
                    if (_param != null)
                    {
                        if (!string.IsNullOrWhiteSpace(_param.ParentId))
                        {
                            Messenger.Default.Send<string>(VoyageWeeklyDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                        }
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

        /// <summary>
        /// Binds the crew look up.
        /// </summary>
        private void BindCrewLookUp()
        {
            BaseScrollItem<OnboardCrewSearchResponseViewModel> baseScrollItem = null;

            // A saved officer is preselected in the lookup, using the name fields stored on the
            // record.
            if (VoyageWeeklyDetail != null && VoyageWeeklyDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(VoyageWeeklyDetail.OilRecordDetail.OfficerId))
            {
                var userDetail = new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse() { CrewId = VoyageWeeklyDetail.OilRecordDetail.OfficerId, FirstName = VoyageWeeklyDetail.OilRecordDetail.OfficerFirstName, LastName = VoyageWeeklyDetail.OilRecordDetail.OfficerLastName }, NavigationContext);
                userDetail.FullName = VoyageWeeklyDetail.OilRecordDetail.OfficerFullName;
                baseScrollItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(userDetail);
            }

            // A new lookup is built on every call. Its selection callback writes back into
            // OilRecordDetail.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, baseScrollItem, SelectedCrewChanged, false);
            this.CrewLookup.VesselId = _vesselId;
        }

        /// <summary>
        /// Initializes Latitude and Longitude direction in list.
        /// </summary>
        private void InitialiseLatitudeLongitudeDirection()
        {
            // The direction choices are fixed and never reloaded.
            LatitudeDirectionList = new List<string>()
            {
                "N","S"
            };
            LongitudeDirectionList = new List<string>()
            {
                "E","W"
            };
        }

        /// <summary>
        /// Get Electronic  logbook lock date taken
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Asks for the approved oil record book's lock date for this vessel.
                var request = new EnvironmentalLogbookDetail()
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.Approved.GetKeyValue(),
                    LogbookTypeId = EnvironmentalManagerLogbookType.OilRecordBook.GetKeyValue()
                };

                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    // Uses the current cancellation token rather than the token argument.
                    response = await this.VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    this.CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", EnvironmentalManagerLogbookType.OilRecordBook.GetDescription(), this.ElectronicLockDate.Value.ToLongDateString());
                }

                // New records also take the previous-event date into account through
                // ValidateDischargeEventAsync. Existing records are limited by the lock date
                // alone.
                if (this.VoyageWeeklyDetail != null && this.VoyageWeeklyDetail.IsNew)
                {
                    await this.ValidateDischargeEventAsync(token);
                }
                else if (this.VoyageWeeklyDetail != null && this.VoyageWeeklyDetail.WasteDischarge != null)
                {
                    this.VoyageWeeklyDetail.WasteDischarge.MaxValidDate = this.ElectronicLockDate;
                    this.VoyageWeeklyDetail.WasteDischarge.ValidEvent = "Cut Off";
                }
            }
        }

        /// <summary>
        /// Initialising file attachment
        /// </summary>
        /// <param name="vesselId"> Vessel ID</param>
        /// <param name="dischargeId">Discharge ID</param>
        /// <param name="type">Discharge Type</param>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            // Created once per view model. A copy gets a null source id, so it starts without the
            // source record's attachments.
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters()
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.OilRecordBook,
                    IsAuditLog = true,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    CanEditFunc = CanUpdateAttachment,
                    Category = DocumentCategory.Environment,
                    EtxId = "GLAS00000083"
                });
                // Adding or removing attachments enables or disables saving.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // Only existing, non-copied records load their stored attachments.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Can update attachment
        /// </summary>
        /// <param name="arg"> Object</param>
        /// <returns>Wether attachemt can be updated</returns>
        private bool CanUpdateAttachment(object arg)
        {
            // The same rule governs add, edit and delete: attachments can change only outside view
            // mode.
            return !IsViewMode;
        }

        /// <summary>
        /// Getting waste type
        /// </summary>
        /// <param name="dischargeMethod">Discharge method</param>
        /// <param name="token">Cancellation token</param>
        /// <returns>Task</returns>
        private async Task GetWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            // Failed or cancelled lookups still reset the list below, and in that case it stays
            // empty.
            AddIsBusy();
            List<Lookup> response = null;
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest() { DischargeType = this._param.DischargedType, Method = dischargeMethod }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (WasteTypeList == null)
            {
                WasteTypeList = new SpecialisedObservableCollection<Lookup>(NavigationContext);
            }
            else
            {
                WasteTypeList.Cleanup();
            }

            if (response != null && response.Any())
            {
                WasteTypeList.AddRange(response);
                // A record without a waste type code id defaults to the first lookup and its
                // description. The list is non-empty here, so FirstOrDefault returns an item.
                if (string.IsNullOrWhiteSpace(VoyageWeeklyDetail.OilRecordDetail.WasteTypeCodeId))
                {
                    VoyageWeeklyDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                    VoyageWeeklyDetail.OilRecordDetail.WasteTypeCode = WasteTypeList.FirstOrDefault().Description;
                }

                // Runs once, for the first waste-type load of a new record. It resets the tracking
                // start on the detail and its children after the defaults above, then sets the
                // created flag.
                if (!this._isEntityCreated && VoyageWeeklyDetail.IsNew)
                {
                    VoyageWeeklyDetail.SetStartMarkDirty();

                    if (VoyageWeeklyDetail.WasteDischarge != null)
                    {
                        VoyageWeeklyDetail.WasteDischarge.SetStartMarkDirty();
                    }

                    if (VoyageWeeklyDetail.OilRecordDetail != null)
                    {
                        VoyageWeeklyDetail.OilRecordDetail.SetStartMarkDirty();
                    }

                    this._isEntityCreated = true;
                }

                // Options are reloaded only when there is still no waste type code id; a record
                // that has one keeps the list built during loading.
                if (string.IsNullOrWhiteSpace(VoyageWeeklyDetail.OilRecordDetail.WasteTypeCodeId))
                {
                    await UpdateListTransferMethodByBoolean(GetCurrentCancellationToken());
                    this.RaisePropertyChanged(() => IsWasteTypeCodeNotNull);
                }
            }
        }


        /// <summary>
        /// Selected crew change handler.
        /// </summary>
        /// <param name="selectedCrewDetails">The selected crew details.</param>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            //Refresh crew detail
            if (VoyageWeeklyDetail != null && VoyageWeeklyDetail.OilRecordDetail != null && selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                // The officer id and names come from the selected crew entity.
                VoyageWeeklyDetail.OilRecordDetail.OfficerId = selectedCrewDetails.Entity.CrewId;
                VoyageWeeklyDetail.OilRecordDetail.OfficerFirstName = selectedCrewDetails.Entity.FirstName;
                VoyageWeeklyDetail.OilRecordDetail.OfficerLastName = selectedCrewDetails.Entity.LastName;
            }
            else if (VoyageWeeklyDetail != null && VoyageWeeklyDetail.OilRecordDetail != null)
            {
                // Clearing the lookup selection also clears the officer on the record.
                VoyageWeeklyDetail.OilRecordDetail.OfficerId = null;
                VoyageWeeklyDetail.OilRecordDetail.OfficerFirstName = null;
                VoyageWeeklyDetail.OilRecordDetail.OfficerLastName = null;
            }
        }

        /// <summary>
        /// Clears all is dirty.
        /// </summary>
        private void ClearAllIsDirty()
        {
            // Attachments, tank rows and their collection, and the detail with its children are
            // cleared before the page itself, so no dirty flag survives the save.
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
            if (VoyageWeeklyDetail != null)
            {
                VoyageWeeklyDetail.ClearIsDirty();
                if (VoyageWeeklyDetail.WasteDischarge != null)
                {
                    VoyageWeeklyDetail.WasteDischarge.ClearIsDirty();
                }

                if (VoyageWeeklyDetail.OilRecordDetail != null)
                {
                    VoyageWeeklyDetail.OilRecordDetail.ClearIsDirty();
                }
            }

            ClearIsDirty();
        }

        /// <summary>
        /// Cleanup for page.
        /// </summary>
        public override void Cleanup()
        {
            if (VoyageWeeklyDetail != null)
            {
                // Handlers are detached before the detail is cleaned up, so a late event cannot
                // reach this disposed view model.
                VoyageWeeklyDetail.SaveExecuted -= VoyageWeeklyDetailSaveExecuted;
                VoyageWeeklyDetail.PropertyChanged -= OnPropertyChange;
                if (VoyageWeeklyDetail.WasteDischarge != null)
                {
                    VoyageWeeklyDetail.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    VoyageWeeklyDetail.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                }
                if (VoyageWeeklyDetail.OilRecordDetail != null)
                {
                    VoyageWeeklyDetail.OilRecordDetail.PropertyChanged -= OnPropertyChange;
                }

                VoyageWeeklyDetail.Cleanup();
                VoyageWeeklyDetail = null;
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

            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            if (WasteTankDetails != null)
            {
                WasteTankDetails.Cleanup();
                WasteTankDetails = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }

            // Backing fields are cleared directly, so no change notifications are raised for them.
            if (this._transferMethodByBoolean != null)
            {
                this._transferMethodByBoolean.Cleanup();
                this._transferMethodByBoolean = null;
            }

            if (this._selectedTransferMethodMethod != null)
            {
                this._selectedTransferMethodMethod.Cleanup();
                this._selectedTransferMethodMethod = null;
            }

            // A later access to SaveCommand would build a new command.
            _saveCommand = null;

            base.Cleanup();
        }
        #endregion

        #endregion
    }
}
