/*
 * Saves the permit-approval outcome of an ad hoc work-planning job, submits the job for permit
 * approval, prints its detail report as a PDF, keeps the job's file attachments and their bookmark
 * count current, and tears the view model down. Each server call follows the same pattern: raise
 * the busy counter, swap in a fresh cancellation token, await the work-planning API, then lower
 * the busy counter. When the response reports affected records, pending attachments are uploaded
 * before the saved event is raised and the view closes. Cleanup detaches event handlers from child
 * view models before cleaning them up, and calls the base cleanup last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Bookmark;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class AddEditAdhocJobViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        /// <summary>
        /// Nothing is sent unless the permit approval view exists and validates. With draft mode
        /// off and no detail rejected or reopened, no request is sent at all.
        /// </summary>
        private void SavePermitApprovalDetail(bool isDraftMode)
        {
            if (_permitApprovalView != null && _permitApprovalView.Validate())
            {
                // Draft mode, or any rejected or reopened detail, sends a status update carrying
                // every approval detail; the linked JSA id is taken from the requirement links
                // view when one is linked.
                if (_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsRejected || x.IsReopened) || isDraftMode)
                {
                    UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest
                    {
                        PpwId = SharedObject?.PpwId,
                        VesselId = _vesselId,
                        ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>(),
                        IsDraftMode = isDraftMode,
                        LinkedJsaId = _requirementLinksView != null && _requirementLinksView.LinkedJsaDetails != null ? _requirementLinksView.LinkedJsaDetails.JobId : null
                    };

                    // The Entity of each detail view model is copied into the request, so the
                    // server receives the plain approval records rather than the view models.
                    request.ApprovalDetails.AddRange(_permitApprovalView.PermitAuthorityApprovalDetails.Select(x => x.Entity));

                    // The update is started without awaiting it, so this method returns before the
                    // server replies; saving attachments and closing happen inside the async
                    // method.
                    _ = UpdateWorkPlanningStatusAsync(request);
                }

                else if (_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsRejected))
                {

                    RejectWorkPlanningJobRequest request = new RejectWorkPlanningJobRequest
                    {
                        VesselId = _vesselId,
                        PpwId = SharedObject?.PpwId,
                        ApprovalDetail = new List<WorkPlanningApprovalDetailResponse>()
                    };

                    // Approval details whose authority status key matches MailUnsent are left out
                    // of the rejection request.
                    request.ApprovalDetail.AddRange(_permitApprovalView.PermitAuthorityApprovalDetails
                        .Where(x => x.MlaIdAuthorityStatus != COWPermitApprovalStatus.MailUnsent.GetKeyValue())
                        .Select(x => x.Entity));

                    _ = RejectWorkAsync(request);
                }
                else if (_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsReopened))
                {
                    // Only the first reopened detail supplies the approver, rank, role and remarks
                    // for the reopen request.
                    var values = _permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsReopened)
                        ? _permitApprovalView.PermitAuthorityApprovalDetails.FirstOrDefault(x => x.IsReopened).Entity : null;

                    ReopenWorkPlanningJobRequest request = null;
                    if (values != null)
                    {
                        request = new ReopenWorkPlanningJobRequest
                        {
                            PpwId = SharedObject.PpwId,
                            VesselId = _vesselId,
                            CrwId = values.ApproverCrwId,
                            CrwIdTp = values.ApproverCrwIdTemp,
                            RankId = values.ApproverCrwRnkId,
                            Remarks = values.Remarks,
                            RoleId = values.ApproverUsrRoleId,
                            UserId = values.ApproverUsrId
                        };

                        _ = ReopenWorkPlanningJobAsync(request);
                    }
                }
            }
        }

        private async Task ReopenWorkPlanningJobAsync(ReopenWorkPlanningJobRequest request)
        {
            // Each AddIsBusy call is matched by a RemoveIsBusy call, so the busy counter is
            // lowered again before the success path runs.
            AddIsBusy();
            // The current cancellation token is replaced with a new one, which is the token handed
            // to the API call below.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            if (request != null)
            {
                AddIsBusy();
                try
                {
                    // A cancelled call is swallowed, leaving response null so the success steps
                    // below are skipped.
                    response = await VMService.DataService.SSWorkPlanningAPI.ReopenWorkPlanningJob(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally { RemoveIsBusy(); }
            }
            RemoveIsBusy();

            // Attachments are uploaded before the saved event is raised and the view closes, so
            // they are stored only once the job update has succeeded.
            if (response?.RecordsAffected > 0)
            {
                // Save attachments after work planning was saved/submitted
                await UploadAttachments();
                ClearAllIsDirty();
                RaiseOnWorkPlanningJobSaved();
                CloseAfterSave();
            }
        }
        private async Task RejectWorkAsync(RejectWorkPlanningJobRequest request)
        {
            // Each AddIsBusy call is matched by a RemoveIsBusy call.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            // A missing request or approval list skips the server call; response stays null and
            // the view remains open.
            if (request != null && request.ApprovalDetail != null)
            {
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.RejectWorkPlanningJob(request, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                finally { RemoveIsBusy(); }

            }
            RemoveIsBusy();

            // The success steps match those of the reopen path: upload attachments, clear dirty
            // flags, raise the saved event, close.
            if (response?.RecordsAffected > 0)
            {
                // Save attachments after work planning was saved/submitted
                await UploadAttachments();
                ClearAllIsDirty();
                RaiseOnWorkPlanningJobSaved();
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Submission requires the requirement links section to validate; the request starts with
        /// an empty approval list, and UpdateWorkPlanningStatusAsync adds the estimated completion
        /// date and linked JSA before sending.
        /// </summary>
        private void SubmitForPermitApproval()
        {
            if (_requirementLinksView != null && _requirementLinksView.Validate())
            {
                UpdateWorkPlanningStatusRequest request =
                    new UpdateWorkPlanningStatusRequest
                    {
                        PpwId = SharedObject.PpwId,
                        VesselId = _vesselId,
                        ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>()
                    };

                _ = UpdateWorkPlanningStatusAsync(request);
            }
        }
        private async Task UpdateWorkPlanningStatusAsync(UpdateWorkPlanningStatusRequest request)
        {
            // The whole call, busy state included, is skipped when the shared job object or this
            // view model fails validation.
            if (SharedObject != null && SharedObject.Validate() && Validate())
            {
                if (request != null)
                {
                    // The estimated completion date is always taken from the shared object, and
                    // the linked JSA id overwrites any value the caller set whenever a JSA is
                    // linked.
                    request.EstimatedCompletionDate = SharedObject.EstimatedCompletionDate;
                    if (_requirementLinksView != null && _requirementLinksView.LinkedJsaDetails != null)
                    {
                        request.LinkedJsaId = _requirementLinksView.LinkedJsaDetails.JobId;
                    }

                }

                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                UpdateResponse<UpdateWorkPlanningStatusRequest> response;
                try
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.UpdateWorkPlanningStatus(request, cancelToken);
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null response or zero affected records leaves the view open with its edits
                // intact.
                if (response?.RecordsAffected > 0)
                {
                    await UploadAttachments();
                    RaiseOnWorkPlanningJobSaved();
                    CloseAfterSave();
                }
            }

        }

        private void ViewSimOps()
        {
            // The simultaneous-operations dialog is opened for this vessel and the job's PpwId.
            PMSNavigationParameter navigationArgs = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                WorkPlanningId = SharedObject.PpwId
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSimultaneousOperationsDialog(NavigationContext, navigationArgs);
        }
        private bool CanPrintJobDetailReport()
        {
            // A missing shared object or a blank PpwId disables printing.
            return SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PpwId);
        }
        private void PrintJobDetailReport()
        {
            _ = PrintJobDetailReportAsync(SharedObject.PpwId);
        }

        /// <summary>
        /// The report definition is fetched by its registered filename key and exported as a PDF
        /// for the given job id. When no definition comes back or the id is blank, nothing is
        /// exported, but the finally block still lowers the busy counter and drops the progress
        /// indicator.
        /// </summary>
        public async Task PrintJobDetailReportAsync(string ppwId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.JobAdhocDetail.GetKeyValue(), token);

                if (reportRequest != null && !string.IsNullOrWhiteSpace(ppwId))
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Any parameter whose name contains @PPW_ID gets a one-element value list
                        // holding the job id; other parameters keep their stored values.
                        if (reportParameter.ParameterName.Contains("@PPW_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { ppwId };
                        }
                    }

                    // The progress indicator has to exist before the export so that Progress is
                    // not null when it is passed in.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// A single indicator is reused while one exists, so the completion handler is subscribed
        /// only once.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// The null check lets this run twice without harm, once from the completion event and once
        /// from the finally block of the export.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void NavigateToLinkSection()
        {
            if (Bookmarks != null && Bookmarks.Any())
            {
                // Only a bookmark titled exactly Links is chosen; with none, FirstOrDefault clears
                // the selection to null.
                Bookmarks.SelectedItem = Bookmarks.FirstOrDefault(x => x.HeaderName == "Links");
            }
        }

        private void SetEstCompletionDateVisibility()
        {
            // The date is editable only for an existing job with no actual completion date outside
            // view mode; for example, a job with an actual completion date set gives false. The
            // property change is raised because the backing field is set directly.
            _canUpdateEstCompletionDate = SharedObject != null && !SharedObject.ActualCompletionDate.HasValue && !IsInViewMode;
            RaisePropertyChanged(() => CanUpdateEstCompletionDate);
        }

        private void InitialiseFileAttachments()
        {
            // The attachment collection is built once per vessel. When the vessel id is blank,
            // Items stays null and the Refresh call below is skipped.
            if (Items == null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                // A blank work-planning id gives a null SourceId.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = !string.IsNullOrWhiteSpace(_workPlanningId) ? _workPlanningId : null,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.PlannedMaintSchedule,
                    Category = DocumentCategory.WPJobAttachments,
                    EtxId = "GLAS00000189"
                });

                // Collection changes update the bookmark count and re-evaluate command states.
                Items.OnDocumentCollectionChanged += OnDocumentCollectionChanged;
            }

            // Refresh runs on every call, including when the collection already exists.
            Items?.Refresh();
        }

        private void OnDocumentCollectionChanged()
        {
            UpdateAttachmentsCount();

            RaiseCommandChanges();
        }

        private void UpdateAttachmentsCount()
        {
            // AttachmentCount is read only when the collection holds items; a null or empty
            // collection shows 0.
            var attachmentsCount = Items != null && Items.Any()
                ? Items.AttachmentCount
                : 0;

            if (Bookmarks != null && Bookmarks.Any(x => x.HeaderName.Contains("Attachments")))
            {
                var selection = Bookmarks.FirstOrDefault(x =>
                    x.HeaderName.Contains("Attachments"));

                if (selection != null)
                {
                    // For example, three attachments give the header Attachments (3); the text
                    // still contains Attachments, so later updates find the same bookmark.
                    selection.HeaderName = "Attachments (" + attachmentsCount + ")";
                }
            }
        }

        private async Task UploadAttachments()
        {
            // An upload happens only when some item has a blank EttId or is dirty and the
            // work-planning id is not blank; otherwise the method returns at once.
            if (Items != null && Items.Any() && Items.Any(x => string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty)
                && !string.IsNullOrWhiteSpace(_workPlanningId))
            {
                if (!string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    var response = false;
                    AddIsBusy();
                    try
                    {
                        // Cancellation during the upload is swallowed, and the finally block
                        // always lowers the busy counter.
                        response = await Items.UploadAttachments(_vesselId, _workPlanningId,
                        DocumentCategory.WPJobAttachments);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally { RemoveIsBusy(); }

                }
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Cleanup this instance.
        /// </summary>
        public override void Cleanup()
        {

            // Dirty flags are cleared before the child view models are released.
            ClearAllIsDirty();

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_sharedObject != null)
            {
                // The handlers are detached before the shared object is cleaned up, so it can no
                // longer call back into this view model afterwards.
                _sharedObject.CheckBookmarkSectionIsValid -= SetJobDetailsValidationIndication;
                _sharedObject.CheckBookmarkSectionIsValid -= SetToolboxTalkValidationIndication;
                _sharedObject.PropertyChanged -= OnSharedObjectPropertyChanged;
                _sharedObject.SaveExecuted -= SharedObject_SaveExecuted;
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_bookmarks != null)
            {
                _bookmarks.Cleanup();
                _bookmarks = null;
            }

            if (_checklistView != null)
            {
                _checklistView.Cleanup();
                _checklistView = null;
            }

            if (_taskBreakdownView != null)
            {
                _taskBreakdownView.Cleanup();
                _taskBreakdownView = null;
            }

            if (_issueAuthorityApprovalView != null)
            {
                _issueAuthorityApprovalView.Cleanup();
                _issueAuthorityApprovalView = null;
            }

            if (_requirementLinksView != null)
            {
                _requirementLinksView.Cleanup();
                _requirementLinksView = null;
            }

            if (_workPlanningLocations != null)
            {
                _workPlanningLocations.Cleanup();
                _workPlanningLocations = null;
            }

            // Some fields are only set to null without a Cleanup call, while child view models get
            // Cleanup first.
            if (_pmsParameters != null)
            {
                _pmsParameters = null;
            }

            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            if (_jobDescriptionDetail != null)
            {
                _jobDescriptionDetail = null;
            }

            if (_workOrderRequirements != null)
            {
                _workOrderRequirements = null;

            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_reopenedJobDetails != null)
            {
                _reopenedJobDetails = null;
            }

            if (_communicationProtocolMethodList != null)
            {
                _communicationProtocolMethodList = null;
            }

            if (_selectedCommunicationProtocolMethod != null)
            {
                _selectedCommunicationProtocolMethod = null;
            }

            _saveAsDraftCommand = null;
            _submitForApprovalCommand = null;

            // Clearing the event drops every subscriber to the job-saved notification.
            OnWorkPlanningJobSaved = null;

            // Base cleanup runs last, after all child view models have been released.
            base.Cleanup();
        }
        #endregion
    }
}
