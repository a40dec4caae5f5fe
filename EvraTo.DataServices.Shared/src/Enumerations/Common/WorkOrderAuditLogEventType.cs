/*
 * Work order audit log event types with display Names and KeyValues. The integers come from
 * position, 0 to 28, and every KeyValue number is exactly one higher, so Created is 0 with
 * GLAS00000001 and ReportPerformanceRequestRejected is 28 with GLAS00000029. The blank lines and
 * the inline comment group the members but do not change the numbering.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum WorkOrderAuditLogEventType
    {
        [EnumValueData(Name = "Created", KeyValue = "GLAS00000001")] Created,
        [EnumValueData(Name = "Reported", KeyValue = "GLAS00000002")] Reported,
        [EnumValueData(Name = "Completed", KeyValue = "GLAS00000003")] Completed,
        [EnumValueData(Name = "Closed", KeyValue = "GLAS00000004")] Closed,
        [EnumValueData(Name = "Reopened", KeyValue = "GLAS00000005")] Reopened,
        /// <summary>
        /// Several members are named differently from their display Names: RescheduleWorkOrder
        /// shows Created Reschedule Request, and RequestedReschedule shows Submitted Reschedule
        /// Request For Approval.
        /// </summary>
        [EnumValueData(Name = "Created Reschedule Request", KeyValue = "GLAS00000006")] RescheduleWorkOrder,
        [EnumValueData(Name = "Submitted Reschedule Request For Approval", KeyValue = "GLAS00000007")] RequestedReschedule,
        [EnumValueData(Name = "Reschedule Status Updated", KeyValue = "GLAS00000008")] RescheduleStatusUpdated,
        [EnumValueData(Name = "Change Reschedule Status", KeyValue = "GLAS00000009")] ChangeRescheduleStatus,
        /// <summary>
        /// ClosedRWDEdited is 9 with GLAS00000010 and displays as Report Work Done Edited.
        /// </summary>
        [EnumValueData(Name = "Report Work Done Edited", KeyValue = "GLAS00000010")] ClosedRWDEdited,
        [EnumValueData(Name = "Work Order Planned For", KeyValue = "GLAS00000011")] WorkOrderPlannedFor,

        /// <summary>
        /// Revised, Cancelled and Acknowledged are 11, 12 and 13. Their member names do not mention
        /// rescheduling; only their display Names tie them to reschedule requests.
        /// </summary>
        [EnumValueData(Name = "Reschedule Request Revised", KeyValue = "GLAS00000012")] Revised,
        [EnumValueData(Name = "Reschedule Request Cancelled", KeyValue = "GLAS00000013")] Cancelled,
        [EnumValueData(Name = "Reschedule Request Acknowledged", KeyValue = "GLAS00000014")] Acknowledged,
        [EnumValueData(Name = "Draft Reschedule Request", KeyValue = "GLAS00000015")] DraftRescheduleRequest,
        [EnumValueData(Name = "Edited Reschedule Request", KeyValue = "GLAS00000016")] EditedRescheduleRequest,
        [EnumValueData(Name = "Reschedule Request Approved", KeyValue = "GLAS00000017")] RescheduleRequestApproved,
        [EnumValueData(Name = "Reschedule Request Rejected", KeyValue = "GLAS00000018")] RescheduleRequestRejected,


        /// <summary>
        /// ResponsibilityDetailsUpdated continues at 18 with GLAS00000019 despite the two blank
        /// lines above it.
        /// </summary>
        [EnumValueData(Name = "Responsibility Details Updated", KeyValue = "GLAS00000019")] ResponsibilityDetailsUpdated,
        [EnumValueData(Name = "Work Order Postponement", KeyValue = "GLAS00000020")] WorkOrderPostponement,
        [EnumValueData(Name = "Work Order Reactivated", KeyValue = "GLAS00000021")] WorkOrderReactivated,
        [EnumValueData(Name = "Report Work Done Rejected", KeyValue = "GLAS00000022")] ReportWorkDoneRejected,

        //RepPerf
        [EnumValueData(Name = "Report Performance Range Work Order", KeyValue = "GLAS00000023")] ReportPerformanceRangeWO,
        /// <summary>
        /// RequestedReportPerformance is 23 with GLAS00000024. Inserting a member anywhere above
        /// would shift this integer and every later one away from its KeyValue.
        /// </summary>
        [EnumValueData(Name = "Requested Report Performance", KeyValue = "GLAS00000024")] RequestedReportPerformance,
        [EnumValueData(Name = "Report Performance Request Cancelled", KeyValue = "GLAS00000025")] ReportPerformanceRequestCancelled,
        [EnumValueData(Name = "Report Performance Request Acknowledged", KeyValue = "GLAS00000026")] ReportPerformanceRequestAcknowledged,
        [EnumValueData(Name = "Edited Report Performance Request", KeyValue = "GLAS00000027")] EditedReportPerformanceRequest,
        [EnumValueData(Name = "Report Performance Request Approved", KeyValue = "GLAS00000028")] ReportPerformanceRequestApproved,
        [EnumValueData(Name = "Report Performance Request Rejected", KeyValue = "GLAS00000029")] ReportPerformanceRequestRejected,
    }
}
