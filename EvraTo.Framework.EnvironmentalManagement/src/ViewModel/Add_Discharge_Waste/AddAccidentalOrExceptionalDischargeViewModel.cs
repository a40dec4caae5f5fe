/*
 * A view model for one popup that adds, edits, views or copies an accidental or exceptional
 * discharge entry for a vessel. Refresh reads the navigation parameter. For an existing entry,
 * FetchDataAsync loads the logbook lock date first, then loads the detail, vessel header, location
 * suggestions and auto-approval flag together, and then sets up attachments, crew, categories and
 * voyage data. For a new entry, the detail is built locally and those loads start concurrently.
 * GarbageDischarge and its WasteDischarge are the shared state: their events drive command
 * refresh, the reset that follows a discharge-method change, and voyage reloads. Save runs
 * confirmations and then SaveAsync; the entity's SaveExecuted event leads to UploadAttachments,
 * notification messages and ClosingActions.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste
{
    public class AddAccidentalOrExceptionalDischargeViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// The navigation parameter from the last Refresh. Copy mode, view mode, parent id and the
        /// discharge id to load are all read from it later, so most load and save paths assume
        /// Refresh has run.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        /// <summary>
        /// Taken from the menu item identifier in Refresh. It is passed to every vessel-scoped
        /// request, the crew lookup and the attachment collection.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set to true only in CreateNewGarbageDischargeDetail. It forces SaveAsync to call Save
        /// even when nothing is dirty, and it makes change messages report Add rather than Update.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// Filled by SetLocationListAsync from the advance-notification locations. It is replaced
        /// only when the service returns at least one entry.
        /// </summary>
        private List<string> _previousLocationList;
        private bool _isFromApprovePopup;
        private DateTime? _electronicLockDate;
        /// <summary>
        /// Comes from the parameter's IsViewMode. CanUpdateAttachment reads it, so it also decides
        /// whether attachments can be added, edited or deleted.
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// Built only when the lock-date service returns a date, so it stays null for vessels
        /// without an approved logbook period.
        /// </summary>
        private string _cutOffDateMessage;
        /// <summary>
        /// Holds the result of the workflow check for ReportDischarge. A cancelled check leaves the
        /// previous value in place.
        /// </summary>
        private bool _isAutoApproval;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private List<string> _longitudeDirectionList;
        private List<string> _latitudeDirectionList;
        /// <summary>
        /// Categories already filtered to the garbage category code by
        /// SetGarbageDischargeTypesAsync.
        /// </summary>
        private List<CategoriesDetail> _categoryList;
        /// <summary>
        /// The detail being edited. It is replaced wholesale by CreateNewGarbageDischargeDetail or
        /// SetGarbageDischargeDetailAsync, and each replacement gets its own event subscriptions.
        /// </summary>
        private GarbageDischargeDetailViewModel _garbageDischarge;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private DocumentDetailCollectionViewModel _items;
        #endregion

        #region Properties

        /// <summary>
        /// for discharge date location suggestion
        /// </summary>
        public List<string> PreviousLocationList
        {
            get => _previousLocationList;
            set
            {
                // Set raises PropertyChanged only when the new value differs from the stored one,
                // so assigning the same list again notifies nobody.
                Set(() => PreviousLocationList, ref _previousLocationList, value);
            }
        }
        /// <summary>
        /// get or set value for Is from Approve popup
        /// </summary>
        public bool IsFromApprovePopup
        {
            get => _isFromApprovePopup;
            set
            {
                Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value);
            }
        }
        /// <summary>
        /// get or set value for electronic Lockdate
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get => _electronicLockDate;
            set
            {
                Set(() => ElectronicLockDate, ref _electronicLockDate, value);
            }
        }
        /// <summary>
        /// True when the popup was opened only to look at an entry. The title then reads "View" for
        /// an existing id.
        /// </summary>
        public bool IsViewMode
        {
            get => _isViewMode;
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }
        /// <summary>
        /// For electronic Lockdate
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
        /// get or set value for is auto Approval
        /// </summary>
        public bool IsAutoApproval
        {
            get { return _isAutoApproval; }
            set
            {
                Set(() => IsAutoApproval, ref _isAutoApproval, value);
            }
        }
        /// <summary>
        /// selected vessel header
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        /// <summary>
        /// get or set value for Longitude Direction List
        /// </summary>
        public List<string> LongitudeDirectionList
        {
            get => _longitudeDirectionList;
            set
            {
                Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
            }
        }
        /// <summary>
        /// get or set value for Latitude Direction List
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get => _latitudeDirectionList;
            set
            {
                Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
            }
        }
        /// <summary>
        /// Categories for the current discharge method, replaced on each
        /// SetGarbageDischargeTypesAsync. OnDischargeMethodChanged reads
        /// GarbageDischarge.CategoryList instead of this list.
        /// </summary>
        public List<CategoriesDetail> CategoryList
        {
            get => _categoryList;
            set
            {
                Set(() => CategoryList, ref _categoryList, value);
            }
        }

        /// <summary>
        /// get or set value for Environmental
        /// </summary>
        public GarbageDischargeDetailViewModel GarbageDischarge
        {
            get => _garbageDischarge;
            set
            {
                Set(() => GarbageDischarge, ref _garbageDischarge, value);
            }
        }
        /// <summary>
        /// Crew lookup
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get => _crewLookup;
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }
        /// <summary>
        /// get or set value for FileAttachments
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get => _items;
            set
            {
                Set(() => Items, ref _items, value);
            }
        }
        /// <summary>
        /// get generic voyage details
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get => _voyageDetails;
            set
            {
                Set(() => VoyageDetails, ref _voyageDetails, value);
            }
        }
        #endregion

        /// <summary>
        /// Created lazily on first access and never reset by Cleanup.
        /// </summary>
        RelayCommand _copyLatLongCommand;
        public RelayCommand CopyLatLongCommand
        {
            get
            {
                // The command copies the start position into the detail through
                // CopyLatLongDetails(true), and only does so once a detail with a WasteDischarge
                // exists.
                return _copyLatLongCommand
                       ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong));
            }
        }
        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave is queried again whenever RaiseCommandChanges runs. That happens on busy
                // changes, on any property change of the detail, and on attachment collection
                // changes.
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        RelayCommand _navigateVesselLoactionMapViewCommand;
        public RelayCommand NavigateVesselLoactionMapViewCommand
        {
            get
            {
                // Opens the vessel location map centred on the discharge start position.
                return _navigateVesselLoactionMapViewCommand
                       ?? (_navigateVesselLoactionMapViewCommand = new RelayCommand(NavigateVesselLoactionMapView));
            }
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public AddAccidentalOrExceptionalDischargeViewModel() : base(string.Empty, string.Empty, new ResourceIcon(string.Empty))
        {
            // Sample coordinates and dates are filled in only for the designer. At run time the
            // constructor sets nothing, and all setup happens in Initialise and Refresh.
            if (IsInDesignMode)
            {
                InitialiseLatitudeLongitudeDirection();
                GarbageDischarge = new GarbageDischargeDetailViewModel(NavigationContext);
                GarbageDischarge.WasteDischarge.DischargeMethod = DischargeMethod.NearestLand;
                GarbageDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                GarbageDischarge.WasteDischarge.StartLatDirection = LatitudeDirectionList.First();
                GarbageDischarge.WasteDischarge.StartLatitudeDeg = 12;
                GarbageDischarge.WasteDischarge.StartLatitudeMin = 45;
                GarbageDischarge.WasteDischarge.StartLongDirection = LongitudeDirectionList.First();
                GarbageDischarge.WasteDischarge.StartLongitudeDeg = 21;
                GarbageDischarge.WasteDischarge.StartLongitudeMin = 54;
                GarbageDischarge.WasteDischarge.EndLatDirection = LatitudeDirectionList.First();
                GarbageDischarge.WasteDischarge.EndLatitudeDeg = 12;
                GarbageDischarge.WasteDischarge.EndLatitudeMin = 45;
                GarbageDischarge.WasteDischarge.EndLongDirection = LongitudeDirectionList.First();
                GarbageDischarge.WasteDischarge.EndLongitudeDeg = 21;
                GarbageDischarge.WasteDischarge.EndLongitudeMin = 54;
                GarbageDischarge.WasteDischarge.Remarks = "Remarks";
                Items = new DocumentDetailCollectionViewModel();
            }
        }
        /// <summary>
        /// Initialise on loaded popup
        /// </summary>
        protected override void Initialise()
        {
            // The N/S and E/W lists must exist before any coordinate editing, so they are set on
            // load and not in Refresh.
            InitialiseLatitudeLongitudeDirection();
        }

        /// <summary>
        /// Refresh on click of control
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // A parameter of any other type leaves _param null, and then Refresh does nothing at
            // all.
            _param = parameter as EnvironmentalManagementParameter;
            if (_param != null && _param.MenuItem != null)
            {
                _vesselId = _param.MenuItem.Identifier;
                IsViewMode = _param.IsViewMode;
                IsFromApprovePopup = _param.IsForApprove;
                // Both a vessel id and a discharge id are needed to load an existing entry;
                // otherwise the popup opens in Add mode.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    // The title prefix is chosen by precedence. Copy wins over View, and View wins
                    // over Edit; for example CopyDischarge=false with IsViewMode=true gives "View
                    // " plus the discharge type description.
                    base.Title = string.Format(_param.CopyDischarge ? "Copy {0}" : (IsViewMode ? "View {0}" : "Edit {0}"), DischargeType.AccidentalOrExceptionalDischarge.GetDescription());
                    // The current token is released and a new one created before the load starts,
                    // and the new token is handed to the whole load chain.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // The load is started without awaiting, so Refresh returns at once and busy
                    // marking reports progress.
                    _ = FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                }
                else
                {
                    base.Title = string.Format("Add {0}", DischargeType.AccidentalOrExceptionalDischarge.GetDescription());
                    // The new detail must exist before the concurrent loads below start.
                    // GetElectronicLogbookLockDate and SetGarbageDischargeTypesAsync both read it.
                    CreateNewGarbageDischargeDetail();
                    // The discharge id is passed as null, so the attachment collection is created
                    // with no source id and is not refreshed from the server.
                    InitialiseFileAttachments(_vesselId, null, DischargeType.AccidentalOrExceptionalDischarge);
                    if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null)
                    {
                        BindCrewLookUp();
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        // These six loads run concurrently and their joint task is discarded.
                        // GetVesselHeaderDetail takes no token, so it is not tied to this
                        // cancellation token.
                        _ = Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                             CheckIsDischargeAutoApproval(token),
                              GetElectronicLogbookLockDate(token),
                              SetLocationListAsync(token),
                              SetGarbageDischargeTypesAsync(GarbageDischarge.WasteDischarge.DischargeMethod, token),
                              GetVoyageDetailsAsync(DateTime.Now, token));
                    }
                }
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The save command may not have been created yet if the view never bound to it, so it
            // is checked for null first.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// To handle on close click 
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is refused while this view model, the detail or its WasteDischarge is busy.
            // It is also refused when no detail exists yet.
            return !base.IsBusy && GarbageDischarge != null && !GarbageDischarge.IsBusy
                 && GarbageDischarge.WasteDischarge != null && !GarbageDischarge.WasteDischarge.IsBusy;
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            // Busy state is part of CanSave, so every busy change must re-query the save command.
            RaiseCommandChanges();
        }
        #region Private Methods

        private void CopyLatLong()
        {
            if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null)
            {
                GarbageDischarge.WasteDischarge.CopyLatLongDetails(true);
            }
        }
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            // Each service call in this class is bracketed by AddIsBusy and RemoveIsBusy, with the
            // removal in finally, so a cancellation does not leave the view marked busy.
            AddIsBusy();
            try
            {
                // A cancelled request is swallowed and leaves IsAutoApproval at its previous
                // value.
                IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.ReportDischarge, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            // The lock date is awaited before the detail loads because
            // SetGarbageDischargeDetailAsync copies ElectronicLockDate into MaxValidDate. Running
            // them together could copy a value that is not loaded yet.
            await GetElectronicLogbookLockDate(token);
            await Task.WhenAll(SetGarbageDischargeDetailAsync(dischargeId, token),
                GetVesselHeaderDetail(vesselId),
                SetLocationListAsync(token),
                CheckIsDischargeAutoApproval(token));

            // The detail is non-null at this point unless loading failed in a way that stopped
            // both the server result and the fallback from being set. The remaining setup needs
            // the loaded DischargeId, CertifiedBy and DischargeMethod.
            if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null)
            {

                // The loaded discharge id becomes the attachment source, unless the entry is being
                // copied.
                InitialiseFileAttachments(_vesselId, GarbageDischarge.WasteDischarge.DischargeId, DischargeType.AccidentalOrExceptionalDischarge);
                BindCrewLookUp();
                // A new token is created here, after the first group of loads has finished, and it
                // is used for the category request.
                ReleaseCurrentCancelationToken();
                var token1 = CreateCurrentCancelationToken();
                // Categories depend on the discharge method stored in the loaded entry, so they
                // can only be requested after the detail arrives.
                await SetGarbageDischargeTypesAsync(GarbageDischarge.WasteDischarge.DischargeMethod, token1);
                // The date-change handler is reused with null arguments to load voyage data for
                // the loaded start date.
                FetchVoyageDetails(null, null);

                // Called last, after every load that writes into the detail, on both the outer
                // detail and its WasteDischarge.
                GarbageDischarge.SetStartMarkDirty();
                GarbageDischarge.WasteDischarge.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Get Voyage details
        /// </summary>
        /// <param name="date"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            // Voyage data is looked up for one date. It is the current time for a new entry and
            // the start date for a loaded or edited one.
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

            // The old voyage view model is cleaned up and dropped even when the new request
            // returned nothing, for example when it was cancelled. In that case VoyageDetails ends
            // up null.
            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }
            if (response != null)
            {
                // A new wrapper is made for every response rather than updating the existing one.
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext, false);
            }
        }

        /// <summary>
        /// Handles StartOnlyDateChange from WasteDischarge, and FetchDataAsync also calls it
        /// directly. It reloads voyage data for the current start date, and returns without action
        /// when no detail exists.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null)
            {
                // The token is released and then read back with GetCurrentCancellationToken, not
                // created with CreateCurrentCancelationToken as the other load starts do.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                _ = GetVoyageDetailsAsync(GarbageDischarge.WasteDischarge.StartDate, token);
            }
        }
        /// <summary>
        /// Set Previous Location
        /// </summary>
        /// <param name="token"></param>
        private async Task SetLocationListAsync(CancellationToken token)
        {
            // Stays null when the request is cancelled, which leaves the suggestion list emptied
            // below.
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
                // The existing list is emptied in place before any replacement. An empty or
                // cancelled response therefore leaves an empty list, not the old suggestions.
                PreviousLocationList.Clear();
            }
            if (response != null && response.Any())
            {
                PreviousLocationList = new List<string>(response);
            }
        }
        /// <summary>
        /// Sets the garbage discharge detail.
        /// </summary>
        /// <param name="dischargeId">The discharge identifier.</param>
        /// <param name="token">The token</param>
        private async Task SetGarbageDischargeDetailAsync(string dischargeId, CancellationToken token)
        {
            AddIsBusy();
            GarbageDischargeDetail response = null;
            try
            {
                // Loads the stored entry by id. When the result is null, the else branch falls
                // back to a brand-new entry.
                response = await VMService.DataService.VesselServiceCoreAPI.GetGarbageDischargeDetail(dischargeId, token);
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
                // A copy keeps the loaded values but drops the discharge volume, so the user has
                // to enter it again.
                if (_param.CopyDischarge)
                {
                    response.DischargeVolume = null;
                }
                // The copy flag is passed to the constructor twice, and IgnoreDistanceFilter is
                // set the same way as for new entries.
                GarbageDischarge = new GarbageDischargeDetailViewModel(_param.CopyDischarge, response, NavigationContext, false, _param.CopyDischarge) { IgnoreDistanceFilter = true };
                // These subscriptions are removed in Cleanup. Replacing GarbageDischarge elsewhere
                // does not remove them from the previous instance.
                GarbageDischarge.SaveExecuted += GarbageDischargeSaveExecuted;
                GarbageDischarge.PropertyChanged += OnPropertyChange;
                if (GarbageDischarge.WasteDischarge != null)
                {
                    // ElectronicLockDate was loaded before this method runs in FetchDataAsync. It
                    // caps the valid date, and "Cut Off" is the event name used with that limit.
                    GarbageDischarge.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    GarbageDischarge.WasteDischarge.ValidEvent = "Cut Off";
                    GarbageDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;
                    GarbageDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                    // The receiver check is replaced by one that passes every time, so receiver
                    // validation never fails for this discharge type.
                    GarbageDischarge.WasteDischarge.ValidateReceiver = (() => true);
                    GarbageDischarge.WasteDischarge.IsRemarksRquired = true;
                    GarbageDischarge.WasteDischarge.RemarkHeader = "Remarks";
                    GarbageDischarge.WasteDischarge.DischargeTypeSelected = DischargeType.AccidentalOrExceptionalDischarge;
                    // The entity type and EnhType are both derived from the enum key values of the
                    // accidental or exceptional discharge type.
                    GarbageDischarge.EntId = EnumsHelper.GetKeyValue(DischargeTypeMaster.AccidentalOrExceptionalDischarge);
                    GarbageDischarge.WasteDischarge.EnhType = Convert.ToInt32(EnumsHelper.GetKeyValue(DischargeType.AccidentalOrExceptionalDischarge));

                }
            }
            else
            {
                // A missing or cancelled load still leaves a usable blank entry, and it marks the
                // entity as created, so a later save reports Add.
                CreateNewGarbageDischargeDetail();
            }
        }

        private void CreateNewGarbageDischargeDetail()
        {
            var currentDateTime = DateTime.Now;
            // Builds a fresh entry with defaults. Unlike the loaded path, the defaults are set
            // before any event handlers are attached.
            GarbageDischarge = new GarbageDischargeDetailViewModel(NavigationContext, false){ IgnoreDistanceFilter = true };
            if (GarbageDischarge.WasteDischarge != null)
            {
                // Seconds and fractions are dropped, so 14:37:52.8 becomes 14:37:00 on the same
                // day.
                GarbageDischarge.WasteDischarge.StartDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, currentDateTime.Minute, 0);
                GarbageDischarge.WasteDischarge.VesselId = _vesselId;
                GarbageDischarge.WasteDischarge.DischargeTypeSelected = DischargeType.AccidentalOrExceptionalDischarge;
                GarbageDischarge.EntId = EnumsHelper.GetKeyValue(DischargeTypeMaster.AccidentalOrExceptionalDischarge);
                GarbageDischarge.WasteDischarge.EnhType = Convert.ToInt32(EnumsHelper.GetKeyValue(DischargeType.AccidentalOrExceptionalDischarge));
                // The default method is set before OnPropertyChange is subscribed, so it does not
                // trigger the reset in OnDischargeMethodChanged.
                GarbageDischarge.WasteDischarge.DischargeMethod = DischargeMethod.NearestLand;
            }
            // Called after the defaults are assigned and before the handlers are attached.
            GarbageDischarge.SetStartMarkDirty();
            if (GarbageDischarge.WasteDischarge != null)
            {
                GarbageDischarge.WasteDischarge.SetStartMarkDirty();
            }

            GarbageDischarge.SaveExecuted += GarbageDischargeSaveExecuted;
            GarbageDischarge.PropertyChanged += OnPropertyChange;
            if (GarbageDischarge.WasteDischarge != null)
            {
                GarbageDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;
                GarbageDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                GarbageDischarge.WasteDischarge.ValidateReceiver = (() => true);
                GarbageDischarge.WasteDischarge.IsRemarksRquired = true;
                GarbageDischarge.WasteDischarge.RemarkHeader = "Remarks";
            }
            // From here on, SaveAsync saves even without edits and the change messages report Add.
            _isEntityCreated = true;
        }
        /// <summary>
        /// Garbage discharge save executed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GarbageDischargeSaveExecuted(object sender, EventArgs<bool> e)
        {
            // Only a save reported as successful (Data true) leads to uploads and closing. A
            // failed save leaves the popup open.
            if (e.Data)
            {
                if (GarbageDischarge != null && GarbageDischarge.Entity != null && GarbageDischarge.Entity.WasteDischargeDetail != null)
                {
                    _ = UploadAttachments();
                }
            }
        }
        /// <summary>
        /// Upload attachments
        /// </summary>
        /// <returns></returns>
        async Task UploadAttachments()
        {
            if (Items != null && Items.Any())
            {
                // With pending attachments but a blank discharge id, nothing is uploaded, no
                // message is sent and the popup stays open.
                if (!string.IsNullOrWhiteSpace(GarbageDischarge.Entity.WasteDischargeDetail.DischargeId))
                {
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        // Attachments are stored under the event-report discharge category against
                        // the saved discharge id. The upload result is not checked before the
                        // notifications.
                        response = await Items.UploadAttachments(_vesselId, GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EventReportDischargeAttachment);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Dirty flags and busy state are reset before the messages go out, so
                    // listeners and ClosingActions see a clean popup.
                    ClearAllIsDirty();
                    ClearIsBusy();
                    // Add is reported for a newly created entry and for a copy, since a copy saves
                    // under a new id; otherwise Update is reported.
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(GarbageDischarge.Entity.WasteDischargeDetail.DischargeId,
                        DischargeType.AccidentalOrExceptionalDischarge, ((_isEntityCreated || IsCopyWaste())) ? ChangeTypes.Add : ChangeTypes.Update ));
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // A caller that supplied a ParentId gets the saved discharge id sent on that
                    // id as the message token.
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    ClosingActions();
                }
                return;
            }
            else
            {
                // The path with no attachments sends the same change and parent messages but not
                // the EnvironmentAttachmentUploaded message. It also sends the parent message
                // before the change message.
                ClearAllIsDirty();
                ClearIsBusy();
                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send<string>(GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                }
                Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(GarbageDischarge.Entity.WasteDischargeDetail.DischargeId,
                        DischargeType.AccidentalOrExceptionalDischarge, ((_isEntityCreated || IsCopyWaste())) ? ChangeTypes.Add : ChangeTypes.Update));
                ClosingActions();
            }
        }

        /// <summary>
        /// True only when a parameter exists and asks for a copy.
        /// </summary>
        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        #region closing actions
        /// <summary>
        /// closing actions after save
        /// </summary>
        private void ClosingActions()
        {
            // The "reuse location and date" prompt is shown after saving a copy, or when
            // WasteDischarge still has a blank DischargeId. Any other save closes straight away.
            if ((_param != null && _param.CopyDischarge) ||
                (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null && string.IsNullOrWhiteSpace(GarbageDischarge.WasteDischarge.DischargeId)))
            {
                var dialog = new DialogParameters()
                {
                    Content = "Do you want to use the same Location and Date from the previous\nGarbage entry?\n\nSelect Yes to use the same Location and Date as the previous entry",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = NavigateToCopyOrClose
                };
                // The dialog's Closed callback decides between opening a copy and closing.
                VMService.DialogService.Confirm(dialog); 
            }
            else
            {
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Receives the prompt result. Only an explicit Yes (true) opens a copy, and both No and
        /// dismissing just close.
        /// </summary>
        private void NavigateToCopyOrClose(bool? shouldCopy)
        {
            if (Equals(shouldCopy, true))
            {
                // The id to copy is taken from WasteDischargeDetail when present and falls back to
                // the id this popup was opened with. MenuItem is read from _param, so a parameter
                // must exist here.
                var param = new EnvironmentalManagementParameter
                {
                    MenuItem = _param.MenuItem,
                    VesselId = _param.MenuItem.Identifier,
                    WasteDischargeId = GarbageDischarge != null && GarbageDischarge.WasteDischargeDetail != null ? GarbageDischarge.WasteDischargeDetail.DischargeId : _param.WasteDischargeId,
                    CopyDischarge = true
                };
                // The copy request is sent on the "NavigateCopyToken" message token before this
                // popup closes.
                Messenger.Default.Send(param, "NavigateCopyToken");
                CloseAfterSave();
            }
            else
            {
                CloseAfterSave();
            }
        }
        #endregion

        #region Property change handling
        /// <summary>
        /// Handles the property change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Every property change of the detail or its WasteDischarge re-queries the save
            // command, whatever the property is.
            RaiseCommandChanges();
            switch (e.PropertyName)
            {
                // The handler is attached to both objects, so a DischargeMethod change raised by
                // either one triggers the reset.
                case "DischargeMethod":
                    OnDischargeMethodChanged(); break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Handles the property change for discharge method.
        /// </summary>
        private void OnDischargeMethodChanged()
        {
            // A method change invalidates the category, volume and berth chosen under the old
            // method, so these are cleared first.
            GarbageDischarge.CategoryId = null;
            GarbageDischarge.DischargeVolume = null;
            GarbageDischarge.BerthName = null;

            if (GarbageDischarge.WasteDischarge != null && GarbageDischarge.WasteDischarge.IsDischargeAtPort)
            {
                // An existing list is emptied in place before a new list is assigned, so any
                // holder of the old instance also sees it empty.
                if (GarbageDischarge.DescriptionList != null)
                {
                    GarbageDischarge.DescriptionList.Clear();
                }
                if (GarbageDischarge.DescriptionList == null)
                {
                    GarbageDischarge.DescriptionList = new List<LookupViewModel>();
                }
                // Distance rules do not apply in port, so the distance error is cleared.
                GarbageDischarge.IsDistanceNotValid = false;
                var descriptionList = new List<LookupViewModel>();
                // Entries are sorted by EncCode and shown as code, " - ", description. For example
                // code "X" with description "Y" gives "X - Y", and a blank code gives just "Y".
                foreach (var item in GarbageDischarge.CategoryList.OrderBy(x => x.EncCode))
                {
                    var lookUp = new LookupViewModel(NavigationContext, false)
                    {
                        Identifier = item.EncId,
                        Description = item.EncCode + (!string.IsNullOrWhiteSpace(item.EncCode) ? " - " : "") + item.EncDescription
                    };
                    descriptionList.Add(lookUp);
                }
                GarbageDischarge.DescriptionList = descriptionList;
            }
            if (GarbageDischarge.WasteDischarge != null && GarbageDischarge.WasteDischarge.IsDischargeAtSea)
            {
                // At sea, the distance alert is raised again only when a distance from nearest
                // land is already entered.
                decimal? distanceFromNearestLand = GarbageDischarge.DistanceFromNearestLand;
                if (distanceFromNearestLand.HasValue)
                {
                    GarbageDischarge.AlertDistanceValidation();
                }
                // The port-only lists and the area lookup are cleared and set to null, because
                // at-sea entries do not use them.
                if (GarbageDischarge.TypeList != null)
                {
                    GarbageDischarge.TypeList.Clear();
                    GarbageDischarge.TypeList = null;
                }
                if (GarbageDischarge.DescriptionList != null)
                {
                    GarbageDischarge.DescriptionList.Clear();
                    GarbageDischarge.DescriptionList = null;
                }
                if (GarbageDischarge.AreaId != null)
                {
                    GarbageDischarge.AreaId.Cleanup();
                    GarbageDischarge.AreaId = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Get vessel header
        /// </summary>
        /// <param name="vesselId"></param>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and then reused, so later refreshes only
            // change its vessel id and reload.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            // No cancellation token is involved, so this load cannot be cancelled through the
            // popup's token.
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Initialise directions
        /// </summary>
        void InitialiseLatitudeLongitudeDirection()
        {
            // Fixed hemisphere choices used by both the start and end coordinate pickers.
            LatitudeDirectionList = new List<string> { "N", "S" };
            LongitudeDirectionList = new List<string> { "E", "W" };
        }

        /// <summary>
        /// Initialise file properties
        /// </summary>
        void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            // The collection is created once per view model instance. A later call only refreshes
            // it and does not rebuild its parameters.
            if (Items == null && _param != null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext,
                    new AttachmentParameters
                    {
                        SourceId = _param.CopyDischarge ? null : dischargeId,
                        VesselId = vesselId,
                        DocumentSubModule = SubModule.EnvironmentalManagement,
                        Category = DocumentCategory.EventReportDischargeAttachment,
                        IsAuditLog = true,
                        CanAddFunc = CanUpdateAttachment,
                        CanDeleteFunc = CanUpdateAttachment,
                        CanEditFunc = CanUpdateAttachment,
                        EtxId = "GLAS00000080"
                    });
                // Attachment changes can enable Save through CanSave, so they re-query the
                // commands. Cleanup removes this handler.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }
            // Existing attachments are loaded only for a stored entry that is not being copied.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }
        /// <summary>
        /// Check can update attachment
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        bool CanUpdateAttachment(object arg)
        {
            // The argument is ignored; permission depends only on view mode.
            return !IsViewMode;
        }

        /// <summary>
        /// Get electronic logbook lock date
        /// </summary>
        /// <param name="token"></param>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            // Without a vessel id no lock date is requested, and ElectronicLockDate keeps its
            // previous value.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The lock date is requested for the garbage record book logbook, with the status
                // key of the Emrp environmental status.
                var request = new EnvironmentalLogbookDetail
                {  
                    VesselId = _vesselId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Emrp),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.GarbageRecordBook)
                };

                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    // The request uses the token from GetCurrentCancellationToken and not the
                    // token argument.
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null && response.LogbookLockDate != null)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    // The message names the logbook and the lock date in long date format: "The
                    // <logbook description> has been approved till <date>. No past dated entries
                    // can be added."
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", EnvironmentalManagerLogbookType.GarbageRecordBook.GetDescription(), ElectronicLockDate.Value.ToLongDateString());
                }
                // Only new entries get the limit here. Loaded entries receive it in
                // SetGarbageDischargeDetailAsync, which in FetchDataAsync runs after this method
                // finishes.
                if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null && GarbageDischarge.IsNew)
                {
                    GarbageDischarge.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    GarbageDischarge.WasteDischarge.ValidEvent = "Cut Off";
                }
            }
        }
        /// <summary>
        /// SetGarbageDischargeTypesAsync
        /// </summary>
        /// <param name="dischargeMethod"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task SetGarbageDischargeTypesAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            AddIsBusy();
            List<CategoriesDetail> response = null;
            try
            {
                // The request asks for garbage categories that fit the given discharge method.
                var request = new EnvironmentCategoryRequest
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType> { EnvironmentCategoriesType.Garbage },
                    DischargeMethod = dischargeMethod
                }; ;
                response = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The existing list is emptied in place, so an empty or cancelled response leaves no
            // categories.
            if (CategoryList != null)
            {
                CategoryList.Clear();
            }
            if (response != null && response.Any())
            {
                var encCode = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.Garbage);
                // The response is filtered again on the client, keeping only items whose
                // EncCategory equals the garbage category key value.
                CategoryList = new List<CategoriesDetail>(response.Where(obj => obj.EncCategory == encCode).ToList());
            }
        }

        /// <summary>
        /// Binds the crew lookup with the certifying crew member
        /// </summary>
        void BindCrewLookUp()
        {
            // Stays null when no certifying crew member is stored, so the lookup opens with
            // nothing selected.
            BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedItem = null;
            if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null && !string.IsNullOrWhiteSpace(GarbageDischarge.WasteDischarge.CertifiedBy))
            {
                // A preselected item is rebuilt from the stored id and names without a crew
                // search.
                selectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse { CrewId = GarbageDischarge.WasteDischarge.CertifiedBy, FirstName = GarbageDischarge.WasteDischarge.CertifiedByFirstName, LastName = GarbageDischarge.WasteDischarge.CertifiedByLastName }, NavigationContext));
            }
            // A new lookup replaces any previous one each time it is bound. Selection changes go
            // to SelectedCrewChanged.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, selectedItem, SelectedCrewChanged, false) { VesselId = _vesselId };
        }

        /// <summary>
        /// Writes the chosen crew member's id and names into the entry. A null selection, or one
        /// without an entity, clears all three fields.
        /// </summary>
        void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null && selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                GarbageDischarge.WasteDischarge.CertifiedBy = selectedCrewDetails.Entity.CrewId;
                GarbageDischarge.WasteDischarge.CertifiedByFirstName = selectedCrewDetails.Entity.FirstName;
                GarbageDischarge.WasteDischarge.CertifiedByLastName = selectedCrewDetails.Entity.LastName;
            }
            else if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null)
            {
                GarbageDischarge.WasteDischarge.CertifiedBy = null;
                GarbageDischarge.WasteDischarge.CertifiedByFirstName = null;
                GarbageDischarge.WasteDischarge.CertifiedByLastName = null;
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        private void Save()
        {
            // Validation failures stop the save before any dialog is shown.
            if (GarbageDischarge != null && GarbageDischarge.Validate())
            {
                // At port with no attachment left (deleted ones do not count), the user must first
                // agree to save without one; choosing Yes (true) is what continues, while No or
                // dismissing cancels the save.
                if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null && GarbageDischarge.WasteDischarge.IsDischargeAtPort && Items != null && !Items.Any(x => !x.IsDeleted))
                {
                    VMService.DialogService.Confirm("A discharge or service report is expected for this Event.\nSave without adding an attachment?", (confirmed) =>
                    {
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            // Inside the approval popup the reminder is skipped and saving starts
                            // at once.
                            if (!IsFromApprovePopup)
                            {
                                // Outside the approval popup the user is reminded to submit for
                                // approval, and only OK (true) continues to SaveAsync.
                                var dialog = new DialogParameters()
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
                                VMService.DialogService.Confirm(dialog); 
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
                    if (!IsFromApprovePopup)
                    {
                        var dialog = new DialogParameters()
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
                        VMService.DialogService.Confirm(dialog);
                    }
                    else
                    {
                        _ = SaveAsync();
                    }
                }
            }
        }
        private async Task SaveAsync()
        {
            // A copy must be saved as a new record, so the id inherited from the source entry is
            // removed first.
            if (_param.CopyDischarge && GarbageDischarge != null && GarbageDischarge.WasteDischarge != null)
            {
                GarbageDischarge.WasteDischarge.DischargeId = null;
            }
            AddIsBusy();
            try
            {
                // The entity is saved when it is new or when either object has unsaved changes. A
                // successful save raises SaveExecuted, and that event leads to attachment upload,
                // messages and closing.
                if (_isEntityCreated || (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null && (GarbageDischarge.IsDirty || GarbageDischarge.WasteDischarge.IsDirty)))
                {
                    await GarbageDischarge.Save();
                }
                else if (!_isEntityCreated)
                {
                    if (Items != null && Items.Any())
                    {
                        // This path uploads under the approval-process attachment category, which
                        // differs from the category used in UploadAttachments.
                        _ = await Items.UploadAttachments(_vesselId, GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.ReportDischargeApprovalProcessAttachment);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    // In this branch _isEntityCreated is false, so the message reports Update.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(GarbageDischarge.Entity.WasteDischargeDetail.DischargeId,
                      DischargeType.AccidentalOrExceptionalDischarge, _isEntityCreated ? ChangeTypes.Add : ChangeTypes.Update));
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send(GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    // This path closes directly and does not go through ClosingActions and its
                    // copy prompt.
                    CloseAfterSave();
                }
                return;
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
        /// To check whether save can be executed
        /// </summary>
        /// <returns></returns>
        bool CanSave()
        {
            // Because && binds tighter than ||, this reads as (not busy and the context is dirty)
            // or (some attachment is new or dirty). Pending attachment changes therefore enable
            // Save even while busy.
            return !IsBusy && NavigationContext != null && NavigationContext.IsDirty
                || (Items != null && Items.Any(x => x.IsNew || x.IsDirty));
        }
        /// <summary>
        /// To clear all is dirty
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (GarbageDischarge != null)
            {
                // Both the outer detail and its WasteDischarge carry their own dirty state, so
                // both are cleared. WasteDischarge is assumed to be non-null here.
                GarbageDischarge.ClearIsDirty();
                GarbageDischarge.WasteDischarge.ClearIsDirty();
            }

            if (Items != null)
            {
                // Each attachment item is cleared separately, so CanSave no longer finds new or
                // dirty attachments.
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            // The view model's own dirty state is cleared last, after the nested objects.
            ClearIsDirty();
        }

        #region navigation
        void NavigateVesselLoactionMapView()
        {
            string lat = null;
            string lon = null;
            if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null)
            {
                // Each coordinate becomes "degrees,minutes,direction", with empty parts for
                // missing values. For example 12°45' N gives "12,45,N", and a missing minute value
                // gives "12,,N".
                lat = (GarbageDischarge.WasteDischarge.StartLatitudeDeg.HasValue ? GarbageDischarge.WasteDischarge.StartLatitudeDeg.Value.ToString() : string.Empty) + ","
                        + (GarbageDischarge.WasteDischarge.StartLatitudeMin.HasValue ? GarbageDischarge.WasteDischarge.StartLatitudeMin.Value.ToString() : string.Empty) + ","
                        + (!string.IsNullOrWhiteSpace(GarbageDischarge.WasteDischarge.StartLatDirection) ? GarbageDischarge.WasteDischarge.StartLatDirection : string.Empty);
                lon = (GarbageDischarge.WasteDischarge.StartLongitudeDeg.HasValue ? GarbageDischarge.WasteDischarge.StartLongitudeDeg.Value.ToString() : string.Empty) + ","
                            + (GarbageDischarge.WasteDischarge.StartLongitudeMin.HasValue ? GarbageDischarge.WasteDischarge.StartLongitudeMin.Value.ToString() : string.Empty) + ","
                            + (!string.IsNullOrWhiteSpace(GarbageDischarge.WasteDischarge.StartLongDirection) ? GarbageDischarge.WasteDischarge.StartLongDirection : string.Empty);
            }
            // The map receives the vessel, the start date as FromDate (null when there is no
            // detail) and the two coordinate strings.
            var navigationInfo = new Dictionary<string, object> { { "VesselId", _vesselId }, { "FromDate", GarbageDischarge == null || GarbageDischarge.WasteDischarge == null ? (DateTime?)null : GarbageDischarge.WasteDischarge.StartDate }, { "Latitude", lat }, { "Longitude", lon } };
            VMService.ModuleNavigationService.Common.NavigatToVesselLocationMapView(NavigationContext, navigationInfo);
        }
        #endregion

        #endregion
        /// <summary>
        /// Clean resources
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                // The collection handler is removed before cleanup so the disposed collection no
                // longer calls back into this view model.
                _items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                _items.Cleanup();
                _items = null;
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
            if (CategoryList != null)
            {
                CategoryList.Clear();
                CategoryList = null;
            }
            if (GarbageDischarge != null)
            {
                // Every handler attached in CreateNewGarbageDischargeDetail or
                // SetGarbageDischargeDetailAsync is removed before cleanup. Clearing the receiver
                // delegate drops its reference to this view model.
                GarbageDischarge.SaveExecuted -= GarbageDischargeSaveExecuted;
                GarbageDischarge.PropertyChanged -= OnPropertyChange;

                if (GarbageDischarge.WasteDischarge != null)
                {
                    GarbageDischarge.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    GarbageDischarge.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                    GarbageDischarge.WasteDischarge.ValidateReceiver = null;
                }
                GarbageDischarge.Cleanup();
                GarbageDischarge = null;
            }
            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            // Clearing the command fields makes any later access build fresh commands.
            _saveCommand = null;
            _navigateVesselLoactionMapViewCommand = null;
            // Base cleanup runs last, after all owned child view models are released.
            base.Cleanup();
        }
    }
}
