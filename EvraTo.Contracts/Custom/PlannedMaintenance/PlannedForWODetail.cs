/*
 * Serializable entry pairing an original due date with a requested one. It also carries a status,
 * reason, requester, schedule interval type, vessel and record keys.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PlannedForWODetail
    {
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string PwrId { get; set; }
        [DataMember]
        public string PlannedForWorkOrderStatus { get; set; }
        [DataMember]
        public string Reason { get; set; }
        /// <summary>
        /// OriginalDueDate is non-nullable, so a missing value reads back as DateTime.MinValue,
        /// while RequestedDueDate can be null.
        /// </summary>
        [DataMember]
        public DateTime OriginalDueDate { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public string ScheduleJobIntervalTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
