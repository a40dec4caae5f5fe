/*
 * Response contract for one work order row with a reschedule request attached: the request, its
 * requester and reason, the job and component it concerns, their type, frequency and rank short
 * codes and descriptions, and the dates involved. Every date and number is nullable, so any of
 * them can be absent, while the only bool is not.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselPlannedForWODetailRes
    {
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string PorRequestId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public string RequesterRoleDescription { get; set; }
        [DataMember]
        public string RescheduleRequestNumber { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        /// <summary>
        /// Non-nullable bool, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string FrequencyTypeId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string FrequencyType { get; set; }
        [DataMember]
        public string FrequencyTypeShortCode { get; set; }
        [DataMember]
        public string ResponsibleRankDescription { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        /// <summary>
        /// A nullable decimal, so it can hold fractional sort positions, and rows with null need an
        /// explicit rule when ordering.
        /// </summary>
        [DataMember]
        public decimal? RescheduleRequestSortIndex { get; set; }
        /// <summary>
        /// Due date, rescheduled due date and original due date travel side by side, so a consumer
        /// can compare them from one response.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public int? Frequency { get; set; }
        [DataMember]
        public DateTime? RescheduledDueDate { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
    }
}
