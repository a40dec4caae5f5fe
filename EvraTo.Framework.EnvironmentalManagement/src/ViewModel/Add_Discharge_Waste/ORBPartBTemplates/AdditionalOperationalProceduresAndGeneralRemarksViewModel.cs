/*
 * Drives a dialog that adds, edits, copies or views one waste discharge event record, built from a
 * template detail, attachments and optional additional-detail rows. RefreshAsync is the entry
 * point. The parameter decides whether a blank template is created or an existing one is loaded,
 * and then supporting data is fetched in parallel: vessel header, voyage for the start date,
 * electronic logbook lock date, location list, waste type lookup and additional-detail mappings.
 * Every fetch shares one cancellation token and raises and lowers an inherited busy counter, and
 * busy changes feed the save command's CanExecute. Saving runs ExecuteSave, then an optional
 * confirmation, then SaveAsync. The template's SaveExecuted event then triggers
 * UploadAttachmentsAsync, which clears dirty flags, broadcasts messages and closes the dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates
{
    /// <summary>
    /// Relies on inherited members for busy counting (AddIsBusy/RemoveIsBusy/ClearIsBusy), the
    /// shared cancellation token, NavigationContext dirty tracking and CloseAfterSave.
    /// </summary>
    public class AdditionalOperationalProceduresAndGeneralRemarksViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Set by RefreshAsync. Most helpers dereference it without a null check, so they must only
        /// run after RefreshAsync has assigned a non-null parameter.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        /// <summary>
        /// Copied from the parameter's MenuItem.Identifier. Used as the vessel key for every
        /// service request and for attachment uploads.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set to true at the end of both the add path and the load path. While true, SaveAsync
        /// always calls TemplateDetail.Save, and the change message reports Added.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// Accumulates the result inside Validate only. Each call resets it to true before
        /// combining the checks.
        /// </summary>
        private bool _isValidate;
        /// <summary>
        /// Enabled only when the parameter allows port events and the template is new, so editing
        /// an existing record locks it.
        /// </summary>
        private bool _isAtPortEnabled;
        private bool _isAtSeaEnabled;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private DocumentDetailCollectionViewModel _items;
        private AdditionalOperationalProcedureTemplateDetailsResponseViewModel _templateDetail;
        private SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> _additionalDetalControlList;
        private List<string> _previousLocationList;
        /// <summary>
        /// True only when the mapping service returned at least one row. It gates both validation
        /// and saving of the additional-detail rows.
        /// </summary>
        private bool _isAdditionalDetailVisible;
        private List<string> _latitudeDirectionList;
        private List<string> _longitudeDirectionList;
        /// <summary>
        /// Stays null until an approved electronic logbook lock date is returned. Its value is then
        /// copied to the template's MaxValidDate.
        /// </summary>
        private DateTime? _electronicLockDate;
        private string _cutOffDateMessage;
        /// <summary>
        /// When true, ExecuteSave skips the confirmation dialog and saves immediately.
        /// </summary>
        private bool _isFromApprovePopup;
        /// <summary>
        /// Propagated to each additional-detail row and used by CanUpdateAttachment to block
        /// attachment changes.
        /// </summary>
        private bool _isViewMode;
        private string _eventHeaderText;
        #endregion

        #region Properties
        public bool IsAtPortEnabled
        {
            get { return _isAtPortEnabled; }
            set { Set(() => IsAtPortEnabled, ref _isAtPortEnabled, value); }
        }

        public bool IsAtSeaEnabled
        {
            get { return _isAtSeaEnabled; }
            set { Set(() => IsAtSeaEnabled, ref _isAtSeaEnabled, value); }
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the voyage details.
        /// </summary>
        /// <value>
        /// The voyage details.
        /// </value>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public AdditionalOperationalProcedureTemplateDetailsResponseViewModel TemplateDetail
        {
            get { return _templateDetail; }
            set { Set(() => TemplateDetail, ref _templateDetail, value); }
        }

        public SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> AdditionalDetalControlList
        {
            get { return _additionalDetalControlList; }
            set { Set(() => AdditionalDetalControlList, ref _additionalDetalControlList, value); }
        }

        public List<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        public bool IsAdditionalDetailVisible
        {
            get { return _isAdditionalDetailVisible; }
            set { Set(() => IsAdditionalDetailVisible, ref _isAdditionalDetailVisible, value); }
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

        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        /// <summary>
        /// Filled only when a lock date exists. It names the logbook type and the lock date in long
        /// date format.
        /// </summary>
        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        public string EventHeaderText
        {
            get { return _eventHeaderText; }
            set { Set(() => EventHeaderText, ref _eventHeaderText, value); }
        }

        #region Commands
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            // Created lazily. Its CanExecute is re-evaluated through RaiseCommandChanges. Cleanup
            // nulls the field, so a later access builds a fresh command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanExecuteSave)); }
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Passes the dialog title and description to the navigation base class.
        /// </summary>
        public AdditionalOperationalProceduresAndGeneralRemarksViewModel() : base("Add Additional Operational Procedures and General Remarks", "Add Additional Operational Procedures and General Remarks dialog")
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Does nothing unless the parameter is an EnvironmentalManagementParameter with a
        /// MenuItem. Otherwise it picks the add path or the load path and finally sets the port/sea
        /// switches.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // The 'as' cast yields null for any other parameter type, and the null-conditional
            // check below then skips the whole body.
            _param = parameter as EnvironmentalManagementParameter;

            if (_param?.MenuItem != null)
            {
                IsViewMode = _param.IsViewMode;
                IsFromApprovePopup = _param.IsForApprove;
                _vesselId = _param.MenuItem.Identifier;

                var eventName = _param.DischargedType.GetDescription();
                // For example, if the discharge type description is "X", the header becomes "X
                // Details".
                EventHeaderText = string.Format("{0} Details", eventName);

                // Cancels loads still running from an earlier refresh before issuing the token
                // that all loads of this refresh share.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                // An existing record is opened only when both the vessel id and the discharge id
                // are present. Otherwise the dialog creates a new record.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    // Copy takes precedence over view mode. For example, CopyDischarge false and
                    // IsViewMode true gives "View X", and both false gives "Edit X".
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", eventName);
                    // Started without awaiting, so RefreshAsync returns while FetchDataAsync
                    // continues. The busy counter shows progress in the meantime.
                    var fetch = FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                }
                else
                {
                    Title = string.Format("Add {0}", eventName);

                    // Bound to main control.
                    CreateNewTemplateDetail();

                    // Uses the discharge id of the blank template just created, so attachments are
                    // bound to the new record.
                    InitialiseFileAttachments(_vesselId, TemplateDetail.WasteDischargeDetailModel.DischargeId, _param.DischargedType);

                    if (TemplateDetail != null && TemplateDetail.WasteDischargeDetailModel != null)
                    {
                        // Six independent loads run concurrently. Each one raises and lowers the
                        // busy counter around its own service call.
                        await Task.WhenAll
                        (
                            GetVesselHeaderDetail(_vesselId),
                            GetVoyageDetailsAsync(TemplateDetail.WasteDischargeDetailModel.StartDate, token),
                            GetElectronicLogbookLockDateAsync(token),
                            GetAditionalDetaillsAsync(_param.WasteDischargeId, token),
                            GetLocationListAsync(token),
                            GetOilWasteTypeAsync(TemplateDetail.WasteDischargeDetailModel.DischargeMethod, token)
                        );
                    }

                    // Runs only after all loads have finished, so values written during loading
                    // (EnoId, MaxValidDate) are set before dirty tracking starts.
                    TemplateDetail.StartMarkingDirtyAll();

                    _isEntityCreated = true;
                }

                // For example, ApplicableForPort true with a new template enables port. On an
                // existing record IsNew is false, so both switches end up disabled.
                IsAtPortEnabled = _param.ApplicableForPort && TemplateDetail != null && TemplateDetail.IsNew;
                IsAtSeaEnabled = _param.ApplicableForSea && TemplateDetail != null && TemplateDetail.IsNew;
            }
        }

        /// <summary>
        /// Re-queries the save command's CanExecute. It is called on busy changes, template and row
        /// property changes, and attachment collection changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Fills the fixed latitude/longitude direction lookups when the base class initialises the
        /// view model.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeTransferMethodLookups();
        }

        /// <summary>
        /// Combines base validation, template validation and, when visible, validation of every
        /// additional-detail row into one result.
        /// </summary>
        public override bool Validate()
        {
            _isValidate = true;

            if (!base.Validate())
                _isValidate &= base.Validate();

            // TemplateDetail.Validate() is evaluated before the earlier result is checked, so the
            // template's own errors surface even when base validation failed. A null template
            // gives false.
            _isValidate = TemplateDetail != null && TemplateDetail.Validate() && _isValidate;

            if (IsAdditionalDetailVisible)
            {
                // Visible rows with a null list give false. All() stops at the first failing row
                // and returns true for an empty list.
                _isValidate = AdditionalDetalControlList != null && AdditionalDetalControlList.All(x => x.Validate()) && _isValidate;
            }

            return _isValidate;
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Loads the location names. A cancelled call leaves the response null.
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

            // The existing list is always emptied. It is replaced only when the service returned
            // names, so an empty or cancelled result leaves an empty list bound.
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
        /// Looks up waste types for the current discharge type and the given method. The first
        /// returned lookup's Identifier becomes the template's EnoId.
        /// </summary>
        private async Task GetOilWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            AddIsBusy();

            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest
                {
                    DischargeType = _param.DischargedType,
                    Method = dischargeMethod
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or cancelled result leaves EnoId unchanged.
            if (response != null && response.Any())
            {
                if (TemplateDetail != null && TemplateDetail.WasteDischargeDetailModel != null)
                {
                    TemplateDetail.WasteDischargeDetailModel.EnoId = response.First().Identifier;
                }
            }
        }

        /// <summary>
        /// Rebuilds the additional-detail rows. It reuses the existing collection after Cleanup, or
        /// creates one bound to the NavigationContext.
        /// </summary>
        private async Task GetAditionalDetaillsAsync(string dischargeId, CancellationToken token)
        {
            if (AdditionalDetalControlList != null)
                AdditionalDetalControlList.Cleanup();
            else
                AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);

            var request = new EnvironmentAdditionalDetailEventMappingRequest();

            // Edit and view modes ask for the rows already stored against this discharge report.
            // Otherwise the rows are requested by the event type id alone.
            if (_param.IsEditMode || _param.IsViewMode)
            {
                request.VesselId = _vesselId;
                request.SourceId = dischargeId;
                request.SourceType = AdditionalDetailSourceType.DischargeReport.GetKeyValue();
            }
            else
            {
                request.EntId = _param.DischargedTypeId;
            }

            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // For a new template, each row is stamped with the discharge report source type
                // and this vessel id so that saving ties it to the record.
                if (TemplateDetail != null && TemplateDetail.IsNew)
                {
                    response.ForEach(item =>
                    {
                        item.SourceType = AdditionalDetailSourceType.DischargeReport.GetKeyValue();
                        item.VesselId = _vesselId;
                    });
                }

                // Rows are ordered by EamSortNo. For example, sort numbers 3, 1, 2 appear as 1, 2,
                // 3. Each row inherits the dialog's view mode.
                AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(x, NavigationContext, false) { IsViewMode = IsViewMode }));
                AdditionalDetalControlList.ToList().ForEach(x =>
                {
                    // Hooking PropertyChanged makes any row edit re-evaluate the save command.
                    // SetStartMarkDirty and UpdateIsRequired run after the row is added.
                    x.PropertyChanged += AdditionalDetalControlList_PropertyChanged;
                    x.SetStartMarkDirty();
                    x.UpdateIsRequired();
                });

                IsAdditionalDetailVisible = true;
            }
            else
            {
                IsAdditionalDetailVisible = false;
            }
        }

        /// <summary>
        /// Reuses the existing header view model when present, only updating its VesselId before
        /// refreshing. No cancellation token is passed.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Requests the voyage that covers the given date for this vessel.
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

            // The previous voyage is cleaned up and removed even when the new call is cancelled or
            // returns nothing, so the header then shows no voyage.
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
        /// Runs only with a vessel id. It asks for the lock date of the approved electronic logbook
        /// and applies it as the template's cut-off.
        /// </summary>
        private async Task GetElectronicLogbookLockDateAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.Approved.GetKeyValue(),
                    LogbookTypeId = EnvironmentalManagerLogbookType.Electronic.GetKeyValue()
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

                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    // Produces, for example, "The <logbook description> has been approved till
                    // <long date>. No past dated entries can be added." in the current culture's
                    // long date format.
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", EnvironmentalManagerLogbookType.Electronic.GetDescription(), ElectronicLockDate.Value.ToLongDateString());
                }

                if (TemplateDetail != null && TemplateDetail.WasteDischargeDetailModel != null)
                {
                    // Assigns whatever ElectronicLockDate currently holds. That may be null, or a
                    // value kept from an earlier call when this call returned no date.
                    TemplateDetail.WasteDischargeDetailModel.MaxValidDate = ElectronicLockDate;
                    TemplateDetail.WasteDischargeDetailModel.ValidEvent = "Cut Off";
                }
            }
        }

        /// <summary>
        /// Loads an existing template by discharge id, wraps it in a view model and wires the same
        /// handlers that CreateNewTemplateDetail wires for a blank one.
        /// </summary>
        private async Task GetAdditionalOperationalProcedureTemplateDetailAsync(string dischargeId, CancellationToken token)
        {
            AdditionalOperationalProcedureTemplateDetailsResponse response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetAdditionalOperationalProcedureTemplateDetails(dischargeId, token);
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
                if (response.WasteDischargeDetail != null)
                {
                    // Direction codes are trimmed, so a padded value such as "N " matches the
                    // "N"/"S"/"E"/"W" entries of the direction lookups.
                    if (response.WasteDischargeDetail.EndLatDirection != null)
                        response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();

                    if (response.WasteDischargeDetail.EndLongDirection != null)
                        response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();

                    if (response.WasteDischargeDetail.StartLatDirection != null)
                        response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();

                    if (response.WasteDischargeDetail.StartLongDirection != null)
                        response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                }

                // Replaces TemplateDetail with a new instance. Handlers attached to an earlier
                // instance stay on that instance.
                TemplateDetail = new AdditionalOperationalProcedureTemplateDetailsResponseViewModel(response, NavigationContext, false);
                TemplateDetail.SaveExecuted += TemplateDetailSaveExecuted;
                TemplateDetail.PropertyChanged += OnPropertyChange;

                //Additional Handling
                if (TemplateDetail.WasteDischargeDetailModel != null)
                {
                    TemplateDetail.WasteDischargeDetailModel.PropertyChanged += OnPropertyChange;
                    TemplateDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged += OnDischrageMethodChanged;
                    TemplateDetail.WasteDischargeDetailModel.StartOnlyDateChange += FetchVoyageDetails;
                    // The description check is replaced with a delegate that always returns true.
                    TemplateDetail.WasteDischargeDetailModel.ValidateDescription = () => true;
                }
            }
            else
            {
                // A null response, including one caused by cancellation, falls back to a blank
                // template so later steps always have a TemplateDetail.
                CreateNewTemplateDetail();
            }
        }

        /// <summary>
        /// Saves the template when there is something to save. Otherwise it uploads attachments,
        /// notifies listeners and closes directly.
        /// </summary>
        private async Task SaveAsync()
        {
            if (_param.CopyDischarge)
            {
                // In copy mode the source record's DischargeId is cleared, so the saved record
                // does not carry the original id.
                if (TemplateDetail.WasteDischargeDetail != null)
                {
                    TemplateDetail.WasteDischargeDetail.DischargeId = null;
                }
            }

            AddIsBusy();
            try
            {
                // The template is saved if the entity was flagged as created, if the template or
                // its discharge model is dirty, or if any visible additional-detail row is dirty.
                if (_isEntityCreated || (TemplateDetail != null && TemplateDetail.WasteDischargeDetailModel != null && (TemplateDetail.IsDirty || TemplateDetail.WasteDischargeDetailModel.IsDirty)) || (IsAdditionalDetailVisible && AdditionalDetalControlList != null && AdditionalDetalControlList.Any(x => x.IsDirty)))
                {
                    if (TemplateDetail.WasteDischargeDetail != null)
                    {
                        TemplateDetail.WasteDischargeDetail.DischargeType = _param.DischargedType;
                        TemplateDetail.WasteDischargeDetail.DischargeTypeId = _param.DischargedTypeId;
                    }

                    if (IsAdditionalDetailVisible && AdditionalDetalControlList != null && TemplateDetail.Entity != null)
                    {
                        // The additional details sent with the save are rebuilt from the current
                        // row entities on every save, replacing any earlier list.
                        TemplateDetail.Entity.AdditionalDetails = new List<EnvironmentAdditionalDetailEventMappingResponse>();
                        TemplateDetail.Entity.AdditionalDetails.AddRange(AdditionalDetalControlList.Select(x => x.Entity));
                    }
                    // Completion work (attachment upload, messages, closing) follows from the
                    // template's SaveExecuted event handled by TemplateDetailSaveExecuted.
                    await TemplateDetail.Save();
                }
                else if (!_isEntityCreated)
                {
                    // Reached only when nothing qualified for a template save. Pending attachments
                    // are uploaded against the existing discharge id.
                    if (Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId, TemplateDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EnvironmentEvents);
                    }

                    ClearAllIsDirty();
                    ClearIsBusy();

                    // Broadcasts a null string on the "EnvironmentAttachmentUploaded" token. Only
                    // recipients registered for that token receive it.
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");

                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        // Sends the discharge id to whoever registered for the parent's id token,
                        // so the opening view can react to this record.
                        Messenger.Default.Send(TemplateDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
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
        /// Saves only when Validate passes. Outside the approval popup, the user must first confirm
        /// the reminder about submitting for approval.
        /// </summary>
        private void ExecuteSave()
        {
            if (Validate())
            {
                if (!IsFromApprovePopup)
                {
                    var dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = validuser =>
                        {
                            // A null or false dialog result (Cancel or close) saves nothing.
                            if (validuser.HasValue && validuser.Value)
                            {
                                var task = SaveAsync();
                            }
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

        /// <summary>
        /// Save is allowed only while idle and when the navigation context reports unsaved changes.
        /// </summary>
        private bool CanExecuteSave()
        {
            return !IsBusy && NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Reacts to a discharge method change by clearing the barge name and reloading the waste
        /// type lookup for the new method.
        /// </summary>
        private void OnDischrageMethodChanged()
        {
            if (TemplateDetail.WasteDischargeDetailModel != null)
            {
                TemplateDetail.WasteDischargeDetailModel.BargeName = null;
            }

            // Releasing the shared token also cancels any other load still running from
            // RefreshAsync.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var response = GetOilWasteTypeAsync(TemplateDetail.WasteDischargeDetailModel.DischargeMethod, token);
        }

        /// <summary>
        /// Builds a blank template with defaults taken from the parameter and subscribes to its
        /// change events.
        /// </summary>
        private void CreateNewTemplateDetail()
        {
            var currentdate = DateTime.Now;

            TemplateDetail = new AdditionalOperationalProcedureTemplateDetailsResponseViewModel(NavigationContext, false);
            TemplateDetail.SaveExecuted += TemplateDetailSaveExecuted;
            TemplateDetail.PropertyChanged += OnPropertyChange;

            //Additional Handling
            if (TemplateDetail.WasteDischargeDetailModel != null)
            {
                // The start time is truncated to whole minutes. For example, 14:37:52.481 becomes
                // 14:37:00 on the same day.
                TemplateDetail.WasteDischargeDetailModel.StartDate = new DateTime(currentdate.Year, currentdate.Month, currentdate.Day, currentdate.Hour, currentdate.Minute, 0);
                TemplateDetail.WasteDischargeDetailModel.VesselId = _vesselId;
                // The discharge type key is parsed as an integer. Convert.ToInt32 throws on a
                // non-numeric key.
                TemplateDetail.WasteDischargeDetailModel.EnhType = Convert.ToInt32(_param.DischargedType.GetKeyValue());
                // Defaults to Overboard when the event applies at sea, and to InPort otherwise.
                TemplateDetail.WasteDischargeDetailModel.DischargeMethod = _param.ApplicableForSea ? DischargeMethod.Overboard : DischargeMethod.InPort;
                TemplateDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged += OnDischrageMethodChanged;
                TemplateDetail.WasteDischargeDetailModel.PropertyChanged += OnPropertyChange;
                TemplateDetail.WasteDischargeDetailModel.StartOnlyDateChange += FetchVoyageDetails;
                TemplateDetail.WasteDischargeDetailModel.ValidateDescription = () => true;
            }
        }

        /// <summary>
        /// Raised when only the start date changes. It reloads the voyage that matches the new
        /// date.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (TemplateDetail != null && TemplateDetail.WasteDischargeDetailModel != null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                var response = GetVoyageDetailsAsync(TemplateDetail.WasteDischargeDetailModel.StartDate, token);
            }
        }

        /// <summary>
        /// Any template or discharge-model property change re-evaluates the save command.
        /// </summary>
        private void OnPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Continues the save flow only when the event data is true and the saved entity carries
        /// its discharge detail.
        /// </summary>
        private void TemplateDetailSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e.Data && TemplateDetail != null && TemplateDetail.Entity != null && TemplateDetail.Entity.WasteDischargeDetail != null)
            {
                var attachmentUploaded = UploadAttachmentsAsync();
            }
        }

        /// <summary>
        /// Any additional-detail row property change re-evaluates the save command.
        /// </summary>
        private void AdditionalDetalControlList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Finishes a save. It uploads pending attachments against the saved discharge id, clears
        /// dirty state, broadcasts messages and closes the dialog.
        /// </summary>
        private async Task UploadAttachmentsAsync()
        {
            if (Items != null && Items.Any())
            {
                // With attachments pending but a blank discharge id, nothing here runs and the
                // dialog stays open.
                if (!string.IsNullOrWhiteSpace(TemplateDetail.Entity.WasteDischargeDetail.DischargeId))
                {
                    // The attachment source is pointed at the saved record's id before uploading,
                    // which matters when the record was just created or copied.
                    Items.Parameters.SourceId = TemplateDetail.Entity.WasteDischargeDetail.DischargeId;

                    var response = false;
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, TemplateDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EnvironmentEvents);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    ClearAllIsDirty();
                    ClearIsBusy();

                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");

                    // Reports Added when the entity was flagged created or the dialog is copying,
                    // and Changed otherwise.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(TemplateDetail.Entity.WasteDischargeDetail.DischargeId,
                    _param.DischargedType, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Added : ChangeTypes.Changed));

                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send(TemplateDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }

                    CloseAfterSave();
                }
            }
            else
            {
                // With no attachments the dirty state is still cleared, so closing and messaging
                // proceed exactly as after an upload.
                ClearAllIsDirty();
                ClearIsBusy();

                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send(TemplateDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                }

                // Something changed to flip the dirty flag, and no new attachments to save.
                Messenger.Default.Send(new DischargeEntityChangeMessage(TemplateDetail.Entity.WasteDischargeDetail.DischargeId,
                  _param.DischargedType, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Added : ChangeTypes.Changed));

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Resets dirty flags on the template, each row, the row collection, each attachment and
        /// the view model. As a result CanExecuteSave returns false afterwards.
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

            ClearIsDirty();
        }

        /// <summary>
        /// True only with a parameter whose CopyDischarge flag is set.
        /// </summary>
        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// Loads an existing record in two phases. Lock date and voyage need the loaded template's
        /// StartDate and must write into it, so they wait for the first phase.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The template, header, locations and additional details load concurrently. The
                // rows' IsNew check reads whatever TemplateDetail holds at that moment.
                await Task.WhenAll(GetAdditionalOperationalProcedureTemplateDetailAsync(dischargeId, token), GetVesselHeaderDetail(vesselId), GetLocationListAsync(token), GetAditionalDetaillsAsync(_param.WasteDischargeId, token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (TemplateDetail != null && TemplateDetail.WasteDischargeDetailModel != null)
            {
                // Attachments are set up only after the template exists, because they are keyed by
                // its discharge id.
                InitialiseFileAttachments(_vesselId, TemplateDetail.WasteDischargeDetailModel.DischargeId, _param.DischargedType);

                AddIsBusy();
                try
                {
                    await Task.WhenAll(GetElectronicLogbookLockDateAsync(token), GetVoyageDetailsAsync(TemplateDetail.WasteDischargeDetailModel.StartDate, token));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (TemplateDetail != null)
            {
                // Dirty tracking starts only after both phases, so values applied during loading
                // do not count as user edits.
                TemplateDetail.StartMarkingDirtyAll();
                _isEntityCreated = true;
            }
        }

        /// <summary>
        /// Creates the attachment collection once per view model instance. Later calls only refresh
        /// it.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (Items == null && _param != null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.EnvironmentalManagement,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    IsAuditLog = true,
                    CanEditFunc = CanUpdateAttachment,
                    Category = DocumentCategory.EnvironmentEvents,
                    EtxId = "GLAS00000083"
                });

                // Attachment additions and removals re-evaluate the save command. This handler is
                // removed again in Cleanup.
                Items.OnDocumentCollectionChanged += this.RaiseCommandChanges;
            }

            // Existing attachments are fetched only for a real discharge id outside copy mode.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Adding, editing and deleting attachments are all blocked in view mode. The argument is
        /// ignored.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode; //Access rights are maintained as common permission
        }

        /// <summary>
        /// The direction lookups hold the compass letters "N"/"S" and "E"/"W" that trimmed template
        /// values must match.
        /// </summary>
        private void InitialiseLatitudeLongitudeTransferMethodLookups()
        {
            LatitudeDirectionList = new List<string>
            {
                "N",
                "S"
            };

            LongitudeDirectionList = new List<string>
            {
                "E",
                "W"
            };
        }
        #endregion

        /// <summary>
        /// Unhooks handlers and cleans up child view models before base cleanup. Each reference is
        /// nulled, so a repeated Cleanup skips the work already done.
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
                Items.OnDocumentCollectionChanged -= this.RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }

            if (PreviousLocationList != null)
            {
                PreviousLocationList.Clear();
                PreviousLocationList = null;
            }

            if (AdditionalDetalControlList != null)
            {
                // Row handlers are removed before the collection is cleaned, so rows no longer
                // call back into this view model.
                AdditionalDetalControlList.ToList().ForEach(x =>
                {
                    x.PropertyChanged -= AdditionalDetalControlList_PropertyChanged;
                });

                AdditionalDetalControlList.Cleanup();
                AdditionalDetalControlList = null;
            }

            if (TemplateDetail != null)
            {
                if (TemplateDetail.WasteDischargeDetailModel != null)
                {
                    // Detaches the discharge model's property and start-date handlers before the
                    // template itself is cleaned up.
                    TemplateDetail.WasteDischargeDetailModel.PropertyChanged -= OnPropertyChange;
                    TemplateDetail.WasteDischargeDetailModel.StartOnlyDateChange -= FetchVoyageDetails;
                }

                TemplateDetail.SaveExecuted -= TemplateDetailSaveExecuted;
                TemplateDetail.PropertyChanged -= OnPropertyChange;

                TemplateDetail.Cleanup();
                TemplateDetail = null;
            }

            // Dropping the cached command means the next SaveCommand access creates a new one.
            _saveCommand = null;

            base.Cleanup();
        }
    }
}
