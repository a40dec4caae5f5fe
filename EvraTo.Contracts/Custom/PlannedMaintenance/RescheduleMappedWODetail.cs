/*
 * Carries one work order's reschedule figures as a WCF data contract: original, requested and
 * rescheduled due dates and intervals, each with a paired "To" value, along with counter readings,
 * averages, last completion data and status identifiers. RescheduleWorkOrderDetail holds a list of
 * these in WorkOrdersToReschedule, so one detail can carry several of them. Every property is a
 * DataMember with no Name, so the property name is the wire name, and renaming a property breaks
 * existing senders and readers.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RescheduleMappedWODetail
    {
        /// <summary>
        /// RescheduledInterval, RequestedInterval and ExtendedBy are decimal?, while the "To"
        /// intervals below are int?. Assigning between them needs an explicit cast, and casting a
        /// decimal to int drops its fraction.
        /// </summary>
        [DataMember]
        public decimal? RescheduledInterval { get; set; }
        [DataMember]
        public decimal? RequestedInterval { get; set; }
        [DataMember]
        public bool CanReschedule { get; set; }
        [DataMember]
        public string PorRequestId { get; set; }
        [DataMember]
        public decimal? ExtendedBy { get; set; }
        /// <summary>
        /// IsDeleted and CanReschedule are plain bool. A sender that leaves them out is read as
        /// false, not as unknown.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public DateTime? OriginalToDueDate { get; set; }
        [DataMember]
        public int? OriginalToInterval { get; set; }
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string RescheduleStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public DateTime? NewDueDate { get; set; }
        [DataMember]
        public DateTime? NewToDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedToDueDate { get; set; }
        [DataMember]
        public int? RequestedToInterval { get; set; }
        [DataMember]
        public int? RescheduledToInterval { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public int? CounterReading { get; set; }
        [DataMember]
        public int? Average { get; set; }
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public DateTime? LastCounterReadingDate { get; set; }
        [DataMember]
        public int? LastWorkDoneReading { get; set; }
        [DataMember]
        public int? LeftHours { get; set; }
        [DataMember]
        public int? OriginalInterval { get; set; }
        [DataMember]
        public decimal? RescheduleRequestSortIndex { get; set; }
        [DataMember]
        public int? IntervalToValue { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// Iscritical is sent under exactly this spelling, which differs from the IsCritical member
        /// on ScheduleTask.
        /// </summary>
        [DataMember]
        public bool Iscritical { get; set; }
    }
}
