/*
 * Gathers one vessel's maintenance dashboard into a single contract. It holds the vessel's
 * identity and build date, lists of work orders by job type and of reported jobs, and many due,
 * overdue, approval, request, spares and reschedule counts. Ratings are each paired with a display
 * color, grade or impact string. The counts are not derived from the lists here; whatever fills
 * the object sets each one on its own. Mother and daughter flags and daughter counts sit beside
 * the vessel's own figures.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MaintenanceDashboardResponse
    {
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Both lists arrive null when the payload omits them, since deserialization does not
        /// construct them.
        /// </summary>
        [DataMember]
        public List<WorkOrderJobTypeDetail> JobTypeDetail { get; set; }
        [DataMember]
        public List<ReportedJobs> ReportedJobsDetail { get; set; }
        /// <summary>
        /// Most counts in this stretch are int?, so null separates a count that was not supplied
        /// from a count of 0.
        /// </summary>
        [DataMember]
        public int? BeingProcessedCount { get; set; }
        /// <summary>
        /// Rating values use decimal? to keep fractional figures exact, while VoiRatingValue below
        /// is int?.
        /// </summary>
        [DataMember]
        public decimal? CIIAttainedValue { get; set; }
        [DataMember]
        public decimal? CIIRatingValue { get; set; }
        [DataMember]
        public int? CalendarJobsRescheduleCount { get; set; }
        [DataMember]
        public int? CounterJobsRescheduleCount { get; set; }
        [DataMember]
        public DateTime? CounterLastUpdatedDate { get; set; }
        [DataMember]
        public int? DeliveryOnTheWayCount { get; set; }
        [DataMember]
        public int? DueCount { get; set; }
        [DataMember]
        public int? OprMinCount { get; set; }
        [DataMember]
        public int? OrderedCount { get; set; }
        [DataMember]
        public int? OverdueCount { get; set; }
        [DataMember]
        public int? PendingComponentRequestCount { get; set; }
        [DataMember]
        public int? PendingJobRequestCount { get; set; }
        [DataMember]
        public int? PeriodOverdueCount { get; set; }
        [DataMember]
        public int? RangeJobsRescheduleCount { get; set; }
        [DataMember]
        public decimal? RightShipValue { get; set; }
        [DataMember]
        public int? TechMinCount { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public int? VoiRatingValue { get; set; }
        [DataMember]
        public int? WOOfficeApprovalCount { get; set; }
        [DataMember]
        public int? WOVesselApprovalCount { get; set; }
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public string AssignedToName { get; set; }
        /// <summary>
        /// Color, grade and impact strings are sent as-is beside their values; nothing here maps a
        /// value to a color.
        /// </summary>
        [DataMember]
        public string CIIRatingColor { get; set; }
        [DataMember]
        public string CIIRatingGrade { get; set; }
        /// <summary>
        /// The critical, non-critical and daughter due and overdue counts are plain int and default
        /// to 0 when absent, unlike the nullable counts above and DaughterCount.
        /// </summary>
        [DataMember]
        public int CriticalWorkOrderCurrentMonthOverdueCount { get; set; }
        [DataMember]
        public int CriticalWorkOrderDueCount { get; set; }
        [DataMember]
        public int CriticalWorkOrderPriorMonthOverdueCount { get; set; }
        [DataMember]
        public int? DaughterCount { get; set; }
        [DataMember]
        public int DaughterDueCount { get; set; }
        [DataMember]
        public int DaughterODCurrentMonthCount { get; set; }
        [DataMember]
        public int DaughterOverdueCount { get; set; }
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        /// <summary>
        /// IsDaugher and IsMother are separate bools, and nothing here stops both from being true
        /// or both false.
        /// </summary>
        [DataMember]
        public bool IsDaugher { get; set; }
        [DataMember]
        public bool IsInNonTradingPeriod { get; set; }
        [DataMember]
        public bool IsMother { get; set; }
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public int NonCriticalWorkOrderCurrentMonthOverdueCount { get; set; }
        [DataMember]
        public int NonCriticalWorkOrderDueCount { get; set; }
        [DataMember]
        public int NonCriticalWorkOrderPriorMonthOverdueCount { get; set; }
        [DataMember]
        public int NotOrderedSparesCount { get; set; }
        /// <summary>
        /// The underscored name is used verbatim as the serialized element name, so both sides must
        /// use it exactly.
        /// </summary>
        [DataMember]
        public string PLK_ID_RecordType { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        /// <summary>
        /// Plain bool, so a payload without this member deserializes it as false.
        /// </summary>
        [DataMember]
        public bool IsJobDivisionVisible { get; set; }
    }
}
