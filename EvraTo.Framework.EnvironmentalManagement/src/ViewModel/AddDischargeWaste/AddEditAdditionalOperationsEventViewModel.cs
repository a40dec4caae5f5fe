/*
 * Drives the screen that adds, edits, copies or views an additional operational event in a
 * vessel's waste discharge records. Refresh reads the navigation parameter and then takes one of
 * two paths: it loads an existing discharge through FetchDataAsync, or it builds a blank one
 * through CreateNewMachineryDischargeDetail. Either path also starts fetches for the vessel
 * header, the waste type lookup, the auto-approval flag, the voyage details and the logbook lock
 * date. Each fetch wraps its service call in AddIsBusy/RemoveIsBusy and swallows cancellation, and
 * the resulting busy state gates saving and closing. Saving runs Validate, an optional
 * confirmation dialog and the detail view model's Save. The detail's SaveExecuted event then
 * uploads attachments, clears dirty flags, sends messenger notices and closes, and Cleanup
 * detaches every handler that was hooked when the detail was created.
 */
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using System.ComponentModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// Owns one AdditionalOperationalGeneralRemarkDetailViewModel at a time and listens to it and
    /// to its nested WasteDischarge. Handlers are attached wherever a detail is created and
    /// detached only in Cleanup.
    /// </summary>
    public class AddEditAdditionalOperationsEventViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Set to true when the edit path starts loading and back to false at the end of
        /// SetOilWasteTypeAsync.
        /// </summary>
        private bool _isinitialised;
        private EnvironmentalManagementParameter _param;
        private string _vesselId;
        /// <summary>
        /// Becomes true the first time SetOilWasteTypeAsync sees a new detail. After that,
        /// SaveAsync always calls Save and the change message reports Add instead of Update.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// Stays false until Validate first runs, so RefreshValidate shows no validation errors
        /// before the user's first save attempt.
        /// </summary>
        private bool _isValidate;
        private bool _isFromApprovePopup;
        private string _cutOffDateMessage;
        /// <summary>
        /// Approval date of the vessel's environmental logbook. It becomes the discharge's
        /// MaxValidDate with the "Cut Off" event name.
        /// </summary>
        private DateTime? _electronicLockDate;
        private bool _isViewMode;
        private bool _isAutoApproval;
        private RelayCommand _saveCommand;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        /// <summary>
        /// Waste types for the current discharge method. It is used to resolve the discharge's
        /// EnoId into a Lookup.
        /// </summary>
        private List<Lookup> _wasteTypeList;
        private AdditionalOperationalGeneralRemarkDetailViewModel _additionalOperationalDetail;
        private DocumentDetailCollectionViewModel _items;

        #endregion

        #region Property
        /// <summary>
        /// When true, SaveAdditionalOperational saves directly and skips the confirmation dialog.
        /// </summary>
        public bool IsFromApprovePopup
        {
            get => _isFromApprovePopup;
            set => Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value);
        }
        public string CutOffDateMessage
        {
            get => _cutOffDateMessage;
            set => Set(() => CutOffDateMessage, ref _cutOffDateMessage, value);
        }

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
        public bool IsAutoApproval
        {
            get => _isAutoApproval;
            set => Set(() => IsAutoApproval, ref _isAutoApproval, value);
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public VesselVoyageResponseViewModel VoyageDetails
        {
            get => _voyageDetails;
            set => Set(() => VoyageDetails, ref _voyageDetails, value);
        }

        public List<Lookup> WasteTypeList
        {
            get => _wasteTypeList;
            set => Set(() => WasteTypeList, ref _wasteTypeList, value);
        }
        public AdditionalOperationalGeneralRemarkDetailViewModel AdditionalOperataionalDetail
        {
            get => _additionalOperationalDetail;
            set => Set(() => AdditionalOperataionalDetail, ref _additionalOperationalDetail, value);
        } 

        public DocumentDetailCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }
        /// <summary>
        /// Created on first access. Its CanExecute is re-queried through RaiseCommandChanges
        /// whenever busy state, detail properties or the attachment collection change.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveAdditionalOperational, CanSaveAdditionalOperational));
            }
        }
        #endregion
        public AddEditAdditionalOperationsEventViewModel() : base(string.Empty, string.Empty, null)
        {

        }

        /// <summary>
        /// Starts with an empty list so that the null checks in SetOilWasteTypeAsync pass on the
        /// first load.
        /// </summary>
        protected override void Initialise()
        {
            WasteTypeList = new List<Lookup>();
        }
        /// <summary>
        /// Does nothing unless the parameter is an EnvironmentalManagementParameter with a
        /// MenuItem. The vessel id comes from that MenuItem's Identifier.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _param = parameter as EnvironmentalManagementParameter;
            if (_param != null && _param.MenuItem != null)
            {  
                IsFromApprovePopup = _param.IsForApprove;
                IsViewMode = _param.IsViewMode;
                _vesselId = _param.MenuItem.Identifier;
                // The edit path needs both a vessel id and a discharge id. With either one
                // missing, the screen opens as a new entry.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    _isinitialised = true;
                    // CopyDischarge is checked before IsViewMode, so a copy opened in view mode is
                    // still titled "Copy …".
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : (IsViewMode ? "View {0}" : "Edit {0}"), DischargeType.AdditionalOperationalEvent.GetDescription());
                    // Cancels loads still running from an earlier Refresh before it starts a new
                    // token for this one.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // The task is not awaited. Refresh returns at once, and the busy count shows
                    // the load while it runs.
                    Task task = FetchDataAsync(_param.WasteDischargeId, _vesselId, token);


                }
                else
                {
                    Title = string.Format("Add {0}", DischargeType.AdditionalOperationalEvent.GetDescription());
                    // The detail must exist before the attachment list and fetches below read from
                    // it. The null discharge id keeps the attachment list from refreshing.
                    CreateNewMachineryDischargeDetail();
                    InitialiseFileAttachments(_vesselId, null, DischargeType.AdditionalOperationalEvent);
                    if (AdditionalOperataionalDetail != null && AdditionalOperataionalDetail.WasteDischarge != null)
                    {
                        ReleaseCurrentCancelationToken();
                        var currentToken = CreateCurrentCancelationToken();
                       // The five fetches run side by side and are not awaited. Waste types use
                       // the Transfer method set by CreateNewMachineryDischargeDetail, and the
                       // lock date reaches the detail through its IsNew check.
                       Task.WhenAll(GetVesselHeaderDetail(_vesselId), SetOilWasteTypeAsync(AdditionalOperataionalDetail.WasteDischarge.DischargeMethod, currentToken),
                               CheckIsDischargeAutoApproval(currentToken),
                               GetVoyageDetailsAsync(AdditionalOperataionalDetail.WasteDischarge.StartDate, currentToken),
                               GetElectronicLogbookLockDate(currentToken));
                        
                    }
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is blocked while the screen, the detail or the nested discharge is busy, and
        /// also when no detail has been built yet.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy && AdditionalOperataionalDetail != null && !AdditionalOperataionalDetail.IsBusy && AdditionalOperataionalDetail.WasteDischarge != null && !AdditionalOperataionalDetail.WasteDischarge.IsBusy;
        }

        /// <summary>
        /// Re-queries the Save command so that it turns off while any fetch holds the busy count.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        private void NavigateVesselDetails()
        {
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, false, true);
            }
        }
        /// <summary>
        /// On cancellation IsAutoApproval keeps its earlier value. Other exceptions from the
        /// service call pass to the caller.
        /// </summary>
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.WasteDischargeEntry, token);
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
        /// Re-runs the detail's validation only after the user has tried to save once.
        /// </summary>
        private void RefreshValidate()
        {
            if (AdditionalOperataionalDetail != null && _isValidate )
            {
                AdditionalOperataionalDetail.Validate();
            }
        }
        /// <summary>
        /// Loads an existing discharge by id. If the response is null, whether from cancellation or
        /// no result, a blank new detail is built so the screen still opens.
        /// </summary>
        private async Task SetMachineryDischargeDetailAsync(string dischargeId, CancellationToken token)
        {
            AdditionalOperationalGeneralRemarkDetail response = null;
            AddIsBusy();
            try
            {
                 response = await VMService.DataService.VesselEnvManService.GetAdditionalOperationalGeneralRemark(dischargeId, token);
                
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // Passes CopyDischarge so that the detail can treat the loaded record as a copy.
                AdditionalOperataionalDetail = new AdditionalOperationalGeneralRemarkDetailViewModel(_param.CopyDischarge, response, NavigationContext);
                if (AdditionalOperataionalDetail.WasteDischarge != null)
                {
                    // Runs before the handlers below are attached, so this call never reaches
                    // OnPropertyChange.
                    AdditionalOperataionalDetail.WasteDischarge.SetStartMarkDirty();
                }
                AdditionalOperataionalDetail.SaveExecuted += AdditionalOperationalSaveExecuted;
                AdditionalOperataionalDetail.PropertyChanged += OnPropertyChange;
                if (AdditionalOperataionalDetail.WasteDischarge != null)
                {
                    // FetchDataAsync awaits the lock date before calling this method, so
                    // ElectronicLockDate is already filled in here for loaded records too.
                    AdditionalOperataionalDetail.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    AdditionalOperataionalDetail.WasteDischarge.ValidEvent = "Cut Off";
                    AdditionalOperataionalDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                    AdditionalOperataionalDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                    AdditionalOperataionalDetail.WasteDischarge.AddAdditionalOperationalValidations();
                    if (WasteTypeList != null)
                    {
                        // On the first load the list may still be empty, because waste types are
                        // fetched later. FetchDataAsync repeats this match once they arrive.
                        AdditionalOperataionalDetail.WasteDischarge.WasteTypeLookup = WasteTypeList.FirstOrDefault(obj => obj.Identifier == AdditionalOperataionalDetail.WasteDischarge.EnoId);
                    }
                }

            }
            else
            {
                CreateNewMachineryDischargeDetail();
            }
        }
        /// <summary>
        /// Builds a blank discharge for the current vessel with Transfer as its method and hooks
        /// the same handlers as the load path. Cleanup relies on that to unhook them.
        /// </summary>
        private void CreateNewMachineryDischargeDetail()
        {
            DateTime currentDate = DateTime.Now;
            AdditionalOperataionalDetail = new AdditionalOperationalGeneralRemarkDetailViewModel(NavigationContext);
            // Drops seconds and fractions. For example, 14:37:52.8 becomes 14:37:00 on the same
            // day.
            AdditionalOperataionalDetail.WasteDischarge.StartDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, currentDate.Hour, currentDate.Minute, 0);
            AdditionalOperataionalDetail.WasteDischarge.VesselId = _vesselId;
            AdditionalOperataionalDetail.WasteDischarge.DischargeMethod = DischargeMethod.Transfer;
            AdditionalOperataionalDetail.WasteDischarge.AddAdditionalOperationalValidations();
            AdditionalOperataionalDetail.SaveExecuted += AdditionalOperationalSaveExecuted;
            AdditionalOperataionalDetail.PropertyChanged += OnPropertyChange;
            if (AdditionalOperataionalDetail.WasteDischarge != null)
            {
                AdditionalOperataionalDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                AdditionalOperataionalDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
            }
        }


        void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            RefreshValidate();
        }

        /// <summary>
        /// Any property change on the detail or its discharge re-queries the Save command. Only a
        /// DischargeMethod change also triggers revalidation.
        /// </summary>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
            switch (e.PropertyName)
            {
                case "DischargeMethod":
                    RefreshValidate();
                    break;
                case "IsInternalTransfer":
                    break;
            }
        }

        /// <summary>
        /// Fetches the waste types for this event type and method. The old list is cleared first,
        /// so after cancellation or an empty response the list stays empty.
        /// </summary>
        private async Task SetOilWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest
                {
                    DischargeType = DischargeType.AdditionalOperationalEvent,
                    Method = dischargeMethod
                }, token);

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (WasteTypeList != null)
            {
                WasteTypeList.Clear();
            }
            if (WasteTypeList != null && response != null && response.Any())
            {
                // Replaces the list with a new instance so that its property change reaches
                // bindings.
                WasteTypeList = new List<Lookup>(response);
            }
            // Auto-selects when nothing is chosen and exactly one type exists. A single lookup
            // becomes WasteTypeLookup, and its Description becomes EnoTypeCode.
            if (string.IsNullOrWhiteSpace(AdditionalOperataionalDetail.WasteDischarge.EnoId) && WasteTypeList != null && WasteTypeList.Count() == 1)
            {
                AdditionalOperataionalDetail.WasteDischarge.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                AdditionalOperataionalDetail.WasteDischarge.EnoTypeCode = WasteTypeList.FirstOrDefault().Description;
            }
            // Runs once for a new detail. It marks the detail and its discharge with
            // SetStartMarkDirty and records _isEntityCreated, which later decides Add versus
            // Update.
            if (!_isEntityCreated && AdditionalOperataionalDetail.IsNew)
            {
                AdditionalOperataionalDetail.SetStartMarkDirty();
                if (AdditionalOperataionalDetail.WasteDischarge != null)
                {
                    AdditionalOperataionalDetail.WasteDischarge.SetStartMarkDirty();
                }
                _isEntityCreated = true;
            }
            _isinitialised = false;
        }

        /// <summary>
        /// Fires after the detail's own Save. It only goes on when e.Data is true and the saved
        /// entity carries a discharge detail whose id can own the attachments.
        /// </summary>
        void AdditionalOperationalSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e.Data && AdditionalOperataionalDetail != null && AdditionalOperataionalDetail.Entity != null && AdditionalOperataionalDetail.Entity.WasteDischargeDetail != null)
            {
               Task task= UploadAttachments();
            }
        }
        /// <summary>
        /// With attachments, it uploads them under the saved discharge id before notifying and
        /// closing. Without attachments, it notifies and closes right away.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(AdditionalOperataionalDetail.Entity.WasteDischargeDetail.DischargeId))
                {
                    // Points the collection at the saved id. A new or copied record only gets its
                    // id once it is saved.
                    Items.Parameters.SourceId = AdditionalOperataionalDetail.Entity.WasteDischargeDetail.DischargeId;
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, AdditionalOperataionalDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.WasteDischargeFiles);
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
                
                    
                         // Clears dirty flags before closing, so the close is not held up as
                         // unsaved work.
                         ClearAllIsDirty();
                         ClearIsBusy();
                         Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                         // A record created in this session or copied from another is announced as
                         // Add. A loaded record that was edited is announced as Update.
                         Messenger.Default.Send(new DischargeEntityChangeMessage(AdditionalOperataionalDetail.Entity.WasteDischargeDetail.DischargeId, DischargeType.AdditionalOperationalEvent, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Add : ChangeTypes.Update));
                         if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                         {
                             // Sends the saved discharge id to whoever listens on the token named
                             // by ParentId.
                             Messenger.Default.Send(AdditionalOperataionalDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                         }
                         CloseAfterSave();
                }
            }
            else
            {
                    // No attachments to upload: the same clean-up and notices as the upload path,
                    // without the "EnvironmentAttachmentUploaded" message.
                    ClearAllIsDirty();
                    ClearIsBusy();
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send(AdditionalOperataionalDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    Messenger.Default.Send(new DischargeEntityChangeMessage(AdditionalOperataionalDetail.Entity.WasteDischargeDetail.DischargeId, DischargeType.AdditionalOperationalEvent, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Add : ChangeTypes.Update));
                    CloseAfterSave();
            }
        }

        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// Order matters. The lock date is awaited first so SetMachineryDischargeDetailAsync can
        /// apply it. Attachments, voyage and waste types run last because they need the loaded id,
        /// start date and method.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                await GetElectronicLogbookLockDate(token);
                await Task.WhenAll(SetMachineryDischargeDetailAsync(dischargeId, token),
                                   GetVesselHeaderDetail(vesselId),
                                   CheckIsDischargeAutoApproval(token));
                if( AdditionalOperataionalDetail != null && AdditionalOperataionalDetail.WasteDischarge != null)
                {
                    InitialiseFileAttachments(_vesselId, AdditionalOperataionalDetail.WasteDischarge.DischargeId, DischargeType.AdditionalOperationalEvent);
                    await Task.WhenAll(GetVoyageDetailsAsync(AdditionalOperataionalDetail.WasteDischarge.StartDate, token), SetOilWasteTypeAsync(AdditionalOperataionalDetail.WasteDischarge.DischargeMethod, token));
                    // Matches EnoId again, now against the freshly loaded waste type list.
                    AdditionalOperataionalDetail.WasteDischarge.WasteTypeLookup = WasteTypeList.FirstOrDefault(obj => obj.Identifier == AdditionalOperataionalDetail.WasteDischarge.EnoId);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the finally block, once the busy count for the whole load has been
            // released.
            AdditionalOperataionalDetail.SetStartMarkDirty(); 
        }
        /// <summary>
        /// Queries only when a vessel id is known. It asks for the approved environmental logbook's
        /// lock date, and without one ElectronicLockDate keeps its previous value.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.Approved.GetKeyValue(),
                    LogbookTypeId = EnvironmentalManagerLogbookType.EnvironmentalLogbook.GetKeyValue()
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
                if (response != null)
                {
                    if (response.LogbookLockDate != null)
                    {
                        ElectronicLockDate = response.LogbookLockDate;
                        // For example, with a lock date of the 3rd of March the message names that
                        // date in long format and warns that earlier entries are refused.
                        CutOffDateMessage = $"The {EnvironmentalManagerLogbookType.EnvironmentalLogbook.GetDescription()} has been approved till {ElectronicLockDate.Value.ToLongDateString()}. No past dated entries can be added.";
                    }
                }
                // Applies only to new details. Loaded ones get MaxValidDate in
                // SetMachineryDischargeDetailAsync.
                if (AdditionalOperataionalDetail != null && AdditionalOperataionalDetail.WasteDischarge != null && AdditionalOperataionalDetail.IsNew)
                {
                    AdditionalOperataionalDetail.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    AdditionalOperataionalDetail.WasteDischarge.ValidEvent = "Cut Off";
                }
            }
        }
        /// <summary>
        /// Handles StartOnlyDateChange, so the voyage shown follows the discharge's start date
        /// whenever the user changes it.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (AdditionalOperataionalDetail != null && AdditionalOperataionalDetail.WasteDischarge != null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                Task task = GetVoyageDetailsAsync(AdditionalOperataionalDetail.WasteDischarge.StartDate, token);
            }
        }

        /// <summary>
        /// The old VoyageDetails is cleaned up even when the new call returns nothing or is
        /// cancelled. This way a voyage for the previous date is never left on screen.
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            VesselVoyageRequest request = new VesselVoyageRequest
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
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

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
        /// The collection is built only once per screen and needs _param. A copy gets a null
        /// SourceId, so it starts with no attachments from the source record.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (Items == null && _param != null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.EventChanged,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    IsAuditLog = true,
                    CanEditFunc = CanUpdateAttachment,
                    Category = DocumentCategory.WasteDischargeFiles,
                    EtxId = "GLAS00000083"
                });
                // Attachment changes re-query the Save command, so adding a file alone can enable
                // saving.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;

            }
            // Loads the stored attachments only for an existing record that is not being copied.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Adding, editing and deleting attachments are all allowed exactly when the screen is not
        /// in view mode.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Reuses the header view model across refreshes and only changes its vessel id before
        /// reloading.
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
        /// Save is enabled only when nothing is loading and the navigation context reports unsaved
        /// changes.
        /// </summary>
        private bool CanSaveAdditionalOperational()
        {
            return !IsBusy && NavigationContext != null && NavigationContext.IsDirty;
        }
        /// <summary>
        /// Setting _isValidate first lets later DischargeMethod changes revalidate live. A missing
        /// detail always counts as invalid.
        /// </summary>
        public override bool Validate()
        {
            _isValidate = true;
           if(!base.Validate())
            {
                _isValidate = _isValidate && base.Validate();
            }
            _isValidate = AdditionalOperataionalDetail != null && AdditionalOperataionalDetail.Validate() && _isValidate;
            return _isValidate;
        }
        /// <summary>
        /// Nothing is saved while validation fails. Outside the approval popup, SaveAsync runs only
        /// when the dialog closes with OK, that is, with true.
        /// </summary>
        private void SaveAdditionalOperational()
        {
            if (Validate())
            {
                if (!IsFromApprovePopup)
                {
                    DialogParameters parameters = new DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = delegate (bool? validuser)
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                Task task = SaveAsync();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(parameters);
                }
                else 
                {
                    Task task = SaveAsync();
                }
            }
        }
        private async Task SaveAsync()
        {
            // Clearing the id makes the save create a new record instead of overwriting the
            // source.
            if (_param.CopyDischarge)
            {
                if (AdditionalOperataionalDetail.WasteDischargeDetail != null)
                {
                    AdditionalOperataionalDetail.WasteDischargeDetail.DischargeId = null;
                }
            }
            
            AddIsBusy();
            try
            {
            // The detail's Save runs for a newly created record or when the detail or its
            // discharge is dirty. Otherwise only the attachments changed, and they are uploaded
            // directly.
            if (_isEntityCreated || (AdditionalOperataionalDetail != null && AdditionalOperataionalDetail.WasteDischarge != null && (AdditionalOperataionalDetail.IsDirty || AdditionalOperataionalDetail.WasteDischarge.IsDirty)))
            {
                await AdditionalOperataionalDetail.Save();
            }
            else if (!_isEntityCreated)
            {
                if (Items != null && Items.Any())
                {
                    // Uses the existing discharge id, since this branch is reached only when no
                    // detail save happened.
                    await Items.UploadAttachments(_vesselId, AdditionalOperataionalDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.WasteDischargeFiles);
                }
                ClearAllIsDirty();
                ClearIsBusy();
                Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send(AdditionalOperataionalDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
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
        /// Clears the detail, its discharge, each attachment and then the screen itself, so that
        /// the navigation context is no longer dirty.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (AdditionalOperataionalDetail != null)
            {
                AdditionalOperataionalDetail.ClearIsDirty();
                if (AdditionalOperataionalDetail.WasteDischarge != null)
                {
                    AdditionalOperataionalDetail.WasteDischarge.ClearIsDirty();
                }
            }
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            ClearIsDirty();
        }
        /// <summary>
        /// Unhooks the same handlers that SetMachineryDischargeDetailAsync and
        /// CreateNewMachineryDischargeDetail attached, then cleans up and drops each child view
        /// model before the base clean-up.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }
            if (AdditionalOperataionalDetail != null)
            {
                AdditionalOperataionalDetail.SaveExecuted -= AdditionalOperationalSaveExecuted;
                AdditionalOperataionalDetail.PropertyChanged -= OnPropertyChange;
                if (AdditionalOperataionalDetail.WasteDischarge != null)
                {
                    AdditionalOperataionalDetail.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    AdditionalOperataionalDetail.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                }
                AdditionalOperataionalDetail.Cleanup();
                AdditionalOperataionalDetail = null;
            }
            if (WasteTypeList != null)
            {
                WasteTypeList.Clear();
                WasteTypeList = null;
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
            // Dropping the command means a later access to SaveCommand builds a fresh one.
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
