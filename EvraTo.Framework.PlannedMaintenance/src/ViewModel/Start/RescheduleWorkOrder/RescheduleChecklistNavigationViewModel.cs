/*
 * Runs the checklist step of a work order reschedule flow. RefreshAsync reads a navigation
 * parameter and takes over the shared detail object, which is either the counter-based or the
 * regular reschedule type. It then loads the work order header and the vessel header side by side.
 * Send and save-as-draft both stamp a status on that object, validate it and start its Save in the
 * background. The object's SaveExecuted event leads back into OnSaveExecuted, which broadcasts
 * messages, uploads attachments and calls CloseAfterSave. The _isCounterRequest flag set during
 * refresh decides which type every later cast expects, so RefreshAsync has to run before the
 * commands or Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class RescheduleChecklistNavigationViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _parentId;
        private string _workOrderId; 
        private DateTime _dueDate;
        /// <summary>
        /// True only when the shared object was a RescheduleCounterWODetailViewModel. Every command
        /// and Cleanup casts SaveRequest to the counter type when this is true and to
        /// RescheduleWorkOrderDetailViewModel otherwise, so the flag and SaveRequest must stay in
        /// step.
        /// </summary>
        private bool _isCounterRequest;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        /// <summary>
        /// Typed as Object because it holds either detail type. Only RefreshAsync replaces it, and
        /// only when the shared object matches one of the two types.
        /// </summary>
        private Object _saveRequest;
        private RelayCommand _goBackCommand;
        private RelayCommand _sendRequestCommand;
        private RelayCommand _saveAsDraftCommand;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public Object SaveRequest
        {
            get { return _saveRequest; }
            set { Set(() => SaveRequest, ref _saveRequest, value); }
        }

        /// <summary>
        /// Each command is built on first access and then reused from its field.
        /// </summary>
        public RelayCommand GoBackCommand => _goBackCommand ?? (_goBackCommand = new RelayCommand(GoBackRequest));

        public RelayCommand SendRequestCommand => _sendRequestCommand ?? (_sendRequestCommand = new RelayCommand(SendRescheduleRequest));

        public RelayCommand SaveAsDraftCommand => _saveAsDraftCommand ?? (_saveAsDraftCommand = new RelayCommand(SaveAsDraftRequest));

        public RescheduleChecklistNavigationViewModel()
            : base("Checklist", "Checklist")
        {
            // Only in design mode is an empty counter detail object assigned; at run time
            // SaveRequest stays null until RefreshAsync.
            if (IsInDesignMode)
            { 
                SaveRequest = new RescheduleCounterWODetailViewModel();
            }
        }

        public override async Task RefreshAsync(Object parameter)
        {
            // Reset first so that a refresh without a counter object falls back to the regular
            // path. If the parameter is not a PMSNavigationParameter, nothing else below runs.
            _isCounterRequest = false;
            PMSNavigationParameter navParam = parameter as PMSNavigationParameter;
            if (navParam != null)
            {
                _vesselId = navParam.VesselId;
                _workOrderId = navParam.WorkOrderId;
                _parentId = navParam.ParentId;
                _dueDate = navParam.DueDate;

                // The counter type is tested first; an object of neither type leaves SaveRequest
                // as it was.
                if (navParam.SharedObject != null && navParam.SharedObject is RescheduleCounterWODetailViewModel)
                {
                    SaveRequest = navParam.SharedObject as RescheduleCounterWODetailViewModel;
                    _isCounterRequest = true;
                }
                else if (navParam.SharedObject != null && navParam.SharedObject is RescheduleWorkOrderDetailViewModel)
                {
                    SaveRequest = navParam.SharedObject as RescheduleWorkOrderDetailViewModel;
                }
                
                // The previous token is released before a new one is made. The new token goes only
                // to GetHeaderDetails; the vessel header load takes none.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                // Both loads run at once and each manages its own busy marker.
                await Task.WhenAll(GetHeaderDetails(token), GetVesselHeaderDetail());
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // Built once and reused on later refreshes, where only VesselId changes; Cleanup sets
            // it back to null so the next refresh builds a new one.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            // The busy marker brackets only the detail refresh.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetHeaderDetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            WorkOrderRescheduleHeaderDetail headerDetails = null;
            try
            {
                // A blank work order id skips the service call. headerDetails then stays null and
                // an empty header view model is built below; a cancelled call ends the same way.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    headerDetails = await VMService.DataService.VesselServiceCoreAPI.GetWORescheduleHeaderDetail(_workOrderId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // HeaderDetails is replaced after every load, with data or without.
            if (headerDetails != null)
            {
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(headerDetails, NavigationContext, false);
            }
            else
            {
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(NavigationContext, false);
            }
        }

        private void SendRescheduleRequest()
        {
            // Sends with status New. The handler is attached even when validation fails, so a
            // later successful save still reaches OnSaveExecuted.
            if (_isCounterRequest)
            {
                RescheduleCounterWODetailViewModel entity = SaveRequest as RescheduleCounterWODetailViewModel;
                // The handler is detached before it is attached, so pressing send or draft more
                // than once keeps a single subscription.
                entity.SaveExecuted -= OnSaveExecuted;
                entity.SaveExecuted += OnSaveExecuted;
                entity.RescheduleStatus = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.New);

                if (entity.Validate())
                {
                    // Started without awaiting, so the command returns at once; the outcome
                    // arrives through SaveExecuted, not through this task.
                    _ = RequestRescheduleForRunningHours(entity);
                }
            }
            else 
            {
                RescheduleWorkOrderDetailViewModel entity = SaveRequest as RescheduleWorkOrderDetailViewModel;
                entity.SaveExecuted -= OnSaveExecuted;
                entity.SaveExecuted += OnSaveExecuted;
                entity.RescheduleStatusId = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.New);
                if (entity.Validate())
                {
                    _ = RequestReschedule(entity);
                }
            }
        }

        /// <summary>
        /// Acts only when the event carries true; null arguments or false leave the view open and
        /// send nothing.
        /// </summary>
        private void OnSaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            if (e != null)
            {
                if (e.Data)
                {
                    // true goes to listeners registered under the parent id and under
                    // RescheduleWorkOrderToken. JobStatus.Unseen is sent as a nullable JobStatus
                    // because the messenger matches recipients by message type as well as token.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(e.Data, _parentId);
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(e.Data, "RescheduleWorkOrderToken");
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send((JobStatus?)(JobStatus.Unseen), "WorkOrderRefreshToken");
                    
                    // When attachments exist, closing is left to SaveAttachments, after the
                    // upload. With no SaveRequest at all, the view closes here.
                    if (SaveRequest != null)
                    {
                        string id = null;
                        if (_isCounterRequest)
                        {
                            RescheduleCounterWODetailViewModel entity = SaveRequest as RescheduleCounterWODetailViewModel;
                            if (entity.Attachments != null)
                            {
                                // A counter request files its attachments under RequestId, while
                                // the regular branch below uses PorId.
                                id = entity.RequestId;
                                _ = SaveAttachments(id, entity.Attachments);
                            }
                        }
                        else
                        {
                            RescheduleWorkOrderDetailViewModel entity = SaveRequest as RescheduleWorkOrderDetailViewModel;
                            if (entity.Attachments != null)
                            {
                                id = entity.PorId;
                                _ = SaveAttachments(id, entity.Attachments);
                            }
                        }
                    }
                    else
                    {
                        CloseAfterSave();
                    }
                }
            }
        }

        private async Task SaveAttachments(string requestId, DocumentDetailCollectionViewModel attachments)
        {
            AddIsBusy();
            try
            {
                // The upload is skipped for an empty collection or a blank vessel or request id.
                // The view still closes afterwards in each of these cases, and also after a
                // cancelled upload.
                if (attachments != null && attachments.Any() && 
                    !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(requestId))
                {
                    await attachments.UploadAttachments(_vesselId, requestId, DocumentCategory.WorkOrderRescheduling);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            CloseAfterSave();
        }

        /// <summary>
        /// Same flow as sending, but it stamps Draft instead of New before validating and saving.
        /// </summary>
        private void SaveAsDraftRequest()
        {
            if (_isCounterRequest)
            {
                RescheduleCounterWODetailViewModel entity = SaveRequest as RescheduleCounterWODetailViewModel;
                entity.SaveExecuted -= OnSaveExecuted;
                entity.SaveExecuted += OnSaveExecuted;
                entity.RescheduleStatus = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft);

                if (entity.Validate())
                {
                    _ = RequestRescheduleForRunningHours(entity);
                }
            }
            else
            {
                RescheduleWorkOrderDetailViewModel entity = SaveRequest as RescheduleWorkOrderDetailViewModel;
                entity.SaveExecuted -= OnSaveExecuted;
                entity.SaveExecuted += OnSaveExecuted;
                entity.RescheduleStatusId = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft);

                if (entity.Validate())
                {
                    _ = RequestReschedule(entity);
                }
            }
        }

        /// <summary>
        /// Wraps the counter-based save in a busy marker. A cancelled save is swallowed, and
        /// success is reported only through the entity's SaveExecuted event.
        /// </summary>
        private async Task RequestRescheduleForRunningHours(RescheduleCounterWODetailViewModel entity)
        {
            AddIsBusy();
            try
            {
                if (entity != null)
                {
                    await entity.Save();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Same wrapper for the regular reschedule type, with the same cancellation and busy-marker
        /// handling.
        /// </summary>
        private async Task RequestReschedule(RescheduleWorkOrderDetailViewModel entity)
        {
            AddIsBusy();
            try
            {
                if (entity != null)
                {
                    await entity.Save();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Closes without saving anything.
        /// </summary>
        private void GoBackRequest()
        {
            CloseAfterSave();
        }

        /// <summary>
        /// Clears the dirty state of the shared object, then cleans up both header view models and
        /// sets them to null before the base cleanup runs. The cast follows _isCounterRequest, so
        /// it depends on the last refresh.
        /// </summary>
        public override void Cleanup()
        {
            if (SaveRequest != null)
            {
                if (_isCounterRequest)
                {
                    RescheduleCounterWODetailViewModel entity = SaveRequest as RescheduleCounterWODetailViewModel;
                    entity.ClearIsDirty();
                }
                else 
                {
                    RescheduleWorkOrderDetailViewModel entity = SaveRequest as RescheduleWorkOrderDetailViewModel;
                    entity.ClearIsDirty();
                }
            }

            if (HeaderDetails != null)
            {
                HeaderDetails.Cleanup();
                HeaderDetails = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            base.Cleanup();
        }
    }
}
