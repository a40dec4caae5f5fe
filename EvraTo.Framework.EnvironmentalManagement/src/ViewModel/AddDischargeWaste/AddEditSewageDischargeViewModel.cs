/*
 * Drives the screen for adding, editing or copying a vessel's sewage discharge record. Refresh
 * reads the navigation parameter. With both a vessel id and a discharge id it loads the existing
 * record through FetchDataAsync; otherwise it builds a new record stamped with the current minute.
 * In both paths it hooks handlers onto the SewageDischargeDetailViewModel and its WasteDischarge:
 * method changes reset visibility flags and quantities, start-date changes reload voyage details,
 * and any property change re-evaluates the save command. Save confirms unless the screen was
 * opened from the approval popup, then saves the record; SewageDischargeSaveExecuted uploads
 * attachments, broadcasts a DischargeEntityChangeMessage and closes, and Cleanup unhooks every
 * handler and releases child view models.
 */
#region Using Directives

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

#endregion

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// AddEditSewageDischargeViewModel
    /// </summary>
    public class AddEditSewageDischargeViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// True only while SetSewageDetailAsync wires a loaded record. SewageDischargeMethodChange
        /// checks it so the loaded DischargeQuantity and InitialVolume survive the first visibility
        /// pass instead of being nulled.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Parameter from the last Refresh. SetSewageDetailAsync, InitialiseFileAttachments,
        /// SaveAsync and IsCopyWaste read its CopyDischarge flag to tell a copy from an edit.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        /// <summary>
        /// Set by CreateNewSewageDetail. SaveAsync then saves even when nothing is dirty, and the
        /// change message sent after upload reports Added instead of Updated.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// Taken from the menu item identifier in Refresh. It is passed on to the header, the
        /// voyage request, the attachment collection, the crew lookup and the new record.
        /// </summary>
        private string _vesselId;
        private bool _isFromApprovePopup;
        private bool _isAutoApproval;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private List<string> _longitudeDirectionList;
        private List<string> _latitudeDirectionList;
        /// <summary>
        /// Keyed by the enum value, with its description as the display text. BindLookUps fills it
        /// with exactly two entries.
        /// </summary>
        private Dictionary<DischargeWasteType, string> _sewageTypeList;
        private SewageDischargeDetailViewModel _sewageDischarge;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private DocumentDetailCollectionViewModel _items;
        /// <summary>
        /// Backs IsQtyVisible. The detail view model is given a delegate that returns this value,
        /// so it reads the current visibility each time it calls that delegate rather than a copy
        /// taken at wiring.
        /// </summary>
        private bool _isQtyVisible;
        /// <summary>
        /// Backs IsReceiverVisible, which WasteDischarge reads through its ValidateReceiver
        /// delegate at call time.
        /// </summary>
        private bool _isReceiverVisible;
        /// <summary>
        /// Set to true only by Refresh when an existing record is opened without copying; Add and
        /// Copy leave it false.
        /// </summary>
        private bool _isEditMode;
        #endregion

        #region Properties

        /// <summary>
        /// Copied from the parameter's IsForApprove. When true, Save skips the confirmation dialog
        /// and calls SaveAsync directly.
        /// </summary>
        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }
        /// <summary>
        /// Filled asynchronously by CheckIsDischargeAutoApproval from the DischargeApproval
        /// workflow check, after Refresh starts the load.
        /// </summary>
        public bool IsAutoApproval
        {
            get { return _isAutoApproval; }
            set { Set(() => IsAutoApproval, ref _isAutoApproval, value); }
        }

        /// <summary>
        /// Gets or sets the vessel header detail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(nameof(VesselHeaderDetail), ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Gets or sets the voyage details
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get => _voyageDetails;
            set => Set(nameof(VoyageDetails), ref _voyageDetails, value);
        }

        /// <summary>
        /// List of the longituted direction
        /// </summary>
        public List<String> LongitudeDirectionList
        {
            get
            {
                return _longitudeDirectionList;
            }
            set
            {
                this.Set(ref _longitudeDirectionList, value);
            }
        }

        /// <summary>
        /// List of the latitude direction
        /// </summary>
        public List<String> LatitudeDirectionList
        {
            get
            {
                return _latitudeDirectionList;
            }
            set
            {
                this.Set(ref _latitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Gets or sets the sewage type list
        /// </summary>
        public Dictionary<DischargeWasteType, string> SewageTypeList
        {
            get => _sewageTypeList;
            set => Set(nameof(SewageTypeList), ref _sewageTypeList, value);
        }

        /// <summary>
        /// Gets or sets the sewage detail
        /// </summary>
        public SewageDischargeDetailViewModel SewageDischarge
        {
            get => _sewageDischarge;
            set => Set(nameof(SewageDischarge), ref _sewageDischarge, value);
        }

        /// <summary>
        /// Gets or sets the crew lookup
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get => _crewLookup;
            set => Set(nameof(CrewLookup), ref _crewLookup, value);
        }

        /// <summary>
        /// Gets or sets the document detail collections
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get => _items;
            set => Set(nameof(Items), ref _items, value);
        }

        /// <summary>
        /// Gets or sets the value to check whether Disc qty is visible or not
        /// </summary>
        public bool IsQtyVisible
        {
            get => _isQtyVisible;
            set => Set(nameof(IsQtyVisible), ref _isQtyVisible, value);
        }

        /// <summary>
        /// Gets or sets the value to check whether receiver is visible or not
        /// </summary>
        public bool IsReceiverVisible
        {
            get => _isReceiverVisible;
            set => Set(nameof(IsReceiverVisible), ref _isReceiverVisible, value);
        }

        /// <summary>
        /// Computed with no backing field, so SewageDischargeMethodChange raises its change
        /// notification by hand. It is true for a record that is not new, or for any discharge at
        /// port. Example: a new record at sea gives false, so the type stays editable.
        /// </summary>
        public bool IsSewageTypeReadOnly
        {
            get
            {
                return (SewageDischarge != null && !SewageDischarge.IsNew) ||
                    (SewageDischarge != null && SewageDischarge.WasteDischarge != null && SewageDischarge.WasteDischarge.IsDischargeAtPort);
            }
        }

        public bool IsEditMode
        {
            get { return _isEditMode; }
            set { Set(() => IsEditMode, ref _isEditMode, value); }
        }
        #endregion

        #region ICommands

        private RelayCommand _copyLatLongCommand;
        /// <summary>
        /// Created on first access and bound to CopyLatLong, with no can-execute check.
        /// </summary>
        public RelayCommand CopyLatLongCommand => _copyLatLongCommand ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong));

        private RelayCommand _saveCommand;
        /// <summary>
        /// Created on first access with CanSave as its guard. RaiseCommandChanges refreshes it only
        /// once it exists.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region Constructors

        /// <summary>
        /// Passes an empty title, an empty module string and an empty icon to the base. Outside
        /// design mode nothing else happens here; the lookups come from Initialise and the record
        /// from Refresh.
        /// </summary>
        public AddEditSewageDischargeViewModel() : base(string.Empty, string.Empty, new ResourceIcon(""))
        {
            var startLatitudeDeg = 12;
            var startLatitudeMin = 45;
            var startLongitudeDeg = 21;
            var startLongitudeMin = 54;

            // Designer-only sample data. It fills the lookups and a record whose end position
            // reuses the start degrees and minutes with opposite direction letters.
            if (this.IsInDesignMode)
            {
                BindLookUps();
                this.SewageDischarge = new SewageDischargeDetailViewModel(NavigationContext);
                this.SewageDischarge.WasteDischarge.DischargeMethod = DischargeMethod.OWS;
                this.SewageDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                this.SewageDischarge.WasteDischarge.StartLatDirection = "N";
                this.SewageDischarge.WasteDischarge.StartLatitudeDeg = startLatitudeDeg;
                this.SewageDischarge.WasteDischarge.StartLatitudeMin = startLatitudeMin;
                this.SewageDischarge.WasteDischarge.StartLongDirection = "E";
                this.SewageDischarge.WasteDischarge.StartLongitudeDeg = startLongitudeDeg;
                this.SewageDischarge.WasteDischarge.StartLongitudeMin = startLongitudeMin;
                this.SewageDischarge.WasteDischarge.EndLatDirection = "S";
                this.SewageDischarge.WasteDischarge.EndLatitudeDeg = startLatitudeDeg;
                this.SewageDischarge.WasteDischarge.EndLatitudeMin = startLatitudeMin;
                this.SewageDischarge.WasteDischarge.EndLongDirection = "W";
                this.SewageDischarge.WasteDischarge.EndLongitudeDeg = startLongitudeDeg;
                this.SewageDischarge.WasteDischarge.EndLongitudeMin = startLongitudeMin;
                this.SewageDischarge.WasteDischarge.Remarks = "Remarks";
                this.SewageDischarge.OverBoardMethod = true;
                this.SewageDischarge.InitialVolume = 50.00m;
                this.SewageDischarge.DischargeQuantity = 10.00m;
                this.SewageDischarge.SewageType = DischargeWasteType.ProvisionalReceiver;
                this.Items = new DocumentDetailCollectionViewModel();
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Method to Initialise all the control initial value into
        /// </summary>
        protected override void Initialise()
        {
            // Builds only the fixed direction and sewage-type lookups; the record itself is loaded
            // or created in Refresh.
            BindLookUps();
        }

        /// <summary>
        /// On refresh 
        /// </summary>
        /// <param name="parameter">MenuItemParameter</param>
        protected override void Refresh(object parameter)
        {
            // Any parameter of another type casts to null, so Refresh then does nothing and leaves
            // the previous state in place.
            _param = parameter as EnvironmentalManagementParameter;

            if (_param != null && _param.MenuItem != null)
            {
                IsFromApprovePopup = _param.IsForApprove;
                _vesselId = _param.MenuItem.Identifier;
                // The edit or copy branch needs both ids to be non-blank. Example: vessel "V1"
                // with a blank discharge id takes the Add branch.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    // Example: when CopyDischarge is true the title becomes "Copy " followed by
                    // the sewage discharge description.
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : "Edit {0}", EnumsHelper.GetDescription(DischargeType.SewageDischarge));

                    // Replaces the current cancellation token before loading; the new token is
                    // shared by every call inside FetchDataAsync.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // Not awaited, so Refresh returns while the load runs. FetchDataAsync handles
                    // its own cancellation and busy count.
                    var task = FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                    // Only a plain edit sets edit mode, and it is set at once rather than after
                    // the load finishes. A copy behaves like an Add here.
                    if (!_param.CopyDischarge)
                    {
                        IsEditMode = true;
                    }
                }
                else
                {
                    Title = string.Format("Add {0}", EnumsHelper.GetDescription(DischargeType.SewageDischarge));
                    // The record is created first because the attachment setup, crew lookup and
                    // voyage request below all read from it. The null discharge id means no
                    // existing documents are refreshed.
                    CreateNewSewageDetail();
                    InitialiseFileAttachments(_vesselId, null, DischargeType.SewageDischarge);

                    if (SewageDischarge != null && SewageDischarge.WasteDischarge != null)
                    {
                        BindCrewLookUp();
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        // Runs the three requests in parallel without awaiting them. The voyage
                        // lookup uses the start date CreateNewSewageDetail just set.
                        Task task = Task.WhenAll(GetVoyageDetailsAsync(SewageDischarge.WasteDischarge.StartDate, token),
                            GetVesselHeaderDetail(_vesselId), CheckIsDischargeAutoApproval(token));
                    }
                }
            }
        }

        /// <summary>
        /// Raises the command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The save command exists only after the view first reads SaveCommand, so the refresh
            // is skipped before that.
            if (_saveCommand != null) _saveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns> True if windows can close else false</returns>
        public override bool CanClose()
        {
            // Closing is blocked while this view model, the detail or its WasteDischarge is busy.
            // It is also blocked while either of those objects is null, for example before Refresh
            // has produced a record.
            return (!IsBusy &&
                SewageDischarge != null && !SewageDischarge.IsBusy && SewageDischarge.WasteDischarge != null && !SewageDischarge.WasteDischarge.IsBusy);
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            // Re-queries the commands each time the busy state changes.
            RaiseCommandChanges();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Required to perform the Copy lat long operation
        /// </summary>
        private void CopyLatLong()
        {
            // Delegates to WasteDischarge with false as its argument; it does nothing while no
            // record exists.
            if (SewageDischarge != null && SewageDischarge.WasteDischarge != null)
                SewageDischarge.WasteDischarge.CopyLatLongDetails(false);
        }

        /// <summary>
        /// Checks whether the Sewage event is Auto approval
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <returns></returns>
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            // The busy count is removed in finally, so it returns to its previous value on
            // success, cancellation or any other exception. Exceptions other than cancellation
            // still propagate to the caller.
            AddIsBusy();
            try
            {
                IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.DischargeApproval, token);
            }
            catch (OperationCanceledException) { /*Cancelling the asynchronous task*/ }
            finally { RemoveIsBusy(); }
        }


        /// <summary>
        /// Asynchronously fetches the event data
        /// </summary>
        /// <param name="token">The cancellation token</param>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Record, header and auto-approval load in parallel. Attachments, crew lookup and
                // voyage details wait for them because they need the loaded DischargeId,
                // CertifiedBy and StartDate.
                await Task.WhenAll(SetSewageDetailAsync(dischargeId, token), GetVesselHeaderDetail(vesselId), CheckIsDischargeAutoApproval(token));
                if (SewageDischarge != null && SewageDischarge.WasteDischarge != null)
                {
                    //Initialise file attachment
                    InitialiseFileAttachments(_vesselId, SewageDischarge.WasteDischarge.DischargeId, DischargeType.SewageDischarge);

                    BindCrewLookUp();
                    // Reuses the start-date event handler with a null sender and null arguments to
                    // load voyage details for the loaded start date.
                    FetchVoyageDetails(null, null);
                }
            }
            catch (OperationCanceledException) { /*Cancelling the asynchronous task*/ }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Gets the details of voyage and ETA based on selected date and vessel id
        /// </summary>
        /// <param name="date"> Date</param>
        /// <param name="token">The cancellation token</param>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            var request = new VesselVoyageRequest()
            {
                SelectedDate = date,
                VesselId = _vesselId
            };
            // Stays null if the request is cancelled. The old voyage view model is still cleaned
            // up below, so the header then shows no voyage.
            VesselVoyageResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException) { /*Cancelling the asynchronous task*/ }
            finally { RemoveIsBusy(); }

            // The previous voyage view model is cleaned up before being replaced on every call,
            // including calls where the new response is null.
            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            if (response != null)
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
        }

        /// <summary>
        /// Fetch the voyage details event
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event types</param>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            // Handles WasteDischarge.StartOnlyDateChange and is also called directly once
            // FetchDataAsync has loaded a record.
            if (SewageDischarge != null && SewageDischarge.WasteDischarge != null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // Fire-and-forget; GetVoyageDetailsAsync manages its own busy count and
                // cancellation.
                Task task = GetVoyageDetailsAsync(SewageDischarge.WasteDischarge.StartDate, token);
            }
        }

        /// <summary>
        /// To get the vessel header details
        /// </summary>
        /// <param name="vesselId"></param>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // Created once and reused. Later calls only change VesselId and refresh the same
            // instance.
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Asynchronously fetches the sewage type details
        /// </summary>
        /// <param name="sewageDetailId">Selected sewage detail id</param>
        /// <param name="token">The cancellation token</param>
        private async Task SetSewageDetailAsync(string sewageDetailId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                var response = await VMService.DataService.VesselServiceCoreAPI.GetSewageDischargeDetail(sewageDetailId, token);
                if (response != null)
                {
                    // A copy starts with no initial volume and a zero discharge volume. SaveAsync
                    // later clears the DischargeId so the copy is saved without the source's id.
                    if (_param.CopyDischarge)
                    {
                        response.InitialVolume = null;
                        response.DischargeVolume = decimal.Zero;
                    }

                    // Stays true through the handler wiring and the explicit
                    // SewageDischargeMethodChange call below, so the loaded quantities are not
                    // cleared.
                    _isInitialLoad = true;
                    SewageDischarge = new SewageDischargeDetailViewModel(_param.CopyDischarge, response, NavigationContext);
                    SewageDischarge.SaveExecuted += SewageDischargeSaveExecuted;

                    SewageDischarge.PropertyChanged += OnPropertyChange;

                    // The same wiring is repeated in CreateNewSewageDetail; both paths must hook
                    // the same handlers because Cleanup detaches them from whichever record is
                    // current.
                    SewageDischarge.ValidateDischargeQuantity = () => IsQtyVisible;
                    SewageDischarge.OnSewageDischargeMethodChanged += SewageDischargeMethodChange;

                    if (SewageDischarge.WasteDischarge != null)
                    {
                        SewageDischarge.WasteDischarge.ValidateReceiver = () => IsReceiverVisible;

                        SewageDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;

                        // A change to the start date reloads the voyage details for the new date.
                        SewageDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                        SewageDischarge.WasteDischarge.OnSewageDischargeMethodChanged += SewageDischargeMethodChange;
                    }
                    // Called once by hand to set the visibility flags for the loaded method,
                    // because the handlers fire only on later changes.
                    SewageDischargeMethodChange();
                    _isInitialLoad = false;
                }
                else
                {
                    // A null response falls back to a blank new record. That sets
                    // _isEntityCreated, so a later save is reported as Added.
                    CreateNewSewageDetail();
                }
            }
            catch (OperationCanceledException) { /*Cancelling the asynchronous task*/ }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// To handle the sewage discharge method change
        /// </summary>
        private void SewageDischargeMethodChange()
        {
            // IsSewageTypeReadOnly depends on the discharge location, which may just have changed.
            RaisePropertyChanged(() => IsSewageTypeReadOnly);

            // Both flags are reset first and then set per location. Example: at sea with the
            // holding-tank method, quantity is visible and receiver hidden; at port, both are
            // visible.
            IsQtyVisible = false;
            IsReceiverVisible = false;

            if (SewageDischarge != null && SewageDischarge.WasteDischarge != null)
            {
                if (SewageDischarge.WasteDischarge.IsDischargeAtSea)
                {
                    IsQtyVisible = SewageDischarge.IsHoldingTankMethod;
                }
                else if (SewageDischarge.WasteDischarge.IsDischargeAtPort)
                {
                    // At port the type is forced to ProvisionalReceiver, so both comparisons just
                    // below are always true at that point.
                    SewageDischarge.SewageType = DischargeWasteType.ProvisionalReceiver;
                    IsQtyVisible = SewageDischarge.SewageType == DischargeWasteType.ProvisionalReceiver;
                    IsReceiverVisible = SewageDischarge.SewageType == DischargeWasteType.ProvisionalReceiver;
                }
            }

            // Outside the initial load, every method change clears the entered quantities, so the
            // user re-enters them for the new method.
            if (!_isInitialLoad)
            {
                SewageDischarge.DischargeQuantity = null;
                SewageDischarge.InitialVolume = null;
            }
        }

        /// <summary>
        /// Starts to add a new discharge details
        /// </summary>
        private void CreateNewSewageDetail()
        {
            // Seconds are dropped from the start time. Example: 14:37:52.8 becomes 14:37:00.
            DateTime dt = DateTime.Now;
            SewageDischarge = new SewageDischargeDetailViewModel(NavigationContext, false);
            this.SewageDischarge.OverBoardMethod = true;
            this.SewageDischarge.SewageType = DischargeWasteType.SewageTrappingTank;
            SewageDischarge.WasteDischarge.StartDate = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
            SewageDischarge.WasteDischarge.VesselId = _vesselId;
            SewageDischarge.SetStartMarkDirty();
            if (SewageDischarge.WasteDischarge != null)
                SewageDischarge.WasteDischarge.SetStartMarkDirty();

            // Unlike the load path, SewageDischargeMethodChange is not called here, so both
            // visibility flags keep their current values until the method first changes.
            SewageDischarge.ValidateDischargeQuantity = () => IsQtyVisible;

            SewageDischarge.SaveExecuted += SewageDischargeSaveExecuted;
            SewageDischarge.OnSewageDischargeMethodChanged += SewageDischargeMethodChange;
            if (SewageDischarge.WasteDischarge != null)
            {
                SewageDischarge.WasteDischarge.ValidateReceiver = () => IsReceiverVisible;
                SewageDischarge.PropertyChanged += OnPropertyChange;

                SewageDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;
                SewageDischarge.WasteDischarge.OnSewageDischargeMethodChanged += SewageDischargeMethodChange;
                SewageDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
            }

            // Marks the record as created on this screen, which forces a save in SaveAsync and an
            // Added change type in the message.
            _isEntityCreated = true;
        }

        /// <summary>
        /// Triggered when the save is completed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event args</param>
        private void SewageDischargeSaveExecuted(object sender, EventArgs<bool> e)
        {
            // e.Data carries the save result. Attachments upload only after a successful save that
            // produced a WasteDischargeDetail; otherwise the screen stays open.
            if (e.Data && SewageDischarge != null && SewageDischarge.Entity != null && SewageDischarge.Entity.WasteDischargeDetail != null)
            {
                // Fire-and-forget; UploadAttachments clears the dirty state and closes the screen
                // itself.
                Task task = UploadAttachments();
            }
        }

        /// <summary>
        /// To upload attachments to the discharge
        /// </summary>
        private async Task UploadAttachments()
        {
            // With no attachments, the dirty flags are cleared, only the change message is sent
            // and the screen closes.
            if (Items != null && Items.Any())
            {
                // A blank DischargeId leaves the screen open with nothing sent.
                if (!string.IsNullOrWhiteSpace(SewageDischarge.Entity.WasteDischargeDetail.DischargeId))
                {
                    // Points the collection at the saved id, which for a new or copied record
                    // differs from the one the collection was created with.
                    Items.Parameters.SourceId = SewageDischarge.Entity.WasteDischargeDetail.DischargeId;
                    var request = false;
                    AddIsBusy();
                    try { request = await Items.UploadAttachments(_vesselId, SewageDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.SewageDischarge); }
                    catch (OperationCanceledException) {/*Cancelling the asynchronous task*/ }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A failed upload keeps the screen open and dirty. Nothing to upload, as
                    // when the attachments are unchanged, is no failure.
                    if (!request && Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
                    {
                        // Example: the upload returns false, but every item already has a DatId
                        // and none is dirty, so execution goes on and the screen closes.
                        return;
                    }

                    // Dirty flags and the busy count are cleared before the messages go out and
                    // the screen closes.
                    ClearAllIsDirty();
                    ClearIsBusy();
                    // Added when the record was created here or copied, Updated otherwise.
                    // Example: saving a copy of an existing discharge reports Added.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(SewageDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.SewageDischarge, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Added : ChangeTypes.Updated));
                    // Sends a null string under the "EnvironmentAttachmentUploaded" token to
                    // signal that attachments were uploaded.
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");

                    CloseAfterSave();
                }
            }
            else
            {
                ClearAllIsDirty();
                ClearIsBusy();
                Messenger.Default.Send(new DischargeEntityChangeMessage(SewageDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.SewageDischarge, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Added : ChangeTypes.Updated));

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Checks whether it is a copy discharge
        /// </summary>
        /// <returns>Whether it is a copy</returns>
        private bool IsCopyWaste()
        {
            // Null-safe, so it returns false before any parameter has arrived.
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// Triggered when the model properties change
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event args</param>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Hooked to both the detail and its WasteDischarge, so any edit on either one
            // re-evaluates the save command.
            RaiseCommandChanges();
            switch (e.PropertyName)
            {
                // nameof yields only "DischargeMethod", so a property with that name raised by
                // either source object enters this case.
                case nameof(SewageDischarge.WasteDischarge.DischargeMethod):
                    SewageDischarge.InitialVolume = null;
                    SewageDischarge.DischargeQuantity = null;
                    // The OWS method sets the nullable OverBoardMethod to true; any other method
                    // sets it to null.
                    SewageDischarge.OverBoardMethod = SewageDischarge.WasteDischarge.DischargeMethod == DischargeMethod.OWS ? true : null;
                    break;
            }
        }
        /// <summary>
        /// Method to Initialise all the Look Up Values
        /// </summary>
        private void BindLookUps()
        {
            // Direction letters and the two allowed sewage types shown in the view's lookups.
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
            SewageTypeList = new Dictionary<DischargeWasteType, string>()
            {
                { DischargeWasteType.SewageTrappingTank, EnumsHelper.GetDescription(DischargeWasteType.SewageTrappingTank) },
                { DischargeWasteType.ProvisionalReceiver, EnumsHelper.GetDescription(DischargeWasteType.ProvisionalReceiver) }
            };
        }

        /// <summary>
        /// To bind the Crew
        /// </summary>
        private void BindCrewLookUp()
        {
            // Stays null when there is no CertifiedBy, so the lookup opens with nothing selected.
            BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew = null;

            if (SewageDischarge != null && SewageDischarge.WasteDischarge != null && !string.IsNullOrWhiteSpace(SewageDischarge.WasteDischarge.CertifiedBy))
            {
                selectedCrew = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(
                    new OnboardCrewSearchResponse
                    {
                        CrewId = SewageDischarge.WasteDischarge.CertifiedBy,
                        FirstName = SewageDischarge.WasteDischarge.CertifiedByFirstName,
                        LastName = SewageDischarge.WasteDischarge.CertifiedByLastName
                    }, NavigationContext));
            }

            // Rebuilt each time it is bound. SelectedCrewChanged writes the selection back into
            // WasteDischarge.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, selectedCrew, SelectedCrewChanged, false);
            CrewLookup.VesselId = _vesselId;
        }

        /// <summary>
        /// To handle the crew change
        /// </summary>
        /// <param name="selectedCrewDetails">Crew details</param>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            // A cleared selection, or one without an entity, sets all three certifier fields to
            // null.
            if (SewageDischarge != null && SewageDischarge.WasteDischarge != null && selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                SewageDischarge.WasteDischarge.CertifiedBy = selectedCrewDetails.Entity.CrewId;
                SewageDischarge.WasteDischarge.CertifiedByFirstName = selectedCrewDetails.Entity.FirstName;
                SewageDischarge.WasteDischarge.CertifiedByLastName = selectedCrewDetails.Entity.LastName;
            }
            else if (SewageDischarge != null && SewageDischarge.WasteDischarge != null)
            {
                SewageDischarge.WasteDischarge.CertifiedBy = null;
                SewageDischarge.WasteDischarge.CertifiedByFirstName = null;
                SewageDischarge.WasteDischarge.CertifiedByLastName = null;
            }
        }

        /// <summary>
        /// Initializes the file attachments
        /// </summary>
        /// <param name="vesselId">Vessel id</param>
        /// <param name="dischargeId">Event id</param>
        /// <param name="type">Event type</param>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            // Created once, and only after a parameter exists; later calls only refresh the
            // existing collection.
            if (Items == null && _param != null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    IsAuditLog = true,
                    DocumentSubModule = SubModule.EnvironmentalFormSewage,
                    Category = DocumentCategory.SewageDischarge,
                    EtxId = "GLAS00000081"
                });
                // Adding or removing a document re-evaluates the save command.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // Existing documents are loaded only when a stored discharge is edited, never for an
            // Add or a Copy.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
                Items.Refresh();
        }

        /// <summary>
        /// Saves the Adding / Editing of the file
        /// </summary>
        private void Save()
        {
            // Nothing happens unless the record passes its own validation.
            if (SewageDischarge != null && SewageDischarge.Validate())
            {
                if (!IsFromApprovePopup)
                {
                    // The save runs only if the dialog returns true; Cancel or a null result
                    // leaves the screen unchanged.
                    var configs = new DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = (validuser) =>
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                Task task = SaveAsync();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(configs);
                }
                else
                {
                    Task task = SaveAsync();
                }
            }
        }

        /// <summary>
        /// Asynchronously saves the sewage discharge
        /// </summary>
        /// <returns></returns>
        private async Task SaveAsync()
        {
            // Clearing the id makes the copy save without the source record's id.
            if (_param.CopyDischarge && SewageDischarge != null && SewageDischarge.WasteDischarge != null)
            {
                SewageDischarge.WasteDischarge.DischargeId = null;
            }
            AddIsBusy();
            try
            {
                // Saves the record when it was created here or either object is dirty. Otherwise
                // only attachments changed, and the branch below uploads them and closes directly.
                if (_isEntityCreated || (SewageDischarge != null && SewageDischarge.WasteDischarge != null && (SewageDischarge.IsDirty || SewageDischarge.WasteDischarge.IsDirty)))
                {
                    await SewageDischarge.Save();
                }
                else if (!_isEntityCreated)
                {
                    if (Items != null && Items.Any())
                    {
                        // Unlike UploadAttachments, this path does not check the upload result
                        // before closing.
                        await Items.UploadAttachments(_vesselId, SewageDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.SewageDischarge);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    Messenger.Default.Send(new DischargeEntityChangeMessage(SewageDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.SewageDischarge, _isEntityCreated ? ChangeTypes.Added : ChangeTypes.Updated));
                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException) { /*Cancelling the asynchronous task*/ }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // Depends only on the navigation context's dirty state, so the button stays disabled
            // until something is edited.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Clears all is dirty
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (SewageDischarge != null)
            {
                SewageDischarge.ClearIsDirty();
                // WasteDischarge is assumed non-null whenever SewageDischarge exists, as it is
                // after both the load and the create paths.
                SewageDischarge.WasteDischarge.ClearIsDirty();
            }
            if (Items != null && Items.Any())
            {
                // Iterates over a snapshot list while clearing each item's dirty flag.
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            ClearIsDirty();
        }
        #endregion

        #region IDisposable
        /// <summary>
        ///Handle clean-up for this instance
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                // Unsubscribes before cleaning up so the collection no longer calls back into this
                // view model.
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
            if (SewageTypeList != null)
            {
                SewageTypeList.Clear();
                SewageTypeList = null;
            }
            if (SewageDischarge != null)
            {
                // Every handler and delegate hooked in SetSewageDetailAsync or
                // CreateNewSewageDetail is detached before the detail is cleaned up.
                SewageDischarge.SaveExecuted -= SewageDischargeSaveExecuted;

                SewageDischarge.PropertyChanged -= OnPropertyChange;

                SewageDischarge.WasteDischarge.PropertyChanged -= OnPropertyChange;

                SewageDischarge.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                SewageDischarge.WasteDischarge.OnSewageDischargeMethodChanged -= SewageDischargeMethodChange;
                SewageDischarge.WasteDischarge.ValidateReceiver = null;
                SewageDischarge.OnSewageDischargeMethodChanged -= SewageDischargeMethodChange;
                SewageDischarge.Cleanup();
                SewageDischarge = null;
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
            // Drops the cached command, so any later access to SaveCommand would build a new one.
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
