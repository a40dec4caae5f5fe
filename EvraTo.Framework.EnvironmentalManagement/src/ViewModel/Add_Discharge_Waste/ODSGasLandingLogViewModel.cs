/*
 * Drives the add, edit, view and copy screen for an ODS gas landing log, holding one
 * ODSGasLandingLogDetailViewModel whose landed item rows the user builds up through child views.
 * RefreshAsync reads an EnvironmentalManagementParameter and either loads an existing discharge or
 * creates a blank one. Alongside that it loads the vessel header, the location list, the voyage
 * for the record's date and the electronic logbook lock date. Landed rows arrive through Messenger
 * messages into AddLandedItems and through the parameter's search-and-link and map delegates, and
 * each change ends in RaiseCommandChanges. Saving regroups the rows into part and serial entities
 * and saves the detail; after its SaveExecuted event the form and per-serial attachments are
 * uploaded, dirty state is cleared, listeners are notified and the view closes.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Contracts.Custom.General;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Contracts.Custom.Common;
using Constants = EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.Constants;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste
{
    /// <summary>
    /// BaseViewModel for the Add/EditODSGasLandingLog View.
    /// </summary>
    public class ODSGasLandingLogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Counter handed out to parts added through AddLandedItems that have no VivId. It rises by
        /// one per such part, so all serials of one new part share a number, and SaveAsync groups
        /// rows without a VivId by that number.
        /// </summary>
        private int _newPartNumber = 0;
        /// <summary>
        /// Vessel identifier taken from the parameter's menu item in RefreshAsync. It goes into
        /// every vessel-specific request, into the attachment parameters, and onto every serial and
        /// spare part entity built in SaveAsync.
        /// </summary>
        private string _vesId;
        private bool _isInEditMode;
        private bool _isViewMode;
        /// <summary>
        /// Set only by RefreshAsync. Besides carrying the screen's mode flags, it is passed on to
        /// the search-and-link and map child views and carries their result delegates back. Several
        /// command handlers read it directly, so they depend on RefreshAsync having run first.
        /// </summary>
        private EnvironmentalManagementParameter _parameter;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private bool _isFromApprovePopup;
        private bool _isForSearchAndLink;
        /// <summary>
        /// Left unchanged unless the lock-date lookup returns a date.
        /// </summary>
        private string _cutOffDateMessage;
        /// <summary>
        /// Stays null until GetElectronicLogbookLockDateAsync finds an approved electronic logbook
        /// lock date for this vessel.
        /// </summary>
        private DateTime? _electronicLockDate;
        private ODSGasLandingLogDetailViewModel _odsGasLandingDetail;
        /// <summary>
        /// One instance is reused across refreshes: SetLocationListAsync empties and refills it
        /// rather than replacing it.
        /// </summary>
        private SpecialisedObservableCollection<string> _previousLocationList;
        /// <summary>
        /// Form-level attachments, created once by InitialiseFileAttachments and uploaded under
        /// DocumentCategory.ODSGasLandingForm.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// Bool property indicating if it is edit mode
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                // Copied from the parameter on refresh. At save time, UploadAttachments uses the
                // same flag on the parameter to choose between Updated and Added.
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }

        /// <summary>
        /// Bool property indicating if it is view mode
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                // Besides the view's own bindings, CanUpdateAttachment reads this flag to block
                // adding, editing and deleting attachments.
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        /// <summary>
        /// View model property - VesselHeaderDetail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            // Created lazily by GetVesselHeaderDetail and reused afterwards, with only its
            // VesselId being replaced.
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// View model property - Vessel voyage details
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            // Replaced on every voyage lookup; the previous instance is cleaned up first, and a
            // failed or cancelled lookup leaves it null.
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        /// <summary>
        /// Property indicating if the parent view is opended from Approve popup
        /// </summary>
        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            // When true, ExecuteSave skips the "submit for approval" confirmation and saves
            // straight away.
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        /// <summary>
        /// Property indicating if it is opened for search and link
        /// </summary>
        public bool IsForSearchAndLink
        {
            get { return _isForSearchAndLink; }
            // Mirrors the parameter flag. Command logic reads _parameter.IsForSearchAndLink
            // directly rather than this property.
            set { Set(() => IsForSearchAndLink, ref _isForSearchAndLink, value); }
        }

        /// <summary>
        /// Cut off Date Message
        /// </summary>
        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            // Example: with a lock date of 5 March in a given year, it reads "The <logbook
            // description> has been approved till" followed by the long date string.
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        /// <summary>
        /// Date till which the electronic logbook is approved.
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            // Pushed onto the detail as MaxValidDate, either at construction for a loaded record
            // or afterwards for a new one.
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        /// <summary>
        /// view model property - OdsGasLandingDetail
        /// </summary>
        public ODSGasLandingLogDetailViewModel OdsGasLandingDetail
        {
            get { return _odsGasLandingDetail; }
            // The record being edited, whose events are wired to this class. Assign it only
            // through CreateNewOdsLandingDetail or GetOdsLandingDetailAsync so that the
            // SaveExecuted, PropertyChanged and StartOnlyDateChange handlers are attached.
            set { Set(() => OdsGasLandingDetail, ref _odsGasLandingDetail, value); }
        }

        /// <summary>
        /// Property for PreviousLocationList.
        /// </summary>
        public SpecialisedObservableCollection<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            // Filled from the advance notification location service; stays an empty collection
            // when that call returns nothing.
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        /// <summary>
        /// To hold the collection of item.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                // Setting this does not subscribe to OnDocumentCollectionChanged;
                // InitialiseFileAttachments does that for the instance it creates.
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Commands are created on first access, which is why RaiseCommandChanges and Cleanup check
        /// for null or reset these fields.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Save Command to Save ODSGas LandingLog Detail
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Enabled only while this screen's or its parent's navigation context is dirty.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanExecuteSave)); }
        }

        private RelayCommand _addLandedItemsCommand;

        /// <summary>
        /// Property to hold on Add Landed items commands
        /// </summary>
        public RelayCommand AddLandedItemsCommand
        {
            // Its can-execute check is constant, so RaiseCommandChanges never re-evaluates it.
            get { return _addLandedItemsCommand ?? (_addLandedItemsCommand = new RelayCommand(ExecuteAddLandedItems, CanExecuteAddLandedItems)); }
        }

        private RelayCommand _deleteLandedItemsCommand;

        /// <summary>
        /// Property to handle on Delete  Landed Items Commands
        /// </summary>
        public RelayCommand DeleteLandedItemsCommand
        {
            // Enabled only for a selected row that has no EnzId in search-and-link mode, or no
            // LfiId otherwise.
            get { return _deleteLandedItemsCommand ?? (_deleteLandedItemsCommand = new RelayCommand(ExecuteDeleteLandedItems, CanExecuteDeleteLandedItems)); }
        }

        private RelayCommand _mapLandedItemsCommand;

        /// <summary>
        /// Property to hold on map Landed Items Commands
        /// </summary>
        public RelayCommand MapLandedItemsCommand
        {
            // Enabled only outside search-and-link mode.
            get { return _mapLandedItemsCommand ?? (_mapLandedItemsCommand = new RelayCommand(ExecuteMapLandedItems, CanExecuteMapLandedItems)); }
        }

        private RelayCommand _editLandedItemsCommand;

        /// <summary>
        /// Property to hold on Edit Landed Items Commands
        /// </summary>
        public RelayCommand EditLandedItemsCommand
        {
            // Enabled only outside search-and-link mode and with a row selected.
            get { return _editLandedItemsCommand ?? (_editLandedItemsCommand = new RelayCommand(ExecuteEditLandedItems, CanExecuteEditLandedItems)); }
        }

        /// <summary>
        /// Constructor of <see cref="ODSGasLandingLogViewModel" />
        /// </summary>
        public ODSGasLandingLogViewModel() : base(null, null, null)
        {
            // Routes ODSGasSupplytoShipDetailViewModel messages sent with this instance's ID as
            // token to AddLandedItems. ExecuteAddLandedItems passes the same ID as ParentId to the
            // supply-details view, and Cleanup unregisters it.
            Messenger.Default.Register<ODSGasSupplytoShipDetailViewModel>(this, ID, AddLandedItems);
        }

        #region Public Methods
        /// <inheritdoc/>
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type is ignored, leaving the current state and title untouched.
            if (parameter != null && parameter is EnvironmentalManagementParameter)
            {
                _parameter = (EnvironmentalManagementParameter)parameter;
                IsFromApprovePopup = _parameter.IsForApprove;
                IsViewMode = _parameter.IsViewMode;
                IsInEditMode = _parameter.IsEditMode;
                IsForSearchAndLink = _parameter.IsForSearchAndLink;
                // Both _vesId and the WasteDischargeId decide below whether an existing record is
                // loaded.
                _vesId = _parameter.MenuItem.Identifier;
                // The description of the discharge type becomes the noun in the title, e.g. "Edit
                // <description>".
                var eventName = EnumsHelper.GetDescription(_parameter.DischargedType);
                // The previous token is released before a new one is made, so loads still running
                // from an earlier refresh are cancelled and their OperationCanceledException is
                // swallowed by the fetch methods.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                if (!string.IsNullOrWhiteSpace(_vesId) && !string.IsNullOrWhiteSpace(_parameter.WasteDischargeId))
                {
                    // CopyDischarge takes priority over view mode: a copy opened in view mode is
                    // titled "Copy …", not "View …".
                    Title = string.Format(_parameter.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", eventName);
                    await FetchDataAsync(_parameter.WasteDischargeId, token);
                }
                else
                {
                    Title = string.Format("Add {0}", eventName);
                    // Creates the blank record first, so that FromDate exists for the voyage
                    // lookup below. Attachments start with no discharge id and so are not
                    // refreshed from the server.
                    CreateNewOdsLandingDetail();
                    InitialiseFileAttachments(_vesId, null, DischargeType.ODSLandingForm);
                    if (OdsGasLandingDetail != null)
                    {
                        // The four loads run concurrently. FromDate.Value is valid here because
                        // CreateNewOdsLandingDetail sets FromDate in both of its branches.
                        await Task.WhenAll(GetVesselHeaderDetail(_vesId), SetLocationListAsync(token), GetVoyageDetailsAsync(OdsGasLandingDetail.FromDate.Value, token), GetElectronicLogbookLockDateAsync(token));
                        // Dirty tracking starts only after the loads have filled in their values.
                        OdsGasLandingDetail.StartMarkingDirtyAll();
                    }
                }
            }
        }

        /// <inheritdoc/>
        public override void RaiseCommandChanges()
        {
            // Only commands already created are raised. The add command is left out because its
            // can-execute result never changes.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_deleteLandedItemsCommand != null)
            {
                _deleteLandedItemsCommand.RaiseCanExecuteChanged();
            }

            if (_mapLandedItemsCommand != null)
            {
                _mapLandedItemsCommand.RaiseCanExecuteChanged();
            }

            if (_editLandedItemsCommand != null)
            {
                _editLandedItemsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The lock date is awaited in the first step, before GetOdsLandingDetailAsync runs,
        /// because the loaded detail is constructed with MaxValidDate = ElectronicLockDate.
        /// Swapping the two steps would leave a loaded record without its date limit.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                await Task.WhenAll(GetElectronicLogbookLockDateAsync(token), GetVesselHeaderDetail(_vesId));
                // The location list does not depend on the record, so it loads in parallel with
                // it.
                await Task.WhenAll(GetOdsLandingDetailAsync(dischargeId, token), SetLocationListAsync(token));
                // Attachments and the voyage lookup both need the loaded record. When FromDate is
                // missing, neither is initialised.
                if (OdsGasLandingDetail != null && OdsGasLandingDetail.FromDate.HasValue)
                {
                    // Uses the discharge id of the loaded record. InitialiseFileAttachments skips
                    // the server refresh when the parameter is a copy, so a copy starts with no
                    // attachments.
                    InitialiseFileAttachments(_vesId, OdsGasLandingDetail.DischargeId, _parameter.DischargedType);
                    await GetVoyageDetailsAsync(OdsGasLandingDetail.FromDate.Value, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Runs after the busy counter is released, once all of the loads above have finished
            // or been cancelled.
            OdsGasLandingDetail.StartMarkingDirtyAll();
        }

        /// <summary>
        /// Fetches the stored landing log and wraps it in a detail view model. A null response,
        /// including one caused by cancellation, falls back to a new blank record, so
        /// OdsGasLandingDetail is set on either path.
        /// </summary>
        private async Task GetOdsLandingDetailAsync(string dischargeId, CancellationToken token)
        {
            ODSGasLandingLogDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetODSGasLandingLogDetail(dischargeId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // The third constructor argument matches the one passed in
                // CreateNewOdsLandingDetail.
                OdsGasLandingDetail = new ODSGasLandingLogDetailViewModel(response, NavigationContext, false)
                {
                    MaxValidDate = ElectronicLockDate
                };

                // Every record handled here, new or loaded, is set to DischargeMethod.Disposal.
                OdsGasLandingDetail.DischargeMethod = DischargeMethod.Disposal;
                // SaveExecuted drives the attachment upload and screen close after a save, and
                // StartOnlyDateChange re-runs the voyage lookup when the start date changes.
                OdsGasLandingDetail.SaveExecuted += AdditionalOperationalSaveExecuted;
                OdsGasLandingDetail.PropertyChanged += OnPropertyChange;
                OdsGasLandingDetail.StartOnlyDateChange += FetchVoyageDetails;
                if (OdsGasLandingDetail.LandedItemDetailModel != null)
                {
                    // Each loaded row forwards its property changes to RaiseCommandChanges. The
                    // selection callback keeps the delete and edit commands in step with the
                    // selected row.
                    OdsGasLandingDetail.LandedItemDetailModel.ToList().ForEach(x => x.PropertyChanged += OnPropertyChange);
                    OdsGasLandingDetail.LandedItemDetailModel.OnSelectedItemChanged = OnLandedItemsSelectionChange;
                }
            }
            else
            {
                CreateNewOdsLandingDetail();
            }
        }

        /// <summary>
        /// Reloads the location suggestions. On a cancelled or empty response the list is still
        /// created or cleared, so bindings always see a collection.
        /// </summary>
        private async Task SetLocationListAsync(CancellationToken token)
        {
            List<string> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch
                (OperationCanceledException)
            { }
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

        /// <summary>
        /// Looks up the date up to which the approved electronic logbook covers the ODS landing
        /// form annexure. Nothing is requested when no vessel id is known.
        /// </summary>
        private async Task GetElectronicLogbookLockDateAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesId))
            {
                // The keys sent are the enum key values for the approved status, the electronic
                // logbook type and the ODS landing form annexure.
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ElectronicLogBook),
                    EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.ODSLandingForm)
                };
                EnvironmentalLogbookDetail response = null;

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, token);
                }
                catch
                    (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // Without a returned date, ElectronicLockDate and CutOffDateMessage keep whatever
                // values they had before.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.",
                        EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ElectronicLogBook), ElectronicLockDate.Value.ToLongDateString());
                }

                // Only a new record is updated here; a loaded record already received MaxValidDate
                // in GetOdsLandingDetailAsync. In the add path, the record is created before this
                // method runs, so it gets the date here.
                if (OdsGasLandingDetail != null && OdsGasLandingDetail.IsNew)
                {
                    OdsGasLandingDetail.MaxValidDate = ElectronicLockDate;
                }
            }
        }

        /// <summary>
        /// Points the shared header view model at the given vessel and refreshes it, keeping the
        /// busy indicator raised for the duration.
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

        /// <summary>
        /// Loads the voyage that covers the given date for the current vessel. It is called on
        /// refresh and again from FetchVoyageDetails whenever the start date changes.
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            VesselVoyageRequest request = new VesselVoyageRequest
            {
                SelectedDate = date,
                VesselId = _vesId
            };
            VesselVoyageResponse response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch
                (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The old voyage view model is cleaned up even when the new lookup failed. In that
            // case the header shows no voyage, rather than one for the previous date.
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
        /// Has two paths. When the record or its rows have changes, it builds the entity and calls
        /// the detail's Save, and the rest of the work continues in
        /// AdditionalOperationalSaveExecuted. When nothing in the record is dirty, it only uploads
        /// form attachments, clears dirty state, notifies the parent and closes.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                // The dirty check covers this view model, the record and each landed row. Changes
                // to attachments alone fall through to the else branch.
                if (OdsGasLandingDetail != null
                    && OdsGasLandingDetail.LandedItemDetailModel != null
                    && (IsDirty
                    || OdsGasLandingDetail.IsDirty
                    || OdsGasLandingDetail.LandedItemDetailModel.ToList().Any(x => x.IsDirty)))
                {
                    // A new record in search-and-link mode sends the raw row entities as
                    // LandedItemDetail, and the flag asks for the event to be created from the
                    // landing form.
                    if (_parameter != null && _parameter.IsForSearchAndLink && OdsGasLandingDetail.IsNew)
                    {
                        OdsGasLandingDetail.Entity.LandedItemDetail = OdsGasLandingDetail.LandedItemDetailModel.ToList().Select(x => x.Entity).ToList();
                        OdsGasLandingDetail.CreateEventUsingLandingForm = true;
                    }
                    else
                    {
                        // A PartDetail list is built for a new record with at least one row, or
                        // for any record that already has a DischargeId. A new record with no rows
                        // saves without one.
                        if ((OdsGasLandingDetail.IsNew && !_parameter.IsForSearchAndLink && OdsGasLandingDetail.LandedItemDetailModel.Any()) || !string.IsNullOrWhiteSpace(OdsGasLandingDetail.DischargeId))
                        {
                            // Rebuilt from scratch on every save, so rows removed in the UI do not
                            // survive as stale parts.
                            OdsGasLandingDetail.Entity.PartDetail = new List<ODSGasSupplytoShipDetail>();
                            List<LandedInventoryItemForODSResponseViewModel> landedItems = OdsGasLandingDetail.LandedItemDetailModel.ToList();

                            // Rows with a VivId are grouped into one part per VivId. Example: rows
                            // A(viv1), B(viv1) and C(viv2) produce two parts, viv1 with serials A
                            // and B and viv2 with serial C.
                            List<string> distinctVivIds = landedItems.Where(x => !string.IsNullOrWhiteSpace(x.VivId)).Select(x => x.VivId).Distinct().ToList();
                            distinctVivIds.ForEach(vivId =>
                            {
                                // The part header fields are copied from the first row in the
                                // group; later rows contribute only their serial data.
                                var first = landedItems.Where(x => x.VivId == vivId).FirstOrDefault();
                                ODSGasSupplytoShipDetail partDetail = new ODSGasSupplytoShipDetail
                                {
                                    VivId = first.VivId,
                                    DrawingPosition = first.DrawingPosition,
                                    LfdId = first.LfdId,
                                    MakerReferenceNumber = first.Maker,
                                    PartName = first.PartName,
                                    OdsGasType = first.OdsGasType,
                                    OdsGasTypeId = first.OdsGasTypeId,
                                    PartSerialNumberDetail = new List<ODSGasPartSerialNumberDetail>()
                                };
                                // Each row in the group becomes one serial. Its Mass comes from
                                // the row's Volume, and its status and UI source are fixed to
                                // Active and Waste.
                                List<LandedInventoryItemForODSResponseViewModel> items = landedItems.Where(x => x.VivId == vivId).ToList();
                                items.ForEach(item =>
                                {
                                    partDetail.PartSerialNumberDetail.Add(new ODSGasPartSerialNumberDetail
                                    {
                                        SsnId = item.SsnId,
                                        Condition = item.Condition,
                                        ConditionId = item.ConditionId,
                                        Location = item.Location,
                                        LocationId = item.LocationId,
                                        LfdId = item.LfdId,
                                        LfiId = item.LfiId,
                                        VivId = item.VivId,
                                        Mass = item.Volume,
                                        PilId = item.PilId,
                                        SerialNumber = item.SerialNumber,
                                        MlaIdStatus = EnumsHelper.GetKeyValue(SpareSerialNoStatus.Active),
                                        MlaIdUISource = EnumsHelper.GetKeyValue(SpareSerailNoUISource.Waste),
                                        VesselId = _vesId,
                                        IsDeleted = false,
                                        ManufacturerName = item.ManufacturerName,
                                        UniqueIdentifier = item.UniqueIdentifier
                                    });
                                });

                                // Parts with a VivId are added before the new parts, which matters
                                // for the LfdId scan further down.
                                OdsGasLandingDetail.Entity.PartDetail.Add(partDetail);
                            });

                            // Rows without a VivId belong to new parts created through
                            // AddLandedItems and are grouped by NewEventPartNumber. Example: three
                            // serials numbered 1 and one numbered 2 give two parts, with three
                            // serials and one serial.
                            if (landedItems.Any(x => string.IsNullOrWhiteSpace(x.VivId)))
                            {
                                List<int> distinctPartNumber = landedItems.Where(x => string.IsNullOrWhiteSpace(x.VivId))
                                    .Select(x => x.NewEventPartNumber).Distinct().ToList();

                                distinctPartNumber.ForEach(partNumber =>
                                {
                                    // Header fields and SparePartDetail come from the first row
                                    // that carries this part number.
                                    var first = landedItems.Where(x => x.NewEventPartNumber == partNumber).FirstOrDefault();
                                    ODSGasSupplytoShipDetail partDetail = new ODSGasSupplytoShipDetail
                                    {
                                        VivId = first.VivId,
                                        DrawingPosition = first.DrawingPosition,
                                        LfdId = first.LfdId,
                                        MakerReferenceNumber = first.Maker,
                                        PartName = first.PartName,
                                        OdsGasType = first.OdsGasType,
                                        OdsGasTypeId = first.OdsGasTypeId,
                                        PartSerialNumberDetail = new List<ODSGasPartSerialNumberDetail>(),
                                        SparePartDetail = first.SparePartDetail,
                                    };
                                    // Stamps the vessel id onto the SparePartDetail object taken
                                    // from that first row.
                                    partDetail.SparePartDetail.VesId = _vesId;
                                    List<LandedInventoryItemForODSResponseViewModel> items = landedItems.Where(x => x.NewEventPartNumber == partNumber).ToList();

                                    items.ForEach(item =>
                                    {
                                        partDetail.PartSerialNumberDetail.Add(new ODSGasPartSerialNumberDetail
                                        {
                                            SsnId = item.SsnId,
                                            Condition = item.Condition,
                                            ConditionId = item.ConditionId,
                                            Location = item.Location,
                                            LocationId = item.LocationId,
                                            LfdId = item.LfdId,
                                            LfiId = item.LfiId,
                                            VivId = item.VivId,
                                            Mass = item.Volume,
                                            PilId = item.PilId,
                                            SerialNumber = item.SerialNumber,
                                            MlaIdStatus = EnumsHelper.GetKeyValue(SpareSerialNoStatus.Active),
                                            MlaIdUISource = EnumsHelper.GetKeyValue(SpareSerailNoUISource.Waste),
                                            VesselId = _vesId,
                                            IsDeleted = false,
                                            ManufacturerName = item.ManufacturerName,
                                            UniqueIdentifier = item.UniqueIdentifier
                                        });
                                    });

                                    OdsGasLandingDetail.Entity.PartDetail.Add(partDetail);
                                });
                            }

                            // For a saved discharge, the record's LfdId is taken from the first
                            // serial with a non-blank LfdId. Parts are scanned in the order built
                            // above, so VivId groups come before new parts.
                            if (!string.IsNullOrWhiteSpace(OdsGasLandingDetail.DischargeId))
                            {
                                foreach (ODSGasSupplytoShipDetail partItem in OdsGasLandingDetail.Entity.PartDetail)
                                {
                                    if (partItem.PartSerialNumberDetail != null &&
                                        partItem.PartSerialNumberDetail.Any(y => !string.IsNullOrWhiteSpace(y.LfdId)))
                                    {
                                        OdsGasLandingDetail.Entity.LfdId = partItem.PartSerialNumberDetail.FirstOrDefault(y => !string.IsNullOrWhiteSpace(y.LfdId)).LfdId;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Attachment upload, messages and closing happen after this call completes, in
                    // AdditionalOperationalSaveExecuted, which runs when the detail raises
                    // SaveExecuted.
                    await OdsGasLandingDetail.Save();
                }
                else
                {
                    // Attachments are uploaded under the record's existing DischargeId, which is
                    // why this path needs no save first.
                    if (Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesId, OdsGasLandingDetail.DischargeId, DocumentCategory.ODSGasLandingForm);
                    }

                    ClearAllIsDirty();
                    ClearIsBusy();
                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                    {
                        // The discharge id is sent to whoever registered for the parent's token.
                        Messenger.Default.Send(OdsGasLandingDetail.DischargeId, _parameter.ParentId);
                    }

                    // CloseAfterSave is reached here only when nothing in the record was dirty.
                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Releases the busy count taken at the start of SaveAsync on every path. The
                // nothing-dirty branch has already reset the counter with ClearIsBusy before this
                // runs.
                RemoveIsBusy();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Method to add Landed Items
        /// </summary>
        public void AddLandedItems(ODSGasSupplytoShipDetailViewModel item)
        {
            // Handles a part sent from the supply-details view by turning each of its serials into
            // a landed item row. The dirty flag and command refresh at the end run even when
            // nothing was added.
            bool isnewPart = false;
            if (OdsGasLandingDetail != null && OdsGasLandingDetail.LandedItemDetailModel != null && item != null && item.PartSerialNumberDetailModel != null)
            {
                // A part without a VivId counts as new. The counter rises once per message, so all
                // serials of this part share the number, e.g. the first new part is 1, the second
                // is 2, and parts with a VivId get 0.
                if (string.IsNullOrWhiteSpace(item.Entity.VivId))
                {
                    _newPartNumber++;
                    isnewPart = true;
                }
                item.PartSerialNumberDetailModel.ForEach(x =>
                {
                    LandedInventoryItemForODSResponse entity = new LandedInventoryItemForODSResponse
                    {
                        Condition = x.Condition,
                        Location = x.Location,
                        LocationId = x.LocationId,
                        ConditionId = x.ConditionId,
                        PilId = x.Entity.PilId,
                        SsnId = x.SsnId,
                        VesselId = x.VesselId,
                        VivId = item.VivId,
                        PartName = item.PartName,
                        Maker = item.MakerReferenceNumber,
                        OdsGasType = item.OdsGasType,
                        OdsGasTypeId = item.OdsGasTypeId,
                        Volume = x.Mass,
                        SerialNumber = x.SerialNumber,
                        ManufacturerName = x.ManufacturerName
                    };

                    // Rows added here are flagged IsAddedForCreateEvent, which
                    // OnMapLandedItemsSelected uses to keep them when the mapped selection
                    // changes.
                    LandedInventoryItemForODSResponseViewModel model = new LandedInventoryItemForODSResponseViewModel(entity, NavigationContext, true)
                    {
                        IsLocationConditionVisible = _parameter.IsForSearchAndLink,
                        IsAddedForCreateEvent = true,
                        NewEventPartNumber = isnewPart ? _newPartNumber : 0,
                        SerialNumberForDocuments = null,
                        UniqueIdentifier = x.UniqueIdentifier
                    };
                    if (isnewPart)
                    {
                        // Only new parts carry their SparePartDetail on the row; SaveAsync later
                        // copies it into the part entity.
                        model.SparePartDetail = item.SparePartDetail;
                    }
                    if (item.SerialNumberListForDocuments != null && item.SerialNumberListForDocuments.Any())
                    {
                        // Serial documents are matched by UniqueIdentifier and stay null when no
                        // match exists.
                        model.SerialNumberForDocuments = item.SerialNumberListForDocuments.Where(y => y.UniqueIdentifier == x.UniqueIdentifier).FirstOrDefault();
                    }
                    OdsGasLandingDetail.LandedItemDetailModel.Add(model);
                });
            }

            if (!NavigationContext.IsDirty)
            {
                AddIsDirty();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs the record's own validation and then requires at least one landed row, warning the
        /// user if there is none. With no record loaded it returns true.
        /// </summary>
        private bool ValidateModel()
        {
            bool result = true;
            if (OdsGasLandingDetail != null)
            {
                result = OdsGasLandingDetail.Validate();
                if (OdsGasLandingDetail.LandedItemDetailModel == null || !OdsGasLandingDetail.LandedItemDetailModel.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Atleast one landed item should be linked.");
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Validates first. Outside the approve popup it asks for confirmation and saves only on
        /// OK; inside the popup it saves directly. SaveAsync is started without being awaited, so
        /// its exceptions other than cancellation are not observed here.
        /// </summary>
        private void ExecuteSave()
        {
            if (ValidateModel())
            {
                if (!IsFromApprovePopup)
                {
                    DialogParameters parameters = new DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = validuser =>
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                var id = this.SaveAsync();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(parameters);
                }
                else
                {
                    var id = this.SaveAsync();
                }
            }
        }

        /// <summary>
        /// Both contexts must exist: a screen without a parent navigation context can never save,
        /// even when it is dirty.
        /// </summary>
        private bool CanExecuteSave()
        {
            return NavigationContext != null
                && NavigationContext.ParentNavigationContext != null
                && (NavigationContext.IsDirty || NavigationContext.ParentNavigationContext.IsDirty);
        }

        /// <summary>
        /// Action when Add LandedItems command is fired.
        /// </summary>
        private void ExecuteAddLandedItems()
        {
            // Search-and-link mode opens the link view inside this navigation context. Other modes
            // open the supply-details view, which returns parts through the Messenger registration
            // made in the constructor.
            if (_parameter != null)
            {
                if (_parameter.IsForSearchAndLink)
                {
                    // The delegate is one-shot: OnSearchAndLinkAddItemsSelected clears it after
                    // use. SharedObject lists the LfiIds already present so that the link view can
                    // show them as chosen.
                    _parameter.IsFromSearchAndLinkAddItems = true;
                    _parameter.OnSearchAndLinkAddItemsSelect = OnSearchAndLinkAddItemsSelected;
                    _parameter.SharedObject = null;
                    _parameter.SharedObject = OdsGasLandingDetail.LandedItemDetailModel.Select(x => x.LfiId).ToList();
                    _parameter.Title = "Add Landed Items";
                    // Uses the LfdId of the first row, or null when there are no rows yet.
                    _parameter.LfdId = OdsGasLandingDetail.LandedItemDetailModel.Select(x => x.LfdId).FirstOrDefault();
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _parameter, Constants.ODSGasLandingLogLinkView);
                }
                else
                {
                    // ParentId = ID is the token that the constructor's Messenger registration
                    // listens on.
                    EnvironmentalManagementParameter parameters = new EnvironmentalManagementParameter
                    {
                        MenuItem = new UserMenuItem()
                        {
                            Identifier = this._vesId,
                            DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null,
                        },
                        ParentId = ID,
                        IsRequisitionMode = false,
                    };
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddSupplyDetailsOdsView(NavigationContext, parameters);
                }
            }
        }

        private bool CanExecuteAddLandedItems()
        {
            // Always enabled; the handler itself does nothing until RefreshAsync has set
            // _parameter.
            return true;
        }

        /// <summary>
        /// Re-checks the rule because the command can be invoked directly. The selection is cleared
        /// before the row is removed.
        /// </summary>
        private void ExecuteDeleteLandedItems()
        {
            if (CanExecuteDeleteLandedItems())
            {
                var selItem = OdsGasLandingDetail.LandedItemDetailModel.SelectedItem;
                OdsGasLandingDetail.LandedItemDetailModel.SelectedItem = null;
                OdsGasLandingDetail.LandedItemDetailModel.Remove(selItem);
            }
        }

        /// <summary>
        /// In search-and-link mode, rows that carry an EnzId cannot be deleted; in other modes,
        /// rows that carry an LfiId cannot be deleted.
        /// </summary>
        private bool CanExecuteDeleteLandedItems()
        {
            return OdsGasLandingDetail != null
                && OdsGasLandingDetail.LandedItemDetailModel != null
                && OdsGasLandingDetail.LandedItemDetailModel.SelectedItem != null
                && (_parameter.IsForSearchAndLink ? string.IsNullOrWhiteSpace(OdsGasLandingDetail.LandedItemDetailModel.SelectedItem.EnzId) 
                : string.IsNullOrWhiteSpace(OdsGasLandingDetail.LandedItemDetailModel.SelectedItem.LfiId));
        }

        /// <summary>
        /// Passes the SsnIds of the current rows to the map view, which answers through the
        /// one-shot OnMapLandedItemsSelected delegate.
        /// </summary>
        private void ExecuteMapLandedItems()
        {
            _parameter.OnMapLandedItemsSelect = OnMapLandedItemsSelected;
            _parameter.SharedObject = OdsGasLandingDetail.LandedItemDetailModel.Select(x => x.SsnId).ToList();
            VMService.ModuleNavigationService.Common.NavigateToMapOdsGasLandedItemsView(NavigationContext, _parameter);
        }

        /// <summary>
        /// Hands the selected row to the edit view. OnEditLandedItemSaveUpdate copies the edited
        /// values back when that view saves.
        /// </summary>
        private void ExecuteEditLandedItems()
        {
            if (CanExecuteEditLandedItems())
            {
                EnvironmentalManagementParameter parameters = new EnvironmentalManagementParameter();
                parameters.FuncToBeExecutedOnSave = OnEditLandedItemSaveUpdate;
                parameters.SharedObject = OdsGasLandingDetail.LandedItemDetailModel.SelectedItem;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEditOdsGasLandedItemView(NavigationContext, parameters, Constants.EditOdsGasLandedItemView);
            }
        }

        /// <summary>
        /// Editing is offered only outside search-and-link mode and only with a row selected.
        /// </summary>
        private bool CanExecuteEditLandedItems()
        {
            return _parameter != null
                && !_parameter.IsForSearchAndLink
                && OdsGasLandingDetail != null
                && OdsGasLandingDetail.LandedItemDetailModel != null
                && OdsGasLandingDetail.LandedItemDetailModel.SelectedItem != null;
        }

        /// <summary>
        /// Finds the matching row by SsnId, or, for rows without one, by comparing the row's ID
        /// with UinqueIdentifier. It copies the editable fields across and marks the screen dirty.
        /// It returns false only when the argument is not a landed item view model.
        /// </summary>
        private bool OnEditLandedItemSaveUpdate(object Item)
        {
            if (Item != null && Item is LandedInventoryItemForODSResponseViewModel)
            {
                LandedInventoryItemForODSResponseViewModel updatedItem = (LandedInventoryItemForODSResponseViewModel)Item;
                if (!string.IsNullOrWhiteSpace(updatedItem.SsnId))
                {
                    var existingItem = OdsGasLandingDetail.LandedItemDetailModel.Where(x => x.SsnId == updatedItem.SsnId).FirstOrDefault();
                    existingItem.SerialNumber = updatedItem.SerialNumber;
                    existingItem.LocationId = updatedItem.LocationId;
                    existingItem.Location = updatedItem.Location;
                    existingItem.Condition = updatedItem.Condition;
                    existingItem.ConditionId = updatedItem.ConditionId;
                    existingItem.ManufacturerName = updatedItem.ManufacturerName;
                    existingItem.Volume = updatedItem.Volume;
                    existingItem.SerialNumberForDocuments = updatedItem.SerialNumberForDocuments;
                }
                else
                {
                    var existingItem = OdsGasLandingDetail.LandedItemDetailModel.Where(x => x.ID == updatedItem.UinqueIdentifier).FirstOrDefault();
                    existingItem.SerialNumber = updatedItem.SerialNumber;
                    existingItem.LocationId = updatedItem.LocationId;
                    existingItem.Location = updatedItem.Location;
                    existingItem.Condition = updatedItem.Condition;
                    existingItem.ConditionId = updatedItem.ConditionId;
                    existingItem.Volume = updatedItem.Volume;
                    existingItem.ManufacturerName = updatedItem.ManufacturerName;
                    existingItem.SerialNumberForDocuments = updatedItem.SerialNumberForDocuments;
                }
                if (!IsDirty)
                {
                    AddIsDirty();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The map view is reachable only outside search-and-link mode.
        /// </summary>
        private bool CanExecuteMapLandedItems()
        {
            return _parameter != null && !_parameter.IsForSearchAndLink;
        }

        /// <summary>
        /// Makes the rows match the link view's selection by LfiId. Example: rows {a, b} with
        /// selection {b, c} remove a (after cleaning it up), keep b and add c. An empty or null
        /// selection changes nothing, but the one-shot delegate is still cleared.
        /// </summary>
        private void OnSearchAndLinkAddItemsSelected(List<LandedInventoryItemForODSResponse> items)
        {
            if (OdsGasLandingDetail != null && OdsGasLandingDetail.LandedItemDetailModel != null && items != null && items.Any())
            {
                IEnumerable<LandedInventoryItemForODSResponseViewModel> removeItems
                    = OdsGasLandingDetail.LandedItemDetailModel.Where(x => !items.Select(z => z.LfiId).Contains(x.LfiId));

                if (removeItems != null && removeItems.Any())
                {
                    removeItems.ToList().ForEach(x => x.Cleanup());
                    OdsGasLandingDetail.LandedItemDetailModel.RemoveRange(removeItems);
                }

                // Only selected items whose LfiId is not already present are added, so kept rows
                // are not duplicated.
                OdsGasLandingDetail.AddItemsTo_LandedItemDetailModel(items.Where(x => !OdsGasLandingDetail.LandedItemDetailModel.Select(z => z.LfiId).Contains(x.LfiId))
                    .ToList(), _parameter.IsForSearchAndLink);
                if (!NavigationContext.IsDirty)
                {
                    AddIsDirty();
                }
                // Wires every row, added or kept, to RaiseCommandChanges and the selection
                // callback.
                OdsGasLandingDetail.LandedItemDetailModel.ToList().ForEach(x => x.PropertyChanged += OnPropertyChange);
                OdsGasLandingDetail.LandedItemDetailModel.OnSelectedItemChanged = OnLandedItemsSelectionChange;

                // For a record not yet saved, the date and port are taken from the item with the
                // earliest LandingDate. Example: landing dates of the 3rd and the 1st set FromDate
                // and the port from the item dated the 1st.
                if (items.Any() && string.IsNullOrWhiteSpace(OdsGasLandingDetail.DischargeId))
                {
                    LandedInventoryItemForODSResponse localItem = items.Where(x => x.LandingDate == items.Min(y => y.LandingDate)).FirstOrDefault();
                    OdsGasLandingDetail.FromDate = localItem.LandingDate;
                    if (OdsGasLandingDetail.PortLookupControl != null)
                    {
                        // The port lookup is discarded and rebuilt so that it picks up the new
                        // PortId and PortName.
                        OdsGasLandingDetail.PortLookupControl.Cleanup();
                        OdsGasLandingDetail.PortLookupControl = null;
                    }
                    OdsGasLandingDetail.PortId = localItem.PortId;
                    OdsGasLandingDetail.PortName = localItem.PortName;
                    OdsGasLandingDetail.InitialisePortLookup();
                }
            }

            if (_parameter != null)
            {
                // Cleared after use, so a later answer from the link view is not applied twice.
                _parameter.OnSearchAndLinkAddItemsSelect = null;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Makes the mapped rows match the map view's selection by SsnId. Rows added for a new
        /// event, and rows with an EnzId, are never removed here. Example: mapped rows {s1, s2}
        /// with selection {s2, s3} drop s1 and add s3.
        /// </summary>
        private void OnMapLandedItemsSelected(List<LandedInventoryItemForODSResponse> items)
        {
            if (OdsGasLandingDetail != null && OdsGasLandingDetail.LandedItemDetailModel != null && items != null && items.Any())
            {
                OdsGasLandingDetail.LandedItemDetailModel.RemoveRange(OdsGasLandingDetail.LandedItemDetailModel
                    .Where(x => !x.IsAddedForCreateEvent && string.IsNullOrWhiteSpace(x.EnzId) && !items.Select(z => z.SsnId).Contains(x.SsnId)));

                // Only selected items whose SsnId is not already on a mapped row are added.
                OdsGasLandingDetail.AddItemsTo_LandedItemDetailModel(items.Where(x => !OdsGasLandingDetail.LandedItemDetailModel.Where(y => !y.IsAddedForCreateEvent)
                    .Select(z => z.SsnId).Contains(x.SsnId)).ToList(), _parameter.IsForSearchAndLink);
                if (!NavigationContext.IsDirty)
                {
                    AddIsDirty();
                }
                OdsGasLandingDetail.LandedItemDetailModel.ToList().ForEach(x => x.PropertyChanged += OnPropertyChange);
                OdsGasLandingDetail.LandedItemDetailModel.OnSelectedItemChanged = OnLandedItemsSelectionChange;
            }

            if (_parameter != null)
            {
                // One-shot delegate, as with the search-and-link callback.
                _parameter.OnMapLandedItemsSelect = null;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds a blank record wired the same way as a loaded one. If the parameter's
        /// SharedObject holds a list of landed items, the record is pre-filled from it; otherwise
        /// FromDate defaults to the current time.
        /// </summary>
        private void CreateNewOdsLandingDetail()
        {
            OdsGasLandingDetail = new ODSGasLandingLogDetailViewModel(NavigationContext, false);
            OdsGasLandingDetail.VesselId = _vesId;
            OdsGasLandingDetail.DischargeMethod = DischargeMethod.Disposal;
            OdsGasLandingDetail.SaveExecuted += AdditionalOperationalSaveExecuted;
            OdsGasLandingDetail.PropertyChanged += OnPropertyChange;

            // Any other SharedObject type, or none, leads to the current-time branch below.
            if (_parameter != null && _parameter.SharedObject != null && _parameter.SharedObject is List<LandedInventoryItemForODSResponse>)
            {
                List<LandedInventoryItemForODSResponse> items = _parameter.SharedObject as List<LandedInventoryItemForODSResponse>;
                if (items.Any())
                {
                    OdsGasLandingDetail.AddItemsTo_LandedItemDetailModel(items, _parameter.IsForSearchAndLink);
                    // As with search-and-link, the date and port come from the item with the
                    // earliest LandingDate.
                    LandedInventoryItemForODSResponse localItem = items.Where(x => x.LandingDate == items.Min(y => y.LandingDate)).FirstOrDefault();
                    OdsGasLandingDetail.FromDate = localItem.LandingDate;
                    if (OdsGasLandingDetail.PortLookupControl != null)
                    {
                        OdsGasLandingDetail.PortLookupControl.Cleanup();
                        OdsGasLandingDetail.PortLookupControl = null;
                    }
                    OdsGasLandingDetail.PortId = localItem.PortId;
                    OdsGasLandingDetail.PortName = localItem.PortName;
                    OdsGasLandingDetail.InitialisePortLookup();
                }
            }
            else
            {
                // Truncated to the minute: 14:37:52 becomes 14:37:00.
                DateTime nowDate = DateTime.Now;
                OdsGasLandingDetail.FromDate = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, nowDate.Hour, nowDate.Minute, 0);
            }

            // Wired after FromDate is set, so these initial assignments do not trigger a voyage
            // lookup.
            OdsGasLandingDetail.StartOnlyDateChange += FetchVoyageDetails;

            if (OdsGasLandingDetail.LandedItemDetailModel != null)
            {
                OdsGasLandingDetail.LandedItemDetailModel.ToList().ForEach(x => x.PropertyChanged += OnPropertyChange);
                OdsGasLandingDetail.LandedItemDetailModel.OnSelectedItemChanged = OnLandedItemsSelectionChange;
            }
        }

        /// <summary>
        /// Selection changes affect only the delete and edit commands, which depend on the selected
        /// row.
        /// </summary>
        private void OnLandedItemsSelectionChange(LandedInventoryItemForODSResponseViewModel item)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs when the record's start date changes: it cancels any lookup in flight and starts a
        /// new voyage lookup without awaiting it.
        /// </summary>
        private void FetchVoyageDetails()
        {
            if (OdsGasLandingDetail != null && OdsGasLandingDetail.FromDate.HasValue)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                var onwData = GetVoyageDetailsAsync(OdsGasLandingDetail.FromDate.Value, token);
            }
        }

        /// <summary>
        /// Shared by the record and by every landed row, so any edit re-evaluates the command
        /// states.
        /// </summary>
        private void OnPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Continues the save started in SaveAsync. It uploads only when the save reports success
        /// and the record has an entity; on failure the screen stays open and dirty.
        /// </summary>
        private async void AdditionalOperationalSaveExecuted(object sender, Common.Events.EventArgs<bool> e)
        {
            if (e.Data && OdsGasLandingDetail != null && OdsGasLandingDetail.Entity != null)
            {
                await UploadAttachments();
            }
        }

        /// <summary>
        /// Uploads the form attachments under the saved DischargeId, then each row's serial
        /// documents under that serial's SsnId. It then clears dirty state, broadcasts the change
        /// and closes the screen.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (!string.IsNullOrWhiteSpace(OdsGasLandingDetail.Entity.DischargeId) && Items != null
                && Items.Any())
            {
                // Items.Parameters.SourceId is pointed at the saved discharge, which matters for a
                // record saved for the first time.
                Items.Parameters.SourceId = OdsGasLandingDetail.Entity.DischargeId;
                bool response = false;
                AddIsBusy();
                try
                {
                    response = await Items.UploadAttachments(_vesId, OdsGasLandingDetail.Entity.DischargeId, DocumentCategory.ODSGasLandingForm);
                }
                catch
                    (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (OdsGasLandingDetail != null && OdsGasLandingDetail.LandedItemDetailModel != null
                && OdsGasLandingDetail.LandedItemDetailModel.Any(x => x.SerialNumberForDocuments != null))
            {
                if (OdsGasLandingDetail.Entity != null && OdsGasLandingDetail.Entity.PartDetail != null && OdsGasLandingDetail.Entity.PartDetail.Any())
                {
                    // Flattens the serials of all parts so that rows without an SsnId can be
                    // matched by UniqueIdentifier.
                    List<ODSGasPartSerialNumberDetail> landedEntityList = new List<ODSGasPartSerialNumberDetail>();
                    OdsGasLandingDetail.Entity.PartDetail.Select(x => x.PartSerialNumberDetail).ToList().ForEach(items =>
                    {
                        landedEntityList.AddRange(items);
                    });

                    List<LandedInventoryItemForODSResponseViewModel> itemsForDocUpload =
                        OdsGasLandingDetail.LandedItemDetailModel.Where(x => x.SerialNumberForDocuments != null).ToList();
                    foreach (var docItem in itemsForDocUpload)
                    {
                        string ssnId = null;
                        // Rows with no SsnId of their own are matched by UniqueIdentifier against
                        // the serials in the part details. If no match carries an SsnId, the row's
                        // documents are skipped.
                        if (string.IsNullOrWhiteSpace(docItem.SsnId))
                        {
                            var firstItem = landedEntityList.Where(x => x.UniqueIdentifier == docItem.UniqueIdentifier).FirstOrDefault();
                            if (firstItem != null)
                            {
                                ssnId = firstItem.SsnId;
                            }
                        }
                        else
                        {
                            ssnId = docItem.SsnId;
                        }

                        if (!string.IsNullOrWhiteSpace(ssnId) && docItem.SerialNumberForDocuments != null
                            && docItem.SerialNumberForDocuments.DocumentItems != null
                            && docItem.SerialNumberForDocuments.DocumentItems.Any())
                        {
                            docItem.SerialNumberForDocuments.DocumentItems.ToList().ForEach(x =>
                            {
                                // Items that have a DatId and are flagged deleted are marked dirty
                                // before the upload call.
                                if (!string.IsNullOrWhiteSpace(x.DatId) && x.IsDeleted)
                                {
                                    x.AddIsDirty();
                                }
                            });
                            // Items.Parameters.SourceId is overwritten with each serial's SsnId,
                            // so after the loop it holds the last one processed.
                            Items.Parameters.SourceId = ssnId;
                            bool response = false;
                            AddIsBusy();
                            try
                            {
                                response = await docItem.SerialNumberForDocuments.DocumentItems.UploadAttachments(_vesId, ssnId, DocumentCategory.ODSSSN);
                            }
                            catch
                                (OperationCanceledException)
                            { }
                            finally
                            {
                                RemoveIsBusy();
                            }
                        }

                        ssnId = null;
                    }
                }
            }

            // Dirty flags are cleared before the close so that CloseAfterSave does not see unsaved
            // changes.
            ClearAllIsDirty();
            ClearIsBusy();

            // An edit that is not a copy reports Updated; a new record or a copy reports Added.
            Messenger.Default.Send(new DischargeEntityChangeMessage(OdsGasLandingDetail.Entity.DischargeId, _parameter.DischargedType, _parameter.IsEditMode && !IsCopyWaste() ? ChangeTypes.Updated : ChangeTypes.Added));
            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
            {
                Messenger.Default.Send(OdsGasLandingDetail.DischargeId, _parameter.ParentId);
            }

            CloseAfterSave();
        }

        /// <summary>
        /// True only when a parameter exists and requests a copy.
        /// </summary>
        private bool IsCopyWaste()
        {
            return _parameter != null && _parameter.CopyDischarge;
        }

        /// <summary>
        /// Clears dirty flags from the record, its rows, their serial documents and the form
        /// attachments, then this screen and its parent navigation context. The parent is included
        /// because CanExecuteSave also reads its dirty flag.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (OdsGasLandingDetail != null)
            {
                OdsGasLandingDetail.ClearIsDirty();

                if (OdsGasLandingDetail.LandedItemDetailModel != null)
                {
                    OdsGasLandingDetail.LandedItemDetailModel.ClearIsDirty();
                    if (OdsGasLandingDetail.LandedItemDetailModel.Any())
                    {
                        OdsGasLandingDetail.LandedItemDetailModel.ToList().ForEach(x =>
                        {
                            x.ClearIsDirty();
                            if (x.SerialNumberForDocuments != null)
                            {
                                x.SerialNumberForDocuments.ClearIsDirty();
                                if (x.SerialNumberForDocuments.DocumentItems != null)
                                {
                                    x.SerialNumberForDocuments.DocumentItems.ToList().ForEach(z => z.ClearIsDirty());
                                    x.SerialNumberForDocuments.DocumentItems.ClearIsDirty();
                                }
                            }
                        });
                    }
                }
            }

            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => { item.ClearIsDirty(); });
            }

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();

                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

            ClearIsDirty();
        }

        /// <summary>
        /// To load file attachments.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            // The attachment collection is created only once, and only after a parameter exists.
            // For a copy, SourceId is null, so the attachments start empty and are uploaded as new
            // ones. Add, edit and delete all go through CanUpdateAttachment.
            if (Items == null && _parameter != null)
            {
                Items = new DocumentDetailCollectionViewModel(this.NavigationContext, new AttachmentParameters
                {
                    SourceId = _parameter.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.EnvironmentalManagement,
                    CanAddFunc = new Func<object, bool>(CanUpdateAttachment),
                    CanDeleteFunc = new Func<object, bool>(CanUpdateAttachment),
                    IsAuditLog = true,
                    CanEditFunc = new Func<object, bool>(CanUpdateAttachment),
                    Category = DocumentCategory.ODSGasLandingForm,
                    EtxId = "GLAS00000082"
                });

                // Attachment changes re-evaluate the commands, which can enable Save.
                Items.OnDocumentCollectionChanged += this.RaiseCommandChanges;
            }

            // Existing attachments are loaded from the server only for a saved record that is not
            // being copied.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_parameter.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Attachments can be changed in every mode except view mode.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Opens the vessel listing only when the header has loaded a vessel with both a name and
        /// an id.
        /// </summary>
        private void NavigateVessel()
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null
                && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.VesselDetail.Id);
            }
        }
        #endregion

        /// <summary>
        /// Method for cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Dirty flags are cleared first, so that teardown does not count as unsaved work. The
            // Messenger registration is removed so that this instance stops receiving parts.
            ClearAllIsDirty();
            Messenger.Default.Unregister<ODSGasSupplytoShipDetailViewModel>(this, ID, AddLandedItems);
            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= this.RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }
            if (OdsGasLandingDetail != null)
            {
                OdsGasLandingDetail.SaveExecuted -= AdditionalOperationalSaveExecuted;
                OdsGasLandingDetail.PropertyChanged -= OnPropertyChange;
                OdsGasLandingDetail.Cleanup();
                OdsGasLandingDetail = null;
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
            if (_parameter != null)
            {
                // The delegates are cleared because the parameter object can be shared with child
                // views.
                _parameter.OnMapLandedItemsSelect = null;
                _parameter.OnSearchAndLinkAddItemsSelect = null;
            }

            if (PreviousLocationList != null)
            {
                PreviousLocationList.Cleanup();
                PreviousLocationList = null;
            }

            // The command fields are reset so that a later access recreates them, lazily as
            // before.
            _addLandedItemsCommand = null;
            _mapLandedItemsCommand = null;
            _editLandedItemsCommand = null;
            _deleteLandedItemsCommand = null;
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
