/*
 * Decides whether each lifecycle action on a work-planning job (start, complete, unlink related
 * jobs, close, stop, cancel) is allowed, and opens the matching dialog for it. Each action has a
 * Can* predicate and an action method. Both find the target job the same way: they use the item
 * passed in from the detail toolbar, or, when that is null, the selected row in Items from the
 * Planning or Completed tab context menu. The predicates check some mix of the job's status key, a
 * module security-key permission and _availableActionRights. The action methods fill a
 * PMSNavigationParameter and open a dialog, and their callbacks refresh the list through
 * RefreshListing or RefreshAfterPlanCOW. _userAuthorityDetail is loaded once by
 * GetWorkPlanningApprovalDetail and then passed into most dialogs, and _selectedJobToComplete
 * carries the job from CompleteWorkPlan into the report-work-done confirmation.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.View;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public partial class WorkPlanningDetailViewModel : BaseScrollCollection<WorkPlannedDetailResponseViewModel>
    {
        #region Methods

        #region Start

        /// <summary>
        /// Start is allowed only for a job whose status key is Closed or Rejected, and only when
        /// the user holds this security-key permission; every other status, and every failed
        /// permission, ends at the final return false.
        /// </summary>
        private bool CanStartWorkPlan(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Null to check from Planning and Completed Tab Context menu

            if (selectedItem == null)
            {
                // From the context menu exactly one row must be selected; with zero or two
                // selected rows this test fails and the method returns false.
                if (Items != null && Items.Any(x => x.IsSelected) && Items.Count(x => x.IsSelected) == 1)
                {
                    // The count test above means this returns the single selected row, never null.
                    var selectedJob = Items.FirstOrDefault(x => x.IsSelected);

                    // StatusId is a string, so it is compared with the key string that
                    // EnumsHelper.GetKeyValue gives for each status value.
                    if ((selectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed)
                        || selectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected))

                        && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6AE1F842-85AD-461C-BF8A-45D46ABF76B8").Permission)
                    {
                        return true;
                    }
                }
            }
            else
            {
                //NonNull to check from Detail ToolBar

                if ((selectedItem.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed)
                    || selectedItem.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected))

                    && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6AE1F842-85AD-461C-BF8A-45D46ABF76B8").Permission)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This relies on the same rule as CanStartWorkPlan: the passed item, or else the first
        /// selected row. The dialog hands back the current user authority, and the list is reloaded
        /// with it after a save.
        /// </summary>
        private void StartWorkPlan(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Null to check from Planning and Completed Tab Context menu

            var selectedJob = selectedItem ?? Items.FirstOrDefault(x => x.IsSelected);

            PMSNavigationParameter parameters = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = this.ID,
                IsInViewMode = false,
                UserAuthorityDetail = _userAuthorityDetail,

                OnWorkPlanningJobSaved = (currentUserAuthority) =>
                {
                    RefreshListing(currentUserAuthority);
                }
            };

            // If no job resolves, WorkPlanningId is left unset and the dialog still opens.
            if (selectedJob != null)
            {
                parameters.WorkPlanningId = selectedJob.PpwId;
            }

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToStartAdhocJobNavigationViewDialog(this.NavigationContext, parameters);
        }

        #endregion Start

        #region Complete

        /// <summary>
        /// When an item is passed it is used whatever the selection count is; without one, exactly
        /// one row must be selected. Every job needs the permission and a Closed key in
        /// _availableActionRights. A work order also needs the vessel view, or else a JobStatus of
        /// Pending, Released, NotCompleted or Overdue. For example, a work order in office view
        /// with JobStatus Rescheduled returns false, while the same job in vessel view returns
        /// true.
        /// </summary>
        private bool CanCompleteWorkPlan(WorkPlannedDetailResponseViewModel selectedItem)
        {
            bool isSingleSelection = (Items != null && Items.Count(x => x.IsSelected) == 1);

            // Null to check from Planning and Completed Tab Context menu
            var selectedJob = selectedItem ?? (isSingleSelection ? Items.FirstOrDefault(x => x.IsSelected) : null);

            if (selectedJob != null)
            {
                if (selectedJob.IsWorkOrder)
                {
                    return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "06a27351-c8b5-40ab-b4d6-7906d8575803").Permission
                    && _availableActionRights != null
                    && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed))
                    && (IsVesselView || ((selectedJob.JobStatus == DataServices.Shared.Enumerations.Vessel.JobStatus.Pending ||
                    selectedJob.JobStatus == DataServices.Shared.Enumerations.Vessel.JobStatus.Released ||
                    selectedJob.JobStatus == DataServices.Shared.Enumerations.Vessel.JobStatus.NotCompleted)
                    || selectedJob.JobStatus == DataServices.Shared.Enumerations.Vessel.JobStatus.Overdue));
                }
                else
                {
                    return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "06a27351-c8b5-40ab-b4d6-7906d8575803").Permission
                    && _availableActionRights != null
                    && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed));
                }
            }

            return false;
        }

        /// <summary>
        /// The target is stored in a field rather than a local because the confirmation callback in
        /// CheckToCancelRescheduleRequestForRportWorkDone reads it later. Work orders go to the
        /// report-work-done flow, and all other jobs open the complete ad hoc job dialog.
        /// </summary>
        private void CompleteWorkPlan(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Null to check from Planning and Completed Tab Context menu
            _selectedJobToComplete = selectedItem ?? Items.FirstOrDefault(x => x.IsSelected);

            if (_selectedJobToComplete != null && _selectedJobToComplete.IsWorkOrder)
            {
                CheckToCancelRescheduleRequestForRportWorkDone();
            }
            else
            {
                PMSNavigationParameter parameters = new PMSNavigationParameter()
                {
                    VesselId = _vesselId,
                    ParentId = this.ID,
                    UserAuthorityDetail = _userAuthorityDetail,

                    OnWorkPlanningDetailsSaved = (selectedJobIds) =>
                    {
                        // After a save the dialog passes back the affected job ids, and
                        // RefreshAfterPlanCOW uses them to refresh the list.
                        RefreshAfterPlanCOW(selectedJobIds);
                    }
                };

                if (_selectedJobToComplete != null)
                {
                    parameters.WorkPlanningId = _selectedJobToComplete.PpwId;
                }

                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToCompleteAdhocJobNavigationViewDialog(this.NavigationContext, parameters);
            }
        }

        /// <summary>
        /// A confirmation is shown only in vessel view, for a work order whose WorkOrderStatusId
        /// equals the Rescheduled job-status key. In every other case it goes straight to report
        /// work done.
        /// </summary>
        private void CheckToCancelRescheduleRequestForRportWorkDone()
        {
            if (IsVesselView && _selectedJobToComplete is not null && _selectedJobToComplete.WorkOrderStatusId == EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Vessel.JobStatus.Rescheduled))
            {
                var dialogParameters = new DialogParameters
                {
                    Content = "Reschedule request has been submitted for selected work order.\r\n" +
                    "If Office approval is still pending, the reschedule request will be cancelled.\r\n" +
                    "If approval has already been processed, please wait until the approval details are updated in the system.\r\n" +
                    "Are you sure to proceed with Reporting work?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = response =>
                    {
                        // Only an explicit true answer continues; No, or closing the dialog any
                        // other way, leaves the job as it was.
                        if (response == true)
                        {
                            // The returned task is discarded, so this dialog callback does not
                            // wait for the navigation to finish.
                            _ = NavigateReportWorkDoneAsync();
                        }
                    }
                };

                this.VMService.DialogService.Confirm(dialogParameters);
                // Returning here keeps the navigation below from running without waiting for the
                // user's answer.
                return;
            }

            _ = NavigateReportWorkDoneAsync();
        }

        #endregion Complete

        #region Relationship Management

        /// <summary>
        /// Unlinking needs the permission and a job status that is neither Completed nor Closed.
        /// All other statuses, Cancelled and StopWork among them, pass this status test.
        /// </summary>
        private bool CanUnlinkRelatedJobs(WorkPlannedDetailResponseViewModel selectedItem)
        {
            bool isSingleSelection = (Items != null && Items.Count(x => x.IsSelected) == 1);

            // Null to check from Planning and Completed Tab Context menu
            var selectedJob = selectedItem ?? (isSingleSelection ? Items.FirstOrDefault(x => x.IsSelected) : null);

            if (selectedJob != null)
            {
                if (this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "308DF7F5-CCA1-4B6B-96E9-FF63DA693DFC").Permission
                    && selectedJob.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed) && selectedJob.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed))
                {
                    return true;
                }
            }

            return false;
        }

        private void UnlinkRelatedJobs(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Null to check from Planning and Completed Tab Context menu

            var selectedJob = selectedItem ?? Items.FirstOrDefault(x => x.IsSelected);

            // Unlike the other dialogs here, this one gets no UserAuthorityDetail.
            PMSNavigationParameter parameters = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = this.ID,
                OnWorkPlanningDetailsSaved = (selectedJobIds) =>
                {
                    RefreshAfterPlanCOW(selectedJobIds);
                }
            };

            if (selectedJob != null)
            {
                // The work-plan, source, schedule task, job and work-order history identifiers are
                // all copied so the unlink dialog receives the job's full set of ids.
                parameters.WorkPlanningId = selectedJob.PpwId;
                parameters.SourceId = selectedJob.SourceId;
                parameters.ScheduleTaskId = selectedJob.PstId;
                parameters.JobId = selectedJob.PjbId;
                parameters.WorkOrderHistoryId = selectedJob.SourceHistoryID;
            }

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToUnlinkRelatedJobsDialogView(this.NavigationContext, parameters);
        }

        #endregion Relationship Management

        #region Close

        /// <summary>
        /// Close checks neither the job's status nor a security key. It needs only a resolved job
        /// and a Completed key in _availableActionRights.
        /// </summary>
        private bool CanClose(WorkPlannedDetailResponseViewModel selectedItem)
        {
            bool isSingleSelection = (Items != null && Items.Count(x => x.IsSelected) == 1);

            // Null to check from Planning and Completed Tab Context menu

            var selectedJob = selectedItem ?? (isSingleSelection ? Items.FirstOrDefault(x => x.IsSelected) : null);

            if (selectedJob != null)
            {
                if (_availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Work orders open the Plan COW dialog and other jobs open the add/edit ad hoc job view.
        /// Both are opened in edit mode, since IsInViewMode is false, and both get the same
        /// parameters.
        /// </summary>
        private void Close(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Null to check from Planning and Completed Tab Context menu
            var selectedJob = selectedItem ?? Items.FirstOrDefault(x => x.IsSelected);

            PMSNavigationParameter parameters = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = this.ID,
                IsInViewMode = false,
                UserAuthorityDetail = _userAuthorityDetail,
                OnWorkPlanningDetailsSaved = (selectedJobIds) =>
                {
                    RefreshAfterPlanCOW(selectedJobIds);
                },
                IsCrewCertificateRequiredForControlOfWork = _isCrewCertificateRequiredForControlOfWork
            };

            if (selectedJob != null)
            {
                parameters.WorkPlanningId = selectedJob.PpwId;
                // The current status and source type go along with the ids, so the dialog knows
                // the job's current state.
                parameters.StatusId = selectedJob.StatusId;

                parameters.SourceId = selectedJob.SourceId;
                parameters.SourceTypeId = selectedJob.SourceTypeId;
                parameters.ScheduleTaskId = selectedJob.PstId;
                parameters.JobId = selectedJob.PjbId;
            }
            if (selectedJob.IsWorkOrder)
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(this.NavigationContext, parameters);
            }
            else
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(this.NavigationContext, parameters);
            }
        }

        #endregion Close

        #region Stop

        /// <summary>
        /// Stop needs a non-blank PpwId and StatusId, a status other than StopWork, Cancelled or
        /// Completed, and the permission. A job that has no PpwId yet can never be stopped.
        /// </summary>
        private bool CanStopWorkPlan(WorkPlannedDetailResponseViewModel selectedItem)
        {
            bool isSingleSelection = (Items != null && Items.Count(x => x.IsSelected) == 1);

            // Null to check from Planning and Completed Tab Context menu
            var selectedJob = selectedItem ?? (isSingleSelection ? Items.FirstOrDefault(x => x.IsSelected) : null);

            if (selectedJob != null
                && !string.IsNullOrWhiteSpace(selectedJob.PpwId))
            {
                if (!string.IsNullOrWhiteSpace(selectedJob.StatusId) && selectedJob.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork)
                    && selectedJob.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled)
                    && selectedJob.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)
                    && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "47DFAC74-BFCB-4515-9916-AAE9015E116E").Permission)
                {
                    return true;
                }
            }

            return false;
        }

        private void StopWorkPlan(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Null to check from Planning and Completed Tab Context menu

            var selectedJob = selectedItem ?? Items.FirstOrDefault(x => x.IsSelected);

            PMSNavigationParameter parameters = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = this.ID,
                UserAuthorityDetail = _userAuthorityDetail,

                OnWorkPlanningJobSaved = (currentUserAuthority) =>
                {
                    RefreshListing(currentUserAuthority);
                }
            };

            if (selectedJob != null)
            {
                // A row that has a ParentPpwId targets its parent work plan instead of itself; a
                // blank ParentPpwId falls back to the row's own PpwId.
                parameters.WorkPlanningId = string.IsNullOrWhiteSpace(selectedJob.ParentPpwId) ? selectedJob.PpwId : selectedJob.ParentPpwId;
                parameters.SourceTypeId = selectedJob.SourceTypeId;
            }

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToStopAdhocJobNavigationViewDialog(this.NavigationContext, parameters);
        }

        #endregion Stop

        #region Cancel

        /// <summary>
        /// These are the same rules as CanStopWorkPlan, checked against a different security key,
        /// with one more condition: work orders are always excluded, so only non-work-order jobs
        /// can be cancelled here.
        /// </summary>
        private bool CanCancel(WorkPlannedDetailResponseViewModel selectedItem)
        {
            bool isSingleSelection = (Items != null && Items.Count(x => x.IsSelected) == 1);

            // Null to check from Planning and Completed Tab Context menu

            var selectedJob = selectedItem ?? (isSingleSelection ? Items.FirstOrDefault(x => x.IsSelected) : null);

            if (selectedJob != null
                && !string.IsNullOrWhiteSpace(selectedJob.PpwId))
            {
                if (!string.IsNullOrWhiteSpace(selectedJob.StatusId) && selectedJob.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork)
                    && selectedJob.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled)
                    && selectedJob.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)
                    && selectedJob.IsWorkOrder == false
                    && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FE4A957E-C2BA-4E9A-BE1E-A641B81E30F6").Permission)
                {
                    return true;
                }
            }

            return false;
        }

        private void Cancel(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Null to check from Planning and Completed Tab Context menu

            var selectedJob = selectedItem ?? Items.FirstOrDefault(x => x.IsSelected);

            PMSNavigationParameter parameters = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = this.ID,
                UserAuthorityDetail = _userAuthorityDetail,

                OnWorkPlanningJobSaved = (currentUserAuthority) =>
                {
                    RefreshListing(currentUserAuthority);
                }
            };

            if (selectedJob != null)
            {
                // This uses the same parent-or-self choice as StopWorkPlan, so cancelling a child
                // row cancels the parent plan.
                parameters.WorkPlanningId = string.IsNullOrWhiteSpace(selectedJob.ParentPpwId) ? selectedJob.PpwId : selectedJob.ParentPpwId;
                parameters.SourceTypeId = selectedJob.SourceTypeId;
            }

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToCancelWorkPlanningJobDialogView(this.NavigationContext, parameters);
        }

        #endregion Cancel

        #region Get User Approval Detail

        /// <summary>
        /// The user's authority details are loaded once and cached in _userAuthorityDetail; once it
        /// is set, later calls return at once without touching the busy state.
        /// </summary>
        private async Task GetWorkPlanningApprovalDetail(CancellationToken token)
        {
            if (_userAuthorityDetail != null)
            {
                return;
            }

            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy indicator is
            // cleared on success, on cancellation and on any other exception.
            AddIsBusy();

            try
            {
                // With a blank vessel id nothing is fetched and the field stays null, so the next
                // call tries again.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // A cancelled token is absorbed by the empty catch below, which leaves the
                    // field null. Other exceptions pass on to the caller once the busy indicator
                    // has been cleared.
                    _userAuthorityDetail = await this.VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningCurrentUserDetails(_vesselId, token);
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
        #endregion

        #region Tacker

        /// <summary>
        /// The tracker view is created lazily, only on the first call, and later calls reuse the
        /// same instance.
        /// </summary>
        public void InitialiseWorkPlanningTrackerView()
        {
            if (this.WorkPlanningTrackerView is null)
            {
                WorkPlanningTrackerView = new(this.NavigationContext, _vesselId, false);
            }
        }

        /// <summary>
        /// This checks the SelectedJob property, not the IsSelected flags on Items that the other
        /// predicates use.
        /// </summary>
        private bool CanViewJob()
        {
            return SelectedJob != null;
        }
        #endregion

        #endregion Methods
    }
}
