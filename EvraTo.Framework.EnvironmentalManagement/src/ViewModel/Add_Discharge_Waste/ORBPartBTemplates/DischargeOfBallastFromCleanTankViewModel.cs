/*
 * Drives the add, edit, view and copy screen for one ballast discharge record. The record has two
 * dated sections, clean-tank discharge and valve separation, plus per-tank quantities, optional
 * additional-detail fields and file attachments. RefreshAsync reads the navigation parameter and
 * either loads the saved record through FetchDataAsync or builds a blank one with
 * CreateNewTemplateDetail, then runs the lookups (voyage, lock date, locations, waste types, item
 * codes, tanks) mostly in parallel under a shared cancellation token and busy counter. ExecuteSave
 * validates, may ask for confirmation, and calls SaveAsync, which assembles the record and calls
 * its Save. The detail's SaveExecuted event then triggers UploadAttachmentsAsync, which clears
 * dirty state, sends messages and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates
{
    /// <summary>
    /// Holds the screen state for one discharge record. RefreshAsync must run before any save or
    /// lookup, because those methods read _param and _vesselId, which only it sets.
    /// </summary>
    public class DischargeOfBallastFromCleanTankViewModel : BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// Taken from the parameter's shared object when it has this event type. Its tank type list
        /// decides which tanks GetTankDetailsAsync asks for, and when it is null a dirty-ballast
        /// default is sent.
        /// </summary>
        private EnvironmentLogbookDischargeEventViewModel _selectedEventTypeDetails;

        /// <summary>
        /// Read only in UpdateListTransferMethodByBooleanAsync. While it is false, any current
        /// item-code selection is cleared before new codes are requested.
        /// </summary>
        private bool _isinitialised;

        /// <summary>
        /// The parameter from the last RefreshAsync. It carries the mode flags (edit, view, copy,
        /// approve), the discharge type and its id, the port and sea applicability, the quantity
        /// calculation mode and the parent token to notify after saving.
        /// </summary>
        private EnvironmentalManagementParameter _param;

        /// <summary>
        /// The menu item's identifier. It is used as the vessel id in every server request, in
        /// attachment upload and on new records.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Becomes true when loading ends, on both the new and the loaded path. From then on
        /// SelectedTransferMethod writes through to the detail, and SaveAsync takes its full save
        /// path.
        /// </summary>
        private bool _isEntityCreated;

        /// <summary>
        /// Holds the result of the last Validate call. RefreshValidate re-checks the detail only
        /// while this is true.
        /// </summary>
        private bool _isValidate;

        /// <summary>
        /// Set in RefreshAsync. It is true only for a new record whose parameter allows port
        /// discharge.
        /// </summary>
        public bool IsAtPortEnabled
        {
            get { return _isAtPortEnabled; }
            set { Set(() => IsAtPortEnabled, ref _isAtPortEnabled, value); }
        }
        /// <summary>
        /// Set in RefreshAsync. It is true only for a new record whose parameter allows sea
        /// discharge.
        /// </summary>
        public bool IsAtSeaEnabled
        {
            get { return _isAtSeaEnabled; }
            set { Set(() => IsAtSeaEnabled, ref _isAtSeaEnabled, value); }
        }

        /// <summary>
        /// Created on the first header load and reused afterwards. NavigateVesselDetails reads its
        /// vessel name and id.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Replaced on each voyage lookup. It is null after a lookup that returned nothing or was
        /// cancelled.
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        /// <summary>
        /// The record being shown. It is built blank by CreateNewTemplateDetail or from the server
        /// response, and SaveAsync fills its entity from the tank and additional-detail lists
        /// before calling its Save.
        /// </summary>
        public DischargeBallastDedicatedCleanTankDetailViewModel TemplateDetail
        {
            get { return _templateDetail; }
            set { Set(() => TemplateDetail, ref _templateDetail, value); }
        }

        /// <summary>
        /// Location names from the advance-notification lookup, rebuilt on each refresh.
        /// </summary>
        public List<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        /// <summary>
        /// Waste types for the current discharge type and method. FetchDataAsync matches the saved
        /// waste-type id against this list.
        /// </summary>
        public List<Lookup> WasteTypeList
        {
            get { return _wasteTypeList; }
            set { Set(() => WasteTypeList, ref _wasteTypeList, value); }
        }

        /// <summary>
        /// Item codes offered for the chosen waste type, already filtered by port or sea. It is
        /// null between the start of a rebuild and the arrival of a response, and stays null if
        /// none arrives.
        /// </summary>
        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean
        {
            get { return _transferMethodByBoolean; }
            set { Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value); }
        }

        /// <summary>
        /// The chosen item code. Its EnoId becomes the detail's WasteTypeSubItemId, once here after
        /// loading and again in SaveAsync.
        /// </summary>
        public OilItemsViewModel SelectedTransferMethod
        {
            get { return _selectedTransferMethod; }
            set
            {
                // Set returns true only when the value actually changed, so choosing the same item
                // again writes nothing.
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethod, value))
                {

                    // The selection is copied to the detail only after loading has finished, so
                    // restoring a saved selection does not overwrite it during setup.
                    if (SelectedTransferMethod != null && TemplateDetail != null && _isEntityCreated)
                    {
                        TemplateDetail.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                    }
                }
            }
        }

        /// <summary>
        /// One row per tank, filled by GetTankDetailsAsync. Validate needs at least one row with an
        /// initial quantity, and SaveAsync picks its rows from here.
        /// </summary>
        public SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> TankDetailsList
        {
            get { return _tankDetailList; }
            set { Set(() => TankDetailsList, ref _tankDetailList, value); }
        }

        /// <summary>
        /// Configurable extra fields for this discharge, sorted by EamSortNo. Validate and
        /// SaveAsync use them only while IsAdditionalDetailVisible is true.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> AdditionalDetalControlList
        {
            get { return _additionalDetalControlList; }
            set { Set(() => AdditionalDetalControlList, ref _additionalDetalControlList, value); }
        }

        /// <summary>
        /// The attachment collection, created once by InitialiseFileAttachments. Its files are
        /// uploaded only after the record has been saved and has an id.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// The fixed N and S choices, set by Initialise. Loaded direction values are trimmed so
        /// that they match these entries.
        /// </summary>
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

        private bool _isAtPortEnabled;

        private bool _isAtSeaEnabled;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private VesselVoyageResponseViewModel _voyageDetails;

        private DischargeBallastDedicatedCleanTankDetailViewModel _templateDetail;

        private List<string> _previousLocationList;

        private List<Lookup> _wasteTypeList;

        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;

        private OilItemsViewModel _selectedTransferMethod;

        private SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> _tankDetailList;

        private SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> _additionalDetalControlList;

        private DocumentDetailCollectionViewModel _items;

        private List<string> _latitudeDirectionList;

        private List<string> _longitudeDirectionList;

        /// <summary>
        /// The lock date of the vessel's signed electronic logbook. It becomes the MaxValidDate of
        /// both sections, and it keeps its previous value when a lookup returns no date.
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        private DateTime? _electronicLockDate;

        /// <summary>
        /// Set only when a lock date is found. Otherwise it keeps whatever it held before.
        /// </summary>
        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        private string _cutOffDateMessage;

        /// <summary>
        /// Copied from the parameter's IsForApprove. When true, ExecuteSave saves at once without
        /// the confirmation dialog.
        /// </summary>
        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        private bool _isFromApprovePopup;

        /// <summary>
        /// Copied from the parameter. It picks the View title, makes attachments read-only through
        /// CanUpdateAttachment, and is passed to each additional-detail row.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        private bool _isViewMode;

        /// <summary>
        /// The discharge type's description followed by " Details", set on each refresh.
        /// </summary>
        public string EventHeaderText
        {
            get { return _eventHeaderText; }
            set { Set(() => EventHeaderText, ref _eventHeaderText, value); }
        }

        private string _eventHeaderText;

        /// <summary>
        /// Set by GetAditionalDetaillsAsync. Validate and SaveAsync both check it before touching
        /// the additional-detail list.
        /// </summary>
        public bool IsAdditionalDetailVisible
        {
            get { return _isAdditionalDetailVisible; }
            set { Set(() => IsAdditionalDetailVisible, ref _isAdditionalDetailVisible, value); }
        }

        private bool _isAdditionalDetailVisible;

        #endregion

        #region Command

        /// <summary>
        /// Opens the vessel details page for the header's vessel. The command does nothing until
        /// the header has loaded both a name and an id.
        /// </summary>
        public RelayCommand NavigateVesselDetailsCommand
        {
            get { return _navigateVesselDetailsCommand ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails)); }
        }

        private RelayCommand _navigateVesselDetailsCommand;

        /// <summary>
        /// Enablement comes from CanExecuteSave. RaiseCommandChanges makes it re-check whenever a
        /// detail, tank row, additional-detail row or attachment changes, and whenever the busy
        /// state changes.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanExecuteSave)); }
        }

        private RelayCommand _saveCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Nothing is loaded here. The screen receives all its data through RefreshAsync.
        /// </summary>
        public DischargeOfBallastFromCleanTankViewModel() : base(string.Empty, string.Empty, null)
        {
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Entry point for each navigation to this screen. It does nothing unless the parameter is
        /// an EnvironmentalManagementParameter with a menu item. With both a vessel id and a
        /// discharge id it loads the saved record; otherwise it builds a blank record and runs its
        /// lookups.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            _param = parameter as EnvironmentalManagementParameter;

            if (_param != null && _param.MenuItem != null)
            {
                IsViewMode = _param.IsViewMode;
                IsFromApprovePopup = _param.IsForApprove;
                _vesselId = _param.MenuItem.Identifier;

                // A shared object of any other type leaves the previous _selectedEventTypeDetails
                // in place.
                if (_param.SharedObject != null && _param.SharedObject is EnvironmentLogbookDischargeEventViewModel)
                {
                    _selectedEventTypeDetails = _param.SharedObject as EnvironmentLogbookDischargeEventViewModel;
                }

                var eventName = EnumsHelper.GetDescription(_param.DischargedType);
                EventHeaderText = string.Format("{0} Details", eventName);
                // Replaces the cancellation token, so loads still running from an earlier refresh
                // are cancelled before the new ones start.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    // The title prefix is Copy when copying, View in view mode, and Edit
                    // otherwise. A copy opened in view mode is still titled Copy, because the copy
                    // test comes first.
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", eventName);
                    await FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                    if (TemplateDetail != null)
                    {
                        // Dirty tracking starts only after all loads have finished.
                        TemplateDetail.StartMarkingDirtyAll();
                    }
                }
                else
                {
                    Title = string.Format("Add {0}", eventName);
                    // The blank record gets its default start time and discharge method here,
                    // before the lookups below read them.
                    CreateNewTemplateDetail();
                    InitialiseFileAttachments(_vesselId, TemplateDetail.DischargeId, _param.DischargedType);
                    if (TemplateDetail != null)
                    {
                        // These seven loads run together. The detail already exists and is new at
                        // this point, so the lock-date load applies the cut-off limits to both
                        // sections itself.
                        await Task.WhenAll(
                                GetVesselHeaderDetail(_vesselId),
                                GetVoyageDetailsAsync(TemplateDetail.DischargeCleanTankDetailModel.StartDate.HasValue ? TemplateDetail.DischargeCleanTankDetailModel.StartDate.Value : DateTime.Now, token),
                                GetElectronicLogbookLockDateAsync(token),
                                GetAditionalDetaillsAsync(_param.WasteDischargeId, token),
                                GetLocationListAsync(token),
                                GetOilWasteTypeAsync(TemplateDetail.DischargeMethod, token),
                                GetTankDetailsAsync(_param.WasteDischargeId, token)
                        );

                        TemplateDetail.StartMarkingDirtyAll();
                        // From here on, choosing an item code writes straight to the detail.
                        _isEntityCreated = true;
                    }
                }
                // The port and sea toggles can only be changed while the record is new. Existing
                // or copied-from records keep their location type.
                IsAtPortEnabled = _param.ApplicableForPort && TemplateDetail.IsNew;
                IsAtSeaEnabled = _param.ApplicableForSea && TemplateDetail.IsNew;
            }
        }

        /// <summary>
        /// Asks the save command to re-evaluate CanExecuteSave. Before SaveCommand has been read
        /// the command does not exist, so only the base step runs.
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
        /// Save is disabled while anything is loading, so every change of the busy state re-checks
        /// it.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only the fixed direction lists are set up here. Every other lookup comes from the server
        /// during RefreshAsync.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeTransferMethodLookups();
        }

        /// <summary>
        /// Each &amp;&amp; chain puts the earlier result last, so a later section is still
        /// validated after an earlier one fails, and each can show its own errors. The result is
        /// stored in _isValidate for RefreshValidate.
        /// </summary>
        public override bool Validate()
        {
            _isValidate = true;
            if (!base.Validate())
            {
                _isValidate = _isValidate && base.Validate();
            }
            _isValidate = TemplateDetail != null && TemplateDetail.Validate() && _isValidate;
            // Every tank row must validate, and a missing list fails.
            _isValidate = TankDetailsList != null && TankDetailsList.ToList().All(item => item.Validate()) && _isValidate;
            if (IsAdditionalDetailVisible)
            {
                // Additional details are checked only when that panel is shown.
                _isValidate = AdditionalDetalControlList != null && AdditionalDetalControlList.All(x => x.Validate()) && _isValidate;
            }
            // At least one tank must carry an initial quantity. An empty or missing tank list
            // always fails, with a warning.
            if (TankDetailsList == null || !TankDetailsList.Any(x => x.InitialQty.HasValue))
            {
                // This warning appears on every failing call, including the one ExecuteSave makes
                // before saving.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Atleast one ballast tank's quantity is required.");
                _isValidate = false;
            }
            return _isValidate;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the saved record by discharge id and wraps it in a new detail view model.
        /// Direction values are trimmed first, so a padded value such as "N " matches the "N" entry
        /// in the direction list.
        /// </summary>
        private async Task GetDischargeBallastDedicatedCleanTankTemplateDetailsAsync(string dischargeId, CancellationToken token)
        {
            DischargeBallastDedicatedCleanTankDetail response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetDischargeBallastDedicatedCleanTankTemplateDetails(dischargeId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or empty response leaves response null, and a blank detail is created in
            // its place.
            if (response != null)
            {
                if (response.DischargeDedicatedCleanBallastTankDetail != null)
                {
                    if (response.DischargeDedicatedCleanBallastTankDetail.EndLatDirection != null) response.DischargeDedicatedCleanBallastTankDetail.EndLatDirection = response.DischargeDedicatedCleanBallastTankDetail.EndLatDirection.Trim();
                    if (response.DischargeDedicatedCleanBallastTankDetail.EndLongDirection != null) response.DischargeDedicatedCleanBallastTankDetail.EndLongDirection = response.DischargeDedicatedCleanBallastTankDetail.EndLongDirection.Trim();
                    if (response.DischargeDedicatedCleanBallastTankDetail.StartLatDirection != null) response.DischargeDedicatedCleanBallastTankDetail.StartLatDirection = response.DischargeDedicatedCleanBallastTankDetail.StartLatDirection.Trim();
                    if (response.DischargeDedicatedCleanBallastTankDetail.StartLongDirection != null) response.DischargeDedicatedCleanBallastTankDetail.StartLongDirection = response.DischargeDedicatedCleanBallastTankDetail.StartLongDirection.Trim();
                }
                if (response.ValvesSeperatingDetail != null)
                {
                    if (response.ValvesSeperatingDetail.EndLatDirection != null) response.ValvesSeperatingDetail.EndLatDirection = response.ValvesSeperatingDetail.EndLatDirection.Trim();
                    if (response.ValvesSeperatingDetail.EndLongDirection != null) response.ValvesSeperatingDetail.EndLongDirection = response.ValvesSeperatingDetail.EndLongDirection.Trim();
                    if (response.ValvesSeperatingDetail.StartLatDirection != null) response.ValvesSeperatingDetail.StartLatDirection = response.ValvesSeperatingDetail.StartLatDirection.Trim();
                    if (response.ValvesSeperatingDetail.StartLongDirection != null) response.ValvesSeperatingDetail.StartLongDirection = response.ValvesSeperatingDetail.StartLongDirection.Trim();
                }
                // This path hooks only SaveExecuted and PropertyChanged. FetchDataAsync wires the
                // section events and WasteTypeCodeChanged once loading is done.
                TemplateDetail = new DischargeBallastDedicatedCleanTankDetailViewModel(response, NavigationContext, false);
                TemplateDetail.SaveExecuted += TemplateDetailSaveExecuted;
                TemplateDetail.PropertyChanged += OnPropertyChange;
            }
            else
            {
                CreateNewTemplateDetail();
            }
        }

        /// <summary>
        /// To fetch the data
        /// </summary>
        /// <returns></returns>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            // Runs in two phases, each holding its own busy mark. The first loads the lock date
            // and then five independent lookups; the second runs the lookups that depend on the
            // loaded detail.
            AddIsBusy();
            try
            {
                // The lock date is awaited before the detail loads. The detail does not exist yet
                // at this point, so the lock-date step cannot apply its limits to it, and they are
                // set explicitly further down.
                await GetElectronicLogbookLockDateAsync(token);
                // Each load that takes the token catches its own cancellation and leaves its
                // target empty, so one cancelled load does not stop the others from finishing.
                await Task.WhenAll(
                        GetDischargeBallastDedicatedCleanTankTemplateDetailsAsync(dischargeId, token),
                        GetVesselHeaderDetail(vesselId),
                        GetLocationListAsync(token),
                        GetTankDetailsAsync(_param.WasteDischargeId, token),
                        GetAditionalDetaillsAsync(_param.WasteDischargeId, token)
                );
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The second phase needs the loaded detail, because the voyage lookup uses its start
            // date and the waste-type lookup uses its discharge method.
            if (TemplateDetail != null)
            {
                // Attachments are set up only after the detail exists, because they need its
                // discharge id.
                InitialiseFileAttachments(_vesselId, TemplateDetail.DischargeId, _param.DischargedType);
                AddIsBusy();
                try
                {
                    // The record's own StartDate picks the voyage, and the current time is used
                    // when it has none.
                    await Task.WhenAll(
                            GetVoyageDetailsAsync(TemplateDetail.StartDate.HasValue ? TemplateDetail.StartDate.Value : DateTime.Now, token),
                            GetOilWasteTypeAsync(TemplateDetail.DischargeMethod, token)
                    );
                    // The saved waste-type id is matched against the freshly loaded list before
                    // item codes are fetched, because the item-code request reads the lookup's
                    // Description.
                    TemplateDetail.WasteTypeLookup = WasteTypeList != null ? WasteTypeList.FirstOrDefault(obj => obj.Identifier == TemplateDetail.WasteTypeCodeId) : null;
                    if (TemplateDetail.WasteTypeLookup != null)
                    {
                        await UpdateListTransferMethodByBooleanAsync(token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (TemplateDetail != null)
                {
                    // Past-dated entries are limited to after the signed electronic logbook lock
                    // date, for both sections.
                    if (TemplateDetail.ValvesSeperatingDetailModel != null)
                    {
                        TemplateDetail.ValvesSeperatingDetailModel.MaxValidDate = ElectronicLockDate;
                        TemplateDetail.ValvesSeperatingDetailModel.ValidEvent = "Cut Off";
                    }
                    if (TemplateDetail.DischargeCleanTankDetailModel != null)
                    {
                        TemplateDetail.DischargeCleanTankDetailModel.MaxValidDate = ElectronicLockDate;
                        TemplateDetail.DischargeCleanTankDetailModel.ValidEvent = "Cut Off";
                    }
                }
                // Removing the handler before adding it leaves exactly one WasteTypeCodeChanged
                // handler, even when the same detail already had one attached.
                TemplateDetail.WasteTypeCodeChanged -= OnWasteTypeCodeChanged;
                TemplateDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                if (TemplateDetail.DischargeCleanTankDetailModel != null)
                {
                    // After this, a new start date on the clean-tank section reloads the voyage,
                    // and a new method reloads the waste types.
                    TemplateDetail.DischargeCleanTankDetailModel.PropertyChanged += OnPropertyChange;
                    TemplateDetail.DischargeCleanTankDetailModel.StartOnlyDateChange += FetchVoyageDetails;
                    TemplateDetail.DischargeCleanTankDetailModel.DischargeMethodChanged += OnDischrageMethodChanged;
                }
                if (TemplateDetail.ValvesSeperatingDetailModel != null)
                {
                    TemplateDetail.ValvesSeperatingDetailModel.PropertyChanged += OnPropertyChange;
                }
            }
            // Set even when no detail was loaded. From here on, choosing a transfer method writes
            // through to the detail.
            _isEntityCreated = true;
        }

        /// <summary>
        /// Rebuilds the item-code list for the current waste type. TemplateDetail.WasteTypeLookup
        /// must be set, because its Description is the request code.
        /// </summary>
        private async Task UpdateListTransferMethodByBooleanAsync(CancellationToken token)
        {
            // The old "item code required" rule is removed here and added again by
            // CreateValidations once new codes arrive, so no error shows while the list is empty.
            RemovePropertyValidation(() => SelectedTransferMethod);
            List<OilItems> response = null;
            // The old codes are emptied and dropped before the request, so the view shows no stale
            // codes while new ones load.
            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }
            // This clears a code left over from the previous waste type.
            if (!_isinitialised && SelectedTransferMethod != null)
            {
                SelectedTransferMethod = null;
            }
            // The waste type's Description is sent as the code, and the discharge type's key value
            // is converted to an int for the type.
            var request = new GetOilItemSubCodeRequest
            {
                EnoCode = TemplateDetail.WasteTypeLookup.Description,
                EnoType = Convert.ToInt32(EnumsHelper.GetKeyValue(_param.DischargedType))
            };
            AddIsBusy();
            try
            {
               
                response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(request, token);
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
                // Only codes allowed at the chosen location are kept: at-port codes for a port
                // discharge, at-sea codes for a sea discharge.
                if (TemplateDetail.DischargeCleanTankDetailModel != null && TemplateDetail.DischargeCleanTankDetailModel.IsDischargeAtPort)
                    response = response.Where(x => x.ApplicableAtport == true).ToList();
                // Both filters run when both flags are set. For example, with code A marked
                // port-only and code B marked for both, a port discharge keeps A and B, while a
                // sea discharge keeps only B.
                if ((TemplateDetail.DischargeCleanTankDetailModel != null && TemplateDetail.DischargeCleanTankDetailModel.IsDischargeAtSea ))
                    response = response.Where(x => x.ApplicableAtSea == true).ToList();
                // Each remaining code is wrapped in its own view model, in the order the server
                // returned them.
                TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));

                // A previously saved sub-item is reselected when it is still offered. If it is
                // not, nothing is selected, and the user must choose again.
                if (TransferMethodByBoolean != null && TemplateDetail != null && TemplateDetail != null && TemplateDetail.WasteTypeSubItemId != null)
                {
                    if (TransferMethodByBoolean.Any(x => x.EnoId == TemplateDetail.WasteTypeSubItemId))
                    {
                        SelectedTransferMethod = TransferMethodByBoolean.Where(x => x.EnoId == TemplateDetail.WasteTypeSubItemId).FirstOrDefault();
                    }
                }
                else if (TransferMethodByBoolean != null && TransferMethodByBoolean.Count == 1 && SelectedTransferMethod == null)
                {
                    SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                }

                // The blank-code rule is added only once a response arrives. If the request
                // returns nothing, no item-code rule is active.
                CreateValidations();
            }
        }

        /// <summary>
        /// Loads the location names. A cancelled or empty response leaves the old list emptied
        /// rather than replaced.
        /// </summary>
        private async Task GetLocationListAsync(CancellationToken token)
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
        /// Asks for the vessel's tanks of the selected event's tank types. For example, an event
        /// with tank types X and Y sends two TankTypeDetailRequest entries, while no event or an
        /// empty type list sends one dirty-ballast entry.
        /// </summary>
        private async Task GetTankDetailsAsync(string dischargeId, CancellationToken token)
        {
            var request = new WasteTankDetailsRequest
            {
                TankTypes = _selectedEventTypeDetails == null || _selectedEventTypeDetails.TankTypeList == null || !_selectedEventTypeDetails.TankTypeList.Any() ?
                new List<TankTypeDetailRequest>() { new TankTypeDetailRequest {TankTypeId = EnumsHelper.GetKeyValue(TankType.DirtyBallast) } } :
                new List<TankTypeDetailRequest>(_selectedEventTypeDetails.TankTypeList.Select(x => new TankTypeDetailRequest { TankTypeId = x })),
                VesselId = _vesselId
            };

            // In edit or view mode the saved discharge is passed as the source, so the server
            // returns its recorded quantities.
            if (_param.IsEditMode || _param.IsViewMode)
            {
                request.SourceId = dischargeId;
                request.SourceType = EnumsHelper.GetKeyValue(InternalDischargeSourceType.WasteDischageLog);
            }
            List<WasteTankDetailsResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // An existing list is cleaned up and refilled instead of replaced, so the bound
            // collection instance stays the same.
            if (TankDetailsList != null && TankDetailsList.Any())
            {
                TankDetailsList.ToList().ForEach(x => x.Cleanup());
                TankDetailsList.Clear();
            }
            else
            {
                TankDetailsList = new SpecialisedObservableCollection<WasteTankDetailsResponseViewModel>(NavigationContext);
            }
            if (response != null && response.Any())
            {
                // Every tank is given the parameter's quantity calculation mode, or 0 when there
                // is no parameter.
                TankDetailsList.AddRange(response
                    .Select(x => new WasteTankDetailsResponseViewModel(x, NavigationContext)
                    { QuantityCalculation = _param != null ? _param.QuantityCalculation : 0 }));
                // Any change on a tank row re-checks Save, so typing a quantity can enable it.
                TankDetailsList.ToList().ForEach(x =>
                {
                    x.PropertyChanged += (sender, args) =>
                    {
                        RaiseCommandChanges();
                    };
                });

            }
        }

        /// <summary>
        /// Loads waste types for the discharge type and the given method. It runs on first load and
        /// again each time the clean-tank section's method changes.
        /// </summary>
        private async Task GetOilWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> response = null;
            try
            {
                var request = new GetCargoWasteTypeRequest
                {
                    DischargeType = _param.DischargedType,
                    Method = dischargeMethod
                };
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // The old list is emptied first. A cancelled or empty response leaves it empty instead
            // of replaced.
            if (WasteTypeList != null)
            {
                WasteTypeList.Clear();
            }
            if (response != null && response.Any())
            {
                WasteTypeList = new List<Lookup>(response);
            }
            // A waste type is chosen automatically only when none is set and exactly one is
            // available.
            if (string.IsNullOrWhiteSpace(TemplateDetail.WasteTypeCodeId) && WasteTypeList != null && WasteTypeList.Count() == 1)
            {
                TemplateDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                // WasteTypeCode takes the lookup's Description, the same value the item-code
                // request sends as its code.
                TemplateDetail.WasteTypeCode = WasteTypeList.FirstOrDefault().Description;
            }
        }

        /// <summary>
        /// Empties the additional-detail list in place, or creates it, and then refills it for the
        /// current mode.
        /// </summary>
        private async Task GetAditionalDetaillsAsync(string dischargeId, CancellationToken token)
        {
            if (AdditionalDetalControlList != null)
            {
                AdditionalDetalControlList.Cleanup();
            }
            else
            {
                AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);
            }
            var request = new EnvironmentAdditionalDetailEventMappingRequest();
            // Existing records fetch the details saved against this discharge. New records fetch
            // the template for the discharge type.
            if (_param.IsEditMode || _param.IsViewMode)
            {
                request.VesselId = _vesselId;
                request.SourceId = dischargeId;
                request.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.WasteDischarge);
            }
            else
            {
                // A new record sends only the discharge type id, with no vessel or source.
                request.EntId = _param.DischargedTypeId;
            }
            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Entries for a new record are stamped with the source type and vessel, so they
                // save against this discharge.
                if (TemplateDetail != null && TemplateDetail.IsNew)
                {
                    response.ForEach(item =>
                    {
                        item.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.WasteDischarge);
                        item.VesselId = _vesselId;
                    });
                }
                // Fields are shown in EamSortNo order and follow the screen's view mode.
                AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(x, NavigationContext, false)
                {
                    IsViewMode = IsViewMode
                }));
                // Each row re-checks Save when edited, starts its own dirty tracking after it has
                // been filled, and updates whether it is required.
                AdditionalDetalControlList.ToList().ForEach(x =>
                {
                    x.PropertyChanged += AdditionalDetalControlList_PropertyChanged;
                    x.SetStartMarkDirty();
                    x.UpdateIsRequired();
                });
                // The panel is hidden when the discharge type has no additional details, and
                // Validate then skips them.
                IsAdditionalDetailVisible = true;
            }
            else
            {
                IsAdditionalDetailVisible = false;
            }
        }

        /// <summary>
        /// Points the header at the given vessel and refreshes it. This load takes no cancellation
        /// token.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                // The header view model is created once and reused on later refreshes, with only
                // the vessel id changed.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Looks up voyage details for this vessel on the given date. It is called on load and
        /// whenever the clean-tank start date changes.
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

            // Old voyage details are cleared before the new result is applied. A failed or
            // cancelled lookup leaves none.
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
        /// Asks for the lock date of the vessel's signed electronic logbook, and does nothing
        /// without a vessel id. The request uses the screen's current cancellation token.
        /// </summary>
        private async Task GetElectronicLogbookLockDateAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Signed),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ElectronicLogbook)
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

                // Without a lock date, ElectronicLockDate keeps its earlier value, and the block
                // below applies that value.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    // The message shows the lock date in long date form, for example "Monday, 3
                    // March".
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ElectronicLogbook), ElectronicLockDate.Value.ToLongDateString());
                }

                // Only new records get the lock date limits here. Loaded records get them after
                // loading, in FetchDataAsync.
                if (TemplateDetail != null && TemplateDetail.IsNew)
                {
                    if (TemplateDetail.ValvesSeperatingDetailModel != null)
                    {
                        TemplateDetail.ValvesSeperatingDetailModel.MaxValidDate = ElectronicLockDate;
                        TemplateDetail.ValvesSeperatingDetailModel.ValidEvent = "Cut Off";
                    }
                    if (TemplateDetail.DischargeCleanTankDetailModel != null)
                    {
                        TemplateDetail.DischargeCleanTankDetailModel.MaxValidDate = ElectronicLockDate;
                        TemplateDetail.DischargeCleanTankDetailModel.ValidEvent = "Cut Off";
                    }
                }
            }
        }

        /// <summary>
        /// Assembles the record from its sections and lists and calls TemplateDetail.Save.
        /// Attachment upload, messages and closing follow from the SaveExecuted handler.
        /// </summary>
        private async Task SaveAsync()
        {
            // A copy clears its id so it saves as a new discharge rather than overwriting the
            // source.
            if (_param.CopyDischarge)
            {
                if (TemplateDetail != null)
                {
                    TemplateDetail.DischargeId = null;
                }
            }
            AddIsBusy();
            try
            {
                // Any one of these starts a full save: the entity-created flag, a dirty template
                // or either of its two sections, a dirty additional detail (only when that panel
                // is shown), or a dirty tank list. When none is true, the else branch only uploads
                // attachments and closes, without saving the record.
                if (_isEntityCreated || (TemplateDetail != null && TemplateDetail.DischargeCleanTankDetailModel != null && TemplateDetail.ValvesSeperatingDetailModel != null && (TemplateDetail.IsDirty
|| TemplateDetail.DischargeCleanTankDetailModel.IsDirty
|| TemplateDetail.ValvesSeperatingDetailModel.IsDirty))
|| (IsAdditionalDetailVisible && AdditionalDetalControlList != null && AdditionalDetalControlList.Any(x => x.IsDirty))
|| (TankDetailsList != null && TankDetailsList.IsDirty))
                {
                    if (TemplateDetail != null)
                    {
                        // The discharge type comes from the parameter, so the saved record matches
                        // the type the screen was opened with.
                        TemplateDetail.DischargeType = _param.DischargedType;
                        // The combined dates are set only when both sections exist. If either
                        // value is null, the lifted comparison is false and the valve-separation
                        // value is used, so a clean-tank start of null with a valve start of 09:30
                        // gives 09:30.
                        if (TemplateDetail.DischargeCleanTankDetailModel != null && TemplateDetail.ValvesSeperatingDetailModel != null)
                        {
                            // The overall start is the earlier of the two section starts. For
                            // example, if clean-tank discharge starts at 10:00 and valve
                            // separation at 09:30, the record starts at 09:30.
                            TemplateDetail.StartDate = TemplateDetail.DischargeCleanTankDetailModel.StartDate < TemplateDetail.ValvesSeperatingDetailModel.StartDate ? TemplateDetail.DischargeCleanTankDetailModel.StartDate : TemplateDetail.ValvesSeperatingDetailModel.StartDate;
                            // The overall end is the later of the two section ends. For example,
                            // ends of 12:00 and 12:45 give 12:45.
                            TemplateDetail.EndDate = TemplateDetail.DischargeCleanTankDetailModel.EndDate > TemplateDetail.ValvesSeperatingDetailModel.EndDate ? TemplateDetail.DischargeCleanTankDetailModel.EndDate : TemplateDetail.ValvesSeperatingDetailModel.EndDate;

                            // The record's method and port come from the clean-tank section alone.
                            TemplateDetail.DischargeMethod = TemplateDetail.DischargeCleanTankDetailModel.DischargeMethod;
                            TemplateDetail.PortId = TemplateDetail.DischargeCleanTankDetailModel.PortId;
                        }

                    }
                    // The selection is written again here, which covers a choice made while the
                    // setter was not yet writing through.
                    if (TemplateDetail != null && SelectedTransferMethod != null)
                    {
                        TemplateDetail.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                    }

                    // Tanks that were saved before (they have an EidId) but now have no quantity
                    // are flagged deleted, so the server can remove them.
                    if (TankDetailsList != null && TankDetailsList.Any(x => x.InitialQty.HasValue || !string.IsNullOrWhiteSpace(x.EidId)))
                    {
                        TankDetailsList.ToList().ForEach(item =>
                        {
                            if (!string.IsNullOrWhiteSpace(item.EidId) && !item.InitialQty.HasValue)
                            {
                                item.IsDeleted = true;
                            }
                        });
                        // This sends tanks that have a quantity, plus previously saved tanks
                        // flagged deleted. For example, A (qty 5), B (saved, qty cleared) and C
                        // (new, no qty) send A and B, with B marked deleted. Tanks that are new
                        // and empty are never sent.
                        TemplateDetail.Entity.TankDetails = TankDetailsList
                       .Where(x => (x.InitialQty.HasValue || ((x.IsDeleted) && !string.IsNullOrWhiteSpace(x.EidId))))
                       .Select(y => y.Entity).ToList();
                    }

                    // The whole additional-detail list is sent, not just the rows that changed.
                    if (IsAdditionalDetailVisible && AdditionalDetalControlList != null && TemplateDetail.Entity != null)
                    {
                        TemplateDetail.Entity.AdditionalDetails = new List<EnvironmentAdditionalDetailEventMappingResponse>();
                        TemplateDetail.Entity.AdditionalDetails.AddRange(AdditionalDetalControlList.Select(x => x.Entity));
                    }
                    // Save reports its result through SaveExecuted, and TemplateDetailSaveExecuted
                    // handles that event.
                    await TemplateDetail.Save();
                }
                else if (!_isEntityCreated)
                {
                    if (Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId, TemplateDetail.Entity.DischargeId, DocumentCategory.EnvironmentalManager);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    // EnvironmentAttachmentUploaded carries no content. When there is a parent, it
                    // receives the discharge id on its own token.
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(TemplateDetail.Entity.DischargeId, _param.ParentId);
                    }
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
        /// Validation runs before any dialog, so a form that fails shows its errors and no
        /// confirmation.
        /// </summary>
        private void ExecuteSave()
        {
            if (Validate())
            {
                // Outside the approval popup, the user must confirm the reminder before saving.
                // Cancel means nothing is saved.
                if (!IsFromApprovePopup)
                {
                    var confirmDelete = new DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = validuser =>
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                // The save task is not awaited. SaveAsync handles cancellation and
                                // its busy mark itself.
                                var task = SaveAsync();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(confirmDelete);
                }
                else
                {
                    var task = SaveAsync();
                }
            }
        }

        private bool CanExecuteSave()
        {
            // Save is enabled only when nothing is loading and the navigation context has unsaved
            // changes.
            return !IsBusy && NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Registers the rule that an item code must be chosen. It returns the message while
        /// nothing is selected and an empty string otherwise.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedTransferMethod, () => SelectedTransferMethod == null ? "Item code cannot be blank" : string.Empty);
        }

        /// <summary>
        /// Raised by the detail when its waste type changes. Item codes reload only when a lookup
        /// is set, while validation is refreshed in either case.
        /// </summary>
        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            if (TemplateDetail != null && TemplateDetail.WasteTypeLookup != null)
            {
                var task = UpdateListTransferMethodByBooleanAsync(GetCurrentCancellationToken());
            }
            RefreshValidate();
        }

        /// <summary>
        /// Re-runs the detail's own checks only when the last Validate call returned true.
        /// </summary>
        private void RefreshValidate()
        {
            if (TemplateDetail != null && _isValidate)
            {
                TemplateDetail.Validate();
            }
        }

        /// <summary>
        /// Builds a blank record for this vessel and wires the same handlers the loaded path wires,
        /// including WasteTypeCodeChanged.
        /// </summary>
        private void CreateNewTemplateDetail()
        {
            // The time is read once, so both sections get exactly the same default start.
            var currentDateTime = DateTime.Now;
            TemplateDetail = new DischargeBallastDedicatedCleanTankDetailViewModel(NavigationContext, false);
            TemplateDetail.VesselId = _vesselId;

            TemplateDetail.SaveExecuted += TemplateDetailSaveExecuted;
            TemplateDetail.PropertyChanged += OnPropertyChange;
            TemplateDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
            if (TemplateDetail.DischargeCleanTankDetailModel != null)
            {
                // The default start is the current time cut to the whole minute. For example,
                // 14:37:52 becomes 14:37:00.
                TemplateDetail.DischargeCleanTankDetailModel.StartDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, currentDateTime.Minute, 0);
                // The default is at sea whenever sea is applicable, and at port only when it is
                // not.
                TemplateDetail.DischargeCleanTankDetailModel.DischargeMethod = !_param.ApplicableForSea ? DischargeMethod.AtPort : DischargeMethod.AtSea;
                TemplateDetail.DischargeCleanTankDetailModel.PropertyChanged += OnPropertyChange;
                TemplateDetail.DischargeCleanTankDetailModel.StartOnlyDateChange += FetchVoyageDetails;
                TemplateDetail.DischargeCleanTankDetailModel.DischargeMethodChanged += OnDischrageMethodChanged;
            }

            // Only PropertyChanged is hooked for this section. Its date and method changes do not
            // reload the voyage or the waste types.
            if (TemplateDetail.ValvesSeperatingDetailModel != null)
            {
                TemplateDetail.ValvesSeperatingDetailModel.StartDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, currentDateTime.Minute, 0);
                // The valve separation section always starts as at sea.
                TemplateDetail.ValvesSeperatingDetailModel.DischargeMethod = DischargeMethod.AtSea;
                TemplateDetail.ValvesSeperatingDetailModel.PropertyChanged += OnPropertyChange;
            }
        }

        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (TemplateDetail != null && TemplateDetail.DischargeCleanTankDetailModel != null)
            {
                // Starts a new voyage lookup for the changed start date, after releasing the
                // current token so an earlier lookup is not left pending.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // Without a start date, the lookup uses the current time.
                var task = GetVoyageDetailsAsync(TemplateDetail.DischargeCleanTankDetailModel.StartDate.HasValue ? TemplateDetail.DischargeCleanTankDetailModel.StartDate.Value : DateTime.Now, token);
            }
        }

        private void OnDischrageMethodChanged()
        {
            // A new token is created so an older waste-type request cannot finish after this one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Only the clean-tank section's method is read here, so the valve separation method
            // does not change the waste types.
            var task = GetOilWasteTypeAsync(TemplateDetail.DischargeCleanTankDetailModel.DischargeMethod, token);
        }

        private void InitialiseLatitudeLongitudeTransferMethodLookups()
        {
            LatitudeDirectionList = new List<string>() {"N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        /// <summary>
        /// Navigates only when the header has both a vessel name and an id. Otherwise the command
        /// does nothing.
        /// </summary>
        private void NavigateVesselDetails()
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, true);
            }
        }

        /// <summary>
        /// Creates the attachment collection once per screen, and later calls reuse it with its
        /// first source id. A copy starts with no source id, so the source record's files are not
        /// loaded into it.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (Items == null && _param != null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.WasteDischarge,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    IsAuditLog = true,
                    CanEditFunc = CanUpdateAttachment,
                    Category = DocumentCategory.EnvironmentalManager,
                    EtxId = "GLAS00000083"
                });
                // Adding or removing a document re-checks Save.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }
            // Attachments are fetched only for an existing, non-copied discharge.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Attachments are read-only in view mode.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void TemplateDetailSaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            // Attachments upload only after a successful save that produced an entity.
            if (e.Data && TemplateDetail != null && TemplateDetail.Entity != null)
            {
                // The upload task is not awaited. UploadAttachmentsAsync closes the screen when it
                // finishes.
                var task = UploadAttachmentsAsync();
            }
        }

        private void AdditionalDetalControlList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Last step after a successful save: it uploads any attachments, clears dirty state, sends
        /// messages and closes the screen. Messages go to the parent token, when set, and as a
        /// DischargeEntityChangeMessage.
        /// </summary>
        private async Task UploadAttachmentsAsync()
        {
            if (Items != null && Items.Any())
            {
                // Upload needs the discharge id returned by the save. Without it, nothing is
                // uploaded and the screen stays open.
                if (!string.IsNullOrWhiteSpace(TemplateDetail.Entity.DischargeId))
                {
                    // The source id is switched to the saved id, so the files of a newly created
                    // discharge attach to it.
                    Items.Parameters.SourceId = TemplateDetail.Entity.DischargeId;
                    var response = false;
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, TemplateDetail.Entity.DischargeId, DocumentCategory.EnvironmentalManager);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Dirty state is cleared whatever the upload returned.
                    ClearAllIsDirty();
                    ClearIsBusy();
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // New and copied discharges are announced as Add. Everything else is announced
                    // as Update.
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(TemplateDetail.Entity.DischargeId, _param.DischargedType, (string.IsNullOrWhiteSpace(_param.WasteDischargeId) || IsCopyWaste()) ? ChangeTypes.Add : ChangeTypes.Update));
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(TemplateDetail.Entity.DischargeId, _param.ParentId);
                    }
                    CloseAfterSave();
                }

            }
            else
            {
                // With no attachments, the same clearing and messages run, apart from the upload
                // message, and then the screen closes.
                ClearAllIsDirty();
                ClearIsBusy();
                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send<string>(TemplateDetail.Entity.DischargeId, _param.ParentId);
                }
                Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(TemplateDetail.Entity.DischargeId, _param.DischargedType, (string.IsNullOrWhiteSpace(_param.WasteDischargeId) || IsCopyWaste()) ? ChangeTypes.Add : ChangeTypes.Update));
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Clears the dirty state of each child before the screen's own, so nothing reports unsaved
        /// changes after a save.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (TemplateDetail != null)
            {
                TemplateDetail.ClearIsDirtyAll();
            }
            if (AdditionalDetalControlList != null)
            {
                AdditionalDetalControlList.ToList().ForEach(x => x.ClearIsDirty());
                AdditionalDetalControlList.ClearIsDirty();
            }
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            if (TankDetailsList != null && TankDetailsList.Any())
            {
                TankDetailsList.ToList().ForEach(item => item.ClearIsDirty());
            }

            ClearIsDirty();
        }

        /// <summary>
        /// True only when a parameter exists and it requests a copy.
        /// </summary>
        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        #endregion

        #region cleannup

        /// <summary>
        /// Detaches handlers, cleans up the child view models and sets each one to null, then runs
        /// the base cleanup. Each property set to null raises its own change notification.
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
            if (TankDetailsList != null)
            {
                TankDetailsList.ToList().ForEach(x => x.PropertyChanged -= (sender, args) => { });
                TankDetailsList.Cleanup();
                TankDetailsList = null;
            }
            if (TemplateDetail != null)
            {
                // The handlers this class attached to the detail and its sections are removed
                // before the detail's own cleanup.
                TemplateDetail.SaveExecuted -= TemplateDetailSaveExecuted;
                TemplateDetail.PropertyChanged -= OnPropertyChange;
                if (TemplateDetail.DischargeCleanTankDetailModel != null)
                {
                    TemplateDetail.DischargeCleanTankDetailModel.PropertyChanged -= OnPropertyChange;
                    TemplateDetail.DischargeCleanTankDetailModel.StartOnlyDateChange -= FetchVoyageDetails;
                    TemplateDetail.DischargeCleanTankDetailModel.DischargeMethodChanged -= OnDischrageMethodChanged;
                }
                if (TemplateDetail.ValvesSeperatingDetailModel != null)
                {
                    TemplateDetail.ValvesSeperatingDetailModel.PropertyChanged -= OnPropertyChange;
                }
                TemplateDetail.Cleanup();
                TemplateDetail = null;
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
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }
            if (AdditionalDetalControlList != null)
            {
                // Each row's handler is removed by method reference, which matches the one added
                // in GetAditionalDetaillsAsync.
                AdditionalDetalControlList.ToList().ForEach(x => x.PropertyChanged -= AdditionalDetalControlList_PropertyChanged);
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
                SelectedTransferMethod.Cleanup();
                SelectedTransferMethod = null;
            }
            // The commands are cleared so that, if they are used again, they are created lazily
            // from scratch.
            _saveCommand = null;
            _navigateVesselDetailsCommand = null;

            // The base cleanup runs last, after every child has been released.
            base.Cleanup();
        }

        #endregion
    }
}
