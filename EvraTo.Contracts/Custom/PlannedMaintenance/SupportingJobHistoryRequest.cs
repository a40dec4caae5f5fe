/*
 * Filters a job history query for one vessel by an optional date range, criticality, job name, job
 * type and parent component.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SupportingJobHistoryRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// Nullable, so leaving criticality unset can be told apart from false, which a plain bool
        /// would default to.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
