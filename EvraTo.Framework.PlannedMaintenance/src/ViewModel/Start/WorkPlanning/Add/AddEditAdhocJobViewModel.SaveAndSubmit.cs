/*
 * Drives the save and submit actions of the ad hoc job editor through its workflow stages: initial
 * entry, pending links, permit approval, toolbox talk, area authority approval, office approval
 * and closure. The stage flags pick which branch runs, and the Can methods gate the commands from
 * the same flags and from the approval details held by the child views. Each stage builds a
 * request from SharedObject, _vesselId and the matching child view's entity, then starts a service
 * call. Most of these calls are started without being awaited, so the command handler returns
 * before the save finishes. A separate method asks the service for a risk factor and copies the
 * chosen one onto SharedObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class AddEditAdhocJobViewModel : BaseNavigationViewModel
    {
        #region COW Methods

        /// <summary>
        /// Asks the service for a risk factor rule from the JSA and permit flags and the highest
        /// risk rating in the requirement links. The stored risk factor is replaced only when the
        /// response's count beats the highest count seen so far. For example, with a stored count
        /// of 2, a response of 3 replaces it and a response of 2 keeps the old one.
        /// </summary>
        public async Task UpdateRiskFactorAsPerRulesAsync()
        {

            System.Threading.CancellationToken cancelToken = GetCurrentCancellationToken();
            // MaxRiskFactorRatId prefers the risk assessment's rating, falls back to the links
            // view's own rating, and is null when there is no links view.
            Contracts.Custom.PlannedMaintenance.COWRiskFactorRulesRequest request = new Contracts.Custom.PlannedMaintenance.COWRiskFactorRulesRequest()
            {
                IsForAdhocJob = true,
                RequiresJSA = SharedObject.IsJsaRequired,
                RequiresPermit = SharedObject.IsPermitRequired,
                MaxRiskFactorRatId = _requirementLinksView != null ? _requirementLinksView.RiskAssessment != null ? _requirementLinksView.RiskAssessment.MaxRiskFactorRatId : _requirementLinksView.MaxRiskFactorRatId : null
            };
            Contracts.Custom.PlannedMaintenance.COWRiskFactorRulesResponse response = null;
            // A cancelled call is swallowed, which leaves response null, so SharedObject is not
            // touched.
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselPMSService.GetCOWRiskFactorRules(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (response != null)
            {
                if (response.CowRiskCount > _cowMaxRiskCount)
                {
                    _cowMaxRiskCount = response.CowRiskCount;
                    _mlaIdRiskfactor = response.COWRiskFactorId;
                }
                // This check uses the stored id even when this response did not replace it. If
                // RiskFactorList has no entry with that id, SharedObject keeps its current risk
                // factor.
                if (RiskFactorList != null && RiskFactorList.Any(x => x.MlaIdRiskFactor == _mlaIdRiskfactor))
                {
                    SharedObject.MlaIdRiskFactor = RiskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == _mlaIdRiskfactor).MlaIdRiskFactor;
                    SharedObject.RiskFactorName = RiskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == _mlaIdRiskfactor).RiskFactorDescription;
                    SharedObject.RiskColor = RiskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == _mlaIdRiskfactor).RiskColor;
                }

            }

        }

        #endregion
        #region HSE Methods

        private bool CanManageHSE()
        {
            return true;
        }

        private void ManageHSE()
        {
            if (_requirementLinksView != null)
            {
                _requirementLinksView.AddHse(null);
            }
        }
        #endregion

        #region Action Methods

        /// <summary>
        /// During permit approval, a draft can be saved only when at least one authority has
        /// approved and none has rejected or reopened. At the toolbox talk stage, it is blocked
        /// once the talk is acknowledged without PIN and password. Every other stage allows it.
        /// </summary>
        private bool CanSaveAsDraft()
        {
            if (_isAwaitingPermitApproval)
            {
                if (_permitApprovalView != null && _permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsApproved) && !_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsRejected || x.IsReopened))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (_isToolboxTalkStage)
            {
                if (_toolboxTalkView != null && !_toolboxTalkView.ToolboxTalkWithPinAndPassword && _toolboxTalkView.IsAcknowledged)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// At the initial stage, draft mode is set and a full save is started without being
        /// awaited. The permit and toolbox stages pass true for draft mode. Later stages do nothing
        /// here.
        /// </summary>
        private void SaveAsDraft()
        {
            if (_isInitialStage)
            {
                if (SharedObject != null)
                {
                    SharedObject.IsDraftMode = true;
                }
                var workTask = SaveAsync();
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
        /// Each error is prefixed with a newline and a bullet. For errors A and B, the alert shows
        /// the header line, an empty line, then "● A" and "● B".
        /// </summary>
        private void ShowErrors()
        {
            if (SharedObject.ErrorList != null && SharedObject.ErrorList.Any())
            {
                string nullVarMsg = "\n● ";
                string finalErrMsg = "Update following details before proceeding further :" + "\n" + nullVarMsg + string.Join(nullVarMsg, SharedObject.ErrorList);
                VMService.DialogService.Alert(finalErrMsg);
            }
        }

        /// <summary>
        /// The second Validate is called even when SharedObject.Validate fails, because &amp;= on
        /// bools does not short-circuit. When either fails, ShowErrors reports
        /// SharedObject.ErrorList and nothing is saved.
        /// </summary>
        private async Task SaveAsync()
        {
            if (SharedObject != null)
            {
                bool valid = SharedObject.Validate();
                valid &= Validate();
                if (valid)
                {
                    // SetSave must finish before Save so the entity carries the user detail,
                    // linked JSA, HSE flag and checklist-based risk factor.
                    await SetSave();
                    AddIsBusy();
                    try
                    {
                        await SharedObject.Save();
                    }
                    finally
                    {
                        //remove is busy variable if used
                        RemoveIsBusy();
                    }
                }
                else
                {
                    ShowErrors();
                }
            }
        }
        /// <summary>
        /// Copies editor state onto the entity before saving. The checklist and task breakdown
        /// views prepare their own data even when SharedObject or its entity is null.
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
                // IsHseRequired is set from whether an HSE item is mapped, not from the value that
                // SubmitForApproval sets to true.
                SharedObject.Entity.IsHseRequired = SharedObject.Entity.IsHseMapped;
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
        }
        /// <summary>
        /// Starts as true and narrows it per stage. In permit approval, submit is allowed if any
        /// authority rejected or reopened, or if all approved. An empty list counts as all
        /// approved. For example, one approved and one pending detail gives false. Area authority
        /// and office checks then overwrite the result outright, needing a decision of approve,
        /// reject or reopen.
        /// </summary>
        private bool CanSubmitForApproval()
        {
            bool canSubmit = true;
            if (_isAwaitingPermitApproval)
            {
                if (_permitApprovalView.PermitAuthorityApprovalDetails != null)
                {
                    if (_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsRejected))
                    {
                        canSubmit = true;
                    }
                    else if (_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => x.IsReopened))
                    {
                        canSubmit = true;
                    }
                    else if (_permitApprovalView.PermitAuthorityApprovalDetails.All(x => x.IsApproved))
                    {
                        canSubmit = true;
                    }
                    else
                    {
                        canSubmit = false;
                    }
                }

            }

            if (_isAwaitingAreaAuthorityApproval)
            {
                canSubmit = _areaAuthorityView.AreaAuthorityApprovalDetail != null && (_areaAuthorityView.AreaAuthorityApprovalDetail.IsApproved || _areaAuthorityView.AreaAuthorityApprovalDetail.IsRejected || _areaAuthorityView.AreaAuthorityApprovalDetail.IsReopened);
            }
            if (_isOfficeApproval)
            {
                canSubmit = _officeApprovalView.OfficeApprovalDetail != null && (_officeApprovalView.OfficeApprovalDetail.IsApproved || _officeApprovalView.OfficeApprovalDetail.IsRejected || _officeApprovalView.OfficeApprovalDetail.IsReopened);
            }
            return canSubmit;
        }

        /// <summary>
        /// Replaces ErrorList with a fresh empty list, so errors from an earlier attempt are not
        /// shown again. It leaves draft mode and marks HSE as required, then runs only the first
        /// stage whose flag is set, in the order listed.
        /// </summary>
        private void SubmitForApproval()
        {
            if (SharedObject.ErrorList != null)
            {
                SharedObject.ErrorList.Clear();
                SharedObject.ErrorList = null;
            }
            SharedObject.ErrorList = new List<string>();
            if (SharedObject != null)
            {
                SharedObject.IsDraftMode = false;
                SharedObject.IsHseRequired = true;
            }
            if (_isInitialStage)
            {
                // Started without awaiting, as in SaveAsDraft.
                var workTask = SaveAsync();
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
        /// Sends the closure request only when the closure view validates and its request carries
        /// at least one attribute value. Otherwise nothing is saved and no message is shown from
        /// here.
        /// </summary>
        private void SaveClosureDetail()
        {
            if (_awaitingClosureView != null)
            {
                if (_awaitingClosureView.Validate())
                {
                    var request = _awaitingClosureView.SetSave();
                    if (request != null && request.AttributeValues != null && request.AttributeValues.Any())
                    {
                        var workTask = SaveClosureDetailAsync(request);
                    }
                }
            }
        }

        private async Task SaveClosureDetailAsync(Contracts.Custom.PlannedMaintenance.COWClosureRequest request)
        {
            AddIsBusy();
            // Releases any earlier token and creates a new one, so this save runs under its own
            // cancellation token.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
            DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.VesselPMSService.SaveCOWClosureDetails(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy indicator is cleared even when the call is cancelled or throws.
                RemoveIsBusy();
            }

            // A save counts as done only when at least one record was affected. Attachments are
            // then uploaded, dirty flags cleared, listeners told the job was saved, and the editor
            // closed, in that order. A cancelled or zero-row save leaves the editor open and
            // dirty.
            if (response != null && response.RecordsAffected > 0)
            {
                await UploadAttachments();
                ClearAllIsDirty();
                RaiseOnWorkPlanningJobSaved();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Runs only when an office decision exists and validates. Approve, reject and reopen are
        /// checked in that order, so approve wins if more than one flag is set. Each sends its own
        /// request carrying the decision entity, and none is sent if no flag is set.
        /// </summary>
        private void SaveOfficeApprovalDetail()
        {
            if (_officeApprovalView != null && _officeApprovalView.OfficeApprovalDetail != null && _officeApprovalView.OfficeApprovalDetail.Validate())
            {
                if (_officeApprovalView.OfficeApprovalDetail.IsApproved)
                {
                    UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                    {
                        PpwId = SharedObject != null ? SharedObject.PpwId : null,
                        VesselId = _vesselId,
                        ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>()
                    };
                    request.ApprovalDetails.Add(_officeApprovalView.OfficeApprovalDetail.Entity);
                    var workTask = UpdateWorkPlanningStatusAsync(request);
                }
                else if (_officeApprovalView.OfficeApprovalDetail.IsRejected)
                {
                    RejectWorkPlanningJobRequest request = new RejectWorkPlanningJobRequest()
                    {
                        VesselId = _vesselId,
                        PpwId = SharedObject != null ? SharedObject.PpwId : null,
                        ApprovalDetail = new List<WorkPlanningApprovalDetailResponse>()
                    };
                    request.ApprovalDetail.Add(_officeApprovalView.OfficeApprovalDetail.Entity);
                    var workTask = RejectWorkAsync(request);
                }
                else if (_officeApprovalView.OfficeApprovalDetail.IsReopened)
                {
                    var detail = _officeApprovalView.OfficeApprovalDetail.Entity;
                    if (detail != null)
                    {
                        // The reopen request is built from the approver's crew, rank, role and
                        // user ids and remarks on the decision entity, not from a list of approval
                        // details.
                        ReopenWorkPlanningJobRequest request = new ReopenWorkPlanningJobRequest()
                        {
                            PpwId = SharedObject.PpwId,
                            VesselId = _vesselId,
                            CrwId = detail.ApproverCrwId,
                            CrwIdTp = detail.ApproverCrwIdTemp,
                            RankId = detail.ApproverCrwRnkId,
                            Remarks = detail.Remarks,
                            RoleId = detail.ApproverUsrRoleId,
                            UserId = detail.ApproverUsrId
                        };
                        var workTask = ReopenWorkPlanningJobAsync(request);
                    }
                }
            }
        }

        /// <summary>
        /// A draft skips validation. A final submit needs the toolbox view to validate. The crew
        /// list comes from the view's SetSave, and the duty officer details come from SharedObject.
        /// </summary>
        private void SaveToolboxTalkDetail(bool isDraftMode)
        {
            if (_toolboxTalkView != null)
            {
                if (isDraftMode || _toolboxTalkView.Validate())
                {
                    UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                    {
                        PpwId = SharedObject != null ? SharedObject.PpwId : null,
                        VesselId = _vesselId,
                        IsDraftMode = isDraftMode,
                        CrewList = _toolboxTalkView.SetSave(),
                        InformedDutyOfficer = SharedObject.DutyOfficerInformed,
                        InformedDutyOfficerComments = SharedObject.DutyOfficerInformedComments,
                        CrewMeetingDate = SharedObject.CrewMeetingDate,
                        CrewAcknowledgedOn = SharedObject.CrewAcknowledgedOn,

                        ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>()
                    };
                    // The duty officer comments are copied into the approval entity's remarks
                    // before it is added, so the same text goes in both the request fields and the
                    // approval detail.
                    _toolboxTalkView.ToolboxTalkUpdateApprovalDetail.Entity.Remarks = SharedObject.DutyOfficerInformedComments;
                    request.ApprovalDetails.Add(_toolboxTalkView.ToolboxTalkUpdateApprovalDetail.Entity);
                    var workTask = UpdateWorkPlanningStatusAsync(request);
                }
            }
        }

        /// <summary>
        /// Mirrors the office approval flow for the area authority decision: it needs a valid
        /// decision, checks approve before reject before reopen, and sends nothing when no flag is
        /// set.
        /// </summary>
        private void SaveAreaAuthorityApprovalDetail()
        {
            if (_areaAuthorityView != null && _areaAuthorityView.AreaAuthorityApprovalDetail != null && _areaAuthorityView.AreaAuthorityApprovalDetail.Validate())
            {
                if (_areaAuthorityView.AreaAuthorityApprovalDetail.IsApproved)
                {
                    UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                    {
                        PpwId = SharedObject != null ? SharedObject.PpwId : null,
                        VesselId = _vesselId,
                        ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>()
                    };
                    request.ApprovalDetails.Add(_areaAuthorityView.AreaAuthorityApprovalDetail.Entity);
                    var workTask = UpdateWorkPlanningStatusAsync(request);
                }
                else if (_areaAuthorityView.AreaAuthorityApprovalDetail.IsRejected)
                {
                    RejectWorkPlanningJobRequest request = new RejectWorkPlanningJobRequest()
                    {
                        VesselId = _vesselId,
                        PpwId = SharedObject != null ? SharedObject.PpwId : null,
                        ApprovalDetail = new List<WorkPlanningApprovalDetailResponse>()
                    };
                    request.ApprovalDetail.Add(_areaAuthorityView.AreaAuthorityApprovalDetail.Entity);
                    var workTask = RejectWorkAsync(request);
                }
                else if (_areaAuthorityView.AreaAuthorityApprovalDetail.IsReopened)
                {
                    var detail = _areaAuthorityView.AreaAuthorityApprovalDetail.Entity;
                    if (detail != null)
                    {
                        ReopenWorkPlanningJobRequest request = new ReopenWorkPlanningJobRequest()
                        {
                            PpwId = SharedObject.PpwId,
                            VesselId = _vesselId,
                            CrwId = detail.ApproverCrwId,
                            CrwIdTp = detail.ApproverCrwIdTemp,
                            RankId = detail.ApproverCrwRnkId,
                            Remarks = detail.Remarks,
                            RoleId = detail.ApproverUsrRoleId,
                            UserId = detail.ApproverUsrId
                        };
                        var workTask = ReopenWorkPlanningJobAsync(request);
                    }
                }
            }
        }
        #endregion
    }
}
