/*
 * Runs a screen that adds, edits or views one equipment maintenance log entry for a vessel and
 * links it to a single maintenance work-history record. RefreshAsync reads the navigation
 * parameter and loads five things at once: the vessel header, the logbook lock date, the equipment
 * list, the linked history and the locations. It then either loads the stored entry or creates a
 * new detail view model, and finally loads voyage details for the entry's start date and sets up
 * attachments. Saving validates, optionally asks for confirmation and asks the server whether the
 * history record is already mapped elsewhere. It then either calls the detail's own save, whose
 * SaveExecuted event leads to UploadAttachments, or uploads attachments directly; both paths clear
 * dirty state, broadcast the change and close the screen. Detail event handlers are attached
 * wherever a detail view model is created and are detached again in Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste
{
    public class AddEquipmentMaintenanceLogViewModel : BaseNavigationViewModel
    {

        #region Private Member/Fields

        /// <summary>
        /// Parameter from the last RefreshAsync call. The save and messaging code reads its
        /// WasteDischargeId, ParentId and MenuItem, so a save is only meaningful after a refresh
        /// with an EnvironmentalManagementParameter.
        /// </summary>
        private EnvironmentalManagementParameter _parameter;

        /// <summary>
        /// Vessel id and linked work-history id, copied from the parameter in RefreshAsync and used
        /// as keys in the service requests below.
        /// </summary>
        private string _vesselId, _pwhId;

        /// <summary>
        /// When true, SaveDetails skips the confirmation dialog and goes straight to SaveAsync.
        /// </summary>
        private bool _isFromApprovePopup;

        /// <summary>
        /// View mode also makes attachments read-only, because CanUpdateAttachment returns its
        /// negation for add, edit and delete.
        /// </summary>
        private bool _isViewMode, _isInEditMode;

        /// <summary>
        /// Set only when GetElectronicLogbookLockDate receives a lock date; otherwise it keeps its
        /// previous value.
        /// </summary>
        private string _cutOffDateMessage;

        /// <summary>
        /// Latest approved logbook date, passed to the detail view model's MaxValidDate when the
        /// detail is created or loaded.
        /// </summary>
        private DateTime? _electronicLockDate;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private VesselVoyageResponseViewModel _voyageDetails;

        private EquipmentMaintenanceLogDetailViewModel _equipmentMaintenanceDetail;

        /// <summary>
        /// Replaced with a new empty list at the start of every GetEquipmentList call, so after a
        /// refresh it is non-null even if the service call is cancelled or returns nothing.
        /// </summary>
        private List<EquipmentContainingODSDetailResponse> _equipmentList;

        /// <summary>
        /// The selected item's ComponentId is copied into the detail's PtrId by the property
        /// setter.
        /// </summary>
        private EquipmentContainingODSDetailResponse _selectedEquipment;

        /// <summary>
        /// The single linked work-history record. Its WorkOrderHistoryId must be non-blank for
        /// SaveDetails to proceed, and it is written into the detail's PwhId.
        /// </summary>
        private WorkHistoryResponseViewModel _maintenanceHistoryDetail;

        /// <summary>
        /// Attachment collection for the entry. It is created once by InitialiseFileAttachments,
        /// and its change event re-evaluates the commands.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;

        private List<string> _latitudeDirectionList, _longitudeDirectionList, _previousLocationList;

        /// <summary>
        /// Commands are built lazily by their property getters. RaiseCommandChanges null-checks the
        /// backing fields so that notifying does not force creation.
        /// </summary>
        private RelayCommand _copyLatLongCommand, _saveCommand, _navigateDimensionsAndCapabilitiesCommand,
            _navigateToJobViewCommand, _navigateDoneDateCommand, _mapHistoryCommand, _unmapHistoryCommand;

        #endregion Private Member/Fields

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether the property is from approve popup.
        /// </summary>
        /// <value>
        /// <c>true</c> if [is from approve popup]; otherwise, <c>false</c>.
        /// </value>
        public bool IsFromApprovePopup
        {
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
        /// Gets or sets a value indicating whether the is view Mode is true.
        /// </summary>
        /// <value>
        ///   <c>true</c> To is view Mode; otherwise, <c>false</c>.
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

        /// <summary>
        /// Gets or sets a value indicating whether the is in edit Mode is true.
        /// </summary>
        /// <value>
        ///   <c>true</c> To is in edit Mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }

        /// <summary>
        /// Gets or sets the cut off date message.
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
        /// Gets or sets the lock date.
        /// </summary>
        /// <value>
        /// The lock date.
        /// </value>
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
        /// Gets or sets the model for Vessel Header detail DTO.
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
        /// Gets or sets the model for Voyage detail DTO.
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
        /// Gets or sets the model for Equpment Maintenance log detail DTO.
        /// </summary>
        public EquipmentMaintenanceLogDetailViewModel EquipmentMaintenanceDetail
        {
            get
            {
                return _equipmentMaintenanceDetail;
            }
            set
            {
                Set(() => EquipmentMaintenanceDetail, ref _equipmentMaintenanceDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the equipment list.
        /// </summary>
        /// <value>
        /// The equipment list.
        /// </value>
        public List<EquipmentContainingODSDetailResponse> EquipmentList
        {
            get
            {
                return _equipmentList;
            }
            set
            {
                Set(() => EquipmentList, ref _equipmentList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected equipment.
        /// </summary>
        /// <value>
        /// The selected equipment.
        /// </value>
        public EquipmentContainingODSDetailResponse SelectedEquipment
        {
            get
            {
                return _selectedEquipment;
            }
            set
            {
                // Set returns true only when the value actually changed. Only then, for a non-null
                // value and an existing detail, is PtrId updated and command state re-evaluated; a
                // null value leaves PtrId as it was.
                if (Set(() => SelectedEquipment, ref _selectedEquipment, value) && value != null && EquipmentMaintenanceDetail != null)
                {
                    EquipmentMaintenanceDetail.PtrId = value.ComponentId;
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the model for Maintenance history detail DTO.
        /// </summary>
        public WorkHistoryResponseViewModel MaintenanceHistoryDetail
        {
            get
            {
                return _maintenanceHistoryDetail;
            }
            set
            {
                Set(() => MaintenanceHistoryDetail, ref _maintenanceHistoryDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the item list.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return _items;
            }

            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Gets or sets the latitudeDirection list.
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get
            {
                return _latitudeDirectionList;
            }
            set
            {
                Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Gets or sets the list of longitude direction.
        /// </summary>
        /// <value>
        /// The longitude direction list.
        /// </value>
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
        /// Gets or sets the previous Location List.
        /// </summary>
        public List<string> PreviousLocationList
        {
            get
            {
                return _previousLocationList;
            }

            set
            {
                Set(() => PreviousLocationList, ref _previousLocationList, value);
            }
        }

        /// <summary>
        /// Gets the copy latitude longitude command.
        /// </summary>
        public RelayCommand CopyLatLongCommand
        {
            get
            {
                // No CanExecute is given; CopyLatLong itself does nothing when no detail exists.
                return _copyLatLongCommand ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong));
            }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Enablement comes from CanSaveDetails. It is refreshed through
                // RaiseCommandChanges, which runs on detail property changes, equipment selection
                // and attachment collection changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDetails, CanSaveDetails));
            }
        }

        /// <summary>
        /// Gets the command to navigate Dimensions and Capabilities of Vessel.
        /// </summary>
        public RelayCommand NavigateDimensionsAndCapabilitiesCommand
        {
            get
            {
                return _navigateDimensionsAndCapabilitiesCommand ?? (_navigateDimensionsAndCapabilitiesCommand = new RelayCommand(NavigateDimensionsAndCapabilities));
            }
        }
        /// <summary>
        /// Gets the command to navigate Job View.
        /// </summary>
        public RelayCommand NavigateToJobViewCommand
        {
            get
            {
                return _navigateToJobViewCommand ?? (_navigateToJobViewCommand = new RelayCommand(NavigateToJobView));
            }
        }

        /// <summary>
        /// Gets the command to navigate Done Date.
        /// </summary>
        public RelayCommand NavigateDoneDateCommand
        {
            get
            {
                return _navigateDoneDateCommand ?? (_navigateDoneDateCommand = new RelayCommand(NavigateDoneDate));
            }
        }

        /// <summary>
        /// Gets the command to map maintenance history.
        /// </summary>
        public RelayCommand MapHistoryCommand
        {
            get
            {
                return _mapHistoryCommand ?? (_mapHistoryCommand = new RelayCommand(MapHistory));
            }
        }

        /// <summary>
        /// Gets the command to unmap maintenance history.
        /// </summary>
        public RelayCommand UnMapHistoryCommand
        {
            get
            {
                // CanUnmapHistory is re-queried when MapMaintenanceHistory raises
                // CanExecuteChanged after a link arrives.
                return _unmapHistoryCommand ?? (_unmapHistoryCommand = new RelayCommand(UnMapHistory, CanUnmapHistory));
            }
        }

        #endregion Public properties

        #region Constructors

        /// <summary>
        /// The token is this instance's ID plus a fixed suffix. MapHistory passes the same ID as
        /// ParentId to the link-work-order screen, so the history list sent back under that token
        /// reaches MapMaintenanceHistory.
        /// </summary>
        public AddEquipmentMaintenanceLogViewModel() : base("Add Equipment Maintenance Log")
        {
            Messenger.Default.Register<List<WorkHistoryResponseViewModel>>(this, base.ID + "LinkWO", MapMaintenanceHistory);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Refresh this instance.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter or one of another type leaves the screen exactly as it was.
            if (parameter != null && parameter is EnvironmentalManagementParameter)
            {
                _parameter = parameter as EnvironmentalManagementParameter;

                IsViewMode = _parameter.IsViewMode;
                IsInEditMode = _parameter.IsEditMode;
                _vesselId = _parameter.MenuItem.Identifier;
                _pwhId = _parameter.PwhId;
                IsFromApprovePopup = _parameter.IsForApprove;

                // Cancels calls still pending from an earlier refresh before a fresh token is
                // created for this one.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // These five loads run concurrently and must all finish here, because the code
                // below reads ElectronicLockDate and EquipmentList when it builds or loads the
                // detail. The header load does not take the token.
                await Task.WhenAll(GetVesselHeaderDetail(_vesselId), GetElectronicLogbookLockDate(token), GetEquipmentList(token), GetMaintenanceHistoryDetail(token), SetLocationListAsync(token));

                // Edit and view modes load the stored entry by WasteDischargeId; the title uses
                // the description of DischargeType.EquipmentMaintenance with a "View" or "Edit"
                // prefix.
                if (IsInEditMode || IsViewMode)
                {
                    Title = string.Format(IsViewMode ? "View {0}" : "Edit {0}", EnumsHelper.GetDescription(DischargeType.EquipmentMaintenance));
                    await GetEquipmentMaintenanceLogDetail(_parameter.WasteDischargeId, token);
                }
                else
                {
                    Title = string.Format("Add {0}", EnumsHelper.GetDescription(DischargeType.EquipmentMaintenance));
                    // A new entry is marked IsNew, so CheckPwhIdMappingExists always saves it
                    // through the detail's own Save, which later raises SaveExecuted.
                    EquipmentMaintenanceDetail = new EquipmentMaintenanceLogDetailViewModel(NavigationContext, false)
                    { IsNew = true, MaxValidDate = ElectronicLockDate, VesselId = _vesselId };
                    EquipmentMaintenanceDetail.PropertyChanged += EquipmentMaintenanceDetail_PropertyChanged;
                    EquipmentMaintenanceDetail.StartOnlyDateChange += FetchVoyageDetails;
                    EquipmentMaintenanceDetail.SaveExecuted += EquipmentMaintenanceDetail_SaveExecuted;

                    // Preselects equipment when the caller supplied a component id. For example,
                    // ComponentId "X" selects the first EquipmentList item whose ComponentId is
                    // "X", or null if none matches. Because the detail already exists, a match is
                    // also copied into PtrId by the setter.
                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ComponentId) && EquipmentList != null)
                    {
                        SelectedEquipment = EquipmentList.Where(x => x.ComponentId == _parameter.ComponentId).FirstOrDefault();
                    }

                    EquipmentMaintenanceDetail.SetStartMarkDirty();
                }

                // Voyage lookup uses the entry's FromDate when set, otherwise the current local
                // time, so a new entry without a start date shows the present voyage.
                await GetVoyageDetailsAsync((EquipmentMaintenanceDetail != null && EquipmentMaintenanceDetail.FromDate != null) ? EquipmentMaintenanceDetail.FromDate.Value : DateTime.Now, token);

                // Runs after the detail is in place. When WasteDischargeId is blank, as for a new
                // entry, InitialiseFileAttachments skips the refresh of stored attachments.
                InitialiseFileAttachments(_vesselId, _parameter.WasteDischargeId, DischargeType.EquipmentMaintenance);
            }
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Builds the hemisphere lookups and registers the equipment validation rule used later by
        /// Validate in SaveDetails.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeTransferMethodLookups();
            AddValidation();
        }

        #endregion Protected Methods

        #region Public Override Methods

        /// <summary>
        /// Closing is never blocked by this screen.
        /// </summary>
        public override bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Only commands that have already been created are notified. Save's enablement depends on
        /// busy state, dirty state and attachments, so it must be re-queried whenever any of these
        /// changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_navigateDimensionsAndCapabilitiesCommand != null)
            {
                _navigateDimensionsAndCapabilitiesCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion Public Override Methods

        #region Button Commands

        /// <summary>
        /// Passes true to the detail's CopyLatLongDetails; the copying itself is done by the detail
        /// view model.
        /// </summary>
        private void CopyLatLong()
        {
            if (EquipmentMaintenanceDetail != null)
            {
                EquipmentMaintenanceDetail.CopyLatLongDetails(true);
            }
        }

        /// <summary>
        /// Unmapping is allowed only when a linked record with a non-blank WorkOrderHistoryId
        /// exists.
        /// </summary>
        private bool CanUnmapHistory()
        {
            return MaintenanceHistoryDetail != null && !string.IsNullOrWhiteSpace(MaintenanceHistoryDetail.WorkOrderHistoryId);
        }

        /// <summary>
        /// Replaces the link with an empty view model rather than null, and clears the detail's
        /// PwhId so both agree. SaveDetails then rejects saving until another history record is
        /// mapped.
        /// </summary>
        private void UnMapHistory()
        {
            MaintenanceHistoryDetail = new WorkHistoryResponseViewModel(NavigationContext, false);
            EquipmentMaintenanceDetail.PwhId = null;
        }

        /// <summary>
        /// Both dates are cut to midnight before the link screen opens. For example, FromDate 10
        /// March 14:30 becomes 10 March 00:00, and with no ToDate the range ends six months later
        /// on 10 September 00:00. With no FromDate, the range starts today.
        /// </summary>
        private void MapHistory()
        {
            CommonViewNavigationParameter navigationParameter = new CommonViewNavigationParameter()
            {
                ComponentId = SelectedEquipment != null ? SelectedEquipment.ComponentId : null,
                SelectedVessel = _parameter.MenuItem,
                ParentId = ID,
                FromDate = EquipmentMaintenanceDetail.FromDate != null ? new DateTime(EquipmentMaintenanceDetail.FromDate.Value.Year, EquipmentMaintenanceDetail.FromDate.Value.Month, EquipmentMaintenanceDetail.FromDate.Value.Day) : DateTime.Today.Date
            };
            navigationParameter.ToDate = EquipmentMaintenanceDetail.ToDate != null ? new DateTime(EquipmentMaintenanceDetail.ToDate.Value.Year, EquipmentMaintenanceDetail.ToDate.Value.Month, EquipmentMaintenanceDetail.ToDate.Value.Day)
                : navigationParameter.FromDate.Value.AddMonths(6);

            base.VMService.ModuleNavigationService.Common
                .NavigateLinkWorkOrderHistoryNavigationView(NavigationContext, navigationParameter);
        }

        #endregion Button Commands

        #region Event Handlers

        /// <summary>
        /// Raised by the detail after its save. Only a successful save (Data true) that produced an
        /// Entity starts the attachment upload, and that upload also closes the screen; the
        /// returned task is not awaited.
        /// </summary>
        private void EquipmentMaintenanceDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs.Data && EquipmentMaintenanceDetail != null && EquipmentMaintenanceDetail.Entity != null)
            {
                _ = UploadAttachments();
            }
        }

        /// <summary>
        /// Fetch the voyage details using details
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void FetchVoyageDetails(object sender, System.EventArgs eventArgs)
        {
            // Nothing happens without a start date. Otherwise the current token is released before
            // one is obtained for the new voyage request, so an earlier voyage lookup is
            // cancelled.
            if (EquipmentMaintenanceDetail != null && EquipmentMaintenanceDetail.FromDate != null)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                _ = GetVoyageDetailsAsync(EquipmentMaintenanceDetail.FromDate.Value, token);
            }
        }

        /// <summary>
        /// Any change on the detail re-evaluates the commands; this is how Save becomes enabled
        /// once edits make the context dirty.
        /// </summary>
        private void EquipmentMaintenanceDetail_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Uploads the attachments of the saved entry and closes the screen.
        /// </summary>
        private async Task UploadAttachments()
        {
            // There are three outcomes. With attachments and a discharge id, it uploads, then
            // clears state, closes, notifies the parent and broadcasts the change. With
            // attachments but no discharge id, it skips the upload and the broadcast and only
            // notifies the parent and closes. Without attachments, it notifies the parent,
            // broadcasts and closes.
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(EquipmentMaintenanceDetail.Entity.DischargeId))
                {
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        // Cancellation is swallowed and the busy count is released in finally, so
                        // the screen still closes after a cancelled upload.
                        response = await Items.UploadAttachments(_vesselId, EquipmentMaintenanceDetail.Entity.DischargeId, DocumentCategory.EquipmentMaintenanceLog);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();

                    // The parent screen, identified by ParentId as the messenger token, receives
                    // the saved DischargeId.
                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                    {
                        Messenger.Default.Send<string>(EquipmentMaintenanceDetail.Entity.DischargeId, _parameter.ParentId);
                    }

                    // The change type is Created when the screen was opened without a
                    // WasteDischargeId, that is for a new entry, and Updated otherwise.
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(EquipmentMaintenanceDetail.Entity.DischargeId, DischargeType.EquipmentMaintenance, string.IsNullOrWhiteSpace(_parameter.WasteDischargeId) ? ChangeTypes.Created : ChangeTypes.Updated));
                }
                else
                {
                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                    {
                        Messenger.Default.Send<string>(EquipmentMaintenanceDetail.Entity.DischargeId, _parameter.ParentId);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }
            else
            {
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                {
                    Messenger.Default.Send<string>(EquipmentMaintenanceDetail.Entity.DischargeId, _parameter.ParentId);
                }
                ClearAllIsDirty();
                ClearIsBusy();
                Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(EquipmentMaintenanceDetail.Entity.DischargeId, DischargeType.EquipmentMaintenance,
                    string.IsNullOrWhiteSpace(_parameter.WasteDischargeId) ? ChangeTypes.Created : ChangeTypes.Updated));
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Clears the dirty flags of every attachment, the detail and this view model, which turns
        /// off the NavigationContext part of CanSaveDetails.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }

            if (EquipmentMaintenanceDetail != null)
            {
                EquipmentMaintenanceDetail.ClearIsDirty();
            }
            ClearIsDirty();

        }

        /// <summary>
        /// Fixed hemisphere letters; GetEquipmentMaintenanceLogDetail trims stored directions so
        /// they match these entries.
        /// </summary>
        private void InitialiseLatitudeLongitudeTransferMethodLookups()
        {
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        /// <summary>
        /// Sets the Location List from the API.
        /// </summary>
        private async Task SetLocationListAsync(CancellationToken token)
        {
            // If the call is cancelled, response stays null and the code below treats it as an
            // empty result.
            List<string> response = null;

            AddIsBusy();

            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The existing list is emptied in place first. An empty or missing response therefore
            // leaves the list empty instead of showing the previous locations.
            if (PreviousLocationList != null)
            {
                PreviousLocationList.Clear();
            }

            if (response != null && response.Any())
            {
                // A new list instance is assigned so that Set sees a changed reference and raises
                // the property change.
                PreviousLocationList = new List<string>(response);
            }
        }

        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            // The collection is created only once per instance, and the handler is attached with
            // it, so repeated refreshes do not attach it again.
            if (Items == null)
            {
                // Add, edit and delete all use CanUpdateAttachment. SourceId is the discharge id
                // from the first refresh, because the collection is never rebuilt while Items is
                // non-null.
                Items = new DocumentDetailCollectionViewModel(base.NavigationContext, new AttachmentParameters
                {
                    SourceId = dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.EnvMgrDocument,
                    IsAuditLog = true,
                    Category = DocumentCategory.EquipmentMaintenanceLog,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    CanEditFunc = CanUpdateAttachment,
                    IsLinkButtonVisible = true,
                    EtxId = "GLAS00000082"
                });
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }
            // Stored attachments exist only for a saved entry, so a blank discharge id skips the
            // refresh.
            if (!string.IsNullOrWhiteSpace(dischargeId))
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Determines whether this instance [can update attachment] the specified arg.
        /// </summary>
        /// <param name="arg">The arg.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can update attachment] the specified arg; otherwise, <c>false</c>.
        /// </returns>
        private bool CanUpdateAttachment(object arg)
        {
            // Reads IsViewMode each time it is called, so the current mode decides whether
            // attachments can be changed.
            return !IsViewMode;
        }

        #endregion Private Methods

        #region Validation

        /// <summary>
        /// An empty string means valid. Validate in SaveDetails includes this rule, so saving fails
        /// while no equipment is selected.
        /// </summary>
        private void AddValidation()
        {
            AddPropertyValidation(() => SelectedEquipment, () =>
            {
                return SelectedEquipment == null ? "Equipment cannot be blank." : string.Empty;
            });

        }

        #endregion Validation

        #region Get Details

        /// <summary>
        /// Gets the Equipment List for the vessel Id.
        /// </summary>
        private async Task GetEquipmentList(CancellationToken cancelToken)
        {
            // The busy count is raised before the request, and the matching RemoveIsBusy in
            // finally runs on success, cancellation or any other exception.
            AddIsBusy();

            EquipmentContainingODSDetailRequest request = new EquipmentContainingODSDetailRequest
            {
                VesselId = _vesselId
            };
            // Assigned before the call so that a cancelled or empty response still leaves a usable
            // empty list for the later FirstOrDefault lookups.
            EquipmentList = new List<EquipmentContainingODSDetailResponse>();

            try
            {
                List<EquipmentContainingODSDetailResponse> response = await base.VMService.DataService.VesselEnvManService.GetEquipmentContainingODSDetail(request, cancelToken);

                if (response != null && response.Any())
                {
                    EquipmentList.AddRange(response);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the maintenance history details.
        /// </summary>
        private async Task GetMaintenanceHistoryDetail(CancellationToken cancelToken)
        {
            // Skipped when no history id was passed, leaving MaintenanceHistoryDetail as it is. A
            // null service response produces an empty view model, so SaveDetails later reports the
            // missing history.
            if (!string.IsNullOrWhiteSpace(_pwhId))
            {
                AddIsBusy();

                WorkHistoryResponse response = null;

                try
                {
                    response = await base.VMService.DataService.VesselPMSService.GetWorkOrderHistoryDetailById(_pwhId, _vesselId, cancelToken);

                    if (response != null)
                    {
                        MaintenanceHistoryDetail = new WorkHistoryResponseViewModel(response, NavigationContext, false);
                    }
                    else
                    {
                        MaintenanceHistoryDetail = new WorkHistoryResponseViewModel(NavigationContext);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Gets the equipment maintenance log detail for the discharge Id.
        /// </summary>
        /// <param name="dischargeId"></param>
        private async Task GetEquipmentMaintenanceLogDetail(string dischargeId, CancellationToken cancelToken)
        {
            // A blank discharge id leaves EquipmentMaintenanceDetail untouched, so on a first
            // refresh it stays null; RefreshAsync's voyage lookup handles that case.
            if (!string.IsNullOrWhiteSpace(dischargeId))
            {
                AddIsBusy();

                EquipmentMaintenanceLogDetail response = null;

                try
                {
                    response = await base.VMService.DataService.VesselEnvManService.GetEquipmentMaintenanceLogDetail(dischargeId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves response null and falls into the branch that creates an
                // empty detail.
                if (response != null)
                {
                    // Direction codes are trimmed so that a padded value such as "N " matches the
                    // "N" entry in LatitudeDirectionList.
                    if (response.EndLatDirection != null) response.EndLatDirection = response.EndLatDirection.Trim();
                    if (response.EndLongDirection != null) response.EndLongDirection = response.EndLongDirection.Trim();
                    if (response.StartLatDirection != null) response.StartLatDirection = response.StartLatDirection.Trim();
                    if (response.StartLongDirection != null) response.StartLongDirection = response.StartLongDirection.Trim();

                    EquipmentMaintenanceDetail = new EquipmentMaintenanceLogDetailViewModel(response, NavigationContext, false);

                    // EquipmentList is already filled because GetEquipmentList finished in the
                    // earlier Task.WhenAll. A PtrId that matches no item leaves the selection
                    // null, which fails validation on save.
                    SelectedEquipment = EquipmentList.Where(x => x.ComponentId == response.PtrId).FirstOrDefault();
                }
                else
                {
                    EquipmentMaintenanceDetail = new EquipmentMaintenanceLogDetailViewModel(NavigationContext, false);
                }

                // Same handlers as the new-entry path in RefreshAsync. Cleanup detaches them, so
                // every detail created in this view model is wired in one of these two places.
                EquipmentMaintenanceDetail.PropertyChanged += EquipmentMaintenanceDetail_PropertyChanged;
                EquipmentMaintenanceDetail.StartOnlyDateChange += FetchVoyageDetails;
                EquipmentMaintenanceDetail.MaxValidDate = ElectronicLockDate;
                EquipmentMaintenanceDetail.SaveExecuted += EquipmentMaintenanceDetail_SaveExecuted;
                EquipmentMaintenanceDetail.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Gets and sets Vessel Header Detail.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused across refreshes; only its vessel
            // id changes before each RefreshDetail.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            RemoveIsBusy();
        }

        /// <summary>
        /// Gets the electronic logbook lock date.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            // Without a vessel id, neither the lock date nor the cut-off message is touched.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The request asks for the lock date of the approved ODS logbook of the given
                // annexure type for this vessel, with each code taken from EnumsHelper key values.
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail()
                {
                    VesselId = _vesselId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved),
                    EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.Annexure_I_Oil),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSLogbook)
                };

                EnvironmentalLogbookDetail response = null;

                AddIsBusy();
                try
                {
                    response = await base.VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // The date and message are set only when a lock date comes back. ToLongDateString
                // formats the date with the current culture.
                if (response != null && response.LogbookLockDate != null)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ODSLogbook), ElectronicLockDate.Value.ToLongDateString());
                }
            }
        }

        /// <summary>
        /// Gets and sets the voyage details for passed date.
        /// </summary>
        /// <param name="date"></param>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            // Request is the vessel plus the chosen date; the returned voyage drives the header's
            // voyage display.
            VesselVoyageRequest request = new VesselVoyageRequest
            {
                SelectedDate = date,
                VesselId = _vesselId
            };

            VesselVoyageResponse response = null;

            AddIsBusy();
            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The previous voyage view model is cleaned up and cleared even when the new call
            // returns nothing, so voyage data from another date is not kept.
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

        private void NavigateVessel()
        {
            // Navigation happens only when the header has loaded a vessel with both a name and an
            // id.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                base.VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.VesselDetail.Id);
            }
        }

        #endregion Get Details

        #region Save Details

        /// <summary>
        /// Save the Environmental Manager Log details
        /// </summary>
        private void SaveDetails()
        {
            // The detail is validated on its own first, and Validate() runs before the && test, so
            // both sets of errors are produced even when the detail is already invalid.
            bool valid = EquipmentMaintenanceDetail.Validate();
            valid = Validate() && valid;

            // A linked history record with an id is required; the alert is shown in addition to
            // any field errors.
            if (MaintenanceHistoryDetail == null || string.IsNullOrWhiteSpace(MaintenanceHistoryDetail.WorkOrderHistoryId))
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, "Maintenance history details required.");
                valid = false;
            }

            if (valid)
            {
                if (MaintenanceHistoryDetail != null && EquipmentMaintenanceDetail != null)
                {
                    // The detail receives the history id before saving, so PwhId matches the
                    // record checked in CheckPwhIdMappingExists.
                    EquipmentMaintenanceDetail.PwhId = MaintenanceHistoryDetail.WorkOrderHistoryId;
                }

                if (!IsFromApprovePopup)
                {
                    DialogParameters confirmDialogParameters = new DialogParameters()
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = (validuser) =>
                        {
                            // Closed receives an object; only a non-null true continues, so Cancel
                            // or a dismissed dialog saves nothing.
                            if (validuser != null && (bool)validuser)
                            { 
                                _ = SaveAsync();
                            }
                        }
                    };
                    base.VMService.DialogService.Confirm(confirmDialogParameters);
                }
                else
                {
                    _ = SaveAsync();
                }
            }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private async Task SaveAsync()
        {
            await CheckPwhIdMappingExists();
        }

        /// <summary>
        /// Checks the PWH Id mapping exist.
        /// </summary>
        private async Task CheckPwhIdMappingExists()
        {
            // DischargeId is blank for a new entry; together with the vessel and history ids it
            // forms the request for the server's mapping check.
            MaintenanceLogMappedHistoryRequest request = new MaintenanceLogMappedHistoryRequest()
            {
                DischargeId = _parameter.WasteDischargeId,
                VesselId = _vesselId,
                WorkOrderHistoryId = MaintenanceHistoryDetail.WorkOrderHistoryId
            };

            bool response = false;

            AddIsBusy();
            try
            {
                // Uses the current token instead of creating a new one. If cancelled, response
                // stays false and the save continues.
                response = await base.VMService.DataService.VesselPMSService.CheckWorkOrderHistoryMappedAgainstODS(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // True means the history record is already mapped to another event; the alert is shown
            // and the screen stays open with nothing saved.
            if (response)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, "Maintenance history details already mapped to another event.");
            }
            else
            {
                AddIsBusy();
                try
                {
                    if (EquipmentMaintenanceDetail != null)
                    {
                        // A full save is needed for a new entry or any dirty state. The detail's
                        // Save raises SaveExecuted, and the close and notification then happen in
                        // UploadAttachments.
                        if (EquipmentMaintenanceDetail.IsNew || (base.NavigationContext != null && base.NavigationContext.IsDirty) || EquipmentMaintenanceDetail.IsDirty)
                        {
                            await EquipmentMaintenanceDetail.Save();
                        }
                        else
                        {
                            // This branch runs when only attachments changed, so they are uploaded
                            // here and the same notify, clear and close steps as UploadAttachments
                            // follow.
                            if (Items != null && Items.Any())
                            {
                                await Items.UploadAttachments(_vesselId, EquipmentMaintenanceDetail.Entity.DischargeId, DocumentCategory.EquipmentMaintenanceLog);
                            }

                            Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(EquipmentMaintenanceDetail.Entity.DischargeId,
                            DischargeType.EquipmentMaintenance, string.IsNullOrWhiteSpace(_parameter.WasteDischargeId) ? ChangeTypes.Created : ChangeTypes.Updated));

                            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                            {
                                Messenger.Default.Send<string>(EquipmentMaintenanceDetail.Entity.DischargeId, _parameter.ParentId);
                            }

                            ClearAllIsDirty();
                            ClearIsBusy();
                            CloseAfterSave();
                        }
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can save details].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can save details]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSaveDetails()
        {
            // Enabled either when not busy and the navigation context is dirty, or when any
            // attachment is new or dirty; the attachment case ignores the busy state. For example,
            // adding one file to an unchanged entry enables Save.
            return (!IsBusy && NavigationContext != null && NavigationContext.IsDirty) || (Items != null && Items.Any(x => x.IsNew || x.IsDirty));
        }

        #endregion Save Details

        #region Navigation

        private void NavigateDimensionsAndCapabilities()
        {
            // Same guard as NavigateVessel; the vessel id is passed with true to the vessel
            // navigation.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                base.VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, true);
            }
        }

        private void NavigateToJobView()
        {
            // Opens the linked work order, passing this screen's ID as ParentId and a vessel menu
            // item of type ELogbook_Vessel built from _vesselId.
            if (MaintenanceHistoryDetail != null)
            {
                base.VMService.ModuleNavigationService.PlannedMaintenance
                    .NavigateWorkOrder(new PMSNavigationParameter()
                    {
                        WorkOrderId = MaintenanceHistoryDetail.WorkOrderId,
                        ScheduleTaskId = MaintenanceHistoryDetail.ScheduleTaskId,
                        ComponentId = MaintenanceHistoryDetail.ComponentId,
                        ParentId = ID,
                        ShowBlueRibbonActions = true,
                        SelectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.ELogbook_Vessel }
                    });
            }
        }

        /// <summary>
        /// Navigate to Done Date, work history detail.
        /// </summary>
        private void NavigateDoneDate()
        {
            // Opens the work-history detail of the linked record, identified by its work order,
            // history, schedule task, component and job ids.
            if (MaintenanceHistoryDetail != null)
            {
                base.VMService.ModuleNavigationService.PlannedMaintenance
                    .NavigateWorkHistoryDetail(NavigationContext, new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.ELogbook_Vessel
                    },
                        MaintenanceHistoryDetail.WorkOrderId,
                        MaintenanceHistoryDetail.WorkOrderHistoryId,
                        MaintenanceHistoryDetail.ScheduleTaskId,
                        MaintenanceHistoryDetail.ComponentId,
                        MaintenanceHistoryDetail.JobId);
            }
        }

        private void ViewAttachments()
        {
        }

        /// <summary>
        /// Unlike the collection in InitialiseFileAttachments, these parameters use the linked
        /// history id as SourceId and the logbook document sub-module, with IsFinalSave false.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.ELogbookDocuments,
                VesselId = _vesselId,
                Category = DocumentCategory.EquipmentMaintenanceLog,
                SourceId = _pwhId,
                EtxId = "GLAS00000082"
            };
        }

        #endregion Navigation

        #region Link Work Order History

        /// <summary>
        /// updates the existing maintenace history vessel view model
        /// </summary> 
        /// <param name="detail">The List work history response View model.</param>
        private void MapMaintenanceHistory(List<WorkHistoryResponseViewModel> detail)
        {
            // Only the first record of the message is used, and an empty list keeps the current
            // link. The link is rebuilt from that record's Entity with this screen's navigation
            // context, and its id is copied into the detail's PwhId.
            WorkHistoryResponseViewModel selectedHistory = detail.FirstOrDefault();
            if (selectedHistory != null)
            {
                MaintenanceHistoryDetail = new WorkHistoryResponseViewModel(selectedHistory.Entity, NavigationContext, false);
                EquipmentMaintenanceDetail.PwhId = MaintenanceHistoryDetail.WorkOrderHistoryId;
            }
            // Re-queries unmap availability, since CanUnmapHistory depends on the newly linked
            // record.
            if (UnMapHistoryCommand != null)
            {
                UnMapHistoryCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Link Work Order History

        #region Clean up

        /// <summary>
        /// Cleans up resources.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up and released so that they no longer refer back to
            // this screen's context.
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

            if (EquipmentMaintenanceDetail != null)
            {
                // Handlers are detached before the detail is cleaned up, so later detail events
                // cannot call back into this view model.
                EquipmentMaintenanceDetail.PropertyChanged -= EquipmentMaintenanceDetail_PropertyChanged;
                EquipmentMaintenanceDetail.StartOnlyDateChange -= FetchVoyageDetails;
                EquipmentMaintenanceDetail.SaveExecuted -= EquipmentMaintenanceDetail_SaveExecuted;
                EquipmentMaintenanceDetail.Cleanup();
                EquipmentMaintenanceDetail = null;
            }

            if (MaintenanceHistoryDetail != null)
            {
                MaintenanceHistoryDetail.Cleanup();
                MaintenanceHistoryDetail = null;
            }

            if (EquipmentList != null)
            {
                EquipmentList.Clear();
                EquipmentList = null;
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
                Items.Cleanup();
                Items = null;
            }

            // Runs after the detail is set to null, so the setter's null check on
            // EquipmentMaintenanceDetail stops it from writing PtrId.
            SelectedEquipment = null;

            // Releases the lazily created commands; a later access to the properties would build
            // new ones.
            _navigateDimensionsAndCapabilitiesCommand = null;
            _navigateDoneDateCommand = null;
            _navigateToJobViewCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion Clean up
    }
}
