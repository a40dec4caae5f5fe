/*
 * Saves a work planning job, sends its permit approval outcome to the work planning API, uploads
 * its attachments, prints its job detail report and tears the dialog down. SaveAsync validates,
 * copies child view state into SharedObject through SetSave, then saves SharedObject.
 * SavePermitApprovalDetail picks one of three API requests (status update, reject or reopen) from
 * the approval rows. Each of these requests replaces the current cancellation token and, when the
 * API reports affected records, uploads pending attachments, raises the saved event and closes the
 * dialog. AddIsBusy and RemoveIsBusy are used in pairs around each call, and Cleanup unsubscribes
 * handlers and drops every child view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class PlanCOWDialogViewModel : BaseNavigationViewModel
    {
        #region Command implementations

        /// <summary>
        /// Does nothing, and shows no errors, when SharedObject is null. SetSave is awaited before
        /// the busy marker is added, so the risk factor step runs outside it.
        /// </summary>
        private async Task SaveAsync()
        {
            if (SharedObject != null)
            {
                bool valid = SharedObject.Validate();
                // The &= on bool does not short-circuit, so this view model's Validate runs even
                // when the shared object has already failed.
                valid &= Validate();

                if (valid)
                {
                    // SetSave must finish before Save so the entity already carries the user
                    // authority detail, the linked JSA id and the risk factor.
                    await SetSave();

                    AddIsBusy();
                    try
                    {
                        await SharedObject.Save();
                    }
                    finally
                    {
                        // In finally so the busy count is released even when Save throws; the
                        // exception still reaches the caller.
                        RemoveIsBusy();
                    }
                }
                else
                {
                    // Only SharedObject.ErrorList is shown, and nothing is shown when that list is
                    // empty.
                    ShowErrors();
                }
            }
        }

        /// <summary>
        /// The child SetSave calls run even when SharedObject or its Entity is null. LinkedJsaId is
        /// only overwritten when a JSA is linked, so any earlier value is kept otherwise.
        /// </summary>
        private async Task SetSave()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                SharedObject.Entity.WorkPlanningCurrentUserDetail = _userAuthorityDetail;

                if (_requirementLinksView != null && _requirementLinksView.LinkedJsaDetails != null)
                {
                    SharedObject.LinkedJsaId = _requirementLinksView.LinkedJsaDetails.JobId;
                }

                await SetRiskFactorAccordingToChecklist();
            }

            if (ChecklistView != null)
            {
                ChecklistView.SetSave();
            }

            if (TaskBreakdownView != null)
            {
                TaskBreakdownView.SetSave();
            }

            if (RelatedJobsView != null)
            {
                RelatedJobsView.SetSave();
            }
        }
        /// <summary>
        /// Returns without a request when the approval view is missing or fails validation.
        /// Branches are tried in order. Draft mode, or no rejected or reopened rows, gives a status
        /// update. Otherwise any rejected row gives a reject request. Otherwise a reopened row
        /// gives a reopen request. Example: rows Approved, Rejected and Pending with isDraftMode
        /// false take the reject branch, and the request carries the Approved and Rejected rows
        /// only.
        /// </summary>
        private void SavePermitApprovalDetail(bool isDraftMode)
        {
            if (_permitApprovalView != null && _permitApprovalView.Validate())
            {
                // In draft mode, rejected or reopened rows do not divert the request; everything
                // goes through the status update.
                if (!_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsRejected || x.IsReopened) || isDraftMode)
                {
                    UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                    {
                        PpwId = this.SharedObject.PpwId,
                        VesselId = _vesselId,
                        ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>(),
                        IsDraftMode = isDraftMode,
                        LinkedJsaId = (_requirementLinksView != null && _requirementLinksView.LinkedJsaDetails != null) ? _requirementLinksView.LinkedJsaDetails.JobId : null
                    };
                    // Every row's entity is sent, pending ones included.
                    request.ApprovalDetails.AddRange(_permitApprovalView.PermitAuthorityApprovalDetails.Select(x => x.Entity));

                    // Started without being awaited, so this method returns before the request
                    // finishes; the outcome is handled inside UpdateWorkPlanningStatusAsync.
                    Task task = UpdateWorkPlanningStatusAsync(request);
                }
                else if (_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsRejected))
                {
                    var request = new RejectWorkPlanningJobRequest()
                    {
                        VesselId = _vesselId,
                        PpwId = SharedObject != null ? SharedObject.PpwId : null,
                        ApprovalDetail = new List<WorkPlanningApprovalDetailResponse>()
                    };

                    // Rows still in Pending status, compared by their status key, are left out of
                    // the reject request.
                    request.ApprovalDetail.AddRange(_permitApprovalView.PermitAuthorityApprovalDetails.Where(x => x.MlaIdAuthorityStatus != EnumsHelper.GetKeyValue(COWPermitApprovalStatus.Pending)).Select(x => x.Entity));

                    Task task = RejectWorkAsync(request);
                }
                else if (_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsReopened))
                {
                    // Only the first reopened row supplies the approver ids and remarks; any
                    // further reopened rows are not sent. If that row's Entity is null, no request
                    // is made.
                    var workPlanningApprovalDetailResponse = _permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsReopened) ? _permitApprovalView.PermitAuthorityApprovalDetails.FirstOrDefault(x => x.IsReopened).Entity : null;
                    ReopenWorkPlanningJobRequest request = null;
                    if (workPlanningApprovalDetailResponse != null)
                    {
                        request = new ReopenWorkPlanningJobRequest()
                        {
                            PpwId = this.SharedObject.PpwId,
                            VesselId = _vesselId,
                            CrwId = workPlanningApprovalDetailResponse.ApproverCrwId,
                            CrwIdTp = workPlanningApprovalDetailResponse.ApproverCrwIdTemp,
                            RankId = workPlanningApprovalDetailResponse.ApproverCrwRnkId,
                            Remarks = workPlanningApprovalDetailResponse.Remarks,
                            RoleId = workPlanningApprovalDetailResponse.ApproverUsrRoleId,
                            UserId = workPlanningApprovalDetailResponse.ApproverUsrId
                        };

                        Task task = ReopenWorkPlanningJobAsync(request);
                    }
                }
            }
        }

        /// <summary>
        /// A cancellation is swallowed and leaves response null, so nothing after the call runs. A
        /// response with zero affected records also leaves the dialog open and the dirty flags set.
        /// </summary>
        private async Task ReopenWorkPlanningJobAsync(ReopenWorkPlanningJobRequest request)
        {
            // This outer busy marker is released once the request has completed, separately from
            // the inner one.
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            // A fresh token per request; the previous one is released first.
            CancellationToken token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            if (request != null)
            {
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.ReopenWorkPlanningJob(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            RemoveIsBusy();

            if (response != null && response.RecordsAffected > 0)
            {
                // Attachments are uploaded before the dialog is closed, while Items is still in
                // place.
                await UploadAttachments();

                ClearAllIsDirty();

                // Listeners are notified before CloseAfterSave runs.
                RaiseOnWorkPlanningJobSaved();

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Follows the same pattern as the reopen request, but also requires ApprovalDetail to be
        /// non-null. An empty detail list is still sent.
        /// </summary>
        private async Task RejectWorkAsync(RejectWorkPlanningJobRequest request)
        {
            // As with reopen, the outer AddIsBusy here is released once the request has
            // completed.
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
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
                finally
                {
                    RemoveIsBusy();
                }
            }
            RemoveIsBusy();

            if (response != null && response.RecordsAffected > 0)
            {
                await UploadAttachments();

                ClearAllIsDirty();

                RaiseOnWorkPlanningJobSaved();

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Validates again, this time with short-circuit &amp;&amp;, so this view model's Validate
        /// is skipped when the shared object fails; a failure here shows no errors. Unlike the
        /// reject and reopen paths, cancellation is not caught, so it surfaces in the returned
        /// task, and ClearAllIsDirty is not called on success.
        /// </summary>
        private async Task UpdateWorkPlanningStatusAsync(UpdateWorkPlanningStatusRequest request)
        {
            if (SharedObject != null && SharedObject.Validate() && Validate())
            {
                if (request != null)
                {
                    // The estimated completion date is taken from the shared object at send time,
                    // not when the request was built.
                    request.EstimatedCompletionDate = this.SharedObject.EstimatedCompletionDate;

                    if (_requirementLinksView != null && _requirementLinksView.LinkedJsaDetails != null)
                    {
                        // A linked JSA overrides the id set by the caller; otherwise the caller's
                        // value stays.
                        request.LinkedJsaId = _requirementLinksView.LinkedJsaDetails.JobId;
                    }
                }

                AddIsBusy();

                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                UpdateResponse<UpdateWorkPlanningStatusRequest> response;
                try
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.UpdateWorkPlanningStatus(request, cancelToken);
                }
                finally
                {
                    RemoveIsBusy();
                }

                // On success it uploads pending attachments, notifies listeners and closes the
                // dialog; when no records are affected the dialog stays open.
                if (response != null && response.RecordsAffected > 0)
                {
                    await UploadAttachments();

                    RaiseOnWorkPlanningJobSaved();

                    // Closing this dialog window
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Assumes SharedObject is non-null, which SaveAsync has already checked. Example:
        /// ErrorList {"A","B"} gives "Update following details before proceeding further :\n\n●
        /// A\n● B", since the separator also precedes the first item.
        /// </summary>
        private void ShowErrors()
        {
            if (SharedObject.ErrorList != null && SharedObject.ErrorList.Any())
            {
                string lineSeperator = "\n● ";
                var errorText = "Update following details before proceeding further :\n" + lineSeperator + string.Join(lineSeperator, SharedObject.ErrorList);
                VMService.DialogService.Alert(errorText);
            }
        }

        /// <summary>
        /// Opens the simultaneous operations dialog for this vessel and job, using the current
        /// navigation context.
        /// </summary>
        private void ViewSimOps()
        {
            var parameters = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                WorkPlanningId = SharedObject.PpwId
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSimultaneousOperationsDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// Printing needs a job id, because the report parameter is filled from PpwId.
        /// </summary>
        private bool CanPrintJobDetailReport()
        {
            return SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PpwId);
        }

        private void PrintJobDetailReport()
        {
            // Started without being awaited; busy state and progress are handled inside
            // PrintJobDetailReportAsync.
            Task task = PrintJobDetailReportAsync(SharedObject.PpwId);
        }

        public async Task PrintJobDetailReportAsync(string ppwId)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.AMOS_PERMIT_REPORT), token);
                if (reportRequest != null && !string.IsNullOrWhiteSpace(ppwId))
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        // A substring match, so every parameter name containing the marker is
                        // filled, not only an exact match.
                        if (reportParameter.ParameterName.Contains("@PPW_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ppwId };
                        }
                    }

                    // Progress is only created once an export will actually run.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, this.Progress, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Runs whether or not ProgressComplete already fired; the null check in
                // CleanupProgess makes a second call do nothing.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Reuses an existing indicator, so the completion handler is subscribed at most once per
        /// indicator.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribed before the reference is dropped, so the old indicator no longer
                // calls back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Releases the indicator as soon as the export reports completion, before the finally
        /// block in PrintJobDetailReportAsync runs.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }


        /// <summary>
        /// Matches the header exactly. When no bookmark is named "Links", FirstOrDefault sets
        /// SelectedItem to null.
        /// </summary>
        private void NavigateToLinkSection()
        {
            if (Bookmarks != null && Bookmarks.Any())
            {
                Bookmarks.SelectedItem = Bookmarks.FirstOrDefault(x => x.HeaderName == "Links");
            }
        }

        #endregion
        /// <summary>
        /// The date is editable only while there is no actual completion date and the dialog is not
        /// in view mode. The backing field is set directly, so the change is raised by hand.
        /// </summary>
        private void SetEstCompletionDateVisibility()
        {
            _canUpdateEstCompletionDate = (SharedObject != null && (SharedObject.ActualCompletionDate == null)) && !IsInViewMode;
            this.RaisePropertyChanged(() => CanUpdateEstCompletionDate);
        }
        /// <summary>
        /// The collection is built once, and only when a vessel id is known; a job without an id
        /// passes a null SourceId. Because creation happens only once, the change handler is also
        /// subscribed once, while Refresh runs on every call.
        /// </summary>
        private void InitialiseFileAttachments()
        {
            if (Items == null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters()
                {
                    SourceId = !string.IsNullOrWhiteSpace(_workPlanningId) ? _workPlanningId : null,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.WorkPlanning,
                    Category = DocumentCategory.ADHOCJob,
                    EtxId = "GLAS00000189"
                });
                Items.OnDocumentCollectionChanged += OnDocumentCollectionChanged;
            }
            // If no vessel id was set on first call, Items is still null here and is not
            // refreshed.
            if (Items != null)
            {
                Items.Refresh();
            }
        }

        private void OnDocumentCollectionChanged()
        {
            // The bookmark count is refreshed first, then command states, which may depend on the
            // attachments.
            UpdateAttachmentsCount();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The count is 0 when Items is null or empty. Example: AttachmentCount 2 renames the
        /// header to "Attachments (2)". Contains is used so a header already renamed with a count
        /// still matches next time. Only the first matching bookmark is updated.
        /// </summary>
        private void UpdateAttachmentsCount()
        {
            var attachmentsCount = (Items != null && Items.Any()) ? Items.AttachmentCount : 0;

            if (Bookmarks != null && Bookmarks.Any(x => x.HeaderName.Contains("Attachments")))
            {
                var checkListOtpion = Bookmarks.FirstOrDefault(x => x.HeaderName.Contains("Attachments"));
                if (checkListOtpion != null)
                {
                    checkListOtpion.HeaderName = "Attachments (" + attachmentsCount + ")";
                }
            }
        }

        /// <summary>
        /// Uploads only when at least one item has no EttId or is dirty, and the job id is known,
        /// so a job without an id uploads nothing. The whole collection is passed, and the boolean
        /// result is not used. Cancellation is swallowed.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (Items != null && Items.Any() && Items.Any(x => string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty) && !string.IsNullOrWhiteSpace(_workPlanningId))
            {
                // Upload Attachments
                if (!string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, _workPlanningId, DocumentCategory.ADHOCJob);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Clears dirty flags first, then for each child calls Cleanup where it has one and drops
        /// the reference. Commands and the saved event are nulled last, and base.Cleanup runs at
        /// the end. The view model is not meant to be used after this.
        /// </summary>
        public override void Cleanup()
        {
            this.ClearAllIsDirty();
            #region Cleanup Child Screens

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_sharedObject != null)
            {
                // Both bookmark validation handlers are removed before the shared object's own
                // Cleanup runs.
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

            #region AMOS Support Section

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

            // These fields only drop their reference; no Cleanup is called on them.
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

            if (_relatedJobsView != null)
            {
                _relatedJobsView.Cleanup();
                _relatedJobsView = null;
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
            #endregion
            #endregion

            #region Command de intialisation

            _saveAsDraftCommand = null;
            _submitForApprovalCommand = null;

            // Clearing the event releases every subscriber that was attached from outside the
            // dialog.
            OnWorkPlanningJobSaved = null;
            _viewJobDescriptionCommand = null;
            #endregion

            base.Cleanup();
        }
    }
}
