/*
 * Drives the work basket's Report Work Done, View Work Order and Close Work commands for the work
 * order held in SelectedWorkOrder. A Report Work Done request passes through a fixed chain of
 * gates: the reschedule prompt, the defect HSE risk check, defect corrective action and action
 * checks, a reschedule check, then JSA, service requisition, component counter and related COW job
 * checks. The first gate that fails shows its own dialog and ends the chain. OpenReportWorkDone
 * then chooses the report screen from the job type, status and indication type. Every service call
 * is wrapped in AddIsBusy and RemoveIsBusy, and a cancelled call is swallowed so the caller sees
 * an empty result.
 */
using CommonServiceLocator;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Resource.Common;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {

        #region Command Method
        /// <summary>
        /// Entry point for the Report Work Done command. The chain is started without awaiting, so
        /// the command handler returns at once while the checks run asynchronously.
        /// </summary>
        private void CheckToCancelRescheduleRequestForRportWorkDone()
        {
            // The prompt appears only in vessel view and only when the order's status key equals
            // JobStatus.ReschedulingRequest. In every other case the chain starts directly in the
            // else branch.
            if (IsVesselView && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.ReschedulingRequest))
            {
                EvraTo.Framework.Common.Model.DialogParameters parameters = new EvraTo.Framework.Common.Model.DialogParameters()
                {
                    Content = "Reschedule request has been submitted for selected work order.\r\nIf Office approval is still pending, the reschedule request will be cancelled.\r\nIf approval has already been processed, please wait until the approval details are updated in the system.\r\nAre you sure to proceed with Reporting work?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (response) =>
                    {
                        // A null response or false (No) leaves the work order untouched. The chain
                        // starts only on an explicit Yes.
                        if (response != null && (bool)response)
                        {
                            // The returned task is held in a local and never awaited.
                            System.Threading.Tasks.Task task = NavigateReportWorkDoneAsync();
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                // With no pending reschedule request there is nothing to confirm, so the chain
                // starts immediately.
                System.Threading.Tasks.Task task = NavigateReportWorkDoneAsync();
            }
        }

        /// <summary>
        /// Runs the gates in order and returns as soon as one gate shows a dialog. Only the last
        /// step opens a report screen, either for this order or for the parent COW job.
        /// </summary>
        private async System.Threading.Tasks.Task NavigateReportWorkDoneAsync()
        {
            // CanProceedToReportWorkDone is the first gate. When it returns false, nothing further
            // in this method runs.
            bool proceedToReportWorkDone = await CanProceedToReportWorkDone();
            if (proceedToReportWorkDone)
            {
                bool canReportWorkDone = true;
                // The HSE check applies only when _defectRiskAndSafetyMandatory is set, the job
                // type key equals JobType.Defect and a DwoId exists. The && chain evaluates left
                // to right, so the service call in CheckDefectRiskAndSafetyValidAsync is made only
                // after all the cheaper tests pass.
                if (_defectRiskAndSafetyMandatory && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.JobTypeId) && SelectedWorkOrder.WorkBasketJobDetail.JobTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.JobType>(EvraTo.DataServices.Shared.Enumerations.Vessel.JobType.Defect) && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.DwoId) && !await CheckDefectRiskAndSafetyValidAsync(SelectedWorkOrder.WorkBasketJobDetail.DwoId))
                {
                    EvraTo.Framework.Common.Model.DialogParameters dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters()
                    {
                        Header = "Alert",
                        Content = "At least one HSE Risk and Safety precaution is required before proceeding with Report work done.",
                        OkButtonContent = "Review HSE/Safety Precaution",
                        Closed = (response) =>
                        {
                            // Choosing the review button opens the HSE linking screen. Closing the
                            // dialog any other way does nothing.
                            if (response.HasValue && (bool)response)
                            {
                                AddDefectHseSafetyPrecautions();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                    // Reporting stops here whatever the user chooses. They must start the command
                    // again after adding the precautions.
                    return;
                }
                // Only defect-linked orders, those with a DwoId, go through the corrective action
                // and defect action checks. Other orders keep canReportWorkDone true.
                if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
                {
                    if (!string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.DwoId))
                    {
                        // A false result means the service either showed its own alert or returned
                        // nothing, so the method returns without a second message.
                        if (await CheckIsNavigateToCorrectiveActionAsync())
                        {


                            // The action checked defaults to Processing and becomes Completed only
                            // when the order's Status text equals the description of
                            // DefectWorkOrderStatus.Completed. Any other text, or an empty one,
                            // keeps Processing.
                            EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus status = EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus.Processing;

                            if (!string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.Status) && SelectedWorkOrder.WorkBasketJobDetail.Status.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus.Completed)))
                            {
                                status = EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus.Completed;
                            }
                            // The defect action check decides whether the remaining gates run at
                            // all.
                            canReportWorkDone = await CheckCanExecuteDefectActionAsync(status);
                        }
                        else
                        {
                            // Corrective action is not in place, so reporting stops here.
                            return;
                        }
                    }
                }
                if (canReportWorkDone)
                {
                    // A true result ends the chain, and nothing below runs.
                    if (CheckIfWorkOrderHasResheduleRequest()) return;
                    // An order counts as counter-based when its interval type key matches any of
                    // four values: CounterDays, CounterHour, CounterContinius or
                    // BothDaysAndCounter. For example, a key equal to CounterHour makes this true,
                    // and the counter gate below then applies.
                    bool isCounterBasedWorkOrder = (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && (SelectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.CounterDays)
                        || SelectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.CounterHour)
                        || SelectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.CounterContinius)
                        || SelectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.BothDaysAndCounter)));

                    // The gates are checked in order: JSA, then service requisition, then counter.
                    // Only the first unmet one prompts, so an order missing both JSA and
                    // requisition mapping asks about JSA first.
                    if (HasJsa() && !IsJsaMapped())
                    {
                        // Answering Yes leads to OnJsaConfirmationClosed, which maps the JSA but
                        // does not resume reporting afterwards.
                        VMService.DialogService.Confirm("JSA needs to be mapped before Report Work Done.\n\nDo you want to map the JSA now?", OnJsaConfirmationClosed);
                    }
                    else if (HasServiceRequisition() && !IsServiceRequisitionMapped())
                    {
                        // Answering Yes leads to OnServiceRequisitionConfirmationClosed. As with
                        // the JSA prompt, reporting is not resumed after linking.
                        VMService.DialogService.Confirm("Service requisition needs to be mapped before Report Work Done.\n\nDo you want to map the service requisition now?", OnServiceRequisitionConfirmationClosed);
                    }
                    else if (isCounterBasedWorkOrder && _isComponentCounterUpdated == false)
                    {
                        // The counter gate only informs the user and offers no navigation.
                        VMService.DialogService.Alert("Component counter is not updated. Update the counters before doing report work done.");
                    }
                    else
                    {
                        string relatedJobAlert = null;
                        // The related COW job check runs only for users with work planning access
                        // on orders that carry a WorkPlanningId. Otherwise relatedJobAlert stays
                        // null and the report screen opens directly.
                        if (_hasWorkPlanningAccess && SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningId))
                        {
                            // If the call is cancelled it returns null, which is treated the same
                            // as having no alert.
                            relatedJobAlert = await CheckCanReportCOWJobAsync();

                        }
                        // An empty or whitespace alert means this order can be reported directly.
                        if (string.IsNullOrWhiteSpace(relatedJobAlert))
                        {
                            OpenReportWorkDone();

                        }
                        else
                        {
                            // The parent details are loaded before the dialog is shown, so the
                            // Closed callback can read _parentCOWDetails synchronously.
                            await GetParentCOWDetailForNavigationAsync();

                            // The service's alert text is shown as is. Continue reports work done
                            // on the parent COW job rather than on the selected order.
                            EvraTo.Framework.Common.Model.DialogParameters dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters()
                            {
                                Header = "Alert",
                                Content = relatedJobAlert,
                                OkButtonContent = "Continue",
                                CancelButtonContent = "Cancel",
                                Closed = (response) =>
                                {
                                    if (response.HasValue && (bool)response)
                                    {
                                        // If no parent details are available, Continue closes the
                                        // dialog without navigating.
                                        if (_parentCOWDetails != null)
                                        {

                                            // The parameters mirror the generic report navigation
                                            // in OpenReportWorkDone. Here the work order and
                                            // schedule task come from the parent, and
                                            // EditReportWorkDone is always false.
                                            Dictionary<string, object> parameters = new Dictionary<string, object>
                                            {
                                                { "ParentId", ID },
                                                { "WorkOrderId", _parentCOWDetails.SourceId },
                                                { "EditReportWorkDone", false },
                                                { "VesselDetail", SelectedVessel },
                                                { "ScheduleTaskId", _parentCOWDetails.ScheduleTaskId },
                                            };
                                            // This uses the same dictionary-based navigation as an
                                            // ordinary planned job.
                                            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(parameters);
                                        }
                                    }
                                }
                            };

                            VMService.DialogService.Confirm(dialogParameters);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Navigate to link HSE assessment and safety precautions for the defect
        /// </summary>
        private void AddDefectHseSafetyPrecautions()
        {
            // Without a selected order and its job detail there is nothing to link, so the call
            // does nothing.
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
            {
                // The DwoId is passed as SourceId, and both source type keys are set to their
                // Defect values so the linked assessment and precautions attach to the defect.
                // RefreshList is handed over as SaveAction to reload the basket after saving.
                EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter PMSNavigationParameter = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter()
                {
                    VesselId = SelectedWorkOrder.WorkBasketJobDetail.VesselId,
                    ComponentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId,
                    SystemAreaId = SelectedWorkOrder.WorkBasketJobDetail.SystemAreaId,
                    SourceId = SelectedWorkOrder.WorkBasketJobDetail.DwoId,
                    SourceTypeId = EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessmentSource>(EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessmentSource.Defect),
                    ParentId = ID,
                    SaveAction = RefreshList,
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.SafetyPrecautionSource>(EvraTo.DataServices.Shared.Enumerations.Vessel.SafetyPrecautionSource.Defect)
                };
                // Passing ID as ParentId lets the HSE screen return to this work basket.
                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, PMSNavigationParameter);

            }
        }

        /// <summary>
        /// Check if HSE Risk and Safety is defined for the defect.
        /// </summary>
        /// <param name="dwoId">The defect work order id.</param>
        /// <returns>True when a risk factor and at least one safety precaution exist.</returns>
        private async Task<bool> CheckDefectRiskAndSafetyValidAsync(string dwoId)
        {
            bool isValid = false;

            EvraTo.Contracts.Custom.PlannedMaintenance.MaxRiskAndSafetyHeaderResponse response = null;
            EvraTo.Contracts.Custom.PlannedMaintenance.MaxRiskAndSafetyHeaderRequest request =
                new EvraTo.Contracts.Custom.PlannedMaintenance.MaxRiskAndSafetyHeaderRequest()
                {
                    SourceId = dwoId,
                    RiskAssessmentSourceTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessmentSource>(EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessmentSource.Defect),
                    SafetyPrecautionsSourceTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.SafetyPrecautionSource>(EvraTo.DataServices.Shared.Enumerations.Vessel.SafetyPrecautionSource.Defect),
                    VesselId = _vesselId
                };
            // Every AddIsBusy in these helpers is matched by a RemoveIsBusy in finally, so the
            // busy indicator is cleared on success, on cancellation and on other exceptions.
            AddIsBusy();
            try
            {
                // On cancellation response stays null, and the check below then reports invalid.
                response = await VMService.DataService.VesselServiceCoreAPI.GetMaxRiskAndSafetyForHeader(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only the first character of MaxRiskFactorDesc is read as the risk factor, so "3 -
            // High" gives 3. A null or empty description, or one whose first character is not a
            // digit, fails the check. A risk
            // factor of 0 fails the check even when precautions exist.
            int riskFactor;
            if (response != null && !string.IsNullOrEmpty(response.MaxRiskFactorDesc) && int.TryParse(response.MaxRiskFactorDesc.Substring(0, 1), out riskFactor) && riskFactor > 0 && response.SafetyPrecautionsCount > 0)
            {
                isValid = true;
            }

            return isValid;
        }
        /// <summary>
        /// The result is stored in the _parentCOWDetails field, which the Continue callback in
        /// NavigateReportWorkDoneAsync reads. The field is assigned only when the call completes.
        /// </summary>
        private async Task GetParentCOWDetailForNavigationAsync()
        {
            // The token is taken before the busy indicator is raised and reused for the single
            // call.
            CancellationToken cancel = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // This dereferences SelectedWorkOrder.WorkBasketJobDetail directly. It is only
                // called after NavigateReportWorkDoneAsync has confirmed both are non-null and a
                // WorkPlanningId exists.
                _parentCOWDetails = await VMService.DataService.VesselPMSService.GetParentCOWDetailForNavigation(SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningId, cancel);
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
        /// Returns the service's alert text for a related COW job. A null or whitespace result
        /// means reporting may proceed.
        /// </summary>
        private async Task<string> CheckCanReportCOWJobAsync()
        {
            AddIsBusy();
            string relatedJobAlert = null;
            try
            {
                // WorkPlanningId is known to be non-empty here, because the only caller checks it
                // first.
                relatedJobAlert = await VMService.DataService.VesselPMSService.CheckCanReportCOWJob(SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return relatedJobAlert;
        }
        /// <summary>
        /// Returns true only when the service reports the defect's corrective action as valid. A
        /// cancelled call or a null response returns false without any message.
        /// </summary>
        private async Task<bool> CheckIsNavigateToCorrectiveActionAsync()
        {
            AddIsBusy();
            // The response stays null if the call is cancelled. That leads to the final return
            // false.
            EvraTo.Framework.Common.Model.Marine.DefectManager.ValidateDefectCorrectiveActionResponse _validateCorrectiveActionRWT = null;
            try
            {
                _validateCorrectiveActionRWT = await VMService.DataService.SSDefectManagerAPI.ValidateDefectCorrectiveAction(new EvraTo.Framework.Common.Model.Marine.DefectManager.ValidateDefectCorrectiveActionRequest()
                {
                    DwoId = SelectedWorkOrder.WorkBasketJobDetail.DwoId,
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
                // The alert is shown only when one was supplied. An invalid result with an empty
                // alert falls through to return IsValid, which is false, silently.
                if (!_validateCorrectiveActionRWT.IsValid && !string.IsNullOrWhiteSpace(_validateCorrectiveActionRWT.Alert))
                {
                    EvraTo.Framework.Common.Model.DialogParameters dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters()
                    {
                        Header = "Alert",
                        Content = _validateCorrectiveActionRWT.Alert,
                        OkButtonContent = _validateCorrectiveActionRWT.ButtonContent,
                        Closed = (response) =>
                        {
                            if (response.HasValue && (bool)response)
                            {
                                NavigateToCorrectiveAction(SelectedWorkOrder.WorkBasketJobDetail);
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                    // The result is false whatever the user picks. Choosing the button opens the
                    // defect editor, and reporting must be restarted later.
                    return false;
                }
                // Here IsValid is either true, or false with an empty alert.
                return _validateCorrectiveActionRWT.IsValid;
            }
            return false;
        }

        /// <summary>
        /// The parameter is only null-checked. The ids sent to the defect editor are read from
        /// SelectedWorkOrder.
        /// </summary>
        public void NavigateToCorrectiveAction(EvraTo.Framework.Common.Module.ViewModelBase.WorkBasketDetailResponseViewModel defectSelectedItem)
        {
            // Navigation needs _selectedCategoryComponent, because its ParentComponentId is passed
            // to the editor.
            if (defectSelectedItem != null && _selectedCategoryComponent != null)
            {
                // The flag and the edited defect id are written to fields before navigating, so
                // the view model keeps them after the editor opens.
                _isEditDefectButtonClicked = true;
                _editedDefectId = SelectedWorkOrder.WorkBasketJobDetail.DwoId;

                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(
                    NavigationContext,
                    ID,
                    SelectedWorkOrder.WorkBasketJobDetail.SystemAreaId,
                    SelectedWorkOrder.WorkBasketJobDetail.ComponentId,
                    _vesselId,
                    _selectedVessel.DisplayText,
                    SelectedWorkOrder.WorkBasketJobDetail.DwoId,
                    VMService.ModuleService.GlobalSettings.DefectFormName, _selectedCategoryComponent.ParentComponentId,
                    false, false, null, null, false, false, true);
            }
        }

        private bool IsJsaMapped()
        {
            // Mapping is true only when MappedJsaId is non-blank. A missing selection counts as
            // not mapped.
            return SelectedWorkOrder != null
                && SelectedWorkOrder.WorkBasketJobDetail != null
                && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.MappedJsaId);
        }

        private bool HasJsa()
        {
            return SelectedWorkOrder != null
                && SelectedWorkOrder.WorkBasketJobDetail != null
                && SelectedWorkOrder.WorkBasketJobDetail.JsaRequired;
        }

        private bool HasServiceRequisition()
        {
            // A null ServiceRequisitionRequired is treated as not required.
            return SelectedWorkOrder != null
                && SelectedWorkOrder.WorkBasketJobDetail != null
                && (SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionRequired ?? false);
        }

        private bool IsServiceRequisitionMapped()
        {
            // A null mapped count is treated as zero, which means not mapped.
            return SelectedWorkOrder != null
                && SelectedWorkOrder.WorkBasketJobDetail != null
                && (SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionMappedCount ?? 0) > 0;
        }

        /// <summary>
        /// Handles the JSA prompt from NavigateReportWorkDoneAsync. Mapping runs only on an
        /// explicit Yes and only when CanMapJsa allows it.
        /// </summary>
        private void OnJsaConfirmationClosed(bool? isYes)
        {
            if (isYes == true && CanMapJsa())
            {
                MapJsa();
            }
        }

        private void OnServiceRequisitionConfirmationClosed(bool? isYes)
        {
            // Handles the requisition prompt in the same way, requiring an explicit Yes and
            // CanLinkRequisition.
            if (isYes == true && CanLinkRequisition())
            {
                LinkRequisition();
            }
        }

        /// <summary>
        /// The last step of the chain, which picks one report screen. The branches are tested in
        /// order: defects ready to close or being closed, planned rounds, OPT or certificate survey
        /// work, fluid analysis, then everything else.
        /// </summary>
        private void OpenReportWorkDone()
        {
            // SelectedWorkOrder is read once into a local, and every branch below uses that
            // snapshot.
            EvraTo.Framework.PlannedMaintenance.ViewModel.Data.WorkBasketJobDetailViewModel workOrderViewModel = SelectedWorkOrder;
            if (workOrderViewModel != null && workOrderViewModel.WorkBasketJobDetail != null)
            {
                string indicationType = workOrderViewModel.WorkBasketJobDetail.WorkOrderIndicationTypeId;
                // Only defects whose status key is DefectReadyToClose or ClosingWork open the
                // defect report. A defect in any other status falls through to the indication type
                // checks below.
                if (workOrderViewModel.WorkBasketJobDetail.JobTypeId == EnumsHelper.GetKeyValue<JobType>(JobType.Defect) && (workOrderViewModel.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue<JobStatus>(JobStatus.DefectReadyToClose) || workOrderViewModel.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue<JobStatus>(JobStatus.ClosingWork)))
                {
                    bool isEditMode = false;
                    // Edit mode applies only to ClosingWork. For example, a defect in
                    // DefectReadyToClose opens with IsEditMode false.
                    if (workOrderViewModel != null && workOrderViewModel.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(workOrderViewModel.WorkBasketJobDetail.WorkOrderStatusId) && workOrderViewModel.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue<JobStatus>(JobStatus.ClosingWork))
                    {
                        isEditMode = true;
                    }
                    // DefectRiskAndSafetyMandatory is passed on so the defect report screen
                    // receives the same setting.
                    Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        { "VesselId", _vesselId },
                        { "VesselName", _selectedVessel.DisplayText },
                        { "DefectWorkOrderId", workOrderViewModel.WorkBasketJobDetail.DwoId },
                        { "IsEditMode", isEditMode },
                        { "DefectRiskAndSafetyMandatory", _defectRiskAndSafetyMandatory },

                    };
                    VMService.ModuleNavigationService.DefectManager.NavigateDefectReportWorkOrder(NavigationContext, parameters);
                }
                else if (indicationType == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.PlannedWork))
                {
                    // Planned rounds work uses the rounds report screen, identified by JobId and
                    // WorkOrderId.
                    EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter PMSNavigationParameter = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter()
                    {
                        VesselId = _vesselId,
                        JobId = workOrderViewModel.WorkBasketJobDetail.JobId,
                        WorkOrderId = workOrderViewModel.WorkBasketJobDetail.WorkOrderId,
                        ParentId = ID,
                        ComponentId = workOrderViewModel.WorkBasketJobDetail.ComponentId,
                        SystemAreaId = workOrderViewModel.WorkBasketJobDetail.SystemAreaId,
                        VesselName = _vesselName
                    };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsReportWorkOrder(NavigationContext, PMSNavigationParameter);
                }
                else if (indicationType == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.OPTWorkOrder) || workOrderViewModel.WorkBasketJobDetail.JobTypeId == EnumsHelper.GetKeyValue<JobType>(JobType.CertificatesSurvey))
                {
                    var workOrderId = workOrderViewModel.WorkBasketJobDetail.WorkOrderId;
                    var componentId = workOrderViewModel.WorkBasketJobDetail.ComponentId;
                    // OPT work orders and certificate survey jobs share the certificates report
                    // screen. The job type test catches certificate surveys whatever their
                    // indication type.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesReportWorkOrder(NavigationContext, ID, SelectedVessel, workOrderId, componentId);
                }
                else if (indicationType == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.FluidAnalysis))
                {
                    // Fluid analysis reports are opened with the selected vessel, the work order
                    // and the component.
                    PMSNavigationParameter PMSNavigationParameter = new PMSNavigationParameter()
                    {
                        SelectedVessel = SelectedVessel,
                        ParentId = ID,
                        WorkOrderId = workOrderViewModel.WorkBasketJobDetail.WorkOrderId,
                        ComponentId = workOrderViewModel.WorkBasketJobDetail.ComponentId
                    };

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToFluidAnalysisReportWorkDoneView(NavigationContext, PMSNavigationParameter);
                }
                else
                {
                    // For all remaining orders, the edit flag comes from the view model's
                    // JobStatus rather than the status key string.
                    bool IsEditMode = false;
                    IsEditMode = SelectedWorkOrder.JobStatus == EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.ClosingWork;
                    // Orders with IsOffHireAdded true open the ship work order report dialog with
                    // IsFromBreakInPassage set. A false or null value takes the generic screen.
                    if (workOrderViewModel.WorkBasketJobDetail.IsOffHireAdded == true)
                    {
                        PMSNavigationParameter PMSNavigationParameter = new PMSNavigationParameter()
                        {
                            ParentId = ID,
                            WorkOrderId = workOrderViewModel.WorkBasketJobDetail.WorkOrderId,
                            ComponentId = workOrderViewModel.WorkBasketJobDetail.ComponentId,
                            VesselId = SelectedVessel?.Identifier,
                            IsFromBreakInPassage = true
                        };
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToShipWorkOrderRWDDialogView(NavigationContext, PMSNavigationParameter);
                    }
                    else
                    {
                        // The generic report navigation carries WorkOrderHistoryId, so an order
                        // being closed (IsEditMode true) can be opened for editing.
                        Dictionary<string, object> parameters = new Dictionary<string, object>
                            {
                            { "ParentId", ID },
                            { "WorkOrderId", workOrderViewModel.WorkBasketJobDetail.WorkOrderId },
                            { "EditReportWorkDone", IsEditMode },
                            { "VesselDetail", SelectedVessel },
                            { "ScheduleTaskId", workOrderViewModel.WorkBasketJobDetail.ScheduleTaskId },
                            { "WorkOrderHistoryId", workOrderViewModel.WorkBasketJobDetail.WorkOrderHistoryId }
                            };

                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(parameters);
                    }
                }
            }
            // The refresh runs after any branch, and also when there is no selection at all,
            // whenever _refreshViewOnCancellingRescheduleRequestInOffice is set.
            if (_refreshViewOnCancellingRescheduleRequestInOffice)
            {
                RefreshList(true);
            }
        }
        /// <summary>
        /// Opens a new report for an unplanned ship work order. It does nothing unless parameters
        /// and a non-blank WorkOrderId are supplied.
        /// </summary>
        private void OpenShipsReportWorkDone(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.UnplannedWOParameters parameters)
        {
            if (parameters != null)
            {
                if (!string.IsNullOrWhiteSpace(parameters.WorkOrderId))
                {
                    // EditReportWorkDone is always false here, so this path never edits an
                    // existing report.
                    Dictionary<string, object> navigationParameter = new Dictionary<string, object>()
                    {
                        { "ParentId", ID },
                        { "WorkOrderId", parameters.WorkOrderId },
                         { "EditReportWorkDone", false },
                          { "VesselDetail", SelectedVessel }
                    };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(navigationParameter);
                }
            }
        }
        /// <summary>
        /// The View Work Order command is enabled whenever an order is selected.
        /// </summary>
        private bool CanNavigateViewWorkOrder()
        {
            return SelectedWorkOrder != null;
        }
        private void NavigateViewWorkOrder()
        {
            // Started without awaiting. Passing true makes the view refresh the CBM external
            // report flag first.
            Task task = NavigateViewWorkOrderAsync(true);
        }
        /// <summary>
        /// Opens the viewer that matches the order: the work order screen when a schedule task
        /// exists, the defect editor for defect indications, or the unplanned work order view when
        /// the status key is OnHucService. If none of these apply, nothing opens.
        /// </summary>
        private async Task NavigateViewWorkOrderAsync(bool checkCbmExternalReport)
        {
            string workOrderId = null;
            string scheduleTaskId = null;
            string componentId = null;
            string systemAreaId = null;
            string parentPtrId = null;
            string dwoId = null;
            string workOrderIndicationTypeId = null;
            string workOrderHistoryId = null;
            string workerOrderStatusId = null;
            string workPlanningId = null;
            string workPlanningStatusId = null;

            // All ids stay null when there is no selection, so none of the branches below match.
            EvraTo.Framework.PlannedMaintenance.ViewModel.Data.WorkBasketJobDetailViewModel workOrderViewModel = SelectedWorkOrder;
            if (workOrderViewModel != null && workOrderViewModel.WorkBasketJobDetail != null)
            {
                workOrderId = workOrderViewModel.WorkBasketJobDetail.WorkOrderId;
                scheduleTaskId = workOrderViewModel.WorkBasketJobDetail.ScheduleTaskId;
                componentId = workOrderViewModel.WorkBasketJobDetail.ComponentId;
                systemAreaId = workOrderViewModel.WorkBasketJobDetail.SystemAreaId;
                parentPtrId = workOrderViewModel.WorkBasketJobDetail.ParentPtrId;
                dwoId = workOrderViewModel.WorkBasketJobDetail.DwoId;
                workOrderIndicationTypeId = workOrderViewModel.WorkBasketJobDetail.WorkOrderIndicationTypeId;
                workOrderHistoryId = workOrderViewModel.WorkBasketJobDetail.WorkOrderHistoryId;
                workerOrderStatusId = workOrderViewModel.WorkBasketJobDetail.WorkOrderStatusId;
                workPlanningId = workOrderViewModel.WorkBasketJobDetail.WorkPlanningId;
                workPlanningStatusId = workOrderViewModel.WorkBasketJobDetail.WorkPlanningStatusId;
            }
            // A ScheduleTaskId takes priority, so a defect order that has one still opens the work
            // order screen.
            if (!string.IsNullOrWhiteSpace(scheduleTaskId))
            {
                PMSNavigationParameter navigationParameters = new PMSNavigationParameter()
                {
                    WorkOrderId = workOrderId,
                    ScheduleTaskId = scheduleTaskId,
                    ComponentId = componentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                    },
                    WorkPlanningStatusId = workPlanningStatusId,
                    ExternalRefreshCall = RefreshList,
                };

                // CloseWorkOrderAsync passes false because it has just run CheckCbmExternalReport,
                // and the flag read below already reflects that call.
                if (checkCbmExternalReport)
                {
                    await CheckCbmExternalReport();
                }
                // CBM report parameters are attached only when external reports are available. The
                // WorkOrderHistoryId lets the screen find them.
                if (_cbmExternalReportsAvailable)
                {
                    navigationParameters.CbmExternalReportParameters = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.CbmReportParameter()
                    {
                        VesselId = _vesselId,
                        WorkOrderHistoryId = workOrderHistoryId
                    };
                }

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(navigationParameters);
            }
            else if (!string.IsNullOrWhiteSpace(dwoId) && !string.IsNullOrWhiteSpace(workOrderIndicationTypeId) && workOrderIndicationTypeId == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.Defect))
            {
                // This opens the same defect editor as NavigateToCorrectiveAction, but with a
                // different trailing flag set. The parentPtrId copied from the job detail is
                // passed in place of a category component.
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, systemAreaId, componentId, _vesselId, _selectedVessel.DisplayText, dwoId, VMService.ModuleService.GlobalSettings.DefectFormName, parentPtrId, false, true);

            }
            else if (!string.IsNullOrWhiteSpace(workerOrderStatusId) && workerOrderStatusId == EnumsHelper.GetKeyValue<JobStatus>(JobStatus.OnHucService))
            {
                // The status check can pass only when the job detail was read, so the
                // IsOffHireAdded lookup in this dictionary never meets a null detail. A null
                // IsOffHireAdded becomes false.
                Dictionary<string, object> parameter = new Dictionary<string, object>
                    {
                    { "VesselId", _vesselId },
                    { "ComponentId", componentId },
                    { "ParentId", ID },
                    { "CategoryId", systemAreaId },
                    { "AddSWO", false },
                    { "ViewSWO", true},
                    { "WorkOrderId",workOrderId},
                    { "VesselName",_vesselName},
                    { "ComponentListKey", null },
                    { "IsFromBreakInPassage" ,workOrderViewModel.WorkBasketJobDetail.IsOffHireAdded.GetValueOrDefault()},
                    { "WorkPlanningId", workPlanningId },
                    { "WorkPlanningStatusId", workPlanningStatusId },
                };
                // ViewSWO true and AddSWO false open the existing unplanned order read-only rather
                // than creating one.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, parameter);
            }
        }
        /// <summary>
        /// Close Work needs the security key permission and a selected order whose JobStatus is
        /// ReadyToClose.
        /// </summary>
        private bool CanCloseWork()
        {
            // Permission is checked first through the module service. The status test still guards
            // against a missing selection.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "01EEB3D1-CD56-4D9F-B182-31AFBDCA3748").Permission && SelectedWorkOrder != null && SelectedWorkOrder.JobStatus == EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.ReadyToClose;
        }
        /// <summary>
        /// Started without awaiting, like the other command handlers in this file.
        /// </summary>
        private void CloseWork()
        {
            System.Threading.Tasks.Task task = CloseWorkOrderAsync();

        }
        /// <summary>
        /// Decides between showing the work order with its CBM external reports and asking for a
        /// plain close confirmation.
        /// </summary>
        private async System.Threading.Tasks.Task CloseWorkOrderAsync()
        {
            // This must finish before the flag is read, because the flag decides the branch.
            await CheckCbmExternalReport();
            // With external reports available, the user is sent to the work order view instead of
            // closing directly.
            if (_cbmExternalReportsAvailable)
            {
                await NavigateViewWorkOrderAsync(false);
            }
            else
            {
                // Answering Yes leads to ConfirmCloseWorkOrder.
                VMService.DialogService.Confirm("Do you want to Close Work Order?", ConfirmCloseWorkOrder);
            }
        }
        /// <summary>
        /// Only an explicit Yes closes the order. A null or No answer leaves it unchanged.
        /// </summary>
        private void ConfirmCloseWorkOrder(bool? confirm)
        {
            // The close task is held in a local and not awaited, so this callback returns
            // immediately.
            if (confirm == true)
            {
                System.Threading.Tasks.Task task = CloseWorkOrder();

            }
        }

        #endregion
    }
}
