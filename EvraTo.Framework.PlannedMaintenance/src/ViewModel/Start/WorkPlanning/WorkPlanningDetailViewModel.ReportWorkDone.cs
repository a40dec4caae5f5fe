/*
 * Holds the job actions of the work planning detail list: viewing and copying a job, opening the
 * work order or history behind a row, starting Report Work Done, and mapping a JSA.
 * NavigateReportWorkDoneAsync runs a chain of awaited checks against `_selectedJobToComplete`.
 * These are the office reschedule state, defect corrective action, defect action rules, draft
 * reschedule request and related COW jobs, and any one of them can stop the flow before
 * OpenReportWorkDone or a parent COW dialog opens. Each service helper wraps its call in
 * AddIsBusy/RemoveIsBusy and swallows OperationCanceledException, so a cancelled call comes back
 * as null or false. Navigation goes through VMService.ModuleNavigationService with parameters
 * built from `SelectedJob` or `_selectedJobToComplete`.
 */
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Utility;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

using EvraTo.Contracts.Custom.PlannedMaintenance;

using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Data;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.Marine.DefectManager;

using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

using Telerik.Windows.Controls.DragDrop;

using CommonServiceLocator;
using System.Linq;
using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model.Marine;
using CefSharp.DevTools.DOM;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.Contracts.Custom;

using Newtonsoft.Json;
using System.Net.Http;

//DMS Related using
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public partial class WorkPlanningDetailViewModel : BaseScrollCollection<WorkPlannedDetailResponseViewModel>
    {
        /// <summary>
        /// Opens the ad hoc job dialog in view mode for `SelectedJob`, with no save callback
        /// because nothing can change.
        /// </summary>
        private void ViewJob()
        {
            // Reads `SelectedJob` without a null check, so it expects a job to be selected, as the
            // command's can-execute rule presumably ensures.
            PMSNavigationParameter navigationParameters = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                UserAuthorityDetail = _userAuthorityDetail,
                WorkPlanningId = SelectedJob.PpwId,
                StatusId = SelectedJob.StatusId,
                IsInViewMode = true,
                SourceId = SelectedJob.SourceId,
                SourceTypeId = SelectedJob.SourceTypeId,
                ScheduleTaskId = SelectedJob.PstId,
                JobId = SelectedJob.PjbId
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobNavigationViewDialog(NavigationContext, navigationParameters);
        }

        /// <summary>
        /// Copying needs a selected job that has a work planning id and the PlannedMaintenance
        /// security key permission; any one missing disables the command.
        /// </summary>
        private Boolean CanCopyJob()
        {
            return SelectedJob != null && !string.IsNullOrWhiteSpace(SelectedJob.PpwId) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "C96C4BAD-974D-4428-AFB3-0B63BCE79285").Permission;
        }

        /// <summary>
        /// Opens the same ad hoc job dialog as ViewJob but editable and flagged as a copy, and
        /// refreshes the listing once the copied job is saved.
        /// </summary>
        private void CopyJob()
        {
            PMSNavigationParameter navigationParameters = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                IsInViewMode = false,
                UserAuthorityDetail = _userAuthorityDetail,
                OnWorkPlanningJobSaved = RefreshListing,
                IsCopy = true
            };

            // The source work planning id is set only when a job is selected; otherwise the dialog
            // opens with no source to copy from.
            if (SelectedJob != null)
            {
                navigationParameters.WorkPlanningId = SelectedJob.PpwId;
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobNavigationViewDialog(NavigationContext, navigationParameters);
        }

        /// <summary>
        /// With no explicit item, the rule falls back to the row checkboxes, but only when exactly
        /// one row is ticked. Two ticked rows return false even if both are work orders.
        /// </summary>
        private bool CanNavigateViewWorkOrder(WorkPlannedDetailResponseViewModel selectedItem)
        {
            if ((selectedItem == null) && Items != null && Items.Where(x => x.IsSelected).Count() == 1)
                return Items.Where(x => x.IsSelected).FirstOrDefault().IsWorkOrder;

            // An explicit item wins over the checkbox selection and is enabled only when it is a
            // work order.
            return (selectedItem != null && selectedItem.IsWorkOrder);
        }
        /// <summary>
        /// Starts the async navigation and does not await it, so the command returns at once and
        /// any exception stays on the returned task.
        /// </summary>
        private void NavigateViewWorkOrder(WorkPlannedDetailResponseViewModel selectedItem)
        {
            var workOrderValidated = NavigateViewWorkOrderAsync(true, selectedItem);
        }

        /// <summary>
        /// Picks a target screen from the job's ids and statuses. Completed jobs with history go to
        /// a read-only history view, and all others go to the live work order, defect or unplanned
        /// work order.
        /// </summary>
        private async Task NavigateViewWorkOrderAsync(bool checkCbmExternalReport, WorkPlannedDetailResponseViewModel selectedItem)
        {
            String workOrderId = null, scheduleTaskId = null, componentId = null, systemAreaId = null, parentPtrId = null, dwoId = null,
                workOrderIndicationTypeId = null, workOrderHistoryId = null, workerOrderStatusId = null, workPlanningStatusId = null;

            UserMenuItem selectedVessel = null;


            // An explicit item takes precedence, and otherwise the first ticked row is used. If
            // neither exists, every id stays null and no branch below navigates.
            var selectedJob = selectedItem != null ? selectedItem : Items.FirstOrDefault(x => x.IsSelected);
            if (selectedJob != null)
            {
                workOrderId = selectedJob.SourceId;
                scheduleTaskId = selectedJob.PstId;
                componentId = selectedJob.PtrId;
                systemAreaId = selectedJob.PgrId;
                dwoId = selectedJob.DwoId;
                workOrderIndicationTypeId = selectedJob.WorkOrderIndicationTypeId;
                workOrderHistoryId = selectedJob.SourceHistoryID;
                workerOrderStatusId = selectedJob.WorkOrderStatusId;
                var workPlanningId = selectedJob.PpwId;
                workPlanningStatusId = selectedJob.StatusId;
                // selectedVessel is only built when a job exists. A non-blank history id in the
                // check below therefore also means it is non-null.
                selectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
            }

            // The history branch needs all three: a history id, a work planning status of
            // Completed and a work order status of Completed. A completed plan whose order is only
            // WorkCompleted falls to the else branch instead. Inside, the checks go in order
            // defect, rounds, certificates, and work history detail is the fallback.
            if (!string.IsNullOrWhiteSpace(workOrderHistoryId) && workPlanningStatusId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.WorkPlanningStatus.Completed)
             && workerOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Completed))
            {
                //For Defect
                if (!string.IsNullOrWhiteSpace(dwoId) && !string.IsNullOrWhiteSpace(workOrderIndicationTypeId)
                && workOrderIndicationTypeId == EnumsHelper.GetKeyValue((EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.Defect))
                && selectedVessel != null)
                {
                    // Opens the defect linked through `dwoId` as a completed record; each match
                    // returns so later targets are not tried.
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID,
                 systemAreaId, componentId, _vesselId, null, dwoId, VMService.ModuleService.GlobalSettings.DefectFormName, null, false, true);
                    return;
                }

                // For Round(Sighting report)
                if (workOrderIndicationTypeId == EnumsHelper.GetKeyValue((EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.Rounds_History)))
                {
                    // Rounds sighting history is opened by the work order and history ids rather
                    // than by the defect.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsHistoryDialog(NavigationContext, selectedVessel,
                        workOrderId, workOrderHistoryId, scheduleTaskId, componentId, null);
                    return;
                }

                // For Certificates(Sighting report)
                if (workOrderIndicationTypeId == EnumsHelper.GetKeyValue((EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.Certificates_History)))
                {
                    // Certificate sighting history uses the same id set as the rounds history.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesHistoryDialog(NavigationContext, selectedVessel,
                        workOrderId, workOrderHistoryId, scheduleTaskId, componentId, null);
                    return;
                }

                // For Work Order
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, selectedVessel,
                    workOrderId, workOrderHistoryId, scheduleTaskId, componentId, null, false, null, false, false);
                // Reached only for completed history that is neither a defect, rounds nor
                // certificates, and it is shown as ordinary work history.
                return;
            }
            else
            {
                // A schedule task id marks a planned work order, and this check comes before the
                // defect check. A row with both ids therefore opens the work order, not the
                // defect.
                if (!string.IsNullOrWhiteSpace(scheduleTaskId))
                {
                    // The work planning status is passed along so the work order screen knows the
                    // planning state of the row it came from.
                    var navigationParameters = new PMSNavigationParameter
                    {
                        WorkOrderId = workOrderId,
                        ScheduleTaskId = scheduleTaskId,
                        ComponentId = componentId,
                        ParentId = ID,
                        ShowBlueRibbonActions = true,
                        SelectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel },
                        WorkPlanningStatusId = workPlanningStatusId
                    };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(navigationParameters);
                }
                else if (!string.IsNullOrWhiteSpace(dwoId) && !string.IsNullOrWhiteSpace(workOrderIndicationTypeId)
                && workOrderIndicationTypeId == EnumsHelper.GetKeyValue((EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.Defect)))
                {
                    // Same defect navigation as in the history branch, but passes `parentPtrId`,
                    // which is never assigned here and so stays null.
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID,
                systemAreaId, componentId, _vesselId, null, dwoId, VMService.ModuleService.GlobalSettings.DefectFormName, parentPtrId, false, true);
                }
                else if (!string.IsNullOrWhiteSpace(workerOrderStatusId) && workerOrderStatusId == EnumsHelper.GetKeyValue((JobStatus.WorkCompleted)))
                {
                    // Keys are matched by name on the receiving side, so they must keep this exact
                    // spelling. ViewSWO true with AddSWO false opens the existing order read-only.
                    var parameter = new Dictionary<string, object>
                    {
                     { "VesselId", _vesselId },
                     { "ComponentId", componentId },
                     { "ParentId", ID },
                     { "CategoryId", systemAreaId },
                     { "AddSWO", false },
                    { "ViewSWO", true },
                    { "WorkOrderId", workOrderId },
                    { "ComponentListKey", null },
                    { "IsFromBreakInPassage", selectedJob.IsOffHireLinked.GetValueOrDefault() },
                    {"WorkPlanningStatusId",workPlanningStatusId}
                    };
                    // Uses the off-hire link of the job as the break-in-passage flag; a null value
                    // counts as false.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, parameter);
                }
            }
        }

        /// <summary>
        /// Runs the checks one after another and stops at the first that fails. The order is office
        /// reschedule sync, defect corrective action, defect action rule, draft reschedule request,
        /// and then related COW jobs.
        /// </summary>
        private async Task NavigateReportWorkDoneAsync()
        {
            var proceedToReportWorkDone = await CanProceedToReportWorkDone(); // Added below code for 100538731 - Job status is not updating in Vessel Work planning
            if (proceedToReportWorkDone)
            {
                // Starts as true so jobs without a defect skip straight to the reschedule and COW
                // checks.
                var canReportWorkDone = true;
                if (_selectedJobToComplete != null && !string.IsNullOrWhiteSpace(_selectedJobToComplete.DwoId)) // Added below code for #92691 -  navigate to corrective action
                {
                    // When this returns false, because the check is invalid or no response came
                    // back, the defect action check is skipped and canReportWorkDone stays true.
                    if (await CheckIsNavigateToCorrectiveActionAsync())
                    {
                        // The action checked is Completed unless the defect work order still reads
                        // Assigned. The status is compared by its display description, not by its
                        // key.
                        var status = DefectWorkOrderStatus.Completed;
                        if (!string.IsNullOrWhiteSpace(_selectedJobToComplete.WorkOrderStatus) && _selectedJobToComplete.WorkOrderStatus.Equals(EnumsHelper.GetDescription(DefectWorkOrderStatus.Assigned)))
                        {
                            status = DefectWorkOrderStatus.Assigned;
                        }
                        canReportWorkDone = await CheckCanExecuteDefectActionAsync(status);
                    }
                }
                if (canReportWorkDone)
                {
                    // A draft reschedule request ends the flow here; the user is asked to cancel
                    // it, and reporting is not resumed afterwards.
                    if (CheckIfWorkOrderHasResheduleRequest()) return; // #92774 - Cancel Reschedule Work Order Request
                    string relatedJobAlert = null;
                    // The related COW check needs a work planning id. Without one, relatedJobAlert
                    // stays null and the dialog opens directly.
                    if (_selectedJobToComplete != null && !string.IsNullOrWhiteSpace(_selectedJobToComplete.PpwId))
                    {
                        relatedJobAlert = await CheckCanReportCOWJobAsync();
                    }
                    // A blank alert means no related job blocks reporting, so the normal dialog
                    // opens.
                    if (string.IsNullOrWhiteSpace(relatedJobAlert))
                    {
                        OpenReportWorkDone();
                    }
                    else
                    {
                        // The parent COW details are fetched before the alert is shown so the
                        // Closed callback can use them without another await.
                        COWNavigationDetail parentCOWDetails = null;
                        var navigationDetail = await GetParentCOWDetailForNavigationAsync();
                        parentCOWDetails = navigationDetail;

                        // The alert text comes from the service and is shown as is; Continue moves
                        // on to the parent COW work order instead of this job.
                        var dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters()
                        {
                            Header = "Alert",
                            Content = relatedJobAlert,
                            OkButtonContent = "Continue",
                            CancelButtonContent = "Cancel",
                            Closed = (response =>
                            {
                                // Only an explicit Continue acts; Cancel or closing the window
                                // (null) does nothing.
                                if (response.HasValue && response.Value)
                                {
                                    // If the parent lookup failed or was cancelled, Continue
                                    // quietly does nothing.
                                    if (parentCOWDetails != null)
                                    {
                                        // Jobs tied to off-hire use the ship work order RWD dialog
                                        // in break-in-passage mode, and all others use the
                                        // standard Report Work Done screen.
                                        if (_selectedJobToComplete.IsOffHireLinked.GetValueOrDefault())
                                        {
                                            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToShipWorkOrderRWDDialogView(NavigationContext, new PMSNavigationParameter
                                            {
                                                ParentId = ID,
                                                WorkOrderId = parentCOWDetails.SourceId,
                                                ComponentId = parentCOWDetails.ComponentId,
                                                VesselId = _vesselId,
                                                IsFromBreakInPassage = true,
                                            });
                                        }
                                        else
                                        {
                                            var selectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };

                                            // EditReportWorkDone false asks for a new report on
                                            // the parent work order and schedule task, not an edit
                                            // of an existing one.
                                            var parameter = new Dictionary<string, object>
                                            {
                                                { "ParentId", ID },
                                                { "WorkOrderId", parentCOWDetails.SourceId },
                                                { "EditReportWorkDone", false },
                                                { "VesselDetail", selectedVessel },
                                                { "ScheduleTaskId", parentCOWDetails.ScheduleTaskId }
                                            };
                                            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(parameter);
                                        }
                                    }
                                }
                            })
                        };

                        VMService.DialogService.Confirm(dialogParameters);
                    }
                }
            }
        }

        /// <summary>
        /// Only a vessel-view job in RescheduleRequested status is checked against the office, and
        /// every other job returns true. It reads `_selectedJobToComplete` without a null check in
        /// that case.
        /// </summary>
        private async Task<bool> CanProceedToReportWorkDone()// Added for 100538731 - Job status is not updating in Vessel Work planning
        {
            bool proceedToReportWorkDone = true;
            if (IsVesselView && _selectedJobToComplete.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested))
            {
                AccessToken accessToken = VMService.SecurityService.GetCurrentJWTToken();
                // Without a usable JWT the office cannot be queried, and the method falls through
                // to true.
                if (accessToken != null && !string.IsNullOrWhiteSpace(accessToken.Token))
                {
                    var response = await CheckLatestWorkOrderAndRescheduleDataFromOffice(accessToken.Token);
                    // A null response, from a cancelled call or from the request guards failing,
                    // blocks reporting without any message.
                    if (response == null)
                    {
                        proceedToReportWorkDone = false;
                    }
                    else if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                    {
                        VMService.DialogService.Alert(response.ErrorMessage);
                        proceedToReportWorkDone = false;
                    }
                    else
                    {
                        // Only a reschedule still New at the office, on a work order still
                        // RescheduleRequested, is cancelled there first. Any other combination
                        // lets reporting go ahead unchanged.
                        if (response.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.New) && response.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RescheduleRequested))
                        {
                            var respone = await CancelPendingRescheduleRequestInOffice(accessToken.Token);
                            // Reporting continues only when the office confirms the cancellation;
                            // a null or false result blocks it.
                            proceedToReportWorkDone = (respone != null && respone.Result);
                        }
                    }
                }
            }
            return proceedToReportWorkDone;
        }

        /// <summary>
        /// Asks the office for the current work order and reschedule state of
        /// `_selectedJobToComplete`. It returns null when there is no job, an id is blank, or the
        /// call is cancelled.
        /// </summary>
        private async Task<LatestWorkOrderRescheduleOfficeData> CheckLatestWorkOrderAndRescheduleDataFromOffice(string accessToken)// Added for 100538731 - Job status is not updating in Vessel Work planning
        {
            LatestWorkOrderRescheduleOfficeData response = null;
            if (_selectedJobToComplete != null)
            {
                var request = new LatestWorkOrderRescheduleOfficeDataRequest()
                {
                    VesselId = _vesselId,
                    WorkOrderId = _selectedJobToComplete.SourceId,
                    PorId = _selectedJobToComplete.PorId,
                    AccessToken = accessToken,
                };
                AddIsBusy();
                // A default CancellationToken can never be signalled, so this call cannot be
                // cancelled from here.
                var cancelToken = new CancellationToken();
                try
                {
                    // All three of work order, vessel and reschedule ids must be non-blank;
                    // otherwise the service is not called and null is returned.
                    if (request != null && !string.IsNullOrWhiteSpace(request.WorkOrderId) && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.PorId))
                    {
                        response = await VMService.DataService.VesselPMSService.GetLatestWorkOrderAndRescheduleDataFromOffice(request, cancelToken);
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
            return response;
        }

        /// <summary>
        /// Cancels the pending reschedule at the office for the selected job and returns the
        /// service result, or null if the ids are blank or the call is cancelled.
        /// </summary>
        private async Task<UpdateResponse<bool>> CancelPendingRescheduleRequestInOffice(string accessToken) // Added for 100538731 - Job status is not updating in Vessel Work planning
        {
            // The role sent is the user's primary role, and when there is none it is the first
            // role in the list.
            var user = await VMService.UserSessionData.GetCurrentUser();
            var request = new CancelOfficeWorkOrderRescheduleRequest()
            {
                VesselId = _vesselId,
                PwoId = _selectedJobToComplete.SourceId,
                PorId = _selectedJobToComplete.PorId,
                AccessToken = accessToken,
                UserId = user.UserId,
                RoleIdentifier = user.PrimaryRole != null ? user.PrimaryRole.RoleId : user.Roles.FirstOrDefault().RoleId,
                IsRangeWO = _selectedJobToComplete.IsInRangeWorkOrder
            };
            AddIsBusy();
            UpdateResponse<bool> response = null;
            var cancelToken = new CancellationToken();
            try
            {
                // Blank work order, vessel or reschedule ids skip the call, so the result stays
                // null and no success message is shown.
                if (request != null && !string.IsNullOrWhiteSpace(request.PwoId) && !string.IsNullOrWhiteSpace(request.VesselId)
                    && !string.IsNullOrWhiteSpace(request.PorId))
                {
                    response = await VMService.DataService.VesselPMSService.CancelPendingWorkOrderRescheduleRequest(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Only a true result sets the flag `_refreshViewOnCancellingRescheduleRequestInOffice`
            // and shows the success message; failures are silent here.
            if (response != null && response.Result)
            {
                _refreshViewOnCancellingRescheduleRequestInOffice = true;
                VMService.DialogService.AlertOnUI(MessageType.Success, "Reschedule request has been cancelled successfully.");
            }
            return response;
        }

        /// <summary>
        /// Looks up the parent COW work order for the job's work planning id, giving the source and
        /// schedule task ids used by the Continue path. A cancelled call yields null.
        /// </summary>
        private async Task<COWNavigationDetail> GetParentCOWDetailForNavigationAsync() // #98472 - Need to check Archived / RWD completed in Office
        {
            var cancel = GetCurrentCancellationToken();

            AddIsBusy();
            COWNavigationDetail response = null;
            try
            {
                response = await VMService.DataService.VesselPMSService.GetParentCOWDetailForNavigation(_selectedJobToComplete.PpwId, cancel);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// Returns the service's alert text for reporting this COW job, or null when the call is
        /// cancelled. Null is treated the same as "no blocking related job".
        /// </summary>
        private async Task<string> CheckCanReportCOWJobAsync()// #98472 - Need to check Archived / RWD completed in Office
        {
            AddIsBusy();
            var relatedJobAlert = (string)null;
            try
            {
                relatedJobAlert = await VMService.DataService.VesselPMSService.CheckCanReportCOWJob(_selectedJobToComplete.PpwId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return relatedJobAlert;
        }
        /// <summary>
        /// A fresh token replaces the current one before the call. A non-blank alert message means
        /// the defect action may not run, so the message is shown and false is returned.
        /// </summary>
        private async Task<bool> CheckCanExecuteDefectActionAsync(DefectWorkOrderStatus status)// Added for #100733 - Complete WO on vessel
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            String alertMsg = null;

            AddIsBusy();
            try
            {

                // With no defect id or vessel, the service is not called, alertMsg stays null and
                // the result is true.
                if (_selectedJobToComplete != null && !string.IsNullOrWhiteSpace(_selectedJobToComplete.DwoId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    alertMsg = await VMService.DataService.VesselPMSService.CheckCanExecuteDefectAction(
                       EnumsHelper.GetKeyValue(status), _selectedJobToComplete.DwoId, _vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call also leaves alertMsg null, so cancellation counts as allowed.
            if (!string.IsNullOrWhiteSpace(alertMsg))
            {
                VMService.DialogService.Alert(alertMsg);
                return false;
            };
            return true;
        }
        /// <summary>
        /// Asks the defect service whether the corrective action for the job's defect is in place.
        /// The return value is true only when the service says it is valid.
        /// </summary>
        private async Task<bool> CheckIsNavigateToCorrectiveActionAsync()//#92691 -navigate to corrective action
        {
            AddIsBusy();
            ValidateDefectCorrectiveActionResponse _validateCorrectiveActionRWT = null;
            try
            {
                _validateCorrectiveActionRWT = await VMService.DataService.SSDefectManagerAPI.ValidateDefectCorrectiveAction(new Framework.Common.Model.Marine.DefectManager.ValidateDefectCorrectiveActionRequest()
                {
                    DwoId = _selectedJobToComplete.DwoId,
                    VesselId = _vesselId
                }, GetCurrentCancellationToken());
            }

            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (_validateCorrectiveActionRWT != null)
            {
                // Invalid with a message shows a confirm dialog whose OK button text comes from
                // the service; OK opens the corrective action screen.
                if (!_validateCorrectiveActionRWT.IsValid && !string.IsNullOrWhiteSpace(_validateCorrectiveActionRWT.Alert))
                {
                    var dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters()
                    {
                        Header = "Alert",
                        Content = _validateCorrectiveActionRWT.Alert,
                        OkButtonContent = _validateCorrectiveActionRWT.ButtonContent,
                        Closed = (response => { if (response.HasValue && response.Value) { NavigateToCorrectiveAction(); } })
                    };

                    VMService.DialogService.Confirm(dialogParameters);
                    // The dialog is not awaited, so false is returned while it is still open.
                    return false;
                }
                // Invalid with no alert text returns false without showing anything.
                return _validateCorrectiveActionRWT.IsValid;
            }
            // No response, from cancellation, also returns false.
            return false;
        }
        /// <summary>
        /// Opens the defect of `_selectedJobToComplete` in the defect manager for its corrective
        /// action, using the job's system area, component and defect ids.
        /// </summary>
        public void NavigateToCorrectiveAction()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID,
                   _selectedJobToComplete.PgrId, _selectedJobToComplete.PtrId, _vesselId, null, _selectedJobToComplete.DwoId, VMService.ModuleService.GlobalSettings.DefectFormName, null, false, false, null, null, false, false, true);
        }

        /// <summary>
        /// The permission and job state are checked again when the dialog closes, so mapping only
        /// runs if they still hold at that moment.
        /// </summary>
        private void OnJsaConfirmationClosed(bool? isYes)
        {
            if (isYes == true && CanMapJsa())
            {
                MapJsa();
            }
        }

        /// <summary>
        /// Mapping is allowed only with the JSA permission key, a selected job that requires a JSA
        /// (WorkOrderJsaRequired == true, so null counts as not required), and no JSA mapped yet.
        /// </summary>
        private bool CanMapJsa()
        {
            return VMService.ModuleService.GetSecurityKey(
                "PlannedMaintenance", "779e20d5-6e5b-41d7-b977-a63fb7dbca5e").Permission &&
                SelectedJob != null && SelectedJob.WorkOrderJsaRequired == true &&
                String.IsNullOrWhiteSpace(SelectedJob.WorkOrderMappedJsaId);
        }

        /// <summary>
        /// Opens the JSA mapping dialog for the selected job's work order, component and job ids;
        /// SelectedJob must be set.
        /// </summary>
        private void MapJsa()
        {
            var parameter = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "WorkOrderId", SelectedJob.SourceId },
                { "ComponentId", SelectedJob.PtrId },
                { "JobId", SelectedJob.PjbId },
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapJsaDialog(NavigationContext, parameter);
        }
        /// <summary>
        /// Returns true, and asks whether to cancel, only when the job's reschedule request is in
        /// draft mode; any other status returns false at once.
        /// </summary>
        private bool CheckIfWorkOrderHasResheduleRequest()
        {
            if (_selectedJobToComplete.WorkOrderRescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.DraftMode))
            {
                VMService.DialogService.Confirm("The selected work order has a Reschedule request in Draft mode.\n " +
                           "Do you want to cancel the reschedule request?", OnConfirm);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only an explicit yes cancels; the cancellation task is discarded, so its errors are not
        /// observed here.
        /// </summary>
        private void OnConfirm(bool? result)
        {
            if (result.HasValue && result.Value)
            {
               var _ = CancelRescheduleRequest();
            }
        }
        /// <summary>
        /// Cancels the draft reschedule request of `_selectedJobToComplete` and refreshes the
        /// listing on success.
        /// </summary>
        private async Task CancelRescheduleRequest()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new RescheduleRequest
            {
                PorRequestId = _selectedJobToComplete.PorRequestId,
                PorId = _selectedJobToComplete.PorId,
                VesselId = _vesselId,
                WorkOrderId = _selectedJobToComplete.SourceId,
            };
            UpdateResponse<RescheduleWorkOrderDetail> response = null;
            try
            {
                // With a blank reschedule id, no call is made, the response stays null and the
                // error message below is shown.
                if(!string.IsNullOrWhiteSpace(_selectedJobToComplete.PorId))
                response = await VMService.DataService.VesselServiceCoreAPI.CancelWorkOrderRescheduleRequest(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // OperationSuccess must be true. A cancelled or skipped call leaves the response null
            // and ends in the failure message.
            if (response !=null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Reschedule request cancelled successfully.");
               RefreshListing(true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Reschedule request cancellation failed.");
            }
        }

    }
}
