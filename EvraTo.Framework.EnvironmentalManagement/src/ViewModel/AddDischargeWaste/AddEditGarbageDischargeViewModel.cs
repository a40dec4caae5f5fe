/*
 * Drives an add, edit, view or copy screen for a vessel's garbage discharge entry. Refresh reads
 * an EnvironmentalManagementParameter: with a discharge id it loads the stored entry through
 * FetchDataAsync, otherwise it builds a fresh entry and starts the header, auto-approval,
 * lock-date, location, category and voyage loads side by side. The GarbageDischarge detail and its
 * WasteDischarge are wired to handlers here: property changes refresh the commands and reset
 * fields when the discharge method changes, a start-date change reloads voyage details, and
 * SaveExecuted starts the attachment upload. Saving goes through confirmation dialogs to
 * SaveAsync, and after a successful entity save UploadAttachments clears dirty state, broadcasts
 * Messenger messages and either closes or offers a copy. The loads share one current cancellation
 * token, which is released and recreated before each new batch, and Cleanup unhooks every handler
 * that was attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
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

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    public class AddEditGarbageDischargeViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Navigation parameter from the latest Refresh; stays null when Refresh received another
        /// type. Copy checks, the parent message token and the copy navigation all read from it.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        /// <summary>
        /// Vessel identifier taken from the parameter's MenuItem; it is passed to every service
        /// request, the crew and voyage lookups and the attachment collection.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set to true only by CreateNewGarbageDischargeDetail. While true, SaveAsync always calls
        /// the entity save, and the change messages report Add rather than Update.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// Replaced only by a non-empty location response; an empty or cancelled response leaves
        /// the earlier list object in place, already cleared.
        /// </summary>
        private List<string> _previousLocationList;
        private bool _isFromApprovePopup;
        /// <summary>
        /// Logbook lock date from the service. It becomes the entry's MaxValidDate with the "Cut
        /// Off" event, and it is the date shown in CutOffDateMessage.
        /// </summary>
        private DateTime? _electronicLockDate;
        private bool _isViewMode;
        private string _cutOffDateMessage;
        private bool _isAutoApproval;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private List<string> _longitudeDirectionList;
        private List<string> _latitudeDirectionList;
        /// <summary>
        /// Garbage categories for the current discharge method, filtered by EncCategory in
        /// SetGarbageDischargeTypesAsync.
        /// </summary>
        private List<CategoriesDetail> _categoryList;
        /// <summary>
        /// The entry being edited. It is replaced whole on load or create, and each instance gets
        /// the same handlers, which Cleanup removes.
        /// </summary>
        private GarbageDischargeDetailViewModel _garbageDischarge;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        /// <summary>
        /// Attachment collection; it is created once by InitialiseFileAttachments and only when a
        /// parameter is present.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        private VoyageLookupControlViewModel _voyageLookupControl;
        private RelayCommand _copyLatLongCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _navigateVesselLoactionMapViewCommand;

        /// <summary>
        /// Locations from the advance-notification service, offered as earlier locations.
        /// </summary>
        public List<string> PreviousLocationList
        {
            get => _previousLocationList;
            set => Set(() => PreviousLocationList, ref _previousLocationList, value);
        }

        public bool IsFromApprovePopup
        {
            get => _isFromApprovePopup;
            set => Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value);
        }

        /// <summary>
        /// Null until the lock-date request returns a value; a null date leaves the entry's
        /// MaxValidDate null as well.
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get => _electronicLockDate;
            set => Set(() => ElectronicLockDate, ref _electronicLockDate, value);
        }

        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }

        /// <summary>
        /// Text built from the lock date; it stays unset when no lock date is returned.
        /// </summary>
        public string CutOffDateMessage
        {
            get => _cutOffDateMessage;
            set => Set(() => CutOffDateMessage, ref _cutOffDateMessage, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether to IsAutoApproval
        /// </summary>
        public bool IsAutoApproval
        {
            get => _isAutoApproval;
            set => Set(() => IsAutoApproval, ref _isAutoApproval, value);
        }

        /// <summary>
        /// Gets or sets vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Voyage details for the entry's start date, or for the current time on a new entry. Each
        /// reload cleans up and drops the previous instance.
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get => _voyageDetails;
            set => Set(() => VoyageDetails, ref _voyageDetails, value);
        }

        /// <summary>
        /// Holds "E" and "W", set by InitialiseLatitudeLongitudeDirection.
        /// </summary>
        public List<string> LongitudeDirectionList
        {
            get => _longitudeDirectionList;
            set => Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
        }

        /// <summary>
        /// Holds "N" and "S", set by InitialiseLatitudeLongitudeDirection.
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get => _latitudeDirectionList;
            set => Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
        }

        public List<CategoriesDetail> CategoryList
        {
            get => _categoryList;
            set => Set(() => CategoryList, ref _categoryList, value);
        }

        public GarbageDischargeDetailViewModel GarbageDischarge
        {
            get => _garbageDischarge;
            set => Set(() => GarbageDischarge, ref _garbageDischarge, value);
        }

        /// <summary>
        /// Gets or sets the crew look up.
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get => _crewLookup;
            set => Set(() => CrewLookup, ref _crewLookup, value);
        }

        /// <summary>
        /// Gets or sets the collection of attachments
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        /// <summary>
        /// Recreated on every Refresh. Its selection callback writes the chosen voyage id into
        /// GarbageDischarge.VoyId.
        /// </summary>
        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get => _voyageLookupControl;
            set => Set(() => VoyageLookupControl, ref _voyageLookupControl, value);
        }

        /// <summary>
        /// Gets the copy latitude longitude command.
        /// </summary>
        public RelayCommand CopyLatLongCommand => _copyLatLongCommand ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong));

        /// <summary>
        /// Enabled state comes from CanSave, which RaiseCommandChanges re-evaluates whenever busy
        /// state, a property or the attachment collection changes.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        /// <summary>
        /// Gets the NavigateVesselLoactionMapViewCommand command.
        /// </summary>
        public RelayCommand NavigateVesselLoactionMapViewCommand => _navigateVesselLoactionMapViewCommand ?? (_navigateVesselLoactionMapViewCommand = new RelayCommand(NavigateVesselLoactionMapView));

        /// <summary>
        /// Passes empty title and icon values to the base. At run time it does nothing more,
        /// because the setup happens in Initialise and Refresh.
        /// </summary>
        public AddEditGarbageDischargeViewModel()
            : base(string.Empty, string.Empty, new ResourceIcon(string.Empty))
        {
            // Design-mode sample data only: a port discharge ending yesterday, at 12°45' and
            // 21°54', using the first direction of each list ("N" and "E").
            if (IsInDesignMode)
            {
                int latDegree = 12;
                int latMinutes = 45;
                int longDegree = 21;
                int longMinutes = 54;
                InitialiseLatitudeLongitudeDirection();
                this.GarbageDischarge = new GarbageDischargeDetailViewModel(base.NavigationContext);

                this.GarbageDischarge.WasteDischarge.DischargeMethod = DischargeMethod.AtPort;
                this.GarbageDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                this.GarbageDischarge.WasteDischarge.StartLatDirection = LatitudeDirectionList.First();
                this.GarbageDischarge.WasteDischarge.StartLatitudeDeg = latDegree;
                this.GarbageDischarge.WasteDischarge.StartLatitudeMin = latMinutes;
                this.GarbageDischarge.WasteDischarge.StartLongDirection = LongitudeDirectionList.First();
                this.GarbageDischarge.WasteDischarge.StartLongitudeDeg = longDegree;
                this.GarbageDischarge.WasteDischarge.StartLongitudeMin = longMinutes;
                this.GarbageDischarge.WasteDischarge.EndLatDirection = LatitudeDirectionList.First();
                this.GarbageDischarge.WasteDischarge.EndLatitudeDeg = latDegree;
                this.GarbageDischarge.WasteDischarge.EndLatitudeMin = latMinutes;
                this.GarbageDischarge.WasteDischarge.EndLongDirection = LongitudeDirectionList.First();
                this.GarbageDischarge.WasteDischarge.EndLongitudeDeg = longDegree;
                this.GarbageDischarge.WasteDischarge.EndLongitudeMin = longMinutes;
                this.GarbageDischarge.WasteDischarge.Remarks = "Remarks";
                this.Items = new DocumentDetailCollectionViewModel();
            }
        }

        /// <summary>
        /// Fills the latitude and longitude direction lists before any entry is shown.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeDirection();
        }

        /// <summary>
        /// Chooses between loading a stored entry and creating a new one, based on the parameter.
        /// When the parameter is missing or has no MenuItem, nothing is set and the screen stays
        /// empty.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            this._param = parameter as EnvironmentalManagementParameter;

            if (this._param != null && this._param.MenuItem != null)
            {
                this._vesselId = this._param.MenuItem.Identifier;
                this.IsViewMode = this._param.IsViewMode;
                this.IsFromApprovePopup = this._param.IsForApprove;
                // Rebuilt on each refresh with this vessel's id, so any voyage selection from an
                // earlier refresh is dropped.
                this.VoyageLookupControl = new VoyageLookupControlViewModel(NavigationContext, true, false, this.SelectetalteFenChanged) { VesselId = this._vesselId };
                // Both ids present means a stored entry that is being viewed, edited or copied;
                // otherwise the screen adds a new entry.
                if (!string.IsNullOrWhiteSpace(this._vesselId) && !string.IsNullOrWhiteSpace(this._param.WasteDischargeId))
                {
                    // Copy takes precedence over view mode. For example, CopyDischarge true with
                    // IsViewMode true still gives "Copy …", and only a non-copy in view mode gives
                    // "View …".
                    this.Title = string.Format(this._param.CopyDischarge ? "Copy {0}" : this.IsViewMode ? "View {0}" : "Edit {0}", EnumsHelper.GetDescription<DischargeType>(DischargeType.Garbage));

                    // The previous token is released before a new one is created and handed to the
                    // load, so the load runs under a fresh token.
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    // The task is discarded, so Refresh returns before the entry has loaded; the
                    // busy counter covers the wait.
                    _ = this.FetchDataAsync(this._param.WasteDischargeId, this._vesselId, token);
                }
                else
                {
                    this.Title = string.Format("Add {0}", EnumsHelper.GetDescription<DischargeType>(DischargeType.Garbage));
                    // A new entry is built before attachments and loads start, because the crew
                    // lookup and the category request read its fields.
                    this.CreateNewGarbageDischargeDetail();
                    // A null discharge id means the attachment collection is not refreshed from
                    // the server.
                    InitialiseFileAttachments(this._vesselId, null, DischargeType.Garbage);
                    if (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null)
                    {
                        this.BindCrewLookUp();

                        this.ReleaseCurrentCancelationToken();
                        var token = this.CreateCurrentCancelationToken();
                        // These loads run at the same time. The category request uses the AtPort
                        // method set on the new entry, and the voyage lookup uses the current
                        // time. The header load is not given the token.
                        _ = Task.WhenAll(
                            this.GetVesselHeaderDetail(this._vesselId),
                            this.CheckIsDischargeAutoApproval(token),
                            this.GetElectronicLogbookLockDate(token),
                            this.SetLocationListAsync(token),
                            this.SetGarbageDischargeTypesAsync(this.GarbageDischarge.WasteDischarge.DischargeMethod, token),
                            this.GetVoyageDetailsAsync(DateTime.Now, token));
                    }
                }
            }
        }

        /// <inheritdoc/>
        public override void RaiseCommandChanges()
        {
            // The field is null until SaveCommand is first read; checking the field avoids
            // creating the command just to notify it.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <inheritdoc/>
        public override bool CanClose()
        {
            // Closing is refused while this view model, the detail or the WasteDischarge is busy,
            // and also when the detail or its WasteDischarge is null.
            return !IsBusy && this.GarbageDischarge != null && !this.GarbageDischarge.IsBusy && this.GarbageDischarge.WasteDischarge != null && !this.GarbageDischarge.WasteDischarge.IsBusy;
        }

        /// <inheritdoc/>
        protected override void OnIsBusyChanged()
        {
            // CanSave reads IsBusy, so each busy change has to re-evaluate the save command.
            base.OnIsBusyChanged();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Hands the copy to the WasteDischarge with true. It does nothing when no entry is
        /// present.
        /// </summary>
        private void CopyLatLong()
        {
            if (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null)
            {
                this.GarbageDischarge.WasteDischarge.CopyLatLongDetails(true);
            }
        }

        /// <summary>
        /// Asks the service whether discharges of this workflow are auto-approved. A cancelled call
        /// leaves IsAutoApproval at its previous value.
        /// </summary>
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                this.IsAutoApproval = await this.VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.Discharge, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads a stored entry. The lock date is awaited first because
        /// SetGarbageDischargeDetailAsync copies ElectronicLockDate into the new entry's
        /// MaxValidDate; running them together could leave that date empty.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            await this.GetElectronicLogbookLockDate(token);

            await Task.WhenAll(
            this.SetGarbageDischargeDetailAsync(dischargeId, token),
            this.GetVesselHeaderDetail(vesselId),
            this.SetLocationListAsync(token),
            this.CheckIsDischargeAutoApproval(token));

            // Attachments and the crew lookup need the loaded discharge id and certifier, so they
            // wait for the parallel batch. They are skipped when no entry could be built.
            if (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null)
            {
                this.InitialiseFileAttachments(this._vesselId, GarbageDischarge.WasteDischarge.DischargeId, DischargeType.Garbage);
                this.BindCrewLookUp();

                // A fresh token is taken for the category load, which needs the loaded discharge
                // method.
                this.ReleaseCurrentCancelationToken();
                var token2 = this.CreateCurrentCancelationToken();

                await this.SetGarbageDischargeTypesAsync(GarbageDischarge.WasteDischarge.DischargeMethod, token2);

                // Called directly with null arguments to load voyage details for the loaded start
                // date, the same work the start-date change event triggers.
                this.FetchVoyageDetails(null, null);
                // Called last, after all loaded values are in place on both the detail and its
                // WasteDischarge.
                this.GarbageDischarge.SetStartMarkDirty();
                this.GarbageDischarge.WasteDischarge.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Requests the voyage for the vessel on the given date and rebuilds VoyageDetails from the
        /// response.
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            VesselVoyageRequest request = new VesselVoyageRequest
            {
                SelectedDate = date,
                VesselId = this._vesselId
            };

            VesselVoyageResponse response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The old details are cleaned up even when the request was cancelled or returned null.
            // In that case VoyageDetails ends up null rather than stale.
            if (VoyageDetails != null)
            {
                this.VoyageDetails.Cleanup();
                this.VoyageDetails = null;
            }

            if (response != null)
            {
                VoyageDetails = new VesselVoyageResponseViewModel(response, this.NavigationContext, false);
            }
        }

        /// <summary>
        /// Serves both as the handler for the start-date change event and as a direct call; its
        /// arguments are ignored. It uses the entry's StartDate as the voyage date.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null)
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.GetCurrentCancellationToken();
                _ = this.GetVoyageDetailsAsync(this.GarbageDischarge.WasteDischarge.StartDate, token);
            }
        }

        /// <summary>
        /// Loads the location list. A cancelled call leaves the response null.
        /// </summary>
        private async Task SetLocationListAsync(CancellationToken token)
        {
            List<string> response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The existing list is emptied in place first. If the new response is null or empty,
            // bound views therefore see an empty list rather than the old entries.
            if (this.PreviousLocationList != null)
            {
                this.PreviousLocationList.Clear();
            }

            if (response != null && response.Any())
            {
                this.PreviousLocationList = new List<string>(response);
            }
        }

        /// <summary>
        /// Loads the stored discharge and wraps it in a new detail view model. A null response,
        /// including after a cancellation, falls back to a fresh entry.
        /// </summary>
        private async Task SetGarbageDischargeDetailAsync(string dischargeId, CancellationToken token)
        {
            this.AddIsBusy();
            GarbageDischargeDetail response = null;
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetGarbageDischargeDetail(dischargeId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null)
            {
                // A copy starts without the discharge volume.
                if (this._param.CopyDischarge)
                {
                    response.DischargeVolume = null;
                }

                // CopyDischarge is passed in two argument positions of the constructor, so a copy
                // and a plain edit build the detail differently.
                GarbageDischarge = new GarbageDischargeDetailViewModel(
                  this._param.CopyDischarge,
                  response,
                  this.NavigationContext,
                  false,
                  this._param.CopyDischarge);
                // These subscriptions match those in CreateNewGarbageDischargeDetail and are
                // removed in Cleanup.
                this.GarbageDischarge.SaveExecuted += this.GarbageDischargeSaveExecuted;
                this.GarbageDischarge.PropertyChanged += this.OnPropertyChange;
                if (this.GarbageDischarge.WasteDischarge != null)
                {
                    // Reads ElectronicLockDate, which FetchDataAsync has already loaded before
                    // this method runs.
                    this.GarbageDischarge.WasteDischarge.MaxValidDate = this.ElectronicLockDate;
                    this.GarbageDischarge.WasteDischarge.ValidEvent = "Cut Off";
                    this.GarbageDischarge.WasteDischarge.PropertyChanged += this.OnPropertyChange;
                    // A change to the start date reloads the voyage details for the new date.
                    this.GarbageDischarge.WasteDischarge.StartOnlyDateChange += this.FetchVoyageDetails;
                    // The receiver check always passes for garbage discharges.
                    this.GarbageDischarge.WasteDischarge.ValidateReceiver = () => true;
                    this.GarbageDischarge.WasteDischarge.DischargeTypeSelected = DischargeType.Garbage;
                    GarbageDischarge.EntId = EnumsHelper.GetKeyValue(DischargeTypeMaster.Category);
                    GarbageDischarge.WasteDischarge.EnhType = Convert.ToInt32(EnumsHelper.GetKeyValue(DischargeType.Garbage));
                }

                // Voyage ids are kept out of the detail's own handling here; the voyage lookup
                // below supplies the selection.
                GarbageDischarge.IsVoyIdApplicable = false;
                // Pre-selects the stored voyage. The lookup's callback then writes the id back
                // into VoyId.
                if (this.VoyageLookupControl != null && !string.IsNullOrWhiteSpace(response.VoyId))
                {
                    this.VoyageLookupControl.UpdateSelectionFromId(response.VoyId);
                }
            }
            else
            {
                this.CreateNewGarbageDischargeDetail();
            }
        }

        /// <summary>
        /// Builds an empty entry for adding: garbage type, the AtPort method, this vessel, and the
        /// current time as start date.
        /// </summary>
        private void CreateNewGarbageDischargeDetail()
        {
            DateTime current = DateTime.Now;
            this.GarbageDischarge = new GarbageDischargeDetailViewModel(base.NavigationContext, false);

            if (this.GarbageDischarge.WasteDischarge != null)
            {
                // Seconds and milliseconds are dropped. For example, 14:37:52.418 becomes 14:37:00
                // on the same day.
                this.GarbageDischarge.WasteDischarge.StartDate = new DateTime(current.Year, current.Month, current.Day, current.Hour, current.Minute, 0);
                this.GarbageDischarge.WasteDischarge.VesselId = this._vesselId;
                GarbageDischarge.EntId = EnumsHelper.GetKeyValue(DischargeTypeMaster.Category);
                GarbageDischarge.WasteDischarge.EnhType = Convert.ToInt32(EnumsHelper.GetKeyValue(DischargeType.Garbage));
                GarbageDischarge.WasteDischarge.DischargeTypeSelected = DischargeType.Garbage;
                GarbageDischarge.WasteDischarge.DischargeMethod = DischargeMethod.AtPort;
            }

            GarbageDischarge.IsVoyIdApplicable = false;
            // Called after the defaults are set, on both the detail and its WasteDischarge.
            this.GarbageDischarge.SetStartMarkDirty();
            if (this.GarbageDischarge.WasteDischarge != null)
            {
                this.GarbageDischarge.WasteDischarge.SetStartMarkDirty();
            }

            this.GarbageDischarge.SaveExecuted += this.GarbageDischargeSaveExecuted;
            this.GarbageDischarge.PropertyChanged += this.OnPropertyChange;

            if (this.GarbageDischarge.WasteDischarge != null)
            {
                this.GarbageDischarge.WasteDischarge.PropertyChanged += this.OnPropertyChange;
                this.GarbageDischarge.WasteDischarge.StartOnlyDateChange += this.FetchVoyageDetails;
                this.GarbageDischarge.WasteDischarge.ValidateReceiver = () => true;
            }

            // Marks the entry as created here, which SaveAsync and the change messages rely on.
            this._isEntityCreated = true;
        }

        /// <summary>
        /// Runs after the detail's save. Attachments upload only when the save reports true and the
        /// saved entity holds a discharge detail.
        /// </summary>
        private void GarbageDischargeSaveExecuted(object sender, EventArgs<bool> e)
        {
            // A false result, or a missing entity or detail, leaves the screen open and dirty.
            if (e.Data && this.GarbageDischarge != null && GarbageDischarge.Entity != null && GarbageDischarge.Entity.WasteDischargeDetail != null)
            {
                _ = this.UploadAttachments();
            }
        }

        /// <summary>
        /// Finishes a save. With attachments present it uploads them against the saved discharge
        /// id, and without them it finishes straight away; both paths broadcast and then call
        /// ClosingActions.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (this.Items != null && this.Items.Any())
            {
                // When attachments exist but the saved detail has no discharge id, nothing is
                // uploaded, sent or closed.
                if (!string.IsNullOrWhiteSpace(this.GarbageDischarge.Entity.WasteDischargeDetail.DischargeId))
                {
                    var response = false;
                    this.AddIsBusy();
                    try
                    {
                        response = await this.Items.UploadAttachments(this._vesselId, this.GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.VesselEnvironmentalInventoryGarbageLog);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    // A failed upload keeps the screen open and dirty. Nothing to upload, as
                    // when the attachments are unchanged, is no failure.
                    if (!response && this.Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
                    {
                        return;
                    }

                    // Dirty flags are cleared before the messages go out, and any remaining busy
                    // state is dropped.
                    this.ClearAllIsDirty();
                    this.ClearIsBusy();
                    // Add is reported for entries created here and for copies; anything else is
                    // reported as Update.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(this.GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.Garbage, this._isEntityCreated || this.IsCopyWaste() ? Common.Messaging.ChangeTypes.Add : Common.Messaging.ChangeTypes.Update));
                    // Sends a null string on the "EnvironmentAttachmentUploaded" token.
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    if (this._param != null && !string.IsNullOrWhiteSpace(this._param.ParentId))
                    {
                        // The parent id is used as the message token, so only a receiver
                        // registered for that parent gets the new discharge id.
                        Messenger.Default.Send(this.GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, this._param.ParentId);
                    }

                    this.ClosingActions();
                }
            }
            else
            {
                // No attachments to upload: the same clean-up and messages run without the upload,
                // apart from the attachment-uploaded message.
                this.ClearAllIsDirty();
                this.ClearIsBusy();
                if (this._param != null && !string.IsNullOrWhiteSpace(this._param.ParentId))
                {
                    Messenger.Default.Send(this.GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, this._param.ParentId);
                }

                Messenger.Default.Send(new DischargeEntityChangeMessage(this.GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.Garbage, this._isEntityCreated || this.IsCopyWaste() ? Common.Messaging.ChangeTypes.Add : Common.Messaging.ChangeTypes.Update));
                this.ClosingActions();
            }
        }

        /// <summary>
        /// True only when a parameter is present and it asks for a copy.
        /// </summary>
        private bool IsCopyWaste()
        {
            return this._param != null && this._param.CopyDischarge;
        }

        /// <summary>
        /// Copies, and entries whose WasteDischarge has no discharge id, get a prompt to start
        /// another entry with the same location and date; otherwise the screen closes.
        /// </summary>
        private void ClosingActions()
        {
            if ((this._param != null && this._param.CopyDischarge) || (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null && string.IsNullOrWhiteSpace(this.GarbageDischarge.WasteDischarge.DischargeId)))
            {
                DialogParameters input = new DialogParameters()
                {
                    Content = "Do you want to use the same Location and Date from the previous\nGarbage entry?\n\nSelect Yes to use the same Location and Date as the previous entry",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = this.NavigateToCopyOrClose,
                };
                this.VMService.DialogService.Confirm(input);
            }
            else
            {
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Only an explicit true opens a copy; false or null just closes the screen.
        /// </summary>
        private void NavigateToCopyOrClose(bool? shouldCopy)
        {
            if (Equals(shouldCopy, true))
            {
                // The new screen copies the saved discharge and falls back to the parameter's
                // discharge id when the saved detail is missing.
                var param = new EnvironmentalManagementParameter
                {
                    MenuItem = this._param.MenuItem,
                    VesselId = this._param.MenuItem.Identifier,
                    WasteDischargeId = this.GarbageDischarge != null && this.GarbageDischarge.WasteDischargeDetail != null ? this.GarbageDischarge.WasteDischargeDetail.DischargeId : this._param.WasteDischargeId,
                    CopyDischarge = true,
                };

                // The copy request goes out on "NavigateCopyToken" before this screen closes.
                Messenger.Default.Send(param, "NavigateCopyToken");
                this.CloseAfterSave();
            }
            else
            {
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Every property change on the detail or its WasteDischarge re-evaluates the save command.
        /// A "DischargeMethod" change from either source also resets the method-dependent fields.
        /// </summary>
        private void OnPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
            switch (e.PropertyName)
            {
                case "DischargeMethod":
                    this.OnDischargeMethodChanged();
                    break;
            }
        }

        /// <summary>
        /// Clears the category, volume and berth, then rebuilds the lists for the new method: port
        /// discharges get a description list and sea discharges lose their lists and area.
        /// </summary>
        private void OnDischargeMethodChanged()
        {
            // These three values depend on the method and are cleared on every method change.
            this.GarbageDischarge.CategoryId = null;
            this.GarbageDischarge.DischargeVolume = null;
            this.GarbageDischarge.BerthName = null;
            if (this.GarbageDischarge.WasteDischarge != null && this.GarbageDischarge.WasteDischarge.IsDischargeAtPort)
            {
                if (this.GarbageDischarge.DescriptionList != null)
                {
                    // The old list is cleared and, if missing, created. Both are then replaced by
                    // the list built below.
                    this.GarbageDischarge.DescriptionList.Clear();
                }

                if (this.GarbageDischarge.DescriptionList == null)
                {
                    this.GarbageDischarge.DescriptionList = new List<LookupViewModel>();
                }

                this.GarbageDischarge.IsDistanceNotValid = false;

                var descriptionList = new List<LookupViewModel>();
                // Uses the detail's own CategoryList, not this view model's, sorted by EncCode.
                foreach (var area in this.GarbageDischarge.CategoryList.OrderBy(x => x.EncCode))
                {
                    LookupViewModel item = new LookupViewModel(this.NavigationContext, false);
                    item.Identifier = area.EncId;
                    // An EncCode of "C1" with the description "Food" gives "C1 - Food"; an empty
                    // code gives "Food" with no separator.
                    item.Description = area.EncCode + (!string.IsNullOrWhiteSpace(area.EncCode) ? " - " : string.Empty) + area.EncDescription;
                    descriptionList.Add(item);
                }

                this.GarbageDischarge.DescriptionList = descriptionList;
            }

            if (this.GarbageDischarge.WasteDischarge != null && this.GarbageDischarge.WasteDischarge.IsDischargeAtSea)
            {
                // At sea, an existing distance from land is checked again through the detail's
                // alert.
                if (this.GarbageDischarge.DistanceFromNearestLand != null)
                {
                    this.GarbageDischarge.AlertDistanceValidation();
                }

                if (this.GarbageDischarge.TypeList != null)
                {
                    this.GarbageDischarge.TypeList.Clear();
                    this.GarbageDischarge.TypeList = null;
                }

                if (this.GarbageDischarge.DescriptionList != null)
                {
                    this.GarbageDischarge.DescriptionList.Clear();
                    this.GarbageDischarge.DescriptionList = null;
                }

                if (this.GarbageDischarge.AreaId != null)
                {
                    // The area selection is cleaned up before it is dropped, because sea
                    // discharges do not use it.
                    this.GarbageDischarge.AreaId.Cleanup();
                    this.GarbageDischarge.AreaId = null;
                }
            }
        }

        /// <summary>
        /// Refreshes the vessel header. The header view model is created once and reused, and only
        /// its vessel id changes between refreshes.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            this.VesselHeaderDetail.VesselId = vesselId;
            this.AddIsBusy();
            // Busy is removed whether or not the refresh throws.
            try
            {
                await this.VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Directions are fixed: latitude "N" or "S", longitude "E" or "W".
        /// </summary>
        private void InitialiseLatitudeLongitudeDirection()
        {
            this.LatitudeDirectionList = new List<string>()
            {
                "N",
                "S"
            };
            this.LongitudeDirectionList = new List<string>()
            {
                "E",
                "W"
            };
        }

        /// <summary>
        /// Builds the attachment collection on first use with permissions tied to view mode, and
        /// reloads it for stored entries that are not being copied.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (this.Items == null)
            {
                if (this._param != null)
                {
                    this.Items = new DocumentDetailCollectionViewModel(
                  this.NavigationContext,
                  new AttachmentParameters()
                  {
                      SourceId = this._param.CopyDischarge ? null : dischargeId,
                      VesselId = vesselId,
                      DocumentSubModule = SubModule.EnvironmentalDischargeLog,
                      Category = DocumentCategory.VesselEnvironmentalInventoryGarbageLog,
                      IsAuditLog = true,
                      CanAddFunc = this.CanUpdateAttachment,
                      CanDeleteFunc = this.CanUpdateAttachment,
                      CanEditFunc = this.CanUpdateAttachment,
                      EtxId = "GLAS00000080"
                  });
                    // Adding or removing attachments re-evaluates the save command, because
                    // CanSave checks for new or dirty items.
                    this.Items.OnDocumentCollectionChanged += this.RaiseCommandChanges;
                }
            }

            // New entries and copies skip the server refresh. Their collection starts with only
            // what the user adds.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !this._param.CopyDischarge)
            {
                this.Items.Refresh();
            }
        }

        /// <summary>
        /// Add, edit and delete of attachments are all allowed unless the screen is in view mode;
        /// the argument is ignored.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !this.IsViewMode;
        }

        /// <summary>
        /// Loads the lock date of the enabled garbage discharge logbook for this vessel. Without a
        /// vessel id nothing is requested.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(this._vesselId))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail
                {
                    VesselId = this._vesselId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Enabled),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.GarbageDischargeLog),
                };

                EnvironmentalLogbookDetail response = null;
                this.AddIsBusy();
                try
                {
                    // The request uses the current token read at call time rather than the token
                    // argument.
                    response = await this.VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A missing response or a null lock date leaves ElectronicLockDate and the message
                // unchanged.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    this.ElectronicLockDate = response.LogbookLockDate;
                    // The date is rendered with ToLongDateString, so its text follows the current
                    // culture's long date format.
                    this.CutOffDateMessage = $"The {EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.GarbageDischargeLog)} has been approved till {this.ElectronicLockDate.Value.ToLongDateString()}. No past dated entries can be added.";
                }

                // Applied here only to new entries; stored entries get the date when
                // SetGarbageDischargeDetailAsync builds them.
                if (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null && this.GarbageDischarge.IsNew)
                {
                    this.GarbageDischarge.WasteDischarge.MaxValidDate = this.ElectronicLockDate;
                    this.GarbageDischarge.WasteDischarge.ValidEvent = "Cut Off";
                }
            }
        }

        /// <summary>
        /// Loads garbage categories for the given discharge method into CategoryList.
        /// </summary>
        private async Task SetGarbageDischargeTypesAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            this.AddIsBusy();
            List<CategoriesDetail> response = null;
            try
            {
                EnvironmentCategoryRequest request = new EnvironmentCategoryRequest
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType> { EnvironmentCategoriesType.Garbage },
                    DischargeMethod = dischargeMethod,
                };
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The old list is emptied in place. A null or empty response leaves it empty rather
            // than showing the previous method's categories.
            if (CategoryList != null)
            {
                CategoryList.Clear();
            }

            if (response != null && response.Any())
            {
                var encCode = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.Garbage);
                // Keeps only rows whose EncCategory equals the garbage key value, even though the
                // request already asks for garbage.
                this.CategoryList = new List<CategoriesDetail>(response.Where(obj => obj.EncCategory == encCode).ToList());
            }
        }

        /// <summary>
        /// Builds a new crew lookup for this vessel. It is pre-selected with the entry's certifier
        /// when CertifiedBy is set, and empty otherwise.
        /// </summary>
        private void BindCrewLookUp()
        {
            BaseScrollItem<OnboardCrewSearchResponseViewModel> scrollItem = null;

            if (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null && !string.IsNullOrWhiteSpace(this.GarbageDischarge.WasteDischarge.CertifiedBy))
            {
                scrollItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(
                  new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse
                  {
                      CrewId = this.GarbageDischarge.WasteDischarge.CertifiedBy,
                      FirstName = this.GarbageDischarge.WasteDischarge.CertifiedByFirstName,
                      LastName = this.GarbageDischarge.WasteDischarge.CertifiedByLastName
                  },
                  this.NavigationContext));
            }

            // SelectedCrewChanged receives later selections and copies them into the entry.
            this.CrewLookup = new OnBoardCrewLookupControlViewModel(this.NavigationContext, scrollItem, this.SelectedCrewChanged, false);
            this.CrewLookup.VesselId = this._vesselId;
        }

        /// <summary>
        /// Copies the chosen crew member's id and names into the certifier fields; a null selection
        /// or null entity clears all three.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            if (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null && selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                this.GarbageDischarge.WasteDischarge.CertifiedBy = selectedCrewDetails.Entity.CrewId;
                this.GarbageDischarge.WasteDischarge.CertifiedByFirstName = selectedCrewDetails.Entity.FirstName;
                this.GarbageDischarge.WasteDischarge.CertifiedByLastName = selectedCrewDetails.Entity.LastName;
            }
            else if (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null)
            {
                this.GarbageDischarge.WasteDischarge.CertifiedBy = null;
                this.GarbageDischarge.WasteDischarge.CertifiedByFirstName = null;
                this.GarbageDischarge.WasteDischarge.CertifiedByLastName = null;
            }
        }

        /// <summary>
        /// Validates first; an invalid entry shows no dialog and is not saved. Port discharges with
        /// no attachment left after deletions ask for confirmation before the approval reminder.
        /// </summary>
        private void Save()
        {
            if (this.GarbageDischarge != null && this.GarbageDischarge.Validate())
            {
                if (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null && this.GarbageDischarge.WasteDischarge.IsDischargeAtPort && this.Items != null && !this.Items.Any(x => !x.IsDeleted))
                {
                    this.VMService.DialogService.Confirm(
                    "A discharge or service report is expected for this Event.\nSave without adding an attachment?",
                    confirmed =>
                    {
                        // The save continues only on an explicit true result from the attachment
                        // prompt. A false or null result leaves the entry unsaved.
                        if (confirmed != null && confirmed == true)
                        {
                            // Outside the approval popup the user also confirms the approval
                            // reminder. Inside it the save starts at once.
                            if (!this.IsFromApprovePopup)
                            {
                                DialogParameters input = new DialogParameters()
                                {
                                    OkButtonContent = "OK",
                                    CancelButtonContent = "Cancel",
                                    Content = "The event should be submitted for approval once complete.",
                                    Closed = (bool? validuser) =>
                                    {
                                        // Only OK, an explicit true, starts the save.
                                        if (validuser.HasValue && validuser.Value)
                                        {
                                            _ = this.SaveAsync();
                                        }
                                    }
                                };
                                this.VMService.DialogService.Confirm(input);
                            }
                            else
                            {
                                _ = this.SaveAsync();
                            }
                        }
                    });
                }
                else
                {
                    // Same reminder path as above for entries that need no attachment prompt, such
                    // as sea discharges or port discharges with an attachment.
                    if (!this.IsFromApprovePopup)
                    {
                        DialogParameters input = new DialogParameters()
                        {
                            OkButtonContent = "OK",
                            CancelButtonContent = "Cancel",
                            Content = "The event should be submitted for approval once complete.",
                            Closed = (bool? validuser) =>
                            {
                                if (validuser.HasValue && validuser.Value)
                                {
                                    _ = this.SaveAsync();
                                }
                            }
                        };
                        this.VMService.DialogService.Confirm(input);
                    }
                    else
                    {
                        _ = this.SaveAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Saves the entity when it was created here or is dirty; otherwise only the attachments
        /// are uploaded and the screen closes here.
        /// </summary>
        private async Task SaveAsync()
        {
            // Clearing the id makes a copy save as a separate record instead of overwriting the
            // source.
            if (this._param.CopyDischarge && this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null)
            {
                this.GarbageDischarge.WasteDischarge.DischargeId = null;
            }

            this.AddIsBusy();
            try
            {
                // After the entity save, UploadAttachments continues through the SaveExecuted
                // handler when the save reports success.
                if (this._isEntityCreated || (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null && (this.GarbageDischarge.IsDirty || this.GarbageDischarge.WasteDischarge.IsDirty)))
                {
                    await this.GarbageDischarge.Save();
                }
                else if (!this._isEntityCreated)
                {
                    if (this.Items != null && this.Items.Any())
                    {
                        // The result of this upload is not checked, so this branch closes the
                        // screen whatever the upload returns.
                        await this.Items.UploadAttachments(this._vesselId, this.GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.VesselEnvironmentalInventoryGarbageLog);
                    }

                    this.ClearAllIsDirty();
                    this.ClearIsBusy();
                    // _isEntityCreated is false on this branch, so the message always carries
                    // Update.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(this.GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.Garbage, this._isEntityCreated ? Common.Messaging.ChangeTypes.Add : Common.Messaging.ChangeTypes.Update));
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    if (this._param != null && !string.IsNullOrWhiteSpace(this._param.ParentId))
                    {
                        Messenger.Default.Send(this.GarbageDischarge.Entity.WasteDischargeDetail.DischargeId, this._param.ParentId);
                    }

                    this.CloseAfterSave();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Enabled when not busy and the navigation context exists and is dirty, or when any
        /// attachment is new or dirty, even while busy. For example, busy with a newly added
        /// attachment gives !(true) = false, then true from the attachments, so the result is true.
        /// </summary>
        private bool CanSave()
        {
            return !(this.IsBusy || this.NavigationContext == null || !this.NavigationContext.IsDirty) ||
                (this.Items != null && this.Items.Any(x => x.IsNew || x.IsDirty));
        }

        /// <summary>
        /// Clears dirty state on the detail, its WasteDischarge, each attachment and this view
        /// model, so CanSave turns false and closing raises no unsaved prompt.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (this.GarbageDischarge != null)
            {
                this.GarbageDischarge.ClearIsDirty();
                // WasteDischarge is dereferenced without its own null check here.
                this.GarbageDischarge.WasteDischarge.ClearIsDirty();
            }

            if (this.Items != null)
            {
                this.Items.ToList().ForEach(item => item.ClearIsDirty());
            }

            this.ClearIsDirty();
        }

        /// <summary>
        /// Opens the vessel location map at the start position and start date of the entry.
        /// </summary>
        private void NavigateVesselLoactionMapView()
        {
            string latitude = null;
            string longitude = null;
            if (this.GarbageDischarge != null && this.GarbageDischarge.WasteDischarge != null)
            {
                // Joins degrees, minutes and direction with commas. For example, 12, 45 and "N"
                // give "12,45,N"; a missing minutes value gives "12,,N"; no entry gives a null
                // latitude.
                latitude = (GarbageDischarge.WasteDischarge.StartLatitudeDeg.HasValue ? GarbageDischarge.WasteDischarge.StartLatitudeDeg.Value.ToString() : string.Empty) + "," + (GarbageDischarge.WasteDischarge.StartLatitudeMin.HasValue ? GarbageDischarge.WasteDischarge.StartLatitudeMin.Value.ToString() : string.Empty) + "," +
                (!string.IsNullOrWhiteSpace(GarbageDischarge.WasteDischarge.StartLatDirection) ? GarbageDischarge.WasteDischarge.StartLatDirection : string.Empty);

                longitude = (GarbageDischarge.WasteDischarge.StartLongitudeDeg.HasValue ? GarbageDischarge.WasteDischarge.StartLongitudeDeg.Value.ToString() : string.Empty) + "," + (GarbageDischarge.WasteDischarge.StartLongitudeMin.HasValue ? GarbageDischarge.WasteDischarge.StartLongitudeMin.Value.ToString() : string.Empty) + "," +
                (!string.IsNullOrWhiteSpace(GarbageDischarge.WasteDischarge.StartLongDirection) ? GarbageDischarge.WasteDischarge.StartLongDirection : string.Empty);
            }

            // FromDate is null when no entry is present.
            var param = new Dictionary<string, object> { { "VesselId", this._vesselId }, { "FromDate", this.GarbageDischarge?.WasteDischarge?.StartDate }, { "Latitude", latitude }, { "Longitude", longitude } };

            VMService.ModuleNavigationService.Common.NavigatToVesselLocationMapView(this.NavigationContext, param);
        }

        /// <summary>
        /// Writes the selected voyage id into the entry; a null selection or a blank id clears
        /// VoyId. It does nothing without an entry.
        /// </summary>
        private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
        {
            if (this.GarbageDischarge != null)
            {
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VoyageId))
                {
                    this.GarbageDischarge.VoyId = selectedItem.VoyageId;
                }
                else
                {
                    this.GarbageDischarge.VoyId = null;
                }
            }
        }

        /// <summary>
        /// Unhooks every handler this view model attached before cleaning up the child view models,
        /// so nothing holds this instance through their events.
        /// </summary>
        public override void Cleanup()
        {
            if (this._items != null)
            {
                // The backing field is used so the handler is removed from the exact collection it
                // was attached to.
                this._items.OnDocumentCollectionChanged -= this.RaiseCommandChanges;
                this._items.Cleanup();
                this._items = null;
            }

            if (this.LatitudeDirectionList != null)
            {
                this.LatitudeDirectionList.Clear();
                this.LatitudeDirectionList = null;
            }

            if (this.LongitudeDirectionList != null)
            {
                this.LongitudeDirectionList.Clear();
                this.LongitudeDirectionList = null;
            }

            if (this.CategoryList != null)
            {
                this.CategoryList.Clear();
                this.CategoryList = null;
            }

            if (this.GarbageDischarge != null)
            {
                this.GarbageDischarge.SaveExecuted -= this.GarbageDischargeSaveExecuted;
                this.GarbageDischarge.PropertyChanged -= this.OnPropertyChange;
                if (this.GarbageDischarge.WasteDischarge != null)
                {
                    this.GarbageDischarge.WasteDischarge.PropertyChanged -= this.OnPropertyChange;
                    this.GarbageDischarge.WasteDischarge.StartOnlyDateChange -= this.FetchVoyageDetails;
                    // Dropping the receiver delegate releases the closure set on load or create.
                    this.GarbageDischarge.WasteDischarge.ValidateReceiver = null;
                }

                this.GarbageDischarge.Cleanup();
                this.GarbageDischarge = null;
            }

            if (this.CrewLookup != null)
            {
                this.CrewLookup.Cleanup();
                this.CrewLookup = null;
            }

            if (this.VoyageDetails != null)
            {
                this.VoyageDetails.Cleanup();
                this.VoyageDetails = null;
            }

            if (this.VesselHeaderDetail != null)
            {
                this.VesselHeaderDetail.Cleanup();
                this.VesselHeaderDetail = null;
            }

            // The command fields are reset, so reading the properties again would create new
            // commands.
            this._saveCommand = null;
            this._navigateVesselLoactionMapViewCommand = null;
            base.Cleanup();
        }
    }
}
