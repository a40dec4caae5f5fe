/*
 * Handles the report-work-done job step's reactions to a changed work-done date, its JSA mapping
 * and its counter display. When the date changes, the step may reload counter readings for the
 * component or its parent. It then decides whether to flag a timeline change, using global
 * tolerance settings and the job's interval type, and whether the date falls outside the mapped
 * JSA's date window. Mapping a JSA opens a selection dialog, saves the chosen JSA through the
 * vessel service and rebuilds SharedData.MappedJsa. GetParentComponentMeterDetails sets
 * ShowChildComponentReadings and ParentComponentName, which the date handler later reads to choose
 * between child and parent readings.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;
using System.Linq;
using Microsoft.CSharp.RuntimeBinder;
using System.Collections.Generic;
using EvraTo.Contracts.Base;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.Helper;
using System;
using System.ComponentModel;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public partial class JobDescriptionWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        #region Methods
        /// <summary>
        /// Recomputes counter readings, the stored work-done date and ShowChangeInTimeline after
        /// the date changes, then refreshes the JSA icon and command states.
        /// </summary>
        private async Task OnWorkDoneDateChangedAsync()
        {
            // With no SharedData everything below is skipped, but the icon and command states are
            // still refreshed at the end.
            if (SharedData != null)
            {
                // In edit mode the counters and the stored date and reason are left untouched;
                // only the timeline check runs.
                if (!IsEdit)
                {
                    if (SharedData.ShowCounterRunningHours || SharedData.ShowCounterRevolutions || SharedData.ShowCounterEvents)
                    {
                        // Parent readings are always loaded first; child readings are loaded only
                        // when the component sits under a different parent.
                        await GetParentComponentCounterReadings();

                        if (ShowChildComponentReadings)
                        {
                            await GetComponentCounterReadings();
                        }
                        else
                        {
                            if (ParentHoursList != null && ParentHoursList.Any())
                            {
                                // Takes the first parent entry whose Category is exactly "Present"
                                // (case-sensitive); if none matches, the previous CounterReading
                                // stays as it was.
                                var presentRunningHrsReading = ParentHoursList.FirstOrDefault(x => x.Category.Equals("Present"));
                                if (presentRunningHrsReading != null) SharedData.CounterReading = presentRunningHrsReading.Reading;
                            }
                            if (ParentRevolutionList != null && ParentRevolutionList.Any())
                            {
                                var presentRevolutionsReading = ParentRevolutionList.FirstOrDefault(x => x.Category.Equals("Present"));
                                if (presentRevolutionsReading != null) SharedData.CounterRevolutionsReading = presentRevolutionsReading.Reading;

                            }
                            if (ParentEventsList != null && ParentEventsList.Any())
                            {
                                var presentEventsReading = ParentEventsList.FirstOrDefault(x => x.Category.Equals("Present"));
                                if (presentEventsReading != null) SharedData.CounterEventsReading = presentEventsReading.Reading;
                            }
                        }
                    }

                    // A cleared WorkDoneDate is boxed as null, and Convert.ToDateTime then stores
                    // DateTime.MinValue.
                    SharedData.WorkDoneDate = Convert.ToDateTime(WorkDoneDate);
                    // Reason and comment are reset, so they have to be entered again for the new
                    // date.
                    SharedData.SelectedReason = null;
                    SharedData.CommentForReason = null;
                }

                // Day tolerances come from global settings: the larger one applies to long
                // intervals and the smaller one to short ones.
                var maxAllowedDays = VMService.ModuleService.GlobalSettings.RWDTimelineChangeGreaterThanMaxIntervalValueDays;
                var minAllowedDays = VMService.ModuleService.GlobalSettings.RWDTimelineChangeLessThanMaxIntervalValueDays;
                var maxMonths = VMService.ModuleService.GlobalSettings.RWDTimelineChangeMaxIntervalValueMonths;

                if (SharedData.IsPlannedWorkOrder)
                {
                    var maxCounterReading = VMService.ModuleService.GlobalSettings.RWDTimelineChangeMaxIntervalValueCounter;
                    var maxWeeks = VMService.ModuleService.GlobalSettings.RWDTimelineChangeMaxIntervalValueWeeks;

                    // Both condition-based interval types check the date against a window that
                    // stretches from FromDueDate to DueDate, widened by maxAllowedDays on each
                    // side.
                    if (SharedData.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CONDITIONBASED_HOURLYINTERVAL))
                    {
                        // Example: FromDueDate on day 10, DueDate on day 20 and 5 allowed days
                        // give a window from day 5 to day 25, so work done on day 26 is flagged.
                        // FromDueDate is cut to its date part but DueDate is not.
                        var minDate = SharedData.FromDueDate.Value.Date.AddDays(maxAllowedDays * -1);
                        var maxDate = SharedData.DueDate.AddDays(maxAllowedDays);

                        if (WorkDoneDate.HasValue)
                        {
                            ShowChangeInTimeline = WorkDoneDate.Value < minDate || WorkDoneDate.Value > maxDate;
                        }
                    }
                    else if (SharedData.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CONDITIONBASED_RPMINTERVAL))
                    {
                        var minDate = SharedData.FromDueDate.Value.Date.AddDays(maxAllowedDays * -1);
                        var maxDate = SharedData.DueDate.AddDays(maxAllowedDays);

                        if (WorkDoneDate.HasValue)
                        {
                            ShowChangeInTimeline = WorkDoneDate.Value < minDate || WorkDoneDate.Value > maxDate;
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(SharedData.DueDateIntervalTypeId)
                        && ((SharedData.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.DAILY) && SharedData.DueInterval >= 1)
                        || (SharedData.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.WEEKLY) && SharedData.DueInterval >= maxWeeks)
                        || (SharedData.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.HOURLY) && SharedData.DueInterval >= maxCounterReading)
                        || (SharedData.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RPM) && SharedData.DueInterval >= maxCounterReading)
                        || (SharedData.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events) && SharedData.DueInterval >= maxCounterReading)))
                    {
                        // Flags the change when the whole-day distance from DueDate exceeds the
                        // tolerance. Example: due on day 20, done on day 12, distance 8 > 5 gives
                        // true.
                        ShowChangeInTimeline = (SharedData != null && SharedData.DueDate != null && SharedData.DueDate.Date != null && WorkDoneDate.HasValue
                            && (Math.Abs((SharedData.DueDate.Date - WorkDoneDate.Value.Date).Days) > maxAllowedDays));
                    }
                    else
                    {
                        // Every other planned interval is measured against the smaller
                        // minAllowedDays tolerance.
                        ShowChangeInTimeline = SharedData != null && SharedData.DueDate != null && WorkDoneDate.HasValue
                            && (Math.Abs((SharedData.DueDate.Date - WorkDoneDate.Value.Date).Days) > minAllowedDays);
                    }
                }
                else
                {
                    // For unplanned work, a due date at least maxMonths after the planned date
                    // counts as long and gets the wider tolerance.
                    if (SharedData.DueDate >= SharedData.PlannedDate.AddMonths(maxMonths))
                    {
                        ShowChangeInTimeline = (SharedData != null && SharedData.DueDate != null
                            && SharedData.DueDate.Date != null && WorkDoneDate.HasValue && (Math.Abs((SharedData.DueDate.Date - WorkDoneDate.Value.Date).Days) > maxAllowedDays));
                    }
                    else
                    {
                        ShowChangeInTimeline = SharedData != null && SharedData.DueDate != null
                            && WorkDoneDate.HasValue && (Math.Abs((SharedData.DueDate.Date - WorkDoneDate.Value.Date).Days) > minAllowedDays);
                    }
                }

                // The flag survives only when component details are loaded and the component is
                // active; a null IsActive counts as active.
                ShowChangeInTimeline = ShowChangeInTimeline && _componentDetail != null && (_componentDetail.IsActive ?? true);
            }

            UpdateWorkDoneDateIcon();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Returns false only when a mapped JSA has both dates and the work-done date falls outside
        /// them. Both ends are inclusive and only date parts are compared; any missing value
        /// returns true.
        /// </summary>
        private bool IsWorkDoneDateBetweenJsaRange()
        {
            if (WorkDoneDate.HasValue && SharedData != null && !string.IsNullOrWhiteSpace(SharedData.JsaJobId)
                && SharedData.MappedJsa != null && SharedData.MappedJsa.Details != null
                && SharedData.MappedJsa.Details.ProposedStartDate.HasValue && SharedData.MappedJsa.Details.EstimatedEndDate.HasValue)
            {
                var jsaStartDate = SharedData.MappedJsa.Details.ProposedStartDate.Value.Date;
                var workDoneDate = WorkDoneDate.Value.Date;
                var jsaEndDate = SharedData.MappedJsa.Details.EstimatedEndDate.Value.Date;

                return jsaStartDate <= workDoneDate && jsaEndDate >= workDoneDate;
            }
            else
            {
                return true;
            }
        }

        private void UpdateWorkDoneDateIcon()
        {
            // The amber icon appears only when the work-done date lies outside the mapped JSA's
            // start-to-end range.
            ShowAmberInfoIcon = !IsWorkDoneDateBetweenJsaRange();
        }

        /// <summary>
        /// Copies only the history entry's Remarks into SharedData.Remark; nothing else from the
        /// entry is taken.
        /// </summary>
        private void OnCopyRemarksAndFindings(WorkOrderHistoryLogViewModel workOrderhHistoryEntity)
        {
            if (SharedData != null && workOrderhHistoryEntity != null)
            {
                SharedData.Remark = workOrderhHistoryEntity.Remarks;
            }
        }


        /// <summary>
        /// Opens the work-planning dialog in view mode for the loaded planning header, with the
        /// work order as source; it does nothing without a job number.
        /// </summary>
        private void ViewWorkPlanningJobDetails()
        {
            if (WorkPlanningHeaderDetail != null && !string.IsNullOrWhiteSpace(WorkPlanningHeaderDetail.JobNumber))
            {
                var param = new PMSNavigationParameter
                {
                    VesselId = WorkPlanningHeaderDetail.VesselId,
                    ParentId = ID,
                    IsInViewMode = true,
                    WorkPlanningId = WorkPlanningHeaderDetail.PpwId,
                    SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.WORKORDER),
                    StatusId = WorkPlanningHeaderDetail.StatusId
                };

                // The work order, schedule task, job and component ids are added only when
                // SharedData is present.
                if (SharedData != null)
                {
                    param.SourceId = SharedData.PwoId;
                    param.ScheduleTaskId = SharedData.PstId;
                    param.JobId = SharedData.PjbId;
                    param.JobName = SharedData.JobName;
                    param.ComponentId = SharedData.PtrId;

                }

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, param);
            }
        }


        /// <summary>
        /// Requires the Permission flag of the key returned for the PlannedMaintenance module, plus
        /// a JSA id already recorded on SharedData.
        /// </summary>
        private bool CanMapJsa()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "779e20d5-6e5b-41d7-b977-a63fb7dbca5e").Permission
                && SharedData != null && !string.IsNullOrWhiteSpace(SharedData.JsaJobId);
        }

        /// <summary>
        /// Opens the JSA link dialog for this work order and preselects the currently linked JSA,
        /// if there is one.
        /// </summary>
        private void MapJsa()
        {
            // Stays null when no JSA is linked, so the dialog gets no preselection.
            List<string> linkedJsaIds = null;

            if (SharedData != null && !String.IsNullOrEmpty(SharedData.JsaJobId))
            {
                linkedJsaIds = new List<string> { SharedData.JsaJobId };
            }

            // Lists the seven JSA statuses the dialog may show; IsDisableUnSelectedStatus is set
            // alongside it.
            var statusIds = new List<string> { EnumsHelper.GetKeyValue(JSAStatus.OPEN), EnumsHelper.GetKeyValue(JSAStatus.APPROVED), EnumsHelper.GetKeyValue(JSAStatus.AWAITING_AUTHORISER), EnumsHelper.GetKeyValue(JSAStatus.REJECTED), EnumsHelper.GetKeyValue(JSAStatus.REVISION_OPEN), EnumsHelper.GetKeyValue(JSAStatus.WITHDRAWN), EnumsHelper.GetKeyValue(JSAStatus.EARCHIVED) };
            // SaveModuleAssociation is false, so the dialog itself does not save the link; the
            // selection is saved through AddJsaItem and MapJsaAsync.
            var jsaParam = new JSANavigationParameter
            {
                vesselId = SharedData.VesId,
                ParentId = ID,
                SourceId = SharedData.Entity.PwoId,
                SaveModuleAssociation = false,
                LinkedJsaIds = linkedJsaIds,
                StatusIds = statusIds,
                IsDisableUnSelectedStatus = true,
                IsCheckMatchedPermits = true,
                IsCheckFutureJSA = true,
                IsShowReplaceAlert = true,
                LinkedJsaNumber = SharedData.MappedJsa.Details.ReferenceNo
            };
            VMService.ModuleNavigationService.Common.NavigateLinkJSADialog(NavigationContext, jsaParam);
        }

        /// <summary>
        /// Starts the mapping and returns right away; the returned task is kept in a local and
        /// never awaited.
        /// </summary>
        private void AddJsaItem(JsaJobDetailResponseViewModel selectedJsaItem)
        {
            if (selectedJsaItem != null)
            {
               var r= MapJsaAsync(selectedJsaItem);
            }
        }

        /// <summary>
        /// Saves the chosen JSA against the work order, then reports success or failure and, on
        /// success, rebuilds the mapped JSA.
        /// </summary>
        private async Task MapJsaAsync(JsaJobDetailResponseViewModel selectedJsaItem)
        {
            if (selectedJsaItem != null && SharedData != null)
            {
                AddIsBusy();

                var request = new MapWorkOrderJSARequest()
                {
                    JsaJobId = selectedJsaItem.JobId,
                    WorkOrderId = this.SharedData.PwoId,
                    VesselId = this.SharedData.VesId,
                    ComponentId = this.SharedData.PtrId,
                    UpdatedSite= selectedJsaItem.UpdatedSite
                };

                UpdateResponse<bool> response = null;
                // Releases any earlier token before creating a new one, so the new call owns the
                // current token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                try
                {
                    if (request != null)
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.MapWorkOrderWithJSA(request, token);
                    }
                }

                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (response != null && response.OperationSuccess)
                {
                    // Records the new JSA id on the entity before the mapped JSA is rebuilt.
                    SharedData.Entity.JsaJobId = selectedJsaItem.JobId;
                    VMService.DialogService.AlertOnUI(MessageType.Success, "JSA mapped successfully to the work order.");
                    RefreshMappedJSA();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "JSA mapping to the work order failed.");
                }
            }
        }
        /// <summary>
        /// Cleans up the old mapped JSA and drops it before SharedData builds a new one.
        /// </summary>
        private void RefreshMappedJSA()
        {
            if (SharedData != null && SharedData.MappedJsa != null)
            {
                SharedData.MappedJsa.Cleanup();
                SharedData.MappedJsa = null;

            }

            SharedData.InitialiseMappedJsa();
        }

        /// <summary>
        /// Each toggle leaves exactly one of the three counter panels visible.
        /// </summary>
        private void ToggleRunningHours()
        {
            SetRunningHoursCounterVisibility(true);
            SetRevolutionsCounterVisibility(false);
            SetEventsCounterVisibility(false);
        }

        private void ToggleRevolutions()
        {
            SetRunningHoursCounterVisibility(false);
            SetRevolutionsCounterVisibility(true);
            SetEventsCounterVisibility(false);
        }

        private void ToggleEvents()
        {
            SetRunningHoursCounterVisibility(false);
            SetRevolutionsCounterVisibility(false);
            SetEventsCounterVisibility(true);
        }

        /// <summary>
        /// Writes the backing field directly and raises the change itself, so the ShowRunningHours
        /// setter is bypassed.
        /// </summary>
        private void SetRunningHoursCounterVisibility(bool isVisible)
        {
            _showRunningHours = isVisible;
            RaisePropertyChanged(() => ShowRunningHours);

        }

        private void SetRevolutionsCounterVisibility(bool isVisible)
        {
            _showRevolution = isVisible;
            RaisePropertyChanged(() => ShowRevolution);
        }

        private void SetEventsCounterVisibility(bool isVisible)
        {
            _showEvents = isVisible;
            RaisePropertyChanged(() => ShowEvents);
        }



        /// <summary>
        /// Looks up the parent meter component for SharedData.PtrId and decides whether child
        /// readings are shown.
        /// </summary>
        private async Task GetParentComponentMeterDetails()
        {

            //Take PtrId=ComponentId

            var request = new ParentCounterMeterDetailRequest()
            {
                VesId = SharedData.VesId,
                PtrId = SharedData.PtrId,
            };

            // A default token is never cancelled, so this call cannot be cancelled from here.
            CancellationToken cancelToken = new CancellationToken();
            ParentCounterMeterDetailResponse parentCounterMeter = null;

            AddIsBusy();
            try
            {
                // No call is made when the component id is blank; parentCounterMeter then stays
                // null and the fields below keep their values.
                if (request != null && !string.IsNullOrWhiteSpace(request.PtrId))
                {
                    parentCounterMeter = await VMService.DataService.VesselPMSService.GetParentCounterMeterDetail(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (parentCounterMeter != null)
            {
                _parentComponentId = parentCounterMeter.PtrId;
                _parentComponentName = parentCounterMeter.ComponentName;
                RaisePropertyChanged(() => ParentComponentName);
                // Child readings are shown only when the returned parent differs from the
                // component itself, meaning the component is a child.
                _showChildComponentReadings = (_parentComponentId != SharedData.PtrId);
                RaisePropertyChanged(() => ShowChildComponentReadings);
            }

        }
        #endregion

    }
}
