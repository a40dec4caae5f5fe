/*
 * Decides when a selected work-basket order may be rescheduled, have its reschedule approved or
 * have work done reported, and opens the matching screens. Each CanNavigate method combines a
 * module security-key permission with the selected order's job status, reschedule status and
 * indication type, and the paired Navigate method picks a path. Defect orders go to the defect
 * manager, orders without a schedule task open a popup directly, and scheduled orders first fetch
 * reschedule rules from the vessel service. Every server call releases the current cancellation
 * token, creates a new one and brackets the await with AddIsBusy/RemoveIsBusy. A cancelled call is
 * swallowed and yields null or false, which callers treat as "do nothing".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;

using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.ComboBoxControl;
using Telerik.Windows.Controls.Emulation;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource;
using System.Windows;
using EvraTo.DataServices.Shared.Utility;
using System.Linq.Expressions;
using SD.LLBLGen.Pro.LinqSupportClasses;
using EvraTo.Framework.Resource.Utility.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using System.Windows.Controls;
using EvraTo.Framework.Common.Model;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Every branch needs the permission, a selected order with a detail, and an order that is
        /// not in range. Planned orders qualify when the reschedule status is blank, Rejected,
        /// DueDateReview or PostponeViaMocRejected. Chief-officer orders qualify only with
        /// DueDateReview or PostponeViaMoc, and a null status fails. Both of these exclude
        /// Inspection and ManualDefect indications. Separately, any ReportPerformance order
        /// qualifies, as does a Raised defect order that has a DwoId.
        /// </summary>
        private bool CanNavigateRescheduleWorkOrder()
        {
            // The grouping matters: the Inspection/ManualDefect exclusion applies only to the
            // Planned and ChiefOfficer branches, while the in-range check applies to all of them.
            return VMService.ModuleService.GetSecurityKey(ModuleNames.PlannedMaintenance, "AC73FEA0-4BFB-429D-A6B6-D3B2BC566378").Permission && (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && !SelectedWorkOrder.WorkBasketJobDetail.IsInRangeWorkOrder
                                          && ((((SelectedWorkOrder.JobStatus == JobStatus.Planned && SelectedWorkOrder.WorkBasketJobDetail != null && (string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus) || SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Rejected) || SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.DueDateReview) || SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.PostponeViaMocRejected)))
                                          || (SelectedWorkOrder.JobStatus == JobStatus.ChiefOfficer && SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus != null && (SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.DueDateReview) || SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.PostponeViaMoc))))
                                          && (SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.Inspection) && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.ManualDefect)))
                                          || SelectedWorkOrder.JobStatus == JobStatus.ReportPerformance
                                          || (SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId) && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect) && SelectedWorkOrder.JobStatus == JobStatus.Raised && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.DwoId))));
        }

        /// <summary>
        /// Defect-indicated orders take the defect work order path keyed by DwoId. All others take
        /// the general path with isReportPerformance false, so server validation runs.
        /// </summary>
        private void NavigateRescheduleWorkOrder()
        {
            WorkBasketJobDetailViewModel selectedWorkOrder = this.SelectedWorkOrder;
            if (selectedWorkOrder != null && selectedWorkOrder.WorkBasketJobDetail != null)
            {
                if (!string.IsNullOrWhiteSpace(selectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId) && selectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect))
                {
                    // The returned task is not awaited, so the command returns while validation
                    // and navigation continue asynchronously.
                    Task taskRescheduleDWO = RescheduleDefectWorkOrder(selectedWorkOrder.WorkBasketJobDetail.DwoId);
                }

                else
                {
                    Task task = this.RescheduleWorkOrder(selectedWorkOrder, false);
                }
            }
        }

        /// <summary>
        /// The steps run in this order: guard, MOC check, validation, then a split by order origin.
        /// A true isReportPerformance skips server validation entirely.
        /// </summary>
        private async Task RescheduleWorkOrder(WorkBasketJobDetailViewModel selectedWorkOrder, bool isReportPerformance)
        {
            if (selectedWorkOrder == null || selectedWorkOrder.WorkBasketJobDetail == null)
            {
                return;
            }

            // An active postpone-via-MOC request stops the reschedule before any server call is
            // made.
            if (WorkOrderHasActivePostponeviaMocRequest($"Work order cannot be further rescheduled as it is linked to MOC."))
            {
                return;
            }

            // ValidateRescheduleWorkOrder returns false on cancellation or on a blank WorkOrderId,
            // and false ends the method silently.
            bool isValidWorkOrder = isReportPerformance ? true : await ValidateRescheduleWorkOrder(selectedWorkOrder.WorkBasketJobDetail.WorkOrderId);
            // An order with no ScheduleTaskId is treated as the ship's own order. It skips the
            // rules lookup and opens the reschedule popup directly.
            bool isShipsWO = string.IsNullOrWhiteSpace(selectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId);
            if (isValidWorkOrder)
            {
                if (isShipsWO)
                {
                    RescheduleShipsWorkOrder(selectedWorkOrder);
                }
                else
                {
                    // Health-indicated orders need the user to confirm first. Only an explicit
                    // true from the dialog starts the rules lookup; false or a null result leaves
                    // the order untouched.
                    if (!string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId) && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Health))
                    {
                        VMService.DialogService.Confirm("The selected Work Order has been triggered due to health of the equipment, do you still want to reschedule the same?", confirm =>
                        {
                            if (confirm.HasValue && confirm.Value)
                            {
                                // This starts inside the dialog callback and is not awaited, so
                                // this method has already returned when the lookup runs.
                                Task task = RescheduleWorkOrderAsync(selectedWorkOrder, isReportPerformance);
                            }
                        });
                    }
                    else
                    {
                        await RescheduleWorkOrderAsync(selectedWorkOrder, isReportPerformance);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no order detail is selected or when the request is cancelled. Other
        /// exceptions propagate after the busy indicator is cleared.
        /// </summary>
        private async Task<PMSRescheduleRulesResponse> GetRescheduleWorkOrderRules(WorkBasketJobDetailViewModel selectedWorkOrder)
        {
            if (selectedWorkOrder == null || selectedWorkOrder.WorkBasketJobDetail == null)
            {
                return null;
            }

            // Releasing the previous token before creating a new one means each rules request runs
            // on a fresh token.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            AddIsBusy();

            PMSRescheduleRulesResponse response = null;
            var request = GetRescheduleRulesRequest(selectedWorkOrder, true);
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetRescheduleWorkOrderRules(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Placing this in finally keeps AddIsBusy/RemoveIsBusy balanced even when the call
                // throws.
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// The base rule requires the permission, a chief-officer order that is not in range, and
        /// either a Defect indication or a reschedule status of Generate. Defect orders can be
        /// narrowed further by the action-rights check below.
        /// </summary>
        private bool CanNavigateApproveRescheduleWorkOrder()
        {
            string indicatorTypeID = null;
            string cocStatus = null;
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
            {
                indicatorTypeID = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId;
                cocStatus = SelectedWorkOrder.WorkBasketJobDetail.DalIdCocStatus;
            }

            bool canMenu = VMService.ModuleService.GetSecurityKey(ModuleNames.PlannedMaintenance, "318A150B-BFE1-41C3-9D3E-4F479840E9B9").Permission
                && ((SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && !SelectedWorkOrder.WorkBasketJobDetail.IsInRangeWorkOrder && SelectedWorkOrder.JobStatus == JobStatus.ChiefOfficer && (indicatorTypeID == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect) || SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Generate))));

            // When defect reschedule rules are enforced and the defect's COC status is blank or
            // Rejected, the user must also hold the ApproveRequestReschedule action right. If
            // _availableActionRights is null, the result is false.
            if (_canCheckDefectRescheduleRule && indicatorTypeID == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect)
                && (string.IsNullOrWhiteSpace(cocStatus) || cocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Rejected)))
            {
                canMenu = canMenu

                    && _availableActionRights != null && _availableActionRights.Any(action => action == EnumsHelper.GetKeyValue(DefectWorkOrderRescheduleStatus.ApproveRequestReschedule));
            }

            return canMenu;
        }

        private void NavigateApproveRescheduleWorkOrder()
        {
            if (this.SelectedWorkOrder != null && this.SelectedWorkOrder.WorkBasketJobDetail != null)
            {
                // The MOC check comes first, so MOC-linked orders never reach any approve screen.
                if (WorkOrderHasActivePostponeviaMocRequest($"Work order is linked to an MOC. Please navigate to the MOC to approve the reschedule."))
                {
                    return;
                }

                var isDefect = this.SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect);
                // The flag is true whenever a ScheduleTaskId exists, so a defect order with a
                // schedule task takes the rules-based path rather than the defect manager.
                var isReportPerformance = !string.IsNullOrWhiteSpace(this.SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId);
                if (isReportPerformance)
                {
                    Task task = this.ApproveRescheduledWorkOrderAsync(this.SelectedWorkOrder);
                }
                else if (isDefect)
                {
                    this.VMService.ModuleNavigationService.DefectManager.NavigateDefectApproveReschedule(
                        this.NavigationContext,
                        this.SelectedVessel.Identifier,
                        this.SelectedVessel.DisplayText,
                        this.SelectedWorkOrder.WorkBasketJobDetail.DwoId,
                        this.SelectedWorkOrder.WorkBasketJobDetail.RescheduleCount,
                        this.ID,
                        this._canCheckDefectRescheduleRule);
                }
                else
                {
                    // Remaining orders open the approve screen with the single-argument parameter
                    // overload, so IsViewMode is false.
                    this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateApproveRescheduleWorkOrder(
                        this.NavigationContext,
                        this.GetRescheduleParameters(this.SelectedWorkOrder));
                }
            }
        }

        /// <summary>
        /// Fetches the reschedule rules, then opens the reschedule screen with the returned percent
        /// and month limits. A null response, from a missing selection or a cancellation, opens
        /// nothing.
        /// </summary>
        private async Task ApproveRescheduledWorkOrderAsync(WorkBasketJobDetailViewModel selectedWorkOrder)
        {
            if (selectedWorkOrder == null || selectedWorkOrder.WorkBasketJobDetail == null)
            {
                return;
            }

            var response = await this.GetRescheduleWorkOrderRules(selectedWorkOrder);
            if (response != null)
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrder(
                    this.NavigationContext,
                    this.GetRescheduleParameters(selectedWorkOrder, Convert.ToInt32(response.PercentValue), Convert.ToInt32(response.MonthsValue)));
            }
        }

        /// <summary>
        /// Fetches the rules, decides whether the server allows any reschedule window for this
        /// frequency type, and then either navigates or explains the refusal. The alerts are
        /// checked in order: critical order, calendar interval too short, counter interval too
        /// short, then a generic error.
        /// </summary>
        private async Task RescheduleWorkOrderAsync(WorkBasketJobDetailViewModel selectedWorkOrder, bool isReportPerformance)
        {
            if (selectedWorkOrder == null || selectedWorkOrder.WorkBasketJobDetail == null)
            {
                return;
            }

            var response = await this.GetRescheduleWorkOrderRules(selectedWorkOrder);
            if (response != null)
            {
                string frequencyId = selectedWorkOrder.WorkBasketJobDetail.FrequencyTypeId;
                // A frequency id can be neither calendar nor counter based, for example null or an
                // unlisted type. Both flags are then false and the order falls through to the
                // alerts.
                bool isCalenderBasedWO = IsCalenderBasedWO(frequencyId);
                bool isCounterBasedWO = IsCounterBasedWO(frequencyId);

                // Calendar orders need a positive PercentValue. Counter orders accept either
                // limit: PercentValue 0 with MonthsValue 3 allows a counter-based reschedule, but
                // a Monthly order with PercentValue 0 is refused whatever MonthsValue is.
                bool canRescheduleWO = (isCalenderBasedWO && response.PercentValue > 0) 
                    || (isCounterBasedWO && (response.PercentValue > 0 || response.MonthsValue > 0));

                bool canRescheduleCriticalWO = (isCalenderBasedWO && response.IsCritical && response.PercentValue > 0) 
                    || (isCounterBasedWO && response.IsCritical && (response.PercentValue > 0 || response.MonthsValue > 0));

                if (canRescheduleWO || canRescheduleCriticalWO)
                {
                    // The report-performance flag only changes the destination screen; both
                    // destinations receive the same parameters and limits.
                    if (isReportPerformance)
                    {
                        this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportPerformanceRangeWO(
                           this.NavigationContext,
                           this.GetRescheduleParameters(selectedWorkOrder, Convert.ToInt32(response.PercentValue), Convert.ToInt32(response.MonthsValue)));
                    }
                    else
                    {
                        this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrder(
                        this.NavigationContext,
                        this.GetRescheduleParameters(selectedWorkOrder, Convert.ToInt32(response.PercentValue), Convert.ToInt32(response.MonthsValue)));
                    }
                 
                }
                else if (selectedWorkOrder.WorkBasketJobDetail.IsCritical.Value && !canRescheduleCriticalWO)
                {
                    // This is reached when no window was granted and the order's detail is marked
                    // critical.
                    this.VMService.DialogService.Alert("You can reschedule only non critical work order.");
                }
                else if(isCalenderBasedWO && response.ToValue.HasValue)
                {
                    // ToValue is reported plus one. A ToValue of 5 produces "less than 6 months".
                    this.VMService.DialogService.Alert(string.Format("Please note that you cannot reschedule a work order whose calendar interval is less than {0} months.", response.ToValue.Value + 1));
                }
                else if (isCounterBasedWO && response.ToValue.HasValue)
                {
                    // The job name and unit come from the two helpers below. For ToValue 2 the
                    // message says "less than 3" followed by the unit. An unlisted frequency type
                    // gives empty strings in both places.
                    this.VMService.DialogService.Alert(string.Format("Please note that you cannot reschedule a work order whose {0} interval is less than {1} {2}.",
                        GetCounterBasedJobName(frequencyId), response.ToValue.Value + 1, GetCounterBasedIntervalName(frequencyId)));
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot reschedule work order.");
                }
            }
        }

        /// <summary>
        /// Returns the title-cased unit name used as the interval's label in the refusal message.
        /// Running hours use RunningHoursUnit here but HoursUnit in GetCounterBasedIntervalName.
        /// </summary>
        private string GetCounterBasedJobName(string frequencyId)
        {
            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RPM))
            {
                return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.RevolutionsUnit);
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
            {
                return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.RunningHoursUnit);
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
            {
                return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.EventsUnit);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the untitled unit that follows the number in the refusal message. Unknown
        /// frequency ids give an empty string.
        /// </summary>
        private string GetCounterBasedIntervalName(string frequencyId)
        {
            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RPM))
            {
                return Constant.RevolutionsUnit;
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
            {
                return Constant.HoursUnit;
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
            {
                return Constant.EventsUnit;
            }

            return string.Empty;
        }

        /// <summary>
        /// Only Monthly and Yearly count as calendar based; other calendar-like interval types fall
        /// outside both classifications.
        /// </summary>
        private bool IsCalenderBasedWO(string frequencyId)
        {
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Monthly) || frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Yearly);
        }

        private bool IsCounterBasedWO(string frequencyId)
        {
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RPM)
                    || frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Events)
                    || frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours);
        }

        /// <summary>
        /// Ship's own orders open the popup with view mode off and no server-side rules or
        /// validation.
        /// </summary>
        private void RescheduleShipsWorkOrder(WorkBasketJobDetailViewModel selectedWorkOrder)
        {
            if (selectedWorkOrder == null || selectedWorkOrder.WorkBasketJobDetail == null)
            {
                return;
            }

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrderPopup(this.NavigationContext, this.GetRescheduleParameters(selectedWorkOrder));
        }

        /// <summary>
        /// Returns false without calling the service when workOrderId is blank, and false when the
        /// call is cancelled.
        /// </summary>
        private async Task<bool> ValidateRescheduleWorkOrder(string workOrderId)
        {
            AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            // The request is built before the blank check and reads FrequencyTypeId from
            // SelectedWorkOrder, not from a parameter. SelectedWorkOrder and its detail must
            // therefore be non-null when this runs.
            var request = new ValidateRescheduleWorkOrderRequest()
            {
                VesselId = _vesselId,
                WorkOrderId = workOrderId,
                DueDateIntervalTypeId = SelectedWorkOrder.WorkBasketJobDetail.FrequencyTypeId
            };

            bool result = false;
            try
            {
                if (!string.IsNullOrWhiteSpace(workOrderId))
                {
                    result = await this.VMService.DataService.VesselServiceCoreAPI.ValidateRescheduleWorkOrder(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        /// <summary>
        /// Builds the parameter dictionary that the reschedule, popup and approve screens read by
        /// key, so the key names must match what those screens expect. Returns null without a
        /// selected detail. This overload adds IsViewMode; the other adds the rule limits.
        /// </summary>
        private Dictionary<string, object> GetRescheduleParameters(WorkBasketJobDetailViewModel selectedWorkOrder, bool isViewMode = false)
        {
            EvraTo.Framework.Common.Module.ViewModelBase.WorkBasketDetailResponseViewModel workOrder = null;
            if (selectedWorkOrder != null && selectedWorkOrder.WorkBasketJobDetail != null)
            {
                workOrder = selectedWorkOrder.WorkBasketJobDetail;
            }

            if (workOrder != null)
            {
                return new Dictionary<string, object>
                {
                    {"WorkOrderId", workOrder.WorkOrderId},
                    {"DueDate", workOrder.DueDate},
                    {"ParentId", this.ID},
                    {"ScheduleTaskId", workOrder.ScheduleTaskId },
                    {"JobIntervalTypeId", workOrder.JobIntervalTypeId },
                    {"VesselId", workOrder.VesselId },
                    {"JobId", workOrder.JobId},
                    {"ComponentId", workOrder.ComponentId},
                    {"SystemAreaKey", workOrder.SystemAreaId},
                    {"RescheduleStatus", workOrder.RescheduleStatus},
                    {"FrequencyTypeId", workOrder.FrequencyTypeId},
                    {"FrequencyValue", workOrder.Frequency},
                    {"RescheduleCount", workOrder.RescheduleCount},
                    {"IsViewMode", isViewMode },
                    {"FromFrequencyValue", workOrder.FrequencyFromRangeValue},
                };

            }

            return null;
        }

        /// <summary>
        /// Same keys as the view-mode overload, minus IsViewMode, plus PercentageValue and
        /// MonthValue taken from the rules response. The callers have already converted these to
        /// int.
        /// </summary>
        private Dictionary<string, object> GetRescheduleParameters(WorkBasketJobDetailViewModel selectedWorkOrder, int percentageValue, int monthValue)
        {
            EvraTo.Framework.Common.Module.ViewModelBase.WorkBasketDetailResponseViewModel workOrder = null;
            if (selectedWorkOrder != null && selectedWorkOrder.WorkBasketJobDetail != null)
            {
                workOrder = selectedWorkOrder.WorkBasketJobDetail;
            }

            if (workOrder != null)
            {
                return new Dictionary<string, object>
                {
                    {"WorkOrderId", workOrder.WorkOrderId},
                    {"DueDate", workOrder.DueDate},
                    {"ParentId", this.ID},
                    {"ScheduleTaskId", workOrder.ScheduleTaskId },
                    {"JobIntervalTypeId", workOrder.JobIntervalTypeId },
                    {"VesselId", workOrder.VesselId },
                    {"JobId", workOrder.JobId},
                    {"ComponentId", workOrder.ComponentId},
                    {"SystemAreaKey", workOrder.SystemAreaId},
                    {"RescheduleStatus", workOrder.RescheduleStatus},
                    {"FrequencyTypeId", workOrder.FrequencyTypeId},
                    {"FrequencyValue", workOrder.Frequency},
                    {"RescheduleCount", workOrder.RescheduleCount},
                    {"PercentageValue", percentageValue},
                    {"MonthValue", monthValue},
                    {"FromFrequencyValue", workOrder.FrequencyFromRangeValue},
                };

            }

            return null;
        }

        /// <summary>
        /// Runs three gates in order: the defect action check against the Planned status, a server
        /// validation of the defect work order, and finally navigation to the defect reschedule
        /// screen. A blank dwoId skips the server call, leaving result false, so nothing opens.
        /// </summary>
        private async Task RescheduleDefectWorkOrder(string dwoId)
        {
            var allowReschedule = await this.CheckCanExecuteDefectActionAsync(DefectWorkOrderStatus.Planned);
            if (allowReschedule)
            {
                AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();

                bool result = false;
                try
                {
                    if (!string.IsNullOrWhiteSpace(dwoId))
                    {
                        result = await this.VMService.DataService.VesselServiceCoreAPI.ValidateDefectRescheduleWO(dwoId, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result)
                {
                    this.VMService.ModuleNavigationService.DefectManager.NavigateDefectReschedule(this.NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText, dwoId, this.ID, this._canCheckDefectRescheduleRule);
                }
            }
        }

        /// <summary>
        /// Both views need the permission and a selected order in Planned, ReportPerformance,
        /// Raised or NotPerformed status. Only the vessel view also allows ChiefOfficer.
        /// </summary>
        private bool CanNavigateReportWorkDone()
        {
            var menuStatus = this.VMService.ModuleService.GetSecurityKey(ModuleNames.PlannedMaintenance, "06a27351-c8b5-40ab-b4d6-7906d8575803").Permission;
            if (this.IsVesselView)
            {
                menuStatus = menuStatus && (
                SelectedWorkOrder != null &&
                    (
                    SelectedWorkOrder.JobStatus == JobStatus.Planned
                    || SelectedWorkOrder.JobStatus == JobStatus.ReportPerformance
                    || SelectedWorkOrder.JobStatus == JobStatus.Raised
                    || SelectedWorkOrder.JobStatus == JobStatus.ChiefOfficer
                    ||
                    SelectedWorkOrder.JobStatus == JobStatus.NotPerformed
                    )
                );
            }
            else
            {
                menuStatus = menuStatus && (
                    SelectedWorkOrder != null &&
                        (
                        SelectedWorkOrder.JobStatus == JobStatus.Planned
                        || SelectedWorkOrder.JobStatus == JobStatus.ReportPerformance
                        || SelectedWorkOrder.JobStatus == JobStatus.Raised
                        ||
                        SelectedWorkOrder.JobStatus == JobStatus.NotPerformed
                        )
                    );
            }
            return menuStatus;
        }

        /// <summary>
        /// Assumes SelectedWorkOrder and its detail are non-null, since neither is checked here.
        /// With work-planning access and a work-planning status that is set but not Completed,
        /// NotRequired or Planned, reporting is blocked behind a dialog. Otherwise the flow
        /// continues to the reschedule-request cancellation check.
        /// </summary>
        private void NavigateReportWorkDone()
        {
            if (this._hasWorkPlanningAccess && !string.IsNullOrWhiteSpace(this.SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId) 
                && (
                    this.SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)
                    && this.SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.NotRequired)
                    && this.SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned)
                   )
                )
            {
                // Choosing the OK button sets _isCOWNavigationFromReportWorkDone before
                // navigating, marking that the work-planning navigation started from this command.
                // Close does nothing.
                var parameters = new EvraTo.Framework.Common.Model.DialogParameters()
                {
                    Header = "Alert",
                    Content = "Work done cannot be reported on this Work Order until the Control of Work Process is completed.",
                    OkButtonContent = "Go to Control Of Work",
                    CancelButtonContent = "Close",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            this._isCOWNavigationFromReportWorkDone = true;
                            this.NavigateToWorkPlanningModule();
                        }
                    }
                };
                this.VMService.DialogService.Confirm(parameters);
            }
            else
            {
                // Reached when there is no work-planning access, the status is blank, or the
                // status is Completed, NotRequired or Planned.
                this.CheckToCancelRescheduleRequestForRportWorkDone();
            }
        }
    }
}
