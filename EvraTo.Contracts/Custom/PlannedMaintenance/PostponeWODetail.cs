/*
 * Serializable postponement line for one scheduled task. It holds record keys, original and
 * requested due dates with from and to bounds, component and maker details, and a critical flag.
 * Job type, work-order status, interval and responsibility each come as an id or short code plus a
 * description. OriginalDueDate, ShouldAddToReactivationList and IsCritical are the only
 * non-nullable value types, so those three always hold a value after deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PostponeWODetail
    {
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        /// <summary>
        /// The requested date is nullable while OriginalDueDate below is not, so a missing original
        /// date reads back as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        [DataMember]
        public DateTime OriginalDueDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// A plain bool, so it reads back false when the element is absent.
        /// </summary>
        [DataMember]
        public bool ShouldAddToReactivationList { get; set; }
        [DataMember]
        public string VseId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string PstId { get; set; }
        /// <summary>
        /// The from and to pairs for the original and requested dates are four separate nullable
        /// fields, so a pair may have only one end set.
        /// </summary>
        [DataMember]
        public DateTime? OriginalFromDueDate { get; set; }
        [DataMember]
        public DateTime? OriginalToDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedFromDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedToDueDate { get; set; }
        [DataMember]
        public string JobIntervalTypeJalId { get; set; }
        [DataMember]
        public string MlaIdIndicationType { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatusShortCode { get; set; }
        [DataMember]
        public string WorkOrderStatusDescription { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        /// <summary>
        /// IntervalValue and IntervalToValue are nullable ints, so an interval with no upper value
        /// leaves IntervalToValue null.
        /// </summary>
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public int? IntervalToValue { get; set; }
        [DataMember]
        public string ResponsibilityShortCode { get; set; }
        [DataMember]
        public string ResponsibilityDescription { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
    }
}
