/*
 * Implements the work basket's actions on the selected work order: raising a defect, changing
 * responsibility, mapping and unmapping a JSA, refreshing the list, postponing and planning, plus
 * popups for survey schedules, reactivation, pending requests and awaiting approval. Each action
 * pairs a Can… guard, built from security-key permissions and the selected work order's status or
 * details, with a method that either opens a dialog through the navigation service or calls a
 * vessel service. Service calls share one pattern: mark busy, replace the current cancellation
 * token, await, clear busy in finally, then alert and refresh. The component counter check runs
 * only after RefreshList sets _checkComponentCounters, and it stores a flag that the survey
 * schedule view and the job detail view read.
 */
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Resource;
using System.Threading;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using ScheduleJobIntervalType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        #region private methods

        /// <summary>
        /// Opens the add/edit defect dialog for the chosen component under this vessel, and hands
        /// it a callback so that saving a VOI rating refreshes the work basket list.
        /// </summary>
        private void NavigateDefectWorkOrder(SearchJobMapComponentResponseViewModel selectedComponent)
        {
            var navParams = new AddDefectNavigationViewParameters()
            {
                ParentId = this.ID,
                SystemAreaId = selectedComponent.SystemAreaId,
                ComponentId = selectedComponent.ComponentId,
                VesselId = _vesselId,
                VesselName = _selectedVessel.DisplayText,
                DamageFormLabel = VMService.ModuleService.GlobalSettings.DefectFormName,
                ParentComponentIdKey = selectedComponent.ParentComponentId,
                OnVOIRatingSave = () => RefreshList(isRefreshed: true)
            };
            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, navParams);
        }

        #region change responsibility
        /// <summary>
        /// Needs the change-responsibility permission and a selected work order that is Planned or
        /// Overdue; any other status, or no selection, disables the action.
        /// </summary>
        private bool CanChangeResposibility()
        {
            var hasAccess = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5E4AD29F-54D1-4917-A540-967425BC4A41").Permission;
            return hasAccess && SelectedWorkOrder != null && (SelectedWorkOrder.JobStatus == JobStatus.Planned || SelectedWorkOrder.JobStatus == JobStatus.Overdue);
        }

        /// <summary>
        /// The view-more menu is closed even when nothing is selected and no navigation happens.
        /// </summary>
        private void NavigateChangeResponsibilty()
        {
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateChangeResponsibility(NavigationContext, this.ID, SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId, SelectedWorkOrder.WorkBasketJobDetail.WorkOrderStatusId);
            }
            ToggleIsViewMoreOpen(isViewMoreOpen: false);
        }
        #endregion

        #region map JSA
        /// <summary>
        /// Mapping is offered only when the job requires a JSA and none is mapped yet; CanUnmapJsa
        /// uses the same key with the opposite MappedJsaId test, so at most one of the two is
        /// enabled.
        /// </summary>
        private bool CanMapJsa()
        {
            var hasAccess = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "779e20d5-6e5b-41d7-b977-a63fb7dbca5e").Permission;
            return hasAccess && _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null && _selectedWorkOrder.WorkBasketJobDetail.JsaRequired && string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkBasketJobDetail.MappedJsaId);
        }

        private void MapJsa()
        {
            // Blocks the change when the user has work planning access and the work planning
            // status is set but is not Planned, Completed, Cancelled or Conditionallyapproved; a
            // blank status or no access skips the block and opens the JSA picker instead.
            if (_hasWorkPlanningAccess && SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId) &&
              (SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned) &&
                SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed) &&
                SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled) &&
                SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Conditionallyapproved)))
            {
                var dialogParameter = new DialogParameters()
                {
                    Header = "Alert",
                    Content = "JSA cannot be updated as Control of Work is planned for this Work Order.",
                    OkButtonContent = "Go to Control Of Work",
                    CancelButtonContent = "Close",
                    Closed = (response) =>
                    {
                        // A null response or a false value, as from Close, leaves the user on the
                        // work basket.
                        if (response != null && response.Value)
                        {
                            // The flag is set before navigating so it is already in place when
                            // NavigateToWorkPlanningModule runs.
                            _isCOWNavigationFromReportWorkDone = true;
                            NavigateToWorkPlanningModule();
                        }
                    }
                };

                VMService.DialogService.Confirm(dialogParameter);
            }
            else
            {
                // Limits the link dialog to JSAs in these six statuses; IsDisableUnSelectedStatus
                // is set so the other statuses are shown disabled.
                var jsaStatusFilter = new List<string>()
                {
                    EnumsHelper.GetKeyValue(JSAStatus.Approved),
                    EnumsHelper.GetKeyValue(JSAStatus.ApprovedwithConditions),
                    EnumsHelper.GetKeyValue(JSAStatus.Reapproval),
                    EnumsHelper.GetKeyValue(JSAStatus.PendingApproval),
                    EnumsHelper.GetKeyValue(JSAStatus.RejecteWithConditions),
                    EnumsHelper.GetKeyValue(JSAStatus.Rejected)
                };

                var navParams = new JSANavigationParameter()
                {
                    ParentId = this.ID,
                    vesselId = _vesselId,
                    vesselName = _selectedVessel != null ? _selectedVessel.DisplayText : null,
                    WorkOrderId = _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null ? _selectedWorkOrder.WorkBasketJobDetail.WorkOrderId : null,
                    ComponentId = _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null ? _selectedWorkOrder.WorkBasketJobDetail.ComponentId : null,
                    StatusIds = jsaStatusFilter,
                    IsDisableUnSelectedStatus = true,
                    IsCheckMatchedPermits = true,
                    IsCheckFutureJSA = true
                };

                VMService.ModuleNavigationService.Common.NavigateLinkJSADialog(NavigationContext, navParams);
            }

            ToggleIsViewMoreOpen(isViewMoreOpen: false);
        }

        /// <summary>
        /// A null selection does nothing; otherwise mapping starts without being awaited, so this
        /// method returns before the service answers.
        /// </summary>
        private void AddJsaItem(JsaJobDetailResponseViewModel selectedJsaItem)
        {
            if (selectedJsaItem != null)
            {
                Task mapTask = MapJsaAsync(selectedJsaItem);
            }
        }

        /// <summary>
        /// Does nothing unless both a JSA item and the selected work order's job detail exist.
        /// </summary>
        private async Task MapJsaAsync(JsaJobDetailResponseViewModel selectedJsaItem)
        {
            if (selectedJsaItem != null && _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null)
            {
                AddIsBusy();

                var request = new MapWorkOrderJSARequest()
                {
                    JsaJobId = selectedJsaItem.JobId,
                    WorkOrderId = _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null ? _selectedWorkOrder.WorkBasketJobDetail.WorkOrderId : null,
                    VesselId = _vesselId,
                    ComponentId = _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null ? _selectedWorkOrder.WorkBasketJobDetail.ComponentId : null,
                    UpdatedSite = selectedJsaItem.UpdatedSite,
                    WorkPlanningId = _selectedWorkOrder != null ? _selectedWorkOrder.WorkBasketJobDetail.WorkPlanningId : null
                };

                UpdateResponse<bool> response = default;

                // The previous token is released before a new one is created, so this request runs
                // under a fresh token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    // If the call is cancelled, the exception is swallowed and response stays
                    // null, so the error alert below is shown.
                    if (request != null)
                        response = await VMService.DataService.VesselServiceCoreAPI.MapWorkOrderWithJSA(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // Busy is cleared in finally, so the indicator is balanced whether the call
                    // succeeds, fails or is cancelled.
                    RemoveIsBusy();
                }

                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "JSA mapped successfully to the work order.");
                    // OperationSuccess is always true in this branch, so the list is refreshed
                    // with true.
                    RefreshList(response.OperationSuccess);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "JSA mapping to the work order failed.");
                }
            }
        }
        #endregion

        #region unmap JSA
        /// <summary>
        /// Enabled only when the job requires a JSA and one is already mapped, which also ensures
        /// GetUnmapRequest has a JSA id to send.
        /// </summary>
        private bool CanUnmapJsa()
        {
            var hasAccess = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "779e20d5-6e5b-41d7-b977-a63fb7dbca5e").Permission;
            return hasAccess && _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null && _selectedWorkOrder.WorkBasketJobDetail.JsaRequired && !string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkBasketJobDetail.MappedJsaId);
        }

        private void UnmapJsa()
        {
            // Same Control of Work block as MapJsa: with work planning access and a status outside
            // Planned, Completed, Cancelled and Conditionallyapproved, the user is offered the
            // work planning module instead.
            if (_hasWorkPlanningAccess && SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId) &&
               (SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned) &&
                SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed) &&
                SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled) &&
                SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Conditionallyapproved)))
            {
                var dialogParameter = new DialogParameters()
                {
                    Header = "Alert",
                    Content = "JSA cannot be updated as Control of Work is planned for this Work Order.",
                    OkButtonContent = "Go to Control Of Work",
                    CancelButtonContent = "Close",
                    Closed = (response) =>
                    {
                        if (response != null && response.Value)
                        {
                            _isCOWNavigationFromReportWorkDone = true;
                            NavigateToWorkPlanningModule();
                        }
                    }
                };

                VMService.DialogService.Confirm(dialogParameter);
            }
            else
            {
                // Started without awaiting so the menu closes at once while the unmap request
                // runs.
                Task unmapTask = UnmapJsaAsync();
            }
            ToggleIsViewMoreOpen(isViewMoreOpen: false);
        }

        private async Task UnmapJsaAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // A null request, when no work order id is available, skips the service call, so the
            // user gets the failure alert.
            var request = GetUnmapRequest();
            UpdateResponse<bool> response = default;
            try
            {
                // As with mapping, a cancelled call leaves response null and ends in the error
                // alert.
                if (request != null)
                    response = await VMService.DataService.VesselServiceCoreAPI.UnmapWorkOrderFromJsa(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "JSA unmapped from work order successfully.");
                RefreshList(isRefreshed: true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unmapping JSA from work order failed.");
            }
        }

        /// <summary>
        /// Builds the unmap request from the selected work order, using its MappedJsaId as the JSA
        /// to detach; it returns null unless a non-blank WorkOrderId exists.
        /// </summary>
        private MapWorkOrderJSARequest GetUnmapRequest()
        {
            if (_selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkBasketJobDetail.WorkOrderId))
            {
                var request = new MapWorkOrderJSARequest()
                {
                    WorkOrderId = _selectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                    ComponentId = _selectedWorkOrder.WorkBasketJobDetail.ComponentId,
                    JsaJobId = _selectedWorkOrder.WorkBasketJobDetail.MappedJsaId,
                    VesselId = _vesselId,
                    WorkPlanningId = _selectedWorkOrder.WorkBasketJobDetail.WorkPlanningId
                };

                return request;
            }

            return null;
        }
        #endregion

        #region refresh list
        /// <summary>
        /// Checks the same Filter.MenuItem chain that RefreshList relies on, so the refresh cannot
        /// run without a filter.
        /// </summary>
        private bool CanRefreshDetails()
        {
            return WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.MenuItem != null;
        }

        private void RefreshList()
        {
            // Set before the reload so the counter check started below actually runs;
            // CheckIfComponentCounterUpdated clears it again afterwards.
            _checkComponentCounters = true;
            RefreshJobDataOnFilter(WorkBasketFilterView.Filter);
            // Not awaited and given the current token, so replacing that token for a later request
            // can cancel this check.
            Task componentCounter = CheckIfComponentCounterUpdated(GetCurrentCancellationToken());
        }
        #endregion 

        #region navigateSurveySchedule
        private bool CanNavigateSurveySchedule()
        {
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        /// <summary>
        /// Passes the counter flag from the last counter check, so the survey schedule view sees
        /// whether counters were up to date.
        /// </summary>
        private void NavigateSurveySchedule()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateSurveyScheduleView(SelectedVessel.Identifier, _isComponentCounterUpdated);
        }
        #endregion

        #region  Reactivation WO

        private bool CanReactivationWO()
        {
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        /// <summary>
        /// Vessel and parent ids go to the reactivation dialog as a string-keyed dictionary rather
        /// than a typed parameter object.
        /// </summary>
        private void ReactivationWO()
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("VesselId", _selectedVessel.Identifier);
            param.Add("ParentId", ID);
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToReactivationWODialog(NavigationContext, param);
        }
        #endregion

        #region  pending Request

        private bool CanNavigatePendinRequest()
        {
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        /// <summary>
        /// ModId carries the selected work order's MocId when there is one, and is null when
        /// nothing is selected.
        /// </summary>
        private void NavigatePendingRequest()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigatePendingRequestPopup(NavigationContext, new PMSNavigationParameter() { VesselId = SelectedVessel.Identifier, ParentId = ID, ModId = SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null ? SelectedWorkOrder.WorkBasketJobDetail.MocId : null });
        }
        #endregion

        #region  Awaiting Approaval

        private bool CanNavigateAwaitingApproval()
        {
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void NavigateAwaitingApproval()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAwaitingApprovalPopup(NavigationContext, new PMSNavigationParameter() { VesselId = SelectedVessel.Identifier, VesselName = SelectedVessel.DisplayText, ParentId = ID, SelectedVessel = SelectedVessel });
        }
        #endregion

        #region Component counter
        /// <summary>
        /// Does nothing unless RefreshList armed it; the flag is cleared at the end either way, so
        /// each arming gives one check.
        /// </summary>
        private async Task CheckIfComponentCounterUpdated(CancellationToken cancelToken)
        {
            if (_checkComponentCounters)
            {
                AddIsBusy();

                List<PMSAwatingApprovalDetail> awatingApprovalDetails = null;
                try
                {
                    // With no vessel identifier the service is not called, details stay null and
                    // counters count as updated.
                    if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                        awatingApprovalDetails = await VMService.DataService.VesselPMSService.GetPMSAwatingApprovalDetail(SelectedVessel.Identifier, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Any awaiting-approval entry, whatever its category, opens the awaiting approval
                // view with the fetched list.
                if (awatingApprovalDetails != null && awatingApprovalDetails.Any())
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkBasketAwaitingApprovalView(NavigationContext, new PMSNavigationParameter() { VesselId = SelectedVessel.Identifier, VesselName = SelectedVessel.DisplayText, AwatingApprovalDetails = awatingApprovalDetails, SelectedVessel = SelectedVessel });
                }

                // The flag is true unless some entry has the VesselCounterNotUpdated category; for
                // example, three entries with one of that category give false, and an empty or
                // null list gives true.
                _isComponentCounterUpdated = awatingApprovalDetails == null || !awatingApprovalDetails.Any(x => x.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.VesselCounterNotUpdated));
                if (WorkOrderJobDetailView != null)
                {
                    WorkOrderJobDetailView.IsComponentCounterReadingsUpdated = _isComponentCounterUpdated;
                }
            }

            _checkComponentCounters = false;
        }
        #endregion

        #region Post Period
        /// <summary>
        /// Needs the postpone permission, a positive postpone period and a Planned work order whose
        /// interval is runtime hours or which is a Rounds job; a null or zero period, or a
        /// calendar-based non-Rounds job, disables the action.
        /// </summary>
        private bool CanPostponeWorkOrder()
        {
            var isRuntimeHoursCalc = SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RuntimeHours);
            var isRoundsJob = SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
            var hasAccess = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "9430905B-979F-4DFB-9FC8-69BD292724EC").Permission;

            return hasAccess && _postponePeriod.HasValue && _postponePeriod.Value > 0 && SelectedWorkOrder != null && SelectedWorkOrder.JobStatus == JobStatus.Planned && (isRuntimeHoursCalc || isRoundsJob);
        }

        private void PostponeWorkOrder()
        {
            // When a MOC reschedule is active the method returns here, before the view-more menu
            // is closed.
            if (WorkOrderHasActivePostponeviaMocRequest("Work order cannot be Postpone further as it is linked to MOC for Reschedule process."))
            {
                return;
            }

            // Work orders raised by equipment health need an explicit yes before the postpone
            // dialog opens; declining leaves everything unchanged.
            if (!string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId) && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Equipmenthealth))
            {
                VMService.DialogService.Confirm("The selected Work Order has been triggered due to health of the equipment, do you still want to postpone the same?",
                    (confirm) =>
                    {
                        if (confirm.HasValue && confirm.Value)
                        {
                            NavigateToPostponeWorkOrder();
                        }
                    });
            }
            else
            {
                NavigateToPostponeWorkOrder();
            }

            ToggleIsViewMoreOpen(isViewMoreOpen: false);
        }

        /// <summary>
        /// Rounds jobs get the dedicated rounds postpone dialog with the postpone period in days;
        /// every other job uses the generic postpone dialog and its parameters.
        /// </summary>
        private void NavigateToPostponeWorkOrder()
        {
            var isRoundsJob = SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
            if (isRoundsJob)
            {
                var parameters = new PMSNavigationParameter()
                {
                    VesselId = _vesselId,
                    JobId = SelectedWorkOrder.WorkBasketJobDetail.JobId,
                    WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                    ParentId = ID,
                    ComponentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId,
                    SystemAreaId = SelectedWorkOrder.WorkBasketJobDetail.SystemAreaId,
                    VesselName = _vesselName,
                    ValidDays = _postponePeriod.HasValue && _postponePeriod.Value > 0 ? _postponePeriod.Value : 0
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRoundsPostponeDialog(NavigationContext, parameters);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPostponeWorkOrder(NavigationContext, GetPostponeWOParameters());
            }
        }
        #endregion

        #region Plan Workorder

        /// <summary>
        /// Overdue and HasTransientOpenDefect pass this guard but are rejected in
        /// ValidateAndPlanForAsync with an error message.
        /// </summary>
        private bool CanPlanWorkOrder()
        {
            var hasAccess = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "EF521E5F-306D-405E-89F1-55B8C3FB0C3F").Permission;
            return hasAccess && SelectedWorkOrder != null && (SelectedWorkOrder.JobStatus == JobStatus.Planned || SelectedWorkOrder.JobStatus == JobStatus.Overdue || SelectedWorkOrder.JobStatus == JobStatus.HasTransientOpenDefect);
        }

        private void PlanWorkOrder()
        {
            // The validation chain runs without being awaited, so the menu closes straight away.
            var _ = ValidateAndPlanForAsync();
            ToggleIsViewMoreOpen(isViewMoreOpen: false);
        }

        /// <summary>
        /// Runs the planning checks in order and stops at the first one that fails: status,
        /// selection, MOC reschedule, delete-request check, then, for non-Rounds jobs only, server
        /// validation, reschedule request and the equipment-health confirmation.
        /// </summary>
        private async Task ValidateAndPlanForAsync()
        {
            if (SelectedWorkOrder != null && (SelectedWorkOrder.JobStatus == JobStatus.Overdue || SelectedWorkOrder.JobStatus == JobStatus.HasTransientOpenDefect))
            {
                // The message names the type by status: Overdue gives "Ships Work Order",
                // HasTransientOpenDefect gives "Defect Work Order".
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Cannot replan for a {(SelectedWorkOrder.JobStatus == JobStatus.Overdue ? "Ships Work Order" : "Defect Work Order")}.");
                return;
            }

            if (_selectedWorkOrder == null || _selectedWorkOrder.WorkBasketJobDetail == null)
            {
                return;
            }

            if (WorkOrderHasActivePostponeviaMocRequest("Work order cannot be Planned for as it is linked to MOC for Reschedule process."))
            {
                return;
            }

            // Planning continues only when this check returns true; false ends the flow.
            var hasActiveDeleteRequest = await CheckIfCanDeleteWorkOrder();
            if (!hasActiveDeleteRequest)
            {
                return;
            }

            var isRoundsJob = SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
            if (isRoundsJob)
            {
                // Rounds jobs skip server validation, the reschedule check and the
                // equipment-health prompt, so planning starts with isValidationSkip true.
                Task task = PlanWorkOrderAsync(isValidationSkip: true);
                return;
            }

            var isValidWorkOrder = await ValidatePlanForWorkOrder(_selectedWorkOrder.WorkBasketJobDetail.WorkOrderId);
            if (!isValidWorkOrder)
            {
                return;
            }

            if (CheckIfWorkOrderHasResheduleRequest())
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId) && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Equipmenthealth))
            {
                VMService.DialogService.Confirm("The selected Work Order has been triggered due to health of the equipment, do you still want to plan the same?",
                    (confirm) =>
                    {
                        if (confirm.HasValue && confirm.Value)
                        {
                            // Only confirmed equipment-health orders are planned; a cancelled or
                            // empty answer leaves the order as it is.
                            Task task = PlanWorkOrderAsync(isValidationSkip: false);
                        }
                    });
            }
            else
            {
                Task task = PlanWorkOrderAsync(isValidationSkip: false);
            }
        }

        /// <summary>
        /// Asks the vessel service whether the work order may be planned; the result is false when
        /// the work order or vessel id is blank, or when the call is cancelled.
        /// </summary>
        private async Task<bool> ValidatePlanForWorkOrder(string workOrderId)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var request = new ValidatePlannedForRequest()
            {
                WorkOrderId = workOrderId,
                VesselId = _vesselId,
                DueDateIntervalTypeId = SelectedWorkOrder.WorkBasketJobDetail.FrequencyTypeId
            };

            var isValid = false;
            try
            {
                // Without both ids no request is sent and isValid keeps its false default.
                if (!string.IsNullOrWhiteSpace(workOrderId) && !string.IsNullOrWhiteSpace(_vesselId))
                    isValid = await VMService.DataService.VesselServiceCoreAPI.ValidatePlannedForWorkOrder(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            return isValid;
        }
        #endregion

        #endregion
    }
}
