/*
 * Handles the work planning detail screen's report-work-done, approval, job search and
 * performing-authority commands. The approve and performing-authority checks look at the row
 * passed in or, when none is passed, at exactly one checked row in Items. OpenReportWorkDone picks
 * a destination view from the job's interval type, status, job type and indication type, and reads
 * the _isComponentCounterUpdated flag that CheckIfComponentCounterUpdated sets. Approval and
 * performing-authority changes open views that receive RefreshAfterPlanCOW as their save callback,
 * while search and clear-filter reset _selectedJobId and reload the listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using JobType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public partial class WorkPlanningDetailViewModel : BaseScrollCollection<WorkPlannedDetailResponseViewModel>
    {
        /// <summary>
        /// Routes the selected job to one report-work-done view; the branches are tested in order
        /// and the first match wins.
        /// </summary>
        private void OpenReportWorkDone()
        {
            if (_selectedJobToComplete != null)
            {
                // This check runs before all others, so a defect, rounds or certificate job with a
                // Running, Calendar, DeckRunning or Engine interval still gets only the alert
                // while the counter flag is false, and no view opens.
                if ((_selectedJobToComplete.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Running) 
                    || _selectedJobToComplete.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar) 
                    || _selectedJobToComplete.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.DeckRunning) 
                    || _selectedJobToComplete.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Engine))
                    && !_isComponentCounterUpdated)
                {
                    VMService.DialogService.Alert("Component counter is not updated. Update the counters before doing report work done.");
                }

                else if ((_selectedJobToComplete.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.InProgress)
                || _selectedJobToComplete.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Open))
                && _selectedJobToComplete.JobTypeId == EnumsHelper.GetKeyValue(JobType.Defect))
                {
                    // Edit mode is requested only for an in-progress defect; an open defect is
                    // sent with IsEditMode false.
                    var isShowEditDefect = false;
                    if (!string.IsNullOrWhiteSpace(_selectedJobToComplete.WorkOrderStatusId) && _selectedJobToComplete.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.InProgress))
                    {
                        isShowEditDefect = true;
                    }

                    // The defect manager takes its arguments by string key, so these key names
                    // must match what NavigateDefectReportWorkOrder looks up.
                    Dictionary<string, object> details = new Dictionary<string, object>
                    {
                        {"VesselId", _vesselId },
                        { "DefectWorkOrderId", _selectedJobToComplete.DwoId },
                        {"IsEditMode", isShowEditDefect }

                    };
                    VMService.ModuleNavigationService.DefectManager.NavigateDefectReportWorkOrder(NavigationContext, details);
                }

                else if (_selectedJobToComplete.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds))
                {
                    // The rounds view gets the work order through SourceId and the component and
                    // system area through PtrId and PgrId, with this view's ID as parent.
                    PMSNavigationParameter workOrderDetail = new PMSNavigationParameter { VesselId = _vesselId, JobId = _selectedJobToComplete.PjbId, WorkOrderId = _selectedJobToComplete.SourceId, ParentId = ID, ComponentId = _selectedJobToComplete.PtrId, SystemAreaId = _selectedJobToComplete.PgrId };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsReportWorkOrder(NavigationContext, workOrderDetail);
                }
                else if (_selectedJobToComplete.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificate) || _selectedJobToComplete.JobTypeId == EnumsHelper.GetKeyValue(JobType.Certificate))
                {
                    string workOrderId = _selectedJobToComplete.SourceId;
                    string componentId = _selectedJobToComplete.PtrId;
                    // The certificates view takes the vessel as a vessel-type menu item rather
                    // than a bare id.
                    UserMenuItem vessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesReportWorkOrder(NavigationContext, ID, vessel, workOrderId, componentId);

                }
                else if (_selectedJobToComplete.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.FluidAnalysis))
                {
                    PMSNavigationParameter navParam = new PMSNavigationParameter { SelectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel }, ParentId = ID, WorkOrderId = _selectedJobToComplete.SourceId, ComponentId = _selectedJobToComplete.PtrId };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToFluidAnalysisReportWorkDoneView(NavigationContext, navParam);
                }
                else
                {
                    bool editReportWorkDone = false;
                    // Edit mode here comes from the JobStatus property, whereas the earlier
                    // branches compare WorkOrderStatusId keys.
                    editReportWorkDone = _selectedJobToComplete.JobStatus == JobStatus.InProgress;
                    // Off-hire linked jobs open the ship work order dialog flagged
                    // IsFromBreakInPassage and skip the regular report-work-done view.
                    if (_selectedJobToComplete.IsOffHireLinked == true)
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToShipWorkOrderRWDDialogView(NavigationContext, new PMSNavigationParameter { ParentId = ID, WorkOrderId = _selectedJobToComplete.SourceId, ComponentId = _selectedJobToComplete.PtrId, VesselId = _vesselId, IsFromBreakInPassage = true});
                    }
                    else
                    {
                        // The string keys in this dictionary must match what
                        // NavigateReportWorkDone reads; ScheduleTaskId carries PstId.
                        Dictionary<string, object> details = new Dictionary<string, object>
                        {
                            {"ParentId", ID },
                            {"WorkOrderId", _selectedJobToComplete.SourceId},
                            {"EditReportWorkDone", editReportWorkDone },
                            {"VesselDetail", new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel } },
                            {"ScheduleTaskId", _selectedJobToComplete.PstId }
                        };
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(details);
                    }
                }
            }
        }

        /// <summary>
        /// Sets _isComponentCounterUpdated from the vessel's items awaiting approval, which
        /// OpenReportWorkDone reads to block reporting on counter-based jobs.
        /// </summary>
        private async Task CheckIfComponentCounterUpdated(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<PMSAwatingApprovalDetail> awatingApprovalDetails = null;
            try
            {
                // With a blank vessel id no request is made, the list stays null and the flag ends
                // up true.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    awatingApprovalDetails = await VMService.DataService.VesselPMSService.GetPMSAwatingApprovalDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation and failure alike, so each AddIsBusy is balanced.
                RemoveIsBusy();
            }
            // The flag is false only when some returned entry has the VesselCounterNotUpdated
            // category; an empty list counts as updated.
            _isComponentCounterUpdated = awatingApprovalDetails == null || !awatingApprovalDetails.Any(x => x.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.VesselCounterNotUpdated));
        }

        /// <summary>
        /// Enables the approve command; a passed row is checked directly, otherwise exactly one
        /// checked row in Items is required, and zero or two checked rows give false.
        /// </summary>
        private bool CanApprove(WorkPlannedDetailResponseViewModel selectedItem)
        {
            bool enable = false;
            if (selectedItem == null)
            {
                // Where(...).Count() == 1 rejects multi-selection before FirstOrDefault picks the
                // single row.
                if (Items != null && Items.Where(x => x.IsSelected).Count() == 1)
                {
                    {
                        WorkPlannedDetailResponseViewModel selectedJob = Items.FirstOrDefault(x => x.IsSelected);
                        // With crew certificates required, approval depends on the user's
                        // authorities rather than on action rights.
                        if (_isCrewCertificateRequiredForControlOfWork)
                        {
                            // Collects the permit authority ids the job is waiting on; a missing
                            // entity or detail list yields null and disables the command.
                            List<string> awaitingApprovalAuthorityIds = selectedJob.Entity != null && selectedJob.Entity.AwaitingAuthorityApprovalDetails != null
                                ? selectedJob.Entity.AwaitingAuthorityApprovalDetails.Select(x => x.MlaIdPermitAuthority).ToList()
                                : null;
                            // Enabled when any of the user's authority AttributeIds is among the
                            // awaited ids, e.g. awaited [A, B] with the user holding B gives true,
                            // holding only C gives false.
                            enable = awaitingApprovalAuthorityIds != null && awaitingApprovalAuthorityIds.Any() && _userAuthorityDetail != null && _userAuthorityDetail.UserAuthorityDetail != null && _userAuthorityDetail.UserAuthorityDetail.Any(x => awaitingApprovalAuthorityIds.Contains(x.AttributeId));
                        }
                        else
                        {
                            // Without the crew certificate rule, the user's action rights must
                            // contain the AwaitingApproval key.
                            enable = _availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval));
                        }
                    }
                }
            }
            else
            {
                // Same two rules as the multi-row branch, applied to the passed row.
                if (_isCrewCertificateRequiredForControlOfWork)
                {
                    List<string> awaitingApprovalAuthorityIds = selectedItem.Entity != null && selectedItem.Entity.AwaitingAuthorityApprovalDetails != null
                           ? selectedItem.Entity.AwaitingAuthorityApprovalDetails.Select(x => x.MlaIdPermitAuthority).ToList()
                           : null;
                    enable = awaitingApprovalAuthorityIds != null && awaitingApprovalAuthorityIds.Any() && _userAuthorityDetail != null && _userAuthorityDetail.UserAuthorityDetail != null && _userAuthorityDetail.UserAuthorityDetail.Any(x => awaitingApprovalAuthorityIds.Contains(x.AttributeId));
                }
                else
                {
                    enable = _availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval));
                }
            }
            return enable;
        }

        /// <summary>
        /// Approves the passed row, or the first checked row when none is passed; asks for
        /// confirmation when the user is the job's performing authority.
        /// </summary>
        private void Approve(WorkPlannedDetailResponseViewModel selectedItem)
        {
            WorkPlannedDetailResponseViewModel selectedJob = selectedItem ?? Items.FirstOrDefault(x => x.IsSelected);
            if (selectedJob != null)
            {
                // The user counts as performer when either the crew id or the temporary crew id
                // matches; with no authority detail loaded this is false and approval proceeds
                // directly.
                if (_userAuthorityDetail != null && ((!string.IsNullOrWhiteSpace(selectedJob.PerformingAuthorityCrwId) && selectedJob.PerformingAuthorityCrwId == _userAuthorityDetail.CrwId) || !string.IsNullOrWhiteSpace(selectedJob.PerformingAuthorityCrwIdTp) && selectedJob.PerformingAuthorityCrwIdTp == _userAuthorityDetail.CrwTempId))
                {
                    // For a performer, only these three statuses reach the confirmation; in any
                    // other status nothing happens and no view opens.
                    List<string> IsPerformingStatus = new List<string>() { EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval), EnumsHelper.GetKeyValue(WorkPlanningStatus.Delegated), EnumsHelper.GetKeyValue(WorkPlanningStatus.BreakInPassage) };
                    if (IsPerformingStatus.Contains(selectedJob.StatusId))
                    {
                        DialogParameters d = new DialogParameters
                        {
                            Content = "Since you are going to perform this job, it is recommended to assign other senior rank for Approval. Do you want to continue approving Job?",
                            CancelButtonContent = "No",
                            OkButtonContent = "Yes",
                            Closed = new Action<bool?>((value) =>
                            {
                                // Closed receives a nullable bool, so only an explicit Yes (true)
                                // continues; No or a dismissed dialog do nothing.
                                if (Equals(value, true))
                                {
                                    NavigateToApprovalView(selectedJob);
                                }
                            })
                        };
                        VMService.DialogService.Confirm(d);
                    }
                }
                else
                {
                    NavigateToApprovalView(selectedJob);
                }
            }
        }

        /// <summary>
        /// Builds the navigation parameter for the approval view, passing RefreshAfterPlanCOW so
        /// the list reloads after the view saves.
        /// </summary>
        private void NavigateToApprovalView(WorkPlannedDetailResponseViewModel selectedJob)
        {
            PMSNavigationParameter navigatePMSNavigationParameter = new PMSNavigationParameter { VesselId = _vesselId, ParentId = ID, IsInViewMode = false, UserAuthorityDetail = _userAuthorityDetail, OnWorkPlanningDetailsSaved = RefreshAfterPlanCOW, IsCrewCertificateRequiredForControlOfWork = _isCrewCertificateRequiredForControlOfWork };
            if (selectedJob != null)
            {
                navigatePMSNavigationParameter.WorkPlanningId = selectedJob.PpwId;
                navigatePMSNavigationParameter.StatusId = selectedJob.StatusId;
                navigatePMSNavigationParameter.SourceId = selectedJob.SourceId;
                navigatePMSNavigationParameter.SourceTypeId = selectedJob.SourceTypeId;
                navigatePMSNavigationParameter.ScheduleTaskId = selectedJob.PstId;
                navigatePMSNavigationParameter.JobId = selectedJob.PjbId;
            }

            // Work orders open the plan control-of-work dialog; other jobs open the add/edit ad
            // hoc job view with the same parameter.
            if (selectedJob.IsWorkOrder)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, navigatePMSNavigationParameter);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, navigatePMSNavigationParameter);
            }
        }

        /// <summary>
        /// Search and clear-filter use the same rule, so both are disabled while JobNumber is
        /// blank.
        /// </summary>
        private bool CanSearchJob()
        {
            return !string.IsNullOrWhiteSpace(JobNumber);
        }

        private void SearchJob()
        {
            // The stored job id is dropped before reloading, so the refresh is driven by JobNumber
            // alone.
            _selectedJobId = null;
            RefreshListing(true);
        }

        private bool CanClearFilter()
        {
            return !string.IsNullOrWhiteSpace(JobNumber);
        }

        private void ClearFilter()
        {
            // Blanking JobNumber also makes both CanSearchJob and CanClearFilter return false
            // afterwards.
            JobNumber = null;
            _selectedJobId = null;
            RefreshListing(true);
        }

        /// <summary>
        /// Lets callers preset the job number filter; the listing is not refreshed here.
        /// </summary>
        public void SetJobNumber(string jobNumber)
        {
            JobNumber = jobNumber;
        }

        /// <summary>
        /// Only stores the work order id in _workOrderId; nothing in these methods reads it.
        /// </summary>
        public void SetWorkOrderId(string workOrderId)
        {
            _workOrderId = workOrderId;
        }

        /// <summary>
        /// Enables changing the performing authority; like CanApprove it uses the passed row or
        /// exactly one checked row in Items.
        /// </summary>
        private bool CanChangePerformingAuthority(WorkPlannedDetailResponseViewModel selectedItem)
        {
            if (selectedItem == null)
            {
                // The checked row must not be Closed, Rejected, Completed or Cancelled, the
                // PlannedMaintenance security key must grant permission, and its work order must
                // not be Deleted.
                return Items != null && Items.Where(x => x.IsSelected).Count() == 1
                    && (Items.FirstOrDefault(x => x.IsSelected).StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed) && Items.FirstOrDefault(x => x.IsSelected).StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected)
                        && Items.FirstOrDefault(x => x.IsSelected).StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed) && Items.FirstOrDefault(x => x.IsSelected).StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled)
                        && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "0828F018-F34A-4ADD-976C-05A11245F36F").Permission)
                        && Items.FirstOrDefault(x => x.IsSelected).WorkOrderStatusId != EnumsHelper.GetKeyValue(JobStatus.Deleted);
            }
            else
            {
                // The same status, permission and Deleted checks as the branch above, applied to
                // the passed row.
                return selectedItem != null 
                    && selectedItem.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed) && selectedItem.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected) 
                    && selectedItem.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed) && selectedItem.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled) 
                    && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "0828F018-F34A-4ADD-976C-05A11245F36F").Permission
                    && selectedItem.WorkOrderStatusId != EnumsHelper.GetKeyValue(JobStatus.Deleted);
            }
        }

        /// <summary>
        /// Opens the change-performing-authority dialog for the passed row or the first checked
        /// row, refreshing the list through RefreshAfterPlanCOW after a save.
        /// </summary>
        private void ChangePerformingAuthority(WorkPlannedDetailResponseViewModel selectedItem)
        {
            WorkPlannedDetailResponseViewModel selectedJob = selectedItem ?? Items.FirstOrDefault(x => x.IsSelected);
            PMSNavigationParameter w = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                WorkPlanningId = !string.IsNullOrWhiteSpace(selectedJob.ParentPpwId) ? selectedJob.ParentPpwId : selectedJob.PpwId,
                OnWorkPlanningDetailsSaved = RefreshAfterPlanCOW
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToChangePerformingAuthorityDialog(NavigationContext, w);
        }
    }
}
