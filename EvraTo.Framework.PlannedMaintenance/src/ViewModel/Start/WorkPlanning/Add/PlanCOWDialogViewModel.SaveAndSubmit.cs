/*
 * Saves and submits a work planning job, choosing what to send by the job's current workflow
 * status. SetButtonsVisibilityBasedOnStatus turns _workPlanningStatusId into a set of stage flags.
 * CanSaveAsDraft, CanSubmitForApproval, SaveAsDraft and SubmitForApproval then read those flags to
 * decide which child view supplies data and which service request is built. Most paths build a
 * status update, reject or reopen request from a child view's approval detail and start the async
 * call without awaiting it. The closure path awaits its own save, uploads attachments, clears
 * dirty tracking across the views and navigation contexts, raises the saved event and closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows;
using EvraTo.Framework.Resource.Cow;
using EvraTo.Framework.Resource.SchedMaintenance;
using EvraTo.Framework.Resource.WorkPlanning;
using System.Net.Http;
using Newtonsoft.Json;
using System.Security.Policy;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class PlanCOWDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Copies the task, performing-authority, attribute and date fields of SharedObject.Entity
        /// into a new response. When SharedObject or its Entity is null, a response with no fields
        /// set is returned instead of null.
        /// </summary>
        private WorkPlanningDetailResponse SetAdhocJobDataForJsa()
        {
            var updateSUD = new WorkPlanningDetailResponse();
            if (SharedObject != null && SharedObject.Entity != null)
            {

                updateSUD.TaskName = SharedObject.Entity.TaskName;
                updateSUD.TaskDescription = SharedObject.Entity.TaskDescription;
                updateSUD.PerformingAuthorityCrwId = SharedObject.Entity.PerformingAuthorityCrwId;
                updateSUD.PerformingAuthorityCrwIdTp = SharedObject.Entity.PerformingAuthorityCrwIdTp;
                updateSUD.PerformingAuthorityRnkId = SharedObject.Entity.PerformingAuthorityRnkId;
                updateSUD.PerformingAuthoritySurname = SharedObject.Entity.PerformingAuthoritySurname;
                updateSUD.PerformingAuthorityForename = SharedObject.Entity.PerformingAuthorityForename;
                updateSUD.AttributeValues = SharedObject.Entity.AttributeValues;
                updateSUD.PlanDate = SharedObject.Entity.PlanDate;
                updateSUD.EstimatedCompletionDate = SharedObject.Entity.EstimatedCompletionDate;

                // When the breakdown view is missing or has no items, TaskBreakdownList is left as
                // the new response has it.
                if (_taskBreakdownView != null &&
                    _taskBreakdownView.TaskBreakdownItems != null &&
                    _taskBreakdownView.TaskBreakdownItems.Any())
                {
                    // Rows flagged IsDeleted are dropped, so breakdown rows removed in the view
                    // are not included; the remaining rows contribute their Entity objects.
                    updateSUD.TaskBreakdownList = _taskBreakdownView.TaskBreakdownItems.Where(x => !x.IsDeleted).Select(x => x.Entity).ToList();
                }
            }

            return updateSUD;
        }

        /// <summary>
        /// Resets dirty tracking on this view model, on each child view that exists and on the
        /// navigation context chain, so nothing still reports unsaved changes after a successful
        /// save. SaveClosureDetailAsync calls it after the upload and before closing.
        /// </summary>
        private void ClearAllIsDirty()
        {
            ClearIsDirty();
            RemoveIsDirty();
            
            // Any child view may be null at this point, so each one is checked before its dirty
            // state is cleared.
            if (ChecklistView != null)
            {
                ChecklistView.ClearViewDirty();
            }
            if (TaskBreakdownView != null)
            {
                TaskBreakdownView.ClearViewDirty();
            }
            if(_requirementLinksView != null)
            {
                _requirementLinksView.ClearIsDirty();
            }
            if(_permitApprovalView != null)
            {
                _permitApprovalView.ClearViewDirty();
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                // Clears the parent context as well as the current one, so the change state is
                // reset up the chain.
                if(NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
                // Repeats the parent null test so that reaching the grandparent cannot throw when
                // there is no parent.
                if(NavigationContext.ParentNavigationContext != null && NavigationContext.ParentNavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }
            if (_toolboxTalkView != null)
            {
                _toolboxTalkView.ClearViewDirty();
            }
            if(_startWorkView != null)
            {
                _startWorkView.ClearViewDirty();
            }
            if (_completeWorkView != null)
            {
                _completeWorkView.ClearViewDirty();
            }
            if (_issueAuthorityApprovalView != null)
            {
                _issueAuthorityApprovalView.ClearViewDirty();
            }
            if(_awaitingClosureView != null)
            {
                // The closure view is reset through its own ClearAllIsDirty rather than
                // ClearViewDirty.
                _awaitingClosureView.ClearAllIsDirty(); 
            }

        }

        /// <summary>
        /// Maps the status id onto stage flags, and at most one branch runs. For example, a status
        /// equal to the WorkStarted key sets only _isCompleteWorkStage. An empty or whitespace
        /// status is treated like Planned or Rejected, as the initial stage. A status matching no
        /// branch sets no flag.
        /// </summary>
        private void SetButtonsVisibilityBasedOnStatus()
        {

          if (string.IsNullOrWhiteSpace(_workPlanningStatusId) || _workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Planned) || _workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Rejected))
            {
                _isInitialStage = true;
                // In the initial stage, job details are editable only when the dialog is not in
                // view mode.
                _canUpdateJobDetails = !IsInViewMode;
            }
                      
           else  if(_workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.AwaitingIssueAuthorityApproval))
            {
                _isAwaitingForIssueAuthorityApproval = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.PendingLinks))
            {
                _isPendingLinksStage = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.AwaitingPermitApproval))
            {
                _isAwaitingPermitApproval = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.AwaitingAreaAuthorityApproval))
            {
                _isAwaitingAreaAuthorityApproval = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.OfficeApproval))
            {
                _isOfficeApproval = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.ToolboxTalkPending))
            {
                // ToolboxTalkPending raises two flags. SubmitForApproval tests the toolbox flag
                // before any branch that could use the other one.
                _isToolboxTalkStage = true;
                _isApprovalToStartWorkStage = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.ApprovalToStartWork))
            {
                // Stage Approval to Start Work
            }
            else if(_workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.ApprovedToStartWork))
            {
                // ApprovedToStartWork moves the dialog to the start work stage, and WorkStarted
                // moves it to the complete work stage. Neither stage has a submit branch in
                // SubmitForApproval.
                _isStartWorkStage = true;
            }
            else if(_workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.WorkStarted))
            {
                _isCompleteWorkStage = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.AwaitingClosure))
            {
                _isAwaitingClosureStage = true;

            }
            
                // Notifications for every stage property are raised whichever branch ran, so the
                // bindings re-read all the flags.
                RaisePropertyChanged(() => CanUpdateJobDetails);
                RaisePropertyChanged(() => IsInitialStage);
                RaisePropertyChanged(() => IsAwaitingForIssueAuthorityApproval);
                RaisePropertyChanged(() => IsPendingLinksStage);
                

            RaisePropertyChanged(() => IsAwaitingPermitApproval);
            RaisePropertyChanged(() => IsAwaitingAreaAuthorityApproval);
            RaisePropertyChanged(() => IsOfficeApproval);
            RaisePropertyChanged(() => IsToolboxTalkStage);
            RaisePropertyChanged(() => IsApprovalToStartWorkStage);
            RaisePropertyChanged(() => IsStartWorkStage);
            RaisePropertyChanged(() => IsCompleteWorkStage);
            RaisePropertyChanged(() => IsAwaitingClosureStage);

            // Refreshes commands after the flags change. The can-save and can-submit methods below
            // depend on these flags.
            RaiseCommandChanges();

        }

        /// <summary>
        /// Draft saving is allowed by default and limited in only two stages.
        /// </summary>
        private bool CanSaveAsDraft()
        {
            if (_isAwaitingPermitApproval)
            {
                // In the permit stage, at least one permit authority entry must be approved, and
                // none may be rejected or reopened. For example, [approved, pending] gives true,
                // [approved, rejected] gives false, and an empty list or a missing view gives
                // false.
                if (_permitApprovalView != null && _permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsApproved) && !_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsRejected || x.IsReopened))
                {
                    return true;
                }
                return false;
            }
            else if (_isToolboxTalkStage)
            {
                // In the toolbox stage, drafts are blocked once the talk is acknowledged while the
                // PIN and password mode is off.
                if(_toolboxTalkView != null && !_toolboxTalkView.ToolboxTalkWithPinAndPassword && _toolboxTalkView.IsAcknowledged)
                {
                    return false;
                }

                return true;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Dispatches a draft save by stage; any other stage does nothing here. In the initial
        /// stage SharedObject is marked as draft before SaveAsync starts, and that call is not
        /// awaited.
        /// </summary>
        private void SaveAsDraft()
        {
            if(_isInitialStage)
            {
                if(SharedObject != null)
                {
                    SharedObject.IsDraftMode = true;
                }

                _ = SaveAsync();
            }
            else if (_isAwaitingPermitApproval)
            {
                SavePermitApprovalDetail(true);
            }
            else if (_isToolboxTalkStage)
            {
                SaveToolboxTalkDetail(true);
            }
        }

        /// <summary>
        /// A draft skips validation, while a real submission needs _toolboxTalkView.Validate() to
        /// pass. Nothing is sent when the toolbox view is null.
        /// </summary>
        private void SaveToolboxTalkDetail(bool isDraftMode)
        {
            if (_toolboxTalkView != null)
            {
                if (isDraftMode || _toolboxTalkView.Validate())
                {
                    // The request carries the crew list from SetSave, together with the meeting
                    // and acknowledgement dates held on SharedObject.
                    var request = new UpdateWorkPlanningStatusRequest()
                    {
                        PpwId = SharedObject.PpwId,
                        VesselId = _vesselId,
                        IsDraftMode = isDraftMode,
                        CrewList = _toolboxTalkView.SetSave(),
                        CrewMeetingDate = SharedObject.CrewMeetingDate,
                        CrewAcknowledgedOn = SharedObject.CrewAcknowledgedOn,
                        ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>()
                    };

                    // ApprovalDetails is created empty in the initializer so the single toolbox
                    // approval detail can be added here.
                    request.ApprovalDetails.Add(_toolboxTalkView.ToolboxTalkUpdateApprovalDetail.Entity);

                    // Started without awaiting, so this method returns before the update finishes.
                    _ = UpdateWorkPlanningStatusAsync(request);
                }
            }
        }

        /// <summary>
        /// Starts true, and each stage block may replace the value. If more than one stage flag
        /// were set, the last matching block would decide.
        /// </summary>
        private bool CanSubmitForApproval()
        {
            bool submitForApproval = true;

            if (_isAwaitingPermitApproval)
            {
                if (_permitApprovalView.PermitAuthorityApprovalDetails != null)
                {
                    // Any rejection or reopen allows submitting. Otherwise every entry must be
                    // approved. For example, [rejected, pending] gives true, [approved, pending]
                    // gives false and [approved, approved] gives true. An empty list gives true
                    // because All is true on an empty sequence.
                    submitForApproval = _permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsRejected) ? true :
                                        _permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsReopened) ? true :
                                        _permitApprovalView.PermitAuthorityApprovalDetails.All(x => x.IsApproved) ? true : false;
                }
            }

            if (_isAwaitingAreaAuthorityApproval)
            {
                // Area authority submission needs a detail that carries a decision: approved,
                // rejected or reopened. A pending detail or a null detail gives false.
                submitForApproval = _areaAuthorityView.AreaAuthorityApprovalDetail != null &&
                                   (_areaAuthorityView.AreaAuthorityApprovalDetail.IsApproved ||
                                    _areaAuthorityView.AreaAuthorityApprovalDetail.IsRejected ||
                                    _areaAuthorityView.AreaAuthorityApprovalDetail.IsReopened);
            }

            if (_isOfficeApproval)
            {
                // Office approval follows the same rule: it needs a non-null detail marked
                // approved, rejected or reopened.
                submitForApproval = _officeApprovalView.OfficeApprovalDetail != null &&
                                  (_officeApprovalView.OfficeApprovalDetail.IsApproved ||
                                   _officeApprovalView.OfficeApprovalDetail.IsRejected ||
                                   _officeApprovalView.OfficeApprovalDetail.IsReopened);
            }

            return submitForApproval;
        }

        private void SubmitForApproval()
        {
            if (SharedObject.ErrorList != null)
            {
                // Clearing before the list is replaced also empties the old list for anything else
                // still holding it.
                SharedObject.ErrorList.Clear();
                SharedObject.ErrorList = null;
            }

            // A fresh error list is in place before any save path runs.
            SharedObject.ErrorList = new List<string>();

            if (SharedObject != null)
            {
                // Clearing IsDraftMode marks this as a full submission, the opposite of the flag
                // SaveAsDraft sets in the initial stage.
                SharedObject.IsDraftMode = false;
            }

            // Stages are tested in a fixed order and only the first flag that is set acts. Stages
            // with no branch here, such as start work and complete work, send nothing.
            if (_isInitialStage)
            {
                _ = SaveAsync();
            }
            else if (_isAwaitingForIssueAuthorityApproval)
            {
                SaveIssueAuthorityApprovalDetail();
            }
            else if (_isPendingLinksStage)
            {
                SubmitForPermitApproval();
            }
            else if (_isAwaitingPermitApproval)
            {
                SavePermitApprovalDetail(false);
            }
            else if (_isToolboxTalkStage)
            {
                SaveToolboxTalkDetail(false);
            }
            else if (_isAwaitingAreaAuthorityApproval)
            {
                SaveAreaAuthorityApprovalDetail();
            }
            else if (_isOfficeApproval)
            {
                SaveOfficeApprovalDetail();
            }
            else if (_isAwaitingClosureStage)
            {
                SaveClosureDetail();
            }
       
        }


        /// <summary>
        /// Sends the closure only when the view validates and SetSave returns at least one
        /// attribute value. Otherwise nothing is sent and this method gives no feedback.
        /// </summary>
        private void SaveClosureDetail()
        {
            if (_awaitingClosureView != null && _awaitingClosureView.Validate())
            {
                var saveClosure = _awaitingClosureView.SetSave();
                if (saveClosure != null && saveClosure.AttributeValues != null && saveClosure.AttributeValues.Any())
                {
                    // Started without awaiting; the follow-up steps run inside
                    // SaveClosureDetailAsync.
                    _ = SaveClosureDetailAsync(saveClosure);
                }
            }
        }

        private async Task SaveClosureDetailAsync(COWClosureRequest request)
        {
            AddIsBusy();

            //Dispose Previous Token First
            ReleaseCurrentCancelationToken();

            // The new token is created only after the previous one is released, so the earlier
            // request's token is not reused.
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            try
            {
                // A cancelled call is caught and leaves response null, which skips every post-save
                // step below.
                response = await VMService.DataService.VesselPMSService.SaveCOWClosureDetails(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy indicator is removed in finally, so it clears on success, cancellation
                // or any other exception.
                RemoveIsBusy();
            }

            // Post-save steps run only when the service reports affected records. A null response
            // or zero leaves the dialog open with its dirty state intact.
            if (response?.RecordsAffected > 0)
            {
                // Attachments are awaited before dirty flags are cleared and the dialog closes, so
                // closing happens only after the upload finishes.
                await UploadAttachments();

                ClearAllIsDirty();

                RaiseOnWorkPlanningJobSaved();

                CloseAfterSave();
            }
        }

        /// <summary>
        /// After validation, exactly one decision branch runs. Approved sends a status update,
        /// rejected sends a reject request and reopened sends a reopen request. A validated detail
        /// with no decision sends nothing.
        /// </summary>
        private void SaveOfficeApprovalDetail()
        {
            if (_officeApprovalView != null && _officeApprovalView.OfficeApprovalDetail != null && _officeApprovalView.OfficeApprovalDetail.Validate())
            {
                if (_officeApprovalView.OfficeApprovalDetail.IsApproved)
                {
                    var request = new UpdateWorkPlanningStatusRequest()
                    {
                        PpwId = SharedObject != null ? SharedObject.PpwId : null,
                        VesselId = _vesselId,
                        ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>()
                    };
                    // The office approval entity is the only approval detail in the request.
                    request.ApprovalDetails.Add(_officeApprovalView.OfficeApprovalDetail.Entity);
                    _ = UpdateWorkPlanningStatusAsync(request);
                }
                else if (_officeApprovalView.OfficeApprovalDetail.IsRejected)
                {
                    var request = new RejectWorkPlanningJobRequest()
                    {
                        VesselId = _vesselId,
                        PpwId = SharedObject != null ? SharedObject.PpwId : null,
                        ApprovalDetail = new List<WorkPlanningApprovalDetailResponse>()
                    };

                    // The reject request names its list ApprovalDetail in the singular, but it
                    // still takes a list holding the one entity.
                    request.ApprovalDetail.Add(_officeApprovalView.OfficeApprovalDetail.Entity);

                    _ = RejectWorkAsync(request);
                }
                else if (_officeApprovalView.OfficeApprovalDetail.IsReopened)
                {
                    // The reopen request is built from the approver crew, rank, role and user
                    // fields plus the remarks of the entity. A null entity sends nothing.
                    var reopenentity = _officeApprovalView.OfficeApprovalDetail.Entity;
                    if(reopenentity != null)
                    {
                        var request = new ReopenWorkPlanningJobRequest()
                        {
                            PpwId = SharedObject.PpwId,
                            VesselId = _vesselId,
                            CrwId = reopenentity.ApproverCrwId,
                            CrwIdTp =reopenentity.ApproverCrwIdTemp,
                            RankId= reopenentity.ApproverCrwRnkId,
                            Remarks = reopenentity.Remarks,
                            RoleId = reopenentity.ApproverUsrRoleId,
                            UserId = reopenentity.ApproverUsrId
                        };
                        _ = ReopenWorkPlanningJobAsync(request);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same approve, reject and reopen handling as the office approval, using the
        /// area authority detail.
        /// </summary>
        private void SaveAreaAuthorityApprovalDetail()
        {

            if (_areaAuthorityView != null && _areaAuthorityView.AreaAuthorityApprovalDetail != null && _areaAuthorityView.AreaAuthorityApprovalDetail.Validate())
            {
                if (_areaAuthorityView.AreaAuthorityApprovalDetail.IsApproved)
                {
                    var request = new UpdateWorkPlanningStatusRequest()
                    {
                        PpwId = SharedObject != null ? SharedObject.PpwId : null,
                        VesselId = _vesselId,
                        ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>()
                    };
                    // The area authority entity is added to a status update request, which is
                    // started without awaiting.
                    request.ApprovalDetails.Add(_areaAuthorityView.AreaAuthorityApprovalDetail.Entity);
                    _ = UpdateWorkPlanningStatusAsync(request);
                }
                else if (_areaAuthorityView.AreaAuthorityApprovalDetail.IsRejected)
                {
                    var request = new RejectWorkPlanningJobRequest()
                    {
                        VesselId = _vesselId,
                        PpwId = SharedObject != null ? SharedObject.PpwId : null,
                        ApprovalDetail = new List<WorkPlanningApprovalDetailResponse>()

                    };

                    request.ApprovalDetail.Add(_areaAuthorityView.AreaAuthorityApprovalDetail.Entity);

                    // The reject request carries the area authority entity, and the call is
                    // started without awaiting.
                    _ = RejectWorkAsync(request);
                }
                else if (_areaAuthorityView.AreaAuthorityApprovalDetail.IsReopened)
                {
                   var reopenEntity =   _areaAuthorityView.AreaAuthorityApprovalDetail.Entity;
                  
                    // As with office approval, a reopen needs a non-null entity, because every
                    // request field except the job and vessel ids is read from it.
                    if(reopenEntity != null) {
                        var request = new ReopenWorkPlanningJobRequest()
                        {
                            PpwId = SharedObject.PpwId,
                            VesselId = _vesselId,
                            CrwId =reopenEntity.ApproverCrwId,
                            CrwIdTp = reopenEntity.ApproverCrwIdTemp,
                            RankId = reopenEntity.ApproverCrwRnkId,
                            Remarks = reopenEntity.Remarks,
                            RoleId = reopenEntity.ApproverUsrRoleId,
                            UserId = reopenEntity.ApproverUsrId
                        };

                        _ = ReopenWorkPlanningJobAsync(request);
                    }
                }
            }
        }

        /// <summary>
        /// The issue authority stage has no reject or reopen branch: a validated detail is always
        /// sent as a status update.
        /// </summary>
        private void SaveIssueAuthorityApprovalDetail()
        {
            if (_issueAuthorityApprovalView != null && _issueAuthorityApprovalView.IssueAuthorityApprovalDetail != null && _issueAuthorityApprovalView.IssueAuthorityApprovalDetail.Validate())
            {
                var request = new UpdateWorkPlanningStatusRequest()
                {
                    PpwId = SharedObject.PpwId,
                    VesselId = _vesselId,
                    ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>()
                };

                request.ApprovalDetails.Add(_issueAuthorityApprovalView.IssueAuthorityApprovalDetail.Entity);

                _ = UpdateWorkPlanningStatusAsync(request);
            }
        }

        /// <summary>
        /// Requires the requirement links view to validate. The request identifies only the job and
        /// vessel, with an empty ApprovalDetails list.
        /// </summary>
        private void SubmitForPermitApproval()
        {
            if (_requirementLinksView != null && _requirementLinksView.Validate())
            {
                var request = new UpdateWorkPlanningStatusRequest()
                {
                    PpwId = SharedObject.PpwId,
                    VesselId = _vesselId,
                    ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>()
                };

                _ = UpdateWorkPlanningStatusAsync(request);
            }
      }

    }
}
