/*
 * Describes a job associated with a component. It carries the interval, due date and last
 * completed date, and gives job type, responsible rank and status each as text and as a short
 * code. It also holds the PwoId, PajId and VesId ids and deleted and reported flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class AssociatedJob
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// IntervalValue is nullable while IntervalType is free text, so a job without a numeric
        /// interval can still be sent.
        /// </summary>
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        /// <summary>
        /// IsDeleted and IsReported are non-nullable, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsReported { get; set; }
        [DataMember]
        public string PajId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
