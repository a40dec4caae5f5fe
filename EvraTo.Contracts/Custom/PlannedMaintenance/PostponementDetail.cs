/*
 * Serializable postponement row with current and new due dates, an optional interval value, and
 * work-order, job, component and other keys. It also holds job type, status, interval type and
 * responsibility as codes and descriptions, a reason and a critical flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PostponementDetail
    {
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Both dates are nullable, so a row can carry either date without the other.
        /// </summary>
        [DataMember]
        public DateTime? NewDueDate { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public string VseId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        /// <summary>
        /// Serialized as ResponsibiliityShortCode exactly as written. This differs from the
        /// ResponsibilityShortCode in PostponeWODetail, so the two classes do not share that
        /// element name.
        /// </summary>
        [DataMember]
        public string ResponsibiliityShortCode { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PjcId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PorId { get; set; }
        /// <summary>
        /// Reads back false when absent.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
    }
}
