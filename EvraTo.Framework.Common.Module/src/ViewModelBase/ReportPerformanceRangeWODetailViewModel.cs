/*
 * Handles saving and validating a reported-performance request on a range work order, on top of
 * the reschedule view model it inherits from. ExecuteSave picks one of two service calls, using
 * IsRescheduleRequest and PorId. When updating an existing request, it first sets the status from
 * the approve, reject or revise flag. The success-message overrides then choose text from the
 * saved status. The two validators check the extension value against limits.
 * CalculateMaximumIntervalDays sets one of those limits, _maximumIntervalDays, so it must run
 * before the validators can check calendar-based orders against it.
 */
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Requests;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This Class handles the specific operation of PMS R-WO Screen
    /// </summary>
    public class ReportPerformanceRangeWODetailViewModel : RescheduleWorkOrderDetailViewModel
    {
        public ReportPerformanceRangeWODetailViewModel()
        {
        }

        /// <summary>
        /// Passes the entity, navigation context and dirty-tracking flag straight to the base view
        /// model.
        /// </summary>
        public ReportPerformanceRangeWODetailViewModel(RescheduleWorkOrderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Takes the status-update path when this is not a reschedule request and PorId is
        /// non-blank. Takes the report path when it is a reschedule request. When it is not a
        /// reschedule request and PorId is blank, no service call is made, null is returned and the
        /// view model stays dirty.
        /// </summary>
        protected async override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<RescheduleWorkOrderDetail>> ExecuteSave(RescheduleWorkOrderDetail entity, System.Threading.CancellationToken token)
        {
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<RescheduleWorkOrderDetail> updateResponse = null;
            if (!IsRescheduleRequest && !string.IsNullOrWhiteSpace(PorId))
            {
                SetFrequencyIdToNullForCalendarWO(entity);
                // The flags are tested in order, so Approve wins over Reject and Reject over
                // Revise. If none is set, RescheduleStatusId is left as it was and the update is
                // still sent. Approve and reject clear RevisitComment, while revise clears
                // ApproverComment instead.
                if (IsApprove)
                {
                    RescheduleStatusId = EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.Approved);
                    RevisitComment = null;
                }
                else if (IsReject)
                {
                    RescheduleStatusId = EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.Rejected);
                    RevisitComment = null;
                }
                else if (IsRevise)
                {
                    RescheduleStatusId = EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.Revised);
                    ApproverComment = null;
                }
                updateResponse = await VMService.DataService.VesselPMSService.UpdateRangeWOReportedPerformanceStatus(entity, true, token);
            }
            else if (IsRescheduleRequest)
            {
                // The calendar-order frequency handling runs on this path too, before the entity
                // is sent as a new report.
                SetFrequencyIdToNullForCalendarWO(entity);
                updateResponse = await VMService.DataService.VesselPMSService.ReportPerformanceRangeWorkOrder(entity, true, token);
            }

            // Only a response carrying a Result copies the server-assigned PorId and PorRequestId
            // back onto Entity and clears the dirty state. A null response or a null Result leaves
            // both unchanged.
            if (updateResponse != null && updateResponse.Result != null)
            {
                entity = updateResponse.Result;
                Entity.PorId = updateResponse.Result.PorId;
                Entity.PorRequestId = updateResponse.Result.PorRequestId;
                ClearIsDirty();
            }

            return updateResponse;
        }
        /// <summary>
        /// Chooses the message from the entity's status. The "saved" text needs both a non-blank
        /// PorRequestId and a status of RequestReceived or RequestReSubmitted. Approved, Rejected
        /// and Revised each map to their own text. Any other status, or a received status with a
        /// blank PorRequestId, returns an empty string.
        /// </summary>
        protected override string GetSuccessSaveMessage(RescheduleWorkOrderDetail entity)
        {
            if (!string.IsNullOrWhiteSpace(PorRequestId) && (entity.RescheduleStatusId == EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.RequestReceived) || entity.RescheduleStatusId == EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.RequestReSubmitted)))
            {
                return "Report Performance request saved successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.Approved))
            {
                return "Report Performance request approved successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.Rejected))
            {
                return "Report Performance request rejected successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.Revised))
            {
                return "Report Performance request revised successfully.";
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Uses the same status-to-message mapping as the save message, so a created request
        /// reports the same text as a saved one.
        /// </summary>
        protected override string GetSuccessCreateMessage(RescheduleWorkOrderDetail entity)
        {
            if (!string.IsNullOrWhiteSpace(PorRequestId) && (entity.RescheduleStatusId == EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.RequestReceived) || entity.RescheduleStatusId == EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.RequestReSubmitted)))
            {
                return "Report Performance request saved successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.Approved))
            {
                return "Report Performance request approved successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.Rejected))
            {
                return "Report Performance request rejected successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.Revised))
            {
                return "Report Performance request revised successfully.";
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the first failing rule's message, or an empty string when all pass. All checks
        /// are skipped when SetNewDueDateDirectly is set. Blank is tested before zero, so a missing
        /// value never reaches the limit checks. Counter-based orders are checked against
        /// _maximumCounterExtensionValue and the OriginalToInterval ceiling. Other orders are
        /// checked against _maximumIntervalDays.
        /// </summary>
        protected override string ValidateExtendedBy()
        {
            if (!SetNewDueDateDirectly)
            {
                if (!ExtendedBy.HasValue)
                {
                    return "Extend by value cannot be blank.";
                }
                else if (ExtendedBy == 0m)
                {
                    return "Extend by value should be greater than zero.";
                }
                else if (IsCounterBased && ExtendedBy > _maximumCounterExtensionValue)
                {
                    return string.Format("You cannot extend by more than {0}.", _maximumCounterExtensionValue);
                }
                else if (IsCounterBased && RequestedInterval > OriginalToInterval)
                {
                    return string.Format("New running hours range cannot be more than {0}.", OriginalToInterval);
                }
                else if (!IsCounterBased && ExtendedBy > _maximumIntervalDays)
                {
                    return string.Format("Extended days cannot be greater than {0} (days).", _maximumIntervalDays);
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Applies the same ordered rules as ValidateExtendedBy, but to the approver's
        /// ApprovedExtendedBy. The ceiling check uses RescheduledInterval instead of
        /// RequestedInterval.
        /// </summary>
        protected override string ValidateApprovedExtendedBy()
        {
            if (!SetNewDueDateDirectly)
            {
                if (!ApprovedExtendedBy.HasValue)
                {
                    return "Extend by value cannot be blank.";
                }
                else if (ApprovedExtendedBy == 0m)
                {
                    return "Extend by value should be greater than zero.";
                }
                else if (IsCounterBased && ApprovedExtendedBy > _maximumCounterExtensionValue)
                {
                    return string.Format("You cannot extend by more than {0}.", _maximumCounterExtensionValue);
                }
                else if (IsCounterBased && RescheduledInterval > OriginalToInterval)
                {
                    return string.Format("New running hours range cannot be more than {0}.", OriginalToInterval);
                }
                else if (!IsCounterBased && ApprovedExtendedBy > _maximumIntervalDays)
                {
                    return string.Format("Extended days cannot be greater than {0} (days).", _maximumIntervalDays);
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// For calendar-based orders, the day limit is the interval converted to days times the
        /// percentage over 100. For example, 90 days and 10 give 9. A null percentage counts as 0,
        /// which makes the limit 0, and the note then prints an empty percentage. Counter-based
        /// orders only get the note text and leave _maximumIntervalDays unchanged.
        /// </summary>
        public override void CalculateMaximumIntervalDays(int? intervalValue)
        {
            if (!IsCounterBased)
            {
                _maximumIntervalDays = (ConvertWeeksAndMonthsToDays(intervalValue) * MaxCounterExtentionPercentage.GetValueOrDefault()) / 100;
                ExtendedDaysNote = string.Format("You can extend the due date max by {0} days. Max limit of \"Extend by\" calculated based on {1}% of \"To month\".", _maximumIntervalDays, MaxCounterExtentionPercentage);
            }
            else
            {
                ExtendedDaysNote = string.Format("Reschedule dates are calculated based on {0}% of the upper range hours.", MaxCounterExtentionPercentage);
            }
        }

        private EvraTo.Framework.Common.Module.ViewModel.Attachments.DocumentDetailCollectionViewModel _attachments;

        /// <summary>
        /// Like the other field-backed properties here, it stores the value through the base Set
        /// helper, which raises the property-changed notification.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Attachments.DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        private bool _getCriticalRA;

        public bool GetCriticalRA
        {
            get { return _getCriticalRA; }
            set { Set(() => GetCriticalRA, ref _getCriticalRA, value); }
        }

        private int _interval;

        public int Interval
        {
            get { return _interval; }
            set { Set(() => Interval, ref _interval, value); }
        }

        private int? _maxCounterExtentionPercentage;

        /// <summary>
        /// Used as a whole-number percentage, both in the day-limit calculation and in the
        /// ExtendedDaysNote text.
        /// </summary>
        public int? MaxCounterExtentionPercentage
        {
            get { return _maxCounterExtentionPercentage; }
            set { Set(() => MaxCounterExtentionPercentage, ref _maxCounterExtentionPercentage, value); }
        }

        private int _maximumExtensionMonths;

        public int MaximumExtensionMonths
        {
            get { return _maximumExtensionMonths; }
            set { Set(() => MaximumExtensionMonths, ref _maximumExtensionMonths, value); }
        }

        /// <summary>
        /// Stored on Entity rather than in a field. With no Entity, the getter returns null and the
        /// setter does nothing.
        /// </summary>
        public string PwoId
        {
            get { return Entity != null ? Entity.PwoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Only a changed value marks the view model dirty, but the change notification
                    // below is raised on every assignment while Entity exists.
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwoId);
                }
            }
        }

        /// <summary>
        /// Like RiskDesription, this is kept only on the view model and is never written to Entity,
        /// so saving does not persist it.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _riskColor;

        public EvraTo.Framework.Common.Model.KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        private string _riskDesription;

        public string RiskDesription
        {
            get { return _riskDesription; }
            set { Set(() => RiskDesription, ref _riskDesription, value); }
        }
    }
}
